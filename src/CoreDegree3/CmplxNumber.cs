using System;
using System.Collections.Generic;

namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// A complex number a+bi. inDaiSo and inDegree are set to −1 by every constructor except the
    /// default one, which leaves them at 0.
    /// </summary>
    public struct CmplxNumber
    {
        /// <summary>
        /// số thực
        /// </summary>
        private Fraction mReal;
        /// <summary>
        /// số thực
        /// </summary>
        public Fraction Real
        {
            get { return mReal; }
            set { mReal = value; }
        }
        /// <summary>
        /// phần ảo
        /// </summary>
        private Fraction mImage;
        /// <summary>
        /// phần ảo
        /// </summary>
        public Fraction Image
        {
            get { return mImage; }
            set { mImage = value; }
        }
        /// <summary>
        /// Kiểm tra số này có chuyển sang đơn vị chuẩn được không
        /// </summary>
        public bool CanDrawDegree
        {
            get
            {
                if (Image != Fraction.num0)
                    return false;
                return Real.CanDrawDegree;
            }
        }
        /// <summary>
        /// độ dài
        /// </summary>
        public Fraction Edge
        {
            // Modulus: √(a²+b²). Example: 3+4i gives 5.
            get { return MathFraction.Sqrt(mReal * mReal + mImage * mImage); }
        }
        /// <summary>
        /// Góc
        /// </summary>
        public Fraction Angle
        {
            // The argument in the current angle mode. Atan alone only covers (−90°, 90°), so a
            // negative real part moves it by a half turn in the angle unit. Example: −1+i gives
            // −45 + 180 = 135°. A zero real part returns a quarter turn by the sign of the
            // imaginary part, or 0.
            get
            {
                if (mReal == Fraction.num0)
                    return MathFraction.RadianToOther(Math.Sign(mImage.Value) * Math.PI / 2);
                Fraction angle = MathFraction.Atan(mImage / mReal);
                if (mReal < Fraction.num0)
                {
                    if (angle <= Fraction.num0)
                        return angle + MathFraction.RadianToOther(Math.PI);
                    else
                        return angle - MathFraction.RadianToOther(Math.PI);
                }
                return angle;
            }
        }
        /// <summary>
        /// 0
        /// </summary>
        public static CmplxNumber num0
        {
            get { return (CmplxNumber)0; }
        }
        /// <summary>
        /// số phức chiếu
        /// </summary>
        public CmplxNumber Conjunction
        {
            get { return new CmplxNumber() { Real = Real, Image = -Image }; }
        }
        /// <summary>
        /// Khởi tạo số phức từ 1 chuỗi với định dạng #<real>$<Image>
        /// </summary>
        public CmplxNumber(string st)
        {
            // Drops the first two characters, a prefix and '#', then splits on '$'. Exactly two
            // parts are required, and any parse failure becomes a SyntaxError.
            try
            {
                st = st.Remove(0, 2);
                string[] tmp = st.Split('$');
                if (tmp.Length != 2)
                    throw new MIVIREX.Exceptions.SyntaxError();
                mReal = Fraction.ConvertToFraction(tmp[0]);
                mImage = Fraction.ConvertToFraction(tmp[1]);
                inDaiSo = -1;
                inDegree = -1;
            }
            catch
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }
        }
        /// <summary>
        /// khởi tạo từ 1 số thực
        /// </summary>
        public CmplxNumber(Fraction x)
        {
            mReal = x;
            mImage = (Fraction)0;

            inDaiSo = -1;
            inDegree = -1;
        }
        /// <summary>
        /// khởi tạo từ 1 số thực
        /// </summary>
        public CmplxNumber(double x)
        {
            mReal = (Fraction)x;
            mImage = (Fraction)0;

            inDaiSo = -1;
            inDegree = -1;
        }
        /// <summary>
        /// Khởi tạo số phức
        /// </summary>
        /// <param name="edge">độ dài</param>
        /// <param name="angle">Góc</param>
        public CmplxNumber(Fraction edge, Fraction angle)
        {
            // Polar form: angle is read in the current mode through Cos and Sin.
            mReal = edge * MathFraction.Cos(angle);
            mImage = edge * MathFraction.Sin(angle);

            inDaiSo = -1;
            inDegree = -1;
        }
        /// <summary>
        /// Chuyển từ số thực
        /// </summary>
        public static implicit operator CmplxNumber(Fraction x)
        {
            return new CmplxNumber(x);
        }
        /// <summary>
        /// Chuyển từ số thực
        /// </summary>
        public static explicit operator CmplxNumber(double x)
        {
            return new CmplxNumber(x);
        }
        #region operator
        /// <summary>
        /// Cộng 2 số phức
        /// </summary>
        public static CmplxNumber operator +(CmplxNumber left, CmplxNumber right)
        {
            return new CmplxNumber()
            {
                mImage = left.mImage + right.mImage,
                mReal = left.mReal + right.mReal
            };
        }
        /// <summary>
        /// Trừ bỏ số phức
        /// </summary>
        public static CmplxNumber operator -(CmplxNumber left, CmplxNumber right)
        {
            return new CmplxNumber()
            {
                mImage = left.mImage - right.mImage,
                mReal = left.mReal - right.mReal
            };
        }
        /// <summary>
        /// Nhân số phức
        /// </summary>
        public static CmplxNumber operator *(CmplxNumber left, CmplxNumber right)
        {
            return new CmplxNumber()
            {
                mReal = left.mReal * right.mReal - left.mImage * right.mImage,
                mImage = left.mReal * right.mImage + left.mImage * right.mReal
            };
        }
        /// <summary>
        /// chia 2 số phức
        /// </summary>
        public static CmplxNumber operator /(CmplxNumber left, CmplxNumber right)
        {
            // Multiplies by the conjugate: (a+bi)/(c+di) = ((ac+bd) + (cb−ad)i)/(c²+d²). Division
            // by 0 throws MathError.
            if (right == CmplxNumber.num0)
            {
                throw new MIVIREX.Exceptions.MathError();
            }
            CmplxNumber res;
            res = new CmplxNumber();
            Fraction denominator = right.mReal * right.mReal + right.mImage * right.mImage;
            res.mReal = (left.mReal * right.mReal + left.mImage * right.mImage) / denominator;
            res.mImage = (right.mReal * left.mImage - left.mReal * right.mImage) / denominator;
            return res;
        }
        /// <summary>
        /// ==
        /// </summary>
        public static bool operator ==(CmplxNumber left, CmplxNumber right)
        {
            if (left.mReal == right.mReal && left.mImage == right.mImage)
            {
                return true;
            }
            return false;
        }
        public static bool operator !=(CmplxNumber left, CmplxNumber right)
        {
            if (left.mReal == right.mReal && left.mImage == right.mImage)
            {
                return false;
            }
            return true;
        }
        #endregion operator
        /// <summary>
        /// Chuyển sang dạng #<real>$<Image>
        /// </summary>
        public override string ToString()
        {
            // Joins the two parts with nothing between them, so the output depends on how
            // Fraction.ToString formats each part.
            return mReal.ToString() + mImage.ToString();
        }

        #region nKhởi tạo 1 số phức chứa giá trị đa thức
        /// <summary>
        /// bậc của a trong a+bi
        /// <code> 0 - Hằng số</code>
        /// <code> 1 - a.x^(bậc 1)</code>
        /// <code> 2 - a.x^(bậc 2)</code>
        /// <code> 3 - a.x^(bậc 3)</code>
        /// </summary>
        public int inDaiSo;
        /// <summary>
        /// bậc của bi trong a+bi
        /// </summary>
        public int inDegree;
        #endregion nKhởi tạo 1 số phức chứa giá trị đa thức
    }
}
