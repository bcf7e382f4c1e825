using System;
using MIVIREX.Exceptions;
using MIVIREX.Config;
namespace MIVIREX.CoreREGQ
{
    namespace InternalProcess
    {
        /// <summary>
        /// Evaluates single-argument prefix functions in a token list, replacing each function and
        /// its argument with one "#"-prefixed result token.
        /// </summary>
        class EvalFunction6
        {
            private static Fraction functionTypeB(String name, Fraction x)
            {
                if (name == "[sqrt]")
                    return MathFraction.Sqrt(x);
                if (name == "[cuberoot]")
                    return MathFraction.CubeRoot(x);
                if (name == "[lg]")
                    return MathFraction.Log(x);
                if (name == "[ln]")
                    return MathFraction.Ln(x);
                if (name == "[e^]")
                    return MathFraction.EPowX(x);
                if (name == "[10^]")
                    return MathFraction.TenPowX(x);
                if (name == "[sin]")
                    return MathFraction.Sin(x);
                if (name == "[cos]")
                    return MathFraction.Cos(x);
                if (name == "[tan]")
                    return MathFraction.Tan(x);
                if (name == "[arcsin]")
                    return MathFraction.Asin(x);
                if (name == "[arccos]")
                    return MathFraction.Acos(x);
                if (name == "[arctan]")
                    return MathFraction.Atan(x);
                // "-" here is unary negation.
                if (name == "-")
                    return (Fraction.num0 - x);
                if (name == "[arg]")
                    return x < Fraction.num0 ? MathFraction.RadianToOther(Math.PI) : Fraction.num0;
                if (name == "[abs]")
                    return MathFraction.Abs(x);
                if (name == "[conjg]")
                    return x;
                return Fraction.num0;
            }
            private static Boolean isFunctionTypeB(String name)
            {
                if (name == "[sqrt]")
                    return true;
                if (name == "[cuberoot]")
                    return true;
                if (name == "[lg]")
                    return true;
                if (name == "[ln]")
                    return true;
                if (name == "[e^]")
                    return true;
                if (name == "[10^]")
                    return true;
                if (name == "[sin]")
                    return true;
                if (name == "[cos]")
                    return true;
                if (name == "[tan]")
                    return true;
                if (name == "[arcsin]")
                    return true;
                if (name == "[arccos]")
                    return true;
                if (name == "[arctan]")
                    return true;
                if (name == "-")
                    return true;
                if (name == "[arg]")
                    return true;
                if (name == "[abs]")
                    return true;
                if (name == "[conjg]")
                    return true;
                
                return false;
            }
            private static void EvalTypeB(ref String[] token, ref int nToken, ref int i)
            {
                //pre-condition
                if (!(i + 1 < nToken))
                    throw new SyntaxError();
                // A backtick marks a degree-form argument; it is stripped before parsing and kept
                // on the result only for negation.
                Boolean isDegree = false;
                if (token[i+1].Contains("`"))
                {
                    isDegree = true;
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction x = new Fraction(token[i + 1]);
                String toInsert = "#";
                Fraction res = functionTypeB(token[i], x);
                toInsert += res.ToString();
                if ((isDegree)&&(token[i]=="-"))
                {
                    if (res.CanDrawDegree)
                        toInsert += "`";
                }
                // Replaces the function token and its argument (range i to i+2) with the single
                // result token.
                Tokens.RemoveAndReplace(ref token, ref nToken, i, i + 2, toInsert);
                // Steps back one token, because the tokens after i have shifted down.
                i = i - 1;

            }
            public static void Eval(ref String[] token, ref int nToken)
            {
                // Scans right to left so nested prefixes like "- [sqrt] 4" evaluate the innermost
                // function first.
                int i = nToken - 1;
                while (i >= 0)
                {
                    if (isFunctionTypeB(token[i]))
                        EvalTypeB(ref token, ref nToken, ref i);

                    else i--;
                }
            }
        }
    }
}
