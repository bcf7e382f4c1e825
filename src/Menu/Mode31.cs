using System;
using System.Windows.Forms;


namespace MIVIREX.Menu
{
	/// <summary>
	/// Setup screen that takes over key input until an option is chosen, then hands input back to
	/// the handler it was given and raises OnReturn.
	/// </summary>
	public class Mode31
	{
		public int result;
		public EventHandler previousHanlder;
		public event EventHandler OnReturn;

		public Mode31(EventHandler handler)
		{
			previousHanlder = handler;

			DisplayScreen.Screen.timerCursor.Enabled = false;
			
			int[] re1 = {41,60,57,60,61,69,60,112,127,127,127};
			DisplayScreen.Screen.DrawString(re1,11);

			DisplayScreen.Screen.padRightP.Visible = true;
			int[] re2 = {136,136,136,136,136,4,136,136,3,136,137};
			DisplayScreen.OutScreen.DrawString(re2,11);
		}

		public void ButtonClick(Object sender,System.EventArgs e)
		{
			// Sender must be a string whose text after the first character is a decimal key
			// number; anything else makes Convert.ToInt32 throw.
			string tmp = (string)sender;
			string tmpString = tmp.Substring(1);
			int tmpInt = Convert.ToInt32(tmpString);
			switch(tmpInt)
			{
				case 71:On71();break;
				case 72:On72();break;
				case 54:On54();break;
				case 5:OnRight();break;

				default:break;
			}
		}

		public void On54()
		{
			result = 1;

			// The handler must be removed before ClickHandler is replaced, or the old delegate
			// stays subscribed and both screens get every key.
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
			result = 312;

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


		public void On72()
		{
			result = 313;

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
		/// Hands input to Mode32, passing this screen's handler so Mode32 returns keys here, not to
		/// the caller.
		/// </summary>
		public void OnRight()
		{
			DisplayScreen.Screen.padRightP.Visible = false;
			Mode32 mode32 = new Mode32(DisplayScreen.Screen.ClickHandler);
			Form1.OnButtonClick -= DisplayScreen.Screen.ClickHandler;
			DisplayScreen.Screen.ClickHandler = new EventHandler(mode32.ButtonClick);
			Form1.OnButtonClick += DisplayScreen.Screen.ClickHandler;

			// Subscribed after Mode32 is built, so nothing Mode32's constructor does can reach
			// this handler.
			mode32.OnReturn +=new EventHandler(mode32_OnReturn);
		}

		private void mode32_OnReturn(Object sender,System.EventArgs e)
		{
			Mode32 tmpMode32 = (Mode32)sender;
			// A result of 1 means Mode32 was left without a choice, so this screen redraws its
			// prompt and stays active; any other result closes this screen with Mode32's value.
			if(tmpMode32.result != 1)
				returnResult(tmpMode32.result);
			else
			{
				int[] re1 = {41,60,57,60,61,69,60,112,127,127,127};
				DisplayScreen.Screen.DrawString(re1,11);

				DisplayScreen.Screen.padRightP.Visible = true;
			}
		}

		public void returnResult(int returnResult)
		{
			// Set before OnReturn fires so listeners read the final value from the sender.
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
	}
}
