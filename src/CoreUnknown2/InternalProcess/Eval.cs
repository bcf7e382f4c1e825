/*
 * Evaluates a token line the same way as the other mode, with Fraction from CoreUnknown3 and
 * memories in StaMemoryUnknown2, plus a clear-command check and a percent pass. EvalColon splits
 * on "(:)" and sends a single statement to EvalEqual. EvalEqual and EvalSTO handle assignment and
 * trailing STO tokens, then call EvalString and EvalSimpleString and set Ans. EvalSimpleString
 * leaves the percent pass result in the shared iPercent.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;
using MIVIREX.CoreREG.InternalProcess;

namespace MIVIREX.CoreUnknown2.InternalProcess {
	public class Eval {

		/// <summary>
		/// Result of the percent pass from the latest EvalSimpleString call. Every call overwrites
		/// it, and while it is nonzero the last two function passes are skipped.
		/// </summary>
		public static int iPercent;

		/// <summary>
		/// find [MCL],[Mode],[All]
		/// </summary>
		/// <param name="input">input</param>
		/// <param name="nInput">count of input</param>
		public static bool findCLR(string[] input, int nInput) {
			// [MCL], [Mode] or [All] count only as the first token and only alone, so any further
			// token is a SyntaxError. The method returns true without clearing anything, and false
			// for any other line.
			if (input[0] == "[MCL]") {
				if (nInput > 1) throw new SyntaxError();
				return true;
			} else if (input[0] == "[Mode]") {
				if (nInput > 1) throw new SyntaxError();
				return true;
			} else if (input[0] == "[All]") {
				if (nInput > 1) throw new SyntaxError();
				return true;
			} else return false;
		}

		/// <summary>
		/// Evals the ':'.
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="nInput">count of input</param>
		public static bool EvalColon(string[] input, int nInput, ref Ring ring) {
			// A line may not begin with a separator.
			if (input[0] == "(:)") throw new SyntaxError();
			Ring resultRing = new Ring();

			int x = 0;
			string[] temp = new string[79];
			int ntemp = 0;
			while (x < nInput) {
				temp[ntemp++] = input[x++];
				// Same split on "(:)" as the other mode.
				if (x < nInput && input[x] == "(:)") {
					x++;
					resultRing.Add(temp, ntemp);
					ntemp = 0;
				}
			}
			resultRing.Add(temp, ntemp);
			if (resultRing.isOnlyOne) {
				EvalEqual(input, nInput);
				return false;
			}
			ring = resultRing;
			return true;
		}

		/// <summary>
		/// Evals the equal.
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="nInput">count of input</param>
		public static void EvalEqual(string[] input, int nInput) {
			Fraction result;
			// A target, "(=)" and at least one token are needed. An unrecognized target throws
			// SyntaxError, and both branches set Ans.
			if (nInput > 2 && input[1] == "(=)") {
				STOStyle stoStyle = StaMemoryUnknown2.checkEqual(input[0]);
				if (stoStyle != STOStyle.None) {
					string[] temp = new string[79];
					int ntemp = nInput - 2;
					for (int i = 0; i < ntemp; i++) {
						temp[i] = input[i + 2];
					}
					result = EvalSTO(temp, ntemp);
					StaMemoryUnknown2.memorySTO(result, stoStyle);
				}
				else throw new SyntaxError();
			} else {
				result = EvalSTO(input, nInput);
			}
			StaMemoryUnknown2.Ans = result;
		}

		/// <summary>
		/// Evals the sto.
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="nInput">count of input</param>
		public static Fraction EvalSTO(string[] input, int nInput) {
			// A trailing STO token is left out of evaluation and names the memory that receives
			// the value. nInput must be at least 1.
			STOStyle stoStyle = StaMemoryUnknown2.checkSTO(input[nInput - 1]);
			Fraction result;
			if (stoStyle != STOStyle.None) {
				result = EvalString(input, nInput - 1);
				StaMemoryUnknown2.memorySTO(result, stoStyle);
			} else
				result = EvalString(input, nInput);
			return result;
		}

		/// <summary>
		/// Evals string.
		/// </summary>
		/// <param name="input">string</param>
		/// <param name="nInput">count</param>
		public static Fraction EvalString(string[] input, int nInput) {
			bool checkDegree;
			string[] temp = new string[79];
			int ntemp = nInput;
			for (int i = 0; i < nInput; i++) temp[i] = input[i];
			string[] temp1 = new string[79];
			int ntemp1 = ntemp;
			for (int i = 0; i < ntemp; i++) temp1[i] = temp[i];
			// temp1 holds a copy but is rewritten from temp by the operand pass. The constant and
			// brace passes then work on it in place.
			EvalOperand.Eval(temp, ntemp, ref temp1, ref ntemp1);
			EvalConstant.Eval(ref temp1, ref ntemp1);
			EvalOpenBrace.Eval(ref temp1, ref ntemp1);
			checkDegree = false;
			Fraction result = EvalSimpleString(temp1, ntemp1, ref checkDegree);
			result.inDegree = Convert.ToInt32(checkDegree);
			return result;
		}

		/// <summary>
		/// Evals string without memory.
		/// </summary>
		/// <param name="input">string</param>
		/// <param name="nInput">count</param>
		public static Fraction EvalSimpleString(string[] input, int nInput, ref bool checkDegree) {
			string[] temp = new string[79];
			int ntemp = nInput;
			for (int i = 0; i < nInput; i++) temp[i] = input[i];
			EvalFunction1.Eval(ref temp, ref ntemp);
			EvalFunction2.Eval(ref temp, ref ntemp);
			EvalFunction3.Eval(ref temp, ref ntemp);
			EvalFunction4.Eval(ref temp, ref ntemp);
			EvalFunction5.Eval(ref temp, ref ntemp);
			EvalFunction6.Eval(ref temp, ref ntemp);
			EvalFunction7.Eval(ref temp, ref ntemp);
			EvalFunction8.Eval(ref temp, ref ntemp);
			// A nonzero percent result skips passes 10 and 11, so the list must already be one
			// token or the check below throws SyntaxError.
			iPercent = CoreUnknown3.InternalProcess.EvalPercent.Eval(ref temp, ref ntemp);
			if (iPercent == 0) {
				EvalFunction10.Eval(ref temp, ref ntemp);
				EvalFunction11.Eval(ref temp, ref ntemp);
			}
			if (ntemp > 1) throw new SyntaxError();
			checkDegree = false;
			// The "`" marker is removed before parsing and sets checkDegree, which EvalString
			// turns into inDegree 1.
			if (temp[0].Contains("`")) {
				checkDegree = true;
				temp[0] = temp[0].Replace("`", "");
			}
			Fraction temp1 = new Fraction(temp[0]);
			return temp1;
		}
	}
}
