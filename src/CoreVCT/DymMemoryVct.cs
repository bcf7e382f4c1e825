/*
 * Holds the vector-mode input line as static state: a 79-slot token array, its used length
 * totalInput and the cursor posInput. Tokens are added or removed at the cursor in insert or
 * overwrite mode per Memory.Status.Insert, and ScreenVct.inputScreenVct is updated to match. Init
 * must run before any other method.
 */
using System;

namespace MIVIREX.CoreVCT
{
    internal class DymMemoryVct
    {
        public static InputArrayVct inputArrayVct;
        public static string[] inputStringVct;
        public static int totalInput;
        public static int posInput;

        public static void Init()
        {
            inputArrayVct = new InputArrayVct();
            inputArrayVct.OnChange += new EventHandler(ScreenVct.inputArrayVct_OnChange);
            inputStringVct = new string[79];
            totalInput = 0;//operand + operator
            posInput = 0;//position inputString[]
        }

        public static void addInputString(string st)
        {
            //fist string
            if (totalInput == 0)
            {
                // The first token of an empty line resets the screen line and sets Edit.
                ScreenVct.inputScreenVct.reNew();
                MIVIREX.Memory.Status.Edit = true;
            }

            if (totalInput >= 79) return;//maximum is 79

            if (MIVIREX.Memory.Status.Insert)//insert addInputString
            {
                // Shifts slots posInput..totalInput-1 up by one to open a gap at the cursor.
                for (int i = totalInput; i > posInput; i--)
                    inputStringVct[i] = inputStringVct[i - 1];

                totalInput++;
                inputStringVct[posInput++] = st;
            }
            else//overwrite addInputString
            {
                // When overwriting, the line gets longer only when writing at its end.
                if (posInput == totalInput)//last string
                    totalInput++;
                
                    inputStringVct[posInput++] = st;

            }

            int[] toScreen = new int[10];
            int nToScreen = 0;
            ResMan.ConvertToScreen.convertToScreen(st, ref toScreen, ref nToScreen);

            ScreenVct.inputScreenVct.add(toScreen, nToScreen, MIVIREX.Memory.Status.Insert);
        }
        public static void removeInputString()
        {
            // When the cursor is at the end in overwrite mode, a "b04" click is sent and the
            // removal repeated. This terminates only if the click changes posInput or Insert.
            if (!MIVIREX.Memory.Status.Insert && posInput == totalInput)//remove because user step backward
            {
                if (posInput == 0) return;
                string str = "b04";
                EventArgs e = new EventArgs();
                DisplayScreen.Screen.ClickHandler(str, e);
                removeInputString();
            }

            else
            {
                if (totalInput == 0 || (MIVIREX.Memory.Status.Insert && posInput == 0)) return;
                totalInput--;

                int i = posInput;
                // Insert removes the token left of the cursor and steps the cursor back. Overwrite
                // removes the token under it.
                if (MIVIREX.Memory.Status.Insert) i = posInput - 1;
                string st = inputStringVct[i];
                for (; i < totalInput; i++)
                    inputStringVct[i] = inputStringVct[i + 1];

                if (posInput > totalInput) posInput--;
                else if (MIVIREX.Memory.Status.Insert) posInput--;
                inputStringVct[totalInput] = "";
                ScreenVct.inputScreenVct.remove(MIVIREX.Memory.Status.Insert);
            }
        }
        public static void newWorkSpace()
        {
            // Vector.num0 is passed where the other modes pass their Ans value.
            inputArrayVct.add(inputStringVct, Vector.num0, totalInput, InternalProcess.StaMemoryVct.DisplayDo);
        }
    }
}
