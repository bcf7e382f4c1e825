using System;
using System.Windows.Forms;
using MIVIREX.CoreDegree2;
using MIVIREX.CoreDegree2.InternalProcess;
using MIVIREX.CoreVCT;
using MIVIREX.CoreCMPLX;
using MIVIREX.CoreCMPLX.InternalProcess;
using MIVIREX.CoreVCT.InternalProcess;
using MIVIREX.CoreComp;
using MIVIREX.Config;
using MIVIREX.Input;
using MIVIREX.Memory;
using MIVIREX.Menu;
using MIVIREX.DisplayScreen;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// The screen that shows one element of a stored vector at a time. While it is active, its
    /// ButtonClick is the handler attached to Form1.OnButtonClick. It gives control back through
    /// previousHanlder and raises OnReturn when it closes.
    /// </summary>
    class VectorViewMenu
    {
        /// <summary>
        /// The exit code read by the OnReturn subscriber: 0 after AC (On54) and 1 after SHIFT with
        /// key 61.
        /// </summary>
        public int result = 0;
        public int VectorID;//Luu chi so xu ly ma tran
        public int VectorDimension;//Luu chi so dong cua ma tran chi so VectorID
        public int iVector;
        public bool isEdit;//Xac dinh trang thai nhap
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;
        private bool Edit;
        public OutScreenVct outScreenVct;

        public VectorViewMenu(EventHandler handler,int _VectorID)
        {
            VectorID = _VectorID;
            previousHanlder = handler;
            iVector = 0;
            isEdit = false;
            outScreenVct = Vct.outScreenVct;
            // The dimension is read once, here. If the stored vector is resized while this screen
            // is open, the wrap-around and the arrows still use the old value.
            VectorDimension = StaMemoryVct.PopVector(VectorID).n;
            // The first element is drawn as soon as the object is built, so the caller does not
            // need to draw it.
            DrawiVector();
        }

        /// <summary>
        /// Redraws the label and the value of element iVector of vector VectorID. It first resets
        /// the input length and cursor to 0, so input typed before stepping to another element is
        /// dropped. iVector must be in 0..VectorDimension-1 or the array index throws.
        /// </summary>
        private void DrawiVector()//Hien thi VectorID ben output
        {
            DymMemoryVct.totalInput = 0;
            DymMemoryVct.posInput = 0;
            int[] abc;
            if (VectorID != 3)
            {
                // An 11-code label passed to ScreenVct.DrawString. Slots 3 and 4 are filled in
                // below from the vector id and the element index.
                abc = new int[] { 42, 49, 66,               0, 0, 127, 127, 127, 127, 127, 127 };
                // The code for the vector id, offset from 21. VectorID 1 gives 22.
                abc[3] = 21 + VectorID;
                // The code for the element index, offset from 90. iVector 2 gives 92.
                abc[4] = 90 + iVector;
            }
            else
            {
                // VectorID 3 uses a label with fixed codes in slots 3 to 5, so the element index
                // goes into slot 6 instead of slot 4.
                abc = new int[] { 42, 49, 66, 21, 60, 65, 0, 127, 127, 127, 127 };
                abc[6] = 90 + iVector;
            }
            // The length 11 matches both label arrays built above.
            ScreenVct.DrawString(abc, 11);
            outScreenVct.Draw(StaMemoryVct.PopVector(VectorID).array[iVector]);
            // The left arrow is hidden only on the first element and the right arrow only on the
            // last. OnLeft and OnRight still wrap past both ends.
            ScreenVct.padLeftP.Visible = !(iVector == 0);
            // With VectorDimension 1 both arrows are hidden, because iVector is then always 0,
            // which is also VectorDimension - 1.
            ScreenVct.padRightP.Visible = !(iVector == VectorDimension - 1);
        }
        
        //Cac phim chuc nang dac biet
        public void On54()//Phim AC
        {
            // Keys do nothing while the calculator is off.
            if (!Status.On) return;
            // When ALPHA is pending, AC only cancels it and the screen stays open.
            if (Status.alpha) Status.alpha = false;
            else
            {
                // SHIFT followed by AC turns the calculator off and clears the input line, but the
                // code below still runs and closes the screen.
                if (Status.shift)
                { Status.shift = false; Status.On = false; ScreenVct.inputScreenVct.reNew(); }
                // Edit mode is switched back on before the screen is left.
                if (!Status.Edit) Status.Edit = true;
                result = 0;
                // The swap order is detach, replace, attach. Detaching before Screen.ClickHandler
                // is replaced removes the handler of this screen. If the order were reversed, the
                // old delegate would stay subscribed and both screens would get every key.
                Form1.OnButtonClick -= Screen.ClickHandler;
                // The handler saved at construction becomes active again, so later keys go to the
                // screen that opened this one.
                Screen.ClickHandler = new EventHandler(previousHanlder);
                Form1.OnButtonClick += Screen.ClickHandler;
                // Cursor blinking is turned back on for the screen the user returns to.
                Screen.timerCursor.Enabled = true;
                // OnReturn is raised last, after the handler swap, so a subscriber that installs
                // its own handler is not overwritten here.
                if (OnReturn != null)
                {
                    EventArgs e = new EventArgs();
                    OnReturn(this, e);
                }
            }
        }

        /// <summary>
        /// CALC steps to the next element in view mode, as the right arrow does. In edit mode it
        /// does nothing. When SHIFT is pending it only clears SHIFT.
        /// </summary>
        public void On84()//Phim CALC
        {
            if (!Status.On) return;
            // The else belongs to the inner if, so OnRight runs only when Edit is off and SHIFT is
            // off.
            if (!Status.Edit)
                if (Status.shift) Status.shift = false;
                else OnRight();
        }

        /// <summary>
        /// Opens the angle unit menu the same way as OnVectorMenu. Its mark is added to the input
        /// when it returns, and result 0 closes this screen as AC does.
        /// </summary>
        public void OnDRG()
        {
            Edit = Status.Edit;
            DRG drg = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg.OnReturn += new EventHandler(dRG_OnReturn);
        }
        public void dRG_OnReturn(object sender, EventArgs e)
        {
            DRG drg = (DRG)sender;
            Status.Edit = Edit;
            switch (drg.result)
            {
                case 0:
                    On54();
                    OutScreen.Draw(0d);
                    break;
                case 11:
                    DymMemoryVct.addInputString("[fDeg]");
                    outScreenVct.refresh();
                    break;
                case 12:
                    DymMemoryVct.addInputString("[fRad]");
                    outScreenVct.refresh();
                    break;
                case 13:
                    DymMemoryVct.addInputString("[fGra]");
                    outScreenVct.refresh();
                    break;
            }
        }

        /// <summary>
        /// Opens VectorMenu1 on top of this screen. The current Edit flag is saved in the field
        /// Edit so it can be restored when that menu returns.
        /// </summary>
        public void OnVectorMenu()
        {
            Edit = Status.Edit;
            // The current ClickHandler is passed to VectorMenu1 before it is replaced, so the menu
            // can give control back to this screen.
            VectorMenu1 vectorMenu1 = new VectorMenu1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(vectorMenu1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            // The subscription is made after the handler swap. It has to be in place before the
            // menu can raise OnReturn.
            vectorMenu1.OnReturn += new EventHandler(vectorMenu1_OnReturn);
        }
        /// <summary>
        /// Receives the choice made in VectorMenu1. The Edit flag saved before the menu opened is
        /// restored first. Result 0 closes this screen as AC does and clears the output to 0.
        /// Result 11 opens VectorDimMenu. Any other result leaves the menu's handler installed.
        /// </summary>
        public void vectorMenu1_OnReturn(object sender, EventArgs e)
        {
            VectorMenu1 vectorMenu1 = (VectorMenu1)sender;
            Status.Edit = Edit;
            switch (vectorMenu1.result)
            {
                // The output is drawn after On54, which has already raised OnReturn for this
                // screen.
                case 0: On54(); OutScreen.Draw(0d); break;
                case 11:
                    // VectorDimMenu receives the current handler, which at this point is the one
                    // VectorMenu1 installed.
                    VectorDimMenu vectorDimMenu = new VectorDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorDimMenu.OnReturn += new EventHandler(vectorDimMenu_OnReturn);
                    break;
            }
        }
        /// <summary>
        /// Receives the choice made in VectorDimMenu. Results 11 to 13 open VectorDimensionMenu
        /// with index 0 to 2.
        /// </summary>
        private void vectorDimMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimMenu vectorDimMenu = (VectorDimMenu)sender;
            Status.Edit = Edit;
            switch (vectorDimMenu.result)
            {
                case 0: On54(); OutScreen.Draw(0d); break;
                case 11:
                case 12:
                case 13:
                    // Maps the menu result to a zero-based index: 11 becomes 0 and 13 becomes 2.
                    int dimensionIndex = vectorDimMenu.result - 11;
                    VectorDimensionMenu dimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, dimensionIndex);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(dimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    dimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
            }
        }
        private void vectorDimensionMenu_OnReturn(object sender, EventArgs e)
        {
        }

        //CAC XU LY CAC PHIM CHU CAI
        public void OnXX(int btnID)
        {
            string result = "", st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "") 
            {
                DymMemoryVct.addInputString(result);
            }
            if (st != "")
            {
                // The second token follows the first. In view mode this appends an operator after
                // "(Ans)".
                DymMemoryVct.addInputString(st);
            }
        }
        /// <summary>
        /// SHIFT toggles, and turning it on or off also cancels a pending ALPHA.
        /// </summary>
        public void OnShift()//Phim SHIFT
        {
            if (!Status.On) return;
            Status.shift = !Status.shift;
            if (Status.alpha) Status.alpha = false;
        }
        /// <summary>
        /// ALPHA toggles and always cancels a pending SHIFT.
        /// </summary>
        public void OnAlpha()//Phim ALPHA
        {
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }
        /// <summary>
        /// In view mode the left arrow changes the shown element. In edit mode it moves the input
        /// cursor, never below 0.
        /// </summary>
        public void OnLeft()
        {
            if (!Status.On) return;
            if (!Status.Edit)
            {
                // Stepping left wraps around: with VectorDimension 3 and iVector 0, (0 - 1 + 3) %
                // 3 = 2, so the last element is shown. Adding VectorDimension first keeps the
                // operand non-negative, because C# % keeps the sign of the dividend and -1 % 3
                // would give -1. VectorDimension must be at least 1, since % by zero throws
                // DivideByZeroException.
                iVector = (iVector - 1 + VectorDimension) % VectorDimension;
                DrawiVector();
            }
            else
            {
                // The cursor stays at 0 and cannot go further left.
                if (DymMemoryVct.posInput > 0)
                {
                    DymMemoryVct.posInput--;
                    ScreenVct.inputScreenVct.moveLeft();
                }
            }
        }//Xu ly phim Left
        /// <summary>
        /// In view mode the right arrow changes the shown element. In edit mode it moves the input
        /// cursor, never past totalInput.
        /// </summary>
        public void OnRight()
        {
            if (!Status.On) return;
            if (!Status.Edit)
            {
                // Stepping right wraps the same way: with VectorDimension 3, iVector 2 becomes (2
                // + 1) % 3 = 0. VectorDimension must be at least 1 here too.
                iVector = (iVector + 1) % VectorDimension;
                DrawiVector();
            }
            else
            {
                // The cursor can stand after the last token but not beyond it.
                if (DymMemoryVct.posInput < DymMemoryVct.totalInput)
                {
                    DymMemoryVct.posInput++;
                    ScreenVct.inputScreenVct.moveRight();
                }
            }
        }
        //Cac phim chuc nang dac biet
        public void OnMode()
        {
            Edit = Status.Edit;
            Mode1 mode1 = new Mode1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            mode1.OnReturn += new EventHandler(Mode1_OnReturn);
        }
        /// <summary>
        /// Acts on the MODE choice. Some cases switch to another calculator core by replacing the
        /// key handler and resetting that core's input state. Cases 41 to 43 only change
        /// Configure.Mode and redraw.
        /// </summary>
        public void Mode1_OnReturn(object sender, EventArgs e)
        {
            Mode1 mode1 = (Mode1)sender;
            switch (mode1.result)
            {
                case 1:
                // Results 1 and 34 close this screen the way AC does.
                case 34: On54(); OutScreen.Draw(0d); break;
                // The other modes, COMP (11) included, are entered the way vector mode itself
                // enters them.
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
                case 33:
                    Vct.SubModeOnReturn(mode1.result);
                    break;
                // Cases 41 to 43 keep the current screen and only set Configure.Mode to 1, 2 or 3.
                // They then restore Edit and redraw this screen's view so the new mode is visible.
                case 41: Configure.Mode = 1; Status.Edit = Edit;
                    RedrawView();
                    break;
                case 42: Configure.Mode = 2; Status.Edit = Edit;
                    RedrawView(); break;
                case 43:Configure.Mode = 3; Status.Edit = Edit;                    
                    RedrawView(); break;
                // Cancel (0) and the display set-up codes stay on this screen and redraw it.
                default: Status.Edit = Edit; RedrawView(); break;
            }
        }
        /// <summary>
        /// Draws this screen's view again after a menu: the line being typed while Edit is on,
        /// otherwise the current element.
        /// </summary>
        private void RedrawView()
        {
            if (Status.Edit)
            {
                ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                outScreenVct.refresh();
            }
            else
            {
                DrawiVector();
            }
        }
        /// <summary>
        /// Maps a key id to tokens for the input line. A pending SHIFT, then ALPHA, then RCL, then
        /// STO, is checked in that order. The first one found is cleared and decides the token, so
        /// only one modifier is used per key press. In view mode (Edit off), operator keys that
        /// need a left operand produce "(Ans)" in result and the operator in st.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            // Both outputs are cleared first, so every key id that is not listed, or that breaks
            // early, yields no tokens.
            result = "";
            st = "";
            switch (btnID)
            {
                #region Hang 1 cot 1
                case 10:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(=)"; break; }
                    if (Status.RCL) { Status.RCL = false; break; }
                    if (Status.STO) { Status.STO = false; break; }
                    result = ""; break;
                #endregion
                #region Hang 1 cot 2
                case 11:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; break; }
                    if (Status.RCL) { Status.RCL = false; break; }
                    if (Status.STO) { Status.STO = false; break; }
                    break;
                #endregion
                #region Hang 1 cot 3
                case 12:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // In view mode the factorial is applied to Ans; in edit mode it is
                        // appended to the typed input.
                        if (!Status.Edit) { result = "(Ans)"; st = "[!]"; }
                        else result = "[!]";
                        break;
                    }
                    if (Status.alpha) { Status.alpha = false; break; }
                    if (Status.RCL) { Status.RCL = false; break; }
                    if (Status.STO) { Status.STO = false; break; }
                    if (!Status.Edit) { result = "(Ans)"; st = "[^-1]"; }
                    else result = "[^-1]";
                    break;
                #endregion
                #region Hang 1 cot 4
                case 20:
                    if (Status.shift)
                    {
                        // In edit mode this returns without a token. In view mode it only redraws
                        // the output with DrawABCDC.
                        Status.shift = false; if (Status.Edit) return;
                        outScreenVct.DrawABCDC(); break;
                    }
                    if (Status.alpha) { Status.alpha = false; break; }
                    if (Status.RCL) { Status.RCL = false; break; }
                    if (Status.STO) { Status.STO = false; break; }

                    // In edit mode the key types the fraction token. In view mode it redraws the
                    // output with DrawThapPhanPhanSo instead.
                    if (Status.Edit) { result = "[/]"; break; }
                    outScreenVct.DrawThapPhanPhanSo();
                    break;
                #endregion
                #region Hang 1 cot 5
                case 21:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[cuberoot]";
                        break;
                    }
                    if (Status.alpha) { Status.alpha = false; break; }
                    if (Status.RCL) { Status.RCL = false; break; }
                    if (Status.STO) { Status.STO = false; break; }
                    result = "[sqrt]"; break;
                #endregion
                #region Hang 1 cot 6
                case 22:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit) { result = "(Ans)"; st = "[x³]"; }
                        else result = "[x³]";
                        break;
                    }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    if (!Status.Edit) { result = "(Ans)"; st = "[x²]"; }
                    else result = "[x²]";
                    break;
                #endregion
                #region Hang 1 cot 7
                case 23:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit) { result = "(Ans)"; st = "[root]"; }
                        else result = "[root]";
                        break;
                    }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    if (!Status.Edit) { result = "(Ans)"; st = "[^]"; }
                    else result = "[^]";
                    break;
                #endregion
                #region Hang 1 cot 8
                case 24:
                    if (Status.shift) { Status.shift = false; result = "[10^]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[lg]"; break;
                #endregion
                #region Hang 1 cot 9
                case 25:
                    if (Status.shift) { Status.shift = false; result = "[e^]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(e)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[ln]"; break;
                #endregion
                #region Hang 2 cot 1
                case 30:
                    if (Status.shift) { Status.shift = false; result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(A)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(A)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "-";
                    break;
                #endregion
                #region Hang 2 cot 2
                case 31:
                    if (Status.shift) { Status.shift = false; outScreenVct.DrawDegreeThapPhan(); result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(B)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(B)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "";
                    // In edit mode the key types the degree token. In view mode it redraws the
                    // current value with DrawDegreeThapPhan and adds nothing.
                    if (Status.Edit) { result = "[degree]"; }
                    else
                    {
                        outScreenVct.DrawDegreeThapPhan();
                        result = ""; }
                    break;
                #endregion
                #region Hang 2 cot 3
                case 32:
                    if (Status.shift) { Status.shift = false; result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(C)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(C)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "";
                    break;
                #endregion
                #region Hang 2 cot 4
                case 33:
                    if (Status.shift) { Status.shift = false; result = "[arcsin]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(D)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(D)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[sin]"; break;
                #endregion
                #region Hang 2 cot 5
                case 34:
                    if (Status.shift) { Status.shift = false; result = "[arccos]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(E)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(E)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[cos]"; break;
                #endregion
                #region Hang 2 cot 6
                case 35:
                    if (Status.shift) { Status.shift = false; result = "[arctan]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(F)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(F)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[tan]"; break;
                #endregion
                #region Hang 2 cot 7
                case 42:
                    if (Status.shift) { Status.shift = false; result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "(";
                    break;
                #endregion
                #region Hang 2 cot 8
                case 43:
                    if (Status.shift) { Status.shift = false; result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(X)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(X)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = ")"; break;
                #endregion
                #region Hang 2 cot 9
                case 44:
                    if (Status.shift) { Status.shift = false; result = ";"; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(Y)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(Y)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = ","; break;
                #endregion
                #region Hang 2 cot 10
                case 45:
                    // SHIFT with this key acts on memory M right away through StaMemory and adds
                    // no token.
                    if (Status.shift) { Status.shift = false; StaMemory.memoryM("[M-]"); result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = "(M)"; break; }
                    if (Status.RCL) { Status.RCL = false; result = "(M)"; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "";
                    break;
                #endregion
                #region Hang 3 cot 1
                case 50:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "7"; break;
                #endregion
                #region Hang 3 cot 2
                case 51:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "8";
                    break;
                #endregion
                #region Hang 3 cot 3
                case 52:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "9";
                    break;
                #endregion
                #region Hang 4 cot 1
                case 60:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "4"; break;
                #endregion
                #region Hang 4 cot 2
                case 61:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "5";
                    break;
                #endregion
                #region Hang 4 cot 3
                case 62:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "6";
                    break;
                #endregion
                #region Hang 4 cot 4
                case 63:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[x]"; break;
                #endregion
                #region Hang 4 cot 5
                case 64:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[:]";
                    break;
                #endregion
                #region Hang 5 cot 1
                case 70:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "1"; break;
                #endregion
                #region Hang 5 cot 2
                case 71:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "2";
                    break;
                #endregion
                #region Hang 5 cot 3
                case 72:
                    if (Status.shift) { Status.shift = false; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "3";
                    break;
                #endregion
                #region Hang 5 cot 4
                case 73:
                    if (Status.shift) { Status.shift = false; result = "[Pol(]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[+]";
                    break;
                #endregion
                #region Hang 5 cot 5
                case 74:
                    if (Status.shift) { Status.shift = false; result = "[Rec(]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "[-]";
                    break;
                #endregion
                #region Hang 6 cot 1
                case 80:
                    if (Status.shift) { Status.shift = false; result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "0";
                    break;
                #endregion
                #region Hang 6 cot 2
                case 81:
                    if (Status.shift) { Status.shift = false; result = "[Rand#]"; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = ".";
                    break;
                #endregion
                #region Hang 6 cot 3
                case 82:
                    if (Status.shift) { Status.shift = false; result = "(pi)"; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "E"; break;
                #endregion
                #region Hang 6 cot 4
                case 83:
                    if (Status.shift) { Status.shift = false; OnDRG(); result = ""; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "(Ans)";
                    break;
                #endregion
                #region Hang 6 cot 5
                case 84:
                    if (Status.shift) { Status.shift = false; result = "%"; break; }
                    if (Status.alpha) { Status.alpha = false; result = ""; break; }
                    if (Status.RCL) { Status.RCL = false; result = ""; break; }
                    if (Status.STO) { Status.STO = false; result = ""; break; }
                    result = "";
                    break;
                #endregion
                // These key ids are listed but produce no tokens.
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
            }
        }

        #region ButtonClick
        /// <summary>
        /// The key handler attached while this screen is active. sender must be a string of one
        /// prefix character followed by the key number: "X61" gives 61. A non-numeric tail makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string sBtn = (string)sender;
            string sBtn2 = sBtn.Substring(1);
            int btnID = Convert.ToInt32(sBtn2);
            //nếu đang vào MODE mà nhấn = -> thoát vào mode vừa chọn
            if (btnID == 61 && Status.shift)
            {
                Status.shift = false;
                // Result 1 tells the OnReturn subscriber that this exit came from SHIFT with key
                // 61 and not from AC.
                result = 1; //Thoát khỏi vectorViewMenu
                // Same detach, replace, attach order as On54.
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(previousHanlder);
                Form1.OnButtonClick += Screen.ClickHandler;
                Screen.timerCursor.Enabled = true;
                if (OnReturn != null)
                {
                    EventArgs e2 = new EventArgs();
                    OnReturn(this, e2);
                }
                return;
            }
            // Only the keys listed here act in this screen. Every other id falls to default and is
            // ignored.
            switch (btnID)
            {
                case 00: break;
                case 01: break;
                case 02: break;
                case 03: break;
                case 04: OnLeft(); break;
                case 05: OnRight(); break;
                case 06: OnMode(); break;
                case 07: break;
                case 08: break;
                case 09: break;
                case 10: break;
                case 11: break;
                case 12: break;
                // Key 20 is the only key passed to OnXX here, so it is the only key that reaches
                // changeButtonToString from this handler.
                case 20: OnXX(btnID); break;
                case 40: return;
                case 53: return;
                case 54: On54(); return;
                case 84: On84();
                    break;
                default: break;
            }
        }
        #endregion
    }
}
