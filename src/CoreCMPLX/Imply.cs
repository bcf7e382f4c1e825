/*
 * Turns an array of single-key strings into expression tokens and then rewrites those token lists
 * before evaluation. convertToToken walks the input and hands each run that starts with '-' or a
 * digit to convertToNumber, which merges it into one number string; every other entry is copied as
 * it is. classifyToken sorts tokens by their leading characters into operand, openBrace,
 * closeBrace or operator. fix1, fix2 and fix3 use that classification to insert "[x]" tokens or to
 * bracket Exp triples, and decompress expands "@"-packed operands through parseStringOperand.
 * Every method fills a caller-supplied array and reports its count through a ref int, so the
 * caller must size the output arrays for the tokens that get added.
 */
using System;

namespace MIVIREX.CoreCMPLX
{
    public static partial class Imply
    {
        /// <summary>
        /// conver input to number and give output
        /// </summary>
        public static string convertToNumber(string[] input, int total, ref int i)
        {
            // The number is built from the first character of each input entry, one entry per
            // character.
            char[] a = new char[79];
            int j = 0;
            // The first entry is taken without checking it, which is how a leading '-' gets into
            // the number even though the loop only accepts digits and '.'. For example,
            // ["-","1","2",".","5","+"] with i = 0 gives "-12.5" and leaves i at 5, on "+".
            a[j++] = input[i++][0];
            // The loop stops at the end of the input or at the first entry that is neither a digit
            // nor '.', and leaves i there for the caller to continue from.
            while (i < total && ((input[i][0] >= '0' && input[i][0] <= '9') || input[i][0] == '.'))
            {
                a[j++] = input[i++][0];
            }
            a[j] = '\0';
            // Only the first j characters are returned, so the '\0' written above is not part of
            // the string.
            return new string(a, 0, j);
        }

