using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreDegree2
{
    /// <summary>
    /// Modal screen that takes over button clicks until key 54 or returnResult gives control back
    /// to the previous handler.
    /// </summary>
    class Degree2MemClear
    {
        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;

        public Degree2MemClear(EventHandler handler)
        {
            previousHanlder = handler;

            // The cursor timer is off while this screen shows; both exit paths turn it back on.
            Screen.timerCursor.Enabled = false;


            int[] strTmp = new int[] { 0x21, 0x33, 0x3B, 0x7F, 0x31, 0x3A, 0x33, 0x2F, 0x40, 0x7F, 0x7F, 0x7F };
            Screen.DrawString(strTmp, 12);
            int[] strOut = new int[] { 0x01, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x89 };
            OutScreen.DrawString(strOut, 11);
        }

        /// <summary>
        /// The sender is a button id whose text after the first character must be an integer; other
        /// keys are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string block = (string)sender;
            string opt = block.Substring(1);
            int opNum = Convert.ToInt32(opt);
            switch (opNum)
            {
              
                case 54: On54(); break;//54
            }
        }

        /// <summary>
        /// Restores the previous click handler and cursor before raising OnReturn, so listeners run
        /// in the restored state.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // Remove the current handler while ClickHandler still refers to it, then subscribe the
            // restored one.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs arg = new EventArgs();
                OnReturn(this, arg);
            }
        }

        /// <summary>
        /// Key 54 leaves the screen with result 0.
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
                EventArgs arg = new EventArgs();
                OnReturn(this, arg);
            }
        }


    }
}
