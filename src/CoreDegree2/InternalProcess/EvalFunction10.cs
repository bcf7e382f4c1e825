/*
 * Evaluates each multiply ("[x]") and divide ("[:]") token left to right, combining the values on
 * either side. EvalF10 parses both neighbours as Fractions and computes the result. It then
 * collapses the operand, operator and operand into one "$"-prefixed token through
 * Tokens.RemoveAndReplace.
 */
using System;

namespace MIVIREX.CoreDegree2.InternalProcess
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
            Fraction v1 = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            bool flag2 = false;
            if (token[i + 1].Contains("`"))
            {
                flag2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction v2 = new Fraction(token[i + 1]);
            Fraction vv;
            if (token[i] == "[x]")
                vv = v1 * v2;
            else if (token[i] == "[:]")
                vv = v1 / v2;
            else
                vv = Fraction.num0;

            string s = "$" + vv.ToString();
            // The backtick mark survives only when exactly one operand carried it and the result
            // reports CanDrawDegree. For "6`", "[:]", "3" the result may keep it, but if both or
            // neither operand were marked it is dropped.
            if (flag1 != flag2)
            {
                if (vv.CanDrawDegree)
                    s = s + "`";
            }
            int iFrom = i - 1;
            int iTo = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, iFrom, iTo, s);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken) {
                if (token[i] == "[x]" || token[i] == "[:]") {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
