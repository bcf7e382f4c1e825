using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction3
    {
        /// <summary>
        /// Replaces the three tokens "x [^] y" with one token holding x to the power y; i stays put
        /// so the result can chain with a following operator.
        /// </summary>
        private static void EvalPow(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Vector x = new Vector(token[i-1]);
            string buffer = "";
            // The marker of the left operand's kind is carried onto the result token.
            if (Tokens.CheckToken(token[i - 1]) == 1)
                buffer += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                buffer += "&";

            // A power sign with nothing after it is a math error.
            if (i+1 >= nToken)
                throw new MathError();

            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Vector y = new Vector(token[i + 1]);
            buffer += MathVector.Pow(x, y).ToString();

            Tokens.RemoveAndReplace(ref token, ref nToken, i-1, i + 2, buffer);
        }

        private static void EvalRootN(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            
            Vector x = new Vector(token[i - 1]);
            string buffer = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                buffer += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                buffer += "&";

            if (i+1 >= nToken)
                throw new MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            
            Vector y = new Vector(token[i + 1]);
            // RootN takes the radicand first, so "x [root] y" is the x-th root of y.
            buffer += MathVector.RootN(y, x).ToString();

            Tokens.RemoveAndReplace(ref token, ref nToken, i-1, i + 2, buffer);
        }


        /// <summary>
        /// Powers and roots are evaluated left to right in one pass, so 2^3^2 becomes (2^3)^2 = 64.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i=0;
            while (i < nToken)
            {
                if (token[i] == "[^]")
                {
                    EvalPow(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[root]")
                {
                    EvalRootN(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
