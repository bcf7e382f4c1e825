/*
 * Math helpers for the Fraction type. They cover angle-unit conversion keyed on Configure.Mode,
 * roots and powers applied to numerator and denominator separately, logarithms, trigonometric and
 * hyperbolic functions, degree-minute-second and mixed-number builders, and factorial, permutation
 * and combination counts. Most functions work on the double Value and return a double through
 * Fraction's implicit conversion, so their results carry double precision rather than an exact
 * ratio. Sin, Cos and Tan convert their argument to radians first, and the inverse functions
 * convert their radian result back, both through the shared Configure.Mode.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown2
{
    internal class MathFraction
    {
        #region Degree

        /// <summary>
        /// Converts an angle given in degrees into the current unit; gradian mode uses Fraction
        /// arithmetic, so 90 becomes 100, and an unknown mode returns 0.
        /// </summary>
        public static Fraction FromDegree(Fraction x)
        {
            double result = 0;

            switch (Configure.Mode)
            {
                case 1: // DEGREE
                    return x;

                case 2: // RADIAN
                    result = x.Value * 0.017453292519943295; // *= pi/180
                    break;

                case 3: // GRADIAN
                    return x * (Fraction)10.0 / (Fraction)9.0;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Converts an angle given in radians into the current unit; an unknown mode returns 0.
        /// </summary>
        public static Fraction FromRadian(Fraction x)
        {
            double result = 0;

            switch (Configure.Mode)
            {
                case 1: // DEGREE
                    result = x.Value * 180 / 3.1415926535897931;
                    break;

                case 2: // RADIAN
                    return x;

                case 3: // GRADIAN
                    result = x.Value * 63.66197723675813; // *= 200/pi
                    break;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Converts an angle given in gradians into the current unit, so 100 becomes 90 in degree
        /// mode.
        /// </summary>
        public static Fraction FromGrad(Fraction x)
        {
            double result = 0;

            switch (Configure.Mode)
            {
                case 1: // DEGREE
                    return x * (Fraction)9.0 / (Fraction)10.0;

                case 2: // RADIAN
                    result = x.Value * 0.015707963267948967; // *= pi/200
                    break;

                case 3: // GRADIAN
                    return x;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Converts an angle in the current unit into radians for the Math trigonometric calls; an
        /// unknown mode returns 0.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            double result = 0;
            switch (Configure.Mode)
            {
                case 1: // DEGREE
                    result = x.Value * 0.017453292519943295;
                    break;

                case 2: // RADIAN
                    result = x.Value;
                    break;

                case 3: // GRADIAN
                    result = x.Value * 0.015707963267948967;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Converts a radian result into the current unit, so Asin(1) in degree mode gives about
        /// 90.
        /// </summary>
        public static Fraction RadianToOther(Fraction x)
        {
            double result = 0;
            switch (Configure.Mode)
            {
                case 1: // Degree
                    result = x.Value * 57.29577951308232;
                    break;

                case 2: // Radian
                    result = x.Value;
                    break;

                case 3: // Gradian
                    result = x.Value * 63.66197723675813;
                    break;
            }

            return result;
        }
        #endregion

        #region MathFunction

        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0) x = -x;
            return x;
        }

        /// <summary>
        /// Takes roots of numerator and denominator separately, so 9|4 gives Fraction(3.0, 2.0);
        /// negative input throws MathError.
        /// </summary>
        public static Fraction Sqrt(Fraction x)
        {
            if (x < Fraction.num0) throw new MathError();

            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }

        public static Fraction CubeRoot(Fraction x)
        {
            // Negative input is negated, rooted and negated back, so -8 gives about -2 instead of
            // the NaN Math.Pow returns for a negative base with a fractional exponent.
            if (x < Fraction.num0) return -Pow(-x, new Fraction(1, 3.0));
            return Pow(x, new Fraction(1, 3.0));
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
            // Only an odd integer n takes the sign-flipping path, so RootN(-8, 3) becomes
            // -RootN(8, 3); other negative cases go straight to Pow.
            if (x < Fraction.num0 && n.IsInteger && n.Value % 2 != 0) return -RootN(-x, n);
            return Pow(x, new Fraction(1, n.Value)).Value;
        }

        public static Fraction Pow(Fraction a, Fraction x)
        {
            // Raises numerator and denominator separately: 2|3 to the power 2 gives Fraction(4.0,
            // 9.0).
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value));
        }

        public static Fraction Log(Fraction x)
        {
            return Math.Log10(x.Value);
        }

        public static Fraction Ln(Fraction x)
        {
            // Zero and negative input throw MathError here.
            if (x <= Fraction.num0) throw new MathError();
            return Math.Log(x.Value);
        }

        public static Fraction EPowX(Fraction x)
        {
            return Math.Pow(Math.E, x.Value);
        }

        public static Fraction TenPowX(Fraction x)
        {
            return Math.Pow(10, x.Value);
        }

        public static Fraction Sin(Fraction x)
        {
            // After conversion to radians, a counts half-turns; when |a| lies less than 1e-13
            // above a whole number the result is forced to 0, so 360 in degree mode gives a = 2
            // and returns 0.
            x = ToRadian(x);

            double a = x.Value / Math.PI;
            double b = Math.Floor(Math.Abs(a));

            // Modify for Sin(Pi) = 0 not Sin(Pi) = -1.22460635382238E-16
            double epsilon = 1E-13;

            if (Math.Abs(a) - b < epsilon) return Fraction.num0;
            else return Math.Sin(x.Value);
        }

        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);

            // Subtracting 0.5 moves the zeros of cosine onto whole numbers, so 90 in degree mode
            // gives a = 0 and returns 0.
            double a = (x.Value / Math.PI) - 0.5;
            double b = Math.Floor(Math.Abs(a));

            // Modify for Cos(Pi/2+Pi*n) = 0 not Cos(Pi/2+Pi*n) = 6.12323399573677E-17
            double epsilon = 1E-13;

            if (Math.Abs(a) - b < epsilon) return Fraction.num0;
            return Math.Cos(x.Value);
        }

        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);

            double a = x.Value / Math.PI;
            double b = Math.Floor(Math.Abs(a));

            // Modify for Tan(Pi) = 0 not Tan(Pi) = -1.22460635382238E-16
            double epsilon = 1E-13;

            if (Math.Abs(a) - b < epsilon) return Fraction.num0;
            return Math.Tan(x.Value);
        }

        public static Fraction Asin(Fraction x)
        {
            // Math.Asin returns radians, which RadianToOther turns into the current unit; input
            // outside -1 to 1 gives NaN from Math.
            x = Math.Asin(x.Value);
            return RadianToOther(x);
        }

        public static Fraction Acos(Fraction x)
        {
            x = Math.Acos(x.Value);
            return RadianToOther(x);
        }

        public static Fraction Atan(Fraction x)
        {
            x = Math.Atan(x.Value);
            return RadianToOther(x);
        }

        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }

        /// <summary>
        /// Degree(1, 30) gives 1 + 30/60 = 1.5.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            Fraction result = new Fraction(x2.Value, 60.0);
            result += x1;

            return result;
        }

        /// <summary>
        /// Seconds are added over 3600: Degree(1, 30, 36) gives 1 + 0.5 + 0.01 = 1.51.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            Fraction result = new Fraction(x2.Value, 60.0);
            Fraction r3 = new Fraction(x3.Value, 3600.0);

            result = result + r3 + x1;

            return result;
        }
        #endregion

        #region More Function

        /// <summary>
        /// Multiplies 1 to n as a double, so 5 gives 120 and 0 or a negative integer gives 1;
        /// non-integers throw MathError.
        /// </summary>
        public static Fraction GiaiThua(Fraction x)
        {
            if (!x.IsInteger) throw new MathError();

            double result = 1;
            int n = Convert.ToInt32(x.Value);

            for (int i = 1; i <= n; i++)
                result *= i;

            return result;
        }

        /// <summary>
        /// Multiplies the r numbers from n - r + 1 up to n, so ChinhHop(5, 2) = 4 * 5 = 20; r = 0
        /// gives 1.
        /// </summary>
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();

            if (r == Fraction.num0) return 1.0;

            Fraction result = 1.0;

            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i++)
                result *= i;

            return result;
        }

        /// <summary>
        /// Divides that product by r!, so ToHop(5, 2) = 20 / 2 = 10.
        /// </summary>
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();

            if (r == Fraction.num0) return 1.0;

            Fraction a = ChinhHop(n, r);
            Fraction b = GiaiThua(r);

            return a / b;
        }

        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            Fraction result = new Fraction(d.Value, c.Value);

            return result;
        }

        /// <summary>
        /// Mixed number a + b/c: PhanSo(1, 1, 2) gives 3/2.
        /// </summary>
        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c)
        {
            Fraction result = new Fraction(b.Value, c.Value);
            result += a;

            return result;
        }

        public static Fraction Sinh(Fraction a)
        {
            return Math.Sinh(a.Value);
        }

        public static Fraction Cosh(Fraction a)
        {
            return Math.Cosh(a.Value);
        }

        public static Fraction Tanh(Fraction a)
        {
            return Math.Tanh(a.Value);
        }

        public static Fraction Asinh(Fraction a)
        {
            // Negative input uses asinh(-a) = -asinh(a); otherwise the result is ln(a + sqrt(a*a +
            // 1)).
            if (a < Fraction.num0) return -Asinh(-a);
            Fraction result = a + Sqrt(a * a + 1);
            result = Ln(result);
            return result;
        }

        public static Fraction Acosh(Fraction a)
        {
            // For |a| < 1 the square-root argument is negative, and Sqrt throws MathError.
            Fraction result = a + Sqrt(a * a - 1);
            result = Ln(result);
            return result;
        }

        public static Fraction Atanh(Fraction a)
        {
            // Ln throws MathError when the quotient is zero or negative, which happens for a = -1
            // and for |a| > 1.
            Fraction result = (1 + a) / (1 - a);
            result = Ln(result);
            result /= 2.0;
            return result;
        }
        #endregion
    }
}
