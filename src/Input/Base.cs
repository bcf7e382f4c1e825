/*
 * Handles key presses in the calculator's base mode, where results are shown in base 10, 16, 2 or
 * 8. ButtonClick parses each button id and sends modifier, cursor, history, clear, delete and
 * evaluate keys to their own handlers. Every other key goes through changeButtonToString, which
 * turns it into an input token that is appended to DymMemory. All handlers share the Status flags,
 * the DymMemory input buffer and its counters, and outScreenBase, so Init must run before anything
 * reads baseN or redraws output. Dialogs such as Logic1, Mode1 and MsgBox take over
 * Form1.OnButtonClick for a while and report their choice back through OnReturn handlers here.
 */
using System;
using MIVIREX.CoreBaseTemp;
using MIVIREX.ResMan;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;
using MIVIREX.Memory;
using MIVIREX.Menu;

namespace MIVIREX.Input
{
    /// <summary>
    /// Every member is static, so the flags, the input buffer and outScreenBase are shared by all
    /// callers and live as long as the process.
    /// </summary>
    public static class Base
    {
        #region Khai bao cac bien toan cuc

        /// <summary>
        /// The display object for base-mode results. Init creates it and nothing else here does, so
        /// it stays null until Init has run, and every redraw and every use of baseN depends on it.
        /// </summary>
        public static OutScreenBase outScreenBase;
        /// <summary>
        /// Reads and writes the current base through outScreenBase. ButtonClick sets it to 10, 16,
        /// 2 or 8, and any access before Init throws because outScreenBase is still null.
        /// </summary>
        public static int baseN
        {
            set
            {
                // The setter writes the BaseN member of the display object, which gets the new
                // base before the next redraw.
                outScreenBase.BaseN = value;
            }
            get
            {
                // The getter reads mBase rather than BaseN, so it returns whatever OutScreenBase
                // stores there after its BaseN setter runs.
                return outScreenBase.mBase;
            }
        }

        #endregion

        #region Khoi dong BASE-MODE
        /// <summary>
        /// Switches the shared mode flag to base mode and replaces the display object. Any base
        /// chosen earlier is lost and the base starts again at 10.
        /// </summary>
        public static void Init()
        {
            SystemMemory.modeStatus = ModeStatus.Base;

            // Must come before the baseN assignment, because the property setter dereferences
            // outScreenBase.
            outScreenBase = new OutScreenBase();
            baseN = 10;
        }

        #endregion 
        #region Khu xc phm cc xc phm BASE-MODE
        //Phm M 12
        public static void On12()
        {
            // Gives the dialog the current handler, the one that will be swapped out. The three
            // lines below then route Form1 clicks to the dialog until it returns.
            Logic1 logic1 = new Logic1(Screen.ClickHandler);
            // The unsubscribe must use the old delegate before the field is overwritten. If the
            // assignment came first, the -= would remove the new delegate and the old handler
            // would keep receiving clicks alongside the dialog.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = logic1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            // The dialog's choice arrives in logic1_OnReturn once the user picks an entry or
            // cancels.
            logic1.OnReturn += new EventHandler(logic1_OnReturn);
        }

