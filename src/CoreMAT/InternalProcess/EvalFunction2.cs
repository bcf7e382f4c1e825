/*
 * Reduces a token list in place by folding each postfix mark into the value token just before it.
 * The marks are degree groups, square, cube, [^-1], factorial, the angle-unit marks and the
 * prefixes <T> down to <f>. Eval walks the list from left to right and hands each mark to a
 * helper. The helper parses the preceding token as a Matrix, computes the result and calls
 * Tokens.RemoveAndReplace so the value and its mark become one token. The helpers leave i where it
 * was, so after a fold the same index holds the token that followed the mark, and chained marks
 * act on the new value. The result keeps a "$" or "&" prefix when Tokens.CheckToken gives 1 or 2
 * for the original value token.
 */
using System;
using MIVIREX.CoreMAT;

namespace MIVIREX.CoreMAT.InternalProcess
{
    /// <summary>
    /// Tính các hàm
    /// </summary>
    class EvalFunction2
    {
        #region Function Declaration
        /// <summary>
        /// Returns false without touching the list when token[i] is not one of these prefix marks,
        /// so Eval can move on. On a match it folds the value and the mark and returns true. For "5
        /// &lt;k&gt;" stand is 3 and the value becomes 5 × 10^3 = 5000; for "2 &lt;micro&gt;" it
        /// becomes 2 × 10^-6.
        /// </summary>
        private static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            int stand;
            if (token[i] == "<T>")
                stand = 12;
            else if (token[i] == "<G>")
                stand = 9;
            else if (token[i] == "<M>")
                stand = 6;
            else if (token[i] == "<k>")
                stand = 3;
            else if (token[i] == "<m>")
                stand = -3;
            else if (token[i] == "<micro>")
                stand = -6;
            else if (token[i] == "<n>")
                stand = -9;
            else if (token[i] == "<p>")
                stand = -12;
            else if (token[i] == "<f>")
                stand = -15;
            else return false;

            // A prefix mark at index 0 has no value before it to scale.
            if (i < 1) throw new Exceptions.SyntaxError();
            // The backtick is stripped before the token is parsed and is not carried over to the
            // result.
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Matrix value = new Matrix(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";

            // Both 10 and stand are cast to Matrix so that MathMatrix.Pow can raise one to the
            // other.
            value *= MathMatrix.Pow((Matrix)10.0, (Matrix)(double)stand);
            result += value.ToString();

            // The replaced range starts at the value (i-1) and ends one past the mark (i+1), so
            // two tokens collapse into one at index i-1.
            int first = i - 1;
            int last = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
            return true;
        }

        /// <summary>
        /// {value} [°] (
        /// {value} [°] {value} [’] (
        /// {value} [°] {value} [’] {value} ([’]
        /// </summary>
        private static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            // last starts equal to first, and each branch sets it to one past the final token
            // used, so the range grows with the number of parts read.
            int first = i - 1;
            int last = first;
            string result = "";
            
