/*
 * Runs the calculator's regression statistics mode. It turns key presses into input tokens,
 * evaluates the input line, saves data points into the regression model picked at start, and hands
 * control to menus, error prompts and other calculator modes. ButtonClick parses the key ID and
 * sends modifier, arrow and action keys to their own handlers; every other key goes through
 * changeButtonToString and OnXX, which append the resulting tokens to DymMemoryReg. A menu or
 * prompt takes over by replacing Screen.ClickHandler on Form1.OnButtonClick and reports back
 * through an OnReturn handler, and most menu handlers write the saved Edit value back into
 * Status.Edit. When EvalColon loads the input into ring, each later "=" evaluates one entry in
 * On84Disp, with StatusDisp and OnReadyDisp recording that stepping state. Init has to run before
 * the key handlers, because it creates outScreenReg and stat and hooks the cursor timer.
 */
using System;
using System.Windows.Forms;
using MIVIREX.BaseCode;
using MIVIREX.CoreREG;
using MIVIREX.Config;
using MIVIREX.CoreREG.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using MIVIREX.IO;
using MIVIREX.Memory;
using MIVIREX.Menu;
using MIVIREX.ResMan;
using Screen = MIVIREX.DisplayScreen.Screen;

// stat
// REG
namespace MIVIREX.CoreREG
{
    /// <summary>
    /// All members are static, so only one REG session exists at a time. Every handler shares these
    /// fields with the global Status flags, the DymMemoryReg input buffer and the StaMemoryReg
    /// stored values.
    /// </summary>
    public class Reg
    {
        /// <summary>
        /// Allows browsing saved data with UP and DOWN, and turns on the 80-entry prompt in
        /// OnSaveStat. Init sets it true and the OK choice of that prompt sets it false; after
        /// that, browsing stored data and the limit check are both skipped.
        /// </summary>
        public static bool canView; // > 80 du lieu va nhap them 
        /// <summary>
        /// lastValueX, lastValueY and lastFreq are what OnSaveStat passes to stat.save. On84 sets X
        /// from Ans, Y to 0 and the frequency to 1.
        /// </summary>
        public static Fraction lastValueX; // so lieu X
        public static Fraction lastValueY; // so lieu Y
        public static Fraction lastFreq; // so frequency
        /// <summary>
        /// The regression model chosen by Init from the statType code. OnSaveStat adds points
        /// through save and drawN shows its Count. The 80-entry check and the empty checks in OnUp
        /// and OnDown all read freqXY.Count.
        /// </summary>
        public static Stat stat; // thong ke so mot
        /// <summary>
        /// A copy of Status.Edit taken when a menu or dialog opens. The matching return handler
        /// writes it back, so the editing state from before the menu returns once the menu closes.
        /// </summary>
        private static bool Edit;
        /// <summary>
        /// Backing field for StatusDisp. It is written only through the property setter, which
        /// keeps the dispP indicator matching it.
        /// </summary>
        private static bool mStatusDisp;
        /// <summary>
        /// Set by On84 when EvalColon returns true. While it is set, "=" goes to On84Disp instead
        /// of evaluating the line. It is cleared by Init, by On84 for a single result, by On84Disp
        /// before it evaluates a typed line outside step display, and by both stepping prompt
        /// handlers.
        /// </summary>
        public static bool OnReadyDisp;
        /// <summary>
        /// Holds the entries loaded by EvalColon, which receives it by reference and so can replace
        /// the instance. On84Disp pops the next entry on each step and reads isEnd to decide
        /// whether stepping goes on. msg_OnReturn_84Disp copies its contents with toArray after an
        /// error.
        /// </summary>
        public static Ring ring;
        /// <summary>
        /// Draws the result line. Init creates a new one each time it runs, so any handler that
        /// draws a result depends on Init having run first.
        /// </summary>
        public static OutScreenReg outScreenReg;
        /// <summary>
        /// True while a stepped evaluation is on screen and further "=" presses on an empty line
        /// continue through ring. Setting it also sets OutScreen.dispP.Visible, so the indicator
        /// matches the flag.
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
        /// Starts REG mode with one regression model and resets the display state. It marks the
        /// mode in SystemMemory, builds a new result-line renderer, hooks the cursor blink, leaves
        /// step display, draws 0, shows the REG panel, picks the model, enables data browsing and
        /// records the input mode. It does not reset DymMemoryReg; SubModeOnReturn calls
        /// DymMemoryReg.Init first when it restarts REG.
        /// </summary>
        public static void Init(int statType)
        //statType: 0 - Kieu tuyen tinh Linear
        //1 - Kieu logarit
        //2 - Kieu ham mu
        //3 - Kieu luy thua
        //4 - Kieu y nguoc (nghich dao)
        {
            SystemMemory.modeStatus = ModeStatus.Reg;


            outScreenReg = new OutScreenReg();

            // Adds the blink handler to the cursor timer. Each mode switch and restart in
            // SubModeOnReturn removes it first, so a restart through Init ends with one
            // subscription. Two subscriptions would make the handler run twice per tick.
            ScreenReg.timerCursor.Tick += ScreenReg.timerCursor_Tick;
            // This goes through the property, so the dispP indicator is hidden too. OnReadyDisp is
            // cleared next, so the first "=" evaluates the typed line instead of stepping.
            StatusDisp = false;
            OnReadyDisp = false;

            // The result line starts at zero before any line is evaluated.
            outScreenReg.Draw(Fraction.num0);
            ScreenReg.regP.Visible = true;
            // Each case only builds a different model, and the rest of REG reaches it through
            // stat. A statType outside 0 to 4 matches no case and leaves stat as it was.
            switch (statType)
            {
                case 0: // LIN
                    var statLin = new StatLin();
                    stat = statLin;
                    break;
                case 1:
                    var statLog = new StatLog();
                    stat = statLog;
                    break;
                case 2:
                    var statExp = new StatExp();
                    stat = statExp;
                    break;
                case 3:
                    var statPow = new StatPow();
                    stat = statPow;
                    break;
                case 4:
                    var statInv = new StatInv();
                    stat = statInv;
                    break;
            }
            canView = true;
            // The input mode code is 220 plus the type. For example, statType 3 gives 223, the
            // same code SubModeOnReturn accepts to restart REG with type 3.
            Configure.InputMode = statType + 220;
        }

        //So nut 
        public static void OnMemory(string token)
        {
            if (token == "") return;
            DymMemoryReg.addInputString(token);
            On84();
        }

        //Ham MENU CONST
        public static void On13()
        {
            Edit = Status.Edit;
            var const1 = new Const(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = const1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            const1.OnReturn += const1_OnReturn;
        }

        /// <summary>
        /// Restores the editing state saved in On13, appends the menu's stResult string to the
        /// input and redraws. No result code is checked, so whatever stResult holds is appended.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            var const1 = (Const) sender;
            DymMemoryReg.addInputString(const1.stResult);
            outScreenReg.refresh();
        }

