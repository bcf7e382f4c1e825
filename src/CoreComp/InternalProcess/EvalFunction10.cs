using System;
using MIVIREX.Exceptions;
 
namespace MIVIREX.CoreComp.InternalProcess
{
    internal class EvalFunction10
    {
        /// <summary>
        /// Replaces "a op b" with "$" plus the product or quotient; a missing right operand throws
        /// a syntax error.
        /// </summary>
        private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool Degree1 = false;
            if (token[i - 1].Contains("`"))
            {
                Degree1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction temp1 = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            bool Degree2 = false;
            if (token[i + 1].Contains("`"))
            {
                Degree2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction temp2 = new Fraction(token[i + 1]);
            Fraction temp;
            if (token[i] == "[x]")
            {
                temp = temp1 * temp2;
            }
            else if (token[i] == "[:]")
            {
                temp = temp1 / temp2;
            }
            else temp = Fraction.num0;
            String result = "$" + temp.ToString();
            if (Degree1 ^ Degree2)
                if (temp.CanDrawDegree)
                {
                    result += "`";
                }
            // Three tokens, from i-1 through i+1, collapse to one; i is left on the result so the
            // next operator is seen.
            Int32 stt = i - 1, end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, stt, end, result);
        }
 
        public static void Eval(ref string[] token, ref Int32 nToken)
        {
            Int32 i = 0;
            while (i < nToken)
            {
                if ((token[i] == "[x]") || (token[i] == "[:]"))
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
