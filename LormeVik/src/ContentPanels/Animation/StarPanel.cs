/*
 * Shows the files found in dir as a four-by-four grid of thumbnail buttons, sixteen to a page,
 * with a strip of first, previous, next, last and home controls below. Each change of visibility
 * rereads dir into filename, puts pageNumber back to 1 and calls refreshData. The paging buttons
 * change pageNumber, copy it into pageTextBox and call refreshData too. refreshData turns the page
 * number into a range of file indices and loads each file into the button at the same slot of
 * buttonArray, which Load fills. Home only hides the panel, and the reset then happens through
 * VisibleChanged.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace LormeVik.ContentPanels.Animation
{
	/// <summary>
	/// Thumbnail gallery for the files in dir, sixteen per page, with first, previous, next, last
	/// and home controls.
	/// </summary>
	public class StarPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The sixteen thumbnails are 130 by 127 pixels, laid out 136 pixels apart from (8, 8), so
		/// coolButtonK sits at column K%4 and row K/4. The order of these field declarations does
		/// not follow that index order.
		/// </summary>
		private LormeVik.Library.CoolButton.CoolButton coolButton6;
		private LormeVik.Library.CoolButton.CoolButton coolButton5;
		private LormeVik.Library.CoolButton.CoolButton coolButton4;
		private LormeVik.Library.CoolButton.CoolButton coolButton3;
		private LormeVik.Library.CoolButton.CoolButton coolButton2;
		private LormeVik.Library.CoolButton.CoolButton coolButton1;
		private LormeVik.Library.CoolButton.CoolButton coolButton0;
		private LormeVik.Library.CoolButton.CoolButton coolButton7;

		//記錄頁數
		private int pageNumber = 1;
		private System.Windows.Forms.TextBox pageTextBox;
		private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;
		private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
		private LormeVik.Library.CoolButton.CoolButton nextCoolButton;
		private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
		/// <summary>
		/// Holds the sixteen thumbnail buttons in index order, filled once in Load.
		/// </summary>
		private System.Collections.ArrayList buttonArray = new ArrayList();
		/// <summary>
		/// Full paths from Directory.GetFiles(dir), replaced on every visibility change and set to
		/// an empty array when that call fails. The next and last buttons read its Length, so it
		/// must be set before they are pressed.
		/// </summary>
		private string[] filename;
		
		/// <summary>
		/// Entry j is the path on button j of the current page. Only slots that hold a file add an
		/// entry, so Count equals the number of visible thumbnails, from 0 to 16.
		/// </summary>
		private System.Collections.ArrayList realFilename = new ArrayList();
		private System.Windows.Forms.Panel controlPanel;
		//按鈕群
		private LormeVik.Library.CoolButton.CoolButton coolButton8;
		private LormeVik.Library.CoolButton.CoolButton coolButton9;
		private LormeVik.Library.CoolButton.CoolButton coolButton10;
		private LormeVik.Library.CoolButton.CoolButton coolButton11;
		private LormeVik.Library.CoolButton.CoolButton firstCoolButton;
		public LormeVik.DIYDialog.DIYFormDialog diyDialog;

		//取得來源資料夾
		public string dir = "";

		private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
		private LormeVik.Library.CoolButton.CoolButton coolButton12;
		private LormeVik.Library.CoolButton.CoolButton coolButton13;
		private LormeVik.Library.CoolButton.CoolButton coolButton14;
		private LormeVik.Library.CoolButton.CoolButton coolButton15;
		/// <summary> 
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls. dir stays empty until the owner sets it, and no files are read
		/// until the panel's visibility changes.
		/// </summary>
		public StarPanel()
		{
			// 此為 Windows Form 設計工具所必需的呼叫。
			InitializeComponent();
		}

		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 元件設計工具產生的程式碼
		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StarPanel));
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
			this.firstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton8 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton9 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton10 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton11 = new LormeVik.Library.CoolButton.CoolButton();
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
			this.coolButton6.DoubleClick += new System.EventHandler(this.coolButton6_DoubleClick);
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
			this.coolButton5.DoubleClick += new System.EventHandler(this.coolButton5_DoubleClick);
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
			this.coolButton4.DoubleClick += new System.EventHandler(this.coolButton4_DoubleClick);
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
			this.coolButton3.DoubleClick += new System.EventHandler(this.coolButton3_DoubleClick);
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
			this.coolButton2.DoubleClick += new System.EventHandler(this.coolButton2_DoubleClick);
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
			this.coolButton1.DoubleClick += new System.EventHandler(this.coolButton1_DoubleClick);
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
			this.coolButton0.DoubleClick += new System.EventHandler(this.coolButton0_DoubleClick);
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
			this.coolButton7.DoubleClick += new System.EventHandler(this.coolButton7_DoubleClick);
			// 
			// controlPanel
			// 
			this.controlPanel.BackColor = System.Drawing.Color.FromArgb(248, 190, 186);
			this.controlPanel.Controls.Add(this.homeCoolButton);
			this.controlPanel.Controls.Add(this.pageTextBox);
			this.controlPanel.Controls.Add(this.pageNoBGCoolButton);
			this.controlPanel.Controls.Add(this.firstCoolButton);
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
			// firstCoolButton
			// 
			this.firstCoolButton.BorderImage = null;
			this.firstCoolButton.DisableImage = null;
			this.firstCoolButton.EnableBtn = true;
			this.firstCoolButton.Location = new System.Drawing.Point(128, 2);
			this.firstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("firstCoolButton.MouseDownImage")));
			this.firstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("firstCoolButton.MouseOverImage")));
			this.firstCoolButton.Name = "firstCoolButton";
			this.firstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("firstCoolButton.OriginalImage")));
			this.firstCoolButton.Size = new System.Drawing.Size(70, 30);
			this.firstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.firstCoolButton.TabIndex = 42;
			this.firstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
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
			this.coolButton8.DoubleClick += new System.EventHandler(this.coolButton8_DoubleClick);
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
			this.coolButton9.DoubleClick += new System.EventHandler(this.coolButton9_DoubleClick);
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
			this.coolButton10.DoubleClick += new System.EventHandler(this.coolButton10_DoubleClick);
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
			this.coolButton11.DoubleClick += new System.EventHandler(this.coolButton11_DoubleClick);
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
			this.coolButton12.TabIndex = 44;
			this.coolButton12.DoubleClick += new System.EventHandler(this.coolButton12_DoubleClick);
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
			this.coolButton13.TabIndex = 47;
			this.coolButton13.DoubleClick += new System.EventHandler(this.coolButton13_DoubleClick);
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
			this.coolButton14.TabIndex = 46;
			this.coolButton14.DoubleClick += new System.EventHandler(this.coolButton14_DoubleClick);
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
			this.coolButton15.TabIndex = 45;
			this.coolButton15.DoubleClick += new System.EventHandler(this.coolButton15_DoubleClick);
			// 
			// StarPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(252, 221, 221);
			this.Controls.Add(this.coolButton12);
			this.Controls.Add(this.coolButton13);
			this.Controls.Add(this.coolButton14);
			this.Controls.Add(this.coolButton15);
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
			this.Name = "StarPanel";
			this.Size = new System.Drawing.Size(552, 544);
			this.VisibleChanged += new System.EventHandler(this.StarPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.StarPanel_Load);
			this.controlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void StarPanel_Load(object sender, System.EventArgs e)
		{
			// The order here must stay coolButton0 to coolButton15, because refreshData fills
			// buttons by list index. Index j sits at row j/4, column j%4 of the four-by-four grid.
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
			
			
			// Each of the sixteen thumbnails gets the same background color here, after
			// buttonArray is filled.
			this.coolButton0.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton1.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton2.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton3.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton4.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton5.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton6.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton7.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton8.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton9.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton10.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton11.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton12.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton13.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton14.BackColor = Color.FromArgb(230, 155, 159);
			this.coolButton15.BackColor = Color.FromArgb(230, 155, 159);
			
		}
		/// <summary>
		/// Reloads page 1 even when it is already showing, so its pictures are read from disk
		/// again.
		/// </summary>
		private void FirstCoolButton_Click(object sender, System.EventArgs e)
		{
			//第一頁按鈕
			pageNumber = 1;
			// pageTextBox only mirrors pageNumber after each paging step.
			pageTextBox.Text = pageNumber.ToString();
			refreshData();
		}

		/// <summary>
		/// Page 1 is the floor, so pressing this on the first page does nothing.
		/// </summary>
		private void previousCoolButton_Click(object sender, System.EventArgs e)
		{
			//上一頁
			if(pageNumber>1)
			{
				pageNumber--;
				pageTextBox.Text = pageNumber.ToString();
				refreshData();
			}
		}

		/// <summary>
		/// Moves forward only while files remain past the current page. With 32 files, page 2 ends
		/// at index 31, so 2*16 &lt; 32 fails and the page stays.
		/// </summary>
		private void nextCoolButton_Click(object sender, System.EventArgs e)
		{
			//下一頁
			if(pageNumber*16 < filename.Length)
			{
				pageNumber++;
				pageTextBox.Text = pageNumber.ToString();
				refreshData();
			}
		}

		/// <summary>
		/// The last page is the file count divided by 16, rounded up: 32 files give page 2 and 33
		/// give page 3. An empty folder gives page 0.
		/// </summary>
		private void lastCoolButton_Click(object sender, System.EventArgs e)
		{
			//最後一頁
			if(filename.Length % 16 == 0)
			{
				pageNumber = filename.Length/16;
			}
			else
			{
				pageNumber=filename.Length/16+1;
			}
			pageTextBox.Text = pageNumber.ToString();
			refreshData();
		}

		private void refreshData()
		{
			try
			{
				// realFilename is rebuilt for each page so that entry j is the path shown on
				// button j.
				realFilename.Clear();
				// Page N covers file indices (N-1)*16 through N*16-1, and j walks buttons 0 to 15
				// alongside. With 20 files, page 2 shows indices 16 to 19 on buttons 0 to 3 and
				// hides buttons 4 to 15.
				int i = (pageNumber - 1)*16;int j = 0;
				// The loop runs exactly sixteen times, from (N-1)*16 up to N*16-1, so j stays
				// between 0 and 15 and matches the sixteen entries of buttonArray.
				while(i < pageNumber*16)
				{
					// Only slots that fall past the last file go to the else branch. On a full
					// page, such as page 1 of 40 files, all sixteen slots take a file.
					if(i < filename.Length)
					{	
						// A file that cannot be opened as an image leaves its button visible with
						// no picture. Its path is still added to realFilename, so later slots keep
						// the same index as their button.
						try
						{
							((LormeVik.Library.CoolButton.CoolButton)(buttonArray[j])).OriginalImage = System.Drawing.Image.FromFile(filename[i]);
						}
						catch
						{
							// 無法讀取的檔案不顯示舊圖片
							((LormeVik.Library.CoolButton.CoolButton)(buttonArray[j])).OriginalImage = null;
						}
						((LormeVik.Library.CoolButton.CoolButton)(buttonArray[j])).Visible = true;
						//button要關連到初始化的圖片路徑
						realFilename.Add(filename[i]);
					}
					else
					{
						//多出來的按鈕隱藏起來
						((LormeVik.Library.CoolButton.CoolButton)(buttonArray[j])).Visible = false;
					}
					// i and j advance together, keeping file index i on button j for the whole
					// page.
					i++;
					j++;

				}
			}
			catch
			{ }
		}

		/// <summary>
		/// Runs on both show and hide, so every showing starts again at page 1 and rereads dir. dir
		/// must be set before the panel is shown; a missing dir gives an empty list.
		/// </summary>
		private void StarPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// An empty or missing dir makes GetFiles throw. Control then goes to the catch block,
			// which shows an empty page and leaves pageNumber at 1.
			try
			{
				//初始化：一開始先跳轉到第一頁
				pageNumber = 1;
				//取得來源資料夾底下的圖片路徑
				filename = System.IO.Directory.GetFiles(dir);
				refreshData();
			}
			catch
			{
				// With zero files, no index passes the i < filename.Length check, so refreshData
				// hides all sixteen buttons and leaves realFilename empty.
				filename = new string[0];
				refreshData();
			}
		}

		private void coolButton0_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton1_DoubleClick(object sender, System.EventArgs e)
		{
			
		}
		private void coolButton2_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton3_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton4_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton5_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton6_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton7_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton8_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton9_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton10_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton11_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton12_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton13_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton14_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void coolButton15_DoubleClick(object sender, System.EventArgs e)
		{
			
		}

		private void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			// Hiding raises VisibleChanged, which resets the gallery to page 1.
			this.Visible=false;
		}
	}
}
