/*
 * Renders a Fraction onto shared LCD picture boxes: eleven digit cells, ten marker cells for
 * points and digit separators, and three exponent cells. Draw picks degree, fraction or decimal
 * output and records the choice in inNumberStatus, which the toggle methods read to choose the
 * next layout. Values become strings through Fraction, are cut and normalised here, then
 * translated character by character into image indexes. The engineering step methods track the
 * shown exponent in iEng, which the ans setter resets whenever a new value is drawn.
 */
using System;
using System.Collections.Generic;
using MIVIREX.LCD;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreUnknown3;
using MIVIREX.CoreUnknown3.InternalProcess;
using MIVIREX.Config;

namespace MIVIREX.CoreUnknown3
{
    public class OutScreenUnknown3
    {
        public LCDPictureBox r10;
        public LCDPictureBox r9;
        public LCDPictureBox r8;
        public LCDPictureBox r7;
        public LCDPictureBox r6;
        public LCDPictureBox r5;
        public LCDPictureBox r4;
        public LCDPictureBox r3;
        public LCDPictureBox r2;
        public LCDPictureBox r1;
        public LCDPictureBox r0;
        public LCDPictureBox r0m;
        public LCDPictureBox r1m;
        public LCDPictureBox r2m;
        public LCDPictureBox r3m;
        public LCDPictureBox r4m;
        public LCDPictureBox r5m;
        public LCDPictureBox r6m;
        public LCDPictureBox r7m;
        public LCDPictureBox r8m;
        public LCDPictureBox r9m;
        public LCDPictureBox x10;
        public LCDPictureBox exp1;
        public LCDPictureBox exp0;
        public LCDPictureBox exp2;
        public LCDPictureBox angleP;
        public LCDPictureBox riP;
        public LCDPictureBox iP;
        public LCDPictureBox[] arrayR;
        public LCDPictureBox[] arrayRm;
        public LCDPictureBox[] arrayExp;

        /// <summary>
        /// Exponent shown by engineering stepping, or −1 when no step has run since the value was
        /// set.
        /// </summary>
        private int iEng;

        private Fraction mAns;

        /// <summary>
        /// Setting a new value resets iEng, so the next engineering step starts from that value's
        /// own exponent.
        /// </summary>
        private Fraction ans
        {
            get { return mAns; }
            set
            {
                iEng = -1;
                mAns = value;
            }
        }


        private NumberStatus inNumberStatus;

        public OutScreenUnknown3()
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

            // arrayR[i] is the digit cell i places from the right, matching output[i] of the
            // translate helpers; arrayRm[i] marks the gap just right of digit cell i.
            arrayR = new LCDPictureBox[] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
            arrayRm = new LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCDPictureBox[] { exp0, exp1, exp2 };
        }

        #region UpdateScreenOutput
        /// <summary>
        /// Goes through Draw(Fraction), so it also resets iEng and the display mode to that value's
        /// default.
        /// </summary>
        public void refresh()
        {
            Draw(ans);
        }

        /// <summary>
        /// Degree form is used when inDegree is 1, fraction form when CanDrawFraction is set, and
        /// decimal form otherwise. The fraction status is Configure.PhanSo plus one cast to
        /// NumberStatus, so PhanSo 0 gives the member numbered 1.
        /// </summary>
        public void Draw()
        {
            ans = StaMemoryUnknown3.Ans;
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
        /// From ABC it draws with isDC true and moves to DC; from any other status it draws with
        /// isDC false and moves to ABC. A value that is not already a fraction is converted with
        /// TryToParseFraction for drawing only. If that fails, the screen and status stay as they
        /// were.
        /// </summary>
        public void DrawABCDC()
        {
            Fraction t = default(Fraction);
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (ans.CanDrawFraction) DrawFraction(ans, true);
                else
                {
                    if (!ans.TryToParseFraction(ref t)) return;
                    DrawFraction(t, true);
                }
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (ans.CanDrawFraction) DrawFraction(ans, false);
                else
                {
                    if (!ans.TryToParseFraction(ref t)) return;
                    DrawFraction(t, false);
                }
                inNumberStatus = NumberStatus.ABC;
            }
        }