        /// <summary>
        /// Recalls a stored value by appending its token. ok records whether editing was off before
        /// the token went in. Only in that case is On84 called and the image of arrayE[1] changed;
        /// during editing, the token simply joins the line.
        /// </summary>
        public static void OnRCL(string st)
        {
            bool ok = false;
            if (!Status.Edit)
                ok = true;
            DymMemoryReg.addInputString(st);
            if (ok)
            {
                On84();
                ScreenReg.arrayE[1].Image = 110;
            }
        }

        /// <summary>
        /// Opens the DRG menu, saving Status.Edit for dRG_OnReturn.
        /// </summary>
        public static void OnDRG()
        {
            Edit = Status.Edit;
            var drg1 = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = drg1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            drg1.OnReturn += dRG_OnReturn;
        }

        /// <summary>
        /// Result 0 clears the input the way AC does. Results 11 to 13 append one of three tokens
        /// and redraw, without touching Configure.Mode. Any other result only restores Status.Edit.
        /// </summary>
        private static void dRG_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            var drg1 = (DRG) sender;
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
        /// Toggles the STO and RCL prefixes, which changeButtonToString consumes on the next key.
        /// With shift, STO flips and RCL is cleared; without it, RCL flips and STO is cleared, so
        /// after either branch at most one of them is set. A pending alpha is only cancelled, and
        /// nothing happens when Status.On is false.
        /// </summary>
        public static void On40()
        {
            if (Status.On == false) return;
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

        ////////////////  01  ////////////////
        // Xoa
        ////////////////  01  ////////////////
        public static void On53() // DEL || INS
        {
            if (Status.On == false) // off va khong shift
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
                return;
            }
            else DymMemoryReg.removeInputString();
        }

        /// <summary>
        /// Resets the input line: editing is turned on, both buffer counters go to 0, the input
        /// screen is cleared and the result line shows 0. Many menu and prompt handlers call it to
        /// cancel. A pending alpha only clears alpha and leaves the input alone.
        /// </summary>
        public static void On54() // AC || OFF
        {
            if (Status.On == false) return;
            if (Status.alpha)
            {
                Status.alpha = false;
                return;
            }
            if (Status.shift)
            {
                Status.shift = false;
                Status.On = false;
                ScreenReg.inputScreenReg.reNew();
            }
            // totalInput and posInput are cleared together, so the cursor position stays inside
            // the now empty buffer.
            if (Status.Edit == false) Status.Edit = true;
            DymMemoryReg.totalInput = 0;
            DymMemoryReg.posInput = 0;
            ScreenReg.inputScreenReg.reNew();
            outScreenReg.Draw(Fraction.num0);
        }


