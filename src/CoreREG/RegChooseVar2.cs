using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Second page of the regression-variable menu. While it is open, it takes over the form's
    /// button handler. When a choice is made it restores the handler passed in and raises OnReturn,
    /// with the choice in result.
    /// </summary>
    internal class RegChooseVar2
    {
        public int result;

        public event EventHandler OnReturn;
        public EventHandler previousHanlder;

        public RegChooseVar2(EventHandler handler)
        {
            previousHanlder = handler;

            // The cursor blink is stopped while the menu is shown and re-enabled on every exit
            // path.
            Screen.timerCursor.Enabled = false;

            int[] b1 = new int[] { 75, 127, 127, 76, 127, 127, 127, 64, 127, 127, 127, 127 };
            Screen.DrawString(b1, 12);
            Screen.padRightP.Visible = true;
            Screen.padLeftP.Visible = true;
            int[] b2 = new int[] { 136, 136, 4, 136, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(b2, 11);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is the button id string; its first character is skipped and the rest is
            // read as a number.
            string st = (string)sender;
            string temp = st.Substring(1);
            switch (Convert.ToInt32(temp))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 04: OnLeft(); break;
                case 05: OnRight(); break;
            }
        }

        public void returnResult(int returnResult)
        {
            result = returnResult;
            // Unsubscribing must use the current ClickHandler before it is replaced, or the menu
            // handler would stay attached.
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Returns 0, as opposed to the 17–19 choices made by the other keys.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On70()
        {
            result = 17;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On71()
        {
            result = 18;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On72()
        {
            result = 19;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void OnRight()
        {
            // Passes the current handler, which is this menu's, so page three returns control here
            // rather than to the caller.
            RegChooseVar3 regChooseVar3 = new RegChooseVar3(Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            Screen.ClickHandler = regChooseVar3.ButtonClick;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            regChooseVar3.OnReturn += new EventHandler(regChooseVar3_OnReturn);
        }

        void regChooseVar3_OnReturn(object sender, EventArgs e)
        {
            RegChooseVar3 t = (RegChooseVar3)sender;
            // Result 1 from page three means "went back left", so this page is redrawn and stays
            // active.
            if (t.result == 1)
            {
                Screen.timerCursor.Enabled = false;
                int[] b1 = new int[] { 75, 127, 127, 76, 127, 127, 127, 64, 127, 127, 127, 127 };
                Screen.DrawString(b1, 12);
                Screen.padRightP.Visible = true;
                Screen.padLeftP.Visible = true;
                int[] b2 = new int[] { 136, 136, 4, 136, 136, 136, 3, 136, 136, 2, 137 };
                OutScreen.DrawString(b2, 11);
            }
            else
            {
                returnResult(t.result);
            }
        }

        public void OnLeft()
        {
            // Returns 1 to tell the previous page that the user navigated left.
            Screen.padLeftP.Visible = false;
            returnResult(1);
        }
    }
}
