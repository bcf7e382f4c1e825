using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Timers;
using MIVIREX.Memory;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;
using MIVIREX.CoreComp;
using MIVIREX.Exceptions;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.CoreMAT.InternalProcess;
using MIVIREX.Menu;

namespace MIVIREX.CoreMAT
{
    /// <summary>
    /// One step of a matrix dimension dialog. It reads the row count here and hands the column
    /// count to MatrixDimensionMenu1. The owner gets the outcome through OnReturn and reads it from
    /// result.
    /// </summary>
    internal class MatrixDimensionMenu
    {
        /// <summary>
        /// Outcome read by whoever subscribed to OnReturn. 0 means the user escaped. Any other
        /// value is rows*10+cols, so 2 rows and 3 columns gives 23.
        /// </summary>
        public int result;
        /// <summary>
        /// Index of the matrix being dimensioned. Menu codes 11, 12 and 13 map to indices 0, 1 and
        /// 2, and the constructor also uses this index to pick one prompt code.
        /// </summary>
        public int MatrixID=0;
        /// <summary>
        /// Row count. It is only ever set to 2 or 3, either from the 71/72 handlers or from an
        /// evaluated entry in On84.
        /// </summary>
        public int hang = 0;
        /// <summary>
        /// Column count, set to 2 or 3 from the column menu's result codes 12 or 13.
        /// </summary>
        public int cot = 0;
        /// <summary>
        /// Click handler that was active before this screen took over. returnResult and On54 put it
        /// back.
        /// </summary>
        public EventHandler previousHanlder;
        private EventHandler cz;
        /// <summary>
        /// Each added handler is wrapped in a new EventHandler before it is combined. Removal
        /// builds a wrapper the same way, so it must be given the same target method that was
        /// added.
        /// </summary>
        public event EventHandler OnReturn
        {
            add { cz = cz + new EventHandler(value); }
            remove { cz = cz - new EventHandler(value); }
        }        
        public OutScreenMat outScreenMat;
        /// <summary>
        /// Static, so every instance shares it. It saves Status.Edit before a submenu opens, and
        /// each return handler writes it back, because the submenus may change the global edit
        /// flag.
        /// </summary>
        private static bool Edit;
        /// <summary>
        /// The caller must pass the handler that is currently installed, because returning restores
        /// exactly that handler. The cursor timer stays off until returnResult or On54 turns it
        /// back on.
        /// </summary>
        public MatrixDimensionMenu(EventHandler handler, int _MatrixID)
        {
            MatrixID = _MatrixID;
            previousHanlder = handler;
            Screen.timerCursor.Enabled = false;

            // Only the fourth code of the prompt depends on the matrix, so each matrix gets its
            // own prompt.
            int _dimensi1 = 21 + MatrixID;
            int[] temp = {33, 47, 66, _dimensi1, 118, 59, 115, 60, 105, 127, 59, 112};
            Screen.DrawString(temp, 12);
            // A fresh output area is created and drawn at zero, so this screen does not show
            // values left over from an earlier screen.
            outScreenMat = new OutScreenMat();
            outScreenMat.Draw(Fraction.num0);
        }       
        /// <summary>
        /// The sender is the button name as a string. Its first character is dropped and the rest
        /// is parsed as the button ID. Convert.ToInt32 throws on a name whose tail is not numeric.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string s1 = (string) sender;
            string s2 = s1.Substring(1);
            int ID = Convert.ToInt32(s2);
            // This check runs before the switch. With shift held, button 60 opens the matrix menu
            // and clears shift, so it never reaches OnXX as the digit 4.
            if (ID == 60 && Status.shift)
            {
                Status.shift = false;
                this.OnMatrixMenu();
            }
            else switch (ID)
            {
                case 0: this.OnShift(); break;
                case 1: this.OnAlpha(); break; 
                case 2: this.OnUp(); break;   
                case 3: this.OnDown(); break;
                case 4: this.OnLeft(); break;
                case 5: this.OnRight(); break; 
                // Button 6 is ignored on this screen.
                case 6: break; //none
                case 13: On13(); break;
                case 40: On40(); break;
                case 53: On53(); break;
                case 54: On54(); break;
                case 84: On84(); break;
                // Every ID not listed here, including 10, 11, 12, 20 and the other key codes,
                // becomes an input token through changeButtonToString.
                default: this.OnXX(ID); break;
            }
        }

