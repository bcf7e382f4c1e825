using MIVIREX.Exceptions;


namespace MIVIREX.CoreREG.InternalProcess
{
	/// <summary>
	/// Summary description for DifferentiationD.
	/// </summary>
	internal class Differentiation
	{


		/// <summary>
		/// Central difference (f(x+h) - f(x-h)) / 2h with h = 0.0005, half of 0.001. x is written
		/// into memory X for each evaluation, so X holds x-h afterwards.
		/// </summary>
		public static Fraction Solve(string[] btArray, int nBtArray, string[] xArray, int nXArray)
		{
			Fraction returnFrac;
		
			Fraction tmp   = Eval.EvalString(xArray, nXArray);
			Fraction esilon = (Fraction)0.001;

			esilon /= (Fraction)2;

			StaMemoryReg.memorySTO(tmp + esilon, STOStyle.X);
			returnFrac = Eval.EvalString(btArray, nBtArray);
			StaMemoryReg.memorySTO(tmp - esilon, STOStyle.X);
			returnFrac -= Eval.EvalString(btArray, nBtArray);

			returnFrac /= (Fraction)2*esilon;

			return returnFrac;
		}


		/// <summary>
		/// Same as above, but h is half of the given epsilon; an epsilon of 0 leads to a division
		/// by zero.
		/// </summary>
		public static Fraction Solve(string[] btArray, int nBtArray, string[] xArray, int nXArray, string[] esilonArray, int nEsilonArray)
		{
			Fraction returnFrac;
			Fraction tmp   = Eval.EvalString(xArray, nXArray);
			Fraction esilon = Eval.EvalString(esilonArray, nEsilonArray);
			esilon /= (Fraction)2;

			StaMemoryReg.memorySTO(tmp + esilon, STOStyle.X);
			returnFrac = Eval.EvalString(btArray, nBtArray);
			StaMemoryReg.memorySTO(tmp - esilon, STOStyle.X);
			returnFrac -= Eval.EvalString(btArray, nBtArray);

			returnFrac /= (Fraction)2*esilon;

			return returnFrac;
		}


		public static Fraction Solve(string[] btArray, int nBtArray, Fraction x)
		{
			Fraction returnFrac;
			
			Fraction esilon = (Fraction)0.001;
			esilon /= (Fraction)2;

			StaMemoryReg.memorySTO(x + esilon, STOStyle.X);
			returnFrac = Eval.EvalString(btArray, nBtArray);
			StaMemoryReg.memorySTO(x - esilon, STOStyle.X);
			returnFrac -= Eval.EvalString(btArray, nBtArray);

			returnFrac /= (Fraction)2*esilon;

			return returnFrac;
		}


		/// <summary>
		/// Writes to the memory chosen by stoStyle rather than always to X.
		/// </summary>
		public static Fraction Solve(string[] btArray, int nBtArray, Fraction x, STOStyle stoStyle)
		{
			Fraction returnFrac;
			
			Fraction esilon = (Fraction)0.001;

			
			esilon /= (Fraction)2;

			StaMemoryReg.memorySTO(x + esilon, stoStyle);
			returnFrac = Eval.EvalString(btArray, nBtArray);
			StaMemoryReg.memorySTO(x - esilon, stoStyle);
			returnFrac -= Eval.EvalString(btArray, nBtArray);

			returnFrac /= (Fraction)2*esilon;

			return returnFrac;
		}
	}
}
