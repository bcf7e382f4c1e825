using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    /// <summary>
    /// Process [toRDelta], [toABi]: the form the result is shown in.
    /// </summary>
    class EvalFunction14
    {
        /// <summary>
        /// Removes a trailing [toRDelta] or [toABi] and returns the form for CmplxNumber.inDaiSo:
        /// 0 for r∠θ, 1 for a+bi, -1 when neither is given (the CmplxDS setting decides). The mark
        /// must follow a value and end the expression, otherwise it is a syntax error.
        /// </summary>
        public static int Eval(ref string[] token, ref int nToken)
        {
            int nDaiSo = -1;
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[toRDelta]" || token[i] == "[toABi]")
                {
                    if (i - 1 < 0 || i != nToken - 1)
                        throw new SyntaxError();
                    if (token[i] == "[toABi]")
                        nDaiSo = 1;
                    else
                        nDaiSo = 0;
                    nToken--;
                }
                else i++;
            }
            return nDaiSo;
        }
    }
}
