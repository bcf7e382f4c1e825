using System;
using System.Windows.Forms;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.Exceptions;
using MIVIREX.Menu;
using MIVIREX.Memory;
using MIVIREX.ResMan;
using MIVIREX.CoreSD;
using MIVIREX.CoreSD.InternalProcess;

namespace MIVIREX.CoreSD
{
	/// <summary>
	/// Data-entry view for single-variable statistics. It walks a cursor over value/frequency pairs
	/// and evaluates typed expressions into the selected cell. While it is open it owns the form's
	/// button handler and gives it back to previousHanlder when it closes.
	/// </summary>
	public class SdView
	{
        /// <summary>
        /// Offset added to a mode-menu choice before it is stored in result, so menu choices start
        /// above the codes this view sets itself (0 and 1).
        /// </summary>
        public const int numberOfReturnResult = 2;

		/// <summary>
		/// Cursor over the cells: an even iStat is value number iStat/2 and an odd one is that
		/// value's frequency. The range is 0 to valueX.Count*2-1, so three values give 0..5.
		/// </summary>
		public int iStat;
		public Stat stat;
		public OutScreenSd outScreenSd;
		/// <summary>
		/// Exit code read by the OnReturn subscriber: 0 for a plain exit, 1 for the exit from
		/// button 45 with shift, and numberOfReturnResult plus the menu choice for a mode change.
		/// </summary>
		public int result;
        public bool isEdit;
		public event EventHandler OnReturn;
        /// <summary>
        /// Button handler that was active before this view took over. It is put back on every exit
        /// path.
        /// </summary>
        public EventHandler previousHanlder;

		/// <summary>
		/// isStart places the cursor on the first value. Otherwise it goes on the last frequency,
		/// which is Count*2-1. With an empty valueX that is -1, so the constructor expects at least
		/// one entry.
		/// </summary>
		public SdView(EventHandler handler,bool isStart)
		{
            previousHanlder = handler;
            isEdit = false;
			outScreenSd = Sd.outScreenSd;
			stat=Sd.stat;
			if (isStart) 
				iStat=0;
			else
                iStat=stat.valueX.Count*2-1;

            // The left and right arrows are hidden for the whole life of this view.
            ScreenSd.padLeftP.Visible = false;
            ScreenSd.padRightP.Visible = false;

			drawStatView();
		}
		/// <summary>
		/// Writes a two-digit row number into the label for rows past the ninth. i is zero-based
		/// and shown one-based, so row index 11 becomes 12 and writes 89+1 and 89+2. Frequency
		/// labels take slots 4-6 and value labels take slots 1-3, which match where drawStatView
		/// places the number.
		/// </summary>
		public void iStatEdit(bool isFreq, int i, ref int[] screen)
		{
			i++;
				if(isFreq==true)
				{
					screen[4]=89+i/10;
					screen[5]=89+i%10;
					screen[6]=110;
				}
				else
				{
					screen[1]=89+i/10;
					screen[2]=89+i%10;
					screen[3]=110;
				}
		}
		/// <summary>
		/// Redraws the label and stored number for the cell at iStat and resets the input buffer
		/// counters, so nothing typed carries over to the next cell.
		/// </summary>
		public void drawStatView()
		{
			Status.Edit=false;
			DymMemorySd.totalInput=0;
			DymMemorySd.posInput=0;
			int[] var;
			Fraction num;
			// An odd iStat selects the frequency of value iStat/2. For example, iStat 5 is the
			// frequency of value 2.
			if (iStat%2!=0)
			{
				 var=new int[]{26,64,51,63,0,110,127,127,127,127,127};
				 // For rows up to the ninth, a single digit 90+row fits in one slot. Larger rows
				 // are rewritten by iStatEdit just below.
				 var[4]=90+iStat/2;
				num=(Fraction)stat.freqX[iStat/2];
				if(iStat/2>8)
					iStatEdit(true,iStat/2,ref var);
			}
				else
				{
					var=new int[]{70,0,110,127,127,127,127,127,127,127,127};
					var[1]=90+iStat/2;
					num=(Fraction)stat.valueX[iStat/2];
					if(iStat/2>8)
						iStatEdit(false,iStat/2,ref var);
				}

			ScreenSd.DrawString(var,11);
			outScreenSd.Draw(num);

            // The arrows only show a direction that is not at an end. OnUp and OnDown still wrap
            // around anyway.
            ScreenSd.UpP.Visible = !(iStat == 0);
            ScreenSd.DownP.Visible = !(iStat == stat.valueX.Count * 2 - 1);
		}

