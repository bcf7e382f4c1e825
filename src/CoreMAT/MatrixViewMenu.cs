using System;
using MIVIREX.CoreMAT.InternalProcess;
using System.Windows.Forms;
using MIVIREX.CoreCMPLX;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// Screen that steps through one stored matrix cell by cell. It takes over the calculator's
    /// button input while open and hands it back to the handler it was given when it closes.
    /// Position (iMatrix, jMatrix) is zero-based and stays within rowMatrix x colMatrix, which are
    /// read once at construction.
    /// </summary>
    class MatrixViewMenu
    {
        public int result;
        public int MatrixID;
        public int rowMatrix;
        public int colMatrix;
        public int iMatrix;
        public int jMatrix;
        public bool isEdit;
        public EventHandler previousHanlder;
        private bool Edit;

        public OutScreenMat outScreenMat;

        public event EventHandler OnReturn;
        
        /// <summary>
        /// The handler is kept so that On54 and the shift-exit path can put it back as the active
        /// click handler. The view opens on cell (0,0) and draws it at once.
        /// </summary>
        public MatrixViewMenu(EventHandler handler, int _MatrixID)
        {
            MatrixID = _MatrixID;
            previousHanlder = handler;
            iMatrix = 0;
            jMatrix = 0;
            isEdit = false;
            outScreenMat = Mat.outScreenMat;            
            // The dimensions are fixed from here on. If the stored matrix changes size while this
            // view is open, navigation still uses these values. A zero row or column count would
            // make the modulo steps in the navigation methods divide by zero.
            rowMatrix = StaMemoryMat.PopMatrix(MatrixID).m;
            colMatrix = StaMemoryMat.PopMatrix(MatrixID).n;
            DrawijMatrix();
        }

        /// <summary>
        /// Redraws the header and value for the current cell. It also resets the shared input
        /// counters so that cursor moves in edit mode start from an empty line.
        /// </summary>
        void DrawijMatrix()
        {
            DymMemoryMat.totalInput = 0;
            DymMemoryMat.posInput = 0;
            int[] temp;
            // Matrix 3 uses a different header layout, so the row and column glyphs go in slots 6
            // and 7 instead of 4 and 5.
            if (MatrixID != 3)
            {
                temp = new int[11] { 33, 47, 66, 0, 0, 0, 127, 127, 127, 127, 127 };
                // The glyph code depends on the matrix and the cell. For example, MatrixID 1 at
                // cell (2,0) gives temp[3]=22, temp[4]=101 and temp[5]=99.
                temp[3] = 21 + MatrixID;
                temp[4] = 99 + iMatrix;
                temp[5] = 99 + jMatrix;
            }
            else
            {
                temp = new int[11] { 33, 47, 66, 21, 60, 65, 0, 0, 127, 127, 127 };
                temp[6] = 99 + iMatrix;
                temp[7] = 99 + jMatrix;
            }
            ScreenMat.DrawString(temp, 11);
            outScreenMat.Draw(StaMemoryMat.PopMatrix(MatrixID).array[iMatrix][jMatrix]);
            // Each arrow indicator is hidden only on the matching edge, even though navigation
            // wraps around. A 1x1 matrix therefore shows no arrows.
            ScreenMat.UpP.Visible = !(iMatrix == 0);
            ScreenMat.DownP.Visible = !(iMatrix == rowMatrix - 1);
            ScreenMat.padLeftP.Visible = !(jMatrix == 0);
            ScreenMat.padRightP.Visible = !(jMatrix == colMatrix - 1);
        }

        /// <summary>
        /// Leaves the view. An active alpha is only cancelled and nothing else happens. With shift
        /// held, the calculator is also switched off, but the handler is still restored and
        /// OnReturn still fires.
        /// </summary>
        public void On54()
        {
            if (!Memory.Status.On)
                return;
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else
            {
                if (Memory.Status.shift)
                {
                    Memory.Status.shift = false;
                    Memory.Status.On = false;
                    ScreenMat.inputScreenMat.reNew();
                }

                // The screen being returned to expects edit mode, so it is forced on before
                // control goes back.
                if (!Memory.Status.Edit)
                    Memory.Status.Edit = true;

                result = 0;
                // Unsubscribe first, then replace, then subscribe. Reversing this order would
                // leave the old handler attached and both would receive every click. The same
                // three steps are used at every handler switch in this class.
                Form1.OnButtonClick -=
                   DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
                Form1.OnButtonClick +=
                    DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.timerCursor.Enabled = true;

                if (OnReturn != null)
                {
                    EventArgs e = new EventArgs();
                    OnReturn(this, e);
                }
            }
        }
        /// <summary>
        /// Advances to the next cell in row-major order when not editing. With shift held it only
        /// clears shift. Nothing happens in edit mode.
        /// </summary>
        public void On84()
        {
            if (!Memory.Status.On)
                return;
            if (!Memory.Status.Edit && Memory.Status.shift)
            {
                Memory.Status.shift = false;
            }
            else if (!Memory.Status.Edit)
            {
                // Flattens (i,j) to a linear index plus one and wraps at the cell count. In a 2x3
                // matrix, (0,2) gives 3, which is (1,0), and (1,2) gives 6%6=0, which wraps back
                // to (0,0).
                int temp = iMatrix * colMatrix + jMatrix + 1;
                temp %= rowMatrix * colMatrix;
                iMatrix = temp / colMatrix;
                jMatrix = temp % colMatrix;
                DrawijMatrix();
            }
        }
        /// <summary>
        /// Opens the angle-unit menu the same way as OnMatrixMenu. Its mark is added to the input
        /// when it returns, and result 0 closes this view as well.
        /// </summary>
        public void OnDRG()
        {
            Edit = Memory.Status.Edit;
            MIVIREX.Menu.DRG drg1 = new MIVIREX.Menu.DRG(DisplayScreen.Screen.ClickHandler);

            Form1.OnButtonClick -=
                DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick +=
                DisplayScreen.Screen.ClickHandler;
            drg1.OnReturn += new EventHandler(dRG_OnReturn);
        }

        public void dRG_OnReturn(object sender, EventArgs e)
        {
            MIVIREX.Menu.DRG drg1 = (MIVIREX.Menu.DRG)sender;
            Memory.Status.Edit = Edit;
            switch (drg1.result)
            {
                case 0:
                    On54();
                    DisplayScreen.OutScreen.Draw(0);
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
        /// Opens the matrix submenu on top of this view. The Edit flag is saved here because the
        /// submenu can change it, and it is restored when the submenu returns.
        /// </summary>
        public void OnMatrixMenu()
        {
            Edit = Memory.Status.Edit;
            MatrixMenu1 vectorMenu1 = new MatrixMenu1(DisplayScreen.Screen.ClickHandler);

            Form1.OnButtonClick -=
                DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(vectorMenu1.ButtonClick);
            Form1.OnButtonClick +=
                DisplayScreen.Screen.ClickHandler;
            vectorMenu1.OnReturn += new EventHandler(vectorMenu1_OnReturn);
        }

        /// <summary>
        /// Result 0 closes this view as well. Result 11 opens the dimension submenu, and the click
        /// handler is chained through the one currently active. Any other result changes nothing.
        /// </summary>
        public void vectorMenu1_OnReturn(object sender, EventArgs e)
        {
            MatrixMenu1 vectorMenu1 = (MatrixMenu1)sender;
            Memory.Status.Edit = Edit;
            switch (vectorMenu1.result)
            {
                case 0:
                    On54();
                    DisplayScreen.OutScreen.Draw(0);
                    break;
                case 11:
                    MatrixDimMenu vectorDimMenu = new MatrixDimMenu(DisplayScreen.Screen.ClickHandler);
                    Form1.OnButtonClick -=
                        DisplayScreen.Screen.ClickHandler;
                    DisplayScreen.Screen.ClickHandler = new EventHandler(vectorDimMenu.ButtonClick);
                    Form1.OnButtonClick +=
                        DisplayScreen.Screen.ClickHandler;
                    vectorDimMenu.OnReturn += new EventHandler(vectorDimMenu_OnReturn);
                    break;
            }
        }
        /// <summary>
        /// Results 11 to 13 each open the dimension menu with index 0, 1 or 2 respectively. Result
        /// 0 closes the view.
        /// </summary>
        void vectorDimMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixDimMenu vectorDimMenu = (MatrixDimMenu)sender;
            Memory.Status.Edit = Edit;
            int temp = 0;
            MatrixDimensionMenu menu;
            switch (vectorDimMenu.result)
            {
                case 0:
                    On54();
                    DisplayScreen.OutScreen.Draw(0);
                    break;
                case 11:
                    {
                        temp = 0;
                        menu = new MatrixDimensionMenu(DisplayScreen.Screen.ClickHandler, temp);

                        Form1.OnButtonClick -=
                            DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(menu.ButtonClick);
                        Form1.OnButtonClick +=
                            DisplayScreen.Screen.ClickHandler;
                        menu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    }
                    break;
                case 12: 
                    {
                        temp = 1;
                        menu = new MatrixDimensionMenu(DisplayScreen.Screen.ClickHandler, temp);
                        
                        Form1.OnButtonClick -=
                        DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(menu.ButtonClick);
                        Form1.OnButtonClick +=
                            DisplayScreen.Screen.ClickHandler;
                        menu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    }
                    break;
                case 13: 
                    {
                        temp = 2; 
                        menu = new MatrixDimensionMenu(DisplayScreen.Screen.ClickHandler, temp);

                    
                        Form1.OnButtonClick -=
                        DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(menu.ButtonClick);
                        Form1.OnButtonClick +=
                            DisplayScreen.Screen.ClickHandler;
                        menu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    }
                    break;
            }
        }
        /// <summary>
        /// Returning from the dimension menu does nothing here.
        /// </summary>
        void vectorDimensionMenu_OnReturn(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// A button can produce up to two tokens, for example "(Ans)" followed by an operator. They
        /// are added in that order.
        /// </summary>
        public void OnXX(int btnID)
        {
            string temp = "";
            string temp1 = "";
            changeButtonToString(btnID, ref temp, ref temp1);
            if (temp != "")
            {
                DymMemoryMat.addInputString(temp);
            }
            if (temp1 != "")
            {
                DymMemoryMat.addInputString(temp1);
            }
        }
        /// <summary>
        /// Shift and alpha are mutually exclusive. Turning either one on clears the other.
        /// </summary>
        public void OnShift()
        {
            if (!Memory.Status.On) return;
            Memory.Status.shift = !Memory.Status.shift;
            if (Memory.Status.alpha) Memory.Status.alpha = false;
        }
        public void OnAlpha()
        {
            if (!Memory.Status.On) return;
            Memory.Status.alpha = !Memory.Status.alpha;
            Memory.Status.shift = false;
        }

        /// <summary>
        /// Outside edit mode this moves one column left and wraps around. Otherwise it moves the
        /// input cursor, but never below position 0.
        /// </summary>
        public void OnLeft()
        {
            if (!Memory.Status.On)
                return;
            if (!Memory.Status.Edit)
            {
                // colMatrix is added before subtracting 1 because C# % keeps the sign of the
                // dividend. This way column 0 of a 3-column matrix goes to 2 rather than to -1.
                jMatrix = (jMatrix + colMatrix - 1) % colMatrix;
                DrawijMatrix();
            }
            else if (DymMemoryMat.posInput > 0)
            {
                DymMemoryMat.posInput--;
                ScreenMat.inputScreenMat.moveLeft();
            }
        }
        /// <summary>
        /// Outside edit mode this moves one column right and wraps around. Otherwise the cursor
        /// moves, but never past totalInput.
        /// </summary>
        public void OnRight()
        {
            if (!Memory.Status.On)
                return;
            if (!Memory.Status.Edit)
            {
                jMatrix = (jMatrix + 1) % colMatrix;
                DrawijMatrix();

            }
            else if (DymMemoryMat.posInput < DymMemoryMat.totalInput)
            {
                DymMemoryMat.posInput++;
                ScreenMat.inputScreenMat.moveRight();
            }
        }

        /// <summary>
        /// Moves up one row and wraps, but only outside edit mode. Unlike left and right, this does
        /// not check Status.On.
        /// </summary>
        public void OnUp()
        {
            if (!Memory.Status.Edit)
            {
                // rowMatrix is added before subtracting so the result stays non-negative. Row 0 of
                // a 2-row matrix becomes row 1.
                iMatrix = (iMatrix + rowMatrix - 1) % rowMatrix;
                DrawijMatrix();

            }
        }

        public void OnDown()
        {
            if (!Memory.Status.Edit)
            {
                iMatrix = (iMatrix + 1) % rowMatrix;
                DrawijMatrix();
            }
        }
        /// <summary>
        /// Opens the mode menu. Edit is saved so that the angle-unit cases (41 to 43) can restore
        /// it afterwards.
        /// </summary>
        public void OnMode()
        {
            Edit = Memory.Status.Edit;
            MIVIREX.Menu.Mode1 mode1 = new MIVIREX.Menu.Mode1(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -=
                 DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
            Form1.OnButtonClick +=
                DisplayScreen.Screen.ClickHandler;
            mode1.OnReturn += new EventHandler(Mode1_OnReturn);
        }
        public void Mode1_OnReturn(object sender, EventArgs e)
        {
            MIVIREX.Menu.Mode1 mode1 = (MIVIREX.Menu.Mode1)sender;
            // Results 1 and 33 just close this view. The other mode codes, COMP (11) included, go
            // through Mat.SubModeOnReturn, which leaves matrix mode. Results 41 to 43 change only
            // the angle setting; they, cancel (0) and the display set-up codes redraw this view.
            switch (mode1.result)
            {
                case 1:
                    On54();
                    DisplayScreen.OutScreen.Draw(0);
                    break;
                
                case 33:
                    On54();
                    DisplayScreen.OutScreen.Draw(0);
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
                    Mat.SubModeOnReturn(mode1.result);
                    break;

                //Config
                case 41:
                    {
                        // Only the angle setting changes. Control stays with whatever handler is
                        // active, and this view is redrawn so it uses the new setting.
                        MIVIREX.Config.Configure.Mode = 1;
                        Memory.Status.Edit = Edit;
                        RedrawView();
                    }
                    break;
                case 42:
                    {
                        MIVIREX.Config.Configure.Mode = 2;
                        Memory.Status.Edit = Edit;
                        RedrawView();
                    }
                    break;
                case 43:
                    {
                        MIVIREX.Config.Configure.Mode = 3;
                        Memory.Status.Edit = Edit;
                        RedrawView();
                    }
                    break;
                default:
                    Memory.Status.Edit = Edit;
                    RedrawView();
                    break;
            }
        }

        /// <summary>
        /// Draws this view again after a menu: the line being typed while Edit is on, otherwise
        /// the current cell.
        /// </summary>
        void RedrawView()
        {
            if (Memory.Status.Edit)
            {
                ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
                outScreenMat.refresh();
            }
            else
                DrawijMatrix();
        }
        /// <summary>
        /// Turns a button ID into up to two input tokens. Modifiers are checked in the order shift,
        /// alpha, RCL, STO, and only the first active one applies and is cleared, so each press
        /// uses up at most one modifier. Both outputs are empty unless a branch sets them, and
        /// unknown IDs give nothing.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                #region shift row 1
                case 10:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(=)";
                    }
                    else if (Memory.Status.RCL)
                        Memory.Status.RCL = false;
                    else if (Memory.Status.STO)
                        Memory.Status.STO = false;
                    else
                        result = "";
                    break;
                case 11:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                        Memory.Status.alpha = false;
                    else if (Memory.Status.RCL)
                        Memory.Status.RCL = false;
                    else if (Memory.Status.STO)
                        Memory.Status.STO = false;
					else
                    {
                        break;
                    }
                    break;
                case 12:
                    // Outside edit mode, a postfix operator gets "(Ans)" placed before it so that
                    // it acts on the last answer. In edit mode the operator token is inserted on
                    // its own.
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else
                            result = "[!]";
                    }
                    else if (Memory.Status.alpha)
                        Memory.Status.alpha = false;
                    else if (Memory.Status.RCL)
                        Memory.Status.RCL = false;
                    else if (Memory.Status.STO)
                        Memory.Status.STO = false;
                    else if (!Memory.Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else
                        result = "[^-1]";
                    break;
                #endregion
                #region shift row 2
                case 20:
                    // Outside edit mode, this key changes the output display directly instead of
                    // producing a token. The shifted form is ignored while editing.
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (Memory.Status.Edit)
                            return;
                        outScreenMat.DrawABCDC();
                    }
                    else if (Memory.Status.alpha)
                        Memory.Status.alpha = false;
                    else if (Memory.Status.RCL)
                        Memory.Status.RCL = false;
                    else if (Memory.Status.STO)
                        Memory.Status.STO = false;
                    else if (Memory.Status.Edit)
                    {
                        result = "[/]";
                    }
                    else
                    {
                        outScreenMat.DrawThapPhanPhanSo();
                    }
                    break;
                case 21:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[cuberoot]";
                    }
                    else if (Memory.Status.alpha)
                        Memory.Status.alpha = false;
                    else if (Memory.Status.RCL)
                        Memory.Status.RCL = false;
                    else if (Memory.Status.STO)
                        Memory.Status.STO = false;
                    else
                        result = "[sqrt]";
                    break;
                case 22:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else
                            result = "[x³]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (!Memory.Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[x²]";
                    }
                    else
                        result = "[x²]";
                    break;
                case 23:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else
                            result = "[root]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (!Memory.Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else
                        result = "[^]";
                    break;
                case 24:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[10^]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[lg]";
                    break;
                case 25:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[e^]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(e)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[ln]";
                    break;
                #endregion
                #region shift row 3
                case 30:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(A)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(A)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "-";
                    break;
                case 31:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        outScreenMat.DrawDegreeThapPhan();
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(B)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(B)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        result = "";
                    }
                    else if (Memory.Status.Edit)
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
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(C)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(C)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "";
                    break;
                case 33:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arcsin]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(D)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(D)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[sin]";
                    break;
                case 34:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arccos]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(E)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(E)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[cos]";
                    break;
                case 35:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arctan]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(F)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(F)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[tan]";
                    break;
                #endregion
                #region shift row 4
                case 42:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        result = "";
                        result = "";
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "(";
                    break;
                case 43:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(X)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(X)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = ")";
                    break;
                case 44:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = ";";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(Y)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(Y)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = ",";
                    break;
                case 45:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        // Shift here applies M- straight to memory and adds no token.
                        Memory.StaMemory.memoryM("[M-]");
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(M)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "(M)";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "";
                    break;
                #endregion
                #region shift row 5
                case 50:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "7";
                    break;
                case 51:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "8";
                    break;
                case 52:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "9";
                    break;
                #endregion
                #region shift row 6
                case 60:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "4";
                    break;
                case 61:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "5";
                    break;
                case 62:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "6";
                    break;
                case 63:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[x]";
                    break;
                case 64:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[:]";
                    break;
                #endregion
                #region shift row 7
                case 70:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "1";
                    break;
                case 71:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "2";
                    break;
                case 72:
                    if (Memory.Status.shift)
                        Memory.Status.shift = false;
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "3";
                    break;
                case 73:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Pol(]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[+]";
                    break;
                case 74:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Rec(]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "[-]";
                    break;

                #endregion
                #region shift row 8
                case 80:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "0";
                    break;
                case 81:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Rand#]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = ".";
                    break;
                case 82:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "(pi)";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "E";
                    break;
                case 83:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        OnDRG();
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "(Ans)";
                    break;
                case 84:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "%";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else
                        result = "";
                    break;
                #endregion
                default:
                    break;
            }
        }

        /// <summary>
        /// The sender is a string holding one leading character followed by a numeric button ID,
        /// for example "b54" gives 54. If the rest is not numeric, Convert.ToInt32 throws. Only the
        /// IDs listed below are handled, and every other ID is ignored.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string tempSTR = (string)sender;
            string tempStr = tempSTR.Substring(1);
            int ID = System.Convert.ToInt32(tempStr);
            // Shift plus 61 leaves the view with result 1 instead of 0. It restores the previous
            // handler in the same order that On54 uses.
            if (ID == 61 && Memory.Status.shift) // shift exit
            {
                Memory.Status.shift = false;
                result = 1;
                Form1.OnButtonClick -=
                    DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder.Invoke);
                Form1.OnButtonClick +=
                    DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.timerCursor.Enabled = true;

                if (OnReturn != null)
                {
                    EventArgs r = new EventArgs();
                    OnReturn(this, r);
                }
                return;
            }
            switch (ID)
            {

                #region 11button
                case 0:
                    break;
                case 1:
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
                    OnMode();
                    break;
                case 7:
                    break;
                #endregion
                #region shift row 2
                // Only button 20 is passed through to token conversion from this view.
                case 20:
                    OnXX(ID);
                    break;
                #endregion
                #region shift row 5
                case 54:
                    On54();
                    break;
                #endregion
                #region shift row 8
                case 84:
                    On84();
                    break;
                #endregion

            }
        }
    }
}
