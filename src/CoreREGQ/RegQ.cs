/*
 * Runs the calculator's regression statistics mode, in which (x, y, frequency) points are
 * collected into a Stat object and statistical tokens can be typed into expressions. ButtonClick
 * parses each key press and either calls a dedicated handler or lets OnXX turn the key into tokens
 * through changeButtonToString and append them to the input buffer in DymMemoryRegQ. All state is
 * static and shared: the Status flags, the input buffer and cursor, the saved Edit flag, the
 * step-display flags and the ring of colon-separated statements. Menus and message boxes take over
 * input by swapping the single Form1.OnButtonClick subscriber, then report back through OnReturn
 * handlers here that restore Edit and insert a token, clear the input or pass a code to
 * SubModeOnReturn. The = key (On84) evaluates the input, hands multi-statement lines to On84Disp
 * for stepwise display and leaves the answer where the save-point key finds it. Init has to run
 * first, because it creates outScreenRegQ and stat.
 */
namespace MIVIREX.CoreREGQ
{
	using System;
	using MIVIREX;
	using MIVIREX.Exceptions;
	using MIVIREX.BaseCode;
	using MIVIREX.CoreBase;
	using MIVIREX.CoreBase.InternalProcess;
	using MIVIREX.CoreComp;
	using MIVIREX.CoreComp.InternalProcess;
	using MIVIREX.CoreCMPLX;
	using MIVIREX.CoreVCT;
	using MIVIREX.CoreVCT.InternalProcess;
	using MIVIREX.CoreMAT;
	using MIVIREX.CoreMAT.InternalProcess;
	using MIVIREX.CoreDegree2;
	using MIVIREX.CoreDegree2.InternalProcess;
	using MIVIREX.DisplayScreen;
	using MIVIREX.ResMan;
	using MIVIREX.Memory;
	using MIVIREX.Menu;
	using MIVIREX.Config;
	using MIVIREX.IO;


	/// <summary>
	/// Every member is static, so there is a single copy of this mode's state. Case 225 of
	/// SubModeOnReturn resets it by calling DymMemoryRegQ.Init and then Init.
	/// </summary>
	public class RegQ
	{
		// flags
		public static bool canView;

		// values
		public static Fraction lastValueX;
		/// <summary>
		/// Together with lastValueX and lastFreq, this is the point OnSaveStat stores. A plain =
		/// press in On84 sets the three to (Ans, 0, 1). EvalStat overwrites all three only when the
		/// input is being edited at save time.
		/// </summary>
		public static Fraction lastValueY;
		public static Fraction lastFreq;
		
		// object
		public static Stat stat;

		// flags
		private static bool Edit;
		/// <summary>
		/// Backing field of StatusDisp. It is true while a colon-separated line is being shown one
		/// statement at a time, and during that time On84 sends every = press to On84Disp.
		/// </summary>
		private static bool mStatusDisp;
		/// <summary>
		/// Set by On84 just before the first statement of a colon line is shown. On84 checks it,
		/// and the error handlers and the typed-line branch of On84Disp clear it.
		/// </summary>
		public static bool OnReadyDisp;
		
		/// <summary>
		/// The setter also shows or hides OutScreen.dispP. Always assign through this property
		/// rather than through mStatusDisp, or the indicator will no longer match the flag.
		/// </summary>
		public static bool StatusDisp
		{
			get {
				return mStatusDisp;
			}
			set {
				mStatusDisp = value;
				MIVIREX.DisplayScreen.OutScreen.dispP.Visible = value;
			}
		}

		// object
		public static Ring ring;
		/// <summary>
		/// Stays null until Init creates it. Every redraw in this class goes through it.
		/// </summary>
		public static OutScreenRegQ outScreenRegQ;

		/// <summary>
		/// Sets the mode status to Reg, creates the output screen, hooks the cursor timer, clears
		/// both step-display flags, draws 0, shows regP, starts with an empty Stat and re-enables
		/// the data viewer.
		/// </summary>
		public static void Init()
		{
			SystemMemory.modeStatus = ModeStatus.Reg;
			
			// khoi tao 
			outScreenRegQ = new OutScreenRegQ();
			// The handler is added on every call. Case 225 of SubModeOnReturn removes it before
			// calling Init again, which keeps it from being subscribed twice.
			ScreenRegQ.timerCursor.Tick += new EventHandler(ScreenRegQ.timerCursor_Tick);
			
			// flags
			StatusDisp = false;
			OnReadyDisp = false;
			
			// paint
			outScreenRegQ.Draw(Fraction.num0);
			ScreenRegQ.regP.Visible = true;
			
			// objects
			stat = new Stat();
			canView = true;
			
			// 225 is the same code SubModeOnReturn uses to re-enter this mode.
			Configure.InputMode = 225;
		}