        /// <summary>
        /// Inserts a recalled token and evaluates it at once into the current cell. An empty token
        /// does nothing.
        /// </summary>
        public void OnMemory(string token)
        {
            if (token == "") return;
            DymMemorySd.addInputString(token);
            On84();
        }

        /// <summary>
        /// Opens the constant picker. Edit saves the edit flag so const1_OnReturn can restore it
        /// after the picker has used the screen.
        /// </summary>
        public void On13()
        {
            Edit = Status.Edit;
            Const const1 = new Const(DisplayScreen.Screen.ClickHandler);
            // Handler swap: unsubscribe the current handler, build the picker's handler, then
            // subscribe it. The picker keeps the old handler so it can hand control back. Doing
            // these steps in another order would leave two handlers, or none, receiving clicks.
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(const1.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            const1.OnReturn += this.const1_OnReturn;
        }

        private bool Edit;

        /// <summary>
        /// Restores the saved edit flag before inserting, so the constant lands in the expression
        /// exactly as it was before the picker opened.
        /// </summary>
        public void const1_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            Const const1 = (Const)sender;
            DymMemorySd.addInputString(const1.stResult);
            outScreenSd.refresh();
        }

        /// <summary>
        /// Button 40 toggles RCL. With shift held it toggles STO instead. The two are kept mutually
        /// exclusive, and alpha only cancels itself.
        /// </summary>
        public void On40()
        {
            if (!Status.On) return;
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
            return;
        }
        /// <summary>
        /// Button 53 toggles insert mode under shift, cancels alpha, or otherwise deletes at the
        /// cursor.
        /// </summary>
        public void On53()
        {
            if (!Status.On) return;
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
                else DymMemorySd.removeInputString();
        }
        /// <summary>
        /// Closes the view, sets result to 0, restores the previous handler and raises OnReturn.
        /// With shift held it also turns the calculator off and clears the input screen first. Edit
        /// is forced on so the restored screen resumes in editing state.
        /// </summary>
        public void On54()
        {
            if (!Status.On) return;
            if (Status.alpha)
            {
                Status.alpha = false;
            }
            else
            {

                if (Status.shift)
                {
                    Status.shift = false;
                    Status.On = false;
                    ScreenSd.inputScreenSd.reNew();
                }

                if (!Status.Edit) Status.Edit = true;

                result = 0;

                // old screen
                Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
                Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                // The cursor timer is turned back on here because drawN switches it off while
                // drawing.
                DisplayScreen.Screen.timerCursor.Enabled = true;

                if (OnReturn != null)
                {
                    EventArgs ea = new EventArgs();
                    OnReturn(this, ea);
                }
            }
        }

