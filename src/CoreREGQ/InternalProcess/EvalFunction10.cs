/*
 * Folds every multiplication [x] and division [:] in a token list into one "$"-prefixed Fraction
 * token, working from left to right. i stays put after a fold, so "2 [x] 3 [:] 4" first becomes
 * "$6 [:] 4", and the division is then done with i still at 1.
 */
using System;
namespace MIVIREX.CoreREGQ.InternalProcess
{
    class EvalFunction10
    {
        /// <summary>
        /// A missing right operand throws a SyntaxError. A backtick on exactly one operand is put
        /// back on the result when result.CanDrawDegree holds; on both or neither it is dropped.
        /// The range i-1 to i+2 replaces the three tokens.
        /// </summary>
        private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            bool flagNeg1 = false;
            if (token[i - 1].Contains("`"))
            {
                flagNeg1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction X = new Fraction(token[i - 1]);
            if (!(i + 1 < nToken))
            {
                throw new Exceptions.SyntaxError();
            }
            bool flagNeg2 = false;
            if (token[i + 1].Contains("`"))
            {
                flagNeg2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction Y = new Fraction(token[i + 1]);
            Fraction result;
            if (token[i] == "[x]") result = X*Y;
            else if (token[i] == "[:]") result = X/Y;
            else result = Fraction.num0;
            string tempResult = "$";
            tempResult += result.ToString();
            if (flagNeg1 ^ flagNeg2)
                if (result.CanDrawDegree)
                    tempResult += "`";
            int first = i-1;
            int last = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, tempResult);
            
        }
        
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[x]" || token[i] == "[:]")
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
