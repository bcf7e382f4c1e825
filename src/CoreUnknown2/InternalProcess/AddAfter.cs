namespace MIVIREX.CoreUnknown2.InternalProcess
{
    /// <summary>
    /// Sau cac ham so thuat than voi cac bien du lieu dac biet, se phai phan tich token tiep theo
    /// </summary>
    public class AddAfter
    {
        /// <summary>
        /// Functions after which the next token has to be parsed as well.
        /// </summary>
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
            if (token == "[arcsin]") return true; //7-1.2010 bo sung
            if (token == "[arccos]") return true; //7-1.2010 bo sung
            if (token == "[arctan]") return true; //7-1.2010 bo sung
            return false;
        }
                
        public static bool Check(string[] input, int nInput)
        {
            
            // Any "(:)" token means no add is done. An empty input (nInput 0) throws
            // IndexOutOfRangeException.
            for (int i = 0; i < nInput; i++) if (input[i] == "(:)") return false;
            return ListMustAdd(input[nInput - 1]);
        }
    }
}
