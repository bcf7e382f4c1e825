/*
 * Shows the matrix-mode answer on the LCD. The value is held as a Fraction and drawn as a degree
 * string, a fraction string or a decimal string with an optional exponent, and each string is
 * turned into image IDs for eleven digit cells, ten dot-mark cells and three exponent cells. The
 * constructor gathers those cells from OutScreen's static boxes into arrays. Draw picks the first
 * form and records it in inNumberStatus, and the toggle methods read that state to switch between
 * forms of the same stored value. Every string is mapped in reverse, so its last character lands
 * in cell 0.
 */
using System;
using System.Collections.Generic;
using MIVIREX.CoreMAT.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;

namespace MIVIREX.CoreMAT
{
    public class OutScreenMat
    {
        /// <summary>
        /// Digit cells; the constructor puts r0 first in arrayR, so r0 shows the last character of
        /// each drawn string and r10 the eleventh from the end.
        /// </summary>
        public LCD.LCDPictureBox r10;
        public LCD.LCDPictureBox r9;
        public LCD.LCDPictureBox r8;
        public LCD.LCDPictureBox r7;
        public LCD.LCDPictureBox r6;
        public LCD.LCDPictureBox r5;
        public LCD.LCDPictureBox r4;
        public LCD.LCDPictureBox r3;
        public LCD.LCDPictureBox r2;
        public LCD.LCDPictureBox r1;
        public LCD.LCDPictureBox r0;

        /// <summary>
        /// Mark cells under the digits; only the one whose index equals the count of digits after
        /// the dot gets image 141, and the rest get 131.
        /// </summary>
        public LCD.LCDPictureBox r0m;
        public LCD.LCDPictureBox r1m;
        public LCD.LCDPictureBox r2m;
        public LCD.LCDPictureBox r3m;
        public LCD.LCDPictureBox r4m;
        public LCD.LCDPictureBox r5m;
        public LCD.LCDPictureBox r6m;
        public LCD.LCDPictureBox r7m;
        public LCD.LCDPictureBox r8m;
        public LCD.LCDPictureBox r9m;

        /// <summary>
        /// x10 switches between images 183 and 184 by whether an exponent field is shown; exp0 to
        /// exp2 hold the exponent's last digit, its second-to-last digit and its sign.
        /// </summary>
        public LCD.LCDPictureBox x10;
        public LCD.LCDPictureBox exp1;
        public LCD.LCDPictureBox exp0;
        public LCD.LCDPictureBox exp2;

        public LCD.LCDPictureBox angleP;
        public LCD.LCDPictureBox riP;
        public LCD.LCDPictureBox iP;
        /// <summary>
        /// arrayRm has ten entries against arrayR's eleven, so cell r10 never gets a mark.
        /// </summary>
        public LCD.LCDPictureBox[] arrayR;
        public LCD.LCDPictureBox[] arrayRm;
        public LCD.LCDPictureBox[] arrayExp;
        /// <summary>
        /// Last value drawn; refresh and every toggle work from it, so Draw must have set it before
        /// they are called.
        /// </summary>
        private Fraction ans;
        /// <summary>
        /// Form now on screen; the toggles read it to pick the other form, and they update it only
        /// when they actually draw.
        /// </summary>
        private NumberStatus inNumberStatus;

        public OutScreenMat()
        {
            r9m = OutScreen.r9m;
            r8m = OutScreen.r8m;
            r7m = OutScreen.r7m;
            r6m = OutScreen.r6m;
            r5m = OutScreen.r5m;
            r4m = OutScreen.r4m;
            r3m = OutScreen.r3m;
            r2m = OutScreen.r2m;
            r1m = OutScreen.r1m;
            r0m = OutScreen.r0m;

            r10 = OutScreen.r10;
            r9 = OutScreen.r9;
            r8 = OutScreen.r8;
            r7 = OutScreen.r7;
            r6 = OutScreen.r6;
            r5 = OutScreen.r5;
            r4 = OutScreen.r4;
            r3 = OutScreen.r3;
            r2 = OutScreen.r2;
            r1 = OutScreen.r1;
            r0 = OutScreen.r0;

            exp0 = OutScreen.exp0;
            exp1 = OutScreen.exp1;
            exp2 = OutScreen.exp2;
            x10 = OutScreen.x10;

            angleP = OutScreen.angleP;
            riP = OutScreen.riP;
            iP = OutScreen.iP;
            arrayR = new LCD.LCDPictureBox[] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
            arrayRm = new LCD.LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCD.LCDPictureBox[] { exp0, exp1, exp2 };
        }

