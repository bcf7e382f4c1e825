using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// Memory-clear menu: draws its prompt, takes over button clicks and reports the chosen option
    /// through result and OnReturn.
    /// </summary>
    class Unknown2ChooseCLR
    {
        public int result;
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;

        public Unknown2ChooseCLR(EventHandler handler)
        {
            this.previousHanlder = handler;
            // The cursor blink is stopped while the menu shows and restarted when it closes.
            Screen.timerCursor.Enabled = false;
            int[] s = { 33, 49, 58, 127, 33, 61, 50, 51, 127, 21, 58, 58 };
            Screen.DrawString(s, s.Length);

            int[] k = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(k, k.Length);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // Sender is a key name string whose text after the first character is the numeric key
            // code; keys other than 70, 71, 72 and 54 are ignored.
            string s = (string)sender;
            string sub = s.Substring(1);
            switch (Convert.ToInt32(sub))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
            }
        }

        /// <summary>
        /// Every exit puts back the handler that was active before the menu, then raises OnReturn
        /// with result set.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Key 54 gives result 0; keys 70, 71 and 72 give 11, 12 and 13.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On70()
        {
            result = 11;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On71()
        {
            result = 12;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On72()
        {
            result = 13;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
    }
}
