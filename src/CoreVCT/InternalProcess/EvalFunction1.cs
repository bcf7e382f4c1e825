/*
 * Evaluates "[Pol(]" and "[Rec(]" calls in a token list. Eval scans from the last token back, and
 * for each call it copies the tokens up to the next ")", splits them at the first comma and
 * evaluates each half with Eval.EvalSimpleString. The first result is written back into the tokens
 * as "&" plus its text, and the second is stored to memory F. Working backwards means a call
 * inside another call's arguments is replaced before the outer call copies them.
 */
using System;

using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess {
    internal class EvalFunction1 {
		/// <summary>
		/// Copies the tokens after start up to the first ")"; end becomes the index just past it,
		/// or nInput when there is none.
		/// </summary>
		private static void CopyPol(string[] input, int nInput, int start, ref int end, ref string[] output, ref int nOutput) {
			nOutput = 0;
			int i = start + 1;
			for (; i < nInput && input[i] != ")"; i++)
				output[nOutput++] = input[i];

			if (i < nInput)
				end = i + 1;
			else
				end = i;
		}
		/// <summary>
		/// Splits at the first comma; with no comma, or nothing after it, B stays empty and
		/// SyntaxError is thrown.
		/// </summary>
		private static void CopyPolPara(string[] input, int nInput, ref string[] outputA, ref int nOutputA, ref string[] outputB, ref int nOutputB) {
			nOutputA = 0;
			int i = 0;
			for (; i < nInput && input[i] != ","; i++)
				outputA[nOutputA++] = input[i];

			nOutputB = 0;
			for (i = i + 1; i < nInput; i++) 
				outputB[nOutputB++] = input[i];

			if (nOutputB <= 0) throw new SyntaxError();
		}
		private static void EvalPol(ref string[] token, ref int nToken, ref int i) {
			string[] temp1 = new string[79];
			string[] para1 = new string[79];
			string[] para2 = new string[79];
			
			int nPara1 = 0, nPara2 = 0, nTemp1 = 0, iEnd = 0;
			int iStart = i;

			CopyPol(token, nToken, iStart, ref iEnd, ref temp1, ref nTemp1);
			CopyPolPara(temp1, nTemp1, ref para1, ref nPara1, ref para2, ref nPara2);

			Vector x = InternalProcess.Eval.EvalSimpleString(para1, nPara1);
			Vector y = InternalProcess.Eval.EvalSimpleString(para2, nPara2);
			// For x = 3 and y = 4, r = 5 is returned and atan(4/3), about 53.13 degrees, goes to
			// F; for x = -1 and y = 0, atan gives 0 and the half turn makes it 180.
			Vector r = MathVector.Sqrt(x*x + y*y);

			String output = "&" + r.ToString();
			// x = 0 would divide by zero in y/x, so the angle is 90 or -90 degrees by the sign of y;
			// a negative x adds a half turn, so the angle lies in -180 < theta <= 180 degrees.
			if (x == Vector.num0) {
				StaMemoryVct.memorySTO(MathVector.FromDegree((Vector)(y.array[0].Value < 0 ? -90.0 : 90.0)), STOStyle.F);
			} else {
				Vector theta = MathVector.Atan(y/x);
				if (x.array[0].Value < 0) theta += MathVector.FromDegree((Vector)(y.array[0].Value < 0 ? -180.0 : 180.0));
				StaMemoryVct.memorySTO(theta, STOStyle.F);
			}

			Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, output);
		}
		private static void EvalRec(ref string[] token, ref int nToken, ref int i) {
			string[] temp1 = new string[79];
			string[] para1 = new string[79];
			string[] para2 = new string[79];
			
			int nPara1 = 0, nPara2 = 0, nTemp1 = 0, iEnd = 0;
			int iStart = i;

			CopyPol(token, nToken, iStart, ref iEnd, ref temp1, ref nTemp1);
			CopyPolPara(temp1, nTemp1, ref para1, ref nPara1, ref para2, ref nPara2);

			// r is the first argument and theta the second; y = r sin theta goes to F, and x = r
			// cos theta becomes the call's value.
			Vector r = InternalProcess.Eval.EvalSimpleString(para1, nPara1);
			Vector theta = InternalProcess.Eval.EvalSimpleString(para2, nPara2);

			Vector y = r * MathVector.Sin(theta);
			StaMemoryVct.memorySTO(y, STOStyle.F);

			Vector x = r * MathVector.Cos(theta);

			String output = "&" + x.ToString();

			Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, output);
		}

        public static void Eval(ref string[] token, ref int nToken) {
			int i = nToken - 1;
			// The index is not moved after a call is evaluated, so the loop next checks the new
			// "&" token at the same place, which matches neither name, and then moves on.
			while (i >= 0) {
				if (token[i] == "[Pol(]") 
					EvalPol(ref token, ref nToken, ref i);
				else if (token[i] == "[Rec(]")
					EvalRec(ref token, ref nToken, ref i);
				else i--;
			}
        }
    }
}
