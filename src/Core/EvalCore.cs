using System;
using System.Windows.Forms;
using MIVIREX.Memory;
using MIVIREX.BaseCode;



namespace MIVIREX.Core
{
    public static class EvalCore
    {
        public static double x1Old;
        public static double x2Old;
        public static int checkHonSo=-1;

        /// <summary>
        /// Returns 1 for unary (prefix-function) tokens and 2 for everything else, which
        /// replaceOperator treats as binary.
        /// </summary>
        public static int operandFollow(string token)
        {
            if (token == "[sin]") return 1;
            else if (token == "[arcsin]") return 1;
            else if (token == "[cos]") return 1;
            else if (token == "[arccos]") return 1;
            else if (token == "[tan]") return 1;
            else if (token == "[arctan]") return 1;

            else if (token == "[sqrt]") return 1;
            else if (token == "[cuberoot]") return 1;
            else if (token == "[x²]") return 1;
            else if (token == "[x³]") return 1;
            else if (token == "[!]") return 1;

            else if (token == "[lg]") return 1;
            else if (token == "[ln]") return 1;
            else if (token == "[10^]") return 1;
            else if (token == "[Exp]") return 1;
            else if (token == "[e^]") return 1;
            else if (token == "[^-1]") return 1;

            else return 2;
        }

        /// <summary>
        /// Register tokens read the current StaMemory values; any other text must parse as a double
        /// or Convert throws.
        /// </summary>
        public static double atof1(string operand)
        {
            if (operand == "(pi)")
                return 3.141592653589793;
            else if (operand == "(Ans)")
            {
                return StaMemory.Ans;
            }
            else if (operand == "(A)") return StaMemory.A;
            else if (operand == "(B)") return StaMemory.B;
            else if (operand == "(C)") return StaMemory.C;
            else if (operand == "(D)") return StaMemory.D;
            else if (operand == "(X)") return StaMemory.X;
            else if (operand == "(Y)") return StaMemory.Y;
            else if (operand == "(E)") return StaMemory.E;
            else if (operand == "(F)") return StaMemory.F;
            else if (operand == "(M)")
            {
                return StaMemory.M;
            }
            else return Convert.ToDouble(operand);
        }
        /// <summary>
        /// Collapses the n operands plus operator at i into one result: for tokens "2 3 [+]" with
        /// i=2, n=2, slot 0 becomes "5" and nInput drops by 2.
        /// </summary>
        public static void eraseAfterCal(ref string[] input, ref int nInput, int i, double x, int n)
        {
            i -= n;//set vi tri can them vao;
            string s = "";
            s = x.ToString();
            input[i] = s;
            // The loop stops at nInput-1, so the last slot is not shifted; entries past the new
            // nInput are left stale.
            for (int j = i + 1; j < nInput - 1; j++)
                input[j] = input[j + n];
            nInput = nInput - n;
        }
        public static double cal(string Operator, string operand1, string operand2)
        {
            if (Operator == "[+]") return atof1(operand1) + atof1(operand2);
            else if (Operator == "[-]") return atof1(operand1) - atof1(operand2);
            else if (Operator == "[x]") return atof1(operand1) * atof1(operand2);
            else if (Operator == "[:]")
            {
                return atof1(operand1) / atof1(operand2);
            }
            {
                double x = atof1(operand1);
                double y = atof1(operand2);
                if (Operator == "[^]") return Math.Pow(x, y);
                else if (Operator == "[root]") return (Math.Pow(y, 1 / x));
                else if (Operator == "[C]") return MathFunction.tohop(Convert.ToInt32(x), Convert.ToInt32(y));
                else if (Operator == "[P]") return MathFunction.chinhhop(Convert.ToInt32(x), Convert.ToInt32(y));
                else if (Operator == "[/]")
                {
                    // checkHonSo tracks a fraction run: -1 means none, and the first "[/]" saves
                    // its operands in x1Old/x2Old for phanSo.
                    StaMemory.DisplayPS = true;
                    if (checkHonSo < 0)
                    {
                        checkHonSo = 0;
                        x1Old = x;
                        x2Old = y;
                    }

                    return MathFunction.phanSo(x, y, ref checkHonSo, x1Old, x2Old);
                }
                else
                {
                    return 0;
                }

            }


        }



        public static double cal(string Operator, string operand)
        {
            double x = atof1(operand);

            if (Operator == "[sin]") return MathFunction.sinFix(x);
            else if (Operator == "[arcsin]") return Math.Asin(x);
            else if (Operator == "[cos]") return MathFunction.cosFix(x);
            else if (Operator == "[arccos]") return Math.Acos(x);
            else if (Operator == "[tan]") return MathFunction.tanFix(x);
            else if (Operator == "[arctan]") return Math.Atan(x);

            else if (Operator == "[x²]") return x * x;
            else if (Operator == "[x³]") return x * x * x;
            else if (Operator == "[sqrt]") return Math.Sqrt(x);
            else if (Operator == "[cuberoot]") return Math.Pow(x, Convert.ToDouble(1) / 3);
            else if (Operator == "[!]") return MathFunction.giaithua((int)x);

            else if (Operator == "[lg]") return Math.Log10(x);
            else if (Operator == "[ln]") return Math.Log(x, 2.718281828459045);
            else if (Operator == "[10^]") return Math.Pow(10, x);
            else if (Operator == "[Exp]") return Math.Pow(10, x);
            else if (Operator == "[e^]") return Math.Exp(x);
            else if (Operator == "[^-1]") return Convert.ToDouble(1) / x;
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// On return i points at the slot that now holds the result, so eval's k++ continues just
        /// after it.
        /// </summary>
        public static void replaceOperator(ref string[] input, ref int nInput, ref int i)
        {
            if (operandFollow(input[i]) == 2)
            {
                // A binary operator other than "[/]" ends any fraction run unless one was just
                // opened.
                if (checkHonSo != 0)
                {
                    if (input[i] != "[/]") checkHonSo = -1;
                }

                double x;
                x = cal(input[i], input[i - 2], input[i - 1]);
                eraseAfterCal(ref input, ref nInput, i, x, 2);
                i = i - 2;
            }
            else if (operandFollow(input[i]) == 1)
            {
                if (checkHonSo == 0) checkHonSo = -1;
                double x;
                x = cal(input[i], input[i - 1]);
                eraseAfterCal(ref input, ref nInput, i, x, 1);
                i = i - 1;
            }
        }


        /// <summary>
        /// Evaluates a postfix token list by scanning to each operator and collapsing it in place;
        /// the answer is left in slot 0.
        /// </summary>
        public static double eval(ref string[] input, ref int nInput)
        //danh gia 1 bt khi input tra ve con tro 1 bieu thuc
        {

            string[] output = new string[79];
            for (int i = 0; i < nInput; i++) output[i] = input[i];
            int k = 0;
            do
            {
                while (output[k] != null &&
                        Imply.classifyToken(output[k]) != "operator")
                {
                    // Operands advance the fraction state 0 to 1 and 1 to -1, so a run only
                    // survives immediately adjacent operators.
                    if (checkHonSo == 0) checkHonSo++;
                    else
                        if (checkHonSo == 1) checkHonSo = -1;
                    k++;
                }

                if (k < nInput)
                    replaceOperator(ref output, ref nInput, ref k);

                k++;
            } while (k < nInput);
            return atof1(output[0]);
        }

    }
}
