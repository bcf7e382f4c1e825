using System;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction7
    {
        static bool isAbbreviated2(string token)
        {
            if (token[0] == '#')
                return true;
            else
                return false;
        }
        static bool isOperator(string token)
        {
            // Tokens starting with "$", "&" or "#" are values, and anything else counts as an
            // operator; an empty token would throw here.
            if (token[0] == '$')
                return false;
            else if (token[0] == '&')
                return false;
            else if (token[0] == '#')
                return false;
            else
                return true;
        }
        static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {

            if ((i - 1) < 0)
            {
                // Nothing precedes the token, so there is no implied multiplication and the token
                // is skipped.
                i = i + 1;
            }
            else if (isOperator(token[i - 1]))
            {
                // After an operator the token stands alone, so no product is formed.
                i = i + 1;
            }
            else
            {
                Vector x = new Vector(token[i - 1]);
                string replaceToken = "$";
                Vector y = new Vector(token[i]);
                x *= y;
                replaceToken += x.ToString();

                int startIndex = i - 1;
                int stopIndex = i + 1;
                // Merges the previous token, this one and the next slot into a single "$" value
                // token, so nToken shrinks and i now points past the product without being
                // incremented.
                Tokens.RemoveAndReplace(ref token, ref nToken, startIndex, stopIndex, replaceToken);
            }
        }
        /// <summary>
        /// Scans left to right and folds each "#" token into the value before it, repeating until
        /// the end of the shortened array.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i]))
                {
                    EvalAbbreviated2(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
