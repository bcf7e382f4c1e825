using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Modal menu for choosing what to clear; it takes over the shared button handler and gives it
    /// back when a choice is made.
    /// </summary>
    class VctChooseCLR
    {
        public event EventHandler OnReturn;
        public int result;
        public EventHandler previousHanlder;

        /// <summary>
        /// The handler passed in is the one restored on return, so the caller must pass the handler
        /// it wants reinstated.
        /// </summary>
        public VctChooseCLR(EventHandler handler)
        {
            previousHanlder = handler;
            // The cursor blink is paused while the menu is shown and turned back on by every
            // return path.
            Screen.timerCursor.Enabled = false;

            int[] st = { 33, 49, 58, 127, 33, 61, 50, 51, 127, 21, 58, 58 };
            Screen.DrawString(st, 12);

            st = new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(st, 11);
        }

        /// <summary>
        /// The sender is the button name as a string; the first character is dropped and the rest
        /// must parse as an integer, or Convert.ToInt32 throws. Codes not listed are ignored and
        /// the menu stays open.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string name = (string)sender;
            string st = name.Substring(1);
            int n = Convert.ToInt32(st);
            switch (n)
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
        /// Detach first, then swap and reattach, so the old handler is never subscribed twice.
        /// OnReturn fires only after the handler is restored, so listeners see the normal key
        /// routing.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Result 0 means the menu was left without choosing anything to clear.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Each option sets its own result code (11, 12, 13) before giving control back, as in
        /// returnResult.
        /// </summary>
        public void On70()
        {
            result = 11;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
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
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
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
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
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
