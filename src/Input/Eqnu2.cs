/*
 * Routes calculator key presses while a two-unknown solving screen is active. Each button ID
 * becomes a state change, a token appended to the input line, or a step through the entries.
 * ButtonClick parses the clicked button's ID and dispatches it to a per-key handler; IDs without
 * their own handler go through OnXX, which asks changeButtonToString for a token. The shared
 * Status flags (On, shift, alpha, STO, RCL, Edit, Insert) and the DymMemory input counters are
 * read and reset by many of these handlers. When a message box, the result menu or the mode form
 * takes over, the Form1.OnButtonClick subscription moves to that object's ButtonClick, and its
 * OnReturn event is hooked to a handler here that decides what happens next.
 */
using System;
using MIVIREX.BaseCode;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.Menu;

namespace MIVIREX.Input
{
	/// <summary>
	/// Every member is static, so the two fields below are shared by all callers and keep their
	/// values across mode switches until Init replaces them.
	/// </summary>
	public static class Eqnu2
	{
		#region Variable
		/// <summary>
		/// Entry state for this mode. It holds the arrow position stepped by moveUp and moveDown,
		/// the values stored through inputMemory, and the x and y that solve fills in. Init creates
		/// it, and the handlers here use it without a null check, so Init must run before any of
		/// them.
		/// </summary>
		public static Unknown2Status unknown2Status;
		/// <summary>
		/// Drawer for the entry screen. DrawInput is called with unknown2Status after each reset or
		/// arrow move, so the display follows the state.
		/// </summary>
		public static ScreenUnknown2 screenUnknown2;
		#endregion

		#region Method

        /// <summary>
        /// Khởi tạo menu
        /// </summary>
		public static void Init()
		{
            // A fresh state object is made on each call, so re-entering this mode drops earlier
            // entries and results. Both counters are zeroed so the input line starts empty.
            unknown2Status = new Unknown2Status();
            DymMemory.totalInput = 0;
            DymMemory.posInput = 0;
            Screen.eqnP.Visible = true;

            // The drawer is created and the input line renewed before DrawInput, so the entry is
            // painted onto a cleared input screen.
            screenUnknown2 = new ScreenUnknown2();
            Screen.inputScreen.reNew();
            screenUnknown2.DrawInput(unknown2Status);

            // Edit mode is left off, so the next = press steps through the entries or solves (see
            // On84) instead of evaluating a typed expression.
            Status.Edit = false;
		}

