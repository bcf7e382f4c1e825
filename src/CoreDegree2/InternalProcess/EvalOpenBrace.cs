using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    class EvalOpenBrace
    {
        /// <summary>
        /// Copies the tokens after the "(" at start up to the first ")". end points past that ")",
        /// or to nInput when no ")" follows, so an unclosed bracket runs to the end.
        /// </summary>
        private static void CopyOpenBrace(string[] input, int nInput, int start, ref int end, 
            ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = start + 1;
            while (i < nInput && input[i] != ")")
            {
                output[nOutput++] = input[i];
                i++;
            }
            if (i < nInput) end = i + 1;
            else end = i;
        }

        private static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            string[] new_token = new string[79];
            int nnew_token = 0;
            int j = 0;
            int start = i;
            CopyOpenBrace(token, nToken, start, ref j, ref new_token, ref nnew_token);
            bool checkDegree = false;
            Fraction result = CoreDegree2.InternalProcess.Eval.EvalSimpleString(new_token, nnew_token, ref checkDegree);
            // The "&" prefix marks a bracket result, and a trailing backtick keeps the degree
            // mark.
            string buf = "&" + result.ToString();
            if (checkDegree) buf += "`";
            Tokens.RemoveAndReplace(ref token, ref nToken, start, j, buf);
        }

        /// <summary>
        /// Scans right to left, so the innermost bracket is reduced first. i is not moved after a
        /// replacement, so the new token at i is checked again before the scan goes on.
        /// </summary>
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
