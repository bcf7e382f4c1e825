using System;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Value type holding a numerator and denominator as doubles. Non-integer parts are collapsed
    /// into a plain decimal with denominator 1, so a Fraction is either an exact ratio of integers
    /// or a double over 1.
    /// </summary>
    public struct Fraction
    {
        double mTuSo;
        double mMauSo;
        public int inDegree;

        public static Fraction num0 { get { return (Fraction)0; } }

        public double TuSo { get { return mTuSo; } set { mTuSo = value; } }

        public double MauSo { get { return mMauSo; } set { mMauSo = value; } }

        /// <summary>
        /// Reads as NaN for a default-constructed struct, because both fields start at zero.
        /// </summary>
        public double Value { get { return mTuSo / mMauSo; } }

        public bool CanDrawFraction
        {
            get
            {
                // A fraction is drawn only for integer parts, a nonzero numerator and a
                // denominator other than 1. So 0|5 and 7|1 show as plain numbers.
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
                // An empty string from ConvertToDegree means the value is too large for degree
                // notation.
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
                // Drops the first two characters of the token before parsing what follows as
                // "num|den".
                st = st.Remove(0, 2);
                Fraction f = ConvertToFraction(st);
                mTuSo = f.mTuSo;
                mMauSo = f.mMauSo;
                inDegree = -1;
            }
            catch
            {
                throw new SyntaxError();
            }
        }

        public Fraction(double ts, double ms)
        {
            if (ms == 0)
            {
                MathError me = new MathError();
                throw me;
            }
            // Keeps the sign on the numerator, so the denominator is always positive after
            // construction.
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

        /// <summary>
        /// Mixed-number form: x + ts/ms. For example (2, 1, 3) gives 7/3.
        /// </summary>
        public Fraction(double x, double ts, double ms)
        {
            if (ms == 0)
            {
                MathError me = new MathError();
                throw me;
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

            // Adding after reduction lets operator + combine the integer part and the fraction
            // over the same denominator.
            this += (Fraction)x;
        }

        /// <summary>
        /// No reduction here; a non-integer x stays as x over 1.
        /// </summary>
        public static implicit operator Fraction(double x)
        {
            Fraction f = new Fraction();
            f.mTuSo = x;
            f.mMauSo = 1;
            return f;
        }

        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction f = new Fraction();
            // Cross-multiplies, then lets rutGon reduce the result. For example 1/2 + 1/3 =
            // (3+2)/6 = 5/6.
            f.MauSo = left.MauSo * right.MauSo;
            f.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            f.rutGon();
            return f;
        }

        public static Fraction operator -(Fraction left)
        {
            Fraction f = new Fraction();
            // Copies the parts without reducing; the input is assumed to be reduced already.
            f.MauSo = left.MauSo;
            f.TuSo = -(left.TuSo);
            return f;
        }

        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction f = new Fraction();
            f.MauSo = left.MauSo * right.MauSo;
            f.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            f.rutGon();
            return f;
        }

        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction f = new Fraction();
            f.mMauSo = left.mMauSo * right.mMauSo;
            f.mTuSo = left.mTuSo * right.mTuSo;
            f.rutGon();
            return f;
        }

        public static Fraction operator /(Fraction left, Fraction right)
        {
            if (right.Value == 0)
                throw new MathError();
            // If either side is not a drawable fraction, for example a decimal or an integer over
            // 1, the result is computed as a plain double quotient.
            if (!left.CanDrawFraction || !right.CanDrawFraction)
            {
                return (Fraction)(left.Value / right.Value);
            }
            else
            {
                Fraction f = new Fraction();
                f.mTuSo = left.mTuSo * right.mMauSo;
                f.mMauSo = left.mMauSo * right.mTuSo;
                f.rutGon();
                return f;
            }
        }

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

        bool isInteger(double a)
        {
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double r = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > r)
                return false;
            else
                return true;
        }

        double uscln(double a, double b)
        {
            // Non-integer input gives 1, so the caller divides by 1 and leaves the parts
            // unchanged.
            if (!isInteger(a) || !isInteger(b))
                return 1;
            while (b != 0)
            {
                double t = b;
                b = a % b;
                a = t;
            }
            return Math.Abs(a);
        }

        public static Fraction ConvertToFraction(string st)
        {
            Fraction f = new Fraction();
            // Accepts "n" or "n|d". More than one bar is a syntax error. No reduction and no zero
            // check are done on the denominator.
            string[] s = st.Split('|');
            if (s.Length > 2) throw new SyntaxError();

            try
            {
                f.TuSo = Convert.ToDouble(s[0].ToString());
                if (s.Length == 2)
                    f.MauSo = Convert.ToDouble(s[1].ToString());
                else
                    f.MauSo = 1;
            }
            catch
            {
                throw new SyntaxError();
            }

            return f;
        }

        public override string ToString()
        {
            if (CanDrawFraction)
            {
                string ts = Convert.ToInt32(this.mTuSo).ToString();
                string ms = Convert.ToInt32(this.mMauSo).ToString();
                return "$" + ts + "|" + ms;
            }
            // Checks the three digits before the last of the 11 mantissa decimals. A run of 999
            // followed by a digit above 4, or 000 followed by a digit of 4 or less, is treated as
            // rounding noise, and the value is reformatted to 11 significant digits.
            string tempSt = Value.ToString("E11");
            string[] s = tempSt.Split('E');
            // The indices assume a leading minus sign is absent; for negative values each index
            // lands one digit earlier.
            if (s[0][9] == '9' && s[0][10] == '9' && s[0][11] == '9')
                if (s[0][12] > '4')
                {
                    tempSt = Value.ToString("G11");
                }

            if (s[0][9] == '0' && s[0][10] == '0' && s[0][11] == '0')
                if (s[0][12] <= '4')
                {
                    tempSt = Value.ToString("G11");
                }

            double d = Convert.ToDouble(tempSt);
            return "$" + (d).ToString("G12");
        }

        public string ConvertToString(bool isDC)
        {
            // A proper fraction, or display mode isDC, gives "num|den". Otherwise the mixed form
            // "whole|rem|den" is returned; for example 7/3 gives "2|1|3".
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
                // Integer division truncates toward zero, so -7/3 gives whole part -2 with
                // remainder 1.
                int ts = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int ms = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);
                return Convert.ToInt32(ts).ToString() + "|" + Convert.ToInt32(ms).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }

        /// <summary>
        /// Strips trailing zeros but stops at the decimal point, so "1.500" becomes "1." and the
        /// point itself is kept.
        /// </summary>
        string Trim0Dot(string st)
        {
            while (st[st.Length - 1] != '.')
            {
                if (st[st.Length - 1] == '0')
                    st = st.Remove(st.Length - 1, 1);
                else
                    break;
            }
            return st;
        }

        public string ConvertToDegree()
        {
            bool isAvailable = false;
            double n = Value;
            // Values of 1e9 or more, or whole degrees of 1e6 or more, cannot be shown; the empty
            // result means "no degree form".
            if (Math.Abs(n) >= 1000000000) return "";
            if (Value < 0)
            {
                isAvailable = true;
                n = -n;
            }
            int d = Convert.ToInt32(Math.Floor(n));
            if (d >= 1000000) return "";
            // The fractional degree becomes minutes. For example 1.5 gives d=1 and 30 minutes.
            n = (n - d) * 60;
            string st = n.ToString("E11");
            string[] s = st.Split('E');
            // Near-integer minutes such as 29.9999999999 are pulled to 11 significant digits, so
            // that the floor below does not lose a minute.
            if (s[0][9] == '9' && s[0][10] == '9' && s[0][11] == '9')
                if (s[0][12] > '4')
                {
                    st = n.ToString("G11");
                }
            n = Convert.ToDouble(st);
            n = Convert.ToDouble(n.ToString("E12"));
            int m = Convert.ToInt32(Math.Floor(n));
            n = Math.Round((n - m) * 60, 2);
            // Seconds rounded to 60.00 are carried into the minutes.
            if (n == 60)
            {
                m++;
                n = n - 60;
            }
            if (m == 60)
            {
                d++;
                m = 0;
            }
            int s2 = Convert.ToInt32(Math.Floor(n));
            // s3 holds the hundredths of a second as an integer, written with two digits, so 5.07
            // seconds produces "5.07".
            int s3 = Convert.ToInt32((n - s2) * 100);
            string stDegree = d + "`" + m;
            string stSeconds = s2.ToString();
            // When adding the seconds would exceed 10 characters, only degrees and minutes are
            // returned.
            if (stDegree.Length + 1 + stSeconds.Length > 10) return isAvailable ? "-" + stDegree : stDegree;
            stDegree += "`" + stSeconds + "." + s3.ToString("00");
            // Trailing zeros are trimmed from the whole string, so a zero in the minutes can also
            // be removed once the seconds are dropped.
            while (stDegree[stDegree.Length - 1] == '0')
                stDegree = stDegree.Remove(stDegree.Length - 1);
            if (stDegree.Length > 11)
                stDegree = stDegree.Remove(11);
            if (isAvailable)
                stDegree = "-" + stDegree;
            return stDegree;
        }

        public string ConvertToIntegerString(int DisplayInteger)
        {
            // DisplayInteger encodes the mode: 0–9 is Fix with that many decimals, 10–19 is Sci
            // with (n-10) decimals, 21 is Norm 1, and anything else is Norm 2.
            if (DisplayInteger < 10) //Fix Displayinteger
            {
                int i = DisplayInteger;
                if (Math.Abs(Value) < 10000000000)
                {
                    return Value.ToString("F" + i);
                }
                else
                {
                    string tempstring1 = Value.ToString("E10");
                    string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                    tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                    string mathntation = tempstring1array[0] + "E";
                    if (tempstring1array.Length == 2)
                        mathntation += tempstring1array[1];

                    return mathntation;
                }
            }
            else if (DisplayInteger < 20) //Float
            {
                int i = DisplayInteger - 10;

                return Value.ToString("E" + i);
            }
            else if (DisplayInteger == 21)  //Norm 1
            {
                // Norm 1 switches to exponent form below 0.01 or at 1e10 and above. The thresholds
                // are offset so that values rounding across a boundary use the matching form.
                if (Math.Abs(Value) < 0.00999999999950)
                {
                    string tempstring1 = Value.ToString("E10");
                    string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                    tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                    string mathntation = tempstring1array[0] + "E";
                    if (tempstring1array.Length == 2)
                        mathntation += tempstring1array[1];

                    return mathntation;
                }
                else if (Math.Abs(Value) < 9999999999.50)
                {
                    string tempstring1 = Value.ToString("G10");
                    if (!(tempstring1.Contains(".")))
                        tempstring1 += ".";
                    return tempstring1;
                }
                else
                {
                    // Rounds to 10 significant digits first, so the mantissa shows no more
                    // precision than the fixed form would.
                    double temp1 = Convert.ToDouble(Value.ToString("G10"));
                    string tempstring1 = temp1.ToString("E10");
                    string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                    tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                    string mathntation = tempstring1array[0] + "E";
                    if (tempstring1array.Length == 2)
                        mathntation += tempstring1array[1];

                    return mathntation;
                }
            }
            else //Norm 2
            {
                if (Math.Abs(Value) >= 1)
                {
                    string tempstring1 = Value.ToString("E10");
                    string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                    tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                    string mathntation = tempstring1array[0] + "E";
                    if (tempstring1array.Length == 2)
                        mathntation += tempstring1array[1];

                    return mathntation;
                }
                else if (Math.Abs(Value) < 0.000000001)
                {
                    string tempstring1 = Value.ToString("E10");
                    string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                    tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                    string mathntation = tempstring1array[0] + "E";
                    if (tempstring1array.Length == 2)
                        mathntation += tempstring1array[1];

                    return mathntation;
                }
                else
                {
                    // Norm 2 shows values from 1e-9 up to 1 as fixed decimals, cut to 11
                    // characters ("0." plus 9 digits), or 12 characters when there is a leading
                    // minus.
                    string temp1 = Value.ToString("F18");  //Take 18 degit after '.';

                    if (Value < 0) //Negative
                    {
                        temp1 = temp1.Remove(12);
                        string tempstring1 = temp1;
                        string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                        tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                        string mathntation = tempstring1array[0];
                        if (tempstring1array.Length == 2)
                            mathntation += tempstring1array[1];

                        return mathntation;
                    }
                    else //Positive
                    {
                        temp1 = temp1.Remove(11);

                        string tempstring1 = temp1;
                        string[] tempstring1array = tempstring1.Split('E'); //Mathematical notation
                        tempstring1array[0] = Trim0Dot(tempstring1array[0]);
                        string mathntation = tempstring1array[0];
                        if (tempstring1array.Length == 2)
                            mathntation += tempstring1array[1];

                        return mathntation;
                    }
                }
            }
        }

        public string ConvertToEng(int DisplayInteger)
        {
            string temp1 = ConvertToIntegerString(DisplayInteger);
            // Relies on the display string parsing back to a double, including the exponent
            // strings built above.
            double realValue = Convert.ToDouble(temp1);
            if (realValue == 0) return temp1;
            double tempValue = Math.Abs(realValue);
            int Power = 0;
            double t;

            // Finds the multiple-of-3 power that puts the mantissa in [1, 1000). For example 12345
            // gives Power 3 and 12.345E+003.
            if (tempValue < 1)
            {
                Power = 0;
                t = Math.Pow(10, Power);

                while ((tempValue / t) < 1)
                {
                    Power = Power - 3;
                    t = Math.Pow(10, Power);
                }
            }
            else
            {
                Power = 0;
                t = Math.Pow(10, Power);

                while ((tempValue / t) >= 1000)
                {
                    Power = Power + 3;
                    t = Math.Pow(10, Power);
                }
            }

            if (Power == 0)
                return temp1;
            else
            {
                realValue = realValue / Math.Pow(10, Power);

                string st = "";
                if (Math.Abs(Power) < 10)
                    st = "00" + Math.Abs(Power).ToString();
                else if (Math.Abs(Power) < 100)
                    st = "0" + Math.Abs(Power).ToString();
                else
                    st = Math.Abs(Power).ToString();

                if (Power < 0) st = "-" + st;
                else st = "+" + st;

                return realValue.ToString() + "E" + st;
            }
        }

        /// <summary>
        /// Euclid on doubles, treating a relative remainder below 1e-9 as zero. This recovers
        /// approximate ratios such as 0.3333333333 = 1/3.
        /// </summary>
        public bool TryToParseFraction(ref Fraction result)
        {
            double a = mTuSo, b = mMauSo, t;
            while (a != 0)
            {
                t = a;
                a = b % a;
                if (Math.Abs(a / t) < 0.000000001)
                    a = 0;
                b = t;
            }
            double ts = mTuSo / b;
            // Rounding to 10 significant digits snaps near-integer quotients to whole numbers
            // before building the Fraction.
            ts = Convert.ToDouble(ts.ToString("E9"));
            double ms = mMauSo / b;
            ms = Convert.ToDouble(ms.ToString("E9"));
            result = new Fraction(ts, ms);
            return result.CanDrawFraction;
        }

        /// <summary>
        /// Normalises in place: it reduces by the greatest common divisor and moves the sign to the
        /// numerator. The result falls back to a decimal over 1 whenever it cannot be shown as a
        /// fraction.
        /// </summary>
        public void rutGon()
        {
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo = mTuSo / mMauSo;
                mMauSo = 1;
            }
            else
            {
                double r = uscln(mTuSo, mMauSo);
                mTuSo = mTuSo / r;
                mMauSo = mMauSo / r;
                if (mMauSo < 0)
                {
                    mTuSo = -mTuSo;
                    mMauSo = -mMauSo;
                }
                // Parts above 1e8 are collapsed to a decimal.
                if (Math.Abs(mTuSo) > 100000000 || mMauSo > 100000000)
                {
                    mTuSo = mTuSo / mMauSo;
                    mMauSo = 1;
                }
                else
                {
                    int ts1 = Convert.ToInt32(Math.Abs(mTuSo));
                    int ms1 = Convert.ToInt32(Math.Abs(mMauSo));
                    int r2 = ts1 % ms1;
                    ts1 /= ms1;
                    string ts2 = ts1.ToString();
                    string ms2 = ms1.ToString();
                    string r3 = r2.ToString();
                    // When the mixed form's digits together exceed 8, the value is collapsed to a
                    // decimal; the limit is on display width.
                    if (ts2.Length + ms2.Length + r3.Length > 8)
                    {
                        mTuSo = mTuSo / mMauSo;
                        mMauSo = 1;
                    }
                }
            }
        }
    }
}
