using System;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    /// <summary>
    /// Handles implied multiplication: a "#" value placed directly after another value is
    /// multiplied into it.
    /// </summary>
    class EvalFunction7
    {
        static bool isAbbreviated2(string token)
        {
            // A token must not be empty, since its first character is read.
            if (token[0] == '#') return true;

            return false;
        }

        static bool isOperator(string token)
        {
            // Tokens starting with "$", "&" or "#" are values; anything else counts as an
            // operator.
            if (token[0] == '$') return false;
            else if (token[0] == '&') return false;
            else if (token[0] == '#') return false;

            return true;
        }

        static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {
            // With no value on the left, the "#" stands alone and the scan moves past it.
            if (i - 1 < 0)
            {
                i = i + 1;
                return;
            }
            else if (isOperator(token[i - 1]))
            {
                i = i + 1;
                return;
            }

            bool isDegree = false;

            if (token[i - 1].Contains("`"))
            {
                isDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction x1 = new Fraction(token[i - 1]);

            string token1 = "$";

            // The "#" token's degree mark is stripped too; the mark stays only when exactly one of
            // the two values has it.
            if (token[i].Contains("`"))
            {
                isDegree = !isDegree;
                token[i] = token[i].Replace("`", "");
            }
            Fraction x2 = new Fraction(token[i]);
            x1 = x1 * x2;

            token1 += x1.ToString();
            if (isDegree)
                if (x1.CanDrawDegree) token1 += "`";

            // Both tokens become one "$" token at i-1. i is left unchanged and now points at the
            // following token.
            Tokens.RemoveAndReplace(
                ref token, ref nToken,
                i - 1, i + 1,
                token1
                );
        }

        public static void Eval(
            ref string[] token,
            ref int nToken
            )
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i]))
                {
                    EvalAbbreviated2(ref token, ref nToken, ref i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
