/*
 * Collapses parenthesised groups from the rightmost "(" leftward, evaluating each with
 * Eval.EvalSimpleString into "&" plus a CoreUnknown3 Fraction, with "`" added when degrees are
 * flagged. CopyOpenBrace counts the function tokens "[Pol(]", "[Rec(]", "[d/dx(]" and "[S(]",
 * whose opening parenthesis is built into the token. As a result, the ")" that closes one of them
 * is copied instead of ending the group.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    internal class EvalOpenBrace
    {
        private static void CopyOpenBrace(
            string[] input, int nInput, int start, ref int end,
            ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int tempEnd;
            int doiA=0;
            for (tempEnd = start + 1; tempEnd < nInput; tempEnd++)
            {
                // doiA is tested before the current token is counted, so a ")" ends the group only
                // when no function call is open. In "(", "[Pol(]", "3", ",", "4", ")", "+", "1",
                // ")", the first ")" drops doiA to 0 and is copied, and the second ends the group.
                if (input[tempEnd] == ")"&&doiA==0)
                {
                    break;
                }

                if (input[tempEnd] == "[Pol(]") doiA++;
                if (input[tempEnd] == "[Rec(]") doiA++;
                if (input[tempEnd] == "[d/dx(]") doiA++;
                if (input[tempEnd] == "[S(]") doiA++;
                if (input[tempEnd] == ")"&&doiA>0)
                {
                    doiA--;
                }
                
                output[nOutput++] = input[tempEnd];
            }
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
