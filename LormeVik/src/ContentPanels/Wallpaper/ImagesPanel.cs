/*
 * Shows the image files of one folder under the application's content/Wallpaper directory as a
 * grid of twelve picture buttons, paged by a control bar along the bottom. Whenever the control's
 * visibility changes, it re-reads the folder named by state into filename, returns to page 1 and
 * calls refreshData. refreshData loads that page's images into the buttons held in buttonArray and
 * records their paths in realFilename. A picture click passes its button number to showPicture,
 * which either shows the embedded star panel for that picture or hands the file path to the dialog
 * given to setDiyDialog.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using LormeVik.Library.CoolButton;
using System.IO;

namespace LormeVik.ContentPanels.Wallpaper
{
	/// <summary>
	/// Pages through the wallpaper images of a content folder.
	/// </summary>
	public class ImagesPanel : System.Windows.Forms.UserControl
	{

		#region private field
		/// <summary>
		/// This page number starts from 1.
		/// </summary>
		private int pageNumber = 1;
		/// <summary>
		/// The twelve coolButtonN fields are the picture cells: three rows of four, each 133x161. N
		/// matches the button's position in buttonArray and the index its click handler passes to
		/// showPicture.
		/// </summary>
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
		/// Full paths of every file in the state folder, in the order Directory.GetFiles returns
		/// them. It is null until the VisibleChanged handler first reads the folder, and the paging
		/// handlers read its Length.
		/// </summary>
		string[] filename;
		/// <summary>
		/// Filled once by the Load handler, so refreshData can reach the picture buttons by index 0
		/// to 11.
		/// </summary>
		private System.Collections.ArrayList buttonArray=new ArrayList();
		/// <summary>
		/// Rebuilt by every refreshData call and holds at most twelve paths, one per visible
		/// button.
		/// </summary>
		private System.Collections.ArrayList realFilename=new ArrayList();
		private System.Windows.Forms.Panel controlPanel;
		private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
		/// <summary>
		/// Names the subfolder of content\\Wallpaper to list. It must be set before the panel
		/// becomes visible.
		/// </summary>
		public string state = "";
		public string star = "";
		/// <summary>
		/// Stays null until setDiyDialog is called, and is used only for categories other than the
		/// three that open the star panel.
		/// </summary>
		private LormeVik.DIYDialog.DIYFormDialog diyDialog;
		private System.ComponentModel.Container components = null;
		private LormeVik.Library.CoolButton.CoolButton coolButton8;
		private LormeVik.Library.CoolButton.CoolButton coolButton9;
		private LormeVik.Library.CoolButton.CoolButton coolButton10;
		private LormeVik.Library.CoolButton.CoolButton coolButton11;
		/// <summary>
		/// Sits at 0,0 and has the control's full size, so while it is visible and in front it
		/// covers both the grid and the control bar.
		/// </summary>
		private StarPanel starPanel1;
		#endregion
		public ImagesPanel()
		{
			InitializeComponent();
		}

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources=new System.Resources.ResourceManager(typeof(ImagesPanel));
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
			this.starPanel1 = new LormeVik.ContentPanels.Wallpaper.StarPanel();
			this.controlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// coolButton6
			// 
			this.coolButton6.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton6.BorderImage")));
			this.coolButton6.DisableImage = null;
			this.coolButton6.EnableBtn = true;
			this.coolButton6.Location = new System.Drawing.Point(272, 192);
			this.coolButton6.MouseDownImage = null;
			this.coolButton6.MouseOverImage = null;
			this.coolButton6.Name = "coolButton6";
			this.coolButton6.OriginalImage = null;
			this.coolButton6.Size = new System.Drawing.Size(133, 161);
			this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton6.TabIndex = 15;
			this.coolButton6.Click += new System.EventHandler(this.coolButton6_Click);
			// 
			// coolButton5
			// 
			this.coolButton5.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton5.BorderImage")));
			this.coolButton5.DisableImage = null;
			this.coolButton5.EnableBtn = true;
			this.coolButton5.Location = new System.Drawing.Point(136, 192);
			this.coolButton5.MouseDownImage = null;
			this.coolButton5.MouseOverImage = null;
			this.coolButton5.Name = "coolButton5";
			this.coolButton5.OriginalImage = null;
			this.coolButton5.Size = new System.Drawing.Size(133, 161);
			this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton5.TabIndex = 14;
			this.coolButton5.Click += new System.EventHandler(this.coolButton5_Click);
			// 
			// coolButton4
			// 
			this.coolButton4.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton4.BorderImage")));
			this.coolButton4.DisableImage = null;
			this.coolButton4.EnableBtn = true;
			this.coolButton4.Location = new System.Drawing.Point(0, 192);
			this.coolButton4.MouseDownImage = null;
			this.coolButton4.MouseOverImage = null;
			this.coolButton4.Name = "coolButton4";
			this.coolButton4.OriginalImage = null;
			this.coolButton4.Size = new System.Drawing.Size(133, 161);
			this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton4.TabIndex = 13;
			this.coolButton4.Click += new System.EventHandler(this.coolButton4_Click);
			// 
			// coolButton3
			// 
			this.coolButton3.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton3.BorderImage")));
			this.coolButton3.DisableImage = null;
			this.coolButton3.EnableBtn = true;
			this.coolButton3.Location = new System.Drawing.Point(408, 0);
			this.coolButton3.MouseDownImage = null;
			this.coolButton3.MouseOverImage = null;
			this.coolButton3.Name = "coolButton3";
			this.coolButton3.OriginalImage = null;
			this.coolButton3.Size = new System.Drawing.Size(133, 161);
			this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton3.TabIndex = 12;
			this.coolButton3.Click += new System.EventHandler(this.coolButton3_Click);
			// 
			// coolButton2
			// 
			this.coolButton2.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton2.BorderImage")));
			this.coolButton2.DisableImage = null;
			this.coolButton2.EnableBtn = true;
			this.coolButton2.Location = new System.Drawing.Point(272, 0);
			this.coolButton2.MouseDownImage = null;
			this.coolButton2.MouseOverImage = null;
			this.coolButton2.Name = "coolButton2";
			this.coolButton2.OriginalImage = null;
			this.coolButton2.Size = new System.Drawing.Size(133, 161);
			this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton2.TabIndex = 11;
			this.coolButton2.Click += new System.EventHandler(this.coolButton2_Click);
			// 
			// coolButton1
			// 
			this.coolButton1.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.BorderImage")));
			this.coolButton1.DisableImage = null;
			this.coolButton1.EnableBtn = true;
			this.coolButton1.Location = new System.Drawing.Point(136, 0);
			this.coolButton1.MouseDownImage = null;
			this.coolButton1.MouseOverImage = null;
			this.coolButton1.Name = "coolButton1";
			this.coolButton1.OriginalImage = null;
			this.coolButton1.Size = new System.Drawing.Size(133, 161);
			this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton1.TabIndex = 10;
			this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
			// 
			// coolButton0
			// 
			this.coolButton0.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton0.BorderImage")));
			this.coolButton0.DisableImage = null;
			this.coolButton0.EnableBtn = true;
			this.coolButton0.Location = new System.Drawing.Point(0, 0);
			this.coolButton0.MouseDownImage = null;
			this.coolButton0.MouseOverImage = null;
			this.coolButton0.Name = "coolButton0";
			this.coolButton0.OriginalImage = null;
			this.coolButton0.Size = new System.Drawing.Size(133, 161);
			this.coolButton0.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton0.TabIndex = 16;
			this.coolButton0.Click += new System.EventHandler(this.coolButton0_Click);
			// 
			// coolButton7
			// 
			this.coolButton7.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton7.BorderImage")));
			this.coolButton7.DisableImage = null;
			this.coolButton7.EnableBtn = true;
			this.coolButton7.Location = new System.Drawing.Point(408, 192);
			this.coolButton7.MouseDownImage = null;
			this.coolButton7.MouseOverImage = null;
			this.coolButton7.Name = "coolButton7";
			this.coolButton7.OriginalImage = null;
			this.coolButton7.Size = new System.Drawing.Size(133, 161);
			this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton7.TabIndex = 0;
			this.coolButton7.Click += new System.EventHandler(this.coolButton7_Click);
			// 
			// controlPanel
			// 
			this.controlPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(217)), ((System.Byte)(164)));
			this.controlPanel.Controls.Add(this.homeCoolButton);
			this.controlPanel.Controls.Add(this.pageTextBox);
			this.controlPanel.Controls.Add(this.pageNoBGCoolButton);
			this.controlPanel.Controls.Add(this.FirstCoolButton);
			this.controlPanel.Controls.Add(this.lastCoolButton);
			this.controlPanel.Controls.Add(this.nextCoolButton);
			this.controlPanel.Controls.Add(this.previousCoolButton);
			this.controlPanel.Location = new System.Drawing.Point(0, 560);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(552, 32);
			this.controlPanel.TabIndex = 39;
			// 
			// homeCoolButton
			// 
			this.homeCoolButton.BorderImage = null;
			this.homeCoolButton.DisableImage = null;
			this.homeCoolButton.EnableBtn = true;
			this.homeCoolButton.Location = new System.Drawing.Point(8, 2);
			this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
			this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
			this.homeCoolButton.Name = "homeCoolButton";
			this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
			this.homeCoolButton.Size = new System.Drawing.Size(70, 29);
			this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.homeCoolButton.TabIndex = 45;
			this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
			// 
			// pageTextBox
			// 
			this.pageTextBox.Location = new System.Drawing.Point(440, 7);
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
			this.pageNoBGCoolButton.Location = new System.Drawing.Point(408, 2);
			this.pageNoBGCoolButton.MouseDownImage = null;
			this.pageNoBGCoolButton.MouseOverImage = null;
			this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
			this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
			this.pageNoBGCoolButton.Size = new System.Drawing.Size(80, 30);
			this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.pageNoBGCoolButton.TabIndex = 44;
			// 
			// FirstCoolButton
			// 
			this.FirstCoolButton.BorderImage = null;
			this.FirstCoolButton.DisableImage = null;
			this.FirstCoolButton.EnableBtn = true;
			this.FirstCoolButton.Location = new System.Drawing.Point(80, 2);
			this.FirstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseDownImage")));
			this.FirstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseOverImage")));
			this.FirstCoolButton.Name = "FirstCoolButton";
			this.FirstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.OriginalImage")));
			this.FirstCoolButton.Size = new System.Drawing.Size(70, 29);
			this.FirstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.FirstCoolButton.TabIndex = 42;
			this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
			// 
			// lastCoolButton
			// 
			this.lastCoolButton.BorderImage = null;
			this.lastCoolButton.DisableImage = null;
			this.lastCoolButton.EnableBtn = true;
			this.lastCoolButton.Location = new System.Drawing.Point(336, 2);
			this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
			this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
			this.lastCoolButton.Name = "lastCoolButton";
			this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
			this.lastCoolButton.Size = new System.Drawing.Size(62, 29);
			this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.lastCoolButton.TabIndex = 41;
			this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
			// 
			// nextCoolButton
			// 
			this.nextCoolButton.BorderImage = null;
			this.nextCoolButton.DisableImage = null;
			this.nextCoolButton.EnableBtn = true;
			this.nextCoolButton.Location = new System.Drawing.Point(248, 2);
			this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
			this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
			this.nextCoolButton.Name = "nextCoolButton";
			this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
			this.nextCoolButton.Size = new System.Drawing.Size(82, 29);
			this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.nextCoolButton.TabIndex = 40;
			this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
			// 
			// previousCoolButton
			// 
			this.previousCoolButton.BorderImage = null;
			this.previousCoolButton.DisableImage = null;
			this.previousCoolButton.EnableBtn = true;
			this.previousCoolButton.Location = new System.Drawing.Point(160, 2);
			this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
			this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
			this.previousCoolButton.Name = "previousCoolButton";
			this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
			this.previousCoolButton.Size = new System.Drawing.Size(82, 29);
			this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.previousCoolButton.TabIndex = 39;
			this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
			// 
			// coolButton8
			// 
			this.coolButton8.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton8.BorderImage")));
			this.coolButton8.DisableImage = null;
			this.coolButton8.EnableBtn = true;
			this.coolButton8.Location = new System.Drawing.Point(0, 384);
			this.coolButton8.MouseDownImage = null;
			this.coolButton8.MouseOverImage = null;
			this.coolButton8.Name = "coolButton8";
			this.coolButton8.OriginalImage = null;
			this.coolButton8.Size = new System.Drawing.Size(133, 161);
			this.coolButton8.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton8.TabIndex = 40;
			this.coolButton8.Click += new System.EventHandler(this.coolButton8_Click);
			// 
			// coolButton9
			// 
			this.coolButton9.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton9.BorderImage")));
			this.coolButton9.DisableImage = null;
			this.coolButton9.EnableBtn = true;
			this.coolButton9.Location = new System.Drawing.Point(136, 384);
			this.coolButton9.MouseDownImage = null;
			this.coolButton9.MouseOverImage = null;
			this.coolButton9.Name = "coolButton9";
			this.coolButton9.OriginalImage = null;
			this.coolButton9.Size = new System.Drawing.Size(133, 161);
			this.coolButton9.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton9.TabIndex = 43;
			this.coolButton9.Click += new System.EventHandler(this.coolButton9_Click);
			// 
			// coolButton10
			// 
			this.coolButton10.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton10.BorderImage")));
			this.coolButton10.DisableImage = null;
			this.coolButton10.EnableBtn = true;
			this.coolButton10.Location = new System.Drawing.Point(272, 384);
			this.coolButton10.MouseDownImage = null;
			this.coolButton10.MouseOverImage = null;
			this.coolButton10.Name = "coolButton10";
			this.coolButton10.OriginalImage = null;
			this.coolButton10.Size = new System.Drawing.Size(133, 161);
			this.coolButton10.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton10.TabIndex = 42;
			this.coolButton10.Click += new System.EventHandler(this.coolButton10_Click);
			// 
			// coolButton11
			// 
			this.coolButton11.BorderImage = ((System.Drawing.Image)(resources.GetObject("coolButton11.BorderImage")));
			this.coolButton11.DisableImage = null;
			this.coolButton11.EnableBtn = true;
			this.coolButton11.Location = new System.Drawing.Point(408, 384);
			this.coolButton11.MouseDownImage = null;
			this.coolButton11.MouseOverImage = null;
			this.coolButton11.Name = "coolButton11";
			this.coolButton11.OriginalImage = null;
			this.coolButton11.Size = new System.Drawing.Size(133, 161);
			this.coolButton11.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton11.TabIndex = 41;
			this.coolButton11.Click += new System.EventHandler(this.coolButton11_Click);
			// 
			// starPanel1
			// 
			this.starPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(220)), ((System.Byte)(190)));
			this.starPanel1.Location = new System.Drawing.Point(0, 0);
			this.starPanel1.Name = "starPanel1";
			this.starPanel1.Size = new System.Drawing.Size(552, 592);
			this.starPanel1.TabIndex = 44;
			// 
			// ImagesPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(234)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.Controls.Add(this.coolButton8);
			this.Controls.Add(this.coolButton9);
			this.Controls.Add(this.coolButton10);
			this.Controls.Add(this.coolButton11);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.coolButton7);
			this.Controls.Add(this.coolButton6);
			this.Controls.Add(this.coolButton5);
			this.Controls.Add(this.coolButton4);
			this.Controls.Add(this.coolButton3);
			this.Controls.Add(this.coolButton2);
			this.Controls.Add(this.coolButton1);
			this.Controls.Add(this.coolButton0);
			this.Controls.Add(this.starPanel1);
			this.Name = "ImagesPanel";
			this.Size = new System.Drawing.Size(552, 592);
			this.VisibleChanged += new System.EventHandler(this.ImagesPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.ImagesPanel_Load);
			this.controlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ImagesPanel_Load(object sender, System.EventArgs e)
		{
			// The order of adding matters, because refreshData fills buttonArray[j] and the click
			// handler of coolButtonj reads realFilename[j].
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

			// Every picture button gets the same background, one step off the control's own
			// 234,195,130 in the red channel.
			this.coolButton0.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton6.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton7.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton8.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton9.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton10.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));
			this.coolButton11.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(233)), ((System.Byte)(195)), ((System.Byte)(130)));

			// Starts hidden so that the grid shows first. The VisibleChanged handler hides it
			// again each time.
			this.starPanel1.Visible = false;
		}
		/// <summary>
		/// diyDialog is set only here, so this must be called before any picture is clicked. The
		/// star panel shares the same dialog.
		/// </summary>
		public void setDiyDialog(LormeVik.DIYDialog.DIYFormDialog diyDialog)
		{
			this.diyDialog = diyDialog;
			this.starPanel1.diyDialog = diyDialog;
		}




		#region PageButton
		/// <summary>
		/// Even when already on page 1, this reloads the page's images from disk through
		/// refreshData.
		/// </summary>
		private void FirstCoolButton_Click(object sender, System.EventArgs e)
		{
			this.pageNumber=1;
			pageTextBox.Text=pageNumber.ToString();
			refreshData();
		}

		/// <summary>
		/// Does nothing on page 1, so the page number never drops below 1.
		/// </summary>
		private void previousCoolButton_Click(object sender, System.EventArgs e)
		{
			if(this.pageNumber>1)
			{
				this.pageNumber-=1;
				pageTextBox.Text=pageNumber.ToString();
				refreshData();
			}
		}

		private void nextCoolButton_Click(object sender, System.EventArgs e)
		{
			// Moves on only while files lie beyond this page: with 24 files, page 2 stops here
			// because 24 < 24 is false.
			if(this.pageNumber*12<filename.Length)
			{
				this.pageNumber+=1;
				pageTextBox.Text=pageNumber.ToString();
				refreshData();
			}
		}

		private void lastCoolButton_Click(object sender, System.EventArgs e)
		{
			// An exact multiple of 12 fills its last page: 24 files give page 2, 25 give page 3.
			// With no files the page is 1.
			if(filename.Length%12==0 && filename.Length>0)
				this.pageNumber=filename.Length/12;
			else
				this.pageNumber=filename.Length/12+1;
			// The text box only displays the page number. Nothing in this control reads it back.
			pageTextBox.Text=pageNumber.ToString();
			refreshData();
		}

		//change the data and refresh
		private void refreshData()
		{
			// Clearing first makes entry j of realFilename line up with button j again for the new
			// page.
			realFilename.Clear();
			// Page N covers indices (N-1)*12 to N*12-1 of filename. With 30 files, page 3 covers
			// 24 to 35, so files 24 to 29 fill buttons 0 to 5 and buttons 6 to 11 are hidden.
			int index=(this.pageNumber-1)*12;
			int j=0;
			// Runs exactly twelve times for any page, with j going 0 to 11, so every button is
			// either filled or hidden.
			while(index<this.pageNumber*12)
			{
				// Slots past the end of the list are hidden rather than cleared. A hidden button
				// gets no clicks, so its leftover image from an earlier page is never acted on.
				if(index<filename.Length)
				{
					((CoolButton)buttonArray[j]).OriginalImage=Image.FromFile(filename[index]);
					// realFilename holds only the files shown, in button order, so entry j is the
					// file behind button j on this page.
					realFilename.Add(filename[index]);
					((CoolButton)buttonArray[j]).Visible=true;
				}
				else
				{
					((CoolButton)buttonArray[j]).Visible=false;
				}

				index+=1;
				j+=1;
			}
		}
		#endregion

		/// <summary>
		/// Every picture handler passes its own fixed number. Only visible buttons receive clicks,
		/// so the number is always below realFilename.Count.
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

		private void showPicture(int i)
		{
			// These three categories open a detail panel for the picture, and every other category
			// opens it for customisation.
			if(state=="manStar"||state=="girlStar"||state=="com")
			{
				// Entry i is the file behind button i on the current page, as built by
				// refreshData.
				string temp = (string) realFilename[i];
				// Keeps the file name from its last backslash up to its first dot. For example,
				// "...\\ab.jpg" becomes "\\ab", so dir ends in "Wallpaper\\<state>\\ab".
				temp = temp.Substring(temp.LastIndexOf(Path.DirectorySeparatorChar));
				temp = temp.Substring(0,temp.IndexOf("."));
				// The star panel's folder is state plus the file's base name. For example, ab.jpg
				// in the manStar folder gives content/Wallpaper/manStar\ab.
				starPanel1.dir = Application.StartupPath+"/content/Wallpaper/"+state+temp;
				// The star panel was added to Controls last, which puts it below the picture
				// buttons, so it must be brought to the front before it can be seen.
				this.starPanel1.BringToFront();
				this.starPanel1.Visible = true;
			}
			else
			{
				// Every other category passes the full file path on. The dialog must already have
				// been supplied through setDiyDialog.
				diyDialog.showDIYWallpaperPanel((string)realFilename[i]);
			}
		}

		private void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			// Hiding raises VisibleChanged, which reloads the folder and resets the page.
			this.Visible=false;
		}

		/// <summary>
		/// Runs both when the panel is shown and when it is hidden, so the folder is read in both
		/// cases.
		/// </summary>
		private void ImagesPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The star panel covers the whole control, so it is hidden and sent to the back to
				// leave the grid on top.
				this.starPanel1.Visible = false;
				this.starPanel1.SendToBack();
				this.pageNumber = 1;
				// The folder is re-read every time the panel is shown or hidden, so the page
				// always restarts at 1 with the current state's files. Any exception is swallowed
				// and leaves filename and the buttons as they were.
				filename = System.IO.Directory.GetFiles(Application.StartupPath+"/content/Wallpaper/"+state);
				// If the Load handler has not yet filled buttonArray, indexing it here throws, and
				// the empty catch below swallows the exception.
				refreshData();
			}
			catch
			{
			}
		}

	}
}
