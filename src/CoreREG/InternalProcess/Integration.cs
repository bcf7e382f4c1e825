#region

using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;

#endregion

namespace MIVIREX.CoreREG.InternalProcess
{
    // Integration
    internal class Integration
    {
        /// <summary>
        /// Refines an existing Simpson sample set by halving the step. On entry x/y hold nX points
        /// over [a,b], and nX must be odd. On exit they hold 2*(nX-1)+1 points. Example: 9 points
        /// become 17.
        /// </summary>
        public static Fraction EvalDouble(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x,
            ref int nX, ref Fraction[] y, ref int nY)
        {
            // Spread the old samples to the even indices, walking downward so no sample is
            // overwritten before it is moved. Index 0 already sits in place.
            for (int i = nX - 1; i > 0; i--)
            {
                x[2*i] = x[i];
                y[2*i] = y[i];
            }

            // The point count stays odd, so the interval count stays even, as Simpson's rule
            // requires.
            nX = (nX - 1)*2 + 1;
            nY = nX;
            Fraction h = (b - a)/(Fraction) (nX - 1);
            // Only the odd indices are new midpoints, so the expression is evaluated once per new
            // point.
            for (int i = 1; i < nX; i += 2)
            {
                x[i] = x[i - 1] + h;
                // The sample x must be stored in the X memory before EvalString, because the
                // expression reads X from there.
                StaMemoryReg.memorySTO(x[i], STOStyle.X);
                y[i] = MIVIREX.CoreREG.InternalProcess.Eval.EvalString(input, nInput);
            }

            // Composite Simpson weights are 1, 4, 2, 4, ..., 2, 4, 1, all times h/3.
            Fraction res = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                res += 4*y[i];
            }
            for (int i = 2; i < nX - 1; i += 2)
            {
                res += 2*y[i];
            }
            res = res*h/3;
            return res;
        }

        /// <summary>
        /// First pass: 9 fixed points, which means 8 intervals of width (b-a)/8.
        /// </summary>
        public static Fraction Eval8(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX,
            ref Fraction[] y, ref int nY)
        {
            Fraction h = (b - a)/8;
            nX = 9;
            nY = 9;
            x[0] = a;
            for (int i = 1; i < nX; i++)
            {
                x[i] = x[i - 1] + h;
            }
            for (int i = 0; i < nX; i++)
            {
                StaMemoryReg.memorySTO(x[i], STOStyle.X);
                y[i] = MIVIREX.CoreREG.InternalProcess.Eval.EvalString(input, nInput);
            }
            Fraction res = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                res += 4*y[i];
            }
            for (int i = 2; i < nX - 1; i += 2)
            {
                res += 2*y[i];
            }
            res = res*h/3;
            return res;
        }

        /// <summary>
        /// Adaptive integration. The step is halved until two successive estimates differ by less
        /// than 0.0001. The point count runs 9, 17, 33, 65, 129, 257. The loop stops once 257
        /// points are used, since the arrays hold exactly 257 entries.
        /// </summary>
        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b)
        {
            var x = new Fraction[257];
            int nX = 0;
            var y = new Fraction[257];
            int nY = 0;
            Fraction res = Integration.Eval8(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
            Fraction res1 = Integration.EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
            Fraction res2 = (Fraction) 0.0001;
            while (MathFraction.Abs(res1 - res) >= res2)
            {
                res = res1;
                res1 = Integration.EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
                if (nX >= 256)
                {
                    break;
                }
            }
            return res1;
        }

        /// <summary>
        /// Fixed-count Simpson rule with n intervals, so n+1 points. n should be even for the 1-4-2
        /// weights to pair up. Its value is truncated to an int by Convert.
        /// </summary>
        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b, Fraction n)
        {
            int N = Convert.ToInt32(n.Value) + 1;
            int size = N;
            var x = new Fraction[N];
            var y = new Fraction[size];
            Fraction h = (b - a)/n;
            x[0] = a;
            for (int i = 1; i < N; i++)
            {
                x[i] = x[i - 1] + h;
            }
            for (int i = 0; i < N; i++)
            {
                StaMemoryReg.memorySTO(x[i], STOStyle.X);
                y[i] = MIVIREX.CoreREG.InternalProcess.Eval.EvalString(input, nInput);
            }
            Fraction res = y[0] + y[N - 1];
            for (int i = 1; i < N; i += 2)
            {
                res += 4*y[i];
            }
            for (int i = 2; i < N - 1; i += 2)
            {
                res += 2*y[i];
            }
            res = res*h/3;
            return res;
        }
    }

    // EvalFunction8
    internal class EvalFunction8
    {
        /// <summary>
        /// Replaces the three tokens "left [C] right" with one "$"-prefixed result token. The
        /// operand tokens may carry a "`" marker, which is stripped before parsing.
        /// </summary>
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            var n = new Fraction(token[i - 1]);
            // The operator needs a right operand. A trailing [C] is a syntax error.
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            var n1 = new Fraction(token[i + 1]);
            string res = "$" + MathFraction.ToHop(n, n1);
            int idx = i - 1;
            int len = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, idx, len, res);
        }
        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            var n = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            var n1 = new Fraction(token[i + 1]);
            string res = "$" + MathFraction.ChinhHop(n, n1);
            int idx = i - 1;
            int len = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, idx, len, res);
        }
        /// <summary>
        /// i is not advanced after a replacement. The combined token now sits at i-1, so scanning
        /// continues from the same position.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[C]")
                {
                    EvalToHop(ref token, ref nToken, ref i);
                }
                else
                {
                    if (token[i] == "[P]")
                    {
                        EvalChinhHop(ref token, ref nToken, ref i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
    }
}
