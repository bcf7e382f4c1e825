using System;
using MIVIREX.CoreComp;

namespace MIVIREX.CoreREGQ.InternalProcess
{
    class EvalFunction11
    {
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {

            bool hasDegree = false;

            // A binary [+] or [-] needs an operand on both sides, or SyntaxError is thrown.
            if (i < 1) throw new MIVIREX.Exceptions.SyntaxError();

            if (token[i - 1].Contains("`"))
            {
                hasDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Fraction left = new Fraction(token[i - 1]);

            if (!(i + 1 < nToken))
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }

            bool hasDegree1 = false;
            if (token[i + 1].Contains("`"))
            {
                hasDegree1 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction right = new Fraction(token[i + 1]);

            Fraction result;

            if (token[i] == "[+]") result = left + right;
            else if (token[i] == "[-]") result = (left - right);
            else result = Fraction.num0;

            string tempResult = "$" + result.ToString();

            // The result keeps the degree mark only when both operands had one and it can be shown
            // in degrees.
            if (hasDegree && hasDegree1)
                if (result.CanDrawDegree)
                    tempResult += "`";

            int start = i - 1;
            int end = i + 2;

            // Replaces the three tokens left, op and right by one token. i is unchanged, so
            // chained terms are folded left to right.
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, tempResult);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[+]" || token[i] == "[-]")
                {
                    EvalF11(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
