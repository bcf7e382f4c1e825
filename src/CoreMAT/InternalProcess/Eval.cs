using System;
using MIVIREX.Exceptions;
 
namespace MIVIREX.CoreMAT.InternalProcess
{
    /// <summary>
    /// Matrix-mode evaluator: runs a token array through the operand, constant, brace and function
    /// passes and stores the outcome as Ans or MatrixAns.
    /// </summary>
    public class Eval
    {
        /// <summary>
        /// Count returned by the percent pass of the most recent EvalSimpleString call; zero means
        /// a second multiply/divide pass runs.
        /// </summary>
        public static Int32 iPercent;
 
        /// <summary>
        /// Returns true when the first token is a clear command; such a command must stand alone,
        /// so any extra token is a syntax error.
        /// </summary>
        public static bool findCLR(string[] input, Int32 nInput)
        {
            if (input[0] == "[MCL]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }
            else if (input[0] == "[Mode]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }
            else if (input[0] == "[All]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// A form "X (=) expr" evaluates expr and stores it in X; a target that checkEqual does not
        /// recognise is a syntax error.
        /// </summary>
        public static Matrix EvalEqual(string[] input, Int32 nInput)
        {
            Matrix temp;
            if ((nInput > 2) && (input[1] == "(=)"))
            {
                STOStyle checkStyle = StaMemoryMat.checkEqual(input[0]);
                if (checkStyle != STOStyle.None)
                {
                    // Copies tokens after the target and "(=)", e.g. 5 tokens become 3 starting at
                    // the expression.
                    String[] newInput = new String[79];
                    Int32 newnInput = nInput - 2;
                    for (Int32 i = 0; i < newnInput; ++i)
                    {
                        newInput[i] = input[i + 2];
                    }
                    temp = EvalSTO(newInput, newnInput);
                    StaMemoryMat.memorySTO(temp, checkStyle);
                }
                else throw new SyntaxError();
            }
            else
            {
                temp = EvalSTO(input, nInput);
            }
            // A result with n equal to 1 goes to Ans, any other goes to MatrixAns, so the two
            // answer slots never hold the same kind.
            if (temp.n == 1) StaMemoryMat.Ans = temp;
            else StaMemoryMat.MatrixAns = temp;
            return temp;
        }
 
        public static Matrix EvalSTO(string[] input, Int32 nInput)
        {
            // A trailing store token is stripped before evaluation and the value is then written
            // to that memory.
            STOStyle stoStyle = StaMemoryMat.checkSTO(input[nInput - 1]);
            Matrix result;
            if (stoStyle != STOStyle.None)
            {
                result = EvalString(input, nInput - 1);
                StaMemoryMat.memorySTO(result, stoStyle);
            }
            else
            {
                result = EvalString(input, nInput);
            }
            return result;
        }
 
        public static Matrix EvalString(string[] input, Int32 nInput)
        {
            // Working copy, so the passes below rewrite this array and leave the caller's input
            // untouched; 79 is the fixed token capacity.
            String[] token = new String[79];
            Int32 nToken = nInput;
            for (Int32 i = 0; i < nInput; ++i) token[i] = input[i];
            EvalOperand.Eval(input, nInput, ref token, ref nToken);
            EvalConstant.Eval(ref token, ref nToken);
            EvalOpenBrace.Eval(ref token, ref nToken);
            Matrix result = EvalSimpleString(token, nToken);
            return result;
        }
 
        public static Matrix EvalSimpleString(string[] input, Int32 nInput)
        {
            string[] token = new String[79];
            Int32 nToken = nInput;
            for (Int32 i = 0; i < nInput; ++i) token[i] = input[i];
            // Pass order sets precedence: each pass collapses its operators before the next one
            // sees the tokens.
            EvalFunction1.Eval(ref token, ref nToken);
            EvalFunction2.Eval(ref token, ref nToken);
            EvalFunction3.Eval(ref token, ref nToken);
            EvalFunction4.Eval(ref token, ref nToken);
            EvalFunction5.Eval(ref token, ref nToken);
            EvalFunction6.Eval(ref token, ref nToken);
            EvalFunction7.Eval(ref token, ref nToken);
            EvalFunction8.Eval(ref token, ref nToken);
            EvalFunction9.Eval(ref token, ref nToken);
            EvalFunction10.Eval(ref token, ref nToken);
            EvalFunction11.Eval(ref token, ref nToken);
            iPercent = EvalPercent.Eval(ref token, ref nToken);
            // Multiplication and division are redone only when no percent was found, since the
            // percent pass may leave new operands next to them.
            if (iPercent == 0)
            {
                EvalFunction10.Eval(ref token, ref nToken);
                EvalFunction11.Eval(ref token, ref nToken);
            }
            // A well-formed expression reduces to exactly one token; anything left over is a
            // syntax error.
            if (nToken > 1)
            {
                throw new SyntaxError();
            }
            Matrix result = new Matrix(token[0]);
            return result;
        }
    }
}
