/*
 * Evaluates the two-argument functions "[Pol(]" and "[Rec(]" and the one-argument "[DISTR1]",
 * "[DISTR2]" and "[DISTR3]" inside a token list. Eval scans from the right. For each function
 * token found, CopyPol takes the tokens after it up to the first ")", the handler evaluates them
 * through Eval.EvalSimpleString, and the span from the function token through that ")" is handed
 * to Tokens.RemoveAndReplace as "&" plus the result. Pol and Rec first split their arguments at
 * the first comma with CopyPolPara. The three DISTR handlers integrate the standard normal density
 * from 0 to their argument with Integration.Eval.
 */
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreREGQ.InternalProcess
{
    internal class EvalFunction1
    {
        /// <summary>
        /// Copies input from start + 1 into output until the first ")", which is not copied. end is
        /// set one past that ")", or to nInput if none is found, so the function token, its
        /// arguments and the closing ")" form the replaced span. No nesting depth is counted, which
        /// is why Eval works right to left: calls further right are already single tokens.
        /// </summary>
        private static void CopyPol(
            string[] input, int nInput, int start, ref int end,
            ref string[] output, ref int nOutput)
        {
            nOutput = 0;
            int tempEnd;
            for (tempEnd = start + 1; tempEnd < nInput; tempEnd++)
            {
                if (input[tempEnd] == ")")
                {
                    break;
                }

                output[nOutput++] = input[tempEnd];
            }
            if (tempEnd < nInput)
                end = tempEnd + 1;
            else
                end = tempEnd;
        }

        /// <summary>
        /// Splits at the first ",": tokens before it go to outputA and every token after it to
        /// outputB, so "3", ",", "4" gives A = "3" and B = "4". With no comma, i ends at nInput and
        /// the increment pushes it past the end, leaving outputB empty and throwing SyntaxError. A
        /// trailing comma throws the same way.
        /// </summary>
        private static void CopyPolPara(
            string[] input, int nInput,
            ref string[] outputA, ref int nOutputA,
            ref string[] outputB, ref int nOutputB)
        {
            nOutputA = 0;
            int i;
            for (i = 0; i < nInput; i++)
            {
                if (input[i] == ",")
                    break;
                
                outputA[nOutputA++] = input[i];
            }

            nOutputB = 0;
            i++;
            while (i < nInput)
            {
                outputB[nOutputB++] = input[i++];
            }

            if (nOutputB <= 0)
                throw new SyntaxError();
        }

        private static void EvalDISTR1(ref string[] token, ref int nToken, ref int i)
        {
            //Copy arguments
            string[] retTokenA=new string[79];
            int nRetTokenA=0;
            int start = i;
            int end=0;
            CopyPol(token, nToken, start, ref end, ref retTokenA, ref nRetTokenA);

            bool checkDegree=false;
            Fraction A = InternalProcess.Eval.EvalSimpleString(retTokenA, nRetTokenA, ref checkDegree);
            
            // Token form of the integrand e^(-X²/2), the standard normal density without its
            // 1/√(2π) factor, which is divided in after integration.
            string[] retToken=new string[10];
            int nRetToken=0;
            retToken[nRetToken++]="[e^]";
            retToken[nRetToken++]="(";
            retToken[nRetToken++]="-";
            retToken[nRetToken++]="(X)";
            retToken[nRetToken++]="[x²]";
            retToken[nRetToken++]="[:]";
            retToken[nRetToken++]="2";
            retToken[nRetToken++]=")";

            // The integral from 0 to A divided by √(2π) (about 2.5066) is the area between 0 and
            // A. Adding 0.5 turns it into the probability of a standard normal value not exceeding
            // A, so A = 0 yields 0.5.
            Fraction buf = Integration.Eval(retToken, nRetToken, Fraction.num0, A);
            buf/= MathFraction.Sqrt((Fraction)2 * (Fraction)System.Math.PI);
            buf+=(Fraction)0.5;

            string ret = "&"+buf.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        private static void EvalDISTR2(ref string[] token, ref int nToken, ref int i)
        {
            //Copy arguments
            string[] retTokenA=new string[79];
            int nRetTokenA=0;
            int start = i;
            int end=0;
            CopyPol(token, nToken, start, ref end, ref retTokenA, ref nRetTokenA);

            bool checkDegree=false;
            Fraction A = InternalProcess.Eval.EvalSimpleString(retTokenA, nRetTokenA, ref checkDegree);
            
            string[] retToken=new string[10];
            int nRetToken=0;
            retToken[nRetToken++]="[e^]";
            retToken[nRetToken++]="(";
            retToken[nRetToken++]="-";
            retToken[nRetToken++]="(X)";
            retToken[nRetToken++]="[x²]";
            retToken[nRetToken++]="[:]";
            retToken[nRetToken++]="2";
            retToken[nRetToken++]=")";

            // Without the 0.5 offset this is only the area between 0 and A, so A = 0 yields 0.
            Fraction buf = Integration.Eval(retToken, nRetToken, Fraction.num0, A);
            buf/= MathFraction.Sqrt((Fraction)2 * (Fraction)System.Math.PI);

            string ret = "&"+buf.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        private static void EvalDISTR3(ref string[] token, ref int nToken, ref int i)
        {
            //Copy arguments
            string[] retTokenA=new string[79];
            int nRetTokenA=0;
            int start = i;
            int end=0;
            CopyPol(token, nToken, start, ref end, ref retTokenA, ref nRetTokenA);

            bool checkDegree=false;
            Fraction A = InternalProcess.Eval.EvalSimpleString(retTokenA, nRetTokenA, ref checkDegree);
            
            string[] retToken=new string[10];
            int nRetToken=0;
            retToken[nRetToken++]="[e^]";
            retToken[nRetToken++]="(";
            retToken[nRetToken++]="-";
            retToken[nRetToken++]="(X)";
            retToken[nRetToken++]="[x²]";
            retToken[nRetToken++]="[:]";
            retToken[nRetToken++]="2";
            retToken[nRetToken++]=")";

            Fraction buf = Integration.Eval(retToken, nRetToken, Fraction.num0, A);
            buf/= MathFraction.Sqrt((Fraction)2 * (Fraction)System.Math.PI);
            // Subtracting the area from 0.5 gives the upper-tail probability of a value above A; A
            // = 0 yields 0.5.
            buf=(Fraction)0.5 - buf;

            string ret = "&"+buf.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        private static void EvalPol(ref string[] token, ref int nToken, ref int i)
        {
            //Copy arguments
            string[] retToken=new string[79];
            int nRetToken=0;
            int start = i;
            int end=0;
            CopyPol(token, nToken, start, ref end, ref retToken, ref nRetToken);

            string[] retTokenA=new string[79];
            int nRetTokenA=0;
            string[] retTokenB=new string[79];
            int nRetTokenB=0;
            CopyPolPara(retToken, nRetToken, ref retTokenA, ref nRetTokenA, ref retTokenB, ref nRetTokenB);

            bool checkDegree=false;
            Fraction A=InternalProcess.Eval.EvalSimpleString(retTokenA, nRetTokenA, ref checkDegree);
            Fraction B=InternalProcess.Eval.EvalSimpleString(retTokenB, nRetTokenB, ref checkDegree);

            // Distance of the point (A, B) from the origin: A = 3, B = 4 gives √25 = 5.
            Fraction buf = MathFraction.Sqrt(A * A + B * B);

            string ret = "&" + buf.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }

        private static void EvalRec(ref string[] token, ref int nToken, ref int i)
        {
            //Copy arguments
            string[] retToken=new string[79];
            int nRetToken=0;
            int start = i;
            int end=0;
            CopyPol(token, nToken, start, ref end, ref retToken, ref nRetToken);

            string[] retTokenA=new string[79];
            int nRetTokenA=0;
            string[] retTokenB=new string[79];
            int nRetTokenB=0;
            CopyPolPara(retToken, nRetToken, ref retTokenA, ref nRetTokenA, ref retTokenB, ref nRetTokenB);

            bool checkDegree=false;
            Fraction A=InternalProcess.Eval.EvalSimpleString(retTokenA, nRetTokenA, ref checkDegree);
            Fraction B=InternalProcess.Eval.EvalSimpleString(retTokenB, nRetTokenB, ref checkDegree);

            // Multiplies A by the cosine of B as computed by MathFraction.Cos; A = 2, B = 0 gives
            // 2.
            Fraction buf=(A * MathFraction.Cos(B));

            string ret = "&" + buf.ToString();
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, ret);
        }


        public static void Eval(ref string[] token, ref int nToken)
        {
            // The handlers leave i unchanged. The replacement token now at i matches none of the
            // five names, so the else branch steps past it on the next pass.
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
