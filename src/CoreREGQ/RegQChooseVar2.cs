using System;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreREGQ;

namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Second page of a paged variable menu: keys 70, 71 and 72 return 17, 18 and 19, key 54
    /// returns 0, and the left and right keys page.
    /// </summary>
    class RegQChooseVar2
    {
        public int result;
        public EventHandler previousHanlder;

        #region declare event
        public event EventHandler OnReturn;


        #endregion

        public RegQChooseVar2(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            int[] s;
            s = new int[12] { 75, 127, 127, 76, 127, 127, 127, 77, 127, 127, 127, 127 };
            Screen.DrawString(s, 12);
            // Both page arrows are shown because this page has neighbours on each side.
            Screen.padRightP.Visible = true;
            Screen.padLeftP.Visible = true;
            s = new int[11] { 136,136,4,136,136,136,3,136,136,2,137 };
            OutScreen.DrawString(s, 11);
        }
        public void ButtonClick(Object sender, EventArgs e)
        {
            string key = (string)sender;
            string s = key.Substring(1);
            switch (Convert.ToInt32(s))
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
                case 4:
                    OnLeft();
                    break;
                case 5:
                    OnRight();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Shared exit path; the handler swap must happen before OnReturn fires so the listener
        /// sees its own screen active again.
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
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
        }
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
        }
        public void On70()
        {
            result = 17;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
        }
        public void On71()
        {
            result = 18;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
        }
        public void On72()
        {
            result = 19;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
        }
        /// <summary>
        /// The current handler, which is this page's ButtonClick, is passed as the one to restore,
        /// so closing page 3 gives keys back to this page rather than to the original screen.
        /// </summary>
        public void OnRight()
        {
            RegQChooseVar3 regQChooseVar3 = new RegQChooseVar3(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(regQChooseVar3.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            regQChooseVar3.OnReturn += new EventHandler(regQChooseVar3_OnReturn);
        }

        /// <summary>
        /// Result 1 from page 3 means "went left": redraw this page and stay open. Any other code,
        /// including 0, closes this page too and is passed straight up.
        /// </summary>
        private void regQChooseVar3_OnReturn(object sender, EventArgs e)
        {
            RegQChooseVar3 regQChooseVar3 = (RegQChooseVar3)sender;
            if (regQChooseVar3.result != 1)
                returnResult(regQChooseVar3.result);
            else
            {
                Screen.timerCursor.Enabled = false;
                int[] s;
                // Must match the drawing in the constructor, since page 3 has overwritten the
                // screen.
                s = new int[12] { 75, 127, 127, 76, 127, 127, 127, 77, 127, 127, 127, 127 };
                Screen.DrawString(s, 12);
                Screen.padRightP.Visible = true;
                Screen.padLeftP.Visible = true;
                s = new int[11] { 136, 136, 4, 136, 136, 136, 3, 136, 136, 2, 137 };
                OutScreen.DrawString(s, 11);
            }
        }
        /// <summary>
        /// Returning 1 tells the previous page to redraw itself instead of closing; the left arrow
        /// is hidden first.
        /// </summary>
        public void OnLeft()
        {
            Screen.padLeftP.Visible = false;
            returnResult(1);
            
        }
    }
}
