using System;
using MIVIREX.Memory;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using MIVIREX.CoreBase.InternalProcess;
using MIVIREX.ResMan;

namespace MIVIREX.CoreBase
{
    /// <summary>
    /// Static buffer of typed input for base-n mode, holding at most 79 entries with a cursor at
    /// posInput.
    /// </summary>
    class DymMemoryBase
    {
        public static InputArrayBase inputArrayBase;
        public static string[] inputStringBase;
        public static int totalInput;
        public static int posInput;

        public static void Init()
        {
            inputArrayBase = new InputArrayBase();
            inputArrayBase.OnChange += new EventHandler(ScreenBase.inputArrayBase_OnChange);

            inputStringBase = new string[79];
            totalInput = 0;
            posInput = 0;
        }

        public static void addInputString(string st)
        {
            // The first keystroke of an entry clears the previous display and switches to edit
            // mode.
            if (totalInput == 0)
            {
                ScreenBase.inputScreenBase.reNew();
                Status.Edit = true;
            }

            // Extra input beyond 79 entries is dropped silently.
            if (totalInput >= 79) return;
            

            if (Status.Insert)
            {
                // Insert mode shifts the tail right by one to open a slot at the cursor.
                for (int i = totalInput; i > posInput; i--)
                    inputStringBase[i] = inputStringBase[i - 1];
                totalInput++;

                inputStringBase[posInput++] = st;
            }
            else
            {
                // Overwrite mode only grows the count when the cursor is at the end.
                if (!(posInput < totalInput))
                    totalInput++;

                inputStringBase[posInput++] = st;

            }


            int[] temp = new int[10];
            int nTemp = 0;
            ConvertToScreen.convertToScreen(st, ref temp, ref nTemp);

            ScreenBase.inputScreenBase.add(temp, nTemp, Status.Insert);
        }


        public static void removeInputString()
        {
            // In overwrite mode at the end, nothing lies under the cursor, so button b04 is sent
            // to move the cursor and the call repeats.
            if (!Status.Insert && posInput == totalInput)
            {
                if (posInput == 0) return;

                string st = "b04";
                EventArgs e = new EventArgs();
                Screen.ClickHandler(st, e);
                removeInputString();
            }
            else
            {
                if (totalInput == 0 || (Status.Insert && posInput == 0)) return;

                totalInput--;
                int pos = posInput;
                // Insert mode deletes the entry before the cursor; overwrite mode deletes the
                // entry under it.
                if (Status.Insert) pos = posInput - 1;

                string tempString = inputStringBase[pos];
                for (int i = pos; i < totalInput; i++)
                    inputStringBase[i] = inputStringBase[i + 1];
                if (posInput > totalInput) posInput--;
                else if (Status.Insert) posInput--;

                inputStringBase[totalInput] = "";

                ScreenBase.inputScreenBase.remove(Status.Insert);
            }
        }




        public static void newWorkSpace()
        {
            inputArrayBase.add(inputStringBase, StaMemoryBase.Ans, totalInput, StaMemoryBase.DisplayDo);
        }
    }
}
