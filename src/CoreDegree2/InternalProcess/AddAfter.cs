/*
 * Check returns true only when none of the first nInput tokens is "(:)" and the last of them is
 * one of the twelve function tokens listed in ListMustAdd.
 */
namespace MIVIREX.CoreDegree2.InternalProcess
{
    //xu ly thay the
    public class AddAfter
    {
        //xu ly hàm: thêm vào sau hàm 1 dấu )
        //sin[...]x  - sin(x)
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
        /// nInput must be at least 1, because the last token is read at nInput - 1.
        /// </summary>
        public static bool Check(string[] input,int nInput)
        {
            for (int i = 0; i < nInput; i++)
                if (input[i] == "(:)")
                    return false;
            return ListMustAdd(input[nInput - 1]);
        } 
    }
}
