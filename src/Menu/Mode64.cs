using System;
using System.Windows.Forms;

namespace MIVIREX.Menu
{
	/// <summary>
	/// Decimal separator screen; Dot true reports 640 and false reports 641, so callers can tell
	/// the choice from the result alone.
	/// </summary>
	public class Mode64
	{
		public int result;
		public EventHandler previousHanlder;
		public event EventHandler OnReturn;

		public Mode64(EventHandler handler)
		{
			previousHanlder = handler;

			DisplayScreen.Screen.timerCursor.Enabled = false;
			
			int[] re1 = {24,61,66,127,23,61,59,59,47,127,127,127};
			DisplayScreen.Screen.DrawString(re1,12);

			int[] re2 = {136,136,136,136,136,3,136,136,136,2,137};
			DisplayScreen.OutScreen.DrawString(re2,11);
			// Only the left indicator is lit because only the left key (4) leads anywhere from
			// this screen.
			DisplayScreen.Screen.padRightP.Visible = false;
			DisplayScreen.Screen.padLeftP.Visible = true;
		}


		public void returnResult(int returnResult)
		{
			result = returnResult;

			Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
			DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

			DisplayScreen.Screen.timerCursor.Enabled = true;
			if(OnReturn!=null)
			{
				EventArgs e = new EventArgs();
				OnReturn(this,e);
			}
		}


		public void On54()
		{
			result = 1;

			Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
			DisplayScreen.Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

			DisplayScreen.Screen.timerCursor.Enabled = true;
			if(OnReturn!=null)
			{
				EventArgs e = new EventArgs();
				OnReturn(this,e);
			}
		}
		
		/// <summary>
		/// The setting changes before returnResult, so OnReturn listeners already see the new
		/// separator.
		/// </summary>
		public void On70()
		{
			Config.Configure.Dot = true;

			this.returnResult(640);
		}

		public void On71()
		{
			Config.Configure.Dot = false;

			this.returnResult(641);
		}

		/// <summary>
		/// Result 2 tells the caller to go back one screen; no setting is changed.
		/// </summary>
		public void OnLeft()
		{
			this.returnResult(2);
		}

		public void ButtonClick(Object sender,EventArgs e)
		{
			string tmp = (string)sender;
			string tmpString = tmp.Substring(1);
			int tmpInt = Convert.ToInt32(tmpString);
			switch(tmpInt)
			{
				case 70:On70();break;
				case 71:On71();break;
				case 54:On54();break;
				case 4:OnLeft();break;
				// Keys 5 and 6 are ignored here, so right and the other key do nothing on this
				// screen.
				case 5:
				case 6:
				default:break;
			}
		}

	}
}
