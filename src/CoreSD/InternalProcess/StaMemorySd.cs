/*
 * Holds the SD mode's memory values A to F, X, Y, M and Ans as Fractions, and keeps A to F, X, Y
 * and M mirrored in Memory.StaMemory. Init must run before use, loading each value from StaMemory
 * through a double cast. checkToken, checkEqual and checkSTO map variable and store tokens to
 * STOStyle values. memorySTO writes a result to the chosen variable or adds it to or subtracts it
 * from M, and popMemory reads a variable back.
 */
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;

using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    class StaMemorySd
    {
        static public bool DisplayDo = false;

        static public Fraction Ans;

        static public Fraction A;
        static public Fraction B;
        static public Fraction C;
        static public Fraction D;
        static public Fraction E;
        static public Fraction F;
        static public Fraction X;
        static public Fraction Y;
        static private Fraction mM;
        /// <summary>
        /// Every assignment, including the += and -= in memorySTO, goes through this setter. It
        /// copies the value to StaMemory.M and shows the M indicator only while M is nonzero.
        /// </summary>
        static public Fraction M
        {
            set
            {
                mM = value;
                StaMemory.M = mM.Value;
                if (mM != (Fraction)0d)
                    Screen.mStatus.Visible = true;
                else
                    Screen.mStatus.Visible = false;
            }
            get
            {
                return mM;
            }
        }

        static public void Init()
        {
            A = (Fraction)(double)StaMemory.A;
            B = (Fraction)(double)StaMemory.B;
            C = (Fraction)(double)StaMemory.C;
            D = (Fraction)(double)StaMemory.D;
            E = (Fraction)(double)StaMemory.E;
            F = (Fraction)(double)StaMemory.F;
            X = (Fraction)(double)StaMemory.X;
            Y = (Fraction)(double)StaMemory.Y;
            M = (Fraction)(double)StaMemory.M;
            Ans = (Fraction)(double)StaMemory.Ans;
        }

        /// <summary>
        /// STOStyle.None, MAdd, MSub and any other value read as zero.
        /// </summary>
        static public Fraction popMemory(STOStyle stoStyle)
        {
            switch (stoStyle)
            {
                case STOStyle.A: return A;
                case STOStyle.B: return B;
                case STOStyle.C: return C;
                case STOStyle.D: return D;
                case STOStyle.E: return E;
                case STOStyle.F: return F;
                case STOStyle.X: return X;
                case STOStyle.Y: return Y;
                case STOStyle.M: return M;
                default: return Fraction.num0;
            }
        }

        //(A)~(F),(X),(Y),(M)
        static public STOStyle checkToken(string token)
        {
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;

            // The letter offset relies on STOStyle keeping A to F consecutive and Y directly after
            // X; "(C)" gives A + 2, which is C.
            if (token[1] >= 'A' && token[1] <= 'F') return (STOStyle)(((int)STOStyle.A) + (token[1] - 'A'));
            if (token[1] == 'X' || token[1] == 'Y') return (STOStyle)(((int)STOStyle.X) + (token[1] - 'X'));
            if (token[1] == 'M') return STOStyle.M;
            return STOStyle.None;
        }

        //"[STO_A]" ~ "[STO_F]","[STO_X]","[STO_Y]","[STO_M]"
        static public STOStyle checkSTO(string token)
        {
            if (token == "[M+]")
                return STOStyle.MAdd;
            if (token == "[M-]")
                return STOStyle.MSub;

            // Apart from "[M+]" and "[M-]", a store token is exactly seven characters of the form
            // "[STO_" letter "]"; "[STO_B]" gives A + 1.
            if (token.Length != 7) return STOStyle.None; //--> STO_X
            if (token.Substring(0, 5) != "[STO_") return STOStyle.None;
            if (token[6] != ']') return STOStyle.None;

            if (token[5] == 'X') return STOStyle.X;
            if (token[5] == 'Y') return STOStyle.Y;
            if (token[5] == 'M') return STOStyle.M;
            return (STOStyle)(((int)STOStyle.A) + (token[5] - 'A'));
        }

        static public void memorySTO(Fraction result, STOStyle stoStyle)
        {
            // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
            if (stoStyle <= STOStyle.Y) StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
            // "[M+]" adds the result to M and "[M-]" subtracts it, so M = 5 with result 2 becomes
            // 7 or 3; every other style overwrites the named variable.
            if (stoStyle == STOStyle.MAdd)
                M += result;
            else if (stoStyle == STOStyle.MSub)
                M -= result;
            else
                switch (stoStyle)
                {
                    case STOStyle.A: A = result; break;
                    case STOStyle.B: B = result; break;
                    case STOStyle.C: C = result; break;
                    case STOStyle.D: D = result; break;
                    case STOStyle.E: E = result; break;
                    case STOStyle.F: F = result; break;
                    case STOStyle.X: X = result; break;
                    case STOStyle.Y: Y = result; break;
                    case STOStyle.M: M = result; break;
                }
        }

        /// <summary>
        /// Same mapping as checkToken. EvalEqual uses it to accept "(A)" to "(F)", "(X)", "(Y)" or
        /// "(M)" before "(=)", and anything else gives None.
        /// </summary>
        static public STOStyle checkEqual(string token)
        {
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;

            if (token[1] >= 'A' && token[1] <= 'F') return (STOStyle)(((int)STOStyle.A) + (token[1] - 'A'));
            if (token[1] == 'X' || token[1] == 'Y') return (STOStyle)(((int)STOStyle.X) + (token[1] - 'X'));
            if (token[1] == 'M') return STOStyle.M;
            return STOStyle.None;
        }
    }
}
