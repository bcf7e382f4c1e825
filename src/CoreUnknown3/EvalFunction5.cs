using System;
using System.Linq;

namespace MIVIREX.CoreUnknown3
{
    namespace InternalProcess
    { 
        /// <summary>
        /// Implicit multiplication pass: a number written right before a token of kind 2, as in
        /// 2(√5), is multiplied into it.
        /// </summary>
        class EvalFunction5
        {
            /// <summary>
            /// Tokens starting with $, &amp; or # are treated as values; everything else, including
            /// bracketed operators, counts as an operator.
            /// </summary>
            static bool isOperator(string token)
            {
                if (token[0] == '$')
                    return false;
                else if (token[0] == '&')
                    return false;
                else if (token[0] == '#')
                    return false;
                return true;
            }
            static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int  i)
            {
                //2(sqrt5)

                if (i - 1 < 0)
                {
                    ++i;
                    return;
                }
                if (isOperator(token[i - 1]))
                {
                    ++i;
                    return;
                }

                bool sfBefore = false;
                if (token[i - 1].Contains("`"))
                {
                    sfBefore = true;
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction before = new Fraction( token[i - 1]);
                string s = "";
                // The prefix follows the left operand's kind, so a $ number stays $ and a kind-2
                // value stays kind 2.
                if (Tokens.CheckToken(token[i-1]) == 1)
                    s += "$";
                else if (Tokens.CheckToken(token[i - 1]) == 2)
                    s += "&";
                

                bool sfAfter = false;
                if (token[i].Contains("`"))
                {
                    sfAfter = true;
                    token[i] = token[i].Replace("`", "");
                }
                Fraction after = new Fraction( token[i]);
                
                
                before *= after;
                
                s += before.ToString();
                // The degree mark is kept only when exactly one side had it, so 2·30° stays in
                // degrees while the product of two degree values drops the mark.
                if (sfBefore ^ sfAfter)
                    if (before.CanDrawDegree)
                        s += "`";
                
                int firstToken = i - 1;
                int lastToken = i + 1;
                

                // lastToken is exclusive, so two tokens become one, and i is not advanced. With 2
                // 3 (√5), the 3 is folded first and then the 2 is reached again at the same index.
                Tokens.RemoveAndReplace(ref token, ref nToken, firstToken, lastToken, s);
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
}
