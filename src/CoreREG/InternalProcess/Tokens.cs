using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREG.InternalProcess {
	/// <summary>
	/// analysis tokens
	/// </summary>
	class Tokens {
		/// <summary>
		/// remove of array (start + 1 - end) numbers, and replace start by another.
		/// </summary>
		/// <param name="token">array of tokens</param>
		/// <param name="nToken">total tokens</param>
		/// <param name="start">start index</param>
		/// <param name="end">end index</param>
		/// <param name="value">new value of char fsrt</param>
		public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value) {
			// The token at start takes the new value and the tokens after end slide left to start
			// + 1; nToken shrinks by end - start - 1, so start=2, end=5 with 10 tokens leaves 8.
			token[start] = value;
			int inteval = end - start - 1;
			nToken += start - end + 1;
			//remove
			for (int i=start + 1;i<nToken;i++)
				token[i] = token[i + inteval];
		}

		/// <summary>
		/// Returns the result of checking tokens
		/// </summary>
		/// <param name="token">token to check</param>
		/// <returns>
		/// 0 is not special token
		/// 1 is number token
		/// 2 is memory token
		/// </returns>
		public static int CheckToken(string token) {
			// Throws on an empty string, since token[0] is read without a length check.
			if (token[0] == '$') return 1;
			else if (token[0] == '&') return 2;
			else return 0;
		}

		/// <summary>
		/// Determines whether the specified string is a below digit character; otherwise, false.
		/// </summary>
		/// <param name="st">The string to test.</param>
		private static bool CheckCharNumberBelow(string st) {
			// Accepts digits plus '-', '.' and 'E', so it continues a number already begun,
			// including an exponent sign as in 1.5E-3.
			if (st.Length != 1) return false;
			else if (StringComparer.Ordinal.Compare(st, "0") >= 0 && StringComparer.Ordinal.Compare(st, "9") <= 0) return true;
			else if (st == "-") return true; else if (st == ".") return true;
			else if (st == "E") return true;
			else return false;
		}

		/// <summary>
		/// Determines whether the specified string is a number character; otherwise, false.
		/// </summary>
		/// <param name="st">The string to test.</param>
		private static bool CheckCharNumber(string st) {
			// Only a digit or '.' may begin a number; '-' and 'E' are handled separately by the
			// caller.
			if (st.Length != 1) return false;
			else if (StringComparer.Ordinal.Compare(st, "0") >= 0 && StringComparer.Ordinal.Compare(st, "9") <= 0) return true;
			else if (st == ".") return true;
			else return false;
		}

		/// <summary>
		/// convert to number from position i.
		/// add position of last number to i.
		/// </summary>
		/// <returns>string number</returns>
		private static string ConvertToNumber(string[] input, int nInput, ref int i) {
			// The first character is taken without testing, so the caller must already have
			// checked it starts a number; i ends one past the last number character.
			string resultst = input[i++];
			while (i < nInput && CheckCharNumberBelow(input[i])) {
				resultst += input[i++];
			}
			return resultst;
		}

		/// <summary>
		/// Because E don't have muliplier, and digit on E, so add 1 to before E.
		/// </summary>
		/// <returns>string number</returns>
		private static string ConvertToNumberExp(string[] input, int nInput, ref int i) {
			// A leading "1" makes a bare exponent parse, so "E","3" becomes "1E3" = 1000.
			string resultst = "1" + input[i++];
			while (i < nInput && CheckCharNumberBelow(input[i])) {
				resultst += input[i++];
			}
			return resultst;
		}

		/// <summary>
		/// convert number to $...
		/// </summary>
		/// <param name="input">input tokens</param>
		/// <param name="nInput">count of input</param>
		/// <param name="output">output tokens</param>
		/// <param name="nOutput">count of output</param>
		public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput) {
			// Output must be at least as long as the input, since each input token yields at most
			// one output token.
			nOutput = 0;
			for (int i = 0; i < nInput; ) {
				if (CheckCharNumber(input[i])) {
					// EvalOperand already starts its result with '$', so number tokens here begin
					// with "$$".
					output[nOutput++] = "$" + EvalOperand(ConvertToNumber(input, nInput, ref i));
				} else if (input[i] == "E") {
					output[nOutput++] = "$" + EvalOperand(ConvertToNumberExp(input, nInput, ref i));
				} else {
					output[nOutput++] = input[i++];
				}
			}
		}

		/// <summary>
		/// convert a number to satandard format.
		/// sample 0001230->$1.230000000E+003
		/// </summary>
		public static string EvalOperand(string operand) {
			string result = "$";
			// check format, example -.1E2 -.E
			try {
				double a = Convert.ToDouble(operand);
			} catch {
				throw new MathError();
			}
			// "E15" gives 16 significant digits; removing from index 11 keeps 10 significant
			// digits for positives, so 1230 gives 1.230000000E+003, but a leading '-' uses one of
			// those 11 characters and leaves 9.
			string st = Convert.ToDouble(operand).ToString("E15");
			char[] separator = { 'E' };
			string[] split = st.Split(separator);
			split[0] = split[0].Remove(11);
			result += split[0] + "E" + split[1];
			return result;
		}
	}
}
