/*
 * Evaluates plain parenthesised groups in a token array and replaces each group with one token:
 * "&" followed by the Vector's text. Eval scans from the last "(" backwards, so an inner group is
 * collapsed before the group around it is copied.
 */
namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalOpenBrace
    {

        /// <summary>
        /// Copies the tokens after start up to the ")" that closes the group. Tokens such as
        /// "[Pol(]" open a level, and the next ")" closes it and is copied. end lands just past the
        /// closing ")", or at nInput if none is found.
        /// </summary>
        private static void CopyOpenBrace(string[] input, int nInput, int start, ref int end,
            ref string[] output, ref int nOutput)
        {
            nOutput = 0;

            int i = start + 1;
            int open = 0;
            while (i < nInput && (input[i] != ")"
                || open != 0))
            {

                #region { increase open }
                if (input[i] == "[Pol(]")
                    open++;
                else
                    if (input[i] == "[Rec(]")
                        open++;
                    else
                        if (input[i] == "[d/dx(]")
                            open++;
                        else
                            if (input[i] == "[S(]")
                                open++;
                #endregion
                if (input[i] == ")" && open > 0)
                {
                    open--;

                }
                output[nOutput++] = input[i];
                i++;
            }
            if (i < nInput)
                end = i + 1;
            else
                end = i;
        }
        private static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            // This buffer holds at most 79 inner tokens.
            string[] input = new string[79];
            int nInput = 0;
            int j = i;
            int end = 0;
            CopyOpenBrace(token, nToken, j, ref end, ref input, ref nInput);
            Vector result = MIVIREX.CoreVCT.InternalProcess.Eval.EvalSimpleString(input, nInput);
            string str = "&" + result.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, j, end, str);

        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            for (int i = nToken - 1; i >= 0; i--)
            {
                if (token[i] == "(")
                {
                    EvalOpenBraceString(ref token, ref nToken, ref i);
                }
            }
        }

    }
}
