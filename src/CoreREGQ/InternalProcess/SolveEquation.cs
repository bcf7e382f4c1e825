using MIVIREX.CoreREG;
using MIVIREX.CoreUnknown2;

namespace MIVIREX.CoreREGQ.InternalProcess
{
    /// <summary>
    /// Turns "lhs (=) rhs" into "lhs - (rhs)" and finds a root with Newton's method.
    /// </summary>
    class SolveEquation
    {
        public string[] stArray;
        public int nStArray;

        public SolveEquation(string[] st, int nSt)
        {
            // Fixed capacity of 79 tokens; a longer expression, plus the 3 added tokens, overflows
            // the array.
            stArray = new string[79];
            nStArray = 0;
            int i = 0;
            for (; i < nSt; i++)
            {
                if (st[i] == "(=)")
                {
                    break;
                }
                stArray[nStArray++] = st[i];
            }
            if (i < nSt)
            {
                i++;

                stArray[nStArray++] = "[-]";
                stArray[nStArray++] = "(";

                for (int j = i; j < nSt; j++)
                    stArray[nStArray++] = st[j];

                stArray[nStArray++] = ")";
            }
        }

        void CopyBieuThuc(string[] src, int nSrc, ref string[] dest, ref int nDest)
        {
            nDest = nSrc;
            for (int i = 0; i < nSrc; i++)
                dest[i] = src[i];
        }

        public Fraction Solve(Fraction x, STOStyle stoStyle)
        {
            string[] stArray2 = new string[79];
            int nStArray2 = 0;

            // The token array is re-copied before every evaluation, because Eval and
            // Differentiation rewrite it in place.
            CopyBieuThuc(stArray, nStArray, ref stArray2, ref nStArray2);
            StaMemoryRegQ.memorySTO(x, stoStyle);
            Fraction y = Eval.EvalString(stArray2, nStArray2);

            CopyBieuThuc(stArray, nStArray, ref stArray2, ref nStArray2);
            Fraction d = Differentiation.Solve(stArray2, nStArray2, x, stoStyle);

            Fraction precision = (Fraction)0.000000000001;
            Fraction shift = (Fraction)0.00000000001;


            // A flat starting point is nudged once by 1e-11 so that the first Newton step does not
            // divide by zero.
            if (MathFraction.Abs(d) < precision)
            {
                x += shift;
                StaMemoryRegQ.memorySTO(x, stoStyle);
                CopyBieuThuc(stArray, nStArray, ref stArray2, ref nStArray2);
                y = Eval.EvalString(stArray2, nStArray2);
            }

            int count = 0;
            int maxcount = 100000;
            Fraction maxY = (Fraction)(1e99);
            // Stops when |f(x)| ≤ 1e-12. Divergence past 1e99, a vanishing derivative or 100000
            // steps is reported as a SolveError.
            while (MathFraction.Abs(y) > precision && MathFraction.Abs(y) < maxY)
            {
                CopyBieuThuc(stArray, nStArray, ref stArray2, ref nStArray2);
                d = Differentiation.Solve(stArray2, nStArray2, x, stoStyle);
                if (MathFraction.Abs(d) < precision)
                {
                    break;
                }
                count++;
                if (count > maxcount)
                {
                    break;
                }
                // Newton step: x - f(x)/f'(x). The new x is stored before evaluating, so the
                // expression sees it.
                x = -y / d + x;
                StaMemoryRegQ.memorySTO(x, stoStyle);
                CopyBieuThuc(stArray, nStArray, ref stArray2, ref nStArray2);
                y = Eval.EvalString(stArray2, nStArray2);
            }
            if ((MathFraction.Abs(y) > precision && MathFraction.Abs(d) < precision) || MathFraction.Abs(y) > maxY || count > maxcount)
            {
                throw new MIVIREX.Exceptions.SolveError();
            }
            return x;
        }
    }
}
