using System;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreUnknown3;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Logic-function menu. Keys 70, 71 and 72 return 21, 22 and 23, key 54 returns 1, and key 12
    /// opens a second menu whose choice is passed back up.
    /// </summary>
    public class Logic2
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        public Logic2(EventHandler handler)
        {
            previousHanlder = handler;

            Screen.timerCursor.Enabled = false;

            int[] screen = new int[] { 44, 61, 64, 127, 34, 61, 66, 127, 34, 51, 53 };
            Screen.DrawString(screen, 11);
            screen = new int[] { 0x80 + 8, 4, 0x80 + 8, 0x80 + 8, 0x80 + 8, 3, 0x80 + 8, 0x80 + 8, 0x80 + 8, 2, 0x80 + 9 };
            OutScreen.DrawString(screen, 11);
        }

        public void returnResult(int returnResult)
        {
            result = returnResult;

            // The current handler must be unsubscribed before it is replaced, or both the menu and
            // the caller would receive the next key.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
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
            result = 1;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn((object)this, e);
            }
        }

        public void On70()
        {
            this.result = 21;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn((object)this, e);
            }
        }

        public void On71()
        {
            this.result = 22;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn((object)this, e);
            }
        }

        public void On72()
        {
            this.result = 23;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn((object)this, e);
            }
        }

        public void OnLogic()
        {
            // The submenu saves this menu's handler so that returning from it passes keys back
            // here before this menu itself returns.
            Logic3 logic = new Logic3(Screen.ClickHandler);

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(logic.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;

            logic.OnReturn += new EventHandler(logic3_OnReturn);
        }

        /// <summary>
        /// Forwards the submenu's choice unchanged and closes this menu as well.
        /// </summary>
        public void logic3_OnReturn(object sender, EventArgs e)
        {
            Logic3 logic = (Logic3)sender;
            returnResult(logic.result);
        }

        /// <summary>
        /// Sender is a key name whose text after the first character is the key number; other keys
        /// are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            String str = (String)sender;
            String str1 = str.Substring(1);

            int i = System.Convert.ToInt32(str1);
            switch (i)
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
                case 12:
                    OnLogic();
                    break;
            }
        }
    }
}
