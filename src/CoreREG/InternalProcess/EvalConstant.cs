using System;

namespace MIVIREX.CoreREG.InternalProcess
{
    class EvalConstant
    {
        /// <summary>
        /// Maps a constant number (1 to 40) to its value; any other number yields zero instead of
        /// an error.
        /// </summary>
        private static Fraction translate(int i)
        {
            switch (i)
            {
                case 1:
                    return (Fraction)1.67262158E-27;
                case 2:
                    return (Fraction)1.67492716E-27;
                case 3:
                    return (Fraction)9.10938188E-31;
                case 4:
                    return (Fraction)1.88353109E-28;
                case 5:
                    return (Fraction)5.291772083E-11;
                case 6:
                    return (Fraction)6.62606876E-34;
                case 7:
                    return (Fraction)5.05078317E-27;
                case 8:
                    return (Fraction)9.27400899E-24;
                case 9:
                    return (Fraction)1.054571596E-34;
                case 10:
                    return (Fraction)0.007297352533;
                case 11:
                    return (Fraction)2.817940285E-15;
                case 12:
                    return (Fraction)2.426310215E-12;
                case 13:
                    return (Fraction)2.67522212E8;
                case 14:
                    return (Fraction)1.321409847E-15;
                case 15:
                    return (Fraction)1.319590898E-15;
                case 16:
                    return (Fraction)1.09737315685E7;
                case 17:
                    return (Fraction)1.66053873E-27;
                case 18:
                    return (Fraction)1.410606633E-26;
                case 19:
                    // The constants at 19 to 21 are negative, so the cast needs the parentheses.
                    return (Fraction)(-9.28476362E-24);
                case 20:
                    return (Fraction)(-9.662364E-27);
                case 21:
                    return (Fraction)(-4.49044813E-26);
                case 22:
                    return (Fraction)96485.3415;
                case 23:
                    return (Fraction)1.602176462E-19;
                case 24:
                    return (Fraction)6.02214199E23;
                case 25:
                    return (Fraction)1.3806503E-23;
                case 26:
                    return (Fraction)0.022413996;
                case 27:
                    return (Fraction)8.314472;
                case 28:
                    return (Fraction)299792458;
                case 29:
                    return (Fraction)3.74177107E-16;
                case 30:
                    return (Fraction)0.014387752;
                case 31:
                    return (Fraction)5.6704E-8;
                case 32:
                    return (Fraction)8.854187817E-12;
                case 33:
                    return (Fraction)1.2566370614E-6;
                case 34:
                    return (Fraction)2.067833636E-15;
                case 35:
                    return (Fraction)9.80665;
                case 36:
                    return (Fraction)7.748091696E-5;
                case 37:
                    return (Fraction)376.730313461;
                case 38:
                    return (Fraction)273.15;
                case 39:
                    return (Fraction)6.673E-11;
                case 40:
                    return (Fraction)101325.0;
                default:
                    return Fraction.num0;
            }
        }

        private static void EvalConst(ref String[] token, ref int nToken, ref int i, int iConst)
        {
            Fraction f = translate(iConst);
            // The token is overwritten in place with "&" and the value, so the token count is
            // unchanged and i moves on to the next token.
            token[i++] = "&" + f.ToString();

        }

        public static void Eval(ref String[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // The two characters after "[CONST" are parsed as the index, so indices must be
                // written with two digits, e.g. "[CONST07]"; Convert.ToInt32 throws
                // FormatException on non-digits.
                if (token[i].Length > 6 && token[i].Substring(0, 6) == "[CONST")
                    EvalConst(ref token, ref nToken, ref i, Convert.ToInt32(token[i].Substring(6, 2)));
                else i++;
            }
        }
    }
}
