namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction4
    {
        /// <summary>
        /// Every token, "[/]" included, is stepped over one at a time.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[/]")
                {
                    i++;
                }
                else i++;
            }
        }
    }
}
