using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Menu {
    /// <summary>
    /// Logic operator menu. While it is open it owns the button click handler, and every exit path
    /// gives the handler back and raises OnReturn with the chosen code.
    /// </summary>
    internal class Logic3 {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        public Logic3(EventHandler handler) {
            previousHanlder = handler;

            // Cursor blinking is paused while the menu text is on screen and resumed on every exit
            // path.
            Screen.timerCursor.Enabled = false;
            int[] strLogic = new int[] {
                50, 0x7F, 0x7F, 54, 0x7F, 0x7F, 48, 0x7F, 0x7F, 61, 0x7F,
            };
            // Each array element is a glyph code for the display.
            Screen.DrawString(strLogic, strLogic.Length);

            strLogic = new int[] {
                5, 0x88,0x88, 4, 0x88,0x88, 3, 0x88,0x88, 2, 0x89,
            };
            OutScreen.DrawString(strLogic, strLogic.Length);
        }



        /// <summary>
        /// Result codes reach the caller through the result field before OnReturn is raised, so
        /// handlers must read it inside OnReturn.
        /// </summary>
        public void returnResult(int returnResult) {
            result = returnResult;

            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            // The stored handler must be unsubscribed before the previous one is wrapped and
            // re-subscribed, or both would receive clicks.
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On54() {
            result = 0x01;

            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On60() {
            result = 0x22;
            // and
            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On70() {
            // Bit-Logic
            result = 0x1F;
            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On71() {
            // ⇔
            result = 0x20;
            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On72() {
            // =>
            result = 0x21;
            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Leaving the menu sets the result to 0, meaning no operator was chosen.
        /// </summary>
        public void OnLogic() {
            // Return; result=0; no tools selected
            result = 0;

            // fetch opreate
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            // fetch OnReturn
            if (OnReturn != null) {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Passes through the result of a nested Logic2 menu unchanged.
        /// </summary>
        public void logic2_OnReturn(object sender, EventArgs e) {
            Logic2 logc2 = (Logic2)(sender);
            returnResult(logc2.result);
        }

        /// <summary>
        /// The sender is a button name such as "b70". The first character is dropped, and the
        /// remainder must parse as an integer or Convert.ToInt32 throws.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e) {
            string st = (string)sender;
            string t = st.Substring(1);
            switch (Convert.ToInt32(t)) {
                case 70:
                    On70();
                    break;
                case 71:
                    On71();
                    break;
                case 72:
                    On72();
                    break;
                case 60:
                    On60();
                    break;
                case 54:
                    On54();
                    break;
                case 12:
                    OnLogic();
                    break;
            }
        }
    }
}
