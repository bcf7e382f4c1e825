/*
 * Real-valued maths on Fraction operands: angle conversion, powers, roots, logarithms,
 * trigonometry, degree-minute-second input, and factorial, permutation and combination counts. The
 * angle unit comes from Config.Configure.Mode (1 degree, 2 radian, 3 grad). Trig functions convert
 * their input with ToRadian, and inverse trig functions convert back with RadianToOther. Domain or
 * range failures raise MathError, and Pow and RootN reject results whose base-10 exponent reaches
 * 100. Most results are computed as double and returned through the conversion to Fraction.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.Config;

namespace MIVIREX.CoreCMPLX
{
    public class MathFaction
    {
        #region Degree To Degree

        /// <summary>
        /// Converts an input in the current unit to radians. For example, 90 in degree mode gives
        /// π/2 ≈ 1.5708, and 200 in grad mode gives π. A mode other than 1, 2 or 3 leaves r at 0.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            double r = 0;
            // Đổi đơn vơi nhập vào thành đơn vị radian
            switch (Config.Configure.Mode)
            {
                case 1: // Degree
                    r = x.Value * (Math.PI / 180);
                    break;
                case 2: // Radian
                    r = x.Value;
                    break;
                case 3: // Grad
                    r = x.Value * (Math.PI / 200);
                    break;

            }
            return r;
        }
        /// <summary>
        /// Inverse of ToRadian, applied to Math results in radians: π becomes 180 in degree mode
        /// and 200 in grad mode. An unknown mode again yields 0.
        /// </summary>
        public static Fraction RadianToOther(Fraction x)
        {
            double r = 0;
            switch (Config.Configure.Mode)
            {
                case 1: // Degree
                    r = x.Value * (180 / Math.PI);
                    break;
                case 2: // Radian
                    r = x.Value;
                    break;
                case 3: // Grad
                    r = x.Value * (200 / Math.PI);
                    break;

            }
            return r;
        }
        #endregion

        #region 2 - Number

        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0)
                x = -x;
            return x;
        }

        public static Fraction Sqrt(Fraction x)
        {
            if (x < Fraction.num0)
                throw new MathError();
            // Takes the root of TuSo and MauSo separately so the result stays a fraction; for
            // example, 4/9 becomes 2/3.
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }
        public static Fraction CubeRoot(Fraction x)
        {
            // A negative x still works, because Pow treats the exponent 1/3 as an odd root, so
            // CubeRoot(-8) gives about -2.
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
            if (x > Fraction.num0)
            {
                // For positive x, log10(x)/n is the base-10 exponent of the root. A value of 100
                // or more means a result of 10^100 or above, which throws.
                Fraction alog = 1 / n * MathFaction.Log(x);
                if (alog >= (Fraction)100)
                    throw new MathError();
                if (alog <= (Fraction)(-10E+99))
                    throw new MathError();
            }
            else if (x == Fraction.num0)
            {
                if (n <= (Fraction)0)
                    throw new MathError();
            }
            else
            {
                if (!n.IsInteger)
                {
                    Fraction tmp = 1 / x;
                    if (!tmp.IsInteger)
                        throw new MathError();
                }
                else
                {
                    // With an integer n, a negative x is accepted only for odd n: n = 3 passes and
                    // n = 2 throws.
                    if (Math.Abs(n.Value % 2) != 1)
                        throw new MathError();
                }
                Fraction alog = 1 / n * MathFaction.Log(Abs(x));
                if (alog >= (Fraction)100)
                    throw new MathError();
                if (alog <= (Fraction)(-10E+99))
                    throw new MathError();
            }
            // The root is evaluated as Pow(x, 1/n). For x = -27 and n = 3, Pow sees the exponent
            // 1/3, whose inverse is the odd integer 3, and returns -Pow(27, 1/3), about -3.
            return Pow(x, new Fraction(1.0, n.Value)).Value;
        }
        public static Fraction Pow(Fraction a, Fraction x)
        {
            if (a > Fraction.num0)
            {
                // x·log10(a) is the base-10 exponent of the result. 2^300 gives about 90.3 and
                // passes; 10^100 gives exactly 100 and throws.
                Fraction alog = x * Log(a);
                if (alog >= (Fraction)100)
                    throw new MathError();
                if (alog <= (Fraction)(-10E+99))
                    throw new MathError();
            }
            else if (a == Fraction.num0)
            {
                if (x <= (Fraction)0)
                    throw new MathError();
            }
            else
            {
                // A negative base with a fractional exponent is allowed only when the exponent is
                // 1/k for an odd integer k, that is, an odd root.
                if (!x.IsInteger)
                {
                    Fraction tmp = 1 / x;
                    if (!tmp.IsInteger)
                        throw new MathError();
                    if (Math.Abs(tmp.Value % 2) != 1)
                        throw new MathError();
                }
                Fraction alog = x * Log(Abs(a));
                if (alog >= (Fraction)100)
                    throw new MathError();
                if (alog <= (Fraction)(-10E+99))
                    throw new MathError();
            }
            // Odd roots of negatives are taken on the magnitude and then negated, since Math.Pow
            // returns NaN for a negative base with a non-integer exponent.
            if (a < Fraction.num0 && !x.IsInteger)
                return -Pow(-a, x);
            // Raises TuSo and MauSo separately, keeping the fraction form: (4/9)^(1/2) gives 2/3
            // and (2/3)^2 gives 4/9.
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value));
        }

        public static Fraction Log(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MathError();
            return Math.Log10(x.Value);
        }
        public static Fraction Ln(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MathError();
            return Math.Log(x.Value);
        }
        public static Fraction EPowX(Fraction x)
        {
            return Math.Pow(Math.E, x.Value);
        }
        public static Fraction TenPowX(Fraction x)
        {
            if (Abs(x) <= (Fraction)(-9.999999999E+99))
                throw new MathError();
            // Exponents with magnitude above 99.99999999 throw, so 10^x stays between 10^-100 and
            // 10^100.
            if (Abs(x) > (Fraction)(99.99999999))
                throw new MathError();
            return Math.Pow(10, x.Value);
        }
        #endregion

        #region 3 - Triangle
        public static Fraction Sin(Fraction x)
        {
            // The three limits describe the same angle, 2.5E+08·π radians, which equals 4.5E+10
            // degrees and 5E+10 grad. Larger inputs throw.
            Fraction max = Fraction.num0;
            switch (Config.Configure.Mode)
            {
                case 1: // Degree
                    max = (Fraction)4.499999999E+10;
                    break;
                case 2: // Radian
                    max = (Fraction)7.853981633E+08;
                    break;
                case 3: // Grad
                    max = (Fraction)4.999999999E+10;
                    break;
            }
            if (Abs(x) > max)
                throw new MathError();
            x = ToRadian(x);
            // x/π is an integer at every multiple of π, where sin is 0. When the fractional part
            // of |x/π| is under 1e-13, an exact 0 is returned instead of Math.Sin's small nonzero
            // residue; for example, 180° gives i = 1 and returns 0.
            double i = x.Value / Math.PI;
            double f = Math.Floor(Math.Abs(i));
            double ep = 1E-13;
            if ((Math.Abs(i) - f) < ep)
                return Fraction.num0;
            else
                return Math.Sin(x.Value);
        }
        /// <summary>
        /// Same scheme as Sin, with slightly larger limits. The exact-zero test subtracts 0.5 from
        /// x/π, so odd multiples of π/2 give exactly 0.
        /// </summary>
        public static Fraction Cos(Fraction x)
        {
            Fraction max = Fraction.num0;
            switch (Config.Configure.Mode)
            {
                case 1: // Degree
                    max = (Fraction)4.500000008E+10;
                    break;
                case 2: // Radian
                    max = (Fraction)7.853981649E+08;
                    break;
                case 3: // Grad
                    max = (Fraction)5.000000009E+10;
                    break;
            }
            if (Abs(x) > max)
                throw new MathError();
            x = ToRadian(x);
            // The absolute value covers negative angles: -90° gives i = -1, so the check still
            // returns 0.
            double i = x.Value / Math.PI - 0.5;
            double f = Math.Floor(Math.Abs(i));
            double ep = 1E-13;
            if ((Math.Abs(i) - f) < ep)
                return Fraction.num0;
            else
                return Math.Cos(x.Value);
        }
        public static Fraction Tan(Fraction x)
        {
            #region Check Lim
            Fraction max = Fraction.num0;
            double tmp; /// this is variable used to replace x
            switch (Config.Configure.Mode)
            {
                case 1: // Degree
                    max = (Fraction)4.499999999E+10;
                    // In degree mode, x/90 is an odd integer exactly at the poles (90, 270, -90
                    // and so on), where tan is undefined.
                    if (Math.Abs((x.Value / 90) % 2) == 1)
                        throw new MathError();
                    break;
                case 2: // Radian
                    max = (Fraction)7.853981633E+08;
                    // π/2 is not exact in double, so 2x/π mod 2 is compared with 1 within 1e-11
                    // rather than by equality. Math.PI/2 gives tmp = 1 and throws.
                    tmp = (2 * x.Value) / Math.PI;
                    tmp = Math.Abs(tmp % 2);
                    if (Math.Abs(tmp - 1.0) < 1E-11)
                        throw new MathError();
                    break;
                case 3: // Grad
                    max = (Fraction)4.999999999E+10;
                    if (Math.Abs((x.Value / 100) % 2) == 1)
                        throw new MathError();
                    break;
            }
            if (Abs(x) > max)
                throw new MathError();
            #endregion
            x = ToRadian(x);
            // Multiples of π, where tan is 0, return an exact 0 by the same test as Sin.
            double i = x.Value / Math.PI;
            double f = Math.Floor(Math.Abs(i));
            double ep = 1E-13;
            if ((Math.Abs(i) - f) < ep)
                return Fraction.num0;
            else
                return Math.Tan(x.Value);
        }

        public static Fraction Asin(Fraction x)
        {
            // Input outside [-1, 1] has no inverse sine. The radian result is returned in the mode
            // unit, so Asin(1) gives 90 in degree mode.
            if (Abs(x) > (Fraction)1)
                throw new MathError();
            return RadianToOther(Math.Asin(x.Value));
        }

        public static Fraction Acos(Fraction x)
        {
            if (Abs(x) > (Fraction)1)
                throw new MathError();
            return RadianToOther(Math.Acos(x.Value));
        }

        public static Fraction Atan(Fraction x)
        {
            return RadianToOther(Math.Atan(x.Value));
        }

        #endregion

        #region 4 - Human

        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }

        /// <summary>
        /// Degrees plus minutes as a decimal: 30 and 15 give 30 + 15/60 = 30.25.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            Fraction result = new Fraction(x2.Value, 60);
            result = result + x1;
            return result;
        }

        /// <summary>
        /// Seconds are added as x3/3600: 30, 15, 36 gives 30 + 0.25 + 0.01 = 30.26.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            Fraction result = new Fraction(x2.Value, 60);
            Fraction r1 = new Fraction(x3.Value, 3600);
            result = result + r1 + x1;
            return result; ;
        }
        #endregion


        #region 7 - Clc
        /// <summary>
        /// Factorial of an integer from 0 to 69, computed as a double. 69! is about 1.7E+98, while
        /// 70! exceeds 10^100. For 0 the loop never runs and 1 is returned; 5 gives 120.
        /// </summary>
        public static Fraction GiaiThua(Fraction x)
        {
            if (x.IsInteger == false)
                throw new MathError();
            if (x < (Fraction)0)
                throw new MathError();
            if (x > (Fraction)(69))
                throw new MathError();
            double res = 1;
            int vl = Convert.ToInt32(x.Value);
            for (int i = 1; i <= vl; i += 1)
            {
                res *= i;
            }
            return res;
        }
        /// <summary>
        /// Permutations nPr = n!/(n-r)!, formed as the product of n-r+1 through n. For n = 5 and r
        /// = 2 this multiplies 4·5 = 20; r = 0 returns 1 before the loop.
        /// </summary>
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger)
                throw new MathError();
            if (!r.IsInteger)
                throw new MathError();
            if (n > (Fraction)(10E+9))
                throw new MathError();
            if (r > n)
                throw new MathError();
            if (r == (Fraction)0)
                return 1;
            Fraction result = (Fraction)1;

            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i += 1)
            {
                result *= i;
            }
            return result;

        }
        /// <summary>
        /// Combinations nCr = nPr / r!. For example, n = 5 and r = 2 give 20/2 = 10, and GiaiThua
        /// throws MathError once r exceeds 69.
        /// </summary>
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger)
                throw new MathError();
            if (!r.IsInteger)
                throw new MathError();
            if (n > (Fraction)(10E+9))
                throw new MathError();
            if (r > n)
                throw new MathError();
            if (r == (Fraction)0)
                return 1;

            Fraction ChinhHop_ = ChinhHop(n, r);
            Fraction GiaiThua_ = GiaiThua(r);
            return ChinhHop_ / GiaiThua_;
        }
        #endregion
    }
}