        /// <summary>
        /// Tính toán
        /// </summary>
        public static void Process()
        {
            // Declared outside the try so the catch can build the box; it is only assigned when
            // solving fails.
            MsgBox msg;
            try
            {
                // Any exception from solve, whatever its type, is caught below and shown as a Math
                // error, and the result menu is not opened.
                unknown2Status.solve();

            }
            catch
            {
                // The box receives the current click handler, and then the subscription is moved
                // to the box. The removal must come before Screen.ClickHandler is reassigned.
                // After the assignment the field no longer refers to the old delegate, so a later
                // removal could not detach it, and both handlers would get clicks.
                msg =
                    new MsgBox(Screen.ClickHandler, MsgType.MathError,
                               false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                // This return keeps a failed solve from falling through to the result menu below.
                msg.OnReturn += msg_OnReturn_Process;
                return;
            }
            // Reached only when solve did not throw. x and y are copied, in that order, into a
            // two-element array, so the menu receives the solution as {x, y}.
            MenuUnknown menuUnknown = new MenuUnknown(Screen.ClickHandler,new double[2]{unknown2Status.x , unknown2Status.y});
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = menuUnknown.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            // Only result 1 leads anywhere; see menuUnknown_OnReturn.
            menuUnknown.OnReturn += menuUnknown_OnReturn;
        }

        /// <summary>
        /// Xử lý sự kiện MsgBox_OnReturn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void msg_OnReturn_Process(object sender, EventArgs e)
        {
            // The cast assumes this handler is hooked only to MsgBox instances, as it is in this
            // file. Any other sender would throw InvalidCastException.
            MsgBox msgBox = (MsgBox)sender;
            // Result 1 resets the entry through On54. Any other result builds a new Math error box
            // and hooks this same handler again, so the error box keeps coming back until it
            // returns 1.
            if (msgBox.result == 1)
            {
                On54();
            }
            else
            {
                // Same swap as in Process: remove, reassign, then add, so only the new box
                // receives clicks.
                MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                Form1.OnButtonClick -= Screen.ClickHandler;
                Screen.ClickHandler = msg.ButtonClick;
                Form1.OnButtonClick += Screen.ClickHandler;
                msg.OnReturn += msg_OnReturn_Process;
            }
        }

        /// <summary>
        /// Xử lý sự kiện menuUnknown_OnReturn
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void menuUnknown_OnReturn(object sender, EventArgs e)
        {
            MenuUnknown menuUnknown = (MenuUnknown)sender;
            // Result 1 runs On54; with edit mode off, that sets the arrow to -1 and redraws
            // through MoveDown. Every other result, including 0, leaves all state as it is.
            int i = menuUnknown.result;
            switch (i)
            {
                case 1:
                    On54();
                    break;
                default:
                    break;
            }
        }
        #endregion	

		#region Xử lí các phím
		#region 10 My+ 
		#region 13 DEG
		/// <summary>
		/// DEG key. The modifier checked first wins: with both shift and alpha set, only shift is
		/// cleared and alpha stays pending for the next key. The shifted and plain presses only
		/// show a message box and add nothing to the input.
		/// </summary>
		public static void On13()
		{
            // This guard is repeated in the key handlers below. A powered-off calculator ignores
            // the key and leaves the modifier flags untouched.
            if (!Status.On)
                return;
			if (Status.shift)
			{
				Status.shift = false;
				System.Windows.Forms.MessageBox.Show("Hien thi dong chu CONV va chi cho nhap tu 1 den 40.\n" +
                    "Ket qua tra ve la mot phep toan convert");
			}
			else if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
				System.Windows.Forms.MessageBox.Show("Hien thi dong chu CONST va chi cho nhap tu 1 den 40.\n" +
                    "Ket qua tra ve la mot toan hang");
		}
		#endregion	DEG

		#region 40 (
		/// <summary>
		/// Toggles the STO and RCL prefixes. Each branch that can switch one of them on clears the
		/// other, so after a shifted or plain press at most one of the two is set. An alpha press
		/// only cancels alpha and leaves both prefixes alone.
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
                // Worked case: with STO false and RCL true, SHIFT then ( gives STO true and RCL
                // false. Pressing SHIFT then ( again gives both false.
                Status.STO = !Status.STO;
                Status.RCL = false;
            }
			else
			{
				Status.STO = false;
				// Plain ( does the same for RCL: a first press arms it, a second press disarms it,
				// and STO is cleared either way.
				Status.RCL = !Status.RCL;
			}
		}
		#endregion ( 

