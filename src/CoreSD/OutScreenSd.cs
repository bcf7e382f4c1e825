using System;
using System.Collections.Generic;
using MIVIREX.DisplayScreen;
using MIVIREX.LCD;
using MIVIREX.CoreSD.InternalProcess;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// Draws the current answer onto the result row of the LCD and remembers which form it is shown
    /// in, so the toggle methods can switch between decimal, fraction, a b/c or d/c, and degree
    /// forms.
    /// </summary>
    public class OutScreenSd
    {
        //R
        public LCDPictureBox r10, r9, r8, r7, r6, r5, r4, r3, r2, r1, r0;
        //R_m
        public LCDPictureBox r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m;
        public LCDPictureBox x10;
        public LCDPictureBox exp1, exp0, exp2;
        public LCDPictureBox angleP, riP, iP;
        /// <summary>
        /// Index 0 of each array is the rightmost cell, so strings are written back to front into
        /// them: arrayR has 11 digit cells, arrayRm has 10 dot cells, and arrayExp has 3 exponent
        /// cells.
        /// </summary>
        public LCDPictureBox[] arrayR, arrayRm, arrayExp;
        private Fraction ans;
        private NumberStatus inNumberStatus;

        public OutScreenSd()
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
            // The order here must match the index order used by the trans* helpers, where position
            // 0 is the rightmost digit.
            arrayR = new LCDPictureBox[] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
            arrayRm = new LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCDPictureBox[] { exp0, exp1, exp2};
        }

        //Vẽ lại đáp án. Dùng khi MAT hiển thị xong, thoát ra, cần vẽ lại con số
        public void refresh()
        {
            Draw(ans);
        }

        //Dùng khi bắt đầu tính
        public void Draw()
        {
            ans = StaMemorySd.Ans;

            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else
            {
                if (ans.CanDrawFraction)
                {
                    DrawFraction(ans);
                    // The fraction state follows the configured fraction style: PhanSo 0 or 1 maps
                    // to the enum value one above it, so the enum must keep those two states next
                    // to each other.
                    inNumberStatus = (NumberStatus)(Config.Configure.PhanSo + 1);
                }
                else
                {
                    DrawNotFraction(ans);
                    inNumberStatus = NumberStatus.ThapPhan;
                }
            }
        }

        public void Draw(Fraction x)
        {
            ans = x;

            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else
            {
                if (ans.CanDrawFraction)
                {
                    DrawFraction(ans);
                    inNumberStatus = (NumberStatus)(Config.Configure.PhanSo + 1);
                }
                else
                {
                    DrawNotFraction(ans);
                    inNumberStatus = NumberStatus.ThapPhan;
                }
            }

        }

        //Vẽ a b/c<->d/c
        public void DrawABCDC()
        {
            // If the answer cannot be drawn as a fraction directly, it is parsed into one first;
            // when parsing fails, the display and the state are both left as they were.
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (ans.CanDrawFraction) DrawFraction(ans, true);
                else
                {
                    Fraction k = new Fraction();
                    if(!ans.TryToParseFraction(ref k)) return;
                    DrawFraction(k, true);
                }
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (ans.CanDrawFraction) DrawFraction(ans, false);
                else
                {
                    Fraction k = new Fraction();
                    if (!ans.TryToParseFraction(ref k)) return;
                    DrawFraction(k, false);
                }
                inNumberStatus = NumberStatus.ABC;
            }
        }


        //Vẽ thập phân<->phân số
        public void DrawThapPhanPhanSo()
        {
            if (inNumberStatus == NumberStatus.ThapPhan)
            {

                if (ans.CanDrawFraction) DrawFraction(ans);
                else
                {
                    Fraction k = new Fraction();
                    if (!ans.TryToParseFraction(ref k)) return;
                    else DrawFraction(k);
                }

                //Khôi phục trạng thái
                inNumberStatus = (NumberStatus)(Config.Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        //Vẽ độ thập phân<->độ minute second
        public void DrawDegreeThapPhan()
        {
            if (inNumberStatus == NumberStatus.Degree)
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            else
            {
                // When the value cannot be drawn in degrees the state stays unchanged, so the next
                // press tries again from the same form.
                if (ans.CanDrawDegree) DrawDegree();
                else return;
                inNumberStatus = NumberStatus.Degree;
            }
        }

        //Vẽ phân số a b/c
        public void DrawFraction(Fraction x)
        {
            string st = x.ConvertToString(Config.Configure.PhanSo != 0);

            int[] output = new int[11];
            transToScreenOutput(st, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            // An empty exponent clears the exponent cells and switches x10 off, unless the
            // DisplayInteger mode forces "+000" to be shown.
            DrawPostE("");

            //Đặt dấu chấm cho nguyên
            for (int i = 0; i < 10; i++)
            {
                // Fractions have no decimal point, so every dot cell is set to the blank dot
                // image.
                arrayRm[i].Image = 131;
            }
        }

        public void DrawFraction(Fraction x, bool isDC)
        {
            string st = x.ConvertToString(isDC);

            int[] output = new int[11];
            transToScreenOutput(st, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            DrawPostE("");

            //Đặt dấu chấm cho nguyên
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }

        /// <summary>
        /// Maps a power of ten that is a multiple of 3 to its engineering prefix glyph, for example
        /// -6 gives 169 (u). Any other power falls back to the T glyph.
        /// </summary>
        public int convertToEng(int k)
        {
            switch (k)
            {
                case -15: return 166; //f
                case -12: return 167; //p
                case -9: return 168; //n
                case -6: return 169; //u
                case -3: return 170; //m
                case 3: return 171; //k
                case 6: return 172; //M
                case 9: return 173; //G
                case 12: return 174; //T
            }
            return 174; //T
        }


        public void DrawEng(Fraction x)
        {
            string st = x.ConvertToEng(Config.Configure.DisplayInteger);
            string[] temp = st.Split('E');
            string preE = temp[0];
            preE = normalizeStringNumber(preE);
            string postE = "+000";
            if (temp.Length == 2) postE = temp[1];
            DrawPreE(preE);
            DrawPostE(postE);
            // The exponent is parsed as a signed integer, for example "-006" gives -6. A prefix is
            // shown only for powers from -15 to 12; outside that range engineering display is
            // turned off.
            int x10pow = Convert.ToInt32(postE);
            if (x10pow != 0)
            {
                if (x10pow < -15 || x10pow > 12) Config.Configure.disableEng();
                else
                {
                    Screen.e11.Image = convertToEng(x10pow);
                    Screen.e10.Image = 127;
                    Config.Configure.enableEng();
                }
            }
        }

        //Vẽ số không phải phân số st1.st2
        public void DrawNotFraction(Fraction x)
        {   

            if (Config.Configure.Eng)
            {
                DrawEng(x);
            }
            else
            {
                string st = x.ConvertToIntegerString(Config.Configure.DisplayInteger);
                string[] temp = st.Split('E');
                string preE = temp[0];
                preE = normalizeStringNumber(preE);
                string postE = "";
                if (temp.Length == 2) postE = temp[1];
                DrawPreE(preE);
                DrawPostE(postE);
            }
        }

        private int changeNumberToID(char st, int vt)
        {
            // In the leftmost cell (index 10) a minus sign uses a different glyph from a minus in
            // any other cell.
            if (vt == 10 && st=='-') return 135;
            if (st == '-') return 138; //-
            // Digit glyph IDs start at 1, so '0' gives 1 and '9' gives 10.
            return 1 + st - '0';
        }

        /// <summary>
        /// Returns how many characters come after the first occurrence of key, or -1 if key is
        /// absent. For example, "12.34" with '.' gives 2.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int i = 0;
            int slen = st.Length;
            for (; i < slen; i++)
            {
                if (st[i] == key) break;
            }
            if (i < slen) return slen - i - 1;
            return -1;
        }

        /// <summary>
        /// Removes the first '.' from st and returns the count of digits that followed it, which is
        /// the dot cell index counted from the right. With no dot it returns 0 and leaves st
        /// unchanged.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int i = stringChar(st, '.');
            if (i >= 0)
            {
                int slen = st.Length;
                char[] temp = st.ToCharArray();
                for (int j = slen - 1 - i; j < slen - 1; j++)
                {
                    temp[j] = temp[j + 1];
                }
                temp[slen-1] = '\0';
                st = new string(temp, 0, slen - 1);
            }
            else
            {
                i = 0;
            }

            return i;
        }

        private string normalizeStringNumber(string st)
        {
            string fStart = "";
            int i = 0, n = 0;
            // Keeps at most 10 digits; '.' and '-' do not count toward the limit, since the dot
            // goes in its own row and the sign shares a cell.
            while (i < st.Length && n < 10)
            {
                if (st[i] != '.' && st[i] != '-') n++;
                i++;
            }
            if (i < st.Length) fStart = st.Remove(i); 
            else fStart = st;

            // A '.' is appended so the trailing-zero trim below always stops at the dot and can
            // never empty the string.
            if (!fStart.Contains(".")) fStart+=".";
            // Trailing zeros are kept when DisplayInteger is below 20, so that Fix and Sci
            // still show padded zeros.
            if (Config.Configure.DisplayInteger >= 20)
            {
                while (fStart[fStart.Length - 1] == '0')
                {
                    fStart = fStart.Remove(fStart.Length - 1);
                }
            }
            return fStart;
        }


        private void transToScreenOutput(string fraction, ref int[] output)
        {
            int slen = fraction.Length;
            //Đưa st1.st2 vào output
            for (int i = slen - 1; i >= 0; i--)
            {
                // '|' is the fraction separator and gets its own glyph.
                if (fraction[i] == '|') output[slen - 1 - i] = 142;
                else output[slen - 1 - i] = changeNumberToID(fraction[i], slen - 1 - i);
            }

            //Điền trống
            if (slen < 10)
            {
                // Unused cells up to index 9 are filled with the blank glyph 136, and index 10
                // gets glyph 137 when the string is shorter than 11 characters.
                for (int i = slen; i < 10; i++)
                    output[i] = 136;
            }

            if (slen < 11) output[10] = 137;
        }

        private void transToScreenOutputE(string st, ref int[] output)
        {
            int slen = st.Length;
            if (slen == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
            }
            else
            {
                // Expects a sign followed by three digits, as in "+012". Only the last two digits
                // are drawn; the sign goes in cell 2 and digits use glyph IDs starting at 11.
                if (st[0] != '-') output[2] = 139;
                else output[2] = 140;

                for (int i = 2; i < 4; i++)
                    output[3 - i] = 11 + st[i] - '0';
            }

        }

        private int transToScreenOutputNotFaction(string st, ref int[] output)
        {
            //Đặt vị trí của dấu chấm, xóa dấu chấm
            int dotPosition = whereDot(ref st);
            //Đưa st1 vào output
            int slen = st.Length;
            for (int i = slen - 1; i >= 0; i--)
            {
                // temp is computed here but never read.
                int temp = changeNumberToID(st[i], slen - 1 - i);
                output[slen - 1 - i] = changeNumberToID(st[i], slen - 1 - i);
            }
            //Điền trống
            if (slen < 10)
            {
                for (int i = slen; i < 10; i++) output[i] = 136;
            }

            if (slen < 11) output[10] = 137;

            return dotPosition;
        }

        private int transToScreenOutputDegree(string st, ref int[] output)
        {
            // Gives the number of characters after the '.'. With no '.', IndexOf returns -1, which
            // makes the result equal to the length.
            int dotPosition = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int slen = st.Length;
            for (int i = slen - 1; i >= 0; i--)
            {
                // '`' is the degree marker and gets its own glyph.
                if (st[i] == '`') output[slen - 1 - i] = 161;
                else output[slen - 1 - i] = changeNumberToID(st[i], slen - 1 - i);
            }
            //Điền trống
            if (slen < 10)
            {
                for (int i = slen; i < 10; i++) output[i] = 136;
            }

            if (slen < 11) output[10] = 137;

            return dotPosition;
        }

        public void DrawPostE(string st2)
        {

            // "+000" means there is no exponent, except in DisplayInteger modes 10 to 19, where
            // the exponent field is always shown.
            if (st2 == "+000") st2 = "";
                if (st2 == "" && Config.Configure.DisplayInteger < 20 && Config.Configure.DisplayInteger >=10)
                {
                    st2 = "+000";
                }
            int[] output = new int[11];
            transToScreenOutputE(st2, ref output);

            if (st2 != "") x10.Image = 183;
            else x10.Image = 184;
            x10.Visible = !Config.Configure.Eng;

            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = output[i];
            }
        }

        //Vẽ phần nguyên đằng trước
        public void DrawPreE(string st1)
        {
            int[] output = new int[11];
            int dotPosition = transToScreenOutputNotFaction(st1, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            //Đặt dấu chấm cho nguyên
            for (int i = 0; i < 10; i++)
            {
                if (i == dotPosition) arrayRm[i].Image = 141;
                else arrayRm[i].Image = 131;
            }
        }

        //Vẽ degree
        public void DrawDegree()
        {
            int[] output = new int[11];
            int dotPosition = transToScreenOutputDegree(ans.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            //Đặt dấu chấm cho nguyên
            for (int i = 0; i < 10; i++)
            {
                if (i == dotPosition) arrayRm[i].Image = 141;
                else arrayRm[i].Image = 131;
            }
        }
    }
}
