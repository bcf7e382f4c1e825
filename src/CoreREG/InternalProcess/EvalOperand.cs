using System;
using MIVIREX.Memory;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreREG.InternalProcess {
	/// <summary>
	/// Eval for operand (Constant,function,memory)
	/// find value of Constant,function,memory and convert to numbers format.
	/// </summary>
	class EvalOperand {
		/// <summary>
		/// Checks to be memory A~F,X,Y,M,Ans,Pi,e; otherwise, false.
		/// If it is, change to value of memory for eval.
		/// </summary>
		/// <param name="st">The string to test.</param>
		private static bool CheckIsMemory(ref string st) {
			// Statistic sums and regression values are read from Reg.stat when the expression is
			// evaluated, not when it is typed.
			if (st == "(SumX)") {
				st = "&" + Reg.stat.SumX.ToString();
			} else if (st == "(SumSquareX)") {
				st = "&" + Reg.stat.SumSquareX.ToString();
			} else if (st == "(n)") {
				st = "&" + Reg.stat.Count.ToString();
			} else if (st == "(SumY)") {
				st = "&" + Reg.stat.SumY.ToString();
			} else if (st == "(SumSquareY)") {
				st = "&" + Reg.stat.SumSquareY.ToString();
			} else if (st == "(SumXY)") {
				st = "&" + Reg.stat.SumXY.ToString();
			} else if (st == "(MeanX)") {
				st = "&" + Reg.stat.MeanX.ToString();
			} else if (st == "(MeanY)") {
				st = "&" + Reg.stat.MeanY.ToString();
			} else if (st == "(REG2X)") {
				st = "&" + Reg.stat.REG2X.ToString();
			} else if (st == "(REG2Y)") {
				st = "&" + Reg.stat.REG2Y.ToString();
			} else if (st == "(REG3X)") {
				st = "&" + Reg.stat.REG3X.ToString();
			} else if (st == "(REG3Y)") {
				st = "&" + Reg.stat.REG3Y.ToString();
			} else if (st == "(CoffiA)") {
				st = "&" + Reg.stat.CoffiA.ToString();
			} else if (st == "(CoffiB)") {
				st = "&" + Reg.stat.CoffiB.ToString();
			} else if (st == "(CoffiR)") {
				st = "&" + Reg.stat.CoffiR.ToString();
			} else if (st == "(Ans)") {
				st = "&" + StaMemoryReg.Ans.ToString();
			} else if (st == "(pi)") {
				st = "&" + ((Fraction)Math.PI).ToString();
			} else if (st == "(e)") {
				st = "&" + ((Fraction)Math.E).ToString();
			} else if (st == "(A)") {
				st = "&" + StaMemoryReg.A.ToString();
			} else if (st == "(B)") {
				st = "&" + StaMemoryReg.B.ToString();
			} else if (st == "(C)") {
				st = "&" + StaMemoryReg.C.ToString();
			} else if (st == "(D)") {
				st = "&" + StaMemoryReg.D.ToString();
			} else if (st == "(E)") {
				st = "&" + StaMemoryReg.E.ToString();
			} else if (st == "(F)") {
				st = "&" + StaMemoryReg.F.ToString();
			} else if (st == "(X)") {
				st = "&" + StaMemoryReg.X.ToString();
			} else if (st == "(Y)") {
				st = "&" + StaMemoryReg.Y.ToString();
			} else if (st == "(M)") {
				st = "&" + StaMemoryReg.M.ToString();
			}
			else return false;
			// Reached only when a name matched; the '&' prefix marks the token as a memory value
			// for later stages.
			return true;
		}

		/// <summary>
		/// convert memory and number to memory format.
		/// </summary>
		/// <param name="input">input</param>
		/// <param name="nInput">input count</param>
		/// <param name="output">output</param>
		/// <param name="nOutput">output count</param>
		private static void EvalMemory(string[] input, int nInput, ref string[] output, ref int nOutput) {
			// Copies every token first, then rewrites the memory names in place, so the token
			// count never changes.
			int i = 0;
			for (; i < nInput; i++) {
				output[i] = input[i];
			}
			nOutput = nInput;
			for(i = 0;i< nOutput;i++) {
				CheckIsMemory(ref output[i]);
			}
		}

		/// <summary>
		/// Evals the input.
		/// </summary>
		/// <param name="input">input array</param>
		/// <param name="nInput">input length</param>
		/// <param name="output">output array</param>
		/// <param name="nOutput">output length</param>
		public static void Eval(string[] input, int nInput, ref string[] output, ref int nOutput) {
			// convert number to memory format string
			string[] temp = new string[79];
			int nTemp = 0;
			Tokens.ConvertToToken(input, nInput, ref temp, ref nTemp);
			EvalMemory(temp, nTemp, ref output, ref nOutput);
		}
	}
}
