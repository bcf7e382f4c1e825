/*
 * Reduces the "[C]" and "[P]" operators in a vector token list. Each one, together with its left
 * and right operands, is replaced by a single "$" token holding the result of MathVector.ToHop or
 * MathVector.ChinhHop. Backticks are stripped from each operand before it is parsed. Eval scans
 * left to right and does not advance after a reduction, so chained operators fold left to right.
 */
using MIVIREX.Exceptions;
using System;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction8
    {
        /// <summary>
        /// Replaces "a [C] b" with MathVector.ToHop(a, b).
        /// </summary>
        static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Vector first = new Vector(token[i - 1]);
            // A trailing operator with no right operand is a syntax error.
            if (!(i + 1 < nToken)) throw new SyntaxError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Vector second = new Vector(token[i + 1]);
            string result = "$" + MathVector.ToHop(first, second);
            int start = i - 1;
            // end is exclusive in RemoveAndReplace, so the three tokens i-1, i and i+1 are
            // replaced. For example, 5 tokens with i=2 leave 3.
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Vector first = new Vector(token[i - 1]);
            // Same layout as EvalToHop; only the MathVector call differs.
            if (!(i + 1 < nToken)) throw new SyntaxError();
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Vector second = new Vector(token[i + 1]);
            string result = "$" + MathVector.ChinhHop(first , second);
            int start = i - 1;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                // i is not incremented after a reduction. The result now sits at i-1, so index i
                // already holds the next unread token.
                if (token[i] == "[C]")
                {
                    EvalToHop(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[P]")
                {
                    EvalChinhHop(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
