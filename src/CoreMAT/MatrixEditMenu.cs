using MIVIREX.CoreMAT.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using MIVIREX.Input;
using System;

namespace MIVIREX.CoreMAT
{
    internal class MatrixEditMenu
    {
        public int result;

        public int MatrixID;

        public int rowMatrix;

        public int colMatrix;

        public int iMatrix;

        public int jMatrix;

        public bool isEdit;

        public EventHandler previousHanlder;

        private EventHandler er;

        private bool Edit;

        public OutScreenMat outScreenMat;

        public event EventHandler OnReturn
        {
            add
            {
                this.er = (EventHandler)Delegate.Combine(this.er, value);
            }
            remove
            {
                this.er = (EventHandler)Delegate.Remove(this.er, value);
            }
        }

        /// <summary>
        /// Reads the matrix dimensions once. Both m and n must be at least 1, because the
        /// navigation code divides and takes remainders by them. A zero throws
        /// DivideByZeroException on the first move.
        /// </summary>
        public MatrixEditMenu(EventHandler handler, int _MatrixID)
        {
            this.MatrixID = _MatrixID;
            this.previousHanlder = handler;
            // Editing always starts at the top-left cell with Edit off, so the first screen shows
            // a stored value.
            this.iMatrix = 0;
            this.jMatrix = 0;
            this.isEdit = false;
            this.outScreenMat = Mat.outScreenMat;
            // rowMatrix and colMatrix are cached here. A later size change through the dimension
            // menu does not update them.
            this.rowMatrix = StaMemoryMat.PopMatrix(this.MatrixID).m;
            this.colMatrix = StaMemoryMat.PopMatrix(this.MatrixID).n;
            this.DrawijMatrix();
        }

        /// <summary>
        /// Draws the header for the current cell and its stored value, and resets the input
        /// counters, so leftover typed input never carries over to another cell.
        /// </summary>
        private void DrawijMatrix()
        {
            DymMemoryMat.totalInput = 0;
            DymMemoryMat.posInput = 0;
            // Eleven display codes. Entries 3–5 are filled below from the matrix number and the
            // zero-based row and column. The trailing 127 entries fill the rest of the line.
            int[] codes = new int[]
			{
				33, 
				47, 
				66, 
				0, 
				0, 
				0, 
				127, 
				127, 
				127, 
				127, 
				127
			};
            codes[3] = 21 + this.MatrixID;
            codes[4] = 99 + this.iMatrix;
            codes[5] = 99 + this.jMatrix;
            ScreenMat.DrawString(codes, 11);
            this.outScreenMat.Draw(StaMemoryMat.PopMatrix(this.MatrixID).array[this.iMatrix][this.jMatrix]);
            // The arrow indicators show which neighbours exist. On a 1x1 matrix all four are
            // hidden.
            ScreenMat.UpP.Visible = (this.iMatrix != 0);
            ScreenMat.DownP.Visible = (this.iMatrix != this.rowMatrix - 1);
            ScreenMat.padLeftP.Visible = (this.jMatrix != 0);
            ScreenMat.padRightP.Visible = (this.jMatrix != this.colMatrix - 1);
        }

        /// <summary>
        /// Opens the constants menu. Edit is saved first because the menu may change it, and
        /// const1_OnReturn restores it before adding the chosen constant.
        /// </summary>
        public void On13()
        {
            this.Edit = Memory.Status.Edit;
            Menu.Const constMenu = new Menu.Const(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(constMenu.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            constMenu.OnReturn += new EventHandler(this.const1_OnReturn);
        }

        public void const1_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = this.Edit;
            Menu.Const constMenu = (Menu.Const)sender;
            // The constant's text is added to the current input, and then the output area is
            // refreshed.
            DymMemoryMat.addInputString(constMenu.stResult);
            this.outScreenMat.refresh();
        }

        /// <summary>
        /// Opens the angle-unit menu the same way, and dRG_OnReturn restores Edit before adding
        /// the chosen mark. AC in the menu leaves the editor.
        /// </summary>
        public void OnDRG()
        {
            this.Edit = Memory.Status.Edit;
            Menu.DRG drgMenu = new Menu.DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drgMenu.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drgMenu.OnReturn += new EventHandler(this.dRG_OnReturn);
        }

        public void dRG_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = this.Edit;
            Menu.DRG drgMenu = (Menu.DRG)sender;
            switch (drgMenu.result)
            {
                case 0:
                    this.On54();
                    OutScreen.Draw(0.0);
                    break;
                case 11:
                    DymMemoryMat.addInputString("[fDeg]");
                    this.outScreenMat.refresh();
                    break;
                case 12:
                    DymMemoryMat.addInputString("[fRad]");
                    this.outScreenMat.refresh();
                    break;
                case 13:
                    DymMemoryMat.addInputString("[fGra]");
                    this.outScreenMat.refresh();
                    break;
            }
        }

