using System;
using MIVIREX.DisplayScreen;
using System.Windows.Forms;
using MIVIREX.BaseCode;
using MIVIREX.Memory;
using MIVIREX.IO;
using MIVIREX.CoreSD.InternalProcess;
using Screen = MIVIREX.DisplayScreen.Screen;
using MsgBox = MIVIREX.Menu.MsgBox;
using MsgType = MIVIREX.Menu.MsgType;

namespace MIVIREX.CoreSD
{
    public class Sd
    {
        public static bool canView;
        public static Fraction lastValue;
        public static Fraction lastFreq;
        public static Stat stat;
        private static bool Edit = false;
        private static bool mStatusDisp;

        public static bool StatusDisp
        {
            get { return Sd.mStatusDisp; }
            // The setter also shows or hides the dispP panel, so the flag and the indicator cannot
            // drift apart.
            set { 
                mStatusDisp = value;
                OutScreen.dispP.Visible = value;
            }
        }

        public static bool OnReadyDisp = false;
        public static Ring ring;

        public static OutScreenSd outScreenSd;

        public static void Init()
        {
            SystemMemory.modeStatus = ModeStatus.Sd;
            Sd.outScreenSd = new OutScreenSd();
            // This subscription is paired with the "-=" in every branch of SubModeOnReturn that
            // leaves the mode. Without that removal, calling Init again would make the cursor tick
            // twice per interval.
            ScreenSd.timerCursor.Tick += ScreenSd.timerCursor_Tick;
            StatusDisp = false;
            OnReadyDisp = false;
            outScreenSd.Draw(Fraction.num0);
            ScreenSd.sdP.Visible = true;
            stat = new Stat();
            Sd.canView = true;
            // Input mode 21 is set for this mode.
            Config.Configure.InputMode = 21;
        }

        public static void OnMemory(string token)
        {
            // Empty tokens are ignored. Any other token is appended and then evaluated at once, as
            // if "=" had been pressed.
            if (token == "")
                return;
            DymMemorySd.addInputString(token);
            On84();
        }

        public static void On13()
        {
            // The edit flag is saved here and restored in const1_OnReturn, because the menu may
            // change it while it owns the keys.
            Sd.Edit = Memory.Status.Edit;
            // The menu receives the current handler, and it is the menu's job to restore it.
            Menu.Const const1 = new Menu.Const(Screen.ClickHandler);
            // The old handler must be removed before ClickHandler is replaced. Otherwise it stays
            // subscribed and both handlers receive every key. Every menu and prompt below follows
            // this same order.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(const1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            // The result is appended only when the menu raises OnReturn.
            const1.OnReturn += new EventHandler(const1_OnReturn);
        }

        public static void const1_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Sd.Edit;
            Menu.Const const1 = (Menu.Const)sender;
            DymMemorySd.addInputString(const1.stResult);
            outScreenSd.refresh();
        }

        public static void OnRCL(string st)
        {
            // The edit flag is read before the insert, because addInputString may open an edit.
            bool ok = false;
            if (!Status.Edit)
                ok = true;
            DymMemorySd.addInputString(st);
            if (ok)
            {
                On84();
                ScreenSd.arrayE[1].Image = 110;
            }
        }

        public static void OnDRG()
        {
            Sd.Edit = Memory.Status.Edit;
            Menu.DRG drg1 = new Menu.DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            drg1.OnReturn += new EventHandler(dRG_OnReturn);
        }

        private static void dRG_OnReturn(object sender, EventArgs e)
        {
            Memory.Status.Edit = Sd.Edit;
            Menu.DRG drg1 = (Menu.DRG)sender;
            switch (drg1.result)
            {
                case 0:
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemorySd.addInputString("[fDeg]");
                    outScreenSd.refresh();
                    break;
                case 12:
                    DymMemorySd.addInputString("[fRad]");
                    outScreenSd.refresh();
                    break;
                case 13:
                    DymMemorySd.addInputString("[fGra]");
                    outScreenSd.refresh();
                    break;
            }
        }

