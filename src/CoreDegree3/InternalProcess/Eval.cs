/*
 * Evaluates one tokenized input line to a Fraction. EvalColon splits the line at "(:)" tokens into
 * a Ring, or evaluates it directly when the ring reports a single statement. EvalEqual handles an
 * "X (=) expr" assignment and EvalSTO a trailing store token; both reach EvalString, and EvalEqual
 * writes the result to StaMemoryDegree3.Ans. EvalString runs the operand, constant and brace
 * passes, then EvalSimpleString runs the function passes, each rewriting the token array until one
 * token remains.
 */
using System;
using MIVIREX.BaseCode;
using MIVIREX.Exceptions;

using MIVIREX.Core;

namespace MIVIREX.CoreDegree3.InternalProcess
{
	public class Eval
	{
		/// <summary>
		/// Returns true for a line starting with [MCL], [Mode] or [All], and any token after it
		/// throws SyntaxError. Any other first token returns false.
		/// </summary>
		public static bool findCLR(string[] input, int nInput)
		{
            if (input[0] == "[MCL]")
            {
                if (nInput > 1 ) throw new SyntaxError();
                return true;
            }
            if (input[0] == "[Mode]")
            {
                if ( nInput > 1 ) throw new SyntaxError();
                return true;
            }
            if (input[0] == "[All]")
            {
                if (nInput > 1) throw new SyntaxError();
                return true;
            }

			return false;
		}

        public static bool EvalColon(string[] input, int nInput, ref Ring ring)
        {
			// A leading separator is rejected. A trailing one ends with tempRing.Add called with a
			// length of 0.
			if (input[0] == "(:)") throw new SyntaxError();
            Ring tempRing = new Ring();
            int vt = 0;
            // One 79-slot buffer is reused for every segment, with vt2 restarting at 0 after each
            // Add.
            string[] input2 = new string[79];
            int vt2 = 0;
            while (vt < nInput)
            {
                input2[vt2++] = input[vt++];
                if (vt < nInput && input[vt] == "(:)")
                {
                    vt++;
                    tempRing.Add(input2, vt2);
                    vt2 = 0;
                }
            }
            tempRing.Add(input2, vt2);
            // With a single statement, the whole original input is evaluated at once, ring is left
            // untouched and false signals that direct evaluation.
            if (tempRing.isOnlyOne)
            {
                EvalEqual(input, nInput);
                return false;
            }
            
            ring = tempRing;
            return true;
        }

        public static void EvalEqual(string[] input, int nInput)
        {
            Fraction temp;
            // Both stores can apply: a store token at the end is written first inside EvalSTO,
            // then the target before (=) gets the same value.
            if (nInput > 2 && input[1] == "(=)")
            {
                STOStyle k = StaMemoryDegree3.checkEqual(input[0]);
                if (k != STOStyle.None)
                {
                    string[] input2 = new string[79];
                    int length2 = nInput - 2;
                    for (int i = 0; i < length2; i++)
                    {
                        input2[i] = input[i + 2];
                    }
                    temp = EvalSTO(input2, length2);

                    StaMemoryDegree3.memorySTO(temp, k);
                }
                else throw new SyntaxError();
            }
            else temp = EvalSTO(input, nInput);
            
            // Ans is set for every evaluation, stored or not. A SyntaxError thrown earlier leaves
            // Ans unchanged.
            StaMemoryDegree3.Ans = temp;
        }

        public static Fraction EvalSTO(string[] input, int nInput)
        {
            // The last token is checked as a store target. If it is one, only the tokens before it
            // are evaluated.
            STOStyle k = StaMemoryDegree3.checkSTO(input[nInput - 1]);
            Fraction temp;
            if (k != STOStyle.None)
            {
                temp = EvalString(input, nInput - 1);

                StaMemoryDegree3.memorySTO(temp, k);
            }
            else temp = EvalString(input, nInput);
            return temp;
        }

        public static Fraction EvalString(string[] input, int nInput)
        {
            bool isDegree;
            string[] token = new string[79];
            int nToken = nInput;
            for (int i = 0; i < nInput; i++) token[i] = input[i];

            EvalOperand.Eval(input, nInput, ref token, ref nToken);
            EvalConstant.Eval(ref token, ref nToken);
            EvalOpenBrace.Eval(ref token, ref nToken);
            
            isDegree = false;
            Fraction result = EvalSimpleString(token, nToken, ref isDegree);
            // inDegree becomes 1 when the final token carried the '`' degree marker, otherwise 0.
            result.inDegree = Convert.ToInt32(isDegree);
            return result;
        }

        public static Fraction EvalSimpleString(string[] input, int nInput, ref bool checkDegree)
        {
            string[] token = new string[79];
            int nToken = nInput;
            for (int i = 0; i < nInput; i++) token[i] = input[i];

            // Each pass rewrites token and nToken in place and the next pass works on its output,
            // so this order is the order in which these operation kinds are reduced.
            EvalFunction2.Eval(ref token, ref nToken);
            EvalFunction3.Eval(ref token, ref nToken);
            EvalFunction4.Eval(ref token, ref nToken);
            EvalFunction5.Eval(ref token, ref nToken);
            EvalFunction6.Eval(ref token, ref nToken);
            EvalFunction7.Eval(ref token, ref nToken);
            EvalFunction8.Eval(ref token, ref nToken);
            EvalFunction10.Eval(ref token, ref nToken);
            EvalFunction11.Eval(ref token, ref nToken);
            // More than one remaining token means the passes could not reduce the expression,
            // which is a syntax error.
            if (nToken > 1) throw new SyntaxError();
            
            checkDegree = false;
            // The '`' marker is stripped before parsing and reported to the caller through
            // checkDegree.
            if (token[0].Contains("`"))
            {
                checkDegree = true;
                token[0] = token[0].Replace("`", "");
            }
            Fraction temp = new Fraction(token[0]);
            
            return temp;
        }
		
	}
}
