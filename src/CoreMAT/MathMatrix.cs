/*
 * Lifts scalar functions to the Matrix type. Most methods check the Dimension of each operand and
 * take only the element array[0][0]. They call the matching MathFraction routine and return its
 * Fraction result, which becomes a Matrix through a conversion defined on those types. The angle
 * converters demand an exact 1×1 shape. AbsMat works cell by cell, and Square and Cube use the
 * Matrix product operator, so they act on whole matrices.
 */
using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT
{
    public class MathMatrix
    {
        #region Toan tu
        /// <summary>
        /// Requires exactly one row and one column; any other shape raises MathError before the
        /// element is read. FromRadian and FromGrad follow the same rule.
        /// </summary>
        public static Matrix FromDegree(Matrix x)
        {
            if (x.m != 1) throw new MathError();
            if (x.n != 1) throw new MathError();
            return MathFraction.FromDegree(x.array[0][0]);
        }
        public static Matrix FromRadian(Matrix x)
        {
            if (x.m != 1) throw new MathError();
            if (x.n != 1) throw new MathError();
            return MathFraction.FromRadian(x.array[0][0]);
        }
        public static Matrix FromGrad(Matrix x)
        {
            if (x.m != 1) throw new MathError();
            if (x.n != 1) throw new MathError();
            return MathFraction.FromGrad(x.array[0][0]);
        }
        /// <summary>
        /// Builds a new matrix of the same m×n and fills each cell with the absolute value of the
        /// matching cell of x. The ref local writes straight into ret.array.
        /// </summary>
        public static Matrix AbsMat(Matrix x)
        {
            Matrix ret = new Matrix(x.m, x.n);
            for (int i = 0; i < x.m; i++)
            {
                for (int j = 0; j < x.n; j++)
                {
                    ref Fraction temp = ref ret.array[i][j];
                    temp = MathFraction.Abs(x.array[i][j]);
                }
            }
            return ret;
        }
        #endregion
        #region ham
        public static Matrix Sqrt(Matrix x)
        {
            // A Dimension above 11 raises MathError. Past that check only array[0][0] is used and
            // any other elements are ignored; the single-argument functions below follow this
            // pattern.
            if (x.Dimension > 11) throw new MathError();
            Matrix ret = new Matrix(MathFraction.Sqrt(x.array[0][0]));
            return ret;
        }
        public static Matrix CubeRoot(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            Matrix ret = new Matrix(MathFraction.CubeRoot(x.array[0][0]));
            return ret;
        }
        /// <summary>
        /// No Dimension check here: the result is the matrix product x·x, so whether it succeeds
        /// rests on the Matrix multiplication operator.
        /// </summary>
        public static Matrix Square(Matrix x)
        {
            return x * x;
        }
        public static Matrix Cube(Matrix x)
        {
            // Evaluated left to right as (x·x)·x.
            return x * x * x;
        }
        public static Matrix RootN(Matrix x, Matrix n)
        {
            // The root index is taken from the first element of n; both operands must pass the
            // Dimension check.
            if (x.Dimension > 11) throw new MathError();
            if (n.Dimension > 11) throw new MathError();
            Matrix ret = new Matrix(MathFraction.RootN(x.array[0][0], n.array[0][0]));
            return ret;
        }
        public static Matrix Pow(Matrix x, Matrix y)
        {
            // Raises the first element of x to the power of the first element of y.
            if (x.Dimension > 11) throw new MathError();
            if (y.Dimension > 11) throw new MathError();
            return MathFraction.Pow(x.array[0][0], y.array[0][0]);
        }
        public static Matrix Log(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Log(x.array[0][0]);
        }
        public static Matrix Ln(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Ln(x.array[0][0]);
        }
        public static Matrix EPowX(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.EPowX(x.array[0][0]);
        }
        public static Matrix TenPowX(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.TenPowX(x.array[0][0]);
        }
        public static Matrix Sin(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Sin(x.array[0][0]);
        }
        public static Matrix Cos(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Cos(x.array[0][0]);
        }
        public static Matrix Tan(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Tan(x.array[0][0]);
        }
        public static Matrix Asin(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Asin(x.array[0][0]);
        }
        public static Matrix Acos(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Acos(x.array[0][0]);
        }
        public static Matrix Atan(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.Atan(x.array[0][0]);
        }
        public static Matrix Degree(Matrix x1)
        {
            if (x1.Dimension > 11) throw new MathError();
            // Only the Dimension check is made; x1 itself is returned, not a new matrix.
            return x1;
        }
        public static Matrix Degree(Matrix x1, Matrix x2)
        {
            if (x1.Dimension > 11) throw new MathError();
            if (x2.Dimension > 11) throw new MathError();
            // Degrees and minutes: the minutes element is divided by 60 and x1 is added with the
            // Matrix + operator. For example, 30 and 15 give 30.25.
            Matrix ret = new Matrix(x2.array[0][0] / 60.0);
            ret += x1;
            return ret;
        }
        public static Matrix Degree(Matrix x1, Matrix x2, Matrix x3)
        {
            if (x1.Dimension > 11) throw new MathError();
            if (x2.Dimension > 11) throw new MathError();
            if (x3.Dimension > 11) throw new MathError();
            Matrix ret0, ret1;
            // Degrees, minutes and seconds: x1 + x2/60 + x3/3600. For example, 1, 30 and 36 give 1
            // + 0.5 + 0.01 = 1.51.
            ret0 = new Matrix(x2.array[0][0] / 60.0);
            ret1 = new Matrix(x3.array[0][0] / 3600.0);
            ret0 = ret0 + ret1 + x1;
            return ret0;
        }
        public static Matrix GiaiThua(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            return MathFraction.GiaiThua(x.array[0][0]);
        }
        public static Matrix PhanSo(Matrix d, Matrix c)
        {
            if (d.Dimension > 11) throw new MathError();
            if (c.Dimension > 11) throw new MathError();
            // Builds the fraction d/c from the Value of each first element, so 3 and 4 give 3/4.
            Fraction fm = new Fraction(d.array[0][0].Value, c.array[0][0].Value);
            return fm;
        }
        public static Matrix PhanSo(Matrix a, Matrix b, Matrix c)
        {
            if (a.Dimension > 11) throw new MathError();
            if (b.Dimension > 11) throw new MathError();
            if (c.Dimension > 11) throw new MathError();
            // Mixed number a + b/c: 2, 1 and 4 give 2 1/4 = 2.25.
            Fraction fm = new Fraction(b.array[0][0].Value, c.array[0][0].Value);
            fm += a.array[0][0];
            return fm;
        }
        public static Matrix ChinhHop(Matrix n, Matrix r)
        {
            // Both n and r must pass the Dimension check before their first elements go to
            // MathFraction.ChinhHop. ToHop below does the same with MathFraction.ToHop.
            if (n.Dimension > 11) throw new MathError();
            if (r.Dimension > 11) throw new MathError();
            Fraction ret = MathFraction.ChinhHop(n.array[0][0], r.array[0][0]);
            return ret;
        }
        public static Matrix ToHop(Matrix n, Matrix r)
        {
            if (n.Dimension > 11) throw new MathError();
            if (r.Dimension > 11) throw new MathError();
            Fraction ret = MathFraction.ToHop(n.array[0][0], r.array[0][0]);
            return ret;
        }
        public static Matrix NghichDao(Matrix x)
        {
            if (x.Dimension > 11) throw new MathError();
            // Reciprocal of the first element, computed as 1.0 / x; a zero element is left to the
            // Fraction division operator.
            Fraction ret = (Fraction)1.0 / x.array[0][0];
            return ret;
        }
        #endregion
    }
}
