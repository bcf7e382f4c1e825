/*
 * Turns a sequence of single-key strings into tokens and edits token arrays in place.
 * ConvertToToken gathers each run of number keys into one operand, normalises it through
 * EvalOperand and prefixes it with '$', while every other key passes through as its own token.
 * RemoveAndReplace collapses a token range into one token, and CheckToken classifies a token by
 * its first character.
 */
using System;
using System.Collections.Generic;

namespace MIVIREX.CoreSD.InternalProcess
{
    class Tokens
    {
        /// <summary>
        /// token[start] takes value and later tokens shift down over the removed slots: with nToken
        /// 7, start 2 and end 5, step is 2, nToken becomes 5, and slots 3 and 4 take tokens 5 and
        /// 6.
        /// </summary>
        public static void RemoveAndReplace(ref String[] token, ref int nToken, int start, int end, String value)
        {
            token[start] = value;
            int step = end - start - 1;
            nToken = nToken + start - end + 1;
            for (int i = start + 1; i < nToken; i++)
                token[i] = token[i + step];
        }


        public static int CheckToken(String token)
        {
            if (token[0] == '$') return 1; // operand
            else if (token[0] == '&') return 2; // constant
            else return 0; // operator
        }

        /// <summary>
        /// Continuation keys include '-' and 'E' so "1E-5" stays one number, but only a digit, a
        /// point or "E" can start one.
        /// </summary>
        static bool CheckCharNumberBelow(String st)
        {
            if (st.Length != 1) return false;
            if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            if (st == "-") return true;
            if (st == ".") return true;
            if (st == "E") return true;
            return false;
        }
        static bool CheckCharNumber(String st)
        {
            if (st.Length != 1) return false;
            if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
            if (st == ".") return true;
            return false;
        }
        static String ConvertToNumber(String[] input, int nInput, ref int i)
        {
            String st = input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                st += input[i++];
            }
            return st;
        }
        static String ConvertToNumberExp(String[] input, int nInput, ref int i)
        {
            // A number that starts with "E" gets a leading 1, so "E" followed by "5" becomes
            // "1E5".
            String st = "1" + input[i++];
            while (i < nInput && CheckCharNumberBelow(input[i]))
            {
                st += input[i++];
            }
            return st;
        }
        public static void ConvertToToken(String[] input, int nInput, ref String[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; )
            {
                if (CheckCharNumber(input[i]))
                    output[nOutput++] = '$' + EvalOperand(ConvertToNumber(input, nInput, ref i));
                else if (input[i] == "E")
                    output[nOutput++] = '$' + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
                else
                    output[nOutput++] = input[i++];
            }
        }

        public static String EvalOperand(String operand)
        {
            String st = '$'.ToString();
            double dObj;

            try { dObj = Convert.ToDouble(operand); }
            catch { throw new Exceptions.MathError(); }

            // Normalises to scientific form and keeps 11 mantissa characters: 12.5 formats as
            // "1.250000000000000E+001", the mantissa is cut to "1.250000000", and the result is
            // "$1.250000000E+001".
            String rSt = dObj.ToString("E15");

            String[] splitterResult = rSt.Split('E');
            splitterResult[0] = splitterResult[0].Remove(11);
            st += splitterResult[0] + 'E' + splitterResult[1];
            return st;
        }
    }
}
