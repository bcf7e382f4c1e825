/*
 * Applies each prefix function (roots, logs, powers, trig, negation, arg, abs, conjg) to the token
 * right after it, replacing the pair with a "#"-prefixed Fraction token. Eval scans from the end
 * toward the start, so in "[sin] [sqrt] 4" the inner [sqrt] is folded first and [sin] then sees
 * its result.
 */
using System;
using MIVIREX;

namespace MIVIREX.CoreSD.InternalProcess
{
    /// <summary>
    /// Tính các hàm
    /// </summary>
    class EvalFunction6
    {
        #region Function Declaration
        /// <summary>
        /// Applies a prefix function named by its token. A name not listed here yields zero.
        /// </summary>
        private static Fraction functionTypeB(string name, Fraction x)
        {
            if (name == "[sqrt]") return MathFraction.Sqrt(x);
            if (name == "[cuberoot]") return MathFraction.CubeRoot(x);
            if (name == "[lg]") return MathFraction.Log(x);
            if (name == "[ln]") return MathFraction.Ln(x);
            if (name == "[e^]") return MathFraction.EPowX(x);
            if (name == "[10^]") return MathFraction.TenPowX(x);
            if (name == "[sin]") return MathFraction.Sin(x);
            if (name == "[cos]") return MathFraction.Cos(x);
            if (name == "[tan]") return MathFraction.Tan(x);
            if (name == "[arcsin]") return MathFraction.Asin(x);
            if (name == "[arccos]") return MathFraction.Acos(x);
            if (name == "[arctan]") return MathFraction.Atan(x);
            if (name == "-") return Fraction.num0 - x;
            // [arg] gives pi in the current angle unit for a negative value and zero otherwise;
            // [conjg] returns the value unchanged.
            if (name == "[arg]") return x < Fraction.num0 ? MathFraction.RadianToOther(Math.PI) : Fraction.num0;
            if (name == "[abs]") return MathFraction.Abs(x);
            if (name == "[conjg]") return x;

            return Fraction.num0;
        }
        /// <summary>
        /// Must list the same names as functionTypeB: a name accepted here but missing there would
        /// be folded to zero.
        /// </summary>
        private static bool isFunctionTypeB(string name)
        {
            if (name == "[sqrt]")           return true;
            if (name == "[cuberoot]")       return true;
            if (name == "[lg]")             return true;
            if (name == "[ln]")             return true;
            if (name == "[e^]")             return true;
            if (name == "[10^]")            return true;
            if (name == "[sin]")            return true;
            if (name == "[cos]")            return true;
            if (name == "[tan]")            return true;
            if (name == "[arcsin]")         return true;
            if (name == "[arccos]")         return true;
            if (name == "[arctan]")         return true;
            // Every "-" token that reaches this pass is treated as negation of the token after it.
            if (name == "-")                return true;
            if (name == "[arg]")            return true;
            if (name == "[abs]")            return true;
            if (name == "[conjg]")          return true;
            return false;
            
        }
        private static void EvalTypeB(ref string[] token, ref int nToken, ref int i)
        {
            // A prefix function as the last token has no argument and throws a SyntaxError.
            if (!(i+1<nToken)) throw new Exceptions.SyntaxError();
            bool flagNegative = false;
            // The backtick is stripped before parsing and put back only for "-" when the result
            // reports CanDrawDegree; for every other function it is dropped.
            if (token[i + 1].Contains("`"))
            {
                flagNegative = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i+1]);
            
            string result = "#";
            Fraction temp = functionTypeB(token[i], x);
            result += temp.ToString();
            if (flagNegative && token[i] == "-")
            {
                if (temp.CanDrawDegree)
                    result += "`";
            }
            int first = i;
            int last = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
            // The pair i, i+1 becomes one token at i. Stepping i back by one moves to the token
            // before the function, which may be another prefix that now takes this result.
            i = i - 1;
            
        }
        
        #endregion

        /// <summary>
        /// Hàm tính toán mảng Token gồm các hàm tính đặc biệt
        /// </summary>
        /// <param name="token">Mảng Token</param>
        /// <param name="nToken">Số lượng token</param>
        public static void Eval(ref string[] token, ref int nToken)
        {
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
