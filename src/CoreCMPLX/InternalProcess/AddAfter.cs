/*
 * Decides whether a token sequence ends with one of fifteen function tokens: roots, logs,
 * exponentials, trig, inverse trig, arg, abs and conjg. It returns false outright when any token
 * is the "(:)" statement separator.
 */
using MIVIREX.Core;
using MIVIREX.CoreDegree3.InternalProcess;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class AddAfter
    {
        static bool ListMustAdd(string token)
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

            if (token == "[arg]") return true;
            if (token == "[abs]") return true;
            if (token == "[conjg]") return true;
            return false;
        }

        public static bool Check(string[] input, int nInput)
        {
            for (int i = 0; i < nInput; i++)
                if (input[i] == "(:)") return false;

            // Only the last token is tested, so a function token earlier in the input does not
            // count. An nInput of 0 makes this index -1 and throws.
            return ListMustAdd(input[nInput - 1]);
        }
    }
}
