using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    /// <summary>
    /// Folds each token that CheckToken rates as 2 into the operand before it by multiplication.
    /// </summary>
    class EvalFunction5
    {
        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else if (token[0] == '&') return false;
            else if (token[0] == '#') return false;
            else return true;
        }

        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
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

                CmplxNumber a = new CmplxNumber(token[i - 1]);

                string newToken = "";
                // The result keeps the prefix of the left operand: '$' for kind 1, '&' for kind 2,
                // none otherwise.
                if (Tokens.CheckToken(token[i - 1]) == 1)
                    newToken += '$';
                else if (Tokens.CheckToken(token[i - 1]) == 2)
                    newToken += '&';

                bool op2 = false;
                if (token[i].Contains("`"))
                {
                    op2 = true;
                    token[i] = token[i].Replace("`", "");
                }
                CmplxNumber b = new CmplxNumber(token[i]);

                a *= b;
                newToken += a.ToString();

                // The degree marker survives only when exactly one factor carried it; two marked
                // factors cancel, so the product is unmarked.
                if (op1 ^ op2)
                {
                    if (a.CanDrawDegree)
                        newToken += "`";
                }

                // Two tokens collapse into one; i is left unchanged and the loop resumes at the
                // same index.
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
                if (Tokens.CheckToken(token[i]) == 2)
                {
                    EvalAbbreviated1(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
