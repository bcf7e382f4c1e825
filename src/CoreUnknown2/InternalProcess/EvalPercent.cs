using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using MIVIREX.CoreREGQ.InternalProcess;
using MIVIREX;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    internal class EvalPercent
    {
        #region Find Percent
        /// <summary>
        /// Returns 11 to 14 when "[%]" ends the input and the operator two places earlier is ×, ÷,
        /// + or −. Returns 2 or 3 for "[%+]" or "[%-]", and 0 otherwise.
        /// </summary>
        static int findPercent(ref string[] input, ref int nInput)
        {
            if (input[nInput - 1] == "[%]")
            {
                if (nInput > 2)
                {
                    if (input[nInput - 3] == "[x]") return 11;
                    if (input[nInput - 3] == "[:]") return 12;
                    if (input[nInput - 3] == "[+]") return 13;
                    if (input[nInput - 3] == "[-]") return 14;
                    return 0;

                }
                else
                {
                    // A short input ending in "[%]" just has the percent token dropped.
                    nInput--;
                    return 0;
                }
            }
            else if (input[nInput - 1] == "[%+]") return 2;
            else if (input[nInput - 1] == "[%-]") return 3;
            else return 0;
            
        }
        #endregion
        #region Eval Percent
        /// <summary>
        /// For A × X %, the tokens before the operator are reduced to one value A, giving A·X/100.
        /// Example: 200 × 15 % = 30. The whole input is replaced by the single result.
        /// </summary>
        private static void EvalPercentMulti(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }
                Fraction X = new Fraction(input[nInput - 2]);
            if (nInput < 3) throw new SyntaxError();
            // The last three tokens are the operator, X and the percent sign; everything before
            // them is the left operand.
            int nInputTemp = nInput - 3;
            // The scratch buffer has 79 slots, which bounds how many tokens may come before the
            // operator.
            string[] inputTemp = new string[79];
            for (int i = 0; i < nInputTemp; i++)
            {
                inputTemp[i] = input[i];
            }
            EvalFunction10.Eval(ref inputTemp, ref nInputTemp);
            EvalFunction11.Eval(ref inputTemp, ref nInputTemp);
            // The left side must reduce to a single value through the multiply/divide and
            // follow-on passes, or it is a syntax error.
            if (nInputTemp > 1) throw new SyntaxError();
            Fraction Y = new Fraction(inputTemp[0]);
            Fraction result = X * Y / (Fraction)(100);
            input[0] = "$" + result.ToString();
            nInput = 1;
        }
        private static void EvalPercentDiv(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }
            Fraction X = new Fraction(input[nInput - 2]);
            if (nInput < 3) throw new SyntaxError();
            int nInputTemp = nInput - 3;
            string[] inputTemp = new string[79];
            for (int i = 0; i < nInputTemp; i++)
            {
                inputTemp[i] = input[i];
            }
            EvalFunction10.Eval(ref inputTemp, ref nInputTemp);
            EvalFunction11.Eval(ref inputTemp, ref nInputTemp);
            if (nInputTemp > 1) throw new SyntaxError();
            Fraction Y = new Fraction(inputTemp[0]);
            // A ÷ X % gives A/X·100. Example: 30 ÷ 200 % = 15.
            Fraction result = Y / X * (Fraction)(100);
            input[0] = "$" + result.ToString();
            nInput = 1;
        }
        private static void EvalPercentAdd(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }
            Fraction X = new Fraction(input[nInput - 2]);
            if (nInput < 3) throw new SyntaxError();
            int nInputTemp = nInput - 3;
            string[] inputTemp = new string[79];
            for (int i = 0; i < nInputTemp; i++)
            {
                inputTemp[i] = input[i];
            }
            EvalFunction10.Eval(ref inputTemp, ref nInputTemp);
            EvalFunction11.Eval(ref inputTemp, ref nInputTemp);
            if (nInputTemp > 1) throw new SyntaxError();
            Fraction Y = new Fraction(inputTemp[0]);
            // A + X % gives (X + A)/X·100. Example: 50 + 200 % = 125.
            Fraction result = (X + Y) / X * (Fraction)(100);
            input[0] = "$" + result.ToString();
            nInput = 1;
        }
        private static void EvalPercentMinus(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }
            Fraction X = new Fraction(input[nInput - 2]);
            if (nInput < 3) throw new SyntaxError();
            int nInputTemp = nInput - 3;
            string[] inputTemp = new string[79];
            for (int i = 0; i < nInputTemp; i++)
            {
                inputTemp[i] = input[i];
            }
            EvalFunction10.Eval(ref inputTemp, ref nInputTemp);
            EvalFunction11.Eval(ref inputTemp, ref nInputTemp);
            if (nInputTemp > 1) throw new SyntaxError();
            Fraction Y = new Fraction(inputTemp[0]);
            // A − X % gives (A − X)/X·100. Example: 150 − 200 % = −25.
            Fraction result = (Y - X) / X * (Fraction)(100);
            input[0] = "$" + result.ToString();
            nInput = 1;
        }
        private static void EvalPercentAndAdd(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }
            Fraction X = new Fraction(input[nInput - 2]);
            if (nInput < 3) throw new SyntaxError();
            int nInputTemp = nInput - 3;
            string[] inputTemp = new string[79];
            for (int i = 0; i < nInputTemp; i++)
            {
                inputTemp[i] = input[i];
            }
            EvalFunction10.Eval(ref inputTemp, ref nInputTemp);
            EvalFunction11.Eval(ref inputTemp, ref nInputTemp);
            if (nInputTemp > 1) throw new SyntaxError();
            Fraction Y = new Fraction(inputTemp[0]);
            // Adds X percent of A to A. Example: A = 200 and X = 15 gives 230.
            Fraction result = Y + Y * X / (Fraction)(100);
            input[0] = "$" + result.ToString();
            nInput = 1;
        }
        private static void EvalPercentAndMinus(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput - 2].Replace("`", "");
            }
            Fraction X = new Fraction(input[nInput - 2]);
            if (nInput < 3) throw new SyntaxError();
            int nInputTemp = nInput - 3;
            string[] inputTemp = new string[79];
            for (int i = 0; i < nInputTemp; i++)
            {
                inputTemp[i] = input[i];
            }
            EvalFunction10.Eval(ref inputTemp, ref nInputTemp);
            EvalFunction11.Eval(ref inputTemp, ref nInputTemp);
            if (nInputTemp > 1) throw new SyntaxError();
            Fraction Y = new Fraction(inputTemp[0]);
            // Takes X percent of A away from A. Example: A = 200 and X = 15 gives 170.
            Fraction result = Y - Y * X / (Fraction)(100);
            input[0] = "$" + result.ToString();
            nInput = 1;
        }
        #endregion
        /// <summary>
        /// Tính toán phần trăm
        /// </summary>
        /// <returns></returns>
        public static int Eval(ref string[] token, ref int nToken)
        {
            int foundPercent = findPercent(ref token,ref nToken);
            // When no percent form is found, the input is left for the normal passes, except for
            // the dropped lone percent sign.
            if (foundPercent == 0) return foundPercent;
            switch (foundPercent)
            {
                case 11:
                    EvalPercentMulti(ref token, ref nToken);
                    break;
                case 12:
                    EvalPercentDiv(ref token, ref nToken);
                    break;
                case 13:
                    EvalPercentAdd(ref token, ref nToken);
                    break;
                case 14:
                    EvalPercentMinus(ref token, ref nToken);
                    break;
                case 2:
                    EvalPercentAndAdd(ref token, ref nToken);
                    break;
                case 3:
                    EvalPercentAndMinus(ref token, ref nToken);
                    break;
            }
            return foundPercent;

        }


    }
}
