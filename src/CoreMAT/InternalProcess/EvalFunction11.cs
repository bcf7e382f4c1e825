/*
 * Reduces every [+] and [-] in a matrix token list, left to right, by replacing each
 * operand-operator-operand triple with one "$"-prefixed result token.
 */
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreMAT.InternalProcess
{
    class EvalFunction11
    {
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            // An operator needs a token on each side; at either end of the list it is a
            // SyntaxError.
            if (i < 1) throw new MIVIREX.Exceptions.SyntaxError();
            Matrix num1 = new Matrix(token[i - 1]);
            if(!(i + 1 < nToken))
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }
            Matrix num2 = new Matrix(token[i + 1]);
            Matrix result;

            if (token[i] == "[+]") result = num1 + num2;
            else if (token[i] == "[-]") result = num1 - num2;
            else result = Matrix.num0;

            string resultString = "$" + result.ToString();

            // Token지우기
            int x1 = i - 1;
            // Tokens i-1 to i+1 become one result and i is not advanced, so the next check is the
            // token after the result: A [+] B [-] C gives (A+B)-C.
            int x2 = i + 2;

            Tokens.RemoveAndReplace(ref token, ref nToken, x1, x2, resultString);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[+]" || token[i] == "[-]")
                    EvalF11(ref token, ref nToken, ref i);
                else
                    i++;
            }
        }
    }
}
