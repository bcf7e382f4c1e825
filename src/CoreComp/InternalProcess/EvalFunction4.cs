/*
 * Replaces fraction notation in a token list: each "[/]" and the operands around it become one
 * token holding the value from MathFraction.PhanSo. Eval walks the tokens left to right and passes
 * the position of each "[/]" to EvalFraction. EvalFraction reads the operand before the "[/]" and
 * one or two operands after it. It then rewrites token and nToken in place through
 * Tokens.RemoveAndReplace.
 */
using System;

namespace MIVIREX.CoreComp.InternalProcess
{
    //{$,&}a[/]{$,&,}b[/]c -> str 

    class EvalFunction4
    {
        /// <summary>
        /// Expects i to point at a "[/]" token. The degree marker "`" is stripped from every
        /// operand before parsing and is never put back on the result.
        /// </summary>
        private static void EvalFraction(ref string[] token, ref int nToken,ref int i)
        {
            //denote a degree
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            //convert from string to fraction
            Fraction x1 = new Fraction(token[i - 1]);

            string str = "";

            // The replaced range starts at the first operand. end is set one past the last operand
            // used: i+2 for a/b and i+4 for a/b/c, so three or five tokens are replaced.
            int start = i - 1;
            int end = 0;

            //take no value
            if (CoreComp.InternalProcess.Tokens.CheckToken(token[i - 1]) == 1)
                str += "$";
            //take real value
            else if (CoreComp.InternalProcess.Tokens.CheckToken(token[i - 1]) == 2)
                str += "&";
            // The result carries a "$" or "&" prefix only when the first operand's CheckToken kind
            // is 1 or 2. A missing second operand, or one of kind 0, is a SyntaxError.
            if (i + 1 < nToken && CoreComp.InternalProcess.Tokens.CheckToken(token[i+1]) != 0)//convert to fraction
            {
                //denote a degree
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }

                //convert from string to fraction
                Fraction x2 = new Fraction(token[i + 1]);

                // A second "[/]" gives the three-part form, e.g. 1 [/] 2 [/] 3 goes to PhanSo(1,
                // 2, 3). It is accepted only while Configure.PhanSo is 0; otherwise it is a
                // MathError.
                if (i + 2 < nToken && token[i + 2] == "[/]")//3 argument
                {
                    //This mode not allow 3 argument
                    if (MIVIREX.Config.Configure.PhanSo == 0)
                    {
                        if (i + 3 < nToken && CoreComp.InternalProcess.Tokens.CheckToken(token[i + 3]) != 0)//convert to fraction
                        {
                            //denote a degree
                            if (token[i + 3].Contains("`"))
                            {
                                token[i + 3] = token[i + 3].Replace("`", "");
                            }

                            //convert from string to fraction
                            Fraction x3 = new Fraction(token[i + 3]);

                            // A third "[/]" (four parts) is always a MathError.
                            if (i + 4 < nToken && token[i + 4] == "[/]")//4 argument
                            {
                                throw new MIVIREX.Exceptions.MathError();
                            }
                            else
                            {
                                str += MathFraction.PhanSo(x1, x2, x3);
                                end = i + 4;
                            }
                        }
                        else
                            throw new MIVIREX.Exceptions.SyntaxError();
                    }
                    else
                    {
                        throw new MIVIREX.Exceptions.MathError();
                    }
                }
                else
                {
                    str += MathFraction.PhanSo(x1, x2);
                    end = i + 2;
                }
            }
            else
                throw new MIVIREX.Exceptions.SyntaxError();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i =0;
            //Find fraction
            while (i < nToken)
            {
                if (token[i] == "[/]")
                {
                    // i is not advanced here. After the replacement, slot i holds the token that
                    // followed the fraction, so the scan resumes on it without skipping anything.
                    EvalFraction(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
