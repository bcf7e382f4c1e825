using System;
using MIVIREX.DisplayScreen;
using MIVIREX.Config;

namespace MIVIREX.Menu
{
	/// <summary>
	/// Splash message
	/// </summary>
	internal class SplashMsg
	{
		public int result;	//用户选择的结果
		public EventHandler previousHanlder;
		public event EventHandler OnReturn;

		/// <summary>
		/// The inner screen takes 12 codes and the outer screen 11, so shorter arrays are not
		/// accepted here.
		/// </summary>
		public SplashMsg(EventHandler handler, int[] iScreen, int[] oScreen)        
		{
			this.previousHanlder = handler;
			Screen.timerCursor.Enabled = false;
			Screen.DrawString(iScreen,12);
			OutScreen.DrawString(oScreen,11);
			OutScreen.DrawExp("");
		}

		public void InitHandle()
		{
			// The calculator pauses until any key is pressed; the caller must call this after
			// construction to start listening.
			Configure.sleep();
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(ButtonClick);
			Form1.OnButtonClick += Screen.ClickHandler;
		}

		public void OnXX(int ID)
		{
			// Any key ends the message, and its ID is reported as the result.
			result = ID;
			Form1.OnButtonClick -= Screen.ClickHandler;
			Screen.ClickHandler = new EventHandler(previousHanlder);
			Form1.OnButtonClick += Screen.ClickHandler;

			Screen.timerCursor.Enabled = true;
            Configure.wakeup();
			
			if(OnReturn != null)
			{
				EventArgs e = new EventArgs();
				OnReturn.Invoke(this, e);
			}
		}

		public void ButtonClick(Object sender, EventArgs e)
		{
			string senderStr = (string)sender;
			string subStr = senderStr.Substring(1);
			int buttonID = Convert.ToInt32(subStr);
			OnXX(buttonID);
		}
	}
}
