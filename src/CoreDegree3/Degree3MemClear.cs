using System;
using MIVIREX.CoreBase;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// Modal memory-clear prompt. It takes over button input until a key returns control to the
    /// handler passed to the constructor.
    /// </summary>
    class Degree3MemClear
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        public Degree3MemClear(EventHandler handler)
        {
            previousHanlder = handler;

            // The cursor blink is off while the prompt is shown. Every return path turns it back
            // on.
            DisplayScreen.Screen.timerCursor.Enabled = false;

            int[] strs = { 33, 51, 59, 127, 49, 58, 51, 47, 64, 127, 127, 127 };
            Screen.DrawString(strs, strs.Length);

            strs = new int[] { 1, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            OutScreen.DrawString(strs, strs.Length);

        }
        /// <summary>
        /// The sender is a string of one prefix character followed by a decimal key code.
        /// Convert.ToInt32 throws if the rest is not numeric. Only code 54 is acted on; other keys
        /// are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string b = (string)sender;
            string d = b.Substring(1, (b.Length - 1));
            int code = Convert.ToInt32(d);

            switch (code)
            {
                case 54:
                    this.On54();
                    break;
                default:
                    break;
            }
        }
        public void returnResult(int returnResult)
        {

            result = returnResult;
            
            // Unsubscribe the current handler before replacing it. Otherwise this prompt would
            // keep receiving clicks after it returns.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            DisplayScreen.Screen.timerCursor.Enabled = true;


            // Callers read result inside OnReturn, so result must be set before this fires.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On54()
        {
            // Key 54 always returns 0, whatever returnResult was given earlier.
            result = 0;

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
