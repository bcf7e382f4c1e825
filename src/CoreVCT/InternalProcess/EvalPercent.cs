using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using System.Linq;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalPercent
    {
        /// <summary>
        /// Codes 11 to 14 are binary percent forms, chosen by the operator two places before [%].
        /// Codes 2 and 3 are the unary [%+] and [%-] forms. Eval returns 0 when no percent is
        /// found.
        /// </summary>
        private const int opPercentMulti = 11;
        private const int opPercentDiv = 12;
        private const int opPercentAdd = 13;
        private const int opPercentSub = 14;
        private const int opAddUnaryPercent = 2;
        private const int opSubUnaryPercent = 3;

        /// <summary>
        /// Reads only the last token and the token three places from the end. nInput is passed by
        /// ref because a lone "b [%]" drops the [%] token.
        /// </summary>
        private static int findPercent(ref string[] input, ref int nInput) 
        {
            if (input[nInput - 1] == "[%]") 
            {
                if (nInput > 2) 
                {
                    if (input[nInput - 3] == "[x]")
                    {
                        return opPercentMulti;
                    }
                    else if (input[nInput - 3] == "[:]")
                    {
                        return opPercentDiv;
                    }
                    else if (input[nInput - 3] == "[+]")
                    {
                        return opPercentAdd;
                    }
                    else if (input[nInput - 3] == "[-]")
                    {
                        return opPercentSub;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else 
                {
                    // With too few tokens for an operator, the trailing [%] is removed and 0 is
                    // returned, so the caller goes on with the plain value.
                    nInput = nInput - 1;
                    return 0;
                }
            }
            else if (input[nInput - 1] == "[%+]") 
            {
                return opAddUnaryPercent;//a(%+)
            }
            else if (input[nInput - 1] == "[%-]")
            {
                return opSubUnaryPercent; //a(%-)
            }
            else 
            {
                return 0;
            }
        }

        /// <summary>
        /// The layout is "a [x] b [%]". Tokens before the operator are reduced to one value a, and
        /// b is the percent. Example: 200 x 15 % gives 30.
        /// </summary>
        private static void EvalPercentMulti(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            // 2 8 [%] [*] a % x = a*b/100
            if (input[nInput - 2].Contains("`")) {
                input[nInput - 2] = input[nInput-2].Replace("`", "");
            }
            Fraction fra = new Fraction(input[nInput - 2]);
            // This check comes after b is read, because it needs a token for the operator as well
            // as for b.
            if (nInput < 3) throw new SyntaxError();
            int new_nInput = nInput - 3;
            string[] new_input = new string[79];
            for (int i = 0; i < new_nInput; i++) 
            {
                new_input[i] = input[i];
            }
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            // The part before the operator must reduce to exactly one value, or it is a syntax
            // error.
            if (new_nInput > 1) throw new SyntaxError();
            Fraction fra_2 = new Fraction(new_input[0]);
            Fraction fra_3 = fra * fra_2 / (Fraction)100d;
            // The whole expression collapses into one "$" number token, so nInput becomes 1.
            input[0] = "$" + fra_3.ToString();
            nInput = 1;
        }

        /// <summary>
        /// This computes a / b * 100, the share a is of b. Example: 30 : 200 % gives 15. A zero b
        /// reaches the Fraction division.
        /// </summary>
        private static void EvalPercentDiv(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput-2].Contains("`")) {
                input[nInput-2] = input[nInput-2].Replace("`", "");
            }
            Fraction fra = new Fraction(input[nInput-2]);
            if (nInput < 3) throw new SyntaxError();
            int new_nInput = nInput - 3;
            string[] new_input = new string[79];
            for (int i=0;i<new_nInput;i++) {
                new_input[i] = input[i];
            }
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            if (new_nInput > 1) throw new SyntaxError();
            Fraction fra_2 = new Fraction(new_input[0]);
            Fraction fra_3 = fra_2 / fra * (Fraction)100d;
            input[0] = "$" + fra_3.ToString();
            nInput = 1;
        }

        /// <summary>
        /// This computes (a + b) / b * 100. Example: 50 + 200 % gives 125.
        /// </summary>
        private static void EvalPercentAdd(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput-2].Replace("`", "");
            }
            Fraction fra = new Fraction(input[nInput-2]);
            if (nInput < 3) throw new SyntaxError();
            int new_nInput = nInput - 3;
            string[] new_input = new string[79];
            for (int i = 0; i < new_nInput; i++) 
            {
                new_input[i] = input[i];
            }
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            if (new_nInput > 1) throw new SyntaxError();
            Fraction fra_2 = new Fraction(new_input[0]);
            Fraction fra_3 = (fra + fra_2) / fra * (Fraction)100d;
            input[0] = "$" + fra_3.ToString();
            nInput = 1;
        }

        /// <summary>
        /// This computes (a - b) / b * 100, the percent change from b. Example: 250 - 200 % gives
        /// 25.
        /// </summary>
        private static void EvalPercentMinus(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput - 2].Contains("`"))
            {
                input[nInput - 2] = input[nInput-2].Replace("`", "");
            }
            Fraction fra = new Fraction(input[nInput-2]);
            if (nInput < 3) throw new SyntaxError();
            int new_nInput = nInput - 3;
            string[] new_input = new string[79];
            for (int i = 0; i < new_nInput; i++)
            {
                new_input[i] = input[i];
            }
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            if (new_nInput > 1) throw new SyntaxError();
            Fraction fra_2 = new Fraction(new_input[0]);
            Fraction fra_3 = (fra_2 - fra) / fra * (Fraction)100d;
            input[0] = "$" + fra_3.ToString();
            nInput = 1;
        }

        /// <summary>
        /// This computes a + a * b / 100, where b is the token just before [%+]. Example: a 200
        /// with b 10 gives 220. The token at nInput - 3 is skipped as it is for the binary forms.
        /// </summary>
        private static void EvalPercentAndAdd(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput-2].Contains("`"))
            {
                input[nInput-2] = input[nInput-2].Replace("`", "");
            }
            Fraction fra = new Fraction(input[nInput-2]);
            if (nInput < 3) throw new SyntaxError();
            int new_nInput = nInput - 3;
            string[] new_input = new string[79];
            for (int i = 0; i < new_nInput; i++)
            {
                new_input[i] = input[i];
            }
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            if (new_nInput > 1) throw new SyntaxError();
            Fraction fra_2 = new Fraction(new_input[0]);
            Fraction fra_3 = fra_2 + (fra_2 * fra) / (Fraction)100d;
            input[0] = "$" + fra_3.ToString();
            nInput = 1;
        }

        /// <summary>
        /// This computes a - a * b / 100. Example: a 200 with b 10 gives 180.
        /// </summary>
        private static void EvalPercentAndMinus(ref string[] input, ref int nInput)
        {
            if (nInput < 2) throw new SyntaxError();
            if (input[nInput-2].Contains("`"))
            {
                input[nInput-2] = input[nInput-2].Replace("`", "");
            }
            Fraction fra = new Fraction(input[nInput-2]);
            if (nInput < 3) throw new SyntaxError();
            int new_nInput = nInput - 3;
            string[] new_input = new string[79];
            for (int i = 0; i < new_nInput; i++)
            {
                new_input[i] = input[i];
            }
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            if (new_nInput > 1) throw new SyntaxError();
            Fraction fra_2 = new Fraction(new_input[0]);
            Fraction fra_3 = fra_2 - (fra_2 * fra) / (Fraction)100d;
            input[0] = "$" + fra_3.ToString();
            nInput = 1;
        }

        /// <summary>
        /// Only a trailing percent key is handled. The result is the code of the form used, and
        /// token holds a single value afterwards.
        /// </summary>
        public static int Eval(ref string[] token, ref int nToken)
        {
            int op = findPercent(ref token, ref nToken);
            if (op == 0) return op;
            switch (op) 
            {
                case opPercentMulti:
                    EvalPercentMulti(ref token, ref nToken);
                    break;
                case opPercentDiv:
                    EvalPercentDiv(ref token, ref nToken);
                    break;
                case opPercentAdd:
                    EvalPercentAdd(ref token, ref nToken);
                    break;
                case opPercentSub:
                    EvalPercentMinus(ref token, ref nToken);
                    break;
                case opAddUnaryPercent:
                    EvalPercentAndAdd(ref token, ref nToken);
                    break;
                case opSubUnaryPercent:
                    EvalPercentAndMinus(ref token, ref nToken);
                    break;
            }
            return op;
        }
    }
}
