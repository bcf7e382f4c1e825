/*
 * Runs one calculator mode as a static key dispatcher. ButtonClick turns each key id into a call
 * that edits the token input in DymMemoryUnknown3, steps unknown3Status through its prompts, or
 * opens a menu. Menus and error boxes take over the keys by swapping Screen.ClickHandler on
 * Form1.OnButtonClick, and they report back through OnReturn handlers that restore the saved edit
 * flag and redraw. The = key evaluates the typed tokens with Eval, stores the value in
 * unknown3Status and moves on through moveNext; an error shows a MsgBox instead. All state is
 * static and shared with Status, Configure and the screen classes, so Init or OnOn must run before
 * keys arrive.
 */
using System;
using MIVIREX.Config;
using MIVIREX.CoreUnknown2;
using MIVIREX.Menu;
using MIVIREX.Exceptions;
using MIVIREX.Memory;
using MIVIREX.IO;
using MIVIREX.CoreUnknown3.InternalProcess;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreUnknown3
{
	/// <summary>
	/// Every member is static, so the mode acts as one shared session, and Init and OnOn reset it.
	/// </summary>
	internal class Unknown3
	{
		/// <summary>
		/// Holds a copy of Status.Edit taken just before a menu takes over the keys (DRG, Conv,
		/// Const, clear or mode menu). The matching OnReturn handler writes it back, so the mode
		/// resumes with the edit state it had before the menu opened.
		/// </summary>
		private static bool Edit;
		/// <summary>
		/// Draws values and number formats on the output row. Init replaces it with a new instance,
		/// and every handler here assumes Init has already run.
		/// </summary>
		public static OutScreenUnknown3 outScreenUnknown3;
		/// <summary>
		/// Holds the current prompt position, its value, and flags such as isShowResult, padUp and
		/// padDown. Init and ClearMem replace it with a new object, which throws away the old
		/// position and values.
		/// </summary>
		public static Unknown3Status unknown3Status;

		/// <summary>
		/// Backing flag for StatusDisp. While it is true, OnLeft and OnRight ignore their keys.
		/// </summary>
		private static bool mStatusDisp = false;

		/// <summary>
		/// Setting the property also shows or hides OutScreen.dispP, so the panel and the flag stay
		/// in step. Init sets it to false through this setter.
		/// </summary>
		public static bool StatusDisp
		{
			get
			{
				return mStatusDisp;
			}
			set
			{
				mStatusDisp = value;

				OutScreen.dispP.Visible = value;
			}
		}
		/// <summary>
		/// Clears the current input and redraws the prompt label for the given position, then the
		/// stored value and the up/down indicators from unknown3Status. It zeroes posInput and
		/// totalInput, so callers use it both to show a new prompt and to throw away typed input
		/// (On53, On54).
		/// </summary>
		private static void DrawTenBien(Unknown3Position name)
		{
			//Xoa cai current
			DymMemoryUnknown3.posInput = 0;
			DymMemoryUnknown3.totalInput = 0;
			// The cursor timer is stopped while the two rows are drawn and restarted afterwards,
			// so no blink tick runs between the two row writes.
			Screen.timerCursor.Enabled = false;

			int[] arrayName;
            
			// Positions x1, x2 and x3 share one label form whose first code is 70, 71 or 72. Every
			// other position gets a two-code label computed from its enum value.
			switch(name)
			{
				case Unknown3Position.x1:
				case Unknown3Position.x2:
				case Unknown3Position.x3:
				{
                    int a = 0;
                    if (name == Unknown3Position.x1) a = 70;
                    else if (name == Unknown3Position.x2) a = 71;
                    else a = 72;
                    // Only slot 0 is overwritten, with a. The other ten codes of the 11-code row
                    // stay as listed.
                    arrayName = new int[] {        0x53,   0x6e,   127,    127,    127,    127,    127,    127,    127,    127,    127,    };
                    arrayName[0] = a;
                    ScreenUnknown3.DrawString(arrayName, 11);
                    arrayName = new int[] {		0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x89,   };
                    OutScreen.DrawString(arrayName,11);
					break;
				}
				default:
				{
                    int b, c;
                    // Worked example: an enum value of 6 gives b = 6 / 4 + 99 = 100 and c = 6 % 4
                    // + 47 = 49. Values 4 to 7 therefore share b = 100 while c runs from 47 to 50.
                    // c goes into slot 0 and b into slot 1.
                    b = (int)name / 4 + 99;
                    c = (int)name % 4 + 47;
                    arrayName = new int[] {		0x3f,   0x3f,   0x70,   127,    127,    127,    127,    127,    127,    127,    127,    };
                    arrayName[0] = c;
                    arrayName[1] = b;
                    ScreenUnknown3.DrawString(arrayName,11);
                    arrayName = new int[] {		0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x88,   0x89,   };
                    OutScreen.DrawString(arrayName,11);
                    break;
				}
			}

			Screen.timerCursor.Enabled = true;

			// Redraws the value held for the current position, so the output row matches the label
			// just drawn.
			outScreenUnknown3.Draw(unknown3Status.popValue);

			// The indicator panels copy unknown3Status.padUp and padDown after every label redraw.
			ScreenUnknown3.UpP.Visible = unknown3Status.padUp;
			ScreenUnknown3.DownP.Visible = unknown3Status.padDown;
		}

		/// <summary>
		/// Starts a new session of this mode. It marks the mode in SystemMemory, replaces the
		/// status and output objects, attaches the blink handler and draws the first prompt. OnOn
		/// detaches the blink handler right before calling this.
		/// </summary>
		public static void Init()
		{
			SystemMemory.modeStatus = ModeStatus.Unknown3;
            
			unknown3Status = new Unknown3Status();
			outScreenUnknown3 = new OutScreenUnknown3();
			// Each call adds one more Tick subscription. Callers that re-enter Init remove it
			// first with -=, which matches delegates by target and method, so a new EventHandler
			// instance removes the earlier one.
			ScreenUnknown3.timerCursor.Tick += new EventHandler(ScreenUnknown3.timerCursor_Tick);
			// Goes through the property so that OutScreen.dispP is hidden as well.
			StatusDisp = false;

			// Must come after the new unknown3Status is created, because the label depends on its
			// popPosition.
			DrawTenBien(unknown3Status.popPosition);

            Screen.eqnP.Visible = true;

            // 313 is also the Mode1 result that SubModeOnReturn answers by calling On54 instead of
            // switching to another mode.
            Configure.InputMode = 313;
		}

        /// <summary>
        /// Zeroes every stored variable of this mode, the shared memory and Ans, and replaces the
        /// status object. It then opens the memory-clear dialog, which owns the keys until it
        /// returns to unknown3MemClear_OnReturn.
        /// </summary>
        public static void ClearMem()
        {
            StaMemoryUnknown3.A = Fraction.num0;
            StaMemoryUnknown3.B = Fraction.num0;
            StaMemoryUnknown3.C = Fraction.num0;
            StaMemoryUnknown3.D = Fraction.num0;
            StaMemoryUnknown3.E = Fraction.num0;
            StaMemoryUnknown3.F = Fraction.num0;
            StaMemoryUnknown3.X = Fraction.num0;
            StaMemoryUnknown3.Y = Fraction.num0;
            StaMemoryUnknown3.M = Fraction.num0;
            Memory.StaMemory.clearMemory();
            StaMemoryUnknown3.Ans = Fraction.num0;
            unknown3Status = new Unknown3Status();


            Unknown3MemClear unknown3MemClear;

            //remove previous onButtonClick & add new one
            unknown3MemClear = new Unknown3MemClear(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(unknown3MemClear.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            // Subscribed after the dialog owns the keys. The dialog's result is read in
            // unknown3MemClear_OnReturn.
            unknown3MemClear.OnReturn += new EventHandler(unknown3MemClear_OnReturn);
        }

        /// <summary>
        /// Only result 0 goes on to On54, which redraws or steps back the prompts as AC does. Any
        /// other result leaves the screen as the dialog left it.
        /// </summary>
        private static void unknown3MemClear_OnReturn(object sender, EventArgs e)
        {
            Unknown3MemClear unknown3MemClear = (Unknown3MemClear)sender;
            int result = unknown3MemClear.result;
            //00:Exit; 01:Yes; 02:No;
            if (result != 0)
                return;

            On54();
        }
      
		/// <summary>
		/// Opens the angle-unit menu over the current input. Status.Edit is saved first because the
		/// menu runs its own key handling, and dRG_OnReturn writes it back.
		/// </summary>
		public static void OnDRG()
		{
            Edit = Status.Edit;
            MIVIREX.Menu.DRG drg;
            drg = new MIVIREX.Menu.DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg.OnReturn += new System.EventHandler(dRG_OnReturn);
		}
		/// <summary>
		/// Restores the edit flag before acting. Result 0 behaves like AC and then shows zero on
		/// the output row. Results 11, 12 and 13 insert a unit token and refresh. Any other result
		/// does nothing more.
		/// </summary>
		private static void dRG_OnReturn(object sender, EventArgs e)
		{
            Status.Edit = Edit;
            DRG drg = (DRG)sender;
			switch(drg.result)
			{
				case 0: //Exit
                    On54();
                    outScreenUnknown3.Draw(Fraction.num0);
					break;
				case 11: //Deg
					DymMemoryUnknown3.addInputString("[fDeg]");
					outScreenUnknown3.refresh();
					break;
				case 12: //Rad
					DymMemoryUnknown3.addInputString("[fRad]");
					outScreenUnknown3.refresh();
					break;
				case 13: //Gra
					DymMemoryUnknown3.addInputString("[fGra]");
					outScreenUnknown3.refresh();
					break;
			}
		}

        /// <summary>
        /// Draws one fixed row of 11 glyph codes on OutScreen, the same length DrawTenBien uses for
        /// its rows.
        /// </summary>
        public static void ClearMode()
        {
            int[] b = { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
            OutScreen.DrawString(b,11);
        }
        /// <summary>
        /// Carries out a clear token that On84 found in the input. [All] clears memory and the mode
        /// row, [MCL] only memory, and [Mode] only the row. Any other string clears neither, but
        /// the workspace reset below still runs.
        /// </summary>
        public static void OnCLR(String st)
        {
            if (st == "[All]")
            {
                // ClearMem also opens the memory-clear dialog, so [All] leaves that dialog owning
                // the keys once the row has been redrawn.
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
            // After any clear, the typed tokens are dropped and editing ends, so the next key
            // starts from a new workspace.
            DymMemoryUnknown3.newWorkSpace();
            DymMemoryUnknown3.totalInput = 0;
            DymMemoryUnknown3.posInput = 0;
            Status.Edit = false;

            
        }

		/// <summary>
		/// Inserts a store or memory token and evaluates it at once through On84, so one key press
		/// both writes and runs the token. An empty token does nothing.
		/// </summary>
		public static void OnMemory(String token)
        {
            if (token == "")
                return;

			//Co 2 loai: M va STO_ hoac M+ va M -
            DymMemoryUnknown3.addInputString(token);

            On84();
		}

		/// <summary>
		/// Inserts a recalled variable token. The edit flag is read before the insert. If the user
		/// was not editing, the token stands alone and is evaluated at once through On84; while
		/// editing, it simply joins the expression.
		/// </summary>
		public static void OnRCL(String st)
        {
            bool evaluate = false;
            if (!Status.Edit)
                evaluate = true;

            DymMemoryUnknown3.addInputString(st);

            if (evaluate)
            {
                On84();
                ScreenUnknown3.arrayE[1].Image = 110;
            }
        }
	
		/// <summary>
		/// Advances unknown3Status to the next prompt or result and redraws. If moveDown throws, a
		/// MsgBox opens and the method returns without redrawing. MathError and OverflowException
		/// give a math error, ArgError an argument error, and SyntaxError or any other exception a
		/// syntax error. Every box returns to msg_OnReturn_moveNext.
		/// </summary>
		public static void moveNext()
		{
			MsgBox msg ;
		
			try
			{
				unknown3Status.moveDown();
			}
			catch(MathError)
			{
				// Same handover as for the menus: the box is built with the active handler, then
				// the handler is swapped so only the box receives keys.
				msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_moveNext);
				return;
			}
			catch(ArgError)
			{
				msg = new MsgBox(Screen.ClickHandler, MsgType.ArgError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_moveNext);
				return;
			}
			catch(SyntaxError)
			{
				msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_moveNext);
				return;
			}
			catch(System.OverflowException)
			{
				msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_moveNext);
				return;
			}
			catch
			{
				msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_moveNext);
				return;
			}
		
			// Reached only when moveDown returned normally.
			DrawTenBien(unknown3Status.popPosition);
			outScreenUnknown3.Draw(unknown3Status.popValue);
		}

		/// <summary>
		/// Handles the boxes opened by moveNext and On54. Results 1, 2 and 3 each restart the
		/// prompt sequence and redraw the first label; result 1 also sets the indicators again. Any
		/// other result leaves the status untouched.
		/// </summary>
		public static void msg_OnReturn_moveNext(object sender, EventArgs e)
		{
			MsgBox msg =(MsgBox)sender;
			switch(msg.result)
			{
				case 1: //Goto Setup
				{
					unknown3Status.restart();
					DrawTenBien(unknown3Status.popPosition);

					ScreenUnknown3.UpP.Visible = unknown3Status.padUp;
					ScreenUnknown3.DownP.Visible = unknown3Status.padDown;
					break;
				}
				case 2://Ok
				case 3://Exit
				{
					unknown3Status.restart();
					DrawTenBien(unknown3Status.popPosition);

					break;
				}		
			}
		}


		/// <summary>
		/// Modifiers are checked in the order shift, alpha, RCL, STO, and the first one set is
		/// consumed. Shift opens the conversion menu; alpha, RCL and STO are only cancelled. With
		/// no modifier the constant menu opens. Both menus hand back a token string, which is
		/// inserted into the input.
		/// </summary>
		public static void On13()
		{
            if (Status.shift)
            {
                Status.shift = false;
                Edit = Status.Edit;
                MIVIREX.Menu.Conv conv;
                conv = new MIVIREX.Menu.Conv(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(conv.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                conv.OnReturn += new System.EventHandler(conv1_OnReturn);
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
            else
            {
                Edit = Status.Edit;
                MIVIREX.Menu.Const constt;
                constt = new MIVIREX.Menu.Const(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(constt.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                constt.OnReturn += new EventHandler(const1_OnReturn);
            }
		}
		/// <summary>
		/// Restores the edit flag, then inserts the chosen conversion token and refreshes the
		/// output row.
		/// </summary>
		private static void conv1_OnReturn(object sender, EventArgs e)
		{
            Status.Edit = Edit;
            MIVIREX.Menu.Conv conv = (MIVIREX.Menu.Conv)sender;
            DymMemoryUnknown3.addInputString(conv.stResult);
			outScreenUnknown3.refresh();
		}
		
		/// <summary>
		/// Same as conv1_OnReturn, for the constant menu's stResult.
		/// </summary>
		public static void const1_OnReturn(object sender, EventArgs e)
		{
            Status.Edit = Edit;
            MIVIREX.Menu.Const constt = (MIVIREX.Menu.Const)sender;
            DymMemoryUnknown3.addInputString(constt.stResult);
            outScreenUnknown3.refresh();
        }
        
        /// <summary>
        /// Sets up the RCL or STO prefix for the next key and does nothing while the unit is off.
        /// Shift toggles STO and clears RCL; no modifier toggles RCL and clears STO. After either
        /// branch at most one of the two is set. Alpha is only cancelled.
        /// </summary>
        public static void On40()
        {
            if (!Status.On)
                return;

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
        /// Ignored while editing. With shift it calls DrawEngUp, with no modifier DrawEngDown;
        /// alpha is only cancelled, with no redraw.
        /// </summary>
        public static void On41()
        {
            //STO<< >> -> Modify to Eng
            if (Status.Edit)
                return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else if (Status.shift)
            {
                Status.shift = false;
                outScreenUnknown3.DrawEngUp();
            }
            else outScreenUnknown3.DrawEngDown();
            
        }
        /// <summary>
        /// Shift toggles insert mode and alpha is cancelled. Otherwise one token is removed through
        /// removeInputString.
        /// </summary>
        public static void On53()
        {
            //CA-DEL
            if (!Status.On)
                return;

            //Insert
            if (Status.shift)
            {
                Status.Insert = !Status.Insert;
                Status.shift = false;
                return;
            }

            if (Status.alpha)
            {
                Status.alpha = false;
                return;
            }
            else
            {
                DymMemoryUnknown3.removeInputString();

                // When the last token is gone, the prompt label is drawn again together with the
                // stored value, so an emptied line falls back to the prompt view.
                if (DymMemoryUnknown3.totalInput == 0)
                    DrawTenBien(unknown3Status.popPosition);
            }
        }
        /// <summary>
        /// While editing, this discards the typed input by redrawing the current prompt, and
        /// Status.Edit stays set. Otherwise it steps the status. From a shown result it calls
        /// moveDown until results are no longer shown; from a prompt it calls moveUpLightly until
        /// popPosition is a1; then it redraws. Both loops end only when unknown3Status reaches
        /// those states.
        /// </summary>
        public static void On54()
        {
            //AC
            if (Status.Edit)
            {
                DrawTenBien(unknown3Status.popPosition);
            }
            else
            {
                try
                {
                
                    if (unknown3Status.isShowResult)
                    {
                        //A1, A2, A3
                        while (unknown3Status.isShowResult)
                            unknown3Status.moveDown(); //Restart
                    }
                    else
                    {
                        while (unknown3Status.popPosition != Unknown3Position.a1)
                            unknown3Status.moveUpLightly(); //Move to A1
                    }
                
                    DrawTenBien(unknown3Status.popPosition);
                    outScreenUnknown3.Draw(unknown3Status.popValue);
                }
                catch(MathError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_moveNext);
                }
            }
        }
        /// <summary>
        /// Handles the = key. Outside editing with shift set, only shift is cancelled. While a
        /// result is shown, a clear token in the input runs OnCLR, and otherwise the next prompt or
        /// result follows. Outside editing it moves on. While editing with no alpha or shift, the
        /// input is evaluated and stored. While editing with alpha or shift set, nothing happens.
        /// </summary>
        public static void On84()
        {
            if (!Status.On)
                return;

            if ( !Status.Edit && Status.shift )
            {
                Status.shift = false;
            }
            else if (unknown3Status.isShowResult)
            {
               

                // findCLR scans the first totalInput tokens. When it finds a clear token, the
                // first token is passed to OnCLR, which acts only on [All], [MCL] and [Mode].
                if (Eval.findCLR(DymMemoryUnknown3.inputStringUnknown3, DymMemoryUnknown3.totalInput))
                {
                    OnCLR(DymMemoryUnknown3.inputStringUnknown3[0]);

                }
                else moveNext();
            }

            else if (!Status.Edit)
            {
                moveNext();
            }
            else if(!Status.alpha && !Status.shift)
            {
                Fraction value;
                MsgBox msg;

                try
                {
                    //Kiem tra coi tren man hinh nhap lieu co xuat hien mot chuoi ky tu la [CLR*]??
                    if (Eval.findCLR(DymMemoryUnknown3.inputStringUnknown3, DymMemoryUnknown3.totalInput))
                    {
                        // Returning here skips evaluation. OnCLR has already reset the input and
                        // ended editing.
                        OnCLR(DymMemoryUnknown3.inputStringUnknown3[0]);
                        return;//Xong mat
                    }

                    //Neu khong phai la [CLR*] thi mo[=]binh thuong
                    value = Eval.EvalString(DymMemoryUnknown3.inputStringUnknown3, DymMemoryUnknown3.totalInput);

                    // Hands the evaluated value to unknown3Status. The input is cleared below only
                    // after this and the evaluation both succeed.
                    unknown3Status.store(value); //Move to RunOut mode
                }
                catch(MathError)
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch(ArgError)
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.ArgError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch(SyntaxError)
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (System.OverflowException)
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }


                // Counts are zeroed and Edit cleared before moveNext. The next prompt therefore
                // starts with an empty line, and a further = steps instead of evaluating.
                DymMemoryUnknown3.totalInput = 0;
                DymMemoryUnknown3.posInput = 0;
                Status.Edit = false;

                moveNext();
            }
            
        }


		/// <summary>
		/// Handles the boxes opened by an evaluation error. Result 1 runs AC, refreshes the
		/// stored-input view and sets the indicators. Results 2 and 3 return to editing and redraw
		/// the input and stored-input views so the expression can be corrected, with zero on the
		/// output row.
		/// </summary>
		public static void msg_OnReturn_84(object sender, EventArgs e)
		{
			MsgBox msg =(MsgBox)sender;
			switch(msg.result)
			{
				case 1: //Goto Setup
				{
					On54(); //Wipe All, Restart
					
					ScreenUnknown3.inputArrayUnknown3_OnChange(new object(),new EventArgs());
		

					ScreenUnknown3.UpP.Visible = unknown3Status.padUp;
					ScreenUnknown3.DownP.Visible = unknown3Status.padDown;
					break;
				}
				case 2://Ok
				case 3://Exit
				{
					Status.Edit=true;
                    ScreenUnknown3.inputScreenUnknown3_OnChange(new object(), new EventArgs());
					ScreenUnknown3.inputArrayUnknown3_OnChange(new object(),new EventArgs());

					outScreenUnknown3.Draw(Fraction.num0);
					

					break;
				}		

			}
		}

		#region OnXX case 10..79
		/// <summary>
		/// Handles every key id that ButtonClick does not route elsewhere. The key is turned into
		/// at most two tokens, which are inserted in order. For example, key 22 outside editing
		/// with no modifier gives (Ans) then [x²], so the square applies to the last answer. Keys
		/// that act directly return empty strings, and nothing is inserted.
		/// </summary>
		public static void OnXX(int btnID)
		{
            String st = "", st2 = "";
            changeButtonToString(btnID, ref st, ref st2);
            if (st != "")
            {
                DymMemoryUnknown3.addInputString(st);
            }
            if (st2 != "")
            {
                DymMemoryUnknown3.addInputString(st2);
            }

			
		}
		#endregion

		#region On...
		/// <summary>
		/// Toggles shift and always drops alpha, so these two keys never leave both flags set.
		/// Ignored while off.
		/// </summary>
		public static void OnShift()
		{

			if(!Status.On)
				return;
			
			Status.shift = !Status.shift;

			if(Status.alpha)
				Status.alpha = false;
        }
        /// <summary>
        /// Toggles alpha and clears shift. Ignored while off.
        /// </summary>
        public static void OnAlpha()
		{
            if (!Status.On)
                return;

            Status.alpha = !Status.alpha;

			Status.shift = false;
        }
        /// <summary>
        /// Works only outside editing. The light move is called without a try block, unlike
        /// moveDown in moveNext. The label redraw also zeroes the input counts.
        /// </summary>
        public static void OnUp()
        {
            if (Status.Edit)
                return;

            unknown3Status.moveUpLightly(); //Diff from Down
            DrawTenBien(unknown3Status.popPosition);
        }
        /// <summary>
        /// Mirror of OnUp, using moveDownLightly.
        /// </summary>
        public static void OnDown()
        {
            if (Status.Edit)
                return;

            unknown3Status.moveDownLightly();
            DrawTenBien(unknown3Status.popPosition);
        }
		/// <summary>
		/// Outside editing, the first press recalls the stored expression into the input and starts
		/// editing with the cursor at the end. During editing it moves the cursor one token left,
		/// never below 0. Ignored while the status panel is shown or the unit is off.
		/// </summary>
		public static void OnLeft()
		{
			if(StatusDisp)
				return;

			if(!Status.On)
				return;

			if(!Status.Edit)
			{
				//Edit
                Fraction npH = Fraction.num0;
                //User push listInput to inputArray
                DymMemoryUnknown3.inputArrayUnknown3.pop(ref DymMemoryUnknown3.inputStringUnknown3, ref npH, ref DymMemoryUnknown3.totalInput, ref StaMemoryUnknown3.DisplayDo);
				
				// The token cursor and the screen cursor are both placed at the end, so they start
				// in step.
				DymMemoryUnknown3.posInput = DymMemoryUnknown3.totalInput;
				ScreenUnknown3.inputScreenUnknown3.posCursor = ScreenUnknown3.inputScreenUnknown3.n;

				ScreenUnknown3.inputScreenUnknown3.refreshAdd();

				Status.Edit = true;

                //Neu co thi on ON() de cap nhat lai
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
				return;
			}
			else
			{
				//Move
				if(DymMemoryUnknown3.posInput > 0)
				{
					DymMemoryUnknown3.posInput --;
					ScreenUnknown3.inputScreenUnknown3.moveLeft();
				}
				return;
			}
		}
		/// <summary>
		/// Same as OnLeft, except that starting an edit puts the cursor at the start, and a press
		/// during editing moves one token right, never past totalInput.
		/// </summary>
		public static void OnRight()
		{
			if(StatusDisp)
				return;

			if(!Status.On)
				return;

			if(!Status.Edit)
			{
				//Edit
                Fraction npH = Fraction.num0;
                //User push listInput to inputArray
                DymMemoryUnknown3.inputArrayUnknown3.pop(ref DymMemoryUnknown3.inputStringUnknown3, ref npH, ref DymMemoryUnknown3.totalInput, ref StaMemoryUnknown3.DisplayDo);
				
				DymMemoryUnknown3.posInput = 0;
				ScreenUnknown3.inputScreenUnknown3.posCursor = 0;

				ScreenUnknown3.inputScreenUnknown3.refreshAdd();

				Status.Edit = true;

                //Neu co thi on ON() de cap nhat lai
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
				return;
			}
			else
			{
				//Move
				if(DymMemoryUnknown3.posInput < DymMemoryUnknown3.totalInput)
				{
					DymMemoryUnknown3.posInput ++;
					ScreenUnknown3.inputScreenUnknown3.moveRight();
				}
				return;
			}
		}

		/// <summary>
		/// Power-on reset. All key modifiers are dropped, the input array and token buffer are
		/// replaced, the counts are zeroed and editing begins. Only then are the screen rebuilt and
		/// Init run.
		/// </summary>
		public static void OnOn()
		{
			
			//Clear Dinh Dang
			if(Status.shift)
				Status.shift = false;
			if(Status.alpha)
				Status.alpha = false;
			if(Status.Hyp)
				Status.Hyp = false;
			if(Status.RCL)
				Status.RCL = false;
			if(Status.STO)
				Status.STO = false;
			
			// The new input array has no subscribers, so its OnChange must be hooked to the screen
			// again.
			DymMemoryUnknown3.inputArrayUnknown3 =  new InputArrayUnknown3();
            DymMemoryUnknown3.inputArrayUnknown3.OnChange += new EventHandler(ScreenUnknown3.inputArrayUnknown3_OnChange);
            // 79 is the same token capacity that SubModeOnReturn gives every other mode's buffer.
            DymMemoryUnknown3.inputStringUnknown3 = new String[79];

			DymMemoryUnknown3.totalInput = 0;
			DymMemoryUnknown3.posInput = 0;

			Status.Edit = true;
            
			ScreenUnknown3.InitScreen();
			ScreenUnknown3.inputScreenUnknown3.reNew();
			// Detaching the blink handler here balances the one Init adds next, so repeated
			// power-ons leave a single subscription.
			ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


            Init();
		}

		/// <summary>
		/// Opens the mode menu, or the clear menu when shift is set. Every modifier except shift is
		/// dropped first; shift is kept because it chooses the menu. The panels are hidden and
		/// Configure.sleep is called, and both return handlers call Configure.wakeup and show eqnP
		/// again.
		/// </summary>
		public static void OnMode()
		{
			//Clear Dinh Dang
			Status.alpha = false;
			Status.Hyp = false;
			Status.RCL = false;
			Status.STO = false;

            ScreenUnknown3.eqnP.Visible = false;
			outScreenUnknown3.iP.Visible = false;
			outScreenUnknown3.riP.Visible = false;
			
			Configure.sleep();
			
			// Shift with Mode opens the clear menu instead of the mode menu. Both branches
			// save Status.Edit.
			if(Status.shift)
			{
				Status.shift = false;
				Edit = Status.Edit;
				Unknown3ChooseCLR unknown3ChooseCLR;
				unknown3ChooseCLR = new Unknown3ChooseCLR(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(unknown3ChooseCLR.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                unknown3ChooseCLR.OnReturn += new System.EventHandler(unknown3ChooseCLR_OnReturn);
			}
			else
			{
                Edit = Status.Edit;
                Mode1 mode1;
                mode1 = new Mode1(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode1.OnReturn += new System.EventHandler(Mode1_OnReturn);
			}
		}
        /// <summary>
        /// Result 0 acts like AC and shows zero. Results 11, 12 and 13 insert [MCL], [Mode] or
        /// [All]; a later = finds that token with findCLR and passes it to OnCLR.
        /// </summary>
        private static void unknown3ChooseCLR_OnReturn(object sender, EventArgs e)
		{
            ScreenUnknown3.eqnP.Visible = true;
			Configure.wakeup();

            Status.Edit = Edit;
			Unknown3ChooseCLR mode = (Unknown3ChooseCLR)sender;
			switch(mode.result)
			{
                case 0: //Exit
                    On54();
                    outScreenUnknown3.Draw(Fraction.num0);
                break;
                case 11: //MCL
					DymMemoryUnknown3.addInputString("[MCL]");
					outScreenUnknown3.refresh();
                break;
                case 12: //Mode
					DymMemoryUnknown3.addInputString("[Mode]");
					outScreenUnknown3.refresh();
                break;
                case 13: //Clr
					DymMemoryUnknown3.addInputString("[All]");
					outScreenUnknown3.refresh();
                break;
			}
		}

        /// <summary>
        /// Undoes what OnMode did before the menu opened, then lets SubModeOnReturn act on the
        /// chosen entry.
        /// </summary>
        public static void Mode1_OnReturn(object sender, EventArgs e)
		{
			Configure.wakeup();

            ScreenUnknown3.eqnP.Visible = true;

            Mode1 mode = (Mode1)sender;
			SubModeOnReturn(mode.result);
        }

		/// <summary>
		/// Acts on a Mode1 result. 0 restores the previous edit state and redraws; 1 and 313 stay
		/// in this mode and run AC. 11, 12, 21, 220 to 225, 23, 312, 322, 323, 33 and 34 switch to
		/// another mode. 41 to 43 set Configure.Mode, and 51 to 53 and the 6xx codes only restore
		/// and redraw. Unlisted results do nothing.
		/// </summary>
		public static void SubModeOnReturn(int result)
		{
			
			switch(result)
			{
				case 0: 
                {
                    Status.Edit = Edit;

                    // Refreshes the stored-input view and then the label, redrawing what the menu
                    // covered.
                    ScreenUnknown3.inputArrayUnknown3_OnChange(new object(), new EventArgs());
                    DrawTenBien(unknown3Status.popPosition);

                    ScreenUnknown3.UpP.Visible = unknown3Status.padUp;
                    ScreenUnknown3.DownP.Visible = unknown3Status.padDown;
                    break;
				}
                case 1: 
                {
                    On54();

                    break;
				}
				// Every mode switch follows the same order. Hide this mode's panels, detach its
				// blink handler and hand the keys to the target's ButtonClick. Then rebuild the
				// target's screen and static memory, give it a new input array with its OnChange
				// hooked, a 79-slot buffer, zero counts and editing on, and finally call the
				// target's Init.
				case 11:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    // The current handler is removed before the new one is added, so this mode
                    // stops receiving key presses.
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreComp.Comp.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreComp.ScreenComp.InitScreen();
                    CoreComp.InternalProcess.StaMemoryComp.Init();
                    CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                    CoreComp.DymMemoryComp.inputArrayComp.OnChange += new EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);
                    CoreComp.DymMemoryComp.inputStringComp = new String[79];

                    CoreComp.DymMemoryComp.totalInput = 0;
                    CoreComp.DymMemoryComp.posInput = 0;

                    Status.Edit = true;

                    CoreComp.ScreenComp.inputScreenComp.reNew();
                    CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreComp.Comp.Init();
					break;
                }
                case 12:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreCMPLX.Cmplx.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreCMPLX.ScreenCmplx.InitScreen();
                    CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new CoreCMPLX.InputArrayCmplx();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange);
                    CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new String[79];

                    CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                    CoreCMPLX.DymMemoryCmplx.posInput = 0;

                    Status.Edit = true;

                    CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
                    CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreCMPLX.Cmplx.Init();
					break;
                }
				case 21:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreSD.Sd.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreSD.ScreenSd.InitScreen();
                    CoreSD.InternalProcess.StaMemorySd.Init();
                    CoreSD.DymMemorySd.inputArraySd = new CoreSD.InputArraySd();
                    CoreSD.DymMemorySd.inputArraySd.OnChange += new EventHandler(CoreSD.ScreenSd.inputArraySd_OnChange);
                    CoreSD.DymMemorySd.inputStringSd = new String[79];

                    CoreSD.DymMemorySd.totalInput = 0;
                    CoreSD.DymMemorySd.posInput = 0;

                    Status.Edit = true;

                    CoreSD.ScreenSd.inputScreenSd.reNew();
                    CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreSD.Sd.Init();
					break;
                }
				// Results 220 to 224 share one branch. The offset passed to Reg.Init runs from 0
				// to 4; for example, 222 gives 2.
				case 220:
				case 221:
				case 222:
				case 223:
				case 224:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreREG.Reg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreREG.ScreenReg.InitScreen();
                    CoreREG.InternalProcess.StaMemoryReg.Init();
                    CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
                    CoreREG.DymMemoryReg.inputArrayReg.OnChange += new EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange);
                    CoreREG.DymMemoryReg.inputStringReg = new String[79];

                    CoreREG.DymMemoryReg.totalInput = 0;
                    CoreREG.DymMemoryReg.posInput = 0;

                    Status.Edit = true;

                    CoreREG.ScreenReg.inputScreenReg.reNew();
                    CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    //result - 220 = RegType
                    CoreREG.Reg.Init(result - 220);
					break;
                }
                // 225 switches to the RegQ mode, whose Init takes no type argument.
                case 225:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreREGQ.RegQ.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreREGQ.ScreenRegQ.InitScreen();
                    CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new CoreREGQ.InputArrayRegQ();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += new EventHandler(CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange);
                    CoreREGQ.DymMemoryRegQ.inputStringRegQ = new String[79];

                    CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    CoreREGQ.DymMemoryRegQ.posInput = 0;

                    Status.Edit = true;

                    CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                    CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreREGQ.RegQ.Init();
                    break;
                }
                case 23:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreBase.Base.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreBase.ScreenBase.InitScreen();
                    CoreBase.InternalProcess.StaMemoryBase.Init();
                    CoreBase.DymMemoryBase.inputArrayBase = new CoreBase.InputArrayBase();
                    CoreBase.DymMemoryBase.inputArrayBase.OnChange += new EventHandler(CoreBase.ScreenBase.inputArrayBase_OnChange);
                    CoreBase.DymMemoryBase.inputStringBase = new String[79];

                    CoreBase.DymMemoryBase.totalInput = 0;
                    CoreBase.DymMemoryBase.posInput = 0;

                    Status.Edit = true;

                    CoreBase.ScreenBase.inputScreenBase.reNew();
                    CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreBase.Base.Init();
                    break;
                }
                case 312:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown2.Unknown2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreUnknown2.ScreenUnknown2.InitScreen();
                    CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();
                    CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new CoreUnknown2.InputArrayUnknown2();
                    CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new EventHandler(CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);
                    CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new String[79];

                    CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                    CoreUnknown2.DymMemoryUnknown2.posInput = 0;

                    Status.Edit = true;

                    CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
                    CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreUnknown2.Unknown2.Init();
                    break;
                }
				// 313 is the InputMode value Init sets. No mode is rebuilt for it; only AC runs.
				case 313:
                {
                    On54();
					break;
                }
				case 322:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreDegree2.Degree2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreDegree2.ScreenDegree2.InitScreen();
                    CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new CoreDegree2.InputArrayDegree2();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange);
                    CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new String[79];

                    CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    CoreDegree2.DymMemoryDegree2.posInput = 0;

                    Status.Edit = true;

                    CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                    CoreDegree2.ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreDegree2.Degree2.Init();
					break;
                }
				case 323:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreDegree3.Degree3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreDegree3.ScreenDegree3.InitScreen();
                    CoreDegree3.InternalProcess.StaMemoryDegree3.Init();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new CoreDegree3.InputArrayDegree3();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += new EventHandler(CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange);
                    CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new String[79];

                    CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    CoreDegree3.DymMemoryDegree3.posInput = 0;

                    Status.Edit = true;

                    CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
                    CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreDegree3.Degree3.Init();
					break;
                }
                case 33:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreMAT.Mat.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreMAT.ScreenMat.InitScreen();
                    CoreMAT.InternalProcess.StaMemoryMat.Init();
                    CoreMAT.DymMemoryMat.inputArrayMat = new CoreMAT.InputArrayMat();
                    CoreMAT.DymMemoryMat.inputArrayMat.OnChange += new EventHandler(CoreMAT.ScreenMat.inputArrayMat_OnChange);
                    CoreMAT.DymMemoryMat.inputStringMat = new String[79];

                    CoreMAT.DymMemoryMat.totalInput = 0;
                    CoreMAT.DymMemoryMat.posInput = 0;

                    Status.Edit = true;

                    CoreMAT.ScreenMat.inputScreenMat.reNew();
                    CoreMAT.ScreenMat.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreMAT.Mat.Init();
                    break;
                }
                case 34:
                {
                    ScreenUnknown3.eqnP.Visible = false;
                    outScreenUnknown3.iP.Visible = false;
                    outScreenUnknown3.angleP.Visible = false;
                    outScreenUnknown3.riP.Visible = false;

                    ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreVCT.Vct.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreVCT.ScreenVct.InitScreen();
                    CoreVCT.InternalProcess.StaMemoryVct.Init();
                    CoreVCT.DymMemoryVct.inputArrayVct = new CoreVCT.InputArrayVct();
                    CoreVCT.DymMemoryVct.inputArrayVct.OnChange += new EventHandler(CoreVCT.ScreenVct.inputArrayVct_OnChange);
                    CoreVCT.DymMemoryVct.inputStringVct = new String[79];

                    CoreVCT.DymMemoryVct.totalInput = 0;
                    CoreVCT.DymMemoryVct.posInput = 0;

                    Status.Edit = true;

                    CoreVCT.ScreenVct.inputScreenVct.reNew();
                    CoreVCT.ScreenVct.timerCursor.Tick -= new EventHandler(ScreenUnknown3.timerCursor_Tick);


                    CoreVCT.Vct.Init();
                    break;
                }
				// After changing Configure.Mode, the current prompt or solution is redrawn with its
				// value, so the change shows at once.
				case 41:
				{
					Configure.Mode = 1; 
                    
                    // The saved edit flag is restored before the redraw, so the refreshed input
                    // view matches the state the menu interrupted.
                    Status.Edit = Edit;
                    
					ScreenUnknown3.inputArrayUnknown3_OnChange(new object(),new EventArgs());

					DrawTenBien(unknown3Status.popPosition);

					break;
				}
				case 42:
				{	
					Configure.Mode = 2;

                    Status.Edit = Edit;
                    
					ScreenUnknown3.inputArrayUnknown3_OnChange(new object(),new EventArgs());

					DrawTenBien(unknown3Status.popPosition);

					break;
				}
				case 43:
				{
                    Configure.Mode = 3;

                    Status.Edit = Edit;

					ScreenUnknown3.inputArrayUnknown3_OnChange(new object(),new EventArgs());

					DrawTenBien(unknown3Status.popPosition);

					break;
				}
				// These results change nothing here. The handler only restores the edit flag,
				// refreshes the stored-input view and redraws the label.
				case 51:
				case 52:
				case 53:
				{
                    Status.Edit = Edit;
                    
					ScreenUnknown3.inputArrayUnknown3_OnChange(new object(),new EventArgs());

					DrawTenBien(unknown3Status.popPosition);
					

					break;
				}
				// The 6xx results get the same restore-and-redraw treatment as 51 to 53.
				case 610:
				case 611:
				case 620:
				case 621:
				case 630:
				case 631:
                case 640:
                case 641:
                {
                    Status.Edit = Edit;

                    ScreenUnknown3.inputArrayUnknown3_OnChange(new object(), new EventArgs());

                    DrawTenBien(unknown3Status.popPosition);
                    break;

                }
			}
		}//SubModeOnReturn

        /// <summary>
        /// Turns a key id and the modifier flags into at most two tokens, result first and st
        /// second; both are cleared on entry. Most cases test shift, alpha, RCL, STO and then no
        /// modifier, and the first flag found is cleared even when the key gives no token. Some
        /// keys act directly instead of returning text. Ids with no case leave both strings empty.
        /// </summary>
        public static void changeButtonToString(int btnID, ref String result, ref String st)
		{
			result = "";
            st = "";
			switch(btnID)
			{
				case 10:
				{
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha= false;
						result="(=)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
					}
					else if(Status.STO)
					{
						Status.STO = false;
					}
					else  result = ""; // Do not self				
					break;
				}
				case 11:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="(:)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
					}
					else if(Status.STO)
					{
						Status.STO = false;
					}
					else  result = "[S(]"; 

					break;
				}
				case 12:
				{
					// Outside editing, a postfix operator is preceded by (Ans) so it applies to
					// the previous answer. For example, shift then 12 outside editing gives (Ans)
					// and then [!].
					if(Status.shift)
					{
						Status.shift = false;
						if(!Status.Edit)
						{
							result="(Ans)";
							st="[!]";
						}
						else result="[!]";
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
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else result = "[^-1]";
					break;
				}
				case 20:
				{
					if(Status.shift)
					{
						Status.shift = false;
						// While editing, shift on this key is consumed and the method returns with
						// both strings empty. Outside editing it redraws the result through
						// DrawABCDC.
						if(Status.Edit)
							return;
						
						outScreenUnknown3.DrawABCDC();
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
					else if(Status.Edit)
					{
						result="[/]";
					}
					else
					{
						// Outside editing, the plain key redraws the shown result with
						// DrawThapPhanPhanSo instead of inserting [/].
						outScreenUnknown3.DrawThapPhanPhanSo();
					}
					break;
				}
				case 21:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="[cuberoot]";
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
                    else result = "[sqrt]";
					break;
				}
				case 22:
				{
					if(Status.shift)
					{
						Status.shift = false;
						if(!Status.Edit)
						{
							result="(Ans)";
							st="[x³]";
						}
						else result="[x³]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else if(!Status.Edit)
					{
						result="(Ans)";
						st="[x²]";
					}
					else result="[x²]";
					break;
				}
				case 23:
				{
					if(Status.shift)
					{
						Status.shift = false;
						if(!Status.Edit)
						{
							result="(Ans)";
							st="[root]";
						}
						else result="[root]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else if(!Status.Edit)
					{
						result="(Ans)";
						st="[^]";
					}
					else result = "[^]";
					break;
				}
				case 24:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result = "[10^]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}	
					else result = "[lg]";
					break;
				}
				case 25:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result = "[e^]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(e)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}	
					else result = "[ln]";
					break;
				}
				case 30:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(A)";
					}
					else if(Status.RCL)
					{
						// RCL and STO act at once through OnRCL and OnMemory, which insert their
						// own token and may evaluate it. result stays empty, so OnXX inserts
						// nothing more.
						Status.RCL = false;
						OnRCL("(A)");
						result="";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result="";
						OnMemory("[STO_A]");
					}
					else result = "-";
					break;
				}
				case 31:
				{
					// Shift outside editing redraws the result and leaves the case early. Shift
					// during editing is cleared and falls through to the checks below, so with no
					// other flag it inserts [degree], the same as the plain key.
					if(Status.shift)
					{
						Status.shift = false;
						if(!Status.Edit)
						{
                            outScreenUnknown3.DrawDegreeThapPhan();
                            result = "";
							break;
						}
					}
					if(Status.alpha)
					{
						Status.alpha = false;
						result = "(B)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(B)");
						result="";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result="";
						OnMemory("[STO_B]");
                        result = "";
					}
					else if(Status.Edit)
					{
						result="[degree]";
					}
					else
					{
                        outScreenUnknown3.DrawDegreeThapPhan();
                        result = "";
					}
					break;
				}
				case 32:
				{
					// Shift toggles Hyp but does not clear shift, so shift still applies to the
					// next key. Shift, 32, 33 reaches key 33's Hyp branch with shift still set and
					// gives [arcsinh]. ButtonClick keeps Hyp alive after this key.
					if(Status.shift)
					{
						Status.Hyp = !Status.Hyp;
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(C)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(C)");
						result="";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result="";
						OnMemory("[STO_C]");
					}
					else 
					{
						Status.Hyp = !Status.Hyp;
						result = "";
					}
					break;
				}
				case 33:
				{
					// Hyp is tested before shift, so a pending Hyp makes this key a hyperbolic
					// function and shift only picks its inverse. Hyp is cleared once it is used.
					if(Status.Hyp)
					{
						Status.Hyp = false;
						if(Status.shift)
						{
							Status.shift = false;
							result="[arcsinh]";
						}
						else result="[sinh]";
					}
					else if(Status.shift)
					{
						Status.shift = false;
						result = "[arcsin]";	
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(D)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(D)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_D]");
					}
					else  result = "[sin]";
                    break;
				}
				case 34:
				{
					// Same Hyp-first order as key 33.
					if(Status.Hyp)
					{
						Status.Hyp = false;
						if(Status.shift)
						{
							Status.shift = false;
							result="[arccosh]";
						}
						else result="[cosh]";
					}
					else if(Status.shift)
					{
						Status.shift = false;
						result = "[arccos]";	
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(E)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(E)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_E]");
					}
					else  result = "[cos]";
                    break;
				}
                case 35:
                {
                    if (Status.Hyp)
                    {
                        Status.Hyp = false;
                        if (Status.shift)
                        {
                            Status.shift = false;
                            result = "[arctanh]";
                        }
                        else result = "[tanh]";
                    }
                    else if (Status.shift)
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
                }
				case 42:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result = "(";
					break;
				}
				case 43:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="(X)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(X)");
						result="";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result="";
						OnMemory("[STO_X]");
					}
					else result = ")";
					break;
				}
				case 44:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result=";";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="(Y)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(Y)");
						result="";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						OnMemory("[STO_Y]");
						result="";
					}
					else result=",";
					break;
				}
				case 45:
				{
					// Shift applies [M-] to the shared memory directly, without inserting a token.
					// The plain key instead goes through OnMemory, which inserts [M+] and
					// evaluates it.
					if(Status.shift)
					{
						Status.shift = false;
						StaMemory.memoryM("[M-]");
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="(M)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(M)");
						result="";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						OnMemory("[STO_M]");
						result="";
					}
					else  {OnMemory("[M+]"); result="";}
					break;
				}
				case 50:
				{
					// Keys 50 to 52, 60 to 62 and 70 to 72 follow one pattern. The plain key
					// inserts its digit, and shift inserts a token in angle brackets instead.
					if(Status.shift)
					{
						Status.shift = false;
						result="<M>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
				}
				case 51:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<G>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result="8";
					break;
				}
				case 52:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<T>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else result="9";
					break;
				}
                case 60:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<micro>";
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
                }
				case 61:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<m>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else result="5";
					break;
				}
				case 62:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<k>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result="6";
					break;
				}
				case 63:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="[P]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
				}
				case 64:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="[C]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result="[:]";
					break;
				}
				case 70:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<f>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else result="1";
					break;
				}
				case 71:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<p>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result="2";
					break;
				}
				case 72:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="<n>";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result="3";
					break;
				}
				case 73:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="[Pol(]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result="[+]";
					break;
				}
				case 74:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="[Rec(]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
				}
				case 80:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else result="0";
					break;
				}
				case 81:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="(Rand)";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else  result=".";
					break;
				}
				case 82:
				{
					if(Status.shift)
					{
						Status.shift = false;
						result="(pi)";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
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
					else result="E";
					break;
				}
				case 83:
				{
					// Shift opens the angle-unit menu through OnDRG, which returns no token. The
					// plain key inserts (Ans).
					if(Status.shift)
					{
						Status.shift = false;
						OnDRG();
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result="(Ans)";
					break;
				}
				case 84:
				{
					// Only shift gives a token for this key; the plain key and the other modifiers
					// give nothing.
					if(Status.shift)
					{
						Status.shift = false;
						result="%";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result="";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else result="";
					break;
				}				
			}
		}//OnchangeButtonTo

		/// <summary>
		/// Entry point for key presses while this mode owns the keys. The sender is a string whose
		/// first character is dropped and whose remainder is parsed as the key id; for example, a
		/// sender of "k53" gives 53 and goes to On53. A remainder that is not a number makes
		/// Convert.ToInt32 throw. Keys with their own handler are routed directly, and all others
		/// go through OnXX.
		/// </summary>
		public static void ButtonClick(Object sender, EventArgs e)
		{
			String Content = (String)sender;
			
			String numString = Content.Substring(1);

			int btnID = Convert.ToInt32(numString);
            switch (btnID)
            {
                case 00: OnShift(); break;
                case 01: OnAlpha(); break;
                case 02: OnUp(); break;
                case 03: OnDown(); break;
                case 04: OnLeft(); break;
                case 05: OnRight(); break;
                case 06: OnMode(); break;
                case 07: OnOn(); break;
                case 13: On13(); break;
                case 40: On40(); break;
                case 41: On41(); break;
                case 53: On53(); break;
                case 54: On54(); break;
                case 84: On84(); break;
                default: OnXX(btnID); break;

            }
			
        
			// Hyp lasts for one further key. Any key except shift (00) and key 32, which toggles
			// Hyp, clears it after being handled, so keys 33 to 35 have already read it by then.
			if(Status.Hyp &&
				btnID != 00 &&  
				btnID != 32)
			{
				Status.Hyp = false;
			}

		}//ButtonClick

		#endregion
    }
}
