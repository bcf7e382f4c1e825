using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction13
    {
        /// <summary>
        /// Replaces the triple operand, operator, operand at i-1..i+1 with one "$" result token. A
        /// missing left or right operand throws SyntaxError.
        /// </summary>
        private static void EvalF13(ref string[] token, ref int nToken, ref int i)
        {

            //i expects [or, xor, xnor]
            bool Fmode = false;
            if (i < 1) throw new SyntaxError();
            // A backtick marks an operand shown in degree form. It is stripped before parsing.
            if (token[i - 1].Contains("`"))
            {
                Fmode = true;
                token[i - 1] = token[i - 1].Replace("`", "");

            }

            BaseNumber oper1 = new BaseNumber(token[i - 1]);

            if (!(i + 1 < nToken))
            {
                throw new SyntaxError();
            }

            bool Fmode2 = false;
            if (token[i + 1].Contains("`"))
            {
                Fmode2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");

            }

            BaseNumber oper2 = new BaseNumber(token[i + 1]);

            BaseNumber result;

            if (token[i] == "[or]") result = oper1 | oper2;
            else if (token[i] == "[xnor]") result = ~(oper1 ^ oper2);
            else if (token[i] == "[xor]") result = oper1 ^ oper2;
            else result = BaseNumber.num0;
            string resultString = "$" + result.ToString();
            // The degree mark survives only if both operands had it and the result can be drawn
            // that way.
            if ((Fmode == true) && (Fmode2 == true)) if (result.CanDrawDegree) resultString += "`";
            // end is exclusive. With i = 3, tokens 2..4 collapse into one at index 2.
            int start = i - 1, end = i + 2;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, resultString);
        }
        /// <summary>
        /// i is not advanced after a reduction because the next unread token has shifted down to i.
        /// So chains such as a or b xor c evaluate left to right.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[or]" || token[i] == "[xor]" || token[i] == "[xnor]")
                {
                    EvalF13(ref token, ref nToken, ref i);

                }
                else i++;
            }
        }
    }
}
