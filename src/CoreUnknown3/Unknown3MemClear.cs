using System;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreUnknown3;

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Memory-clear prompt. It takes over the button handler on creation and hands it back to the
    /// caller's handler on return.
    /// </summary>
    class Unknown3MemClear
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        public Unknown3MemClear(EventHandler handler)
        {
            previousHanlder = handler;

            // The cursor timer is stopped while the prompt is on screen and restarted on every
            // return path.
            Screen.timerCursor.Enabled = false;

            int[] screen = new int[] { 33, 51, 59, 127, 49, 58, 51, 47, 64, 127, 127, 127 };
            Screen.DrawString(screen, 12);
            screen = new int[]{ 1, 0x80 + 8, 0x80 + 8, 0x80 + 8, 0x80 + 8, 0x80 + 8, 
                                   0x80 + 8, 0x80 + 8, 0x80 + 8, 0x80 + 8, 0x80 + 9 };
            OutScreen.DrawString(screen, 11);
        }

        /// <summary>
        /// Sender is a key name whose text after the first character is the key number; only key 54
        /// acts, and a non-numeric suffix makes ToInt32 throw.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            String str = (String)sender;
            String str1 = str.Substring(1);

            int i = System.Convert.ToInt32(str1);
            switch (i)
            {
                case 54:
                    On54();
                    break;
            }
        }

        public void returnResult(int returnResult)
        {
            result = returnResult;

            // The current handler must be unsubscribed before it is replaced, or both the prompt
            // and the caller would receive the next key.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn((object)this, e);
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
                EventArgs e = new EventArgs();
                OnReturn((object)this, e);
            }
        }
    }
}
