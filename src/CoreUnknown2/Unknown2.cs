/*
 * Runs one calculator mode as a set of static handlers. ButtonClick turns each key into a handler
 * call, and most keys go through changeButtonToString, which folds the shift, alpha, RCL, STO and
 * Hyp flags into tokens appended to DymMemoryUnknown2's input. On84 evaluates that input with
 * Eval, stores the Fraction in unknown2Status and advances to the next position, which DrawTenBien
 * then labels. Menus and message boxes take over the keys by replacing Screen.ClickHandler on
 * Form1.OnButtonClick, and their OnReturn handlers copy Status.Edit back from the shared Edit
 * field. SubModeOnReturn hands control to another mode by rewiring the click handler and
 * reinitialising that mode's memory.
 */
using Fraction = MIVIREX.CoreUnknown3.Fraction;
using System;

using MIVIREX.CoreUnknown2.InternalProcess;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;
using MIVIREX.Memory;

namespace MIVIREX.CoreUnknown2
{
    /// <summary>
    /// Every member is static, so there is one copy of this mode's state for the whole process, and
    /// every handler reads and writes the same fields.
    /// </summary>
    class Unknown2
    {
        /// <summary>
        /// Backing field for StatusDisp. It starts false, and Init sets it false again through the
        /// property so that the panel is hidden as well.
        /// </summary>
        private static bool mStatusDisp = false;
        /// <summary>
        /// While this is true, OnLeft and OnRight return at once, so the stored entry cannot be
        /// pulled back into the editor. Each write also shows or hides OutScreen.dispP, which keeps
        /// the panel in step with the flag.
        /// </summary>
        public static bool StatusDisp
        {
            get { return mStatusDisp; }
            set
            {
                mStatusDisp = value;
                OutScreen.dispP.Visible = value;
            }
        }


        /// <summary>
        /// One shared slot. OnDRG, On13 and OnMode copy Status.Edit here before a menu takes the
        /// keys, and each menu's return handler copies it back. Only one saved value is held at a
        /// time.
        /// </summary>
        private static bool Edit = false; // tra lai trang thai sau khi hien thi ket qua
        /// <summary>
        /// Output area for the current position's value. DrawTenBien, moveNext, On54 and the menu
        /// returns draw into it, and ON replaces it through Init.
        /// </summary>
        public static OutScreenUnknown2 outScreenUnknown2;
        /// <summary>
        /// Holds the current position (popPosition), its value (popValue), whether a result is
        /// being shown, and the up and down indicator flags. Init and ClearMem replace it with a
        /// fresh instance, which discards the entry progress.
        /// </summary>
        public static Unknown2Status unknown2Status;
        /// <summary>
        /// Redraws the label for position name and zeroes both input counters, so any typed input
        /// that has not been evaluated counts as empty afterwards. Callers use it whenever the
        /// current position changes or editing is dropped. The cursor timer is off while the two
        /// rows are drawn. The stored value and the up and down indicators are then redrawn from
        /// unknown2Status.
        /// </summary>
        private static void DrawTenBien(Unknown2Position name)
        {
            DymMemoryUnknown2.posInput = 0;
            DymMemoryUnknown2.totalInput = 0;

            Screen.timerCursor.Enabled = false;
            // Every position except x1 and x2 uses one template. The two leading codes are
            // computed from the position's integer value, and the rest of the row stays fixed.
            if (name != Unknown2Position.x1 && name != Unknown2Position.x2)
            {
                int xx;
                xx = 0;
                int[] arrayE = { 0, 0, 0b1110000, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111 };
                // Positions are grouped in threes: the quotient gives the code in slot 1 and the
                // remainder gives the code in slot 0. For a position whose value is 4, slot 1 gets
                // 4 / 3 + 99 = 100 and slot 0 gets 4 % 3 + 47 = 48. Values 0, 1 and 2 all share
                // the slot 1 code 99 and differ only in slot 0.
                xx = (int)name / 3 + 99;
                arrayE[1] = xx;

                arrayE[0] = (int)name % 3 + 47;
                int[] arrayA = arrayE;
                ScreenUnknown2.DrawString(arrayA, 11);

                // The same 11-code row goes to OutScreen for every position. Only its last code
                // differs from the others.
                int[] arrayB = { 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001001 };
                OutScreen.DrawString(arrayB, 11);
            }
            else
            {
                int xx;
                xx = 0;
                // x1 and x2 use a separate template. The only code that varies is slot 0, chosen
                // by which of the two positions it is.
                if (name == Unknown2Position.x1) xx = 0b1000110;
                else xx = 0b1000111;
                int[] arrayE = { 0b0000000, 0b1101110, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111, 0b1111111 };
                arrayE[0] = xx;
                int[] arrayA = arrayE;
                ScreenUnknown2.DrawString(arrayA, 11);

                int[] arrayB = { 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001000, 0b10001001 };
                OutScreen.DrawString(arrayB, 11);
            }
            // The cursor timer starts again only after both rows are in place.
            Screen.timerCursor.Enabled = true;

            // The value comes from unknown2Status, not from the input, because the counters above
            // were just reset.
            outScreenUnknown2.Draw(unknown2Status.popValue);

            // The indicator panels follow padUp and padDown for the position now shown.
            ScreenUnknown2.UpP.Visible = unknown2Status.padUp;
            ScreenUnknown2.DownP.Visible = unknown2Status.padDown;
        }

        /// <summary>
        /// Enters this mode. It records the mode in SystemMemory, creates fresh status and output
        /// objects so that entry starts again, subscribes the cursor blink handler and draws the
        /// first label. OnOn removes the Tick handler just before it calls Init, so repeated ON
        /// presses keep a single subscription.
        /// </summary>
        public static void Init()
        {
            SystemMemory.modeStatus = ModeStatus.Unknown2;
            {
                unknown2Status = new Unknown2Status();
                outScreenUnknown2 = new OutScreenUnknown2();
                // A subscription is added on every call, so anything that calls Init again must
                // remove this handler first, as OnOn does.
                ScreenUnknown2.timerCursor.Tick += ScreenUnknown2.timerCursor_Tick;

                // Assigned through the property so that dispP is hidden too, not just the flag
                // cleared.
                StatusDisp = false;

                DrawTenBien(unknown2Status.popPosition);
                Screen.eqnP.Visible = true;

                // 312 is also a case in SubModeOnReturn, where it resets the entry through On54.
                Configure.InputMode = 312;
            }
        }

