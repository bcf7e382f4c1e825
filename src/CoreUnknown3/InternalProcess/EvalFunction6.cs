using System;
using System.Windows.Forms;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    /// <summary>
    /// Evaluates prefix single-argument functions and unary minus in a token array, replacing each
    /// function and its operand with one "#"-prefixed result token.
    /// </summary>
    class EvalFunction6
    {
        /// <summary>
        /// Unknown names fall through to zero.
        /// </summary>
        static Fraction functionTypeB(String name, Fraction x)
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
        /// Must list every name functionTypeB handles, or that function is never applied by Eval.
        /// </summary>
        static bool isFunctionTypeB(String name)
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
        
        /// <summary>
        /// Precondition: token[i] is a function name and token[i + 1] is its already-reduced
        /// operand.
        /// </summary>
        static void EvalTypeB(ref String[] token, ref int nToken, ref int i)
        {
            // A function as the last token has no operand.
            if (!(i + 1 < nToken))
                throw new SyntaxError();

            bool isDegree = false;
            // A backtick marks a degree value; it is stripped so the Fraction constructor can
            // parse the number.
            if (token[i + 1].Contains("`"))
            {
                isDegree = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }

            Fraction tmp = new Fraction(token[i + 1]);
            String res = "#";
            Fraction realFrac = functionTypeB(token[i], tmp);
            res += realFrac.ToString();
            // Only negation keeps the degree mark, since the other functions do not return a
            // degree value.
            if (isDegree && token[i] == "-")
            {
                if (realFrac.CanDrawDegree)
                    res += "`";
            }
            //kết nối các dãy số còn lại sau khi để lại kết quả của phép tính cos() xuống dãy. 

            int pos1 = i;
            // The range i to i + 2 covers the function token and its operand, collapsing two
            // tokens into one.
            int pos2 = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, pos1, pos2, res);
            // Steps back so a function directly before this one takes the new result as its
            // operand, e.g. "[sin]" "-" "3" becomes "-3" first, then sin of it.
            i--;
        }
        public static void Eval(ref String[] token, ref int nToken)
        {
            // Scans right to left so nested prefix functions reduce innermost first; i only moves
            // on a non-function token or inside EvalTypeB.
            for (int i = nToken - 1; i >= 0; )
                if (isFunctionTypeB(token[i]))
                {
                    EvalTypeB(ref token, ref nToken, ref i);                    
                }
                else i--;
        }
    }
}
