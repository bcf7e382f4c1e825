/*
 * Reduces addition and subtraction in a token list whose operands are Fraction values. Eval scans
 * for "[+]" and "[-]", and EvalF11 parses both neighbours, computes the sum or difference, and
 * collapses the three tokens into one "$"-prefixed token. The index is not advanced after a
 * reduction, so a [-] b [+] c evaluates as (a - b) + c.
 */
using System;

namespace MIVIREX.CoreSD.InternalProcess
{
    class EvalFunction11
    {
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            bool bF11 = false;
            /// Bỏ dấu '°' nếu có
            if (i < 1)
                throw new Exceptions.SyntaxError();
            // The flags record which operands carried the backtick angle marker before it is
            // stripped for parsing.
            if (token[i - 1].Contains("`"))
            {
                bF11 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction left = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            /// Bỏ dấu '°' nếu có
            bool bF12 = false;
            if (token[i + 1].Contains("`"))
            {
                bF12 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction right = new Fraction(token[i + 1]);

            Fraction tmp;
            if (token[i] == "[+]")
                tmp = left + right;
            else if (token[i] == "[-]")
                tmp = left - right;
            else
                tmp = Fraction.num0;
            string resultString = "$" + tmp.ToString();
            // The marker is restored only when both operands had it and the result CanDrawDegree.
            // So 30` [+] 15` stays marked, while 30` [+] 15 does not.
            if (bF11 && bF12)
                if (tmp.CanDrawDegree)
                    resultString += "`";
            int iR1 = i - 1;
            int iR2 = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, iR1, iR2, resultString);
        }


        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if ((token[i] == "[+]") || (token[i] == "[-]"))
                {
                    EvalF11(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
