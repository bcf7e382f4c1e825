/*
 * Evaluates one-argument prefix functions in a token array, replacing each function token and the
 * operand to its right with one "#"-prefixed result token. Eval scans from right to left, so in a
 * chain such as "[sin]" "[sqrt]" operand the rightmost function is reduced first and its result
 * becomes the operand of the one to its left. The array shrinks in place through
 * Tokens.RemoveAndReplace.
 */
using System;

namespace MIVIREX.CoreComp.InternalProcess
{
    class EvalFunction6
    {
        /// <summary>
        /// "-" is unary minus computed as zero minus x, "[arg]" gives
        /// MathFraction.RadianToOther(Math.PI) when x is negative and zero otherwise, and "[conjg]"
        /// returns x unchanged; an unknown name yields zero.
        /// </summary>
        private static Fraction functionTypeB(String name, Fraction x)
        {
            if (name == "[sqrt]") return MathFraction.Sqrt(x);
            else if (name == "[cuberoot]") return MathFraction.CubeRoot(x);
            else if (name == "[lg]") return MathFraction.Log(x);
            else if (name == "[ln]") return MathFraction.Ln(x);
            else if (name == "[e^]") return MathFraction.EPowX(x);
            else if (name == "[10^]") return MathFraction.TenPowX(x);
            else if (name == "[sin]") return MathFraction.Sin(x);
            else if (name == "[cos]") return MathFraction.Cos(x);
            else if (name == "[tan]") return MathFraction.Tan(x);
            else if (name == "[arcsin]") return MathFraction.Asin(x);
            else if (name == "[arccos]") return MathFraction.Acos(x);
            else if (name == "[arctan]") return MathFraction.Atan(x);
            else if (name == "[sinh]") return MathFraction.Sinh(x);
            else if (name == "[cosh]") return MathFraction.Cosh(x);
            else if (name == "[tanh]") return MathFraction.Tanh(x);
            else if (name == "[arcsinh]") return MathFraction.Asinh(x);
            else if (name == "[arccosh]") return MathFraction.Acosh(x);
            else if (name == "[arctanh]") return MathFraction.Atanh(x);
            else if (name == "-") return Fraction.num0 - x;
            else if (name == "[arg]") return x < Fraction.num0 ? MathFraction.RadianToOther(Math.PI) : Fraction.num0;
            else if (name == "[abs]") return MathFraction.Abs(x);
            else if (name == "[conjg]") return x;
            else return Fraction.num0;
        }
        /// <summary>
        /// Must list exactly the names functionTypeB handles; a name accepted here but missing
        /// there would quietly evaluate to zero.
        /// </summary>
        private static bool isFunctionTypeB(String name)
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
            else if (name == "[sinh]") return true;
            else if (name == "[cosh]") return true;
            else if (name == "[tanh]") return true;
            else if (name == "[arcsinh]") return true;
            else if (name == "[arccosh]") return true;
            else if (name == "[arctanh]") return true;
            else if (name == "-") return true;
            else if (name == "[arg]") return true;
            else if (name == "[abs]") return true;
            else if (name == "[conjg]") return true;
            else return false;
        }
        private static void EvalTypeB(ref String[] token, ref int nToken, ref int i)
        {
            if (i + 1 >= nToken) throw new Exceptions.SyntaxError();
            bool isDegree = false;
            // A backtick marks a degree-formatted operand; it is stripped before parsing and put
            // back only for unary minus when result.CanDrawDegree is true.
            if (token[i + 1].Contains("`"))
            {
                isDegree = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i + 1]);
            String st = "#";
            Fraction result = functionTypeB(token[i], x);
            st += result.ToString();
            if (isDegree && token[i] == "-")
            {
                if (result.CanDrawDegree) st += "`";
            }
            // The function token at i and its operand at i + 1 collapse into one token at i, and
            // nToken falls by one.
            int start = i;
            int end = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
            // Steps to the token left of the new result, which is not itself re-examined as a
            // function.
            i--;
        }
        public static void Eval(ref String[] token, ref int nToken)
        {
            // The index is decremented here only when EvalTypeB has not already done so.
            for (int i = nToken - 1; i >= 0;)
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
