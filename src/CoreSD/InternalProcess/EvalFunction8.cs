/*
 * Reduces every "[C]" and "[P]" in a token list from left to right. Each operator and its left and
 * right operands are replaced by "$" plus the result of MathFraction.ToHop or
 * MathFraction.ChinhHop on those operands.
 */
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    internal class EvalFunction8
    {
        /// <summary>
        /// Any "`" degree marker on either operand is dropped for good, so "[C]" and "[P]" results
        /// never carry one. A missing right operand throws SyntaxError.
        /// </summary>
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
                token[i - 1]=token[i - 1].Replace("`","");
                Fraction A = new Fraction(token[i - 1]);

                if ((i + 1) >= nToken)
            {
                throw new SyntaxError();
            }
                if (token[i + 1].Contains("`"))
                    token[i + 1] = token[i + 1].Replace("`", "");
                Fraction B = new Fraction(token[i + 1]);

                string ret = "$" + MathFraction.ToHop(A, B).ToString();

            // start and end span the left operand, the operator and the right operand, with end
            // one past the right operand.
            int start = i -1;
            int end = i + 2;//null

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        /// <summary>
        /// Handles "[P]" the same way as EvalToHop but computes it with MathFraction.ChinhHop.
        /// </summary>
        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
                token[i - 1]=token[i - 1].Replace("`","");
                Fraction A = new Fraction(token[i - 1]);

            if ((i + 1) >= nToken)
            {
                throw new SyntaxError();
            }
                if (token[i + 1].Contains("`"))
                    token[i + 1] = token[i + 1].Replace("`", "");
                Fraction B = new Fraction(token[i + 1]);

                string ret = "$" + MathFraction.ChinhHop(A, B).ToString();

            int start = i -1;
            int end = i + 2;//null

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            // After a replacement the result sits at i - 1 and the next unread token at i, so i is
            // not advanced. A chain such as a [C] b [P] c is reduced from the left first.
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[C]")
                {
                    EvalToHop(ref token, ref nToken, ref i);
                    //không tang
                }
                else if (token[i] == "[P]")
                {
                    EvalChinhHop(ref token, ref nToken, ref i);
                    //không tang
                }
                else i++;

            }
        }
    }
}
