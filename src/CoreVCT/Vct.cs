/*
 * Drives the vector calculation mode of a key-driven calculator. ButtonClick turns each key ID
 * either into a direct handler or, through OnXX and changeButtonToString, into one or two tokens
 * appended to DymMemoryVct's input. On84 evaluates that token list with Eval.EvalEqual and draws
 * the result. On success it starts a new workspace with Status.Edit false, which later keys read
 * as "a result is showing". Menus take over the keys by swapping Screen.ClickHandler on
 * Form1.OnButtonClick, and they report back through OnReturn handlers that restore the saved Edit
 * flag. SubModeOnReturn leaves this mode by rewiring the keys and memory of another mode.
 */
using Fraction = MIVIREX.CoreMAT.Fraction;
using MIVIREX.Memory;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MIVIREX.IO;
using MIVIREX.CoreVCT.InternalProcess;
using MIVIREX.DisplayScreen;
using MIVIREX.BaseCode;
using MIVIREX.Exceptions;
using MIVIREX.Menu;
using MIVIREX.Config;
using MIVIREX.CoreBase;
using Screen = MIVIREX.DisplayScreen.Screen;
namespace MIVIREX.CoreVCT
{
    /// <summary>
    /// Every member is static, so all state here is shared across the process. The flags below, the
    /// Status flags and the DymMemoryVct and StaMemoryVct stores are read and written by every
    /// handler. Only the delegate held in Screen.ClickHandler and subscribed to Form1.OnButtonClick
    /// receives keys, so at any moment exactly one of this class, a menu or another mode owns the
    /// keyboard.
    /// </summary>
    public class Vct
    {


        private static bool isPercentAdd;

        /// <summary>
        /// Copy of Status.Edit, taken just before a menu takes over the keys; the matching OnReturn
        /// handler writes it back, so leaving a menu returns to the same editing-or-result state.
        /// One field serves every menu, so opening a further menu overwrites the saved value. The
        /// nested vector menus therefore re-save it just before each hand-off.
        /// </summary>
        private static bool Edit;

        private static bool mStatusDisp;
        /// <summary>
        /// Setting this property also shows or hides OutScreen.dispP, so the flag and that panel
        /// agree as long as callers go through the property rather than mStatusDisp. While it is
        /// true, OnLeft, OnRight and the arrow handlers return at once, and On84 sends control to
        /// On84Disp.
        /// </summary>
        public static bool StatusDisp
        {
            get { return Vct.mStatusDisp; }
            set { Vct.mStatusDisp = value; OutScreen.dispP.Visible = value; }
        }

        /// <summary>
        /// When true, On84 goes to On84Disp even if StatusDisp is false. Init, On84Disp and
        /// msg_OnReturn_84Disp clear it.
        /// </summary>
        public static bool OnReadyDisp;
        /// <summary>
        /// On84Disp pops token entries with a count from this ring, and msg_OnReturn_84Disp copies
        /// them out with toArray. Its isEnd flag decides whether StatusDisp stays on after a
        /// replay. It is never assigned in this class, so it must be set before either of those
        /// methods runs.
        /// </summary>
        public static Ring ring;
        /// <summary>
        /// Renderer for the result area, created by Init. ClearMem, On84 and every OnReturn handler
        /// that draws therefore depend on Init having run first.
        /// </summary>
        public static OutScreenVct outScreenVct;
        
        /** function Vct.Init()
		Description: khởi tạo. 
		Input: không.
		Output: bắt đâu chương trình.
		Call: outScreenVct.Draw.
		Called by: OnOn.
	*/
        public static void Init()
        {
            // Sets the shared mode marker to vector, then builds a fresh output renderer; any
            // previous outScreenVct is replaced rather than reused.
            SystemMemory.modeStatus = ModeStatus.Vct;
            outScreenVct = new OutScreenVct();
            // Adds the cursor-blink handler. OnOn and every mode switch in SubModeOnReturn remove
            // it with -= before Init can run again, which keeps it from being subscribed twice and
            // called twice per tick.
            ScreenVct.timerCursor.Tick += new EventHandler(ScreenVct.timerCursor_Tick);
            // Goes through the property, so OutScreen.dispP is hidden as well as the flag cleared;
            // a direct write to mStatusDisp would leave the panel as it was.
            StatusDisp = false;
            OnReadyDisp = false;
            // Draw with Fraction.num0 is how this class shows zero in the result area; the
            // argument-free Draw is used only after an evaluation or a memory clear.
            outScreenVct.Draw(Fraction.num0);
            // ScreenVct.vctP is made visible last, after the output area has been drawn; every
            // mode switch in SubModeOnReturn hides it again before handing the keys to another
            // mode.
            ScreenVct.vctP.Visible = true;
            Configure.InputMode = 34;
        }

        /** function Vct.ClearMem()
		Description: xóa hết dữ liệu trong bộ nhớ. 
		Input: không.
		Output: bộ nhớ trống.
		Call: không.
		Called by: OnCLR.
	*/
        public static void ClearMem()
        {
            // Resets every vector register used here (A to F, X, Y and M) to the zero vector. It
            // then clears the shared StaMemory, resets Ans, and redraws so the output stops
            // showing a cleared value.
            StaMemoryVct.A = Vector.num0;
            StaMemoryVct.B = Vector.num0;
            StaMemoryVct.C = Vector.num0;
            StaMemoryVct.D = Vector.num0;
            StaMemoryVct.E = Vector.num0;
            StaMemoryVct.F = Vector.num0;
            StaMemoryVct.X = Vector.num0;
            StaMemoryVct.Y = Vector.num0;
            StaMemoryVct.M = Vector.num0;
            // This is the MIVIREX.Memory store rather than StaMemoryVct, so [MCL] and [All] clear
            // it as well as the vector registers.
            Memory.StaMemory.clearMemory();
            StaMemoryVct.Ans = Vector.num0;
            outScreenVct.Draw();
        }

