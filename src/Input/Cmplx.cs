/*
 * Routes the key presses of the complex-number mode to input editing, evaluation and display.
 * ButtonClick takes the numeric key id from the sender string and passes it to a dedicated
 * handler, or to OnXX, which asks changeButtonToString to turn the key and the pending shift,
 * alpha, STO or RCL prefix into up to two tokens appended to DymMemoryCmplx. On84 evaluates the
 * typed line; when Eval.EvalColon reports a multi-statement line, the statements go into ring and
 * On84Disp steps through them, guided by the StatusDisp and OnReadyDisp flags. Errors and menus
 * open a dialog that takes over Form1.OnButtonClick, and the dialog's OnReturn handler restores
 * the editor according to the chosen result. All state is static and shared with Status,
 * DymMemoryCmplx and ScreenCmplx, so the order in which handlers clear and set flags matters.
 */
#region

using System;
using MIVIREX.BaseCode;
using MIVIREX.Config;
using MIVIREX.CoreCMPLX;
using MIVIREX.CoreCMPLX.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using MIVIREX.Memory;
using MIVIREX.Menu;
using MessageBox = System.Windows.Forms.MessageBox;

#endregion

namespace MIVIREX.Input
{
    /// <summary>
    /// Static holder of all complex-mode state and key handlers; nothing is instantiated. Init must
    /// run before any other handler, because outScreenCmplx is created only there and almost every
    /// path draws through it.
    /// </summary>
    public static class Cmplx
    {
        /// <summary>
        /// Copy of Status.Edit taken by On13 before the constant dialog opens. const1_OnReturn and
        /// the mode1_OnReturn branches 41 to 43, 51 to 53 and 610 to 641 write it back, so those
        /// branches restore whatever On13 last saved, which is false until On13 has run.
        /// </summary>
        private static bool Edit;
        /// <summary>
        /// Backing field for StatusDisp; write through the property so the screen indicator stays
        /// in step with it.
        /// </summary>
        private static bool mStatusDisp;
        /// <summary>
        /// Holds the statements of a line that Eval.EvalColon split up, so they can be shown one by
        /// one. It is passed by reference to EvalColon in On84, so that call may fill or replace
        /// it. On84Disp and msg_OnReturn_84Disp read it.
        /// </summary>
        public static Ring ring;
        /// <summary>
        /// Set by On84 once EvalColon has split the line, so the next = press goes to On84Disp,
        /// which takes the first statement from ring. It is cleared when a single line is
        /// evaluated, when typed input is sent back to On84, and after error dialogs close.
        /// </summary>
        public static bool OnReadyDisp;

        /// <summary>
        /// True while results of a split line are being stepped through; the up, down, left and
        /// right keys do nothing while it is set.
        /// </summary>
        public static bool StatusDisp
        {
            get { return mStatusDisp; }
            // The setter also shows or hides OutScreen.dispP. Assigning mStatusDisp directly would
            // leave the indicator showing the old state.
            set
            {
                mStatusDisp = value;
                OutScreen.dispP.Visible = value;
            }
        }


        /// <summary>
        /// Shows the complex panel, creates the output area and draws 0 as the starting result.
        /// Each call adds timerCursor_Tick to the timer again, and C# events keep duplicate
        /// subscriptions, so a second call would make the tick run twice per interval.
        /// </summary>
        public static void Init()
        {
            DisplayScreen.Screen.cmplxP.Visible = true;
            outScreenCmplx = new OutScreenCmplx();
            // mode1_OnReturn case 11 removes this subscription when leaving for COMP mode.
            ScreenCmplx.timerCursor.Tick += ScreenCmplx.timerCursor_Tick;
            // Set through the property so the step indicator starts hidden.
            StatusDisp = false;

            OnReadyDisp = false;

            outScreenCmplx.Draw(CmplxNumber.num0);
        }

        /// <summary>
        /// Null until Init runs; every Draw, DrawReIm and refresh call in this class goes through
        /// it.
        /// </summary>
        public static OutScreenCmplx outScreenCmplx;

        /// <summary>
        /// Toggles the shift prefix and drops any pending alpha, so at most one of the two is
        /// active after the press. Does nothing while Status.On is false.
        /// </summary>
        public static void OnShift()
        {
            if (!Status.On)
                return;
            Status.shift = !Status.shift;
            if (Status.alpha) Status.alpha = false;
        }

        /// <summary>
        /// Toggles alpha and always clears shift, the mirror of OnShift, so the two prefixes never
        /// stay set together after this key.
        /// </summary>
        public static void OnAlpha()
        {
            if (!Status.On)
                return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }


        /// <summary>
        /// Appends a memory token and then behaves as if = were pressed, so a STO key stores by
        /// evaluating the line at once. An empty token is ignored. changeButtonToString calls this
        /// from its STO branches while still handling the same key press.
        /// </summary>
        public static void OnMemory(string token)
        {
            if (token == "") return;
            DymMemoryCmplx.addInputString(token);
            On84();
        }

