using System;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;


namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Data-full prompt: it shows the message and waits for key 45 or 54, then hands off to
    /// RegEditOff.
    /// </summary>
    class RegDataFull
    {
        public int result;
        public EventHandler previousHanlder;

        //sự kiện trả về
        public event EventHandler OnReturn;

        public RegDataFull(EventHandler handler)
        {
            this.previousHanlder = handler;

            Screen.timerCursor.Enabled = false;

            int[] chainBitmap = { 127,127,127,24,47,66,47,127,26,67,58,58 };//DATA FULL. ERROR 1
            Screen.DrawString(chainBitmap,12);
            OutScreen.DrawString(new int[] { 136, 136,136,136,136,136,136,136,136,136,137}, 11);
           
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            string str = (string)sender;
            string tempString = str.Substring(1);
            switch (Convert.ToInt32(tempString))
            {
                
                    //PHÍM ESC: SH_MODE: 54-369-46
                case 45:
                case 54:
                    On54();
                    return;
            }
        }
        //trả lại kết quả: result: lưu tạm số lựa chọn để cho reg_EDit xử lý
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

        //NumberButtons
        public void On54()//phím<-
        {
            // The current handler is passed in, so RegEditOff can restore this prompt's handler
            // when it returns.
            RegEditOff sdEditOff = new RegEditOff(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = sdEditOff.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            sdEditOff.OnReturn += new EventHandler(sdEditOff_OnReturn);
        }

        void sdEditOff_OnReturn(object sender, EventArgs e)
        {
            RegEditOff sdEditOff = (RegEditOff)sender;
            // Forwards the choice made in RegEditOff and restores the handler that was active
            // before this prompt.
            returnResult(sdEditOff.result);                        
        }

    }
}
