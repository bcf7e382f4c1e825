using System;
using MIVIREX.DisplayScreen;


namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Menu for choosing a sum; it takes over the key handler until an option is picked, then
    /// restores the previous one.
    /// </summary>
    class RegChooseSum1
    {
        //lưu trữ lựa chọn
        public int result;
        //Hàm trở lại để nhân 4 phím: 70,71,72,4
        public EventHandler previousHanlder;

        //sự kiện trả về
        public event EventHandler OnReturn;

        //Thiết lập menu và bắt đầu nhập dữ liệu
        public RegChooseSum1(EventHandler handler)
        {
            this.previousHanlder = handler;

            //Tat con tro
            Screen.timerCursor.Enabled = false;

            //vẽ thông số bằng hình ảnh:
            int[] chainBitmap = {178,71,121,127,178,71,127,178,70,71,127,127};//CHOOSE THE SUM?
            // Writes twelve glyph ids to the top row.
            Screen.DrawString(chainBitmap,12);

            Screen.padLeftP.Visible = true;


            //VẼ LÊN 3 dòng trắng.
            OutScreen.DrawString(new int[] {136,136,4,136,136,3,136,136,136,2,137},11);

        }
        public void ButtonClick(object sender,EventArgs e)
        {
            // The sender is a key id string such as "K70"; the first character is dropped and the
            // rest is parsed as a number, so a non-numeric tail throws.
            string str=(string)sender;
            string tempString = str.Substring(1);
            switch (Convert.ToInt32(tempString))
            {
               
                    //PHÍM SỐ: LỰA CHỌN, Sh_1->3
                case 70 : On70(); break;//1
                case 71: On71(); break;//2
                case 72: On72(); break;//3
                    //PHÍM KẾT THÚC: <-: 54,<-
                case 54: On54(); break;
                case 4: OnLeft(); break;

            }
        }


        //trả lại kết quả: result: lưu tạm số lựa chọn để cho reg_EDit xử lý
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // The handler is detached before it is replaced, otherwise the old delegate would stay
            // subscribed and keep receiving keys.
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



        //NumberButto

        public void On54()//phím<-
        {
            // A result of 0 means cancelled; choices 1 to 3 return 14, 15 and 16.
            result = 0;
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

        public void On70()
        {
            result = 14;//return 1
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

        public void On71()
        {
            result = 15;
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

        public void On72()
        {
            result = 16;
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


        //Nhấn phím<-
        public void OnLeft()
        {
            Screen.padLeftP.Visible = false;
            // The left key returns 1, which is distinct from a cancel.
            this.returnResult(1);
        }
    }
}
