using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIVIREX.Exceptions;

// Toán tử ma trận

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Value type, but copies share the same array rows, so writing to a copy's cells changes the
    /// original.
    /// </summary>
    public struct Matrix
    {
        public Fraction[][] array;
        public int n, m; //m: số dòng, n: số cột;
        //vd: 1 2 3
        //    4 5 6 => m = 2, n = 3

        public static Matrix Matrix03D
        {
            get
            {
                Fraction[][] v = new Fraction[3][]{
                                                        new Fraction[3]{
                                                                Fraction.num0,Fraction.num0,Fraction.num0
                                                        },
                                                        new Fraction[3]{
                                                                Fraction.num0,Fraction.num0,Fraction.num0
                                                        },
                                                        new Fraction[3]{
                                                                Fraction.num0,Fraction.num0,Fraction.num0
                                                        }
                                                        };
                return new Matrix(v);
            }
        }

        /// <summary>
        /// Three rows of two columns, so m = 3 and n = 2.
        /// </summary>
        public static Matrix Matrix02D
        {
            get
            {
                Fraction[][] v = new Fraction[3][]{
                                                        new Fraction[2]{
                                                                Fraction.num0,Fraction.num0
                                                        },
                                                        new Fraction[2]{
                                                                Fraction.num0,Fraction.num0
                                                        },
                                                        new Fraction[2]{
                                                                Fraction.num0,Fraction.num0
                                                        }
                                                        };
                return new Matrix(v);
            }
        }

        public static Matrix num0
        {
            get
            {
                return (Matrix)0.0;
            }
        }

        /// <summary>
        /// Every cell starts as Fraction.num0.
        /// </summary>
        public Matrix(int _m, int _n)
        {
            m = _m; n = _n;
            array = new Fraction[m][];
            for (int i = 0; i < m; i++)
            {
                array[i] = new Fraction[n];
                for (int j = 0; j < n; j++)
                    array[i][j] = Fraction.num0;
            }
        }

        /// <summary>
        /// Copies each element into new rows. Row lengths are taken from row 0, so a shorter later
        /// row throws.
        /// </summary>
        public Matrix(Fraction[][] _array)
        {
            m = _array.Length;
            n = _array[0].Length;
            array = new Fraction[m][];
            for (int i = 0; i < m; i++)
            {
                array[i] = new Fraction[n];
                for (int j = 0; j < n; j++)
                    array[i][j] = _array[i][j];
            }
        }

        // m$n$s$s.....
        public Matrix(string st)
        {
            // Drops the first two characters, then splits on '$'. s[0] is m, s[1] is n, and the
            // cells follow in row order from s[2]. Sizes run from 1 to 3, and any parse error
            // becomes a SyntaxError.
            try
            {
                st = st.Remove(0, 2);
                string[] s = st.Split('$');
                if (s.Length == 0) throw new SyntaxError();
                this.m = Convert.ToInt32(s[0]); this.n = Convert.ToInt32(s[1]);
                if (m < 1 || m > 3) throw new SyntaxError();
                if (n < 1 || n > 3) throw new SyntaxError();
                this.array = new Fraction[m][];
                for (int i = 0; i < m; i++) this.array[i] = new Fraction[n];
                int idx = 2;
                for (int i = 0; i < m; i++)
                    for (int j = 0; j < n; j++)
                    {
                        idx = i * n + j + 2;
                        // This inDegree setting is overwritten by the assignment on the next line.
                        if(s[idx].Contains("`")) this.array[i][j].inDegree = 1;
                        array[i][j] = Fraction.ConvertToFraction(s[idx]);
                    }
                   
            }
            catch
            {
                throw new SyntaxError();
            }
        }


        public Matrix(Fraction x)
        {
            m = 1; n = 1;
            array = new Fraction[1][]
            {
                    new Fraction[1]
                    {
                        x
                    }
            };
        }

        public Matrix(double x)
        {
            m = 1; n = 1;
            array = new Fraction[1][]
            {
                    new Fraction[1]
                    {
                        (Fraction)(double)x
                    }
            };

        }

        //chuyen doi kieu
        public static implicit operator Matrix(Fraction x)
        {
            return new Matrix(x);
        }

        public static implicit operator Matrix(double x)
        {
            return new Matrix((Fraction)(double)x);
        }

        public static Matrix operator +(Matrix left, Matrix right)
        {
            // Dimension 11 means 1x1, a scalar. Adding a scalar to a non-scalar is a math error,
            // while any other size mismatch is a dimension error.
            if (left.Dimension != right.Dimension)
            {
                if (left.Dimension == 11 || right.Dimension == 11)
                    throw new MathError();
                throw new DimError();
            }
            Matrix res = new Matrix(left.m, left.n);
            for (int i = 0; i < left.m; i++)
            {
                for (int j = 0; j < left.n; j++)
                    res.array[i][j] = left.array[i][j] + right.array[i][j];
            }
            return res;
        }

        public static Matrix operator -(Matrix left, Matrix right)
        {
            if (left.Dimension != right.Dimension)
            {
                if (left.Dimension == 11 || right.Dimension == 11)
                    throw new MathError();
                throw new DimError();
            }
            Matrix res = new Matrix(left.m, left.n);
            for (int i = 0; i < left.m; i++)
                for (int j = 0; j < left.n; j++)
                    res.array[i][j] = left.array[i][j] - right.array[i][j];
            return res;
        }

        /// <summary>
        /// A 1x1 operand on either side is treated as a scalar and scales the other matrix.
        /// </summary>
        public static Matrix operator *(Matrix left, Matrix right)
        {
            if (left.Dimension == 11)
            {
                return TryParseToFraction(left) * right;
            }
            else if (right.Dimension == 11)
            {
                return TryParseToFraction(right) * left;
            }
            else
            {
                if (left.n != right.m) throw new DimError();
                Matrix res = new Matrix(left.m, right.n);
                for (int i = 0; i < res.m; i++)
                {
                    for (int j = 0; j < res.n; j++)
                    {
                        Fraction sum = Fraction.num0;
                        for (int k = 0; k < left.n; k++)
                        {
                            sum += left.array[i][k] * right.array[k][j];
                        }
                        res.array[i][j] = sum;
                    }
                }
                return res;
            }
        }

        public static Matrix operator *(Fraction x, Matrix a)
        {
            Matrix res = new Matrix(a.m, a.n);
            for (int i = 0; i < a.m; i++)
            {
                for (int j = 0; j < a.n; j++)
                {
                    res.array[i][j] = a.array[i][j] * x;
                }
            }
            return res;
        }

        public static Matrix operator *(Matrix a, Fraction x)
        {
            Matrix res = new Matrix(a.m, a.n);
            for (int i = 0; i < a.m; i++)
            {
                for (int j = 0; j < a.n; j++)
                {
                    res.array[i][j] = a.array[i][j] * x;
                }
            }
            return res;
        }

        /// <summary>
        /// Inverse = adjugate / determinant. The error on a zero determinant is whatever Fraction
        /// division does.
        /// </summary>
        public Matrix nghichDao()
        {
            if (m != n) throw new DimError();
            Fraction num = (Fraction)1.0;
            num /= this.DinhThuc();
            Matrix mat = (m == 1) ? new Matrix((Fraction)1.0) : this.MaTranPhuHop();
            mat = num * mat;
            return mat;
        }

        /// <summary>
        /// Only scalar-by-scalar division is supported; any real matrix gives a math error.
        /// </summary>
        public static Matrix operator /(Matrix left, Matrix right)
        {
            if (left.Dimension != 11) throw new MathError();
            if (right.Dimension != 11) throw new MathError();
            Fraction c1 = TryParseToFraction(left);
            Fraction c2 = TryParseToFraction(right);
            return (Matrix)(c1 / c2);
        }

        /// <summary>
        /// Compares only over left's size and does not check that the sizes match, so a larger
        /// right can compare equal.
        /// </summary>
        public static bool operator ==(Matrix left, Matrix right)
        {
            for (int i = 0; i < left.m; i++)
                for (int j = 0; j < left.n; j++)
                    if (left.array[i][j] != right.array[i][j]) return false;
            return true;
        }

        public static bool operator !=(Matrix left, Matrix right)
        {
            return !(left == right);
        }
        //------------ 1 số thao tác ma trận
        public Matrix MaTranChuyen()
        {
            Matrix temp = new Matrix(this.n, this.m);
            for (int i = 0; i < this.m; ++i)
                for (int j = 0; j < this.n; ++j)
                    temp.array[j][i] = this.array[i][j];
            return temp;
        }

        /// <summary>
        /// Cofactor matrix transposed, i.e. the adjugate. A 1x1 matrix gives 0x0 minors.
        /// </summary>
        public Matrix MaTranPhuHop()
        {
            Matrix res = new Matrix(this.m, this.n);
            for (int i = 0; i < this.m; i++)
                for (int j = 0; j < this.n; j++)
                    res.array[i][j] = this.DinhThucBu(i, j);
            return res.MaTranChuyen();
        }

        /// <summary>
        /// Sizes above 3 give zero, but the parser never builds them.
        /// </summary>
        public Fraction DinhThuc()
        {
            if (m != n) throw new DimError();
            if (m == 1) {
                return array[0][0];
            }
            else if (m == 2) {
                return array[0][0] * array[1][1] - array[0][1] * array[1][0];
            }

            else if (m == 3)
            {
                // Sarrus' rule: three forward diagonal products minus three backward ones.
                Fraction temp = array[0][0] * array[1][1] * array[2][2];
                temp += array[1][0] * array[2][1] * array[0][2];
                temp += array[0][1] * array[1][2] * array[2][0];

                temp -= array[2][0] * array[1][1] * array[0][2];
                temp -= array[1][0] * array[0][1] * array[2][2];
                temp -= array[2][1] * array[1][2] * array[0][0];

                return temp;
            }
            else return Fraction.num0;
        }

        public Fraction DinhThucBu(int hang, int cot)
        {
            Matrix x = this.MaTranBu(hang, cot);
            // Sign (-1)^(row+col) of the cofactor.
            if ((hang + cot) % 2 == 0) return x.DinhThuc();
            else return (Fraction.num0 - x.DinhThuc());
        }

        public Matrix MaTranBu(int hang, int cot)
        {
            Matrix x = new Matrix(this.m - 1, this.n - 1);
            int k = 0;
            for (int i = 0; i < this.m; i++)
            {
                if (i != hang)
                {
                    int l = 0;
                    for (int j = 0; j < this.n; j++)
                    {
                        if (j != cot)
                        {
                            x.array[k][l] = this.array[i][j];
                            l++;
                        }

                    }
                    k++;
                }
            }
            return x;
        }

        /// <summary>
        /// Not 1x1 gives zero instead of an error.
        /// </summary>
        public static Fraction TryParseToFraction(Matrix v)
        {
            if (v.n != 1 || v.m != 1) return Fraction.num0;
            return v.array[0][0];
        }

        /// <summary>
        /// Format "$m$n" followed by each cell's ToString, in row order.
        /// </summary>
        public override string ToString()
        {
            string res = "$" + m.ToString() + "$" + n.ToString();
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    res += array[i][j].ToString();
                }
            }
            return res;
        }

        /// <summary>
        /// Encodes the size as m*10+n, e.g. 2x3 is 23. This is unique only because sizes stay at 3
        /// or less.
        /// </summary>
        public int Dimension
        {
            get
            {
                return m * 10 + n;
            }
        }

    }
}
