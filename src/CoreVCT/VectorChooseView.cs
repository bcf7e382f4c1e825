using System;
using System.Collections.Generic;
using MIVIREX.DisplayScreen;
namespace MIVIREX.CoreVCT
{
	/// <summary>
	/// Vector selection menu; it swaps the click handler like VectorMenu2, and each key maps to a
	/// fixed result code (54 gives 0, 70/71/72 give 11/12/13, 60 gives 14).
	/// </summary>
	internal class VectorChooseView
	{
		public VectorChooseView(EventHandler handler)
		{
			this.previousHanlder = handler;
			Screen.timerCursor.Enabled = false;
			int[] output = new int[]
			{
				21,
				127,
				127,
				22,
				127,
				127,
				23,
				127,
				127,
				21,
				60,
				65
			};
			// This row has 12 entries, one more than the 11-cell output row below.
			Screen.DrawString(output, 12);
			output = new int[]
			{
				5,
				136,
				136,
				4,
				136,
				136,
				3,
				136,
				136,
				2,
				137
			};
			OutScreen.DrawString(output, 11);
		}

		public event EventHandler OnReturn
		{
			add
			{
				this.bx = (EventHandler)Delegate.Combine(this.bx, value);
			}
			remove
			{
				this.bx = (EventHandler)Delegate.Remove(this.bx, value);
			}
		}

		public void ButtonClick(object sender, EventArgs e)
		{
			// The key id after the first character must be numeric; unlisted keys are ignored and
			// leave the menu open.
			string str = (string)sender;
			string text = str.Substring(1);
			switch (Convert.ToInt32(text))
			{
			case 54:
				this.On54();
				return;
			case 60:
				this.On60();
				return;
			case 70:
				this.On70();
				return;
			case 71:
				this.On71();
				return;
			case 72:
				this.On72();
				break;
			default:
				return;
			}
		}

		public void returnResult(int returnResult)
		{
			this.result = returnResult;
			// The handler is removed before the saved one is reassigned and added, so the menu
			// stops receiving clicks once it returns.
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bx != null)
			{
				EventArgs e = new EventArgs();
				this.bx(this, e);
			}
		}

		public void On54()
		{
			this.result = 0;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bx != null)
			{
				EventArgs e = new EventArgs();
				this.bx(this, e);
			}
		}

		public void On60()
		{
			this.result = 14;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bx != null)
			{
				EventArgs e = new EventArgs();
				this.bx(this, e);
			}
		}

		public void On70()
		{
			this.result = 11;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bx != null)
			{
				EventArgs e = new EventArgs();
				this.bx(this, e);
			}
		}

		public void On71()
		{
			this.result = 12;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bx != null)
			{
				EventArgs e = new EventArgs();
				this.bx(this, e);
			}
		}

		public void On72()
		{
			this.result = 13;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bx != null)
			{
				EventArgs e = new EventArgs();
				this.bx(this, e);
			}
		}

		public int result;

		public EventHandler previousHanlder;

		private EventHandler bx;
	}
}