        /// <summary>
        /// Acts on the entry chosen in the Logic1 dialog. Each operator or base entry turns editing
        /// back on, redraws the output and appends a bracketed token such as "[xor]" at the input
        /// position. Cancel restores the screen without adding anything, and Clear empties the
        /// input.
        /// </summary>
        private static void logic1_OnReturn(object sender, EventArgs e)
        {
            // The sender is always the Logic1 instance that raised OnReturn, so this cast relies
            // on that handler being attached only to Logic1 dialogs.
            Logic1 logic1 = (Logic1)sender;
            switch (logic1.result)
            {
                case (int)Logic1.Result.Cancel:
                    Status.Edit = true;
                    // Calls the screen's change handlers directly with placeholder arguments. This
                    // forces the input line and history view to redraw after the dialog drew over
                    // them.
                    Screen.inputScreen_OnChange(new object(), new EventArgs());
                    Screen.inputArray_OnChange(new object(), new EventArgs());
                    outScreenBase.refreshOutScreen();
                    break;
                case (int)Logic1.Result.Clear:
                    // On54 resets the counters and the input screen, and the history view is then
                    // redrawn separately.
                    On54();
                    Screen.inputArray_OnChange(new object(), new EventArgs());
                    break;
                case (int)Logic1.Result.and:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    // The token goes through DymMemory.addInputString, the same path that typed
                    // keys use in OnXX, so it lands at the current cursor position like any other
                    // token.
                    DymMemory.addInputString("[and]");
                    break;
                case (int)Logic1.Result.or:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[or]");
                    break;
                case (int)Logic1.Result.xnor:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[xnor]");
                    break;
                case (int)Logic1.Result.xor:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[xor]");
                    break;
                case (int)Logic1.Result.not:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[not]");
                    break;
                case (int)Logic1.Result.neg:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[neg]");
                    break;
                case (int)Logic1.Result.dec:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[dec]");
                    break;
                case (int)Logic1.Result.hex:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[hex]");
                    break;
                case (int)Logic1.Result.bin:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[bin]");
                    break;
                case (int)Logic1.Result.oct:
                    Status.Edit = true;
                    outScreenBase.refreshOutScreen();
                    DymMemory.addInputString("[oct]");
                    break;
                // An unknown result is ignored and leaves the screen as the dialog left it.
                default:
                    break;
            }
        }

