/*
 * Reduces multiplication and division in a complex-number token list. Eval walks the array, and at
 * each "[x]" or "[:]" EvalF10 parses the two neighbours as CmplxNumber, computes the product or
 * quotient, and replaces operand, operator and operand with one "$"-prefixed token. The scan index
 * is not advanced after a reduction, so a chain such as a [x] b [:] c folds left to right.
 */
using System;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalFunction10
    {
        private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool bf10 = false;
            /// Bỏ dấu '°' nếu có
            if (token[i - 1].Contains("`"))
            {
                bf10 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            CmplxNumber left = new CmplxNumber(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            /// Bỏ dấu '°' nếu có
            bool bf20 = false;
            if (token[i + 1].Contains("`"))
            {
                bf20 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            CmplxNumber right = new CmplxNumber(token[i + 1]);

            CmplxNumber tmp;
            if (token[i] == "[x]")
                tmp = left * right;
            else if (token[i] == "[:]")
                tmp = left / right;
            else
                tmp = CmplxNumber.num0;
            string resultString = "$" + tmp.ToString();
            // The backtick angle marker is put back only when exactly one operand had it and the
            // result CanDrawDegree. Two marked operands, or none, give an unmarked result.
            if (bf10 ^ bf20)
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
                if ((token[i] == "[x]") || (token[i] == "[:]"))
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
