using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreVCT
{
	class MathFraction
	{
		/// <summary>
		/// Mode 1 is degrees, 2 is radians and 3 is grads. Converts a degree value into the current
		/// unit; degrees to grads is times 10/9, so 90 degrees gives 100.
		/// </summary>
		public static Fraction FromDegree(Fraction x)
        {
            double val = 0;
            switch (Config.Configure.Mode)
            {
                case 1: return x;
                case 2:
                    val = x.Value * ((double)Math.PI / 180);
                    break;
                case 3:
                    return x * (Fraction)(Double)10 / (Fraction)(Double)9;
            }
            return (Fraction)val;
        }

        public static Fraction FromRadian(Fraction x)
        {
            double val = 0;
            switch (Config.Configure.Mode)
            {
                case 1:
                    val = x.Value * 180 / (double)Math.PI;
                    break;
                case 2:
                    return x;
                case 3:
                    val = x.Value * (200 / (double) Math.PI);
                    break;
            }
            return (Fraction)val;
        }

        /// <summary>
        /// Converts a grad value into the current unit; grads to degrees is times 9/10.
        /// </summary>
        public static Fraction FromGrad(Fraction x)
        {
            double val = 0;
            switch (Config.Configure.Mode)
            {
                case 1:
                    return x * (Fraction)9 / (Fraction)10;
                case 2:
                    val = x.Value * ((double)Math.PI / 200);
                    break;
                case 3:
                    return x;
            }
            return (Fraction)val;
        }


        /// <summary>
        /// Any unknown mode gives 0.
        /// </summary>
        public static Fraction ToRadian(Fraction x)
        {
            double val = 0;
            switch (Config.Configure.Mode)
            {
                case 1:
                    val = x.Value * ((double)Math.PI / 180);
                    break;
                case 2:
                    val = x.Value;
                    break;
                case 3:
                    val = x.Value * ((double)Math.PI / 200);
                    break;
            }
            return (Fraction)val;
        }

        public static Fraction RadianToOther(Fraction x)
        {
            double val = 0;
            switch (Config.Configure.Mode)
            {
                case 1:
                    val = x.Value * (180 / (double)Math.PI);
                    break;
                case 2:
                    val = x.Value ;
                    break;
                case 3:
                    val = x.Value * (200 / (double)Math.PI);
                    break;
            }
            return (Fraction)val;
        }

		public static Fraction Abs(Fraction x)
        {
            if (x < Fraction.num0) x = -x;
            return x;
        }

        /// <summary>
        /// Works on numerator and denominator separately, as does Pow.
        /// </summary>
        public static Fraction Sqrt(Fraction x)
        {
            return new Fraction(Math.Sqrt(x.TuSo), Math.Sqrt(x.MauSo));
        }

        public static Fraction CubeRoot(Fraction x)
        {
            if (x < Fraction.num0) return -Pow(-x, new Fraction(1, 3));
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

		public static Fraction RootN(Fraction x,Fraction n)
        {
            if (x < Fraction.num0 && n.IsInteger && n.Value % 2 != 0) return -RootN(-x, n);
			return (Fraction)(Pow(x,new Fraction(1.0, n.Value))).Value;
        }
		
		public static Fraction Pow(Fraction a, Fraction x)
        {
            return new Fraction(Math.Pow(a.TuSo, x.Value), Math.Pow(a.MauSo, x.Value));
        }

        public static Fraction Log(Fraction x)
        {
            return (Fraction)(Double)Math.Log10(x.Value);
        }

        public static Fraction Ln(Fraction x)
        {
            return (Fraction)(Double)Math.Log(x.Value);
        }

        public static Fraction EPowX(Fraction x)
        {
            return (Fraction)(Double)Math.Pow(Math.E, x.Value);
        }

        public static Fraction TenPowX(Fraction x)
        {
            return (Fraction)(Double)Math.Pow(10, x.Value);
        }

        /// <summary>
        /// Returns an exact 0 when the angle is within 1e-13 of a multiple of pi, so sin(180
        /// degrees) is 0 and not about 1.2e-16.
        /// </summary>
        public static Fraction Sin(Fraction x)
        {
            x = ToRadian(x);
            double d = x.Value / Math.PI;
            double doubleDump = Math.Floor(Math.Abs(d));
            double dedta = 1E-13;
            if (Math.Abs(d) - doubleDump < dedta) return Fraction.num0;
            return (Fraction)(Double)(Math.Sin(x.Value));
        }

        public static Fraction Cos(Fraction x)
        {
            x = ToRadian(x);
            // The shift by 1/2 puts the zero test on odd multiples of pi/2.
            double d = x.Value / Math.PI - 0.5;
            double doubleDump = Math.Floor(Math.Abs(d));
            double dedta = 1E-13;
            if (Math.Abs(d) - doubleDump < dedta) return Fraction.num0;
            return (Fraction)(Double)(Math.Cos(x.Value));
        }

        public static Fraction Tan(Fraction x)
        {
            x = ToRadian(x);
            double d = x.Value / Math.PI;
            double doubleDump = Math.Floor(Math.Abs(d));
            double dedta = 1E-13;
            // This catches only the multiples of pi.
            if (Math.Abs(d) - doubleDump < dedta) return Fraction.num0;
            return (Fraction)(Double)Math.Tan(x.Value);
        }

        public static Fraction Asin(Fraction x)
        {
            return RadianToOther((Fraction)(Double)Math.Asin(x.Value));
        }

        public static Fraction Acos(Fraction x)
        {
            return RadianToOther((Fraction)(Double)Math.Acos(x.Value));
        }

        public static Fraction Atan(Fraction x)
        {
            return RadianToOther((Fraction)(Double)Math.Atan(x.Value));
        }

		public static Fraction Degree(Fraction x1)
		{
			return x1;
		}
		/// <summary>
		/// Degrees and minutes to decimal degrees; 30 degrees 15 minutes gives 30.25.
		/// </summary>
		public static Fraction Degree(Fraction x1, Fraction x2)
		{
			Fraction minute = new Fraction(x2.Value, 60.0);
			minute = minute + x1;
			return minute;
		}

		public static Fraction Degree(Fraction x1, Fraction x2, Fraction x3)
		{
			Fraction minute = new Fraction(x2.Value, 60.0);
			Fraction second = new Fraction(x3.Value, 3600.0);
			minute = minute + second + x1;
			return minute;
		}

		/// <summary>
		/// Accepts only integers. The product is kept in double, so n=0 or negative n gives 1.
		/// </summary>
		public static Fraction GiaiThua(Fraction x)
		{
			if (x.IsInteger == false) throw new MathError();

			double kq = 1;
			int n = Convert.ToInt32(x.Value);
			for (int i = 1; i <= n; i++)
				kq = kq * i;
			return (Fraction)kq;
		}

		/// <summary>
		/// nPr as the product of n-r+1 through n; 5P2 gives 4*5=20. Both arguments must be
		/// integers, and r=0 gives 1.
		/// </summary>
		public static Fraction ChinhHop(Fraction n, Fraction r)
		{
			if (n.IsInteger == false) throw new MathError();
			if (r.IsInteger == false) throw new MathError();

            if (r == Fraction.num0) return (Fraction)1.0;

			Fraction ketqua = (Fraction)1.0;
			int tmpStart = Convert.ToInt32(n.Value - r.Value + 1);
			int tmpEnd = Convert.ToInt32(n.Value);
			for(int i=tmpStart;i<=tmpEnd;i++)
				ketqua = ketqua * (Fraction)i;
			return ketqua;
		}

		/// <summary>
		/// nCr = nPr / r!; 5C2 gives 20/2=10.
		/// </summary>
		public static Fraction ToHop(Fraction n, Fraction r)
		{
			if (n.IsInteger == false) throw new MathError();
			if (r.IsInteger == false) throw new MathError();

            if (r == Fraction.num0) return (Fraction)1.0;

			Fraction ketqua = ChinhHop(n, r);
			Fraction gt = GiaiThua(r);

			return ketqua / gt;
		}

        public static Fraction PhanSo(Fraction d, Fraction c)
        {
            Fraction fs = new Fraction(d.Value, c.Value); 

            return fs;
        }

        /// <summary>
        /// Mixed fraction a b/c, so 1 2/3 gives 5/3.
        /// </summary>
        public static Fraction PhanSo(Fraction a, Fraction b, Fraction c)
        {
            Fraction d = new Fraction(b.Value, c.Value);

            d = d + a;

            return d;
        }


	}
}