        //Phm 40: ON
        public static void On40()
        {
            // Checked in priority order, and each press consumes only one state. With alpha set,
            // the press just clears alpha. With shift set, it clears shift, toggles STO and clears
            // RCL. Otherwise it clears STO and toggles RCL. For example, two plain presses turn
            // RCL on and then off again.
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
                return;
            }
            Status.STO = false;
            Status.RCL = !Status.RCL;
        }
        //Phm 53 : DEL
        public static void On53()
        {
            // With shift set the key toggles insert mode instead of deleting. With alpha set it
            // only cancels alpha. Only a plain press removes input through
            // DymMemory.removeInputString.
            if (!Status.On) return;
            if (Status.shift)
            {
                Status.Insert = !Status.Insert;
                Status.shift = false;
            }
            else if (Status.alpha) Status.alpha = false;
            else DymMemory.removeInputString();
        }
        //Phm 54 : CLEAR
        public static void On54()
        {
            // A pending alpha is cancelled, and the press does nothing else.
            if (!Status.On) return;
            if (Status.alpha)
            {
                Status.alpha = false;
                return;
            }
            // Shift with this key clears Status.On, which makes most handlers return at once.
            // There is no return here, so the input is still reset below in the same press.
            if (Status.shift)
            {
                Status.shift = false;
                Status.On = false;
                Screen.inputScreen.reNew();
            }

            // The reset below always leaves the calculator in edit mode with an empty buffer and
            // the cursor at 0. The output line is redrawn with 0.
            if (!Status.Edit) Status.Edit = true;
            DymMemory.totalInput = 0;
            DymMemory.posInput = 0;
            Screen.inputScreen.reNew();
            outScreenBase.refreshOutScreen(0);
        }
        //Phm 84 : =
        public static void On84()
        {
            // Evaluation needs the power on and a line being edited. Pressing it again while a
            // result is shown does nothing, because a successful evaluation clears Edit.
            if (!Status.On) return;
            if (!Status.Edit) return;
            // With shift or alpha pending, the key is ignored and the pending flag stays set.
            if (!Status.alpha && !Status.shift)
            {
                try
                {
                    // Evaluates the first totalInput tokens of the shared input buffer. On success
                    // the value is expected in StaMemory.Ans, which is read below.
                    Eval.evalString(DymMemory.inputString, DymMemory.totalInput);
                }
                catch (OverflowException)
                {
                    // An OverflowException shows a math-error box, and any other exception shows a
                    // syntax-error box. Both use the same handler swap as On12 and return before
                    // the workspace is reset, so the faulty input is kept for msg_OnReturn_84.
                    MsgBox msgovf = new MsgBox(Screen.ClickHandler, MsgType.MathError, true);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msgovf.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msgovf.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, true);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                // The input is kept only until here: newWorkSpace is called and the counters reset
                // to 0. Edit is cleared, so the next Up, Down, Left or Right works with history
                // rather than the cursor.
                DymMemory.newWorkSpace();
                DymMemory.totalInput = 0;
                DymMemory.posInput = 0;
                Status.Edit = false;
                // Convert.ToInt32 rounds rather than truncates when Ans holds a floating value,
                // with ties going to the even neighbour, for example 2.5 to 2 and 3.5 to 4.
                outScreenBase.result = Convert.ToInt32(StaMemory.Ans);
                outScreenBase.refresh();
            }
        }
        /// <summary>
        /// Handles the error box after a failed evaluation. Ok clears the input completely. Goback
        /// and Gonext return to editing the same input, which is still in the buffer because On84
        /// returned before resetting it, and the shown result is set to 0.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            // The sender is the MsgBox created in On84, whose integer result is compared against
            // the MsgBox.Results values.
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case (int)MsgBox.Results.Ok:
                    On54();
                    Screen.inputArray_OnChange(new object(), new EventArgs());
                    break;
                case (int)MsgBox.Results.Goback:
                case (int)MsgBox.Results.Gonext:
                    {
                        Status.Edit = true;
                        Screen.inputScreen_OnChange(new object(), new EventArgs());
                        Screen.inputArray_OnChange(new object(), new EventArgs());
                        outScreenBase.result = 0;
                        outScreenBase.refreshOutScreen();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Like msg_OnReturn_84, but Goback and Gonext first reload the current history entry into
        /// the live buffer through pop, with the cursor at its end. It suits a state where the
        /// buffer no longer holds the text to edit.
        /// </summary>
        public static void msg_OnReturn(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case (int)MsgBox.Results.Ok:
                    On54();
                    Screen.inputArray_OnChange(new object(), new EventArgs());
                    break;
                case (int)MsgBox.Results.Goback:
                case (int)MsgBox.Results.Gonext:
                    {
                        double result = 0;
                        // pop fills the shared input array, its token count and
                        // StaMemory.DisplayPS by reference. The popped value goes into a local
                        // variable that is then discarded.
                        DymMemory.inputArray.pop(ref DymMemory.inputString, ref result, ref DymMemory.totalInput, ref StaMemory.DisplayPS);
                        DymMemory.posInput = DymMemory.totalInput;
                        // The screen cursor is set to the screen's n while the logical position is
                        // set to totalInput, both meaning the end of the line.
                        Screen.inputScreen.posCursor = Screen.inputScreen.n;
                        Screen.inputScreen.refreshAdd();

                        Status.Edit = true;
                        Screen.inputScreen_OnChange(new object(), new EventArgs());
                        Screen.inputArray_OnChange(new object(), new EventArgs());
                        outScreenBase.result = 0;
                        outScreenBase.refreshOutScreen();
                    }
                    break;
                default:
                    break;
            }
        }
        //Phm 1 : A-lock
        public static void OnAlpha()
        {
            // Toggles alpha and always clears shift. Together with OnShift, this means alpha and
            // shift are never both set after either key.
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }
        //Phm 0 : Shift
        public static void OnShift()
        {
            // Toggles shift and cancels any pending alpha, the mirror of OnAlpha.
            if (!Status.On) return;
            Status.shift = !Status.shift;
            if (Status.alpha) Status.alpha = false;
        }
        //Phm 2 : Up
        public static void OnUp()
        {
            // History browsing is allowed only when no line is being typed. With unsaved input and
            // Edit set, the key is ignored. Unlike most handlers, this one does not check
            // Status.On.
            if (Status.Edit && DymMemory.totalInput != 0) return;
            // Browsing leaves edit mode, so a later Left or Right reloads the shown entry before
            // editing.
            if (Status.Edit) Status.Edit = false;
            // Returns when there is no history at all or the current entry is already the first,
            // so moveUp is only called when a previous entry exists.
            if (DymMemory.inputArray.curPointer == null) return;
            if (DymMemory.inputArray.curPointer.pPrev == null) return;
            DymMemory.inputArray.moveUp();
            // Local buffers receive the entry, so the live input buffer and its counters are not
            // changed just by viewing history. The 79 slots match the size of
            // DymMemory.inputString set up elsewhere in this file.
            string[] DymString = new string[79];
            int totalInput = 0;
            double buffer = 0;
            DymMemory.inputArray.pop(ref DymString, ref buffer, ref totalInput, ref StaMemory.DisplayPS);
            Screen.inputScreen.reNew();
            // Each token is turned into at most 10 screen codes in this reused array, and length
            // says how many are valid. The false argument to add is passed unchanged for every
            // token.
            int[] code = new int[10];
            int length = 0;
            for (int i = 0; i < totalInput; i++)
            {
                ConvertToScreen.convertToScreen(DymString[i], ref code, ref length);
                Screen.inputScreen.add(code, length, false);
            }
            // Resets the visible window and puts the cursor at the start of the redrawn entry.
            // OnDown does not repeat these three assignments.
            Screen.inputScreen.padLeft = 0;
            Screen.inputScreen.padRight = 11;
            Screen.inputScreen.posCursor = 0;
            // The stored value is a double, and the cast truncates toward zero, for example 12.9
            // to 12 and -3.7 to -3.
            outScreenBase.refreshOutScreen((int)buffer);
        }
        //Phm 3 : Down
        public static void OnDown()
        {
            // Same guards as OnUp but moving to the next entry. It returns when there is no
            // history or the current entry is the last.
            if (Status.Edit && DymMemory.totalInput != 0) return;
            if (Status.Edit) Status.Edit = false;
            if (DymMemory.inputArray.curPointer == null) return;
            if (DymMemory.inputArray.curPointer.pNext == null) return;
            DymMemory.inputArray.moveDown();
            string[] DymString = new string[79];
            int totalInput = 0;
            double buffer = 0;
            // pop reads whichever entry moveDown made current into the local buffers, leaving the
            // live input buffer unchanged.
            DymMemory.inputArray.pop(ref DymString, ref buffer, ref totalInput, ref StaMemory.DisplayPS);
            Screen.inputScreen.reNew();
            int[] code = new int[10];
            int length = 0;
            for (int i = 0; i < totalInput; i++)
            {
                ConvertToScreen.convertToScreen(DymString[i], ref code, ref length);
                Screen.inputScreen.add(code, length, false);
            }
            // Shows the entry's stored value, truncated to an int as in OnUp.
            outScreenBase.refreshOutScreen((int)buffer);
        }
        //Phm 4 : Left
        public static void OnLeft()
        {
            if (!Status.On) return;
            // When a result or history entry is shown, Left loads the current entry into the live
            // buffer and starts editing with the cursor at its end. For example, an entry of 5
            // tokens leaves posInput at 5.
            if (!Status.Edit)
            {
                double result = 0;
                DymMemory.inputArray.pop(ref DymMemory.inputString, ref result, ref DymMemory.totalInput, ref StaMemory.DisplayPS);
                DymMemory.posInput = DymMemory.totalInput;
                Screen.inputScreen.posCursor = Screen.inputScreen.n;
                Screen.inputScreen.refreshAdd();
                Status.Edit = true;
            }
            else if (DymMemory.posInput > 0)
            {
                DymMemory.posInput--;
                Screen.inputScreen.moveLeft();
            }
        }
        //Phm 5 : Right
        public static void OnRight()
        {
            if (!Status.On) return;
            // From a shown result, Right loads the entry like OnLeft but puts the cursor at the
            // start.
            if (!Status.Edit)
            {
                double result = 0;
                DymMemory.inputArray.pop(ref DymMemory.inputString, ref result, ref DymMemory.totalInput, ref StaMemory.DisplayPS);
                DymMemory.posInput = 0;
                Screen.inputScreen.posCursor = 0;
                Screen.inputScreen.refreshAdd();
                Status.Edit = true;
            }
            else if (DymMemory.posInput < DymMemory.totalInput)
            {
                DymMemory.posInput++;
                Screen.inputScreen.moveRight();
            }
        }
        //Phm 6 : MODE
        public static void OnMode()
        {
            // Opens the mode menu using the same handler swap as On12, and the chosen mode arrives
            // in mode1_OnReturn.
            Mode1 logic1 = new Mode1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = logic1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            logic1.OnReturn += new EventHandler(mode1_OnReturn);
        }
        /// <summary>
        /// Starts the mode picked in the Mode1 dialog. Most branches point Form1 clicks at another
        /// module's ButtonClick and initialise that module. The Base branch rebuilds this class's
        /// own input state and calls Init.
        /// </summary>
        private static void mode1_OnReturn(object sender, EventArgs e)
        {
            Mode1 logic1 = (Mode1)sender;
            switch (logic1.result)
            {
                case (int)Mode1.Result.Comp:
                    {
                        // Clears the input and draws 0 on the output without changing which
                        // handler receives clicks.
                        On54();
                        OutScreen.Draw(0d);
                        break;
                    }
                case (int)Mode1.Result.Cal:
                    {
                        // Hands click handling to CoreComp.Comp.ButtonClick using the same
                        // unsubscribe, assign and subscribe order described for On12.
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = CoreComp.Comp.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        CoreComp.ScreenComp.InitScreen();
                        CoreComp.InternalProcess.StaMemoryComp.Init();
                        // A fresh input array gets a new OnChange subscription so its screen
                        // redraws on change. The 79-slot token buffer and the counters are reset
                        // to match an empty line.
                        CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                        CoreComp.DymMemoryComp.inputArrayComp.OnChange += new EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);
                        CoreComp.DymMemoryComp.inputStringComp = new string[79];
                        CoreComp.DymMemoryComp.totalInput = 0;
                        CoreComp.DymMemoryComp.posInput = 0;
                        Status.Edit = true;
                        CoreComp.ScreenComp.inputScreenComp.reNew();
                        // Removes Screen.timerCursor_Tick from the CoreComp cursor timer. A new
                        // delegate for the same static method compares equal, so the existing
                        // subscription is removed.
                        CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(Screen.timerCursor_Tick);
                        CoreComp.Comp.Init();
                        break;
                    }
                case (int)Mode1.Result.Stat:
                    {
                        // Selecting this entry changes nothing, and the Mode1 dialog's own
                        // handling decides what is shown afterwards.
                        break;
                    }
                case (int)Mode1.Result.Base:
                    {
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        // Replaces the history with a new InputArray whose OnChange redraws the
                        // screen, so history from the previous mode is dropped.
                        DymMemory.inputArray = new InputArray();
                        DymMemory.inputArray.OnChange += new EventHandler(Screen.inputArray_OnChange);
                        DymMemory.inputString = new string[79];
                        DymMemory.totalInput = 0;
                        DymMemory.posInput = 0;
                        Status.Edit = true;
                        Screen.inputScreen.reNew();
                        // Called last, after the buffers are reset, so the new display object
                        // starts at base 10 over an empty input.
                        Init();
                        break;
                    }
                case (int)Mode1.Result.EqnSimu2:
                    {
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        // Routes clicks to Eqnu2 and then initialises it, the same pattern as the
                        // Eqnu3 branch below.
                        Screen.ClickHandler = Eqnu2.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        Eqnu2.Init();
                        break;
                    }
                case (int)Mode1.Result.EqnSimu3:
                    {
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = Eqnu3.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        Eqnu3.Init();
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a button id to the token it adds to the input, or to "" for none. It also consumes
        /// at most one pending modifier per press in the order shift, alpha, RCL, STO. Tokens in
        /// brackets such as "[+]" are operators, and tokens in parentheses such as "(A)" or "(Ans)"
        /// name stored values.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result)
        {
            // With the power off, every key yields an empty token, and no modifier flag is
            // touched.
            if (!Status.On)
            {
                result = "";
                return;
            }
            // Starts empty so that every early return below yields "" unless a case sets a token.
            result = "";
            switch (btnID)
            {
                // These ids return at once with no token and leave shift, alpha, RCL and STO
                // unchanged, so a pending modifier survives these keys.
                case 36://16
                    return;
                case 37://10^
                    return;
                case 38://2^
                    return;
                case 39://8^
                    return;
                case 40://ON
                    return;
                case 41://x10^
                    return;
                case 46://S<=>D
                    return;
                case 47://STO
                    return;
                case 48://10^
                case 49://2^
                    return;

                case 53://DEL
                    return;
                case 54://CLEAR
                    return;
                case 55://sin
                    return;
                case 56://cos
                    return;
                case 57://tan
                    return;
                case 58://^
                    return;
                case 59://^-1
                    return;
                case 65://!
                    return;
                case 66://|x|
                    return;
                case 67://nPx
                    return;
                case 68://log
                    return;
                case 69://ln
                    return;
                case 75://PI
                    return;
                case 76://ENG
                    return;
                case 77://,
                    return;
                case 78:
                    return;
                case 79:
                    return;
                // Each of this key and the three below clears the first pending flag found, in the
                // order shift, alpha, RCL, STO, and adds nothing. The exception is alpha on this
                // ALPHA case, which adds "(:)".
                case 10://SHIFT
                    if (Status.shift)
                    {
                        Status.shift = false;
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        return;
                    }
                    return;
                case 11://ALPHA
                    if (Status.shift)
                    {
                        Status.shift = false;
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(:)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        return;
                    }
                    return;
                case 20://UP
                    // Unlike the neighbouring cases, clearing shift here does not return. The same
                    // press then also clears the first of alpha, RCL or STO that is set.
                    if (Status.shift)
                    {
                        Status.shift = false;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        return;
                    }
                    return;
                case 21://DOWN
                    if (Status.shift)
                    {
                        Status.shift = false;
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        return;
                    }
                    return;
                #region Cac phm bien AZ
                // The letter keys A to F share one pattern. Shift or a plain press gives the bare
                // letter, and alpha gives the letter in parentheses. RCL shows a message box and
                // gives nothing, and STO passes a "[STO_x]" tag for that letter to
                // StaMemory.memorySTO.
                case 30://A
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "A";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(A)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        // Only a message box is shown here, and no token is added, so the recall
                        // leaves the input unchanged.
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho A");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        // The store request goes straight to StaMemory and yields no input token,
                        // so the expression being typed is unchanged.
                        StaMemory.memorySTO("[STO_A]");
                        result = "";
                        return;
                    }
                    result = "A";
                    return;
                case 31://B
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "B";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(B)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho B");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_B]");
                        result = "";
                        return;
                    }
                    result = "B";
                    return;
                case 32://C
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "C";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(C)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho C");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_C]");
                        result = "";
                        return;
                    }
                    result = "C";
                    return;
                case 33://D
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "D";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(D)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho D");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_D]");
                        result = "";
                        return;
                    }
                    result = "D";
                    return;
                case 34://E
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "E";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(E)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho E");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_E]");
                        result = "";
                        return;
                    }
                    result = "E";
                    return;
                case 35://F
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "F";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(F)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho F");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_F]");
                        result = "";
                        return;
                    }
                    result = "F";
                    return;
                #endregion
                // Only a plain press gives "(". Every modifier on this key is consumed without
                // producing a token.
                case 42://(
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "(";
                    return;
                // Alpha, RCL and STO on this key refer to X in the same way the letter keys refer
                // to their own letters. A plain press gives ")".
                case 43://)
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(X)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho X");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_X]");
                        result = "";
                        return;
                    }
                    result = ")";
                    return;
                // A plain press and shift give nothing. Alpha, RCL and STO refer to Y, following
                // the same pattern as the X key.
                case 44://M+-
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(Y)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho Y");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_Y]");
                        result = "";
                        return;
                    }
                    result = "";
                    return;
                // Shift and a plain press both act on memory directly through StaMemory.memoryM,
                // with "[M-]" and "[M+]" respectively, and add no token. Alpha, RCL and STO refer
                // to M.
                case 45://M
                    if (Status.shift)
                    {
                        Status.shift = false;
                        StaMemory.memoryM("[M-]");
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(M)";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        System.Windows.Forms.MessageBox.Show("Truy xuat o nho M");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_M]");
                        result = "";
                        return;
                    }
                    //M + 
                    StaMemory.memoryM("[M+]");
                    result = "";
                    return;
                // The digit keys 1 to 9 give their digit both plain and with shift. Alpha, RCL or
                // STO is consumed and the press adds nothing, so for example alpha then 7 only
                // cancels alpha.
                case 50://7
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "7";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "7";
                    return;
                case 51://8
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "8";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "8";
                    return;
                case 52://9
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "9";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "9";
                    return;
                case 60://4
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "4";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "4";
                    return;
                case 61://5
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "5";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "5";
                    return;
                case 62://6
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "6";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "6";
                    return;
                // Operator keys give a bracketed token only on a plain press, "[x]" here. Any
                // pending modifier is cleared and the press adds nothing.
                case 63://*
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[x]";
                    return;
                case 64://:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[:]";
                    return;
                case 70://1
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "1";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "1";
                    return;
                case 71://2
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "2";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "2";
                    return;
                case 72://3
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "3";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "3";
                    return;
                case 73://+
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[+]";
                    return;
                case 74://-
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "[-]";
                    return;
                // Unlike the other digits, shift with 0 gives no token, and only a plain press
                // adds "0".
                case 80://0
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "0";
                    return;
                // Gives no token in any state, although the switch still clears a pending
                // modifier.
                case 81://.
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "";
                    return;
                // Like the previous key: no token in any state, and only the first pending
                // modifier is cleared.
                case 82://,
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "";
                    return;
                // A plain press adds the "(Ans)" token, which refers to the stored answer. A
                // pending modifier is consumed without input.
                case 83://Ans
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "(Ans)";
                    return;
                // Gives nothing in any state. Through ButtonClick, id 84 goes to On84 instead.
                case 84://=
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                        return;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        return;
                    }
                    result = "";
                    return;
                // Unknown ids give no token and leave every modifier flag unchanged.
                default:
                    return;
            }
        }

        /// <summary>
        /// Adds a key's token to the input only when changeButtonToString produced one, so keys
        /// that only consume a modifier or do nothing leave the buffer unchanged.
        /// </summary>
        public static void OnXX(int btnID)
        {
            string result = "";
            changeButtonToString(btnID, ref result);
            if (result != "")
            {
                Memory.DymMemory.addInputString(result);
            }
        }
        #endregion
        /// <summary>
        /// Entry point for Form1.OnButtonClick while base mode is active. The sender must be a
        /// string whose text after its first character is a decimal number. A non-string sender
        /// fails the cast, and a non-numeric remainder makes Convert.ToInt32 throw.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            string id = (string)sender;
            // Drops the first character and parses the rest. For example, a sender whose remainder
            // is "23" gives id 23, which switches the base to 16.
            string sid = id.Substring(1);
            int bid = Convert.ToInt32(sid);
            // Ids listed here never reach OnXX. Any id not listed, such as a digit or letter key,
            // goes through changeButtonToString to become a token.
            switch (bid)
            {
                    #region
                case 0://SHIFT
                    OnShift();
                    break;
                case 1://ALPHA
                    OnAlpha();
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
                case 6://MODE
                    OnMode();
                    break;
                case 12://M
                    On12();
                    break;
                // Listed so that this id is swallowed rather than passed to OnXX.
                case 13:
                    break;
                case 22:
                    // Ids 22 to 25 only set the base used for display. They do not check Status.On
                    // and do not touch the input or modifier flags.
                    baseN = 10;
                    break;
                case 23:
                    baseN = 16;
                    break;
                case 24:
                    baseN = 2;
                    break;
                case 25:
                    baseN = 8;
                    break;
                case 40://ON
                    On40();
                    break;
                case 41://x10^
                    break;
                case 53://DEL
                    On53();
                    break;
                case 54://CLEAR
                    On54();
                    break;
                case 84://=
                    On84();
                    break;
                #endregion
                default:
                    OnXX(bid);
                    break;
            }
        }
    }
}
