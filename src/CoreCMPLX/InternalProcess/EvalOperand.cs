/*
 * Converts input into tokens, then replaces each named constant or memory token with its value in
 * string form. Eval tokenizes into a 79-slot buffer. EvalMemory then copies those tokens into the
 * caller's output array and rewrites each one in place with CheckIsMemory, leaving unrecognised
 * tokens unchanged. Substituted values are prefixed with '&'. Memories are read from
 * StaMemoryCmplx at call time, so the output depends on the state of that memory at the moment of
 * the call.
 */
using MIVIREX.Exceptions;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalOperand
    {
        /// <summary>
        /// A single generator is shared by every (Rand) token for the life of the process.
        /// </summary>
        private static readonly System.Random sharedRandom = new System.Random();

        # region EvalOperand

        /// <summary>
        /// When st is one of the known names, it is replaced with '&amp;' plus the value's string
        /// form and the method returns true. Names are matched exactly, parentheses included. Any
        /// other token is left untouched and the method returns false.
        /// </summary>
        private static bool CheckIsMemory(ref string st)
        {
            // Nếu nó là các số biết trước
           
            if (st == "(Ans)")
            {
                st = "&" + StaMemoryCmplx.Ans.ToString();
                return true;
            }
            else if (st == "(pi)")
            {
                st = "&" + ((CmplxNumber)3.1415926535897932384626433832795).ToString();
                return true;
            }
            else if (st == "(e)")
            {
                st = "&" + ((CmplxNumber)2.7182818284590452353602874713527).ToString();
                return true;
            }
            else if (st == "(i)")
            {
                st = "&" + "$0$1";
                return true;
            }
            else if (st == "(A)")
            {
                st = "&" + StaMemoryCmplx.A.ToString();
                return true;
            }
            else if (st == "(B)")
            {
                st = "&" + StaMemoryCmplx.B.ToString();
                return true;
            }
            else if (st == "(C)")
            {
                st = "&" + StaMemoryCmplx.C.ToString();
                return true;
            }
            else if (st == "(D)")
            {
                st = "&" + StaMemoryCmplx.D.ToString();
                return true;
            }
            else if (st == "(E)")
            {
                st = "&" + StaMemoryCmplx.E.ToString();
                return true;
            }
            else if (st == "(F)")
            {
                st = "&" + StaMemoryCmplx.F.ToString();
                return true;
            }
            else if (st == "(X)")
            {
                st = "&" + StaMemoryCmplx.X.ToString();
                return true;
            }
            else if (st == "(Y)")
            {
                st = "&" + StaMemoryCmplx.Y.ToString();
                return true;
            }
            else if (st == "(M)")
            {
                st = "&" + StaMemoryCmplx.M.ToString();
                return true;
            }
            else if (st == "(Rand)")
            {
                // Rand yields thousandths from 0 to 0.999, as in COMP.
                CmplxNumber number = sharedRandom.Next(0, 1000);
                // Next(0, 1000) returns 0 to 999, so, for example, a draw of 437 becomes 0.437.
                number /= 1000;
                st = "&" + number.ToString();
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// output must already have at least nInput slots, because it is indexed directly. nOutput
        /// is set to nInput because substitution replaces tokens one for one and never adds or
        /// removes any.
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
            // Tokenization is limited to the 79 slots of this buffer.
            string[] token = new string[79];
            int nToken = 0;
            Tokens.ConvertToToken(input, nInput, ref token, ref nToken);            
            
            EvalMemory(token, nToken, ref output, ref nOutput);
        }
        # endregion
    }
}
