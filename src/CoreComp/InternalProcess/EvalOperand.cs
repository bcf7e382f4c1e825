using System;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using System.Windows.Forms;
using System.Timers;


namespace MIVIREX.CoreComp.InternalProcess
{
    class EvalOperand
    {
        private static readonly Random sharedRandom = new Random();

        /// <summary>
        /// Replaces a memory, constant or Rand token with its &amp;-prefixed value in place, and
        /// returns false for every other token.
        /// </summary>
        static bool CheckIsMemory(ref string st)
        {
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryComp.Ans.ToString();
                return true;
            }
            else if (st == "(pi)")
            {
                // pi and e are converted from double to Fraction each time they are used.
                st = "&" + ((Fraction)3.141592653589793d).ToString();
                return true;
            }
            else if (st == "(e)")
            {
                st = "&" + ((Fraction)2.718281828459045d).ToString();
                return true;
            }
            else if (st == "(A)")
            {
                st = "&" + StaMemoryComp.A.ToString();
                return true;
            }
            else if (st == "(B)")
            {
                st = "&" + StaMemoryComp.B.ToString();
                return true;
            }
            else if (st == "(C)")
            {
                st = "&" + StaMemoryComp.C.ToString();
                return true;
            }
            else if (st == "(D)")
            {
                st = "&" + StaMemoryComp.D.ToString();
                return true;
            }
            else if (st == "(E)")
            {
                st = "&" + StaMemoryComp.E.ToString();
                return true;
            }
            else if (st == "(F)")
            {
                st = "&" + StaMemoryComp.F.ToString();
                return true;
            }
            else if (st == "(X)")
            {
                st = "&" + StaMemoryComp.X.ToString();
                return true;
            }
            else if (st == "(Y)")
            {
                st = "&" + StaMemoryComp.Y.ToString();
                return true;
            }
            else if (st == "(M)")
            {
                st = "&" + StaMemoryComp.M.ToString();
                return true;
            }
            else if (st == "(Rand)")
            {
                // Rand yields thousandths from 0 to 0.999, e.g. 437 / 1000 = 0.437. One shared
                // Random is used for every call.
                Fraction number = sharedRandom.Next(0, 1000);
                number /= 1000;
                st = "&" + number.ToString();
                return true;
            }
            else return false;
        }



        /// <summary>
        /// Output must have room for nInput entries.
        /// </summary>
        static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            for (int i = 0; i < nInput; i++)
            {
                output[i] = input[i];
            }
            nOutput = nInput;

            for (int i = 0; i < nOutput; i++)
            {
                CheckIsMemory(ref output[i]);
            }
        }


        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            string[] temp = new string[79];
            int nTemp = 0;
            Tokens.ConvertToToken(input, nInput, ref temp, ref nTemp); // chuyển cái mảng chuỗi string về dạng biểu diễn logic của máy
            EvalMemory(temp, nTemp, ref output, ref nOutput);
        }
    }
}
