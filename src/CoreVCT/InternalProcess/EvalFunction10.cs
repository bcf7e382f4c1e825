/*
 * Reduces "[x]" and "[:]" between Vector operands. Eval scans the token list, and EvalF10 applies
 * the Vector * or / operator to the neighbours, replacing operand, operator and operand with one
 * "$"-prefixed token. The scan index stays put after each reduction, so chains fold left to right.
 */
namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction10
    {
         private static void EvalF10(ref string[] token, ref int nToken, ref int i)
        {
            Vector left = new Vector(token[i - 1]);
            // A trailing operator with no right operand is a SyntaxError.
            if (i + 1 >= nToken)
            {
                throw new Exceptions.SyntaxError();
            }
            Vector right = new Vector(token[i + 1]);

            Vector tmp;
            if (token[i] == "[x]")
                tmp = left * right;
            else if (token[i] == "[:]")
                tmp = left / right;
            else
                tmp = Vector.num0;
            string resultString = "$" + tmp.ToString();
            int iR1 = i - 1;
            int iR2 = i + 2;
            Tokens.RemoveAndReplace(ref token, ref nToken, iR1, iR2, resultString);
        }


        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if ((token[i] == "[x]") || (token[i] == "[:]"))
                {
                    EvalF10(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
