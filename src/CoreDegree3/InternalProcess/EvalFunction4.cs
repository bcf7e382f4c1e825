using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIVIREX.Exceptions;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    /// <summary>
    /// Replaces each fraction operator "[/]" and its operands with a single fraction token.
    /// </summary>
    class EvalFunction4
    {
        /// <summary>
        /// On entry token[i] is "[/]" and token[i-1] is the first operand. A second "[/]" after the
        /// next operand makes a mixed number a[/]b[/]c, which is only allowed when Configure.PhanSo
        /// is 0. A third "[/]" is a math error.
        /// </summary>
        static void EvalFraction(ref string[] token, ref int nToken, ref int i)
        {
            // The '`' marker is removed before parsing, which the Fraction constructor needs.
            if (token[i-1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction a = new Fraction(token[i - 1]);
            string result = "";
            int start = i - 1;
            int end = 0;

            // The result keeps the '$' or '&' type of the first operand, so later stages still see
            // it as an operand.
            if (Tokens.CheckToken(token[i - 1]) == 1) result += '$';
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += '&';
            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction b = new Fraction(token[i + 1]);
                if (i + 2 < nToken && token[i + 2] == "[/]")
                {
                    if (Configure.PhanSo == 0)
                    {
                        if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) != 0)
                        {
                            if (token[i + 3].Contains("`"))
                            {
                                token[i +3] = token[i + 3].Replace("`", "");
                            }
                            Fraction c = new Fraction(token[i + 3]);
                            if (i + 4 < nToken && token[i + 4] == "[/]")
                            {
                                throw new MathError();
                            }
                            result += MathFraction.PhanSo(a, b, c);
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
                    result += MathFraction.PhanSo(a, b);
                    end = i + 2;
                }
            }
            else throw new SyntaxError();

            // end is one past the last token used, which is what RemoveAndReplace expects.
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        /// <summary>
        /// i is not advanced after a replacement. The merged token now sits at i-1, so the scan
        /// goes on from the token that follows it.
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
                else i++;
            }
        }
    }
}
