/*
 * Prepares operand tokens for evaluation. Eval tokenizes the input through Tokens.ConvertToToken
 * into a temporary buffer, then copies the tokens into the caller's array and replaces each
 * memory, constant and random token with its value. A replaced token becomes "&" followed by the
 * value's ToString text; any other token passes through unchanged.
 */
using System;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    internal class EvalOperand
    {
        private static readonly Random sharedRandom = new Random();

        #region IsMemoryUnknow

        /// <summary>
        /// Compares the whole token with each name. On a match it rewrites st through ref and
        /// returns true; otherwise st is left as it is and false is returned. Memory values are
        /// read from StaMemoryUnknown3 at the moment of the call.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryUnknown3.Ans.ToString();
                return true;
            }
            if (st == "(pi)")
            {
                st = "&" + ((Fraction)Math.PI).ToString();
                return true;
            }
            if (st == "(e)")
            {
                st = "&" + ((Fraction)Math.E).ToString();
                return true;
            }
            if (st == "(A)")
            {
                st = "&" + StaMemoryUnknown3.A.ToString();
                return true;
            }
            if (st == "(B)")
            {
                st = "&" + StaMemoryUnknown3.B.ToString();
                return true;
            }
            if (st == "(C)")
            {
                st = "&" + StaMemoryUnknown3.C.ToString();
                return true;
            }
            if (st == "(D)")
            {
                st = "&" + StaMemoryUnknown3.D.ToString();
                return true;
            }
            if (st == "(E)")
            {
                st = "&" + StaMemoryUnknown3.E.ToString();
                return true;
            }
            if (st == "(F)")
            {
                st = "&" + StaMemoryUnknown3.F.ToString();
                return true;
            }
            if (st == "(X)")
            {
                st = "&" + StaMemoryUnknown3.X.ToString();
                return true;
            }
            if (st == "(Y)")
            {
                st = "&" + StaMemoryUnknown3.Y.ToString();
                return true;
            }
            if (st == "(M)")
            {
                st = "&" + StaMemoryUnknown3.M.ToString();
                return true;
            }
            if (st == "(Rand)")
            {
                // One shared Random is used for every call, and the value is drawn from 0.000 to
                // 0.999 in steps of 0.001.
                Fraction pt;
                pt = (Fraction)sharedRandom.Next(0, 1000);
                pt /= (Fraction)1000;
                st = "&" + pt.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// The caller must allocate output with room for nInput entries, since it is filled by
        /// index; nOutput ends equal to nInput, so the token count never changes.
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
        #endregion

        #region Eval

        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            // ConvertToToken fills this 79-slot buffer and reports its count in nTemp, which
            // EvalMemory then copies.
            string[] temp = new string[79];

            int nTemp = 0;

            Tokens.ConvertToToken(input, nInput, ref temp, ref nTemp);

            EvalMemory(temp, nTemp, ref output, ref nOutput);
        }
        #endregion
    }
}
