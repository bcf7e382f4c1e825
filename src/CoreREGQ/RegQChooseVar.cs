#region

using System;

#endregion

namespace MIVIREX.CoreREGQ
{
    //RegQChooseVar
    internal class RegQChooseVar
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        /// <summary>
        /// Quadratic-regression variable menu. The caller's handler is saved and restored when a
        /// choice is made.
        /// </summary>
        public RegQChooseVar(EventHandler handler)
        {
            previousHanlder = handler;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] p = new int[]
                      {
                          180, 127, 127, 70, 84, 60, 127, 70, 84, 60,
                          179, 127
                      };
            DisplayScreen.Screen.DrawString(p, 12);
            DisplayScreen.Screen.padRightP.Visible = true;
            p = new int[]
                {
                    136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137
                };
            DisplayScreen.OutScreen.DrawString(p, 11);
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            string str = (string) sender;
            str = str.Substring(1);
            switch (Convert.ToInt32(str))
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

                case 5:
                    OnRight();
                    break;
            }
        }
        /// <summary>
        /// Restores the saved handler in the order unsubscribe, swap, subscribe, so exactly one
        /// handler stays attached.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                var e = new EventArgs();
                OnReturn(this, e);
            }
        }
        /// <summary>
        /// Key 54 returns 0. Keys 70, 71 and 72 return 11, 12 and 13.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                var e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On70()
        {
            result = 11;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                var e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On71()
        {
            result = 12;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                var e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On72()
        {
            result = 13;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                var e = new EventArgs();
                OnReturn(this, e);
            }
        }
        /// <summary>
        /// Opens the next menu page. It receives this menu's handler, so it returns control here
        /// when done.
        /// </summary>
        public void OnRight()
        {
            var regQChooseVar1 = new RegQChooseVar1(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = regQChooseVar1.ButtonClick;
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            regQChooseVar1.OnReturn += regQChooseVar1_OnReturn;
        }
        /// <summary>
        /// A sub-page result of 1 means the user stepped back, so this page is redrawn and stays
        /// active. Any other result is passed straight up.
        /// </summary>
        private void regQChooseVar1_OnReturn(object sender, EventArgs e)
        {
            var regQChooseVar1 = (RegQChooseVar1) sender;
            if (regQChooseVar1.result != 1)
            {
                returnResult(regQChooseVar1.result);
            }
            else
            {
                DisplayScreen.Screen.timerCursor.Enabled = false;
                int[] p = new int[]
                          {
                              180, 127, 127, 70, 84, 60, 127, 70, 84, 60
                              ,
                              179, 127
                          };
                DisplayScreen.Screen.DrawString(p, 12);
                DisplayScreen.Screen.padRightP.Visible = true;
            }
        }
    }
}
