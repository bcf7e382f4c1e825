/*
 * Scans a token array from left to right and collapses each "[/]" and its neighbouring operands
 * into one result token built by MathCmplx.PhanSo. The two-part form takes the tokens on each side
 * of "[/]". When Configure.PhanSo is 0, a second "[/]" after the second operand brings in a third
 * operand, and a further "[/]" after that raises MathError.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.CoreCMPLX;
using MIVIREX.Config;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalFunction4
    {
        /// <summary>
        /// Backquotes are removed from each operand before it is parsed into a CmplxNumber. The
        /// result token starts with "$" or "&amp;" when Tokens.CheckToken gives 1 or 2 for the left
        /// operand.
        /// </summary>
        private static void EvalFraction(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            CmplxNumber tsNum = new CmplxNumber(token[i - 1]);
            string result = "";
            int notReplace = i - 1;
            int stopAt = 0;
            if (Tokens.CheckToken(token[i - 1]) == 1)
                result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                result += "&";
            // A missing or non-operand token after "[/]" raises SyntaxError, and so does a missing
            // third operand.
            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                CmplxNumber msNum = new CmplxNumber(token[i + 1]);
                if (i + 2 < nToken && token[i + 2] == "[/]")
                {
                    // With Configure.PhanSo other than 0, a second "[/]" raises MathError instead.
                    if (Config.Configure.PhanSo == 0)
                    {
                        if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) != 0)
                        {
                            if (token[i + 3].Contains("`"))
                            {
                                token[i + 3] = token[i + 3].Replace("`", "");
                            }
                            CmplxNumber nguyenNum = new CmplxNumber(token[i + 3]);
                            if (i + 4 < nToken && token[i + 4] == "[/]")
                            {
                                throw new MathError();
                            }
                            result += MathCmplx.PhanSo(tsNum, msNum, nguyenNum);
                            stopAt = i + 4;
                        }
                        else
                            throw new SyntaxError();
                    }
                    else
                    {
                        throw new MathError();
                    }
                }
                else
                {
                    result += MathCmplx.PhanSo(tsNum, msNum);
                    stopAt = i + 2;
                }
            }
            else
                throw new SyntaxError();
            // The tokens from the left operand up to stopAt give way to the single result token.
            Tokens.RemoveAndReplace(ref token, ref nToken, notReplace, stopAt, result);
        }
        /// <summary>
        /// i does not advance after a replacement, so the token that moves into position i is
        /// examined next.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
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
