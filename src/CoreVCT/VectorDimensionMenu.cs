using Fraction = MIVIREX.CoreMAT.Fraction;
using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Menu;
using MIVIREX.CoreVCT.InternalProcess;
using MIVIREX.Exceptions;
namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// This menu asks for the size of vector slot VectorID and stores it with
    /// StaMemoryVct.DimVector. While it is open it owns keypad input through Screen.ClickHandler.
    /// On exit it puts previousHanlder back and raises OnReturn with result set. result is 0 for a
    /// cancel, the size 2 or 3 after a typed entry, and 12 or 13 from On71 and On72.
    /// </summary>
    class VectorDimensionMenu
    {
        public int result;
        public int VectorID;
        public event EventHandler OnReturn;
        public EventHandler previousHanlder;
        public OutScreenVct outScreenVct;
        /// <summary>
        /// This field is static, so every instance shares it. It saves Memory.Status.Edit before a
        /// submenu opens, and the return handlers put that value back, because the submenu may
        /// change it. Nested menus of this class overwrite each other's saved value.
        /// </summary>
        static bool Edit;
        /// <summary>
        /// The handler passed in is the one that gets keypad input back when this menu closes. The
        /// constructor only draws. The caller still has to register ButtonClick with
        /// Form1.OnButtonClick.
        /// </summary>
        public VectorDimensionMenu(EventHandler handler, int _VectorID)
        {
            VectorID = _VectorID;
            previousHanlder = handler;
            // The cursor blink stays off while the prompt is shown. Every exit path turns it back
            // on.
            Screen.timerCursor.Enabled = false;
            int[] tmp ={ 42, 49, 66, 0, 118, 59, 105, 127
			                          , 59, 112, 127 };
            // Slot 3 of the prompt glyph array is replaced by a code that depends on the vector
            // slot, so VectorID 0, 1 and 2 give 21, 22 and 23. The other ten codes stay fixed, and
            // the 11 passed to DrawString is the array length.
            tmp[3] = 21 + VectorID;
            Screen.DrawString(tmp, 11);
            outScreenVct = new OutScreenVct();
            outScreenVct.Draw(Fraction.num0);
        }

        /// <summary>
        /// sender is a button name string: one leading character followed by a decimal key code.
        /// For example, "b84" gives key 84. A name whose remainder is not a number makes
        /// Convert.ToInt32 throw.
        /// </summary>
        public void ButtonClick(object sender, EventArgs e)
        {

            string strBtId = (string)sender;
            string sttBtId = strBtId.Substring(1);
            int btId = Convert.ToInt32(sttBtId);

            // Shift with key 61 opens the vector menu. This check has to come before the switch,
            // because key 61 would otherwise go to OnXX and be typed as "5".
            if (btId == 61 && Memory.Status.shift == true)
            {
                Memory.Status.shift = false;
                OnVectorMenu();
                return;
            }

            switch (btId)
            {
                case 0: OnShift(); break;
                case 1: OnAlpha(); break;
                case 2: OnUp(); break;
                case 3: OnDown(); break;
                case 4: OnLeft(); break;
                case 5: OnRight(); break;
                // Key 6 is ignored in this menu.
                case 6: break;
                case 13: On13(); break;
                case 40: On40(); break;
                case 53: On53(); break;
                case 54: On54(); break;
                case 84: On84(); break;

                default: OnXX(btId); break;
            }
        }
        /// <summary>
        /// This is the normal exit after a valid size. It puts back the previous key handler, turns
        /// the cursor back on and notifies the parent. The handler has to be removed from
        /// Form1.OnButtonClick before it is replaced, or the old delegate stays subscribed and gets
        /// keys twice.
        /// </summary>
        public void returnResult(int returnResult)
        {
            result = returnResult;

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

        /// <summary>
        /// This is the cancel exit. result 0 tells every parent handler that the user backed out.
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
        /// <summary>
        /// This sets slot VectorID to size 2 and reports 12, using the same 11-based code the other
        /// vector menus return. No key in ButtonClick is routed here.
        /// </summary>
        public void On71()
        {
            result = 12;
            StaMemoryVct.DimVector(VectorID, 2);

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
        /// <summary>
        /// This sets slot VectorID to size 3 and reports 13. No key in ButtonClick is routed here.
        /// </summary>
        public void On72()
        {
            result = 13;
            StaMemoryVct.DimVector(VectorID, 3);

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



        /// <summary>
        /// This saves Edit, then hands keypad input to the angle unit menu. When it returns, the
        /// chosen mark is added to the entry.
        /// </summary>
        public void OnDRG()
        {
            Edit = Memory.Status.Edit;
            DRG drg = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg.OnReturn += new EventHandler(dRG_OnReturn);
        }
        public void dRG_OnReturn(object sender, EventArgs e)
        {
            DRG drg = (DRG)sender;
            Memory.Status.Edit = Edit;
            switch (drg.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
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
        /// This saves Edit, then hands keypad input to VectorMenu1. The current handler is passed
        /// to it, so VectorMenu1 can give input back to this menu when it closes.
        /// </summary>
        public void OnVectorMenu()
        {
            Edit = Memory.Status.Edit;
            VectorMenu1 vectorMenu1 = new VectorMenu1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(vectorMenu1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;

            vectorMenu1.OnReturn += new EventHandler(vectorMenu1_OnReturn);
        }
        public void vectorMenu1_OnReturn(object sender, EventArgs e)
        {
            VectorMenu1 vectorMenu1 = (VectorMenu1)sender;
            Memory.Status.Edit = Edit;
            
            // Codes from VectorMenu1 work like this: 0 cancels, 11 picks a vector to size, 12
            // picks a vector to edit, 13 picks a vector name to insert, and 21 types the
            // dot-product token.
            switch (vectorMenu1.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;

                case 11:
                    Edit = Memory.Status.Edit;
                    VectorDimMenu vectorDimMenu ;
                    vectorDimMenu = new VectorDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorDimMenu.OnReturn += new EventHandler(vectorDimMenu_OnReturn);
                    break;
                // A VectorDimMenu is reused here to pick which vector to edit. Its return goes to
                // vectorChooseMenu_OnReturn, not to the sizing path.
                case 12:
                    Edit = Memory.Status.Edit;
                    VectorDimMenu vectorChooseMenu;
                    vectorChooseMenu = new VectorDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorChooseMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorChooseMenu.OnReturn += new EventHandler(vectorChooseMenu_OnReturn);
                    break;
                case 13:
                    Edit = Memory.Status.Edit;
                    VectorChooseView vectorChooseView;
                    vectorChooseView = new VectorChooseView(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorChooseView.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorChooseView.OnReturn += new EventHandler(vectorChooseView_OnReturn);
                    break;

                case 21:
                    DymMemoryVct.addInputString("[dot]");
                    outScreenVct.refresh();
                    break;
            }
        }

        private void vectorChooseView_OnReturn(object sender, EventArgs e)
        {
            VectorChooseView vectorMenu1 = (VectorChooseView)sender;
            Memory.Status.Edit = Edit;
            if (vectorMenu1.result == 0)
            {
                On54();
                outScreenVct.Draw(Fraction.num0);
            }
            else
            {
                // Menu codes 11 to 14 map to the names VCTA to VCTD. Any other nonzero code leaves
                // str empty, and an empty string is passed to addInputString.
                int result = vectorMenu1.result - 11;
                string str = "";
                switch (result)
                {
                    case 0: str = "VCTA"; break;
                    case 1: str = "VCTB"; break;
                    case 2: str = "VCTC"; break;
                    case 3: str = "VCTD"; break;

                }
                DymMemoryVct.addInputString(str);
                outScreenVct.refresh();
            }
        }

        private void vectorChooseMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimMenu vectorMenu1 = (VectorDimMenu)sender;
            Memory.Status.Edit = Edit;

            // The chosen code is turned into a slot index, so 11 becomes 0. A vector whose n is 0
            // has no size yet. Editing it is refused with a dimension error.
            int ID = vectorMenu1.result - 11;

            // This check runs before the switch. A result of 0 (cancel) gives ID −11, and
            // PopVector is called with that index before the cancel case is reached.
            if (StaMemoryVct.PopVector(ID).n == 0)
            {
                MsgBox msg1 = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg1.OnReturn += new EventHandler(msg_OnReturn_84);
                return;
            }

            switch (vectorMenu1.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;

                default:
                    VectorEditMenu vectorEditMenu;
                    vectorEditMenu = new VectorEditMenu(Screen.ClickHandler,
                            vectorMenu1.result - 11);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorEditMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorEditMenu.OnReturn += new EventHandler(vectorEditMenu_OnReturn);
                    break;

            }
        }

        private void vectorDimMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimMenu vectorMenu1 = (VectorDimMenu)sender;
            Memory.Status.Edit = Edit;
            // Codes 11, 12 and 13 size slots 0, 1 and 2. Each opens a new VectorDimensionMenu that
            // returns to vectorDimensionMenu_OnReturn.
            int ID = 0;
            switch (vectorMenu1.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;

                case 11:
                    Edit = Memory.Status.Edit;
                    ID = 0;
                    VectorDimensionMenu vectorDimensionMenu;
                    vectorDimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, ID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;


                    vectorDimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
                case 12:
                    Edit = Memory.Status.Edit;
                    ID = 1;
                    vectorDimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, ID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorDimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
                case 13:
                    Edit = Memory.Status.Edit;
                    ID = 2;
                    vectorDimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, ID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorDimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
            }
        }

        private void vectorDimensionMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimensionMenu vectorMenu1 = (VectorDimensionMenu)sender;
            Memory.Status.Edit = Edit;
            switch (vectorMenu1.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;

                // Any nonzero result means the chosen slot now has a size. Editing of that same
                // slot starts right away, using the child's VectorID.
                default:
                    VectorEditMenu vectorEditMenu;
                    vectorEditMenu = new VectorEditMenu(Screen.ClickHandler,
                            vectorMenu1.VectorID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorEditMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    vectorEditMenu.OnReturn += new EventHandler(vectorEditMenu_OnReturn);
                    break;


            }
        }

        private void vectorEditMenu_OnReturn(object sender, EventArgs e)
        {
            VectorEditMenu vectorMenu1 = (VectorEditMenu)sender;
            // A result of 1 from the edit menu reopens the vector menu. Any code other than 0 or 1
            // is ignored.
            switch (vectorMenu1.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 1:
                    OnVectorMenu();
                    break;
            }
        }

        /// <summary>
        /// This opens the constants list. The chosen constant's text is added to the input when it
        /// returns.
        /// </summary>
        public void On13()
        {
            Edit = Memory.Status.Edit;
            Const consts = new Const(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(consts.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;


            consts.OnReturn += new EventHandler(const1_OnReturn);
        }
        /// <summary>
        /// Edit is restored before the text is inserted. stResult is added even when it is empty.
        /// </summary>
        public void const1_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Edit;
            Const const1 = (Const)sender;
            DymMemoryVct.addInputString(const1.stResult);
            outScreenVct.refresh();
        }

        /// <summary>
        /// This key is an RCL/STO toggle. Shift toggles STO and clears RCL. Without shift it
        /// toggles RCL and clears STO, so the two flags are never both set by this key.
        /// </summary>
        public void On40()
        {
            if (Memory.Status.On == false)
            {
                return;
            }
            else if (Memory.Status.alpha == true)
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift == true)
            {
                Memory.Status.shift = false;
                Memory.Status.STO = !Memory.Status.STO;
                Memory.Status.RCL = false;
            }
            else
            {
                Memory.Status.STO = false;
                Memory.Status.RCL = !Memory.Status.RCL;
            }
        }

        /// <summary>
        /// Shift with this key toggles insert mode. Without shift or alpha it deletes one input
        /// token.
        /// </summary>
        public void On53()
        {

            if (Memory.Status.On == false)
            {
                return;
            }
            else if (Memory.Status.shift == true)
            {
                Memory.Status.Insert = !Memory.Status.Insert;
                Memory.Status.shift = false;
            }
            else if (Memory.Status.alpha == true)
            {
                Memory.Status.alpha = false;
            }
            else
            {
                DymMemoryVct.removeInputString();
                // When the last input character is deleted, the prompt and a fresh output area are
                // drawn again, as if the menu had just opened. The cursor timer is stopped before
                // drawing, just as in the constructor.
                if (DymMemoryVct.totalInput == 0)
                {
                    Screen.timerCursor.Enabled = false;
                    int[] tmp ={ 42, 49, 66, 0, 118, 59, 105, 127
			                          , 59, 112, 127 };
                    // This redraws the same prompt as the constructor, with slot 3 set to 21 +
                    // VectorID. Keep the two arrays identical so the prompt looks the same after
                    // it is cleared.
                    tmp[3] = 21 + VectorID;
                    Screen.DrawString(tmp, 11);
                    outScreenVct = new OutScreenVct();
                    outScreenVct.Draw(Fraction.num0);
                }
            }
        }
        public void On84()
        {
            if (Memory.Status.On == false)
            {
                return;
            }
            else if (Memory.Status.Edit == false && Memory.Status.shift == true)
            {
                Memory.Status.shift = false;
            }
            else if (Memory.Status.Edit == true)
            {
                if (Memory.Status.alpha == false && Memory.Status.shift == false)
                {
                    // Every failure from evaluation opens a MsgBox and hands keypad input to it.
                    // msg_OnReturn_84 then decides whether to leave this menu or go back to
                    // editing.
                    try
                    {

                        Vector result = Eval.EvalEqual(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput);

                        // A result with n == 1 holds a single value, not a vector. Any other n is
                        // a DimError, because a size has to be one number.
                        if (result.n == 1)
                        {
                            Fraction dim = Vector.TryParseToFraction(result);
                            // Only a scalar result of exactly 2 or 3 is accepted as a size.
                            // Anything else, such as 1, 4 or 2.5, goes to the DimError branch
                            // below and opens the dimension error box.
                            if (dim == (Fraction)2.0 || dim == (Fraction)3.0)
                            {
                                // TuSo is converted with Convert.ToInt32 only after dim has been
                                // checked to be 2 or 3, so the value here is always 2 or 3.
                                int tmp = Convert.ToInt32(dim.TuSo);
                                StaMemoryVct.DimVector(VectorID, tmp);

                                // Sizing the vector comes before returnResult, so the parent's
                                // OnReturn handler sees the new size already stored. The result
                                // passed to the parent is the size itself, 2 or 3.
                                returnResult(tmp);
                            }
                            else throw new MIVIREX.Exceptions.DimError();
                        }
                        else throw new MIVIREX.Exceptions.DimError();

                    }
                    catch (Exceptions.MathError e1)
                    {
                        MsgBox msg1 = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg1.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg1.OnReturn += new EventHandler(msg_OnReturn_84);


                    }
                    catch (Exceptions.SyntaxError e2)
                    {
                        MsgBox msg2 = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg2.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg2.OnReturn += new EventHandler(msg_OnReturn_84);

                    }
                    catch (Exceptions.DimError)
                    {
                        MsgBox msg1 = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg1.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg1.OnReturn += new EventHandler(msg_OnReturn_84);
                    }
                    catch (System.OverflowException x)
                    {
                        MsgBox msg1 = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg1.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg1.OnReturn += new EventHandler(msg_OnReturn_84);

                    }
                    catch
                    {
                        MsgBox msg2 = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg2.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg2.OnReturn += new EventHandler(msg_OnReturn_84);

                    }
                }
            }
        }


        /// <summary>
        /// Codes from the message box work like this: 1 leaves this menu and refreshes the input
        /// array, while 2 and 3 return to editing with the input and output areas redrawn. Other
        /// codes do nothing.
        /// </summary>
        public void msg_OnReturn_84(object sender, EventArgs e)
        {
            MIVIREX.Menu.MsgBox msg1 = (MIVIREX.Menu.MsgBox)sender;
            switch (msg1.result)
            {
                case 1:
                    On54();
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    break;
                case 2:
                case 3:
                    // Edit must be set before the screen refresh handlers run, so they draw the
                    // input as editable.
                    Memory.Status.Edit = true;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());

                    outScreenVct.Draw(Fraction.num0);
                    break;
            }
        }
        /// <summary>
        /// Turning shift on or off always cancels alpha, so the two modifiers are never both
        /// active.
        /// </summary>
        public void OnShift()
        {
            if (Memory.Status.On == false)
            {
                return;
            }
            Memory.Status.shift = !Memory.Status.shift;
            if (Memory.Status.alpha == true)
                Memory.Status.alpha = false;
        }
        /// <summary>
        /// Turning alpha on or off always clears shift.
        /// </summary>
        public void OnAlpha()
        {
            if (Memory.Status.On == false)
            {
                return;
            }
            Memory.Status.alpha = !Memory.Status.alpha;
            Memory.Status.shift = false;
        }
        /// <summary>
        /// This key does nothing in every state. The check returns without side effects.
        /// </summary>
        public void OnUp()
        {
            if (Memory.Status.Edit == true && DymMemoryVct.totalInput != 0)
                return;
        }
        public void OnDown()
        {
            if (Memory.Status.Edit == true && DymMemoryVct.posInput != 0)
                return;
        }

        /// <summary>
        /// The first Left press, while not editing, pops the last entry back into the input buffer.
        /// It puts the cursor at the end of the input and switches on Edit.
        /// </summary>
        public void OnLeft()
        {
            if (Memory.Status.On == false)
            {
                return;
            }
            if (Memory.Status.Edit == false)
            {
                Vector temp = Vector.num0;
                // pop writes back through ref parameters: the input string, the total length and
                // the DisplayDo flag of the vector memory. The value popped into temp is discarded.
                DymMemoryVct.inputArrayVct.pop(ref DymMemoryVct.inputStringVct, ref temp, ref DymMemoryVct.totalInput,
                    ref StaMemoryVct.DisplayDo);
                DymMemoryVct.posInput = DymMemoryVct.totalInput;
                ScreenVct.inputScreenVct.posCursor = ScreenVct.inputScreenVct.n;
                ScreenVct.inputScreenVct.refreshAdd();
                Memory.Status.Edit = true;
                // In Eng mode a Left then Right pair is issued. Edit is already true by then, so
                // both calls only move the cursor, and the net position is unchanged unless the
                // cursor is at a buffer edge.
                if (Config.Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryVct.posInput > 0)
            {
                // This keeps posInput and the screen cursor in step. Both have to move together.
                DymMemoryVct.posInput--;
                ScreenVct.inputScreenVct.moveLeft();
            }
        }

        /// <summary>
        /// This mirrors OnLeft, except that entering edit mode puts the cursor at the start of the
        /// input.
        /// </summary>
        public void OnRight()
        {
            if (Memory.Status.On == false)
            {
                return;
            }
            if (Memory.Status.Edit == false)
            {
                Vector temp = Vector.num0;
                DymMemoryVct.inputArrayVct.pop(ref DymMemoryVct.inputStringVct, ref temp, ref DymMemoryVct.totalInput,
                    ref StaMemoryVct.DisplayDo);
                DymMemoryVct.posInput = 0;
                ScreenVct.inputScreenVct.posCursor = 0;
                ScreenVct.inputScreenVct.refreshAdd();
                Memory.Status.Edit = true;
                if (Config.Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryVct.posInput < DymMemoryVct.totalInput)
            {
                DymMemoryVct.posInput++;
                ScreenVct.inputScreenVct.moveRight();
            }
        }

        /// <summary>
        /// A key can produce two tokens: result first, then st. For example, x² pressed outside
        /// edit mode gives "(Ans)" then "[x²]", so the operator applies to the previous answer. An
        /// empty string adds nothing.
        /// </summary>
        public void OnXX(int btnID)
        {
            string result = ""; string st = "";
            changeButtonToString(btnID, ref result, ref st);

            Screen.timerCursor.Enabled = true;
            if (result != "")
            {
                DymMemoryVct.addInputString(result);

            }
            if (st != "")
            {
                DymMemoryVct.addInputString(st);
            }

        }
        /// <summary>
        /// Each key checks the modifiers in a fixed order: shift, then alpha, then RCL, then STO,
        /// then the plain key. Only the first flag that is set is consumed. Both outputs are reset
        /// to "" first, so a branch that sets nothing produces no input.
        /// </summary>
        public void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                case 10:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(=)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                    }
                    else result = "";
                    break;

                case 11:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                    }
                    break;

                case 12: //!
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        // Outside edit mode a postfix operator is applied to Ans. Inside edit mode
                        // only the operator is inserted. This same pattern is used for keys 12, 22
                        // and 23.
                        if (Memory.Status.Edit == false)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else
                            result = "[!]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                    }
                    else if (Memory.Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else
                        result = "[^-1]";                 
                    break;

                case 20:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        // In edit mode, shift with this key only clears shift. The early return is
                        // safe because result and st were already reset.
                        if(Memory.Status.Edit == true) return ;
                        outScreenVct.DrawABCDC();
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                    }
                    else if (Memory.Status.Edit == true)
                    {
                        result = "[/]";
                    }
                    else {
						outScreenVct.DrawThapPhanPhanSo();
					}
                    break;

                case 21:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result="[cuberoot]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                    }
                    else                     
                        result = "[sqrt]";                                      
                    break;

                case 22:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        if (Memory.Status.Edit == false)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else
                            result = "[x³]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (Memory.Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[x²]";
                    }
                    else
                        result = "[x²]";
                    break;

                case 23: //Mu
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        if (Memory.Status.Edit == false)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else
                            result = "[root]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (Memory.Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else
                        result = "[^]";
                    break;

                case 24:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[10^]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else  result = "[lg]";
                    break;

                case 25:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[e^]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(e)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[ln]";
                    break;

                case 30:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(A)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(A)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "-";
                    break;

                case 31:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(B)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(B)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (Memory.Status.Edit == true)
                    {
                        result = "[degree]";
                    }
                    else {
                        outScreenVct.DrawDegreeThapPhan();
                        result = "";
                    }
                    break;
                    
                case 32:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(C)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(C)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;

                case 33:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[arcsin]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(D)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(D)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[sin]";
                    break;

                case 34:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[arccos]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(E)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(E)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result ="[cos]";
                    break;

                case 35:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[arctan]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(F)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(F)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else     result ="[tan]";
                    break;

                case 42: //()
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result= "(";
                    break;

                case 43:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[abs]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(X)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(X)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = ")";
                    break;

                case 44:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = ";";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(Y)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(Y)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result =",";
                    break;

                case 45:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "(M)";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "(M)";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;

                case 50:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "7";
                    break;

                case 51:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "8";
                    break;

                case 52:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "9";
                    break;

                case 60:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "4";
                    break;

                case 61:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "5";
                    break;

                case 62:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "6";
                    break;

                case 63:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[x]";
                    break;

                case 64:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else 
                        result = "[:]";
                    break;

                case 70:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "1";
                    break;

                case 71:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "2";
                    break;

                case 72:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "3";
                    break;

                case 73:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[Pol(]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[+]";
                    break;

                case 74:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[Rec(]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[-]";
                    break;

                case 80:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "0";
                    break;

                case 81:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "[Rand#]";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = ".";
                    break;

                case 82:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "(pi)";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "E";
                    break;

                case 83:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        OnDRG();
                        result = "";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "(Ans)";
                    break;

                case 84:
                    if (Memory.Status.shift == true)
                    {
                        Memory.Status.shift = false;
                        result = "%";
                    }
                    else if (Memory.Status.alpha == true)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL == true)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO == true)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;

                default:
                    break;
            }

        }

    }
}
