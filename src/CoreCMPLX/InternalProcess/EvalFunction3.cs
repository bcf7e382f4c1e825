/*
 * Reduces powers and n-th roots in a complex-number token list. Eval scans for "[^]" and "[root]".
 * EvalPow and EvalRootN each strip the backtick marker from both neighbours, parse them as
 * CmplxNumber, and call MathCmplx.Pow or MathCmplx.RootN. They then replace the three tokens with
 * one result token whose prefix follows the left operand's type. The index stays put after each
 * reduction, so a [^] b [^] c folds as (a^b)^c.
 */
using System;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalFunction3
    {
         private static void EvalPow(ref string[] token, ref int nToken, ref int i)
        {
            // An operator with nothing to its left is a SyntaxError, but a missing right operand
            // is raised as MathError instead.
            if (i < 1)
                throw new Exceptions.SyntaxError();
            /// Bỏ dấu '°' nếu có
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            CmplxNumber left = new CmplxNumber(token[i - 1]);
            string exp = "";
            // The prefix is "$" when the left token checks as CmplxNumber, "&" when it checks as
            // Fraction, and empty otherwise. The check runs on the token after the marker has been
            // removed.
            if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.CmplxNumber)
                exp += "$";
            else if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.Fraction)
                exp += "&";
            if (i + 1 >= nToken)
                throw new Exceptions.MathError();
            /// Bỏ dấu '°' nếu có
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            CmplxNumber right = new CmplxNumber(token[i + 1]);
            exp += MathCmplx.Pow(left, right).ToString();
            int iR1 = i - 1;
            int iR2 = i + 2;
            // The end index i + 2 takes in the left operand, the operator and the right operand.
            // The angle marker is not restored on the result.
            Tokens.RemoveAndReplace(ref token, ref nToken, iR1, iR2, exp);
        }

        private static void EvalRootN(ref string[] token, ref int nToken, ref int i)
        {
            if (i < 1)
                throw new Exceptions.SyntaxError();
            /// Bỏ dấu '°' nếu có
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            CmplxNumber left = new CmplxNumber(token[i - 1]);
            string exp = "";
            if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.CmplxNumber)
                exp += "$";
            else if (Tokens.CheckToken(token[i - 1]) == (int)Tokens.Type.Fraction)
                exp += "&";
            if (i + 1 >= nToken)
                throw new Exceptions.MathError();
            /// Bỏ dấu '°' nếu có
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            CmplxNumber right = new CmplxNumber(token[i + 1]);
            // Same flow as EvalPow; only the math call differs.
            exp += MathCmplx.RootN(left, right).ToString();
            int iR1 = i - 1;
            int iR2 = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, iR1, iR2, exp);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[^]")
                {
                    EvalPow(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[root]")
                {
                    EvalRootN(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
