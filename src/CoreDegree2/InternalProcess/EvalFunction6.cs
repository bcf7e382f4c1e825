/*
 * Evaluates prefix one-argument functions on Fraction values: roots, logarithms, powers,
 * trigonometric and inverse functions, negation, arg, abs and conjg. Eval scans the tokens from
 * right to left. At each recognised name, EvalTypeB applies functionTypeB to the token just after
 * it and replaces the pair with one "#"-prefixed result token. Because the scan runs right to
 * left, the innermost of nested functions runs first, and its result becomes the operand of the
 * function to its left.
 */
using System;

namespace MIVIREX.CoreDegree2.InternalProcess
{
    //arg, abs, conjg, sqrt, cuberoot, log, ln, sin, cos, tan, sin-1, cos-1, tan-1, 
    class EvalFunction6
    {
        /// <summary>
        /// Maps a function token to its MathFraction operation. "-" is negation (0 - x). "[arg]"
        /// gives RadianToOther of pi for negative x and 0 otherwise. "[conjg]" returns x unchanged,
        /// and any unlisted name yields 0.
        /// </summary>
        private static Fraction functionTypeB(string name, Fraction x)//calculate function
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
            else if (name == "-") return Fraction.num0 - x;
            else if (name == "[arg]") return x < Fraction.num0 ? MathFraction.RadianToOther((Fraction)Math.PI) : Fraction.num0;
            else if (name == "[abs]") return MathFraction.Abs(x);
            else if (name == "[conjg]") return x;
            else return Fraction.num0;
        }
        /// <summary>
        /// Must list the same sixteen tokens that functionTypeB handles. A name added only here is
        /// evaluated as 0, and a name added only there is never reached.
        /// </summary>
        private static bool isFunctionTypeB(string name)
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
            else if (name == "-") return true;
            else if (name == "[arg]") return true;
            else if (name == "[abs]") return true;
            else if (name == "[conjg]") return true;
            else return false;
        }
        private static void EvalTypeB(ref string[] token,ref int nToken, ref int i)//B
        {
            // A function that is the last token has no operand, so it is a SyntaxError.
            if (!(i + 1 < nToken)) throw new MIVIREX.Exceptions.SyntaxError();
            bool canDrawDegree = false;
            //denote a degree
            if (token[i + 1].Contains("`"))
            {
                canDrawDegree = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }

            //convert from string to fraction
            Fraction x = new Fraction(token[i + 1]);

            string str = "#";
            Fraction xx = functionTypeB(token[i], x);

            str += xx.ToString();
            //denote a degree
            if (canDrawDegree && token[i] == "-")
            {
                // The degree marker survives only through negation: for "-", the result keeps "`"
                // when the operand had it and the result reports CanDrawDegree. Every other
                // function drops the marker.
                if(xx.CanDrawDegree) str += "`";
            }
            int a = i;
            // The function token and its operand (a to b-1) are replaced by the single result
            // token.
            int b = i + 2;

            Tokens.RemoveAndReplace(ref token, ref nToken, a, b, str);
            // Example: with [sin] [sqrt] 4 and i at [sqrt] (index 1), the pair becomes one "#"
            // token. i moves to 0, so [sin] is reached next with that token as its operand.
            i = i - 1;
        }
        public static void Eval(ref string[] token,ref int nToken)
        {
            int i = nToken - 1;
            while (!(i < 0))
            {
                if (isFunctionTypeB(token[i]))
                {
                    EvalTypeB(ref token,ref nToken, ref i);
                }
                else i--;
            }
        }
    }
}
