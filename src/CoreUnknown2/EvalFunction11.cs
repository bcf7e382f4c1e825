using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using System.Linq;


namespace MIVIREX.CoreUnknown2
{
    namespace InternalProcess
    {
        /// <summary>
        /// Left-to-right addition and subtraction pass over a flat token list; it runs after
        /// higher-precedence passes have reduced operands to number tokens.
        /// </summary>
        class EvalFunction11
        {
            static void EvalF11(ref string[] token, ref int nToken, ref int i)
            {
                bool sfBefore = false;
                // A leading "+" or "-" with no left operand is a SyntaxError, so unary signs must
                // already be folded before this pass.
                if (i<1)
                    throw (new MIVIREX.Exceptions.SyntaxError());
                if (token[i - 1].Contains("`"))
                {
                    sfBefore = true;
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction before = new Fraction(token[i - 1]);
                if (i + 1 < nToken)
                {
                    bool sfAfter = false;
                    if (token[i + 1].Contains("`"))
                    {
                        sfAfter = true;
                        token[i + 1] = token[i + 1].Replace("`", "");
                    }
                    Fraction after = new Fraction(token[i + 1]);
                    Fraction result;

                    // This branch is reached only for "[+]" or "[-]", because Eval dispatches on
                    // those alone.
                    if (token[i] == "[+]")
                        result = before + after;
                    else if (token[i] == "[-]")
                        result = before - after;
                    else
                        result = Fraction.num0;
                    string sResult = "$" + result.ToString();
                    // The degree mark survives only when both operands carried it, so 30° + 15°
                    // stays in degrees but 30° + 15 does not.
                    if (sfBefore && sfAfter)
                        if (result.CanDrawDegree)
                            sResult += "`";
                    int firstToken = i - 1;
                    // This replaces operand, operator and operand, three tokens, with one; i stays
                    // put so chained sums like 1+2+3 fold left to right.
                    int lastToken = i + 2;

                    Tokens.RemoveAndReplace(ref token, ref nToken, firstToken, lastToken, sResult);
                    
                    
                }
                else
                {
                    throw (new MIVIREX.Exceptions.SyntaxError());
                }
            }
            public static void Eval(ref string[] token, ref int nToken)
            {
                int i = 0;
                while (i < nToken)
                {
                    if (token[i] == "[+]" || token[i] == "[-]")
                    {
                        EvalF11(ref token, ref nToken, ref i);
                    }
                    else
                        i++;
                }
            }
        }
    }
}