        /// <summary>
        /// Shows the entry count n. The cursor timer is held off while drawing and turned back on
        /// afterwards.
        /// </summary>
        public void drawN()
        {
            Status.Edit = false;
            DisplayScreen.Screen.timerCursor.Enabled = false;
            int[] str = { 60, 110, 127, 127, 127, 127, 127, 127, 127, 127, 127 };
            //n
            ScreenSd.DrawString(str, 11);
            outScreenSd.Draw(stat.Count);
            DisplayScreen.Screen.timerCursor.Enabled = true;
        }
        /// <summary>
        /// Opens the statistics variable picker. The edit flag is saved for sdChooseVar_OnReturn,
        /// the same way On13 saves it.
        /// </summary>
        public void OnVar()
        {
            Edit = Status.Edit;
            SdChooseVar sdChooseVar = new SdChooseVar(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(sdChooseVar.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            sdChooseVar.OnReturn += sdChooseVar_OnReturn;
        }
        void sdChooseVar_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            SdChooseVar sdCV = (SdChooseVar)sender;

            // Result 0 means the picker was cancelled, which leaves this view entirely and shows
            // zero. Results 11-13 insert a token. Any other result changes nothing except the
            // restored edit flag.
            switch (sdCV.result)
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
        /// <summary>
        /// Opens the sum picker, with the same handler swap and edit-flag save as OnVar.
        /// </summary>
        public void OnSum()
        {
            Edit = Status.Edit;
            SdChooseSum sdChooseSum = new SdChooseSum(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(sdChooseSum.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            sdChooseSum.OnReturn += sdChooseSum_OnReturn;
        }
        void sdChooseSum_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            SdChooseSum sdCSum = (SdChooseSum)sender;

            // Follows the same result convention as the variable picker: 0 exits the view and
            // 11-13 insert a sum token.
            switch (sdCSum.result)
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
        /// <summary>
        /// Opens the angle-unit menu, with the same handler swap and edit-flag save as OnSum. 0
        /// exits the view and 11-13 insert the unit mark.
        /// </summary>
        public void OnDRG()
        {
            Edit = Status.Edit;
            DRG drg1 = new DRG(DisplayScreen.Screen.ClickHandler);
            Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
            DisplayScreen.Screen.ClickHandler = new EventHandler(drg1.ButtonClick);
            Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
            drg1.OnReturn += dRG_OnReturn;
        }
        void dRG_OnReturn(object sender, EventArgs e)
        {
            Status.Edit = Edit;
            DRG drg1 = (DRG)sender;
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
        /// <summary>
        /// Stores value in the cell under the cursor. Only values have the magnitude check:
        /// anything above 1e50 raises MathError before the list is touched, so the old value stays.
        /// Frequencies are stored unchecked.
        /// </summary>
        public void SaveValue(Fraction value)
		{
			if (iStat%2==0)
			{
				if (Math.Abs(value.Value)>1e50)
					throw new MathError();
				stat.valueX[iStat/2]=value;
			}
			else
			{
				stat.freqX[iStat/2]=value;
			}
		}
		/// <summary>
		/// Equals key. It evaluates the typed expression into the current cell, sets Ans, clears
		/// the buffer and redraws. If evaluation fails, nothing is stored and an error box takes
		/// over the buttons.
		/// </summary>
		public void On84()
		{
            if (!Status.On) return;
			// Outside edit mode, equals with shift only cancels shift. Outside edit mode without
			// shift it does nothing. In edit mode a pending alpha or shift also blocks evaluation.
			if (!Status.Edit && Status.shift)
			{
				Status.shift = false; 
				return;
			}

			if (!Status.Edit) return;
			if (Status.alpha || Status.shift)
			{	
				return;
			}

            Fraction value;
			try
			{
                // When AddAfter.Check is true, an (Ans) token is appended before evaluating, so an
                // expression ending in an operator uses the last answer as its operand.
                if (AddAfter.Check(DymMemorySd.inputStringSd, DymMemorySd.totalInput))
                {
                    DymMemorySd.addInputString("(Ans)");
                }
				value= Eval.EvalString(DymMemorySd.inputStringSd, DymMemorySd.totalInput);
				// Ans is updated before SaveValue. A value rejected by the 1e50 check has already
				// become Ans when the error box appears.
				StaMemorySd.Ans = value;
				SaveValue(value);
				// The buffer is reset only after a successful store. Every catch returns first,
				// which keeps the failing expression so the error box can offer to edit it.
				outScreenSd.Draw();
			}
			catch (MathError)
			{
				MsgBox msg=new MsgBox(DisplayScreen.Screen.ClickHandler,MsgType.MathError,false);
				Form1.OnButtonClick-=DisplayScreen.Screen.ClickHandler;
				DisplayScreen.Screen.ClickHandler=new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick+=DisplayScreen.Screen.ClickHandler;
				msg.OnReturn+=msg_OnReturn_84;
				return;
			}
			catch (SyntaxError)
			{
				MsgBox msg=new MsgBox(DisplayScreen.Screen.ClickHandler,MsgType.SyntaxError,false);
				Form1.OnButtonClick-=DisplayScreen.Screen.ClickHandler;
				DisplayScreen.Screen.ClickHandler=new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick+=DisplayScreen.Screen.ClickHandler;
				msg.OnReturn+=msg_OnReturn_84;
				return;
			}
			catch (OverflowException)
			{
				MsgBox msg=new MsgBox(DisplayScreen.Screen.ClickHandler,MsgType.MathError,false);
				Form1.OnButtonClick-=DisplayScreen.Screen.ClickHandler;
				DisplayScreen.Screen.ClickHandler=new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick+=DisplayScreen.Screen.ClickHandler;
				msg.OnReturn+=msg_OnReturn_84;
				return;
			}
			catch (Exception)
			{
				MsgBox msg=new MsgBox(DisplayScreen.Screen.ClickHandler,MsgType.SyntaxError,false);
				Form1.OnButtonClick-=DisplayScreen.Screen.ClickHandler;
				DisplayScreen.Screen.ClickHandler=new EventHandler(msg.ButtonClick);
				Form1.OnButtonClick+=DisplayScreen.Screen.ClickHandler;
				msg.OnReturn+=msg_OnReturn_84;
				return;
			}
			DymMemorySd.newWorkSpace();
			DymMemorySd.totalInput=0;
			DymMemorySd.posInput=0;
			Status.Edit=false;
			drawStatView();
		}
		/// <summary>
		/// Error box choices: 1 leaves the view through On54. 2 and 3 both return to editing the
		/// kept expression with zero shown as the result.
		/// </summary>
		public void msg_OnReturn_84(object sender, EventArgs e)
		{
			MsgBox msg=(MsgBox)sender;
			switch (msg.result)
			{		
				case 1:
					On54();
					ScreenSd.inputArraySd_OnChange(new object(),new EventArgs());
					break;
				case 2: 
					Status.Edit=true;
					ScreenSd.inputScreenSd_OnChange(new object(),new EventArgs());
					ScreenSd.inputArraySd_OnChange(new object(),new EventArgs());
					outScreenSd.Draw(Fraction.num0);
					break;
				case 3: 
					Status.Edit=true;
					ScreenSd.inputScreenSd_OnChange(new object(),new EventArgs());
					ScreenSd.inputArraySd_OnChange(new object(),new EventArgs());
					outScreenSd.Draw(Fraction.num0);
					
					break;
			}
		}
		/// <summary>
		/// Maps a keypad button to up to two tokens and appends them in order. The navigation
		/// arrows are hidden once typing starts, because OnUp and OnDown refuse to move while there
		/// is input.
		/// </summary>
		public void OnXX(int btnID)
		{
            string result = "";
            string st = "";
			this.changeButtonToString(btnID, ref result, ref st);
			if (result != "")
			{
                ScreenSd.DownP.Visible = false;
                ScreenSd.UpP.Visible = false;
                DymMemorySd.addInputString(result);
			}
            // st is the second token. It is set when a postfix operator is pressed outside edit
            // mode, so (Ans) is inserted first and then the operator.
            if (st != null && st != "")
            {
                ScreenSd.DownP.Visible = false;
                ScreenSd.UpP.Visible = false;
                DymMemorySd.addInputString(st);
            }
		}
		/// <summary>
		/// Shift and alpha are exclusive. Turning shift on or off also drops alpha.
		/// </summary>
		public void OnShift()
		{
			if (!Status.On) return;
			Status.shift=!Status.shift;
			if (Status.alpha) Status.alpha=false;
		}
		public void OnAlpha()
		{
			if (!Status.On) return;
			Status.alpha=!Status.alpha;
			Status.shift=false;
		}
		/// <summary>
		/// Moves to the previous cell with wrap-around. From 0 with three values, (0+6-1)%6 gives
		/// 5, the last frequency. Moving leaves edit mode, but only when the buffer is empty.
		/// </summary>
		public void OnUp()
		{
			if (Status.Edit && DymMemorySd.totalInput!=0) return;
			if(Status.Edit) Status.Edit=false;
			int max=stat.valueX.Count*2;
			iStat=(iStat+max-1)%max;
			drawStatView();
		}
		/// <summary>
		/// Moves to the next cell with wrap-around. From the last cell, (5+1)%6 gives 0.
		/// </summary>
		public void OnDown()
		{
			if (Status.Edit && DymMemorySd.totalInput!=0) return;
			if(Status.Edit) Status.Edit=false;
			int max=stat.valueX.Count*2;
			iStat=(iStat+1)%max;
			drawStatView();
		}
		/// <summary>
		/// Outside edit mode this recalls the last stored expression into the editor and puts the
		/// cursor at its end. In edit mode it moves the cursor one token left, stopping at 0.
		/// </summary>
		public void OnLeft()
		{
			if (!Status.On) return;
			if (!Status.Edit)
			{
				ScreenSd.inputScreenSd.reNew();
				Fraction result=Fraction.num0;
				string[] inputString=new string[79];
				int totalInput=0;
				// The first pop rebuilds the on-screen tokens from a scratch copy. The second pop
				// loads the same entry into the live buffer. Both pops read the same history
				// entry, so they have to stay in this order.
				DymMemorySd.inputArraySd.pop(ref inputString, ref result,ref totalInput, ref StaMemory.DisplayPS);
				// Scratch buffer for the screen codes of one token. Its 10 slots cap how long a
				// single converted token can be.
				int[] tmpNewString=new int[10];
				int lenTmpNewString=0;
				for (int i=0; i<totalInput;++i)
				{
					ConvertToScreen.convertToScreen(inputString[i],ref tmpNewString,ref lenTmpNewString);
					ScreenSd.inputScreenSd.add(tmpNewString,lenTmpNewString,false);
				}
				DymMemorySd.inputArraySd.pop(
					ref DymMemorySd.inputStringSd,
					ref result,
					ref DymMemorySd.totalInput, 
					ref StaMemorySd.DisplayDo);
				DymMemorySd.posInput=DymMemorySd.totalInput;
				ScreenSd.inputScreenSd.posCursor=ScreenSd.inputScreenSd.n;
				ScreenSd.inputScreenSd.refreshAdd();
				Status.Edit=true;
			}
			else
			{
				if (DymMemorySd.posInput>0)
				{
					--DymMemorySd.posInput;
					ScreenSd.inputScreenSd.moveLeft();
				}
			}
		}
		/// <summary>
		/// Same as OnLeft, except that the recalled expression opens with the cursor at the start.
		/// In edit mode it moves one token right, stopping at totalInput.
		/// </summary>
		public void OnRight()
		{
			if (!Status.On) return;
			if (!Status.Edit)
			{
				ScreenSd.inputScreenSd.reNew();
				Fraction result=Fraction.num0;
				string[] inputString=new string[79];
				int totalInput=0;
				DymMemorySd.inputArraySd.pop(ref inputString, ref result,ref totalInput, ref StaMemory.DisplayPS);
				int[] tmpNewString=new int[10];
				int lenTmpNewString=0;
				for (int i=0; i<totalInput;++i)
				{
					ConvertToScreen.convertToScreen(inputString[i],ref tmpNewString,ref lenTmpNewString);
					ScreenSd.inputScreenSd.add(tmpNewString,lenTmpNewString,false);
				}
				DymMemorySd.inputArraySd.pop(
					ref DymMemorySd.inputStringSd,
					ref result,
					ref DymMemorySd.totalInput, 
					ref StaMemorySd.DisplayDo);
				DymMemorySd.posInput=0;
				ScreenSd.inputScreenSd.posCursor=0;
				ScreenSd.inputScreenSd.refreshAdd();
				Status.Edit=true;
			}
			else
			{
				if (DymMemorySd.posInput<DymMemorySd.totalInput)
				{
					++DymMemorySd.posInput;
					ScreenSd.inputScreenSd.moveRight();
				}
			}
		}
		/// <summary>
		/// Opens the mode menu and saves the edit flag for SubModeOnReturn.
		/// </summary>
		public void OnMode()
		{
			Edit=Status.Edit;
			Mode1 mode1=new Mode1(DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick-=DisplayScreen.Screen.ClickHandler;
			DisplayScreen.Screen.ClickHandler=new EventHandler(mode1.ButtonClick);
			Form1.OnButtonClick+=DisplayScreen.Screen.ClickHandler;
			mode1.OnReturn+=Mode1_OnReturn;
		}

		public void Mode1_OnReturn(object sender, EventArgs e)
		{
			// Configure.wakeup runs before the choice is handled, whatever the user picked.
			Configure.wakeup();
			Mode1 m1=(Mode1)sender;
			SubModeOnReturn(m1.result);
		}
		/// <summary>
		/// Choice 0 cancels the menu and restores the saved edit state and screens. Any other
		/// choice closes this view with result set to numberOfReturnResult+choice, so choice 1
		/// gives 3.
		/// </summary>
		public void SubModeOnReturn(int result)
		{
			if (result ==0)
			{
				Status.Edit=Edit;
				ScreenSd.inputScreenSd_OnChange(new object(),new EventArgs());
				ScreenSd.inputArraySd_OnChange(new object(),new EventArgs());
				outScreenSd.refresh();
			}
			else
			{
				this.result=numberOfReturnResult+result;
				Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
				Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                DisplayScreen.Screen.timerCursor.Enabled = true;
                if (OnReturn != null)
	            {
	                EventArgs ea = new EventArgs();
	                OnReturn(this, ea);
	            }
			}
		}
		/// <summary>
		/// Translates a button into tokens. Each button checks modifiers in a fixed order: shift,
		/// alpha, RCL, STO, then plain. The first one set is consumed and decides the output, so
		/// only one modifier is cleared per press. Both outputs are reset first, so every branch
		/// that does not assign them yields nothing.
		/// </summary>
		public void changeButtonToString(int btnID, ref string result, ref string st)
		{
            result = "";
            st = "";
			switch (btnID)
			{
				case 10:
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
					}
					else if (Status.STO)
					{
						Status.STO = false;
					}
					else
						result = "";
					break;
				case 11:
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
					}
					else if (Status.STO)
					{
						Status.STO = false;
					}
					else
						result = "";
					break;
				case 12:
					if (Status.shift)
					{
						Status.shift = false;
						// Outside edit mode, a postfix operator starts a new expression from the
						// last answer, which is why (Ans) goes in result and the operator goes in
						// st.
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
                        st="[^-1]";
					}
					else
						result = "[^-1]"; 
					break;
				case 20:
					if (Status.shift)
					{
						Status.shift = false;
						// In edit mode, shift on this button only clears shift. Returning skips
						// the break, but result and st are already empty.
						if (Status.Edit) return;
						outScreenSd.DrawABCDC();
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
					if (Status.Edit)
					{
						result =  "[/]";
					}
					else
					{
						outScreenSd.DrawThapPhanPhanSo();
					}
					break;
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
                        st="[x²]";
					}
					else
						result = "[x²]";
					break;
				case 23:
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
					else result = "[lg]";
					break;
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
					else result = "[ln]";
					break;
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
					 else result = "-";
					break;
				case 31:
					if (Status.shift)
					{
						Status.shift = false;
						outScreenSd.DrawDegreeThapPhan();
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;result = "(B)";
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
					}
					else if (Status.Edit)
					{
						result =  "[degree]";
					}
					else
					{
						outScreenSd.DrawDegreeThapPhan();
						result = "";
					}
					break;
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
					else result = "";
					break;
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
					else result = "[sin]";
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
					else result = "[cos]";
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
					else result = "[tan]";
					break;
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
					else result = "(";
					break;
				case 43:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
					}
					else if(Status.alpha)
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
					
					else result = ")";
					break;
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
				case 45:
					// Shift on button 45 closes the view with exit code 1, going through the same
					// handler restore and OnReturn as On54.
					if (Status.shift)
					{
						Status.shift = false;
						this.result=1;
						Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
						Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;
                        DisplayScreen.Screen.timerCursor.Enabled = true;
                        if (OnReturn != null)
	                    {
	                        EventArgs ea = new EventArgs();
	                        OnReturn(this, ea);
	                    }
						result = "";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;result = "(M)";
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
					else result = "";
					break;
				case 50:
					if (Status.shift)
					{
						Status.shift = false;
						result = "<M>";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;result = "";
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
					else result = "7";
					break;
				case 51:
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
					else result = "8";
					break;
				case 52:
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
					else result = "9";
					break;
				case 60: 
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
					 else result = "4";
					break;
				case 61:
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
					else result = "5";
					break;
				case 62: 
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
					else result = "6";
					break;
				case 63:
					if (Status.shift)
					{
						Status.shift = false;
						result = "[P]";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "" ;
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
					 else result = "[x]";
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
					else result = "[:]";
					break;
				// Shift on 1 and 2 opens the sum and variable pickers. result stays empty, so OnXX
				// inserts nothing and the picker's own return inserts the token.
				case 70: 
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
                        this.OnSum();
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
					else result = "1";
					break;
				case 71:
					if (Status.shift)
					{
						Status.shift = false;
						result = "";
                        this.OnVar();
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
					else result = "2";
					break;
				case 72: 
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
					else result = "3";
					break;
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
					else result = "[+]";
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
					else result = "[-]";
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
					else result = "0";
					break;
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
					else result = ".";
					break;
				case 82: 
					if (Status.shift)
					{
						Status.shift = false;
						result = "(pi)";
					}
					else if (Status.alpha)
					{
						Status.alpha = false;
						result = "" ;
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
					else result = "E";
					break;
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
					 else result = "(Ans)";
					break;
				// Button 84 reaches this switch only when it is not routed to On84. ButtonClick
				// always sends 84 to On84, so this case only serves other callers.
				case 84: 
					if (Status.shift)
					{
						Status.shift=false;
						result = "%";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
						result = "";
					}
					else if (Status.RCL)
					{
						Status.RCL=false;
						result="";
					}
					else if (Status.STO)
					{
						Status.STO=false;
						result="";
					}
					else result = "";
					break;
			}
		}
		/// <summary>
		/// The sender is the button name, and everything after its first character is parsed as the
		/// button id. A non-numeric suffix throws FormatException. Ids not listed here go through
		/// the token mapping.
		/// </summary>
		public void ButtonClick(object sender, EventArgs e)
		{
			string str =(string)sender;
			string num=str.Substring(1);
			int btnID=Convert.ToInt32(num);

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
                case 13:
                    On13();
                    break;
                default:
                    OnXX(btnID);
                    break;
            }
		}
	}
}
