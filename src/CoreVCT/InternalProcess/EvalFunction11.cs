namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction11
    {
        /// <summary>
        /// Needs a left operand; an operator in first place is a syntax error.
        /// </summary>
        private static void EvalF11(ref string[] token, ref int nToken, ref int i)
        {
            if (i < 1)
                throw new Exceptions.SyntaxError();
            Vector OTuTrai = new Vector(token[i - 1]);
            // A right operand is needed too, so an operator as the last token is a syntax error.
            if (i + 1 < nToken)
            {
                Vector OTuPhai = new Vector(token[i + 1]);
                Vector result;
                if (token[i] == "[+]")
                    result = OTuTrai + OTuPhai;
                else if (token[i] == "[-]")
                    result = OTuTrai - OTuPhai;
                else result = Vector.num0;
                string endResult = "$" + result.ToString();
                // The "$"-prefixed result is passed with the span from i - 1 up to i + 2, which
                // covers the left operand, the operator and the right operand.
                int notReplace = i - 1;
                int stopAt = i + 2;
                Tokens.RemoveAndReplace(ref token, ref nToken, notReplace, stopAt, endResult);
            }
            else
                throw new Exceptions.SyntaxError();
        }
        /// <summary>
        /// After a replacement i is not advanced, so the next check sees whatever now sits at i. A
        /// chain such as a + b - c therefore evaluates left to right.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[+]" || token[i] == "[-]")
                {
                    EvalF11(ref token, ref nToken, ref i);
                }
                else
                    i++;
            }
        }
    }
}
