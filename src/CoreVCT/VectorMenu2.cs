using System;
using System.Collections.Generic;
using MIVIREX.DisplayScreen;
namespace MIVIREX.CoreVCT
{
	/// <summary>
	/// Modal vector menu: while open it owns the screen's click handler and restores the previous
	/// one on exit, then raises OnReturn with the chosen code in result.
	/// </summary>
	internal class VectorMenu2
	{
		public VectorMenu2(EventHandler handler)
		{
			this.previousHanlder = handler;
			// The cursor blink is stopped while the menu is shown; every exit path turns it back
			// on.
			Screen.timerCursor.Enabled = false;
			int[] output = new int[]
			{
				24,
				61,
				66,
				127,
				127,
				127,
				127,
				127,
				127,
				127,
				127
			};
			Screen.DrawString(output, 11);
			ScreenVct.padLeftP.Visible = true;
			output = new int[]
			{
				136,
				136,
				136,
				136,
				136,
				136,
				136,
				136,
				136,
				2,
				137
			};
			// Both rows are exactly 11 glyph codes, matching the 11 digit cells drawn by
			// DrawString.
			OutScreen.DrawString(output, 11);
		}

		public event EventHandler OnReturn
		{
			add
			{
				this.bw = (EventHandler)Delegate.Combine(this.bw, value);
			}
			remove
			{
				this.bw = (EventHandler)Delegate.Remove(this.bw, value);
			}
		}

		public void ButtonClick(object sender, EventArgs e)
		{
			// Sender is a button id string whose first character is a prefix; the rest must parse
			// as an integer, or Convert.ToInt32 throws.
			string str = (string)sender;
			string text = str.Substring(1);
			switch (Convert.ToInt32(text))
			{
			case 54:
				this.On54();
				return;
			case 70:
				this.On70();
				return;
			case 4:
				this.OnLeft();
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Shared exit path: unhook the current handler before reinstalling the saved one, so a key
		/// press is never dispatched to both.
		/// </summary>
		public void returnResult(int returnResult)
		{
			this.result = returnResult;
			ScreenVct.padLeftP.Visible = false;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			// OnReturn may have no subscribers; result is still set for callers that read it
			// directly.
			if (this.bw != null)
			{
				EventArgs e = new EventArgs();
				this.bw(this, e);
			}
		}

		public void On54()
		{
			this.result = 0;
			ScreenVct.padLeftP.Visible = false;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bw != null)
			{
				EventArgs e = new EventArgs();
				this.bw(this, e);
			}
		}

		public void On70()
		{
			this.result = 21;
			ScreenVct.padLeftP.Visible = false;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(this.previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;
			Screen.timerCursor.Enabled = true;
			if (this.bw != null)
			{
				EventArgs e = new EventArgs();
				this.bw(this, e);
			}
		}

		public void OnLeft()
		{
			// Hides the left indicator via Screen before returnResult also hides it via ScreenVct.
			Screen.padLeftP.Visible = false;
			this.returnResult(1);
		}

		public int result;

		public EventHandler previousHanlder;

		private EventHandler bw;
	}
}
