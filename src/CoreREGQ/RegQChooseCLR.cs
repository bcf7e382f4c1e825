using System;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreREGQ
{
	/// <summary>
	/// Choose CLR prompt
	/// </summary>
	internal class RegQChooseCLR
	{
		public int result;	//用户选择的结果
		public EventHandler previousHanlder;
		public event EventHandler OnReturn;

		/// <summary>
		/// Takes over the screen until a key is handled, then hands later key presses back to the
		/// given handler.
		/// </summary>
		public RegQChooseCLR(EventHandler handler)
		{
			this.previousHanlder = handler;

			Screen.timerCursor.Enabled = false;

			// Glyph codes for the prompt line; the count passed is the array's length.
			int[] sc1 = { 39, 49, 58, 127, 33, 61, 50, 51, 127, 21, 58, 58 };
			Screen.DrawString(sc1, sc1.Length);

			int[] outsc = { 136, 4, 136, 136, 136, 3, 136, 136, 136, 2, 137 };
			OutScreen.DrawString(outsc, outsc.Length);
		}

		public void ButtonClick(Object sender, EventArgs e)
		{
			// The sender is a key name string whose text after the first character is the numeric
			// key ID, for example a name ending in "70" gives 70. Any other sender type or a
			// non-numeric tail throws.
			string senderStr = (string)sender;
			string subStr = senderStr.Substring(1);
			int buttonID = Convert.ToInt32(subStr);

			// Keys not listed here are ignored and the prompt stays open.
			switch(buttonID)
			{
				case 70: On70(); break;
				case 71: On71(); break;
				case 72: On72(); break;

				case 54: On54(); break;
			}
		}

		public void returnResult(int returnResult)
		{
			result = returnResult;
			// Detach before replacing so the old handler is not left subscribed; then the previous
			// handler gets all later key presses.
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;

			// The cursor blink was stopped in the constructor and is restored on every exit path.
			Screen.timerCursor.Enabled = true;

			if(OnReturn != null)
			{
				EventArgs e = new EventArgs();
				OnReturn.Invoke(this, e);
			}

		}

		/// <summary>
		/// Leaving the prompt without a choice reports 0.
		/// </summary>
		public void On54()
		{
			result = 0;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;

			Screen.timerCursor.Enabled = true;

			if(OnReturn != null)
			{
				EventArgs e = new EventArgs();
				OnReturn.Invoke(this, e);
			}

		}

		public void On70()
		{
			// Keys 70, 71 and 72 report 11, 12 and 13.
			result = 11;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;

			Screen.timerCursor.Enabled = true;

			if(OnReturn != null)
			{
				EventArgs e = new EventArgs();
				OnReturn.Invoke(this, e);
			}
		}

		public void On71()
		{
			result = 12;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;

			Screen.timerCursor.Enabled = true;

			if(OnReturn != null)
			{
				EventArgs e = new EventArgs();
				OnReturn.Invoke(this, e);
			}
		}

		public void On72()
		{
			result = 13;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;

			Screen.timerCursor.Enabled = true;

			if(OnReturn != null)
			{
				EventArgs e = new EventArgs();
				OnReturn.Invoke(this, e);
			}
		}

	}


}
