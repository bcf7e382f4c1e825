namespace MIVIREX.CoreDegree2.InternalProcess
{
    class EvalOperand
    {
        /// <summary>
        /// Replaces a constant or register token with "&amp;" plus its value text and returns true;
        /// any other token is left as is.
        /// </summary>
        static bool CheckIsMemory(ref string st)
        {
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryDegree2.Ans.ToString();
                return true;
            }


            else if (st == "(pi)")
            {
                 // Pi and e pass through a Fraction cast, so they are stored with whatever
                 // precision that conversion keeps.
                 st = "&" + ((Fraction)3.141592653589793).ToString();
                return true;
            }
            else if (st == "(e)")
            {
                st = "&" + ((Fraction)2.718281828459045).ToString();
                return true;
            }
            else if (st == "(A)")
            {
                st = "&"+StaMemoryDegree2.A.ToString();
                return true;
            }
            else if (st == "(B)")
            {
                st = "&" + StaMemoryDegree2.B.ToString();
                return true;
            }
            else if (st == "(C)")
            {
                st = "&" + StaMemoryDegree2.C.ToString();
                return true;
            }
            else if (st == "(D)")
            {
                st = "&" + StaMemoryDegree2.D.ToString();
                return true;
            }
            else if (st == "(E)")
            {
                st =  "&"+StaMemoryDegree2.E.ToString();
                return true;
            }
            else if (st == "(F)")
            {
                st = "&" + StaMemoryDegree2.F.ToString();
                return true;
            }
            else if (st == "(X)")
            {
                st = "&" + StaMemoryDegree2.X.ToString();
                return true;
            }
            else if (st == "(Y)")
            {
                st = "&" + StaMemoryDegree2.Y.ToString();
                return true;
            }
            else if (st == "(M)")
            {
                st = "&" + StaMemoryDegree2.M.ToString();
                return true;
            }
           

            else
            {
                return false;
            }


        }
        /// <summary>
        /// output must have room for nInput slots; tokens are copied first and then replaced where
        /// they name memory.
        /// </summary>
        static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            int i = 0;
            for (; i < nInput; i++)
            {
                output[i] = input[i];
            }

            nOutput = nInput;
            i = 0;
            for (; i < nOutput; i++)
            {
                CheckIsMemory(ref output[i]);
            }
        }

        /// <summary>
        /// Tokenizes, then replaces memory and constant tokens by their values.
        /// </summary>
        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            string[] token = new string[79];
            int nToken = 0;
            Tokens.ConvertToToken(input, nInput, ref token, ref nToken);
            EvalMemory(token, nToken, ref output, ref nOutput);
        }
    }
}
