/*
 * Evaluates the Pol(, Rec( and DISTR1 to DISTR3 tokens of an expression in place. Eval scans from
 * right to left, and each handler collects its argument tokens with CopyPol. It evaluates them
 * through Eval.EvalSimpleString and swaps the call for one "&"-prefixed result token via
 * Tokens.RemoveAndReplace. The three DISTR handlers build the exponent of the standard normal
 * density as a small token list and pass it to Integration.Eval. They scale the result by
 * 1/sqrt(2π) and then add 0.5, keep it as is, or subtract it from 0.5. Pol( and Rec( here return a
 * single value and store nothing in memory.
 */
using System;
using MIVIREX.CoreSD;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREG.InternalProcess
{
    class EvalFunction1
    {
        /// <summary>
        /// Collects the tokens after the function token at start into output, up to the first ")".
        /// end is set just past that ")", or to nInput when there is none. For [DISTR1] 1 ) at
        /// index 0, output is the single token 1 and end is 3.
        /// </summary>
        static void CopyPol(string[] input, int nInput, int start, ref int end, ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int j = start + 1;
            while (j < nInput && input[j] != ")")
            {
                output[nOutput++] = input[j];
                j++;
            }
            if (j < nInput) end = j + 1;
            else end = j;
        }
        /// <summary>
        /// Splits at the first comma into outputA and outputB. A missing comma, or an empty part
        /// after it, leaves nOutputB at 0 and raises SyntaxError, while an empty first part is let
        /// through.
        /// </summary>
        static void CopyPolPara(string[] input, int nInput, ref string[] outputA, ref int nOutputA, ref string[] outputB, ref int nOutputB)
        {
            nOutputA = 0;
            int j = 0;
            while (j < nInput && input[j] != ",")
            {
                outputA[nOutputA++] = input[j];
                j++;
            }
            nOutputB = 0;
            j++;
            while (j < nInput)
            {
                outputB[nOutputB++] = input[j];
                j++;
            }
            if (nOutputB <= 0)
                throw new SyntaxError();
        }
        /// <summary>
        /// Takes one argument, so only CopyPol is used and no comma split is made. The result is
        /// the scaled integral from Integration.Eval plus 0.5; with an integral of 0, as for x = 0,
        /// it is 0.5.
        /// </summary>
        static void EvalDISTR1(ref string[] token, ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            bool status = false;
            Fraction x = CoreREG.InternalProcess.Eval.EvalSimpleString(token1, nToken1, ref status);
            // Room for 10 tokens, 8 of them used. They encode e raised to minus (X) squared over
            // 2, with (X) as the variable of the expression.
            string[] token2 = new string[10];
            int nToken2 = 0;
            token2[nToken2++] = "[e^]";
            token2[nToken2++] = "(";
            token2[nToken2++] = "-";
            token2[nToken2++] = "(X)";
            token2[nToken2++] = "[x²]";
            token2[nToken2++] = "[:]";
            token2[nToken2++] = "2";
            token2[nToken2++] = ")";

            // The token list is handed to Integration.Eval together with 0 and x. Dividing by
            // sqrt(2π) turns the exponential into the standard normal density.
            Fraction ret = Integration.Eval(token2, nToken2, (Fraction)0.0, x);
            ret = ret / (MathFraction.Sqrt((Fraction)2.0 * (Fraction)Math.PI));
            // Adding 0.5 accounts for the half of the curve on the other side of 0.
            ret = ret + (Fraction)0.5;
            string ansR = "&" + ret.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansR);
        }
        /// <summary>
        /// Same integral and scaling as EvalDISTR1 but without the 0.5 shift, so an integral of 0
        /// gives 0 and the sign of the result follows the integral.
        /// </summary>
        static void EvalDISTR2(ref string[] token, ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            bool status = false;
            Fraction x = CoreREG.InternalProcess.Eval.EvalSimpleString(token1, nToken1, ref status);
            string[] token2 = new string[10];
            int nToken2 = 0;
            token2[nToken2++] = "[e^]";
            token2[nToken2++] = "(";
            token2[nToken2++] = "-";
            token2[nToken2++] = "(X)";
            token2[nToken2++] = "[x²]";
            token2[nToken2++] = "[:]";
            token2[nToken2++] = "2";
            token2[nToken2++] = ")";

            Fraction ret = Integration.Eval(token2, nToken2, (Fraction)0.0, x);
            ret = ret / (MathFraction.Sqrt((Fraction)2.0 * (Fraction)Math.PI));
            string ansR = "&" + ret.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansR);
        }
        /// <summary>
        /// Counterpart of EvalDISTR1: for the same x the two results add up to 1, since one adds
        /// the same scaled integral to 0.5 and the other subtracts it.
        /// </summary>
        static void EvalDISTR3(ref string[] token, ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            bool status = false;
            Fraction x = CoreREG.InternalProcess.Eval.EvalSimpleString(token1, nToken1, ref status);
            string[] token2 = new string[10];
            int nToken2 = 0;
            token2[nToken2++] = "[e^]";
            token2[nToken2++] = "(";
            token2[nToken2++] = "-";
            token2[nToken2++] = "(X)";
            token2[nToken2++] = "[x²]";
            token2[nToken2++] = "[:]";
            token2[nToken2++] = "2";
            token2[nToken2++] = ")";

            Fraction ret = Integration.Eval(token2, nToken2, (Fraction)0.0, x);
            ret = ret / (MathFraction.Sqrt((Fraction)2.0 * (Fraction)Math.PI));
            // Subtracting from 0.5 leaves the remaining part of the half curve; an integral of 0
            // yields 0.5.
            ret = (Fraction)0.5 - ret;
            string ansR = "&" + ret.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansR);
        }
        /// <summary>
        /// Returns only the radius sqrt(x² + y²), so Pol(3,4) gives 5. No range check is made and
        /// no angle is computed or stored.
        /// </summary>
        static void EvalPol(ref string[] token, ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            string[] tokenX = new string[79];
            int nTokenX = 0;
            string[] tokenY = new string[79];
            int nTokenY = 0;
            CopyPolPara(token1, nToken1, ref tokenX, ref nTokenX, ref tokenY, ref nTokenY);
            bool status = false;
            Fraction x = CoreREG.InternalProcess.Eval.EvalSimpleString(tokenX, nTokenX, ref status);
            Fraction y = CoreREG.InternalProcess.Eval.EvalSimpleString(tokenY, nTokenY, ref status);
            Fraction r = MathFraction.Sqrt(x * x + y * y);
            string ansR = "&" + r.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansR);
        }
        /// <summary>
        /// Returns only x·cos y, so Rec(2,0) gives 2; y is not used for a second value.
        /// </summary>
        static void EvalRec(ref string[] token, ref int nToken, ref int i)
        {
            string[] token1 = new string[79];
            int nToken1 = 0;
            int j = 0;
            int pBase = i;
            CopyPol(token, nToken, pBase, ref j, ref token1, ref nToken1);
            string[] tokenX = new string[79];
            int nTokenX = 0;
            string[] tokenY = new string[79];
            int nTokenY = 0;
            CopyPolPara(token1, nToken1, ref tokenX, ref nTokenX, ref tokenY, ref nTokenY);
            bool status = false;
            Fraction x = CoreREG.InternalProcess.Eval.EvalSimpleString(tokenX, nTokenX, ref status);
            Fraction y = CoreREG.InternalProcess.Eval.EvalSimpleString(tokenY, nTokenY, ref status);
            Fraction r = x * MathFraction.Cos(y);
            string ansR = "&" + r.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, pBase, j, ansR);
        }
        /// <summary>
        /// A call nested in another's arguments lies further right and is replaced first. Handlers
        /// leave i unchanged, so token[i] is re-tested after each replacement. i only moves when
        /// the token matches none of the five names.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                if (token[i] == "[Pol(]")
                {
                    EvalPol(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[Rec(]")
                {
                    EvalRec(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[DISTR1]")
                {
                    EvalDISTR1(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[DISTR2]")
                {
                    EvalDISTR2(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[DISTR3]")
                {
                    EvalDISTR3(ref token, ref nToken, ref i);
                }
                else i--;
            }
        }
    }
}
