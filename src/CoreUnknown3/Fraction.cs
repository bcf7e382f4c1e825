using System;
using System.Collections.Generic;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Phân số
    /// </summary>
    public partial struct Fraction
    {
        private double mTuSo, mMauSo;

        /// <summary>
        /// Bậc trong hàm lũy thừa
        /// </summary>
        public int inDegree;

        /// <summary>
        /// Bằng 0.
        /// </summary>
        public static Fraction num0
        {
            get { return (Fraction)0; }
        }

        /// <summary>
        /// Tử số.
        /// </summary>
        public double TuSo
        {
            get { return mTuSo; }
            set { mTuSo = value; }
        }

        /// <summary>
        /// Mẫu số.
        /// </summary>
        public double MauSo
        {
            get { return mMauSo; }
            set { mMauSo = value; }
        }

        /// <summary>
        /// Giá trị được tính theo công thức Tử số/Mẫu số.
        /// </summary>
        /// <returns></returns>
        public double Value
        {
            get { return mTuSo / mMauSo; }
        }

        public bool CanDrawFraction
        {
            get
            {
                // A value is only drawn as a fraction when both parts are integers, the numerator
                // is non-zero and the denominator is not 1; zero and whole numbers are shown as
                // decimals.
                if (!isInteger(mTuSo) || !isInteger(mMauSo)) return false;
                else if (mTuSo == 0) return false;
                else if (mMauSo == 1) return false;
                else return true;
            }
        }

        public bool CanDrawDegree
        {
            get
            {
                string st = ConvertToDegree();
                // ConvertToDegree returns an empty string when the value is too large to show in
                // degrees, so that case means it cannot be drawn.
                if (st == "") return false;
                else return true;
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

        #region Constructor

        public Fraction(string st)
        {
            try
            {
                // The first two characters of the input are dropped before the rest is parsed as
                // "numerator|denominator". Any failure, including input shorter than two
                // characters, becomes a SyntaxError.
                st = st.Remove(0, 2);
                Fraction temp = ConvertToFraction(st);
                mTuSo = temp.mTuSo;
                mMauSo = temp.mMauSo;
                inDegree = -1;
            }
            catch
            {
                throw new Exceptions.SyntaxError();
            }
        }

        public Fraction(double ts, double ms)
        {
            // A zero denominator is rejected with a math error before anything is stored.
            if (ms == 0) { MathError ex = new MathError(); throw ex; }

            // A negative denominator is flipped together with the numerator, so the sign always
            // sits on the numerator.
            if (ms < 0) { mMauSo = -ms; mTuSo = -ts; }
            else { mMauSo = ms; mTuSo = ts; }
            inDegree = -1;

            rutGon();
        }

        public Fraction(double x, double ts, double ms)
        {
            if (ms == 0) { MathError ex = new MathError(); throw ex; }

            if (ms < 0) { mMauSo = -ms; mTuSo = -ts; }
            else { mMauSo = ms; mTuSo = ts; }
            inDegree = -1;

            rutGon();

            // This builds a mixed number: the whole part x is added to ts/ms after reduction.
            // Example: (2, 1, 3) gives 7/3.
            this = this + (Fraction)x;
        }

        #endregion Constructor

        #region Overloading

        /// <summary>
        /// Chuyển từ số sang phân số.
        /// </summary>
        /// <param name="x">Phân số.</param>
        /// <returns>Trả về phân số</returns>
        public static implicit operator Fraction(double x)
        {
            // The field is set directly and rutGon is not called, so a non-integer x is stored as
            // x/1.
            Fraction temp = new Fraction();
            temp.mTuSo = x;
            temp.mMauSo = 1;
            return temp;
        }

        /// <summary>
        /// Phép cộng.
        /// </summary>
        /// <param name="left">Phân số bên trái.</param>
        /// <param name="right">Phân số bên phải.</param>
        /// <returns>Trả về phân số tạo từ phép cộng.</returns>
        public static Fraction operator +(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();

            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = (left.TuSo * right.MauSo + right.TuSo * left.MauSo);
            result.rutGon();

            return result;
        }

        /// <summary>
        /// Phép đổi dấu.
        /// </summary>
        /// <param name="left">Phân số trái.</param>
        /// <returns>Trả lại phân số đổi dấu.</returns>
        public static Fraction operator -(Fraction left)
        {
            // Only the sign is flipped. A reduced input stays reduced, so no rutGon call is
            // needed.
            Fraction result = new Fraction();
            result.MauSo = left.MauSo;
            result.TuSo = -left.TuSo;

            return result;
        }

        /// <summary>
        /// Phép trừ.
        /// </summary>
        /// <param name="left">Phân số trái.</param>
        /// <param name="right">Phân số phải.</param>
        /// <returns>Trả lại phần trừ.</returns>
        public static Fraction operator -(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();

            result.MauSo = left.MauSo * right.MauSo;
            result.TuSo = (left.TuSo * right.MauSo - right.TuSo * left.MauSo);
            result.rutGon();

            return result;
        }

        /// <summary>
        /// Phép nhân.
        /// </summary>
        /// <param name="left">Số trái.</param>
        /// <param name="right">Số phải.</param>
        /// <returns>Trả về giá trị của tích.</returns>
        public static Fraction operator *(Fraction left, Fraction right)
        {
            Fraction result = new Fraction();

            result.mMauSo = left.mMauSo * right.mMauSo;
            result.mTuSo = left.mTuSo * right.mTuSo;
            result.rutGon();

            return result;
        }

        /// <summary>
        /// Phép chia.
        /// </summary>
        /// <param name="left">Số trái.</param>
        /// <param name="right">Số phải.</param>
        /// <returns>Trả về kết quả của thương.</returns>
        public static Fraction operator /(Fraction left, Fraction right)
        {
            // Dividing by a zero-valued fraction raises the calculator's math error instead of
            // producing infinity.
            if (right.Value == 0)
                throw new MathError();

            // When either side is not an integer fraction (zero, whole number or decimal), the
            // quotient is taken in floating point and kept over 1.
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
        /// Phép so sánh bằng.
        /// </summary>
        /// <param name="left">Phân số bên trái.</param>
        /// <param name="right">Phân số bên phải.</param>
        /// <returns>Phép so sánh bằng</returns>
        public static bool operator ==(Fraction left, Fraction right)
        {
            if (left.Value == right.Value) return true;
            else return false;
        }

        /// <summary>
        /// Phép so sánh không bằng.
        /// </summary>
        /// <param name="left">Phân số bên trái.</param>
        /// <param name="right">Phân số bên phải.</param>
        /// <returns>Phép so sánh không bằng</returns>
        public static bool operator !=(Fraction left, Fraction right)
        {
            if (left.Value == right.Value) return false;
            else return true;
        }

        /// <summary>
        /// Phép toán so sánh lớn hơn hoặc bằng.
        /// </summary>
        /// <param name="left">Phân số trái</param>
        /// <param name="right">Phân số phải</param>
        /// <returns>Trả về kết quả so sánh</returns>
        public static bool operator >=(Fraction left, Fraction right)
        {
            if (left.Value >= right.Value) return true;
            else return false;
        }

        /// <summary>
        /// Phép toán so sánh bé hơn hoặc bằng.
        /// </summary>
        /// <param name="left">Phân số trái</param>
        /// <param name="right">Phân số phải</param>
        /// <returns>Trả về kết quả so sánh</returns>
        public static bool operator <=(Fraction left, Fraction right)
        {
            if (left.Value <= right.Value) return true;
            else return false;
        }

        /// <summary>
        /// Phép toán so sánh lớn hơn.
        /// </summary>
        /// <param name="left">Phân số trái</param>
        /// <param name="right">Phân số phải</param>
        /// <returns>Trả về kết quả so sánh</returns>
        public static bool operator >(Fraction left, Fraction right)
        {
            if (left.Value > right.Value) return true;
            else return false;
        }

        /// <summary>
        /// Phép toán so sánh bé hơn.
        /// </summary>
        /// <param name="left">Phân số trái</param>
        /// <param name="right">Phân số phải</param>
        /// <returns>Trả về kết quả so sánh</returns>
        public static bool operator <(Fraction left, Fraction right)
        {
            if (left.Value < right.Value) return true;
            else return false;
        }

        #endregion Overloading
    }

    /// <summary>
    /// Phép tính trên phân số.
    /// </summary>
    public partial struct Fraction
    {
        /// <summary>
        /// Kiểm tra xem có phải số nguyên không.
        /// </summary>
        /// <param name="a">số.</param>
        /// <returns>Trả về xem có phải số nguyên hay không.</returns>
        private bool isInteger(double a)
        {
            // NaN and infinity fail the check.
            if (double.IsNaN(a) || double.IsInfinity(a)) return false;
            double mod = Math.Floor(Math.Abs(a));
            if (Math.Abs(a) > mod) return false;
            else return true;
        }

        /// <summary>
        /// Tìm ước chung lớn nhất của hai số a và b.
        /// </summary>
        /// <param name="a">số a.</param>
        /// <param name="b">số b</param>
        private double uscln(double a, double b)
        {
            // Non-integer inputs get a divisor of 1, which leaves the parts unchanged when rutGon
            // divides by it.
            if (!isInteger(a) || !isInteger(b)) return 1;

            while (!(b == 0))
            {
                double temp = b;
                b = a % b;
                a = temp;
            }

            return Math.Abs(a);
        }

        /// <summary>
        /// Chuyển từ khi viết dưới dạng Tử số|Mẫu số sang một phân số.
        /// </summary>
        /// <param name="st">Tử số|Mẫu số.</param>
        /// <returns>Trả lại một phân số.</returns>
        public static Fraction ConvertToFraction(string st)
        {
            Fraction result = new Fraction();

            string st1 = st;
            string[] Phantich = st1.Split('|');
            // More than one '|' is a syntax error. With no '|', the input is a whole or decimal
            // number over 1.
            if (Phantich.Length > 2) throw new SyntaxError();

            try
            {
                // The numerator and denominator are set through the properties and not reduced
                // here, so a zero denominator passes through unchecked.
                result.TuSo = Convert.ToDouble(Phantich[0]);
                if (Phantich.Length == 2) result.MauSo = Convert.ToDouble(Phantich[1]);
                else result.MauSo = 1;
            }
            catch
            {
                throw new SyntaxError();
            }

            return result;
        }

        /// <summary>
        /// Chuyển số thành dạng chuỗi.
        /// tử số|mẫu số hoặc số thập phân.
        /// Và có dấu $ nằm đầu chuỗi.
        /// </summary>
        /// <returns>Trả lại chuỗi.</returns>
        public override string ToString()
        {
            if (CanDrawFraction)
            {
                string tu = Convert.ToInt32(mTuSo).ToString();
                string mau = Convert.ToInt32(mMauSo).ToString();

                return "$" + tu + "|" + mau;
            }
            else
            {
                // In the E11 mantissa, indexes 9-11 are the last three shown digits for a positive
                // value. A run of 999 or 000 followed by a rounding digit is rounded back to 11
                // significant digits, which hides floating-point noise. Example:
                // 0.30000000000000004 prints as 0.3.
                string EngForm = Value.ToString("E11");
                string[] kiemTra = EngForm.Split('E');
                if (kiemTra[0][9] == '9' && kiemTra[0][10] == '9' && kiemTra[0][11] == '9')
                    if (kiemTra[0][12] > '4')
                        EngForm = Value.ToString("G11");
                if (kiemTra[0][9] == '0' && kiemTra[0][10] == '0' && kiemTra[0][11] == '0')
                    if (kiemTra[0][12] <= '4')
                        EngForm = Value.ToString("G11");

                double dau = Convert.ToDouble(EngForm);

                return "$" + dau.ToString("G12");
            }
        }

        /// <summary>
        /// Chuyển số thành dạng chuỗi.
        /// Tử số|Mẫu số với cách viết đơn giảm nếu có thể.
        /// </summary>
        /// <param name="isDC">
        /// True nếu muốn viết dạng Tử số|Mẫu số.
        /// False nếu muốn viết dạng hỗn số.
        /// </param>
        /// <returns>Trả về phân số đã được viết trong chuỗi.</returns>
        public string ConvertToString(bool isDC)
        {
            // A proper fraction is always written as numerator|denominator, whatever isDC says.
            if (Math.Abs(mTuSo) < mMauSo)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            else if (isDC)
            {
                return Convert.ToInt32(mTuSo).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
            else
            {
                // Integer division truncates toward zero and the remainder uses the absolute
                // numerator, so -7/3 gives "-2|1|3".
                int ketqua = Convert.ToInt32(mTuSo) / Convert.ToInt32(mMauSo);
                int ptu = Convert.ToInt32(Math.Abs(mTuSo)) % Convert.ToInt32(mMauSo);

                return Convert.ToInt32(ketqua).ToString() + "|" + Convert.ToInt32(ptu).ToString() + "|" + Convert.ToInt32(mMauSo).ToString();
            }
        }

        /// <summary>
        /// Xóa tất cả số 0 ở cuối của dãy số thập phân cho đến khi gặp dấu chấm.
        /// </summary>
        /// <param name="st">Dãy số cần cắt số 0.</param>
        /// <returns></returns>
        private string Trim0Dot(string st)
        {
            // Only zeros are trimmed, and trimming stops at the dot. The input must contain a dot,
            // or the loop would index an empty string.
            while (!(st[st.Length - 1] == '.'))
            {
                if (st[st.Length - 1] == '0') st = st.Remove(st.Length - 1, 1);

                else
                {
                    break;
                }
            }

            return st;
        }

        /// <summary>
        /// Chuyển một phân số sang dạng Độ`Phút`Giây.
        /// </summary>
        /// <returns>Trả về string.</returns>
        public string ConvertToDegree()
        {
            bool isNegative = false;
            double dau = Value;

            // Magnitudes of 1E9 or more, and whole degrees above 999999, give an empty string,
            // meaning the value cannot be shown in degrees.
            if (Math.Abs(dau) >= 1E9) return "";

            if (Value < 0)
            {
                isNegative = true;
                dau = -dau;
            }

            int degree = Convert.ToInt32(Math.Floor(dau));

            if (degree > 999999) return "";

            dau = (dau - degree) * 60;

            #region If value in degree is too big

            string EngForm = dau.ToString("E11");
            string[] kiemTra = EngForm.Split('E');
            if (kiemTra[0][9] == '9' && kiemTra[0][10] == '9' && kiemTra[0][11] == '9')
                if (kiemTra[0][12] > '4')
                    EngForm = dau.ToString("G11");
            dau = Convert.ToDouble(EngForm);

            #endregion If value in degree is too big

            // Rounding the minutes to 13 significant digits removes float error before the floor.
            // Without it, 30 could come out as 29.9999... minutes.
            dau = Convert.ToDouble(dau.ToString("E12"));

            int minute = Convert.ToInt32(Math.Floor(dau));

            dau = Math.Round((dau - minute) * 60, 2);
            // Seconds are rounded to hundredths. If they round up to 60, they carry into the
            // minute. Example: 59.996 gives a minute more and 0 seconds.
            if (dau == 60)
            {
                minute++;
                dau -= 60;
            }
            if (minute == 60)
            {
                degree++;
                minute = 0;
            }
            int second = Convert.ToInt32(Math.Floor(dau));
            // This is the hundredths of a second, written after the dot with two digits, so 5
            // hundredths shows as ".05".
            int numFromSecond = Convert.ToInt32((dau - second) * 100);

            string thapPho = degree.ToString() + "`" + minute.ToString();
            string seconds = second.ToString();

            // If digit more than 10, need no seconds set
            if (thapPho.Length + 1 + seconds.Length > 10) return isNegative ? "-" + thapPho : thapPho;

            thapPho = thapPho + "`" + seconds + "." + numFromSecond.ToString("00");

            //Cắt bỏ số 0 dư ở cuối của chữ số thập phân
            for (; thapPho[thapPho.Length - 1] == '0'; thapPho = thapPho.Remove(thapPho.Length - 1)) ;

            // The text is cut to 11 characters before the minus sign is added, so a negative
            // result can be 12 characters long.
            if (thapPho.Length > 11)
            {
                thapPho = thapPho.Remove(11);
            }

            if (isNegative) thapPho = "-" + thapPho;

            return thapPho;
        }

        /// <summary>
        /// Chuyển số dưới dạng chuỗi theo chế độ hiển thị tương ứng.
        /// </summary>
        /// <param name="DisplayInteger">Chuyển thành số được yêu cầu</param>
        /// <returns>Trả về số</returns>
        public string ConvertToIntegerString(int DisplayInteger)
        {
            int demChuoi;
            string[] kiemTra;
            string tamThoi;
            double tamThoi2;
            string tamThoi3, tamThoi4;
            string[] kiemTra2;
            string tamThoi5, tamThoi6, tamThoi7;

            // DisplayInteger selects the display mode: 0-9 is fixed with that many decimals, 10-19
            // is scientific with (DisplayInteger-10) decimals, 21 is one normal mode, and any
            // other value is the default normal mode.
            if (DisplayInteger < 10)
            {
                demChuoi = DisplayInteger;
                if (Math.Abs(Value) < 1E10)
                {
                    return Value.ToString("F" + demChuoi);
                }
                else
                {
                    tamThoi = Value.ToString("E10");
                    kiemTra = tamThoi.Split('E');
                    kiemTra[0] = Trim0Dot(kiemTra[0]);
                    tamThoi5 = kiemTra[0] + "E";
                    if (kiemTra.Length == 2) tamThoi5 += kiemTra[1];
                    return tamThoi5;
                }

            }
            else if (DisplayInteger < 20)
            {
                demChuoi = DisplayInteger - 10;
                return Value.ToString("E" + demChuoi);
            }
            else if (DisplayInteger == 21)
            {
                // Below about 0.01, mode 21 switches to scientific notation. The bounds use ...95
                // so that values which would round up to the next decade at 10 digits already take
                // the wider form.
                if (Math.Abs(Value) < 0.0099999999995)
                {
                    tamThoi = Value.ToString("E10");
                    kiemTra = tamThoi.Split('E');
                    kiemTra[0] = Trim0Dot(kiemTra[0]);
                    tamThoi5 = kiemTra[0] + "E";
                    if (kiemTra.Length == 2) tamThoi5 += kiemTra[1];
                    return tamThoi5;
                }
                else if (Math.Abs(Value) < 9.9999999995E9)
                {
                    tamThoi = Value.ToString("G10");
                    if (!tamThoi.Contains(".")) tamThoi = tamThoi + ".";
                    return tamThoi;
                }
                else
                {
                    // The value is rounded to 10 significant digits before it is formatted in
                    // scientific notation, so the mantissa matches the rounded value.
                    tamThoi2 = Convert.ToDouble(Value.ToString("G10"));
                    tamThoi3 = tamThoi2.ToString("E10");
                    tamThoi4 = tamThoi3;
                    kiemTra2 = tamThoi4.Split('E');
                    kiemTra2[0] = Trim0Dot(kiemTra2[0]);
                    tamThoi6 = kiemTra2[0] + "E";
                    if (kiemTra2.Length == 2) tamThoi6 += kiemTra2[1];
                    return tamThoi6;
                }
            }
            else
            {
                if (Math.Abs(Value) >= 1)
                {
                    if (Math.Abs(Value) < 9.9999999995E9)
                    {
                        tamThoi = Value.ToString("G10");
                        if (!tamThoi.Contains(".")) tamThoi = tamThoi + ".";
                        return tamThoi;
                    }
                    else
                    {
                        tamThoi = Value.ToString("E10");
                        kiemTra = tamThoi.Split('E');
                        kiemTra[0] = Trim0Dot(kiemTra[0]);
                        tamThoi5 = kiemTra[0] + "E";
                        if (kiemTra.Length == 2) tamThoi5 += kiemTra[1];
                        return tamThoi5;
                    }
                }
                else if (Math.Abs(Value) < 1E-9)
                {
                    tamThoi = Value.ToString("E10");
                    kiemTra = tamThoi.Split('E');
                    kiemTra[0] = Trim0Dot(kiemTra[0]);
                    tamThoi5 = kiemTra[0] + "E";
                    if (kiemTra.Length == 2) tamThoi5 += kiemTra[1];
                    return tamThoi5;
                }
                else
                {
                    tamThoi7 = Value.ToString("F18");
                    // F18 gives a leading "0." and 18 decimals. Cutting at 12 characters, or 11
                    // when there is no minus sign, keeps 9 digits after the dot before the
                    // trailing zeros are trimmed.
                    if (Value < 0)
                    {
                        tamThoi7 = tamThoi7.Remove(12);
                        tamThoi = tamThoi7;
                        kiemTra = tamThoi.Split('E');
                        kiemTra[0] = Trim0Dot(kiemTra[0]);
                        tamThoi5 = kiemTra[0];
                        if (kiemTra.Length == 2) tamThoi5 += "E" + kiemTra[1];
                        return tamThoi5;
                    }
                    else
                    {
                        tamThoi7 = tamThoi7.Remove(11);
                        tamThoi = tamThoi7;
                        kiemTra = tamThoi.Split('E');
                        kiemTra[0] = Trim0Dot(kiemTra[0]);
                        tamThoi5 = kiemTra[0];
                        if (kiemTra.Length == 2) tamThoi5 += "E" + kiemTra[1];
                        return tamThoi5;
                    }
                }
            }
        }

        /// <summary>
        /// Chuyển số thành dạng số kỹ thuật
        /// </summary>
        /// <param name="DisplayInteger">Chế độ hiển thị</param>
        /// <returns>Chuỗi dạng viết eng</returns>
        public string ConvertToEng(int DisplayInteger)
        {
            string dau = ConvertToIntegerString(DisplayInteger);
            double x = Convert.ToDouble(dau);

            // Zero would never leave the scaling loop, so it is returned unchanged.
            if (x == 0) return dau;

            double temp = Math.Abs(x);

            int Dem10Nhan = 0;
            double Power;

            #region Check with engine

            if (temp < 1)
            {
                Dem10Nhan = 0;
                Power = Math.Pow(10, Dem10Nhan);

                // The exponent steps down by 3 until the mantissa is at least 1. Example: 0.0045
                // gives exponent -3 and mantissa 4.5.
                while (temp / Power < 1)
                {
                    Dem10Nhan -= 3;
                    Power = Math.Pow(10, Dem10Nhan);
                }
            }
            else
            {
                Dem10Nhan = 0;
                Power = Math.Pow(10, Dem10Nhan);

                // The exponent steps up by 3 until the mantissa is below 1000. Example: 12345
                // gives exponent 3 and mantissa 12.345.
                while ((temp / Power) >= 1000)
                {
                    Dem10Nhan += 3;
                    Power = Math.Pow(10, Dem10Nhan);
                }
            }

            #endregion Check with engine

            if (Dem10Nhan == 0) return dau;

            x /= Math.Pow(10, Dem10Nhan);

            string toE = "";
            // The exponent is padded to three digits with an explicit sign, as in E+003 or E-006.
            if (Math.Abs(Dem10Nhan) < 10)
                toE = "00" + Math.Abs(Dem10Nhan).ToString();
            else if (Math.Abs(Dem10Nhan) < 100)
                toE = "0" + Math.Abs(Dem10Nhan).ToString();
            else
                toE = Math.Abs(Dem10Nhan).ToString();

            if (Dem10Nhan < 0) toE = "-" + toE;
            else toE = "+" + toE;

            return x.ToString() + "E" + toE;
        }

        /// <summary>
        /// Kiểm tra xem phân số này có thể viết dưới dạng phân số đơn giảm hay không.
        /// </summary>
        /// <param name="result">Phân số kết quả</param>
        /// <returns></returns>
        public bool TryToParseFraction(ref Fraction result)
        {
            double Tu = mTuSo;
            double Mau = mMauSo;
            double tamThoi;

            // This is a Euclid loop on doubles. A remainder smaller than 1e-9 of the previous
            // divisor is treated as zero, so decimals such as 0.5/1 still end, giving 1/2.
            while (!(Tu == 0))
            {
                tamThoi = Tu;
                Tu = Mau % Tu;

                if (Math.Abs(Tu / tamThoi) < 1e-9) Tu = 0;

                Mau = tamThoi;
            }

            double dauTu = mTuSo / Mau;
            // Both parts are rounded to 10 significant digits so that near-integers become whole.
            // The constructor can throw MathError if the denominator rounds to zero.
            dauTu = Convert.ToDouble(dauTu.ToString("E9"));
            double dauMau = mMauSo / Mau;
            dauMau = Convert.ToDouble(dauMau.ToString("E9"));

            result = new Fraction(dauTu, dauMau);

            return result.CanDrawFraction;
        }

        /// <summary>
        /// Rút gọn tử số và mẫu số.
        /// </summary>
        public void rutGon()
        {
            // A non-integer numerator or denominator cannot be reduced, so the value is folded
            // into the numerator over 1.
            if (!isInteger(mTuSo) || !isInteger(mMauSo))
            {
                mTuSo /= mMauSo;
                mMauSo = 1;
            }
            else
            {
                double ucln = uscln(mTuSo, mMauSo);

                mTuSo = mTuSo / (double)ucln;
                mMauSo = mMauSo / (double)ucln;

                // The gcd can come back with the sign of either input, so the sign is moved onto
                // the numerator to keep the denominator positive.
                if (mMauSo < 0)
                {
                    mTuSo = -mTuSo;
                    mMauSo = -mMauSo;
                }

                // Once either part exceeds 100000000 the value is kept as a plain decimal
                // (numerator = quotient, denominator 1), so CanDrawFraction turns false and later
                // arithmetic works on doubles.
                if (Math.Abs(mTuSo) > 100000000L || mMauSo > 100000000L)
                {
                    mTuSo /= mMauSo;
                    mMauSo = 1;
                }
                else
                {
                    int tu, mau, phan;

                    tu = Convert.ToInt32(Math.Abs(mTuSo));
                    mau = Convert.ToInt32(Math.Abs(mMauSo));
                    phan = tu % mau;
                    tu = tu / mau;

                    string tuString = tu.ToString();
                    string mauString = mau.ToString();
                    string phanString = phan.ToString();

                    // The fraction is only kept when whole part, remainder and denominator
                    // together fit in 8 digits. Example: 100/7 gives whole 14, remainder 2,
                    // denominator 7, four digits in all, so it stays a fraction; otherwise it
                    // collapses to a decimal.
                    if (tuString.Length + mauString.Length + phanString.Length > 8)
                    {
                        mTuSo /= mMauSo;
                        mMauSo = 1;
                    }
                }
            }
        }
    }
}
