/*
 * Applies single-argument vector functions named by tokens such as "[sqrt]", "[sin]" or "-" to the
 * token right after them, and replaces each name and operand with one "#"-prefixed result token.
 * The scan runs from the last token to the first, so in "[sin] [sqrt] x" the square root is taken
 * first and "[sin]" then sees its result.
 */
namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction6
    {
        /// <summary>
        /// An unknown name gives Vector.num0. The names here must match isFunctionTypeB, which
        /// decides which tokens reach this method. "-" negates by subtracting from Vector.num0.
        /// </summary>
        private static Vector functionTypeB(string name, Vector x)
        {
            if (name == "[sqrt]")
                return MathVector.Sqrt(x);
            else if (name == "[cuberoot]")
                return MathVector.CubeRoot(x);
            else if (name == "[lg]")
                return MathVector.Log(x);
            else if (name == "[ln]")
                return MathVector.Ln(x);
            else if (name == "[e^]")
                return MathVector.EPowX(x);
            else if (name == "[10^]")
                return MathVector.TenPowX(x);
            else if (name == "[sin]")
                return MathVector.Sin(x);
            else if (name == "[cos]")
                return MathVector.Cos(x);
            else if (name == "[tan]")
                return MathVector.Tan(x);
            else if (name == "[arcsin]")
                return MathVector.Asin(x);
            else if (name == "[arccos]")
                return MathVector.Acos(x);
            else if (name == "[arctan]")
                return MathVector.Atan(x);
            else if (name == "-")
                return Vector.num0 - x;
            else if (name == "[abs]")
                return MathVector.AbsVct(x);
            else return Vector.num0;
        }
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
            else if (name == "-")
                return true;
            else if (name == "[abs]")
                return true;
            else return false;
        }
        /// <summary>
        /// A name with no following token raises SyntaxError. The result's first element gets
        /// inDegree -1, except with "-": when the operand's inDegree is 1 and the negated value can
        /// still be drawn in degrees, it stays 1.
        /// </summary>
        private static void EvalTypeB(ref string[] token, ref int nToken, ref int i)
        {
            if (i + 1 >= nToken)
                throw new Exceptions.SyntaxError();

            Vector otangtu = new Vector(token[i + 1]);
            string result = "#";
            Vector ketqua = functionTypeB(token[i], otangtu);
            if (token[i] == "-")
            {
                if (otangtu.array[0].inDegree == 1)
                {
                    if (ketqua.array[0].CanDrawDegree)
                        ketqua.array[0].inDegree = 1;
                    else
                        ketqua.array[0].inDegree = -1;
                }
                else
                    ketqua.array[0].inDegree = -1;
            }
            else
                ketqua.array[0].inDegree = -1;
            result += ketqua.ToString();
            int notReplace = i;
            int stopAt = i + 2;
            // The name and its operand, from i up to stopAt, become the result token; i then steps
            // left, since the tokens before i are unchanged.
            Tokens.RemoveAndReplace(ref token, ref nToken, notReplace, stopAt, result);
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
                    i -= 1;
            }
        }
    }
}
