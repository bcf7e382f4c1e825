/*
 * Evaluates bracketed groups from the innermost outwards by scanning the token list from the
 * right. For each "(" found, the tokens up to the next ")" are copied out and evaluated by
 * Eval.EvalSimpleString. The whole span is then replaced by "&" and the result, with "`" appended
 * when that evaluation sets its flag. Because the scan runs right to left, the nearest ")" after a
 * "(" always belongs to an innermost group.
 */
namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalOpenBrace
    {
        /// <summary>
        /// Copies the tokens strictly between start and the next ")". end is set one past that ")",
        /// or to nInput when no ")" follows. For ( 2 [+] 3 ) at start 0, the copy holds 2 [+] 3 and
        /// end is 5.
        /// </summary>
        private static void CopyOpenBrace(string[] input, int nInput, int start, ref int end, ref string[] output, ref int nOutput)
        {
            //---( )---
            nOutput = 0;
            int i = start + 1;
            while (i < nInput && input[i] != ")")
                output[nOutput++] = input[i++];

            if (i < nInput) end = i + 1;
            else end = i;
        }

        private static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            string[] temp = new string[79];
            int nTemp = 0;

            //copy---------------------
            int j = i;
            int k = 0;
            CopyOpenBrace(token, nToken, j, ref k, ref temp, ref nTemp);
            //------------------------------------

            //Eval

            bool op1 = false;
            CmplxNumber x = MIVIREX.CoreCMPLX.InternalProcess.Eval.EvalSimpleString(temp, nTemp, ref op1);

            string newToken = "&" + x.ToString();
            if (op1 == true)
                newToken += "`";

            //Decide how to replace
            Tokens.RemoveAndReplace(ref token, ref nToken, j, k, newToken);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                if (token[i] == "(")
                {
                    // i is not moved here. The next pass looks again at position i, which now
                    // holds the "&" result rather than "(", and then steps left.
                    EvalOpenBraceString(ref token, ref nToken, ref i);
                }
                else
                    i--;
            }
        }
    }
}
