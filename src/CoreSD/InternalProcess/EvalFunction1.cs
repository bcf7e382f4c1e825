using System;
using MIVIREX.Exceptions;
using System.Windows.Forms;
using MIVIREX.CoreSD;
using MIVIREX.CoreSD.InternalProcess;
using MIVIREX.DisplayScreen;
 
namespace MIVIREX.CoreSD.InternalProcess
{
    internal class EvalFunction1
    {
        /// <summary>
        /// Copies tokens after the opening function token up to the first ")"; end points past that
        /// ")", or equals nInput when there is none.
        /// </summary>
        private static void CopyPol(string[] input, Int32 nInput, Int32 start, ref Int32 end, ref string[] output, ref Int32 nOutput)
        {
            nOutput = 0;
            Int32 i = start + 1;
            while ((i < nInput) && (input[i] != ")"))
            {
                output[nOutput++] = input[i];
                ++i;
            }
            if (i < nInput) end = i + 1;
            else end = i;
        }
 
        /// <summary>
        /// Splits arguments at the first comma into A and B; an empty or absent second argument
        /// throws a syntax error.
        /// </summary>
        private static void CopyPolPara(string[] input, Int32 nInput, ref string[] outputA, ref Int32 nOutputA, ref string[] outputB, ref Int32 nOutputB)
        {
            nOutputA = 0;
            Int32 i = 0;
            while ((i < nInput) && (input[i] != ","))
            {
                outputA[nOutputA++] = input[i];
                ++i;
            }
            nOutputB = 0;
            i += 1;
            while (i < nInput)
            {
                outputB[nOutputB++] = input[i];
                ++i;
            }
            if (nOutputB <= 0) throw new SyntaxError();
        }
 
        /// <summary>
        /// Integrates e^(-X²/2) from 0 to the argument and divides by sqrt(2π), then adds 0.5,
        /// giving the area left of the argument; at 0 this yields 0.5.
        /// </summary>
        private static void EvalDISTR1(ref string[] token, ref Int32 nToken, ref Int32 i)
        {
            String[] input = new String[79];
            Int32 nInput = 0;
            Int32 end = 0;
            Int32 theI = i;
            CopyPol(token, nToken, theI, ref end, ref input, ref nInput);
            bool Default = false;
            Fraction val = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(input, nInput, ref Default);
 
            string[] theFunc = new string[10];
            Int32 nTheFunc = 0;
            theFunc[nTheFunc++] = "[e^]"; theFunc[nTheFunc++] = "("; theFunc[nTheFunc++] = "-"; 
            theFunc[nTheFunc++] = "(X)"; theFunc[nTheFunc++] = "[x²]"; theFunc[nTheFunc++] = "[:]"; theFunc[nTheFunc++] = "2"; theFunc[nTheFunc++] = ")";
            Fraction result = Integration.Eval(theFunc, nTheFunc, Fraction.num0, val);
            result = result / (MathFraction.Sqrt((Fraction)2.0 * (Fraction)3.141592653589793));
            result = result + (Fraction)0.5;
            String newToken = "&" + result.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, theI, end, newToken);
        }
 
