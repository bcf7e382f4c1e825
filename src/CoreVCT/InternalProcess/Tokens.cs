/*
 * Turns a sequence of single-character input strings into tokens and provides helpers for working
 * on token arrays. ConvertToToken groups each run of number characters into one string, normalizes
 * it through EvalOperand and emits it, copying every other input unchanged. RemoveAndReplace
 * collapses a span of tokens into one in place, and CheckToken reads a token's kind from its first
 * character.
 */
using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class Tokens
    {
        /// <summary>
        /// Token kinds as CheckToken returns them: '$' is 1, '&amp;' is 2.
        /// </summary>
        public enum Type
        {
            CmplxNumber = 1,
            Vector = 2
        }

        /// <summary>
        /// Writes value at start, then shifts later tokens left over the erased ones; end is
        /// exclusive. Example: with 5 tokens, start 0 and end 3, nErase is 2, nToken becomes 3, and
        /// tokens 3 and 4 move to positions 1 and 2. Entries past the new nToken keep their old
        /// contents.
        /// </summary>
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
        {
            token[start] = value;
            int nErase = end - start - 1;
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; ++i)
                token[i] = token[i + nErase];
        }

        /// <summary>
        /// token must be non-empty, since index 0 is read directly.
        /// </summary>
        public static int CheckToken(string token)
        {
            if (token[0] == '$') return 1;
            else if (token[0] == '&') return 2;
            else return 0;
        }

        private static bool CheckCharNumberBelow(string st)
        {
            if (st.Length != 1) return false;
            else if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == "-") return true;
            else if (st == ".") return true;
            else if (st == "E") return true;
            else return false;
        }

        private static bool CheckCharNumber(string st)
        {
            if (st.Length != 1) return false;
            else if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == ".") return true;
            else return false;
        }

        private static string ConvertToNumber(string[] input, int nInput, ref int i)
        {
            string result = input[i++];
            // The run also takes '-', '.' and 'E', so "1", "E", "-", "5" becomes "1E-5".
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                result = result + input[i++];
            }
            return result;
        }

        /// <summary>
        /// A run that starts with "E" gets a leading "1", so "E", "3" becomes "1E3".
        /// </summary>
        private static string ConvertToNumberExp(string[] input, int nInput, ref int i)
        {
            string result = "1" + input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                result = result + input[i++];
            }
            return result;
        }

        public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; )
            {
                if (CheckCharNumber(input[i]))
                {
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumber(input, nInput, ref i));
                    //chuyen thanh $a.bEc
                }
                else if (input[i] == "E")
                {
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                    //chuyen thanh $a.bEc
                }
                else
                    output[nOutput++] = input[i++];
            }
        }

        public static string EvalOperand(string operand)
        {
            string result = "$";
            double temp;
            try
            {
                temp = Convert.ToDouble(operand);
            }
            catch
            {
                throw new MathError();
            }
            string tempStr = temp.ToString("E15");
            string[] parts = tempStr.Split('E');
            parts[0] = parts[0].Remove(11);
            result = result + parts[0] + "E" + parts[1];
            return result;
        }
    }
}
