using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREGQ.InternalProcess
{
    /// <summary>
    /// Evaluates the binary power and n-th root operators, left to right.
    /// </summary>
    class EvalFunction3
    {
        #region Support Function

        static void EvalPow(ref String[] token, ref int nToken, ref int i)
        {
            // Strips the "`" marks from the operands before they are parsed as fractions.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction left = new Fraction(token[i - 1]);
            String str = "";

            // Carries the left operand's token type tag, "$" or "&" per CheckToken, over to the
            // result.
            if (Tokens.CheckToken(token[i - 1]) == 1) str += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) str += "&";

            // The operator must have a right operand; a trailing operator is a math error.
            if (i + 1 >= nToken) throw new MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction right = new Fraction(token[i + 1]);

            str += MathFraction.Pow(left, right).ToString();
            int s = i - 1;
            int e = i + 2;
            // Replaces the operand, operator and right operand, positions i-1 to i+1, with one
            // result token.
            Tokens.RemoveAndReplace(ref token, ref nToken, s, e, str);
        }

        static void EvalRootN(ref String[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction left = new Fraction(token[i - 1]);
            String str = "";

            if (Tokens.CheckToken(token[i - 1]) == 1) str += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) str += "&";

            if (i + 1 >= nToken) throw new MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction right = new Fraction(token[i + 1]);

            str += MathFraction.RootN(left, right).ToString();
            int s = i - 1;
            int e = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, s, e, str);
        }
        #endregion
        public static void Eval(ref String[] token, ref int nToken)
        {
            // i is not advanced after a replacement because the result now sits at i-1 and the
            // next token shifts into i.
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
                else i++;
            }
        }
    }  
}