        /// <summary>
        /// Evaluates a typed line during stepping, or the next stepped entry. If input is present
        /// and step display is off, it clears OnReadyDisp and lets On84 evaluate normally. If input
        /// is present during step display, it evaluates that line but stays in step mode. If there
        /// is no input, it moves the next entry from ring into the buffer and evaluates it. Errors
        /// open a prompt and return before any state is cleared.
        /// </summary>
        public static void On84Disp()
        {
            // Receives the popped entry's tokens. Its 79 slots match the input buffers this file
            // creates for the other modes.
            string[] pops = new string[79];
            int popn = 0;
            // isEnd is read before the pop below, so it shows whether ring was already at its end
            // before this step. The success path uses it to decide whether step display stays on.
            bool statusDispOld = ring.isEnd;
            if (DymMemoryReg.totalInput > 0)
            {
                if (StatusDisp == false)
                {
                    // Without this, On84 would send the call straight back to On84Disp, and the
                    // two would keep calling each other instead of evaluating the line.
                    OnReadyDisp = false;
                    On84();
                }
                else
                {
                    // Each failure swaps key handling to a message box and returns before the
                    // input is cleared. The user can then go back and edit the same text through
                    // msg_OnReturn_84Line.
                    try
                    {
                        Eval.EvalEqual(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput);
                        outScreenReg.Draw();
                    }
                    catch (MathError)
                    {
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    catch (SyntaxError)
                    {
                        // hien thi ra macro raic loi
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    catch (OverflowException)
                    {
                        // Overflow is shown as a math error; REG is not BASE mode, so modeBase is false.
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }
                    catch
                    {
                        var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = msg.ButtonClick;
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += msg_OnReturn_84Line;
                        return;
                    }

                    // Only a successful evaluation gets here. Editing ends and the counters reset,
                    // but StatusDisp stays true, so the next "=" on an empty line resumes stepping
                    // through ring.
                    DymMemoryReg.totalInput = 0;
                    DymMemoryReg.posInput = 0;
                    Status.Edit = false;
                }
            }
            else
            {
                // Copies the next entry's tokens from ring into pops, then appends them one by
                // one. The empty buffer then holds that entry when EvalEqual runs.
                ring.pop(ref pops, ref popn);
                for (int i = 0; i < popn; i++)
                {
                    DymMemoryReg.addInputString(pops[i]);
                }
                try
                {
                    Eval.EvalEqual(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput);
                    outScreenReg.Draw();
                }
                catch (MathError)
                {
                    // Errors during stepping return to msg_OnReturn_84Disp rather than
                    // msg_OnReturn_84, so the prompt's choice can reload the input from ring.
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                catch(SyntaxError)
                {
                    // hien thi ra macro raic loi
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                catch (OverflowException)
                {
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                catch
                {
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84Disp;
                    return;
                }
                // Example: if ring was not at its end before the pop, statusDispOld is false,
                // StatusDisp becomes true and dispP shows for the next step. If ring was already
                // at its end, StatusDisp becomes false. newWorkSpace and the counter resets then
                // free the buffer for the next "=".
                StatusDisp = !statusDispOld;
                DymMemoryReg.newWorkSpace();
                DymMemoryReg.totalInput = 0;
                DymMemoryReg.posInput = 0;
                Status.Edit = false;
            }
        }

        /// <summary>
        /// Handles the prompt raised for a stepped entry. Before the choice is read, ring's
        /// contents are copied out, the input is reset by On54 and then refilled with them. Choice
        /// 1 clears the refilled input again and leaves step display. Choices 2 and 3 turn editing
        /// on and redraw with the tokens in place. Any other choice keeps the refilled input with
        /// OnReadyDisp cleared.
        /// </summary>
        public static void msg_OnReturn_84Disp(object sender, EventArgs e)
        {
            var msg = (MsgBox) sender;
            string[] pops = new string[79];
            int popn = 0;
            ring.toArray(ref pops, ref popn);
            On54();
            for (int i = 0; i < popn; i++) DymMemoryReg.addInputString(pops[i]);
            OnReadyDisp = false;
            switch (msg.result)
            {
                case 1:
                    On54();
                    StatusDisp = false;
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    return;
                case 2:
                case 3:
                    Status.Edit = true;
                    StatusDisp = false;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.Draw(Fraction.num0);
                    return;
            }
        }

        /// <summary>
        /// Runs when an error prompt raised for a line typed during step mode closes. Step mode
        /// ends and the typed line is kept as it is.
        /// </summary>
        private static void msg_OnReturn_84Line(object sender, EventArgs e)
        {
            StatusDisp = false;
            OnReadyDisp = false;
            msg_OnReturn_84(sender, e);
        }


        /// <summary>
        /// Shows the data count. Editing ends, and the cursor timer is stopped while a fixed row of
        /// 11 display codes and stat.Count are drawn, then restarted. OnSaveStat calls it after
        /// each save, and OnUp and OnDown call it when no data is stored.
        /// </summary>
        public static void drawN()
        {
            Status.Edit = false;
            Screen.timerCursor.Enabled = false;
            int[] a = {
                          60, 110, 127, 127, 127, 127, 127, 127, 127, 127, 127
                      };
            ScreenReg.DrawString(a, 11);
            outScreenReg.Draw(stat.Count);
            Screen.timerCursor.Enabled = true;
        }

        /// <summary>
        /// Stores one data point into stat. While editing, the typed line is parsed first.
        /// Otherwise whatever lastValueX, lastValueY and lastFreq already hold is saved, for
        /// example Ans, 0 and 1 after a plain "=" in On84. On success the input is emptied, the up
        /// arrow hidden and the new count shown. On failure a prompt opens and nothing is cleared.
        /// </summary>
        public static void OnSaveStat()
        {

            // With 80 or more entries and canView still true, a RegDataFull prompt opens instead,
            // and this save does not happen. Once the prompt's OK sets canView to false, this
            // check no longer applies and later saves go ahead.
            if (stat.freqXY.Count >= 80 && canView == true)
            {
                var regData80 = new RegDataFull(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = regData80.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                regData80.OnReturn += regDataFull_OnReturn;
                return;
            }
            
            try
            {
                // EvalStat receives the three values by reference, so whatever it writes there is
                // exactly what stat.save receives on the next line.
                if (Status.Edit == true) Eval.EvalStat(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput, ref lastValueX, ref lastValueY, ref lastFreq);
                stat.save(lastValueX, lastValueY, lastFreq);
            }
            catch (Exception ex)
            {
                // As in On84 (and SD's OnSaveStat): a math error or overflow, else a syntax error.
                var msg = new MsgBox(Screen.ClickHandler, ex is MathError || ex is OverflowException ? MsgType.MathError : MsgType.SyntaxError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += msg_OnReturn_84;
                return;
            }
            // Reached only after stat.save returns. Editing is now off, so pressing save again
            // without typing a new line saves the same three values once more.
            DymMemoryReg.newWorkSpace();
            DymMemoryReg.totalInput = 0;
            DymMemoryReg.posInput = 0;
            ScreenReg.UpP.Visible = false;
            Status.Edit = false;
            drawN();
        }

        /// <summary>
        /// Choices 0 and 11 both clear the input and show 0. Choice 11 also sets canView false,
        /// which lets OnSaveStat save past 80 entries and stops OnUp and OnDown from opening
        /// RegView while data exists. Other choices do nothing.
        /// </summary>
        private static void regDataFull_OnReturn(object sender, EventArgs e)
        {
            var regdataFull = (RegDataFull)sender;
            switch (regdataFull.result)
            {
                case 0: // o cancel
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11: // o ok
                    canView = false;
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
            }
        }

        /// <summary>
        /// Opens the DISTR menu from the shifted key 72, saving Status.Edit for its return handler.
        /// </summary>
        public static void OnDISTR()
        {
            Edit = Status.Edit;
            var distr = new RegChooseDISTR(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = distr.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            distr.OnReturn += regChooseDISTR_OnReturn;
        }

        /// <summary>
        /// Result 0 clears the input the way AC does. Results 11 to 14 append one of four tokens in
        /// that order and redraw. Other results only restore Status.Edit.
        /// </summary>
        private static void regChooseDISTR_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            var distr = (RegChooseDISTR) sender;
            switch (distr.result)
            {
                case 0:
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryReg.addInputString("[DISTR1]");
                    outScreenReg.refresh();
                    break;
                case 12:
                    DymMemoryReg.addInputString("[DISTR2]");
                    outScreenReg.refresh();
                    break;
                case 13:
                    DymMemoryReg.addInputString("[DISTR3]");
                    outScreenReg.refresh();
                    break;
                case 14:
                    DymMemoryReg.addInputString("[DISTR4]");
                    outScreenReg.refresh();
                    break;
            }
        }

        /// <summary>
        /// Opens the RegChooseVar menu from the shifted key 71, saving Status.Edit for its return
        /// handler.
        /// </summary>
        public static void OnVar()
        {
            Edit = Status.Edit;
            var var = new RegChooseVar(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = var.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            var.OnReturn += regChooseVar_OnReturn;
        }

        /// <summary>
        /// Results 11 to 21 map to the eleven tokens below in order; for example, 17 appends
        /// "(CoffiA)". Result 0 clears the input the way AC does, and anything else only restores
        /// Status.Edit. The tokens are evaluated later by the Eval calls in On84.
        /// </summary>
        private static void regChooseVar_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            RegChooseVar var = (RegChooseVar) sender;
            switch (var.result)
            {
                case 0:
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryReg.addInputString("(MeanX)");
                    outScreenReg.refresh();
                    break;
                case 12:
                    DymMemoryReg.addInputString("(REG2X)");
                    outScreenReg.refresh();
                    break;
                case 13:
                    DymMemoryReg.addInputString("(REG3X)");
                    outScreenReg.refresh();
                    break;
                case 14:
                    DymMemoryReg.addInputString("(MeanY)");
                    outScreenReg.refresh();
                    break;
                case 15:
                    DymMemoryReg.addInputString("(REG2Y)");
                    outScreenReg.refresh();
                    break;
                case 16:
                    DymMemoryReg.addInputString("(REG3Y)");
                    outScreenReg.refresh();
                    break;
                case 17:
                    DymMemoryReg.addInputString("(CoffiA)");
                    outScreenReg.refresh();
                    break;
                case 18:
                    DymMemoryReg.addInputString("(CoffiB)");
                    outScreenReg.refresh();
                    break;
                case 19:
                    DymMemoryReg.addInputString("(CoffiR)");
                    outScreenReg.refresh();
                    break;
                case 20:
                    DymMemoryReg.addInputString("[xMu]");
                    outScreenReg.refresh();
                    break;
                case 21:
                    DymMemoryReg.addInputString("[yMu]");
                    outScreenReg.refresh();
                    break;
            }
        }

        /// <summary>
        /// Opens the RegChooseSum menu from the shifted key 70, saving Status.Edit for its return
        /// handler.
        /// </summary>
        public static void OnSum()
        {
            Edit = Status.Edit;
            var sum = new RegChooseSum(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = sum.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            sum.OnReturn += regChooseSum_OnReturn;
        }

        /// <summary>
        /// Results 11 to 16 append one of six tokens; for example, 13 appends "(n)". Result 0
        /// clears the input the way AC does, and other results only restore Status.Edit.
        /// </summary>
        private static void regChooseSum_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            RegChooseSum sum = (RegChooseSum) sender;
            switch (sum.result)
            {
                case 0:
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryReg.addInputString("(SumSquareX)");
                    outScreenReg.refresh();
                    break;
                case 12:
                    DymMemoryReg.addInputString("(SumX)");
                    outScreenReg.refresh();
                    break;
                case 13:
                    DymMemoryReg.addInputString("(n)");
                    outScreenReg.refresh();
                    break;
                case 14:
                    DymMemoryReg.addInputString("(SumSquareY)");
                    outScreenReg.refresh();
                    break;
                case 15:
                    DymMemoryReg.addInputString("(SumY)");
                    outScreenReg.refresh();
                    break;
                case 16:
                    DymMemoryReg.addInputString("(SumXY)");
                    outScreenReg.refresh();
                    break;
            }
        }

        /// <summary>
        /// Handles "=". The checks run in this order: power off; a pending shift outside editing,
        /// which is only cleared; step display or a pending run; then editing off. Only while
        /// editing, with neither alpha nor shift pending, is the line evaluated. A clear token is
        /// passed to OnCLR, "(Ans)" may be appended, and an input EvalColon accepts starts
        /// stepping.
        /// </summary>
        public static void On84()
        {
            if (Status.On == false) return;

            // Outside editing, "=" with shift pending only cancels the shift.
            if (Status.Edit == false && Status.shift)
            {
                Status.shift = false;
                return;
            }

            // Both stepping states go to On84Disp before the Edit check below, so "=" still steps
            // after editing has ended.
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
            if (Status.Edit == false) return;
            // While editing with alpha or shift pending, "=" does nothing and the modifier stays
            // set.
            if (!(Status.alpha || Status.shift))
            {
                try
                {
                    // findCLR comes from the COMP mode's Eval, unlike the other Eval calls here.
                    // When it matches, OnCLR receives the first token, such as "[MCL]" from the
                    // SHIFT+MODE menu, and the method returns before any evaluation.
                    if (CoreComp.InternalProcess.Eval.findCLR(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput))
                    {
                        OnCLR(DymMemoryReg.inputStringReg[0]);
                        return;
                    }
                    // When AddAfter.Check returns true, "(Ans)" is added through addInputString
                    // before evaluation, so the last answer becomes part of the line.
                    if (AddAfter.Check(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput))
                    {
                        DymMemoryReg.addInputString("(Ans)");
                    }
                    // EvalColon receives ring by reference. When it returns true, the counters are
                    // zeroed first so that On84Disp takes its empty-input branch and pops the
                    // first entry from ring.
                    if (Eval.EvalColon(DymMemoryReg.inputStringReg, DymMemoryReg.totalInput, ref ring))
                    {
                        OnReadyDisp = true;
                        DymMemoryReg.totalInput = 0;
                        DymMemoryReg.posInput = 0;
                        On84Disp();
                        return;
                    }
                    OnReadyDisp = false;
                    // A single result becomes the X value for the next save, with y 0 and
                    // frequency 1.
                    lastValueX = StaMemoryReg.Ans;
                    lastValueY = Fraction.num0;
                    lastFreq = (Fraction) 1.0;
                    outScreenReg.Draw();
                }
                catch (MathError)
                {
                    // Each catch below opens a prompt with msg_OnReturn_84 as the return handler
                    // and returns. The input and Status.Edit are left as they were, so the failed
                    // line can still be edited.
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch (SyntaxError)
                {
                    // hien thi ra macro raic loi
                    var msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch (OverflowException)
                {
                    // Overflow uses the false flag, as in On84Disp.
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
                // On success the typed line is dropped, editing ends and the up arrow is hidden,
                // while the result stays drawn by outScreenReg.
                DymMemoryReg.newWorkSpace();
                DymMemoryReg.totalInput = 0;
                DymMemoryReg.posInput = 0;
                Status.Edit = false;
                ScreenReg.UpP.Visible = false;
            }
        }

        /// <summary>
        /// Handles the prompt opened by On84 or OnSaveStat, and the one passed on by
        /// msg_OnReturn_84Line. Choice 1 clears the input. Choices 2 and 3 turn editing back on and
        /// redraw the input screen and array with 0 on the result line, so the failed line can be
        /// corrected. Other choices do nothing.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            var msg = (MsgBox) sender;
            switch (msg.result)
            {
                case 1:
                    On54();
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    return;
                case 2:
                case 3:
                    Status.Edit = true;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.Draw(Fraction.num0);
                    return;
            }
        }

        //// KEYS ////

        //AC/ON
        //Default
        //Shift || AlphA
        public static void OnXX(int btnID)
        {
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemoryReg.addInputString(result);
            }
            if (st != "")
            {
                DymMemoryReg.addInputString(st);
            }
            return;
        }

        //SHIFT	
        public static void OnShift()
        {
            if (!Status.On) return;
            Status.shift = !Status.shift;
            if (Status.alpha) Status.alpha = false;
        }

        //ALPHA
        public static void OnAlpha()
        {
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }

        //UP
        public static void OnUp()
        {
            bool temp = Status.Edit;
            if (StatusDisp) return;
            if (Status.Edit && DymMemoryReg.totalInput != 0) return;
            if (Status.Edit) Status.Edit = false;
            // With no data stored, only the count, zero, is drawn. With data stored and canView
            // false, the earlier editing state is restored and nothing opens.
            if (stat.freqXY.Count == 0)
            {
                drawN();
            }
            else if (canView==false)
            {
                Status.Edit = temp;
                return;
            }
            else
            {
                // The viewer's return code goes to regView_OnReturn, which OnDown shares.
                var regView = new RegView(Screen.ClickHandler,false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = regView.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                regView.OnReturn += regView_OnReturn;
            }
        }

        /// <summary>
        /// Result 0 clears the input, hides both arrows and shows 0. Result 1 saves through
        /// OnSaveStat. Other results below 1000 go to SubModeOnReturn minus 2: 2 becomes 0 and
        /// restores editing, 3 becomes 1 and clears, and 13 becomes 11 and switches to COMP.
        /// Results of 1000 and above do nothing.
        /// </summary>
        private static void regView_OnReturn(object sender, EventArgs e)
        {
            var regView = (RegView)sender;
            switch (regView.result)
            {
                case 0: // Cancel
                    On54();
                    ScreenReg.UpP.Visible = false;
                    ScreenReg.DownP.Visible = false;
                    outScreenReg.Draw(Fraction.num0);
                    return;
                case 1: // Save
                    OnSaveStat();
                    return;
                default:
                    if (regView.result < 1000) // Sub Mode
                    {
                        SubModeOnReturn(regView.result - 2);
                    }
                    else // Var
                    {
                    }
                    return;
            }
        }


        //DOWN
        public static void OnDown()
        {
            if (StatusDisp) return;
            // As in OnUp, moving down while editing a non-empty input does nothing.
            if (Status.Edit && DymMemoryReg.totalInput != 0) return;
            if (Status.Edit) Status.Edit = false;
            if (stat.freqXY.Count == 0)
            {
                drawN();
            }
            else
            {
                if (canView == false) return;
                var regView = new RegView(Screen.ClickHandler, true);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = regView.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                regView.OnReturn += regView_OnReturn;
            }
        }

        //LEFT
        public static void OnLeft()
        {
            if (StatusDisp) return;
            if (!Status.On) return;
            if (!Status.Edit)
            {
                ScreenReg.inputScreenReg.reNew();
                Fraction x = Fraction.num0;
                string[] symbol = new string[79];
                int symboln = 0;
                // The first pop fills a local token list. Each token is converted to screen codes
                // and added to the input screen without an immediate refresh; refreshAdd redraws
                // once at the end.
                DymMemoryReg.inputArrayReg.pop(ref symbol, ref x, ref symboln, ref StaMemory.DisplayPS);
                int[] symbolScreen = new int[10];
                int symbolScreenn = 0;
                for (int i = 0; i < symboln; i++)
                {
                    ConvertToScreen.convertToScreen(symbol[i], ref symbolScreen, ref symbolScreenn);
                    ScreenReg.inputScreenReg.add(symbolScreen, symbolScreenn, false);
                }
                // The second pop fills DymMemoryReg's own buffer and totalInput, which later edits
                // and evaluation work on.
                DymMemoryReg.inputArrayReg.pop(ref DymMemoryReg.inputStringReg, ref x, ref DymMemoryReg.totalInput,
                                               ref StaMemoryReg.DisplayDo);
                // posInput set to totalInput, and posCursor set to n, put the buffer cursor and
                // the screen cursor both at the end.
                DymMemoryReg.posInput = DymMemoryReg.totalInput;
                ScreenReg.inputScreenReg.posCursor = ScreenReg.inputScreenReg.n;
                ScreenReg.inputScreenReg.refreshAdd();
                Status.Edit = true;
            }
            else
            {
                // posInput stays within 0 to totalInput, and the buffer and screen cursors move
                // together.
                if (DymMemoryReg.posInput > 0)
                {
                    DymMemoryReg.posInput--;
                    ScreenReg.inputScreenReg.moveLeft();
                }
            }
        }

        //RIGHT
        public static void OnRight()
        {
            if (StatusDisp) return;
            if (!Status.On) return;
            if (!Status.Edit)
            {
                ScreenReg.inputScreenReg.reNew();
                Fraction x = Fraction.num0;
                string[] symbol = new string[79];
                int symboln = 0;
                DymMemoryReg.inputArrayReg.pop(ref symbol, ref x, ref symboln, ref StaMemory.DisplayPS);
                int[] symbolScreen = new int[10];
                int symbolScreenn = 0;
                for (int i = 0; i < symboln; i++)
                {
                    ConvertToScreen.convertToScreen(symbol[i], ref symbolScreen, ref symbolScreenn);
                    ScreenReg.inputScreenReg.add(symbolScreen, symbolScreenn, false);
                }
                DymMemoryReg.inputArrayReg.pop(ref DymMemoryReg.inputStringReg, ref x, ref DymMemoryReg.totalInput,
                                               ref StaMemoryReg.DisplayDo);
                // Unlike OnLeft, both cursors start at position 0.
                DymMemoryReg.posInput = 0;
                ScreenReg.inputScreenReg.posCursor = 0;
                ScreenReg.inputScreenReg.refreshAdd();
                Status.Edit = true;
            }
            else
            {
                if (DymMemoryReg.posInput < DymMemoryReg.totalInput)
                {
                    DymMemoryReg.posInput++;
                    ScreenReg.inputScreenReg.moveRight();
                }
            }
        }

        //MODE
        public static void OnMode()
        {
            Status.alpha = false;
            Status.Hyp = false;
            Status.RCL = false;
            Status.STO = false;
            ScreenReg.regP.Visible = false;
            Configure.sleep();
            // With shift pending, the clear menu opens and shift is consumed; otherwise the Mode1
            // menu opens.
            if (Status.shift)
            {
                Status.shift = false;
                Edit = Status.Edit;
                var regChooseCLR = new RegChooseCLR(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = regChooseCLR.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                regChooseCLR.OnReturn += regChooseCLR_OnReturn;
            }
            else
            {
                Edit = Status.Edit;
                var mode1 = new Mode1(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = mode1.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                mode1.OnReturn += Mode1_OnReturn;
            }
        }

        /// <summary>
        /// Zeros the variables, M and Ans, then redraws the result line. The data is kept.
        /// </summary>
        public static void ClearMem()
        {
            StaMemoryReg.A = StaMemoryReg.B = StaMemoryReg.C = StaMemoryReg.D = StaMemoryReg.E = StaMemoryReg.F = Fraction.num0;
            StaMemoryReg.X = StaMemoryReg.Y = StaMemoryReg.M = Fraction.num0;
            Memory.StaMemory.clearMemory();
            StaMemoryReg.Ans = Fraction.num0;
            outScreenReg.Draw();
        }

        /// <summary>
        /// Draws a fixed row of 11 display codes through OutScreen.DrawString; no setting is
        /// changed here.
        /// </summary>
        public static void ClearMode()
        {
            int[] block = new int[11] { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
            OutScreen.DrawString(block, 11);
        }

        /// <summary>
        /// Runs a clear token entered through SHIFT+MODE, then empties the input and ends editing.
        /// </summary>
        public static void OnCLR(string st)
        {
            // "[All]" matches both tests, so it runs ClearMem and then ClearMode. Any other token
            // only empties the input and ends editing.
            if (st == "[MCL]" || st == "[All]")
                ClearMem();
            if (st == "[Mode]" || st == "[All]")
                ClearMode();
            DymMemoryReg.newWorkSpace();
            DymMemoryReg.totalInput = 0;
            DymMemoryReg.posInput = 0;
            Status.Edit = false;
        }

        /// <summary>
        /// Shows the panel, wakes the configuration and restores editing. Choices 11 to 13 only
        /// append "[MCL]", "[Mode]" or "[All]". The clear itself runs on "=", where On84 detects
        /// the token and calls OnCLR. Example: choose 13, press "=", and OnCLR runs ClearMem and
        /// then ClearMode.
        /// </summary>
        private static void regChooseCLR_OnReturn(object sender, EventArgs e)
        {
            ScreenReg.regP.Visible = true;
            Configure.wakeup();
            Status.Edit = Edit;
            RegChooseCLR clr = (RegChooseCLR) sender;
            switch (clr.result)
            {
                case 0: // esc
                    On54();
                    outScreenReg.Draw(Fraction.num0);
                    break;
                case 11: // MCL
                    DymMemoryReg.addInputString("[MCL]");
                    outScreenReg.refresh();
                    break;
                case 12: // MODE
                    DymMemoryReg.addInputString("[Mode]");
                    outScreenReg.refresh();
                    break;
                case 13: // ALL
                    DymMemoryReg.addInputString("[All]");
                    outScreenReg.refresh();
                    break;
            }
            return;
        }

        /// <summary>
        /// Hides the REG panel and wakes the configuration. SubModeOnReturn calls it first on every
        /// mode switch and every restart.
        /// </summary>
        public static void destroy()
        {
            ScreenReg.regP.Visible = false;
            Configure.wakeup();
        }

        /// <summary>
        /// Undoes the panel hiding and sleep done in OnMode, then passes the menu code on. A mode
        /// switch there hides the panel again through destroy.
        /// </summary>
        public static void Mode1_OnReturn(object sender, EventArgs e)
        {
            ScreenReg.regP.Visible = true;
            Configure.wakeup();
            Mode1 mode1 = (Mode1) sender;
            SubModeOnReturn(mode1.result);
        }

        /// <summary>
        /// The codes are 0 and 1 to return or clear. Codes 11 to 34, 225 and 312 to 323 switch to
        /// another calculator mode. Codes 220 to 224 start REG again with the chosen type. Codes 41
        /// to 43 set the angle unit. The rest restore editing. Every mode switch follows the same
        /// order: hide this mode, unhook the timer and key handler, then reset the target mode's
        /// buffers and call its Init.
        /// </summary>
        public static void SubModeOnReturn(int result)
        {
            // rs is the code exactly as received; only the REG restart cases use it in arithmetic.
            int rs = result;
            switch (rs)
            {
                // Returns to the line as it was: the saved editing state comes back and the input
                // screen and array are redrawn.
                case 0: // Chanc chan co edit
                    Status.Edit = Edit;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.refresh();
                    return;
                // Code 1 clears the input and draws 0 through the shared OutScreen.
                case 1: // khogn edit
                    On54();
                    OutScreen.Draw(0d);
                    return;
                // Switch to COMP. destroy and the timer unhook end REG before the key handler is
                // swapped, removing the old delegate while the field still holds it. The target's
                // screen, stored values, input array with its OnChange hook, a fresh 79-slot
                // buffer and its counters are then reset, and Edit is turned on. The target's Init
                // runs last, on empty state. The other mode cases repeat these steps with their
                // own types.
                case 11: // Comp
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreComp.Comp.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreComp.ScreenComp.InitScreen();
                    MIVIREX.CoreComp.InternalProcess.StaMemoryComp.Init();
                    MIVIREX.CoreComp.DymMemoryComp.inputArrayComp = new MIVIREX.CoreComp.InputArrayComp();
                    MIVIREX.CoreComp.DymMemoryComp.inputArrayComp.OnChange +=
                        MIVIREX.CoreComp.ScreenComp.inputArrayComp_OnChange;
                    MIVIREX.CoreComp.DymMemoryComp.inputStringComp = new string[79];
                    MIVIREX.CoreComp.DymMemoryComp.totalInput = 0;
                    MIVIREX.CoreComp.DymMemoryComp.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreComp.ScreenComp.inputScreenComp.reNew();
                    // ScreenReg's tick handler is also removed from the target's timer before the
                    // target's Init runs.
                    MIVIREX.CoreComp.ScreenComp.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreComp.Comp.Init();
                    break;
                case 12: // Cmplx
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreCMPLX.Cmplx.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreCMPLX.ScreenCmplx.InitScreen();
                    MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new MIVIREX.CoreCMPLX.InputArrayCmplx();
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange +=
                        MIVIREX.CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange;
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                    MIVIREX.CoreCMPLX.DymMemoryCmplx.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
                    MIVIREX.CoreCMPLX.ScreenCmplx.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreCMPLX.Cmplx.Init();
                    break;
                case 21: // SD
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreSD.Sd.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreSD.ScreenSd.InitScreen();
                    MIVIREX.CoreSD.InternalProcess.StaMemorySd.Init();
                    MIVIREX.CoreSD.DymMemorySd.inputArraySd = new MIVIREX.CoreSD.InputArraySd();
                    MIVIREX.CoreSD.DymMemorySd.inputArraySd.OnChange +=
                        MIVIREX.CoreSD.ScreenSd.inputArraySd_OnChange;
                    MIVIREX.CoreSD.DymMemorySd.inputStringSd = new string[79];
                    MIVIREX.CoreSD.DymMemorySd.totalInput = 0;
                    MIVIREX.CoreSD.DymMemorySd.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreSD.ScreenSd.inputScreenSd.reNew();
                    MIVIREX.CoreSD.ScreenSd.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreSD.Sd.Init();
                    break;
                // Code 22 leaves the mode, the input and Status.Edit as they are.
                case 22: // Reg
                    break;
                case 23: // Base // Ket thu lun
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreBase.Base.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreBase.ScreenBase.InitScreen();
                    MIVIREX.CoreBase.InternalProcess.StaMemoryBase.Init();
                    MIVIREX.CoreBase.DymMemoryBase.inputArrayBase = new MIVIREX.CoreBase.InputArrayBase();
                    MIVIREX.CoreBase.DymMemoryBase.inputArrayBase.OnChange +=
                        MIVIREX.CoreBase.ScreenBase.inputArrayBase_OnChange;
                    MIVIREX.CoreBase.DymMemoryBase.inputStringBase = new string[79];
                    MIVIREX.CoreBase.DymMemoryBase.totalInput = 0;
                    MIVIREX.CoreBase.DymMemoryBase.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreBase.ScreenBase.inputScreenBase.reNew();
                   
                    MIVIREX.CoreBase.ScreenBase.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreBase.Base.Init();

                    break;
                // Subtracting 220 gives statType; for example, 221 gives 1 and the StatLog model.
                // Screen.ClickHandler is left as it is. The tick handler is removed before Init
                // adds it again, so only one subscription remains.
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                    // Another REG type: the mode starts again with the new regression model.
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    // DymMemoryReg.Init resets this mode's buffers, which Init does not do itself.
                    DymMemoryReg.Init();
                    MIVIREX.Memory.Status.Edit = true;
                    ScreenReg.inputScreenReg.reNew();
                    Init(rs - 220);
                    break;
                // Switch to REGQ, with the same steps as COMP.
                case 225: // RegQ
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreREGQ.RegQ.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreREGQ.ScreenRegQ.InitScreen();
                    MIVIREX.CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new MIVIREX.CoreREGQ.InputArrayRegQ();
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange +=
                        MIVIREX.CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange;
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];
                    MIVIREX.CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    MIVIREX.CoreREGQ.DymMemoryRegQ.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                    MIVIREX.CoreREGQ.ScreenRegQ.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreREGQ.RegQ.Init();
                    break;
                // The Unknown2, Unknown3, Degree2 and Degree3 cases use the same switch steps with
                // their own types.
                case 312: // Unknown2
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreUnknown2.Unknown2.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreUnknown2.ScreenUnknown2.InitScreen();
                    MIVIREX.CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 =
                        new MIVIREX.CoreUnknown2.InputArrayUnknown2();
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange +=
                        MIVIREX.CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange;
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
                    MIVIREX.CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreUnknown2.Unknown2.Init();
                    break;
                case 313: // Unknow3
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreUnknown3.Unknown3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreUnknown3.ScreenUnknown3.InitScreen();
                    MIVIREX.CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 =
                        new MIVIREX.CoreUnknown3.InputArrayUnknown3();
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange +=
                        MIVIREX.CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange;
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
                    MIVIREX.CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreUnknown3.Unknown3.Init();
                    break;
                case 322: // Degree2
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreDegree2.Degree2.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreDegree2.ScreenDegree2.InitScreen();
                    MIVIREX.CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputArrayDegree2 =
                        new MIVIREX.CoreDegree2.InputArrayDegree2();
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange +=
                        MIVIREX.CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange;
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];
                    MIVIREX.CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    MIVIREX.CoreDegree2.DymMemoryDegree2.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                    MIVIREX.CoreDegree2.ScreenDegree2.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreDegree2.Degree2.Init();
                    break;
                case 323: // Degree3
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreDegree3.Degree3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreDegree3.ScreenDegree3.InitScreen();
                    MIVIREX.CoreDegree3.InternalProcess.StaMemoryDegree3.Init();
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3 =
                        new MIVIREX.CoreDegree3.InputArrayDegree3();
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange +=
                        MIVIREX.CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange;
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];
                    MIVIREX.CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    MIVIREX.CoreDegree3.DymMemoryDegree3.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
                    MIVIREX.CoreDegree3.ScreenDegree3.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreDegree3.Degree3.Init();
                    break;
                // The MAT and VCT cases also follow the COMP steps.
                case 33: // Mat
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreMAT.Mat.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreMAT.ScreenMat.InitScreen();
                    MIVIREX.CoreMAT.InternalProcess.StaMemoryMat.Init();
                    MIVIREX.CoreMAT.DymMemoryMat.inputArrayMat = new MIVIREX.CoreMAT.InputArrayMat();
                    MIVIREX.CoreMAT.DymMemoryMat.inputArrayMat.OnChange +=
                        MIVIREX.CoreMAT.ScreenMat.inputArrayMat_OnChange;
                    MIVIREX.CoreMAT.DymMemoryMat.inputStringMat = new string[79];
                    MIVIREX.CoreMAT.DymMemoryMat.totalInput = 0;
                    MIVIREX.CoreMAT.DymMemoryMat.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreMAT.ScreenMat.inputScreenMat.reNew();
                    MIVIREX.CoreMAT.ScreenMat.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreMAT.Mat.Init();

                    break;
                case 34: // Vct
                    destroy();
                    ScreenReg.timerCursor.Tick -= ScreenReg.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = MIVIREX.CoreVCT.Vct.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    MIVIREX.CoreVCT.ScreenVct.InitScreen();
                    MIVIREX.CoreVCT.InternalProcess.StaMemoryVct.Init();
                    MIVIREX.CoreVCT.DymMemoryVct.inputArrayVct = new MIVIREX.CoreVCT.InputArrayVct();
                    MIVIREX.CoreVCT.DymMemoryVct.inputArrayVct.OnChange +=
                        MIVIREX.CoreVCT.ScreenVct.inputArrayVct_OnChange;
                    MIVIREX.CoreVCT.DymMemoryVct.inputStringVct = new string[79];
                    MIVIREX.CoreVCT.DymMemoryVct.totalInput = 0;
                    MIVIREX.CoreVCT.DymMemoryVct.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreVCT.ScreenVct.inputScreenVct.reNew();
                    MIVIREX.CoreVCT.ScreenVct.timerCursor.Tick -= ScreenReg.timerCursor_Tick; MIVIREX.CoreVCT.Vct.Init();
                    break;
                // Codes 41 to 43 set Configure.Mode to 1, 2 or 3 and return to the line with the
                // saved editing state. The DRG menu, by contrast, only inserts tokens.
                case 41: // Deg
                    Configure.Mode = 1;
                    Status.Edit = Edit;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.refresh();
                    break;
                case 42: // Rad
                    Configure.Mode = 2;
                    Status.Edit = Edit;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.refresh();
                    break;
                case 43: // Gra
                    Configure.Mode = 3;
                    Status.Edit = Edit;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.refresh();
                    break;
                // Codes 51 to 53, and the 6xx codes after them, change no setting here; they only
                // restore editing and redraw. A code not listed matches no case and does nothing.
                case 51:
                case 52:
                case 53:
                    Status.Edit = Edit;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.refresh();
                    break;
                case 610:
                case 611:
                case 620:
                case 621:
                case 640:
                case 641:
                case 630:
                case 631:
                    Status.Edit = Edit;
                    ScreenReg.inputScreenReg_OnChange(new object(), new EventArgs());
                    ScreenReg.inputArrayReg_OnChange(new object(), new EventArgs());
                    outScreenReg.refresh();
                    break;
            }
        }


        /// <summary>
        /// Maps a key ID and the pending modifiers to at most two tokens; result and st are cleared
        /// first. For each key the order is shift, then alpha, then RCL, then STO, then the plain
        /// meaning, so only the first pending modifier is cleared on each press. Some branches act
        /// directly, by opening menus, saving, recalling, storing or redrawing the result, and
        /// leave both strings empty. For operators that follow an operand, "(Ans)" goes into result
        /// and the operator into st when editing is off.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            result = "";
            st = "";
            switch (btnID)
            {
                // Key 10 never yields a token; it only clears the first pending modifier among
                // shift, alpha, RCL and STO.
                case 10: // SHIFT
                    if (Status.shift)
                    {
                        Status.shift = false;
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

                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "";
                    break;
                // Key 11 with alpha gives "(:)"; with shift, RCL or STO pending, it only clears
                // that modifier.
                case 11: // ALPHA
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "";
                    break;
                // With shift outside editing, result is "(Ans)" and st is "[!]"; while editing
                // only "[!]" is added. Alpha, RCL and STO only cancel themselves.
                case 12: // X^-1
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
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
                    if (Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[^-1]";
                    }
                    else result = "[^-1]";
                    break;
                // Outside editing, both the shifted and the plain key 20 redraw the result through
                // outScreenReg instead of adding a token. While editing, the plain press adds
                // "[/]" and the shifted press does nothing.
                case 20: // /
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit) return;
                        outScreenReg.DrawABCDC();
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
                    outScreenReg.DrawThapPhanPhanSo();
                    break;
                // Key 21 gives tokens placed before their operand, so no "(Ans)" is added, even
                // outside editing.
                case 21: // SQRT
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
                    break;
                // Same pattern as key 12, with "[x³]" shifted and "[x²]" plain.
                case 22: // X^2
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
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
                    if (Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[x²]";
                    }
                    else result = "[x²]";
                    break;
                // Key 23 follows the key 12 pattern again, with "[root]" shifted and "[^]" plain.
                case 23: // ^
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit == false)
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
                    if (Status.Edit == false)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else result = "[^]";
                    break;
                // Keys 24 and 25 give tokens placed before their operand, without "(Ans)". Only
                // key 25 gives a token with alpha: "(e)".
                case 24: // LOG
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
                    break;
                case 25: // LN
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
                    break;
                // Keys 30 to 35, 43, 44 and 45 carry the letter variables. Alpha appends the
                // letter token, RCL calls OnRCL with it, and STO calls OnMemory with the matching
                // "[STO_...]" token. The plain key 30 gives "-", a different token from key 74's
                // "[-]".
                case 30: // -
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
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
                        OnRCL("(A)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_A]");
                        return;
                    }
                    result = "-";
                    break;
                // Outside editing, key 31 redraws the result through DrawDegreeThapPhan whether
                // shifted or not. While editing, the plain press adds "[degree]".
                case 31: // DEG
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // While editing, shift falls through and the key acts unshifted.
                        if (!Status.Edit)
                        {
                            outScreenReg.DrawDegreeThapPhan();
                            result = "";
                            return;
                        }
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
                        OnRCL("(B)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_B]");
                        result = "";
                        return;
                    }
                    if (Status.Edit)
                    {
                        result = "[degree]";
                        return;
                    }
                    outScreenReg.DrawDegreeThapPhan();
                    result = "";
                    break;
                // Key 32 has no plain or shifted token; only alpha, RCL and STO act on it.
                case 32: // Cpx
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
                        OnRCL("(C)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_C]");
                        return;
                    }

                    result = "";

                    break;
                case 33: // SIN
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
                        OnRCL("(D)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_D]");
                        return;
                    }

                    result = "[sin]";
                    break;
                case 34: // COS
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
                        OnRCL("(E)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_E]");
                        return;
                    }

                    result = "[cos]";
                    break;
                case 35: // TAN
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
                        OnRCL("(F)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_F]");
                        return;
                    }

                    result = "[tan]";
                    break;
                // Key 42 gives "(" only when no modifier is pending; a pending modifier is cleared
                // instead.
                case 42: // (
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
                    break;
                case 43: // )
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
                        OnRCL("(X)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_X]");
                        return;
                    }
                    result = ")";

                    break;
                // Key 44 gives "," when plain and ";" with shift.
                case 44: // ,
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = ";";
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
                        OnRCL("(Y)");
                        result = "";
                        return;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_Y]");
                        result = "";
                        return;
                    }

