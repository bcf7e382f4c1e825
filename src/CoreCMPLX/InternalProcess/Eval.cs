/*
 * Evaluates one tokenized complex-mode input line and writes the outcome into the shared registers
 * of StaMemoryCmplx. EvalColon splits the tokens on "(:)". It either hands several statements back
 * to the caller or evaluates a single one through EvalEqual. EvalEqual handles a leading "(L) (=)"
 * assignment and EvalSTO a trailing store token, and both end in EvalString. EvalString runs the
 * operand, constant and brace passes, then EvalSimpleString runs the operator passes until one
 * token remains and turns it into a CmplxNumber.
 */
using System;
using System.Linq;
using MIVIREX.BaseCode;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    // 실제 연산이 일어나는 부분
    public class Eval
    {
        /// <summary>
        /// Returns true when the line is [MCL], [Mode] or [All] standing alone; one of these
        /// followed by any other token is a SyntaxError, and any other first token gives false.
        /// input must hold at least one token.
        /// </summary>
        public static bool findCLR(string[] input, int nInput)
        {
            // [Mcl]
            if (input[0] == "[MCL]")
            {
                if (nInput > 1) throw new SyntaxError();
                else return true;
            }

            // [MODE]
            if (input[0] == "[Mode]")
            {
                if (nInput > 1) throw new SyntaxError();
                else return true;
            }

            // [ALL]
            if (input[0] == "[All]")
            {
                if (nInput > 1) throw new SyntaxError();
                else return true;
            }

            return false;
        }

        #region Colon
        // " : "을 포함하는 연산을 수행한다.
        // CmplxCalc의 EvalColon을 통해서만 접근이 가능하다.
        public static bool EvalColon(string[] input, int nInput, ref Ring ring)
        {
            // A line may not start with the separator, because its first segment would be empty.
            if (input[0] == "(:)") throw new MIVIREX.Exceptions.SyntaxError();

            // 값을 읽어들인다.
            Ring tempRing = new Ring();
            // item walks input while itemCnt fills temp with the current segment; each "(:)"
            // closes the segment and is itself dropped, so tokens 1 (:) 2 give segments [1] and
            // [2].
            int item = 0;
            string[] temp = new string[79];
            int itemCnt = 0;
            while (item < nInput)
            {
                temp[itemCnt++] = input[item++];
                if (item < nInput && input[item] == "(:)")
                {
                    item++;
                    tempRing.Add(temp, itemCnt);
                    itemCnt = 0;
                }
            }
            // The last segment has no separator after it, so it is added after the loop.
            tempRing.Add(temp, itemCnt);

            // Colon 이 포함되지 않았을 경우
            if (tempRing.isOnlyOne)
            {
                // A single statement is evaluated here, and false tells the caller nothing is left
                // to run; with several, ring receives the segments and true leaves their
                // evaluation to the caller.
                EvalEqual(input, nInput);
                return false;
            }
            // Colon 이 포함된 경우.
            else
            {
                ring = tempRing;
                return true;
            }
        }
        #endregion

        #region Equal
        public static void EvalEqual(string[] input, int nInput)
        {
            CmplxNumber result;
            // An assignment needs a target, "(=)" and at least one value token, e.g. (A) (=) 3; a
            // target that checkEqual rejects is a SyntaxError.
            if (nInput > 2 && input[1] == "(=)")
            {
                STOStyle stoStyle = StaMemoryCmplx.checkEqual(input[0]);
                if (stoStyle != STOStyle.None)
                {
                    // 임시 텀을 생성하고
                    string[] temp = new string[79];
                    // The value part is tokens 2 onward, so a trailing store token still works:
                    // (A) (=) 3 [STO_B] stores 3 in B, then in A.
                    int tempCnt = nInput - 2;
                    for(int i = 0; i < tempCnt; i++)
                    {
                        temp[i] = input[i + 2];
                    }

                    result = EvalSTO(temp, tempCnt);
                    StaMemoryCmplx.memorySTO(result, stoStyle);
                }
                else
                    throw new MIVIREX.Exceptions.SyntaxError();
            }
            else
            result = EvalSTO(input, nInput);
            // Ans is set after any store, so it holds the value of the statement just run.
            StaMemoryCmplx.Ans = result;
        }
        #endregion

        /// <summary>
        /// Looks only at the last token: for [M+], [M-] or [STO_x] the tokens before it are
        /// evaluated and stored or added, e.g. 2 [M+] adds 2 to M; the value is returned either
        /// way.
        /// </summary>
        public static CmplxNumber EvalSTO(string[] input, int nInput)
        {
            // STO를 찾고 숫자를 찾아서 기억시킨다.
            STOStyle stoStyle = StaMemoryCmplx.checkSTO(input[nInput - 1]);

            CmplxNumber result;
            if (stoStyle != STOStyle.None)
            {
                result = EvalString(input, nInput - 1);
                StaMemoryCmplx.memorySTO(result, stoStyle);
            }
            else
            {
                result = EvalString(input, nInput);
            }
            return result;
        }

        #region EvalString
        public static CmplxNumber EvalString(string[] input, int nInput)
        {
            bool checkDegree_Radian;

            // 앞뒤 잉여수식 정리 전 백업 텀
            string[] temp = new string[79];
            // The operand, constant and open-brace passes run in this order, each writing its
            // result back into temp and nTemp.
            int nTemp = nInput;
            for (int i = 0; i < nInput; i++) temp[i] = input[i];
            EvalOperand.Eval(input, nInput, ref temp, ref nTemp);
            EvalConstant.Eval(ref temp, ref nTemp);
            EvalOpenBrace.Eval(ref temp, ref nTemp);
  
            checkDegree_Radian = false;
            CmplxNumber output = EvalSimpleString(temp, nTemp, ref checkDegree_Radian);
            // 허수부가 있으면 각도 표시 안 함
            if (output.Image != Fraction.num0)
            {
                // A result with a nonzero imaginary part is never flagged as an angle, even if a
                // degree mark survived.
                checkDegree_Radian = false;
            }
            // inDegree is 1 for a degree-marked real result and 0 otherwise.
            output.inDegree = Convert.ToInt32(checkDegree_Radian);
            return output;
        }

        public static CmplxNumber EvalSimpleString(string[] input, int nInput, ref bool checkDegree)
        {
            // Copy string
            string[] token = new string[79];
            // The passes work on a copy, so the caller's array keeps its tokens.
            int nToken = nInput;
            for (int i = 0; i < nInput; i++) token[i] = input[i];

            // Eval all
            EvalFunction2.Eval(ref token, ref nToken);
            EvalFunction3.Eval(ref token, ref nToken);
            EvalFunction4.Eval(ref token, ref nToken);
            EvalFunction5.Eval(ref token, ref nToken);
            EvalFunction6.Eval(ref token, ref nToken);
            EvalFunction7.Eval(ref token, ref nToken);
            EvalFunction8.Eval(ref token, ref nToken);
            EvalFunction10.Eval(ref token, ref nToken);
            EvalFunction11.Eval(ref token, ref nToken);
            int nDaiso = EvalFunction14.Eval(ref token, ref nToken);

            // A well-formed expression collapses to exactly one token; anything left over is a
            // SyntaxError.
            if (nToken > 1) throw new Exceptions.SyntaxError();

            //  각도 검사 anglecheck & 수식에서 각도표시 제외
            checkDegree = false;
            // The backtick degree mark is stripped before parsing and reported only through
            // checkDegree.
            if (token[0].Contains("`"))
            {
                checkDegree = true;
                token[0] = token[0].Replace("`", "");
            }

            // 합친 값을 돌려주며
            return new CmplxNumber(token[0]){ inDaiSo = nDaiso };
        }

        #endregion
    }
}
