using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREG.InternalProcess
{
	/// <summary>
	/// Summary description for EvalFunction2.
	/// </summary>
	internal class EvalFunction2
	{

		/// <summary>
		/// Applies a unit-prefix token to the operand before it. For example 5 followed by
		/// "&lt;k&gt;" gives 5×10^3 = 5000. Returns false for any other token so Eval can advance.
		/// </summary>
		private static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
		{
			int so;

					if (token[i] == "<T>")			so = 12;
			else	if (token[i] == "<G>")			so =  9;
			else	if (token[i] == "<M>")			so =  6;
			else	if (token[i] == "<k>")			so =  3;
			else	if (token[i] == "<m>")			so = -3;
			else	if (token[i] == "<micro>")		so = -6;
			else	if (token[i] == "<n>")			so = -9;
			else	if (token[i] == "<p>")			so = -12;
			else	if (token[i] == "<f>")			so = -15;
			else									return false;

			// A prefix needs an operand before it.
			if (i < 1) throw new SyntaxError();
			// The "`" marks a value to be shown in degree form. It is stripped so the Fraction
			// constructor gets a plain number.
			if (token[i-1].Contains("`"))
			{				
				token[i-1] = token[i-1].Replace("`","");
			}

			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			// Keeps the operand's "$" or "&" kind on the result token.
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';	
			
			value *= MathFraction.Pow((Fraction)10, (Fraction)so);
			str += value.ToString();
			
			int start = i-1, end = i+1;

			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);

			return true;
		}


		/// <summary>
		/// Folds "a [degree]", "a [degree] b [degree]" or "a [degree] b [degree] c [degree]" into
		/// one value. A second number with no following "[degree]" raises SyntaxError.
		/// </summary>
		private static void EvalDegree(ref string[] token, ref int nToken, ref int i)
		{
			int start = i-1, end = i-1;
			
			string str = "";

			if (token[i-1].Contains("`"))
			{				
				token[i-1] = token[i-1].Replace("`","");
			}

			Fraction valProcessed;
			Fraction a = new Fraction(token[i-1]);
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if (Tokens.CheckToken(token[i-1]) == 2) str += '&';


			if (i+1 < nToken && Tokens.CheckToken(token[i+1]) == 1)
			{
			
				
				if (token[i+1].Contains("`"))
				{				
					token[i+1] = token[i+1].Replace("`","");
				}

				Fraction b = new Fraction(token[i+1]);
				if (i+2 < nToken && token[i+2] == "[degree]")
				{
					if (i+3 < nToken && Tokens.CheckToken(token[i+3]) == 1)
					{
						if (token[i+3].Contains("`"))
						{				
							token[i+3] = token[i+3].Replace("`","");
						}

						Fraction c = new Fraction(token[i+3]);
						if (i+4 < nToken && token[i+4] == "[degree]")
						{
							valProcessed = MathFraction.Degree(a, b, c);
							str += valProcessed.ToString();

							end = i+5;

						}
						else throw new SyntaxError();
					}
					else 
					{
						valProcessed = MathFraction.Degree(a, b);
						str += valProcessed.ToString();
						end = i+3;
					}

					
				}
				else throw new SyntaxError();
			}
			else
			{
					valProcessed = MathFraction.Degree(a);
					str += valProcessed.ToString();
					end = i+1;
			}

			// The "`" suffix lets the result be drawn in degree form again.
			if (valProcessed.CanDrawDegree) str += '`';
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}


		/// <summary>
		/// Each of these postfix operators replaces the operand and the operator token with one
		/// result token. i then still points at the result, so the scan goes on from there.
		/// </summary>
		private static void EvalSquare(ref string[] token, ref int nToken, ref int i)
		{
			if (token[i-1].Contains("`"))
			{				
				token[i-1] = token[i-1].Replace("`","");
			}
				
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';
				
			str += MathFraction.Square(value);
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}

			
		private static void EvalCube(ref string[] token, ref int nToken, ref int i)
		{
			if (token[i-1].Contains("`"))
			{				
				token[i-1] = token[i-1].Replace("`","");
			}
				
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';

			str += MathFraction.Cube(value).ToString();
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}


		private static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
		{
			if (token[i-1].Contains("`"))
			{				
				token[i-1] = token[i-1].Replace("`","");
			}
				
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';

			Fraction one = (Fraction)1;
			Fraction v = one/value;

			
			str += v.ToString();
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}


		private static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
		{
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';
			
			str += MathFraction.GiaiThua(value);
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}
		

		private static void EvalDISTR4(ref string[] token, ref int nToken, ref int i)
		{
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';
			
			// Standardises the operand: (value - MeanX) / REG2X, using the current regression
			// statistics.
			str += ((value - Reg.stat.MeanX)/(Reg.stat.REG2X)).ToString();
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}


		private static void EvalxMu(ref string[] token, ref int nToken, ref int i)
		{
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';
			
			str += (Reg.stat.ToX(value)).ToString();
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}


		private static void EvalyMu(ref string[] token, ref int nToken, ref int i)
		{
			Fraction	value = new Fraction(token[i-1]);
			string		str = "";
			
			if		(Tokens.CheckToken(token[i-1]) == 1) str += '$';
			else if		(Tokens.CheckToken(token[i-1]) == 2) str += '&';
			

			str += (Reg.stat.ToY(value)).ToString();
			
			int start = i-1, end = i+1;
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, str);
		}
		

		/// <summary>
		/// A value marked with the DRG menu's unit (radians is the size of one such unit in
		/// radians) becomes a value in the current angle unit: in RAD, 90 [fDeg] gives π/2.
		/// </summary>
		private static void EvalFAngle(ref string[] token, ref int nToken, ref int i, double radians)
		{
			Fraction d1 = new Fraction(token[i - 1]);
			string s = "";
			if (Tokens.CheckToken(token[i - 1]) == 1) s += "$";
			else if (Tokens.CheckToken(token[i - 1]) == 2) s += "&";
			s += MathFraction.RadianToOther((Fraction)(d1.Value * radians));
			Tokens.RemoveAndReplace(ref token, ref nToken, i - 1, i + 1, s);
		}

		/// <summary>
		/// Left-to-right scan. A handled operator leaves i where it is, because the result token
		/// now sits at i-1.
		/// </summary>
		public static void Eval(ref string[] token, ref int nToken)
		{
			
			for (int i = 0; i < nToken; )
			{
				if (token[i] == "[degree]")			{ EvalDegree(ref token, ref nToken, ref i);			continue; }
				else if (token[i] == "[x²]")		{ EvalSquare(ref token, ref nToken, ref i);			continue; }
				else if (token[i] == "[x³]")		{ EvalCube(ref token, ref nToken, ref i);			continue; }
				else if (token[i] == "[^-1]")		{ EvalNghichDao(ref token, ref nToken, ref i);		continue; }
				else if (token[i] == "[!]")			{ EvalGiaiThua(ref token, ref nToken, ref i);		continue; }
				else if (token[i] == "[DISTR4]")	{ EvalDISTR4(ref token, ref nToken, ref i);			continue; }
				else if (token[i] == "[xMu]")		{ EvalxMu(ref token, ref nToken, ref i);			continue; }
				else if (token[i] == "[yMu]")		{ EvalyMu(ref token, ref nToken, ref i);			continue; }
				else if (token[i] == "[fDeg]")		{ EvalFAngle(ref token, ref nToken, ref i, Math.PI / 180);	continue; }
				else if (token[i] == "[fRad]")		{ EvalFAngle(ref token, ref nToken, ref i, 1);		continue; }
				else if (token[i] == "[fGra]")		{ EvalFAngle(ref token, ref nToken, ref i, Math.PI / 200);	continue; }
				else if (EvalMetric(ref token, ref nToken, ref i))	continue;
				else i++;
			}
			return;
		}
	}
}
