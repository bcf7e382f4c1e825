/*
 * Evaluates the multiplication "[x]" and division "[:]" operators in a token list from left to
 * right. Eval finds each operator and passes its position to EvalF10, which computes the result
 * and writes it back into the list.
 */
namespace MIVIREX.CoreBase.InternalProcess 
{
    using System;
    using System.Linq;
    using Exceptions;

    class EvalFunction10
    {
        #region Eval
        private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool deg_0 = false;
            // A backtick marks an operand as a degree value, so it is removed before the token is
            // parsed.
            if (token[i - 1].Contains("`"))
            {
                deg_0 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            BaseNumber num_0 = new BaseNumber(token[i - 1]);
            // An operator with no token to its right is a syntax error.
            if (i + 1 >= nToken)
                throw new SyntaxError();
            bool deg_1 = false;
            if (token[i + 1].Contains("`"))
            {
                deg_1 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            BaseNumber num_1 = new BaseNumber(token[i + 1]);
            BaseNumber result;
            if (token[i] == "[x]") result = num_0 * num_1;
            else if (token[i] == "[:]") result = num_0 / num_1;
            else result = BaseNumber.num0;
            string replace_str = "$" + result.ToString();
            // The result keeps the degree mark only when exactly one operand had it and the result
            // can show a degree.
            if (deg_0 ^ deg_1) if (result.CanDrawDegree) replace_str += "`";
            int firstIndex = i - 1;
            int lastIndex = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, firstIndex, lastIndex, replace_str);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    // i is not advanced here. The result now sits at i - 1 and the next token
                    // moves to i, so in a [x] b [:] c the product feeds the division.
                    EvalF10(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
        #endregion
    }
}
