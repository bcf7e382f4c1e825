using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// Holds the typed input line for this mode as an array of key strings, together with the
    /// cursor position.
    /// </summary>
    class DymMemoryUnknown2
    {
        public static InputArrayUnknown2 inputArrayUnknown2;

        public static string[] inputStringUnknown2;
        public static int totalInput;

        public static int posInput;

        public static void Init()
        {
            inputArrayUnknown2 = new InputArrayUnknown2();
            inputArrayUnknown2.OnChange += new EventHandler(ScreenUnknown2.inputArrayUnknown2_OnChange);

            // 79 entries.
            inputStringUnknown2 = new string[79];

            totalInput = 0;
            posInput = 0;
        }

        public static void addInputString(string st)
        {
            // The first key of a new entry clears the screen line and starts edit mode.
            if (totalInput == 0)
            {
                ScreenUnknown2.inputScreenUnknown2.reNew();
                Status.Edit = true;
            }

            if (totalInput >= 79) return;

            int i;
            // Insert mode shifts the tail right to make room at the cursor. Overwrite replaces the
            // entry at the cursor and only extends the line at its end.
            if (Status.Insert)
            {
                for (i = totalInput; i > posInput; i--)
                    inputStringUnknown2[i] = inputStringUnknown2[i - 1];

                totalInput++;
                inputStringUnknown2[posInput++] = st;
            }
            else
            {
                if (posInput >= totalInput) totalInput++;
                inputStringUnknown2[posInput++] = st;
            }

            int[] str = new int[10];
            int strLength = 0;

            ConvertToScreen.convertToScreen(st, ref str, ref strLength);

            ScreenUnknown2.inputScreenUnknown2.add(str, strLength, Status.Insert);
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
                    inputStringUnknown2[i] = inputStringUnknown2[i + 1];

                // Keeps the cursor within the shortened line.
                if (posInput > totalInput) posInput--;
                else if (Status.Insert) posInput--;

                inputStringUnknown2[totalInput] = "";
                ScreenUnknown2.inputScreenUnknown2.remove(Status.Insert);
            }
        }

        public static void newWorkSpace()
        {
            inputArrayUnknown2.add(inputStringUnknown2, InternalProcess.StaMemoryUnknown2.Ans, totalInput, 
                InternalProcess.StaMemoryUnknown2.DisplayDo);
        }
    }
}
