using System;
using MIVIREX.Memory;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// SD mode's input line on the shared LCD cells of DisplayScreen.Screen.
    /// </summary>
    static class ScreenSd
    {
        public static MIVIREX.LCD.LCDPictureBox[] arrayE;
        public static MIVIREX.LCD.LCDPictureBox padLeftP, padRightP,
            UpP, DownP,
            sdP;
        public static System.Windows.Forms.Timer timerCursor;

        private static bool intervalCursor;

        internal static InputScreenSd inputScreenSd;

        /// <summary>
        /// Copies whatever references DisplayScreen.Screen holds when called, so that screen has to
        /// exist first. The cells are shared with the other modes' screens.
        /// </summary>
        public static void InitScreen()
        {
            arrayE = DisplayScreen.Screen.arrayE;
            padLeftP = DisplayScreen.Screen.padLeftP;
            padRightP = DisplayScreen.Screen.padRightP;
            UpP = DisplayScreen.Screen.UpP;
            DownP = DisplayScreen.Screen.DownP;
            sdP = DisplayScreen.Screen.sdP;
            timerCursor = DisplayScreen.Screen.timerCursor;

            inputScreenSd = new InputScreenSd();
            inputScreenSd.OnChange += new EventHandler(inputScreenSd_OnChange);
        }
        public static void inputScreenSd_OnChange(Object sender, EventArgs e)
        {
            // All 12 cells are redrawn from the current window on each change.
            int[] screen = new int[12];
            inputScreenSd.pop(127, ref screen);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = screen[i];
            }

            padLeftP.Visible = (inputScreenSd.padLeft != 0);
            // The left mark shows when the window starts past position 0. The right mark shows
            // while padRight is before n - 1; for example, n = 15 with padRight = 11 shows it.
            padRightP.Visible = (inputScreenSd.padRight < inputScreenSd.n - 1);
        }
        /// <summary>
        /// Cursor blink on the SD input line, as Screen.timerCursor_Tick.
        /// </summary>
        public static void timerCursor_Tick(object sender, EventArgs e)
        {
            if (intervalCursor)
            {
                // The cell index is posCursor minus padLeft (14 - 3 = cell 11). This phase puts
                // back the character under the cursor.
                arrayE[inputScreenSd.posCursor - inputScreenSd.padLeft].Image
                    = inputScreenSd.pop(127);
            }
            else
            {
                // Returning here skips the toggle. With editing off, every tick therefore lands in
                // this branch and no cursor is drawn.
                if (!Status.Edit) return;
                arrayE[inputScreenSd.posCursor - inputScreenSd.padLeft].Image
                    = DisplayScreen.Screen.currentCursor;
            }
            intervalCursor = !intervalCursor;
        }
        /// <summary>
        /// Up and down arrows from the SD input history.
        /// </summary>
        public static void inputArraySd_OnChange(object sender, EventArgs e)
        {
            // No current entry shows no arrows, and one entry shows only Up. With more entries, Up
            // and Down follow the previous and next links.
            if (DymMemorySd.inputArraySd.curPointer == null)
            {
                UpP.Visible = false;
                DownP.Visible = false;
            }
            else if (DymMemorySd.inputArraySd.total == 1)
            {
                UpP.Visible = true;
                DownP.Visible = false;
            }
            else
            {
                DownP.Visible = (DymMemorySd.inputArraySd.curPointer.pNext != null);
                UpP.Visible = (DymMemorySd.inputArraySd.curPointer.pPrev != null);
            }
        }
        /// <summary>
        /// Draws a fixed string through a scratch InputScreenSd; the live input line is left
        /// untouched and editing is switched off.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {
            InputScreenSd drawScreen = new InputScreenSd();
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

            // Turns off editing so that later blink ticks leave the fixed text alone.
            Status.Edit = false;
        }
    }
}