                    result = ",";
                    break;
                // Key 45, plain or shifted, saves a data point through OnSaveStat instead of
                // producing a token.
                case 45: // S
                    if (Status.shift)
                    {
                        Status.shift = false;
                        OnSaveStat();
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
                        OnRCL("(M)");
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
                    OnSaveStat();
                    result = "";
                    break;
                // The digit keys 50 to 52, 60 to 62, 70 to 72 and 80 give their digit only when no
                // modifier is pending. Key 50 with shift gives "<M>".
                case 50: // 7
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
                    break;
                case 51: // 8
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
                    result = "8";
                    break;
                case 52: // 9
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
                    result = "9";
                    break;
                case 60: // 4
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
                    result = "4";
                    break;
                case 61: // 5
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
                    result = "5";
                    break;
                case 62: // 6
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
                    result = "6";
                    break;
                // Key 63 gives "[x]", or "[P]" with shift. Key 64 gives "[:]", or "[C]" with
                // shift.
                case 63: // x
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[P]";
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
                    break;
                case 64: // :
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[C]";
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
                // Keys 70 to 72 with shift open the RegChooseSum, RegChooseVar and DISTR menus.
                // Their tokens come later, through the menu return handlers.
                case 70: // 1
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        //On Sum
                        OnSum();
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
                    break;
                case 71: // 2
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        //On Var
                        OnVar();
                        return; ;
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
                    break;
                case 72: // 3
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
                        //ON distr
                        OnDISTR();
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

                    break;
                // Keys 73 and 74 give "[+]" and "[-]", or "[Pol(]" and "[Rec(]" with shift.
                case 73: // +
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Pol(]";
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
                    break;
                case 74: // -
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Rec(]";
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
                    break;
                case 80: // 0 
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
                    break;
                // Key 81 with shift gives "[Rand#]". Key 82 gives "E", or "(pi)" with shift.
                case 81: // .
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result =
                            "[Rand#]";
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
                    result =
                        ".";
                    break;
                case 82: // EXP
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
                    break;
                // Key 83 gives "(Ans)". With shift it opens the DRG menu instead.
                case 83: // ANS
                    if (Status.shift)
                    {
                        Status.shift = false;
                        OnDRG();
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
                    result =
                        "(Ans)";
                    break;
                // ButtonClick sends ID 84 to On84 and never to OnXX. Here only shift yields a
                // token, "%".
                case 84: // =
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result =
                            "%";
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

                    result =
                        "";
                    break;


                // These IDs do nothing in REG: both strings stay empty and any pending modifier
                // stays set for the next key. IDs not listed anywhere behave the same.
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
        /// Entry point for key presses while REG owns Screen.ClickHandler. The sender is the button
        /// name as a string, and everything after its first character is parsed as the key ID; for
        /// example, "b84" gives 84 and runs On84. IDs 0 to 6 go to the shift, alpha, arrow and MODE
        /// handlers. IDs 13, 40, 53, 54 and 84 go to their own handlers, and any other ID goes to
        /// OnXX.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            string buttonName = (string) sender;
            string intermediary = buttonName.Substring(1);
            // Convert.ToInt32 throws FormatException when the rest of the name is not a number,
            // and nothing here catches it.
            int btnID = Convert.ToInt32(intermediary);
            switch (btnID)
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
                default:
                    OnXX(btnID);
                    break;
            }
            return;
        }
    }
}
