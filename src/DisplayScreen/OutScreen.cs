/*
 * Renders a double onto a grid of LCDPictureBox cells by turning it into integer image codes:
 * eleven digit cells, ten marker cells beside them, three exponent cells and a visibility flag on
 * x10. Draw formats the value through Base.DoubleToString, SplitStringNumber cuts that text into
 * mantissa and exponent, DrawIntegral maps the mantissa to codes and places the decimal mark, and
 * DrawExp fills the exponent. When fraction display is on, drawPS takes over and falls back to the
 * plain path if Base.checkDisplayPS rejects the value. All state is static and shared, so Init
 * must run before any drawing.
 */
using System.Collections.Generic;
using MIVIREX.LCD;
using MIVIREX.Memory;
using MIVIREX.BaseCode;
namespace MIVIREX.DisplayScreen
{
    public static class OutScreen
    {
        public static LCDPictureBox r10, r9, r8, r7, r6, r5, r4, r3, r2, r1, r0,
            r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m, x10, exp1, exp0, exp2,
            angleP, riP, iP, dispP;
        /// <summary>
        /// Index 0 of each array receives the last character of the text being shown, so arrayR is
        /// filled from the end of the string toward r10.
        /// </summary>
        public static LCDPictureBox[] arrayR, arrayRm, arrayExp;
        /// <summary>
        /// Value passed to the most recent Draw call, or StaMemory.Ans for the parameterless one.
        /// </summary>
        public static double screenValue;
        /// <summary>
        /// True when the last draw went through the fraction path; Draw() clears it and drawPS()
        /// sets it.
        /// </summary>
        public static bool screenDisplayPS;

