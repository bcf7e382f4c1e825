/*
 * Reduces every multiplication "[x]" and division "[:]" in a token list from left to right,
 * replacing each operator and its two neighbours with "$" plus the result. Any "`" degree marker
 * on the operands is removed. The result gets one only when exactly one operand had it and
 * calc.CanDrawDegree allows it.
 */
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    internal class EvalFunction10
    {
        private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool chkA = false;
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
            if (token[i] == "[x]")
                calc = A * B;
            else if (token[i] == "[:]")
                calc = A / B;
            else
                calc = Fraction.num0;

            string ret = "$" + calc.ToString();
            if (chkA ^ chkB)
                if (calc.CanDrawDegree)
                    ret += "`";
            

            // The result lands at i - 1 and the token after the right operand moves to i, so Eval
            // rechecks i without advancing; 8 [:] 2 [x] 2 gives 4 and then 8.
            int start = i -1;
            int end = i + 2;//null

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    EvalF10(ref token, ref nToken, ref i);
                    //không tang
                }
                else i++;
            }
        }
    }
}
