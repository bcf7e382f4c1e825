/*
 * Provides math functions on CmplxNumber values, most defined only for real inputs. Nearly every
 * method throws Exceptions.MathError if any argument's Image is not Fraction.num0. It then passes
 * the Real parts to the matching MathFraction method and casts the Fraction result back to
 * CmplxNumber. Sqrt can turn a negative input into an imaginary result. Square and Cube multiply
 * complex values directly without the check.
 */
namespace MIVIREX.CoreDegree2
{
    public class MathCmplx
    {
        public static CmplxNumber Sqrt(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();

            CmplxNumber a = new CmplxNumber();
            // Zero and positive inputs stay real. A negative input gives a purely imaginary result
            // from the root of its magnitude, so -9 gives 0 + 3i.
            if (x.Real >= Fraction.num0)
            {
                a.Real = MathFraction.Sqrt(x.Real);
                a.Image = Fraction.num0;
            }
            else
            {
                a.Real = Fraction.num0;
                a.Image = MathFraction.Sqrt(-x.Real);
            }
            return a;
        }

        public static CmplxNumber CubeRoot(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            // The cube root is taken as a power with exponent one third, built from two doubles.
            // How a negative base is handled is left to MathFraction.Pow.
            Fraction a = MathFraction.Pow(x.Real, new Fraction(1d, 3d));
            return (CmplxNumber)a;
        }

        public static CmplxNumber Square(CmplxNumber x)
        {
            // There is no real-only check here: the CmplxNumber multiplication operator handles
            // any imaginary part, and Cube multiplies left to right as (x * x) * x.
            return x * x;
        }

        public static CmplxNumber Cube(CmplxNumber x)
        {
            return x * x * x;
        }

        public static CmplxNumber RootN(CmplxNumber x, CmplxNumber n)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (n.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.RootN(x.Real, n.Real);
        }

        public static CmplxNumber Pow(CmplxNumber x, CmplxNumber y)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (y.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Pow(x.Real, y.Real);
        }

        public static CmplxNumber Log(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Log(x.Real);
        }

        public static CmplxNumber Ln(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Ln(x.Real);
        }

        public static CmplxNumber EPowX(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.EPowX(x.Real);
        }

        public static CmplxNumber TenPowX(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.TenPowX(x.Real);
        }

        public static CmplxNumber Sin(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Sin(x.Real);
        }

        public static CmplxNumber Cos(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Cos(x.Real);
        }

        public static CmplxNumber Tan(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Tan(x.Real);
        }

        public static CmplxNumber Asin(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Asin(x.Real);
        }

        public static CmplxNumber Acos(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Acos(x.Real);
        }

        public static CmplxNumber Atan(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.Atan(x.Real);
        }

        /// <summary>
        /// With one argument the value is only checked for being real, then returned unchanged.
        /// </summary>
        public static CmplxNumber Degree(CmplxNumber x1)
        {
            if (x1.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return x1;
        }

        public static CmplxNumber Degree(CmplxNumber x1, CmplxNumber x2)
        {
            if (x1.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (x2.Image != Fraction.num0)
                throw new Exceptions.MathError();
            // Adds minutes as x2 / 60 to the degrees in x1, passing x2's Real.Value through double
            // first. For example, 10 and 30 give 10.5.
            CmplxNumber x22 = new CmplxNumber((Fraction)(double)x2.Real.Value / (Fraction)60d);
            x22 += x1;
            return x22;
        }

        public static CmplxNumber Degree(CmplxNumber x1, CmplxNumber x2, CmplxNumber x3)
        {
            if (x1.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (x2.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (x3.Image != Fraction.num0)
                throw new Exceptions.MathError();

            CmplxNumber x23 = new CmplxNumber((Fraction)(double)x2.Real.Value / (Fraction)60d);
            // Seconds are divided by 3600 and summed with minutes over 60 and the degrees. For
            // example, 10, 30, 36 gives 10 + 0.5 + 0.01 = 10.51.
            CmplxNumber x33 = new CmplxNumber((Fraction)(double)x3.Real.Value / (Fraction)3600d);
            x23 = x23 + x33 + x1;
            return x23;
        }
        

        public static CmplxNumber GiaiThua(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.GiaiThua(x.Real);
        }

        public static CmplxNumber PhanSo(CmplxNumber d, CmplxNumber c)
        {
            if (d.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (c.Image != Fraction.num0)
                throw new Exceptions.MathError();
            // Builds the Fraction as d's value over c's value, so 3 and 4 give three quarters.
            Fraction a = new Fraction(d.Real.Value, c.Real.Value);
            return (CmplxNumber)a;
        }

        public static CmplxNumber PhanSo(CmplxNumber a, CmplxNumber b, CmplxNumber c)
        {
            if (a.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (b.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (c.Image != Fraction.num0)
                throw new Exceptions.MathError();
            // Forms b over c first and then adds the whole part a, so 2, 1, 3 gives 2 + 1/3 = 7/3.
            Fraction d = new Fraction(b.Real.Value, c.Real.Value);
            d += a.Real;
            return (CmplxNumber)d;
        }

        public static CmplxNumber ChinhHop(CmplxNumber n, CmplxNumber r)
        {
            if (n.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (r.Image != Fraction.num0)
                throw new Exceptions.MathError();
            // Both counting functions take n and r as real values only and leave the computation
            // to MathFraction.
            return (CmplxNumber)MathFraction.ChinhHop(n.Real, r.Real);
        }

        public static CmplxNumber ToHop(CmplxNumber n, CmplxNumber r)
        {
            if (n.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (r.Image != Fraction.num0)
                throw new Exceptions.MathError();
            return (CmplxNumber)MathFraction.ToHop(n.Real, r.Real);
        }

        /// <summary>
        /// Joins two real inputs into a single value, with the first as the magnitude and the
        /// second as the angle, converted to real and imaginary parts.
        /// </summary>
        public static CmplxNumber CmplxEgdeAndAngle(CmplxNumber e, CmplxNumber a)
        {
            if (e.Image != Fraction.num0)
                throw new Exceptions.MathError();
            if (a.Image != Fraction.num0)
                throw new Exceptions.MathError();
            // The magnitude and angle reach the two-argument CmplxNumber constructor unchanged;
            // this method does no conversion of its own.
            return new CmplxNumber(e.Real, a.Real);
        }
    }
}
