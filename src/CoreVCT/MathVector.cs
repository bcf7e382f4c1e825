/*
 * Wraps single-component Vector values around scalar Fraction math, so vector expressions can use
 * roots, powers, logarithms, trigonometry, angle entry and fractions. Nearly every method first
 * checks each argument's component count n and throws MathError when a vector has too many
 * components. It then passes array[0] to a MathFraction routine or to Fraction arithmetic, and
 * turns the result back into a Vector by explicit cast or by the Vector constructor. AbsVct is the
 * one method that reads every component, while Square and Cube call no MathFraction routine and
 * work through the Vector multiplication operator. The class holds no state, so calls may come in
 * any order.
 */
using Fraction = MIVIREX.CoreMAT.Fraction;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT
{
    public class MathVector
    {
        public static Vector FromDegree(Vector x)
        {
            // Angle conversions need exactly one component.
            if (x.n != 1) throw new MathError();
            // The Fraction returned by MathFraction.FromDegree goes back into a Vector through an
            // explicit cast, and FromRadian and FromGrad follow the same shape.
            return (Vector)MathFraction.FromDegree(x.array[0]);
        }

        public static Vector FromRadian(Vector x)
        {
            if (x.n != 1) throw new MathError();
            return (Vector)MathFraction.FromRadian(x.array[0]);
        }

        public static Vector FromGrad(Vector x)
        {
            if (x.n != 1) throw new MathError();
            return (Vector)MathFraction.FromGrad(x.array[0]);
        }

        /// <summary>
        /// Euclidean length: the square root of the sum of squared components. For (3,4) it gives
        /// 5.
        /// </summary>
        public static Vector AbsVct(Vector x)
        {
            Fraction sum = Fraction.num0;
            for (int i = 0; i < x.n; i++)
                sum += MathFraction.Square(x.array[i]);
            sum = MathFraction.Sqrt(sum);
            return new Vector(sum);
        }

        public static Vector Sqrt(Vector x)
        {
            // Scalar-only functions reject any vector with more than one component.
            if (x.n > 1) throw new MathError();
            // Sqrt and CubeRoot build their result with the Vector constructor, while most other
            // wrappers here cast the returned Fraction instead.
            return new Vector(MathFraction.Sqrt(x.array[0]));
        }

        public static Vector CubeRoot(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return new Vector(MathFraction.CubeRoot(x.array[0]));
        }

        public static Vector Square(Vector x)
        {
            // This uses the Vector * operator rather than MathFraction, so no component-count
            // check is made here, and a multi-component argument gets whatever that operator does
            // with it.
            return x * x;
        }

        public static Vector Cube(Vector x)
        {
            // The product evaluates left to right as (x * x) * x, again with no component-count
            // check.
            return x * x * x;
        }

        public static Vector RootN(Vector x, Vector n)
        {
            if (x.n > 1) throw new MathError();
            if (n.n > 1) throw new MathError();
            // Both x and n must be single values, and the first component of each goes to
            // MathFraction.RootN, with x passed first.
            return new Vector(MathFraction.RootN(x.array[0], n.array[0]));
        }

        public static Vector Pow(Vector x, Vector y)
        {
            if (x.n > 1) throw new MathError();
            if (y.n > 1) throw new MathError();
            return (Vector)MathFraction.Pow(x.array[0], y.array[0]);
        }

        public static Vector Log(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Log(x.array[0]);
        }

        public static Vector Ln(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Ln(x.array[0]);
        }

        public static Vector EPowX(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.EPowX(x.array[0]);
        }

        public static Vector TenPowX(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.TenPowX(x.array[0]);
        }

        public static Vector Sin(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Sin(x.array[0]);
        }

        public static Vector Cos(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Cos(x.array[0]);
        }

        public static Vector Tan(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Tan(x.array[0]);
        }

        public static Vector Asin(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Asin(x.array[0]);
        }

        public static Vector Acos(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Acos(x.array[0]);
        }

        public static Vector Atan(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.Atan(x.array[0]);
        }

        public static Vector Degree(Vector x1)
        {
            if (x1.n > 1) throw new MathError();
            // The same Vector instance that was passed in is returned, so a single value is taken
            // as whole degrees with nothing added.
            return x1;
        }

        public static Vector Degree(Vector x1, Vector x2)
        {
            if (x1.n > 1) throw new MathError();
            if (x2.n > 1) throw new MathError();
            // Degrees, minutes: x1 + x2/60. For 1 and 30 it gives 1.5.
            Vector res = new Vector(x2.array[0] / (Fraction)60.0);
            // The minutes part is built first and x1 is then added with the Vector + operator, so
            // the result comes out as a Vector sum.
            res += x1;
            return res;
        }

        public static Vector Degree(Vector x1, Vector x2, Vector x3)
        {
            if (x1.n > 1) throw new MathError();
            if (x2.n > 1) throw new MathError();
            if (x3.n > 1) throw new MathError();
            // Degrees, minutes, seconds: x1 + x2/60 + x3/3600.
            Vector minutes = new Vector(x2.array[0] / (Fraction)60.0);
            Vector seconds = new Vector(x3.array[0] / (Fraction)3600.0);
            // For example, 1, 30 and 36 give 1 + 0.5 + 0.01, which is 1.51.
            minutes = minutes + seconds + x1;
            return minutes;
        }

        public static Vector GiaiThua(Vector x)
        {
            if (x.n > 1) throw new MathError();
            return (Vector)MathFraction.GiaiThua(x.array[0]);
        }

        public static Vector PhanSo(Vector d, Vector c)
        {
            if (d.n > 1) throw new MathError();
            if (c.n > 1) throw new MathError();
            // Builds the fraction from the Value of each part.
            Fraction res = new Fraction(d.array[0].Value, c.array[0].Value);
            return (Vector)res;
        }

        public static Vector PhanSo(Vector a, Vector b, Vector c)
        {
            if (a.n > 1) throw new MathError();
            if (b.n > 1) throw new MathError();
            if (c.n > 1) throw new MathError();
            // Mixed number a b/c = a + b/c.
            Fraction res = new Fraction(b.array[0].Value, c.array[0].Value);
            // For example, 2, 1 and 4 give 1/4, and adding 2 yields 9/4, which is 2.25. Here
            // a.array[0] is added as a Fraction itself, not through its Value.
            res += a.array[0];
            return (Vector)res;
        }

        public static Vector ChinhHop(Vector n, Vector r)
        {
            if (n.n > 1) throw new MathError();
            if (r.n > 1) throw new MathError();
            return (Vector)MathFraction.ChinhHop(n.array[0], r.array[0]);
        }

        public static Vector ToHop(Vector n, Vector r)
        {
            if (n.n > 1) throw new MathError();
            if (r.n > 1) throw new MathError();
            return (Vector)MathFraction.ToHop(n.array[0], r.array[0]);
        }

        public static Vector NghichDao(Vector x)
        {
            if (x.n > 1) throw new MathError();
            // The single component divides 1 using Fraction division, so for 4 the result is 0.25.
            return (Vector)((Fraction)1.0 / x.array[0]);
        }
    }
}
