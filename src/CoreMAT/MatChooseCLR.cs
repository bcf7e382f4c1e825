using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Modal menu: while shown it owns the button click handler and hands it back to the previous
    /// one before raising OnReturn.
    /// </summary>
    class MatChooseCLR
    {

        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;

        public MatChooseCLR(EventHandler handler)
        {
            previousHanlder = handler;

            // The cursor blink timer stays off while the menu is up and is switched back on by
            // every exit path.
            Screen.timerCursor.Enabled = false;

            // Glyph codes drawn on the main line; the count passed must match the array length, 12
            // here.
            int[] strTmp = new int[] { 0x21, 0x31, 0x3A, 0x7F, 0x21, 0x3D, 0x32, 0x33, 0x7F, 0x15, 0x3A, 0x3A };
            Screen.DrawString(strTmp, 12);
            // Glyph codes for the indicator line, 11 entries to match the count passed.
            int[] strOut = new int[] { 0x88, 0x04, 0x88, 0x88, 0x88, 0x03, 0x88, 0x88, 0x88, 0x02, 0x89 };
            OutScreen.DrawString(strOut, 11);
        }

        /// <summary>
        /// The sender is the button id string; its first character is skipped and the rest must
        /// parse as an integer, or Convert.ToInt32 throws.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string block = (string)sender;
            string opt = block.Substring(1);
            int opNum = Convert.ToInt32(opt);
            switch (opNum)
            {
                case 70: On70(); break;//70
                case 71: On71(); break;//71
                case 72: On72(); break;//72
                case 54: On54(); break;//54


            }
        }

        /// <summary>
        /// Exit with an arbitrary code. The handler swap must run before OnReturn so the listener
        /// sees the previous handler already installed.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // Unsubscribe before replacing ClickHandler, since once the field holds a new delegate
            // the old one can no longer be removed.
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
        /// Key 54 leaves the menu with result 0.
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

        /// <summary>
        /// Key 70 leaves the menu with result 11.
        /// </summary>
        public void On70()
        {
            result = 11;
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
        /// Key 71 leaves the menu with result 12.
        /// </summary>
        public void On71()
        {
            result = 12;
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
        /// Key 72 leaves the menu with result 13.
        /// </summary>
        public void On72()
        {
            result = 13;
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
