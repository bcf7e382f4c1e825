namespace MIVIREX.BaseCode
{
    /// <summary>
    /// State of the two-unknown linear solver. Row r of memoryMatrix holds a, b, c of a·x + b·y =
    /// c.
    /// </summary>
    public class Unknown2Status
    {
        public double[,] memoryMatrix;
        public bool[,] DisplayPS;
        public double x, y;
        public int isError;
        /// <summary>
        /// arrow indexes the six cells row-major, 0..5. Cell (arrow/3, arrow%3).
        /// </summary>
        public int arrow;
        public int arrowResult;
        public Unknown2Status()
        {
            memoryMatrix = new double[2, 3];
            DisplayPS = new bool[2, 3];

            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                {
                    DisplayPS[i, j] = false;
                    memoryMatrix[i, j] = 0.0;
                }


            this.arrow = 0;
            this.isError = 0;


        }
        public double popMemory()
        {
            int u = this.arrow / 3, v = this.arrow % 3;

            return this.memoryMatrix[u, v];
        }
        public bool popDisplayPS()
        {
            int u = this.arrow / 3, v = this.arrow % 3;

            return this.DisplayPS[u, v];
        }
        public void inputMemory(double input, bool displayPS)
        {
            int u = this.arrow / 3, v = this.arrow % 3;

            this.memoryMatrix[u, v] = input;
            this.DisplayPS[u, v] = displayPS;
        }
        public void moveUp()
        {
            if (this.arrow > 0) this.arrow--;
        }
        public void moveDown()
        {
            // Clamped at 5, the last of the 2×3 cells.
            if (this.arrow < 5) this.arrow++;
        }
        /// <summary>
        /// Cramer's rule. Example: x+y=3, x−y=1 gives det −2, x-numerator −4, y-numerator −2, so x
        /// = 2 and y = 1.
        /// </summary>
        public void solve()
        {
            //Cramer
            double dty, dtx, d;

            dty = memoryMatrix[0, 0] * memoryMatrix[1, 1] - memoryMatrix[0, 1] * memoryMatrix[1, 0];
            dtx = memoryMatrix[0, 2] * memoryMatrix[1, 1] - memoryMatrix[0, 1] * memoryMatrix[1, 2];
            d = memoryMatrix[0, 0] * memoryMatrix[1, 2] - memoryMatrix[0, 2] * memoryMatrix[1, 0];

            // A zero determinant means no unique solution, so MathError is thrown and x and y are
            // left unchanged.
            if (dty == 0)
            {
                throw new MIVIREX.Exceptions.MathError();
            }

            x = dtx / dty;
            y = d / dty;

            this.arrowResult = 0;
            this.isError = 0;

        }
    }

}
