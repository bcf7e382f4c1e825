/*
 * Rewrites a token array in place, merging a token of type 2 (per Tokens.CheckToken) with the
 * token before it into one token that holds their product. The merge happens only when the token
 * before starts with $, & or #. Eval walks the tokens and hands each type-2 token to
 * EvalAbbreviated1, which either steps past it or merges. After a merge the index is not advanced,
 * so the token that followed now sits at i and is checked next, letting a run of adjacent values
 * fold left to right.
 */
using System;
using System.Linq;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    class EvalFunction5
    {
        /// <summary>
        /// Any token not starting with $, &amp; or # counts as an operator; an empty token would
        /// throw on token[0].
        /// </summary>
        private static bool isOperator(string token)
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
        /// When there is a preceding operand, both tokens are parsed as Fractions and multiplied,
        /// and the pair is replaced with one token. That token is a $ or &amp; prefix taken from
        /// the left token's type, then the product text, then a backtick only when exactly one
        /// input carried one and the product can be drawn as degrees.
        /// </summary>
        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            //VD: 2(3) becomes 2*(3)

            if ((i - 1 < 0)||
                (isOperator(token[i - 1]))
                )
            {
                //(*, + or unary - is in the front
                i = i + 1;
            }
            else
            {
                //optimization: 2(1) to be 2*(1)
                bool DegreeFirst = false;
                // The backtick is stripped before parsing and remembered, so it can be carried
                // onto the product.
                if (token[i - 1].Contains("`"))
                {
                    DegreeFirst = true;
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction mFractionFirst = new Fraction(token[i - 1]);

                string temp = "";
                if (Tokens.CheckToken(token[i - 1]) == 1)
                    temp += "$";
                else if (Tokens.CheckToken(token[i - 1]) == 2)
                    temp += "&";

                bool DegreeSecond = false;
                if (token[i].Contains("`"))
                {
                    DegreeSecond = true;
                    token[i] = token[i].Replace("`", "");
                }
                Fraction mFractionSecond = new Fraction(token[i]);
                mFractionFirst = mFractionFirst * mFractionSecond;
                temp += mFractionFirst.ToString();
                if (DegreeFirst ^ DegreeSecond)
                {
                    if (mFractionFirst.CanDrawDegree)
                        temp += "`";
                }

                // from and to bracket the two merged tokens for Tokens.RemoveAndReplace; i is left
                // unchanged.
                int from = i - 1;
                int to = i + 1;
                Tokens.RemoveAndReplace(ref token, ref nToken, from, to, temp);
            }
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            // 2(1),(1)(2) => 2*(1),1*(2)
            int i = 0;
            while (i < nToken)
            {
                if (Tokens.CheckToken(token[i]) == 2)//fraction
                {
                    EvalAbbreviated1(ref token, ref nToken, ref i);
                }
                else i += 1;
            }
        }
    }
}
