using System;

namespace MIVIREX.CoreREG
{
    class RegChooseCLR
    {
        public EventHandler previousHanlder;
        public int result;

        public event EventHandler OnReturn;
        /// <summary>
        /// Shows the clear prompt on both display lines and stops the cursor blink until a choice
        /// is made; the glyph codes are display font indices.
        /// </summary>
        public RegChooseCLR(EventHandler handler)
        {
            previousHanlder = handler;

            DisplayScreen.Screen.timerCursor.Enabled = false;

            int[] str = new int[] { 33, 49, 58, 127, 33, 61, 50, 51, 
                                127, 21, 58, 58};
            DisplayScreen.Screen.DrawString(str, 12);

            str = new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2,
                              137
            };
            DisplayScreen.OutScreen.DrawString(str, 11);
        }
        /// <summary>
        /// sender is the button name as a string; its characters after the first are parsed as a
        /// key number, and keys not listed are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            String input = (String)sender;

            String num = input.Substring(1);
            
            switch (Convert.ToInt32(num))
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
            }
        }
        /// <summary>
        /// Every exit path restores the previous click handler before raising OnReturn, so the
        /// caller's handler receives the next key and not this prompt.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        /// <summary>
        /// Key 54 leaves with result 0; keys 70, 71 and 72 give 11, 12 and 13.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On70()
        {
            result = 11;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On71()
        {
            result = 12;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On72()
        {
            result = 13;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
    }
}
