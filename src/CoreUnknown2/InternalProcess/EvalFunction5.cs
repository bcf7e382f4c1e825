/*
 * Scans a token list and merges each token of CheckToken category 2 with the operand token
 * directly before it into one product token. The product takes a "$" or "&" prefix from the
 * category of the left token. It gets a trailing backtick when exactly one factor carried one and
 * the product has a degree form.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using System.Linq;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    class EvalFunction5
    {
        /// <summary>
        /// Tokens starting with '$', '&amp;' or '#' count as operands, and any other first
        /// character counts as an operator.
        /// </summary>
        private static bool isOperator(string token)
        {
            if (token[0] == '$')
                return false;
            else if (token[0] == '&')
                return false;
            else if (token[0] == '#')
                return false;
            else
                return true;
        }
        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            // A category-2 token at the start of the list, or right after an operator, is left as
            // is and the scan moves past it.
            if (i - 1 < 0)
            {
                i++;
                return;
            }

            if (isOperator(token[i - 1]))
            {
                i++;
                return;
            }


            bool firstIsDegree = false;
            if (token[i - 1].Contains("`"))
            {
                firstIsDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Fraction f1 = new Fraction(token[i - 1]);

            string ans = "";
            // CheckToken is read after the backtick was stripped, and a left token of any category
            // other than 1 or 2 gives a product with no prefix.
            if (Tokens.CheckToken(token[i - 1]) == 1)
                ans += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                ans += "&";


            bool secondIsDegree = false;
            if (token[i].Contains("`"))
            {
                secondIsDegree = true;
                token[i] = token[i].Replace("`", "");
            }
            Fraction f2 = new Fraction(token[i]);
            f1 = f1 * f2;

            ans = ans + f1.ToString();

            if ((firstIsDegree ^ secondIsDegree))
            {
                if (f1.CanDrawDegree)
                    ans += "`";
            }

            // The range i-1 to i+1 goes to RemoveAndReplace with the product, and i is left
            // unchanged, so the next check reads whatever token now sits at index i.
            int pos1 = i - 1;
            int pos2 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, ans);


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
