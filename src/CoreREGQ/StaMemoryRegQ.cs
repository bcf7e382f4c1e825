using System;
using MIVIREX.Config;
namespace MIVIREX.CoreREGQ
{
    namespace InternalProcess
    {
        /// <summary>
        /// Static store for the answer and the lettered memory slots used in this mode.
        /// </summary>
        class StaMemoryRegQ
        {
            public static bool DisplayDo = false;
            public static Fraction Ans;
            public static Fraction A;
            public static Fraction B;
            public static Fraction C;
            public static Fraction D;
            public static Fraction E;
            public static Fraction F;
            public static Fraction X;
            public static Fraction Y;
            private static Fraction mM;
            public static Fraction M
            {
                set
                {
                    mM = value;
                    MIVIREX.Memory.StaMemory.M = mM.Value;
                    // Setting M also toggles the M indicator on screen, visible only while M is
                    // non-zero.
                    MIVIREX.DisplayScreen.Screen.mStatus.Visible = (mM != (Fraction)0.0);
                }
                get
                {
                    return mM;
                }
            }
            /// <summary>
            /// Copies every slot from the shared memory store, converting through double, so a
            /// value comes in as a decimal fraction.
            /// </summary>
            public static void Init()
            {
                A = (Fraction)(double)MIVIREX.Memory.StaMemory.A;
                B = (Fraction)(double)MIVIREX.Memory.StaMemory.B;
                C = (Fraction)(double)MIVIREX.Memory.StaMemory.C;
                D = (Fraction)(double)MIVIREX.Memory.StaMemory.D;
                E = (Fraction)(double)MIVIREX.Memory.StaMemory.E;
                F = (Fraction)(double)MIVIREX.Memory.StaMemory.F;
                X = (Fraction)(double)MIVIREX.Memory.StaMemory.X;
                Y = (Fraction)(double)MIVIREX.Memory.StaMemory.Y;
                // Goes through the M property so the indicator matches the loaded value.
                M = (Fraction)(double)MIVIREX.Memory.StaMemory.M;
                Ans = (Fraction)(double)MIVIREX.Memory.StaMemory.Ans;
            }

            public static Fraction popMemory(STOStyle stoStyle)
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
                    default:
                        return Fraction.num0;
                }
            }
            /// <summary>
            /// Recognises "(A)".."(F)", "(X)", "(Y)" and "(M)" tokens; A..F map to 1..6 and X, Y to
            /// 7, 8, so STOStyle must keep that order.
            /// </summary>
            public static STOStyle checkToken(String token)
            {  // (A) -> (F), (X), (Y), (M)
                if (token.Length != 3)
                    return STOStyle.None;
                if (token[0] != '(')
                    return STOStyle.None;
                if (token[2] != ')')
                    return STOStyle.None;

                if ((token[1]>='A')&&(token[1]<='F'))
                    return (STOStyle)(1+token[1]-'A');
                if ((token[1]=='X')||(token[1]=='Y'))
                    return (STOStyle)(7+token[1]-'X');
                if (token[1] == 'M')
                    return STOStyle.M;
                return STOStyle.None;
            }
            public static STOStyle checkSTO(String token)
            {
                if (token == "[M+]")
                    return STOStyle.MAdd;
                if (token == "[M-]")
                    return STOStyle.MSub;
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

                // Any other letter in "[STO_?]" is mapped by offset from 'A' without a range
                // check.
                return (STOStyle)(1 + token[5] - 'A');
            }
            public static void memorySTO(Fraction result, STOStyle stoStyle)
            {
                // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
                if (stoStyle <= STOStyle.Y) MIVIREX.Memory.StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
                if (stoStyle == STOStyle.MAdd)
                {
                    // M+ and M- go through the property, so the indicator updates on each change.
                    M += result;
                }
                else
                    if (stoStyle == STOStyle.MSub)
                    {
                        M -= result;
                    }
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
            public static STOStyle checkEqual(String token)
            {  // (A) -> (F), (X), (Y), (M)
                if (token.Length != 3)
                    return STOStyle.None;
                if (token[0] != '(')
                    return STOStyle.None;
                if (token[2] != ')')
                    return STOStyle.None;

                if ((token[1] >= 'A') && (token[1] <= 'F'))
                    return (STOStyle)(1 + token[1] - 'A');
                if ((token[1] == 'X') || (token[1] == 'Y'))
                    return (STOStyle)(7 + token[1] - 'X');
                if (token[1] == 'M')
                    return STOStyle.M;
                return STOStyle.None;
            }
        }
    }
}
