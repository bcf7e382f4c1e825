using System;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    class EvalFunction10
    {
        /// <summary>
        /// Replaces the three tokens "a op b" at i-1..i+1 with one "$" result, so i stays put for
        /// the next operator.
        /// </summary>
        private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool flag = false;
            if (token[i - 1].Contains("`"))
            {
                flag = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Fraction num = new Fraction(token[i - 1]);

            // A trailing operator with no right operand is a syntax error.
            if (i + 1 == nToken)
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }

            bool flag2 = false;
            if (token[i + 1].Contains("`"))
            {
                flag2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }

            Fraction num2 = new Fraction(token[i + 1]);

            Fraction tong;
            if (token[i] == "[x]")
            {
                tong = num * num2;
            }
            else if (token[i] == "[:]")
            {
                tong = num / num2;
            }
            else
            {
                tong = Fraction.num0;
            }

            string tb = "$" + tong.ToString();
            // A degree mark is kept only when exactly one operand had it and the result can be
            // drawn in degrees.
            if (flag ^ flag2)
            {
                if (tong.CanDrawDegree)
                {
                    tb += "`";
                }
            }

            int start = i - 1;
            int end = i + 2; // Vì khi xóa đi số i + 2 không tham gia
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, tb);
        }

        /// <summary>
        /// Evaluates "[x]" and "[:]" left to right, so 8:2x2 gives 8.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;

            while (i < nToken)
            {
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else
                    ++i;
            }
        }
    }
}