        /// <summary>
        /// Sets A to F, X, Y and M to zero, clears the shared StaMemory, sets Ans to zero and
        /// replaces unknown2Status, then hands the keys to an Unknown2MemClear dialog. The values
        /// are already cleared when the dialog opens. Its result only decides, in
        /// unknown2MemClear_OnReturn, whether the entry view is reset.
        /// </summary>
        public static void ClearMem()
        {
            StaMemoryUnknown2.A = Fraction.num0;
            StaMemoryUnknown2.B = Fraction.num0;
            StaMemoryUnknown2.C = Fraction.num0;
            StaMemoryUnknown2.D = Fraction.num0;
            StaMemoryUnknown2.E = Fraction.num0;
            StaMemoryUnknown2.F = Fraction.num0;
            StaMemoryUnknown2.X = Fraction.num0;
            StaMemoryUnknown2.Y = Fraction.num0;
            StaMemoryUnknown2.M = Fraction.num0;
            Memory.StaMemory.clearMemory();
            StaMemoryUnknown2.Ans = Fraction.num0;
            // A new status object sends entry back to its starting position, so a memory clear
            // also drops the position the user was on.
            unknown2Status = new Unknown2Status();

            {
                // This is the handler swap every dialog here uses. The old delegate is passed to
                // the dialog and removed from Form1.OnButtonClick, then the dialog's ButtonClick
                // is stored and subscribed. The -= must run before Screen.ClickHandler is
                // overwritten: removing afterwards would target the new delegate and leave the old
                // one subscribed, so both would get every key.
                Unknown2MemClear msg = new Unknown2MemClear(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += unknown2MemClear_OnReturn;
            }
        }

        /// <summary>
        /// Only result 0 leads to On54. Any other result returns without touching the display.
        /// </summary>
        private static void unknown2MemClear_OnReturn(Object sender, System.EventArgs e)
        {
            Unknown2MemClear asd = (Unknown2MemClear)sender;
            if (asd.result != 0) return;
            On54();
        }

        /// <summary>
        /// Opens Menu.DRG after saving Status.Edit. A result of 11, 12 or 13 appends one of three
        /// tokens to the input.
        /// </summary>
        public static void OnDRG()
        {
            Edit = Status.Edit;
            Menu.DRG msg = new Menu.DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = msg.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            msg.OnReturn += dRG_OnReturn;
        }

        private static void dRG_OnReturn(Object sender, System.EventArgs e)
        {
            // Restored first, so that On54 and addInputString see the editing state from before
            // the menu opened.
            Status.Edit = Edit;
            Menu.DRG asd = (Menu.DRG)sender;
            // Result 0 closes the menu without a choice: On54 resets the view and the output shows
            // zero. Results 11, 12 and 13 append their token and only refresh the output. Any
            // other result changes nothing except Status.Edit.
            switch (asd.result)
            {
                case 0:
                    On54();
                    outScreenUnknown2.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryUnknown2.addInputString("[fDeg]");

                    outScreenUnknown2.refresh();
                    break;
                case 12:
                    DymMemoryUnknown2.addInputString("[fRad]");

                    outScreenUnknown2.refresh();
                    break;
                case 13:
                    DymMemoryUnknown2.addInputString("[fGra]");

                    outScreenUnknown2.refresh();
                    break;
            }
        }
        /// <summary>
        /// Draws a fixed 11-code row on OutScreen and changes no stored value. This is the
        /// difference between the [Mode] clear and [MCL], which clears memory.
        /// </summary>
        public static void ClearMode()
        {
            int[] arr = { 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001010, 0b10001001 };
            OutScreen.DrawString(arr, 11);
        }

        /// <summary>
        /// Carries out a clear token taken from the start of the input. [All] runs both clears,
        /// [MCL] only the memory clear, [Mode] only the row redraw, and any other string neither.
        /// In every case the workspace is renewed and the counters and edit flag are reset, so the
        /// token typed to request the clear is gone afterwards.
        /// </summary>
        public static void OnCLR(String st)
        {
            if (st == "[All]")
            {
                ClearMem();
                ClearMode();
            }
            else
                if (st == "[MCL]")
            {
                ClearMem();
            }
            else
                if (st == "[Mode]")
            {
                ClearMode();
            }
            // Runs for every string, including one that matches none of the three tokens.
            DymMemoryUnknown2.newWorkSpace();
            DymMemoryUnknown2.totalInput = 0;
            DymMemoryUnknown2.posInput = 0;
            Status.Edit = false;
        }


        /// <summary>
        /// Appends a memory token such as [STO_A] or [M+] and evaluates it at once through On84, so
        /// a store takes effect on the same key press. An empty token is ignored.
        /// </summary>
        public static void OnMemory(String token)
        {
            if (token == "") return;
            DymMemoryUnknown2.addInputString(token);
            On84();
        }

        /// <summary>
        /// Status.Edit is read before the token is added. When not editing, the recalled name is
        /// evaluated at once by On84, and afterwards a fixed image code is written to
        /// ScreenUnknown2.arrayE[1]. While editing, the token is only inserted into the expression.
        /// </summary>
        public static void OnRCL(String st)
        {
            bool tEdit = false;
            if (!Status.Edit) tEdit = true;
            DymMemoryUnknown2.addInputString(st);
            if (tEdit)
            {
                On84();
                // Runs after On84 has finished, so this image code is set after the evaluation's
                // own redraw.
                ScreenUnknown2.arrayE[1].Image = 110;
            }
        }

        /// <summary>
        /// Advances to the next position and redraws the label and value. A MathError raised during
        /// the move opens a message box, and msg_OnReturn_moveNext handles its result.
        /// </summary>
        public static void moveNext()
        {
            try
            {
                unknown2Status.moveDown();
                DrawTenBien(unknown2Status.popPosition);
                outScreenUnknown2.Draw(unknown2Status.popValue);
            }
            catch (Exceptions.MathError)
            {
                // The box gets the current handler and takes over the keys with the same swap
                // order as in ClearMem.
                Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += msg_OnReturn_moveNext;
            }
        }

        /// <summary>
        /// Shared by moveNext, On54 and the error paths. Every result restarts the coefficient
        /// entry, as in Unknown3.
        /// </summary>
        private static void msg_OnReturn_moveNext(Object sender, EventArgs e)
        {
            Menu.MsgBox asd = (Menu.MsgBox)sender;
            // Result 1 restarts the entry and goes through On54, then refreshes the input array
            // and the indicators. Results 2 and 3 restart and only redraw the label. Any other
            // result changes nothing here.
            switch (asd.result)
            {
                case 1: // normal
                    unknown2Status.restart();
                    On54();

                    // The OnChange handler is called by hand with placeholder arguments, so the
                    // input area repaints from the current input array without any change being
                    // made to it.
                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());

                    ScreenUnknown2.UpP.Visible = unknown2Status.padUp;
                    ScreenUnknown2.DownP.Visible = unknown2Status.padDown;
                    break;
                case 2: // move to error
                case 3: // move to error
                    // Here the indicators are updated only through DrawTenBien, which sets them
                    // from the restarted status.
                    unknown2Status.restart();
                    DrawTenBien(unknown2Status.popPosition);
                    break;
            }
        }

