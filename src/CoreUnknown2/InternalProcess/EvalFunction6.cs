using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    /// <summary>
    /// Same as the other prefix-function evaluator, with the hyperbolic functions added. The two
    /// lists of names must stay in step.
    /// </summary>
    class EvalFunction6
    {
        static Fraction functionTypeB(string name, Fraction x)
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

            return Fraction.num0;
        }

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

            return false;
        }

        static void EvalTypeB(ref string[] token, ref int nToken, ref int i)
        {
            // A trailing function without an operand is a syntax error.
            if (i + 1 >= nToken)
                throw new MIVIREX.Exceptions.SyntaxError();

            // The degree mark is stripped before parsing and kept on the result only for unary
            // minus.
            bool isDegree = false;
            if (token[i + 1].Contains("`"))
            {
                isDegree = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }

            Fraction x = new Fraction(token[i + 1]);
            string token2 = "#";

            Fraction result2 = functionTypeB(token[i], x);
            token2 += result2.ToString();
            if (isDegree && token[i] == "-")
            {
                if (result2.CanDrawDegree) token2 += "`";
            }

            // Two tokens become one, so nToken drops by one.
            Tokens.RemoveAndReplace(
                ref token, ref nToken,
                i, i + 2,
                token2
                );

            // Steps left past the result so chained prefixes are applied from the innermost
            // outward.
            i = i - 1;
        }

        public static void Eval(
            ref string[] token,
            ref int nToken
            )
        {
            // A right-to-left scan makes prefixes apply to the already reduced value on their
            // right.
            int i = nToken - 1;
            while (i >= 0)
            {
                if (isFunctionTypeB(token[i]))
                {
                    EvalTypeB(ref token, ref nToken, ref i);
                }
                else
                {
                    i--;
                }
            }
        }
    }
}
