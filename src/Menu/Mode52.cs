using System;
using System.Runtime.CompilerServices;
using MIVIREX.DisplayScreen;
using MIVIREX.Input;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Menu for picking the display precision. Each numbered key stores its own DisplayInteger
    /// code, and shift leaves without changing anything.
    /// </summary>
    public class Mode52
    {
        /// <summary>
        /// 52 after any precision choice, 1 after shift.
        /// </summary>
        public int result;
        public EventHandler previousHanlder;
     
         private EventHandler ee;
        public event EventHandler OnReturn
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ee += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ee -= value;
            }

        }
        /// <summary>
        /// The caller supplies the handler to restore and must route clicks to ButtonClick
        /// afterwards. Unlike MsgBox, the expression area is not redrawn here.
        /// </summary>
        public Mode52(EventHandler handler)
        {
            previousHanlder = handler;
            

            Screen.timerCursor.Enabled = false;
            int[] kq = { 39, 49, 55, 127, 89,182,98 , 112, 127, 127, 127, 127 };
            Screen.DrawString(kq, 12);
            kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            OutScreen.DrawString(kq, 11);
        }

        #region Button Click handler

        /// <summary>
        /// Shift cancels: result is 1, and neither DisplayInteger nor the fixP indicator is
        /// touched.
        /// </summary>
        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        /// <summary>
        /// Keys map to codes: 50-52 give 16-18, 60-62 give 13-15, 70-72 give 10-12, and 80 gives
        /// 19. So the key's last digit plus a per-row base yields the code (key 61 gives 13 + 1 =
        /// 14).
        /// </summary>
        public void On50()
        {
            result = 52;
            // The indicator is shown before the listener runs, so a redraw in the listener already
            // sees it.
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 16;
            // Handler swap happens before the event fires, the same order as MsgBox, so the
            // listener may replace the handler again.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On51()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 17;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On52()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 18;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On60()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 13;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On61()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 14;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On62()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 15;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On70()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 10;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }

        public void On71()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 11;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On72()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 12;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }
        public void On80()
        {
            result = 52;
            Screen.fixP.Visible = true;
            Config.Configure.DisplayInteger = 19;            
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ee != null)
            {
                EventArgs e = new EventArgs();
                ee(this, e);
            }
        }

        /// <summary>
        /// Same tag parsing as MsgBox.ButtonClick. Key 6 and all unlisted keys are ignored, and the
        /// menu stays open.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string keyTag = (string)sender;
            string keyNumText = keyTag.Substring(1);

            switch (Convert.ToInt32(keyNumText))
            {
                case 50:
                    On50();
                    break;
                case 51:
                    On51();
                    break;
                case 52:
                    On52();
                    break;
                case 60:
                    On60();
                    break;
                case 61:
                    On61();
                    break;
                case 62:
                    On62();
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
                case 80:
                    On80();
                    break;
                case 54://shift
                    On54();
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
