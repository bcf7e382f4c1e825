using System;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalConstant
    {
        /// <summary>
        /// Maps a constant index from 1 to 40 to its stored value. Any other index yields
        /// Vector.num0 rather than an error.
        /// </summary>
        private static Vector translate(int i)
        {
            switch (i)
            {
                // Each double converts implicitly to Vector. The case numbers must match the
                // two-digit index embedded in the "[CONSTnn" key tokens.
                case 1:
                    return 1.67262158E-27;
                case 2:
                    return 1.67492716E-27;
                case 3:
                    return 9.10938188E-31;
                case 4:
                    return 1.88353109E-28;
                case 5:
                    return 5.291772083E-11;
                case 6:
                    return 6.62606876E-34;
                case 7:
                    return 5.05078317E-27;
                case 8:
                    return 9.27400899E-24;
                case 9:
                    return 1.054571596E-34;
                case 10:
                    return 0.007297352533;
                case 11:
                    return 2.817940285E-15;
                case 12:
                    return 2.426310215E-12;
                case 13:
                    return 2.67522212E8;
                case 14:
                    return 1.321409847E-15;
                case 15:
                    return 1.319590898E-15;
                case 16:
                    return 1.09737315685E7;
                case 17:
                    return 1.66053873E-27;
                case 18:
                    return 1.410606633E-26;
                case 19:
                    return -9.28476362E-24;
                case 20:
                    return -9.662364E-27;
                case 21:
                    return -4.49044813E-26;
                case 22:
                    return 96485.3415;
                case 23:
                    return 1.602176462E-19;
                case 24:
                    return 6.02214199E23;
                case 25:
                    return 1.3806503E-23;
                case 26:
                    return 0.022413996;
                case 27:
                    return 8.314472;
                case 28:
                    return 2.99792458E8;
                case 29:
                    return 3.74177107E-16;
                case 30:
                    return 0.014387752;
                case 31:
                    return 5.6704E-8;
                case 32:
                    return 8.854187817E-12;
                case 33:
                    return 1.2566370614E-06;
                case 34:
                    return 2.067833636E-15;
                case 35:
                    return 9.80665;
                case 36:
                    return 7.748091696E-5;
                case 37:
                    return 376.730313461;
                case 38:
                    return 273.15;
                case 39:
                    return 6.673E-11;
                case 40:
                    return 101325.0;
                default:
                    return Vector.num0;
            }
        }
        private static void EvalConst(ref String[] token, ref int nToken, ref int i, int iConst)
        {
            
            // Only this token is replaced, so nToken stays the same and the scan continues after
            // it.
            Vector result = translate(iConst);
            // The '&' prefix is what Tokens.CheckToken classifies as a constant, which keeps it
            // distinct from "$" operands.
            token[i++] = '&' + result.ToString();
        }

        public static void Eval(ref String[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // A constant token starts with "[CONST", followed by a two-digit index. For
                // example, "[CONST05]" reads 5 from characters 6 and 7.
                if (token[i].Length > 6 && token[i].Substring(0, 6) == "[CONST"
                    )
                    EvalConst(ref token, ref nToken, ref i, Convert.ToInt32(token[i].Substring(6, 2)));
                else i++;
            }
        }
    }
}
