using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// Temporary key handler for a screen prompt: it takes over button clicks, then restores the
    /// previous handler and raises OnReturn with the chosen value in result.
    /// </summary>
    class SdEditOff
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        /// <summary>
        /// The caller passes the handler being replaced so every exit path can put it back; the
        /// cursor timer stays off while the prompt is shown.
        /// </summary>
        public SdEditOff(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            int[] temp = { 25, 50, 55, 66, 35, 26, 26, 127, 25, 39, 23, 127 };
            Screen.DrawString(temp, temp.Length);
            temp = new int[] { 136, 3, 136, 136, 136, 136, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(temp, temp.Length);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is a key string whose first character is dropped and the rest parsed as
            // an integer, so a non-numeric tail throws FormatException.
            String st = (String)sender;
            String key = st.Substring(1);
            int keyCode = Convert.ToInt32(key);
            // Only keys 70, 71 and 54 close the prompt; any other key is ignored and the prompt
            // stays up.
            switch (keyCode)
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
            }
        }

        /// <summary>
        /// Shared exit path: result must be set before OnReturn fires, because listeners read it
        /// from this object.
        /// </summary>
        public void returnResult(int returnResult)
        {

            result = returnResult;
            // Unsubscribe before replacing ClickHandler, otherwise the old delegate stays attached
            // to Form1.OnButtonClick and both handlers receive later clicks.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
            return;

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
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On70()
        {
            // Key 70 is the only exit that returns a nonzero result; keys 54 and 71 both return 0.
            result = 11;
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
            result = 0;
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
    }
}
