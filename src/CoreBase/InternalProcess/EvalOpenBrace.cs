using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalOpenBrace
    {
        /// <summary>
        /// Copies up to the ")" that matches this bracket; the function tokens listed open their
        /// own level, so their ")" is skipped.
        /// </summary>
        private static void CopyOpenBrace(string[] input, int nInput, int start, ref int end, ref string[] output,
            ref int nOutput)
        {
            nOutput = 0;
            int i = start + 1;
            int nNested = 0;
            // Every ")" is copied, including those closing nested function calls.
            while ((i < nInput) && ((input[i] != ")")||(nNested != 0)))
            {
                if (input[i] == "[Pol(]") nNested++;
                if (input[i] == "[Rec(]") nNested++;
                if (input[i] == "[d/dx(]") nNested++;
                if (input[i] == "[S(]") nNested++;
                if ((input[i] == ")") && (nNested > 0))
                {
                    nNested--;
                }
                output[nOutput++] = input[i];
                i++;
            }
            // With no matching ")" the bracket runs to the end of the input.
            if (i < nInput) end = i + 1; else end = i;
        }

        private static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            string[] ch1 = new string[79]; int CH1 = 0;
            int end = 0;
            int start = i;
            CopyOpenBrace(token, nToken, start, ref end, ref ch1, ref CH1);
            bool getDegress = false;
            BaseNumber v = CoreBase.InternalProcess.Eval.EvalSimpleString(ch1, CH1, ref getDegress);
            string value = "&" + v.ToString();
            // The degree mark is carried over onto the bracket's value.
            if (getDegress) value += "`";
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, value);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            // Right to left, so the innermost "(" is reduced before any bracket that contains it.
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
