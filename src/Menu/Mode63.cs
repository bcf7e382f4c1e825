using System;
using System.Runtime.CompilerServices;
using MIVIREX.DisplayScreen;
using MIVIREX.Input;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Fraction-format menu. previousHanlder and result are inherited. Right moves on to Mode64 and
    /// left returns result 2.
    /// </summary>
    public class Mode63:AbtractMenu
    {
       
      
      
         private EventHandler ef;
        public override event EventHandler OnReturn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ef += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ef -= value;
            }

        }
        /// <summary>
        /// Shows both page arrows (padLeftP and padRightP) to signal that left and right move
        /// between menu pages.
        /// </summary>
        public Mode63(EventHandler handler)
        {
            previousHanlder = handler;
            
            Screen.timerCursor.Enabled = false;
            int[] kq = { 47, 48, 103, 49, 127, 50, 103, 49, 127, 127, 127, 127 };
            Screen.DrawString(kq, 12);
            kq = new int[] { 136, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(kq, 11);
            Screen.padRightP.Visible = true;
            Screen.padLeftP.Visible = true;
           
        }

       
         /// <summary>
         /// Shared exit path: restores the previous handler, restarts the cursor timer, then raises
         /// OnReturn with the given code.
         /// </summary>
         public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ef != null)
            {
                EventArgs e = new EventArgs();
                ef(this, e);
            }
        }
        #region Button Click handler
        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ef != null)
            {
                EventArgs e = new EventArgs();
                ef(this, e);
            }
        }
        /// <summary>
        /// PhanSo is set before returning, so the listener already sees the new format. The results
        /// 630 and 631 pair with PhanSo 0 and 1.
        /// </summary>
        public void On70()
        {
            Config.Configure.PhanSo = 0;
            this.returnResult(630);
          
        }
        public void On71()
        {
            Config.Configure.PhanSo = 1;
            this.returnResult(631);
        }
        public void OnLeft()
        {
            this.returnResult(2);
        }
        /// <summary>
        /// Mode64 receives this menu's own ButtonClick as its previous handler, so when Mode64
        /// exits, key input comes back here rather than to the screen that opened Mode63.
        /// </summary>
        public void OnRight()
        {
            Mode64 mode64 = new Mode64(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(mode64.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            // Subscribed after Mode64 has drawn itself, and Mode64 fires OnReturn only on a key
            // press, so no return can be missed.
            mode64.OnReturn += new EventHandler(mode64_OnReturn);
        }

        private void mode64_OnReturn(object sender, EventArgs e)
        {
            Mode64 theMenu = (Mode64)sender;
            switch (theMenu.result)
            {
                // Result 2 from Mode64 means paging back left, so this menu redraws itself and
                // stays active, with Mode64 having already restored its handler.
                case 2:
                    Screen.timerCursor.Enabled = false;
                    int[] kq = { 47, 48, 103, 49, 127, 50, 103, 49, 127, 127, 127, 127 };
                    Screen.DrawString(kq, 12);
                    kq = new int[] { 136, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137 };
                    OutScreen.DrawString(kq, 11);
                    Screen.padRightP.Visible = true;
                    Screen.padLeftP.Visible = true;
                    break;
                // Any other Mode64 result is passed straight on as this menu's own result, which
                // closes both menus.
                default:
                    this.returnResult(theMenu.result);
                    break;
            }            
        }

        public override void ButtonClick(object sender, EventArgs e)
        {
            string keyTag = (string)sender;
            string keyNumText = keyTag.Substring(1);

            switch (Convert.ToInt32(keyNumText))
            {
                case 70:
                    On70();
                    break;
                case 71:
                    On71();
                    break;
                case 54://shift
                    On54();
                    break;
                case 4://left
                    OnLeft();
                    break;
                case 5://right
                    OnRight();
                    break;
                case 6:
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
