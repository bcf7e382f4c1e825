/*
 * Rewrites a token array in place, replacing each '[/]' operator and its operands with one result
 * token. Eval walks the tokens and passes each '[/]' position to EvalFraction, which leaves the
 * index unchanged. Scanning therefore resumes at whatever token slides into that slot. Two
 * operands give the two-part form; a second '[/]' and third operand give the three-part form.
 */
using System;
using MIVIREX.Config;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreMAT.InternalProcess
{
    class EvalFunction4
    {
        private static void EvalFraction(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Matrix a1 = new Matrix(token[i - 1]);
            string result = "";
            int end = i - 1;
            int next = 0;
            // The result is tagged '$' or '&' from the kind of the first operand.
            if (Tokens.CheckToken(token[i - 1]) == 1) result += '$';
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += '&';
            if (((i + 1) < nToken) && (Tokens.CheckToken(token[i + 1]) != 0))
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Matrix a2 = new Matrix(token[i + 1]);
                if (((i + 2) < nToken) && (token[i + 2] == "[/]"))
                {
                    // A second '[/]' is accepted only when Configure.PhanSo is 0; otherwise it
                    // raises MathError. A further '[/]' after three operands raises MathError too.
                    if (Configure.PhanSo == 0)
                    {
                        if (((i + 3) < nToken) && (Tokens.CheckToken(token[i + 3]) != 0))
                        {
                            if (token[i + 3].Contains("`"))
                            {
                                token[i + 3] = token[i + 3].Replace("`", "");
                            }
                            Matrix a3 = new Matrix(token[i + 3]);
                            if (((i + 4) < nToken) && (token[i + 4] == "[/]"))
                            {
                                throw new MathError();
                            }
                            result += MathMatrix.PhanSo(a1, a2, a3);
                            next = i + 4;
                        }//PhanSo(2,3,4)
                        else throw new SyntaxError();
                    }
                    else
                    {
                        throw new MathError();
                    }
                }//PhanSo(5,2)
                else
                {
                    result += MathMatrix.PhanSo(a1, a2);
                    next = i + 2;
                }
            }
            else throw new SyntaxError();
            // next is one past the last operand used, so for the two-part form the tokens from i -
            // 1 to i + 1 collapse into result at i - 1.
            Tokens.RemoveAndReplace(ref token, ref nToken, end, next, result);
        }
        public static void Eval(ref string[] token, ref int nToken)
        {
            for (int i = 0; i < nToken; )
            {
                if (token[i] == "[/]")
                {
                    EvalFraction(ref token, ref nToken, ref i);
                }
                else ++i;
            }
        }
    }
}
