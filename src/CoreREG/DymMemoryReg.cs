using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreREG
{
    /// <summary>
    /// Holds the typed input line for this mode as an array of key strings, together with the
    /// cursor position.
    /// </summary>
    class DymMemoryReg
    {
        public static InputArrayReg inputArrayReg;

        public static string[] inputStringReg;
        public static int totalInput;

        public static int posInput;

        public static void Init()
        {
            inputArrayReg = new InputArrayReg();
            inputArrayReg.OnChange += new EventHandler(ScreenReg.inputArrayReg_OnChange);

            // The buffer holds 79 entries; addInputString rejects a key once all 79 are used.
            inputStringReg = new string[79];

            totalInput = 0;
            posInput = 0;
        }

        public static void addInputString(string st)
        {
            // The first key of a new entry clears the screen line and enters edit mode.
            if (totalInput == 0)
            {
                ScreenReg.inputScreenReg.reNew();
                Status.Edit = true;
            }

            if (totalInput >= 79) return;

            int i;
            // Insert mode shifts the tail right by one to open a slot at the cursor; overwrite
            // mode replaces the entry at the cursor and only grows the line when the cursor is at
            // its end.
            if (Status.Insert)
            {
                for (i = totalInput; i > posInput; i--)
                    inputStringReg[i] = inputStringReg[i - 1];

                totalInput++;
                inputStringReg[posInput++] = st;
            }
            else
            {
                if (posInput >= totalInput) totalInput++;
                inputStringReg[posInput++] = st;
            }

            int[] str = new int[10];
            int strLength = 0;

            ConvertToScreen.convertToScreen(st, ref str, ref strLength);
            ScreenReg.inputScreenReg.add(str, strLength, Status.Insert);
        }

        public static void removeInputString()
        {
            // In overwrite mode with the cursor at the end there is nothing under the cursor, so a
            // simulated key press (button 04) moves it left and the call repeats. At position 0 it
            // stops.
            if ((Status.Insert == false) && (posInput == totalInput))
            {
                if (posInput == 0) return;

                string str1 = "b04";
                EventArgs e1 = new EventArgs();
                Screen.ClickHandler(str1, e1);

                removeInputString();
            }
            else
            {
                if (totalInput == 0 || (Status.Insert && posInput == 0)) return;

                totalInput--;

                int posChange = posInput;
                // In insert mode the entry before the cursor is deleted; otherwise the one under
                // the cursor is.
                if (Status.Insert)
                    posChange = posInput - 1;

                for (int i = posChange; i < totalInput; i++)
                    inputStringReg[i] = inputStringReg[i + 1];

                // Keeps the cursor within the shortened line.
                if (posInput > totalInput) posInput--;
                else if (Status.Insert) posInput--;

                inputStringReg[totalInput] = "";
                ScreenReg.inputScreenReg.remove(Status.Insert);
            }
        }

        public static void newWorkSpace()
        {
            inputArrayReg.add(inputStringReg, InternalProcess.StaMemoryReg.Ans, totalInput, InternalProcess.StaMemoryReg.DisplayDo);
        }
    }
}
