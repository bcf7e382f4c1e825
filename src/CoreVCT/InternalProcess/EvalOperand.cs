/*
 * Turns raw input into tokens and replaces each memory or constant token with its value, prefixed
 * by "&". Eval tokenizes into a temporary buffer, then EvalMemory copies those tokens into output
 * and rewrites each one in place through CheckIsMemory. Tokens that are not recognised pass
 * through unchanged. Values are read from the static StaMemoryVct at call time, so the result
 * reflects whatever the memories hold at that moment.
 */
namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalOperand
    {
        /// <summary>
        /// Replaces a memory or constant name with its value tagged "&amp;"; unknown tokens return
        /// false and are left unchanged.
        /// </summary>
        static bool CheckIsMemory(ref string st)
        {
            if (st == "VCTD")
            {
                // Vector memories with no dimensions cannot be used and raise DimError.
                if(StaMemoryVct.VectorAns.n < 1)     throw new Exceptions.DimError();
                st="&"+StaMemoryVct.VectorAns.ToString();
                return true;
            }
            else if (st == "VCTA")
            {
                if (StaMemoryVct.VectorA.n < 1) throw new Exceptions.DimError();
                st = "&" + StaMemoryVct.VectorA.ToString();
                return true;
            }
            else if (st == "VCTB")
            {
                if (StaMemoryVct.VectorB.n < 1) throw new Exceptions.DimError();
                st = "&" + StaMemoryVct.VectorB.ToString();
                return true;
            }
            else if (st == "VCTC")
            {
                if (StaMemoryVct.VectorC.n < 1) throw new Exceptions.DimError();
                st = "&" + StaMemoryVct.VectorC.ToString();
                return true;
            }
            else if (st == "(Ans)")
            {
                st = "&" + StaMemoryVct.Ans.ToString();
                return true;
            }
            else if (st == "(pi)")
            {
                // The constant is cast to Vector before formatting, so pi and e come out in the
                // same string form as the stored memories.
                st = "&" + ((Vector)System.Math.PI).ToString();
                return true;
            }
            else if (st == "(e)")
            {
                st = "&" + ((Vector)System.Math.E).ToString();
                return true;
            }
            else if (st == "(A)")
            {
                st = "&" + StaMemoryVct.A.ToString();
                return true;
            }
            else if (st == "(B)")
            {
                st = "&" + StaMemoryVct.B.ToString();
                return true;
            }
            else if (st == "(C)")
            {
                st = "&" + StaMemoryVct.C.ToString();
                return true;
            }
            else if (st == "(D)")
            {
                st = "&" + StaMemoryVct.D.ToString();
                return true;
            }
            else if (st == "(E)")
            {
                st = "&" + StaMemoryVct.E.ToString();
                return true;
            }
            else if (st == "(F)")
            {
                st = "&" + StaMemoryVct.F.ToString();
                return true;
            }
            else if (st == "(X)")
            {
                st = "&" + StaMemoryVct.X.ToString();
                return true;
            }
            else if (st == "(Y)")
            {
                st = "&" + StaMemoryVct.Y.ToString();
                return true;
            }
            else if (st == "(M)")
            {
                st = "&" + StaMemoryVct.M.ToString();
                return true;
            }
            return false;
        }

        private static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            // The caller must supply an output array with at least nInput slots; a shorter array
            // fails on the index.
            for (int i = 0; i < nInput; ++i)
            {
                output[i] = input[i];
            }
            nOutput = nInput;

            // The boolean from CheckIsMemory is ignored, because rewriting happens through the ref
            // to each array element.
            for (int i = 0; i < nOutput; ++i)
            {
                // A DimError from an empty vector memory propagates out of Eval, leaving output
                // with earlier tokens already rewritten and later ones still raw.
                CheckIsMemory(ref output[i]);
            }
        }

        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            // Intermediate buffer of 79 slots; more tokens overflow it.
            string[] temp = new string[79];
            int nTemp = 0;
            // ConvertToToken sets nTemp, which bounds how many temp slots are read next.
            Tokens.ConvertToToken(input, nInput, ref temp, ref nTemp);
            // Output length is not checked here, so output must hold as many slots as the token
            // count in nTemp.
            EvalMemory(temp, nTemp, ref output, ref nOutput);
        }
    }
}
