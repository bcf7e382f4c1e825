using System;

namespace MIVIREX.CoreComp.InternalProcess
{
    /// <summary>
    /// Evaluates binary "[+]" and "[-]" left to right, replacing operand, operator and operand with
    /// one "$" value token.
    /// </summary>
    class EvalFunction11
    {
        static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            bool isDegree = false;

            // Both a left and a right operand are required; a missing one is a syntax error.
            if (i - 1 < 0) throw new MIVIREX.Exceptions.SyntaxError();
            if (token[i - 1].Contains("`"))
            {
                isDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction x1 = new Fraction(token[i - 1]);

            if (i + 1 >= nToken)
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }

            bool isDegree2 = false;
            if (token[i + 1].Contains("`"))
            {
                isDegree2 = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction x2 = new Fraction(token[i + 1]);

            Fraction result;
            if (token[i] == "[+]") result = x1 + x2;
            else if (token[i] == "[-]") result = x1 - x2;
            else result = Fraction.num0;

            // The degree mark survives only if both operands carried it and the result can be
            // drawn that way.
            string token2 = "$" + result.ToString();
            if (isDegree && isDegree2)
                if (result.CanDrawDegree) token2 += "`";

            Tokens.RemoveAndReplace(
                ref token, ref nToken,
                i - 1, i + 2,
                token2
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
                // The index is not advanced after a reduction, because the result now sits at i-1
                // and the next operator shifts into place; for 1 [+] 2 [-] 3 the list reduces to
                // $3 [-] 3 and then $0.
                if (token[i] == "[+]" || token[i] == "[-]")
                {
                    EvalF11(ref token, ref nToken, ref i);
                }
                else
                {
                    i++;
                }
            }
        }
    }
}
