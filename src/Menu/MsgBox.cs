using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Resources;
using MIVIREX.DisplayScreen;
using MIVIREX.Input;

namespace MIVIREX.Menu
{
    /// <summary>
    /// Message screen that takes over key input until shift, left or right is pressed. It then
    /// restores the handler it was given and reports the key through OnReturn.
    /// </summary>
    public class MsgBox
    {
        /// <summary>
        /// Set before OnReturn fires: 1 for shift, 2 for left, 3 for right.
        /// </summary>
        public int result;
        /// <summary>
        /// Becomes the active click handler again when the message is dismissed, so it has to be
        /// the handler that was live when the message opened.
        /// </summary>
        public EventHandler previousHanlder;
 
        private EventHandler ed;
        public event EventHandler OnReturn
        {
            // Synchronized locks the instance, so adding and removing listeners cannot race on the
            // delegate field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                ed += value;
                
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                ed -= value;
            }

        }
        /// <summary>
        /// Always draws the same text as the SyntaxError branch below. The caller still has to
        /// route Form1 clicks to ButtonClick.
        /// </summary>
        public MsgBox(EventHandler handler)
        {
            previousHanlder = handler;

            // The cursor timer is stopped while the message shows, and each return path turns it
            // back on.
            Screen.timerCursor.Enabled = false;
            int[] kq = { 39, 71, 60, 66, 47, 70, 127, 25, 38, 38, 35, 38 };
            // Twelve glyph ids for the top line, drawn through the ResMan id table.
            Screen.DrawString(kq, 12);
            // Ten ids of 136 plus a closing 137 fill the bottom line, so the result area shows
            // none of the previous answer.
            kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            OutScreen.DrawString(kq, 11);
            OutScreen.DrawExp("");            
        }
        /// <summary>
        /// Any type not matched below falls through to the final branch, whose text differs from
        /// the others.
        /// </summary>
        public MsgBox(EventHandler handler, MsgType type)
        {
            if (type == MsgType.SyntaxError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 39, 71, 60, 66, 47, 70, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
                OutScreen.DrawExp(""); 
            }
            else if (type == MsgType.MathError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 127, 33, 47, 66, 54, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
                OutScreen.DrawExp("");
            }
            else if (type == MsgType.SolveError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 23, 47, 60, 117, 66, 127, 65, 61, 58, 68, 51 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
                OutScreen.DrawExp("");
               
            }
            else if (type == MsgType.ArgError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 127, 127, 21, 64, 53, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
                OutScreen.DrawExp("");
            }
            else
            {
                // Unlike the other branches, this one does not clear the expression with DrawExp.
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 127, 127, 24, 55, 59, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
            }
        }

        /// <summary>
        /// Draws the same texts as the two-argument constructor, then picks how to refresh the
        /// expression area based on modeBase.
        /// </summary>
        public MsgBox(EventHandler handler, MsgType type, bool modeBase)
        {
            if (type == MsgType.SyntaxError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 39, 71, 60, 66, 47, 70, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
            }
            else if (type == MsgType.MathError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 127, 33, 47, 66, 54, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
            }
            else if (type == MsgType.SolveError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 23, 47, 60, 117, 66, 127, 65, 61, 58, 68, 51 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
               
            }
            else if (type == MsgType.ArgError)
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 127, 127, 21, 64, 53, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
            }
            else
            {
                previousHanlder = handler;

                Screen.timerCursor.Enabled = false;
                int[] kq = { 127, 127, 127, 24, 55, 59, 127, 25, 38, 38, 35, 38 };
                Screen.DrawString(kq, 12);
                kq = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                OutScreen.DrawString(kq, 11);
            }

            // In base mode the base screen redraws itself. Otherwise the expression area is
            // cleared.
            if (modeBase)
            {
                CoreBase.Base.outScreenBase.refresh();
            }
            else OutScreen.DrawExp("");       
          
        }

        #region Button Click handler

        /// <summary>
        /// The order matters: the old handler is detached before the previous one is restored, so
        /// two handlers never receive the same key. The event fires last, so a listener can install
        /// its own handler without being undone.
        /// </summary>
        public void On54()
        {
            result = 1;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ed != null)
            {
                EventArgs e = new EventArgs();
                ed(this, e);
            }
        }
        public void OnLeft()
        {
            result = 2;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ed != null)
            {
                EventArgs e = new EventArgs();
                ed(this, e);
            }
        }
        public void OnRight()
        {
            result = 3;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (ed != null)
            {
                EventArgs e = new EventArgs();
                ed(this, e);
            }
        }
        /// <summary>
        /// The sender is the key tag as a string: its first character is dropped and the rest
        /// parsed as the key number. A tag whose remainder is not numeric makes Convert.ToInt32
        /// throw FormatException.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string keyTag = (string)sender;
            string keyNumText = keyTag.Substring(1);

            switch (Convert.ToInt32(keyNumText))
            {
                case 4://left
                    OnLeft();
                    break;
                case 5://right
                    OnRight();
                    break;
                case 54://shift
                    On54();
                    break;
                // Every other key is ignored, so the message stays until one of the three keys
                // above is pressed.
                default:
                    break;
            }
        }

        #endregion
    }
}
