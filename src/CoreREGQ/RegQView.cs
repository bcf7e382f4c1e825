namespace MIVIREX.CoreREGQ
{
	using System;
	using MIVIREX.DisplayScreen ;
	using MIVIREX.Config;
	using MIVIREX.Exceptions;
	using MIVIREX.ResMan;
	using MIVIREX.Memory;
	using MIVIREX.Menu;
	using MIVIREX.CoreREGQ.InternalProcess;

	/// <summary>
	/// Data-list view for regression mode. iStat picks the shown cell: row iStat/3, and iStat%3
	/// picks x (0), y (1) or freq (2). For example, iStat 7 is the y value of row 2.
	/// </summary>
	public class RegQView 
	{
		#region khai bao

		/// <summary>
		/// The OnReturn handlers read result. 0 comes from On54, 1 from shift+45, and 2+n from the
		/// mode menu.
		/// </summary>
		public const int numberOfReturnResult = 2;
		//RegQ
		public int iStat;
		public Stat stat;
		public OutScreenRegQ outScreenRegQ;
		public int result;
		//bien luu xem dang ket qua phep tinh vua thuc hien hay ko
		public bool isEdit;
		//con tro ham khi tro ve man hinh nao
		public System.EventHandler previousHanlder;
		public event System.EventHandler OnReturn;
		private bool Edit;
		#endregion
		/// <summary>
		/// When isStart is false the view opens on the last cell. With 4 rows that is 4*3-1 = 11,
		/// the freq of row 3. When isStart is true it opens on the x of row 0.
		/// </summary>
		public RegQView(System.EventHandler handler,bool isStart)
		{
			previousHanlder = handler;
			isEdit = false;
			outScreenRegQ = RegQ.outScreenRegQ;
			stat=RegQ.stat;
			if (isStart)
			{
				iStat=0;
			}
			else
			{
				// This assumes valueX has at least one row. With zero rows iStat becomes -1, and
				// drawStatView then indexes the list at a negative position.
				iStat=stat.valueX.Count*3-1;
			}
			ScreenRegQ.padLeftP.Visible = false;
			ScreenRegQ.padRightP.Visible = false;
			//Draw
			drawStatView();
		}

	
		
		/// <summary>
		/// Writes a two-digit 1-based row number into the label codes. i is made 1-based first. Row
		/// 9 gives i=10, so the codes are 89+1 and 89+0. The freq label keeps its number at slots
		/// 4-6 and x/y keep theirs at slots 1-3. Slot 3 or 6 gets the 110 code, which shifts one
		/// place right compared with the single-digit layout.
		/// </summary>
		public void iStatEdit(bool isFreq,int i,ref int[] screen)
		{
			i++;
			if(isFreq)
			{
				// 89+d matches the single-digit path, where 90+row equals 89+(row+1).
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
		/// Redraws the label and stored value of the current cell. Any typed input is dropped,
		/// because the counters are zeroed and Edit is cleared.
		/// </summary>
		public void drawStatView()
		{
			Status.Edit=false;
			DymMemoryRegQ.totalInput = 0;
			DymMemoryRegQ.posInput = 0;
			int [] screen;
			Fraction f;
			if(iStat%3==2)
			{
				screen=new int[]{26,64,51,63,0,110,127,127,127,127,127};
				// Single-digit row label, 1-based: row 0 gives 90 and row 8 gives 98. From row 9
				// on, iStatEdit overwrites it with two codes.
				screen[4]=90+iStat/3;//them so nho
				// The casts assume stat's lists hold Fraction values. If they don't, the cast
				// throws InvalidCastException.
				f=(Fraction)stat.freqXY[iStat/3];
				if(iStat/3>8)
				{
					iStatEdit(true,iStat/3,ref screen);
				}
			}
			else if(iStat%3==1)
			{
				screen=new int[]{71,0,110,127,127,127,127,127,127,127,127};
				screen[1]=90+iStat/3;//them so nho
				f=(Fraction)stat.valueY[iStat/3];
				if(iStat/3>8)
				{
					iStatEdit(false,iStat/3,ref screen);
				}
			}
			else
			{
				screen=new int[]{70,0,110,127,127,127,127,127,127,127,127};
				screen[1]=90+iStat/3;//them so nho
				f=(Fraction)stat.valueX[iStat/3];
				if(iStat/3>8)
				{
					iStatEdit(false,iStat/3,ref screen);
				}
			}
			ScreenRegQ.DrawString(screen,11);
			outScreenRegQ.Draw(f);

			// The up/down markers hide at the ends even though OnUp/OnDown wrap around.
			ScreenRegQ.UpP.Visible=!(iStat==0);
			ScreenRegQ.DownP.Visible=!(iStat==stat.valueX.Count*3-1);
		}
		
		/// <summary>
		/// Inserts a recalled memory token and evaluates at once, so the value is stored into the
		/// current cell. An empty token does nothing.
		/// </summary>
		public void OnMemory(string token)
		{
			if (token=="") return ;
			DymMemoryRegQ.addInputString(token );
			On84();
		}
		
		/// <summary>
		/// Opens the constant chooser. Edit is saved here and restored on return, because the
		/// chooser may change Status.Edit.
		/// </summary>
		public void On13()
		{
			Edit=Status.Edit;
			Const const1=new Const(Screen.ClickHandler);
			// Unsubscribe before replacing, so only one handler receives clicks. If the old one
			// stayed attached, both screens would react to each key.
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new System.EventHandler(const1.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			const1.OnReturn += new EventHandler(const1_OnReturn);
		}
		/// <summary>
		/// Restores the edit flag saved in On13, then appends the chosen constant text to the
		/// input.
		/// </summary>
		public void const1_OnReturn(object sender, EventArgs e)
		{
			Status.Edit=Edit;
			Const const1=(Const)sender;
			DymMemoryRegQ.addInputString(const1.stResult);
			outScreenRegQ.refresh ();
		}
		
		/// <summary>
		/// With shift this toggles STO and clears RCL. Without shift it toggles RCL and clears STO.
		/// Alpha only cancels itself.
		/// </summary>
		public void On40()
		{
			if (!Status.On ) return;
			if (Status.alpha)
			{
				Status.alpha=false;
			}
			else
			{
				if (Status.shift)
				{
					Status.shift=false;
					Status.STO=!Status.STO;
					Status.RCL=false;
				}
				else
				{
					Status.STO=false;
					Status.RCL=!Status.RCL;
				}
			}
		}
		
		/// <summary>
		/// Shift toggles insert mode. Plain press deletes input at the cursor.
		/// </summary>
		public void On53()
		{
			if (!Status.On ) return;
			if (Status.shift)
			{
				Status.Insert  = !Status.Insert;
				Status.shift=false;
			}
			else if (Status.alpha)
			{
				Status.alpha=false;
			}
			else DymMemoryRegQ.removeInputString();
		}
		
		/// <summary>
		/// Leaves the data list. Shift also turns the calculator off and clears the input screen
		/// before returning. Status.Edit is set true so the previous screen resumes in edit state.
		/// The previous click handler is put back before OnReturn fires, so the listener sees its
		/// own handler active.
		/// </summary>
		public void On54()
		{
			if (!Status.On ) return;
			if (Status.alpha)
			{
				Status.alpha=false;
			}
			else
			{
				if (Status.shift)
				{
					Status.shift=false;
					Status.On =false;
					ScreenRegQ.inputScreenRegQ.reNew();
				}
				if(!Status.Edit) Status.Edit=true;
				result=0;
				Form1.OnButtonClick -= Screen.ClickHandler;
				Screen.ClickHandler = new System.EventHandler(previousHanlder);
				Form1.OnButtonClick += Screen.ClickHandler;
				Screen.timerCursor.Enabled = true;
				if (OnReturn != null)
				{
					EventArgs e=new EventArgs();
					OnReturn(this,e);
				}

			}
		}
		
		public void drawN()
		{
			Status.Edit=false;
			// The cursor timer is paused while drawing so the cursor is not painted over the
			// label.
			Screen.timerCursor.Enabled  = false;
			int [] screen={60,110,127,127,127,127,127,127,127,127,127};
			ScreenRegQ.DrawString(screen,11);
			outScreenRegQ.Draw(stat.Count);
			Screen.timerCursor.Enabled = true;
		}

		#region km
		/// <summary>
		/// Opens the variable chooser. The edit flag is saved here and restored in
		/// sdChooseVar_OnReturn.
		/// </summary>
		public void OnVar()
		{
			Edit=Status.Edit;
			RegQChooseVar sdregqChooseVar=new RegQChooseVar(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new System.EventHandler(sdregqChooseVar.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			sdregqChooseVar.OnReturn += new EventHandler(sdChooseVar_OnReturn);
		}
		private void sdChooseVar_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			RegQChooseVar sdregqChooseVar=(RegQChooseVar)sender;
			 
			switch(sdregqChooseVar.result)
			{
				// 0 means the chooser asked to leave, so this view returns as On54 does and the
				// output shows 0.
				case 0:
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
				case 11:
					DymMemoryRegQ.addInputString("(MeanX)");
					outScreenRegQ.refresh ();
					break;
				case 12:
					DymMemoryRegQ.addInputString("(REG2X)");
					outScreenRegQ.refresh ();
					break;
				case 13:
					DymMemoryRegQ.addInputString("(REG3X)");
					outScreenRegQ.refresh ();
					break;
			}
		}

		//Sum

		
		public void OnSum()
		{
			Edit=Status.Edit;
			RegQChooseSum sdRegQChooseSum=new RegQChooseSum(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new System.EventHandler(sdRegQChooseSum.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			sdRegQChooseSum.OnReturn += new EventHandler(sdChooseSum_OnReturn);
		}
		private void sdChooseSum_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			RegQChooseSum sdRegQChooseSum=(RegQChooseSum)sender;
			 
			switch(sdRegQChooseSum.result)
			{
				case 0:
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
				case 11:
					DymMemoryRegQ.addInputString("(SumSquareX)");
					outScreenRegQ.refresh ();
					break;
				case 12:
					DymMemoryRegQ.addInputString("(SumX)");
					outScreenRegQ.refresh ();
					break;
				case 13:
					DymMemoryRegQ.addInputString("(n)");
					outScreenRegQ.refresh ();
					break;
			}
		}
		/// <summary>
		/// Opens the angle-unit menu as OnSum opens its menu: 0 leaves, 11-13 insert the unit mark.
		/// </summary>
		public void OnDRG()
		{
			Edit=Status.Edit;
			DRG drg1=new DRG(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new System.EventHandler(drg1.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			drg1.OnReturn += new EventHandler(dRG_OnReturn);
		}
		private void dRG_OnReturn(object sender, EventArgs e)
		{
			Status.Edit = Edit;
			DRG drg1=(DRG)sender;
			switch(drg1.result)
			{
				case 0:
					On54();
					outScreenRegQ.Draw(Fraction.num0);
					break;
				case 11:
					DymMemoryRegQ.addInputString("[fDeg]");
					outScreenRegQ.refresh ();
					break;
				case 12:
					DymMemoryRegQ.addInputString("[fRad]");
					outScreenRegQ.refresh ();
					break;
				case 13:
					DymMemoryRegQ.addInputString("[fGra]");
					outScreenRegQ.refresh ();
					break;
			}
		}

		#endregion

		#region On84
		/// <summary>
		/// Writes into the list chosen by iStat%3, at row iStat/3. The row must already exist,
		/// because this assigns by index and never adds.
		/// </summary>
		public void SaveValue(Fraction value)
		{
			if(iStat%3==0)
			{
				stat.valueX [iStat/3]=value;
			}
			else if(iStat%3==1)
			{
				stat.valueY[iStat/3]=value;
			}
			else
			{
				stat.freqXY[iStat/3]=value;
			}
		}
		/// <summary>
		/// Evaluates the typed expression and stores it in the current cell and in Ans. Shift
		/// outside edit only cancels shift. Alpha or shift inside edit does nothing. An empty edit
		/// state with no shift also returns early.
		/// </summary>
		public void On84()
		{
			if (!Status.On ) return;
			if (!Status.Edit && Status.shift )
			{
				Status.shift=false;
			}
			else
			{
				if (!Status.Edit ) return ;
				if (!Status.alpha && !Status.shift)
				{
					Fraction result;
					MsgBox sdMsgbox;
					try
					{
						// When Check is true, "(Ans)" is added to the input before evaluation.
						if(AddAfter.Check(DymMemoryRegQ.inputStringRegQ,DymMemoryRegQ.totalInput))
						{
							DymMemoryRegQ.addInputString("(Ans)");
						}
						result=Eval.EvalString(DymMemoryRegQ.inputStringRegQ,DymMemoryRegQ.totalInput);
						// Ans is updated before saving, so the next entry can refer to this value.
						StaMemoryRegQ.Ans=result;
						SaveValue(result);
						outScreenRegQ.Draw();
					}
					catch (MathError ){
						sdMsgbox=new MsgBox(Screen.ClickHandler,MsgType.MathError,false);
						Form1.OnButtonClick -= Screen.ClickHandler;
						Screen.ClickHandler = new System.EventHandler(sdMsgbox.ButtonClick);
						Form1.OnButtonClick += Screen.ClickHandler;
						sdMsgbox.OnReturn +=new EventHandler(msg_OnReturn_84);
						return;
					}
					catch (SyntaxError ){
						sdMsgbox=new MsgBox(Screen.ClickHandler,MsgType.SyntaxError,false);
						Form1.OnButtonClick -= Screen.ClickHandler;
						Screen.ClickHandler = new System.EventHandler(sdMsgbox.ButtonClick);
						Form1.OnButtonClick += Screen.ClickHandler;
						sdMsgbox.OnReturn +=new EventHandler(msg_OnReturn_84);
						return;
					}
					catch (OverflowException){
						sdMsgbox=new MsgBox(Screen.ClickHandler,MsgType.MathError,false);
						Form1.OnButtonClick -= Screen.ClickHandler;
						Screen.ClickHandler = new System.EventHandler(sdMsgbox.ButtonClick);
						Form1.OnButtonClick += Screen.ClickHandler;
						sdMsgbox.OnReturn +=new EventHandler(msg_OnReturn_84);
						return;
					}
					catch {
						sdMsgbox=new MsgBox(Screen.ClickHandler,MsgType.SyntaxError,false);
						Form1.OnButtonClick -= Screen.ClickHandler;
						Screen.ClickHandler = new System.EventHandler(sdMsgbox.ButtonClick);
						Form1.OnButtonClick += Screen.ClickHandler;
						sdMsgbox.OnReturn +=new EventHandler(msg_OnReturn_84);
						return;
					}
					// This is reached only after a successful evaluation. It clears the input and
					// redraws the stored cell.
					DymMemoryRegQ.newWorkSpace();
					DymMemoryRegQ.totalInput  = 0;
					DymMemoryRegQ.posInput = 0;
					Status.Edit = false;
					//Display
					drawStatView();
					
				}
			}
		}
		/// <summary>
		/// 1 leaves the data list. 2 and 3 re-enter edit mode with the kept input redrawn and the
		/// output showing 0.
		/// </summary>
		public void msg_OnReturn_84(object sender, EventArgs e)
		{
			MsgBox msg=(MsgBox)sender;
			switch(msg.result)
			{
				case 1:
					On54();
					ScreenRegQ.inputArrayRegQ_OnChange(new object (), new EventArgs());
					break;
				case 2:
				case 3:
					Status.Edit=true;
					ScreenRegQ.inputScreenRegQ_OnChange(new object(),new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new object(), new EventArgs());
					outScreenRegQ.Draw(Fraction.num0);
					break;
			}
		}
		#endregion
		//xu ly cac nut ngoai tru nut 84,53,54
		
		public void OnXX(int btnID)
		{
			string result="";
			string st="";
			//phan X
			changeButtonToString(btnID, ref result,ref st);
			if (result!="")
			{
				ScreenRegQ.DownP.Visible=false;
				ScreenRegQ.UpP.Visible=false;
				DymMemoryRegQ.addInputString(result );
			}
			if (st!="")
			{
				ScreenRegQ.DownP.Visible=false;
				ScreenRegQ.UpP.Visible=false;
				DymMemoryRegQ.addInputString(st);
			}
		}
		
		public void OnShift()
		{
			if (!Status.On ) return;
			Status.shift=!Status.shift;
			if (Status.alpha) Status.alpha=false;
		}
		
		public void OnAlpha()
		{
			if (!Status.On ) return;
			Status.alpha=!Status.alpha;
			Status.shift=false;
		}
		
		#region On Up/Down/Left/Right
		
		public void OnUp()
		{
			// Moving is refused while an edit has content, so typed input is not lost. The step
			// wraps: from cell 0 it goes to n-1. n is 0 with no rows, and % by 0 throws
			// DivideByZeroException.
			if (Status.Edit && DymMemoryRegQ.totalInput!=0) return;
			if(Status.Edit) Status.Edit=false;
			int n=stat.valueX.Count*3;
			iStat=(iStat+n-1)%n;
			drawStatView();
		}
		public void OnDown()
		{
			// As in OnUp, moving is refused while an edit has content.
			if (Status.Edit && DymMemoryRegQ.totalInput!=0) return;
			if(Status.Edit) Status.Edit=false;
			int n=stat.valueX.Count*3;
			iStat=(iStat+1)%n;
			drawStatView();
		}
		/// <summary>
		/// Outside edit, this recalls the last input into the editor with the cursor at the end.
		/// Inside edit it moves the cursor left, stopping at 0.
		/// </summary>
		public void OnLeft()
		{
			if (!Status.On ) return;
			if(!Status.Edit)
			{
				ScreenRegQ.inputScreenRegQ.reNew();
				Fraction f = Fraction.num0; string[] input = new string[79]; int max = 0;
				// pop is called twice: first into a local array for the display tokens, then into
				// the live input string and its length.
				DymMemoryRegQ.inputArrayRegQ.pop(ref input, ref f, ref max, ref StaMemory.DisplayPS);
				int[] screen = new int[10]; int i = 0;
				for (int k = 0; k < max; k++)
				{
					ConvertToScreen.convertToScreen(input[k], ref screen, ref i);
					ScreenRegQ.inputScreenRegQ.add(screen, i, false);
				}
				DymMemoryRegQ.inputArrayRegQ.pop(ref DymMemoryRegQ.inputStringRegQ, ref f, ref DymMemoryRegQ.totalInput , ref StaMemoryRegQ.DisplayDo);
				// The cursor is placed at the end, so posInput equals totalInput.
				DymMemoryRegQ.posInput = DymMemoryRegQ.totalInput ;
				ScreenRegQ.inputScreenRegQ.posCursor=ScreenRegQ.inputScreenRegQ.n;
				ScreenRegQ.inputScreenRegQ.refreshAdd();
				Status.Edit=true;
			}
			else if (DymMemoryRegQ.posInput>0)
			{
				DymMemoryRegQ.posInput--;
				ScreenRegQ.inputScreenRegQ.moveLeft();
			}
		}
		/// <summary>
		/// Same recall as OnLeft, but the cursor starts at position 0. Inside edit it moves right,
		/// stopping at totalInput.
		/// </summary>
		public void OnRight()
		{
			if (!Status.On ) return;
			if(!Status.Edit)
			{
				ScreenRegQ.inputScreenRegQ.reNew();
				Fraction f = Fraction.num0; string[] input = new string[79]; int max = 0;
				DymMemoryRegQ.inputArrayRegQ.pop(ref input, ref f, ref max, ref StaMemory.DisplayPS);
				int[] screen = new int[10]; int i = 0;
				for (int k = 0; k < max; k++)
				{
					ConvertToScreen.convertToScreen(input[k], ref screen, ref i);
					ScreenRegQ.inputScreenRegQ.add(screen, i, false);
				}
				DymMemoryRegQ.inputArrayRegQ.pop(ref DymMemoryRegQ.inputStringRegQ, ref f, ref DymMemoryRegQ.totalInput , ref StaMemoryRegQ.DisplayDo);
				DymMemoryRegQ.posInput=0;				
				ScreenRegQ.inputScreenRegQ.posCursor=0;					
				ScreenRegQ.inputScreenRegQ.refreshAdd();
				Status.Edit=true;
			}
			else if(DymMemoryRegQ.posInput<DymMemoryRegQ.totalInput )
			{
				DymMemoryRegQ.posInput ++;
				ScreenRegQ.inputScreenRegQ.moveRight();
			}
		}
		#endregion
		
		/// <summary>
		/// Opens the mode menu. The edit flag is saved for the case where the menu returns 0.
		/// </summary>
		public void OnMode()
		{
			Edit=Status.Edit;
			Mode1 sdmode1=new Mode1(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new System.EventHandler(sdmode1.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			sdmode1.OnReturn += new EventHandler(Mode1_OnReturn);
		}
		public void Mode1_OnReturn(object sender, EventArgs e)
		{
			// Configure.wakeup runs before the result is handled.
			Configure.wakeup();
			Mode1 mode1=(Mode1)sender;
			SubModeOnReturn(mode1.result);
		}
		/// <summary>
		/// 0 returns to this view and restores the edit state and screens. Any other value n leaves
		/// with result 2+n.
		/// </summary>
		public void SubModeOnReturn(int result)
		{
			switch(result)
			{
				case 0:
				{//menu setup
					Status.Edit=Edit;
					ScreenRegQ.inputScreenRegQ_OnChange(new Object (),new EventArgs());
					ScreenRegQ.inputArrayRegQ_OnChange(new Object (),new EventArgs());
					outScreenRegQ.refresh ();


					break;					
				}
				default:
				{//tro ve man hinh chinh
					this.result=2+result;
 					Form1.OnButtonClick -= Screen.ClickHandler;
					Screen.ClickHandler = new System.EventHandler(previousHanlder);
					Form1.OnButtonClick += Screen.ClickHandler;
					Screen.timerCursor.Enabled = true;
					if (OnReturn != null)
					{
						EventArgs e=new EventArgs();
						OnReturn(this,e);
					}
					break;
				}
			}
			return;
		}
		
		#region Chuyen 1 phim thanh string
		/// <summary>
		/// Maps a key id to input text, given the shift/alpha/RCL/STO state. result and st are
		/// appended in that order, so st follows result. Outside edit, postfix operators get
		/// "(Ans)" in front so they apply to the last answer. Each branch clears the mode flag it
		/// consumed, and one key press clears at most one flag.
		/// </summary>
		public void changeButtonToString(int btnID, ref string result,ref string st)
		{
			result="";
			st="";
			switch(btnID)
			{
		#region row 1
				// 10 row 1 col 0
				case 10:
				{
					if (Status.shift)
					{
						Status.shift=false;
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
						result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result = "";
					break;
				}
				// 11 row 1 col 1
				case 11 :
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="";
					break;
				}
				// 12 row 1 col 2
				case 12 : 
				{
					if (Status.shift)
					{
						Status.shift=false;
						if(!Status.Edit)
						{
							result="(Ans)";
							st="[!]";
						}
						else
							result="[!]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else if(!Status.Edit)
					{
						result="(Ans)";
						st="[^-1]";
					}
					else
					{
						result="[^-1]";
					}
					break;
				}
				// 13 row 1 col 3
				// 20 row 2 col 0
				case 20:
				{
					// Shift here only redraws the shown value outside edit. Inside edit, return
					// leaves result and st empty, so nothing is typed.
					if (Status.shift)
					{
						Status.shift=false;
						if(Status.Edit) return;
						outScreenRegQ.DrawABCDC();
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else if(Status.Edit)
					{
						result="[/]";
					}
					else
					{	
						outScreenRegQ.DrawThapPhanPhanSo();
					}
					break;
				}
				// 21 row 2 col 1
				case 21:
				{
					if (Status.shift)
					{
						Status.shift=false;result= "[cuberoot]" ;
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result= "[sqrt]" ;
					break;
				}
				// 22 row 2 col 2
				case 22: 
				{
					if (Status.shift)
					{
						Status.shift=false;
						if (!Status.Edit )
						{
							result = "(Ans)";
							st="[x³]";
						}
						else result= "[x³]"; 
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
						result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
						result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
						result="";
					}
					else if (!Status.Edit)
					{
						result = "(Ans)";
						st="[x²]";
					}
					else result = "[x²]";
					break;
				}
				// 23 row 2 col 3
				case 23:
				{
					if (Status.shift)
					{
						Status.shift=false;
						if (!Status.Edit)
						{
							result="(Ans)";
							st="[root]";
						}
						else result="[root]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
						result="";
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
					else if (!Status.Edit)
					{
						result="(Ans)";
						st="[^]";
					}
					else result="[^]";
					break;
				}
				// 24 row 2 col 4
				case 24:
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[10^]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;
						result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
						result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
						result="";
					}
					else result="[lg]";
					break;
				}
				// 25 row 2 col 5
				case 25:
				{
					if (Status.shift)
					{
						Status.shift=false;result="[e^]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;result="(e)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
						result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
						result="";
					}
					else result="[ln]";
					break;
				}
				// 30 row 3 col 0
				case 30:
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="(A)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(A)";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="-";
					break;
				}
				// 31 row 3 col 1
				case 31: 
				{
					if (Status.shift)
					{
						Status.shift=false;
						outScreenRegQ.DrawDegreeThapPhan();
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="(B)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(B)";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else if(Status.Edit)
					{
						result="[degree]";
					}
					else
					{
						outScreenRegQ.DrawDegreeThapPhan();
					}
					break;
				}
				// 32 row 3 col 2
				case 32 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="(C)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(C)";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="";
					break;
				}
				// 33 row 3 col 3
				case 33:
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[arcsin]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;result="(D)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(D)";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[sin]";
					break;
				}
				// 34 row 3 col 4
				case 34:
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[arccos]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;result="(E)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(E)";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[cos]";
					break;
				}
				// 35 row 3 col 5
				case 35 : 
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[arctan]";
					}
					else if (Status.alpha)
					{
						Status.alpha=false;result="(F)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(F)";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[tan]";
					break;
				}
				// 42 row 4 col 2
				case 42 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="(";
					break;
				}
				// 43 row 4 col 3
				case 43 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="(X)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(X)";
					}
					else if (Status.STO )
					{
						Status.STO =false;result="";
					}
					else result=")";
					break;
				}
				// 44 row 4 col 4
				case 44:
				{
					if (Status.shift)
					{
						Status.shift=false;result=";";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="(Y)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(Y)";
					}
					else if (Status.STO )
					{
						Status.STO =false;result="";
					}
					else result=",";
					break;
				}
				// 45 row 4 col 5
				case 45 : 
				{
					// Shift leaves the data list with result 1. result is still cleared
					// afterwards, so OnXX adds nothing after OnReturn has fired.
					if (Status.shift)
					{
						Status.shift=false;
						this.result=1;
						Form1.OnButtonClick -= Screen.ClickHandler;
						Screen.ClickHandler = new System.EventHandler(previousHanlder);
						Form1.OnButtonClick += Screen.ClickHandler;
						Screen.timerCursor.Enabled = true;
						if (OnReturn != null)
						{
							EventArgs e=new EventArgs();
							OnReturn(this,e);
						}
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="(M)";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="(M)";
					}
					else if (Status.STO )
					{
						Status.STO =false;result="";
					}
					else result="";
					break;
				}
				// 50 row 5 col 0
				case 50 :
				{
					if (Status.shift)
					{
						Status.shift=false;result="<M>";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;result="";
					}
					else result="7";
					break;
				}
				// 51 row 5 col 1
				case 51 :
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="8";
					break;
				}
				// 52 row 5 col 2
				case 52 :
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="9";
					break;
				}
				// 53 row 5 col 3
				// 54 row 5 col 4
				// 60 row 6 col 0
				case 60:
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="4";
					break;
				}
				// 61 row 6 col 1
				case 61 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="5";
					break;
				}
				// 62 row 6 col 2
				case 62 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="6";
					break;
				}
				// 63 row 6 col 3
				case 63 : 
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[P]";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[x]";
					break;
				}
				// 64 row 6 col 4
				case 64:
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[C]";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;
						result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;
						result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[:]";
					break;
				}
				// 70 row 7 col 0
				case 70 : 
				{
					// Shift opens the sum chooser. The chooser's text arrives later through
					// sdChooseSum_OnReturn, so nothing is typed now.
					if (Status.shift)
					{
						Status.shift=false;
						result="";
						OnSum();
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="1";
					break;
				}
				// 71 row 7 col 1
				case 71 : 
				{
					// Shift opens the variable chooser, and its text is also added on return.
					if (Status.shift)
					{
						Status.shift=false;result="";
						OnVar();
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="2";
					break;
				}
				// 72 row 7 col 2
				case 72 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="3";
					break;
				}
				// 73 row 7 col 3
				case 73 : 
				{
					if (Status.shift)
					{
						Status.shift=false;
						result = "[Pol(]";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[+]";
					break;
				}
				// 74 row 7 col 4
				case 74 : 
				{
					if (Status.shift)
					{
						Status.shift=false;
						result="[Rec(]";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="[-]";
					break;
				}
				// 80 row 8 col 0
				case 80 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="0";
					break;
				}
				// 81 row 8 col 1
				case 81:
				{
					if (Status.shift)
					{
						Status.shift=false;result="[Rand#]";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result=".";
					break;
				}
				// 82 row 8 col 2
				case 82 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="(pi)";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="E";
					break;
				}
				// 83 row 8 col 3
				case 83 : 
				{
					if (Status.shift)
					{
						Status.shift=false;
						//hien thi 1 submenu d/r/g
						OnDRG();
						result="";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="(Ans)";
					break;
				}
				// 84 row 8 col 4
				case 84 : 
				{
					if (Status.shift)
					{
						Status.shift=false;result="%";
					}
					else if(Status.alpha)
					{
						Status.alpha=false;result="";
					}
					else if (Status.RCL )
					{
						Status.RCL =false;result="";
					}
					else if (Status.STO )
					{
						Status.STO =false;
					}
					else result="";
					break;
				}
		#endregion
				}
		}
		#endregion
		#region ButtonClick
		/// <summary>
		/// sender is a string: one leading character, then the key number. A non-numeric rest makes
		/// Convert.ToInt32 throw FormatException. Numbers not listed below go to OnXX.
		/// </summary>
		public void ButtonClick(object sender,EventArgs e)
		{

			string nIndex=(string)sender;
			string sIndex=nIndex.Substring(1);
			int btnIndex=Convert.ToInt32(sIndex);
			switch(btnIndex)
			{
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
				//x=7,...12
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				{
					OnXX(btnIndex);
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
				case 84:
				{
					On84();
					break;
				}
				default:
				{
					OnXX(btnIndex);
					break;
				}
			}
		}
		#endregion
		
	}
}
