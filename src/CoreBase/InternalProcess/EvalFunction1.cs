namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction1
    {
        /// <summary>
        /// Scans right to left and moves past every token; the two shown are matched but not
        /// evaluated here.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                if (token[i] == "[Pol(]")
                {
                    i--;
                }
                else if (token[i] == "[Rec(]")
                {
                    i--;
                }
                else i--;
            }
        }
    }

}
