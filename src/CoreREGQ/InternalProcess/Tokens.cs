using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;
 
namespace MIVIREX.CoreREGQ.InternalProcess
{
    class Tokens
    {
        /// <summary>
        /// Puts value at start and shifts the tail left over the span start..end-1; e.g. 7 tokens
        /// with start 2 and end 5 leave 5.
        /// </summary>
        public static void RemoveAndReplace(ref String[] token, ref Int32 nToken, Int32 start, Int32 end, String value)
        {
            token[start] = value;
            Int32 spaceR = end - start - 1;
            nToken = nToken + start - end + 1;
            for (Int32 i = start + 1; i < nToken; i++)
                token[i] = token[i + spaceR];
        }
 
        /// <summary>
        /// 1 for a '$' token, 2 for '&amp;', 0 otherwise; an empty string throws.
        /// </summary>
        public static Int32 CheckToken(string token)
        {
            if (token[0] == '$') return 1;
            if (token[0] == '&') return 2;
            return 0;
        }
 
        /// <summary>
        /// Digits, '-', '.' and 'E' may continue a number, so exponents like 1E-5 stay in one
        /// token.
        /// </summary>
        private static bool CheckCharNumberBelow(String st)
        {
            if (st.Length != 1) return false;
            if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            if ((st == "-")) return true;
            if (st == ".") return true;
            if (st == "E") return true;
            return false;
        }
 
        private static bool CheckCharNumber(String st)
        {
            if (st.Length != 1) return false;
            if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            if (st == ".") return true;
            return false;
        }
 
        private static String ConvertToNumber(String[] input, Int32 nInput, ref Int32 i)
        {
            String temp = input[i++];
            while ((i < nInput) && (CheckCharNumberBelow(input[i])))
                temp += input[i++];
            return temp;
        }
 
        /// <summary>
        /// A bare E is read as 1E..., e.g. "E","3" becomes "1E3".
        /// </summary>
        private static String ConvertToNumberExp(String[] input, Int32 nInput, ref Int32 i)
        {
            String temp = "1" + input[i++];
            while ((i < nInput) && (CheckCharNumberBelow(input[i])))
                temp += input[i++];
            return temp;
        }
 
        /// <summary>
        /// Groups number characters into "$"-prefixed operands and copies other tokens as they are.
        /// </summary>
        public static void ConvertToToken(String[] input, Int32 nInput, ref String[] output, ref Int32 nOutput)
        {
            nOutput = 0;
            Int32 i = 0;
            while (i < nInput)
            {
                if (CheckCharNumber(input[i]))
                {
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumber(input, nInput, ref i));
                }
                else if (input[i] == "E")
                {
                    output[nOutput++] = "$" + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                }
                else
                {
                    output[nOutput++] = input[i++];
                }
            }
        }
 
        /// <summary>
        /// Normalises a number to scientific text with ten decimals, e.g. 12.5 gives
        /// "$1.2500000000E+001"; unparsable text throws a math error.
        /// </summary>
        public static String EvalOperand(string operand)
        {
            String result = "$";
            double temp;
            try
            {
                temp = Convert.ToDouble(operand);
            }
            catch
            {
                throw new MathError();
            }
            String give = temp.ToString("E15");
            String[] tempLie = give.Split('E');
            tempLie[0] = tempLie[0].Remove(11);
            result = result + tempLie[0] + "E" + tempLie[1];
            return result;
        }
    }
}
