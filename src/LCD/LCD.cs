/*
 * Shows a fixed-size, always-on-top window that draws a display entirely from image boxes laid out
 * at absolute pixel positions on a greenish-grey background. Every box is a public field, so
 * outside code changes the display by swapping a box's Image or toggling its Visible flag. The
 * form's Load event is passed on to whatever handlers were attached through OnConnect.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MIVIREX.LCD
{
	public class LCD : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the context menu strip, so disposing this container also disposes the menu.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public LCD()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not when the finalizer
			// calls in with false.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LCD));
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
			this.rthP = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.dToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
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
			((System.ComponentModel.ISupportInitialize)(this.rthP)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// r0
			// 
			this.r0.Image = LCDRes._9bfix;
			this.r0.Location = new System.Drawing.Point(533, 106);
			this.r0.Name = "r0";
			this.r0.Size = new System.Drawing.Size(49, 84);
			this.r0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r0.TabIndex = 68;
			this.r0.TabStop = false;
			// 
			// r1
			// 
			this.r1.Image = LCDRes._8bfix;
			this.r1.Location = new System.Drawing.Point(481, 106);
			this.r1.Name = "r1";
			this.r1.Size = new System.Drawing.Size(49, 84);
			this.r1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r1.TabIndex = 67;
			this.r1.TabStop = false;
			// 
			// r2
			// 
			this.r2.Image = LCDRes._7bfix;
			this.r2.Location = new System.Drawing.Point(429, 106);
			this.r2.Name = "r2";
			this.r2.Size = new System.Drawing.Size(49, 84);
			this.r2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r2.TabIndex = 66;
			this.r2.TabStop = false;
			// 
			// r3
			// 
			this.r3.Image = LCDRes._6bfix;
			this.r3.Location = new System.Drawing.Point(377, 106);
			this.r3.Name = "r3";
			this.r3.Size = new System.Drawing.Size(49, 84);
			this.r3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r3.TabIndex = 65;
			this.r3.TabStop = false;
			// 
			// r4
			// 
			this.r4.Image = LCDRes._5bfix;
			this.r4.Location = new System.Drawing.Point(325, 106);
			this.r4.Name = "r4";
			this.r4.Size = new System.Drawing.Size(49, 84);
			this.r4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r4.TabIndex = 64;
			this.r4.TabStop = false;
			// 
			// r5
			// 
			this.r5.Image = LCDRes._4bfix;
			this.r5.Location = new System.Drawing.Point(273, 106);
			this.r5.Name = "r5";
			this.r5.Size = new System.Drawing.Size(49, 84);
			this.r5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r5.TabIndex = 63;
			this.r5.TabStop = false;
			// 
			// r6
			// 
			this.r6.Image = LCDRes._3bfix;
			this.r6.Location = new System.Drawing.Point(221, 106);
			this.r6.Name = "r6";
			this.r6.Size = new System.Drawing.Size(49, 84);
			this.r6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r6.TabIndex = 62;
			this.r6.TabStop = false;
			// 
			// r7
			// 
			this.r7.Image = LCDRes._2bfix;
			this.r7.Location = new System.Drawing.Point(169, 106);
			this.r7.Name = "r7";
			this.r7.Size = new System.Drawing.Size(49, 84);
			this.r7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r7.TabIndex = 61;
			this.r7.TabStop = false;
			// 
			// r8
			// 
			this.r8.Image = LCDRes._1bfix;
			this.r8.Location = new System.Drawing.Point(117, 106);
			this.r8.Name = "r8";
			this.r8.Size = new System.Drawing.Size(49, 84);
			this.r8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r8.TabIndex = 60;
			this.r8.TabStop = false;
			// 
			// r9
			// 
			this.r9.Image = LCDRes._0bfix;
			this.r9.Location = new System.Drawing.Point(65, 106);
			this.r9.Name = "r9";
			this.r9.Size = new System.Drawing.Size(49, 84);
			this.r9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r9.TabIndex = 59;
			this.r9.TabStop = false;
			// 
			// e11
			// 
			this.e11.Image = LCDRes.blank;
			this.e11.Location = new System.Drawing.Point(604, 40);
			this.e11.Name = "e11";
			this.e11.Size = new System.Drawing.Size(44, 53);
			this.e11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e11.TabIndex = 58;
			this.e11.TabStop = false;
			// 
			// e10
			// 
			this.e10.Image = LCDRes.blank;
			this.e10.Location = new System.Drawing.Point(555, 40);
			this.e10.Name = "e10";
			this.e10.Size = new System.Drawing.Size(44, 53);
			this.e10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e10.TabIndex = 57;
			this.e10.TabStop = false;
			// 
			// e9
			// 
			this.e9.Image = LCDRes.blank;
			this.e9.Location = new System.Drawing.Point(506, 40);
			this.e9.Name = "e9";
			this.e9.Size = new System.Drawing.Size(44, 53);
			this.e9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e9.TabIndex = 56;
			this.e9.TabStop = false;
			// 
			// e8
			// 
			this.e8.Image = LCDRes.blank;
			this.e8.Location = new System.Drawing.Point(457, 40);
			this.e8.Name = "e8";
			this.e8.Size = new System.Drawing.Size(44, 53);
			this.e8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e8.TabIndex = 55;
			this.e8.TabStop = false;
			// 
			// e7
			// 
			this.e7.Image = LCDRes.blank;
			this.e7.Location = new System.Drawing.Point(408, 40);
			this.e7.Name = "e7";
			this.e7.Size = new System.Drawing.Size(44, 53);
			this.e7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e7.TabIndex = 54;
			this.e7.TabStop = false;
			// 
			// e6
			// 
			this.e6.Image = LCDRes.blank;
			this.e6.Location = new System.Drawing.Point(359, 40);
			this.e6.Name = "e6";
			this.e6.Size = new System.Drawing.Size(44, 53);
			this.e6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e6.TabIndex = 53;
			this.e6.TabStop = false;
			// 
			// e5
			// 
			this.e5.Image = LCDRes.blank;
			this.e5.Location = new System.Drawing.Point(310, 40);
			this.e5.Name = "e5";
			this.e5.Size = new System.Drawing.Size(44, 53);
			this.e5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e5.TabIndex = 52;
			this.e5.TabStop = false;
			// 
			// e4
			// 
			this.e4.Image = LCDRes.blank;
			this.e4.Location = new System.Drawing.Point(261, 40);
			this.e4.Name = "e4";
			this.e4.Size = new System.Drawing.Size(44, 53);
			this.e4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e4.TabIndex = 51;
			this.e4.TabStop = false;
			// 
			// e3
			// 
			this.e3.Image = LCDRes.blank;
			this.e3.Location = new System.Drawing.Point(212, 40);
			this.e3.Name = "e3";
			this.e3.Size = new System.Drawing.Size(44, 53);
			this.e3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e3.TabIndex = 50;
			this.e3.TabStop = false;
			// 
			// e2
			// 
			this.e2.Image = LCDRes.blank;
			this.e2.Location = new System.Drawing.Point(163, 40);
			this.e2.Name = "e2";
			this.e2.Size = new System.Drawing.Size(44, 53);
			this.e2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e2.TabIndex = 49;
			this.e2.TabStop = false;
			// 
			// e1
			// 
			this.e1.Image = LCDRes.blank;
			this.e1.Location = new System.Drawing.Point(114, 40);
			this.e1.Name = "e1";
			this.e1.Size = new System.Drawing.Size(44, 53);
			this.e1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e1.TabIndex = 48;
			this.e1.TabStop = false;
			// 
			// e0
			// 
			this.e0.Image = LCDRes.blank;
			this.e0.Location = new System.Drawing.Point(65, 40);
			this.e0.Name = "e0";
			this.e0.Size = new System.Drawing.Size(44, 53);
			this.e0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.e0.TabIndex = 47;
			this.e0.TabStop = false;
			// 
			// r9m
			// 
			this.r9m.Image = LCDRes.comma_blank;
			this.r9m.Location = new System.Drawing.Point(105, 184);
			this.r9m.Name = "r9m";
			this.r9m.Size = new System.Drawing.Size(13, 20);
			this.r9m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r9m.TabIndex = 69;
			this.r9m.TabStop = false;
			// 
			// r8m
			// 
			this.r8m.Image = LCDRes.comma_blank;
			this.r8m.Location = new System.Drawing.Point(157, 184);
			this.r8m.Name = "r8m";
			this.r8m.Size = new System.Drawing.Size(13, 20);
			this.r8m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r8m.TabIndex = 70;
			this.r8m.TabStop = false;
			// 
			// r7m
			// 
			this.r7m.Image = LCDRes.comma_blank;
			this.r7m.Location = new System.Drawing.Point(209, 184);
			this.r7m.Name = "r7m";
			this.r7m.Size = new System.Drawing.Size(13, 20);
			this.r7m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r7m.TabIndex = 71;
			this.r7m.TabStop = false;
			// 
			// r6m
			// 
			this.r6m.Image = LCDRes.comma_blank;
			this.r6m.Location = new System.Drawing.Point(261, 184);
			this.r6m.Name = "r6m";
			this.r6m.Size = new System.Drawing.Size(13, 20);
			this.r6m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r6m.TabIndex = 72;
			this.r6m.TabStop = false;
			// 
			// r5m
			// 
			this.r5m.Image = LCDRes.comma_blank;
			this.r5m.Location = new System.Drawing.Point(313, 184);
			this.r5m.Name = "r5m";
			this.r5m.Size = new System.Drawing.Size(13, 20);
			this.r5m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r5m.TabIndex = 73;
			this.r5m.TabStop = false;
			// 
			// r4m
			// 
			this.r4m.Image = LCDRes.comma_blank;
			this.r4m.Location = new System.Drawing.Point(365, 184);
			this.r4m.Name = "r4m";
			this.r4m.Size = new System.Drawing.Size(13, 20);
			this.r4m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r4m.TabIndex = 74;
			this.r4m.TabStop = false;
			// 
			// r3m
			// 
			this.r3m.Image = LCDRes.comma_blank;
			this.r3m.Location = new System.Drawing.Point(417, 184);
			this.r3m.Name = "r3m";
			this.r3m.Size = new System.Drawing.Size(13, 20);
			this.r3m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r3m.TabIndex = 75;
			this.r3m.TabStop = false;
			// 
			// r2m
			// 
			this.r2m.Image = LCDRes.comma_blank;
			this.r2m.Location = new System.Drawing.Point(469, 184);
			this.r2m.Name = "r2m";
			this.r2m.Size = new System.Drawing.Size(13, 20);
			this.r2m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r2m.TabIndex = 76;
			this.r2m.TabStop = false;
			// 
			// r1m
			// 
			this.r1m.Image = LCDRes.comma_blank;
			this.r1m.Location = new System.Drawing.Point(521, 184);
			this.r1m.Name = "r1m";
			this.r1m.Size = new System.Drawing.Size(13, 20);
			this.r1m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r1m.TabIndex = 77;
			this.r1m.TabStop = false;
			// 
			// r0m
			// 
			this.r0m.Image = LCDRes.comma_blank;
			this.r0m.Location = new System.Drawing.Point(573, 184);
			this.r0m.Name = "r0m";
			this.r0m.Size = new System.Drawing.Size(13, 20);
			this.r0m.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r0m.TabIndex = 78;
			this.r0m.TabStop = false;
			// 
			// r10
			// 
			this.r10.Image = LCDRes.minusbfix;
			this.r10.Location = new System.Drawing.Point(21, 143);
			this.r10.Name = "r10";
			this.r10.Size = new System.Drawing.Size(33, 11);
			this.r10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.r10.TabIndex = 79;
			this.r10.TabStop = false;
			// 
			// shiftP
			// 
			this.shiftP.Image = LCDRes.shift;
			this.shiftP.Location = new System.Drawing.Point(20, 11);
			this.shiftP.Name = "shiftP";
			this.shiftP.Size = new System.Drawing.Size(17, 20);
			this.shiftP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.shiftP.TabIndex = 80;
			this.shiftP.TabStop = false;
			this.shiftP.Visible = false;
			// 
			// alphaP
			// 
			this.alphaP.Image = LCDRes.alpha;
			this.alphaP.Location = new System.Drawing.Point(39, 11);
			this.alphaP.Name = "alphaP";
			this.alphaP.Size = new System.Drawing.Size(18, 20);
			this.alphaP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.alphaP.TabIndex = 81;
			this.alphaP.TabStop = false;
			this.alphaP.Visible = false;
			// 
			// stoP
			// 
			this.stoP.Image = LCDRes.sto;
			this.stoP.Location = new System.Drawing.Point(117, 15);
			this.stoP.Name = "stoP";
			this.stoP.Size = new System.Drawing.Size(39, 15);
			this.stoP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.stoP.TabIndex = 82;
			this.stoP.TabStop = false;
			this.stoP.Visible = false;
			// 
			// rclP
			// 
			this.rclP.Image = LCDRes.rcl;
			this.rclP.Location = new System.Drawing.Point(157, 15);
			this.rclP.Name = "rclP";
			this.rclP.Size = new System.Drawing.Size(39, 15);
			this.rclP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.rclP.TabIndex = 83;
			this.rclP.TabStop = false;
			this.rclP.Visible = false;
			// 
			// eqnP
			// 
			this.eqnP.Image = LCDRes.eqn;
			this.eqnP.Location = new System.Drawing.Point(422, 15);
			this.eqnP.Name = "eqnP";
			this.eqnP.Size = new System.Drawing.Size(41, 15);
			this.eqnP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.eqnP.TabIndex = 84;
			this.eqnP.TabStop = false;
			this.eqnP.Visible = false;
			// 
			// riP
			// 
			this.riP.Image = LCDRes.ri;
			this.riP.Location = new System.Drawing.Point(663, 15);
			this.riP.Name = "riP";
			this.riP.Size = new System.Drawing.Size(43, 15);
			this.riP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.riP.TabIndex = 85;
			this.riP.TabStop = false;
			this.riP.Visible = false;
			// 
			// x10
			// 
			this.x10.Image = LCDRes.x10;
			this.x10.Location = new System.Drawing.Point(595, 147);
			this.x10.Name = "x10";
			this.x10.Size = new System.Drawing.Size(33, 16);
			this.x10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.x10.TabIndex = 86;
			this.x10.TabStop = false;
			this.x10.Visible = false;
			// 
			// exp1
			// 
			this.exp1.Image = LCDRes.c_blank;
			this.exp1.Location = new System.Drawing.Point(640, 104);
			this.exp1.Name = "exp1";
			this.exp1.Size = new System.Drawing.Size(22, 38);
			this.exp1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.exp1.TabIndex = 87;
			this.exp1.TabStop = false;
			// 
			// exp0
			// 
			this.exp0.Image = LCDRes.c_blank;
			this.exp0.Location = new System.Drawing.Point(665, 104);
			this.exp0.Name = "exp0";
			this.exp0.Size = new System.Drawing.Size(22, 38);
			this.exp0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.exp0.TabIndex = 88;
			this.exp0.TabStop = false;
			// 
			// exp2
			// 
			this.exp2.Image = LCDRes.minusc;
			this.exp2.Location = new System.Drawing.Point(623, 121);
			this.exp2.Name = "exp2";
			this.exp2.Size = new System.Drawing.Size(15, 5);
			this.exp2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.exp2.TabIndex = 89;
			this.exp2.TabStop = false;
			// 
			// iP
			// 
			this.iP.Image = LCDRes.iImage;
			this.iP.Location = new System.Drawing.Point(593, 179);
			this.iP.Name = "iP";
			this.iP.Size = new System.Drawing.Size(15, 27);
			this.iP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.iP.TabIndex = 90;
			this.iP.TabStop = false;
			this.iP.Visible = false;
			// 
			// padRightP
			// 
			this.padRightP.Image = LCDRes.fwd;
			this.padRightP.Location = new System.Drawing.Point(658, 70);
			this.padRightP.Name = "padRightP";
			this.padRightP.Size = new System.Drawing.Size(25, 25);
			this.padRightP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.padRightP.TabIndex = 91;
			this.padRightP.TabStop = false;
			this.padRightP.Visible = false;
			// 
			// padLeftP
			// 
			this.padLeftP.Image = LCDRes.bkw;
			this.padLeftP.Location = new System.Drawing.Point(30, 70);
			this.padLeftP.Name = "padLeftP";
			this.padLeftP.Size = new System.Drawing.Size(25, 25);
			this.padLeftP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.padLeftP.TabIndex = 92;
			this.padLeftP.TabStop = false;
			this.padLeftP.Visible = false;
			// 
			// UpP
			// 
			this.UpP.Image = LCDRes.up;
			this.UpP.Location = new System.Drawing.Point(658, 41);
			this.UpP.Name = "UpP";
			this.UpP.Size = new System.Drawing.Size(22, 10);
			this.UpP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.UpP.TabIndex = 93;
			this.UpP.TabStop = false;
			this.UpP.Visible = false;
			// 
			// DownP
			// 
			this.DownP.Image = LCDRes.down;
			this.DownP.Location = new System.Drawing.Point(658, 54);
			this.DownP.Name = "DownP";
			this.DownP.Size = new System.Drawing.Size(22, 9);
			this.DownP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.DownP.TabIndex = 94;
			this.DownP.TabStop = false;
			this.DownP.Visible = false;
			// 
			// mStatus
			// 
			this.mStatus.BackColor = System.Drawing.Color.Transparent;
			this.mStatus.Image = LCDRes.mStatus;
			this.mStatus.Location = new System.Drawing.Point(98, 15);
			this.mStatus.Name = "mStatus";
			this.mStatus.Size = new System.Drawing.Size(15, 15);
			this.mStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.mStatus.TabIndex = 99;
			this.mStatus.TabStop = false;
			this.mStatus.Visible = false;
			// 
			// degP
			// 
			this.degP.Image = LCDRes.deg;
			this.degP.Location = new System.Drawing.Point(466, 11);
			this.degP.Name = "degP";
			this.degP.Size = new System.Drawing.Size(17, 20);
			this.degP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.degP.TabIndex = 100;
			this.degP.TabStop = false;
			// 
			// radP
			// 
			this.radP.Image = LCDRes.rad;
			this.radP.Location = new System.Drawing.Point(484, 11);
			this.radP.Name = "radP";
			this.radP.Size = new System.Drawing.Size(17, 20);
			this.radP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.radP.TabIndex = 101;
			this.radP.TabStop = false;
			// 
			// gradP
			// 
			this.gradP.Image = LCDRes.grad;
			this.gradP.Location = new System.Drawing.Point(502, 11);
			this.gradP.Name = "gradP";
			this.gradP.Size = new System.Drawing.Size(17, 20);
			this.gradP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.gradP.TabIndex = 102;
			this.gradP.TabStop = false;
			// 
			// cmplxP
			// 
			this.cmplxP.Image = LCDRes.cmplx;
			this.cmplxP.Location = new System.Drawing.Point(269, 15);
			this.cmplxP.Name = "cmplxP";
			this.cmplxP.Size = new System.Drawing.Size(69, 15);
			this.cmplxP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.cmplxP.TabIndex = 103;
			this.cmplxP.TabStop = false;
			this.cmplxP.Visible = false;
			// 
			// angleP
			// 
			this.angleP.Image = LCDRes.angle;
			this.angleP.Location = new System.Drawing.Point(15, 166);
			this.angleP.Name = "angleP";
			this.angleP.Size = new System.Drawing.Size(36, 34);
			this.angleP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.angleP.TabIndex = 104;
			this.angleP.TabStop = false;
			this.angleP.Visible = false;
			// 
			// dispP
			// 
			this.dispP.Image = LCDRes.disp;
			this.dispP.Location = new System.Drawing.Point(627, 177);
			this.dispP.Name = "dispP";
			this.dispP.Size = new System.Drawing.Size(57, 28);
			this.dispP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.dispP.TabIndex = 105;
			this.dispP.TabStop = false;
			this.dispP.Visible = false;
			// 
			// vctP
			// 
			this.vctP.Image = LCDRes.vct;
			this.vctP.Location = new System.Drawing.Point(381, 15);
			this.vctP.Name = "vctP";
			this.vctP.Size = new System.Drawing.Size(40, 15);
			this.vctP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.vctP.TabIndex = 106;
			this.vctP.TabStop = false;
			this.vctP.Visible = false;
			// 
			// matP
			// 
			this.matP.Image = LCDRes.mat;
			this.matP.Location = new System.Drawing.Point(339, 15);
			this.matP.Name = "matP";
			this.matP.Size = new System.Drawing.Size(41, 15);
			this.matP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.matP.TabIndex = 107;
			this.matP.TabStop = false;
			this.matP.Visible = false;
			// 
			// sdP
			// 
			this.sdP.Image = LCDRes.sd;
			this.sdP.Location = new System.Drawing.Point(196, 15);
			this.sdP.Name = "sdP";
			this.sdP.Size = new System.Drawing.Size(25, 15);
			this.sdP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.sdP.TabIndex = 108;
			this.sdP.TabStop = false;
			this.sdP.Visible = false;
			// 
			// fixP
			// 
			this.fixP.Image = LCDRes.fix;
			this.fixP.Location = new System.Drawing.Point(522, 15);
			this.fixP.Name = "fixP";
			this.fixP.Size = new System.Drawing.Size(30, 15);
			this.fixP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.fixP.TabIndex = 109;
			this.fixP.TabStop = false;
			this.fixP.Visible = false;
			// 
			// sciP
			// 
			this.sciP.Image = LCDRes.sci;
			this.sciP.Location = new System.Drawing.Point(553, 15);
			this.sciP.Name = "sciP";
			this.sciP.Size = new System.Drawing.Size(31, 15);
			this.sciP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.sciP.TabIndex = 110;
			this.sciP.TabStop = false;
			this.sciP.Visible = false;
			// 
			// engP
			// 
			this.engP.Image = LCDRes.eng;
			this.engP.Location = new System.Drawing.Point(624, 15);
			this.engP.Name = "engP";
			this.engP.Size = new System.Drawing.Size(36, 19);
			this.engP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.engP.TabIndex = 111;
			this.engP.TabStop = false;
			this.engP.Visible = false;
			// 
			// regP
			// 
			this.regP.Image = LCDRes.reg;
			this.regP.Location = new System.Drawing.Point(226, 15);
			this.regP.Name = "regP";
			this.regP.Size = new System.Drawing.Size(42, 15);
			this.regP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.regP.TabIndex = 112;
			this.regP.TabStop = false;
			this.regP.Visible = false;
			// 
			// hypP
			// 
			this.hypP.Image = LCDRes.hyp;
			this.hypP.Location = new System.Drawing.Point(61, 15);
			this.hypP.Name = "hypP";
			this.hypP.Size = new System.Drawing.Size(33, 19);
			this.hypP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.hypP.TabIndex = 113;
			this.hypP.TabStop = false;
			this.hypP.Visible = false;
			// 
			// rthP
			// 
			this.rthP.Image = LCDRes.rth;
			this.rthP.Location = new System.Drawing.Point(588, 16);
			this.rthP.Name = "rthP";
			this.rthP.Size = new System.Drawing.Size(33, 14);
			this.rthP.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.rthP.TabIndex = 114;
			this.rthP.TabStop = false;
			this.rthP.Visible = false;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(92, 26);
			// 
			// dToolStripMenuItem
			// 
			this.dToolStripMenuItem.Name = "dToolStripMenuItem";
			this.dToolStripMenuItem.Size = new System.Drawing.Size(91, 22);
			this.dToolStripMenuItem.Text = "d";
			// 
			// LCD
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(193)))), ((int)(((byte)(197)))), ((int)(((byte)(182)))));
			this.ClientSize = new System.Drawing.Size(715, 210);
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
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "LCD";
			this.ShowInTaskbar = false;
			this.Text = "DORDARIO 570MS - Large Screen";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.LCD_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.rthP)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Holds the combined OnConnect handlers; it is null until the first handler is added and
		/// again after the last one is removed.
		/// </summary>
		private System.EventHandler af;
		private void LCD_Load(object sender, System.EventArgs e)
		{
			// With no subscribers, loading the form does nothing extra.
			if (af!=null)
				af(sender,e);
		}
		
		/// <summary>
		/// The accessors store handlers in af instead of a compiler-made field, and Synchronized
		/// locks the instance during add and remove so that two concurrent subscriptions cannot
		/// overwrite each other.
		/// </summary>
		public event System.EventHandler OnConnect
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				af +=value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				af -= value;
			}
		}

		/// <summary>
		/// The r row sits at y=106 and runs right to left in 52-pixel steps: r0 is at x=533, r1 at
		/// 481, and r9 at 65.
		/// </summary>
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
		/// <summary>
		/// The e row sits at y=40 and runs left to right in 49-pixel steps, from e0 at x=65 to e11
		/// at 604, and every box starts with the blank image.
		/// </summary>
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
		/// <summary>
		/// Each rNm box sits at y=184, 40 pixels right of its r box; for example, r9 is at x=65 and
		/// r9m is at 105.
		/// </summary>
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
		/// <summary>
		/// r10 sits at x=21, left of r9, the leftmost r box.
		/// </summary>
		public System.Windows.Forms.PictureBox r10;
		public System.Windows.Forms.PictureBox shiftP;
		public System.Windows.Forms.PictureBox alphaP;
		public System.Windows.Forms.PictureBox stoP;
		public System.Windows.Forms.PictureBox rclP;
		public System.Windows.Forms.PictureBox padRightP;
		public System.Windows.Forms.PictureBox padLeftP;
		public System.Windows.Forms.PictureBox x10;
		/// <summary>
		/// exp1 and exp0 sit at x=640 and 665, right of the r row, and exp2 sits further left at
		/// x=623.
		/// </summary>
		public System.Windows.Forms.PictureBox exp1;
		public System.Windows.Forms.PictureBox exp0;
		public System.Windows.Forms.PictureBox exp2;
		public System.Windows.Forms.PictureBox UpP;
		public System.Windows.Forms.PictureBox DownP;
		public System.Windows.Forms.PictureBox eqnP;
		public System.Windows.Forms.PictureBox mStatus;
		/// <summary>
		/// degP, radP and gradP start visible, while most other indicator boxes start hidden.
		/// </summary>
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
		public System.Windows.Forms.PictureBox rthP;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem dToolStripMenuItem;
	}
}
