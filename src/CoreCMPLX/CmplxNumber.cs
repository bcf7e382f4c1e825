/*
 * A complex number value type whose real and imaginary parts are Fraction values, built from a
 * real number, a Fraction, a polar edge and angle pair, or a text form. Edge and Angle give the
 * polar view through MathFaction, so the angle unit follows MathFaction.RadianToOther. Every
 * constructor sets inDaiSo and inDegree to -1, while the operators build their results from
 * default or unassigned structs and leave both at 0.
 */
using MIVIREX.Exceptions;
using System;

namespace MIVIREX.CoreCMPLX
{
	public struct CmplxNumber
	{

		public static CmplxNumber num0
		{
			get { return ((CmplxNumber)0d); }
		}

		private Fraction mReal;
		public Fraction Real
		{
			get { return (mReal); }
			set { mReal = value; }
		}

		private Fraction mImage;
		public Fraction Image
		{
			get { return (mImage); }
			set { mImage = value; }
		}

		///<summary>
		/// Vẽ được khi và chỉ khi CmploxNumber là thục
		///</summary>
		public bool CanDrawDegree
		{
			get
			{
				// Only a number whose imaginary part is exactly zero can be drawn, and then the
				// real part decides.
				if (Image != Fraction.num0)
					return false;
				else
					return Real.CanDrawDegree;
			}
		}

		public Fraction Edge
		{
			get { return (MathFaction.Sqrt(mReal * mReal + mImage * mImage)); }
		}

		public Fraction Angle
		{
			get
			{
				// A zero real part returns a quarter turn by the sign of the imaginary part, or 0.
				if (mReal == Fraction.num0)
					return MathFaction.RadianToOther(Math.Sign(mImage.Value) * Math.PI / 2);
				else
				{
					Fraction Get = MathFaction.Atan(mImage / mReal);
					// Atan only covers half the plane, so for a negative real part the result is
					// moved a half turn in the angle unit into the correct half; e.g. -1+1i gives
					// -45+180 = 135 in degrees.
					if (mReal < Fraction.num0)
					{
						if (Get <= Fraction.num0)
							return Get + MathFaction.RadianToOther(Math.PI);
						else
							return Get - MathFaction.RadianToOther(Math.PI);
					}
					else
						return Get;
				}
			}
		}

		public int inDegree;
		public int inDaiSo;

		public CmplxNumber Conjunction
		{
			get
			{
				CmplxNumber Get = new CmplxNumber();
				Get.Real = Real;
				Get.Image = -Image;
				return Get;
			}
		}

		public CmplxNumber(string st)
		{
			try
			{
				// The first two characters are dropped and the rest must split on '$' into exactly
				// two parts, real then imaginary. Any failure, including the MathError for a
				// magnitude above 9.999999999E+99, is caught and rethrown as SyntaxError.
				st = st.Remove(0, 2);

				string[] st2 = st.Split('$');
				if (st2.Length != 2)
					throw (new SyntaxError());

				mReal = Fraction.ConvertToFraction(st2[0]);
				mImage = Fraction.ConvertToFraction(st2[1]);

				if (Math.Abs(mReal.Value) > 9.999999999E+99)
					throw new MathError();

				if (Math.Abs(mImage.Value) > 9.999999999E+99)
					throw new MathError();

				inDaiSo = -1;
				inDegree = -1;
			}
			catch
			{
				throw (new SyntaxError());
			}
		}
		public CmplxNumber(Fraction x)
		{
			mReal = x;
			mImage = (Fraction)0d;
			inDaiSo = -1;
			inDegree = -1;
		}

		public CmplxNumber(double x)
		{
			mReal = (Fraction)x;
			mImage = (Fraction)0d;
			inDaiSo = -1;
			inDegree = -1;
		}

		/// <summary>
		/// Edge is scaled by MathFaction.Cos and Sin of the angle, so the angle must be in the unit
		/// those methods expect.
		/// </summary>
		public CmplxNumber(Fraction edge, Fraction angle)
		{
			mReal = edge * MathFaction.Cos(angle);
			mImage = edge * MathFaction.Sin(angle);
			inDaiSo = -1;
			inDegree = -1;
		}

		public static explicit operator CmplxNumber(Fraction x)
		{
			return (new CmplxNumber(x));
		}

		public static implicit operator CmplxNumber(double x)
		{
			return (new CmplxNumber(x));
		}

		public static CmplxNumber operator +(CmplxNumber left, CmplxNumber right)
		{
			CmplxNumber Get = new CmplxNumber();

			Get.mImage = left.mImage + right.mImage;
			Get.mReal = left.mReal + right.mReal;

			return Get;
		}

		public static CmplxNumber operator -(CmplxNumber left, CmplxNumber right)
		{

			CmplxNumber Get = new CmplxNumber();

			Get.mImage = left.mImage - right.mImage;
			Get.mReal = left.mReal - right.mReal;

			return Get;
		}

		/// <summary>
		/// Uses (a+bi)(c+di) = (ac-bd) + (ad+bc)i. For example, (1+2i)(3+4i) gives 3-8 = -5 and 4+6
		/// = 10, so -5+10i.
		/// </summary>
		public static CmplxNumber operator *(CmplxNumber left, CmplxNumber right)
		{

			CmplxNumber Get = new CmplxNumber();

			Get.mReal = left.mReal * right.mReal - left.mImage * right.mImage;
			Get.mImage = left.mReal * right.mImage + left.mImage * right.mReal;

			return Get;
		}

		/// <summary>
		/// Multiplies by the conjugate and divides by c²+d². For example, (1+2i)/(1+1i) has Div 2,
		/// real part (1+2)/2 = 1.5 and imaginary part (2-1)/2 = 0.5. The zero check runs first, so
		/// Div is never zero.
		/// </summary>
		public static CmplxNumber operator /(CmplxNumber left, CmplxNumber right)
		{
			if (right == CmplxNumber.num0)
			{
				throw new MathError();
			}

			CmplxNumber Get;
			Get.inDaiSo = 0;
			Get.inDegree = 0;
			Fraction Div = right.mReal * right.mReal + right.mImage * right.mImage;

			Get.mReal = (left.mReal * right.mReal + left.mImage * right.mImage) / Div;
			Get.mImage = (right.mReal * left.mImage - left.mReal * right.mImage) / Div;

			return Get;
		}

		/// <summary>
		/// Both parts are compared exactly with Fraction equality, and inDegree and inDaiSo are
		/// ignored.
		/// </summary>
		public static bool operator ==(CmplxNumber left, CmplxNumber right)
		{
			if (left.mReal == right.mReal && left.mImage == right.mImage)
			{
				return true;
			}
			else
				return false;
		}

		public static bool operator !=(CmplxNumber left, CmplxNumber right)
		{
			if (left.mReal == right.mReal && left.mImage == right.mImage)
			{
				return false;
			}
			else
				return true;
		}

		public override string ToString()
		{
			// The two parts are joined with no separator, so any sign or marker comes from
			// Fraction.ToString.
			return (mReal.ToString() + mImage.ToString());
		}

	}
}
