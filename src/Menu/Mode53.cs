using System;
using System.Windows.Forms;

namespace MIVIREX.Menu
{
	/// <summary>
	/// Display format screen; both choices report 53 and differ only in the DisplayInteger value
	/// they store.
	/// </summary>
	public class Mode53
	{
		public int result;
		public EventHandler previousHanlder;
		public event EventHandler OnReturn;

		public Mode53(EventHandler handler)
		{
			previousHanlder = handler;

			DisplayScreen.Screen.timerCursor.Enabled = false;

			int[] re1 = {34,61,64,59,127,90,182,91,112,127,127,127};
			DisplayScreen.Screen.DrawString(re1,12);

			int[] re2 = {136,136,136,136,136,136,136,136,136,136,137};
			DisplayScreen.OutScreen.DrawString(re2,11);
		}

		/// <summary>
		/// Result 1 means the screen was left without changing any setting.
		/// </summary>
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
		
		public void On70()
		{
			result = 53;
			DisplayScreen.Screen.fixP.Visible = true;
			// Setting and fix indicator are changed before input is restored and OnReturn fires,
			// so listeners see the new format.
			Config.Configure.DisplayInteger = 21;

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

		public void On71()
		{
			result = 53;
			DisplayScreen.Screen.fixP.Visible = true;
			Config.Configure.DisplayInteger = 22;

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
				// Key 6 is accepted but ignored, the same as any unlisted key.
				case 6:
				default:break;
			}
		}

	}
}
