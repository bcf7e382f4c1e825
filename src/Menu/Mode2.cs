using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Second page of the mode menu: 21 SD, REG through Mode22a (220 to 225), 23 BASE; the mode
    /// key opens Mode3.
    /// </summary>
    public class Mode2
    {
        /// <summary>
        /// Mode code handed to the OnReturn listeners.
        /// </summary>
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        /// <summary>
        /// Does not subscribe itself; the creator swaps Screen.ClickHandler to ButtonClick, as
        /// OnMode does for Mode3.
        /// </summary>
        public Mode2(EventHandler handler)
        {
            previousHanlder = handler;
            //hide CURS
            Screen.timerCursor.Enabled = false;
            //draw "SD REG BASE"
            int[] drawSrtring = { 39, 24, 127, 38, 25, 27, 127, 22, 21, 39, 25 };
            Screen.DrawString(drawSrtring, 11);
            drawSrtring = new int[] { 136, 136, 4, 136, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(drawSrtring, 11);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is the key name, such as "b70". The text after its first character is
            // parsed as the key number, and keys not listed are ignored.
            string button = (string)sender;
            string click = button.Substring(1);

            switch (Convert.ToInt32(click))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 6: OnMode(); break;
            }
        }

        public void returnResult(int returnResult)
        {
            result = returnResult;
            // Unsubscribes before swapping, or both handlers would receive clicks. Then it
            // restores the blink stopped in the constructor.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            // Raised after the previous handler is back, so listeners read result with input
            // already routed to them.
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        public void OnMode()
        {
            // Mode3 keeps this page's handler as its previous one. On return, mode3_OnReturn
            // passes its result up through returnResult, which then restores the handler that
            // opened this page.
            Mode3 mode3 = new Mode3(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = mode3.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            mode3.OnReturn += new EventHandler(mode3_OnReturn);
        }

        void mode3_OnReturn(object sender, EventArgs e)
        {
            Mode3 mode3 = (Mode3)sender;
            returnResult(mode3.result);
        }

        public void On54()
        {
            returnResult(1);
        }

        //SD
        public void On70()
        {
            returnResult(21);
        }

        //REG: Lin, Log, Exp on Mode22a, Pwr, Inv, Quad on Mode22b
        public void On71()
        {
            Mode22a mode22a = new Mode22a(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = mode22a.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            mode22a.OnReturn += new EventHandler(mode22a_OnReturn);
        }

        void mode22a_OnReturn(object sender, EventArgs e)
        {
            Mode22a mode22a = (Mode22a)sender;
            returnResult(mode22a.result);
        }

        //BASE
        public void On72()
        {
            returnResult(23);
        }
    }
}
