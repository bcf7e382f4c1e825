using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
namespace MIVIREX.CoreVCT.InternalProcess
{	
	/// <summary>
	/// Static store of vector values: the shared lettered memories A–F, X, Y and M, plus four
	/// vector slots addressed by ID 0–3.
	/// </summary>
	class StaMemoryVct
	{
		//ToggleValue
		public static bool DisplayDo = false;

		public static Vector Ans;
		
		//Vector Memory
		public static Vector VectorAns;
		public static Vector VectorA;
		public static Vector VectorB;
		public static Vector VectorC;
		
		//Shared Memory
		public static Vector A;
		public static Vector B;
		public static Vector C;
		public static Vector D;
		public static Vector E;
		public static Vector F;
		public static Vector X;
		public static Vector Y;
		private static Vector mM;
		/// <summary>
		/// Setting M also toggles the memory status indicator. It is hidden only when M has one
		/// element whose TuSo is 0, and shown otherwise. Assigning null throws here because n is
		/// read.
		/// </summary>
		public static Vector M
		{
			get{ return mM;}
			set
			{
				mM = value;
				if (mM.n == 1) StaMemory.M = mM.array[0].Value;
				if (mM.n == 1 && mM.array[0].TuSo==0 ) Screen.mStatus.Visible = false;
				else Screen.mStatus.Visible = true;
			}			  
		}

		/// <summary>
		/// Seeds each shared memory from the scalar memory of the same letter, cast through double
		/// into a vector. M goes through its setter, so the indicator is updated as well.
		/// </summary>
		public static void Init()
		{
			A = (Vector)(double)StaMemory.A;
			B = (Vector)(double)StaMemory.B;
			C = (Vector)(double)StaMemory.C;
			D = (Vector)(double)StaMemory.D;
			E = (Vector)(double)StaMemory.E;
			F = (Vector)(double)StaMemory.F;
			X = (Vector)(double)StaMemory.X;
			Y = (Vector)(double)StaMemory.Y;
			M = (Vector)(double)StaMemory.M;
			Ans = Vector.num0;
		}
		
		/// <summary>
		/// Any other style, including None, MAdd and MSub, returns Vector.num0 instead of throwing.
		/// </summary>
		public static Vector popMemory(STOStyle stoStyle)
		{
			switch(stoStyle)
			{
				case STOStyle.A:
					return A;
				case STOStyle.B:
					return B;
				case STOStyle.C:
					return C;
				case STOStyle.D:
					return D;
				case STOStyle.E:
					return E;
				case STOStyle.F:
					return F;
				case STOStyle.X:
					return X;
				case STOStyle.Y:
					return Y;
				case STOStyle.M:
					return M;		
			}
			return Vector.num0;
		}
		/// <summary>
		/// Accepts exactly three characters of the form "(L)". The mapping depends on STOStyle
		/// order, with A..F as 1..6 and X, Y as 7, 8. For example, "(C)" gives 1+2=3. Any other
		/// letter yields None.
		/// </summary>
		public static STOStyle checkToken(string token)//ham check token co phai la bien khong
		{
			if (token.Length != 3) return STOStyle.None;
			if (token[0] != '(') return STOStyle.None;
			if (token[2] != ')') return STOStyle.None;
			if (token[1] >= 'A' && token[1]<= 'F')
			{
				return (STOStyle)(1+token[1]-'A');
			}
			else if (token[1] == 'X' || token[1] == 'Y')
			{
				return (STOStyle)(7+token[1] - 'X');
			}
			else if (token[1]=='M')
			{
				return STOStyle.M;
			}
			return STOStyle.None;
		}
		
