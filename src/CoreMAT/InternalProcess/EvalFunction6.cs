using MIVIREX.Exceptions;
using System;

namespace MIVIREX.CoreMAT.InternalProcess
{
    /// <summary>
    /// Evaluates the prefix functions that take one matrix operand, such as roots, logs, trig, det,
    /// transpose and unary minus.
    /// </summary>
    class EvalFunction6
    {
        #region support Function

        /// <summary>
        /// Applies the named prefix function to x; an unrecognised name yields Matrix.num0 rather
        /// than throwing.
        /// </summary>
        static Matrix functionTypeB(string name, Matrix x)
        {
            if (name == "[sqrt]") return MathMatrix.Sqrt(x);
            else if (name == "[cuberoot]") return MathMatrix.CubeRoot(x);
            else if (name == "[lg]") return MathMatrix.Log(x);
            else if (name == "[ln]") return MathMatrix.Ln(x);
            else if (name == "[e^]") return MathMatrix.EPowX(x);
            else if (name == "[10^]") return MathMatrix.TenPowX(x);
            else if (name == "[sin]") return MathMatrix.Sin(x);
            else if (name == "[cos]") return MathMatrix.Cos(x);
            else if (name == "[tan]") return MathMatrix.Tan(x);
            else if (name == "[arcsin]") return MathMatrix.Asin(x);
            else if (name == "[arccos]") return MathMatrix.Acos(x);
            else if (name == "[arctan]") return MathMatrix.Atan(x);
            else if (name == "[abs]") return MathMatrix.AbsMat(x);
            else if (name == "[det]") return new Matrix(x.DinhThuc());
            else if (name == "[trn]") return x.MaTranChuyen();
            else if (name == "-") return Matrix.num0 - x;
            else return Matrix.num0;
        }

        /// <summary>
        /// Must list the same names as functionTypeB, otherwise Eval would dispatch a token that
        /// functionTypeB maps to zero.
        /// </summary>
        static bool isFunctionTypeB(string name)
        {
            if (name == "[sqrt]") return true;
            else if (name == "[cuberoot]") return true;
            else if (name == "[lg]") return true;
            else if (name == "[ln]") return true;
            else if (name == "[e^]") return true;
            else if (name == "[10^]") return true;
            else if (name == "[sin]") return true;
            else if (name == "[cos]") return true;
            else if (name == "[tan]") return true;
            else if (name == "[arcsin]") return true;
            else if (name == "[arccos]") return true;
            else if (name == "[arctan]") return true;
            else if (name == "[det]") return true;
            else if (name == "[trn]") return true;
            else if (name == "-") return true;
            else if (name == "[abs]") return true;
            else return false;
        }
        #endregion

        //Xu ly FunctionTypeB
        static void EvalTypeB(ref String[] token, ref int nToken, ref int i)
        {
            // A prefix function needs an operand token after it; a function as the last token is a
            // syntax error.
            if (i + 1 >= nToken) throw new SyntaxError();
            Matrix left = new Matrix(token[i + 1]);
            String str = "#";
            Matrix result = functionTypeB(token[i], left);
            // Unary minus keeps the operand's degree mark when the result can still be shown in
            // degrees; every other function marks its result as not in degrees.
            if (token[i] == "-")
            {
                if (left.array[0][0].inDegree == 1)
                {
                    if (result.array[0][0].CanDrawDegree) result.array[0][0].inDegree = 1;
                    else result.array[0][0].inDegree = -1;
                }
                else
                {
                    result.array[0][0].inDegree = -1;
                }
            }
            else
            {
                result.array[0][0].inDegree = -1;    // neu khac thi luon chuyen thanh radian
            }

            // The "#" prefix tags the replacement token as an already evaluated matrix value.
            str += result.ToString();
            int s = i;
            int e = i + 2;
            // Replaces the function token and its operand, positions i and i+1, with the single
            // result token.
            Tokens.RemoveAndReplace(ref token, ref nToken, s, e, str);
            // Steps left so the next scan looks at the token before the one just replaced.
            i = i - 1;
        }

        //hàm Eval ////////////////////////////////////////////////////////////////
        public static void Eval(ref String[] token, ref int nToken)
        {
            // Scans right to left so nested prefix functions apply innermost first, as in sin cos
            // x.
            int i = nToken - 1;
            while (i >= 0)
            {
                if (isFunctionTypeB(token[i]))
                {
                    EvalTypeB(ref token, ref nToken, ref i);
                }
                else i--;
            }
        }
    }
}
