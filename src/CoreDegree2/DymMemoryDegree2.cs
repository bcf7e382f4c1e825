/*
 * Holds the typed input as static state: a 79-slot string buffer, the number of filled slots, and
 * a cursor position. Init must run before the other methods because it creates the buffer and
 * wires the input array's change event to the screen. Adding and removing edit the buffer at the
 * cursor, honouring insert or overwrite mode, and mirror each edit on the input screen.
 * newWorkSpace passes the buffer on to the input array.
 */
using System;
using MIVIREX.CoreDegree2.InternalProcess;
using MIVIREX.ResMan;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreDegree2
{
    class DymMemoryDegree2
    {
        public static InputArrayDegree2 inputArrayDegree2;
        public static String[] inputStringDegree2;
        
        public static int totalInput;
        public static int posInput;
        public static void Init()
        {
            inputArrayDegree2 = new InputArrayDegree2();
            inputArrayDegree2.OnChange += new EventHandler(ScreenDegree2.inputArrayDegree2_OnChange);
            inputStringDegree2 = new String[79];

            totalInput = 0;
            posInput = 0;
        }
        public static void addInputString(string st)
        {
            // The first entry into an empty buffer clears the input screen and turns edit mode on.
            if (totalInput == 0) { ScreenDegree2.inputScreenDegree2.reNew(); Status.Edit = true; }

            // A full buffer refuses inserts and appends, but overwriting inside the text is still
            // allowed.
            if (totalInput >= inputStringDegree2.Length && (Status.Insert == true || posInput >= totalInput)) return;

            int i;
            if (Status.Insert == true)
            {
                // Insert mode shifts the tail right by one: with [a,b,c] and cursor 1, adding x
                // gives [a,x,b,c], count 4, cursor 2.
                for (i = totalInput; i > posInput; i--) inputStringDegree2[i] = inputStringDegree2[i - 1];
                totalInput++;
                inputStringDegree2[posInput++] = st;
            }
            else
            {
                if (posInput >= totalInput) totalInput++;
                inputStringDegree2[posInput++] = st;
            }

            int[] data = new int[10];
            int size = 0;

            // The string is turned into screen codes, and size returns how many of the ten slots
            // were used.
            ConvertToScreen.convertToScreen(st, ref data, ref size);
            ScreenDegree2.inputScreenDegree2.add(data, size, Status.Insert);            
        }
        public static void removeInputString()
        {
            // In overwrite mode with the cursor at the end there is nothing under it to delete, so
            // the "b04" click is dispatched first and the removal is retried.
            if (Status.Insert == false && posInput == totalInput)
            {
                if (posInput == 0) return;
                String id = "b04";
                EventArgs ar = new EventArgs();
                Screen.ClickHandler(id, ar);
                removeInputString();
            }
            else
            {
                if (totalInput == 0 || (Status.Insert == true && posInput == 0)) return;
                totalInput--;
                // Insert mode deletes the entry before the cursor, and overwrite mode deletes the
                // entry under it. For example, [a,b,c] with cursor 2 in insert mode removes b,
                // giving [a,c] with the cursor at 1.
                int sta = posInput;
                if (Status.Insert == true) sta = posInput - 1;

                String rem = inputStringDegree2[sta];
                
                for (int i = sta; i < totalInput; i++) inputStringDegree2[i] = inputStringDegree2[i + 1];
                if (posInput > totalInput) posInput--;
                else if (Status.Insert == true) posInput--;
                // The slot freed at the old end is set to an empty string.
                inputStringDegree2[totalInput] = "";
                ScreenDegree2.inputScreenDegree2.remove(Status.Insert);
            }
        }

        public static void newWorkSpace()
        {
            inputArrayDegree2.add(inputStringDegree2, StaMemoryDegree2.Ans, totalInput, StaMemoryDegree2.DisplayDo);
        }
    }
}
