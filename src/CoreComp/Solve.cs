using System;
using System.Windows.Forms;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.Exceptions;
using MIVIREX.Menu;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.CoreComp
{
    /// <summary>
    /// Drives the equation-solving screen. It lists the stored-memory names used in the equation,
    /// lets the user step through them and set values, and runs the solver for the selected one. It
    /// takes over the keypad until returnResult gives it back to previousHanlder.
    /// </summary>
    class Solve
    {
        /// <summary>
        /// Distinct memory names found in the equation, in order of first appearance. posTenBien
        /// indexes into it and stays in 0..nBien-1 once Init has succeeded.
        /// </summary>
        STOStyle[] tenBien;
        int nBien;
        int posTenBien;
        /// <summary>
        /// Static because the static key handlers draw through it. It is only assigned in Init, so
        /// Init must run before any handler that uses it.
        /// </summary>
        static OutScreenComp outScreenComp;
        SolveEquation solveEquation;
        /// <summary>
        /// True while a solve result is on screen. The next Left, Right or Shift = then ends or
        /// restarts the session instead of editing.
        /// </summary>
        bool isShowResult = false;

        public Solve(EventHandler handler, String[] st, int nSt)
        {
            stArray = st;
            nStArray = nSt;
            previousHanlder = handler;
        }

        public String[] stArray;
        public int nStArray;
        public event EventHandler OnReturn;

        /// <summary>
        /// Returns false, with nothing drawn and solveEquation not created, when the equation uses
        /// no memory name. The caller must then not install ButtonClick.
        /// </summary>
        public bool Init()
        {
            // Must be assigned before DrawTenBien, which draws the variable's stored value through
            // it.
            outScreenComp = Comp.outScreenComp;
            if (taoDanhSachTenBien())
                DrawTenBien(tenBien[posTenBien]);
            else
                return false;
            DymMemoryComp.totalInput = 0;
            DymMemoryComp.posInput = 0;
            // Built after the variable list, from the same token array the list was taken from.
            solveEquation = new SolveEquation(stArray, nStArray);
            isShowResult = false;
            return true;
        }

        public int result = 0;
        public EventHandler previousHanlder;
        /// <summary>
        /// Gives the keypad back to previousHanlder and raises OnReturn with the code in result.
        /// Codes used here: 0 for Shift Esc or leaving a math error box with choice 1, 1 for
        /// leaving via moveNext while editing, and 2 for leaving after a result or a solve error.
        /// </summary>
        public void returnResult(int r)
        {
            result = r;
            //---------------------------------------------------------
            //put back the comp keypad
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;
            //Turn on the cursor
            Screen.timerCursor.Enabled = true;
            //---------------------------------------------------------
            if (OnReturn != null)
            {
                EventArgs e = new EventArgs();
                OnReturn(this, e);
            }
        }

        /// <summary>
        /// Collects each distinct memory token once, keeping first-seen order. For example, tokens
        /// A, X, A give tenBien = {A, X} and nBien = 2. The array holds nine entries, so the
        /// equation must name at most nine distinct memories.
        /// </summary>
        private bool taoDanhSachTenBien()
        {
            tenBien = new STOStyle[9];
            nBien = 0;
            for (int i = 0; i < nStArray; i++)
            {
                // Tokens that are not memory names come back as None and are skipped.
                STOStyle stoName = StaMemoryComp.checkToken(stArray[i]);
                if (stoName == STOStyle.None)
                    continue;
                int j = 0;
                for (; j < nBien; j++)
                {
                    if (tenBien[j] == stoName) break;
                }
                // j reaching nBien means no earlier entry matched, so this name is new.
                if (j >= nBien)
                    tenBien[nBien++] = stoName;
            }
            // The session always starts on the first variable found.
            posTenBien = 0;
            if (nBien == 0)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Shows the prompt for one variable and its stored value, and clears any partly typed
        /// input. The up and down markers show only when there is a variable in that direction.
        /// </summary>
        private void DrawTenBien(STOStyle name)
        {
            DymMemoryComp.posInput = 0;
            DymMemoryComp.totalInput = 0;
            //Ve ten bien
            Screen.timerCursor.Enabled = false;
            int i = 0;
            if ((int)name >= (int)STOStyle.A && 
                (int)name <= (int)STOStyle.F)
            {
                // The display code counts from 21 relative to A, up to F. M uses 21+12 = 33, X
                // uses 44 and Y uses 45. Any other name leaves 0.
                i = (int)name - (int)STOStyle.A + 21;
            }
            else if (name == STOStyle.M)
                i =21+12;
            else if (name == STOStyle.X)
                i =21+23;
            else if (name == STOStyle.Y)
                i =21+24;
            // The first cell is overwritten with the name code computed above. The rest is the
            // fixed prompt row.
            int[] ST = new int[]{0,112,127,127,127,127,127,127,127,127,127};
            ST[0] = i;
            ScreenComp.DrawString(ST, ST.Length);
            ST = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            OutScreen.DrawString(ST, ST.Length);
            // The cursor timer is paused while both rows are redrawn and is restarted before the
            // value is drawn.
            Screen.timerCursor.Enabled = true;
            //Ve ket qua luu tru trong mot o nho
            outScreenComp.Draw(StaMemoryComp.popMemory(name));
            ScreenComp.UpP.Visible = !(posTenBien == 0);
            ScreenComp.DownP.Visible = !(posTenBien == nBien - 1);
            
        }
        /// <summary>
        /// Same layout as DrawTenBien, but the second cell is 110 instead of 112. This shows the
        /// value as a result rather than as a prompt for input.
        /// </summary>
        private void DrawKetQua(STOStyle name)
        {
            Screen.timerCursor.Enabled = false;
            DymMemoryComp.posInput = 0;
            DymMemoryComp.totalInput = 0;
            int i = 0;
            if ((int)name >= (int)STOStyle.A && 
                (int)name <= (int)STOStyle.F)
            {
                i = (int)name - (int)STOStyle.A + 21;
            }
            else if (name == STOStyle.M)
                i = 21 + 12;
            else if (name == STOStyle.X)
                i = 21 + 23;
            else if (name == STOStyle.Y)
                i = 21 + 24;
            int[] ST = new int[] { 0, 110, 127, 127, 127, 127, 127, 127, 127, 127, 127 };
            ST[0] = i;
            ScreenComp.DrawString(ST, ST.Length);
            ST = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
            OutScreen.DrawString(ST, ST.Length);
            Screen.timerCursor.Enabled = true;
            //Ve ket qua luu tru trong mot o nho
            outScreenComp.Draw(StaMemoryComp.popMemory(name));
            ScreenComp.UpP.Visible = !(posTenBien == 0);
            ScreenComp.DownP.Visible = !(posTenBien == nBien - 1);
        }
        #region Button Events Handler
        //---------------------------------------------------------------
        //Luon luon cho phep
        //Shift
        public static void OnShift()
        {
            // Shift and Alpha are mutually exclusive. Turning one on clears the other.
            if (!Status.On)
                return;
            Status.shift = !Status.shift;
            if (Status.alpha)
                Status.alpha = false;
        }

        //Alpha
        public static void OnAlpha()
        {
            if (!Status.On)
                return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }

        //Up
        public void OnUp()
        {
            //Trong qua trinh nhap bien thi khong duoc di chuyen
            if (Status.Edit)
                return;
            // The selection never goes below the first variable or past the last. The same rule
            // applies in OnDown.
            if (posTenBien == 0)
                return;
            posTenBien--;
            DrawTenBien(tenBien[posTenBien]);
        }

        //Down
        public void OnDown()
        {
            if (Status.Edit)
                return;
            if (posTenBien == nBien - 1)
                return;
            posTenBien++;
            DrawTenBien(tenBien[posTenBien]);
            
        }
        //---------------------------------------------------------------
        //On Left
        public void OnLeft()
        {
            // Once a result is shown, either arrow ends the session with code 2.
            if (isShowResult)
                returnResult(2);
            else
            {
                //Static, khong thuc hien gi
                if (!Status.On)
                    return;
                //Dynamic, che do edit
                if (!Status.Edit)
                {
                    //Chuyen sang che do edit
                    Fraction result = Fraction.num0;
                    // Loads the saved input back into the edit buffer before editing begins. Left
                    // puts the cursor at the end of it and Right puts it at the start.
                    DymMemoryComp.inputArrayComp.pop(ref DymMemoryComp.inputStringComp,
                                ref result,
                                ref DymMemoryComp.totalInput,
                                ref StaMemoryComp.DisplayDo);
                    DymMemoryComp.posInput = DymMemoryComp.totalInput;
                    ScreenComp.inputScreenComp.posCursor = ScreenComp.inputScreenComp.n;
                    ScreenComp.inputScreenComp.refreshAdd();
                    Status.Edit = true;
                }
                else
                {
                    // The cursor stays within 0..totalInput, and the screen cursor moves only when
                    // the index does.
                    if (DymMemoryComp.posInput > 0)
                    {
                        DymMemoryComp.posInput--;
                        ScreenComp.inputScreenComp.moveLeft();
                    }
                }
            }
        }
        //On Right
        public void OnRight()
        {
            if (isShowResult)
                returnResult(2);
            else
            {
                //Static, khong thuc hien gi
                if (!Status.On)
                    return;
                //Dynamic, che do edit
                if (!Status.Edit)
                {
                    //Chuyen sang che do edit
                    Fraction result = Fraction.num0;
                    DymMemoryComp.inputArrayComp.pop(ref DymMemoryComp.inputStringComp,
                                ref result,
                                ref DymMemoryComp.totalInput,
                                ref StaMemoryComp.DisplayDo);
                    DymMemoryComp.posInput = 0;
                    ScreenComp.inputScreenComp.posCursor = 0;
                    ScreenComp.inputScreenComp.refreshAdd();
                    Status.Edit = true;
                }
                else
                {
                    if (DymMemoryComp.posInput < DymMemoryComp.totalInput)
                    {
                        DymMemoryComp.posInput++;
                        ScreenComp.inputScreenComp.moveRight();
                    }
                }
            }
        }
        //--------------------------------------------------------------
        public void moveNext()
        {
            //trc tien can kiem tra bien da duoc nhap hay chua
                if (Status.Edit)
                {
                    // toi bien tiep theo la khong cha xong
                    returnResult(1);
                }
                else
                {
                    DymMemoryComp.totalInput = 0;
                    DymMemoryComp.posInput = 0;
                    posTenBien = 0;
                    DrawTenBien(tenBien[posTenBien]);
                    isShowResult = false;
                }
        }

        //On H
        public static void On13()
        {
            // The constant picker is given the current handler so it can restore it. It then takes
            // over the keypad. When it returns, its token is inserted into the input.
            Const const1 = new Const(Screen.ClickHandler);
            //Xoa bo handler va thay vao cho mot handler moi
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(const1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            //-----------------------------------------------
            const1.OnReturn += new EventHandler(const1_OnReturn);
        }
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            // The inserted constant puts the screen into edit mode even if no value was being
            // typed yet.
            Status.Edit = true;
            Const const1 = (Const)sender;
            DymMemoryComp.addInputString(const1.stResult);
            outScreenComp.refresh();
        }

        //---------------------------------------------
        //On Shift XTHYN
        public static void On40()
        {
            // A pending Alpha cancels this key. Otherwise Shift toggles STO and clears RCL, while
            // a plain press toggles RCL and clears STO.
            if (!Status.On)
                return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {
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
        }
        //---------------------------------------------
        //On Shift Del
        public void On53()
        {
            // Works only while editing. Shift toggles insert mode, a pending Alpha is cancelled,
            // and otherwise one input character is removed.
            if (!Status.Edit)
                return;
            //Nut Shift se chuyen trang thai cua insert
            if (Status.shift)
            {
                Status.Insert = !Status.Insert;
                Status.shift = false;
            }
            else
            {
                //phai kt trc khi x(hien tai dmh),xem xlt SO4
                //button x khong duoc bam khi o alpha
                if (Status.alpha)
                {
                    Status.alpha = false;
                }
                else
                {
                    DymMemoryComp.removeInputString();
                    // Deleting the last character returns the screen to the variable prompt and
                    // its stored value.
                    if (DymMemoryComp.totalInput == 0)
                        DrawTenBien(tenBien[posTenBien]);
                }
            }
                
        }
        //---------------------------------------------
        //On Shift Esc
        public void On54()
        {
            returnResult(0);
        }
        //On Shift =
        public void On84()
        {
            // Outside edit mode this only moves to the next variable and stays on the last one. In
            // edit mode it evaluates the typed value and stores it into the current variable.
            if (!Status.On)
                return;
            if (isShowResult)
                moveNext();
            else
            {
                if (!Status.Edit)
                {
                    //Trc tien can biet:
                    //-----------------------------------------
                    if (Status.shift)
                    {
                        Status.shift = false;
                    }
                    else
                    {
                        // The index is stepped forward and then back if it passes the end, so it
                        // always stays on a valid variable.
                        posTenBien++;
                        if (posTenBien < nBien)
                        {
                            DrawTenBien(tenBien[posTenBien]);
                        }
                        else
                        {
                            posTenBien--;
                            DrawTenBien(tenBien[posTenBien]);
                        }
                    }
                }
                else
                {
                    if (!Status.alpha)
                    {
                        if (!Status.shift)
                        {
                            Fraction result;
                            Fraction resultAns;
                            MsgBox msg;
                            try
                            {
                                // Evaluating writes its value into Ans. The old Ans is saved and
                                // restored, so typing a variable's value leaves Ans unchanged.
                                resultAns = StaMemoryComp.Ans;
                                Eval.EvalEqual(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput);
                                result = StaMemoryComp.Ans;
                                StaMemoryComp.Ans = resultAns;
                                // Stored only after a successful evaluation. Every failure path
                                // below returns before input is cleared or the selection moves.
                                StaMemoryComp.memorySTO(result, tenBien[posTenBien]);
                            }
                            catch (MathError)
                            {
                                // Each error box takes over the keypad and keeps the current
                                // handler to restore later. Overflow is shown as a math error, and
                                // any other exception is shown as a syntax error.
                                msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                                Form1.OnButtonClick -= Screen.ClickHandler;
                                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                                Form1.OnButtonClick += Screen.ClickHandler;
                                msg.OnReturn += new EventHandler(msg_OnReturn_84);
                                return;
                            }
                            catch (SyntaxError)
                            {
                                msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                                Form1.OnButtonClick -= Screen.ClickHandler;
                                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                                Form1.OnButtonClick += Screen.ClickHandler;
                                msg.OnReturn += new EventHandler(msg_OnReturn_84);
                                return;
                            }
                            catch (OverflowException)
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
                            // Clears the typed value only after it has been stored.
                            DymMemoryComp.totalInput = 0;
                            DymMemoryComp.posInput = 0;
                            Status.Edit = false;
                            //Ve ket qua luu tru trong mot o nho
                            posTenBien++;
                            if (posTenBien < nBien)
                            {
                                DrawTenBien(tenBien[posTenBien]);
                            }
                            else
                            {
                                posTenBien--;
                                DrawTenBien(tenBien[posTenBien]);
                            }
                            //----------------------
                        }
                    }
                }
                return;
            }
        }
        /// <summary>
        /// Choice 1 ends the session with code 0. Choices 2 and 3 return to editing the same input,
        /// with the screens refreshed and the output line showing zero.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    returnResult(0);
                    break;
                case 2:
                case 3:
                    Status.Edit = true;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.Draw(Fraction.num0);
                    break;
            }
        }

        //---------------------------------------------
        //Handler nhung nut con lai
        public static void OnXX(int btnID)
        {
            string tennut = "";
            string tennut2 = "";
            changeButtonToString(btnID, ref tennut, ref tennut2);
            if (tennut != "")
            {
                DymMemoryComp.addInputString(tennut);
            }
            if (tennut2 != "")
            {
                DymMemoryComp.addInputString(tennut2);
            }
        }

        /// <summary>
        /// The modifier priority is Shift, then Alpha, then RCL, then STO. Only the highest active
        /// modifier is consumed and cleared. Both outputs are reset first, so keys that produce
        /// nothing leave them empty.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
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
                    //AC
                    else result = "";
                    break;
                case 11:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[d/dx(]";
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
                    else result = "[S(]";

                    break;
                case 12:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // When not editing, the postfix operator is paired with Ans in st. The
                        // same pattern is used for x², x³, ^ and root.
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
                        // Shift on this key returns before the display switch while a value is
                        // being typed.
                        if (Status.Edit)
                            return;
                        outScreenComp.DrawABCDC();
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
                        // Outside edit mode this key changes how the value is displayed and adds
                        // no token.
                        outScreenComp.DrawThapPhanPhanSo();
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
                        else
                            result = "[root]";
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
                    else
                        result = "-";
                    break;
                case 31:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        outScreenComp.DrawDegreeThapPhan();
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
                        outScreenComp.DrawDegreeThapPhan();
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
                    //cos-1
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
                    //tan-1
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
                //Symbol ( ) , ;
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
                    //Tru trong o nho M
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // Shift on this key changes memory M directly and adds no token.
                        StaMemory.memoryM("[M-]");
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
                        result = "<M>";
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
                    else result = "7";
                    break;
                case 51:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<G>";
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
                    else result = "8";
                    break;
                case 52:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<T>";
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
                    else result = "9";
                    break;
                case 60:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<micro>";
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
                    else result = "4";
                    break;
                case 61:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<m>";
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
                    else result = "5";
                    break;
                case 62:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<k>";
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
                    else result = "6";
                    break;
                case 63:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[P]";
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
                    else result = "[x]";
                    break;
                case 64:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[C]";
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
                    else result = "[:]";
                    break;
                case 70:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<f>";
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
                    else result = "1";
                    break;
                case 71:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<p>";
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
                    else result = "2";
                    break;
                case 72:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<n>";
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
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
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
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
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
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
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
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "E";
                    break;
                case 83:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        Calc.OnDRG();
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
                default:
                    break;
            }
        }
        #endregion
        //--------------------------------------------------------------
        //Xu ly su kien tra ve cua Msg
        public void msg_OnReturnSolve(object sender, EventArgs e)
        {
            returnResult(2);
        }
        //Button event handler
        public void ButtonClick(object sender, EventArgs e)
        {
            //Bo di ky tu dau
            string sender2 = (string)sender;
            string sender3 = sender2.Substring(1);
            int btnID = System.Convert.ToInt32(sender3);
            //-------------------------------------------
            //Ket hop cac button voi nhau
            //nhan Solve -----------------------
            if (btnID == 10 && Status.shift)
            {
                Status.shift = false;
                Fraction result = Fraction.num0;
                MsgBox msg;
                try
                {
                    // The variable's stored value is passed to the solver along with its name. The
                    // stored value is replaced only after a successful solve.
                    result = solveEquation.Solve(StaMemoryComp.popMemory(tenBien[posTenBien]), 
                                                            tenBien[posTenBien]);
                }
                catch (MathError)
                {
                    // Any solver failure shows a box whose return ends the session with code 2. A
                    // math error is shown as a solve error.
                    msg = new MsgBox(Screen.ClickHandler, MsgType.SolveError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturnSolve);
                    return;
                }
                catch (SyntaxError)
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturnSolve);
                    return;
                }
                catch (SolveError)
                {
                    msg = new MsgBox(Screen.ClickHandler, MsgType.SolveError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturnSolve);
                    return;
                }
                // Set before drawing, so the next arrow or Shift = acts on the shown result.
                isShowResult = true;
                StaMemoryComp.memorySTO(result, tenBien[posTenBien]);
                DrawKetQua(tenBien[posTenBien]);
            }
            //-----------------------------------
            else
            {
                switch (btnID)
                {
                    //Shift Button--------------------
                    case 0://Shift Button
                        OnShift();
                        break;
                    //SolveR Button HAnlder ----------
                    case 13://SolveH Handler
                        On13();
                        break;
                    //-----------------------------------
                    case 40://X-TH-Y
                        On40();
                        break;
                    //Handler nut Up, Down-------------
                    case 1://Alpha Button
                        OnAlpha();
                        break;
                    case 2://Up
                        OnUp();
                        break;
                    case 3://Down
                        OnDown();
                        break;
                    //Handler Nut Left, Right --------
                    case 4://Left
                        OnLeft();
                        break;
                    case 5://Right
                        OnRight();
                        break;
                    //Xet toi toi tiep theo -----------------
                    case 6://Del
                        break;
                    //xu ly SHIft - Del ------------------
                    case 53:
                        On53();
                        break;
                    //Shift - Esc ------------
                    case 54:
                        On54();
                        break;
                    //Xu ly voi nut Shift - = ---------
                    case 84:
                        On84();
                        break;
                    //Handler cac phim con lai
                    default:
                        OnXX(btnID);
                        break;    
                }
            }
        }
    }
}
