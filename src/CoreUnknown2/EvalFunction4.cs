using System;
using System.Linq;
using MIVIREX.CoreUnknown3;


namespace MIVIREX.CoreUnknown2
{
    namespace InternalProcess
    {
        /// <summary>
        /// Folds the fraction operator "[/]" into a single number token, handling both a/b and the
        /// three-part a [/] b [/] c form.
        /// </summary>
        class EvalFunction4
        {
            /// <summary>
            /// Assumes i is at least 1; the numerator is read from token[i-1] without checking.
            /// </summary>
            static void EvalFraction(ref string[] token, ref int nToken, ref int i)
            {
                // The backtick degree marker is removed because fractions do not keep degree
                // marks.
                if (token[i - 1].Contains("`"))
                {
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction tu = new Fraction(token[i - 1]);
                string s = "";
                
                
                int firstToken = i-1;
                int lastToken = 0;
                // The prefix of the result follows the token kind of the numerator, keeping the
                // same classification once the tokens are replaced.
                if (Tokens.CheckToken(token[i - 1]) == 1)
                    s += "$";
                else if (Tokens.CheckToken(token[i - 1]) == 2)
                    s += "&";
                
                
                if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
                {
                    if (token[i + 1].Contains("`"))
                    {
                        token[i + 1] = token[i + 1].Replace("`", "");
                    }
                    Fraction mau = new Fraction(token[i + 1]);
                    // A second "[/]" makes a mixed fraction: token[i-1] is the whole part, i+1 the
                    // numerator, i+3 the denominator, as in 2 [/] 1 [/] 3 giving 7/3.
                    if (i + 2 < nToken && token[i + 2] == "[/]")
                    {
                        // Mixed fractions are only accepted when Config.Configure.PhanSo is 0; in
                        // any other setting the second bar is a MathError.
                        if (Config.Configure.PhanSo == 0)
                        {
                            if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) != 0)
                            {
                                if (token[i + 3].Contains("`"))
                                {
                                    token[i + 3] = token[i + 3].Replace("`", "");
                                }
                                Fraction nguyen = new Fraction(token[i + 3]);
                                // A third bar is rejected, so a [/] b [/] c [/] d is a MathError,
                                // not a nested fraction.
                                if (i + 4 < nToken && token[i + 4] == "[/]")
                                {
                                    throw (new Exceptions.MathError());
                                }
                                else
                                {
                                    s += MathFraction.PhanSo(tu, mau,nguyen);
                                    lastToken = i + 4;
                                }
                            }
                            else
                                throw (new Exceptions.SyntaxError());
                        }
                        else
                        {
                            throw (new Exceptions.MathError());
                        }
                    }
                    else
                    {
                        s += MathFraction.PhanSo(tu, mau);
                        lastToken = i + 2;
                    }

                }
                else
                    throw (new Exceptions.SyntaxError());

                // lastToken is exclusive: a/b replaces i-1 to i+1, and the mixed form replaces i-1
                // to i+3.
                Tokens.RemoveAndReplace(ref token, ref nToken, firstToken, lastToken, s);
            }

            public static void Eval(ref string[] token, ref int nToken)
            {
                int i = 0;
                // i is not advanced after a fold, because the replacement shifts the tokens and
                // the same index must be checked again.
                while (i < nToken)
                {
                    if (token[i] == "[/]")
                    {
                        EvalFraction(ref token, ref nToken, ref i);
                    }
                    else
                        i++;
                }
            }
        }
    }
}
