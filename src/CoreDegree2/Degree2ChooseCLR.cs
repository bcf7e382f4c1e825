using System;

namespace MIVIREX.CoreDegree2
{
    /// <summary>
    /// Pop-up menu for choosing a, b or c (11, 12, 13) or cancelling with 0. It holds the global
    /// click handler until a choice is made.
    /// </summary>
    class Degree2ChooseCLR
    {
        public int result;
        public EventHandler previousHanlder;
        /// <summary>
        /// The handler given here is restored on every exit, before OnReturn is raised.
        /// </summary>
        public Degree2ChooseCLR(EventHandler handler)
        {
            previousHanlder = handler;
            // The cursor timer stays off until an exit turns it back on.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] info = { 33, 49, 58, 127, 33, 61, 50, 51, 127, 21, 58, 58 };
            DisplayScreen.Screen.DrawString(info, info.Length);
            info = new int[]{ 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(info, info.Length);
        }
        public event EventHandler OnReturn;

        public void ButtonClick(object sender, EventArgs e)
        {
            string s = (string)sender;
            // The sender string is read from its second character, which must parse as an integer.
            string CommandID = s.Substring(1); //get Function Parss->Substring(1)
            // There is no arrow handling in this menu, and other codes are ignored.
            switch (Convert.ToInt32(CommandID))
            {
                case 70: On70();
                    break;
                case 71: On71();
                    break;
                case 72: On72();
                    break;
                case 54: On54();
                    break;
            }
        }
        /// <summary>
        /// Lets a caller close the menu with any result, using the same restore order as the key
        /// handlers.
        /// </summary>
        public void returnResult(int returnResult)
        {

            result = returnResult;
            // Remove before add keeps a single subscription. Otherwise this menu would keep
            // receiving clicks.
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            // Raised after the handler swap, so the subscriber runs with the previous handler in
            // place.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On54() //F5
        {
            // 0 signals cancel to the subscriber.
            result = 0;
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On70() //a
        {
            result = 11;
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On71() //b
        {
            result = 12;
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On72() //c
        {
            result = 13;
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
    }
}
