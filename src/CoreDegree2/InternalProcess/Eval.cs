using System;
using System.Linq;
using MIVIREX.BaseCode;
using MIVIREX.CoreDegree2;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    public class Eval
    {
        /// <summary>
        /// MCL, Mode and All clear commands must be the only token, or they raise a syntax error.
        /// </summary>
        public static bool findCLR(string[] input, int nInput)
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
        /// Splits the input at "(:)" into a Ring of statements. A single statement is evaluated at
        /// once and false is returned. Otherwise ring is replaced and the statements are left to
        /// the caller.
        /// </summary>
        public static bool EvalColon(string[] input, int nInput, ref Ring ring) 
        {
            // A statement list may not start with a separator.
            if (input[0] == "(:)") throw new SyntaxError();
            Ring this_ring = new Ring();
            int i = 0;
            string[] token = new string[79];
            int unToken = 0;
            while (i < nInput) 
            {
                token[unToken++] = input[i++];
                if (i < nInput && input[i] == "(:)") 
                {
                    i++;
                    this_ring.Add(token, unToken);
                    unToken = 0;
                }
            }
            this_ring.Add(token, unToken);
            if (this_ring.isOnlyOne)
            {
                EvalEqual(input, nInput);
                return false;
            }
            else
            {
                ring = this_ring;
                return true;
            }
        }

        /// <summary>
        /// The form "X (=) expr" evaluates expr and stores it to X. It needs at least three tokens,
        /// and a left side that is not a variable is a syntax error. Ans is set in every successful
        /// case.
        /// </summary>
        public static void EvalEqual(string[] input, int nInput)
        {
            Fraction result;
            if (nInput > 2 && input[1] == "(=)")
            {
                STOStyle stoStyle = StaMemoryDegree2.checkEqual(input[0]);
                if (stoStyle != STOStyle.None)
                {
                    string[] new_input = new string[79];
                    int new_nInput = nInput - 2;
                    for (int i = 0; i < new_nInput; i++)
                    {
                        new_input[i] = input[i + 2];
                    }
                    result = EvalSTO(new_input, new_nInput);
                    StaMemoryDegree2.memorySTO(result, stoStyle);
                }
                else throw new SyntaxError();
            }
            else result = EvalSTO(input, nInput);
            StaMemoryDegree2.Ans = result;
        }

        /// <summary>
        /// A trailing STO token stores the value of everything before it. The value is still
        /// returned for Ans.
        /// </summary>
        public static Fraction EvalSTO(string[] input, int nInput) 
        {
            STOStyle stoStyle = StaMemoryDegree2.checkSTO(input[nInput - 1]);
            Fraction result;
            if (stoStyle != STOStyle.None)
            {
                result = EvalString(input, nInput - 1);
                StaMemoryDegree2.memorySTO(result, stoStyle);
            }
            else result = EvalString(input, nInput);
            return result;
        }

        /// <summary>
        /// Operands, constants and bracket groups are resolved first, then the flat string is
        /// reduced. inDegree is 1 when the final value carried a degree mark.
        /// </summary>
        public static Fraction EvalString(string[] input, int nInput)
        {
            bool checkDegree;
            string[] new_input = new string[79];
            int new_nInput = nInput;
            for (int i = 0; i < nInput; i++) new_input[i] = input[i];

            // 1
            EvalOperand.Eval(input, nInput, ref new_input, ref new_nInput);
            EvalConstant.Eval(ref new_input, ref new_nInput);
            EvalOpenBrace.Eval(ref new_input, ref new_nInput);

            // 2
            checkDegree = false;
            Fraction result = EvalSimpleString(new_input, new_nInput, ref checkDegree);
            result.inDegree = Convert.ToInt32(checkDegree);
            return result;
        }

        /// <summary>
        /// Works on a copy, and the reduction passes run in a fixed order. The string must reduce
        /// to one token, or it is a syntax error.
        /// </summary>
        public static Fraction EvalSimpleString(string[] input, int nInput, ref bool checkDegree) 
        {
            // 1
            string[] new_input = new string[79];
            int new_nInput = nInput;
            for (int i = 0; i < nInput; i++) new_input[i] = input[i];

            // 2
            EvalFunction2.Eval(ref new_input, ref new_nInput);
            EvalFunction3.Eval(ref new_input, ref new_nInput);
            EvalFunction4.Eval(ref new_input, ref new_nInput);
            EvalFunction5.Eval(ref new_input, ref new_nInput);
            EvalFunction6.Eval(ref new_input, ref new_nInput);
            EvalFunction7.Eval(ref new_input, ref new_nInput);
            EvalFunction8.Eval(ref new_input, ref new_nInput);
            EvalFunction10.Eval(ref new_input, ref new_nInput);
            EvalFunction11.Eval(ref new_input, ref new_nInput);
            if (new_nInput > 1) throw new SyntaxError();

            // 3
            checkDegree = false;
            if (new_input[0].Contains("`"))
            {
                checkDegree = true;
                new_input[0] = new_input[0].Replace("`", "");
            }
            Fraction result = new Fraction(new_input[0]);
            return result;
        }
    }
}
