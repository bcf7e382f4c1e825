using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using System.Windows.Forms;
namespace MIVIREX.CoreMAT.InternalProcess
{
    /// <summary>
    /// Expands memory and constant tokens into literal matrix tokens prefixed with "&amp;", so
    /// later stages read them as values.
    /// </summary>
    class EvalOperand
    {
        /// <summary>
        /// Matrix memories need a Dimension of at least 11 or DimError is thrown. Scalar memories,
        /// Ans, pi and e have no such check. Any other token returns false and is left unchanged.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            if (st == "MATD")
            {
                if (StaMemoryMat.MatrixAns.Dimension < 11)
                    throw new DimError();
                st = "&" + StaMemoryMat.MatrixAns.ToString();
                return true;
            }
            if (st == "MATA")
            {
                if (StaMemoryMat.MatrixA.Dimension < 11)
                    throw new DimError();
                st = "&" + StaMemoryMat.MatrixA.ToString();
                return true;
            }
            if (st == "MATB")
            {
                if (StaMemoryMat.MatrixB.Dimension < 11)
                    throw new DimError();
                st = "&" + StaMemoryMat.MatrixB.ToString();
                return true;
            }
            if (st == "MATC")
            {
                if (StaMemoryMat.MatrixC.Dimension < 11)
                    throw new DimError();
                st = "&" + StaMemoryMat.MatrixC.ToString();
                return true;
            }
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryMat.Ans.ToString();
                return true;
            }
            if (st == "(pi)")
            {
                st = "&" + ((Matrix)Math.PI).ToString();
                return true;
            }
            if (st == "(e)")
            {
                st = "&" + ((Matrix)Math.E).ToString();
                return true;
            }
            if (st == "(A)")
            {
                st = "&" + StaMemoryMat.A.ToString();
                return true;
            }
            if (st == "(B)")
            {
                st = "&" + StaMemoryMat.B.ToString();
                return true;
            }
            if (st == "(C)")
            {
                st = "&" + StaMemoryMat.C.ToString();
                return true;
            }
            if (st == "(D)")
            {
                st = "&" + StaMemoryMat.D.ToString();
                return true;
            }
            if (st == "(E)")
            {
                st = "&" + StaMemoryMat.E.ToString();
                return true;
            }
            if (st == "(F)")
            {
                st = "&" + StaMemoryMat.F.ToString();
                return true;
            }
            if (st == "(X)")
            {
                st = "&" + StaMemoryMat.X.ToString();
                return true;
            }
            if (st == "(Y)")
            {
                st = "&" + StaMemoryMat.Y.ToString();
                return true;
            }
            if (st == "(M)")
            {
                st = "&" + StaMemoryMat.M.ToString();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Copies all tokens first, then rewrites them in place. output must have room for nInput
        /// entries.
        /// </summary>
        private static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            int i;
            for (i = 0; i < nInput; i++)
            {
                output[i] = input[i];
            }
            nOutput = nInput;
            for (i = 0; i < nOutput; i++)
            {
                CheckIsMemory(ref output[i]);
            }
        }
        /// <summary>
        /// The token buffer is fixed at 79 entries, so longer input does not fit.
        /// </summary>
        public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput)
        {
            string[] strtoken = new string[79];
            int nToken = 0;
            Tokens.ConvertToToken(input, nInput, ref strtoken, ref nToken);
            //xu ly cac toan hang
            EvalMemory(strtoken, nToken, ref output, ref nOutput);
        }
    }
    class EvalFunction9
    {
        static private void EvalTichVoHuong(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Matrix mat1 = new Matrix(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Matrix mat2 = new Matrix(token[i + 1]);
            Matrix mat3 = default(Matrix);
            string sub = "$" + mat3;
            int _i = i - 1;
            int _n = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, _i, _n, sub);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[dot]")
                {
                    EvalTichVoHuong(ref token, ref nToken, ref i);
                }
                else i++;
            }
        }
    }
}
