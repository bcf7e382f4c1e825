using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using Screen=MIVIREX.DisplayScreen.Screen;
namespace MIVIREX.CoreSD.InternalProcess
{
    class EvalFunction2
    {
        /// <summary>
        /// Returns false when the token is not a metric prefix, so the caller advances past it; on
        /// true the caller re-reads the same index, which now holds the merged result.
        /// </summary>
        private static bool EvalMetric(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            // Metric system exponents
            int pow;
            if (ref_token[ref_i] == "<T>")
                pow = 12;
            else if (ref_token[ref_i] == "<G>")
                pow = 9;
            else if (ref_token[ref_i] == "<M>")
                pow = 6;
            else if (ref_token[ref_i] == "<k>")
                pow = 3;
            else if (ref_token[ref_i] == "<m>")
                pow = -3;
            else if (ref_token[ref_i] == "<micro>")
                pow = -6;
            else if (ref_token[ref_i] == "<n>")
                pow = -9;
            else if (ref_token[ref_i] == "<p>")
                pow = -12;
            else if (ref_token[ref_i] == "<f>")
                pow = -15;
            else
                return false;

            // A prefix needs a number before it; at the start of the expression there is none, so
            // this is a syntax error.
            if (ref_i < 1)
                throw new SyntaxError();
            // A backquote marks a value that is drawn in degree form; it is stripped before
            // parsing, so the scaled result loses that mark.
            if (ref_token[ref_i - 1].Contains("`"))
            {
                ref_token[ref_i - 1] = ref_token[ref_i - 1].Replace("`","");
            }
            Fraction value = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            // The "$" or "&" tag of the operand is copied to the front of the result, so the
            // replacement token keeps the same kind as the number it replaces.
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            // For example, 5 followed by <k> becomes 5 × 10^3 = 5000, and 2 followed by <m>
            // becomes 2 × 10^-3 = 1/500.
            value *= MathFraction.Pow(10, pow);

            s += value;

            // The operand and the prefix, two tokens, are replaced by one token.
            int startIndex = ref_i - 1;
            int endIndex = ref_i + 1;

            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
            return true;
        }

        /// <summary>
        /// Accepts d°, d°m° or d°m°s°, reading forward from the first [degree]. The minute and
        /// second parts must be tokens of kind 1, and a seconds value without a closing [degree] is
        /// a syntax error.
        /// </summary>
        private static void EvalDegree(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            int startIndex = ref_i - 1;
            int endIndex = startIndex;
            string s = "";

            if (ref_token[ref_i - 1].Contains("`"))
            {
                ref_token[ref_i - 1] = ref_token[ref_i - 1].Replace("`", "");
            }
            Fraction d,
                d1 = new Fraction(ref_token[ref_i - 1]);
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            if ((ref_i + 1 < ref_nToken) &&
                Tokens.CheckToken(ref_token[ref_i + 1]) == 1)
            {
                if (ref_token[ref_i + 1].Contains("`"))
                {
                    ref_token[ref_i + 1] = ref_token[ref_i + 1].Replace("`", "");
                }
                Fraction d2 = new Fraction(ref_token[ref_i + 1]);

                // A minutes value must be followed by its own [degree], otherwise the form is
                // rejected.
                if ((ref_i + 2 < ref_nToken) &&
                    ref_token[ref_i + 2] == "[degree]")
                {
                    if ((ref_i + 3 < ref_nToken) &&
                        Tokens.CheckToken(ref_token[ref_i + 3]) == 1)
                    {
                        if (ref_token[ref_i + 3].Contains("`"))
                        {
                            ref_token[ref_i + 3] = ref_token[ref_i + 3].Replace("`", "");
                        }
                        Fraction d3 = new Fraction(ref_token[ref_i + 3]);
                        if ((ref_i + 4 < ref_nToken) &&
                            ref_token[ref_i + 4] == "[degree]")
                        {
                            d = MathFraction.Degree(d1, d2, d3);
                            s += d;
                            endIndex = ref_i + 5;
                        }
                        else
                            throw new SyntaxError();
                    }
                    else
                    {
                        d = MathFraction.Degree(d1, d2);
                        s += d;
                        endIndex = ref_i + 3;
                    }
                }
                else
                    throw new SyntaxError();
            }
            else
            {
                d = MathFraction.Degree(d1);
                s += d;
                endIndex = ref_i + 1;
            }
            // The backquote is re-added when the result can be shown as degrees, so later
            // operators strip it before they parse the value.
            if (d.CanDrawDegree)
                s+="`";

            // Replaces everything from the degrees value up to the last consumed [degree] with one
            // token. For example, 1 [degree] 30 [degree] spans four tokens.
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
        }

