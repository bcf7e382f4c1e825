/*
 * Applies postfix operators to the token just before them: degree notation, square, cube, [^-1],
 * [!], the [fDeg], [fRad] and [fGra] conversions, power-of-ten prefix tokens and numbered [CONV..]
 * conversions. Eval scans the list once. Each handler parses the preceding token as a Fraction and
 * computes the new value. It keeps any "$" or "&" prefix the operand had, then calls
 * Tokens.RemoveAndReplace to collapse operand and operator into one result token. For conversions,
 * HeSoMetric supplies a factor, an offset and a direction. The list is edited in place through ref
 * parameters, so nToken shrinks as operators are consumed.
 */
using System;

using MIVIREX.BaseCode;
using MIVIREX.Exceptions;
using MIVIREX.CoreComp;
using MIVIREX.CoreComp.InternalProcess;

namespace MIVIREX.CoreComp.InternalProcess
{
    class EvalFunction2
    {
        /// <summary>
        /// Returns the scale factor for conversion code iConv and sets b to the offset added after
        /// scaling. Even codes divide (subtract b, then divide by the factor) and odd codes
        /// multiply (multiply, then add b), so each pair of codes is one conversion and its
        /// inverse, e.g. 1 is in to cm (times 2.54) and 2 is cm to in.
        /// </summary>
        private static Fraction HeSoMetric(int iConv,ref bool isNghichDao,ref Fraction b)
        {
            // Resetting b here means only codes 37 and 38 return with a nonzero offset.
            b = Fraction.num0;
            // This parity default covers every paired case but three: codes 19, 37 and 39 divide
            // and 20, 38 and 40 multiply, as set below.
            isNghichDao = (iConv % 2 == 0);
            switch(iConv)
            {
                case 1:
                case 2:
                    return (Fraction)2.54;
                case 3:
                case 4:
                    return (Fraction)0.3048;
                case 5:
                case 6:
                    return (Fraction)0.9144;
                case 7:
                case 8:
                    return (Fraction)1.609344;
                case 9:
                case 10:
                    return (Fraction)1.852;
                case 11:
                case 12:
                    return (Fraction)4046.856;
                case 13:
                case 14:
                    return (Fraction)3.785412;
                case 15:
                case 16:
                    return (Fraction)4.54609;
                case 17:
                case 18:
                    return (Fraction)3.085678e13;
                case 19:
                    isNghichDao = true;
                    return (Fraction)3.6;
                case 20:
                    isNghichDao = false;
                    return (Fraction)3.6;
                case 21:
                case 22:
                    return (Fraction)28.34952;
                case 23:
                case 24:
                    return (Fraction)0.4535924;
                case 25:
                case 26:
                    return (Fraction)101325.0;
                case 27:
                case 28:
                    return (Fraction)133.3224;
                case 29:
                case 30:
                    return (Fraction)0.7457;
                case 31:
                case 32:
                    return (Fraction)98066.5;
                case 33:
                case 34:
                    return (Fraction)9.80665;
                case 35:
                case 36:
                    return (Fraction)6.894757;
                case 37:
                    isNghichDao = true;
                    b = (Fraction)32.0;
                    return (Fraction)1.8;
                case 38:
                    isNghichDao = false;
                    b = (Fraction)32.0;
                    return (Fraction)1.8;
                case 39:
                    isNghichDao = true;
                    return (Fraction)4.1858;
                case 40:
                    isNghichDao = false;
                    return (Fraction)4.1858;
            }
            // An unknown code returns a zero factor, so an even unknown code divides by zero and an
            // odd one yields b, which is zero here.
            return Fraction.num0;
        }

