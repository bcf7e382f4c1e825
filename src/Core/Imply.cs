using System;
using MIVIREX.CoreBase;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;
using System.Windows.Forms;

namespace MIVIREX.Core
{
    public static partial class Imply
    {
        /// <summary>
        /// The first character is taken unconditionally, so a leading '-' becomes part of the
        /// number. Only the first character of each input entry is used. Numbers longer than 79
        /// characters overflow the buffer.
        /// </summary>
        public static string convertToNumber(string[] input, int total, ref int i)
        {
            char[] output = new char[79];
            int k = 0;




            output[k++] = input[i++][0];
            while (i < total && ((input[i][0] >= '0' && input[i][0] <= '9') || input[i][0] == '.'))
                output[k++] = input[i++][0];


            output[k] = (char)0;

            return new string(output, 0, k);
        }
        /// <summary>
        /// Each run of single-character digit entries becomes one token. Every other entry is
        /// copied as is.
        /// </summary>
        public static void convertToToken(string[] input, int total, ref string[] token, ref int nToken)
        {
            int i = 0;
            nToken = 0;
            while (i < total)
            {
                if (input[i][0] == '-' || (input[i][0] >= '0' && input[i][0] <= '9')) token[nToken++] = convertToNumber(input, total, ref i);
                else token[nToken++] = input[i++];
            }
        }
        public static string classifyToken(string token)
        {
            if (token[0] == '-') return "operand";
            else if (token[0] >= '0' && token[0] <= '9') return "operand";
            else
            {
                // Single-letter variables in braces, such as "(A)", "(X)" or "(M)", count as
                // operands, not as open braces.
                if (token.Length > 1) if ((token[0] == '(') && ((token[1] >= 'A' && token[1] <= 'F') || token[1] == 'X' || token[1] == 'Y' || token[1] == 'M' || token[1] == 'e') && (token[2] == ')')) return "operand";

                if (token == "(pi)") return "operand";
                else if (token == "(Ans)") return "operand";
                else if (token[0] == '(') return "openBrace";
                else if (token[0] == ')') return "closeBrace";
                else if (token.Contains("@")) return "operand";
                else if (token.Contains("?")) return "operator";
                else return "operator";

            }
        }
        public static int isFunction1Operand(string token)
        {
            if (token == "[sin]") return 1;
            else if (token == "[arcsin]") return 1;
            else if (token == "[cos]") return 1;
            else if (token == "[arccos]") return 1;
            else if (token == "[tan]") return 1;
            else if (token == "[arctan]") return 1;
            else if (token == "[sqrt]") return 1;
            else if (token == "[cuberoot]") return 1;
            else if (token == "[lg]") return 1;
            else if (token == "[ln]") return 1;
            else if (token == "[10^]") return 1;
            else if (token == "[Exp]") return 1;
            else if (token == "[e^]") return 1;
            else return 0;
        }
        public static int isOperatorInversion(string token)
        {
            if (token == "[x²]") return 1;
            else if (token == "[x³]") return 1;
            else if (token == "[!]") return 1;
            else if (token == "[^-1]") return 1;
            else return 0;
        }
        /// <summary>
        /// Each "@" packed operand is expanded into its own tokens and wrapped in braces, so it
        /// stays one operand in the output.
        /// </summary>
        public static void decompress(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;

            string[] tempToken;
            for (int i = 0; i < nInput; i++)
            {
                if (input[i].Contains("@"))
                {
                    tempToken = new string[79];
                    int nTemp = 0;
                    output[nOutput++] = "(";
                    parseStringOperand(input[i], ref tempToken, ref nTemp);
                    for (int j = 0; j < nTemp; j++)
                    {
                        output[nOutput++] = tempToken[j];
                    }
                    output[nOutput++] = ")";
                }
                else output[nOutput++] = input[i];
            }
        }
        /// <summary>
        /// Wraps operand [Exp] operand in braces so the exponent stays bound to its mantissa when
        /// [x] is inserted later.
        /// </summary>
        public static void fix3(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            // The loop stops two short of the end. The tail copies whatever part of the last
            // two tokens a grouping did not consume.
            for (; i < nInput - 2; i++)
            {
                if (Imply.classifyToken(input[i]) == "operand" && input[i + 1] == "[Exp]" && Imply.classifyToken(input[i + 2]) == "operand")
                {
                    output[nOutput++] = "(";
                    output[nOutput++] = input[i++];
                    output[nOutput++] = input[i++];
                    output[nOutput++] = input[i];
                    output[nOutput++] = ")";
                }
                else output[nOutput++] = input[i];
            }

            if (i < nInput - 2) output[nOutput++] = input[nInput - 3];
            if (i < nInput - 1) output[nOutput++] = input[nInput - 2];
            if (i < nInput) output[nOutput++] = input[nInput - 1];
        }
        /// <summary>
        /// Inserts implied multiplication. "2" "(" gives 2 [x] (; ")" "3" gives ) [x] 3; "2" "(pi)"
        /// gives 2 [x] (pi).
        /// </summary>
        public static void fix2(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            for (; i < nInput - 1; i++)
                if (((Imply.classifyToken(input[i]) == "operand") &&
                     (Imply.classifyToken(input[i + 1]) == "operand"))
                    || ((Imply.classifyToken(input[i]) == "operand") &&
                     (Imply.classifyToken(input[i + 1]) == "openBrace"))
                    ||
                    ((Imply.classifyToken(input[i]) == "closeBrace") &&
                     (Imply.classifyToken(input[i + 1]) == "operand"))
                   )
                {
                    output[nOutput++] = (input[i]);
                    output[nOutput++] = "[x]";
                }
                else
                {
                     output[nOutput++] = input[i];
                }
            // The last token has no successor to test, so it is copied as is.
            output[nOutput++] = input[nInput - 1];

        }
        /// <summary>
        /// Before a one-argument function, inserts [x] after an operand, a close brace or a postfix
        /// such as [x²]. For example "2" "[sin]" becomes 2 [x] [sin].
        /// </summary>
        public static void fix1(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            for (; i < nInput - 1; i++)
                if (Imply.isFunction1Operand(input[i + 1]) != 0)
                {
                    if ((Imply.isOperatorInversion(input[i]) != 0) ||
                        (Imply.classifyToken(input[i]) == "closeBrace") ||
                        (Imply.classifyToken(input[i]) == "operand"))
                    {
                        output[nOutput++] =  (input[i]);
                        output[nOutput++] = "[x]";
                    }
                    else
                    {
                        output[nOutput++] = input[i];
                    }
                }
                else
                {
                     output[nOutput++] = input[i];
                }
            output[nOutput++] = input[nInput - 1];
        }
        /// <summary>
        /// Splits an "@" packed operand into its tokens: "2@[+]@3" gives 2 [+] 3.
        /// </summary>
        public static void parseStringOperand(string operand, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            string[] parts = operand.Split('@');
            for (int i = 0; i < parts.Length; i++)
                if (parts[i] != "") output[nOutput++] = parts[i];
        }
        /// <summary>
        /// A "-" sign that convertToToken could not join to a number (before a register, a brace or
        /// a function) becomes the one-operand operator "[x]?-1" (times -1), which
        /// InversionChar.decompress2 unpacks to -1 [x] once the list is postfix. After an operand, a
        /// close brace or a postfix operator the sign gets an [x] in front, as "3" "-5" gets from fix2.
        /// </summary>
        public static void compress(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; i++)
            {
                if (input[i] == "-" && i < nInput - 1)
                {
                    if (nOutput > 0 && (classifyToken(output[nOutput - 1]) == "operand" ||
                        classifyToken(output[nOutput - 1]) == "closeBrace" ||
                        isOperatorInversion(output[nOutput - 1]) != 0))
                        output[nOutput++] = "[x]";
                    output[nOutput++] = "[x]?-1";
                    // fix1 took the sign for an operand and put [x] between it and a function.
                    if (input[i + 1] == "[x]" && i < nInput - 2 && isFunction1Operand(input[i + 2]) != 0) i++;
                }
                else output[nOutput++] = input[i];
            }
        }

    }
}
