/*
 * Runs the matrix mode of the calculator. ButtonClick turns each key into a number and dispatches
 * it to handlers that edit the token buffer in DymMemoryMat, evaluate it through Eval in On84, or
 * open sub-menus. A sub-menu is installed by unsubscribing Screen.ClickHandler from
 * Form1.OnButtonClick, replacing it with the menu's ButtonClick and subscribing again. The menu's
 * OnReturn handler in this class then reads its result code and continues. The static Edit field
 * carries Status.Edit across each menu. SubModeOnReturn hands the keys and the shared Status flags
 * over to another mode after calling destroy.
 */
using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Memory;
using MIVIREX.Menu;
using MIVIREX.Config;
using MIVIREX.CoreMAT.InternalProcess;
using MIVIREX.IO;
using MIVIREX.Exceptions;

namespace MIVIREX.CoreMAT
{
	/// <summary>
	/// Every member is static, so there is one matrix-mode state per process. outScreenMat stays
	/// null until Init assigns it, so any method that draws needs Init to have run first.
	/// </summary>
	public class Mat
	{
		private static bool isPercentAdd;
		/// <summary>
		/// Holds Status.Edit as it was when a sub-menu opened, and the menu's return handler copies
		/// it back. Only one value is kept, so opening a nested menu from a return handler saves
		/// over it.
		/// </summary>
		private static bool Edit;
		private static bool mStatusDisp;
		/// <summary>
		/// Setting this also shows or hides OutScreen.dispP. While it is true, the arrow-key
		/// handlers return at once.
		/// </summary>
		public static bool StatusDisp
		{
			get{ return mStatusDisp;}
			set
			{
				mStatusDisp = value;
				OutScreen.dispP.Visible = value;
			}
		}
		public static bool OnReadyDisp;
		public static BaseCode.Ring ring;
		public static OutScreenMat outScreenMat;

		/// <summary>
		/// Makes Mat the active mode and creates the output screen, then attaches the cursor timer
		/// handler. OnOn removes that handler before calling here, so a repeated ON does not attach
		/// it twice. StatusDisp is set false, which also hides dispP, and a zero result is drawn.
		/// </summary>
		public static void Init()
		{
			SystemMemory.modeStatus = ModeStatus.Mat;

			outScreenMat = new OutScreenMat();
			
			ScreenMat.timerCursor.Tick += ScreenMat.timerCursor_Tick;

			StatusDisp = false;

			OnReadyDisp = false;

			outScreenMat.Draw(Fraction.num0);
			ScreenMat.matP.Visible = true;
			Configure.InputMode = 33;
			
		}

		/// <summary>
		/// Resets the nine named matrices A to F, X, Y and M to Matrix.num0 and clears the scalar
		/// memory through StaMemory. Ans is reset after that, then the output is redrawn. OnCLR
		/// calls this for both "[All]" and "[MCL]".
		/// </summary>
		public static void ClearMem()	
		{
			StaMemoryMat.A = Matrix.num0;
			StaMemoryMat.B = Matrix.num0;
			StaMemoryMat.C = Matrix.num0;
			StaMemoryMat.D = Matrix.num0;
			StaMemoryMat.E = Matrix.num0;
			StaMemoryMat.F = Matrix.num0;
			StaMemoryMat.X = Matrix.num0;
			StaMemoryMat.Y = Matrix.num0;
			StaMemoryMat.M = Matrix.num0;
			Memory.StaMemory.clearMemory();
			StaMemoryMat.Ans = Matrix.num0;
			outScreenMat.Draw();
		}

		/// <summary>
		/// Saves the edit state and swaps the key handler for a DRG menu, which is constructed with
		/// the handler it replaces. The unsubscribe must use the old Screen.ClickHandler value
		/// before it is overwritten; otherwise the previous handler would stay attached and both
		/// would receive every key.
		/// </summary>
		public static void OnDRG()
		{
			Edit = Status.Edit;
			
			DRG drg1 = new DRG(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			drg1.OnReturn += new EventHandler(dRG_OnReturn);
		}
		
		/// <summary>
		/// Result 0 clears the entry through On54. Results 11, 12 and 13 append "[fDeg]", "[fRad]"
		/// and "[fGra]" and only refresh, leaving evaluation to a later equals key. Any other
		/// result just restores the saved edit state.
		/// </summary>
		static void dRG_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			
			DRG drg1 = (DRG) sender;
			switch(drg1.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				
				case 11:
					DymMemoryMat.addInputString("[fDeg]");
					outScreenMat.refresh();
					break;
				
				case 12:
					DymMemoryMat.addInputString("[fRad]");
					outScreenMat.refresh();
					break;
				
				case 13:
					DymMemoryMat.addInputString("[fGra]");
					outScreenMat.refresh();
					break;
			}
		}
		
		//==========CLR==================
		
		public static void ClearMode()
		{
			// Sends a fixed run of 11 display codes to OutScreen.DrawString. The count argument
			// matches the array length, so changing one needs the other.
			int[] a = {138,138,138,138,138,138,138,138,138,138,137};
			OutScreen.DrawString(a, 11);
		}
		
		/// <summary>
		/// On84 calls this with the first token when Eval.findCLR reports a clear command, such as
		/// the "[MCL]", "[Mode]" or "[All]" tokens that compChooseCLR_OnReturn appends. After the
		/// matching clear, every path starts a new workspace, zeroes the input counters and leaves
		/// edit mode. That includes an unrecognized string, which gets only this common tail.
		/// </summary>
		public static void OnCLR(string st)
		{
			if(st == "[All]")
			{
				Mat.ClearMem();
				Mat.ClearMode();
			}
			else if(st == "[MCL]")
			{
				Mat.ClearMem();
			}
			else if(st == "[Mode]")
			{
				ClearMode();
			}
			
			DymMemoryMat.newWorkSpace();
			
			DymMemoryMat.totalInput = 0;
			DymMemoryMat.posInput = 0;
			
			Status.Edit = false;
		}
				
