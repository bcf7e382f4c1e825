namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction1
    {
        /// <summary>
        /// Scans right to left but only moves past tokens other than the two shown; those two
        /// branches do not change i.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = nToken - 1;
            while (i >= 0)
            {
                if (token[i] == "[Pol(]")
                {
                }
                else if (token[i] == "[Rec(]")
                {
                }
                else i--;
            }
        }
    }

}
