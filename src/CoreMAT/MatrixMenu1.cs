using System;
using System.Drawing.Imaging;
using System.Drawing.Text;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Menu that takes over the button click handler until a choice is made. It then restores the
    /// previous handler and raises OnReturn, with the choice in result.
    /// </summary>
    class MatrixMenu1
    {
        #region OnReturn event
        public event EventHandler OnReturn;
        #endregion

        public int result;
        public EventHandler previousHanlder;
        /// <summary>
        /// The cursor blink timer is stopped while the menu is shown. Every exit path enables it
        /// again.
        /// </summary>
        public MatrixMenu1(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            int[] arr = new int[] { 0x18, 0x37, 0x3b, 0x7f, 0x19, 0x32, 0x37, 0x42, 0x7f, 0x21, 0x2f, 0x42 };
            Screen.DrawString(arr, 0xc);
            ScreenMat.padRightP.Visible = true;
            arr = new int[] { 4, 0x88, 0x88, 0x88, 3, 0x88, 0x88, 0x88, 0x88, 2, 0x89 };
            OutScreen.DrawString(arr, 0xb);

        }
        /// <summary>
        /// sender is the button id string. Its first character is dropped and the rest is parsed as
        /// an integer, so it must be numeric or Convert throws. Codes not listed are ignored.
        /// </summary>
        public void ButtonClick(Object sender, EventArgs e)
        {
            string st = (string)sender;
            string st1 = st.Substring(1);
            switch (System.Convert.ToInt32(st1))
            {
                case 70: On70(); break;
                case 71: On71(); break;
                case 72: On72(); break;
                case 54: On54(); break;
                case 5:
                    OnRight(); break;
            }
        }
        /// <summary>
        /// The current handler is unsubscribed before ClickHandler is replaced. Otherwise the menu
        /// handler would stay attached next to the restored one.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult; ScreenMat.padRightP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e1 = new EventArgs();
                OnReturn(this, e1);
            }
        }
        /// <summary>
        /// Button codes map to results as 54 → 0, 70 → 11, 71 → 12 and 72 → 13. Each one repeats
        /// the restore sequence of returnResult.
        /// </summary>
        public void On54()
        {
            result = 0; ScreenMat.padRightP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e1 = new EventArgs();
                OnReturn(this, e1);
            }
        }

        public void On70()
        {
            result = 11; ScreenMat.padRightP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e1 = new EventArgs();
                OnReturn(this, e1);
            }
        }
        public void On71()
        {
            result = 12; ScreenMat.padRightP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e1 = new EventArgs();
                OnReturn(this, e1);
            }
        }
        public void On72()
        {
            result = 13; ScreenMat.padRightP.Visible = false;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e1 = new EventArgs();
                OnReturn(this, e1);
            }
        }
        /// <summary>
        /// Opens the second page and makes it the active click handler. It receives this menu's
        /// handler so it can hand control back.
        /// </summary>
        public void OnRight()
        {
            Screen.padRightP.Visible = false;
            MatrixMenu2 vectorMenu2 = new MatrixMenu2(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(vectorMenu2.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            vectorMenu2.OnReturn += new EventHandler(vectorMenu2_OnReturn);

        }
        /// <summary>
        /// A result of 1 from the second page means going back, so this page is redrawn. Any other
        /// result is passed straight through as this menu's choice.
        /// </summary>
        void vectorMenu2_OnReturn(Object sender, EventArgs e)
        {
            MatrixMenu2 _vectorMenu2 = (MatrixMenu2)sender;
            if (_vectorMenu2.result != 1)
            {
                returnResult(_vectorMenu2.result);
            }
            else
            {
                int[] arr1 = new int[] { 0x18, 0x37, 0x3b, 0x7f, 0x19, 0x32, 0x37, 0x42, 0x7f, 0x21, 0x2f, 0x42 };
                ScreenMat.DrawString(arr1, 0xc);
                ScreenMat.padRightP.Visible = true;
                int[] arr = new int[] { 4, 0x88, 0x88, 0x88, 3, 0x88, 0x88, 0x88, 0x88, 2, 0x89 };
                OutScreen.DrawString(arr, 0xb);
            }
        }
    }
}
