/*
 * Renders a calculator result, a CmplxNumber, onto shared LCD cells: eleven mantissa cells, ten
 * point-marker cells, three exponent cells and the iP, angleP and riP indicators. Draw stores the
 * number, lets the Im setter pick which part to show and load it into the value field, then
 * chooses degree, fraction or decimal rendering and records that choice in inNumberStatus. The
 * toggle methods read inNumberStatus and value to switch forms without recomputing the number, and
 * the Eng methods shift the exponent in steps of three using iEng. Every path ends in the Tool
 * helpers, which turn strings into image IDs filled from the last character into cell 0.
 */
using System;
using System.Collections.Generic;
using MIVIREX.DisplayScreen;
using System.Windows.Forms;
using MIVIREX.LCD;
using MIVIREX.Memory;
using MIVIREX.CoreDegree3.InternalProcess;
using MIVIREX.Config;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.CoreDegree3
{
    public class OutScreenDegree3
    {

        #region refer each screen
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

        #endregion

        #region State
        /// <summary>
        /// Exponent used by DrawEngUp and DrawEngDown; -1 makes the next step adopt the value's own
        /// exponent instead of shifting.
        /// </summary>
        private int iEng;
        /// <summary>
        /// Last number drawn; refresh, the Im setter and DrawReIm all read it.
        /// </summary>
        private CmplxNumber ans;
        /// <summary>
        /// The part of ans on screen (real, imaginary, edge or angle); every toggle redraws from
        /// this.
        /// </summary>
        private Fraction value;
        private bool inImage;
        /// <summary>
        /// Which form is on screen; the toggle methods decide their direction from it.
        /// </summary>
        private NumberStatus inNumberStatus;
        /// <summary>
        /// Switches which part of ans is shown and loads it into the value field. Because
        /// &amp;&amp; binds tighter than ||, inDaiSo 1 is always treated as algebraic while -1 is
        /// algebraic only when Configure.CmplxDS is set; otherwise the polar parts Angle and Edge
        /// are used. Inside the setter value is the bool argument, so the field is reached as
        /// this.value.
        /// </summary>
        public bool Im
        {
            get { return inImage; }
            set
            {
                inImage = value;
                if (ans.inDaiSo == 1 || Configure.CmplxDS && ans.inDaiSo == -1)
                {
                    iP.Visible = value;
                    if (angleP.Visible)
                        angleP.Visible = false;
                    if (value)
                        this.value = ans.Image;
                    else
                        this.value = ans.Real;
                }
                else
                {
                    angleP.Visible = value;
                    if (value)
                        this.value = ans.Angle;
                    else
                        this.value = ans.Edge;
                }
            }
        }
        #endregion

        #region init
        /// <summary>
        /// Borrows the cells held by OutScreen, so drawing here changes the same controls. In each
        /// array index 0 is the cell that receives the last character of a string, since the Tool
        /// helpers fill from the string's end.
        /// </summary>
        public OutScreenDegree3()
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

            arrayR = new LCDPictureBox[]{r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10};
            arrayRm = new LCDPictureBox[]{r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m};
            arrayExp = new LCDPictureBox[] {exp0, exp1, exp2};
        }
        #endregion

        #region Draw

        /// <summary>
        /// Redraws the last number passed to Draw, which resets the Im choice and any toggled form.
        /// </summary>
        public void refresh()
        {
            Draw(ans);
        }

        /// <summary>
        /// ans must be set before Im, and Im before the form is chosen, because the Im setter reads
        /// ans and fills value, which CanDrawFraction then tests. Algebraic numbers show the
        /// imaginary part only when the real part is zero and the imaginary part is not, e.g. 0 +
        /// 3i shows 3 with iP lit; otherwise the real part is shown.
        /// </summary>
        public void Draw(CmplxNumber x)
        {
            ans = x;
            if (ans.inDaiSo == 1  || Configure.CmplxDS && ans.inDaiSo == -1)
            {
                if (ans.Real == Fraction.num0)
                {
                    if (ans.Image != Fraction.num0)
                    {
                        Im = true;
                    }
                    else
                    {
                        Im = false;
                    }
                }
                else
                    Im = false;
                // riP is lit only when both parts are non-zero, e.g. for 2 + 3i but not for 2 + 0i
                // or 0 + 3i.
                riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
            }
            else
            {
                Im = false;
                riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }
            if (ans.inDaiSo == 1  || Configure.CmplxDS && ans.inDaiSo == -1)
            {
                // A degree-flagged algebraic number is drawn from its real part in degree form.
                if (ans.inDegree == 1)
                {
                    value = ans.Real;
                    DrawDegree();
                    inNumberStatus = NumberStatus.Degree;
                }
                else if (value.CanDrawFraction)
                {
                    DrawFraction(value);
                    // The fraction status is Configure.PhanSo + 1, so it follows the configured
                    // fraction style.
                    inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
                }
                else
                {
                    DrawNotFraction(value);
                    inNumberStatus = NumberStatus.ThapPhan;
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
        /// Runs the same steps as Draw(CmplxNumber) but takes the number from StaMemoryDegree3.Ans,
        /// so that must hold the current result.
        /// </summary>
        public void Draw()
        {
            // 1. update state
            value = ((CmplxNumber)StaMemoryDegree3.Ans).Real;
            ans = ((CmplxNumber)StaMemoryDegree3.Ans);
            if (ans.inDaiSo == 1  || Configure.CmplxDS && ans.inDaiSo == -1)
            {
                if (ans.Real == Fraction.num0)
                {
                    if (ans.Image != Fraction.num0)
                    {
                        Im = true;
                    }
                    else
                    {
                        Im = false;
                    }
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
            if (ans.inDaiSo == 1  || Configure.CmplxDS && ans.inDaiSo == -1)
            {
                if (ans.inDegree == 1)
                {
                    value = ans.Real;
                    DrawDegree();
                    inNumberStatus = NumberStatus.Degree;
                }
                else if (value.CanDrawFraction)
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
        /// Toggles decimal and fraction forms. From decimal it tries value as a fraction, then
        /// TryToParseFraction; if both fail it returns with screen and status unchanged. From any
        /// other form it goes to decimal.
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction fract=new Fraction();
                {
                    if (value.CanDrawFraction)
                        DrawFraction(value);
                    else if (value.TryToParseFraction(ref fract))
                        DrawFraction(fract);
                    else
                        return;
                }
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(value);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        /// <summary>
        /// Toggles between the ABC and DC fraction forms, passing isDC true when leaving ABC; from
        /// any form other than ABC it goes to ABC. If value can neither be drawn nor parsed as a
        /// fraction it returns with status unchanged.
        /// </summary>
        public void DrawABCDC()
        {
            Fraction fract=new Fraction();
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (value.CanDrawFraction)
                    DrawFraction(value, true);
                else if (value.TryToParseFraction(ref fract))
                    DrawFraction(fract, true);
                else
                    return;
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (value.CanDrawFraction)
                    DrawFraction(value, false);
                else if (value.TryToParseFraction(ref fract))
                    DrawFraction(fract, false);
                else
                    return;
                inNumberStatus = NumberStatus.ABC;
            }
        }

        /// <summary>
        /// Raises the shown exponent by three and divides the mantissa to match. Example: mantissa
        /// 1.5, exponent +003 and iEng 3 give iEng 6, pos 3, 1.5 / 1000 = 0.0015 and exponent
        /// "+006".
        /// </summary>
        public void DrawEngUp()
        {
            string strValue = value.ConvertToEng(Configure.DisplayInteger);
            string[] token = strValue.Split(new char[] { 'E' });
            string pre = token[0];
            pre = normalizeStringNumber(pre);
            string post = "+000";
            if (token.Length == 2)
                post = token[1];
            // When iEng is -1 the value's own exponent is adopted and the value is drawn
            // unshifted.
            if (iEng != -1)
            {
                iEng += 3;
                int check = Convert.ToInt32(post);
                int pos = iEng - check;
                // The target is below the value's own exponent, so the extra +3 cancels
                // DrawEngDown's -3 and DrawEngDown reaches the same target by multiplying instead.
                if (pos < 0)
                {
                    iEng += 3;
                    DrawEngDown();
                    return;
                }
                Fraction valueFr = (Fraction)Convert.ToDouble(pre);
                valueFr /= MathFraction.Pow((Fraction)10d, (Fraction)(double)pos);
                // The shifted mantissa is formatted with 22 places; if the result still carries an
                // exponent after 'E', iEng is rolled back and nothing is redrawn.
                string temp = valueFr.ConvertToIntegerString(22);
                string[] tokenNew = temp.Split(new char[] { 'E' });
                if (tokenNew.Length == 1 || (tokenNew.Length == 2 && tokenNew[1] == ""))
                {
                    pre = tokenNew[0];
                    pre = normalizeStringNumber(pre);
                    int newNum = iEng;
                    string strNewNum = "";
                    // The exponent is padded to three digits with a sign, e.g. -6 becomes "-006"
                    // and 12 becomes "+012".
                    if (Math.Abs(newNum) < 10)
                        strNewNum = "00" + Math.Abs(newNum).ToString();
                    else if (Math.Abs(newNum) < 100)
                        strNewNum = '0' + Math.Abs(newNum).ToString();
                    else
                        strNewNum = Math.Abs(newNum).ToString();
                    if (newNum < 0)
                        strNewNum = '-' + strNewNum;
                    else
                        strNewNum = '+' + strNewNum;
                    post = strNewNum;
                }
                else
                {
                    iEng -= 3;
                    return;
                }
            }
            else
                iEng = Convert.ToInt32(post);

            DrawPreE(pre);
            DrawPostEEng(post);
        }

        /// <summary>
        /// Lowers the shown exponent by three and multiplies the mantissa to match. Example: 1.5
        /// with exponent +003 and iEng 3 gives iEng 0, pos 3, 1.5 × 1000 = 1500 and exponent
        /// "+000".
        /// </summary>
        public void DrawEngDown()
        {
            string strValue = value.ConvertToEng(Configure.DisplayInteger);
            string[] token = strValue.Split(new char[] { 'E' });
            string pre = token[0];
            pre = normalizeStringNumber(pre);
            string post = "+000";
            if (token.Length == 2)
                post = token[1];
            if (iEng != -1)
            {
                iEng -= 3;
                int check = Convert.ToInt32(post);
                int pos = check - iEng;
                // The target exceeds the value's exponent, so the extra -3 cancels DrawEngUp's +3
                // and the shift happens as a division instead.
                if (pos < 0)
                {
                    iEng -= 3;
                    DrawEngUp();
                    return;
                }
                Fraction valueFr = (Fraction)Convert.ToDouble(pre);
                valueFr *= MathFraction.Pow((Fraction)10d, (Fraction)(double)pos);
                // Formatted with Configure.DisplayInteger; the new form is kept only when no 'E'
                // appears at all, otherwise iEng is rolled back.
                string temp = valueFr.ConvertToIntegerString(Configure.DisplayInteger);
                string[] tokenNew = temp.Split(new char[] { 'E' });
                if (tokenNew.Length == 1)
                {
                    pre = tokenNew[0];
                    pre = normalizeStringNumber(pre);
                    int newNum = iEng;
                    string strNewNum = "";
                    if (Math.Abs(newNum) < 10)
                        strNewNum = "00" + Math.Abs(newNum).ToString();
                    else if (Math.Abs(newNum) < 100)
                        strNewNum = '0' + Math.Abs(newNum).ToString();
                    else
                        strNewNum = Math.Abs(newNum).ToString();
                    if (newNum < 0)
                        strNewNum = '-' + strNewNum;
                    else
                        strNewNum = '+' + strNewNum;
                    post = strNewNum;
                }
                else
                {
                    iEng += 3;
                    return;
                }
            }
            else
                iEng = Convert.ToInt32(post);
            DrawPreE(pre);
            DrawPostEEng(post);
        }

        /// <summary>
        /// Toggles degree and decimal forms; degree form is entered only when CanDrawDegree holds,
        /// otherwise nothing changes.
        /// </summary>
        public void DrawDegreeThapPhan()
        {
            if (inNumberStatus == NumberStatus.Degree)
            {
                DrawNotFraction(value);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            else
            {
                if (value.CanDrawDegree)
                    DrawDegree();
                else
                    return;
                inNumberStatus = NumberStatus.Degree;
            }
        }

        /// <summary>
        /// Flips Im, whose setter swaps value to the other part of ans, then redraws; degree form
        /// is used only for the real part of a degree-flagged number.
        /// </summary>
        public void DrawReIm()
        {
            Im = !Im;
            if (ans.inDegree == 1 && !Im)
            {
                value = ans.Real;
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else if (value.CanDrawFraction)
            {
                DrawFraction(value);
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(value);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            // When the newly shown part is zero riP is lit outright; otherwise the both-parts rule
            // is picked by Configure.CmplxDS rather than by ans.inDaiSo as in Draw.
            if (value != Fraction.num0)
            {
                if (Configure.CmplxDS)
                    riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
                else
                    riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }
            else
            {
                riP.Visible = true;
            }
        }

        /// <summary>
        /// Draws value.ConvertToDegree() into the mantissa cells and lights the point marker whose
        /// index equals the number of characters after its '.'.
        /// </summary>
        public void DrawDegree()
        {
            int[] output = new int[11];
            int dotPos = transToScreenOutputDegree(value.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            for (int i = 0; i < 10; i++)
            {
                if (i == dotPos)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }
        #endregion

        #region Tool
        /// <summary>
        /// Digits map to images 1 to 10, e.g. '7' gives 1 + (55 - 48) = 8. A minus sign uses image
        /// 135 in cell 10, the leftmost, and 138 in any other cell.
        /// </summary>
        private int changeNumberToID(char st, int vt)
        {
            if (st == '-')
            {
                if (vt == 10)
                    return 135;
                else
                    return 138;
            }
            return 1 + (st - 48);
        }

        /// <summary>
        /// Keeps at most 10 significant characters, not counting '.' or '-', and always ends the
        /// string with a point. Trailing zeros are dropped only when DisplayInteger is 20 and up
        /// (Norm). Because the point is added first, it stops that trimming.
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            // Example with DisplayInteger 20: "3.1400" has under 10 digits, keeps its point and
            // trims to "3.14"; "-1234567890123" is cut after ten digits to "-1234567890" and
            // becomes "-1234567890.".
            string check = "";
            int pos = 0;
            int count = 0;
            while (pos < st.Length && count < 10)
            {
                if (st[pos] != '.' && st[pos] != '-')
                    count++;
                pos++;
            }
            if (pos < st.Length)
                check = st.Remove(pos);
            else
                check = st;
            if (!check.Contains("."))
                check += ".";
            if (Configure.DisplayInteger >= 20)
            {
                while (check[check.Length - 1] == '0')
                {
                    check = check.Remove(check.Length - 1);
                }
            }
            return check;
        }

        /// <summary>
        /// Returns how many characters follow the first key, or -1 when key is absent; "12.345"
        /// with '.' gives 6 - 2 - 1 = 3.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int pos = 0;
            int length = st.Length;
            while (pos < length)
            {
                if (st[pos] == key)
                {
                    break;
                }
                pos++;
            }
            if (pos < length)
                return (length - pos - 1);
            else
                return -1;
        }

        /// <summary>
        /// Removes the first '.' by shifting later characters left and returns how many characters
        /// followed it, or 0 when there is none; "12.345" becomes "12345" and returns 3.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int test = stringChar(st, '.');
            if (test >= 0)
            {
                int length = st.Length;
                char[] output = st.ToCharArray();
                for (int i = length - 1 - test; i < length - 1; i++)
                {
                    output[i] = output[i + 1];
                }
                output[length - 1] = '\0';
                st = new string(output, 0, length - 1);
            }
            else
            {
                test = 0;
            }
            return test;
        }

        /// <summary>
        /// Fills output from the string's last character into cell 0 onward; unreached cells up to
        /// 9 get 136, and cell 10 gets 137 when the string is shorter than 11. The returned decimal
        /// count is the index of the marker cell that gets the point.
        /// </summary>
        private int transToScreenOutputNotFaction(string st, ref int[] output)
        {
            int dotPos = whereDot(ref st);
            int l = st.Length;
            for (int i = l - 1; i >= 0; i--)
            {
                output[l - 1 - i] = changeNumberToID(st[i], l - 1 - i);
            }
            if (l < 10)
            {
                for (int i = l; i < 10; i++)
                    output[i] = 136;
            }
            if (l < 11)
                output[10] = 137;
            return dotPos;
        }

        /// <summary>
        /// Same cell filling as the decimal helper, with '|' drawn as image 142 and no point
        /// handling.
        /// </summary>
        private void transToScreenOutput(string fraction, ref int[] output)
        {
            int l = fraction.Length;
            for (int i = l - 1; i >= 0; i--)
            {
                if (fraction[i] != '|')
                {
                    output[l - 1 - i] = changeNumberToID(fraction[i], l - 1 - i);
                }
                else
                {
                    output[l - 1 - i] = 142;
                }
            }
            if (l < 10)
            {
                for (int i = l; i < 10; i++)
                    output[i] = 136;
            }
            if (l < 11)
                output[10] = 137;
        }

        /// <summary>
        /// Returns how many characters follow the '.', then drops the '.' and draws the rest, with
        /// '`' as image 161.
        /// </summary>
        private int transToScreenOutputDegree(string st, ref int[] output)
        {
            int temp = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int l = st.Length;
            for (int i = l - 1; i >= 0; i--)
            {
                if (st[i] != '`')
                {
                    output[l - 1 - i] = changeNumberToID(st[i], l - 1 - i);
                }
                else
                {
                    output[l - 1 - i] = 161;
                }
            }
            if (l < 10)
            {
                for (int i = l; i < 10; i++)
                    output[i] = 136;
            }
            if (l < 11)
                output[10] = 137;
            return temp;
        }
        /// <summary>
        /// An empty exponent shows image 132 in both digit cells with a plus sign. Otherwise st
        /// must be a sign and three digits, of which only st[2] and st[3] are drawn, as 11 + digit;
        /// "-012" gives cell 2 = 140, cell 1 = 12 and cell 0 = 13.
        /// </summary>
        private void transToScreenOutputE(string st, ref int[] output)
        {
            int l = st.Length;
            if (l == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;  // +
            }
            else
            {
                if (st[0] != '-')
                    output[2] = 139;  // +
                else
                    output[2] = 140;  // -
                for (int i = 2; i < 4; i++)
                    output[3 - i] = 11 + st[i] - 48;
            }
        }
        /// <summary>
        /// Draws x in the style set by Configure.PhanSo, then clears the exponent cells through
        /// DrawPostE("") and blanks every point marker to 131.
        /// </summary>
        public void DrawFraction(Fraction x)
        {
            string strValue = x.ConvertToString(Configure.PhanSo != 0);
            int[] output = new int[11];
            transToScreenOutput(strValue, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
                arrayRm[i].Image = 131;
        }

        /// <summary>
        /// Same as DrawFraction(x) but isDC picks the form directly, which DrawABCDC uses to force
        /// one form.
        /// </summary>
        public void DrawFraction(Fraction x, bool isDC)
        {
            string strValue = x.ConvertToString(isDC);
            int[] output = new int[11];
            transToScreenOutput(strValue, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
                arrayRm[i].Image = 131;
        }

        /// <summary>
        /// Maps an exponent from -15 to 12 in steps of three to its symbol image; any other value
        /// gets the same image as 12.
        /// </summary>
        public int convertToEng(int k)
        {
            switch (k)
            {
                case 3:
                    return 171;
                case 6:
                    return 172;
                case 9:
                    return 173;
                case 12:
                    return 174;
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
                default:
                    return 174;
            }
        }

        /// <summary>
        /// Draws x with its exponent, then for a non-zero exponent within -15 to 12 sets the symbol
        /// cells e11 and e10 and calls Configure.enableEng; outside that range it calls
        /// Configure.disableEng. An exponent of 0 leaves both cells and the setting untouched.
        /// </summary>
        public void DrawEng(Fraction x)
        {
            string strValue = x.ConvertToEng(Configure.DisplayInteger);
            string[] token = strValue.Split(new char[] { 'E' });
            string pre = token[0];
            pre = normalizeStringNumber(pre);
            string post = "+000";
            if (token.Length == 2)
                post = token[1];
            DrawPreE(pre);
            DrawPostE(post);
            int length = Convert.ToInt32(post);
            if (length != 0)
            {
                if (length < -15 || length > 12)
                {
                    Configure.disableEng();
                }
                else
                {
                    Screen.e11.Image = convertToEng(length);
                    Screen.e10.Image = 127;
                    Configure.enableEng();
                }
            }
        }

        /// <summary>
        /// Uses DrawEng when Configure.Eng is set; otherwise splits the formatted string at 'E' and
        /// passes an empty exponent when there is none.
        /// </summary>
        public void DrawNotFraction(Fraction x)
        {
            if (Configure.Eng)
            {
                DrawEng(x);
            }
            else
            {
                string strValue = x.ConvertToIntegerString(Configure.DisplayInteger);
                string[] token = strValue.Split(new char[] { 'E' });
                string pre = token[0];
                pre = normalizeStringNumber(pre);
                string post = "";
                if (token.Length == 2)
                    post = token[1];
                DrawPreE(pre);
                DrawPostE(post);
            }
        }

        /// <summary>
        /// Treats "+000" as no exponent, but when DisplayInteger is from 10 to 19 an empty exponent
        /// is drawn as "+000", so an exponent is always shown there. x10 shows image 183 with an
        /// exponent and 184 without, and is hidden whenever Configure.Eng is on.
        /// </summary>
        public void DrawPostE(string st2)
        {
            if (st2 == "+000")
                st2 = "";
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
            {
                st2 = "+000";
            }
            int[] e2Num = new int[11];
            transToScreenOutputE(st2, ref e2Num);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;
            x10.Visible = !Configure.Eng;
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = e2Num[i];
            }
        }

        /// <summary>
        /// Like DrawPostE but draws st2 as given, including "+000", and leaves x10's visibility
        /// alone; the Eng steps use it.
        /// </summary>
        public void DrawPostEEng(string st2)
        {
            int[] e2Num = new int[11];
            transToScreenOutputE(st2, ref e2Num);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = e2Num[i];
            }
        }

        /// <summary>
        /// Draws a normalized mantissa into the eleven cells and lights only the marker at the
        /// point's index, blanking the rest to 131.
        /// </summary>
        public void DrawPreE(string st1)
        {
            int[] e1Num = new int[11];
            int dotPos = transToScreenOutputNotFaction(st1, ref e1Num);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = e1Num[i];
            }

            for (int i = 0; i < 10; i++)
            {
                if (i == dotPos)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }
        #endregion
    }
}