		/// <summary>
		/// Recognises "[M+]", "[M-]" and the seven-character "[STO_L]" form. Letters other than X,
		/// Y and M are mapped from A=1 onward with no range check.
		/// </summary>
		public static STOStyle checkSTO(string token)
		{
			if (token == "[M+]") return STOStyle.MAdd;
			if (token	== "[M-]") return STOStyle.MSub;
			if (token.Length != 7) return STOStyle.None;
			if (token.Substring(0,5) != "[STO_") return STOStyle.None;
			if (token[6] != ']') return STOStyle.None;
			if (token[5] == 'X') return STOStyle.X;
			if (token[5] == 'Y') return STOStyle.Y;
			if (token[5] == 'M') return STOStyle.M;
			return (STOStyle)(1+(token[5]-'A'));
		}
		
		/// <summary>
		/// MAdd and MSub accumulate into M through its setter, so the indicator follows the new
		/// total. The lettered styles overwrite, and None changes nothing.
		/// </summary>
		public static void memorySTO(Vector result, STOStyle stoStyle)
		{
			// A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
			if (stoStyle <= STOStyle.Y && result.n == 1) StaMemory.inputMemory(result.array[0].Value, stoStyle.ToString()[0]);
			if (stoStyle ==	STOStyle.MAdd)
			{
				M += result;
				return;
			}
			
			if (stoStyle == STOStyle.MSub)
			{
				M -= result;
				return;
			}
			
			switch (stoStyle)
			{
				case STOStyle.A: A = result; return;
				case STOStyle.B: B = result; return;
				case STOStyle.C: C = result; return;
				case STOStyle.D: D = result; return;
				case STOStyle.E: E = result; return;
				case STOStyle.F: F = result; return;
				case STOStyle.X: X = result; return;
				case STOStyle.Y: Y = result; return;
				case STOStyle.M: M = result; return;
			}
		}
		
		/// <summary>
		/// Same parsing rules as checkToken: exactly "(L)", with A..F giving 1..6, X and Y giving 7
		/// and 8, and M giving M.
		/// </summary>
		public static STOStyle checkEqual(string token)
		{
			if (token.Length != 3) return STOStyle.None;
			if (token[0]!='(') return STOStyle.None;
			if (token[2]!=')') return STOStyle.None;
			if (token[1] >= 'A' && token[1] <= 'F') return (STOStyle)(1+token[1]-'A');
			if (token[1] == 'X' || token[1]=='Y') return (STOStyle)(7 + token[1]-'X');
			if (token[1]=='M') return (STOStyle.M);
			return STOStyle.None;
		}
		
		/// <summary>
		/// IDs 0–2 are A–C and 3 is Ans. Any other ID changes nothing.
		/// </summary>
		public static void DimVector(int VectorID, int n)
		{
			switch(VectorID)
			{
				case 0: VectorA = new Vector(n);break;
				case 1: VectorB = new Vector(n);break;
				case 2: VectorC = new Vector(n);break;
				case 3: VectorAns = new Vector(n);break;
			}
		}
		
		/// <summary>
		/// An unknown ID returns Vector.Vector03D. A slot that was never dimensioned has n
		/// 0.
		/// </summary>
		public static Vector PopVector(int VectorID)
		{
			switch (VectorID)
			{
				case 0: return VectorA;
				case 1: return VectorB;
				case 2: return VectorC;
				case 3: return VectorAns;
			}
			return Vector.Vector03D;
		}
	
		public static void SaveVector(int VectorID,Vector result)
		{
			switch(VectorID)
			{
				case 0: VectorA = result; break;
				case 1: VectorB = result; break;
				case 2: VectorC = result; break;
				case 3: VectorAns = result; break;
			}
		}
		
		/// <summary>
		/// Writes one element in place. The slot must already be dimensioned and iVector must be
		/// inside its length, or the array access throws.
		/// </summary>
		public static void SaveVector(int VectorID, Fraction result, int iVector)
		{
			switch(VectorID)
			{
				case 0: VectorA.array[iVector] = result; break;
				case 1: VectorB.array[iVector] = result; break;
				case 2: VectorC.array[iVector] = result; break;
				case 3: VectorAns.array[iVector]= result; break;
			}
		}
	}
}
