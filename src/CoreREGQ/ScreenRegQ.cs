using System;
using MIVIREX.Memory;

namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// REG quadratic mode's input line on the shared LCD cells of DisplayScreen.Screen.
    /// </summary>
    static class ScreenRegQ
    {
        public static MIVIREX.LCD.LCDPictureBox[] arrayE;
        public static MIVIREX.LCD.LCDPictureBox padLeftP, padRightP,
            UpP, DownP,
            regP;
        public static System.Windows.Forms.Timer timerCursor;

        private static bool intervalCursor;

        internal static InputScreenRegQ inputScreenRegQ;

        /// <summary>
        /// Takes the references DisplayScreen.Screen holds at call time, so that screen must be set
        /// up first. Every handler here then draws on cells shared with the other modes.
        /// </summary>
        public static void InitScreen()
        {
            arrayE = DisplayScreen.Screen.arrayE;
            padLeftP = DisplayScreen.Screen.padLeftP;
            padRightP = DisplayScreen.Screen.padRightP;
            UpP = DisplayScreen.Screen.UpP;
            DownP = DisplayScreen.Screen.DownP;
            regP = DisplayScreen.Screen.regP;
            timerCursor = DisplayScreen.Screen.timerCursor;

            inputScreenRegQ = new InputScreenRegQ();
            inputScreenRegQ.OnChange += new EventHandler(inputScreenRegQ_OnChange);
        }
        public static void inputScreenRegQ_OnChange(Object sender, EventArgs e)
        {
            // Redraws all 12 cells from the visible window on every change, then sets the scroll
            // marks.
            int[] screen = new int[12];
            inputScreenRegQ.pop(127, ref screen);
            for (int i = 0; i < 12; i++)
            {
                arrayE[i].Image = screen[i];
            }

            padLeftP.Visible = (inputScreenRegQ.padLeft != 0);
            // The right mark shows while padRight is before the last position n - 1. For example,
            // with n = 15 it shows at padRight = 11 and is hidden at padRight = 14.
            padRightP.Visible = (inputScreenRegQ.padRight < inputScreenRegQ.n - 1);
        }
        /// <summary>
        /// Cursor blink on the REG quadratic input line, as Screen.timerCursor_Tick.
        /// </summary>
        public static void timerCursor_Tick(object sender, EventArgs e)
        {
            // The cell is the cursor position relative to the window start: posCursor 14 with
            // padLeft 3 is cell 11.
            if (intervalCursor)
            {
                arrayE[inputScreenRegQ.posCursor - inputScreenRegQ.padLeft].Image
                    = inputScreenRegQ.pop(127);
            }
            else
            {
                // With editing off this returns before the toggle, so the flag stays false. The
                // cursor is then not drawn until Edit is set again.
                if (!Status.Edit) return;
                arrayE[inputScreenRegQ.posCursor - inputScreenRegQ.padLeft].Image
                    = DisplayScreen.Screen.currentCursor;
            }
            intervalCursor = !intervalCursor;
        }
        /// <summary>
        /// Up and down arrows from the REG quadratic input history.
        /// </summary>
        public static void inputArrayRegQ_OnChange(object sender, EventArgs e)
        {
            // No current entry hides both arrows, and a single entry shows only Up. Otherwise each
            // arrow follows whether a neighbour exists.
            if (DymMemoryRegQ.inputArrayRegQ.curPointer == null)
            {
                UpP.Visible = false;
                DownP.Visible = false;
            }
            else if (DymMemoryRegQ.inputArrayRegQ.total == 1)
            {
                UpP.Visible = true;
                DownP.Visible = false;
            }
            else
            {
                DownP.Visible = (DymMemoryRegQ.inputArrayRegQ.curPointer.pNext != null);
                UpP.Visible = (DymMemoryRegQ.inputArrayRegQ.curPointer.pPrev != null);
            }
        }
        /// <summary>
        /// Draws a fixed string through a scratch InputScreenRegQ; the live input line is left
        /// untouched and editing is switched off.
        /// </summary>
        public static void DrawString(int[] screen, int nScreen)
        {
            InputScreenRegQ drawScreen = new InputScreenRegQ();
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

            // Editing is switched off so that blink ticks stop drawing the cursor over the fixed
            // text.
            Status.Edit = false;
        }
    }
}
