/*
 * Replaces each constant token in a list with "&" followed by the value of the numbered constant.
 * A constant token is one whose text is longer than six characters and begins "[CONST". Eval reads
 * the two characters after "[CONST" as the number, and translate returns one of 40 fixed values
 * for numbers 1 to 40, or zero for any other number.
 */
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    internal class EvalConstant
    {
        /// <summary>
        /// Because of the default case, a number such as 00 or 41 yields zero rather than an error.
        /// </summary>
        private static Fraction translate(int i)
        {
            switch (i)
            {
                case 1: return (Fraction)1.67262158E-27;
                case 2: return (Fraction)1.67492716E-27;
                case 3: return (Fraction)9.10938188E-31;
                case 4: return (Fraction)1.88353109E-28;
                case 5: return (Fraction)5.291772083E-11;
                case 6: return (Fraction)6.62606876E-34;
                case 7: return (Fraction)5.05078317E-27;
                case 8: return (Fraction)9.27400899E-24;
                case 9: return (Fraction)1.054571596E-34;
                case 10: return (Fraction)7.297352533E-3;
                case 11: return (Fraction)2.817940285E-15;
                case 12: return (Fraction)2.426310215E-12;
                case 13: return (Fraction)2.675222120E8;
                case 14: return (Fraction)1.321409847E-15;
                case 15: return (Fraction)1.319590898E-15;
                case 16: return (Fraction)1.09737315685E7;
                case 17: return (Fraction)1.66053873E-27;
                case 18: return (Fraction)1.410606633E-26;
                case 19: return (Fraction)(-9.28476362E-24);
                case 20: return (Fraction)(-9.662364E-27);
                case 21: return (Fraction)(-4.49044813E-26);
                case 22: return (Fraction)96485.3415;
                case 23: return (Fraction)1.602176462E-19;
                case 24: return (Fraction)6.02214199E23;
                case 25: return (Fraction)1.3806503E-23;
                case 26: return (Fraction)2.2413996E-2;
                case 27: return (Fraction)8.314472;
                case 28: return (Fraction)2.99792458E8;
                case 29: return (Fraction)3.74177107E-16;
                case 30: return (Fraction)1.4387752E-2;
                case 31: return (Fraction)5.6704E-8;
                case 32: return (Fraction)8.854187817E-12;
                case 33: return (Fraction)1.2566370614E-6;
                case 34: return (Fraction)2.067833636E-15;
                case 35: return (Fraction)9.80665;
                case 36: return (Fraction)7.748091696E-5;
                case 37: return (Fraction)376.730313461;
                case 38: return (Fraction)273.15;
                case 39: return (Fraction)6.673E-11;
                case 40: return (Fraction)101325.0;
                default: return Fraction.num0;
            }
        }
        /// <summary>
        /// The token is replaced in place and i moves past it, so the token count never changes and
        /// nToken is left as it was.
        /// </summary>
        private static void EvalConst(ref string[] token, ref int nToken, ref int i, int iConst)
        {
            Fraction F = translate(iConst);
            token[i++] = "&" + F.ToString();
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // Substring(6, 2) takes exactly two characters, so "[CONST07]" yields 7. A
                // one-digit form such as "[CONST7]" passes "7]" to Convert.ToInt32, which throws
                // FormatException.
                if (token[i].Length > 6 && token[i].Substring(0, 6) == "[CONST")
                    EvalConst(ref token, ref nToken, ref i, System.Convert.ToInt32(token[i].Substring(6, 2)));
                else i++;
            }
        }
    }
}
