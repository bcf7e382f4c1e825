/*
 * Holds a number as a pair of doubles, mTuSo over mMauSo, and provides arithmetic, comparison and
 * several text forms for it. Constructors and the +, -, *, / operators build a pair and then call
 * rutGon. When both parts are whole, rutGon divides them by their greatest common divisor;
 * otherwise, or when the parts grow too large, it folds the pair into a decimal over 1.
 * Comparisons work only on Value, the double quotient. ToString, ConvertToString, ConvertToDegree,
 * ConvertToIntegerString and ConvertToEng turn the number into text, and ConvertToEng reformats
 * the output of ConvertToIntegerString.
 */
using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// A value type, so default(Fraction) has both parts 0 and a NaN Value; num0 or the implicit
    /// conversion from double gives a usable zero.
    /// </summary>
    public struct Fraction
    {
        /// <summary>
        /// Acts as the numerator: Value divides it by mMauSo, and the sign is kept here.
        /// </summary>
        double mTuSo;
        /// <summary>
        /// Acts as the denominator; the constructors that take arguments keep it positive.
        /// </summary>
        double mMauSo;

        /// <summary>
        /// Set to -1 by the constructors that take arguments and left at 0 by the implicit
        /// conversion; nothing in this struct reads it.
        /// </summary>
        public int inDegree;

        public static Fraction num0
        {
            get
            {
                return (Fraction)0d;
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
        public double Value
        {
            get
            {

                // Computed on each read; with mMauSo 0, as in a default struct, the result is NaN
                // or infinity.
                return mTuSo / mMauSo;
            }
        }
        public bool CanDrawFraction
        {
            get
            {
                // True only for a whole pair with a nonzero top and a bottom other than 1, e.g.
                // 3/4. The pairs 6/1, 0/5 and 0.5/1 all give false, and those are shown as
                // decimals.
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
                string st = ConvertToDegree();
                // ConvertToDegree returns an empty string when the magnitude is 1e9 or more or its
                // whole part reaches 1e6.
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
                // Tests the quotient rather than the parts, so a pair such as 0.5 over 0.25 counts
                // as whole.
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
                // Drops the first two characters before parsing the "a|b" text. Any failure,
                // including a string shorter than two characters, is rethrown as SyntaxError. The
                // parsed pair is copied without rutGon, so it is not reduced.
                st = st.Remove(0, 2);
                Fraction temp = ConvertToFraction(st);
                mTuSo = temp.mTuSo;
                mMauSo = temp.mMauSo;
                inDegree = -1;
            }
            catch
            {
                throw new SyntaxError();
            }
        }
        public Fraction(double ts, double ms)
        {
            // A zero denominator is rejected before any division could produce infinity.
            if (ms == 0)
            {
                MathError error = new MathError();
                throw error;
            }
            // Moves the sign to the top so mMauSo stays positive; e.g. (4, -6) becomes -4/6, and
            // rutGon then gives -2/3.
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
            inDegree = -1;
            rutGon();
        }
        public Fraction(double x, double ts, double ms)
        {
            if (ms == 0)
            {
                MathError error = new MathError();
                throw error;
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
            inDegree = -1;
            rutGon();
            // Adds the whole part x after reducing, e.g. (1, 1, 2) gives 1/2 + 1/1 = 3/2.
            this = this + (Fraction)(double)x;
        }

        public static implicit operator Fraction(double x)
        {
            // No reduction or check is done: x becomes the top over 1.
            return new Fraction() { mTuSo = x, mMauSo = 1 };
        }
        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction kq = new Fraction();
            // Cross-multiplies over the product of the denominators and lets rutGon reduce, e.g.
            // 1/2 + 1/3 gives 5/6.
            kq.MauSo = left.MauSo * right.MauSo;
            kq.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            kq.rutGon();
            return kq;
        }
        public static Fraction operator -(Fraction left)
        {
            // Only flips the top; negating does not change the common divisor, so rutGon is not
            // called.
            return new Fraction() { MauSo = left.MauSo, TuSo = -left.TuSo };
        }
        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction kq = new Fraction();
            kq.MauSo = left.MauSo * right.MauSo;
            // Same scheme as +, e.g. 3/4 - 1/4 gives 8/16, which reduces to 1/2.
            kq.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            kq.rutGon();
            return kq;
        }
        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction kq = new Fraction();
            // E.g. 2/3 * 3/4 gives 6/12, which rutGon reduces to 1/2.
            kq.mMauSo = left.mMauSo * right.mMauSo;
            kq.mTuSo = left.mTuSo * right.mTuSo;
            kq.rutGon();
            return kq;
        }
        public static Fraction operator /(Fraction left, Fraction right)
        {
            // A zero divisor throws MathError. If either side is not drawable as a fraction
            // (whole, zero top or non-whole parts), the result is the plain double quotient over
            // 1.
            if (right.Value == 0)
                throw new MathError();
            if (!left.CanDrawFraction || !right.CanDrawFraction)
            {
                return (Fraction)(double)(left.Value/right.Value);
            }
            else
            {
                Fraction kq = new Fraction();
                kq.mTuSo = left.mTuSo * right.mMauSo;
                // This bottom can be negative, and rutGon moves the sign up; e.g. (1/2) / (-3/4)
                // gives 4 over -6, then -2/3.
                kq.mMauSo = left.mMauSo * right.mTuSo;
                kq.rutGon();
                return kq;
            }
        }
        public static bool operator ==(Fraction left, Fraction right)
        {
            // Equality compares the double quotients, so 1/2 equals 0.5/1, and a NaN Value is
            // never equal to anything.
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

        bool isInteger(double x)
        {
            // Whole-number test by flooring the magnitude; NaN and infinity are not whole.
            if (double.IsNaN(x) || double.IsInfinity(x))
                return false;
            // E.g. -2.5 has magnitude 2.5 and floor 2, so it is not whole; -3 gives 3 and 3, so it
            // is.
            double phanNguyen = Math.Floor(Math.Abs(x));
            if (Math.Abs(x) > phanNguyen)
                return false;
            else
                return true;
        }
        double uscln(double a, double b)
        {
            // Non-whole input gives 1, which leaves the pair unchanged. Otherwise this is Euclid's
            // algorithm: (12, 18) goes to (18, 12), (12, 6), (6, 0) and returns 6. A zero on one
            // side returns the other side's magnitude, so 0/5 reduces to 0/1.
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
            Fraction kq = new Fraction();


            // Splits on '|'. One part means a bottom of 1, and three or more parts throw
            // SyntaxError. The numbers are parsed with the current culture; the result is not
            // reduced, and a zero bottom is not rejected.
            string[] mang = st.Split('|');
            if (mang.Length > 2)
                throw new SyntaxError();
            try
            {
                kq.TuSo = Convert.ToDouble(mang[0]);
                if (mang.Length == 2)
                    kq.MauSo = Convert.ToDouble(mang[1]);
                else
                    kq.MauSo = 1;
            }
            catch
            {
                throw new SyntaxError();
            }
            return kq;
        }
        public override string ToString()
        {
            // Drawable fractions print as "$top|bottom"; other values go through E11 scientific
            // text to smooth away binary noise.
            if (CanDrawFraction)
            {
                string tu = Convert.ToInt32(mTuSo).ToString();
                string mau = Convert.ToInt32(mMauSo).ToString();

                return "$"+tu + "|" + mau;
            }
            else
            {

                string st1 = Value.ToString("E11");
                string[] arr = st1.Split('E');

                // For a positive value, indices 9 to 12 hold the last four mantissa digits. Three
                // 9s followed by a digit above 4 mean the value sits just below a round number, so
                // G11 rounding is used; the 000 test below handles values just above one.
                if (arr[0][9] == '9' && arr[0][10] == '9' && arr[0][11] == '9')
                    if (arr[0][12] > '4')
                {
                    st1 = Value.ToString("G11");
                }

                if (arr[0][9] == '0' && arr[0][10] == '0' && arr[0][11] == '0')
                    if (arr[0][12] <= '4')
                    {
                        st1 = Value.ToString("G11");
                    }
                  
                  
                // E.g. 0.1 + 0.2 gives 3.00000000000E-001, whose tail matches the 000 test, so G11
                // gives "0.3" and the result is "$0.3". When neither test matches, the E11 text is
                // parsed back and shown with 12 significant digits.
                double temp = Convert.ToDouble(st1);
                return "$" + temp.ToString("G12");
            }
        }
        public string ConvertToString(bool isDC)
        {
            
            // A proper fraction, with the top smaller in magnitude than the bottom, is always
            // written as "top|bottom".
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            else 
            {
                if (isDC)
                    return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();

                // Integer division truncates toward zero and the remainder uses the magnitude, so
                // 7/3 gives "2|1|3" and -7/3 gives "-2|1|3".
                int phanNguyen = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int phanDu = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);
                return Convert.ToInt32(phanNguyen).ToString() + "|" + Convert.ToInt32(phanDu).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }


        string Trim0Dot(string st)
        {
            // Strips trailing zeros and stops at the dot, which is kept: "1.2500" becomes "1.25"
            // and "2.000" becomes "2.".
            while (st[st.Length - 1] != '.')
            {
                if (st[st.Length - 1] == '0')
                    st = st.Remove(st.Length - 1, 1);
                else
                    break;

            }
            return st;
        }
        /// <summary>
        /// Writes the magnitude as degrees`minutes`seconds with hundredths, and adds the sign at
        /// the end. CanDrawDegree relies on the empty string returned below for oversized values.
        /// </summary>
        public string ConvertToDegree()
        {
            bool isNegative = false;
            double tempValue = Value;
            if (Math.Abs(tempValue) >= 1000000000)
                return "";
            if (Value < 0)
            {
                isNegative = true;
                tempValue = -tempValue;
            }
            int phanNguyen = Convert.ToInt32(Math.Floor(tempValue));
            if (phanNguyen >= 1000000)
                return "";
            // The fractional part times 60 gives minutes. The 999 test, as in ToString, lifts a
            // value a hair below a round number of minutes to that number.
            tempValue = (tempValue - phanNguyen) * 60;
            string st2 = tempValue.ToString("E11");
            string[] arr = st2.Split('E');

            if (arr[0][9] == '9' && arr[0][10] == '9' && arr[0][11] == '9')
                if (arr[0][12] > '4')
                {
                    st2 = tempValue.ToString("G11");
                }
            tempValue = Convert.ToDouble(st2);
            // Rounds to 13 significant digits before the whole minutes are taken.
            tempValue = Convert.ToDouble(tempValue.ToString("E12"));
            int phut = Convert.ToInt32(Math.Floor(tempValue));
            // Seconds are rounded to hundredths. Exactly 60 seconds carries into minutes, and 60
            // minutes then carries into degrees.
            tempValue = Math.Round((tempValue - phut) * 60, 2);
            if (tempValue == 60)
            {
                phut++;
                tempValue -= 60;
                if (phut == 60)
                {
                    phanNguyen++;
                    phut = 0;
                }
            }
            int giay = Convert.ToInt32(Math.Floor(tempValue));
            int st = Convert.ToInt32((tempValue - giay) * 100);
            string stt = phanNguyen.ToString() + "`" + phut.ToString();
            string sttt = giay.ToString();
            // If degrees, minutes and whole seconds would take more than 10 characters, only
            // "degrees`minutes" is returned.
            if (stt.Length + 1 + sttt.Length > 10)
                return isNegative ? "-" + stt : stt;
            stt = stt + "`" + sttt + "." + st.ToString("00");
            // Strips trailing '0' characters and stops at the dot. E.g. 10.5 gives "10`30`0.00",
            // which becomes "10`30`0.".
            for (; stt[stt.Length - 1] == '0'; stt = stt.Remove(stt.Length - 1)) ;
            if (stt.Length > 11)
                stt = stt.Remove(11);
            if (isNegative)
                stt = "-" + stt;
            return stt;

        }

        /// <summary>
        /// DisplayInteger picks the style. Below 10 means fixed-point with that many decimals, 10
        /// to 19 means scientific with DisplayInteger - 10 decimals, 21 uses 10 significant digits,
        /// and every other value takes the last branch. Scientific results are the trimmed
        /// mantissa, then "E", then the exponent.
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger)
        {

            int soChuSo;

            #region Nếu DisplayInteger = x (với x < 10)
            if (DisplayInteger < 10)
            {
                soChuSo = DisplayInteger;
                if (Math.Abs(Value) < 10000000000)
                {
                    // E.g. Value 2.5 with DisplayInteger 3 gives "2.500"; from 1e10 up, trimmed
                    // scientific text is used instead.
                    return Value.ToString("F" + soChuSo.ToString());
                }
                else
                {
                    string st = Value.ToString("E10");
                    string[] arr = st.Split('E');
                    // E.g. 2e10 gives "2.0000000000E+010", which is trimmed to "2." and rejoined
                    // as "2.E+010".
                    arr[0] = Trim0Dot(arr[0]);
                    string strKetQua = arr[0] + "E";
                    if (arr.Length == 2)
                        strKetQua += arr[1];
                    return strKetQua;

                }
            }
            #endregion

            #region  Nếu DisplayInteger là 1x
            else if (DisplayInteger < 20)
            {

                soChuSo = DisplayInteger - 10;
                return Value.ToString("E" + soChuSo.ToString());
            }
            #endregion

            #region Nếu DisplayInteger ==    Fix
            else if (DisplayInteger == 21)
            {

                #region Nếu gia trị tuyệt đối nhỏ hơn 0.01
                // This threshold is where 10 significant digits would round up to 0.01, so
                // anything that rounds there falls to the G10 branch.
                if (Math.Abs(Value) < 0.0099999999995)
                {
                    string st = Value.ToString("E10");
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string strKetQua = arr[0] + "E";
                    if (arr.Length == 2)
                        strKetQua += arr[1];
                    return strKetQua;
                }
                #endregion

                #region Nếu giá trị tuyệt đối từ .0099999 đến 9999999999.5
                else if (Math.Abs(Value) < 9999999999.5)
                {



                    string st = Value.ToString("G10");
                    // G10 stays in fixed notation in this range. A dot is added to whole results,
                    // so 42 gives "42.".
                    if (!st.Contains("."))
                    {
                        st = st + ".";
                    }
                    return st;

                }
                #endregion

                #region Nếu giá trị tuyệt đối lớn hơn hoặc bằng 9999999999.5
                else
                {
                    // Rounds to 10 significant digits first, so the E10 mantissa carries no digits
                    // beyond those.
                    double tmpDouble = Convert.ToDouble(Value.ToString("G10"));

                    string st2 = tmpDouble.ToString("E10");
                    string[] arr = st2.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string strKetQua = arr[0] + "E";
                    if (arr.Length == 2)
                        strKetQua += arr[1];
                    return strKetQua;
                }
                #endregion

            }
            #endregion

            #region Nếu DisplayInteger == Norm 1
            else
                if (Math.Abs(Value) >= 1)
                {

                    // This last branch prints magnitudes of 1 or more, and those below 1e-9, in
                    // trimmed scientific form.
                    string st = Value.ToString("E10");
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string strKetQua = arr[0] + "E";
                    if (arr.Length == 2)
                        strKetQua += arr[1];
                    return strKetQua;
                }
            else if (Math.Abs(Value) < 0.000000001)
            {
                string st = Value.ToString("E10");
                string[] arr = st.Split('E');
                arr[0] = Trim0Dot(arr[0]);
                string strKetQua = arr[0] + "E";
                if (arr.Length == 2)
                    strKetQua += arr[1];
                return strKetQua;
            }
            else
            {

                // Between 1e-9 and 1, the F18 text is cut to nine decimals, with one extra
                // character for a minus sign, and then trimmed. Because the text holds no 'E', "E"
                // follows with no exponent, so 0.25 gives "0.25E".
                string st2 = Value.ToString("F18");
                if (Value < 0)
                {
                    st2 = st2.Remove(12);
                    string st = st2;
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string strKetQua = arr[0] + "E";
                    if (arr.Length == 2)
                        strKetQua += arr[1];
                    return strKetQua;

                }
                else
                {

                    st2 = st2.Remove(11);
                    string st = st2;

                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string strKetQua = arr[0] + "E";
                    if (arr.Length == 2)
                        strKetQua += arr[1];
                    return strKetQua;
                }
            }

            #endregion
        }

        public string ConvertToEng(int DisplayInteger)
        {
            string st = ConvertToIntegerString(DisplayInteger);
            // Removing a trailing 'E' lets both the "0.25E" form and the "mantissaE+exp" form
            // parse as numbers.
            double value = Convert.ToDouble(st.TrimEnd('E'));
            // Zero is returned as it is, because the loops below would never stop for it.
            if (value == 0)
                return st;
            double tmpValue = Math.Abs(value);
            int N = 0;
            double TMP;

            if (tmpValue < 1)
            {
                N = 0;

                TMP = Math.Pow(10, N);
                // Lowers the exponent in steps of 3 until the scaled magnitude is at least 1,
                // giving a mantissa from 1 up to below 1000.
                while (tmpValue / TMP < 1)
                {

                    N = N - 3;
                    TMP = Math.Pow(10, N);
                }
                if (N == 0)
                    return st;
                value = value / (double)Math.Pow(10, N);
                string st1 = "";
                #region
                // Pads the exponent to three digits with an explicit sign, e.g. -6 becomes "-006".
                if (Math.Abs(N) < 10)
                {
                    st1 = "00" + Math.Abs(N).ToString();
                }
                else if (Math.Abs(N) < 100)
                {
                    st1 = "0" + Math.Abs(N).ToString();
                }
                else
                {
                    st1 = Math.Abs(N).ToString();
                }
                if (N < 0)
                {
                    st1 = "-" + st1;
                }
                else st1 = "+" + st1;
                #endregion
                return value.ToString() + "E" + st1;
            }
            else
            {
                N = 0;
                TMP = Math.Pow(10, N);
                // Raises the exponent in steps of 3 while the scaled magnitude is 1000 or more.
                // E.g. 12345 stops at 3 and prints as "12.345E+003"; values below 1000 keep the
                // input text.
                while (tmpValue / TMP >= 1000)
                {
                    N = N + 3;
                    TMP = Math.Pow(10, N);
                }

                if (N == 0)
                    return st;

                value = value / (double)Math.Pow(10, N);
                string st1 = "";
                #region
                if (Math.Abs(N) < 10)
                {
                    st1 = "00" + Math.Abs(N).ToString();
                }
                else if (Math.Abs(N) < 100)
                {
                    st1 = "0" + Math.Abs(N).ToString();
                }
                else
                {
                    st1 = Math.Abs(N).ToString();
                }
                if (N < 0)
                {
                    st1 = "-" + st1;
                }
                else st1 = "+" + st1;

                #endregion
                return value.ToString() + "E" + st1;
            }
        }

        public bool TryToParseFraction(ref Fraction result)
        {
            double tu = mTuSo;
            double mau = mMauSo;
            // Runs Euclid's algorithm on doubles, where a remainder smaller than 1e-9 of the
            // previous divisor counts as zero, so mau ends as an approximate common divisor. E.g.
            // 0.75 over 1 gives remainder 0.25, then 0, leaving mau at 0.25.
            while (tu != 0)
            {
                double temp = tu;
                tu = mau % tu;
                if (Math.Abs(tu / temp) < 0.000000001)
                    tu = 0;
                mau = temp;
            }
            double tuMoi = mTuSo / mau;
            // Both parts are rounded to 10 significant digits to drop float noise: 0.75/0.25 gives
            // 3 and 1/0.25 gives 4, so the result is 3/4 and true is returned.
            tuMoi = Convert.ToDouble(tuMoi.ToString("E9"));
            double mauMoi = mMauSo / mau;
            mauMoi = Convert.ToDouble(mauMoi.ToString("E9"));
            // The constructor reduces again, and it throws MathError if the bottom came out as 0.
            result = new Fraction(tuMoi, mauMoi);
            return result.CanDrawFraction;
        }

        public void rutGon()
        {
            // A non-whole part folds the pair into its decimal quotient over 1, e.g. 1 over 0.5
            // becomes 2/1.
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo = mTuSo / mMauSo;
                mMauSo = 1;
                return;
            }
            double uc = uscln(mTuSo, mMauSo);
            mTuSo = mTuSo / uc;
            mMauSo = mMauSo / uc;
            // uscln returns a magnitude, so a negative bottom keeps its sign until it is flipped
            // here together with the top.
            if (mMauSo < 0)
            {
                mTuSo = -mTuSo;
                mMauSo = -mMauSo;
            }
            // Parts beyond 1e8 are folded into a decimal, which also keeps the int conversions
            // below in range.
            if (Math.Abs(mTuSo) > 100000000 || mMauSo > 100000000)
            {
                mTuSo = mTuSo / mMauSo;
                mMauSo = 1;
                return;
            }
            int tu = Convert.ToInt32(Math.Abs(mTuSo));
            int mau = Convert.ToInt32(Math.Abs(mMauSo));
            int du = tu % mau;
            tu = tu / mau;
            // If the whole part, the remainder and the bottom together need more than 8 digits,
            // the pair becomes a decimal. E.g. 1234567/89 gives 13871 and 48, which is 9 digits,
            // so it is folded; 4115/226 gives 18, 47 and 226, which is 7 digits, so it stays.
            if (tu.ToString().Length + mau.ToString().Length + du.ToString().Length > 8)
            {
                mTuSo = mTuSo / mMauSo;
                mMauSo = 1;
            }
        }
    }
}
