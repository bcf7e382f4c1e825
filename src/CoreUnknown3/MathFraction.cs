using System;

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Fraction maths for the calculator. The angle mode in Config.Configure.Mode is 1 for degrees,
    /// 2 for radians and 3 for grads; any other value makes the conversions return 0.
    /// </summary>
    class MathFraction
    {

        #region  Chuyen doi Sang Donvi Do
        /// <summary>
        /// Converts a value entered in degrees into the current mode. For example, in grads 90
        /// becomes 90·10/9 = 100, kept exact as a fraction.
        /// </summary>
        public static Fraction FromDegree(Fraction x)
        {
            double result = 0.0;            
            switch (MIVIREX.Config.Configure.Mode)
            {                
                case 1:
                    return x; 
                case 2:
                    // The factor is π/180, so 180 becomes about 3.14159.
                    result = x.Value * 0.017453292519943295;
                    break;
                case 3:
                    return x * (Fraction)10 / (Fraction)9;
            }
            return (Fraction)result;

        }
        public static Fraction FromRadian(Fraction x)
        {
            double result = 0;
            
            switch (MIVIREX.Config.Configure.Mode)
            {
                case 1:
                    result = x.Value * 180 / Math.PI;
                    break;
                case 2:
                    return x; 
                case 3:
                    // The factor is 200/π, so π/2 radians becomes 100 grads.
                    result =  x.Value * 63.66197723675813;
                    break;
            }
            return (Fraction)result;
        }
        public static Fraction FromGrad(Fraction x)
        {
            double result = 0.0;
            
            switch (MIVIREX.Config.Configure.Mode)
            {
                case 1:
                    // 9/10 converts grads to degrees, so 100 grads becomes 90.
                    return  x * (Fraction)9 / (Fraction)10;
                case 2:
                    result = x.Value * 0.015707963267948967;
                    break;
                case 3:
                    return x;
            }            
            return (Fraction)result;
        }
        /// <summary>
        /// Converts from the current mode into radians so the results can be fed to Math trig
        /// functions; the result goes through a double and loses exactness.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            double result = 0.0;
            
            switch (MIVIREX.Config.Configure.Mode)
            {
                case 1:
                    result =  x.Value * 0.017453292519943295;
                    break;
                case 2:
                    result = x.Value;
                    break;
                case 3:
                    result =  x.Value * 0.015707963267948967;
                    break;
            }
            return (Fraction)result;
        }
        /// <summary>
        /// Converts the output of an inverse trig function back into the current mode, using 180/π
        /// for degrees and 200/π for grads.
        /// </summary>
        public static Fraction RadianToOther(Fraction x)
        {
            double result = 0.0;
            switch (MIVIREX.Config.Configure.Mode)
            {
                case 1:
                    result = x.Value * 57.29577951308232;
                    break;
                case 2:
                    result = x.Value;
                    break;
                case 3:
                    result = x.Value * 63.66197723675813;
                    break;
            }
            return (Fraction)result;
        }
        #endregion
        #region  Cac ham toan hoc~
        public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0)
                x = -x;            
            return x;
        }
        public static Fraction Sqrt(Fraction x)
        {
            if (x < Fraction.num0)
                throw new MIVIREX.Exceptions.MathError();
            // Roots the numerator and denominator separately, so √(9/4) is 3/2; the Fraction
            // constructor receives non-integer parts when they are not perfect squares.
            Fraction result = new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
            
            return result;
        }
        public static Fraction CubeRoot(Fraction x)
        {
            if (x < Fraction.num0) return -Pow(-x, new Fraction(1, 3));
            return Pow(x, new Fraction(1, 3));
        }
        public static Fraction Square(Fraction x)
        {
            return x * x ;
        }
        public static Fraction Cube(Fraction x)
        {
            return x * x * x;
        }
        public static Fraction RootN(Fraction x, Fraction n)
        {
            // Pow treats 1/n as a fraction with a double denominator, so n = 0 gives 1/0.
            if (x < Fraction.num0 && n.IsInteger && n.Value % 2 != 0) return -RootN(-x, n);
            return (Fraction)Pow(x, new Fraction(1, n.Value)).Value;
        }
        public static Fraction Pow(Fraction a, Fraction x)
        {
            // Raises numerator and denominator separately, so (4/9)^(1/2) = 2/3.
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo,x.Value));
        }
        public static Fraction Log(Fraction x)
        {
            Fraction result = (Fraction)Math.Log10(x.Value);
            return result;
        }
        public static Fraction Ln(Fraction x)
        {
            if (x <= Fraction.num0)
                throw new MIVIREX.Exceptions.MathError();
            Fraction result = (Fraction)Math.Log(x.Value);
            
            return result;
        }
        public static Fraction EPowX(Fraction x)
        {
            Fraction result = (Fraction)Math.Pow(Math.E ,x.Value);
            return result;
        }
        public static Fraction TenPowX(Fraction x)
        {
            Fraction result = (Fraction)Math.Pow(10, x.Value);
            return result;
        }

        #endregion
        #region Cac ham luong giac
        /// <summary>
        /// Multiples of π return an exact zero, so sin 180° is 0 rather than about 1.2e-16; the
        /// 1e-13 tolerance only catches values just above an integer multiple.
        /// </summary>
        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            double testnOnPI = x.Value / Math.PI;
            double kTest = Math.Floor(Math.Abs(testnOnPI));
            double epsilon = 0.0000000000001;
            if (Math.Abs(testnOnPI) - kTest < epsilon)
                return Fraction.num0;
            Fraction result = (Fraction)Math.Sin(x.Value);            
            return result;
        }
        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            // Subtracting 0.5 makes cos test for odd multiples of π/2, so cos 90° and cos 270°
            // return exactly 0.
            double testnOnPI = x.Value / Math.PI - 0.5;
            double kTest = Math.Floor(Math.Abs(testnOnPI));
            double epsilon = 0.0000000000001;
            if (Math.Abs(testnOnPI) - kTest < epsilon)
                return Fraction.num0;
            Fraction result = (Fraction)Math.Cos(x.Value);
            return result;
        }
        /// <summary>
        /// Multiples of π give exactly 0; odd multiples of π/2 are not caught here and go to
        /// Math.Tan.
        /// </summary>
        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);
            double testnOnPI = x.Value / Math.PI;
            double kTest = Math.Floor(Math.Abs(testnOnPI));
            double epsilon = 0.0000000000001; ;
            // Neu tan x = n*180
            if (Math.Abs(testnOnPI) - kTest < epsilon)
                return Fraction.num0;
            Fraction result = (Fraction)Math.Tan(x.Value);            
            return result;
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
        #endregion


        #region Don vi do va~ thay doi dau'
        public static Fraction Degree(Fraction x1)
        {
            return x1;
        }
        /// <summary>
        /// Degrees and minutes to decimal degrees: 30° 15′ gives 30 + 15/60 = 30.25.
        /// </summary>
        public static Fraction Degree(Fraction x1, Fraction x2)
        {
            Fraction result = new Fraction(x2.Value, 60);
            result += x1;
            return result;
        }
        public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
        {
            Fraction t2 = new Fraction(x2.Value, 60);
            // Seconds are divided by 3600, so 10° 30′ 36″ gives 10 + 0.5 + 0.01 = 10.51.
            Fraction t3 = new Fraction(x3.Value, 60 * 60);
            t2 = t2 + t3 + x1;
            return t2;
        }        
        #endregion

        #region Giai tich to hop
        /// <summary>
        /// Factorial accumulated in a double; 0! is 1 because the loop does not run. Only integers
        /// are accepted.
        /// </summary>
        public static Fraction GiaiThua(Fraction x)
        {
            if (!x.IsInteger)
                throw (new Exceptions.MathError());
            double result = 1.0;
            for (int i = 1; i <= Convert.ToInt32(x.Value); i++)
                result *= i;
            return (Fraction)result;
        }
        /// <summary>
        /// nPr is the product from n−r+1 up to n; for example 5P2 = 4·5 = 20. r = 0 returns 1
        /// early.
        /// </summary>
        public static Fraction ChinhHop(Fraction n, Fraction r)
        {
            if (!n.IsInteger)
                throw (new Exceptions.MathError());
            if (!r.IsInteger)
                throw (new Exceptions.MathError());
            if (r == Fraction.num0)
                return (Fraction)1;
            Fraction result = (Fraction)1;
            for (int i = Convert.ToInt32(n.Value - r.Value + 1); i <= Convert.ToInt32(n.Value); i++)
                result *= (Fraction)i;
            return result;
        }
        public static Fraction ToHop( Fraction n, Fraction r)
        {
            if (!n.IsInteger)
                throw (new Exceptions.MathError());
            if (!r.IsInteger)
                throw (new Exceptions.MathError());
            if (r == Fraction.num0)
                return (Fraction)1;
            // nCr = nPr / r!, so 5C2 = 20/2 = 10.
            Fraction result = MathFraction.ChinhHop(n, r);
            Fraction t = MathFraction.GiaiThua(r);
            result /= t;
            return result;
        }
        #endregion
        #region Phan so

        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            Fraction result = new Fraction(d.Value, c.Value);
            return result;
        }
        /// <summary>
        /// Mixed fraction a b/c: 2, 1, 3 gives 1/3 + 2 = 7/3.
        /// </summary>
        public static Fraction PhanSo( Fraction a, Fraction b, Fraction c)
        {
            
            Fraction result = new Fraction(b.Value, c.Value);
            result += a;
            return result;
        }   
        #endregion
        #region Cac ham hyperbolic
        public static Fraction Sinh(Fraction a)
        {
            return (Fraction)Math.Sinh(a.Value);
        }
        public static Fraction Cosh(Fraction a)
        {
            return (Fraction)Math.Cosh(a.Value);
        }
        public static Fraction Tanh(Fraction a)
        {
            return (Fraction)Math.Tanh(a.Value);
        }
        public static Fraction Asinh(Fraction a)
        {
            // asinh(a) = ln(a + √(a²+1)), built from Sqrt and Ln.
            if (a < Fraction.num0) return -Asinh(-a);
            Fraction result = a + Sqrt(a * a + (Fraction)1) ;
            result = Ln(result);
            return result;
        }
        public static Fraction Acosh(Fraction a)
        {
            // acosh(a) = ln(a + √(a²−1)); Sqrt throws MathError when |a| < 1.
            Fraction result = a + Sqrt(a*a-(Fraction)1);
            result = Ln(result);
            return result;
        }
        public static Fraction Atanh(Fraction a)
        {
            // atanh(a) = ½·ln((1+a)/(1−a)); a = 1 divides by zero inside the Fraction arithmetic.
            Fraction result = ((Fraction)1 + a) /((Fraction)1- a);
            result = Ln(result);
            result /= (Fraction)2;
            return result;
        }
        #endregion

    }
}
