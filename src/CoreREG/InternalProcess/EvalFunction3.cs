using System;

namespace MIVIREX.CoreREG.InternalProcess
{
    /// <summary>
    /// Evaluates the power and root tokens left to right, replacing each operator and its two
    /// operands with one result token.
    /// </summary>
    class EvalFunction3
    {
        /// <summary>
        /// The operator sits at i, with operands at i-1 and i+1. i must be at least 1, or token[i -
        /// 1] is out of range.
        /// </summary>
        static void EvalPow(ref string[] token, ref int nToken, ref int i)
        {
            // A backtick mark is stripped before parsing. The result carries no mark.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i - 1]);
            string value = "";
            // The result keeps the left operand's prefix, $ or &. If it has neither, no prefix is
            // added.
            if (Tokens.CheckToken(token[i - 1]) == 1)
                value += '$';
            else
                if (Tokens.CheckToken(token[i - 1]) == 2)
                    value += '&';
            // A trailing operator with no right operand is a math error.
            if (i + 1 >= nToken) throw new Exceptions.MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction y = new Fraction(token[i + 1]);
            value += MathFraction.Pow(x, y).ToString();
            int start = i - 1;
            // end is exclusive, so three tokens collapse to one. For example, tokens 2,[^],3 with
            // i=1 leave a single token at index 0.
            int end = i + 2;
            // i is not changed. After the shift, token[i] is the token that followed the operand,
            // so it is examined next.
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, value);
        }
        static void EvalRootN(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i - 1]);
            string value = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                value += '$';
            else
                if (Tokens.CheckToken(token[i - 1]) == 2)
                    value += '&';
            if (i + 1 >= nToken) throw new Exceptions.MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction y = new Fraction(token[i + 1]);
            value += MathFraction.RootN(x, y).ToString();
            int start = i - 1;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, value);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            // nToken shrinks during the loop, so the bound is re-read each pass.
            while (i < nToken)
            {
                if (token[i] == "[^]")
                {
                    EvalPow(ref token, ref nToken, ref i);
                }
                else
                    if (token[i] == "[root]")
                    {
                        EvalRootN(ref token, ref nToken, ref i);
                    }
                    else         i++;
            }
        }
    }
}
