/*
 * Runs one calculator mode from keypad input. ButtonClick turns each key string into a number and
 * sends it either to a fixed handler or through OnXX and changeButtonToString. Those two combine
 * the key with the shared shift, alpha, RCL and STO flags in Memory.Status and append tokens to
 * the DymMemoryDegree3 buffer. On84 evaluates that buffer to a Fraction, stores it in
 * degree3Status and steps to the next position, whose label DrawTenBien paints. Menus and message
 * boxes take over the keys by swapping DisplayScreen.Screen.ClickHandler on Form1.OnButtonClick,
 * and they answer through OnReturn handlers here. Init must run first, because it creates
 * degree3Status and outScreenDegree3.
 */
using System;
using MIVIREX.Exceptions;
using MIVIREX.CoreDegree3.InternalProcess;

namespace MIVIREX.CoreDegree3
{
    /// <summary>
    /// Holds only static members, so the whole program shares one copy of this mode's state. Every
    /// handler reads and writes degree3Status, outScreenDegree3 and the global Memory.Status flags
    /// directly, and the order in which keys arrive is the only thing that sequences those changes.
    /// </summary>
    class Degree3
    {
        /// <summary>
        /// Copy of Memory.Status.Edit, taken just before a menu takes over the keys: DRG in OnDRG,
        /// Conv or Const in On13, and Degree3ChooseCLR or Mode1 in OnMode. That menu's return
        /// handler writes it back so editing resumes as it was. There is only one slot, so a second
        /// save made before the first menu returns replaces the first value.
        /// </summary>
        static private bool Edit;
        /// <summary>
        /// Draws values on the output line. Init creates it and ClearMem does not replace it, so it
        /// must exist before any handler calls Draw, refresh or the other draw methods.
        /// </summary>
        public static OutScreenDegree3 outScreenDegree3;
        /// <summary>
        /// Tracks the current position, the stored values and whether a result is being shown
        /// (popPosition, popValue, isShowResult, padUp, padDown). Init and ClearMem each assign a
        /// new instance, which drops every value stored so far. msg_OnReturn_movenext only calls
        /// restart on the existing instance.
        /// </summary>
        public static Degree3Status degree3Status;

        /// <summary>
        /// Backing field for StatusDisp. It starts false and only the StatusDisp setter changes it,
        /// so it stays in step with dispP visibility as long as nothing sets dispP directly.
        /// </summary>
        private static bool mStatusDisp = false;

        /// <summary>
        /// While true, OnLeft and OnRight return at once: the cursor keys neither move the cursor
        /// nor pull a stored entry back into the buffer. Setting it also shows or hides
        /// DisplayScreen.OutScreen.dispP. Init sets it to false.
        /// </summary>
        public static bool StatusDisp
        {
            get { return Degree3.mStatusDisp; }
            set
            {
                Degree3.mStatusDisp = value;
                DisplayScreen.OutScreen.dispP.Visible = value;
            }
        }

        /// <summary>
        /// Paints the label for a position on two rows of 11 codes each, then draws that position's
        /// stored value and the up and down markers. It also sets posInput and totalInput to zero,
        /// so every caller that redraws a label also drops the typed entry count; the token array
        /// itself is not cleared. Callers here are Init, On53, On54, OnUp, OnDown, moveNext and
        /// SubModeOnReturn.
        /// </summary>
        static void DrawTenBien(Degree3Position name)
        {
            DymMemoryDegree3.posInput = 0;
            DymMemoryDegree3.totalInput = 0;
            // The cursor timer is switched off before the rows are drawn and switched on again
            // near the end, whatever its earlier state. So whenever this method reaches its end,
            // the timer is enabled.
            DisplayScreen.Screen.timerCursor.Enabled = false;
            // Any position other than x1, x2 and x3 takes this branch, whose label depends only on
            // the position's integer value. Those three take the else branch, whose label also
            // depends on degree3Status.SoNghiem.
            if ((name != Degree3Position.x1) && 
                (name != Degree3Position.x2) && 
                (name != Degree3Position.x3))
            {
                int strC = 0;
                // The first code is the position's integer value plus 47. A position whose value
                // is 3 gives 50, and one whose value is 0 gives 47, so renumbering or reordering
                // Degree3Position changes which code is drawn.
                strC = (int)name + 47;
                // Holds eleven codes, matching the count passed to DrawString. Only index 0
                // changes from call to call; the other ten stay as listed.
                int[] str = new int[] { 0, 112, 127, 127, 127, 127, 127, 127, 127, 127, 127 };
                str[0] = strC;
                ScreenDegree3.DrawString(str, 11);
                // The second row is the same fixed 11-code line in both branches, and it is drawn
                // on DisplayScreen.OutScreen rather than on ScreenDegree3.
                int[] str1 = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                DisplayScreen.OutScreen.DrawString(str1, 11);
            }
            else
            {
                int strA = 0;
                int strB = 0;
                // When SoNghiem is 1, x1, x2 and x3 all get the same pair, 110 then 127. Otherwise
                // the second code is 110 and the first is 99, 100 or 101 for x1, x2 or x3. For
                // example, SoNghiem 3 at x2 draws 70, 100 and 110 followed by eight 127s.
                if (Degree3.degree3Status.SoNghiem == 1)
                {
                    strA = 110;
                    strB = 127;
                }
                else
                {
                    strB = 110;
                    if (name == Degree3Position.x1) strA = 99;
                    else if (name == Degree3Position.x2) strA = 100;
                    else strA = 101;
                }
                // Index 0 is fixed at 70 for these three positions, and indexes 1 and 2 take the
                // strA and strB values chosen above.
                int[] str = new int[] { 70, 0, 0, 127, 127, 127, 127, 127, 127, 127, 127 };
                str[1] = strA;
                str[2] = strB;
                ScreenDegree3.DrawString(str, 11);
                int[] str1 = new int[] { 136, 136, 136, 136, 136, 136, 136, 136, 136, 136, 137 };
                DisplayScreen.OutScreen.DrawString(str1, 11);
            }
            DisplayScreen.Screen.timerCursor.Enabled = true;
            // If Draw throws at this point, the timer is already back on and the count already
            // zero. moveNext and On54 wrap this method in a MathError catch, whereas OnUp, OnDown
            // and On53 do not.
            outScreenDegree3.Draw(degree3Status.popValue);
            // The up and down markers mirror padUp and padDown of the current status, so they are
            // refreshed on every label redraw.
            ScreenDegree3.UpP.Visible = degree3Status.padUp;
            ScreenDegree3.DownP.Visible = degree3Status.padDown;
        }

