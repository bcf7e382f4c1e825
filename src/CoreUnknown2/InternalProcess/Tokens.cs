using System;
using System.Collections.Generic;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    class Tokens
    {
        //Remove from [start] to [end] (not include [end]),
        //then replace token [start] = [value]
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
        {
            token[start] = value;
            int offset = end - start - 1;
            // Entries past the new nToken keep stale values and are never cleared.
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; i++)
                token[i] = token[i + offset];
        }

        public static int CheckToken(string token)
        {
            // An empty token throws here, since token[0] does not exist.
            if (token[0] == '$') return 1;
            else
                if (token[0] == '&')
                    return 2;
                else
                    return 0;
        }

        /// <summary>
        /// Digits, sign, point and E are all taken as part of a number after its first character.
        /// </summary>
        private static bool CheckCharNumberBelow(string st) //Check whether is a number
        {
            if (st.Length != 1) return false;
            else if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == "-") return true;
            else if (st == ".") return true;
            else if (st == "E") return true;
            else return false;
        }
        /// <summary>
        /// A number may start only with a digit or a point, never with a sign or E.
        /// </summary>
        private static bool CheckCharNumber(string st) //Check whether is a number
        {
            if (st.Length != 1) return false;
            else if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            else if (st == ".") return true;
            else return false;
        }
        private static string ConvertToNumber(string[] input, int nInput, ref int i) //Convert to number
        {
            string output = input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i])) output += input[i++];
            return output;
        }
        private static string ConvertToNumberExp(string[] input, int nInput, ref int i) //Convert to number
        {
            // A leading E is read as 1E, so "E3" becomes "1E3".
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
                if (CheckCharNumber(input[i]))
                    output[nOutput++] = '$' + EvalOperand(ConvertToNumber(input, nInput, ref i));
                else
                    if (input[i]=="E")
                        output[nOutput++] = '$' + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                    else
                        output[nOutput++] = input[i++];
            }
        }
        public static string EvalOperand(string operand) 
        {
            string output = "$";
            double d;
            try
            {
                // Input that cannot be parsed as a double becomes a MathError, whatever the
                // conversion threw.
                d = Convert.ToDouble(operand);
            }
            catch
            {
                throw new Exceptions.MathError();    
            }
            // E15 keeps 16 significant digits. Remove(11) cuts the mantissa to 11 characters, for
            // example "1.2345678901" from "1.234567890123457", truncating rather than rounding.
            string s = d.ToString("E15");
            string[] arr = s.Split('E');
            arr[0] = arr[0].Remove(11);
            output = output + arr[0] + "E" + arr[1];
            return output;
        }
    }
}
