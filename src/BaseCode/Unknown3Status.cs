using MIVIREX.Exceptions;
namespace MIVIREX.BaseCode
{
    //EquationX+Y=Z
    public class Unknown3Status
    {
        /// <summary>
        /// Each row holds one equation: three coefficients followed by the right-hand side in
        /// column 3.
        /// </summary>
        public double[,] memoryMatrix;
        public bool[,] DisplayPS;

        public double x;
        public double y;
        public double z;

        public int isError;

        /// <summary>
        /// arrow walks the 12 cells row by row: row = arrow / 4, column = arrow % 4. For example,
        /// arrow 6 is row 1, column 2.
        /// </summary>
        public int arrow;
        public int arrowResult;

        public Unknown3Status()
        {
            memoryMatrix = new double[3, 4];
            DisplayPS = new bool[3, 4];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    memoryMatrix[i, j] = 0;
                    DisplayPS[i, j] = false;
                }
            }
            arrow = 0;
            isError = 0;
        }

        public double popMemory()
        {
            int row = arrow / 4;
            int column = arrow % 4;
            return memoryMatrix[row, column];
        }
        public bool popDisplayPS()
        {
            int row = arrow / 4;
            int column = arrow % 4;
            return DisplayPS[row, column];
        }
        public void inputMemory(double input, bool displayPS)
        {
            int row = arrow / 4;
            int column = arrow % 4;
            memoryMatrix[row, column] = input;

            DisplayPS[row, column] = displayPS;
        }
        //arrow from 0 => 11.
        //Mui tÃªn lÃªn
        public void moveUp()
        {
            if (arrow > 0)
                arrow--;
        }
        //Mui tÃªn xuá»‘ng
        public void moveDown()
        {
            if (arrow < 11)
                arrow++;
        }
        
        /// <summary>
        /// Solves with determinants (Cramer's rule). Each matrix is built by dropping one column,
        /// and r_det_x is the determinant of the three coefficient columns. The minus sign on the
        /// column-1 minor follows the alternating cofactor signs.
        /// </summary>
        public void solve()
        {
            double[,] det = new double[3, 3];
            initMatrix(ref det, memoryMatrix, 3);
            double r_det_x = detMatrix(det);

            initMatrix(ref det, memoryMatrix, 0);
            double r_det_y = detMatrix(det);

            initMatrix(ref det, memoryMatrix, 1);
            double r_det_z = - detMatrix(det);

            initMatrix(ref det, memoryMatrix, 2);
            double r_det_result = detMatrix(det);

            // A zero coefficient determinant throws MathError before x, y, z, arrowResult and
            // isError change.
            if (r_det_x == 0)
            {
                throw new MathError();
            }

            x = r_det_y / r_det_x;
            y = r_det_z / r_det_x;
            z = r_det_result / r_det_x;
            arrowResult = 0;
            isError = 0;
        }

        /// <summary>
        /// Copies the 3x4 input into a 3x3 matrix, skipping column cot. j only advances when a
        /// value is written.
        /// </summary>
        private void initMatrix(ref double[,] matrix,double[,] input,int cot)
        {
            
            for (int i = 0; i < 3; i++)
            {
                int k = 0;
                for (int j = 0; j < 3; )
                {
                    if (k != cot)
                        matrix[i, j++] = input[i, k];
                    k++;
                }
            }
            
        }
        /// <summary>
        /// Sarrus rule for a 3x3 determinant: three products along the diagonals minus three along
        /// the anti-diagonals.
        /// </summary>
        private double detMatrix(double[,] matrix)
        {
            double r_det = 0;
            r_det += matrix[0, 0] * matrix[1, 1] * matrix[2, 2];
            r_det += matrix[1, 0] * matrix[2, 1] * matrix[0, 2];
            r_det += matrix[2, 0] * matrix[0, 1] * matrix[1, 2];

            r_det -= matrix[2, 0] * matrix[1, 1] * matrix[0, 2];
            r_det -= matrix[1, 0] * matrix[0, 1] * matrix[2, 2];
            r_det -= matrix[0, 0] * matrix[2, 1] * matrix[1, 2];
            return r_det;
        }


    }

}
