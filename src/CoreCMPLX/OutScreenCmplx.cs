/*
 * Renders one component of a complex result on an LCD built from picture-box cells taken from
 * OutScreen: eleven digit cells, ten marker cells for the point and digit grouping, three exponent
 * cells, a x10 cell and the angleP, riP and iP indicators. Draw stores the number in ans and sets
 * Im, which copies one component into value. It then draws that component in degree, fraction or
 * decimal form and records the choice in inNumberStatus. The toggle methods (fraction/decimal,
 * ABC/DC, degree/decimal, Re/Im, Eng up/down) all redraw value according to inNumberStatus, so
 * Draw must run before any of them. Every path lays its text out right to left into image-ID
 * arrays, with the last character in cell 0.
 */
using System;
using System.Collections.Generic;
using MIVIREX.LCD;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreCMPLX
{
    public class OutScreenCmplx
    {
        #region Khai Temp
        /// <summary>
        /// Digit cells r0 to r10 and marker cells r0m to r9m. The constructor gathers them into
        /// arrayR and arrayRm, where index 0 receives the last character of the drawn text.
        /// </summary>
        public LCDPictureBox r10, r9, r8, r7, r6, r5, r4, r3, r2, r1, r0, r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m;
        public LCDPictureBox x10;
        public LCDPictureBox exp1, exp0, exp2;
        public LCDPictureBox angleP, riP, iP;

        /// <summary>
        /// There are eleven digit cells but ten marker cells, so cell 10 never carries a point or
        /// group mark. The draw loops write 11 and 10 entries respectively.
        /// </summary>
        public LCDPictureBox[] arrayR;
        public LCDPictureBox[] arrayRm;
        public LCDPictureBox[] arrayExp;
        /// <summary>
        /// Exponent currently shown by DrawEngUp and DrawEngDown. A value of -1 means it has not
        /// been set for the current answer, so the next step first adopts the value's own exponent
        /// instead of shifting.
        /// </summary>
        private int iEng;
        #endregion

        private CmplxNumber mAns;
        private CmplxNumber ans
        {
            get
            {
                return mAns;
            }
            // Every new answer resets iEng, so Eng stepping restarts from the new value's own
            // exponent rather than from a shift left over from the previous answer.
            set
            {
                iEng = -1;
                mAns = value;
            }
        }

        
        /// <summary>
        /// The single real component being shown (Real, Image, Angle or Edge). The toggle methods
        /// redraw this value, not ans.
        /// </summary>
        private Fraction value;
        bool inImage;
        public bool Im
        {
            get
            {
                return inImage;
            }
            // Setting Im also reloads value from ans, so ans must already be assigned. Algebraic
            // layout (inDaiSo 1, or -1 while Configure.CmplxDS is on) shows iP and picks Image or
            // Real. Any other layout shows angleP and picks Angle or Edge.
            set
            {
                inImage = value;
                if (ans.inDaiSo == 1 || ( Configure.CmplxDS && ans.inDaiSo == -1 ))
                {
                    angleP.Visible = false;
                    iP.Visible = value;
                    if (value)
                        this.value = ans.Image;
                    else
                        this.value = ans.Real;
                }
                else
                {
                    iP.Visible = false;
                    angleP.Visible = value;
                    if (value)
                        this.value = ans.Angle;
                    else
                        this.value = ans.Edge;
                }
            }
        }
        /// <summary>
        /// Records which format was last drawn. The toggle methods read it to choose the direction
        /// of the switch, and update it only when a redraw actually happened.
        /// </summary>
        private NumberStatus inNumberStatus;

        /// <summary>
        /// Takes its cells from OutScreen's static fields. The three arrays are built last because
        /// they are filled from those fields.
        /// </summary>
        public OutScreenCmplx()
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
            arrayRm = new LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m};
            arrayExp = new LCDPictureBox[] { exp0, exp1, exp2 };
        }

        /// <summary>
        /// Redraws the stored answer from scratch. Going through the ans setter also clears the Eng
        /// shift, and the status returns to the default form for that value.
        /// </summary>
        public void refresh()
        {
            Draw(ans);
        }

        /// <summary>
        /// Ve phan so 
        /// </summary>
        public void Draw(CmplxNumber x)
        {
            // This assignment must come first because the Im setter below reads ans.
            ans = x;
            if (Configure.CmplxDS)
            {
                // The imaginary part is shown first only for a purely imaginary number. For
                // example, 0+3i opens on 3 with iP lit, while 2+3i and 0 open on the real part.
                if (ans.Real == Fraction.num0)
                {
                    if (ans.Image != Fraction.num0)
                        Im = true;
                    else
                        Im = false;
                }
                else
                    Im = false;
                // riP is lit only when both parts are nonzero, that is, when there is a second
                // component to switch to.
                riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
            }
            else
            {
                // Im is forced false here, so value takes Edge, or Real when ans.inDaiSo is 1,
                // because the setter checks inDaiSo independently of CmplxDS.
                Im = false;
                riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }

            if (Configure.CmplxDS)
            {
                // A degree-flagged answer is drawn from its real part in degree form, whatever Im
                // selected above.
                if (ans.inDegree == 1)
                {
                    value = ans.Real;
                    DrawDegree();
                    inNumberStatus = NumberStatus.Degree;
                }
                else
                {
                    if (value.CanDrawFraction)
                    {
                        DrawFraction(value);
                        // Casting Configure.PhanSo + 1 ties the recorded fraction status to the
                        // same setting that DrawFraction(x) uses to choose its form.
                        inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
                    }
                    else
                    {
                        DrawNotFraction(value);
                        inNumberStatus = NumberStatus.ThapPhan;
                    }
                }
            }
            else
            {

                if (value.CanDrawFraction)
                {
                    DrawFraction(value);
                    inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
                }
                else
                {
                    DrawNotFraction(value);
                    inNumberStatus = NumberStatus.ThapPhan;
                }

            }
        }

        /// <summary>
        /// Follows the same flow as Draw(CmplxNumber), but reads the answer from StaMemoryCmplx. It
        /// chooses the layout by ans.inDaiSo as well as Configure.CmplxDS, so an answer flagged
        /// algebraic (inDaiSo 1) is drawn that way even when CmplxDS is off.
        /// </summary>
        public void Draw()
        {
            value = InternalProcess.StaMemoryCmplx.Ans.Real;
            ans = (CmplxNumber)InternalProcess.StaMemoryCmplx.Ans;
            if (ans.inDaiSo == 1 || (Configure.CmplxDS && ans.inDaiSo == -1))
            {
                if (ans.Real == Fraction.num0)
                {
                    if (ans.Image != Fraction.num0)
                        Im = true;
                    else
                        Im = false;
                }
                else
                    Im = false;
                riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
            }
            else
            {
                Im = false;
                riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }
            if (ans.inDaiSo == 1 || (Configure.CmplxDS && ans.inDaiSo == -1))
            {
                if (ans.inDegree == 1)
                {
                    value = ans.Real;
                    DrawDegree();
                    inNumberStatus = NumberStatus.Degree;
                }
                else
                {
                    if (value.CanDrawFraction)
                    {
                        DrawFraction(value);
                        inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
                    }
                    else
                    {
                        DrawNotFraction(value);
                        inNumberStatus = NumberStatus.ThapPhan;
                    }
                }
            }
            else
            {
                if (value.CanDrawFraction)
                {
                    DrawFraction(value);
                    inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
                }
                else
                {
                    DrawNotFraction(value);
                    inNumberStatus = NumberStatus.ThapPhan;
                }
            }
        }
        /// <summary>
        /// Phai doi che do hien thi ve Thap phan - phan so
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            // From decimal, a value not already drawable as a fraction is parsed into one. If
            // parsing fails, nothing is redrawn and the status stays decimal. From any other
            // status the value goes to decimal.
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction k = new Fraction();
                if (value.CanDrawFraction) DrawFraction(value);
                else
                    if (value.TryToParseFraction(ref  k)) DrawFraction(k);
                    else return;
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {

                DrawNotFraction(value);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }
        public void DrawABCDC()
        {
            Fraction k = new Fraction();
            // From ABC the value is drawn with isDC true and recorded as DC. From any other
            // status, decimal and degree included, it is drawn with isDC false and recorded as
            // ABC. A value that cannot become a fraction leaves the screen and status unchanged.
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (value.CanDrawFraction) DrawFraction(value, true);
                else
                    if (value.TryToParseFraction(ref k)) DrawFraction(k, true);
                    else return;
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (value.CanDrawFraction) DrawFraction(value, false);
                else
                    if (value.TryToParseFraction(ref k)) DrawFraction(k, false);
                    else return;
                inNumberStatus = NumberStatus.ABC;
            }
        }
        /// <summary>
        /// Phai doi che do hien thi ve kT Eng tang
        /// </summary>
        public void DrawEngUp()
        {
            // The mantissa before 'E' is normalized and the exponent defaults to "+000" when the
            // text has none.
            string a = value.ConvertToEng(Configure.DisplayInteger);
            string[] sub = a.Split('E');

            string st1 = sub[0];
            st1 = normalizeStringNumber(st1);

            string st2 = "+000";
            if (sub.Length == 2) st2 = sub[1];
            // The first step after a new answer only adopts the value's own exponent and redraws
            // the value unchanged.
            if (iEng == -1)
            {
                iEng = System.Convert.ToInt32(st2);
            }
            else
            {
                // Raises the shown exponent by 3 and divides the mantissa by 10^k to keep the
                // value the same. For example, mantissa 1.5 with own exponent +003 and iEng 3
                // gives iEng 6 and k 3, so 0.0015 is drawn with +006.
                iEng += 3;
                int b = System.Convert.ToInt32(st2);
                int k = iEng - b;
                // iEng is still below the value's own exponent, so the mantissa must be multiplied
                // instead. The extra +3 cancels DrawEngDown's own -3. With own exponent 3 and iEng
                // -3, this ends with iEng 0 and DrawEngDown drawing 1500 with +000.
                if (k < 0)
                {
                    iEng += 3;
                    DrawEngDown();
                    return;
                }
                Fraction value = (Fraction)(System.Convert.ToDouble(st1));
                value /= MathFaction.Pow((Fraction)10, (Fraction)k);
                // The shift is kept only if this text has no exponent part, or an empty one.
                // Otherwise iEng is restored and the screen stays as it was.
                string a1 = value.ConvertToIntegerString(22);
                string[] sub1 = a1.Split('E');
                if (sub1.Length == 1 || (sub1.Length == 2 && sub1[1] == ""))
                {
                    st1 = sub1[0];
                    st1 = normalizeStringNumber(st1);
                    b = iEng;

                    string b1 = "";
                    // Formats the exponent as a sign and three digits, the shape DrawPostEEng
                    // reads. For example, 6 gives "+006" and -12 gives "-012".
                    if (System.Math.Abs(b) < 10) b1 = "00" + System.Math.Abs(b).ToString();
                    else if (System.Math.Abs(b) < 100) b1 = "0" + System.Math.Abs(b).ToString();
                    else b1 = System.Math.Abs(b).ToString();

                    if (b < 0) b1 = "-" + b1;
                    else b1 = "+" + b1;
                    st2 = b1;
                }
                else
                {
                    iEng -= 3;
                    return;
                }
            }
            DrawPreE(st1);
            DrawPostEEng(st2);
        }

        /// <summary>
        /// Mirrors DrawEngUp: lowers the shown exponent by 3 and multiplies the mantissa by 10^k.
        /// When iEng would pass above the value's own exponent, it hands over to DrawEngUp in the
        /// same way. The shifted mantissa uses Configure.DisplayInteger and is accepted only when
        /// it contains no 'E' at all.
        /// </summary>
        public void DrawEngDown()
        {
            string a = value.ConvertToEng(Configure.DisplayInteger);
            string[] sub = a.Split('E');
            string st1 = sub[0];
            st1 = normalizeStringNumber(st1);
            string st2 = "+000";
            if (sub.Length == 2) st2 = sub[1];
            if (iEng == -1)
            {
                iEng = System.Convert.ToInt32(st2);
            }
            else
            {
                iEng -= 3;
                int b = System.Convert.ToInt32(st2);
                int k = b - iEng;
                if (k < 0)
                {
                    iEng -= 3;
                    DrawEngUp();
                    return;
                }
                Fraction value = (Fraction)(System.Convert.ToDouble(st1));
                value *= MathFaction.Pow((Fraction)10, (Fraction)k);
                string a1 = value.ConvertToIntegerString(Configure.DisplayInteger);
                string[] sub1 = a1.Split('E');
                if (sub1.Length == 1)
                {
                    st1 = sub1[0];
                    st1 = normalizeStringNumber(st1);
                    b = iEng;

                    string b1 = "";
                    if (System.Math.Abs(b) < 10) b1 = "00" + System.Math.Abs(b).ToString();
                    else if (System.Math.Abs(b) < 100) b1 = "0" + System.Math.Abs(b).ToString();
                    else b1 = System.Math.Abs(b).ToString();

                    if (b < 0) b1 = "-" + b1;
                    else b1 = "+" + b1;
                    st2 = b1;
                }
                else
                {
                    iEng += 3;
                    return;
                }
            }
            DrawPreE(st1);
            DrawPostEEng(st2);
        }

        public void DrawDegreeThapPhan()
        {
            // From degree the value goes to decimal. From any other status it switches to degree
            // only when the value can be drawn that way; otherwise nothing changes.
            if (inNumberStatus == NumberStatus.Degree)
            {
                DrawNotFraction(value);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            else
            {
                if (value.CanDrawDegree) DrawDegree();
                else return;
                inNumberStatus = NumberStatus.Degree;
            }
        }
        public void DrawReIm()
        {
            // Flipping Im reloads value with the other component before anything is drawn.
            Im = !Im;
            // For a degree-flagged answer, the real side is redrawn from ans.Real in degree form,
            // even in polar layout where the Im setter chose Edge.
            if (ans.inDegree == 1&&!Im)
            {
                value = ans.Real;
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else
            {
                if (value.CanDrawFraction)
                {
                    DrawFraction(value);
                    inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
                }
                else
                {
                    DrawNotFraction(value);
                    inNumberStatus = NumberStatus.ThapPhan;
                }
            }
            // riP stays lit when the shown component is zero. Otherwise it is lit only when both
            // components of the current layout are nonzero.
            if (value != Fraction.num0)
            {
                if (Configure.CmplxDS)
                    riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
                else
                    riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }
            else
                riP.Visible = true;
        }

        public void DrawDegree()
        {
            int[] output = new int[11];
            // vt is the count of characters after the '.' in the degree text, which selects the
            // marker cell that gets the point image.
            int vt = transToScreenOutputDegree(value.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            for (int i = 0; i < 10; i++)
            {
                if (i == vt) arrayRm[i].Image = 141;//don
                else arrayRm[i].Image = 131;
            }
        }
    #region "ConvertMethod"
        /// <summary>
        /// Digits map to 1 + digit, so '0' is 1 and '9' is 10, the 1..10 range that DrawPreE tests.
        /// A '-' gets 135 in cell 10 and 138 in any other cell.
        /// </summary>
        private int changeNumberToID(char st, int vt)
        {
            if (st != '-') return 1 + st - 48;
            if (vt != 10)
            {
                return 138;
            }
            return 135;
        }
        /// <summary>
        /// Keeps at most 10 digits, not counting '.' or '-'. It always leaves a decimal point and,
        /// in Norm (DisplayInteger 20 and up), drops trailing zeros. For example, "1.2300"
        /// becomes "1.23".
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            string result = "";
            int pos = 0;
            int countNumber = 0;
            // Truncates right after the tenth digit rather than rounding. For example,
            // "-3.14159265358" keeps "-3.141592653".
            while (pos < st.Length && countNumber < 10)
            {
                if (st[pos] != '.' && st[pos] != '-')
                    countNumber++;
                pos++;
            }
            if (pos < st.Length)
                result = st.Remove(pos);
            else
                result = st;

            if (!result.Contains("."))
                result += ".";

            // The trailing-zero loop stops at the '.' at the latest, so "5.000" becomes "5." and
            // "100" (now "100.") keeps its zeros.
            if (Configure.DisplayInteger >= 20)
            {
                while ( result[result.Length-1] == '0' )
                    result = result.Remove(result.Length - 1);
            }

            return result;
        }

        /// <summary>
        /// Returns how many characters follow the first key, or -1 when the key is absent. For
        /// example, "12.5" with '.' gives 1.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int i = 0;
            int lengthS = st.Length;
            while (i < lengthS)
            {
                if (st[i] == key)
                {
                    break;
                }
                i++;
            }
            if (i < lengthS) return lengthS - i - 1;
            return -1;
        }
        /// <summary>
        /// Removes the first '.' from st in place and returns the count of characters that followed
        /// it. For example, "12.5" becomes "125" and returns 1, and "5." becomes "5" and returns 0.
        /// A string without '.' is left unchanged and also returns 0.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int vt = stringChar(st, '.');
            if (vt >= 0)
            {
                int length = st.Length;
                char[] digit = st.ToCharArray();
                for (int j = length - 1 - vt; j < length - 1; j++)
                {
                    digit[j] = digit[j + 1];
                }
                digit[length - 1] = '\0';
                st = new string(digit, 0, length - 1);
            }
            else
            {
                vt = 0;
            }
            return vt;
        }

        /// <summary>
        /// Writes the text right to left, with the last character in output[0]. Empty cells up to 9
        /// get 136, and cell 10 gets 137 unless the text fills all 11 cells. The returned vt is the
        /// marker index of the digit just left of the point; text longer than 11 characters after
        /// the '.' is removed would overrun output.
        /// </summary>
        private int transToScreenOutputNotFaction(string st, ref int[] output)
        {
            int vt = whereDot(ref st);
            int j = st.Length;
            for (int i = j - 1; i >= 0; i--)
            {
                int n = changeNumberToID(st[i], j - 1 - i);
                output[j - 1 - i] = changeNumberToID(st[i], j - 1 - i);
            }
            if (j < 10)
            {
                for (int i = j; i < 10; i++) output[i] = 136;
            }
            if (j < 11) output[10] = 137; ;
            return vt;
        }
        /// <summary>
        /// Uses the same right-to-left layout and padding as the decimal path, with '|' drawn as
        /// 142 and no point handling. The fraction text must fit in 11 cells.
        /// </summary>
        private void transToScreenOutput(string fraction, ref int[] output)
        {
            int lengthF = fraction.Length;
            for (int i = lengthF - 1; i >= 0; i--)
            {
                if (fraction[i] != '|')
                {
                    output[lengthF - 1 - i] = changeNumberToID(fraction[i], lengthF - 1 - i);
                }
                else
                {
                    output[lengthF - 1 - i] = 142;
                }
            }
            if (lengthF < 10)
            {
                for (int i = lengthF; i < 10; i++) output[i] = 136;
            }
            if (lengthF < 11) output[10] = 137; // .dot
        }
        private int transToScreenOutputDegree(string st, ref int[] output)
        {
            // Counts the characters after the '.' before removing it; without a '.', IndexOf is -1
            // and the count is the whole length. For "12.5`" it returns 2, which puts the marker
            // under '2' once "125`" is laid out from the right.
            int lengthF = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int j = st.Length;
            for (int i = j - 1; i >= 0; i--)
            {
                if (st[i] != '`')
                {
                    output[j - 1 - i] = changeNumberToID(st[i], j - 1 - i);
                }
                else
                {
                    output[j - 1 - i] = 161;//do(161)
                }
            }
            if (j < 10)
            {
                for (int i = j; i < 10; i++) output[i] = 136;
            }
            if (j < 11) output[10] = 137;
            return lengthF;
        }
        /// <summary>
        /// Expects an empty string or a sign plus three digits such as "-012". output[2] gets 140
        /// for '-' or 139 otherwise, and output[1] and output[0] get 11 plus the tens and ones
        /// digits, so "-012" gives 140, 11, 13. The hundreds digit is not drawn, and strings of
        /// length 1 to 3 would throw.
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

            if (st[0] != '-') output[2] = 139;
            else output[2] = 140;
            for (int i = 2; i < 4; i++) output[3 - i] = 11 + st[i] - 48;
        }
    #endregion
        /// <summary>
        /// Show So Phan so hoac So nguyen cua x dua vao bien hien thi mac dinh
        /// </summary>
        public void DrawFraction(Fraction x)
        {
            // A nonzero Configure.PhanSo selects the isDC form. The exponent and every marker are
            // cleared because a fraction shows no point.
            string sttemp = x.ConvertToString(Configure.PhanSo != 0) ;

            int[] outp = new int[11];
            transToScreenOutput(sttemp, ref outp);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = (int)outp[i];
            }
            DrawPostE("");


            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = (int)131;
            }
        }

        /// <summary>
        /// Lets DrawABCDC force either form regardless of Configure.PhanSo; otherwise it matches
        /// DrawFraction(x).
        /// </summary>
        public void DrawFraction(Fraction x, bool isDC)
        {
            string sttemp = x.ConvertToString(isDC);

            int[] outp = new int[11];
            transToScreenOutput(sttemp, ref outp);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = (int)outp[i];
            }
            DrawPostE("");


            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = (int)131;
            }
        }
        
        /// <summary>
        /// Maps exponents that are multiples of 3 from -15 to 12 to prefix images. Any other value,
        /// 0 included, falls through to 174, the same image as 12.
        /// </summary>
        public int convertToEng(int k)
        {
            switch (k)
            {
                case -15: return 166;//f(WD890)
                case -12: return 167;//p(WD891)
                case -9: return 168;//n(WD892)
                case -6: return 169;//u(WD893)
                case -3: return 170;//m(WD894)
                case 3: return 171;// k(WD895)
                case 6: return 172;//M(WD896)
                case 9: return 173;// G
                case 12: return 174;//T
            }
            return 174;
        }
        /// <summary>
        /// Show So thap phan cua x dua vao bien hien thi kH Eng
        /// </summary>
        public void DrawEng(Fraction x)
        {
            string a = x.ConvertToEng(Configure.DisplayInteger);
            string[] sub = a.Split('E');
            string st1 = sub[0];
            st1 = normalizeStringNumber(st1);
            string st2 = "+000";
            if (sub.Length == 2) st2 = sub[1];
            DrawPreE(st1);
            DrawPostE(st2);

            // An exponent of 0 leaves the prefix cells untouched. Within -15..12, the prefix image
            // goes to Screen.e11 (for example, "+003" gives 171) and enableEng is called. Outside
            // that range, disableEng is called instead.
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
        /// <summary>
        /// Show So thap phan cua x dua vao bien hien thi mac dinh
        /// </summary>
        public void DrawNotFraction(Fraction x)
        {
            // Without Eng, the exponent is empty when the converted text has no 'E'; DrawPostE may
            // still turn that into "+000".
            if (Configure.Eng) DrawEng(x);
            else
            {
                string a = x.ConvertToIntegerString(Configure.DisplayInteger);
                string[] sub = a.Split('E');
                string st1 = sub[0];
                st1 = normalizeStringNumber(st1);
                string st2 = "";
                if (sub.Length == 2) st2 = sub[1];
                DrawPreE(st1);
                DrawPostE(st2);
            }
        }
        /// <summary>
        /// Chinh phan mu cua so
        /// </summary>
        public void DrawPostE(string st2)
        {
            // A zero exponent is treated as none, except when DisplayInteger is from 10 to 19,
            // where an exponent is always drawn, zero included. x10 shows 183 when an exponent is
            // present and 184 otherwise, and it is hidden whenever Eng mode is on.
            if (st2 == "+000") st2 = "";
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
            {
                st2 = "+000";
            }

            int[] outp = new int[11];
            transToScreenOutputE(st2, ref outp);

            if (st2 != "") x10.Image = 183;
            else x10.Image = 184;
            x10.Visible = !Configure.Eng;

            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = (int)outp[i];
            }
        }
                /// <summary>
        /// Chinh phan mu cua so
        /// </summary>
        public void DrawPostEEng(string st2)
        {
            // Unlike DrawPostE, this draws the given exponent as is and leaves x10 visibility
            // alone. st2 must be empty or a sign plus three digits.
            int[] outp = new int[11];
            transToScreenOutputE(st2, ref outp);

            if (st2 != "") x10.Image = 183;
            else x10.Image = 184;

            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = (int)outp[i];
            }
        }
        /// <summary>
        /// Chinh phan Dinh dang so
        /// </summary>
        public void DrawPreE(string st1)
        {
            int[] outp = new int[11];
            int vt = transToScreenOutputNotFaction(st1, ref outp);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = (int)outp[i];
            }

            for (int i = 0; i < 10; i++)
            {
                // With Configure.Dot on, the point cell gets 141 and every third digit cell to its
                // left gets 189; with it off, the two images swap. For "1234567." the point sits
                // under '7' (cell 0) and the group marks fall under '4' (cell 3) and '1' (cell 6).
                // Cells holding '-' or padding, IDs outside 1..10, never get a group mark.
                if (i == vt)
                {
                    if (Configure.Dot) arrayRm[i].Image = 141;//don(141)
                    else arrayRm[i].Image = 189;//empty vet don
                }
                else
                    if (i > vt && outp[i] <= 10 && outp[i] >= 1 && (i - vt) % 3 == 0)
                    {
                        if (Configure.Dot) arrayRm[i].Image = 189;//empty vet don
                        else arrayRm[i].Image = 141;//don(141)
                    }
                    else arrayRm[i].Image = 131;

            }
        }
    }
}
