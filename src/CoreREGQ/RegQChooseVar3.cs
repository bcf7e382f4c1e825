using System;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using Screen = MIVIREX.DisplayScreen.Screen;
 
namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Variable picker: hides the right arrow and shows the left one; Left goes back with code 1.
    /// </summary>
    internal class RegQChooseVar3
    {
        public Int32 result;
        public EventHandler previousHanlder;
 
        public event EventHandler OnReturn;
 
        /// <summary>
        /// The caller's handler is saved so it can be restored once a choice is made.
        /// </summary>
        public RegQChooseVar3(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            Int32[] tempChar = new Int32[] { 78, 99, 127, 78, 100, 127, 127, 79, 127, 127, 127, 127 };
            Screen.DrawStringNotSafe(tempChar, 12);
            Screen.padRightP.Visible = false;
            Screen.padLeftP.Visible = true;
            tempChar = new Int32[] { 136, 136, 136, 4, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(tempChar, 11);
        }
 
        /// <summary>
        /// The sender string holds the button number after its first character; other buttons are
        /// ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            String fakesSender = (String)sender;
            String button = fakesSender.Substring(1);
            switch (Convert.ToInt32(button))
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
                case 4:
                    OnLeft();
                    break;
            }
        }
 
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
        /// Button 54 returns 0; buttons 70, 71 and 72 return 20, 21 and 22.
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
            result = 20;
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
            result = 21;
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
            result = 22;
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
        /// Hides the left arrow before handing back 1, the code for stepping to the previous menu.
        /// </summary>
        public void OnLeft()
        {
            Screen.padLeftP.Visible = false;
            returnResult(1);
        }
    }
}
