using System;

namespace MIVIREX.CoreDegree2
{
    /// <summary>
    /// Lớp dùng cho số phức.
    /// </summary>
    public struct CmplxNumber
    {
        #region Field
        private Fraction mReal;
        private Fraction mImage;
        public int inDegree;
        public int inDaiSo;
        #endregion

        #region Properties
        /// <summary>
        /// True only for a purely real value whose real part can itself be shown in degree form.
        /// </summary>
        public bool CanDrawDegree
        {
            get
            {
                if (Image != Fraction.num0 || Real.CanDrawDegree == false) return false;
                return true;
            }
        }
        public static CmplxNumber num0
        {
            get
            {
                return (CmplxNumber)0d;
            }
        }
        public Fraction Real
        {
            get
            {
                return mReal;
            }
            set
            {
                mReal = value;
            }
        }
        public Fraction Image
        {
            get
            {
                return mImage;
            }
            set
            {
                mImage = value;
            }
        }
        public Fraction Edge
        {
            get
            {
                // Modulus, e.g. 3+4i gives 5.
                return MathFraction.Sqrt((mReal * mReal) + (mImage * mImage));
            }
        }
        public Fraction Angle
        {
            get
            {
                // A zero real part gives a quarter turn by the sign of the imaginary part, e.g. 2i
                // gives 90, and 0 gives 0.
                if (mReal == Fraction.num0) return MathFraction.RadianToOther((Fraction)(Math.Sign(mImage.Value) * Math.PI / 2));
                Fraction result = MathFraction.Atan(mImage / mReal);
                // Atan covers only half the plane, so a half turn in the angle unit is added or
                // removed for negative real parts, e.g. -1+1i gives -45+180 = 135 in degrees.
                if (mReal < Fraction.num0)
                {
                    if (result <= Fraction.num0) return result + MathFraction.RadianToOther((Fraction)Math.PI);
                    else return result - MathFraction.RadianToOther((Fraction)Math.PI);
                }
                else return result;
            }
        }
        public CmplxNumber Conjunction
        {
            get
            {
                return new CmplxNumber { Real = Real, Image = -Image };
            }
        }
        #endregion

        #region Constructors
        public CmplxNumber(string st)
        {
            try
            {
                // Skips a two-character prefix; the text must hold exactly real and imaginary
                // parts split by '$'.
                st = st.Remove(0, 2);
                string[] temp = st.Split('$');
                if (temp.Length != 2) throw new Exceptions.SyntaxError();
                mReal = Fraction.ConvertToFraction(temp[0]);
                mImage = Fraction.ConvertToFraction(temp[1]);
                inDaiSo = -1;
                inDegree = -1;
            }
            catch
            {
                throw new Exceptions.SyntaxError();
            }

        }
        public CmplxNumber(Fraction x)
        {
            mReal = x;
            mImage = (Fraction)0d;
            inDaiSo = -1;
            inDegree = -1;
        }
        public CmplxNumber(double x)
        {
            mReal = (Fraction)x;
            mImage = (Fraction)0d;
            inDaiSo = -1;
            inDegree = -1;
        }
        /// <summary>
        /// Polar form; the angle unit is whatever Cos and Sin expect.
        /// </summary>
        public CmplxNumber(Fraction edge, Fraction angle)
        {
            mReal = edge * MathFraction.Cos(angle);
            mImage = edge * MathFraction.Sin(angle);
            inDaiSo = -1;
            inDegree = -1;
        }
        #endregion

        #region Operators
        public static explicit operator CmplxNumber(Fraction x)
        {
            return new CmplxNumber(x);
        }
        public static implicit operator CmplxNumber(double x)
        {
            return new CmplxNumber(x);
        }

        public static CmplxNumber operator +(CmplxNumber left, CmplxNumber right)
        {
            // Object initialisers leave inDegree and inDaiSo at 0, not the -1 the constructors
            // set.
            return new CmplxNumber
            {
                mImage = left.mImage + right.mImage,
                mReal = left.mReal + right.mReal
            };
        }
        public static CmplxNumber operator -(CmplxNumber left, CmplxNumber right)
        {
            return new CmplxNumber
            {
                mImage = left.mImage - right.mImage,
                mReal = left.mReal - right.mReal
            };
        }
        public static CmplxNumber operator *(CmplxNumber left, CmplxNumber right)
        {
            return new CmplxNumber
            {
                mReal = left.mReal * right.mReal - left.mImage * right.mImage,
                mImage = left.mReal * right.mImage + left.mImage * right.mReal
            };
        }
        public static CmplxNumber operator /(CmplxNumber left, CmplxNumber right)
        {
            // Dividing by exactly zero raises MathError before mau could be 0.
            if (right == num0)
            {
                throw new MIVIREX.Exceptions.MathError();
            }

            CmplxNumber result = new CmplxNumber();
            // Multiplying by the conjugate: (a+bi)/(c+di) = ((ac+bd) + (cb-ad)i)/(c²+d²), e.g.
            // (1+2i)/(1+i) gives 1.5+0.5i.
            Fraction mau = right.mReal * right.mReal + right.mImage * right.mImage;
            result.mReal = (left.mReal * right.mReal + left.mImage * right.mImage) / mau;
            result.mImage = (right.mReal * left.mImage - left.mReal * right.mImage) / mau;
            return result;
        }

        public static bool operator ==(CmplxNumber left, CmplxNumber right)
        {
            // Equality compares only the value parts and ignores inDegree and inDaiSo.
            if (left.mReal == right.mReal
                && left.mImage == right.mImage)
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(CmplxNumber left, CmplxNumber right)
        {
            if (left.mReal == right.mReal
                && left.mImage == right.mImage)
            {
                return false;
            }
            return true;
        }
        #endregion

        public override string ToString()
        {
            return mReal.ToString() + mImage.ToString();
        }
    }
}
