namespace MIVIREX.Config
{
    public static class Configure
    {
        private static MIVIREX.LCD.LCDPictureBox degP, radP, gradP;
        private static int mInputMode;
        public static int InputMode
        {
            get { return mInputMode; }
            set { mInputMode = value; }
        }

        private static int mMode;
        public static int PhanSo;
        public static bool mCmplxDS;
        /// <summary>
        /// Setting true hides the rth indicator, so the indicator is shown only for the other
        /// complex display form.
        /// </summary>
        public static bool CmplxDS
        {
            get { return mCmplxDS; }
            set
            {
                mCmplxDS = value;
                DisplayScreen.Screen.rthP.Visible = !value;
            }
        }
        /// <summary>
        /// 1, 2 and 3 select the deg, rad and grad indicator; other values change the stored mode
        /// but leave the indicators as they were.
        /// </summary>
        public static int Mode
        {
            get { return mMode; }
            set
            {
                mMode = value;
                switch (value)
                {
                    case 1:
                        degP.Visible = true;
                        radP.Visible = false;
                        gradP.Visible = false;
                        break;
                    case 2:
                        degP.Visible = false;
                        radP.Visible = true;
                        gradP.Visible = false;
                        break;
                    case 3:
                        degP.Visible = false;
                        radP.Visible = false;
                        gradP.Visible = true;
                        break;
                }

            }
        }
        public static int mDisplayInteger;
        /// <summary>
        /// Below 10 lights Fix, 10 to 19 lights Sci, 20 and above lights neither; Init uses 21.
        /// </summary>
        public static int DisplayInteger
        {
            get { return mDisplayInteger; }
            set
            {
                mDisplayInteger = value;
                if (value < 10)
                {
                    DisplayScreen.Screen.fixP.Visible = true;
                    DisplayScreen.Screen.sciP.Visible = false;
                }
                else
                    if (value < 20)
                    {
                        DisplayScreen.Screen.fixP.Visible = false;
                        DisplayScreen.Screen.sciP.Visible = true;
                    }
                    else
                    {
                        DisplayScreen.Screen.fixP.Visible = false;
                        DisplayScreen.Screen.sciP.Visible = false;
                    }
            }
        }
        /// <summary>
        /// In engineering mode the x10 and exponent digits of the output line are hidden.
        /// </summary>
        public static void enableEng()
        {
            DisplayScreen.OutScreen.x10.Visible = false;
            DisplayScreen.OutScreen.exp0.Visible = false;
            DisplayScreen.OutScreen.exp1.Visible = false;
            DisplayScreen.OutScreen.exp2.Visible = false;
        }
        public static void disableEng()
        {
            DisplayScreen.OutScreen.x10.Visible = true;
            DisplayScreen.OutScreen.exp0.Visible = true;
            DisplayScreen.OutScreen.exp1.Visible = true;
            DisplayScreen.OutScreen.exp2.Visible = true;
        }
        public static bool mEng;
        public static bool Eng
        {
            get { return mEng; }
            set
            {
                mEng = value;
                DisplayScreen.Screen.engP.Visible = value;
                if (value) enableEng();
                else disableEng();
            }
        }
        public static bool Dot;
        public static void Init(Form1 f)
        {
            degP = new LCD.LCDPictureBox(f.degP);
            radP = new LCD.LCDPictureBox(f.radP);
            gradP = new LCD.LCDPictureBox(f.gradP);
            Mode = 1;
            PhanSo = 0;
            DisplayInteger = 21;
            CmplxDS = true;//a+bi
            // Sets the field, not the property, so no indicator is touched during Init.
            mEng = false;
            Dot = true;
        }
        public static void OnShowLargeScreen(MIVIREX.LCD.LCD lcd)
        {
            degP.addSecondPic(lcd.degP);
            radP.addSecondPic(lcd.radP);
            gradP.addSecondPic(lcd.gradP);
        }

        public static void sleep()
        {
            degP.Visible = false;
            radP.Visible = false;
            gradP.Visible = false;
            DisplayScreen.Screen.engP.Visible = false;
            DisplayScreen.Screen.rthP.Visible = false;
        }
        /// <summary>
        /// Reassigning each property to itself re-runs its setter, restoring the indicators that
        /// sleep turned off.
        /// </summary>
        public static void wakeup()
        {
            Mode = Mode;
            Eng = Eng;
            CmplxDS = CmplxDS;
        }
    }
}
