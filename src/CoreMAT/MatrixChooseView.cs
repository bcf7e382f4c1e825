using System.Windows.Forms;
namespace MIVIREX.CoreMAT
{
    using System;
    using DisplayScreen;
    
    /// <summary>
    /// Same modal pattern as MatrixDimMenu, with one more entry on button 60.
    /// </summary>
    internal class MatrixChooseView
    {
        public int result = 0;
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;

        /// <summary>
        /// The previous handler is restored on every exit path, so it must be the one that was
        /// active before this view opened.
        /// </summary>
        public MatrixChooseView(EventHandler handler)
        {
            this.previousHanlder = handler;
         
            Screen.timerCursor.Enabled = false;
            int[] screen = { 21, 127, 127, 22, 127, 127, 23, 127, 127, 21, 60, 65 };
            Screen.DrawString(screen, 12);   

            int[] outscreen = { 5, 136, 136, 04, 136, 136, 03, 136, 136, 02, 137 };
            OutScreen.DrawString(outscreen, 11);

        }
      

        public void ButtonClick(object sender, EventArgs e)
        {
            // Button names carry a one-character prefix; the rest must be numeric, otherwise
            // Convert.ToInt32 throws.
            string buttonName = (string)sender;
            string idButtonName = buttonName.Substring(1); // Lấy số button

            switch (Convert.ToInt32(idButtonName))
            {
                case 60:
                    On60();
                    break;
                case 70:
                    On70();
                    break;
                case 71:
                    On71();
                    break;
                case 72:
                    On72();
                    break;
                case 54:
                    On54();
                    break;
                default:
                    break;
            }
        }
        
        /// <summary>
        /// result is set before OnReturn fires, so listeners read the new value.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
          

            // Remove before re-adding, so only the restored handler stays attached to
            // Form1.OnButtonClick.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs args = new EventArgs();
                OnReturn(this, args);

            }
        }
        /// <summary>
        /// Button 54 exits with result 0.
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
                EventArgs args = new EventArgs();
                OnReturn(this, args);

            }
        }
        /// <summary>
        /// Button 60 gives result 14; buttons 70 to 72 give 11 to 13, as in MatrixDimMenu.
        /// </summary>
        public void On60() 
        {
            result = 14;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs args = new EventArgs();
                OnReturn(this, args);
                
            }
        }
        public void On70()
        {
            result = 11;
          

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs args = new EventArgs();
                OnReturn(this, args);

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
                EventArgs args = new EventArgs();
                OnReturn(this, args);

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
                    EventArgs args = new EventArgs();
                    OnReturn(this, args);

                }
           
        }
    }
}
