/*
 * Holds a value as a numerator and a positive denominator in doubles, and keeps it in lowest terms
 * by running rutGon after the constructors, after binary +, - and *, and after the exact branch of
 * /. rutGon also collapses the pair to a plain decimal over 1 when either part is not whole, or
 * when the parts or the mixed-number text would grow too long. Comparisons use the computed
 * quotient Value, not the parts. The rest turns the value into display text ("$"-prefixed fraction
 * or decimal, mixed number, degrees`minutes`seconds, or fixed, scientific and engineering notation
 * chosen by a display-mode number) and parses "a|b" text back.
 */
using System;
using System.Collections.Generic;
using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreCMPLX
{
    public struct Fraction
    {

        /// <summary>
        /// Acts as the numerator: Value divides it by mMauSo, and the constructors and rutGon put
        /// the sign of the whole value here.
        /// </summary>
        double mTuSo;
        /// <summary>
        /// The constructors and rutGon keep this positive. A struct made with new Fraction() starts
        /// with 0 here, so its Value is 0/0 (NaN) until both parts are set.
        /// </summary>
        double mMauSo;
        /// <summary>
        /// Each read builds a fresh zero over 1 through the implicit double conversion.
        /// </summary>
        public static Fraction num0
        {
            get
            {
                return (Fraction)0.0;
            }
        }
        public double TuSo
        {
            get
            {
                return mTuSo;
            }
            set
            {
                mTuSo = value;
            }
        }
        public double MauSo
        {
            get
            {
                return mMauSo;
            }
            set
            {
                mMauSo = value;
            }
        }
        /// <summary>
        /// A plain double quotient, so it carries the rounding of both parts; all six comparison
        /// operators go through it.
        /// </summary>
        public double Value
        {
            get
            {
                return mTuSo / mMauSo;
            }
        }
        /// <summary>
        /// True only for a whole, non-zero numerator over a whole denominator other than 1: 3/4
        /// gives true, while 6/1, 0/5 and 2.5/1 give false. ToString and operator / use it to
        /// choose between fraction and decimal handling.
        /// </summary>
        public bool CanDrawFraction
        {
            get
            {
                if (!isInteger(mTuSo) || !isInteger(mMauSo))
                    return false;
                else if (mTuSo == 0)
                    return false;
                else if (mMauSo == 1)
                    return false;
                else return true;
            }
        }
        /// <summary>
        /// Runs the full degree formatting and keeps only whether it produced text, which fails
        /// when the magnitude or the whole-number part is too large.
        /// </summary>
        public bool CanDrawDegree
        {
            get
            {
                string result = ConvertToDegree();
                if (result == "")
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Tests the quotient, not the parts, so 4/2 set through the properties still counts as
        /// whole.
        /// </summary>
        public bool IsInteger
        {
            get
            {
                if (isInteger(Value))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// A zero denominator throws MathError before any field is set; a negative one flips both
        /// signs, so (3, -4) is stored as -3/4 and then reduced.
        /// </summary>
        public Fraction(double ts, double ms)// ms = mau so
        {
            if (ms == 0)
            {
                MathError err = new MathError();
                throw err;
            }
            if (ms < 0)
            {
                mMauSo = -ms;
                mTuSo = -ts;
            }
            else
            {
                mMauSo = ms;
                mTuSo = ts;
            }
            rutGon();
        }
        /// <summary>
        /// Normalises like the two-argument constructor, then adds x as a whole part: (1, 1, 2)
        /// becomes 1/2 + 1 = 3/2.
        /// </summary>
        public Fraction(double x, double ts, double ms)// ms = mau so
        {
            if (ms == 0)
            {
                MathError err = new MathError();
                throw err;
            }
            if (ms < 0)
            {
                mMauSo = -ms;
                mTuSo = -ts;
            }
            else
            {
                mMauSo = ms;
                mTuSo = ts;
            }
            rutGon();
            this = this + (Fraction)(double)x;
        }
        /// <summary>
        /// Wraps x as x/1 without calling rutGon; a non-integral x stays a decimal over 1.
        /// </summary>
        public static implicit operator Fraction(double x)
        {
            Fraction tmp = new Fraction();
            tmp.mTuSo = x;
            tmp.mMauSo = 1;
            return tmp;

        }
        /// <summary>
        /// Cross-multiplies, then reduces: 1/2 + 1/3 gives 3 + 2 = 5 over 2·3 = 6, so 5/6. Both
        /// denominators are positive, so their product is too.
        /// </summary>
        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();
            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            result.rutGon();
            return result;
        }
        /// <summary>
        /// Only the numerator changes sign, so the denominator stays positive and the GCD is
        /// unchanged, and no reduction is needed.
        /// </summary>
        public static Fraction operator -(Fraction left)
        {
            return new Fraction { MauSo = left.MauSo, TuSo = -left.TuSo };
        }
        /// <summary>
        /// Same scheme as +, with the cross products subtracted: 1/2 - 1/3 gives (3 - 2)/6 = 1/6.
        /// </summary>
        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();
            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            result.rutGon();
            return result;
        }
        /// <summary>
        /// Multiplies straight across and lets rutGon cancel: 2/3 * 3/4 gives 6/12, reduced to 1/2.
        /// </summary>
        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();
            result.mMauSo = left.mMauSo * right.mMauSo;
            result.mTuSo = left.mTuSo * right.mTuSo;
            result.rutGon();
            return result;
        }
        /// <summary>
        /// When either side is whole, zero or a decimal, the quotient of the two Values comes back
        /// as a decimal over 1 (3/1 divided by 2/1 gives 1.5/1), and a zero divisor throws
        /// MathError first. Otherwise the divisor is inverted and multiplied: 1/2 divided by 3/4
        /// gives 4/6, reduced to 2/3. A negative divisor numerator leaves a negative denominator,
        /// which rutGon flips back.
        /// </summary>
        public static Fraction operator /(Fraction left, Fraction right)
        {
            if (!left.CanDrawFraction || !right.CanDrawFraction)
            {
                if (right.Value == 0)
                    throw new MathError();
                return (Fraction)((double)left.Value / (double)right.Value);
            }
            else
            {
                Fraction result = new Fraction();
                result.mTuSo = left.mTuSo * right.mMauSo;
                result.mMauSo = left.mMauSo * right.mTuSo;
                result.rutGon();
                return result;
            }
        }
        /// <summary>
        /// Exact double equality of the quotients, so 1/2 and 0.5/1 compare equal.
        /// </summary>
        public static bool operator ==(Fraction left, Fraction right)
        {
            if (left.Value == right.Value)
                return true;
            else
                return false;
        }
        public static bool operator !=(Fraction left, Fraction right)
        {
            if (left.Value == right.Value)
                return false;
            else
                return true;
        }
        public static bool operator >=(Fraction left, Fraction right)
        {
            if (left.Value >= right.Value)
                return true;
            else
                return false;
        }
        public static bool operator <=(Fraction left, Fraction right)
        {
            if (left.Value <= right.Value)
                return true;
            else
                return false;
        }
        public static bool operator >(Fraction left, Fraction right)
        {
            if (left.Value > right.Value)
                return true;
            else
                return false;
        }
        public static bool operator <(Fraction left, Fraction right)
        {
            if (left.Value < right.Value)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Compares the magnitude with its floor: 2.0 counts as whole, 2.5 does not.
        /// </summary>
        bool isInteger(double a)
        {
            double intPart = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > intPart)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Euclid's algorithm on doubles with %, returning a non-negative GCD; non-integral input
        /// returns 1, so the caller's divisions change nothing. Example: (6, 12) passes through
        /// (12, 6) and (6, 0) to give 6; (0, 5) gives 5, which turns 0/5 into 0/1.
        /// </summary>
        double uscln(double a, double b)
        {
            if (!isInteger(a) || !isInteger(b))
                return 1;
            while (b != 0)
            {
                double temp = b;
                b = a % b;
                a = temp;
            }
            return Math.Abs(a);
        }

        public static Fraction ConvertToFraction(string st)
        {
            Fraction result = new Fraction();
            String[] sublist = st.Split(new char[] { '|' });
            if (sublist.Length > 2)
                throw new SyntaxError();
            try
            {
                result.TuSo = Convert.ToDouble(sublist[0]);
                if (sublist.Length == 2)
                {
                    result.MauSo = Convert.ToDouble(sublist[1]);
                }
                else
                {
                    result.MauSo = 1;
                }
            }
            catch
            {
                throw new SyntaxError();
            }
            return result;
        }
        /// <summary>
        /// Puts "$" before either "numerator|denominator" or a decimal. The decimal is rounded
        /// through text and then printed with up to 12 significant digits: 0.1 + 0.2 gives the E11
        /// text 3.00000000000E-001, which parses back to 0.3 and prints "$0.3".
        /// </summary>
        public override string ToString()
        {
            if (CanDrawFraction)
            {
                string x = Convert.ToInt32(mTuSo).ToString();
                string y = Convert.ToInt32(mMauSo).ToString();
                return "$" + x + "|" + y;
            }
            else
            {
                string result = Value.ToString("E11");

                string[] atemp = result.Split(new char[] { 'E' });
                // When the mantissa characters at positions 9 to 11 are all '9' and position 12
                // holds a digit above '4', the G11 text (rounded to 11 significant digits)
                // replaces the E11 text.
                if (atemp[0][9] == '9' && atemp[0][10] == '9' && atemp[0][11] == '9')
                    if (atemp[0][12] > '4')
                    {
                        result = Value.ToString("G11");
                    }

                double x = Convert.ToDouble(result);
                return "$" + x.ToString("G12");
            }

        }
        /// <summary>
        /// A proper fraction, or any value when isDC is true, comes back as
        /// "numerator|denominator", otherwise as "whole|remainder|denominator". Integer division
        /// truncates toward zero and the remainder uses the magnitude, so 7/2 gives "3|1|2" and
        /// -7/2 gives "-3|1|2".
        /// </summary>
        public string ConvertToString(bool isDC)
        {
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            else if (isDC == true)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            else
            {
                int nguyen = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int rTuso = Convert.ToInt32((Math.Abs(mTuSo))) % Convert.ToInt32(mMauSo);
                return Convert.ToInt32(nguyen).ToString() + "|" + Convert.ToInt32(rTuso).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }
        /// <summary>
        /// Strips trailing '0' characters and stops at the first other character, never removing
        /// the '.': "1.500" becomes "1.5" and "2.000" becomes "2.".
        /// </summary>
        string Trim0Dot(string st)
        {
            while (st[st.Length - 1] != '.')
            {
                if (st[st.Length - 1] == '0')
                    st = st.Remove(st.Length - 1, 1);
                else
                {
                    break;
                }
            }
            return st;
        }
        /// <summary>
        /// Formats a value as degrees`minutes`seconds.hundredths. An empty string is returned when
        /// the magnitude is 1e9 or above, or its whole part reaches 1e6.
        /// </summary>
        public string ConvertToDegree()
        {
            // Works on the magnitude and puts '-' back at the end. Example: 1.5 gives 1 whole, 0.5
            // · 60 = 30 minutes and 0 seconds, built as "1`30`0.00" and trimmed to "1`30`0.".
            bool isNegative = false;
            double value = Value;
            if (Math.Abs(value) >= 1000000000)
                return "";
            if (Value < 0)
            {
                isNegative = true;
                value = -value;
            }
            int solanuaphannguyen = Convert.ToInt32(Math.Floor(value));
            if (solanuaphannguyen >= 1000000)
                return "";

            value = (value - solanuaphannguyen) * 60;

            // Same E11 check as in ToString, applied to the minutes before flooring, so
            // 29.9999999999 is rounded to 30 rather than floored to 29.
            string stdegreeToCheck = value.ToString("E11");

            string[] atemp = stdegreeToCheck.Split(new char[] { 'E' });
            if (atemp[0][9] == '9' && atemp[0][10] == '9' && atemp[0][11] == '9')
                if (atemp[0][12] > '4')
                {
                    stdegreeToCheck = value.ToString("G11");
                }
            value = Convert.ToDouble(stdegreeToCheck);
            value = Convert.ToDouble(value.ToString("E12"));
            int phut = Convert.ToInt32(Math.Floor(value));
            // Seconds are the leftover minute fraction times 60, rounded to two decimals.
            value = Math.Round((value - phut) * 60, 2);
            // Seconds that round to 60.00 roll over into the minutes, and 60 minutes into the
            // degrees.
            if (value == 60)
            {
                phut++;
                value -= 60;
                if (phut == 60)
                {
                    solanuaphannguyen++;
                    phut = 0;
                }
            }
            // Whole seconds and two-digit hundredths are taken from the rounded seconds.
            int giay = Convert.ToInt32(Math.Floor(value));
            int phangiay = Convert.ToInt32((value - giay) * 100);
            string stdegree = solanuaphannguyen.ToString() + "`" + phut.ToString();
            string stdegree2 = giay.ToString();
            // When degrees, minutes and seconds together would pass 10 characters, only
            // "degrees`minutes" is returned, without seconds.
            if ((stdegree.Length + 1 + stdegree2.Length) > 10)
                return isNegative ? "-" + stdegree : stdegree;
            stdegree += "`" + stdegree2 + "." + phangiay.ToString("00");
            // Trailing zeros of the hundredths are trimmed, down to the '.' when both digits are
            // zero.
            while (stdegree[stdegree.Length - 1] == '0')
            {
                stdegree = stdegree.Remove(stdegree.Length - 1);
            }
            // The unsigned text is capped at 11 characters before any '-' is added.
            if (stdegree.Length > 11) stdegree = stdegree.Remove(11);
            if (isNegative)
                stdegree = "-" + stdegree;
            return stdegree;
        }
        /// <summary>
        /// DisplayInteger chooses the notation. Below 10 it is the count of fixed decimals; 10 to
        /// 19 give scientific notation with DisplayInteger - 10 mantissa decimals; 21 picks
        /// scientific or ten-significant-digit text by size; 20 and anything above 21 take the last
        /// branch. With 2/3, mode 3 gives "0.667", mode 12 gives "6.67E-001" and mode 21 gives
        /// "0.6666666667".
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger)
        {
            if (DisplayInteger < 10)
            {
                int decimalPlaces = DisplayInteger;
                // Fixed notation is kept below 1e10; larger values switch to E10 text with the
                // mantissa zeros trimmed, so 1.5e12 prints "1.5E+012".
                if (Math.Abs(Value) < 10000000000.0)
                {
                    return Value.ToString("F" + decimalPlaces.ToString() + "");
                }
                else
                {
                    string stResult = Value.ToString("E10");
                    string[] substr = stResult.Split(new char[] { 'E' });
                    substr[0] = Trim0Dot(substr[0]);
                    string str = substr[0] + "E";
                    if (substr.Length == 2)
                        str += substr[1];
                    return str;
                }
            }
            else if (DisplayInteger < 20)
            {
                int precision = DisplayInteger - 10;
                return Value.ToString("E" + precision.ToString());
            }
            else if (DisplayInteger == 21)
            {
                // The thresholds sit just under 0.01 and 1e10. Between them, G10 text gets a '.'
                // appended when it has none, so 12345 prints "12345.".
                if (Math.Abs(Value) < 0.0099999999995)
                {
                    string stResult = Value.ToString("E10");
                    string[] substr = stResult.Split(new char[] { 'E' });
                    substr[0] = Trim0Dot(substr[0]);
                    string str = substr[0] + "E";
                    if (substr.Length == 2)
                        str += substr[1];
                    return str;
                }
                else if (Math.Abs(Value) < 9.9999999995e+09)
                {
                    string result = Value.ToString("G10");
                    if (!result.Contains("."))
                        result += ".";
                    return result;
                }
                else
                {
                    double x = Convert.ToDouble(Value.ToString("G10"));
                    string y = x.ToString("E10");
                    string[] substr = y.Split(new char[] { 'E' });
                    substr[0] = Trim0Dot(substr[0]);
                    string str = substr[0] + "E";
                    if (substr.Length == 2)
                        str += substr[1];
                    return str;
                }

            }
            else
            {
                // From 1 up to just under 1e10 this gives G10 text with a forced '.'; above that,
                // and below 1e-9, it gives trimmed E10 text.
                if (Math.Abs(Value) >= 1)
                {
                    if (Math.Abs(Value) < 9.9999999995e+09)
                    {
                        string result = Value.ToString("G10");
                        if (!result.Contains("."))
                            result += ".";
                        return result;
                    }
                    else
                    {
                        string stResult = Value.ToString("E10");
                        string[] substr = stResult.Split(new char[] { 'E' });
                        substr[0] = Trim0Dot(substr[0]);
                        string str = substr[0] + "E";
                        if (substr.Length == 2)
                            str += substr[1];
                        return str;
                    }

                }
                else if (Math.Abs(Value) < 1e-9)
                {
                    string stResult = Value.ToString("E10");
                    string[] substr = stResult.Split(new char[] { 'E' });
                    substr[0] = Trim0Dot(substr[0]);
                    string str = substr[0] + "E";
                    if (substr.Length == 2)
                        str += substr[1];

                    return str;
                }
                else
                {
                    // Values between 1e-9 and 1 print in F18 and are cut to 11 characters, or to
                    // 12 when negative so the digit count matches a positive value; then the
                    // trailing zeros go. Example: 0.5 gives "0.500000000" and then "0.5".
                    string result = Value.ToString("F18");
                    if (Value < 0)
                    {
                        result = result.Remove(12);
                        string stResult = result;
                        string[] substr = stResult.Split(new char[] { 'E' });
                        substr[0] = Trim0Dot(substr[0]);
                        string str = substr[0];
                        if (substr.Length == 2)
                            str += "E" + substr[1];

                        return str;
                    }
                    else
                    {
                        result = result.Remove(11);
                        string stResult = result;
                        string[] substr = stResult.Split(new char[] { 'E' });
                        substr[0] = Trim0Dot(substr[0]);
                        string str = substr[0];
                        if (substr.Length == 2)
                            str += "E" + substr[1];

                        return str;
                    }
                }
            }
        }
        public string ConvertToEng(int DisplayInteger)
        {
            // Re-parses the ConvertToIntegerString text and scales by powers of 1000 until the
            // magnitude lies in [1, 1000), writing the exponent as a sign and three digits. Zero,
            // and values already in that range, return the original text. Example: 12345 in mode
            // 21 becomes "12345.", then 12.345 with exponent 3, printed as "12.345E+003".
            string orgStr = ConvertToIntegerString(DisplayInteger);
            double reNum = Convert.ToDouble(orgStr);
            if (reNum == 0) return orgStr;
            double test = Math.Abs(reNum);
            int tmp = 0;
            if (test < 1)
            {
                tmp = 0;
                while (test / Math.Pow(10, (double)tmp)< 1)
                {
                    tmp = tmp - 3;
                }
            }
            else
            {
                tmp = 0;
                while (test / Math.Pow(10, (double)tmp) >= 1000)
                {
                    tmp = tmp + 3;
                }
            }
            if (tmp == 0) return orgStr;
            reNum = reNum / Math.Pow(10, (double)tmp);
            string strTmp = "";
            if(Math.Abs(tmp) < 10) strTmp = "00" + Math.Abs(tmp).ToString();
            else
                if (Math.Abs(tmp) < 100) strTmp = "0" + Math.Abs(tmp).ToString();
                else strTmp = Math.Abs(tmp).ToString();
            if(tmp < 0) strTmp = "-" + strTmp;
            else strTmp ="+"+ strTmp;
            return reNum.ToString() + "E" + strTmp;
        }
        /// <summary>
        /// Runs Euclid's algorithm on the two parts and treats a remainder below 1e-9 of the
        /// previous one as zero, so decimal parts also find a common measure. Both parts are
        /// divided by that measure, rounded to ten significant digits and passed to the
        /// constructor; result is written even when false is returned. Example: 0.75/1 steps 0.75,
        /// 0.25, 0, giving 3/4 and true; a zero numerator gives 0/1 and false.
        /// </summary>
        public bool TryToParseFraction(ref Fraction result)
        {
            double temptu = mTuSo;
            double tempmau = mMauSo;
            double tmp;
            while (temptu != 0)
            {
                tmp = temptu;
                temptu = tempmau % temptu;
                if (Math.Abs(temptu / tmp) < 1.0e-9)
                    temptu = 0;
                tempmau = tmp;
            }
            double tu = mTuSo / tempmau;
            tu = Convert.ToDouble(tu.ToString("E9"));
            double mau = mMauSo / tempmau;
            mau = Convert.ToDouble(mau.ToString("E9"));
            result = new Fraction(tu, mau);
            return result.CanDrawFraction;
        }
        /// <summary>
        /// Decimal parts fold into numerator/denominator over 1, so 2.5/2 becomes 1.25/1. Whole
        /// parts are divided by their GCD and given a positive denominator, but still fall back to
        /// a decimal over 1 when either part passes 1e8, or when the digits of whole part,
        /// remainder and denominator total more than 8. 6/8 becomes 3/4 (digits "0", "4", "3") and
        /// stays; 1234567/10000 gives 123, 10000 and 4567 (12 digits), so it becomes 123.4567/1.
        /// </summary>
        public void rutGon()
        {
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
                return;
            }
            double tmp;
            tmp = uscln(mTuSo, mMauSo);
            mTuSo /= tmp;
            mMauSo /= tmp;
            if (mMauSo < 0)
            {
                mTuSo = -mTuSo;
                mMauSo = -mMauSo;
            }
            if (Math.Abs(mTuSo) > 100000000 || mMauSo > 100000000)
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
            }
            else
            {
                int tsInt = Convert.ToInt32(Math.Abs(mTuSo));
                int msInt = Convert.ToInt32(Math.Abs(mMauSo));
                int phannguyenTsRmau = tsInt % msInt;
                tsInt = tsInt / msInt;
                string xtu = tsInt.ToString();
                string xmau = msInt.ToString();
                string r = phannguyenTsRmau.ToString();

                if ((xtu.Length + xmau.Length + r.Length) > 8)
                {
                    mTuSo /= mMauSo;
                    mMauSo = 1;
                }
            }
        }
    }
}
