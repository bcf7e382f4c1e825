/*
 * Evaluates postfix operators and unit suffixes in a token array, rewriting the array in place.
 * Eval scans left to right. At each marker it calls a handler. The handler parses the operand at
 * i-1 (and for degree notation the tokens after the marker) as a Fraction and computes with
 * MathFraction. It keeps a "$" or "&" prefix when Tokens.CheckToken classifies the operand as 1 or
 * 2. Tokens.RemoveAndReplace then collapses the consumed range into one result token. Handlers
 * never move i, so after a rewrite the loop examines whatever token now sits at i.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using System.Windows.Forms;
using MIVIREX.Exceptions;
using MIVIREX.CoreUnknown2.InternalProcess;
using MIVIREX.CoreUnknown2;
using MIVIREX.LCD;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;

namespace MIVIREX.CoreUnknown2.InternalProcess
{
    /// <summary>
    /// Static helpers only; every handler shares one contract: state2 is the first consumed index
    /// and state3 is one past the last consumed index.
    /// </summary>
    internal class EvalFunction2
    {
        #region "Đổi đơn vị hệ mét về hệ đo lường Anh, Mỹ"
        /// <summary>
        /// Returns the factor for a unit-conversion code and sets isNghichDao, which tells
        /// EvalMetric to divide by the factor instead of multiplying.
        /// </summary>
        private static Fraction HeSoMetric(int iConv, ref bool isNghichDao)
        {
            // Default direction comes from parity: odd codes multiply and even codes divide, so
            // code 1 turns 1 into 2.54 and code 2 turns 2.54 into 1.
            isNghichDao = ((iConv % 2) == 0);
            switch (iConv)
            {
                case 1:
                case 2:
                    return 2.54;   //in=>cm
                case 3:
                case 4:
                    return 0.3048;  //ft=>m
                case 5:
                case 6:
                    return 0.9144;   //yd=>n
                case 7:
                case 8:
                    return 1.609344;   //mile=>km
                case 9:
                case 10:
                    return 1.852;   //n mile=>km
                case 11:
                case 12:
                    return 4046.856;     //acre=>m2
                case 13:
                case 14:
                    return 3.785412;    //US galloon=>l
                case 15:
                case 16:
                    return 4.54609;    //UK galloon=>l
                case 17:
                case 18:
                    return 3.085678E+13;    //pc=>km
                // Codes 19/20, 37/38 and 39/40 set the direction explicitly, which reverses the
                // parity rule: the odd code divides and the even code multiplies.
                case 19:
                    isNghichDao = true;
                    return 3.6;
                case 20:
                    isNghichDao = false;
                    return 3.6;
                case 21:
                case 22:
                    return 28.34952;    //oz=>g
                case 23:
                case 24:
                    return 0.4535924;    //lb=>kg
                case 25:
                case 26:
                    return 101325.0;       //atm=>Pa
                case 27:
                case 28:
                    return 133.3224;    //mmHg=>Pa
                case 29:
                case 30:
                    return 0.7457;     //HP=>kW
                case 31:
                case 32:
                    return 98066.5;
                case 33:
                case 34:
                    return 9.80665;  // kgf=>N  
                case 35:
                case 36:
                    return 6.894757;
                case 37:
                    isNghichDao = true;
                    return 33.8;
                case 38:
                    isNghichDao = false;
                    return 33.8;
                case 39:
                    isNghichDao = true;
                    return 4.1858;
                case 40:
                    isNghichDao = false;
                    return 4.1858;
                // Any unlisted code returns Fraction.num0 with the parity-derived direction.
                default:
                    return Fraction.num0;
            }
        }

        /// <summary>
        /// 2[CONVmetric]
        /// 2[CONVmetric]
        /// </summary>
        /// <param name="token"></param>
        /// <param name="nToken"></param>
        /// <param name="i"></param>
        private static bool EvalMetric(ref string[] token, ref int nToken, ref int i)
        {
            // Matches tokens starting with "[CONV"; anything else returns false so Eval can fall
            // through to advancing i.
            if (token[i].Length > 5 && (token[i].Substring(0, 5) == "[CONV"))
            {
                // The two characters after "[CONV" are the code, e.g. "[CONV03]" gives 3;
                // non-digits there make Convert.ToInt32 throw.
                int iConv = Convert.ToInt32(token[i].Substring(5, 2));
                bool isNghichDao = false;
                Fraction k = HeSoMetric(iConv, ref isNghichDao);
                // The code is parsed before this guard, so a marker in position 0 still reads its
                // code before the SyntaxError.
                if (i < 1)
                    throw new SyntaxError();
                // The backtick is removed before parsing the operand as a plain number; it is also
                // removed from the array itself, so later CheckToken calls see the stripped form.
                if (token[i - 1].Contains("`")) {
                    token[i - 1] = token[i - 1].Replace("`", "");
                }
                Fraction num = new Fraction(token[i - 1]);
                string st = "";
                if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
                else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
                // Example: "5" followed by "[CONV03]" gives odd code 3, so 5 × 0.3048 = 1.524.
                if (isNghichDao) num = num / k; else num = num * k;
                st += num.ToString();
                // Replaces the operand and the marker (indices i-1 and i) with the single result
                // token.
                int state2 = i - 1;
                int state3 = i + 1;
                Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region "Công trình quy đổi hệ Engeering lên đến 10^-15"

        /// <summary>
        /// Applies an SI prefix by multiplying the preceding number by 10^k; returns false without
        /// touching the array when token[i] is not one of the nine prefix tokens.
        /// </summary>
        private static bool EvalEngeer(ref string[] token, ref int nToken, ref int i)
        {
            int k;
            if (token[i] == "<T>") k = 12;
            else if (token[i] == "<G>") k = 9;
            else if (token[i] == "<M>") k = 6;
            else if (token[i] == "<k>") k = 3;
            else if (token[i] == "<m>") k = -3;
            else if (token[i] == "<micro>") k = -6;
            else if (token[i] == "<n>") k = -9;
            else if (token[i] == "<p>") k = -12;
            else if (token[i] == "<f>") k = -15;
            else return false;

            // Needs a number before the prefix, so a prefix in the first position is a syntax
            // error.
            if (i < 1)
                throw new SyntaxError();
            if (token[i - 1].Contains("`")) {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            // Example: "2" then "<k>" gives 2 × 10^3 = 2000; "5" then "<micro>" gives 5 × 10^-6.
            num *= MathFraction.Pow((Fraction)10, (Fraction)k);
            st += num.ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
            return true;
        }
        #endregion

        #region "Progress here"
        /// <summary>
        /// Collapses one, two or three numbers each followed by "[degree]" into a single value via
        /// the matching MathFraction.Degree overload. The operand is read from i-1 with no range
        /// check, so the marker must not be the first token.
        /// </summary>
        private static void EvalDegree(ref string[] token, ref int nToken, ref int i)
        {
            int state2 = i - 1;
            int state3 = state2;
            string st = "";
            if (token[i - 1].Contains("`")) {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction num;
            Fraction s1 = new Fraction(token[i - 1]);
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            // The expression continues only if the next token is classified as 1 by CheckToken;
            // otherwise the single-value form is used.
            if ((i + 1 < nToken) && Tokens.CheckToken(token[i + 1]) == 1)
            {
                if (token[i + 1].Contains("`")) {
                    token[i + 1] = token[i + 1].Replace("`", "");
                }
                Fraction s2 = new Fraction(token[i + 1]);
                // Once a second number follows, it must itself be followed by "[degree]", or
                // parsing fails.
                if ((i + 2 < nToken) && (token[i + 2] == "[degree]"))
                {
                    if ((i + 3 < nToken) && (Tokens.CheckToken(token[i + 3]) == 1))
                    {
                        if (token[i + 3].Contains("`")) {
                            token[i + 3] = token[i + 3].Replace("`", "");
                        }
                        Fraction s3 = new Fraction(token[i + 3]);
                        if ((i + 4 < nToken) && (token[i + 4] == "[degree]"))
                        {
                            // Three-part form: tokens i-1 through i+4 are consumed, hence state3 =
                            // i+5.
                            num = MathFraction.Degree(s1, s2, s3);
                            st += num.ToString();
                            state3 = i + 5;
                        }
                        else throw new SyntaxError();
                    }
                    else
                    {
                        num = MathFraction.Degree(s1, s2);
                        st += num.ToString();
                        state3 = i + 3;
                    }
                }
                else throw new SyntaxError();

            }
            else
            {
                num = MathFraction.Degree(s1);
                st += num.ToString();
                state3 = i + 1;
            }
            // A trailing backtick is appended when the result can be shown in degree form; the
            // other handlers strip this backtick from their operand before parsing.
            if (num.CanDrawDegree) st += "`";

            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        /// <summary>
        /// Replaces "x [x²]" with the square of x, keeping x's "$"/"&amp;" prefix.
        /// </summary>
        private static void EvalSquare(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            st += MathFraction.Square(num).ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        /// <summary>
        /// Replaces "x [x³]" with the cube of x, keeping x's "$"/"&amp;" prefix.
        /// </summary>
        private static void EvalCube(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            st += MathFraction.Cube(num).ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        private static void EvalNghichDao(ref string[] token, ref int nToken, ref int i)
        {
            if (token[i - 1].Contains("`")) {
                token[i - 1] = token[i - 1].Replace("`", "");
            }
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            // Reciprocal via int / Fraction, e.g. an operand of 4 yields 1/4.
            Fraction tmp = 1 / num;
            st += tmp.ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        /// <summary>
        /// Unlike the handlers above, this one and the three angle handlers below parse the operand
        /// without stripping a backtick first.
        /// </summary>
        private static void EvalGiaiThua(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            st += MathFraction.GiaiThua(num).ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        private static void EvalFDeg(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            st += MathFraction.FromDegree(num).ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        private static void EvalFRad(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            st += MathFraction.FromRadian(num).ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        private static void EvalFGra(ref string[] token, ref int nToken, ref int i)
        {
            Fraction num = new Fraction(token[i - 1]);
            string st = "";
            if (Tokens.CheckToken(token[i - 1]) == 1) st += "$";
            else if (Tokens.CheckToken(token[i - 1]) == 2) st += "&";
            st += MathFraction.FromGrad(num).ToString();
            int state2 = i - 1;
            int state3 = i + 1;
            Tokens.RemoveAndReplace(ref token, ref nToken, state2, state3, st);
        }
        /// <summary>
        /// Main pass. Each marker is rewritten where it stands, so nested postfix use such as "3
        /// [x²] [!]" is evaluated left to right: first the square, then the factorial of its
        /// result.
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
                else if (token[i] == "[fDeg]")
                {
                    EvalFDeg(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[fRad]")
                {
                    EvalFRad(ref token, ref nToken, ref i);
                }
                else if (token[i] == "[fGra]")
                {
                    EvalFGra(ref token, ref nToken, ref i);
                }
                else if (EvalEngeer(ref token, ref nToken, ref i))
                {
                    continue;
                }
                else if (EvalMetric(ref token, ref nToken, ref i))
                {
                    continue;
                }
                else
                {
                    // Only tokens no handler claims advance the scan.
                    i++;
                }
            }
        }
        #endregion
    }
}
