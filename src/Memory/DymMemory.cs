using System;
using MIVIREX.ResMan;
using MIVIREX.DisplayScreen;
using MIVIREX.Input;

namespace MIVIREX.Memory {
    /// <summary>
    /// Holds the current expression as a token array of at most 79 entries, with posInput as the
    /// cursor and totalInput as the length.
    /// </summary>
    public static class DymMemory {
        public static InputArray inputArray;
        public static string[] inputString;
        public static int totalInput;
        public static int posInput;

        public static void Init() {
            inputArray = new InputArray();
            inputArray.OnChange += new EventHandler(Screen.inputArray_OnChange);
            // The size 79 matches the limit checked in addInputString.
            inputString = new string[79];
            totalInput = 0;
            posInput = 0;
        }

        public static void addInputString(string st) {
            // New Step!
            if (totalInput == 0) {
                // The first token of a new input clears the input display and switches to edit
                // mode.
                Screen.inputScreen.reNew();
                // New work, set the status to edit!!!
                Status.Edit = true;
            }

            // Maximum storage reached
            if (totalInput >= 79) return;

            // Insert mode shifts the tail right; overwrite mode replaces the token at the cursor
            // and grows the length only at the end.
            if (Status.Insert) {
                // Shift to right

                for (int i = totalInput; i > posInput; i--) inputString[i] = inputString[i - 1];
                totalInput++;
                inputString[posInput++] = st;
            } else {
                // Insert new element
                if (posInput >= totalInput) totalInput++;
                inputString[posInput++] = st;
            }

            // One token is drawn as at most 10 screen glyphs.
            int[] screens = new int[10];
            int nScreens = 0;
            ConvertToScreen.convertToScreen(st, ref screens, ref nScreens);
            Screen.inputScreen.add(screens, nScreens, Status.Insert);
        }

        public static void removeInputString() {
            // In overwrite mode at the end of the input, moves the cursor left and then deletes
            // the token there.
            if (!Status.Insert && posInput == totalInput) {
                if (posInput == 0) return;
                Comp.OnLeft();
                removeInputString();
            } else {
                if (totalInput == 0 || (Status.Insert && posInput == 0)) return;

                totalInput--;
                int rIndex = posInput;
                // Insert mode deletes the token before the cursor, overwrite mode the one under
                // it.
                if (Status.Insert) rIndex = posInput - 1;

                // Shift all elements to left
                for (int i = rIndex; i < totalInput; i++) inputString[i] = inputString[i + 1];

                // Update posInput
                if (posInput > totalInput) posInput--;
                else if (Status.Insert) posInput--;
                inputString[totalInput] = "";
                // Remove last token in display input area
                Screen.inputScreen.remove(Status.Insert);
            }
        }

        public static void newWorkSpace() {
            // Store the finished input together with its answer
            inputArray.add(inputString, StaMemory.Ans, totalInput, StaMemory.DisplayPS);
        }
    }
}
