using System;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Pop-up menu for picking a regression variable. It takes over the global button handler while
    /// open and gives it back to the handler passed in before raising OnReturn.
    /// </summary>
    class RegChooseVar
    {
        public int result;
        public EventHandler previousHanlder;
        /// <summary>
        /// The handler passed in is the one restored on every exit path, so callers pass the
        /// current DisplayScreen.Screen.ClickHandler.
        /// </summary>
        public RegChooseVar(EventHandler handler)
        {
            previousHanlder = handler;
            // The cursor blink is stopped while the menu is drawn and turned back on by every exit
            // path.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] RegChooseVar1 = { 180, 127, 127, 70, 84, 60, 127, 70, 84, 60, 179, 127 };
            DisplayScreen.Screen.DrawString(RegChooseVar1, RegChooseVar1.Length);
            DisplayScreen.Screen.padRightP.Visible = true;
            int[] info = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(info, info.Length);

        }
        public event EventHandler OnReturn;

        public void ButtonClick(object sender, EventArgs e)
        {
            string s = (string)sender;
            // The sender is a string whose first character is dropped, and the rest must parse as
            // an integer. Otherwise Convert.ToInt32 throws.
            string CommandID = s.Substring(1); //get Function Parss->Substring(1)
            // Codes not listed here are ignored, so the menu stays open.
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
                case 5: OnRight();
                    break;
            }
        }
        /// <summary>
        /// Shared exit used when a nested menu returns a choice. It mirrors On54/On70-72 but takes
        /// the result from the caller.
        /// </summary>
        public void returnResult(int returnResult)
        {
            
            result = returnResult;
            // The handler is removed before it is replaced. Adding without removing would leave
            // this menu subscribed and run it twice per click.
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            // OnReturn is raised only after the previous handler is back, so a subscriber that
            // opens another menu swaps in its handler on top of the restored one.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On54() //F5
        {
            // 0 marks a cancel. 11, 12 and 13 are the A, B and C choices.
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
        public void On70() //A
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
        public void On71() //B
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
        public void On72() //C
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
        /// <summary>
        /// Opens the second page and routes clicks to it. This menu stays alive only through the
        /// OnReturn subscription.
        /// </summary>
        public void OnRight()
        {
            // The current handler, this menu's own ButtonClick, is handed to the page so that page
            // can give control back here.
            RegChooseVar1 ChooseVar1 = new RegChooseVar1(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(ChooseVar1.ButtonClick);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            ChooseVar1.OnReturn += new EventHandler(regChooseVar1_OnReturn);
        }
        private void regChooseVar1_OnReturn(Object sender, EventArgs e)
        {
            RegChooseVar1 result = (RegChooseVar1)sender;

            // A result of 1 means the page was left without a choice. Any other value, including 0
            // for cancel, closes this menu too and passes the value on.
            if (result.result != 1)
            {
                returnResult(result.result);
                return;
            }
            // On a back-step the first page is redrawn, and clicks already come here again because
            // the page restored this menu's handler.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] title = { 180, 127, 127, 70, 84, 60, 127, 70, 84, 60, 179, 127 };
            DisplayScreen.Screen.DrawString(title, title.Length);
            DisplayScreen.Screen.padRightP.Visible = true;
        } 
    }
}
