using System;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction11
    {
        /// <summary>
        /// Evaluates "a [+] b" or "a [-] b" on base numbers; the backquote marker is kept on the
        /// result only when both operands had it and the result can show it.
        /// </summary>
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            bool previousHasDegree = false;
            // An operator at the start has no left operand.
            if (i < 1) throw new Exceptions.SyntaxError();
            if (token[i - 1].Contains("`"))
            {
                previousHasDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            BaseNumber num = new BaseNumber(token[i - 1]);

            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            bool nextHasDegree = false;
            if (token[i + 1].Contains("`"))
            {
                nextHasDegree = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            BaseNumber k = new BaseNumber(token[i + 1]);
            BaseNumber res;
            if (token[i] == "[+]") res = num+k;
            else if (token[i] == "[-]") res = num - k;
            else res = BaseNumber.num0;
            string n0 = "$" + res.ToString();
            if (previousHasDegree && nextHasDegree)
                if (res.CanDrawDegree)
                    n0 += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, i - 1, i + 2, n0);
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
                else i++;
            }
        }
    }
}
