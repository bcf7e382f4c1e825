/*
 * Scientific-calculator functions on Fraction values: angle-unit conversion, powers, roots and
 * logarithms, trigonometric and hyperbolic functions and their inverses, degree-minute-second
 * input, factorials, falling products, binomial counts and mixed fractions. Angle code reads
 * Config.Configure.Mode; the conversions treat 1 as degrees, 2 as radians and 3 as grads. Sin, Cos
 * and Tan convert their argument with ToRadian before calling System.Math, and the inverse
 * functions convert back with RadianToOther. Sqrt, Pow and the Degree and PhanSo overloads work on
 * numerator and denominator separately, so exact ratios can survive; most other results pass
 * through double.
 */
using System;
using MIVIREX.CoreDegree2;
using MIVIREX.Exceptions;
using Math = System.Math;
namespace MIVIREX.CoreComp {
    class MathFraction {
        /// <summary>
        /// Converts a degree value into the current mode's unit. Mode 3 stays in Fraction
        /// arithmetic, e.g. 90 * 10 / 9 = 100 grads. A mode outside 1–3 leaves giatri at 0 and
        /// returns 0.
        /// </summary>
        public static Fraction FromDegree(Fraction x) {
            double giatri = 0;
            switch (Config.Configure.Mode) {
                case 1:
                    return x;
                case 2:
                    giatri = x.Value * (Math.PI / 180);
                    break;
                case 3:
                    return x * (Fraction)10 / (Fraction)9;
            }
            return (Fraction)giatri;
        }
        /// <summary>
        /// Converts a radian value into the current unit, e.g. π becomes 180 in mode 1 and 200 in
        /// mode 3.
        /// </summary>
        public static Fraction FromRadian(Fraction x) {
            double giatri = 0;
            switch (Config.Configure.Mode) {
                case 1:
                    giatri = x.Value * 180 / Math.PI;
                    break;
                case 2:
                    return x;
                case 3:
                    giatri = x.Value * (200 / Math.PI);
                    break;
            }
            return (Fraction)giatri;
        }
        /// <summary>
        /// Converts grads into the current unit; mode 1 uses 9/10, so 100 grads gives 90.
        /// </summary>
        public static Fraction FromGrad(Fraction x) {
            double giatri = 0;
            switch (Config.Configure.Mode) {
                case 1:
                    return x * (Fraction)9 / (Fraction)10;
                case 2:
                    giatri = x.Value * (Math.PI / 200);
                    break;
                case 3:
                    return x;
            }
            return (Fraction)giatri;
        }
        /// <summary>
        /// Reads x in the current mode's unit and returns radians; RadianToOther below does the
        /// reverse. Both return 0 for a mode outside 1–3.
        /// </summary>
        public static Fraction ToRadian(Fraction x) {
            double giaTri = 0;
            switch (Config.Configure.Mode) {
                case 1:
                    giaTri = x.Value * (Math.PI / 180);
                    break;
                case 2:
                    giaTri = x.Value;
                    break;
                case 3:
                    giaTri = x.Value * (Math.PI / 200);
                    break;
            }
            return (Fraction)giaTri;
        }
        public static Fraction RadianToOther(Fraction x) {
            double giatri = 0;
            switch (Config.Configure.Mode) {
                case 1:
                    giatri = x.Value * (180 / Math.PI);
                    break;
                case 2:
                    giatri = x.Value;
                    break;
                case 3:
                    giatri = x.Value * (200 / Math.PI);
                    break;
            }
            return (Fraction)giatri;
        }
        public static Fraction Abs(Fraction x) {
            if (x < Fraction.num0)
                x = -x;
            return x;
        }
        /// <summary>
        /// Takes the roots of numerator and denominator separately, so 4/9 gives exactly 2/3. For
        /// 2/1 the numerator becomes 1.41421356…, which the constructor's rutGon stores as a
        /// decimal over 1.
        /// </summary>
        public static Fraction Sqrt(Fraction x) {
            if (x < Fraction.num0)
                throw new MathError();
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }
        /// <summary>
        /// Goes through Pow, so Pow's overflow and negative-base rules apply. 1/3 is an odd
        /// reciprocal, so cube roots of negative numbers are allowed.
        /// </summary>
        public static Fraction CubeRoot(Fraction x) {
            return Pow(x, new Fraction(1, 3));
        }
        public static Fraction Square(Fraction x) {
            return (x * x);
        }
        public static Fraction Cube(Fraction x) {
            return (x * x * x);
        }
        /// <summary>
        /// The checks mirror Pow. For positive x, (1/n)·log10 x must stay below 100. For x = 0, n
        /// must be positive. For negative x, an integer n must be odd. The root is Pow(x, 1/n),
        /// returned as a plain decimal over 1.
        /// </summary>
        public static Fraction RootN(Fraction x, Fraction n) {
            Fraction a;
            if (x > Fraction.num0) {
                a = (Fraction)1 / n * Log(x);
                if (a >= (Fraction)1E2)
                    throw new MathError();
                if (a <= -(Fraction)1E100)
                    throw new MathError();
            } else if (x == Fraction.num0) {
                if (n <= Fraction.num0)
                    throw new MathError();
            } else {
                if (!n.IsInteger) {
                    Fraction tam = (Fraction)1 / x;
                    if (!tam.IsInteger)
                        throw new MathError();
                } else {
                    if (Math.Abs(n.Value % 2) != 1)
                        throw new MathError();
                }
                Fraction y = (Fraction)1 / n * Log(Abs(x));
                if (y >= (Fraction)1E2)
                    throw new MathError();
                if (y <= -(Fraction)1E100)
                    throw new MathError();
            }
            return (Fraction)(Pow(x, new Fraction(1, n.Value)).Value);
        }
        /// <summary>
        /// Three cases are checked before computing. For a &gt; 0, x·log10 a must stay under 100,
        /// so 10^100 is refused and 10^99.9 is allowed. A base of 0 needs a positive exponent. A
        /// negative base needs an integer exponent, or a non-integer one whose reciprocal is an odd
        /// integer such as 1/3 or 1/5.
        /// </summary>
        public static Fraction Pow(Fraction a, Fraction x) {
            Fraction b;
            if (a > Fraction.num0) {
                b = x * Log(a);
                if (b >= (Fraction)1E2)
                    throw new MathError();
                if (b <= -(Fraction)1E100)
                    throw new MathError();
            } else if (a == Fraction.num0) {
                if (x <= Fraction.num0)
                    throw new MathError();
            } else {
                if (!x.IsInteger) {
                    b = (Fraction)1 / x;
                    if (!b.IsInteger)
                        throw new MathError();
                    if (Math.Abs(b.Value % 2) != 1)
                        throw new MathError();
                }
                Fraction y = x * Log(Abs(a));
                if (y >= (Fraction)1E2)
                    throw new MathError();
                if (y <= -(Fraction)1E100)
                    throw new MathError();
            }
            // Math.Pow returns NaN for a negative base with a non-integer exponent. So the odd
            // root is taken on the positive base and then negated.
            if (a < Fraction.num0 && !x.IsInteger)
                return -Pow(-a, x);
            // Raises numerator and denominator separately, so exactness survives, e.g. (2/3)^2 =
            // 4/9 and (-2/3)^3 = -8/27. The constructor then reduces the result or falls back to a
            // decimal.
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value));
        }
        /// <summary>
        /// Base-10 logarithm. Zero or negative input raises MathError, and Pow and RootN rely on
        /// this as their overflow test.
        /// </summary>
        public static Fraction Log(Fraction x) {
            if (x <= Fraction.num0)
                throw new MathError();
            return (Fraction)((Math.Log10(x.Value)));
        }
        public static Fraction Ln(Fraction x) {
            if (x <= Fraction.num0)
                throw new MathError();
            return (Fraction)Math.Log(x.Value);
        }
        public static Fraction EPowX(Fraction x) {
            if (Abs(x) <= -(Fraction)9.999999999E99)
                throw new MathError();
            if (Abs(x) > (Fraction)230.2585092)
                throw new MathError();
            return (Fraction)Math.Pow(Math.E, x.Value);
        }
        public static Fraction TenPowX(Fraction x) {
            if (Abs(x) <= -(Fraction)9.999999999E99)
                throw new MathError();
            if (Abs(x) > (Fraction)99.99999999)
                throw new MathError();
            return (Fraction)Math.Pow(10, x.Value);
        }
        /// <summary>
        /// After the per-mode range check, the value is converted to radians. When x/π lies less
        /// than 1e-13 above a whole number, the result is forced to exactly 0. For example, 180 in
        /// mode 1 gives 0 rather than Math.Sin(π) ≈ 1.22e-16.
        /// </summary>
        public static Fraction Sin(Fraction x) {
            Fraction x1 = Fraction.num0;
            switch (Config.Configure.Mode) {
                case 1:
                    x1 = (Fraction)4.499999999E10; break;
                case 2:
                    x1 = (Fraction)785398163.3; break;
                case 3:
                    x1 = (Fraction)4.999999999E10; break;
            }
            if (Abs(x) > x1)
                throw new MathError();
            x = ToRadian(x);
            double giatri = x.Value / Math.PI;
            double tam = Math.Floor(Math.Abs(giatri));
            double sai = 1E-13;
            if (Math.Abs(giatri) - tam < sai) return (Fraction.num0);
            return (Fraction)(Math.Sin(x.Value));
        }
        /// <summary>
        /// The 0.5 shift moves the snap test to odd multiples of π/2. In degrees, 90 gives 0.5 −
        /// 0.5 = 0 and 270 gives 1.5 − 0.5 = 1, and both return exactly 0.
        /// </summary>
        public static Fraction Cos(Fraction x) {
            Fraction x1 = Fraction.num0;
            switch (Config.Configure.Mode) {
                case 1:
                    x1 = (Fraction)4.500000008E10; break;
                case 2:
                    x1 = (Fraction)785398164.9; break;
                case 3:
                    x1 = (Fraction)5.000000009E10; break;
            }
            if (Abs(x) > x1)
                throw new MathError();
            x = ToRadian(x);
            double giatri = x.Value / Math.PI - 0.5;
            double tam = Math.Floor(Math.Abs(giatri));
            double sai = 1E-13;
            if (Math.Abs(giatri) - tam < sai) return (Fraction.num0);
            return (Fraction)(Math.Cos(x.Value));
        }
        /// <summary>
        /// Odd multiples of a right angle raise MathError before conversion. In degrees, 270 / 90 =
        /// 3 and 3 % 2 = 1, and Math.Abs catches -90 as well. Radian mode allows a slack of 1e-11
        /// because π/2 is never exact in a double. Multiples of π then snap to 0 as in Sin.
        /// </summary>
        public static Fraction Tan(Fraction x) {
            Fraction x1 = Fraction.num0;
            double giatri;
            switch (Config.Configure.Mode) {
                case 1:
                    x1 = (Fraction)4.499999999E10;
                    if (Math.Abs(x.Value / 90 % 2) == 1) throw new MathError();
                    break;
                case 2:
                    x1 = (Fraction)785398163.3;
                    giatri = x.Value * 2 / Math.PI;
                    giatri = Math.Abs(giatri % 2);
                    if (Math.Abs(giatri - 1) < 1E-11) throw new MathError();
                    break;
                case 3:
                    x1 = (Fraction)4.999999999E10;
                    if (Math.Abs(x.Value / 100 % 2) == 1) throw new MathError();
                    break;
            }
            if (Abs(x) > x1)
                throw new MathError();
            x = ToRadian(x);
            giatri = x.Value / Math.PI;
            double tam = Math.Floor(Math.Abs(giatri));
            double sai = 1E-13;
            if (Math.Abs(giatri) - tam < sai) return (Fraction.num0);
            return (Fraction)(Math.Tan(x.Value));
        }
        //Hàm lượng giác ngược
        public static Fraction Asin(Fraction x) {
            if (Abs(x) > (Fraction)1)
                throw new MathError();
            return RadianToOther((Fraction)Math.Asin(x.Value));
        }
        public static Fraction Acos(Fraction x) {
            if (Abs(x) > (Fraction)1)
                throw new MathError();
            return RadianToOther((Fraction)Math.Acos(x.Value));
        }
        public static Fraction Atan(Fraction x) {
            return RadianToOther((Fraction)Math.Atan(x.Value));
        }
        //Hàm độ, phút, giây
        public static Fraction Degree(Fraction x1) {
            return x1;
        }
        public static Fraction Degree(Fraction x1, Fraction x2) {
            Fraction x3 = new Fraction(x2.Value, 60);
            x3 += x1;
            return x3;
        }
        /// <summary>
        /// Adds minutes/60 and seconds/3600 to the degrees; whole-number inputs stay exact. For
        /// example, (30, 15, 36) gives 30 + 1/4 + 1/100 = 1513/50 = 30.26.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3) {
            Fraction x4 = new Fraction(x2.Value, 60);
            Fraction x5 = new Fraction(x3.Value, 3600);
            x4 = x4 + x5 + x1;
            return x4;
        }
        /// <summary>
        /// Accepts the integers 0 to 69 and multiplies in a double; 0 skips the loop and returns 1.
        /// For scale, 69! ≈ 1.71E98 and 70! ≈ 1.20E100.
        /// </summary>
        public static Fraction GiaiThua(Fraction x) {
            if (!x.IsInteger) throw new MathError();
            if (x < Fraction.num0) throw new MathError();
            if (x > (Fraction)69) throw new MathError();
            int y = Convert.ToInt32(x.Value);
            double kq = 1;
            for (int i = 1; i <= y; i++)
                kq *= i;
            return (Fraction)kq;
        }
        /// <summary>
        /// Multiplies the r largest factors n−r+1 … n. For example, n = 5, r = 2 gives 4·5 = 20. r
        /// = 0 returns 1 before the loop.
        /// </summary>
        public static Fraction ChinhHop(Fraction n, Fraction r) {
            if (!n.IsInteger)
                throw new MathError();
            if (!r.IsInteger)
                throw new MathError();
            if (n > (Fraction)1E10) throw new MathError();
            if (r > n)
                throw new MathError();
            if (r == Fraction.num0) return (Fraction)1;
            Fraction tich = (Fraction)1;
            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i++)
                tich *= (Fraction)i;
            return tich;
        }
        /// <summary>
        /// Divides ChinhHop(n, r) by r!, e.g. 20 / 2 = 10 for n = 5, r = 2. Because GiaiThua
        /// refuses r above 69, a larger r raises MathError.
        /// </summary>
        public static Fraction ToHop(Fraction n, Fraction r) {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            if (n > (Fraction)1E10) throw new MathError();
            if (r > n) throw new MathError();
            if (r == Fraction.num0) return (Fraction)1;
            Fraction a = ChinhHop(n, r);
            Fraction b = GiaiThua(r);
            return a / b;
        }
        //Hàm phân số
        public static Fraction PhanSo(Fraction d, Fraction c) {
            Fraction tam = new Fraction(d.Value, c.Value);
            return tam;
        }
        /// <summary>
        /// Mixed number a + b/c, e.g. (2, 1, 3) gives 7/3.
        /// </summary>
        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c) {
            Fraction tam = new Fraction(b.Value, c.Value);
            tam += a;
            return tam;
        }
        //Hyperbol
        public static Fraction Sinh(Fraction a) {
            if (Abs(a) > (Fraction)230.2585092)
                throw new MathError();
            return (Fraction)Math.Sinh(a.Value);
        }
        public static Fraction Cosh(Fraction a) {
            if (Abs(a) > (Fraction)230.2585092)
                throw new MathError();
            return (Fraction)Math.Cosh(a.Value);
        }
        public static Fraction Tanh(Fraction a) {
            return (Fraction)Math.Tanh(a.Value);
        }
        //Hyperbol ngược
        public static Fraction Asinh(Fraction a) {
            if (Abs(a) > (Fraction)4.999999999E99)
                throw new MathError();
            if (a < Fraction.num0)
                return -Asinh(-a);
            Fraction kq = a + Sqrt(a * a + (Fraction)1);
            kq = Ln(kq);
            return kq;
        }
        /// <summary>
        /// Uses ln(a + √(a²−1)) for |a| ≥ 1. For a ≤ −1 the sum is ≤ 0 (e.g. −2 + √3 ≈ −0.27), so
        /// Ln raises MathError.
        /// </summary>
        public static Fraction Acosh(Fraction a) {
            if (Abs(a) > (Fraction)4.999999999E99) throw new MathError();
            if (Abs(a) < (Fraction)1) throw new MathError();
            Fraction kq = a + Sqrt(a * a - (Fraction)1);
            kq = Ln(kq);
            return kq;
        }
        /// <summary>
        /// Uses ½·ln((1+a)/(1−a)). The cap of 0.9999999999 on |a| keeps 1 − a away from 0.
        /// </summary>
        public static Fraction Atanh(Fraction a) {
            if (Abs(a) > (Fraction)9.999999999E-1) throw new MathError();
            Fraction kq = ((Fraction)1 + a) / ((Fraction)1 - a);
            kq = Ln(kq);
            kq /= (Fraction)2;
            return kq;
        }
    }
}
