using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreComp
{
    /// <summary>
    /// Menu for choosing which memory to clear. It takes over button input until a choice is made.
    /// </summary>
    class CompChooseCLR
    {
        public int result;

        public System.EventHandler previousHanlder;

        public CompChooseCLR(System.EventHandler handler)
        {
            // The saved handler is restored on every exit.
            previousHanlder = handler;

            Screen.timerCursor.Enabled = false;
            // The values are screen glyph codes for the menu text, drawn as 12 cells.
            int[] scr = new int[]{
                33,49,58,127,
                33,61,50,51,127,
                21,58,58
                };
            Screen.DrawString(scr, 12);
            scr = new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(scr, 11);
        }

        public event EventHandler OnReturn;

        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            string sButton = st.Substring(1);

            // Only buttons 70 to 72 and 54 respond; all other keys are ignored while the menu is
            // shown.
            switch (Convert.ToInt32(sButton))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
            }
        }

        public void returnResult(int returnResult)
        {
            // Like the On methods, this restores input before raising OnReturn, so listeners see
            // the normal handler already in place.
            result = returnResult;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

        //EXIT
        public void On54()
        {
            // Result 0 means exit without clearing.
            result = 0;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

        //CLr(Mixed)
        public void On70()
        {
            // Results 11, 12 and 13 select the three clear options. The caller acts on these
            // numbers, so they must not change.
            result = 11;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }
        //CLR(Stats)
        public void On71()
        {
            result = 12;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }
        //CLR(variables)
        public void On72()
        {
            result = 13;

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder.Invoke;
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) OnReturn(this, new EventArgs());
        }

    }
}
