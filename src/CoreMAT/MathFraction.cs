/*
 * Provides math functions over Fraction. Angle conversions switch on Configure.Mode; its cases 1,
 * 2 and 3 are the degree, radian and grad modes labelled in FromDegree, and an unmatched mode
 * gives 0. Trigonometric functions convert their argument to radians first, and inverse ones
 * convert their radian result back. Sqrt and Pow work on TuSo and MauSo separately, so exact
 * fractions survive whole results. Logarithms, exponentials and trigonometry return a decimal over
 * 1, and the counting functions throw MathError for non-whole arguments.
 */
using System;

using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT
{
    class MathFraction
    {
        public static Fraction FromDegree(Fraction x)
        {
            double h = 0;
            switch (Configure.Mode)
            {
                case 1: // DEGREE
                    return x;
                case 2: // RADIAN
                    h = x.Value * (Math.PI / 180.0);
                    break;
                case 3: // GRAD
                    // Grad mode stays in Fraction arithmetic, so 90 degrees becomes 100 over 1.
                    return x * (Fraction)10 / (Fraction)9;
            }
            return (Fraction)h;
        }
        public static Fraction FromRadian(Fraction x)
        {

            double res = 0;
            switch (Configure.Mode)
            {
                case 1:
                    res = x.Value * 180.0 / Math.PI;
                    break;
                case 2:
                    // Radian mode returns x itself, keeping its fraction form, where RadianToOther
                    // turns it into its decimal Value.
                    return x;
                case 3:
                    res = x.Value * (200 / Math.PI);
                    break;
            }
            return (Fraction)res;
        }
        public static Fraction FromGrad(Fraction x)
        {
            switch (Configure.Mode)
            {
                case 1:
                    // Degree mode multiplies by 9 over 10, so 100 grad gives 90.
                    return x * (Fraction)9 / (Fraction)10;
                case 2:
                    return (Fraction)(x.Value * (Math.PI / 200));
                case 3:
                    return x;
            }
            return (Fraction)0;
        }
        public static Fraction ToRadian(Fraction x)
        {
            // Every branch returns a decimal over 1, dropping the fraction form and the degree
            // flag.
            switch (Configure.Mode)
            {
                case 1:
                    return (Fraction)(x.Value * (Math.PI / 180.0));
                case 2:
                    return (Fraction)x.Value;
                case 3:
                    return (Fraction)(x.Value * (Math.PI / 200));
            }
            return (Fraction)0;
        }
        public static Fraction RadianToOther(Fraction x)
        {
            double value = 0;
            switch (Configure.Mode)
            {
                case 1:
                    value = x.Value * (180 / Math.PI);
                    break;
                case 2:
                    value = x.Value;
                    break;
                case 3:
                    value = x.Value * (200 / Math.PI);
                    break;
            }
            return (Fraction)value;
        }
        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0) x = -x;
            return x;
        }
        public static Fraction Sqrt(Fraction x)
        {
            // Takes the root of each part, so 4 over 9 gives 2 over 3. Non-whole roots are
            // collapsed to a decimal by the constructor's rutGon.
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }
        public static Fraction CubeRoot(Fraction x)
        {
            // Negative input goes through -Pow(-x, 1/3), since Math.Pow gives NaN for a negative
            // base with a non-integer exponent.
            if (x < Fraction.num0) return -MathFraction.Pow(-x, new Fraction(1.0, 3.0));
            return MathFraction.Pow(x, new Fraction(1.0, 3.0));
        }
        public static Fraction Square(Fraction x)
        {
            // Both operands share one degree flag, so the XOR in operator * never marks the square
            // as a degree value.
            return (Fraction)(x * x);
        }
        public static Fraction Cube(Fraction x)
        {
            return (Fraction)(x * x * x);
        }
        public static Fraction RootN(Fraction x, Fraction n)
        {
            // Odd n with negative x uses the same sign step, so -8 with n 3 gives minus the cube
            // root of 8, about -2. The final cast keeps only the decimal Value.
            if (x < Fraction.num0 && Math.Abs(n.Value) % 2 == 1) return -RootN(-x, n);
            return (Fraction)((double)MathFraction.Pow(x, new Fraction(1.0, n.Value)).Value);
        }
        public static Fraction Pow(Fraction a, Fraction x)
        {
            // Raises both parts to the exponent's Value, so 2 over 3 squared gives 4 over 9.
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
            return (Fraction)Math.Pow(10, x.Value);
        }

        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            // An argument at or within 1e-13 above a whole multiple of pi returns exact zero
            // instead of Math.Sin's small residue. In radian mode, Math.PI gives h exactly 1.
            double h = Math.Abs(x.Value / Math.PI);

            double k = Math.Floor(Math.Abs(h));
            double error = 1e-13;
            if ((Math.Abs(h) - k) < error)
                return Fraction.num0;
            return (Fraction)Math.Sin(x.Value);
        }
        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            // Shifts the same test by half, so odd multiples of pi/2 return exact zero. In radian
            // mode Math.PI/2 gives h 0.
            double h = Math.Abs( x.Value / Math.PI - 0.5);

            double k = Math.Floor(Math.Abs(h));
            double error = 1e-13;
            if ((Math.Abs(h) - k) < error)
                return Fraction.num0;
            return (Fraction)Math.Cos(x.Value);
        }
        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);
            // Uses the same multiple-of-pi test as Sin, returning zero there.
            double h =   Math.Abs( x.Value / Math.PI);

            double k = Math.Floor(Math.Abs(h));
            double error = 1e-13;
            if ( (Math.Abs(h) - k) < error)
                return Fraction.num0;
            return (Fraction)Math.Tan(x.Value);
        }
        public static Fraction Asin(Fraction x)
        {
            // Math.Asin returns radians, which are converted back to the current mode, so 1 gives
            // about 90 in degree mode.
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
        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            // Adds x2 over 60, so 30 and 15 give 1 over 4 plus 30, that is 121 over 4.
            Fraction res = new Fraction(x2.Value, 60);
            res += x1;
            return res;
        }
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            // Seconds come in as x3 over 3600. 10, 30 and 36 give 1 over 2, 1 over 100 and 10,
            // totalling 1051 over 100.
            Fraction res = new Fraction(x2.Value, 60);
            Fraction y = new Fraction(x3.Value, 3600);
            res = res + y + x1;
            return res;
        }
        public static Fraction GiaiThua(Fraction x)
        {
            if (!x.IsInteger) throw new MathError();
            double x1 = 1;
            // Multiplies 1 through the rounded whole Value as doubles, so 5 gives 120 and 0 gives
            // 1.
            int xx = System.Convert.ToInt32(x.Value);
            for (int i = 1; i <= xx; ++i) x1 *= i;
            return (Fraction)x1;
        }
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            // Multiplies the integers from n - r + 1 to n, so n 5 and r 2 give 4 times 5, that is
            // 20.
            if (r == Fraction.num0) return (Fraction)1;
            Fraction res = (Fraction)1.0;
            for (int i = System.Convert.ToInt32(n.Value - r.Value + 1); i <= System.Convert.ToInt32(n.Value); ++i) res *= (Fraction)i;
            return res;
        }
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();
            if (r == Fraction.num0) return (Fraction)1;
            Fraction x;
            // Divides by r!, so 5 and 2 give 20 over 2, that is 10. Both are whole over 1, so
            // operator / takes its decimal branch.
            x = ChinhHop(n, r);
            Fraction y = GiaiThua(r);
            return x / y;
        }
        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            // Builds d over c from the two Values; a zero c raises MathError in the constructor.
            Fraction res = new Fraction(d.Value, c.Value);
            return res;
        }
        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c)
        {
            // 2, 1 and 3 give 1 over 3 plus 2, that is 7 over 3.
            Fraction x = new Fraction(b.Value, c.Value);
            x += a;
            return x;
        }
    }
}
