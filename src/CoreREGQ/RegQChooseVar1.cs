using System;
namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Same pattern as the first regression menu, with p, q and r (14, 15, 16) and a left arrow
    /// back to the caller.
    /// </summary>
    class RegQChooseVar1
    {
        public int result;
        public EventHandler previousHanlder;

        /// <summary>
        /// The caller's handler is restored on every exit. It is this menu's ButtonClick when this
        /// menu is itself a second page.
        /// </summary>
        public RegQChooseVar1(EventHandler handler)
        {
            previousHanlder = handler;
            // The cursor timer is off while the menu is shown and back on at every exit.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] RegQChooseVar1 = { 181, 127, 127, 71, 84, 60, 127, 71, 84, 60, 179, 127 };
            DisplayScreen.Screen.DrawString(RegQChooseVar1, RegQChooseVar1.Length);
            DisplayScreen.Screen.padRightP.Visible = true;
            // Both arrow markers are shown because this page can move left and right.
            DisplayScreen.Screen.padLeftP.Visible = true;
            int[] info = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(info, info.Length);
        }
        public event EventHandler OnReturn;

        public void ButtonClick(object sender, EventArgs e)
        {
            string s = (string)sender;
            // The sender string is read from its second character, which must parse as an integer
            // code.
            string CommandID = s.Substring(1); //get Function Parss->Substring(1)
            // Unlisted codes do nothing and leave the menu open.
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
                // Left returns 1, which the menu before this one reads as "go back, no choice".
                case 4: OnLeft();
                    break;
                case 5: OnRight();
                    break;
            }
        }
        /// <summary>
        /// Restores the previous handler before raising OnReturn, so the subscriber sees the normal
        /// handler in place.
        /// </summary>
        public void returnResult(int returnResult)
        {

            result = returnResult;
            // Remove then add keeps exactly one subscription on Form1.OnButtonClick.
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
        public void On54() //F5
        {
            // 0 means cancel, and the caller passes it on as a close.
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
        public void On70() //p
        {
            result = 14;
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
        public void On71() //q
        {
            result = 15;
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
        public void On72() //r
        {
            result = 16;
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
        public void OnRight()
        {
            // The page gets this menu's ButtonClick as its previous handler, so a back-step routes
            // clicks here again.
            RegQChooseVar2 ChooseVar2 = new RegQChooseVar2(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(ChooseVar2.ButtonClick);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            ChooseVar2.OnReturn += new EventHandler(regQChooseVar2_OnReturn);
        }
        private void regQChooseVar2_OnReturn(Object sender, EventArgs e)
        {
            RegQChooseVar2 result = (RegQChooseVar2)sender;

            // Anything other than 1 closes this menu with that value as well. 1 means the page
            // came back without a choice.
            if (result.result != 1)
            {
                returnResult(result.result);
                return;
            }
            // On a back-step this page's title, markers and info line are redrawn, because the
            // page had overwritten them.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] RegQChooseVar1 = { 181, 127, 127, 71, 84, 60, 127, 71, 84, 60, 179, 127 };
            DisplayScreen.Screen.DrawString(RegQChooseVar1, RegQChooseVar1.Length);
            DisplayScreen.Screen.padRightP.Visible = true;
            DisplayScreen.Screen.padLeftP.Visible = true;
            int[] info = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(info, info.Length);
        }
        public void OnLeft()
        {
            // The left marker is hidden before returning, because the menu before this one does
            // not show it.
            DisplayScreen.Screen.padLeftP.Visible = false;
            returnResult(1);
        } 
    }
}