        private static void EvalSquare(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            if (ref_token[ref_i - 1].Contains("`"))
            {
                ref_token[ref_i - 1] = ref_token[ref_i - 1].Replace("`", "");
            }
            Fraction d1 = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            s += MathFraction.Square(d1);
            int startIndex = ref_i - 1;
            int endIndex = ref_i + 1;
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
        }
        private static void EvalCube(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            if (ref_token[ref_i - 1].Contains("`"))
            {
                ref_token[ref_i - 1] = ref_token[ref_i - 1].Replace("`", "");
            }
            Fraction d1 = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            s += MathFraction.Cube(d1);
            int startIndex = ref_i - 1;
            int endIndex = ref_i + 1;
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
        }

        /// <summary>
        /// Reciprocal: for example, 4 becomes 1/4.
        /// </summary>
        private static void EvalNghichDao(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            if (ref_token[ref_i - 1].Contains("`"))
            {
                ref_token[ref_i - 1] = ref_token[ref_i - 1].Replace("`", "");
            }
            Fraction d1 = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            // A zero operand goes straight into the Fraction division; no check is made here.
            Fraction d2 = 1 / d1;
            s += d2;

            int startIndex = ref_i - 1;
            int endIndex = ref_i + 1;
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
        }

        /// <summary>
        /// Unlike the other operators, this one does not strip a backquote from the operand before
        /// parsing.
        /// </summary>
        private static void EvalGiaiThua(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            Fraction d1 = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            s += MathFraction.GiaiThua(d1);
            int startIndex = ref_i - 1;
            int endIndex = ref_i + 1;
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
        }

        /// <summary>
        /// Standardised score: (x − mean) / SD2, using the statistics held in Sd.stat at the moment
        /// of evaluation.
        /// </summary>
        private static void EvalDISTR4(ref string[] ref_token, ref int ref_nToken, ref int ref_i)
        {
            Fraction d;
            Fraction d1 = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";
            
            d = (d1 - Sd.stat.Mean) / Sd.stat.SD2;
            s += d;
            int startIndex = ref_i - 1;
            int endIndex = ref_i + 1;
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, startIndex, endIndex, s);
            
        }

        /// <summary>
        /// A value marked with the DRG menu's unit (radians is the size of one such unit in
        /// radians) becomes a value in the current angle unit: in RAD, 90 [fDeg] gives π/2.
        /// </summary>
        private static void EvalFAngle(ref string[] ref_token, ref int ref_nToken, ref int ref_i, double radians)
        {
            Fraction d1 = new Fraction(ref_token[ref_i - 1]);
            string s = "";
            if (Tokens.CheckToken(ref_token[ref_i - 1]) == 1)
                s += "$";
            else if (Tokens.CheckToken(ref_token[ref_i - 1]) == 2)
                s += "&";

            s += MathFraction.RadianToOther(d1.Value * radians);
            Tokens.RemoveAndReplace(ref ref_token, ref ref_nToken, ref_i - 1, ref_i + 1, s);
        }

        /// <summary>
        /// Scans left to right. Each postfix operator folds its preceding operand into one token at
        /// i − 1, so the index is not advanced after a replacement and the next token slides into
        /// view.
        /// </summary>
        public static void Eval(ref string[] ref_token, ref int ref_nToken)
        {
            int i = 0;
            while (i < ref_nToken)
            {
                if (ref_token[i] == "[degree]")
                {
                    // Every operator branch reads the token at i − 1. Only the metric path checks
                    // that the index is at least 1.
                    EvalDegree(ref ref_token, ref ref_nToken, ref i);
                }
                else if (ref_token[i] == "[x²]")
                {
                    EvalSquare(ref ref_token, ref ref_nToken, ref i);
                }
                else if (ref_token[i] == "[x³]")
                {
                    EvalCube(ref ref_token, ref ref_nToken, ref i);
                }
                else if (ref_token[i] == "[^-1]")
                {
                    EvalNghichDao(ref ref_token, ref ref_nToken, ref i);
                }
                else if (ref_token[i] == "[!]")
                {
                    EvalGiaiThua(ref ref_token, ref ref_nToken, ref i);
                }
                else if (ref_token[i] == "[DISTR4]")
                {
                    EvalDISTR4(ref ref_token, ref ref_nToken, ref i);
                }
                else if (ref_token[i] == "[fDeg]")
                {
                    EvalFAngle(ref ref_token, ref ref_nToken, ref i, Math.PI / 180);
                }
                else if (ref_token[i] == "[fRad]")
                {
                    EvalFAngle(ref ref_token, ref ref_nToken, ref i, 1);
                }
                else if (ref_token[i] == "[fGra]")
                {
                    EvalFAngle(ref ref_token, ref ref_nToken, ref i, Math.PI / 200);
                }
                else
                {
                    if (EvalMetric(ref ref_token, ref ref_nToken, ref i))
                    {
                        // After a metric replacement the index is left unchanged, so the token now
                        // at i is examined again.
                        continue;
                    }
                    i++;
                }
            }	
        }
    }
}
