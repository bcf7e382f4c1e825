/*
 * Turns an SD-mode token list into Fraction results and stores them. EvalColon splits a statement
 * list on "(:)" into a Ring, or passes a single statement to EvalEqual. EvalEqual handles a
 * leading "variable (=)" assignment and writes every result to StaMemorySd.Ans, while EvalSTO
 * handles a trailing store token. EvalString runs the operand, constant and parenthesis passes,
 * and EvalSimpleString then reduces the list with the function passes to one value token. EvalStat
 * reads a data item as a value and a frequency.
 */
using System;

using MIVIREX.BaseCode;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreSD.InternalProcess
{
    public class Eval
    {
        /// <summary>
        /// Tokens before the first ";" form the value and tokens after it the frequency, so "5",
        /// ";", "3" gives value 5 and frequency 3. With no ";", or nothing after it, the frequency
        /// is 1.
        /// </summary>
        public static void EvalStat(string[] input, int nInput, ref Fraction value, ref Fraction freq)
        {
            string[] inputPart1 = new string[79];
            int nInputPart1 = 0;
            string[] inputPart2 = new string[79];
            int nInputPart2 = 0;
            int i = 0;
            for (; i < nInput; i++)
            {
                if (input[i] == ";")
                {
                    break;
                }
                inputPart1[nInputPart1++] = input[i];
            }
            for (int j = i + 1; j < nInput; j++)
            {
                inputPart2[nInputPart2++] = input[j];
            }

            value = EvalString(inputPart1, nInputPart1);
            if (nInputPart2 == 0)
                freq = (Fraction)1;
            else
                freq = EvalString(inputPart2, nInputPart2);
        }

        public static bool EvalColon(string[] input, int nInput, ref BaseCode.Ring ring)
        {
            if (input[0] == "(:)") throw new SyntaxError();

            BaseCode.Ring myRing = new BaseCode.Ring();
            int i = 0;
            string[] retString = new string[79];
            int nRetString = 0;

            while (i < nInput)
            {
                retString[nRetString++] = input[i++];
                if (i < nInput && input[i] == "(:)")
                {
                    i++;
                    myRing.Add(retString, nRetString);
                    nRetString = 0;
                }
            }
            myRing.Add(retString, nRetString);
            // A single segment is evaluated at once and false is returned, leaving ring untouched;
            // otherwise the caller receives the ring and true.
            if (myRing.isOnlyOne)
            {
                EvalEqual(input, nInput);
                return false;
            }
            ring = myRing;
            return true;
        }

        public static void EvalEqual(string[] input, int nInput)
        {
            Fraction result;
            // For "(A)", "(=)", expr, the right side is evaluated by EvalSTO and stored in A; that
            // right side may itself end in a store token. A first token that is not a variable
            // makes this form a SyntaxError.
            if (nInput > 2 && input[1] == "(=)")
            {
                STOStyle stoStyle = StaMemorySd.checkEqual(input[0]);
                if (stoStyle != STOStyle.None)
                {
                    string[] newInput = new string[79];
                    int inewInput = nInput - 2;
                    for (int i = 0; i < inewInput; i++)
                    {
                        newInput[i] = input[i + 2];
                    }
                    result = EvalSTO(newInput, inewInput);
                    StaMemorySd.memorySTO(result, stoStyle);
                }
                else throw new SyntaxError();
            }
            else result = EvalSTO(input, nInput);

            StaMemorySd.Ans=result;
        }

        public static Fraction EvalSTO(string[] input, int nInput)
        {
            // If the last token is "[M+]", "[M-]" or a "[STO_" token, it is left out of the
            // evaluation and the result is stored as that token names.
            STOStyle stoStyle = StaMemorySd.checkSTO(input[nInput - 1]);
            Fraction result;
            if (stoStyle != STOStyle.None)
            {
                result = EvalString(input, nInput - 1);
                StaMemorySd.memorySTO(result, stoStyle);
            }
            else
                result = EvalString(input, nInput);
            return result;
        }

        public static Fraction EvalString(string[] input, int nInput)
        {
            bool checkDegree;
            string[] newInput=new string[79];
            int nNewInput=nInput;
            for(int i=0;i<nInput;i++)
                newInput[i]=input[i];

            // The operand, constant and parenthesis passes run on the copy in this order before
            // EvalSimpleString finishes. inDegree is then set to 1 when the final token carried
            // "`" and to 0 otherwise.
            EvalOperand.Eval(input, nInput, ref newInput, ref nNewInput);
            EvalConstant.Eval(ref newInput, ref nNewInput);
            EvalOpenBrace.Eval(ref newInput, ref nNewInput);

            checkDegree = false;
            Fraction retVal = EvalSimpleString(newInput, nNewInput, ref checkDegree);
            retVal.inDegree = System.Convert.ToInt32(checkDegree);
            return retVal;
        }

        public static Fraction EvalSimpleString(string[] input, int nInput, ref bool checkDegree)
        {
            string[] newInput=new string[79];
            int nNewInput=nInput;
            for(int i=0;i<nInput;i++)
                newInput[i]=input[i];

            // The passes run in a fixed order that sets precedence; for example, EvalFunction10
            // reduces "[x]" and "[:]" before EvalFunction11 runs. Afterwards exactly one token
            // must remain, or SyntaxError is thrown.
            EvalFunction1.Eval(ref newInput, ref nNewInput);
            EvalFunction2.Eval(ref newInput, ref nNewInput);
            EvalFunction3.Eval(ref newInput, ref nNewInput);
            EvalFunction4.Eval(ref newInput, ref nNewInput);
            EvalFunction5.Eval(ref newInput, ref nNewInput);
            EvalFunction6.Eval(ref newInput, ref nNewInput);
            EvalFunction7.Eval(ref newInput, ref nNewInput);
            EvalFunction8.Eval(ref newInput, ref nNewInput);
            EvalFunction10.Eval(ref newInput, ref nNewInput);
            EvalFunction11.Eval(ref newInput, ref nNewInput);
            if (nNewInput > 1) throw new SyntaxError();

            checkDegree = false;
            if (newInput[0].Contains("`"))
            {
                checkDegree = true;
                newInput[0] = newInput[0].Replace("`", "");
            }
            Fraction retValue = new Fraction(newInput[0]);
            return retValue;
        }
    }
}
