using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreSD
{
    class SdDataFull
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        /// <summary>
        /// Keeps the handler that was active before this screen, so returnResult can reinstate it
        /// when the screen is dismissed.
        /// </summary>
        public SdDataFull(EventHandler handler)
        {
            this.previousHanlder = handler;

            // The cursor blink is stopped while the message is shown, and returnResult turns it
            // back on.
            Screen.timerCursor.Enabled = false;

            int[] cpuStatus1 = { 0x7f, 0x7f, 0x7f, 0x18, 0x2f, 0x42, 0x2f, 0x7f, 0x1a, 0x43, 0x3a, 0x3a };
            Screen.DrawString(cpuStatus1, cpuStatus1.Length);

            int[] cpuStatus2 =
                {
                    0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x89
                };
            OutScreen.DrawString(cpuStatus2, cpuStatus2.Length);
        }

        public void ButtonClick(Object sender, EventArgs e)
        {
            String btn = (string)sender;
            // The sender is a button name string; the first character is dropped and the rest is
            // parsed as the key number.
            String sName = btn.Substring(1);

            switch (Convert.ToInt32(sName))
            {
                // Only keys 54 and 45 respond; every other key is ignored.
                case 54:
                case 45:
                    this.On54();
                    break;
            }
        }

        /// <summary>
        /// The current handler must be unsubscribed before it is replaced, or both handlers would
        /// receive clicks.
        /// </summary>
        public void returnResult(int returnResult)
        {
            this.result = returnResult;

            // KET THUC HAM HIEN TAI
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            // This is raised after the previous handler is restored, so listeners see the earlier
            // input state.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void On54()
        {
            // Hands input to SdEditOff, and when it returns, its result is passed on through
            // returnResult.
            SdEditOff sdEditOff = new SdEditOff(Screen.ClickHandler);

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(sdEditOff.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;

            sdEditOff.OnReturn += sdEditOff_OnReturn;
        }

        private void sdEditOff_OnReturn(object sender, EventArgs e)
        {
            SdEditOff sdEditOff = (SdEditOff)sender;
            this.returnResult(sdEditOff.result);
        }
    }
}
