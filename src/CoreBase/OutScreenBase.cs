using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIVIREX.CoreBase.InternalProcess;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreBase
{
    /// <summary>
    /// Draws values on the simulated LCD by setting glyph ids on picture boxes held by
    /// DisplayScreen.OutScreen.
    /// </summary>
    public class OutScreenBase
    {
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

        public LCD.LCDPictureBox x10;
        public LCD.LCDPictureBox exp1;
        public LCD.LCDPictureBox exp0;
        public LCD.LCDPictureBox exp2;
        public LCD.LCDPictureBox angleP;
        public LCD.LCDPictureBox riP;
        public LCD.LCDPictureBox iP;

        

        /// <summary>
        /// Index 0 is the rightmost cell; the transToScreenOutput helpers fill from the right, so
        /// arrayR[10] is the leftmost of 11 digit cells.
        /// </summary>
        public LCD.LCDPictureBox[] arrayR;
        /// <summary>
        /// One decimal-point mark per digit cell except the leftmost; the index matches arrayR.
        /// </summary>
        public LCD.LCDPictureBox[] arrayRm;
        public LCD.LCDPictureBox[] arrayExp;

        private int iEng;
        private BaseNumber mAns;
        private NumberStatus inNumberStatus;
        //=============================================

        public OutScreenBase()
        {
            r9m = MIVIREX.DisplayScreen.OutScreen.r9m;
            r8m = MIVIREX.DisplayScreen.OutScreen.r8m;
            r7m = MIVIREX.DisplayScreen.OutScreen.r7m;
            r6m = MIVIREX.DisplayScreen.OutScreen.r6m;
            r5m = MIVIREX.DisplayScreen.OutScreen.r5m;
            r4m = MIVIREX.DisplayScreen.OutScreen.r4m;
            r3m = MIVIREX.DisplayScreen.OutScreen.r3m;
            r2m = MIVIREX.DisplayScreen.OutScreen.r2m;
            r1m = MIVIREX.DisplayScreen.OutScreen.r1m;
            r0m = MIVIREX.DisplayScreen.OutScreen.r0m;

            r10 = MIVIREX.DisplayScreen.OutScreen.r10;
            r9 = MIVIREX.DisplayScreen.OutScreen.r9;
            r8 = MIVIREX.DisplayScreen.OutScreen.r8;
            r7 = MIVIREX.DisplayScreen.OutScreen.r7;
            r6 = MIVIREX.DisplayScreen.OutScreen.r6;
            r5 = MIVIREX.DisplayScreen.OutScreen.r5;
            r4 = MIVIREX.DisplayScreen.OutScreen.r4;
            r3 = MIVIREX.DisplayScreen.OutScreen.r3;
            r2 = MIVIREX.DisplayScreen.OutScreen.r2;
            r1 = MIVIREX.DisplayScreen.OutScreen.r1;
            r0 = MIVIREX.DisplayScreen.OutScreen.r0;
            exp0 = MIVIREX.DisplayScreen.OutScreen.exp0;
            exp1 = MIVIREX.DisplayScreen.OutScreen.exp1;
            exp2 = MIVIREX.DisplayScreen.OutScreen.exp2;
            x10 = MIVIREX.DisplayScreen.OutScreen.x10;
            angleP = MIVIREX.DisplayScreen.OutScreen.angleP;
            riP = MIVIREX.DisplayScreen.OutScreen.riP;
            iP = MIVIREX.DisplayScreen.OutScreen.iP;
            //======================================
            arrayR = new LCD.LCDPictureBox[] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
            arrayRm = new LCD.LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
            arrayExp = new LCD.LCDPictureBox[] { exp0, exp1, exp2 };
        }

        private BaseNumber ans
        {
            get
            {
                return mAns;
            }
            // Every new value resets iEng to -1, so nothing carried from the previous number
            // applies to the new one.
            set
            {
                iEng = -1;
                mAns = value;
            }
        }
        public void refresh()
        {
            Draw(ans);
        }
        public void Draw()
        {
            ans = StaMemoryBase.Ans;
            DrawNumberInBase(ans);
        }
        public void Draw(BaseNumber x)
        {
            ans = x;
            DrawNumberInBase(x);
        }

        /// <summary>
        /// Toggles between the degree form and the decimal form of ans. If ans cannot be drawn in
        /// degrees, nothing is redrawn and the state stays as it was.
        /// </summary>
        public void DrawDegreeThapPhan()
        {
            if (inNumberStatus == NumberStatus.Degree)
            {
                DrawNotBaseNumber(ans);
                inNumberStatus = NumberStatus.ThapPhan;
                return;
            }
            if (ans.CanDrawDegree)
                DrawDegree();
            else
                return;
            inNumberStatus = NumberStatus.Degree;
        }


        public void DrawBaseNumber(BaseNumber x)
        {

            // A nonzero PhanSo setting asks ConvertToString for the alternate fraction form.
            String st = x.ConvertToString(Config.Configure.PhanSo != 0);
            int[] output = new int[11];
            transToScreenOutput(st, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            // A fraction never has an exponent, and every decimal mark is cleared with glyph 131.
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
            return;
        }
        public void DrawBaseNumber(BaseNumber x, bool isDC)
        {
            String st = x.ConvertToString(isDC);
            int[] output = new int[11];
            transToScreenOutput(st, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            DrawPostE("");
            for (int i = 0; i < 10; i++)
            {
                arrayRm[i].Image = 131;
            }
            return;
        }

        public void DrawNumberInBase(BaseNumber x)
        {
            String st = BaseNumber.ConvertInt32ToString(x.TuSo, Base.baseType);
            
            st = normalizeStringNumber(st);
            DrawPreE(st);

            // DrawNumberInBase leaves the '.' that normalizeStringNumber adds for DrawPreE to
            // strip.
            Base.baseType = Base.baseType;
        }
        /// <summary>
        /// Maps an exponent that is a multiple of three in the range -15..12 to its prefix glyph.
        /// Any other k, including 0, falls back to the glyph for 12.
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
            }
            return 174;
        }
        public void DrawEng(BaseNumber x)
        {
            String st = x.ConvertToEng(Config.Configure.DisplayInteger);

            String[] array = st.Split('E');
            String s1 = array[0];
            s1 = normalizeStringNumber(s1);
            String s2 = "+000";
            if (array.Length == 2)
                s2 = array[1];
            DrawPreE(s1);
            DrawPostE(s2);

            // s2 keeps its sign, so "-006" gives k = -6.
            int k = Convert.ToInt32(s2);
            if (k != 0)
            {
                // An exponent that has no prefix glyph turns Eng mode off instead of drawing a
                // prefix.
                if ((k < -15) || (k > 12))
                    Config.Configure.disableEng();
                else
        {
                    DisplayScreen.Screen.e11.Image = convertToEng(k);
                    DisplayScreen.Screen.e10.Image = 127;
                    Config.Configure.enableEng();
                }
        }
        }
        public void DrawNotBaseNumber(BaseNumber x)
        {
            if (Config.Configure.Eng)
            {
                DrawEng(x);
                return;
            }
            String st = x.ConvertToIntegerString(Config.Configure.DisplayInteger);

            // A number with an exponent comes back as mantissa 'E' exponent; without an 'E', s2
            // stays "" and the exponent cells are blanked.
            String[] array = st.Split('E');
       
            String s1 = array[0];
            s1 = normalizeStringNumber(s1);

            String s2 = "";
            if (array.Length == 2)
                s2 = array[1];
            DrawPreE(s1);
            DrawPostE(s2);
        }

        //id cá»§a xá»­ lÃ½ sá»‘
        private int changeNumberToID(char st,int vt)
        {      
            // Lowercase hex digits use glyphs from 153 and decimal digits use 1..10. Any other
            // character is taken as a minus sign, and the glyph depends on whether it falls in the
            // leftmost cell (vt 10).
            if (st >= 'a' && st <= 'f')
            {
                return 153 + st - 'a';
            }
            else
                if (st >= '0' && st <= '9')
                {
                    return 1 + st - '0';
                }
                else
                {
                    //dáº¥u -
                    if (vt==10)
                    return 135;
                    else
                        return 138;
                }

        }

        /// <summary>
        /// Returns how many characters follow the first key, or -1 if key is absent. Example:
        /// "12.345" with '.' gives 6 - 2 - 1 = 3.
        /// </summary>
        public static int stringChar(string st, char key)
        {
            int i = 0;
            int n = st.Length;
            while (i < n)
            {
                if (st[i] == key)
                    break;
                i++;
            }
            if (i < n) return (n - i - 1);
            else return -1;
        }
        /// <summary>
        /// Removes the first '.' and returns the number of digits that were after it, or 0 if there
        /// was none. Example: "12.345" becomes "12345" and the result is 3.
        /// </summary>
        public static int whereDot(ref string st)
        {
            int d = stringChar(st, '.');
            if (d >= 0)
            {
                //abc.defghij => abcdefghij
                int k = st.Length;

                char[] ca = st.ToCharArray();
                // Shifts the characters after the dot left by one, starting at the dot's index
                // k-1-d.
                for (int i = k - 1 - d; i < k - 1; i++)
                {
                    ca[i] = ca[i + 1];
                }
                ca[k - 1] = '\0';
                st = new string(ca, 0, k - 1);
            }
            else
                //Khong co dáº¥u '.'
            {
                d = 0;
            }
            return d;
        }
        /// <summary>
        /// Cuts the string once 10 digits have been seen, since '.' and '-' take no cell. It also
        /// makes sure a '.' is present and strips trailing zeros. Example: "1.2500" gives "1.25"
        /// and "100" gives "100.".
        /// </summary>
        private string normalizeStringNumber(string st)
        {
            String s1 = "";
            int f = 0, c = 0;
            while ((f < st.Length) && (c < 10))
            {
                if ((st[f] != '.') && (st[f] != '-'))
                    c++;
                f++;
            }
            if (f < st.Length)
                s1 = st.Remove(f);
            else
                s1 = st;

            // The appended '.' stops the trailing-zero loop, so the zeros of an integer are kept.
            // It also means the loop can never empty the string.
            if (!s1.Contains("."))
                s1 += '.';
            while (s1[s1.Length - 1] == '0')
            {
                s1 = s1.Remove(s1.Length - 1);
            }
            return s1;
        }
        /// <summary>
        /// Writes characters right to left into output, so output[0] holds the last character.
        /// Unused cells 0..9 get the blank glyph 136, and cell 10 gets 137 when the text is shorter
        /// than 11 characters. A '|' becomes the fraction-bar glyph 142.
        /// </summary>
        private void transToScreenOutput(String fraction, ref int[] output)
        {
            int k = fraction.Length;
            for (int r = k - 1; r >= 0; r--)
            {
                if (fraction[r] != '|')
                {
                    output[k - 1 - r] = changeNumberToID(fraction[r], k - 1 - r);
                }
                else
                {
                    output[k - 1 - r] = 142;
                }
            }

            if (k < 10)
            {
                for (int i = k; i < 10; i++) output[i] = 136;
            }
            if (k < 11) output[10] = 137;
        }

        /// <summary>
        /// Expects a sign followed by three digits, as in "-012". Only st[2] and st[3] are drawn,
        /// with output[0] as the last digit and output[2] as the sign. An empty st blanks all three
        /// cells.
        /// </summary>
        private void transToScreenOutputE(string st, ref int[] output)
        {
            int k = st.Length;
            if (k == 0)
            {
                output[0] = 132;
                output[1] = 132;
                output[2] = 139;
                return;
            }
            if (st[0] != '-') output[2] = 139; else
                output[2] = 140;
            for (int i = 2; i < 4; i++)
                output[3 - i] = 11 + st[i] - '0';
        }

        /// <summary>
        /// Returns the position of the decimal mark, counted from the right and the same as the
        /// index into arrayRm.
        /// </summary>
        private int transToScreenOutputNotFaction(String st, ref int[] output)
        {


            //abc.defghij => abcdefghij
            int dots = whereDot(ref st);

            int k = st.Length;
            for (int r = k - 1; r >= 0; r--)
            {
                output[k - 1 - r] = changeNumberToID(st[r], k - 1 - r);
            }

            if (k < 10)
            {
                for (int i = k; i < 10; i++) output[i] = 136;
            }
            if (k < 11) output[10] = 137;
            return dots;
        }

        private int transToScreenOutputDegree(String st, ref int[] output)
        {
            //abc.defghij => abcdefghij
            int dots = st.Length - 1 - st.IndexOf('.');
            st = st.Replace(".", "");

            int k = st.Length;
            for (int r = k - 1; r >= 0; r--)
            {
                // The '`' separator in degree text has its own glyph, 161.
                if (st[r] != '`')
                {
                    output[k - 1 - r] = changeNumberToID(st[r], k - 1 - r);
                }
                else
                {
                    output[k - 1 - r] = 161;
                }

            }

            if (k < 10)
            {
                for (int i = k; i < 10; i++) output[i] = 136;
            }
            if (k < 11) output[10] = 137;
            return dots;
        }
        public void DrawPostE(String st2)
        {
            // "+000" means no exponent, so the x10 sign and the exponent cells are cleared.
            if (st2 == "+000") st2 = "";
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
        //Public for engMode
        public void DrawPostEEng(String st2)
        {
            int[] output = new int[11];
            transToScreenOutputE(st2, ref output);
            if (st2 != "") x10.Image = 183;
            else x10.Image = 184;
            for (int i = 0; i < 3; i++)
            {
                arrayExp[i].Image = output[i];
            }
        }
        public void DrawPreE(String st1)
        {
            int[] output = new int[11] ;
            int dots = transToScreenOutputNotFaction(st1, ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }
            
            for (int i = 0; i < 10; i++)
            {
                if (i == dots)
                {
                    // The Dot setting chooses between the two decimal-mark glyphs. Every other
                    // position gets the empty mark 131.
                    if (Config.Configure.Dot)
                        arrayRm[i].Image = 141;
                    else
                        arrayRm[i].Image = 189;
                    continue;
                }

                arrayRm[i].Image = 131;
            }
            return;
        }

        public void DrawDegree()
        {
            int[] output = new int[11];
            int dots = transToScreenOutputDegree(ans.ConvertToDegree(), ref output);
            for (int i = 0; i < 11; i++)
            {
                arrayR[i].Image = output[i];
            }

            for (int i = 0; i < 10; i++)
            {
                if (i == dots)
                {
                    if (Config.Configure.Dot)
                        arrayRm[i].Image = 141;
                    else
                        arrayRm[i].Image = 189;
                    continue;
                }

                arrayRm[i].Image = 131;
            }
            return;
        }



    }
}
