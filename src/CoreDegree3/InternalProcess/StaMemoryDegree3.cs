/*
 * Holds the calculator's memory registers A to F, X, Y, M and Ans as Fraction values for this
 * mode, and turns display tokens into register selectors. Init copies each register in from the
 * double-valued Memory.StaMemory store. memorySTO writes results into a register and mirrors A to
 * F, X and Y back to StaMemory, while M mirrors itself through its setter. checkToken and
 * checkEqual turn a recall token such as "(B)" into an STOStyle, checkSTO does the same for store
 * keys such as "[STO_B]", "[M+]" or "[M-]", and popMemory reads the register a selector names.
 */
using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    class StaMemoryDegree3
    {
        public static bool DisplayDo;
        public static Fraction Ans;
        public static Fraction A;
        public static Fraction B;
        public static Fraction C;
        public static Fraction D;
        public static Fraction E;
        public static Fraction F;
        public static Fraction X;
        public static Fraction Y;
        /// <summary>
        /// Backing field for M; assign through M rather than this field so the shared store and the
        /// M indicator stay in step.
        /// </summary>
        private static Fraction mM;
        public static Fraction M
        {
            get { return mM; }
            // Every assignment, including the += and -= in memorySTO, writes the double value to
            // StaMemory.M and shows Screen.mStatus only while M is non-zero.
            set { mM = value; StaMemory.M = mM.Value; Screen.mStatus.Visible = mM != (Fraction)0d; }
        }

        public static void Init()
        {
            A = (Fraction)StaMemory.A;
            B = (Fraction)StaMemory.B;
            C = (Fraction)StaMemory.C;
            D = (Fraction)StaMemory.D;
            E = (Fraction)StaMemory.E;
            F = (Fraction)StaMemory.F;
            X = (Fraction)StaMemory.X;
            Y = (Fraction)StaMemory.Y;
            // Goes through the M setter, so loading also writes StaMemory.M back and sets the M
            // indicator.
            M = (Fraction)StaMemory.M;
            Ans = (Fraction)StaMemory.Ans;
        }

        /// <summary>
        /// Returns the register a selector names; None, MAdd, MSub and any other value give
        /// Fraction.num0 rather than failing.
        /// </summary>
        public static Fraction popMemory(STOStyle stoStyle)
        {
            switch (stoStyle)
            {
                case STOStyle.A:
                    {
                        return A;
                    }
                case STOStyle.B:
                    {
                        return B;
                    }
                case STOStyle.C:
                    {
                        return C;
                    }
                case STOStyle.D:
                    {
                        return D;
                    }
                case STOStyle.E:
                    {
                        return E;
                    }
                case STOStyle.F:
                    {
                        return F;
                    }
                case STOStyle.X:
                    {
                        return X;
                    }
                case STOStyle.Y:
                    {
                        return Y;
                    }
                case STOStyle.M:
                    {
                        return M;
                    }
                default:
                    {
                        return Fraction.num0;
                    }
            }
        }

        /// <summary>
        /// Accepts exactly three characters shaped "(L)". Letters A to F map to 1 to 6 and X, Y to
        /// 7, 8 by character arithmetic, so this relies on STOStyle numbering them that way; for
        /// example "(C)" gives 1 + 2 = 3. Any other text gives None.
        /// </summary>
        public static STOStyle checkToken(string token)
        {
            // if token is Memory
            if (token.Length != 3)
                return STOStyle.None;
            if (token[0] != '(')
                return STOStyle.None;
            if (token[2] != ')')
                return STOStyle.None;
            if (token[1] >= 'A' && token[1] <= 'F')
                return (STOStyle)(1 + token[1] - 'A');
            if (token[1] == 'X' || token[1] == 'Y')
                return (STOStyle)(7 + token[1] - 'X');
            if (token[1] == 'M')
                return STOStyle.M;
            return STOStyle.None;
        }

        /// <summary>
        /// Recognises "[M+]" and "[M-]" first, then seven-character "[STO_L]" keys. X, Y and M are
        /// matched by name; any other letter goes through 1 + letter - 'A', so "[STO_D]" gives 1 +
        /// 3 = 4.
        /// </summary>
        public static STOStyle checkSTO(string token)
        {
            if (token == "[M+]")
                return STOStyle.MAdd;
            if (token == "[M-]")
                return STOStyle.MSub;
            // if token is Store
            if (token.Length != 7)
                return STOStyle.None;
            if (token.Substring(0, 5) != "[STO_")
                return STOStyle.None;
            if (token[6] != ']')
                return STOStyle.None;
            if (token[5] == 'X')
                return STOStyle.X;
            if (token[5] == 'Y')
                return STOStyle.Y;
            if (token[5] == 'M')
                return STOStyle.M;
            return (STOStyle)(1 + token[5] - 'A');
        }

        /// <summary>
        /// Stores result into the register stoStyle names. MAdd and MSub adjust M by result through
        /// its setter; selectors the switch does not list reach the empty default branch and change
        /// no register in this class.
        /// </summary>
        public static void memorySTO(Fraction result, STOStyle stoStyle)
        {
            // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
            if (stoStyle <= STOStyle.Y) StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
            // if STOStyle to memory
            if (stoStyle == STOStyle.MAdd)
            {
                M += result;
            }
            else if (stoStyle == STOStyle.MSub)
            {
                M -= result;
            }
            else
            {
                switch (stoStyle)
                {
                    case STOStyle.A:
                        {
                            A = result;
                            break;
                        }
                    case STOStyle.B:
                        {
                            B = result;
                            break;
                        }
                    case STOStyle.C:
                        {
                            C = result;
                            break;
                        }
                    case STOStyle.D:
                        {
                            D = result;
                            break;
                        }
                    case STOStyle.E:
                        {
                            E = result;
                            break;
                        }
                    case STOStyle.F:
                        {
                            F = result;
                            break;
                        }
                    case STOStyle.X:
                        {
                            X = result;
                            break;
                        }
                    case STOStyle.Y:
                        {
                            Y = result;
                            break;
                        }
                    case STOStyle.M:
                        {
                            M = result;
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Parses a recall token with the same rules as checkToken: "(X)" gives 7 + 0 = 7 and "(M)"
        /// gives STOStyle.M.
        /// </summary>
        public static STOStyle checkEqual(string token)
        {
            // if token is Memory
            if (token.Length != 3)
                return STOStyle.None;
            if (token[0] != '(')
                return STOStyle.None;
            if (token[2] != ')')
                return STOStyle.None;
            if (token[1] >= 'A' && token[1] <= 'F')
                return (STOStyle)(1 + token[1] - 'A');
            if (token[1] == 'X' || token[1] == 'Y')
                return (STOStyle)(7 + token[1] - 'X');
            if (token[1] == 'M')
                return STOStyle.M;
            return STOStyle.None;
        }
    }
}
