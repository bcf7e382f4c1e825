using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD.InternalProcess
{
    /// <summary>
    /// Collapses the innermost bracket pairs first. Scanning from the right means the first "("
    /// found has no "(" inside it.
    /// </summary>
    internal class EvalOpenBrace
    {
        private static void CopyOpenBrace(
            string[] input, int nInput, int start, ref int end,
            ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int tempEnd;
            for (tempEnd = start + 1; tempEnd < nInput; tempEnd++)
            {
                // Stops at the first ")"; this is safe only because nested brackets were already
                // reduced.
                if (input[tempEnd] == ")")
                {
                    break;
                }

                output[nOutput++] = input[tempEnd];
            }
            // If ")" is missing the bracket runs to the end of the line, so an unclosed bracket is
            // accepted.
            if (tempEnd < nInput)
                end = tempEnd + 1;
            else
                end = tempEnd;
        }

        private static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            string[] retToken=new string[79];
            int nRetToken=0;
            int start = i;
            int end=0;
            CopyOpenBrace(token, nToken, start, ref end, ref retToken, ref nRetToken);
            
            bool checkDegree = false;
            Fraction A = InternalProcess.Eval.EvalSimpleString(retToken, nRetToken, ref checkDegree);
            string ret = "&" + A.ToString();
            if (checkDegree) ret += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                if (token[i] == "(")
                {
                    EvalOpenBraceString(ref token, ref nToken, ref i);
                }
                else i--;
            }
        }
    }
}
