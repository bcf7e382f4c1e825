/*
 * Tokenizes raw Degree3-mode input and replaces each register or constant token with its current
 * value. Eval runs Tokens.ConvertToToken into a 79-slot buffer. EvalMemory then copies the tokens
 * to the caller's output and lets CheckIsMemory rewrite matching entries in place. A matched token
 * such as "(A)" becomes "&" followed by the value's text; other tokens pass through unchanged.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    class EvalOperand
    {
        /// <summary>
        /// Matches whole tokens only; pi and e are converted to Fraction before formatting, so they
        /// get the same "&amp;" form as stored values.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            // Ans
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryDegree3.Ans;
                return true;
            }

            // pi, e
            if (st == "(pi)")
            {
                st = "&" + (Fraction)Math.PI;
                return true;
            }
            if (st == "(e)")
            {
                st = "&" + (Fraction)Math.E;
                return true;
            }

            // A ~ F
            if (st == "(A)")
            {
                st = "&" + StaMemoryDegree3.A;
                return true;
            }
            if (st == "(B)")
            {
                st = "&" + StaMemoryDegree3.B;
                return true;
            }
            if (st == "(C)")
            {
                st = "&" + StaMemoryDegree3.C;
                return true;
            }
            if (st == "(D)")
            {
                st = "&" + StaMemoryDegree3.D;
                return true;
            }
            if (st == "(E)")
            {
                st = "&" + StaMemoryDegree3.E;
                return true;
            }
            if (st == "(F)")
            {
                st = "&" + StaMemoryDegree3.F;
                return true;
            }

            // X ~ Y
            if (st == "(X)")
            {
                st = "&" + StaMemoryDegree3.X;
                return true;
            }
            if (st == "(Y)")
            {
                st = "&" + StaMemoryDegree3.Y;
                return true;
            }

            // M
            if (st == "(M)")
            {
                st = "&" + StaMemoryDegree3.M;
                return true;
            }
            return false;
        }

        /// <summary>
        /// output needs room for nInput entries; nOutput equals nInput because each replacement is
        /// one token for one.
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
            // token을 읽는다.
            string[] token = new string[79];
            // nToken is set by ConvertToToken; the tokenized line must fit in 79 slots.
            int nToken = 0;
            Tokens.ConvertToToken(input, nInput, ref token, ref nToken);

            // 메모리 토큰을 값으로 바꾼다.
            EvalMemory(token, nToken, ref output, ref nOutput);
        }
    }
}
