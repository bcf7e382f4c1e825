using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using MIVIREX.CoreDegree2;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Vector of 1 to 3 Fraction components; a 1-component vector also stands for a plain scalar in
    /// the arithmetic operators.
    /// </summary>
    public struct Vector
    {
        public Fraction[] array;
        public int n;
        public static Vector Vector03D
        {
            get
            {
                return new Vector(new Fraction[]
                {
                    Fraction.num0,
                    Fraction.num0,
                    Fraction.num0
                });
            }
        }
        public static Vector Vector02D
        {
            get
            {
                return new Vector(new Fraction[]
                {
                    Fraction.num0,
                    Fraction.num0
                });
            }
        }
        public static Vector num0
        {
            get
            {
                // A zero scalar of dimension 1, not a zero 2D or 3D vector.
                return (Vector)0d;
            }
        }
        public Vector(int soChieu)
        {
            array = new Fraction[soChieu];
            for (int i = 0; i < soChieu; i++)
                array[i] = Fraction.num0;
            n = soChieu;
        }
        /// <summary>
        /// Components are copied into a new array, so later writes to _array do not change this
        /// vector.
        /// </summary>
        public Vector(Fraction[] _array)
        {
            array = new Fraction[_array.Length];
            n = _array.Length;
            for (int i = 0; i < n; i++)
                array[i] = _array[i];
        }
        public Vector(String st)
        {
            try
            {
                // The first two characters are a prefix and are skipped; components are separated
                // by '$', e.g. a prefix then "1$2$3" gives 3 components.
                st = st.Remove(0, 2);
                string[] temp = st.Split('$');
                if (temp.Length == 0) throw new SyntaxError();
                // More than three components is rejected; any failure in parsing, including a
                // short string, surfaces as SyntaxError.
                if (temp.Length > 3) throw new SyntaxError();
                array = new Fraction[temp.Length];
                for (int i = 0; i < temp.Length; i++)
                {
                    // This flag is set on the element after it is parsed, so it survives.
                    array[i] = Fraction.ConvertToFraction(temp[i].Replace("`", ""));
                    if (temp[i].Contains("`"))
                        array[i].inDegree = 1;
                }
                n = temp.Length;
            }
            catch
            {
                throw new SyntaxError();
            }
        }
        public Vector(Fraction x)
        {
            n = 1;
            array = new Fraction[1];
            array[0] = x;
        }
        public Vector(double x)
        {
            n = 1;
            array = new Fraction[1];
            array[0] = (Fraction)x;
        }
        public static explicit operator Vector(Fraction x)
        {
            return new Vector(x);
        }
        public static implicit operator Vector(double x)
        {
            return new Vector(x);
        }
        public static Vector operator +(Vector left, Vector right)
        {
            if (left.n != right.n)
            {
                // Mixing a scalar with a vector gives MathError; two vectors of different sizes
                // give DimError.
                if (left.n == 1 || right.n == 1) throw new MathError();
                else throw new DimError();
            }
            Vector result = new Vector(left.n);
            for (int i = 0; i < left.n; i++)
                result.array[i] = left.array[i] + right.array[i];
            return result;
        }
        public static Vector operator -(Vector left, Vector right)
        {
            if (left.n != right.n)
            {
                if (left.n == 1 || right.n == 1) throw new MathError();
                else throw new DimError();
            }
            Vector result = new Vector(left.n);
            for (int i = 0; i < left.n; i++)
                result.array[i] = left.array[i] - right.array[i];
            return result;
        }
        public static Vector operator *(Vector left, Vector right)
        {
            // A scalar operand makes this scalar multiplication; only two vectors of the same size
            // give a cross product.
            if (left.n == 1)
            {
                return TryParseToFraction(left) * right;
            }
            else if (right.n == 1)
            {
                return TryParseToFraction(right) * left;
            }
            else
            {
                if (left.n != right.n) throw new DimError();
                // 2D operands are padded with a zero z so the cross product is always 3D, e.g.
                // (1,0)*(0,1) gives (0,0,-1).
                Vector uk = left.TryParseTo3D();
                Vector vk = right.TryParseTo3D();
                Vector result = new Vector(3);
                // Components are written as v×u, the negative of u×v; reordering the terms changes
                // the sign of the result.
                result.array[0] = vk.array[2] * uk.array[1] - vk.array[1] * uk.array[2];
                result.array[1] = vk.array[0] * uk.array[2] - vk.array[2] * uk.array[0];
                result.array[2] = vk.array[1] * uk.array[0] - vk.array[0] * uk.array[1];
                return result;
            }
        }
        public static Vector operator *(Fraction x, Vector a)
        {
            Vector result = new Vector(a.n);
            for (int i = 0; i < a.n; i++)
                result.array[i] = a.array[i] * x;
            return result;
        }
        public static Vector operator *(Vector a, Fraction x)
        {
            Vector result = new Vector(a.n);
            for (int i = 0; i < a.n; i++)
                result.array[i] = a.array[i] * x;
            return result;
        }
        public static Vector operator /(Vector left, Vector right)
        {
            // Division is defined only between two scalars.
            if (left.n != 1) throw new MathError();
            if (right.n != 1) throw new MathError();
            Fraction fleft = TryParseToFraction(left);
            Fraction fright = TryParseToFraction(right);
            return (Vector)(fleft / fright);
        }
        /// <summary>
        /// Dot product; sizes must match, an empty pair would give 0.
        /// </summary>
        public static Fraction tichVoHuong(Vector left, Vector right)
        {
            if (left.n != right.n) throw new DimError();
            Fraction result = new Fraction(0d, 1d);
            for (int i = 0; i < left.n; i++)
            {
                result = result + left.array[i] * right.array[i];
            }
            return result;
        }
        public static bool operator ==(Vector left, Vector right)
        {
            // Vectors of different sizes are never equal.
            if (left.n != right.n) return false;
            for (int i = 0; i < left.n; i++)
            {
                if (left.array[i] != right.array[i]) return false;
            }
            return true;
        }
        public static bool operator !=(Vector left, Vector right)
        {
            if (left.n != right.n) return true;
            for (int i = 0; i < left.n; i++)
            {
                if (left.array[i] != right.array[i]) return true;
            }
            return false;
        }
        #region Other
        public static Fraction TryParseToFraction(Vector v)
        {
            // Non-scalars quietly become zero rather than throwing.
            if (v.n != 1) return Fraction.num0;
            return v.array[0];
        }

        public Vector TryParseTo3D()
        {
            if (this.n != 3)
            {
                Vector result = new Vector(3);
                for (int i = 0; i < this.n; i++)
                    result.array[i] = this.array[i];
                // Zero-fills the slots beyond n; the constructor already zeroes them, so this is a
                // second guarantee.
                for (int i = n; i < 3; i++)
                    result.array[i] = Fraction.num0;
                return result;
            }
            return this;
        }
        #endregion
        public override string ToString()
        {
            string x = "";
            for (int i = 0; i < n; i++)
            {
                // Components are joined without separators.
                x += array[i].ToString();
            }
            return x;
        }
    }
}
