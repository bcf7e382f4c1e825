using System;
using MIVIREX.Core;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Memory
{
    /// <summary>
    /// Global memory registers. OnInit and OnSave are raised with a fresh dummy sender, so
    /// subscribers do the real loading and saving.
    /// </summary>
    static public class StaMemory
    {
        static public event EventHandler OnInit;

        static public event EventHandler OnSave;

        static public double A;
        static public double B;
        static public double C;
        static public double D;
        static public double E;
        static public double F;
        static public double X;
        static public double Y;
        static double mM;
        static public double M
        {
            get
            {
                return mM;
            }
            set
            {
                // The M indicator is shown only while M is nonzero, so storing 0 hides it.
                mM = value;
                if (mM != 0)
                    Screen.mStatus.Visible = true;
                else
                    Screen.mStatus.Visible = false;
            }
        }
        static public double Ans;
        static public bool DisplayPS;

        static public void Init()
        {
            if (OnInit != null)
            {
                EventArgs e = new EventArgs();
                Object sender = new Object();
                OnInit(sender, e);
            }
        }

        static public void saveMemoryToDisk()
        {
            if (OnSave != null)
            {
                EventArgs e = new EventArgs();
                Object sender = new Object();
                OnSave(sender, e);
            }
        }

        /// <summary>
        /// Zeros the registers A~F, X, Y that the modes share; a mode's memory clear calls it so
        /// the cleared values are not seeded back by the next mode (M is cleared through its setter).
        /// </summary>
        static public void clearMemory()
        {
            A = B = C = D = E = F = X = Y = 0;
        }

        static public void inputMemory(double value, Char kt)
        {
            // Letters G to L and any unknown character are accepted and ignored.
            switch (kt)
            {
                case 'A':
                    A = value;
                    break;
                case 'B':
                    B = value;
                    break;
                case 'C':
                    C = value;
                    break;
                case 'D':
                    D = value;
                    break;
                case 'E':
                    E = value;
                    break;
                case 'F':
                    F = value;
                    break;
                case 'X':
                    X = value;
                    break;
                case 'Y':
                    Y = value;
                    break;
                case 'M':
                    M = value;
                    break;
                case 'G':
                    break;
                case 'H':
                    break;
                case 'I':
                    break;
                case 'J':
                    break;
                case 'K':
                    break;
                case 'L':
                    break;
                default:
                    break;
            }
        }

        static public void memoryM(string st)
        {
            // Appends the M+ or M- token to the pending input and evaluates it, then clears the
            // input and leaves edit mode. With no input, nothing happens.
            if (DymMemory.totalInput > 0)
            {
                DymMemory.addInputString(st);
                Eval.evalString(DymMemory.inputString, DymMemory.totalInput);
                DymMemory.newWorkSpace();
                DymMemory.totalInput = 0;
                DymMemory.posInput = 0;

                Status.Edit = false;
                OutScreen.Draw();
            }
        }

        static public void memorySTO(string st)
        {
            if (DymMemory.totalInput > 0)
            {
                DymMemory.addInputString(st);
                Eval.evalString(DymMemory.inputString, DymMemory.totalInput);
                DymMemory.newWorkSpace();
                DymMemory.totalInput = 0;
                DymMemory.posInput = 0;

                Status.Edit = false;
                OutScreen.Draw();
            }
        }

        static public Boolean memoryCheckM(String[] input, int nInput, ref Boolean isAdd)
        {
            for (int i = 0; i < nInput; i++)
            {
                // Matches tokens shaped like "[M+]" and reports isAdd from the third character.
                // Every token must be at least 4 characters long, or indexing throws.
                if ((input[i][0] == '[') && (input[i][1] == 'M') && (input[i][3] == ']'))
                {
                    isAdd = false;
                    if (input[i][2] == '+')
                        isAdd = true;
                    return true;
                }
            }
            return false;
        }
        static public Boolean memoryCheckInputString(String[] input, int nInput, ref Char m)
        {
            for (int i = 0; i < nInput; i++)
            {
                // Matches "[STO_x]" and returns x, the register letter at index 5. Tokens shorter
                // than 7 characters throw.
                if ((input[i][0] == '[') && (input[i][1] == 'S')
                    && (input[i][2] == 'T') && (input[i][3] == 'O')
                    && (input[i][4] == '_') && (input[i][6] == ']'))
                {
                    m = input[i][5];
                    return true;
                }
            }
            return false;
        }

        static public Boolean memoryCheckEqual(ref string[] input, ref int nInput, ref Char m)
        {
            // Needs at least two tokens. When the second token is "(=)", the second character of
            // the first token becomes the register, and both tokens are dropped by shifting the
            // rest down by 2.
            if (input[1] == "(=)")
            {
                m = input[0][1];
                for (int i = 0; i < nInput - 2; i++)
                {
                    input[i] = input[i + 2];
                }
                nInput = nInput - 2;
                return true;
            }
            return false;
        }
    }
}