            if (token[i-1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Matrix A;
            Matrix p = new Matrix(token[i - 1]);
            // Each part must have n of at most 1, otherwise a MathError is thrown; the same check
            // is made for q and r.
            if (p.n > 1) throw new Exceptions.MathError();
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // A second part is read only when the token after the first mark has CheckToken 1; a
            // value of any other kind falls back to the single-part form. Every later part must
            // itself be followed by another [degree] token, else a SyntaxError is thrown.
            if ((i + 1 < nToken) && (Tokens.CheckToken(token[i + 1]) == 1))
            {
                if (token[i+1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Matrix q = new Matrix(token[i + 1]);
                if (q.n > 1) throw new Exceptions.MathError();
                if ((i + 2 < nToken) && (token[i + 2] == "[degree]"))
                {
                    if ((i + 3 < nToken) && (Tokens.CheckToken(token[i + 3]) == 1))
                    {
                        if (token[i+3].Contains("`"))
                        {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }
                        Matrix r = new Matrix(token[i + 3]);
                        if (r.n > 1) throw new Exceptions.MathError();
                        if ((i + 4 < nToken) && (token[i + 4] == "[degree]"))
                        {
                            // Three-part form "p [degree] q [degree] r [degree]": with the first
                            // mark at i, the range runs from i-1 to i+5, so six tokens become one.
                            A = MathMatrix.Degree(p, q, r);
                            // The result is flagged with inDegree only when its first element
                            // reports CanDrawDegree.
                            if (A.array[0][0].CanDrawDegree)
                                A.array[0][0].inDegree = 1;
                            result += A.ToString();
                            last = i + 5;

                        }
                        else throw new Exceptions.SyntaxError();
                    }
                    else
                    {
                        // Two-part form: the token at i+3 is not a CheckToken-1 value, so the
                        // range ends at i+3 and covers p, the mark, q and the second mark.
                        A = MathMatrix.Degree(p, q);
                        if (A.array[0][0].CanDrawDegree)
                            A.array[0][0].inDegree = 1;
                        result += A.ToString();
                        last = i + 3;

                    }
                }
                else throw new Exceptions.SyntaxError();
            }
            else
            {
                // One-part form: only p and the mark are replaced.
                A = MathMatrix.Degree(p);
                if (A.array[0][0].CanDrawDegree)
                    A.array[0][0].inDegree = 1;
                result += A.ToString();
                last = i + 1;

            }

            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
                
        }
        /// <summary>
        /// {value} [x²] (1)
        /// </summary>
        private static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            // Same steps as the other postfix helpers: strip the backtick, parse, keep the prefix,
            // then fold the two tokens into the result at i-1.
            Matrix value = new Matrix(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathMatrix.Square(value).ToString();

            int first = i - 1;
            int last = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
        }
        /// <summary>
        /// {value} [x³] (1)
        /// </summary>
        private static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Matrix value = new Matrix(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathMatrix.Cube(value).ToString();

            int first = i - 1;
            int last = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
        }
        /// <summary>
        /// {value} [^-1] (1)
        /// </summary>
        private static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Matrix value = new Matrix(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // The inverse comes from the Matrix's own nghichDao method rather than from
            // MathMatrix.
            Matrix val2 = value.nghichDao();
            result += val2.ToString();

            int first = i - 1;
            int last = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
        }
        /// <summary>
        /// {value} [!] (1)
        /// </summary>
        private static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            Matrix value = new Matrix(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathMatrix.GiaiThua(value).ToString();

            int first = i - 1;
            int last = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
        }
        /// <summary>
        /// {value} [fDeg] (1), {value} [fRad] (1), {value} [fGra] (1): the value is read in the
        /// marked unit and given in the current angle unit.
        /// </summary>
        private static void EvalAngleMark(ref string[] token, ref int nToken, ref int i)
        {
            // Only the first element of the parsed value is converted; the result is cast back to
            // a Matrix for its string form.
            Fraction value = new Matrix(token[i - 1]).array[0][0];
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // [fDeg] and [fRad] are tested by name. Any other mark reaching here, which from Eval
            // can only be [fGra], goes through FromGrad.
            if (token[i] == "[fDeg]") value = MathFraction.FromDegree(value);
            else if (token[i] == "[fRad]") value = MathFraction.FromRadian(value);
            else value = MathFraction.FromGrad(value);
            result += ((Matrix)value).ToString();

            int first = i - 1;
            int last = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, first, last, result);
        }
        #endregion

        /// <summary>
        /// Hàm tính toán mảng Token gồm các hàm tính đặc biệt
        /// </summary>
        /// <param name="token">Mảng Token</param>
        /// <param name="nToken">Số lượng token</param>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            // nToken shrinks as helpers fold tokens, so the bound is re-read on each pass, and i
            // only advances past a token that is not a mark. For example, in "3 [x²] [!]" the
            // square of 3 is folded at i=1; token 1 is then [!], which is applied to that square.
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
                else if (token[i] == "[fDeg]" || token[i] == "[fRad]" || token[i] == "[fGra]")
                {
                    EvalAngleMark(ref token, ref nToken, ref i);
                }
                else if (EvalMetric(ref token, ref nToken, ref i))
                {
                    
                }
                else i++;
            }
        }

    }
}