        private static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            // The two characters after "[CONV" are parsed as the code. A six-character token
            // therefore throws from Substring, and non-digit characters throw from
            // Convert.ToInt32.
            if (token[i].Length > 5 && token[i].Substring(0, 5) == "[CONV")
            {
                int iConv = Convert.ToInt32(token[i].Substring(5, 2));
                bool isNghichDao = false;
                Fraction b = Fraction.num0;
                Fraction ths = EvalFunction2.HeSoMetric(iConv, ref isNghichDao, ref b);
                // The operand is the token just before the conversion; at index 0 there is none,
                // so SyntaxError is thrown.
                if (i < 1) throw new SyntaxError();
                // The backtick that EvalDegree appends is removed before the text is parsed as a
                // Fraction.
                if (token[i - 1].Contains("`"))
                {
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction newToken = new Fraction(token[i - 1]);
                string result = "";
                // When CheckToken classifies the operand as 1 or 2, its "$" or "&" prefix is
                // carried onto the result, so later passes see the same kind of token.
                if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
                else if (Tokens.CheckToken(token[i-1]) == 2) result += "&";
                // Example: "[CONV01]" after 10 gives code 1, factor 2.54 and multiplication, so 10
                // × 2.54 + 0 = 25.4. Code 37 after 212 divides, giving (212 − 32) / 1.8 = 100.
                if (isNghichDao)
                {
                    newToken = (newToken - b) / ths;
                }
                else
                {
                    newToken = newToken * ths + b;
                }
                result += newToken.ToString();
                // iEnd is exclusive, so indexes i − 1 and i, the operand and the conversion token,
                // become the single result token.
                int iStart = i - 1;
                int iEnd = i + 1;
                Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Maps each prefix token to a power of ten and scales the preceding operand by it. Any
        /// other token returns false, so Eval goes on to try EvalMetric.
        /// </summary>
        private static bool EvalEngeer(ref string[] token, ref int nToken, ref int i)
        {
            int mu;
            if (token[i] == "<T>") mu = 12;
            else if (token[i] == "<G>") mu = 9;
            else if (token[i] == "<M>") mu = 6;
            else if (token[i] == "<k>") mu = 3;
            else if (token[i] == "<m>") mu = -3;
            else if (token[i] == "<micro>") mu = -6;
            else if (token[i] == "<n>") mu = -9;
            else if (token[i] == "<p>") mu = -12;
            else if (token[i] == "<f>") mu = -15;
            else return false;
            if (i < 1) throw new SyntaxError();
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // Example: 5 followed by "<k>" gives mu 3, so 5 × 10³ = 5000; "<m>" after 5 gives 5 ×
            // 10⁻³ = 0.005.
            newToken *= MathFraction.Pow((Fraction)10.0, (Fraction)(double)mu);
            result += newToken.ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
            return true;
        }

        /// <summary>
        /// Folds up to three operand/[degree] pairs into one value through MathFraction.Degree with
        /// one, two or three arguments. A following token is taken as the next part only when
        /// CheckToken returns 1. Once a part is taken, a [degree] must follow it, or SyntaxError is
        /// thrown.
        /// </summary>
        private static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            int iStart = i - 1;
            int iEnd = iStart;
            string result = "";
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction newD;
            Fraction newToken = new Fraction(token[i - 1]);
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // If the token after [degree] is missing, or is not one for which CheckToken returns
            // 1, only the operand and this [degree] are folded through the one-argument Degree,
            // with iEnd i + 1.
            if (i + 1 < nToken && Tokens.CheckToken(token[i + 1]) == 1)
            {
                if (token[i + 1].Contains("`"))
                {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction d = new Fraction(token[i + 1]);
                if (i + 2 < nToken && token[i + 2] == "[degree]")
                {
                    if (i + 3 < nToken && Tokens.CheckToken(token[i + 3]) == 1)
                    {
                        if (token[i + 3].Contains("`"))
                        {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }
                        Fraction s = new Fraction(token[i + 3]);

                        if (i + 4 < nToken && token[i + 4] == "[degree]")
                        {
                            newD = MathFraction.Degree(newToken, d, s);
                            result += newD.ToString();
                            // Example: "1 [degree] 30 [degree] 15 [degree]" with i at 1 gives
                            // Degree(1, 30, 15) and iEnd 6, so indexes 0 to 5 collapse into one
                            // token.
                            iEnd = i + 5;
                        }
                        else throw new SyntaxError();
                    }
                    else
                    {
                        // Reached when no third part follows. For example, "1 [degree] 30
                        // [degree]" with i at 1 gives Degree(1, 30) and iEnd 4, replacing indexes
                        // 0 to 3.
                        newD = MathFraction.Degree(newToken, d);
                        result += newD.ToString();
                        iEnd = i + 3;
                    }
                }
                else throw new SyntaxError();
            }
            else
            {
                newD = MathFraction.Degree(newToken);
                result += newD.ToString();
                iEnd = i + 1;
            }
            // The backtick marks the result so EvalSimpleString can report it through checkDegree.
            // Handlers in this file that strip backticks remove it again when the value is used as
            // an operand.
            if (newD.CanDrawDegree) result += "`";
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        /// <summary>
        /// EvalSquare, EvalCube and EvalNghichDao share one shape: strip a backtick from the
        /// operand at i − 1, compute, and replace the two tokens with the result.
        /// </summary>
        private static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.Square(newToken).ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        private static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.Cube(newToken).ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        private static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`"))
            {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            // Divides one by the operand, so [^-1] after 4 yields 0.25.
            Fraction result1 = (Fraction)1.0 / newToken;
            result += result1.ToString();
            int iStart=i-1;
            int iEnd=i+1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        private static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.GiaiThua(newToken).ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }
        /// <summary>
        /// Replaces the operand and [fDeg] with MathFraction.FromDegree of the operand. The [fRad]
        /// and [fGra] handlers below do the same with their own MathFraction conversion.
        /// </summary>
        private static void EvalFDeg(ref string[] token, ref int nToken, ref int i)
        {
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.FromDegree(newToken).ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        private static void EvalFRad(ref string[] token, ref int nToken, ref int i)
        {
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.FromRadian(newToken).ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        private static void EvalFGra(ref string[] token, ref int nToken, ref int i)
        {
            Fraction newToken = new Fraction(token[i - 1]);
            string result = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) result += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) result += "&";
            result += MathFraction.FromGrad(newToken).ToString();
            int iStart = i - 1;
            int iEnd = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, iStart, iEnd, result);
        }

        /// <summary>
        /// Each token goes to at most one handler, tried in the order below. A matching handler
        /// rewrites the list and i is left unchanged, so whatever token now sits at i is examined
        /// next. Only an unmatched token advances i, and the loop ends once i reaches the shrinking
        /// nToken.
        /// </summary>
        public static void Eval(ref string[] token, ref int nToken)
        {
            int i=0;
            while (i<nToken)
            {
                if(token[i]=="[degree]")
                {
                    EvalDegree(ref token,ref nToken,ref i);
                    continue;
                }
                if (token[i] == "[x²]")
                {
                    EvalSquare(ref token, ref nToken, ref i);
                    continue;
                }
                if (token[i] == "[x³]")
                {
                    EvalCube(ref token, ref nToken, ref i);
                    continue;
                }
                if (token[i] == "[^-1]")
                {
                    EvalNghichDao(ref token, ref nToken, ref i);
                    continue;
                }
                if (token[i] == "[!]")
                {
                    EvalGiaiThua(ref token, ref nToken, ref i);
                    continue;
                }
                if (token[i] == "[fDeg]")
                {
                    EvalFDeg(ref token, ref nToken, ref i);
                    continue;
                }
                if(token[i] == "[fRad]")
                {
                    EvalFRad(ref token,ref nToken,ref i);
                    continue;
                }
                if (token[i] == "[fGra]")
                {
                    EvalFGra(ref token, ref nToken, ref i);
                    continue;
                }
                // These two handlers report whether they matched, unlike the ones above, which are
                // called only after the exact token text has been checked.
                if (EvalEngeer(ref token, ref nToken, ref i)) continue;
                if (EvalMetric(ref token, ref nToken, ref i)) continue;
                i++;
            }
        }
    }
}
