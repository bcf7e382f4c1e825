using MIVIREX.Exceptions;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
namespace MIVIREX.CoreSD.InternalProcess
{
	class SolveEquation
	{
		public string[] stArray;
		public int nStArray;
		/// <summary>
		/// Rewrites "lhs = rhs" as "lhs - (rhs)", so a root of the expression solves the equation.
		/// For example, x*x=4 becomes x*x - (4). Only the first "=" splits, and input without "="
		/// is kept as it is. The 79-token buffer must also hold the three added tokens.
		/// </summary>
		public SolveEquation(string[] st, int nSt)
		{
			//chuyen phuong trinh thanh dang y=0
			//stArray chua bieu thuc do
			stArray = new string[79];
			nStArray = 0;
			int i = 0;
			for (;i<nSt;i++)
			{
				if (st[i]=="(=)")
				{
					break;
				}
				stArray[nStArray++] = st[i];
			}
			if (i<nSt)
			{
				i++;
				stArray[nStArray++] = "[-]";
				stArray[nStArray++] = "(";
				for (int j = i;j<nSt;j++,i++) stArray[nStArray++] = st[i];
				stArray[nStArray++] = ")";
			}
		}
		void CopyBieuThuc(string[] src, int nSrc, ref string[] dest, ref int nDest)
		{
			nDest = nSrc;
			for (int i = 0 ; i < nSrc; i++) dest[i] = src[i];
		}
		/// <summary>
		/// Runs Newton iteration from x, storing each estimate into the memory named by stoStyle
		/// before evaluating. The token list is copied again before every evaluation or
		/// differentiation call.
		/// </summary>
		public Fraction Solve(Fraction x, STOStyle stoStyle)
		{
			string[] st = new string[79];
			int nSt = 0;
			CopyBieuThuc(stArray, nStArray, ref st,ref nSt);
			StaMemorySd.memorySTO(x, stoStyle);
			Fraction y = Eval.EvalString(st, nSt);
			CopyBieuThuc(stArray, nStArray, ref st,ref nSt);
			Fraction td = Differentiation.Solve(st, nSt, x, stoStyle);
            Fraction maxsai = (Fraction)1e-12;
            Fraction tinySmall = (Fraction)1e-11;
            // When the starting derivative is nearly flat, x is nudged once by 1e-11 before
            // iterating.
            if (MathFraction.Abs(td) < maxsai)
            {
                x = x + tinySmall;
                StaMemorySd.memorySTO(x, stoStyle);
                CopyBieuThuc(stArray, nStArray, ref st, ref nSt);
                y = Eval.EvalString(st, nSt);
           }
            int n = 0;
            int maxloop = 100000;
            Fraction maxvalue = (Fraction)1e99;
            // Iterates while |y| is above 1e-12 and below 1e99.
            while(MathFraction.Abs(y)>maxsai && MathFraction.Abs(y) < maxvalue)
			{
				CopyBieuThuc(stArray, nStArray, ref st,ref nSt);
				td = Differentiation.Solve(st, nSt, x, stoStyle);
                if (MathFraction.Abs(td) < maxsai)
                {
                    break;
                }
				n++;
				if (n>maxloop)break;
				x = -y/td+x;
				StaMemorySd.memorySTO(x, stoStyle);
				CopyBieuThuc(stArray, nStArray, ref st, ref nSt);
				y = Eval.EvalString(st, nSt);
			}
             // A flat derivative away from a root, divergence past 1e99 or more than 100000 steps
             // is reported as SolveError.
             if ((MathFraction.Abs(td) < maxsai && MathFraction.Abs(y) > maxsai) || MathFraction.Abs(y) > maxvalue || n > maxloop)
                throw new SolveError();
            else return x;
		}
	}
}
