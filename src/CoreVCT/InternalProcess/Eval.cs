/*
 * Evaluates one line of vector-mode tokens to a Vector. EvalEqual handles an optional leading
 * "target (=)". EvalSTO handles an optional trailing store target, and EvalString runs the
 * operand, constant and bracket passes before EvalSimpleString. Every pass edits a 79-slot copy in
 * place, so each one sees what the earlier passes produced.
 */
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess
{
    public class Eval
    {
        public static int iPercent;

        /// <summary>
        /// Returns true when the line starts with [MCL], [Mode] or [All], which must stand alone;
        /// any further token is a SyntaxError. Any other first token returns false.
        /// </summary>
        public static bool findCLR(string[] input,int nInput)
        {
            if (input[0] == "[MCL]")
            {
                if (nInput > 1) throw new MIVIREX.Exceptions.SyntaxError();
                return true;
            }
            else if (input[0] == "[Mode]")
            {
                if (nInput > 1) throw new MIVIREX.Exceptions.SyntaxError();
                return true;
            }
            else if (input[0] == "[All]")
            {
                if (nInput > 1) throw new MIVIREX.Exceptions.SyntaxError();

                return true;
            }
            else
                return false;
        }

        public static Vector EvalEqual(string[] input,int nInput)
        {
            Vector rs;//result
            // For target (=) expr, checkEqual must recognise the target, or the line is a
            // SyntaxError. Because EvalSTO runs first, a line with both a leading and a trailing
            // target stores into the trailing one first.
            if (nInput > 2 && input[1] == "(=)")//check "(=)" to STO
            {
                STOStyle STO = StaMemoryVct.checkEqual(input[0]);
                if (STO != STOStyle.None)
                {
                    string[] inputAfter = new string[79];
                    int nInputAfter = nInput - 2;
                    for (int i = 0; i < nInputAfter; i++)
                    {
                        inputAfter[i] = input[i + 2];
                    }
                    rs = EvalSTO(inputAfter, nInputAfter);
                    StaMemoryVct.memorySTO(rs, STO);
                      
                }
                else throw new MIVIREX.Exceptions.SyntaxError();
                
            }
            else rs = EvalSTO(input, nInput);
            

            // A result whose n is 1 goes to Ans, and any other goes to VectorAns.
            if (rs.n == 1) StaMemoryVct.Ans = rs;
            else StaMemoryVct.VectorAns = rs;
            return rs;
        }
        public static Vector EvalSTO(string[] input,int nInput)//for STO
        {
            // If the last token is a store target, it is dropped from evaluation and the result is
            // also stored there.
            STOStyle STO = StaMemoryVct.checkSTO(input[nInput - 1]);
            Vector rs;
            if (STO != STOStyle.None)
            {
                rs = EvalString(input, nInput - 1);
                StaMemoryVct.memorySTO(rs, STO);
            }
            else rs = EvalString(input, nInput);


            return rs;
        }

        public static Vector EvalString(string[] input,int nInput)
        {
            string[] output = new string[79];//max input string = 79
            int nOutput = nInput;
            for (int i = 0; i < nInput; i++)
                output[i] = input[i];

            // EvalOperand reads the original input and writes into output, which already holds a
            // copy of it.
            EvalOperand.Eval(input, nInput, ref output, ref nOutput); // number,variable,simple variable

            EvalConstant.Eval(ref output, ref nOutput);//pi
            
            EvalOpenBrace.Eval(ref output, ref nOutput);// parentheses

            Vector rs = EvalSimpleString(output, nOutput);

            return rs;
        }
        public static Vector EvalSimpleString(string[] input,int nInput)
        {
            string[] output = new string[79];//max input string = 79

            int nOutput = nInput;

            for (int i = 0; i < nInput; i++)
                output[i] = input[i];
            //function have 1 parameter
            //eval from high priority to low priority
            //case-sensitive




            //unit coefficient
            EvalFunction1.Eval(ref output, ref nOutput);

            //function type C
            EvalFunction2.Eval(ref output, ref nOutput);

            //function type C and !
            EvalFunction3.Eval(ref output, ref nOutput);

            //fraction
            EvalFunction4.Eval(ref output, ref nOutput);

            //eval constant
            EvalFunction5.Eval(ref output, ref nOutput);

            //function type B
            EvalFunction6.Eval(ref output, ref nOutput);

            //abbreviated 2
            EvalFunction7.Eval(ref output, ref nOutput);

            //abbreviated 1
            EvalFunction8.Eval(ref output, ref nOutput);

            //function type A
            EvalFunction9.Eval(ref output, ref nOutput);

            EvalFunction10.Eval(ref output, ref nOutput);
            // '*', '/'
            EvalFunction11.Eval(ref output, ref nOutput);

            // The percent pass's return value is kept in iPercent. Only when it is 0 do the
            // EvalFunction10 and '*', '/' passes run a second time.
            iPercent = EvalPercent.Eval(ref output, ref nOutput);
            if (iPercent == 0)
            {
                EvalFunction10.Eval(ref output, ref nOutput);
                // '*', '/'
                EvalFunction11.Eval(ref output, ref nOutput);
            }

            // A line that the passes cannot reduce to a single token is a SyntaxError.
            if (nOutput > 1) throw new MIVIREX.Exceptions.SyntaxError();

            Vector result = new Vector(output[0]);
            return result;
        }
    }

    public class AddAfter
    {
        private static bool ListMustAdd(string token)
        {
            if (token == "[sqrt]") return true;
            else if (token == "[cuberoot]") return true;
            else if (token == "[lg]") return true;
            else if (token == "[10^]") return true;
            else if (token == "[e^]") return true;
            else if (token == "[ln]") return true;
            else if (token == "[sin]") return true;
            else if (token == "[cos]") return true;
            else if (token == "[tan]") return true;
            else if (token == "[arcsin]") return true;
            else if (token == "[arccos]") return true;
            else if (token == "[arctan]") return true;
            else return false;
        }
        /// <summary>
        /// Returns false whenever "(:)" appears anywhere in the line. Otherwise it returns true
        /// only if the last token is one of the twelve function names in ListMustAdd.
        /// </summary>
        public static bool Check(string[] input,int nInput)
        {
            for (int i = 0; i < nInput; i++) if (input[i] == "(:)") return false;
            return ListMustAdd(input[nInput - 1]);
        }
    }
}