        public void refresh()
        {
            // Redraws from the stored value, so the form is chosen again from its flags rather
            // than kept from the last toggle.
            Draw(ans);
        }

        public void Draw()
        {
            // Reads the Ans memory of matrix mode; the checks below try degree first, then
            // fraction, then decimal.
            ans = Matrix.TryParseToFraction(StaMemoryMat.Ans);
            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else if (ans.CanDrawFraction)
            {
                DrawFraction(ans);
                // The fraction state is the PhanSo setting shifted by one into NumberStatus.
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        /// <summary>
        /// Same choice as Draw() but for a value supplied by the caller, such as refresh passing
        /// back the stored one.
        /// </summary>
        public void Draw(Fraction x)
        {
            ans = x;
            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else if (ans.CanDrawFraction)
            {
                DrawFraction(ans);
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }

        }


        public void DrawABCDC()
        {
            Fraction fraction = new Fraction();
            // From ABC it draws with isDC true and moves to DC; from any other state it draws with
            // isDC false and moves to ABC.
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (ans.CanDrawFraction)
                    DrawFraction(ans, true);
                else
                {
                    // A value that cannot be drawn as a fraction is converted first; if that fails
                    // the method returns before the state changes, so the screen stays as it was.
                    if (!ans.TryToParseFraction(ref fraction))
                        return;
                    DrawFraction(fraction, true);
                }
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (ans.CanDrawFraction)
                    DrawFraction(ans, false);
                else
                {
                    if (!ans.TryToParseFraction(ref fraction))
                        return;
                    DrawFraction(fraction, false);
                }
                inNumberStatus = NumberStatus.ABC;
            }
        }

        public void DrawThapPhanPhanSo()
        {
            // From decimal it draws the fraction form using the PhanSo setting; from any other
            // state it draws the decimal form.
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction fraction = new Fraction();
                if (ans.CanDrawFraction)
                    DrawFraction(ans);
                else
                {
                    if (!ans.TryToParseFraction(ref fraction))
                        return;
                    DrawFraction(fraction);
                }
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        public void DrawDegreeThapPhan()
        {
            // From degree it goes to decimal; otherwise degree is drawn only when the value allows
            // it, and if not the state is left unchanged.
            if (inNumberStatus == NumberStatus.Degree)
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            else
            {
                if (ans.CanDrawDegree)
                    DrawDegree();
                else
                    return;
                inNumberStatus = NumberStatus.Degree;
            }
        }


        public void DrawFraction(Fraction x)
        {
            // A nonzero PhanSo selects the isDC layout, so this matches DrawFraction(x,
            // Configure.PhanSo != 0).
            String st = x.ConvertToString(Configure.PhanSo != 0);
            int[] mm = new int[11];

            // Ve phan out dung nhu st nhan duoc
            transToScreenOutput(st, ref mm);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = (int)mm[i];
            }
            // Clears the exponent field, or shows +000 when DisplayInteger is in 10 to 19, and
            // then puts 131 in every mark cell because a fraction string carries no dot.
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }
        public void DrawFraction(Fraction x, bool isDC)
        {
            // Same drawing as DrawFraction(x), with the layout chosen by the caller.
            String st = x.ConvertToString(isDC);
            int[] mm = new int[11];

            // Ve phan out dung nhu st nhan duoc
            transToScreenOutput(st, ref mm);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = (int)mm[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }


        /// <summary>
        /// Maps an exponent that is a multiple of three from -15 to 12 to images 166 to 174, so -6
        /// gives 169; any other value, including 0, falls to 174, which is why DrawEng checks the
        /// range first.
        /// </summary>
        public int convertToEng(int k)
        {
            switch (k)
            {
                case -15: return 166;
                case -12: return 167;
                case -9: return 168;
                case -6: return 169;
                case -3: return 170;
                case 3: return 171;
                case 6: return 172;
                case 9: return 173;
                case 12: return 174;
                default: return 174;
            }
        }
        public void DrawEng(Fraction x)
        {
            String st = x.ConvertToEng(Configure.DisplayInteger);

            // Tach so me
            String[] y;
            // The string from ConvertToEng is split on 'E' into mantissa and exponent.
            y = st.Split('E');


            String st1 = y[0];
            st1 = normalizeStringNumber(st1);
            // With no 'E' the exponent defaults to "+000", which parses to 0 below and which
            // DrawPostE blanks outside the DisplayInteger range 10 to 19.
            String st2 = "+000";
            if (y.Length == 2)
                st2 = y[1];
            DrawPreE(st1);
            DrawPostE(st2);

            // For example "-06" gives k = -6, so e11 shows image 169 and Eng is enabled; an
            // exponent of 15 disables Eng instead, and k = 0 leaves e10, e11 and the Eng setting
            // untouched.
            int k = Convert.ToInt32(st2);
            if (k != 0)
            {
                if (k < -15 || k > 12)
                {
                    Configure.disableEng();
                }
                else
                {
                    Screen.e11.Image = convertToEng(k);
                    Screen.e10.Image = 127;
                    Configure.enableEng();
                }
            }
        }

        public void DrawNotFraction(Fraction x)
        {
            // In Eng mode DrawEng does the work; otherwise the integer-string form is split the
            // same way, but a missing exponent stays empty instead of "+000".
            if (Configure.Eng)
            {

                DrawEng(x);
            }
            else
            {

                String st = x.ConvertToIntegerString(Configure.DisplayInteger);
                // Tach so me
                String[] y;
                y = st.Split('E');


                String st1 = y[0];
                st1 = normalizeStringNumber(st1);
                String st2 = "";
                if (y.Length == 2)
                    st2 = y[1];
                DrawPreE(st1);
                DrawPostE(st2);
            }
        }
        private int changeNumberToID(char st, int vt)
        {
            // Digits map to 1 plus their value, so '0' is 1 and '9' is 10; a minus sign gets 135
            // in cell 10 and 138 in any other cell.
            if (st != '-')
            {
                return 1 + (st - '0');
            }
            else
            {
                if (vt != 10)
                    return 138;
                else
                    return 135;
            }
        }
        /// <summary>
        /// Counts the characters after the first key, or returns -1 when key is absent; for
        /// "12.345" and '.' the dot is at index 2 of 6, giving 6 - 2 - 1 = 3.
        /// </summary>
        public static int stringChar(String st, char key)
        {
            int n = 0;
            int count = st.Length;
            while (n < count)
            {
                if (st[n] == key)
                {
                    break;
                }
                n++;
            }
            if (n < count)
                return count - n - 1;
            else
                return -1;
        }
        /// <summary>
        /// Removes the first dot by shifting the tail left one place and returns how many
        /// characters followed it: "12.345" becomes "12345" with 3, "12." becomes "12" with 0, and
        /// a string without a dot is left as is with 0.
        /// </summary>
        public static int whereDot(ref String st)
        {
            int n = stringChar(st, '.');
            if (n >= 0)
            {
                int count = st.Length;
                char[] cString = st.ToCharArray();
                for (int i = count - 1 - n; i < count - 1; i++)
                {
                    cString[i] = cString[i + 1];
                }
                cString[count - 1] = '\0';
                st = new String(cString, 0, (count - 1));
            }
            else
            {
                n = 0;
            }
            return n;
        }
        /// <summary>
        /// Cat bot phan thap phan neu so chu so nhieu hon do rong con lai
        /// Them dau . vao so
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            // Scans until ten digits are counted, skipping dots and minus signs, then cuts the
            // rest without rounding, so "-3.14159265358" becomes "-3.141592653"; a dot is then
            // appended to integers so whereDot finds one, and in Norm "2.500" becomes "2.5".
            String st1 = "";
            int dem = 0, dem1 = 0;
            while (dem < st.Length && dem1 < 10)
            {
                if (st[dem] != '.' && st[dem] != '-')
                    dem1++;
                dem++;
            }
            if (dem < st.Length)
                st1 = st.Remove(dem);
            else
                st1 = st;
            if (!st1.Contains("."))
                st1 += ".";
            // Trailing zeros are trimmed only in Norm (DisplayInteger 20 and up). The loop stops
            // at the dot that was added, so it never runs past the start.
            if (Config.Configure.DisplayInteger >= 20)
                for (; st1[st1.Length - 1] == '0'; st1 = st1.Remove(st1.Length - 1)) ;
            return st1;
        }
        private void transToScreenOutput(String fraction, ref int[] output)
        {
            int count = fraction.Length;
            // Walks the string from its end so output[0] holds the last character, with '|' as
            // image 142; for "3|4" the cells are 5, 142, 4, then 136 up to cell 9 and 137 in cell
            // 10.
            for (int j = count - 1; j >= 0; j--)
            {
                if (fraction[j] != '|')
                {
                    output[count - 1 - j] = changeNumberToID(fraction[j], (count - 1 - j));
                }
                else
                {
                    output[count - 1 - j] = 142;
                }
            }
            if (count < 10)
            {
                for (int k = count; k < 10; k++)
                    output[k] = 136;
            }
            if (count < 11)
            {
                output[10] = 137;
            }
        }
        private void transToScreenOutputE(String st, ref int[] output)
        {
            // Takes an empty string or a sign followed by three digits, and shows only the last
            // two digits; "+012" puts 11 + 0 in output[1], 11 + 2 in output[0] and 139 in
            // output[2], so exponent digits use 11 plus the digit, not the 1 plus used for the
            // main cells.
            int count = st.Length;
            if (count == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
            }
            else
            {
                if (st[0] != '-')
                    output[2] = 139;// '+'
                else
                    output[2] = 140;// '-'

                for (int i = 2; i < 4; i++)
                    output[3 - i] = 11 + st[i] - '0';
            }
        }
        private int transToScreenOutputNotFaction(String st, ref int[] output)
        {
            // The dot is dropped first, so the returned count of digits after it is the index of
            // the cell holding the last integer digit, which is where DrawPreE puts the dot mark.
            int n = whereDot(ref st);
            int count = st.Length;
            for (int j = count - 1; j >= 0; j--)
            {
                output[count - 1 - j] = changeNumberToID(st[j], (count - 1 - j));
            }
            if (count < 10)
            {
                for (int k = count; k < 10; k++)
                    output[k] = 136;
            }
            if (count < 11)
            {
                output[10] = 137;
            }
            return n;
        }
        private int transToScreenOutputDegree(String st, ref int[] output)
        {
            // The count is taken before the dots are removed and includes any '`' marks after the
            // first dot; with no dot, IndexOf gives -1 and the count equals the string length.
            int n = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int count = st.Length;
            for (int j = count - 1; j >= 0; j--)
            {
                if (st[j] != '`')
                {
                    output[count - 1 - j] = changeNumberToID(st[j], (count - 1 - j));
                }
                else
                {
                    output[count - 1 - j] = 161;
                }
            }
            if (count < 10)
            {
                for (int k = count; k < 10; k++)
                    output[k] = 136;
            }
            if (count < 11)
            {
                output[10] = 137;
            }
            return n;
        }

        public void DrawPostE(String st2)
        {
            // Outside DisplayInteger 10 to 19, a zero exponent "+000" is hidden the same way as a
            // missing one.
            if (st2 == "+000")
                st2 = "";

            // When DisplayInteger is in 10 to 19, an exponent field is always shown ("+000" when
            // there is none), so the x10 mark is always shown.
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger>=10)
            {
                st2 = "+000";
            }
            int[] icon1 = new int[11];
            transToScreenOutputE(st2, ref icon1);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;//without *10
            // The x10 box is hidden while Eng is on, whatever image was chosen above.
            x10.Visible = !Configure.Eng;

            // Only the first three icons are used: the two exponent digits and the sign.
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = icon1[i];
            }

        }

        public void DrawPreE(String st1)
        {
            // Tao mang mm cho 10 ki tu
            int[] mm = new int[11];

            // Lay vi tri cham dong thoi xoa bot dau cham doi voi so nguyen
            int n = transToScreenOutputNotFaction(st1, ref mm);

            // Tinh toan thanh anh
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = mm[i];
            }
            // Cell n, the one holding the last digit before the dot, gets mark 141 and the rest
            // get 131.
            for (int i = 0; i < 10; i++)
            {
                if (i == n)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }

        public void DrawDegree()
        {
            int[] mm = new int[11];
            // Reads the stored ans rather than a parameter, so ans must be set first; the dot mark
            // is then placed as in DrawPreE.
            int n = transToScreenOutputDegree(ans.ConvertToDegree(), ref mm);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = mm[i];
            }
            for (int i = 0; i < 10; i++)
            {
                if (i == n)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }

    }
}
