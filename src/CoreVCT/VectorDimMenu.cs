using System.Windows.Forms;
namespace MIVIREX.CoreVCT
{
    using System;
    using DisplayScreen;
    
    /// <summary>
    /// Modal menu that takes over the button handler, reports a choice in result and gives control
    /// back through OnReturn.
    /// </summary>
    internal class VectorDimMenu
    {
        public int result = 0;
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;

        /// <summary>
        /// The handler passed in is reinstalled on every exit path, so it must be the one that was
        /// active before this menu was shown.
        /// </summary>
        public VectorDimMenu(EventHandler handler)
        {
            this.previousHanlder = handler;
         
            // The cursor timer is stopped while the menu is drawn and restarted on every exit.
            Screen.timerCursor.Enabled = false;
            int[] screen = { 21, 127, 127, 22, 127, 127, 23, 127, 127, 127, 127, 127 };
            Screen.DrawString(screen, 12);   

            int[] outscreen = { 136, 136, 136, 04, 136, 136, 03, 136, 136, 02, 137 };
            OutScreen.DrawString(outscreen, 11);

        }
      

        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is the button name as a string, and everything after its first character
            // must parse as an integer, otherwise Convert.ToInt32 throws.
            string buttonName = (string)sender;
            string idButtonName = buttonName.Substring(1); // Lấy số button

            switch (Convert.ToInt32(idButtonName))
            {
                case 70:
                    On70();
                    break;
                case 71:
                    On71();
                    break;
                case 72:
                    On72();
                    break;
                case 54: On54();
                    break;
               
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Every exit sets result before OnReturn fires, so listeners can read it inside the event.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
          

            // Unsubscribe first, then replace and resubscribe, so the menu's handler is not left
            // attached next to the restored one.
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
        /// Button 54 leaves with result 0, which listeners can read as no choice made.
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
        /// Buttons 70, 71 and 72 give results 11, 12 and 13 in that order.
        /// </summary>
        public void On70()
        {
            result = 11;
          

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
          
            Form1.OnButtonClick +=Screen.ClickHandler;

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
