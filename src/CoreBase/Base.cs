/*
 * Runs the base-N calculator mode. ButtonClick turns a button name such as "B84" into a number and
 * routes it either to a dedicated handler or, through OnXX and changeButtonToString, to a token
 * appended to the shared input in DymMemoryBase. Modifier keys only toggle flags in Status (shift,
 * alpha, RCL, STO, Insert), and the next key reads and clears them, checking shift first, then
 * alpha, then RCL, then STO. Pressing = (On84) evaluates the input; when Eval.EvalColon loads
 * statements into ring, OnReadyDisp and StatusDisp send each later = press to On84Disp to run the
 * next one. Menus and error boxes take over input by replacing Screen.ClickHandler on
 * Form1.OnButtonClick, and their OnReturn handlers restore Status.Edit from the saved Edit field.
 * SubModeOnReturn leaves this mode by calling destroy and building another mode's screen, memory
 * and input before that mode's Init runs.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using MIVIREX.BaseCode;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreBase.InternalProcess;
using MIVIREX.ResMan;
using MIVIREX.Config;
using MIVIREX.IO;
using MIVIREX.Exceptions;
using MIVIREX.Menu;

namespace MIVIREX.CoreBase
{
	/// <summary>
	/// All members are static, so the fields below are one shared state for the whole mode. Init
	/// must run before baseType is assigned, because the setter writes through outScreenBase, which
	/// Init creates.
	/// </summary>
	public class Base
	{
		/// <summary>
		/// Backing value for baseType; assign through the property so that the indicator image
		/// changes with it.
		/// </summary>
		private static BaseType mBaseType;

		/// <summary>
		/// Copy of Status.Edit taken just before a menu opens (OnDRG, OnLogic, OnMode) and written
		/// back by that menu's return handler, so closing a menu resumes editing or viewing as it
		/// was before.
		/// </summary>
		private static bool Edit;

		/// <summary>
		/// Backing value for StatusDisp. After each popped statement, On84Disp sets it to the
		/// negation of ring.isEnd as read before that pop.
		/// </summary>
		private static bool mStatusDisp;

		/// <summary>
		/// Set by On84 when EvalColon has loaded ring, so that the next = press is routed to
		/// On84Disp. On84 clears it when a line is evaluated normally, and the error return
		/// handlers clear it too.
		/// </summary>
		public static bool OnReadyDisp;

		/// <summary>
		/// Statement queue that Eval.EvalColon fills. It is passed by ref there, so the call may
		/// replace the instance; On84Disp reads it with pop and msg_OnReturn_84Disp with toArray.
		/// </summary>
		public static Ring ring;

		/// <summary>
		/// Output display for this mode. Init creates it, and the baseType setter and most handlers
		/// draw through it, so it must exist before any base is chosen.
		/// </summary>
		public static OutScreenBase outScreenBase;

		/// <summary>
		/// Storing a base also sets the image index of outScreenBase.exp0 to that base's indicator.
		/// A value outside the four cases is stored, but the image stays as it was.
		/// </summary>
		public static BaseType baseType
		{
			get
			{
				return Base.mBaseType;
			}
			set
			{
				Base.mBaseType = value;

				switch (Base.mBaseType)
				{
					case BaseType.Bin:
						Base.outScreenBase.exp0.Image = 151;
						break;

					case BaseType.Dec:
						Base.outScreenBase.exp0.Image = 149;
						break;

					case BaseType.Hex:
						Base.outScreenBase.exp0.Image = 150;
						break;

					case BaseType.Oct:
						Base.outScreenBase.exp0.Image = 152;
						break;
				}
			}
		}
		/// <summary>
		/// trạng thái của <:D/>
		/// </summary>
		public static bool StatusDisp
		{
			get
			{
				return Base.mStatusDisp;
			}
			set
			{
				Base.mStatusDisp = value;
				// The indicator follows the flag, so a single assignment both records the sequence
				// state and shows or hides OutScreen.dispP.
				OutScreen.dispP.Visible = value;
			}
		}
		/// <summary>
		/// Sets the mode up after OnOn has built fresh input storage. It marks the mode in
		/// SystemMemory, builds the output screen, hooks the cursor timer, starts outside any
		/// statement sequence in decimal with zero shown, and finally puts Configure to sleep.
		/// </summary>
		public static void Init()
		{
			SystemMemory.modeStatus = ModeStatus.Base;

			// Created before baseType is assigned below, because that setter writes to
			// outScreenBase.exp0 and would fail on a null screen.
			Base.outScreenBase = new OutScreenBase();

			// OnOn and every mode switch in SubModeOnReturn remove this handler before Init runs
			// again. That keeps a single subscription, so the cursor does not get extra ticks
			// after repeated resets.
			ScreenBase.timerCursor.Tick += new System.EventHandler(ScreenBase.timerCursor_Tick);

			// Hides the display indicator and clears the ready flag, so the first = press is
			// evaluated as an ordinary line by On84.
			Base.StatusDisp = false;

			Base.OnReadyDisp = false;

			// Every start, including a reset through OnOn, returns to decimal and updates the base
			// indicator through the property setter.
			Base.baseType = BaseType.Dec;

			Base.outScreenBase.Draw(BaseNumber.num0);

			Configure.InputMode = 23;

			// Paired with Configure.wakeup in destroy, which each mode-switching case of
			// SubModeOnReturn calls before handing over to another mode.
			Configure.sleep();

		}
		/// <summary>
		/// Resets every register held for this mode (A to F, X, Y, M and Ans) to zero and clears
		/// the shared StaMemory store, then redraws the output. OnCLR calls it for "[All]" and
		/// "[MCL]".
		/// </summary>
		public static void ClearMem()
		{
			StaMemoryBase.A = BaseNumber.num0;
			StaMemoryBase.B = BaseNumber.num0;
			StaMemoryBase.C = BaseNumber.num0;
			StaMemoryBase.D = BaseNumber.num0;
			StaMemoryBase.E = BaseNumber.num0;
			StaMemoryBase.F = BaseNumber.num0;
			StaMemoryBase.X = BaseNumber.num0;
			StaMemoryBase.Y = BaseNumber.num0;
			StaMemoryBase.M = BaseNumber.num0;
			Memory.StaMemory.clearMemory();
			StaMemoryBase.Ans = BaseNumber.num0;

			Base.outScreenBase.Draw();

		}

		/// <summary>
		/// Opens the DRG menu. Status.Edit is saved and the menu receives the current click
		/// handler; Form1.OnButtonClick is then moved to the menu's ButtonClick, so every key goes
		/// to the menu until it raises OnReturn. The old handler must be unsubscribed before
		/// Screen.ClickHandler is replaced, because afterwards that delegate can no longer be
		/// reached to remove it.
		/// </summary>
		public static void OnDRG()
		{
			Edit = Status.Edit;
			Menu.DRG drg = new MIVIREX.Menu.DRG(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(drg.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			drg.OnReturn += new System.EventHandler(dRG_OnReturn);
		}

		/// <summary>
		/// Runs when the DRG menu closes. Status.Edit is restored first, then drg.result is acted
		/// on: 0 clears the input through On54 and shows zero; 11, 12 and 13 append "[fDeg]",
		/// "[fRad]" or "[fGra]" to the input and refresh the output. Any other result changes
		/// nothing more.
		/// </summary>
		private static void dRG_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			Menu.DRG drg = (Menu.DRG)sender;
			switch (drg.result)
			{
				case 0:
					Base.On54();
					Base.outScreenBase.Draw(BaseNumber.num0);
					break;

				case 11:
					DymMemoryBase.addInputString("[fDeg]");
					Base.outScreenBase.refresh();
					break;

				case 12:
					DymMemoryBase.addInputString("[fRad]");
					Base.outScreenBase.refresh();
					break;

				case 13:
					DymMemoryBase.addInputString("[fGra]");
					Base.outScreenBase.refresh();
					break;

				default:
					break;
			}
		}
		/// <summary>
		/// Draws a fixed row of 11 screen glyph codes through OutScreen.DrawString. The count
		/// passed must match the array length.
		/// </summary>
		public static void ClearMode()
		{
			int[] st = { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
			OutScreen.DrawString(st, 11);

		}
		/// <summary>
		/// Carries out a clear command that On84 found through Eval.findCLR, receiving the first
		/// input token. "[All]" clears memory and the mode row, "[MCL]" only memory, "[Mode]" only
		/// the mode row, and any other token clears neither but still runs the reset below.
		/// </summary>
		public static void OnCLR(string st)
		{
			if (st == "[All]")
			{
				ClearMem();
				ClearMode();
			}
			else if (st == "[MCL]")
			{
				ClearMem();
			}
			else if (st == "[Mode]")
			{
				ClearMode();
			}

			// The workspace is reset after every branch, so the input is always empty after a
			// clear. Status.Edit then goes false, which puts the calculator in viewing state for
			// the next key.
			DymMemoryBase.newWorkSpace();

			DymMemoryBase.totalInput = 0;

			DymMemoryBase.posInput = 0;

			Status.Edit = false;
		}
		/// <summary>
		/// Opens the logic menu with the same save-and-swap steps as OnDRG; logic1_OnReturn handles
		/// the result.
		/// </summary>
		public static void OnLogic()
		{
			Edit = Status.Edit;
			Menu.Logic1 logic = new MIVIREX.Menu.Logic1(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(logic.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			logic.OnReturn += new System.EventHandler(logic1_OnReturn);
		}

		/// <summary>
		/// Maps the logic menu result onto the input after restoring Status.Edit. 0 refreshes,
		/// appends "0" and calls On53, whose plain path removes a token through removeInputString;
		/// 1 refreshes and clears through On54. 11 to 34 append an operator or base-conversion
		/// token such as "[and]" or "[hex]" and refresh. Any unlisted result only restores the edit
		/// state.
		/// </summary>
		private static void logic1_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			Menu.Logic1 logic1 = (Menu.Logic1)sender;
			int token = logic1.result;
			switch (token)
			{
				case 0:
					Base.outScreenBase.refresh();
					DymMemoryBase.addInputString("0");
					Base.On53();
					break;
				case 1:
					Base.outScreenBase.refresh();
					Base.On54();
					break;
				case 11:
					DymMemoryBase.addInputString("[and]");
					Base.outScreenBase.refresh();
					break;
				case 12:
					DymMemoryBase.addInputString("[or]");
					Base.outScreenBase.refresh();
					break;
				case 13:
					DymMemoryBase.addInputString("[xnor]");
					Base.outScreenBase.refresh();
					break;
				case 21:
					DymMemoryBase.addInputString("[xor]");
					Base.outScreenBase.refresh();
					break;
				case 22:
					DymMemoryBase.addInputString("[not]");
					Base.outScreenBase.refresh();
					break;
				case 23:
					DymMemoryBase.addInputString("[neg]");
					Base.outScreenBase.refresh();
					break;
				case 31:
					DymMemoryBase.addInputString("[dec]");
					Base.outScreenBase.refresh();
					break;
				case 32:
					DymMemoryBase.addInputString("[hex]");
					Base.outScreenBase.refresh();
					break;
				case 33:
					DymMemoryBase.addInputString("[bin]");
					Base.outScreenBase.refresh();
					break;
				case 34:
					DymMemoryBase.addInputString("[oct]");
					Base.outScreenBase.refresh();
					break;
			}

		}

		/// <summary>
		/// Appends a memory command such as "[STO_A]", "[M+]" or "[M-]" and evaluates it at once
		/// through On84, so storing needs no separate = press. An empty token returns before
		/// anything is appended or evaluated.
		/// </summary>
		public static void OnMemory(string token)
		{
			if (token == "") return;
			DymMemoryBase.addInputString(token);
			Base.On84();
		}
		/// <summary>
		/// Copies history into the input, from the selected entry through the last one. It runs
		/// only while viewing (not editing), and only when the selected entry has a following
		/// entry, so a selection with no next entry copies nothing.
		/// </summary>
		public static void OnCopy()
		{
			if (Status.Edit) return;
			if (DymMemoryBase.inputArrayBase.curPointer == null) return;
			if (DymMemoryBase.inputArrayBase.curPointer.pNext == null) return;
			// Each node contributes its first total members in order, and "(:)" goes between nodes
			// but not after the last. For example, nodes {"1","[+]","2"} and {"3"} append 1, [+],
			// 2, (:), 3.
			DNODE result = DymMemoryBase.inputArrayBase.curPointer;
			while (result != null)
			{
				string[] current = result.member;
				// The bound is read once from result.total, so only that many members of the
				// node's array are copied.
				for (int i = result.total, j = 0; j < i; j++ )
				{
					DymMemoryBase.addInputString(current[j]);
				}
				result = result.pNext;
				if (result != null) DymMemoryBase.addInputString("(:)");

			}

		}
		/// <summary>
		/// Appends a register reference such as "(A)". The edit state is read before appending: if
		/// the key was pressed while viewing, the reference is evaluated at once through On84 and
		/// arrayE[1] gets image index 110; while editing it is only inserted into the expression.
		/// </summary>
		public static void OnRCL(string st)
		{
			bool flag = false;
			if (!Status.Edit) flag = true;
			DymMemoryBase.addInputString(st);
			if (flag)
			{
				Base.On84();
				ScreenBase.arrayE[1].Image = 110;
			}
		}
		/// <summary>
		/// Handles the RCL/STO key; it is ignored while Status.On is false. A pending alpha is only
		/// cleared. A pending shift is cleared, STO toggles and RCL is forced off. Otherwise STO is
		/// forced off and RCL toggles, so this key never leaves RCL and STO set together.
		/// </summary>
		public static void On40()
		{
			if (Status.On == false) return;
			if (Status.alpha)
			{
				Status.alpha = false;
			}

			else if (Status.shift)
			{
				Status.shift = false;
				Status.STO = !Status.STO;
				Status.RCL = false;
			}
			else
			{
				Status.STO = false;
				Status.RCL = !Status.RCL;
			}
		}
		/// <summary>
		/// Does nothing while editing. Otherwise it only uses up a pending alpha, or failing that a
		/// pending shift. Unlike most key handlers here it does not check Status.On.
		/// </summary>
		public static void On41()
		{
			if (Status.Edit) return;

			if (Status.alpha)
			{
				Status.alpha = false;
			}

			else if (Status.shift)
			{
				Status.shift = false;
			}
		}
		/// <summary>
		/// Delete key. With shift pending it toggles Status.Insert and clears shift; with alpha
		/// pending it only clears alpha; with neither it removes one input token through
		/// removeInputString.
		/// </summary>
		public static void On53()
		{
			if (Status.On == false) return;
			if (Status.shift)
			{
				Status.Insert = !Status.Insert;
				Status.shift = false;
			}
			else if (Status.alpha)
			{
				Status.alpha = false;
			}
			else DymMemoryBase.removeInputString();
		}
		/// <summary>
		/// Clear key. With alpha pending only alpha is cleared; with shift pending the application
		/// exits through SystemMemory.ExitApp. Otherwise editing starts on an empty input, the
		/// input screen is renewed and the output shows zero. Many menu and error returns call this
		/// method as their clear action.
		/// </summary>
		public static void On54()
		{
			if (Status.On == false) return;
			if (Status.alpha)
			{
				Status.alpha = false;
			}
			else if (Status.shift)
			{
				SystemMemory.ExitApp();
			}
			else
			{
				if (Status.Edit == false)
					Status.Edit = true;

				DymMemoryBase.totalInput = 0;

				DymMemoryBase.posInput = 0;
				ScreenBase.inputScreenBase.reNew();
				Base.outScreenBase.Draw(BaseNumber.num0);
			}
		}

		/// <summary>
		/// Handles = while a statement sequence is active. If the user has typed something
		/// (totalInput &gt; 0), the line goes back to On84 when no sequence is displayed; during a
		/// sequence it is evaluated alone, and errors return to msg_OnReturn_84Line. With nothing
		/// typed, the next statement is popped from ring into the input and evaluated, and errors
		/// return to msg_OnReturn_84Disp.
		/// </summary>
		public static void On84Disp()
		{
			string[] token = new string[79];
			int len = 0;
			// Read before the pop below, so StatusDisp later reflects the ring as it was before
			// this statement was taken.
			bool flag = ring.isEnd;
			if (DymMemoryBase.totalInput > 0)
			{
				if (!StatusDisp)
				{
					// Clearing OnReadyDisp first means On84 does not route back here. The typed
					// line is then evaluated as an ordinary entry, and On84 and On84Disp cannot
					// call each other without end.
					OnReadyDisp = false;
					On84();
				}
				else
				{
					try
					{
						Eval.EvalEqual(DymMemoryBase.inputStringBase, DymMemoryBase.totalInput);
						Base.outScreenBase.Draw();
					}
					catch (MathError)
					{
						// Each error opens a MsgBox and makes it the click target, as in OnDRG.
						// The return skips the reset below, so the typed line stays in the input
						// for the return handler. Overflow shows MathError and any other exception
						// SyntaxError; both pass true as the third argument, unlike the first two
						// handlers.
						MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new System.EventHandler(msg_OnReturn_84Line);
						return;
					}
					catch (SyntaxError)
					{
						MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new System.EventHandler(msg_OnReturn_84Line); ;
						return;
					}
					catch (OverflowException)
					{
						MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, true);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new System.EventHandler(msg_OnReturn_84Line);
						return;
					}
					catch
					{
						MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, true);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new System.EventHandler(msg_OnReturn_84Line);
						return;
					}

					// Reached only after a successful evaluation. The counters and Status.Edit are
					// reset, but no new workspace is started here, unlike in the ring branch.
					DymMemoryBase.totalInput = 0;

					DymMemoryBase.posInput = 0;
					Status.Edit = false;
				}
			}
			else
			{
				// token has 79 slots, the same size that OnOn gives inputStringBase, and len
				// receives the number of tokens filled.
				ring.pop(ref token, ref len);

				for (int i = 0; i < len; i++)
				{
					DymMemoryBase.addInputString(token[i]);
				}

				try
				{
					Eval.EvalEqual(DymMemoryBase.inputStringBase, DymMemoryBase.totalInput);
					Base.outScreenBase.Draw();
				}
				catch (MathError)
				{
					// Same four error cases as the typed-line branch, with the same MsgBox
					// arguments, but the return handler is msg_OnReturn_84Disp so that the ring
					// contents can be rebuilt into the input.
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84Disp);
					return;
				}
				catch (SyntaxError)
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84Disp); ;
					return;
				}
				catch (OverflowException)
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, true);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84Disp);
					return;
				}
				catch
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, true);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84Disp);
					return;
				}


				// Example: if ring.isEnd was false before the pop, StatusDisp becomes true and the
				// indicator is shown; if it was true, StatusDisp becomes false and the indicator
				// is hidden.
				StatusDisp = !flag;
				// A new workspace and zeroed counters mean the next = press finds totalInput 0 and
				// pops again, rather than re-evaluating this statement.
				DymMemoryBase.newWorkSpace();
				DymMemoryBase.totalInput = 0;
				DymMemoryBase.posInput = 0;
				Status.Edit = false;
			}
		}

		/// <summary>
		/// Return from an error prompt for a line typed during the statement sequence. The sequence
		/// ends and the typed line is kept as it is.
		/// </summary>
		public static void msg_OnReturn_84Line(object sender, EventArgs e)
		{
			// Both flags are cleared before the shared handler runs, so the next = press is taken
			// by On84 as an ordinary line rather than by On84Disp.
			StatusDisp = false;
			OnReadyDisp = false;
			msg_OnReturn_84(sender, e);
		}

		/// <summary>
		/// Return from an error in a popped statement. The whole ring is copied out with toArray;
		/// the input is cleared by On54 and refilled with those tokens, and OnReadyDisp is cleared.
		/// Result 1 then clears the input again and hides the indicator. Results 2 and 3 keep the
		/// refilled tokens for editing, hide the indicator and show zero. Other results leave the
		/// refilled input with StatusDisp unchanged.
		/// </summary>
		public static void msg_OnReturn_84Disp(object sender, EventArgs e)
		{
			MsgBox msg = (MsgBox)sender;
			string[] token = new string[79];
			int len = 0;
			ring.toArray(ref token, ref len);
			// On its plain path On54 also sets Status.Edit true, so the tokens appended next land
			// in an editable line.
			Base.On54();
			for (int i = 0; i < len; i++)
				DymMemoryBase.addInputString(token[i]);
			OnReadyDisp = false;
			switch (msg.result)
			{
				case 1:
					Base.On54();
					StatusDisp = false;
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					break;
				case 2:
				case 3:
					Status.Edit = true;
					StatusDisp = false;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					Base.outScreenBase.Draw(BaseNumber.num0);
					break;
				default:
					break;
			}

		}

		/// <summary>
		/// The = key; it is ignored while Status.On is false. The order of checks matters: a
		/// pending shift is only used up, and an active sequence (StatusDisp or OnReadyDisp) goes
		/// to On84Disp. While viewing, OnLeft loads the selected history entry and sets
		/// Status.Edit, then the recursive call evaluates it. That recursion goes only one level,
		/// because OnLeft's early returns are already excluded here. With alpha pending nothing
		/// happens.
		/// </summary>
		public static void On84()
		{
			if (Status.On == false) return;

			if (Status.shift)
			{
				Status.shift = false;
			}

			else if (StatusDisp)
			{
				Base.On84Disp();
			}
			else if (OnReadyDisp)
			{
				Base.On84Disp();
			}
			else if (Status.Edit == false)
			{
				Base.OnLeft();
				Base.On84();
			}
			else if ((Status.alpha == false) && (Status.shift == false))
			{
				try
				{
					// A clear command such as "[All]" skips evaluation. OnCLR receives the first
					// token and resets the workspace itself, so the return skips the reset below.
					if (Eval.findCLR(DymMemoryBase.inputStringBase, DymMemoryBase.totalInput))
					{
						Base.OnCLR(DymMemoryBase.inputStringBase[0]);
						return;
					}

					// When AddAfter.Check accepts the input, "(Ans)" is appended before
					// evaluation, so the previous answer becomes part of the expression.
					if (AddAfter.Check(DymMemoryBase.inputStringBase, DymMemoryBase.totalInput))
					{
						DymMemoryBase.addInputString("(Ans)");
					}

					// EvalColon receives ring by ref. A true result means it loaded statements, so
					// the counters are cleared and On84Disp, finding totalInput 0, at once pops
					// and evaluates the first statement.
					if (Eval.EvalColon(DymMemoryBase.inputStringBase, DymMemoryBase.totalInput, ref ring))
					{
						OnReadyDisp = true;
						DymMemoryBase.totalInput = 0;
						DymMemoryBase.posInput = 0;
						Base.On84Disp();
						return;
					}
					else
					{
						// A false result means the line was evaluated as a single expression;
						// OnReadyDisp is cleared and the result is drawn.
						OnReadyDisp = false;
						Base.outScreenBase.Draw();
					}

				}
				catch (MathError)
				{
					// Every error opens a MsgBox as the click target with false as the third
					// argument and returns to msg_OnReturn_84. ArgError has its own message type;
					// overflow shows MathError, and any other exception SyntaxError. Returning
					// skips the reset below, so the failed line stays in the input.
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}
				catch (ArgError)
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.ArgError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}
				catch (SyntaxError)
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}
				catch (OverflowException)
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}
				catch
				{
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}

				// Only a successful single-line evaluation reaches here. It starts a new workspace
				// and switches to viewing, so the next arrow or = acts on the stored history.
				DymMemoryBase.newWorkSpace();
				DymMemoryBase.totalInput = 0;
				DymMemoryBase.posInput = 0;
				Status.Edit = false;
			}
		}

		/// <summary>
		/// Return from an error box for a single line. Result 1 clears the input through On54 and
		/// refreshes the history view. Results 2 and 3 keep the failed line, set Status.Edit so it
		/// can be corrected, refresh both screens and show zero. Other results change nothing, so
		/// the edit state and input stay as they were.
		/// </summary>
		public static void msg_OnReturn_84(object sender, EventArgs e)
		{
			MsgBox msg = (MsgBox)sender;
			switch (msg.result)
			{
				case 1:
					Base.On54();
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					break;
				case 2:
				case 3:
					Status.Edit = true;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					Base.outScreenBase.Draw(BaseNumber.num0);
					break;
				default:
					break;
			}

		}
		/// <summary>
		/// Handles every button id that ButtonClick does not send to a handler of its own.
		/// changeButtonToString may change flags or open menus and returns tokens; each non-empty
		/// one is appended, in order. A MathError raised during the mapping opens the MathError box
		/// with msg_OnReturn_84 and appends nothing. No other exception type is caught here.
		/// </summary>
		public static void OnXX(int btnID)
		{
			string st = "", st2 = "";
			try
			{
				changeButtonToString(btnID, ref st, ref st2);

			}

			catch (MathError)
			{
				MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
				return;

			}

			// An empty result means the key only changed state or has already acted, as the RCL,
			// STO and menu arms do.
			if (st != "")
			{
				DymMemoryBase.addInputString(st);
			}


			if (st2 != "")
			{
				DymMemoryBase.addInputString(st2);
			}



		}
		/// <summary>
		/// Toggles shift and drops alpha; OnAlpha does the reverse. So pressing shift twice cancels
		/// it, and these two handlers never leave shift and alpha set together.
		/// </summary>
		public static void OnShift()
		{
			if (Status.On == false) return;
			Status.shift = !Status.shift;
			if (Status.alpha) Status.alpha = false;
		}
		public static void OnAlpha()
		{
			if (Status.On == false) return;
			Status.alpha = !Status.alpha;
			Status.shift = false;
		}
		/// <summary>
		/// Moves the history selection back one entry and shows it. It is refused during a sequence
		/// and while a non-empty line is being edited; editing an empty line switches to viewing.
		/// With shift pending it clears shift and runs OnCopy instead. OnCopy returns while
		/// Status.Edit is true, so shift+up copies only when viewing.
		/// </summary>
		public static void OnUp()
		{
			if (StatusDisp) return;
			if (Status.Edit && DymMemoryBase.totalInput != 0) return;
			if (Status.shift)
			{
				Status.shift = false;
				OnCopy();
			}
			else
			{
				if (Status.Edit) Status.Edit = false;
				// With empty history, or when the first entry is already selected, nothing is
				// shown, although Status.Edit has already been cleared.
				if (DymMemoryBase.inputArrayBase.curPointer == null) return;

				if (DymMemoryBase.inputArrayBase.curPointer.pPrev == null) return;

				DymMemoryBase.inputArrayBase.moveUp();

				string[] expr = new string[79];
				int len = 0;
				BaseNumber result = BaseNumber.num0;

				// pop fills, by ref, the entry's tokens, its stored result, the token count and
				// StaMemory.DisplayPS.
				DymMemoryBase.inputArrayBase.pop(ref expr, ref result, ref len, ref StaMemory.DisplayPS);

				ScreenBase.inputScreenBase.reNew();
				int[] resScreen = new int[10];
				int posScreen = 0;
				// Each token is converted on its own into screen codes in resScreen, which has
				// room for 10 codes, and then added to the input screen without changing the
				// history.
				for (int i = 0; i < len; i++)
				{
					ConvertToScreen.convertToScreen(expr[i], ref resScreen, ref posScreen);
					ScreenBase.inputScreenBase.add(resScreen, posScreen, false);
				}
				// Resets the visible window and the cursor to the start, so the entry is shown
				// from its first token. OnDown does not reset these.
				ScreenBase.inputScreenBase.padLeft = 0;
				ScreenBase.inputScreenBase.padRight = 11;
				ScreenBase.inputScreenBase.posCursor = 0;
				Base.outScreenBase.Draw(result);


			}
		}
		/// <summary>
		/// Moves the history selection forward one entry, with the same guards and redraw as OnUp
		/// but with no shift path. It needs a following entry and leaves the window and cursor
		/// positions as they are.
		/// </summary>
		public static void OnDown()
		{
			if (StatusDisp) return;
			if (Status.Edit && DymMemoryBase.totalInput != 0) return;
			if (Status.Edit) Status.Edit = false;
			if (DymMemoryBase.inputArrayBase.curPointer == null) return;
			if (DymMemoryBase.inputArrayBase.curPointer.pNext == null) return;
			DymMemoryBase.inputArrayBase.moveDown();

			string[] expr = new string[79];
			int len = 0;
			BaseNumber result = BaseNumber.num0;

			DymMemoryBase.inputArrayBase.pop(ref expr, ref result, ref len, ref StaMemory.DisplayPS);

			ScreenBase.inputScreenBase.reNew();
			int[] resScreen = new int[10];
			int posScreen = 0;
			for (int i = 0; i < len; i++)
			{
				ConvertToScreen.convertToScreen(expr[i], ref resScreen, ref posScreen);
				ScreenBase.inputScreenBase.add(resScreen, posScreen, false);
			}
			Base.outScreenBase.Draw(result);
		}
		/// <summary>
		/// Ignored during a sequence or while the calculator is off. While viewing, it pops the
		/// selected history entry into inputStringBase and totalInput (and
		/// StaMemoryBase.DisplayDo), puts the cursor at the end and starts editing. While editing,
		/// it moves the cursor one token left, stopping at 0.
		/// </summary>
		public static void OnLeft()
		{
			if (StatusDisp) return;
			if (Status.On == false) return;
			if (Status.Edit == false)
			{
				BaseNumber result = BaseNumber.num0;
				DymMemoryBase.inputArrayBase.pop(ref DymMemoryBase.inputStringBase, ref result, ref DymMemoryBase.totalInput, ref StaMemoryBase.DisplayDo);
				DymMemoryBase.posInput = DymMemoryBase.totalInput;
				ScreenBase.inputScreenBase.posCursor = ScreenBase.inputScreenBase.n;
				ScreenBase.inputScreenBase.refreshAdd();
				Status.Edit = true;

				if (Configure.Eng)
				{
					// Status.Edit is now true, so these calls only move the cursor. For example,
					// with 5 tokens posInput goes 5 to 4 to 5, a net change of none; with 0 tokens
					// neither call moves it.
					OnLeft();
					OnRight();
				}

			}
			else
			{
				if (DymMemoryBase.posInput > 0)
				{
					DymMemoryBase.posInput--;
					ScreenBase.inputScreenBase.moveLeft();
				}

			}

		}
		/// <summary>
		/// Same guards and loading as OnLeft, but the cursor starts at the first token. While
		/// editing, it moves one token right, stopping at totalInput.
		/// </summary>
		public static void OnRight()
		{
			if (StatusDisp) return;
			if (Status.On == false) return;
			if (Status.Edit == false)
			{
				BaseNumber result = BaseNumber.num0;
				DymMemoryBase.inputArrayBase.pop(ref DymMemoryBase.inputStringBase, ref result, ref DymMemoryBase.totalInput, ref StaMemoryBase.DisplayDo);


				DymMemoryBase.posInput = 0;
				ScreenBase.inputScreenBase.posCursor = 0;
				ScreenBase.inputScreenBase.refreshAdd();
				Status.Edit = true;

				// The same left-then-right pair as in OnLeft runs on the loaded entry when
				// Configure.Eng is set.
				if (Configure.Eng)
				{
					OnLeft();
					OnRight();
				}

			}
			else
			{
				// posInput never passes totalInput, so the cursor stays within the tokens.
				if (DymMemoryBase.posInput < DymMemoryBase.totalInput)
				{
					DymMemoryBase.posInput++;
					ScreenBase.inputScreenBase.moveRight();
				}

			}
		}
		/// <summary>
		/// Power-on reset for this mode. It clears every modifier, discards history and input by
		/// creating a new InputArrayBase (hooked to ScreenBase.inputArrayBase_OnChange) and a
		/// 79-slot input array, zeroes the counters, starts editing, rebuilds the screen and runs
		/// Init. Registers are left as they are here; ClearMem resets them.
		/// </summary>
		public static void OnOn()
		{
			if (Status.shift) Status.shift = false;
			if (Status.alpha) Status.alpha = false;
			if (Status.Hyp) Status.Hyp = false;
			if (Status.RCL) Status.RCL = false;
			if (Status.STO) Status.STO = false;

			DymMemoryBase.inputArrayBase = new InputArrayBase();
			DymMemoryBase.inputArrayBase.OnChange += new System.EventHandler(ScreenBase.inputArrayBase_OnChange);
			DymMemoryBase.inputStringBase = new string[79];

			DymMemoryBase.totalInput = 0;
			DymMemoryBase.posInput = 0;

			Status.Edit = true;

			ScreenBase.InitScreen();
			ScreenBase.inputScreenBase.reNew();
			// Removed before Init adds it back, so repeated On presses keep exactly one
			// subscription. Removing a delegate that is not subscribed is a no-op for C# events.
			ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

			Init();
		}
		/// <summary>
		/// Mode key. Alpha, Hyp, RCL and STO are always cleared. With shift pending, the clear menu
		/// (BaseChooseCLR) opens; otherwise the mode menu (Mode1) opens. Both take over the click
		/// handler as OnDRG does.
		/// </summary>
		public static void OnMode()
		{
			Status.alpha = false;
			Status.Hyp = false;
			Status.RCL = false;
			Status.STO = false;

			if (Status.shift)
			{
				Status.shift = false;
				Edit = Status.Edit;
				BaseChooseCLR compM = new BaseChooseCLR(MIVIREX.DisplayScreen.Screen.ClickHandler);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(compM.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				compM.OnReturn += new System.EventHandler(compChooseCLR_OnReturn);
			}
			else
			{
				// The edit state is saved for either menu, and the menu's return restores it.
				Edit = Status.Edit;
				Menu.Mode1 mode1 = new MIVIREX.Menu.Mode1(MIVIREX.DisplayScreen.Screen.ClickHandler);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(mode1.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				mode1.OnReturn += new System.EventHandler(Mode1_OnReturn);
			}
		}

		/// <summary>
		/// Return from the clear menu, after restoring Status.Edit. 0 clears the input and shows
		/// zero. 11, 12 and 13 append "[MCL]", "[Mode]" or "[All]" as tokens instead of clearing at
		/// once, so the clear takes effect on =, when On84 passes the first token to OnCLR, whose
		/// comparisons match these spellings.
		/// </summary>
		private static void compChooseCLR_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			BaseChooseCLR compM = (BaseChooseCLR)sender;
			switch (compM.result)
			{
				case 0:
					Base.On54();
					Base.outScreenBase.Draw(BaseNumber.num0);
					break;

				case 11:
					DymMemoryBase.addInputString("[MCL]");
					Base.outScreenBase.refresh();
					break;

				case 12:
					DymMemoryBase.addInputString("[Mode]");
					Base.outScreenBase.refresh();
					break;

				case 13:
					DymMemoryBase.addInputString("[All]");
					Base.outScreenBase.refresh();
					break;
			}
		}

		/// <summary>
		/// Reverses the Configure.sleep from Init. Every mode-switching case of SubModeOnReturn
		/// calls it first.
		/// </summary>
		public static void destroy()
		{
			Configure.wakeup();
		}
		/// <summary>
		/// This handler does not restore Status.Edit; the SubModeOnReturn cases that stay in this
		/// mode do that themselves.
		/// </summary>
		public static void Mode1_OnReturn(object sender, EventArgs e)
		{
			Menu.Mode1 mode1 = (Menu.Mode1)sender;
			SubModeOnReturn(mode1.result);
		}
		/// <summary>
		/// Acts on a mode menu result. 0, the settings results 41 to 43, 51 to 53 and 610 to 641
		/// restore the saved edit state and redraw both screens; 41 to 43 also set Configure.Mode.
		/// 1 and 23 clear the input through On54. The remaining listed results switch to another
		/// mode. Unlisted results do nothing, not even restore Status.Edit.
		/// </summary>
		public static void SubModeOnReturn(int result)
		{
			switch (result)
			{
				case 0:
					Status.Edit = Edit;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					outScreenBase.refresh();
					break;

				case 1:
					Base.On54();
					// Result 1 draws a double zero through OutScreen, while result 23 draws
					// BaseNumber zero through outScreenBase.
					DisplayScreen.OutScreen.Draw(0d);
					break;
				case 11:
					// Each mode switch keeps the same order: wake Configure through destroy,
					// detach this mode's cursor handler, move clicks to the target's ButtonClick,
					// then build the target's screen, static memory, fresh history with its
					// OnChange hook, 79-slot input and zeroed counters, set editing on, renew its
					// input screen and remove ScreenBase.timerCursor_Tick from its timer. The
					// target's Init runs last, after its storage exists.
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreComp.Comp.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					CoreComp.ScreenComp.InitScreen();
					CoreComp.InternalProcess.StaMemoryComp.Init();
					CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
					CoreComp.DymMemoryComp.inputArrayComp.OnChange += new System.EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);
					CoreComp.DymMemoryComp.inputStringComp = new string[79];

					CoreComp.DymMemoryComp.totalInput = 0;
					CoreComp.DymMemoryComp.posInput = 0;

					Status.Edit = true;

					CoreComp.ScreenComp.inputScreenComp.reNew();
					// As in OnOn, the handler is removed just before the target's Init runs.
					CoreComp.ScreenComp.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreComp.Comp.Init();
					break;

				case 12:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreCMPLX.Cmplx.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreCMPLX.ScreenCmplx.InitScreen();
					CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
					CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new CoreCMPLX.InputArrayCmplx();
					CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange += new System.EventHandler(CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange); 
					CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];

					CoreCMPLX.DymMemoryCmplx.totalInput = 0;
					CoreCMPLX.DymMemoryCmplx.posInput = 0;

					Status.Edit = true;

					CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
					CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreCMPLX.Cmplx.Init();
					break;

				case 21:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreSD.Sd.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreSD.ScreenSd.InitScreen();
					CoreSD.InternalProcess.StaMemorySd.Init();
					CoreSD.DymMemorySd.inputArraySd = new CoreSD.InputArraySd();
					CoreSD.DymMemorySd.inputArraySd.OnChange += new System.EventHandler(CoreSD.ScreenSd.inputArraySd_OnChange); 
					CoreSD.DymMemorySd.inputStringSd = new string[79];

					CoreSD.DymMemorySd.totalInput = 0;
					CoreSD.DymMemorySd.posInput = 0;

					Status.Edit = true;

					CoreSD.ScreenSd.inputScreenSd.reNew();
					CoreSD.ScreenSd.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreSD.Sd.Init();
					break;

				// Results 220 to 224 open the same mode and differ only in the argument result -
				// 220; for example, 222 calls Reg.Init(2) and 224 calls Reg.Init(4).
				case 220:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreREG.Reg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreREG.ScreenReg.InitScreen();
					CoreREG.InternalProcess.StaMemoryReg.Init();
					CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
					CoreREG.DymMemoryReg.inputArrayReg.OnChange += new System.EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange); 
					CoreREG.DymMemoryReg.inputStringReg = new string[79];

					CoreREG.DymMemoryReg.totalInput = 0;
					CoreREG.DymMemoryReg.posInput = 0;

					Status.Edit = true;

					CoreREG.ScreenReg.inputScreenReg.reNew();
					CoreREG.ScreenReg.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreREG.Reg.Init(result - 220);
					break;

				case 221:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreREG.Reg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreREG.ScreenReg.InitScreen();
					CoreREG.InternalProcess.StaMemoryReg.Init();
					CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
					CoreREG.DymMemoryReg.inputArrayReg.OnChange += new System.EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange); 
					CoreREG.DymMemoryReg.inputStringReg = new string[79];

					CoreREG.DymMemoryReg.totalInput = 0;
					CoreREG.DymMemoryReg.posInput = 0;

					Status.Edit = true;

					CoreREG.ScreenReg.inputScreenReg.reNew();
					CoreREG.ScreenReg.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreREG.Reg.Init(result - 220);
					break;

				case 222:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreREG.Reg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					CoreREG.ScreenReg.InitScreen();
					CoreREG.InternalProcess.StaMemoryReg.Init();
					CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
					CoreREG.DymMemoryReg.inputArrayReg.OnChange += new System.EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange);
					CoreREG.DymMemoryReg.inputStringReg = new string[79];

					CoreREG.DymMemoryReg.totalInput = 0;
					CoreREG.DymMemoryReg.posInput = 0;

					Status.Edit = true;


					CoreREG.ScreenReg.inputScreenReg.reNew();
					CoreREG.ScreenReg.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreREG.Reg.Init(result - 220);
					break;

				case 223:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreREG.Reg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreREG.ScreenReg.InitScreen();
					CoreREG.InternalProcess.StaMemoryReg.Init(); 
					CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
					CoreREG.DymMemoryReg.inputArrayReg.OnChange += new System.EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange); 
					CoreREG.DymMemoryReg.inputStringReg = new string[79];

					CoreREG.DymMemoryReg.totalInput = 0;
					CoreREG.DymMemoryReg.posInput = 0;

					Status.Edit = true;

					CoreREG.ScreenReg.inputScreenReg.reNew();
					CoreREG.ScreenReg.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreREG.Reg.Init(result - 220);
					break;

				case 224:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreREG.Reg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreREG.ScreenReg.InitScreen();
					CoreREG.InternalProcess.StaMemoryReg.Init(); 
					CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
					CoreREG.DymMemoryReg.inputArrayReg.OnChange += new System.EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange); 
					CoreREG.DymMemoryReg.inputStringReg = new string[79];

					CoreREG.DymMemoryReg.totalInput = 0;
					CoreREG.DymMemoryReg.posInput = 0;

					Status.Edit = true;

					CoreREG.ScreenReg.inputScreenReg.reNew();
					CoreREG.ScreenReg.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreREG.Reg.Init(result - 220);
					break;

				// 225 switches to RegQ, whose Init takes no argument, instead of to Reg.
				case 225:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreREGQ.RegQ.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreREGQ.ScreenRegQ.InitScreen();
					CoreREGQ.InternalProcess.StaMemoryRegQ.Init(); 
					CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new CoreREGQ.InputArrayRegQ();
					CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += new System.EventHandler(CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange); 
					CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];

					CoreREGQ.DymMemoryRegQ.totalInput = 0;
					CoreREGQ.DymMemoryRegQ.posInput = 0;

					Status.Edit = true;

					CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
					CoreREGQ.ScreenRegQ.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreREGQ.RegQ.Init();
					break;

				// 23 stays in this mode and only clears the input, as result 0 of the clear menu
				// does.
				case 23:
					Base.On54();
					Base.outScreenBase.Draw(BaseNumber.num0);
					break;
				case 312:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreUnknown2.Unknown2.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreUnknown2.ScreenUnknown2.InitScreen();
					CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init(); 
					CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new CoreUnknown2.InputArrayUnknown2();
					CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new System.EventHandler(CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange); 
					CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];

					CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
					CoreUnknown2.DymMemoryUnknown2.posInput = 0;

					Status.Edit = true;

					CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
					CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreUnknown2.Unknown2.Init();
					break;

				case 313:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreUnknown3.Unknown3.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreUnknown3.ScreenUnknown3.InitScreen();
					CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init(); 
					CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new CoreUnknown3.InputArrayUnknown3();
					CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += new System.EventHandler(CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange); 
					CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];

					CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
					CoreUnknown3.DymMemoryUnknown3.posInput = 0;

					Status.Edit = true;

					CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
					CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreUnknown3.Unknown3.Init();
					break;

				case 322:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreDegree2.Degree2.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreDegree2.ScreenDegree2.InitScreen();
					CoreDegree2.InternalProcess.StaMemoryDegree2.Init(); 
					CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new CoreDegree2.InputArrayDegree2();
					CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += new System.EventHandler(CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange); 
					CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];

					CoreDegree2.DymMemoryDegree2.totalInput = 0;
					CoreDegree2.DymMemoryDegree2.posInput = 0;

					Status.Edit = true;

					CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
					CoreDegree2.ScreenDegree2.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreDegree2.Degree2.Init();
					break;

				case 323:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreDegree3.Degree3.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreDegree3.ScreenDegree3.InitScreen();
					CoreDegree3.InternalProcess.StaMemoryDegree3.Init(); 
					CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new CoreDegree3.InputArrayDegree3();
					CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += new System.EventHandler(CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange); 
					CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];

					CoreDegree3.DymMemoryDegree3.totalInput = 0;
					CoreDegree3.DymMemoryDegree3.posInput = 0;

					Status.Edit = true;

					CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
					CoreDegree3.ScreenDegree3.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreDegree3.Degree3.Init();
					break;

				case 33:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreMAT.Mat.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreMAT.ScreenMat.InitScreen();
					CoreMAT.InternalProcess.StaMemoryMat.Init(); 
					CoreMAT.DymMemoryMat.inputArrayMat = new CoreMAT.InputArrayMat();
					CoreMAT.DymMemoryMat.inputArrayMat.OnChange += new System.EventHandler(CoreMAT.ScreenMat.inputArrayMat_OnChange); 
					CoreMAT.DymMemoryMat.inputStringMat = new string[79];

					CoreMAT.DymMemoryMat.totalInput = 0;
					CoreMAT.DymMemoryMat.posInput = 0;

					Status.Edit = true;

					CoreMAT.ScreenMat.inputScreenMat.reNew();
					CoreMAT.ScreenMat.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreMAT.Mat.Init();
					break;

				case 34:
					destroy();
					ScreenBase.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler; 
					MIVIREX.DisplayScreen.Screen.ClickHandler = new System.EventHandler(CoreVCT.Vct.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler; 
					CoreVCT.ScreenVct.InitScreen();
					CoreVCT.InternalProcess.StaMemoryVct.Init(); 
					CoreVCT.DymMemoryVct.inputArrayVct = new CoreVCT.InputArrayVct();
					CoreVCT.DymMemoryVct.inputArrayVct.OnChange += new System.EventHandler(CoreVCT.ScreenVct.inputArrayVct_OnChange); 
					CoreVCT.DymMemoryVct.inputStringVct = new string[79];

					CoreVCT.DymMemoryVct.totalInput = 0;
					CoreVCT.DymMemoryVct.posInput = 0;

					Status.Edit = true;

					CoreVCT.ScreenVct.inputScreenVct.reNew();
					CoreVCT.ScreenVct.timerCursor.Tick -= new System.EventHandler(ScreenBase.timerCursor_Tick);

					CoreVCT.Vct.Init();
					break;

				case 41:
					// For 41 to 43 the stored mode equals result - 40; for example, 42 sets
					// Configure.Mode to 2 before the screens are redrawn.
					Configure.Mode = 1;
					Status.Edit = Edit;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					outScreenBase.refresh();
					break;

				case 42:
					Configure.Mode = 2;
					Status.Edit = Edit;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					outScreenBase.refresh();
					break;

				case 43:
					Configure.Mode = 3;
					Status.Edit = Edit;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					outScreenBase.refresh();
					break;

				case 51:
				case 52:
				case 53:
					Status.Edit = Edit;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					outScreenBase.refresh();
					break;

				// These results need no action here beyond restoring the saved edit state and
				// redrawing.
				case 610:
				case 611:
				case 620:
				case 621:
				case 630:
				case 631:
				case 640:
				case 641:
					Status.Edit = Edit;
					ScreenBase.inputScreenBase_OnChange(new Object(), new EventArgs());
					ScreenBase.inputArrayBase_OnChange(new Object(), new EventArgs());
					outScreenBase.refresh();
					break;
				default:
					break;
			}

		}
		/// <summary>
		/// Maps a key id and the modifier state to a token in result. Both outputs are cleared on
		/// entry. Each case tests shift, alpha, RCL and STO in that order and clears only the first
		/// one set, so a press uses up one modifier. Some arms act instead of returning a token:
		/// they open OnLogic or OnDRG, change baseType, or call OnRCL or OnMemory. Unlisted ids,
		/// and cases with no body, return an empty token.
		/// </summary>
		public static void changeButtonToString(int btnID, ref string result, ref string st)
		{
			result = "";
			st = "";
			switch (btnID)
			{
				// Every branch only uses up a modifier; this key never yields a token.
				case 10:
					if (Status.shift)
					{
						Status.shift = false;
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

					}
					else if (Status.STO)
					{
						Status.STO = false;

					}
					else result = "";
					break;
				// Only alpha yields a token: "(:)", the same separator that OnCopy puts between
				// history entries.
				case 11:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(:)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

					}
					else if (Status.STO)
					{
						Status.STO = false;

					}
					else result = "";
					break;
				// Both the plain and the shifted press open the logic menu; the other modifiers
				// are only cleared.
				case 12:
					if (Status.shift)
					{
						Status.shift = false;
						OnLogic();
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
					}
					else if (Status.STO)
					{
						Status.STO = false;
					}
					else OnLogic();
					break;
				// Every branch leaves result empty, including the editing branch; a press only
				// uses up a modifier.
				case 20:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
					}
					else if (Status.STO)
					{
						Status.STO = false;
					}
					else if (Status.Edit)
					{
						result = "";
					}
					else
					{ }
					break;
				case 21:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

					}
					else if (Status.STO)
					{
						Status.STO = false;

					}
					else result = "";
					break;
				// Keys 22 to 25 choose the base (Dec, Hex, Bin, Oct) on a plain or shifted press
				// and refresh the output. With alpha, RCL or STO pending, the flag is cleared and
				// the base stays as it was.
				case 22:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
						Base.baseType = BaseType.Dec;
						Base.outScreenBase.refresh();
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "";
						Base.baseType = BaseType.Dec;
						Base.outScreenBase.refresh();
					}
					break;
				case 23:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
						Base.baseType = BaseType.Hex;
						Base.outScreenBase.refresh();
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						Base.baseType = BaseType.Hex;
						Base.outScreenBase.refresh();
						result = "";
					}
					break;
				case 24:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
						Base.baseType = BaseType.Bin;
						Base.outScreenBase.refresh();
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "";
						Base.baseType = BaseType.Bin;
						Base.outScreenBase.refresh();
					}
					break;
				case 25:
					if (Status.shift)
					{
						Status.shift = false;
						Base.baseType = BaseType.Oct;
						Base.outScreenBase.refresh();
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						Base.baseType = BaseType.Oct;
						Base.outScreenBase.refresh();
						result = "";
					}
					break;
				// Keys 30 to 35 share one pattern, shown for key 30: plain or shift returns "A";
				// alpha returns the register reference "(A)"; RCL calls OnRCL("(A)"); STO calls
				// OnMemory("[STO_A]"), which evaluates at once. Keys 31 to 35 do the same with B
				// to F.
				case 30:
					if (Status.shift)
					{
						Status.shift = false;
						result = "A";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(A)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(A)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_A]");
					}
					else result = "A";
					break;
				case 31:
					if (Status.shift)
					{
						Status.shift = false;
						result = "B";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(B)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(B)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_B]");
						result = "";
					}
					else result = "B";
					break;
				case 32:
					if (Status.shift)
					{
						Status.shift = false;
						result = "C";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(C)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(C)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_C]");
					}
					else result = "C";
					break;
				case 33:
					if (Status.shift)
					{
						Status.shift = false;
						result = "D";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(D)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(D)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_D]");
					}
					else result = "D";
					break;
				case 34:
					if (Status.shift)
					{
						Status.shift = false;
						result = "E";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(E)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(E)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_E]");
					}
					else result = "E";
					break;
				case 35:
					if (Status.shift)
					{
						Status.shift = false;
						result = "F";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(F)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(F)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_F]");
					}
					else result = "F";
					break;
				// Only a plain press yields "("; any pending modifier is cleared and nothing is
				// appended.
				case 42:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "(";
					break;
				// A plain press yields ")", while alpha, RCL and STO act on register X through
				// "(X)" and "[STO_X]".
				case 43:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(X)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(X)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						Base.OnMemory("[STO_X]");
					}
					else result = ")";
					break;
				// This key works only with a modifier, on register Y; a plain press returns no
				// token.
				case 44:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(Y)"; // ở chế độ alpha, in ký hiệu của thanh ghi ra
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(Y)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						Base.OnMemory("[STO_Y]");
						result = "";
					}
					else result = "";
					break;
				// Alpha, RCL and STO act on register M through "(M)" and "[STO_M]".
				case 45:
					if (Status.shift)
					{
						Status.shift = false;
						// Shift appends "[M-]" and a plain press "[M+]"; either is evaluated at once.
						Base.OnMemory("[M-]");
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(M)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						Base.OnRCL("(M)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						Base.OnMemory("[STO_M]");
						result = "";
					}
					else
					{
						Base.OnMemory("[M+]");
						result = "";
					}
					break;
				// Digit keys (50 to 52, 60 to 62, 70 to 72 and 80) yield their digit only on a
				// plain press, for example 50 gives "7" and 80 gives "0". A pending modifier is
				// cleared and no digit is appended.
				case 50:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "7";
					break;
				case 51:
					if (Status.shift)
					{
						Status.shift = false;


					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "8";
					break;
				case 52:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "9";
					break;
				case 60:
					if (Status.shift)
					{
						Status.shift = false;
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "4";
					break;
				case 61:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "5";
					break;
				case 62:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "6";
					break;
				// The operator keys 63, 64, 73 and 74 yield "[x]", "[:]", "[+]" and "[-]" only on
				// a plain press.
				case 63:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "[x]";
					break;
				case 64:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "[:]";
					break;
				case 70:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "1";
					break;
				case 71:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "2";
					break;
				case 72:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "3";
					break;
				case 73:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "[+]";
					break;
				case 74:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "[-]";
					break;
				case 80:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "0";
					break;
				// Keys 81, 82 and 84 return no token in any branch; a press only uses up a
				// modifier.
				case 81:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "";
					break;
				case 82:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "";
					break;
				// A plain press yields "(Ans)". Shift opens the DRG menu instead.
				case 83:
					if (Status.shift)
					{
						Status.shift = false;
						OnDRG();
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "(Ans)";
					break;
				// ButtonClick sends 84 to On84, not to OnXX.
				case 84:
					if (Status.shift)
					{
						Status.shift = false;

					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "";
					break;
				//Hàm
				case 13:
					// These ids return no token and clear no flag, so a pending modifier is still
					// set for the next press.
					break;
				case 14:
					break;
				case 15:
					break;
				case 16:
					break;
				case 17:
					break;
				case 18:
					break;
				case 19:
					break;

				case 26:
					break;
				case 27:
					break;
				case 28:
					break;
				case 29:
					break;

				case 36:
					break;
				case 37:
					break;
				case 38:
					break;
				case 39:
					break;

				case 40:
					break;
				case 41:
					break;

				case 46:
					break;
				case 47:
					break;
				case 48:
					break;
				case 49:
					break;

				case 65:
					break;
				case 66:
					break;
				case 67:
					break;
				case 68:
					break;
				case 69:
					break;

				case 75:
					break;
				case 76:
					break;
				case 77:
					break;
				case 78:
					break;
				case 79:
					break;
				default:
					break;
			}

		}
		/// <summary>
		/// Entry point for every key in this mode. The sender is the button name as a string: its
		/// first character is dropped and the rest is parsed, so "B84" becomes 84 and runs On84.
		/// Ids 0 to 7, 40, 41, 53, 54 and 84 have handlers of their own, 13 is ignored, and all
		/// others go to OnXX. A remainder that is not a number makes Convert.ToInt32 throw
		/// FormatException.
		/// </summary>
		public static void ButtonClick(object sender, EventArgs e)
		{
			string token = (string)sender; // lấy tên của button ấy
			string var = token.Substring(1); // cắt chữ B đầu tiên di, chỉ lấy số thôi wá
			int btnID = System.Convert.ToInt32(var); // chuyển nó thành kiểu int

			switch (btnID)
			{
				case 0:
					Base.OnShift();
					break;
				case 1:
					Base.OnAlpha();
					break;
				case 2:
					Base.OnUp();
					break;
				case 3:
					Base.OnDown();
					break;
				case 4:
					Base.OnLeft();
					break;
				case 5:
					Base.OnRight();
					break;
				case 6:
					Base.OnMode();
					break;
				case 7:
					Base.OnOn();
					break;
				case 13:
					break;
				case 40: // on40
					Base.On40();
					break;
				case 41: // on41
					Base.On41();
					break;
				case 53:
					Base.On53();
					break;
				case 54: // xóa
					Base.On54();
					break;
				case 84://=
					Base.On84();
					break;
				default:
					Base.OnXX(btnID);
					break;
			}

			// After any key except 0 and 32, Hyp is cleared. For example, key 5 clears it, while
			// key 0 (shift) keeps it set for the next press.
			if (Status.Hyp && btnID != 0 && btnID != 32)
			{
				Status.Hyp = false;
			}
		}
	}
}