        /// <summary>
        /// Shift opens Menu.Conv. A plain press with no RCL or STO pending opens Menu.Const. Both
        /// menus append the chosen string on return. After shift, the alpha, RCL and STO flags are
        /// checked in that order, and the first one set is only cleared.
        /// </summary>
        public static void On13()
        {
            if (Status.shift)
            {
                Status.shift = false;
                // Saved before the menu takes the keys. conv1_OnReturn writes it back.
                Edit = Status.Edit;
                {

                    Menu.Conv conv1 = new Menu.Conv(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = conv1.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    conv1.OnReturn += conv1_OnReturn;
                }
            }

            else if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {
                {
                    // A pending RCL or STO is cancelled by this key and produces no text.
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else
                        if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else
                    {
                        // Saved before the constant menu opens. const1_OnReturn restores it.
                        Edit = Status.Edit;
                        {
                            Menu.Const const1 = new Menu.Const(Screen.ClickHandler);
                            Form1.OnButtonClick -= Screen.ClickHandler;
                            Screen.ClickHandler = const1.ButtonClick;
                            Form1.OnButtonClick += Screen.ClickHandler;
                            const1.OnReturn += const1_OnReturn;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restores the editing flag, appends the converter's string at the cursor and redraws the
        /// output.
        /// </summary>
        private static void conv1_OnReturn(Object sender, System.EventArgs e)
        {
            Status.Edit = Edit;
            Menu.Conv asd = (Menu.Conv)sender;
            DymMemoryUnknown2.addInputString(asd.stResult);
            outScreenUnknown2.refresh();
        }

        /// <summary>
        /// Same steps as conv1_OnReturn, with the string chosen from Menu.Const.
        /// </summary>
        public static void const1_OnReturn(Object sender, System.EventArgs e)
        {
            Status.Edit = Edit;
            Menu.Const asd = (Menu.Const)sender;
            DymMemoryUnknown2.addInputString(asd.stResult);
            outScreenUnknown2.refresh();
        }

        /// <summary>
        /// Toggles the pending RCL or STO state that changeButtonToString uses on the next letter
        /// key. Shift toggles STO and clears RCL. A plain press toggles RCL and clears STO, so
        /// neither branch leaves both set. Pressing RCL twice turns it off again. With alpha set,
        /// the press only clears alpha.
        /// </summary>
        public static void On40() // RCL
        {
            if (Status.On == false) return;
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
            return; // don't output
        }
        /// <summary>
        /// Works only on a shown value and is ignored while Status.Edit is true. Shift calls
        /// DrawEngUp and a plain press calls DrawEngDown. With alpha set, the press only clears
        /// alpha.
        /// </summary>
        public static void On41() // ENG
        {
            if (Status.Edit == true) return;

            if (Status.alpha) { Status.alpha = false; }
            else if (Status.shift)
            {
                Status.shift = false;
                outScreenUnknown2.DrawEngUp();
            }
            else outScreenUnknown2.DrawEngDown();
        }
        /// <summary>
        /// Shift toggles Status.Insert and alpha clears alpha. Otherwise one input token is removed
        /// through removeInputString. When that leaves the input empty, DrawTenBien puts the
        /// position label back in place of the empty editor.
        /// </summary>
        public static void On53() // backspace
        {
            if (Status.On == false) return;

            if (Status.shift)
            {
                Status.Insert = !Status.Insert;  // overwirte insert
                Status.shift = false;
            }
            else if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {
                DymMemoryUnknown2.removeInputString();
                if (DymMemoryUnknown2.totalInput == 0) // if the string is empty.
                    DrawTenBien(unknown2Status.popPosition);
            }
        }
        /// <summary>
        /// While editing, AC drops the typed input by redrawing the label, which zeroes the
        /// counters, and the position stays the same. Otherwise it moves down while a result is
        /// shown, or moves up until the position is a1, then redraws the label and value. A
        /// MathError during these moves opens the same message box as moveNext.
        /// </summary>
        public static void On54() // AC mode
        {
            if (Status.Edit) DrawTenBien(unknown2Status.popPosition);
            else
            {
                try
                {
                    // The loop calls moveDown until isShowResult turns false. The other branch
                    // calls moveUpLightly until popPosition equals a1, so from a later position it
                    // steps back one position at a time.
                    if (unknown2Status.isShowResult)
                    {
                        while (unknown2Status.isShowResult) unknown2Status.moveDown();

                    }
                    else
                    {
                        while (unknown2Status.popPosition != Unknown2Position.a1) unknown2Status.moveUpLightly();
                    }
                    DrawTenBien(unknown2Status.popPosition);
                    outScreenUnknown2.Draw(unknown2Status.popValue);
                }
                catch (Exceptions.MathError)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_moveNext;
                }
            }
        }

        /// <summary>
        /// Chooses between evaluating and advancing, in this order. Outside editing, a pending
        /// shift is only cleared. While a result is shown, a clear token at the start of the input
        /// runs OnCLR, and anything else calls moveNext. Outside editing, moveNext is called. While
        /// editing with neither alpha nor shift set, the input is evaluated and stored. Editing
        /// with alpha or shift set does nothing.
        /// </summary>
        public static void On84() // eval
        {
            if (Status.On == false) return;
            if (Status.Edit == false && Status.shift == true)
            {
                Status.shift = false;
            }
            else
            if (unknown2Status.isShowResult)
            {
                // findCLR gets the token array and its count. When it returns true, the first
                // token is passed to OnCLR, which compares it with [All], [MCL] and [Mode].
                if (Eval.findCLR(DymMemoryUnknown2.inputStringUnknown2, DymMemoryUnknown2.totalInput))
                {
                    OnCLR(DymMemoryUnknown2.inputStringUnknown2[0]);
                }
                else
                    moveNext();
            }
            else
            if (Status.Edit == false)
            {
                // Not editing and no result shown: = only steps to the next position and keeps the
                // stored value.
                moveNext();
            }
            else
            // Edit Mode is on
            if (!Status.alpha && !Status.shift)
            {
                // The clear check runs before evaluation, so a clear token is carried out instead
                // of evaluated. The early return skips both the store and the counter reset below.
                try
                {

                    if (Eval.findCLR(DymMemoryUnknown2.inputStringUnknown2, DymMemoryUnknown2.totalInput))
                    {
                        OnCLR(DymMemoryUnknown2.inputStringUnknown2[0]);
                        return;
                    }
                    // Only the first totalInput tokens are passed to EvalString, and the Fraction
                    // it returns goes into the current position through unknown2Status.store.
                    Fraction front_ans = Eval.EvalString(DymMemoryUnknown2.inputStringUnknown2, DymMemoryUnknown2.totalInput);
                    unknown2Status.store(front_ans);
                }
                catch (Exceptions.MathError)
                {
                    // Each failure opens a message box and returns before the counters and edit
                    // flag are reset, so the expression stays for msg_OnReturn_84 to reopen.
                    // MathError and OverflowException both show MathError, ArgError shows
                    // ArgError, and SyntaxError and every other exception show SyntaxError.
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch (Exceptions.ArgError)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.ArgError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch (Exceptions.SyntaxError)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch (System.OverflowException)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, Menu.MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                // Reached only after a store succeeds. The input is emptied, editing ends and
                // moveNext moves on, so a single = press both stores the value and advances.
                DymMemoryUnknown2.totalInput = 0;
                DymMemoryUnknown2.posInput = 0;
                Status.Edit = false;
                moveNext();
            }
        }

        /// <summary>
        /// Result 1 resets through On54 and repaints the input array and indicators. Results 2 and
        /// 3 switch editing back on with the expression that failed, repaint the input screen and
        /// array, and show zero in the output. Any other result changes nothing.
        /// </summary>
        public static void msg_OnReturn_84(Object sender, EventArgs e)
        {
            Menu.MsgBox asd = (Menu.MsgBox)sender;
            switch (asd.result)
            {
                case 1:
                    On54();
                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());

                    ScreenUnknown2.UpP.Visible = unknown2Status.padUp;
                    ScreenUnknown2.DownP.Visible = unknown2Status.padDown;
                    break;
                case 2:
                case 3:
                    // Editing is forced on, so the next keys act on the kept expression, whatever
                    // Status.Edit held when the box opened.
                    Status.Edit = true;
                    ScreenUnknown2.inputScreenUnknown2_OnChange(new Object(), new EventArgs());

                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());
                    outScreenUnknown2.Draw(Fraction.num0);
                    break;
            }
        }
        /// <summary>
        /// Appends result and then st, and skips either one if it is empty. For key 12 outside
        /// editing, changeButtonToString gives result (Ans) and st [^-1], so (Ans) is added first
        /// and [^-1] after it. Keys that act directly, such as RCL of a letter or DrawABCDC, do
        /// their work inside changeButtonToString and leave both strings empty.
        /// </summary>
        public static void OnXX(int btnID)
        {
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemoryUnknown2.addInputString(result);
            }

            if (st != "")
            {
                DymMemoryUnknown2.addInputString(st);
            }
        }

        /// <summary>
        /// Shift and alpha exclude each other: toggling shift clears alpha, and OnAlpha clears
        /// shift. Both are ignored while the calculator is off.
        /// </summary>
        public static void OnShift()
        {
            if (Status.On == false) return;
            Status.shift = !Status.shift;

            if (Status.alpha)
                Status.alpha = false;
        }

        public static void OnAlpha() // ALPHA mode
        {
            if (Status.On == false) return;

            Status.alpha = !Status.alpha;

            Status.shift = false;

        }

        /// <summary>
        /// Up moves between positions only outside editing. The label redraw also zeroes the input
        /// counters.
        /// </summary>
        public static void OnUp()
        {
            if (Status.Edit == true) return;
            unknown2Status.moveUpLightly();
            DrawTenBien(unknown2Status.popPosition);
        }

        /// <summary>
        /// Mirror of OnUp, using moveDownLightly. It is ignored while editing.
        /// </summary>
        public static void OnDown()
        {
            if (Status.Edit == true) return;
            unknown2Status.moveDownLightly();
            DrawTenBien(unknown2Status.popPosition);
        }

        /// <summary>
        /// Outside editing, the current entry is popped back into the input string through the ref
        /// arguments, the cursor goes to its end and editing starts. While editing, the cursor
        /// moves one token left and stops at 0. Returns at once while StatusDisp is set or the
        /// calculator is off.
        /// </summary>
        public static void OnLeft()
        {
            if (StatusDisp) return;
            if (Status.On == false) return;

            if (Status.Edit == false)
            {
                Fraction val = Fraction.num0;
                // pop fills inputStringUnknown2, totalInput and StaMemoryUnknown2.DisplayDo in
                // place. The popped value lands in the local val and is not used further here.
                DymMemoryUnknown2.inputArrayUnknown2.pop(ref DymMemoryUnknown2.inputStringUnknown2, ref val, ref DymMemoryUnknown2.totalInput, ref StaMemoryUnknown2.DisplayDo);
                DymMemoryUnknown2.posInput = DymMemoryUnknown2.totalInput;
                ScreenUnknown2.inputScreenUnknown2.posCursor = ScreenUnknown2.inputScreenUnknown2.n;
                ScreenUnknown2.inputScreenUnknown2.refreshAdd();
                Status.Edit = true;
                // The nested calls now see Status.Edit true, so they only move the cursor and
                // cannot pop again. With 5 tokens the cursor goes from 5 to 4 and back to 5. With
                // no tokens both calls do nothing.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else
            if (DymMemoryUnknown2.posInput > 0)
            {
                // The logical position and the on-screen cursor are moved together, so posInput
                // and the screen stay aligned.
                DymMemoryUnknown2.posInput--;
                ScreenUnknown2.inputScreenUnknown2.moveLeft();
            }
        }

        public static void OnRight()
        {
            if (StatusDisp) return;
            if (Status.On == false) return;

            // Same as OnLeft, except that the cursor starts at position 0 of the popped entry.
            if (Status.Edit == false)
            {
                Fraction val = Fraction.num0;
                DymMemoryUnknown2.inputArrayUnknown2.pop(ref DymMemoryUnknown2.inputStringUnknown2, ref val, ref DymMemoryUnknown2.totalInput, ref StaMemoryUnknown2.DisplayDo);
                DymMemoryUnknown2.posInput = 0;
                ScreenUnknown2.inputScreenUnknown2.posCursor = 0;
                ScreenUnknown2.inputScreenUnknown2.refreshAdd();
                Status.Edit = true;

                // The nested pair runs with editing already on. OnLeft stays at 0, then OnRight
                // moves to 1 when there is at least one token. With 5 tokens the cursor ends at 1,
                // and with none it stays at 0.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else
            if (DymMemoryUnknown2.posInput < DymMemoryUnknown2.totalInput)
            {
                DymMemoryUnknown2.posInput++;
                ScreenUnknown2.inputScreenUnknown2.moveRight();
            }
        }

        /// <summary>
        /// Resets to a blank editor. It clears every modifier flag, replaces the input array and
        /// its OnChange subscription, creates a new 79-slot token array, zeroes the counters, turns
        /// editing on and rebuilds the screen. Stored variables keep their values. Init then starts
        /// a fresh unknown2Status.
        /// </summary>
        public static void OnOn() // ON mode
        {
            if (Status.shift == true) Status.shift = false;
            if (Status.alpha == true) Status.alpha = false;
            if (Status.Hyp == true) Status.Hyp = false;
            if (Status.RCL == true) Status.RCL = false;
            if (Status.STO == true) Status.STO = false;
            //Delete Input String
            DymMemoryUnknown2.inputArrayUnknown2 = new InputArrayUnknown2();
            // The new input array needs its own OnChange subscription, because the handler was
            // attached to the instance that was just replaced.
            DymMemoryUnknown2.inputArrayUnknown2.OnChange += ScreenUnknown2.inputArrayUnknown2_OnChange;
            DymMemoryUnknown2.inputStringUnknown2 = new String[79];
            DymMemoryUnknown2.totalInput = 0;
            DymMemoryUnknown2.posInput = 0;
            Status.Edit = true;
            ScreenUnknown2.InitScreen();

            ScreenUnknown2.inputScreenUnknown2.reNew();
            // Removed here because Init adds it again. Otherwise each ON press would add one more
            // Tick subscription.
            ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
            Init();
        }

        /// <summary>
        /// Clears alpha, Hyp, RCL and STO but reads shift to choose the menu: with shift the CLR
        /// chooser opens, otherwise Menu.Mode1. The panels are hidden and Configure.sleep runs
        /// before either menu. Both return handlers call Configure.wakeup and show eqnP again.
        /// </summary>
        public static void OnMode()
        {
            Status.alpha = false;
            Status.Hyp = false;
            Status.RCL = false;
            Status.STO = false;

            ScreenUnknown2.eqnP.Visible = false;
            outScreenUnknown2.iP.Visible = false;
            outScreenUnknown2.riP.Visible = false;

            Configure.sleep();
            if (Status.shift)
            {
                Status.shift = false;
                //CLR
                Edit = Status.Edit;


                {
                    // Edit was saved just above. unknown2ChooseCLR_OnReturn restores it before
                    // acting on the result.
                    Unknown2ChooseCLR msg = new Unknown2ChooseCLR(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += unknown2ChooseCLR_OnReturn;
                }
            }
            else
            {
                //MODE
                Edit = Status.Edit;
                {
                    // Mode1_OnReturn passes the result on to SubModeOnReturn, which restores Edit
                    // only in the cases that stay in this mode.
                    Menu.Mode1 mode1 = new Menu.Mode1(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = mode1.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    mode1.OnReturn += Mode1_OnReturn;
                }
            }
        }

        private static void unknown2ChooseCLR_OnReturn(Object sender, EventArgs e)
        {
            ScreenUnknown2.eqnP.Visible = true;

            Configure.wakeup();
            // This restores the Edit field saved by OnMode before the chooser opened.
            Status.Edit = Edit;
            Unknown2ChooseCLR msg = (Unknown2ChooseCLR)sender;
            // Result 0 resets through On54 and shows zero. Results 11, 12 and 13 append [MCL],
            // [Mode] or [All] and nothing more happens yet. The token is carried out when =
            // reaches On84, which finds it with findCLR and hands it to OnCLR.
            switch (msg.result)
            {
                case 0:
                    On54();
                    outScreenUnknown2.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryUnknown2.addInputString("[MCL]");

                    outScreenUnknown2.refresh();
                    break;
                case 12:
                    DymMemoryUnknown2.addInputString("[Mode]");

                    outScreenUnknown2.refresh();
                    break;
                case 13:
                    DymMemoryUnknown2.addInputString("[All]");

                    outScreenUnknown2.refresh();
                    break;

            }
        }
        /// <summary>
        /// Wakes the display and shows eqnP before the result is handled, so this also happens for
        /// results that switch to another mode, where the target hides it again.
        /// </summary>
        public static void Mode1_OnReturn(Object sender, EventArgs e)
        {
            Configure.wakeup();
            ScreenUnknown2.eqnP.Visible = true;

            Menu.Mode1 msg = (Menu.Mode1)sender;
            SubModeOnReturn(msg.result);
        }

        /// <summary>
        /// Result 0 returns to this mode with the saved editing state and repaints. Results 1 and
        /// 312 reset through On54, and 22 does nothing. Results 41 to 43 set Configure.Mode to 1 to
        /// 3 and repaint, and the 5x and 6xx group only repaint. The remaining cases leave this
        /// mode for another one.
        /// </summary>
        public static void SubModeOnReturn(int result)
        {
            switch (result)
            {
                case 0:
                    Status.Edit = Edit;

                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(unknown2Status.popPosition);
                    ScreenUnknown2.UpP.Visible = unknown2Status.padUp;
                    ScreenUnknown2.DownP.Visible = unknown2Status.padDown;
                    break;
                case 1:
                    On54();
                    break;
                // Each mode switch uses the same order. Hide this mode's panels and stop its
                // cursor handler, move Form1.OnButtonClick to the target's ButtonClick (remove
                // before reassigning), then set up the target: its screen, stored memory, a new
                // input array with its OnChange handler, an empty 79-slot token array and zeroed
                // counters. Editing goes on, the target's input screen is renewed, and the
                // target's Init runs last.
                case 11:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;

                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    // From here on every key goes to the target mode, and no handler of this class
                    // receives keys.
                    Screen.ClickHandler = CoreComp.Comp.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreComp.ScreenComp.InitScreen();
                    CoreComp.InternalProcess.StaMemoryComp.Init();
                    CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                    CoreComp.DymMemoryComp.inputArrayComp.OnChange += CoreComp.ScreenComp.inputArrayComp_OnChange;
                    CoreComp.DymMemoryComp.inputStringComp = new string[79];
                    CoreComp.DymMemoryComp.totalInput = 0;
                    CoreComp.DymMemoryComp.posInput = 0;
                    Status.Edit = true;
                    CoreComp.ScreenComp.inputScreenComp.reNew();
                    CoreComp.ScreenComp.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreComp.Comp.Init();
                    break;
                case 12:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;

                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreCMPLX.Cmplx.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreCMPLX.ScreenCmplx.InitScreen();

                    CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new CoreCMPLX.InputArrayCmplx();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange += CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange;
                    CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];
                    CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                    CoreCMPLX.DymMemoryCmplx.posInput = 0;
                    Status.Edit = true;
                    CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
                    CoreCMPLX.ScreenCmplx.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreCMPLX.Cmplx.Init();
                    break;
                case 21:

                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;

                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreSD.Sd.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreSD.ScreenSd.InitScreen();
                    CoreSD.InternalProcess.StaMemorySd.Init();
                    CoreSD.DymMemorySd.inputArraySd = new CoreSD.InputArraySd();
                    CoreSD.DymMemorySd.inputArraySd.OnChange += CoreSD.ScreenSd.inputArraySd_OnChange;
                    CoreSD.DymMemorySd.inputStringSd = new string[79];
                    CoreSD.DymMemorySd.totalInput = 0;
                    CoreSD.DymMemorySd.posInput = 0;
                    Status.Edit = true;
                    CoreSD.ScreenSd.inputScreenSd.reNew();
                    CoreSD.ScreenSd.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreSD.Sd.Init();
                    break;
                // Five results share one target. result - 220 is the argument passed to Reg.Init,
                // so 220 passes 0 and 224 passes 4.
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:

                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;

                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreREG.Reg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreREG.ScreenReg.InitScreen();

                    CoreREG.InternalProcess.StaMemoryReg.Init();
                    CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
                    CoreREG.DymMemoryReg.inputArrayReg.OnChange += CoreREG.ScreenReg.inputArrayReg_OnChange;
                    CoreREG.DymMemoryReg.inputStringReg = new string[79];
                    CoreREG.DymMemoryReg.totalInput = 0;
                    CoreREG.DymMemoryReg.posInput = 0;
                    Status.Edit = true;
                    CoreREG.ScreenReg.inputScreenReg.reNew();
                    CoreREG.ScreenReg.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreREG.Reg.Init(result - 220);
                    break;
                case 225:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;

                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreREGQ.RegQ.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreREGQ.ScreenRegQ.InitScreen();

                    CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new CoreREGQ.InputArrayRegQ();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange;
                    CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];
                    CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    CoreREGQ.DymMemoryRegQ.posInput = 0;
                    Status.Edit = true;
                    CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                    CoreREGQ.ScreenRegQ.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreREGQ.RegQ.Init();
                    break;
                case 23:

                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;

                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreBase.Base.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreBase.ScreenBase.InitScreen();

                    CoreBase.InternalProcess.StaMemoryBase.Init();
                    CoreBase.DymMemoryBase.inputArrayBase = new CoreBase.InputArrayBase();
                    CoreBase.DymMemoryBase.inputArrayBase.OnChange += CoreBase.ScreenBase.inputArrayBase_OnChange;
                    CoreBase.DymMemoryBase.inputStringBase = new string[79];
                    CoreBase.DymMemoryBase.totalInput = 0;
                    CoreBase.DymMemoryBase.posInput = 0;
                    Status.Edit = true;
                    CoreBase.ScreenBase.inputScreenBase.reNew();
                    CoreBase.ScreenBase.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreBase.Base.Init();
                    break;
                // Same value that Init writes to Configure.InputMode. Here it resets the entry
                // through On54 and does not switch modes.
                case 312:
                    On54();
                    break;
                case 313:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;
                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreUnknown3.Unknown3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown3.ScreenUnknown3.InitScreen();
                    CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();
                    CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new CoreUnknown3.InputArrayUnknown3();
                    CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange;
                    CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
                    CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                    CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                    Status.Edit = true;
                    CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
                    CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreUnknown3.Unknown3.Init();
                    break;
                case 322:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;
                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreDegree2.Degree2.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreDegree2.ScreenDegree2.InitScreen();
                    CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new CoreDegree2.InputArrayDegree2();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange;
                    CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];
                    CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    CoreDegree2.DymMemoryDegree2.posInput = 0;
                    Status.Edit = true;
                    CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                    CoreDegree2.ScreenDegree2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreDegree2.Degree2.Init();
                    break;
                case 323:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;
                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreDegree3.Degree3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreDegree3.ScreenDegree3.InitScreen();
                    CoreDegree3.InternalProcess.StaMemoryDegree3.Init();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new CoreDegree3.InputArrayDegree3();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange;
                    CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];
                    CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    CoreDegree3.DymMemoryDegree3.posInput = 0;
                    Status.Edit = true;
                    CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
                    CoreDegree3.ScreenDegree3.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreDegree3.Degree3.Init();
                    break;
                case 33:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;
                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreMAT.Mat.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreMAT.ScreenMat.InitScreen();
                    CoreMAT.InternalProcess.StaMemoryMat.Init();
                    CoreMAT.DymMemoryMat.inputArrayMat = new CoreMAT.InputArrayMat();
                    CoreMAT.DymMemoryMat.inputArrayMat.OnChange += CoreMAT.ScreenMat.inputArrayMat_OnChange;
                    CoreMAT.DymMemoryMat.inputStringMat = new string[79];
                    CoreMAT.DymMemoryMat.totalInput = 0;
                    CoreMAT.DymMemoryMat.posInput = 0;
                    Status.Edit = true;
                    CoreMAT.ScreenMat.inputScreenMat.reNew();
                    CoreMAT.ScreenMat.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreMAT.Mat.Init();
                    break;
                case 34:
                    ScreenUnknown2.eqnP.Visible = false;
                    outScreenUnknown2.iP.Visible = false;
                    outScreenUnknown2.angleP.Visible = false;
                    outScreenUnknown2.riP.Visible = false;
                    ScreenUnknown2.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreVCT.Vct.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreVCT.ScreenVct.InitScreen();
                    CoreVCT.InternalProcess.StaMemoryVct.Init();
                    CoreVCT.DymMemoryVct.inputArrayVct = new CoreVCT.InputArrayVct();
                    CoreVCT.DymMemoryVct.inputArrayVct.OnChange += CoreVCT.ScreenVct.inputArrayVct_OnChange;
                    CoreVCT.DymMemoryVct.inputStringVct = new string[79];
                    CoreVCT.DymMemoryVct.totalInput = 0;
                    CoreVCT.DymMemoryVct.posInput = 0;
                    Status.Edit = true;
                    CoreVCT.ScreenVct.inputScreenVct.reNew();
                    CoreVCT.ScreenVct.timerCursor.Tick -= ScreenUnknown2.timerCursor_Tick;
                    CoreVCT.Vct.Init();
                    break;
                case 22:
                    break;
                // Configure.Mode changes without leaving this mode. The saved editing state is
                // restored, then the input and label are repainted.
                case 41:
                    Configure.Mode = 1;
                    Status.Edit = Edit;

                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(unknown2Status.popPosition);
                    break;
                case 42:
                    Configure.Mode = 2;
                    Status.Edit = Edit;

                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(unknown2Status.popPosition);
                    break;
                case 43:
                    Configure.Mode = 3;
                    Status.Edit = Edit;

                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(unknown2Status.popPosition);
                    break;
                case 51:
                case 52:
                case 53:
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    // Each of these results restores Status.Edit and repaints the input and label,
                    // with no other change here.
                    Status.Edit = Edit;

                    ScreenUnknown2.inputArrayUnknown2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(unknown2Status.popPosition);

                    break;
            }
        }

        /// <summary>
        /// Maps a key ID and the modifier flags to text for the input. result is the main token and
        /// st an optional second one appended after it. Both start empty and stay empty when a key
        /// acts directly or only clears a flag. For most keys the checks run shift, alpha, RCL,
        /// STO, then plain. The matched flag is cleared, so each modifier applies to one key.
        /// Unlisted IDs leave both strings empty.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                // Only alpha produces text for this key. Every other state just clears its flag or
                // yields nothing.
                case 10:
                    if (Status.shift)
                    {
                        Status.shift = false;
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(=)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "";
                    break;
                // A plain press gives [S(] and alpha gives (:). Shift, RCL and STO give nothing.
                case 11:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(:)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "[S(]";
                    break;
                case 12:
                    // Outside editing, (Ans) is put in result and the operator in st, so the new
                    // expression starts from Ans. While editing, only the operator token is
                    // produced. The same rule covers keys 22 and 23.
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
                        {
                            result = "(Ans)";
                            st = "[!]";

                        }
                        else
                            result = "[!]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else
                    if (Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else result = "[^-1]";
                    break;
                case 20:
                    if (Status.shift == true)
                    {
                        // With shift, a shown value is redrawn through DrawABCDC. While editing,
                        // the method returns at once with both strings empty, and shift is already
                        // cleared.
                        Status.shift = false;
                        //Unknown2 DrawABCDC
                        if (Status.Edit == true) return;
                        outScreenUnknown2.DrawABCDC();
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else
                    if (Status.Edit == true)
                    {
                        result = "[/]";
                    }
                    else
                    {
                        //Unknown2 DrawThapPhanPhanSo
                        outScreenUnknown2.DrawThapPhanPhanSo();
                    }
                    break;
                // Shift gives [cuberoot] and a plain press gives [sqrt], whether or not editing is
                // on. No (Ans) prefix is added.
                case 21:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "[cuberoot]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "[sqrt]";
                    break;
                // Plain gives [x²], shift gives [x³], each with the (Ans) prefix when not editing.
                case 22: // X^2
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else
                            result = "[x³]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else
                    if (Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[x²]";
                    }
                    else result = "[x²]";
                    break;
                // Plain gives [^] and shift gives [root]. Outside editing both get (Ans) in front.
                case 23:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else
                            result = "[root]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else
                    if (Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else result = "[^]";
                    break;
                // Plain gives [lg] and shift gives [10^]. Neither gets the (Ans) prefix.
                case 24:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "[10^]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[lg]";
                    break;
                // Alpha gives (e), shift gives [e^] and plain gives [ln].
                case 25:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "[e^]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(e)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[ln]";
                    break;
                // Letter keys share a pattern. Alpha types the variable name. RCL calls OnRCL with
                // it. STO calls OnMemory with the matching STO token, which appends and evaluates
                // it at once. For this key shift gives nothing and a plain press types -.
                case 30: // (-) A
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(A)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(A)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_A]");
                    }
                    else result = "-";
                    break;
                // With shift outside editing, DrawDegreeThapPhan is called and the case ends. With
                // shift while editing, only shift is cleared and control falls through to the
                // checks below. With no other flag set, that gives [degree], as a plain press
                // does.
                case 31:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
                        {
                            //Unknown2 DrawDegreeThapPhan
                            outScreenUnknown2.DrawDegreeThapPhan();
                            result = "";
                            break;
                        }
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(B)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(B)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_B]");
                        result = "";
                    }
                    else
                    if (Status.Edit == true)
                    {
                        result = "[degree]";
                    }
                    else
                    {
                        //Unknown2 DrawDegreeThapPhan
                        outScreenUnknown2.DrawDegreeThapPhan();
                        result = "";
                    }
                    break;

                // Toggles Hyp on a plain press and also with shift. The shift branch does not
                // clear shift, so shift stays pending for the next key. ButtonClick does not reset
                // Hyp after key 32, so the toggle lasts until the next key.
                case 32:
                    if (Status.shift == true)
                    {
                        Status.Hyp = !Status.Hyp;
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(C)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(C)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_C]");
                    }
                    else
                    {
                        Status.Hyp = !Status.Hyp;
                        result = "";
                    }
                    break;
                // Hyp is checked before shift, so with both set one press gives [arcsinh] and
                // clears both. Example: keys 32, 0, then 33. Hyp survives the shift key because
                // ButtonClick spares IDs 0 and 32, and 33 then yields [arcsinh].
                case 33:
                    if (Status.Hyp == true)
                    {
                        Status.Hyp = false;
                        if (Status.shift == true)
                        {
                            Status.shift = false;
                            result = "[arcsinh]";
                        }
                        else result = "[sinh]";
                    }
                    else
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arcsin]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(D)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(D)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_D]");
                    }
                    else result = "[sin]";
                    break;
                // Same layout as key 33 for the cosine family, with E as the letter.
                case 34:
                    if (Status.Hyp == true)
                    {
                        Status.Hyp = false;
                        if (Status.shift == true)
                        {
                            Status.shift = false;
                            result = "[arccosh]";
                        }
                        else result = "[cosh]";
                    }
                    else
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arccos]";

                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(E)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(E)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_E]");
                    }
                    else result = "[cos]";
                    break;
                // Same layout as key 33 for the tangent family, with F as the letter.
                case 35:
                    if (Status.Hyp == true)
                    {
                        Status.Hyp = false;
                        if (Status.shift == true)
                        {
                            Status.shift = false;
                            result = "[arctanh]";
                        }
                        else result = "[tanh]";
                    }
                    else
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arctan]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(F)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(F)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_F]");
                    }
                    else result = "[tan]";
                    break;
                // Only a plain press types ( here. Every modifier just clears itself.
                case 42:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "(";
                    break;
                // A plain press types ). Alpha, RCL and STO work with X, and shift gives nothing.
                case 43:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(X)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(X)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_X]");
                    }
                    else result = ")";
                    break;
                // A plain press types , and shift types ;. Alpha, RCL and STO work with Y.
                case 44:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        result = ";";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(Y)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(Y)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_Y]");
                        result = "";
                    }
                    else result = ",";
                    break;
                // Shift applies [M-] at once through StaMemory.memoryM, without adding input. A
                // plain press goes through OnMemory with [M+], which appends the token and
                // evaluates it via On84.
                case 45:
                    if (Status.shift == true)
                    {
                        Status.shift = false;
                        StaMemory.memoryM("[M-]");
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(M)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        OnRCL("(M)");
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_M]");
                        result = "";
                    }
                    else
                    {
                        OnMemory("[M+]");
                        result = "";
                    }
                    break;
                // Digit keys: a plain press types the digit and shift types a token in angle
                // brackets. Alpha, RCL and STO only clear their flag. Keys 50 to 52, 60 to 62, 70
                // to 72 and 80 all follow this.
                case 50:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<M>";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "7";
                    break;
                case 51:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<G>";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "8";
                    break;
                case 52:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<T>";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "9";
                    break;
                case 60:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<micro>";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "4";
                    break;
                case 61:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<m>";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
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
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "6";
                    break;
                // A plain press types [x] and shift types [P].
                case 63:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[P]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[x]";
                    break;
                // A plain press types [:] and shift types [C].
                case 64:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[C]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[:]";
                    break;
                case 70:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<f>";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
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
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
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
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "3";
                    break;
                // Plain gives [+] and shift gives [Pol(]. Key 74 pairs [-] with [Rec(] in the same
                // way.
                case 73:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Pol(]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "[+]";
                    break;
                case 74:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Rec(]";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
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
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "0";
                    break;
                // A plain press types . and shift types (Rand).
                case 81:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "(Rand)";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = ".";
                    break;
                // A plain press types E and shift types (pi).
                case 82:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "(pi)";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "E";
                    break;
                // Shift opens the DRG menu through OnDRG instead of typing. A plain press types
                // (Ans).
                case 83:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        OnDRG();
                        result = "";
                    }
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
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
                    else
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        result = "";
                    }
                    else
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;
            }
        }

        /// <summary>
        /// Entry point for key presses. The first character of the sender string is dropped and the
        /// rest is parsed as the key ID, so a sender of one character followed by 84 goes to On84.
        /// IDs with their own handler are dispatched directly, and all others go through OnXX.
        /// Convert.ToInt32 throws FormatException if the remainder is not a number.
        /// </summary>
        public static void ButtonClick(Object sender, System.EventArgs e)
        {
            String x = (String)sender;
            String y = x.Substring(1);
            int btnID = System.Convert.ToInt32(y);
            switch (btnID)
            {
                case 0: OnShift(); break;
                case 1: OnAlpha(); break;
                case 2: OnUp(); break;
                case 3: OnDown(); break;
                case 4: OnLeft(); break;
                case 5: OnRight(); break;
                case 6: OnMode(); break;
                case 7: OnOn(); break;
                case 13: On13(); break;
                case 40: On40(); break; //RCL
                case 41: On41(); break; //Eng
                case 53: On53(); break; //DEL
                case 54: On54(); break; //AC
                case 84: On84(); break; //=
                default: OnXX(btnID); break;
            }
            // Hyp lasts for one key. It is cleared after any key except shift (0) and the Hyp key
            // itself (32), so shift can be pressed between them without losing it.
            if (Status.Hyp == true && btnID != 0 && btnID != 32)
            {
                Status.Hyp = false;
            }
        }
    }
}
