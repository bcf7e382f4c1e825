using System;

namespace MIVIREX.CoreREGQ.InternalProcess 
{
    class EvalOperand
    {
        /// <summary>
        /// Swaps a named memory or constant token for its current value with an "&amp;" prefix;
        /// returns true when a swap happened, and other tokens stay as they are.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            if (st == "(SumX)")
            {
                st = "&" + RegQ.stat.SumX.ToString();
                return true;
            }
            else if (st == "(SumSquareX)")
            {
                st = "&" + RegQ.stat.SumSquareX.ToString();
                return true;
            }
            else if (st == "(n)")
            {
                st = "&" + RegQ.stat.Count.ToString();
                return true;
            }
            else if (st == "(SumY)")
            {
                st = "&" + RegQ.stat.SumY.ToString();
                return true;
            }
            else if (st == "(SumSquareY)")
            {
                st = "&" + RegQ.stat.SumSquareY.ToString();
                return true;
            }
            else if (st == "(SumXY)")
            {
                st = "&" + RegQ.stat.SumXY.ToString();
                return true;
            }
            else if (st == "(SumCubeX)")
            {
                st = "&" + RegQ.stat.SumCubeX.ToString();
                return true;
            }
            else if (st == "(SumSquareXY)")
            {
                st = "&" + RegQ.stat.SumSquareXY.ToString();
                return true;
            }
            else if (st == "(SumXMu4)")
            {
                st = "&" + RegQ.stat.SumXMu4.ToString();
                return true;
            }
            else if (st == "(MeanX)")
            {
                st = "&" + RegQ.stat.MeanX.ToString();
                return true;
            }
            else if (st == "(MeanY)")
            {
                st = "&" + RegQ.stat.MeanY.ToString();
                return true;
            }
            else if (st == "(REG2X)")
            {
                st = "&" + RegQ.stat.REG2X.ToString();
                return true;
            }
            else if (st == "(REG2Y)")
            {
                st = "&" + RegQ.stat.REG2Y.ToString();
                return true;
            }
            else if (st == "(REG3X)")
            {
                st = "&" + RegQ.stat.REG3X.ToString();
                return true;
            }
            else if (st == "(REG3Y)")
            {
                st = "&" + RegQ.stat.REG3Y.ToString();
                return true;
            }
            else if (st == "(CoffiA)")
            {
                st = "&" + RegQ.stat.CoffiA.ToString();
                return true;
            }
            else if (st == "(CoffiB)")
            {
                st = "&" + RegQ.stat.CoffiB.ToString();
                return true;
            }
            else if (st == "(CoffiC)")
            {
                st = "&" + RegQ.stat.CoffiC.ToString();
                return true;
            }
            else if (st == "(Ans)")
            {
                // Ans and the letter memories come from StaMemoryRegQ, while the statistics come
                // from RegQ.stat.
                st = "&" + StaMemoryRegQ.Ans.ToString();
                return true;
            }
            else if (st == "(pi)")
            {
                st = "&" + ((Fraction)Math.PI).ToString();
                return true;
            }
            else if (st=="(e)")
            {
                st = "&" + ((Fraction)Math.E).ToString();
                return true;
            }
            else if (st=="(A)")
            {
                st = "&" + StaMemoryRegQ.A.ToString();
                return true;
            }
            else if (st=="(B)")
            {
                st = "&" + StaMemoryRegQ.B.ToString();
                return true;
            }
            else if (st=="(C)")
            {
                st = "&" + StaMemoryRegQ.C.ToString();
                return true;
            }
            else if (st=="(D)")
            {
                st = "&" + StaMemoryRegQ.D.ToString();
                return true;
            }
            else if (st=="(E)")
            {
                st = "&" + StaMemoryRegQ.E.ToString();
                return true;
            }
            else if (st=="(F)")
            {
                st = "&" + StaMemoryRegQ.F.ToString();
                return true;
            }
            else if (st=="(X)")
            {
                st = "&" + StaMemoryRegQ.X.ToString();
                return true;
            }
            else if (st=="(Y)")
            {
                st = "&" + StaMemoryRegQ.Y.ToString();
                return true;
            }
            else if (st=="(M)")
            {
                st = "&" + StaMemoryRegQ.M.ToString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the tokens into output, which must have room for nInput entries, then replaces
        /// the memories in place.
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



        /// <summary>
        /// Tokens are staged in a 79-slot buffer, so a longer input cannot fit here.
        /// </summary>
        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            string[] addrStringArray = new string[79];
	        int addrInt =0;		

	        Tokens.ConvertToToken(input, nInput, ref addrStringArray, ref addrInt);

	        EvalMemory(addrStringArray,addrInt,ref output,ref nOutput);

        }





    }
}
