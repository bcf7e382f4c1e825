using MIVIREX.Exceptions;

namespace MIVIREX.CoreSD.InternalProcess
{
    /// <summary>
    /// Checks whether the line ends in a one-argument function that needs an argument added after
    /// it.
    /// </summary>
    public class AddAfter
    {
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

        /// <summary>
        /// Multi-statement lines containing "(:)" are never auto-completed.
        /// </summary>
        public static bool Check(string[] input, int nInput)
        {
            for (int i = 0; i < nInput; i++)
                if (input[i] == "(:)") return false;

            // Assumes nInput >= 1; an empty line would index input[-1].
            if (ListMustAdd(input[nInput - 1]))
                return true;

            return false;
        }
    }
}