        /// <summary>
        /// A '-' always starts a number here. "-","3" becomes the single token "-3", while a "-"
        /// followed by a non-digit becomes the token "-" on its own, and then the scan continues.
        /// </summary>
        public static void convertToToken(string[] input, int total, ref string[] token, ref int nToken)
        {
            int i = 0;
            nToken = 0;
            while (i < total)
            {
                if (input[i][0] == '-' || (input[i][0] >= '0' && input[i][0] <= '9'))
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
        /// A token that starts with '-' or a digit is an operand. So are single-letter names in
        /// brackets such as "(X)", "(pi)", "(Ans)" and any token containing "@". Other tokens that
        /// start with '(' are openBrace, tokens that start with ')' are closeBrace, and everything
        /// else is an operator; the "?" branch also gives operator.
        /// </summary>
        public static string classifyToken(string token)
        {
            if (token[0] == '-')
                return "operand";
            else if (token[0] >= '0' && token[0] <= '9')
                return "operand";
            else
            {
                // The length test protects the token[1] read. The "(pi)" and "(Ans)" checks must
                // come before the generic '(' test, or those tokens would be classed as openBrace.
                if (token.Length > 1)
                    if (token[0] == '('
                        && (token[1] >= 'A' && token[1] <= 'F'
                        || token[1] == 'X'
                        || token[1] == 'Y'
                        || token[1] == 'M'
                        || token[1] == 'e')
                        && token[2] == ')')
                        return "operand";
                if (token == "(pi)")
                    return "operand";
                else if (token == "(Ans)")
                    return "operand";
                else if (token[0] == '(')
                    return "openBrace";
                else if (token[0] == ')')
                    return "closeBrace";
                else if (token.Contains("@"))
                    return "operand";
                else if (token.Contains("?"))
                    return "operator";
                else
                    return "operator";
            }
        }

        /// <summary>
        /// Returns 1 for the thirteen listed bracketed function names and 0 otherwise; fix1 uses
        /// this to find a function token that needs an implicit "[x]" before it.
        /// </summary>
        public static int isFunction1Operand(string token)
        {
            if (token == "[sin]")
                return 1;
            else if (token == "[arcsin]")
                return 1;
            else if (token == "[cos]")
                return 1;
            else if (token == "[arccos]")
                return 1;
            else if (token == "[tan]")
                return 1;
            else if (token == "[arctan]")
                return 1;
            else if (token == "[sqrt]")
                return 1;
            else if (token == "[cuberoot]")
                return 1;
            else if (token == "[lg]")
                return 1;
            else if (token == "[ln]")
                return 1;
            else if (token == "[10^]")
                return 1;
            else if (token == "[Exp]")
                return 1;
            else if (token == "[e^]")
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Returns 1 for the four listed tokens. fix1 treats them like a finished operand when a
        /// function token follows.
        /// </summary>
        public static int isOperatorInversion(string token)
        {
            if (token == "[x²]")
                return 1;
            else if (token == "[x³]")
                return 1;
            else if (token == "[!]")
                return 1;
            else if (token == "[^-1]")
                return 1;
            else
                return 0;
        }

        public static void decompress(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; i++)
            {
                if (input[i].Contains("@"))
                {
                    string[] temp = new string[79];
                    int nTemp = 0;
                    output[nOutput++] = "(";
                    parseStringOperand(input[i], ref temp, ref nTemp);
                    for (int j = 0; j < nTemp; j++)
                        output[nOutput++] = temp[j];
                    output[nOutput++] = ")";
                }
                else
                    output[nOutput++] = input[i];
            }
        }

        /// <summary>
        /// Wraps each operand [Exp] operand triple in brackets, so 2 [Exp] 3 [+] 1 becomes ( 2
        /// [Exp] 3 ) [+] 1. After a match, i is left on the third token and the loop's i++ moves
        /// past it.
        /// </summary>
        public static void fix3(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            // The loop stops two short of the end; the tail copy below emits whatever tokens it
            // did not reach. If a triple ends at the last tokens, i jumps past them and the tail
            // checks copy nothing extra.
            for (; i < nInput - 2; i++)
            {
                if (classifyToken(input[i]) == "operand" && input[i + 1] == "[Exp]"
                    && classifyToken(input[i + 2]) == "operand")
                {
                    output[nOutput++] = "(";
                    output[nOutput++] = input[i++];
                    output[nOutput++] = input[i++];
                    output[nOutput++] = input[i];
                    output[nOutput++] = ")";
                }
                else
                {
                    output[nOutput++] = input[i];
                }
            }
            // With three tokens and no match, the loop handles only i = 0 and exits with i = 1, so
            // the second and third checks copy input[1] and input[2]. With no tokens, all three
            // checks are false and nothing is emitted.
            if (i < nInput - 2)
                output[nOutput++] = input[nInput - 3];
            if (i < nInput - 1)
                output[nOutput++] = input[nInput - 2];
            if (i < nInput)
                output[nOutput++] = input[nInput - 1];
        }

        /// <summary>
        /// Inserts "[x]" after a token when the pair is operand-operand, operand-"(" or
        /// ")"-operand, so 2 (pi) becomes 2 [x] (pi) and ) 3 becomes ) [x] 3.
        /// </summary>
        public static void fix2(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            for (; i < nInput - 1; i++)
            {
                if ((classifyToken(input[i]) == "operand" && classifyToken(input[i + 1]) == "operand")
                    || (classifyToken(input[i]) == "operand" && classifyToken(input[i + 1]) == "openBrace")
                    || (classifyToken(input[i]) == "closeBrace" && classifyToken(input[i + 1]) == "operand"))
                {
                    output[nOutput++] = input[i];
                    output[nOutput++] = "[x]";
                }
                else
                {
                    output[nOutput++] = input[i];
                }
            }
            // The last token has no right neighbour, so it is copied without an inserted "[x]".
            output[nOutput++] = input[nInput - 1];
        }

        /// <summary>
        /// Inserts "[x]" before a one-operand function token when the token before it is an
        /// operand, a ")" or an isOperatorInversion token, so 2 [sin] 3 becomes 2 [x] [sin] 3. fix2
        /// cannot cover these cases because classifyToken calls "[sin]" an operator.
        /// </summary>
        public static void fix1(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int i = 0;
            for (; i < nInput - 1; i++)
                if (isFunction1Operand(input[i + 1]) != 0)
                {
                    if (isOperatorInversion(input[i]) != 0 || classifyToken(input[i]) == "closeBrace" || classifyToken(input[i]) == "operand")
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

            output[nOutput++] = input[nInput - 1];
        }
        /// <summary>
        /// Splits an "@" packed operand into its tokens: "2@[+]@3" gives 2 [+] 3.
        /// </summary>
        public static void parseStringOperand(string operand, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            // Empty pieces are dropped, so "2@@3" or a leading or trailing "@" produce no empty
            // tokens.
            string[] parts = operand.Split('@');
            for (int i = 0; i < parts.Length; i++)
                if (parts[i] != "") output[nOutput++] = parts[i];
        }
    }
}
