/*
 * Runs the calculator's three-unknown equation screen, driven by key presses that arrive as
 * strings through ButtonClick and are sent to a handler by numeric ID. Init resets the shared
 * input cursor in DymMemory, creates a fresh unknown3Status and draws its first field with
 * screenUnknown3. While Status.Edit is false, navigation keys step the entry index (arrow) and
 * redraw. While it is true, key tokens from changeButtonToString go into DymMemory, and On84
 * evaluates the typed expression and stores it in the current entry. Once arrow reaches 11,
 * Process solves and passes x, y, z to a MenuUnknown. Each popup opened here takes over input by
 * swapping Screen.ClickHandler on Form1.OnButtonClick, and its OnReturn routes the result back to
 * a handler in this class.
 */
using System;
using System.Windows.Forms;

using MIVIREX.BaseCode;
using MIVIREX.Core;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.Menu;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Input
{
	/// <summary>
	/// ti?p theo ta s? thi?t k? hàm x? l? Equation/Function 3
	/// </summary>
	public static class Eqnu3
	{
		/// <summary>
		/// Entry state shared by every handler here: values are stored into it with inputMemory,
		/// arrow is the current entry index, and after solve it holds x, y and z. Init replaces it,
		/// which discards any values entered so far.
		/// </summary>
		public static Unknown3Status unknown3Status;
		/// <summary>
		/// Draws the entry fields from unknown3Status. It is created only in Init, so MoveDown,
		/// MoveUp and On54 depend on Init having run first.
		/// </summary>
		public static ScreenUnknown3 screenUnknown3;

		/// <summary>
		/// Hàm kh?i t?o Equation/Function 3.
		/// </summary>
		public static void Init()
		{
			//Init variable
			unknown3Status = new Unknown3Status();

			// Cursor position and length of the shared input buffer are reset so an expression
			// left by a previous mode does not carry into the first field.
			DymMemory.totalInput = 0;
			DymMemory.posInput = 0;

			// mode1_OnReturn hides this panel again when result 11 switches to Comp.
			Screen.eqnP.Visible = true;

			screenUnknown3 = new ScreenUnknown3();

			// The input line is cleared before the first field is drawn. Edit starts false, so
			// On84 advances or solves instead of evaluating.
			Screen.inputScreen.reNew();
			screenUnknown3.DrawInput(unknown3Status);
			Status.Edit = false;
		}

		/// <summary>
		/// Hàm th?c hi?n tính toán các giá tr? d?a trên h? phuong trình ny d?a vào. Sau khi có k?t qu?, quy?n di?u
		/// khi?n s? nh?n Menu Unknowns.
		/// </summary>
		public static void Process()
		{
			MsgBox msg;

			// An exception of any type from solve is shown as a Math Error, and the results menu
			// is not opened.
			try
			{
				unknown3Status.solve();
			}
			catch
			{
				// The handler that was active before the swap is passed to the MsgBox constructor.
				msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);			
				// Removing with a new EventHandler works because delegates compare equal by target
				// and method. Removing first and then adding the replacement leaves only the box's
				// ButtonClick receiving key presses, not both handlers.
				Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
				msg.OnReturn += new System.EventHandler(msg_OnReturn_Process);

				// Returning here stops the code below from building the results menu from values
				// that solve did not produce.
				return;
			}

			// The current handler is captured before the swap below and given to MenuUnknown.
			EventHandler temp = Screen.ClickHandler;

			// The values go to the menu in the order x, y, z.
			double[] values = new double[3];
			values[0] = unknown3Status.x;
			values[1] = unknown3Status.y;
			values[2] = unknown3Status.z;

			MenuUnknown menu= new MenuUnknown(temp, values);
			Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
			Screen.ClickHandler = new EventHandler(menu.ButtonClick);
			Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
			menu.OnReturn += new System.EventHandler(menuUnknown_OnReturn);
		}

		/// <summary>
		///  Hàm x? lý k?t qu? t? Menu Unknowns
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void menuUnknown_OnReturn(object sender, System.EventArgs e)
		{
			MenuUnknown menu = (MenuUnknown)sender;
			int res = menu.result;

			// Only result 1 is acted on; any other result does nothing here.
			switch (res)
			{
				case 1:
					On54();
					break;
			}
		}


		/// <summary>
		/// Hàm x? lý MsgBox dùng ? lúc hình bày k?t qu? nhu cho phép thay d?i các ?n s? hay quay l?i giao di?n 
		/// nh?p li?u Equation/Function 3
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void msg_OnReturn_Process(object sender, System.EventArgs e)
		{
			MsgBox msg = (MsgBox)sender;

			// Result 1 goes back to entry through On54. Any other result opens a new Math Error
			// box wired to this same handler, so the box keeps coming back until it returns 1.
			if (msg.result == 1)
				On54();
			else
			{
				MsgBox m = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);			
				Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
				Screen.ClickHandler = new EventHandler(m.ButtonClick);
				Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
				m.OnReturn += new System.EventHandler(msg_OnReturn_Process);
			}
		}

		#region Event on Button Press

		/// <summary>
		/// Hàm x? lý b?t/t?t status.shift.
		/// </summary>
		public static void OnShift()
		{
			// All key handlers from here on do nothing while the calculator is off.
			if (!Status.On) return;

			// Shift and alpha exclude each other: toggling shift clears alpha, and OnAlpha clears
			// shift.
			Status.shift = !Status.shift;

			if (Status.alpha)
				Status.alpha = false;
		}

		/// <summary>
		/// Hàm x? lý wb?t/t?t status.alpha.
		/// </summary>
		public static void OnAlpha()
		{
			if (!Status.On) return;

			Status.alpha = !Status.alpha;

			Status.shift = false;
		}

		/// <summary>
		/// Hàm x? lý phím di chuy?n ks- sang trái.
		/// </summary>
		public static void OnLeft()
		{
			if (!Status.On) return;

			// The cursor moves only while editing, and posInput stays within 0..totalInput.
			// Example: with totalInput 3 and posInput 3, Right does nothing and Left moves to 2.
			if (!Status.Edit)
				return;
			else
				if (DymMemory.posInput > 0)
			{
				DymMemory.posInput--;
				Screen.inputScreen.moveLeft();
			}
		}

		/// <summary>
		/// Hàm x? lý phím di chuy?n k- sang ph?i
		/// </summary>
		public static void OnRight()
		{
			if (!Status.On) return;

			if (!Status.Edit)
				return;
			else
				if (DymMemory.posInput < DymMemory.totalInput)
			{
				DymMemory.posInput++;
				Screen.inputScreen.moveRight();
			}
		}

		/// <summary>
		/// Hàm x? lý chuy?n c?u trúc dòng ph?n nh?p li?u
		/// </summary>
		public static void On13()
		{
			if (!Status.On) return;

			// Shift and plain presses only show a message box. Alpha only clears the alpha flag.
			if (Status.shift)
			{
				Status.shift = false;
				MessageBox.Show("Hien thi dong chu CONV va chi cho nhap tu 1 den 40.\nKet qua tra ve la mot phep toan convert");
			}
			else
				if (Status.alpha)
			{
				Status.alpha = false;

			}
			else
				MessageBox.Show("Hien thi dong chu CONST va chi cho nhap tu 1 den 40.\nKet qua tra ve la mot toan hang");
		}

		/// <summary>
		/// Hàm x? lý phím quay k?.
		/// </summary>
		public static void On40()
		{
			if (!Status.On) return;

			// STO and RCL exclude each other: shift plus this key toggles STO and clears RCL, and
			// a plain press toggles RCL and clears STO. changeButtonToString reads these flags to
			// decide what the next key produces.
			if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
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

		/// <summary>
		/// Hàm x? lý phím quay k-.
		/// </summary>
		public static void On41()
		{
			if (!Status.On) return;

			// Each press clears at most one pending flag, checked in the order RCL, STO, alpha,
			// shift. The plain message appears only when none of them is set.
			if (Status.RCL)
			{
				Status.RCL = false;
			}
			else
				if (Status.STO)
			{
				Status.STO = false;
			}
			else
				if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
				if (Status.shift)
			{
				Status.shift = false;
				MessageBox.Show("Ham chuyen giam x trong 10^x");
			}
			else
				MessageBox.Show("Ham chuyen tang x trong 10^x");
		}

		/// <summary>
		/// Hàm x? lý phím xóa nh?p li?u.
		/// </summary>		
		public static void On53()
		{
			if (!Status.On) return;

			// Shift toggles Insert mode. A plain press removes input through
			// DymMemory.removeInputString.
			if (Status.shift)
			{
				Status.Insert = !Status.Insert;
				Status.shift = false;
			}
			else
				if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
				DymMemory.removeInputString();
		}


		/// <summary>
		/// Hàm x? lý phím thoát ra menu.
		/// </summary>
		public static void On54()
		{
			if (!Status.On) return;

			// A pending alpha is consumed first, so no other branch runs on that press.
			if (Status.alpha)
			{
				Status.alpha = false;
			}
			else
			{
				if (Status.shift)
				{
					Status.shift = false;
					// Shift plus this key powers the calculator off and returns, so the reset
					// below does not run.
					Status.On = false;
					Screen.inputScreen.reNew();
					return;
				} 

				// When not editing, the entry sequence is moved. When editing, the typed
				// expression is discarded and the input and output lines are cleared, but Edit is
				// left as it was.
				if (!Status.Edit)
				{
					// The index is set to -1 and then advanced by MoveDown, which also clears the
					// buffer and redraws the fields.
					unknown3Status.arrow = -1;
					MoveDown();
				}
				else
				{
					DymMemory.totalInput = 0;
					DymMemory.posInput = 0;
					Screen.inputScreen.reNew();
					OutScreen.Draw(0);
				}
			}
		}

		/// <summary>
		/// Hàm x? lý phím th?c thi.
		/// </summary>
		public static void On84()
		{
			if (!Status.On) return;

			// When not editing, each press moves to the next entry until arrow reaches 11, then
			// solves. Example: arrow 10 calls MoveDown, arrow 11 calls Process.
			if (!Status.Edit)
			{
				if (unknown3Status.arrow < 11)
					MoveDown();
				else
					Process();
			}
			else
				if (!Status.alpha && !Status.shift)
			{
				// Ans is saved because the evaluated value is read back from StaMemory.Ans below.
				// It is restored afterwards, so entering a field does not change the Ans the user
				// sees.
				double temp = StaMemory.Ans;
				MsgBox msg;
				try
				{
					Eval.evalString(	DymMemory.inputString,
						DymMemory.totalInput);
				}
				catch (OverflowException)
				{
					msg = new MsgBox(Screen.ClickHandler, MsgType.MathError, false);			
					Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}
				catch
				{			
					msg = new MsgBox(Screen.ClickHandler, MsgType.SyntaxError, false);
					Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
					Screen.ClickHandler = new EventHandler(msg.ButtonClick);
					Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
					msg.OnReturn += new System.EventHandler(msg_OnReturn_84);
					return;
				}			
				// The evaluated value and StaMemory.DisplayPS go into the current entry. Only then
				// are the buffer cleared and Edit turned off.
				unknown3Status.inputMemory(	StaMemory.Ans, 
					StaMemory.DisplayPS);
				DymMemory.totalInput = 0;
				DymMemory.posInput = 0;
				Status.Edit = false;
				StaMemory.Ans = temp;

				// Storing the entry at index 11 solves at once, without a further press.
				if (unknown3Status.arrow < 11)
					MoveDown();
				else
				{
					Process();
				}
			} 
			else
			{								
				String s = "";
				changeButtonToString(	84,
					ref s);
				if (s != "")
				{
					DymMemory.addInputString(s);
				}
			}
		}

		/// <summary>
		/// Menu mode dc call goi tu Mode 1.
		/// </summary>
		public static void OnMode()
		{
			// The Mode1 menu is opened over the current handler, and mode1_OnReturn acts on its
			// result.
			Mode1 m = new Mode1(Screen.ClickHandler);
			Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
			Screen.ClickHandler = new EventHandler(m.ButtonClick);
			Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
			m.OnReturn += new System.EventHandler(mode1_OnReturn);
		}

		/// <summary>
		/// Hàm x? lý mode 1
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private static void mode1_OnReturn(object sender, System.EventArgs e)
		{
			Mode1 mode = (Mode1)sender;

			int res = mode.result;

			// Only results 1, 11, 12, 23, 312 and 313 are handled, and 12 does nothing. Any other
			// value leaves Mode1's handler in place.
			switch (res)
			{
				case 1:
					On54();
					OutScreen.Draw(0);
					break;
				// Keys are handed to Comp with a fresh InputArray and a 79-slot input string.
				// OnChange is subscribed before anything can change the new array, the cursor is
				// cleared, Edit is turned on and eqnP is hidden.
				case 11:
					Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
					Screen.ClickHandler = new EventHandler(Comp.ButtonClick);
					Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);

					DymMemory.inputArray = new InputArray();
					DymMemory.inputArray.OnChange +=
						new EventHandler(Screen.inputArray_OnChange);
					DymMemory.inputString = new String[79];
					DymMemory.totalInput = 0;
					DymMemory.posInput = 0;
					Status.Edit = true;
					Screen.inputScreen.reNew();

					OutScreen.Draw(0);

					Screen.eqnP.Visible = false;
					break;
				case 12:
					break;
				// This does the same reset as result 11 but hands keys to Base and calls
				// Base.Init. eqnP stays as it is here.
				case 23:
					Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
					Screen.ClickHandler = new EventHandler(Base.ButtonClick);
					Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);

					DymMemory.inputArray = new InputArray();
					DymMemory.inputArray.OnChange +=
						new EventHandler(Screen.inputArray_OnChange);
					DymMemory.inputString = new String[79];
					DymMemory.totalInput = 0;
					DymMemory.posInput = 0;
					Status.Edit = true;
					Screen.inputScreen.reNew();

					Base.Init();
					break;
				// Keys go to Eqnu2, and its Init sets up that screen.
				case 312:
					Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
					Screen.ClickHandler = new EventHandler(Eqnu2.ButtonClick);
					Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
					Eqnu2.Init();
					break;
				// Re-entering this mode runs Init again, which replaces unknown3Status and drops
				// all entered values.
				case 313:
					Form1.OnButtonClick -= new EventHandler(Screen.ClickHandler);
					Screen.ClickHandler = new EventHandler(Eqnu3.ButtonClick);
					Form1.OnButtonClick += new EventHandler(Screen.ClickHandler);
					Init();
					break;
			}
		}

		/// <summary>
		/// Hàm x? lý MsgBox dùng ? lúc hình bày k?t qu? nhu cho phép th?c thi các phép toán hay quay l?i giao di?n 
		/// nh?p li?u Equation/Function 3.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void msg_OnReturn_84(object sender, System.EventArgs e)
		{
			MsgBox msg = (MsgBox)sender;

			// Result 1 runs On54, which clears the typed buffer when Edit is still set from On84,
			// and then refreshes the input array. Results 2 and 3 keep editing and redraw the
			// input untouched so the expression can be corrected. Other results do nothing.
			switch (msg.result)
			{
				case 1:
					Eqnu3.On54();
					Screen.inputArray_OnChange(new object(), new EventArgs());
					break;
				case 2:
				case 3:
					Status.Edit = true;
					Screen.inputScreen_OnChange(new object(), new EventArgs());
					Screen.inputArray_OnChange(new object(), new EventArgs());
					OutScreen.Draw(0);
					break;
			}
		}

		/// <summary>
		/// Hàm di chuy?n d?n nh?p li?u ti?p theo ny 1 dom v (ny Equation/Function 3)
		/// </summary>
		public static void MoveDown()
		{
			// Entries cannot be changed while an expression is being typed. Each move also clears
			// the input buffer before the fields are redrawn.
			if (Status.Edit)
				return;

			unknown3Status.moveDown();

			DymMemory.totalInput = 0;
			DymMemory.posInput = 0;
			Screen.inputScreen.reNew();
			screenUnknown3.DrawInput(unknown3Status);

			Status.Edit = false;
		}

		/// <summary>
		/// Hàm di chuy?n d?n nh?p li?u ti?p theo lên 1 dom v (ny Equation/Function 3)
		/// </summary>
		public static void MoveUp()
		{
			// Mirrors MoveDown but calls moveUp. Here Edit is reset before the fields are redrawn.
			if (Status.Edit)
				return;

			unknown3Status.moveUp();

			DymMemory.totalInput = 0;
			DymMemory.posInput = 0;
			Screen.inputScreen.reNew();

			Status.Edit = false;
			screenUnknown3.DrawInput(unknown3Status);
		}

		#endregion

		/// <summary>
		/// Maps a button ID plus the pending modifiers to the token for the input buffer. result is
		/// always reset to "" first, so callers treat "" as nothing to append. Each case checks
		/// shift, alpha, RCL, STO in that order and clears only the first one found set. Some cases
		/// act directly instead of returning a token, such as memorySTO, memoryM or a message box.
		/// </summary>
		public static void changeButtonToString(int btnID, ref String result)
		{

			if (!Status.On)
			{
				result = "";
				return;
			}

			result = "";

			switch(btnID)
			{
				// IDs 13 to 19 never produce a token.
				case 13:
					return;
				case 14:
					return;
				case 15:
					return;
				case 16:
					return;
				case 17:
					return;
				case 18:
					return;
				case 19:
					return;

				// Any pending modifier is consumed. Alpha yields "(=)", and a plain press shows a
				// message with no token.
				case 10: //CALC 
					if (Status.shift) {
						Status.shift = false;
						return;
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(=)";		
						return;
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						return;
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						return;
					}
					MessageBox.Show("Chuc nang CALC");
					result = "";
					break;
				// A plain press yields "[S(]", shift yields "[d/dx(]" and alpha yields "(:)".
				case 11: //d/dx(
					if (Status.shift) {
						Status.shift = false;
						result += "[d/dx(]";	
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(:)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						return;
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						return;
					}

					else result += "[S(]";			
					break;
				case 12: //S(
					if (Status.shift) {
						Status.shift = false;
						result += "[!]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						return;
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						return;
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						return;
					}			
					else
						result += "[^-1]";		
					break;

				case 20: //NOW, /
					if (Status.shift) {
						Status.shift = false;
						MessageBox.Show("Neu trong trang thai khong EDIT thi chuyen so ve phan so");
						return;
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						return;
					} 
					else
						if (Status.RCL) {
						Status.RCL = false;
						return;
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						return;
					}

					// A plain press inserts "[/]" only while editing. Otherwise it produces
					// nothing.
					if (Status.Edit) {
						result += "[/]";		
					} 

					break;
				case 21: //sqrt
					if (Status.shift) {
						Status.shift = false;
						result += "[cuberoot]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						return;
					} 
					else
						if (Status.RCL) {
						Status.RCL = false;
						return;
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						return;
					} else			
						result += "[sqrt]";		
					break;
				case 22: //x²
					if (Status.shift) {
						Status.shift = false;
						result += "[x³]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else			
						result += "[x²]";			
					break;
				case 23: //x-ny				
					if (Status.shift) {
						Status.shift = false;
						result += "[root]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else			
						result += "[^]";			
					break;
				case 24: //10^	
					if (Status.shift) {
						Status.shift = false;
						result += "[10^]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else				
						result += "[lg]";			
					break;
				case 25: //e-ny
					if (Status.shift) {
						Status.shift = false;
						result += "[e^]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(e)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "[ln]";			
					break;

				// This pattern is shared by the letter keys 30 to 35 and 43 to 45. Alpha and RCL
				// both insert the variable token, and STO stores into that variable through
				// StaMemory.memorySTO and returns no token.
				case 30: //A-v(-)
					if (Status.shift) {
						Status.shift = false;
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(A)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(A)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_A]");		
					} else
						result += "-";
					break;
				// Shift and plain presses only show a message. Neither adds a token.
				case 31: //B-v(STO)
					if (Status.shift) {
						Status.shift = false;
						MessageBox.Show("Chuyen sang dang thap phan");
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(B)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(B)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_B]");		
					} else {	
						MessageBox.Show("Chuyen sang dang phut giay");
						result += "";			
					}
					break;
				case 32: //C-v (RCL)
					if (Status.shift) {
						Status.shift = false;
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(C)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(C)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_C]");		
					} 
					else
						result += "";			
					break;
				case 33: //D-v[x/y-> r]
					if (Status.shift) {
						Status.shift = false;
						result += "[arcsin]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(D)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(D)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_D]");		
					} else {			
						result += "[sin]";					
					}
					break;
				case 34: //E-v[x/y<- r]
					if (Status.shift) {
						Status.shift = false;
						result += "[arccos]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(E)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(E)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_E]");		
					} else {			
						result += "[cos]";					
					}
					break;
				case 35: //F-v
					if (Status.shift) {
						Status.shift = false;
						result += "[arctan]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(F)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(F)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_F]");		
					} else {			
						result += "[tan]";					
					}
					break;
				case 42: //(
					if (Status.shift) {
						Status.shift = false;
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";			
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";			
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += "(";			
					break;
				case 43: //X-v )
					if (Status.shift) {
						Status.shift = false;
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(X)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(X)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_X]");		
					} else			
						result += ")";			
					break;
				case 44: //Y-v ,
					if (Status.shift) {
						// Shift inserts ";" and a plain press inserts ",".
						Status.shift = false;
						result += ";";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(Y)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(Y)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_Y]");		
					} else			
						result += ",";			
					break;
				case 45: //Z-v M+
					// Shift calls memoryM with "[M-]", and a plain press calls it with "[M+]".
					// Neither returns a token.
					if (Status.shift) {
						Status.shift = false;
						StaMemory.memoryM("[M-]");
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "(M)";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "(M)";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						StaMemory.memorySTO("[STO_M]");		
					} 
					else {
						StaMemory.memoryM("[M+]");
						result += "";
					} 	
					break;
				// On the digit keys, shift inserts the angle-bracket tokens shown, and the other
				// modifiers are cleared with no token. IDs 70, 71, 72 give "1", "2", "3" and 80
				// gives "0".
				case 50: //7 (<M>)
					if (Status.shift) {
						Status.shift = false;
						result += "<M>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else			
						result += "7";			
					break;
				case 51: //8 (<G>)
					if (Status.shift) {
						Status.shift = false;
						result += "<G>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else
						result += "8";			
					break;
				case 52: //9 (<T>)
					if (Status.shift) {
						Status.shift = false;
						result += "<T>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += "9";			
					break;
				case 60: //4 (<micro>)
					if (Status.shift) {
						Status.shift = false;
						result += "<micro>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else
						result += "4";			
					break;
				case 61: //5 (<m>)
					if (Status.shift) {
						Status.shift = false;
						result += "<m>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += "5";			
					break;
				case 62: //6 (<k>)
					if (Status.shift) {
						Status.shift = false;
						result += "<k>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += "6";			
					break;
				// A plain press inserts "[x]" and shift inserts "[P]".
				case 63: //x
					if (Status.shift) {
						Status.shift = false;
						result += "[P]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";			
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "[x]";			
					break;
				case 64: //?
					if (Status.shift) {
						Status.shift = false;
						result += "[C]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "[:]";			
					break;
				case 70: //PROG (f)
					if (Status.shift) {
						Status.shift = false;
						result += "<f>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "1";		
					break;
				case 71: //STAT (p)
					if (Status.shift) {
						Status.shift = false;
						result += "<p>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else			
						result += "2";			
					break;
				case 72: //CMPLX (n)
					if (Status.shift) {
						Status.shift = false;
						result += "<n>";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "3";			
					break;
				// A plain press inserts "[+]" and shift inserts "[Pol(]". Key 74 gives "[-]" or
				// "[Rec(]" in the same way.
				case 73: //Mat (Pol)
					if (Status.shift) {
						Status.shift = false;
						result += "[Pol(]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else	
						result += "[+]";			
					break;
				case 74: //V-Mat (Rec)
					if (Status.shift) {
						Status.shift = false;
						result += "[Rec(]";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else			
						result += "[-]";			
					break;

				case 80: //0
					if (Status.shift) {
						Status.shift = false;
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";			
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += "0";			
					break;
				case 81: //. (RANDOM #)
					if (Status.shift) {
						Status.shift = false;
						result += "[Rand#]";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";			
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";			
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += ".";			
					break;
				case 82: //*10^ (Pi) - h?ng s? PI
					if (Status.shift) {
						Status.shift = false;
						result += "(pi)";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";			
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";			
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "[Exp]";		
					break;
				case 83: // ans
					if (Status.shift) {
						Status.shift = false;
						MessageBox.Show("Hien thi mot submenu lua chon d/r/g");			
						result += "";			
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";			
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";			
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";			
					} else			
						result += "(Ans)";			
					break;
				// Only shift yields a token, "%". This is what On84 appends when shift is pending
				// during editing.
				case 84: //= (M)
					if (Status.shift) {
						Status.shift = false;
						result += "%";		
					} 
					else
						if (Status.alpha) {
						Status.alpha = false;
						result += "";		
					} 
					else 
						if (Status.RCL) {
						Status.RCL = false;
						result += "";		
					} 
					else
						if (Status.STO) {
						Status.STO = false;
						result += "";		
					} else		
						result += "";		
					break;

			}	
		}

		/// <summary>
		/// Các phím ký t?.
		/// </summary>
		/// <param name="btnID"></param>
		public static void OnXX(int btnID)
		{
			// Any nonempty token is passed to DymMemory.addInputString. An empty result means the
			// press only changed modifier flags or did its work directly.
			String str = "";
			changeButtonToString(	btnID,
				ref str);
			if (str != "")
			{
				DymMemory.addInputString(str);
			}
		}

		/// <summary>
		/// Hàm dùng ? các ActionEventListener, x? lý c?m tính ki?n (event) button press.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void ButtonClick(object sender, EventArgs e)
		{
			// The sender is a string whose first character is dropped and the rest parsed. For
			// example, "b84" gives 84. A non-numeric remainder makes Convert.ToInt32 throw.
			String obj = (String)sender;
			String btnID = obj.Substring(1);
			int id = Convert.ToInt32(btnID);

			// IDs 0 to 6 are modifiers, navigation and mode, and the listed IDs have their own
			// handlers. Every other ID, digits and operators included, goes through OnXX. The
			// default label can sit mid-switch because C# matches by value, not by order.
			switch(id)
			{
				case 0:
					OnShift();
					break;
				case 1:
					OnAlpha();
					break;
				case 2:
					MoveUp();
					break;
				case 3:
					MoveDown();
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
					OnXX(id);
					break;
				// IDs 10 and 11 are taken here and do nothing on this screen.
				case 10: //CALC	
					break;
				case 11: //d/dx(
					break;
				case 13:
					Eqnu3.On13();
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
			}
		}
	}
}
