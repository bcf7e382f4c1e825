namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction2
    {
        /// <summary>
        /// Walks the tokens and skips each listed postfix or angle-unit token without changing the
        /// array or nToken.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            for (int i = 0; i < nToken; i++)
            {
                if (token[i] == "[degree]")
                {
                    continue;
                }
                if (token[i] == "[x²]")
                {
                    continue;
                }

                if (token[i] == "[x³]")
                {
                    continue;
                }
                if (token[i] == "[^-1]")
                {
                    continue;
                }
                if (token[i] == "[!]")
                {
                    continue;
                }


                if (token[i] == "[fDeg]")
                {
                    continue;
                }

                if (token[i] == "[fRad]")
                {
                    continue;
                }

                if (token[i] == "[fGra]")
                {
                    continue;
                }
            }
        }
    }
}
