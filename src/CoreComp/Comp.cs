/*
 * Handles every key press in the Comp calculation mode. ButtonClick turns the key number into a
 * call to one handler. Most handlers either change the pending shift, alpha, RCL, STO and Hyp
 * flags in Memory.Status, or append tokens to the shared DymMemoryComp buffer through
 * changeButtonToString and OnXX. The = key reaches On84, which evaluates the buffer with Eval,
 * calls DymMemoryComp.newWorkSpace and leaves edit mode; when Eval.EvalColon returns true, the
 * line is instead played back one popped ring block per press by On84Disp. Popups such as Mode1,
 * DRG, Const, Conv, Solve, Calc and MsgBox take over the keyboard by swapping Screen.ClickHandler
 * on Form1.OnButtonClick, and their OnReturn events come back to the *_OnReturn handlers here.
 * Static fields carry state between presses, and SubModeOnReturn can hand the keyboard to another
 * mode module entirely.
 */
using System;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.Menu;
using MIVIREX.Config;
using MIVIREX.Memory;
using MIVIREX.IO;
using MIVIREX.ResMan;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreComp
{
    public class Comp
    {

        /// <summary>
        /// Set by On84 after a successful evaluation when Eval.iPercent equals 11, and cleared by
        /// OnPercent(string). While it is set and no line is being edited, keys 73 and 74 reopen
        /// the last entry and add "[%+]" or "[%-]" instead of starting a new "(Ans)" expression.
        /// </summary>
        private static bool isPercentAdd = false;

        /// <summary>
        /// Copy of Memory.Status.Edit taken just before a popup (Conv, Const, CompChooseCLR, Mode1,
        /// DRG) takes over the keys, and written back by that popup's return handler. One field
        /// serves all of them, so it holds the value saved by whichever popup was opened last.
        /// </summary>
        private static bool Edit;

        /// <summary>
        /// Backing field for StatusDisp. Assign through the property so that the dispP indicator on
        /// OutScreen stays in step with the flag.
        /// </summary>
        private static bool mStatusDisp;
        /// <summary>
        /// True while On84Disp is stepping through ring and at least one block has been shown. On84
        /// then sends = to On84Disp, and OnUp, OnDown, OnLeft and OnRight return without doing
        /// anything.
        /// </summary>
        public static bool StatusDisp
        {
            get
            {
                return mStatusDisp;
            }
            set
            {
                mStatusDisp = value;
                // Each assignment also shows or hides OutScreen.dispP, so OutScreen must be ready
                // before the first assignment; Init makes that first assignment.
                OutScreen.dispP.Visible = value;
            }
        }
        /// <summary>
        /// Set by On84 when Eval.EvalColon returns true, before the first ring block is shown. Like
        /// StatusDisp, it makes the next = go to On84Disp. Init, On54 and the error return handlers
        /// clear it.
        /// </summary>
        public static bool OnReadyDisp = false;
        /// <summary>
        /// Passed by reference to Eval.EvalColon, which may fill or replace it. It is read by
        /// On84Disp and msg_OnReturn_84Disp. On84Disp reads ring.isEnd with no null check, so it
        /// relies on EvalColon having run; in this class StatusDisp and OnReadyDisp only become
        /// true along that path.
        /// </summary>
        public static Ring ring;

        /// <summary>
        /// Created by Init. Every Draw, refresh, Eng and display-format call in this class goes
        /// through this instance.
        /// </summary>
        public static OutScreenComp outScreenComp;
        /// <summary>
        /// Enters Comp mode. It marks SystemMemory as Comp, builds a new output screen, subscribes
        /// the cursor blink handler, clears both step display flags, shows 0, sets
        /// Configure.InputMode to 11 and hides Screen.rthP.
        /// </summary>
        public static void Init()
        {
            SystemMemory.modeStatus = ModeStatus.Comp;
            outScreenComp = new OutScreenComp();
            // This adds a subscription on every call, so a caller that runs Init again must remove
            // the handler first, as OnOn does, or the timer would call it twice per tick.
            ScreenComp.timerCursor.Tick += new EventHandler(ScreenComp.timerCursor_Tick);
            // Assigned through the property so that dispP is hidden as well.
            StatusDisp = false;
            OnReadyDisp = false;
            // The output starts at zero, whatever the stored answer holds.
            outScreenComp.Draw(Fraction.num0);
            MIVIREX.Config.Configure.InputMode = 11;
            MIVIREX.DisplayScreen.Screen.rthP.Visible = false;
        }
        #region OnCLR
        /// <summary>
        /// Resets each value held in StaMemoryComp, Ans included, to Fraction.num0. It then clears
        /// the shared StaMemory store and redraws the output. OnCLR calls it for "[All]" and
        /// "[MCL]".
        /// </summary>
        public static void ClearMem()
        {
            StaMemoryComp.A = Fraction.num0;
            StaMemoryComp.B = Fraction.num0;
            StaMemoryComp.C = Fraction.num0;
            StaMemoryComp.D = Fraction.num0;
            StaMemoryComp.E = Fraction.num0;
            StaMemoryComp.F = Fraction.num0;
            StaMemoryComp.X = Fraction.num0;
            StaMemoryComp.Y = Fraction.num0;
            StaMemoryComp.M = Fraction.num0;
            // This is a separate store from the StaMemoryComp fields reset above; both are cleared
            // by one MCL.
            Memory.StaMemory.clearMemory();
            StaMemoryComp.Ans = Fraction.num0;

            outScreenComp.Draw();
        }
        /// <summary>
        /// Writes a fixed row of 11 screen cells through OutScreen.DrawString. The count passed
        /// matches the array length. OnCLR calls it for "[All]" and "[Mode]".
        /// </summary>
        public static void ClearMode()
        {
            int[] block = new int[11] { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
            OutScreen.DrawString(block, 11);
        }
        /// <summary>
        /// Runs the clear that was chosen in CompChooseCLR. On84 calls it with the first token of
        /// the line once Eval.findCLR reports a clear command, so the command must be at index 0.
        /// Example: choosing 13 in the popup appends "[All]"; pressing = then arrives here and runs
        /// both ClearMem and ClearMode. A string that matches none of the three only gets the input
        /// reset below.
        /// </summary>
        public static void OnCLR(string st)
        {
            if (st == "[All]")
            {
                ClearMem();
                ClearMode();
            }
            else if (st == "[MCL]")
            {
                ClearMem();
            }
            else if (st == "[Mode]")
            {
                ClearMode();
            }

            // The clear line itself is never evaluated. Whichever branch ran, a new workspace
            // starts, both buffer counters go to 0 and edit mode ends, the same ending as after a
            // normal = press.
            DymMemoryComp.newWorkSpace();
            DymMemoryComp.totalInput = 0;
            DymMemoryComp.posInput = 0;
            Status.Edit = false;
        }
        #endregion
        #region OnPercent
        /// <summary>
        /// Reached from On84 when shift is held. If a history entry is being viewed rather than
        /// edited, OnLeft first loads it into the buffer with the cursor at its end. "[%]" is then
        /// added after it, and On84 evaluates the result.
        /// </summary>
        public static void OnPercent()
        {
            if (!Status.Edit)
                OnLeft();

            // The token is added at the current input position, which OnLeft has just moved to the
            // end.
            DymMemoryComp.addInputString("[%]");

            On84();
        }
        #endregion
        #region OnPercent(string st)
        /// <summary>
        /// Keys 73 and 74 call this after OnLeft has reopened the last line and On53 has called
        /// removeInputString. It appends "[%+]" or "[%-]" and evaluates at once.
        /// </summary>
        public static void OnPercent(string st)
        {
            // Cleared before evaluating, so the next 73 or 74 press starts a normal expression
            // unless the On84 below sets the flag again.
            isPercentAdd = false;
            DymMemoryComp.addInputString(st);

            On84();
        }
        #endregion
        #region OnMemory(string token)
        /// <summary>
        /// Appends a memory command such as "[STO_A]", "[M+]" or "[M-]" and evaluates it at once
        /// through On84, so the store happens on the same key press. An empty token is ignored and
        /// nothing is evaluated.
        /// </summary>
        public static void OnMemory(string token)
        {
            if (token == "")
                return;

            DymMemoryComp.addInputString(token);
            On84();
        }
        #endregion
        #region OnCopy()
        /// <summary>
        /// Builds one line from the history entry under curPointer and every entry after it, with
        /// "(:)" between entries. Example: with entries holding 1, [+], 2 and then 3, the buffer
        /// receives 1, [+], 2, (:), 3. It does nothing while a line is being edited, when there is
        /// no history, or when curPointer has no following entry.
        /// </summary>
        public static void OnCopy()
        {
            if (Status.Edit)
                return;
            // OnUp calls this with shift held, and reaches it only when not editing or when the
            // edit line is empty.
            if (DymMemoryComp.inputArrayComp.curPointer == null)
                return;
            if (DymMemoryComp.inputArrayComp.curPointer.pNext == null)
                return;

            DNODE p = DymMemoryComp.inputArrayComp.curPointer;
            while (p != null)
            {
                string[] node;
                node = p.member;
                // total is the number of tokens used in member; the loop copies just those.
                for (int i = 0, total = p.total; i < total; i++)
                {
                    DymMemoryComp.addInputString(node[i]);
                }
                p = p.pNext;
                // The separator is added only when another entry follows, so the built line never
                // ends with "(:)".
                if (p != null) DymMemoryComp.addInputString("(:)");
            }
        }
        #endregion
        #region OnRCL
        /// <summary>
        /// Inserts a recalled name such as "(A)". The edit flag is read before the token is added.
        /// If the key was pressed outside edit mode, the token is evaluated at once and arrayE[1]
        /// gets image 110. Inside edit mode it is only inserted into the line being typed.
        /// </summary>
        public static void OnRCL(string st)
        {
            bool ok = false;
            if (!Status.Edit)
                ok = true;
            DymMemoryComp.addInputString(st);
            if (ok)
            {
                On84();
                // This image is set only after a successful On84 call on the recall path, not when
                // the name is inserted into a typed line.
                ScreenComp.arrayE[1].Image = 110;
            }
        }
        #endregion
        #region OnX
        /// <summary>
        /// Shift opens the Conv popup and a plain press opens the Const popup. With alpha, RCL or
        /// STO pending, the press only clears that one flag and opens nothing. In both popup cases
        /// the edit flag is saved in Edit, and the key handler is swapped so that every press goes
        /// to the popup until it raises OnReturn.
        /// </summary>
        public static void On13()
        {
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Edit = Memory.Status.Edit;
                Conv conv1 = new Conv(Screen.ClickHandler);
                // The current handler is unhooked before it is replaced, so Form1 never calls both
                // at once. The popup's constructor received the old handler on the line above,
                // before the swap.
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(conv1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                // conv1_OnReturn restores the edit flag and inserts the chosen stResult.
                conv1.OnReturn += new EventHandler(conv1_OnReturn);
            }
            else if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.RCL)
            {
                Memory.Status.RCL = false;
            }
            else if (Memory.Status.STO)
            {
                Memory.Status.STO = false;
            }
            else
            {
                // Same swap as the shift branch, into the Const popup.
                Edit = Memory.Status.Edit;
                Const const1 = new Const(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(const1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                const1.OnReturn += new EventHandler(const1_OnReturn);
            }
        }
        /// <summary>
        /// Restores the edit flag saved by On13, inserts the popup's stResult as a token and
        /// refreshes the display. Nothing is evaluated.
        /// </summary>
        private static void conv1_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Edit;
            Conv conv1 = (Conv)sender;
            DymMemoryComp.addInputString(conv1.stResult);
            outScreenComp.refresh();
        }
        /// <summary>
        /// Same as conv1_OnReturn for the Const popup: the chosen stResult is inserted and only the
        /// screen is refreshed.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Edit;
            Const const1 = (Const)sender;
            DymMemoryComp.addInputString(const1.stResult);
            outScreenComp.refresh();
        }
        #endregion
        #region OnU
        /// <summary>
        /// Sets up the RCL and STO prefixes that changeButtonToString reads. Example: a plain press
        /// followed by key 30 gives OnRCL("(A)"); shift, this key, then key 30 gives
        /// OnMemory("[STO_A]"). With alpha pending, the press only cancels alpha.
        /// </summary>
        public static void On40()
        {
            if (!Status.On)
                return;

            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift)
            {
                // Shift toggles STO and always clears RCL. The plain branch does the reverse, so
                // this key never leaves both prefixes set.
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
        /// Does nothing while a line is being edited. Otherwise shift calls DrawEngUp and a plain
        /// press calls DrawEngDown on outScreenComp. With alpha pending, the press only cancels
        /// alpha.
        /// </summary>
        public static void On41()
        {
            if (Memory.Status.Edit)
                return;

            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                outScreenComp.DrawEngUp();
            }
            else
                outScreenComp.DrawEngDown();
        }
        /// <summary>
        /// Shift toggles Memory.Status.Insert, alpha is cancelled, and a plain press calls
        /// removeInputString on the buffer. Keys 73 and 74 also call this right after OnLeft on
        /// their percent path.
        /// </summary>
        public static void On53()
        {
            if (!Status.On)
                return;

            if (Memory.Status.shift)
            {
                Memory.Status.Insert = !Memory.Status.Insert;
                Memory.Status.shift = false;
            }
            else if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else
                DymMemoryComp.removeInputString();
        }
        /// <summary>
        /// Key 54. Shift exits the application. A plain press clears the input line, ends a colon
        /// run and shows 0 but keeps history and memory. Several handlers reuse it as a line clear.
        /// </summary>
        public static void On54()
        {
            if (!Status.On)
                return;

            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift)
            {
               SystemMemory.ExitApp();
            }
            else
            {
                if (!Memory.Status.Edit)
                    Memory.Status.Edit = true;
                // Only totalInput and posInput go to 0; the inputStringComp array is not replaced,
                // so old tokens stay in it past the count.
                DymMemoryComp.totalInput = 0;
                DymMemoryComp.posInput = 0;
                // Both step display flags are cleared through the property, which also hides
                // dispP.
                StatusDisp = false;
                OnReadyDisp = false;
                // reNew clears the input area on screen so that it matches the zeroed counters.
                ScreenComp.inputScreenComp.reNew();
                outScreenComp.Draw(Fraction.num0);
            }
        }
        #endregion
        #region OnEQ
        /// <summary>
        /// Runs = while ring is active. If something was typed before any block was shown, step
        /// display is dropped and On84 evaluates the line as usual. If something was typed while
        /// blocks are being shown, that line alone is evaluated with EvalEqual and step display
        /// stays on. With an empty line, the next block is popped from ring into the buffer,
        /// evaluated and drawn, and StatusDisp is set from ring.isEnd as it was before the pop.
        /// </summary>
        public static void On84Disp()
        {
            // Same 79-slot capacity as every token buffer in this class.
            string[] block = new string[79];
            int num = 0;
            // Read before pop changes the ring. After a successful evaluation, StatusDisp becomes
            // its opposite.
            bool ok = ring.isEnd;

            if (DymMemoryComp.totalInput > 0)
            {
                if (!StatusDisp)
                {
                    // OnReadyDisp is cleared first so that the On84 call below takes its
                    // evaluation branch instead of sending the press back here.
                    OnReadyDisp = false;
                    On84();
                }
                else
                {
                    try
                    {
                        // Only the typed line is evaluated. newWorkSpace is not called in this
                        // branch, unlike in the ring branch and in On84.
                        MIVIREX.CoreComp.InternalProcess.Eval.EvalEqual(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput);
                        outScreenComp.Draw();
                    }
                    catch (MathError)
                    {
                        // Every failure opens a MsgBox, swaps the key handler to it and returns,
                        // which skips the counter reset after the try. Math errors and overflows
                        // get the MathError box; syntax errors and any other exception get the
                        // SyntaxError box. Closing the box goes to msg_OnReturn_84Line.
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch (SyntaxError)
                    {
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch (OverflowException)
                    {
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch
                    {
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    // Runs only on success. The typed line is dropped and edit mode ends, while
                    // StatusDisp stays true so that the next = with an empty line pops the next
                    // block.
                    DymMemoryComp.totalInput = 0;
                    DymMemoryComp.posInput = 0;
                    Status.Edit = false;
                }
            }
            else
            {
                // pop copies the next block's tokens into block and its count into num. Appending
                // each token makes EvalEqual see them as an ordinary input line.
                ring.pop(ref block, ref num);
                for (int i = 0; i < num; i++)
                {
                    DymMemoryComp.addInputString(block[i]);
                }
                try
                {
                    // The error handling below has the same mapping as the branch above. Closing a
                    // box here goes to msg_OnReturn_84Disp, which puts ring's tokens back for
                    // editing.
                    MIVIREX.CoreComp.InternalProcess.Eval.EvalEqual(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput);
                    outScreenComp.Draw();
                }
                catch (MathError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (OverflowException)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                // StatusDisp becomes true when ring.isEnd was false on entry, and false when it
                // was true. OnReadyDisp is not changed here.
                StatusDisp = !ok;
                // The evaluated block is closed off with newWorkSpace and the counters are reset,
                // the same ending On84 uses after a normal evaluation.
                DymMemoryComp.newWorkSpace();
                DymMemoryComp.totalInput = 0;
                DymMemoryComp.posInput = 0;
                Status.Edit = false;
            }
        }
        /// <summary>
        /// Handles the error box raised while a ring block was being evaluated. Everything
        /// ring.toArray returns is copied out, the line is cleared with On54, and each token is
        /// added back, so the user sees ring's contents rather than only the failed block. Result 1
        /// then calls On54 again, which empties that rebuilt line. Results 2 and 3 turn edit mode
        /// on, end step display and redraw with 0 shown. Any other result leaves just the rebuilt
        /// line.
        /// </summary>
        public static void msg_OnReturn_84Disp(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            string[] block = new string[79];
            int num = 0;
            // The copy is taken before On54, so ring is read while its state from the failed step
            // is still in place.
            ring.toArray(ref block, ref num);
            // On54 zeroes both counters, so the tokens added next form the whole line.
            On54();
            for (int i = 0; i < num; i++)
                DymMemoryComp.addInputString(block[i]);
            // OnReadyDisp is cleared on every result, so the next = goes through On84's normal
            // branches.
            OnReadyDisp = false;
            switch (msg.result)
            {
                case 1:
                    On54();
                    StatusDisp = false;
                    // A new object and empty EventArgs are passed to call the OnChange handlers
                    // directly, which redraws without a real change event.
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    break;
                case 2:
                case 3:
                    Status.Edit = true;
                    StatusDisp = false;

                    // Both input and history views are redrawn and the output shows 0 while the
                    // rebuilt line waits for editing.
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.Draw(Fraction.num0);
                    break;
            }
        }
        /// <summary>
        /// Runs when an error box raised for a line typed during step display closes. Step display
        /// ends and the typed line is kept as it is.
        /// </summary>
        private static void msg_OnReturn_84Line(object sender, EventArgs e)
        {
            // Both flags are cleared here because msg_OnReturn_84 clears them only on result 1,
            // through On54. Results 2 and 3 would otherwise leave step display on.
            StatusDisp = false;
            OnReadyDisp = false;
            msg_OnReturn_84(sender, e);
        }
        /// <summary>
        /// The = key. The checks run in this order: shift turns the press into OnPercent; either
        /// step display flag sends it to On84Disp; outside edit mode OnLeft loads the current
        /// history entry and On84 runs again; with alpha pending nothing happens. Otherwise the
        /// line is checked for a clear command, may get "(Ans)" appended, is passed to EvalColon,
        /// and is finally drawn.
        /// </summary>
        public static void On84()
        {
            if (!Status.On)
                return;
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                OnPercent();
            }
            else if (StatusDisp)
            {
                On84Disp();
            }
            else if (OnReadyDisp)
            {
                On84Disp();
            }
            else if (!Status.Edit)
            {
                // OnLeft sets Status.Edit to true here, because StatusDisp is false and Status.On
                // was checked. The recursive call therefore reaches the evaluation branch and does
                // not loop.
                OnLeft();
                On84();
            }
            else if (!Status.alpha && !Status.shift)
            {
                try
                {
                    // A line in which findCLR finds a clear command is not evaluated. OnCLR
                    // receives its first token and does its own reset, and the return skips the
                    // code after the try.
                    if (MIVIREX.CoreComp.InternalProcess.Eval.findCLR(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput))
                    {
                        OnCLR(DymMemoryComp.inputStringComp[0]);
                        return;
                    }
                    // When AddAfter.Check accepts the line, "(Ans)" is appended through
                    // addInputString before evaluation.
                    if (MIVIREX.CoreComp.InternalProcess.AddAfter.Check(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput))
                    {
                        DymMemoryComp.addInputString("(Ans)");
                    }
                    // EvalColon receives ring by reference. When it returns true, the buffer
                    // counters are cleared and On84Disp, seeing OnReadyDisp and an empty line,
                    // pops and evaluates the first block at once.
                    if (MIVIREX.CoreComp.InternalProcess.Eval.EvalColon(DymMemoryComp.inputStringComp, DymMemoryComp.totalInput, ref ring))
                    {
                        OnReadyDisp = true;
                        DymMemoryComp.totalInput = 0;
                        DymMemoryComp.posInput = 0;
                        On84Disp();
                        return;
                    }

                    // Records whether Eval.iPercent equals 11 after this evaluation. Keys 73 and
                    // 74 read the flag on the next press.
                    if (MIVIREX.CoreComp.InternalProcess.Eval.iPercent == 11)
                        isPercentAdd = true;
                    else isPercentAdd = false;

                    OnReadyDisp = false;
                    outScreenComp.Draw();
                }
                catch (MathError)
                {
                    // Errors map to boxes as in On84Disp, except that ArgError gets its own
                    // ArgError box. Every box returns to msg_OnReturn_84. The return skips the
                    // workspace reset below, so the failed line stays in the buffer.
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (ArgError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.ArgError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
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

                // On success the line is closed off: newWorkSpace starts a fresh entry, the
                // counters go to 0 and edit mode ends. The next operator key then gets an "(Ans)"
                // prefix from changeButtonToString.
                DymMemoryComp.newWorkSpace();
                DymMemoryComp.totalInput = 0;
                DymMemoryComp.posInput = 0;
                Status.Edit = false;
            }
        }
        /// <summary>
        /// Result 1 clears the line with On54 and redraws the history view. Results 2 and 3 keep
        /// the failed line, which was left in the buffer, switch edit mode on and redraw input and
        /// history with 0 shown. Any other result changes nothing.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    On54();
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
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
        #endregion
        #region OnXX
        /// <summary>
        /// Default path for every key that ButtonClick does not send to a named handler.
        /// changeButtonToString may act directly and return no token, or return one or two.
        /// Example: key 73 with no flag pending and no line being edited gives "(Ans)" and then
        /// "[+]", appended in that order; while editing, only "[+]" comes back.
        /// </summary>
        public static void OnXX(int btnID)
        {
            string st1 = "";
            string st2 = "";

            changeButtonToString(btnID, ref st1, ref st2);
            if (st1 != "")
            {
                DymMemoryComp.addInputString(st1);
            }
            if (st2 != "")
            {
                DymMemoryComp.addInputString(st2);

            }
        }
        #endregion
        #region OnS
        /// <summary>
        /// Toggles shift and always cancels alpha, so at most one of the two is pending after this
        /// key. Nothing happens while the calculator is off.
        /// </summary>
        public static void OnShift()
        {
            if (!Status.On)
                return;
            Memory.Status.shift = !Memory.Status.shift;
            if (Memory.Status.alpha)
                Memory.Status.alpha = false;
        }
        #endregion
        #region OnA
        /// <summary>
        /// Toggles alpha and always clears shift, the counterpart of OnShift.
        /// </summary>
        public static void OnAlpha()
        {
            if (!Status.On)
                return;
            Memory.Status.alpha = !Memory.Status.alpha;
            Memory.Status.shift = false;
        }
        #endregion
        #region OnU
        /// <summary>
        /// Steps back through history, or copies entries through OnCopy when shift is held. It is
        /// blocked during step display and while a non-empty line is being edited. From an empty
        /// edit line it leaves edit mode and jumps to the newest entry with gotoTail. When
        /// browsing, it moves up unless curPointer is already the first entry.
        /// </summary>
        public static void OnUp()
        {
            if (StatusDisp)
                return;
            if (Status.Edit && DymMemoryComp.totalInput != 0)
                return;
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                OnCopy();
            }
            else
            {
                // Without any history there is nothing to show, and the key is ignored.
                if (DymMemoryComp.inputArrayComp.curPointer == null)
                    return;

                if (Status.Edit)
                {
                    Status.Edit = false;
                    DymMemoryComp.inputArrayComp.gotoTail();
                }
                else
                {
                    if (DymMemoryComp.inputArrayComp.curPointer.pPrev == null)
                        return;
                    DymMemoryComp.inputArrayComp.moveUp();
                }

                string[] block = new string[79];
                int num = 0;
                Fraction Ans = Fraction.num0;
                // The entry is popped into local copies of its tokens and answer, while DisplayDo
                // is written straight into StaMemoryComp. inputStringComp is not touched, so
                // browsing leaves the buffer alone until OnLeft or OnRight loads the entry.
                DymMemoryComp.inputArrayComp.pop(ref block, ref Ans, ref num, ref StaMemoryComp.DisplayDo);

                ScreenComp.inputScreenComp.reNew();
                int[] arrayBlock = new int[10];
                int numBlock = 0;
                // Each token is converted to screen cells and added to the input area. arrayBlock
                // is reused for every token, and numBlock gives how many cells the current token
                // filled.
                for (int i = 0; i < num; i++)
                {
                    ConvertToScreen.convertToScreen(block[i], ref arrayBlock, ref numBlock);
                    ScreenComp.inputScreenComp.add(arrayBlock, numBlock, false);
                }
                // The view is reset to show the start of the entry: left padding 0, right padding
                // 11 and the cursor at 0. OnDown does not reset these.
                ScreenComp.inputScreenComp.padLeft = 0;
                ScreenComp.inputScreenComp.padRight = 11;
                ScreenComp.inputScreenComp.posCursor = 0;

                // The output shows the entry's stored answer; nothing is re-evaluated.
                outScreenComp.Draw(Ans);
            }
        }
        #endregion
        #region OnD
        /// <summary>
        /// Steps forward through history. From an empty edit line it jumps to the oldest entry. It
        /// stops at the newest entry.
        /// </summary>
        public static void OnDown()
        {
            if (StatusDisp)
                return;
            // Same guards as OnUp: no stepping during step display or while a typed line is
            // non-empty.
            if (Status.Edit && DymMemoryComp.totalInput != 0)
                return;
            if (DymMemoryComp.inputArrayComp.curPointer == null)
                return;
            if (Status.Edit)
            {
                Status.Edit = false;
                DymMemoryComp.inputArrayComp.gotoHead();
            }
            else
            {
                if (DymMemoryComp.inputArrayComp.curPointer.pNext == null)
                    return;
                DymMemoryComp.inputArrayComp.moveDown();
            }

            string[] block = new string[79];
            int num = 0;
            Fraction Ans = Fraction.num0;
            // As in OnUp, the entry goes into local copies and DisplayDo is written into
            // StaMemoryComp. The screen padding and cursor are left as they were.
            DymMemoryComp.inputArrayComp.pop(ref block, ref Ans, ref num, ref StaMemoryComp.DisplayDo);

            ScreenComp.inputScreenComp.reNew();
            int[] arrayBlock = new int[10];
            int numBlock = 0;
            for (int i = 0; i < num; i++)
            {
                ConvertToScreen.convertToScreen(block[i], ref arrayBlock, ref numBlock);
                ScreenComp.inputScreenComp.add(arrayBlock, numBlock, false);
            }

            // The output shows the stored answer of the entry now under curPointer.
            outScreenComp.Draw(Ans);
        }
        #endregion
        #region OnL
        /// <summary>
        /// Outside edit mode, loads the current history entry straight into inputStringComp and
        /// totalInput, puts the cursor at its end and enters edit mode. In edit mode, each press
        /// moves one token left, stopping at 0. Example: an entry of 3 tokens gives totalInput 3
        /// and posInput 3, and two more presses leave posInput at 1.
        /// </summary>
        public static void OnLeft()
        {
            if (StatusDisp)
                return;
            if (!Status.On)
                return;
            if (!Status.Edit)
            {
                Fraction Ans = Fraction.num0;
                // Unlike in OnUp, the pop targets the live buffer by reference, so this is the
                // step where browsing turns into editing.
                DymMemoryComp.inputArrayComp.pop(ref DymMemoryComp.inputStringComp, ref Ans, ref DymMemoryComp.totalInput, ref MIVIREX.CoreComp.InternalProcess.StaMemoryComp.DisplayDo);

                DymMemoryComp.posInput = DymMemoryComp.totalInput;
                // The screen cursor is set to inputScreenComp.n, so the screen cursor and the
                // token cursor both sit at the end.
                ScreenComp.inputScreenComp.posCursor = ScreenComp.inputScreenComp.n;
                ScreenComp.inputScreenComp.refreshAdd();
                Status.Edit = true;
                // With Configure.Eng on, the recursive OnLeft and OnRight now take the edit
                // branch: one step left, then one step right. This leaves posInput where it was
                // when the line has tokens; on an empty line neither call moves anything.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryComp.posInput > 0)
            {
                // The token cursor and the screen cursor move together, keeping posInput and the
                // displayed cursor aligned.
                DymMemoryComp.posInput--;
                ScreenComp.inputScreenComp.moveLeft();

            }
        }
        #endregion
        #region OnR
        /// <summary>
        /// Mirror of OnLeft. Entering edit mode puts both cursors at the start, and in edit mode
        /// each press moves one token right, stopping at totalInput.
        /// </summary>
        public static void OnRight()
        {
            if (StatusDisp)
                return;
            if (!Status.On)
                return;
            if (!Status.Edit)
            {
                Fraction Ans = Fraction.num0;
                DymMemoryComp.inputArrayComp.pop(ref DymMemoryComp.inputStringComp, ref Ans, ref DymMemoryComp.totalInput, ref MIVIREX.CoreComp.InternalProcess.StaMemoryComp.DisplayDo);

                // The line is loaded exactly as in OnLeft, but both cursors start at 0 instead of
                // at the end.
                DymMemoryComp.posInput = 0;
                ScreenComp.inputScreenComp.posCursor = 0;
                ScreenComp.inputScreenComp.refreshAdd();
                Status.Edit = true;
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryComp.posInput < DymMemoryComp.totalInput)
            {
                DymMemoryComp.posInput++;
                ScreenComp.inputScreenComp.moveRight();
            }
        }
        #endregion
        #region OnSlove
        /// <summary>
        /// Collects the tokens of the current history entry, or of the line being edited, and hands
        /// them to Solve. If Solve.Init returns false, On84 evaluates the line as usual and no
        /// popup opens. Otherwise the keys go to the Solve popup until solve1_OnReturn. Unlike
        /// OnCalc, an empty line is still passed on.
        /// </summary>
        public static void OnSolve()
        {
            string[] block = new string[79];
            int num = 0;
            if (!Status.Edit)
            {
                bool t = false;
                Fraction p = Fraction.num0;
                // The popped answer and display flag go into throwaway locals, so
                // StaMemoryComp.DisplayDo is not changed, unlike in OnUp.
                DymMemoryComp.inputArrayComp.pop(ref block, ref p, ref num, ref t);
            }
            else
            {
                // The tokens are copied, so Solve works on its own array and not on
                // inputStringComp.
                for (int i = 0; i < DymMemoryComp.totalInput; i++)
                {
                    block[num++] = DymMemoryComp.inputStringComp[i];
                }
            }

            Solve slv = new Solve(Screen.ClickHandler, block, num);
            // Init runs before the key handler is swapped, so when it returns false the keyboard
            // never leaves this class.
            if (!slv.Init())
            {
                On84();
                return;
            }
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(slv.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;

            slv.OnReturn += new EventHandler(solve1_OnReturn);
        }
        /// <summary>
        /// Edit mode is forced on first. Result 0 clears the line, 1 evaluates it, 2 replaces it
        /// with Solve's stArray tokens, 3 and 4 step through history, and 5 acts like key 10.
        /// Because Edit is already true, OnUp and OnDown return at once if the line still holds
        /// tokens, and otherwise jump to the newest or oldest entry.
        /// </summary>
        public static void solve1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = true;
            Solve slv = (Solve)sender;
            switch (slv.result)
            {
                case 0:
                    On54();
                    break;
                case 1:
                    On84();
                    break;
                case 2:
                    // The counters are zeroed before the nStArray tokens of stArray are added, so
                    // those tokens take the place of the old line.
                    DymMemoryComp.totalInput = 0;
                    DymMemoryComp.posInput = 0;
                    for (int i = 0; i < slv.nStArray; i++)
                    {
                        DymMemoryComp.addInputString(slv.stArray[i]);
                    }
                    break;
                case 3:
                    OnUp();
                    break;
                case 4:
                    OnDown();
                    break;
                case 5:
                    // OnXX(10) goes through changeButtonToString: with no flag pending it calls
                    // OnCalc, and with shift pending it calls OnSolve again.
                    OnXX(10);
                    break;
            }

        }
        #endregion
        #region OnCalc
        /// <summary>
        /// Same token collection as OnSolve, but an empty result returns without opening anything.
        /// The key handler is swapped and calc1_OnReturn is attached before Calc.Init runs.
        /// </summary>
        public static void OnCalc()
        {
            string[] block = new string[79];
            int num = 0;
            if (!Status.Edit)
            {
                bool t = false;
                Fraction p = Fraction.num0;
                DymMemoryComp.inputArrayComp.pop(ref block, ref p, ref num, ref t);
            }
            else
            {
                for (int i = 0; i < DymMemoryComp.totalInput; i++)
                {
                    block[num++] = DymMemoryComp.inputStringComp[i];
                }
            }

            // Nothing to calculate, so no popup is opened and the keyboard stays with this class.
            if (num == 0)
                return;


            Calc slv = new Calc(Screen.ClickHandler, block, num);

            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(slv.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;

            // The handler is attached before Init is called.
            slv.OnReturn += new EventHandler(calc1_OnReturn);

            slv.Init();
        }
        /// <summary>
        /// Mirrors solve1_OnReturn, using Calc's st and nSt. Result 5 first loads Calc's tokens as
        /// the line and then calls OnXX(10). With no flag pending and edit mode now on, that
        /// reaches OnCalc, which copies the new line and opens Calc again.
        /// </summary>
        public static void calc1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = true;
            Calc slv = (Calc)sender;
            switch (slv.result)
            {
                case 0:
                    On54();
                    break;
                case 1:
                    On84();
                    break;
                case 2:
                    DymMemoryComp.totalInput = 0;
                    DymMemoryComp.posInput = 0;
                    for (int i = 0; i < slv.nSt; i++)
                    {
                        DymMemoryComp.addInputString(slv.st[i]);
                    }
                    break;
                case 3:
                    OnUp();
                    break;
                case 4:
                    OnDown();
                    break;
                case 5:
                    // Same replacement as result 2, followed by the key 10 action.
                    DymMemoryComp.totalInput = 0;
                    DymMemoryComp.posInput = 0;
                    for (int i = 0; i < slv.nSt; i++)
                    {
                        DymMemoryComp.addInputString(slv.st[i]);
                    }
                    OnXX(10);
                    break;
            }
        }
        #endregion
        #region OnOn
        /// <summary>
        /// Resets Comp mode to a power-on state. Pending shift, alpha, Hyp, RCL and STO are
        /// cleared; history is replaced by a new InputArrayComp wired to the screen's OnChange
        /// handler; the token buffer becomes a fresh 79-slot array with both counters at 0; and
        /// edit mode is switched on. The values in StaMemoryComp are not cleared here.
        /// </summary>
        public static void OnOn()
        {
            //Clear
            if (Memory.Status.shift)
                Memory.Status.shift = false;

            if (Memory.Status.alpha)
                Memory.Status.alpha = false;

            if (Memory.Status.Hyp)
                Memory.Status.Hyp = false;

            if (Memory.Status.RCL)
                Memory.Status.RCL = false;

            if (Memory.Status.STO)
                Memory.Status.STO = false;

            DymMemoryComp.inputArrayComp = new InputArrayComp();
            // The new list gets its OnChange handler before anything can add to it, so the history
            // view redraws from the first change.
            DymMemoryComp.inputArrayComp.OnChange += new EventHandler(ScreenComp.inputArrayComp_OnChange);

            DymMemoryComp.inputStringComp = new string[79];
            DymMemoryComp.totalInput = 0;
            DymMemoryComp.posInput = 0;
            Memory.Status.Edit = true;

            // The screen is rebuilt before Init draws the output.
            ScreenComp.InitScreen();
            ScreenComp.inputScreenComp.reNew();

            // The blink handler is removed before Init adds it again, so it stays subscribed once.
            // Removing a new delegate for the same static method detaches the existing one.
            ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

            Init();
        }
        #endregion
        #region OnMode
        /// <summary>
        /// Cancels alpha, Hyp, RCL and STO, calls Configure.sleep, saves the edit flag and opens a
        /// popup: CompChooseCLR with shift, Mode1 otherwise. Both popups' return handlers call
        /// Configure.wakeup, which pairs with the sleep here.
        /// </summary>
        public static void OnMode()
        {
            Memory.Status.alpha = false;
            Memory.Status.Hyp = false;
            Memory.Status.RCL = false;
            Memory.Status.STO = false;
            Configure.sleep();
            // Shift is checked after the other flags are cleared, so it still chooses between the
            // two popups.
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Edit = Memory.Status.Edit;
                CompChooseCLR om = new CompChooseCLR(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(om.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                om.OnReturn += new EventHandler(compChooseCLR_OnReturn);
            }
            else
            {
                Edit = Memory.Status.Edit;

                Mode1 mode1 = new Mode1(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode1.OnReturn += new EventHandler(Mode1_OnReturn);
            }
        }
        /// <summary>
        /// Result 0 clears the line and shows 0. Results 11, 12 and 13 only append "[MCL]",
        /// "[Mode]" or "[All]" as a token; nothing is cleared until = is pressed and On84 passes
        /// that token to OnCLR. Other results restore the edit flag and do nothing more.
        /// </summary>
        private static void compChooseCLR_OnReturn(object sender, EventArgs e)
        {
            Configure.wakeup();
            Memory.Status.Edit = Edit;
            CompChooseCLR cls = (CompChooseCLR)sender;
            switch (cls.result)
            {
                case 0:
                    On54();
                    outScreenComp.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryComp.addInputString("[MCL]");
                    outScreenComp.refresh();
                    break;
                case 12:
                    DymMemoryComp.addInputString("[Mode]");
                    outScreenComp.refresh();
                    break;
                case 13:
                    DymMemoryComp.addInputString("[All]");
                    outScreenComp.refresh();
                    break;
            }
        }

        /// <summary>
        /// Only calls Configure.wakeup, the same call the popup return handlers make after the
        /// Configure.sleep in OnMode.
        /// </summary>
        public static void destroy()
        {

            Configure.wakeup();
        }
        /// <summary>
        /// Wakes the configuration up again and passes the chosen code to SubModeOnReturn.
        /// </summary>
        public static void Mode1_OnReturn(object sender, EventArgs e)
        {
            Configure.wakeup();
            Mode1 mode1 = (Mode1)sender;
            SubModeOnReturn(mode1.result);
        }
        /// <summary>
        /// Acts on a Mode1 result code. Codes 0, 41 to 43, 51 to 53 and the 6xx codes stay in Comp,
        /// restore the saved edit flag and redraw; 41 to 43 also set Configure.Mode to 1, 2 or 3.
        /// Codes 1 and 11 clear the line. The other listed codes leave Comp for another mode
        /// module, each by the same sequence of steps. A code matching no case does nothing, not
        /// even restoring the edit flag.
        /// </summary>
        public static void SubModeOnReturn(int result)
        {
            switch (result)
            {
                // Nothing was chosen: the saved edit flag is restored and input, history and
                // output are redrawn as they were.
                case 0:
                    Memory.Status.Edit = Edit;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.refresh();
                    break;
                case 1:
                    On54();
                    // The line is cleared and OutScreen draws 0 directly rather than through
                    // outScreenComp.
                    OutScreen.Draw(0);
                    break;
                case 11:
                    On54();
                    OutScreen.Draw(0);
                    break;
                case 12:

                    // Leaving Comp: the Comp cursor blink is stopped, the key handler is handed to
                    // Cmplx.ButtonClick, and Cmplx's screen and stored memory are set up. Cmplx
                    // then gets a new history list wired to its OnChange, a fresh 79-slot buffer
                    // with zero counters and edit mode on, and finally Cmplx.Init runs. The mode
                    // cases below repeat these steps for their own modules.
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreCMPLX.Cmplx.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreCMPLX.ScreenCmplx.InitScreen();
                    MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();

                    // The new history list is created and wired before Init, which the module's
                    // screen handlers may rely on.
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new MIVIREX.CoreCMPLX.InputArrayCmplx();
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(MIVIREX.CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange);

                    MIVIREX.CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();

                    // ScreenComp.timerCursor_Tick is removed from this module's own timer before
                    // the module's Init runs; every mode case does the same with its own timer.
                    MIVIREX.CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreCMPLX.Cmplx.Init();
                    break;
                // Same switch as code 12, into the Sd module.
                case 21:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreSD.Sd.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreSD.ScreenSd.InitScreen();
                    MIVIREX.CoreSD.InternalProcess.StaMemorySd.Init();

                    MIVIREX.CoreSD.DymMemorySd.inputArraySd = new MIVIREX.CoreSD.InputArraySd();
                    MIVIREX.CoreSD.DymMemorySd.inputArraySd.OnChange += new EventHandler(MIVIREX.CoreSD.ScreenSd.inputArraySd_OnChange);

                    MIVIREX.CoreSD.DymMemorySd.inputStringSd = new string[79];
                    MIVIREX.CoreSD.DymMemorySd.totalInput = 0;
                    MIVIREX.CoreSD.DymMemorySd.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreSD.ScreenSd.inputScreenSd.reNew();

                    MIVIREX.CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreSD.Sd.Init();
                    break;
                // Codes 220 to 224 share one path into Reg, whose Init receives result minus 220.
                // Example: 222 calls Reg.Init(2).
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);


                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreREG.Reg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreREG.ScreenReg.InitScreen();
                    MIVIREX.CoreREG.InternalProcess.StaMemoryReg.Init();

                    MIVIREX.CoreREG.DymMemoryReg.inputArrayReg = new MIVIREX.CoreREG.InputArrayReg();
                    MIVIREX.CoreREG.DymMemoryReg.inputArrayReg.OnChange += new EventHandler(MIVIREX.CoreREG.ScreenReg.inputArrayReg_OnChange);

                    MIVIREX.CoreREG.DymMemoryReg.inputStringReg = new string[79];
                    MIVIREX.CoreREG.DymMemoryReg.totalInput = 0;
                    MIVIREX.CoreREG.DymMemoryReg.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreREG.ScreenReg.inputScreenReg.reNew();

                    MIVIREX.CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreREG.Reg.Init(result - 220);
                    break;
                // Same switch into RegQ, whose Init takes no argument.
                case 225:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreREGQ.RegQ.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreREGQ.ScreenRegQ.InitScreen();
                    MIVIREX.CoreREGQ.InternalProcess.StaMemoryRegQ.Init();

                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new MIVIREX.CoreREGQ.InputArrayRegQ();
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += new EventHandler(MIVIREX.CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange);

                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];
                    MIVIREX.CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    MIVIREX.CoreREGQ.DymMemoryRegQ.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();

                    MIVIREX.CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);


                    MIVIREX.CoreREGQ.RegQ.Init();
                    break;

                // Same switch into Base.
                case 23:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreBase.Base.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreBase.ScreenBase.InitScreen();
                    MIVIREX.CoreBase.InternalProcess.StaMemoryBase.Init();

                    MIVIREX.CoreBase.DymMemoryBase.inputArrayBase = new MIVIREX.CoreBase.InputArrayBase();
                    MIVIREX.CoreBase.DymMemoryBase.inputArrayBase.OnChange += new EventHandler(MIVIREX.CoreBase.ScreenBase.inputArrayBase_OnChange);

                    MIVIREX.CoreBase.DymMemoryBase.inputStringBase = new string[79];
                    MIVIREX.CoreBase.DymMemoryBase.totalInput = 0;
                    MIVIREX.CoreBase.DymMemoryBase.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreBase.ScreenBase.inputScreenBase.reNew();

                    MIVIREX.CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);


                    MIVIREX.CoreBase.Base.Init();
                    break;
                // Same switch into Unknown2.
                case 312:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreUnknown2.Unknown2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreUnknown2.ScreenUnknown2.InitScreen();
                    MIVIREX.CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();

                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new MIVIREX.CoreUnknown2.InputArrayUnknown2();
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new EventHandler(MIVIREX.CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);

                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();

                    MIVIREX.CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);


                    MIVIREX.CoreUnknown2.Unknown2.Init();
                    break;
                // Same switch into Unknown3.
                case 313:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreUnknown3.Unknown3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreUnknown3.ScreenUnknown3.InitScreen();
                    MIVIREX.CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();

                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new MIVIREX.CoreUnknown3.InputArrayUnknown3();
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += new EventHandler(MIVIREX.CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange);

                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();

                    MIVIREX.CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreUnknown3.Unknown3.Init();
                    break;
                // Same switch into Degree2.
                case 322:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreDegree2.Degree2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreDegree2.ScreenDegree2.InitScreen();
                    MIVIREX.CoreDegree2.InternalProcess.StaMemoryDegree2.Init();

                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new MIVIREX.CoreDegree2.InputArrayDegree2();
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(MIVIREX.CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange);

                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];
                    MIVIREX.CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    MIVIREX.CoreDegree2.DymMemoryDegree2.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();

                    MIVIREX.CoreDegree2.ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreDegree2.Degree2.Init();
                    break;
                // Same switch into Degree3.
                case 323:
                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreDegree3.Degree3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreDegree3.ScreenDegree3.InitScreen();
                    MIVIREX.CoreDegree3.InternalProcess.StaMemoryDegree3.Init();

                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new MIVIREX.CoreDegree3.InputArrayDegree3();
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += new EventHandler(MIVIREX.CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange);

                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];
                    MIVIREX.CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    MIVIREX.CoreDegree3.DymMemoryDegree3.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();

                    MIVIREX.CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreDegree3.Degree3.Init();
                    break;
                // Same switch into Mat.
                case 33:

                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreMAT.Mat.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreMAT.ScreenMat.InitScreen();
                    MIVIREX.CoreMAT.InternalProcess.StaMemoryMat.Init();

                    MIVIREX.CoreMAT.DymMemoryMat.inputArrayMat = new MIVIREX.CoreMAT.InputArrayMat();
                    MIVIREX.CoreMAT.DymMemoryMat.inputArrayMat.OnChange += new EventHandler(MIVIREX.CoreMAT.ScreenMat.inputArrayMat_OnChange);

                    MIVIREX.CoreMAT.DymMemoryMat.inputStringMat = new string[79];
                    MIVIREX.CoreMAT.DymMemoryMat.totalInput = 0;
                    MIVIREX.CoreMAT.DymMemoryMat.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreMAT.ScreenMat.inputScreenMat.reNew();

                    MIVIREX.CoreMAT.ScreenMat.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);


                    MIVIREX.CoreMAT.Mat.Init();
                    break;
                // Same switch into Vct.
                case 34:

                    ScreenComp.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(MIVIREX.CoreVCT.Vct.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    MIVIREX.CoreVCT.ScreenVct.InitScreen();
                    MIVIREX.CoreVCT.InternalProcess.StaMemoryVct.Init();

                    MIVIREX.CoreVCT.DymMemoryVct.inputArrayVct = new MIVIREX.CoreVCT.InputArrayVct();
                    MIVIREX.CoreVCT.DymMemoryVct.inputArrayVct.OnChange += new EventHandler(MIVIREX.CoreVCT.ScreenVct.inputArrayVct_OnChange);

                    MIVIREX.CoreVCT.DymMemoryVct.inputStringVct = new string[79];
                    MIVIREX.CoreVCT.DymMemoryVct.totalInput = 0;
                    MIVIREX.CoreVCT.DymMemoryVct.posInput = 0;
                    Memory.Status.Edit = true;

                    MIVIREX.CoreVCT.ScreenVct.inputScreenVct.reNew();

                    MIVIREX.CoreVCT.ScreenVct.timerCursor.Tick -= new EventHandler(ScreenComp.timerCursor_Tick);

                    MIVIREX.CoreVCT.Vct.Init();
                    break;
                // Stays in Comp and sets Configure.Mode, then restores the saved edit flag and
                // redraws input, history and output. Codes 42 and 43 do the same with 2 and 3.
                case 41:
                    Configure.Mode = 1;
                    Memory.Status.Edit = Edit;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.refresh();
                    break;
                case 42:
                    Configure.Mode = 2;
                    Memory.Status.Edit = Edit;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.refresh();
                    break;
                case 43:
                    Configure.Mode = 3;
                    Memory.Status.Edit = Edit;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.refresh();
                    break;
                // Codes 51 to 53 and the 6xx codes below do nothing here beyond restoring the edit
                // flag and redrawing.
                case 51:
                case 52:
                case 53:
                    Memory.Status.Edit = Edit;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.refresh();
                    break;
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    Memory.Status.Edit = Edit;
                    ScreenComp.inputScreenComp_OnChange(new object(), new EventArgs());
                    ScreenComp.inputArrayComp_OnChange(new object(), new EventArgs());
                    outScreenComp.refresh();
                    break;
            }
        }
        #endregion

        #region OnDRG
        /// <summary>
        /// Reached from shift plus key 83. Saves the edit flag and sends every key to the DRG popup
        /// until dRG_OnReturn.
        /// </summary>
        public static void OnDRG()
        {
            Edit = Memory.Status.Edit;
            DRG drg1 = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg1.OnReturn += new EventHandler(dRG_OnReturn);
        }
        /// <summary>
        /// Result 0 clears the line and shows 0. Results 11, 12 and 13 insert "[fDeg]", "[fRad]" or
        /// "[fGra]" as a token and only refresh the screen, leaving evaluation to the next =. Other
        /// results just restore the edit flag.
        /// </summary>
        private static void dRG_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Edit;
            DRG drg1 = (DRG)sender;
            switch (drg1.result)
            {
                case 0:
                    On54();
                    outScreenComp.Draw(Fraction.num0);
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
        #endregion

        #region changeButtonToString
        /// <summary>
        /// Maps a key number to at most two tokens, returned in result and st, and uses up the
        /// pending modifier flags. For most keys the checks run shift, then alpha, then RCL, then
        /// STO, then the plain meaning, and the branch taken clears only its own flag. Keys 33 to
        /// 35 check Hyp before all of these. Some branches act directly instead of returning a
        /// token. Operator keys return "(Ans)" in result and the operator in st when no line is
        /// being edited.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            // Both outputs are cleared first, so OnXX adds nothing for a state that sets neither.
            result = "";
            st = "";
            switch (btnID)
            {
                // Key 10: shift opens Solve, alpha gives "(=)" and a plain press opens Calc. With
                // RCL or STO pending, the press only cancels that flag.
                case 10:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        OnSolve();
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(=)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                    }
                    else
                    {
                        OnCalc();
                        result = "";
                    }
                    break;
                // Key 11: shift gives "[d/dx(]", alpha gives "(:)", the separator that OnCopy also
                // inserts, and a plain press gives "[S(]".
                case 11:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[d/dx(]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(:)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                    }
                    else result = "[S(]";
                    break;
                // Key 12, and the other operator keys below, put "(Ans)" before the operator
                // outside edit mode. Example: after a result has been shown, a plain press gives
                // "(Ans)" then "[^-1]", so the new line applies the operator to the last answer.
                // Shift gives "[!]" the same way.
                case 12:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else
                        {
                            result = "[!]";
                        }
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                    }
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else result = "[^-1]";
                    break;
                // Key 20: shift calls DrawABCDC only when no line is being edited, and shift is
                // cleared either way. A plain press inserts "[/]" while editing, and otherwise
                // calls DrawThapPhanPhanSo to change how the output is shown.
                case 20:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        // Returning here leaves result and st empty, so OnXX adds nothing.
                        if (Status.Edit)
                            return;
                        outScreenComp.DrawABCDC();
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                    }
                    else if (Status.Edit)
                    {
                        result = "[/]";
                    }
                    else
                    {
                        outScreenComp.DrawThapPhanPhanSo();
                    }
                    break;
                // Key 21 gives "[cuberoot]" with shift and "[sqrt]" plainly, with no "(Ans)"
                // prefix in either state.
                case 21:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[cuberoot]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                    }
                    else result = "[sqrt]";
                    break;
                // Key 22 follows the operator pattern: "[x³]" with shift and "[x²]" plainly, each
                // preceded by "(Ans)" outside edit mode.
                case 22:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else result = "[x³]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }

                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[x²]";
                    }
                    else result = "[x²]";
                    break;
                // Key 23 follows the same pattern with "[root]" under shift and "[^]" plainly.
                case 23:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else result = "[root]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }

                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else result = "[^]";
                    break;
                // Key 24 gives "[10^]" with shift and "[lg]" plainly. Key 25 gives "[e^]", "(e)"
                // with alpha, and "[ln]". Neither adds "(Ans)" outside edit mode.
                case 24:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[10^]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[lg]";
                    break;
                case 25:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[e^]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(e)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "[ln]";
                    break;
                // Key 30: alpha gives the name "(A)", RCL recalls it through OnRCL, STO stores
                // through OnMemory("[STO_A]"), and a plain press gives "-". Keys 31 to 35 and 43
                // to 45 follow the same alpha, RCL and STO pattern for "(B)" to "(F)", "(X)",
                // "(Y)" and "(M)".
                case 30:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(A)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(A)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";

                        OnMemory("[STO_A]");
                    }
                    else result = "-";
                    break;
                // Key 31: shift outside edit mode calls DrawDegreeThapPhan and leaves the switch.
                // Shift while editing falls through to the checks below with shift already
                // cleared, so it acts like an unshifted press and gives "[degree]" unless alpha,
                // RCL or STO is pending.
                case 31:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Status.Edit)
                        {
                            outScreenComp.DrawDegreeThapPhan();
                            result = "";
                            break;
                        }
                    }
                    if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(B)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(B)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        OnMemory("[STO_B]");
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
                    // Key 32: shift toggles Hyp but leaves shift set, so a following key 33, 34 or
                    // 35 sees both flags and returns the inverse hyperbolic token. A plain press
                    // toggles Hyp alone. ButtonClick does not clear Hyp after this key.
                    if (Memory.Status.shift)
                    {
                        Memory.Status.Hyp = !Memory.Status.Hyp;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(C)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(C)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        OnMemory("[STO_C]");
                    }
                    else
                    {
                        Memory.Status.Hyp = !Memory.Status.Hyp;
                        result = "";
                    }
                    break;
                // Key 33: Hyp takes priority over every other flag and is used up. With shift also
                // set, the result is "[arcsinh]"; otherwise it is "[sinh]". Without Hyp, shift
                // gives "[arcsin]" and a plain press gives "[sin]".
                case 33:
                    if (Memory.Status.Hyp)
                    {
                        Memory.Status.Hyp = false;
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[arcsinh]";
                        }
                        else result = "[sinh]";
                    }
                    else if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arcsin]";

                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(D)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(D)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        OnMemory("[STO_D]");
                    }
                    else result = "[sin]";
                    break;
                // Key 34 mirrors key 33 for the cosine tokens, with "(E)" under alpha.
                case 34:
                    if (Memory.Status.Hyp)
                    {
                        Memory.Status.Hyp = false;
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[arccosh]";
                        }
                        else result = "[cosh]";
                    }
                    else if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arccos]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(E)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(E)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        OnMemory("[STO_E]");
                    }
                    else result = "[cos]";
                    break;
                // Key 35 mirrors key 33 for the tangent tokens, with "(F)" under alpha.
                case 35:
                    if (Memory.Status.Hyp)
                    {
                        Memory.Status.Hyp = false;
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[arctanh]";
                        }
                        else result = "[tanh]";
                    }
                    else if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[arctan]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(F)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(F)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        OnMemory("[STO_F]");
                    }
                    else result = "[tan]";
                    break;
                // Key 42 gives "(" only on a plain press; every other state just cancels its flag.
                case 42:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "(";
                    break;
                // Key 43 gives ")" plainly, with the "(X)" name under alpha, RCL and STO.
                case 43:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(X)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(X)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                        OnMemory("[STO_X]");
                    }
                    else result = ")";
                    break;
                // Key 44 gives ";" with shift and "," plainly, with the "(Y)" name under alpha,
                // RCL and STO.
                case 44:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = ";";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(Y)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(Y)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        OnMemory("[STO_Y]");
                        result = "";
                    }
                    else result = ",";
                    break;
                // Key 45: shift and a plain press both act through OnMemory, which appends "[M-]"
                // or "[M+]" and evaluates at once, so no token is returned.
                case 45://m
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        OnMemory("[M-]");
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "(M)";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        OnRCL("(M)");
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        OnMemory("[STO_M]");
                        result = "";
                    }
                    else
                    {
                        OnMemory("[M+]");
                        result = "";
                    }
                    break;
                // Keys 50 to 52, 60 to 62 and 70 to 72 give their digit on a plain press and an
                // angle-bracketed token such as "<M>" with shift. Alpha, RCL and STO only cancel
                // the flag.
                case 50://7
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<M>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "7";
                    break;
                case 51://8
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<G>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "8";
                    break;
                case 52://9
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<T>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "9";
                    break;
                case 60://4
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<micro>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "4";
                    break;
                case 61://5
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<m>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "5";
                    break;
                case 62://6
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<k>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "6";
                    break;
                // Key 63 gives "[P]" with shift and the operator "[x]" plainly, preceded by
                // "(Ans)" outside edit mode.
                case 63:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[P]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[x]";
                    }
                    else result = "[x]";
                    break;
                // Key 64 gives "[C]" with shift and "[:]" plainly, with the same "(Ans)" rule.
                case 64:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[C]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[:]";
                    }
                    else result = "[:]";
                    break;
                case 70://1
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<f>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "1";
                    break;
                case 71://2
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<p>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "2";
                    break;
                case 72://3
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "<n>";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "3";
                    break;
                // Key 73 gives "[Pol(]" with shift. A plain press outside edit mode gives "(Ans)"
                // and "[+]", unless the last evaluation set isPercentAdd.
                case 73:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Pol(]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (!Status.Edit && isPercentAdd)
                    {
                        // Percent path: OnLeft reopens the last entry with the cursor at its end,
                        // On53 calls removeInputString, and OnPercent("[%+]") appends and
                        // evaluates at once, so result stays empty.
                        OnLeft();
                        On53();
                        OnPercent("[%+]");
                        result = "";
                    }
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[+]";
                    }
                    else result = "[+]";
                    break;
                // Key 74 mirrors key 73, with "[Rec(]", "[-]" and "[%-]".
                case 74:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Rec(]";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else if (!Status.Edit && isPercentAdd)
                    {
                        OnLeft();
                        On53();
                        OnPercent("[%-]");
                        result = "";
                    }
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[-]";
                    }
                    else result = "[-]";
                    break;
                // Key 80 gives "0" only on a plain press.
                case 80://0
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "0";
                    break;

                // Key 81 gives "(Rand)" with shift and "." plainly.
                case 81:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "(Rand)";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = ".";
                    break;
                // Key 82 gives "(pi)" with shift and "E" plainly.
                case 82:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "(pi)";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "E";
                    break;
                // Key 83 opens DRG with shift and gives "(Ans)" plainly; the plain case returns no
                // operator in st.
                case 83:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        OnDRG();
                        result = "";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "(Ans)";
                    break;
                // Key 84 yields "%" with shift. ButtonClick sends 84 to On84, not to OnXX.
                case 84://=
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "%";
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
                    }
                    else if (Memory.Status.RCL)
                    {
                        Memory.Status.RCL = false;
                        result = "";
                    }
                    else if (Memory.Status.STO)
                    {
                        Memory.Status.STO = false;
                        result = "";
                    }
                    else result = "";
                    break;
            }
        }
        #endregion
        #region ButtonClick
        /// <summary>
        /// Entry point for Comp mode key presses, hooked to Form1.OnButtonClick through
        /// Screen.ClickHandler. The sender is a string whose text after the first character is the
        /// key number. Keys with a named handler go to that handler, and every other number goes to
        /// OnXX.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException when sender is not a string.
            string indicate = (string)sender;
            string ss = indicate.Substring(1);
            // Convert.ToInt32 throws FormatException when the text after the first character is
            // not a number.
            int mBtn = Convert.ToInt32(ss);
            switch (mBtn)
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
                    OnOn();
                    break;
                case 13:
                    On13();
                    break;
                case 40:
                    On40();
                    break;
                case 41:
                    On41();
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
                    OnXX(mBtn);
                    break;
            }

            // Hyp lasts for one key: it is cleared after any key other than 0 and 32. So pressing
            // 32, then 0, then 33 still reaches the Hyp branch of key 33 with shift set and yields
            // "[arcsinh]".
            if (Memory.Status.Hyp && mBtn != 0 && mBtn != 32)
            {
                Memory.Status.Hyp = false;
            }
        }
        #endregion
    }
}
