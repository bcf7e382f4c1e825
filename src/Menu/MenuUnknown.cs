using System;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Steps through the solutions in kq, one per screen. vt is the index shown, so kq must not be
    /// empty.
    /// </summary>
    public class MenuUnknown
    {
        public int result;
        public double[] kq;
        public int vt;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;

        public MenuUnknown(EventHandler handler, double[] nghiem)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;
            kq = nghiem;
            vt = 0;
            DrawNghiem(vt);

        }

        private void DrawNghiem(int vt)
        {
            // The first code moves with vt, so each solution gets its own label.
            int[] editText = { 70 + vt, 110, 127, 127, 127, 127, 127, 127, 127, 127, 127 };
            Screen.DrawString(editText, editText.Length);

            OutScreen.Draw(kq[vt], false);

            // The up and down arrow marks are hidden at the first and last solution.
            Screen.UpP.Visible = (vt != 0);
            Screen.DownP.Visible = (vt != kq.Length - 1);
        }

        public void On02()
        {
            if (vt == 0) return;
            DrawNghiem(--vt);
        }

        public void On03()
        {
            if (vt == kq.Length - 1) return;
            DrawNghiem(++vt);
        }

        /// <summary>
        /// At the last solution this key leaves the menu the same way as key 54. Otherwise it moves
        /// to the next solution.
        /// </summary>
        public void On84()
        {
            if (vt == kq.Length - 1)
            {
                On54();
            }
            else DrawNghiem(++vt);
        }

        /// <summary>
        /// result 1 means the menu was confirmed, and 0 comes from the mode key. The previous click
        /// handler is restored before OnReturn, so the listener gets keys again.
        /// </summary>
        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void OnMode()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(this.previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }


        /// <summary>
        /// sender is a key name whose first character is dropped, and the rest must parse as an
        /// int. Codes with no case are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            string subSt = st.Substring(1);

            switch (Convert.ToInt32(subSt))
            {
                case 2:
                    On02();
                    break;
                case 3:
                    On03();
                    break;
                case 84:
                    On84();
                    break;
                case 54:
                    On54();
                    break;
                case 6:
                    OnMode();
                    break;
                case 4:
                    break;
                case 5:
                    break;
            }
        }
    }
}
