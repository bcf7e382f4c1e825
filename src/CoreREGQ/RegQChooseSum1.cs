using System;


using MIVIREX.DisplayScreen;


namespace MIVIREX.CoreREGQ
{
	/// <summary>
	/// Menu page whose key presses select a result code. When a code is chosen, the previous click
	/// handler is restored and OnReturn is raised.
	/// </summary>
	internal class RegQChooseSum1
	{
		public int result;
		public EventHandler previousHanlder;
		public event EventHandler OnReturn;

		public RegQChooseSum1(EventHandler handler)
		{
			previousHanlder = handler;

			Screen.timerCursor.Enabled = false;
			
			int[] y = new int[]{178, 71, 121, 127, 178, 71, 127, 178, 70, 71, 127, 127, };
			Screen.DrawStringNotSafe(y, 12);
			
			Screen.padLeftP.Visible = Screen.padRightP.Visible = true;

			y = new int[]{136, 136, 004, 136, 136, 003, 136, 136, 136, 002, 137, }; 			
			OutScreen.DrawString(y, 11);

		}


		/// <summary>
		/// sender is the key name; its characters after the first parse to the key number.
		/// </summary>
		public void ButtonClick(object sender, EventArgs e)
		{
            string valueOut = (string)sender;
			string th = valueOut.Substring(1);
			
			switch (Convert.ToInt32(th))
			{
				case 70:  On70(); break;
				case 71:  On71(); break;

				case 72 : On72(); break;

				case 54 : On54(); break;

				case 4 : OnLeft(); break;
				case 5 : OnRight(); break;
					
			
				default:
				{
				} break;	
			}
		}


		/// <summary>
		/// Detaches this page from Form1.OnButtonClick, reattaches the handler it replaced,
		/// re-enables the cursor and reports result.
		/// </summary>
		public void returnResult(int returnResult)
		{
			result = returnResult;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			
			Screen.timerCursor.Enabled = true;
			if (OnReturn != null) 
			{
				EventArgs eventArgs = new EventArgs();
				OnReturn(this, eventArgs);
			}
		}

		
		public void On54()
		{
			result = 0;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			
			Screen.timerCursor.Enabled = true;
			if (OnReturn != null) 
			{
				EventArgs eventArgs = new EventArgs();
				OnReturn(this, eventArgs);
			}
		}

		public void On70()
		{
			result = 14;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			
			Screen.timerCursor.Enabled = true;
			if (OnReturn != null) 
			{
				EventArgs eventArgs = new EventArgs();
				OnReturn(this, eventArgs);
			}
		}

		public void On71()
		{
			result = 15;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			
			Screen.timerCursor.Enabled = true;
			if (OnReturn != null) 
			{
				EventArgs eventArgs = new EventArgs();
				OnReturn(this, eventArgs);
			}
		}

		public void On72()
		{
			result = 16;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			
			Screen.timerCursor.Enabled = true;
			if (OnReturn != null) 
			{
				EventArgs eventArgs = new EventArgs();
				OnReturn(this, eventArgs);
			}
		}

		/// <summary>
		/// Opens the next page, which takes over button clicks. This page waits for its OnReturn.
		/// </summary>
		public void OnRight()
		{
			Screen.padRightP.Visible = false;
			
			RegQChooseSum2 regQ = new RegQChooseSum2(Screen.ClickHandler);
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(regQ.ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
			regQ.OnReturn += new EventHandler(regQChooseSum2_OnReturn);
		}
		
		private void regQChooseSum2_OnReturn(object sender, EventArgs e)
		{	
			RegQChooseSum2 regQ = (RegQChooseSum2)sender;
			
			// The next page returning 1 means going back, so this page is drawn again; any other
			// code is passed up to the caller.
			if (regQ.result != 1) returnResult(regQ.result);
			else 
			{
				Screen.timerCursor.Enabled = false;
				int[] y = new int[]{178, 71, 121, 127, 178, 71, 127, 178, 70, 71, 127, 127, };
				Screen.DrawString(y, 12);
			
				Screen.padLeftP.Visible = Screen.padRightP.Visible = true;

				y = new int[]{136, 136, 004, 136, 136, 003, 136, 136, 136, 002, 137, }; 			
				OutScreen.DrawString(y, 11);

			}
		}
		
		/// <summary>
		/// Result 1 tells the caller to show its previous page again.
		/// </summary>
		public void OnLeft()
		{
			Screen.padLeftP.Visible = false;
			returnResult(1);
		}
	}
}