        /// <summary>
        /// Same integral without the 0.5 offset: the area between 0 and the argument, e.g. 0 at 0.
        /// </summary>
        private static void EvalDISTR2(ref string[] token, ref Int32 nToken, ref Int32 i)
        {
            String[] input = new String[79];
            Int32 nInput = 0;
            Int32 end = 0;
            Int32 theI = i;
            CopyPol(token, nToken, theI, ref end, ref input, ref nInput);
            bool Default = false;
            Fraction val = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(input, nInput, ref Default);
 
            string[] theFunc = new string[10];
            Int32 nTheFunc = 0;
            theFunc[nTheFunc++] = "[e^]"; theFunc[nTheFunc++] = "("; theFunc[nTheFunc++] = "-"; 
            theFunc[nTheFunc++] = "(X)"; theFunc[nTheFunc++] = "[x²]"; theFunc[nTheFunc++] = "[:]"; theFunc[nTheFunc++] = "2"; theFunc[nTheFunc++] = ")";
            Fraction result = Integration.Eval(theFunc, nTheFunc, Fraction.num0, val);
            result = result / (MathFraction.Sqrt((Fraction)2.0 * (Fraction)3.141592653589793));
            String newToken = "&" + result.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, theI, end, newToken);
        }
 
        /// <summary>
        /// Subtracts the integral from 0.5, giving the area right of the argument.
        /// </summary>
        private static void EvalDISTR3(ref string[] token, ref Int32 nToken, ref Int32 i)
        {
            String[] input = new String[79];
            Int32 nInput = 0;
            Int32 end = 0;
            Int32 theI = i;
            CopyPol(token, nToken, theI, ref end, ref input, ref nInput);
            bool Default = false;
            Fraction val = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(input, nInput, ref Default);
 
            string[] theFunc = new string[10];
            Int32 nTheFunc = 0;
            theFunc[nTheFunc++] = "[e^]"; theFunc[nTheFunc++] = "("; theFunc[nTheFunc++] = "-"; 
            theFunc[nTheFunc++] = "(X)"; theFunc[nTheFunc++] = "[x²]"; theFunc[nTheFunc++] = "[:]"; theFunc[nTheFunc++] = "2"; theFunc[nTheFunc++] = ")";
            Fraction result = Integration.Eval(theFunc, nTheFunc, Fraction.num0, val);
            result = result / (MathFraction.Sqrt((Fraction)2.0 * (Fraction)3.141592653589793));
            result = (Fraction)0.5 - result;
            String newToken = "&" + result.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, theI, end, newToken);
        }
 
 
        /// <summary>
        /// Replaces Pol(A,B) with sqrt(A²+B²); e.g. Pol(3,4) becomes 5.
        /// </summary>
        private static void EvalPol(ref string[] token, ref Int32 nToken, ref Int32 i)
        {
            String[] input = new String[79];
            Int32 nInput = 0;
            Int32 end = 0;
            Int32 theI = i;
            CopyPol(token, nToken, theI, ref end, ref input, ref nInput);
            String[] inputA = new String[79];
            Int32 nInputA = 0;
            String[] inputB = new String[79];
            Int32 nInputB = 0;
            CopyPolPara(input, nInput, ref inputA, ref nInputA, ref inputB, ref nInputB);
            bool Default = false;
            Fraction A = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(inputA, nInputA, ref Default);
            Fraction B = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(inputB, nInputB, ref Default);
            Fraction result = MathFraction.Sqrt(A * A + B * B);
            String newToken = "&" + result.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, theI, end, newToken);
        }
 
        /// <summary>
        /// Replaces Rec(A,B) with A·cos(B), using the whole call span from the function token to
        /// its ")".
        /// </summary>
        private static void EvalRec(ref string[] token, ref Int32 nToken, ref Int32 i)
        {
            String[] input = new String[79];
            Int32 nInput = 0;
            Int32 end = 0;
            Int32 theI = i;
            CopyPol(token, nToken, theI, ref end, ref input, ref nInput);
            String[] inputA = new String[79];
            Int32 nInputA = 0;
            String[] inputB = new String[79];
            Int32 nInputB = 0;
            CopyPolPara(input, nInput, ref inputA, ref nInputA, ref inputB, ref nInputB);
            bool Default = false;
            Fraction A = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(inputA, nInputA, ref Default);
            Fraction B = MIVIREX.CoreSD.InternalProcess.Eval.EvalSimpleString(inputB, nInputB, ref Default);
            Fraction result = A * MathFraction.Cos(B);
            String newToken = "&" + result.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, theI, end, newToken);
        }
 
        /// <summary>
        /// Walks right to left so inner calls written later are reduced first and earlier indices
        /// stay valid after each replacement.
        /// </summary>
        public static void Eval(ref string[] token, ref Int32 nToken)
        {
            for (Int32 i = nToken - 1; i >= 0; --i)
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
            }
        }
    }
}
