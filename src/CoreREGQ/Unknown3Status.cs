using MIVIREX.Memory;
namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Lưu các giá trị phụ của Phương trình n ẩn
    /// </summary>
    public class Unknown3Status
    {
        /// <summary>
        /// Lưu các ẩn, hệ số, Kết quả
        /// </summary>
        public Fraction[,] memoryMatrix;
        /// <summary>
        /// Hiện các dấu dương âm
        /// </summary>
        public bool[,] DisplayPS;
        /// <summary>
        /// giá trị x
        /// </summary>
        public Fraction x;
        /// <summary>
        /// giá trị y
        /// </summary>
        public Fraction y;
        /// <summary>
        /// giá trị z
        /// </summary>
        public Fraction z;
        /// <summary>
        /// có phải là lỗi không?
        /// </summary>
        public int isError;
        /// <summary>
        /// Giá trị mũi tên
        /// </summary>
        public int arrow;
        /// <summary>
        /// Giá trị mũi tên kết quả
        /// </summary>
        public int arrowResult;
        /// <summary>
        /// Khởi tạo
        /// </summary>
        public Unknown3Status()
        {
            // Row i holds the coefficients of unknowns x, y and z in columns 0 to 2, and the
            // constant in column 3, for equations 0 to 2.
            memoryMatrix = new Fraction[3, 4];
            DisplayPS = new bool[3, 4];
            for(int i=0;i<3;i++)
            {
                for (int j = 0; j < 4; DisplayPS[i, j] = false, j++)
                    memoryMatrix[i, j] = Fraction.num0;
            }
            arrow = 0;
            isError = 0;
        }

       public Fraction popMemory()
        {
            // The arrow walks the 3×4 grid row by row. Example: arrow 6 is row 1, column 2. The
            // valid range is 0 to 11, which moveUp and moveDown keep.
            int i = arrow / 4, j = arrow % 4;
            return memoryMatrix[i, j];

       }

       public bool popDisplayPS()
       {
           int i = arrow / 4, j = arrow % 4;
           return DisplayPS[i, j];
       }

        /// <summary>
        /// Thêm giá trị nhập vào ô nhớ
        /// </summary>
        /// <param name="input">giá trị nhập</param>
        /// <param name="displayPS">Có hiển thị dấu dương/âm?</param>
       public void inputMemory(Fraction input, bool displayPS)
        {
            int i = arrow / 4, j = arrow % 4;
            memoryMatrix[i, j] = input;
            DisplayPS[i, j] = displayPS;
        }
        /// <summary>
        /// Lùi lên
        /// </summary>
        public void moveUp()
        {
            if (arrow > 0) arrow--;
        }
        /// <summary>
        /// Tiến xuống
        /// </summary>
        public void moveDown()
        {
            if (arrow < 11) arrow++;
        }
        /// <summary>
        /// Giải hệ phương trình 3 ẩn bằng ma trận
        /// </summary>
        public void solve()
        {
            // Cramer's rule works on the 3×3 minors made by dropping one column. Dropping column 3
            // gives the coefficient matrix D. Dropping column 0 gives y, z and the constant, which
            // is the signed X numerator.
            Fraction[,] tempM = new Fraction[3, 3];
            initMatrix(ref tempM, memoryMatrix, 3);
            Fraction detD = detMatrix(tempM);
            initMatrix(ref tempM, memoryMatrix, 0);
            Fraction detX = detMatrix(tempM);
            initMatrix(ref tempM, memoryMatrix, 1);
            // Dropping column 1 leaves x, z and the constant in that order, which is one swap away
            // from Cramer's column order; hence the minus sign.
            Fraction detY = -detMatrix(tempM);
            initMatrix(ref tempM, memoryMatrix, 2);
            Fraction detZ = detMatrix(tempM);
            // A zero determinant means no unique solution and raises a math error. The
            // determinants are computed first, but x, y and z are left untouched.
            if (detD == Fraction.num0)
            {
                throw new Exceptions.MathError();
            }
            x = detX / detD;
            y = detY / detD;
            z = detZ / detD;
            arrowResult = 0;
            isError = 0;
        }
        /// <summary>
        /// Tính ma trận
        /// </summary>
        /// <param name="matrix">output trả về</param>
        /// <param name="input">input</param>
        /// <param name="cot">vị trí cột</param>
        void initMatrix(ref Fraction[,] matrix, Fraction[,] input, int cot)
        {
            // Copies the three columns other than cot, keeping their order. doiCot runs through 0
            // to 3 while j only counts the kept columns.
            for(int i=0;i<3;i++)
            {
                int doiCot = 0;
                for(int j=0;j<3;doiCot++)
                {
                    if (doiCot != cot)
                        matrix[i, j++] = input[i, doiCot];
                }
            }
        }
        /// <summary>
        /// Tính định thức ma trận
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        Fraction detMatrix(Fraction[,] matrix)
        {
            // Rule of Sarrus: the three downward diagonals are added and the three upward ones
            // subtracted.
            Fraction total = Fraction.num0;
            total += matrix[0, 0] * matrix[1, 1] * matrix[2, 2];
            total += matrix[1, 0] * matrix[2, 1] * matrix[0, 2];
            total += matrix[2, 0] * matrix[0, 1] * matrix[1, 2];

            total -= matrix[2, 0] * matrix[1, 1] * matrix[0, 2];
            total -= matrix[1, 0] * matrix[0, 1] * matrix[2, 2];
            total -= matrix[0, 0] * matrix[2, 1] * matrix[1, 2];

            return total;
           
        }
        
    }
}
