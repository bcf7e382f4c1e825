using System;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using System.Windows.Forms;
namespace MIVIREX.CoreVCT.InternalProcess
{
	class EvalFunction9
	{
		/// <summary>
		/// Replaces the three tokens left operand, "[dot]", right operand with one "$"-prefixed
		/// token holding the scalar product. Backticks are stripped before parsing. Needs i &gt;=
		/// 1, and a "[dot]" in last position throws SyntaxError.
		/// </summary>
		static private void EvalTichVoHuong(ref string[] token, ref int nToken, ref int i)
		{
			if(token[i-1].Contains("`"))
			{
				token[i-1] = token[i-1].Replace("`", "");
			}
			Vector mch = new Vector(token[i-1]);
			if (i+1 >= nToken)
			{
				 throw new SyntaxError();
			}
			if(token[i+1].Contains("`"))
			{
				token[i+1] = token[i+1].Replace("`", "");
			}
			Vector mch2 = new Vector(token[i+1]);
			Vector mat3 = new Vector(Vector.tichVoHuong(mch, mch2));
			string sub = "$" + mat3.ToString();
			int _i = i-1;
			int _n = i+2;
			Tokens.RemoveAndReplace(ref token, ref nToken,_i,_n, sub);
		}
		/// <summary>
		/// i is not advanced after a replacement, because the token after the right operand has
		/// shifted into position i. A chain such as a dot b dot c is therefore folded left to
		/// right.
		/// </summary>
		public static void Eval(ref string[] token, ref int nToken)
		{
			int i = 0;
			while(i<nToken)
			{
				if(token[i] == "[dot]")
				{
					EvalTichVoHuong(ref token, ref nToken, ref i);
				}
				else i++;
			}
		}
	}
}