        /// <summary>
        /// Hands control back to the previous handler. The current handler is unsubscribed before
        /// Screen.ClickHandler is overwritten; if the order were reversed, the old handler could no
        /// longer be removed and both would receive clicks. Subscribers are notified last, so they
        /// see the handler already restored.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (cz != null)
            {
                EventArgs e = new EventArgs();
                cz(this, e);
            }
        }
        /// <summary>
        /// Escape path. It does the same as returnResult(0), so the owner reads result 0.
        /// </summary>
        public void On54()
        {
            result = 0;
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = previousHanlder;
            Form1.OnButtonClick += Screen.ClickHandler;
            Screen.timerCursor.Enabled = true;
            if (cz != null)
            {
                EventArgs e = new EventArgs();
                cz(this, e);
            }
        }
        /// <summary>
        /// Opens the column step. The input counters are cleared first, so that the row entry does
        /// not carry over into the column entry.
        /// </summary>
        public void OnCot()
        {
            DymMemoryMat.totalInput = 0;
            DymMemoryMat.posInput = 0;
            
            // The handler that is currently installed is passed in as the one to restore, so
            // escaping the column menu comes back to this screen's handler.
            MatrixDimensionMenu1 matrixDimensionMenu1 = new MatrixDimensionMenu1(Screen.ClickHandler,this.MatrixID);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = matrixDimensionMenu1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            matrixDimensionMenu1.OnReturn += new EventHandler(matrixDimensionMenu1_OnReturn);
        }
        /// <summary>
        /// Only codes 12 and 13 are acted on, and they mean 2 and 3 columns. For example, 3 rows
        /// and code 12 returns 32. Any other nonzero code sets nothing and does not return.
        /// </summary>
        private void matrixDimensionMenu1_OnReturn(object sender, EventArgs e)
        {
            MatrixDimensionMenu1 menu = (MatrixDimensionMenu1)sender;
            switch (menu.result)
            {
                case 0: returnResult(0); break;//ESC
                
                case 12: 
                    cot = 2;
                    returnResult(hang*10 +cot); 
                    break;
                case 13: 
                    cot = 3;
                    returnResult(hang * 10 + cot); 
                    break;
            }
        }
        /// <summary>
        /// Sets the row count directly to 2 and goes straight to the column step.
        /// </summary>
        public void On71()//Mat2
        {
            hang = 2;
            OnCot();
        }
        /// <summary>
        /// Same as On71, but with 3 rows.
        /// </summary>
        public void On72()//Mat3
        {
            hang = 3;
            OnCot();
        }

        /// <summary>
        /// Opens the angle-unit menu the same way as OnMatrixMenu; dRG_OnReturn restores the edit
        /// flag and adds the chosen mark to the entry.
        /// </summary>
        public void OnDRG()
        {
            Edit = Status.Edit;
            DRG drg1 = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = drg1.ButtonClick;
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
        /// Saves the global edit flag before MatrixMenu1 takes the keypad, so each return path can
        /// restore it.
        /// </summary>
        public void OnMatrixMenu()
        {
            Edit = Status.Edit;
            MatrixMenu1 matrixMenu1 = new MatrixMenu1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = matrixMenu1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            matrixMenu1.OnReturn += new EventHandler(matrixMenu1_OnReturn);
        }
        /// <summary>
        /// Codes handled: 0 escapes, 11 goes to Dim, 12 to Edit, 13 to View, 21 appends the det
        /// token and 22 the trn token. Any other code does nothing.
        /// </summary>
        public void matrixMenu1_OnReturn(object sender, EventArgs e)
        {
            MatrixMenu1 menu = (MatrixMenu1)sender;
            Status.Edit = Edit;
            switch (menu.result)
            {
                // On54 restores the previous handler, and the output area is then redrawn at zero.
                case 0: On54();
                this.outScreenMat.Draw(Fraction.num0);
                break;//ESC
                case 11:
                    // Dim, Ấn vào đây hiện thị menu chọn ma trận cần Dim. 
                    Edit = Status.Edit;
                    MatrixDimMenu matrixDimMenu = new MatrixDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixDimMenu.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixDimMenu.OnReturn += new EventHandler(matrixDimMenu_OnReturn); 
                    
                    break;
                case 12:
                    // Edit, Ấn vào đây hiện thị menu chọn ma trận cần Edit
                    Edit = Status.Edit;
                    MatrixDimMenu matrixEditChooseMenu = new MatrixDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixEditChooseMenu.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixEditChooseMenu.OnReturn += new EventHandler(matrixChooseMenu_OnReturn);
                    
                    break;
                case 13:
                    // View, Ấn vào đây hiện thị menu chọn ma trận cần View  
                    Edit = Status.Edit;
                    MatrixChooseView matrixChooseView = new MatrixChooseView(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixChooseView.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixChooseView.OnReturn += new EventHandler(matrixChooseView_OnReturn);
                    
                    break;
                case 21:
                    // The token goes into the shared input at the current position, and refresh
                    // redraws the expression.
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
        /// Result codes 11 to 14 become indices 0 to 3 and the names MATA to MATD. Any other
        /// nonzero code appends an empty string.
        /// </summary>
        private void matrixChooseView_OnReturn(object sender, EventArgs e)
        {
            MatrixChooseView menu = (MatrixChooseView)sender;
            Status.Edit = Edit;
            if (menu.result == 0)
            {
                On54();
                this.outScreenMat.Draw(Fraction.num0);
                return;
            }
            int IDMatx = menu.result - 11;
            string sResult = "";
            switch (IDMatx)
            {
                case 0: sResult = "MATA"; break;
                case 1: sResult = "MATB"; break;
                case 2: sResult = "MATC"; break;
                case 3: sResult = "MATD"; break;
            }
            DymMemoryMat.addInputString(sResult);
            outScreenMat.refresh();
        }
        /// <summary>
        /// Opens the editor only for a matrix whose stored Dimension is at least 11. Anything lower
        /// shows a Dim error box.
        /// </summary>
        private void matrixChooseMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixDimMenu menu = (MatrixDimMenu)sender;
            Status.Edit = Edit;
            int IDMatx = menu.result - 11;
            // A stored dimension below 11 is taken as "not dimensioned", so the user is told to
            // run Dim first.
            if (StaMemoryMat.PopMatrix(IDMatx).Dimension<11)
            {
                MsgBox MsgKoCoMa = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = MsgKoCoMa.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                MsgKoCoMa.OnReturn += new EventHandler(msg_OnReturn_84);
            }
            else switch (menu.result)
            {
                case 0: On54();
                    this.outScreenMat.Draw(Fraction.num0);
                    break;//ESC
                default:
                    // result - 11 turns menu codes 11 to 14 into matrix indices 0 to 3, the same
                    // mapping the view menu uses.
                    MatrixEditMenu matrixEditMenu = new MatrixEditMenu(Screen.ClickHandler, menu.result - 11);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixEditMenu.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixEditMenu.OnReturn += new EventHandler(matrixEditMenu_OnReturn);
                    break;
            }
        }
        /// <summary>
        /// Codes 11, 12 and 13 open a new dimension dialog for matrix 0, 1 or 2. Each dialog is a
        /// fresh instance of this same class, and its outcome comes back through
        /// matrixDimensionMenu_OnReturn.
        /// </summary>
        private void matrixDimMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixDimMenu menu = (MatrixDimMenu)sender;
            Status.Edit = Edit;
            int IDMatx; 
            switch (menu.result)
            {
                case 0: On54();
                    this.outScreenMat.Draw(Fraction.num0);
                    break;//ESC
                case 11:
                    // Save the edit flag again, because the nested dialog sees the same global
                    // flag.
                    Edit = Status.Edit;
                    IDMatx = 0;
                    MatrixDimensionMenu matrixDimensionMenu1 = new MatrixDimensionMenu(Screen.ClickHandler, IDMatx);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixDimensionMenu1.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixDimensionMenu1.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn); 
                    
                    break;
                case 12:
                    Edit = Status.Edit;
                    IDMatx = 1;
                    MatrixDimensionMenu matrixDimensionMenu2 = new MatrixDimensionMenu(Screen.ClickHandler, IDMatx);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixDimensionMenu2.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixDimensionMenu2.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn); 
                    break;
                case 13:
                    Edit = Status.Edit;
                    IDMatx = 2;
                    MatrixDimensionMenu matrixDimensionMenu3 = new MatrixDimensionMenu(Screen.ClickHandler, IDMatx);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixDimensionMenu3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixDimensionMenu3.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn); 
                    break;
            }
        }
        /// <summary>
        /// A nonzero result means rows and columns were both chosen. The matrix is dimensioned from
        /// the dialog's hang and cot fields, not from its packed result, and then the editor opens
        /// on it.
        /// </summary>
        private void matrixDimensionMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixDimensionMenu menu = (MatrixDimensionMenu)sender;
            Status.Edit = Edit;
            switch (menu.result)
            {
                case 0: On54();
                    this.outScreenMat.Draw(Fraction.num0);
                    break;//ESC
                default:
                    // This must run before MatrixEditMenu is created, so the editor sees the new
                    // size.
                    StaMemoryMat.DimMatrix(menu.MatrixID, menu.hang, menu.cot);
                    MatrixEditMenu matrixEditMenu = new MatrixEditMenu(Screen.ClickHandler, menu.MatrixID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = matrixEditMenu.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    matrixEditMenu.OnReturn += new EventHandler(matrixEditMenu_OnReturn);
                    break;                  
            }
        }

        
        /// <summary>
        /// Result 0 escapes and result 1 goes back to the matrix menu. Other codes leave the
        /// editor's own handling in place.
        /// </summary>
        private void matrixEditMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixEditMenu menu = (MatrixEditMenu)sender;
            switch (menu.result)
            {
                case 0: On54();
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
                    this.outScreenMat.Draw(Fraction.num0);
                    break;//ESC
                case 1:
                    OnMatrixMenu();
                    break;
            }
        }
        private void matrixViewMenu_OnReturn(object sender, EventArgs e)
        {
            MatrixViewMenu menu = (MatrixViewMenu)sender;
            Status.Edit = Edit;
            switch (menu.result)
            {
                case 0: 
                    On54();
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
                    this.outScreenMat.Draw(Fraction.num0);
                    break;
            }
        }
        /// <summary>
        /// Opens the constant list. When it returns, the chosen constant's token is appended to the
        /// input.
        /// </summary>
        public void On13()
        {
            Edit = Status.Edit;
            MIVIREX.Menu.Const menu = new MIVIREX.Menu.Const(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler=menu.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            menu.OnReturn += new EventHandler(const1_OnReturn);
            
        }
        /// <summary>
        /// The edit flag is restored before the token is added, so the insertion runs with the mode
        /// that was active before the menu opened.
        /// </summary>
        public void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit=Edit;
            MIVIREX.Menu.Const menu = (MIVIREX.Menu.Const)sender;
            DymMemoryMat.addInputString(menu.stResult);
            this.outScreenMat.refresh();
        }        
        /// <summary>
        /// RCL key. With alpha on, it only clears alpha. With shift it toggles STO; without shift
        /// it toggles RCL. STO and RCL are never left on together.
        /// </summary>
        public void On40()
        {
            if (!Status.On) return;
            if (Status.alpha)
            {
                Status.alpha = false;
                return;
            }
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
        /// DEL key. With shift it toggles insert mode, and with alpha it only clears alpha.
        /// Otherwise it removes one token, and if that empties the input, the empty-screen prompt
        /// is redrawn.
        /// </summary>
        public void On53()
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
            else
            {
                DymMemoryMat.removeInputString();
                // With nothing left to edit, the prompt and a fresh output area are rebuilt, the
                // same way the constructor does it.
                if (DymMemoryMat.totalInput == 0)
                {
                    Screen.timerCursor.Enabled = false;
                    int _dimensi1 = 21 + MatrixID;
                    int[] temp = { 33, 47, 66, _dimensi1, 118, 59, 115, 60, 105, 127, 59, 112 };
                    Screen.DrawString(temp, 12);
                    outScreenMat = new OutScreenMat();
                    outScreenMat.Draw(Fraction.num0);
                }
            }
        }
        /// <summary>
        /// "=" key. It acts only in edit mode with no modifier held. Outside edit mode it just
        /// clears a pending shift.
        /// </summary>
        public void On84()
        {
            if (!Status.On)
                return;
            if (!Status.Edit)
            {
                if (Status.shift)
                {
                    Status.shift = false;
                    return;
                }
                else
                    return;
            }
            if (!Status.alpha && !Status.shift)
            {
                Matrix MatK;
                Fraction frac;
                try
                {
                    // Evaluates the whole input as an expression. It must give a single value of
                    // exactly 2 or 3 to serve as the row count. Any other value raises DimError,
                    // so that value goes through the same DimError handler below.
                    MatK = CoreMAT.InternalProcess.Eval.EvalEqual(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput);
                    // n == 1 is the only shape accepted as a plain number here.
                    if (MatK.n == 1)
                    {
                        frac = Matrix.TryParseToFraction(MatK);
                        if ((frac == 2) || (frac == 3))
                        {
                            // The numerator of the fraction is the row count. With the value 2 or
                            // 3, it is that integer.
                            hang = Convert.ToInt32(frac.TuSo);
                            OnCot();
                        }
                        else
                            throw new DimError();
                    }
                    else
                        throw new DimError();
                }
                catch (MathError)
                {
                    MsgBox MsgKoCoMa = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = MsgKoCoMa.ButtonClick;
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MsgKoCoMa.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (SyntaxError)
                {
                    MsgBox MsgKoCoMa = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = MsgKoCoMa.ButtonClick;
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MsgKoCoMa.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (DimError)
                {
                    MsgBox MsgKoCoMa = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.DimError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = MsgKoCoMa.ButtonClick;
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MsgKoCoMa.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
                {
                    MsgBox MsgKoCoMa = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = MsgKoCoMa.ButtonClick;
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MsgKoCoMa.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    MsgBox MsgKoCoMa = new MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = MsgKoCoMa.ButtonClick;
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MsgKoCoMa.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
            }
        }
        /// <summary>
        /// Result 1 leaves this screen and refreshes the input array. Results 2 and 3 put the user
        /// back into editing the same input and redraw the result area at zero.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg_OutOfRange = (MsgBox)sender;

            switch (msg_OutOfRange.result)
            {
                case 1:
                    On54();
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());                    
                    break;//Yes
                case 2:
                case 3:
                    // Forced to true, so the error can be corrected in place whatever the mode was
                    // before.
                    Status.Edit = true;
                    ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
                    ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());                   
                    outScreenMat.Draw(Fraction.num0);
                    break;               
            }
        }
        /// <summary>
        /// Shift and alpha exclude each other. Turning shift on clears alpha, and OnAlpha clears
        /// shift.
        /// </summary>
        public void OnShift()
        {
            if (!Status.On) return;
            Status.shift = !Status.shift;
            if (Status.alpha) Status.alpha = false;
        }
        public void OnAlpha()
        {
            if (!Status.On) return;            
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }
        /// <summary>
        /// Up and down do nothing on this screen in any state.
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
        /// Outside edit mode, this pulls the last entry back into the input with the cursor at its
        /// end, then switches to edit mode.
        /// </summary>
        public void OnLeft()
        {
            if (!Status.On) return;
            if (!Status.Edit)
            {
                Matrix a = Matrix.num0;
                DymMemoryMat.inputArrayMat.pop(ref DymMemoryMat.inputStringMat, ref a, ref DymMemoryMat.totalInput, ref StaMemoryMat.DisplayDo);
                DymMemoryMat.posInput = DymMemoryMat.totalInput;
                ScreenMat.inputScreenMat.posCursor = ScreenMat.inputScreenMat.n;
                ScreenMat.inputScreenMat.refreshAdd();
                Status.Edit = true;
                // Moves left and then right once, so the cursor ends where it started. Because
                // Edit is already true, the nested calls take the move branch and do not recurse
                // again.
                if (Configure.Eng)
                {
                    this.OnLeft();
                    this.OnRight();
                }
            }
            else
                if (DymMemoryMat.posInput > 0)
                {
                    DymMemoryMat.posInput--;
                    ScreenMat.inputScreenMat.moveLeft();
                }

        }
        /// <summary>
        /// Same as OnLeft, except the recalled entry places the cursor at the start.
        /// </summary>
        public void OnRight()
        {
            if (!Status.On) return;
            if (!Status.Edit)
            {
                Matrix a = Matrix.num0;
                DymMemoryMat.inputArrayMat.pop(ref DymMemoryMat.inputStringMat, ref a, ref DymMemoryMat.totalInput, ref StaMemoryMat.DisplayDo);
                DymMemoryMat.posInput = 0;
                ScreenMat.inputScreenMat.posCursor = 0;
                ScreenMat.inputScreenMat.refreshAdd();
                Status.Edit = true;
                if (Configure.Eng)
                {
                    this.OnLeft();
                    this.OnRight();
                }
            }
            else if (DymMemoryMat.posInput < DymMemoryMat.totalInput)
            {
                DymMemoryMat.posInput++;
                ScreenMat.inputScreenMat.moveRight();
            }
        }        
        /// <summary>
        /// Turns a key into at most two tokens and appends them in order: the first token, then the
        /// second. For example, pressing x^-1 outside edit mode appends "(Ans)" and then "[^-1]".
        /// </summary>
        public void OnXX(int btnID)
        {
            string result = "";
            string st = "";
            this.changeButtonToString(btnID, ref result, ref st);
            // The cursor timer is turned back on, because the constructor and On53 may have
            // stopped it.
            Screen.timerCursor.Enabled = true;
            if (result != "")
            {
                DymMemoryMat.addInputString(result);
            }
            if (st!="")
            {
                DymMemoryMat.addInputString(st);
            }
        }
        /// <summary>
        /// Both outputs start empty. An empty output means nothing is appended. Modifiers are
        /// checked in the order shift, alpha, RCL, STO, and each key press clears only the first
        /// one that is set.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                #region Dòng số 1
                // With alpha, this key gives "(=)". Otherwise it only clears the active modifier.
                case 10://COMP
                    if (Status.shift)
                    {
                        Status.shift = false;
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(=)";
                        break;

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
                // This key only clears whichever modifier is set. The matrix menu is opened
                // through shift with button 60 instead.
                case 11://MATRIX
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
                case 12://X^-1
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // When not editing, a postfix operator is applied to the previous answer,
                        // so "(Ans)" comes first.
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else result = "[!]";//3!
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
                    else result = "[^-1]";//X^-1
                    break;
                #endregion
                #region Dòng số 2
                case 20:
                    if (Status.shift)//abc/C
                    {
                        // In edit mode, shift with this key produces nothing. Outside edit mode,
                        // it redraws the shown result in the form chosen by DrawABCDC.
                        Status.shift = false;
                        if(Status.Edit)return;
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
                    else if(Status.Edit)
                    {
                        result = "[/]";//DD
                    }
                    else
                    {
                        outScreenMat.DrawThapPhanPhanSo();
                    }

                    break;
                case 21://SD
                    if (Status.shift)//cube root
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
                    else result = "[sqrt]";//sqrt	
                    break;
                case 22://RCL
                    if (Status.shift)//x³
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
                case 23://^
                    if (Status.shift)//x^(1/y)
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
                    else result = "[^]";//^
                    break;
                case 24://log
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
                    else result = "[lg]";//lg	
                    break;
                case 25://ln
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
                    else result = "[ln]";//ln
                    break;
                #endregion
                #region Dòng số 3
                case 30://ALPHA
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
                case 31://SHIFT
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
                case 32://OFF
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
                case 33://sin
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
                    else result = "[sin]";//sin
                    break;
                case 34://cos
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
                    else result = "[cos]";//cos
                    break;
                case 35://tan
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
                    else result = "[tan]";//tan
                    break;
                #endregion
                #region Dòng số 4
                case 42://(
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
                case 43://DT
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
                case 44://,
                    #region B6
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
                    #endregion
                    break;
                case 45://M+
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
                #endregion
                #region Dòng số 5
                case 50://7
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
                case 51://8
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
                case 52://9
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
                #endregion
                #region Dòng số 6
                case 60://4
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
                case 61://5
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
                case 62://6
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
                case 63://*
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
                case 64://d/c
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
                #endregion
                #region Dòng số 7
                case 70://1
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
                case 71://2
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
                case 72://3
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
                case 73://+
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
                case 74://-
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
                #endregion
                #region Dòng số 8
                case 80://0
                    #region phim so 0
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
                    }
                    else result = "0";
                    #endregion
                    break;
                case 81://.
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
                    }
                    else result = ".";
                    break;
                case 82://EXP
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
                    }
                    else result = "E";
                    break;
                case 83://Ans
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
                // Only reached when no handler is listed for the ID. On this screen, ID 84 is
                // routed to On84 first, so this branch is not hit from ButtonClick.
                case 84://=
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
                    }
                    else result = "";
                    break;
                #endregion
                #region Dòng số 9
                // ID 13 is routed to On13 before this point, and the IDs that follow add no token
                // on this screen.
                case 13://Const
                    #region Phim Const
                    break;
                #endregion
                case 14://Conv
                    #region Phim Conv
                    break;
                #endregion
                case 15://A-Cal
                    #region Phim A-Cal
                    break;
                #endregion
                case 16://:-
                    #region Phim :-
                    break;
                #endregion
                case 17://S-SUM
                    #region Phim S-SUM
                    break;
                #endregion
                case 18://S-VAR
                    break;
                case 19://MODE
                    break;
                #endregion
                #region Dòng số 2
                case 26://MATRIX
                    break;
                case 27://VECTOR
                    break;
                case 28://FIN
                    break;
                case 29://W_Eqn
                    break;
                #endregion
                #region Dòng số 3
                case 36://nCr
                    break;
                case 37://nPr
                    break;
                case 38://Rnd
                    break;
                case 39://REPLAY
                    break;
                #endregion
                #region Dòng số 4
                case 40://RCL
                    #region Phim RCL
                    break;
                #endregion
                case 41://(
                    #region Phim (
                    break;
                #endregion
                case 46://CLR
                    #region Phim CLR
                    break;
                #endregion
                case 47://M-
                    #region Phim M-
                    break;
                #endregion
                case 48://BASE-N
                    #region Phim BASE N
                    break;
                #endregion
                case 49://
                    break;
                #endregion
                #region Dòng số 6
                case 65://%
                    break;
                case 66://x!
                    break;
                case 67://)
                    break;
                case 68://M+
                    break;
                case 69://SHIFT HYP
                    break;
                #endregion
                #region Dòng số 7
                case 75://=
                    break;
                case 76://M
                    break;
                case 77://D
                    break;
                case 78://S
                    break;
                case 79://H
                    break;
                #endregion
            }
        }//end changeButtonToString
    }//end class
}
