/*
 * Groups single-character input entries into tokens. A run starting with a digit, '.' or 'E' and
 * continuing with digits, '.', '-' or 'E' becomes one number token; every other entry is copied as
 * is. Number tokens get their text from EvalOperand, which rewrites the value as scientific text
 * with 10 significant digits. RemoveAndReplace collapses a span of tokens for evaluators, and
 * CheckToken reads a token's kind from its first character.
 */
using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreMAT.InternalProcess
{
    class Tokens
    {
        /// <summary>
        /// Token kinds as CheckToken returns them: '$' is 1, '&amp;' is 2.
        /// </summary>
        public enum Type
        {
            CmplxNumber = 1,
            Matrix = 2
        }

        /// <summary>
        /// Writes value at start and shifts the tail left, so the span from start to end - 1
        /// becomes one token. With five tokens, start 1 and end 4, tokens 1 to 3 become value and
        /// nToken drops to 3.
        /// </summary>
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
        {
            token[start] = value;
            int n = end - start - 1;
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; ++i) token[i] = token[i + n];
        }

        /// <summary>
        /// Any other first character gives 0, which EvalFraction treats as a missing operand.
        /// </summary>
        public static int CheckToken(string token)
        {
            if (token[0] == '$') return 1;
            if (token[0] == '&') return 2;
            return 0;
        }
        /// <summary>
        /// Continuation characters, so the entries "1", "E", "-", "5" read as one number, 1E-5.
        /// </summary>
        private static bool CheckCharNumberBelow(string st)
        {
            if (st.Length != 1) return false;
            if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            if (st == "-") return true;
            if (st == ".") return true;
            if (st == "E") return true;
            return false;
        }
        /// <summary>
        /// Start characters for the plain path; a leading 'E' is handled by ConvertToNumberExp.
        /// </summary>
        private static bool CheckCharNumber(string st)
        {
            if (st.Length != 1) return false;
            if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            if (st == ".") return true;
            return false;
        }

        private static string ConvertToNumber(string[] input, int nInput, ref int i)
        {
            string result = input[i++];
            while ((i < nInput) && (CheckCharNumberBelow(input[i]))) result += input[i++];
            return result;
        }
        private static string ConvertToNumberExp(string[] input, int nInput, ref int i)
        {
            // Prefixes "1" so a number opening with 'E', such as E3, parses as 1E3.
            string result = "1" + input[i++];
            while ((i < nInput) && (CheckCharNumberBelow(input[i]))) result += input[i++];
            return result;
        }
        public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;

            for (int i = 0; i < nInput; )
            {
                if (CheckCharNumber(input[i]))
                    output[nOutput++] = "$$1$1" + EvalOperand(ConvertToNumber(input, nInput, ref i));
                else if (input[i] == "E")
                    output[nOutput++] = "$$1$1" + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                else
                    output[nOutput++] = input[i++];
            }
        }

        public static string EvalOperand(string operand)
        {
            string result = "$";
            double value;
            try
            {
                value = Convert.ToDouble(operand);
            }
            catch
            {
                throw new MathError();
            }
            string[] ans = value.ToString("E15").Split('E');
            ans[0] = ans[0].Remove(11);
            result += ans[0] + "E" + ans[1];
            return result;
        }
    }
}
