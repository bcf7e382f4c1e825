/*
 * Rewrites each "[C]" or "[P]" operator token, together with its left and right operands, into a
 * single "$"-prefixed token computed by MathFraction.ToHop or ChinhHop. Eval scans the token
 * array, and the two helpers splice their results in place through Tokens.RemoveAndReplace, which
 * shrinks nToken.
 */
using System;
using System.Linq;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    class EvalFunction8
    {
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            // Backticks are removed from the operand before it is parsed as a Fraction.
            if (token[i - 1].Contains("`"))
                token[i - 1] = token[i - 1].Replace("`", "");
            Fraction a = new Fraction(token[i - 1]);
            // An operator in the last position has no right operand, so it is a syntax error.
            if (i + 1 >= nToken)
                throw new SyntaxError();
            if (token[i + 1].Contains("`"))
                token[i + 1] = token[i + 1].Replace("`", "");
            Fraction b = new Fraction(token[i + 1]);
            string MathString = "$" + MathFraction.ToHop(a, b);
            // The range passed covers the left operand, the operator and the right operand. For
            // example, with "[C]" at index 3, positions 2 and 5 are passed.
            int deleteFromPosition = i - 1;
            int deleteToPosition = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, deleteFromPosition,
                deleteToPosition, MathString);
        }

        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
                token[i - 1] = token[i - 1].Replace("`", "");
            Fraction a = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
                throw new SyntaxError();
            if (token[i + 1].Contains("`"))
                token[i + 1] = token[i + 1].Replace("`", "");
            Fraction b = new Fraction(token[i + 1]);
            string MathString = "$" + MathFraction.ChinhHop(a, b);
            int deleteFromPosition = i - 1;
            int deleteToPosition = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, deleteFromPosition,
                deleteToPosition, MathString);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            // The index does not move after a replacement, so the token that slides into position
            // i is checked next. This lets a chain such as "a [C] b [C] c" be evaluated from left
            // to right.
            for (int i = 0; i < nToken; )
                if (token[i] == "[C]")
                    EvalToHop(ref token, ref nToken, ref i);
                else if (token[i] == "[P]")
                    EvalChinhHop(ref token, ref nToken, ref i);
                else
                    i++;
        }
    }
}
