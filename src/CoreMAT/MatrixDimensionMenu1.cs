namespace MIVIREX.CoreMAT
{
	using System;
	using MIVIREX.Exceptions;
	using MIVIREX.Config;
	using MIVIREX.Memory;
	using MIVIREX.CoreMAT.InternalProcess;
	using MIVIREX.Menu;
	using MIVIREX.CoreComp.InternalProcess;
	using MIVIREX.DisplayScreen;

	internal class MatrixDimensionMenu1
	{
		public int result;
		public int MatrixID;
		public System.EventHandler previousHanlder;
		public event System.EventHandler OnReturn;
		public OutScreenMat outScreenMat;
		static bool Edit;

        /// <summary>
        /// Opens the size entry prompt for matrix MatrixID, stops the cursor blink and shows zero
        /// until input arrives. The caller's handler is kept so it can be put back on exit.
        /// </summary>
        public MatrixDimensionMenu1(EventHandler handler, int _MatrixID)
        {
            MatrixID = _MatrixID;
			previousHanlder = handler;
			Screen.timerCursor.Enabled = false;			
			// The fourth entry depends on MatrixID, so the prompt differs per matrix. Keep this
			// array in step with the copy in On53, which redraws the same prompt when input is
			// emptied.
			int[] numArr; numArr = new int[] {
				(int)'!', (int)'/', (int)'B', 21 + MatrixID, (int)'v', (int)';', (int)'s', (int)'<', (int)'i', (int)'\x007f', (int)'<', (int)'p'};
			// The count passed must equal the array length.
			Screen.DrawString(numArr, 12);
            outScreenMat = new OutScreenMat();
            outScreenMat.Draw(Fraction.num0);
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is a key code string such as "x53": the first character is dropped and
            // the rest parsed as a number, so a sender that is not a string, or whose tail is not
            // an integer, throws here.
            string objst = (string)sender;
            string sid = objst.Substring(1);
			int id = Convert.ToInt32(sid);
			// Shift plus this key opens the matrix menu and consumes the shift; without it, the
			// key falls to OnXX like any other code.
			if(id == (int)'<' && Status.shift)
			{
				Status.shift = false;
				OnMatrixMenu();
			}
			else
			switch(id)
			{
				case 0:
					OnShift();
					break;
				case 1:
					OnAlpha();
					break;
				case 2:
					OnUp();
					break;
				case 3:
					OnDown();
					break;
				case 4:
					OnLeft();
					break;
				case 5:
					OnRight();
					break;
				case 6:
					break;
				case (int)'\x000d':
					On13();
					break;
				case (int)'(':
					On40();
					break;
				case (int)'5':
					On53();
					break;
				case (int)'6':
					On54();
					break;
				case (int)'T':
					On84();
					break;
				default:
					OnXX(id);
					break;
			}
        }

        /// <summary>
        /// Hands control back to the caller with a result code. The caller reads result inside
        /// OnReturn, so it must be set before the event is raised.
        /// </summary>
        public void returnResult(int returnResult)
        {
			result = returnResult;
			// The current handler is removed before the field is replaced. Otherwise the old
			// delegate would stay on Form1.OnButtonClick and both menus would get every key.
			Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
			// The prompt stopped the cursor timer; it must run again once the caller takes over.
			Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Same exit as returnResult with result 0, which every OnReturn handler in this file
        /// treats as leaving the menu.
        /// </summary>
        public void On54()
        {
			result = 0;
			Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

		public void On71()
		{
		}

		public void On72()
		{
		}

        /// <summary>
        /// Saves the edit flag in the static field before the submenu can change it; each return
        /// handler restores Status.Edit from it first.
        /// </summary>
        public void OnMatrixMenu()
        {
			Edit = Status.Edit;
			// The submenu gets the current handler so it can restore it when it returns.
			MatrixMenu1 matrixMenu1 = new MatrixMenu1(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(matrixMenu1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            matrixMenu1.OnReturn += new EventHandler(matrixMenu1_OnReturn);
        }

        /// <summary>
        /// Opens the angle-unit menu the same way; dRG_OnReturn restores Status.Edit and adds the
        /// chosen mark to the entry.
        /// </summary>
        public void OnDRG()
        {
			Edit = Status.Edit;
			DRG drg1 = new DRG(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg1.OnReturn += new EventHandler(dRG_OnReturn);
        }

        public void dRG_OnReturn(object sender, EventArgs e)
        {
            DRG drg1 = (DRG)sender;
			Status.Edit = Edit;
			switch (drg1.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				case 11:
					DymMemoryMat.addInputString("[fDeg]");
					outScreenMat.refresh();
					break;
				case 12:
					DymMemoryMat.addInputString("[fRad]");
					outScreenMat.refresh();
					break;
				case 13:
					DymMemoryMat.addInputString("[fGra]");
					outScreenMat.refresh();
					break;
			}
        }

        /// <summary>
        /// Result codes: 0 leaves, 11 to 13 open further menus, 21 and 22 add a determinant or
        /// transpose token to the input. Other codes do nothing.
        /// </summary>
        public void matrixMenu1_OnReturn(object sender, EventArgs e)
        {
            MatrixMenu1 matrixMenu1 = (MatrixMenu1)sender;
			Status.Edit = Edit;
			switch (matrixMenu1.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				case 11:
					Edit = Status.Edit;
					MatrixDimMenu matrixDimMenu = new MatrixDimMenu(Screen.ClickHandler);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(matrixDimMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					matrixDimMenu.OnReturn += new EventHandler(matrixDimMenu_OnReturn);
					break;

				case 12:
					Edit = Status.Edit;
                    MatrixDimMenu matrixChooseMenu = new MatrixDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(matrixChooseMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixChooseMenu.OnReturn += new EventHandler(matrixChooseMenu_OnReturn);
					break;
				case 13:
					Edit = Status.Edit;
					MatrixChooseView matrixChooseView = new MatrixChooseView(Screen.ClickHandler);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(matrixChooseView.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					matrixChooseView.OnReturn += new EventHandler(matrixChooseView_OnReturn);
					break;
				
				case 21:
					DymMemoryMat.addInputString("[det]");
					outScreenMat.refresh();
					break;
				
				case 22:
					DymMemoryMat.addInputString("[trn]");
					outScreenMat.refresh();
					break;
			}
			
        }

		/// <summary>
		/// Results 11 to 14 map to matrix indexes 0 to 3; for example 13 gives 2 and appends
		/// "MATC". Any other non-zero result appends an empty string.
		/// </summary>
		private void matrixChooseView_OnReturn(object sender, EventArgs e)
		{
			MatrixChooseView matrixChooseView = (MatrixChooseView)sender;
			Status.Edit = Edit;
			if(matrixChooseView.result == 0)
			{
				On54();
				outScreenMat.Draw(Fraction.num0);
			}else
			{
				int matId = matrixChooseView.result - 11;
				string str = "";
				switch(matId)
				{
					case 0:
						str = "MATA";
						break;
					case 1:
						str = "MATB";
						break;
					case 2:
						str = "MATC";
						break;
					case 3:
						str = "MATD";
						break;
				}
				DymMemoryMat.addInputString(str);
				outScreenMat.refresh();
			}
		}

        /// <summary>
        /// The result minus 11 is the chosen matrix index, e.g. 12 gives 1. A matrix whose
        /// Dimension is below 11 raises a dimension error box instead of opening the editor.
        /// </summary>
        private void matrixChooseMenu_OnReturn(object sender, EventArgs e)
        {
			MatrixDimMenu matrixDimMenu = (MatrixDimMenu)sender;
			Status.Edit = Edit;
			int MatID = matrixDimMenu.result - 11;
			if(StaMemoryMat.PopMatrix(MatID).Dimension < 11)
			{
				// buoc phai dimension
				MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_84);
			}else switch(matrixDimMenu.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				default:
                    MatrixEditMenu matrixEditMenu = new MatrixEditMenu(Screen.ClickHandler, matrixDimMenu.result - 11);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(matrixEditMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixEditMenu.OnReturn += new EventHandler(matrixEditMenu_OnReturn);
					break;					
			}
        }

        /// <summary>
        /// Codes 11, 12 and 13 pick matrix 0, 1 or 2 and open a size prompt for it. Codes outside
        /// these and 0 leave this menu waiting.
        /// </summary>
        private void matrixDimMenu_OnReturn(object sender, EventArgs e)
        {
			MatrixDimMenu matrixDimMenu = (MatrixDimMenu)sender;
			Status.Edit = Edit;
			int matrixId = 0;
			MatrixDimensionMenu matrixDimensionMenu;
			switch(matrixDimMenu.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				case 11:
					Edit = Status.Edit;
					 matrixId = 0;
					matrixDimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, matrixId);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(matrixDimensionMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					matrixDimensionMenu.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn);
					break;

				case 12:
					Edit = Status.Edit;
					 matrixId = 1;
					matrixDimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, matrixId);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(matrixDimensionMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					matrixDimensionMenu.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn);
					break;
				case 13:
					Edit = Status.Edit;
					matrixId = 2;
					matrixDimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, matrixId);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(matrixDimensionMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					matrixDimensionMenu.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn);
					break;
			}		
        }
		
		/// <summary>
		/// A non-zero result means sizes were accepted. DimMatrix must run before the editor opens
		/// so the editor sees the new size.
		/// </summary>
		private void matrixDimensionMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixDimensionMenu matrixDimensionMenu = (MatrixDimensionMenu)sender;
			Status.Edit = Edit;
			switch(matrixDimensionMenu.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				default:
					StaMemoryMat.DimMatrix(matrixDimensionMenu.MatrixID, matrixDimensionMenu.hang, matrixDimensionMenu.cot);

                    MatrixEditMenu matrixEditMenu = new MatrixEditMenu(Screen.ClickHandler, matrixDimensionMenu.MatrixID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(matrixEditMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixEditMenu.OnReturn += new EventHandler(matrixEditMenu_OnReturn);
					break;
			}
			
		}

        /// <summary>
        /// Result 0 leaves the matrix mode; 1 reopens the matrix menu, which saves the edit flag
        /// again.
        /// </summary>
        private void matrixEditMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixEditMenu matrixEditMenu = (MatrixEditMenu)sender;
			switch (matrixEditMenu.result)
			{
				case 0:
					On54();
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.Draw(Fraction.num0);
					break;
				case 1:
					OnMatrixMenu();
					break;
			}
        }

		private void matrixViewMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixViewMenu matrixViewMenu = (MatrixViewMenu)sender;	
			Status.Edit = Edit;
			switch (matrixViewMenu.result)
			{
				case 0:	//ac
					On54();
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.Draw(Fraction.num0);
					break;
			}
		}

		/// <summary>
		/// Opens the constant list; the chosen constant's token is appended when it returns.
		/// </summary>
		public void On13()
		{
			Edit = Status.Edit;
			MIVIREX.Menu.Const constmenu = new MIVIREX.Menu.Const(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(constmenu.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			constmenu.OnReturn += new EventHandler(const1_OnReturn);
		}

		public void const1_OnReturn(object sender, EventArgs e) 
		{
			Status.Edit = Edit;
			MIVIREX.Menu.Const constmenu = (MIVIREX.Menu.Const)sender;
			DymMemoryMat.addInputString(constmenu.stResult);
			outScreenMat.refresh();
		}

		/// <summary>
		/// Shift turns STO on or off and always clears RCL; the plain key flips RCL and always
		/// clears STO, so the two are never both set after this key. With alpha on, the press only
		/// clears alpha.
		/// </summary>
		public void On40()
		{
			if(!Status.On)
				return;
			if (Status.alpha)
				Status.alpha = false;
			else
				if (Status.shift)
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
		/// Shift toggles insert mode, alpha is just cleared; otherwise one input item is deleted.
		/// </summary>
		public void On53()
		{
			if(!Status.On)
				return;
			if (Status.shift)
			{
				Status.Insert = !Status.Insert;
				Status.shift = false;
			}
			else
				if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
			{
				DymMemoryMat.removeInputString();
				// When the last item goes, the initial prompt is drawn again as in the
				// constructor, with the cursor timer stopped.
				if (DymMemoryMat.totalInput == 0)
				{
					Screen.timerCursor.Enabled = false;
					int[] numArr; numArr = new int[] {
						(int)'!', (int)'/', (int)'B', 21 + MatrixID, (int)'v', (int)';', (int)'s', (int)'<', (int)'i', (int)'\x007f', (int)'<', (int)'p'};
					Screen.DrawString(numArr, 12);
					outScreenMat = new OutScreenMat();
					outScreenMat.Draw(Fraction.num0);
				}
			}
		}

        /// <summary>
        /// Checks the entered size. Only works while editing; shift outside editing is just
        /// cleared.
        /// </summary>
        public void On84()
        {
			if(!Status.On)
				return;
            if(!Status.Edit && Status.shift)
            {
                Status.shift = false;
				return;
            }

            if(!Status.Edit)
                return;

            if(!Status.alpha && !Status.shift)
            {
                try
                {
                    // The input is evaluated as an expression, so sizes may be typed as
                    // expressions as long as they give 2 or 3.
                    Matrix matrix = CoreMAT.InternalProcess.Eval.EvalEqual(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput);
					// Anything where n is not 1, or whose value is not exactly 2 or 3, is a
					// dimension error.
					if(matrix.n == 1)
					{
						Fraction ret = Matrix.TryParseToFraction(matrix);
						if(ret == (Fraction)2.0 || ret == (Fraction)3.0)
						{
							// Adds 10 to the accepted size: 2 gives 12, 3 gives 13. The caller
							// reads the code from result.
							int result = Convert.ToInt32(ret.TuSo) + 10;
							returnResult(result);
						}
						else throw new DimError();
					}
					else throw new DimError();
                }
                catch (MathError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                }
                catch (SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                }
                catch (DimError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                }
                catch (OverflowException)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                }
            }
        }

        /// <summary>
        /// Box result 1 leaves the prompt. Results 2 and 3 return to editing and redraw both the
        /// input and the result area so the user can correct the entry.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    On54();
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
                    break;
                case 2:
                case 3:
                    Status.Edit = true;
                    ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.Draw(Fraction.num0);
                    break;
            }

        }

        /// <summary>
        /// Shift and alpha do not stay on together: turning to shift clears alpha, and OnAlpha
        /// clears shift.
        /// </summary>
        public void OnShift()
        {
			if(!Status.On)
				return;
            Status.shift = !Status.shift;
            if (Status.alpha)
                Status.alpha = false;

        }

        public void OnAlpha()
        {
            if(!Status.On)
                return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
			
        }

        /// <summary>
        /// Up and down have no effect here; both only return early in any case.
        /// </summary>
        public void OnUp()
        {
            if (Status.Edit && DymMemoryMat.totalInput != 0)
				return;
        }

        public void OnDown()
        {
            if (Status.Edit && DymMemoryMat.posInput != 0)
				return;
        }

        /// <summary>
        /// Outside editing, the last stored entry is popped back into the input with the cursor at
        /// its end, and editing starts.
        /// </summary>
        public void OnLeft()
        {
			if(!Status.On)
				return;
            if (!Status.Edit)
            {
                Matrix temp = Matrix.num0;
                DymMemoryMat.inputArrayMat.pop(ref DymMemoryMat.inputStringMat, ref temp, ref DymMemoryMat.totalInput, ref StaMemoryMat.DisplayDo);
                DymMemoryMat.posInput = DymMemoryMat.totalInput;
                ScreenMat.inputScreenMat.posCursor = ScreenMat.inputScreenMat.n;
                ScreenMat.inputScreenMat.refreshAdd();
                Status.Edit = true;
				// Edit is already true, so these calls take the cursor branch and do not recurse
				// further.
				if(Configure.Eng)
				{
					OnLeft();
					OnRight();
				}
            }
            else if (DymMemoryMat.posInput > 0)
            {
                DymMemoryMat.posInput--;
                ScreenMat.inputScreenMat.moveLeft();
            }
        }

        public void OnRight()
        {
			if(!Status.On)
				return;
            // Like OnLeft, but the cursor is put at the start of the popped entry.
            if (!Status.Edit)
            {
                Matrix temp = Matrix.num0;
                DymMemoryMat.inputArrayMat.pop(ref DymMemoryMat.inputStringMat, ref temp, ref DymMemoryMat.totalInput, ref StaMemoryMat.DisplayDo);
                
                DymMemoryMat.posInput = 0;
                ScreenMat.inputScreenMat.posCursor = 0;
                ScreenMat.inputScreenMat.refreshAdd();
                Status.Edit = true;
				if(Configure.Eng)
				{
					OnLeft();
					OnRight();
				}
            }
            else
                if (DymMemoryMat.posInput < DymMemoryMat.totalInput)
            {
                DymMemoryMat.posInput++;
                ScreenMat.inputScreenMat.moveRight();
            }
        }

        /// <summary>
        /// result is added before st, so a key pressed outside editing yields "(Ans)" followed by
        /// its operator; for example key 22 gives "(Ans)" then "[x²]".
        /// </summary>
        public void OnXX(int btnID)
        {
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            // Any handled key turns the cursor blink back on, even when no token is produced.
            Screen.timerCursor.Enabled = true;
            if (result != "")
            {
                DymMemoryMat.addInputString(result);
            }
            if (st != "")
            {
                DymMemoryMat.addInputString(st);
            }
        }

        /// <summary>
        /// Maps a key code and the modifier state to up to two tokens. Only the first active state
        /// is consumed per press, in the order shift, alpha, RCL, STO; e.g. with shift and RCL both
        /// on, one press clears shift and RCL stays. Codes without a case give no token.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            // Both outputs start empty so a key with no mapping adds nothing in OnXX.
            result = "";
            st = "";
            switch (btnID)
            {
                case 10:
                    if (Status.shift)
                    {
                        Status.shift = false;
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(=)";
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
                case 11:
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
                    else
                    {
                        break;
                    }
                    break;
                case 12:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // Outside editing, the operator applies to the previous answer, so "(Ans)"
                        // is emitted first.
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else
                            result = "[!]";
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
                case 20:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // With shift while editing, the method returns at once; the display-form
                        // change is only done on a shown result.
                        if (Status.Edit)
                            return;
                        outScreenMat.DrawABCDC();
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
                        result = "[/]";
                    }
                    else
                    {
                        outScreenMat.DrawThapPhanPhanSo();
                    }
                    break;
                case 21:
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
                    {
                        Status.RCL = false;
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "[sqrt]";
                    break;
                case 22:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else result = "[x³]";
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
                case 23:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else result = "[root]";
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
                case 24:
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
                case 25:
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
                case 30:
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
                        result = "(A)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "-";
                    break;
                case 31:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(B)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "(B)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        result = "";
                    }
                    else if (Status.Edit)
                    {
                        result = "[degree]";
                    }
                    else
                    {
                        outScreenMat.DrawDegreeThapPhan();
                       result = "";
                    }
                    break;
                case 32:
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
                        result = "(C)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;
                case 33:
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
                        result = "(D)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[sin]";
                    break;
                case 34:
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
                        result = "(E)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[cos]";
                    break;
                case 35:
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
                        result = "(F)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[tan]";
                    break;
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
                case 43:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[abs]";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(X)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "(X)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = ")";
                    break;
                case 44:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(Y)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "(Y)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = ",";
                    break;
                case 45:
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                        result = "(M)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;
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
                case 74:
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
                case 81:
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
                case 82:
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
                case 84:
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case 13:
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

	}
}
