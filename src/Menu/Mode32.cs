using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Modal mode-choice menu. result is 322 for key 71, 323 for key 72, and 1 for key 54 or left.
    /// </summary>
    public class Mode32
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        public Mode32(EventHandler handler)
        {
            previousHanlder = handler;

            DisplayScreen.Screen.timerCursor.Enabled = false;

            int[] strs = { 24, 51, 53, 64, 51, 51, 112, 127, 127, 127, 127 };
            Screen.DrawString(strs, strs.Length);




            // The left-pad indicator is shown while this menu is open.
            Screen.padLeftP.Visible = true;

            strs = new int[] { 136, 136, 136, 136, 136, 4, 136, 136, 3, 136, 137 };
            OutScreen.DrawString(strs, strs.Length);
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is a prefix character plus a decimal key code. Convert.ToInt32 throws if
            // the rest is not a number.
            string b = (string)sender;
            string d = b.Substring(1, (b.Length - 1));
            int code = Convert.ToInt32(d);

            switch (code)
            {
                case 71:
                    this.On71();
                    break;
                case 72:
                    this.On72();
                    break;
                case 54:
                    this.On54();
                    break;
                case 4:
                    this.OnLeft();
                    break;
                default:
                    break;
            }

        }

        public void On54()
        {
            result = 1;
            // The handler must be removed before it is replaced, or this menu would keep receiving
            // clicks after closing.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;


            // Listeners read result, so it is assigned before the event fires.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On71()
        {
            result = 322;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;


            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On72()
        {
            result = 323;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;


            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        /// <summary>
        /// Left leaves the menu with the same result as key 54.
        /// </summary>
        public void OnLeft()
        {
            Screen.padLeftP.Visible = true;
            this.returnResult(1);
        }
        public void returnResult(int returnResult)
        {

            result = returnResult;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;


            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
    }
}
