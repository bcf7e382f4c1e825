using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MIVIREX.Config;

namespace MIVIREX.Menu
{
    public partial class Mode61
    {
        /// <summary>
        /// Set before OnReturn fires so listeners can read it: 1 from On54, 610 or 611 from the Eng
        /// keys, or a result passed through from a later page.
        /// </summary>
        public int result;
        /// <summary>
        /// Key handler active when this page opened. It is put back on Form1.OnButtonClick when the
        /// page returns.
        /// </summary>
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
        //entrance
        public Mode61(EventHandler handler)
        {
            // The cursor timer stays off while this page is shown and is re-enabled by every
            // return path.
            previousHanlder = handler;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] displaynumber = { 25, 60, 53,35, 34, 127, 25, 60, 53,35,  26, 26 };
            DisplayScreen.Screen.DrawString(displaynumber, 12);
            int[] outnumber = { 136, 136, 136, 3, 136, 136, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(outnumber, 11);
            DisplayScreen.Screen.padRightP.Visible = true;
        }
        //return result
        public void returnResult(int returnResult)
        {
            // Order matters: the current handler is detached before the saved one replaces it.
            // Otherwise this page's ButtonClick would still receive keys after returning.
            result = returnResult;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            // Listeners run after the previous key handling is back, so they may install another
            // page themselves.
            if (returnHandler !=null)
            {
                EventArgs e = new EventArgs();
                returnHandler(this, e);
            }
        }
        public void On54()
        {
            // Result 1 leaves without changing any setting.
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
            // The setting is stored before the page returns, so listeners already see the new
            // value.
            Configure.Eng = true;
            returnResult(610);

        }
        public void On71()
        {
            Configure.Eng = false;
            returnResult(611);
        }
        public void OnRight()
        {
            // These input modes go to Mode63 and all others to Mode62. The current handler is
            // passed on so that page can restore it.
            if (Configure.InputMode == 11 || Configure.InputMode == 21 
                || Configure.InputMode == 33 || Configure.InputMode == 34 ||
                Configure.InputMode == 220 || Configure.InputMode == 221 ||
                Configure.InputMode == 222 || Configure.InputMode == 223 ||
                Configure.InputMode == 224 || Configure.InputMode == 225 ||
                Configure.InputMode == 312 || Configure.InputMode == 313)
            {
                
                Mode63 mode = new Mode63(DisplayScreen.Screen.ClickHandler);
                OnRight(mode);

            }
            else
            {
                Mode62 mode = new Mode62(DisplayScreen.Screen.ClickHandler);
                OnRight(mode);
            }
        }
        // Hands the keys to the next page and waits for its result.
        public void OnRight(AbtractMenu mode)
        {
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(mode.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            mode.OnReturn += new EventHandler(mode_OnReturn);
        }
#region comtinue
        //comtinue to make operation through mode-select  after return from another mode
        private void mode_OnReturn(Object sender, EventArgs e)
        {
            AbtractMenu mode = (AbtractMenu)sender;
            switch (mode.result)
            {
                // Result 2 redraws this page and keeps it waiting for keys; any other result is
                // passed up unchanged.
                case 2:
                    DisplayScreen.Screen.timerCursor.Enabled = false;
                    int[] displaynumber = { 25, 60, 53, 35, 34, 127, 25, 60, 53,35, 26, 26 };
                    DisplayScreen.Screen.DrawString(displaynumber, 12);
                    int[] outnumber = { 136, 136, 136, 3, 136, 136, 136, 136, 136, 2, 137 };
                    DisplayScreen.OutScreen.DrawString(outnumber, 11);
                    DisplayScreen.Screen.padRightP.Visible = true;
                    break;

                default:
                    returnResult(mode.result);
                    break;
            }
        }
#endregion
        #region

        //button click events
        public void ButtonClick(Object sender, EventArgs e)
        {
            // Sender is a key name whose first character is dropped and whose rest is a number,
            // e.g. "b70" gives 70. A non-numeric rest makes Convert.ToInt32 throw FormatException.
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
                case 54:
                    On54();
                    break;
                case 5:
                    OnRight();
                    break;
                // Key 6 and any unlisted key are ignored, and the page stays active.
                case 6:
                    break;
                default:
                    
                    break;
            }

        }
        #endregion
    }
}
