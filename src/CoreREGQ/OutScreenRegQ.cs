using System;
using System.Collections.Generic;
using MIVIREX.Config;
using MIVIREX.Exceptions;
using MIVIREX.LCD;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreREGQ.InternalProcess;
namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Renders a Fraction on the lower LCD row: eleven digit cells, ten separator cells between
    /// them, and a three-cell exponent.
    /// </summary>
    public class OutScreenRegQ
    {
        public LCDPictureBox r10, r9, r8, r7, r6, r5, r4, r3, r2, r1, r0;
        public LCDPictureBox r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m;
        public LCDPictureBox x10, exp1, exp0,exp2, angleP, riP, iP;
        public LCDPictureBox[] arrayR;
        public LCDPictureBox[] arrayRm;
        public LCDPictureBox[] arrayExp;
        private Fraction ans;
        private NumberStatus inNumberStatus;
        public OutScreenRegQ()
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
            // Index 0 is the rightmost cell; strings are written from their last character
            // backwards.
            arrayR = new LCDPictureBox[11] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
            arrayRm = new LCDPictureBox[10] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCDPictureBox[3] { exp0, exp1, exp2 };

        }
        /// <summary>
        /// Redraws the last value shown, resetting the display mode to the default for that value.
        /// </summary>
        public void refresh()
        {
            Draw(ans);
        }
        public void Draw()
        {
            ans = StaMemoryRegQ.Ans;
            if (ans.inDegree == 1)
            {
                DrawDegree();
                inNumberStatus = NumberStatus.Degree;
            }
            else if (ans.CanDrawFraction)
            {
               
                DrawFraction(ans);
                // The fraction mode is derived from Configure.PhanSo by offset 1, so NumberStatus
                // must list the fraction modes in step with PhanSo values.
                inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
            }
            else{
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
            else
            {
                if (ans.CanDrawFraction)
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
        }
        /// <summary>
        /// Toggles between the two fraction layouts; if the value cannot be shown or parsed as a
        /// fraction, nothing is drawn and the mode stays unchanged.
        /// </summary>
        public void DrawABCDC()
        {
            Fraction newAns; newAns = new Fraction();
            if (inNumberStatus == NumberStatus.ABC)
            {
                if (ans.CanDrawFraction)
                    DrawFraction(ans,true);
                else
                    if (ans.TryToParseFraction(ref newAns))
                        DrawFraction(newAns,true);
                    else return;
                inNumberStatus = NumberStatus.DC;
            }
            else
            {
                if (ans.CanDrawFraction)
                    DrawFraction(ans,false);
                else
                    if (ans.TryToParseFraction(ref newAns))
                        DrawFraction(newAns,false);
                    else return;
                inNumberStatus = NumberStatus.ABC;
            }
        }
        
        /// <summary>
        /// Toggles decimal and fraction; a value with no fraction form stays in decimal.
        /// </summary>
        public void DrawThapPhanPhanSo()
        {
            if (inNumberStatus == NumberStatus.ThapPhan)
            {
                Fraction newAns; newAns = new Fraction();
                if  (ans.CanDrawFraction)
                    DrawFraction(ans);
                else
                    if (ans.TryToParseFraction(ref newAns))
                        DrawFraction(newAns);
                else return;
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
            if (inNumberStatus == NumberStatus.Degree)
            {
                DrawNotFraction(ans);
                inNumberStatus = NumberStatus.ThapPhan;
            }
            else
            {
                // Switches to degree form only when the value allows it, otherwise the current
                // display is kept.
                if (ans.CanDrawDegree)
                    DrawDegree();
                else return;
                inNumberStatus = NumberStatus.Degree;
            }
        }
        public void DrawFraction(Fraction x)
        {
            String st = x.ConvertToString((Configure.PhanSo != 0));
            int[] output = new int[11];
            transToScreenOutput(st, ref output);

            //Hien ket qua ra man hinh 

            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            // An empty exponent clears the exponent cells and turns the x10 marker off.
            DrawPostE("");

            for (int j = 0; j < 10; j++)
            {
                // 131 is the blank separator; fractions use no decimal point.
                arrayRm[j].Image = 131;
            }
        }
        public void DrawFraction(Fraction x, bool isDC)
        {
            String st = x.ConvertToString(isDC);
            int[] output = new int[11];
            transToScreenOutput(st, ref output);

            //Hien ket qua ra man hinh 

            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            DrawPostE("");

            for (int j = 0; j < 10; j++)
            {
                arrayRm[j].Image = 131;
            }
        }
        /// <summary>
        /// Maps an engineering exponent to its prefix glyph; any exponent outside the listed
        /// multiples of three falls back to the glyph for 12.
        /// </summary>
        public int convertToEng(int k)
        {
            switch(k)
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
        
        public void DrawEng(Fraction x)
        {
            String st = x.ConvertToEng(Configure.DisplayInteger);
            String[] tes = st.Split('E');
            String pre = tes[0];
            pre = normalizeStringNumber(pre);
            String post = "+000";
            if (tes.Length ==2) 
                post = tes[1];
            DrawPreE(pre);
            DrawPostE(post);
            // The exponent text carries a sign, e.g. "-06" parses to -6 and gives glyph 169.
            int p = Convert.ToInt32(post);
            if ( p != 0)
            {
                // Exponents outside -15..12 have no prefix glyph, so engineering mode is switched
                // off.
                if (p < -15 || p > 12)
                    Configure.disableEng();
                else
                {
                    Screen.e11.Image = convertToEng(p);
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
                String st = x.ConvertToIntegerString(Configure.DisplayInteger);
                String[] tes = st.Split('E');
                String pre = tes[0];
                pre = normalizeStringNumber(pre);
                String post = "";
                if (tes.Length == 2)
                    post = tes[1];
                DrawPreE(pre);
                DrawPostE(post);
            }

        }
        private int changeNumberToID(char st, int vt)
        {
            if (st != '-')
            {
                // Digits '0'..'9' map to image ids 1..10, e.g. '7' gives 8.
                return 1 + st - '0';
            }
            else
            {
                // A minus sign uses a different glyph in the leftmost cell (position 10) than
                // elsewhere.
                if (vt != 10)
                    return 138;
                else
                    return 135;
            }
        }
        /// <summary>
        /// Returns how many characters follow the first occurrence of key, e.g. "12.345" with '.'
        /// gives 3; -1 when absent.
        /// </summary>
        public static int stringChar(String st, char key)
        {
            int i = 0;
            int l = st.Length;
            while (i < l)
            {
                if (st[i] == key)
                {
                    break;
                }
                i++;
            }
            if (i < l)
                return (l - i - 1);
            else
                return -1;
        }
 

        /// <summary>
        /// Removes the decimal point from st and returns the count of digits that followed it, e.g.
        /// "12.345" becomes "12345" and returns 3; 0 when there is no point.
        /// </summary>
        public static int whereDot(ref String st)
        {
            int i = stringChar(st, '.');
            if (i >= 0)
            {
                int l = st.Length;
                Char[] ar = st.ToCharArray();
                for (int j = l - 1 - i; j < l - 1; j++)
                {
                    ar[j] = ar[j + 1];
                }
                ar[l - 1] = '\0';
                st = new String(ar,0,l-1);
            }
            else
            {
                i = 0;
            }
            return i;
        }
        /// <summary>
        /// Keeps at most ten digits (points and minus signs are not counted) and always ends with a
        /// point.
        /// </summary>
        private String normalizeStringNumber(String st)
        {
            String st1 = "";
            int i = 0;
            int j = 0;
            while ((i < st.Length) && (j < 10))
            {
                if (st[i] != '.' && st[i] != '-') j++;
                i++;
            }
            if (i < st.Length)
                st1 = st.Remove(i);
            else
                st1 = st;
            if (!st1.Contains("."))
                st1 += ".";
            // In Norm (20 and up) trailing zeros are trimmed; the loop stops at the
            // point that was ensured above, so it cannot empty the string.
            if (Configure.DisplayInteger >= 20)
            {
                while (st1[st1.Length - 1] == '0')
                    st1 = st1.Remove(st1.Length - 1);
            }
            return st1;
        }
        private void transToScreenOutput(String fraction, ref int[] output)
        {
            // Callers must pass at most 11 characters, since output has eleven cells.
            int leng = fraction.Length;
            for (int i = leng - 1; i >= 0; i--)
            {
                if (fraction[i] != '|')
                {
                    output[leng - 1 - i] = changeNumberToID(fraction[i], leng - 1 - i);
                }
                else
                {
                    output[leng - 1 - i] = 142;
                }
            }
            // Unused cells are blanked (136), and the eleventh cell gets 137 when the string does
            // not reach it.
            if (leng < 10)
            {
                for (int i = leng; i < 10; i++) output[i] = 136;
            }
            if (leng < 11) output[10] = 137;
        }
        private void transToScreenOutputE(String st, ref int[] output)
        {
            int leng = st.Length;
            if (leng == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
             }
            else
            {
                if (st[0] != '-') output[2] = 139;
                else output[2] = 140;
                // Reads st[2] and st[3] only, so a non-empty exponent needs at least four
                // characters, sign first, e.g. "+012" puts 1 and 2 in cells 1 and 0.
                for    (int i = 2; i < 4; i++)
                    output[3-i] = 11 + st[i] - '0';
            }
           
                
        }
        private int transToScreenOutputNotFaction(String st, ref int[] output)
        {
            int vt = whereDot(ref st);
            int leng = st.Length;//whereDot removes '.'
            for (int i = leng - 1; i >= 0; i--)
            {
                    output[leng - 1 - i] = changeNumberToID(st[i], leng - 1 - i);

            }
            if (leng < 10)
            {
                for (int i = leng; i < 10; i++) output[i] = 136;
            }
            if (leng < 11) output[10] = 137;
            return vt;
        }
        private int transToScreenOutputDegree(String st, ref int[] output)
        {
            // Number of characters after the point, counted before the point is removed; with no
            // point IndexOf is -1 and this equals the full length.
            int vt = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");
            int leng = st.Length;
            for (int i = leng - 1; i >= 0; i--)
            {
                if (st[i] != '`')
                {
                    output[leng - 1 - i] = changeNumberToID(st[i], leng - 1 - i);
                }
                else
                {
                    // The backtick marks the degree separator and draws glyph 161.
                    output[leng - 1 - i] = 161;
                }
            }
            if (leng < 10)
            {
                for (int i = leng; i < 10; i++) output[i] = 136;
            }
            if (leng < 11) output[10] = 137;
            return vt;
        }
        public void DrawPostE(String st2)
        {
            if (st2 == "+000") st2 = "";
            // With DisplayInteger in 10..19 the exponent is always shown, as "+000" if none
            // exists.
            if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger >= 10)
            {
                st2 = "+000";
            }
            int[] output = new int[11];
            transToScreenOutputE(st2, ref output);
            if (st2 != "")
                x10.Image = 183; else x10.Image = 184;
            x10.Visible = !Configure.Eng;
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = output[i];
            }
        }
        public void DrawPreE(String st1)
        {
            int[] output = new int[11];
            int vt = transToScreenOutputNotFaction(st1, ref output);



            //Hien ket qua ra man hinh 

            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            for (int j = 0; j < 10; j++)
            {
                // The decimal point is lit in the separator cell whose index equals the number of
                // fractional digits.
                if (j == vt)
                    arrayRm[j].Image = 141;
                else
                    arrayRm[j].Image = 131;
            }
        }
        public void DrawDegree()
        {
            int[] output = new int[11];
            int vt = transToScreenOutputDegree(ans.ConvertToDegree(), ref output);



            //Hien ket qua ra man hinh 

            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            for (int j = 0; j < 10; j++)
            {
                if (j == vt)
                    arrayRm[j].Image = 141;
                else
                    arrayRm[j].Image = 131;
            }
        }
    }
}
