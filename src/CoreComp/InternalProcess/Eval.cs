/*
 * Turns a tokenized input line into a result and stores it. EvalColon splits the tokens at "(:)"
 * separators into a Ring; when rng.isOnlyOne holds, it passes the whole line to EvalEqual instead.
 * EvalEqual handles an optional "target (=) expression" form and sets StaMemoryComp.Ans. EvalSTO
 * strips a trailing store target. EvalString runs the operand, constant and brace passes, and
 * EvalSimpleString runs the function passes until one token remains, which is parsed into a
 * Fraction.
 */
using System;

using MIVIREX.BaseCode;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreComp.InternalProcess
{
    public class Eval
    {
        /// <summary>
        /// Holds what EvalPercent.Eval returned in the latest EvalSimpleString call; being static,
        /// each evaluation overwrites it.
        /// </summary>
        public static int iPercent;

        /// <summary>
        /// Any other first token returns false without checking the count; with the three listed
        /// ones, any extra token throws SyntaxError.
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

        public static bool EvalColon(string[] input, int nInput, ref Ring ring)
        {
            if (input[0] == "(:)") throw new SyntaxError();
            Ring rng = new Ring();
            int i = 0;
            string[] token = new string[79];
            int nToken =0;
            // Tokens are copied into the current segment until a "(:)" follows; the separator is
            // skipped, the segment is added to rng, and the count is reset so the buffer refills
            // from index zero. For "a (:) b" this adds ["a"] and then ["b"].
            while (i < nInput)
            {
                token[nToken++] = input[i++];
                if (i < nInput && input[i] == "(:)")
                {
                    i++;
                    rng.Add(token, nToken);
                    nToken = 0;
                }
            }
            rng.Add(token, nToken);
            // In this case the caller's ring is left as it was, and false tells the caller there
            // are no segments to go through.
            if (rng.isOnlyOne)
            {
                EvalEqual(input, nInput);
                return false;
            }
            ring = rng;
            return true;
        }

        public static void EvalEqual(string[] input, int nInput)
        {
            Fraction result;
            // nInput > 2 guarantees at least one token after "(=)". An unknown target from
            // checkEqual throws SyntaxError.
            if(nInput>2 && input[1] == "(=)")
            {
                STOStyle ssTemp = StaMemoryComp.checkEqual(input[0]);
                if (ssTemp != STOStyle.None)
                {
                    string[] strTemp = new string[79];
                    int nSubStr = nInput - 2;
                    for (int i = 0; i < nSubStr; i++)
                    {
                        strTemp[i] = input[i + 2];
                    }
                    result = Eval.EvalSTO(strTemp, nSubStr);
                    
                    StaMemoryComp.memorySTO(result, ssTemp);
                }
                else throw new SyntaxError();
            }
            else
            {
                result = EvalSTO(input, nInput);
            }
            StaMemoryComp.Ans = result;
        }

        public static Fraction EvalSTO(string[] input, int nInput)
        {
            Fraction result;
            // nInput must be at least 1, because the last token is read first. If that token is a
            // store target, only the tokens before it are evaluated, and the result is both stored
            // and returned.
            STOStyle ssTemp = StaMemoryComp.checkSTO(input[nInput - 1]);
       
            if (ssTemp != STOStyle.None)
            {
                result = Eval.EvalString(input, nInput - 1);
                StaMemoryComp.memorySTO(result, ssTemp);
            }
            else 
                result = Eval.EvalString(input , nInput);  
            return result;
        }

        public static Fraction EvalString(string[] input, int nInput)
        {
            bool isDegree;
            string[] token = new string[79];
            int nToken = nInput;
            // Work on a copy so the caller's array is not rewritten by the passes; more than 79
            // tokens overrun the buffer and throw.
            for (int i = 0; i < nInput; i++) token[i] = input[i];
            EvalDiffer.Eval(ref token,ref nToken);

            string[] newToken = new string[79];
            int nNewToken = nToken;
            for (int i = 0; i < nToken; i++) newToken[i] = token[i];
            EvalOperand.Eval(token, nToken, ref newToken, ref nNewToken);
            EvalConstant.Eval(ref newToken, ref nNewToken);

            EvalOpenBrace.Eval(ref newToken, ref nNewToken);


            isDegree = false;
            Fraction result = Eval.EvalSimpleString(newToken, nNewToken, ref isDegree);
            result.inDegree = Convert.ToInt32(isDegree);

            return result;
        }

        public static Fraction EvalSimpleString(string[] input, int nInput, ref bool checkDegree)
        {
            string[] token = new string[79];
            int nToken = nInput;

            for (int i = 0; i < nInput; i++) token[i] = input[i];
            // The passes run in this fixed order, and each one folds operators into result tokens,
            // so reordering them changes which operators are applied first.
            EvalFunction1.Eval(ref token, ref nToken);
            EvalFunction2.Eval(ref token, ref nToken);
            EvalFunction3.Eval(ref token, ref nToken);
            EvalFunction4.Eval(ref token, ref nToken);
            EvalFunction5.Eval(ref token, ref nToken);
            EvalFunction6.Eval(ref token, ref nToken);
            EvalFunction7.Eval(ref token, ref nToken);
            EvalFunction8.Eval(ref token, ref nToken);
            iPercent = EvalPercent.Eval(ref token, ref nToken);
            if (iPercent == 0)
            {
                EvalFunction10.Eval(ref token, ref nToken);
                EvalFunction11.Eval(ref token, ref nToken);
            }

            // Exactly one token must remain after all passes, or the line is rejected.
            if (nToken > 1)
                throw new SyntaxError();

            checkDegree = false;
            // The backtick is stripped before parsing and reported through checkDegree.
            if (token[0].Contains("`"))
            {
                checkDegree = true;
                token[0] = token[0].Replace("`", "");
            }


            Fraction value = new Fraction(token[0]);

            return value;
        }
    }
}
