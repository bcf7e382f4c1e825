using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIVIREX.Exceptions;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    /// <summary>
    /// Token arrays are edited in place with a separate live count; entries past nToken are stale
    /// and are never read.
    /// </summary>
    class Tokens
    {
        /// <summary>
        /// Collapses token[start..end-1] into one token holding value. For start 2 and end 5 the
        /// three tokens shrink to one and nToken drops by 2. The array length never changes.
        /// </summary>
        public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
        {
            token[start] = value;
            int distance = end - start - 1;
            // The new count is set before the shift so the loop stops at the last kept token. Each
            // kept slot reads from distance places further on.
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; i++)
                token[i] = token[i + distance];
        }

        /// <summary>
        /// Returns 1 for a '$' token, 2 for a '&amp;' token and 0 for anything else. An empty token
        /// throws, because token[0] is read without a length check.
        /// </summary>
        public static int CheckToken(string token)
        {
            if (token[0] == '$') return 1;
            else if (token[0] == '&') return 2;
            return 0;
        }

        /// <summary>
        /// Accepts the characters that may continue a number once it has begun: digits, '.', '-'
        /// and 'E'. This lets an exponent such as 2E-3 stay in one token.
        /// </summary>
        static bool CheckCharNumberBelow(string st)
        {
            if (st.Length != 1) return false;
            if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            if (st == "-") return true;
            if (st == ".") return true;
            if (st == "E") return true;
            return false;
        }

        /// <summary>
        /// Accepts only the characters that may begin a number. '-' and 'E' are left out so that a
        /// leading minus stays an operator.
        /// </summary>
        static bool CheckCharNumber(string st)
        {
            if (st.Length != 1) return false;
            if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            if (st == ".") return true;
            return false;
        }

        /// <summary>
        /// Advances i past every character it takes, so the caller's loop goes on at the first
        /// character that is not part of the number.
        /// </summary>
        static string ConvertToNumber(string[] input, int nInput, ref int i)
        {
            string output = input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                output += input[i++];
            }
            return output;
        }

        static string ConvertToNumberExp(string[] input, int nInput, ref int i)
        {
            string output = "1";//xem E như là để tách trường hợp 1 E
            output += input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                output += input[i++];
            }
            return output;
        }

        /// <summary>
        /// Splits keyed characters into tokens. Each number run becomes one token starting with
        /// '$', and any other input is copied as is. The output array must have room for at least
        /// nInput entries.
        /// </summary>
        public static void ConvertToToken(string[] input, int nInput, ref string[] output,ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; )
            {
                if (CheckCharNumber(input[i]))
                {
                    output[nOutput++] = '$' + EvalOperand(ConvertToNumber(input, nInput, ref i));
                }
                else if (input[i] == "E")
                {
                    output[nOutput++] = '$' + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                    
                }
                else
                    output[nOutput++] = input[i++];
            }
        }

        /// <summary>
        /// Normalises an operand to "$" plus an eleven-character mantissa plus "E" plus the
        /// exponent. The caller adds another '$', so numeric tokens start with "$$".
        /// </summary>
        public static string EvalOperand(string operand)
        {
            string output = "$";
            double t;
            try
            {
                t = Convert.ToDouble(operand);
            }
            catch
            {
                throw new MathError();
            }
            string st = t.ToString("E15");


            string[] dr = st.Split('E');


            // In "E15" format the mantissa looks like "d.ddd…" and is longer than 11 characters.
            // Cutting it to 11 keeps the sign, the first digit, the point and 8 or 9 decimals. For
            // 1.5 this gives "1.500000000".
            dr[0] = dr[0].Remove(11);                    

            output += dr[0] + "E" + dr[1];

            return output;
        }
    }
}
