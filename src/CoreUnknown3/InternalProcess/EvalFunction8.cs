using System;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    class EvalFunction8
    {
        /// <summary>
        /// Replaces the three tokens "a [C] b" with one "$"-prefixed result token; the backquote
        /// marker is dropped from both operands.
        /// </summary>
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction num = new Fraction(token[i - 1]);
            
            // A trailing operator with no right operand is a syntax error.
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction k = new Fraction(token[i+1]);
            string n0 = "$" + MathFraction.ToHop(num, k);

            // After the replacement i is left pointing at the token after the result, so Eval
            // keeps scanning from there.
            Tokens.RemoveAndReplace(ref token, ref nToken, i - 1, i + 2, n0);
        }

        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i-1].Replace("`", "");
            }
            Fraction num = new Fraction(token[i - 1]);
            
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction k = new Fraction(token[i + 1]);
            string n0 = "$" + MathFraction.ChinhHop(num, k);

            Tokens.RemoveAndReplace(ref token, ref nToken, i - 1, i + 2, n0);
        }

        /// <summary>
        /// Scans left to right so chained operators take the result of the previous one as their
        /// left operand.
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
                    if (token[i] == "[P]")
                    {
                        EvalChinhHop(ref token, ref nToken, ref i);
                    }
                    else i++;
            }
        }
    }
}
