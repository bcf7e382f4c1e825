using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreBase
{
    /// <summary>
    /// Number-base picker menu: takes over the shared button handler until a choice is made, then
    /// gives it back and raises OnReturn with the choice in result.
    /// </summary>
    internal class BaseChooseCLR
    {
        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;
        //          TÍNH TOÁN HỆ CÓ SỐ
        public BaseChooseCLR(EventHandler handler)
        {
            // Kept so the handler that was active before this menu can be reinstalled on exit.
            previousHanlder = handler;
            // The cursor blink is stopped while the menu is shown and restarted on every exit
            // path.
            Screen.timerCursor.Enabled = false;
            Screen.DrawString(new int[] { 33, 49, 58, 127, 33, 61, 50, 51, 127, 21, 58, 58 }, 12);
            OutScreen.DrawString(new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 }, 11);
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            // Button names carry a one-letter prefix followed by the key number, so the first
            // character is dropped before parsing; a name without digits after it would make
            // Convert.ToInt32 throw.
            string name = sender.ToString();
            String number = name.Substring(1);
            switch (Convert.ToInt32(number))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                default: break;
            }
        }
        public void returnResult(int returnResult)
        {
            // Order matters: the current handler must be detached from Form1.OnButtonClick before
            // Screen.ClickHandler is overwritten, or the menu handler would stay subscribed.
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
        public void On54() // Cancel
        {
            // Cancel reports 0, which callers must read as no base chosen.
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
            // The three menu keys report 11, 12 and 13; callers rely on these codes.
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
    }
}
