/*
 * Handles implied multiplication such as a(a-b). Each token starting with "#" that directly
 * follows a value token is multiplied into that value, and the pair becomes one "$"-prefixed
 * token. Eval scans left to right. A "#" token that starts the list, or that follows an operator,
 * is left unchanged.
 */
using System;
using System.Linq;
using MIVIREX.ResMan;
using MIVIREX.Memory;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    //a(a-b)

    class EvalFunction7
    {
        private static bool isAbbreviated2(string token)
        {
            if (token[0] == '#') return true;
            else return false;
        }
        /// <summary>
        /// Any token whose first character is not "$", "&amp;" or "#" counts as an operator.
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
            if (i - 1 < 0) //operator is bracket
            {
                i = i + 1;
            }
            else if (isOperator(token[i - 1])) //operator is operation
            {
                i = i + 1;
            }
            else
            {
                //denote a degree
                bool canDrawDegree = false;
                if (token[i - 1].Contains("`"))
                {
                    canDrawDegree = true;
                    token[i - 1] = token[i - 1].Replace("`", "");
                }

                //convert from string to fraction
                Fraction x1 = new Fraction(token[i - 1]);

                string str = "$";
                if (token[i].Contains("`"))
                {
                    // The degree marker is toggled once per operand. The product therefore keeps
                    // "`" only when exactly one factor carried it and the product reports
                    // CanDrawDegree.
                    canDrawDegree = !canDrawDegree;
                    token[i] = token[i].Replace("`", "");
                }
                Fraction x2 = new Fraction(token[i]);
                x1 *= x2;

                str += x1.ToString();
                //denote a degree
                if (canDrawDegree)
                {
                    if (x1.CanDrawDegree) str += "`";
                }

                // i is left unchanged, so the new "$" token at i-1 can absorb a following "#"
                // token too. For example, x #y #z becomes one token for x·y followed by #z, and
                // then a single token for the product of all three.
                Tokens.RemoveAndReplace(ref token, ref nToken, i - 1, i + 1, str);
            }
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i]))
                {
                    EvalAbbreviated2(ref token,ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