		/// <summary>
		/// Handles STO tokens such as "[STO_A]". An empty token is ignored. Otherwise the token is
		/// appended and On84 runs at once, so the store takes effect as soon as the letter key is
		/// pressed after STO.
		/// </summary>
		public static void OnMemory(string token)
		{
			if (token == "")
				return;
			DymMemoryRegQ.addInputString(token);
			On84();
		}
		/// <summary>
		/// Opens the constants menu. Status.Edit is saved into the Edit field first, because
		/// const1_OnReturn writes it back.
		/// </summary>
		public static void On13() {
			Edit = Status.Edit;
			
			// menu const
			Const menuConst = new Const(MIVIREX.DisplayScreen.Screen.ClickHandler);
			// The current handler is unsubscribed before the field is overwritten. Reversed, the
			// -= would target the new delegate, the old handler would stay subscribed, and both
			// would receive clicks. The old handler is passed to the menu's constructor. This
			// three-line swap recurs for every menu and message box below.
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(menuConst.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			menuConst.OnReturn += new EventHandler(const1_OnReturn);
			
		}

		/// <summary>
		/// Restores Edit, inserts whatever token the constants menu left in stResult and repaints.
		/// This handler has no cancel branch.
		/// </summary>
		public static void const1_OnReturn(object sender, EventArgs e) {
			Status.Edit = Edit;
			Const menuConst = (Const)sender;
			
			DymMemoryRegQ.addInputString(menuConst.stResult);
			
			// paint screen
			outScreenRegQ.refresh();

		}

		public static void OnRCL(string st)
		{
			// The edit flag is read before the insert, because addInputString may open an edit.
			bool ok = false;
			if (!Status.Edit)
				ok = true;
			DymMemoryRegQ.addInputString(st);
			// The line is evaluated and arrayE[1] set to 110 only if input was not being edited
			// before the insert. While editing, the recalled variable just becomes part of the
			// expression.
			if (ok)
			{
				On84();
				ScreenRegQ.arrayE[1].Image = 110;
			}
		}

		/// <summary>
		/// Opens the angle-unit menu, saving Edit for dRG_OnReturn in the same way as On13.
		/// </summary>
		public static void OnDRG() {
			Edit = Status.Edit;
			DRG drg1 = new DRG(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			drg1.OnReturn += new EventHandler(dRG_OnReturn);
		}

		private static void dRG_OnReturn(object sender, EventArgs e) {
			Status.Edit = Edit;
			DRG drg1 = (DRG)sender;
			// Result 0 cancels by clearing the input. Results 11 to 13 insert the degree, radian
			// or gradian marker. Any other result only restores Edit.
			switch (drg1.result)
			{
				case 0:
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
				case 11:
					DymMemoryRegQ.addInputString("[fDeg]");
					outScreenRegQ.refresh();
					break;
				case 12:
					DymMemoryRegQ.addInputString("[fRad]");
					outScreenRegQ.refresh();
					break;
				case 13:
					DymMemoryRegQ.addInputString("[fGra]");
					outScreenRegQ.refresh();
					break;
			}
		}

		/// <summary>
		/// Acts as the STO/RCL toggle. A pending alpha is only cancelled. With shift, STO flips and
		/// RCL is cleared. Otherwise RCL flips and STO is cleared, so the two are never both set
		/// after this method.
		/// </summary>
		public static void On40() //menu A B C
		{
			if (!Status.On) return;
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
		/// With shift it toggles insert mode. With alpha it only cancels alpha. Otherwise it
		/// deletes one token at the cursor through removeInputString.
		/// </summary>
		public static void On53()
		{
			if (!Status.On) return;
			if (Status.shift)
			{
				Status.Insert = !Status.Insert;	
				Status.shift = false;
			}
			else if (Status.alpha) 
			{
				Status.alpha = false;
						
			}
			else DymMemoryRegQ.removeInputString();
		}

		/// <summary>
		/// Clears the input and redraws 0, unless alpha is pending, in which case only alpha is
		/// cancelled. The menu return handlers also call it as their cancel action.
		/// </summary>
		public static void On54()
		{
			if (!Status.On) return;
			if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
			{
				// Shift here turns the calculator off. With Status.On false, every handler that
				// checks it returns at once until On is set again. The clearing below still runs
				// in this case.
				if (Status.shift)
				{
					Status.shift = false;
					Status.On = false;
					ScreenRegQ.inputScreenRegQ.reNew();
				}
				// After a clear the mode is always editing, with an empty buffer and the cursor at
				// 0.
				if (!Status.Edit) Status.Edit = true;
				DymMemoryRegQ.totalInput = 0;
				DymMemoryRegQ.posInput = 0;
				ScreenRegQ.inputScreenRegQ.reNew();
				
				// Paint table
				outScreenRegQ.Draw(Fraction.num0);
			}
		}

		/// <summary>
		/// Performs one step of a colon-separated line. If the user typed something, that input is
		/// handled. Otherwise the next statement is popped from the ring, evaluated and drawn.
		/// </summary>
		public static void On84Disp()
		{
			// 79 slots, the same size as the input buffers created in SubModeOnReturn.
			string[] inputString = new string[79];
			int total = 0;
			// Read before the pop below, so it reflects the ring as it stood before this step.
			bool isEnd = ring.isEnd;
			MsgBox msg;
			
			if (DymMemoryRegQ.totalInput > 0)	// trong dang nhap
			{
				// The user typed before the first step was shown. The pending step is dropped,
				// OnReadyDisp is cleared and On84 evaluates the typed input as a fresh line. With
				// both flags false, On84 does not route back here.
				if (!StatusDisp)
				{
					OnReadyDisp = false;
					On84();
				}
				else
				{
					try
					{
						// A line typed during step mode is evaluated on its own. StatusDisp stays
						// true, so the next = press takes the next statement from the ring.
						InternalProcess.Eval.EvalEqual(DymMemoryRegQ.inputStringRegQ, DymMemoryRegQ.totalInput);
						
						// paint screen;
						outScreenRegQ.Draw();
					}
					catch (MIVIREX.Exceptions.MathError)
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						// Errors in a typed line return through msg_OnReturn_84Line, which ends
						// step mode.
						msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
						return;
					}
					catch (MIVIREX.Exceptions.SyntaxError)
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
						return;
					}
					catch (OverflowException)
					{
						// Overflow is shown as a math error; REG is not BASE mode, so modeBase is false.
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
						return;
					}
					catch
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
						return;
					}

					// On success the typed line is consumed and editing ends.
					DymMemoryRegQ.totalInput = 0;
					DymMemoryRegQ.posInput = 0;
					Status.Edit = false;
				}
			}
			else	//doc ring
			{
				// The popped statement's tokens are replayed into the shared input buffer, so
				// EvalEqual sees them exactly as if they had been typed.
				ring.pop(ref inputString, ref total);
				for (int i = 0; i < total; i ++)
				{
					DymMemoryRegQ.addInputString(inputString[i]);
				}
				try
				{
					InternalProcess.Eval.EvalEqual(DymMemoryRegQ.inputStringRegQ, DymMemoryRegQ.totalInput);
						
					// paint screen;
					outScreenRegQ.Draw();
				}
				catch (MIVIREX.Exceptions.MathError)
				{
					msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					// Errors in a ring statement return through msg_OnReturn_84Disp, which
					// rebuilds the whole line in the input.
					msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
					return;
				}
				catch (MIVIREX.Exceptions.SyntaxError)
				{
					msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
					return;
				}
				catch (OverflowException)
				{
					msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
					return;
				}
				catch
				{
					msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
					return;
				}
				// If isEnd was already true before the pop, this was the last statement:
				// StatusDisp becomes false and the next = press goes through On84's normal path.
				// Otherwise step mode continues.
				StatusDisp = !isEnd;

				// gan moi workspace cho dynamic memory
				DymMemoryRegQ.newWorkSpace();
							
				// The buffer is emptied, so the next key press starts a fresh input.
				DymMemoryRegQ.totalInput = 0;
				DymMemoryRegQ.posInput = 0;	// vi tri dau nhap =0
				Status.Edit = false;
			}
		}
		
		/// <summary>
		/// Runs when an error prompt from a ring statement closes. The ring's contents, obtained
		/// through toArray, are put back into the input after a clear.
		/// </summary>
		public static void msg_OnReturn_84Disp(object sender, EventArgs e)
		{
			MsgBox msg = (MsgBox)sender;
			string[] inputString = new string[79];
			int total = 0;
			ring.toArray(ref inputString, ref total);
			
			// xu ly
			On54();

			// Replays the ring's tokens after On54 has emptied the buffer, so the input shows the
			// line that failed.
			for (int i = 0; i < total; i ++) DymMemoryRegQ.addInputString(inputString[i]);
			OnReadyDisp = false;
			
			// Result 1 clears again, discarding the rebuilt line. Results 2 and 3 keep the line
			// and enter editing with the cursor shown. Both end step mode. Any other result leaves
			// the rebuilt tokens in place and StatusDisp unchanged.
			switch (msg.result)
			{
				case 1:
					On54();
					StatusDisp = false;
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					break;
				case 2:
				case 3:
					Status.Edit = true;
					StatusDisp = false;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.Draw(Fraction.num0);
					break;
			}
		}	

		/// <summary>
		/// Runs when an error prompt raised for a line typed during step mode closes. Step mode
		/// ends and the typed line is kept as it is.
		/// </summary>
		private static void msg_OnReturn_84Line(object sender, EventArgs e)
		{
			StatusDisp = false;
			OnReadyDisp = false;
			msg_OnReturn_84(sender, e);
		}

		/// <summary>
		/// Shows the count of stored points and leaves input mode. The cursor timer is disabled
		/// while both draws run and enabled again afterwards.
		/// </summary>
		public static void drawN()
		{
			Status.Edit = false;
			Screen.timerCursor.Enabled = false;
			// Eleven fixed glyph codes are drawn as given, and the length passed is the array's
			// length.
			int[] count = new int[11] {60, 110, 127, 127, 127, 127, 127, 127, 127, 127, 127};
			ScreenRegQ.DrawString(count, count.Length);
			outScreenRegQ.Draw(stat.Count);
			Screen.timerCursor.Enabled = true;
			
		}
		
