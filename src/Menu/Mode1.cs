using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// One page of the mode menu; while open it replaces the form's key handler and hands the
    /// chosen mode number to OnReturn subscribers through result.
    /// </summary>
    public class Mode1
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        /// <summary>
        /// handler is the key handler active before the menu opened; it is put back when a mode is
        /// chosen.
        /// </summary>
        public Mode1(EventHandler handler)
        {
            previousHanlder = handler;
            //hide CURS
            Screen.timerCursor.Enabled = false;
            //draw "COMP"
            int[] drawSrtring = {23, 35, 33, 36, 127, 23, 33, 36, 32, 44, 127};
            Screen.DrawString(drawSrtring, 11);
            drawSrtring = new int[]{136, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137};
            OutScreen.DrawString(drawSrtring, 11);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            string button = (string)sender;
            // The sender is a key name string whose text after the first character must parse as
            // an integer, or Convert.ToInt32 throws; unmatched codes are ignored.
            string click = button.Substring(1);

            switch (Convert.ToInt32(click))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 54: On54(); break;
                case 6: OnMode(); break;
            }
        }        

        public void returnResult(int returnResult)
        {
            result = returnResult;
            // Unsubscribe before swapping so the menu handler stops receiving keys, then
            // resubscribe the restored handler.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            // result is set and key handling restored before OnReturn fires, so subscribers read
            // the final value.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void OnMode()
        {
            // Mode2 gets this page's handler as its previous one, so on return it hands keys back
            // here briefly before returnResult restores the original handler.
            Mode2 mode2 = new Mode2(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = mode2.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            mode2.OnReturn += new EventHandler(mode2_OnReturn);
        }

        /// <summary>
        /// Forwards the second page's choice as this page's result.
        /// </summary>
        void mode2_OnReturn(object sender, EventArgs e)
        {
            Mode2 mode2 = (Mode2)sender;
            returnResult(mode2.result);
        }

        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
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
            Screen.ClickHandler = previousHanlder;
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
            Screen.ClickHandler = previousHanlder;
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
