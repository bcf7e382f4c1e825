using Fraction = MIVIREX.CoreUnknown3.Fraction;
#region

using MIVIREX.Exceptions;

#endregion

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    // EvalFunction8
    internal class EvalFunction8
    {
        /// <summary>
        /// Replaces "left [C] right" with one "$"-prefixed result token, after stripping any "`"
        /// marker from both operands.
        /// </summary>
        private static void EvalToHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            var c1 = new Fraction(token[i - 1]);
            // A [C] with no right operand is a syntax error.
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            var c2 = new Fraction(token[i + 1]);
            string res = "$" + MathFraction.ToHop(c1, c2);
            int idx = i - 1;
            int len = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, idx, len, res);
        }

        private static void EvalChinhHop(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            var c1 = new Fraction(token[i - 1]);
            if (i + 1 >= nToken)
            {
                throw new SyntaxError();
            }
            if (token[i + 1].Contains("`"))
            {
                token[i + 1] = token[i + 1].Replace("`", "");
            }
            var c2 = new Fraction(token[i + 1]);
            string res = "$" + MathFraction.ChinhHop(c1, c2);
            int idx = i - 1;
            int len = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, idx, len, res);
        }

        /// <summary>
        /// After a replacement i is left as is and the scan resumes at that position. Other tokens
        /// just advance i.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[C]")
                {
                    EvalToHop(ref token, ref nToken, ref i);
                }
                else
                {
                    if (token[i] == "[P]")
                    {
                        EvalChinhHop(ref token, ref nToken, ref i);
                    }
                    else
                        i++;
                }
            }
        }
    }
}
