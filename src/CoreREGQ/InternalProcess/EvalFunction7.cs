using System;
using System.Linq;

namespace MIVIREX.CoreREGQ.InternalProcess
{
    class EvalFunction7
    {
        /// <summary>
        /// A token starting with '#' marks an abbreviated factor that multiplies the value just
        /// before it.
        /// </summary>
        private static bool isAbbreviated2(string token) //for abbreviation
        {
            if (token[0] == '#') return true;
            return false;
        }

        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            if (token[0] == '&') return false;

            if (token[0] == '#') return false;
            return true;
        }

        /// <summary>
        /// Folds "value #factor" into one '$' token holding their product; a leading '#' or a
        /// preceding operator token leaves it untouched and moves on.
        /// </summary>
        private static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0) { i++; return; }
            if (isOperator(token[i - 1])) { i++; return; }
            bool canDrawDegree = false;
            // The degree marks are stripped before parsing; a mark on exactly one of the two values
            // is put back only if the product can still be shown in degrees.
            if (token[i - 1].Contains("`")) {
                canDrawDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction memory_operand_1 = new Fraction(token[i - 1]);
            string value = "$";
            if (token[i].Contains("`")) {
                canDrawDegree = !canDrawDegree;
                token[i] = token[i].Replace("`", "");
            }
            Fraction memory_operand_2 = new Fraction(token[i]);
            memory_operand_1 *= memory_operand_2;
            value += memory_operand_1.ToString();
            if (canDrawDegree) if (memory_operand_1.CanDrawDegree) value += "`";
            int ran_start = i - 1;
            int ran_end = i + 1;
            // Replaces both tokens with the product, so i now points at the merged value and is
            // re-examined on the next pass.
            Tokens.RemoveAndReplace(ref token, ref nToken, ran_start, ran_end, value);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i])) { EvalAbbreviated2(ref token, ref nToken, ref i); }
                else i++;
            }
        }
    }
}
