/*
 * Stores a number as an int numerator (mTuSo) and denominator (mMauSo), so the calculator can do
 * fraction arithmetic alongside bitwise operations and parsing and printing in several radixes.
 * Parsing splits "numerator|denominator", reads the numerator in a radix and the denominator in
 * decimal. The arithmetic operators cross-multiply and then call rutGon, which reduces the pair
 * and may collapse it to a whole number. The six comparison operators go through Value, and the
 * output methods render a mixed fraction, a degrees`minutes`seconds string, fixed, scientific or
 * engineering text, or radix text under the shared Base.baseType setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase
{
    public struct BaseNumber
    {
        private int mTuSo;
        private int mMauSo;

        /// <summary>
        /// Both string constructors set this to -1; arithmetic results, the int conversion and the
        /// static parsers leave it at 0.
        /// </summary>
        public int inDegree;

        public static BaseNumber num0
        {
            get { return (BaseNumber)0; }
        }

        public int TuSo
        {
            get { return mTuSo; }
            set { mTuSo = value; }
        }

        public int MauSo
        {
            get { return mMauSo; }
            set { mMauSo = value; }
        }

        public double Value
        {
            get { return mTuSo / mMauSo; }
        }

        /// <summary>
        /// False for zero and for any value stored with denominator 1; the division operator uses
        /// this to pick its integer path, so an unreduced 4|2 still counts as drawable.
        /// </summary>
        public bool CanDrawBaseNumber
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
                string st = ConvertToDegree();
                if (st == "") return false;

                return true;
            }
        }

        public bool IsInteger
        {
            get
            {
                if (isInteger(Value)) return true;
                else return false;
            }
        }

        /// <summary>
        /// Drops the first two characters of st, then parses the rest in the shared Base.baseType
        /// radix; any exception, including one from a string shorter than two characters, is
        /// rethrown as SyntaxError.
        /// </summary>
        public BaseNumber(string st)
        {
            try
            {
                st = st.Remove(0, 2);

                BaseNumber x = ConvertToBaseNumber(st);

                mTuSo = x.mTuSo;
                mMauSo = x.mMauSo;

                inDegree = -1;
            }
            catch { throw new SyntaxError(); }
        }

        public BaseNumber(string st, BaseType baseType)
        {
            try
            {
                st = st.Remove(0, 2);

                BaseNumber x = ConvertToBaseNumber(st, baseType);

                mTuSo = x.mTuSo;
                mMauSo = x.mMauSo;

                inDegree = -1;
            }
            catch { throw new SyntaxError(); }
        }

        public static explicit operator BaseNumber(int x)
        {
            return new BaseNumber() { mTuSo = x, mMauSo = 1 };
        }

        #region Operator

        /// <summary>
        /// The four bitwise operators act on numerators only and return a whole number with
        /// denominator 1, whatever the denominators were; ~5 gives -6 and 6 &amp; 3 gives 2.
        /// </summary>
        public static BaseNumber operator ~(BaseNumber x)
        {
            return (BaseNumber)~x.TuSo;
        }

        public static BaseNumber operator &(BaseNumber left, BaseNumber right)
        {
            return (BaseNumber)(left.TuSo & right.TuSo);
        }

        public static BaseNumber operator |(BaseNumber left, BaseNumber right)
        {
            return (BaseNumber)(left.TuSo | right.TuSo);
        }

        public static BaseNumber operator ^(BaseNumber left, BaseNumber right)
        {
            return (BaseNumber)(left.TuSo ^ right.TuSo);
        }

        /// <summary>
        /// Cross-multiplies over the product of the denominators, then reduces: 1|2 + 1|3 gives
        /// 5|6, and 1|4 + 1|4 gives 8|16, which rutGon turns into 1|2.
        /// </summary>
        public static BaseNumber operator +(BaseNumber left, BaseNumber right)
        {
            BaseNumber result = new BaseNumber();

            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;

            result.rutGon();

            return result;
        }

        /// <summary>
        /// Keeps the denominator and moves the sign into the numerator, without calling rutGon.
        /// </summary>
        public static BaseNumber operator -(BaseNumber left)
        {
            return new BaseNumber() { MauSo = left.MauSo, TuSo = -left.TuSo };
        }

        public static BaseNumber operator -(BaseNumber left, BaseNumber right)
        {
            BaseNumber result = new BaseNumber();

            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;

            result.rutGon();

            return result;
        }

        public static BaseNumber operator *(BaseNumber left, BaseNumber right)
        {
            BaseNumber result = new BaseNumber();

            result.mMauSo = left.mMauSo * right.mMauSo;
            result.mTuSo = left.mTuSo * right.mTuSo;

            result.rutGon();

            return result;
        }

        public static BaseNumber operator /(BaseNumber left, BaseNumber right)
        {
            if (right.mTuSo == 0) throw new MathError();

            // When either operand is zero or has denominator 1, the cross products are taken in
            // long, divided and truncated, so the result is whole: 7 / 2 gives 3|1.
            if (!left.CanDrawBaseNumber || !right.CanDrawBaseNumber)
            {
                return (BaseNumber)(int)((long)left.mTuSo * right.mMauSo / ((long)left.mMauSo * right.mTuSo));
            }
            else
            {
                // Otherwise this multiplies by the reciprocal, so 1|2 / 1|3 gives 3|2.
                BaseNumber result = new BaseNumber();

                result.mTuSo = left.mTuSo * right.mMauSo;
                result.mMauSo = left.mMauSo * right.mTuSo;

                result.rutGon();

                return result;
            }
        }

        /// <summary>
        /// Equality and ordering compare Value, not the stored pairs, so an unreduced 4|2 equals
        /// 2|1.
        /// </summary>
        public static bool operator ==(BaseNumber left, BaseNumber right)
        {
            if (left.Value == right.Value) return true;
            else return false;
        }

        public static bool operator !=(BaseNumber left, BaseNumber right)
        {
            if (left.Value == right.Value) return false;
            else return true;
        }

        public static bool operator >=(BaseNumber left, BaseNumber right)
        {
            if (left.Value >= right.Value) return true;
            else return false;
        }

        public static bool operator <=(BaseNumber left, BaseNumber right)
        {
            if (left.Value <= right.Value) return true;
            else return false;
        }

        public static bool operator >(BaseNumber left, BaseNumber right)
        {
            if (left.Value > right.Value) return true;
            else return false;
        }

        public static bool operator <(BaseNumber left, BaseNumber right)
        {
            if (left.Value < right.Value) return true;
            else return false;
        }
        #endregion

        /// <summary>
        /// Parses st using the integer value of baseType as the radix, which Convert.ToInt32
        /// accepts only as 2, 8, 10 or 16; Bin and Oct results are then folded into a signed range.
        /// </summary>
        private static int ConvertToInt32(string st, BaseType baseType)
        {
            int result = 0;

            switch (baseType)
            {
                // Binary input is read as signed: values from 512 to 1023 drop by 1024, so
                // 1111111111 gives -1, and anything larger, or a negative result from 32 digits,
                // throws MathError.
                case BaseType.Bin:
                    result = Convert.ToInt32(st, (int)baseType);
                    if (result < 0) throw new MathError();
                    if (result > 1023) throw new MathError();
                    if (result > 511) result -= 1024;
                    return result;

                // Decimal and hex get no extra checks; Convert.ToInt32 reads eight hex digits as a
                // 32-bit pattern, so FFFFFFFF gives -1.
                case BaseType.Dec:
                   result = Convert.ToInt32(st, (int)baseType);
                    return result;

                case BaseType.Hex:
                    result = Convert.ToInt32(st, (int)baseType);
                    return result;

                // Octal folds the same way: values above 536870911 drop by 1073741824, so
                // 7777777777 gives -1.
                case BaseType.Oct:
                    result = Convert.ToInt32(st, (int)baseType);
                    if (result < 0) throw new MathError();
                    if (result > 1073741824) throw new MathError();
                    if (result > 536870911) result -= 1073741824;
                    return result;

                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Inverse of ConvertToInt32: negative Bin and Oct values are shifted up by the same
        /// amounts before printing, so -1 prints as 1111111111 in Bin and 7777777777 in Oct, and
        /// values outside the readable range throw MathError.
        /// </summary>
        public static string ConvertInt32ToString(int n, BaseType baseType)
        {
            string result = "";

            switch (baseType)
            {
                case BaseType.Bin:
                    if (n < -512) throw new MathError();
                    if (n > 511) throw new MathError();

                    if (n < 0)
                    {
                        n = 1024 + n;
                    }
                    result = Convert.ToString(n, (int)baseType);
                    return result;

                case BaseType.Dec:
                    result = Convert.ToString(n, (int)baseType);
                    return result;

                case BaseType.Hex:
                    result = Convert.ToString(n, (int)baseType);
                    return result;

                case BaseType.Oct:
                    if (n < -536870912) throw new MathError();
                    if (n > 536870911) throw new MathError();

                    if (n < 0)
                    {
                        n = 1073741824 + n;
                    }
                    result = Convert.ToString(n, (int)baseType);
                    return result;

                default:
                    break;
            }

            return result;
        }

        private bool isInteger(double a)
        {
            double b = Math.Floor(Math.Abs(a));

            if (Math.Abs(a) > b) return false;
            return true;
        }

        /// <summary>
        /// Euclid's algorithm on doubles, returning the absolute gcd, or 1 when either input has a
        /// fractional part; for 12 and 18 the pairs go (18, 12), (12, 6), (6, 0), giving 6.
        /// </summary>
        private int uscln(double a, double b)
        {
            if (!isInteger(a) || !isInteger(b)) return 1;

            while (b != 0)
            {
                double t = b;
                b = a % b;
                a = t;
            }

            return Convert.ToInt32(Math.Abs(a));
        }

        /// <summary>
        /// The parsed pair is stored as read, without rutGon.
        /// </summary>
        public static BaseNumber ConvertToBaseNumber(string st)
        {
            BaseNumber bNumber = new BaseNumber();

            // More than one '|' is a SyntaxError; a missing denominator means 1, and the
            // denominator is always read in decimal.
            string[] Hi = st.Split(new char[] { '|' });

            if (Hi.Length > 2) throw new SyntaxError();

            try
            {
                bNumber.TuSo = ConvertToInt32(Hi[0], Base.baseType);

                if (Hi.Length == 2) bNumber.MauSo = Convert.ToInt32(Hi[1]);
                else bNumber.MauSo = 1;
            }
            catch (OverflowException)
            {
                // Overflow from Convert surfaces as MathError; other exceptions surface as
                // SyntaxError.
                throw new MathError();
            }
            catch
            {
                throw new SyntaxError();
            }

            return bNumber;
        }

        public static BaseNumber ConvertToBaseNumber(string st, BaseType baseType)
        {
            BaseNumber bNumber = new BaseNumber();

            string[] Hi = st.Split(new char[] { '|' });

            if (Hi.Length > 2) throw new SyntaxError();

            try
            {
                bNumber.TuSo = ConvertToInt32(Hi[0], baseType);

                if (Hi.Length == 2) bNumber.MauSo = Convert.ToInt32(Hi[1]);
                else bNumber.MauSo = 1;
            }
            catch (OverflowException)
            {
                throw new MathError();
            }
            catch
            {
                throw new SyntaxError();
            }

            return bNumber;
        }

        /// <summary>
        /// Prints only the numerator in the Base.baseType radix, after a "$"; the denominator is
        /// ignored, so with Bin selected 5|1 gives $101.
        /// </summary>
        public override string ToString()
        {
            return "$" + ConvertInt32ToString(mTuSo, Base.baseType);
        }

        /// <summary>
        /// A proper fraction, or any fraction when isDC is set, prints as "n|d"; otherwise the
        /// mixed form "whole|remainder|d" is used, so 7|2 gives 3|1|2, -7|2 gives -3|1|2 and 5|1
        /// gives 5|0|1.
        /// </summary>
        public string ConvertToString(bool isDC)
        {
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }

            if (isDC)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }

            int TuSo_1 = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
            int TuSo_2 = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);

            return Convert.ToInt32(TuSo_1).ToString() + "|" +
                Convert.ToInt32(TuSo_2).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
        }

        /// <summary>
        /// Removes trailing zeros until a '.' or another digit ends the string: "1.2300" becomes
        /// "1.23" and "5.000" becomes "5.".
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
        /// Writes the number as degrees`minutes`seconds.hundredths, ending in '.' when no decimals
        /// remain; a value of 5 gives "5`0`0." and -5 gives "-5`0`0.".
        /// </summary>
        public string ConvertToDegree()
        {
            #region Variable

            bool isNeg = false;

            double d = Value;

            // This limit is tested before the sign is removed, while the whole-degree limit below
            // applies to the magnitude; either one returns empty text, which CanDrawDegree reports
            // as false.
            if (d >= 1000000000) return "";

            if (Value < 0)
            {
                isNeg = true;
                d = -d;
            }

            int Dd = Convert.ToInt32(Math.Floor(d));
            if (Dd >= 1000000) return "";

            d = (d - Dd) * 60;

            string st = d.ToString("E11");

            string[] Hi = st.Split(new char[] { 'E' });

            // The mantissa reads "d.ddddddddddd", so indexes 9 to 11 are its 8th to 10th decimals
            // and index 12 is the last one. When those three are 9 and the last is 5 or more, the
            // minutes are reformatted with G11, rounding at 11 significant digits.
            if (Hi[0][9] == '9' && Hi[0][10] == '9' && Hi[0][11] == '9')
                if (Hi[0][12] > '4')
                {
                    st = d.ToString("G11");
                }

            d = Convert.ToDouble(st);
            d = Convert.ToDouble(d.ToString("E12"));

            int dd = Convert.ToInt32(Math.Floor(d));
            // Seconds are rounded to two decimals, and a result of exactly 60 is carried into the
            // minutes.
            d = Math.Round((d - dd) * 60, 2);

            if (d == 60)
            {
                dd++;
                d -= 60;
            }

            int ss = Convert.ToInt32(Math.Floor(d));
            int dts = Convert.ToInt32((d - ss) * 100);

            string DD = Dd.ToString() + "`" + dd.ToString();
            string SS = ss.ToString();

            #endregion

            // When degrees`minutes plus the seconds would pass 10 characters, only degrees`minutes
            // is returned, with a '.' appended.
            if (DD.Length + 1 + SS.Length > 10)
            {
                if (DD.IndexOf('.') == -1) DD += ".";
                return DD;
            }

            DD = DD + "`" + SS + "." + dts.ToString();

            // Trailing zeros of the hundredths are dropped, and the '.' stops the loop, so
            // "5`0`0.0" becomes "5`0`0.".
            while (DD[DD.Length - 1] == '0')
                DD = DD.Remove(DD.Length - 1);

            if (DD.Length > 11) DD = DD.Remove(11);

            if (isNeg) DD = "-" + DD;

            if (DD.IndexOf('.') == -1) DD += ".";

            return DD;
        }

        /// <summary>
        /// DisplayInteger picks the format: below 10 it is the number of fixed decimals, and 10 to
        /// 19 give scientific with DisplayInteger - 10 decimals; with Value 5, 2 gives "5.00" and
        /// 13 gives "5.000E+000".
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger)
        {
            if (DisplayInteger < 10)
            {
                int n = DisplayInteger;

                if (Math.Abs(Value) < 10000000000)
                {
                    return Value.ToString("F" + n.ToString());
                }
                else
                {
                    string st = Value.ToString("E" + "10");

                    string[] Hi = st.Split(new char[] { 'E' });

                    Hi[0] = Trim0Dot(Hi[0]);

                    string result = Hi[0] + "E";
                    if (Hi.Length == 2) result += Hi[1];

                    return result;
                }
            }
            else if (DisplayInteger < 20)
            {
                int n = DisplayInteger - 10;
                return Value.ToString("E" + n.ToString());
            }
            else if (DisplayInteger == 21)
            {
                // Mode 21 uses scientific below 0.0099999999995 and plain G10 text with a
                // guaranteed '.' up to 9999999999.5, so 123 gives "123."; above that, it rounds to
                // 10 significant digits before going scientific.
                if (Math.Abs(Value) < 0.0099999999995)
                {
                    string st = Value.ToString("E" + "10");

                    string[] Hi = st.Split(new char[] { 'E' });

                    Hi[0] = Trim0Dot(Hi[0]);

                    string result = Hi[0] + "E";
                    if (Hi.Length == 2) result += Hi[1];

                    return result;
                }
                else if (Math.Abs(Value) < 9999999999.5)
                {
                    string st = Value.ToString("G" + "10");

                    if (!st.Contains(".")) st += ".";

                    return st;
                }
                else
                {
                    double v1 = Convert.ToDouble(Value.ToString("G" + "10"));
                    string st = v1.ToString("E" + "10");

                    string[] Hi = st.Split(new char[] { 'E' });

                    Hi[0] = Trim0Dot(Hi[0]);

                    string result = Hi[0] + "E";
                    if (Hi.Length == 2) result += Hi[1];

                    return result;
                }
            }
            else
            {
                // All other modes use G10 for magnitudes from 1 to just under 9999999999.5 and
                // scientific above that; below 1, values up to 1e-10 go scientific and the rest
                // use fixed text.
                if (Math.Abs(Value) >= 1)
                {
                    if (Math.Abs(Value) < 9999999999.5)
                    {
                        string st = Value.ToString("G" + "10");

                        if (!st.Contains(".")) st += ".";

                        return st;
                    }
                    else
                    {
                        string st = Value.ToString("E" + "10");

                        string[] Hi = st.Split(new char[] { 'E' });

                        Hi[0] = Trim0Dot(Hi[0]);

                        string result = Hi[0] + "E";
                        if (Hi.Length == 2) result += Hi[1];

                        return result;
                    }
                }
                else
                {
                    if (Math.Abs(Value) <= 0.0000000001)
                    {
                        string st = Value.ToString("E" + "10");

                        string[] Hi = st.Split(new char[] { 'E' });

                        Hi[0] = Trim0Dot(Hi[0]);

                        string result = Hi[0] + "E";
                        if (Hi.Length == 2) result += Hi[1];

                        return result;
                    }
                    else
                    {
                        // The 18-decimal text is cut to 11 characters, or to 12 for negatives so
                        // the minus sign costs no digit, before trailing zeros are trimmed.
                        string st = Value.ToString("F" + "18");
                        if (Value < 0)
                        {
                            st = st.Remove(12);
                            string[] Hi = st.Split(new char[] { 'E' });

                            Hi[0] = Trim0Dot(Hi[0]);

                            string result = Hi[0] + "E";
                            if (Hi.Length == 2) result += Hi[1];

                            return result;
                        }
                        else
                        {
                            st = st.Remove(11);
                            string[] Hi = st.Split(new char[] { 'E' });

                            Hi[0] = Trim0Dot(Hi[0]);

                            string result = Hi[0] + "E";
                            if (Hi.Length == 2) result += Hi[1];

                            return result;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shifts to an exponent that is a multiple of 3, written with a sign and three digits, so
        /// a value of 12345 gives 12.345E+003. Zero, and magnitudes from 1 to below 1000, return
        /// the text unchanged.
        /// </summary>
        public string ConvertToEng(int DisplayInteger)
        {
            string a = ConvertToIntegerString(DisplayInteger);
            double d = Convert.ToDouble(a);

            if (d == 0) return a;

            double aa = Math.Abs(d);

            int pow = 0;
            double num;

            if (aa < 1)
            {
                pow = 0;
                num = Math.Pow(10, pow);

                while (aa / num < 1)
                {
                    pow -= 3;
                    num = Math.Pow(10, pow);
                }
            }
            else
            {
                pow = 0;
                num = Math.Pow(10, pow);

                while (aa / num >= 1000)
                {
                    pow += 3;
                    num = Math.Pow(10, pow);
                }
            }

            if (pow == 0) return a;

            d /= Math.Pow(10, pow);

            string ua = "";

            if (Math.Abs(pow) < 10) ua = "00" + Math.Abs(pow).ToString();
            else if (Math.Abs(pow) < 100) ua = "0" + Math.Abs(pow).ToString();
            else ua = Math.Abs(pow).ToString();

            if (pow < 0) ua = "-" + ua;
            else ua = "+" + ua;

            return d.ToString() + "E" + ua;
        }

        /// <summary>
        /// Divides by the gcd and keeps the sign on the numerator. It then collapses the value to a
        /// truncated whole number with denominator 1 when either part exceeds 100,000,000 or the
        /// mixed form whole|remainder|denominator would need more than 8 digits.
        /// </summary>
        public void rutGon()
        {
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo /= mMauSo;
                mMauSo = 1;

                return;
            }

            // 6|-4 divides by 2 to give 3|-2, and the sign swap below turns it into -3|2.
            int temp = uscln(mTuSo, mMauSo);
            mTuSo /= temp;
            mMauSo /= temp;

            if (mMauSo < 0)
            {
                mTuSo = -mTuSo;
                mMauSo = -mMauSo;
            }

            if (Math.Abs(mTuSo) > 100000000 || Math.Abs(mMauSo) > 100000000)
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
            }
            else
            {
                // 1|9999999 needs 1 + 7 + 1 = 9 digits and becomes 0|1, while 1|999999 needs 8
                // digits and is kept.
                int TuSo1 = Convert.ToInt32(Math.Abs(mTuSo));
                int mauSo1 = Convert.ToInt32(Math.Abs(mMauSo));

                int TuSo2 = TuSo1 % mauSo1;
                TuSo1 = TuSo1 / mauSo1;

                string StringTheTruoc = TuSo1.ToString();
                string StringMauSo1 = mauSo1.ToString();
                string StringTuSo2 = TuSo2.ToString();

                if (StringTheTruoc.Length + StringMauSo1.Length + StringTuSo2.Length > 8)
                {
                    mTuSo /= mMauSo;
                    mMauSo = 1;
                }
            }
        }
    }
}
