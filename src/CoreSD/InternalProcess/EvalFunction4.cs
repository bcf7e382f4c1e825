namespace MIVIREX.CoreSD.InternalProcess
{
    using CoreSD;
    using Exceptions;
    using Config;
    /// <summary>
    /// Folds each fraction separator "[/]" and its neighbouring numbers into one value token.
    /// </summary>
    internal class EvalFunction4
    {
        private static void EvalFraction(ref string[] token, ref int nToken, ref int i)
        {
            // The "`" mark is stripped before the text is parsed as a Fraction.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Fraction a = new Fraction(token[i - 1]);

            string temp = "";
            int start = i - 1;
            int end = 0;
            // Keeps the left operand's type prefix on the result ("$" for type 1, "&" for type 2).
            if (Tokens.CheckToken(token[i-1]) == 1) temp += "$";
            else if (Tokens.CheckToken(token[i-1]) == 2) temp += "&";



            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }

                Fraction b = new Fraction(token[i + 1]);

                // a[/]b[/]c is a mixed number, allowed only when Configure.PhanSo is 0. A third
                // separator raises MathError.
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


                            Fraction c = new Fraction(token[i + 3]);
                            if (i + 4 < nToken && token[i + 4] == "[/]")
                            {
                                throw new MathError();
                            }
                            else
                                temp += MathFraction.PhanSo(a,b,c);

                            end = i + 4;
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
                    // With a single separator, a[/]b folds the three tokens start..i+1.
                    temp += MathFraction.PhanSo(a, b);
                    end = i + 2;
                }

            }
            else throw new SyntaxError();

            // The span from start to end is replaced by one token, so i now points past the folded
            // value and the scan in Eval continues from there.
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, temp);
        }


        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // i only advances on tokens that are not separators, because folding shrinks the
                // token list.
                if (token[i] == "[/]")
                {
                    EvalFraction(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
