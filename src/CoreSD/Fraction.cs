using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.CoreComp;
using MIVIREX.DisplayScreen;
using System.Windows.Forms;
namespace MIVIREX.CoreSD
{
    /// <summary>
    /// A numerator/denominator pair held as doubles. After rutGon the denominator is positive, and
    /// a value that cannot stay a small exact fraction collapses to numerator/1.
    /// </summary>
    public struct Fraction
    {
        private double mTuSo, mMauSo;
        /// <summary>
        /// Set to -1 by every constructor except the default one and the double cast, which leave
        /// it at 0.
        /// </summary>
        public int inDegree;
              
        /// <summary>
        /// Trả về số 0
        /// </summary>
        public static Fraction num0
        {
            get
            {
                return (Fraction)0;
            }
        }
        /// <summary>
        /// Tử số
        /// </summary>
        public double TuSo
        {
            get
            {
                return this.mTuSo;
            }
            set
            {
                this.mTuSo = value;
            }
        }
        /// <summary>
        /// Mẫu số
        /// </summary>
        public double MauSo
        {
            get
            {
                return this.mMauSo;
            }
            set
            {
                this.mMauSo = value;
            }
        }
        /// <summary>
        /// Trả về giá trị của Phân số
        /// </summary>
        public Double Value
        {
            get
            {
                return this.mTuSo / this.mMauSo;
            }
        }
        /// <summary>
        /// Nếu Tử số và Mẫu số là Integer thì TRUE ngược lại là FALSE
        /// </summary>
        public bool CanDrawFraction
        {
            get
            {
                // True only for a proper fraction form, e.g. 3/4 or 5/2; integers such as 4/1 and
                // zero return false.
                if (!isInteger(this.mTuSo) || !isInteger(this.mMauSo)) return false;
                if (this.mTuSo == 0) return false;
                if (this.mMauSo == 1) return false;
                return true;
            }
        }
        public bool CanDrawDegree
        {
            get
            {
                // An empty string from ConvertToDegree means the value is too large for
                // degree-minute-second form.
                string temp = ConvertToDegree();
                if (temp == "")
                    return false;
                return true;
            }
        }
        public bool IsInteger
        {
            get
            {
                if (isInteger(this.Value)) return true;
                return false;
            }
        }
        /// <summary>
        /// Nhan vào 1 chuoi dang $18|5
        /// </summary>
        /// <param name="st"></param>
        public Fraction(string st)
        {
            try
            {
                // Drops the first two characters before parsing, so "$$18|5" yields 18/5; a string
                // shorter than two characters ends up as SyntaxError.
                st = st.Remove(0, 2);
                Fraction f = ConvertToFraction(st);
                this.mTuSo = f.mTuSo;
                this.mMauSo = f.mMauSo;
                this.inDegree = -1;
            }
            catch
            {
                throw new SyntaxError();
            }
        }
        /// <summary>
        /// Nhận vào tử số và mẫu số để tạo Fraction
        /// </summary>
        /// <param name="ts">Tử số</param>
        /// <param name="ms">Mẫu số</param>
        public Fraction(double ts, double ms)
        {
            // Keeps the sign on the numerator, so the denominator is always positive before rutGon
            // runs.
            if (ms == 0)
            {
                MathError x = new MathError();
                throw x;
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
        /// <summary>
        /// Nhận vào phần nguyên, tử số và mẫu số để tạo Fraction
        /// </summary>
        /// <param name="x">Số nhân vào</param>
        /// <param name="ts">Tử số</param>
        /// <param name="ms">Mẫu số</param>
        public Fraction(double x, double ts, double ms)
        {
            if (ms == 0)
            {
                MathError z = new MathError();
                throw z;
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
            // Adds the whole part after reducing ts/ms, e.g. (2, 1, 3) gives 2 + 1/3 = 7/3.
            this = this + (Fraction)x;
        }
        public static implicit operator Fraction(double x)
        {
            // Skips rutGon, so a non-integer x stays as x/1 and is never turned into a fraction.
            return new Fraction { mTuSo = x, mMauSo = 1 };
        }
        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();

            // Cross-multiplies and leaves the reduction to rutGon, e.g. 1/2 + 1/3 gives 5/6.
            result.MauSo = left.MauSo * right.MauSo;

            result.TuSo = left.TuSo * right.MauSo + right.TuSo * left.MauSo;
            result.rutGon();
            return result;
        }
        public static Fraction operator -(Fraction left)
        {
            // Copies the parts unchanged, so inDegree falls back to its default of 0.
            return new Fraction { MauSo = left.MauSo, TuSo = -left.TuSo };
        }
        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();

            result.MauSo = left.MauSo * right.MauSo;

            result.TuSo = left.TuSo * right.MauSo - right.TuSo * left.MauSo;
            result.rutGon();
            return result;
        }
        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();

            result.mMauSo = left.mMauSo * right.mMauSo;
            result.mTuSo = left.mTuSo * right.mTuSo;

            result.rutGon();
            return result;
        }
        public static Fraction operator /(Fraction left, Fraction right)
        {
            if (right.Value == 0)
                throw new MathError();
            // Exact division is used only when both sides are proper fractions; any integer or
            // decimal operand gives a plain double quotient.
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
        public static bool operator >=(Fraction left, Fraction right)
        {

            // All comparisons use the double quotient, so 1/3 and 2/6 compare equal.
            if (left.Value >= right.Value)
                return true;
            return false;
        }
        public static bool operator <=(Fraction left, Fraction right)
        {
            if (left.Value <= right.Value)
                return true;
            return false;
        }
        public static bool operator >(Fraction left, Fraction right)
        {
            if (left.Value > right.Value)
                return true;
            return false;
        }
        public static bool operator <(Fraction left, Fraction right)
        {
            if (left.Value < right.Value)
                return true;
            return false;
        }
        public static bool operator ==(Fraction left, Fraction right)
        {
            if (left.Value == right.Value)
                return true;
            return false;
        }
        public static bool operator !=(Fraction left, Fraction right)
        {
            if (left.Value == right.Value)
                return false;
            return true;
        }
        /// <summary>
        /// Kiểm tra a có phải là số Integer không, nếu là số Integer trả về true ngược lại trả về false
        /// </summary>
        /// <param name="a">Số nhận vào</param>
        /// <returns>True hoặc False</returns>
        private bool isInteger(Double a)
        {
            // NaN and infinity fail the check.
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double z = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > z) return false;
            return true;
        }
        /// <summary>
        /// Ước của hai số a,b bằng 1 nếu a hoặc b  không phải là Integer
        /// </summary>
        /// <param name="a">Số a</param>
        /// <param name="b">Số b</param>
        /// <returns>Nếu a và b là số Integer trả về Ước số a và b ngược lại trả về 1</returns>
        private double uscln(double a, double b)
        {
            // Euclid's algorithm on whole-valued doubles; any non-integer input makes the divisor
            // 1.
            if (!isInteger(a) || !isInteger(b)) return 1;
            while (b != 0)
            {
                double c = b;
                b = a % b;
                a = c;
            }
            return Math.Abs(a);
        }
        /// <summary>
        /// Biến đổi Nhận vào một chuỗi bắt đầu bằng Fraction sang kiểu dữ liệu Fraction (trong Fraction có 1 function tự biến đổi
        /// sang Fraction...tuy nhiên 2 functions ko giống nhau)
        /// </summary>
        /// <param name="st">Chuỗi nhận vào</param>
        /// <returns>Fraction</returns>
        public static Fraction ConvertToFraction(string st)
        {
            Fraction result = new Fraction();
            string[] s = st.Split('|');
            // Accepts "num" or "num|den" only. The denominator is not checked for zero and the
            // parts are not reduced.
            if (s.Length > 2) throw new SyntaxError();
            try
            {
                result.TuSo = Convert.ToDouble(s[0]);
                if (s.Length == 2) result.MauSo = Convert.ToDouble(s[1]);
                else result.MauSo = 1;
            }
            catch
            {
                throw new SyntaxError();
            }
            return result;
        }
        /// <summary>
        /// Chuyển giá trị của fraction ra kiểu chuỗi dạng Fraction
        /// </summary>
        /// <returns>"Gíá trị Fraction"</returns>
        public override string ToString()
        {
            if (this.CanDrawFraction)
            {
                string tuSo = Convert.ToInt32(mTuSo).ToString();
                string mauSo = Convert.ToInt32(mMauSo).ToString();
                return "$" + tuSo + "|" + mauSo;
            }
            else
            {
                // When digits 9 to 11 of the mantissa are 999 or 000, the value is re-rounded to
                // 11 significant digits so binary noise is hidden, e.g. 0.29999999999996 shows as
                // 0.3.
                string st = Value.ToString("E11");

                string[] p = st.Split('E');
                if (p[0][9] == '9' && p[0][10] == '9' && p[0][11] == '9')
                    if (p[0][12] > '4')
                    {
                        st = Value.ToString("G11");
                    }
                if (p[0][9] == '0' && p[0][10] == '0' && p[0][11] == '0')
                    if (p[0][12] <= '4')
                    {
                        st = Value.ToString("G11");
                    }
                double t = Convert.ToDouble(st);
                return "$" + t.ToString("G12");
            }
        }
        /// <summary>
        /// Chuyển giá trị của Fractio sang dạng chuỗi
        /// </summary>
        /// <param name="isDC">có là trong cứ trong cứng k</param>
        /// <returns></returns>
        public string ConvertToString(bool isDC)
        {
            int intPart, remainder;
            // A proper fraction is always shown as num|den, whatever isDC says.
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            if (isDC)
                return Convert.ToInt32(this.mTuSo).ToString() + "|" + Convert.ToInt32(this.mMauSo).ToString();
            else
            {
                // Improper values are split into whole|remainder|den; for example -7/2 gives
                // -3|1|2, the sign sitting on the whole part only.
                intPart = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                remainder = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);
                return Convert.ToInt32(intPart).ToString() + "|" + Convert.ToInt32(remainder).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }
        private string Trim0Dot(string st)
        {
            // Strips trailing zeros but keeps the dot, e.g. "1.2500" gives "1.25" and "3.000"
            // gives "3.".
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
        /// Biến đổi giá trị sang giá trị Độ
        /// </summary>
        /// <returns>Giá trị độ</returns>
        public string ConvertToDegree()
        {
            bool nagative = false;
            double val = Value;

            // Returns "" for magnitudes of 1e9 or more; whole degrees are further limited to six
            // digits.
            if (Math.Abs(val) >= 1e9) return "";// trị tuyệt đối es giới hạn là 1E+9

            if (Value < 0)
            {
                nagative = true;
                val = -val;                
            }
            
            int tempPart1 = Convert.ToInt32(Math.Floor(val));//bot xuong 1 bac -> thong nhat voi phan duoi

            if (tempPart1 >= 1000000)// nguyen phan es <= 6 chu so
                return ""; 
            // Fractional degrees become minutes, e.g. 12.5 degrees gives 12 and 30 minutes.
            val = (val - (double)tempPart1) * 60;

            string st = val.ToString("E11");

            string[] p = st.Split('E');
            // Rounds minutes such as 29.99999999999 up before they are floored, so 30 does not
            // show as 29.
            if (p[0][9] == '9' && p[0][10] == '9' && p[0][11] == '9')
                if (p[0][12] > '4')
                {
                    st = val.ToString("G11");
                }
            val = Convert.ToDouble(st);

            val = Convert.ToDouble(val.ToString("E12"));

            int tempPart2 = Convert.ToInt32(Math.Floor(val));
            val = Math.Round((val - ((double)tempPart2)) * 60, 2);
            // Seconds rounded to 60.00 roll over into the next minute.
            if (val == 60)
            {
                tempPart2++;
                val -= 60;
                if (tempPart2 == 60)
                {
                    tempPart1++;
                    tempPart2 = 0;
                }
            }            
            int tempPart3 = Convert.ToInt32(Math.Floor(val));
            int tempPart4 = Convert.ToInt32((val - ((double)tempPart3)) * 100);

            string s1 = tempPart1.ToString() + "`" + tempPart2.ToString();
            string s2 = tempPart3.ToString();

            // If whole degrees, minutes and seconds would exceed 10 characters, only
            // degrees`minutes is returned.
            if (s1.Length + 1 + s2.Length > 10)
                return nagative ? "-" + s1 : s1;

            s1 += "`" + s2 + "." + tempPart4.ToString("00");
            // Removes the trailing zeros of the hundredths of a second, e.g. "1`2`3.0" gives
            // "1`2`3.".
            for (; s1[s1.Length - 1] == '0'; s1 = s1.Remove(s1.Length - 1)) ;

            if (s1.Length > 11) s1 = s1.Remove(11);//duong nhien co the tron`60.99`...

            if (nagative) s1 = "-" + s1;

            return s1;
        }
        /// <summary>
        /// Chuyển giá trị fraction sang dạng chuỗi
        /// </summary>
        /// <param name="DisplayInteger">Số chữ số sau số 0</param>
        /// <returns></returns>
        public string ConvertToIntegerString(int DisplayInteger)
        {
            int a;
            string st;
            string[] p;
            string temp;
            double tempf;
            string tempf1, tempf2;
            string[] p1;
            string temp1, temp2;
            // Codes below 10 mean fixed mode with that many decimals, codes 10 to 19 mean
            // scientific mode with code-10 decimals, and 21 means normal display.
            if (DisplayInteger < 10)
            {
                a = DisplayInteger;

                if (Math.Abs(this.Value) < 10000000000)
                {
                    return this.Value.ToString("F" + a.ToString());
                }
                else
                {
                    st = this.Value.ToString("E10");
                    p = st.Split('E');
                    p[0] = Trim0Dot(p[0]);
                    temp = p[0] + "E";
                    if (p.Length == 2)
                        temp += p[1];
                    return temp;
                }
            }
            else
            {
                if (DisplayInteger < 20)//====== pre: 01 10 11 12 13 14 15 16 17 18
                {
                    a = DisplayInteger - 10;//============ 01 00 01 02 03 04 05 06 07 08
                    return this.Value.ToString("E" + a.ToString());
                }
                if (DisplayInteger == 21)
                {
                    // Normal mode: values under about 0.01 or of 1e10 and above go to scientific
                    // form, everything between shows as up to 10 significant digits.
                    if (Math.Abs(this.Value) < 0.0099999999995)
                    {
                        st = this.Value.ToString("E10");
                        p = st.Split('E');
                        p[0] = Trim0Dot(p[0]);
                        temp = p[0] + "E";
                        if (p.Length == 2)
                            temp += p[1];
                        return temp;
                    }
                    else if (Math.Abs(this.Value) < 9999999999.5)
                    {
                        temp = Value.ToString("G10");
                        if (!temp.Contains("."))
                            temp += ".";
                        return temp;
                    }
                    else
                    {
                        // Rounds to 10 significant digits first, so 9999999999.7 shows as 1.E+010
                        // and not 9.999999999E+009.
                        tempf = Convert.ToDouble(Value.ToString("G10"));

                        tempf1 = tempf.ToString("E10");
                        tempf2 = tempf1;
                        p1 = tempf2.Split('E');
                        p1[0] = Trim0Dot(p1[0]);
                        temp1 = p1[0] + "E";

                        if (p1.Length == 2)
                            temp1 += p1[1];
                        return temp1;
                    }
                }
                if (Math.Abs(this.Value) >= 1)
                {
                    st = this.Value.ToString("E10");
                    p = st.Split('E');
                    p[0] = Trim0Dot(p[0]);
                    temp = p[0] + "E";
                    if (p.Length == 2)
                        temp += p[1];
                    return temp;
                }
                else if (Math.Abs(this.Value) < 0.000000001)
                {
                    st = this.Value.ToString("E10");
                    p = st.Split('E');
                    p[0] = Trim0Dot(p[0]);
                    temp = p[0] + "E";
                    if (p.Length == 2)
                        temp += p[1];
                    return temp;
                }
                else
                {
                    // Fixed form cut to 11 characters, or 12 when negative so the minus sign does
                    // not use up a digit.
                    string s1 = Value.ToString("F18");

                    if (Value < 0)
                    {
                        s1 = s1.Remove(12);
                        st = s1;
                        p = st.Split('E');
                        p[0] = Trim0Dot(p[0]);
                        temp = p[0];
                        if (p.Length == 2)
                            temp += p[1];
                        return temp;
                    }
                    s1 = s1.Remove(11);
                    st = s1;
                    p = st.Split('E');
                    p[0] = Trim0Dot(p[0]);
                    temp = p[0];
                    if (p.Length == 2)
                        temp += p[1];
                    return temp;
                }

            }
        }

        /// <summary>
        /// Chuyển giá trị Fraction sang dạng chuỗi Format dạng Eng dạng E + 3 hoặc E - 3
        /// </summary>
        /// <param name="DisplayInteger"> Số chữ số sau số 0</param>
        /// <returns>Dạng E + 3</returns>
        public string ConvertToEng(int DisplayInteger)
        {

            string a = ConvertToIntegerString(DisplayInteger);
            double eng = Convert.ToDouble(a);
            if (eng == 0)
                return a;

            double eng2 = Math.Abs(eng);
            int i = 0;
            double a2;
            if (eng2 < 1)
            {
                i = 0;
                a2 = Math.Pow(10, i);
                // Moves the exponent in steps of 3 until the mantissa is in 1 to 999, e.g. 0.0005
                // gives 500E-004.
                while ((eng2 / a2) < 1)
                {
                    i -= 3;
                    a2 = Math.Pow(10, i);
                }
            }
            else
            {
                i = 0;
                a2 = Math.Pow(10, i);
                while ((eng2 / a2) >= 1000)
                {
                    i += 3;
                    a2 = Math.Pow(10, i);
                }
            }
            if (i == 0)
                return a;
            eng /= (double)Math.Pow(10.0, i);

            string temp = "";
            if (Math.Abs(i) < 10)
                temp = "00" + Math.Abs(i).ToString();
            else if (Math.Abs(i) < 100)
                temp = "0" + Math.Abs(i).ToString();
            else
                temp = Math.Abs(i).ToString();

            if (i < 0)
                temp = "-" + temp;
            else
                temp = "+" + temp;

            return eng.ToString() + "E" + temp;
        }
        public bool TryToParseFraction(ref Fraction result)
        {
            double x = mTuSo;
            double y = mMauSo;
            
            double z;
            // Euclid's algorithm on doubles. A remainder smaller than 1e-9 of the divisor counts
            // as zero, so inexact values still find a near divisor.
            while (x != 0)
            {
                z = x;
                x = y % x;
                //TH: 330292338604165 333333333333333 -> bot near-ness lai 0
                if (Math.Abs(x /z) < 0.000000001)
                    x = 0;
                y = z;
            }
            double ts = mTuSo / y;
            // Rounds to 10 significant digits to clear the noise left after dividing by the near
            // divisor.
            ts = Convert.ToDouble(ts.ToString("E9"));
            double ms = mMauSo / y;
            ms = Convert.ToDouble(ms.ToString("E9"));
            result = new Fraction(ts, ms);
            return result.CanDrawFraction;
        }
        /// <summary>
        ///  Tìm phân số tối giản nếu có thể chuyển về phần số (Integer) nếu không chuyển đổi qua double..
        /// </summary>

        public void rutGon()
        {
           
            if (!isInteger(this.mTuSo) || !isInteger(this.mMauSo))
            {
                this.mTuSo /= this.mMauSo;
                this.mMauSo = 1;
                return;
            }
            // Reduces by the common divisor, e.g. 6/8 becomes 3/4.
            double a = uscln(this.mTuSo, this.mMauSo);
            this.mTuSo /= a;
            this.mMauSo /= a;
            if (this.mMauSo < 0)
            {
                this.mTuSo = -this.mTuSo;
                this.mMauSo = -this.mMauSo;
            }
            // Parts above 1e8 are given up as a decimal value, as is a whole|remainder|den form
            // longer than 8 digits.
            if (Math.Abs(this.mTuSo) > 100000000 || this.mMauSo > 100000000)
            {
                this.mTuSo /= this.mMauSo;
                this.mMauSo = 1;
                return;
            }
            int tu = Convert.ToInt32(Math.Abs(this.mTuSo));
            int mau = Convert.ToInt32(Math.Abs(this.mMauSo));
            int phanDu = tu % mau;
            tu /= mau;
            string tempTu = tu.ToString();
            string tempMau = mau.ToString();
            string tempPhanDu = phanDu.ToString();
            if (tempTu.Length + tempMau.Length + tempPhanDu.Length > 8)
            {
                this.mTuSo /= this.mMauSo;
                this.mMauSo = 1;
            }
        }       
    }
}
