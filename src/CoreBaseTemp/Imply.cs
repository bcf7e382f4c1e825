/*
 * Turns single-key input strings into calculator tokens and rewrites token arrays for later
 * parsing. convertToToken joins runs of single hex digits into one number through convertToNumber.
 * classifyToken sorts tokens into operand, operator and brace kinds. decompress, fix1 and fix2
 * expand packed "@" operands into parentheses or insert "[x]" where a multiplication is implied,
 * each filling a caller-supplied array and count through ref parameters.
 */
using System;

namespace MIVIREX.CoreBaseTemp
{
    public static partial class Imply
    {
        /// <summary>
        /// True only for a one-character string holding 0-9 or an upper-case A-F, so "12" is not a
        /// digit here.
        /// </summary>
        public static bool checkIsNumber(string st)
        {
            if (st.Length == 1 && (st[0] >= '0' && st[0] <= '9'))
                return true;
            if (st.Length == 1 && (st[0] >= 'A' && st[0] <= 'F'))
                return true;

            return false;
        }

        /// <summary>
        /// The first entry's first character is taken unchecked, then later entries while each is a
        /// single digit, leaving i on the first entry not consumed. For "1", "2", "[+]" with i at 0
        /// it returns "12" and i becomes 2.
        /// </summary>
        public static string convertToNumber(string[] input, int total, ref int i)
        {
            char[] st = new char[79];
            int cnt = 0;
            st[cnt++] = input[i++][0];

            while (i < total && checkIsNumber(input[i]))
            {
                st[cnt++] = input[i++][0];
            }
            st[cnt] = '\0';

            return new string(st, 0, cnt);
        }

        /// <summary>
        /// Example: "1", "2", "[+]", "A" become "12", "[+]", "A" with nToken 3; token must already
        /// be allocated large enough.
        /// </summary>
        public static void convertToToken(string[] input, int total, ref string[] token, ref int nToken)
        {
            int i = 0;
            nToken = 0;
            while (i < total)
            {
                if (checkIsNumber(input[i]))
                {
                    token[nToken++] = convertToNumber(input, total, ref i);
                }
                else
                {
                    token[nToken++] = input[i++];
                }
            }
        }

        /// <summary>
        /// Every character must be 0-9 or A-F, so the multi-digit numbers built by convertToToken
        /// count as operands.
        /// </summary>
        public static bool checkIsOperand(string token)
        {
            for (int i = 0; i < token.Length; i++)
                if (!checkIsNumber(token[i].ToString()))
                    return false;
            return true;
        }

        /// <summary>
        /// Variables such as "(A)", "(X)" or "(e)", "(Ans)" and "@" packed values are tested before
        /// the brace checks because they also start with "(". Any other "(" token opens a brace,
        /// ")" closes one, and everything else, "?" tokens included, is an operator.
        /// </summary>
        public static string classifyToken(string token)
        {
            if (checkIsOperand(token))
                return "operand";	//token is operand
            if (token.Length > 1)
                if (token[0]== '(' && ((token[1]>='A' && token[1]<='F'
                || token[1]=='X' || token[1]=='Y' || token[1]=='M' || token[1]=='e') 
                && token[2]==')'))
                    return "operand"; // token is real operand (A,B,...,Y,M,e)
            if (token == "(Ans)")
                return "operand";
            else
                if (token[0]=='(')
                    return "openBrace";
                else
                    if (token[0]==')')
                        return "closeBrace";
            else
                if (token.Contains("@"))
                    return "operand";
            else
                if (token.Contains("?"))
                    return "operator";
            else
                return "operator";
        }

        /// <summary>
        /// Returns 1 for the six words listed and 0 otherwise; fix1 uses it to decide where "[x]"
        /// goes.
        /// </summary>
        public static int isFunction1Operand(string token)
        {
            if (token == "[not]")
                return 1;
            if (token == "[neg]")
                return 1;
            if (token == "[dec]")
                return 1;
            if (token == "[hex]")
                return 1;
            if (token == "[bin]")
                return 1;
            if (token == "[oct]")
                return 1;

            return 0;
        }

        /// <summary>
        /// Returns 1 for the postfix operators listed; fix1 treats them like the end of an operand.
        /// </summary>
        public static int isOperatorInversion(string token)
        {
            if (token == "[x²]")
                return 1;
            if (token == "[x³]")
                return 1;
            if (token == "[!]")
                return 1;
            if (token == "[^-1]")
                return 1;

            return 0;
        }			

        public static void decompress(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; i++)
            {
                if (input[i].Contains("@"))
                {
                    string[] buffer = new string[79];
                    int nBuffer = 0;
                    output[nOutput++] = "(";
                    parseStringOperand(input[i], ref buffer, ref nBuffer);
                    for (int j = 0; j < nBuffer; j++)
                        output[nOutput++] = buffer[j];
                    output[nOutput++] = ")";
                }
                else
                    output[nOutput++] = input[i];
            }
        }

        /// <summary>
        /// Inserts "[x]" for operand then operand, operand then "(", or ")" then operand, so "2",
        /// "(A)" becomes "2", "[x]", "(A)". Only pairs are checked, so the last token is appended
        /// after the loop, and nInput must be at least 1.
        /// </summary>
        public static void fix2(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput-1; i++)
                if ((classifyToken(input[i])=="operand" && classifyToken(input[i+1])=="operand")
                ||(classifyToken(input[i])=="operand" && classifyToken(input[i+1])=="openBrace")
                ||(classifyToken(input[i])=="closeBrace" && classifyToken(input[i+1])=="operand"))
                {
                    output[nOutput++] = input[i];
                    output[nOutput++] = "[x]";
                }
                else
                    output[nOutput++] = input[i];
            
            output[nOutput++] = input[nInput-1];
        }
			

        /// <summary>
        /// Inserts "[x]" before a word accepted by isFunction1Operand when an operand, ")" or
        /// postfix operator precedes it: "5", "[not]", "3" becomes "5", "[x]", "[not]", "3".
        /// </summary>
        public static void fix1(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput-1; i++)
                if (isFunction1Operand(input[i+1]) != 0)
                {
                    if (isOperatorInversion(input[i]) != 0
                    ||classifyToken(input[i])=="closeBrace"
                    ||classifyToken(input[i])=="operand")
                    {
                        output[nOutput++] = input[i];
                        output[nOutput++] = "[x]";
                    }
                    else
                    {
                        output[nOutput++] = input[i];
                    }
                }
                else
                    output[nOutput++] = input[i];
            output[nOutput++] = input[nInput-1];
        }
        /// <summary>
        /// Splits an "@" packed operand into its tokens: "2@[+]@3" gives 2 [+] 3.
        /// </summary>
        public static void parseStringOperand(string operand, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            // Empty pieces from a leading, trailing or doubled "@" are skipped, so "@2@@3" gives 2
            // and 3.
            string[] parts = operand.Split('@');
            for (int i = 0; i < parts.Length; i++)
                if (parts[i] != "") output[nOutput++] = parts[i];
        }
			
    }
}
