namespace MIVIREX.CoreUnknown3.InternalProcess
{
    class EvalOpenBrace
    {
        /// <summary>
        /// Copies tokens after the "(" at start up to its matching ")". Pol(, Rec(, d/dx( and S(
        /// open their own level closed by ")"; end is set one past the closing brace, or to nInput
        /// if none is found.
        /// </summary>
        static void CopyOpenBrace(string[] input, int nInput, int start, 
                                                    ref int end, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = start + 1;
            int bang = 0;
            for (; i < nInput; ++i)
            {
                if (input[i] == ")" && bang == 0)
                    break;

                if (input[i] == "[Pol(]")
                    ++bang;
                else if (input[i] == "[Rec(]")
                    ++bang;
                else if (input[i] == "[d/dx(]")
                    ++bang;
                else if (input[i] == "[S(]")
                    ++bang;

                if (input[i] == ")")
                    if (bang > 0)
                        --bang;

                output[nOutput++] = input[i];
            }
            if (i < nInput)
                end = i + 1;
            else
                end = i;
        }

        static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            string[] input = new string[79];
            int nInput = 0;
            int end = 0;
            int start = i;

            CopyOpenBrace(token, nToken, start, ref end, ref input, ref nInput);

            bool isDegree = false;
            Fraction result = InternalProcess.Eval.EvalSimpleString(input, nInput, ref isDegree);

            string rs = "&" + result.ToString();
            if (isDegree)
                rs += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, rs);
        }

        /// <summary>
        /// Scans right to left so the innermost bracket is reduced first and each "(" found already
        /// has plain values inside. The result token is prefixed "&amp;" and keeps a trailing "`"
        /// when the inner value was in degrees.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            for (; i >= 0; --i)
            {
                if (token[i] == "(")
                {
                    EvalOpenBraceString(ref token, ref nToken, ref i);
                }
            }
        }
    }
}
