using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT.InternalProcess
{
    class EvalFunction8
    {
        /// <summary>
        /// Handles "left [C] right": both neighbours become matrices, and all three tokens are
        /// replaced by a single "$" result token.
        /// </summary>
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            // Backtick markers are removed before parsing, so the result carries no degree marker.
            if (token[i - 1].Contains("`")) { token[i - 1] = token[i - 1].Replace("`", ""); }

            Matrix c = new Matrix(token[i - 1]);
            // The operator needs a right operand; ending the expression with it is a syntax error.
            if (!(i + 1 < nToken)) { throw new SyntaxError(); }

            if (token[i + 1].Contains("`")) { token[i + 1] = token[i + 1].Replace("`", ""); }
            Matrix d = new Matrix(token[i + 1]);

            string t = "$" + MathMatrix.ToHop(c, d);

            int begin = i - 1;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, begin, end, t);
        }

        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) { token[i - 1] = token[i - 1].Replace("`", ""); }

            Matrix c = new Matrix(token[i - 1]);
            if (!(i + 1 < nToken)) { throw new SyntaxError(); }

            if (token[i + 1].Contains("`")) { token[i + 1] = token[i + 1].Replace("`", ""); }
            Matrix d = new Matrix(token[i + 1]);

            string t = "$" + MathMatrix.ChinhHop(c, d);

            int begin = i - 1;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, begin, end, t);
        }

        /// <summary>
        /// i is not advanced after a reduction, because the replaced token shifts the ones that
        /// follow into place.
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
                else if (token[i] == "[P]")
                {
                    EvalChinhHop(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }

    }
}
