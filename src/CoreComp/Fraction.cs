/*
 * Represents a number as a numerator and denominator held in doubles, falling back to a plain
 * decimal over 1 when the parts are not integers or grow too large to display. The two-part
 * constructors and the +, -, * operators finish with rutGon, as does the part-by-part path of /.
 * rutGon reduces by the greatest common divisor, moves the sign to the numerator and collapses to
 * a decimal when the mixed-number digits would not fit. Comparisons work on the computed Value.
 * The string methods produce the '$num|den' evaluator form, fixed, scientific and engineering
 * display forms, and a degree-minute-second form.
 */
using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreComp
{
    public struct Fraction
    {
        #region Thông số
        /// <summary>
        /// rutGon keeps the sign on the numerator, and when both parts are integers it leaves them
        /// in lowest terms.
        /// </summary>
        private double mTuSo;
        private double mMauSo;

        public int inDegree;
        #endregion

        #region Properties
        
        public static Fraction num0
        {
            get { return (Fraction)0; }
        }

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
        /// This quotient drives every comparison operator, so fractions with different parts but
        /// equal quotients compare equal.
        /// </summary>
        public double Value
        {
            get { return mTuSo / mMauSo; }
        }

        /// <summary>
        /// For example, 3|4 and -3|4 qualify, while 6|1, 0|5 and 2.5|1 do not.
        /// </summary>
        public bool CanDrawFraction
        {
            get
            {
                // Điều kiện để vẽ được phân số:
                // + TuSo, MauSo là số nguyên
                // + TuSo != 0
                // + MauSo != 1
                if (!isInteger(mTuSo) || !isInteger(mMauSo))
                    return false;
                else if (mTuSo == (double)0)
                    return false;
                else if (mMauSo == (double)1)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// ConvertToDegree returns an empty string only when the magnitude reaches 1E9 or its whole
        /// part reaches 1,000,000, so this property is false just for those values.
        /// </summary>
        public bool CanDrawDegree
        {
            get
            {
                // Điều kiện để vẽ độ phút giây:
                // + Giá trị này phải phân tích được ra độ phút giây
                string st = ConvertToDegree();
                if (st == "") return false;
                else return true;
            }
        }

        /// <summary>
        /// The test is made on the quotient rather than on the parts, so an unreduced 6|3 still
        /// counts as an integer.
        /// </summary>
        public bool IsInteger
        {
            get
            {
                if (isInteger(this.Value))
                    return true;
                else
                    return false;
            }
        }
        #endregion
        
        #region Hàm khởi tạo
        /// <summary>
        /// Parses an evaluator token by dropping its first two characters and reading the rest as
        /// 'num' or 'num|den'. Any failure, including text shorter than two characters, becomes
        /// SyntaxError. A magnitude above 9.999999999E99 raises MathError. The parts are stored as
        /// read, without reduction or sign normalisation.
        /// </summary>
        public Fraction(string st)
        {
            try
            {
                st = st.Remove(0, 2);
                Fraction st1 = ConvertToFraction(st);
                this.mTuSo = st1.mTuSo;
                this.mMauSo = st1.mMauSo;
                this.inDegree = -1;
            }
            catch
            {
                throw new SyntaxError();
            }
            if (Math.Abs(Value) > 9.999999999E99) throw new MathError();
        }

        /// <summary>
        /// Moves the sign onto the numerator and then reduces. For example, (4, -6) becomes -4|6
        /// and then -2|3. A zero denominator throws MathError.
        /// </summary>
        public Fraction(double ts, double ms)
        {
            // Nếu mẫu số = 0
            if (ms == 0)
            {
                MathError e = new MathError();
                throw e;
            }

            // Nếu mẫu số âm
            if (ms < 0)
            {
                mMauSo = -ms;
                mTuSo = -ts;
            }
            // Nếu mẫu số dương
            else
            {
                mMauSo = ms;
                mTuSo = ts;
            }

            inDegree = -1;
            rutGon();
        }

        /// <summary>
        /// Builds the mixed number x + ts/ms. The fractional part is normalised and reduced as in
        /// the two-argument constructor, then x is added through operator +, which reduces again.
        /// For example, (1, 1, 2) gives 3|2.
        /// </summary>
        public Fraction(double x, double ts, double ms)
        {
            // Nếu mẫu số = 0
            if (ms == 0)
            {
                MathError e = new MathError();
                throw e;
            }

            // Nếu mẫu số âm
            if (ms < 0)
            {
                mMauSo = -ms;
                mTuSo = -ts;
            }
            // Nếu mẫu số dương
            else
            {
                mMauSo = ms;
                mTuSo = ts;
            }

            inDegree = -1;
            this.rutGon();

            this = this + (Fraction)x;
        }
        #endregion
        
        #region Phương thức cho phép đổi kiểu
        /// <summary>
        /// Ép kiểu từ double sang Fraction
        /// </summary>
        /// <param name="x">Giá trị kiểu double</param>
        /// <returns>Giá trị kiểu Fraction</returns>
        public static implicit operator Fraction(double x)
        {
            // No reduction happens here, so 0.5 stays 0.5|1. A denominator of 1 makes
            // CanDrawFraction false, so such values display as decimals.
            return new Fraction() { mTuSo = x, mMauSo = 1 };
        }
        #endregion

        #region Phương thức tính toán +, -, *, /
        /// <summary>
        /// Cross-multiplies without first finding a common denominator and leaves the reduction to
        /// rutGon. For example, 1|6 + 1|4 gives 10|24, which reduces to 5|12.
        /// </summary>
        public static Fraction operator + (Fraction left, Fraction right)
        {
            Fraction result = new Fraction();
            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            result.rutGon();
            return result;
        }

        /// <summary>
        /// Only the numerator's sign changes, and the result is not passed through rutGon.
        /// </summary>
        public static Fraction operator - (Fraction left)
        {
            return new Fraction() { MauSo = left.MauSo, TuSo = -left.TuSo };
        }

        public static Fraction operator - (Fraction left, Fraction right)
        {
            Fraction result = new Fraction();
            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            result.rutGon();

            return result;
        }

        public static Fraction operator * (Fraction left, Fraction right)
        {
            Fraction result = new Fraction();
            result.mMauSo = left.mMauSo * right.mMauSo;
            result.mTuSo = left.mTuSo * right.mTuSo;
            result.rutGon();
            return result;
        }

        /// <summary>
        /// A zero divisor throws MathError. If either side is not a drawable fraction, such as a
        /// decimal or any value over 1, the quotient of the two doubles is returned as a decimal.
        /// Only two true fractions are divided part by part.
        /// </summary>
        public static Fraction operator /(Fraction left, Fraction right)
        {
            if (right.Value == 0) throw new MathError();

            if (!left.CanDrawFraction || !right.CanDrawFraction)
            {
                return (Fraction)(left.Value / right.Value);
            }

            Fraction result = new Fraction();
            result.mTuSo = left.mTuSo * right.mMauSo;
            result.mMauSo = left.mMauSo * right.mTuSo;
            result.rutGon();
            return result;
        }

        /// <summary>
        /// Compares the double quotients, so 1|3 and 2|6 are equal, and a NaN value is unequal to
        /// everything.
        /// </summary>
        public static bool operator == (Fraction left, Fraction right)
        {
            if (left.Value == right.Value) return true;
            else return false;
        }

        public static bool operator != (Fraction left, Fraction right)
        {
            if (left.Value == right.Value) return false;
            else return true;
        }

        public static bool operator >= (Fraction left, Fraction right)
        {
            if (left.Value >= right.Value) return true;
            else return false;
        }

        public static bool operator <= (Fraction left, Fraction right)
        {
            if (left.Value <= right.Value) return true;
            else return false;
        }

        public static bool operator > (Fraction left, Fraction right)
        {
            if (left.Value > right.Value) return true;
            else return false;
        }

        public static bool operator < (Fraction left, Fraction right)
        {
            if (left.Value < right.Value) return true;
            else return false;
        }

        #endregion

        #region Phương thức chuyển đổi
        /// <summary>
        /// Checks that the magnitude has no fractional part, so -3.0 passes and 2.5 fails.
        /// </summary>
        private bool isInteger(double a)
        {
            // NaN and infinity fail the check.
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double temp1 = Math.Floor(Math.Abs(a));

            // Không phải là số nguyên nếu có chữ số thập phân
            if (Math.Abs(a) > temp1)
                return false;
            else
                return true;
        }
        
        /// <summary>
        /// Runs Euclid's algorithm on doubles and returns the result as non-negative. For 12 and 18
        /// the pairs run (12,18), (18,12), (12,6), (6,0), so it returns 6. Non-integer input
        /// returns 1, which leaves the parts unchanged.
        /// </summary>
        private double uscln(double a, double b)
        {
            // Không tìm USCLN nếu một trong hai số không phải là số nguyên
            if (!isInteger(a) || !isInteger(b)) return 1;

            // Lặp để tìm USCLN
            while (b != (double)0)
            {
                double temp = b;
                b = a % b;
                a = temp;
            }

            return Math.Abs(a);
        }
        
        /// <summary>
        /// Splits 'num|den' on the bar and gives a lone number a denominator of 1. More than one
        /// bar, or unparsable text, throws SyntaxError. The parts are stored as read, without
        /// reduction.
        /// </summary>
        public static Fraction ConvertToFraction(string st)
        {
            Fraction result = new Fraction();

            // Tách cấu trúc chuỗi thành hai thàng phần là TuSo, MauSo theo dấu | ngăn cách
            string[] st1 = st.Split('|');
            if (st1.Length > 2) throw new SyntaxError();

            // Chuyển đổi từ string sang Fraction
            try
            {
                result.TuSo = Convert.ToDouble(st1[0]);
                if (st1.Length == 2)
                    result.MauSo = Convert.ToDouble(st1[1]);
                else
                    result.MauSo = 1;
            }
            catch
            {
                throw new SyntaxError();
            }

            return result;
        }

        /// <summary>
        /// Chuyển về dạng tham số: $TuSo|MauSo
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Nếu phân số
            if (CanDrawFraction)
            {
                // CanDrawFraction has already confirmed that both parts are whole numbers, so
                // these conversions write them without a decimal part, as in '$-2|3'.
                string tuST = Convert.ToInt32(mTuSo).ToString();
                string mauST = Convert.ToInt32(mMauSo).ToString();

                return "$" + tuST + "|" + mauST;
            }
            // Nếu không thể vẽ phân số
            else
            {
                // Prints the value with 12 significant digits in exponent form. Positions 9 to 12
                // of the mantissa are then checked; for a positive value these are the last four
                // of its 12 digits. A run of 9s that would round up, or of 0s that would round
                // away, makes it reprint with 11 significant digits. The text is then parsed back
                // and written with G12.
                string gtST = Value.ToString("E11");

                // Format lại
                string[] temp = gtST.Split('E');
                if (temp[0][9] == '9' && temp[0][10] == '9' && temp[0][11] == '9')
                    if (temp[0][12] > '4')
                        gtST = Value.ToString("G11");

                if (temp[0][9] == '0' && temp[0][10] == '0' && temp[0][11] == '0')
                    if (temp[0][12] <= '4')
                        gtST = Value.ToString("G11");

                // Trả về
                double result = Convert.ToDouble(gtST);
                return "$" + result.ToString("G12");
            }
        }

        /// <summary>
        /// Returns 'num|den' for proper fractions or when isDC is set, and otherwise the mixed form
        /// 'whole|rest|den'. For example, -7|3 gives '-2|1|3'. The sign stays only on the whole
        /// part, because the remainder is taken from the absolute numerator.
        /// </summary>
        public string ConvertToString(bool isDC)
        {
            // Nếu không cần chuyển về hỗn số
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo) + "|" + Convert.ToInt32(mMauSo);
            }
            else if (isDC)
            {
                return Convert.ToInt32(mTuSo) + "|" + Convert.ToInt32(mMauSo);
            }
            else
            {
                int PhanNguyen = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int PhanDu = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);
                return PhanNguyen + "|" + PhanDu + "|" + Convert.ToInt32(mMauSo);
            }
        }
        #endregion

        #region Phương thức loại bỏ các chữ số 0 không cần thiết
        /// <summary>
        /// Strips trailing zeros but never the decimal point itself. For example, '1.2300' becomes
        /// '1.23' and '5.000' becomes '5.'.
        /// </summary>
        private string Trim0Dot(string st)
        {
            while(st[st.Length-1] != '.')
            {
                // Loại bỏ chữ số 0 cuối cùng
                if (st[st.Length - 1] == '0')
	                st = st.Remove(st.Length - 1, 1);
                // Nếu chữ số cuối cùng khác 0, thì dừng
                else
                {
                    break;
                }
            }

            return st;
        }
        #endregion

        #region Phương thức chuyển sang độ phút giây
        /// <summary>
        /// Splits the magnitude into degrees, minutes and seconds with hundredths, written as
        /// d`m`s.hh. Trailing zeros are trimmed, a '.' is appended when none remains, and a leading
        /// '-' is added for negative values. For example, 30.5125 gives '30`30`45.'.
        /// </summary>
        public string ConvertToDegree()
        {
            bool isAmBien = false;
            double value = Value;
            // Checking this limit first keeps larger magnitudes away from the Convert.ToInt32 call
            // below.
            if (Math.Abs(value) >= 1E9) return "";
            if (Value < 0)
            {
                isAmBien = true;
                value = -value;
            }
            
            // đầu tiên
            int gd = Convert.ToInt32(Math.Floor(value));
            if (gd >= 1000000) return "";

            // Only the part of a degree beyond the whole number is carried forward, converted to
            // minutes.
            value = (value - gd) * 60;
            
            // Rounding the minutes to 12 significant digits turns floating error such as
            // 29.9999999999999 into 30 before the minutes are split off.
            string valuest = value.ToString("E11");            
            string[] temp = valuest.Split('E');
            if (temp[0][9] == '9' && temp[0][10] == '9' && temp[0][11] == '9')
                if (temp[0][12] > '4')
                    valuest = value.ToString("G11");

            value = Convert.ToDouble(valuest);
            valuest = value.ToString("E12");
            value = Convert.ToDouble(valuest);

            // Phân tích valuest thành phút và giây            
            int phut = Convert.ToInt32(Math.Floor(value));
            // Seconds are rounded to two decimals; a result of exactly 60 carries one into the
            // minutes, and 60 minutes carry one into the degrees.
            value = Math.Round((value - phut) * 60, 2);
            if (value == 60)
            {
                phut++;
                value -= 60;
                if (phut == 60)
                {
                    gd++;
                    phut = 0;
                }
            }
            // Convert.ToInt32 rounds, so 45.67 seconds splits into 45 and 67 even when the
            // difference comes out as 66.99999.
            int giay = Convert.ToInt32(Math.Floor(value));
            int phan100giay = Convert.ToInt32((value - giay) * 100);

            string result = gd.ToString() + "`" + phut.ToString();
            string temp1 = giay.ToString();
            // When the seconds would push the text past ten characters, only d`m is returned, with
            // a trailing '.'.
            if (result.Length + 1 + temp1.Length > 10)
            {
                if (result.IndexOf('.') == -1)
                    result += ".";
                return isAmBien ? "-" + result : result;
            }

            result = result + "`" + giay + "." + phan100giay.ToString("00");

            while (result[result.Length - 1] == '0')
            {
                result = result.Remove(result.Length - 1);
            }

            // Cutting the text to 11 characters can shorten the hundredths of a second.
            if (result.Length > 11) result = result.Remove(11);
            if (isAmBien) result = "-" + result;
            if (result.IndexOf('.') == -1)
                result += ".";

            return result;
        }
        #endregion

        #region Phương thức chuyển về chuỗi kết quả đẹp mắt
        /// <summary>
        /// Formats Value according to a mode code. Codes below 10 give that many fixed decimals,
        /// switching to trimmed exponent form at 1E10 and above. Codes 10 to 19 give scientific
        /// form with code minus 10 mantissa decimals. Code 21 and the other codes from 20 up give a
        /// normal form of up to ten significant digits, each with its own thresholds for exponent
        /// form.
        /// </summary>
        public string ConvertToIntegerString(int DisplayInteger)
        {
            int SoSauDauPhay;
            
            if (DisplayInteger < 10)
            {
                SoSauDauPhay = DisplayInteger;
                // At 1E10 and above, fixed format would print every integer digit, so a trimmed
                // 11-digit exponent form is used instead.
                if (Math.Abs(this.Value) < 1E10)
                {
                    return Value.ToString("F" + SoSauDauPhay);
                }
                else
                {
                    string temp;
                    string[] temp1;
                    string temp2;

                    temp = (Value.ToString("E10"));

                    temp1 = temp.Split('E');
                    temp1[0] = Trim0Dot(temp1[0]);

                    temp2 = temp1[0] + "E";
                    if (temp1.Length == 2)
                        temp2 += temp1[1];

                    return temp2;
                }
            }
            else if (DisplayInteger < 20)
            {
                SoSauDauPhay = DisplayInteger - 10;
                return Value.ToString("E" + SoSauDauPhay);
            }
            else if (DisplayInteger == 21)
            {
                // For example, 0.005 is printed as '5.0000000000E-003', and trimming makes it
                // '5.E-003'.
                if (Math.Abs(this.Value) < 0.0099999999995)
                {
                    string temp;
                    string[] temp1;
                    string temp2;

                    temp = (Value.ToString("E10"));
                    temp1 = temp.Split('E');
                    temp1[0] = Trim0Dot(temp1[0]);

                    temp2 = temp1[0] + "E";
                    if (temp1.Length == 2)
                        temp2 += temp1[1];

                    return temp2;
                }
                else if (Math.Abs(this.Value) < 9.9999999995E9)
                {
                    // A whole result such as 42 gets a trailing '.', giving '42.'.
                    string temp = Value.ToString("G10");

                    if (!temp.Contains(".")) temp += ".";

                    return temp;
                }
                else
                {
                    // Rounding through G10 first lets 9.99999999996E9 become 1E10, so it shows as
                    // '1.E+010' rather than as a mantissa of 9.9999999999.
                    double roundValue = Convert.ToDouble(Value.ToString("G10"));
                    string temp = roundValue.ToString("E10");
                    string[] temp3;
                    string temp2;

                    temp3 = (temp.Split('E'));
                    temp3[0] = Trim0Dot(temp3[0]);

                    temp2 = temp3[0] + "E";
                    if (temp3.Length == 2)
                        temp2 += temp3[1];

                    return temp2;
                }
                
            }


            else if (Math.Abs(this.Value) >= 1)
            {
                if (Math.Abs(this.Value) < 9.9999999995E9)
                {
                    string temp = Value.ToString("G10");

                    if (!temp.Contains(".")) temp += ".";

                    return temp;
                }
                else
                {
                    string temp;
                    string[] temp1;
                    string temp2;

                    temp = (Value.ToString("E10"));

                    temp1 = temp.Split('E');
                    temp1[0] = Trim0Dot(temp1[0]);

                    temp2 = temp1[0] + "E";
                    if (temp1.Length == 2)
                        temp2 += temp1[1];

                    return temp2;
                }
                
            }
            else if (Math.Abs(this.Value) < 1E-9)
            {
                string temp;
                string[] temp1;
                string temp2;

                temp = (Value.ToString("E10"));

                temp1 = temp.Split('E');
                temp1[0] = Trim0Dot(temp1[0]);

                temp2 = temp1[0] + "E";
                if (temp1.Length == 2)
                    temp2 += temp1[1];

                return temp2;
            }
            else
            {
                string temp;
                string[] temp1;
                string temp2;

                // F18 text is cut to 11 characters, or 12 with a minus sign, which keeps ten
                // digits for values from 1E-9 up to 1.
                temp = Value.ToString("F18");
                if (Value < 0)
                {
                    temp = temp.Remove(12);
                    temp = (temp.ToString());

                    temp1 = temp.Split('E');
                    temp1[0] = Trim0Dot(temp1[0]);

                    temp2 = temp1[0];
                    if (temp1.Length == 2)
                        temp2 += "E" + temp1[1];

                    return temp2;
                }
                else
                {
                    temp = temp.Remove(11);
                    temp = (temp.ToString());

                    temp1 = temp.Split('E');
                    temp1[0] = Trim0Dot(temp1[0]);

                    temp2 = temp1[0];
                    if (temp1.Length == 2)
                        temp2 += "E" + temp1[1];

                    return temp2;
                }
            }
        }

        /// <summary>
        /// Parses the display string back to a number and shifts the decimal point by a multiple of
        /// three so the mantissa lies in [1, 1000). The exponent is written with a sign and three
        /// digits. For example, 12345 gives '12.345E+003'. Zero and values already in that range
        /// are returned unchanged.
        /// </summary>
        public string ConvertToEng(int DisplayInteger)
        {
            string ketQua = ConvertToIntegerString(DisplayInteger);

            double magnitude = Convert.ToDouble(ketQua);
            if (magnitude == 0) return ketQua;

            double temp1 = Math.Abs(magnitude);
            int temp = 0;
            if (temp1 < 1)
            {
                temp = 0;
                while((temp1 / Math.Pow(10, temp)) < 1)
                {
                    temp -= 3;
                }
            }
            else
            {
                temp = 0;
                while ((temp1 / Math.Pow(10, temp)) >= 1000)
                {
                    temp += 3;
                }
            }

            if (temp == 0) return ketQua;

            magnitude /= Math.Pow(10, temp);
            string tempST = "";
            if (Math.Abs(temp) < 10) tempST = "00" + Math.Abs(temp);
            else if (Math.Abs(temp) < 100) tempST = "0" + Math.Abs(temp);
            else tempST = Math.Abs(temp).ToString();
            if (temp < 0) tempST = "-" + tempST;
            else tempST = "+" + tempST;

            return magnitude.ToString() + "E" + tempST;
        }
        #endregion
        
        /// <summary>
        /// Approximates the value by a fraction. A Euclid loop on the parts treats a remainder
        /// under 1E-9 of the previous divisor as zero. Both parts are divided by the last divisor,
        /// rounded to ten significant digits and passed to the two-argument constructor. For
        /// example, 0.75|1 ends with a divisor of 0.25 and gives 3|4. The return value reports
        /// whether the result is drawable.
        /// </summary>
        public bool TryToParseFraction(ref Fraction result)
        {
            
                double a = this.mTuSo;
                double b = this.mMauSo;

                while (a != (double)0)
                {
                    double temp = a;
                    a = b % a;
                    if (Math.Abs(a / temp) < 1E-9)
                        a = 0;
                    b = temp;
                }
                double ts = this.mTuSo / b;
                ts = Convert.ToDouble(ts.ToString("E9"));
                double ms = this.mMauSo / b;
                ms = Convert.ToDouble(ms.ToString("E9"));
                result = new Fraction(ts, ms);
                return result.CanDrawFraction;
        }
        /// <summary>
        /// Hàm rút gọn 1 phân số
        /// </summary>
        public void rutGon()
        {
            // Nếu trong phân số có số thực thì không thể rút gọn
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                // Non-integer parts collapse to their quotient over 1, so 2.5|2 becomes 1.25|1.
                mTuSo /= mMauSo;
                mMauSo = 1;
                return;
            }

            // Tìm USCLN của TuSo và MauSo
            double uscln_ = uscln(mTuSo, mMauSo);
            mTuSo /= uscln_;
            mMauSo /= uscln_;
            // uscln returns a non-negative divisor, so a negative denominator survives the
            // division and is flipped onto the numerator here.
            if (mMauSo < 0)
            {
                mTuSo = -mTuSo;
                mMauSo = -mMauSo;
            }
            // Ngoại lệ: Nếu tử số quá lớn hoặc mẫu số quá lớn: 1234567890 | 17
            if (Math.Abs(mTuSo) > 100000000 || Math.Abs(mMauSo) > 100000000)
            {
                this.mTuSo /= mMauSo;
                this.mMauSo = 1;
                return;
            }
            else
            {
                // A fraction is kept only if the digits of its whole part, denominator and
                // remainder total at most eight. For example, 12345|677 has whole part 18 and
                // remainder 159, which is 2 + 3 + 3 digits, so it stays a fraction. 123456|787 has
                // whole part 156 and remainder 684, which is 9 digits, so it becomes a decimal.
                int tempTs = Convert.ToInt32(Math.Abs(mTuSo));
                int tempMs = Convert.ToInt32(Math.Abs(mMauSo));
                int tempDu = tempTs % tempMs;
                tempTs /= tempMs;
                string result = tempTs.ToString();
                string tempStMs = tempMs.ToString();
                string rs = tempDu.ToString();
                if (result.Length + tempStMs.Length + rs.Length > 8)
                {
                    this.mTuSo /= mMauSo;
                    this.mMauSo = 1;
                    return;
                }
            }
        }
    }
}
