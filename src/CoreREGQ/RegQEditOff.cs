using System;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreREGQ;

namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Modal menu screen: while it is open it owns the key handler, and every exit restores the
    /// handler it was given and raises OnReturn with a code in result.
    /// </summary>
    class RegQEditOff
    {
        public int result;
        public EventHandler previousHanlder;
        
        #region declare event
        public event EventHandler OnReturn;

        
        #endregion

        /// <summary>
        /// The handler passed in is the one to restore on exit; the caller must wire ButtonClick
        /// into Form1.OnButtonClick after constructing this.
        /// </summary>
        public RegQEditOff(EventHandler handler)
        {
            previousHanlder = handler;
            // The blinking cursor is stopped while the menu is drawn and restarted by every exit
            // path.
            Screen.timerCursor.Enabled = false;
            int[] s;
            s = new int[12] { 25, 50, 55, 66, 35, 26, 26, 127,25,39,23, 127 };
            Screen.DrawString(s, 12);
            s = new int[11] { 136,3,136,136,136,136,136,136,136,2,137 };
            OutScreen.DrawString(s, 11);
        }
        /// <summary>
        /// Keys arrive as strings whose first character is skipped and the rest parsed as an
        /// integer, so a key name with a non-numeric tail throws here.
        /// </summary>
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
                case 54:
                    On54();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Unsubscribe the current handler before replacing it, otherwise both the menu and the
        /// restored screen would receive each later key press.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            // With no listener the handler is still restored, so the menu closes silently and
            // result is only read from the field.
            if (OnReturn != null)
            {
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
        }
        /// <summary>
        /// Key 54 and key 71 both close the menu with result 0; only key 70 returns a non-zero
        /// code, 11.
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
                EventArgs re = new EventArgs();
                OnReturn(this, re);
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
                EventArgs re = new EventArgs();
                OnReturn(this, re);
            }
            
        }
        public void On71()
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
    }
}
