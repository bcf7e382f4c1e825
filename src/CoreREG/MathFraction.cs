using System;
using MIVIREX.Exceptions;
using MIVIREX.Config;

namespace MIVIREX.CoreREG
{
    class MathFraction
    {
        /// <summary>
        /// Converts from the current angle mode to radians; 180 degrees or 200 grads give π. Any
        /// other mode yields 0.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            double v = 0.0;
            switch (Configure.Mode)
            {
                case (int)ModesCalc.DEG: v = x.Value * Math.PI / 180.0; break;
                case (int)ModesCalc.RAD: v = x.Value; break;
                case (int)ModesCalc.GRA: 
                    v = x.Value * Math.PI / 200.0; 
                    break;
            }

            return (Fraction)v;
        }

        /// <summary>
        /// Inverse of ToRadian, used so the inverse trig results come out in the current mode.
        /// </summary>
        public static Fraction RadianToOther(Fraction x)
        {
            double v = 0.0;
            switch (Configure.Mode)
            {
                case (int)ModesCalc.DEG: v = x.Value * 180.0 / Math.PI; break;
                case (int)ModesCalc.RAD: v = x.Value; break;
                case (int)ModesCalc.GRA: v = x.Value * 200.0/ Math.PI; break;
            }

            return (Fraction)v;
        }

        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0) x = -x;

            return x;
        }

        /// <summary>
        /// Takes the square roots of numerator and denominator separately, so 4/9 becomes 2/3.
        /// </summary>
        public static Fraction Sqrt(Fraction x)
        {
            if (x < Fraction.num0)
                throw new MathError();
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }

        public static Fraction CubeRoot(Fraction x)
        {
            if (x < Fraction.num0) return -MathFraction.Pow(-x, new Fraction(1, 3.0));
            return MathFraction.Pow(x, new Fraction(1, 3.0));
        }

        public static Fraction Square(Fraction x)
        {
            return x * x;
        }

        public static Fraction Cube(Fraction x)
        {
            return x * x*x;
        }

        public static Fraction RootN(Fraction x, Fraction n)
        {
            return (Fraction)Pow(x, new Fraction(1, n.Value)).Value;
        }

        /// <summary>
        /// Raises numerator and denominator separately: (4/9)^0.5 becomes 2/3.
        /// </summary>
        public static Fraction Pow(Fraction a, Fraction x)
        {
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value));
        }

        public static Fraction Log(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MathError();
            return (Fraction)Math.Log10(x.Value);
        }

        public static Fraction Ln(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MathError();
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

        /// <summary>
        /// Inputs within 1e-13 above a multiple of π return an exact 0, so sin 180° shows 0 instead
        /// of about 1.2e-16.
        /// </summary>
        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            double a = x.Value / Math.PI;
            double b = Math.Floor(Math.Abs(a));
            double e = 1.0E-13;
            if (Math.Abs(a) - b < e)
                return Fraction.num0;
            else
                return (Fraction)Math.Sin(x.Value);
        }

        /// <summary>
        /// Shifting by half a turn makes odd multiples of π/2 snap to 0, so cos 90° is exactly 0.
        /// </summary>
        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            double a = x.Value / Math.PI - 0.5;
            double b = Math.Floor(Math.Abs(a));
            double e = 1.0E-13;
            if (Math.Abs(a) - b < e)
                return Fraction.num0;
            else
                return (Fraction)Math.Cos(x.Value);
        }

        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x); 
            double a = x.Value / Math.PI;
            double b = Math.Floor(Math.Abs(a));
            double e = 1.0E-13;
            if (Math.Abs(a) - b < e)
                    return Fraction.num0;
                else
                    return (Fraction)Math.Tan(x.Value);
        }

        public static Fraction Asin(Fraction x)
        {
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

        /// <summary>
        /// Degrees-minutes form: 30 and 30 give 30 + 30/60 = 30.5.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            Fraction n = new Fraction(x2.Value, 60);
            n += x1;
            return n;
        }

        /// <summary>
        /// Adds minutes/60 and seconds/3600, so 1, 30, 36 gives 1.51.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            Fraction n = new Fraction(x2.Value, 60);
            Fraction p = new Fraction(x3.Value, 3600);
            n = n+p+x1;
            return n;
        }

        /// <summary>
        /// Factorial, computed as a double; n ≤ 0 gives 1. Non-integers throw MathError.
        /// </summary>
        public static Fraction GiaiThua(Fraction x)
        {
            if (!x.IsInteger) throw new MathError();
	        
            double value = 1;

            int n = Convert.ToInt32(x.Value);

            for (int i = 1; i <= n; i++) value*= (double)i;

            return (Fraction)value;

        }

        /// <summary>
        /// nPr is the product (n−r+1)…n, so 5P2 = 4·5 = 20; r = 0 gives 1.
        /// </summary>
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();

            if (r == Fraction.num0) return (Fraction)1;

            Fraction value = (Fraction)1;
            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i++)
                value *= (Fraction)(double)i;
            return value;
        }

        /// <summary>
        /// nCr = nPr / r!, so 5C2 = 20/2 = 10.
        /// </summary>
        public static Fraction ToHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger) throw new MathError();
            if (!r.IsInteger) throw new MathError();

            if (r == Fraction.num0) return (Fraction)1;

            Fraction a = ChinhHop(n, r);
            Fraction b = GiaiThua(r);
            return a / b;
        }

        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            Fraction r = new Fraction(d.Value, c.Value);
            return r;
        }

        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c)
        {
            // Mixed number a b/c: 1, 1, 2 gives 1.5.
            Fraction n = new Fraction(b.Value, c.Value);
            n += a;
            return n;
        }
    }
}
