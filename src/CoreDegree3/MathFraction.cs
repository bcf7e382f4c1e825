/*
 * Provides calculator math on Fraction values: angle conversion driven by Config.Configure.Mode,
 * roots and powers, logarithms, trigonometry, degree-minute-second assembly, factorials and
 * products of consecutive integers, and fraction building. Most functions compute on the double
 * Value and return a decimal over 1. Sqrt and Pow instead work on numerator and denominator
 * separately, so a fraction of perfect squares such as 4|9 keeps its fractional form.
 * Trigonometric inputs pass through ToRadian and inverse results through RadianToOther, so they
 * follow the mode set at call time.
 */
using System;
using MIVIREX.CoreComp;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree3
{
    class MathFraction
    {
        #region Convert to radian
        /// <summary>
        /// Mode 1 scales by π/180 and mode 3 by π/200, while mode 2 passes the value through
        /// unchanged. Any other mode yields zero.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            // x là Degree thì tính
            double result = 0;
            switch (MIVIREX.Config.Configure.Mode)
            {
                case 1:
                    result = (x.Value * Math.PI / 180);
                    break;
                case 2:
                    result = (x.Value);
                    break;
                case 3:
                    result = (x.Value * Math.PI / 200);
                    break;
            }
            return ((Fraction)result);
        }
        #endregion

        #region Convert to Degree
        /// <summary>
        /// Reverses ToRadian for the same modes. For example, in mode 1, π/2 becomes 90.
        /// </summary>
        public static Fraction RadianToOther(Fraction x)
        {
            double result = 0;
            switch (MIVIREX.Config.Configure.Mode)
            {
                case 1:
                    result = (x.Value * 180 / Math.PI);
                    break;
                case 2:
                    result = (x.Value);
                    break;
                case 3:
                    result = (x.Value * 200 / Math.PI);
                    break;
            }
            return ((Fraction)result);
        }
        #endregion

        #region Hàm toán học cơ bản
        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0) x = -x;
            return x;
        }

        public static Fraction Sqrt(Fraction x)
        {
            // Takes the root of each part separately, so 4|9 gives 2|3, while 2|1 gives a decimal
            // because its root is not an integer. A negative value yields NaN.
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }

        public static Fraction CubeRoot(Fraction x)
        {
            // Negative inputs are rooted as positives and then negated, because Math.Pow with a
            // negative base and exponent 1/3 returns NaN.
            if (x < Fraction.num0) return -Pow(-x, new Fraction(1, 3));
            return Pow(x, new Fraction(1, 3));
        }

        public static Fraction Square(Fraction x)
        {
            return x * x;
        }
        public static Fraction Cube(Fraction x)
        {
            return x * x * x;
        }
        public static Fraction RootN(Fraction x, Fraction n)
        {
            // For a negative radicand and an odd integer n, the root of the positive value is
            // taken and negated, so RootN(-8, 3) gives about -2. The result is returned as a
            // decimal over 1.
            if (x < Fraction.num0 && n.IsInteger && Math.Abs(n.Value % 2) == 1) return -RootN(-x, n);
            return (Fraction)Pow(x, new Fraction(1, n.Value)).Value;
        }
        public static Fraction Pow(Fraction a, Fraction x)
        {
            // Raises each part to the exponent's double Value, so 4|9 to the power 1/2 gives 2|3.
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value));
        }

        public static Fraction Log(Fraction x)
        {
            return (Fraction)Math.Log10(x.Value);
        }
        public static Fraction Ln(Fraction x)
        {
            return (Fraction)Math.Log(x.Value);
        }
        public static Fraction EPowX(Fraction x)
        {
            return (Fraction)Math.Pow(Math.E, x.Value);
        }
        public static Fraction TenPowX(Fraction x)
        {
            return (Fraction)Math.Pow(10, x.Value); ;
        }
        #endregion

        #region Các hàm lượng giác
        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            // When the angle divided by π has a fractional part under 1E-13, the result is exactly
            // zero. This removes noise such as Math.Sin(π) returning about 1.2E-16 for 180°.
            double nguyenPi = x.Value / Math.PI;
            double temp1 = Math.Floor(Math.Abs(nguyenPi));
            double temp2 = 1E-13;
            if (Math.Abs(nguyenPi) - temp1 < temp2) return Fraction.num0;
            return (Fraction)Math.Sin(x.Value);
        }
        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            // Subtracting one half tests for odd multiples of π/2, where cosine is zero. For 90°
            // the test value is 0, so the result is exactly 0.
            double nguyenPi = (x.Value / Math.PI) - 0.5;
            double temp1 = Math.Floor(Math.Abs(nguyenPi));
            double temp2 = 1E-13;
            if (Math.Abs(nguyenPi) - temp1 < temp2) return Fraction.num0;
            return ((Fraction)Math.Cos(x.Value));
        }
        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);
            // As in Sin, multiples of π give exactly zero.
            double nguyenPi = (x.Value / Math.PI);
            double temp1 = Math.Floor(Math.Abs(nguyenPi));
            double temp2 = 1E-13;
            if (Math.Abs(nguyenPi) - temp1 < temp2) return Fraction.num0;
            return (Fraction)Math.Tan(x.Value);
        }
        public static Fraction Asin(Fraction x)
        {
            // Math.Asin returns NaN outside [-1, 1]. The radian result is converted to the current
            // mode.
            return RadianToOther((Fraction)Math.Asin(x.Value));
        }
        public static Fraction Acos(Fraction x)
        {
            return RadianToOther((Fraction)Math.Acos(x.Value));
        }
        public static Fraction Atan(Fraction x)
        {
            return RadianToOther((Fraction)Math.Atan(x.Value));
        }
        #endregion

        #region Hàm độ phút giây
        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }
        /// <summary>
        /// Combines the parts as x1 + x2/60, so (30, 30) gives 61|2.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            Fraction temp = new Fraction(x2.Value, 60);
            temp += x1;//Cộng lại
            return temp;
        }
        /// <summary>
        /// Adds x2/60 and x3/3600 to x1, so (30, 30, 45) gives 2441|80, which is 30.5125.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            Fraction temp = new Fraction(x2.Value, 60);
            Fraction temp1 = new Fraction(x3.Value, 3600);
            temp = temp + temp1 + x1;//Cộng lại
            return temp;
        }
        #endregion

        #region Các hàm tổ hợp
        public static Fraction GiaiThua(Fraction x)
        {
            // Only integer inputs are accepted. The product 1 × 2 × … × n is built in a double, so
            // an n of zero or less gives 1.
            if (!x.IsInteger) throw new MIVIREX.Exceptions.MathError();
            double result = 1;
            for (int i = 1, n = Convert.ToInt32(x.Value); i <= n; i++)
                result *= i;

            return (Fraction)result;
        }
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MIVIREX.Exceptions.MathError();
            if (!r.IsInteger) throw new MIVIREX.Exceptions.MathError();
            if (r == Fraction.num0) return (Fraction)1;

            Fraction result = (Fraction)1;
            // Multiplies the r consecutive integers from n − r + 1 up to n, so n = 5 and r = 2
            // give 4 × 5 = 20.
            for (int i = Convert.ToInt32(n.Value - (r.Value - 1)); i <= Convert.ToInt32(n.Value); i++)
                result *= (Fraction)i;

            return result;
        }
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MIVIREX.Exceptions.MathError();
            if (!r.IsInteger) throw new MIVIREX.Exceptions.MathError();
            if (r == Fraction.num0) return (Fraction)1;

            // Divides ChinhHop(n, r) by r!. For n = 5 and r = 2 this is 20 / 2 = 10. Both operands
            // are whole numbers over 1, so operator / divides them as doubles.
            Fraction result = ChinhHop(n, r) / GiaiThua(r);
            return result;
        }
        #endregion

        #region Math với fraction 
        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            // Builds d/c, reduced and with the sign on the numerator. A zero c throws MathError.
            Fraction result = new Fraction(d.Value, c.Value);
            return result;
        }

        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c)
        {
            // Builds the mixed number a + b/c, so (2, 1, 4) gives 9|4.
            Fraction temp = new Fraction(b.Value, c.Value);
            temp += a;
            return temp;
        }
        #endregion
    }
}
