using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreSD
{
    /// <summary>
    /// A modal menu that takes over the button handler until a choice is made. result is 11, 12 or
    /// 13 for keys 70, 71 and 72, and 0 for key 54. It then restores previousHanlder and raises
    /// OnReturn.
    /// </summary>
    internal class SdChooseVar
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        public SdChooseVar(EventHandler handler)
        {
            previousHanlder = handler;
            // The cursor blink is stopped while the menu is on screen and turned back on when it
            // returns.
            Screen.timerCursor.Enabled = false;
            int[] temp = new int[12];
            temp[0] = 180; //v
            temp[1] = 127; //space
            temp[2] = 127; //space
            temp[3] = 70; //7
            temp[4] = 84; //a
            temp[5] = 60; //,
            temp[6] = 127; //space
            temp[7] = 70; //8
            temp[8] = 84; //b
            temp[9] = 60; //,
            temp[10] = 179; //w //9
            temp[11] = 127; //space
            Screen.DrawString(temp, 12);

            temp = new int[11];
            temp[0] = 136;
            temp[1] = 4;
            temp[2] = 136;
            temp[3] = 136;
            temp[4] = 136;
            temp[5] = 3;
            temp[6] = 136;
            temp[7] = 136;
            temp[8] = 136;
            temp[9] = 2;
            temp[10] = 137;
            OutScreen.DrawString(temp, 11);
        }

        public void ButtonClick(Object sender, EventArgs e)
        {
            // The sender is the button tag string; its first character is dropped and the rest is
            // parsed as the key number.
            string tag = (string)sender;

            string temp;
            temp = tag.Substring(1);

            switch (Convert.ToInt32(temp))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;

            }
        }

        public void returnResult(int returnResult)
        {
            result = returnResult; ;
            // The current handler must be removed before it is replaced, otherwise both would
            // receive clicks.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }
        }

        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }
        }

        public void On70()
        {
            result = 11;
            //Điều khiển lại
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            //Bật mọi thứ lên cho trở lại
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }

        }

        public void On71()
        {
            result = 12;
            //Điều khiển lại
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            //Bật mọi thứ lên cho trở lại
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }

        }

        public void On72()
        {
            result = 13;
            //Điều khiển lại
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            //Bật mọi thứ lên cho trở lại
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }

        }
    }
}