        /// <summary>
        /// Opens the constant dialog. The current key handler is saved into Status-independent Edit
        /// and handed to Const, then every later key press goes to the dialog until it raises
        /// OnReturn.
        /// </summary>
        public static void On13()
        {
            Edit = Status.Edit;
            var const1 = new Const(Screen.ClickHandler);

            // The old handler has to be removed before the field is overwritten; if the field were
            // changed first, the old delegate could no longer be found and would stay subscribed,
            // so both handlers would get every click.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = const1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;

            // The picked constant reaches the input through const1_OnReturn.
            const1.OnReturn += const1_OnReturn;
        }

        /// <summary>
        /// Runs when the constant dialog closes. It restores the edit state saved by On13 and
        /// appends const1.stResult as one token, with no check for an empty result.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            var const1 = (Const) sender;
            DymMemoryCmplx.addInputString(const1.stResult);
        }

        /// <summary>
        /// STO/RCL key. With alpha pending it only cancels alpha; with shift it toggles STO and
        /// clears RCL; otherwise it toggles RCL and clears STO. For example, shift then this key
        /// sets STO, and the next letter key in changeButtonToString then stores into that letter
        /// through OnMemory.
        /// </summary>
        public static void On40()
        {
            if (!Status.On)
                return;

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
        /// Delete key. Shift toggles insert mode instead of deleting, a pending alpha is only
        /// cancelled, and only a plain press removes input through removeInputString.
        /// </summary>
        public static void On53()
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
            else DymMemoryCmplx.removeInputString();
        }

        /// <summary>
        /// Clear key. Apart from the alpha case it empties the line by zeroing the token count and
        /// cursor, forces edit mode, redraws an empty input and shows 0. The error and menu
        /// handlers call it as a reset. The shift variant also sets Status.On to false, after which
        /// most handlers here return at once because they test Status.On.
        /// </summary>
        public static void On54()
        {
            if (!Status.On) return;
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
                    // The shift branch clears the input screen here, and the common path below
                    // clears it again.
                    ScreenCmplx.inputScreenCmplx.reNew();
                }
                if (!Status.Edit) Status.Edit = true;
                // Only the count and the cursor are reset; tokens past totalInput are left in the
                // array and are treated as absent.
                DymMemoryCmplx.totalInput = 0;
                DymMemoryCmplx.posInput = 0;
                ScreenCmplx.inputScreenCmplx.reNew();

