using System;
using MIVIREX.Exceptions;
using MIVIREX.CoreCMPLX;
using MIVIREX.Config;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    /// <summary>
    /// Folds binary "[+]" and "[-]" from left to right, so "a-b-c" is read as "(a-b)-c".
    /// </summary>
    public class EvalFunction11
    {
        /// <summary>
        /// The result is marked as degrees only when both operands carried the degree mark and the
        /// sum can be shown as degrees.
        /// </summary>
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            bool isDegree1 = false;
            if (token[i - 1].Contains("`"))
            {
                isDegree1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            CmplxNumber souc = new CmplxNumber(token[i - 1]);
            if (i + 1 < nToken)
            {
                bool isDegree2 = false;
                if (token[i + 1].Contains("`"))
                {
                    isDegree2 = true;
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                CmplxNumber hang = new CmplxNumber(token[i + 1]);
                CmplxNumber result;
                if (token[i] == "[+]")
                    result = souc + hang;
                else if (token[i] == "[-]")
                    result = souc - hang;
                else result = CmplxNumber.num0;
                // A "$" prefix marks the token as a computed value for later passes.
                string endResult = "$" + result.ToString();
                if (isDegree1 && isDegree2)
                    if (result.CanDrawDegree)
                        endResult += "`";
                int notReplace = i - 1;
                // Replaces left operand, operator and right operand (i-1 up to but not including
                // i+2) with one token.
                int stopAt = i + 2;
                Tokens.RemoveAndReplace(ref token, ref nToken, notReplace, stopAt, endResult);
            }
            else
                throw new SyntaxError();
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
