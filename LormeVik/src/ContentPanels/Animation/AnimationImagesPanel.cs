/*
 * Shows a paged four-by-four grid of thumbnail images, taken from a subfolder of content/Animation
 * that the state field names. Each time the control is shown or hidden, VisibleChanged re-reads
 * that folder into filename, returns to page 1 and calls refreshData. refreshData loads the
 * current page's images into the sixteen buttons that Load collected in buttonArray, and it
 * records their paths in realFilename. The paging buttons change pageNumber and call refreshData
 * again. A thumbnail click passes its slot to showPicture. For a star category, showPicture points
 * the embedded star panel at a folder derived from the file name; for any other category it hands
 * the path to the dialog supplied earlier through setDiyDialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using LormeVik.ContentPanels;

namespace LormeVik.ContentPanels.Animation
{
	/// <summary>
	/// Summary description for AnimationImagesPanel.
	/// </summary>
	public class AnimationImagesPanel : System.Windows.Forms.UserControl
	{
		private LormeVik.Library.CoolButton.CoolButton coolButton6;
		private LormeVik.Library.CoolButton.CoolButton coolButton5;
		private LormeVik.Library.CoolButton.CoolButton coolButton4;
		private LormeVik.Library.CoolButton.CoolButton coolButton3;
		private LormeVik.Library.CoolButton.CoolButton coolButton2;
		private LormeVik.Library.CoolButton.CoolButton coolButton1;
		private LormeVik.Library.CoolButton.CoolButton coolButton0;
		private LormeVik.Library.CoolButton.CoolButton coolButton7;
		private System.Windows.Forms.TextBox pageTextBox;
		private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;
		private LormeVik.Library.CoolButton.CoolButton FirstCoolButton;
		private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
		private LormeVik.Library.CoolButton.CoolButton nextCoolButton;
		private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
		/// <summary>
		/// One-based page index; page n shows files (n-1)*16 through n*16-1 of filename.
		/// </summary>
		private int pageNumber=1;//页码
		/// <summary>
		/// Full paths in the order Directory.GetFiles returns them; null until VisibleChanged first
		/// runs, and the paging handlers and refreshData all index into it.
		/// </summary>
		private string[] filename;//文件的完整路径
		private System.Windows.Forms.Panel controlPanel;
		/// <summary>
		/// Thumbnail buttons in grid order, so refreshData can address them by slot 0 to 15.
		/// </summary>
		private ArrayList buttonArray=new ArrayList();
		private LormeVik.Library.CoolButton.CoolButton coolButton8;
		private LormeVik.Library.CoolButton.CoolButton coolButton9;
		private LormeVik.Library.CoolButton.CoolButton coolButton10;
		private LormeVik.Library.CoolButton.CoolButton coolButton11;
		/// <summary>
		/// Paths shown on the current page, in button order, so realFilename[i] is the file behind
		/// thumbnail button i.
		/// </summary>
		private ArrayList realFilename=new ArrayList();
		private StarPanel starPanel1;
		private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
		private LormeVik.Library.CoolButton.CoolButton coolButton12;
		private LormeVik.Library.CoolButton.CoolButton coolButton13;
		private LormeVik.Library.CoolButton.CoolButton coolButton14;
		private LormeVik.Library.CoolButton.CoolButton coolButton15;
		public LormeVik.DIYDialog.DIYFormDialog diyDialog;
		/// <summary>
		/// Subfolder name under content\Animation that VisibleChanged lists, so it must be set
		/// before the panel is shown; the values "manStar", "girlStar" and "com" also make the
		/// first thumbnails open the star panel.
		/// </summary>
		public string state="";
		public string star="";

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls only; buttonArray stays empty and the thumbnail colours unset until
		/// Load runs.
		/// </summary>
		public AnimationImagesPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned by InitializeComponent, so it stays null and only the
			// base disposal does work here.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AnimationImagesPanel));
			this.coolButton6 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton5 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton4 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton3 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton0 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton7 = new LormeVik.Library.CoolButton.CoolButton();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.pageTextBox = new System.Windows.Forms.TextBox();
			this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.FirstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton8 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton9 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton10 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton11 = new LormeVik.Library.CoolButton.CoolButton();
			this.starPanel1 = new LormeVik.ContentPanels.Animation.StarPanel();
			this.coolButton12 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton13 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton14 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton15 = new LormeVik.Library.CoolButton.CoolButton();
			this.controlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// coolButton6
			// 
			this.coolButton6.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton6.BorderImage")));
			this.coolButton6.DisableImage = null;
			this.coolButton6.EnableBtn = true;
			this.coolButton6.Location = new System.Drawing.Point(280, 144);
			this.coolButton6.MouseDownImage = null;
			this.coolButton6.MouseOverImage = null;
			this.coolButton6.Name = "coolButton6";
			this.coolButton6.OriginalImage = null;
			this.coolButton6.Size = new System.Drawing.Size(130, 127);
			this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton6.TabIndex = 15;
			this.coolButton6.Click += new System.EventHandler(this.coolButton6_Click);
			// 
			// coolButton5
			// 
			this.coolButton5.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton5.BorderImage")));
			this.coolButton5.DisableImage = null;
			this.coolButton5.EnableBtn = true;
			this.coolButton5.Location = new System.Drawing.Point(144, 144);
			this.coolButton5.MouseDownImage = null;
			this.coolButton5.MouseOverImage = null;
			this.coolButton5.Name = "coolButton5";
			this.coolButton5.OriginalImage = null;
			this.coolButton5.Size = new System.Drawing.Size(130, 127);
			this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton5.TabIndex = 14;
			this.coolButton5.Click += new System.EventHandler(this.coolButton5_Click);
			// 
			// coolButton4
			// 
			this.coolButton4.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton4.BorderImage")));
			this.coolButton4.DisableImage = null;
			this.coolButton4.EnableBtn = true;
			this.coolButton4.Location = new System.Drawing.Point(8, 144);
			this.coolButton4.MouseDownImage = null;
			this.coolButton4.MouseOverImage = null;
			this.coolButton4.Name = "coolButton4";
			this.coolButton4.OriginalImage = null;
			this.coolButton4.Size = new System.Drawing.Size(130, 127);
			this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton4.TabIndex = 13;
			this.coolButton4.Click += new System.EventHandler(this.coolButton4_Click);
			// 
			// coolButton3
			// 
			this.coolButton3.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton3.BorderImage")));
			this.coolButton3.DisableImage = null;
			this.coolButton3.EnableBtn = true;
			this.coolButton3.Location = new System.Drawing.Point(416, 8);
			this.coolButton3.MouseDownImage = null;
			this.coolButton3.MouseOverImage = null;
			this.coolButton3.Name = "coolButton3";
			this.coolButton3.OriginalImage = null;
			this.coolButton3.Size = new System.Drawing.Size(130, 127);
			this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton3.TabIndex = 12;
			this.coolButton3.Click += new System.EventHandler(this.coolButton3_Click);
			// 
			// coolButton2
			// 
			this.coolButton2.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton2.BorderImage")));
			this.coolButton2.DisableImage = null;
			this.coolButton2.EnableBtn = true;
			this.coolButton2.Location = new System.Drawing.Point(280, 8);
			this.coolButton2.MouseDownImage = null;
			this.coolButton2.MouseOverImage = null;
			this.coolButton2.Name = "coolButton2";
			this.coolButton2.OriginalImage = null;
			this.coolButton2.Size = new System.Drawing.Size(130, 127);
			this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton2.TabIndex = 11;
			this.coolButton2.Click += new System.EventHandler(this.coolButton2_Click);
			// 
			// coolButton1
			// 
			this.coolButton1.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.BorderImage")));
			this.coolButton1.DisableImage = null;
			this.coolButton1.EnableBtn = true;
			this.coolButton1.Location = new System.Drawing.Point(144, 8);
			this.coolButton1.MouseDownImage = null;
			this.coolButton1.MouseOverImage = null;
			this.coolButton1.Name = "coolButton1";
			this.coolButton1.OriginalImage = null;
			this.coolButton1.Size = new System.Drawing.Size(130, 127);
			this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton1.TabIndex = 10;
			this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
			// 
			// coolButton0
			// 
			this.coolButton0.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton0.BorderImage")));
			this.coolButton0.DisableImage = null;
			this.coolButton0.EnableBtn = true;
			this.coolButton0.Location = new System.Drawing.Point(8, 8);
			this.coolButton0.MouseDownImage = null;
			this.coolButton0.MouseOverImage = null;
			this.coolButton0.Name = "coolButton0";
			this.coolButton0.OriginalImage = null;
			this.coolButton0.Size = new System.Drawing.Size(130, 127);
			this.coolButton0.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton0.TabIndex = 16;
			this.coolButton0.Click += new System.EventHandler(this.coolButton0_Click);
			// 
			// coolButton7
			// 
			this.coolButton7.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton7.BorderImage")));
			this.coolButton7.DisableImage = null;
			this.coolButton7.EnableBtn = true;
			this.coolButton7.Location = new System.Drawing.Point(416, 144);
			this.coolButton7.MouseDownImage = null;
			this.coolButton7.MouseOverImage = null;
			this.coolButton7.Name = "coolButton7";
			this.coolButton7.OriginalImage = null;
			this.coolButton7.Size = new System.Drawing.Size(130, 127);
			this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton7.TabIndex = 0;
			this.coolButton7.Click += new System.EventHandler(this.coolButton7_Click);
			// 
			// controlPanel
			// 
			this.controlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.controlPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(248)), ((System.Byte)(190)), ((System.Byte)(186)));
			this.controlPanel.Controls.Add(this.homeCoolButton);
			this.controlPanel.Controls.Add(this.pageTextBox);
			this.controlPanel.Controls.Add(this.pageNoBGCoolButton);
			this.controlPanel.Controls.Add(this.FirstCoolButton);
			this.controlPanel.Controls.Add(this.lastCoolButton);
			this.controlPanel.Controls.Add(this.nextCoolButton);
			this.controlPanel.Controls.Add(this.previousCoolButton);
			this.controlPanel.Location = new System.Drawing.Point(0, 544);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(552, 32);
			this.controlPanel.TabIndex = 39;
			// 
			// homeCoolButton
			// 
			this.homeCoolButton.BorderImage = null;
			this.homeCoolButton.DisableImage = null;
			this.homeCoolButton.EnableBtn = true;
			this.homeCoolButton.Location = new System.Drawing.Point(56, 2);
			this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
			this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
			this.homeCoolButton.Name = "homeCoolButton";
			this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
			this.homeCoolButton.Size = new System.Drawing.Size(70, 30);
			this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.homeCoolButton.TabIndex = 45;
			this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
			// 
			// pageTextBox
			// 
			this.pageTextBox.Location = new System.Drawing.Point(486, 7);
			this.pageTextBox.Name = "pageTextBox";
			this.pageTextBox.Size = new System.Drawing.Size(24, 22);
			this.pageTextBox.TabIndex = 43;
			this.pageTextBox.Text = "";
			// 
			// pageNoBGCoolButton
			// 
			this.pageNoBGCoolButton.BorderImage = null;
			this.pageNoBGCoolButton.DisableImage = null;
			this.pageNoBGCoolButton.EnableBtn = true;
			this.pageNoBGCoolButton.Location = new System.Drawing.Point(456, 2);
			this.pageNoBGCoolButton.MouseDownImage = null;
			this.pageNoBGCoolButton.MouseOverImage = null;
			this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
			this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
			this.pageNoBGCoolButton.Size = new System.Drawing.Size(82, 31);
			this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.pageNoBGCoolButton.TabIndex = 44;
			// 
			// FirstCoolButton
			// 
			this.FirstCoolButton.BorderImage = null;
			this.FirstCoolButton.DisableImage = null;
			this.FirstCoolButton.EnableBtn = true;
			this.FirstCoolButton.Location = new System.Drawing.Point(128, 2);
			this.FirstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseDownImage")));
			this.FirstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseOverImage")));
			this.FirstCoolButton.Name = "FirstCoolButton";
			this.FirstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.OriginalImage")));
			this.FirstCoolButton.Size = new System.Drawing.Size(70, 30);
			this.FirstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.FirstCoolButton.TabIndex = 42;
			this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
			// 
			// lastCoolButton
			// 
			this.lastCoolButton.BorderImage = null;
			this.lastCoolButton.DisableImage = null;
			this.lastCoolButton.EnableBtn = true;
			this.lastCoolButton.Location = new System.Drawing.Point(384, 2);
			this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
			this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
			this.lastCoolButton.Name = "lastCoolButton";
			this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
			this.lastCoolButton.Size = new System.Drawing.Size(65, 30);
			this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.lastCoolButton.TabIndex = 41;
			this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
			// 
			// nextCoolButton
			// 
			this.nextCoolButton.BorderImage = null;
			this.nextCoolButton.DisableImage = null;
			this.nextCoolButton.EnableBtn = true;
			this.nextCoolButton.Location = new System.Drawing.Point(296, 2);
			this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
			this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
			this.nextCoolButton.Name = "nextCoolButton";
			this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
			this.nextCoolButton.Size = new System.Drawing.Size(84, 30);
			this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.nextCoolButton.TabIndex = 40;
			this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
			// 
			// previousCoolButton
			// 
			this.previousCoolButton.BorderImage = null;
			this.previousCoolButton.DisableImage = null;
			this.previousCoolButton.EnableBtn = true;
			this.previousCoolButton.Location = new System.Drawing.Point(208, 2);
			this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
			this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
			this.previousCoolButton.Name = "previousCoolButton";
			this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
			this.previousCoolButton.Size = new System.Drawing.Size(84, 30);
			this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.previousCoolButton.TabIndex = 39;
			this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
			// 
			// coolButton8
			// 
			this.coolButton8.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton8.BorderImage")));
			this.coolButton8.DisableImage = null;
			this.coolButton8.EnableBtn = true;
			this.coolButton8.Location = new System.Drawing.Point(8, 280);
			this.coolButton8.MouseDownImage = null;
			this.coolButton8.MouseOverImage = null;
			this.coolButton8.Name = "coolButton8";
			this.coolButton8.OriginalImage = null;
			this.coolButton8.Size = new System.Drawing.Size(130, 127);
			this.coolButton8.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton8.TabIndex = 40;
			this.coolButton8.Click += new System.EventHandler(this.coolButton8_Click);
			// 
			// coolButton9
			// 
			this.coolButton9.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton9.BorderImage")));
			this.coolButton9.DisableImage = null;
			this.coolButton9.EnableBtn = true;
			this.coolButton9.Location = new System.Drawing.Point(144, 280);
			this.coolButton9.MouseDownImage = null;
			this.coolButton9.MouseOverImage = null;
			this.coolButton9.Name = "coolButton9";
			this.coolButton9.OriginalImage = null;
			this.coolButton9.Size = new System.Drawing.Size(130, 127);
			this.coolButton9.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton9.TabIndex = 43;
			this.coolButton9.Click += new System.EventHandler(this.coolButton9_Click);
			// 
			// coolButton10
			// 
			this.coolButton10.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton10.BorderImage")));
			this.coolButton10.DisableImage = null;
			this.coolButton10.EnableBtn = true;
			this.coolButton10.Location = new System.Drawing.Point(280, 280);
			this.coolButton10.MouseDownImage = null;
			this.coolButton10.MouseOverImage = null;
			this.coolButton10.Name = "coolButton10";
			this.coolButton10.OriginalImage = null;
			this.coolButton10.Size = new System.Drawing.Size(130, 127);
			this.coolButton10.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton10.TabIndex = 42;
			this.coolButton10.Click += new System.EventHandler(this.coolButton10_Click);
			// 
			// coolButton11
			// 
			this.coolButton11.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton11.BorderImage")));
			this.coolButton11.DisableImage = null;
			this.coolButton11.EnableBtn = true;
			this.coolButton11.Location = new System.Drawing.Point(416, 280);
			this.coolButton11.MouseDownImage = null;
			this.coolButton11.MouseOverImage = null;
			this.coolButton11.Name = "coolButton11";
			this.coolButton11.OriginalImage = null;
			this.coolButton11.Size = new System.Drawing.Size(130, 127);
			this.coolButton11.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton11.TabIndex = 41;
			this.coolButton11.Click += new System.EventHandler(this.coolButton11_Click);
			// 
			// starPanel1
			// 
			this.starPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(221)), ((System.Byte)(221)));
			this.starPanel1.Location = new System.Drawing.Point(0, 0);
			this.starPanel1.Name = "starPanel1";
			this.starPanel1.Size = new System.Drawing.Size(552, 544);
			this.starPanel1.TabIndex = 44;
			// 
			// coolButton12
			// 
			this.coolButton12.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton12.BorderImage")));
			this.coolButton12.DisableImage = null;
			this.coolButton12.EnableBtn = true;
			this.coolButton12.Location = new System.Drawing.Point(8, 416);
			this.coolButton12.MouseDownImage = null;
			this.coolButton12.MouseOverImage = null;
			this.coolButton12.Name = "coolButton12";
			this.coolButton12.OriginalImage = null;
			this.coolButton12.Size = new System.Drawing.Size(130, 127);
			this.coolButton12.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton12.TabIndex = 45;
			this.coolButton12.Click += new System.EventHandler(this.coolButton12_Click);
			// 
			// coolButton13
			// 
			this.coolButton13.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton13.BorderImage")));
			this.coolButton13.DisableImage = null;
			this.coolButton13.EnableBtn = true;
			this.coolButton13.Location = new System.Drawing.Point(144, 416);
			this.coolButton13.MouseDownImage = null;
			this.coolButton13.MouseOverImage = null;
			this.coolButton13.Name = "coolButton13";
			this.coolButton13.OriginalImage = null;
			this.coolButton13.Size = new System.Drawing.Size(130, 127);
			this.coolButton13.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton13.TabIndex = 48;
			this.coolButton13.Click += new System.EventHandler(this.coolButton13_Click);
			// 
			// coolButton14
			// 
			this.coolButton14.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton14.BorderImage")));
			this.coolButton14.DisableImage = null;
			this.coolButton14.EnableBtn = true;
			this.coolButton14.Location = new System.Drawing.Point(280, 416);
			this.coolButton14.MouseDownImage = null;
			this.coolButton14.MouseOverImage = null;
			this.coolButton14.Name = "coolButton14";
			this.coolButton14.OriginalImage = null;
			this.coolButton14.Size = new System.Drawing.Size(130, 127);
			this.coolButton14.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton14.TabIndex = 47;
			this.coolButton14.Click += new System.EventHandler(this.coolButton14_Click);
			// 
			// coolButton15
			// 
			this.coolButton15.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton15.BorderImage")));
			this.coolButton15.DisableImage = null;
			this.coolButton15.EnableBtn = true;
			this.coolButton15.Location = new System.Drawing.Point(416, 416);
			this.coolButton15.MouseDownImage = null;
			this.coolButton15.MouseOverImage = null;
			this.coolButton15.Name = "coolButton15";
			this.coolButton15.OriginalImage = null;
			this.coolButton15.Size = new System.Drawing.Size(130, 127);
			this.coolButton15.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton15.TabIndex = 46;
			this.coolButton15.Click += new System.EventHandler(this.coolButton15_Click);
			// 
			// AnimationImagesPanel
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.coolButton12);
			this.Controls.Add(this.coolButton13);
			this.Controls.Add(this.coolButton14);
			this.Controls.Add(this.coolButton15);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.coolButton8);
			this.Controls.Add(this.coolButton9);
			this.Controls.Add(this.coolButton10);
			this.Controls.Add(this.coolButton11);
			this.Controls.Add(this.coolButton7);
			this.Controls.Add(this.coolButton6);
			this.Controls.Add(this.coolButton5);
			this.Controls.Add(this.coolButton4);
			this.Controls.Add(this.coolButton3);
			this.Controls.Add(this.coolButton2);
			this.Controls.Add(this.coolButton1);
			this.Controls.Add(this.coolButton0);
			this.Controls.Add(this.starPanel1);
			this.Name = "AnimationImagesPanel";
			this.Size = new System.Drawing.Size(552, 576);
			this.VisibleChanged += new System.EventHandler(this.AnimationImagesPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.AnimationImagesPanel_Load);
			this.controlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region 载入事件
		private void AnimationImagesPanel_Load(object sender, System.EventArgs e)
		{
		 // Order matters: refreshData fills buttonArray[0..15] from the page's files, so the list
		 // must follow the designer's row-major grid, coolButton0 at top left to coolButton15 at
		 // bottom right.
		 buttonArray.Add(coolButton0);
			buttonArray.Add(coolButton1);
			buttonArray.Add(coolButton2);
			buttonArray.Add(coolButton3);
			buttonArray.Add(coolButton4);
			buttonArray.Add(coolButton5);
			buttonArray.Add(coolButton6);
			buttonArray.Add(coolButton7);
			buttonArray.Add(coolButton8);
			buttonArray.Add(coolButton9);
			buttonArray.Add(coolButton10);
			buttonArray.Add(coolButton11);
			buttonArray.Add(coolButton12);
			buttonArray.Add(coolButton13);
			buttonArray.Add(coolButton14);
			buttonArray.Add(coolButton15);

	 // Every thumbnail gets the same background colour, which shows around and behind its loaded
	 // image.
	 coolButton0.BackColor=Color.FromArgb(230,155,159);
			coolButton1.BackColor=Color.FromArgb(230,155,159);
			coolButton2.BackColor=Color.FromArgb(230,155,159);
			coolButton3.BackColor=Color.FromArgb(230,155,159);
			coolButton4.BackColor=Color.FromArgb(230,155,159);
			coolButton5.BackColor=Color.FromArgb(230,155,159);
			coolButton6.BackColor=Color.FromArgb(230,155,159);
			coolButton7.BackColor=Color.FromArgb(230,155,159);
			coolButton8.BackColor=Color.FromArgb(230,155,159);
			coolButton9.BackColor=Color.FromArgb(230,155,159);
			coolButton10.BackColor=Color.FromArgb(230,155,159);
			coolButton11.BackColor=Color.FromArgb(230,155,159);
			coolButton12.BackColor=Color.FromArgb(230,155,159);
			coolButton13.BackColor=Color.FromArgb(230,155,159);
			coolButton14.BackColor=Color.FromArgb(230,155,159);
			coolButton15.BackColor=Color.FromArgb(230,155,159);
			// The star panel covers the whole grid, so it stays hidden until a thumbnail opens it.
			starPanel1.Visible=false;
		
		 
		
		}
		#endregion 

		/// <summary>
		/// 取得外部传入的对象
		/// </summary>
		/// <param name="diyDialog"></param>
		public void setDiyDialog(LormeVik.DIYDialog.DIYFormDialog diyDialog)
		{
			this.diyDialog = diyDialog;
			// The star panel receives the same dialog, so this must run before any thumbnail is
			// clicked.
			this.starPanel1.diyDialog = diyDialog;
		}

		#region 页首
		private void FirstCoolButton_Click(object sender, System.EventArgs e) {
			// Unlike the previous button, this always reloads the page, even when it is already on
			// page 1.
			pageNumber=1;
			pageTextBox.Text=pageNumber.ToString();
			refreshData();
		}
		#endregion

		#region 上一页（previous）
		private void previousCoolButton_Click(object sender, System.EventArgs e) {
			// Stops at page 1, so a click there changes nothing and does not reload.
			if(pageNumber>1) {
				pageNumber=pageNumber-1;
				pageTextBox.Text=pageNumber.ToString();
				refreshData();
			}
		}
		#endregion

		#region 下一页(next)
		private void nextCoolButton_Click(object sender, System.EventArgs e) 
		{
			// True only when files remain past this page; with 16 files, page 1 gives 16 < 16, so
			// it stays put.
			if (pageNumber*16 < filename.Length) {
				pageNumber = pageNumber+1;
				pageTextBox.Text = pageNumber.ToString();
				refreshData();
			}
		}
		#endregion

		#region 尾页
		private void lastCoolButton_Click(object sender, System.EventArgs e) {
			// Rounds up to the page holding the last file: 32 files give page 2, 33 files give
			// 32/16+1 = 3.
			if(filename.Length%16==0) {
				pageNumber=filename.Length/16;
			} else {
				pageNumber=filename.Length/16+1;
			}
			pageTextBox.Text=pageNumber.ToString();
			refreshData();
		}
		#endregion

		#region 刷新数据
		private void refreshData() {
			try {
				 // Cleared first so the list holds only this page's paths; stale entries would
				 // make button i open a file from the previous page.
				 realFilename.Clear();
				// First file index of the page: page 3 starts at (3-1)*16 = 32.
				int startIndex=(pageNumber-1)*16;
				int buttonIndex=0;
				// Visits exactly 16 slots; slots past the end of filename hide their button. With
				// 20 files, page 2 covers indices 16..31, fills buttons 0..3 and hides buttons
				// 4..15.
				while(startIndex<(pageNumber*16)) {
					Library.CoolButton.CoolButton button=(Library.CoolButton.CoolButton)buttonArray[buttonIndex];
					// Kept so the previous image is disposed only after the button holds its
					// replacement, which releases the file handle that Image.FromFile holds open.
					System.Drawing.Image oldImage=button.OriginalImage;
					if(startIndex<filename.Length) {
						// Added before loading, so a file that fails to load still takes its slot
						// and realFilename[i] keeps matching button i.
						realFilename.Add(filename[startIndex]);
						try {
							// Loads the full image file, not a scaled copy; the button shows it
							// with its Normal size mode.
							button.OriginalImage=System.Drawing.Image.FromFile(filename[startIndex]);
							button.Visible=true;
						} catch {
							button.OriginalImage=null;
							button.Visible=false;
						}
					} else {
						button.OriginalImage=null;
						button.Visible=false;
					}
					if(oldImage!=null) {
						oldImage.Dispose();
					}
					startIndex=startIndex+1;
					buttonIndex=buttonIndex+1;
				
				}

			}catch{}

		}
		#endregion

		#region 可见性改变

		private void AnimationImagesPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			try{
				// Runs on both showing and hiding, so each time the star panel closes, the file
				// list is re-read and paging returns to page 1.
				starPanel1.Visible=false;
				// starPanel1 sits behind the thumbnails in z-order until a click brings it to the
				// front.
				starPanel1.SendToBack();
				pageNumber=1;
        // Lists only files directly in the folder, with no filter on extension. If the folder is
        // missing, GetFiles throws and the catch skips refreshData, leaving filename and the
        // buttons as they were, although pageNumber is already 1.
        filename=System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath+"/content/Animation/"+state);

				refreshData();

			}
			catch{}
		}

		#endregion 

		#region 图片点击事件
		/// <summary>
		/// Each handler passes its button's fixed slot number, which showPicture uses to index
		/// realFilename.
		/// </summary>
		private void coolButton0_Click(object sender, System.EventArgs e)
		{
			showPicture(0);
		}

		private void coolButton1_Click(object sender, System.EventArgs e)
		{
			showPicture(1);
		}

		private void coolButton2_Click(object sender, System.EventArgs e)
		{
			showPicture(2);
		}

	 private void coolButton3_Click(object sender, System.EventArgs e)
		{
			showPicture(3);
		}

		private void coolButton4_Click(object sender, System.EventArgs e)
		{
			showPicture(4);
		}

		private void coolButton5_Click(object sender, System.EventArgs e)
		{
			showPicture(5);
		}

		private void coolButton6_Click(object sender, System.EventArgs e)
		{
			showPicture(6);
		}

		private void coolButton7_Click(object sender, System.EventArgs e)
		{
			showPicture(7);
		}

		private void coolButton8_Click(object sender, System.EventArgs e)
		{
			showPicture(8);
		}

		private void coolButton9_Click(object sender, System.EventArgs e)
		{
			showPicture(9);
		}

		private void coolButton10_Click(object sender, System.EventArgs e)
		{
			showPicture(10);
		}

		private void coolButton11_Click(object sender, System.EventArgs e)
		{
			showPicture(11);
		}

		private void coolButton12_Click(object sender, System.EventArgs e)
		{
			showPicture(12);
		}
		
		private void coolButton13_Click(object sender, System.EventArgs e)
		{
			showPicture(13);
		}

		private void coolButton14_Click(object sender, System.EventArgs e)
		{
			showPicture(14);
		}

		private void coolButton15_Click(object sender, System.EventArgs e)
		{
			showPicture(15);
		}

		/// <summary>
		/// A star category opens the star's own pictures; any other category opens the picture in
		/// the animation editor.
		/// </summary>
		private void showPicture(int i)
		{
			// Any exception ends the click silently, for example a null diyDialog or a slot beyond
			// the entries in realFilename.
			try{
				if(this.state=="manStar"||this.state=="girlStar"||this.state=="com") {
					string temp=(string)realFilename[i];
					// Keeps the leading backslash, so "...\girlStar\abc.jpg" becomes "\abc.jpg"
					// and then "\abc", and the star panel directory is
					// content\Animation\girlStar\abc.
					temp=temp.Substring(temp.LastIndexOf(Path.DirectorySeparatorChar));
					// Cuts at the first dot, so "a.b.jpg" yields "\a"; a name with no dot makes
					// Substring throw, and the catch below ignores the click.
					temp=temp.Substring(0,temp.IndexOf("."));
					// Joins "/" with the backslash kept in temp; Windows path handling accepts
					// both separators, so the star panel gets a usable folder path.
					starPanel1.dir=System.Windows.Forms.Application.StartupPath+"/content/Animation/"+state+temp;
					// Brought in front of the thumbnails, which otherwise cover it in z-order.
					starPanel1.BringToFront();
					starPanel1.Visible=true;
				} else {
					// Passes the full path of the clicked file to the dialog given to
					// setDiyDialog.
					diyDialog.showVideoPanel((string)realFilename[i]);
				}
			}
			catch{}
		}

		#endregion

		#region 主页 （Home）
		private void homeCoolButton_Click(object sender, System.EventArgs e) {
			// Hiding the pane raises VisibleChanged, which also hides the star panel and reloads
			// the list.
			this.Visible=false;
		}
		#endregion
	}
}
