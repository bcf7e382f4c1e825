using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;
using MIVIREX.CoreMAT.InternalProcess;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Dùng để quản lý bộ nhớ  Mat
    /// </summary>
    class DymMemoryMat
    {
        /// <summary>
        /// Completed calculations kept for recall.
        /// </summary>
        public static InputArrayMat inputArrayMat;    //mang nhung da tinh xong
        /// <summary>
        /// Typed input tokens; capacity is 79, matching the limit in addInputString.
        /// </summary>
        public static String[] inputStringMat;        //mang nhap du lieu
        public static int totalInput;                 //tong so bien nhap
        public static int posInput;

        //Getup he thong
        public static void Init()
        {
            inputArrayMat = new InputArrayMat();
            inputArrayMat.OnChange += new EventHandler(ScreenMat.inputArrayMat_OnChange);

            // Sized to 79, the same cap checked before every insert.
            inputStringMat = new String[79];
            totalInput = 0;
            posInput = 0;
        }

        public static void addInputString(String st)
        {
            // The first key of a new expression clears the previous screen contents and enters
            // edit mode.
            if (totalInput == 0)
            {
                ScreenMat.inputScreenMat.reNew();
                Status.Edit = true;
            }
            // Input beyond 79 tokens is silently ignored.
            if (totalInput >= 79) return;
            if (Status.Insert)
            {
                // Shifts tokens right from the cursor to open a slot for the insert.
                for (int i = totalInput; i > posInput; i--) inputStringMat[i] = inputStringMat[i - 1];
                totalInput++;
                inputStringMat[posInput++] = st;
            }
            else
            {
                // Overwriting at the end appends; overwriting inside only replaces, so the count
                // stays.
                if (posInput >= totalInput) totalInput++;
                inputStringMat[posInput++] = st;
            }

            int[] nScreen = new int[10];
            int nNScreen = 0;
            ConvertToScreen.convertToScreen(st, ref nScreen, ref nNScreen);
            ScreenMat.inputScreenMat.add(nScreen, nNScreen, Status.Insert);
        }

        public static void removeInputString()
        {
            // In overwrite mode with the cursor past the last token, this sends the "b04" button
            // click, then retries the delete; stops at position 0 so it cannot recurse forever.
            if (!Status.Insert && posInput == totalInput)
            {
                if (posInput == 0) return;
                string name = "b04";
                EventArgs ez = new EventArgs();
                DisplayScreen.Screen.ClickHandler(name, ez);
                removeInputString();
                return;
            }
            if (totalInput == 0 || (Status.Insert && posInput == 0)) return;
            totalInput--;
            int p = posInput;
            // Insert mode deletes the token left of the cursor; overwrite deletes the token under
            // it.
            if (Status.Insert) p = posInput - 1;
            String aa = inputStringMat[p];
            for (int i = p; i < totalInput; i++) inputStringMat[i] = inputStringMat[i + 1];

            if (posInput > totalInput) posInput--;
            else if (Status.Insert) posInput--;

            // Clears the freed slot so a stale token is not left past the end.
            inputStringMat[totalInput] = "";
            ScreenMat.inputScreenMat.remove(Status.Insert);
        }

        public static void newWorkSpace()
        {
            inputArrayMat.add(inputStringMat, Matrix.num0, totalInput, StaMemoryMat.DisplayDo);
        }

    }
}
