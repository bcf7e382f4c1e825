using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreSD.InternalProcess
{
    internal class EvalFunction5
    {
        private static bool isOperator(string token)
        {
            // Tokens starting with '$', '&' or '#' are treated as operands; every other token is
            // treated as an operator.
            if (token[0] == '$') return false;
            else if (token[0] == '&') return false;
            else if (token[0] == '#') return false;
            else return true;
        }

        /// <summary>
        /// Implied multiplication: a type-2 token that follows an operand is multiplied into it,
        /// and both are replaced by one product token. i advances only when nothing was merged, so
        /// the new token gets checked again.
        /// </summary>
        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0)
            {
                i = i + 1;
            }
            else if (isOperator(token[i - 1]))
            {
                i = i + 1;
            }
            else
            {
                bool isDegree_1 = false;
                // The '`' degree marks are removed before the fraction is parsed. The product
                // keeps a degree mark only when exactly one factor had it.
                if (token[i-1].Contains("`"))
                {
                    isDegree_1 = true;
                    token[i-1] = token[i-1].Replace("`","");
                }
                Fraction x1 = new Fraction(token[i - 1]);

                string way = "";
                // The product keeps the type prefix of the left operand.
                if (Tokens.CheckToken(token[i-1]) == 1) way += "$";
                else if (Tokens.CheckToken(token[i-1]) == 2) way += "&";

                bool isDegree_2 = false;
                if (token[i].Contains("`"))
                {
                    isDegree_2 = true;
                    token[i] = token[i].Replace("`","");
                }
                Fraction x2 = new Fraction(token[i]);

                x1 *= x2;
                way += x1.ToString();
                if (isDegree_1 ^ isDegree_2) if (x1.CanDrawDegree) way += "`";

                int st = i - 1;
                int en = i + 1;

                Tokens.RemoveAndReplace(ref token, ref nToken, st, en, way);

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
                else i++;
            }
        }
       

    }
}
