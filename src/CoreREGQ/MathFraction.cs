using System;
using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREGQ
{
    class MathFraction
    {
        /// <summary>
        /// Đổi dạng sang Radian
        /// </summary>
        /// <param name="x">số input</param>
        /// <returns>Radian</returns>
        public static Fraction ToRadian(Fraction x)
        {
            // Configure.Mode 1 is degrees, 2 radians and 3 grads. Any other mode leaves the result
            // at zero.
            double result = 0;
            switch (Configure.Mode)
            {
                case 1: //deg
                    result = x.Value * (Math.PI / 180);
                    break;
                case 2://rad
                    result = x.Value;
                    break;
                case 3: //grad
                    result = x.Value * (Math.PI / 200);
                    break;
            }
            return (Fraction)result;
        }
       
        /// <summary>
        /// Radian sang dang khaac (deg, rad, grad)
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>dang khac</returns>
        public static Fraction RadianToOther(Fraction x)
        {
            double result = 0;
            switch (Configure.Mode)
            {
                case 1: //deg
                    result = x.Value * (180 / Math.PI);
                    break;
                case 2://rad
                    result = x.Value;
                    break;
                case 3: //grad
                    result = x.Value * (200 / Math.PI);
                    break;
            }
            return (Fraction)result;
        }

        /// <summary>
        /// Trả về giá trị tuyệt đối
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>giá trị tuyệt đối</returns>
        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0) x = -x;
            return x;
        }

        /// <summary>
        /// Tính căn bậc 2
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>căn bậc 2</returns>
        public static Fraction Sqrt(Fraction x)
        {
            if (x < Fraction.num0)
                throw new MathError();
            // Takes the square root of numerator and denominator separately. Example: 9/4 becomes
            // 3/2.
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }
        /// <summary>
        /// Tính căn bậc 3
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>căn bậc 3</returns>
        public static Fraction CubeRoot(Fraction x)
        {
            if (x < Fraction.num0) return -Pow(-x, new Fraction(1.0, 3.0));
            return Pow(x, new Fraction(1.0, 3.0));
        }

        /// <summary>
        /// Tính x bình
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>x bình</returns>
        public static Fraction Square(Fraction x)
        {
            return x * x;
        }
        /// <summary>
        /// Tính x^3
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>tính x^3</returns>
        public static Fraction Cube(Fraction x)
        {
            return x * x * x;
        }
        /// <summary>
        /// Tính n căn bậc
        /// </summary>
        /// <param name="x">input</param>
        /// <param name="n">hệ số n</param>
        /// <returns>Trả về n căn bậc</returns>
        public static Fraction RootN(Fraction x, Fraction n)
        {
            // The nth root is taken as x raised to 1/n. Example: the cube root of 8 is 8^(1/3) =
            // 2.
            return (Fraction) Pow(x, new Fraction(1.0, n.Value)).Value;
        }
        /// <summary>
        /// Tính a bậc x
        /// </summary>
        /// <param name="a">cơ số</param>
        /// <param name="x">lũy thừa</param>
        /// <returns>a bậc x</returns>
        public static Fraction Pow(Fraction a, Fraction x)
        {
            // Raises numerator and denominator separately, so a/b to the x becomes a^x / b^x.
            return new Fraction(Math.Pow(a.TuSo,x.Value),Math.Pow(a.MauSo,x.Value));
        }

        /// <summary>
        /// Tính log cơ số 10
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>log cơ số 10</returns>
        public static Fraction Log(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MathError();
            return (Fraction)Math.Log10(x.Value);
        }
        /// <summary>
        /// Tính log cơ số e
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>Tính log cơ số e</returns>
        public static Fraction Ln(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MathError();
            return (Fraction)Math.Log(x.Value);
        }

        /// <summary>
        /// Tính lũy thừa cơ số e
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>tính lũy thừa cơ số e</returns>
        public static Fraction EPowX(Fraction x)
        {
            return (Fraction)Math.Pow(Math.E,x.Value);
        }

        /// <summary>
        /// Tính lũy thừa cơ số 10
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>Tính lũy thừa cơ số 10</returns>
        public static Fraction TenPowX(Fraction x)
        {
            return (Fraction)Math.Pow(10, x.Value);
        }

        /// <summary>
        /// Tính sin x
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>sin x</returns>
        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            // Whole multiples of π are forced to exactly zero, so sin 180° returns 0 and not the
            // round-off value Math.Sin would give. The test uses the fractional part of |t| only,
            // within 1e-13.
            double t = x.Value / Math.PI;
            double tInt = Math.Floor(Math.Abs(t));
            double epsilon = 0.0000000000001;
            if (Math.Abs(t) - tInt < epsilon) return Fraction.num0;
            return (Fraction)Math.Sin(x.Value);
        }
        /// <summary>
        /// Tính cos x
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>cos x</returns>
        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            // The shift by one half puts cosine's zeros at whole values of t. Example: 90° gives t
            // = 0, which returns 0.
            double t = x.Value / Math.PI - 0.5;
            double tInt = Math.Floor(Math.Abs(t));
            double epsilon = 0.0000000000001;
            if (Math.Abs(t) - tInt < epsilon) return Fraction.num0;
            return (Fraction)Math.Cos(x.Value);
        }
        /// <summary>
        /// tinh tan
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>tan</returns>
        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);
            // Same zero snap as sine: tan 180° returns exactly 0.
            double t = x.Value / Math.PI;
            double tInt = Math.Floor(Math.Abs(t));
            double epsilon = 0.0000000000001;
            if (Math.Abs(t) - tInt < epsilon) return Fraction.num0;
            return (Fraction)Math.Tan(x.Value);
        }
        /// <summary>
        /// Tính asin x
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>asin x</returns>
        public static Fraction Asin(Fraction x)
        {
            return RadianToOther((Fraction)Math.Asin(x.Value));
        }
        /// <summary>
        /// Tính acos x
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>acos x</returns>
        public static Fraction Acos(Fraction x)
        {
            return RadianToOther((Fraction)Math.Acos(x.Value));
        }
        /// <summary>
        /// Tính atan x
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>atan x</returns>
        public static Fraction Atan(Fraction x)
        {
            return RadianToOther((Fraction)Math.Atan(x.Value));
        }
        /// <summary>
        /// Tính hàm đổi giờ {value} [°]
        /// </summary>
        /// <param name="x1">input 1</param>
        /// <returns>Tính hàm đổi giờ</returns>
        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }
        /// <summary>
        /// Tính hàm đổi giờ {value} [°] {value}[']
        /// </summary>
        /// <param name="x1">input 1</param>
        /// <param name="x2">input 2</param>
        /// <returns>Tính hàm đổi giờ</returns>
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            // Minutes are divided by 60. Example: 2° 30′ becomes 2 + 30/60 = 2.5.
            Fraction result = new Fraction(x2.Value, 60);
            result += x1;
            return result;
        }
        /// <summary>
        /// Tính hàm đổi giờ {Value} [^]  {value}[']  {value}["]
        /// </summary>
        /// <param name="x1">input 1</param>
        /// <param name="x2">input 2</param>
        /// <param name="x3">input 3</param>
        /// <returns>Tính hàm đổi giờ</returns>
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            // Seconds are divided by 3600. Example: 0° 0′ 36″ becomes 0.01.
            Fraction result = new Fraction(x2.Value, 60);
            Fraction result2 = new Fraction(x3.Value, 3600);
            result = result + result2 + x1;
            return result;
        }
        /// <summary>
        /// Tính hàm giai thừa
        /// </summary>
        /// <param name="x">input</param>
        /// <returns>Hàm giai thừa</returns>
        public static Fraction GiaiThua(Fraction x)
        {
            // Only integers are accepted. The product is built in a double, and an input below one
            // leaves it at 1.
            if (!x.IsInteger)
                throw new MathError();
            double result = 1;
            for (int i = Convert.ToInt32(x.Value), j = 1; j <= i; j++)
                result *= j;
            return (Fraction)result;
        }
        /// <summary>
        /// Tính chỉnh hợp
        /// </summary>
        /// <param name="n">n</param>
        /// <param name="r">r</param>
        /// <returns>Chỉnh hợp</returns>
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            // Permutations nPr are computed as the product of n - r + 1 up to n. Example: 5P2 = 4
            // × 5 = 20. r = 0 gives 1.
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            if (r == Fraction.num0) return (Fraction) 1;
            Fraction result = (Fraction)1;
            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i++)
                result *= (Fraction)i;
            return result;
        }
        /// <summary>
        /// Tính tổ hợp
        /// </summary>
        /// <param name="n">n</param>
        /// <param name="r">r</param>
        /// <returns>tổ hợp</returns>
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            // Combinations nCr are computed as nPr / r!. Example: 5C2 = 20 / 2 = 10.
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            if (r == Fraction.num0) return (Fraction)1;
            Fraction chinhHopTemp = ChinhHop(n, r);
            Fraction gthuaTemp = GiaiThua(r);
            return chinhHopTemp / gthuaTemp;
        }
        /// <summary>
        /// Trả về phân số a{b/c}
        /// </summary>
        /// <param name="d">input d</param>
        /// <param name="c">input c</param>
        /// <returns>Phân số</returns>
        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            Fraction result = new Fraction(d.Value, c.Value);
            return result;
        }
        /// <summary>
        /// Trả về phân số a{b/c}
        /// </summary>
        /// <param name="a">input a</param>
        /// <param name="b">input b</param>
        /// <param name="c">input c</param>
        /// <returns>Phân số</returns>
        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c)
        {
            // A mixed number a b/c: the fraction b/c plus the whole part a. Example: 1 2/3 becomes
            // 5/3.
            Fraction result = new Fraction(b.Value, c.Value);
            result += a;
            return result;
        }
    }
}
