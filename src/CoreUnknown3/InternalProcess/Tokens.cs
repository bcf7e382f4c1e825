using System;

using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
	/// <summary>
	/// Summary description for Tokens.
	/// </summary>
	internal class Tokens
	{
		public Tokens()
		{
		}


		/// <summary>
		/// Replaces token[start..end-1] with value and shifts the tail left. For example start 2,
		/// end 5 in 8 tokens gives k = 2 and nToken = 6.
		/// </summary>
		public static void RemoveAndReplace(ref string[] token, ref int nToken, int start, int end, string value)
		{
			token[start] = value;
			int k = end - 1 - start;
			nToken = nToken + start - end + 1;
			for (int i = start + 1; i < nToken; i++) token[i] = token[i+k];
		}


		//gia tri tra ve 1 neu chuoi dau vao la $ 
		//tra ve 2 neu la & 
		//tra ve 0 neu la khac.
		public static int CheckToken(string token)
		{
			// Throws on an empty string, since token[0] does not exist.
			if (token[0] == '$') return 1;
			else if (token[0] == '&') return 2;
			return 0;
		}
		

		private static bool CheckCharNumberBelow(string st)
		{
			
			if (st.Length != 1) return false;
			else if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
			else if (st == "-") return true;
			else if (st == ".") return true;
			else if (st == "E") return true;
			return false;
		}


		private static bool CheckCharNumber(string st)
		{
			
			if (st.Length != 1) return false;
			else if (String.CompareOrdinal(st, "0") >= 0 && String.CompareOrdinal(st, "9") <= 0) return true;
			else if (st == ".") return true;
			return false;
		}


		/// <summary>
		/// Collects a numeric literal: digits, ".", "-" and "E", so a signed exponent stays in one
		/// operand.
		/// </summary>
		private static string ConvertToNumber(string[] input, int nInput, ref int i)
		{
			string returnStr = input[i++];
			while (i < nInput && CheckCharNumberBelow(input[i]))
			{
				returnStr += input[i++];
			}

			return returnStr;
		}


		private static string ConvertToNumberExp(string[] input, int nInput, ref int i)
		{
			// A literal starting with "E" is read as 1E…, for example "E3" becomes 1E3.
			string returnStr = "1" + input[i++];
			while (i < nInput && CheckCharNumberBelow(input[i]))
			{
				returnStr += input[i++];
			}

			return returnStr;
		}



		public static void ConvertToToken(string[] input, int nInput, ref string[] output, ref int nOutput)
		{
			nOutput = 0;

			for (int i = 0; i < nInput; ) 
			{
				if (CheckCharNumber(input[i]))	
					output[nOutput++] = '$' + EvalOperand(ConvertToNumber(input, nInput, ref i));

				else if (input[i] == "E")	
					output[nOutput++] = '$' + EvalOperand(ConvertToNumberExp(input, nInput, ref i));

				else 
					output[nOutput++] = input[i++];
			}
		}

		/// <summary>
		/// Parses the operand as a double and rounds it to a 10-digit mantissa. "E15" gives
		/// "d.ddd…E+xxx"; Remove(11) keeps the sign, the leading digit, "." and 9 decimals only
		/// when the value is non-negative. A value that does not parse raises MathError.
		/// </summary>
		public static string EvalOperand(string operand)
		{
			string returnString = "$";
			double value;
			try { value = Convert.ToDouble(operand); }
			catch
			{
				throw new MathError();
			}
			
			string st = value.ToString("E15");
			string[] stArray = st.Split('E');
			string exs = stArray[0].Remove(11);
			returnString = returnString + exs + "E" + stArray[1];
			return returnString;
		}
	}
}
