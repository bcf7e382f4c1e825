using System;
using System.Windows.Forms;

namespace MIVIREX.Menu
{
    public class Mode6
   {
        public int result;
        public EventHandler previousHanlder;
       
        public event EventHandler OnReturn;
        public Mode6(EventHandler handler)
        {

            previousHanlder = handler;
            // The cursor timer is stopped while the menu is shown and started again when the menu
            // returns.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] outputL = new int[] { 24, 55, 65, 62, 127, 127, 127, 127, 127, 127, 127, 127 };
            //Display Mode 
            DisplayScreen.Screen.DrawString(outputL, 12);

            int[] outputR = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 2, 137 };
            DisplayScreen.OutScreen.DrawString(outputR, 11);
        }

        //Return to Mode6
        public void returnResult(int returnResult)
        {
            result = returnResult;
            // The current handler is unsubscribed before being replaced, so each click goes to
            // exactly one handler. Reversing the order would leave the menu handler attached.
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void On70()
        {
            // The current handler, which is this menu's, is passed in, so Mode61 hands the clicks
            // back here when it returns.
            Mode61 mode61 = new Mode61(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            
            DisplayScreen.Screen.ClickHandler = new EventHandler(mode61.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            mode61.OnReturn += mode61_OnReturn;



        }
        private void mode61_OnReturn(object sender, EventArgs e)
        {
            Mode61 send = (Mode61)sender;
            returnResult(send.result);
        }

        public void OnMode()
        {
            returnResult(0);
        }

    

        /// <summary>
        /// sender is a key string whose first character is dropped, and the rest must be numeric or
        /// Convert.ToInt32 throws. Unlisted keys are ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            string key = st.Substring(1);
            int k = Convert.ToInt32(key);
            switch (k)
            {
                case 70:
                    On70();
                    break;
                case 54:
                    On54();
                    break;
                case 6:
                    OnMode();
                    break;
          }
        }
   }
    public class Const
    {
        bool begin;
        bool readyReturn;
        public int result;
        public string stResult;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        //CONST
        public Const(EventHandler handler)
        {
            previousHanlder = handler;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] outputL = new int[] { 23, 35, 34, 39, 40, 133, 133, 127, 127, 127, 127 };
            //Display Mode 
            DisplayScreen.Screen.DrawString(outputL, 11);

            int[] outputR = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            DisplayScreen.OutScreen.DrawString(outputR, 11);
            begin = true;
            readyReturn = false;
        }

        /// <summary>
        /// Builds a two-digit constant number. In the first step, number sets the tens digit. In
        /// the second step, it is added as the units digit, and both digits are drawn with glyph 89
        /// + digit.
        /// </summary>
        private void On(int number)
        {
            int[] outputL = new int[] { 23, 35, 34, 39, 40, 133, 133, 127, 127, 127, 127 };
            if (begin)
            {
                //10
                //0xx
                outputL[5] = 89 + number;
            }
            else
            {
                //[CONST10]
                //CONSTxx
                outputL[5] = 89 + result / 10;
                outputL[6] = 89 + number ;
            }
            //Display Mode
            DisplayScreen.Screen.DrawString(outputL, 11);

            
            if (begin)
                result = number *10;
            else
                result += number;
        }
        
        public void returnResult()
        {
            
            string s1 = result.ToString();
            if (result < 10)
                s1 = "0" + s1;
            // Zero-padded to two digits, so 7 gives "[CONST07]".
            stResult = "[CONST" +s1+"]";
            
           
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
            
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            string key = st.Substring(1);
            int k = Convert.ToInt32(key);
            // Any first key ends the first step, even one that is not mapped. In that case result
            // keeps its previous value.
            if (begin)
            {

                switch (k)
                {
                    case 80:
                        On(0);
                        break;
                    case 70:
                        On(1);
                        break;
                    case 71:
                        On(2);
                        break;
                    case 72:
                        On(3);
                        break;
                    case 60:
                        On(4);
                        break;
                 
                }
                begin = false;
            }
            else
            {
                readyReturn = true;
                // Tens digits 0..3 accept any units digit. Tens digit 4 accepts only 0, so 40 is
                // the highest number.
                if (result < 40)
                {
                    switch (k)
                    {
                        case 80:
                            // A second 0 after a first 0 is ignored, so 00 is never returned and
                            // the menu keeps waiting.
                            if (result != 0)
                                On(0);
                            else
                                readyReturn = false;
                            break;
                        case 70:
                            On(1);
                            break;
                        case 71:
                            On(2);
                            break;
                        case 72:
                            On(3);
                            break;
                        case 60:
                            On(4);
                            break;
                        case 61:
                            On(5);
                            break;
                        case 62:
                            On(6);
                            break;
                        case 50:
                            On(7);
                            break;
                        case 51:
                            On(8);
                            break;
                        case 52:
                            On(9);
                     break;
                        default:
                            readyReturn = false;
                            break;
                    }
                }
                else
                {
                    switch (k)
                    {
                        case 80:
                            On(0);
                            break;
                        default:
                            readyReturn = false;
                            break;
                    }
                }

            }
            if (readyReturn)
                returnResult();
        }

    }

