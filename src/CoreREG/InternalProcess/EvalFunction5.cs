using System;
using MIVIREX.Exceptions;
 
namespace MIVIREX.CoreREG.InternalProcess
{
    internal class EvalFunction5
    {
        /// <summary>
        /// Anything not prefixed by '$', '&amp;' or '#' counts as an operator.
        /// </summary>
        private static Boolean isOperator(string token)
        {
            if (token[0] == '$') return false;
            if (token[0] == '&') return false;
            if (token[0] == '#') return false;
            return true;
        }
 
        /// <summary>
        /// Multiplies an '&amp;' result by the operand before it; with no operand or an operator
        /// before it, i just advances.
        /// </summary>
        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0)
            {
                i = i + 1;
                return;
            }
            if (isOperator(token[i - 1]))
            {
                i = i + 1;
                return;
            }
            bool Degree1 = false;
            if (token[i - 1].Contains("`"))
            {
                Degree1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction operand1 = new Fraction(token[i - 1]);
            string result = "";
            // The product keeps the left operand's prefix, '$' or '&'.
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            bool Degree2 = false;
            if (token[i].Contains("`"))
            {
                Degree2 = true;
                token[i] = token[i].Replace("`", "");
            }
            Fraction operand2 = new Fraction(token[i]);
            operand1 *= operand2;
            result += operand1.ToString();
            // The degree mark stays only when exactly one operand carried it and the result can
            // show degrees.
            if (Degree1 ^ Degree2)
            {
                if (operand1.CanDrawDegree == true)
                {
                    result += "`";
                }
            }
            int start = i - 1, end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }
 
        public static void Eval(ref string[] token, ref int nToken)
        {
            Int32 i = 0;
            while (i < nToken)
            {
                if (Tokens.CheckToken(token[i]) == 2)
                {
                    EvalAbbreviated1(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
