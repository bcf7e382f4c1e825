using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Matrix selection submenu. It takes over the button handler while open and gives it back on
    /// every exit path.
    /// </summary>
    class MatrixMenu2
    {
        public int result;
        public EventHandler previousHanlder;

        public event EventHandler OnReturn;

        /// <summary>
        /// handler is the click handler to restore when the menu closes. The number arrays are
        /// display glyph codes.
        /// </summary>
        public MatrixMenu2(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            int[] input = {24, 51, 66, 127, 40, 64, 60, 127, 127, 127, 127};
            Screen.DrawString(input, input.Length);
            ScreenMat.padLeftP.Visible = true;
            input = new int[] { 136, 136, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(input, input.Length);
        }

        /// <summary>
        /// sender is a key name string whose text after the first character is the key number. Any
        /// other key is ignored and the menu stays open.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            
                string st = (string)sender;
                string number = st.Substring(1);
            
            
            switch (Convert.ToInt32(number))
            {

                case 70:
                On70();
                    break;

                case 71:

                   
                    On71();                
                    break;

                case 54:
                    On54();
                    break;

                case 4:
                    OnLeft();
                    break;
                
                
            }

        }

        

        /// <summary>
        /// Puts the previous handler back: the current one is removed before the new one is added,
        /// so the two are never both attached. OnReturn fires only after this, so a subscriber sees
        /// the restored state.
        /// </summary>
        public void returnResult(int returnResult)
        {
            
            result = returnResult;
            ScreenMat.padLeftP.Visible = false;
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
        /// Key 54 closes the menu with result 0.
        /// </summary>
        public void On54()
        {
            result = 0;
            ScreenMat.padLeftP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs ek = new EventArgs();
                OnReturn(this, ek);
            }
        }

       

        /// <summary>
        /// Key 70 closes the menu with result 21.
        /// </summary>
        public void On70()
        {
            result = 21;
            ScreenMat.padLeftP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs ek = new EventArgs();
                OnReturn(this, ek);
            }
        }

        /// <summary>
        /// Key 71 closes the menu with result 22.
        /// </summary>
        public void On71()
        {
            result = 22;
            ScreenMat.padLeftP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs ek = new EventArgs();
                OnReturn(this, ek);
            }
        }

        //xử lí phím trái
        public void OnLeft()
        {
            // Left key closes the menu with result 1.
            Screen.padLeftP.Visible = false;
            returnResult(1);
        }

    }
}
