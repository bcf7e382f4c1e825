/*
 * Renders a Fraction on LCD cells taken from OutScreen: eleven value cells, ten marker cells for
 * the decimal point, three exponent cells and an x10 indicator. Draw chooses degree, fraction or
 * decimal form, storing the value in ans and the form in inNumberStatus. The toggle methods read
 * both to switch form, and refresh redraws ans. Each form builds a string, and the
 * transToScreenOutput helpers turn it into image IDs from right to left, so entry 0 of each cell
 * array receives the last character.
 */
using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using System.Collections.Generic;
using MIVIREX.LCD;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreVCT.InternalProcess;

namespace MIVIREX.CoreVCT
{
    public class OutScreenVct
    {
        public LCDPictureBox[] arrayR;
        public LCDPictureBox[] arrayRm;
        public LCDPictureBox[] arrayExp;

        /// <summary>
        /// Last value drawn; refresh, DrawDegree and the toggle methods work from it rather than
        /// from a parameter.
        /// </summary>
        Fraction ans;
        /// <summary>
        /// Form currently on screen. Draw and the toggle methods set it after drawing; the
        /// lower-level Draw methods leave it alone.
        /// </summary>
        NumberStatus inNumberStatus;

        public LCDPictureBox r10, r9, r8, r7, r6, r5, r4, r3, r2, r1, r0, r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m, x10, exp1, exp0, exp2, angleP, riP, iP;

        public OutScreenVct()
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

            arrayR = new LCDPictureBox[] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
            arrayRm = new LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCDPictureBox[] { exp0, exp1, exp2 };
        }

        /// <summary>
        /// Draw picks the form again from ans, so a form chosen with a toggle method is replaced by
        /// the default one.
        /// </summary>
        public void refresh()
        {
            Draw(ans);
        }

