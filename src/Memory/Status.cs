using MIVIREX.Config;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Memory
{
    /// <summary>
    /// Global key-state flags; each setter also shows or hides the matching indicator on the
    /// screen, so assign the property, not the field, when the indicator must follow.
    /// </summary>
    public static class Status
    {
        private static bool m_Shift;
        public static bool Hyp
        {
            get
            {
                return m_Hyp;
            }
            set
            {
                m_Hyp = value;
                Screen.hypP.Visible = value;
            }
        }
        public static bool shift
        {
            get
            {
                return m_Shift;
            }
            set
            {
                m_Shift = value;
                Screen.shiftP.Visible = value;
            }
        }
        public static bool alpha
        {
            get
            {
                return m_Alpha;
            }
            set
            {
                m_Alpha = value;
                Screen.alphaP.Visible = value;
            }
        }
        public static bool STO
        {
            get
            {
                return m_STO;
            }
            set
            {
                m_STO = value;
                Screen.stoP.Visible = value;
            }
        }
        public static bool RCL
        {
            get
            {
                return m_RCL;
            }
            set
            {
                m_RCL = value;
                Screen.rclP.Visible = value;
            }
        }
        public static bool On
        {
            get
            {
                return m_On;
            }
            set
            {
                // Unlike the other flags, On has no indicator on the screen.
                m_On = value;
            }
        }
        private static bool m_Hyp;
        private static bool m_Alpha;
        private static bool m_STO;
        private static bool m_RCL;
        private static bool m_On;

        public static bool Edit
        {
            get
            {
                return m_Edit;
            }
            set
            {
                m_Edit = value;
                // Entering edit mode always switches Eng display off.
                if (value == true && Configure.Eng)// !!! Tat Eng
                {
                    Configure.disableEng();
                }
            }
        }
        public static bool Insert
        {
            get
            {
                return m_Insert;
            }
            set
            {
                m_Insert = value;
                // Cursor glyph 134 marks insert mode and 133 overwrite mode.
                if (value == true) Screen.currentCursor = 134;
                else Screen.currentCursor = 133;
            }
        }
        private static bool m_Edit;
        private static bool m_Insert;


        /// <summary>
        /// Seeds the flags from the indicators' current visibility without calling the setters, so
        /// the screen is left untouched.
        /// </summary>
        public static void Init()
        {
            m_Hyp = Screen.hypP.Visible;
            m_Shift = Screen.shiftP.Visible;
            m_Alpha = Screen.alphaP.Visible;
            m_STO = Screen.stoP.Visible;
            m_RCL = Screen.rclP.Visible;
            m_On = true;
            m_Edit = true;
        }
    }
}
