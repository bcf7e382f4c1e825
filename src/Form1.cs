/*
 * A borderless calculator window that turns mouse clicks on picture-box keys into named button
 * events, and loads and saves the stored registers and a key log. Form1_Load wires the shared
 * static handler to CoreComp.Comp.ButtonClick, then initialises the resource, screen, memory,
 * config and input layers, loads saved memory and opens the log. Every key press, whether from a
 * normal key, the navigator pad or the large-screen connect, goes through buttonClickHandler with
 * the key's name string as sender. Closing the form saves both memories and closes the log writer,
 * which the click handlers need to be open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MIVIREX.Properties;

namespace MIVIREX
{
    public partial class Form1 : Form
    {
        #region OnButtonClick Event Handler
        /// <summary>
        /// Static, so one invocation list is shared by every Form1 instance; subscribers receive a
        /// control name string as sender, not the control itself.
        /// </summary>
        private static EventHandler buttonClickHandler;

        public static event EventHandler OnButtonClick
        {
            // Add and remove are synchronized so concurrent subscription changes do not lose a
            // delegate from the combined list.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { buttonClickHandler += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { buttonClickHandler -= value; }
        }
        #endregion

        #region Khai bao bien toan cuc
        /// <summary>
        /// Path of the log actually opened, either the working-directory file or the TEMP fallback;
        /// used to launch the viewer.
        /// </summary>
        private string logPath;
        private bool checkR = false;
        /// <summary>
        /// Opened only by loadLog at the end of Form1_Load and closed in Form1_FormClosing; the
        /// click handlers write to it without a null check.
        /// </summary>
        private System.IO.StreamWriter logWriter;
        #endregion       

        #region Loading
        /// <summary>
        /// Khoi tao cac lop tinh
        /// </summary>
        public Form1()
        {
            checkR = false;            
            // The splash is shown before the controls are built and stays up until Form1_Load
            // finishes.
            splash = new Splash();            
            splash.Show();
            
            InitializeComponent();            
        }
        #endregion
                
        private bool mLeftDown; //varible to store a value indicating if the left mouse is down
        private int mouseX;     //variable to store the X coordinate of the mouse
        private int mouseY;     //variable to store the Y coordinate of the mouse

        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mLeftDown = true;
                // The grab point is kept in form-relative coordinates so Form1_MouseMove can move
                // the window by the distance from it.
                mouseX = e.X;
                mouseY = e.Y;
            }
        }
        public EventHandler ClickHanlder;

        private Splash splash;
        
        #region Load
        private MIVIREX.LCD.LCD lcd;
        private void Form1_Load(object sender, EventArgs e)
        {
            ClickHanlder = new EventHandler(CoreComp.Comp.ButtonClick);
            buttonClickHandler += ClickHanlder;
            mLeftDown = false;
            
            ResMan.ResMan.Init();
            
            // Both display layers receive this form so they can reach its public digit and
            // indicator picture boxes.
            DisplayScreen.Screen.InitScreen(this);
            DisplayScreen.OutScreen.Init(this);
            
            //Memory
            Memory.Status.Init();
            Memory.DymMemory.Init();
            // Registers kept in Settings are loaded before the modes copy them.
            Memory.StaMemory.OnInit += new EventHandler(StaMemory_OnInit);
            Memory.StaMemory.OnSave += new EventHandler(StaMemory_OnSave);
            Memory.StaMemory.Init();
            Config.Configure.Init(this);            
            //Khoi tao cac commponent
            CoreComp.ScreenComp.InitScreen();
            CoreComp.InternalProcess.StaMemoryComp.Init();
            //InputArray            
            CoreComp.DymMemoryComp.inputArrayComp = new CoreComp.InputArrayComp();
            CoreComp.DymMemoryComp.inputArrayComp.OnChange += new EventHandler(CoreComp.ScreenComp.inputArrayComp_OnChange);
            // Seventy-nine slots hold the input tokens; the count and cursor position start at
            // zero for an empty input.
            CoreComp.DymMemoryComp.inputStringComp = new string[79];
            CoreComp.DymMemoryComp.totalInput = 0;
            CoreComp.DymMemoryComp.posInput = 0;
            Memory.Status.Edit = true; //Mac dinh la che do edit
            CoreComp.ScreenComp.inputScreenComp.reNew();
            CoreComp.Comp.Init();
            // Subscribed before loadMemoryFromFile so an exit request raised while loading can
            // still close the form.
            IO.SystemMemory.OnExit += new EventHandler(SystemMemory_OnExit);
            IO.SystemMemory.loadMemoryFromFile();
            // The log is opened last, so only key presses made after loading is complete are
            // recorded.
            loadLog();
            splash.Close();
        }

        void SystemMemory_OnExit(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        
        #region Load Log File
        void loadLog()
        {
            bool flagAppend = true;
            // Checked before opening, because opening in append mode creates the file; an existing
            // file gets a blank separator line below.
            if (!System.IO.File.Exists("dordario.log")) flagAppend = false;
            logPath = "dordario.log";
            try
            {
                logWriter = new System.IO.StreamWriter("dordario.log", true, System.Text.UTF8Encoding.UTF8);
            }
            catch
            {
                IDictionary idict = Environment.GetEnvironmentVariables();
                String apath = idict["TEMP"].ToString();
                // If the working directory cannot be written, the log goes to the folder named by
                // the TEMP environment variable instead.
                logWriter = new System.IO.StreamWriter(apath + "\\dordario.log", true, System.Text.UTF8Encoding.UTF8);
                logPath = apath + "\\dordario.log";
            }
            if (flagAppend) 
            { 
                logWriter.WriteLine();             
            }
            // hh is the 12-hour clock with no AM/PM marker, so a morning and an evening session
            // stamp the same way.
            string str = DateTime.Now.ToString("hh:mm dd/MM/yyyy");
            logWriter.WriteLine(str);
        }
        #endregion

        #region StaMemory
        void StaMemory_OnSave(object sender, EventArgs e)
        {
            // Registers A–F, X, Y and M map to indexes 0–8; StaMemory_OnInit reads the same order
            // back, so both lists must change together.
            Properties.Settings.Default.Memory[0] = Memory.StaMemory.A.ToString();
            Properties.Settings.Default.Memory[1] = Memory.StaMemory.B.ToString();
            Properties.Settings.Default.Memory[2] = Memory.StaMemory.C.ToString();
            Properties.Settings.Default.Memory[3] = Memory.StaMemory.D.ToString();
            Properties.Settings.Default.Memory[4] = Memory.StaMemory.E.ToString();
            Properties.Settings.Default.Memory[5] = Memory.StaMemory.F.ToString();
            Properties.Settings.Default.Memory[6] = Memory.StaMemory.X.ToString();
            Properties.Settings.Default.Memory[7] = Memory.StaMemory.Y.ToString();
            Properties.Settings.Default.Memory[8] = Memory.StaMemory.M.ToString();
            Properties.Settings.Default.Save();
        }
        void StaMemory_OnInit(object sender, EventArgs e)
        {
            // On first run the setting is absent, so nine "0" entries are created; a stored
            // collection with fewer than nine entries makes the indexing below throw.
            if (Properties.Settings.Default.Memory == null)
            {
                Properties.Settings.Default.Memory = new System.Collections.Specialized.StringCollection();
                Properties.Settings.Default.Memory.AddRange(new string[9] {"0", "0","0","0","0","0","0","0","0" });
            }
            Memory.StaMemory.A = Convert.ToDouble(Properties.Settings.Default.Memory[0]);
            Memory.StaMemory.B = Convert.ToDouble(Properties.Settings.Default.Memory[1]);
            Memory.StaMemory.C = Convert.ToDouble(Properties.Settings.Default.Memory[2]);
            Memory.StaMemory.D = Convert.ToDouble(Properties.Settings.Default.Memory[3]);
            Memory.StaMemory.E = Convert.ToDouble(Properties.Settings.Default.Memory[4]);
            Memory.StaMemory.F = Convert.ToDouble(Properties.Settings.Default.Memory[5]);
            Memory.StaMemory.X = Convert.ToDouble(Properties.Settings.Default.Memory[6]);
            Memory.StaMemory.Y = Convert.ToDouble(Properties.Settings.Default.Memory[7]);
            Memory.StaMemory.M = Convert.ToDouble(Properties.Settings.Default.Memory[8]);
        }
        #endregion

        #region Move Form
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {
            if (mLeftDown)
            {
                int atop = this.Location.X; //the left value of the form's current location
                int aleft = this.Location.Y; //the top value of the form's current location
                // Since the form itself moves, later e.X stays relative to the new position:
                // pressing at (10,20) and moving to (15,22) shifts the window by (5,2), keeping
                // the grip point under the cursor.
                this.Location = new Point(atop + e.X - mouseX, aleft + e.Y - mouseY); //move the form
            }
        }
        private void Form1_MouseLeave(object sender, System.EventArgs e)
        {
            mLeftDown = false; //reset the mouse button value
        }

        private void Form1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) mLeftDown = false;
        }
        #endregion

        #region Key Down
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            // The designer sets KeyPreview, so Escape reaches this handler even while a child
            // control has focus.
            if (e.KeyData == Keys.Escape) Close();
        }
        #endregion
                
        private void Button_MouseMove(object sender, MouseEventArgs e)
        {
            PictureBox pic = (PictureBox)sender;
            // Hover images are looked up by the control name plus "m", for example "b23m"; "u" is
            // the normal image and "d" the pressed one, so any new key needs all three resources.
            Bitmap btn = (Bitmap)Resources.ResourceManager.GetObject(pic.Name + "m");
            pic.Image = btn;
        }
        private void Button_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pic = (PictureBox)sender;
            Bitmap btn = (Bitmap)Resources.ResourceManager.GetObject(pic.Name + "u");
            pic.Image = btn;
        }
              
        #region Button_Click
        private void Button_Click(object sender, MouseEventArgs e)
        {
            PictureBox pic = (PictureBox)sender;
            Bitmap btn = (Bitmap)Resources.ResourceManager.GetObject(pic.Name + "d");
            pic.Image = btn;
            // The screen is redrawn before the key is dispatched; the flag is true only for a
            // left-button press.
            DisplayScreen.Screen.Draw(e.Button == MouseButtons.Left);
            EventArgs earg = new EventArgs();
            logWriter.WriteLine(pic.Name);
            // The sender passed on is the key's name string, such as "b23", which is what the
            // subscribed handler switches on.
            if (buttonClickHandler!=null) buttonClickHandler.Invoke(pic.Name, earg);
        }
        #endregion

        #region Nav Move
        private void Nav_Move(object sender, MouseEventArgs e)
        {
            int xmouse = e.X;
            int ymouse = e.Y;           
            // All four arms of the pad use the same "b02m" hover image; outside them the normal
            // image is restored.
            if ((xmouse > 63) && (ymouse > 28) && (ymouse < 46)) navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject("b02m");
            else if ((xmouse < 19) && (ymouse > 28) && (ymouse < 46)) navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject("b02m");
            else if ((xmouse > 33) && (xmouse < 52) && (ymouse < 18) && (ymouse > 6)) navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject("b02m");
            else if ((xmouse > 33) && (xmouse < 52) && (ymouse > 63)) navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject("b02m");           
            else navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject("b02u");                      
        }

        private void Nav_Leave(object sender, EventArgs e)
        {
            navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject("b02u");
        }
        #endregion

        #region Nav Click
        private void Nav_Click(object sender, MouseEventArgs e)
        {
            int xmouse = e.X;
            int ymouse = e.Y;
            string tmpNav = "";
            // Hit zones are in coordinates relative to the navigator image: a press at (70,35)
            // selects "b05", (10,35) "b04", (40,10) "b02" and (40,70) "b03"; the centre and
            // corners select nothing.
            if ((xmouse > 63) && (ymouse > 28) && (ymouse < 46)) tmpNav = "b05";
            else if ((xmouse < 19) && (ymouse > 28) && (ymouse < 46)) tmpNav = "b04";
            else if ((xmouse > 33) && (xmouse < 52) && (ymouse < 18) && (ymouse > 6)) tmpNav = "b02";
            else if ((xmouse > 33) && (xmouse < 52) && (ymouse > 63)) tmpNav = "b03";
            // An empty name means the press fell outside every arm, so no image change, log line
            // or event happens.
            if (tmpNav != "")
            {
                navigatorP.Image = (Bitmap)Resources.ResourceManager.GetObject(tmpNav + "d");
                EventArgs earg = new EventArgs();
                Control c = this.Controls[tmpNav];               
                logWriter.WriteLine(tmpNav);
                if (buttonClickHandler!=null)   buttonClickHandler.Invoke(tmpNav, earg);
            }
        }
        #endregion

        #region Form Closing
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Both memories are saved before the log is closed, on every path that closes the
            // form, including Escape, the Exit item and SystemMemory's exit event.
            IO.SystemMemory.saveMemoryToFile();          
            Memory.StaMemory.saveMemoryToDisk();
            logWriter.Close();           
        }
        #endregion

        #region View Log - Exit Click
        private void viewLogToolStripMenu_Click(object sender, EventArgs e)
        {
            // The buffered writer is flushed first so the external viewer sees the lines written
            // so far.
            logWriter.Flush();
            // The path is wrapped in quotes so a TEMP fallback path containing spaces is passed as
            // one argument.
            System.Diagnostics.Process.Start("ViewLog.exe", "\"" + logPath + "\"");            
        }

        private void exitToolStripMenu_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion
        #region Kiem tra GC
        void checkLegal()
        {
            checkR = true;
        }
        #endregion Kiem tra GC

        #region Hien thi man hinh lon
        /// <summary>
        /// Hien thi man hinh lon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void showLargeScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            lcd = new MIVIREX.LCD.LCD();
            lcd.OnConnect += new EventHandler(lcd_OnConnect);
            lcd.Show();
        }

        void lcd_OnConnect(object sender, EventArgs e)
        {
            LCD.LCD newlcd = (LCD.LCD)sender;
            // Each display and config layer is pointed at the new large screen before any key is
            // replayed.
            DisplayScreen.Screen.OnShowLargeScreen(newlcd);
            DisplayScreen.OutScreen.OnShowLargeScreen(newlcd);
            Config.Configure.OnShowLargeScreen(newlcd);
            if (buttonClickHandler != null)
            {
                // "b06" is sent seven times in a row through the shared handler, exactly as seven
                // presses of that key would arrive.
                buttonClickHandler.Invoke("b06", e);
                buttonClickHandler.Invoke("b06", e);
                buttonClickHandler.Invoke("b06", e);
                buttonClickHandler.Invoke("b06", e);
                buttonClickHandler.Invoke("b06", e);
                buttonClickHandler.Invoke("b06", e);
                buttonClickHandler.Invoke("b06", e);
            }
        }
        #endregion

        private void toolStripMenuLink_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, "http://www.pelvonex.example");
        }              
    }
}
