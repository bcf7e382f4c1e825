using System;


namespace MIVIREX.CoreComp.InternalProcess
{
    class Integration
    {
        /// <summary>
        /// Evaluate nX = 2^n + 1 , nY = 2^n + 1, n >=0, x and y have the same size which is max = 260, x[0] = a, x[*] = x[i-1] + d, last = b;
        /// y = f(x) and y[1] = y[0]; term by term etc.
        /// </summary>
        /// <param name="input">Expression</param>
        /// <param name="nInput">Expression's size</param>
        /// <param name="a">Lower terminal(Can)</param>
        /// <param name="b">Upper terminal(Can)</param>
        /// <returns>If not exit function returns ERROR, else returns value of the integral</returns>
        public static Fraction EvalDouble(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX, ref Fraction[] y, ref int nY)
        {
            // Spreads the old samples to the even slots, top index first so no sample is
            // overwritten before it moves. This doubles the interval count: 9 points become 17.
            for (int i = nX - 1; i > 0; i--)
            {
                x[2 * i] = x[i];
                y[2 * i] = y[i];
            }

            nX = (nX - 1) * 2 + 1;
            nY = nX;

            Fraction d = (b - a) / (Fraction)(nX - 1);
            // Only the new odd-index midpoints are evaluated; the even ones are reused. Each step
            // overwrites memory X.
            for (int i = 1; i < nX; i += 2)
            {
                x[i] = x[i - 1] + d;
                StaMemoryComp.memorySTO(x[i], STOStyle.X);
                y[i] = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(input, nInput);
            }

            // Simpson's weights 1,4,2,...,4,1 times d/3, which needs an even number of intervals.
            Fraction result = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                result += (Fraction)4.0 * y[i];
            }
            for (int i = 2; i < nX - 1; i += 2)
            {
                result += (Fraction)2.0 * y[i];
            }
            result = result * d / (Fraction)3.0;
            return result;
        }

        /// <summary>
        /// 9 points evaluating
        /// </summary>
        /// <param name="input">Expression</param>
        /// <param name="nInput">Expression's size</param>
        /// <param name="a">Lower terminal(Can)</param>
        /// <param name="b">Upper terminal(Can)</param>
        /// <returns>If not exit function returns ERROR, else returns value of the integral</returns>
        public static Fraction Eval8(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX, ref Fraction[] y, ref int nY)
        {
            Fraction d = (b - a) / (Fraction)8.0;
            nX = 9; nY = 9;

            x[0] = a;
            for (int i = 1; i < nX; i++)
                x[i] = x[i - 1] + d;

            for (int i = 0; i < nX; i++)
            {
                StaMemoryComp.memorySTO(x[i], STOStyle.X);
                y[i] = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(input, nInput);
            }
           
            Fraction result = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                result += (Fraction)4.0 * y[i];
            }
            for (int i = 2; i < nX - 1; i += 2)
            {
                result += (Fraction)2.0 * y[i];
            }
            result = result * d / (Fraction)3.0;
            return result;
        }
        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b)
        {
            Fraction[] x = new Fraction[260];
            int nX = 0;
            Fraction[] y = new Fraction[260];
            int nY = 0;
            Fraction Result_Eval8 = Eval8(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
            Fraction Result_EvalDouble = EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
            Fraction epsilon = (Fraction)0.0001;
            // Halves the step until two estimates agree within 1e-4. It stops at 257 points, which
            // still fits the 260-slot arrays.
            while (MathFraction.Abs(Result_EvalDouble - Result_Eval8) >= epsilon)
            {
                Result_Eval8 = Result_EvalDouble;
                Result_EvalDouble = EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
                if (nX >= 256)
                {
                    break;
                }
            }
            return Result_EvalDouble;
        }
        




        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b, Fraction n)
        {
            // n is the interval count and should be even for Simpson's rule; nX = n + 1 points.
            int nX = System.Convert.ToInt32(n.Value) + 1;
            int nY = nX;
            Fraction[] x = new Fraction[nX];
            Fraction[] y = new Fraction[nY];

            Fraction d = (b - a) / n;
            x[0] = a;
            for (int i = 1; i < nX; i++)
            {
                x[i] = x[i - 1] + d;
            }
            
            for (int i = 0; i < nX; i++)
            {
                StaMemoryComp.memorySTO(x[i], STOStyle.X);
                y[i] = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(input, nInput);
            }

            Fraction result = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                result += (Fraction)4.0 * y[i];
            }
            for (int i = 2; i < nX - 1; i += 2)
            {
                result += (Fraction)2.0 * y[i];
            }
            result = result * d / (Fraction)3.0;
            return result;
        }
    }
}
