using System;
using MIVIREX.Memory;

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Top line of the LCD in this mode. It uses the cells and marks made by
    /// DisplayScreen.Screen.InitScreen, so the large screen mirrors them too, and draws the mode's
    /// own input line into them.
    /// </summary>
    static class ScreenUnknown3
    {
        public static MIVIREX.LCD.LCDPictureBox[] arrayE;
        public static MIVIREX.LCD.LCDPictureBox padLeftP, padRightP,
            UpP, DownP,
            eqnP;
        public static System.Windows.Forms.Timer timerCursor;

        public static int currentCursor;
        private static bool intervalCursor;

        internal static InputScreenUnknown3 inputScreenUnknown3;

        public static void InitScreen()
        {
            arrayE = DisplayScreen.Screen.arrayE;
            padLeftP = DisplayScreen.Screen.padLeftP;
            padRightP = DisplayScreen.Screen.padRightP;
            UpP = DisplayScreen.Screen.UpP;
            DownP = DisplayScreen.Screen.DownP;
            eqnP = DisplayScreen.Screen.eqnP;
            timerCursor = DisplayScreen.Screen.timerCursor;

            // Glyph code drawn in the cursor cell on the visible blink phase.
            currentCursor = 133;
            inputScreenUnknown3 = new InputScreenUnknown3();
            inputScreenUnknown3.OnChange += new EventHandler(inputScreenUnknown3_OnChange);
        }
        public static void inputScreenUnknown3_OnChange(Object sender, EventArgs e)
        {
            // 127 is the blank cell code passed to pop for cells past the end of the line.
            int[] screen = new int[12];
            inputScreenUnknown3.pop(127, ref screen);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = screen[i];
            }

            padLeftP.Visible = (inputScreenUnknown3.padLeft != 0);
            padRightP.Visible = (inputScreenUnknown3.padRight < inputScreenUnknown3.n - 1);
        }
        /// <summary>
        /// Alternates between the character under the cursor and the cursor glyph; the cursor glyph
        /// is drawn only while editing.
        /// </summary>
        public static void timerCursor_Tick(object sender, EventArgs e)
        {
            if (intervalCursor)
            {
                arrayE[inputScreenUnknown3.posCursor - inputScreenUnknown3.padLeft].Image
                    = inputScreenUnknown3.pop(127);
            }
            else
            {
                if (!Status.Edit) return;
                arrayE[inputScreenUnknown3.posCursor - inputScreenUnknown3.padLeft].Image
                    = currentCursor;
            }
            intervalCursor = !intervalCursor;
        }
        /// <summary>
        /// Up and down arrows reflect neighbours in the input history; with one entry only Up is
        /// lit.
        /// </summary>
        public static void inputArrayUnknown3_OnChange(object sender, EventArgs e)
        {
            if (DymMemoryUnknown3.inputArrayUnknown3.curPointer == null)
            {
                UpP.Visible = false;
                DownP.Visible = false;
            }
            else if (DymMemoryUnknown3.inputArrayUnknown3.total == 1)
            {
                UpP.Visible = true;
                DownP.Visible = false;
            }
            else
            {
                DownP.Visible = (DymMemoryUnknown3.inputArrayUnknown3.curPointer.pNext != null);
                UpP.Visible = (DymMemoryUnknown3.inputArrayUnknown3.curPointer.pPrev != null);
            }
        }
        /// <summary>
        /// Draws a fixed string through a scratch input line so the live one is left untouched;
        /// editing is switched off.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {
            InputScreenUnknown3 drawScreen = new InputScreenUnknown3();
            drawScreen.add(screen, nScreen, false);
            drawScreen.moveLeft();

            int[] str = new int[12];
            drawScreen.pop(127, ref str);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = str[i];
            }

            padLeftP.Visible = (drawScreen.padLeft != 0);
            padRightP.Visible = (drawScreen.padRight < drawScreen.n - 1);

            UpP.Visible = false;
            DownP.Visible = false;

            Status.Edit = false;
        }
    }
}