		/// <summary>
		/// Stores one data point. Once stat.freqXY holds 80 or more entries and viewing is still
		/// allowed, the data-full prompt opens instead of a save.
		/// </summary>
		public static void OnSaveStat()
		{
			if (stat.freqXY.Count >= 80 && canView)
			{
				RegQDataFull regQDataFull = new RegQDataFull(MIVIREX.DisplayScreen.Screen.ClickHandler);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQDataFull.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				regQDataFull.OnReturn += new EventHandler(regQDataFull_OnReturn);
			}
			else 
			{
				try
				{
					// If the user is not editing, the previous values are reused. For example,
					// after "3 =" On84 has set (3, 0, 1), and this save stores that point again
					// without re-evaluating anything.
					if (Status.Edit)
						InternalProcess.Eval.EvalStat(DymMemoryRegQ.inputStringRegQ, DymMemoryRegQ.totalInput, ref lastValueX, ref lastValueY, ref lastFreq);
					stat.save(lastValueX, lastValueY, lastFreq);
				}
				catch (Exception ex)
				{
					// As in On84 (and SD's OnSaveStat): a math error or overflow, else a syntax error.
					MsgBox msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, ex is MIVIREX.Exceptions.MathError || ex is OverflowException ? MsgType.MathError : MsgType.SyntaxError, false);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
					msg.OnReturn += new EventHandler(msg_OnReturn_84);
					return;
				}
				// After a save the buffer is emptied, the up arrow hidden and the new count drawn.
				DymMemoryRegQ.newWorkSpace();
				DymMemoryRegQ.totalInput = 0;
				DymMemoryRegQ.posInput = 0;//vi tri dau nhap =0
				ScreenRegQ.UpP.Visible = false;
				Status.Edit = false;
				drawN();
			}
		}
		
		/// <summary>
		/// Handles the data-full prompt. Result 0 cancels. Result 11 sets canView to false and also
		/// clears the input.
		/// </summary>
		private static void regQDataFull_OnReturn(object sender, EventArgs e)
		{
			RegQDataFull regQDataFull = (RegQDataFull)sender;
			switch (regQDataFull.result)
			{
				case 0:	// huy bo
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;

				case 11: // luu trang thai N()
					// With canView false the 80-entry check in OnSaveStat no longer fires, so
					// saving continues. OnUp and OnDown also stop opening the data viewer.
					canView = false;
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
			}
		}
		
		/// <summary>
		/// Opens the distribution menu, saving Edit for its return handler.
		/// </summary>
		public static void OnDISTR()
		{
			Edit = Status.Edit;
			RegQChooseDISTR regQChooseDISTR = new RegQChooseDISTR(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQChooseDISTR.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			regQChooseDISTR.OnReturn += new EventHandler(regQChooseDISTR_OnReturn);
		}
		
		/// <summary>
		/// Results 11 to 14 insert [DISTR1] to [DISTR4] verbatim, and 0 clears the input. Any other
		/// result only restores Edit.
		/// </summary>
		private static void regQChooseDISTR_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			RegQChooseDISTR regQChooseDISTR = (RegQChooseDISTR)sender;
			switch(regQChooseDISTR.result) {
				case 0: // huy
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
				
				case 11: // DISTR1
					DymMemoryRegQ.addInputString("[DISTR1]");
					outScreenRegQ.refresh();
					break;

				case 12: // DISTR2
					DymMemoryRegQ.addInputString("[DISTR2]");
					outScreenRegQ.refresh();
					break;

				case 13: // DISTR3
					DymMemoryRegQ.addInputString("[DISTR3]");
					outScreenRegQ.refresh();
					break;

				case 14: // DISTR4
					DymMemoryRegQ.addInputString("[DISTR4]");
					outScreenRegQ.refresh();
					break;
			}
		}
		
		/// <summary>
		/// Opens the statistical-variable menu, saving Edit for regQChooseVar_OnReturn.
		/// </summary>
		public static void OnVar()
		{
			Edit = Status.Edit;
			RegQChooseVar regQChooseVar = new RegQChooseVar(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQChooseVar.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			regQChooseVar.OnReturn += new EventHandler(regQChooseVar_OnReturn);
		}

		private static void regQChooseVar_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			RegQChooseVar regQChooseVar = (RegQChooseVar)sender;
			// Results 11 to 19 insert parenthesised tokens and 20 to 22 insert bracketed ones. The
			// strings go into the buffer verbatim, so they have to match the names the evaluator
			// and screen converter accept.
			switch (regQChooseVar.result)
			{
				case 0: // huy
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
				case 11: // (MeanX)
					DymMemoryRegQ.addInputString("(MeanX)");
					outScreenRegQ.refresh();
					break;

				case 12: // (REG2X)
					DymMemoryRegQ.addInputString("(REG2X)");
					outScreenRegQ.refresh();
					break;

				case 13: // (REG3X)
					DymMemoryRegQ.addInputString("(REG3X)");
					outScreenRegQ.refresh();
					break;

				case 14: // (MeanY)
					DymMemoryRegQ.addInputString("(MeanY)");
					outScreenRegQ.refresh();
					break;

				case 15: // (REG2Y)
					DymMemoryRegQ.addInputString("(REG2Y)");
					outScreenRegQ.refresh();
					break;

				case 16: // (REG3Y)
					DymMemoryRegQ.addInputString("(REG3Y)");
					outScreenRegQ.refresh();
					break;

				case 17: // (CoffiA)
					DymMemoryRegQ.addInputString("(CoffiA)");
					outScreenRegQ.refresh();
					break;

				case 18: // (CoffiB)
					DymMemoryRegQ.addInputString("(CoffiB)");
					outScreenRegQ.refresh();
					break;

				case 19: // (CoffiC)
					DymMemoryRegQ.addInputString("(CoffiC)");
					outScreenRegQ.refresh();
					break;

				case 20: // (xMu1)
					DymMemoryRegQ.addInputString("[xMu1]");
					outScreenRegQ.refresh();
					break;

				case 21: // (xMu2)
					DymMemoryRegQ.addInputString("[xMu2]");
					outScreenRegQ.refresh();
					break;

				case 22: // (yMu)
					DymMemoryRegQ.addInputString("[yMu]");
					outScreenRegQ.refresh();
					break;
			}
		}
		
		/// <summary>
		/// Opens the sums menu, saving Edit for regQChooseSum_OnReturn.
		/// </summary>
		public static void OnSum()
		{
			Edit = Status.Edit;
			RegQChooseSum regQChooseSum = new RegQChooseSum(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQChooseSum.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			regQChooseSum.OnReturn += new EventHandler(regQChooseSum_OnReturn);
		}
			
		private static void regQChooseSum_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			RegQChooseSum regQChooseSum = (RegQChooseSum)sender;
			// Results 11 to 19 insert one sum or count token each, and 0 clears the input. Any
			// other result only restores Edit.
			switch(regQChooseSum.result)
			{
				case 0: // huy
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;

				case 11: // (SumSquareX)
					DymMemoryRegQ.addInputString("(SumSquareX)");
					outScreenRegQ.refresh();
					break;

				case 12: // (SumX)
					DymMemoryRegQ.addInputString("(SumX)");
					outScreenRegQ.refresh();
					break;

				case 13: // (n)
					DymMemoryRegQ.addInputString("(n)");
					outScreenRegQ.refresh();
					break;

				case 14: // (SumSquareY)
					DymMemoryRegQ.addInputString("(SumSquareY)");
					outScreenRegQ.refresh();
					break;

				case 15: // (SumY)
					DymMemoryRegQ.addInputString("(SumY)");
					outScreenRegQ.refresh();
					break;

				case 16: // (SumXY)
					DymMemoryRegQ.addInputString("(SumXY)");
					outScreenRegQ.refresh();
					break;

				case 17: // (SumCubeX)
					DymMemoryRegQ.addInputString("(SumCubeX)");
					outScreenRegQ.refresh();
					break;

				case 18: // (SumSquareXY)
					DymMemoryRegQ.addInputString("(SumSquareXY)");
					outScreenRegQ.refresh();
					break;

				case 19: // (SumXMu4)
					DymMemoryRegQ.addInputString("(SumXMu4)");
					outScreenRegQ.refresh();
					break;
			}
		}
		
