using System;
using MIVIREX.Memory;

namespace MIVIREX.DisplayScreen
{
    public static class Screen
    {
        public static EventHandler ClickHandler, TimerHandler;
        public static MIVIREX.LCD.LCDPictureBox e11, e10, e9, e8, e7, e6, e5, e4, e3, e2, e1, e0;
        public static MIVIREX.LCD.LCDPictureBox[] arrayE;
        public static MIVIREX.LCD.LCDPictureBox shiftP, alphaP, hypP, stoP, rclP,
            padLeftP, padRightP,
            UpP, DownP,
            eqnP, cmplxP, vctP, matP, sdP, regP,
            fixP, sciP, engP, rthP,
            mStatus;
        public static System.Windows.Forms.Timer timerCursor;

        public static int currentCursor;
        private static bool intervalCursor;

        internal static InputScreen inputScreen;

        public static void InitScreen(Form1 f)
        {
            ClickHandler = f.ClickHanlder;

            e0 = new LCD.LCDPictureBox(f.e0);
            e1 = new LCD.LCDPictureBox(f.e1);
            e2 = new LCD.LCDPictureBox(f.e2);
            e3 = new LCD.LCDPictureBox(f.e3);
            e4 = new LCD.LCDPictureBox(f.e4);
            e5 = new LCD.LCDPictureBox(f.e5);
            e6 = new LCD.LCDPictureBox(f.e6);
            e7 = new LCD.LCDPictureBox(f.e7);
            e8 = new LCD.LCDPictureBox(f.e8);
            e9 = new LCD.LCDPictureBox(f.e9);
            e10 = new LCD.LCDPictureBox(f.e10);
            e11 = new LCD.LCDPictureBox(f.e11);
            timerCursor = f.timerCursor;

            arrayE = new LCD.LCDPictureBox[12];
            arrayE[0] = e0;
            arrayE[1] = e1;
            arrayE[2] = e2;
            arrayE[3] = e3;
            arrayE[4] = e4;
            arrayE[5] = e5;
            arrayE[6] = e6;
            arrayE[7] = e7;
            arrayE[8] = e8;
            arrayE[9] = e9;
            arrayE[10] = e10;
            arrayE[11] = e11;

            shiftP = new LCD.LCDPictureBox(f.shiftP);
            alphaP = new LCD.LCDPictureBox(f.alphaP);
            hypP = new LCD.LCDPictureBox(f.hypP);
            rclP = new LCD.LCDPictureBox(f.rclP);
            stoP = new LCD.LCDPictureBox(f.stoP);
            sdP = new LCD.LCDPictureBox(f.sdP);
            regP = new LCD.LCDPictureBox(f.regP);
            mStatus = new LCD.LCDPictureBox(f.mStatus);

            padLeftP = new LCD.LCDPictureBox(f.padLeftP);
            padRightP = new LCD.LCDPictureBox(f.padRightP);

            UpP = new LCD.LCDPictureBox(f.UpP);
            DownP = new LCD.LCDPictureBox(f.DownP);

            eqnP = new LCD.LCDPictureBox(f.eqnP);
            cmplxP = new LCD.LCDPictureBox(f.cmplxP);
            vctP = new LCD.LCDPictureBox(f.vctP);
            matP = new LCD.LCDPictureBox(f.matP);

            fixP = new LCD.LCDPictureBox(f.fixP);
            sciP = new LCD.LCDPictureBox(f.sciP);
            engP = new LCD.LCDPictureBox(f.engP);
            rthP = new LCD.LCDPictureBox(f.rthP);

            // Glyph code drawn in the cursor cell on the visible blink phase.
            currentCursor = 133;
            inputScreen = new InputScreen();
            inputScreen.OnChange += new EventHandler(inputScreen_OnChange);
        }
        public static void OnShowLargeScreen(MIVIREX.LCD.LCD lcd)
        {
            e0.addSecondPic(lcd.e0);
            e1.addSecondPic(lcd.e1);
            e2.addSecondPic(lcd.e2);
            e3.addSecondPic(lcd.e3);
            e4.addSecondPic(lcd.e4);
            e5.addSecondPic(lcd.e5);
            e6.addSecondPic(lcd.e6);
            e7.addSecondPic(lcd.e7);
            e8.addSecondPic(lcd.e8);
            e9.addSecondPic(lcd.e9);
            e10.addSecondPic(lcd.e10);
            e11.addSecondPic(lcd.e11);

            shiftP.addSecondPic(lcd.shiftP);
            alphaP.addSecondPic(lcd.alphaP);
            hypP.addSecondPic(lcd.hypP);
            rclP.addSecondPic(lcd.rclP);
            stoP.addSecondPic(lcd.stoP);
            sdP.addSecondPic(lcd.sdP);
            regP.addSecondPic(lcd.regP);
            mStatus.addSecondPic(lcd.mStatus);
            padLeftP.addSecondPic(lcd.padLeftP);
            padRightP.addSecondPic(lcd.padRightP);

            UpP.addSecondPic(lcd.UpP);
            DownP.addSecondPic(lcd.DownP);

            eqnP.addSecondPic(lcd.eqnP);
            cmplxP.addSecondPic(lcd.cmplxP);
            vctP.addSecondPic(lcd.vctP);
            matP.addSecondPic(lcd.matP);

            fixP.addSecondPic(lcd.fixP);
            sciP.addSecondPic(lcd.sciP);
            engP.addSecondPic(lcd.engP);
            rthP.addSecondPic(lcd.rthP);
        }
        public static void inputScreen_OnChange(Object sender, EventArgs e)
        {
            // 127 is the blank cell code passed to pop for cells past the end of the line.
            int[] screen = new int[12];
            inputScreen.pop(127, ref screen);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = screen[i];
            }

