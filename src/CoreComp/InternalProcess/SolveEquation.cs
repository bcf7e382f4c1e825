using MIVIREX.Exceptions;
namespace MIVIREX.CoreComp.InternalProcess
{
	/// <summary>
	/// Rewrites "left (=) right" as "left - (right)" so the equation is solved as a root of a
	/// single expression.
	/// </summary>
	internal class SolveEquation
	{
		public SolveEquation(string[] st, int nSt)
		{
			// Buffer size is fixed at 79; the input tokens plus the three inserted ones must fit.
			this.stArray = new string[79];
			this.nStArray = 0;
			int num2;
			int i;
			for (i = 0; i < nSt; i++)
			{
				if (st[i] == "(=)")
				{
					break;
				}
				string[] array = this.stArray;
				int num = this.nStArray;
				this.nStArray = num + 1;
				array[num] = st[i];
			}
			// Without "(=)" the expression is kept as given and its root is sought.
			if (i < nSt)
			{
				i++;
				string[] array2 = this.stArray;
				int num = this.nStArray;
				this.nStArray = num + 1;
				array2[num] = "[-]";
				string[] array3 = this.stArray;
				num = this.nStArray;
				this.nStArray = num + 1;
				array3[num] = "(";
				int j = i;
				while (j < nSt)
				{
					string[] array4 = this.stArray;
					num2 = this.nStArray;
					this.nStArray = num2 + 1;
					array4[num2] = st[j];
					j++;
				}
				string[] array5 = this.stArray;
				num2 = this.nStArray;
				this.nStArray = num2 + 1;
				array5[num2] = ")";
			}
		}

		private void CopyBieuThuc(string[] src, int nSrc, ref string[] dest, ref int nDest)
		{
			nDest = nSrc;
			for (int i = 0; i < nSrc; i++)
			{
				dest[i] = src[i];
			}
		}

		public Fraction Solve(Fraction x, STOStyle stoStyle)
		{
			string[] array = new string[79];
			int num = 0;
			// Eval and Differentiation may consume their token array, so a fresh copy is made
			// before each call.
			this.CopyBieuThuc(this.stArray, this.nStArray, ref array, ref num);
			StaMemoryComp.memorySTO(x, stoStyle);
			Fraction value = Eval.EvalString(array, num);
			this.CopyBieuThuc(this.stArray, this.nStArray, ref array, ref num);
			Fraction one = Differentiation.Solve(array, num, x, stoStyle);
			Fraction zeroapprox = (Fraction)1E-12;
			Fraction right = (Fraction)1E-11;
			// A near-zero slope at the start would divide by about zero, so x is nudged by 1e-11
			// once.
			if (MathFraction.Abs(one) < zeroapprox)
			{
				x += right;
				StaMemoryComp.memorySTO(x, stoStyle);
				this.CopyBieuThuc(this.stArray, this.nStArray, ref array, ref num);
				value = Eval.EvalString(array, num);
			}
			int num2 = 0;
			int num3 = 100000;
			Fraction left = (Fraction)1E+99;
			// Newton steps x - f/f' continue until |f| is at most 1e-12 or has passed 1e99.
			while (MathFraction.Abs(value) > zeroapprox && MathFraction.Abs(value) < left)
			{
				this.CopyBieuThuc(this.stArray, this.nStArray, ref array, ref num);
				one = Differentiation.Solve(array, num, x, stoStyle);
				if (MathFraction.Abs(one) < zeroapprox)
				{
					break;
				}
				num2++;
				if (num2 > num3)
				{
					break;
				}
				x = -value / one + x;
				StaMemoryComp.memorySTO(x, stoStyle);
				this.CopyBieuThuc(this.stArray, this.nStArray, ref array, ref num);
				value = Eval.EvalString(array, num);
			}
			// Failure is reported when the slope vanished before |f| reached 1e-12, f blew up, or
			// 100000 steps ran out; otherwise x is the root, also left in the STO memory.
			if ((MathFraction.Abs(one) < zeroapprox && MathFraction.Abs(value) > zeroapprox) || MathFraction.Abs(value) > left || num2 > num3)
			{
				throw new SolveError();
			}
			return x;
		}

		public string[] stArray;

		public int nStArray;
	}
}
