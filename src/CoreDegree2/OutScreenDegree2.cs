/*
 * Renders one complex result onto shared LCD picture boxes: 11 digit cells, 10 marker cells
 * beneath them, three exponent cells and indicator boxes. Draw picks which part of the CmplxNumber
 * to show through the Im setter, which stores it in value: Real or Image for the Real/Image form,
 * Edge or Angle otherwise. The other public Draw* methods then re-render that same value as
 * fraction, decimal, degree or engineering text, and record the form in inNumberStatus so each
 * toggle knows where it is. Strings become image IDs right to left, index 0 being the rightmost
 * cell. Draw must run before the toggles, since they read ans and value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIVIREX.DisplayScreen;
using MIVIREX.LCD;
using MIVIREX.Config;

namespace MIVIREX.CoreDegree2
{
    public class OutScreenDegree2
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

        /// <summary>
        /// Marker row under the digits; DrawPreE and DrawDegree give image 141 only to the cell at
        /// the dot position and 131 to all others.
        /// </summary>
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

        /// <summary>
        /// The cell arrays are indexed right to left: arrayR[0] is r0, which receives the last
        /// character of a drawn string.
        /// </summary>
        public LCDPictureBox[] arrayR;
        public LCDPictureBox[] arrayRm;
        public LCDPictureBox[] arrayExp;

        /// <summary>
        /// Engineering exponent currently shown by DrawEngUp and DrawEngDown; -1 means none yet.
        /// </summary>
        private int iEng;

        private CmplxNumber mAns;
        /// <summary>
        /// Setting ans resets iEng, so engineering stepping restarts from the new value's own
        /// exponent.
        /// </summary>
        private CmplxNumber ans
        {
            set
            {
                iEng = -1;
                mAns = value;
            }
            get
            {
                return mAns;
            }
        }
    
        /// <summary>
        /// The part of ans currently drawn; every toggle method re-renders this.
        /// </summary>
        private Fraction value;

        private bool inImage;

        /// <summary>
        /// Setting Im chooses which part of ans goes into value. When ans is in Real/Image form
        /// (inDaiSo 1, or -1 with Configure.CmplxDS) it picks Image or Real, shows iP for the
        /// imaginary part and hides angleP. Otherwise it picks Angle or Edge and shows angleP for
        /// the angle. ans must be set first.
        /// </summary>
        public bool Im
        {
            set
            {
                inImage = value;
                if (ans.inDaiSo == 1 || (Configure.CmplxDS && ans.inDaiSo == -1))
                {
                    iP.Visible = value;
                    if (angleP.Visible) angleP.Visible = false;
                    if (value) this.value = ans.Image; else this.value = ans.Real;
                }
                else
                {
                    angleP.Visible = value;
                    if (value) this.value = ans.Angle; else this.value = ans.Edge;
                }
            }
            get
            {
                return inImage;
            }
        }

        /// <summary>
        /// Form currently drawn; the toggle methods read it to decide which form to switch to.
        /// </summary>
        private NumberStatus inNumberStatus;

        /// <summary>
        /// Takes the shared boxes from OutScreen and builds the index arrays; nothing is drawn
        /// until Draw.
        /// </summary>
        public OutScreenDegree2()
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

            arrayR = new LCDPictureBox[11] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9 ,r10};
            arrayRm = new LCDPictureBox[10] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCDPictureBox[3] { exp0, exp1, exp2 };
        }

        /// <summary>
        /// Redraws the last ans through Draw(CmplxNumber).
        /// </summary>
        public void refresh()
        {
            Draw(ans);
        }

        /// <summary>
        /// Stores x, which resets engineering stepping, then picks the part to show. In Real/Image
        /// form it shows the imaginary part only when the real part is zero and the imaginary part
        /// is not, and shows riP only when both parts are nonzero. In Edge/Angle form it always
        /// shows the edge, with riP when edge and angle are both nonzero. The format follows:
        /// degree text of the real part when inDegree is 1 in Real/Image form, fraction text when
        /// value can be drawn as one, and decimal otherwise.
        /// </summary>
        public void Draw(CmplxNumber x)
        {
            ans = x;
            if (ans.inDaiSo == 1 || (Configure.CmplxDS && ans.inDaiSo == -1))//daiso == true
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
                {
                    Im = false;
                }
                riP.Visible =  ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
            }
            else//daiso == false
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
        /// Makes the same choices as Draw(CmplxNumber) for the value stored in
        /// StaMemoryDegree2.Ans, except that Real/Image form here needs Configure.CmplxDS together
        /// with any nonzero inDaiSo.
        /// </summary>
        public void Draw()
        {
            value = ((CmplxNumber)(InternalProcess.StaMemoryDegree2.Ans)).Real;
            ans = (CmplxNumber)(InternalProcess.StaMemoryDegree2.Ans);
            if ((Configure.CmplxDS && ans.inDaiSo!=0))//daiso == true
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
                {
                    Im = false;
                }
                riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
            }
            else//daiso == false
            {
                Im = false;
                riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }
            if ((Configure.CmplxDS && ans.inDaiSo!=0))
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
        /// Toggles between decimal and fraction. From decimal it draws value as a fraction, or else
        /// the fraction that TryToParseFraction finds for it. If neither works it returns and the
        /// status stays decimal. From any other status it draws decimal.
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction temp = default(Fraction);
                if (value.CanDrawFraction)
                    DrawFraction(value);
                else if(value.TryToParseFraction(ref temp))
                        DrawFraction(temp);
                else 
                    return;
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else
            {
                DrawNotFraction(value);
                inNumberStatus = NumberStatus.ThapPhan;
            }
        }

        /// <summary>
        /// Toggles the two fraction layouts. From ABC it draws with isDC true and records DC; from
        /// any other status it draws with isDC false and records ABC. A value that cannot be shown
        /// or parsed as a fraction leaves the screen and the status unchanged.
        /// </summary>
        public void DrawABCDC()
        {
            Fraction temp = default(Fraction);
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (value.CanDrawFraction)
                    DrawFraction(value, true);
                else if (value.TryToParseFraction(ref temp))
                        DrawFraction(temp, true);
                else
                    return;
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (value.CanDrawFraction)
                    DrawFraction(value, false);
                else if (value.TryToParseFraction(ref temp))
                    DrawFraction(temp, false);
                else
                    return;
                inNumberStatus = NumberStatus.ABC;
            }
        }

        /// <summary>
        /// Shows value with the engineering exponent raised by 3. The first call after a new ans
        /// only records the value's own exponent in iEng and draws it. Later calls divide the
        /// mantissa by 10^(iEng - exponent): for example, mantissa 1.234 with exponent +003 and
        /// iEng going to 6 gives 0.001234 drawn with +006. If the scaled text would need its own
        /// exponent, iEng is put back and nothing is redrawn.
        /// </summary>
        public void DrawEngUp()
        {
            string maxtrix = value.ConvertToEng(Configure.DisplayInteger);
            string _st1;
            string[] _temp = maxtrix.Split('E');
            string _st2;
            string _fraction;
            _st1 = _temp[0];
            _st1 = normalizeStringNumber(_st1);
            // This is the exponent used when ConvertToEng returns no E part.
            _st2 = "+000";
            if (_temp.Length == 2) _st2 = _temp[1];
            if (iEng == -1)
            {
                iEng = Convert.ToInt32(_st2);
            }
            else
            {
                int _temp1;
                int _temp2;
                string _temp4;
                iEng += 3;
                _temp1 = Convert.ToInt32(_st2);
                _temp2 = iEng - _temp1;
                // The target exponent is still below the value's own. The extra +3 cancels the -3
                // that DrawEngDown starts with, so that method draws at the new iEng by scaling
                // the mantissa up instead.
                if (_temp2 < 0)
                {
                    iEng += 3;
                    DrawEngDown();
                    return;
                }
                _fraction = ((Fraction)Convert.ToDouble(_st1) / MathFraction.Pow((Fraction)10d, (Fraction)(double)_temp2)).ConvertToIntegerString(22);
                _temp = _fraction.Split('E');
                if (_temp.Length == 1 || (_temp.Length == 2 && _temp[1] == ""))
                {
                    _st1 = _temp[0];
                    _st1 = normalizeStringNumber(_st1);
                    _temp1 = iEng;
                    _temp4 = "";
                    // Exponent text is a sign and three digits; for example, 6 gives +006 and -12
                    // gives -012.
                    if (Math.Abs(_temp1) < 10)
                        _temp4 = "00" + (Math.Abs(_temp1)).ToString();
                    else
                        if (Math.Abs(_temp1) < 100)
                            _temp4 = "0" + (Math.Abs(_temp1)).ToString();
                        else
                            _temp4 = (Math.Abs(_temp1)).ToString();
                    if (_temp1 < 0) _temp4 = "-" + _temp4; else _temp4 = "+" + _temp4;
                    _st2 = _temp4;
                }
                else
                {
                    iEng -= 3;
                    return;
                }
            }
            DrawPreE(_st1);
            DrawPostEEng(_st2);
        }

        /// <summary>
        /// Mirror of DrawEngUp: lowers iEng by 3 and multiplies the mantissa by 10^(exponent -
        /// iEng). For example, mantissa 1.234 with exponent +003 and iEng going to 0 gives 1234
        /// with +000. When the target is above the value's own exponent it hands off to DrawEngUp
        /// with a compensating -3. Here the scaled text is formatted with Configure.DisplayInteger,
        /// and any E in it makes the step revert.
        /// </summary>
        public void DrawEngDown()
        {
            string maxtrix = value.ConvertToEng(Configure.DisplayInteger);
            string _st1;
            string[] _temp = maxtrix.Split('E');
            string _st2;
            string _fraction;
            _st1 = _temp[0];
            _st1 = normalizeStringNumber(_st1);
            _st2 = "+000";
            if (_temp.Length == 2) _st2 = _temp[1];
            if (iEng == -1)
            {
                iEng = Convert.ToInt32(_st2);
            }
            else
            {
                int _temp1;
                int _temp2;
                string _temp4;
                iEng -= 3;
                _temp1 = Convert.ToInt32(_st2);
                _temp2 = _temp1 - iEng;
                if (_temp2 < 0)
                {
                    iEng -= 3;
                    DrawEngUp();
                    return;
                }
                _fraction = ((Fraction)Convert.ToDouble(_st1) * MathFraction.Pow((Fraction)10d, (Fraction)(double)_temp2)).ConvertToIntegerString(Configure.DisplayInteger);
                _temp = _fraction.Split('E');
                if (_temp.Length == 1)
                {
                    _st1 = _temp[0];
                    _st1 = normalizeStringNumber(_st1);
                    _temp1 = iEng;
                    _temp4 = "";
                    if (Math.Abs(_temp1) < 10)
                        _temp4 = "00" + (Math.Abs(_temp1)).ToString();
                    else
                        if (Math.Abs(_temp1) < 100)
                            _temp4 = "0" + (Math.Abs(_temp1)).ToString();
                        else
                            _temp4 = (Math.Abs(_temp1)).ToString();
                    if (_temp1 < 0) _temp4 = "-" + _temp4; else _temp4 = "+" + _temp4;
                    _st2 = _temp4;
                }
                else
                {
                    iEng += 3;
                    return;
                }
            }
            DrawPreE(_st1);
            DrawPostEEng(_st2);
        }

        /// <summary>
        /// Toggles between degree and decimal; when value cannot be drawn as degrees, the screen
        /// and the status stay as they are.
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
        /// Flips Im, which swaps value to the other part of ans and updates iP or angleP, then
        /// redraws. It uses degree text of the real part when inDegree is 1 and the real part is
        /// now shown, and fraction or decimal otherwise. riP is recomputed from both parts when
        /// value is nonzero, with Configure.CmplxDS alone picking which pair; when value is zero,
        /// riP is forced visible.
        /// </summary>
        public void DrawReIm()
        {      
            Im = !Im;//bien image phai dc gan bang ket qua image tra ve

            if (ans.inDegree == 1 && !Im)
            {
                value = ans.Real;
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else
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

            if (value != Fraction.num0)
            {
                if (Configure.CmplxDS) riP.Visible = ans.Image != Fraction.num0 && ans.Real != Fraction.num0;
                else riP.Visible = ans.Angle != Fraction.num0 && ans.Edge != Fraction.num0;
            }
            else
            {
                riP.Visible = true;
            }
        }

        /// <summary>
        /// Writes value's degree text into the digit cells and puts the marker under the cell index
        /// returned as the dot position.
        /// </summary>
        public void DrawDegree()
        {
            int[] output = new int[11];
            int t = transToScreenOutputDegree(value.ConvertToDegree(), ref output);

            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            for (int i = 0; i < 10; i++)
            {
                if (i == t)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }

        /// <summary>
        /// Maps one character to a digit-cell image: '0' to '9' give 1 to 10. A minus gives 135 in
        /// the leftmost cell (vt 10) and 138 elsewhere. Callers deal with dots, '|' and backticks
        /// before reaching here.
        /// </summary>
        private int changeNumberToID(char st, int vt)
        {
            if (st != '-')
            {
                return 1 + st - '0';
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
        /// Keeps at most 10 significant characters, not counting the dot and minus, and always
        /// leaves a dot. In Norm (20 and up), trailing zeros are stripped, so
        /// "12.500" becomes "12.5".
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            // The scan stops after the tenth digit; minus signs and dots are not counted, so the
            // kept text can be up to 12 characters.
            string _st = "";
            int s = 0;
            int dd = 0;
            while (s < st.Length && dd < 10)
            {
                if (st[s] != '.' && st[s] != '-') dd++;
                s++;
            }
            if (s < st.Length) _st = st.Remove(s);
            else _st = st;
            // The appended dot also stops the zero-stripping loop below before it can empty the
            // string: "12.000" ends as "12.".
            if (!_st.Contains(".")) _st += ".";
            if (Configure.DisplayInteger >= 20)
            {
                while (_st[_st.Length - 1] == '0')
                    _st = _st.Remove(_st.Length - 1);
            }
            return _st;
        }

        /// <summary>
        /// Example: "12.34" with key '.' gives 2; a missing key gives -1.
        /// </summary>
        public static int stringChar(string st, char key)//trả vị trí tính từ cuối chuỗi!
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
            if (i < n)
                return n - i - 1;
            else
                return -1;
        }

        /// <summary>
        /// Removes the first dot from st and returns how many characters followed it, or 0 when
        /// there is none; for example, "12.34" becomes "1234" and 2 is returned.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int a = stringChar(st, '.');
            if (a >= 0)
            {
                int n = st.Length;
                char[] charr = st.ToCharArray();
                for (int i = n - 1 - a; i < n - 1; i++)
                {
                    charr[i] = charr[i + 1];
                }
                charr[n - 1] = '\0';
                st = new string(charr, 0, n - 1);
            }
            else
            {
                a = 0;
            }
            return a;
        }

        /// <summary>
        /// Drops the dot and writes the characters right-aligned, last character at index 0. Unused
        /// cells n..9 get 136, and cell 10 gets 137 when free. The returned count of characters
        /// after the dot becomes the marker index, so the marker sits under the last integer digit:
        /// "12.34" puts it under the 2. More than 11 characters after the dot is removed would run
        /// past output; normalizeStringNumber keeps DrawPreE's input within that.
        /// </summary>
        private int transToScreenOutputNotFaction(string st, ref int[] output)//tra ve vi tri dau cham;
        {
            int t = whereDot(ref st);

            int n = st.Length;
            for (int i = n - 1; i >= 0; i--)
            {
                output[n - 1 - i] = changeNumberToID(st[i], n - 1 - i);
            }
            if (n < 10)
            {
                for (int i = n; i < 10; i++)
                    output[i] = 136;
            }
            if (n < 11)
                output[10] = 137;

            return t;
        }

        /// <summary>
        /// Same right-aligned layout for fraction text, with each '|' separator drawn as image 142
        /// and no dot handling.
        /// </summary>
        private void transToScreenOutput(string fraction, ref int[] output)
        {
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
            if (n < 10)
            {
                for (int i = n; i < 10; i++)
                    output[i] = 136;
            }
            if (n < 11)
                output[10] = 137;
        }

        /// <summary>
        /// Like transToScreenOutputNotFaction but for degree text: it returns the count of
        /// characters after the dot, removes the dots, and draws each backtick as image 161.
        /// </summary>
        private int transToScreenOutputDegree(string st, ref int[] output)//tra ve vi tri dau cham;
        {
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
            {
                for (int i = n; i < 10; i++)
                    output[i] = 136;
            }
            if (n < 11)
                output[10] = 137;
            return t;
        }

        /// <summary>
        /// Fills the three exponent cells from a sign-plus-three-digit string. Cell 2 holds the
        /// sign (140 for a minus, 139 otherwise), and cells 1 and 0 take the characters at index 2
        /// and 3 as 11 + digit, so "-012" gives cells 2, 1, 0 the values 140, 12, 13. Only those
        /// two digits are read. An empty string gives 132, 132, 139.
        /// </summary>
        private void transToScreenOutputE(string st, ref int[] output)
        {
            int n = st.Length;
            if (n == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
            }
            else
            {
                if (st[0] != '-') output[2] = 139;
                else output[2] = 140;
                for (int i = 2; i < 4; i++)
                    output[3 - i] = 11 + st[i] - '0';
            }
        }

        /// <summary>
        /// Draws x as fraction text, passing Configure.PhanSo != 0 as the ConvertToString flag,
        /// then clears the exponent through DrawPostE and blanks every marker cell. DrawPostE("")
        /// still shows +000 when Configure.DisplayInteger is from 10 to 19.
        /// </summary>
        public void DrawFraction(Fraction x)//x phai rut gon truoc
        {
            string maxtrix = x.ConvertToString(Configure.PhanSo!=0);
            int[] output = new int[11];
            transToScreenOutput(maxtrix, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            DrawPostE("");

            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }

        //p = false: tra ve theo kieu decimal,true: tra ve theo kieu ABC/D/C
        public void DrawFraction(Fraction x,bool isDC)
        {
            // Same as DrawFraction(x), but the caller chooses the ConvertToString flag; DrawABCDC
            // uses this to switch layouts.
            string maxtrix = x.ConvertToString(isDC);
            int[] output = new int[11];
            transToScreenOutput(maxtrix, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            DrawPostE("");

            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
        }

        /// <summary>
        /// Maps engineering exponents from -15 to 12, in steps of 3, to image IDs 166 to 174; any
        /// other value also gives 174.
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
                default:
                    return 174;
            }
        }

        /// <summary>
        /// Draws x in the form ConvertToEng gives, then sets the unit indicator. For a nonzero
        /// exponent from -15 to 12 it shows convertToEng's image in Screen.e11 and enables Eng in
        /// Configure; outside that range it disables Eng. An exponent of 0 leaves both untouched.
        /// </summary>
        public void DrawEng(Fraction x)
        {
            string maxtrix = x.ConvertToEng(Configure.DisplayInteger);
            string _st1;
            string[] _temp = maxtrix.Split('E');
            string _st2;
            _st1 = _temp[0];
            _st1 = normalizeStringNumber(_st1);
            _st2 = "+000";
            if (_temp.Length == 2) _st2 = _temp[1];
            DrawPreE(_st1);
            DrawPostE(_st2);
            int _temp1 = Convert.ToInt32(_st2);
            if (_temp1 != 0)
            {
                if (_temp1 < -15 || _temp1 > 12)
                {
                    Configure.disableEng();
                }
                else
                {
                    Screen.e11.Image = convertToEng(_temp1);
                    Screen.e10.Image = 127;
                    Configure.enableEng();
                }
            }
        }

        /// <summary>
        /// Decimal drawing: in Eng mode it goes through DrawEng. Otherwise it splits
        /// ConvertToIntegerString's text at E into a normalized mantissa and an exponent, which is
        /// empty when there is none.
        /// </summary>
        public void DrawNotFraction(Fraction x)
        {
            if (Configure.Eng)
            {
                DrawEng(x);
            }
            else
            {
                string maxtrix = x.ConvertToIntegerString(Configure.DisplayInteger);
                string[] _temp = maxtrix.Split('E');
                string _st1;
                string _st2;
                _st1 = _temp[0];
                _st1 = normalizeStringNumber(_st1);
                _st2 = "";
                if (_temp.Length == 2) _st2 = _temp[1];
                DrawPreE(_st1);
                DrawPostE(_st2);
            }
        }

        /// <summary>
        /// Draws the exponent part, where "+000" counts as no exponent. When
        /// Configure.DisplayInteger is from 10 to 19, an empty exponent is turned back into "+000"
        /// so one is always shown. x10 gets image 183 when there is an exponent and 184 otherwise,
        /// and it is hidden in Eng mode.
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
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = output[i];
            }
        }

        /// <summary>
        /// Exponent drawing for the engineering steppers, with no +000 rule; x10's visibility is
        /// left as it is.
        /// </summary>
        public void DrawPostEEng(string st2)
        {
            int[] output = new int[11];
            transToScreenOutputE(st2, ref output);
            if (st2 != "")
                x10.Image = 183;
            else
                x10.Image = 184;
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = output[i];
            }
        }

        /// <summary>
        /// Draws a mantissa string into the digit cells and puts the marker at the index that
        /// transToScreenOutputNotFaction returns for the dot.
        /// </summary>
        public void DrawPreE(string st1)
        {
            int[] output = new int[11];
            int t = transToScreenOutputNotFaction(st1, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            for (int i = 0; i < 10; i++)
            {
                if (i == t)
                    arrayRm[i].Image = 141;
                else
                    arrayRm[i].Image = 131;
            }
        }
    }
}
