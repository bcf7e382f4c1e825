using System;
using MIVIREX.Memory;

namespace MIVIREX.CoreComp
{
    /// <summary>
    /// COMP mode's input line on the shared LCD cells of DisplayScreen.Screen.
    /// </summary>
    static class ScreenComp
    {
        /// <summary>
        /// The same cell objects as DisplayScreen.Screen.arrayE, since arrays are references, so
        /// COMP draws onto the one shared row of twelve cells.
        /// </summary>
        public static MIVIREX.LCD.LCDPictureBox[] arrayE;
        public static MIVIREX.LCD.LCDPictureBox padLeftP, padRightP,
            UpP, DownP;
        public static System.Windows.Forms.Timer timerCursor;

        /// <summary>
        /// Blink phase. When true, the cursor is showing and the next tick restores the cell under
        /// it.
        /// </summary>
        private static bool intervalCursor;

        internal static InputScreenComp inputScreenComp;

        /// <summary>
        /// Must run after DisplayScreen.Screen is built, because every field is read from it once,
        /// here.
        /// </summary>
        public static void InitScreen()
        {
            arrayE = DisplayScreen.Screen.arrayE;
            padLeftP = DisplayScreen.Screen.padLeftP;
            padRightP = DisplayScreen.Screen.padRightP;
            UpP = DisplayScreen.Screen.UpP;
            DownP = DisplayScreen.Screen.DownP;
            timerCursor = DisplayScreen.Screen.timerCursor;

            inputScreenComp = new InputScreenComp();
            inputScreenComp.OnChange += new EventHandler(inputScreenComp_OnChange);
        }
        public static void inputScreenComp_OnChange(Object sender, EventArgs e)
        {
            int[] screen = new int[12];
            inputScreenComp.pop(127, ref screen);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = screen[i];
            }

            // For example, with n = 20 the right arrow shows for padRight 11 and is hidden at
            // padRight 19.
            padLeftP.Visible = (inputScreenComp.padLeft != 0);
            padRightP.Visible = (inputScreenComp.padRight < inputScreenComp.n - 1);
        }
        /// <summary>
        /// Cursor blink on the COMP input line, as Screen.timerCursor_Tick.
        /// </summary>
        public static void timerCursor_Tick(object sender, EventArgs e)
        {
            if (intervalCursor)
            {
                // Window column of the cursor: posCursor 15 with padLeft 4 gives cell 11, the last
                // one. The difference must stay within 0..11.
                arrayE[inputScreenComp.posCursor - inputScreenComp.padLeft].Image
                    = inputScreenComp.pop(127);
            }
            else
            {
                // Returning before the toggle keeps the phase false, so no cursor is drawn until
                // editing resumes.
                if (!Status.Edit) return;
                arrayE[inputScreenComp.posCursor - inputScreenComp.padLeft].Image
                    = DisplayScreen.Screen.currentCursor;
            }
            intervalCursor = !intervalCursor;
        }
        /// <summary>
        /// Up and down arrows from the COMP input history.
        /// </summary>
        public static void inputArrayComp_OnChange(object sender, EventArgs e)
        {
            // No current history entry means there is nothing to recall, so neither arrow shows.
            if (DymMemoryComp.inputArrayComp.curPointer == null)
            {
                UpP.Visible = false;
                DownP.Visible = false;
            }
            else if (DymMemoryComp.inputArrayComp.total == 1)
            {
                // With a single entry, it can only be recalled upward.
                UpP.Visible = true;
                DownP.Visible = false;
            }
            else
            {
                DownP.Visible = (DymMemoryComp.inputArrayComp.curPointer.pNext != null);
                UpP.Visible = (DymMemoryComp.inputArrayComp.curPointer.pPrev != null);
            }
        }
        /// <summary>
        /// Draws a fixed string through a scratch InputScreenComp; the live input line is left
        /// untouched and editing is switched off.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {
            // The scratch object keeps the live inputScreenComp's text and cursor as they are.
            // Only the cells on screen change.
            InputScreenComp drawScreen = new InputScreenComp();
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

            // With editing off, the blink tick no longer draws the cursor over the string.
            Status.Edit = false;
        }
    }
}