        /// <summary>
        /// RCL and STO are never left on together. Shift+key toggles STO and clears RCL. The plain
        /// key toggles RCL and clears STO. Alpha only cancels itself.
        /// </summary>
        public void On40()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
                return;
            }
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Memory.Status.STO = !Memory.Status.STO;
                Memory.Status.RCL = false;
                return;
            }
            Memory.Status.STO = false;
            Memory.Status.RCL = !Memory.Status.RCL;
        }

        /// <summary>
        /// Shift toggles Insert, alpha only cancels itself, and the plain key deletes at the
        /// cursor.
        /// </summary>
        public void On53()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            if (Memory.Status.shift)
            {
                Memory.Status.Insert = !Memory.Status.Insert;
                Memory.Status.shift = false;
                return;
            }
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
                return;
            }
            DymMemoryMat.removeInputString();
        }

        /// <summary>
        /// Leaves the editor with result 0. The previous click handler is restored and OnReturn is
        /// raised. With shift, the calculator is also switched off and the input screen renewed,
        /// but the exit still goes ahead.
        /// </summary>
        public void On54()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
                return;
            }
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Memory.Status.On = false;
                ScreenMat.inputScreenMat.reNew();
            }
            // Edit is forced on so the screen the caller returns to starts in input mode.
            if (!Memory.Status.Edit)
            {
                Memory.Status.Edit = true;
            }
            this.result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            // The handler is wrapped around previousHanlder.Invoke. Removing it later needs this
            // same stored instance, which is why Screen.ClickHandler is always reassigned before
            // the += call.
            Screen.ClickHandler = new EventHandler(this.previousHanlder.Invoke);
            Form1.OnButtonClick += Screen.ClickHandler;
            // The cursor timer was not running while cells were shown, so it is started again for
            // the screen being returned to.
            Screen.timerCursor.Enabled = true;
            if (this.er != null)
            {
                EventArgs args = new EventArgs();
                this.er(this, args);
            }
        }

        public void On84()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            // Outside Edit, shift only clears itself and does not move to another cell.
            if (!Memory.Status.Edit && Memory.Status.shift)
            {
                Memory.Status.shift = false;
                return;
            }
            // Outside Edit, the key steps to the next cell in row-major order and wraps to the
            // first cell. Example for a 2x3 matrix at (1,2): index = 1*3+2+1 = 6, 6 % 6 = 0,
            // giving (0,0).
            if (!Memory.Status.Edit)
            {
                int index = this.iMatrix * this.colMatrix + this.jMatrix + 1;
                index %= this.rowMatrix * this.colMatrix;
                this.iMatrix = index / this.colMatrix;
                this.jMatrix = index % this.colMatrix;
                this.DrawijMatrix();
                return;
            }
            if (!Memory.Status.alpha && !Memory.Status.shift)
            {
                // Insert mode is turned off before evaluation, so a later edit starts in overwrite
                // mode.
                Memory.Status.Insert = false;
                try
                {
                    // When the input starts with an operator that needs a left operand, "(Ans)" is
                    // appended first so the expression can be evaluated.
                    if (AddAfter.Check(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput))
                    {
                        DymMemoryMat.addInputString("(Ans)");
                    }
                    // Only element [0][0] of the result is stored. The expression is treated as a
                    // scalar for this one cell.
                    Matrix matrix = Eval.EvalEqual(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput);
                    StaMemoryMat.SaveMatrix(this.MatrixID, matrix.array[0][0], this.iMatrix, this.jMatrix);
                    // The input joins the history before DrawijMatrix draws the next cell's marks.
                    DymMemoryMat.newWorkSpace();
                    // Edit is cleared before moving on, so DrawijMatrix shows the next cell's
                    // stored value instead of the input line.
                    Memory.Status.Edit = false;
                    int index = this.iMatrix * this.colMatrix + this.jMatrix + 1;
                    index %= this.rowMatrix * this.colMatrix;
                    this.iMatrix = index / this.colMatrix;
                    this.jMatrix = index % this.colMatrix;
                    this.DrawijMatrix();
                }
                catch (MathError)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(this.msg_OnReturn_84);
                    return;
                }
                catch (SyntaxError)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(this.msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(this.msg_OnReturn_84);
                    return;
                }
                catch (Exception)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(this.msg_OnReturn_84);
                    return;
                }
                // Reached only after a successful store, because every catch returns. The
                // input is cleared so the next cell starts with empty input.
                DymMemoryMat.totalInput = 0;
                DymMemoryMat.posInput = 0;
                Memory.Status.Edit = false;
            }
        }

        /// <summary>
        /// Result 1 leaves the editor through On54. Results 2 and 3 go back into Edit with the same
        /// input. Both input views are redrawn and the output is set to zero, so the failed value
        /// is not shown.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            Menu.MsgBox msg = (Menu.MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    this.On54();
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
                    break;
                case 2:
                case 3:
                    Memory.Status.Edit = true;
                    ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
                    this.outScreenMat.Draw(Fraction.num0);
                    break;
            }
        }

        /// <summary>
        /// Saves Edit before the menu takes over. matrixMenu1_OnReturn and matrixDimMenu_OnReturn
        /// restore it.
        /// </summary>
        public void OnMatrixMenu()
        {
            this.Edit = Memory.Status.Edit;
            MatrixMenu1 matrixMenu = new MatrixMenu1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(matrixMenu.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            matrixMenu.OnReturn += new EventHandler(this.matrixMenu1_OnReturn);
        }

        public void matrixMenu1_OnReturn(object sender, EventArgs e)
        {
            MatrixMenu1 matrixMenu = (MatrixMenu1)sender;
            Memory.Status.Edit = this.Edit;
            // Result 0 leaves the editor and clears the main output. Result 11 opens the dimension
            // menu. Any other result returns with no further action, while the menu's click
            // handler remains the one it set.
            switch (matrixMenu.result)
            {
                case 0:
                    this.On54();
                    OutScreen.Draw(0.0);
                    break;
                case 11:
                    {
                        MatrixDimMenu dimMenu = new MatrixDimMenu(Screen.ClickHandler);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(dimMenu.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        dimMenu.OnReturn += new EventHandler(this.matrixDimMenu_OnReturn);
                        break;
                    }
            }
        }

        private void matrixDimMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixDimMenu dimMenu = (MatrixDimMenu)sender;
            Memory.Status.Edit = this.Edit;
            int index = 0;
            // Results 11, 12 and 13 open the dimension menu for matrix index 0, 1 and 2
            // respectively.
            switch (dimMenu.result)
            {
                case 0:
                    this.On54();
                    OutScreen.Draw(0.0);
                    break;
                case 11:
                    {
                        index = 0;
                        MatrixDimensionMenu dimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, index);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(dimensionMenu.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        dimensionMenu.OnReturn += new EventHandler(this.matrixDimensionMenu_OnReturn);
                        break;
                    }
                case 12:
                    {
                        index = 1;
                        MatrixDimensionMenu dimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, index);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(dimensionMenu.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        dimensionMenu.OnReturn += new EventHandler(this.matrixDimensionMenu_OnReturn);
                        break;
                    }
                case 13:
                    {
                        index = 2;
                        MatrixDimensionMenu dimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, index);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(dimensionMenu.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        dimensionMenu.OnReturn += new EventHandler(this.matrixDimensionMenu_OnReturn);
                        break;
                    }
            }
        }

        /// <summary>
        /// Returning from the dimension menu does nothing here. The cached rowMatrix and colMatrix
        /// are not reread.
        /// </summary>
        private void matrixDimensionMenu_OnReturn(object sender, EventArgs e)
        {
        }

        public void OnXX(int btnID)
        {
            string st = "";
            string result = "";
            // The arguments are passed in the opposite order to the parameter names: the method's
            // "result" lands in the local st, and its "st" lands in the local result. Outside
            // Edit, shift+button 22 gives st="(Ans)" and result="[x³]", so "(Ans)" is inserted
            // first and "[x³]" after it.
            this.changeButtonToString(btnID, ref st, ref result);
            // An empty string means the key produced no input, for example when it only cleared a
            // modifier. Skipping it keeps the input count unchanged.
            if (st != "")
            {
                DymMemoryMat.addInputString(st);
            }
            if (result != "")
            {
                DymMemoryMat.addInputString(result);
            }
        }

        /// <summary>
        /// Shift toggles, and any pending alpha is cancelled, so the two are never active together.
        /// </summary>
        public void OnShift()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            Memory.Status.shift = !Memory.Status.shift;
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
        }

        /// <summary>
        /// Alpha toggles and always clears shift.
        /// </summary>
        public void OnAlpha()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            Memory.Status.alpha = !Memory.Status.alpha;
            Memory.Status.shift = false;
        }

        /// <summary>
        /// Outside Edit, left moves to the previous column and wraps within the same row. Adding
        /// colMatrix keeps the value non-negative: column 0 of 3 becomes (0+3-1)%3 = 2. In Edit,
        /// left moves the input cursor and stops at 0.
        /// </summary>
        public void OnLeft()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            if (!Memory.Status.Edit)
            {
                this.jMatrix = (this.jMatrix + this.colMatrix - 1) % this.colMatrix;
                this.DrawijMatrix();
                return;
            }
            if (DymMemoryMat.posInput > 0)
            {
                DymMemoryMat.posInput--;
                ScreenMat.inputScreenMat.moveLeft();
            }
        }

        /// <summary>
        /// Outside Edit, right wraps to column 0 after the last column. In Edit, the cursor stops
        /// at totalInput, one past the last token.
        /// </summary>
        public void OnRight()
        {
            if (!Memory.Status.On)
            {
                return;
            }
            if (!Memory.Status.Edit)
            {
                this.jMatrix = (this.jMatrix + 1) % this.colMatrix;
                this.DrawijMatrix();
                return;
            }
            if (DymMemoryMat.posInput < DymMemoryMat.totalInput)
            {
                DymMemoryMat.posInput++;
                ScreenMat.inputScreenMat.moveRight();
            }
        }

        /// <summary>
        /// Row moves use the same wrapping as column moves and act only outside Edit. In Edit these
        /// keys do nothing.
        /// </summary>
        public void OnUp()
        {
            if (!Memory.Status.Edit)
            {
                this.iMatrix = (this.iMatrix + this.rowMatrix - 1) % this.rowMatrix;
                this.DrawijMatrix();
            }
        }

        public void OnDown()
        {
            if (!Memory.Status.Edit)
            {
                this.iMatrix = (this.iMatrix + 1) % this.rowMatrix;
                this.DrawijMatrix();
            }
        }

        /// <summary>
        /// Opens the mode menu. Edit is saved so that cases 41–43 can restore it after only the
        /// configuration changes.
        /// </summary>
        public void OnMode()
        {
            this.Edit = Memory.Status.Edit;
            Menu.Mode1 mode = new Menu.Mode1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(mode.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            mode.OnReturn += new EventHandler(this.Mode1_OnReturn);
        }

        public void Mode1_OnReturn(object sender, EventArgs e)
        {
            Menu.Mode1 mode = (Menu.Mode1)sender;
            // Results 1 and 33 leave the editor and clear the main output. The other mode codes,
            // COMP (11) included, go through Mat.SubModeOnReturn, which leaves matrix mode.
            // 41–43 set Config.Configure.Mode; they, cancel (0) and the display set-up codes stay
            // in this editor and redraw its own view.
            switch (mode.result)
            {
                case 1:
                    this.On54();
                    OutScreen.Draw(0.0);
                    break;
                case 33:
                    this.On54();
                    OutScreen.Draw(0.0);
                    break;
                case 11:
                case 12:
                case 21:
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                case 225:
                case 23:
                case 312:
                case 313:
                case 322:
                case 323:
                case 34:
                    // The other modes are entered the way matrix mode itself enters them.
                    Mat.SubModeOnReturn(mode.result);
                    break;
                case 41:
                    // Only the configuration changes. Edit is put back to what it was before the
                    // menu opened, and the editor's view is redrawn.
                    Config.Configure.Mode = 1;
                    Memory.Status.Edit = this.Edit;
                    this.RedrawView();
                    break;
                case 42:
                    Config.Configure.Mode = 2;
                    Memory.Status.Edit = this.Edit;
                    this.RedrawView();
                    break;
                case 43:
                    Config.Configure.Mode = 3;
                    Memory.Status.Edit = this.Edit;
                    this.RedrawView();
                    break;
                default:
                    Memory.Status.Edit = this.Edit;
                    this.RedrawView();
                    break;
            }
        }

        /// <summary>
        /// Draws the editor's view again after a menu: the line being typed while Edit is on,
        /// otherwise the current element.
        /// </summary>
        private void RedrawView()
        {
            if (Memory.Status.Edit)
            {
                ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
                this.outScreenMat.refresh();
            }
            else
            {
                this.DrawijMatrix();
            }
        }

        /// <summary>
        /// Maps a key plus the current modifier to input tokens. Precedence is always shift, then
        /// alpha, then RCL, then STO, then the plain key. Each branch clears only the modifier it
        /// consumed, so one press never uses two modifiers. Both out values are reset first, so an
        /// empty result means nothing is inserted.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                // Button 10 inserts "(=)" only with alpha. Every other state only clears the
                // active modifier or does nothing.
                case 10:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(=)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                    }
                    else
                    {
                        result = "";
                    }
                    break;
                case 11:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        return;
                    }
                    break;
                // Outside Edit, operators that need a left operand are emitted as "(Ans)" plus the
                // operator. That way a press on a shown cell value starts a new expression that
                // continues from the last answer. In Edit, only the operator is emitted.
                case 12:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                            return;
                        }
                        result = "[!]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        return;
                    }
                    else
                    {
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[^-1]";
                            return;
                        }
                        result = "[^-1]";
                        return;
                    }
                // Outside Edit this key changes how the current cell value is shown rather than
                // adding input. In Edit the plain key inserts a fraction token, and shift does
                // nothing.
                case 20:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (Memory.Status.Edit)
                        {
                            return;
                        }
                        this.outScreenMat.DrawABCDC();
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        return;
                    }
                    else if (Memory.Status.Edit)
                    {
                        result = "[/]";
                        return;
                    }
                    else
                    {
                        this.outScreenMat.DrawThapPhanPhanSo();
                        return;
                    }
                // Functions that take their argument on the right (roots, logs, trig) never get
                // the "(Ans)" prefix, because they start an expression rather than continue one.
                case 21:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[cuberoot]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        return;
                    }
                    else
                    {
                        result = "[sqrt]";
                        return;
                    }
                case 22:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                            return;
                        }
                        result = "[x³]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x²]";
                            return;
                        }
                        result = "[x²]";
                        return;
                    }
                case 23:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                            return;
                        }
                        result = "[root]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[^]";
                            return;
                        }
                        result = "[^]";
                        return;
                    }
                case 24:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[10^]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "[lg]";
                        return;
                    }
                case 25:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[e^]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(e)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "[ln]";
                        return;
                    }
                // With no modifier this key inserts "-", the sign token, which is different from
                // the "[-]" subtraction token on button 74.
                case 30:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(A)";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(A)";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "-";
                    return;
                case 31:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        this.outScreenMat.DrawDegreeThapPhan();
                        result = "";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(B)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(B)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        result = "";
                        return;
                    }
                    else
                    {
                        // In Edit this key inserts a degree token. Outside Edit it redraws the
                        // shown value in another format and inserts nothing.
                        if (Memory.Status.Edit)
                        {
                            result = "[degree]";
                            return;
                        }
                        this.outScreenMat.DrawDegreeThapPhan();
                        result = "";
                        return;
                    }
                case 32:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(C)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(C)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "";
                        return;
                    }
                case 33:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arcsin]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(D)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(D)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "[sin]";
                        return;
                    }
                case 34:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arccos]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(E)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(E)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "[cos]";
                        return;
                    }
                case 35:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arctan]";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(F)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(F)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "[tan]";
                        return;
                    }
                case 42:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "(";
                        return;
                    }
                case 43:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(X)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(X)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = ")";
                        return;
                    }
                case 44:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = ";";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(Y)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(Y)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = ",";
                        return;
                    }
                // Shift on this key calls StaMemory.memoryM("[M-]") directly and inserts nothing.
                // The plain key inserts nothing either.
                case 45:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        Memory.StaMemory.memoryM("[M-]");
                        result = "";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(M)";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(M)";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "";
                        return;
                    }
                case 50:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "7";
                    return;
                case 51:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "8";
                    return;
                case 52:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "9";
                    return;
                case 60:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "4";
                    return;
                case 61:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "5";
                    return;
                case 62:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "6";
                    return;
                case 63:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[x]";
                    return;
                case 64:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[:]";
                    return;
                case 70:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "1";
                    return;
                case 71:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "2";
                    return;
                case 72:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "3";
                    return;
                case 73:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Pol(]";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[+]";
                    return;
                case 74:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Rec(]";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[-]";
                    return;
                case 80:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "0";
                    return;
                case 81:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Rand#]";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = ".";
                    return;
                case 82:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "(pi)";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "E";
                    return;
                // With no modifier this key inserts "(Ans)" on its own, whether or not Edit is on.
                case 83:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        this.OnDRG();
                        result = "";
                        return;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    else
                    {
                        result = "(Ans)";
                        return;
                    }
                // With no modifier this key yields nothing, because ButtonClick sends button 84 to
                // On84 for evaluation. Only shift yields "%".
                case 84:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "%";
                        return;
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "";
                    return;
                default:
                    return;
            }
        }

        public void ButtonClick(object sender, EventArgs e)
        {
            // The sender is the button's name as a string, not a control. Its first character is
            // dropped and the rest is parsed as the button number. Convert.ToInt32 throws
            // FormatException if the rest is not numeric.
            string msg = (string)sender;
            string s = msg.Substring(1);
            int num = Convert.ToInt32(s);
            // Shift together with button 60 leaves the editor with result 1, which tells the
            // caller this exit differs from a plain exit (On54 sets result 0). Shift is cleared
            // first so the caller does not inherit it.
            if (num == 60 && Memory.Status.shift)
            {
                Memory.Status.shift = false;
                this.result = 1;
                // The old handler is unsubscribed before Screen.ClickHandler is replaced. Doing it
                // the other way round would leave the old delegate subscribed, and both would get
                // every click.
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(this.previousHanlder.Invoke);
                Form1.OnButtonClick += Screen.ClickHandler;
                Screen.timerCursor.Enabled = true;
                // When nobody listens to OnReturn, the method simply ends. The click handler has
                // still been handed back.
                if (this.er != null)
                {
                    EventArgs args = new EventArgs();
                    this.er(this, args);
                    return;
                }
            }
            else
            {
                // Buttons 0–6, 13, 40, 53, 54 and 84 go to their own handlers. Every other number
                // goes to OnXX, so the matching cases in changeButtonToString are not reached from
                // here.
                switch (num)
                {
                    case 0:
                        this.OnShift();
                        return;
                    case 1:
                        this.OnAlpha();
                        return;
                    case 2:
                        this.OnUp();
                        return;
                    case 3:
                        this.OnDown();
                        return;
                    case 4:
                        this.OnLeft();
                        return;
                    case 5:
                        this.OnRight();
                        return;
                    case 6:
                        this.OnMode();
                        return;
                    case 13:
                        this.On13();
                        return;
                    case 40:
                        this.On40();
                        return;
                    case 53:
                        this.On53();
                        return;
                    case 54:
                        this.On54();
                        return;
                    case 84:
                        this.On84();
                        return;
                    default:
                        this.OnXX(num);
                        return;
                }
            }
        }
    }
}
