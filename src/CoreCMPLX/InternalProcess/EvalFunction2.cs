using System;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;
using MIVIREX.CoreComp;


namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public class EvalFunction2
    {


        /// <summary>
        /// Maps a metric prefix to a power of ten, e.g. 5 followed by &lt;k&gt; becomes 5 × 10^3 =
        /// 5000. Non-prefix tokens return false and are left alone.
        /// </summary>
        static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            int a;
            if (token[i] == "<T>") a = 12;
            else if (token[i] == "<G>") a = 9;
            else if (token[i] == "<M>") a = 6;
            else if (token[i] == "<k>") a = 3;
            else if (token[i] == "<m>") a = -3;
            else if (token[i] == "<micro>") a = -6;
            else if (token[i] == "<n>") a = -9;
            else if (token[i] == "<p>") a = -12;
            else if (token[i] == "<f>") a = -15;
            else return false;

            if (i < 1) throw new SyntaxError();


            // Degree marks are dropped, so the scaled value is always written without one.
            if (token[i - 1].Contains("`")) // phân biệt độ và phút giây.
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            CmplxNumber number = new CmplxNumber(token[i - 1]);
            string st = "";
            // The result keeps the $ or & kind of the operand it replaced.
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";


            number *= MathCmplx.Pow((CmplxNumber)10, a);

            st += number.ToString();

            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
            return true;

        }

        /// <summary>
        /// Reads up to three degree/minute/second parts: a[degree], a[degree]b[degree], or
        /// a[degree]b[degree]c[degree]. A b with no [degree] after it is a syntax error.
        /// </summary>
        static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            int start = i - 1;
            int end = start;

            string st = "";

            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            CmplxNumber result;

            CmplxNumber a = new CmplxNumber(token[i - 1]);
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";

            // Only a kind-1 token after [degree] starts a minutes part; anything else ends the
            // value at a.
            if ((i + 1 < nToken) && (Tokens.CheckToken(token[i + 1]) == 1))
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }

                CmplxNumber b = new CmplxNumber(token[i + 1]);
                if ((i + 2 < nToken) && (token[i + 2] == "[degree]"))
                {
                    if ((i + 3 < nToken) && (Tokens.CheckToken(token[i + 3]) == 1))
                    {
                        if (token[i + 3].Contains("`"))
                        {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }

                        CmplxNumber c = new CmplxNumber(token[i + 3]);
                        if ((i + 4 < nToken) && (token[i + 4] == "[degree]"))
                        {
                            result = MathCmplx.Degree(a, b, c);

                            st += result.ToString();
                            end = i + 5;
                        }
                        else throw new SyntaxError();
                    }
                    else
                    {
                        result = MathCmplx.Degree(a, b);
                        st += result.ToString();
                        end = i + 3;
                    }
                }
                else throw new SyntaxError();
            }
            else
            {
                result = MathCmplx.Degree(a);
                st += result.ToString();
                end = i + 1;
            }
            if (result.CanDrawDegree)
                st += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }

        static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) // phân biệt độ và phút giây.
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            CmplxNumber a = new CmplxNumber(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";

            st += MathCmplx.Square(a).ToString();

            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }


        static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) // phân biệt độ và phút giây.
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            CmplxNumber a = new CmplxNumber(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";

            st += MathCmplx.Cube(a).ToString();

            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }



        /// <summary>
        /// Unary postfix operators read token[i - 1] with no check, so a leading operator throws
        /// IndexOutOfRange rather than SyntaxError.
        /// </summary>
        static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) // phân biệt độ và phút giây.
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }


            CmplxNumber a = new CmplxNumber(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";

            CmplxNumber temp = 1 / a;
            st += temp.ToString();

            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }


        /// <summary>
        /// The degree mark is not stripped here, unlike the other postfix handlers.
        /// </summary>
        static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {

            CmplxNumber a = new CmplxNumber(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";

            st += MathCmplx.GiaiThua(a).ToString();

            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, st);
        }


        /// <summary>
        /// Postfix operators are applied left to right. Each handler rewrites the tokens so that
        /// position i holds the next token to check, so i is only advanced when nothing matched.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if (token[i] == "[degree]")
                {
                    EvalDegree(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[x²]")
                {
                    EvalSquare(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[x³]")
                {
                    EvalCube(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[^-1]")
                {
                    EvalNghichDao(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[!]")
                {
                    EvalGiaiThua(ref token, ref nToken, ref i);
                }
                else
                {
                    if (EvalMetric(ref token, ref nToken, ref i)) // kiểm tra nếu là các hậu tố (kilo, m, n, f...)  
                    {
                        continue;
                    }
                    i++;
                }

            }
        }
    }
}
