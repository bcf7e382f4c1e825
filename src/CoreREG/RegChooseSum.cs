using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// A sum-variable menu: keys 70, 71 and 72 return 11, 12 and 13, key 54 returns 0, and the
    /// right key opens the second page, RegChooseSum1.
    /// </summary>
    internal class RegChooseSum
    {
        public int result;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        public RegChooseSum(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            int[] temp = new int[12];
            temp[0] = 178; //h
            temp[1] = 70; //7
            temp[2] = 121; //x
            temp[3] = 127; //space
            temp[4] = 178; //h
            temp[5] = 70; //7
            temp[6] = 127; //space
            temp[7] = 127;
            temp[8] = 60; //,
            temp[9] = 127; //space
            temp[10] = 127;
            temp[11] = 127; //space
            Screen.DrawString(temp, 12);
            // The right-arrow marker shows that another page can be reached with the right key.
            Screen.padRightP.Visible = true;

            temp = new int[11];
            temp[0] = 136;
            temp[1] = 4;
            temp[2] = 136;
            temp[3] = 136;
            temp[4] = 136;
            temp[5] = 3;
            temp[6] = 136;
            temp[7] = 136;
            temp[8] = 136;
            temp[9] = 2;
            temp[10] = 137;
            OutScreen.DrawString(temp, 11);
        }

        public void ButtonClick(Object sender, EventArgs e)
        {
            string tag = (string)sender;

            string temp;
            temp = tag.Substring(1);

            switch ( Convert.ToInt32(temp))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 5: OnRight(); break;

            }             
        }

        public void returnResult(int returnResult)
        {

            result = returnResult;;            
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn=new EventArgs(); OnReturn(this, nn); }
        }

        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }
        }

        public void On70()
        {
            result = 11;
            //Điều khiển lại
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            //Bật mọi thứ lên cho trở lại
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }

        }

        public void On71()
        {
            result = 12;
            //Điều khiển lại
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            //Bật mọi thứ lên cho trở lại
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }

        }

        public void On72()
        {
            result = 13;
            //Điều khiển lại
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            //Bật mọi thứ lên cho trở lại
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null) { EventArgs nn = new EventArgs(); OnReturn(this, nn); }

        }

        public void OnRight()
        {
            Screen.padRightP.Visible = false;
            // Hands input over to the page 2 menu. The current handler is passed to it, so that
            // page returns control here when it finishes.
            RegChooseSum1 cs = new RegChooseSum1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(cs.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            cs.OnReturn += new EventHandler(regChooseSum1_OnReturn);
        }

        private void regChooseSum1_OnReturn(object sender, EventArgs e)
        {
            RegChooseSum1 r1 = (RegChooseSum1)sender;
            // A result of 1 means page 2 asked to come back to this page, so this page is redrawn
            // and the menu stays open. Any other result finishes the menu.
            if (r1.result != 1)
                returnResult(r1.result);
            else
            {
                Screen.timerCursor.Enabled = false;
                int[] temp = new int[12];
                temp[0] = 178; //h
                temp[1] = 70; //7
                temp[2] = 121; //x
                temp[3] = 127; //space
                temp[4] = 178; //h
                temp[5] = 70; //7
                temp[6] = 127; //space
                temp[7] = 127;
                temp[8] = 60; //,
                temp[9] = 127; //space
                temp[10] = 127;
                temp[11] = 127; //space
                // Only 11 of the 12 cells are passed here, while the constructor passes 12.
                Screen.DrawString(temp, 11);
                Screen.padRightP.Visible = true;
            }
        }
    }
}