		//===========10%================
		public static void OnPercent()
		{
			// Outside edit mode, OnLeft first pops the last entry back into the buffer and turns
			// editing on. The percent token is then appended to that expression, and On84 can
			// evaluate it because On84 does nothing unless Status.Edit is set.
			if(!Status.Edit) OnLeft();
			DymMemoryMat.addInputString("[%]");
			On84();
		}
	
		/// <summary>
		/// Appends the given token and evaluates straight away. Unlike the overload without
		/// arguments, it does not pull the previous entry back first.
		/// </summary>
		public static void OnPercent(string st)
		{
			isPercentAdd = false;
			DymMemoryMat.addInputString(st);
			On84();
		}
		
		/// <summary>
		/// Appends a memory token such as "[STO_A]" or "[M+]" and evaluates at once. An empty token
		/// is ignored and nothing is evaluated.
		/// </summary>
		public static void OnMemory(string token)
		{
			if(token == "") return;
			DymMemoryMat.addInputString(token);
			On84();
		}
		
		//==========RCL

		public static void OnRCL(string st)
		{
			// Records whether input was already being edited before the recalled variable token is
			// appended.
			bool isFirst = false;
			if(!Status.Edit) isFirst = true;
			DymMemoryMat.addInputString(st);
			// Only a recall made outside edit mode is evaluated at once, after which
			// arrayE[1].Image is set to 110. Inside edit mode the token just joins the expression
			// being typed.
			if(isFirst)
			{
				On84();
				ScreenMat.arrayE[1].Image = 110;
			}
		}
		
