using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    internal class Tokens
    {
        /// <summary>
        /// end is exclusive. With start = 2, end = 5 and nToken = 8, the shift is 2 and nToken
        /// becomes 6. Token[3] takes token[5].
        /// </summary>
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
        {
            token[start] = value;
            int shift = end - start - 1;
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; i++) token[i] = token[i + shift];
        }
        public static int CheckToken(string token)
        {
            if (token[0] == '$') return 1;
            else if (token[0] == '&') return 2;
            return 0;
        }
        private static bool CheckCharNumberBelow(string st)
        {
            if (st.Length != 1) return false;
            else if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == "-") return true;
            else if (st == ".") return true;
            else if (st == "E") return true;
            return  false;
        }
        private static bool CheckCharNumber(string st)
        {
            if (st.Length != 1) return false;
            else if (string.CompareOrdinal(st, "0") >= 0 && string.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == ".") return true;
            
            return false;
        }
       
        private static string ConvertToNumber(string[] input, int nInput, ref int i)
        {
            string output = input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i])) output += input[i++];
            return output;
        }
        /// <summary>
        /// A leading "E" with no mantissa is read as 1, so "E3" becomes "1E3", which is 1000.
        /// </summary>
        private static string ConvertToNumberExp(string[] input, int nInput, ref int i)
        {
            string output = "1" + input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i])) output += input[i++];
            return output;
        }
        public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            while (i < nInput)
            {
                // A number can start only with a digit or '.'. A lone '-' here stays an operator
                // token.
                if (CheckCharNumber(input[i])) output[nOutput++] = "$" + EvalOperand(ConvertToNumber(input, nInput, ref i));
                else if (input[i] == "E") output[nOutput++] = "$" + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                else output[nOutput++] = input[i++];
            }
        }
        /// <summary>
        /// The result starts with "$" and keeps the mantissa at its first 11 characters. 1234.5
        /// gives "$1.234500000E+003". A negative value keeps one digit fewer.
        /// </summary>
        public static string EvalOperand(string operand)
        {
            //input string is always in form of form 841.2E-1, 34, 3E-10, 8410E22
            string output = "$";
            double value;
            try
            {
               value = Convert.ToDouble(operand);
            }
            catch
            {
                // Any unparsable operand is reported as MathError, not as a format error.
                throw new MathError();
            }
            string prao = value.ToString("E15");

            string[] tempOutput = prao.Split('E');
            tempOutput[0] = tempOutput[0].Remove(11);

            output = output + tempOutput[0] + "E" + tempOutput[1];

            return output;
        }
    }
}
