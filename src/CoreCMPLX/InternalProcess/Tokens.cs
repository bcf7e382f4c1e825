using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    class Tokens
    {
        /// <summary>
        /// Kinds that CheckToken reports: '$' for a complex number token, '&amp;' for a stored
        /// value or bracket result.
        /// </summary>
        public enum Type
        {
            CmplxNumber = 1,
            Fraction = 2
        }

        /// <summary>
        /// Replaces token[start..end-1] with value and shifts the rest left. Example: start 2, end
        /// 5, nToken 8 gives nToken 6, and token[3] = token[5].
        /// </summary>
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
        {
            token[start] = value;
            int len = end - start - 1;
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; i++) token[i] = token[i + len];
        }

        /// <summary>
        /// Returns 1 for a "$" number token, 2 for an "&amp;" bracket result, and 0 otherwise. The
        /// token must not be empty.
        /// </summary>
        public static int CheckToken(string token) 
        {
            if (token[0] == '$') return 1;
            else if (token[0] == '&') return 2;
            return 0;
        }

        /// <summary>
        /// "-" and "E" are accepted here so that an exponent and its sign stay in the same number.
        /// </summary>
        private static bool CheckCharNumberBelow(string st) 
        {
            if (st.Length != 1) return false;
            else if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == "-") return true;
            else if (st == ".") return true;
            else if (st == "E") return true;
            return false;
        }

        /// <summary>
        /// A number may start only with a digit or ".". A leading "-" stays a separate token.
        /// </summary>
        private static bool CheckCharNumber(string st) 
        {
            if (st.Length != 1) return false;
            else if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == ".") return true;
            return false;
        }

        private static string ConvertToNumber(string[] input, int nInput, ref int i)
        {
            string symbol = input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                symbol = symbol + input[i++];
            }
            return symbol;
        }

        /// <summary>
        /// A number that starts with E gets a mantissa of 1. Example: "E3" becomes "1E3".
        /// </summary>
        private static string ConvertToNumberExp(string[] input, int nInput, ref int i)
        {
            string symbol = "1" + input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                symbol = symbol + input[i++];
            }
            return symbol;
        }

        public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            while (i < nInput) 
            {
                if (CheckCharNumber(input[i]))
                {
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumber(input, nInput, ref i));
                }
                else if (input[i] == "E") 
                {
                    output[nOutput++] = "$" +
                        EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                }
                else
                {
                    output[nOutput++] = input[i++];
                }
            }
        }

        /// <summary>
        /// A string that does not parse becomes a MathError. The value is shown in E15 form and the
        /// mantissa is cut to 11 characters, followed by a zero imaginary part. Example: 1234.5
        /// gives "$1.234500000E+003$0".
        /// </summary>
        public static string EvalOperand(string operand)
        {
            string buf = "$";
            double num;
            try
            {
                num = Convert.ToDouble(operand);
            }
            catch
            {
                throw new MathError();
            }
            string buf2 = num.ToString("E15");
            string[] arr = buf2.Split('E');
            arr[0] = arr[0].Remove(11);
            buf += arr[0] + "E" + arr[1] + "$0";
            return buf;
        }
    }
}
