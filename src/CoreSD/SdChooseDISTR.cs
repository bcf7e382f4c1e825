using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// A modal menu: it takes over button clicks until a choice is made, then restores the earlier
    /// handler and raises OnReturn.
    /// </summary>
    class SdChooseDISTR
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        public SdChooseDISTR(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            // Glyph codes drawn on the screen; the second argument is the number of codes.
            int[] v = new int[] { 36, 118, 127, 37, 118, 127, 38, 118, 127, 130, 66, 127 };
            Screen.DrawString(v, 12);
            int[] v1 = new int[] { 5, 136, 136, 4, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(v1, 11);
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            // sender carries a button name. The part after its first character must be numeric, or
            // Convert.ToInt32 throws FormatException.
            string value = (string)sender;
            string name = value.Substring(1);

            switch (Convert.ToInt32(name))
            {
                case 60:
                    On60();
                    break;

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


            }
        }
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // Remove before add, so the earlier handler ends up subscribed once and this menu
            // stops receiving clicks.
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
        /// Key 54 cancels the menu with result 0; keys 70, 71, 72 and 60 give results 11 to 14.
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
                EventArgs e = new EventArgs();
                OnReturn(this, e);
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
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On71()
        {
            result = 12;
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
        public void On60()
        {
            result = 14;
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
