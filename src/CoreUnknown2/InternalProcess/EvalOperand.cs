using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    /// <summary>
    /// Converts raw input keys into tokens and substitutes the values of memories and constants as
    /// "&amp;" value tokens.
    /// </summary>
    class EvalOperand
    {
        static Random rand = new Random();

        static bool CheckIsMemory(ref string st)
        {
            // Names not listed here are left unchanged and the method returns false.
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryUnknown2.Ans.ToString();
                return true;
            }
            else if (st == "(pi)")
            {
                st = "&" + ((Fraction)Math.PI).ToString();
                return true;
            }
            else if (st == "(e)")
            {
                st = "&" + ((Fraction)Math.E).ToString();
                return true;
            }
            else if (st == "(A)")
            {
                st = "&" + StaMemoryUnknown2.A.ToString();
                return true;
            }
            else if (st == "(B)")
            {
                st = "&" + StaMemoryUnknown2.B.ToString();
                return true;
            }
            else if (st == "(C)")
            {
                st = "&" + StaMemoryUnknown2.C.ToString();
                return true;
            }
            else if (st == "(D)")
            {
                st = "&" + StaMemoryUnknown2.D.ToString();
                return true;
            }
            else if (st == "(E)")
            {
                st = "&" + StaMemoryUnknown2.E.ToString();
                return true;
            }
            else if (st == "(F)")
            {
                st = "&" + StaMemoryUnknown2.F.ToString();
                return true;
            }
            else if (st == "(X)")
            {
                st = "&" + StaMemoryUnknown2.X.ToString();
                return true;
            }
            else if (st == "(Y)")
            {
                st = "&" + StaMemoryUnknown2.Y.ToString();
                return true;
            }
            else if (st == "(M)")
            {
                st = "&" + StaMemoryUnknown2.M.ToString();
                return true;
            }
            else if (st == "(Rand)")
            {
                // Produces a value in thousandths from 0 to 0.999; Next's upper bound is
                // exclusive.
                Fraction fRand = (Fraction)rand.Next(0, 1000);
                fRand = fRand / (Fraction)1000;

                st = "&" + fRand.ToString();

                return true;
            }

            return false;
        }

        static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            // The output array must be at least nInput long.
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

        public static void Eval(string[] input, int nInput,
                    ref string[] output, ref int nOutput)
        {
            // The token buffer holds 79 entries.
            string[] innerInput = new string[79];
            int nInnerInput = 0;

            Tokens.ConvertToToken(input, nInput, ref innerInput, ref nInnerInput);

            EvalMemory(
                innerInput, nInnerInput,
                ref output, ref nOutput
                );
        }
    }
}
