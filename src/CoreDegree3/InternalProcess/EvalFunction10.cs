/*
 * Folds every "[x]" or "[:]" operator in a token array into a single "$"-prefixed result token,
 * working through the array from index 0. Eval finds each operator and hands its position to
 * EvalF10. EvalF10 reads the tokens on both sides, strips their backtick marks, multiplies or
 * divides them as Fraction values and rewrites the three tokens as one.
 */
using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    class EvalFunction10
    {
        static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool flag1 = false;
            if (token[i - 1].Contains("`"))
            {
                flag1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction first = new Fraction(token[i - 1]);
            if (!(i + 1 < nToken)) throw new SyntaxError();
            bool flag2 = false;
            if (token[i + 1].Contains("`"))
            {
                flag2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction second = new Fraction(token[i + 1]);
            Fraction ans;
            if (token[i] == "[x]")
            {
                ans = first * second;
            }
            else if (token[i] == "[:]")
            {
                ans = first / second;
            }
            else
            {
                ans = Fraction.num0;
            }
            string result = "$" + ans.ToString();
            // A backtick is kept on the result only when exactly one operand carried one and the
            // answer can be shown in degree form; two marked or two unmarked operands give a plain
            // result.
            if (flag1 != flag2)
            {
                if (ans.CanDrawDegree)
                {
                    result += "`";
                }
            }

            int start = i - 1;
            // end is one past the right operand, so the span handed over covers the left operand,
            // the operator and the right operand.
            int end = i + 2;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    // i is left as it is, so position i is examined again on the next pass.
                    EvalF10(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
