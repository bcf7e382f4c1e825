/*
 * Evaluates a typed token line to a Fraction, storing results in the StaMemoryRegQ memories.
 * EvalColon splits a line on "(:)" and hands a single statement to EvalEqual. EvalEqual handles a
 * leading "(target) (=)", EvalSTO a trailing STO token, and both reach EvalString. EvalString runs
 * the operand, constant and brace passes, then EvalSimpleString runs the function passes until one
 * token is left. EvalStat splits a statistics entry into x, y and frequency and evaluates each the
 * same way.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;
using MIVIREX.CoreREG.InternalProcess;

namespace MIVIREX.CoreREGQ.InternalProcess {
	public class Eval {
		/// <summary>
		/// Evals the value for statistic.
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="nInput">input count</param>
		/// <param name="valueX">value x</param>
		/// <param name="valueY">value y</param>
		/// <param name="freq">frequency</param>
		public static void EvalStat(string[] input, int nInput, ref Fraction valueX, ref Fraction valueY, ref Fraction freq) {
			// Tokens before the first "," go to X, those up to the next ";" go to Y, and the rest
			// go to frequency. For example, [3 , 4 ; 2] gives X=[3], Y=[4], freq=[2]. Without a
			// "," Y stays empty and a SyntaxError follows. An omitted frequency counts as 1.
			string[] tknX = new string[79];
			int ntknX = 0;
			string[] tknY = new string[79];
			int ntknY = 0;
			string[] tknFreq = new string[79];
			int ntknFreq = 0;

			int i = 0;
			for (; i < nInput; i++) {
				if (input[i] == ",") {
					break;
				}
				tknX[ntknX++] = input[i];
			}
			int j = i + 1;
			for (; j < nInput; j++) {
				if (input[j] == ";") {
					break;
				}
				tknY[ntknY++] = input[j];
			}
			for (int k = j + 1; k < nInput; k++) {
				tknFreq[ntknFreq++] = input[k];
			}
			// X
			valueX = EvalString(tknX, ntknX);
			// Y
			if (ntknY == 0) throw new SyntaxError();
			valueY = EvalString(tknY, ntknY);
			// frequency
			if (ntknFreq == 0) freq = (Fraction)1d;
			else freq = EvalString(tknFreq, ntknFreq);
		}

		/// <summary>
		/// Evals the ':'.
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="nInput">count of input</param>
		public static bool EvalColon(string[] input, int nInput, ref Ring ring) {
			// A line may not begin with a "(:)" separator.
			if (input[0] == "(:)") throw new SyntaxError();
			Ring resultRing = new Ring();

			int x = 0;
			string[] temp = new string[79];
			int ntemp = 0;
			// Each token joins the current segment, and the segment is closed when the next token
			// is "(:)", which is skipped. For example, [1 (:) 2] gives [1] and [2]. The last
			// segment is added after the loop and is empty if the line ends in "(:)".
			while (x < nInput) {
				temp[ntemp++] = input[x++];
				if (x < nInput && input[x] == "(:)") {
					x++;
					resultRing.Add(temp, ntemp);
					ntemp = 0;
				}
			}
			resultRing.Add(temp, ntemp);
			// A single statement is evaluated here and false is returned. Otherwise ring receives
			// the segments unevaluated and the method returns true.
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
			// An assignment needs a target, "(=)" and at least one more token. For example, [(A)
			// (=) $2 + $3] evaluates [$2 + $3] and stores it in A. Any first token that checkEqual
			// rejects is a SyntaxError. Both branches set Ans.
			if (nInput > 2 && input[1] == "(=)") {
				STOStyle stoStyle = StaMemoryRegQ.checkEqual(input[0]);
				if (stoStyle != STOStyle.None) {
					string[] temp = new string[79];
					int ntemp = nInput - 2;
					for (int i = 0; i < ntemp; i++) {
						temp[i] = input[i + 2];
					}
					result = EvalSTO(temp, ntemp);
					StaMemoryRegQ.memorySTO(result, stoStyle);
				}
				else throw new SyntaxError();
			} else {
				result = EvalSTO(input, nInput);
			}
			StaMemoryRegQ.Ans = result;
		}

		/// <summary>
		/// Evals the sto.
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="nInput">count of input</param>
		public static Fraction EvalSTO(string[] input, int nInput) {
			// A trailing STO token is left out of evaluation and names the memory the value is
			// stored into. nInput must be at least 1.
			STOStyle stoStyle = StaMemoryRegQ.checkSTO(input[nInput - 1]);
			Fraction result;
			if (stoStyle != STOStyle.None) {
				result = EvalString(input, nInput - 1);
				StaMemoryRegQ.memorySTO(result, stoStyle);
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
			// Operand, constant and brace passes rewrite temp and ntemp in place, in this order,
			// before the function passes run.
			EvalOperand.Eval(input, nInput, ref temp, ref ntemp);
			EvalConstant.Eval(ref temp, ref ntemp);
			EvalOpenBrace.Eval(ref temp, ref ntemp);
			checkDegree = false;
			Fraction result = EvalSimpleString(temp, ntemp, ref checkDegree);
			// inDegree is 1 when the final token carried the "`" marker, and 0 otherwise.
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
			// Each pass rewrites temp and shrinks ntemp, so this fixed order decides which
			// operations are reduced first. Exactly one token must remain, or a SyntaxError is
			// thrown.
			EvalFunction1.Eval(ref temp, ref ntemp);
			EvalFunction2.Eval(ref temp, ref ntemp);
			EvalFunction3.Eval(ref temp, ref ntemp);
			EvalFunction4.Eval(ref temp, ref ntemp);
			EvalFunction5.Eval(ref temp, ref ntemp);
			EvalFunction6.Eval(ref temp, ref ntemp);
			EvalFunction7.Eval(ref temp, ref ntemp);
			EvalFunction8.Eval(ref temp, ref ntemp);
			EvalFunction10.Eval(ref temp, ref ntemp);
			EvalFunction11.Eval(ref temp, ref ntemp);
			if (ntemp > 1) throw new SyntaxError();
			checkDegree = false;
			// The "`" marker is removed before parsing and reported through checkDegree.
			if (temp[0].Contains("`")) {
				checkDegree = true;
				temp[0] = temp[0].Replace("`", "");
			}
			Fraction temp1 = new Fraction(temp[0]);
			return temp1;
		}
	}
}