		//=============13
		public static void On13()
		{
			// Modifiers are tested in the order shift, alpha, RCL, STO. Shift opens the Conv menu,
			// alpha, RCL and STO are only cleared, and an unmodified key opens the Const menu.
			// Both menus save the edit state first and return through handlers that append the
			// chosen stResult.
			if(Status.shift)//SHIFT
			{
				Status.shift = false;
				
				Edit = Status.Edit;
				
				Conv conv1 = new Conv(Screen.ClickHandler);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(conv1.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				conv1.OnReturn += new EventHandler(conv1_OnReturn);
			}
			else if(Status.alpha)//ALPHA
			{
				Status.alpha = false;
			}
			else if(Status.RCL)
			{
				Status.RCL = false;
			}
			else if(Status.STO)
			{
				Status.STO = false;
			}
			else
			{
				Edit = Status.Edit;
				
				Const const1 = new Const(Screen.ClickHandler);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(const1.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				const1.OnReturn += new EventHandler(const1_OnReturn);
			}
		}
		
		/// <summary>
		/// Appends whatever stResult the converter hands back and refreshes. No result code is
		/// checked here, so every return adds that string.
		/// </summary>
		static void conv1_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			
			Conv conv1 = (Conv) sender;
			DymMemoryMat.addInputString(conv1.stResult);
			outScreenMat.refresh();
		}
		
		//Sau khi them constants
		public static void const1_OnReturn(object sender, EventArgs e)
		{
			// Restores the edit state saved in On13 before the constant token is appended.
			Status.Edit = Edit;
			
			Const const1 = (Const) sender;
			DymMemoryMat.addInputString(const1.stResult);
			outScreenMat.refresh();
		}

		//=============40
		public static void On40()
		{
			// Does nothing while Status.On is false. Shift toggles STO and clears RCL, while a
			// plain press clears STO and toggles RCL, so this method never leaves both set. A
			// pending alpha is only cancelled.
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

		//=============53
		public static void On53()
		{
			// Shift toggles insert mode, alpha is only cancelled, and a plain press removes a
			// token through DymMemoryMat.removeInputString.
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
			else DymMemoryMat.removeInputString();
		}

		//===============54
		public static void On54()
		{
			// Clears the current entry and shows a zero result. A pending alpha is only cancelled
			// and returns early. With shift, Status.On is also set false, yet the rest of the
			// method still runs, so the input is emptied and zero drawn as well.
			if (!Status.On) return;
			if( Status.alpha )
			{
				Status.alpha = false;
				return;
			}

			if( Status.shift )
			{
				Status.shift = false;
				Status.On = false;
				ScreenMat.inputScreenMat.reNew();
			}

			// Forces edit mode so the emptied buffer takes the next keys as a new expression.
			if(!Status.Edit) Status.Edit = true;

			DymMemoryMat.totalInput = 0;
			DymMemoryMat.posInput = 0;
			ScreenMat.inputScreenMat.reNew();
			
			outScreenMat.Draw(Fraction.num0);
		}
		
		//==============EQ(84)
		public static void On84()
		{
			// Evaluates the token buffer, but only while Status.On and Status.Edit are both set.
			// Outside edit mode a pending shift is consumed and nothing else happens. In edit mode
			// a pending alpha or shift blocks evaluation.
			if (!Status.On) return;
			if (!Status.Edit && Status.shift)
			{
				Status.shift = false;
				return;
			}
			if (!Status.Edit) return;
			if (Status.alpha || Status.shift) return;
			try
			{
				// A clear command chosen from the CLR menu is carried out by OnCLR instead of
				// being evaluated, and the method returns before the final reset.
				if(Eval.findCLR(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput))
				{
					OnCLR(DymMemoryMat.inputStringMat[0]);
					return;
				}

				// When AddAfter.Check accepts the buffer, an "(Ans)" token is appended to the end
				// of the expression before it is evaluated.
				if(AddAfter.Check(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput) )
				{
					DymMemoryMat.addInputString("(Ans)");
				}

				// EvalEqual's result picks the display. When its n field is 1 the result is drawn
				// on the output screen. Otherwise a MatrixViewMenu opened with argument 3 takes
				// over the keys and matrixViewMenu_OnReturn continues. Both paths start a new
				// workspace and then fall through to the reset at the end of this method.
				if(Eval.EvalEqual(DymMemoryMat.inputStringMat, DymMemoryMat.totalInput).n == 1)
				{
					outScreenMat.Draw();
					DymMemoryMat.newWorkSpace();
				}
				else
				{
					// Saved so matrixViewMenu_OnReturn can restore it. The reset below sets
					// Status.Edit false before that menu returns.
					Edit = Status.Edit;
					// The line joins the history before the viewer draws the marks of MatAns11.
					DymMemoryMat.newWorkSpace();
					
					MatrixViewMenu mtr1  = new MatrixViewMenu(Screen.ClickHandler, 3);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtr1.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtr1.OnReturn += new EventHandler(matrixViewMenu_OnReturn);
				}
			}
			catch(MathError)
			{
				// Each error type opens a MsgBox of the matching kind and returns early. This
				// skips the reset below, so the failed expression stays in the buffer with the
				// counters untouched, and msg_OnReturn_84 decides what happens next.
				MsgBox msg = new MsgBox(Screen.ClickHandler,MsgType.MathError,false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				msg.OnReturn += new EventHandler(msg_OnReturn_84);
				return;
			}
			catch(SyntaxError)
			{
				MsgBox msg = new MsgBox(Screen.ClickHandler,MsgType.SyntaxError,false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				msg.OnReturn += new EventHandler(msg_OnReturn_84);
				return;
			}
			catch(DimError)
			{
				MsgBox msg = new MsgBox(Screen.ClickHandler,MsgType.DimError,false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				msg.OnReturn += new EventHandler(msg_OnReturn_84);
				return;
			}
			catch(OverflowException)
			{
				// An arithmetic overflow is reported with the same math-error box as MathError.
				MsgBox msg = new MsgBox(Screen.ClickHandler,MsgType.MathError,false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				msg.OnReturn += new EventHandler(msg_OnReturn_84);
				return;
			}
			catch
			{
				// Any other exception is reported as a syntax error, so no exception leaves this
				// method.
				MsgBox msg = new MsgBox(Screen.ClickHandler,MsgType.SyntaxError,false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				msg.OnReturn += new EventHandler(msg_OnReturn_84);
				return;
			}

			
			// Reached only after a successful evaluation. The counters are zeroed and edit mode
			// ends, so changeButtonToString gives the next postfix key an "(Ans)" token in front
			// of its operator.
			DymMemoryMat.totalInput = 0;
			DymMemoryMat.posInput = 0;
			
			Status.Edit = false;
		}

		/// <summary>
		/// Only result 0 is acted on: the entry is cleared, the input array view redrawn and zero
		/// shown. Every result first restores the edit state that On84 saved before its reset.
		/// </summary>
		static void matrixViewMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixViewMenu mtr1 = (MatrixViewMenu) sender;
			Status.Edit = Edit;
			
			switch(mtr1.result)
			{
				case 0:
					On54();
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.Draw(Fraction.num0);
					break;
			}
		}

		/// <summary>
		/// Result 1 clears the entry through On54. Results 2 and 3 turn edit mode back on and
		/// redraw both input views and the output, so the expression kept by On84 can be edited.
		/// Other results do nothing.
		/// </summary>
		public static void msg_OnReturn_84(object sender, EventArgs e)
		{
			MsgBox newMsgBox = (MsgBox)sender;
			switch(newMsgBox.result)
			{
				case 1:
					On54();
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					break;
				
				case 2:
				case 3:
					Status.Edit = true;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.Draw(Fraction.num0);
					break;
			}
		}
		
		/// <summary>
		/// Opens the first matrix menu. ButtonClick reaches it through shift with key 60, and
		/// matrixEditMenu_OnReturn reaches it with result 1.
		/// </summary>
		public static void OnMatrixMenu()
		{
			Edit = Status.Edit;
			
			MatrixMenu1 mtrMenu1 = new MatrixMenu1(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(mtrMenu1.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			mtrMenu1.OnReturn += new EventHandler(matrixMenu1_OnReturn);
		}
		
		/// <summary>
		/// Result 0 clears. Results 11 and 12 both open a MatrixDimMenu but attach different return
		/// handlers: one leads to resizing a matrix, the other to editing an existing one. Result
		/// 13 opens MatrixChooseView, and 21 and 22 append the "[det]" and "[trn]" function tokens.
		/// </summary>
		public static	void matrixMenu1_OnReturn(object sender, EventArgs e)
		{
			MatrixMenu1 mtrMenu1 = (MatrixMenu1)sender;
			Status.Edit = Edit;
			
			switch(mtrMenu1.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				
				case 11:
					Edit = Status.Edit;
					MatrixDimMenu mtrDimMenu = new MatrixDimMenu(Screen.ClickHandler);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtrDimMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtrDimMenu.OnReturn += new EventHandler(matrixDimMenu_OnReturn);
					break;
				
				case 12:
					Edit = Status.Edit;
					MatrixDimMenu mtrChooseMenu = new MatrixDimMenu(Screen.ClickHandler);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtrChooseMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtrChooseMenu.OnReturn += new EventHandler(matrixChooseMenu_OnReturn);
					break;
				
				case 13:
					Edit = Status.Edit;
					MatrixChooseView mtrChooseView = new MatrixChooseView(Screen.ClickHandler);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtrChooseView.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtrChooseView.OnReturn += new EventHandler(matrixChooseView_OnReturn);
					break;
				
				//Matrix function
				case 21:
					DymMemoryMat.addInputString("[det]");
					outScreenMat.refresh();
					break;
				
				case 22:
					DymMemoryMat.addInputString("[trn]");
					outScreenMat.refresh();
					break;
			}
		}

		/// <summary>
		/// Non-zero results are offset by 11, so 11 to 14 insert "MATA" to "MATD"; for example,
		/// result 13 gives i = 2 and "MATC". Any other value leaves st empty and still passes it to
		/// addInputString.
		/// </summary>
		static void matrixChooseView_OnReturn(object sender, EventArgs e)
		{
			MatrixChooseView mtrChooseView = (MatrixChooseView)sender;
			Status.Edit = Edit;
			
			if(mtrChooseView.result == 0)
			{
				On54();
				outScreenMat.Draw(Fraction.num0);
			}
			else
			{
				int i = mtrChooseView.result - 11;
				string st = "";
				switch(i)
				{
					case 0:
						st = "MATA";
						break;
						
					case 1:
						st = "MATB";
						break;
						
					case 2:
						st = "MATC";
						break;
					
					case 3:
						st = "MATD";
						break;
				}
				DymMemoryMat.addInputString(st);
				outScreenMat.refresh();
			}
		}
		
		/// <summary>
		/// Maps the result to a matrix index by subtracting 11, so 12 selects index 1. The matrix
		/// is fetched through PopMatrix before anything else, and a Dimension below 11 opens a
		/// DimError box that returns through msg_OnReturn_84. Otherwise the chosen matrix opens in
		/// MatrixEditMenu.
		/// </summary>
		static void matrixChooseMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixDimMenu mtrChooseMenu = (MatrixDimMenu)sender;
			Status.Edit = Edit;
			
			int i = mtrChooseMenu.result - 11;

			if(StaMemoryMat.PopMatrix(i).Dimension < 11)
			{
				MsgBox msg = new MsgBox(Screen.ClickHandler, MsgType.DimError, false);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				msg.OnReturn += new EventHandler(msg_OnReturn_84);
			}
			else
			{
				switch(mtrChooseMenu.result)
				{
					case 0:
						On54();
						outScreenMat.Draw(Fraction.num0);
						break;
					
					default:
						MatrixEditMenu mtrEditMenu = new MatrixEditMenu(Screen.ClickHandler, mtrChooseMenu.result - 11);
						Form1.OnButtonClick -= Screen.ClickHandler;
						Screen.ClickHandler = new EventHandler(mtrEditMenu.ButtonClick);
						Form1.OnButtonClick += Screen.ClickHandler;
						mtrEditMenu.OnReturn += new EventHandler(matrixEditMenu_OnReturn);
						
						break;
				}
			}
		}
		
		/// <summary>
		/// Results 11, 12 and 13 select matrix IDs 0, 1 and 2 for MatrixDimensionMenu, and result 0
		/// clears. Any other value does nothing beyond restoring the edit state.
		/// </summary>
		static void matrixDimMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixDimMenu mtrDimMenu = (MatrixDimMenu)sender;
			Status.Edit = Edit;

			int mtrID = 0;
			MatrixDimensionMenu mtrDimensionMenu;
			switch(mtrDimMenu.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				
				case 11:
					Edit = Status.Edit;
					mtrID = 0;
					mtrDimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, mtrID);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtrDimensionMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtrDimensionMenu.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn);
					break;
				
				case 12:
					Edit = Status.Edit;
					mtrID = 1;
					mtrDimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, mtrID);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtrDimensionMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtrDimensionMenu.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn);
					break;
				
				case 13:
					Edit = Status.Edit;
					mtrID = 2;
					mtrDimensionMenu = new MatrixDimensionMenu(Screen.ClickHandler, mtrID);
					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new EventHandler(mtrDimensionMenu.ButtonClick);
					Form1.OnButtonClick += Screen.ClickHandler;
					mtrDimensionMenu.OnReturn += new EventHandler(matrixDimensionMenu_OnReturn);
					break;
			}
		}
		
		/// <summary>
		/// Result 0 returns into On54 before DimMatrix is reached, so no matrix is resized. Any
		/// other result resizes matrix MatrixID to the menu's hang and cot values and then opens
		/// MatrixEditMenu on that same ID.
		/// </summary>
		static void matrixDimensionMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixDimensionMenu mtrDimensionMenu = (MatrixDimensionMenu)sender;
			Status.Edit = Edit;
			
			switch(mtrDimensionMenu.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					return;
			}
			
			StaMemoryMat.DimMatrix(mtrDimensionMenu.MatrixID, mtrDimensionMenu.hang, mtrDimensionMenu.cot);
			
			MatrixEditMenu mtrEditMenu = new MatrixEditMenu(Screen.ClickHandler, mtrDimensionMenu.MatrixID);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(mtrEditMenu.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			mtrEditMenu.OnReturn += new EventHandler(matrixEditMenu_OnReturn);
		}
		
		/// <summary>
		/// Result 0 clears the entry and redraws both the input array view and a zero result.
		/// Result 1 goes back to the first matrix menu, which saves the edit state again.
		/// </summary>
		static void matrixEditMenu_OnReturn(object sender, EventArgs e)
		{
			MatrixEditMenu mtrEditMenu = (MatrixEditMenu)sender;
			
			switch(mtrEditMenu.result)
			{
				case 0:
					On54();
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.Draw(Fraction.num0);
					break;
				
				case 1:
					OnMatrixMenu();

					break;
			}
		}

		//=========XX
		public static void OnXX(int btnID)
		{
			// Handles every key not dispatched elsewhere. changeButtonToString fills result and
			// st, and they are appended in that order, so "(Ans)" lands before a postfix operator
			// such as "[x²]". Empty strings are skipped, and no evaluation happens here.
			string result = "";
			string st = "";
			changeButtonToString(btnID,ref result, ref st);
			if(result != "")
			{
				DymMemoryMat.addInputString(result);
			}
			if( st != "" )
			{
				DymMemoryMat.addInputString(st);
			}
		}

		//==========SHIFT
		public static void OnShift()
		{
			// Toggles shift and cancels alpha, while OnAlpha does the reverse, so these two
			// methods never leave alpha and shift both set.
			if (!Status.On) return;
			Status.shift = !Status.shift;
			if (Status.alpha) Status.alpha = false;
		}

		//=============ALPHA
		public static void OnAlpha()
		{
			if (!Status.On) return;
			Status.alpha = !Status.alpha;
			Status.shift = false;
		}

		//=============UP
		public static void OnUp()
		{
			if(StatusDisp) return;
			if (Status.Edit == true && DymMemoryMat.totalInput != 0) return;
		}		

		//=============DOWN
		public static void OnDown()
		{
			if(StatusDisp) return;
			if (Status.Edit == true && DymMemoryMat.posInput != 0) return;
		}

		//============LEFT
		public static void OnLeft()
		{
			if(StatusDisp) return;
			if (!Status.On) return;
			
			// Outside edit mode, pops the stored entry back into inputStringMat, totalInput and
			// StaMemoryMat.DisplayDo. The cursor goes after its last token and editing is turned
			// on.
			if (Status.Edit == false)
			{
				Matrix tmpM = Matrix.num0;
				DymMemoryMat.inputArrayMat.pop(ref DymMemoryMat.inputStringMat,ref tmpM,ref DymMemoryMat.totalInput, ref StaMemoryMat.DisplayDo);
				DymMemoryMat.posInput = DymMemoryMat.totalInput;
				ScreenMat.inputScreenMat.posCursor = ScreenMat.inputScreenMat.n;
				ScreenMat.inputScreenMat.refreshAdd();
				Status.Edit = true;
				// With Configure.Eng set, these calls run in edit mode. From the end of an entry
				// of at least one token they step left and then right, ending where they began.
				if(Config.Configure.Eng)
				{
					OnLeft();
					OnRight();
				}
			}
			else
			{
				// In edit mode the cursor moves one token left and stops at position 0.
				if (DymMemoryMat.posInput > 0)
				{
					DymMemoryMat.posInput--;
					ScreenMat.inputScreenMat.moveLeft();
				}
			}
		}

		//============RIGHT
		public static void OnRight()
		{
			if(StatusDisp) return;
			if (!Status.On) return;

			// Performs the same pop as OnLeft, but the cursor goes to the start. Under
			// Configure.Eng the OnLeft call cannot move from 0, and OnRight then advances to 1
			// when totalInput is above 0.
			if (Status.Edit == false)
			{
				Matrix tmpM = Matrix.num0;
				DymMemoryMat.inputArrayMat.pop(ref DymMemoryMat.inputStringMat,ref tmpM,ref DymMemoryMat.totalInput, ref StaMemoryMat.DisplayDo);
				DymMemoryMat.posInput = 0;
				ScreenMat.inputScreenMat.posCursor = 0;
				ScreenMat.inputScreenMat.refreshAdd();
				Status.Edit = true;
				if(Config.Configure.Eng)
				{
					OnLeft();
					OnRight();
				}
			}
			else if (DymMemoryMat.posInput < DymMemoryMat.totalInput)
			{
				DymMemoryMat.posInput++;
				ScreenMat.inputScreenMat.moveRight();
			}
		}

		//==============ON
		public static void OnOn()
		{
			// Reset shift, alpha, hyp, rcl, sto
			if (Status.shift) Status.shift = false;
			if (Status.alpha) Status.alpha = false;
			if (Status.Hyp) Status.Hyp = false;
			if (Status.RCL) Status.RCL = false;
			if (Status.STO) Status.STO = false;

			// A fresh input array replaces the old one, and its OnChange is wired to the screen
			// before anything is drawn. The token buffer holds 79 slots and both counters start at
			// 0.
			DymMemoryMat.inputArrayMat = new InputArrayMat();
			DymMemoryMat.inputArrayMat.OnChange += new EventHandler(ScreenMat.inputArrayMat_OnChange);

			DymMemoryMat.inputStringMat = new string[79];

			DymMemoryMat.totalInput = 0;
			DymMemoryMat.posInput = 0;

			Status.Edit = true;
			
			ScreenMat.InitScreen();

			//Clear input
			ScreenMat.inputScreenMat.reNew();

			// The tick handler is removed before Init adds it back, so pressing ON again leaves it
			// attached once.
			ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
			Mat.Init();
		}

		//=================MODE
		public static void OnMode()
		{
			// Clears alpha, Hyp, RCL and STO but keeps shift until it is tested below. The Mat
			// panel is hidden and Configure.sleep runs while the menu is open; both return
			// handlers undo this with Configure.wakeup and showing matP.
			Status.alpha = false;
			Status.Hyp = false;
			Status.RCL = false;
			Status.STO = false;
			
			ScreenMat.matP.Visible = false;
			Configure.sleep();
			
			// Shift opens MatChooseCLR, whose choice is inserted as a token. Otherwise Mode1
			// opens, and its result codes are handled in SubModeOnReturn.
			if(Status.shift)
			{
				Status.shift = false;
				
				Edit = Status.Edit;
				MatChooseCLR cclr1 = new MatChooseCLR(Screen.ClickHandler);
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new EventHandler(cclr1.ButtonClick);
				Form1.OnButtonClick += Screen.ClickHandler;
				cclr1.OnReturn += new EventHandler(compChooseCLR_OnReturn);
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
		/// The clear choices are not carried out here. "[MCL]", "[Mode]" or "[All]" is appended,
		/// and a later On84 finds it with Eval.findCLR and passes it to OnCLR.
		/// </summary>
		static void compChooseCLR_OnReturn(object sender, EventArgs e)
		{
			ScreenMat.matP.Visible = true;
			Configure.wakeup();
			
			Status.Edit = Edit;
			
			MatChooseCLR cclr1 = (MatChooseCLR) sender;
			switch(cclr1.result)
			{
				case 0:
					On54();
					outScreenMat.Draw(Fraction.num0);
					break;
				
				case 11: //MCL
					DymMemoryMat.addInputString("[MCL]");
					outScreenMat.refresh();
					break;
				
				case 12: //Mode
					DymMemoryMat.addInputString("[Mode]");
					outScreenMat.refresh();
					break;
				
				case 13: //All
					DymMemoryMat.addInputString("[All]");
					outScreenMat.refresh();
					break;
			}
		}

		/// <summary>
		/// Wakes the configuration and hides the Mat panel. SubModeOnReturn calls this before
		/// switching to any other mode.
		/// </summary>
		public static void destroy()
		{	
			Config.Configure.wakeup();
			ScreenMat.matP.Visible = false;
		}

		/// <summary>
		/// Undoes the sleep and hiding done by OnMode before acting on the chosen code.
		/// </summary>
		public static void Mode1_OnReturn(object sender, EventArgs e)
		{
			Configure.wakeup();
			ScreenMat.matP.Visible = true;
			Mode1 mode1 = (Mode1) sender;
			SubModeOnReturn(mode1.result);
		}

		/// <summary>
		/// Acts on a Mode1 result code. 0 restores the edit state and redraws, 1 and 33 clear the
		/// entry, 41 to 43 set Configure.Mode to 1 to 3, and 51 to 53 and 610 to 641 only restore
		/// and redraw. Mode codes hand over to another mode: destroy, detach the Mat cursor tick,
		/// route keys to that mode's static ButtonClick, then build its screen, memory, input array
		/// and 79-slot buffer before calling its Init.
		/// </summary>
		public static void SubModeOnReturn(int result)
		{
			switch(result)
			{
				case 0:
					Status.Edit = Edit;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.refresh();
					return;
					
				case 1:
					On54();
					outScreenMat.Draw(Fraction.num0);
					return;
				
				case 11://COMP
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
					// Keys go straight to the other mode's ButtonClick after this. The Mat handler
					// must be removed first, or Mat would keep receiving every key as well.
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
					
					CoreComp.ScreenComp.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreComp.Comp.Init();
					return;
					
				case 12://CMPLX
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreCMPLX.ScreenCmplx.timerCursor.Tick -= new EventHandler(CoreComp.ScreenComp.timerCursor_Tick);
					CoreCMPLX.Cmplx.Init();
					return;
					
				case 21://SD
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreSD.ScreenSd.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreSD.Sd.Init();
					return;
					
				// All five codes use the same REG handover and differ only in the argument passed
				// to Reg.Init; for example, 223 passes 3.
				case 220:
				case 221:
				case 222:
				case 223:
				case 224://REG
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreREG.ScreenReg.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					// Codes 220-224 map to the regression sub-type 0-4.
					CoreREG.Reg.Init(result - 220);
					return;
					
				case 225://REG quadratic
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreREGQ.ScreenRegQ.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreREGQ.RegQ.Init();
					return;
					
				case 23://BASE
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreBase.ScreenBase.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreBase.Base.Init();
					return;
					
				case 312:
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreUnknown2.ScreenUnknown2.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreUnknown2.Unknown2.Init();
					return;
				
				case 313:
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreUnknown3.ScreenUnknown3.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreUnknown3.Unknown3.Init();
					return;
				
				case 322:
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreDegree2.ScreenDegree2.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreDegree2.Degree2.Init();
					return;
					
				case 323:
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreDegree3.ScreenDegree3.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreDegree3.Degree3.Init();
					return;
					
				// Stays in Mat: clears the entry, then draws 0 through OutScreen.Draw rather than
				// through outScreenMat.
				case 33:
					On54();
					OutScreen.Draw(0d);
					return;
				
				case 34://VCT
					destroy();
					ScreenMat.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					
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
					
					CoreVCT.ScreenVct.timerCursor.Tick -= new EventHandler(ScreenMat.timerCursor_Tick);
					CoreVCT.Vct.Init();
					return;
					
				// Sets Configure.Mode to 1, restores the saved edit state, then redraws both input
				// views and the output. Cases 42 and 43 do the same with 2 and 3.
				case 41:
					Configure.Mode = 1;
					Status.Edit = Edit;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.refresh();
					return;
					
				case 42:
					Configure.Mode = 2;
					Status.Edit = Edit;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.refresh();
					return;
					
				case 43:
					Configure.Mode = 3;
					Status.Edit = Edit;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.refresh();
					return;
				
				case 51:
				case 52:
				case 53:
					Status.Edit = Edit;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.refresh();
					return;
				
				// Like 51 to 53, these codes only restore the edit state and redraw, with no other
				// change here.
				case 610:
				case 611:
				case 620:
				case 621:
				case 630:
				case 631:
				case 640:
				case 641:
					Status.Edit = Mat.Edit;
					ScreenMat.inputScreenMat_OnChange(new object(), new EventArgs());
					ScreenMat.inputArrayMat_OnChange(new object(), new EventArgs());
					outScreenMat.refresh();
					return;
			}
		}

		/// <summary>
		/// Translates a key number into up to two tokens. Modifiers are tested in the order shift,
		/// alpha, RCL, STO, and only the first one set is used and cleared. Outside edit mode,
		/// postfix keys return "(Ans)" in result and the operator in st. Some branches act
		/// directly: RCL keys call OnRCL, STO keys call OnMemory, and some draw on outScreenMat.
		/// Keys not listed give two empty strings.
		/// </summary>
		public static void changeButtonToString(int btnID, ref string result, ref string st)
		{
			// Both outputs are reset first, so any branch that sets nothing yields no input.
			result = "";
			st = "";
			
			
			switch(btnID)
			{
				// With alpha, key 10 inserts "(=)". The other branches only clear a modifier and
				// produce nothing.
				case 10:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
							result = "(=)";
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
						}
					else if(Status.STO)
						{
							Status.STO = false;
						}
					else
						{
							result = "";
						}
					break;
				// Key 11 produces no token in any state; a pending modifier is just cleared.
				case 11:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
						}
					else if(Status.STO)
						{
							Status.STO = false;

						}
					else
						{
							break;
						}
					break;
				// Key 12 gives "[!]" with shift and "[^-1]" without. Outside edit mode each comes
				// with "(Ans)" in result, so it is applied to the last answer.
				case 12:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
							
							if(!Status.Edit)
							{
								result = "(Ans)";
								st = "[!]";
							}
							else
							{
								result = "[!]";
							}
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
						}
					else if(Status.STO)
						{
							Status.STO = false;
						}
					else
						{
							if(!Status.Edit)
							{
								result = "(Ans)";
								st = "[^-1]";
							}
							else
							{
								result = "[^-1]";
							}
						}
						
					break;
					
				case 20:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
							// Shift with key 20 in edit mode returns with shift already cleared
							// and nothing produced. Outside edit mode it calls DrawABCDC instead.
							if(Status.Edit) return;
							outScreenMat.DrawABCDC();
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
						}
					else if(Status.STO)
						{
							Status.STO = false;
						}
					else
						{
							// Plain key 20 inserts "[/]" while editing and otherwise calls
							// DrawThapPhanPhanSo.
							if(Status.Edit)
							{
								result = "[/]";
							}
							else
							{
								outScreenMat.DrawThapPhanPhanSo();
							}
						}
					break;
				
				// "[cuberoot]" and "[sqrt]" are never given an "(Ans)" token first, unlike the
				// postfix keys 12, 22 and 23.
				case 21:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
							result = "[cuberoot]";
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
						}
					else if(Status.STO)
						{
							Status.STO = false;
						}
					else
						{
							result = "[sqrt]";
						}
					break;
				
				case 22:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
							if(!Status.Edit)
							{
								result = "(Ans)";
								st = "[x³]";
							}
							else
							{
								result = "[x³]";
							}
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
							result = "";
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
							result = "";
						}
					else if(Status.STO)
						{
							Status.STO = false;
							result = "";
						}
					else
						{
							// Plain key 22 outside edit mode yields "(Ans)" then "[x²]", which
							// OnXX appends in that order. Shift does the same with "[x³]".
							if(!Status.Edit)
							{
								result = "(Ans)";
								st = "[x²]";
							}
							else
							{
								result = "[x²]";
							}
						}
					break;
				
