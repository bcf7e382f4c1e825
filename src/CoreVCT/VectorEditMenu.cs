using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Menu;
using MIVIREX.Input;
using MIVIREX.Memory;
using MIVIREX.CoreCMPLX;
using MIVIREX.CoreDegree2;
using MIVIREX.CoreDegree3;
using MIVIREX.CoreComp;
using MIVIREX.Config;
using MIVIREX.CoreVCT.InternalProcess;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Screen that steps through the elements of one stored vector and lets each element be typed
    /// and evaluated. While it is active it owns Screen.ClickHandler. It hands the handler back to
    /// previousHanlder when it leaves through AC or SHIFT+61.
    /// </summary>
    class VectorEditMenu
    {
        public int result;//0-mua lan sau, 1-thuc hien
        public int VectorID;
        public int VectorDimension;
        public int iVector;//phan tu duoc hieu chinh hien tai
        public bool isEdit;
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;
        /// <summary>
        /// Copy of Status.Edit taken before a sub-menu opens. The sub-menu's return handler
        /// restores it, so the screen comes back in the same edit or scroll state.
        /// </summary>
        private bool Edit;
        public OutScreenVct outScreenVct;
        /// <summary>
        /// handler is the click handler that was active before this screen. It is reinstalled on
        /// exit, so the caller must pass the handler it wants back.
        /// </summary>
        public VectorEditMenu(EventHandler handler,int _VectorID)
        {
            VectorID = _VectorID;
            previousHanlder = handler;
            iVector = 0;
            isEdit = false;
            outScreenVct = Vct.outScreenVct;
            // The dimension is read once, here. Every wrap-around below takes the modulo by it, so
            // it must be at least 1.
            VectorDimension = StaMemoryVct.PopVector(VectorID).n;
            DrawiVector();
        }
        private void DrawiVector()
        {
            

            // Resets the input counters on every element change, so text typed for one element
            // never carries over to the next.
            DymMemoryVct.totalInput = 0;//so ky tu nhap vao.
            DymMemoryVct.posInput = 0;//vi tri dang dung

            int[] tmp;
            // Fixed header cells for the element label. Only cells 3 and 4 change: for VectorID 1
            // and iVector 2 they become 22 and 92.
            tmp = new int[] { 0x2a, 0x31, 0x42, 0x00, 0x00, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F };
            tmp[3] = 21 + VectorID;
            tmp[4] = 90 + iVector;
            ScreenVct.DrawString(tmp, 11);
            // Shows the stored value of the current element, not the typed input. Editing starts
            // from an empty input because the counters were just reset.
            outScreenVct.Draw(StaMemoryVct.PopVector(VectorID).array[iVector]);
            // The arrows mark whether scrolling has a neighbour. With dimension 3, index 0 hides
            // the left arrow and index 2 hides the right one. Scrolling still wraps around either
            // way.
            ScreenVct.padLeftP.Visible = (iVector != 0);
            ScreenVct.padRightP.Visible = (iVector != (VectorDimension - 1));
            
        }

        public void On13()//CONST - MISC khong an duoc trong menu nay
        {
            // Saves the edit state before the constant picker takes over the keys.
            Edit = Status.Edit;
            Const const1 = new Const(Screen.ClickHandler);
            // Every handoff in this class uses the same order: unsubscribe the current handler,
            // replace it, then subscribe the new one. If the field were replaced first, the -=
            // would remove the wrong delegate and the old screen would keep receiving clicks.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(const1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            const1.OnReturn += new EventHandler(const1_OnReturn);
        }
        public void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            Const const1 = (Const)sender;
            // Inserts the chosen constant's text into the vector input at the current position,
            // then redraws.
            DymMemoryVct.addInputString(const1.stResult);
            outScreenVct.refresh();
        }
        public void OnDRG()//DRG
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
        public void On40()//RCL - STO
        {
            if (!Status.On) return;
            if (Status.alpha)//alpha
            {
                Status.alpha = false;
            }
            else if (Status.shift)//shift
            {
                Status.shift = false;
                // STO and RCL are kept mutually exclusive. Turning one on here always clears the
                // other.
                Status.STO = !Status.STO;
                Status.RCL = false;
            }
            else//khong co alpha va shift
            {
                Status.STO = false;
                // A plain press toggles RCL and clears STO. SHIFT instead toggles STO.
                Status.RCL = !Status.RCL;
            }
        }
        public void On53()//DEL - INS
        {
            if (!Status.On) return;
            if (Status.shift)//shift
            {
                // SHIFT+DEL toggles insert mode instead of deleting, and clears SHIFT so the next
                // key acts plainly.
                Status.Insert = !Status.Insert;
                Status.shift = false;
            }
            else if (Status.alpha)//alpha
            {
                Status.alpha = false;
            }
            else
                DymMemoryVct.removeInputString();
        }
        public void On54()//AC - MODE
        {
            if (!Status.On) return;
            if (Status.alpha)//alpha
            {
                Status.alpha = false;
            }
            else//khong co alpha
            {
                if (Status.shift)
                {
                    Status.shift = false;
                    // SHIFT+AC also switches the calculator off and clears the input screen.
                    // Execution still falls through and leaves this screen below.
                    Status.On = false;
                    ScreenVct.inputScreenVct.reNew();
                }
                // Leaving always restores edit mode, so the screen returned to accepts typing.
                if (!Status.Edit)
                    Status.Edit = true;
                // A result of 0 tells the caller this screen was abandoned. SHIFT+61 in
                // ButtonClick returns 1 instead.
                result = 0;
                Form1.OnButtonClick -= Screen.ClickHandler;
                // Hands key input back to the screen that opened this one. The same order as above
                // is used to avoid double subscription.
                Screen.ClickHandler = new EventHandler(previousHanlder);
                Form1.OnButtonClick += Screen.ClickHandler;
                // The cursor timer is re-enabled here because the screen being returned to expects
                // its cursor to blink.
                Screen.timerCursor.Enabled = true;//them thoi gian nhay tro ve cho cac che do khac
                // OnReturn may have no subscriber, so it is checked before raising.
                if (OnReturn != null)
                {
                    EventArgs e = new EventArgs();
                    OnReturn(this,e);
                }
            }
        }
        public void On84()//= AND REPLAY
        {
            if (!Status.On) return;
            // In scroll mode, pressing = with SHIFT only cancels SHIFT and does not move.
            if (!Status.Edit && Status.shift)//dang o che do cuon vector
            {
                Status.shift = false;
            }
            else if (!Status.Edit)//cuon vector
            {
                OnRight();
            }
            else if ((!Status.alpha) && (!Status.shift))//bam = 
            {
                // Evaluating ends insert mode, so the next entry starts in overwrite mode.
                Status.Insert = false;
                try{
                    // When AddAfter.Check accepts the input, "(Ans)" is added before evaluation so
                    // the expression has an operand to work on.
                    if (AddAfter.Check(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput))
                    {
                        DymMemoryVct.addInputString("(Ans)");
                    }
                    // Evaluates the whole typed input into a Vector. Only its first entry is used
                    // as the value of the element being edited.
                    Vector result = Eval.EvalEqual(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput);

                    // Stores the value into element iVector of vector VectorID. This happens
                    // before leaving edit mode, so a failed evaluation never changes the stored
                    // element.
                    StaMemoryVct.SaveVector(VectorID, result.array[0],iVector);

                    // After a successful store, the screen switches to scroll mode and moves to
                    // the next element. It wraps to 0 after the last element.
                    Status.Edit = false;//bat dau tinh toan, khong cho hieu chinh.
                    OnRight();
                }
                catch (MathError me)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    
                    msg.OnReturn+=new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (SyntaxError se)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException se)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }

                // Reached only after a successful store, because every catch returns. Clears the
                // workspace and the input counters so the next element's entry starts empty.
                DymMemoryVct.newWorkSpace();
                DymMemoryVct.totalInput = 0;
                DymMemoryVct.posInput = 0;

                Status.Edit = false;//bat dau tinh toan, khong cho hieu chinh.
                
            }
        }
        /// <summary>
        /// Runs when the error box closes. Result 1 leaves this screen. Results 2 and 3 go back to
        /// editing the same element.
        /// </summary>
        public void msg_OnReturn_84(object sender,EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1://mode
                    // Leaves exactly like AC, then redraws the input array.
                    On54();
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());

                    break;

                case 2://Edit
                case 3://Ok
                    // Goes back to edit mode and redraws both input views. The output line then
                    // shows zero, because the failed entry produced no value.
                    Status.Edit = true;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());

                    outScreenVct.Draw(Fraction.num0);
                    break;
            }
        }
        public void OnVectorMenu()//vector Menu
        {
            // Remembers the edit state so vectorMenu1_OnReturn can restore it.
            Edit = Status.Edit;
            VectorMenu1 vecMenu = new VectorMenu1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(vecMenu.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            vecMenu.OnReturn += new EventHandler(vectorMenu1_OnReturn);
        }
        public void vectorMenu1_OnReturn(object sender, EventArgs e)
        {
            VectorMenu1 vecMenu = (VectorMenu1)sender;
            // Restores the edit state saved before the menu opened, before acting on the choice.
            Status.Edit = Edit;
            switch (vecMenu.result)
            {
                // Result 0 leaves this screen and clears the main output line.
                case 0:
                    On54();
                    OutScreen.Draw(0d);
                    break;
                // Result 11 opens the vector selection menu. Its return is handled in
                // vectorDimMenu_OnReturn.
                case 11://Edit
                    VectorDimMenu vectorDim = new VectorDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDim.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorDim.OnReturn += new EventHandler(vectorDimMenu_OnReturn);
                    break;



            }
        }
        private void vectorDimMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimMenu vectorDim = (VectorDimMenu)sender;
            // The edit state is restored from the same saved copy, so it matches the state before
            // the first menu opened.
            Status.Edit = Edit;
            int iVect = 0;//he so vector mang gia tri
            VectorDimensionMenu vecDimMenu;
            switch (vectorDim.result)
            {
                case 0:
                    On54();
                    OutScreen.Draw(0d);
                    break;
                // Menu entries 11, 12 and 13 select vector index 0, 1 and 2. The index is passed
                // to VectorDimensionMenu.
                case 11://VctA
                    iVect = 0;
                    vecDimMenu = new VectorDimensionMenu(Screen.ClickHandler, iVect);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vecDimMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vecDimMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
                case 12://VctB
                    iVect = 1;
                    vecDimMenu = new VectorDimensionMenu(Screen.ClickHandler, iVect);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vecDimMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vecDimMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
                case 13://VctC
                    iVect = 2;
                    vecDimMenu = new VectorDimensionMenu(Screen.ClickHandler, iVect);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vecDimMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vecDimMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
            }
        }
        /// <summary>
        /// The dimension menu's choice is not acted on here. When it returns, key input stays with
        /// that menu's handler.
        /// </summary>
        private void vectorDimensionMenu_OnReturn(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Converts a key that has no dedicated handler into input text. result is added before st,
        /// so a "(Ans)" prefix ends up in front of its operator.
        /// </summary>
        public void OnXX(int btnID)
        {
            string result="";
            string st="";
            changeButtonToString(btnID, ref result,ref st);
            // An empty string means the key added nothing, for example when it only cleared SHIFT
            // or ALPHA. Nothing is inserted in that case.
            if (result != "")
            {
                DymMemoryVct.addInputString(result);
            }
            if (st != "")
            {
                DymMemoryVct.addInputString(st);
            }
        }
        public void OnShift()
        {
            if (!Status.On) return;
            Status.shift = !Status.shift;
            // SHIFT and ALPHA never stay on together. Pressing SHIFT always cancels ALPHA.
            if (Status.alpha) Status.alpha = false;
        }
        public void OnAlpha()
        {
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            // Pressing ALPHA always clears SHIFT, whichever state ALPHA toggles to.
            Status.shift = false;
        }



        public void OnLeft()//<<
        {
            if (!Status.On) return;
            // The arrows have two meanings. When not editing they scroll between elements. When
            // editing they move the cursor inside the input.
            if (!Status.Edit)//dang o che do cuon vector
            {
                // VectorDimension is added before the modulo so the left operand stays
                // non-negative, because C# % keeps the sign of the dividend. With dimension 3,
                // index 0 wraps to (0+3-1)%3 = 2.
                iVector = (iVector + VectorDimension - 1) % VectorDimension;
                DrawiVector();
            }
            else if (DymMemoryVct.posInput > 0)//con cho de di
            {
                DymMemoryVct.posInput--;
                ScreenVct.inputScreenVct.moveLeft();
            }

        }
        public void OnRight()//>>
        {
            if (!Status.On) return;
            if (!Status.Edit)//dang o che do cuon vector
            {
                // Wraps forward. With dimension 3, index 2 goes to (2+1)%3 = 0.
                iVector = (iVector + 1) % VectorDimension;
                DrawiVector();
            }
            else if (DymMemoryVct.posInput < DymMemoryVct.totalInput)//con cho de di
            {
                DymMemoryVct.posInput++;
                ScreenVct.inputScreenVct.moveRight();
            }
        }
        public void OnMode()
        {
            // Saves the edit state. The choices that stay on this screen (41–43, cancel and the
            // display set-up) restore it; the others switch mode or leave this screen.
            Edit = Status.Edit;
            Mode1 mode1 = new Mode1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            mode1.OnReturn+=new EventHandler(Mode1_OnReturn);
        }
        public void Mode1_OnReturn(object sender, EventArgs e)
        {
            // result 1 ==> Run_math               result 11 ==> Advance_math
            // result 12 ==> Cmplx                 result 23 ==> Base_n
            // result 312 ==> Eqnu 2 unknown       result 313 ==> Eqnu 3 unknown
            // result 322 ==> Deg 2                result 41 ==> Deg
            // result 42 ==> Rad                   result 43 ==> Grad


            Mode1 mode1 = (Mode1)sender;
            int r = mode1.result;
            switch (r)
            {
                // Results 1 and 34 leave this screen through the AC path and clear the main output
                // line.
                case 1:
                    On54();
                    OutScreen.Draw(0d);
                    break;
                case 34:
                    On54();
                    OutScreen.Draw(0d);
                    break;

                // Results 41, 42 and 43 set Configure.Mode to 1, 2 and 3 and stay on this screen.
                // The saved edit state is restored and this screen's view is redrawn.
                case 41:
                    Configure.Mode = 1;
                    
                    Status.Edit = Edit;
                    RedrawView();

                    break;

                case 42:
                    Configure.Mode = 2;
                    
                    Status.Edit = Edit;
                    RedrawView();

                    break;

                case 43:
                    Configure.Mode = 3;
                    
                    Status.Edit = Edit;
                    RedrawView();

                    break;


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
                    Vct.SubModeOnReturn(r);
                    break;
                // Cancel (0) and the display set-up codes stay on this screen and redraw it.
                default:
                    Status.Edit = Edit;
                    RedrawView();
                    break;

                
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
        /// Maps a key ID to input text. result is the token and st is an optional second token. A
        /// pressed modifier is checked in a fixed order (SHIFT, then ALPHA, then RCL, then STO),
        /// and only the first one found is cleared by this key.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            //tra ve chuoi result can them vao chuoi input.
            //convert thanh chuoi
            result = "";
            st = "";
            switch (btnID)
            {
                // Pressing SHIFT again while SHIFT is on cancels it. With ALPHA on, this key
                // enters "(=)" instead.
                case 10://SHIFT
                    if (Status.shift)
                    {
                        Status.shift = false;
                        //do nothing
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(=)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        //do nothing
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        //do nothing
                    }
                    else
                        result = "";
                    break;

                // This key only cancels a pending modifier and never enters text.
                case 11://ALPHA
                    if (Status.shift)
                    {
                        Status.shift = false;
                        //do nothing
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        //do nothing
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        //do nothing
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        //do nothing
                    }
                    else
                    {
                        break;
                    }
                    break;

                case 12://x^-1
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // When not editing, the postfix operator is preceded by "(Ans)", so it
                        // applies to the last stored answer. While editing it attaches to what has
                        // already been typed.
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
                        //do nothing
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        //do nothing
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        //do nothing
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
                        Status.shift = false;
                        // The shifted function works only in scroll mode. While editing it just
                        // cancels SHIFT and enters nothing.
                        if (Status.Edit)
                            return;
                        outScreenVct.DrawABCDC();
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        //do nothing
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        //do nothing
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        //do nothing
                    }
                    else if (Status.Edit)
                    {
                        result = "[/]";
                    }
                    else
                    {
                        outScreenVct.DrawThapPhanPhanSo();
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
                        //do nothing
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        //do nothing
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        //do nothing
                    }
                    else
                        result = "[sqrt]";
                    break;

                case 22:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // x³, x² and their "(Ans)" prefixes follow the same edit or scroll rule as
                        // the key above.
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
                        // root and ^ use the same rule. When not editing they are prefixed with
                        // "(Ans)".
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
                        // With ALPHA on, this key enters the constant e instead of a function.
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
                        // ALPHA on the keys in this block enters the variables A to F, X, Y and M
                        // as parenthesised tokens.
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
                        outScreenVct.DrawDegreeThapPhan();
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
                        outScreenVct.DrawDegreeThapPhan();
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
                        // SHIFT on this key enters ";". Without SHIFT it enters ",".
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
                        // SHIFT on this key updates memory M directly and enters nothing.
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                        //do nothing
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
                    if (Status.shift)
                    {
                        Status.shift = false;
                        //do nothing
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
                        //do nothing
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
                        // SHIFT enters pi. Without SHIFT this key enters the exponent marker "E".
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

                // These IDs are accepted but enter nothing, so unmapped keys leave both outputs
                // empty.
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
        /// <summary>
        /// Entry point for every key while this screen owns the keys. The sender is a string whose
        /// first character is dropped and whose remainder is parsed as the key ID, for example
        /// "b84" gives 84. A remainder that is not a number makes Convert.ToInt32 throw.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {
            //xu ly button click theo y cua minh.
            String btnID1 = (String)(sender);
            String btnID = btnID1.Substring(1);
            int btn = Convert.ToInt32(btnID);

            // SHIFT with key 61 is checked before the switch, so it overrides the digit "5" that
            // key 61 enters in changeButtonToString.
            if ((btn == 61) && (Status.shift))//special shift =
            {
                Status.shift = false;
                // Returns with result 1, unlike AC which returns 0. The same handoff back to
                // previousHanlder follows.
                result = 1;
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(previousHanlder);
                Form1.OnButtonClick += Screen.ClickHandler;
                // As with AC, the cursor timer is re-enabled for the screen being returned to.
                Screen.timerCursor.Enabled = true;
                if (OnReturn != null)
                {
                    EventArgs e1 = new EventArgs();
                    OnReturn(this, e1);
                }
            }
            else
                switch (btn)
                {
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

                    // Keys 0–6 are the modifier, arrow and mode keys. Keys 2 and 3 are ignored on
                    // this screen.
                    case 0:
                        OnShift();
                        break;
                    case 1:
                        OnAlpha();
                        break;
                    case 2:
                        break;//ko sounfd, ko ho tro trong che do nay
                    case 3:
                        break;//ko sounfd, ko ho tro trong che do nay
                    case 4:
                        OnLeft();
                        break;
                    case 5:
                        OnRight();
                        break;
                    case 6:
                        OnMode();
                        break;
                    default:

                        // Every other key, including digits and functions, goes through
                        // changeButtonToString.
                        OnXX(btn);
                        break;

                }
        }
    }
}
