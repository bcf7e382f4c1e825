using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Fourth page of the mode menu: 41 Deg, 42 Rad, 43 Gra. The mode key turns to the page
    /// Fix, Sci, Norm (Mode51, Mode52, Mode53), and from there to Mode6.
    /// </summary>
    public class Mode4
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        // false: Deg Rad Gra, true: Fix Sci Norm
        private bool page5;

        /// <summary>
        /// Starts on the Deg, Rad, Gra page with the cursor blink stopped until returnResult.
        /// </summary>
        public Mode4(EventHandler handler)
        {
            previousHanlder = handler;
            page5 = false;
            Screen.timerCursor.Enabled = false;
            //draw "Deg Rad Gra"
            Screen.DrawString(new int[] { 24, 51, 53, 127, 38, 47, 50, 127, 27, 64, 47 }, 11);
            OutScreen.DrawString(new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 }, 11);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // Parses the key number from the text after the first character of the key name, such
            // as "b71" giving 71.
            string name = sender.ToString();
            String number = name.Substring(1);
            switch (Convert.ToInt32(number))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 6: OnMode(); break;
                default: break;
            }
        }

        public void returnResult(int returnResult)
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

        public void On54()
        {
            returnResult(1);
        }

        /// <summary>
        /// On the first page, keys 70 to 72 return 41 to 43 directly. On the second page they open
        /// Mode51 to Mode53, and the result of the opened menu is passed up unchanged.
        /// </summary>
        public void On70()
        {
            if (!page5) returnResult(41);
            else
            {
                Mode51 mode51 = new Mode51(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode51.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode51.OnReturn += new EventHandler(mode51_OnReturn);
            }
        }

        public void On71()
        {
            if (!page5) returnResult(42);
            else
            {
                Mode52 mode52 = new Mode52(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode52.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode52.OnReturn += new EventHandler(mode52_OnReturn);
            }
        }

        public void On72()
        {
            if (!page5) returnResult(43);
            else
            {
                Mode53 mode53 = new Mode53(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode53.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode53.OnReturn += new EventHandler(mode53_OnReturn);
            }
        }

        public void OnMode()
        {
            // The first press only redraws and sets page5. The handler stays on this page, so the
            // same keys now mean Fix, Sci, Norm.
            if (!page5)
            {
                page5 = true;
                //draw "Fix Sci Norm"
                Screen.DrawString(new int[] { 26, 55, 70, 127, 39, 49, 55, 127, 34, 61, 64, 59 }, 12);
                OutScreen.DrawString(new int[] { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 }, 11);
            }
            else
            {
                // A second press opens Mode6, whose result is returned through mode6_OnReturn.
                Mode6 mode6 = new Mode6(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode6.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode6.OnReturn += new EventHandler(mode6_OnReturn);
            }
        }

        /// <summary>
        /// Each sub-page's return goes through this page's returnResult. That call restores the
        /// handler that was active before Mode4 opened, then raises OnReturn.
        /// </summary>
        void mode51_OnReturn(object sender, EventArgs e)
        {
            Mode51 mode51 = (Mode51)sender;
            returnResult(mode51.result);
        }

        void mode52_OnReturn(object sender, EventArgs e)
        {
            Mode52 mode52 = (Mode52)sender;
            returnResult(mode52.result);
        }

        void mode53_OnReturn(object sender, EventArgs e)
        {
            Mode53 mode53 = (Mode53)sender;
            returnResult(mode53.result);
        }

        void mode6_OnReturn(object sender, EventArgs e)
        {
            Mode6 mode6 = (Mode6)sender;
            returnResult(mode6.result);
        }
    }
}
