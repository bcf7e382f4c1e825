using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREGQ.InternalProcess 
{
    /// <summary>
    /// Simpson's rule integration of the expression in X; every sample stores X into memory before
    /// evaluating, so X is overwritten.
    /// </summary>
    class Integration
    {
        /// <summary>
        /// Halves the step: the old points move to even indices, working from the top down so
        /// nothing is overwritten, and only the new odd midpoints are evaluated. 9 points become
        /// 17.
        /// </summary>
        public static Fraction EvalDouble(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX, ref Fraction[] y, ref int nY)
        {
            for (int i = nX - 1; i > 0; i--)
            {
                x[2 * i] = x[i];
                y[2 * i] = y[i];
            }

            // x and y must hold at least 2·nX−1 entries.
            nX = (nX - 1) * 2 + 1;
            nY = nX;

            Fraction h = (b - a) / (Fraction)(nX - 1);

            for (int i = 1; i < nX; i += 2)
            {
                x[i] = x[i - 1] + h;

                StaMemoryRegQ.memorySTO(x[i], STOStyle.X);

                y[i] = MIVIREX.CoreREGQ.InternalProcess.Eval.EvalString(input, nInput);
            }
            Fraction S = y[0] + y[nX - 1];

            for (int i = 1; i < nX; i += 2)
            {
                S += (Fraction)4 * y[i];
            }

            for (int i = 2; i < nX - 1; i += 2)
            {
                S += (Fraction)2 * y[i];
            }

            S = S * h / (Fraction)3;
            return S;
        }

        /// <summary>
        /// Starting pass with 8 intervals (9 points); Simpson's rule needs an even interval count.
        /// </summary>
        public static Fraction Eval8(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX, ref Fraction[] y, ref int nY)
        {
            Fraction h = (b - a) / (Fraction)8;
            nX = 9;
            nY = 9;

            x[0] = a;

            for (int i = 1; i < nX; i++) x[i] = x[i - 1] + h;

            for (int i = 0; i < nX; i++)
            {
                StaMemoryRegQ.memorySTO(x[i], STOStyle.X);

                y[i] = MIVIREX.CoreREGQ.InternalProcess.Eval.EvalString(input, nInput);
            }

            Fraction S = y[0] + y[nX - 1];

            for (int i = 1; i < nX; i += 2)
            {
                S += (Fraction)4 * y[i];
            }

            for (int i = 2; i < nX - 1; i += 2)
            {
                S += (Fraction)2 * y[i];
            }

            S = S * h / (Fraction)3;
            return S;
        }

        /// <summary>
        /// Keeps doubling the intervals until two passes agree within 0.0001. It stops once the
        /// next doubling would exceed the 256 slots, so the result may not have converged.
        /// </summary>
        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b)
        {
            // Init X, Y

            int capX = 256;
            int nX = 0;
            Fraction[] x = new Fraction[capX];

            int capY = 256;
            int nY = 0;
            Fraction[] y = new Fraction[capY];

            Fraction S1 = Eval8(input, nInput, a, b, ref x, ref nX, ref y, ref nY);

            Fraction S2 = EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
            Fraction e = (Fraction)0.0001;

            while (MathFraction.Abs(S2 - S1) >= e)
            {
                S1 = S2;
                S2 = EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
                if (nX * 2 - 1 > capX) break;
            }

            return S2;
        }

        /// <summary>
        /// Fixed n intervals; n should be even for Simpson weights, and n + 1 points are evaluated.
        /// </summary>
        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b, Fraction n)
        {
            int nX = Convert.ToInt32(n.Value) + 1;
            int nY = nX;

            Fraction[] x = new Fraction[nX];
            Fraction[] y = new Fraction[nY];

            Fraction h = (b - a) / n;

            x[0] = a;

            for (int i = 1; i < nX; i++) x[i] = x[i - 1] + h;

            for (int i = 0; i < nX; i++)
            {
                StaMemoryRegQ.memorySTO(x[i], STOStyle.X);

                y[i] = MIVIREX.CoreREGQ.InternalProcess.Eval.EvalString(input, nInput);
            }

            Fraction S = y[0] + y[nX - 1];

            for (int i = 1; i < nX; i += 2)
            {
                S += (Fraction)4 * y[i];
            }

            for (int i = 2; i < nX - 1; i += 2)
            {
                S += (Fraction)2 * y[i];
            }

            S = S * h / (Fraction)3;
            return S;
        }
    }
}