		/// <summary>
		/// Handles the = key. It ignores the key while off, cancels a lone shift outside editing,
		/// forwards to On84Disp during step mode, and otherwise evaluates the input being edited.
		/// </summary>
		public static void On84()
		{
			MsgBox msg;
			if (!Status.On)	return;
			// Outside editing, shift followed by = only drops the shift. Inside editing, a pending
			// shift or alpha makes = do nothing (see the check further down).
			if (!Status.Edit && Status.shift)
			{
				Status.shift = false;
				return;
			}
			else if (StatusDisp) // eval+(X1,Y1)n=.....|  Eval = True
			{
				On84Disp();
				return;
			}
			else if (OnReadyDisp)
			{
				On84Disp();
				return;
			}
			else
			{
				// Outside step mode, = does nothing unless there is input being edited.
				if (!Status.Edit)
					return;
				if (!Status.alpha && !Status.shift)
				{
					
					try
					{	
						// A line that is a clear command goes to OnCLR with its first token and is
						// not evaluated.
						if (CoreComp.InternalProcess.Eval.findCLR(DymMemoryRegQ.inputStringRegQ, DymMemoryRegQ.totalInput))
						{
							OnCLR(DymMemoryRegQ.inputStringRegQ[0]);
							return;
						}
						// CHECK NHAN NHAN.....
						if (InternalProcess.AddAfter.Check(DymMemoryRegQ.inputStringRegQ, DymMemoryRegQ.totalInput))
							DymMemoryRegQ.addInputString("(Ans)");
						// EvalColon fills the ring when the input holds several statements. In
						// that case the buffer is emptied and On84Disp runs. With totalInput now
						// 0, it takes the ring branch and shows the first statement.
						if (InternalProcess.Eval.EvalColon(DymMemoryRegQ.inputStringRegQ, DymMemoryRegQ.totalInput, ref ring))
						{
							OnReadyDisp = true;
							DymMemoryRegQ.totalInput = 0;
							DymMemoryRegQ.posInput = 0; //vi tri dau nhap =0	
							On84Disp();
							return;
						
						}

						OnReadyDisp = false;
						// A single expression has been evaluated, and Ans becomes the x of the
						// next save-point key with y 0 and frequency 1.
						lastValueX = InternalProcess.StaMemoryRegQ.Ans;
						// A plain = press sets lastValueX from Ans, lastValueY to 0 and lastFreq
						// to 1.
						lastValueY = Fraction.num0;
						lastFreq = (Fraction)1d;
						outScreenRegQ.Draw();
						
					}
					catch (MIVIREX.Exceptions.MathError)
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84);
						return;
						
					}
					catch (MIVIREX.Exceptions.SyntaxError)
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84);
						return;
					}
					catch (OverflowException)
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84);
						return;
					}
					catch
					{
						msg = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
						Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
						MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
						Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
						msg.OnReturn += new EventHandler(msg_OnReturn_84);
						return;
					}

					// gan moi workspace cho dynamic memory
					DymMemoryRegQ.newWorkSpace();

					// The evaluated line is consumed and editing ends; the up arrow is hidden.
					DymMemoryRegQ.totalInput = 0;
					DymMemoryRegQ.posInput = 0; //vi tri dau nhap =0	
					Status.Edit = false;//doi sang sang che do ko nhap
							
					ScreenRegQ.UpP.Visible = false;
								
				}
				else return;
			}
		}
		
		/// <summary>
		/// Closes an error prompt. Result 1 clears the input. Results 2 and 3 keep the erroneous
		/// input and return to editing with both screens refreshed. Other results change nothing.
		/// </summary>
		public static void msg_OnReturn_84(object sender, EventArgs e)
		{
			MsgBox msg = (MsgBox)sender;
			switch (msg.result)
			{
				case 1:
					On54();
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					break;
				case 2:
				case 3:
					Status.Edit = true;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.Draw(Fraction.num0);
					break;
			}
		}
		
		/// <summary>
		/// Appends up to two tokens for a key. Outside editing, postfix keys produce "(Ans)" plus
		/// the operator. For example, key 22 with nothing pending and Edit false appends "(Ans)"
		/// and then "[x²]", which squares the last answer.
		/// </summary>
		public static void OnXX(int btnID)
		{
			string result = "";
			string st="";
			changeButtonToString(btnID, ref result, ref st);
			if (result != "")
			{
				DymMemoryRegQ.addInputString(result);
			}
			if (st != "")
				DymMemoryRegQ.addInputString(st);
		}
		
		/// <summary>
		/// Toggles shift and cancels any pending alpha, so the two never stay on together after
		/// this call.
		/// </summary>
		public static void OnShift()
		{
			if (!Status.On)
				return;
			Status.shift = !Status.shift;

			if (Status.alpha)
				Status.alpha = false;
		}
		
		/// <summary>
		/// Toggles alpha and always drops shift.
		/// </summary>
		public static void OnAlpha()
		{
			if (!Status.On)
				return;
			Status.alpha = !Status.alpha;
			Status.shift = false;
	

		}
		
		/// <summary>
		/// Up key. It opens the data viewer, or shows N when no data is stored. It is ignored
		/// during step mode and while the buffer holds input.
		/// </summary>
		public static void OnUp()
		{
			// Kept so that Edit can be restored if the viewer turns out to be disabled.
			bool tempEdit = Status.Edit;
			
			if (StatusDisp) return;
			if (Status.Edit && DymMemoryRegQ.totalInput != 0) return;
			if (Status.Edit) Status.Edit = false;
			
			// With no stored points, only the count is drawn, and editing stays off.
			if (stat.freqXY.Count == 0)//dang nhap hoac dang xem N()=0
			{
				drawN();
				return;
			}
			else 
			{
				if (!canView)
				{
					Status.Edit = tempEdit;
					return;
				}
				// The false argument distinguishes this call from OnDown, which passes true.
				RegQView regQView = new RegQView(MIVIREX.DisplayScreen.Screen.ClickHandler, false);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQView.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				regQView.OnReturn += new EventHandler(regQView_OnReturn);
			}
		}
		
		/// <summary>
		/// Result 0 cancels and hides both arrows. Result 1 saves a point. Other results below 1000
		/// are shifted down by 2 and passed to SubModeOnReturn; for example 13 becomes 11 and
		/// switches to COMP. Results of 1000 or more are ignored.
		/// </summary>
		private static void regQView_OnReturn(object sender, EventArgs e)
		{
			RegQView regQView = (RegQView)sender;
			switch (regQView.result)
			{
				case 0:	// huy
					On54();
					ScreenRegQ.UpP.Visible = false;
					ScreenRegQ.DownP.Visible = false;
					outScreenRegQ.Draw(Fraction.num0);
					break;

				case 1: // luu trang thai
					OnSaveStat();
					break;

				default:
					if (regQView.result < 1000)
						SubModeOnReturn(regQView.result - 2);

					break;
			}

		}
		
		/// <summary>
		/// Same as OnUp, but it passes true to RegQView, and when viewing is disabled it returns
		/// with Edit already set to false.
		/// </summary>
		public static void OnDown()//	N(  , Data EDT
		{
			if (StatusDisp) return;
			// As with Up, Down is ignored while the input has content.
			if (Status.Edit && DymMemoryRegQ.totalInput != 0) return;
			if (Status.Edit) Status.Edit = false;
			
			if (stat.freqXY.Count == 0) //dang nhap hoac dang xem N()=0
			{
				drawN();
				return;
			}
			else 
			{
				if(!canView)return;
				RegQView regQView = new RegQView(MIVIREX.DisplayScreen.Screen.ClickHandler, true);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQView.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				regQView.OnReturn += new EventHandler(regQView_OnReturn);
			}
			
		}
		
		/// <summary>
		/// Left key. Outside editing it brings the previous entry back for editing with the cursor
		/// at its end. While editing it moves the cursor one token left, stopping at 0.
		/// </summary>
		public static void OnLeft()
		{
			if (StatusDisp) return;
			if (!Status.On) return;
			if (!Status.Edit)//dang o dang khac
			{
				ScreenRegQ.inputScreenRegQ.reNew();
				Fraction fr = Fraction.num0;
				string[] inputstr = new string[79];
				int n = 0;
				// The first pop fills a scratch array that is converted token by token into screen
				// glyphs. The second pop fills the real input buffer and totalInput.
				DymMemoryRegQ.inputArrayRegQ.pop(ref inputstr, ref fr, ref n, ref StaMemory.DisplayPS);
				int[] intValue = new int[10];
				int n_int = 0;
				for (int i = 0; i < n; i++)
				{
					ConvertToScreen.convertToScreen(inputstr[i], ref intValue, ref n_int);
					ScreenRegQ.inputScreenRegQ.add(intValue, n_int, false);
				}
				DymMemoryRegQ.inputArrayRegQ.pop(ref DymMemoryRegQ.inputStringRegQ, ref fr, ref DymMemoryRegQ.totalInput, ref InternalProcess.StaMemoryRegQ.DisplayDo);
				// The token cursor and the screen cursor are both put at the end of the recalled
				// entry.
				DymMemoryRegQ.posInput = DymMemoryRegQ.totalInput;
				ScreenRegQ.inputScreenRegQ.posCursor = ScreenRegQ.inputScreenRegQ.n;
				ScreenRegQ.inputScreenRegQ.refreshAdd();
				Status.Edit = true;
			}
			else // dang o Edit
			{
				// posInput and the screen cursor move together, so they stay in step.
				if (DymMemoryRegQ.posInput > 0)
				{
					DymMemoryRegQ.posInput -= 1;
					ScreenRegQ.inputScreenRegQ.moveLeft();
				}
			}
			return;
		}
		
		/// <summary>
		/// Same recall as OnLeft, except that the cursor starts at the first token. While editing
		/// it moves one token right, up to totalInput.
		/// </summary>
		public static void OnRight()
		{
			if (StatusDisp) return;
			if (!Status.On) return;
			if (!Status.Edit)//dang o dang khac
			{
				ScreenRegQ.inputScreenRegQ.reNew();
				Fraction fr = Fraction.num0;
				string[] inputstr = new string[79];
				int n = 0;
				DymMemoryRegQ.inputArrayRegQ.pop(ref inputstr, ref fr, ref n, ref StaMemory.DisplayPS);
				int[] intValue = new int[10];
				int n_int = 0;
				for (int i = 0; i < n; i++)
				{
					ConvertToScreen.convertToScreen(inputstr[i], ref intValue, ref n_int);
					ScreenRegQ.inputScreenRegQ.add(intValue, n_int, false);
				}
				DymMemoryRegQ.inputArrayRegQ.pop(ref DymMemoryRegQ.inputStringRegQ, ref fr, ref DymMemoryRegQ.totalInput, ref InternalProcess.StaMemoryRegQ.DisplayDo);
				
				DymMemoryRegQ.posInput = 0;
				ScreenRegQ.inputScreenRegQ.posCursor = 0;
				ScreenRegQ.inputScreenRegQ.refreshAdd();
				Status.Edit = true;
			}
			else // dang o Edit
			{
				if (DymMemoryRegQ.posInput < DymMemoryRegQ.totalInput)
				{
					DymMemoryRegQ.posInput += 1;
					ScreenRegQ.inputScreenRegQ.moveRight();
				}
			}
			return;
		}
		
		/// <summary>
		/// Both branches save Status.Edit into the Edit field, which the matching return handler
		/// restores.
		/// </summary>
		public static void OnMode()
		{
			// SHIFT+MODE opens the clear menu, MODE alone the mode menu.
			if (Status.shift)
			{
				Status.shift = false;
				Edit = Status.Edit;
				RegQChooseCLR regQChooseCLR = new RegQChooseCLR(MIVIREX.DisplayScreen.Screen.ClickHandler);
				Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
				MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(regQChooseCLR.ButtonClick);
				Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
				regQChooseCLR.OnReturn += new EventHandler(regQChooseCLR_OnReturn);
				return;
			}
			Edit = Status.Edit;
			
			Mode1 mode1 = new Mode1(MIVIREX.DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
			MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
			Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
			mode1.OnReturn += new EventHandler(Mode1_OnReturn);
		}
		
		/// <summary>
		/// Zeros the variables, M and Ans and, as the prompt's "Scl" says, drops the data; then
		/// redraws the result line.
		/// </summary>
		public static void ClearMem()
		{
			InternalProcess.StaMemoryRegQ.A = InternalProcess.StaMemoryRegQ.B = InternalProcess.StaMemoryRegQ.C = Fraction.num0;
			InternalProcess.StaMemoryRegQ.D = InternalProcess.StaMemoryRegQ.E = InternalProcess.StaMemoryRegQ.F = Fraction.num0;
			InternalProcess.StaMemoryRegQ.X = InternalProcess.StaMemoryRegQ.Y = InternalProcess.StaMemoryRegQ.M = Fraction.num0;
			Memory.StaMemory.clearMemory();
			InternalProcess.StaMemoryRegQ.Ans = Fraction.num0;
			stat = new Stat();
			outScreenRegQ.Draw();
		}

		/// <summary>
		/// Only draws eleven fixed glyph codes on the output screen.
		/// </summary>
		public static void ClearMode()
		{
			int[] block = { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
			MIVIREX.DisplayScreen.OutScreen.DrawString(block, 11);
		}

		/// <summary>
		/// Runs a clear token entered through SHIFT+MODE, then empties the input and ends editing.
		/// </summary>
		public static void OnCLR(string st)
		{
			// [All] satisfies both tests, so it runs ClearMem and then ClearMode.
			if (st == "[MCL]" || st == "[All]")
				ClearMem();
			if (st == "[Mode]" || st == "[All]")
				ClearMode();
			DymMemoryRegQ.newWorkSpace();
			DymMemoryRegQ.totalInput = 0;
			DymMemoryRegQ.posInput = 0;
			Status.Edit = false;
		}
		
		/// <summary>
		/// Results 11 to 13 insert [MCL], [Mode] or [All]; 0 clears the input.
		/// </summary>
		private static void regQChooseCLR_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			RegQChooseCLR regQChooseCLR = (RegQChooseCLR)sender;
			switch (regQChooseCLR.result)
			{
				case 0:
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					return;
				case 11:
					DymMemoryRegQ.addInputString("[MCL]");
					outScreenRegQ.refresh();
					return;
				case 12:
					DymMemoryRegQ.addInputString("[Mode]");
					outScreenRegQ.refresh();
					return;
				case 13:
					DymMemoryRegQ.addInputString("[All]");
					outScreenRegQ.refresh();
					return;
			}
		}

		/// <summary>
		/// Calls Configure.wakeup before acting on the mode menu's choice.
		/// </summary>
		public static void Mode1_OnReturn(object sender, EventArgs e)
		{
			Configure.wakeup();
			Mode1 mode1 = (Mode1)sender;
			SubModeOnReturn(mode1.result);
		}
		
		/// <summary>
		/// Acts on a menu code. Some codes repaint with the saved Edit flag, one clears the input,
		/// some do nothing, and the rest switch the calculator to another mode. 13, 22 and 311 are
		/// accepted and do nothing.
		/// </summary>
		public static void SubModeOnReturn(int result)
		{
			switch (result)
			{
				// Code 0, like 41 to 43, 51 to 53 and the 6xx display codes, restores the saved
				// Edit flag and redraws the input and the result.
				case 0: //	Back Ground Key:	k
					//paint
					Status.Edit = Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.refresh();
					return;
				case 1:	// Menu Input(s)
					//paint
					On54();
					// Code 1 clears the input and then draws 0.0 on the shared output screen, not
					// through outScreenRegQ.
					MIVIREX.DisplayScreen.OutScreen.Draw(0.0);
					return;
				// Each mode switch follows the same order: hide regP, detach this mode's cursor
				// tick, swap the click handler to the target's static ButtonClick, initialise its
				// screen and memory, create a new 79-slot input array with OnChange wired, reset
				// the counters, set Edit and call the target's Init.
				case 11:	// COMP
					ScreenRegQ.regP.Visible = false;
					//Dismiss REG Key
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					
					//Comp Key
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreComp.Comp.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					ScreenComp.InitScreen();
					MIVIREX.CoreComp.InternalProcess.StaMemoryComp.Init();

					//khoi tao luon bien dynamic
					DymMemoryComp.inputArrayComp = new InputArrayComp();
					DymMemoryComp.inputArrayComp.OnChange += new EventHandler(ScreenComp.inputArrayComp_OnChange);
					// New 79-slot buffers, so nothing typed in this mode carries over.
					DymMemoryComp.inputStringComp = new string[79];
					DymMemoryComp.totalInput = 0;
					DymMemoryComp.posInput = 0;
					
					// flags
					Status.Edit = true;

					ScreenComp.inputScreenComp.reNew();
					// The REG-Q tick handler is also removed from the target screen's timer before
					// the target's Init runs.
					ScreenComp.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);

					Comp.Init();

					return;

				case 12:	// CMPLX
					ScreenRegQ.regP.Visible = false;
					//Dismiss REG Key
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					
					//Cmplx Key
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreCMPLX.Cmplx.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					ScreenCmplx.InitScreen();
					MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
					
					//khoi tao luon bien dynamic
					DymMemoryCmplx.inputArrayCmplx = new InputArrayCmplx();
					DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(MIVIREX.CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange);
					DymMemoryCmplx.inputStringCmplx = new string[79];
					DymMemoryCmplx.totalInput = 0;
					DymMemoryCmplx.posInput = 0;
					
					// flags
					Status.Edit = true;

					ScreenCmplx.inputScreenCmplx.reNew();
					ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					Cmplx.Init();
					return;

				case 13:	// REGRESSION		Regression
					return;

				case 21:	// SD
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);

					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreSD.Sd.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					MIVIREX.CoreSD.ScreenSd.InitScreen();
					MIVIREX.CoreSD.InternalProcess.StaMemorySd.Init();

					MIVIREX.CoreSD.DymMemorySd.inputArraySd = new MIVIREX.CoreSD.InputArraySd();
					MIVIREX.CoreSD.DymMemorySd.inputArraySd.OnChange += new EventHandler(MIVIREX.CoreSD.ScreenSd.inputArraySd_OnChange);
					MIVIREX.CoreSD.DymMemorySd.inputStringSd = new string[79];
					MIVIREX.CoreSD.DymMemorySd.totalInput = 0;
					MIVIREX.CoreSD.DymMemorySd.posInput = 0;

					Status.Edit = true;

					MIVIREX.CoreSD.ScreenSd.inputScreenSd.reNew();
					MIVIREX.CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					MIVIREX.CoreSD.Sd.Init();
					return;

				case 220:	// REG Lin, Log, Exp, Pwr, Inv
				case 221:
				case 222:
				case 223:
				case 224:
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);

					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreREG.Reg.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					MIVIREX.CoreREG.ScreenReg.InitScreen();
					MIVIREX.CoreREG.InternalProcess.StaMemoryReg.Init();

					MIVIREX.CoreREG.DymMemoryReg.inputArrayReg = new MIVIREX.CoreREG.InputArrayReg();
					MIVIREX.CoreREG.DymMemoryReg.inputArrayReg.OnChange += new EventHandler(MIVIREX.CoreREG.ScreenReg.inputArrayReg_OnChange);
					MIVIREX.CoreREG.DymMemoryReg.inputStringReg = new string[79];
					MIVIREX.CoreREG.DymMemoryReg.totalInput = 0;
					MIVIREX.CoreREG.DymMemoryReg.posInput = 0;

					Status.Edit = true;

					MIVIREX.CoreREG.ScreenReg.inputScreenReg.reNew();
					MIVIREX.CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					// Codes 220 to 224 share one branch and pass their offset, so 222 calls
					// Reg.Init(2).
					MIVIREX.CoreREG.Reg.Init(result - 220);
					return;

				case 225:	// REG Quad: the mode starts again with empty data
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					DymMemoryRegQ.Init();
					Status.Edit = true;
					ScreenRegQ.inputScreenRegQ.reNew();
					// Init adds the tick handler again, which is why it was removed two lines
					// above.
					Init();
					return;

				case 22:
					return;

				case 23:	// BASE_N COMP
					ScreenRegQ.regP.Visible = false;
					//Dismiss REG Key
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					
					//Base Key
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreBase.Base.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					ScreenBase.InitScreen();
					MIVIREX.CoreBase.InternalProcess.StaMemoryBase.Init();

					//khoi tao luon bien dynamic
					DymMemoryBase.inputArrayBase = new InputArrayBase();
					DymMemoryBase.inputArrayBase.OnChange += new EventHandler(MIVIREX.CoreBase.ScreenBase.inputArrayBase_OnChange);
					DymMemoryBase.inputStringBase = new string[79];
					DymMemoryBase.totalInput = 0;
					DymMemoryBase.posInput = 0; //vi tri dau nhap =0
					
					// flags
					Status.Edit = true;

					ScreenBase.inputScreenBase.reNew();
					ScreenBase.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					MIVIREX.CoreBase.Base.Init();
					return;

				case 311:	// EQN a+bx+cy
					return;

				case 312:	// Simultaneous Equations	
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreUnknown2.Unknown2.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					MIVIREX.CoreUnknown2.ScreenUnknown2.InitScreen();
					MIVIREX.CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();

					MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new MIVIREX.CoreUnknown2.InputArrayUnknown2();
					MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new EventHandler(MIVIREX.CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);
					MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];
					MIVIREX.CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
					MIVIREX.CoreUnknown2.DymMemoryUnknown2.posInput = 0;

					Status.Edit = true;

					MIVIREX.CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
					MIVIREX.CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					MIVIREX.CoreUnknown2.Unknown2.Init();

					return;

				case 313:	// Polynomial	
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreUnknown3.Unknown3.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					MIVIREX.CoreUnknown3.ScreenUnknown3.InitScreen();
					MIVIREX.CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();

					MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new MIVIREX.CoreUnknown3.InputArrayUnknown3();
					MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += new EventHandler(MIVIREX.CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange);
					MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
					MIVIREX.CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
					MIVIREX.CoreUnknown3.DymMemoryUnknown3.posInput = 0;

					Status.Edit = true;

					MIVIREX.CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
					MIVIREX.CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					MIVIREX.CoreUnknown3.Unknown3.Init();
					return;
				
				case 322:	// Poly Solver
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(Degree2.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					//Degree2 Key
					ScreenDegree2.InitScreen();
					MIVIREX.CoreDegree2.InternalProcess.StaMemoryDegree2.Init();

					//khoi tao luon bien dynamic
					DymMemoryDegree2.inputArrayDegree2 = new InputArrayDegree2();
					DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(ScreenDegree2.inputArrayDegree2_OnChange);
					DymMemoryDegree2.inputStringDegree2 = new string[79];
					DymMemoryDegree2.totalInput = 0;
					DymMemoryDegree2.posInput = 0;
					
					// flags
					Status.Edit = true;

					ScreenDegree2.inputScreenDegree2.reNew();
					ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					Degree2.Init();
					return;

				case 323:	// Poly Solver, degree 3
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);

					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreDegree3.Degree3.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					MIVIREX.CoreDegree3.ScreenDegree3.InitScreen();
					MIVIREX.CoreDegree3.InternalProcess.StaMemoryDegree3.Init();

					MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new MIVIREX.CoreDegree3.InputArrayDegree3();
					MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += new EventHandler(MIVIREX.CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange);
					MIVIREX.CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];
					MIVIREX.CoreDegree3.DymMemoryDegree3.totalInput = 0;
					MIVIREX.CoreDegree3.DymMemoryDegree3.posInput = 0;

					Status.Edit = true;

					MIVIREX.CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
					MIVIREX.CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					MIVIREX.CoreDegree3.Degree3.Init();
					return;

				case 33:	// MAT
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					
					//Mat Key
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(Mat.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					ScreenMat.InitScreen();
					MIVIREX.CoreMAT.InternalProcess.StaMemoryMat.Init();

					//khoi tao luon bien dynamic
					DymMemoryMat.inputArrayMat = new InputArrayMat();
					DymMemoryMat.inputArrayMat.OnChange += new EventHandler(ScreenMat.inputArrayMat_OnChange);
					DymMemoryMat.inputStringMat = new string[79];
					DymMemoryMat.totalInput = 0;
					DymMemoryMat.posInput = 0;
					
					// flags
					Status.Edit = true;

					ScreenMat.inputScreenMat.reNew();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					Mat.Init();
					return;

				case 34:	// Vct Cal
					ScreenRegQ.regP.Visible = false;
					ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					
					//Vct Key
					Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
					MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(Vct.ButtonClick);
					Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;

					ScreenVct.InitScreen();
					MIVIREX.CoreVCT.InternalProcess.StaMemoryVct.Init();

					//khoi tao luon bien dynamic
					DymMemoryVct.inputArrayVct = new InputArrayVct();
					DymMemoryVct.inputArrayVct.OnChange += new EventHandler(ScreenVct.inputArrayVct_OnChange);
					DymMemoryVct.inputStringVct = new string[79];
					DymMemoryVct.totalInput = 0;
					DymMemoryVct.posInput = 0;
					
					// flags
					Status.Edit = true;

					ScreenVct.inputScreenVct.reNew();
					ScreenVct.timerCursor.Tick -= new EventHandler(ScreenRegQ.timerCursor_Tick);
					Vct.Init();
					return;

				case 41:	// DEG
					// Codes 41, 42 and 43 set Configure.Mode to 1, 2 and 3 and then repaint as for
					// code 0.
					Configure.Mode = 1;

					//paint
					Status.Edit = Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.refresh();
			
					return;

				case 42:	// REDIAN
					Configure.Mode = 2;

					//paint
					Status.Edit = Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.refresh();
			
					return;

				case 43:	// GRADIAN
					Configure.Mode = 3;

					//paint
					Status.Edit = Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.refresh();
			
					return;

				// Codes 51 to 53 change nothing here apart from restoring Edit and repainting.
				case 51:	// STO
				case 52:	// RCL 
				case 53:	// RESET

					//paint
					Status.Edit = Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.refresh();
					
					return;
				case 610:	// Norm
				case 611:	// Sci
				case 620:	// Fix0 
				case 621:	// Fix1
				case 630:	// Fix2
				case 631:	// Fix3
				case 640:	// Fix4
				case 641:	// Fix5
					
					//paint
					Status.Edit = Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(), new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.refresh();
					
					return;

				default:
					return;
			}
		}
				
		/// <summary>
		/// Maps a key to up to two token strings. The pending modifiers are checked in a fixed
		/// order, shift, then alpha, then RCL, then STO, and the first one found is cleared. Some
		/// cases call handlers directly and return empty strings.
		/// </summary>
		public static void changeButtonToString(int btnID, ref string result, ref string st)
		{
			// Both outputs start empty, so any case that assigns nothing makes OnXX insert
			// nothing.
			result = "";
			st = "";
			switch (btnID)
			{
				case 10:	//	Shift			
					if (Status.shift)
						Status.shift = false;
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if (Status.RCL)
						Status.RCL = false;
					else if (Status.STO)
						Status.STO = false;
					else result = "";
					break;

				case 11:	//	Alpha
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
						Status.RCL = false;
					else if (Status.STO)
						Status.STO = false;
					else result = "";
					break;

				// Here shift gives "[!]" and the plain key gives "[^-1]". Outside editing each is
				// preceded by "(Ans)", so it applies to the last answer.
				case 12:	//	X^-1			
					if (Status.shift)
					{

						Status.shift = false;
						if (!Status.Edit)
						{
							result = "(Ans)";
							st = "[!]";
						}
						else
						{
							result = "[!]";
						}
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
					}
					else if (Status.RCL)
						Status.RCL = false;
					else if (Status.STO)
						Status.STO = false;
					else if (!Status.Edit)
					{
						result = "(Ans)";
						st = "[^-1]";
					}
					else result = "[^-1]";
					break;

				case 20:	//	Table			
					if (Status.shift)
					{
						Status.shift = false;
						// Shift outside editing draws through DrawABCDC. While editing, the shift
						// is just consumed.
						if (Status.Edit) return;
						outScreenRegQ.DrawABCDC();
						
					}

					else if (Status.alpha)
					{
						Status.alpha = false;
					}
					else if (Status.RCL)
						Status.RCL = false;
					else if (Status.STO)
						Status.STO = false;
					else if (Status.Edit)
					{
						result = "[/]";
					}
					else
					{
						// Outside editing the plain key redraws the result through
						// DrawThapPhanPhanSo instead of inserting "[/]".
						outScreenRegQ.DrawThapPhanPhanSo();
					}
					break;

				case 21:	//	X					
					if (Status.shift)
					{
						Status.shift = false;
						result = "[cuberoot]";
						
					}

					else if (Status.alpha)
					{
						Status.alpha = false;
						
					}
					else if (Status.RCL)
						Status.RCL = false;
					else if (Status.STO)
						Status.STO = false;
					else result = "[sqrt]";
					break;

				case 22:	//	X^2					
					if (Status.shift)
					{
						Status.shift = false;
						if (!Status.Edit)
						{
							result = "(Ans)";
							st = "[x³]";
						}
						else
						{
							result = "[x³]";
						}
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
					else if (!Status.Edit)
					{
						result = "(Ans)";
						st = "[x²]";
					}
					else result = "[x²]";
					break;

				case 23:	//	X^Y					
					if (Status.shift)
					{
						Status.shift = false;
						if (!Status.Edit)
						{
							result = "(Ans)";
							st = "[root]";
						}
						else
						{
							result = "[root]";
						}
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
					else if (!Status.Edit)
					{
						result = "(Ans)";
						st = "[^]";
					}
					else result = "[^]";
					break;
				
				case 24:	//	Log				
					if (Status.shift)
					{
						Status.shift = false;
						result = "[10^]";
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
					else result = "[lg]";
					break;

				case 25:	//	Ln					
					if (Status.shift)
					{
						Status.shift = false;
						result = "[e^]";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(e)";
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
					else result = "[ln]";
					break;

				case 30:	//	Tan				
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(A)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

						// With RCL pending, letter keys recall the variable through OnRCL. With
						// STO pending, they store through OnMemory, which evaluates immediately.
						// A-F, X, Y and M follow this pattern.
						OnRCL("(A)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = ""; 
						OnMemory("[STO_A]");
					}
					else result = "-";
					break;

				case 31:	//	Cos				
					if (Status.shift)
					{
						Status.shift = false;
						// While editing, shift falls through and the key acts unshifted.
						if (!Status.Edit)
						{
							outScreenRegQ.DrawDegreeThapPhan();
							result = "";
							break;
						}
					}
					if (Status.alpha)
					{
						Status.alpha = false;
						result = "(B)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(B)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_B]");
						result = "";
					}
						
					else if (Status.Edit)
					{
						result = "[degree]";
					}
					else
					{
						outScreenRegQ.DrawDegreeThapPhan();
						result = "";
					}
						
					break;

				case 32:	//	Sin				
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(C)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

						OnRCL("(C)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_C]");
					}
					else result = "";
					break;

				case 33:	//	(				
					if (Status.shift)
					{
						Status.shift = false;
						result = "[arcsin]";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(D)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

						OnRCL("(D)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_D]");
					}
					else result = "[sin]";
					break;

				case 34:	//	)				
					if (Status.shift)
					{
						Status.shift = false;
						result = "[arccos]";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(E)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

						OnRCL("(E)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_E]");
					}
					else result = "[cos]";
					break;

				case 35:	//	,				
					if (Status.shift)
					{
						Status.shift = false;
						result = "[arctan]";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(F)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

						OnRCL("(F)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_F]");
					}
					else result = "[tan]";
					break;

				case 42:	//	7 ->> Solve			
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

				case 43:	//	8 ->> d/dx			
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

						OnRCL("(X)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_X]");
					}
					else result = ")";
					break;

				case 44:	//	9 ->> ∫dx			
					if (Status.shift)
					{
						Status.shift = false;
						result = ";";
						
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "(Y)";
					}
					else if (Status.RCL)
					{
						Status.RCL = false;

						OnRCL("(Y)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						OnMemory("[STO_Y]");
						result = "";
					}
					else result = ",";
					break;

				case 45:	//	F(x)			
					if (Status.shift)
					{
						Status.shift = false;
						// Shifted and unshifted, this key saves a data point. Alpha inserts M, and
						// RCL and STO act on M.
						OnSaveStat();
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

						OnRCL("(M)");
						result = "";
					}
					else if (Status.STO)
					{
						Status.STO = false;
						OnMemory("[STO_M]");
						result = "";
					}
					else
					{
						OnSaveStat();
						result = "";
					}
					break;

				case 50:	//	d/dx			
					if (Status.shift)
					{
						Status.shift = false;
						result ="<M>";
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

				case 51:	//	∫dx			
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
					else result = "8";
					break;

				case 52:	//	^		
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
					else result = "9";
					break;

				case 60:	//	=			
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
					else result = "4";
					break;

				case 61:	//	Prog			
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
					else result = "5";
					break;

				case 62:	//	√			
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
					else result = "6";
					break;

				case 63:	//	x	
					if (Status.shift)
					{
						Status.shift = false;
						result = "[P]";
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

				case 64:	//	÷		
					if (Status.shift)
					{
						Status.shift = false;
						result = "[C]";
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

				case 70:	//	-			
					if (Status.shift)
					{
						Status.shift = false;
						
						// Shift opens the sums menu; key 71 opens the variable menu and key 72 the
						// distribution menu in the same way.
						OnSum();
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
					else result = "1";
					break;

				case 71:	//	Alg			
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
						OnVar();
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

				case 72:	//	CMPLX			
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
						OnDISTR();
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

				case 73:	//	+		
					if (Status.shift)
					{
						Status.shift = false;
						result = "[Pol(]";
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

				case 74:	//	-		
					if (Status.shift)
					{
						Status.shift = false;
						result = "[Rec(]";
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

				case 80:	//	*			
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

				case 81:	//	/	
					if (Status.shift)
					{
						Status.shift = false;
						result = "[Rand#]";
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
					else result = ".";
					break;

				case 82:	//	0		
					if (Status.shift)
					{
						Status.shift = false;
						result = "(pi)";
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
					else result = "E";
					break;

				case 83:	//	.		   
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

				case 84:	//	Ans			
					if (Status.shift)
					{
						Status.shift = false;
						// Shift inserts "%". The plain key inserts nothing, and when reached
						// through ButtonClick, code 84 goes to On84 instead of arriving here.
						result = "%";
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

				//===================
				//===================
				case 13:	//	Menu
					// These codes leave both outputs empty. From ButtonClick, 13 and 40 never
					// reach this method.
					break;

				case 14:	//	Mode	
					break;

				case 15:	//	Equ			
					break;

				case 16:	//	A ⇔ d/c		
					break;

				case 17:	//	(-)		
					break;

				case 18:	//	Blank			
					break;

				case 19:	//	Clr	
					break;

				case 26:	//	STO			
					break;

				case 27:	//	Rel[]			
					break;

				case 28:	//	hyp	
					break;

				case 29:	//	√x	
					break;

				case 36:	//	REG			
					break;

				case 37:	//	SD	
					break;

				case 38:	//	F<->E			
					break;

				case 39:	//	∠	
					break;

				case 40:	//	A			
					break;

				case 41:	//	Sht/Alp	
					break;

				case 46:	//	(-)		
					break;

				case 47:	//	k		
					break;

				case 48:	//	^3		
					break;

				case 49:	//	^		
					break;

				case 65:	//	Backspace		
					break;

				case 66:	//	esc				
					break;

				case 67:	//	left			
					break;

				case 68:	//	up				
					break;

				case 69:	//	down			
					break;

				case 75:	//	Abs			
					break;

				case 76:	//	Int				
					break;

				case 77:	//	Int	/	
					break;

				case 78:	//	Cot			
					break;

				case 79:	//	Rnd		
					break;

				default:
					break;
			}
		}
		
		/// <summary>
		/// The sender is a string: its first character is dropped and the rest is parsed as the key
		/// number. For example, a one-letter prefix followed by "45" yields 45, which OnXX turns
		/// into a save-point.
		/// </summary>
		public static void ButtonClick(object sender, EventArgs e)
		{
			string senderID = (string)sender;
			string btnID = senderID.Substring(1);
			// A remainder that is not numeric makes Convert.ToInt32 throw a FormatException.
			int n = Convert.ToInt32(btnID);

			switch (n)
			{
				case 0:
				{
					OnShift();
					break;
				}
				case 1:
				{
					OnAlpha();
					break;
				}

				case 2:
				{
					OnUp();
					break;
				}
				case 3:
				{
					OnDown();
					break;
				}
				case 4:
				{
					OnLeft();
					break;
				}
				case 5:
				{
					OnRight();
					break;
				}
				case 6:
				{
					OnMode();
					break;
				}
				// Codes 7 to 12 and every code not listed go through OnXX and
				// changeButtonToString.
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				{
					OnXX(n);
					break;
				}
				case 13:
				{
					On13();
					break;
				}
				case 40: //Phim A
				{
					On40();
					break;
				}
				case 53: //Phim Insert
				{
					On53();
					break;
				}
				case 54:
				{
					On54();
					break;
				}
				case 84:
				{
					On84();
					break;
				}
				default:
				{
					OnXX(n);
					break;
				}
			}
		}
	}
}
