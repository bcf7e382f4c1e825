/*
 * Turns calculator key presses, which arrive as button-name strings, into changes to the shared
 * modifier flags in Status, edits to the token buffer in DymMemory, evaluation, history browsing
 * and mode switches. ButtonClick parses the numeric key ID. It then calls a dedicated handler, or
 * for every other ID goes through OnXX to changeButtonToString, which maps the key and the pending
 * modifier to a token string. The modifiers shift, alpha, STO and RCL last for one key: OnShift,
 * OnAlpha and On40 set them, and the next key that uses them clears them. The = key evaluates the
 * buffer and leaves edit mode, after which the arrow keys either load the current history entry
 * back for editing or browse other entries. OnMode sends Form1's button event to a menu, and
 * Mode1_OnReturn points it at another handler when the menu closes.
 */
using System;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreCMPLX;
using MIVIREX.Memory;
using MIVIREX.Core;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Input
{
    /// <summary>
    /// A static class: apart from Edit, every handler reads and changes shared state held in
    /// Status, DymMemory, StaMemory and the screen classes, so the order in which keys arrive is
    /// the only thing that links one call to the next.
    /// </summary>
    public static class Comp
    {
        /// <summary>
        /// Snapshot of Status.Edit taken when the mode menu opens in OnMode. Mode1_OnReturn writes
        /// it back for the display-mode choices 41 to 43, so the edit state survives the trip
        /// through the menu.
        /// </summary>
        public static bool Edit;
        /// <summary>
        /// Key 13. With shift, it clears shift and shows a message box. With alpha, it only clears
        /// alpha. A plain press shows a different message box. No token is added, and a pending STO
        /// or RCL is left as it is.
        /// </summary>
        public static void On13()//----------------------(?)
        {
            // Most handlers start with this guard. Once shift+AC has set On to false, such keys do
            // nothing until something sets On again.
            if (!Status.On) return;
            // Shift is tested before alpha. OnShift and OnAlpha each clear the other, so in this
            // class at most one of the two is normally set.
            if (Status.shift)
            {
                Status.shift = false;
                MessageBox.Show("Hien thi dong chu CONV va chi cho nhap tu 1 den 40.\nKet qua tra ve la mot phep toan convert");
            }
            else if (Status.alpha)
            {
                Status.alpha = false;
            }
            else MessageBox.Show("Hien thi dong chu CONST va chi cho nhap tu 1 den 40.\nKet qua tra ve la mot toan hang");
        }
        /// <summary>
        /// Key 40 arms STO or RCL for the next key. Only one of them is left set, and
        /// changeButtonToString uses it up. For example, shift, 40, then key 43 calls
        /// memorySTO("[STO_X]") and types nothing.
        /// </summary>
        public static void On40()
        {
            if (!Status.On) return;
            // A pending alpha is only cancelled, and STO and RCL stay as they were.
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else if (Status.shift)
            {
                // Shift toggles STO and clears RCL, so pressing shift+40 twice disarms STO again.
                Status.shift = false;
                Status.STO = !Status.STO;
                Status.RCL = false;
            }
            else
            {
                // A plain press does the reverse: it clears STO and toggles RCL.
                Status.STO = false;
                Status.RCL = !Status.RCL;
            }
        }
        /// <summary>
        /// Key 41 first cancels the first pending modifier it finds, checking RCL, then STO, then
        /// alpha, then shift, and clears only that one. So 40 followed by 41 simply disarms RCL.
        /// Only when nothing is pending does the plain press show its message box.
        /// </summary>
        public static void On41()
        {
            if (!Status.On) return;
            if (Status.RCL)
            {
                Status.RCL = false;
            }
            else if (Status.STO)
            {
                Status.STO = false;
            }
            else if (Status.alpha)
            {
                Status.alpha = false;
            }
            else if (Status.shift)
            {
                Status.shift = false;
                // Shift is cleared before the message box, so the next key is unshifted.
                MessageBox.Show("Ham chuyen giam x trong 10^x");
            }
            else MessageBox.Show("Ham chuyen tang x trong 10^x");
        }
        /// <summary>
        /// With shift, this key flips Status.Insert and clears shift. With alpha, it only cancels
        /// alpha. A plain press removes input through DymMemory.removeInputString, which works on
        /// the shared buffer and its posInput/totalInput counters.
        /// </summary>
        public static void On53()//----------------------(BSP)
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
                DymMemory.removeInputString();        //remove

        }
        /// <summary>
        /// If alpha is pending, this only cancels alpha and leaves the input alone. Otherwise it
        /// empties the input, forces edit mode, renews the input screen and draws 0 on the result
        /// line. STO and RCL are not touched.
        /// </summary>
        public static void On54()//------------------------(AC)
        {
            if (!Status.On) return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {
                // Shift+AC switches the calculator off by clearing On. Execution still falls
                // through to the clearing below, so the buffer is emptied, the screen is renewed a
                // second time and 0 is drawn as part of switching off.
                if (Status.shift)
                {
                    Status.shift = false;
                    Status.On = false;
                    Screen.inputScreen.reNew();
                }
                // Clearing always returns to edit mode. After AC on a shown result, the next keys
                // type a new expression instead of browsing history.
                if(!Status.Edit) Status.Edit = true;
                // Zeroing both counters empties the input. Old tokens stay in the inputString
                // slots but lie beyond totalInput, which is the count Eval and the editing calls
                // are given.
                DymMemory.totalInput = 0;
                DymMemory.posInput = 0;
                Screen.inputScreen.reNew();
                OutScreen.Draw(0);
            }
        }
        /// <summary>
        /// The = key. It does nothing when not editing, so pressing = again on a result has no
        /// effect. A plain press evaluates. With shift or alpha pending, the key goes through
        /// changeButtonToString instead, where shift types "%" and alpha only cancels itself.
        /// </summary>
        public static void On84()//------------------------(=)
        {
            if (!Status.On) return;
            if (!Status.Edit) return;
            // STO and RCL are not checked on this path, so a pending STO or RCL stays armed
            // through an evaluation.
            if (!Status.alpha && !Status.shift)
            {
                // Only the first totalInput tokens are passed. For example, with "2", "[+]", "3"
                // and totalInput 3, those three are evaluated, whatever stale tokens follow in the
                // array.
                Eval.evalString(DymMemory.inputString, DymMemory.totalInput );
                // A new workspace is opened before the counters are reset, so the just-evaluated
                // expression stays reachable through inputArray for OnUp, OnDown, OnLeft and
                // OnRight.
                DymMemory.newWorkSpace();
                DymMemory.totalInput = 0;
                DymMemory.posInput = 0;
                // Leaving edit mode switches the arrow keys from moving the cursor to loading and
                // browsing entries, and it makes a second = do nothing.
                Status.Edit = false;
                // Called with no arguments, unlike the Draw(0) and Draw(value) calls elsewhere in
                // this class.
                OutScreen.Draw();
            }
            else
            {
                string result = "";
                // Only shift or alpha reach here, so the result is either "%" or "".
                changeButtonToString(84, ref result);
                if (result != "")
                {
                    DymMemory.addInputString(result);
                }
            }
        }
        /// <summary>
        /// Shift toggles, so two presses cancel it. It also cancels a pending alpha, which keeps
        /// the two exclusive.
        /// </summary>
        public static void OnShift()
        {
            if (!Status.On) return;
            // STO and RCL are unaffected, so shift can be combined with an armed STO.
            // changeButtonToString then uses shift first and leaves STO for the key after.
            Status.shift = !Status.shift;
            if (Status.alpha)
                Status.alpha = false;
        }
        /// <summary>
        /// Alpha toggles, and whatever its new value, it clears shift. Shift followed by alpha
        /// leaves only alpha set.
        /// </summary>
        public static void OnAlpha()
        {
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }
        /// <summary>
        /// Left arrow. After = (not editing), it loads the current history entry into the shared
        /// input buffer, puts the cursor at the end and resumes editing. While editing, it moves
        /// one token left and stops at 0.
        /// </summary>
        public static void OnLeft()//--------------------(Left)
        {
            if (!Status.On) return;
            // Not editing means a result is showing, so this branch turns the current entry back
            // into editable input.
            if( !Status.Edit )
            {
                double value = 0;

                // pop fills the shared inputString, totalInput and StaMemory.DisplayPS through its
                // ref parameters. The entry's numeric value goes into a local that is not used
                // afterwards.
                DymMemory.inputArray.pop (ref DymMemory.inputString, ref value, ref DymMemory.totalInput, ref StaMemory.DisplayPS );
                // The token cursor goes to the end: for a five-token entry, posInput becomes 5.
                DymMemory.posInput = DymMemory.totalInput;

                // The screen cursor uses the screen's own count n rather than posInput, because
                // the screen may hold several codes per token.
                Screen.inputScreen.posCursor = Screen.inputScreen.n;
                Screen.inputScreen.refreshAdd( );

                // Edit is set last, after buffer and screen are loaded. From now on, Left and
                // Right move the cursor and = evaluates the loaded entry.
                Status.Edit = true;
            }
            else if (DymMemory.posInput > 0)
            {
                // posInput counts tokens, so one press steps one token in the buffer. For example,
                // "[sin]" counts as a single step.
                DymMemory.posInput--;
                Screen.inputScreen.moveLeft();
            }
        }
        /// <summary>
        /// Right arrow, the mirror of OnLeft. When not editing, it loads the current entry with
        /// both cursors at 0. While editing, it moves one token right and stops at totalInput, so
        /// with 3 tokens the cursor can reach 3, the slot after the last token.
        /// </summary>
        public static void OnRight()
        {
            if (!Status.On) return;
            // The same entry-loading path as OnLeft. Only the cursor placement differs.
            if( !Status.Edit )
            {
                double value = 0;

                DymMemory.inputArray.pop (ref DymMemory.inputString, ref value, ref DymMemory.totalInput, ref StaMemory.DisplayPS );
                // The token cursor starts before the first token, and the screen cursor is set to
                // 0 to match.
                DymMemory.posInput = 0;

                Screen.inputScreen.posCursor = 0;
                Screen.inputScreen.refreshAdd( );

                Status.Edit = true;
            }
            else if (DymMemory.posInput < DymMemory.totalInput)
            {
                // The upper bound is totalInput, not totalInput-1, so the cursor can sit after the
                // last token, where new input is appended.
                DymMemory.posInput++;
                Screen.inputScreen.moveRight();
            }
        }
        /// <summary>
        /// Up arrow: it shows the previous history entry. It has no On guard. It only browses: it
        /// fills a local token array and the screen, not DymMemory.inputString, so the entry is
        /// only displayed until Left or Right loads it for editing.
        /// </summary>
        public static void OnUp()
        {
            // While editing with tokens present, browsing is refused, so a half-typed expression
            // is never replaced.
            if (Status.Edit && DymMemory.totalInput != 0) return;
            // Edit is cleared before the history checks, so Up on an empty input leaves edit mode
            // even when there is no earlier entry to show.
            if (Status.Edit) Status.Edit = false;
            // No current entry means there is no history yet. Without a previous entry, the oldest
            // entry is already shown.
            if (DymMemory.inputArray.curPointer == null) return;
            if (DymMemory.inputArray.curPointer.pPrev == null) return;
            

            // moveUp changes the current entry before pop reads it. OnLeft and OnRight later pop
            // this same current entry into the edit buffer.
            DymMemory.inputArray.moveUp();
            // 79 slots, the same size as the input buffers created in Mode1_OnReturn. pop writes
            // the token count into total.
            string[] store = new string [ 79 ];
            int total = 0;
            double value = 0;

            // StaMemory.DisplayPS is overwritten with the entry's display setting, which also
            // affects how later results are drawn.
            DymMemory.inputArray.pop (ref store, ref value, ref total, ref StaMemory.DisplayPS );
            // The screen is emptied first, then rebuilt token by token.
            Screen.inputScreen.reNew();

            // Scratch array of 10 screen codes, reused for each token. convertToScreen fills it
            // and sets n, and add then appends n codes from it.
            int[] newValue = new int[10];
            int n = 0;

            // Tokens are converted in order from 0 to total-1. An entry "[sin]", "3", "0" makes
            // three add calls. An entry with total 0 leaves the screen empty.
            for (int i = 0; i < total; i++)
            {
                ResMan.ConvertToScreen.convertToScreen(store[i], ref newValue, ref n);
                Screen.inputScreen.add(newValue, n, false);
            }

            // Padding and cursor are reset so the entry is shown from its start.
            Screen.inputScreen.padLeft = 0;
            Screen.inputScreen.padRight = 11;
            Screen.inputScreen.posCursor = 0;

            // The result line shows the value stored with the entry; nothing is re-evaluated.
            OutScreen.Draw(value);
        }
        /// <summary>
        /// Browses to the next entry. While editing, this is allowed only with an empty input, as
        /// in OnUp.
        /// </summary>
        public static void OnDown()
        {
            // There is no On guard here either, so browsing also responds while On is false.
            if (Status.Edit && DymMemory.totalInput != 0) return;
            // As in OnUp, edit mode ends before the checks below, even if there is no later entry.
            if (Status.Edit) Status.Edit = false;
            if (DymMemory.inputArray.curPointer == null) return;
            // A null pNext means the current entry is the newest, so Down stops there.
            if (DymMemory.inputArray.curPointer.pNext == null) return;
            

            // moveDown changes the current entry, and the following pop reads it. OnLeft and
            // OnRight then load this entry.
            DymMemory.inputArray.moveDown();
            string[] store = new string[79];
            int total = 0;
            double value = 0;

            // As in OnUp, this fills a local array and updates StaMemory.DisplayPS, but the shared
            // input buffer is not touched.
            DymMemory.inputArray.pop(ref store, ref value, ref total, ref StaMemory.DisplayPS);
            Screen.inputScreen.reNew();

            int[] newValue = new int[10];
            int n = 0;

            for (int i = 0; i < total; i++)
            {
                ResMan.ConvertToScreen.convertToScreen(store[i], ref newValue, ref n);
                // Each token is turned into n screen codes and appended without refreshing per
                // token, using false for the third argument.
                Screen.inputScreen.add(newValue, n, false);
            }

            // The stored value is drawn. Padding and the screen cursor are not reset here.
            OutScreen.Draw(value);

        }
        /// <summary>
        /// Opens the mode menu by swapping the single button handler. Mode1 gets the current
        /// handler, which is then detached from Form1.OnButtonClick and replaced by the menu's
        /// ButtonClick, so every key goes to the menu until it returns. There is no On guard.
        /// </summary>
        public static void OnMode()
        {
            // The snapshot is needed because several return paths set Status.Edit themselves. Only
            // cases 41 to 43 put this value back.
            Edit = Status.Edit;
            // The menu receives the handler that was active before it took over.
            Menu.Mode1 m1 = new MIVIREX.Menu.Mode1(Screen.ClickHandler);

            // Removal uses the delegate currently held in Screen.ClickHandler, so it must come
            // before the field is reassigned. Otherwise the old handler would stay subscribed next
            // to the new one, and each key would reach both.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(m1.ButtonClick);
            // Keeping the attached delegate in Screen.ClickHandler is what lets the next swap
            // detach it the same way.
            Form1.OnButtonClick += Screen.ClickHandler;

            // When the menu finishes, Mode1_OnReturn gets the menu as sender and reads its result
            // code.
            m1.OnReturn += new EventHandler(Mode1_OnReturn);
            
        }

        /// <summary>
        /// Acts on the code chosen in the menu. Codes 1 and 11 clear the input. Codes 12, 23, 312
        /// and 313 point Form1.OnButtonClick at another calculator's ButtonClick and initialise it.
        /// Codes 41 to 43 set Configure.Mode and redraw. Any other code matches no case and changes
        /// nothing here.
        /// </summary>
        public static void Mode1_OnReturn (object sender, EventArgs e)
        {
            // The sender must be the Mode1 instance. Any other object makes this cast throw
            // InvalidCastException.
            Menu.Mode1 m1 = (Menu.Mode1)sender;
            int mode = m1.result;

            switch (mode)
            {
                // This works like a plain AC. If alpha is still pending, On54 only cancels it and
                // clears nothing, but the Draw(0) that follows still shows 0.
                case 1:
                case 11:
                    On54();
                    OutScreen.Draw(0);
                    break;
                case 12://menu cmplx
                    // The same detach, replace, attach order as in OnMode, now targeting the
                    // complex-number handler.
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(Cmplx.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    ScreenCmplx.InitScreen();
                    CoreCMPLX.InternalProcess.StaMemoryCmplx.Init();
                    
                    // A new InputArrayCmplx replaces any earlier one, so complex history starts
                    // empty. OnChange is hooked on the new instance, which is why the subscription
                    // follows the assignment.
                    DymMemoryCmplx.inputArrayCmplx = new InputArrayCmplx();

                    DymMemoryCmplx.inputArrayCmplx.OnChange += new EventHandler(ScreenCmplx.inputArrayCmplx_OnChange);

                    // A fresh 79-slot buffer with zeroed counters means an empty complex input,
                    // ready for editing.
                    DymMemoryCmplx.inputStringCmplx = new string[79];
                    DymMemoryCmplx.totalInput = 0;
                    DymMemoryCmplx.posInput = 0;
                    // This sets the same Status.Edit flag that the handlers in this class read.
                    Status.Edit = true;
                    ScreenCmplx.inputScreenCmplx.reNew();

                    // Detaches the real-number cursor tick handler from the complex screen's
                    // timer. Removing a delegate that is not attached leaves the event unchanged.
                    ScreenCmplx.timerCursor.Tick -= Screen.timerCursor_Tick;

                    // Cmplx.Init runs last, after its screen, memory, input array and button
                    // handler are in place.
                    Cmplx.Init();
                    break;
                // Base mode. Unlike case 12, it reuses DymMemory.
                case 23:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreBase.Base.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;

                    // Replacing inputArray discards the history that OnUp, OnDown and the = key
                    // built up in DymMemory.
                    DymMemory.inputArray = new InputArray();
                    DymMemory.inputArray.OnChange += new EventHandler(Screen.inputArray_OnChange);
                    // A new 79-slot buffer with both counters at 0, so base mode starts with empty
                    // input in edit mode.
                    DymMemory.inputString = new string[79];
                    DymMemory.totalInput = 0;
                    DymMemory.posInput = 0;
                    Status.Edit = true;
                    Screen.inputScreen.reNew();

                    // Base.Init runs after the buffer and handler are ready, as in case 12.
                    CoreBase.Base.Init();
                    break;
                // Codes 312 and 313 only rewire the handler and call Init. DymMemory, the screens
                // and Status.Edit are left as they are.
                case 312:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown2.Unknown2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown2.Unknown2.Init();
                    break;
                case 313:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreUnknown3.Unknown3.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreUnknown3.Unknown3.Init();
                    break;
                // Display mode 1. Status.Edit gets back the value saved in OnMode. Both change
                // handlers are then called directly with a throwaway sender and new EventArgs, as
                // if the input and history had changed. The result line is redrawn from
                // OutScreen's stored value and display setting, without re-evaluating anything.
                case 41:
                    Config.Configure.Mode = 1;
                    Status.Edit = Edit;
                    Screen.inputScreen_OnChange(new object(), new EventArgs());
                    Screen.inputArray_OnChange(new object(), new EventArgs());
                    OutScreen.Draw(OutScreen.screenValue, OutScreen.screenDisplayPS);
                    break;
                // Cases 42 and 43 repeat case 41 and differ only in the Mode value written.
                case 42:
                    Config.Configure.Mode = 2;
                    Status.Edit = Edit;
                    Screen.inputScreen_OnChange(new object(), new EventArgs());
                    Screen.inputArray_OnChange(new object(), new EventArgs());
                    OutScreen.Draw(OutScreen.screenValue, OutScreen.screenDisplayPS);
                    break;
                case 43:
                    Config.Configure.Mode = 3;
                    Status.Edit = Edit;
                    Screen.inputScreen_OnChange (new object (), new EventArgs ());
                    Screen.inputArray_OnChange (new object (), new EventArgs ());
                    OutScreen.Draw(OutScreen.screenValue, OutScreen.screenDisplayPS);
                    break;
            }
        }

        /// <summary>
        /// Maps a key ID and the pending modifier to a token string, and uses up that modifier.
        /// Each case checks shift, then alpha, then RCL, then STO, then the plain key, clearing
        /// only the flag it acts on. So with shift and RCL both set, the shift meaning wins and RCL
        /// stays armed for the next key. Branches that assign nothing return "", and an empty
        /// result types nothing in OnXX or On84.
        /// </summary>
        public static  void changeButtonToString(int btnID, ref string result)
        {
            // While off, the result is empty and no flag is changed, so routed keys do nothing.
            // This is why OnXX needs no On check of its own.
            if (!Status.On)
            {
                result = "";
            }
            else
            {
            // Cleared first so that every branch without an assignment, and every unknown ID,
            // returns "".
            result = "";
            switch (btnID)
            {
                // For =, only shift produces a token, "%". The other branches just clear their
                // flag. On84 routes here only when shift or alpha is pending.
                case 84: //"="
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
                // Plain press types "(Ans)". Shift shows a message box instead of typing.
                case 83:// "(Ans)"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        MessageBox.Show("Hien thi mot submenu lua chon d/r/g");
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
                    else result = "(Ans)";
                    break;
                // Shift types "(pi)". A plain press types "[Exp]".
                case 82: //"[Exp]"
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
                    else result = "[Exp]";
                    break;
                // For digits, "." and the arithmetic keys, RCL and STO just clear their flag.
                // Memory access happens only with keys 30 to 35, 43, 44 and 45.
                case 81://'.'
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Rand#]";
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

                    else result = ".";
                    break;
                // Shift with 0 gives nothing, and since RCL and STO lose out to shift, they stay
                // armed.
                case 80://"0"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "";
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

                    else result = "0";
                    break;
                // Shift turns [-] into "[Rec(]", and key 73 below gives "[Pol(]" in the same way.
                case 74://"[-]"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Rec(]";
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
                    else result = "[-]";
                    break;
                case 73:// "[+]"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[Pol(]";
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
                    else result = "[+]";
                    break;
                // On digit keys 1 to 9, shift types angle-bracket tokens such as "<n>". Alpha
                // gives no token for digit keys.
                case 72:// "3"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "<n>";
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
                    else result = "3";
                    break;
                case 71://"2"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "2";
                    break;
                case 70:// "1"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "1";
                    break;
                // Plain press types "[:]". Shift types "[C]".
                case 64://"[:]"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "[:]";
                    break;
                case 63:// "[x]"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }
                    else result = "[x]";

                    break;
                case 62://"6"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "6";
                    break;
                case 61:// "5"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "5";
                    break;
                case 60://"4"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "4";
                    break;
                case 52://"9"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "9";
                    break;
                case 51://"8"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "8";
                    break;
                case 50://"7"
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
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "7";
                    break;
                // On variable keys, alpha types a variable token, here "(X)". RCL only shows a
                // message box. STO passes a tag such as "[STO_X]" to StaMemory.memorySTO. The RCL
                // and STO paths return "".
                case 43: //")"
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
                        MessageBox.Show("Truy xuat o nho X");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        // The store happens during the key press itself. Because the result is "",
                        // OnXX types nothing.
                        StaMemory.memorySTO("[STO_X]");
                        result = "";
                    }

                    else result = ")";
                    break;
                // "(" has no shifted or alpha meaning: every pending modifier just cancels itself.
                case 42://"("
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

                    else result = "(";
                    break;
                // Unlike the other keys, both the plain press and shift act on memory directly
                // through memoryM, with "[M+]" or "[M-]", and type nothing. Alpha types "(M)".
                case 45://"M+"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        // Shift is cleared before memoryM runs, so the next key is unshifted
                        // whatever memoryM does.
                        StaMemory.memoryM("[M-]");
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
                        MessageBox.Show("Truy xuat o nho M");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_M]");
                        result = "";
                    }
                    else 
                    {
                        // No flag is pending on this path, so nothing needs clearing.
                        StaMemory.memoryM("[M+]");
                        result = "";
                    }
                    break;
                // Shift turns "," into ";". Alpha types "(Y)".
                case 44://","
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
                        MessageBox.Show("Truy xuat o nho Y");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_Y]");
                        result = "";
                    }

                    else result = ",";
                    break;
                case 35://"[tan]"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arctan]" ;
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(F)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        MessageBox.Show("Truy xuat o nho F");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_F]");
                        result = "";
                    }
                    else result = "[tan]";
                    break;
                case 34://"[cos]"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arccos]";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(E)" ;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        MessageBox.Show("Truy xuat o nho E");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_E]");
                        result = "";
                    }
                    else result = "[cos]";
                    break;
                case 33:// "[sin]"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[arcsin]" ;
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(D)" ;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        MessageBox.Show("Truy xuat o nho D");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_D]");
                        result = "";
                    }
                    else result = "[sin]";
                    break;
                // Key 32 types nothing on a plain or shifted press. It only does something with
                // alpha, STO or RCL.
                case 32:// "hyp"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "" ;
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(C)" ;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        MessageBox.Show("Truy xuat o nho C");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_C]");
                        result = "";
                    }
                    else result = "";
                    break;
                // The plain and shifted presses only show message boxes. Alpha types "(B)".
                case 31:// "(B)"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        MessageBox.Show("Chuyen sang dang thap phan");
                        result = "";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(B)";
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                        MessageBox.Show("Truy xuat o nho B");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_B]");
                        result = "";
                    }
                    else
                    {
                        MessageBox.Show("Chuyen sang dang phut giay");
                        result = "";
                    }
                    break;
                // A plain press types "-". Alpha types "(A)".
                case 30://"(A)"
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
                        MessageBox.Show("Truy xuat o nho A");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_A]");
                        result = "";
                    }
                    else result = "-";
                    break;
                // Alpha types "(e)", not a memory variable, and RCL and STO only clear themselves
                // here.
                case 25:// "ln"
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

                    else result = "[ln]";
                    break;
                // Shift types "[10^]". Alpha, RCL and STO give nothing.
                case 24://"log"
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

                    else result = "[lg]";
                    break;
                case 23:// "x^y"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[root]";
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

                    else result = "[^]";
                    break;
                case 22://"x^2"
                    if (Status.shift)
                    {
                        Status.shift = false;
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

                    else result = "[x²]";
                    break;
                case 21:// "sqrt"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[cuberoot]";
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

                    else result = "[sqrt]";
                    break;
                // A plain press types "[/]" only while Status.Edit is set. After = it gives "", so
                // OnXX types nothing. Shift shows a message box and leaves the result empty.
                case 20:// "/"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        MessageBox.Show("Neu trong trang thai khong EDIT thi chuyen so ve phan so");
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

                    else if (Status.Edit)
                        result = "[/]";
                    break;
                // Shift types "[!]". A plain press types "[^-1]".
                case 12:// "x^-1"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[!]";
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

                    else result = "[^-1]";
                    break;
                // Alpha types "(:)", shift types "[d/dx(]", and a plain press types "[S(]". RCL
                // and STO just clear.
                case 11:// "E"
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[d/dx(]";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(:)" ;
                    }
                    else if (Status.RCL)
                    {
                        Status.RCL = false;
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                    }

                    else result = "[S(]";
                    break;
                // CALC: only alpha types a token, "(=)". A plain press shows a message box, and
                // shift, RCL and STO just clear.
                case 10:// CALC
                    if (Status.shift)
                    {
                        Status.shift = false;
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(=)";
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
                        MessageBox.Show("Chuc nang CALC");
                        result = "";
                    }
                    // Ends the last case. IDs with no case leave result as "".
                    break;
                
            }
            }
            
        }

        /// <summary>
        /// Fallback for every ID that ButtonClick doesn't handle itself. A non-empty token is
        /// passed to DymMemory.addInputString. For example, a plain key 70 types "1", while
        /// shift+70 types "&lt;f&gt;".
        /// </summary>
        public static void OnXX(int btnID)
        {
            string result = "";
            changeButtonToString(btnID, ref result);
            // An empty result comes from a used-up modifier, an off calculator or an unmapped key,
            // and none of these touch the buffer.
            if (result != "")
            {
                DymMemory.addInputString(result);
            }
           

        }




        /// <summary>
        /// Entry point for key presses. The sender is the button's name as a string, not a control.
        /// </summary>
        public static void ButtonClick(object sender, EventArgs e)
        {
            // A sender that is not a string makes this cast throw InvalidCastException.
            string button = (string)sender;
            // The first character is dropped and the rest is the key ID. For example, "b84" gives
            // "84". A one-character name gives "", and Convert.ToInt32 then throws
            // FormatException.
            string btnID = button.Substring(1);
            // Parsed as a decimal integer, so "b07" and "b7" both give 7.
            int idx = Convert.ToInt32(btnID);
            // IDs 0 to 6 are the modifier, arrow and mode keys. 13, 40, 41, 53, 54 and 84 have
            // their own handlers. Every other ID, including unknown ones, goes to OnXX.
            switch (idx)
            {
                case 0:
                    OnShift();
                    return;
                case 1:
                    OnAlpha();
                    return;
                case 2:
                    OnUp();
                    return;
                case 3:
                    OnDown();
                    return;
                case 4:
                    OnLeft();
                    return;
                case 5:
                    OnRight();
                    return;
                case 6:
                    OnMode();
                    return;
                case 13:
                    On13(); //(?)
                    return;
                case 40:
                    On40();
                    return;
                case 41:
                    On41();
                    return;
                case 53:
                    On53();
                    return;
                case 54:
                    On54();
                    return;
                case 84:
                    On84();
                    return;
                // Unknown IDs fall through here too, and changeButtonToString returns "" for them,
                // so they type nothing.
                default:
                    OnXX(idx);
                    return;
            }
        }
    }
}
