using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// Modal menu that borrows the global button handler and gives it back, with a numeric choice
    /// in result, once a key is picked.
    /// </summary>
    class SdChooseCLR
    {
        public int result;
        public EventHandler previousHanlder;

        /// <summary>
        /// Disables the cursor blink while the menu is on screen; every exit path re-enables it.
        /// </summary>
        public SdChooseCLR(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;

            int[] shift1 = new int[] { 33, 49, 58, 127, 
                33, 61, 50, 51, 127, 
                21, 58, 58 };
            Screen.DrawString(shift1, 12);

            int[] temp1 = new int[] { 136, 4, 136, 136, 136, 
                3, 136, 136, 136, 2, 
                137};
            
            OutScreen.DrawString(temp1, 11);
        }

        /// <summary>
        /// The sender is the button id string; its characters after the first are parsed as the key
        /// number, and unlisted keys are ignored.
        /// </summary>
        public void ButtonClick(Object sender, EventArgs e)
        {
            string buttonID = (string)sender;
            string temp = buttonID.Substring(1);

            switch (Convert.ToInt32(temp))
            {
                case 70: // DT
                    On70();
                    break;
                case 71: // xy
                    On71();
                    break;
                case 72: // Min Max
                    On72();
                    break;
                case 54: // Return
                    On54();
                    break;
            }
        }



        /// <summary>
        /// Ends the menu with a caller-supplied code, restoring the previous handler before raising
        /// OnReturn so listeners run with normal input wiring.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;

            // Unsubscribe before replacing ClickHandler; reversing the order would leave the
            // menu's handler attached to Form1.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (this.OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Return key cancels the menu: result 0 means no choice was made.
        /// </summary>
        public void On54()
        {
            result = 0;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (this.OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Each choice key stores a fixed code (11, 12, 13) and then restores the handler the same
        /// way as returnResult.
        /// </summary>
        public void On70() // DT
        {
            result = 11;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (this.OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On71() // xy
        {
            result = 12;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (this.OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On72() // Max Min
        {


            result = 13;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (this.OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public event EventHandler OnReturn;
    }
}
