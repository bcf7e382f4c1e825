/*
 * Evaluates the fraction operator "[/]" in a token array of vector operands. Each operand [/]
 * operand run, or a three-part run a[/]b[/]c, is replaced by one result token built by
 * MathVector.PhanSo.
 */
using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess
{
    class EvalFunction4
    {
        static void EvalFraction(ref String[] token, ref int nToken, ref int i)
		{
			// Backticks are stripped from operands before they are parsed into Vectors.
			if (token[i-1].Contains("`"))
			{
				token[i-1] = token[i-1].Replace("`", "");
			}
            Vector v1 = new Vector(token[i - 1]);
            int tmp1 = i - 1;//Điểm bắt đầu bị thay thế chuỗi
            int tmp2=0;//Điểm bị thay thế chuỗi
            //---------------------------------
            String s="";//Chuỗi mới do hàm sinh ra.
            // The result is prefixed with "$" or "&" according to the CheckToken kind of the left
            // operand.
            if (Tokens.CheckToken(token[i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                s += "&";

            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) != 0)
            {
				if (token[i+1].Contains("`"))
				{
					token[i+1] = token[i+1].Replace("`", "");
				}
                Vector v2 = new Vector(token[i + 1]);
                if (i + 2 < nToken && token[i + 2] == "[/]")
                {
                    // The three-part form is accepted only when Config.Configure.PhanSo is 0. A
                    // fourth "[/]" raises MathError, and a missing operand raises SyntaxError.
                    if (Config.Configure.PhanSo == 0)
                    {
                        if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) != 0)
                        {
							if (token[i+3].Contains("`"))
							{
								token[i+3] = token[i+3].Replace("`", "");
							}
                            Vector v3 = new Vector(token[i+3]);
							
							if(i+4<nToken && token[i+4]=="[/]")
							{
								throw new MathError();
							}
							
                            s+= MathVector.PhanSo(v1,v2,v3);
                            // tmp2 is one past the last token used, which is i+4 here and i+2 in
                            // the two-part form.
                            tmp2 = i+4;
                        }
                        else
                            throw new SyntaxError();
                    }
                    else
                    {
                        throw new MathError();
                    }
                }
                else
                {
                    s += MathVector.PhanSo(v1, v2);
                    tmp2 = i + 2;
                }
            }
            else
                throw new SyntaxError();

            Tokens.RemoveAndReplace(ref token, ref nToken, tmp1, tmp2, s);
		}


        public static void Eval(ref String[] token, ref int nToken)
        {
            int i = 0;
            while(i<nToken)
            {
                // i is not advanced after a replacement, so the token now at i is read next.
                if (token[i] == "[/]")
                {
                    EvalFraction(ref token,ref nToken,ref i);
                }
                else
                    i++;
            }
        }
    }
}
