using System.Collections.Generic;
using MIVIREX.Memory;


namespace MIVIREX.BaseCode
{
    /// <summary>
    /// Fixed stack of 79 string tokens; push does no bounds check.
    /// </summary>
    public class Stack
    {
        int n; //số lượng token trong mảng hiện tại
        string[] tokens;//Mảng chứa các token

        
        public Stack()//Hàm khởi dựng, khởi tạo các biến ban đầu
        {
            n = 0;
            tokens = new string[79];
        }

        /// <summary>
        /// An empty stack returns the one-character string "\0" rather than null, so callers can
        /// compare it without a null check.
        /// </summary>
        public string top()//kiểm tra token ở đỉnh stack
        {
            //Kiểm tra xem có phần tử nào trong mảng chưa
            if (n == 0) return '\0'.ToString();// nếu chua thì trả về kí tự null
            else
                return tokens[n - 1];//Trả về token ở vị trí n - 1

        }

        public void push(string token)//thêm 1 token mới vào cuối mảng hay vào đỉnh của stack
        {
            tokens[n++] = token;
        }

        public string pop()//thực hiện thao tác lấy token ra khỏi stack
        {
            //kiểm tra xem stack đã có bị trống hay không
            if (n == 0) return '\0'.ToString();//nếu trống thì trả về kí tự null
            else
            {
                //lấy phần tử đầu của stack và giảm số lượng token xuống 1 đơn vị
                string token = tokens[n - 1];
                n--;
                return token;
            }
        }
    }
}
