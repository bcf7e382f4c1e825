/*
 * Rewrites a token array in place by collapsing each postfix one-operand operator, together with
 * the number token just before it, into a single result token. Eval scans left to right and hands
 * each degree mark, square, cube, [^-1], [!], angle-unit mark or metric prefix to a helper. The
 * helper reads the operand at token[i-1], computes the result with MathVector, and calls
 * Tokens.RemoveAndReplace to swap the operand and operator for the result string. Each helper
 * prefixes the result with "$" when Tokens.CheckToken reports 1 for the operand and "&" when it
 * reports 2.
 */
using System;
using System.Linq;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT.InternalProcess
{
    /// <summary>
    /// Provides functions for evaluating mathematical expressions.
    /// </summary>
    class EvalFunction2
    {
        /// <summary>
        /// Evaluates a metric
        /// </summary>
        /// <param name="token">Array of tokens</param>
        /// <param name="nToken">Number of tokens</param>
        /// <param name="i">Position of the token to be evaluated</param>
        /// <returns>True if the token is converted successfully</returns>
        private static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            // Maps a metric prefix token to its power of ten; any other token returns false so
            // Eval can move past it. For example, "5" followed by "<k>" gives 5 × 10^3 = 5000.
            int power = 0;
            if (token[i] == "<T>")
                power = 12;
            else if (token[i] == "<G>")
                power = 9;
            else if (token[i] == "<M>")
                power = 6;
            else if (token[i] == "<k>")
                power = 3;
            else if (token[i] == "<m>")
                power = -3;
            else if (token[i] == "<micro>")
                power = -6;
            else if (token[i] == "<n>")
                power = -9;
            else if (token[i] == "<p>")
                power = -12;
            else if (token[i] == "<f>")
                power = -15;
            else
                return false;
            
            // A prefix at index 0 has no operand before it.
            if (i < 1)
                throw new SyntaxError();
            
            // Remove "`" from token
            if (token[i - 1].Contains("`"))
            {
                // The backtick is stripped before the Vector is parsed and before CheckToken
                // inspects the token, so both see the bare number.
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Vector number = new Vector(token[i - 1]);
            string strNumber = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";
            // Scales every component of the operand by 10^power; "<micro>" with 2 gives 2 × 10^-6.
            number = number * MathVector.Pow(10d, power);
            strNumber += number.ToString();
            
            // The span runs from the operand to one past the prefix, so exactly two tokens are
            // replaced by strNumber.
            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
            return true;
        }

        /// <summary>
        /// Evaluate a Degree
        /// </summary>
        private static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            // Start is the operand before the first [degree]; end is overwritten by whichever
            // branch below matches.
            int start = i - 1;
            int end = start;

            string strNumber = "";

            // Remove "`" from token
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            Vector number1;
            Vector number = new Vector(token[i - 1]);
            // Only single-component values can take part in a degree expression; the same check is
            // repeated for the second and third numbers.
            if (number.n > 1)
                throw new MathError();
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";

            // Three shapes are accepted: a°, a°b° and a°b°c°. A second number is taken only when
            // CheckToken reports 1 for it; otherwise the single-value branch below is used.
            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) == 1)
            {
                // Remove "`" from token
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }

                Vector number2 = new Vector(token[i + 1]);
                if (number2.n > 1)
                    throw new MathError();
                // Once a second number is present it must be followed by its own [degree] token,
                // or the input is a syntax error.
                if (i + 2 < nToken && token[i + 2] == "[degree]")
                {
                    if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) == 1)
                    {
                        // Remove "`" from token
                        if (token[i + 3].Contains("`"))
                        {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }

                        Vector number3 = new Vector(token[i + 3]);
                        if (number3.n > 1)
                            throw new MathError();
                        // For tokens a, [degree], b, [degree], c, [degree], i points at the first
                        // [degree], so the third mark sits at i+4 and the span ends at i+5.
                        if (i + 4 < nToken && token[i + 4] == "[degree]")
                        {
                            // Only the first element's inDegree is set, and only when its
                            // CanDrawDegree allows it.
                            number1 = MathVector.Degree(number, number2, number3);
                            if (number1.array[0].CanDrawDegree)
                                number1.array[0].inDegree = 1;
                            strNumber += number1.ToString();
                            end = i + 5;
                        }
                        else
                            throw new SyntaxError();
                    }
                    else // Not have third
                    {
                        // For a, [degree], b, [degree] the span covers four tokens, so end is i+3.
                        number1 = MathVector.Degree(number, number2);
                        if (number1.array[0].CanDrawDegree)
                            number1.array[0].inDegree = 1;
                        strNumber += number1.ToString();
                        end = i + 3;
                    }
                }
                else
                    throw new SyntaxError();
            }
            else
            {
                // A lone a° replaces just the operand and the [degree] token.
                number1 = MathVector.Degree(number);
                if (number1.array[0].CanDrawDegree)
                    number1.array[0].inDegree = 1;
                strNumber += number1.ToString();
                end = i + 1;
            }

            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
        }

        /// <summary>
        /// Evaluate x²
        /// </summary>
        private static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            // Remove "`" from token
            if (token[i - 1].Contains("`"))
            {
                // Same backtick stripping as the other helpers, so the Vector parse and the
                // CheckToken call below both see the cleaned token.
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            // Number need Square
            Vector number = new Vector(token[i - 1]);
            string strNumber = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";

            // Append result and strNumber
            strNumber += MathVector.Square(number).ToString();

            // Indicate begin and end
            int start = i - 1;
            // As in the other helpers, end is one past the operator, so the operand and [x²]
            // become one token.
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
        }

        /// <summary>
        /// Evaluate x³
        /// </summary>
        private static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            // Remove "`" from token
            if (token[i - 1].Contains("`"))
            {
                // Cleans the operand before parsing, in the same way as EvalSquare.
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            // Number need take cube
            Vector number = new Vector(token[i - 1]);
            string strNumber = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";

            // Append result and strNumber
            strNumber += MathVector.Cube(number).ToString();

            // Indicate begin and end
            int start = i - 1;
            // Replaces the operand and the [x³] token with the cubed result.
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
        }

        /// <summary>
        /// Evaluate x^-1
        /// </summary>
        private static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            // Remove "`" from token
            if (token[i - 1].Contains("`"))
            {
                // Cleans the operand before parsing, in the same way as the other one-operand
                // helpers.
                token[i - 1] = token[i - 1].Replace("`", "");
            }

            // Number need evaluate
            Vector number = new Vector(token[i - 1]);
            string strNumber = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";

            // Append result and strNumber
            Vector number1 = MathVector.NghichDao(number);
            // The result of MathVector.NghichDao for the [^-1] token is written after any "$" or
            // "&" prefix chosen above.
            strNumber += number1.ToString();

            // Indicate begin and end
            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
        }

        /// <summary>
        /// Evaluate !
        /// </summary>
        private static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            // Number need evaluate
            Vector number = new Vector(token[i - 1]);
            // Unlike the helpers above, the operand is passed to Vector and CheckToken as it
            // stands, with no backtick stripping.
            string strNumber = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";

            // Append result and strNumber
            strNumber += MathVector.GiaiThua(number).ToString();

            // Indicate begin and end
            int start = i - 1;
            // Replaces the operand and the [!] token with the value from MathVector.GiaiThua.
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
        }

        /// <summary>
        /// Evaluate a value marked [fDeg], [fRad] or [fGra] into the current angle unit
        /// </summary>
        private static void EvalAngleMark(ref string[] token, ref int nToken, ref int i)
        {
            // The operand is converted from the unit named by the mark that follows it.
            Vector number = new Vector(token[i - 1]);
            string strNumber = "";
            if (Tokens.CheckToken(token[i - 1]) == 1)
                strNumber += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2)
                strNumber += "&";

            // Eval calls this only for [fDeg], [fRad] or [fGra], so the final else handles [fGra].
            if (token[i] == "[fDeg]")
                strNumber += MathVector.FromDegree(number).ToString();
            else if (token[i] == "[fRad]")
                strNumber += MathVector.FromRadian(number).ToString();
            else
                strNumber += MathVector.FromGrad(number).ToString();

            // The operand and the mark are replaced by the converted value.
            int start = i - 1;
            int end = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, start, end, strNumber);
        }

        /// <summary>
        /// Evaluates all operations that have only one operand
        /// </summary>
        /// <param name="token">Array of tokens</param>
        /// <param name="nToken">Number of tokens</param>
        public static void Eval(ref string[] token, ref int nToken)
        {
            // The loop bound is re-read every pass because each helper shrinks nToken through
            // RemoveAndReplace.
            int i = 0;

            while (i < nToken)
            {
                // Degree
                if (token[i] == "[degree]")
                {
                    // After a replacement i is not advanced, so the token that now sits at index i
                    // is examined next.
                    EvalDegree(ref token, ref nToken, ref i);
                    continue;
                }

                // x²
                if (token[i] == "[x²]")
                {
                    // Each operator is reduced as soon as it is met, so chained postfixes such as
                    // x²! apply left to right on the already-replaced operand.
                    EvalSquare(ref token, ref nToken, ref i);
                    continue;
                }

                // x³
                if (token[i] == "[x³]")
                {
                    // Handled the same way as [x²]: the cube replaces the operand and i stays put.
                    EvalCube(ref token, ref nToken, ref i);
                    continue;
                }

                // x^-1
                if (token[i] == "[^-1]")
                {
                    // [^-1] takes the operand at i-1 like the other postfix operators.
                    EvalNghichDao(ref token, ref nToken, ref i);
                    continue;
                }

                // !
                if (token[i] == "[!]")
                {
                    // [!] also reduces in place without moving i.
                    EvalGiaiThua(ref token, ref nToken, ref i);
                    continue;
                }

                // Angle marks
                if (token[i] == "[fDeg]" || token[i] == "[fRad]" || token[i] == "[fGra]")
                {
                    // All three angle marks go to one helper, which picks the conversion from
                    // token[i].
                    EvalAngleMark(ref token, ref nToken, ref i);
                    continue;
                }

                // Metric
                if (EvalMetric(ref token, ref nToken, ref i))
                {
                    continue;
                }

                // Only a token that matched no operator moves the scan forward.
                i++;
            }
        }
    }
}