				// Key 23 follows the key 22 pattern with "[root]" under shift and "[^]" without.
				case 23:
					if(Status.shift)//SHIFT
					{
						Status.shift = false;
						if(!Status.Edit)
						{
							result = "(Ans)";
							st = "[root]";
						}
						else
						{
							result = "[root]";
						}
					}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
							result = "";
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
							result = "";
						}
					else if(Status.STO)
						{
							Status.STO = false;
							result = "";
						}
					else
						{
							if(!Status.Edit)
							{
								result = "(Ans)";
								st = "[^]";
							}
							else
							{
								result = "[^]";
							}
						}
					break;
				
				case 24:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
							result = "[10^]";
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
							result = "";
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
							result = "";
						}
					else if(Status.STO)
						{
							Status.STO = false;
							result = "";
						}
					else
						{
							result = "[lg]";
						}
					break;
				
				// Shift gives "[e^]", alpha the constant "(e)", and a plain press "[ln]".
				case 25:
					if(Status.shift)//SHIFT
						{
							Status.shift = false;
							result = "[e^]";
						}
					else if(Status.alpha)//ALPHA
						{
							Status.alpha = false;
							result = "(e)";
						}
					else if(Status.RCL)
						{
							Status.RCL = false;
							result = "";
						}
					else if(Status.STO)
						{
							Status.STO = false;
							result = "";
						}
					else
						{
							result = "[ln]";
						}
					break;
				case 30:
					if(Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(A)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						// RCL with key 30 recalls A through OnRCL, which evaluates only outside
						// edit mode. result stays empty, so OnXX adds nothing more.
						OnRCL("(A)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						// STO with key 30 appends "[STO_A]" and evaluates through OnMemory. Keys
						// 31 to 35, 43, 44 and 45 follow the same pattern for B to F, X, Y and M.
						OnMemory("[STO_A]");
					}
					else
					{
						result = "-";
					}
					break;
				
				case 31:
					if(Status.shift)
					{
						Status.shift = false;
						// Key 31 gives "[degree]" with or without shift while editing. Outside
						// edit mode both branches call DrawDegreeThapPhan instead.
						if(Status.Edit)
						{
							result = "[degree]";
						}
						else
						{
							outScreenMat.DrawDegreeThapPhan();
							result = "";
						}
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(B)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(B)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						
						OnMemory("[STO_B]");
						result = "";
					}
					else
					{
						if(Status.Edit)
						{
						result = "[degree]";
						}
						else
						{
						outScreenMat.DrawDegreeThapPhan();
						result = "";
						}
					}
					break;
				
				// Key 32 yields a token only with alpha, "(C)", while RCL and STO act on C
				// directly.
				case 32:
					if(Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(C)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(C)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_C]");
					} 
					else
					{
						result = "";
					}
					break;
				
				case 33:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[arcsin]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(D)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(D)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_D]");
					}
					else
					{
						result = "[sin]";
					}
					break;
				
				case 34:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[arccos]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(E)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(E)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_E]");
					}
					else
					{
						result = "[cos]";
					}
					break;
				
				case 35:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[arctan]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(F)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(F)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_F]");
					}
					else
					{
						result = "[tan]";
					}
					break;
				
				// Only a plain press of key 42 inserts "("; any modifier is cleared without input.
				case 42:
					if(Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if(Status.alpha)				{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "(";
					}
					break;
				
				case 43:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[abs]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(X)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(X)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_X]");
					}
					else
					{
						result = ")";
					}
					break;
				
				case 44:
					if(Status.shift)
					{
						Status.shift = false;
						result = ";";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(Y)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(Y)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_Y]");
					}
					else
					{
						result = ",";
					}
					break;
				case 45:
					// Shift with key 45 calls StaMemory.memoryM directly, with no evaluation. The
					// plain press sends "[M+]" through OnMemory, which appends it and evaluates.
					if(Status.shift)
					{
						Status.shift = false;
						StaMemory.memoryM("[M-]");
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "(M)";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						OnRCL("(M)");
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
						OnMemory("[STO_M]");
					}
					else
					{
						result = "";
						OnMemory("[M+]");
					}
					break;
				
				// Digit keys 50 to 52, 60 to 62, 70 to 72 and 80 insert their digit only when no
				// modifier is pending. Otherwise the modifier is cleared and the press is dropped.
				case 50:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "7";
					}
					break;
				
				case 51:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "8";
					}
					break;
				
				case 52:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "9";
					}
					break;
				
				case 60:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "4";
					}
					break;
				
				case 61:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "5";
					}
					break;
				
				case 62:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "6";
					}
					break;
				
				case 63:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "[x]";
					}
					break;
				
				case 64:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result ="[:]";
					}
					break;
				case 70:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result ="1";
					}
					break;
				
				case 71:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "2";
					}
					break;
				
				case 72:
					if(Status.shift)
					{
						Status.shift = false;
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "3";
					}
					break;
				
				// Keys 63, 64, 73, 74, 81 and 82 insert their plain token, and some have a shifted
				// one such as "[Pol(]", "[Rec(]", "[Rand#]" or "(pi)". Alpha, RCL and STO only
				// cancel.
				case 73:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[Pol(]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "[+]";
					}
					break;
				case 74:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[Rec(]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "[-]";
					}
					break;
				
				case 80:
					if(Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					
					else
					{
						result = "0";
					}
					break;
				
				case 81:
					if(Status.shift)
					{
						Status.shift = false;
						result = "[Rand#]";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = ".";
					}
					break;
				
				case 82:
					if(Status.shift)
					{
						Status.shift = false;
						result = "(pi)";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "E";
					}
					break;
				case 83:
					if(Status.shift)
					{
						Status.shift = false;
						// Shift with key 83 opens the DRG menu, and a plain press inserts "(Ans)".
						OnDRG();
						result = "";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "(Ans)";
					}
					break;
				case 84:
					if(Status.shift)
					{
						Status.shift = false;
						result = "%";
					}
					else if(Status.alpha)
					{
						Status.alpha = false;
						result = "";
					}
					else if(Status.RCL)
					{
						Status.RCL = false;
						result = "";
					}
					else if(Status.STO)
					{
						Status.STO = false;
						result = "";
					}
					else
					{
						result = "";
					}
					break;
			}
		}
		
		//============MAIN
		public static void ButtonClick(object sender, EventArgs e)
		{
			// The sender is the key name as a string, and everything after its first character is
			// parsed as the key number. For example, a name whose tail is "84" runs On84. A
			// non-numeric tail makes Convert.ToInt32 throw a FormatException.
			string _btnName = (string)sender;

			string st = _btnName.Substring(1);
			int x = Convert.ToInt32(st);
			// Checked before the switch because shift with key 60 would otherwise reach
			// changeButtonToString, where it only clears shift.
			if( x == 60 && Status.shift) //60 = 6 COLUMN
			{
				Status.shift = false;
				OnMatrixMenu();
			}
			
			else
			{
				switch (x)
				{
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
					
					case 7:
						OnOn();
						break;

					case 13:
						On13();
						break;

					case 40:
						On40();
						break;

					// Keys without a dedicated handler become tokens through OnXX and
					// changeButtonToString.
					default:
						OnXX(x);
						break;
				}
			}
		}
	}
}
