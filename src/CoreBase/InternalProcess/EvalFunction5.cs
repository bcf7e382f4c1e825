using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction5
    {
        /// <summary>
        /// Value tokens start with "$", "&amp;" or "#"; anything else counts as an operator. An
        /// empty token would throw.
        /// </summary>
        static bool isOperator(string token)
        {
            if (token[0] == '$')
                return false;

            if (token[0] == '&')
                return false;

            if (token[0] == '#')
                return false;

            return true;
        }

        /// <summary>
        /// Implicit multiplication: a "&amp;" token directly after a value is multiplied into it,
        /// as in 2(3) giving 6. With no value before it, i just advances.
        /// </summary>
        static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0)
            {
                ++i;
                return;
            }
            else if (isOperator(token[i - 1]))
            {
                ++i;
                return;
            }
            else
            {
                bool flag = false;
                if (token[i - 1].Contains("`"))
                {
                    flag = true;
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                BaseNumber op1 = new BaseNumber(token[i - 1]);
                string result = "";
                // The result keeps the left operand's prefix so later passes still see it as the
                // same kind of value.
                if (Tokens.CheckToken(token[i - 1]) == 1)
                    result += "$";
                else if (Tokens.CheckToken(token[i - 1]) == 2)
                    result += "&";

                // Op2
                Boolean flag2 = false;
                if (token[i].Contains("`"))
                {
                    flag2 = true;
                    token[i] = token[i].Replace("`", "");
                }
                BaseNumber op2 = new BaseNumber(token[i]);
                op1 *= op2;
                result += op1.ToString();

                if (flag ^ flag2)
                    if (op1.CanDrawDegree)
                    {
                        result += "`";
                    }

                int start = i - 1;
                int end = i + 1;
                // Two tokens are merged into one at i-1, so the token now at i is new and is
                // checked on the next loop without i moving.
                Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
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
                    ++i;
            }
        }
    }
}
