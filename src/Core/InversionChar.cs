using System;

namespace MIVIREX.Core
{
    /// <summary>
    /// Puts the infix token list into the postfix order that EvalCore.eval reads: "2 [+] 3 [x] 4"
    /// becomes 2 3 4 [x] [+].
    /// </summary>
    public static class InversionChar
    {
        /// <summary>
        /// One-operand functions written before their operand, and the "?" packed sign of
        /// Imply.compress.
        /// </summary>
        public static bool isPrefix(string token)
        {
            return Imply.isFunction1Operand(token) != 0 || token.Contains("?");
        }
        /// <summary>
        /// Order of the operators: powers and roots, then the fraction bar, the prefix functions,
        /// [C] and [P], [x] and [:], [+] and [-].
        /// </summary>
        public static int priority(string token)
        {
            if (token == "[^]" || token == "[root]") return 6;
            else if (token == "[/]") return 5;
            else if (isPrefix(token)) return 4;
            else if (token == "[C]" || token == "[P]") return 3;
            else if (token == "[x]" || token == "[:]") return 2;
            else if (token == "[+]" || token == "[-]") return 1;
            else return 0;
        }
        /// <summary>
        /// Operands and postfix operators such as [x²] go straight to the output, prefix functions
        /// wait on the stack for their operand, binary operators of the same order go left to right.
        /// Braces left open at the end are closed.
        /// </summary>
        public static void inverseChar(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            string[] stack = new string[79];
            int nStack = 0;
            nOutput = 0;
            for (int i = 0; i < nInput; i++)
            {
                if (Imply.classifyToken(input[i]) == "operand" || Imply.isOperatorInversion(input[i]) != 0)
                    output[nOutput++] = input[i];
                else if (Imply.classifyToken(input[i]) == "openBrace" || isPrefix(input[i]))
                    stack[nStack++] = input[i];
                else if (Imply.classifyToken(input[i]) == "closeBrace")
                {
                    while (nStack > 0 && Imply.classifyToken(stack[nStack - 1]) != "openBrace")
                        output[nOutput++] = stack[--nStack];
                    if (nStack > 0) nStack--;
                }
                else
                {
                    while (nStack > 0 && Imply.classifyToken(stack[nStack - 1]) != "openBrace" &&
                           priority(stack[nStack - 1]) >= priority(input[i]))
                        output[nOutput++] = stack[--nStack];
                    stack[nStack++] = input[i];
                }
            }
            while (nStack > 0)
            {
                nStack--;
                if (Imply.classifyToken(stack[nStack]) != "openBrace")
                    output[nOutput++] = stack[nStack];
            }
        }
        /// <summary>
        /// Unpacks each "?" packed operator of the postfix list, last part first: "(A) [x]?-1" becomes
        /// (A) -1 [x].
        /// </summary>
        public static void decompress2(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            for (int i = 0; i < nInput; i++)
            {
                if (input[i].Contains("?"))
                {
                    string[] parts = input[i].Split('?');
                    for (int j = parts.Length - 1; j >= 0; j--)
                        output[nOutput++] = parts[j];
                }
                else output[nOutput++] = input[i];
            }
        }
    }
}