            padLeftP.Visible = (inputScreen.padLeft != 0);
            // The right arrow shows while text remains past the window; the left arrow while it is
            // scrolled.
            padRightP.Visible = (inputScreen.padRight < inputScreen.n - 1);
        }
        /// <summary>
        /// Alternates between the character under the cursor and the cursor glyph; the cursor glyph
        /// is drawn only while editing, and skipping it leaves the phase unchanged.
        /// </summary>
        public static void timerCursor_Tick(object sender, EventArgs e)
        {
            if (intervalCursor)
            {
                // The cursor cell index is relative to the window, so posCursor must lie within
                // padLeft..padRight.
                arrayE[inputScreen.posCursor - inputScreen.padLeft].Image
                    = inputScreen.pop(127);
            }
            else
            {
                if (!Status.Edit) return;
                arrayE[inputScreen.posCursor - inputScreen.padLeft].Image
                    = currentCursor;
            }
            intervalCursor = !intervalCursor;
        }
        public static void Draw(bool check)
        {
        }
        /// <summary>
        /// Up and down arrows reflect neighbours in the input history; with one entry only Up is
        /// lit.
        /// </summary>
        public static void inputArray_OnChange(object sender, EventArgs e)
        {
            if (DymMemory.inputArray.curPointer == null)
            {
                UpP.Visible = false;
                DownP.Visible = false;
            }
            else if (DymMemory.inputArray.total == 1)
            {
                UpP.Visible = true;
                DownP.Visible = false;
            }
            else
            {
                DownP.Visible = (DymMemory.inputArray.curPointer.pNext != null);
                UpP.Visible = (DymMemory.inputArray.curPointer.pPrev != null);
            }

            
        }
        /// <summary>
        /// Draws a fixed string through a scratch InputScreen so the live input line is left
        /// untouched; editing is switched off.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {

            InputScreen drawScreen = new InputScreen();
            drawScreen.add(screen, nScreen, false);
            // moveLeft after add places the cursor on the last item and scrolls the window to it.
            drawScreen.moveLeft();

            int[] str = new int[12];
            drawScreen.pop(127, ref str);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = str[i];
            }
            
            padLeftP.Visible = (drawScreen.padLeft != 0);
            padRightP.Visible = (drawScreen.padRight < drawScreen.n -1);

            DisplayScreen.Screen.UpP.Visible = false;
            DisplayScreen.Screen.DownP.Visible = false;

            Status.Edit = false;
        }
        /// <summary>
        /// Unlike DrawString this replaces the live inputScreen, and the new instance gets no
        /// OnChange handler.
        /// </summary>
        public static void DrawStringNotSafe(int[] screen, int nScreen)
        {
            inputScreen = new InputScreen();
            inputScreen.add(screen, nScreen, false);
            inputScreen.moveLeft();

            int[] str = new int[12];
            inputScreen.pop(127, ref str);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = str[i];
            }

            padLeftP.Visible = (inputScreen.padLeft != 0);
            padRightP.Visible = (inputScreen.padRight < inputScreen.n - 1);

            DisplayScreen.Screen.UpP.Visible = false;
            DisplayScreen.Screen.DownP.Visible = false;

            Status.Edit = false;
        }
    }
}
