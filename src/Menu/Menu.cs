using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;
namespace MIVIREX.Menu
{
    /// <summary>
    /// Display-format menu. Each digit key sets Configure.DisplayInteger, restores the saved click
    /// handler, and raises OnReturn with result 51. ESC returns 1 without changing the setting.
    /// </summary>
    public class Mode51
    {
        public int result;
        public EventHandler previousHanlder;

        private EventHandler returnHandler;
        public event EventHandler OnReturn
        {
            add
            {
                // Locking on this serialises subscription only. Raising the event reads
                // returnHandler without taking the lock.
                lock (this)
                {
                    returnHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    returnHandler -= value;
                }
            }
        }
        public Mode51(EventHandler handler)
        {
            previousHanlder = handler;
            // The cursor blinker stays stopped while the menu is shown. Every exit path turns it
            // back on.
            Screen.timerCursor.Enabled = false;
            // Draw string
            int[] outPut = { 26, 55, 70, 127, 89, 182, 98, 112, 127, 127, 127, 127 };
            Screen.DrawString(outPut, 12);
            int[] inPut = { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            OutScreen.DrawString(inPut, 11);
        }
        public void On54()
        {
            result = 1;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On50()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            // Key 50 gives 7. The other keys map to 8, 9, 4, 5, 6, 1, 2, 3 and 0, following key
            // position rather than value.
            Configure.DisplayInteger = 7;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On51()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 8;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On52()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 9;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On60()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 4;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On61()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 5;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On62()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 6;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On70()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 1;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On71()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 2;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On72()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 3;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On80()
        {
            result = 51;
            // Xong set dinh dang
            Screen.fixP.Visible = true;
            Configure.DisplayInteger = 0;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void ButtonClick(object sender, System.EventArgs e)
        {
            // sender is the key name string. Its first character is dropped and the rest must
            // parse as an integer, or Convert throws FormatException.
            string s = ((string)sender);
            string s1 = s.Substring(1);
            switch (System.Convert.ToInt32(s1))
            {
                case 50:
                    this.On50();
                    break;
                case 51:
                    this.On51();
                    break;
                case 52:
                    this.On52();
                    break;
                case 60:
                    this.On60();
                    break;
                case 61:
                    this.On61();
                    break;
                case 62:
                    this.On62();
                    break;
                case 70:
                    this.On70();
                    break;

                case 71:
                    this.On71();
                    break;
                case 72:
                    this.On72();
                    break;
                case 80:
                    this.On80();
                    break;
                case 54:
                    this.On54();
                    break;
                case 6:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Complex-form menu. Keys 70 and 71 set CmplxDS and return 620 or 621. Left returns 2. Right
    /// opens Mode63 as a nested submenu.
    /// </summary>
    public class Mode62 : AbtractMenu
    {
        public override event EventHandler OnReturn
        {
            add
            {
                lock (this)
                {
                    returnHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    returnHandler -= value;
                }
            }
        }

        private EventHandler returnHandler;
        public Mode62(EventHandler handler)
        {
            previousHanlder = handler;

            Screen.timerCursor.Enabled = false;
            int[] s;
            // With InputMode 11 this menu is skipped straight into Mode63, and nothing of Mode62
            // is drawn.
            switch (Config.Configure.InputMode)
            {
                case 11:
                    this.OnRight();
                    return;
                default:
                    break;
            }
            {
                s = new int[] { 47, 102, 48, 55, 127, 64, 160, 163, 127, 127, 127, 127 };
            }
            Screen.DrawString(s, 12);
            //ve dong duoi
            int[] s1 = new int[] { 136, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(s1, 11);
            Screen.padRightP.Visible = true;
            Screen.padLeftP.Visible = true;
        }

        public void returnResult(int returnResult)
        {
            result = returnResult;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        //on ESC : tro ve 
        public void On54()
        {
            result = 1;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }
        // Buttonclick
        public void On70()
        {
            // Go to Cartesian
            MIVIREX.Config.Configure.CmplxDS = true;
            returnResult(620);
        }

        public void On71()
        {
            // Go to Polar
            MIVIREX.Config.Configure.CmplxDS = false;
            returnResult(621);
        }

        public void OnLeft()
        {
            returnResult(2);
        }

        public void OnRight()
        {
            // Go to Mode63
            Mode63 mode63 = new Mode63(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(mode63.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            mode63.OnReturn += new EventHandler(this.mode63_OnReturn);
        }

        private void mode63_OnReturn(object sender, System.EventArgs e)
        {
            Mode63 mode63;
            mode63 = (Mode63)sender;
            switch (mode63.result)
            {
                // Result 2 means Mode63 went back left, so this menu is redrawn and stays active.
                // The handler has already been restored by Mode63 before this runs.
                case 2:
                    // Ve Mode62
                    Screen.timerCursor.Enabled = false;
                    int[] s = new int[] { 47, 102, 48, 55, 127, 64, 160, 163, 127, 127, 127, 127 };
                    Screen.DrawString(s, 12);

                    //ve dong duoi
                    int[] s1 = new int[] { 136, 136, 136, 136, 3, 136, 136, 136, 136, 2, 137 };
                    OutScreen.DrawString(s1, 11);
                    Screen.padRightP.Visible = true;
                    Screen.padLeftP.Visible = true;
                    break;
                default:
                    // Tro ve Menu
                    returnResult(mode63.result);
                    break;
            }
        }

        public override void ButtonClick(object sender, System.EventArgs e)
        {
            string s = ((string)sender);
            string s1 = s.Substring(1);
            switch (System.Convert.ToInt32(s1))
            {
                case 70:
                    this.On70();
                    break;
                case 71:
                    this.On71();
                    break;
                case 54:
                    this.On54();
                    break;
                case 4:
                    this.OnLeft();
                    break;
                case 5:
                    this.OnRight();
                    break;
                case 6:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Three-choice submenu returning 223, 224 or 225. ESC and Left both return 1.
    /// </summary>
    public class Mode22b
    {
        public int result;
        public EventHandler previousHanlder;

        private EventHandler returnHandler;
        public event EventHandler OnReturn
        {
            add
            {
                lock (this)
                {
                    returnHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    returnHandler -= value;
                }
            }
        }

        public Mode22b(EventHandler handler)
        {
            previousHanlder = handler;

            Screen.timerCursor.Enabled = false;
            int[] outPut = { 36, 69, 64, 127, 29, 60, 68, 127, 37, 67, 47, 50 };
            // Uses DrawStringNotSafe where the other menus here use DrawString.
            Screen.DrawStringNotSafe(outPut, 12);
            Screen.padLeftP.Visible = true;
            int[] inPut = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
            OutScreen.DrawString(inPut, 11);
        }
        public void ButtonClick(object sender, System.EventArgs e)
        {
            string s = ((string)sender);
            string s1 = s.Substring(1);
            switch (System.Convert.ToInt32(s1))
            {
                case 70:
                    this.On70();
                    break;
                case 71:
                    this.On71();
                    break;
                case 72:
                    this.On72();
                    break;
                case 54:
                    this.On54();
                    break;
                case 4:
                    this.OnLeft();
                    break;
                default:
                    break;
            }
        }
        //on ESC : tro ve 
        public void On54()
        {
            result = 1;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }
        public void On70()
        {
            result = 223;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;

            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On71()
        {
            result = 224;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On72()
        {
            result = 225;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void OnLeft()
        {
            Screen.padLeftP.Visible = true;

            returnResult(1);
        }
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

    }

    /// <summary>
    /// Angle-unit chooser. Keys 70, 71 and 72 return 11, 12 or 13, and ESC returns 0. Unlike the
    /// other menus, 0 is the cancel code here.
    /// </summary>
    public class DRG
    {
        public int result;

        public EventHandler previousHanlder;
        private EventHandler returnHandler;
        public event EventHandler OnReturn
        {
            add
            {
                lock (this)
                {
                    returnHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    returnHandler -= value;
                }
            }
        }
        public DRG(EventHandler handler)
        {
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;

            //ve chuoi
            int[] outPut = { 24, 127, 127, 38, 127, 127, 127, 27, 127, 127, 127 };
            Screen.DrawString(outPut, 11);
            //ve dong duoi
            int[] inPut = { 136, 136, 4, 136, 136, 136, 3, 136, 136, 2, 137 };
            OutScreen.DrawString(inPut, 11);
        }
        // gui ket qua
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On54()
        {
            result = 0;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On70()
        {
            result = 11;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On71()
        {
            result = 12;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void On72()
        {
            result = 13;
            // tro ve
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            //start cursor
            Screen.timerCursor.Enabled = true;
            // send event
            if (returnHandler != null)
            {
                EventArgs e = new System.EventArgs();
                returnHandler(this, e);
            }
        }

        public void ButtonClick(object sender, System.EventArgs e)
        {
            string s = ((string)sender);
            string s1 = s.Substring(1);
            switch (System.Convert.ToInt32(s1))
            {
                case 70:
                    this.On70();
                    break;
                case 71:
                    this.On71();
                    break;
                case 72:
                    this.On72();
                    break;
                case 54:
                    this.On54();
                    break;
                default:
                    break;
            }
        }
    }
}
