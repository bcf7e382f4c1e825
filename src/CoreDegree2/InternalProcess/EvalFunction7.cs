/*
 * Folds each token starting with '#' into the value token before it by multiplying them as
 * Fraction values, leaving the token in place when nothing valid precedes it. The two tokens
 * become one '$'-prefixed product. Each factor's "`" flips a shared flag, so the product keeps "`"
 * only when exactly one factor had it and CanDrawDegree allows it. After a replacement, i points
 * at the token that followed the pair, so scanning resumes there.
 */
using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    class EvalFunction7
    {
        private static bool isAbbreviated2(string token)
        {
            if (token[0] == '#') return true;
            else return false;
        }

        /// <summary>
        /// Only tokens led by '$', '&amp;' or '#' count as values that a '#' token can attach to.
        /// </summary>
        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else if (token[0] == '&') return false;
            else if (token[0] == '#') return false;
            else return true;
        }

        private static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0)
            {
                i++;
            }
            else if (isOperator(token[i - 1]))
            {
                i++;
            }
            else
            {
                bool op1 = false;
                if (token[i - 1].Contains("`"))
                {
                    op1 = true;
                    token[i - 1] = token[i - 1].Replace("`", "");
                }

                Fraction a = new Fraction(token[i - 1]);

                string newToken = "$";
                if (token[i].Contains("`"))
                {
                    // Toggling rather than setting means two marked factors cancel: marked times
                    // marked gives no "`".
                    op1 = !op1;
                    token[i] = token[i].Replace("`", "");
                }
                Fraction b = new Fraction(token[i]);

                a *= b;
                newToken += a.ToString();
                if (op1 == true)
                    if (a.CanDrawDegree)
                        newToken += "`";

                int beginRemove = (i - 1);
                int endRemove = (i + 1);

                Tokens.RemoveAndReplace(ref token, ref nToken, beginRemove, endRemove, newToken);
            }
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i]))
                {
                    EvalAbbreviated2(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