		#region 41 )
		/// <summary>
		/// Cancels pending state in a fixed priority: RCL, then STO, then alpha, then shift,
		/// clearing only one of them per press. When only shift is pending, it is cleared and a
		/// message box appears. With nothing pending, a different message box appears. Nothing is
		/// ever added to the input.
		/// </summary>
		public static void On41()
		{
            if (!Status.On)
                return;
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
                System.Windows.Forms.MessageBox.Show("Ham chuyen giam x trong 10^x");
            }
		    else
                System.Windows.Forms.MessageBox.Show("Ham chuyen tang x trong 10^x");

		}
		#endregion )
				
		#endregion 10 My+

		#region 53 DEL / INS
		public static void On53()
		{
			/*	
			 * Neu DEL: Xóa tại vị trí con trỏ 1 phần tử
			 * Neu INS: ......chen vao...............
			 * */
            if (!Status.On)
                return;
			if (Status.shift)
			{
				// This is a toggle, so two shifted presses return Insert to its previous value;
				// the shift is consumed either way.
				Status.Insert = !Status.Insert;
				Status.shift = false;
			}
			else if (Status.alpha)
			{
				Status.alpha = false;
			}
			else 
				DymMemory.removeInputString();

		}
		#endregion DEL / INS

		#region 54 AC / ON
		/// <summary>
		/// AC/ON key. With alpha set, the press only cancels alpha. SHIFT+AC turns the calculator
		/// off. Otherwise it resets the entry arrow when outside edit mode, or clears the typed
		/// line when inside edit mode.
		/// </summary>
		public static void On54()
		{
            if (!Status.On)
                return;
			/* 
			 * Ngat may
			 * */
			//Thoat khoi alpha
			if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
			{
				//Ngat may
				if (Status.shift)
				{
					Status.shift = false;
					// Once On is false, the guard at the top of each key handler makes it return
					// at once, so the calculator stays off until On is set again elsewhere.
					Status.On = false;
					Screen.inputScreen.reNew();
					return;
				}
				// This runs only when the calculator stays on, because the power-off branch
				// returns.
				if (!Status.Edit)
				{
					// The arrow is set to -1 and then advanced by MoveDown through
					// unknown2Status.moveDown. MoveDown also zeroes the input counters, renews the
					// screen and redraws the entry.
					unknown2Status.arrow = -1;
					MoveDown();
				}
				else
				{
					// Status.Edit stays true here, so after the line is cleared the next = still
					// evaluates whatever is typed next.
					DymMemory.totalInput = 0;
					DymMemory.posInput = 0;
					Screen.inputScreen.reNew();
					OutScreen.Draw(0);
				}
			}
		}
		#endregion AC / ON

        #region 84
        /// <summary>
        /// Xu ly so 84
        /// </summary>
        public static void On84()
        {
            // = key. Outside edit mode it walks the entry or solves. In edit mode with no
            // modifier, it evaluates the typed expression and stores the value. With shift or
            // alpha set, it goes through changeButtonToString like other keys.
            if (!Status.On)
                return;
            if (!Status.Edit)
            {
                // Threshold on the arrow: while arrow is below 5, each = press moves down; once
                // arrow is 5 or more, the press calls Process instead. For example, arrow 4 still
                // moves down and arrow 5 solves.
                if (unknown2Status.arrow < 5)
                    MoveDown();
                else
                    Process();
            }
            else if (!Status.alpha && !Status.shift)
            {
                // Ans is saved before evaluation and written back after the value is stored, so
                // entering a value does not leave StaMemory.Ans changed by that evaluation.
                double Ans = StaMemory.Ans;
                try
                {
                    // An OverflowException becomes a Math error and any other exception a Syntax
                    // error. In both cases the method returns with Edit still true and the typed
                    // input kept.
                    Core.Eval.evalString(DymMemory.inputString, DymMemory.totalInput);
                }
                catch (OverflowException)
                {
                    // Both error boxes hook msg_OnReturn_84, so the choice made in the box decides
                    // whether the line is cleared or reopened for editing.
                    MsgBox msg1 =
                        new MsgBox(Screen.ClickHandler, MsgType.MathError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg1.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg1.OnReturn += msg_OnReturn_84;
                    return;
                }
                catch
                {
                    MsgBox msg1 =
                        new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = msg1.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    msg1.OnReturn += msg_OnReturn_84;
                    return;
                }

                // After a successful evaluation, StaMemory.Ans and StaMemory.DisplayPS as they
                // stand now are passed to inputMemory. The line is then emptied and edit mode ends
                // before the arrow check below.
                unknown2Status.inputMemory(StaMemory.Ans, StaMemory.DisplayPS);
                DymMemory.totalInput = 0;
                DymMemory.posInput = 0;
                Status.Edit = false;
                StaMemory.Ans = Ans;
                // Same threshold as the non-edit branch, so an = that stores a value while arrow
                // is 5 or more also solves in the same press.
                if (unknown2Status.arrow < 5)
                    MoveDown();
                else
                {
                    Process();                    
                }
            }
            else
            {
                // This branch runs with shift or alpha set. Shift yields "%", which is appended;
                // alpha alone only clears alpha and appends nothing.
                string sResult = "";
                changeButtonToString(84, ref sResult);
                if (sResult != "")
                {
                    DymMemory.addInputString(sResult);
                }
            }
        }
        /// <summary>
        /// Xu ly su kien msg_OnReturn cua 84
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void msg_OnReturn_84(object sender, EventArgs e)
        {
            // Result 1 runs On54, which clears the typed line while edit mode is still on, then
            // notifies the screen that the input array changed. Results 2 and 3 keep the line,
            // switch edit mode back on, and refresh both input views and the output line. Other
            // results do nothing.
            MsgBox msgBox = (MsgBox)sender;
            switch (msgBox.result)
            {
                case 1:
                    On54();
                    // The screen handlers are called directly, with a new object as sender and
                    // empty EventArgs, to force a redraw.
                    Screen.inputArray_OnChange(new object(), new System.EventArgs());
                    break;
                case 2:
                case 3:
                    Status.Edit = true;
                    Screen.inputScreen_OnChange(new object(), new System.EventArgs());
                    Screen.inputArray_OnChange(new object(), new System.EventArgs());
                    OutScreen.Draw(0);
                    break;
            }
        }
        #endregion


        #region SHIFT
        /// <summary>
        /// SHIFT toggles, and it also cancels alpha. After this call alpha is always false, and two
        /// presses in a row leave shift off.
        /// </summary>
        public static void OnShift()
		{
            if (!Status.On)
                return;
			Status.shift = !Status.shift;
			if (Status.alpha)
				Status.alpha = false;
		}
		#endregion SHIFT

		#region ALPHA
		/// <summary>
		/// Mirror of OnShift: alpha toggles and shift is always cleared, so the two are never both
		/// set right after either call.
		/// </summary>
		public static void OnAlpha()
		{
            if (!Status.On)
                return;
			Status.alpha = !Status.alpha;
			Status.shift = false;
		}
		#endregion ALPHA

        #region LEFT
        public static void OnLeft()
        {
            if (!Status.On)
                return;
            // The cursor keys act only in edit mode; outside it this empty branch makes them do
            // nothing.
            if (!Status.Edit)
            {
            }
            else if (DymMemory.posInput > 0)
            {
                DymMemory.posInput--;
                Screen.inputScreen.moveLeft();
            }
        }
        #endregion

        #region RIGHT
        public static void OnRight()
        {
            if (!Status.On)
                return;
            if (!Status.Edit)
            {
            }
            else if (DymMemory.posInput < (DymMemory.totalInput))
            {
                DymMemory.posInput++;
                Screen.inputScreen.moveRight();
            }
        }
        #endregion

        #region Change Button To String
        /// <summary>
        /// Maps a button ID to the token it adds to the input line, using the one-shot modifier
        /// flags. For the handled keys the checks run shift, alpha, RCL, STO, then plain. Only the
        /// flag of the branch taken is cleared, so a lower-priority flag stays pending for the next
        /// key. An empty result means nothing is appended; some branches act directly instead, by
        /// storing to memory or showing a message.
        /// </summary>
        public static void changeButtonToString(int btnID, ref string result)
        {
            // When powered off, the result is forced empty before any flag is touched, so OnXX
            // appends nothing.
            if (!Status.On)
            {
                result = "";
                return;
            }

            // Reset here, so IDs with no case and the ignored IDs below return an empty string
            // whatever the caller passed in.
            result = "";
            switch (btnID)
            {
                #region Ignore
                //1 st
                case 13:
                    // These IDs produce no token and leave every flag unchanged, including shift
                    // and alpha.
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                //2 nd
                case 26:
                    break;
                case 27:
                    break;
                case 28:
                    break;
                case 29:
                    break;
                //3 rd
                case 36:
                    break;
                case 37:
                    break;
                case 38:
                    break;
                case 39:
                    break;
                case 40:
                    break;
                case 41:
                    break;
                //4 th
                case 46:
                    break;
                case 47:
                    break;
                case 48:
                    break;
                case 49:
                    break;
                //5 th
                case 65:
                    break;
                case 66:
                    break;
                case 67:
                    break;
                case 68:
                    break;
                case 69:
                    break;
                //6 th
                case 75:
                    break;
                case 76:
                    break;
                case 77:
                    break;
                case 78:
                    break;
                case 79:
                    break;
                #endregion

                #region ON
                // Unlike most keys, a shifted press here only cancels shift. Alpha yields "(=)",
                // and a plain press shows a message box and yields nothing.
                case 10:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        break;
                    }
                    if (Status.alpha)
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
                        System.Windows.Forms.MessageBox.Show("Chuc nang CALC");
                        result = "";
                    }
                    break;
                #endregion
                #region ∫
                case 11:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        result = "[d/dx(]";
                    }
                    else if (Status.alpha)
                    {
                        Status.alpha = false;
                        result = "(:)";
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
                        result = "[S(]";
                    break;
                #endregion
                #region d/c
                case 12:
                    if (Status.shift)
                    {
                        Status.shift = false;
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
                        result = "[^-1]";
                    break;
                #endregion
                #region  //
                // Every modifier branch breaks out early. The plain token "[/]" is produced only
                // when no modifier is set and edit mode is on; outside edit mode a plain press
                // yields nothing.
                case 20:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        System.Windows.Forms.MessageBox.Show("Neu trong trang thai khong EDIT thi chuyen so ve phan so");
                        break;
                    }
                    if (Status.alpha)
                    {
                        Status.alpha = false;
                        break;
                    }
                    if (Status.RCL)
                    {
                        Status.RCL = false;
                        break;
                    }
                    if (Status.STO)
                    {
                        Status.STO = false;
                        break;
                    }
                    if (Status.Edit)
                    {
                        result = "[/]";
                    }
                    break;
                #endregion
                #region @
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
                    else
                        result = "[sqrt]";
                    break;
                #endregion
                #region x2
                case 22:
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
                    else
                        result = "[x²]";
                    break;

                #endregion
                #region ^
                case 23:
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
                    else
                        result = "[^]";
                    break;
                #endregion
                #region log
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
                #endregion
                #region ln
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
                #endregion
                #region A
                // The letter keys A to F, X, Y and M share one pattern. Alpha and RCL both yield
                // the same variable token, such as "(A)". STO calls StaMemory.memorySTO with a
                // matching tag such as "[STO_A]" and appends nothing. A plain A press yields "-".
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
                        StaMemory.memorySTO("[STO_A]");
                        result = "";
                    }
                    else
                        result = "-";
                    break;
                #endregion
                #region B
                case 31:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        System.Windows.Forms.MessageBox.Show("Chuyen sang dang thap phan");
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
                        result = "(B)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_B]");
                        result = "";
                    }
                    else
                    {
                        // Both the shifted and the plain B press only show a message box; nothing
                        // is appended.
                        System.Windows.Forms.MessageBox.Show("Chuyen sang dang phut giay");
                        result = "";
                    }
                    break;
                #endregion
                #region C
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
                        // C has no shifted or plain token; only alpha, RCL and STO do anything on
                        // this key.
                        StaMemory.memorySTO("[STO_C]");
                        result = "";
                    }
                    else
                        result = "";
                    break;
                #endregion
                #region D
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
                        StaMemory.memorySTO("[STO_D]");
                        result = "";
                    }
                    else
                        result = "[sin]";
                    break;
                #endregion
                #region E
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
                        StaMemory.memorySTO("[STO_E]");
                        result = "";
                    }
                    else
                        result = "[cos]";
                    break;
                #endregion
                #region F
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
                        StaMemory.memorySTO("[STO_F]");
                        result = "";
                    }
                    else
                        result = "[tan]";

                    break;
                #endregion
                #region (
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
                #endregion
                #region )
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
                        StaMemory.memorySTO("[STO_X]");
                        result = "";
                    }
                    else
                        result = ")";
                    break;
                #endregion
                #region ,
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
                        StaMemory.memorySTO("[STO_Y]");
                        result = "";
                    }
                    else
                        result = ",";
                    break;
                #endregion
                #region M+
                // Neither the plain nor the shifted M+ press appends text. Both act on memory at
                // once through StaMemory.memoryM, with "[M+]" or "[M-]".
                case 45:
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
                        result = "(M)";
                    }
                    else if (Status.STO)
                    {
                        Status.STO = false;
                        StaMemory.memorySTO("[STO_M]");
                        result = "";
                    }
                    else
                    {
                        StaMemory.memoryM("[M+]");
                        result = "";
                    }
                    break;
                #endregion
                #region 7
                // The digit keys yield the bare digit when pressed plain. Shifted 1 to 9 yield
                // angle-bracket tokens, and alpha, RCL or STO presses only clear that flag.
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
                #endregion
                #region 8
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
                #endregion
                #region 9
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
                #endregion
                #region 4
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
                #endregion
                #region 5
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
                #endregion
                #region 6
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
                #endregion
                #region x
                // Operators come back wrapped in square brackets, such as "[x]" and "[:]", while
                // "(" and ")" stay bare. Whatever string is returned goes unchanged to
                // addInputString.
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
                #endregion
                #region :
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
                #endregion
                #region 1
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
                #endregion
                #region 2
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
                #endregion
                #region 3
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
                #endregion
                #region +,-
                // IDs 73 and 74 share one region. Their shifted tokens, "[Pol(]" and "[Rec(]",
                // carry an opening parenthesis inside the brackets, and no closing one is added.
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
                #endregion
                #region 0
                // Zero has no shifted token, unlike digits 1 to 9.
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
                    else result = "0";
                    break;
                #endregion
                #region .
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
                #endregion
                #region π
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
                        result = "[Exp]";
                    break;
                #endregion
                #region Ans
                case 83:
                    if (Status.shift)
                    {
                        Status.shift = false;
                        System.Windows.Forms.MessageBox.Show("Hien thi mot submenu lua chon d/r/g");
                        result = "";	// Hien submenu lua chon d/r/g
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
                #endregion
                #region =
                // From ButtonClick, ID 84 reaches here only through On84's modifier branch. Shift
                // gives "%", and the plain branch yields nothing, because On84 handles a plain =
                // itself.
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
                    #endregion
            }
        }
        #endregion

        #region OnXX
        /// <summary>
        /// Default path for keys without their own handler. The token is appended only when
        /// non-empty, so modifier-only or ignored presses leave the input line as it is. The power
        /// check happens inside changeButtonToString, which returns an empty string when the
        /// calculator is off.
        /// </summary>
        public static void OnXX(int btnID)
		{
            string key = "";
            changeButtonToString(btnID, ref key);
            if (key != "")
            {
                DymMemory.addInputString(key);
            }
		}
		#endregion OnXX

		#endregion

		#region Event
		#region Nhấn MODE
		public static void OnMode()
		{
            // The form receives the current click handler and then takes over the click stream.
            // Its result is handled by mode1_OnReturn.
            Mode1 frmMode1 = new Mode1(Screen.ClickHandler);
            // Unsubscribe before reassigning, as in Process, so only the form receives clicks.
            Form1.OnButtonClick -= Screen.ClickHandler;
            Screen.ClickHandler = frmMode1.ButtonClick;
            Form1.OnButtonClick += Screen.ClickHandler;
            frmMode1.OnReturn += new EventHandler(mode1_OnReturn);
		}

        private static void mode1_OnReturn(object sender, EventArgs e)
        {
            // Result 1 clears and redraws. Results 11 and 23 move the click handler to Comp or
            // Base with a fresh input store. Result 312 restarts this mode through Init, and 313
            // hands over to Eqnu3. Result 12, or any other code, does nothing here.
            Mode1 frmMode1 = (Mode1)sender;
            switch (frmMode1.result)
            {
                case 1:
                    On54();
                    OutScreen.Draw(0);
                    break;
                case 11:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = Comp.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    // A new InputArray starts with no OnChange subscribers, so the screen handler
                    // is attached right after creation; without it, the screen would not follow
                    // later changes.
                    DymMemory.inputArray = new InputArray();
                    DymMemory.inputArray.OnChange += Screen.inputArray_OnChange;

                    // A new 79-slot string array replaces the old input. Both counters are reset
                    // so they index into the empty array, and edit mode is turned on for the new
                    // handler.
                    DymMemory.inputString = new string[79];
                    DymMemory.totalInput = 0;
                    DymMemory.posInput = 0;
                    Status.Edit = true;
                    Screen.inputScreen.reNew();
                    OutScreen.Draw(0);
                    // Hides the equation panel that Init made visible.
                    Screen.eqnP.Visible = false;
                    break;
                case 12:
                    break;
                case 23:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = Base.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;

                    DymMemory.inputArray = new InputArray();
                    DymMemory.inputArray.OnChange += Screen.inputArray_OnChange;

                    DymMemory.inputString = new string[79];
                    DymMemory.totalInput = 0;
                    DymMemory.posInput = 0;
                    Status.Edit = true;
                    Screen.inputScreen.reNew();
                    // Base.Init runs last, after the click handler, the input store and the
                    // counters are ready.
                    Base.Init();
                    break;
                case 312:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    // Init replaces unknown2Status and redraws, so choosing this mode again starts
                    // a new entry.
                    Init();
                    break;
                case 313:
                    Form1.OnButtonClick -= Screen.ClickHandler;
                    Screen.ClickHandler = Eqnu3.ButtonClick;
                    Form1.OnButtonClick += Screen.ClickHandler;
                    // Eqnu3.Init runs after Eqnu3.ButtonClick is subscribed, in the same order as
                    // case 312.
                    Eqnu3.Init();
                    break;
            }
        }
		#endregion MODE
	
		#region Nhấn Phím DOWN
		/// <summary>
		/// Entry navigation works only outside edit mode. After moving the arrow, it empties the
		/// input counters and repaints the entry from unknown2Status. The final assignment keeps
		/// Edit false, which the guard already ensures on this path.
		/// </summary>
		public static void MoveDown()
		{
			if (Status.Edit)
				return;
			unknown2Status.moveDown();
			DymMemory.totalInput = 0;
			DymMemory.posInput = 0;
			Screen.inputScreen.reNew();
			screenUnknown2.DrawInput(unknown2Status);
			Status.Edit = false;
		}
		#endregion DOWN
		
		#region Nhan UP
		/// <summary>
		/// Same steps as MoveDown in the other direction, except that Edit is set before DrawInput
		/// rather than after. Edit is already false on this path, so the assignment does not change
		/// the flag.
		/// </summary>
		public static void MoveUp()
		{
			if (Status.Edit)
				return;
			unknown2Status.moveUp();
			DymMemory.totalInput = 0;
			DymMemory.posInput = 0;
            Screen.inputScreen.reNew();
			Status.Edit = false;
            screenUnknown2.DrawInput(unknown2Status);
		}
		#endregion Nhan UP

		#region Xử lí các phím được nhấn
		public static void ButtonClick(object sender, EventArgs e)
		{
			// The sender is the button's ID string: the first character is dropped and the rest is
			// parsed as an integer, so text ending in "84" after the first character dispatches to
			// On84. A non-string sender, an empty string or a non-numeric remainder throws from
			// the cast, Substring or Convert.ToInt32.
			string buttonID = (string)sender;
            string sButtonID = buttonID.Substring(1);
            int id = Convert.ToInt32(sButtonID);
			switch (id)
			{
				#region Row 1
				case 0:		// Nut SHIFT
					OnShift();
					break;
				case 1:		// Nut ALPHA
					OnAlpha();
					break;
				// IDs 10 and 11 are consumed here with no action, so they never reach OnXX.
				case 10:
					break;
				case 11:	// Nut an hien Soft Menu
					break;
				#endregion

				#region Row 2
				case 13:	// Nut DEG
					On13();
					break;
				case 40:	// Nut (
					On40();
					break;
				case 41:	// Nut )
					On41();
					break;
				#endregion

				#region Row 3
				case 2:		// Nut UP
					MoveUp();
					break;
				case 3:		// Nut DOWN
					MoveDown();
					break;
				case 4:		// Nut LEFT
					OnLeft();
					break;
				case 5:		// Nut RIGHT
					OnRight();
					break;
				case 6:		// Nut MENU
					OnMode();
					break;
				#endregion
				case 53:	// Nut DEL
					On53();
					break;
				case 54:	// Nut AC / ON
					On54();
					break;
				case 84:	// Nut =
					On84();
					break;
				// Every ID not listed above, including digits, letters and operators, goes to OnXX
				// and from there to changeButtonToString.
				default:
					OnXX(id);
                    break;
			}

		}

		#endregion Xử lí các phím được nhấn
				
		#endregion
		
	}
}
