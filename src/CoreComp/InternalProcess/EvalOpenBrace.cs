using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;

namespace MIVIREX.CoreComp.InternalProcess
{
    class EvalOpenBrace
    {
        /// <summary>
        /// Copies tokens after the ( at start up to its matching ). Each Pol(, Rec(, d/dx( and S(
        /// opener takes one extra ) that is copied rather than treated as the end.
        /// </summary>
        private static void CopyOpenBrace(string[] input, int nInput, int start, ref int end,
                ref string[] output, ref int nOutput) //end sau khi ngoặc đóng
        {
            nOutput = 0;

            int i = start + 1;
            int extra = 0;
            while ((i < nInput) && ((input[i] != ")") || (extra != 0)))
            {
                if (input[i] == "[Pol(]") extra++;
                else if (input[i] == "[Rec(]") extra++;
                else if (input[i] == "[d/dx(]") extra++;
                else if (input[i] == "[S(]") extra++;

                if ((input[i] == ")") && (extra > 0))
                {
                    extra--;
                }

                output[nOutput++] = input[i];
                i++;

            }

            // end points past the ) when one was found, or to nInput when the bracket is left
            // unclosed.
            if (i < nInput) end = i + 1;
            else end = i;

        }
        
        
        private static void EvalOpenBraceString(ref string[] token, ref int nToken, ref int i)
        {
            string[] temp = new string[79];
            int nTemp = 0;
            int stop = 0;
            int start = i;

            CopyOpenBrace(token, nToken, start, ref stop, ref temp, ref nTemp);
            bool hasDegree = false;
            Fraction result = MIVIREX.CoreComp.InternalProcess.Eval.EvalSimpleString(temp, nTemp, ref hasDegree);

            string st = "&" + result.ToString();
            if (hasDegree) st += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, start, stop, st);

        }

        /// <summary>
        /// Scans from the right so the innermost ( is evaluated first; the result replaces the
        /// bracket and i is not decremented, so the new token at i is checked again.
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
