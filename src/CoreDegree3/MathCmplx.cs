/*
 * Lifts real-valued math onto CmplxNumber. Every method except Square and Cube first requires each
 * argument to have a zero imaginary part, throwing Exceptions.MathError otherwise, and then works
 * on the Real parts, mostly by delegating to MathFraction. Fraction results are returned directly,
 * which relies on an implicit conversion from Fraction to CmplxNumber. Sqrt turns a negative real
 * input into a purely imaginary result.
 */
namespace MIVIREX.CoreDegree3
{
    public class MathCmplx
    {
        #region methods
        public static CmplxNumber Sqrt(CmplxNumber x)
        {
            if (x.Image != Fraction.num0)
            {
                // A complex argument is rejected rather than rooted.
                throw new Exceptions.MathError();
            }
            else
            {
                CmplxNumber result=new CmplxNumber();
                // Negative input gives a purely imaginary root: for -9 the real part is zero and
                // the imaginary part is the square root of 9, that is 3.
                if (x.Real >= Fraction.num0)
                {
                    result.Real = MathFraction.Sqrt(x.Real);
                    result.Image = Fraction.num0;
                }
                else
                {
                    result.Real = Fraction.num0;
                    result.Image = MathFraction.Sqrt(-x.Real);
                }
                return result;
            }
        }

        public static CmplxNumber CubeRoot(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            // Computed as a power whose exponent is one third, built from doubles.
            Fraction fR = MathFraction.Pow(x.Real, new Fraction(1.0, 3.0));
            return fR;
        }
        /// <summary>
        /// Square and Cube use CmplxNumber multiplication and so accept values with an imaginary
        /// part.
        /// </summary>
        public static CmplxNumber Square(CmplxNumber x) { return x * x; }
        public static CmplxNumber Cube(CmplxNumber x) { return x * x * x; }
        public static CmplxNumber RootN(CmplxNumber x, CmplxNumber n)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            if (n.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.RootN(x.Real, n.Real);
        }
        public static CmplxNumber Pow(CmplxNumber x, CmplxNumber y)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            if (y.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Pow(x.Real, y.Real);
        }
        public static CmplxNumber Log(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Log(x.Real);
        }
        public static CmplxNumber Ln(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Ln(x.Real);
        }
        public static CmplxNumber EPowX(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.EPowX(x.Real);
        }
        public static CmplxNumber TenPowX(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.TenPowX(x.Real);
        }

        public static CmplxNumber Sin(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Sin(x.Real);
        }

        public static CmplxNumber Cos(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Cos(x.Real);
        }

        public static CmplxNumber Tan(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Tan(x.Real);
        }

        public static CmplxNumber Asin(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Asin(x.Real);
        }

        public static CmplxNumber Acos(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Acos(x.Real);
        }

        public static CmplxNumber Atan(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.Atan(x.Real);
        }
        public static CmplxNumber Degree(CmplxNumber x1)
        {
            if (x1.Image != Fraction.num0) throw new Exceptions.MathError();
            // The single-argument form only checks that x1 is real and returns it.
            return x1;
        }
        public static CmplxNumber Degree(CmplxNumber x1, CmplxNumber x2)
        {
            if (x1.Image != Fraction.num0) throw new Exceptions.MathError();
            if (x2.Image != Fraction.num0) throw new Exceptions.MathError();
            // Minutes are divided by 60 and added to degrees: 30 and 15 give 30 + 15/60 = 30.25.
            CmplxNumber t1 = new CmplxNumber((Fraction)x2.Real.Value / 60);
            t1 += x1;
            return t1;
        }
        public static CmplxNumber Degree(CmplxNumber x1, CmplxNumber x2, CmplxNumber x3)
        {
            if (x1.Image != Fraction.num0) throw new Exceptions.MathError();
            if (x2.Image != Fraction.num0) throw new Exceptions.MathError();
            if (x3.Image != Fraction.num0) throw new Exceptions.MathError();
            // Degrees, minutes and seconds combine as x1 + x2/60 + x3/3600: 10, 30 and 36 give 10
            // + 0.5 + 0.01 = 10.51.
            CmplxNumber t1 = new CmplxNumber((Fraction)x2.Real.Value / 60);
            CmplxNumber t2 = new CmplxNumber((Fraction)x3.Real.Value / 3600);
            t1 = t1 + t2 + x1;
            return t1;
        }
        public static CmplxNumber GiaiThua(CmplxNumber x)
        {
            if (x.Image != Fraction.num0) throw new Exceptions.MathError();
            // Delegates to MathFraction.GiaiThua on the real part after the same check.
            return MathFraction.GiaiThua(x.Real);
        }

        public static CmplxNumber PhanSo(CmplxNumber d, CmplxNumber c)
        {
            if (d.Image != Fraction.num0) throw new Exceptions.MathError();
            if (c.Image != Fraction.num0) throw new Exceptions.MathError();

            // Builds a Fraction from the values of d and c and returns it as a CmplxNumber.
            Fraction t = new Fraction(d.Real.Value, c.Real.Value);
            return t;
        }

        public static CmplxNumber PhanSo(CmplxNumber a, CmplxNumber b, CmplxNumber c)
        {
            if (a.Image != Fraction.num0) throw new Exceptions.MathError();
            if (b.Image != Fraction.num0) throw new Exceptions.MathError();
            if (c.Image != Fraction.num0) throw new Exceptions.MathError();
            // Builds the Fraction from b and c as in the two-argument form, then adds a.Real to
            // it.
            Fraction t = new Fraction(b.Real.Value, c.Real.Value);
            t += a.Real;
            return t;
        }

        public static CmplxNumber ChinhHop(CmplxNumber n, CmplxNumber r)
        {
            if (n.Image != Fraction.num0) throw new Exceptions.MathError();
            if (r.Image != Fraction.num0) throw new Exceptions.MathError();
            // Arguments reach MathFraction in the same n, r order.
            return MathFraction.ChinhHop(n.Real, r.Real);
        }
        public static CmplxNumber ToHop(CmplxNumber n, CmplxNumber r)
        {
            if (n.Image != Fraction.num0) throw new Exceptions.MathError();
            if (r.Image != Fraction.num0) throw new Exceptions.MathError();
            return MathFraction.ToHop(n.Real, r.Real);
        }
        public static CmplxNumber CmplxEgdeAndAngle(CmplxNumber e, CmplxNumber a)
        {
            if (e.Image != Fraction.num0) throw new Exceptions.MathError();
            if (a.Image != Fraction.num0) throw new Exceptions.MathError();
            // Hands both real parts to the two-Fraction CmplxNumber constructor, e first and a
            // second.
            return new CmplxNumber(e.Real, a.Real);
        }

        #endregion
    }
}
