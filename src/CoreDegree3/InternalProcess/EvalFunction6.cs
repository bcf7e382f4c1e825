/*
 * Evaluates one-operand prefix functions in a token array, such as [sqrt], [sin], unary "-" and
 * [abs]. It works from the last token to the first, so an inner function is applied before the one
 * written ahead of it. Each function token and the operand after it are replaced by one token made
 * of "#" and the result.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.CoreBaseTemp;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    #region Lớp hàm:: Xử lý các hàm 

    class EvalFunction6
    {
        /// <summary>
        /// [arg] gives the converted value of pi for a negative x and zero otherwise, and [conjg]
        /// returns x unchanged. Unlisted names give zero, but Eval only reaches here for names
        /// isFunctionTypeB accepts, and both lists hold the same sixteen names.
        /// </summary>
        private static Fraction functionTypeB(string name, Fraction x)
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

            if (name == "-")
                return Fraction.num0 - x;
            if (name == "[arg]")
                return x < Fraction.num0 ? MathFraction.RadianToOther(Math.PI) : Fraction.num0;
            if (name == "[abs]")
                return MathFraction.Abs(x);
            if (name == "[conjg]")
                return x;

            return Fraction.num0;
        }
        /// <summary>
        /// Must list the same names as functionTypeB; a name added to only one list is either
        /// skipped or evaluated as zero.
        /// </summary>
        private static bool isFunctionTypeB(string name)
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

        /// <summary>
        /// A function as the last token raises SyntaxError. A backtick on the operand is kept on
        /// the result only for unary "-" and only when y.CanDrawDegree is true; every other
        /// function drops it.
        /// </summary>
        private static void EvalTypeB(ref string[] token, ref int nToken, ref int i)
        {
            if (i + 1 >= nToken)
                throw new SyntaxError();
            bool check = false;
            if (token[i + 1].Contains("`"))
            {
                check = true;
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            Fraction x = new Fraction(token[i + 1]);
            string buffer = "#";
            Fraction y = functionTypeB(token[i], x);
            buffer += y.ToString();
            if (check)
                if (token[i] == "-")
                    if (y.CanDrawDegree)
                        buffer += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, i, i + 2, buffer);
            // i moves to the token before the function, so for "-", "[sqrt]", "4" the square root
            // is formed first and the minus then takes the new "#" token as its operand.
            i = i - 1;
        }


        public static void Eval(ref string[] token, ref int nToken)
        {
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
    #endregion
}
