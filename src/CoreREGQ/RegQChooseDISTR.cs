using System;
using MIVIREX.Exceptions;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
namespace MIVIREX.CoreREGQ
{
    /// <summary>
    /// Modal chooser for a distribution option: it takes over the shared button handler while shown
    /// and hands it back, with a result code, when a choice is made.
    /// </summary>
    class RegQChooseDISTR
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        /// <summary>
        /// The handler passed in is the one restored on return, so it must be the handler that was
        /// active before this chooser was attached.
        /// </summary>
        public RegQChooseDISTR( EventHandler handler)
        {
            this.previousHanlder = handler;
            // The blinking cursor is stopped while the menu is drawn; every exit path turns it
            // back on.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] convertArray = { 36, 118, 127, 37, 118, 127, 38, 118, 127, 130, 66, 127 };
            Screen.DrawString(convertArray, 12);
            convertArray = new int[] { 5, 136, 136, 4, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(convertArray, 11);
        }
        public void ButtonClick(Object sender, EventArgs e)
        {
            // The sender is a string whose first character is dropped and the rest parsed as a
            // button number, e.g. "K70" gives 70; non-numeric text throws from Convert.ToInt32.
            String st = (String)sender;
            String outSt = st.Substring(1);
             switch (Convert.ToInt32(outSt))
            {
                case 60:
                    this.On60();
                    break;
                case 70:
                    this.On70();
                    break;
                case 71:
                    this.On71();
                    break;
                case 72:
                    this.On72();
                    break;

                case 54:
                    this.On54();
                    break;
            }
                
        }
        /// <summary>
        /// Returns with an arbitrary code; it restores the handler and fires OnReturn exactly like
        /// the fixed-key exits.
        /// </summary>
        public void returnResult( int returnResult)
        {
            this.result = returnResult;
            // Unsubscribe before replacing the handler, otherwise this chooser would keep
            // receiving clicks after it returns.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        /// <summary>
        /// Key 54 leaves the menu with result 0, which callers can treat as no choice made.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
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
            // Keys 70, 71, 72 and 60 map to results 11, 12, 13 and 14 respectively.
            result = 11;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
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
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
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
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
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
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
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