        /// <summary>
        /// The first call after a new value only records and draws the natural exponent from
        /// ConvertToEng, with a missing exponent read as "+000". Each later call raises the target
        /// by 3 and divides the mantissa by 10^(iEng − natural). For example, mantissa 1.2345 with
        /// natural exponent 3 and iEng moving from 3 to 6 gives 0.0012345 with exponent +006.
        /// </summary>
        public void DrawEngUp()
        {
            string st=ans.ConvertToEng(Configure.DisplayInteger);

            string[] token = st.Split(new char[] { 'E' });
            string stNum = token[0];
            stNum = normalizeStringNumber(stNum);

            string stExp = "+000";
            if (token.Length == 2) stExp = token[1];

            if (iEng != -1)
            {
                iEng += 3;
                int cal = Convert.ToInt32(stExp);
                int powE = iEng - cal;
                // A target below the natural exponent needs the mantissa scaled up instead. iEng
                // gets another 3 so that DrawEngDown's own −3 lands on the intended target.
                if (powE < 0)
                {
                    iEng += 3;
                    DrawEngDown();
                    return;
                }
                else
                {
                    Fraction number = Convert.ToDouble(stNum);
                    number /= MathFraction.Pow(10, powE);
                    String stAns = number.ConvertToIntegerString(22);
                    String[] splitAns = stAns.Split(new char[] { 'E' });
                    // A result that still carries an exponent cannot be shown as a plain mantissa,
                    // so iEng is rolled back and nothing is redrawn.
                    if (splitAns.Length == 1 || (splitAns.Length == 2 && splitAns[1] == ""))
                    {
                        stNum = splitAns[0];
                        stNum = normalizeStringNumber(stNum);

                        cal = iEng;
                        String sgoup = "";

                        // Exponent text is a sign followed by three zero-padded digits, so −6
                        // becomes "-006", the shape transToScreenOutputE reads.
                        if (Math.Abs(cal) < 10) sgoup = "00" + Math.Abs(cal);
                        else if (Math.Abs(cal) < 100) sgoup = "0" + Math.Abs(cal);
                        else sgoup = Math.Abs(cal).ToString();

                        if (cal < 0)
                            sgoup = "-" + sgoup;
                        else
                            sgoup = "+" + sgoup;
                        stExp = sgoup;
                    }
                    else
                    {
                        iEng -= 3;
                        return;
                    }
                }
            }
            else
            iEng = Convert.ToInt32(stExp);
            DrawPreE(stNum);
            DrawPostEEng(stExp);
        }

        /// <summary>
        /// Mirror of DrawEngUp: it lowers the target by 3 and multiplies the mantissa by
        /// 10^(natural − iEng). Mantissa 1.2345 with natural exponent 3 and iEng moving from 3 to 0
        /// gives 1234.5 with exponent +000. A target above the natural exponent is handed to
        /// DrawEngUp the same way.
        /// </summary>
        public void DrawEngDown()
        {
            string st = ans.ConvertToEng(Configure.DisplayInteger);

            string[] token = st.Split(new char[] { 'E' });
            string stNum = token[0];
            stNum = normalizeStringNumber(stNum);

            string stExp = "+000";
            if (token.Length == 2) stExp = token[1];

            if (iEng != -1)
            {
                iEng -= 3;
                int cal = Convert.ToInt32(stExp);
                int powE = cal - iEng;
                if (powE < 0)
                {
                    iEng -= 3;
                    DrawEngUp();
                    return;
                }
                else
                {
                    Fraction number = Convert.ToDouble(stNum);
                    number *= MathFraction.Pow(10, powE);
                    String stAns = number.ConvertToIntegerString(Configure.DisplayInteger);
                    String[] splitAns = stAns.Split(new char[] { 'E' });
                    if (splitAns.Length == 1)
                    {
                        stNum = splitAns[0];
                        stNum = normalizeStringNumber(stNum);

                        cal = iEng;
                        String sgoup = "";
                        
                        if (Math.Abs(cal) < 10) sgoup = "00" + Math.Abs(cal);
                        else if (Math.Abs(cal) < 100) sgoup = "0" + Math.Abs(cal);
                        else sgoup = Math.Abs(cal).ToString();

                        if (cal < 0)
                            sgoup = "-" + sgoup;
                        else
                            sgoup = "+" + sgoup;
                        
                        stExp = sgoup;
                    }
                    else
                    {
                        iEng += 3;
                        return;
                    }
                }
            }
            else
                iEng = Convert.ToInt32(stExp);
            DrawPreE(stNum);
            DrawPostEEng(stExp);
        }

