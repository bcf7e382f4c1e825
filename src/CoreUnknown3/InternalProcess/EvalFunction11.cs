/*
 * Reduces every "[+]" and "[-]" in a token list from left to right, replacing each operator and
 * its two operands with "$" plus the sum or difference. For example, 5 [-] 2 [+] 1 becomes 3 [+] 1
 * and then 4. A missing left or right operand throws SyntaxError.
 */
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    internal class EvalFunction11
    {
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            bool chkA = false;
            if (i < 1)
                throw new SyntaxError();
            if (token[i - 1].Contains("`"))
            {
                chkA = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction A = new Fraction(token[i - 1]);

            if ((i + 1) >= nToken)
            {
                throw new SyntaxError();
            }

            bool chkB = false;
            if (token[i + 1].Contains("`"))
            {
                chkB = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction B = new Fraction(token[i + 1]);

            Fraction calc;
            if (token[i] == "[+]")
                calc = A + B;
            else if (token[i] == "[-]")
                calc = A - B;
            else
                calc = Fraction.num0;

            string ret = "$" + calc.ToString();
            // The degree marker "`" survives only when both operands carried it and
            // calc.CanDrawDegree allows it; one marked operand is not enough.
            if (chkA && chkB)
                if (calc.CanDrawDegree)
                    ret += "`";
            

            // Replacing from i - 1 leaves the next operator at i, so Eval rechecks i instead of
            // advancing.
            int start = i -1;
            int end = i + 2;//null

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[+]" || token[i] == "[-]")
                {
                    EvalF11(ref token, ref nToken, ref i);
                    //không tang
                }
                else i++;
            }
        }
    }
}
