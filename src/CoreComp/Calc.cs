using System;
using System.Windows.Forms;
using MIVIREX.Menu;
using MIVIREX.CoreComp;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.Exceptions;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using Screen = MIVIREX.DisplayScreen.Screen;


namespace MIVIREX.CoreComp
{
    public class Calc
    {
        /// <summary>
        /// Danh sach cac bien ma nguoi dung nhap du lieu.
        /// </summary>
        private STOStyle[] tenBien; //danh sach ten bien.
        private int nBien; //so bien.
        private int posTenBien; //vi tri bien.


        /// <summary>
        /// Tach ra lua bieu thuc.
        /// </summary>
        private LIST data;
        
        private static OutScreenComp outScreenComp;

        private bool isShowResult;
        private bool mStatusDisp;
        private bool StatusDisp
        {
            get { return mStatusDisp; }
            set { mStatusDisp = value; OutScreen.dispP.Visible = value; }
        }

        /// <summary>
        /// Mang chua tung dong de thuc hien.
        /// </summary>
        public string[] st;

        /// <summary>
        /// So luong dong
        /// </summary>
        public int nSt;

        /// <summary>
        /// Ket qua tinh toan cua moi cau.
        /// </summary>
        public int result;


        /// <summary>
        /// Xu ly khi ket thuc cau lenh
        /// </summary>
        public event EventHandler OnReturn;

        /// <summary>
        /// luu giu su kien truoc khi xu ly
        /// </summary>
        public EventHandler previousHanlder;
        
        /// <summary>
        /// Tach mang cac xau da dc tinh toan thanh danh sach cac dong tinh toan.
        /// </summary>
        /// <param name="st">Cac xau de tach.</param>
        /// <param name="nSt">So xau cua bieu thuc.</param>
        private void split(string[] st, int nSt)
        {
            // An expression that opens with a statement separator is rejected as a syntax error
            // before any line is built.
            if (st[0] == "(:)") 
                throw new SyntaxError();
            data = new LIST();

            int i = 0;
            // One line can hold at most 79 tokens. A longer run without a separator would overflow
            // this buffer.
            string[] temp = new string[79];
            int n = 0;

            // Statements are grouped by the "(:)" separator: each separator closes the current
            // group and adds it to data, and the final group is added after the loop. For example,
            // "1","[+]","2","(:)","3" gives two lines, {1 [+] 2} and {3}.
            while (i < nSt)
            {
                temp[n++] = st[i++];
                // i has already been advanced, so this looks at the token after the one just
                // copied, if there is one.
                if (i < nSt && st[i] == "(:)")
                {
                    // The separator itself is skipped and never copied into a line.
                    i++;
                    // The same temp buffer is handed to data.add for every line, and n is reset to
                    // 0 afterwards. The lines stay distinct only if data.add stores its own copy
                    // of the first n entries.
                    data.add(temp, n);
                    n = 0;
                }
            }

            // The last line is added even when it is empty, for example when the input ends with
            // "(:)".
            data.add(temp, n);
        }
       



        /// <summary>
        /// Tao danh sach ten bien
        /// </summary>
        private bool taoDanhSachTenBien()
        {

            // There is room for 9 distinct variables. A line that reads more than 9 distinct ones
            // would overflow this array.
            tenBien = new STOStyle[9];
            nBien = 0;
            // This collects the variables of the current line that have to be asked for. A
            // variable directly followed by "(=)" is being assigned rather than read, so it is not
            // prompted. A variable in the last position is always prompted.
            for (int i = 0; i < data.curPointer.nStArray; i++)
            {
                STOStyle temp = StaMemoryComp.checkToken(data.curPointer.stArray[i]);
                if (temp != STOStyle.None
                    && (i == data.curPointer.nStArray - 1 || data.curPointer.stArray[i+1] != "(=)"))
                {
                    int j;
                    // Each variable is prompted once, even if it appears several times in the
                    // line.
                    for (j = 0; j < nBien; j++)
                        if (tenBien[j] == temp)
                            break;
                    if (j == nBien)
                        tenBien[nBien++] = temp;
                }
            }
            // The prompt always restarts at the first collected variable.
            posTenBien = 0;

            // A false result means the line can be evaluated at once, with no input prompts.
            if (nBien == 0) return false;
            else return true;
        }
        
