using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown3
{
    /// <summary>
    /// Holds the typed input line for this mode as an array of key strings, together with the
    /// cursor position.
    /// </summary>
    class DymMemoryUnknown3
    {
        public static InputArrayUnknown3 inputArrayUnknown3;

        public static string[] inputStringUnknown3;
        public static int totalInput;

        public static int posInput;

        public static void Init()
        {
            inputArrayUnknown3 = new InputArrayUnknown3();
            inputArrayUnknown3.OnChange += new EventHandler(ScreenUnknown3.inputArrayUnknown3_OnChange);

            // 79 entries.
            inputStringUnknown3 = new string[79];

            totalInput = 0;
            posInput = 0;
        }

        public static void addInputString(string st)
        {
            // The first key of a new entry clears the screen line and starts edit mode.
            if (totalInput == 0)
            {
                ScreenUnknown3.inputScreenUnknown3.reNew();
                Status.Edit = true;
            }

            if (totalInput >= 79) return;

            int i;
            // Insert mode shifts the tail right to make room at the cursor. Overwrite replaces the
            // entry at the cursor and only extends the line at its end.
            if (Status.Insert)
            {
                for (i = totalInput; i > posInput; i--)
                    inputStringUnknown3[i] = inputStringUnknown3[i - 1];

                totalInput++;
                inputStringUnknown3[posInput++] = st;
            }
            else
            {
                if (posInput >= totalInput) totalInput++;
                inputStringUnknown3[posInput++] = st;
            }

            int[] str = new int[10];
            int strLength = 0;

            ConvertToScreen.convertToScreen(st, ref str, ref strLength);

            ScreenUnknown3.inputScreenUnknown3.add(str, strLength, Status.Insert);
        }

        public static void removeInputString()
        {
            
            // In overwrite mode at the end of the line nothing is under the cursor, so a simulated
            // left key (button 04) moves back and the call repeats. It stops at position 0.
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
                // Insert mode deletes the entry before the cursor; overwrite deletes the one under
                // it.
                if (Status.Insert)
                    posChange = posInput - 1;

                for (int i = posChange; i < totalInput; i++)
                    inputStringUnknown3[i] = inputStringUnknown3[i + 1];

                // Keeps the cursor within the shortened line.
                if (posInput > totalInput) posInput--;
                else if (Status.Insert) posInput--;

                inputStringUnknown3[totalInput] = "";
                ScreenUnknown3.inputScreenUnknown3.remove(Status.Insert);
            }
        }

        public static void newWorkSpace()
        {
            inputArrayUnknown3.add(inputStringUnknown3, InternalProcess.StaMemoryUnknown3.Ans, totalInput, 
                InternalProcess.StaMemoryUnknown3.DisplayDo);
        }
    }
}
