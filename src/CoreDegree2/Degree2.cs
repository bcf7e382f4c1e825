/*
 * Runs the key handling for the Degree2 mode. ButtonClick turns each key ID into a handler call,
 * and most handlers read and clear the shared modifier flags in Status (shift, alpha, RCL, STO,
 * Edit) before acting. Typed tokens reach DymMemoryDegree2 through changeButtonToString and OnXX.
 * On84 evaluates them with Eval and hands the Fraction to degree2Status, whose position and value
 * are drawn by DrawTenBien and outScreenDegree2. Menus and error boxes take over the keys by
 * swapping Screen.ClickHandler on Form1.OnButtonClick, and their OnReturn handlers restore state
 * and redraw. SubModeOnReturn either stays in this mode or tears it down and sets up another
 * core's screen, memory and input buffers.
 */
using System;
using System.Windows.Forms;
using MIVIREX.Menu;
using MIVIREX.CoreDegree2.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.IO;
using MIVIREX.Config;
using MIVIREX.Memory;
using MIVIREX.Exceptions;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.CoreDegree2
{
    /// <summary>
    /// Every member is static, so there is only one Degree2 state at a time. Init or OnOn must run
    /// first, because they create the objects the handlers use.
    /// </summary>
    class Degree2
    {
        /// <summary>
        /// Holds Status.Edit as it was just before the DRG, Conv, Const, Mode1 or Degree2ChooseCLR
        /// screen opens, and those screens' return handlers write it back into Status.Edit. There
        /// is only one slot, so a second save made before the first return replaces the first.
        /// </summary>
        private static bool Edit;
        
        /// <summary>
        /// Backing field for StatusDisp. Write it only through the property, so the dispP panel
        /// stays in step with it.
        /// </summary>
        private static bool mStatusDisp;
        /// <summary>
        /// The setter stores the flag and shows or hides OutScreen.dispP in the same step. OnLeft
        /// and OnRight do nothing while it is true, and Init sets it to false.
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
        /// Init creates it, and many handlers below dereference it without a null check, so Init
        /// has to run before any key is handled.
        /// </summary>
        public static OutScreenDegree2 outScreenDegree2;
        /// <summary>
        /// Tracks the current position, its value and the arrow and result flags. Init and ClearMem
        /// replace it with a fresh instance, which drops every stored position and value.
        /// </summary>
        public static Degree2Status degree2Status;
        /// <summary>
        /// Draws the label for position name as an 11-cell row on ScreenDegree2 and a fixed 11-cell
        /// row on OutScreen. It then shows degree2Status's current value and the up/down arrows. It
        /// first zeroes both input counters, so any typed but unevaluated input is dropped, and
        /// callers use it to leave or reset editing.
        /// </summary>
        private static void DrawTenBien(Degree2Position name)
        {
            // Both counters go to zero before drawing. Nothing typed survives a call, even though
            // Status.Edit itself is not changed here.
            DymMemoryDegree2.posInput = 0;
            DymMemoryDegree2.totalInput = 0;
            // The cursor timer is switched off while both rows are written and switched back on at
            // the end of the block.
            Screen.timerCursor.Enabled = false;
            {
                int x;
                int[] aSt03;
                // x1 and x2 put their distinguishing code in cell 1 after a fixed code in cell 0.
                // Every other position puts its code in cell 0.
                if (name != Degree2Position.x1 && name != Degree2Position.x2)
                {
                    x=0;
                    if (name >= Degree2Position.a && name <= Degree2Position.c)
                    {
                        // For a, b, c, and any value whose enum number lies between them, cell 0
                        // is the enum value plus 0x2f. Positions next to each other in the enum
                        // therefore get codes next to each other.
                        x = (int)name + 0x2f;
                        aSt03 = new int[] {0x00, 0x70, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f};
                        aSt03[0] = x;
                        ScreenDegree2.DrawString(aSt03, 0xb);
                        aSt03 = new int[] {0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x89};
                        OutScreen.DrawString(aSt03, 0xb);
                    }
                    else
                    {
                        // Only Degree2Position.x sets a code here. Any other position that is
                        // outside a..c and is neither x1 nor x2 leaves x at 0 in cell 0.
                        if (name == Degree2Position.x) x = 0x46;
                        aSt03 = new int[] {0x00, 0x6e, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f};
                        aSt03[0] = x;
                        ScreenDegree2.DrawString(aSt03, 0xb);
                        aSt03 = new int[] {0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x89};
                        OutScreen.DrawString(aSt03, 0xb);
                    }
                }
                else
                {
                    x=0;
                    // x1 and x2 differ only in the code written to cell 1. Cell 0 keeps the same
                    // 0x46 that x uses above.
                    if (name == Degree2Position.x1) x = 0x63;
                    else x = 0x64;
                    aSt03 = new int[] {0x46, 0x00, 0x6e, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f, 0x7f};
                    aSt03[1] = x;
                    ScreenDegree2.DrawString(aSt03, 0xb);
                    aSt03 = new int[] {0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x88, 0x89};
                    OutScreen.DrawString(aSt03, 0xb);
                }
            }
            // The timer is re-enabled only after both DrawString calls have finished.
            Screen.timerCursor.Enabled = true;
            // The value is drawn after the label, so it belongs to the position just drawn. The
            // arrows follow padUp and padDown of the current status.
            outScreenDegree2.Draw(degree2Status.popValue);
            ScreenDegree2.UpP.Visible = degree2Status.padUp;
            ScreenDegree2.DownP.Visible = degree2Status.padDown;
        }
        /// <summary>
        /// Enters this mode. It records the mode in SystemMemory, builds a fresh status and output
        /// screen, hooks the cursor timer, hides dispP through StatusDisp and draws the starting
        /// position. Any earlier degree2Status values are discarded here.
        /// </summary>
        public static void Init()
        {
            SystemMemory.modeStatus = ModeStatus.Degree2;
            degree2Status = new Degree2Status();
            outScreenDegree2 = new OutScreenDegree2();
            // Adds one subscription on each call. OnOn removes one just before calling Init, so a
            // power-on keeps a single handler rather than stacking them.
            ScreenDegree2.timerCursor.Tick += new EventHandler(ScreenDegree2.timerCursor_Tick);
            // Going through the property also hides OutScreen.dispP.
            StatusDisp = false;
            // DrawTenBien also zeroes the input counters, so the mode starts with an empty buffer.
            DrawTenBien(degree2Status.popPosition);
            Screen.eqnP.Visible = true;
            // 322 is also the code that SubModeOnReturn handles by staying in this mode and
            // redrawing.
            Configure.InputMode = 322;
            Configure.CmplxDS = Configure.CmplxDS;
        }
        /// <summary>
        /// Zeroes the nine named stores, the shared StaMemory and Ans, and resets degree2Status,
        /// and only then opens the Degree2MemClear screen. The clearing has already happened by the
        /// time that screen shows. Its return only decides whether On54 redraws.
        /// </summary>
        public static void ClearMem()
        {
            // A to F, X, Y and M are set to Fraction.num0 one at a time. A new named store would
            // need its own line here.
            InternalProcess.StaMemoryDegree2.A = Fraction.num0;
            InternalProcess.StaMemoryDegree2.B = Fraction.num0;
            InternalProcess.StaMemoryDegree2.C = Fraction.num0;
            InternalProcess.StaMemoryDegree2.D = Fraction.num0;
            InternalProcess.StaMemoryDegree2.E = Fraction.num0;
            InternalProcess.StaMemoryDegree2.F = Fraction.num0;
            InternalProcess.StaMemoryDegree2.X = Fraction.num0;
            InternalProcess.StaMemoryDegree2.Y = Fraction.num0;
            InternalProcess.StaMemoryDegree2.M = Fraction.num0;
            Memory.StaMemory.clearMemory();
            // Ans is zeroed separately from StaMemory.clearMemory.
            InternalProcess.StaMemoryDegree2.Ans = Fraction.num0;
            // A fresh status puts the position and stored values back to their initial state.
            // outScreenDegree2 is kept as it is.
            degree2Status = new Degree2Status();
            // The current handler is passed to the screen's constructor and then detached using
            // the same delegate that Screen.ClickHandler still holds. If the field were
            // overwritten first, the old handler would stay attached to Form1.OnButtonClick and
            // both would receive keys.
            Degree2MemClear degree2MemClear1 = new Degree2MemClear(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(degree2MemClear1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            // The return callback is wired after the swap. It decides only whether to redraw.
            degree2MemClear1.OnReturn += new EventHandler(degree2MemClear_OnReturn);
        }
        /// <summary>
        /// Only a result of 0 redraws through On54. Any other value returns and leaves the screen
        /// as the clear screen left it.
        /// </summary>
        private static void degree2MemClear_OnReturn(object sender, EventArgs e)
        {
            Degree2MemClear degree2MemClear1 = (Degree2MemClear)sender;
            int result = degree2MemClear1.result;
            if (result != 0) return;
            On54();
        }
        /// <summary>
        /// Saves Status.Edit into Edit, then gives the keys to the DRG menu with the same detach,
        /// replace and attach order as ClearMem.
        /// </summary>
        public static void OnDRG()
        {
            Edit = Status.Edit;
            Menu.DRG dRG1 = new Menu.DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(dRG1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            dRG1.OnReturn += new EventHandler(dRG_OnReturn);
        }
        /// <summary>
        /// Status.Edit is restored first, so On54 and the inserts below see the edit state from
        /// before the menu. Result 0 redraws the position with a zero value. 11, 12 and 13 insert
        /// [fDeg], [fRad] or [fGra] at the cursor. Any other result only restores Edit.
        /// </summary>
        private static void dRG_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            Menu.DRG dRG1 = (Menu.DRG)sender;
            switch (dRG1.result)
            {
                case 0:
                    On54();
                    // Drawn after On54, so this zero replaces the value On54 just drew.
                    outScreenDegree2.Draw(CmplxNumber.num0);
                    break;
                case 11:
                    // The token is inserted at the current cursor, and refresh redraws the output
                    // to match.
                    DymMemoryDegree2.addInputString("[fDeg]");
                    outScreenDegree2.refresh();
                    break;
                case 12:
                    DymMemoryDegree2.addInputString("[fRad]");
                    outScreenDegree2.refresh();
                    break;
                case 13:
                    DymMemoryDegree2.addInputString("[fGra]");
                    outScreenDegree2.refresh();
                    break;
            }
        }
        /// <summary>
        /// Writes a fixed 11-cell row to OutScreen, the same 0xb length that DrawTenBien uses.
        /// </summary>
        public static void ClearMode()
        {
             int[] aSt03 = new int[] {0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x89};
            OutScreen.DrawString(aSt03, 11);
        }
        /// <summary>
        /// Runs the clear named by a token: [All] clears memories and the mode row, [MCL] only
        /// memories, and [Mode] only the row. Any other string clears nothing but still reaches the
        /// workspace reset below. In every case the input buffer is emptied and editing ends.
        /// </summary>
        public static void OnCLR(string st)
        {
            if (st == "[All]")
            {
                // ClearMem opens its own screen and swaps the key handler, so that screen is
                // already active while ClearMode and the reset below run.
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
            // The workspace is renewed and both counters zeroed for every token, recognised or
            // not.
            DymMemoryDegree2.newWorkSpace();
            DymMemoryDegree2.totalInput = 0;
            DymMemoryDegree2.posInput = 0;
            // Editing ends, so the next execute key advances the position instead of evaluating.
            Status.Edit = false;
        }
        /// <summary>
        /// An empty token is ignored. Otherwise the token is appended at the cursor and On84 runs
        /// at once, exactly as if the execute key had been pressed.
        /// </summary>
        public static void OnMemory(string token)
        {
            if (token == "") return;
            DymMemoryDegree2.addInputString(token);
            On84();
        }
        /// <summary>
        /// Moves degree2Status one step forward and redraws it. If the step throws MathError, a
        /// math-error box takes over the keys and msg_OnReturn_movenext decides what follows.
        /// </summary>
        public static void moveNext()
        {
            try
            {
                // moveDown runs before anything is drawn, so after a MathError the screen still
                // shows the previous position.
                degree2Status.moveDown();
                DrawTenBien(degree2Status.popPosition);
                outScreenDegree2.Draw(degree2Status.popValue);
            }
            catch (MathError)
            {
                // The box gets the current handler, then the same detach, replace and attach order
                // used for menus follows. MsgType.MathError picks the message, and false is passed
                // through to the box.
                Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_movenext);
            }
        }
        /// <summary>
        /// Result 1 restarts degree2Status and redraws from the start. Results 2 and 3 return to
        /// editing with the input screen and input array redrawn and a zero value shown. Any other
        /// result does nothing.
        /// </summary>
        private static void msg_OnReturn_movenext(object sender, EventArgs e)
        {
            Menu.MsgBox msg = (Menu.MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    // restart runs before On54, so On54 walks the reset status rather than the one
                    // that failed.
                    degree2Status.restart();
                    On54();
                    // The OnChange handler is called directly with placeholder arguments to force
                    // the input array to redraw.
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    ScreenDegree2.UpP.Visible = degree2Status.padUp;
                    ScreenDegree2.DownP.Visible = degree2Status.padDown;
                    break;
                case 2:
                case 3:
                    // Editing is switched back on before the input screen is redrawn, so the
                    // redraw shows the buffer being edited.
                    Status.Edit = true;
                    ScreenDegree2.inputScreenDegree2_OnChange(new Object(), new EventArgs());
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    outScreenDegree2.Draw(CmplxNumber.num0);
                    break;
            }
        }
        /// <summary>
        /// Modifier order is shift, then alpha, then RCL, then STO, and only the first set flag is
        /// cleared. Shift opens the Conv menu. Alpha, RCL or STO are just cancelled. With no
        /// modifier the Const menu opens. Edit is saved before either menu takes the keys.
        /// </summary>
        public static void On13()
        {
            if (Status.shift)
            {
                Status.shift = false;
                // Saved before the handler swap so conv1_OnReturn can restore it.
                Edit = Status.Edit;
                Conv conv1 = new Conv(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(conv1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                conv1.OnReturn += new EventHandler(conv1_OnReturn);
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
            {
                Edit = Status.Edit;
                Menu.Const const1 = new Menu.Const(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(const1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                const1.OnReturn += new EventHandler(const1_OnReturn);
            }
        }
        /// <summary>
        /// Restores Status.Edit, then inserts the menu's stResult at the cursor and refreshes the
        /// output.
        /// </summary>
        private static void conv1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            Conv conv1 = (Conv)sender;
            DymMemoryDegree2.addInputString(conv1.stResult);
            outScreenDegree2.refresh();
        }
        /// <summary>
        /// Same as conv1_OnReturn, but reads stResult from the Const menu.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            Menu.Const const1 = (Menu.Const)sender;
            DymMemoryDegree2.addInputString(const1.stResult);
            outScreenDegree2.refresh();
        }
        /// <summary>
        /// Does nothing unless Status.On is set. Alpha is only cancelled. With shift, STO toggles
        /// and RCL is cleared. Without shift, STO is cleared and RCL toggles, so at most one of
        /// them stays set. Example: shift then this key sets STO; pressing the key again without
        /// shift clears STO and sets RCL.
        /// </summary>
        public static void On40()
        {
            if (!Status.On) return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else if (Status.shift)
            {
                Status.shift = false;
                // Shift is cleared first, so the toggle applies once per shifted press.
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
        /// Ignored while editing. Alpha is cancelled. Shift calls DrawEngUp. With no modifier it
        /// calls DrawEngDown.
        /// </summary>
        public static void On41()
        {
            if (Status.Edit) return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else if (Status.shift)
            {
                Status.shift = false;
                outScreenDegree2.DrawEngUp();
            }
            else
                outScreenDegree2.DrawEngDown();
        }
        /// <summary>
        /// Does nothing unless Status.On is set. Shift toggles Insert, alpha is cancelled, and with
        /// no modifier one token is removed from the input.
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
            else
            {
                DymMemoryDegree2.removeInputString();
                // When the last token is gone, DrawTenBien redraws the current position's label,
                // value and arrows. It also sets both counters to 0, which they already are here.
                if (DymMemoryDegree2.totalInput == 0)
                    DrawTenBien(degree2Status.popPosition);
            }
        }
        /// <summary>
        /// While editing, only DrawTenBien runs: the typed input is dropped but Status.Edit stays
        /// as it is. Otherwise the status is walked back to a start point and redrawn.
        /// </summary>
        public static void On54()
        {
            if (Status.Edit)
                DrawTenBien(degree2Status.popPosition);
            else
            {
                try
                {
                    // With a result showing, moveDown repeats until isShowResult turns false.
                    // Without one, moveUpLightly repeats until the position is a. Each loop ends
                    // only when degree2Status reports that state.
                    if (degree2Status.isShowResult)
                    {
                        while (degree2Status.isShowResult)
                            degree2Status.moveDown();
                    }
                    else
                    {
                        while (degree2Status.popPosition != Degree2Position.a)
                            degree2Status.moveUpLightly();
                    }
                    // The label, then the value, are drawn only after the walk has finished, so
                    // intermediate positions are never shown.
                    DrawTenBien(degree2Status.popPosition);
                    outScreenDegree2.Draw(degree2Status.popValue);
                }
                catch (MathError)
                {
                    // Uses the same return handler as moveNext, so result 1 there also restarts
                    // degree2Status.
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_movenext);
                }
            }
        }
        /// <summary>
        /// Does nothing unless Status.On is set. Toggles shift and clears alpha, so after this key
        /// alpha is never set.
        /// </summary>
        public static void OnShift()
        {
            if (!Status.On) return;
            Status.shift = !Status.shift;
            if (Status.alpha)
                Status.alpha = false;
        }
        /// <summary>
        /// Does nothing unless Status.On is set. Toggles alpha and clears shift, the mirror of
        /// OnShift.
        /// </summary>
        public static void OnAlpha()
        {
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }
        /// <summary>
        /// Ignored while StatusDisp is true or Status.On is false. Outside editing, the current
        /// value is popped back into the input buffer, the cursor goes to the end and editing
        /// starts. While editing, the cursor moves one token left unless it is already at 0.
        /// </summary>
        public static void OnLeft()
        {
            if (StatusDisp) return;
            if (!Status.On) return;
            if (!Status.Edit)
            {
                Fraction result = Fraction.num0;
                // pop fills inputStringDegree2, totalInput and DisplayDo through the ref
                // arguments. The local result is not read afterwards.
                DymMemoryDegree2.inputArrayDegree2.pop(ref DymMemoryDegree2.inputStringDegree2, ref result, ref DymMemoryDegree2.totalInput, ref StaMemoryDegree2.DisplayDo);
                // The buffer cursor and the screen cursor are both set to the end, so they agree
                // with each other.
                DymMemoryDegree2.posInput = DymMemoryDegree2.totalInput;
                ScreenDegree2.inputScreenDegree2.posCursor = ScreenDegree2.inputScreenDegree2.n;
                ScreenDegree2.inputScreenDegree2.refreshAdd();
                // Editing is set before the Eng branch, so the nested calls below take the
                // cursor-moving branch.
                Status.Edit = true;
                // With Configure.Eng set, the two nested calls run with editing already on.
                // Starting from posInput equal to totalInput, left steps back one and right steps
                // forward one, so the cursor ends at the end again when totalInput is above 0.
                // With an empty buffer, neither call moves it.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryDegree2.posInput > 0)
            {
                // The buffer position and the screen cursor move together. posInput never goes
                // below 0.
                DymMemoryDegree2.posInput--;
                ScreenDegree2.inputScreenDegree2.moveLeft();
            }
        }
        /// <summary>
        /// Mirror of OnLeft. Entering editing puts the cursor at 0, and while editing the cursor
        /// moves right as long as it is below totalInput.
        /// </summary>
        public static void OnRight()
        {
            if (StatusDisp) return;
            if (!Status.On) return;
            if (!Status.Edit)
            {
                Fraction result = Fraction.num0;
                DymMemoryDegree2.inputArrayDegree2.pop(ref DymMemoryDegree2.inputStringDegree2, ref result, ref DymMemoryDegree2.totalInput, ref StaMemoryDegree2.DisplayDo);
                // Both cursors start at the first token.
                DymMemoryDegree2.posInput = 0;
                ScreenDegree2.inputScreenDegree2.posCursor = 0;
                ScreenDegree2.inputScreenDegree2.refreshAdd();
                Status.Edit = true;
                // Here the nested calls start from posInput 0. Left does nothing, and right moves
                // the cursor to 1 when totalInput is above 0.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryDegree2.posInput < DymMemoryDegree2.totalInput)
            {
                // The upper bound is totalInput, so the cursor can rest just after the last token.
                DymMemoryDegree2.posInput++;
                ScreenDegree2.inputScreenDegree2.moveRight();
            }
        }
        /// <summary>
        /// Ignored while editing. Moves one position up with moveUpLightly and redraws through
        /// DrawTenBien, which also zeroes the input counters.
        /// </summary>
        public static void OnUp()
        {
            if (Status.Edit) return;
            degree2Status.moveUpLightly();
            DrawTenBien(degree2Status.popPosition);
        }
        /// <summary>
        /// Same as OnUp, but moves one position down with moveDownLightly.
        /// </summary>
        public static void OnDown()
        {
            if (Status.Edit) return;
            degree2Status.moveDownLightly();
            DrawTenBien(degree2Status.popPosition);
        }
        /// <summary>
        /// The execute key. Branches are tried in this order: shift outside editing, a result on
        /// show, any other non-editing state, then editing with neither alpha nor shift set. While
        /// editing with alpha or shift set, nothing happens and the flags stay set.
        /// </summary>
        public static void On84()
        {
            // Does nothing unless Status.On is set.
            if (!Status.On) return;
            if (!Status.Edit && Status.shift)
            {
                Status.shift = false;
                if (degree2Status.isShowResult)
                {
                    // && binds tighter than ||, so this reads (CmplxDS && isNghiemAo) || !CmplxDS.
                    // It is true unless CmplxDS is set and isNghiemAo is false. Example: CmplxDS
                    // true and isNghiemAo false give false, so DrawReIm is skipped.
                    if (Configure.CmplxDS && degree2Status.isNghiemAo || !Configure.CmplxDS)
                        outScreenDegree2.DrawReIm();
                }
            }
            else if (degree2Status.isShowResult)
            {
                // If the buffer still holds a clear command, OnCLR runs with the first token as
                // its name, for example [MCL]. Otherwise the next result is shown.
                if (Eval.findCLR(DymMemoryDegree2.inputStringDegree2, DymMemoryDegree2.totalInput))
                {
                    OnCLR(DymMemoryDegree2.inputStringDegree2[0]);
                }
                else
                    moveNext();
            }
            else if (!Status.Edit)
            {
                // Outside editing the key only advances the position. Nothing is evaluated.
                moveNext();
            }
            else if (!Status.alpha && !Status.shift)
            {
                try
                {
                    // A clear command is run instead of evaluated, and the method returns at once.
                    // The counter reset and moveNext below are skipped because OnCLR does its own
                    // reset.
                    if (Eval.findCLR(DymMemoryDegree2.inputStringDegree2, DymMemoryDegree2.totalInput))
                    {
                        OnCLR(DymMemoryDegree2.inputStringDegree2[0]);
                        return;
                    }
                    else
                    {
                        // EvalString receives the token array and totalInput. store gives the
                        // resulting Fraction to degree2Status for the current position.
                        Fraction result = Eval.EvalString(DymMemoryDegree2.inputStringDegree2, DymMemoryDegree2.totalInput);
                        degree2Status.store(result);
                    }
                }
                catch (MathError)
                {
                    // Each failure opens a message box and returns before the counters are reset,
                    // so the typed input is still in the buffer when msg_OnReturn_84 chooses to
                    // resume editing. MathError and OverflowException show a math error.
                    // SyntaxError and any other exception show a syntax error.
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (SyntaxError)
                {
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
                {
                    // OverflowException gets the math-error message, not the syntax one.
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    // The bare catch comes last, so it only receives exceptions that none of the
                    // clauses above matched.
                    Menu.MsgBox msg = new Menu.MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                // Reached only after a successful store. The buffer is emptied, editing ends and
                // moveNext advances to the next position.
                DymMemoryDegree2.totalInput = 0;
                DymMemoryDegree2.posInput = 0;
                Status.Edit = false;
                moveNext();
            }
        }
        /// <summary>
        /// Same as msg_OnReturn_movenext, except that result 1 does not restart degree2Status. The
        /// stored values and position survive, and On54 redraws from there.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            Menu.MsgBox msg = (Menu.MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    // No restart here, so On54 walks back from the current state.
                    On54();
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    ScreenDegree2.UpP.Visible = degree2Status.padUp;
                    ScreenDegree2.DownP.Visible = degree2Status.padDown;
                    break;
                case 2:
                case 3:
                    // Editing resumes on the buffer that failed to evaluate. On84 left it in
                    // place.
                    Status.Edit = true;
                    ScreenDegree2.inputScreenDegree2_OnChange(new Object(), new EventArgs());
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    outScreenDegree2.Draw(CmplxNumber.num0);
                    break;
            }
        }
        /// <summary>
        /// Inserts the token for an ordinary key. When a key under Edit false yields both "(Ans)"
        /// and an operator, "(Ans)" is inserted first and then the operator in st.
        /// </summary>
        public static void OnXX(int btnID)
        {
            // changeButtonToString can also act on its own instead of returning tokens, for
            // example by opening the DRG menu or drawing on the output screen. An empty string
            // from either output skips its insert.
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemoryDegree2.addInputString(result);
            }
            if (st != "")
            {
                // st is only ever set together with result, so this second insert follows the
                // first.
                DymMemoryDegree2.addInputString(st);
            }
        }
        /// <summary>
        /// Cancels every modifier and builds a fresh input array with its OnChange hooked to the
        /// screen. It also creates a new 79-slot token buffer with zero counters, starts in
        /// editing, rebuilds the screen and then runs Init.
        /// </summary>
        public static void OnOn()
        {
            if (Status.shift) Status.shift = false;
            if (Status.alpha) Status.alpha = false;
            if (Status.Hyp) Status.Hyp = false;

            if (Status.RCL) Status.RCL = false;
            if (Status.STO) Status.STO = false;

            // The previous array is replaced, not cleared. The new one needs its own OnChange
            // subscription, which the next line adds.
            DymMemoryDegree2.inputArrayDegree2 = new InputArrayDegree2();
            DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(ScreenDegree2.inputArrayDegree2_OnChange);

            // The buffer holds 79 token slots. Every mode set up in SubModeOnReturn uses the same
            // size.
            DymMemoryDegree2.inputStringDegree2 = new string[79];
            DymMemoryDegree2.totalInput = 0;
            DymMemoryDegree2.posInput = 0;
            // Editing is on before Init, so Init's DrawTenBien runs with the fresh buffer in edit
            // state.
            Status.Edit = true;

            ScreenDegree2.InitScreen();
            ScreenDegree2.inputScreenDegree2.reNew();
            // Removes one earlier tick subscription, so the one Init adds next is not doubled.
            ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
            Init();
        }
        
        /// <summary>
        /// Clears alpha, Hyp, RCL and STO, but leaves shift alone so it can choose the menu:
        /// shifted opens Degree2ChooseCLR, plain opens Mode1. Indicators are hidden and
        /// Configure.sleep runs first. Both return handlers call Configure.wakeup.
        /// </summary>
        public static void OnMode()
        {
            Status.alpha = false;
            Status.Hyp = false;
            Status.RCL = false;
            Status.STO = false;

            // These panels stay hidden while the menu is up. The return paths show eqnP again.
            ScreenDegree2.eqnP.Visible = false;
            outScreenDegree2.angleP.Visible = false;
            outScreenDegree2.iP.Visible = false;
            outScreenDegree2.riP.Visible = false;

            Configure.sleep();

            if (Status.shift)
            {
                Status.shift = false;
                // Saved before the swap, so compChooseCLR_OnReturn and SubModeOnReturn can restore
                // it.
                Edit = Status.Edit;
                Degree2ChooseCLR degree2ChooseCLR = new Degree2ChooseCLR(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(degree2ChooseCLR.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                degree2ChooseCLR.OnReturn += new EventHandler(compChooseCLR_OnReturn);
            }
            else
            {
                Edit = Status.Edit;
                Mode1 mode1 = new Mode1(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode1.OnReturn += new EventHandler(Mode1_OnReturn);
            }
        }
        /// <summary>
        /// Shows eqnP, wakes Configure and restores Edit. Result 0 redraws with a zero value. 11,
        /// 12 and 13 insert [MCL], [Mode] or [All], the same tokens OnCLR compares against when
        /// On84 passes it the first buffered token.
        /// </summary>
        private static void compChooseCLR_OnReturn(object sender, EventArgs e)
        {
            ScreenDegree2.eqnP.Visible = true;
            Configure.wakeup();
            Status.Edit = Edit;
            Degree2ChooseCLR degree2ChooseCLR = (Degree2ChooseCLR)sender;
            switch (degree2ChooseCLR.result)
            {
                case 0:
                    On54();
                     outScreenDegree2.Draw(CmplxNumber.num0);
                    break;
                case 11:
                    DymMemoryDegree2.addInputString("[MCL]");
                     outScreenDegree2.refresh();
                    break;
                case 12:
                    DymMemoryDegree2.addInputString("[Mode]");
                     outScreenDegree2.refresh();
                    break;
                case 13:
                    DymMemoryDegree2.addInputString("[All]");
                     outScreenDegree2.refresh();
                    break;
            }
        }

        /// <summary>
        /// Removes this mode's visible state before another core takes over: wakes Configure and
        /// hides the rth, eqn, ri, i and angle panels. It does not touch the input buffers or the
        /// key handler. SubModeOnReturn does that after calling it.
        /// </summary>
        public static void destroy()
        {
            Configure.wakeup();
            Screen.rthP.Visible = false;
            ScreenDegree2.eqnP.Visible = false;
            outScreenDegree2.riP.Visible = false;
            outScreenDegree2.iP.Visible = false;
            outScreenDegree2.angleP.Visible = false;
        }
        /// <summary>
        /// Wakes Configure, shows eqnP again and passes the menu's result code to SubModeOnReturn.
        /// </summary>
        public static void Mode1_OnReturn(object sender, EventArgs e)
        {
            Configure.wakeup();
            ScreenDegree2.eqnP.Visible = true;
            Mode1 mode1 = (Mode1)sender;
            SubModeOnReturn(mode1.result);
        }
        /// <summary>
        /// Acts on the code chosen in the mode menu. 0 restores Edit and redraws, and 1 runs On54.
        /// 41 to 43 set Configure.Mode to 1 to 3. 51 to 53 and 610 to 641 only restore and redraw,
        /// and 322 stays in this mode. The remaining listed codes leave for another core. Unlisted
        /// codes do nothing, and then Status.Edit is not restored from Edit.
        /// </summary>
        public static void SubModeOnReturn(int result)
        {
            switch (result)
            {
                // Restores the saved edit state, then redraws the input array, the position label
                // and the arrows, leaving things as they were before the menu.
                case 0:
                    Status.Edit = Edit;
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(degree2Status.popPosition);
                    ScreenDegree2.UpP.Visible = degree2Status.padUp;
                    ScreenDegree2.DownP.Visible = degree2Status.padDown;
                    break;
                case 1:
                    On54();
                    break;
                // Every mode switch follows the same order. destroy runs first and this mode's
                // tick handler is dropped. The key handler then points at the target core's static
                // ButtonClick. After that come its screen, static memory, input array with
                // OnChange, an empty 79-slot buffer, zero counters and editing on, its input
                // screen is renewed, and its Init runs last.
                case 11:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    // The removal uses the delegate still held in Screen.ClickHandler, whichever
                    // menu or mode set it, before the field is replaced.
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreComp.Comp.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreComp.ScreenComp.InitScreen();
                    CoreComp.InternalProcess.StaMemoryComp.Init();
                    CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                    CoreComp.DymMemoryComp.inputArrayComp.OnChange += new EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);

                    CoreComp.DymMemoryComp.inputStringComp = new string[79];
                    CoreComp.DymMemoryComp.totalInput = 0;
                    CoreComp.DymMemoryComp.posInput = 0;
                    Status.Edit = true;
                    CoreComp.ScreenComp.inputScreenComp.reNew();
                    CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreComp.Comp.Init();
                    break;
                case 12:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreCMPLX.Cmplx.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreCMPLX.ScreenCmplx.InitScreen();
                    CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new CoreCMPLX.InputArrayCmplx();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange);

                    CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];
                    CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                    CoreCMPLX.DymMemoryCmplx.posInput = 0;
                    Status.Edit = true;
                    CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
                    CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreCMPLX.Cmplx.Init();
                    break;
                case 21:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreSD.Sd.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreSD.ScreenSd.InitScreen();
                    CoreSD.InternalProcess.StaMemorySd.Init();
                    CoreSD.DymMemorySd.inputArraySd = new CoreSD.InputArraySd();
                    CoreSD.DymMemorySd.inputArraySd.OnChange += new EventHandler(CoreSD.ScreenSd.inputArraySd_OnChange);

                    CoreSD.DymMemorySd.inputStringSd = new string[79];
                    CoreSD.DymMemorySd.totalInput = 0;
                    CoreSD.DymMemorySd.posInput = 0;
                    Status.Edit = true;
                    CoreSD.ScreenSd.inputScreenSd.reNew();
                    CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreSD.Sd.Init();
                    break;
                case 23:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreBase.Base.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreBase.ScreenBase.InitScreen();
                    CoreBase.InternalProcess.StaMemoryBase.Init();
                    CoreBase.DymMemoryBase.inputArrayBase = new CoreBase.InputArrayBase();
                    CoreBase.DymMemoryBase.inputArrayBase.OnChange += new EventHandler(CoreBase.ScreenBase.inputArrayBase_OnChange);

                    CoreBase.DymMemoryBase.inputStringBase = new string[79];
                    CoreBase.DymMemoryBase.totalInput = 0;
                    CoreBase.DymMemoryBase.posInput = 0;
                    Status.Edit = true;
                    CoreBase.ScreenBase.inputScreenBase.reNew();
                    CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreBase.Base.Init();
                    break;
                case 33:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreMAT.Mat.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreMAT.ScreenMat.InitScreen();
                    CoreMAT.InternalProcess.StaMemoryMat.Init();
                    CoreMAT.DymMemoryMat.inputArrayMat = new CoreMAT.InputArrayMat();
                    CoreMAT.DymMemoryMat.inputArrayMat.OnChange += new EventHandler(CoreMAT.ScreenMat.inputArrayMat_OnChange);

                    CoreMAT.DymMemoryMat.inputStringMat = new string[79];
                    CoreMAT.DymMemoryMat.totalInput = 0;
                    CoreMAT.DymMemoryMat.posInput = 0;
                    Status.Edit = true;
                    CoreMAT.ScreenMat.inputScreenMat.reNew();
                    CoreMAT.ScreenMat.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreMAT.Mat.Init();
                    break;
                case 34:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreVCT.Vct.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreVCT.ScreenVct.InitScreen();
                    CoreVCT.InternalProcess.StaMemoryVct.Init();
                    CoreVCT.DymMemoryVct.inputArrayVct = new CoreVCT.InputArrayVct();
                    CoreVCT.DymMemoryVct.inputArrayVct.OnChange += new EventHandler(CoreVCT.ScreenVct.inputArrayVct_OnChange);

                    CoreVCT.DymMemoryVct.inputStringVct = new string[79];
                    CoreVCT.DymMemoryVct.totalInput = 0;
                    CoreVCT.DymMemoryVct.posInput = 0;
                    Status.Edit = true;
                    CoreVCT.ScreenVct.inputScreenVct.reNew();
                    CoreVCT.ScreenVct.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreVCT.Vct.Init();
                    break;
                case 41:
                    // Sets the configured mode number, restores the saved edit state, then redraws
                    // the input array and the position label in that order.
                    Configure.Mode = 1;
                    Status.Edit = Edit;
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(degree2Status.popPosition);
                    break;
                case 42:
                    Configure.Mode = 2;
                    Status.Edit = Edit;
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(degree2Status.popPosition);
                    break;
                case 43:
                    Configure.Mode = 3;
                    Status.Edit = Edit;
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(degree2Status.popPosition);
                    break;
                // These three codes change nothing and only restore the edit state and redraw.
                case 51:
                case 52:
                case 53:
                    Status.Edit = Edit;
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(degree2Status.popPosition);
                    break;
                // The five codes share one path and pass result minus 220 to Reg.Init. For
                // example, 222 gives 2, and 220 to 224 give 0 to 4.
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreREG.Reg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreREG.ScreenReg.InitScreen();
                    CoreREG.InternalProcess.StaMemoryReg.Init();
                    CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
                    CoreREG.DymMemoryReg.inputArrayReg.OnChange += new EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange);

                    CoreREG.DymMemoryReg.inputStringReg = new string[79];
                    CoreREG.DymMemoryReg.totalInput = 0;
                    CoreREG.DymMemoryReg.posInput = 0;
                    Status.Edit = true;
                    CoreREG.ScreenReg.inputScreenReg.reNew();
                    CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreREG.Reg.Init(result - 220);
                    break;
                // Same setup sequence as the codes above, with the RegQ core, whose Init takes no
                // argument.
                case 225:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreREGQ.RegQ.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreREGQ.ScreenRegQ.InitScreen();
                    CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new CoreREGQ.InputArrayRegQ();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += new EventHandler(CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange);

                    CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];
                    CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    CoreREGQ.DymMemoryRegQ.posInput = 0;
                    Status.Edit = true;
                    CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                    CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreREGQ.RegQ.Init();
                    break;
                case 312:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown2.Unknown2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown2.ScreenUnknown2.InitScreen();
                    CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();
                    CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new CoreUnknown2.InputArrayUnknown2();
                    CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new EventHandler(CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);

                    CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];
                    CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                    CoreUnknown2.DymMemoryUnknown2.posInput = 0;
                    Status.Edit = true;
                    CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
                    CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreUnknown2.Unknown2.Init();
                    break;
                case 313:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown3.Unknown3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown3.ScreenUnknown3.InitScreen();
                    CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();
                    CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new CoreUnknown3.InputArrayUnknown3();
                    CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += new EventHandler(CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange);

                    CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
                    CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                    CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                    Status.Edit = true;
                    CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
                    CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreUnknown3.Unknown3.Init();
                    break;
                // Picking this mode again, the value Init writes to InputMode. The position is
                // reset through On54 and OutScreen shows 0; nothing is torn down.
                case 322:
                    On54();
                    OutScreen.Draw(0d);
                    break;
                case 323:
                    destroy();
                    ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreDegree3.Degree3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreDegree3.ScreenDegree3.InitScreen();
                    CoreDegree3.InternalProcess.StaMemoryDegree3.Init();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new CoreDegree3.InputArrayDegree3();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += new EventHandler(CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange);

                    CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];
                    CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    CoreDegree3.DymMemoryDegree3.posInput = 0;
                    Status.Edit = true;
                    CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
                    CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree2.timerCursor_Tick);
                    CoreDegree3.Degree3.Init();
                    break;
                // These codes hide the ri, i and angle indicators before the usual restore and
                // redraw.
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    outScreenDegree2.riP.Visible = false;
                    outScreenDegree2.iP.Visible = false;
                    outScreenDegree2.angleP.Visible = false;

                    Status.Edit = Edit;
                    ScreenDegree2.inputArrayDegree2_OnChange(new Object(), new EventArgs());
                    DrawTenBien(degree2Status.popPosition);
                    break;
            }
        }


        /// <summary>
        /// Maps a key ID to at most two tokens, depending on the modifier flags. Both outputs are
        /// reset to empty first. For each key with a branch, the checks run shift, alpha, RCL, STO,
        /// then plain, and the first set flag is cleared even when that branch yields no token.
        /// Shifted 83 opens the DRG menu, and keys 20 and 31 draw on the output screen when not
        /// editing.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                // Keys 10 and 11 give no token in any state. Pressing them only cancels the first
                // set modifier.
                case 10:
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case 11:
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                // Outside editing, the operator comes with (Ans), so the new input begins with
                // (Ans) followed by the operator. Inside editing only the operator is inserted.
                // This holds for both the shifted [!] and the plain [^-1].
                case 12:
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
                // Shift while editing returns early with no token, and shift is already cleared.
                // Shift outside editing calls DrawABCDC. A plain press inserts [/] while editing
                // and calls DrawThapPhanPhanSo otherwise.
                case 20:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit)
                            return;
                        outScreenDegree2.DrawABCDC();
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
                        outScreenDegree2.DrawThapPhanPhanSo();
                    }
                    break;
                // Plain gives [sqrt] and shift gives [cuberoot]. Unlike keys 12, 22 and 23, no
                // (Ans) is added outside editing.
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
                // Both the shifted [x³] and the plain [x²] add (Ans) outside editing, as key 12
                // does.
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
                // Both the shifted [root] and the plain [^] follow the same (Ans) rule as key 22.
                case 23:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else result = "[root]";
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
                // Plain gives [lg] and shift gives [10^]. No (Ans) is ever added.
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
                // Plain gives [ln], shift gives [e^], and alpha inserts (e). RCL and STO give
                // nothing.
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
                // Alpha and RCL both insert (A). The same holds for B to F on keys 31 to 35 and X,
                // Y, M on keys 43 to 45. STO never yields a token on any key, and plain here gives
                // -.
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
                // Shifted and plain presses behave alike. Both give [degree] while editing and
                // call DrawDegreeThapPhan otherwise. Alpha and RCL give (B).
                case 31:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit)
                        {
                            result = "[degree]";
                        }
                        else
                        {
                            outScreenDegree2.DrawDegreeThapPhan();
                            result = "";
                        }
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
                    else
                    {
                        if (Status.Edit)
                        {
                            result = "[degree]";
                        }
                        else
                        {
                            outScreenDegree2.DrawDegreeThapPhan();
                            result = "";
                        }
                    }
                    break;
                // Only alpha and RCL give a token, (C). Shift and plain give nothing.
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
                // Keys 33 to 35 give [sin], [cos] and [tan] plain and their arc forms when
                // shifted. Alpha and RCL give D, E and F.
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
                // Only a plain press inserts an opening parenthesis. Every modifier gives nothing.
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
                // Plain inserts a closing parenthesis, alpha and RCL insert (X), and shift gives
                // nothing.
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
                // Shift gives a semicolon, plain gives a comma, and alpha and RCL give (Y).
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
                // Only alpha and RCL insert (M). Shift and plain give nothing.
                case 45:
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                // Digits come from 50 to 52 (7 to 9), 60 to 62 (4 to 6), 70 to 72 (1 to 3) and 80
                // (0). When shifted, each of 50 to 72 inserts an angle-bracket token, while
                // shifted 80 gives nothing. Alpha, RCL and STO give nothing on any digit key.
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
                    else
                        result = "5";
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
                    else
                        result = "6";
                    break;
                // Plain gives [x] and shift gives [P]. Key 64 pairs [:] with [C] the same way.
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
                    else
                        result = "1";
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
                    else
                        result = "2";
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
                    else
                        result = "3";
                    break;
                // Plain gives [+] and [-] on keys 73 and 74. Shifted gives [Pol(] and [Rec(].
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
                // Plain gives a decimal point and shift gives [Rand#].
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
                // Plain gives E and shift gives (pi).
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
                // Shift opens the DRG menu through OnDRG and returns no token, so OnXX inserts
                // nothing now. Any insert comes later from dRG_OnReturn. A plain press inserts
                // (Ans) alone.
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
                // Shift gives % and every other state gives nothing.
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
                // These IDs fall through with no token and, unlike the keys above, leave every
                // modifier flag as it was. IDs not listed at all behave the same, since the switch
                // has no default.
                case 13:
                    break;
                case 14: break;
                case 15: break;
                case 16: break;
                case 17: break;
                case 18: break;
                case 19: break;
                case 26: break;
                case 27: break;
                case 28: break;
                case 29: break;
                case 36: break;
                case 37: break;
                case 38: break;
                case 39: break;
                case 40: break;
                case 41: break;
                case 46: break;
                case 47: break;
                case 48: break;
                case 49: break;
                case 65: break;
                case 66: break;
                case 67: break;
                case 68: break;
                case 69: break;
                case 75: break;
                case 76: break;
                case 77: break;
                case 78: break;
                case 79: break;
            }
        }
        /// <summary>
        /// Entry point for key presses. The sender must be a string; its first character is dropped
        /// and the rest is parsed as the key ID. For example, a sender of "b84" gives 84 and goes
        /// to On84. A non-string sender throws InvalidCastException, and a one-character or
        /// non-numeric string throws FormatException.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            string stb = (string)sender;
            string st = stb.Substring(1);
            int btnID = Convert.ToInt32(st);
            // IDs 0 to 7 are navigation and state keys, and 13, 40, 41, 53, 54 and 84 have their
            // own handlers. Every other ID goes to OnXX, where an ID without a case inserts
            // nothing.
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
                case 40: On40(); break;
                case 41: On41(); break;

                case 53: On53(); break;
                case 54: On54(); break;
                case 84: On84(); break;
                default: OnXX(btnID); break;
            }
        }
    }
}
