using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREGQ.InternalProcess 
{
    class EvalFunction5
    {
        /// <summary>
        /// A token counts as an operator unless it begins with '$', '&amp;' or '#'. An empty string
        /// throws.
        /// </summary>
        private static bool isOperator(string token)
        {
            if (token[0] == '$') return false;
            else
                if (token[0] == '&') return false;
                else
                    if (token[0] == '#') return false;
                    else return true;
        }

        /// <summary>
        /// Implicit multiplication: an operand directly followed by a memory value (type 2) is
        /// multiplied into a single token, as in 2A. When the memory token comes first or follows
        /// an operator, it is skipped.
        /// </summary>
        private static void EvalAbbreviated1(ref string[] token, ref int nToken, ref int i)
        {
            if (i - 1 < 0) { i = i + 1; return; }
            else
                if (isOperator(token[i - 1])) { i = i + 1; return; }



            bool flag1 = false;
            if (token[i - 1].Contains("`"))
            {
                flag1 = true;
                token[i - 1] = token[i - 1].Replace("`", "");
            }




                Fraction O1 = new Fraction(token[i - 1]);

                // The left operand's prefix kind is kept for the merged token.
                string doubleWord1 = "";
                if (Tokens.CheckToken(token[i - 1]) == 1) doubleWord1 += "$";
                else
                    if (Tokens.CheckToken(token[i - 1]) == 2) doubleWord1 += "&";





                bool flag2 = false;
                if (token[i].Contains("`"))
                {
                    flag2 = true;
                    token[i] = token[i].Replace("`", "");
                }


                Fraction O2 = new Fraction(token[i]);

                O1 *= O2;

                doubleWord1 += O1.ToString();


                // The degree marker is kept only if exactly one side carried it, and only if the
                // product can be shown as degrees.
                if (flag1 ^ flag2)
                {
                    if (O1.CanDrawDegree) doubleWord1 += "`";
                }

                int begin = i - 1;
                int end = i + 1;
                Tokens.RemoveAndReplace(ref token, ref nToken, begin, end, doubleWord1);
            


        }


        /// <summary>
        /// i stays put after a merge, because the merged token now sits at i−1 and the next token
        /// has shifted down to i.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (Tokens.CheckToken(token[i]) == 2)
                {
                    EvalAbbreviated1(ref token, ref nToken, ref i);
                }

                else i++;
            }
        }
    }
}
