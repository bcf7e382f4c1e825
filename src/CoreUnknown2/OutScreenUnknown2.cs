/*
 * Renders a Fraction result onto the calculator's LCD boxes: eleven digit cells (arrayR), ten mark
 * cells for decimal points and separators (arrayRm), three exponent cells (arrayExp) and the ×10
 * icon. Draw chooses degree, fraction or decimal form and records the choice in inNumberStatus.
 * The toggles (DrawABCDC, DrawThapPhanPhanSo, DrawDegreeThapPhan) read that status to decide which
 * form to switch to. DrawEngUp and DrawEngDown step the displayed exponent by 3. They keep the
 * current exponent in iEng, which the ans setter resets to -1 whenever a new value is assigned.
 * Strings are laid out right to left, so cell 0 holds the last character.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;
using System.Collections.Generic;
using System.Drawing;

using MIVIREX.LCD;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;
using MIVIREX.CoreUnknown2.InternalProcess;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// Display adapter; all drawing writes integer image IDs into the Image property of the boxes
    /// obtained from OutScreen.
    /// </summary>
    public class OutScreenUnknown2
    {
        #region "Khai báo biến cho màn hình xuất ra"
        /// <summary>
        /// Digit cells; r0 is the rightmost and r10 the leftmost position.
        /// </summary>
        public LCDPictureBox r10 ;
        public LCDPictureBox r9 ;
        public LCDPictureBox r8 ;
        public LCDPictureBox r7 ;
        public LCDPictureBox r6 ;
        public LCDPictureBox r5 ;
        public LCDPictureBox r4 ;
        public LCDPictureBox r3 ;
        public LCDPictureBox r2 ;
        public LCDPictureBox r1 ;
        public LCDPictureBox r0 ;

        /// <summary>
        /// Mark cells; arrayRm[i] receives the point or separator image tied to digit cell i.
        /// </summary>
        public LCDPictureBox r0m ;
        public LCDPictureBox r1m ;
        public LCDPictureBox r2m ;
        public LCDPictureBox r3m ;
        public LCDPictureBox r4m ;
        public LCDPictureBox r5m ;
        public LCDPictureBox r6m ;
        public LCDPictureBox r7m ;
        public LCDPictureBox r8m ;
        public LCDPictureBox r9m ;

        //for 'e'
        public LCDPictureBox x10 ;
        /// <summary>
        /// Exponent cells: exp2 holds the sign, exp1 and exp0 the two displayed exponent digits.
        /// </summary>
        public LCDPictureBox exp1 ;
        public LCDPictureBox exp0 ;
        public LCDPictureBox exp2 ;

        //icon trong phương trình
        public LCDPictureBox angleP ;
        public LCDPictureBox riP ;
        public LCDPictureBox iP ;

        /// <summary>
        /// Indexed views of the boxes above, built in the constructor so that index equals cell
        /// position.
        /// </summary>
        public LCDPictureBox[] arrayR ;
        public LCDPictureBox[] arrayRm ;
        public LCDPictureBox[] arrayExp ;

        //ki tu E
        private int iEng = 0;
        private Fraction mAns;
        #endregion

        #region Contructor
        /// <summary>
        /// Takes every box from the corresponding OutScreen field; the arrays are built afterwards,
        /// so they hold whatever OutScreen exposed at construction time.
        /// </summary>
        public OutScreenUnknown2()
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
        #endregion

        #region các function xử lý đầu ra
        //--------------------- tất cả các bộ phát xử lý đầu ra

        #region "refresh"
        private NumberStatus inNumberStatus;
        private Fraction ans
        {
            get { return mAns; }
            // Assigning a new value resets engineering stepping, so the next DrawEngUp/DrawEngDown
            // starts from the value's own exponent.
            set
            {
                iEng = -1;
                mAns = value;
            }
        }
        /// <summary>
        /// Redraws the current value; because this goes through the setter, any engineering step is
        /// discarded.
        /// </summary>
        public void refresh()
        {
            this.Draw(this.ans);
        }
        //------------------------------------
        public void Draw()
        {
            // Draws the stored answer; inDegree == 1 takes priority over fraction form, and
            // decimal form is the fallback.
            ans = StaMemoryUnknown2.Ans;
            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else if (ans.CanDrawFraction)
            {
                DrawFraction(ans);
                // Fraction status is derived from Configure.PhanSo offset by one; the same setting
                // chooses the layout in DrawFraction(Fraction).
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }
        //-----------------------------------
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
        /// <summary>
        /// abc/d -> d/c -> abc/c
        /// </summary>
        public void DrawABCDC()
        {
            // Toggles between the two fraction layouts, DrawFraction(..., true) and
            // DrawFraction(..., false); any status other than ABC, including decimal, switches to
            // ABC.
            Fraction s = default(Fraction);
            if (inNumberStatus == NumberStatus.ABC)
            {
                //ab/c -> d/c
                if (ans.CanDrawFraction) DrawFraction(ans, true);
                else
                {
                    // If the value cannot be turned into a fraction, nothing is redrawn and the
                    // status is kept.
                    if (!ans.TryToParseFraction(ref s)) return;
                    DrawFraction(s, true);
                }
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                //d/c -> ab/c
                if (ans.CanDrawFraction) DrawFraction(ans, false);
                else
                {
                    if (!ans.TryToParseFraction(ref s)) return;
                    DrawFraction(s, false);
                }
                inNumberStatus = NumberStatus.ABC;
            }
        }
        /// <summary>
        /// xy.zwE+012 -> x.yzwE+015 -> .xyzwE+018 -> xy.zwE+012
        /// </summary>
        public void DrawEngUp()
        {
            // Steps the displayed exponent up by 3, dividing the mantissa to match. The first call
            // after a new ans only records and draws the value's own exponent.
            string st1 = ans.ConvertToEng(Configure.DisplayInteger);
            string[] st = st1.Split('E');
            string preE = st[0];
            preE = normalizeStringNumber(preE);
            string postE = "+000";
            if (st.Length == 2) postE = st[1];
            if (iEng != -1)
            {
                //trong trang thai bin
                iEng = iEng + 3;
                int data = System.Convert.ToInt32(postE);
                // Example: the value is 12.34E+012 and iEng was 12; iEng becomes 15, numCutDot =
                // 3, and the mantissa becomes 12.34 / 10^3 = 0.01234.
                int numCutDot = iEng - data;
                // If the new exponent is still below the value's own exponent, iEng is moved up
                // again and DrawEngDown steps it back by 3 and scales the mantissa up instead.
                if (numCutDot < 0)
                {
                    iEng = iEng + 3;
                    this.DrawEngDown();
                    return;
                }
                Fraction k = (Fraction)System.Convert.ToDouble(preE);
                k = k / MathFraction.Pow((Fraction)10, (Fraction)numCutDot);
                string str = k.ConvertToIntegerString(22);
                string[] tmp = str.Split('E');
                // The shifted mantissa is accepted only when formatting it produced no exponent
                // part (or an empty one); otherwise the step is undone and the screen is left as
                // it was.
                if (tmp.Length == 1 || (tmp.Length == 2 && tmp[1] == ""))
                {
                    preE = tmp[0];
                    preE = normalizeStringNumber(preE);
                    // The exponent is drawn as a sign plus three digits, e.g. 15 gives "+015" and
                    // -6 gives "-006".
                    int x = iEng;
                    string s = "";
                    if (Math.Abs(x) < 10)
                        s = "00" + Math.Abs(x).ToString();
                    else if (Math.Abs(x) < 100)
                        s = "0" + Math.Abs(x).ToString();
                    else s = Math.Abs(x).ToString();
                    if (x < 0) s = "-" + s;
                    else s = "+" + s;
                    postE = s;
                }
                else
                {                  
                    iEng = iEng - 3;
                    return;
                }
            }
            else
            {
                // First press after a new value: start stepping from the exponent ConvertToEng
                // produced.
                iEng = System.Convert.ToInt32(postE);
            }
            this.DrawPreE(preE);
            this.DrawPostEEng(postE);
        }
        /// <summary>
        /// xy.zwE+012 -> .xyzwE+015 -> xy.zwE+018 -> xy.zwE+012
        /// </summary>
        public void DrawEngDown()
        {
            // Mirror of DrawEngUp: lowers the exponent by 3 and multiplies the mantissa to match.
            // This one formats with Configure.DisplayInteger rather than 22 and accepts only
            // results with no 'E' at all.
            string st1 = ans.ConvertToEng(Configure.DisplayInteger);
            string[] st = st1.Split('E');
            string preE = st[0];
            preE = normalizeStringNumber(preE);
            string postE = "+000";
            if (st.Length == 2) postE = st[1];
            if (iEng != -1)
            {
                //trong trang thai bin
                iEng = iEng - 3;
                int data = System.Convert.ToInt32(postE);
                // Example: the value is 12.34E+012 and iEng was 12; iEng becomes 9, numCutDot = 3,
                // and the mantissa becomes 12340, drawn with "+009".
                int numCutDot = data - iEng;
                if (numCutDot < 0)
                {
                    iEng = iEng - 3;
                    this.DrawEngUp();
                    return;
                }
                Fraction k = (Fraction)System.Convert.ToDouble(preE);
                k = k * MathFraction.Pow((Fraction)10, (Fraction)numCutDot);
                string str = k.ConvertToIntegerString(Configure.DisplayInteger);
                string[] tmp = str.Split('E');
                if (tmp.Length == 1)
                {
                    preE = tmp[0];
                    preE = normalizeStringNumber(preE);
                    int x = iEng;
                    string s = "";
                    if (Math.Abs(x) < 10)
                        s = "00" + Math.Abs(x).ToString();
                    else if (Math.Abs(x) < 100)
                        s = "0" + Math.Abs(x).ToString();
                    else s = Math.Abs(x).ToString();
                    if (x < 0) s = "-" + s;
                    else s = "+" + s;
                    postE = s;
                }
                else
                {
                    // Formatting overflowed into an exponent, so the step is reverted without
                    // redrawing.
                    iEng = iEng + 3;
                    return;
                }
            }
            else
            {
                iEng = System.Convert.ToInt32(postE);
            }
            this.DrawPreE(preE);
            this.DrawPostEEng(postE);
        }
        /// <summary>
        /// 1.1234 -> 1 1/9360 -> 1.1234
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            // Toggles decimal ↔ fraction; every non-decimal status, including degree, goes back to
            // decimal.
            if (this.inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction s = default(Fraction);
                if (ans.CanDrawFraction) DrawFraction(ans);
                else
                {
                    if (!ans.TryToParseFraction(ref s)) return;
                    DrawFraction(s);
                }
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }
        /// <summary>
        /// 1`1158`42``->1.1158 42->1`1158`42``
        /// </summary>
        public void DrawDegreeThapPhan()
        {
            // Toggles degree ↔ decimal; if the value cannot be shown in degree form, the call does
            // nothing.
            if (inNumberStatus == NumberStatus.Degree)
            {
                this.DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            else
            {
                if (ans.CanDrawDegree) DrawDegree();
                else return;
                inNumberStatus = NumberStatus.Degree;
            }
        }
        /// <summary>
        /// 1`1222`12``
        /// </summary>
        public void DrawDegree()
        {
            // Lays out ans.ConvertToDegree() with backticks as the degree symbol (image 161). The
            // exponent cells are not touched here.
            int[] output = new int[11];
            int n = transToScreenOutputDegree(ans.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; i++)
            {
                this.arrayR[i].Image = output[i];
            }
            for (int i = 0; i < 10; i++)
            {
                // n counts the digits after the '.', so the point image lands under cell n;
                // Configure.Dot swaps which of 141/189 is used as the point.
                if (i == n)
                {
                    if (Configure.Dot)
                        this.arrayRm[i].Image = 141;
                    else
                        this.arrayRm[i].Image = 189;
                }
                else this.arrayRm[i].Image = 131;
            }
        }

        public void DrawFraction(Fraction x)
        {
            // PhanSo == 0 selects the same layout as DrawFraction(x, false); any other value
            // selects the layout of DrawFraction(x, true).
            string s = x.ConvertToString(!(Configure.PhanSo == 0));
            int[] output = new int[11];
            transToScreenOutput(s, ref output);
            for (int i = 0; i < 11; i++)
            {
                this.arrayR[i].Image = output[i];
            }
            // Clears the exponent, although in the 10–19 DisplayInteger range DrawPostE still
            // shows "+000". All mark cells are then reset because a fraction has no decimal point.
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                this.arrayRm[i].Image = 131;
            }
        }
        public void DrawFraction(Fraction x, bool isDC)
        {
            string s = x.ConvertToString(isDC);
            int[] output = new int[11];

            transToScreenOutput(s, ref output);
            for (int i = 0; i < 11; i++)
            {
                this.arrayR[i].Image = output[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                this.arrayRm[i].Image = 131;
            }
        }
        /// <summary>
        /// Maps an exponent that is a multiple of 3 between -15 and 12 to its SI prefix image
        /// (166–174); any other exponent gets the same image as 12.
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
        public void DrawEng(Fraction x)
        {
            string st1 = x.ConvertToEng(Configure.DisplayInteger);
            string[] st = st1.Split('E');
            string preE = st[0];
            preE = normalizeStringNumber(preE);
            string postE = "+000";
            if (st.Length == 2) postE = st[1];
            DrawPreE(preE);
            DrawPostE(postE);
            int temp = System.Convert.ToInt32(postE);
            // Prefix state changes only for a nonzero exponent: out of range disables Eng mode; in
            // range, e11/e10 show the prefix and Eng is enabled.
            if (temp != 0)
            {
                if ((temp < -15) || (temp > 12))
                {
                    Configure.disableEng();
                }
                else
                {
                    Screen.e11.Image = convertToEng(temp);
                    Screen.e10.Image = 127;
                    Configure.enableEng();
                }
            }
        }

        public void DrawNotFraction(Fraction x)
        {
            // In Eng mode the value is drawn with an SI prefix; otherwise it uses the plain digit
            // string and its 'E' exponent if present.
            if (Configure.Eng == true)
            {
                DrawEng(x);
            }
            else
            {
                string st = x.ConvertToIntegerString(Configure.DisplayInteger);
                string[] tmp = st.Split('E');
                string preE = tmp[0];
                preE = normalizeStringNumber(preE);
                string postE = "";
                if (tmp.Length == 2) postE = tmp[1];
                DrawPreE(preE);
                DrawPostE(postE);
            }
        }
        #endregion

        #region "Process Main"
        /// <summary>
        /// Digit characters map to 1 + digit ('0' → 1, '9' → 10); DrawPreE relies on this 1–10
        /// range to recognise digit cells.
        /// </summary>
        private int changeNumberToID(char st, int vt)
        {
            if (st != '-')
                return 1 + st - '0';
            else
            {
                // A minus sign uses image 135 in the leftmost cell (position 10) and 138
                // elsewhere.
                if (vt != 10)
                    return 138;
                else return 135;
            }
        }
        /// <summary>
        /// Returns how many characters follow the first occurrence of key, or -1 if absent; e.g.
        /// "12.345" with '.' gives 3.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int i = 0;
            int n = st.Length;
            while (i < n)
            {
                if (st[i] == key)
                {
                    break;
                }
                i++;
            }
            if (i < n) return (n - i - 1);
            else return -1;
        }
        /// <summary>
        /// Removes the first '.' from st and returns the number of digits that followed it, or 0
        /// when there is none; e.g. "12.345" becomes "12345" and returns 3.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int tmp = stringChar(st, '.');
            if (tmp >= 0)
            {
                int nTmp = st.Length;
                char[] chTmp = st.ToCharArray();
                for (int j = nTmp - 1 - tmp; j < nTmp - 1; j++)
                {
                    chTmp[j] = chTmp[j + 1];
                }
                // The '\0' falls outside the new string, which is cut one character shorter.
                chTmp[nTmp - 1] = '\0';
                st = new string(chTmp, 0, nTmp - 1);
            }
            else
            {
                tmp = 0;
            }
            return tmp;
        }
        /// <summary>
        /// hoàn chỉnh 1 phần chuỗi nhận vào
        /// 1.23222 -> 1.23
        /// 123.0 -> 123
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        private string normalizeStringNumber(string st)
        {
            string tmp = "";
            int i = 0;
            int d = 0;
            // Keeps characters up to the tenth digit ('.' and '-' do not count); e.g.
            // "-1.234567890123" is cut to "-1.234567890".
            while ((i < st.Length) && (d < 10))
            {
                if ((st[i] != '.') && (st[i] != '-'))
                    d++;
                i++;
            }
            if (i < st.Length)
                tmp = st.Remove(i);
            else tmp = st;
            // The guaranteed '.' stops the zero-trimming loop, so "100" becomes "100." and never
            // "1"; "123.0" ends as "123.", and whereDot later drops the bare point.
            if (!tmp.Contains(".")) tmp = tmp + ".";
            // Trailing zeros are trimmed only in Norm (DisplayInteger 20 and up); Fix and Sci keep
            // them so the digit count stays fixed.
            if (Configure.DisplayInteger >= 20)
            {
                while (tmp[tmp.Length - 1] == '0') tmp = tmp.Remove(tmp.Length - 1);
            }
            return tmp;
        }

        /// <summary>
        /// 1.1234
        /// </summary>
        /// <param name="fraction"></param>
        /// <param name="output"></param>
        private void transToScreenOutput(string fraction, ref int[] output)
        {
            // Right-to-left layout, '|' being the fraction bar (142); e.g. "3|4" gives cell 0 = 5,
            // cell 1 = 142, cell 2 = 4. Strings longer than 11 characters do not fit the array.
            int n = fraction.Length;
            for (int i = n - 1; i >= 0; i--)
            {
                if (fraction[i] != '|')
                {                    
                    output[n - 1 - i] = changeNumberToID(fraction[i], n - 1 - i);
                }
                else
                {
                    output[n - 1 - i] = 142;
                }
            }
            // Unused positions 0–9 get image 136 and the leftmost cell image 137.
            if (n < 10)
                for (int i = n; i < 10; i++) output[i] = 136;
            if (n < 11) output[10] = 137;
        }
        //--------------------------------------
        private void transToScreenOutputE(string st, ref int[] output)
        {
            int n = st.Length;
            // An empty exponent yields blank digit cells (132) and a non-negative sign image
            // (139).
            if (n == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
            }
            else
            {
                if (st[0] != '-')
                    output[2] = (139);
                else
                    output[2] = 140;
                // Expects sign plus three digits and draws only the last two; e.g. "-012" gives
                // sign 140, cell 1 = 12, cell 0 = 13 (images 11 + digit).
                for (int i = 2; i < 4; i++)
                    output[3 - i] = 11 + st[i] - 48;
            }
        }

        private int transToScreenOutputNotFaction(string st, ref int[] output)
        {
            // The returned dot position is taken before st loses its point, and DrawPreE uses it
            // to place the point mark.
            int t = whereDot(ref st);
            int n = st.Length;
            for (int i = n - 1; i >= 0; i--)
            {
                int k = changeNumberToID(st[i], n - 1 - i);
                output[n - 1 - i] = changeNumberToID(st[i], n - 1 - i);
            }
            if (n < 10)
                for (int i = n; i < 10; i++) output[i] = 136;
            if (n < 11) output[10] = 137;
            return t;
        }
        private int transToScreenOutputDegree(string st, ref int[] output)
        {
            // t counts the characters after the '.'; with no '.', IndexOf gives -1 and t equals
            // the full length.
            int t = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int n = st.Length;
            for (int i = n - 1; i >= 0; i--)
            {
                if (st[i] != '`')
                {
                    output[n - 1 - i] = changeNumberToID(st[i], n - 1 - i);
                }
                else
                {
                    output[n - 1 - i] = 161;
                }
            }
            if (n < 10)
                for (int i = n; i < 10; i++) output[i] = 136;
            if (n < 11) output[10] = 137;

            return t;
        }
        //---------------------------------
        public void DrawPostE(string st2)
        {
            // A zero exponent is hidden. In the 10–19 DisplayInteger range, however, an exponent
            // is always drawn, "+000" when there is none.
            if (st2 == "+000") st2 = "";
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
            {
                st2 = "+000";
            }
            int[] st2_1 = new int[11];
            transToScreenOutputE(st2, ref st2_1);
            // Image 183 shows the ×10 icon and 184 hides it; the icon box is also hidden outright
            // while Eng mode is on.
            if (st2 != "") this.x10.Image = 183;
            else this.x10.Image = 184;
            this.x10.Visible = !Configure.Eng;
            for (int i = 0; i < 3; i++)
            {
                this.arrayExp[i].Image = st2_1[i];
            }
        }
        /// <summary>
        /// Engineering variant: draws the given exponent exactly, without hiding "+000" and without
        /// changing the icon's visibility.
        /// </summary>
        public void DrawPostEEng(string st2)
        {
            int[] st2_1 = new int[11];
            transToScreenOutputE(st2, ref st2_1);
            if (st2 != "") this.x10.Image = 183;
            else this.x10.Image = 184;
            for (int i = 0; i < 3; i++)
            {
                this.arrayExp[i].Image = st2_1[i];
            }
        }
        public void DrawPreE(string st1)
        {
            #region "Tạo output"
            int[] output = new int[11];
            // n is the number of digits after the decimal point, which is also the cell index
            // under which the point mark goes.
            int n = transToScreenOutputNotFaction(st1, ref output);            
            for (int i = 0; i < 11; i++)
            {
                this.arrayR[i].Image = output[i];
            }
            #region "output2"
            // Example: "12345." gives n = 0, so cell 0 gets the point and cell 3 (the digit 2)
            // gets a group separator, reading 12,345; Configure.Dot swaps the point and separator
            // images.
            for (int i = 0; i < 10; i++)
            {
                if (i == n)
                {
                    if (Configure.Dot)
                        this.arrayRm[i].Image = 141;
                    else
                        this.arrayRm[i].Image = 189;
                }
                else if (i > n && output[i] <= 10 && output[i] >= 1 &&
                    ((i - n) % 3) == 0)
                    if (Configure.Dot)
                        this.arrayRm[i].Image = 189;
                    else
                        this.arrayRm[i].Image = 141;
                else this.arrayRm[i].Image = 131;
            }
            #endregion
            #endregion
        }
        #endregion


        #endregion
    }
}
