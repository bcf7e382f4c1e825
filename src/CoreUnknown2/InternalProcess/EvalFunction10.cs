using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    class EvalFunction10
    {
        /// <summary>
        /// Handles multiply and divide. A missing right operand is a SyntaxError here, not a
        /// MathError.
        /// </summary>
        static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool flag1 = false;
            if (token[i - 1].Contains("`"))
            {
                flag1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            
            Fraction value1 = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            bool flag2 = false;
            if (token[i + 1].Contains("`"))
            {
                flag2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction value2 = new Fraction(token[i + 1]);

            Fraction value;

            if (token[i] == "[x]") value = value1 * value2;
            else
                if (token[i] == "[:]")
                    value = value1 / value2;
                else value = Fraction.num0;

            String result = "$"+value.ToString();
            // The degree mark is kept only when exactly one operand carried it and the value can
            // show it. Two marked operands drop it.
            if (flag1 ^ flag2) if(value.CanDrawDegree) result += '`';
            


            int start = i - 1;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // Multiply and divide share one left-to-right pass, so 8 : 2 x 2 gives 8.
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else         i++;
            }
        }
    }
}
