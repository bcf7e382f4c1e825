/*
 * Holds the tokens of the line being typed and keeps the input screen in step with them. Init must
 * run first. addInputString and removeInputString then edit at most 79 tokens at cursor posInput,
 * inserting or overwriting as Status.Insert says, and newWorkSpace passes the line with Ans and
 * DisplayDo to inputArrayRegQ.
 */
using System;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreREG;
using MIVIREX.CoreREGQ.InternalProcess;
using MIVIREX.Memory;

namespace MIVIREX.CoreREGQ {
	class DymMemoryRegQ {
		public static InputArrayRegQ inputArrayRegQ;
		public static string[] inputStringRegQ;
		public static int totalInput;
		public static int posInput;

		public static void Init() {
			inputArrayRegQ = new InputArrayRegQ();
			inputArrayRegQ.OnChange += new EventHandler(ScreenRegQ.inputArrayRegQ_OnChange);
			inputStringRegQ = new string[79];
			totalInput = 0;
			posInput = 0;
		}

		public static void addInputString(string st) {
			// The first token of an empty line renews the input screen and sets edit mode before
			// anything is stored.
			if (totalInput == 0) {
				ScreenRegQ.inputScreenRegQ.reNew();
				Status.Edit = true;
			}
			if (totalInput >= 79) return;
			if (Status.Insert) {
				for (int i = totalInput; i > posInput; i--) inputStringRegQ[i] = inputStringRegQ[i - 1];
				totalInput++;
				inputStringRegQ[posInput++] = st;
			} else {
				if (posInput >= totalInput) totalInput++;
				inputStringRegQ[posInput++] = st;
			}
			int[] y = new int[10];
			int total = 0;
			ResMan.ConvertToScreen.convertToScreen(st, ref y, ref total);
			ScreenRegQ.inputScreenRegQ.add(y, total, Status.Insert);
		}

		public static void removeInputString() {
			// In overwrite mode with the cursor past the last token there is nothing to delete, so
			// the "b04" key goes through the screen handler and removal runs again.
			if (!Status.Insert && posInput == totalInput) {
				if (posInput == 0) return;
				string st = "b04";
				System.EventArgs v = new EventArgs();
				Screen.ClickHandler(st, v);
				removeInputString();
			} else {
				if (totalInput == 0 || (Status.Insert && posInput == 0)) return;
				totalInput--;
				int t = posInput;
				// Insert mode deletes the token before the cursor, overwrite mode the one under
				// it. For example, [a,b,c] with cursor 2 in insert mode loses b and the cursor
				// moves to 1.
				if (Status.Insert)t = posInput - 1;
				string st = inputStringRegQ[t];
				for (int i = t; i < totalInput; i++)inputStringRegQ[i] = inputStringRegQ[i + 1];
				if (posInput > totalInput)posInput--;
				else if (Status.Insert)posInput--;
				inputStringRegQ[totalInput] = "";
				ScreenRegQ.inputScreenRegQ.remove(Status.Insert);
			}
		}

		public static void newWorkSpace() {
			inputArrayRegQ.add(inputStringRegQ, StaMemoryRegQ.Ans, totalInput, StaMemoryRegQ.DisplayDo);
		}
	}
}
