/*
 * Keeps the complex-mode input as a static array of key tokens with a cursor. Each edit is
 * mirrored onto ScreenCmplx.inputScreenCmplx so that the stored tokens and the displayed codes
 * stay in step. Init must run first, because it creates the array and wires
 * inputArrayCmplx.OnChange to the screen handler. newWorkSpace passes the tokens and the current
 * answer on to inputArrayCmplx.
 */
using System;

namespace MIVIREX.CoreCMPLX
{
	public static class DymMemoryCmplx
	{
		public static InputArrayCmplx inputArrayCmplx;
		#region Bien toan cuc
		public static string[] inputStringCmplx;
		public static int totalInput;
		public static int posInput;
		#endregion
		
		public static void Init()
		{
			inputArrayCmplx = new InputArrayCmplx();
			//Gan event cho mang
			inputArrayCmplx.OnChange += new EventHandler(ScreenCmplx.inputArrayCmplx_OnChange);

			// Holds at most 79 tokens; addInputString rejects a key once all 79 are used.
			inputStringCmplx = new string[79];//Khong dc qua 79 (78 + 1 ki tu ket thuc)
			totalInput = 0;
			posInput = 0;

		}
		public static void addInputString(string st)
		{
			// The first token of an empty entry clears the input screen and turns on edit mode
			// before anything is stored.
			if(totalInput==0)
			{
				ScreenCmplx.inputScreenCmplx.reNew();
				Memory.Status.Edit = true;
			}
			if (totalInput >= 79) return;
			int i;
			if (Memory.Status.Insert)
			{
				// Shifts the tail right by one slot. For example, with [A,B,C] and posInput 1, C
				// moves to 3 and B to 2, then st lands at 1 and posInput becomes 2.
				for (i = totalInput; i > posInput; i--)
					inputStringCmplx[i] = inputStringCmplx[i - 1];
				totalInput++;
				inputStringCmplx[posInput++] = st;
			}
			else
			{
				if (posInput >= totalInput) totalInput++;
				inputStringCmplx[posInput++] = st;
			}
			int[] kiTu = new int[10];
			int nKiTu = 0;
			ResMan.ConvertToScreen.convertToScreen(st, ref kiTu, ref nKiTu);
			ScreenCmplx.inputScreenCmplx.add(kiTu, nKiTu, Memory.Status.Insert);
		}

		public static void removeInputString()
		{
			// In overwrite mode at the end there is no token under the cursor, so the "b04" key is
			// sent through DisplayScreen and the removal is retried.
			if (Memory.Status.Insert == false && posInput == totalInput)
			{
				if (posInput == 0) return;
				string pass = "b04";
				EventArgs e = new EventArgs();
				DisplayScreen.Screen.ClickHandler(pass, e);
				removeInputString();
			}
			else
			{
				if (totalInput == 0 || (Memory.Status.Insert && posInput == 0)) return;
				totalInput--;
				int p = posInput;
				// Insert mode deletes the token left of the cursor; overwrite mode deletes the one
				// under it.
				if (Memory.Status.Insert) p = posInput-1;
				string spt = inputStringCmplx[p];
				for (int i = p; i < totalInput; i++)
					inputStringCmplx[i] = inputStringCmplx[i + 1];
				if (posInput > totalInput) posInput--;
				else if (Memory.Status.Insert) posInput--;
				inputStringCmplx[totalInput] = "";
				ScreenCmplx.inputScreenCmplx.remove(Memory.Status.Insert);
			}
		}

		public static void newWorkSpace()
		{
			inputArrayCmplx.add(inputStringCmplx, InternalProcess.StaMemoryCmplx.Ans,totalInput,InternalProcess.StaMemoryCmplx.DisplayDo);
		}
	}
}
