/*
 * Keeps the SD-mode input being typed as an array of up to 79 token strings, with totalInput
 * counting the tokens and posInput marking the cursor. Init must run before the other methods,
 * since it creates the array and the InputArraySd and hooks the latter's OnChange to ScreenSd.
 * addInputString and removeInputString edit the array in insert or overwrite mode according to
 * Status.Insert, and mirror each change on ScreenSd.inputScreenSd. newWorkSpace hands the current
 * input, Ans and DisplayDo to inputArraySd.
 */
using System;

using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
using MIVIREX.ResMan;

using MIVIREX.CoreSD.InternalProcess;

namespace MIVIREX.CoreSD
{
    class DymMemorySd
    {
        static public InputArraySd inputArraySd;
        static public string[] inputStringSd;
        static public int totalInput;
        static public int posInput;

        static public void Init()
        {
            inputArraySd = new InputArraySd();
            inputArraySd.OnChange+=new EventHandler(ScreenSd.inputArraySd_OnChange);
            inputStringSd = new string[79];
            totalInput = 0;
            posInput = 0;
        }

        static public void addInputString(string st)
        {
            // The first token of an empty input clears the input screen and sets Status.Edit; this
            // happens before the 79-token cap is checked.
            if (totalInput == 0)//new work
            {
                ScreenSd.inputScreenSd.reNew();
                Status.Edit = true;
            }

            if (totalInput >= 79) return;
            if (Status.Insert)
            {
                for (int i = totalInput; i > posInput; i--)
                    inputStringSd[i] = inputStringSd[i - 1];
                totalInput++;
                inputStringSd[posInput++] = st;
            }
            else
            {
                if (posInput >= totalInput) totalInput++;
                inputStringSd[posInput++] = st;
            }

            int[] inLine = new int[10];
            int nInLine = 0;
            ConvertToScreen.convertToScreen(st, ref inLine, ref nInLine);
            ScreenSd.inputScreenSd.add(inLine, nInLine, Status.Insert);
        }

        static public void removeInputString()
        {
            // In overwrite mode with the cursor after the last token, the method raises
            // Screen.ClickHandler with key "b04" and then calls itself again; at position 0 it
            // does nothing.
            if (!Status.Insert && posInput == totalInput)
            {
                if (posInput == 0) return;
                string key = "b04";
                EventArgs e = new EventArgs();
                Screen.ClickHandler.Invoke(key, e);
                removeInputString();
                return;
            }

            //del
            if (totalInput == 0 || (Status.Insert && posInput == 0)) return;
            totalInput--;

            // Insert mode deletes the token left of the cursor and overwrite mode the one under
            // it. For example, tokens a, b, c with posInput 2 in insert mode lose b, leaving a, c
            // with posInput 1.
            int iInsStr = posInput;
            if (Status.Insert) iInsStr = posInput - 1;

            for (int i = iInsStr; i < totalInput; i++)
                inputStringSd[i] = inputStringSd[i + 1];

            if (posInput > totalInput) posInput--;
            else if (Status.Insert) posInput--;
            inputStringSd[totalInput] = "";

            ScreenSd.inputScreenSd.remove(Status.Insert);
        }

        static public void newWorkSpace()
        {
            inputArraySd.add(inputStringSd, StaMemorySd.Ans, totalInput, StaMemorySd.DisplayDo);
        }
    }
}
