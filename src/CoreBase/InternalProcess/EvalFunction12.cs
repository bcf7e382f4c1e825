using System;
using System.Linq;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction12
    {

        /// <summary>
        /// Replaces the three tokens operand, operator, operand at i-1..i+1 with a single
        /// "$"-prefixed result token; i is left unchanged, so the caller rescans the merged slot.
        /// </summary>
        private static void EvalF12(ref string[] token, ref int nToken, ref int i)
        {
            bool isBase = false;
            // An operator at index 0 has no left operand.
            if (i < 1) throw new MIVIREX.Exceptions.SyntaxError();
            // A backtick marks a base-number operand; it is stripped before parsing and
            // remembered.
            if (token[i - 1].Contains("`"))
            {
                isBase = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
                

            BaseNumber num1 = new BaseNumber(token[i - 1]);

            if (!(i + 1 < nToken))
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }
            bool isBase2 = false;
            if (token[i + 1].Contains("`"))
            {
                isBase2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            BaseNumber num2 = new BaseNumber(token[i + 1]);

            BaseNumber result;

            if (token[i] == "[and]")
                result = num1 & num2;
            
            else result = BaseNumber.num0;

            string resultStr = "$" + result.ToString();

            // The backtick is put back only when both operands carried it and the result allows
            // it.
            if (isBase && isBase2)
                if (result.CanDrawDegree)
                    resultStr += "`";

            int start = i - 1;
            // end is exclusive: for i = 3 the tokens 2, 3 and 4 are replaced.
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, resultStr);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            // i advances only on tokens that are not "[and]"; after a merge the array shrinks and
            // index i is checked again.
            for (int i = 0; i < nToken; )
            {
                if (token[i] == "[and]")
                {
                    EvalF12(ref token, ref nToken, ref i);
                }
                else i++;

            }
        }
    }
}