        /** function Vct.OnDRG()
		Description: opens the angle unit menu (Deg/Rad/Gra).
		Input: no.
		Output: Show menu.
		Call: DRG, dRG_OnReturn.
		Called by: changeButtonToString.
	*/
        public static void OnDRG()
        {
            // Saves the editing state for dRG_OnReturn, then hands the keys to the DRG menu. The
            // old handler must be removed from Form1.OnButtonClick before Screen.ClickHandler is
            // overwritten. Once the field points at the menu's handler, the old delegate can no
            // longer be unsubscribed through it, and both would receive every key. Every menu in
            // this class uses this same hand-off.
            Edit = Status.Edit;
            // The menu is built with the handler that is active at this moment, before the lines
            // below replace it.
            DRG drg = new DRG(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(drg.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            // OnReturn is attached after the keys are rerouted; dRG_OnReturn runs when the menu
            // reports a choice in drg.result.
            drg.OnReturn += new EventHandler(dRG_OnReturn);
        }

        private static void dRG_OnReturn(object sender, EventArgs e)
        {
            // Restores the Edit state that OnDRG saved before acting on the choice, so the state
            // seen by the token code below matches the state at the moment the menu opened.
            Status.Edit = Edit;
            DRG drg = (DRG)sender;
            // Result 0 clears the input and shows zero. Results 11, 12 and 13 append the token
            // [fDeg], [fRad] or [fGra] and redraw. Any other value only restores Edit.
            switch (drg.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryVct.addInputString("[fDeg]");
                    outScreenVct.refresh();
                    break;
                case 12:
                    DymMemoryVct.addInputString("[fRad]");
                    outScreenVct.refresh();
                    break;
                case 13:
                    DymMemoryVct.addInputString("[fGra]");
                    outScreenVct.refresh();
                    break;
            }
        }

        /** function Vct.ClearMode()
		Description: xóa hết các mode span đang hiển thị lên màn hình. 
		Input: không.
		Output: màn hình hiển thị.
		Call: không.
		Called by: OnCLR.
	*/
        public static void ClearMode()
        {
            // Draws this fixed 11-entry glyph array with OutScreen.DrawString. The count passed on
            // the next line must stay equal to the array length if the array is ever changed.
            int[] c31 = { 138, 138, 138, 138, 138, 138, 138, 138, 138, 138, 137 };
            OutScreen.DrawString(c31, 11);
        }

        /** function Vct.OnCLR
		Description: Hiển thị màn hình ra ngoài. 
		Input: không.
		Output: màn hình hiển thị.
		Call: ClearMem, ClearMode.
		Called by: On84.
	*/
        public static void OnCLR(string st)
        {
            // st is the first input token, which On84 passes in after Eval.findCLR matched. [All]
            // clears both memory and the mode display, [MCL] clears memory only and [Mode] clears
            // the mode display only. Any other string clears neither, but still reaches the reset
            // below.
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
            // Whatever matched, the typed command is discarded: a new workspace is started with
            // length and cursor at 0, and Edit is set false. On84 returns straight after calling
            // this, so the command itself is never evaluated.
            DymMemoryVct.newWorkSpace();
            DymMemoryVct.totalInput = 0;
            DymMemoryVct.posInput = 0;
            Status.Edit = false;
        }

        /** function Vct.OnPercent()
		Description: adds the percent token and calculates.
		Input: no.
		Output: result shown on the screen.
		Call: OnLeft, DymMemoryVct.addInputString, On84.
		Called by: no.
	*/
        public static void OnPercent()
        {
            // When a result is showing, OnLeft first pulls the last expression back into the
            // input. The [%] token is then appended to that expression rather than to an empty
            // one, and On84 evaluates it at once.
            if (!Status.Edit) OnLeft();
            DymMemoryVct.addInputString("[%]");
            On84();
        }

        public static void OnPercent(string st)
        {
            // Unlike the parameterless overload, this one appends the caller's token without
            // recalling the previous expression, then evaluates at once through On84.
            isPercentAdd = false;
            DymMemoryVct.addInputString(st);
            On84();
        }

        /** function Vct.ButtonClick
		Description: định hướng sự kiện trả lại khi một phím được nhấn .
		Input: object sender, EventArgs e.
		Output: nhấn một phím thì định hướng cho key đó
		Call: Vct.OnXX(), Vct.OnShift(),Vct.OnAlpha(), Vct.OnUp(), Vct.OnDown(), Vct.OnLeft(), Vct.OnRight, Vct.OnMode(), Vct.On13(), Vct.On40(), Vct.On53(), Vct.On54(), Vct.On84().
		Called by: Form1.cs.
	*/
        public static void ButtonClick(object sender, EventArgs e)
        {
            // sender is a key-name string: its first character is dropped and the rest is parsed
            // as the key ID, so "k61" gives 61. An empty sender makes Substring throw, and a
            // non-numeric tail makes Convert.ToInt32 throw.
            string s = (string)sender;
            string IDs = s.Substring(1);
            int ID = Convert.ToInt32(IDs);
            // Shift with key 61 is tested before the switch, because 61 alone is an ordinary key
            // that goes to OnXX, where it yields the digit 5. Shift is cleared first so it is not
            // still pending when the vector menu later hands the keys back.
            if ((ID == 61) && Status.shift)
            {
                Status.shift = false;
                Vct.OnVectorMenu();
            }
            else
                switch (ID)
                {
                    case(13): Vct.On13(); break;
                    case(40): Vct.On40(); break;
                    case(0): Vct.OnShift();  break;
                    case(1): Vct.OnAlpha(); break;
                    case(2): Vct.OnUp(); break;
                    case(3): Vct.OnDown(); break;
                    case(4): Vct.OnLeft(); break;
                    case(5): Vct.OnRight(); break;
                    case(6): Vct.OnMode(); break;
                    case(53): Vct.On53(); break;
                    case(54): Vct.On54(); break;
                    case(84): Vct.On84(); break;
                    default: Vct.OnXX(ID); break;
                }
        }

        /** function Vct.OnDown()
		Description: nhấn phím down (9). 
		Input: không.
		Output: không.
		Call: không.
		Called by: ButtonCLick.
	*/
        public static void OnDown()
        {
            if (StatusDisp)
                return;
            if (Status.Edit && DymMemoryVct.posInput != 0) return;
        }

        /** function Vct.OnLeft()
		Description: nhấn phím left (7). 
		Input: không
		Output: g n con trỏ sang trái (nếu không phải là số mũ).
		Call: ScreenVct.inputScreenVct.moveLeft, ScreenVct.inputScreenVct.refreshAdd(), OnRight.
		Called by: ButtonCLick, OnPercent.
	*/
        public static void OnLeft()
        {
            // Cursor keys do nothing while the display state is on or the calculator is off.
            if (StatusDisp)
                return;
            if (!Status.On) return;
            // When a result is showing (Edit false), the first Left press moves nothing. It pops
            // the latest entry from the input history back into inputStringVct and totalInput,
            // places both cursors at its end, redraws and switches to editing. temp receives the
            // vector that pop hands back and is not used afterwards.
            if (!Status.Edit)
            {
                Vector temp = Vector.num0;
                DymMemoryVct.inputArrayVct.pop(ref DymMemoryVct.inputStringVct, ref temp, ref DymMemoryVct.totalInput, ref StaMemoryVct.DisplayDo);

                // posInput counts tokens and is set from totalInput, while the screen cursor is
                // set from the screen's own n. Both must describe the end of the same recalled
                // expression.
                DymMemoryVct.posInput = DymMemoryVct.totalInput;

                ScreenVct.inputScreenVct.posCursor = ScreenVct.inputScreenVct.n;

                ScreenVct.inputScreenVct.refreshAdd();
                Status.Edit = true;
                // With Configure.Eng set, one extra Left and one extra Right run in the
                // now-editing state. For a recalled entry of 5 tokens, posInput goes 5, 4, 5, so
                // the cursor ends where it was, and moveLeft and moveRight redraw the screen on
                // the way.
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryVct.posInput > 0)
            {
                // While editing, the cursor moves one token left and stops at 0. posInput changes
                // before the screen call so that both agree once moveLeft returns.
                DymMemoryVct.posInput--;

                ScreenVct.inputScreenVct.moveLeft();
            }
        }

        /** function Vct.OnRight()
		Description: right key pressed.
		Input: no.
		Output: moves the cursor to the right.
		Call: ScreenVct.inputScreenVct.moveRight, ScreenVct.inputScreenVct.refreshAdd(), OnLeft.
		Called by: ButtonCLick.
	*/
        public static void OnRight()
        {
            if (StatusDisp)
                return;
            if (!Status.On) return;
            // Recalls the latest entry exactly as OnLeft does when a result is showing, except
            // that both cursors land at the start (posInput 0, posCursor 0).
            if (!Status.Edit)
            {
                Vector temp = Vector.num0;
                DymMemoryVct.inputArrayVct.pop(ref DymMemoryVct.inputStringVct, ref temp, ref DymMemoryVct.totalInput, ref StaMemoryVct.DisplayDo);

                DymMemoryVct.posInput = 0;

                ScreenVct.inputScreenVct.posCursor = 0;

                ScreenVct.inputScreenVct.refreshAdd();
                Status.Edit = true;
                if (Configure.Eng)
                {
                    OnLeft();
                    OnRight();
                }
            }
            else if (DymMemoryVct.posInput < DymMemoryVct.totalInput)
            {
                // While editing, the cursor moves one token right and stops at totalInput, the
                // position after the last token.
                DymMemoryVct.posInput++;

                ScreenVct.inputScreenVct.moveRight();
            }
        }

        /** function Vct.OnMemory
		Description: lưu kết quả vào A -F, M,X,Y,N,Ans. 
		Input: không.
		Output: lưu kết quả đã được chỉ định.
		Call: DymMemoryVct.addInputString, On84.
		Called by: changeButtonToString.
	*/
        public static void OnMemory(string token)
        {
            // An empty token means the key had no memory action, so nothing is appended and no
            // evaluation runs.
            if (token == "") return;

            // A store or memory-add token such as [STO_A] or [M+] is appended, and On84 is then
            // asked to evaluate straight away. The store takes effect only through that
            // evaluation.
            DymMemoryVct.addInputString(token);

            On84();
        }

        /** function Vct.OnRCL
		Description: adds a recalled memory token; calculates it if no input is being edited.
		Input: token of the memory.
		Output: token added or result shown.
		Call: DymMemoryVct.addInputString, On84.
		Called by: changeButtonToString.
	*/
        public static void OnRCL(string st)
        {
            // Edit is sampled before the token is appended, so the choice reflects the state at
            // the key press. After a result, the recalled value is evaluated and shown
            // immediately; during editing it is only inserted into the expression.
            bool wasResult = false;
            if (!Status.Edit) wasResult = true;
            DymMemoryVct.addInputString(st);
            if (wasResult)
            {
                On84();
                ScreenVct.arrayE[1].Image = 110;
            }
        }

        /** function Vct.On13()
		Description: opens the conversion menu (with shift) or the constant menu.
		Input: no.
		Output: Show menu.
		Call: Conv, Const, conv1_OnReturn, const1_OnReturn.
		Called by: ButtonClick.
	*/
        public static void On13()
        {
            // Modifiers are checked in the order shift, alpha, RCL, STO, and only the first one
            // set is acted on. Shift opens the conversion menu, a pending alpha, RCL or STO is
            // simply cancelled, and with no modifier the constant menu opens. Both menus save Edit
            // and take the keys through the same hand-off as OnDRG.
            if (Status.shift)
            {
                Status.shift = false;
                Edit = Status.Edit;
                Conv conv = new Conv(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(conv.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                conv.OnReturn += new EventHandler(conv1_OnReturn);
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
                Const constMenu = new Const(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(constMenu.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                constMenu.OnReturn += new EventHandler(const1_OnReturn);
            }
        }

        private static void conv1_OnReturn(object sender, EventArgs e)
        {
            // Restores Edit, then appends whatever string the conversion menu left in stResult and
            // redraws; the menu's result code is not read here.
            Status.Edit = Edit;
            Conv conv = (Conv)sender;
            DymMemoryVct.addInputString(conv.stResult);
            outScreenVct.refresh();
        }

        public static void const1_OnReturn(object sender, EventArgs e)
        {
            // Restores Edit, appends the constant token left in stResult and redraws, in the same
            // way as conv1_OnReturn.
            Status.Edit = Edit;
            Const constMenu = (Const)sender;
            DymMemoryVct.addInputString(constMenu.stResult);
            outScreenVct.refresh();
        }

        /** function MIVIREX.CoreVCT.Vct.OnMode()
		Description: nhấn phím mode (6). 
		Input: không.
		Output: hiển thị menu chọn chế độ hoặc menu xóa (với shift).
		Call: Mode1, VctChooseCLR, Mode1_OnReturn, compChooseCLR_OnReturn.
		Called by: ButtonCLick.
	*/
        public static void OnMode()
        {
            // Every modifier except shift is cleared before shift is tested. Shift with MODE
            // therefore still reaches the clear menu, while any pending alpha, Hyp, RCL or STO is
            // dropped whichever menu opens.
            Status.alpha = false;
            Status.Hyp = false;
            Status.RCL = false;
            Status.STO = false;
            // Configure.sleep is paired with Configure.wakeup, which runs first in
            // compChooseCLR_OnReturn and in Mode1_OnReturn, the two handlers this method installs.
            Configure.sleep();
            // Shift opens VctChooseCLR; otherwise Mode1 opens. Both save Edit and take over the
            // keys the same way as OnDRG.
            if (Status.shift)
            {
                Status.shift = false;
                Edit = Status.Edit;
                VctChooseCLR temp = new VctChooseCLR(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(temp.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                temp.OnReturn += new EventHandler(compChooseCLR_OnReturn);
            }

            //////////////Choose type////////////////////////////////////////////////////////
            else
            {
                Edit = Status.Edit;
                Mode1 mod = new Mode1(Screen.ClickHandler);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(mod.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                mod.OnReturn += new EventHandler(Mode1_OnReturn);
            }


        }

        /** function MIVIREX.CoreVCT.Vct.OnXX(int btnID)
		Description: xử lý khi một trong những phím 0-9, +,-,*,/,. (number) được nhấn. 
		Input: button được.
		Output: ghi xâu lệnh tương ứng vào màn hình. 
		Call: changeButtonToString, DymMemoryVct.addInputString.
		Called by: ButtonCLick.
	*/

        public static void OnXX(int btnID)
        {
            // changeButtonToString may return nothing, act directly (menus, memory, drawing) or
            // return up to two tokens. result is appended before st. For x² pressed after a
            // result, the input therefore becomes (Ans) then [x²], which squares the previous
            // answer.
            string result = "";
            string st = "";
            changeButtonToString(btnID, ref result, ref st);
            if (result != "")
            {
                DymMemoryVct.addInputString(result);
            }

            if (st != "")
            {
                DymMemoryVct.addInputString(st);
            }
        }

        /** function Vct.OnOn()
		Description: dieu khien on cua may. 
		Input: không.
		Output: bắt đầu chương mới.
		Call: ScreenVct.InitScreen(), ScreenVct.inputScreenVct.reNew(), Init().
	*/
        public static void OnOn()
        {
            // Every modifier is cleared before anything is rebuilt, so no pending shift, alpha,
            // Hyp, RCL or STO survives power-on.
            if (Status.shift) Status.shift = false;
            if (Status.alpha) Status.alpha = false;
            if (Status.Hyp) Status.Hyp = false;
            if (Status.RCL) Status.RCL = false;
            if (Status.STO) Status.STO = false;

            // A fresh input history replaces the old one. Its OnChange is hooked to
            // ScreenVct.inputArrayVct_OnChange straight away, so screen updates follow every later
            // change to the history.
            DymMemoryVct.inputArrayVct = new InputArrayVct();
            DymMemoryVct.inputArrayVct.OnChange += new EventHandler(ScreenVct.inputArrayVct_OnChange);
            // The token buffer has 79 slots. On84Disp and msg_OnReturn_84Disp use scratch arrays
            // of the same size when they copy entries out of ring.
            DymMemoryVct.inputStringVct = new string[79];
            DymMemoryVct.totalInput = 0;
            DymMemoryVct.posInput = 0;
            // Edit starts true, so the first keys build a new expression instead of being treated
            // as following a result; for example, x² inserts [x²] without an (Ans) in front.
            Status.Edit = true;

            ScreenVct.InitScreen();
            ScreenVct.inputScreenVct.reNew();
            // The blink handler is removed here because Init adds it again, which keeps exactly
            // one subscription across repeated power-ons. Removing it through a new delegate works
            // because delegates for the same static method compare equal.
            ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
            Init();

        }

        /** function Vct.OnUp()
		Description: nhấn phím up (8). 
		Input: không.
		Output: không.
		Call: không.
		Called by: ButtonCLick.
	*/
        public static void OnUp()
        {
            if (StatusDisp)
                return;
            if (Status.Edit && DymMemoryVct.totalInput != 0) return;
        }

        /** function Vct.OnShift()
		Description: xử lý khi phím shift được nhấn. 
		Input: không.
		Output: bật tắt trạng thái của shift.
		Call: không.
		Called by: ButtonClick.
	*/
        public static void OnShift()
        {
            // Ignored while the calculator is off. Shift toggles, and any pending alpha is
            // cleared, so after this key shift and alpha are never both set.
            if (!Status.On) return;
            Status.shift = !Status.shift;
            if (Status.alpha) Status.alpha = false;
        }

        /** function Vct.OnAlpha()
		Description: alpha key pressed.
		Input: no.
		Output: toggles the alpha state.
		Call: no.
		Called by: ButtonClick.
	*/
        public static void OnAlpha()
        {
            // Mirror of OnShift: alpha toggles and shift is always cleared.
            if (!Status.On) return;
            Status.alpha = !Status.alpha;
            Status.shift = false;
        }

        /** function MIVIREX.CoreVCT.Vct.OnVectorMenu()
		Description: opens the menu and performs the function associated with each menu.
		Input: no
		Output: Show menu .
		Call: VectorMenu1, Screen.ClickHandler, vectorMenu1_OnReturn.
		Called by: ButtonClick.
	*/
        public static void OnVectorMenu()
        {
            // Saves Edit and hands the keys to VectorMenu1 in the same way as OnDRG. It is reached
            // from ButtonClick on shift plus key 61, and again from vectorEditMenu_OnReturn when
            // the edit menu reports 1.
            Edit = Status.Edit;
            VectorMenu1 vectorMenu = new VectorMenu1(Screen.ClickHandler);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(vectorMenu.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            vectorMenu.OnReturn += new EventHandler(vectorMenu1_OnReturn);
        }

        public static void vectorMenu1_OnReturn(object sender, EventArgs e)
        {
            VectorMenu1 vectorMenu = (VectorMenu1)sender;
            // Edit is restored first and then re-saved in each branch that opens a submenu. The
            // value carried to the next OnReturn is therefore the one from before VectorMenu1
            // opened.
            Status.Edit = Edit;
            // Result 0 cancels to a cleared input. 11 opens VectorDimMenu, whose choice leads to
            // VectorDimensionMenu, and 12 opens the same menu type but answers through
            // vectorChooseMenu_OnReturn. 13 opens VectorChooseView, and 21 appends the [dot]
            // token.
            switch (vectorMenu.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 11:
                    Edit = Status.Edit;
                    VectorDimMenu vectorDimMenu = new VectorDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorDimMenu.OnReturn += new EventHandler(vectorDimMenu_OnReturn);
                    break;
                case 12:
                    Edit = Status.Edit;
                    VectorDimMenu vectorChooseMenu = new VectorDimMenu(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorChooseMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorChooseMenu.OnReturn += new EventHandler(vectorChooseMenu_OnReturn);
                    break;
                case 13:
                    Edit = Status.Edit;
                    VectorChooseView vectorChooseView = new VectorChooseView(Screen.ClickHandler);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorChooseView.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorChooseView.OnReturn += new EventHandler(vectorChooseView_OnReturn);
                    break;
                case 21:
                    DymMemoryVct.addInputString("[dot]");
                    outScreenVct.refresh();
                    break;
            }
        }

        private static void vectorChooseView_OnReturn(object sender, EventArgs e)
        {
            VectorChooseView vectorChooseView = (VectorChooseView)sender;
            Status.Edit = Edit;
            if (vectorChooseView.result == 0)
            {
                On54();
                outScreenVct.Draw(Fraction.num0);
            }
            else
            {
                // Results 11 to 14 map to vector IDs 0 to 3 and to the tokens VCTA to VCTD; for
                // example, result 13 gives ID 2 and VCTC. A result outside that range leaves token
                // as the empty string.
                int vectorID = vectorChooseView.result - 11;
                string token = "";
                switch (vectorID)
                {
                    case 0: token = "VCTA"; break;
                    case 1: token = "VCTB"; break;
                    case 2: token = "VCTC"; break;
                    case 3: token = "VCTD"; break;
                }
                DymMemoryVct.addInputString(token);
                outScreenVct.refresh();
            }
        }

        private static void vectorChooseMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimMenu vectorDimMenu = (VectorDimMenu)sender;
            Status.Edit = Edit;
            // Menu results 11, 12 and 13 become vector IDs 0, 1 and 2 for StaMemoryVct.PopVector;
            // result 12, for instance, checks vector 1.
            int vectorID = vectorDimMenu.result - 11;
            // A stored vector whose n is 0 is not opened for editing. A DimError message opens
            // instead, and its reply goes to msg_OnReturn_84, the same handler used after a failed
            // evaluation.
            if (StaMemoryVct.PopVector(vectorID).n == 0)
            {
                MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += new EventHandler(msg_OnReturn_84);
            }
            else
            {
                // Cancel (result 0) clears the input, shows zero and returns without opening the
                // edit menu.
                if (vectorDimMenu.result == 0)
                {
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    return;
                }
                // VectorEditMenu receives the vector ID, so its edits apply to the vector chosen
                // here; its reply goes to vectorEditMenu_OnReturn.
                VectorEditMenu vectorEditMenu = new VectorEditMenu(Screen.ClickHandler, vectorID);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = new EventHandler(vectorEditMenu.ButtonClick);
                Form1.OnButtonClick += Screen.ClickHandler;
                vectorEditMenu.OnReturn += new EventHandler(vectorEditMenu_OnReturn);
            }
        }

        private static void vectorDimMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimMenu vectorDimMenu = (VectorDimMenu)sender;
            Status.Edit = Edit;
            int vectorID = 0;
            VectorDimensionMenu vectorDimensionMenu;
            // Results 11, 12 and 13 open VectorDimensionMenu for vector IDs 0, 1 and 2, and 0
            // cancels to a cleared input. Edit is re-saved before each hand-off, so
            // vectorDimensionMenu_OnReturn restores the same value.
            switch (vectorDimMenu.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 11:
                    Edit = Status.Edit;
                    vectorID = 0;
                    vectorDimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, vectorID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorDimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
                case 12:
                    Edit = Status.Edit;
                    vectorID = 1;
                    vectorDimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, vectorID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorDimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
                case 13:
                    Edit = Status.Edit;
                    vectorID = 2;
                    vectorDimensionMenu = new VectorDimensionMenu(Screen.ClickHandler, vectorID);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(vectorDimensionMenu.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    vectorDimensionMenu.OnReturn += new EventHandler(vectorDimensionMenu_OnReturn);
                    break;
            }
        }

        private static void vectorDimensionMenu_OnReturn(object sender, EventArgs e)
        {
            VectorDimensionMenu vectorDimensionMenu = (VectorDimensionMenu)sender;
            Status.Edit = Edit;
            // Result 0 cancels. Any other result goes straight on to VectorEditMenu for the
            // VectorID the dimension menu carries, so choosing a size leads directly into editing
            // that vector.
            if (vectorDimensionMenu.result == 0)
            {
                On54();
                outScreenVct.Draw(Fraction.num0);
                return;
            }
            VectorEditMenu vectorEditMenu = new VectorEditMenu(Screen.ClickHandler, vectorDimensionMenu.VectorID);
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = new EventHandler(vectorEditMenu.ButtonClick);
            Form1.OnButtonClick += Screen.ClickHandler;
            vectorEditMenu.OnReturn += new EventHandler(vectorEditMenu_OnReturn);
        }

        private static void vectorEditMenu_OnReturn(object sender, EventArgs e)
        {
            VectorEditMenu vectorEditMenu = (VectorEditMenu)sender;
            // Result 0 clears the input and shows zero, and 1 returns to VectorMenu1 through
            // OnVectorMenu; other results do nothing here.
            switch (vectorEditMenu.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 1:
                    OnVectorMenu();
                    break;
            }
        }

        /** function Vct.On40()
		Description: phím RCL/STO. 
		Input: không.
		Output: bật tắt trạng thái RCL hoặc STO (với shift).
		Call: không.
		Called by: ButtonClick.
	*/
        public static void On40()
        {
            // A pending alpha only cancels itself. Shift toggles STO and clears RCL, while the
            // plain key clears STO and toggles RCL, so after this key at most one of STO and RCL
            // is set. The set flag is used up by the next key in changeButtonToString; for
            // example, RCL then key 30 calls OnRCL("(A)").
            if (!Status.On) return;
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

        /** function MIVIREX.CoreVCT.Vct.On53()
		Description: xử lý khi nhấn phím del. 
		Input:không.
		Output: xóa bỏ một kí thự trước con trỏ trong trạng thái nhập dữ liệu.
		Call: DymMemoryVct.removeInputString.
		Called by: ButtonClick.
	*/
        public static void On53()
        {
            // Shift toggles Insert instead of deleting, and a pending alpha is cancelled. Only
            // when neither is set does DymMemoryVct.removeInputString run.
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
                DymMemoryVct.removeInputString();
        }

        /** function MIVIREX.CoreVCT.Vct.On54()
		Description: xử lý khi nhấn phím CLR. 
		Input: không.
		Output: xóa toàn bộ trạng thái nhập dữ liệu.
		Call: ScreenVct.inputScreenVct.reNew(), outScreenVct.Draw.
		Called by: ButtonClick, compChooseCLR_OnReturn, Mode1_OnReturn, các menu OnReturn.
	*/
        public static void On54()
        {

            // Does nothing while off. A pending alpha only cancels alpha, and the input is left
            // untouched in that case.
            if (!Status.On) return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {
                // Shift sets Status.On false and still falls through to the full reset below.
                // While On is false, On84, OnLeft, OnRight, OnShift, OnAlpha, On40, On53 and this
                // method all return at once.
                if (Status.shift)
                {
                    Status.shift = false;
                    Status.On = false;
                    ScreenVct.inputScreenVct.reNew();
                    
                }
                // CLR always leaves this mode editing an empty expression, with both counters at
                // 0, the input screen renewed and zero drawn. Every OnReturn handler's cancel path
                // relies on this to get back to a clean state.
                if (!Status.Edit)
                    Status.Edit = true;
                DymMemoryVct.totalInput = 0;
                DymMemoryVct.posInput = 0;
                ScreenVct.inputScreenVct.reNew();
                outScreenVct.Draw(Fraction.num0);
            }

        }

        /** function Vct.On84Disp()
		Description: thực hiện tính toán
		Input: không.
		Output: kết quả xuất ra màn hình.
		Call: EvalEqual, outScreenVct.Draw và các hàm bắt lỗi.
		Called by: On84.
	*/
        public static void On84Disp()
        {
            // h is scratch space for one entry from ring, sized like the 79-slot input buffer, and
            // n31 receives its token count.
            string[] h = new string[79];
            int n31 = 0;
            // isEnd is read before any pop, so the StatusDisp assignment further down reflects the
            // ring's state when the key was pressed. If the ring was not at its end then, the
            // display state stays on for the next press.
            bool isEndTmp = ring.isEnd;
            // When typed input is present and StatusDisp is false, OnReadyDisp is cleared and the
            // normal On84 path runs. Clearing it matters: with the flag still set, On84 would send
            // control straight back here. When StatusDisp is true, the typed input is evaluated
            // and shown instead.
            if (DymMemoryVct.totalInput > 0)
            {
                if (!StatusDisp)
                {
                    OnReadyDisp = false;
                    On84();
                }
                else
                {
                    try
                    {
                        // The return value of EvalEqual is not used on this path; the
                        // argument-free Draw shows the evaluation's result.
                        Eval.EvalEqual(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput);
                        outScreenVct.Draw();
                    }
                    catch (MathError)
                    {
                        // Each failure opens a MsgBox whose reply goes to msg_OnReturn_84Disp,
                        // then returns at once. The input is kept and the reset after the try
                        // never runs. The message type and third argument differ by exception
                        // type, and any exception not listed is reported as a syntax error.
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError,false);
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
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError,true);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                        return;
                    }
                    catch
                    {
                        MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError,true);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                        return;
                    }
                    
                    // Reached only after success: the counters are cleared and Edit is set false,
                    // so the next key treats the shown value as a result. This branch does not
                    // start a new workspace, unlike the replay branch below.
                    DymMemoryVct.totalInput = 0;
                    DymMemoryVct.posInput = 0;
                    Status.Edit = false;
                }

            }
            else
            {
                // With no typed input, the next entry is popped from ring and its tokens are added
                // back one by one, rebuilding the expression before it is evaluated. With n31
                // equal to 3, h[0], h[1] and h[2] are added in that order.
                ring.pop(ref h, ref n31);
                for (int i = 0; i < n31; i++)
                {
                    DymMemoryVct.addInputString(h[i]);
                }
                try
                {
                    Eval.EvalEqual(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput);
                    outScreenVct.Draw();
                }
                catch (MathError)
                {
                    // Error handling here matches the branch above: a message answered by
                    // msg_OnReturn_84Disp, and an early return that skips the reset.
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError,false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError,false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch (OverflowException)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError,true);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                catch
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError,true);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84Disp);
                    return;
                }
                // After a successful replay, the display state stays on only if the ring was not
                // at its end before the pop. A fresh workspace then takes the replayed expression
                // out of the input, and Edit false marks the shown value as a result.
                StatusDisp = !isEndTmp;
                DymMemoryVct.newWorkSpace();
                DymMemoryVct.totalInput = 0;
                DymMemoryVct.posInput = 0;
                Status.Edit = false;
            }
        }

        public static void msg_OnReturn_84Disp(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            string[] h = new string[79];
            int n31 = 0;
            // The tokens are copied out of ring first, then On54 clears the input, and the copied
            // tokens are added back into it.
            ring.toArray(ref h, ref n31);
            On54();
            for (int i = 0; i < n31; i++) DymMemoryVct.addInputString(h[i]);
            // OnReadyDisp is cleared so the next = press goes through On84's normal path rather
            // than back into On84Disp.
            OnReadyDisp = false;
            // Result 1 clears the input again, dropping the re-added tokens, and turns the display
            // state off. Results 2 and 3 keep those tokens in editing state, refresh both input
            // views and show zero as the result. Any other value leaves StatusDisp unchanged.
            switch (msg.result)
            {
                case 1://SyntaxError
                    On54();
                    StatusDisp = false;
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    break;
                case 2://MathError--                    
                case 3://DimError     
                    Status.Edit = true;
                    StatusDisp = false;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.Draw(Fraction.num0);
                    break;
            }
        }

        /** function Vct.On84()
		Description: thực hiện tính toán. 
		Input: không.
		Output: kết quả xuất ra màn hình.
		Call: Eval.findCLR, OnCLR, AddAfter.Check, EvalEqual, outScreenVct.Draw, VectorViewMenu, On84Disp.
		Called by: ButtonClick, OnMemory, OnPercent, OnRCL.
	*/
        public static void On84()
        {
            // Checks run in a fixed order. Power off does nothing, and shift while a result is
            // showing only cancels shift. StatusDisp or OnReadyDisp hands over to On84Disp, a
            // result already showing is left alone, and a pending alpha or shift blocks
            // evaluation.
            if (!Status.On) return;

            if (!Status.Edit && Status.shift)
            {
                Status.shift = false;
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
            if (!Status.Edit) return;
            if (!Status.alpha && !Status.shift)
            {
                try
                {
                    // When Eval.findCLR reports a clear command in the input, OnCLR acts on the
                    // first token and nothing is evaluated. compChooseCLR_OnReturn is what puts
                    // those command tokens into the input.
                    if (Eval.findCLR(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput))
                    {
                        OnCLR(DymMemoryVct.inputStringVct[0]);
                        return;
                    }

                    // When AddAfter.Check returns true, (Ans) is appended after the last token
                    // before evaluation, so the previous answer becomes part of the expression.
                    if (AddAfter.Check(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput))
                        DymMemoryVct.addInputString("(Ans)");
                    //begin calculated
                    if(Eval.EvalEqual(DymMemoryVct.inputStringVct, DymMemoryVct.totalInput).n == 1)
                    {
                        // A result whose n is 1 is drawn directly in the output area. Any other n
                        // opens VectorViewMenu, built with 3, to show the result, and Edit is
                        // saved for vectorViewMenu_OnReturn.
                        outScreenVct.Draw();
                    }
                    else
                    {
                        Edit = Status.Edit;
                        VectorViewMenu vectorViewMenu = new VectorViewMenu(Screen.ClickHandler,3);
                        Form1.OnButtonClick -= Screen.ClickHandler;
                        Screen.ClickHandler = new EventHandler(vectorViewMenu.ButtonClick);
                        Form1.OnButtonClick += Screen.ClickHandler;
                        vectorViewMenu.OnReturn += new EventHandler(vectorViewMenu_OnReturn);
                    }
                }
                catch (MathError)
                {
                    // Every failure opens a MsgBox answered by msg_OnReturn_84 and returns before
                    // the reset below. The failed expression therefore stays in the buffer so it
                    // can be corrected.
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError,false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (SyntaxError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError,false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch(DimError)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch (OverflowException)
                {
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError,false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }
                catch
                {
                    // Any exception type not caught above is reported with the syntax-error
                    // message.
                    MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError,false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(msg.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg.OnReturn += new EventHandler(msg_OnReturn_84);
                    return;
                }

                // Reached after success, including when VectorViewMenu opened. The workspace is
                // renewed, the counters cleared and Edit set false, which is what makes later keys
                // prefix (Ans) or recall the expression with Left and Right.
                DymMemoryVct.newWorkSpace();
                DymMemoryVct.totalInput = 0;
                DymMemoryVct.posInput = 0;
                Status.Edit = false;
            }
        }
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            MsgBox msg = (MsgBox)sender;
            // Result 1 discards the expression through On54. Results 2 and 3 return to editing
            // with the failed expression still in the buffer, refresh both input views and show
            // zero as the result. Other results change nothing.
            switch (msg.result)
            {
                case 1://SyntaxError
                    On54();
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    break;
                case 2://MathError
                case 3://DimError--                    
                    Status.Edit = true;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.Draw(Fraction.num0);
                    break;
            }
        }
        private static void vectorViewMenu_OnReturn(object sender, EventArgs e)
        {
            VectorViewMenu vectorViewMenu = (VectorViewMenu)sender;
            // Restores the Edit saved in On84, which is true there, because On84 evaluates only
            // while editing. Result 0 clears the input; other results keep the display as it is.
            Status.Edit = Edit;
            switch (vectorViewMenu.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                default:
                    break;
            }
        }

        private static void compChooseCLR_OnReturn(object sender, EventArgs e)
        {
            // Undoes OnMode's Configure.sleep before anything else.
            Configure.wakeup();
            Status.Edit = Edit;
            VctChooseCLR compChooseCLR = (VctChooseCLR)sender;
            // These choices do not clear anything yet. Results 11, 12 and 13 append [MCL], [Mode]
            // or [All] to the input, and pressing = makes On84 hand that token to OnCLR. Result 0
            // cancels to a cleared input.
            switch (compChooseCLR.result)
            {
                case 0:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 11:
                    DymMemoryVct.addInputString("[MCL]");
                    outScreenVct.refresh();
                    break;
                case 12:
                    DymMemoryVct.addInputString("[Mode]");
                    outScreenVct.refresh();
                    break;
                case 13:
                    DymMemoryVct.addInputString("[All]");
                    outScreenVct.refresh();
                    break;
            }
        }

        public static void Mode1_OnReturn(object sender, EventArgs e)
        {
            // Undoes OnMode's Configure.sleep, then passes the menu's result to SubModeOnReturn,
            // which is public and takes the code directly.
            Configure.wakeup();
            Mode1 mod = (Mode1)sender;
            SubModeOnReturn(mod.result);
        }

        public static void SubModeOnReturn(int result)
        {
            // Code 0 returns to the same input with Edit restored and the views refreshed, and
            // code 1 clears the input. The remaining codes either switch to another mode or adjust
            // a setting and refresh.
            switch (result)
            {
                case 0:
                    Status.Edit = Edit;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.refresh();
                    break;
                case 1:
                    On54();
                    outScreenVct.Draw(Fraction.num0);
                    break;
                case 11:
                   
                    // A mode switch follows a fixed order. Hide this mode's panel and stop its
                    // blink, move the key subscription to the target's ButtonClick (removing the
                    // old handler first, as in OnDRG), then initialise the target's screen and
                    // static memory. Next come a new input history with OnChange hooked, a 79-slot
                    // buffer at zero, Edit true, a renewed input screen and finally the target's
                    // Init. Code 11 also hides outScreenVct's riP and iP panels.
                    ScreenVct.vctP.Visible = false;
                    outScreenVct.riP.Visible = false;
                    outScreenVct.iP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreComp.Comp.Init();
                    break;
                case 12:

                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    // Code 12 switches to CoreCMPLX in the same order. Its Init runs last, once
                    // the screen, memory and buffers it uses already exist.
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
                    CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new EventHandler(CoreComp.ScreenComp.timerCursor_Tick);
                    CoreCMPLX.Cmplx.Init();
                    break;
                case 21:
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    // Code 21 switches to CoreSD; the key subscription moves before the SD screen
                    // is initialised, so no key reaches this class afterwards.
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
                    CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreSD.Sd.Init();
                    break;
                case 220:
                case 221:
                case 222:
                case 223:
                case 224:
                    // Codes 220 to 224 share one switch to CoreREG; only the argument to Reg.Init
                    // differs between them.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    // Codes 220-224 map to the regression sub-type 0-4.
                    CoreREG.Reg.Init(result - 220);
                    break;
                case 225:
                    // Code 225 switches to CoreREGQ with the same sequence, ending in RegQ.Init.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreREGQ.RegQ.Init();
                    break;
                case 23:
                    
                    // Code 23 switches to CoreBase; its input history gets its OnChange handler
                    // before the token buffer is created.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreBase.Base.Init();
                    break;

                case 312:
                    // Code 312 switches to CoreUnknown2 with the same sequence.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreUnknown2.Unknown2.Init();
                    break;
                   
                case 313:
                    // Code 313 switches to CoreUnknown3 with the same sequence.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreUnknown3.Unknown3.Init();
                    break;
                case 322:
                    // Code 322 switches to CoreDegree2 with the same sequence.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = new EventHandler(CoreDegree2.Degree2.ButtonClick);
                    Form1.OnButtonClick += Screen.ClickHandler;
                    CoreDegree2.ScreenDegree2.InitScreen();
                    CoreDegree2.InternalProcess.StaMemoryDegree2.Init();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2 = new CoreDegree2.InputArrayDegree2();
                    CoreDegree2.DymMemoryDegree2.inputArrayDegree2.OnChange += new EventHandler(CoreDegree2.ScreenDegree2.inputArrayDegree2_OnChange);
                    CoreDegree2.DymMemoryDegree2.inputStringDegree2 = new string[79];
                    CoreDegree2.DymMemoryDegree2.totalInput = 0;
                    CoreDegree2.DymMemoryDegree2.posInput = 0;
                    Status.Edit = true;
                    CoreDegree2.ScreenDegree2.inputScreenDegree2.reNew();
                    CoreDegree2.ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreDegree2.Degree2.Init();
                    break;
                case 323:
                    // Code 323 switches to CoreDegree3 with the same sequence.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreDegree3.Degree3.Init();
                    break;
                case 33:
                    // Code 33 switches to CoreMAT with the same sequence, ending in Mat.Init.
                    ScreenVct.vctP.Visible = false;
                    ScreenVct.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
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
                    CoreMAT.ScreenMat.timerCursor.Tick -= new EventHandler(ScreenVct.timerCursor_Tick);
                    CoreMAT.Mat.Init();
                    break;

                case 34:
                    // Code 34 does not switch mode. It clears the input, then draws 0 through the
                    // shared OutScreen.Draw(double) rather than through outScreenVct.
                    On54();
                    OutScreen.Draw(0d);
                    break;
                case 41:
                    // Codes 41, 42 and 43 store 1, 2 and 3 in Configure.Mode, then return to the
                    // previous input with Edit restored and both views refreshed.
                    Configure.Mode = 1;
                    Status.Edit = Edit;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.refresh();
                    break;
                case 42:
                    Configure.Mode = 2;
                    Status.Edit = Edit;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.refresh();
                    break;
                case 43:
                    Configure.Mode = 3;
                    Status.Edit = Edit;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.refresh();
                    break;
                case 51:
                case 52:
                case 53:
                    // Codes 51 to 53, like the 610 to 641 group below, only restore Edit and
                    // refresh the input and output views.
                    Status.Edit = Edit;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.refresh();
                    break;
                case 610:
                case 611:
                case 620:
                case 621:
                case 630:
                case 631:
                case 640:
                case 641:
                    Status.Edit = Edit;
                    ScreenVct.inputScreenVct_OnChange(new object(), new EventArgs());
                    ScreenVct.inputArrayVct_OnChange(new object(), new EventArgs());
                    outScreenVct.refresh();
                    break;
            }
        }

        /** function Vct.changeButtonToString()
		Description: chuyển button thành xâu chương trình. 
		Input: button được chọn và xâu tham khảo đến xâu chương trình.
		Output: xâu chương trình được thay đổi theo button đã nhấn.
		Call: không.
		Called by: Vct.OnXX.
	*/
        public static void changeButtonToString(int btnID, ref string result, ref string st)
        {
            // Both outputs are reset, so an empty string means "add nothing". Some keys act
            // directly here (OnMemory, drawing) and leave both empty.
            result = "";
            st = "";
            // Each key checks its modifiers in the order shift, alpha, RCL, STO and uses up only
            // the first one set. A modifier with nothing defined for that key is just cancelled,
            // and with no modifier the key's own token is returned. Status.Edit false means a
            // result is showing, which changes several keys below.
            switch (btnID)
            {
                // Only alpha yields a token for this key, (=); shift, RCL and STO are just
                // cancelled, and the plain key returns nothing.
                case (10): //=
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
                        result = "";
                    break;
                // Every branch only cancels the pending modifier, so this key never produces a
                // token.
                case (11): //column
                    {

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
                        break;
                    }
                // When a result is showing, the operator is preceded by (Ans): result gets (Ans)
                // and st gets the operator, so OnXX appends (Ans)[^-1] and the previous answer is
                // inverted. Shift gives [!] by the same rule. While editing, only the operator is
                // returned.
                case (12): //^-1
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
                    else
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[^-1]";
                        }
                        else
                            result = "[^-1]";

                    break;
                // Shift while editing returns with nothing. After a result, shift calls DrawABCDC
                // and the plain key calls DrawThapPhanPhanSo; both act on the output area directly
                // and return no token. Only a plain press while editing yields [/].
                case (20): // '\'
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit) return;
                        outScreenVct.DrawABCDC();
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
                        outScreenVct.DrawThapPhanPhanSo();
                    }
                    break;
                // [sqrt] and shift [cuberoot] are returned as they are, with no (Ans) in front
                // even after a result.
                case (21): //sqrt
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
                    else
                        result = "[sqrt]";
                    break;
                // Same (Ans) rule as key 12: after a result, shift gives (Ans)[x³] and the plain
                // key gives (Ans)[x²].
                case (22): //^2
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
                    else
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[x²]";
                        }
                        else
                            result = "[x²]";
                    break;
                // [^] and shift [root] take (Ans) as their left operand after a result, as key 12
                // does.
                case (23): //^
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (!Status.Edit)
                        {
                            result = "(Ans)";
                            st = "[root]";
                        }
                        else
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
                    else if (!Status.Edit)
                    {
                        result = "(Ans)";
                        st = "[^]";
                    }
                    else
                        result = "[^]";
                    break;
                // Plain gives [lg] and shift gives [10^], neither preceded by (Ans).
                case (24): //do x = 10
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
                // Alpha inserts the token (e), shift gives [e^] and the plain key [ln].
                case (25): //do x = e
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
                // This key sets the pattern for keys 30 to 35 and 43 to 45. Alpha inserts the
                // variable token, RCL recalls it through OnRCL, and STO stores through OnMemory
                // with the matching [STO_] token; RCL and STO act directly and leave result empty.
                // Plain gives "-", a different token from key 74's [-].
                case (30): //-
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
                        // OnRCL already appends the token, and may evaluate at once when a result
                        // is showing. result is left empty because returning the token as well
                        // would insert it twice.
                        Status.RCL = false;
                        OnRCL("(A)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        // OnMemory appends [STO_A] and asks On84 to evaluate; the store happens as
                        // part of that evaluation.
                        OnMemory("[STO_A]");
                    }
                    else
                        result = "-";
                    break;
                // Shift and plain act alike. While editing they return [degree]; when a result is
                // showing they call DrawDegreeThapPhan on the output area instead. Memory actions
                // use B.
                case (31):
                    if (Status.shift)
                    {
                        Status.shift = false;
                        if (Status.Edit)
                        {
                            result = "[degree]";
                        }
                        else
                        {
                            outScreenVct.DrawDegreeThapPhan();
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
                        OnRCL("(B)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_B]");
                        result = "";
                    }
                    else
                        if (Status.Edit)
                        {
                            result = "[degree]";
                        }
                        else
                        {
                            outScreenVct.DrawDegreeThapPhan();
                            result = "";
                        }
                    break;
                // Only the alpha, RCL and STO actions for C are defined; shift and plain return
                // nothing.
                case (32): //INV 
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
                        OnRCL("(C)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_C]");

                    }
                    else
                        result = "";
                    break;
                // The sin, cos and tan keys share one layout: shift gives the arc function, and
                // alpha, RCL and STO address D, E and F respectively.
                case (33): //sin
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
                        OnRCL("(D)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_D]");
                    }
                    else
                        result = "[sin]";
                    break;
                case (34): //cos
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
                        OnRCL("(E)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_E]");
                    }
                    else
                        result = "[cos]";
                    break;
                case (35): //tan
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
                        OnRCL("(F)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_F]");
                    }
                    else
                        result = "[tan]";
                    break;
                // Only the plain press gives "("; every modifier is cancelled with no token.
                case (42):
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
                // Plain gives ")" and shift [abs]; memory actions use X.
                case (43): //abs
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[abs]";
                    }
                    else if (Status.alpha)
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
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        result = "";
                        OnMemory("[STO_X]");
                    }
                    else
                        result = ")";
                    break;
                // Plain gives the separator "," and shift ";"; memory actions use Y.
                case (44): //xuong dong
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
                        OnRCL("(Y)");

                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;

                        OnMemory("[STO_Y]");
                        result = "";
                    }
                    else
                        result = ",";
                    break;
                // The plain key adds to M through OnMemory("[M+]"), which evaluates. Shift calls
                // StaMemory.memoryM with [M-] directly, without going through On84.
                case (45):
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                        OnRCL("(M)");
                        result = "";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        OnMemory("[STO_M]");
                        result = "";
                    }
                    else { OnMemory("[M+]"); result = ""; }

                    break;
                // Digit keys 50 to 52, 60 to 62, 70 to 72 and 80 produce their digit only with no
                // modifier. Any modifier is cancelled and nothing is inserted.
                case (50) : //7
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (51) : //8
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (52) : //9
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (60): //4
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (61) : //5
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (62) : //6
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                // Plain gives [x]; every modifier only cancels.
                case (63): //*
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                // Plain gives [:]; every modifier only cancels.
                case (64): // :        
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (70): //1
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (71) : //2
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                case (72): //3
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                // Plain gives [+] and shift gives the [Pol( token.
                case (73): //+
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
                // Plain gives [-] and shift [Rec(]; this [-] is a different token from the "-"
                // that key 30 returns.
                case (74) : //-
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
                case (80): //0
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
                // Plain gives "." and shift [Rand#].
                case (81) :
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
                // Plain gives E and shift (pi).
                case (82) : //e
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
                // Shift opens the angle-unit menu through OnDRG and returns no token. The plain
                // key inserts (Ans) whatever the state of Edit.
                case (83) : //ANS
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
                // Only shift returns a token for this key, "%"; every other branch returns
                // nothing.
                case (84) : //100%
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
            }
        }

    }
}
