/*
 * Evaluates implied multiplication between adjacent Vector operands. For each token that checks as
 * Vector, EvalAbbreviated1 multiplies it by the previous token when that one starts with '$', '&'
 * or '#', and replaces both with the product; otherwise the scan moves on.
 */
using System;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction5
    {
        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else
                if (token[0] == '&') return false;
                else
                    if (token[0] == '#') return false;
            return true;
        }

        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            // The first token has no left neighbour, and an operator on the left means there is no
            // implied product, so both cases only advance i.
            if (i - 1 < 0)
            {
                i += 1;
                return;
            }
            if (isOperator(token[i - 1]))
            {
                i += 1;
                return;
            }
            Vector left = new Vector(token[i - 1]);
            string exp = "";
            // The prefix is "$" for a CmplxNumber left operand, "&" for a Vector, and none
            // otherwise.
            if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.CmplxNumber)
                exp += "$";
            else if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.Vector)
                exp += "&";
            Vector right = new Vector(token[i]);
            left = left * right;
            exp += left.ToString();
            int iR1 = i - 1;
            int iR2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iR1, iR2, exp);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while(i<nToken)
            {
                if (Tokens.CheckToken(token[i]) == (int)Tokens.Type.Vector)
                {
                    EvalAbbreviated1(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
