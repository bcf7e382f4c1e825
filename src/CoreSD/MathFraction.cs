/*
 * Scalar math on Fraction values. The angle functions convert through ToRadian and RadianToOther
 * according to Configure.Mode. Roots and powers act on numerator and denominator separately, and
 * domain errors are raised as MathError. Most results are computed in double and returned through
 * the conversion from double to Fraction.
 */
using System;
using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreSD
{
    internal class MathFraction
    {
        /// <summary>
        /// For example, 90 in DEG gives π/2 and 200 in GRA gives π; any other mode value returns 0.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            double y = 0;
            switch (Configure.Mode)
            {
                case 1://DEG
                    y = x.Value * (Math.PI / 180);
                    break;
                case 2://RAD
                    y = x.Value;
                    break;
                case 3://GRA
                    y = x.Value * (Math.PI / 200);
                    break;
            }
            return y;
        }
        /// <summary>
        /// Inverse of ToRadian: π/2 gives 90 in DEG and 100 in GRA.
        /// </summary>
        public static Fraction RadianToOther(Fraction x)
        {
            double y = 0;
            switch (Configure.Mode)
            {
                case 1://DEG
                    y = x.Value * (180 / Math.PI);
                    break;
                case 2://RAD
                    y = x.Value;
                    break;
                case 3://GRA
                    y = x.Value * (200 / Math.PI);
                    break;
            }
            return y;
        }        
        public static Fraction Abs(Fraction x)
        {
            if (x < (Fraction)0) x = -x;
            return x;
        }
        /// <summary>
        /// Takes the root of TuSo and MauSo separately, so 9/4 becomes 3/2.
        /// </summary>
        public static Fraction Sqrt(Fraction x)
        {
            if (x < Fraction.num0)
                throw new MathError();
            Fraction ret = new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
            return ret;
        }
        /// <summary>
        /// Math.Pow returns NaN for a negative base with exponent 1/3, so the sign is taken out
        /// first: CubeRoot(−8) = −Pow(8, 1/3) = −2.
        /// </summary>
        public static Fraction CubeRoot(Fraction x)
        {
            if (x < Fraction.num0) return -Pow(-x, new Fraction(1.0, 3));
            return Pow(x, new Fraction(1.0, 3));
        }
        public static Fraction Square(Fraction x)
        {
            return x * x;
        }
        public static Fraction Cube(Fraction x)
        {
            return x * x * x;
        }
        public static Fraction RootN(Fraction x,Fraction n)
        {
            // Raises x to the power 1/n through Pow, so RootN(16, 4) gives 2.
            return Pow(x, new Fraction(1.0, n.Value)).Value;
        }
        public static Fraction Pow(Fraction a,Fraction x)
        {
            // Raises numerator and denominator to x.Value separately: (1/8)^(1/3) is built as 1/2.
            Fraction r = new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value)); ;
            return r;
        }
        public static Fraction Log(Fraction x)
        {
            // Both logarithms reject x ≤ 0 with MathError before calling Math.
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
            return Math.Pow(10, x.Value);
        }
        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            double tmp = x.Value / Math.PI;
            double tmp1 = Math.Floor(Math.Abs(tmp));
            double eps = 1e-13;
            // Snaps to exactly 0 when |x|/π lies within 1e−13 above a whole number. So sin 180° in
            // DEG returns 0 rather than a small rounding residue, while a quotient just below a
            // whole number is not snapped.
            if (Math.Abs(tmp) - tmp1 < eps) return (Fraction)0.0;
            return Math.Sin(x.Value);
        }
        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            // The 0.5 shift moves the test onto the zeros of cosine at π/2 + kπ: cos 90° gives tmp
            // = 0, and cos 270° gives tmp = 1; both return 0.
            double tmp = x.Value / Math.PI - 0.5;
            double tmp1 = Math.Floor(Math.Abs(tmp));
            double eps = 1e-13;
            if (Math.Abs(tmp) - tmp1 < eps) return (Fraction)0.0;
            return (Fraction)Math.Cos(x.Value);
        }
        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);
            // Same whole-multiple-of-π test as Sin, so tan 180° returns 0; odd multiples of 90°
            // reach Math.Tan.
            double tmp = x.Value / Math.PI;
            double tmp1 = Math.Floor(Math.Abs(tmp));
            double eps = 1e-13;
            if (Math.Abs(tmp) - tmp1 < eps) return (Fraction)0.0;
            return (Fraction)Math.Tan(x.Value);
        }
        public static Fraction Asin(Fraction x)
        {
            // Results come back in the current angle unit, so Asin(1) gives 90 in DEG.
            return RadianToOther(Math.Asin(x.Value));
        }
        public static Fraction Acos(Fraction x)
        {
            return RadianToOther(Math.Acos(x.Value));
        }
        public static Fraction Atan(Fraction x)
        {
            return RadianToOther(Math.Atan(x.Value));
        }
        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            // x1 + x2/60, so 12 and 30 give 12.5; the three-argument form adds x3/3600 as well.
            Fraction ret = new Fraction(x2.Value, 60);
            ret += x1;
            return ret;
        }
        public static Fraction Degree(Fraction x1, Fraction x2,Fraction x3)
        {
            Fraction ret0 = new Fraction(x2.Value, 60);
            Fraction ret1 = new Fraction(x3.Value, 3600);
            ret0 = ret0 + ret1 + x1;
            return ret0;
        }
        public static Fraction GiaiThua(Fraction x)
        {
            // Requires an integer. The product runs in double from 1 to n, so 5 gives 120 and 0 or
            // a negative n gives 1.
            if (!x.IsInteger) throw new MathError();
            double ret = 1;
            int n = Convert.ToInt32(x.Value);
            for (int i = 1; i <= n; i++) ret *= i;
            return ret;
        }
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            if (r == 0) return 1;
            Fraction ret = 1;
            // Product of n − r + 1 through n: n = 5, r = 2 gives 4·5 = 20. r = 0 returns 1 before
            // the loop.
            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i++) ret *= i;
            return ret;
        }
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            if (r == 0) return 1;
            // Divides that product by r!: for n = 5, r = 2 this is 20 / 2 = 10.
            Fraction ret = ChinhHop(n, r);
            Fraction tmp = GiaiThua(r);            
            return ret / tmp;
        }
        public static Fraction PhanSo(Fraction d,Fraction c)
        {
            Fraction ret = new Fraction(d.Value, c.Value);
            return ret;
        }
        public static Fraction PhanSo(Fraction a,Fraction b,Fraction c)
        {
            Fraction ret = new Fraction(b.Value, c.Value);
            // Adds the whole part a to b/c, so 2, 1 and 4 give 2.25.
            ret += a;
            return ret;
        }        
    }
}