        /// <summary>
        /// Ve ten bien tren man hinh ket qua.
        /// </summary>
        private void DrawTenBien(STOStyle name)
        {
            // The cursor timer is stopped while the prompt row is redrawn, and turned back on
            // before the stored value is drawn.
            Screen.timerCursor.Enabled = false;
            int asc = 0;
            // Enum values 1 to 6 map in order to consecutive codes starting at 21. For example,
            // value 1 gives 21 and value 6 gives 26.
            if ((int)name >= 1 && (int)name <= 6)
            {
                asc = (int)name - 1 + 21;
            }
            else if (name == STOStyle.M)
                asc = 33;
            else if (name == STOStyle.X)
                asc = 44;
            else if (name == STOStyle.Y)
                asc = 45;
            int[] st = { 0, 112, 127, 127, 127, 127, 127, 127, 127, 127, 127 };
            // The first cell is replaced by the variable's code. The remaining 10 cells are the
            // rest of the prompt row.
            st[0] = asc;
            ScreenComp.DrawString(st, 11);
            
            st = new int[]{ 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137};
            OutScreen.DrawString(st, 11);
            
            Screen.timerCursor.Enabled = true;
            outScreenComp.Draw(StaMemoryComp.popMemory(name));
        }


        #region Ham xu ly phim

        /// <summary>
        /// The handler passed in is the key handler that is active before this Calc takes over.
        /// returnResult restores it when the calculation ends.
        /// </summary>
        public Calc(EventHandler handler, string[] st, int nSt)
        {
            this.st = st;
            this.nSt = nSt;
            this.previousHanlder = handler;
        }

        /// <summary>
        /// Khoi tao man hinh ket qua va tinh toan
        /// </summary>
        public void Init()
        {
            outScreenComp = Comp.outScreenComp;
            try
            {
                split(st, nSt);
            }
            catch
            {
                MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                // Key presses are rerouted to the message box until it returns. The handler is
                // removed before Screen.ClickHandler is replaced, so the old delegate is not left
                // attached.
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn);
                return;
            }
            if (taoDanhSachTenBien())
                DrawTenBien(tenBien[posTenBien]);
            else
            {
                calculate1();
                isShowResult = true;
                // The status indicator is lit only while more lines are still to run after the
                // current one.
                StatusDisp = data.curPointer != data.pTail;
            }
            // The input buffer is cleared so that the next key press starts a fresh entry.
            DymMemoryComp.totalInput = 0;
            DymMemoryComp.posInput = 0;
        }

