/*
 * Holds a number as a double numerator and denominator, so a ratio like 1/3 stays exact until it
 * grows too long and then becomes a decimal over 1. The numeric constructors and the binary +, -
 * and * call rutGon; it reduces by the greatest common divisor, keeps the denominator positive and
 * falls back to a decimal when needed. / keeps a ratio only when both sides are drawable ratios,
 * and every comparison uses the double Value. The string members parse "ts|ms" tokens and format
 * values as tokens, mixed numbers, degree-minute-second text, and fixed, scientific or engineering
 * notation.
 */
using System;
namespace MIVIREX.CoreDegree2 {
    public struct Fraction {
        /// <summary>
        /// Value is mTuSo / mMauSo. After rutGon the denominator is positive, and it is 1 whenever
        /// the number is held as a decimal.
        /// </summary>
        private double mTuSo;
        private double mMauSo;

        public int inDegree;

        public static Fraction num0 {
            get { return (Fraction)0; }
        }
        public double TuSo {
            get { return mTuSo; }
            set { mTuSo = value; }
        }
        public double MauSo {
            get { return mMauSo; }
            set { mMauSo = value; }
        }
        public double Value {
            get { return mTuSo / mMauSo; }
        }
        /// <summary>
        /// True only for a real ratio: both parts integral, a non-zero numerator and a denominator
        /// other than 1. So 3/4 qualifies, while 5/1 and 0.75/1 do not. The / operator and ToString
        /// both branch on it.
        /// </summary>
        public bool CanDrawFraction {
            get {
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
        /// Relies on ConvertToDegree returning "" for values it cannot format: |Value| ≥ 1e9, or a
        /// million whole degrees or more.
        /// </summary>
        public bool CanDrawDegree {
            get {
                string st = this.ConvertToDegree();
                if (st == "")
                    return false;
                else return true;
            }
        }
        public bool IsInteger {
            get {
                if (isInteger(Value))
                    return true;
                else return false;
            }
        }
        #region Constructor
        /// <summary>
        /// Expects a token such as "$$3|4". The first two characters are dropped and the rest is
        /// parsed without reduction, so "$$6|8" keeps 6 and 8. Any failure, including a string
        /// under two characters, becomes SyntaxError.
        /// </summary>
        public Fraction(string st) {
            try {
                st = st.Remove(0, 2);
                Fraction tmp = ConvertToFraction(st);
                mTuSo = tmp.mTuSo;
                mMauSo = tmp.mMauSo;
                inDegree = -1;
            } catch {
                throw new MIVIREX.Exceptions.SyntaxError();
            }
        }
        /// <summary>
        /// A zero denominator raises MathError. A negative one moves its sign to the numerator
        /// before rutGon, so (3, -6) becomes -3/6 and then -1/2.
        /// </summary>
        public Fraction(double ts, double ms) {
            if (ms == 0) {
                Exceptions.MathError e = new Exceptions.MathError();
                throw e;
            }
            if (ms < 0) {
                mMauSo = -ms;
                mTuSo = -ts;
            } else {
                mMauSo = ms;
                mTuSo = ts;
            }
            inDegree = -1;
            rutGon();
        }
        /// <summary>
        /// Normalises ts/ms as the two-part constructor does, then adds x with +. For example, (2,
        /// 1, 3) gives 1/3 + 2 = 7/3.
        /// </summary>
        public Fraction(double x, double ts, double ms) {
            if (ms == 0) {
                throw new MIVIREX.Exceptions.MathError();
            }
            if (ms < 0) {
                mMauSo = -ms;
                mTuSo = -ts;
            } else {
                mMauSo = ms;
                mTuSo = ts;
            }
            inDegree = -1;
            rutGon();
            this = this + (Fraction)x;
        }
        #endregion
        #region Explicit Converter
        /// <summary>
        /// Wraps any double as x/1 without reduction, so a non-integral x stays a decimal
        /// numerator.
        /// </summary>
        public static explicit operator Fraction(double x) {
            return new Fraction() { mTuSo = x, mMauSo = 1 };
        }
        #endregion
        #region Operator Overload
        /// <summary>
        /// Cross-multiplies and then reduces, e.g. 1/2 + 1/3 = (1·3 + 1·2)/6 = 5/6.
        /// </summary>
        public static Fraction operator +(Fraction left, Fraction right) {
            Fraction result = new Fraction();
            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            result.rutGon();
            return result;
        }
        /// <summary>
        /// Only the sign flips, so the denominator stays positive and no reduction is needed.
        /// </summary>
        public static Fraction operator -(Fraction left) {
            return new Fraction() { MauSo = left.MauSo, TuSo = -left.TuSo };
        }
        public static Fraction operator -(Fraction left, Fraction right) {
            Fraction result = new Fraction();
            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            result.rutGon();

            return result;
        }
        public static Fraction operator *(Fraction left, Fraction right) {
            Fraction result = new Fraction();
            result.mMauSo = left.mMauSo * right.mMauSo;
            result.mTuSo = left.mTuSo * right.mTuSo;
            result.rutGon();
            return result;
        }
        /// <summary>
        /// An exact ratio results only when both sides pass CanDrawFraction, e.g. (1/2)/(1/3) =
        /// 3/2. If either side is an integer or a decimal, the quotient is a double over 1, so
        /// (Fraction)1 / (Fraction)3 gives 0.333…, not 1/3.
        /// </summary>
        public static Fraction operator /(Fraction left, Fraction right) {
            if (right.Value == 0)
                throw new MIVIREX.Exceptions.MathError();
            if (!left.CanDrawFraction || !right.CanDrawFraction) {
                return (Fraction)(left.Value / right.Value);
            } else {
                Fraction result = new Fraction();
                result.mTuSo = left.mTuSo * right.mMauSo;
                result.mMauSo = left.mMauSo * right.mTuSo;
                result.rutGon();
                return result;
            }
        }
        /// <summary>
        /// All six comparisons use the double Value, so 2/4 equals 1/2.
        /// </summary>
        public static bool operator ==(Fraction left, Fraction right) {
            if (left.Value == right.Value)
                return true;
            else return false;
        }
        public static bool operator !=(Fraction left, Fraction right) {
            if (left.Value == right.Value)
                return false;
            else return true;
        }
        public static bool operator >=(Fraction left, Fraction right) {
            if (left.Value >= right.Value)
                return true;
            else return false;
        }
        public static bool operator <=(Fraction left, Fraction right) {
            if (left.Value <= right.Value)
                return true;
            else return false;
        }
        public static bool operator >(Fraction left, Fraction right) {
            if (left.Value > right.Value)
                return true;
            else return false;
        }
        public static bool operator <(Fraction left, Fraction right) {
            if (left.Value < right.Value)
                return true;
            else return false;
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Works on the magnitude, so negative integers also count as integers; NaN and infinity
        /// are not integers.
        /// </summary>
        private bool isInteger(double a) {
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double tmp = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > tmp) return false;
            else return true;
        }
        /// <summary>
        /// Euclid's algorithm on doubles. It returns 1 when either argument is non-integral, so the
        /// caller divides by 1. uscln(6, 8) = 2, and uscln(0, 5) = 5, which turns 0/5 into 0/1.
        /// </summary>
        private double uscln(double a, double b) {
            if (!isInteger(a) || !isInteger(b))
                return 1;
            while (b != 0) {
                double c = b;
                b = a % b;
                a = c;
            }
            return Math.Abs(a);
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Splits on '|'. One part gets a denominator of 1 and two parts give numerator and
        /// denominator. More than two parts, or a part that does not parse, raises SyntaxError.
        /// </summary>
        public static Fraction ConvertToFraction(string st) {
            Fraction result = new Fraction();
            string[] arr = st.Split('|');
            if (arr.Length > 2)
                throw new MIVIREX.Exceptions.SyntaxError();
            try {
                result.TuSo = Convert.ToDouble(arr[0]);
                if (arr.Length == 2)
                    result.MauSo = Convert.ToDouble(arr[1]);
                else
                    result.MauSo = 1;
            } catch {
                throw new MIVIREX.Exceptions.SyntaxError();
            }

            return result;
        }
        /// <summary>
        /// A drawable ratio is written as "$ts|ms". Otherwise E11 (12 significant digits) is
        /// checked at mantissa characters 9 to 12. A trailing 999 that rounds up, or 000 that
        /// rounds down, switches to G11. For example, 0.30000000000000004 gives
        /// "3.00000000000E-001", then "0.3", then "$0.3".
        /// </summary>
        public override string ToString() {
            if (CanDrawFraction) {
                string ts = Convert.ToInt32(mTuSo).ToString();
                string ms = Convert.ToInt32(mMauSo).ToString();
                return "$" + ts + "|" + ms;
            } else {
                string st = Value.ToString("E11");
                string[] arr = st.Split('E');
                if ((arr[0][9]) == '9' && (arr[0][10]) == '9' && (arr[0][11]) == '9' && (arr[0][12]) > '4') {
                    st = Value.ToString("G11");
                }
                if ((arr[0][9]) == '0' && (arr[0][10]) == '0' && (arr[0][11]) == '0' && !((arr[0][12]) > '4')) {
                    st = Value.ToString("G11");
                }
                double v = Convert.ToDouble(st);
                return "$" + v.ToString("G12");
            }

        }
        /// <summary>
        /// Proper fractions, and any fraction when isDC is set, give "ts|ms". Otherwise the text is
        /// "whole|remainder|ms" using truncating division, e.g. 7/3 gives "2|1|3" and -7/3 gives
        /// "-2|1|3".
        /// </summary>
        public string ConvertToString(bool isDC) {
            if (Math.Abs(mTuSo) < mMauSo) {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            } else if (isDC) {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            } else {
                int ps = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int ts1 = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);
                return Convert.ToInt32(ps).ToString() + "|" + Convert.ToInt32(ts1).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }
        /// <summary>
        /// Strips trailing zeros but stops at the '.', so "1.2300" becomes "1.23" and "5.000"
        /// becomes "5.". Callers pass mantissas that contain a '.', and the loop depends on one
        /// being there to stop.
        /// </summary>
        private string Trim0Dot(string st) {
            while (st[st.Length - 1] != '.') {
                if (st[st.Length - 1] == '0')
                    st = st.Remove(st.Length - 1, 1);
                else {
                    break;
                }
            }
            return st;
        }
        /// <summary>
        /// Formats the absolute value as "d`m`s.cc" and adds '-' at the end. Minutes come from the
        /// fractional degrees ×60; the E11/G11 and E12 round-trips snap them first. Seconds are
        /// rounded to two decimals, then 60 seconds carry into a minute and 60 minutes into a
        /// degree. For example, 30.26 gives 30, 0.26·60 = 15.6 → 15 minutes, 0.6·60 = 36, so
        /// "30`15`36.00" becomes "30`15`36.".
        /// </summary>
        public string ConvertToDegree() {
            bool isNegative = false;
            double giaTri = this.Value;
            if (Math.Abs(giaTri) >= 1000000000) return "";
            if (this.Value < 0) {
                isNegative = true;
                giaTri = -giaTri;
            }
            int doltTangLen = Convert.ToInt32(Math.Floor(giaTri));
            if (doltTangLen >= 1000000) return "";
            giaTri = (giaTri - doltTangLen) * 60;

            string st = giaTri.ToString("E11");
            string[] arr = st.Split('E');
            if ((arr[0][9]) == '9' && (arr[0][10]) == '9' && (arr[0][11]) == '9' && (arr[0][12]) > '4') {
                st = giaTri.ToString("G11");
            }
            giaTri = Convert.ToDouble(st);

            giaTri = Convert.ToDouble(giaTri.ToString("E12"));
            int phutTangLen = Convert.ToInt32(Math.Floor(giaTri));
            giaTri = Math.Round((giaTri - phutTangLen) * 60, 2);
            if (giaTri == 60) { phutTangLen++; giaTri -= 60; }
            if (phutTangLen == 60) { doltTangLen++; phutTangLen = 0; }
            // phut receives the whole seconds and giay their hundredths.
            int phut = Convert.ToInt32(Math.Floor(giaTri));
            int giay = Convert.ToInt32((giaTri - phut) * 100);

            string result = doltTangLen.ToString() + "`" + phutTangLen.ToString();
            string phutString = phut.ToString();

            // If degrees, minutes and seconds would need more than 10 characters, the seconds are
            // dropped. For example, "123456`30" plus "15" would need 12, so "123456`30" is
            // returned.
            if (result.Length + 1 + phutString.Length > 10) return (isNegative ? "-" + result : result);
            result = result + "`" + phutString + "." + giay.ToString("00");

            while (result[result.Length - 1] == '0')
                result = result.Remove(result.Length - 1);
            //Tránh " độ phút giây" bằng 0 bị để nhiều số 0.
            if (result.Length > 11) result = result.Remove(11);
            if (isNegative) result = "-" + result;
            return result;
        }
        /// <summary>
        /// DisplayInteger chooses the layout. 0–9 means fixed-point with that many decimals,
        /// switching to scientific once |Value| ≥ 1e10. 10–19 means scientific with DisplayInteger
        /// − 10 decimals, and 21 means general. For 2.5, a setting of 3 gives "2.500" and 12 gives
        /// "2.50E+000".
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger) {
            if (DisplayInteger < 10) {
                int N = DisplayInteger;
                if (Math.Abs(this.Value) < 1e10) {
                    return (this.Value.ToString("F" + N.ToString()));
                } else {
                    string st = this.Value.ToString("E10");
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string res1 = arr[0] + "E";
                    if (arr.Length == 2) res1 += arr[1];
                    return res1;
                }
            } else if (DisplayInteger < 20) {
                int N = DisplayInteger - 10;
                return this.Value.ToString("E" + N.ToString());
            } else if (DisplayInteger == 21) {
                if (Math.Abs(this.Value) < 0.0099999999995d) {
                    string st = this.Value.ToString("E10");
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string res1 = arr[0] + "E";
                    if (arr.Length == 2) res1 += arr[1];
                    return res1;
                } else if (Math.Abs(this.Value) < 9.9999999995e9d) {
                    string st = (this.Value.ToString("G10"));
                    if (!st.Contains(".")) st += ".";
                    return st;
                } else {
                    double tmp = Convert.ToDouble(this.Value.ToString("G10"));
                    string st = tmp.ToString("E10");
                    string StTmp = st;
                    string[] arr = StTmp.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string res1 = arr[0] + "E";
                    if (arr.Length == 2) res1 += arr[1];
                    return res1;
                }
            } else if (Math.Abs((this.Value)) >= 1d) {
                string st = this.Value.ToString("E10");
                string[] arr = st.Split('E');
                arr[0] = Trim0Dot(arr[0]);
                string res1 = arr[0] + "E";
                if (arr.Length == 2) res1 += arr[1];
                return res1;
            } else if (Math.Abs((this.Value)) < 0.000000001d) {
                string st = this.Value.ToString("E10");
                string[] arr = st.Split('E');
                arr[0] = Trim0Dot(arr[0]);
                string res1 = arr[0] + "E";
                if (arr.Length == 2) res1 += arr[1];
                return res1;
            } else {
                string st = this.Value.ToString("F18");
                if (this.Value < 0) {
                    st = st.Remove(12);
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string res1 = arr[0];
                    if (arr.Length == 2) res1 += "E" + arr[1];
                    return res1;
                } else {
                    st = st.Remove(11);
                    string[] arr = st.Split('E');
                    arr[0] = Trim0Dot(arr[0]);
                    string res1 = arr[0];
                    if (arr.Length == 2) res1 += "E" + arr[1];
                    return res1;
                }
            }
        }
        /// <summary>
        /// Parses the display string back and picks an exponent that is a multiple of 3, leaving a
        /// mantissa in [1, 1000). For example, 12345 gets mu = 3 and gives "12.345E+003". The
        /// exponent is padded to three digits with an explicit sign.
        /// </summary>
        public string ConvertToEng(int DisplayInteger) {
            string st = ConvertToIntegerString(DisplayInteger);
            double result = Convert.ToDouble(st);
            // Zero returns early; otherwise 0 / dec < 1 holds for every mu and the loop below
            // would never stop.
            if (result == 0) return st;
            double absx = Math.Abs(result);
            int mu = 0;
            double dec = 0;
            if (absx < 1) {
                mu = 0; dec = Math.Pow(10, mu);
                while (absx / dec < 1) {
                    mu = mu - 3; dec = Math.Pow(10, mu);
                }
            } else {
                mu = 0; dec = Math.Pow(10, mu);
                while ((absx / dec) >= 1000) {
                    mu = mu + 3; dec = Math.Pow(10, mu);
                }
            }
            //tu 1 den 999
            if (mu == 0) return st;
            result = result / Math.Pow(10, mu);
            string st2 = "";
            if (Math.Abs(mu) < 10) st2 = "00" + Math.Abs(mu).ToString();
            else
                if (Math.Abs(mu) < 100) st2 = "0" + Math.Abs(mu).ToString();
                else st2 = Math.Abs(mu).ToString();
            if (mu < 0)
                st2 = "-" + st2;
            else
                st2 = "+" + st2;

            return result.ToString() + "E" + st2;
        }
        /// <summary>
        /// Recovers a ratio from a decimal. A Euclid loop on doubles treats a remainder under 1e-9
        /// of the divisor as zero and finds a common unit b. Both parts are divided by b and
        /// rounded to 10 significant digits. For example, 0.75/1 leaves remainders 0.25 and then 0,
        /// so the unit is 0.25, the ratio is 3/4 and the method returns true. A zero numerator
        /// skips the loop, yields 0/1 and returns false.
        /// </summary>
        public bool TryToParseFraction(ref Fraction result) {
            double a = mTuSo;
            double b = mMauSo;
            while (a != 0) {
                double tmp = a;
                a = b % a;
                if (Math.Abs(a / tmp) < 1e-9) a = 0;
                b = tmp;
            }
            double ts2 = mTuSo / b;
            ts2 = Convert.ToDouble(ts2.ToString("E9"));
            double ms2 = mMauSo / b;
            ms2 = Convert.ToDouble(ms2.ToString("E9"));
            result = new Fraction(ts2, ms2);
            return result.CanDrawFraction;
        }
        /// <summary>
        /// Maintains the invariants the struct relies on. Non-integral parts collapse to Value over
        /// 1. Integral parts are divided by their GCD, given a positive denominator, and also
        /// collapse when either exceeds 1e8 or when the whole part, denominator and remainder
        /// together take more than 8 digits. For example, 123456/7 gives 17636, 7 and 4 (7 digits)
        /// and is kept; 1234567/89 gives 13871, 89 and 48 (9 digits) and becomes 13871.539….
        /// </summary>
        public void rutGon() {
            if (!isInteger(mTuSo) || !isInteger(mMauSo)) {
                mTuSo = mTuSo / mMauSo;
                mMauSo = 1;
            } else {
                double tmp = uscln(mTuSo, mMauSo);
                mTuSo = mTuSo / tmp;
                mMauSo = mMauSo / tmp;
                if (mMauSo < 0) { mTuSo = -mTuSo; mMauSo = -mMauSo; }
                if (Math.Abs(mTuSo) > 100000000 || mMauSo > 100000000) {
                    mTuSo = mTuSo / mMauSo;
                    mMauSo = 1;
                }
                else {
                    int tsnguyendc = Convert.ToInt32(Math.Abs(mTuSo));
                    int msnguyendc = Convert.ToInt32(Math.Abs(mMauSo));
                    int ts1dc = tsnguyendc % msnguyendc;
                    tsnguyendc = tsnguyendc / msnguyendc;
                    string st1 = tsnguyendc.ToString();
                    string st2 = msnguyendc.ToString();
                    string st3 = ts1dc.ToString();
                    if (st1.Length + st2.Length + st3.Length > 8) {
                        mTuSo = mTuSo / mMauSo;
                        mMauSo = 1;
                    }
                }
            }

        }
        #endregion
    }

}
