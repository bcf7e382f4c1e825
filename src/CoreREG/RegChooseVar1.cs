using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// First page of a variable picker. It takes over button input until a choice is made and then
    /// restores the previous handler.
    /// </summary>
    class RegChooseVar1
    {
        public int result;

        public System.EventHandler previousHanlder;

        public RegChooseVar1(System.EventHandler handler)
        {
            previousHanlder = handler;

            Screen.timerCursor.Enabled = false;

            // Draws the menu page and the arrow hints. The same drawing is repeated when returning
            // from page two.
            int[] scr = new int[] { 181, 127, 127, 71, 84, 60, 127, 71, 84, 60, 179, 127 };
            Screen.DrawString(scr, 12);

            Screen.padRightP.Visible = true;
            Screen.padLeftP.Visible = true;

            scr = new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(scr, 11);
        }

        public event EventHandler OnReturn;

        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            // The sender is a button id string: a letter followed by a number, e.g. "b70" gives
            // 70.
            string sButton = st.Substring(1);

            switch (Convert.ToInt32(sButton))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 4: OnLeft(); break;
                case 5: OnRight(); break;
            }
        }

        /// <summary>
        /// Every exit restores the saved handler, re-enables the cursor timer and then raises
        /// OnReturn with the result. The handler swap has to finish before OnReturn so a caller
        /// that opens another menu is not overwritten.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;
            
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

        //EXIT
        public void On54()
        {
            // Result 0 means cancelled.
            result = 0;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;
            
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

        public void On70()
        {
            // Results 14 to 16 identify the three choices on this page.
            result = 14;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;


            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

        public void On71()
        {
            result = 15;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;


            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

        public void On72()
        {
            result = 16;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;


            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }
        //next page
        public void OnRight()
        {
            // Page two receives the current handler (this page's) as its previous handler, so
            // returning from it lands back here.
            RegChooseVar2 regChooseVar2 = new RegChooseVar2(Screen.ClickHandler);

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = regChooseVar2.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;

            regChooseVar2.OnReturn += new EventHandler(regChooseVar2_OnReturn);
        }

        void regChooseVar2_OnReturn(object sender, EventArgs e)
        {
            RegChooseVar2 rs = (RegChooseVar2)sender;
            // Result 1 from page two means "go back one page", so this page is redrawn and stays
            // active. Any other result is passed straight on.
            if (rs.result == 1)
            {
                Screen.timerCursor.Enabled = false;
                int[] scr = new int[] { 181, 127, 127, 71, 84, 60, 127, 71, 84, 60, 179, 127 };
                Screen.DrawString(scr, 12);

                Screen.padRightP.Visible = true;
                Screen.padLeftP.Visible = true;

                scr = new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
                OutScreen.DrawString(scr, 11);

            }
            else returnResult(rs.result);
        }

        //previous page
        public void OnLeft()
        {
            // Result 1 tells the page before this one to redraw itself.
            Screen.padLeftP.Visible = false;
            returnResult(1);
        }

    }
}
