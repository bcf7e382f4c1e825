using System;
using System.Windows.Forms;

namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// First page of the sum-choice menu. It takes over button handling until a choice is made,
    /// then restores the previous handler and raises OnReturn with result.
    /// </summary>
    class RegQChooseSum
    {
        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;

        public RegQChooseSum(EventHandler handler)
        {
            previousHanlder = handler;

            //chuan bi man
            DisplayScreen.Screen.timerCursor.Enabled = false;

            //viet tren man hinh
            int[] sc = new int[] { 178, 70, 121, 127, 178, 70,127, 127, 60, 127, 127, 127 };
            // Shows the right arrow since this page has a following page.
            DisplayScreen.Screen.DrawStringNotSafe(sc, 12);
            DisplayScreen.Screen.padRightP.Visible = true;

            sc = new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(sc, 11);
        }

        /// <summary>
        /// Button names are a letter followed by a number, e.g. "b70"; other numbers are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string name = (string)sender;
            string numberName = name.Substring(1);
            switch (Convert.ToInt32(numberName))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 5: OnRight(); break;
            }
        }

        /// <summary>
        /// Swaps the button handler back to the caller's before raising OnReturn, so the listener
        /// receives keys normally.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On54()
        {
            // Result 0 means the menu was left without choosing.
            result = 0;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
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
            // Results 11, 12 and 13 are the choices on this page.
            result = 11;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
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
            result = 12;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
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
            result = 13;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Opens the next page, passing the current handler so that page can hand input back here.
        /// </summary>
        public void OnRight()
        {
            DisplayScreen.Screen.padRightP.Visible = false;
            RegQChooseSum1 s = new RegQChooseSum1(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(s.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            //dang ky su kien
            s.OnReturn += new EventHandler(regQChooseSum1_OnReturn);
        }

        /// <summary>
        /// Result 1 from the next page means the user came back left, so this page is redrawn and
        /// stays in control; any other result is passed on to the caller.
        /// </summary>
        private void regQChooseSum1_OnReturn(object sender, EventArgs e)
        {
            RegQChooseSum1 s = (RegQChooseSum1)sender;
            if (s.result != 1)
                returnResult(s.result);
            else
            {
                DisplayScreen.Screen.timerCursor.Enabled = false;
                int[] sc = new int[] { 178, 70, 121, 127, 178, 70, 127, 127, 60, 127, 127, 127 };
                DisplayScreen.Screen.DrawString(sc, 11);
                DisplayScreen.Screen.padRightP.Visible = true;
            }
        }
    }
}
