using System;
using System.Windows.Forms;

namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Second page of the sum-choice menu, reached from the first page by the right arrow.
    /// </summary>
    class RegQChooseSum2
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        public RegQChooseSum2(EventHandler handler)
        {
            previousHanlder = handler;

            //chuan bi man
            DisplayScreen.Screen.timerCursor.Enabled = false;

            //viet tren man hinh
            int[] sc = new int[] { 178, 70, 128, 127, 178, 70, 121, 71, 127, 178, 70, 80 };
            DisplayScreen.Screen.DrawStringNotSafe(sc, 12);
            // Shows the left arrow pointing back to the first page.
            DisplayScreen.Screen.padLeftP.Visible = true;

            sc = new int[] { 4, 136, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(sc, 11);
        }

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
                case 4: OnLeft(); break;
            }
        }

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
            // Results 17, 18 and 19 are the choices on this page.
            result = 17;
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
            result = 18;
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
            result = 19;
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
        /// Returns result 1, which the first page reads as going back to itself instead of a
        /// choice.
        /// </summary>
        public void OnLeft()
        {
            DisplayScreen.Screen.padLeftP.Visible = false;
            returnResult(1);
        }
    }
}
