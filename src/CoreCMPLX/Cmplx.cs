/*
 * Runs the complex-number calculator mode. ButtonClick turns a key id into a call. Modifier keys
 * (shift, alpha, STO, RCL) set flags in MIVIREX.Memory.Status that the next key consumes, and
 * ordinary keys become string tokens that changeButtonToString and OnXX append to DymMemoryCmplx's
 * input. On84 evaluates the typed tokens; when EvalColon returns true it has left entries in ring,
 * and On84Disp then evaluates one ring entry per call, with StatusDisp and OnReadyDisp recording
 * how far that walk has gone. Menus and error boxes take the keys by swapping Screen.ClickHandler
 * on Form1.OnButtonClick, and their OnReturn handlers restore the saved Edit flag and act on the
 * result. All state is static: the token array with totalInput and posInput, the history list
 * inputArrayCmplx, the display objects and the Edit slot kept while a menu is open.
 */
namespace MIVIREX.CoreCMPLX
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public static class Cmplx
    {
        /// <summary>
        /// Holds Status.Edit while a menu owns the keys. OnDRG, On13 and OnMode write it, and
        /// dRG_OnReturn, const1_OnReturn, cmplxChooseCLR_OnReturn and SubModeOnReturn write it
        /// back. There is one slot for all of them, so it keeps a correct value only while a single
        /// menu is open at a time.
        /// </summary>
        private static bool Edit;
        /// <summary>
        /// Backing field for StatusDisp; writing it directly would change the flag without updating
        /// the dispP panel.
        /// </summary>
        private static bool mStatusDisp;
        /// <summary>
        /// Queue of pending statements. EvalColon fills it by reference in On84, On84Disp takes one
        /// entry per call with pop, and msg_OnReturn_84Disp reads its contents with toArray. Its
        /// isEnd flag decides whether StatusDisp stays on after an entry is shown.
        /// </summary>
        public static MIVIREX.BaseCode.Ring ring;
        /// <summary>
        /// Set by On84 when EvalColon reports pending entries, so that later On84 calls are routed
        /// to On84Disp. It is cleared when On84Disp hands typed input back to On84, when no entries
        /// are pending, and when an error box from the display walk closes.
        /// </summary>
        public static bool OnReadyDisp;
        /// <summary>
        /// Created anew by every Init call. All drawing of results and the angle, i and ri panels
        /// go through this object.
        /// </summary>
        public static OutScreenCmplx outScreenCmplx;

        /// <summary>
        /// True while later ring entries remain to be shown. The setter keeps OutScreen.dispP
        /// visibility in step with the flag, so assigning the property, not mStatusDisp, is what
        /// shows or hides that panel. While it is set, On84 goes to On84Disp and OnUp, OnDown,
        /// OnLeft and OnRight do nothing.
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
                MIVIREX.DisplayScreen.OutScreen.dispP.Visible = value;
            }
        }

        /// <summary>
        /// Puts this mode into effect: it records the mode in SystemMemory, shows the mode panel,
        /// builds a fresh result display that starts at zero and sets InputMode. Each call adds
        /// timerCursor_Tick to the timer once more, so a caller that has already subscribed it must
        /// remove it first, as OnOn does just before calling Init.
        /// </summary>
        public static void Init()
        {
            MIVIREX.IO.SystemMemory.modeStatus = MIVIREX.IO.ModeStatus.Cmplx;
            MIVIREX.DisplayScreen.Screen.cmplxP.Visible = true;
            outScreenCmplx = new OutScreenCmplx();
            ScreenCmplx.timerCursor.Tick += new EventHandler(ScreenCmplx.timerCursor_Tick);
            // Assigned through the property so that dispP is hidden too. With both display flags
            // cleared, the first On84 takes the normal evaluation path.
            StatusDisp = false;
            OnReadyDisp = false;
            outScreenCmplx.Draw(CmplxNumber.num0);
            MIVIREX.Config.Configure.InputMode = 12;
            MIVIREX.Config.Configure.CmplxDS = MIVIREX.Config.Configure.CmplxDS;
        }

        /// <summary>
        /// Toggles shift while the calculator is on and always leaves alpha cleared. Example: alpha
        /// set and shift clear gives shift set and alpha clear; shift set gives shift clear.
        /// </summary>
        public static void OnShift()
        {
            if (!MIVIREX.Memory.Status.On)
            {
                return;
            }
            MIVIREX.Memory.Status.shift = !MIVIREX.Memory.Status.shift;
            if (MIVIREX.Memory.Status.alpha)
            {
                MIVIREX.Memory.Status.alpha = false;
            }
        }

        /// <summary>
        /// Toggles alpha and always clears shift, so a pending shift is dropped when alpha is
        /// pressed. It does nothing while Status.On is false.
        /// </summary>
        public static void OnAlpha()
        {
            if (!MIVIREX.Memory.Status.On)
            {
                return;
            }
            MIVIREX.Memory.Status.alpha = !MIVIREX.Memory.Status.alpha;
            MIVIREX.Memory.Status.shift = false;
        }

        /// <summary>
        /// Resets every complex register used here (A to F, X, Y, M and Ans) to num0 and calls
        /// StaMemory.clearMemory for the shared memory. Draw() runs last, so the display reflects
        /// the zeroed state.
        /// </summary>
        public static void ClearMem()
        {
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.A = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.B = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.C = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.D = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.E = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.F = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.X = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.Y = CmplxNumber.num0;
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.M = CmplxNumber.num0;
            Memory.StaMemory.clearMemory();
            MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.Ans = CmplxNumber.num0;
            outScreenCmplx.Draw();
        }

        /// <summary>
        /// Opens the DRG menu over the keys. Edit is saved first because dRG_OnReturn writes it
        /// back. The current ClickHandler is passed to the menu's constructor before the field is
        /// replaced.
        /// </summary>
        public static void OnDRG()
        {
            Edit = MIVIREX.Memory.Status.Edit;
            MIVIREX.Menu.DRG dRG = new MIVIREX.Menu.DRG(MIVIREX.DisplayScreen.Screen.ClickHandler);
            // The removal comes before ClickHandler is overwritten. Event removal matches the
            // delegate held in the field, so reassigning first would leave the old handler
            // subscribed and both would receive every click. Every menu and error box in this file
            // uses the same remove, replace, add order.
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(dRG.ButtonClick);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            dRG.OnReturn += new EventHandler(dRG_OnReturn);
        }

        /// <summary>
        /// Restores Edit, then acts on the menu result. Result 0 clears the input through On54 and
        /// draws zero; 11, 12 and 13 append "[fDeg]", "[fRad]" or "[fGra]" and refresh. Any other
        /// result only restores Edit.
        /// </summary>
        private static void dRG_OnReturn(object sender, EventArgs e)
        {
            MIVIREX.Memory.Status.Edit = Edit;
            MIVIREX.Menu.DRG drg = (MIVIREX.Menu.DRG) sender;
            switch (drg.result)
            {
                case 0:
                    On54();
                    // Drawing num0 after On54 repeats the zero On54 draws when it resets. When
                    // On54 only cancelled a pending alpha, this line still shows zero.
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;

                case 11:
                    DymMemoryCmplx.addInputString("[fDeg]");
                    outScreenCmplx.refresh();
                    break;

                case 12:
                    DymMemoryCmplx.addInputString("[fRad]");
                    outScreenCmplx.refresh();
                    break;

                case 13:
                    DymMemoryCmplx.addInputString("[fGra]");
                    outScreenCmplx.refresh();
                    break;
            }
        }

        /// <summary>
        /// Writes a fixed row of screen codes through OutScreen.DrawString. The count argument 11
        /// matches the length of the array.
        /// </summary>
        public static void ClearMode()
        {
            int[] initScreen = new int[] { 
                0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x8a, 0x89
             };
            MIVIREX.DisplayScreen.OutScreen.DrawString(initScreen, 11);
        }

        /// <summary>
        /// Called from On84 when findCLR matches, with the first input token; it expects one of the
        /// strings cmplxChooseCLR_OnReturn appends. "[All]" clears the registers and the mode row,
        /// "[MCL]" only the registers and "[Mode]" only the row; any other string clears nothing.
        /// Every call then starts a new workspace, zeroes both counters and leaves edit mode, so
        /// the clear token itself is never evaluated.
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
            DymMemoryCmplx.newWorkSpace();
            DymMemoryCmplx.totalInput = 0;
            DymMemoryCmplx.posInput = 0;
            MIVIREX.Memory.Status.Edit = false;
        }

        /// <summary>
        /// Appends a memory-command token and runs On84 straight away, so the command takes effect
        /// without a further key; an empty token does nothing. changeButtonToString passes
        /// "[STO_A]", "[M+]" and similar tokens here and leaves its own result empty, so the token
        /// is not appended twice.
        /// </summary>
        public static void OnMemory(string token)
        {
            if (token != "")
            {
                DymMemoryCmplx.addInputString(token);
                On84();
            }
        }

        /// <summary>
        /// Copies the history from the current entry to the end of the list into the input. It runs
        /// only outside edit mode and only when at least one entry follows the current one, so on
        /// the last entry nothing is copied. Example: a current entry of 3 tokens followed by an
        /// entry of 2 tokens makes 3 + 1 + 2 = 6 addInputString calls.
        /// </summary>
        public static void OnCopy()
        {
            if (!MIVIREX.Memory.Status.Edit && ((DymMemoryCmplx.inputArrayCmplx.curPointer != null) && (DymMemoryCmplx.inputArrayCmplx.curPointer.pNext != null)))
            {
                DNODE curPointer = DymMemoryCmplx.inputArrayCmplx.curPointer;
                while (curPointer != null)
                {
                    string[] member = curPointer.member;
                    // total counts the used slots of member, and slots past it are never read.
                    int total = curPointer.total;
                    for (int i = 0; i < total; i++)
                    {
                        DymMemoryCmplx.addInputString(member[i]);
                    }
                    curPointer = curPointer.pNext;
                    // The "(:)" separator goes only between entries and never after the last one.
                    if (curPointer != null)
                    {
                        DymMemoryCmplx.addInputString("(:)");
                    }
                }
            }
        }

        /// <summary>
        /// Appends the recalled register token. The edit state is read before the append, so the
        /// later test uses the state the key was pressed in. Only when the key was pressed outside
        /// edit mode is On84 run at once and element 1 of ScreenCmplx.arrayE given a new image
        /// index.
        /// </summary>
        public static void OnRCL(string st)
        {
            bool flag = false;
            if (!MIVIREX.Memory.Status.Edit)
            {
                flag = true;
            }
            DymMemoryCmplx.addInputString(st);
            if (flag)
            {
                On84();
                ScreenCmplx.arrayE[1].Image = 110;
            }
        }

        /// <summary>
        /// Opens the constant menu with the same takeover steps as OnDRG. When it closes,
        /// const1_OnReturn restores Edit and appends the chosen token.
        /// </summary>
        public static void On13()
        {
            Edit = MIVIREX.Memory.Status.Edit;
            MIVIREX.Menu.Const const2 = new MIVIREX.Menu.Const(MIVIREX.DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
            MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(const2.ButtonClick);
            Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
            const2.OnReturn += new EventHandler(const1_OnReturn);
        }

        /// <summary>
        /// Edit is restored before stResult is appended, and no redraw is requested here.
        /// </summary>
        public static void const1_OnReturn(object sender, EventArgs e)
        {
            MIVIREX.Memory.Status.Edit = Edit;
            DymMemoryCmplx.addInputString(((MIVIREX.Menu.Const) sender).stResult);
        }

        /// <summary>
        /// Cycles the memory modifiers while the calculator is on. With alpha set it only cancels
        /// alpha. With shift it consumes shift, toggles STO and clears RCL. Otherwise it clears STO
        /// and toggles RCL, so the shift and plain branches leave at most one of STO and RCL set.
        /// Example: RCL and shift set gives STO set, with RCL and shift cleared.
        /// </summary>
        public static void On40()
        {
            if (MIVIREX.Memory.Status.On)
            {
                if (MIVIREX.Memory.Status.alpha)
                {
                    MIVIREX.Memory.Status.alpha = false;
                }
                else if (MIVIREX.Memory.Status.shift)
                {
                    MIVIREX.Memory.Status.shift = false;
                    MIVIREX.Memory.Status.STO = !MIVIREX.Memory.Status.STO;
                    MIVIREX.Memory.Status.RCL = false;
                }
                else
                {
                    MIVIREX.Memory.Status.STO = false;
                    MIVIREX.Memory.Status.RCL = !MIVIREX.Memory.Status.RCL;
                }
            }
        }

        /// <summary>
        /// With shift it toggles insert mode and consumes shift. With alpha it only cancels alpha.
        /// Otherwise it removes an input token through removeInputString. It does nothing while the
        /// calculator is off.
        /// </summary>
        public static void On53()
        {
            if (MIVIREX.Memory.Status.On)
            {
                if (MIVIREX.Memory.Status.shift)
                {
                    MIVIREX.Memory.Status.Insert = !MIVIREX.Memory.Status.Insert;
                    MIVIREX.Memory.Status.shift = false;
                }
                else if (MIVIREX.Memory.Status.alpha)
                {
                    MIVIREX.Memory.Status.alpha = false;
                }
                else
                {
                    DymMemoryCmplx.removeInputString();
                }
            }
        }

        /// <summary>
        /// Shared reset used by many handlers here. Unless alpha or shift is pending, it enters
        /// edit mode, zeroes the counters, clears the input screen and draws zero. With alpha
        /// pending it only cancels alpha, and with shift pending it calls SystemMemory.ExitApp.
        /// Neither the history list nor the workspace is touched.
        /// </summary>
        public static void On54()
        {
            if (MIVIREX.Memory.Status.On)
            {
                if (MIVIREX.Memory.Status.alpha)
                {
                    MIVIREX.Memory.Status.alpha = false;
                }
                else if (MIVIREX.Memory.Status.shift)
                {
                    // With shift pending this key leaves the application through
                    // SystemMemory.ExitApp instead of resetting.
                    MIVIREX.IO.SystemMemory.ExitApp();
                }
                else
                {
                    if (!MIVIREX.Memory.Status.Edit)
                    {
                        MIVIREX.Memory.Status.Edit = true;
                    }
                    DymMemoryCmplx.totalInput = 0;
                    DymMemoryCmplx.posInput = 0;
                    ScreenCmplx.inputScreenCmplx.reNew();
                    outScreenCmplx.Draw(CmplxNumber.num0);
                }
            }
        }

        /// <summary>
        /// Runs one step of the multi-statement display. If there is typed input and StatusDisp is
        /// set, it evaluates that line. If there is typed input but StatusDisp is clear (reached
        /// through OnReadyDisp), it hands the line back to On84's normal path. With no typed input
        /// it pops the next ring entry, evaluates it and sets StatusDisp from whether that was the
        /// last entry. Each error opens a message box whose return handler depends on the branch.
        /// </summary>
        public static void On84Disp()
        {
            // Holds 79 tokens, the size of the token array OnOn allocates (0x4f), so a popped
            // entry fits the same space as typed input.
            string[] toArray = new string[79];
            int num = 0;
            // isEnd is read before the pop further down, and this earlier value decides StatusDisp
            // after a successful evaluation.
            bool isEnd = ring.isEnd;
            if (DymMemoryCmplx.totalInput > 0)
            {
                if (StatusDisp)
                {
                    // Each error path shows a message box and returns before the counters are
                    // reset. This leaves the input intact so msg_OnReturn_84Line can reopen it
                    // for editing. The last argument passed to MsgBox is false for MathError and
                    // SyntaxError and true for overflow and other exceptions.
                    try
                    {
                        MIVIREX.CoreCMPLX.InternalProcess.Eval.EvalEqual(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput);
                        outScreenCmplx.Draw();
                    }
                    catch (MIVIREX.Exceptions.MathError)
                    {
                        MIVIREX.Menu.MsgBox msg = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.MathError, false);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch (MIVIREX.Exceptions.SyntaxError)
                    {
                        MIVIREX.Menu.MsgBox eMsg = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(eMsg.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        eMsg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch (OverflowException)
                    {
                        MIVIREX.Menu.MsgBox oMsg = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.MathError, true);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(oMsg.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        oMsg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch
                    {
                        MIVIREX.Menu.MsgBox msgBox = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.SyntaxError, true);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msgBox.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        msgBox.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    // Reached only when EvalEqual succeeded, because every catch returns. The
                    // typed line is consumed and edit mode ends, while StatusDisp stays set, so
                    // the next On84 continues the display.
                    DymMemoryCmplx.totalInput = 0;
                    DymMemoryCmplx.posInput = 0;
                    MIVIREX.Memory.Status.Edit = false;
                }
                else
                {
                    // OnReadyDisp is cleared first so that On84 does not route straight back here.
                    // With both display flags clear, On84 takes its edit-mode evaluation path for
                    // the typed line.
                    OnReadyDisp = false;
                    On84();
                }
            }
            else
            {
                // pop fills toArray with num tokens. They are appended one by one, so EvalEqual
                // sees them exactly as if they had been typed.
                ring.pop(ref toArray, ref num);
                for (int i = 0; i < num; i++)
                {
                    DymMemoryCmplx.addInputString(toArray[i]);
                }
                try
                {
                    MIVIREX.CoreCMPLX.InternalProcess.Eval.EvalEqual(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput);
                    outScreenCmplx.Draw();
                }
                catch (MIVIREX.Exceptions.MathError)
                {
                    // Errors in this branch use msg_OnReturn_84Disp, which rebuilds the input from
                    // ring instead of relying on the tokens now in the input.
                    MIVIREX.Menu.MsgBox msgBox3 = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.MathError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msgBox3.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    msgBox3.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (MIVIREX.Exceptions.SyntaxError)
                {
                    MIVIREX.Menu.MsgBox msgBox2 = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msgBox2.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    msgBox2.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (OverflowException)
                {
                    MIVIREX.Menu.MsgBox msgBox5 = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.MathError, true);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msgBox5.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    msgBox5.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch
                {
                    MIVIREX.Menu.MsgBox msgBox4 = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.SyntaxError, true);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msgBox4.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    msgBox4.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                // With isEnd false more entries remain, so StatusDisp stays on and the next On84
                // shows the next one; with isEnd true the display ends. newWorkSpace and the
                // zeroed counters clear the popped tokens before that next step.
                StatusDisp = !isEnd;
                DymMemoryCmplx.newWorkSpace();
                DymMemoryCmplx.totalInput = 0;
                DymMemoryCmplx.posInput = 0;
                MIVIREX.Memory.Status.Edit = false;
            }
        }

        /// <summary>
        /// Closes an error box raised for a ring entry. It reads the ring's tokens with
        /// ring.toArray, resets the input through On54 and re-appends those tokens, so the input
        /// shows the ring contents. Result 1 resets again and ends the display. Results 2 and 3
        /// keep the tokens for editing, end the display and draw zero. Any other result keeps the
        /// tokens and leaves StatusDisp as it was.
        /// </summary>
        public static void msg_OnReturn_84Disp(object sender, EventArgs e)
        {
            MIVIREX.Menu.MsgBox box = (MIVIREX.Menu.MsgBox) sender;
            string[] toArray = new string[79];
            int temp = 0;
            // The ring is read before On54 runs, so clearing the input cannot affect what is
            // appended back.
            ring.toArray(ref toArray, ref temp);
            On54();
            for (int i = 0; i < temp; i++)
            {
                DymMemoryCmplx.addInputString(toArray[i]);
            }
            OnReadyDisp = false;
            switch (box.result)
            {
                case 1:
                    // This second On54 drops the tokens just re-appended, so this result goes back
                    // to an empty input and then notifies the history display handler.
                    On54();
                    StatusDisp = false;
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    break;

                case 2:
                case 3:
                    // Edit is forced on so that the re-appended tokens can be changed and
                    // evaluated again through On84's normal path.
                    MIVIREX.Memory.Status.Edit = true;
                    StatusDisp = false;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;
            }
        }

        /// <summary>
        /// Runs when an error box for a line typed during the multi-statement display closes. The
        /// display ends and the typed line is kept as it is.
        /// </summary>
        public static void msg_OnReturn_84Line(object sender, EventArgs e)
        {
            StatusDisp = false;
            OnReadyDisp = false;
            // Both display flags are cleared before msg_OnReturn_84 runs, so its reset or redraw
            // acts on plain edit state and the display walk does not continue.
            msg_OnReturn_84(sender, e);
        }

        /// <summary>
        /// Main evaluation entry, reached from ButtonClick and from OnMemory, OnRCL and On84Disp.
        /// Outside edit mode with shift pending it consumes shift and calls DrawReIm. While
        /// StatusDisp or OnReadyDisp is set it continues the display in On84Disp. In edit mode with
        /// neither alpha nor shift pending it evaluates the input. In any other case, including
        /// while the calculator is off, it does nothing.
        /// </summary>
        public static void On84()
        {
            if (MIVIREX.Memory.Status.On)
            {
                if (!MIVIREX.Memory.Status.Edit && MIVIREX.Memory.Status.shift)
                {
                    MIVIREX.Memory.Status.shift = false;
                    outScreenCmplx.DrawReIm();
                }
                else if (StatusDisp)
                {
                    On84Disp();
                }
                else if (OnReadyDisp)
                {
                    On84Disp();
                }
                else if (MIVIREX.Memory.Status.Edit && !(MIVIREX.Memory.Status.alpha || MIVIREX.Memory.Status.shift))
                {
                    try
                    {
                        // A clear token from the clear chooser is handled by OnCLR, which resets
                        // the workspace itself, so this path returns before the reset at the end.
                        if (MIVIREX.CoreCMPLX.InternalProcess.Eval.findCLR(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput))
                        {
                            OnCLR(DymMemoryCmplx.inputStringCmplx[0]);
                            return;
                        }
                        else
                        {
                            // When AddAfter.Check returns true, "(Ans)" is added through
                            // addInputString before evaluation, so the evaluated input includes
                            // it.
                            if (MIVIREX.CoreCMPLX.InternalProcess.AddAfter.Check(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput))
                            {
                                DymMemoryCmplx.addInputString("(Ans)");
                            }
                            // EvalColon receives ring by reference. A true result means entries
                            // are waiting in ring. The counters are zeroed first so that On84Disp,
                            // seeing totalInput == 0, takes its ring branch and shows the first
                            // entry at once.
                            if (MIVIREX.CoreCMPLX.InternalProcess.Eval.EvalColon(DymMemoryCmplx.inputStringCmplx, DymMemoryCmplx.totalInput, ref ring))
                            {
                                OnReadyDisp = true;
                                DymMemoryCmplx.totalInput = 0;
                                DymMemoryCmplx.posInput = 0;
                                On84Disp();
                                return;
                            }
                            else
                            {
                                // A false result leaves no display walk pending, so the flag is
                                // cleared and the result is drawn.
                                OnReadyDisp = false;
                                outScreenCmplx.Draw();
                            }
                        }
                    }
                    catch (MIVIREX.Exceptions.MathError)
                    {
                        // Each error returns before the reset below, so the input tokens, counters
                        // and Edit are left untouched. msg_OnReturn_84 then decides whether to
                        // clear the input or reopen it for editing.
                        MIVIREX.Menu.MsgBox msg = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.MathError, false);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84);
                        return;
                    }
                    catch (MIVIREX.Exceptions.SyntaxError)
                    {
                        MIVIREX.Menu.MsgBox eMsg = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(eMsg.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        eMsg.OnReturn += new EventHandler(msg_OnReturn_84);
                        return;
                    }
                    catch (OverflowException)
                    {
                        MIVIREX.Menu.MsgBox oMsg = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.MathError, false);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(oMsg.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        oMsg.OnReturn += new EventHandler(msg_OnReturn_84);
                        return;
                    }
                    catch
                    {
                        MIVIREX.Menu.MsgBox box3 = new MIVIREX.Menu.MsgBox(MIVIREX.DisplayScreen.Screen.ClickHandler, MIVIREX.Menu.MsgType.SyntaxError, false);
                        Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                        MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(box3.ButtonClick);
                        Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                        box3.OnReturn += new EventHandler(msg_OnReturn_84);
                        return;
                    }
                    // Reached only after evaluation succeeded with no entries pending. A new
                    // workspace starts, the counters are zeroed and edit mode ends. A key pressed
                    // next then takes the non-edit paths, such as putting "(Ans)" before a postfix
                    // operator in changeButtonToString.
                    DymMemoryCmplx.newWorkSpace();
                    DymMemoryCmplx.totalInput = 0;
                    DymMemoryCmplx.posInput = 0;
                    MIVIREX.Memory.Status.Edit = false;
                }
            }
        }

        /// <summary>
        /// Closes an error box raised while evaluating typed input. Result 1 clears the input
        /// through On54 and notifies the history handler. Results 2 and 3 re-enter edit mode with
        /// the failing tokens still in place, refresh the input and history views and draw zero.
        /// Other results change nothing.
        /// </summary>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            MIVIREX.Menu.MsgBox box = (MIVIREX.Menu.MsgBox) sender;
            switch (box.result)
            {
                case 1:
                    On54();
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    break;

                case 2:
                case 3:
                    MIVIREX.Memory.Status.Edit = true;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;
            }
        }

        /// <summary>
        /// Steps back through history. It runs only when no display walk is active and the input is
        /// either not being edited or empty. With shift it copies entries through OnCopy. From edit
        /// mode it jumps to the tail; otherwise it moves one entry toward the head and stops there.
        /// </summary>
        public static void OnUp()
        {
            if (!StatusDisp && !(MIVIREX.Memory.Status.Edit && (DymMemoryCmplx.totalInput != 0)))
            {
                if (MIVIREX.Memory.Status.shift)
                {
                    MIVIREX.Memory.Status.shift = false;
                    OnCopy();
                }
                else if (DymMemoryCmplx.inputArrayCmplx.curPointer != null)
                {
                    if (MIVIREX.Memory.Status.Edit)
                    {
                        MIVIREX.Memory.Status.Edit = false;
                        DymMemoryCmplx.inputArrayCmplx.gotoTail();
                    }
                    else
                    {
                        if (DymMemoryCmplx.inputArrayCmplx.curPointer.pPrev == null)
                        {
                            return;
                        }
                        DymMemoryCmplx.inputArrayCmplx.moveUp();
                    }
                    // pop copies the selected entry's tokens, its CmplxNumber (drawn at the end)
                    // and its DisplayPS into these variables. The entry is then replayed token by
                    // token into a cleared input screen.
                    string[] toArray = new string[79];
                    int num = 0;
                    CmplxNumber temp = CmplxNumber.num0;
                    DymMemoryCmplx.inputArrayCmplx.pop(ref toArray, ref temp, ref num, ref MIVIREX.Memory.StaMemory.DisplayPS);
                    ScreenCmplx.inputScreenCmplx.reNew();
                    // convertToScreen rewrites listResult and result on each call. Each token's
                    // screen codes are added before the next token is converted, so one buffer of
                    // 10 is reused.
                    int[] listResult = new int[10];
                    int result = 0;
                    for (int i = 0; i < num; i++)
                    {
                        MIVIREX.ResMan.ConvertToScreen.convertToScreen(toArray[i], ref listResult, ref result);
                        ScreenCmplx.inputScreenCmplx.add(listResult, result, false);
                    }
                    // The view is set back to the start: padLeft 0, padRight 11 and the cursor at
                    // position 0.
                    ScreenCmplx.inputScreenCmplx.padLeft = 0;
                    ScreenCmplx.inputScreenCmplx.padRight = 11;
                    ScreenCmplx.inputScreenCmplx.posCursor = 0;
                    outScreenCmplx.Draw(temp);
                }
            }
        }

        /// <summary>
        /// Mirror of OnUp: it is blocked while non-empty input is being edited. From edit mode it
        /// jumps to the oldest entry (the head) and stops at the newest entry.
        /// </summary>
        public static void OnDown()
        {
            if (!StatusDisp && !(MIVIREX.Memory.Status.Edit && (DymMemoryCmplx.totalInput != 0)))
            {
                if (DymMemoryCmplx.inputArrayCmplx.curPointer != null)
                {
                    if (MIVIREX.Memory.Status.Edit)
                    {
                        MIVIREX.Memory.Status.Edit = false;
                        DymMemoryCmplx.inputArrayCmplx.gotoHead();
                    }
                    else
                    {
                        if (DymMemoryCmplx.inputArrayCmplx.curPointer.pNext == null)
                        {
                            return;
                        }
                        DymMemoryCmplx.inputArrayCmplx.moveDown();
                    }
                    // Same replay as in OnUp, without resetting the scroll window or the cursor.
                    string[] toArray = new string[79];
                    int num = 0;
                    CmplxNumber temp = CmplxNumber.num0;
                    DymMemoryCmplx.inputArrayCmplx.pop(ref toArray, ref temp, ref num, ref MIVIREX.Memory.StaMemory.DisplayPS);
                    ScreenCmplx.inputScreenCmplx.reNew();
                    int[] listResult = new int[10];
                    int result = 0;
                    for (int i = 0; i < num; i++)
                    {
                        MIVIREX.ResMan.ConvertToScreen.convertToScreen(toArray[i], ref listResult, ref result);
                        ScreenCmplx.inputScreenCmplx.add(listResult, result, false);
                    }
                    outScreenCmplx.Draw(temp);
                }
            }
        }

        /// <summary>
        /// Outside edit mode it loads the current history entry into the live input (tokens, count
        /// and DisplayDo), puts the cursor after the last token and enters edit mode. In edit mode
        /// it moves the cursor one token left and stops at 0. Nothing happens during a display walk
        /// or while the calculator is off.
        /// </summary>
        public static void OnLeft()
        {
            if (StatusDisp)
            {
                return;
            }
            if (!MIVIREX.Memory.Status.On)
            {
                return;
            }
            if (!MIVIREX.Memory.Status.Edit)
            {
                CmplxNumber displayPS = CmplxNumber.num0;
                // displayPS is a local that is never read again; only the token array, totalInput
                // and StaMemoryCmplx.DisplayDo keep what pop returns.
                DymMemoryCmplx.inputArrayCmplx.pop(ref DymMemoryCmplx.inputStringCmplx, ref displayPS, ref DymMemoryCmplx.totalInput, ref MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.DisplayDo);
                DymMemoryCmplx.posInput = DymMemoryCmplx.totalInput;
                ScreenCmplx.inputScreenCmplx.posCursor = ScreenCmplx.inputScreenCmplx.n;
                ScreenCmplx.inputScreenCmplx.refreshAdd();
                MIVIREX.Memory.Status.Edit = true;
                // With Configure.Eng set, the nested calls run in edit mode and move the cursor
                // one left, then one right. Example: 5 tokens and cursor at 5 gives 4, then 5
                // again. With 0 tokens neither call moves it.
                if (MIVIREX.Config.Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryCmplx.posInput > 0)
            {
                DymMemoryCmplx.posInput--;
                ScreenCmplx.inputScreenCmplx.moveLeft();
            }
        }

        /// <summary>
        /// Mirror of OnLeft. Loading from history puts the cursor at position 0, and in edit mode
        /// the cursor moves one token right, up to totalInput.
        /// </summary>
        public static void OnRight()
        {
            if (StatusDisp)
            {
                return;
            }
            if (!MIVIREX.Memory.Status.On)
            {
                return;
            }
            if (!MIVIREX.Memory.Status.Edit)
            {
                CmplxNumber displayPS = CmplxNumber.num0;
                DymMemoryCmplx.inputArrayCmplx.pop(ref DymMemoryCmplx.inputStringCmplx, ref displayPS, ref DymMemoryCmplx.totalInput, ref MIVIREX.CoreCMPLX.InternalProcess.StaMemoryCmplx.DisplayDo);
                DymMemoryCmplx.posInput = 0;
                ScreenCmplx.inputScreenCmplx.posCursor = 0;
                ScreenCmplx.inputScreenCmplx.refreshAdd();
                MIVIREX.Memory.Status.Edit = true;
                // Here the same pair can move the cursor. Example: cursor at 0 with 3 tokens;
                // OnLeft leaves it at 0 because 0 is not above 0, and OnRight then moves it to 1.
                if (MIVIREX.Config.Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryCmplx.posInput < DymMemoryCmplx.totalInput)
            {
                DymMemoryCmplx.posInput++;
                ScreenCmplx.inputScreenCmplx.moveRight();
            }
        }

        /// <summary>
        /// Restarts this mode: it clears every modifier flag, replaces the history list and the
        /// 79-slot token array, zeroes the counters, enters edit mode, rebuilds the input screen
        /// and then calls Init. The registers A to F, X, Y, M and Ans are not touched here.
        /// </summary>
        public static void OnOn()
        {
            if (MIVIREX.Memory.Status.shift)
            {
                MIVIREX.Memory.Status.shift = false;
            }
            if (MIVIREX.Memory.Status.alpha)
            {
                MIVIREX.Memory.Status.alpha = false;
            }
            if (MIVIREX.Memory.Status.Hyp)
            {
                MIVIREX.Memory.Status.Hyp = false;
            }
            if (MIVIREX.Memory.Status.RCL)
            {
                MIVIREX.Memory.Status.RCL = false;
            }
            if (MIVIREX.Memory.Status.STO)
            {
                MIVIREX.Memory.Status.STO = false;
            }
            DymMemoryCmplx.inputArrayCmplx = new InputArrayCmplx();
            // The new list needs its OnChange handler attached again, because the handler was
            // attached to the list being replaced.
            DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(ScreenCmplx.inputArrayCmplx_OnChange);
            DymMemoryCmplx.inputStringCmplx = new string[0x4f];
            DymMemoryCmplx.totalInput = 0;
            DymMemoryCmplx.posInput = 0;
            MIVIREX.Memory.Status.Edit = true;
            ScreenCmplx.InitScreen();
            ScreenCmplx.inputScreenCmplx.reNew();
            // Removing the Tick handler before Init, which adds it, keeps the number of
            // subscriptions the same. Delegates to the same static method compare equal, so a
            // fresh EventHandler removes the existing one.
            ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
            Init();
        }

        /// <summary>
        /// All pending modifier flags except shift are cleared, and the mode's indicators are
        /// hidden before a menu covers the screen. Shift picks the clear menu; otherwise the mode
        /// menu opens. Both branches save Edit, and the menu's return restores it.
        /// </summary>
        public static void OnMode()
        {
            // Shift is left alone here because it selects the menu below, and that branch clears
            // it.
            MIVIREX.Memory.Status.alpha = false;
            MIVIREX.Memory.Status.Hyp = false;
            MIVIREX.Memory.Status.RCL = false;
            MIVIREX.Memory.Status.STO = false;
            ScreenCmplx.cmplxP.Visible = false;
            outScreenCmplx.angleP.Visible = false;
            outScreenCmplx.iP.Visible = false;
            outScreenCmplx.riP.Visible = false;
            // Configure.sleep is paired with Configure.wakeup in cmplxChooseCLR_OnReturn,
            // Mode1_OnReturn and destroy.
            MIVIREX.Config.Configure.sleep();
            if (MIVIREX.Memory.Status.shift)
            {
                MIVIREX.Memory.Status.shift = false;
                Edit = MIVIREX.Memory.Status.Edit;
                CmplxChooseCLR clr = new CmplxChooseCLR(MIVIREX.DisplayScreen.Screen.ClickHandler);
                Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(clr.ButtonClick);
                Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                clr.OnReturn += new EventHandler(cmplxChooseCLR_OnReturn);
            }
            else
            {
                Edit = MIVIREX.Memory.Status.Edit;
                MIVIREX.Menu.Mode1 mode = new MIVIREX.Menu.Mode1(MIVIREX.DisplayScreen.Screen.ClickHandler);
                Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(mode.ButtonClick);
                Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                mode.OnReturn += new EventHandler(Mode1_OnReturn);
            }
        }

        /// <summary>
        /// Shows the mode panel again, wakes Configure and restores Edit. Result 0 resets the input
        /// through On54. Results 11, 12 and 13 append "[MCL]", "[Mode]" or "[All]", the exact
        /// strings OnCLR tests, so the clearing happens only when On84 later finds the token with
        /// findCLR.
        /// </summary>
        private static void cmplxChooseCLR_OnReturn(object sender, EventArgs e)
        {
            ScreenCmplx.cmplxP.Visible = true;
            MIVIREX.Config.Configure.wakeup();
            MIVIREX.Memory.Status.Edit = Edit;
            switch (((CmplxChooseCLR) sender).result)
            {
                case 0:
                    On54();
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;

                case 11:
                    DymMemoryCmplx.addInputString("[MCL]");
                    outScreenCmplx.refresh();
                    break;

                case 12:
                    DymMemoryCmplx.addInputString("[Mode]");
                    outScreenCmplx.refresh();
                    break;

                case 13:
                    DymMemoryCmplx.addInputString("[All]");
                    outScreenCmplx.refresh();
                    break;
            }
        }

        /// <summary>
        /// Hides this mode's panels and the shared rthP panel and wakes Configure. Every mode
        /// switch in SubModeOnReturn calls it first, before the next mode draws.
        /// </summary>
        public static void destroy()
        {
            MIVIREX.Config.Configure.wakeup();
            MIVIREX.DisplayScreen.Screen.rthP.Visible = false;
            ScreenCmplx.cmplxP.Visible = false;
            outScreenCmplx.riP.Visible = false;
            outScreenCmplx.iP.Visible = false;
            outScreenCmplx.angleP.Visible = false;
        }

        /// <summary>
        /// cmplxP is shown and Configure woken before SubModeOnReturn runs. The mode-switch cases
        /// then hide the panel again through destroy.
        /// </summary>
        private static void Mode1_OnReturn(object sender, EventArgs e)
        {
            ScreenCmplx.cmplxP.Visible = true;
            MIVIREX.Config.Configure.wakeup();
            SubModeOnReturn(((MIVIREX.Menu.Mode1) sender).result);
        }

        /// <summary>
        /// Acts on the mode menu's result code. 0 and the groups 51 to 53 and 610 to 641 restore
        /// Edit and refresh the input, history and result; 41 to 43 do the same after setting
        /// Configure.Mode. 1 and 12 reset through On54, and the other listed codes hand control to
        /// another mode. A code not listed does nothing, and Edit is not restored.
        /// </summary>
        public static void SubModeOnReturn(int result)
        {
            switch (result)
            {
                case 0:
                    MIVIREX.Memory.Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;

                case 1:
                    On54();
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;

                case 11:
                    // Every mode switch keeps one order. It hides this mode, detaches this mode's
                    // cursor tick and moves the key handler to the new mode. It then sets up the
                    // new mode's screen, static memory, history list with its OnChange hook, a
                    // 79-slot token array, zeroed counters and edit mode, and last calls the new
                    // mode's Init.
                    destroy();
                    // Without this removal the cursor timer would keep calling
                    // ScreenCmplx.timerCursor_Tick after this mode is gone.
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    // Same remove, replace, add order as the menus use, so only the new mode's
                    // ButtonClick stays subscribed to Form1.OnButtonClick.
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreComp.Comp.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreComp.ScreenComp.InitScreen();
                    MIVIREX.CoreComp.InternalProcess.StaMemoryComp.Init();
                    MIVIREX.CoreComp.DymMemoryComp.inputArrayComp = new MIVIREX.CoreComp.InputArrayComp();
                    MIVIREX.CoreComp.DymMemoryComp.inputArrayComp.OnChange += new EventHandler(MIVIREX.CoreComp.ScreenComp.inputArrayComp_OnChange);
                    MIVIREX.CoreComp.DymMemoryComp.inputStringComp = new string[0x4f];
                    MIVIREX.CoreComp.DymMemoryComp.totalInput = 0;
                    MIVIREX.CoreComp.DymMemoryComp.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreComp.ScreenComp.inputScreenComp.reNew();
                    MIVIREX.CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreComp.Comp.Init();
                    break;

                case 12:
                    On54();
                    outScreenCmplx.Draw(CmplxNumber.num0);
                    break;

                case 21:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence, this time into the CoreSD mode.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreSD.Sd.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreSD.ScreenSd.InitScreen();
                    MIVIREX.CoreSD.InternalProcess.StaMemorySd.Init();
                    MIVIREX.CoreSD.DymMemorySd.inputArraySd = new MIVIREX.CoreSD.InputArraySd();
                    MIVIREX.CoreSD.DymMemorySd.inputArraySd.OnChange += new EventHandler(MIVIREX.CoreSD.ScreenSd.inputArraySd_OnChange);
                    MIVIREX.CoreSD.DymMemorySd.inputStringSd = new string[0x4f];
                    MIVIREX.CoreSD.DymMemorySd.totalInput = 0;
                    MIVIREX.CoreSD.DymMemorySd.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreSD.ScreenSd.inputScreenSd.reNew();
                    MIVIREX.CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreSD.Sd.Init();
                    break;

                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Codes 220 to 224 share this branch into CoreREG.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreREG.Reg.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreREG.ScreenReg.InitScreen();
                    MIVIREX.CoreREG.InternalProcess.StaMemoryReg.Init();
                    MIVIREX.CoreREG.DymMemoryReg.inputArrayReg = new MIVIREX.CoreREG.InputArrayReg();
                    MIVIREX.CoreREG.DymMemoryReg.inputArrayReg.OnChange += new EventHandler(MIVIREX.CoreREG.ScreenReg.inputArrayReg_OnChange);
                    MIVIREX.CoreREG.DymMemoryReg.inputStringReg = new string[0x4f];
                    MIVIREX.CoreREG.DymMemoryReg.totalInput = 0;
                    MIVIREX.CoreREG.DymMemoryReg.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreREG.ScreenReg.inputScreenReg.reNew();
                    MIVIREX.CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    // The code is passed on as an offset: result - 220 gives 0 to 4, so 223 calls
                    // Reg.Init(3).
                    MIVIREX.CoreREG.Reg.Init(result - 220);
                    break;

                case 225:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // 225 goes to the separate CoreREGQ mode instead of Reg, and its Init takes no
                    // argument.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreREGQ.RegQ.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreREGQ.ScreenRegQ.InitScreen();
                    MIVIREX.CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new MIVIREX.CoreREGQ.InputArrayRegQ();
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange += new EventHandler(MIVIREX.CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange);
                    MIVIREX.CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[0x4f];
                    MIVIREX.CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    MIVIREX.CoreREGQ.DymMemoryRegQ.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                    MIVIREX.CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreREGQ.RegQ.Init();
                    break;

                case 23:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreBase.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreBase.Base.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreBase.ScreenBase.InitScreen();
                    MIVIREX.CoreBase.InternalProcess.StaMemoryBase.Init();
                    MIVIREX.CoreBase.DymMemoryBase.inputArrayBase = new MIVIREX.CoreBase.InputArrayBase();
                    MIVIREX.CoreBase.DymMemoryBase.inputArrayBase.OnChange += new EventHandler(MIVIREX.CoreBase.ScreenBase.inputArrayBase_OnChange);
                    MIVIREX.CoreBase.DymMemoryBase.inputStringBase = new string[0x4f];
                    MIVIREX.CoreBase.DymMemoryBase.totalInput = 0;
                    MIVIREX.CoreBase.DymMemoryBase.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreBase.ScreenBase.inputScreenBase.reNew();
                    MIVIREX.CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreBase.Base.Init();
                    break;

                case 312:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreUnknown2.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreUnknown2.Unknown2.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreUnknown2.ScreenUnknown2.InitScreen();
                    MIVIREX.CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new MIVIREX.CoreUnknown2.InputArrayUnknown2();
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange += new EventHandler(MIVIREX.CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[0x4f];
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                    MIVIREX.CoreUnknown2.DymMemoryUnknown2.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
                    MIVIREX.CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreUnknown2.Unknown2.Init();
                    break;

                case 313:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreUnknown3.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreUnknown3.Unknown3.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreUnknown3.ScreenUnknown3.InitScreen();
                    MIVIREX.CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new MIVIREX.CoreUnknown3.InputArrayUnknown3();
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange += new EventHandler(MIVIREX.CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange);
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[0x4f];
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                    MIVIREX.CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
                    MIVIREX.CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreUnknown3.Unknown3.Init();
                    break;

                case 322:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreDegree2.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreDegree2.Degree2.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreDegree2.ScreenDegree2.InitScreen();
                    MIVIREX.CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new MIVIREX.CoreDegree2.InputArrayDegree2();
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(MIVIREX.CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange);
                    MIVIREX.CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[0x4f];
                    MIVIREX.CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    MIVIREX.CoreDegree2.DymMemoryDegree2.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                    MIVIREX.CoreDegree2.ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreDegree2.Degree2.Init();
                    break;

                case 323:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreDegree3.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreDegree3.Degree3.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreDegree3.ScreenDegree3.InitScreen();
                    MIVIREX.CoreDegree3.InternalProcess.StaMemoryDegree3.Init();
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new MIVIREX.CoreDegree3.InputArrayDegree3();
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange += new EventHandler(MIVIREX.CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange);
                    MIVIREX.CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[0x4f];
                    MIVIREX.CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    MIVIREX.CoreDegree3.DymMemoryDegree3.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
                    MIVIREX.CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreDegree3.Degree3.Init();
                    break;

                case 33:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreMAT.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreMAT.Mat.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreMAT.ScreenMat.InitScreen();
                    MIVIREX.CoreMAT.InternalProcess.StaMemoryMat.Init();
                    MIVIREX.CoreMAT.DymMemoryMat.inputArrayMat = new MIVIREX.CoreMAT.InputArrayMat();
                    MIVIREX.CoreMAT.DymMemoryMat.inputArrayMat.OnChange += new EventHandler(MIVIREX.CoreMAT.ScreenMat.inputArrayMat_OnChange);
                    MIVIREX.CoreMAT.DymMemoryMat.inputStringMat = new string[0x4f];
                    MIVIREX.CoreMAT.DymMemoryMat.totalInput = 0;
                    MIVIREX.CoreMAT.DymMemoryMat.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreMAT.ScreenMat.inputScreenMat.reNew();
                    MIVIREX.CoreMAT.ScreenMat.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreMAT.Mat.Init();
                    break;

                case 34:
                    destroy();
                    ScreenCmplx.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    Form1.OnButtonClick -= MIVIREX.DisplayScreen.Screen.ClickHandler;
                    // Same switching sequence into CoreVCT.
                    MIVIREX.DisplayScreen.Screen.ClickHandler = new EventHandler(MIVIREX.CoreVCT.Vct.ButtonClick);
                    Form1.OnButtonClick += MIVIREX.DisplayScreen.Screen.ClickHandler;
                    MIVIREX.CoreVCT.ScreenVct.InitScreen();
                    MIVIREX.CoreVCT.InternalProcess.StaMemoryVct.Init();
                    MIVIREX.CoreVCT.DymMemoryVct.inputArrayVct = new MIVIREX.CoreVCT.InputArrayVct();
                    MIVIREX.CoreVCT.DymMemoryVct.inputArrayVct.OnChange += new EventHandler(MIVIREX.CoreVCT.ScreenVct.inputArrayVct_OnChange);
                    MIVIREX.CoreVCT.DymMemoryVct.inputStringVct = new string[0x4f];
                    MIVIREX.CoreVCT.DymMemoryVct.totalInput = 0;
                    MIVIREX.CoreVCT.DymMemoryVct.posInput = 0;
                    MIVIREX.Memory.Status.Edit = true;
                    MIVIREX.CoreVCT.ScreenVct.inputScreenVct.reNew();
                    MIVIREX.CoreVCT.ScreenVct.timerCursor.Tick -= new EventHandler(ScreenCmplx.timerCursor_Tick);
                    MIVIREX.CoreVCT.Vct.Init();
                    break;

                // These results change Configure.Mode and redraw without leaving this mode.
                case 41:
                    MIVIREX.Config.Configure.Mode = 1;
                    MIVIREX.Memory.Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;

                case 42:
                    MIVIREX.Config.Configure.Mode = 2;
                    MIVIREX.Memory.Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;

                case 43:
                    MIVIREX.Config.Configure.Mode = 3;
                    MIVIREX.Memory.Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;

                // These results stay in this mode: Edit is restored and the input, history and
                // result are redrawn, with no other change here.
                case 51:
                case 52:
                case 53:
                    MIVIREX.Memory.Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;

                // Same restore and redraw as results 51 to 53.
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    MIVIREX.Memory.Status.Edit = Edit;
                    ScreenCmplx.inputScreenCmplx_OnChange(new object(), new EventArgs());
                    ScreenCmplx.inputArrayCmplx_OnChange(new object(), new EventArgs());
                    outScreenCmplx.refresh();
                    break;
            }
        }

        /// <summary>
        /// Handles every key id that ButtonClick does not route elsewhere. changeButtonToString
        /// yields up to two tokens, and result goes in before st, so outside edit mode a postfix
        /// key gives "(Ans)" followed by its operator. Example: key 0x16 with no modifier and Edit
        /// false gives "(Ans)" and then "[x²]". Empty strings are skipped, so a key that only
        /// cleared a modifier adds nothing.
        /// </summary>
        public static void OnXX(int btnID)
        {
            // st must start empty, because changeButtonToString assigns it only on some paths and
            // never clears it.
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemoryCmplx.addInputString(result);
            }
            if (st != "")
            {
                DymMemoryCmplx.addInputString(st);
            }
        }

        /// <summary>
        /// Maps a key id and the pending modifiers to tokens. Each case tests the modifiers in the
        /// order shift, alpha, RCL, STO and consumes the first one set, so a key press clears only
        /// that one; with none set the plain meaning applies. Some paths act directly (opening DRG,
        /// storing to memory, redrawing the result) and leave result empty. Ids with no case leave
        /// result as "" and st as given, and while the calculator is off no flag changes.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            if (!MIVIREX.Memory.Status.On)
            {
                result = "";
            }
            else
            {
                result = "";
                switch (btnID)
                {
                    // Only alpha yields a token here, "(=)". Every other path just consumes its
                    // modifier, and with none set the key adds nothing.
                    case 10:
                        if (!MIVIREX.Memory.Status.shift)
                        {
                            if (MIVIREX.Memory.Status.alpha)
                            {
                                MIVIREX.Memory.Status.alpha = false;
                                result = "(=)";
                            }
                            else if (MIVIREX.Memory.Status.RCL)
                            {
                                MIVIREX.Memory.Status.RCL = false;
                            }
                            else if (MIVIREX.Memory.Status.STO)
                            {
                                MIVIREX.Memory.Status.STO = false;
                            }
                        }
                        else
                        {
                            MIVIREX.Memory.Status.shift = false;
                        }
                        break;

                    // Alpha gives "(:)", the same token OnCopy puts between history entries.
                    case 11:
                        if (!MIVIREX.Memory.Status.shift)
                        {
                            if (MIVIREX.Memory.Status.alpha)
                            {
                                MIVIREX.Memory.Status.alpha = false;
                                result = "(:)";
                            }
                            else if (MIVIREX.Memory.Status.RCL)
                            {
                                MIVIREX.Memory.Status.RCL = false;
                            }
                            else if (MIVIREX.Memory.Status.STO)
                            {
                                MIVIREX.Memory.Status.STO = false;
                            }
                        }
                        else
                        {
                            MIVIREX.Memory.Status.shift = false;
                        }
                        break;

                    // Postfix key. In edit mode the operator token alone is returned; outside edit
                    // mode "(Ans)" goes in result and the operator in st, so the new input applies
                    // it to the last answer. The break inside the shift branch leaves the switch
                    // as soon as "[!]" is set.
                    case 12:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            if (MIVIREX.Memory.Status.Edit)
                            {
                                result = "[!]";
                                break;
                            }
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                        }
                        else if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[^-1]";
                        }
                        else
                        {
                            result = "(Ans)";
                            st = "[^-1]";
                        }
                        break;

                    // Outside edit mode this key adds no token. With shift it calls DrawABCDC, and
                    // with no modifier it calls DrawThapPhanPhanSo; both redraw the shown result.
                    // In edit mode the plain key adds "[/]" and shift adds nothing.
                    case 20:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            if (!MIVIREX.Memory.Status.Edit)
                            {
                                outScreenCmplx.DrawABCDC();
                            }
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                        }
                        else if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[/]";
                        }
                        else
                        {
                            outScreenCmplx.DrawThapPhanPhanSo();
                        }
                        break;

                    // Unlike the postfix keys, this case returns its token the same way in and out
                    // of edit mode, with no "(Ans)" in front.
                    case 0x15:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[cuberoot]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                        }
                        else
                        {
                            result = "[sqrt]";
                        }
                        break;

                    // Both the shifted and the plain meaning are postfix, so each one checks Edit
                    // on its own to decide whether "(Ans)" goes first.
                    case 0x16:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            if (MIVIREX.Memory.Status.Edit)
                            {
                                result = "[x³]";
                            }
                            else
                            {
                                result = "(Ans)";
                                st = "[x³]";
                            }
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[x²]";
                        }
                        else
                        {
                            result = "(Ans)";
                            st = "[x²]";
                        }
                        break;

                    // Same split as 0x16: "[root]" with shift and "[^]" plain, each preceded by
                    // "(Ans)" outside edit mode.
                    case 0x17:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            if (MIVIREX.Memory.Status.Edit)
                            {
                                result = "[root]";
                            }
                            else
                            {
                                result = "(Ans)";
                                st = "[root]";
                            }
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[^]";
                        }
                        else
                        {
                            result = "(Ans)";
                            st = "[^]";
                        }
                        break;

                    // "[10^]" with shift and "[lg]" plain, returned the same way in or out of edit
                    // mode.
                    case 0x18:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[10^]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[lg]";
                        }
                        break;

                    // Alpha gives the token "(e)" here, while RCL and STO only clear themselves.
                    case 0x19:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[e^]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "(e)";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[ln]";
                        }
                        break;

                    // Register A key. Alpha inserts "(A)", RCL recalls it through OnRCL, and STO
                    // stores through OnMemory("[STO_A]"), which also evaluates at once. The STO
                    // path leaves result at the "" set before the switch, so nothing is appended
                    // twice. The plain key gives "-".
                    case 30:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[/_]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "(A)";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            OnRCL("(A)");
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            OnMemory("[STO_A]");
                        }
                        else
                        {
                            result = "-";
                        }
                        break;

                    // Register B key. In edit mode the plain key adds "[degree]"; outside edit
                    // mode it redraws the result with DrawDegreeThapPhan and adds no token. Shift
                    // adds nothing.
                    case 0x1f:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "(B)";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            OnRCL("(B)");
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            OnMemory("[STO_B]");
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[degree]";
                        }
                        else
                        {
                            outScreenCmplx.DrawDegreeThapPhan();
                            result = "";
                        }
                        break;

                    // Register C key: only alpha, RCL and STO do anything, while shift and the
                    // plain key yield nothing.
                    case 0x20:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "(C)";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            OnRCL("(C)");
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            OnMemory("[STO_C]");
                            result = "";
                        }
                        else
                        {
                            result = "";
                        }
                        break;

                    // Keys 0x21 to 0x23 follow one pattern: shift gives the arc token, the plain
                    // key gives the direct one, and the other modifiers only clear themselves.
                    case 0x21:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[arcsin]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[sin]";
                        }
                        break;

                    case 0x22:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[arccos]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[cos]";
                        }
                        break;

                    case 0x23:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[arctan]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[tan]";
                        }
                        break;

                    // Shift and the plain key both give "(i)", so shift is simply consumed.
                    case 0x29:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "(i)";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "(i)";
                        }
                        break;

                    // The plain key opens a bracket with "(", and shift gives "[arg]".
                    case 0x2a:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[arg]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "(";
                        }
                        break;

                    // The plain key closes with ")", and shift gives "[abs]".
                    case 0x2b:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[abs]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = ")";
                        }
                        break;

                    // Only shift yields a token, "[conjg]"; with no modifier nothing is returned.
                    case 0x2c:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[conjg]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        break;

                    // Memory M key. Shift subtracts through OnMemory("[M-]"), the plain key adds
                    // through OnMemory("[M+]") and STO stores through "[STO_M]"; each of these
                    // runs On84 at once, so result stays empty. Alpha inserts "(M)" and RCL
                    // recalls it.
                    case 0x2d:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            OnMemory("[M-]");
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "(M)";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            OnRCL("(M)");
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            OnMemory("[STO_M]");
                        }
                        else
                        {
                            OnMemory("[M+]");
                            result = "";
                        }
                        break;

                    // Digit keys 50 to 52, 60 to 62 and 0x46 to 0x48 give the digits 7 to 9, 4 to
                    // 6 and 1 to 3 with no modifier. With shift each returns the angle-bracket
                    // token shown, such as "<M>", and other modifiers only clear themselves.
                    case 50:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<M>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "7";
                        }
                        break;

                    case 0x33:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<G>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "8";
                        }
                        break;

                    case 0x34:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<T>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "9";
                        }
                        break;

                    case 60:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<micro>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "4";
                        }
                        break;

                    case 0x3d:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<m>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "5";
                        }
                        break;

                    case 0x3e:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<k>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "6";
                        }
                        break;

                    // The non-shift modifiers are handled inside this if with their own break, so
                    // the code after it runs only with shift. "[P]" is postfix and gets "(Ans)" in
                    // front outside edit mode; the plain key gives "[x]".
                    case 0x3f:
                        if (!MIVIREX.Memory.Status.shift)
                        {
                            if (MIVIREX.Memory.Status.alpha)
                            {
                                MIVIREX.Memory.Status.alpha = false;
                                result = "";
                            }
                            else if (MIVIREX.Memory.Status.RCL)
                            {
                                MIVIREX.Memory.Status.RCL = false;
                                result = "";
                            }
                            else if (MIVIREX.Memory.Status.STO)
                            {
                                MIVIREX.Memory.Status.STO = false;
                                result = "";
                            }
                            else
                            {
                                result = "[x]";
                            }
                            break;
                        }
                        MIVIREX.Memory.Status.shift = false;
                        if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[P]";
                        }
                        else
                        {
                            result = "(Ans)";
                            st = "[P]";
                        }
                        break;

                    // Same layout as 0x3f: plain "[:]", and with shift "[C]", which gets "(Ans)"
                    // in front outside edit mode.
                    case 0x40:
                        if (!MIVIREX.Memory.Status.shift)
                        {
                            if (MIVIREX.Memory.Status.alpha)
                            {
                                MIVIREX.Memory.Status.alpha = false;
                                result = "";
                            }
                            else if (MIVIREX.Memory.Status.RCL)
                            {
                                MIVIREX.Memory.Status.RCL = false;
                                result = "";
                            }
                            else if (MIVIREX.Memory.Status.STO)
                            {
                                MIVIREX.Memory.Status.STO = false;
                                result = "";
                            }
                            else
                            {
                                result = "[:]";
                            }
                            break;
                        }
                        MIVIREX.Memory.Status.shift = false;
                        if (MIVIREX.Memory.Status.Edit)
                        {
                            result = "[C]";
                        }
                        else
                        {
                            result = "(Ans)";
                            st = "[C]";
                        }
                        break;

                    case 0x46:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<f>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "1";
                        }
                        break;

                    case 0x47:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<p>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "2";
                        }
                        break;

                    case 0x48:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "<n>";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "3";
                        }
                        break;

                    // The plain key gives "[+]", and shift gives "[toRDelta]".
                    case 0x49:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[toRDelta]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[+]";
                        }
                        break;

                    // The plain key gives "[-]", a different token from the "-" of key 30; shift
                    // gives "[toABi]".
                    case 0x4a:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "[toABi]";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "[-]";
                        }
                        break;

                    // Zero digit; the shifted key yields no token.
                    case 80:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "0";
                        }
                        break;

                    // The plain key gives ".", and shift gives "(Rand)".
                    case 0x51:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "(Rand)";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = ".";
                        }
                        break;

                    // The plain key gives "E", and shift gives "(pi)".
                    case 0x52:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "(pi)";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "E";
                        }
                        break;

                    // The plain key inserts "(Ans)" whatever the edit state. Shift opens the DRG
                    // menu through OnDRG, which owns the keys until its return handler runs.
                    case 0x53:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            OnDRG();
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "(Ans)";
                        }
                        break;

                    case 0x54:
                        if (MIVIREX.Memory.Status.shift)
                        {
                            MIVIREX.Memory.Status.shift = false;
                            result = "%";
                        }
                        else if (MIVIREX.Memory.Status.alpha)
                        {
                            MIVIREX.Memory.Status.alpha = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.RCL)
                        {
                            MIVIREX.Memory.Status.RCL = false;
                            result = "";
                        }
                        else if (MIVIREX.Memory.Status.STO)
                        {
                            MIVIREX.Memory.Status.STO = false;
                            result = "";
                        }
                        else
                        {
                            result = "";
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Entry point for every key while this mode owns Form1.OnButtonClick. The sender is a
        /// string whose first character is dropped and the rest parsed as the id; for example "k84"
        /// gives 84 and runs On84. Ids 0 to 7, 13, 40, 53, 54 and 84 go to their own handlers, and
        /// all others go to OnXX. A sender that is not a string fails the cast, and text that is
        /// not a number makes Convert.ToInt32 throw.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            string s = ((string) sender).Substring(1);
            int btnID = Convert.ToInt32(s);
            switch (btnID)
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

                case 0x28:
                    On40();
                    break;

                case 0x35:
                    On53();
                    break;

                case 0x36:
                    On54();
                    break;

                case 0x54:
                    On84();
                    break;

                default:
                    OnXX(btnID);
                    break;
            }
        }
    }
}
