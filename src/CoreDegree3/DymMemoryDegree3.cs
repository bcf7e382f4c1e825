/*
 * Holds the editable input line as shared static state: a 79-slot token array, the number of
 * tokens in use (totalInput) and a cursor (posInput). addInputString and removeInputString edit at
 * the cursor in insert or overwrite mode, following Memory.Status.Insert, and mirror each change
 * on ScreenDegree3.inputScreenDegree3. Init must run first.
 */
using System;

namespace MIVIREX.CoreDegree3
{
    internal class DymMemoryDegree3
    {
        public static InputArrayDegree3 inputArrayDegree3;
        public static string[] inputStringDegree3;
        public static int totalInput;
        public static int posInput;

        public static void Init()
        {
            inputArrayDegree3 = new InputArrayDegree3();
            inputArrayDegree3.OnChange += new EventHandler(ScreenDegree3.inputArrayDegree3_OnChange);
            inputStringDegree3 = new string[79];
            totalInput = 0;//operand + operator
            posInput = 0;//position inputString[]
        }

        public static void addInputString(string st)
        {
            //fist string
            if (totalInput == 0)
            {
                // The first token of a line clears the screen line and marks editing as in
                // progress.
                ScreenDegree3.inputScreenDegree3.reNew();
                MIVIREX.Memory.Status.Edit = true;
            }

            if (totalInput >= 79) return;//maximum is 79

            if (MIVIREX.Memory.Status.Insert)//insert addInputString
            {
                // In insert mode, the slots from the cursor onward shift right by one. For
                // example, [A,B,C] with the cursor at 1 becomes [A,st,B,C] with the cursor at 2.
                for (int i = totalInput; i > posInput; i--)
                    inputStringDegree3[i] = inputStringDegree3[i - 1];

                totalInput++;
                inputStringDegree3[posInput++] = st;
            }
            else//overwrite addInputString
            {
                // Overwrite replaces the token under the cursor. It grows the line only when the
                // cursor is past the last token.
                if (posInput == totalInput)//last string
                    totalInput++;
                
                    inputStringDegree3[posInput++] = st;

            }

            int[] toScreen = new int[10];
            int nToScreen = 0;
            ResMan.ConvertToScreen.convertToScreen(st, ref toScreen, ref nToScreen);

            ScreenDegree3.inputScreenDegree3.add(toScreen, nToScreen, MIVIREX.Memory.Status.Insert);
        }

        public static void removeInputString()
        {
            // In overwrite mode with the cursor at the end, nothing is under the cursor, so a
            // "b04" click goes to the screen handler and the removal is retried. The recursion
            // ends only once that click changes posInput or Insert.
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
                // Insert mode deletes the token before the cursor and moves the cursor back.
                // Overwrite mode deletes the token under the cursor, and the cursor stays put
                // unless it now lies past the end.
                if (MIVIREX.Memory.Status.Insert) i = posInput - 1;
                string st = inputStringDegree3[i];
                for (; i < totalInput; i++)
                    inputStringDegree3[i] = inputStringDegree3[i + 1];

                if (posInput > totalInput) posInput--;
                else if (MIVIREX.Memory.Status.Insert) posInput--;
                inputStringDegree3[totalInput] = "";
                ScreenDegree3.inputScreenDegree3.remove(MIVIREX.Memory.Status.Insert);
            }
        }

        //input string
        public static void newWorkSpace()
        {
            // Hands the current line, its length, Ans and DisplayDo to inputArrayDegree3.
            inputArrayDegree3.add(inputStringDegree3, InternalProcess.StaMemoryDegree3.Ans, totalInput, InternalProcess.StaMemoryDegree3.DisplayDo);
        }
    }
}
