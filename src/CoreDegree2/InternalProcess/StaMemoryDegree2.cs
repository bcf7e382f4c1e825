/*
 * Holds the named storage values A to F, X, Y, M and Ans as Fractions in static fields, mirroring
 * Memory.StaMemory. Init fills every field from Memory.StaMemory through a double cast.
 * checkToken, checkEqual and checkSTO turn token text into an STOStyle. popMemory reads a slot by
 * that style, and memorySTO writes one and passes it back to Memory.StaMemory too. Any write to M
 * also toggles the on-screen M status indicator.
 */
using System;

namespace MIVIREX.CoreDegree2.InternalProcess
{

    internal class StaMemoryDegree2
    {
        public static bool DisplayDo;
        public static Fraction Ans,A, B, C, D, E, F, X, Y;
        private static Fraction mM;

        /// <summary>
        /// Every assignment to M copies the new value's Value into Memory.StaMemory.M, including
        /// the updates in memorySTO and the load in Init. The indicator is hidden when the value
        /// equals zero and shown otherwise.
        /// </summary>
        public static Fraction M
        {
            get
            {
                return mM;
            }
            set
            {
                mM = value;
                Memory.StaMemory.M = mM.Value;
                if (mM == (Fraction)0)
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    DisplayScreen.Screen.mStatus.Visible = false;
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    DisplayScreen.Screen.mStatus.Visible = true;
#pragma warning restore CS0618 // Type or member is obsolete
                }
            }
        }

        public static void Init()
        {
            A = (Fraction)(double)Memory.StaMemory.A;
            B = (Fraction)(double)Memory.StaMemory.B;
            C = (Fraction)(double)Memory.StaMemory.C;
            D = (Fraction)(double)Memory.StaMemory.D;
            E = (Fraction)(double)Memory.StaMemory.E;
            F = (Fraction)(double)Memory.StaMemory.F;
            X = (Fraction)(double)Memory.StaMemory.X;
            Y = (Fraction)(double)Memory.StaMemory.Y;
            // Because M is loaded through its setter, Init also writes it back to
            // Memory.StaMemory.M and sets the indicator to match.
            M = (Fraction)(double)Memory.StaMemory.M;
            Ans = (Fraction)(double) Memory.StaMemory.Ans;
        }

        /// <summary>
        /// Ans has no case here and is read only through its field. A style without a case, such as
        /// None, MAdd or MSub, returns Fraction.num0.
        /// </summary>
        public static Fraction popMemory(STOStyle stoStyle)
        {
            switch (stoStyle)
            {
                case STOStyle.A:
                    return A;
                case STOStyle.B:
                    return B;
                case STOStyle.C:
                    return C;
                case STOStyle.D:
                    return D;
                case STOStyle.E:
                    return E;
                case STOStyle.F:
                    return F;
                case STOStyle.X:
                    return X;
                case STOStyle.Y:
                    return Y;
                case STOStyle.M:
                    return M;
                default:
                    return Fraction.num0;
            }
        }

        /// <summary>
        /// Accepts only three-character tokens of the form "(c)". A to F map by offset to 1 to 6,
        /// and X and Y to 7 and 8, so "(C)" gives 3 and "(Y)" gives 8. These numbers must match the
        /// STOStyle members for those letters.
        /// </summary>
        public static STOStyle checkToken(string token)
        {
            if (token.Length != 3)
                return STOStyle.None;
            if (token[0] != '(')
                return STOStyle.None;
            if (token[2] != ')')
                return STOStyle.None;
            if (token[1] >= 'A' && token[1] <= 'F')
                return (STOStyle)(1+token[1]-'A' );
            if (token[1] == 'X' || token[1] == 'Y')
                return (STOStyle)(7 + token[1] - 'X');
            if (token[1] == 'M')
                return STOStyle.M;
            return STOStyle.None;
        }

        /// <summary>
        /// "[M+]" and "[M-]" are matched whole. Otherwise the token must be the seven characters
        /// "[STO_c]". X, Y and M are matched by name, and any other character is converted by its
        /// offset from 'A', so "[STO_B]" gives 2.
        /// </summary>
        public static STOStyle checkSTO(string token)
        {
            if (token == "[M+]")
                return STOStyle.MAdd;
            if (token == "[M-]")
                return STOStyle.MSub;
            if (token.Length != 7)
                return STOStyle.None;
            if (token.Substring(0,5) != "[STO_")
                return STOStyle.None;
            if (token[6] != ']')
                return STOStyle.None;
            if (token[5] == 'X')
                return STOStyle.X;
            if (token[5] == 'Y')
                return STOStyle.Y;
            if (token[5] == 'M')
                return STOStyle.M;
            return (STOStyle)(1+token[5]-'A');
        }

        public static void memorySTO(Fraction result, STOStyle stoStyle)
        {
            // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
            if (stoStyle <= STOStyle.Y) Memory.StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
            // MAdd and MSub update M through its setter, so the running total also reaches
            // Memory.StaMemory.M and the indicator. Both return before the switch.
            if (stoStyle == STOStyle.MAdd)
            {
                M = M + result;
                return;
            }
            if (stoStyle == STOStyle.MSub)
            {
                M = M - result;
                return;
            }
            switch (stoStyle)
            {
                case STOStyle.A:
                    A = result;
                    break;
                case STOStyle.B:
                    B = result;
                    break;
                case STOStyle.C:
                    C = result;
                    break;
                case STOStyle.D:
                    D = result;
                    break;
                case STOStyle.E:
                    E = result;
                    break;
                case STOStyle.F:
                    F = result;
                    break;
                case STOStyle.X:
                    X = result;
                    break;
                case STOStyle.Y:
                    Y = result;
                    break;
                case STOStyle.M:
                    M = result;
                    break;
            }
        }

        /// <summary>
        /// Uses the same "(c)" parsing and letter mapping as checkToken, so both give the same
        /// STOStyle for any token.
        /// </summary>
        public static STOStyle checkEqual(string token)
        {
            if (token.Length != 3)
                return STOStyle.None;
            if (token[0] != '(')
                return STOStyle.None;
            if (token[2] != ')')
                return STOStyle.None;
            if (token[1] >= 'A' && token[1] <= 'F')
                return (STOStyle)(1+token[1]-'A');
            if (token[1] == 'X' || token[1] == 'Y')
                return (STOStyle)(7 + token[1] - 'X');
            if (token[1] == 'M')
                return STOStyle.M;

            return STOStyle.None;
        }
    }
}
