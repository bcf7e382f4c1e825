using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using MIVIREX.CoreREG;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    /// <summary>
    /// Multiplies each '#' token into the number token before it, merging the pair into one "$"
    /// token.
    /// </summary>
    class EvalFunction7
    {
        private static bool isAbbreviated2(string token)
        {
            if (token[0] == '#')
                return true;
            return false;
        }

        static bool isOperator(string token)
        {
            if (token[0] == '$')
                return false;
            if (token[0] == '&')
                return false;
            if (token[0] == '#')
                return false;

            return true;
        }

        private static void EvalAbbreviated2(ref string[] token, ref int nToken, ref int i)
        {
            // A '#' at the start or after an operator is left as it is.
            if (i - 1 < 0)
            {
                i++;
                return;
            }
            else if (isOperator(token[i - 1]))
            {
                i++;
                return;
            }
            bool inDegree = false;
            // The degree markers are removed before parsing. A marker on exactly one of the two
            // values is re-added only when the product can still be shown in degrees.
            if (token[i - 1].Contains("`"))
            {
                inDegree = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction f1 = new Fraction(token[i - 1]);
            string st = "$";
            if (token[i].Contains("`"))
            {
                inDegree = !inDegree;
                token[i] = token[i].Replace("`", "");
            }
            Fraction f2 = new Fraction(token[i]);
            f1 *= f2;
            st += f1.ToString();
            if (inDegree)
                if (f1.CanDrawDegree)
                    st += "`";
            int sk = i - 1;
            int ek = i + 1;
            // The pair is replaced without advancing i, so the merged token is examined again at
            // the same index.
            Tokens.RemoveAndReplace(ref token, ref nToken, sk, ek, st);
        }

        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (isAbbreviated2(token[i]))
                {
                    EvalAbbreviated2(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
