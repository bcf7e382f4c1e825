using System;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    /// <summary>
    /// Evaluates [/] fraction tokens: a/b, or a/b/c when the setting PhanSo is 0.
    /// </summary>
    class EvalFunction4
    {
        static void EvalFraction(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction numerator = new Fraction(token[i - 1]);
            string value = "";
            // start is i-1. end is set by the path taken, and every other path throws before it is
            // used.
            int start = i - 1;
            int end = 0;
            if (Tokens.CheckToken(token[i - 1]) == 1)
                value += '$';
            else
                if (Tokens.CheckToken(token[i - 1]) == 2)
                    value += '&';
            // The denominator must be a $ or & operand, or the input is a SyntaxError.
            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction denominator = new Fraction(token[i + 1]);
                
                if (i + 2 < nToken && token[i + 2] == "[/]")
                {
                    // A three-part form is allowed only when PhanSo is 0. Otherwise it is a
                    // MathError.
                    if (Config.Configure.PhanSo == 0)
                    {
                        if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) != 0)
                        {
                            if (token[i + 3].Contains("`"))
                            {
                                token[i + 3] = token[i + 3].Replace("`", "");
                            }
                            Fraction exponent = new Fraction(token[i + 3]);
                            // A fourth part, a/b/c/d, is rejected.
                            if (i + 4 < nToken && token[i + 4] == "[/]")
                            {
                                throw new Exceptions.MathError();
                            }
                            value += MathFraction.PhanSo(numerator, denominator, exponent);
                            // Five tokens, i-1 to i+3, collapse into one.
                            end = i + 4;
                        }
                        else throw new Exceptions.SyntaxError();
                    }
                    else
                    {
                        throw new Exceptions.MathError();
                    }
                }
                else
                {
                    value += MathFraction.PhanSo(numerator, denominator);
                    // Three tokens collapse into one. i is unchanged and now points past the
                    // result.
                    end = i + 2;
                }
            }
            else throw new Exceptions.SyntaxError();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, value);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[/]")
                {
                    EvalFraction(ref token, ref nToken, ref i);
                }
                else         i++;
            }
        }
    }
}
