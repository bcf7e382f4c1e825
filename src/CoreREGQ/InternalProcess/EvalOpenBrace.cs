namespace MIVIREX.CoreREGQ.InternalProcess
{
    /// <summary>
    /// Replaces each bracketed group with one "&amp;" value token, working from the rightmost "("
    /// so inner groups are done first.
    /// </summary>
    class EvalOpenBrace
    {
        static void CopyOpenBrace(string[] input, int nInput, int start, ref int end, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = start + 1;
            while (i < nInput && input[i] != ")")
            {
                output[nOutput++] = input[i];
                i++;
            }

            // An unmatched "(" takes everything to the end of the list, so a missing ")" is
            // tolerated.
            if (i < nInput) end = i + 1;
            else end = i;
        }

        static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            // The inner buffer has 79 entries, so the group must fit within that.
            string[] innerToken = new string[79];
            int nInnerToken = 0;
            int start = i;
            int end = 0;

            CopyOpenBrace(token, nToken, start, ref end, ref innerToken, ref nInnerToken);

            bool isDegree = false;
            Fraction result = MIVIREX.CoreREGQ.InternalProcess.Eval.EvalSimpleString(innerToken, nInnerToken, ref isDegree);
            string token2 = "&" + result.ToString();
            if (isDegree) token2 += "`";

            Tokens.RemoveAndReplace(
                ref token, ref nToken,
                start, end,
                token2
                );
        }

        public static void Eval(
            ref string[] token,
            ref int nToken
            )
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                // The index is not changed after a replacement; the "&" token now at i is not "(",
                // so the scan moves on. Groups to its right were already reduced.
                if (token[i] == "(")
                {
                    EvalOpenBraceString(ref token, ref nToken, ref i);
                }
                else
                {
                    i--;
                }
            }
        }
    }
}
