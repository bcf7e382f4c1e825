/*
 * Decides whether a token list ends in one of a fixed set of function tokens such as [sqrt] or
 * [sin], while containing no "(:)" token.
 */
namespace MIVIREX.CoreBase.InternalProcess
{
    public class AddAfter
    {
        #region ListMustAdd

        private static bool ListMustAdd(string token)
        {
            if (token == "[sqrt]") return true;
            if (token == "[cuberoot]") return true;
            if (token == "[lg]") return true;
            if (token == "[10^]") return true;
            if (token == "[e^]") return true;
            if (token == "[ln]") return true;
            if (token == "[sin]") return true;
            if (token == "[cos]") return true;
            if (token == "[tan]") return true;
            if (token == "[arcsin]") return true;
            if (token == "[arccos]") return true;
            if (token == "[arctan]") return true;

            return false;
        }
        #endregion

        #region Check

        /// <summary>
        /// Only the first nInput entries are read, and nInput must be at least 1 because the last
        /// token is taken at nInput - 1; ["[ln]"] gives true, while ["(:)", "[ln]"] gives false.
        /// </summary>
        public static bool Check(string[] input, int nInput)
        {
            for (int i = 0; i < nInput; i++)
                if (input[i] == "(:)") return false;

            return ListMustAdd(input[nInput - 1]);
        }
        #endregion
    }
}
