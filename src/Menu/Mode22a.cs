using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIVIREX.Config;
namespace MIVIREX.Menu
{
    public class Mode22a
    {
        /// <summary>
        /// 1 from On54, 220 to 222 from the option keys, or a result passed through from Mode22b.
        /// </summary>
        public int result;
        public EventHandler previousHanlder;
        event EventHandler returnHandler;
        public event EventHandler OnReturn
        {
            add
            {
                returnHandler = (EventHandler)EventHandler.Combine(returnHandler, value);
            }
            remove
            {
                returnHandler = (EventHandler)EventHandler.Remove(returnHandler, value);
            }
        }
        public Mode22a(EventHandler handler)
        {
            // Saved so every return path can reattach the handler that was active before this
            // page.
            previousHanlder = handler;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] displaynumber = { 32, 55, 60, 127, 32, 61, 53, 127, 25, 70, 62 };
            DisplayScreen.Screen.DrawStringNotSafe(displaynumber, 11);
            DisplayScreen.Screen.padRightP.Visible = true;
            int[] outnumber = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(outnumber, 11);
        }
        /// <summary>
        /// The key name's first character is dropped and the rest is parsed, e.g. "b72" gives 72.
        /// Any other number does nothing.
        /// </summary>
        public void ButtonClick(Object sender, EventArgs e)
        {
            string str = (String)sender;
            string value = str.Substring(1);
            int result = Convert.ToInt32(value);
            switch (result)
            {
                case 70:
                    On70();
                    break;
                case 71:
                    On71();
                    break;
                case 72:
                    On72();
                    break;
                case 54:
                    On54();
                    break;
                case 5:
                    OnRight();
                    break;
            }
        }
        public void On54()
        {
            // Result 1 returns without choosing an option.
            result = 1;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (returnHandler != null)
            {
                EventArgs e = new EventArgs();
                returnHandler(this, e);
            }
        }
        public void On70()
        {
            result = 220;
            // The old handler is detached before the saved one is restored, so only one page
            // handles keys afterwards.
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            // OnReturn fires only after the previous key handling is restored.
            if (returnHandler != null)
            {
                EventArgs e = new EventArgs();
                returnHandler(this, e);
            }
        }
        public void On71()
        {
            result = 221;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (returnHandler != null)
            {
                EventArgs e = new EventArgs();
                returnHandler(this, e);
            }

        }
        public void On72()
        {
            result = 222;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (returnHandler != null)
            {
                EventArgs e = new EventArgs();
                returnHandler(this, e);
            }

        }
        public void OnRight()
        {
            // The indicator is shown again only if Mode22b returns with result 1.
            DisplayScreen.Screen.padRightP.Visible = false;
            // Mode22b receives this page's handler, so when it returns, key handling comes back
            // here.
            Mode22b mode = new Mode22b(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(mode.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            // The subscription comes after the handler swap. Mode22b's own constructor has already
            // drawn its page.
            mode.OnReturn += new EventHandler(mode22b_OnReturn);
        }
        private void mode22b_OnReturn(Object sender, EventArgs e)
        {
            Mode22b mode = (Mode22b)sender;
            // Result 1 means Mode22b went back: this page is redrawn and stays active. Any other
            // result is passed up as this page's result.
            if (mode.result != 1)
            {
                returnResult(mode.result);
                return;
            }
            int[] displaynumber = { 32, 55, 60, 127, 32, 61, 53, 127, 25, 70, 62 };
            DisplayScreen.Screen.DrawString(displaynumber, 11);
            DisplayScreen.Screen.padRightP.Visible = true;
            

        }
        public void returnResult(int returnResult)
        {
            // Shared exit: stores the result, restores the previous handler, re-enables the cursor
            // timer, then notifies listeners.
            result = returnResult;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (returnHandler != null)
            {
                EventArgs e = new EventArgs();
                returnHandler(this, e);
            }
        }
    }
}