        /// <summary>
        /// This handles the result of the dialog shown for a syntax or math error during Init or
        /// calculate1. Result 1 ends the calculation with code 0. Results 2 and 3 refresh the
        /// output and end with code 2. Any other result leaves things unchanged.
        /// </summary>
        public void msg_OnReturn(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    returnResult(0);
                    break;
                case 2:
                case 3:
                    outScreenComp.refresh();
                    returnResult(2);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// This ends the calculation. It stores the result code, gives key input back to the
        /// handler that was active before Calc, re-enables the cursor, and raises OnReturn. Callers
        /// pass 0 to 5 depending on how the calculation ended.
        /// </summary>
        public void returnResult(int r)
        {
            result = r;
            Form1.OnButtonClick -= Screen.ClickHandler;
            // The handler is wrapped in a new delegate so that the later -= removes exactly the
            // instance that was added here.
            Screen.ClickHandler = new EventHandler(previousHanlder);
            Form1.OnButtonClick += Screen.ClickHandler;

            Screen.timerCursor.Enabled = true;

            if (OnReturn != null)
            {
                EventArgs ep = new EventArgs();
                OnReturn(this, ep);
            }
        }

        /// <summary>
        /// This copies the current line's tokens into the dynamic input buffer and evaluates the
        /// line. On success it draws the result and resets the buffer. On failure it shows an error
        /// dialog and returns early, leaving the buffer as it is so the user can edit it.
        /// </summary>
        public void calculate1()
        {
            DymMemoryComp.posInput = 0;
            DymMemoryComp.totalInput = 0;
            int i = 0;
            for (; i < data.curPointer.nStArray; i++)
            {
                DymMemoryComp.addInputString(data.curPointer.stArray[i]);
            }
            MsgBox msg; 
            try
            {
                Eval.EvalEqual(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput);
                outScreenComp.Draw();
            }
            catch (MathError)
            {
                msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn);
                return;
            }
            catch (SyntaxError)
            {
                msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn);
                return;
            }
            catch (OverflowException)
            {
                msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn);
                return;
            }
            catch
            {
                msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn);
                return;
            }
            // A fresh workspace is started only after a successful evaluation.
            DymMemoryComp.newWorkSpace();
            DymMemoryComp.totalInput = 0;
            DymMemoryComp.posInput = 0;
            // Leaving edit mode lets the next EXE press move on to the next line.
            Status.Edit = false;
        }

        /// <summary>
        /// This re-evaluates whatever is in the input buffer, after the user has edited a result
        /// while more lines remain. Its error dialogs use msg_OnReturn_84, so choosing to go back
        /// returns the user to editing rather than ending the calculation.
        /// </summary>
        public void calculate2()
        {
            MsgBox msg;
            try
            {
                Eval.EvalEqual(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput);
                outScreenComp.Draw();
            }
            catch (MathError)
            {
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
            DymMemoryComp.totalInput = 0;
            DymMemoryComp.posInput = 0;
            Status.Edit = false;
        }

        /// <summary>
        /// This is the EXE action on a result screen. If the user has typed input, it is either
        /// evaluated (when more lines remain) or the calculation ends with code 1. Otherwise the
        /// next line runs, and after the last line it wraps around to the first.
        /// </summary>
        private void moveNext()
        {
            if (DymMemoryComp.totalInput > 0)
            {
                if (StatusDisp)
                {
                    calculate2();
                }
                else
                {
                    returnResult(1);
                }
            }
            else
            {
                if (data.curPointer == data.pTail)
                {
                    // After the last line, the cycle starts again from the first line, so the
                    // variables are prompted again.
                    data.curPointer = data.pHead;
                    if (taoDanhSachTenBien())
                    {
                        DrawTenBien(tenBien[posTenBien]);
                        isShowResult = false;
                        StatusDisp = false;
                    }
                    else
                    {
                        calculate1();
                        isShowResult = true;
                        StatusDisp = data.curPointer != data.pTail;
                    }
                }
                else
                {
                    data.curPointer = data.curPointer.pNext;
                    if (taoDanhSachTenBien())
                    {
                        DrawTenBien(tenBien[posTenBien]);
                        isShowResult = false;
                        StatusDisp = false;
                    }
                    else
                    {
                        calculate1();
                        isShowResult = true;
                        StatusDisp = data.curPointer != data.pTail;
                    }
                }
            }
        }

        /// <summary>
        /// Shift and alpha are mutually exclusive: turning shift on or off always clears alpha. The
        /// press is ignored while the calculator is off.
        /// </summary>
        public static void OnShift()
        {
            if (!Status.On)
                return;
            Status.shift = !Status.shift;
            if (Status.alpha)
                Status.alpha = false;
        }
    
        public static void OnAlpha()
        {
            if (!Status.On)
                return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }

        /// <summary>
        /// On a result screen, this key ends the calculation with code 2, but only after the last
        /// line. During a variable prompt, the first press enters edit mode with the cursor at the
        /// end of the stored value. Later presses move the cursor one step left.
        /// </summary>
        public void OnLeft()
        {
            if (isShowResult)
            {
                if (!StatusDisp)
                {
                    returnResult(2);
                }
            }
            else
            {
                if (!Status.On)
                    return;
                if (!Status.Edit)
                {
                    Fraction frac = Fraction.num0;
                    // The pending entry is popped back into the input string so that it can be
                    // edited in place.
                    DymMemoryComp.inputArrayComp.pop(ref DymMemoryComp.inputStringComp,
                                        ref frac, ref DymMemoryComp.totalInput, ref StaMemoryComp.DisplayDo);
                    DymMemoryComp.posInput = DymMemoryComp.totalInput;
                    ScreenComp.inputScreenComp.posCursor = ScreenComp.inputScreenComp.n;
                    ScreenComp.inputScreenComp.refreshAdd();
                    Status.Edit = true;
                }
                else if (DymMemoryComp.posInput > 0)
                {
                    --DymMemoryComp.posInput;
                    ScreenComp.inputScreenComp.moveLeft();
                }
            }
        }

        /// <summary>
        /// This mirrors OnLeft, except that entering edit mode puts the cursor at position 0.
        /// </summary>
        public void OnRight()
        {
            if (isShowResult)
            {
                if (!StatusDisp)
                {
                    returnResult(2);
                }
            }
            else
            {
                if (!Status.On)
                    return;
                if (!Status.Edit)
                {
                    Fraction frac = Fraction.num0;
                    DymMemoryComp.inputArrayComp.pop(ref DymMemoryComp.inputStringComp,
                                        ref frac, ref DymMemoryComp.totalInput, ref StaMemoryComp.DisplayDo);
                    DymMemoryComp.posInput = 0;
                    ScreenComp.inputScreenComp.posCursor = 0;
                    ScreenComp.inputScreenComp.refreshAdd();
                    Status.Edit = true;
                }
                else if (DymMemoryComp.posInput < DymMemoryComp.totalInput)
                {
                    ++DymMemoryComp.posInput;
                    ScreenComp.inputScreenComp.moveRight();
                }
            }
        }

        /// <summary>
        /// This key has no effect while editing. On the result of the last line it ends the
        /// calculation with code 3. OnDown works the same way with code 4.
        /// </summary>
        public void OnUp()
        {
            if (Status.Edit)
                return;
            if (isShowResult)
                if (data.curPointer == data.pTail)
                    returnResult(3);
        }

        public void OnDown()
        {
            if (Status.Edit)
                return;
            if (isShowResult)
                if (data.curPointer == data.pTail)
                    returnResult(4);
        }
        /// <summary>
        /// This opens the constants menu. It takes over key input until the menu returns, and
        /// const1_OnReturn then inserts the chosen constant.
        /// </summary>
        public static void On13()
        {
            Const frm = new Const(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(frm.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            frm.OnReturn += new EventHandler(const1_OnReturn);
        }

        /// <summary>
        /// Inserting a constant switches to edit mode, so the stored value is not committed
        /// unchanged.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = true;
            Const frm = (Const)sender;
            DymMemoryComp.addInputString(frm.stResult);

            outScreenComp.refresh();
        }

        /// <summary>
        /// This opens the angle unit menu the way On13 opens the constants menu, and dRG_OnReturn
        /// then inserts the chosen mark. AC in the menu is passed on as AC of the prompt that
        /// opened it; SOLVE's prompt opens it too.
        /// </summary>
        public static void OnDRG()
        {
            DRG drg1 = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg1.OnReturn += new EventHandler(dRG_OnReturn);
        }

        public static void dRG_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = true;
            DRG drg1 = (DRG)sender;
            switch (drg1.result)
            {
                case 0:
                    Screen.ClickHandler("b54", e);
                    break;
                case 11:
                    DymMemoryComp.addInputString("[fDeg]");
                    outScreenComp.refresh();
                    break;
                case 12:
                    DymMemoryComp.addInputString("[fRad]");
                    outScreenComp.refresh();
                    break;
                case 13:
                    DymMemoryComp.addInputString("[fGra]");
                    outScreenComp.refresh();
                    break;
            }
        }

        #region Cac phim chuc nang chinh

        /// <summary>
        /// Shift together with this key toggles STO and cancels RCL. Without shift it toggles RCL
        /// and cancels STO, so at most one of the two is ever set. In alpha mode the press only
        /// cancels alpha.
        /// </summary>
        public static void On40()
        {
            if (!Status.On)
                return;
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
        /// This is DEL. It does nothing outside edit mode. With shift it toggles insert mode.
        /// Otherwise it deletes one token, and once the buffer is empty it redraws the current
        /// variable prompt.
        /// </summary>
        public void On53()
        {
            if (!Status.Edit)
                return;

            if (Status.shift)
            {
                Status.Insert = !Status.Insert;
                Status.shift = false;
            }
            else if (Status.alpha)
            {
                Status.alpha = false;
                return;
            }
            else
            {
                DymMemoryComp.removeInputString();
                if (DymMemoryComp.totalInput == 0)
                    DrawTenBien(tenBien[posTenBien]);
            }
        }

        public void On54()
        {
            returnResult(0);
        }

        /// <summary>
        /// This is EXE, and it has three roles. On a result screen it moves to the next line. On a
        /// prompt it accepts the shown value and moves to the next variable. While editing a prompt
        /// it evaluates the typed entry and stores it into the current variable.
        /// </summary>
        public void On84()
        {
            if (!Status.On)
                return;
            if (isShowResult)
            {
                moveNext();
            }
            else if (!Status.Edit && Status.shift)
            {
                Status.shift = false;
            }
            else if (!Status.Edit)
            {
                // EXE without editing keeps the variable's current stored value. Once every
                // variable has been answered, the line is evaluated.
                posTenBien++;
                if (posTenBien < nBien)
                {
                    DrawTenBien(tenBien[posTenBien]);
                }
                else
                {
                    // isShowResult is set before calculate1 runs, so a later EXE continues to the
                    // next line even if the evaluation failed.
                    isShowResult = true;
                    StatusDisp = data.curPointer != data.pTail;
                    calculate1();
                }
            }
            else if (!Status.alpha && !Status.shift)
            {
                Fraction value;
                MsgBox msg;
                try
                {
                    // Evaluation writes its result into Ans. Ans is saved here and restored
                    // afterwards, so entering a variable value does not change Ans; only the value
                    // goes into the variable.
                    Fraction oldAns = StaMemoryComp.Ans;
                    Eval.EvalEqual(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput);
                    value = StaMemoryComp.Ans;
                    StaMemoryComp.Ans = oldAns;
                    StaMemoryComp.memorySTO(value, tenBien[posTenBien]);
                }
                catch (MathError)
                {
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
                DymMemoryComp.totalInput = 0;
                DymMemoryComp.posInput = 0;
                Status.Edit = false;
                // The next variable is prompted only after the current one has been stored
                // successfully.
                posTenBien++;
                if (posTenBien < nBien)
                {
                    DrawTenBien(tenBien[posTenBien]);
                }
                else
                {
                    isShowResult = true;
                    StatusDisp = data.curPointer != data.pTail;
                    calculate1();
                }
            }
        }
        /// <summary>
        /// This handles the error dialog raised while a value is being entered or re-evaluated.
        /// Result 1 ends the calculation with code 0. Results 2 and 3 go back to editing the same
        /// input, with the screens redrawn and the output shown as zero.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1: //Cance
                    returnResult(0);
                    break;
                case 2://Goto
                case 3://quit
                    Status.Edit = true;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());//Refresh inputScreenComp
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs()); //Refresh inputArrayComp
                    outScreenComp.Draw(Fraction.num0);
                    break;
                default:
                    break;
            }
        }
        #endregion


        /// <summary>
        /// This handles every key without its own handler. If the key produced a second token, it
        /// is added after the first token.
        /// </summary>
        public static void OnXX(int btnID)
        {
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            // When st is set, it is added after result. Keys that pair "(Ans)" with an operator
            // therefore insert both, and that happens only outside edit mode.
            if (result != "")
            {
                DymMemoryComp.addInputString(result);
            }
            if (st != "")
            {
                DymMemoryComp.addInputString(st);
            }
        }

        /// <summary>
        /// Ham chuyen doi Keyboad -> chuoi tuong ung tương ứng
        /// </summary>
        /// <param name="btnID">ID do Keyboad gửi đến</param>
        /// <param name="result">xâu gửi về sẽ được chèn vào xâu.</param>
        /// <param name="st">mảng các xâu được trả về.</param>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                case 10://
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
                    else
                        result = "";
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
                        result = "(:)"; //xuống hàng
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
                        result = "[S(]";
                    break;
                case 12://inverse
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // Outside edit mode the key is paired with "(Ans)", so that in the
                        // calculator's manner the operator applies to the previous answer.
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
                    else
                        result = "[^-1]";
                    break;

                case 20:
                    if (Status.shift)
                    {
                        // In edit mode this shifted key only clears shift and returns early; the
                        // display conversion runs only on a result.
                        Status.shift = false;
                        if(Status.Edit)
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
                        result = "[/]";//Phân số
                    } 
                    else
                    {
                        outScreenComp.DrawThapPhanPhanSo();
                    }
                    break;

                case 21:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[cuberoot]"; //Căn bậc 3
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
                        result = "[sqrt]"; //Căn bậc 2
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
                        else
                            result = "[x³]"; //Mũ 3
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
                    else
                        result = "[x²]"; //Mũ 2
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
                            result = "[root]"; //Mũ can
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
                    else
                        result = "[^]"; //Mũ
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
                    else
                        result = "[lg]";
                    break;

                case 25:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[e^]";//hàm e mũ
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
                    else
                        result = "[ln]";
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
                        result = "[degree]"; // 123 ' 4 ' 5 '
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
                    else
                        result = "";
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
                    else
                        result = "[sin]";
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
                    else
                        result = "[cos]";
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
                    else
                        result = "[tan]";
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
                    else
                        result = "(";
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
                    else
                        result = ")";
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
                    else
                        result = ",";
                    break;

                case 45:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // Shift with this key updates memory M directly and inserts no token.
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
                    else
                        result = "";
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
                        result = "7";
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
                        result = "8";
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
                        result = "9";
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
                        result = "4";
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
                        result = "<k>";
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
                    else
                        result = "[x]";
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
                        result = "[:]";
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
                        result = "<p>";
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
                        result = "<n>";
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
                    else
                        result = "[+]";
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
                    else
                        result = "0";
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

                    /* B2 */
                case 13: break;
                case 14: break;
                case 15: break;
                case 16: break;
                case 17: break;
                case 18: break;
                case 19: break;

                    /* B3 */
                case 26: break;
                case 27: break;
                case 28: break;
                case 29: break;

                    /* B4 */
                case 36: break;
                case 37: break;
                case 38: break;
                case 39: break;
                case 40: break;
                case 41: break;

                    /* B5 */
                case 46: break;
                case 47: break;
                case 48: break;
                case 49: break;

                /* B6 */
                case 65: break;
                case 66: break;
                case 67: break;
                case 68: break;
                case 69: break;

                    /* B7*/
                case 75: break;
                case 76: break;
                case 77: break;
                case 78: break;
                case 79: break;
                       
            }
        }

        /// <summary>
        /// The sender is a key name whose characters after the first form the numeric id. A name
        /// whose remainder is not an integer makes Convert.ToInt32 throw.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            string name = (string)sender;
            string s = name.Substring(1);
            int id = Convert.ToInt32(s);
            // Key 10 with no mode active ends the calculation with code 5. With a mode active it
            // is handled as an ordinary key, for example alpha with key 10 inserts "(=)".
            if (id == 10)
                if (!Status.alpha && !Status.RCL && !Status.shift && !Status.STO)
                {
                    returnResult(5);
                    return;
                }

            switch (id)
            {
                case 0:
                    OnShift();
                    break;
                case 1:
                    OnAlpha();
                    break;

                case 13://OPTN
                    On13();
                    break;

                case 2://UP
                    OnUp();
                    break;
                case 3://DOWN
                    OnDown();
                    break;
                case 4://LEFT
                    OnLeft();
                    break;
                case 5://RIGHT
                    OnRight();
                    break;
                case 6:
                    break;
                case 40:
                    On40();
                    break;

                case 53://DEL
                    On53();
                    break;
                case 54://AC
                    On54();
                    break;
                case 84://EXE
                    On84();
                    break;

                default:
                    OnXX(id);//Đưa cho hàm thường ChangeButtonToString
                    break;
            }

        }


        #endregion

    }
}