        /// <summary>
        /// Enters this mode: it marks the global mode status, creates fresh state objects, hooks
        /// the cursor timer, hides dispP, draws the starting position and shows eqnP. OnOn removes
        /// the tick handler right before calling Init, so that route leaves one subscription. A
        /// call to Init without that removal adds a further subscription, and the handler then runs
        /// once per subscription on each tick.
        /// </summary>
        public static void Init()
        {
            IO.SystemMemory.modeStatus = IO.ModeStatus.Degree3;
            // Both objects are replaced here, so anything stored in an earlier session of this
            // mode is gone. degree3Status has to exist before DrawTenBien below reads popPosition.
            degree3Status = new Degree3Status();
            outScreenDegree3 = new OutScreenDegree3();
            ScreenDegree3.timerCursor.Tick += new EventHandler(ScreenDegree3.timerCursor_Tick);
            StatusDisp = false;
            DrawTenBien(degree3Status.popPosition);

            DisplayScreen.Screen.eqnP.Visible = true;
            // 323 is also the Mode1 result that SubModeOnReturn handles by staying in this mode
            // rather than switching to another one.
            Config.Configure.InputMode = 323;
            // Assigning the property its own value runs its setter with the current value. This
            // has an effect only through whatever that setter does beyond storing the value.
            Config.Configure.CmplxDS = Config.Configure.CmplxDS;
        }
        /// <summary>
        /// Zeroes the variables held in StaMemoryDegree3, clears the shared memory, resets Ans and
        /// replaces degree3Status, then hands the keys to a Degree3MemClear screen. The values are
        /// cleared before that screen appears, so nothing comes back whatever is picked there.
        /// Result 0 from the screen runs On54; any other result does nothing here.
        /// </summary>
        public static void ClearMem()
        {
            StaMemoryDegree3.A = Fraction.num0;
            StaMemoryDegree3.B = Fraction.num0;
            StaMemoryDegree3.C = Fraction.num0;
            StaMemoryDegree3.D = Fraction.num0;
            StaMemoryDegree3.E = Fraction.num0;
            StaMemoryDegree3.F = Fraction.num0;
            StaMemoryDegree3.X = Fraction.num0;
            StaMemoryDegree3.Y = Fraction.num0;
            StaMemoryDegree3.M = Fraction.num0;
            Memory.StaMemory.clearMemory();
            StaMemoryDegree3.Ans = Fraction.num0;
            // A new Degree3Status discards every stored value and the current position.
            // outScreenDegree3 is kept, so the output line keeps its old content until something
            // redraws it.
            Degree3.degree3Status = new Degree3Status();
            // The screen receives the handler that is active now. The next three lines follow the
            // order used by every hand-over in this class: unsubscribe the old handler while the
            // field still holds it, overwrite the field, then subscribe the new handler. If the
            // field were overwritten first, the old handler would stay attached and both handlers
            // would receive each key.
            Degree3MemClear CLR = new Degree3MemClear(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(CLR.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            // OnReturn is hooked after the screen already receives keys. The handler reads
            // CLR.result, so only the value set before the event is raised counts.
            CLR.OnReturn += new EventHandler(degree3MemClear_OnReturn);
        }

        /// <summary>
        /// Handles only result 0, by calling On54, which redraws the current label or walks the
        /// status back. Any other result returns without touching the display.
        /// </summary>
        static void degree3MemClear_OnReturn(object sender, EventArgs e)
        {
            Degree3MemClear CLR = (Degree3MemClear)sender;
            switch (CLR.result)
            {
                case 0:
                    {
                        On54();
                        break;
                    }
            }
        }
        /// <summary>
        /// Reached from changeButtonToString when key 83 is pressed with shift held. It saves Edit,
        /// gives the keys to a DRG menu, and leaves dRG_OnReturn to decide what to append.
        /// </summary>
        public static void OnDRG()
        {
            Edit = Memory.Status.Edit;
            Menu.DRG drg1 = new Menu.DRG(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            drg1.OnReturn += new EventHandler(dRG_OnReturn);
        }

        /// <summary>
        /// Restores Edit before acting on the result. Result 0 cancels: On54 runs and then the
        /// output line is drawn as CmplxNumber.num0. Results 11, 12 and 13 each append one token
        /// and refresh the output; for example, result 12 adds "[fRad]" through addInputString. Any
        /// other result only restores Edit.
        /// </summary>
        static void dRG_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Edit;
            Menu.DRG drg = (Menu.DRG)sender;
            switch (drg.result)
            {
                case 0:
                    {
                        On54();
                        // This Draw comes after On54, which may itself draw popValue, so the last
                        // drawing left on the output line is this zero value.
                        outScreenDegree3.Draw(CmplxNumber.num0);
                        break;
                    }
                case 11:
                    {
                        DymMemoryDegree3.addInputString("[fDeg]");
                        outScreenDegree3.refresh();
                        break;
                    }
                case 12:
                    {
                        DymMemoryDegree3.addInputString("[fRad]");
                        outScreenDegree3.refresh();
                        break;
                    }
                case 13:
                    {

                        DymMemoryDegree3.addInputString("[fGra]");
                        outScreenDegree3.refresh();
                        break;
                    }
            }
        }

        /// <summary>
        /// Only repaints DisplayScreen.OutScreen with a fixed row of 11 codes; this method changes
        /// no configuration value.
        /// </summary>
        public static void ClearMode()
        {
            int[] str1 = new int[] { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
            DisplayScreen.OutScreen.DrawString(str1, 11);
        }
        /// <summary>
        /// Applies a clear token that On84 takes from the input buffer. Matching is exact and case
        /// sensitive: "[All]" runs ClearMem and ClearMode, "[MCL]" runs only ClearMem, "[Mode]"
        /// runs only ClearMode, and any other string runs neither. In every case the workspace and
        /// counters are then reset and Edit becomes false, so a following key 84 press does not
        /// evaluate the buffer.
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
            // Runs for every st value, matched or not. totalInput and posInput are zeroed after
            // newWorkSpace, so they end at zero whatever newWorkSpace left them at.
            DymMemoryDegree3.newWorkSpace();
            DymMemoryDegree3.totalInput = 0;
            DymMemoryDegree3.posInput = 0;
            Memory.Status.Edit = false;
        }
        /// <summary>
        /// Appends a memory token and then acts as if key 84 had been pressed. An empty token
        /// returns before anything is appended or evaluated. For a token such as "(A)", while
        /// editing with shift and alpha off, On84 evaluates the buffer including that token and
        /// stores the result.
        /// </summary>
        public static void OnMemory(string token)
        {
            if (token == "") return;
            DymMemoryDegree3.addInputString(token);
            Degree3.On84();
        }

        /// <summary>
        /// Advances degree3Status with moveDown, then redraws the label and value for the new
        /// position. If any of the three calls raises a MathError, whatever moveDown already
        /// changed stays in place, and the keys go to a MathError box answered by
        /// msg_OnReturn_movenext.
        /// </summary>
        public static void moveNext()
        {
            try
            {
                Degree3.degree3Status.moveDown();
                Degree3.DrawTenBien(Degree3.degree3Status.popPosition);
                // DrawTenBien has already drawn popValue, so this draws the same value a second
                // time. Both draws sit inside the try.
                Degree3.outScreenDegree3.Draw(Degree3.degree3Status.popValue);
            }
            catch (MathError)
            {
                Menu.MsgBox msg = new Menu.MsgBox(DisplayScreen.Screen.ClickHandler, Menu.MsgType.MathError, false);
                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_movenext);
            }
        }

        /// <summary>
        /// Result 1 restarts degree3Status, walks back with On54, then redraws the input view and
        /// the markers. Results 2 and 3 return to editing: Edit is set, both input views are
        /// redrawn from the unchanged buffer, and the output line shows zero. Any other result
        /// changes nothing.
        /// </summary>
        static void msg_OnReturn_movenext(object sender, EventArgs e)
        {
            Menu.MsgBox msg = (Menu.MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    {
                        // restart must come before On54 so that On54 walks from the restarted
                        // status. On54 catches its own MathError and opens another box answered by
                        // this same handler, so a repeating error comes back through here.
                        Degree3.degree3Status.restart();
                        Degree3.On54();
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        ScreenDegree3.UpP.Visible = Degree3.degree3Status.padUp;
                        ScreenDegree3.DownP.Visible = Degree3.degree3Status.padDown;
                        break;
                    }
                case 2:
                case 3:
                    {
                        // Edit is forced on whatever its previous value, so the buffer from before
                        // the error can be edited again.
                        Memory.Status.Edit = true;
                        ScreenDegree3.inputScreenDegree3_OnChange(new object(), new EventArgs());
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        outScreenDegree3.Draw(CmplxNumber.num0);
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles key 13. With shift it opens the Conv menu; with no pending flag it opens the
        /// Const menu; with alpha, RCL or STO it only clears that flag. Flags are tested in the
        /// order shift, alpha, RCL, STO, and only the first one that is set gets cleared. For
        /// example, with alpha and RCL both set, one press leaves RCL set.
        /// </summary>
        public static void On13()
        {
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Edit = Memory.Status.Edit;
                Menu.Conv conv1 = new Menu.Conv(DisplayScreen.Screen.ClickHandler);
                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(conv1.ButtonClick);
                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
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
                Edit = Memory.Status.Edit;
                Menu.Const ct = new Menu.Const(DisplayScreen.Screen.ClickHandler);
                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(ct.ButtonClick);
                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                ct.OnReturn += new EventHandler(const1_OnReturn);
            }
        }
        /// <summary>
        /// Restores Edit, then appends the menu's stResult at the cursor and refreshes the output.
        /// Conv and Const return the same way and differ only in the menu type read from sender.
        /// </summary>
        static void conv1_OnReturn(object sender, EventArgs e)
        {

            Memory.Status.Edit = Edit;
            Menu.Conv cv = (Menu.Conv)sender;
            DymMemoryDegree3.addInputString(cv.stResult);
            outScreenDegree3.refresh();
        }
        /// <summary>
        /// Does the same steps as conv1_OnReturn but is public. The cast throws
        /// InvalidCastException if the event is raised by anything other than a Menu.Const.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Edit;
            Menu.Const ct = (Menu.Const)sender;
            DymMemoryDegree3.addInputString(ct.stResult);
            outScreenDegree3.refresh();
        }

        //RCL
        public static void On40()
        {
            // Ignored while the calculator is off. With alpha held, it only clears alpha. With
            // shift held, it toggles STO and forces RCL off; otherwise it forces STO off and
            // toggles RCL. After a call through either of the last two branches, at most one of
            // STO and RCL is set. For example, pressing the key twice without shift turns RCL on
            // and then off.
            if (!Memory.Status.On) return;
            if (Memory.Status.alpha)// Nhan tu Alpha
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift)//Nhan tu Shift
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
        //F<->E
        public static void On41() {
            // Acts only while Edit is off and, unlike most handlers here, does not check
            // Memory.Status.On. Shift draws with DrawEngUp, alpha only clears alpha, and a plain
            // press draws with DrawEngDown.
            if (Memory.Status.Edit) return;
            if (Memory.Status.alpha)// Nhan tu Alpha
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift)//Nhan tu Shift
            {
                Memory.Status.shift = false;
                outScreenDegree3.DrawEngUp();
            }
            else
                outScreenDegree3.DrawEngDown();
        }
        //INS/DEL
        public static void On53()
        {
            // Ignored while off. Shift toggles insert mode, alpha only clears alpha, and a plain
            // press removes one token through removeInputString. Once the count reaches zero, the
            // label for the current position is redrawn, which also puts posInput back to zero.
            if (!Memory.Status.On) return;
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
            {
                DymMemoryDegree3.removeInputString();
                if (DymMemoryDegree3.totalInput == 0)
                    DrawTenBien(degree3Status.popPosition);
            }
        }
        //AC/ON
        public static void On54()
        {
            // While editing, this only redraws the label; because DrawTenBien zeroes totalInput
            // and posInput, the typed entry is dropped. Otherwise it walks the status, either out
            // of the result display with moveDown or back to position a with moveUpLightly.
            if (Memory.Status.Edit) DrawTenBien(degree3Status.popPosition);
            else
            {
                try
                {
                    // Each loop ends only when degree3Status reaches its stop state, so moveDown
                    // must eventually clear isShowResult and moveUpLightly must eventually reach
                    // position a. If either stopped short, the key press would not return. For
                    // example, when popPosition is already a and no result is shown, no step runs
                    // and only the redraw happens.
                    if (degree3Status.isShowResult)
                    {
                        while (degree3Status.isShowResult)
                            degree3Status.moveDown();
                    }
                    else
                    {
                        while (degree3Status.popPosition != Degree3Position.a)
                            degree3Status.moveUpLightly();
                    }
                    DrawTenBien(degree3Status.popPosition);
                    outScreenDegree3.Draw(degree3Status.popValue);
                }
                catch (MathError)
                {
                    // A MathError from the walk or the redraw opens the same box as moveNext,
                    // answered by msg_OnReturn_movenext. The status keeps whatever steps already
                    // ran.
                    Menu.MsgBox msg = new Menu.MsgBox(DisplayScreen.Screen.ClickHandler, Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                    DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_movenext);
                }
            }
        }

        //SHIFT
        public static void OnShift()
        {
            // Ignored while off. Toggles shift and drops alpha, while OnAlpha toggles alpha and
            // drops shift, so after either key at most one of the two is set. For example, with
            // alpha on, a shift press leaves shift on and alpha off; a second shift press leaves
            // both off.
            if (!Memory.Status.On) return;
            Memory.Status.shift = !Memory.Status.shift;
            if (Memory.Status.alpha)
                Memory.Status.alpha = false;
        }

        //ALPHA
        public static void OnAlpha()
        {
            // Clears shift without condition, mirroring OnShift. RCL and STO are left as they are,
            // so alpha can be set together with either of them, and changeButtonToString then
            // resolves the conflict by order.
            if (!Memory.Status.On) return;
            Memory.Status.alpha = !Memory.Status.alpha;
            Memory.Status.shift = false;
        }
        //LEFT
        public static void OnLeft()
        {
            // Does nothing with StatusDisp on or the calculator off. Outside edit mode,
            // inputArrayDegree3.pop fills inputStringDegree3, totalInput and
            // StaMemoryDegree3.DisplayDo through ref arguments. The cursor then goes to the end
            // and Edit is turned on; the Fraction written into dt is not read again. In edit mode,
            // the cursor moves one token left unless it is already at 0.
            if (StatusDisp) return;
            if (!Memory.Status.On) return;
            if (!Memory.Status.Edit)
            {
                Fraction dt = Fraction.num0;
                DymMemoryDegree3.inputArrayDegree3.pop(ref DymMemoryDegree3.inputStringDegree3, ref dt,
                    ref DymMemoryDegree3.totalInput, ref StaMemoryDegree3.DisplayDo);
                DymMemoryDegree3.posInput = DymMemoryDegree3.totalInput;
                ScreenDegree3.inputScreenDegree3.posCursor = ScreenDegree3.inputScreenDegree3.n;
                ScreenDegree3.inputScreenDegree3.refreshAdd();
                Memory.Status.Edit = true;
                // With Config.Configure.Eng set, a left step and then a right step follow. Edit is
                // already true, so neither call re-enters the pop branch and the recursion is one
                // level deep. With the cursor at the end of four tokens, OnLeft moves it to 3 and
                // OnRight moves it back to 4; with an empty buffer, neither call moves it.
                if (Config.Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else
                if (DymMemoryDegree3.posInput > 0)
                {
                    // posInput and the screen cursor move together here, so the model position and
                    // the drawn cursor stay in step.
                    DymMemoryDegree3.posInput--;
                    ScreenDegree3.inputScreenDegree3.moveLeft();
                }
        }
        //RIGHT
        public static void OnRight()
        {
            // Takes the same steps as OnLeft, except that after the pop the cursor is placed at
            // position 0. In edit mode it moves right only while posInput is below totalInput, so
            // it can reach the end but not pass it.
            if (StatusDisp) return;
            if (!Memory.Status.On) return;
            if (!Memory.Status.Edit)
            {
                Fraction dt = Fraction.num0;
                DymMemoryDegree3.inputArrayDegree3.pop(ref DymMemoryDegree3.inputStringDegree3, ref dt, 
                    ref DymMemoryDegree3.totalInput, ref StaMemoryDegree3.DisplayDo);
                DymMemoryDegree3.posInput = 0;
                ScreenDegree3.inputScreenDegree3.posCursor = 0;
                ScreenDegree3.inputScreenDegree3.refreshAdd();
                Memory.Status.Edit = true;
                // The same Eng pair as in OnLeft runs here, now starting with the cursor at 0,
                // where OnLeft cannot move it.
                if (Config.Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else
                if (DymMemoryDegree3.posInput < DymMemoryDegree3.totalInput)
                {
                    DymMemoryDegree3.posInput++;
                    ScreenDegree3.inputScreenDegree3.moveRight();
                }
        }

        //UP
        public static void OnUp()
        {
            // Ignored while editing. Steps the status one position up with moveUpLightly and
            // redraws the label. Unlike moveNext, it has no MathError catch, so such an error from
            // the step or the redraw goes to this method's caller.
            if (Memory.Status.Edit) return;
            degree3Status.moveUpLightly();
            DrawTenBien(degree3Status.popPosition);
        }
        //DOWN
        public static void OnDown()
        {
            // Mirrors OnUp using moveDownLightly, with the same edit-mode guard and without an
            // error catch.
            if (Memory.Status.Edit) return;
            degree3Status.moveDownLightly();
            DrawTenBien(degree3Status.popPosition);
        }

        //DONG Y - BAO LOI
        public static void On84()
        {
            // Handles key 84 and is ignored while off. There are four cases, tested in order:
            // shift held outside edit mode, a result being shown, not editing, and editing with
            // neither shift nor alpha held. When editing with shift or alpha held and no result
            // shown, nothing happens and the flag stays set.
            if (!Memory.Status.On) return;
            // Shift outside edit mode clears shift and, when a result is shown, redraws it with
            // DrawReIm. The condition reduces to CmplxDS off or isNghiemAo set. For example, with
            // CmplxDS on and isNghiemAo off, nothing is drawn.
            if ((!Memory.Status.Edit) && (Memory.Status.shift))
            {
                Memory.Status.shift = false;
                if (degree3Status.isShowResult)
                {
                    if ((Config.Configure.CmplxDS && degree3Status.isNghiemAo) || (!Config.Configure.CmplxDS))
                        outScreenDegree3.DrawReIm();
                }
            }
            else
                if (degree3Status.isShowResult)
                {
                    // This check runs whether or not Edit is set. OnCLR receives only
                    // inputStringDegree3[0] and matches it exactly, so a clear acts only when that
                    // first token is "[All]", "[MCL]" or "[Mode]"; otherwise OnCLR just resets the
                    // workspace. Without a clear token, the key advances with moveNext.
                    if (InternalProcess.Eval.findCLR(DymMemoryDegree3.inputStringDegree3, DymMemoryDegree3.totalInput))
                    {
                        OnCLR(DymMemoryDegree3.inputStringDegree3[0]);
                    }
                    else
                        moveNext();
                }
                else
                    if (!Memory.Status.Edit)
                    {
                        // Outside edit mode with no result shown, key 84 only advances to the next
                        // position and evaluates nothing.
                        moveNext();
                    }
                    else
                        if ((!Memory.Status.alpha) && (!Memory.Status.shift))
                        {
                            // Evaluation and storing share one try block. An error thrown by store
                            // is therefore reported the same way as one from EvalString, and in
                            // both cases nothing after the try runs.
                            Fraction exc;
                            try
                            {
                                // A clear token returns straight after OnCLR, which has already
                                // zeroed the counters and turned Edit off, so no evaluation or
                                // store happens.
                                if (InternalProcess.Eval.findCLR(DymMemoryDegree3.inputStringDegree3, DymMemoryDegree3.totalInput))
                                {
                                    OnCLR(DymMemoryDegree3.inputStringDegree3[0]);
                                    return;
                                }
                                exc = InternalProcess.Eval.EvalString(DymMemoryDegree3.inputStringDegree3, DymMemoryDegree3.totalInput);
                                degree3Status.store(exc);
                            }
                            catch (MathError)
                            {
                                // Each catch opens a message box and returns while Edit is still
                                // true and the buffer is untouched, so msg_OnReturn_84 can resume
                                // editing. OverflowException is shown as a math error. Any other
                                // exception type, caught by the final bare catch, is shown as a
                                // syntax error.
                                Menu.MsgBox msg = new Menu.MsgBox(DisplayScreen.Screen.ClickHandler, Menu.MsgType.MathError, false);
                                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                                DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                                msg.OnReturn += new EventHandler(msg_OnReturn_84);
                                return;
                            }
                            catch (SyntaxError)
                            {
                                Menu.MsgBox msg = new Menu.MsgBox(DisplayScreen.Screen.ClickHandler, Menu.MsgType.SyntaxError, false);
                                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                                DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                                msg.OnReturn += new EventHandler(msg_OnReturn_84);
                                return;
                            }
                            catch(OverflowException)
                            {
                                Menu.MsgBox msg = new Menu.MsgBox(DisplayScreen.Screen.ClickHandler, Menu.MsgType.MathError, false);
                                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                                DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                                msg.OnReturn += new EventHandler(msg_OnReturn_84);
                                return;
                            }
                            catch
                            {
                                Menu.MsgBox msg = new Menu.MsgBox(DisplayScreen.Screen.ClickHandler, Menu.MsgType.SyntaxError, false);
                                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                                DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                                msg.OnReturn += new EventHandler(msg_OnReturn_84);
                                return;
                            }
                            // Reached only after a successful store. The count and cursor are
                            // zeroed and Edit is turned off before moveNext, so a later key 84
                            // press at the new position steps on instead of evaluating again.
                            DymMemoryDegree3.totalInput = 0;
                            DymMemoryDegree3.posInput = 0;
                            Memory.Status.Edit = false;
                            moveNext();
                        }
        }

        /// <summary>
        /// When this follows an error from On84, Edit is still true. Result 1 then calls On54,
        /// which only redraws the label; that zeroes the count and drops the failed entry, and the
        /// input view and markers are redrawn. Results 2 and 3 keep the buffer: Edit is set again,
        /// both input views are redrawn and the output shows zero, so the entry can be corrected.
        /// Other results do nothing.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            Menu.MsgBox msg = (Menu.MsgBox)sender;
            switch (msg.result)
            {
                case 1:
                    {
                        Degree3.On54();
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        ScreenDegree3.UpP.Visible = degree3Status.padUp;
                        ScreenDegree3.DownP.Visible = degree3Status.padDown;
                        break;
                    }
                case 2:
                case 3:
                    {
                        Memory.Status.Edit = true;
                        ScreenDegree3.inputScreenDegree3_OnChange(new object(), new EventArgs());
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        outScreenDegree3.Draw(CmplxNumber.num0);
                        break;
                    }
            }
        }
        //ON
        public static void OnOn()
        {
            // Clears the pending shift, alpha, Hyp, RCL and STO flags, but leaves Insert as it is.
            // It then replaces the input array and the 79-slot token array rather than clearing
            // them, zeroes the counters, enters edit mode, rebuilds the screen and calls Init.
            // Each if here only guards an assignment of false, so the effect is the same as
            // assigning false directly.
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
            DymMemoryDegree3.inputArrayDegree3 = new InputArrayDegree3();
            // The OnChange handler is attached to the new array; the subscription on the replaced
            // array is not carried over.
            DymMemoryDegree3.inputArrayDegree3.OnChange += new EventHandler(ScreenDegree3.inputArrayDegree3_OnChange);
            DymMemoryDegree3.inputStringDegree3 = new string[79];
            DymMemoryDegree3.totalInput = 0;
            DymMemoryDegree3.posInput = 0;
            Memory.Status.Edit = true;
            ScreenDegree3.InitScreen();
            ScreenDegree3.inputScreenDegree3.reNew();
            // A delegate built from the same static method compares equal, so this -= finds and
            // removes the handler Init added earlier; if none is attached, it does nothing. Init
            // then adds it again, leaving one subscription after each OnOn.
            ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
            Init();
        }
        /// <summary>
        /// Rule for the two outputs: result is appended first if it is non-empty, then st if it is
        /// non-empty. A key whose branch sets result to "(Ans)" and st to an operator therefore
        /// appends Ans followed by the operator.
        /// </summary>
        public static void OnXX(int btnID)
        {
            string result = "";
            string st = "";
            // changeButtonToString may clear a flag, draw on the output line or open a menu even
            // when both outputs come back empty.
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemoryDegree3.addInputString(result);
            }
            if (st != "")
            {
                DymMemoryDegree3.addInputString(st);
            }
        }
        public static void OnMode()
        {
            // Clears alpha, Hyp, RCL and STO, but shift is read below before it is cleared. It
            // also hides eqnP and three output indicators and calls sleep.
            Memory.Status.alpha = false;
            Memory.Status.Hyp = false;
            Memory.Status.RCL = false;
            Memory.Status.STO = false;
            ScreenDegree3.eqnP.Visible = false;
            outScreenDegree3.angleP.Visible = false;
            outScreenDegree3.iP.Visible = false;
            outScreenDegree3.riP.Visible = false;
            // sleep is paired with the wakeup calls in compChooseCLR_OnReturn and Mode1_OnReturn.
            // Neither of those handlers shows angleP, iP or riP again; they show only eqnP.
            Config.Configure.sleep();
            // Shift selects the Degree3ChooseCLR screen and a plain press selects the Mode1 menu.
            // Both branches save Edit first, so their return handlers can restore it.
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Edit = Memory.Status.Edit;
                Degree3ChooseCLR degree3_clr = new Degree3ChooseCLR(DisplayScreen.Screen.ClickHandler);
                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(degree3_clr.ButtonClick);
                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                degree3_clr.OnReturn += new EventHandler(compChooseCLR_OnReturn);
            }
            else
            {
                Edit = Memory.Status.Edit;
                Menu.Mode1 md1 = new Menu.Mode1(DisplayScreen.Screen.ClickHandler);
                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(md1.ButtonClick);
                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                md1.OnReturn += new EventHandler(Mode1_OnReturn);
            }
        }

        /// <summary>
        /// Shows eqnP again, wakes from the sleep begun in OnMode and restores Edit. Result 0
        /// cancels, as in dRG_OnReturn. Results 11, 12 and 13 do not clear anything at once: they
        /// append "[MCL]", "[Mode]" or "[All]" to the buffer. The clear itself is left to On84,
        /// which passes the first token to OnCLR when findCLR reports one.
        /// </summary>
        static void compChooseCLR_OnReturn(object sender, EventArgs e)
        {
            ScreenDegree3.eqnP.Visible = true;
            Config.Configure.wakeup();
            Memory.Status.Edit = Edit;
            Degree3ChooseCLR degree3_CLR = (Degree3ChooseCLR)sender;
            switch (degree3_CLR.result)
            {
                case 0:
                    {
                        On54();
                        outScreenDegree3.Draw(CmplxNumber.num0);
                        break;
                    }
                case 11:
                    {
                        DymMemoryDegree3.addInputString("[MCL]");
                        outScreenDegree3.refresh();
                        break;
                    }
                case 12:
                    {
                        DymMemoryDegree3.addInputString("[Mode]");
                        outScreenDegree3.refresh();
                        break;
                    }
                case 13:
                    {
                        DymMemoryDegree3.addInputString("[All]");
                        outScreenDegree3.refresh();
                        break;
                    }
            }
        }

        /// <summary>
        /// Wakes from sleep and hides rthP, eqnP and the three output indicators before another
        /// mode takes over. SubModeOnReturn calls it for every mode switch except results 33 and
        /// 34. Those two hide the same panels except rthP themselves and do not call wakeup again.
        /// </summary>
        public static void destroy()
        {
            Config.Configure.wakeup();
            DisplayScreen.Screen.rthP.Visible = false;
            ScreenDegree3.eqnP.Visible = false;
            outScreenDegree3.riP.Visible = false;
            outScreenDegree3.iP.Visible = false;
            outScreenDegree3.angleP.Visible = false;
        }
        public static void Mode1_OnReturn(object sender, EventArgs e)
        {
            // wakeup and eqnP run before the result is examined, so a switch to another mode
            // afterwards hides eqnP again through destroy.
            Config.Configure.wakeup();
            ScreenDegree3.eqnP.Visible = true;
            Menu.Mode1 md1 = (Menu.Mode1)sender;
            SubModeOnReturn(md1.result);
        }
        public static void SubModeOnReturn(int result)
        {
            // Acts on a Mode1 menu result. 0 cancels back to the saved edit state, 1 runs On54,
            // and 323 stays in this mode. 41 to 43 set Config.Configure.Mode, while 51 to 53 and
            // the 6xx values only restore Edit and redraw. Every other listed value leaves this
            // mode for another one, and values with no case do nothing.
            switch (result)
            {
                case 0:
                    {
                        // On cancel, Edit comes back first, then the input view, the label and the
                        // markers are redrawn. DrawTenBien zeroes the count, so an entry being
                        // typed when the menu opened is not kept.
                        Memory.Status.Edit = Edit;
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        DrawTenBien(degree3Status.popPosition);
                        ScreenDegree3.UpP.Visible = degree3Status.padUp;
                        ScreenDegree3.DownP.Visible = degree3Status.padDown;
                        break;
                    }
                case 1:
                    {
                        Degree3.On54();
                        break;
                    }
                case 11:
                    {
                        // Every mode switch follows the same order. It hides this mode's panels,
                        // detaches this mode's cursor tick handler and moves Form1.OnButtonClick
                        // to the new mode's ButtonClick. It then builds the new mode's screen,
                        // memory, input array with its OnChange handler, 79-slot token array and
                        // counters, sets Edit and renews that mode's input screen. The new mode's
                        // Init comes last, after its input state is in place.
                        destroy();
                        // Removing this handler keeps it from staying attached to
                        // ScreenDegree3.timerCursor after the switch.
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        // ClickHandler is unsubscribed before it is overwritten, as in the menu
                        // hand-overs, so whatever handler is current stops receiving keys once the
                        // new mode's ButtonClick is attached.
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreComp.Comp.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreComp.ScreenComp.InitScreen();
                        CoreComp.InternalProcess.StaMemoryComp.Init();
                        CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                        CoreComp.DymMemoryComp.inputArrayComp.OnChange += new EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);
                        CoreComp.DymMemoryComp.inputStringComp = new string[79];
                        CoreComp.DymMemoryComp.totalInput = 0;
                        CoreComp.DymMemoryComp.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreComp.ScreenComp.inputScreenComp.reNew();
                        CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreComp.Comp.Init();
                        break;
                    }
                case 12:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreCMPLX.Cmplx.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreCMPLX.ScreenCmplx.InitScreen();
                        CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                        CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new CoreCMPLX.InputArrayCmplx();
                        CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange);
                        CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];
                        CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                        CoreCMPLX.DymMemoryCmplx.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
                        CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreCMPLX.Cmplx.Init();
                        break;
                    }
                case 21:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreSD.Sd.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreSD.ScreenSd.InitScreen();
                        CoreSD.InternalProcess.StaMemorySd.Init();
                        CoreSD.DymMemorySd.inputArraySd = new CoreSD.InputArraySd();
                        CoreSD.DymMemorySd.inputArraySd.OnChange += new EventHandler(CoreSD.ScreenSd.inputArraySd_OnChange);
                        CoreSD.DymMemorySd.inputStringSd = new string[79];
                        CoreSD.DymMemorySd.totalInput = 0;
                        CoreSD.DymMemorySd.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreSD.ScreenSd.inputScreenSd.reNew();
                        CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreSD.Sd.Init();
                        break;
                    }
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreREG.Reg.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreREG.ScreenReg.InitScreen();
                        CoreREG.InternalProcess.StaMemoryReg.Init();
                        CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
                        CoreREG.DymMemoryReg.inputArrayReg.OnChange += new EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange);
                        CoreREG.DymMemoryReg.inputStringReg = new string[79];
                        CoreREG.DymMemoryReg.totalInput = 0;
                        CoreREG.DymMemoryReg.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreREG.ScreenReg.inputScreenReg.reNew();
                        CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        // The five values 220 to 224 open the same mode and pass their offset from
                        // 220: 220 gives 0, 222 gives 2 and 224 gives 4.
                        CoreREG.Reg.Init(result - 220);
                        break;
                    }
                case 225:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreREGQ.RegQ.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreREGQ.ScreenRegQ.InitScreen();
                        CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                        CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new CoreREGQ.InputArrayRegQ();
                        CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += new EventHandler(CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange);
                        CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];
                        CoreREGQ.DymMemoryRegQ.totalInput = 0;
                        CoreREGQ.DymMemoryRegQ.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                        CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreREGQ.RegQ.Init();
                        break;
                    }
                case 23:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreBase.Base.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreBase.ScreenBase.InitScreen();
                        CoreBase.InternalProcess.StaMemoryBase.Init();
                        CoreBase.DymMemoryBase.inputArrayBase = new CoreBase.InputArrayBase();
                        CoreBase.DymMemoryBase.inputArrayBase.OnChange += new EventHandler(CoreBase.ScreenBase.inputArrayBase_OnChange);
                        CoreBase.DymMemoryBase.inputStringBase = new string[79];
                        CoreBase.DymMemoryBase.totalInput = 0;
                        CoreBase.DymMemoryBase.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreBase.ScreenBase.inputScreenBase.reNew();
                        CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreBase.Base.Init();
                        break;
                    }
                case 312:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreUnknown2.Unknown2.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreUnknown2.ScreenUnknown2.InitScreen();
                        CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();
                        CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new CoreUnknown2.InputArrayUnknown2();
                        CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new EventHandler(CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);
                        CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];
                        CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                        CoreUnknown2.DymMemoryUnknown2.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
                        CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreUnknown2.Unknown2.Init();
                        break;
                    }
                case 313:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreUnknown3.Unknown3.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreUnknown3.ScreenUnknown3.InitScreen();
                        CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();
                        CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new CoreUnknown3.InputArrayUnknown3();
                        CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += new EventHandler(CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange);
                        CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
                        CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                        CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
                        CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreUnknown3.Unknown3.Init();
                        break;
                    }
                case 322:
                    {
                        destroy();
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreDegree2.Degree2.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreDegree2.ScreenDegree2.InitScreen();
                        CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                        CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new CoreDegree2.InputArrayDegree2();
                        CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange);
                        CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];
                        CoreDegree2.DymMemoryDegree2.totalInput = 0;
                        CoreDegree2.DymMemoryDegree2.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                        CoreDegree2.ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreDegree2.Degree2.Init();
                        break;
                    }
                case 323:
                    {
                        On54();
                        // Choosing this mode again keeps the entered state. On54 walks back or
                        // redraws, and then the shared output line is drawn as 0.
                        DisplayScreen.OutScreen.Draw(0d);
                        break;
                    }
                case 33:
                    {
                        // Unlike the other switches, this case and case 34 do not call destroy.
                        // rthP keeps its visibility, and wakeup is not called again here, though
                        // Mode1_OnReturn has already called it.
                        ScreenDegree3.eqnP.Visible = false;
                        outScreenDegree3.iP.Visible = false;
                        outScreenDegree3.angleP.Visible = false;
                        outScreenDegree3.riP.Visible = false;
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreMAT.Mat.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreMAT.ScreenMat.InitScreen();
                        CoreMAT.InternalProcess.StaMemoryMat.Init();
                        CoreMAT.DymMemoryMat.inputArrayMat = new CoreMAT.InputArrayMat();
                        CoreMAT.DymMemoryMat.inputArrayMat.OnChange += new EventHandler(CoreMAT.ScreenMat.inputArrayMat_OnChange);
                        CoreMAT.DymMemoryMat.inputStringMat = new string[79];
                        CoreMAT.DymMemoryMat.totalInput = 0;
                        CoreMAT.DymMemoryMat.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreMAT.ScreenMat.inputScreenMat.reNew();
                        CoreMAT.ScreenMat.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreMAT.Mat.Init();
                        break;
                    }
                case 34:
                    {
                        ScreenDegree3.eqnP.Visible = false;
                        outScreenDegree3.iP.Visible = false;
                        outScreenDegree3.angleP.Visible = false;
                        outScreenDegree3.riP.Visible = false;
                        ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(CoreVCT.Vct.ButtonClick);
                        Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        CoreVCT.ScreenVct.InitScreen();
                        CoreVCT.InternalProcess.StaMemoryVct.Init();
                        CoreVCT.DymMemoryVct.inputArrayVct = new CoreVCT.InputArrayVct();
                        CoreVCT.DymMemoryVct.inputArrayVct.OnChange += new EventHandler(CoreVCT.ScreenVct.inputArrayVct_OnChange);
                        CoreVCT.DymMemoryVct.inputStringVct = new string[79];
                        CoreVCT.DymMemoryVct.totalInput = 0;
                        CoreVCT.DymMemoryVct.posInput = 0;
                        Memory.Status.Edit = true;
                        CoreVCT.ScreenVct.inputScreenVct.reNew();
                        CoreVCT.ScreenVct.timerCursor.Tick -= new EventHandler(ScreenDegree3.timerCursor_Tick);
                        CoreVCT.Vct.Init();
                        break;
                    }
                case 41:
                    {
                        // 41, 42 and 43 set Config.Configure.Mode to 1, 2 and 3 respectively, then
                        // restore Edit and redraw as a cancel does.
                        Config.Configure.Mode = 1;
                        Memory.Status.Edit = Edit;
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        // This redraws the current prompt or root with its value, so it is shown
                        // under the new configuration mode.
                        DrawTenBien(degree3Status.popPosition);
                        break;
                    }
                case 42:
                    {
                        Config.Configure.Mode = 2;
                        Memory.Status.Edit = Edit;
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        DrawTenBien(degree3Status.popPosition);
                        break;
                    }
                case 43:
                    {
                        Config.Configure.Mode = 3;
                        Memory.Status.Edit = Edit;
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        DrawTenBien(degree3Status.popPosition);
                        break;
                    }
                case 51:
                case 52:
                case 53:
                    {
                        // These results do nothing beyond restoring Edit and redrawing the input
                        // view and label; this method applies no setting for them.
                        Memory.Status.Edit = Edit;
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        DrawTenBien(degree3Status.popPosition);
                        break;
                    }
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    {
                        // The eight values from 610 to 641 get the same handling as 51 to 53: Edit
                        // is restored and the view and label are redrawn.
                        Memory.Status.Edit = Edit;
                        ScreenDegree3.inputArrayDegree3_OnChange(new object(), new EventArgs());
                        DrawTenBien(degree3Status.popPosition);
                        break;
                    }
            }
        }

        /// <summary>
        /// Maps a key number plus the pending flags to up to two tokens. Both outputs are reset
        /// first, so a key with no case or an empty case yields nothing. Within a case the flags
        /// are tested in the order shift, alpha, RCL, STO; the first flag that is set is cleared
        /// and decides the output, and later ones stay set. For example, with alpha and RCL both
        /// set, key 30 gives "(A)", clears alpha and leaves RCL set.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                //SHIFT LINE
                case 10:
                    {
                        // Keys 10 and 11 produce no token in any state. A press only clears the
                        // first pending flag, so pressing them cancels shift, alpha, RCL or STO.
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                        }
                        else result = "";
                        break;
                    }
                case 11:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                        }
                        else result = "";
                        break;
                    }
                case 12:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            // Outside edit mode, this key's tokens are preceded by "(Ans)". For
                            // example, shift then key 12 with Edit off gives result "(Ans)" and st
                            // "[!]", and OnXX appends both in that order. With Edit on, only "[!]"
                            // is appended.
                            if (!Memory.Status.Edit)
                            {
                                result = "(Ans)";
                                st = "[!]";
                            }
                            else result = "[!]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                        }
                        else if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[^-1]";
                        }
                        else result = "[^-1]";
                        break;
                    }
                case 20:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            // Returning here leaves result and st as the empty strings set at the
                            // top, with shift already cleared, so OnXX appends nothing. The return
                            // has the same effect as the break.
                            if (Memory.Status.Edit) return;
                            outScreenDegree3.DrawABCDC();
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;

                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                        }
                        else
                            if (Memory.Status.Edit)
                        {
                            result = "[/]";
                        }
                        else
                        {
                            outScreenDegree3.DrawThapPhanPhanSo();
                        }
                        break;
                    }
                case 21:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "[cuberoot]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;

                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                        }
                        else
                            result = "[sqrt]";
                        break;
                    }
                case 22:
                    {

                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            // Follows the same "(Ans)" rule as key 12: shift gives "[x³]" and a
                            // plain press gives "[x²]", each preceded by "(Ans)" when Edit is off.
                            if (!Memory.Status.Edit)
                            {
                                result = "(Ans)";
                                st = "[x³]";
                            }
                            else result = "[x³]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x²]";
                        }
                        else result = "[x²]";
                        break;
                    }
                case 23:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            // The same "(Ans)" rule applies here, with "[root]" under shift and
                            // "[^]" on a plain press.
                            if (!Memory.Status.Edit)
                            {
                                result = "(Ans)";
                                st = "[root]";
                            }
                            else result = "[root]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            if (!Memory.Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[^]";
                        }
                        else result = "[^]";
                        break;
                    }
                case 24:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "[10^]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "[lg]";
                        break;
                    }
                case 25:
                    {
                        // Unlike most keys, alpha here produces a token, "(e)", while RCL and STO
                        // only clear their flag. Shift gives "[e^]" and a plain press gives
                        // "[ln]".
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "[e^]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(e)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "[ln]";
                        break;
                    }


                //ALPHA LINE
                case 30:
                    {
                        // On keys 30 to 35 and 43 to 45, alpha and RCL give the same variable
                        // token, so "(A)" is appended whether the key is reached through alpha or
                        // through RCL. STO only clears its flag and appends nothing.
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(A)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(A)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "-";
                        break;
                    }
                case 31:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            // Shift and a plain press behave alike here. While editing they append
                            // "[degree]"; otherwise they call DrawDegreeThapPhan and append
                            // nothing.
                            if (Memory.Status.Edit)
                            {
                                result = "[degree]";
                            }
                            else
                            {
                                outScreenDegree3.DrawDegreeThapPhan();
                                result = "";
                            }
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(B)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(B)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                            result = "";
                        }
                        else if (Memory.Status.Edit)
                        {
                            result = "[degree]";
                        }
                        else
                        {
                            outScreenDegree3.DrawDegreeThapPhan();
                            result = "";
                        }
                        break;
                    }
                case 32:
                    {
                        // Shift and a plain press of key 32 yield nothing, so only its alpha or
                        // RCL form appends a token. Key 45 behaves the same way.
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(C)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(C)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "";
                        break;
                    }
                case 33:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "[arcsin]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(D)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(D)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "[sin]";
                        break;
                    }
                case 34:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "[arccos]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(E)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(E)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "[cos]";
                        break;
                    }
                case 35:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "[arctan]";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(F)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(F)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "[tan]";
                        break;
                    }
                case 42:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "(";
                        break;
                    }
                case 43:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(X)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(X)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = ")";
                        break;
                    }
                case 44:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = ";";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(Y)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(Y)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = ",";
                        break;
                    }
                case 45:
                    {
                        if (Memory.Status.shift) // Nhan tu Shift
                        {
                            Memory.Status.shift = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)// Nhan tu Alpha
                        {
                            Memory.Status.alpha = false;
                            result = "(M)";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "(M)";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "";
                        break;
                    }

                //7 8 9 LINE
                case 50:
                    {
                        // Keys 50 to 52, 60 to 62, 70 to 72 and 80 give a digit on a plain press.
                        // Under shift, every one of them except key 80 gives a token in angle
                        // brackets; key 80 gives nothing. On these keys, alpha, RCL and STO only
                        // clear their flag.
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<M>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "7";
                        break;
                    }
                case 51:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<G>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "8";
                        break;
                    }
                case 52:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<T>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "9";
                        break;
                    }

                //456LINE
                case 60:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<micro>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "4";
                        break;
                    }
                case 61:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<m>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "5";
                        break;
                    }
                case 62:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<k>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "6";
                        break;
                    }
                case 63:
                    {
                        // Key 63 gives "[x]" on a plain press and "[P]" under shift, and key 64
                        // gives "[:]" and "[C]". Neither key adds an "(Ans)" prefix, even outside
                        // edit mode.
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[P]";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "[x]";
                        break;
                    }
                case 64:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[C]";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "[:]";
                        break;
                    }

                //123 LINE
                case 70:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<f>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "1";
                        break;
                    }
                case 71:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<p>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "2";
                        break;
                    }
                case 72:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "<n>";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "3";
                        break;
                    }
                case 73:
                    {
                        // Keys 73 and 74 give "[+]" and "[-]" on a plain press, and "[Pol(]" and
                        // "[Rec(]" under shift. As with key 63, no "(Ans)" prefix is added outside
                        // edit mode.
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[Pol(]";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "[+]";
                        break;
                    }
                case 74:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[Rec(]";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "[-]";
                        break;
                    }

                //0.EXP LINE
                case 80:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                            result = "0";
                        break;
                    }
                case 81:
                    {
                        // Key 81 gives "[Rand#]" under shift and "." on a plain press; key 82
                        // gives "(pi)" and "E" in the same way.
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "[Rand#]";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        result = ".";
                        break;
                    }
                case 82:
                    {
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "(pi)";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "E";
                        break;
                    }
                case 83:
                    {
                        if (Memory.Status.shift)
                        {
                            // Shift opens the DRG menu from inside this mapping and appends
                            // nothing now; the token chosen there is appended later by
                            // dRG_OnReturn. A plain press appends "(Ans)" whatever the edit state.
                            Memory.Status.shift = false;
                            Degree3.OnDRG();
                            result = "";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "(Ans)";
                        break;
                    }

                //MULTI LINE

                case 84:
                    {
                        // ButtonClick sends key 84 to On84, never to OnXX, so this case runs only
                        // when changeButtonToString or OnXX is called directly with 84. It then
                        // yields "%" under shift and nothing otherwise.
                        if (Memory.Status.shift)
                        {
                            Memory.Status.shift = false;
                            result = "%";
                        }
                        else
                        if (Memory.Status.alpha)
                        {
                            Memory.Status.alpha = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.RCL)
                        {
                            Memory.Status.RCL = false;
                            result = "";
                        }
                        else
                        if (Memory.Status.STO)
                        {
                            Memory.Status.STO = false;
                            result = "";
                        }
                        else result = "";
                        break;
                    }
                case 13:
                    {
                        // The cases from here on only break, leaving both outputs empty and every
                        // flag untouched. Keys 13, 40 and 41 among them reach their own handlers
                        // from ButtonClick instead.
                        break;
                    }
                case 14:
                    {
                        break;
                    }
                case 15:
                    {
                        break;
                    }
                case 16:
                    {
                        break;
                    }
                case 17:
                    {
                        break;
                    }
                case 18:
                    {
                        break;
                    }
                case 19:
                    {
                        break;
                    }
                case 26:
                    {
                        break;
                    }
                case 27:
                    {
                        break;
                    }
                case 28:
                    {
                        break;
                    }
                case 29:
                    {
                        break;
                    }
                case 36:
                    {
                        break;
                    }
                case 37:
                    {
                        break;
                    }
                case 38:
                    {
                        break;
                    }
                case 39:
                    {
                        break;
                    }
                case 40:
                    {
                        break;
                    }
                case 41:
                    {
                        break;
                    }
                case 46:
                    {
                        break;
                    }
                case 47:
                    {
                        break;
                    }
                case 48:
                    {
                        break;
                    }
                case 49:
                    {
                        break;
                    }
                case 65:
                    {
                        break;
                    }
                case 66:
                    {
                        break;
                    }
                case 67:
                    {
                        break;
                    }
                case 68:
                    {
                        break;
                    }
                case 69:
                    {
                        break;
                    }
                case 75:
                    {
                        break;
                    }
                case 76:
                    {
                        break;
                    }
                case 77:
                    {
                        break;
                    }
                case 78:
                    {
                        break;
                    }
                case 79:
                    {
                        break;
                    }
            }
        }

        public static void ButtonClick(object sender, EventArgs e)
        {
            // sender must be a string, or the cast throws InvalidCastException. Its first
            // character is dropped and the rest is parsed as a decimal integer; for a sender of
            // "k54" the key is 54 and On54 runs. A remainder that is not a number makes ToInt32
            // throw FormatException, and an empty sender makes Substring throw.
            string str = (string)sender;
            string strc = str.Substring(1);
            int btnID = System.Convert.ToInt32(strc);
            // The case labels listed together with default are documentation only. Every key
            // number without its own case goes to OnXX, including numbers that are not listed at
            // all. Cases 53, 54, 13, 40, 41 and 84 still reach their own handlers because the position
            // of default in a C# switch does not affect matching.
            switch (btnID)
            {
                // Keys 0 to 7 each map to one handler and never pass through changeButtonToString,
                // so the pending flags are handled only by those handlers' own checks.
                case 0:
                    {
                        OnShift();
                        break;
                    }
                case 1:
                    {
                        OnAlpha();
                        break;
                    }
                case 2:
                    {
                        OnUp();
                        break;
                    }
                case 3:
                    {
                        OnDown();
                        break;
                    }
                case 4:
                    {
                        OnLeft();
                        break;
                    }
                case 5:
                    {
                        OnRight();
                        break;
                    }
                case 6:
                    {
                        OnMode();
                        break;
                    }
                case 7:
                    {
                        OnOn();
                        break;
                    }
                case 10:
                case 11:
                case 12:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 42:
                case 43:
                case 44:
                case 45:
                case 50:
                case 51:
                case 52:
                case 60:
                case 61:
                case 62:
                case 63:
                case 64:
                case 70:
                case 71:
                case 72:
                case 73:
                case 74:
                case 80:
                case 81:
                case 82:
                case 83:
                default:
                    {
                        OnXX(btnID);
                        break;
                    }
                case 53:
                    {
                        On53();
                        break;
                    }
                case 54:
                    {
                        On54();
                        break;
                    }
                case 13:
                    {
                        On13();
                        break;
                    }
                case 40:
                    {
                        On40();
                        break;
                    }
                case 41:
                    {
                        On41();
                        break;
                    }
                case 84:
                    {
                        On84();
                        break;
                    }
            }
        }
    }
}
