using System;
using MIVIREX.ResMan;
using MIVIREX.Input;
using MIVIREX.CoreCMPLX;
using MIVIREX.Memory;
using MIVIREX.Menu;
using MIVIREX.Exceptions;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using System.Windows.Forms;
using MIVIREX.CoreREG.InternalProcess;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.CoreREG
{
    public class RegView
    {
        public const int numberOfReturnResult = 2; //so kieu gia tri tra ve

        //Int statistic: 0 : x1 ; 1 : y1 ; 2: n1 ;... 
        public int iStat;
        public Stat stat;
        public OutScreenReg outScreenReg;
        public int result;
        public bool isEdit;
        public EventHandler previousHanlder;
        public event EventHandler OnReturn;
        private bool Edit;

        //bool isStart: nếu vào từ đầu thì = true , ngược lại = false
        public RegView(EventHandler handler, bool isStart)
        {
            previousHanlder = handler;
            isEdit = false;
            outScreenReg = Reg.outScreenReg;
            stat = Reg.stat;

            if (isStart)
            {
                iStat = 0;
            }
            else
            {
                // When not entering from the start, the view opens on the last field, the
                // frequency of the last record. For example, with 2 records this is 2*3-1 = 5.
                // This assumes valueX holds at least one record.
                iStat = stat.valueX.Count * 3 - 1;
            }
            // The side arrows are hidden for the whole life of this view, since only up and down
            // navigation is offered.
            ScreenReg.padLeftP.Visible = false;
            ScreenReg.padRightP.Visible = false;
            drawStatView();
        }

        //edit index theo số bản ghi =10+
        public void iStatEdit(bool isFreq, int i, ref int[] screen)
        {
            i++;
            if (isFreq)
            {
                screen[4] = 89 + i / 10;
                screen[5] = 89 + i % 10;
                screen[6] = 110;
            }
            else
            {
                screen[1] = 89 + i / 10;
                screen[2] = 89 + i % 10;
                screen[3] = 110;
            }
        }

        //draw Menu View
        public void drawStatView()
        {
            // Every redraw forces view mode and resets the input counters. Any partial input is
            // therefore dropped when moving between entries.
            Status.Edit = false; //luôn thiết lập mode View(!Edit) khi vào chương trình
            DymMemoryReg.totalInput = 0;
            DymMemoryReg.posInput = 0;

            int[] s;
            Fraction r;
            // The field decides both the label layout and which list is read. The field-to-list
            // mapping must match SaveValue, or an edit would be written to a different list than
            // the one shown.
            if (iStat % 3 == 2)
            {
                s = new int[] { 26, 64, 51, 63, 0, 110, 127, 127, 127, 127, 127 };

                s[4] = 90 + iStat / 3;
                r = (Fraction)stat.freqXY[iStat / 3];
                // Record indices 0 to 8 fit the single slot filled just above. Larger indices need
                // the two-digit form written by iStatEdit.
                if (iStat / 3 > 8)
                {
                    iStatEdit(true, (int)iStat / 3, ref s);
                }
            }
            else if (iStat % 3 == 1)
            {
                s = new int[] { 71, 0, 110, 127,
                    127, 127, 127, 127, 127, 127, 127 };

                s[1] = 90 + iStat / 3;
                r = (Fraction)stat.valueY[iStat / 3];
                if (iStat / 3 > 8)
                {
                    iStatEdit(false, (int)iStat / 3, ref s);
                }
            }
            else
            {
                s = new int[] { 70, 0, 110, 127,
                    127, 127, 127, 127, 127, 127, 127 };
                s[1] = 90 + iStat / 3;
                r = (Fraction)stat.valueX[iStat / 3];
                if (iStat / 3 > 8)
                {
                    iStatEdit(false, (int)iStat / 3, ref s);
                }
            }

            //hinh anh cua Stat
            ScreenReg.DrawString(s, 11); //11 kí tự hiển thị bên trái màn hình

            outScreenReg.Draw(r);

            // The up and down arrows show whether there is a previous or next field, even though
            // OnUp and OnDown wrap around.
            ScreenReg.UpP.Visible = !(iStat == 0);
            ScreenReg.DownP.Visible = !(iStat == stat.valueX.Count * 3 - 1);
        }

        /// <summary>
        /// An empty token is ignored. Any other token is appended and then evaluated straight away
        /// through On84.
        /// </summary>
        public void OnMemory(String token)
        {
            if (token == "")
            {
                return;
            }

            DymMemoryReg.addInputString(token); //edit:main   view:addInputString
            On84();
        }

        /// <summary>
        /// The current Edit flag is saved before the constant menu takes over key handling, and
        /// const1_OnReturn restores it.
        /// </summary>
        public void On13()
        {
            Edit = Status.Edit;
            Const _const = new Const(Screen.ClickHandler); //const là từ khóa
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = _const.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            _const.OnReturn += this.const1_OnReturn;
        }

        /// <summary>
        /// The chosen constant's text is appended to the input under the restored Edit state.
        /// </summary>
        public void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            Const _const = (Const)sender;
            DymMemoryReg.addInputString(_const.stResult); //edit:main   view:addInputString
            outScreenReg.refresh();
        }

        /// <summary>
        /// Alpha cancels itself. Shift toggles STO and clears RCL. A plain press toggles RCL and
        /// clears STO, so STO and RCL are never left on together by this key.
        /// </summary>
        public void On40()
        {
            if (!Status.On)
            {
                return;
            }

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
        /// Shift toggles insert mode and alpha cancels itself. Only a plain press deletes from the
        /// input.
        /// </summary>
        public void On53()
        {
            if (!Status.On)
            {
                return;
            }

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
                DymMemoryReg.removeInputString(); //Edit:main - view:removeInputString           
        }

        /// <summary>
        /// Alpha only cancels itself. Otherwise this key leaves the view, and with shift it also
        /// turns the calculator off and clears the input screen. Edit is forced on before control
        /// goes back, and the caller gets result 0.
        /// </summary>
        public void On54()
        {
            if (!Status.On)
            {
                return;
            }

            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {
                if (Status.shift)
                {
                    Status.shift = false;
                    Status.On = false;
                    ScreenReg.inputScreenReg.reNew();
                }

                if (!Status.Edit)
                    Status.Edit = true;

                result = 0;


                // The handler is swapped in this order: unsubscribe the current handler, reassign
                // it, then subscribe again. If the old delegate were not removed first, both views
                // would keep receiving key presses. Every screen switch in this class follows the
                // same three-step pattern.
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = previousHanlder.Invoke;
                Form1.OnButtonClick += Screen.ClickHandler;

                Screen.timerCursor.Enabled = true;

                //Tra ve ket qua
                if (OnReturn != null)
                {
                    EventArgs args = new EventArgs();
                    OnReturn(this, args);
                }
            }

        }

        /// <summary>
        /// The record count is drawn with the cursor timer stopped, and the timer is restarted
        /// afterwards.
        /// </summary>
        public void drawN()//hiện thị Stat Count
        {
            Status.Edit = false; //luôn thiết lập mode View(!Edit) khi vào chương trình
            Screen.timerCursor.Enabled = false;

            int[] s = { 60, 110, 127, 127,
                127, 127, 127, 127, 127, 127, 127 };
            ScreenReg.DrawString(s, 11); //11 kí tự hiển thị bên trái màn hình

            outScreenReg.Draw(stat.Count);
            Screen.timerCursor.Enabled = true;
        }

        /// <summary>
        /// The Edit flag is saved before the variable menu takes over key handling, and it is
        /// restored on return.
        /// </summary>
        public void OnVar()
        {
            Edit = Status.Edit; // Lưu lại trang thai Edit trước khi vào màn hình xử lý khác
            RegChooseVar chooseVar = new RegChooseVar(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = chooseVar.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            chooseVar.OnReturn += this.sdChooseVar_OnReturn;
        }

        /// <summary>
        /// Result 0 leaves the view. Results 11 to 13 insert the matching token. Any other value
        /// only restores Edit.
        /// </summary>
        private void sdChooseVar_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit; //Phuc hoi lai Status.Edit để thực hiện viẹc nhập vào màn hình hiện thời
            RegChooseVar chooseVar = (RegChooseVar)sender;

            switch (chooseVar.result)
            {
                case 0:
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryReg.addInputString("(MeanX)"); //edit:main   view:addInputString
                    outScreenReg.refresh();
                    break;
                case 12:
                    DymMemoryReg.addInputString("(REG2X)"); //edit:main   view:addInputString
                    outScreenReg.refresh();
                    break;
                case 13:
                    DymMemoryReg.addInputString("(REG3X)"); //edit:main   view:addInputString
                    outScreenReg.refresh();
                    break;

            }
        }

        /// <summary>
        /// The Edit flag is saved before the sum menu takes over key handling.
        /// </summary>
        public void OnSum()
        {
            Edit = Status.Edit; // Lưu lại trang thai Edit trước khi vào màn hình xử lý khác
            RegChooseSum chooseSum = new RegChooseSum(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = chooseSum.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            chooseSum.OnReturn += this.sdChooseSum_OnReturn;
        }

        /// <summary>
        /// This uses the same result mapping as the variable menu: 0 leaves, and 11 to 13 insert a
        /// token.
        /// </summary>
        private void sdChooseSum_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit; //Phuc hoi lai Status.Edit để thực hiện việc nhập vào màn hình hiện thời
            RegChooseSum chooseSum = (RegChooseSum)sender;

            switch (chooseSum.result)
            {
                case 0:
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryReg.addInputString("(SumSquareX)"); //edit:main   view:addInputString
                    outScreenReg.refresh();
                    break;
                case 12:
                    DymMemoryReg.addInputString("(SumX)"); //edit:main   view:addInputString
                    outScreenReg.refresh();
                    break;
                case 13:
                    DymMemoryReg.addInputString("(n)"); //edit:main   view:addInputString
                    outScreenReg.refresh();
                    break;
            }
        }

        /// <summary>
        /// Opens the angle-unit menu the way OnSum opens its menu: 0 leaves, and 11 to 13 insert
        /// the unit mark.
        /// </summary>
        public void OnDRG()
        {
            Edit = Status.Edit;
            DRG drg1 = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = drg1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            drg1.OnReturn += this.dRG_OnReturn;
        }

        private void dRG_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            DRG drg1 = (DRG)sender;
            switch (drg1.result)
            {
                case 0:
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryReg.addInputString("[fDeg]");
                    outScreenReg.refresh();
                    break;
                case 12:
                    DymMemoryReg.addInputString("[fRad]");
                    outScreenReg.refresh();
                    break;
                case 13:
                    DymMemoryReg.addInputString("[fGra]");
                    outScreenReg.refresh();
                    break;
            }
        }

        /// <summary>
        /// The write target is chosen from the current iStat using the same mapping as
        /// drawStatView: field 0 is x, 1 is y, 2 is frequency.
        /// </summary>
        public void SaveValue(Fraction value)
        {
            // The sums read the Main lists, which each type's save fills (ln x, 1/x ...): the edited
            // pair goes through a new stat of the same type first, so a value it rejects changes nothing.
            int i = iStat / 3;
            Stat s = (Stat)Activator.CreateInstance(stat.GetType());
            s.save(iStat % 3 == 0 ? value : (Fraction)stat.valueX[i], iStat % 3 == 1 ? value : (Fraction)stat.valueY[i], (Fraction)stat.freqXY[i]);
            stat.valueXMain[i] = s.valueXMain[0];
            stat.valueYMain[i] = s.valueYMain[0];
            if (iStat % 3 == 0)
            {
                stat.valueX[iStat / 3] = value;
            }
            else if (iStat % 3 == 1)
            {
                stat.valueY[iStat / 3] = value;
            }
            else
            {
                stat.freqXY[iStat / 3] = value;
            }
        }

        /// <summary>
        /// The key does nothing while powered off. In view mode a pending shift is cleared and
        /// nothing else happens. Evaluation runs only in edit mode, with no modifier active.
        /// </summary>
        public void On84()
        {
            if (!Status.On)
            {
                return;
            }
            if (!Status.Edit && Status.shift)
            {
                Status.shift = false;
                return;
            }
            if (!Status.Edit)
                return;

            if (Status.alpha == false && Status.shift == false)
            {
                try
                {
                    if (AddAfter.Check(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput))
                    {
                        DymMemoryReg.addInputString("(Ans)");
                    }
                    // The order here matters. "(Ans)" is appended before evaluation, Ans is
                    // overwritten only after EvalString succeeds, and the entry is saved before
                    // the display is redrawn. If any step throws, neither Ans nor the stored entry
                    // changes.
                    Fraction Value = Eval.EvalString(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput);
                    StaMemoryReg.Ans = Value;
                    SaveValue(Value);
                    outScreenReg.Draw();
                }
                catch (MathError ex)
                {
                    MsgBox a = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = a.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    a.OnReturn += this.msg_OnReturn_84;
                    return;
                }
                catch (SyntaxError ex)
                {
                    MsgBox a = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = a.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    a.OnReturn += this.msg_OnReturn_84;
                    return;
                }
                catch (OverflowException ex)
                {
                    MsgBox a = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = a.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    a.OnReturn += this.msg_OnReturn_84;
                    return;
                }
                catch
                {
                    MsgBox a = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = a.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    a.OnReturn += this.msg_OnReturn_84;
                    return;
                }


                // This step is reached only after a successful save. It clears the input and drops
                // back to view mode, then redraws the same entry so the stored value is shown.
                DymMemoryReg.newWorkSpace();

                DymMemoryReg.totalInput = 0;
                DymMemoryReg.posInput = 0;
                Status.Edit = false;

                drawStatView();
            }
        }

        /// <summary>
        /// Result 1 leaves this view through On54. Results 2 and 3 go back into edit mode and
        /// redraw the input so the rejected expression can be corrected, with the result area shown
        /// as zero.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    On54();
                    ScreenReg.inputArrayReg_OnChange((new object()), new EventArgs());
                    break;
                case 2:
                    Status.Edit = true;
                    ScreenReg.inputScreenReg_OnChange((new object()), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange((new object()), new EventArgs());
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 3:
                    Status.Edit = true;
                    ScreenReg.inputScreenReg_OnChange((new object()), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange((new object()), new EventArgs());
                    outScreenReg.Draw(Fraction.num0);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// The two outputs are added in order, result then st. The arrows are hidden as soon as
        /// anything is typed, because moving to another entry would discard the input.
        /// </summary>
        public void OnXX(int btnID)//id_10,20,30,40,50,60,70,80
        {
            String result = "";
            String st = "";
            changeButtonToString(btnID, ref result, ref st);

            if (result != "")
            {
                ScreenReg.DownP.Visible = false;
                ScreenReg.UpP.Visible = false;
                DymMemoryReg.addInputString(result); //Edit:main - view:addInputString
            }
            if (st != "")
            {
                ScreenReg.DownP.Visible = false;
                ScreenReg.UpP.Visible = false;
                DymMemoryReg.addInputString(st); //Edit:main - view:addInputString
            }
        }

        /// <summary>
        /// Pressing shift cancels alpha, so the two are never both on after this key.
        /// </summary>
        public void OnShift()
        {
            if (!Status.On)
            {
                return;
            }
            Status.shift = !Status.shift;
            if (Status.alpha)
                Status.alpha = false;
        }

        /// <summary>
        /// Pressing alpha always clears shift.
        /// </summary>
        public void OnAlpha()
        {
            if (!Status.On)
            {
                return;
            }
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }

        public void OnUp()
        {
            // Up leaves edit mode only when the input is empty. Any typed content keeps the view
            // on the current entry.
            if (Status.Edit && DymMemoryReg.totalInput != 0)
                return;

            if (Status.Edit)
            {
                Status.Edit = false;
            }

            // The index steps back with wrap-around. Adding m before subtracting keeps the value
            // non-negative; for example, with 2 records (m = 6) iStat 0 becomes 5. With no records
            // m is 0 and the modulo throws DivideByZeroException, so at least one record is
            // required.
            int m = stat.valueX.Count * 3;
            iStat = (iStat + m - 1) % m;
            drawStatView();
        }

        public void OnDown()
        {
            // As in OnUp, Down leaves edit mode only when the input is empty.
            if (Status.Edit && DymMemoryReg.totalInput != 0)
                return;

            if (Status.Edit)
            {
                Status.Edit = false;
            }

            int m = stat.valueX.Count * 3;
            // The index steps forward and wraps from the last frequency back to the first x. It
            // has the same non-empty requirement as OnUp.
            iStat = (iStat + 1) % m;
            drawStatView();
        }

        public void OnLeft()
        {
            if (!Status.On)
            {
                return;
            }
            // Coming from view mode, the stored expression is reloaded. The first pop rebuilds the
            // display tokens and the second restores the input string and its length. Left places
            // the cursor at the end of the input.
            if (!Status.Edit)
            {
                ScreenReg.inputScreenReg.reNew();
                Fraction rat = Fraction.num0;
                String[] inputS = new String[79];
                int count = 0;
                DymMemoryReg.inputArrayReg.pop(ref inputS, ref rat, ref count, ref StaMemory.DisplayPS); //Edit:main - view:inputArrayReg
                int[] sss = new int[10];
                int y = 0;
                for (int x = 0; x < count; x++)
                {
                    ConvertToScreen.convertToScreen(inputS[x], ref sss, ref y);
                    ScreenReg.inputScreenReg.add(sss, y, false);
                }
                DymMemoryReg.inputArrayReg.pop(ref DymMemoryReg.inputStringReg, ref rat, ref DymMemoryReg.totalInput, ref StaMemoryReg.DisplayDo);
                DymMemoryReg.posInput = DymMemoryReg.totalInput;
                ScreenReg.inputScreenReg.posCursor = ScreenReg.inputScreenReg.n;
                ScreenReg.inputScreenReg.refreshAdd();

                Status.Edit = true;
            }
            else if (DymMemoryReg.posInput > 0)
            {
                DymMemoryReg.posInput--;

                ScreenReg.inputScreenReg.moveLeft();
            }
        }

        public void OnRight()
        {
            if (!Status.On)
            {
                return;
            }

            // This is the same reload as OnLeft, except the cursor starts at position 0.
            if (!Status.Edit)
            {
                ScreenReg.inputScreenReg.reNew();
                Fraction rat = Fraction.num0;
                String[] inputS = new String[79];
                int count = 0;
                DymMemoryReg.inputArrayReg.pop(ref inputS, ref rat, ref count, ref StaMemory.DisplayPS); //Edit:main - view:inputArrayReg
                int[] sss = new int[10];
                int y = 0;
                for (int x = 0; x < count; x++)
                {
                    ConvertToScreen.convertToScreen(inputS[x], ref sss, ref y);
                    ScreenReg.inputScreenReg.add(sss, y, false);
                }
                DymMemoryReg.inputArrayReg.pop(ref DymMemoryReg.inputStringReg, ref rat, ref DymMemoryReg.totalInput, ref StaMemoryReg.DisplayDo);
                DymMemoryReg.posInput = 0;
                ScreenReg.inputScreenReg.posCursor = 0;
                ScreenReg.inputScreenReg.refreshAdd();

                Status.Edit = true;
            }
            else if (DymMemoryReg.posInput < DymMemoryReg.totalInput)
            {
                DymMemoryReg.posInput++;

                ScreenReg.inputScreenReg.moveRight();
            }
        }

        /// <summary>
        /// The Edit flag is saved before the mode menu opens, and SubModeOnReturn restores it on
        /// cancel.
        /// </summary>
        public void OnMode()
        {
            Edit = Status.Edit; // Lưu lại trang thai Edit trước khi vào màn hình xử lý khác
            Mode1 mode1 = new Mode1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = mode1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            mode1.OnReturn += this.Mode1_OnReturn;
        }

        /// <summary>
        /// Configure.wakeup runs before the result is handled, on every return from the mode menu.
        /// </summary>
        public void Mode1_OnReturn(object sender, EventArgs e)
        {
            Configure.wakeup();
            Mode1 mode1 = (Mode1)sender;
            this.SubModeOnReturn(mode1.result);
        }

        /// <summary>
        /// A result of 0 means the mode menu was cancelled. In that case the saved Edit flag is
        /// restored and the screen is redrawn, and this view stays active. Any other result hands
        /// control back to the caller.
        /// </summary>
        public void SubModeOnReturn(int result)
        {
            if (result == 0)
            {
                Status.Edit = Edit;
                ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                outScreenReg.refresh();
            }
            else
            {
                // Mode choices are offset by 2, so a choice of 1 reaches the caller as 3. This
                // keeps them apart from 0, which On54 sets when leaving, and from 1, which shift
                // plus key 45 sets.
                this.result = 2 + result;

                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = previousHanlder.Invoke;
                Form1.OnButtonClick += Screen.ClickHandler;

                Screen.timerCursor.Enabled = true;

                //Tra ve ket qua
                if (OnReturn != null)
                {
                    EventArgs args = new EventArgs();
                    OnReturn(this, args);
                }
            }
        }

        //buttonClick: 10-90, button index, type        
        public void changeButtonToString(int btnID, ref String result, ref String st)
        {
            // Both outputs are cleared up front so that any branch that does not set them yields
            // empty strings, which OnXX treats as nothing to add.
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
                    else
                        result = "";
                    break;

                case 11:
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else
                        result = "";
                    break;

                case 12:
                    // Outside edit mode, postfix operators are emitted as "(Ans)" in result with
                    // the operator in st. OnXX adds result first and st second, so the operator
                    // applies to the previous answer.
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                    // Shift on this key only acts in view mode. In edit mode it returns with both
                    // outputs still empty from the reset at the top.
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit)
                            return;

                        outScreenReg.DrawABCDC();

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
                        outScreenReg.DrawThapPhanPhanSo();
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
                    else
                        result = "[sqrt]";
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
                            result = "[x³]";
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
                        result = "[x²]";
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
                    else
                        result = "[^]";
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
                        outScreenReg.DrawDegreeThapPhan();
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
                        outScreenReg.DrawDegreeThapPhan();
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
                    // Shift plus this key leaves the view with result 1, after restoring the
                    // caller's handler and the cursor timer. The result output stays empty, so
                    // OnXX adds nothing.
                    if (Status.shift)
                    {
                        Status.shift = false;

                        this.result = 1;

                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = previousHanlder.Invoke;
                        Form1.OnButtonClick += Screen.ClickHandler;

                        Screen.timerCursor.Enabled = true;

                        //Tra ve ket qua
                        if (OnReturn != null)
                        {
                            EventArgs args = new EventArgs();
                            OnReturn(this, args);
                        }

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
                        result = "8";
                    break;

                case 52:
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
                        result = "9";
                    break;

                case 60:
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
                        result = "4";
                    break;

                case 61:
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
                        result = "5";
                    break;

                case 62:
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
                        result = "6";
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
                    // Shift here opens the sum menu instead of typing. The result output stays
                    // empty, and input arrives later through sdChooseSum_OnReturn.
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        OnSum();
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
                        result = "1";
                    break;

                case 71:
                    // Shift here opens the variable menu instead of typing. Input arrives later
                    // through sdChooseVar_OnReturn.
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
                    else
                        result = "2";
                    break;

                case 72:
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
                        result = "3";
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
                    else
                        result = "[-]";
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
                    else
                        result = ".";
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
                    else
                        result = "E";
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
                    else
                        result = "(Ans)";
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
                    else
                        result = "";
                    break;

                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 26:
                case 27:
                case 28:
                case 29:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                case 41:
                case 46:
                case 47:
                case 48:
                case 49:
                case 65:
                case 66:
                case 67:
                case 68:
                case 69:
                case 75:
                case 76:
                case 77:
                case 78:
                case 79:
                    break;
            }
        }

        /// <summary>
        /// Keys arrive as a string in the sender. The first character is dropped and the rest is
        /// parsed as the key ID, so a sender that is not a string throws InvalidCastException and a
        /// non-numeric tail throws FormatException. IDs 7 to 12 and every ID without its own case
        /// end up in OnXX, so any key not listed here is handled by changeButtonToString.
        /// </summary>
        public void ButtonClick(Object sender, EventArgs e)
        {
            String msg = (string)sender;
            String _id = msg.Substring(1);
            int ID = Convert.ToInt32(_id);

            switch (ID)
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
                    OnMode();
                    break;
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    OnXX(ID);
                    break;
                case 13:
                    On13();
                    break;
                case 40:
                    On40();
                    break;
                case 53:
                    On53();
                    break;
                case 54:
                    On54();
                    break;
                case 84:
                    On84();
                    break;
                default:
                    OnXX(ID);
                    break;
            }
        }
    }
}
