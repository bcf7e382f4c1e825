/*
 * Multiplies each token that Tokens.CheckToken classes as 2 into the operand just before it,
 * scanning left to right. A preceding token not starting with '$', '&' or '#' counts as an
 * operator, and the pair is then left alone.
 */
using System;

using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    class EvalFunction5
    {
        static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            if (token[0] == '&') return false;
            if (token[0] == '#') return false;
            return true;
        }

        static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0)
            {
                i = i + 1;
                return;
            }

            if (isOperator(token[i - 1])) { i = i + 1; return; }

            bool isFirstDegree = false;
            if (token[i - 1].Contains("`"))
            {
                isFirstDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction lh = new Fraction(token[i - 1]);

            string result = "";
            // The product keeps the left token's prefix: '$' for kind 1, '&' for kind 2, and none
            // otherwise.
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            
            bool isSecondDegree = false;
            if (token[i].Contains("`"))
            {
                isSecondDegree = true;
                token[i] = token[i].Replace("`", "");
            }
            Fraction rh = new Fraction(token[i]);

            lh*=rh;
            result += lh.ToString();
            // A degree marker survives only when exactly one factor carried one and the product
            // can be drawn in degrees.
            if (isFirstDegree ^ isSecondDegree)
            {
                if (lh.CanDrawDegree) result += "`";
            }
            int vt = i - 1;
            int vtr = i + 1;
            //Thay the. bo toan hang va phep toan, them vao result
            Tokens.RemoveAndReplace(ref token, ref nToken, vt, vtr, result);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            // i is not advanced after a merge, so whatever then sits at position i is examined
            // next and a run of such tokens folds from left to right.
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
