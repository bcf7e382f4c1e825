/*
 * Holds the line being typed as up to 79 key strings with a cursor and mirrors each edit onto
 * ScreenComp.inputScreenComp. Init must run first: it creates the history list, hooks its OnChange
 * to ScreenComp and empties the buffer. Edits follow Memory.Status.Insert, and newWorkSpace passes
 * the line, StaMemoryComp.Ans and DisplayDo to the history.
 */
using System;
namespace MIVIREX.CoreComp
{

    class DymMemoryComp
    {
        public static InputArrayComp inputArrayComp;
        public static String[] inputStringComp;
        public static int totalInput;
        public static int posInput;

        public static void Init()
        {
            inputArrayComp = new InputArrayComp();
            inputArrayComp.OnChange += new EventHandler(ScreenComp.inputArrayComp_OnChange);
            inputStringComp = new String[79];
            totalInput = 0;
            posInput = 0;
        }
        public static void addInputString(String st)
        {
            if (totalInput == 0)
            {
                ScreenComp.inputScreenComp.reNew();
                Memory.Status.Edit = true;
            }
            // A full line drops further keys and leaves the screen alone.
            if (totalInput >= 79) return;
            if (Memory.Status.Insert) // Insert mode
            {
                // Opens a gap at the cursor: with three entries and the cursor at 1, slots 3 and 2
                // take entries 2 and 1, and the key lands in slot 1.
                for (int i = totalInput; i > posInput; i--)
                    inputStringComp[i] = inputStringComp[i - 1];
                totalInput++;
                inputStringComp[posInput++] = st;
            }
            else // Overwrite mode
            {
                if (posInput >= totalInput)
                    totalInput++;
                inputStringComp[posInput++] = st;
            }
            int[] screenResult = new int[10];
            int nScreenResult = 0;
            ResMan.ConvertToScreen.convertToScreen(st, ref screenResult, ref nScreenResult);
            ScreenComp.inputScreenComp.add(screenResult, nScreenResult, Memory.Status.Insert);
        }

        public static void removeInputString()
        {
            // In overwrite mode with the cursor past the end nothing lies under it, so key "b04"
            // goes through the screen's click handler and the removal runs again.
            if (!Memory.Status.Insert && posInput == totalInput)
            {
                if (posInput == 0) return;
                String st = "b04";
                EventArgs e = new EventArgs();
                DisplayScreen.Screen.ClickHandler(st, e);
                removeInputString();
                return;
            }

            if (totalInput == 0 || (Memory.Status.Insert && posInput == 0)) return;
            totalInput--;
            int removePosition = posInput;
            if (Memory.Status.Insert)
                removePosition = posInput - 1;
            for (int i = removePosition; i < totalInput; i++)
                inputStringComp[i] = inputStringComp[i + 1];
            // Overwrite removal of the last entry would leave the cursor past the end, so it steps
            // back.
            if (posInput > totalInput) posInput--;
            else if (Memory.Status.Insert) posInput--;

            inputStringComp[totalInput] = ""; ;
            ScreenComp.inputScreenComp.remove(Memory.Status.Insert);
        }

        public static void newWorkSpace()
        {
            inputArrayComp.add(inputStringComp, InternalProcess.StaMemoryComp.Ans, totalInput, InternalProcess.StaMemoryComp.DisplayDo);
        }
    }
}
