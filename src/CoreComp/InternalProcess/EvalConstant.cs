using System;

namespace MIVIREX.CoreComp.InternalProcess
{
    class EvalConstant
    {
        /// <summary>
        /// Maps a two-digit constant index 1–40 to its value; any other index yields Fraction.num0.
        /// </summary>
        static Fraction translate(int i)
        {
            switch (i)
            {
                case 1: return (Fraction)(1.67262158e-27);
                case 2: return (Fraction)(1.67492716e-27);
                case 3: return (Fraction)(9.10938188e-31);
                case 4: return (Fraction)(1.88353109e-28);
                case 5: return (Fraction)(5.291772083e-11);
                case 6: return (Fraction)(6.62606876e-34);
                case 7: return (Fraction)(5.05078317e-27);
                case 8: return (Fraction)(9.27400899e-24);
                case 9: return (Fraction)(1.054571596e-34);
                case 10: return (Fraction)(0.007297352533);
                case 11: return (Fraction)(2.817940285e-15);
                case 12: return (Fraction)(2.426310215e-12);
                case 13: return (Fraction)(2.67522212e+08);
                case 14: return (Fraction)(1.321409847e-15);
                case 15: return (Fraction)(1.319590898e-15);
                case 16: return (Fraction)(1.09737315685e+07);
                case 17: return (Fraction)(1.66053873e-27);
                case 18: return (Fraction)(1.410606633e-26);
                case 19: return (Fraction)(-9.28476362e-24);
                case 20: return (Fraction)(-9.662364e-27);
                case 21: return (Fraction)(-4.49044813e-26);
                case 22: return (Fraction)(96485.3415);
                case 23: return (Fraction)(1.602176462e-19);
                case 24: return (Fraction)(6.02214199e+23);
                case 25: return (Fraction)(1.3806503e-23);
                case 26: return (Fraction)(0.022413996);
                case 27: return (Fraction)(8.314472);
                case 28: return (Fraction)(2.99792458e+08);
                case 29: return (Fraction)(3.74177107e-16);
                case 30: return (Fraction)(0.014387752);
                case 31: return (Fraction)(5.6704e-08);
                case 32: return (Fraction)(8.854187817e-12);
                case 33: return (Fraction)(1.2566370614e-06);
                case 34: return (Fraction)(2.067833636e-15);
                case 35: return (Fraction)(9.80665);
                case 36: return (Fraction)(7.748091696e-05);
                case 37: return (Fraction)(376.730313461);
                case 38: return (Fraction)(273.15);
                case 39: return (Fraction)(6.673e-11);
                case 40: return (Fraction)(101325.0);
            }
            return Fraction.num0;
        }
        /// <summary>
        /// Overwrites token i in place and moves past it, so nToken does not change.
        /// </summary>
        static void EvalConst(ref string[] token, ref int nToken, ref int i, int iConst)
        {

            Fraction x = translate(iConst);
            token[i++] = "&"+x.ToString();
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // "[CONST" is followed by exactly two digits: "[CONST07]" gives index 7. A shorter
                // or non-numeric tail throws.
                if (token[i].Length > 6 && token[i].Substring(0, 6) == "[CONST")
                    EvalConst(ref token, ref  nToken, ref i,Convert.ToInt32(token[i].Substring(6, 2)));


                else i++;
            }
        }
    }
}
