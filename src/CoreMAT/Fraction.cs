/*
 * Represents a number as mTuSo over mMauSo, both doubles, plus an inDegree flag that marks values
 * to be shown as degrees, minutes and seconds. The two numeric constructors, the +, - and *
 * operators and the fraction branch of / pass their results through rutGon. rutGon reduces whole
 * pairs by their Euclidean divisor. It collapses the value to a decimal over 1 when a part isn't
 * whole or when the mixed form would be too long. The operators keep inDegree only while
 * ConvertToDegree can still render the result, and comparisons look only at Value. The remaining
 * methods parse the '|'-separated, backtick-marked text form and render a value as a fraction, a
 * mixed number, degrees, or fixed, scientific or engineering text.
 */
using System;
using System.Collections.Generic;
using MIVIREX.Config;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT
{
    public struct Fraction
    {
        /// <summary>
        /// mTuSo carries the sign. mMauSo is kept positive by the numeric constructors and by
        /// rutGon.
        /// </summary>
        private double mTuSo;
        private double mMauSo;
        /// <summary>
        /// Only the value 1 is ever tested. The numeric constructors set -1, and the implicit
        /// conversion and operator results start at the struct default of 0.
        /// </summary>
        public int inDegree;

        #region Variables
        /// <summary>
        /// Zero as 0 over 1, built through the implicit conversion, so it never carries the degree
        /// flag.
        /// </summary>
        public static Fraction num0 { get { return (Fraction)0.0; } }
        public double TuSo
        {
            get { return mTuSo; }
            set { mTuSo = value; }
        }
        public double MauSo
        {
            get { return mMauSo; }
            set { mMauSo = value; }
        }

        /// <summary>
        /// Divides on every read, so 3 over 4 gives 0.75. Comparisons and the decimal text forms
        /// all work from this value.
        /// </summary>
        public double Value
        {
            get { return mTuSo / mMauSo; }
        }
        /// <summary>
        /// True only for a whole pair with a nonzero top and a bottom other than 1. So 5 over 2
        /// qualifies, while 6 over 1, 0 over 7 and anything rutGon collapsed to a decimal over 1 do
        /// not.
        /// </summary>
        public bool CanDrawFraction
        {
            get
            {
                if (!isInteger(mTuSo) || !isInteger(mMauSo)) return false;
                if (mTuSo == 0) return false;
                if (mMauSo == 1) return false;
                return true;
            }
        }
        public bool CanDrawDegree
        {
            get
            {
                // Runs the full conversion. An empty result means the magnitude is 1e9 or more, or
                // the whole degrees reach 1000000.
                string x = ConvertToDegree();
                if (x == "") return false;
                return true;
            }
        }

        public bool IsInteger
        {
            get
            {
                // Looks at Value rather than the stored parts, so an unreduced 6 over 3 from
                // ConvertToFraction still counts as whole.
                if (isInteger(this.Value)) return true;
                return false;
            }
        }

        #endregion

        // tao mot phan so
        // tao ra phan so tu mot string
        // nhap phan so
        public Fraction(string st)
        {

            try
            {
                // Skips the first two characters before parsing. Any failure, including text
                // shorter than two characters, is rethrown as SyntaxError. The parsed pair is kept
                // as is, and the degree flag is reset to -1.
                st = st.Remove(0, 2);
                Fraction res = ConvertToFraction(st);
                this.mTuSo = res.mTuSo;
                this.mMauSo = res.mMauSo;
                this.inDegree = -1;
            }
            catch
            {
                throw new SyntaxError();
            }
        }
        // tao phan so tu tu so va mau so
        // nhap phan so
        public Fraction(double ts, double ms)
        {
            // A zero bottom raises MathError. A negative bottom flips both signs, so (3, -4) is
            // stored as -3 over 4 before rutGon.
            if (ms == 0)
            {
                MathError err = new MathError();
                throw err;
            }
            if (ms < 0)
            {
                this.mMauSo = -ms;
                this.mTuSo = -ts;
            }
            else
            {
                this.mMauSo = ms;
                this.mTuSo = ts;
            }
            this.inDegree = -1;
            this.rutGon();
        }
        // tao phan so tu so nguyen va tu so va mau so
        // nhap phan so
        public Fraction(double x, double ts, double ms)
        {
            if (ms == 0)
            {
                MathError err = new MathError();
                throw err;
            }
            if (ms < 0)
            {
                this.mMauSo = -ms;
                this.mTuSo = -ts;
            }
            else
            {
                this.mMauSo = ms;
                this.mTuSo = ts;
            }
            this.inDegree = -1;
            this.rutGon();
            // The whole part is added after reducing, so (2, 1, 3) becomes 1 over 3 plus 2 over 1,
            // which operator + turns into 7 over 3.
            this = this + (Fraction)x;
        }
        /// <summary>
        /// Wraps x as x over 1 without rutGon, so a non-whole x simply stays a decimal.
        /// </summary>
        public static implicit operator Fraction(double x)
        {
            Fraction res = new Fraction();
            res.mTuSo = x;
            res.mMauSo = 1.0;
            return res;
        }

        #region tinh toan tren cac phan so

        /// <summary>
        /// Cross-multiplies, so 1 over 2 plus 1 over 3 gives 3 + 2 over 6, that is 5 over 6. The
        /// sum is a degree value only when both operands are.
        /// </summary>
        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction res = new Fraction();
            res.MauSo = left.MauSo * right.MauSo;
            res.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            res.rutGon();
            if ((left.inDegree == 1) && (right.inDegree == 1))
                if (res.CanDrawDegree) res.inDegree = 1;
            return res;

        }
        public static Fraction operator -(Fraction left)
        {
            // Negates only the top, so a positive bottom stays positive. No reduction is done.
            Fraction res = new Fraction();
            res.MauSo = left.MauSo;
            res.TuSo = -left.TuSo;
            if (left.inDegree == 1)
                if (res.CanDrawDegree) res.inDegree = 1;
            return res;
        }
        /// <summary>
        /// Same cross-multiplication and both-operands degree rule as operator +.
        /// </summary>
        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction res = new Fraction();
            res.MauSo = left.MauSo * right.MauSo;
            res.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            res.rutGon();
            if ((left.inDegree == 1) && (right.inDegree == 1))
                if (res.CanDrawDegree) res.inDegree = 1;
            return res;
        }

        /// <summary>
        /// Multiplies part by part and reduces. The XOR keeps the degree flag only when exactly one
        /// operand has it: degree times a plain factor stays degree, while degree times degree does
        /// not.
        /// </summary>
        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction res = new Fraction();
            res.mMauSo = left.mMauSo * right.mMauSo;
            res.mTuSo = left.mTuSo * right.mTuSo;
            res.rutGon();
            if (((left.inDegree == 1) ^ (right.inDegree == 1)))
                if (res.CanDrawDegree) res.inDegree = 1;
            return res;
        }

        public static Fraction operator /(Fraction left, Fraction right)
        {
            // A zero divisor raises MathError. If either side can't be drawn as a fraction (whole
            // values such as 6 over 1 included), the quotient of the two Values is returned as a
            // decimal over 1.
            if (right.Value == 0) throw new MathError();
            if ((!left.CanDrawFraction) || (!right.CanDrawFraction))
            {
                Fraction dec = (Fraction)(left.Value / right.Value);
                if (((left.inDegree == 1) ^ (right.inDegree == 1)))
                    if (dec.CanDrawDegree) dec.inDegree = 1;
                return dec;
            }
            else
            {
                // Cross-multiplies: 1 over 2 divided by -3 over 4 gives 4 over -6. rutGon divides
                // that by 2 and moves the sign up, giving -2 over 3.
                Fraction res = new Fraction();
                res.mTuSo = left.mTuSo * right.mMauSo;
                res.mMauSo = left.mMauSo * right.mTuSo;
                res.rutGon();
                if (((left.inDegree == 1) ^ (right.inDegree == 1)))
                    if (res.CanDrawDegree) res.inDegree = 1;
                return res;
            }
        }
        /// <summary>
        /// Equality and ordering compare only the decimal Values, so 1 over 2 equals 0.5 over 1 and
        /// the degree flag is ignored.
        /// </summary>
        public static bool operator ==(Fraction left, Fraction right)
        {
            if (left.Value == right.Value) return true;
            return false;
        }
        public static bool operator !=(Fraction left, Fraction right)
        {
            if (left.Value == right.Value) return false;
            return true;
        }
        public static bool operator >=(Fraction left, Fraction right)
        {
            if (left.Value >= right.Value) return true;
            return false;
        }
        public static bool operator <=(Fraction left, Fraction right)
        {
            if (left.Value <= right.Value) return true;
            return false;
        }
        public static bool operator >(Fraction left, Fraction right)
        {
            if (left.Value > right.Value) return true;
            return false;
        }
        public static bool operator <(Fraction left, Fraction right)
        {
            if (left.Value < right.Value) return true;
            return false;
        }
        #endregion

        #region Private Methods

        private bool isInteger(double a)
        {
            // NaN and infinities fail first. Otherwise a value is whole when its magnitude equals
            // its own floor, so -3.0 passes and 2.5 fails.
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double b = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > b) return false;
            return true;
        }

        /// <summary>
        /// Euclid's method with % on doubles. It returns 1 for non-whole input, which leaves the
        /// caller's division unchanged. For 12 and 18 the pairs run (18, 12), (12, 6), (6, 0),
        /// giving 6. The result is made positive, and 0 with 5 gives 5.
        /// </summary>
        private double uscln(double a, double b)
        {
            // thuat toan euclide
            if (!isInteger(a) || !isInteger(b)) return 1;
            while (b != 0)
            {
                double temp = b;
                b = a % b;
                a = temp;
            }
            return Math.Abs(a);
        }
        #endregion

        #region Public Methods
        public static Fraction ConvertToFraction(string st)
        {
            Fraction result = new Fraction();
            if (st.Contains("`"))
            {
                result.inDegree = 1;

                st = st.Replace("`", "");
            }
            string[] ans = st.Split('|');
            if (ans.Length > 2) throw new SyntaxError();
            try
            {
                result.TuSo = Convert.ToDouble(ans[0]);
                if (ans.Length == 2) result.MauSo = Convert.ToDouble(ans[1]);
                else result.MauSo = 1.0;
            }
            catch
            {
                throw new SyntaxError();
            }
            return result;
        }

        /// <summary>
        /// Output starts with '$' and ends with a backtick when inDegree is 1. A drawable fraction
        /// prints as top|bottom through Convert.ToInt32; anything else prints the decimal.
        /// </summary>
        public override string ToString()
        {
            string x="";
            if (inDegree == 1)
                x = "`";
            if (CanDrawFraction)
            {
                string ts = Convert.ToInt32(this.mTuSo).ToString();
                string ms = Convert.ToInt32(this.mMauSo).ToString();
                return "$" + ts + "|" + ms + x;
            }
            else
            {
                // E11 gives 12 significant digits. If mantissa characters 9 to 11 read 999
                // followed by a digit above 4, or 000 followed by a digit of 4 or less, the value
                // is reformatted with G11 so the extra digit rounds off. The text is then parsed
                // back and printed with G12.
                string a = this.Value.ToString("E11");
                string[] ans = a.Split('E');
                if ((ans[0][9] == '9') && (ans[0][10] == '9') && (ans[0][11] == '9'))
                    if (ans[0][12] > '4') a = this.Value.ToString("G11");
                if ((ans[0][9] == '0') && (ans[0][10] == '0') && (ans[0][11] == '0'))
                    if (ans[0][12] <= '4') a = this.Value.ToString("G11");
                double result = Convert.ToDouble(a);
                return "$" + result.ToString("G12") + x;
            }
        }
        public string ConvertToString(bool isDC)
        {
            // A proper fraction, or any fraction when isDC is true, prints as top|bottom.
            // Otherwise integer division truncates toward zero and the remainder uses the
            // magnitude of the top: 7 over 3 gives "2|1|3" and -7 over 3 gives "-2|1|3".
            if (Math.Abs(this.mTuSo) < this.mMauSo)
            {
                return Convert.ToInt32(this.mTuSo).ToString() + "|" + Convert.ToInt32(this.mMauSo).ToString();
            }

            else if (isDC)
                return Convert.ToInt32(this.mTuSo).ToString() + "|" + Convert.ToInt32(this.mMauSo).ToString();
            else
            {
                int a = Convert.ToInt32(this.mTuSo) / Convert.ToInt32(this.mMauSo);
                int b = Convert.ToInt32(Math.Abs(this.mTuSo)) % Convert.ToInt32(this.mMauSo);
                return "" + Convert.ToInt32(a).ToString() + "|" + Convert.ToInt32(b).ToString()
                      + "|" + Convert.ToInt32(this.mMauSo).ToString();
            }
        }
        /// <summary>
        /// Drops trailing '0' characters and stops at the decimal point or any other digit, so
        /// "1.2300" becomes "1.23" and "5.000" becomes "5.".
        /// </summary>
        private string Trim0Dot(string st)
        {
            while (st[st.Length - 1] != '.')
            {
                if (st[st.Length - 1] == '0') st = st.Remove(st.Length - 1, 1);
                else break;
            }
            return st;
        }
        /// <summary>
        /// Builds degree`minute`second text from the magnitude and puts a minus sign in front for
        /// negative values. Tracing 30.5: degree 30, minutes 30.0, seconds 0, giving "30`30`0.00",
        /// which trimming cuts to "30`30`0.".
        /// </summary>
        public string ConvertToDegree()
        {
            bool isNegative = false;
            double min;
            double value = this.Value;
            // Empty text means the value can't be shown this way; CanDrawDegree depends on that.
            if (Math.Abs(value) >= 1000000000.0) return "";
            if (this.Value < 0)
            {
                isNegative = true;
                value = -value;
            }
            int degree = Convert.ToInt32(Math.Floor(value));
            if (degree >= 1000000) return "";
            min = (value - degree) * 60.0;
            // Minutes get 12 significant digits. A tail of 999 followed by 5 or more is
            // reformatted with G11, so a value just under a whole minute rounds up to it.
            string tStr = min.ToString("E11");
            string[] st = tStr.Split('E');
            if ((st[0][9] == '9') && (st[0][10] == '9') && (st[0][11] == '9'))
                if (st[0][12] > '4') tStr = min.ToString("G11");
            min = Convert.ToDouble(tStr);

            //xu ly so ko duoc5 ga do tron
            min = Convert.ToDouble(min.ToString("E12"));


            // Seconds are rounded to two decimals. 60.00 seconds carries into a minute, and 60
            // minutes carries into a degree.
            int result1 = Convert.ToInt32(Math.Floor(min));
            min = Math.Round((min - result1) * 60.0, 2);
            if (min == 60.0)
            {
                result1++;
                min -= 60;
            }
            if (result1 == 60)
            {
                degree++;
                result1 = 0;
            }
            int second = Convert.ToInt32(Math.Floor(min));
            int third = Convert.ToInt32((min - second) * 100.0);
            string a = degree.ToString() + "`" + result1.ToString();

            string b = second.ToString();
            // When degrees, minutes and whole seconds would need more than 10 characters, only
            // degree`minute is returned.
            if (a.Length + 1 + b.Length > 10) return isNegative ? "-" + a : a;

            // Two decimal digits of seconds are appended, trailing zeros are trimmed and the text
            // is capped at 11 characters.
            a += "`" + second + "." + third.ToString("00");
            while (a[a.Length - 1] == '0') a = a.Remove(a.Length - 1);

            if (a.Length > 11)
                a = a.Remove(11);
            if (isNegative) a = "-" + a;
            return a;
        }


        /// <summary>
        /// DisplayInteger picks the style. Below 10 gives fixed-point with that many decimals. 10
        /// to 19 gives scientific with DisplayInteger - 10 decimals. 21 switches by magnitude. Any
        /// other code uses scientific for magnitudes of 1 and up or below 1e-9, and a cut plain
        /// decimal between. The scientific branches trim the E10 mantissa, so 12345678900 shows as
        /// "1.23456789E+010".
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger)
        {

            int num;
            string[] ans;
            string temp;
            string ValueString;
            double temp1;
            string[] ans11;
            string ans1;
            string value1;
            if (DisplayInteger < 10)
            {
                num = (int)DisplayInteger;
                // Fixed-point is used only below 1e10, so 3.14159 with code 2 gives "3.14". Larger
                // values fall back to trimmed scientific text.
                if (Math.Abs(this.Value) < 1e10)
                {
                    return this.Value.ToString("F" + num.ToString());
                }
                else
                {
                    temp = this.Value.ToString("E10");
                    ans = temp.Split('E');
                    ans[0] = Trim0Dot(ans[0]);
                    temp = ans[0] + "E";
                    if (ans.Length == 2) temp += ans[1];
                    return temp;
                }
            }
            else
            if (DisplayInteger < 20) // +10 la E
            {
                num = (int)(DisplayInteger - 10);
                return this.Value.ToString("E" + num.ToString());
            }
            else
            if (DisplayInteger == 21)// Norm 1
            {
                // Magnitudes under 0.0099999999995 go scientific. Those under 9999999999.9999995
                // print with G10 and always get a decimal point. Larger ones are rounded to 10
                // digits with G10 before the E10 form.
                if (Math.Abs(this.Value) < 0.0099999999995)
                {
                    temp = this.Value.ToString("E10");
                    ans = temp.Split('E');
                    ans[0] = Trim0Dot(ans[0]);
                    temp = ans[0] + "E";
                    if (ans.Length == 2) temp += ans[1];
                    return temp;
                }
                else if (Math.Abs(this.Value) < 9999999999.9999995)
                {
                    temp = this.Value.ToString("G10");
                    if (temp.Contains(".")== false) temp+=".";
                    return temp;
                }
                else
                {
                    temp1 = Convert.ToDouble(this.Value.ToString("G10"));
                    ValueString = temp1.ToString("E10");
                    ans11 = ValueString.Split('E');
                    ans11[0] = Trim0Dot(ans11[0]);
                    ans1 = ans11[0] + "E";
                    if (ans11.Length == 2) ans1 += ans11[1];
                    return ans1;
                }
            }
            else
            if (Math.Abs(this.Value) >= 1.0) // ra Scientific
            {
                temp = this.Value.ToString("E10");
                ans = temp.Split('E');
                ans[0] = Trim0Dot(ans[0]);
                temp = ans[0] + "E";
                if (ans.Length == 2) temp += ans[1];
                return temp;
            }
            else
            if (Math.Abs(this.Value) < 1e-9) // xuat ra, Scientific
            {
                temp = this.Value.ToString("E10");
                ans = temp.Split('E');
                ans[0] = Trim0Dot(ans[0]);
                temp = ans[0] + "E";
                if (ans.Length == 2) temp += ans[1];
                return temp;
            }
            else // can hien thi cho dep
            {
                // Prints 18 decimals and cuts to 11 characters, or 12 when a minus sign leads, so
                // the result is truncated rather than rounded. For example 0.5 gives
                // "0.500000000", trimmed to "0.5".
                value1 = this.Value.ToString("F18");
                if (this.Value < 0)
                {
                    value1 = value1.Remove(12);
                    temp = value1;
                    ans = temp.Split('E');
                    ans[0] = Trim0Dot(ans[0]);
                    temp = ans[0];
                    if (ans.Length == 2) temp += ans[1];
                    return temp;
                }
                else
                {
                    value1 = value1.Remove(11);
                    temp = value1;
                    ans = temp.Split('E');
                    ans[0] = Trim0Dot(ans[0]);
                    temp = ans[0];
                    if (ans.Length == 2) temp += ans[1];
                    return temp;
                }
            }
        }
        /// <summary>
        /// Parses the ConvertToIntegerString text back and steps the power of ten by 3 until the
        /// magnitude lies in 1 to under 1000. Zero, or a value already in that range, returns the
        /// display text unchanged. Otherwise 12345 gives "12.345E+003", and 0.00047 gives a
        /// mantissa near 470 with "E-006".
        /// </summary>
        public string ConvertToEng(int DisplayInteger)
        {
            string res;
            double roundres;
            int temp;
            double pow;
            string ret;
            res = this.ConvertToIntegerString(DisplayInteger);
            roundres = Convert.ToDouble(res);
            if (roundres == 0) return res;

            temp = 0;
            pow = Math.Pow(10, temp);
            if (Math.Abs(roundres) < 1)
            {
                temp = 0;
                pow = Math.Pow(10, temp);
                while (Math.Abs(roundres) / pow < 1)
                {
                    temp -= 3;
                    pow = Math.Pow(10, temp);
                }
            }
            else
            {
                temp = 0;
                pow = Math.Pow(10, temp);
                while (Math.Abs(roundres) / pow >= 1000)
                {
                    temp += 3;
                    pow = Math.Pow(10, temp);
                }
            }
            if (temp == 0) return res;
            roundres = roundres / (double)Math.Pow(10, temp);
            ret = "";
            // The exponent is left-padded with zeros to three digits before its sign is added.
            if (Math.Abs(temp) < 10) ret = "00" + Math.Abs(temp).ToString();
            else if (Math.Abs(temp) < 100) ret = "0" + Math.Abs(temp).ToString();
            else ret = Math.Abs(temp).ToString();
            if (temp < 0) ret = "-" + ret;
            else ret = "+" + ret;
            return roundres + "E" + ret;
        }

        /// <summary>
        /// Runs Euclid's method on doubles, treating a remainder under 1e-9 of the divisor as zero.
        /// Both parts are divided by the final divisor, rounded to 10 significant digits, and
        /// reduced by the constructor. For 0.75 over 1 the divisor is 0.25, giving 3 over 4 and
        /// true. A zero top skips the loop and yields 0 over 1, which returns false. result is
        /// overwritten either way.
        /// </summary>
        public bool TryToParseFraction(ref Fraction result)
        {
            double temp1 = mTuSo;
            double temp2 = mMauSo;
            while (temp1 != 0)
            {
                double x = temp1;
                temp1 = temp2 % temp1;
                if (Math.Abs(temp1 / x) < 1e-9) temp1 = 0;
                temp2 = x;
            }
            double a = mTuSo / temp2;
            a = Convert.ToDouble(a.ToString("E9"));
            double b = mMauSo / temp2;
            b = Convert.ToDouble(b.ToString("E9"));
            result = new Fraction(a, b);
            return result.CanDrawFraction;
        }
        /// <summary>
        /// Non-whole parts collapse to the decimal over 1. Whole parts are divided by uscln and the
        /// sign is moved to the top. The value collapses again if either part exceeds 1e8, or if
        /// its mixed form needs more than 8 digits in total.
        /// </summary>
        public void rutGon()
        {
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
                return;
            }
            double ans = uscln(mTuSo, mMauSo);
            mTuSo /= ans;
            mMauSo /= ans;
            if (mMauSo < 0)
            {
                mTuSo = -mTuSo;
                mMauSo = -mMauSo;
            }
            if (Math.Abs(mTuSo) > 100000000.0 || mMauSo > 100000000.0)
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
                return;
            }
            // 1234567 over 8 splits into 154320, 8 and 7, eight digits in all, and stays a
            // fraction. 12345679 over 8 gives 1543209, 8 and 7, nine digits, and becomes
            // 1543209.875 over 1.
            int numerator = Convert.ToInt32(Math.Abs(mTuSo));
            int denominator = Convert.ToInt32(Math.Abs(mMauSo));
            int remainder = numerator % denominator;
            numerator /= denominator;
            string A = numerator.ToString();
            string B = denominator.ToString();
            string C = remainder.ToString();
            if (A.Length + B.Length + C.Length > 8)
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
                return;
            }
        }
        #endregion
    }
}