        /// <summary>
        /// Reads the value from StaMemoryVct.Ans through Vector.TryParseToFraction. The form is
        /// picked as in Draw(Fraction): degree when inDegree is 1, a fraction when CanDrawFraction
        /// holds, otherwise decimal.
        /// </summary>
        public void Draw()
        {
            ans = Vector.TryParseToFraction(StaMemoryVct.Ans);
            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else if (ans.CanDrawFraction)
            {
                DrawFraction(ans);
                inNumberStatus = (NumberStatus)(1 + Configure.PhanSo);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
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
            else if (ans.CanDrawFraction)
            {
                DrawFraction(ans);
                inNumberStatus = (NumberStatus)(1 + Configure.PhanSo);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        /// <summary>
        /// Switches between the two fraction layouts passed to DrawFraction as isDC. Any status
        /// other than ABC, decimal or degree included, leads to the isDC false layout and ABC. When
        /// ans cannot be drawn as a fraction and TryToParseFraction fails, nothing is drawn and the
        /// status stays.
        /// </summary>
        public void DrawABCDC()
        {
            Fraction ans1 = default(Fraction);
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (ans.CanDrawFraction)
                    DrawFraction(ans, true);
                else
                {
                    if (!ans.TryToParseFraction(ref ans1))
                        return;
                    DrawFraction(ans1, true);
                }
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (ans.CanDrawFraction)
                    DrawFraction(ans, false);
                else
                {
                    if (!ans.TryToParseFraction(ref ans1))
                        return;
                    DrawFraction(ans1, false);
                }
                inNumberStatus = NumberStatus.ABC;
            }
        }

        /// <summary>
        /// From decimal it draws a fraction, with the same TryToParseFraction fallback as
        /// DrawABCDC; from any other status, degree included, it draws decimal.
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction ans1 = default(Fraction);
                if (ans.CanDrawFraction)
                    DrawFraction(ans);
                else
                {
                    if (!ans.TryToParseFraction(ref ans1))
                        return;
                    DrawFraction(ans1);
                }
                inNumberStatus = (NumberStatus)(1 + Configure.PhanSo);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        /// <summary>
        /// From degree it draws decimal. Otherwise it draws degree only when ans.CanDrawDegree
        /// holds, and returns with screen and status unchanged when it does not.
        /// </summary>
        public void DrawDegreeThapPhan()
        {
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

        /// <summary>
        /// The string must fit the 11 value cells, and a '|' becomes image 142. The exponent is
        /// cleared through DrawPostE, and every marker gets 131, so no decimal marker is lit.
        /// </summary>
        public void DrawFraction(Fraction x)
        {
            string resultFraction = x.ConvertToString(Configure.PhanSo != 0);
            int[] output = new int[11];
            transToScreenOutput(resultFraction, ref output);

            for (int i = 0; i < 11; ++i)
                arrayR[i].Image = output[i];

            DrawPostE("");
            for (int i = 0; i < 10; ++i)
                arrayRm[i].Image = 131;
        }

        public void DrawFraction(Fraction x, bool isDC)
        {
            string resultFraction = x.ConvertToString(isDC);
            int[] output = new int[11];
            transToScreenOutput(resultFraction, ref output);

            for (int i = 0; i < 11; ++i)
                arrayR[i].Image = output[i];

            DrawPostE("");
            for (int i = 0; i < 10; ++i)
                arrayRm[i].Image = 131;
        }

        /// <summary>
        /// Maps an exponent from -15 to 12 in steps of three, zero excluded, to images 166 through
        /// 174; any other value gets 174, the same as 12.
        /// </summary>
        public int convertToEng(int k)
        {
            switch (k)
            {
                case -15:
                    return 166;
                case -12:
                    return 167;
                case -9:
                    return 168;
                case -6:
                    return 169;
                case -3:
                    return 170;
                case 3:
                    return 171;
                case 6:
                    return 172;
                case 9:
                    return 173;
                case 12:
                    return 174;
                default:
                    return 174;
            }
        }

        /// <summary>
        /// Splits the engineering string at 'E'. Without an exponent "+000" is used: DrawPostE
        /// treats it as none and the prefix cells stay untouched. Example: exponent "+003" gives k
        /// = 3, so Screen.e11 shows image 171. An exponent outside -15..12 calls
        /// Configure.disableEng after the digits are already drawn.
        /// </summary>
        public void DrawEng(Fraction x)
        {
            string resultFraction = x.ConvertToEng(Configure.DisplayInteger);
            string[] parts = resultFraction.Split('E');
            string st1 = parts[0];
            st1 = (normalizeStringNumber(st1));
            string st2 = "+000";
            if (parts.Length == 2)
                st2 = parts[1];
            DrawPreE(st1);
            DrawPostE(st2);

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
            if (Configure.Eng)
            {
                DrawEng(x);
            }
            else
            {
                string resultFraction = x.ConvertToIntegerString(Configure.DisplayInteger);
                string[] parts = resultFraction.Split('E');
                string st1 = parts[0];
                st1 = (normalizeStringNumber(st1));
                // Without an exponent the empty string reaches DrawPostE, which shows "+000" or
                // nothing depending on DisplayInteger.
                string st2 = "";
                if (parts.Length == 2)
                    st2 = parts[1];
                DrawPreE(st1);
                DrawPostE(st2);
            }
        }

        /// <summary>
        /// A digit maps to 1 + its value, so '0' is 1 and '9' is 10; '-' is 138 except in cell 10,
        /// which uses 135. Callers remove '.' and handle '|' and the backtick themselves.
        /// </summary>
        private int changeNumberToID(char st, int vt)
        {
            if (st != '-')
            {
                return (1 + st - '0');
            }
            else
            {
                if (vt != 10)
                {
                    return 138;
                }
                else
                    return 135;
            }
        }

        /// <summary>
        /// Đếm số ký tự key bắt đầu từ phải qua 
        /// nếu không tìm thấy dấu chấm trả về -1
        /// </summary>
        /// <param name="st">chuổi</param>
        /// <param name="key">ký tự</param>
        public static int stringChar(string st, char key)
        {
            int i = 0;
            int max = st.Length;
            while (i < max)
            {
                if (st[i] == key)
                {
                    break;
                }
                i++;
            }
            // Example: "12.345" stops at i = 2 and returns 6 - 2 - 1 = 3; only the first
            // occurrence counts.
            if (i < max)
                return (max - i - 1);
            else
                return -1;
        }

        /// <summary>
        /// Removes the first '.' and returns how many characters followed it. Example: "12.345"
        /// becomes "12345" and 3 is returned. With no dot, or a dot at the end as in "12.", the
        /// result is 0.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int toInt = stringChar(st, '.');
            if (toInt >= 0)
            {
                int max = st.Length;
                char[] s = st.ToCharArray();
                for (int i = max - 1 - toInt; i < max - 1; i++)
                {
                    s[i] = s[i + 1];
                }
                s[max - 1] = '\0';
                st = new String(s, 0, max - 1);
            }
            else
            {
                toInt = 0;
            }
            return toInt;
        }

        /// <summary>
        /// Keeps at most 10 digits (dots and minus signs not counted), appends a dot if none, and
        /// in Norm (DisplayInteger 20 and up) strips trailing zeros.
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            string newSt = "";
            int i = 0;
            int such = 0;
            while (i < st.Length && such < 10)
            {
                if (st[i] != '.' && st[i] != '-')
                    such++;
                i++;
            }
            // i stops just past the tenth counted digit, so "-1234567890123" keeps "-1234567890".
            if (i < st.Length)
                newSt = st.Remove(i);
            else
                newSt = st;
            // The dot is added before zeros are stripped, so "100" becomes "100." and the
            // stripping loop stops at the dot instead of eating integer zeros.
            if (!newSt.Contains("."))
                newSt += '.';
            // Below 20 (Fix and Sci) trailing zeros stay, so a fixed digit count is shown; in Norm
            // "1.500" becomes "1.5".
            if (Configure.DisplayInteger >= 20)
            {
                while (newSt[newSt.Length - 1] == '0')
                {
                    newSt = newSt.Remove(newSt.Length - 1);
                }
            }
            return newSt;
        }

        /// <summary>
        /// Chuyển chuỗi phân số thành mã ID của Screen
        /// </summary>
        /// <param name="fraction">Phân số</param>
        private void transToScreenOutput(string fraction, ref int[] output)
        {
            // Example: "3|4" gives cell 0 image 5 for '4', cell 1 image 142, cell 2 image 4 for
            // '3', cells 3 to 9 image 136 and cell 10 image 137.
            int length = fraction.Length;
            for (int i = length - 1; i >= 0; --i)
            {
                if (fraction[i] != '|')
                    output[length - 1 - i] = changeNumberToID(fraction[i], length - 1 - i);
                else
                    output[length - 1 - i] = 142;
            }

            if (length < 10)
            {
                for (int i = length; i < 10; ++i)
                    output[i] = 136;
            }
            if (length < 11)
                output[10] = 137;
        }

        /// <summary>
        /// Expects a sign followed by three digits, such as "-012". Only the last two digits are
        /// drawn, as 11 + digit: "-012" gives cells 0 and 1 images 13 and 12, and sign cell 2 image
        /// 140. An empty string gives images 132, 132 and 139.
        /// </summary>
        private void transToScreenOutputE(string st, ref int[] output)
        {
            int length = st.Length;
            if (length == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
                return;
            }
            if (st[0] != '-')
                output[2] = 139;
            else
                output[2] = 140;
            for (int i = 2; i < 4; ++i)
                output[3 - i] = (11 + st[i] - '0');
        }

        /// <summary>
        /// The returned count becomes the marker index in DrawPreE; normalizeStringNumber always
        /// leaves a dot, so an integer such as "12." returns 0.
        /// </summary>
        private int transToScreenOutputNotFaction(string st, ref int[] output)
        {
            int dot = whereDot(ref st);
            int length = st.Length;
            for (int i = length - 1; i >= 0; --i)
            {
                output[length - 1 - i] = (changeNumberToID(st[i], length - 1 - i));
            }

            if (length < 10)
            {
                for (int i = length; i < 10; ++i)
                    output[i] = 136;
            }
            if (length < 11)
                output[10] = 137;
            return dot;
        }

        private int transToScreenOutputDegree(string st, ref int[] output)
        {
            // Counted from the first '.' before the dots are removed; with no '.', IndexOf gives
            // -1 and dot equals the full length.
            int dot = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int length = st.Length;
            for (int i = length - 1; i >= 0; --i)
            {
                if (st[i] != '`')
                    output[length - 1 - i] = changeNumberToID(st[i], length - 1 - i);
                else
                    output[length - 1 - i] = 161;
            }

            if (length < 10)
            {
                for (int i = length; i < 10; ++i)
                    output[i] = 136;
            }
            if (length < 11)
                output[10] = 137;

            return dot;
        }

        /// <summary>
        /// "+000" counts as no exponent, but when DisplayInteger is from 10 to 19 an empty exponent
        /// is drawn as "+000" again. x10 gets image 183 when an exponent is drawn and 184
        /// otherwise, and it is hidden in Eng mode.
        /// </summary>
        public void DrawPostE(string st2)
        {
            if (st2 == "+000")
                st2 = "";
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
            {
                st2 = "+000";
            }
            int[] output2 = new int[11];
            transToScreenOutputE(st2, ref output2);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;
            x10.Visible = !Configure.Eng;
            for (int i = 0; i < 3; ++i)
            {
                arrayExp[i].Image = output2[i];
            }
        }

        public void DrawPreE(string st1)
        {
            int[] output1 = new int[11];
            // Only the marker whose index equals the count of digits after the dot gets image 141,
            // so "12.5" lights marker 1.
            int dot = transToScreenOutputNotFaction(st1, ref output1);
            for (int i = 0; i < 11; ++i)
            {
                arrayR[i].Image = output1[i];
            }
            for (int i = 0; i < 10; ++i)
            {
                if (i == dot)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }

        /// <summary>
        /// Draws ans, so ans must be set before the call; a backtick in the degree string becomes
        /// image 161.
        /// </summary>
        public void DrawDegree()
        {
            int[] output = new int[11];
            int dot = transToScreenOutputDegree(ans.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; ++i)
            {
                arrayR[i].Image = output[i];
            }
            for (int i = 0; i < 10; ++i)
            {
                if (i == dot)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }
    }
}