        /// <summary>
        /// Wraps each same-named control of the form, builds the index arrays and draws 0 so the
        /// screen starts filled; every other method here dereferences these fields, so this has to
        /// be called first.
        /// </summary>
        public static void Init(Form1 f)
        {
            r9m = new LCDPictureBox(f.r9m);
            r8m = new LCDPictureBox(f.r8m);
            r7m = new LCDPictureBox(f.r7m);
            r6m = new LCDPictureBox(f.r6m);
            r5m = new LCDPictureBox(f.r5m);
            r4m = new LCDPictureBox(f.r4m);
            r3m = new LCDPictureBox(f.r3m);
            r2m = new LCDPictureBox(f.r2m);
            r1m = new LCDPictureBox(f.r1m);
            r0m = new LCDPictureBox(f.r0m);
            r10 = new LCDPictureBox(f.r10);
            r9 = new LCDPictureBox(f.r9);
            r8 = new LCDPictureBox(f.r8);
            r7 = new LCDPictureBox(f.r7);
            r6 = new LCDPictureBox(f.r6);
            r5 = new LCDPictureBox(f.r5);
            r4 = new LCDPictureBox(f.r4);
            r3 = new LCDPictureBox(f.r3);
            r2 = new LCDPictureBox(f.r2);
            r1 = new LCDPictureBox(f.r1);
            r0 = new LCDPictureBox(f.r0);
            exp0 = new LCDPictureBox(f.exp0);
            exp1 = new LCDPictureBox(f.exp1);
            exp2 = new LCDPictureBox(f.exp2);
            x10 = new LCDPictureBox(f.x10);
            angleP = new LCDPictureBox(f.angleP);
            riP = new LCDPictureBox(f.riP);
            iP = new LCDPictureBox(f.iP);
            dispP = new LCDPictureBox(f.dispP);
            arrayR = new LCDPictureBox[]
            {
                r0,r1, r2, r3, r4, r5, r6, r7, r8, r9, r10
            };
            arrayRm = new LCDPictureBox[]
            {
              r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m
            };
            arrayExp = new LCDPictureBox[]
            {
                exp0,exp1,exp2
            };
            Draw(0d);
        }
        /// <summary>
        /// Hands each cell the same-named control of the given LCD form through addSecondPic; the
        /// wrappers must already exist, so this works only after Init.
        /// </summary>
        public static void OnShowLargeScreen(LCD.LCD lcd)
        {
            r9m.addSecondPic(lcd.r9m);
            r8m.addSecondPic(lcd.r8m);
            r7m.addSecondPic(lcd.r7m);
            r6m.addSecondPic(lcd.r6m);
            r5m.addSecondPic(lcd.r5m);
            r4m.addSecondPic(lcd.r4m);
            r3m.addSecondPic(lcd.r3m);
            r2m.addSecondPic(lcd.r2m);
            r1m.addSecondPic(lcd.r1m);
            r0m.addSecondPic(lcd.r0m);
            r10.addSecondPic(lcd.r10);
            r9.addSecondPic(lcd.r9);
            r8.addSecondPic(lcd.r8);
            r7.addSecondPic(lcd.r7);
            r6.addSecondPic(lcd.r6);
            r5.addSecondPic(lcd.r5);
            r4.addSecondPic(lcd.r4);
            r3.addSecondPic(lcd.r3);
            r2.addSecondPic(lcd.r2);
            r1.addSecondPic(lcd.r1);
            r0.addSecondPic(lcd.r0);
            exp0.addSecondPic(lcd.exp0);
            exp1.addSecondPic(lcd.exp1);
            exp2.addSecondPic(lcd.exp2);
            x10.addSecondPic(lcd.x10);
            angleP.addSecondPic(lcd.angleP);
            riP.addSecondPic(lcd.riP);
            iP.addSecondPic(lcd.iP);
            dispP.addSecondPic(lcd.dispP);

        }
        /// <summary>
        /// Copies the characters before 'E' into st1, keeping at most ten besides any minus sign
        /// and decimal point: a2 starts at 10 and grows by one for each '-' and for a '.' at or
        /// before the limit. Text after 'E' goes to st2, which stays empty when there is no 'E'.
        /// Example: "-1.2345678901234E+012" gives st1 "-1.234567890" and st2 "+012".
        /// </summary>
        public static void SplitStringNumber(string st, ref string st1, ref string st2)
        {
            //tách string để hiển thị
            char[] a1 = new char[20];
            char[] b1 = new char[10];
            int a2 = 10;
            int lenStr = st.Length;
            int a;
            int aBegin = 0;
            for (a = 0; a < lenStr; a++)
            {
                if (st[a] == 'E') break;
                if (a < a2) a1[a] = st[a];
                // aBegin becomes non-zero only once a character falls past the limit, which tells
                // the code below to cut st1 at a2 rather than at the 'E'.
                if (a >= a2)
                    aBegin = a;
                if (st[a] == '.' && a < a2) a2++;
                else if (st[a] == '.' && a == a2)
                {
                    a1[a] = st[a];
                    a2++;
                }
                if (st[a] == '-')
                    a2++;
            }
            // a3 is the index just after the 'E' (or one past the end), where the exponent text
            // begins.
            int a3 = ++a;
            if (aBegin != 0)
            {
                a1[a2] = '\0';
                st1 = new string(a1, 0, a2);
            }
            else
            {
                a1[a] = '\0';
                st1 = new string(a1, 0, a3 - 1);
            }
            for (; a < lenStr; a++) b1[a - a3] = st[a];
            b1[a - a3] = '\0';
            st2 = new string(b1, 0, a - a3);
        }
        /// <summary>
        /// Returns how many characters follow the first occurrence of key, or -1 when key is
        /// absent; for "12.50" and '.' it returns 2.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int bd = 0;
            int kt = st.Length;
            while (bd < kt)
            {
                if (st[bd] == key)
                {
                    break;
                }
                bd++;
            }
            if (bd < kt)
                return kt - bd - 1;
            return -1;
        }
        /// <summary>
        /// Removes the decimal point and returns the number of digits that followed it, or 0 when
        /// there is none; "12.50" becomes "1250" and returns 2. The shift starts at the point's own
        /// index, len - 1 - k.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int k = stringChar(st, '.');
            if (k >= 0)
            {
                int len = st.Length;
                char[] x = st.ToCharArray();
                for (int i = len - 1 - k; i < len - 1; i++)
                {
                    x[i] = x[i + 1];
                }
                x[len - 1] = '\0';
                st = new string(x, 0, len - 1);
            }
            else
                k = 0;
            return k;
        }
        /// <summary>
        /// Strips trailing '0' characters, stopping at a '.' (which is kept) or at any other
        /// character: "12.500" becomes "12.".
        /// </summary>
        public static void Trim0Dot(ref string st)//bỏ các phần tử 0. đằng sau số
        {
            while (st[st.Length - 1] != '.')
            {
                if (st[st.Length - 1] == '0')
                    st = st.Remove(st.Length - 1, 1);
                else
                    return;
            }
        }
        /// <summary>
        /// Digit characters map to codes 1 through 10, so '0' gives 1 and '7' gives 8; vt is the
        /// cell index, and index 10 selects a different minus code.
        /// </summary>
        public static int changeNumberToID(char st, int vt)
        {
            //chuyen doi char so thanh Int id trong mang tba
            if (st != '-')
                //=48 la so 0
                return 1 + st - 48;
            else if (vt != 10)
                return 138;//dau tru trong ban hop le
            else
                return 135;//dau tru nam ngoai
        }
        /// <summary>
        /// Writes st in reverse so output[0] holds its last character, after whereDot has removed
        /// the point; unused cells up to 9 get 136 and cell 10 gets 137 unless the text fills all
        /// eleven. Returns the digit count after the point, used as the marker index. For "1.25":
        /// output[0..2] = 6, 3, 2 and it returns 2.
        /// </summary>
        public static int transToScreenOutput(string st, ref int[] output)
        {//chuyen string thanh ma hien thi
            //output mang gom 11 phan tu int
            int k = whereDot(ref st);
            int len = st.Length - 1;
            for (int i = len; i >= 0; i--)
            {
                output[len - i] = changeNumberToID(st[i], len - i);
            }
            if (len + 1 < 10)
            {
                for (int i = len + 1; i < 10; i++)
                    output[i] = 136;
            }
            if (len + 1 < 11)
                output[10] = 137;
            return k;
        }
        /// <summary>
        /// Expects an empty string or a sign followed by three digits, such as "+012"; only the
        /// sign and the last two digits are used. Digits map to 11 plus the digit, so "+012" yields
        /// output {13, 12, 139}.
        /// </summary>
        public static void transToScreenOutputE(string st, ref int[] output)
        {
            int len = st.Length;
            if (len == 0)
            {
                output[0] = 132;//mẫu nằm sẵn
                output[1] = 132;
                output[2] = 139;
            }
            else
            {
                if (st[0] != '-')
                    output[2] = 139;//số dương
                else
                    output[2] = 140;//số âm xuất hiện dấu (-)
                for (int i = 2; i < 4; i++)
                    output[3 - i] = 11 + st[i] - 48;
            }
        }
        /// <summary>
        /// Lays out two integer strings in one row: ms reversed from index 0, code 142 right after
        /// it, then ts reversed above that, with the same padding as the single-string form. Each
        /// minus code is chosen from the position within its own string, not the cell index. For ts
        /// "3" and ms "4": output[0..2] = 5, 142, 4.
        /// </summary>
        public static void transToScreenOutput(string ts, string ms, ref int[] output)
        {

            int len = ms.Length;
            int i;
            for (i = len - 1; i >= 0; i--)
            {
                output[len - 1 - i] = changeNumberToID(ms[i], len - 1 - i);
            }
            output[len - 1 + 1] = 142;
            int begin = len - 1 + 2;
            len = ts.Length;
            for (i = len - 1; i >= 0; i--)
            {
                output[len - 1 - i + begin] = changeNumberToID(ts[i], len - 1 - i);
            }
            if (len + begin < 10)
            {
                for (i = len + begin; i < 10; i++)
                    output[i] = 136;
            }
            if (len + begin < 11)
                output[10] = 137;
        }
        /// <summary>
        /// "+000" counts as no exponent, which fills the exponent cells with the template codes and
        /// hides x10.
        /// </summary>
        public static void DrawExp(string st2)
        {
            if (st2 == "+000") st2 = "";
            int[] screen = new int[11];
            transToScreenOutputE(st2, ref screen);
            x10.Visible = st2 != "";
            for (int i = 0; i < 3; ++i)
            {
                arrayExp[i].Image = screen[i];
            }
        }
        /// <summary>
        /// Fraction path for StaMemory.Ans. On rejection the flag is cleared before Draw() is
        /// called, otherwise Draw() would route straight back here. On success the exponent is
        /// blanked and every marker cell shows 131, so no decimal mark appears.
        /// </summary>
        public static void drawPS()
        {
            double ts1 = 0;
            double ts2 = 0;
            screenDisplayPS = true;
            Base.phanSoHoa(StaMemory.Ans, ref ts1, ref ts2);
            string st1 = "";
            string st2 = "";
            if (Base.checkDisplayPS(ts1, ts2, ref st1, ref st2) == false)
            {
                StaMemory.DisplayPS = false;
                Draw();
                return;
            }
            int[] screen = new int[11];
            transToScreenOutput(st1, st2, ref screen);
            for (int i = 0; i < 11; ++i)
            {
                arrayR[i].Image = screen[i];
            }
            DrawExp("");
            for (int i = 0; i < 10; ++i)
            {
                arrayRm[i].Image = 131;
            }
        }
        /// <summary>
        /// Same as drawPS() for a given value, but falls back through Draw(value, false), which
        /// forces the plain path, and leaves screenDisplayPS for its caller to set.
        /// </summary>
        public static void drawPS(double value)
        {
            double ts1 = 0;
            double ts2 = 0;
            Base.phanSoHoa(value, ref ts1, ref ts2);
            string st1 = "";
            string st2 = "";
            if (Base.checkDisplayPS(ts1, ts2, ref st1, ref st2) == false)
            {
                StaMemory.DisplayPS = false;
                Draw(value, false);
                return;
            }
            int[] screen = new int[11];
            transToScreenOutput(st1, st2, ref screen);
            for (int i = 0; i < 11; ++i)
            {
                arrayR[i].Image = screen[i];
            }
            DrawExp("");
            for (int i = 0; i < 10; ++i)
            {
                arrayRm[i].Image = 131;
            }
        }
        /// <summary>
        /// Trims trailing zeros, then shows the mantissa and puts code 141 on the marker cell whose
        /// index equals the digit count after the point, which is the cell beside the digit just
        /// before the point. "12.500" trims to "12.", so both digits are shown and the mark sits at
        /// index 0.
        /// </summary>
        public static void DrawIntegral(string st1)
        {
            int[] screen = new int[11];
            Trim0Dot(ref st1);
            int k = transToScreenOutput(st1, ref screen);
            for (int i = 0; i < 11; ++i)
            {
                arrayR[i].Image = screen[i];
            }
            for (int i = 0; i < 10; ++i)
            {
                if (i == k) arrayRm[i].Image = 141;
                else arrayRm[i].Image = 131;
            }
        }
        /// <summary>
        /// Shows StaMemory.Ans, choosing the path by StaMemory.DisplayPS; screenDisplayPS is reset
        /// here because only drawPS() sets it back to true.
        /// </summary>
        public static void Draw()
        {
            screenDisplayPS = false;
            screenValue = StaMemory.Ans;
            if (StaMemory.DisplayPS)
                drawPS();
            else
            {
                string number = Base.DoubleToString(StaMemory.Ans);
                string st1 = "";
                string st2 = "";
                SplitStringNumber(number, ref st1, ref st2);
                DrawIntegral(st1);
                DrawExp(st2);
            }
        }
        /// <summary>
        /// Shows value using the global StaMemory.DisplayPS setting and records both in screenValue
        /// and screenDisplayPS.
        /// </summary>
        public static void Draw(double value)
        {
            screenValue = value;
            screenDisplayPS = StaMemory.DisplayPS;
            if (StaMemory.DisplayPS)
                drawPS(value);
            else
            {
                string number = Base.DoubleToString(value);
                string st1 = "";
                string st2 = "";
                SplitStringNumber(number, ref st1, ref st2);
                DrawIntegral(st1);
                DrawExp(st2);
            }
        }
        /// <summary>
        /// Like Draw(value), but the caller picks the path, so StaMemory.DisplayPS is not read.
        /// </summary>
        public static void Draw(double value, bool DisplayPS)
        {
            screenValue = value;
            screenDisplayPS = DisplayPS;
            if (DisplayPS)
                drawPS(value);
            else
            {
                string number = Base.DoubleToString(value);
                string st1 = "";
                string st2 = "";
                SplitStringNumber(number, ref st1, ref st2);
                DrawIntegral(st1);
                DrawExp(st2);
            }
        }
        /// <summary>
        /// Copies eleven precomputed cell codes straight to the digit cells, clearing all decimal
        /// marks and the exponent.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {
            for (int i = 0; i < 11; ++i)
            {
                arrayR[i].Image = screen[i];
            }
            for (int i = 0; i < 10; ++i)
            {
                arrayRm[i].Image = 131;
            }
            DrawExp("");
        }
    }
}
