using MIVIREX.Memory;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreComp.InternalProcess {
	/// <summary>
	/// manage static memories.
	/// </summary>
	class StaMemoryComp {
		public static bool DisplayDo;
		public static Fraction Ans;

		public static Fraction A;
		public static Fraction B;
		public static Fraction C;
		public static Fraction D;
		public static Fraction E;
		public static Fraction F;
		public static Fraction X;
		public static Fraction Y;
		private static Fraction mM;
		public static Fraction M {
			get { return mM; }
			set {
				mM = value;
				StaMemory.M = mM.Value;
				// display status M
				DisplayScreen.Screen.mStatus.Visible = (mM != (Fraction)0d);
			}
		}

		/// <summary>
		/// Initialization.
		/// Copy memories to internal memorie.
		/// </summary>
		public static void Init() {
			// Values come from StaMemory through double, so anything beyond double precision in
			// StaMemory is lost.
			A = (Fraction)(double)StaMemory.A;
			B = (Fraction)(double)StaMemory.B;
			C = (Fraction)(double)StaMemory.C;
			D = (Fraction)(double)StaMemory.D;
			E = (Fraction)(double)StaMemory.E;
			F = (Fraction)(double)StaMemory.F;
			X = (Fraction)(double)StaMemory.X;
			Y = (Fraction)(double)StaMemory.Y;
			// M is set through its property so the indicator is refreshed on init.
			M = (Fraction)(double)StaMemory.M;
			Ans = (Fraction)(double)StaMemory.Ans;
		}

		/// <summary>
		/// Pops memory by STOStyle.
		/// </summary>
		/// <returns>the memory</returns>
		public static Fraction popMemory(STOStyle stoStyle) {
			switch (stoStyle) {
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
			// Any style that is not a single memory, such as MAdd or None, reads as zero.
			return Fraction.num0;
		}

		/// <summary>
		/// Checks the token, whether it is a memory.
		/// </summary>
		/// <param name="token">the token</param>
		/// <returns>the style of memory</returns>
		public static STOStyle checkToken(string token) {
			if (token.Length != 3) return STOStyle.None;
			if (token[0] != '(') return STOStyle.None;
			if (token[2] != ')') return STOStyle.None;
			// Maps A..F to enum values 1..6 and X, Y to 7, 8; this relies on the order of
			// STOStyle.
			if (token[1] >= 'A' && token[1] <= 'F') return (STOStyle)(token[1] - 'A' + 1);
			if (token[1] == 'X' || token[1] == 'Y') return (STOStyle)(token[1] - 'X' + 7);
			if (token[1] == 'M') return STOStyle.M;
			return STOStyle.None;
		}

		/// <summary>
		/// Checks the token sto, whether it is a memory.
		/// </summary>
		/// <param name="token">the token</param>
		/// <returns>style of memory</returns>
		public static STOStyle checkSTO(string token) {
			if (token == "[M+]") return STOStyle.MAdd;
			if (token == "[M-]") return STOStyle.MSub;
			// Only the form "[STO_?]" with one letter is accepted; M+ and M- are matched above.
			if (token.Length != 7) return STOStyle.None;
			if (token.Substring(0, 5) != "[STO_") return STOStyle.None;
			if (token[6] != ']') return STOStyle.None;
			if (token[5] == 'X') return STOStyle.X;
			if (token[5] == 'Y') return STOStyle.Y;
			if (token[5] == 'M') return STOStyle.M;
			// Any other letter is mapped by its offset from 'A' without checking its range.
			return (STOStyle)(token[5] - 'A' + 1);
		}

		/// <summary>
		/// Does STO result to memory
		/// </summary>
		/// <param name="result">result</param>
		/// <param name="stoStyle">style</param>
		public static void memorySTO(Fraction result, STOStyle stoStyle) {
			// A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
			if (stoStyle <= STOStyle.Y) StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
			// M+ and M- go through the M property, so the indicator updates with the new sum.
			if (stoStyle == STOStyle.MAdd) {
				M += result;
				return;
			} else if (stoStyle == STOStyle.MSub) {
				M -= result;
				return;
			}
			switch (stoStyle) {
				case STOStyle.A:
					A = result;
					break;
				case STOStyle.B:
					B = result;
					break;
				case STOStyle.C:
					C = result;
					break;
				case STOStyle.D:
					D = result;
					break;
				case STOStyle.E:
					E = result;
					break;
				case STOStyle.F:
					F = result;
					break;
				case STOStyle.X:
					X = result;
					break;
				case STOStyle.Y:
					Y = result;
					break;
				case STOStyle.M:
					M = result;
					break;
			}
		}

		/// <summary>
		/// Checks the token of (=), whether it is a memory.
		/// </summary>
		/// <param name="token">the token</param>
		/// <returns>style of memory</returns>
		public static STOStyle checkEqual(string token) {
			// Same matching as checkToken: the left side of an assignment like "(A)".
			if (token.Length != 3) return STOStyle.None;
			if (token[0] != '(') return STOStyle.None;
			if (token[2] != ')') return STOStyle.None;
			if (token[1] >= 'A' && token[1] <= 'F') return (STOStyle)(token[1] - 'A' + 1);
			if (token[1] == 'X' || token[1] == 'Y') return (STOStyle)(token[1] - 'X' + 7);
			if (token[1] == 'M') return STOStyle.M;
			return STOStyle.None;
		}
	}
}
