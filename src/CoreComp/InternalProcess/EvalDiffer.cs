using MIVIREX.Exceptions;

namespace MIVIREX.CoreComp.InternalProcess
{
	/// <summary>
	/// Summary description for EvalDiffer.
	/// </summary>
	internal class EvalDiffer
	{

		/// <summary>
		/// Copies the tokens after the opening token at start up to its matching ")" into output.
		/// Nested "(", "[Pol(]", "[Rec(]", "[d/dx(]" and "[S(]" each raise the depth, so an inner
		/// ")" is copied rather than ending the copy.
		/// </summary>
		private static void Copy(string[] input, int nInput, int start, ref int end, 
								ref string[] output, ref int nOutput) 
		{
			nOutput = 0;
			int i = start + 1, namoNgoac = 0;
			
			while (i < nInput && (input[i] != ")" || namoNgoac != 0))
			{	
				if (input[i] == "(")			namoNgoac++;
				else if (input[i] == "[Pol(]")	namoNgoac++;
				else if (input[i] == "[Rec(]")	namoNgoac++;
				else if (input[i] == "[d/dx(]")	namoNgoac++;
				else if (input[i] == "[S(]")	namoNgoac++;

				if (input[i] == ")" && namoNgoac > 0) 
				{
					namoNgoac--;
				}
				output[nOutput++] = input[i];
				i++;
			}
			// end is one past the closing ")" so the whole call, head to bracket, can be replaced;
			// with no closing ")" it is nInput and the call runs to the end of the input.
			if (i < nInput) end = i+1; else end = i; 

			return;
		}


		/// <summary>
		/// Splits the comma-separated arguments into expression, point and optional third argument.
		/// A missing point raises SyntaxError; an empty third argument leaves nOutputC at 0.
		/// </summary>
		private static void CopyDifferPara(string[] input, int nInput, 
			ref string[] outputA, ref int nOutputA, 
			ref string[] outputB, ref int nOutputB, 
			ref string[] outputC, ref int nOutputC)
		{
			nOutputA = 0;
			int i = 0;
			while (i < nInput && input[i]!=",")
			{
				outputA[nOutputA++] = input[i];
				i++;
			}
			nOutputB = 0;
			i++; // bo qua dau , 
			while (i < nInput && input[i]!=",")
			{
				outputB[nOutputB++] = input[i];
				i++;
			}
			nOutputC = 0;
			i++; // bo qua dau , 
			while  (i < nInput)
			{
				outputC[nOutputC++] = input[i];
				i++;
			}
			if (!(nOutputB > 0)) throw new SyntaxError();
		}
		
		
		/// <summary>
		/// Evaluates the "[d/dx(]" call at i and replaces it, through its closing bracket, with a
		/// single "&amp;" value token.
		/// </summary>
		private static void EvalDiffer1(ref string[] token, ref int nToken, ref int i)
		{

			const int MAX_NAP  = 79;
			string[] Z   = new string[MAX_NAP];//Copy bieu thuc sau [d/dx(] vao Z. 
			int nZ = 0;
			int end = 0;
			int start = i;
			Copy(token, nToken, start, ref end, ref Z, ref nZ);


			string[] pp;
			
			//Cac bien luu khi copy parameter
			string[] FORM		= new string[MAX_NAP];
			int nFORM = 0;
			
			pp				= new string[MAX_NAP];
			int npp = 0;
			
			string[] ppp	= new string[MAX_NAP];
			int nppp = 0;
			
			CopyDifferPara(Z, nZ, ref FORM, ref nFORM, ref pp, ref npp, ref ppp, ref nppp);
			Fraction vt = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(pp, npp);
			
			Fraction a;
			// With a third argument it is passed to Differentiate as well; without one the
			// two-argument overload is used.
			if (nppp > 0) //ppp (gia tri epsilon) khac rong
			{
				Fraction vt1 = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(ppp, nppp);
				a = Differentiation.Differentiate(FORM, nFORM, vt, vt1);
			}
			else	//ppp rong
			{
				a = Differentiation.Differentiate(FORM, nFORM, vt);
			}

			string st1 = '&' + a.ToString();
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st1);


