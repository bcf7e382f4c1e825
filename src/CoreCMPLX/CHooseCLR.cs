using System;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;

namespace MIVIREX.CoreCMPLX
{
    /// <summary>
    /// Number display format for this mode; each mode namespace declares its own copy with the same
    /// members.
    /// </summary>
    public enum NumberStatus { ThapPhan, ABC, DC, Degree };

    /// <summary>
    /// Screen for clearing settings in complex mode; it takes over button input until a key is
    /// chosen, then hands input back.
    /// </summary>
    class CmplxChooseCLR
    {
        public int result;
        /// <summary>
        /// Handler to restore as the active click handler when this screen returns.
        /// </summary>
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;


        public CmplxChooseCLR(EventHandler handler)
        {
            previousHanlder = handler;
            // Cursor blinking is off while this screen shows and is turned back on when it
            // returns.
            Screen.timerCursor.Enabled = false;

            int[] str1 = { 33, 49, 58, 127, 33, 61, 50, 51, 127, 21, 58, 58 };
            // Glyph codes for the first screen line; the count passed must match the array length.
            Screen.DrawString(str1, 12);

            int[] str2 = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };

            OutScreen.DrawString(str2, 11);

        }

        /// <summary>
        /// Button names are a single prefix character followed by a numeric code; other codes are
        /// ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            String senderButton = (String)sender;
            String Down = senderButton.Substring(1);
          
            switch (int.Parse(Down))
            {
                case 70:
                    this.On70();
                    break;
                case 71:
                    this.On71();
                    break;
                case 72:
                    this.On72();
                    break;
                case 54:
                    this.On54();
                    break;
            }
        }

        
        /// <summary>
        /// Result codes: 0 when key 54 is pressed, 11, 12 or 13 for keys 70, 71 and 72.
        /// </summary>
        public void returnResult(int returnResult)
        {
            this.result = returnResult;
            // The current handler is unsubscribed before being replaced, so the form never calls
            // this screen again.
            Form1.OnButtonClick -= Screen.ClickHandler;

            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);

            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            // OnReturn fires only after input is restored, so subscribers see the previous screen
            // active.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On54()
        {
            this.result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;

            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);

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
            this.result = 11;
            Form1.OnButtonClick -= Screen.ClickHandler;

            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);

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
            this.result = 12;
            Form1.OnButtonClick -= Screen.ClickHandler;

            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);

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
            this.result = 13;
            Form1.OnButtonClick -= Screen.ClickHandler;

            Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);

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
