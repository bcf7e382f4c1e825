namespace MIVIREX
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.b00 = new System.Windows.Forms.PictureBox();
            this.b01 = new System.Windows.Forms.PictureBox();
            this.navigatorP = new System.Windows.Forms.PictureBox();
            this.b06 = new System.Windows.Forms.PictureBox();
            this.b07 = new System.Windows.Forms.PictureBox();
            this.b10 = new System.Windows.Forms.PictureBox();
            this.b11 = new System.Windows.Forms.PictureBox();
            this.b12 = new System.Windows.Forms.PictureBox();
            this.b13 = new System.Windows.Forms.PictureBox();
            this.b20 = new System.Windows.Forms.PictureBox();
            this.b21 = new System.Windows.Forms.PictureBox();
            this.b22 = new System.Windows.Forms.PictureBox();
            this.b23 = new System.Windows.Forms.PictureBox();
            this.b24 = new System.Windows.Forms.PictureBox();
            this.b25 = new System.Windows.Forms.PictureBox();
            this.b30 = new System.Windows.Forms.PictureBox();
            this.b31 = new System.Windows.Forms.PictureBox();
            this.b32 = new System.Windows.Forms.PictureBox();
            this.b33 = new System.Windows.Forms.PictureBox();
            this.b34 = new System.Windows.Forms.PictureBox();
            this.b35 = new System.Windows.Forms.PictureBox();
            this.b40 = new System.Windows.Forms.PictureBox();
            this.b41 = new System.Windows.Forms.PictureBox();
            this.b42 = new System.Windows.Forms.PictureBox();
            this.b43 = new System.Windows.Forms.PictureBox();
            this.b44 = new System.Windows.Forms.PictureBox();
            this.b45 = new System.Windows.Forms.PictureBox();
            this.b50 = new System.Windows.Forms.PictureBox();
            this.b51 = new System.Windows.Forms.PictureBox();
            this.b52 = new System.Windows.Forms.PictureBox();
            this.b53 = new System.Windows.Forms.PictureBox();
            this.b54 = new System.Windows.Forms.PictureBox();
            this.b60 = new System.Windows.Forms.PictureBox();
            this.b61 = new System.Windows.Forms.PictureBox();
            this.b62 = new System.Windows.Forms.PictureBox();
            this.b63 = new System.Windows.Forms.PictureBox();
            this.b64 = new System.Windows.Forms.PictureBox();
            this.b70 = new System.Windows.Forms.PictureBox();
            this.b71 = new System.Windows.Forms.PictureBox();
            this.b72 = new System.Windows.Forms.PictureBox();
            this.b73 = new System.Windows.Forms.PictureBox();
            this.b74 = new System.Windows.Forms.PictureBox();
            this.b80 = new System.Windows.Forms.PictureBox();
            this.b81 = new System.Windows.Forms.PictureBox();
            this.b82 = new System.Windows.Forms.PictureBox();
            this.b83 = new System.Windows.Forms.PictureBox();
            this.b84 = new System.Windows.Forms.PictureBox();
            this.r0 = new System.Windows.Forms.PictureBox();
            this.r1 = new System.Windows.Forms.PictureBox();
            this.r2 = new System.Windows.Forms.PictureBox();
            this.r3 = new System.Windows.Forms.PictureBox();
            this.r4 = new System.Windows.Forms.PictureBox();
            this.r5 = new System.Windows.Forms.PictureBox();
            this.r6 = new System.Windows.Forms.PictureBox();
            this.r7 = new System.Windows.Forms.PictureBox();
            this.r8 = new System.Windows.Forms.PictureBox();
            this.r9 = new System.Windows.Forms.PictureBox();
            this.e11 = new System.Windows.Forms.PictureBox();
            this.e10 = new System.Windows.Forms.PictureBox();
            this.e9 = new System.Windows.Forms.PictureBox();
            this.e8 = new System.Windows.Forms.PictureBox();
            this.e7 = new System.Windows.Forms.PictureBox();
            this.e6 = new System.Windows.Forms.PictureBox();
            this.e5 = new System.Windows.Forms.PictureBox();
            this.e4 = new System.Windows.Forms.PictureBox();
            this.e3 = new System.Windows.Forms.PictureBox();
            this.e2 = new System.Windows.Forms.PictureBox();
            this.e1 = new System.Windows.Forms.PictureBox();
            this.e0 = new System.Windows.Forms.PictureBox();
            this.r9m = new System.Windows.Forms.PictureBox();
            this.r8m = new System.Windows.Forms.PictureBox();
            this.r7m = new System.Windows.Forms.PictureBox();
            this.r6m = new System.Windows.Forms.PictureBox();
            this.r5m = new System.Windows.Forms.PictureBox();
            this.r4m = new System.Windows.Forms.PictureBox();
            this.r3m = new System.Windows.Forms.PictureBox();
            this.r2m = new System.Windows.Forms.PictureBox();
            this.r1m = new System.Windows.Forms.PictureBox();
            this.r0m = new System.Windows.Forms.PictureBox();
            this.r10 = new System.Windows.Forms.PictureBox();
            this.shiftP = new System.Windows.Forms.PictureBox();
            this.alphaP = new System.Windows.Forms.PictureBox();
            this.stoP = new System.Windows.Forms.PictureBox();
            this.rclP = new System.Windows.Forms.PictureBox();
            this.eqnP = new System.Windows.Forms.PictureBox();
            this.riP = new System.Windows.Forms.PictureBox();
            this.x10 = new System.Windows.Forms.PictureBox();
            this.exp1 = new System.Windows.Forms.PictureBox();
            this.exp0 = new System.Windows.Forms.PictureBox();
            this.exp2 = new System.Windows.Forms.PictureBox();
            this.iP = new System.Windows.Forms.PictureBox();
            this.padRightP = new System.Windows.Forms.PictureBox();
            this.padLeftP = new System.Windows.Forms.PictureBox();
            this.UpP = new System.Windows.Forms.PictureBox();
            this.DownP = new System.Windows.Forms.PictureBox();
            this.b04 = new System.Windows.Forms.PictureBox();
            this.b03 = new System.Windows.Forms.PictureBox();
            this.b02 = new System.Windows.Forms.PictureBox();
            this.b05 = new System.Windows.Forms.PictureBox();
            this.timerCursor = new System.Windows.Forms.Timer(this.components);
            this.mStatus = new System.Windows.Forms.PictureBox();
            this.degP = new System.Windows.Forms.PictureBox();
            this.radP = new System.Windows.Forms.PictureBox();
            this.gradP = new System.Windows.Forms.PictureBox();
            this.cmplxP = new System.Windows.Forms.PictureBox();
            this.angleP = new System.Windows.Forms.PictureBox();
            this.dispP = new System.Windows.Forms.PictureBox();
            this.vctP = new System.Windows.Forms.PictureBox();
            this.matP = new System.Windows.Forms.PictureBox();
            this.sdP = new System.Windows.Forms.PictureBox();
            this.fixP = new System.Windows.Forms.PictureBox();
            this.sciP = new System.Windows.Forms.PictureBox();
            this.engP = new System.Windows.Forms.PictureBox();
            this.regP = new System.Windows.Forms.PictureBox();
            this.hypP = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showLargeScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuLink = new System.Windows.Forms.ToolStripMenuItem();
            this.rthP = new System.Windows.Forms.PictureBox();
            this.lbl_License = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.b00)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b01)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b06)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b07)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b50)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b52)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b53)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b54)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b61)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b62)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b63)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b64)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b70)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b71)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b72)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b73)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b74)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b80)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b81)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b82)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b83)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b84)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.e0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r9m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r8m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r7m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r6m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r5m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r4m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r3m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r2m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r1m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r0m)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.r10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.shiftP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alphaP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stoP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rclP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eqnP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.x10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exp1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exp0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exp2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.padRightP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.padLeftP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b04)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b03)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b02)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.b05)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmplxP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angleP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vctP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.matP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sciP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.engP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.regP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypP)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rthP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // b00
            // 
            this.b00.Image = global::MIVIREX.Properties.Resources.b00u;
            this.b00.Location = new System.Drawing.Point(27, 204);
            this.b00.Name = "b00";
            this.b00.Size = new System.Drawing.Size(35, 25);
            this.b00.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b00.TabIndex = 0;
            this.b00.TabStop = false;
            this.b00.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b00.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b00.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b01
            // 
            this.b01.Image = global::MIVIREX.Properties.Resources.b01u;
            this.b01.Location = new System.Drawing.Point(64, 208);
            this.b01.Name = "b01";
            this.b01.Size = new System.Drawing.Size(35, 25);
            this.b01.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b01.TabIndex = 1;
            this.b01.TabStop = false;
            this.b01.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b01.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b01.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // navigatorP
            // 
            this.navigatorP.Image = global::MIVIREX.Properties.Resources.b02u;
            this.navigatorP.Location = new System.Drawing.Point(106, 190);
            this.navigatorP.Name = "navigatorP";
            this.navigatorP.Size = new System.Drawing.Size(83, 81);
            this.navigatorP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.navigatorP.TabIndex = 2;
            this.navigatorP.TabStop = false;
            this.navigatorP.MouseLeave += new System.EventHandler(this.Nav_Leave);
            this.navigatorP.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Nav_Click);
            this.navigatorP.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Nav_Move);
            // 
            // b06
            // 
            this.b06.Image = global::MIVIREX.Properties.Resources.b06u;
            this.b06.Location = new System.Drawing.Point(196, 208);
            this.b06.Name = "b06";
            this.b06.Size = new System.Drawing.Size(35, 25);
            this.b06.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b06.TabIndex = 3;
            this.b06.TabStop = false;
            this.b06.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b06.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b06.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b07
            // 
            this.b07.Image = global::MIVIREX.Properties.Resources.b07u;
            this.b07.Location = new System.Drawing.Point(234, 204);
            this.b07.Name = "b07";
            this.b07.Size = new System.Drawing.Size(35, 25);
            this.b07.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b07.TabIndex = 4;
            this.b07.TabStop = false;
            this.b07.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b07.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b07.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b10
            // 
            this.b10.Image = global::MIVIREX.Properties.Resources.b10u;
            this.b10.Location = new System.Drawing.Point(31, 247);
            this.b10.Name = "b10";
            this.b10.Size = new System.Drawing.Size(35, 25);
            this.b10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b10.TabIndex = 5;
            this.b10.TabStop = false;
            this.b10.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b10.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b10.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b11
            // 
            this.b11.Image = global::MIVIREX.Properties.Resources.b11u;
            this.b11.Location = new System.Drawing.Point(70, 247);
            this.b11.Name = "b11";
            this.b11.Size = new System.Drawing.Size(34, 25);
            this.b11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b11.TabIndex = 6;
            this.b11.TabStop = false;
            this.b11.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b11.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b11.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b12
            // 
            this.b12.Image = global::MIVIREX.Properties.Resources.b12u;
            this.b12.Location = new System.Drawing.Point(190, 247);
            this.b12.Name = "b12";
            this.b12.Size = new System.Drawing.Size(34, 25);
            this.b12.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b12.TabIndex = 7;
            this.b12.TabStop = false;
            this.b12.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b12.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b12.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b13
            // 
            this.b13.Image = global::MIVIREX.Properties.Resources.b13u;
            this.b13.Location = new System.Drawing.Point(230, 247);
            this.b13.Name = "b13";
            this.b13.Size = new System.Drawing.Size(34, 25);
            this.b13.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b13.TabIndex = 8;
            this.b13.TabStop = false;
            this.b13.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b13.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b13.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b20
            // 
            this.b20.Image = global::MIVIREX.Properties.Resources.b20u;
            this.b20.Location = new System.Drawing.Point(31, 281);
            this.b20.Name = "b20";
            this.b20.Size = new System.Drawing.Size(34, 25);
            this.b20.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b20.TabIndex = 9;
            this.b20.TabStop = false;
            this.b20.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b20.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b20.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b21
            // 
            this.b21.Image = global::MIVIREX.Properties.Resources.b21u;
            this.b21.Location = new System.Drawing.Point(71, 281);
            this.b21.Name = "b21";
            this.b21.Size = new System.Drawing.Size(34, 25);
            this.b21.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b21.TabIndex = 10;
            this.b21.TabStop = false;
            this.b21.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b21.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b21.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b22
            // 
            this.b22.Image = global::MIVIREX.Properties.Resources.b22u;
            this.b22.Location = new System.Drawing.Point(111, 281);
            this.b22.Name = "b22";
            this.b22.Size = new System.Drawing.Size(34, 25);
            this.b22.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b22.TabIndex = 11;
            this.b22.TabStop = false;
            this.b22.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b22.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b22.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b23
            // 
            this.b23.Image = global::MIVIREX.Properties.Resources.b23u;
            this.b23.Location = new System.Drawing.Point(150, 281);
            this.b23.Name = "b23";
            this.b23.Size = new System.Drawing.Size(34, 25);
            this.b23.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b23.TabIndex = 12;
            this.b23.TabStop = false;
            this.b23.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b23.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b23.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b24
            // 
            this.b24.Image = global::MIVIREX.Properties.Resources.b24u;
            this.b24.Location = new System.Drawing.Point(190, 281);
            this.b24.Name = "b24";
            this.b24.Size = new System.Drawing.Size(34, 25);
            this.b24.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b24.TabIndex = 13;
            this.b24.TabStop = false;
            this.b24.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b24.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b24.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b25
            // 
            this.b25.Image = global::MIVIREX.Properties.Resources.b25u;
            this.b25.Location = new System.Drawing.Point(230, 281);
            this.b25.Name = "b25";
            this.b25.Size = new System.Drawing.Size(34, 25);
            this.b25.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b25.TabIndex = 14;
            this.b25.TabStop = false;
            this.b25.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b25.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b25.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b30
            // 
            this.b30.Image = global::MIVIREX.Properties.Resources.b30u;
            this.b30.Location = new System.Drawing.Point(31, 315);
            this.b30.Name = "b30";
            this.b30.Size = new System.Drawing.Size(34, 25);
            this.b30.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b30.TabIndex = 15;
            this.b30.TabStop = false;
            this.b30.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b30.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b30.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b31
            // 
            this.b31.Image = global::MIVIREX.Properties.Resources.b31u;
            this.b31.Location = new System.Drawing.Point(71, 315);
            this.b31.Name = "b31";
            this.b31.Size = new System.Drawing.Size(34, 25);
            this.b31.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b31.TabIndex = 16;
            this.b31.TabStop = false;
            this.b31.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b31.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b31.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b32
            // 
            this.b32.Image = global::MIVIREX.Properties.Resources.b32u;
            this.b32.Location = new System.Drawing.Point(111, 315);
            this.b32.Name = "b32";
            this.b32.Size = new System.Drawing.Size(34, 25);
            this.b32.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b32.TabIndex = 17;
            this.b32.TabStop = false;
            this.b32.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b32.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b32.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b33
            // 
            this.b33.Image = global::MIVIREX.Properties.Resources.b33u;
            this.b33.Location = new System.Drawing.Point(150, 315);
            this.b33.Name = "b33";
            this.b33.Size = new System.Drawing.Size(34, 25);
            this.b33.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b33.TabIndex = 18;
            this.b33.TabStop = false;
            this.b33.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b33.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b33.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b34
            // 
            this.b34.Image = global::MIVIREX.Properties.Resources.b34u;
            this.b34.Location = new System.Drawing.Point(190, 315);
            this.b34.Name = "b34";
            this.b34.Size = new System.Drawing.Size(34, 25);
            this.b34.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b34.TabIndex = 19;
            this.b34.TabStop = false;
            this.b34.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b34.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b34.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b35
            // 
            this.b35.Image = global::MIVIREX.Properties.Resources.b35u;
            this.b35.Location = new System.Drawing.Point(230, 315);
            this.b35.Name = "b35";
            this.b35.Size = new System.Drawing.Size(34, 25);
            this.b35.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b35.TabIndex = 20;
            this.b35.TabStop = false;
            this.b35.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b35.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b35.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b40
            // 
            this.b40.Image = global::MIVIREX.Properties.Resources.b40u;
            this.b40.Location = new System.Drawing.Point(31, 349);
            this.b40.Name = "b40";
            this.b40.Size = new System.Drawing.Size(34, 25);
            this.b40.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b40.TabIndex = 21;
            this.b40.TabStop = false;
            this.b40.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b40.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b40.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b41
            // 
            this.b41.Image = global::MIVIREX.Properties.Resources.b41u;
            this.b41.Location = new System.Drawing.Point(71, 349);
            this.b41.Name = "b41";
            this.b41.Size = new System.Drawing.Size(34, 25);
            this.b41.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b41.TabIndex = 22;
            this.b41.TabStop = false;
            this.b41.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b41.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b41.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b42
            // 
            this.b42.Image = global::MIVIREX.Properties.Resources.b42u;
            this.b42.Location = new System.Drawing.Point(111, 349);
            this.b42.Name = "b42";
            this.b42.Size = new System.Drawing.Size(34, 25);
            this.b42.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b42.TabIndex = 23;
            this.b42.TabStop = false;
            this.b42.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b42.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b42.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b43
            // 
            this.b43.Image = global::MIVIREX.Properties.Resources.b43u;
            this.b43.Location = new System.Drawing.Point(150, 349);
            this.b43.Name = "b43";
            this.b43.Size = new System.Drawing.Size(34, 25);
            this.b43.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b43.TabIndex = 24;
            this.b43.TabStop = false;
            this.b43.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b43.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b43.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b44
            // 
            this.b44.Image = global::MIVIREX.Properties.Resources.b44u;
            this.b44.Location = new System.Drawing.Point(190, 349);
            this.b44.Name = "b44";
            this.b44.Size = new System.Drawing.Size(34, 25);
            this.b44.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b44.TabIndex = 25;
            this.b44.TabStop = false;
            this.b44.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b44.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b44.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b45
            // 
            this.b45.Image = global::MIVIREX.Properties.Resources.b45u;
            this.b45.Location = new System.Drawing.Point(230, 349);
            this.b45.Name = "b45";
            this.b45.Size = new System.Drawing.Size(34, 25);
            this.b45.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b45.TabIndex = 26;
            this.b45.TabStop = false;
            this.b45.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b45.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b45.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b50
            // 
            this.b50.Image = global::MIVIREX.Properties.Resources.b50u;
            this.b50.Location = new System.Drawing.Point(31, 389);
            this.b50.Name = "b50";
            this.b50.Size = new System.Drawing.Size(42, 33);
            this.b50.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b50.TabIndex = 27;
            this.b50.TabStop = false;
            this.b50.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b50.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b50.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b51
            // 
            this.b51.Image = global::MIVIREX.Properties.Resources.b51u;
            this.b51.Location = new System.Drawing.Point(78, 389);
            this.b51.Name = "b51";
            this.b51.Size = new System.Drawing.Size(42, 33);
            this.b51.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b51.TabIndex = 28;
            this.b51.TabStop = false;
            this.b51.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b51.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b51.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b52
            // 
            this.b52.Image = global::MIVIREX.Properties.Resources.b52u;
            this.b52.Location = new System.Drawing.Point(126, 389);
            this.b52.Name = "b52";
            this.b52.Size = new System.Drawing.Size(42, 33);
            this.b52.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b52.TabIndex = 29;
            this.b52.TabStop = false;
            this.b52.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b52.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b52.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b53
            // 
            this.b53.Image = global::MIVIREX.Properties.Resources.b53u;
            this.b53.Location = new System.Drawing.Point(174, 389);
            this.b53.Name = "b53";
            this.b53.Size = new System.Drawing.Size(42, 33);
            this.b53.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b53.TabIndex = 30;
            this.b53.TabStop = false;
            this.b53.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b53.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b53.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b54
            // 
            this.b54.Image = global::MIVIREX.Properties.Resources.b54u;
            this.b54.Location = new System.Drawing.Point(222, 389);
            this.b54.Name = "b54";
            this.b54.Size = new System.Drawing.Size(42, 33);
            this.b54.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b54.TabIndex = 31;
            this.b54.TabStop = false;
            this.b54.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b54.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b54.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b60
            // 
            this.b60.Image = global::MIVIREX.Properties.Resources.b60u;
            this.b60.Location = new System.Drawing.Point(31, 430);
            this.b60.Name = "b60";
            this.b60.Size = new System.Drawing.Size(42, 33);
            this.b60.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b60.TabIndex = 32;
            this.b60.TabStop = false;
            this.b60.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b60.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b60.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b61
            // 
            this.b61.Image = global::MIVIREX.Properties.Resources.b61u;
            this.b61.Location = new System.Drawing.Point(78, 430);
            this.b61.Name = "b61";
            this.b61.Size = new System.Drawing.Size(42, 33);
            this.b61.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b61.TabIndex = 33;
            this.b61.TabStop = false;
            this.b61.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b61.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b61.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b62
            // 
            this.b62.Image = global::MIVIREX.Properties.Resources.b62u;
            this.b62.Location = new System.Drawing.Point(126, 430);
            this.b62.Name = "b62";
            this.b62.Size = new System.Drawing.Size(42, 32);
            this.b62.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b62.TabIndex = 34;
            this.b62.TabStop = false;
            this.b62.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b62.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b62.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b63
            // 
            this.b63.Image = global::MIVIREX.Properties.Resources.b63u;
            this.b63.Location = new System.Drawing.Point(174, 430);
            this.b63.Name = "b63";
            this.b63.Size = new System.Drawing.Size(42, 33);
            this.b63.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b63.TabIndex = 35;
            this.b63.TabStop = false;
            this.b63.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b63.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b63.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b64
            // 
            this.b64.Image = global::MIVIREX.Properties.Resources.b64u;
            this.b64.Location = new System.Drawing.Point(222, 430);
            this.b64.Name = "b64";
            this.b64.Size = new System.Drawing.Size(42, 33);
            this.b64.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b64.TabIndex = 36;
            this.b64.TabStop = false;
            this.b64.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b64.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b64.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b70
            // 
            this.b70.Image = global::MIVIREX.Properties.Resources.b70u;
            this.b70.Location = new System.Drawing.Point(31, 471);
            this.b70.Name = "b70";
            this.b70.Size = new System.Drawing.Size(42, 33);
            this.b70.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b70.TabIndex = 37;
            this.b70.TabStop = false;
            this.b70.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b70.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b70.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b71
            // 
            this.b71.Image = global::MIVIREX.Properties.Resources.b71u;
            this.b71.Location = new System.Drawing.Point(78, 471);
            this.b71.Name = "b71";
            this.b71.Size = new System.Drawing.Size(42, 33);
            this.b71.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b71.TabIndex = 38;
            this.b71.TabStop = false;
            this.b71.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b71.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b71.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b72
            // 
            this.b72.Image = global::MIVIREX.Properties.Resources.b72u;
            this.b72.Location = new System.Drawing.Point(126, 471);
            this.b72.Name = "b72";
            this.b72.Size = new System.Drawing.Size(42, 33);
            this.b72.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b72.TabIndex = 39;
            this.b72.TabStop = false;
            this.b72.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b72.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b72.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b73
            // 
            this.b73.Image = global::MIVIREX.Properties.Resources.b73u;
            this.b73.Location = new System.Drawing.Point(174, 471);
            this.b73.Name = "b73";
            this.b73.Size = new System.Drawing.Size(42, 33);
            this.b73.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b73.TabIndex = 40;
            this.b73.TabStop = false;
            this.b73.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b73.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b73.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b74
            // 
            this.b74.Image = global::MIVIREX.Properties.Resources.b74u;
            this.b74.Location = new System.Drawing.Point(222, 471);
            this.b74.Name = "b74";
            this.b74.Size = new System.Drawing.Size(42, 33);
            this.b74.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b74.TabIndex = 41;
            this.b74.TabStop = false;
            this.b74.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b74.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b74.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b80
            // 
            this.b80.Image = global::MIVIREX.Properties.Resources.b80u;
            this.b80.Location = new System.Drawing.Point(31, 512);
            this.b80.Name = "b80";
            this.b80.Size = new System.Drawing.Size(42, 33);
            this.b80.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b80.TabIndex = 42;
            this.b80.TabStop = false;
            this.b80.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b80.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b80.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b81
            // 
            this.b81.Image = global::MIVIREX.Properties.Resources.b81u;
            this.b81.Location = new System.Drawing.Point(78, 512);
            this.b81.Name = "b81";
            this.b81.Size = new System.Drawing.Size(42, 33);
            this.b81.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b81.TabIndex = 43;
            this.b81.TabStop = false;
            this.b81.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b81.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b81.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b82
            // 
            this.b82.Image = global::MIVIREX.Properties.Resources.b82u;
            this.b82.Location = new System.Drawing.Point(126, 512);
            this.b82.Name = "b82";
            this.b82.Size = new System.Drawing.Size(42, 33);
            this.b82.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b82.TabIndex = 44;
            this.b82.TabStop = false;
            this.b82.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b82.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b82.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b83
            // 
            this.b83.Image = global::MIVIREX.Properties.Resources.b83u;
            this.b83.Location = new System.Drawing.Point(174, 512);
            this.b83.Name = "b83";
            this.b83.Size = new System.Drawing.Size(42, 33);
            this.b83.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b83.TabIndex = 45;
            this.b83.TabStop = false;
            this.b83.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b83.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b83.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // b84
            // 
            this.b84.Image = global::MIVIREX.Properties.Resources.b84u;
            this.b84.Location = new System.Drawing.Point(222, 512);
            this.b84.Name = "b84";
            this.b84.Size = new System.Drawing.Size(42, 33);
            this.b84.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.b84.TabIndex = 46;
            this.b84.TabStop = false;
            this.b84.MouseLeave += new System.EventHandler(this.Button_MouseLeave);
            this.b84.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_Click);
            this.b84.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Button_MouseMove);
            // 
            // r0
            // 
            this.r0.Image = global::MIVIREX.Properties.Resources._9bfix;
            this.r0.Location = new System.Drawing.Point(200, 127);
            this.r0.Name = "r0";
            this.r0.Size = new System.Drawing.Size(18, 31);
            this.r0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r0.TabIndex = 68;
            this.r0.TabStop = false;
            // 
            // r1
            // 
            this.r1.Image = global::MIVIREX.Properties.Resources._8bfix;
            this.r1.Location = new System.Drawing.Point(183, 127);
            this.r1.Name = "r1";
            this.r1.Size = new System.Drawing.Size(18, 31);
            this.r1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r1.TabIndex = 67;
            this.r1.TabStop = false;
            // 
            // r2
            // 
            this.r2.Image = global::MIVIREX.Properties.Resources._7bfix;
            this.r2.Location = new System.Drawing.Point(166, 127);
            this.r2.Name = "r2";
            this.r2.Size = new System.Drawing.Size(18, 31);
            this.r2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r2.TabIndex = 66;
            this.r2.TabStop = false;
            // 
            // r3
            // 
            this.r3.Image = global::MIVIREX.Properties.Resources._6bfix;
            this.r3.Location = new System.Drawing.Point(149, 127);
            this.r3.Name = "r3";
            this.r3.Size = new System.Drawing.Size(18, 31);
            this.r3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r3.TabIndex = 65;
            this.r3.TabStop = false;
            // 
            // r4
            // 
            this.r4.Image = global::MIVIREX.Properties.Resources._5bfix;
            this.r4.Location = new System.Drawing.Point(132, 127);
            this.r4.Name = "r4";
            this.r4.Size = new System.Drawing.Size(17, 30);
            this.r4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r4.TabIndex = 64;
            this.r4.TabStop = false;
            // 
            // r5
            // 
            this.r5.Image = global::MIVIREX.Properties.Resources._4bfix;
            this.r5.Location = new System.Drawing.Point(115, 127);
            this.r5.Name = "r5";
            this.r5.Size = new System.Drawing.Size(18, 31);
            this.r5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r5.TabIndex = 63;
            this.r5.TabStop = false;
            // 
            // r6
            // 
            this.r6.Image = global::MIVIREX.Properties.Resources._3bfix;
            this.r6.Location = new System.Drawing.Point(98, 127);
            this.r6.Name = "r6";
            this.r6.Size = new System.Drawing.Size(18, 31);
            this.r6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r6.TabIndex = 62;
            this.r6.TabStop = false;
            // 
            // r7
            // 
            this.r7.Image = global::MIVIREX.Properties.Resources._2bfix;
            this.r7.Location = new System.Drawing.Point(81, 127);
            this.r7.Name = "r7";
            this.r7.Size = new System.Drawing.Size(18, 31);
            this.r7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r7.TabIndex = 61;
            this.r7.TabStop = false;
            // 
            // r8
            // 
            this.r8.Image = global::MIVIREX.Properties.Resources._1bfix;
            this.r8.Location = new System.Drawing.Point(64, 127);
            this.r8.Name = "r8";
            this.r8.Size = new System.Drawing.Size(18, 31);
            this.r8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r8.TabIndex = 60;
            this.r8.TabStop = false;
            // 
            // r9
            // 
            this.r9.Image = global::MIVIREX.Properties.Resources._0bfix;
            this.r9.Location = new System.Drawing.Point(47, 127);
            this.r9.Name = "r9";
            this.r9.Size = new System.Drawing.Size(18, 31);
            this.r9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r9.TabIndex = 59;
            this.r9.TabStop = false;
            // 
            // e11
            // 
            this.e11.Image = global::MIVIREX.Properties.Resources.blank;
            this.e11.Location = new System.Drawing.Point(234, 104);
            this.e11.Name = "e11";
            this.e11.Size = new System.Drawing.Size(15, 18);
            this.e11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e11.TabIndex = 58;
            this.e11.TabStop = false;
            // 
            // e10
            // 
            this.e10.Image = global::MIVIREX.Properties.Resources.blank;
            this.e10.Location = new System.Drawing.Point(217, 104);
            this.e10.Name = "e10";
            this.e10.Size = new System.Drawing.Size(15, 18);
            this.e10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e10.TabIndex = 57;
            this.e10.TabStop = false;
            // 
            // e9
            // 
            this.e9.Image = global::MIVIREX.Properties.Resources.blank;
            this.e9.Location = new System.Drawing.Point(200, 104);
            this.e9.Name = "e9";
            this.e9.Size = new System.Drawing.Size(15, 18);
            this.e9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e9.TabIndex = 56;
            this.e9.TabStop = false;
            // 
            // e8
            // 
            this.e8.Image = global::MIVIREX.Properties.Resources.blank;
            this.e8.Location = new System.Drawing.Point(183, 104);
            this.e8.Name = "e8";
            this.e8.Size = new System.Drawing.Size(15, 18);
            this.e8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e8.TabIndex = 55;
            this.e8.TabStop = false;
            // 
            // e7
            // 
            this.e7.Image = global::MIVIREX.Properties.Resources.blank;
            this.e7.Location = new System.Drawing.Point(166, 104);
            this.e7.Name = "e7";
            this.e7.Size = new System.Drawing.Size(15, 18);
            this.e7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e7.TabIndex = 54;
            this.e7.TabStop = false;
            // 
            // e6
            // 
            this.e6.Image = global::MIVIREX.Properties.Resources.blank;
            this.e6.Location = new System.Drawing.Point(149, 104);
            this.e6.Name = "e6";
            this.e6.Size = new System.Drawing.Size(15, 18);
            this.e6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e6.TabIndex = 53;
            this.e6.TabStop = false;
            // 
            // e5
            // 
            this.e5.Image = global::MIVIREX.Properties.Resources.blank;
            this.e5.Location = new System.Drawing.Point(132, 104);
            this.e5.Name = "e5";
            this.e5.Size = new System.Drawing.Size(15, 18);
            this.e5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e5.TabIndex = 52;
            this.e5.TabStop = false;
            // 
            // e4
            // 
            this.e4.Image = global::MIVIREX.Properties.Resources.blank;
            this.e4.Location = new System.Drawing.Point(115, 104);
            this.e4.Name = "e4";
            this.e4.Size = new System.Drawing.Size(15, 18);
            this.e4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e4.TabIndex = 51;
            this.e4.TabStop = false;
            // 
            // e3
            // 
            this.e3.Image = global::MIVIREX.Properties.Resources.blank;
            this.e3.Location = new System.Drawing.Point(98, 104);
            this.e3.Name = "e3";
            this.e3.Size = new System.Drawing.Size(15, 18);
            this.e3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e3.TabIndex = 50;
            this.e3.TabStop = false;
            // 
            // e2
            // 
            this.e2.Image = global::MIVIREX.Properties.Resources.blank;
            this.e2.Location = new System.Drawing.Point(81, 104);
            this.e2.Name = "e2";
            this.e2.Size = new System.Drawing.Size(15, 18);
            this.e2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e2.TabIndex = 49;
            this.e2.TabStop = false;
            // 
            // e1
            // 
            this.e1.Image = global::MIVIREX.Properties.Resources.blank;
            this.e1.Location = new System.Drawing.Point(64, 104);
            this.e1.Name = "e1";
            this.e1.Size = new System.Drawing.Size(15, 18);
            this.e1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e1.TabIndex = 48;
            this.e1.TabStop = false;
            // 
            // e0
            // 
            this.e0.Image = global::MIVIREX.Properties.Resources.blank;
            this.e0.Location = new System.Drawing.Point(47, 104);
            this.e0.Name = "e0";
            this.e0.Size = new System.Drawing.Size(15, 18);
            this.e0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.e0.TabIndex = 47;
            this.e0.TabStop = false;
            // 
            // r9m
            // 
            this.r9m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r9m.Location = new System.Drawing.Point(62, 154);
            this.r9m.Name = "r9m";
            this.r9m.Size = new System.Drawing.Size(3, 7);
            this.r9m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r9m.TabIndex = 69;
            this.r9m.TabStop = false;
            // 
            // r8m
            // 
            this.r8m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r8m.Location = new System.Drawing.Point(79, 154);
            this.r8m.Name = "r8m";
            this.r8m.Size = new System.Drawing.Size(3, 7);
            this.r8m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r8m.TabIndex = 70;
            this.r8m.TabStop = false;
            // 
            // r7m
            // 
            this.r7m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r7m.Location = new System.Drawing.Point(96, 154);
            this.r7m.Name = "r7m";
            this.r7m.Size = new System.Drawing.Size(3, 7);
            this.r7m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r7m.TabIndex = 71;
            this.r7m.TabStop = false;
            // 
            // r6m
            // 
            this.r6m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r6m.Location = new System.Drawing.Point(113, 154);
            this.r6m.Name = "r6m";
            this.r6m.Size = new System.Drawing.Size(3, 7);
            this.r6m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r6m.TabIndex = 72;
            this.r6m.TabStop = false;
            // 
            // r5m
            // 
            this.r5m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r5m.Location = new System.Drawing.Point(130, 154);
            this.r5m.Name = "r5m";
            this.r5m.Size = new System.Drawing.Size(3, 7);
            this.r5m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r5m.TabIndex = 73;
            this.r5m.TabStop = false;
            // 
            // r4m
            // 
            this.r4m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r4m.Location = new System.Drawing.Point(147, 154);
            this.r4m.Name = "r4m";
            this.r4m.Size = new System.Drawing.Size(3, 7);
            this.r4m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r4m.TabIndex = 74;
            this.r4m.TabStop = false;
            // 
            // r3m
            // 
            this.r3m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r3m.Location = new System.Drawing.Point(164, 154);
            this.r3m.Name = "r3m";
            this.r3m.Size = new System.Drawing.Size(3, 7);
            this.r3m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r3m.TabIndex = 75;
            this.r3m.TabStop = false;
            // 
            // r2m
            // 
            this.r2m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r2m.Location = new System.Drawing.Point(181, 154);
            this.r2m.Name = "r2m";
            this.r2m.Size = new System.Drawing.Size(3, 7);
            this.r2m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r2m.TabIndex = 76;
            this.r2m.TabStop = false;
            // 
            // r1m
            // 
            this.r1m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r1m.Location = new System.Drawing.Point(198, 154);
            this.r1m.Name = "r1m";
            this.r1m.Size = new System.Drawing.Size(3, 7);
            this.r1m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r1m.TabIndex = 77;
            this.r1m.TabStop = false;
            // 
            // r0m
            // 
            this.r0m.Image = global::MIVIREX.Properties.Resources.comma_blank;
            this.r0m.Location = new System.Drawing.Point(215, 154);
            this.r0m.Name = "r0m";
            this.r0m.Size = new System.Drawing.Size(3, 7);
            this.r0m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r0m.TabIndex = 78;
            this.r0m.TabStop = false;
            // 
            // r10
            // 
            this.r10.Image = ((System.Drawing.Image)(resources.GetObject("r10.Image")));
            this.r10.Location = new System.Drawing.Point(37, 127);
            this.r10.Name = "r10";
            this.r10.Size = new System.Drawing.Size(11, 31);
            this.r10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.r10.TabIndex = 79;
            this.r10.TabStop = false;
            // 
            // shiftP
            // 
            this.shiftP.Image = global::MIVIREX.Properties.Resources.shift;
            this.shiftP.Location = new System.Drawing.Point(36, 95);
            this.shiftP.Name = "shiftP";
            this.shiftP.Size = new System.Drawing.Size(6, 7);
            this.shiftP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.shiftP.TabIndex = 80;
            this.shiftP.TabStop = false;
            this.shiftP.Visible = false;
            // 
            // alphaP
            // 
            this.alphaP.Image = global::MIVIREX.Properties.Resources.alpha;
            this.alphaP.Location = new System.Drawing.Point(42, 95);
            this.alphaP.Name = "alphaP";
            this.alphaP.Size = new System.Drawing.Size(6, 7);
            this.alphaP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.alphaP.TabIndex = 81;
            this.alphaP.TabStop = false;
            this.alphaP.Visible = false;
            // 
            // stoP
            // 
            this.stoP.Image = global::MIVIREX.Properties.Resources.sto;
            this.stoP.Location = new System.Drawing.Point(71, 96);
            this.stoP.Name = "stoP";
            this.stoP.Size = new System.Drawing.Size(15, 6);
            this.stoP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.stoP.TabIndex = 82;
            this.stoP.TabStop = false;
            this.stoP.Visible = false;
            // 
            // rclP
            // 
            this.rclP.Image = global::MIVIREX.Properties.Resources.rcl;
            this.rclP.Location = new System.Drawing.Point(83, 96);
            this.rclP.Name = "rclP";
            this.rclP.Size = new System.Drawing.Size(15, 6);
            this.rclP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.rclP.TabIndex = 83;
            this.rclP.TabStop = false;
            this.rclP.Visible = false;
            // 
            // eqnP
            // 
            this.eqnP.Image = global::MIVIREX.Properties.Resources.eqn;
            this.eqnP.Location = new System.Drawing.Point(150, 96);
            this.eqnP.Name = "eqnP";
            this.eqnP.Size = new System.Drawing.Size(15, 6);
            this.eqnP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.eqnP.TabIndex = 84;
            this.eqnP.TabStop = false;
            this.eqnP.Visible = false;
            // 
            // riP
            // 
            this.riP.Image = global::MIVIREX.Properties.Resources.ri;
            this.riP.Location = new System.Drawing.Point(246, 96);
            this.riP.Name = "riP";
            this.riP.Size = new System.Drawing.Size(15, 6);
            this.riP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.riP.TabIndex = 85;
            this.riP.TabStop = false;
            this.riP.Visible = false;
            // 
            // x10
            // 
            this.x10.Image = global::MIVIREX.Properties.Resources.x10;
            this.x10.Location = new System.Drawing.Point(223, 144);
            this.x10.Name = "x10";
            this.x10.Size = new System.Drawing.Size(12, 7);
            this.x10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.x10.TabIndex = 86;
            this.x10.TabStop = false;
            this.x10.Visible = false;
            // 
            // exp1
            // 
            this.exp1.Image = global::MIVIREX.Properties.Resources.c_blank;
            this.exp1.Location = new System.Drawing.Point(235, 130);
            this.exp1.Name = "exp1";
            this.exp1.Size = new System.Drawing.Size(11, 14);
            this.exp1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.exp1.TabIndex = 87;
            this.exp1.TabStop = false;
            // 
            // exp0
            // 
            this.exp0.Image = global::MIVIREX.Properties.Resources.c_blank;
            this.exp0.Location = new System.Drawing.Point(245, 130);
            this.exp0.Name = "exp0";
            this.exp0.Size = new System.Drawing.Size(11, 14);
            this.exp0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.exp0.TabIndex = 88;
            this.exp0.TabStop = false;
            // 
            // exp2
            // 
            this.exp2.Image = global::MIVIREX.Properties.Resources.minusc;
            this.exp2.Location = new System.Drawing.Point(229, 130);
            this.exp2.Name = "exp2";
            this.exp2.Size = new System.Drawing.Size(6, 14);
            this.exp2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.exp2.TabIndex = 89;
            this.exp2.TabStop = false;
            // 
            // iP
            // 
            this.iP.Image = global::MIVIREX.Properties.Resources.iImage;
            this.iP.Location = new System.Drawing.Point(220, 154);
            this.iP.Name = "iP";
            this.iP.Size = new System.Drawing.Size(3, 7);
            this.iP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.iP.TabIndex = 90;
            this.iP.TabStop = false;
            this.iP.Visible = false;
            // 
            // padRightP
            // 
            this.padRightP.Image = global::MIVIREX.Properties.Resources.fwd;
            this.padRightP.Location = new System.Drawing.Point(249, 116);
            this.padRightP.Name = "padRightP";
            this.padRightP.Size = new System.Drawing.Size(12, 12);
            this.padRightP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.padRightP.TabIndex = 91;
            this.padRightP.TabStop = false;
            this.padRightP.Visible = false;
            // 
            // padLeftP
            // 
            this.padLeftP.Image = global::MIVIREX.Properties.Resources.bkw;
            this.padLeftP.Location = new System.Drawing.Point(36, 116);
            this.padLeftP.Name = "padLeftP";
            this.padLeftP.Size = new System.Drawing.Size(10, 12);
            this.padLeftP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.padLeftP.TabIndex = 92;
            this.padLeftP.TabStop = false;
            this.padLeftP.Visible = false;
            // 
            // UpP
            // 
            this.UpP.Image = global::MIVIREX.Properties.Resources.up;
            this.UpP.Location = new System.Drawing.Point(251, 106);
            this.UpP.Name = "UpP";
            this.UpP.Size = new System.Drawing.Size(7, 5);
            this.UpP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.UpP.TabIndex = 93;
            this.UpP.TabStop = false;
            this.UpP.Visible = false;
            // 
            // DownP
            // 
            this.DownP.Image = global::MIVIREX.Properties.Resources.down;
            this.DownP.Location = new System.Drawing.Point(251, 113);
            this.DownP.Name = "DownP";
            this.DownP.Size = new System.Drawing.Size(7, 5);
            this.DownP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.DownP.TabIndex = 94;
            this.DownP.TabStop = false;
            this.DownP.Visible = false;
            // 
            // b04
            // 
            this.b04.BackColor = System.Drawing.Color.Transparent;
            this.b04.Location = new System.Drawing.Point(106, 218);
            this.b04.Name = "b04";
            this.b04.Size = new System.Drawing.Size(19, 18);
            this.b04.TabIndex = 95;
            this.b04.TabStop = false;
            this.b04.Visible = false;
            this.b04.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Nav_Click);
            this.b04.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Nav_Move);
            // 
            // b03
            // 
            this.b03.BackColor = System.Drawing.Color.Transparent;
            this.b03.Location = new System.Drawing.Point(139, 248);
            this.b03.Name = "b03";
            this.b03.Size = new System.Drawing.Size(19, 18);
            this.b03.TabIndex = 96;
            this.b03.TabStop = false;
            this.b03.Visible = false;
            this.b03.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Nav_Click);
            this.b03.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Nav_Move);
            // 
            // b02
            // 
            this.b02.BackColor = System.Drawing.Color.Transparent;
            this.b02.Location = new System.Drawing.Point(139, 196);
            this.b02.Name = "b02";
            this.b02.Size = new System.Drawing.Size(19, 18);
            this.b02.TabIndex = 97;
            this.b02.TabStop = false;
            this.b02.Visible = false;
            this.b02.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Nav_Click);
            this.b02.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Nav_Move);
            // 
            // b05
            // 
            this.b05.BackColor = System.Drawing.Color.Transparent;
            this.b05.Location = new System.Drawing.Point(169, 218);
            this.b05.Name = "b05";
            this.b05.Size = new System.Drawing.Size(19, 18);
            this.b05.TabIndex = 98;
            this.b05.TabStop = false;
            this.b05.Visible = false;
            this.b05.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Nav_Click);
            this.b05.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Nav_Move);
            // 
            // timerCursor
            // 
            this.timerCursor.Enabled = true;
            this.timerCursor.Interval = 500;
            // 
            // mStatus
            // 
            this.mStatus.Image = global::MIVIREX.Properties.Resources.mStatus;
            this.mStatus.Location = new System.Drawing.Point(63, 96);
            this.mStatus.Name = "mStatus";
            this.mStatus.Size = new System.Drawing.Size(5, 6);
            this.mStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.mStatus.TabIndex = 99;
            this.mStatus.TabStop = false;
            this.mStatus.Visible = false;
            // 
            // degP
            // 
            this.degP.Image = global::MIVIREX.Properties.Resources.deg;
            this.degP.Location = new System.Drawing.Point(167, 96);
            this.degP.Name = "degP";
            this.degP.Size = new System.Drawing.Size(7, 7);
            this.degP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.degP.TabIndex = 100;
            this.degP.TabStop = false;
            // 
            // radP
            // 
            this.radP.Image = global::MIVIREX.Properties.Resources.rad;
            this.radP.Location = new System.Drawing.Point(174, 96);
            this.radP.Name = "radP";
            this.radP.Size = new System.Drawing.Size(7, 7);
            this.radP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.radP.TabIndex = 101;
            this.radP.TabStop = false;
            // 
            // gradP
            // 
            this.gradP.Image = global::MIVIREX.Properties.Resources.grad;
            this.gradP.Location = new System.Drawing.Point(181, 96);
            this.gradP.Name = "gradP";
            this.gradP.Size = new System.Drawing.Size(7, 7);
            this.gradP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.gradP.TabIndex = 102;
            this.gradP.TabStop = false;
            // 
            // cmplxP
            // 
            this.cmplxP.Image = global::MIVIREX.Properties.Resources.cmplx;
            this.cmplxP.Location = new System.Drawing.Point(113, 96);
            this.cmplxP.Name = "cmplxP";
            this.cmplxP.Size = new System.Drawing.Size(26, 6);
            this.cmplxP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.cmplxP.TabIndex = 103;
            this.cmplxP.TabStop = false;
            this.cmplxP.Visible = false;
            // 
            // angleP
            // 
            this.angleP.Image = global::MIVIREX.Properties.Resources.angle;
            this.angleP.Location = new System.Drawing.Point(36, 150);
            this.angleP.Name = "angleP";
            this.angleP.Size = new System.Drawing.Size(11, 8);
            this.angleP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.angleP.TabIndex = 104;
            this.angleP.TabStop = false;
            this.angleP.Visible = false;
            // 
            // dispP
            // 
            this.dispP.Image = global::MIVIREX.Properties.Resources.disp;
            this.dispP.Location = new System.Drawing.Point(236, 147);
            this.dispP.Name = "dispP";
            this.dispP.Size = new System.Drawing.Size(20, 14);
            this.dispP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.dispP.TabIndex = 105;
            this.dispP.TabStop = false;
            this.dispP.Visible = false;
            // 
            // vctP
            // 
            this.vctP.Image = global::MIVIREX.Properties.Resources.vct;
            this.vctP.Location = new System.Drawing.Point(143, 96);
            this.vctP.Name = "vctP";
            this.vctP.Size = new System.Drawing.Size(16, 6);
            this.vctP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.vctP.TabIndex = 106;
            this.vctP.TabStop = false;
            this.vctP.Visible = false;
            // 
            // matP
            // 
            this.matP.Image = global::MIVIREX.Properties.Resources.mat;
            this.matP.Location = new System.Drawing.Point(137, 96);
            this.matP.Name = "matP";
            this.matP.Size = new System.Drawing.Size(16, 6);
            this.matP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.matP.TabIndex = 107;
            this.matP.TabStop = false;
            this.matP.Visible = false;
            // 
            // sdP
            // 
            this.sdP.Image = global::MIVIREX.Properties.Resources.sd;
            this.sdP.Location = new System.Drawing.Point(99, 96);
            this.sdP.Name = "sdP";
            this.sdP.Size = new System.Drawing.Size(10, 6);
            this.sdP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.sdP.TabIndex = 108;
            this.sdP.TabStop = false;
            this.sdP.Visible = false;
            // 
            // fixP
            // 
            this.fixP.Image = global::MIVIREX.Properties.Resources.fix;
            this.fixP.Location = new System.Drawing.Point(188, 96);
            this.fixP.Name = "fixP";
            this.fixP.Size = new System.Drawing.Size(11, 6);
            this.fixP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.fixP.TabIndex = 109;
            this.fixP.TabStop = false;
            this.fixP.Visible = false;
            // 
            // sciP
            // 
            this.sciP.Image = global::MIVIREX.Properties.Resources.sci;
            this.sciP.Location = new System.Drawing.Point(199, 96);
            this.sciP.Name = "sciP";
            this.sciP.Size = new System.Drawing.Size(13, 6);
            this.sciP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.sciP.TabIndex = 110;
            this.sciP.TabStop = false;
            this.sciP.Visible = false;
            // 
            // engP
            // 
            this.engP.Image = global::MIVIREX.Properties.Resources.eng;
            this.engP.Location = new System.Drawing.Point(232, 96);
            this.engP.Name = "engP";
            this.engP.Size = new System.Drawing.Size(13, 8);
            this.engP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.engP.TabIndex = 111;
            this.engP.TabStop = false;
            this.engP.Visible = false;
            // 
            // regP
            // 
            this.regP.Image = global::MIVIREX.Properties.Resources.reg;
            this.regP.Location = new System.Drawing.Point(97, 96);
            this.regP.Name = "regP";
            this.regP.Size = new System.Drawing.Size(15, 6);
            this.regP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.regP.TabIndex = 112;
            this.regP.TabStop = false;
            this.regP.Visible = false;
            // 
            // hypP
            // 
            this.hypP.Image = global::MIVIREX.Properties.Resources.hyp;
            this.hypP.Location = new System.Drawing.Point(50, 95);
            this.hypP.Name = "hypP";
            this.hypP.Size = new System.Drawing.Size(12, 8);
            this.hypP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.hypP.TabIndex = 113;
            this.hypP.TabStop = false;
            this.hypP.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showLargeScreenToolStripMenuItem,
            this.viewLogToolStripMenu,
            this.toolStripSeparator1,
            this.exitToolStripMenu,
            this.toolStripSeparator2,
            this.toolStripMenuLink});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMenuStrip1.Size = new System.Drawing.Size(176, 104);
            // 
            // showLargeScreenToolStripMenuItem
            // 
            this.showLargeScreenToolStripMenuItem.Name = "showLargeScreenToolStripMenuItem";
            this.showLargeScreenToolStripMenuItem.Size = new System.Drawing.Size(175, 22);
            this.showLargeScreenToolStripMenuItem.Text = "Show large screen";
            this.showLargeScreenToolStripMenuItem.Click += new System.EventHandler(this.showLargeScreenToolStripMenuItem_Click);
            // 
            // viewLogToolStripMenu
            // 
            this.viewLogToolStripMenu.Name = "viewLogToolStripMenu";
            this.viewLogToolStripMenu.Size = new System.Drawing.Size(175, 22);
            this.viewLogToolStripMenu.Text = "View log";
            this.viewLogToolStripMenu.Click += new System.EventHandler(this.viewLogToolStripMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(172, 6);
            // 
            // exitToolStripMenu
            // 
            this.exitToolStripMenu.Name = "exitToolStripMenu";
            this.exitToolStripMenu.Size = new System.Drawing.Size(175, 22);
            this.exitToolStripMenu.Text = "Exit";
            this.exitToolStripMenu.Click += new System.EventHandler(this.exitToolStripMenu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(172, 6);
            // 
            // toolStripMenuLink
            // 
            this.toolStripMenuLink.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripMenuLink.Name = "toolStripMenuLink";
            this.toolStripMenuLink.Size = new System.Drawing.Size(175, 22);
            this.toolStripMenuLink.Text = "www.pelvonex.example";
            this.toolStripMenuLink.Click += new System.EventHandler(this.toolStripMenuLink_Click);
            // 
            // rthP
            // 
            this.rthP.Image = global::MIVIREX.Properties.Resources.rth;
            this.rthP.Location = new System.Drawing.Point(216, 96);
            this.rthP.Name = "rthP";
            this.rthP.Size = new System.Drawing.Size(13, 6);
            this.rthP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.rthP.TabIndex = 114;
            this.rthP.TabStop = false;
            this.rthP.Visible = false;
            // 
            // lbl_License
            // 
            this.lbl_License.BackColor = System.Drawing.Color.Azure;
            this.lbl_License.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbl_License.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_License.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lbl_License.Location = new System.Drawing.Point(291, 463);
            this.lbl_License.Name = "lbl_License";
            this.lbl_License.Size = new System.Drawing.Size(271, 98);
            this.lbl_License.TabIndex = 116;
            this.lbl_License.Text = ".: Bản quyền thuộc về:\r\n    - Trường Đại học Mẫu\r\n    - Công ty PELVONEX\r\n.: Độc quyền phát hành:\r\n    - Công ty PELVONEX";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::MIVIREX.Properties.Resources.TemChongGia;
            this.pictureBox1.Location = new System.Drawing.Point(100, 13);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(98, 51);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 117;
            this.pictureBox1.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::MIVIREX.Properties.Resources.MIVIREX;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(563, 570);
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lbl_License);
            this.Controls.Add(this.rthP);
            this.Controls.Add(this.hypP);
            this.Controls.Add(this.regP);
            this.Controls.Add(this.engP);
            this.Controls.Add(this.sciP);
            this.Controls.Add(this.fixP);
            this.Controls.Add(this.sdP);
            this.Controls.Add(this.DownP);
            this.Controls.Add(this.matP);
            this.Controls.Add(this.vctP);
            this.Controls.Add(this.dispP);
            this.Controls.Add(this.angleP);
            this.Controls.Add(this.cmplxP);
            this.Controls.Add(this.gradP);
            this.Controls.Add(this.radP);
            this.Controls.Add(this.degP);
            this.Controls.Add(this.mStatus);
            this.Controls.Add(this.b05);
            this.Controls.Add(this.b02);
            this.Controls.Add(this.b03);
            this.Controls.Add(this.b04);
            this.Controls.Add(this.UpP);
            this.Controls.Add(this.padLeftP);
            this.Controls.Add(this.padRightP);
            this.Controls.Add(this.iP);
            this.Controls.Add(this.x10);
            this.Controls.Add(this.exp2);
            this.Controls.Add(this.exp0);
            this.Controls.Add(this.exp1);
            this.Controls.Add(this.riP);
            this.Controls.Add(this.eqnP);
            this.Controls.Add(this.rclP);
            this.Controls.Add(this.stoP);
            this.Controls.Add(this.alphaP);
            this.Controls.Add(this.shiftP);
            this.Controls.Add(this.r10);
            this.Controls.Add(this.r0m);
            this.Controls.Add(this.r1m);
            this.Controls.Add(this.r2m);
            this.Controls.Add(this.r3m);
            this.Controls.Add(this.r4m);
            this.Controls.Add(this.r5m);
            this.Controls.Add(this.r6m);
            this.Controls.Add(this.r7m);
            this.Controls.Add(this.r8m);
            this.Controls.Add(this.r9m);
            this.Controls.Add(this.r0);
            this.Controls.Add(this.r1);
            this.Controls.Add(this.r2);
            this.Controls.Add(this.r3);
            this.Controls.Add(this.r4);
            this.Controls.Add(this.r5);
            this.Controls.Add(this.r6);
            this.Controls.Add(this.r7);
            this.Controls.Add(this.r8);
            this.Controls.Add(this.r9);
            this.Controls.Add(this.e11);
            this.Controls.Add(this.e10);
            this.Controls.Add(this.e9);
            this.Controls.Add(this.e8);
            this.Controls.Add(this.e7);
            this.Controls.Add(this.e6);
            this.Controls.Add(this.e5);
            this.Controls.Add(this.e4);
            this.Controls.Add(this.e3);
            this.Controls.Add(this.e2);
            this.Controls.Add(this.e1);
            this.Controls.Add(this.e0);
            this.Controls.Add(this.b84);
            this.Controls.Add(this.b83);
            this.Controls.Add(this.b82);
            this.Controls.Add(this.b81);
            this.Controls.Add(this.b80);
            this.Controls.Add(this.b74);
            this.Controls.Add(this.b73);
            this.Controls.Add(this.b72);
            this.Controls.Add(this.b71);
            this.Controls.Add(this.b70);
            this.Controls.Add(this.b64);
            this.Controls.Add(this.b63);
            this.Controls.Add(this.b62);
            this.Controls.Add(this.b61);
            this.Controls.Add(this.b60);
            this.Controls.Add(this.b54);
            this.Controls.Add(this.b53);
            this.Controls.Add(this.b52);
            this.Controls.Add(this.b51);
            this.Controls.Add(this.b50);
            this.Controls.Add(this.b45);
            this.Controls.Add(this.b44);
            this.Controls.Add(this.b43);
            this.Controls.Add(this.b42);
            this.Controls.Add(this.b41);
            this.Controls.Add(this.b40);
            this.Controls.Add(this.b35);
            this.Controls.Add(this.b34);
            this.Controls.Add(this.b33);
            this.Controls.Add(this.b32);
            this.Controls.Add(this.b31);
            this.Controls.Add(this.b30);
            this.Controls.Add(this.b25);
            this.Controls.Add(this.b24);
            this.Controls.Add(this.b23);
            this.Controls.Add(this.b22);
            this.Controls.Add(this.b21);
            this.Controls.Add(this.b20);
            this.Controls.Add(this.b13);
            this.Controls.Add(this.b12);
            this.Controls.Add(this.b11);
            this.Controls.Add(this.b10);
            this.Controls.Add(this.b07);
            this.Controls.Add(this.b06);
            this.Controls.Add(this.navigatorP);
            this.Controls.Add(this.b01);
            this.Controls.Add(this.b00);
            this.ForeColor = System.Drawing.Color.Blue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DORDARIO 570MS";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
            this.MouseLeave += new System.EventHandler(this.Form1_MouseLeave);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.b00)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b01)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigatorP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b06)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b07)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b54)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b60)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b61)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b62)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b63)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b64)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b70)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b71)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b72)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b73)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b74)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b80)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b81)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b82)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b83)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b84)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.e0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r9m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r8m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r7m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r6m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r5m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r4m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r3m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r2m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r1m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r0m)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.r10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.shiftP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alphaP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stoP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rclP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eqnP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.x10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exp1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exp0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exp2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.padRightP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.padLeftP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UpP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b04)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b03)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b02)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.b05)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmplxP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angleP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dispP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vctP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.matP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sdP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fixP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sciP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.engP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.regP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypP)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rthP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox b00;
        private System.Windows.Forms.PictureBox b01;
        private System.Windows.Forms.PictureBox navigatorP;
        private System.Windows.Forms.PictureBox b06;
        private System.Windows.Forms.PictureBox b07;
        private System.Windows.Forms.PictureBox b10;
        private System.Windows.Forms.PictureBox b11;
        private System.Windows.Forms.PictureBox b12;
        private System.Windows.Forms.PictureBox b13;
        private System.Windows.Forms.PictureBox b20;
        private System.Windows.Forms.PictureBox b21;
        private System.Windows.Forms.PictureBox b22;
        private System.Windows.Forms.PictureBox b23;
        private System.Windows.Forms.PictureBox b24;
        private System.Windows.Forms.PictureBox b25;
        private System.Windows.Forms.PictureBox b30;
        private System.Windows.Forms.PictureBox b31;
        private System.Windows.Forms.PictureBox b32;
        private System.Windows.Forms.PictureBox b33;
        private System.Windows.Forms.PictureBox b34;
        private System.Windows.Forms.PictureBox b35;
        private System.Windows.Forms.PictureBox b40;
        private System.Windows.Forms.PictureBox b41;
        private System.Windows.Forms.PictureBox b42;
        private System.Windows.Forms.PictureBox b43;
        private System.Windows.Forms.PictureBox b44;
        private System.Windows.Forms.PictureBox b45;
        private System.Windows.Forms.PictureBox b50;
        private System.Windows.Forms.PictureBox b51;
        private System.Windows.Forms.PictureBox b52;
        private System.Windows.Forms.PictureBox b53;
        private System.Windows.Forms.PictureBox b54;
        private System.Windows.Forms.PictureBox b60;
        private System.Windows.Forms.PictureBox b61;
        private System.Windows.Forms.PictureBox b62;
        private System.Windows.Forms.PictureBox b63;
        private System.Windows.Forms.PictureBox b64;
        private System.Windows.Forms.PictureBox b70;
        private System.Windows.Forms.PictureBox b71;
        private System.Windows.Forms.PictureBox b72;
        private System.Windows.Forms.PictureBox b73;
        private System.Windows.Forms.PictureBox b74;
        private System.Windows.Forms.PictureBox b80;
        private System.Windows.Forms.PictureBox b81;
        private System.Windows.Forms.PictureBox b82;
        private System.Windows.Forms.PictureBox b83;
        private System.Windows.Forms.PictureBox b84;
        public System.Windows.Forms.PictureBox r0;
        public System.Windows.Forms.PictureBox r1;
        public System.Windows.Forms.PictureBox r2;
        public System.Windows.Forms.PictureBox r3;
        public System.Windows.Forms.PictureBox r4;
        public System.Windows.Forms.PictureBox r5;
        public System.Windows.Forms.PictureBox r6;
        public System.Windows.Forms.PictureBox r7;
        public System.Windows.Forms.PictureBox r8;
        public System.Windows.Forms.PictureBox r9;
        public System.Windows.Forms.PictureBox e11;
        public System.Windows.Forms.PictureBox e10;
        public System.Windows.Forms.PictureBox e9;
        public System.Windows.Forms.PictureBox e8;
        public System.Windows.Forms.PictureBox e7;
        public System.Windows.Forms.PictureBox e6;
        public System.Windows.Forms.PictureBox e5;
        public System.Windows.Forms.PictureBox e4;
        public System.Windows.Forms.PictureBox e3;
        public System.Windows.Forms.PictureBox e2;
        public System.Windows.Forms.PictureBox e1;
        public System.Windows.Forms.PictureBox e0;
        public System.Windows.Forms.PictureBox r9m;
        public System.Windows.Forms.PictureBox r8m;
        public System.Windows.Forms.PictureBox r7m;
        public System.Windows.Forms.PictureBox r6m;
        public System.Windows.Forms.PictureBox r5m;
        public System.Windows.Forms.PictureBox r4m;
        public System.Windows.Forms.PictureBox r3m;
        public System.Windows.Forms.PictureBox r2m;
        public System.Windows.Forms.PictureBox r1m;
        public System.Windows.Forms.PictureBox r0m;
        public System.Windows.Forms.PictureBox r10;
        public System.Windows.Forms.PictureBox shiftP;
        public System.Windows.Forms.PictureBox alphaP;
        public System.Windows.Forms.PictureBox stoP;
        public System.Windows.Forms.PictureBox rclP;
        private System.Windows.Forms.PictureBox b04;
        private System.Windows.Forms.PictureBox b03;
        private System.Windows.Forms.PictureBox b02;
        private System.Windows.Forms.PictureBox b05;
        public System.Windows.Forms.Timer timerCursor;
        public System.Windows.Forms.PictureBox padRightP;
        public System.Windows.Forms.PictureBox padLeftP;
        public System.Windows.Forms.PictureBox x10;
        public System.Windows.Forms.PictureBox exp1;
        public System.Windows.Forms.PictureBox exp0;
        public System.Windows.Forms.PictureBox exp2;
        public System.Windows.Forms.PictureBox UpP;
        public System.Windows.Forms.PictureBox DownP;
        public System.Windows.Forms.PictureBox eqnP;
        public System.Windows.Forms.PictureBox mStatus;
        public System.Windows.Forms.PictureBox degP;
        public System.Windows.Forms.PictureBox radP;
        public System.Windows.Forms.PictureBox gradP;
        public System.Windows.Forms.PictureBox cmplxP;
        public System.Windows.Forms.PictureBox angleP;
        public System.Windows.Forms.PictureBox riP;
        public System.Windows.Forms.PictureBox iP;
        public System.Windows.Forms.PictureBox dispP;
        public System.Windows.Forms.PictureBox vctP;
        public System.Windows.Forms.PictureBox matP;
        public System.Windows.Forms.PictureBox sdP;
        public System.Windows.Forms.PictureBox fixP;
        public System.Windows.Forms.PictureBox sciP;
        public System.Windows.Forms.PictureBox engP;
        public System.Windows.Forms.PictureBox regP;
        public System.Windows.Forms.PictureBox hypP;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenu;
        public System.Windows.Forms.PictureBox rthP;
        private System.Windows.Forms.ToolStripMenuItem showLargeScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuLink;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Label lbl_License;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
