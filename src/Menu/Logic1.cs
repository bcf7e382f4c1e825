using System;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Logic option menu. result is 11, 12 or 13 for keys 70, 71 and 72, and 1 for key 54. Key 12
    /// opens Logic2 and passes its result on.
    /// </summary>
    public class Logic1
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        public Logic1(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            int[] editText = { 21, 60, 50, 127, 35, 64, 127, 44, 60, 61, 64 };
            Screen.DrawString(editText, editText.Length);
            int[] outText = { 136, 136, 4, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(outText,outText.Length);
        }

        /// <summary>
        /// This is the shared exit path. It unsubscribes this menu's handler and restores the
        /// caller's handler before raising OnReturn, so only one handler is subscribed at a time.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = this.previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = this.previousHanlder;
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
            Screen.ClickHandler = this.previousHanlder;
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
            Screen.ClickHandler = this.previousHanlder;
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
            Screen.ClickHandler = this.previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Logic2 gets this menu's handler as its previous one, so returning from it brings keys
        /// back here first. logic2_OnReturn then exits through returnResult.
        /// </summary>
        public void OnLogic()
        {
            Menu.Logic2 log2 = new Logic2(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(log2.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            log2.OnReturn += new EventHandler(logic2_OnReturn);
        }

        /// <summary>
        /// sender is the Logic2 instance that raised OnReturn.
        /// </summary>
        public void logic2_OnReturn(object sender, EventArgs e)
        {
            Menu.Logic2 log2 = (Logic2)sender;
            returnResult(log2.result);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            string subSt = st.Substring(1);

            switch (Convert.ToInt32(subSt))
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
