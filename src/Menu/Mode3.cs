using System;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Mode sub-menu: key 70 opens Mode31 and key 6 opens Mode4, each nested menu returning its
    /// result back through this one.
    /// </summary>
    public class Mode3
    {
        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;


        public Mode3(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            Screen.DrawString(new int[] { 25, 37, 34, 127, 33, 21, 40, 127, 42, 23, 40 }, 11);
            OutScreen.DrawString(new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 }, 11);
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            string name = sender.ToString();
            String number = name.Substring(1);
            switch (Convert.ToInt32(number))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 6: OnMode(); break;
                default: break;
            }
        }
        public void On54()
        {
            // Cancel here reports 1, not 0 as in the base menu.
            result = 1;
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
            // The nested menu is given the current handler, which is this menu's ButtonClick, so
            // its exit restores control here before mode31_OnReturn forwards the result.
            Mode31 mode31 = new Mode31(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(mode31.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            mode31.OnReturn += new EventHandler(mode31_OnReturn);
        }
        void mode31_OnReturn(object sender, EventArgs e)
        {
            Mode31 mode31 = (Mode31)sender;
            // Forwarding through returnResult restores previousHanlder, so one nested choice
            // closes both menus at once.
            returnResult(mode31.result);
        }
        public void returnResult(int returnResult)
        {
            // Detach first, then replace and reattach, so exactly one handler stays subscribed to
            // Form1.OnButtonClick.
            result = returnResult;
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
            // Keys 71 and 72 report 33 and 34 directly without opening a sub-menu.
            result = 33;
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
            result = 34;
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
        public void OnMode()
        {
            // When Configure.InputMode is 23 the mode key closes the menu with 0 instead of
            // opening Mode4.
            if (Configure.InputMode == 23) returnResult(0);
            else
            {
                Mode4 mode4 = new Mode4(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode4.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode4.OnReturn += new EventHandler(mode4_OnReturn);
            }
        }
        void mode4_OnReturn(object sender, EventArgs e)
        {
            Mode4 mode4 = (Mode4)sender;
            returnResult(mode4.result);
        }
    }
}
