using System;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using Screen = MIVIREX.DisplayScreen.Screen;
 
namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Distribution picker: draws a menu, then restores the previous click handler and raises
    /// OnReturn with the chosen code.
    /// </summary>
    internal class RegChooseDISTR
    {
        public Int32 result;
        public EventHandler previousHanlder;
 
        public event EventHandler OnReturn;
 
        /// <summary>
        /// The caller's handler is kept so it can be put back when a choice is made; the cursor
        /// timer is paused while the menu shows.
        /// </summary>
        public RegChooseDISTR(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            Int32[] tempChar = new Int32[] {36, 118, 127, 37, 118, 127, 38, 118, 127, 130, 66, 127};
            Screen.DrawString(tempChar, 12);
            tempChar = new Int32[] { 5, 136, 136, 4, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(tempChar, 11);
        }
 
        /// <summary>
        /// The sender string carries the button number after its first character; buttons not
        /// listed are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            String fakesSender = (String)sender;
            String button = fakesSender.Substring(1);
            switch (Convert.ToInt32(button))
            {
                case 60:
                    On60();
                    break;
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
        /// Unhooks this menu's handler and rehooks the saved one before raising OnReturn, so
        /// listeners see the original input handler active.
        /// </summary>
        public void returnResult(Int32 returnResult)
        {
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
 
        /// <summary>
        /// Button 54 returns 0; the other buttons return 11, 12, 13 or 14.
        /// </summary>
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
                OnReturn(this, e);
            }
        }
 
        public void On70()
        {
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
 
        public void On60()
        {
            result = 14;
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
