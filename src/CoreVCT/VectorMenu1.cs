using System;

using MIVIREX.DisplayScreen;
namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Vector menu page 1; while open it owns Form1.OnButtonClick and restores the previous handler
    /// when it closes.
    /// </summary>
    class VectorMenu1
    {
        public int result;

        
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;
        /// <summary>
        /// The caller's handler is saved so that closing the menu can reinstall it; the cursor
        /// timer is stopped while the menu draws.
        /// </summary>
        public VectorMenu1(EventHandler handler)
        {
            previousHanlder = handler;
            MIVIREX.DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] token1 = { 24, 55, 59, 127, 25, 50, 55, 66, 127, 42, 49, 66 };//VCT CAL

            MIVIREX.DisplayScreen.Screen.DrawString(token1, 12);
            ScreenVct.padRightP.Visible = true;

            int[] token2 = { 4, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(token2, 11);
        }
        /// <summary>
        /// sender carries the button name, whose text after the first character is its number; a
        /// non-number makes ToInt32 throw.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string buttonName = (string)sender;
            string No = buttonName.Substring(1);
            switch (Convert.ToInt32(No))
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
        /// <summary>
        /// The old handler must be removed before Screen.ClickHandler is replaced, otherwise the
        /// menu stays subscribed and gets clicks.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            ScreenVct.padRightP.Visible = false;
            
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
        /// Closes the menu with result 0; On70, On71 and On72 close the same way with 11, 12 and
        /// 13.
        /// </summary>
        public void On54()
        {
            result = 0;
            ScreenVct.padRightP.Visible = false;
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
            ScreenVct.padRightP.Visible = false;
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
            ScreenVct.padRightP.Visible = false;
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
            ScreenVct.padRightP.Visible = false;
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
        /// Hands input to page 2, which receives this menu's handler so it can restore it on
        /// return.
        /// </summary>
        public void OnRight()
        {
            DisplayScreen.Screen.padRightP.Visible = false;

            VectorMenu2 child = new VectorMenu2(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(child.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            child.OnReturn += new EventHandler(vectorMenu2_OnReturn);

        }
        void vectorMenu2_OnReturn(object sender, EventArgs e)
        {
            VectorMenu2 vm2 = (VectorMenu2)sender;
            // Result 1 returns to this page and redraws it; any other result closes this menu with
            // that value.
            if (vm2.result != 1)
                returnResult(vm2.result);
            else
            {
                int[] token1 = { 24, 55, 59, 127, 25, 50, 55, 66, 127, 42, 49, 66 };//VCT CAL
                ScreenVct.DrawString(token1, 12);
                ScreenVct.padRightP.Visible = true;
                int[] token2 = { 4, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137 };
                OutScreen.DrawString(token2, 11);

            }
        }
    }
}