        public static void On40()
        {
            // Every key handler returns early while the calculator is off. Only AC (On54) can
            // leave that state, and it does not restore On itself.
            if (!Memory.Status.On)
                return;
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                // SHIFT together with this key toggles STO and clears RCL. Without SHIFT it
                // toggles RCL and clears STO, so the two are never set together by this key.
                Memory.Status.STO = !Memory.Status.STO;
                Memory.Status.RCL = false;
            }
            else
            {
                Memory.Status.STO = false;
                Memory.Status.RCL = !Memory.Status.RCL;
            }
        }

        public static void On53()
        {
            if (!Memory.Status.On)
                return;
            if (Memory.Status.shift)
            {
                // SHIFT+DEL toggles insert mode instead of deleting a token.
                Memory.Status.Insert = !Memory.Status.Insert;
                Memory.Status.shift = false;
            }
            else if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else
                DymMemorySd.removeInputString();
        }

        public static void On54()
        {
            if (!Memory.Status.On)
                return;
            if (Memory.Status.alpha)
            {
                Memory.Status.alpha = false;
            }
            else
            {
                if (Memory.Status.shift)
                {
                    // SHIFT+AC turns the calculator off, but the rest of the clear below still
                    // runs.
                    Memory.Status.shift = false;
                    Memory.Status.On = false;
                    ScreenSd.inputScreenSd.reNew();
                }
                // Clearing always returns to edit mode with an empty input and 0 in the result
                // area.
                if (!Status.Edit)
                    Status.Edit = true;
                DymMemorySd.totalInput = 0;
                DymMemorySd.posInput = 0;
                ScreenSd.inputScreenSd.reNew();
                outScreenSd.Draw(Fraction.num0);
            }
        }

        public static void On84Disp()
        {
            // 79 slots, the same size as the input string arrays that every mode allocates.
            string[] strPush = new string[79];
            int total = 0;
            // Read before ring.pop, so the flag reflects whether the ring was already at its end
            // before this step. It decides StatusDisp further down.
            bool OnReadyDispTemp = ring.isEnd;

            if (DymMemorySd.totalInput > 0)
            {
                if (!StatusDisp)
                {
                    OnReadyDisp = false;
                    // Not yet in display mode: the flag is reset and normal "=" handling runs.
                    // StatusDisp is true only when On84 entered through its StatusDisp branch.
                    On84();
                } else
                {
                    try
                    {
                        Eval.EvalEqual(DymMemorySd.inputStringSd, DymMemorySd.totalInput);
                        outScreenSd.Draw();
                    }
                    catch(Exceptions.MathError)
                    {
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch(Exceptions.SyntaxError)
                    {
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Line);
                        return;
                    }
                    catch(OverflowException)
                    {
                        // Overflow is shown as a math error; SD is not BASE mode, so modeBase is false.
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
                    // After a successful evaluation in display mode, the typed input is discarded
                    // and edit mode ends.
                    DymMemorySd.totalInput = 0;
                    DymMemorySd.posInput = 0;
                    Status.Edit = false;
                }
                
            }
            else
            {
                // Fills strPush with the next queued statement's tokens and sets total to its
                // token count. Each token is then re-added as editor input so EvalEqual sees it.
                ring.pop(ref strPush, ref total);

                for (int i = 0;i < total;i++)
                {
                     DymMemorySd.addInputString(strPush[i]);   
                }

                try
                {
                    Eval.EvalEqual(DymMemorySd.inputStringSd, DymMemorySd.totalInput);
                    outScreenSd.Draw();
                }
                catch (Exceptions.MathError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (Exceptions.SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError);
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

                // StatusDisp stays true only while the ring had statements left before this pop.
                // Each further "=" then takes this method's ring branch again and evaluates the
                // next queued statement. Once the last one has been shown, StatusDisp turns false.
                StatusDisp = !OnReadyDispTemp;

                // A new workspace is started only after the last queued statement evaluates
                // without error. On any error the method returns before this point.
                DymMemorySd.newWorkSpace();
                DymMemorySd.totalInput = 0;
                DymMemorySd.posInput = 0;
                Status.Edit = false;
            }
        }

        public static void msg_OnReturn_84Disp(object sender, EventArgs e)
        {
            MsgBox msgBox = (MsgBox)sender;
            string[] strPush = new string[79];
            int total = 0, j;
            // Copies the ring's statements before On54 clears the input, then re-adds them. The
            // statement that failed stays in the editor for correction.
            ring.toArray(ref strPush, ref total);
            On54();
            for (j = 0; j < total; j++)
                DymMemorySd.addInputString(strPush[j]);
            // Any pending multi-statement display is abandoned after an error.
            OnReadyDisp = false;

            switch (msgBox.result)
            {
                // Result 1 clears the input again, which drops the text re-added above.
                case 1:
                    On54();
                    StatusDisp = false;
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    break;
                // Results 2 and 3 keep the re-added input and return to edit mode, with the result
                // area showing 0.
                case 2:
                case 3:
                    Status.Edit = true;
                    StatusDisp = false;
                    ScreenSd.inputScreenSd_OnChange(new object(), new EventArgs());
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    outScreenSd.Draw(Fraction.num0);
                    break;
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
        /// Shows the current data count on the output line.
        /// </summary>
        public static void drawN()
        {
            //draw n
            Memory.Status.Edit = false;
            // The cursor timer is off during the drawing and is switched back on afterwards.
            Screen.timerCursor.Enabled = false;
            int[] ch = new int[] { 
                60, 110, 127, 127, 127, 127, 127, 127, 127, 127, 127 
            };
            // The glyph codes are drawn as they stand, 11 of them, matching the array length.
            ScreenSd.DrawString(ch, 11);
                outScreenSd.Draw(stat.Count);
            Screen.timerCursor.Enabled = true;
        }

        public static void OnSaveStat()
        {
            // Stops at 80 stored points while canView is true. After the user picks result 11 in
            // the data-full prompt, canView is false and this guard no longer blocks saving.
            if (stat.freqX.Count >= 80 && Sd.canView)
            {
                SdDataFull sdDataFull = new SdDataFull(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(sdDataFull.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                sdDataFull.OnReturn += new EventHandler(sdDataFull_OnReturn);
            }
            else
            {
                try
                {
                    // Re-evaluates only while editing. Otherwise the value and frequency from the
                    // last "=" are stored as they are.
                    if (Status.Edit)
                        Eval.EvalStat(DymMemorySd.inputStringSd, DymMemorySd.totalInput, ref lastValue, ref lastFreq);

                    // Reached after a successful evaluation, or directly when not editing. A
                    // failure in either step goes to the catches below, and nothing is saved.
                    stat.save(lastValue, lastFreq);
                }
                catch (Exceptions.MathError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (Exceptions.SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }

                // After a save the input is emptied, the up indicator is hidden, and the new count
                // is shown.
                DymMemorySd.newWorkSpace();
                DymMemorySd.totalInput = 0;
                DymMemorySd.posInput = 0;
                ScreenSd.UpP.Visible = false;
                Status.Edit = false;
                drawN();
            }
        }

        /// <summary>
        /// Result 0 cancels and clears. Result 11 clears and also switches off the point limit and
        /// the viewer.
        /// </summary>
        private static void sdDataFull_OnReturn(object sender, EventArgs e)
        {
            SdDataFull sdDataFull = (SdDataFull)sender;
            switch (sdDataFull.result)
            {
                case 0:
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
                case 11:
                    // Turns off both the 80-point prompt and the data viewer (OnUp/OnDown return
                    // early) for the rest of the session. Only Init sets canView back to true.
                    Sd.canView = false;
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
            }
        }

        public static void OnDISTR()
        {
            Edit = Memory.Status.Edit;
            SdChooseDISTR sdChooseDISTR = new SdChooseDISTR(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(sdChooseDISTR.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            sdChooseDISTR.OnReturn += new EventHandler(sdChooseDISTR_OnReturn);
        }

        /// <summary>
        /// Each result from 11 to 14 appends its own DISTR token. Result 0 clears everything
        /// instead.
        /// </summary>
        private static void sdChooseDISTR_OnReturn(object sender, EventArgs e)
        {
            // Restores the edit flag saved in OnDISTR before the token is inserted.
            Status.Edit = Edit;

            SdChooseDISTR sdChooseDISTR = (SdChooseDISTR)sender;
            switch (sdChooseDISTR.result)
            {
                case 0:
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemorySd.addInputString("[DISTR1]");
                    outScreenSd.refresh();
                    break;
                case 12:
                    DymMemorySd.addInputString("[DISTR2]");
                    outScreenSd.refresh();
                    break;
                case 13:
                    DymMemorySd.addInputString("[DISTR3]");
                    outScreenSd.refresh();
                    break;
                case 14:
                    DymMemorySd.addInputString("[DISTR4]");
                    outScreenSd.refresh();
                    break;
            }
        }

        public static void OnVar()
        {
            Edit = Memory.Status.Edit;
            SdChooseVar sdChooseVar = new SdChooseVar(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(sdChooseVar.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            sdChooseVar.OnReturn += new EventHandler(sdChooseVar_OnReturn);
        }

        /// <summary>
        /// Results 11 to 13 append a variance-type token and 0 clears. Any other result only
        /// restores the edit flag.
        /// </summary>
        private static void sdChooseVar_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;

            SdChooseVar sdChooseVar = (SdChooseVar)sender;
            switch (sdChooseVar.result)
            {
                case 0:
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemorySd.addInputString("(Mean)");
                    outScreenSd.refresh();
                    break;
                case 12:
                    DymMemorySd.addInputString("(SD2)");
                    outScreenSd.refresh();
                    break;
                case 13:
                    DymMemorySd.addInputString("(SD3)");
                    outScreenSd.refresh();
                    break;
            }
        }

        public static void OnSum()
        {
            Edit = Memory.Status.Edit;
            SdChooseSum sdChooseSum = new SdChooseSum(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(sdChooseSum.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            sdChooseSum.OnReturn += new EventHandler(sdChooseSum_OnReturn);
        }

        /// <summary>
        /// Results 11 to 13 append a sum or count token and 0 clears.
        /// </summary>
        private static void sdChooseSum_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;

            SdChooseSum sdChooseSum = (SdChooseSum)sender; 
            switch (sdChooseSum.result)
            {
                case 0:
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemorySd.addInputString("(SumSquare)");
                    outScreenSd.refresh();
                    break;
                case 12:
                    DymMemorySd.addInputString("(Sum)");
                    outScreenSd.refresh();
                    break;
                case 13:
                    DymMemorySd.addInputString("(n)");
                    outScreenSd.refresh();
                    break;
            }
        }

        public static void On84()
        {
            if (!Memory.Status.On)
                return;
            // SHIFT+= outside edit mode only cancels SHIFT.
            if (!Status.Edit && Memory.Status.shift)
            {
                Memory.Status.shift = false;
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
            { }
            else if (!Memory.Status.alpha && !Memory.Status.shift)
            {
                try
                {
                    // A clear command typed as a token is run instead of evaluated.
                    if (CoreComp.InternalProcess.Eval.findCLR(DymMemorySd.inputStringSd, DymMemorySd.totalInput))
                    {
                        OnCLR(DymMemorySd.inputStringSd[0]);
                        return;
                    }
                    // When Check is true, "(Ans)" is appended to the end of the input before it is
                    // evaluated.
                    if (AddAfter.Check(DymMemorySd.inputStringSd, DymMemorySd.totalInput))
                    {
                        DymMemorySd.addInputString("(Ans)");
                    }

                    // When EvalColon returns true it has filled the ring with several statements.
                    // The input is emptied first, so On84Disp takes its ring branch (totalInput ==
                    // 0) and shows the first statement instead of re-evaluating the whole line.
                    if (Eval.EvalColon(DymMemorySd.inputStringSd, DymMemorySd.totalInput, ref ring))
                    {
                        OnReadyDisp = true;
                        DymMemorySd.totalInput = 0;
                        DymMemorySd.posInput = 0;
                        On84Disp();
                        return;
                    }

                    // Reached only for a single statement. This clears any pending ring display
                    // left over from an earlier multi-statement line.
                    OnReadyDisp = false;

                    // The last answer becomes the pending data value with frequency 1. OnSaveStat
                    // stores these when it is called outside edit mode.
                    lastValue = StaMemorySd.Ans;
                    lastFreq = (Fraction)1.0;

                    outScreenSd.Draw();
                }
                catch (Exceptions.MathError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (Exceptions.SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }

                // A new workspace starts only after a successful evaluation. Each catch returns
                // first, so the typed input remains for the error prompt's choices.
                DymMemorySd.newWorkSpace();
                DymMemorySd.totalInput = 0;
                DymMemorySd.posInput = 0;
                Status.Edit = false;
                ScreenSd.UpP.Visible = false;
            }
        }

        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msgBox = (MsgBox)sender;

            switch (msgBox.result)
            {
                // Result 1 clears the input after an error.
                case 1:
                    On54();
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    break;
                // Results 2 and 3 keep the input and return to editing, with 0 shown as the
                // result.
                case 2:
                case 3:
                    Status.Edit = true;
                    ScreenSd.inputScreenSd_OnChange(new object(), new EventArgs());
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    outScreenSd.Draw(Fraction.num0);
                    break;
            }
        }
  
        //Mode OnXX
        public static void OnXX(int btnID)
        {
            // The main token is appended before st. Outside edit mode, "(Ans)" therefore comes
            // before the operator that uses it.
            string result = "", st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemorySd.addInputString(result);
            }
            if (st != "")
            {
                DymMemorySd.addInputString(st);
            }
        }

        public static void OnShift()
        {
            if (!Memory.Status.On)
                return;
            // SHIFT and ALPHA exclude each other: setting either one clears the other.
            Memory.Status.shift = !Memory.Status.shift;
            if (Memory.Status.alpha)
                Memory.Status.alpha = false;
        }

        public static void OnAlpha()
        {
            if (!Memory.Status.On)
                return;
            Memory.Status.alpha = !Memory.Status.alpha;
            Memory.Status.shift = false;
        }

        /// <summary>
        /// Up opens the data viewer only when the input is empty or not being edited. While a
        /// multi-statement display is running it does nothing.
        /// </summary>
        public static void OnUp()
        {
            bool EditTemp = Memory.Status.Edit;
            if (StatusDisp)
                return;
            // A non-empty input keeps Up inert, so typed text is not lost.
            if (Memory.Status.Edit && DymMemorySd.totalInput != 0)
                return;
            if (Memory.Status.Edit)
                Memory.Status.Edit = false;

            // With no stored points, the count (0) is shown instead of the viewer.
            if (stat.freqX.Count == 0)
            {
                drawN();
                return;
            }

            // When viewing is disabled, the edit flag cleared above is put back.
            if (!Sd.canView)
            {
                Memory.Status.Edit = EditTemp;
                return;
            }
            // The second argument is false for Up and true for Down.
            SdView sdView = new SdView(Screen.ClickHandler, false);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(sdView.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            sdView.OnReturn += new EventHandler(sdView_OnReturn);
        }

        private static void sdView_OnReturn(object sender, EventArgs e)
        {
            SdView sdView = (SdView)sender;
            switch (sdView.result)
            {
                case 0:
                    On54();
                    ScreenSd.UpP.Visible = false;
                    ScreenSd.DownP.Visible = false;
                    outScreenSd.Draw(Fraction.num0);
                    break;
                // Result 1 saves the pending value, just like the save key.
                case 1:
                    OnSaveStat();
                    break;
                default:
                    // Results 2..999 are shifted down by 2 into the mode-switch codes. For
                    // example, 13 becomes 11 (Comp) and 14 becomes 12 (Cmplx). Values of 1000 and
                    // above are ignored.
                    if (sdView.result < 1000)
                    {
                        SubModeOnReturn(sdView.result - 2);
                    }

                    break;
            }
        }

        public static void OnDown()
        {
            if (StatusDisp)
                return;
            // A non-empty input keeps Down inert, so typed text is not lost.
            if (Memory.Status.Edit && DymMemorySd.totalInput != 0)
                return;

            if (Memory.Status.Edit)
                Memory.Status.Edit = false;

            if (stat.freqX.Count == 0)
            {
                drawN();
                return;
            }

            // Unlike OnUp, this path does not restore the edit flag when viewing is disabled.
            if (!Sd.canView)
                return;
            SdView sdView = new SdView(Screen.ClickHandler, true);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(sdView.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            sdView.OnReturn += new EventHandler(sdView_OnReturn);
        }

        public static void OnLeft()
        {
            if (StatusDisp)
                return;
            if (!Memory.Status.On)
                return;
            // Outside edit mode, Left reloads the last entry into the editor: the screen tokens
            // first, then the input tokens. The cursor is placed at the end.
            if (!Memory.Status.Edit)
            {
                ScreenSd.inputScreenSd.reNew();

                Fraction fre = Fraction.num0;
                string[] st = new string[79];
                int tStep = 0;
                // The first pop fills only the screen form (st/tStep) through the display flag.
                DymMemorySd.inputArraySd.pop(ref st, ref fre, ref tStep, ref StaMemory.DisplayPS);
                int[] ch = new int[10];
                int chTotal = 0;
                for (int i = 0; i < tStep; i++)
                {
                    ResMan.ConvertToScreen.convertToScreen(st[i], ref ch, ref chTotal);
                    ScreenSd.inputScreenSd.add(ch, chTotal, false);
                }
                // The second pop writes the stored tokens straight into the live input array and
                // its count.
                DymMemorySd.inputArraySd.pop(ref DymMemorySd.inputStringSd, ref fre, ref DymMemorySd.totalInput, ref StaMemorySd.DisplayDo);

                // The cursor goes to the end, matching the screen cursor set to n below.
                DymMemorySd.posInput = DymMemorySd.totalInput;

                ScreenSd.inputScreenSd.posCursor = ScreenSd.inputScreenSd.n;
                ScreenSd.inputScreenSd.refreshAdd();

                Memory.Status.Edit = true;

                return;
            }

            // In edit mode the cursor moves left by one token, but not past position 0.
            if (DymMemorySd.posInput > 0)
            {
                DymMemorySd.posInput--;
                ScreenSd.inputScreenSd.moveLeft();
            }
        }

        public static void OnRight()
        {
            if (StatusDisp)
                return;
            if (!Memory.Status.On)
                return;
            // Same reload as in OnLeft, except the cursor is placed at the start.
            if (!Memory.Status.Edit)
            {
                ScreenSd.inputScreenSd.reNew();

                Fraction fre = Fraction.num0;
                string[] st = new string[79];
                int tStep = 0;
                DymMemorySd.inputArraySd.pop(ref st, ref fre, ref tStep, ref StaMemory.DisplayPS);
                int[] ch = new int[10];
                int chTotal = 0;
                for (int i = 0; i < tStep; i++)
                {
                    ResMan.ConvertToScreen.convertToScreen(st[i], ref ch, ref chTotal);
                    ScreenSd.inputScreenSd.add(ch, chTotal, false);
                }
                DymMemorySd.inputArraySd.pop(ref DymMemorySd.inputStringSd, ref fre, ref DymMemorySd.totalInput, ref StaMemorySd.DisplayDo);

                DymMemorySd.posInput = 0;

                ScreenSd.inputScreenSd.posCursor = 0;
                ScreenSd.inputScreenSd.refreshAdd();

                Memory.Status.Edit = true;

                return;
            }
            // The cursor moves right by one token, up to totalInput.
            if (DymMemorySd.posInput < DymMemorySd.totalInput)
            {
                DymMemorySd.posInput++;
                ScreenSd.inputScreenSd.moveRight();
            }
        }

        public static void OnMode()
        {
            Memory.Status.alpha = false;
            Memory.Status.Hyp = false;
            Memory.Status.RCL = false;
            Memory.Status.STO = false;
            // The mode panel is hidden and the configuration put to sleep while a menu is open.
            // The menu's return handler reverses both.
            ScreenSd.sdP.Visible = false;
            Config.Configure.sleep();

            // SHIFT+MODE opens the clear menu. MODE alone opens the mode menu.
            if (Memory.Status.shift)
            {
                Memory.Status.shift = false;
                Edit = Memory.Status.Edit;

                SdChooseCLR sdChooseCLR = new SdChooseCLR(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(sdChooseCLR.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                sdChooseCLR.OnReturn += new EventHandler(sdChooseCLR_OnReturn);
            }
            else
            {
                Edit = Memory.Status.Edit;
                Menu.Mode1 mode1 = new Menu.Mode1(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mode1.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mode1.OnReturn += new EventHandler(Mode1_OnReturn);
            }
        }

        /// <summary>
        /// Zeros the variables, M and Ans, then redraws the result line. The data is kept.
        /// </summary>
        public static void ClearMem()
        {
            StaMemorySd.A = StaMemorySd.B = StaMemorySd.C = StaMemorySd.D = StaMemorySd.E = StaMemorySd.F = Fraction.num0;
            StaMemorySd.X = StaMemorySd.Y = StaMemorySd.M = Fraction.num0;
            Memory.StaMemory.clearMemory();
            StaMemorySd.Ans = Fraction.num0;
            outScreenSd.Draw();
        }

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
            if (st == "[MCL]" || st == "[All]")
                ClearMem();
            if (st == "[Mode]" || st == "[All]")
                ClearMode();
            DymMemorySd.newWorkSpace();
            DymMemorySd.totalInput = 0;
            DymMemorySd.posInput = 0;
            Memory.Status.Edit = false;
        }

        /// <summary>
        /// Results 11 to 13 append one of the clear tokens. The clear itself takes place when the
        /// input is evaluated.
        /// </summary>
        private static void sdChooseCLR_OnReturn(object sender, EventArgs e)
        {
            ScreenSd.sdP.Visible = true;
            Config.Configure.wakeup();
            // Restores the Edit value saved by OnMode before the menu opened.
            Memory.Status.Edit = Edit;
            SdChooseCLR sdChooseCLR = (SdChooseCLR)sender;
            switch (sdChooseCLR.result)
            {
                case 0:
                    On54();
                    outScreenSd.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemorySd.addInputString("[MCL]");
                    outScreenSd.refresh();
                    break;
                case 12:
                    DymMemorySd.addInputString("[Mode]");
                    outScreenSd.refresh();
                    break;
                case 13:
                    DymMemorySd.addInputString("[All]");
                    outScreenSd.refresh();
                    break;
            }
        }

        /// <summary>
        /// Hides this mode's panel and wakes the configuration. Nothing else is released, so each
        /// mode-switch branch also removes this mode's handlers.
        /// </summary>
        public static void destroy()
        {
            ScreenSd.sdP.Visible = false;
            Config.Configure.wakeup();
        }

        public static void Mode1_OnReturn(object sender, EventArgs e)
        {
            ScreenSd.sdP.Visible = true;
            Config.Configure.wakeup();
            Menu.Mode1 mode1 = (Menu.Mode1)sender;
            SubModeOnReturn(mode1.result);
        }

        /// <summary>
        /// Codes 11, 12, 23, 33, 34, 220 to 225, 312, 313, 322 and 323 each leave this mode. Codes
        /// 41 to 43 change a display setting. The listed cancel codes restore the editor. Codes 1
        /// and 21 clear. Any other code does nothing.
        /// </summary>
        public static void SubModeOnReturn(int result)
        {
            switch (result)
            {
                case 12:

                    destroy();

                    // Unsubscribed before the target mode starts, so this mode's cursor stops
                    // blinking over the new screen.
                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreCMPLX.Cmplx.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreCMPLX.ScreenCmplx.InitScreen();
                    CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                    // A new input array is created, and its OnChange event is wired before the
                    // mode is initialised, so the first edit refreshes the target screen.
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx = new CoreCMPLX.InputArrayCmplx();
                    CoreCMPLX.DymMemoryCmplx.inputArrayCmplx.OnChange +=
                        new EventHandler(CoreCMPLX.ScreenCmplx.inputArrayCmplx_OnChange);
                    // The target mode starts with an empty 79-slot input and the cursor at 0.
                    CoreCMPLX.DymMemoryCmplx.inputStringCmplx = new string[79];
                    CoreCMPLX.DymMemoryCmplx.totalInput = 0;
                    CoreCMPLX.DymMemoryCmplx.posInput = 0;
                    Status.Edit = true;
                    CoreCMPLX.ScreenCmplx.inputScreenCmplx.reNew();
                    // Removes this mode's tick handler from the target mode's timer as well, in
                    // case that timer carries it.
                    CoreCMPLX.ScreenCmplx.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreCMPLX.Cmplx.Init();
                    break;
                case 11:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreComp.Comp.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreComp.ScreenComp.InitScreen();
                    CoreComp.InternalProcess.StaMemoryComp.Init();
                    CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
                    CoreComp.DymMemoryComp.inputArrayComp.OnChange +=
                        new EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);
                    CoreComp.DymMemoryComp.inputStringComp = new string[79];
                    CoreComp.DymMemoryComp.totalInput = 0;
                    CoreComp.DymMemoryComp.posInput = 0;
                    Status.Edit = true;
                    CoreComp.ScreenComp.inputScreenComp.reNew();
                    CoreComp.ScreenComp.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreComp.Comp.Init();
                    break;
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreREG.Reg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreREG.ScreenReg.InitScreen();
                    CoreREG.InternalProcess.StaMemoryReg.Init();
                    CoreREG.DymMemoryReg.inputArrayReg = new CoreREG.InputArrayReg();
                    CoreREG.DymMemoryReg.inputArrayReg.OnChange +=
                        new EventHandler(CoreREG.ScreenReg.inputArrayReg_OnChange);
                    CoreREG.DymMemoryReg.inputStringReg = new string[79];
                    CoreREG.DymMemoryReg.totalInput = 0;
                    CoreREG.DymMemoryReg.posInput = 0;
                    Status.Edit = true;
                    CoreREG.ScreenReg.inputScreenReg.reNew();
                    CoreREG.ScreenReg.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    // The offset 220 maps codes 220 to 224 onto 0 to 4 for Reg.Init.
                    CoreREG.Reg.Init(result - 220);
                    break;
                case 225:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreREGQ.RegQ.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreREGQ.ScreenRegQ.InitScreen();
                    CoreREGQ.InternalProcess.StaMemoryRegQ.Init();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ = new CoreREGQ.InputArrayRegQ();
                    CoreREGQ.DymMemoryRegQ.inputArrayRegQ.OnChange +=
                        new EventHandler(CoreREGQ.ScreenRegQ.inputArrayRegQ_OnChange);
                    CoreREGQ.DymMemoryRegQ.inputStringRegQ = new string[79];
                    CoreREGQ.DymMemoryRegQ.totalInput = 0;
                    CoreREGQ.DymMemoryRegQ.posInput = 0;
                    Status.Edit = true;
                    CoreREGQ.ScreenRegQ.inputScreenRegQ.reNew();
                    CoreREGQ.ScreenRegQ.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreREGQ.RegQ.Init();
                    break;
                case 23:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreBase.Base.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreBase.ScreenBase.InitScreen();
                    CoreBase.InternalProcess.StaMemoryBase.Init();
                    CoreBase.DymMemoryBase.inputArrayBase = new CoreBase.InputArrayBase();
                    CoreBase.DymMemoryBase.inputArrayBase.OnChange +=
                        new EventHandler(CoreBase.ScreenBase.inputArrayBase_OnChange);
                    CoreBase.DymMemoryBase.inputStringBase = new string[79];
                    CoreBase.DymMemoryBase.totalInput = 0;
                    CoreBase.DymMemoryBase.posInput = 0;
                    Status.Edit = true;
                    CoreBase.ScreenBase.inputScreenBase.reNew();
                    CoreBase.ScreenBase.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreBase.Base.Init();
                    break;
                case 312:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown2.Unknown2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown2.ScreenUnknown2.InitScreen();
                    CoreUnknown2.InternalProcess.StaMemoryUnknown2.Init();
                    CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2 = new CoreUnknown2.InputArrayUnknown2();
                    CoreUnknown2.DymMemoryUnknown2.inputArrayUnknown2.OnChange +=
                        new EventHandler(CoreUnknown2.ScreenUnknown2.inputArrayUnknown2_OnChange);
                    CoreUnknown2.DymMemoryUnknown2.inputStringUnknown2 = new string[79];
                    CoreUnknown2.DymMemoryUnknown2.totalInput = 0;
                    CoreUnknown2.DymMemoryUnknown2.posInput = 0;
                    Status.Edit = true;
                    CoreUnknown2.ScreenUnknown2.inputScreenUnknown2.reNew();
                    CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreUnknown2.Unknown2.Init();
                    break;
                case 313:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown3.Unknown3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown3.ScreenUnknown3.InitScreen();
                    CoreUnknown3.InternalProcess.StaMemoryUnknown3.Init();
                    CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3 = new CoreUnknown3.InputArrayUnknown3();
                    CoreUnknown3.DymMemoryUnknown3.inputArrayUnknown3.OnChange +=
                        new EventHandler(CoreUnknown3.ScreenUnknown3.inputArrayUnknown3_OnChange);
                    CoreUnknown3.DymMemoryUnknown3.inputStringUnknown3 = new string[79];
                    CoreUnknown3.DymMemoryUnknown3.totalInput = 0;
                    CoreUnknown3.DymMemoryUnknown3.posInput = 0;
                    Status.Edit = true;
                    CoreUnknown3.ScreenUnknown3.inputScreenUnknown3.reNew();
                    CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreUnknown3.Unknown3.Init();
                    break;
                case 322:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreDegree2.Degree2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreDegree2.ScreenDegree2.InitScreen();
                    CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new CoreDegree2.InputArrayDegree2();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange +=
                        new EventHandler(CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange);
                    CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];
                    CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    CoreDegree2.DymMemoryDegree2.posInput = 0;
                    Status.Edit = true;
                    CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                    CoreDegree2.ScreenDegree2.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreDegree2.Degree2.Init();

                    break;
                case 323:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreDegree3.Degree3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreDegree3.ScreenDegree3.InitScreen();
                    CoreDegree3.InternalProcess.StaMemoryDegree3.Init();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3 = new CoreDegree3.InputArrayDegree3();
                    CoreDegree3.DymMemoryDegree3.inputArrayDegree3.OnChange +=
                        new EventHandler(CoreDegree3.ScreenDegree3.inputArrayDegree3_OnChange);
                    CoreDegree3.DymMemoryDegree3.inputStringDegree3 = new string[79];
                    CoreDegree3.DymMemoryDegree3.totalInput = 0;
                    CoreDegree3.DymMemoryDegree3.posInput = 0;
                    Status.Edit = true;
                    CoreDegree3.ScreenDegree3.inputScreenDegree3.reNew();
                    CoreDegree3.ScreenDegree3.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreDegree3.Degree3.Init();
                    break;
                case 33:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreMAT.Mat.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreMAT.ScreenMat.InitScreen();
                    CoreMAT.InternalProcess.StaMemoryMat.Init();
                    CoreMAT.DymMemoryMat.inputArrayMat = new CoreMAT.InputArrayMat();
                    CoreMAT.DymMemoryMat.inputArrayMat.OnChange +=
                        new EventHandler(CoreMAT.ScreenMat.inputArrayMat_OnChange);
                    CoreMAT.DymMemoryMat.inputStringMat = new string[79];
                    CoreMAT.DymMemoryMat.totalInput = 0;
                    CoreMAT.DymMemoryMat.posInput = 0;
                    Status.Edit = true;
                    CoreMAT.ScreenMat.inputScreenMat.reNew();
                    CoreMAT.ScreenMat.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreMAT.Mat.Init();
                    break;
                case 34:

                    destroy();

                    ScreenSd.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreVCT.Vct.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreVCT.ScreenVct.InitScreen();
                    CoreVCT.InternalProcess.StaMemoryVct.Init();
                    CoreVCT.DymMemoryVct.inputArrayVct = new CoreVCT.InputArrayVct();
                    CoreVCT.DymMemoryVct.inputArrayVct.OnChange +=
                        new EventHandler(CoreVCT.ScreenVct.inputArrayVct_OnChange);
                    CoreVCT.DymMemoryVct.inputStringVct = new string[79];
                    CoreVCT.DymMemoryVct.totalInput = 0;
                    CoreVCT.DymMemoryVct.posInput = 0;
                    Status.Edit = true;
                    CoreVCT.ScreenVct.inputScreenVct.reNew();
                    CoreVCT.ScreenVct.timerCursor.Tick -= ScreenSd.timerCursor_Tick;
                    CoreVCT.Vct.Init();
                    break;
                // Sets the display configuration and stays in this mode, redrawing the input and
                // the last result.
                case 41:
                    Config.Configure.Mode = 1;
                    Memory.Status.Edit = Edit;
                    ScreenSd.inputScreenSd_OnChange(new object(), new EventArgs());
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    outScreenSd.refresh();

                    break;
                case 42:
                    Config.Configure.Mode = 2;
                    Memory.Status.Edit = Edit;
                    ScreenSd.inputScreenSd_OnChange(new object(), new EventArgs());
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    outScreenSd.refresh();
                    break;
                case 43:
                    Config.Configure.Mode = 3;
                    Memory.Status.Edit = Edit;
                    ScreenSd.inputScreenSd_OnChange(new object(), new EventArgs());
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    outScreenSd.refresh();
                    break;
                case 0:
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
                    // Cancel or setting codes: the saved edit flag is restored and the editor
                    // redrawn.
                    Memory.Status.Edit = Edit;
                    ScreenSd.inputScreenSd_OnChange(new object(), new EventArgs());
                    ScreenSd.inputArraySd_OnChange(new object(), new EventArgs());
                    outScreenSd.refresh();
                    break;
                case 1:
                case 21:
                    // Clears the input and draws 0 on the output.
                    On54();
                    OutScreen.Draw(0d);
                    break;
            }
        }
 

        //Mode ChangeButtonToString
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            // Both outputs start empty, so an unhandled key or modifier state appends nothing.
            result = "";
            st = "";
            switch (btnID)
            {
                #region row0
                case fuHao.btn10:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                    }
                    else if (Memory.Status.alpha)
                    {
                        Memory.Status.alpha = false;
                        result = "";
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
                        result = "";
                    break;
                case fuHao.btn11:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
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
                    else
                        result = "";
                    break;
                case fuHao.btn12:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        // Outside edit mode a postfix operator applies to the last answer, so
                        // "(Ans)" is emitted first and the operator goes in st.
                        if(!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[!]";
                        }
                        else
                            result = "[!]";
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
                    else
                        result = "[^-1]";
                    break;
                case fuHao.btn20:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        // In edit mode SHIFT+this key only consumes SHIFT. Outside edit mode it
                        // redraws the result in another form.
                        if (Status.Edit)
                            return;
                        outScreenSd.DrawABCDC();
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
                        outScreenSd.DrawThapPhanPhanSo();
                    }
                    break;
                case fuHao.btn21:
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
                    else
                        result = "[sqrt]";
                    break;
                case fuHao.btn22:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x³]";
                        }
                        else
                            result = "[x³]";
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
                    else
                        result = "[x²]";
                    break;
                case fuHao.btn23:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else
                            result = "[root]";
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
                    else if(!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else
                        result = "[^]";
                    break;
                case fuHao.btn24:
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
                    else
                        result = "[lg]";
                    break;
                case fuHao.btn25:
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
                    else
                        result = "[ln]";
                    break;
                case fuHao.btn30:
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
                        // The STO token goes into the input through OnMemory, which evaluates it
                        // at once. result stays empty, so OnXX adds nothing more.
                        OnMemory("[STO_A]");
                    }
                    else
                        result = "-";
                    break;
                case fuHao.btn31:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        // Outside editing the result is redrawn; while editing the key goes on
                        // as an unshifted one.
                        if (!Status.Edit)
                        {
                            outScreenSd.DrawDegreeThapPhan();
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
                        // While editing this key inserts a token. Otherwise it redraws the result
                        // instead.
                        result = "[degree]";
                    }
                    else
                    {
                        outScreenSd.DrawDegreeThapPhan();
                        result = "";
                    }
                    break;
                case fuHao.btn32:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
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
                        result = "";
                    break;
                case fuHao.btn33:
                    if (Memory.Status.shift)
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
                    else
                        result = "[sin]";
                    break;
                case fuHao.btn34:
                    if (Memory.Status.shift)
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
                    else
                        result = "[cos]";
                    break;
                case fuHao.btn35:
                    if (Memory.Status.shift)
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
                    else
                        result = "[tan]";
                    break;
                case fuHao.btn42:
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
                    else
                        result = "(";
                    break;
                case fuHao.btn43:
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
                    else
                        result = ")";
                    break;
                case fuHao.btn44:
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
                    else
                        result = ",";
                    break;
                case fuHao.btn45:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        // SHIFT and plain presses of this key both save the pending data point.
                        // Neither appends text.
                        OnSaveStat();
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
                        OnSaveStat();
                        result = "";
                    }
                    break;
                #endregion
                #region row2
                case fuHao.btn50:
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
                    else
                        result = "7";
                    break;
                case fuHao.btn51:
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
                    else
                        result = "8";
                    break;
                case fuHao.btn52:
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
                    else
                        result = "9";
                    break;
                case fuHao.btn60:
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
                    else
                        result = "4";
                    break;
                case fuHao.btn61:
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
                    else
                        result = "5";
                    break;
                case fuHao.btn62:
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
                    else
                        result = "6";
                    break;
                case fuHao.btn63:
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
                    else
                        result = "[x]";
                    break;
                case fuHao.btn64:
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
                    else
                        result = "[:]";
                    break;
                #endregion
                #region row3
                case fuHao.btn70:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        // SHIFT on keys 70 to 72 opens the sum, variance and distribution menus.
                        // The chosen token is appended on return.
                        OnSum();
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
                    else
                        result = "1";
                    break;
                case fuHao.btn71:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        OnVar();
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
                    else
                        result = "2";
                    break;
                case fuHao.btn72:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "";
                        OnDISTR();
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
                    else
                        result = "3";
                    break;
                case fuHao.btn73:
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
                    else
                        result = "[+]";
                    break;
                case fuHao.btn74:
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
                    else
                        result = "[-]";
                    break;
                #endregion
                #region row4
                case fuHao.btn80:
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
                    else
                        result = "0";
                    break;
                case fuHao.btn81:
                    if (Memory.Status.shift)
                    {
                        Memory.Status.shift = false;
                        result = "[Rand#]";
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
                    else
                        result = ".";
                    break;
                case fuHao.btn82:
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
                    else
                        result = "E";
                    break;
                case fuHao.btn83:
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
                    else
                        result = "(Ans)";
                    break;
                case fuHao.btn84:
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
                    else
                        result = "";
                    break;
                #endregion
                default:
                    break;
            }
        }

        #region user events

        public static void ButtonClick(object sender, EventArgs e)
        {
            // The sender is a string made of one leading character followed by the key number.
            // Convert.ToInt32 throws a FormatException if the rest is not numeric.
            string s = (String)sender;
            string ret = s.Substring(1);

            int btnID = Convert.ToInt32(ret);
            switch (btnID)
            {
                case fuHao.btn0:
                    OnShift();
                    break;
                case fuHao.btn1:
                    OnAlpha();
                    break;
                case fuHao.btn2:
                    OnUp();
                    break;
                case fuHao.btn3:
                    OnDown();
                    break;
                case fuHao.btn4:
                    OnLeft();
                    break;
                case fuHao.btn5:
                    OnRight();
                    break;
                case fuHao.btn6:    
                    OnMode();//mode
                    break;
                case fuHao.btn13:
                    On13();
                    break;
                case fuHao.btn40:
                    On40(); //STO
                    break;
                case fuHao.btn53:
                    On53(); // DEL
                    break;
                case fuHao.btn54:
                    On54(); // AC
                    break;
                case fuHao.btn84:
                    On84(); // =
                    break;
                // Every key without its own handler goes through OnXX, which maps it to input
                // tokens.
                default:
                    OnXX(btnID);
                    break;
            }
        }

        #endregion
    }
}
