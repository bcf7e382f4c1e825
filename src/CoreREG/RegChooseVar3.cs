#region

using System;

#endregion

namespace MIVIREX.CoreREG
{
    // RegChooseVar3
    internal class RegChooseVar3
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        /// <summary>
        /// Shows the variable-selection menu and takes over the cursor timer. The caller's click
        /// handler is kept so it can be restored on exit.
        /// </summary>
        public RegChooseVar3(EventHandler handler)
        {
            previousHanlder = handler;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] p = new int[]
                      {
                          78, 127, 127, 79, 127, 127, 127, 127, 127,
                          127, 127, 127
                      };
            DisplayScreen.Screen.DrawStringNotSafe(p, 12);
            DisplayScreen.Screen.padRightP.Visible = false;
            DisplayScreen.Screen.padLeftP.Visible = true;
            p = new int[]
                {
                    136, 136, 136, 136, 136, 136, 3, 136, 136,
                    2, 137
                };
            DisplayScreen.OutScreen.DrawString(p, 11);
        }
        /// <summary>
        /// The sender is a button id string. Its first character is dropped and the rest is parsed
        /// as the key number. Unlisted keys are ignored.
        /// </summary>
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

                case 54:
                    On54();
                    break;

                case 4:
                    OnLeft();
                    break;
            }
        }
        /// <summary>
        /// Hands control back to the previous handler. The order matters: unsubscribe the current
        /// handler, swap it, then subscribe. Otherwise the old handler would stay attached or the
        /// new one would be attached twice.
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
        /// Key 54 returns result 0. Keys 70 and 71 return 20 and 21, and the left key returns 1.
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
            result = 20;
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
            result = 21;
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
        /// Result 1 tells the parent menu to show itself again rather than take a value.
        /// </summary>
        public void OnLeft()
        {
            DisplayScreen.Screen.padLeftP.Visible = false;
            returnResult(1);
        }
    }
}