			return;
		}


		private static void CopyIntePara(string[] input, int nInput, 
			ref string[] outputA, ref int nOutputA, 
			ref string[] outputB, ref int nOutputB, 
			ref string[] outputC, ref int nOutputC, 
			ref string[] outputD, ref int nOutputD)

		{
			nOutputA = 0;
			int i = 0;
			while (i < nInput && input[i]!=",")
			{
				outputA[nOutputA++] = input[i];
				i++;
			}
			nOutputB = 0;
			i++; // bo qua dau , 
			while (i < nInput && input[i]!=",")
			{
				outputB[nOutputB++] = input[i];
				i++;
			}
			
			nOutputC = 0;
			i++; // bo qua dau , 
			while (i < nInput && input[i]!=",")
			{
				outputC[nOutputC++] = input[i];
				i++;
			}
			nOutputD = 0;
			i++; // bo qua dau , 
			while  (i < nInput)
			{
				outputD[nOutputD++] = input[i];
				i++;
			}
			if (!(nOutputB > 0)) throw new SyntaxError();
			if (!(nOutputC > 0)) throw new SyntaxError();
		}


		/// <summary>
		/// Evaluates the "[S(]" call at i: expression, lower bound, upper bound and an optional n.
		/// The call is replaced by one "&amp;" value token.
		/// </summary>
		private static void EvalInte(ref string[] token, ref int nToken, ref int i)
		{
			const int MAX_NAP  = 79;
			string[] Z   = new string[MAX_NAP];//Copy bieu thuc sau [S(] vao Z. 
			int nZ = 0;
			int end = 0;
			int start = i;
			Copy(token, nToken, start, ref end, ref Z, ref nZ);


			string[] pp;
			
			//Cac bien luu khi copy parameter
			string[] FORM		= new string[MAX_NAP];
			int nFORM = 0;
			
			pp				= new string[MAX_NAP];
			int npp = 0;
			
			string[] ppp	= new string[MAX_NAP];
			int nppp = 0;

			string[] pppp	= new string[MAX_NAP];
			int npppp = 0;
			
			CopyIntePara(Z, nZ, ref FORM, ref nFORM, ref pp, ref npp, ref ppp, ref nppp, ref pppp, ref npppp);
			Fraction a = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(pp, npp);
			Fraction b = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(ppp, nppp);
			bool mul = false;
			// Bounds are swapped so the integrator always gets a <= b. The sign is restored after
			// integration, since swapping the limits negates the integral.
			if (a > b)
			{
				Fraction s = a;
				a = b;
				b = s;
				mul = true;
			}


			Fraction p; 

			if (npppp > 0) 
			{
				Fraction n = MIVIREX.CoreComp.InternalProcess.Eval.EvalString(pppp, npppp);
				// n must be an integer from 1 to 9 and is passed on as 2^n, for example n = 3
				// gives 8.
				if (!n.IsInteger) throw new ArgError();
				if (n < (Fraction)1 || n > (Fraction)9) throw new ArgError();
				n = MathFraction.Pow((Fraction)2, n);
				p = Integration.Eval(FORM, nFORM, a, b, n);
				
			}
			else	
			{
				p = Integration.Eval(FORM, nFORM, a, b);
			}

			if (mul) p = Fraction.num0 - p;

			string st1 = '&' + p.ToString();
			
			Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st1);

			return;
		}
	
		
		/// <summary>
		/// Scans from the end so the innermost or rightmost call is evaluated first. Its token is
		/// replaced at i and everything before i is unchanged, so the scan can continue at i-1.
		/// </summary>
		public static void Eval(ref string[] token, ref int nToken)
		{
			
			for (int i = nToken-1; i >= 0; i--)
			{
				if (token[i] == "[d/dx(]")	{ EvalDiffer1(ref token, ref nToken, ref i);	continue; }
				else if (token[i] == "[S(]")	{ EvalInte(ref token, ref nToken, ref i);		continue; }
			}

			return;
		}
	}
}
