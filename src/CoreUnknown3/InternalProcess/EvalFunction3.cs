using System;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    /// <summary>
    /// Evaluates power and root tokens left to right, collapsing operand, operator and operand into
    /// one token.
    /// </summary>
    class EvalFunction3
    {
        static void EvalPow(ref string[] token, ref int nToken, ref int i)
        {
            // i must be at least 1. Backtick marks on operands are removed and are not carried to
            // the result.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i-1]);
            string value = "";
            // The result keeps the left operand's $ or & prefix, or none if it has neither.
            if (Tokens.CheckToken(token[i - 1]) == 1)
                value += '$';
            else
                if (Tokens.CheckToken(token[i - 1]) == 2)
                    value += '&';
            // An operator at the end, with no right operand, raises MathError.
            if (i + 1 >= nToken) throw new Exceptions.MathError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction y = new Fraction(token[i+1]);
            value += MathFraction.Pow(x,y).ToString();
            int start = i - 1;
            // end is exclusive, so indexes i-1 to i+1 are replaced by one token.
            int end = i + 2;
            // i stays put and now points at the token after the consumed operand.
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
            Fraction y = new Fraction(token[i+1]);
            value += MathFraction.RootN(x,y).ToString();
            int start = i - 1;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, value);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            // nToken is re-read because each evaluation shortens the list by two.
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
