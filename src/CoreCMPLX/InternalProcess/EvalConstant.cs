/*
 * Replaces each token of the form "[CONSTnn" with a fixed numeric value from a numbered table.
 * Eval scans left to right, reads the two characters after "[CONST" as the index, and passes it to
 * EvalConst. EvalConst overwrites that token in place with "&" followed by the value's text, then
 * moves past it. The token count never changes, because one token is swapped for one.
 */
using System;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalConstant
    {
        /// <summary>
        /// Indexes 1 through 40 each map to one fixed real value. Any other index, including 0 and
        /// negatives, falls to the default and yields CmplxNumber.num0.
        /// </summary>
        private static CmplxNumber translate(int i)
        {
            switch (i)
            {
                case 01: return new CmplxNumber(1.67262158E-27);
                case 02: return new CmplxNumber(1.67492716E-27);
                case 03: return new CmplxNumber(9.10938188E-31);
                case 04: return new CmplxNumber(1.88353109E-28);
                case 05: return new CmplxNumber(5.291772083E-11);
                case 06: return new CmplxNumber(6.62606876E-34);
                case 07: return new CmplxNumber(5.05078317E-27);
                case 08: return new CmplxNumber(9.27400899E-24);
                case 09: return new CmplxNumber(1.054571596E-34);
                case 10: return new CmplxNumber(7.297352533E-3);
                case 11: return new CmplxNumber(2.817940285E-15);
                case 12: return new CmplxNumber(2.426310215E-12);
                case 13: return new CmplxNumber(2.67522212E+8);
                case 14: return new CmplxNumber(1.321409847E-15);
                case 15: return new CmplxNumber(1.319590898E-15);
                case 16: return new CmplxNumber(1.09737315685E+7);
                case 17: return new CmplxNumber(1.66053873E-27);
                case 18: return new CmplxNumber(1.410606633E-26);
                case 19: return new CmplxNumber(-9.28476362E-24);
                case 20: return new CmplxNumber(-9.662364E-27);
                case 21: return new CmplxNumber(-4.49044813E-26);
                case 22: return new CmplxNumber(96485.3415);
                case 23: return new CmplxNumber(1.602176462E-19);
                case 24: return new CmplxNumber(6.02214199E+23);
                case 25: return new CmplxNumber(1.3806503E-23);
                case 26: return new CmplxNumber(2.2413996E-2);

                case 27: return new CmplxNumber(8.314472);
                case 28: return new CmplxNumber(2.99792458E+8);
                case 29: return new CmplxNumber(3.74177107E-16);
                case 30: return new CmplxNumber(1.43877520E-2);
                case 31: return new CmplxNumber(5.6704E-8);
                case 32: return new CmplxNumber(8.854187817E-12);
                case 33: return new CmplxNumber(1.2566370614E-6);
                case 34: return new CmplxNumber(2.067833636E-15);
                case 35: return new CmplxNumber(9.80665);
                case 36: return new CmplxNumber(7.748091696E-5);
                case 37: return new CmplxNumber(376.730313461);
                case 38: return new CmplxNumber(273.15);
                case 39: return new CmplxNumber(6.673E-11);
                case 40: return new CmplxNumber(101325.0);
                default: return CmplxNumber.num0;
            }
        }

        /// <summary>
        /// Overwrites only token[i] and leaves nToken untouched. The "&amp;" lead character is one
        /// the isOperator checks in the other evaluators treat as a value, not an operator.
        /// </summary>
        private static void EvalConst(ref string[] token, ref int nToken, ref int i, int iConst)
        {
            CmplxNumber a = translate(iConst);
            //return
            token[i++] = "&" + a.ToString();
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // The two characters after "[CONST" are the index: "[CONST07]" gives
                // Substring(6,2) = "07", which becomes 7 and selects case 07. Non-matching tokens
                // just advance i.
                if (token[i].Length > 6 && token[i].Substring(0, 6) == "[CONST")
                    EvalConst(ref token, ref nToken, ref i, Convert.ToInt32(token[i].Substring(6, 2)));
                else
                    i++;
            }
        }
    }
}
