/*
 * Holds a rational number as two doubles whose quotient is Value, and formats it for display in
 * several modes. Arithmetic operators and the two- and three-number constructors run their result
 * through rutGon. rutGon divides out the common factor found by uscln and falls back to a decimal
 * over 1 when a part is not whole or the fraction would be too long to show. Division and all
 * comparisons work on Value rather than on the parts. The string constructor parses an "a|b" form
 * after a two-character prefix, and ConvertToDegree, ConvertToIntegerString and ConvertToEng turn
 * the value into degree, fixed, scientific or engineering text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// A struct, so assignment copies both parts, and rutGon changes the instance it is called on
    /// in place.
    /// </summary>
    public struct Fraction
    {
        double mTuSo;
        double mMauSo;
        /// <summary>
        /// Set to -1 by the string and two-number constructors; the implicit conversion from double
        /// and every operator leave it at its default of 0.
        /// </summary>
        public int inDegree;

        public static Fraction num0
        {
            get { return (Fraction)0; }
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
        public double Value
        {
            get
            {
                return mTuSo / mMauSo;
            }
        }
        public bool CanDrawFraction
        {
            get
            {
                // True only for a proper a|b form: both parts whole, a nonzero top and a bottom
                // other than 1. E.g. 3 over 4 is true, while 4 over 1 and 0.5 over 1 are false.
                if (!isInteger(mTuSo) || !isInteger(mMauSo))
                    return false;
                else if (mTuSo == 0)
                    return false;
                else if (mMauSo == 1)
                    return false;
                else
                    return true;
            }
        }
        public bool CanDrawDegree
        {
            get
            {
                // ConvertToDegree returns an empty string when the value is too large for degree
                // form, and that is the only case tested here.
                string st = ConvertToDegree();
                if (st == "")
                    return false;
                else
                    return true;
            }
        }
        public bool IsInteger
        {
            get
            {
                // Tests the quotient, not the parts, so 6 over 3 counts as whole.
                if (isInteger(Value))
                    return true;
                else
                    return false;
            }
        }
        public Fraction(string st)
        {
            try
            {
                // The first two characters are a prefix and are dropped before parsing, e.g.
                // "$$3|4" yields 3 over 4. The parts are kept exactly as parsed, with no rutGon,
                // and any exception, including one from a string shorter than two characters,
                // becomes SyntaxError.
                st = st.Remove(0, 2);
                Fraction temp = ConvertToFraction(st);
                this.mTuSo = temp.mTuSo;
                this.mMauSo = temp.mMauSo;
                inDegree = -1;
            }
            catch
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }
        }
        public Fraction(double ts, double ms)
        {
            // A zero bottom raises MathError. A negative bottom flips both signs so the bottom is
            // positive before reduction, e.g. (6, -4) becomes -6 over 4 and then -3 over 2.
            if (ms == 0)
            {
                Exceptions.MathError e = new Exceptions.MathError();
                throw e;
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
            this.inDegree = -1;
            rutGon();
        }
        public Fraction(double x, double ts, double ms)
        {
            if (ms == 0)
            {
                Exceptions.MathError e = new Exceptions.MathError();
                throw e;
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
            this.inDegree = -1;
            rutGon();
            // The whole part x is added after reducing, e.g. (2, 1, 4) gives 1/4 + 2 = 9/4. The
            // sum comes from operator +, so inDegree ends at 0, not -1.
            this = this + (Fraction)x;
        }
        public static implicit operator Fraction(double x)
        {
            // Gives x over 1 without calling rutGon, so a non-whole x stays as a decimal top.
            Fraction ans = new Fraction();
            ans.mTuSo = x;
            ans.mMauSo = 1;
            return ans;
        }
        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction ans = new Fraction();
            // Cross-multiplies over the product of the bottoms and lets rutGon cancel, e.g. 1/2 +
            // 1/3 = (3 + 2) / 6 = 5/6.
            ans.MauSo = left.MauSo * right.MauSo;
            ans.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            ans.rutGon();
            return ans;
        }
        public static Fraction operator -(Fraction left)
        {
            // Negates only the top and skips rutGon; negation leaves the common factor of the
            // parts unchanged.
            Fraction ans = new Fraction();
            ans.MauSo = left.MauSo;
            ans.TuSo = -left.TuSo;
            return ans;
        }
        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction ans = new Fraction();
            ans.MauSo = left.MauSo * right.MauSo;
            ans.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            ans.rutGon();
            return ans;
        }
        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction ans = new Fraction();
            // Multiplies tops and bottoms, e.g. 2/3 * 3/4 = 6/12, which rutGon reduces to 1/2.
            ans.mMauSo = left.mMauSo * right.mMauSo;
            ans.mTuSo = left.mTuSo * right.mTuSo;
            ans.rutGon();
            return ans;
        }
        public static Fraction operator /(Fraction left, Fraction right)
        {
            // Dividing by a zero Value raises MathError before either path runs.
            if (right.Value == 0)
                throw new MIVIREX.Exceptions.MathError();
            // When either side is not a proper a|b fraction, the quotient is computed in doubles
            // and returned as a decimal over 1, so 1 / 3 from two whole numbers gives 0.333… over
            // 1 rather than 1/3. Only two proper fractions are divided by cross-multiplying, e.g.
            // 1/2 by 3/4 gives 4/6, reduced to 2/3.
            if (!left.CanDrawFraction || !right.CanDrawFraction)
            {
                return (Fraction)(left.Value / right.Value);
            }
            else
            {
                Fraction ans = new Fraction();
                ans.mTuSo = left.mTuSo * right.mMauSo;
                ans.mMauSo = left.mMauSo * right.mTuSo;
                ans.rutGon();
                return ans;
            }
        }
        public static bool operator ==(Fraction left, Fraction right)
        {
            // All comparison operators compare the double Value, so differently stored parts with
            // the same quotient, such as 2/4 and 0.5 over 1, compare equal.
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
        private bool isInteger(double a)
        {
            // NaN and infinities count as not whole. Otherwise a value is whole when its magnitude
            // equals its floor, e.g. -3 is whole and 2.5 is not.
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double b = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > b)
                return false;
            else
                return true;
        }
        private double uscln(double a, double b)
        {
            // Returns 1 when either argument is not whole, so rutGon then divides by 1. Otherwise
            // it runs Euclid's remainder loop and returns the magnitude, e.g. (-6, 4) gives 2 and
            // (0, b) gives |b|.
            if (!isInteger(a) || !isInteger(b))
                return 1;
            else
                while (b != 0)
                {
                    double tmp = b;
                    b = a % b;
                    a = tmp;
                }
            return Math.Abs(a);
        }
        public static Fraction ConvertToFraction(string st)
        {
            Fraction ans = new Fraction();
            string[] numbers = st.Split('|');
            if (numbers.Length > 2)
                throw new MIVIREX.Exceptions.SyntaxError();
            try
            {
                ans.TuSo = Convert.ToDouble(numbers[0]);
                if (numbers.Length == 2)
                    ans.MauSo = Convert.ToDouble(numbers[1]);
                else
                    ans.MauSo = 1;
            }
            catch
            {
                throw new MIVIREX.Exceptions.SyntaxError();
            }
            return ans;
        }
        public override string ToString()
        {
            // Proper fractions print as "$a|b", and every other value prints as a "$"-prefixed
            // decimal.
            if (CanDrawFraction)
            {
                string tuso = Convert.ToInt32(mTuSo).ToString();
                string mauso = Convert.ToInt32(mMauSo).ToString();
                return ("$" + tuso + "|" + mauso);
            }
            else
            {
                // The value is written with 12 significant digits in E11 form. For a value without
                // a minus sign, mantissa characters 9 to 12 are its last four digits.
                string st = Value.ToString("E11");
                string[] words = st.Split('E');

                // A run of 999 followed by a digit above 4, or 000 followed by one of at most 4,
                // is treated as floating-point noise and the value is reformatted with 11
                // significant digits. E.g. 2.99999999996 ends in 9996, so G11 rounds it to 3 and
                // it prints as "$3".
                if (words[0][9] == '9' && words[0][10] == '9' && words[0][11] == '9')
                    if (words[0][12] > '4')
                    {
                        st = Value.ToString("G11");
                    }

                if (words[0][9] == '0' && words[0][10] == '0' && words[0][11] == '0')
                    if (words[0][12] <= '4')
                    {
                        st = Value.ToString("G11");
                    }

                // The chosen text is parsed back and printed with up to 12 significant digits.
                double ans = Convert.ToDouble(st);
                return "$" + ans.ToString("G12");
            }
        }
        public string ConvertToString(bool isDC)
        {
            // A proper fraction (|top| < bottom) is written as "a|b", and so is any fraction when
            // isDC is true. Otherwise an improper one becomes whole|remainder|bottom, e.g. 7/3
            // gives "2|1|3" and -7/3 gives "-2|1|3", with the sign carried only by the whole part.
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            else
                if (isDC)
                return          Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            else
            {
                int daunguyen = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int phanphanso = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);
                return Convert.ToInt32(daunguyen).ToString() + "|" + Convert.ToInt32(phanphanso).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }

        /// <summary>
        /// Strips trailing zeros but stops at a '.', which is kept, so "1.2300" gives "1.23" and
        /// "5.000" gives "5.". The callers pass mantissas from E or F formatting, which contain a
        /// point.
        /// </summary>
        private string Trim0Dot(string st)
        {
            while (true)
            {
                if (st[st.Length - 1] == '.')
                    break;
                else if (st[st.Length - 1] == '0')
                    st = st.Remove(st.Length - 1, 1);
                else
                    break;
            }
            return st;
        }

        /// <summary>
        /// Writes the magnitude as whole degrees, minutes and seconds to two decimals, separated by
        /// backticks, with a leading '-' for negatives. E.g. for 2.5125 the degrees are 2, 0.5125 *
        /// 60 = 30.75 gives 30 minutes, and 0.75 * 60 = 45 gives 45 seconds, so the text is
        /// "2`30`45.00" trimmed to "2`30`45.".
        /// </summary>
        public string ConvertToDegree()
        {

            bool isNegative = false;
            double ans = Value;
            // Values of magnitude 1e9 or more, or with 1000000 or more whole degrees, have no degree form;
            // the empty string is the "cannot draw" signal used by CanDrawDegree.
            if (Math.Abs(ans) >= 1e9)
                return "";
            if (Value < 0)
            {
                isNegative = true;
                ans = -ans;
            }

            int deg = Convert.ToInt32(Math.Floor(ans));
            if (deg >= 1000000)
                return "";
            ans = (ans - deg) * 60;

            // As in ToString, a minutes value whose 12-digit mantissa ends in 999 plus a digit
            // above 4 is rounded to 11 digits. This way 29.99999999999 minutes becomes 30 and is
            // not floored to 29.
            string st = ans.ToString("E11");
            string[] words = st.Split('E');

            if (words[0][9] == '9' && words[0][10] == '9' && words[0][11] == '9')
                if (words[0][12] > '4')
                {
                    st = ans.ToString("G11");
                }

            ans = Convert.ToDouble(st);

            // The minutes are then rounded to 13 significant digits before the whole minutes are
            // taken.
            ans = Convert.ToDouble(ans.ToString("E12"));

            int phut = Convert.ToInt32(Math.Floor(ans));
            // Seconds are the remaining fraction of a minute times 60, rounded to hundredths.
            ans = Math.Round((ans - phut) * 60,2);
            // A seconds value that rounds up to 60.00 carries into minutes, and 60 minutes into
            // degrees, so 1`59`60 shows as 2`0`0 rather than overflowing the seconds.
            if (ans == 60)
            {
                phut++;
                ans -= 60;
            }
            if (phut == 60)
            {
                deg++;
                phut = 0;
            }
            int giay = Convert.ToInt32(Math.Floor(ans));
            // The hundredths after the whole seconds, converted to an integer by Convert.ToInt32.
            int mili = Convert.ToInt32((ans - giay) * 100);

            string degreeString = deg.ToString() + "`" + phut.ToString();
            string secondString = giay.ToString();

            // When degrees, minutes and seconds together would exceed 10 characters, only degrees
            // and minutes are returned. E.g. 123456 degrees, 30 minutes and 15 seconds give
            // "123456`30".
            if ((degreeString.Length + 1 + secondString.Length) > 10)
                return isNegative ? "-" + degreeString : degreeString;

            degreeString += "`" + secondString + "." + mili.ToString("00");

            // The '.' before the hundredths always stops this loop, so whole seconds end in a bare
            // point, e.g. "1`30`0.00" becomes "1`30`0.".
            while (degreeString[degreeString.Length-1] =='0')
            {
                degreeString = degreeString.Remove(degreeString.Length-1);
            }
            // The text is capped at 11 characters before the sign is added.
            if (degreeString.Length > 11)
                degreeString = degreeString.Remove(11);
            if (isNegative)
                degreeString = "-" + degreeString;
            return degreeString;

        }

        /// <summary>
        /// Formats Value by a display code. Codes 0 to 9 are fixed-point with that many decimals,
        /// 10 to 19 are scientific with code minus 10 decimals, and 21 picks fixed or scientific by
        /// magnitude. Codes 20 and above 21 give trimmed scientific text outside the range 1e-9 to
        /// 1 and truncated fixed text inside it.
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger)
        {
            int a;
            string st;
            string[] words;
            string result;
            if (DisplayInteger < 10)
            {
                a = DisplayInteger;
                // E.g. code 2 and 3.14159 give "3.14". Magnitudes of 1e10 or more switch to E10
                // with trailing mantissa zeros removed, so 1.5e12 gives "1.5E+012".
                if (Math.Abs(Value) < 1e10)
                {                 
                    return Value.ToString("F" + a.ToString());
                }
                else
                {          
                    st = Value.ToString("E10");
                    words = st.Split('E');
                    words[0] = Trim0Dot(words[0]);
                    result = words[0] + "E";
                    if (words.Length == 2)
                        result += words[1];
                    return result;
                }
            }          
            else if (DisplayInteger < 20)        
            {
                a = DisplayInteger - 10;   
                // E.g. code 13 and 1234.56 give "1.235E+003".
                return Value.ToString("E" + a.ToString());
            }    
            else if (DisplayInteger == 21)            
            {
                // Small magnitudes use trimmed E10, e.g. 0.00012 gives "1.2E-004".
                if (Math.Abs(Value) < 0.00999999999950)
                {
                    st = Value.ToString("E10");
                    words = st.Split('E');
                    words[0] = Trim0Dot(words[0]);
                    result = words[0] + "E";
                    if (words.Length == 2)
                        result += words[1];
                    return result;
                }
                else if (Math.Abs(Value) < 9999999999.50)
                {
                    // Mid-range values use 10 significant digits and always show a point, e.g. 42
                    // gives "42.".
                    st = Value.ToString("G10");

                    if (!st.Contains("."))
                        st += ".";
                    return st;
                }
                else
                {
                    // Large values are first rounded to 10 significant digits and then written as
                    // trimmed E10.
                    double ans = Convert.ToDouble(Value.ToString("G10"));
                    string st1;
                    string[] words1;

                    string result2;

                    st1 = ans.ToString("E10");
                    words1 = st1.Split('E');

                    words1[0] = Trim0Dot(words1[0]);

                    result2 = words1[0] + "E";
                    if (words1.Length == 2)
                        result2 += words1[1];
                    return result2;
                }
            }
            else if (Math.Abs(Value) >= 1)
            {
                // For these codes, magnitudes of 1 or more, and below 1e-9, use trimmed E10.
                st = Value.ToString("E10");
                words = st.Split('E');
                words[0] = Trim0Dot(words[0]);
                result = words[0] + "E";
                if (words.Length == 2)
                    result += words[1];
                return result;
            }
            else if (Math.Abs(Value) < 1e-9)
            {
                st = Value.ToString("E10");
                words = st.Split('E');
                words[0] = Trim0Dot(words[0]);
                result = words[0] + "E";
                if (words.Length == 2)
                    result += words[1];
                return result;
            }
            else
            {     
                // The value is written with 18 decimals and cut to 11 characters, or 12 for
                // negatives so the '-' does not cost a digit, then trimmed, e.g. 0.125 gives
                // "0.125". F18 text has no 'E', so only the trimmed digits are returned.
                string st2 = Value.ToString("F18");
                if (Value < 0)
                {
                    {
                        st2 = st2.Remove(12);
                        st = st2;
                        words = st.Split('E');
                        words[0] = Trim0Dot(words[0]);
                        result = words[0] + (words.Length == 2 ? "E" : "");
                        if (words.Length == 2)
                            result += words[1];
                        return result;
                    }
                }
                else
                {
                    st2 = st2.Remove(11);
                    st = st2;
                    words = st.Split('E');
                    words[0] = Trim0Dot(words[0]);
                    result = words[0] + (words.Length == 2 ? "E" : "");
                    if (words.Length == 2)
                        result += words[1];
                    return result;
                }
            }
        }

        /// <summary>
        /// Rewrites the ConvertToIntegerString text with an exponent that is a multiple of 3 and a
        /// mantissa from 1 up to 1000. Zero, and values already in that range, are returned
        /// unchanged. Parsing the text means the result starts from the value as already rounded
        /// for display.
        /// </summary>
        public string ConvertToEng(int DisplayInteger)
        {
            string result = ConvertToIntegerString(DisplayInteger);
            double value = Convert.ToDouble(result);
            if (value == 0)
                return result;
            double ans = Math.Abs(value);

            int i = 0;
            double temp;
            if (ans < 1)
            {
                i = 0;
                temp = Math.Pow(10, i);
                // Steps i down by 3 until the mantissa reaches 1. E.g. for 0.0005, dividing by 1
                // and by 0.001 both give less than 1, while 0.0005 / 1e-6 = 500, so i ends at -6.
                while ((ans / temp < 1))
                {
                    i -= 3;
                    temp = Math.Pow(10, i);
                }
            }
            else
            {
                i = 0;
                temp = Math.Pow(10, i);
                // Steps i up by 3 while the mantissa is 1000 or more, e.g. 12345 stops at i = 3
                // with 12.345.
                while (((ans / temp) >= 1000))
                {
                    i += 3;
                    temp = Math.Pow(10, i);
                }
            }

            if (i == 0)
                return result;
           
            value = value / Math.Pow(10, i);
            string index="";
            // The exponent is padded to three digits and signed, so i = 3 gives "E+003" and i = -6
            // gives "E-006".
            if (Math.Abs(i) < 10) index="00" + Math.Abs(i).ToString();
            else if (Math.Abs(i) < 100) index = "0" + Math.Abs(i).ToString();
            else index=Math.Abs(i).ToString();
            if (i < 0) index = "-" + index;
            else   index = "+" +index;
            return value.ToString() + "E" + index;
        }

        /// <summary>
        /// Approximates the value by a fraction of whole numbers. A Euclid-style remainder loop on
        /// doubles finds a common measure of the two parts, counting a remainder below 1e-9 of the
        /// previous one as zero. Both parts are then divided by that measure and rounded to 10
        /// significant digits. E.g. 0.75 over 1 leaves remainders 0.25 then 0, so the measure is
        /// 0.25 and the result is 3 over 4 and true. result is overwritten, and a whole outcome or
        /// a zero top returns false through CanDrawFraction.
        /// </summary>
        public bool TryToParseFraction(ref Fraction result)
        {
            double tuso = mTuSo, mauso = mMauSo, temp;
            while (tuso != 0)
            {
                temp = tuso;
                tuso = mauso % tuso;
                if (Math.Abs(tuso / temp) < 0.000000001)
                    tuso = 0;
                mauso = temp;
            }
            tuso = mTuSo / mauso;
            tuso = Convert.ToDouble(tuso.ToString("E9"));
            mauso = mMauSo / mauso;
            mauso = Convert.ToDouble(mauso.ToString("E9"));
            result = new Fraction(tuso, mauso);
            return result.CanDrawFraction;
        }

        public void rutGon()
        {
            // A part that is not whole collapses the value to a decimal over 1.
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo = mTuSo / mMauSo;
                mMauSo = 1;
            }
            else
            {
                // Whole parts are divided by their common factor and the sign is moved to the top,
                // e.g. 6 over -4 becomes -3 over 2.
                double n = uscln(mTuSo, mMauSo);
                mTuSo = mTuSo / n;
                mMauSo = mMauSo / n;
                if (mMauSo < 0)
                {
                    mTuSo = -mTuSo;
                    mMauSo = -mMauSo;
                }
                // A part above 100000000 also collapses the value to a decimal.
                if (Math.Abs(mTuSo) > 100000000 || Math.Abs(mMauSo) > 100000000)
                {
                    mTuSo /= mMauSo;
                    mMauSo = 1;
                }
                else
                {
                    // Otherwise the digits of the mixed form whole, remainder, bottom are counted,
                    // and more than 8 collapses the value to a decimal. E.g. 123457 over 1000000
                    // needs 1 + 6 + 7 = 14 digits and becomes 0.123457 over 1, while 1 over 3
                    // needs 3 and stays.
                    int tuSoNguyen = Convert.ToInt32(Math.Abs(mTuSo));
                    int mauSoNguyen = Convert.ToInt32(Math.Abs(mMauSo));
                    int phanphanso = tuSoNguyen % mauSoNguyen;
                    tuSoNguyen /= mauSoNguyen;
                    string tuso = tuSoNguyen.ToString();
                    string mauso = mauSoNguyen.ToString();
                    string phanphansotostring = phanphanso.ToString();
                    if ((tuso.Length + mauso.Length + phanphansotostring.Length) > 8)
                    {
                        mTuSo /= mMauSo;
                        mMauSo = 1;
                    }
                }
            }

        }


    }
}
