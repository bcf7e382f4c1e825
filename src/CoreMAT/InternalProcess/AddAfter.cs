/*
 * Decides whether an input qualifies for the automatic addition. Check first scans every live
 * token for "(:)", and only if there is none does ListMustAdd test the last token against a fixed
 * list of function tokens.
 */
namespace MIVIREX.CoreMAT.InternalProcess
{
    public class AddAfter
    {
        /// <summary>
        /// Functions whose closing bracket is added automatically when they end the input.
        /// </summary>
        static bool ListMustAdd(string token)
        {
            // Matching is exact and case-sensitive, so a token must include its square brackets,
            // as in "[sin]".
            if (token == "[sqrt]")
                return true;
            else if (token == "[cuberoot]")
                return true;
            else if (token == "[lg]")
                return true;
            else if (token == "[10^]")
                return true;
            else if (token == "[e^]")
                return true;
            else if (token == "[ln]")
                return true;
            else if (token == "[sin]")
                return true;
            else if (token == "[cos]")
                return true;
            else if (token == "[tan]")
                return true;
            else if (token == "[arcsin]")
                return true;
            else if (token == "[arccos]")
                return true;
            else if (token == "[arctan]")
                return true;
            // Any token not in the list, including null, falls through to false.
            return false;
        }

        /// <summary>
        /// The input must be non-empty; any "(:)" token disables the automatic addition.
        /// </summary>
        public static bool Check(string[] input, int nInput)
        {
            // The "(:)" scan runs before the last-token test, so "[sin]" "(:)" "[ln]" gives false
            // even though it ends in a listed function.
            for (int i = 0; i < nInput; i++)
                if (input[i] == "(:)")
                    return false;

            // With nInput of 0 this reads index -1 and throws.
            return ListMustAdd(input[nInput - 1]);
        }
    }
}
