using System;
using MIVIREX.CoreBase;
using MIVIREX.CoreBase.InternalProcess;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase.InternalProcess
{
    public class Eval
    {
        public static int iPercent = 0;

        /// <summary>
        /// Memory-clear commands must stand alone; any extra token is a syntax error.
        /// </summary>
        public static bool findCLR(string[] input, int nInput)
        {
            if (input[0] == "[MCL]")
            {
                if (nInput > 1)
                    throw new SyntaxError();
                return true;
            }
            else if (input[0] == "[Mode]")
            {
                if (nInput > 1)
                    throw new SyntaxError();
                return true;
            }
            else if (input[0] == "[All]")
            {
                if (nInput > 1)
                    throw new SyntaxError();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Splits "A (:) B (:) ..." into separate statements. A single statement is evaluated here
        /// and false is returned; otherwise ring is filled for stepwise running and true is
        /// returned.
        /// </summary>
        public static bool EvalColon(string[] input, int nInput, ref BaseCode.Ring ring)
        {
            if (input[0] == "(:)")
                throw new SyntaxError();

            BaseCode.Ring _ring = new BaseCode.Ring();

            int i = 0;
            string[] biway = new string[79];
            int nBiway = 0;

            // Xây dựng tạo thành câu lệnh Call theo dạng chuẩn: A (:) B (:) ... => [A, B, ...]
            while (i < nInput)
            {
                biway[nBiway++] = input[i++];
                if (i < nInput && input[i] == "(:)")
                {
                    ++i;
                    _ring.Add(biway, nBiway);
                    nBiway = 0;
                }
            }
            _ring.Add(biway, nBiway);

            if (_ring.isOnlyOne)
            {
                EvalEqual(input, nInput);
                return false;
            }
            else
            {
                ring = _ring;
                return true;
            }
        }

        /// <summary>
        /// "M = expr" stores into a memory named by the first token, and every evaluation also
        /// updates Ans.
        /// </summary>
        public static void EvalEqual(string[] input, int nInput)
        {
            BaseNumber RESULT;
            if (nInput > 2 && input[1] == "(=)")
            {
                STOStyle index = StaMemoryBase.checkEqual(input[0]);
                if (index != STOStyle.None)
                {
                    string[] newInput = new string[79];
                    int nNewInput = nInput - 2;
                    for (int i = 0; i < nNewInput; ++i)
                    {
                        newInput[i] = input[i + 2];
                    }

                    RESULT = EvalSTO(newInput, nNewInput);
                    StaMemoryBase.memorySTO(RESULT, index);
                }
                else
                    throw new SyntaxError();
            }
            else
                RESULT = EvalSTO(input, nInput);

            StaMemoryBase.Ans = RESULT;
        }

        /// <summary>
        /// A trailing store token saves the value and is dropped before evaluating.
        /// </summary>
        public static BaseNumber EvalSTO(string[] input, int nInput)
        {
            STOStyle index = StaMemoryBase.checkSTO(input[nInput - 1]);
            BaseNumber result;

            if (index != STOStyle.None)
            {
                result = EvalString(input, nInput - 1);
                StaMemoryBase.memorySTO(result, index);
            }
            else
                result = EvalString(input, nInput);

            return result;
        }

        /// <summary>
        /// Works on copies so the caller's tokens are left unchanged; brackets are reduced only
        /// after operands are turned into values.
        /// </summary>
        public static BaseNumber EvalString(string[] input, int nInput)
        {
            string[] newInput = new string[79];
            int nNewInput = nInput;
            for (int i = 0; i < nInput; ++i)
                newInput[i] = input[i];

            string[] newInput_output = new string[79];
            int nNewInput_output = nNewInput;
            for (int i = 0; i < nNewInput; ++i)
                newInput_output[i] = newInput[i];
            EvalOperand.Eval(newInput, nNewInput, ref newInput_output, ref nNewInput_output);


            // Mở ngoặc
            EvalOpenBrace.Eval(ref newInput_output, ref nNewInput_output);


            bool isDegree = false;
            BaseNumber result = EvalSimpleString(newInput_output, nNewInput_output, ref isDegree);

            result.inDegree = System.Convert.ToInt32(isDegree);

            return result;
        }

        /// <summary>
        /// Each pass reduces one precedence level in order, ending with one token. Leftover tokens
        /// mean the input did not reduce and is a syntax error.
        /// </summary>
        public static BaseNumber EvalSimpleString(string[] input, int nInput, ref bool checkDegree)
        {
            string[] newInput1 = new string[79];
            int nNewInput1 = nInput;
            for (int i = 0; i < nInput; ++i)
                newInput1[i] = input[i];
            EvalFunction1.Eval(ref newInput1, ref nNewInput1);
            EvalFunction2.Eval(ref newInput1, ref nNewInput1);
            EvalFunction3.Eval(ref newInput1, ref nNewInput1);
            EvalFunction4.Eval(ref newInput1, ref nNewInput1);
            EvalFunction5.Eval(ref newInput1, ref nNewInput1);   // Abbreviated
            EvalFunction6.Eval(ref newInput1, ref nNewInput1);
            EvalFunction7.Eval(ref newInput1, ref nNewInput1);
            EvalFunction8.Eval(ref newInput1, ref nNewInput1);

            // Phép toán % đi trước phép toán ', "
            iPercent = EvalPercent.Eval(ref newInput1, ref nNewInput1);

            if (iPercent == 0)
            {
                EvalFunction10.Eval(ref newInput1, ref nNewInput1);
                EvalFunction11.Eval(ref newInput1, ref nNewInput1);
            }

            EvalFunction12.Eval(ref newInput1, ref nNewInput1);
            EvalFunction13.Eval(ref newInput1, ref nNewInput1);

            if (nNewInput1 > 1)
                throw new MIVIREX.Exceptions.SyntaxError();


            checkDegree = false;
            if (newInput1[0].Contains("`"))
            {
                checkDegree = true;
                newInput1[0] = newInput1[0].Replace("`", "");
            }

            BaseNumber result = new BaseNumber(newInput1[0]); 
            return result;
        }
    }
}
