/*
 * Reduces a token array in place by applying one-argument functions and unary minus to the token
 * that follows each of them. Eval scans from the last token toward the first. At each name that
 * isFunctionTypeB accepts, EvalTypeB parses the next token as a complex number and computes it
 * with functionTypeB. It then collapses the name and its argument into one '#'-prefixed result
 * token through Tokens.RemoveAndReplace. Because the scan runs right to left, in a chain such as
 * [sin] - x the minus is applied before the sine sees its operand.
 */
using System;
using System.Windows.Forms;

using MIVIREX.Exceptions;
using MIVIREX.CoreComp;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalFunction6
    {

        #region Eval phép tính kiểu B
        /// <summary>
        /// Maps a function token to its MathCmplx operation, matching names exactly, brackets
        /// included. '-' is negation computed as zero minus x. [arg] and [abs] convert the Angle
        /// and Edge properties to CmplxNumber. Any unknown name yields zero, so callers must check
        /// the name with isFunctionTypeB first.
        /// </summary>
        private static CmplxNumber functionTypeB(string name, CmplxNumber x)
        {
            if (name == "[sqrt]")
                return MathCmplx.Sqrt(x);
            else if (name == "[cuberoot]")
                return MathCmplx.CubeRoot(x);
            else if (name == "[lg]")
                return MathCmplx.Log(x);
            else if (name == "[ln]")
                return MathCmplx.Ln(x);
            else if (name == "[e^]")
                return MathCmplx.EPowX(x);
            else if (name == "[10^]")
                return MathCmplx.TenPowX(x);
            else if (name == "[sin]")
                return MathCmplx.Sin(x);
            else if (name == "[cos]")
                return MathCmplx.Cos(x);
            else if (name == "[tan]")
                return MathCmplx.Tan(x);
            else if (name == "[arcsin]")
                return MathCmplx.Asin(x);
            else if (name == "[arccos]")
                return MathCmplx.Acos(x);
            else if (name == "[arctan]")
                return MathCmplx.Atan(x);
            else if (name == "-")
                return CmplxNumber.num0 - x;
            else if (name == "[arg]")
                return (CmplxNumber)x.Angle;
            else if (name == "[abs]")
                return (CmplxNumber)x.Edge;
            else if (name == "[conjg]")
                return x.Conjunction;
            else
                return CmplxNumber.num0;
        }
        /// <summary>
        /// Must accept exactly the names that functionTypeB handles. A name added to only one of
        /// the two would either be skipped by Eval or evaluate silently to zero.
        /// </summary>
        private static bool isFunctionTypeB(string name)
        {
            if (name == "[sqrt]")
                return true;
            else if (name == "[cuberoot]")
                return true;
            else if (name == "[lg]")
                return true;
            else if (name == "[ln]")
                return true;
            else if (name == "[e^]")
                return true;
            else if (name == "[10^]")
                return true;
            else if (name == "[sin]")
                return true;
            else if (name == "[cos]")
                return true;
            else if (name == "[tan]")
                return true;
            else if (name == "[arcsin]")
                return true;
            else if (name == "[arccos]")
                return true;
            else if (name == "[arctan]")
                return true;
            else if (name== "-")
                return true;
            else if (name == "[arg]")
                return true;
            else if (name == "[abs]")
                return true;
            else if (name == "[conjg]")
                return true;
            else
                return false;
        }
        /// <summary>
        /// Evaluates the function at token[i] with token[i + 1] as its argument. It then moves i
        /// back by one so the caller's scan continues to the left. token, nToken and i are all
        /// updated through ref.
        /// </summary>
        private static void EvalTypeB(ref string[] token, ref int nToken, ref int i)
        {
            // A function in the last position has no argument to act on, so it is reported as a
            // syntax error.
            if (i + 1 >= nToken) throw new SyntaxError();
            // Nếu đằng sau có độ
            bool isDegree = false;
            // A backtick marks the argument as a degree value. It is removed here so that the
            // CmplxNumber constructor can parse the text.
            if (token[i+1].Contains("`"))
            {
                isDegree = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            CmplxNumber x = new CmplxNumber(token[i + 1]);
            // The result is written back as '#' followed by the number's string form, which marks
            // the token as already evaluated.
            string tempToken = "#";

            // Tính toán
            CmplxNumber result = functionTypeB(token[i], x);

            tempToken += result.ToString();
            // The degree mark is carried over only for negation, and only when the result can be
            // shown in degree form. For every other function the mark is dropped.
            if (isDegree && token[i] == "-")
            {
                if (result.CanDrawDegree)
                    tempToken += "`";
            }
            
            // Thay thế hàm và đối số bằng kết quả
            int startPos = i;
            int endPos = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, startPos, endPos, tempToken);

            // Thay đổi vị trí
            i = i - 1;
        }
        #endregion

        public static void Eval(ref string[] token, ref int nToken)
        {
            // Starting at the end means that any function to the right of position i has already
            // been reduced before i is reached. EvalTypeB moves i on a match, and the loop
            // decrements it otherwise.
            int i = nToken - 1;
            while (i >= 0)
            {

                if (isFunctionTypeB(token[i]))
                {
                    EvalTypeB(ref token, ref nToken, ref i);
                }
                else
                    i--;
            }
        }

    }
}
