using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase.InternalProcess
{
    class EvalFunction3
    {
        /// <summary>
        /// Walks the token list looking for power and root markers.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {

            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[^]")
                {
                    i++;
                }
                else if (token[i] == "[root]")
                {
                    i++;
                    continue;
                }
                else i++;
            }
        }
    }
}
