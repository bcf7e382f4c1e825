using MIVIREX.Exceptions;
using MIVIREX.Memory;

namespace MIVIREX.CoreBase.InternalProcess {
    internal class Tokens {
        /// <summary>
        /// Replaces token[start..end-1] with one value and closes the gap. Example: start 2, end 5,
        /// nToken 8 gives shift 2, nToken 6, and token[3] takes token[5].
        /// </summary>
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value) {
            // Insert the new value at the start 
            token[start] = value;
            // Shift the tokens from end to start
            int shift = (end - start) - 1;
            // Remove the old tokens
            nToken = nToken + start - end + 1;
            // Shift the tokens from end to start
            for (int i = start + 1; i < nToken; i++) token[i] = token[i + shift];
        }

        /// <summary>
        /// '$' marks an evaluated number token and '&amp;' a second marked kind; anything else
        /// returns 0. An empty token throws on token[0].
        /// </summary>
        public static int CheckToken(string token) {
            if (token[0] == '$') return 1;
            if (token[0] == '&') return 2;
            return 0;
        }

        /// <summary>
        /// Unlike CheckCharNumber, this also accepts "-" and "E" so that a digit run can continue
        /// through an exponent and its sign.
        /// </summary>
        private static bool CheckCharNumberBelow(string st) {
            if (st.Length != 1) return false;
            if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            if (string.CompareOrdinal(st, "A") >= 0 && string.CompareOrdinal(st, "F") <= 0) return true;
            if (st == "-") return true;
            if (st == ".") return true;
            if (st == "E") return true;
            return false;
        }

        /// <summary>
        /// Only these characters can start a number; "-" and "E" are excluded so they keep their
        /// operator and exponent meaning.
        /// </summary>
        private static bool CheckCharNumber(string st) {
            if (st.Length != 1) return false;
            if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            if (string.CompareOrdinal(st, "A") >= 0 && string.CompareOrdinal(st, "F") <= 0) return true;
            if (st == ".") return true;
            return false;
        }

        /// <summary>
        /// Consumes the first token unconditionally, then appends following number characters,
        /// leaving i on the first token that is not part of the number.
        /// </summary>
        private static string ConvertToNumber(string[] input, int nInput, ref int i) {
            string number = input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i])) number += input[i++];
            return number;
        }

        /// <summary>
        /// A leading "E" with no mantissa is read as "1E...", so "E","3" becomes "1E3".
        /// </summary>
        private static string ConvertToNumberExp(string[] input, int nInput, ref int i) {
            string number = "1" + input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i])) number += input[i++];
            return number;
        }

        /// <summary>
        /// The output array must be at least nInput long; tokens are only copied, merged or
        /// dropped, so nOutput never exceeds nInput.
        /// </summary>
        public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput) {
            nOutput = 0;
            int i = 0;
            while (i < nInput) {
                string previousStr;
                if (CheckCharNumber(input[i])) {
                    previousStr = "";
                    if (i > 0) previousStr = input[i - 1];
                    // The token just before the number, when it is a base marker such as "[hex]",
                    // picks the base used to read it.
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumber(input, nInput, ref i), previousStr);
                } else if (input[i] == "E") {
                    // This call passes nOutput, not nInput, as the limit for the number scan.
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumberExp(input, nOutput, ref i), "");
                } else if (input[i] == "[hex]" || input[i] == "[dec]" || input[i] == "[bin]" || input[i] == "[oct]") {
                    // Base markers are dropped here because they were already read as the previous
                    // token of the following number.
                    i++;
                } else {
                    output[nOutput++] = input[i++];
                }
            }
        }

        /// <summary>
        /// Any conversion string other than the four base markers falls back to the current global
        /// base.
        /// </summary>
        public static string EvalOperand(string operand, string conversion) {
            BaseType convType;
            if (conversion == "[dec]") convType = BaseType.Dec;
            else if (conversion == "[hex]") convType = BaseType.Hex;
            else if (conversion == "[bin]") convType = BaseType.Bin;
            else if (conversion == "[oct]") convType = BaseType.Oct;
            else convType = Base.baseType;

            BaseNumber m;
            try {
                // Any failure while building the number is reported to the user as a syntax error.
                m = new BaseNumber("$$" + operand, convType);
            } catch { throw new SyntaxError(); }
            string temp = m.ToString();
            return temp;
        }
    }
}