    /// <summary>
    /// SHIFT+CONST: two-digit conversion number 01 to 40, returned as "[CONVnn]" in stResult.
    /// </summary>
    public class Conv
    {
        bool begin;
        bool readyReturn;
        public int result;
        public string stResult;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        //CONV
        public Conv(EventHandler handler)
        {
            previousHanlder = handler;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] outputL = new int[] { 23, 35, 34, 42, 133, 133, 127, 127, 127, 127, 127 };
            DisplayScreen.Screen.DrawString(outputL, 11);

            int[] outputR = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            DisplayScreen.OutScreen.DrawString(outputR, 11);
            begin = true;
            readyReturn = false;
        }

        /// <summary>
        /// First step sets the tens digit, second step adds the units digit; both are drawn with
        /// glyph 89 + digit.
        /// </summary>
        private void On(int number)
        {
            int[] outputL = new int[] { 23, 35, 34, 42, 133, 133, 127, 127, 127, 127, 127 };
            if (begin)
            {
                outputL[4] = 89 + number;
            }
            else
            {
                outputL[4] = 89 + result / 10;
                outputL[5] = 89 + number;
            }
            DisplayScreen.Screen.DrawString(outputL, 11);

            if (begin)
                result = number * 10;
            else
                result += number;
        }

        public void returnResult()
        {
            string s1 = result.ToString();
            if (result < 10)
                s1 = "0" + s1;
            stResult = "[CONV" + s1 + "]";

            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);

            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }
        public void ButtonClick(object sender, EventArgs e)
        {
            string st = (string)sender;
            string key = st.Substring(1);
            int k = Convert.ToInt32(key);
            if (begin)
            {
                switch (k)
                {
                    case 80:
                        On(0);
                        break;
                    case 70:
                        On(1);
                        break;
                    case 71:
                        On(2);
                        break;
                    case 72:
                        On(3);
                        break;
                    case 60:
                        On(4);
                        break;
                }
                begin = false;
            }
            else
            {
                readyReturn = true;
                if (result < 40)
                {
                    switch (k)
                    {
                        case 80:
                            if (result != 0)
                                On(0);
                            else
                                readyReturn = false;
                            break;
                        case 70:
                            On(1);
                            break;
                        case 71:
                            On(2);
                            break;
                        case 72:
                            On(3);
                            break;
                        case 60:
                            On(4);
                            break;
                        case 61:
                            On(5);
                            break;
                        case 62:
                            On(6);
                            break;
                        case 50:
                            On(7);
                            break;
                        case 51:
                            On(8);
                            break;
                        case 52:
                            On(9);
                            break;
                        default:
                            readyReturn = false;
                            break;
                    }
                }
                else
                {
                    switch (k)
                    {
                        case 80:
                            On(0);
                            break;
                        default:
                            readyReturn = false;
                            break;
                    }
                }

            }
            if (readyReturn)
                returnResult();
        }

    }

    public abstract class AbtractMenu
    {
        public int result;
        public EventHandler previousHanlder;
        public abstract event EventHandler OnReturn;
        public abstract void ButtonClick(object sender, EventArgs e);
    }

}
