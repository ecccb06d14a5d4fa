/*
 * Shows the picture files of one folder under content/game, named by the public state field, eight
 * to a page on eight picture buttons. Every change of visibility rereads the folder into filename
 * and returns to page 1; refreshData then fills the buttons for the current page and records in
 * realFilename which file each shown button holds. The paging buttons move pageNumber through
 * showPage, and a picture button shows its file in gameInfoPanel1 on top of the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LormeVik.Library.CoolButton;

namespace LormeVik.ContentPanels.Game
{
	/// <summary>
	/// Pages through the games of one category (the pictures in content\game\&lt;state&gt;), eight a page;
	/// a click on one shows its picture in the panel's own GameInfoPanel.
	/// </summary>
	public class GamesPanel : System.Windows.Forms.UserControl
	{
		#region Field
		private LormeVik.Library.CoolButton.CoolButton coolButton0;
		private LormeVik.Library.CoolButton.CoolButton coolButton1;
		private LormeVik.Library.CoolButton.CoolButton coolButton2;
		private LormeVik.Library.CoolButton.CoolButton coolButton3;
		private LormeVik.Library.CoolButton.CoolButton coolButton4;
		private LormeVik.Library.CoolButton.CoolButton coolButton5;
		private LormeVik.Library.CoolButton.CoolButton coolButton6;
		private LormeVik.Library.CoolButton.CoolButton coolButton7;
		private System.Windows.Forms.Panel controlPanel;
		private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
		private LormeVik.Library.CoolButton.CoolButton FirstCoolButton;
		private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
		private LormeVik.Library.CoolButton.CoolButton nextCoolButton;
		private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
		private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;
		private System.Windows.Forms.TextBox pageTextBox;
		private GameInfoPanel gameInfoPanel1;

		/// <summary>
		/// Names the subfolder of content\game to list; set it before the panel becomes visible.
		/// </summary>
		public string state = "";

		/// <summary>
		/// The page shown, from 1.
		/// </summary>
		private int pageNumber = 1;
		/// <summary>
		/// Every file of the category's folder, in the order Directory.GetFiles returns them;
		/// replaced on each visibility change.
		/// </summary>
		private string[] filename = new string[0];
		private ArrayList buttonArray = new ArrayList();
		/// <summary>
		/// The files on this page, in button order.
		/// </summary>
		private ArrayList realFilename = new ArrayList();

		private System.ComponentModel.Container components = null;
		#endregion

		public GamesPanel()
		{
			InitializeComponent();
			// The order here fixes each button's slot on a page, coolButton0 first and coolButton7
			// eighth; buttonArray.Count, 8, is also the page size used by refreshData and
			// lastPage.
			this.buttonArray.Add(this.coolButton0);
			this.buttonArray.Add(this.coolButton1);
			this.buttonArray.Add(this.coolButton2);
			this.buttonArray.Add(this.coolButton3);
			this.buttonArray.Add(this.coolButton4);
			this.buttonArray.Add(this.coolButton5);
			this.buttonArray.Add(this.coolButton6);
			this.buttonArray.Add(this.coolButton7);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GamesPanel));
			this.coolButton0 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton3 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton4 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton5 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton6 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton7 = new LormeVik.Library.CoolButton.CoolButton();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.FirstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.pageTextBox = new System.Windows.Forms.TextBox();
			this.gameInfoPanel1 = new LormeVik.ContentPanels.Game.GameInfoPanel();
			this.controlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// coolButton0
			// 
			this.coolButton0.BorderImage = null;
			this.coolButton0.DisableImage = null;
			this.coolButton0.EnableBtn = true;
			this.coolButton0.Location = new System.Drawing.Point(8, 8);
			this.coolButton0.MouseDownImage = null;
			this.coolButton0.MouseOverImage = null;
			this.coolButton0.Name = "coolButton0";
			this.coolButton0.OriginalImage = null;
			this.coolButton0.Size = new System.Drawing.Size(130, 160);
			this.coolButton0.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton0.TabIndex = 0;
			this.coolButton0.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton1
			// 
			this.coolButton1.BorderImage = null;
			this.coolButton1.DisableImage = null;
			this.coolButton1.EnableBtn = true;
			this.coolButton1.Location = new System.Drawing.Point(144, 8);
			this.coolButton1.MouseDownImage = null;
			this.coolButton1.MouseOverImage = null;
			this.coolButton1.Name = "coolButton1";
			this.coolButton1.OriginalImage = null;
			this.coolButton1.Size = new System.Drawing.Size(130, 160);
			this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton1.TabIndex = 1;
			this.coolButton1.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton2
			// 
			this.coolButton2.BorderImage = null;
			this.coolButton2.DisableImage = null;
			this.coolButton2.EnableBtn = true;
			this.coolButton2.Location = new System.Drawing.Point(280, 8);
			this.coolButton2.MouseDownImage = null;
			this.coolButton2.MouseOverImage = null;
			this.coolButton2.Name = "coolButton2";
			this.coolButton2.OriginalImage = null;
			this.coolButton2.Size = new System.Drawing.Size(130, 160);
			this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton2.TabIndex = 2;
			this.coolButton2.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton3
			// 
			this.coolButton3.BorderImage = null;
			this.coolButton3.DisableImage = null;
			this.coolButton3.EnableBtn = true;
			this.coolButton3.Location = new System.Drawing.Point(416, 8);
			this.coolButton3.MouseDownImage = null;
			this.coolButton3.MouseOverImage = null;
			this.coolButton3.Name = "coolButton3";
			this.coolButton3.OriginalImage = null;
			this.coolButton3.Size = new System.Drawing.Size(130, 160);
			this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton3.TabIndex = 3;
			this.coolButton3.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton4
			// 
			this.coolButton4.BorderImage = null;
			this.coolButton4.DisableImage = null;
			this.coolButton4.EnableBtn = true;
			this.coolButton4.Location = new System.Drawing.Point(8, 176);
			this.coolButton4.MouseDownImage = null;
			this.coolButton4.MouseOverImage = null;
			this.coolButton4.Name = "coolButton4";
			this.coolButton4.OriginalImage = null;
			this.coolButton4.Size = new System.Drawing.Size(130, 160);
			this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton4.TabIndex = 4;
			this.coolButton4.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton5
			// 
			this.coolButton5.BorderImage = null;
			this.coolButton5.DisableImage = null;
			this.coolButton5.EnableBtn = true;
			this.coolButton5.Location = new System.Drawing.Point(144, 176);
			this.coolButton5.MouseDownImage = null;
			this.coolButton5.MouseOverImage = null;
			this.coolButton5.Name = "coolButton5";
			this.coolButton5.OriginalImage = null;
			this.coolButton5.Size = new System.Drawing.Size(130, 160);
			this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton5.TabIndex = 5;
			this.coolButton5.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton6
			// 
			this.coolButton6.BorderImage = null;
			this.coolButton6.DisableImage = null;
			this.coolButton6.EnableBtn = true;
			this.coolButton6.Location = new System.Drawing.Point(280, 176);
			this.coolButton6.MouseDownImage = null;
			this.coolButton6.MouseOverImage = null;
			this.coolButton6.Name = "coolButton6";
			this.coolButton6.OriginalImage = null;
			this.coolButton6.Size = new System.Drawing.Size(130, 160);
			this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton6.TabIndex = 6;
			this.coolButton6.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// coolButton7
			// 
			this.coolButton7.BorderImage = null;
			this.coolButton7.DisableImage = null;
			this.coolButton7.EnableBtn = true;
			this.coolButton7.Location = new System.Drawing.Point(416, 176);
			this.coolButton7.MouseDownImage = null;
			this.coolButton7.MouseOverImage = null;
			this.coolButton7.Name = "coolButton7";
			this.coolButton7.OriginalImage = null;
			this.coolButton7.Size = new System.Drawing.Size(130, 160);
			this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.coolButton7.TabIndex = 7;
			this.coolButton7.Click += new System.EventHandler(this.coolButton_Click);
			// 
			// controlPanel
			// 
			this.controlPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(87)), ((System.Byte)(188)), ((System.Byte)(184)));
			this.controlPanel.Controls.Add(this.homeCoolButton);
			this.controlPanel.Controls.Add(this.pageTextBox);
			this.controlPanel.Controls.Add(this.pageNoBGCoolButton);
			this.controlPanel.Controls.Add(this.FirstCoolButton);
			this.controlPanel.Controls.Add(this.lastCoolButton);
			this.controlPanel.Controls.Add(this.nextCoolButton);
			this.controlPanel.Controls.Add(this.previousCoolButton);
			this.controlPanel.Location = new System.Drawing.Point(0, 384);
			this.controlPanel.Name = "controlPanel";
			this.controlPanel.Size = new System.Drawing.Size(558, 32);
			this.controlPanel.TabIndex = 10;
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
			this.homeCoolButton.TabIndex = 20;
			this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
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
			this.FirstCoolButton.TabIndex = 21;
			this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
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
			this.previousCoolButton.TabIndex = 22;
			this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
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
			this.nextCoolButton.TabIndex = 23;
			this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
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
			this.lastCoolButton.TabIndex = 24;
			this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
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
			this.pageNoBGCoolButton.TabIndex = 26;
			// 
			// pageTextBox
			// 
			this.pageTextBox.Location = new System.Drawing.Point(440, 7);
			this.pageTextBox.Name = "pageTextBox";
			this.pageTextBox.Size = new System.Drawing.Size(24, 22);
			this.pageTextBox.TabIndex = 25;
			this.pageTextBox.Text = "";
			// 
			// gameInfoPanel1
			// 
			this.gameInfoPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(215)), ((System.Byte)(214)));
			this.gameInfoPanel1.Location = new System.Drawing.Point(0, 0);
			this.gameInfoPanel1.Name = "gameInfoPanel1";
			this.gameInfoPanel1.Size = new System.Drawing.Size(558, 416);
			this.gameInfoPanel1.TabIndex = 11;
			this.gameInfoPanel1.Visible = false;
			// 
			// GamesPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(252)), ((System.Byte)(252)));
			this.Controls.Add(this.gameInfoPanel1);
			this.Controls.Add(this.coolButton0);
			this.Controls.Add(this.coolButton1);
			this.Controls.Add(this.coolButton2);
			this.Controls.Add(this.coolButton3);
			this.Controls.Add(this.coolButton4);
			this.Controls.Add(this.coolButton5);
			this.Controls.Add(this.coolButton6);
			this.Controls.Add(this.coolButton7);
			this.Controls.Add(this.controlPanel);
			this.Name = "GamesPanel";
			this.Size = new System.Drawing.Size(558, 416);
			this.VisibleChanged += new System.EventHandler(this.GamesPanel_VisibleChanged);
			this.controlPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Back to the games of the category.
		/// </summary>
		public void hideGamInfoPanel()
		{
			this.gameInfoPanel1.Visible = false;
		}

		/// <summary>
		/// Each showing (and hiding) reads the category's folder again and starts at page 1.
		/// </summary>
		private void GamesPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				this.pageNumber = 1;
				this.pageTextBox.Text = this.pageNumber.ToString();
				// Emptied before the read, so when GetFiles throws, for instance on a missing
				// folder, refreshData sees no files and hides all eight buttons.
				this.filename = new string[0];
				this.filename = Directory.GetFiles(Application.StartupPath + "/content/game/" + this.state);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("GamesPanel_VisibleChanged: " + exp.ToString());
			}
			this.refreshData();
		}

		/// <summary>
		/// Fills the eight buttons from this page's files, (pageNumber-1)*8 to pageNumber*8-1; the
		/// buttons past the last file are hidden.
		/// </summary>
		private void refreshData()
		{
			try
			{
				this.realFilename.Clear();
				for (int j = 0; j < this.buttonArray.Count; j++)
				{
					// With 11 files on page 2, j runs 0 to 7 and index 8 to 15, so buttons 0 to 2
					// show files 8 to 10 and buttons 3 to 7 are hidden.
					int index = (this.pageNumber - 1) * this.buttonArray.Count + j;
					CoolButton button = (CoolButton)this.buttonArray[j];
					if (index < this.filename.Length)
					{
						button.OriginalImage = Image.FromFile(this.filename[index]);
						// Shown buttons always form a run from slot 0, so a button's position in
						// buttonArray is also its file's position in realFilename.
						this.realFilename.Add(this.filename[index]);
						button.Visible = true;
					}
					else
					{
						button.Visible = false;
					}
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("refreshData: " + exp.ToString());
			}
		}

		/// <summary>
		/// The number of pages the files fill, at least 1.
		/// </summary>
		private int lastPage()
		{
			// Rounds up: 17 files give (17+7)/8 = 3 pages, and an empty folder gives 0, raised to
			// 1 so page 1 stays valid.
			return Math.Max(1, (this.filename.Length + this.buttonArray.Count - 1) / this.buttonArray.Count);
		}

		private void showPage(int page)
		{
			this.pageNumber = page;
			this.pageTextBox.Text = this.pageNumber.ToString();
			this.refreshData();
		}

		private void FirstCoolButton_Click(object sender, System.EventArgs e)
		{
			this.showPage(1);
		}

		private void previousCoolButton_Click(object sender, System.EventArgs e)
		{
			if (this.pageNumber > 1)
				this.showPage(this.pageNumber - 1);
		}

		private void nextCoolButton_Click(object sender, System.EventArgs e)
		{
			// Next stops at lastPage and previous at 1, so pageNumber stays within 1 to
			// lastPage().
			if (this.pageNumber < this.lastPage())
				this.showPage(this.pageNumber + 1);
		}

		private void lastCoolButton_Click(object sender, System.EventArgs e)
		{
			this.showPage(this.lastPage());
		}

		/// <summary>
		/// Shows the game's picture over the list.
		/// </summary>
		private void coolButton_Click(object sender, System.EventArgs e)
		{
			int index = this.buttonArray.IndexOf(sender);
			// Checked against realFilename so a slot holding no file on this page does nothing.
			if (index < 0 || index >= this.realFilename.Count)
				return;
			this.gameInfoPanel1.setImage((string)this.realFilename[index]);
			this.gameInfoPanel1.Visible = true;
			this.gameInfoPanel1.BringToFront();
		}

		private void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			// Hiding raises VisibleChanged, which rereads the folder and resets the page to 1.
			this.Visible = false;
		}
	}
}
