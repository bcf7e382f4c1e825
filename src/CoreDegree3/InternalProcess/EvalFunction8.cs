/*
 * Replaces each a [C] b or a [P] b triple with one '$'-prefixed token. For [C] the value comes
 * from MathFraction.ToHop, and for [P] it comes from MathFraction.ChinhHop, each given the left
 * and right operands as Fraction values. Any "`" on either operand is removed before parsing and
 * is not carried into the result. Eval scans left to right. After a replacement the result sits at
 * i-1 and i already points at the token after the triple.
 */
using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    class EvalFunction8
    {
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Fraction a = new Fraction(token[i - 1]);

            // This check runs after token[i-1] has been read. A "[C]" that is the last token
            // raises SyntaxError before the list is changed.
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction b = new Fraction(token[i + 1]);

            string newToken = "$";
            newToken += MathFraction.ToHop(a, b);

            // The span covers the left operand, the operator and the right operand, so three
            // tokens become one.
            int beginRemove = (i - 1);
            int endRemove = (i + 2);

            Tokens.RemoveAndReplace(ref token, ref nToken, beginRemove, endRemove, newToken);
        }

        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Fraction a = new Fraction(token[i - 1]);

            // As with [C], a "[P]" with nothing to its right raises SyntaxError.
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction b = new Fraction(token[i + 1]);

            string newToken = "$";
            newToken += MathFraction.ChinhHop(a, b);

            int beginRemove = (i - 1);
            int endRemove = (i + 2);

            Tokens.RemoveAndReplace(ref token, ref nToken, beginRemove, endRemove, newToken);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[C]")
                {
                    //token[i-1] cp token[i+1]
                    EvalToHop(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[P]")
                {
                    //token[i-1] cp token[i+1]
                    EvalChinhHop(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
