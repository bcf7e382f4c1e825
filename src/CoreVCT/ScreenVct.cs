using System;
using MIVIREX.Memory;

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Vector mode's input line on the shared LCD cells of DisplayScreen.Screen.
    /// </summary>
    static class ScreenVct
    {
        public static MIVIREX.LCD.LCDPictureBox[] arrayE;
        public static MIVIREX.LCD.LCDPictureBox padLeftP, padRightP,
            UpP, DownP,
            vctP;
        public static System.Windows.Forms.Timer timerCursor;

        private static bool intervalCursor;

        internal static InputScreenVct inputScreenVct;

        /// <summary>
        /// Reads the cell and timer references from DisplayScreen.Screen at call time, so that
        /// screen must already be built. These cells are shared with the other modes' screens.
        /// </summary>
        public static void InitScreen()
        {
            arrayE = DisplayScreen.Screen.arrayE;
            padLeftP = DisplayScreen.Screen.padLeftP;
            padRightP = DisplayScreen.Screen.padRightP;
            UpP = DisplayScreen.Screen.UpP;
            DownP = DisplayScreen.Screen.DownP;
            vctP = DisplayScreen.Screen.vctP;
            timerCursor = DisplayScreen.Screen.timerCursor;

            inputScreenVct = new InputScreenVct();
            inputScreenVct.OnChange += new EventHandler(inputScreenVct_OnChange);
        }
        public static void inputScreenVct_OnChange(Object sender, EventArgs e)
        {
            // Every change repaints all 12 cells from the scrolled window.
            int[] screen = new int[12];
            inputScreenVct.pop(127, ref screen);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = screen[i];
            }

            padLeftP.Visible = (inputScreenVct.padLeft != 0);
            // The right mark shows while padRight is before the last position n - 1. For example,
            // with n = 15 it shows at padRight = 11 and is hidden at padRight = 14.
            padRightP.Visible = (inputScreenVct.padRight < inputScreenVct.n - 1);
        }
        /// <summary>
        /// Cursor blink on the vector input line, as Screen.timerCursor_Tick.
        /// </summary>
        public static void timerCursor_Tick(object sender, EventArgs e)
        {
            if (intervalCursor)
            {
                // The cell is posCursor relative to padLeft, so posCursor 14 with padLeft 3 is
                // cell 11. This phase restores the character under the cursor.
                arrayE[inputScreenVct.posCursor - inputScreenVct.padLeft].Image
                    = inputScreenVct.pop(127);
            }
            else
            {
                // With editing off this returns before the flag flips. Each tick then stays in
                // this branch and the cursor is never drawn.
                if (!Status.Edit) return;
                arrayE[inputScreenVct.posCursor - inputScreenVct.padLeft].Image
                    = DisplayScreen.Screen.currentCursor;
            }
            intervalCursor = !intervalCursor;
        }
        /// <summary>
        /// Up and down arrows from the vector input history.
        /// </summary>
        public static void inputArrayVct_OnChange(object sender, EventArgs e)
        {
            // Hides both arrows with no current entry and shows only Up for a single entry.
            // Otherwise the arrows follow the previous and next links.
            if (DymMemoryVct.inputArrayVct.curPointer == null)
            {
                UpP.Visible = false;
                DownP.Visible = false;
            }
            else if (DymMemoryVct.inputArrayVct.total == 1)
            {
                UpP.Visible = true;
                DownP.Visible = false;
            }
            else
            {
                DownP.Visible = (DymMemoryVct.inputArrayVct.curPointer.pNext != null);
                UpP.Visible = (DymMemoryVct.inputArrayVct.curPointer.pPrev != null);
            }
        }
        /// <summary>
        /// Draws a fixed string through a scratch InputScreenVct; the live input line is left
        /// untouched and editing is switched off.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {
            InputScreenVct drawScreen = new InputScreenVct();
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

            // Editing stays off so the blink timer does not draw the cursor over the fixed text.
            Status.Edit = false;
        }
    }
}
