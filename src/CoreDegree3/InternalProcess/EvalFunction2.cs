/*
 * Rewrites postfix operators in a token array in place: "[degree]" entries, "[x²]", "[x³]",
 * "[^-1]", "[!]" and the suffixes "<T>" through "<f>". Eval walks the array from index 0 and
 * passes each operator position to its handler. A handler reads the operand at i - 1, computes a
 * Fraction through Fraction operators or MathFraction, and calls Tokens.RemoveAndReplace to put
 * one result token in place of the operand and operator. The result keeps the "$" or "&" prefix
 * that Tokens.CheckToken reports for the operand, and only EvalDegree adds a backtick to what it
 * produces.
 */
using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree3.InternalProcess
{
    class EvalFunction2
    {
        /// <summary>
        /// Maps a suffix token to a power-of-ten exponent and scales the preceding operand by it.
        /// It returns false, with the array untouched, when token[i] is none of the nine suffixes,
        /// so Eval can move on. Example: an operand of 5 followed by "&lt;k&gt;" gives 5 × 10^3 =
        /// 5000, and the two tokens become one.
        /// </summary>
        static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            int exp;
            if (token[i] == "<T>")
            {
                exp = 12;
            }
            else if (token[i] == "<G>")
            {
                exp = 9;
            }
            else if (token[i] == "<M>")
            {
                exp = 6;
            }
            else if (token[i] == "<k>")
            {
                exp = 3;
            }
            else if (token[i] == "<m>")
            {
                exp = -3;
            }
            else if (token[i] == "<micro>")
            {
                exp = -6;
            }
            else if (token[i] == "<n>")
            {
                exp = -9;
            }
            else if (token[i] == "<p>")
            {
                exp = -12;
            }
            else if (token[i] == "<f>")
            {
                exp = -15;
            }
            else
            {
                return false;
            }
            // The suffix needs an operand to its left, and at index 0 there is none. This check
            // comes after the lookup so that a non-suffix token at index 0 still returns false.
            if (i < 1)
            {
                throw new SyntaxError();
            }
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction number = new Fraction(token[i - 1]);
            string result = "";
            // The prefix is read after the backtick is removed; an operand whose kind is neither 1
            // nor 2 yields a result with no prefix.
            if (Tokens.CheckToken(token[i - 1]) == 1)
            {
                result = result + "$";
            }
            else if (Tokens.CheckToken(token[i - 1]) == 2)
            {
                result = result + "&";
            }
            number *= MathFraction.Pow((Fraction)10, (Fraction)exp);
            result += number.ToString();

            int start = i - 1;
            // end is one past the suffix, so the replaced span is the operand and the suffix.
            int end = i + 1;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
            return true;
        }

        /// <summary>
        /// Accepts three shapes starting at the operand before the first marker: a [degree], a
        /// [degree] b [degree], and a [degree] b [degree] c [degree], passing one, two or three
        /// values to MathFraction.Degree. A number after a "[degree]" must itself be followed by
        /// "[degree]", or a SyntaxError is raised. Example: "$1 [degree] $30 [degree]" with i at
        /// the first marker takes the two-value branch and sets end to i + 3, replacing four
        /// tokens.
        /// </summary>
        static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            int start = i - 1;
            int end = start;

            string result = "";
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction second = new Fraction(token[i - 1]);
            Fraction ans;
            if (Tokens.CheckToken(token[i - 1]) == 1)
            {
                result += "$";
            }
            else if (Tokens.CheckToken(token[i - 1]) == 2)
            {
                result += "&";
            }
            // Only a token of kind 1 after the marker counts as a further component; anything else
            // ends the entry after the single value.
            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) == 1)
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction minute = new Fraction(token[i + 1]);
                if (i + 2 < nToken && token[i + 2] == "[degree]")
                {
                    if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) == 1)
                    {
                        if (token[i + 3].Contains("`"))
                        {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }
                        Fraction milisecond = new Fraction(token[i + 3]);
                        if (i + 4 < nToken && token[i + 4] == "[degree]")
                        {
                            ans = MathFraction.Degree(second, minute, milisecond);
                            result = result + ans.ToString();
                            end = i + 5;
                        }
                        else
                        {
                            throw new SyntaxError();
                        }
                    }
                    else
                    {
                        ans = MathFraction.Degree(second, minute);
                        result = result + ans.ToString();
                        end = i + 3;
                    }
                }
                else
                {
                    throw new SyntaxError();
                }
            }
            else
            {
                ans = MathFraction.Degree(second);
                result = result + ans.ToString();
                end = i + 1;
            }
            // This backtick is the mark that the other handlers, and EvalF10, strip from operands
            // before parsing them.
            if (ans.CanDrawDegree)
            {
                result += "`";
            }
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        /// <summary>
        /// Replaces the operand and its "[x²]" token by MathFraction.Square of the operand; the
        /// backtick mark is dropped and not restored.
        /// </summary>
        static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction second = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
            {
                result = result + "$";
            }
            else if (Tokens.CheckToken(token[i - 1]) == 2)
            {
                result = result + "&";
            }
            result = result + MathFraction.Square(second).ToString();

            int start = i - 1;
            int end = i + 1;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        /// <summary>
        /// Same pattern as EvalSquare, using MathFraction.Cube for the "[x³]" token.
        /// </summary>
        static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction second = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
            {
                result = result + "$";
            }
            else if (Tokens.CheckToken(token[i - 1]) == 2)
            {
                result = result + "&";
            }
            result = result + MathFraction.Cube(second).ToString();

            int start = i - 1;
            int end = i + 1;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        /// <summary>
        /// Replaces the operand and its "[^-1]" token by 1 divided by the operand, computed with
        /// Fraction division.
        /// </summary>
        static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction second = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
            {
                result = result + "$";
            }
            else if (Tokens.CheckToken(token[i - 1]) == 2)
            {
                result = result + "&";
            }
            Fraction ans = (Fraction)1 / second;
            result = result + ans.ToString();

            int start = i - 1;
            int end = i + 1;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        /// <summary>
        /// Replaces the operand and its "[!]" token by MathFraction.GiaiThua of the operand; unlike
        /// the other handlers, it parses token[i - 1] without removing a backtick first.
        /// </summary>
        static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            Fraction second = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
            {
                result = result + "$";
            }
            else if (Tokens.CheckToken(token[i - 1]) == 2)
            {
                result = result + "&";
            }
            result = result + MathFraction.GiaiThua(second).ToString();

            int start = i - 1;
            int end = i + 1;

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, result);
        }

        /// <summary>
        /// Handlers are tried in a fixed order, with EvalMetric last. After any rewrite i stays the
        /// same, so position i is examined again; only a token that matches no handler advances i.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i = 0;
            while (i < nToken)
            {
                if ((token[i] == "[degree]"))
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
                    if (EvalMetric(ref token, ref nToken, ref i))
                    {
                        continue;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }
    }
}