                outScreenCmplx.Draw(CmplxNumber.num0);
            }
        }

        /// <summary>
        /// Handles = while a split line is pending or being stepped through. If the user has typed
        /// something, the typed line is evaluated instead: outside step mode it goes back to On84,
        /// inside it is evaluated with EvalEqual. If nothing is typed, the next statement is popped
        /// from ring into the empty input and evaluated, and step mode continues unless the ring
        /// was already at its end.
        /// </summary>
        public static void On84Disp()
        {
            // Receives the popped statement, up to 79 tokens, the same capacity used for the other
            // input arrays in this file.
            var st = new string[79];
            int total = 0;
            // Read before pop, so the decision at the end to leave step mode uses the ring's state
            // from before this statement was taken.
            bool tam = ring.isEnd;

            if (DymMemoryCmplx.totalInput > 0)
            {
                if (!StatusDisp)
                {
                    // On84 sends control back here when StatusDisp or OnReadyDisp is set;
                    // StatusDisp is already false on this branch and clearing OnReadyDisp lets
                    // On84 take its normal evaluation path instead of calling this method again
                    // without end.
                    OnReadyDisp = false;
                    On84();
                }
                else
                {
                    try
                    {
                        // The typed line is evaluated as a single expression; any error opens a
                        // dialog whose return goes to msg_OnReturn_84Line, which ends step mode.
                        Eval.EvalEqual(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput);
                        outScreenCmplx.Draw();
                    }
                    catch (MathError)
                    {
                        // Every catch swaps the key handler to the dialog the same way as On13 and
                        // returns at once, so the reset after the try block runs only on success
                        // and the failing line stays in the input for the return handler.
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);

                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;

                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    catch (SyntaxError)
                    {
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);

                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;

                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    catch (OverflowException)
                    {
                        // In this method MathError and SyntaxError pass false as the third MsgBox
                        // argument, while OverflowException and the catch-all pass true; the
                        // dialog type and this flag are the only differences between the branches.
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, true);

                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;

                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    catch
                    {
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, true);

                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;

                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    // On success the typed line is dropped and edit mode is left, so the next =
                    // press steps through the ring again.
                    DymMemoryCmplx.totalInput = 0;
                    DymMemoryCmplx.posInput = 0;
                    Status.Edit = false;
                }
            }
            else
            {
                // totalInput is 0 on this branch, so the popped tokens fill an empty line from
                // position 0 in their stored order.
                ring.pop(ref st, ref total);
                for (int i = 0; i < total; i++)
                {
                    DymMemoryCmplx.addInputString(st[i]);
                }
                // Same error handling as the typed-line branch, but the dialog returns to
                // msg_OnReturn_84Disp, which rebuilds the whole split line.
                try
                {
                    Eval.EvalEqual(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput);
                    outScreenCmplx.Draw();
                }
                catch (MathError)
                {
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                catch (SyntaxError)
                {
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                catch (OverflowException)
                {
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, true);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                catch
                {
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, true);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                // Worked case: with tam false the ring still had statements, so StatusDisp becomes
                // true and the next = lands here again; with tam true StatusDisp becomes false and
                // the step indicator is hidden.
                StatusDisp = !tam;
                // A new workspace is opened before the counters are reset, so the evaluated
                // statement is kept as its own entry and the next one starts empty.
                DymMemoryCmplx.newWorkSpace();
                DymMemoryCmplx.totalInput = 0;
                DymMemoryCmplx.posInput = 0;
                Status.Edit = false;
            }
        }

        /// <summary>
        /// Closes an error raised while stepping through ring statements. The input is cleared with
        /// On54 and refilled with the ring's contents from toArray, so the split line is shown
        /// again in full. Result 1 then clears it once more; results 2 and 3 keep it in edit mode
        /// with 0 shown. Any other result leaves the restored tokens without a redraw from this
        /// method.
        /// </summary>
        public static void msg_OnReturn_84Disp(object sender, EventArgs e)
        {
            var msg = (MsgBox) sender;

            var st = new string[79];
            int total = 0;
            // The ring is copied out before On54 runs, and On54 does not touch ring, so the tokens
            // survive the clear.
            ring.toArray(ref st, ref total);
            // Clearing first makes the copied tokens start at position 0 of an empty line rather
            // than being added to the failed statement.
            On54();
            for (int i = 0; i < total; i++) DymMemoryCmplx.addInputString(st[i]);
            // Step mode is over, so the next = press evaluates normally in On84 instead of calling
            // On84Disp.
            OnReadyDisp = false;

            switch (msg.result)
            {
                case 1:
                    // Clears the line just restored, then refreshes the history view.
                    On54();
                    StatusDisp = false;
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    break;

                case 2:
                case 3:
                    // Edit mode is forced so the restored line can be changed and pressed = again;
                    // both screen views are rebuilt from memory.
                    Status.Edit = true;
                    StatusDisp = false;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;
            }
        }

        /// <summary>
        /// Runs when an error prompt raised for a line typed during step mode closes. Step mode
        /// ends and the typed line is kept as it is.
        /// </summary>
        private static void msg_OnReturn_84Line(object sender, EventArgs e)
        {
            // Both flags are cleared before delegating, so when msg_OnReturn_84 calls On54 and the
            // user later presses =, On84 does not route to On84Disp. StatusDisp is set through its
            // property, so the step indicator is hidden too.
            StatusDisp = false;
            OnReadyDisp = false;
            msg_OnReturn_84(sender, e);
        }

        /// <summary>
        /// The = key. The checks run in a set order: shift outside edit mode shows the DrawReIm
        /// view, step mode or a pending split line go to On84Disp, then nothing happens unless
        /// editing with no prefix pending. Otherwise AddAfter.Check may append "(Ans)" and the line
        /// is evaluated with EvalColon. A true result means the line was split into ring: the input
        /// is emptied and On84Disp shows the first statement. A false result draws the result, and
        /// success opens a new workspace and leaves edit mode.
        /// </summary>
        public static void On84()
        {
            if (!Status.On)
                return;

            // Only shift is cleared here; in edit mode the shift case falls through and is ignored
            // further down.
            if (!Status.Edit && Status.shift)
            {
                Status.shift = false;
                outScreenCmplx.DrawReIm();
                return;
            }

            if (StatusDisp)
            {
                On84Disp();
                return;
            }

            if (OnReadyDisp)
            {
                On84Disp();
                return;
            }

            // Outside edit mode = does nothing, so pressing it twice does not evaluate the
            // previous line again.
            if (!Status.Edit)
                return;

            // A pending prefix blocks evaluation and stays set, so the next key consumes it.
            if (Status.alpha || Status.shift)
                return;

            try
            {
                if (AddAfter.Check(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput))
                {
                    // When AddAfter.Check returns true for the current tokens, an "(Ans)" token is
                    // added before the line is evaluated.
                    DymMemoryCmplx.addInputString("(Ans)");
                }

                // ring is passed by reference so EvalColon can fill it with the line's statements;
                // true means more than one statement is pending.
                if (Eval.EvalColon(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput, ref ring))
                {
                    OnReadyDisp = true;
                    // Emptying the line makes On84Disp take its ring branch, which pops the first
                    // statement.
                    DymMemoryCmplx.totalInput = 0;
                    DymMemoryCmplx.posInput = 0;
                    On84Disp();
                    return;
                }
                else
                {
                    OnReadyDisp = false;
                    outScreenCmplx.Draw();
                }
            }
            catch (MathError)
            {
                // These catches mirror On84Disp but use false as the third MsgBox argument in
                // every branch and return to msg_OnReturn_84. The early return keeps the failing
                // line and edit mode for that handler.
                var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);

                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;

                msg.OnReturn += msg_OnReturn_84;
                return;
            }
            catch (SyntaxError)
            {
                var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);

                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;

                msg.OnReturn += msg_OnReturn_84;
                return;
            }
            catch (OverflowException)
            {
                var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);

                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;

                msg.OnReturn += msg_OnReturn_84;
                return;
            }
            catch
            {
                var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);

                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;

                msg.OnReturn += msg_OnReturn_84;
                return;
            }

            // Reached only when evaluation did not throw and the line was not split.
            DymMemoryCmplx.newWorkSpace();
            DymMemoryCmplx.totalInput = 0;
            DymMemoryCmplx.posInput = 0;
            Status.Edit = false;
        }

        /// <summary>
        /// Closes an error dialog from On84 or, through msg_OnReturn_84Line, from On84Disp. Result
        /// 1 clears the line and refreshes the history view; results 2 and 3 stay in edit mode on
        /// the kept line, rebuild both views and show 0. Other results change nothing here.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            var msg = (MsgBox) sender;

            switch (msg.result)
            {
                case 1:
                    On54();
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    break;

                case 2:
                case 3:
                    Status.Edit = true;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;
            }
        }

        /// <summary>
        /// Moves back through history and shows the previous entry with its result. Step mode
        /// blocks it, and so does a non-empty line in edit mode; an empty edit line is left. It
        /// needs a current entry with a previous one. After moveUp, pop copies the entry's tokens,
        /// its result and its display flag into StaMemory.DisplayPS, each token is converted to
        /// screen codes and added, the view is scrolled back to the start and the stored result is
        /// drawn.
        /// </summary>
        public static void OnUp()
        {
            if (StatusDisp)
                return;
            if (Status.Edit && DymMemoryCmplx.totalInput != 0)
                return;
            if (Status.Edit)
                Status.Edit = false;
            if (DymMemoryCmplx.inputArrayCmplx.curPointer == null) return;
            if (DymMemoryCmplx.inputArrayCmplx.curPointer.pPrev == null) return;
            DymMemoryCmplx.inputArrayCmplx.moveUp();

            // Buffers for the popped entry: up to 79 tokens plus the count and result written by
            // pop.
            var inputString = new string[79];
            int total = 0;
            var res = CmplxNumber.num0;

            DymMemoryCmplx.inputArrayCmplx.pop(ref inputString, ref res, ref total, ref StaMemory.DisplayPS);

            // The input screen is cleared before the entry's tokens are added, so the shown line
            // holds only this entry.
            ScreenCmplx.inputScreenCmplx.reNew();

            var resscreen = new int[10];
            int numscreen = 0;
            for (int i = 0; i < total; i++)
            {
                // resscreen is reused for every token; numscreen tells add how many of its codes
                // belong to the current token.
                ResMan.ConvertToScreen.convertToScreen(inputString[i], ref resscreen, ref numscreen);
                ScreenCmplx.inputScreenCmplx.add(resscreen, numscreen, false);
            }

            // The view is put back at its start with the cursor on position 0 once all tokens are
            // added.
            ScreenCmplx.inputScreenCmplx.padLeft = 0;
            ScreenCmplx.inputScreenCmplx.padRight = 11;
            ScreenCmplx.inputScreenCmplx.posCursor = 0;

            // Shows the stored result of the entry instead of evaluating it again.
            outScreenCmplx.Draw(res);
        }

        /// <summary>
        /// Moves forward through the history. As in OnUp, it is blocked while a line is being typed
        /// and is not empty.
        /// </summary>
        public static void OnDown()
        {
            if (StatusDisp)
                return;
            if (Status.Edit && DymMemoryCmplx.totalInput != 0)
                return;
            if (Status.Edit)
                Status.Edit = false;
            if (DymMemoryCmplx.inputArrayCmplx.curPointer == null) return;
            if (DymMemoryCmplx.inputArrayCmplx.curPointer.pNext == null) return;
            // Same guards as OnUp, but it needs a following entry and moves with moveDown.
            DymMemoryCmplx.inputArrayCmplx.moveDown();
            
            var inputString = new string[79];
            int total = 0;
            var res = CmplxNumber.num0;

            // Same copy as in OnUp, writing the display flag into StaMemory.DisplayPS.
            DymMemoryCmplx.inputArrayCmplx.pop(ref inputString, ref res, ref total, ref StaMemory.DisplayPS);

            ScreenCmplx.inputScreenCmplx.reNew();
            var resscreen = new int[10];
            int numscreen = 0;
            // Each token is converted and added in order after the screen is cleared, as in OnUp;
            // the view position is not reset here.
            for (int i = 0; i < total; i++)
            {
                ResMan.ConvertToScreen.convertToScreen(inputString[i], ref resscreen, ref numscreen);
                ScreenCmplx.inputScreenCmplx.add(resscreen, numscreen, false);
            }

            outScreenCmplx.Draw(res);
        }

        /// <summary>
        /// Outside edit mode it loads the current history entry straight into DymMemoryCmplx and
        /// opens it for editing with the cursor after the last token. In edit mode it moves the
        /// cursor one token left, keeping posInput and the screen cursor in step, and stops at
        /// position 0. Ignored during step mode and while Status.On is false.
        /// </summary>
        public static void OnLeft()
        {
            if (StatusDisp)
                return;
            if (!Status.On)
                return;

            if (!Status.Edit)
            {
                var res = CmplxNumber.num0;
                // pop writes directly into the live input fields, replacing the line and its
                // length, and puts the display flag into StaMemoryCmplx.DisplayDo.
                DymMemoryCmplx.inputArrayCmplx.pop(ref DymMemoryCmplx.inputStringCmplx, ref res,
                    ref DymMemoryCmplx.totalInput, ref StaMemoryCmplx.DisplayDo);
                DymMemoryCmplx.posInput = DymMemoryCmplx.totalInput;
                ScreenCmplx.inputScreenCmplx.posCursor = ScreenCmplx.inputScreenCmplx.n;
                ScreenCmplx.inputScreenCmplx.refreshAdd();
                Status.Edit = true;

                // By now edit mode is set, so these calls take the cursor branches. Worked case
                // with 5 tokens: posInput goes 5 to 4 and back to 5, leaving the cursor at the
                // end; with 0 tokens neither call moves it.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else
            {
                if (DymMemoryCmplx.posInput > 0)
                {
                    DymMemoryCmplx.posInput--;
                    ScreenCmplx.inputScreenCmplx.moveLeft();
                }
            }
        }

        /// <summary>
        /// Counterpart of OnLeft: outside edit mode it loads the current entry with the cursor
        /// before the first token; in edit mode it moves one token right, up to the position after
        /// the last token.
        /// </summary>
        public static void OnRight()
        {
            if (StatusDisp)
                return;
            if (!Status.On)
                return;

            if (!Status.Edit)
            {
                var res = CmplxNumber.num0;
                DymMemoryCmplx.inputArrayCmplx.pop(ref DymMemoryCmplx.inputStringCmplx, ref res,
                    ref DymMemoryCmplx.totalInput, ref StaMemoryCmplx.DisplayDo);
                // The line is opened at its start, unlike OnLeft, which opens it at the end.
                DymMemoryCmplx.posInput = 0;
                ScreenCmplx.inputScreenCmplx.posCursor = 0;
                ScreenCmplx.inputScreenCmplx.refreshAdd();
                Status.Edit = true;

                // Worked case: posInput is 0, so OnLeft does not move and OnRight moves to 1 when
                // the line has any tokens, so the cursor ends after the first token; with an empty
                // line it stays at 0.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else
            {
                // posInput may equal totalInput, the position after the last token, where new
                // input is added at the end.
                if (DymMemoryCmplx.posInput < DymMemoryCmplx.totalInput)
                {
                    DymMemoryCmplx.posInput++;
                    ScreenCmplx.inputScreenCmplx.moveRight();
                }
            }
        }

        /// <summary>
        /// Opens the mode menu with the same handler swap as On13; the chosen code comes back
        /// through mode1_OnReturn.
        /// </summary>
        public static void OnMode()
        {
            var mode = new Mode1(Screen.ClickHandler);

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = mode.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;

            mode.OnReturn += mode1_OnReturn;
        }

        /// <summary>
        /// Acts on the code picked in the mode menu. 1 and 12 clear the line. 11, 23, 312 and 313
        /// hand the keypad to another mode's handler and initialise it. 41 to 43 set Configure.Mode
        /// and redraw through Screen and OutScreen. 51 to 53 and 610 to 641 restore the saved edit
        /// state and redraw the complex views. Codes not listed leave everything as the menu left
        /// it.
        /// </summary>
        private static void mode1_OnReturn(object sender, EventArgs e)
        {
            var mode = (Mode1) sender;
            switch (mode.result)
            {
                case 1:
                    On54();
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;

                //COMP MODE:
                case 11:
                {
                    // Leaving for COMP mode: the complex panel is hidden and its cursor tick is
                    // detached, so only the COMP screen remains active.
                    ScreenCmplx.cmplxP.Visible = false;

                    ScreenCmplx.timerCursor.Tick -= ScreenCmplx.timerCursor_Tick;
                    // The key handler is switched to CoreComp.Comp with the same remove, assign
                    // and add order used everywhere here.
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreComp.Comp.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreComp.ScreenComp.InitScreen();

                    CoreComp.InternalProcess.StaMemoryComp.Init();

                    // A fresh input array replaces any earlier one, and its OnChange is wired
                    // before anything is added, so the COMP screen follows every change from the
                    // start.
                    CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                    CoreComp.DymMemoryComp.inputArrayComp.OnChange += CoreComp.ScreenComp.inputArrayComp_OnChange;
                    // The COMP line buffer is recreated with room for 79 tokens and starts empty
                    // with the cursor at 0.
                    CoreComp.DymMemoryComp.inputStringComp = new string[79];
                    CoreComp.DymMemoryComp.totalInput = 0;
                    CoreComp.DymMemoryComp.posInput = 0;

                    Status.Edit = true;

                    CoreComp.ScreenComp.inputScreenComp.reNew();

                    // The complex tick handler is also removed from the COMP timer before
                    // CoreComp.Comp.Init runs.
                    CoreComp.ScreenComp.timerCursor.Tick -= ScreenCmplx.timerCursor_Tick;

                    CoreComp.Comp.Init();
                    break;
                }

                case 12:
                {
                    On54();
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;
                }

                //BASE MODE:
                case 23:
                {
                    // BASE mode gets the same setup on the shared DymMemory store: handler swap,
                    // new input array wired to Screen, empty 79-token line and edit mode.
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreBase.Base.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    DymMemory.inputArray = new InputArray();
                    DymMemory.inputArray.OnChange += Screen.inputArray_OnChange;
                    DymMemory.inputString = new string[79];
                    DymMemory.totalInput = 0;
                    DymMemory.posInput = 0;

                    Status.Edit = true;

                    Screen.inputScreen.reNew();

                    CoreBase.Base.Init();
                    break;
                }

                //EQTN MODE: 2 unknown 
                case 312:
                {
                    // The two equation modes only take over the keypad and run their own Init;
                    // nothing in this class is reset for them.
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreUnknown2.Unknown2.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreUnknown2.Unknown2.Init();
                    break;
                }

                //EQTN MODE: 3 unknown 
                case 313:
                {
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = CoreUnknown3.Unknown3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    CoreUnknown3.Unknown3.Init();
                    break;
                }


                case 41:
                {
                    // These three codes differ only in the value given to Configure.Mode.
                    Configure.Mode = 1;

                    // Restores the edit state saved by On13 before the views are rebuilt from
                    // memory.
                    Status.Edit = Edit;

                    Screen.inputScreen_OnChange(new object(), new EventArgs());
                    Screen.inputArray_OnChange(new object(), new EventArgs());

                    // Redraws with the values already held by OutScreen, without evaluating
                    // anything.
                    OutScreen.Draw(OutScreen.screenValue, OutScreen.screenDisplayPS);
                    break;
                }

                case 42:
                {
                    Configure.Mode = 2;

                    Status.Edit = Edit;

                    Screen.inputScreen_OnChange(new object(), new EventArgs());
                    Screen.inputArray_OnChange(new object(), new EventArgs());

                    OutScreen.Draw(OutScreen.screenValue, OutScreen.screenDisplayPS);
                    break;
                }

                case 43:
                {
                    Configure.Mode = 3;

                    Status.Edit = Edit;

                    Screen.inputScreen_OnChange(new object(), new EventArgs());
                    Screen.inputArray_OnChange(new object(), new EventArgs());

                    OutScreen.Draw(OutScreen.screenValue, OutScreen.screenDisplayPS);
                    break;
                }

                case 51:
                case 52:
                case 53:
                {
                    // The complex views are rebuilt and the output refreshed, so the current line
                    // and result are shown again.
                    Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;
                }

                // Same body as 51 to 53: restore the saved edit state and redraw the complex
                // views.
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;
            }
        }

        /// <summary>
        /// Generic key press: changeButtonToString yields up to two tokens, and each non-empty one
        /// is appended in order. For example, x² outside edit mode gives "(Ans)" and then "[x²]",
        /// so the last answer becomes the operand.
        /// </summary>
        public static void OnXX(int btnID)
        {
            // st has to start empty because changeButtonToString sets it only on the branches that
            // add "(Ans)"; for every other key OnXX appends at most one token.
            string res = "";
            string st = "";

            changeButtonToString(btnID, ref res, ref st);
            if (res != "")
            {
                DymMemoryCmplx.addInputString(res);
            }

            if (st != "")
            {
                DymMemoryCmplx.addInputString(st);
            }
        }

        /// <summary>
        /// Turns a key id and the pending prefix into tokens. Each case checks shift, alpha, RCL
        /// and STO in that order, clears the first one found and returns; a prefix is used for one
        /// press only. Without a prefix the key's main token is returned. Outside edit mode,
        /// operators that need a left operand return "(Ans)" in result and the operator in st. Some
        /// branches act at once (drawing, memory, a message box) and return nothing. While
        /// Status.On is false it returns an empty result and changes no flag.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            if (!Status.On)
            {
                result = "";
                return;
            }

            // Cleared first so every branch that sets nothing, such as the plain presses of keys
            // 10, 11, 32 and 44 or an id with no case, gives an empty result.
            result = "";

            switch (btnID)
            {
                    #region ROW1

                // Alpha gives the "(=)" token; shift, RCL and STO are only cleared, and a plain
                // press adds nothing.
                case 10:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(=)";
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
                    break;
                }
                // Alpha gives "(:)"; every other path adds nothing.
                case 11:
                {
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
                    break;
                }
                // Shift gives "[!]" and a plain press "[^-1]"; outside edit mode each is preceded
                // by "(Ans)" in result and moved into st.
                case 12:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else result = "[!]";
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
                    if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else result = "[^-1]";
                    break;
                }

                    #endregion

                    #region ROW2

                // Shift outside edit mode redraws the result with DrawABCDC; in edit mode shift is
                // only cleared. A plain press types "[/]" while editing and, outside edit mode,
                // redraws the result with DrawThapPhanPhanSo without adding a token.
                case 20:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit)
                            return;

                        outScreenCmplx.DrawABCDC();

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

                    if (Status.Edit)
                    {
                        result = "[/]";
                        return;
                    }
                    else
                    {
                        outScreenCmplx.DrawThapPhanPhanSo();
                        return;
                    }
                }

                // Shift gives "[cuberoot]" and a plain press "[sqrt]"; neither gets an "(Ans)"
                // token, since both take the operand that follows.
                case 21:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[cuberoot]";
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

                    result = "[sqrt]";
                    return;
                }
                // Shift gives "[x³]" and a plain press "[x²]", each with "(Ans)" first outside
                // edit mode.
                case 22:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else result = "[x³]";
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
                    if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[x²]";
                    }
                    else result = "[x²]";
                    break;
                }
                // Shift gives "[root]" and a plain press "[^]", each with "(Ans)" first outside
                // edit mode.
                case 23:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else result = "[root]";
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

                    if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else result = "[^]";
                    break;
                }
                // Shift gives "[10^]" and a plain press "[lg]"; other prefixes are cleared with no
                // token.
                case 24:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[10^]";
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
                    result = "[lg]";
                    return;
                }
                // Shift gives "[e^]", alpha the "(e)" token and a plain press "[ln]".
                case 25:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[e^]";
                        return;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(e)";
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
                    result = "[ln]";
                    return;
                }

                    #endregion

                    #region ROW3

                // Row 3 keys double as the letters A to F: alpha types the letter token, RCL shows
                // a fixed message box, and STO stores through OnMemory. On this key shift gives
                // "[/_]" and a plain press "-".
                case 30:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[/_]";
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
                        MessageBox.Show("Truy xuat o nho A");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        // OnMemory appends the store token and runs On84 inside this call; result
                        // stays empty, so OnXX adds nothing after it.
                        OnMemory("[STO_A]");
                        return;
                    }
                    result = "-";
                    return;
                }
                // Shift adds nothing here. A plain press types "[degree]" while editing; outside
                // edit mode it redraws the result with DrawDegreeThapPhan instead.
                case 31:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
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
                        MessageBox.Show("Truy xuat o nho B");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_B]");
                        result = "";
                        return;
                    }

                    if (Status.Edit)
                    {
                        result = "[degree]";
                        return;
                    }
                    outScreenCmplx.DrawDegreeThapPhan();
                    result = "";
                    break;
                }
                // Only alpha, RCL and STO do anything on this key; shift and a plain press give no
                // token.
                case 32:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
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
                        MessageBox.Show("Truy xuat o nho C");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_C]");
                        result = "";
                        return;
                    }
                    result = "";
                    return;
                }
                // Shift gives "[arcsin]" and a plain press "[sin]"; alpha, RCL and STO use the
                // letter D.
                case 33:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arcsin]";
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
                        MessageBox.Show("Truy xuat o nho D");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_D]");
                        result = "";
                        return;
                    }

                    result = "[sin]";
                    return;
                }
                // Shift gives "[arccos]" and a plain press "[cos]"; the letter for this key is E.
                case 34:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arccos]";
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
                        MessageBox.Show("Truy xuat o nho E");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_E]");
                        result = "";
                        return;
                    }
                    result = "[cos]";
                    return;
                }
                // Shift gives "[arctan]" and a plain press "[tan]"; the letter for this key is F.
                case 35:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arctan]";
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
                        MessageBox.Show("Truy xuat o nho F");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_F]");
                        result = "";
                        return;
                    }

                    result = "[tan]";
                    return;
                }

                    #endregion

                    #region ROW4

                // Shift and a plain press both give the "(i)" token; the other prefixes are
                // cleared with no token.
                case 41:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "(i)";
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
                    result = "(i)";
                    return;
                }
                // Shift gives "[arg]" and a plain press an opening parenthesis.
                case 42:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arg]";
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
                }
                // Shift gives "[abs]" and a plain press a closing parenthesis.
                case 43:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[abs]";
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

                    result = ")";
                    return;
                }
                // Only shift gives a token, "[conjg]"; a plain press falls to break with the empty
                // result set at the top.
                case 44:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[conjg]";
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
                    break;
                }
                // M key: a plain press and shift call StaMemory.memoryM with "[M+]" or "[M-]"
                // without typing anything; alpha types "(M)", RCL shows a message box and STO
                // stores through OnMemory.
                case 45:
                {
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
                        MessageBox.Show("Truy xuat o nho M");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_M]");
                        result = "";
                        return;
                    }
                    StaMemory.memoryM("[M+]");
                    result = "";
                    return;
                }

                    #endregion

                    #region ROW5

                // Row 5 types the digits 7, 8 and 9; shift gives the angle-bracket tokens "<M>",
                // "<G>" and "<T>", and the other prefixes are cleared with no token.
                case 50:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<M>";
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
                }
                case 51:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<G>";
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
                }
                case 52:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<T>";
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
                }

                    #endregion

                    #region ROW6

                // Row 6 types 4, 5 and 6; shift gives "<micro>", "<m>" and "<k>".
                case 60:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<micro>";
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
                }
                case 61:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<m>";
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
                }
                case 62:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<k>";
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
                }
                // A plain press gives "[x]"; shift gives "[P]", preceded by "(Ans)" outside edit
                // mode.
                case 63:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[P]";
                        }
                        else result = "[P]";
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
                }
                // A plain press gives "[:]"; shift gives "[C]", preceded by "(Ans)" outside edit
                // mode.
                case 64:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[C]";
                        }
                        else result = "[C]";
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
                    break;
                }

                    #endregion

                    #region ROW7

                // Row 7 types 1, 2 and 3; shift gives "<f>", "<p>" and "<n>".
                case 70:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<f>";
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
                }
                case 71:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<p>";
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
                }
                case 72:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<n>";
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
                }
                // A plain press gives "[+]"; shift gives the "[toRDelta]" token.
                case 73:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[toRDelta]";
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
                }
                // A plain press gives "[-]"; shift gives the "[toABi]" token.
                case 74:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[toABi]";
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
                }

                    #endregion

                    #region ROW8

                // Only a plain press gives a token, the digit "0"; every prefix is cleared with
                // nothing typed.
                case 80:
                {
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
                }
                // A plain press gives the decimal point and shift gives "[Rand#]".
                case 81:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Rand#]";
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
                    result = ".";
                    return;
                }
                // A plain press gives "E" and shift gives the "(pi)" token.
                case 82:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "(pi)";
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
                    result = "E";
                    return;
                }
                // A plain press types "(Ans)"; shift shows a fixed message box and types nothing.
                case 83:
                {
                    if (Status.shift)
                    {
                        Status.shift = false;
                        MessageBox.Show("Hien thi mot submenu lua chon d/r/g");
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
                }
                // Only shift gives a token, "%". ButtonClick sends key 84 to On84 instead, so this
                // case is not reached through that path.
                case 84:
                {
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
                }

                    #endregion
            }
        }


        /// <summary>
        /// Entry point for every key press in this mode. sender must be a string whose characters
        /// after the first are a decimal key id; for example "b84" becomes 84 and runs On84. A
        /// sender of another type fails the cast, and a non-numeric id makes Convert.ToInt32 throw.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            var strItem = (string) sender;
            var s1 = strItem.Substring(1);
            var i = Convert.ToInt32(s1);
            switch (i)
            {
                // Ids 0 to 6 are the prefix, arrow and mode keys, each with its own handler.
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

                // Ids 13, 40, 53, 54 and 84 also have their own handlers; changeButtonToString is
                // never called for them from here.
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

                // These labels share the default branch, so ids 7 to 12 and any id not listed go
                // to OnXX and changeButtonToString.
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                default:
                    OnXX(i);
                    break;
            }
        }
    }
}
