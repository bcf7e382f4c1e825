using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.Exceptions;


namespace MIVIREX.CoreREG.InternalProcess
{
	/// <summary>
	/// Summary description for SolveEquation.
	/// </summary>
	internal class SolveEquation
	{
		public string[] stArray = null;
		public int nStArray = 0;

		/// <summary>
		/// Rewrites "lhs (=) rhs" as "lhs [-] ( rhs )" so the solver looks for a zero of one
		/// expression. Without "(=)" the expression itself is solved for zero.
		/// </summary>
		public SolveEquation(string[] st, int nSt)
		{
			stArray = new string[79];

			nStArray = 0;
			int i = 0, j;

			for (; i < nSt; i++)
			{
				if (st[i] == "(=)") break;
				stArray[nStArray++] = st[i];
			}
			if (i < nSt) //(=) dung sau i
			{
				i++;

				stArray[nStArray++] = "[-]";
				stArray[nStArray++] = "(";
				for (j = i; j<nSt; j++) stArray[nStArray++] = st[j];
				stArray[nStArray++] = ")";
			}
			return;
		}
		
		private void CopyBieuThuc(string[] src, int nSrc, ref string[] dest, ref int nDest)
		{
			nDest = nSrc;
			for (int i = 0; i < nSrc; i++)
				dest[i] = src[i];
		}

		/// <summary>
		/// solve f(x) (then save x value in bo nho X)
		/// </summary>
		/// <param name="x">gia tri x0 de tinh f(x)</param>
		public Fraction Solve(Fraction x, STOStyle stoStyle)
		{
			string[] solveArray = new string[79];
			int nSolveArray = 0;
			CopyBieuThuc(stArray, nStArray, ref solveArray, ref nSolveArray);
			StaMemoryReg.memorySTO(x, stoStyle);
			Fraction valX = Eval.EvalString(solveArray, nSolveArray);

			
			CopyBieuThuc(stArray, nStArray, ref solveArray, ref nSolveArray);
			Fraction dao = Differentiation.Solve(solveArray, nSolveArray, x, stoStyle);

			//Xu ly truong hop cra-sat.

			Fraction LOW_NUMBER = (Fraction)1e-12;
			Fraction crashBuild = (Fraction)1e-11;

			
			// A slope below 1e-12 at the start point would make the first step divide by almost
			// nothing. x is moved by 1e-11 and f is evaluated again there.
			if (MathFraction.Abs(dao) < LOW_NUMBER)
			{
				x += crashBuild;
				StaMemoryReg.memorySTO(x, stoStyle);
				CopyBieuThuc(stArray, nStArray, ref solveArray, ref nSolveArray);
				valX = Eval.EvalString(solveArray, nSolveArray);
			}

			
			const int MAX_NAP_IT_HON = 100000;
			int count  = 0;

			Fraction MAX_NAP_OM = (Fraction)1e99;

			// Loops until |f| <= 1e-12, or stops when |f| reaches 1e99, the slope goes flat, or
			// there have been more than 100000 steps.
			while (MathFraction.Abs(valX) > LOW_NUMBER && MathFraction.Abs(valX) < MAX_NAP_OM)
			{
				CopyBieuThuc(stArray, nStArray, ref solveArray, ref nSolveArray);
				dao = Differentiation.Solve(solveArray, nSolveArray, x, stoStyle);
				if (MathFraction.Abs(dao) < LOW_NUMBER) 
				{
					break;
				}
				
				
				
				count++;
				if (count > MAX_NAP_IT_HON) 
				{
					break;
				}

				// Newton step: x1 = x0 - f(x0)/f'(x0). For example f = x²-2 at x0 = 1 gives 1 -
				// (-1)/2 = 1.5.
				x = (-valX / dao) + x;
				StaMemoryReg.memorySTO(x, stoStyle);
				CopyBieuThuc(stArray, nStArray, ref solveArray, ref nSolveArray);
				valX = Eval.EvalString(solveArray, nSolveArray);
			}
			
			// Any of the stop conditions other than convergence is reported as SolveError.
			if ((MathFraction.Abs(dao) < LOW_NUMBER && MathFraction.Abs(valX) > LOW_NUMBER) || MathFraction.Abs(valX) > MAX_NAP_OM || count > MAX_NAP_IT_HON)
			{
				throw new SolveError();
			}

			return x;
		}
	}
}
