using System;
using MIVIREX.LCD;

namespace MIVIREX.CoreBase.InternalProcess
{
    /// <summary>
    /// Replaces memory, constant and random tokens with their value, prefixed by '&amp;', after
    /// tokenizing.
    /// </summary>
    class EvalOperand
    {
        /// <summary>
        /// Matches only whole tokens in parentheses, such as "(A)". It returns false and leaves st
        /// unchanged for any other token.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryBase.Ans.ToString();
                return true;
            }
            if (st == "(pi)")
            {
                st = "&" + ((BaseNumber)System.Math.PI).ToString();
                return true;
            }
            if (st == "(e)")
            {
                st = "&" + ((BaseNumber)System.Math.E).ToString();
                return true;
            }
            if (st == "(A)")
            {
                st = "&" + StaMemoryBase.A.ToString();
                return true;
            }
            if (st == "(B)")
            {
                st = "&" + StaMemoryBase.B.ToString();
                return true;
            }
            if (st == "(C)")
            {
                st = "&" + StaMemoryBase.C.ToString();
                return true;
            }
            if (st == "(D)")
            {
                st = "&" + StaMemoryBase.D.ToString();
                return true;
            }
            if (st == "(E)")
            {
                st = "&" + StaMemoryBase.E.ToString();
                return true;
            }
            if (st == "(F)")
            {
                st = "&" + StaMemoryBase.F.ToString();
                return true;
            }
            if (st == "(X)")
            {
                st = "&" + StaMemoryBase.X.ToString();
                return true;
            }
            if (st == "(Y)")
            {
                st = "&" + StaMemoryBase.Y.ToString();
                return true;
            }
            if (st == "(M)")
            {
                st = "&" + StaMemoryBase.M.ToString();
                return true;
            }
            if (st == "(Rand)")
            {
                // A new Random is created on each call. Its result is divided by 1000, so Rand
                // lies in 0.000..0.999 in steps of 0.001.
                System.Random rd = new Random();
                BaseNumber bnRand = (BaseNumber)rd.Next(0, 1000);
                bnRand /= (BaseNumber)1000;
                st = "&" +bnRand.ToString();
                return true;
            }
            return false;
            
        }

        /// <summary>
        /// output must be at least nInput long. Tokens are copied first and then replaced in place.
        /// </summary>
        private static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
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

            // The token buffer holds at most 79 entries.
            string[] token = new string[79];
            int nToken = 0;
            Tokens.ConvertToToken(input, nInput, ref token, ref nToken);
            EvalMemory(token, nToken, ref output, ref nOutput);
        }
    }
}
