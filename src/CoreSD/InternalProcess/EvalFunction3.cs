/*
 * Reduces powers and n-th roots in an SD-mode token list and integrates an expression with
 * Simpson's rule. EvalFunction3.Eval scans for [^] and [root] and replaces each
 * operand-operator-operand triple with one result token, so both share one level and are taken
 * left to right. Integration samples the expression by storing each x into register X and
 * evaluating the token list with Eval.EvalString. It then weights the samples 1, 4, 2, …, 4, 1 and
 * scales by dx/3. The two-bound Eval starts at 8 intervals and doubles them, reusing earlier
 * samples, until two estimates agree; the other Eval uses a given interval count.
 */
using System;
using System.Linq;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    class EvalFunction3
    {
        private static void EvalPow(ref string[] token, ref int nToken, ref int i)
        {
            // 1의 토큰을 찾아서 각도를 지운다.
            if (token[i - 1].Contains("`"))
            {
                // Degree marks on either operand are dropped, and the result carries none.
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            // 1의 값을 찾는다.
            Fraction num1 = new Fraction(token[i - 1]);
            string resultString = "";
            // The result keeps the left token's kind: CheckToken 1 gives a "$" prefix, 2 gives
            // "&", any other value none.
            if (Tokens.CheckToken(token[i - 1]) == 1) resultString += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) resultString += "&";

            // 2의 토큰을 찾아서 값을 찾는다.
            if (!(i + 1 < nToken)) throw new MIVIREX.Exceptions.MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction num2 = new Fraction(token[i + 1]);

            // 1의 2 제곱을 구한다.
            resultString += MathFraction.Pow(num1, num2).ToString();

            // 토큰을 지운다!
            int x1 = i - 1;
            // The three tokens i-1 to i+1 collapse into one and i stays put, so 2 [^] 3 [^] 2 is
            // (2^3)^2 = 64.
            int x2 = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, x1, x2, resultString);
        }
        /// <summary>
        /// Same steps as EvalPow, with MathFraction.RootN(num1, num2) as the result.
        /// </summary>
        private static void EvalRootN(ref string[] token, ref int nToken, ref int i)
        {
            // 1의 토큰을 찾아서 각도를 지운다.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            // 1의 값을 찾는다.
            Fraction num1 = new Fraction(token[i - 1]);
            string resultString = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) resultString += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) resultString += "&";

            // 2의 토큰을 찾아서 값을 찾는다.
            if (!(i + 1 < nToken)) throw new MIVIREX.Exceptions.MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction num2 = new Fraction(token[i + 1]);

            // 1의 2 root를 구한다.
            resultString += MathFraction.RootN(num1, num2).ToString();

            // 토큰을 지운다!
            int x1 = i - 1;
            int x2 = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, x1, x2, resultString);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[^]")
                    EvalPow(ref token, ref nToken, ref i);
                else if (token[i] == "[root]")
                    EvalRootN(ref token, ref nToken, ref i);
                else
                    i++;
            }
        }
    }

    class Integration
    {
        /// <summary>
        /// Doubles the interval count while reusing the samples in x and y: old point i moves to
        /// index 2i, and only the new odd-index points are evaluated; 9 points become 17 and dx
        /// halves.
        /// </summary>
        public static Fraction EvalDouble(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX, ref Fraction[] y, ref int nY)
        {
            // Moving from the top down keeps each old sample from being overwritten before it
            // moves; index 0 stays.
            for (int i = nX - 1; i > 0; i--)
            {
                x[2 * i] = x[i];
                y[2 * i] = y[i];
            }

            nX = (nX - 1) * 2 + 1;
            nY = nX;

            // dx comes from the new point count, so each odd point lies midway between its even
            // neighbours.
            Fraction dx = (b - a) / (nX - 1);

            for (int i = 1; i < nX; i += 2)
            {
                x[i] = x[i - 1] + dx;
                // Each sample writes x into register X and evaluates the whole expression, so X is
                // left holding the last sample point.
                StaMemorySd.memorySTO(x[i], STOStyle.X);
                y[i] = InternalProcess.Eval.EvalString(input, nInput);
            }

            Fraction sum = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                sum = sum + 4 * y[i];
            }

            for (int i = 2; i < nX - 1; i += 2)
            {
                sum = sum + 2 * y[i];
            }

            sum = sum * dx / 3;
            return sum;
        }

        public static Fraction Eval8(string[] input, int nInput, Fraction a, Fraction b, ref Fraction[] x, ref int nX, ref Fraction[] y, ref int nY)
        {
            // Eight intervals give nine points x[i] = a + i*dx; for a = 0, b = 8, dx is 1 and x
            // runs 0 to 8.
            Fraction dx = (b - a) / 8;
            nX = 9;
            nY = 9;
            x[0] = a;

            for (int i = 1; i < nX; i++)
            {
                x[i] = x[i - 1] + dx;
            }

            for (int i = 0; i < nX; i++)
            {
                StaMemorySd.memorySTO(x[i], STOStyle.X);
                y[i] = InternalProcess.Eval.EvalString(input, nInput);
            }

            Fraction sum = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                sum = sum + 4 * y[i];
            }

            for (int i = 2; i < nX - 1; i += 2)
            {
                sum = sum + 2 * y[i];
            }

            sum = sum * dx / 3;
            return sum;
        }

        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b)
        {
            Fraction[] x = new Fraction[256];
            int nX = 0;
            Fraction[] y = new Fraction[256];
            int nY = 0;

            Fraction value = Eval8(input, nInput, a, b, ref x, ref nX, ref y, ref nY);

            // Double process
            Fraction value2 = EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);

            // Refinement stops once two successive estimates differ by less than 0.0001.
            Fraction judge = (Fraction)0.0001;
            while (MathFraction.Abs(value2 - value) >= judge)
            {
                value = value2;
                value2 = EvalDouble(input, nInput, a, b, ref x, ref nX, ref y, ref nY);
                // After the first doubling nX is 17, and later rounds give 33, 65 and 129; 129*2-1
                // = 257 exceeds the 256 slots of x and y, so at most 128 intervals are used.
                if (nX * 2 - 1 > 256) break;
            }

            return value2;
        }

        public static Fraction Eval(string[] input, int nInput, Fraction a, Fraction b, Fraction n)
        {
            // n intervals need n+1 points; the 1-4-2-…-4-1 weights form Simpson's rule when n is
            // even.
            int tempN = Convert.ToInt32(n.Value) + 1;
            int nX, nY;
            nX = nY = tempN;

            Fraction[] x = new Fraction[tempN];
            Fraction[] y = new Fraction[nY];

            // With a = 0, b = 2 and n = 4, dx is 0.5 and x runs 0, 0.5, 1, 1.5, 2.
            Fraction dx = (b - a) / n;
            x[0] = a;

            for (int i = 1; i < tempN; i++)
            {
                x[i] = x[i - 1] + dx;
            }

            for (int i = 0; i < tempN; i++)
            {
                StaMemorySd.memorySTO(x[i], STOStyle.X);
                y[i] = InternalProcess.Eval.EvalString(input, nInput);
            }

            Fraction sum = y[0] + y[nX - 1];
            for (int i = 1; i < nX; i += 2)
            {
                sum = sum + 4 * y[i];
            }

            for (int i = 2; i < nX - 1; i += 2)
            {
                sum = sum + 2 * y[i];
            }

            sum = sum * dx / 3;
            return sum;
        }
    }
}
