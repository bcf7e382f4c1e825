/*
 * Evaluates implied multiplication in a matrix token list. Eval scans for tokens that check as
 * Matrix. EvalAbbreviated1 multiplies such a token by the token just before it when that token
 * begins with '$', '&' or '#', and replaces the pair with the product; otherwise the index just
 * moves on.
 */
using System;

namespace MIVIREX.CoreMAT.InternalProcess
{
    class EvalFunction5
    {
        /// <summary>
        /// Returns false for the operand prefixes '$', '&amp;' and '#' and true for anything else,
        /// so only two adjacent operands trigger a product.
        /// </summary>
        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else
            if (token[0] == '&') return false;
            else
            if (token[0] == '#') return false;
            // khác toán tử thì đều valid
            return true;
        }

        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            if ((i - 1 < 0) || (isOperator(token[i - 1])))
            {
                i += 1;
                return;
            }
            
                Matrix left = new Matrix(token[i - 1]);
                string exp = "";
                    // The product's prefix follows the left token: "$" for a CmplxNumber, "&" for
                    // a Matrix, and none otherwise.
                    if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.CmplxNumber)
                    exp += "$";
                else if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.Matrix)
                    exp += "&";
                Matrix right = new Matrix(token[i]);
                left = left * right;
                exp += left.ToString();
                int iR1 = i - 1;
                int iR2 = i + 1;
                // The end index i + 1 covers only the two operands. i stays the same, so the loop
                // next tests the token after the product, and a run of adjacent matrices folds
                // left to right.
                Tokens.RemoveAndReplace(ref token, ref nToken, iR1, iR2, exp);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (Tokens.CheckToken(token[i]) == (int)Tokens.Type.Matrix)
                {
                    EvalAbbreviated1(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
