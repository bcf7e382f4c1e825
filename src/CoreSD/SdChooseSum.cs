using System;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// Sum-choice menu (sum x^2, sum x, n). It takes over button handling until a choice is made,
    /// then restores the previous handler and raises OnReturn with result.
    /// </summary>
    class SdChooseSum
    {
        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;

        public SdChooseSum(EventHandler handler)
        {
            previousHanlder = handler;

            //chuan bi man
            DisplayScreen.Screen.timerCursor.Enabled = false;

            //viet tren man hinh
            int[] sc = new int[] { 178, 70, 121, 127, 178, 70,127, 127, 60, 127, 127, 127 };
            DisplayScreen.Screen.DrawString(sc, 12);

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
            // Results 11, 12 and 13 are the choices of this menu.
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
    }
}
