/*
 * Reduces the binary operators "[x]" and "[:]" left to right, replacing each operator and its two
 * neighbouring operands with one "$"-prefixed Matrix result.
 */
using System;

namespace MIVIREX.CoreMAT.InternalProcess
{
    class EvalFunction10
    {
        private static void EvalF10(ref String[] token, ref int nToken, ref int i)
        {
            Matrix x1 = new Matrix(token[i - 1]);
            if (i + 1 >= nToken) throw new Exceptions.SyntaxError();
            Matrix x2 = new Matrix(token[i + 1]);
            Matrix result;
            if (token[i] == "[x]") result = x1 * x2;
            else if (token[i] == "[:]") result = x1/x2;
            else result = Matrix.num0;
            String st = "$" + result.ToString();
            int start = i - 1;
            int end = i + 2;
            // Tokens i-1 to i+1 collapse into one at i-1 while i stays put, so in a [x] b [:] c
            // the product becomes the left operand of the division.
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }
        public static void Eval(ref String[] token, ref int nToken)
        {
            for (int i = 0; i < nToken;)
            {
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
