using System;
using MIVIREX.Exceptions;
using MIVIREX.Config;

namespace MIVIREX.CoreREG.InternalProcess
{
    /// <summary>
    /// Collapses fraction separators "[/]" into single fraction tokens, written as a/b or a/b/c
    /// when Configure.PhanSo is 0.
    /// </summary>
    class EvalFunction4
    {
        private static void EvalFraction(ref string[] token, ref int nToken, ref int i)
        {

            // The backtick is stripped before the Fraction is built; the cleaned text is also
            // written back into the token array.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction f1 = new Fraction(token[i - 1]);

            String temp = "";
            int iFrom = i - 1;
            int iTo = 0;
            // The result is prefixed "$" or "&" according to the kind reported by CheckToken for
            // the left operand, so downstream code keeps that distinction.
            if (Tokens.CheckToken(token[i - 1]) == 1) temp += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) temp += "&";

            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
            {

                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction f2 = new Fraction(token[i + 1]);
                // A second "[/]" makes a three-part fraction, allowed only when Configure.PhanSo
                // is 0; otherwise it is a MathError.
                if (i + 2 < nToken && token[i + 2] == "[/]")
                {
                    if (Configure.PhanSo == 0)
                    {
                        if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) != 0)
                        {

                            if (token[i + 3].Contains("`"))
                            {
                                token[i + 3] = token[i + 3].Replace("`", "");
                            }
                            Fraction f3 = new Fraction(token[i + 3]);
                            // A third separator, as in a/b/c/d, is rejected as a MathError.
                            if (i + 4 < nToken && token[i + 4] == "[/]")
                            {
                                throw new MathError();
                            }
                            temp += MathFraction.PhanSo(f1, f2, f3);
                            iTo = i + 4;
                        }
                        else throw new SyntaxError();
                    }
                    else
                    {
                        throw new MathError();
                    }
                }
                else
                {
                    temp += MathFraction.PhanSo(f1, f2);
                    iTo = i + 2;
                }
            }
            else throw new SyntaxError();

            // Tokens from iFrom through iTo are replaced by the single result token, e.g.
            // "3","[/]","4" becomes one token, so nToken shrinks.
            Tokens.RemoveAndReplace(ref token, ref nToken, iFrom, iTo, temp);

        }

        public static void Eval(ref String[] token, ref int nToken)
        {

            int i = 0;
            while (i < nToken)
            {
                // i is not advanced here: after the replacement the next unchecked token has moved
                // down into the scanned range.
                if (token[i] == "[/]")
                {
                    EvalFraction(ref token, ref nToken, ref i);

                }
                else i++;
            }
        }
    }
}