        /// <summary>
        /// From decimal, it draws the fraction, parsing one if needed and returning unchanged on
        /// failure, and takes the configured fraction status. From any other status, degree
        /// included, it draws decimal.
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction f = default(Fraction);
                if (ans.CanDrawFraction) DrawFraction(ans);
                else
                {
                    if (!ans.TryToParseFraction(ref f)) return;
                    DrawFraction(f);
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
        /// From degree it goes to decimal. From any other status it switches to degree only when
        /// CanDrawDegree is set; otherwise nothing changes.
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
                if (ans.CanDrawDegree) DrawDegree();
                else return;
                inNumberStatus = NumberStatus.Degree;
            }
        }

        /// <summary>
        /// The exponent area is reset through DrawPostE(""). Every marker cell gets image 131, the
        /// image DrawPreE uses where no point or separator belongs.
        /// </summary>
        public void DrawFraction(Fraction x)
        {
            string z = x.ConvertToString(Configure.PhanSo != 0);
            int[] u = new int[11];
            transToScreenOutput(z, ref u);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = u[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }

        public void DrawFraction(Fraction x, bool isDC)
        {
            string z = x.ConvertToString(isDC);
            int[] u = new int[11];
            transToScreenOutput(z, ref u);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = u[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }

        /// <summary>
        /// Maps nonzero multiples of 3 from −15 to 12 to images 166 to 174 in ascending order, so
        /// −3 gives 170. Any other value gives 174, the same as 12.
        /// </summary>
        public int convertToEng(int k)
        {
            switch (k)
            {
                case 12:
                    return 174;
                case 9:
                    return 173;
                case 6:
                    return 172;
                case 3:
                    return 171;
                case -3:
                    return 170;
                case -6:
                    return 169;
                case -9:
                    return 168;
                case -12:
                    return 167;
                case -15:
                    return 166;

            }
            return 174;
        }

        /// <summary>
        /// After the normal drawing, a nonzero exponent in −15..12 sets the prefix image in
        /// Screen.e11 and image 127 in e10, and enables Eng mode. An exponent outside that range
        /// disables it, and exponent zero leaves the mode unchanged.
        /// </summary>
        public void DrawEng(Fraction x)
        {
            string st = x.ConvertToEng(Configure.DisplayInteger);

            string[] token = st.Split(new char[] { 'E' });
            string stNum = token[0];
            stNum = normalizeStringNumber(stNum);
            string stExp = "+000";
            if (token.Length == 2) stExp = token[1];
            DrawPreE(stNum);
            DrawPostE(stExp);

            int rs = Convert.ToInt32(stExp);
            if (rs != 0)
            {
                if (rs < -15 || rs > 12)
                {
                    Configure.disableEng();
                }
                else
                {
                    Screen.e11.Image = convertToEng(rs);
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
                string st = x.ConvertToIntegerString(Configure.DisplayInteger);

                string[] token = st.Split(new char[] { 'E' });
                string stNum = token[0];
                stNum = normalizeStringNumber(stNum);
                string stExp = "";
                if (token.Length == 2) stExp = token[1];
                DrawPreE(stNum);
                DrawPostE(stExp);
            }
        }
        #endregion

        /// <summary>
        /// A digit maps to 1 plus its value, so '0' is 1 and '9' is 10; DrawPreE relies on that
        /// range to recognise digit cells. A minus sign gets 138, or 135 in the leftmost cell,
        /// position 10.
        /// </summary>
        private int changeNumberToID(char st, int vt)
        {
            if (st != '-')
            {
                return 1+st -'0';
            }
            else
            {
                if (vt != 10)
                { return 138; }
                else
                { return 135; }
            }
        }
        /// <summary>
        /// Returns how many characters follow the first key, or −1 when the key is absent; "12.345"
        /// with '.' gives 3.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int cnt = 0;
            int i = st.Length;
            while (cnt < i)
            {
                if (st[cnt] == key) break;
                cnt++;
            }
            if (cnt < i) return i - cnt - 1;
            return -1;
        }

        /// <summary>
        /// Removes the first '.' by shifting later characters left, and returns how many characters
        /// followed it, or 0 when there was no point. "12.345" becomes "12345" and returns 3.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int vt = stringChar(st, '.');
            if (vt >= 0)
            {
                int i = st.Length;
                char[] tmp = st.ToCharArray();
                for (int cnt = i - 1 - vt; cnt < i - 1; cnt++)
                {
                    tmp[cnt] = tmp[cnt + 1];
                }
                tmp[i - 1] = '\0';
                st = new string(tmp, 0, i - 1);
            }
            else { vt = 0; }
            return vt;
        }
        /// <summary>
        /// Cuts the string right after its tenth digit without rounding, and adds a point if there
        /// is none, so "-123456789012" becomes "-1234567890.". Because a point is always present,
        /// the zero trimming stops at it: "2.500" becomes "2.5", while "100." keeps its zeros.
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            string st0 = "";
            int cnt = 0;
            int i = 0;
            while (cnt < st.Length && i < 10)
            {
                if (st[cnt] != '.' && st[cnt] != '-') i++;
                cnt++;
            }
            if (cnt < st.Length) st0 = st.Remove(cnt);
            else st0 = st;
            if (!st0.Contains(".")) st0 = st0 + ".";
            // Trailing zeros are trimmed only in Norm (DisplayInteger 20 and up); Fix and Sci keep
            // them.
            if (Configure.DisplayInteger >= 20)
            {
                for (; st0[st0.Length - 1] == '0'; st0 = st0.Remove(st0.Length - 1)) ;
            }
            return st0;
        }
        /// <summary>
        /// Fills output from the right, so output[0] gets the last character and '|' becomes 142.
        /// Unused cells up to 9 get 136, and cell 10 gets 137 unless the text reaches it. "3|4"
        /// gives 5, 142 and 4 in cells 0 to 2.
        /// </summary>
        private void transToScreenOutput(String fraction,ref int[] output)
        {
            int length = fraction.Length;
            int cnt = length - 1;
            while (cnt >= 0)
            {
                if (fraction[cnt] != '|')
                {
                    output[length - 1 - cnt] = changeNumberToID(fraction[cnt], length - 1 - cnt);
                }
                else
                {
                    output[length - 1 - cnt] = 142;
                }
                cnt--;
            }
            if (length < 10)
            {
                for (cnt = length; cnt < 10; cnt++)
                    output[cnt] = 136;
            }
            if (length < 11)
                output[10] = 137;
        }
        /// <summary>
        /// An empty exponent gives 132, 132 and sign image 139. Otherwise only the sign and the
        /// characters at indexes 2 and 3 are read, each as 11 plus its digit, so the string needs
        /// at least four characters; "-012" gives 13, 12 and 140.
        /// </summary>
        private void transToScreenOutputE(String st,ref int[] output)
        {
            int length = st.Length;
            if (length == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
            }
            else
            {
                if (st[0] != '-')
                    output[2] = 139;
                else
                    output[2] = 140;
                for (int cnt = 2; cnt < 4; cnt++)
                    output[3-cnt] = 11 + st[cnt] - '0';
            }
        }
        /// <summary>
        /// The point is removed before mapping, and the returned count is the index of the digit
        /// cell just left of it. "12.345" returns 3, the cell holding '2'.
        /// </summary>
        private int transToScreenOutputNotFaction(String st,ref int[] output)
        {
            int vt = whereDot(ref st);
            int length = st.Length;
            int cnt = length - 1;
            while (cnt >= 0)
            {
                output[length - 1 - cnt] = changeNumberToID(st[cnt], length - 1 - cnt);
                cnt--;
            }
            if (length < 10)
            {
                for (cnt = length; cnt < 10; cnt++)
                    output[cnt] = 136;
            }
            if (length < 11)
                output[10] = 137;
            return vt;
        }
        /// <summary>
        /// Counts the characters after the first '.', then removes every '.'; '`' maps to image
        /// 161.
        /// </summary>
        private int transToScreenOutputDegree(string st, ref int[] output)
        {
            int vt = st.Length-1-st.IndexOf('.');
            st = st.Replace(".", "");
            int length = st.Length;
            int cnt = length - 1;
            while (cnt >= 0)
            {
                if (st[cnt] != '`')
                {
                    output[length - 1 - cnt] = changeNumberToID(st[cnt], length - 1 - cnt);
                }
                else
                {
                    output[length - 1 - cnt] = 161;
                }
                cnt--;
            }
            if (length < 10)
            {
                for (cnt = length; cnt < 10; cnt++)
                    output[cnt] = 136;
            }
            if (length < 11)
                output[10] = 137;
            return vt;
        }

        /// <summary>
        /// "+000" counts as no exponent, except that a missing exponent is shown as "+000" when
        /// DisplayInteger is from 10 to 19. x10 shows image 183 with an exponent and 184 without,
        /// and is hidden in Eng mode.
        /// </summary>
        public void DrawPostE(string st2)
        {
            if (st2 == "+000") st2 = "";
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
            {
                st2 = "+000";
            }
            int[] output = new int[11];
            transToScreenOutputE(st2, ref output);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;
            x10.Visible = !Configure.Eng;
            for (int cnt = 0; cnt < 3; cnt++)
                arrayExp[cnt].Image = output[cnt];
        }

        /// <summary>
        /// Unlike DrawPostE, this keeps "+000" as written and leaves x10 visibility alone.
        /// </summary>
        public void DrawPostEEng(string st2)
        {
            int[] output = new int[11];
            transToScreenOutputE(st2, ref output);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;
            for (int cnt = 0; cnt < 3; cnt++)
                arrayExp[cnt].Image = output[cnt];
        }

        /// <summary>
        /// The point at vt is image 141 when Configure.Dot is set and 189 otherwise. Separators use
        /// the other image of the pair, placed on every third digit cell left of the point.
        /// "1234567." puts the point at cell 0 and separators at cells 3 and 6; blank and minus
        /// cells never get separators.
        /// </summary>
        public void DrawPreE(string st1)
        {
            int[] output = new int[11];
            int vt = transToScreenOutputNotFaction(st1, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            for (int i = 0; i < 10; i++)
            {
                if (i == vt && Configure.Dot)
                {
                    arrayRm[i].Image = 141;
                }
                else if (i==vt && !Configure.Dot)
                {
                    arrayRm[i].Image = 189;
                }
                else if (i > vt && output[i] <=10 && output[i] >=1 && (i - vt) % 3 == 0 && Configure.Dot==true)
                {
                    arrayRm[i].Image = 189;
                }
                else if (i > vt && output[i] <= 10 && output[i] >= 1 && (i - vt) % 3 == 0 && Configure.Dot == false)
                {
                    arrayRm[i].Image = 141;
                }
                else
                arrayRm[i].Image = 131;
            }
        }
        /// <summary>
        /// Only the point marker is drawn; degree text gets no digit separators.
        /// </summary>
        public void DrawDegree()
        {
            int[] output = new int[11];
            int vt = transToScreenOutputDegree(ans.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            for (int i = 0; i < 10; i++)
            {
                if (i == vt && Configure.Dot)
                {
                    arrayRm[i].Image = 141;
                }
                else if (i == vt && !Configure.Dot)
                {
                    arrayRm[i].Image = 189;
                }
                else
                    arrayRm[i].Image = 131;
            }
        }
    }
}
