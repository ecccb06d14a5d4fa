/*
 * Shows a ringtone browser panel built from the folder tree under the application's
 * content/ringtone directory. On load it fills two side lists from paired-line text files,
 * registers the eight tile controls in slot order, and calls loadData to turn the subfolders of
 * currentDir into image tiles. Clicking a tile either moves into that folder and rebuilds the
 * tiles, or, when the folder has no subfolders, hides the tiles and lists the folder's files in
 * the large grid through refreshData. Double-clicking a file row passes that file's full path to
 * diyDialog, and the home button returns to the top folder. currentDir, dirnames, dirImageNames,
 * buttonList and filenames are shared by these handlers, and buttonList must be filled before
 * loadData can set any tile.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace LormeVik.ContentPanels.Ringtone
{
	public class RingtoneContentPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox mainPictureBox;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
		private LormeVik.ContentPanels.Ringtone.DataGrid.LatestDataGrid hotDataGrid;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private LormeVik.ContentPanels.Ringtone.DataGrid.LatestDataGrid latestDataGrid;
		private LormeVik.ContentPanels.Ringtone.DataGrid.LatestDataGrid RingtoneContentDataGrid;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle3;
		/// <summary>
		/// Receives the full path of the file picked in RingtoneContentDataGrid_DoubleClick.
		/// </summary>
		public LormeVik.DIYDialog.DIYFormDialog diyDialog;
		/// <summary>
		/// Holds the second line of each pair read from latest.txt; entry i belongs to row i of
		/// latestDataTable.
		/// </summary>
		private System.Collections.ArrayList latestArray;
		private System.Collections.ArrayList hotArray;
		private LormeVik.Library.CoolButton.CoolButton coolButton7;
		private LormeVik.Library.CoolButton.CoolButton coolButton3;
		private LormeVik.Library.CoolButton.CoolButton coolButton6;
		private LormeVik.Library.CoolButton.CoolButton coolButton5;
		private LormeVik.Library.CoolButton.CoolButton coolButton4;
		private LormeVik.Library.CoolButton.CoolButton coolButton2;
		private LormeVik.Library.CoolButton.CoolButton coolButton1;
		private LormeVik.Library.CoolButton.CoolButton coolButton0;
		private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
		private LormeVik.Library.CoolButton.CoolButton nextPageCoolButton;
		private System.Windows.Forms.TextBox pageTextBox;
		private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;
		private LormeVik.Library.CoolButton.CoolButton FirstCoolButton;
		private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
		private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
		private LormeVik.Library.CoolButton.CoolButton searchCoolButton;
		private System.Windows.Forms.TextBox searchTextBox;

		/// <summary>
		/// The table names must equal the MappingName of the matching DataGridTableStyle; otherwise
		/// the grid ignores that style.
		/// </summary>
		private DataTable latestDataTable = new DataTable("latestDataTable");
		private DataTable hotDataTable = new DataTable("hotDataTable");
		private DataTable RingtoneContentDataTable = new DataTable("RingtoneContentDataTable");
		/// <summary>
		/// Full paths from the last refreshData call, in grid row order; null until a folder
		/// without subfolders has been opened.
		/// </summary>
		private string[] filenames;
		/// <summary>
		/// Chooses which block of eight dirnames entries the tiles show; loadData sets it back to 1
		/// on every rebuild.
		/// </summary>
		private int pageNumber = 1;
		/// <summary>
		/// Folder whose subfolders become tiles; set here, in Load, by tile clicks and by the home
		/// button.
		/// </summary>
		private string currentDir = Application.StartupPath + "/content/ringtone";
		/// <summary>
		/// Full folder paths that have a matching image; dirImageNames holds the image path at the
		/// same index.
		/// </summary>
		private ArrayList dirnames = new ArrayList();
		private ArrayList dirImageNames = new ArrayList();
		/// <summary>
		/// The eight tiles in slot order, filled in Load; loadData casts each entry to CoolButton
		/// by slot number.
		/// </summary>
		private ArrayList buttonList = new ArrayList();
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only the controls are built here; the lists, tiles and tables stay empty until the Load
		/// event runs.
		/// </summary>
		public RingtoneContentPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void setTxtBoxPeople(string strPeopleList)
		{
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RingtoneContentPanel));
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.searchCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.nextPageCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.pageTextBox = new System.Windows.Forms.TextBox();
			this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.FirstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton7 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton3 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton6 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton5 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton4 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton2 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
			this.coolButton0 = new LormeVik.Library.CoolButton.CoolButton();
			this.RingtoneContentDataGrid = new LormeVik.ContentPanels.Ringtone.DataGrid.LatestDataGrid();
			this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
			this.hotDataGrid = new LormeVik.ContentPanels.Ringtone.DataGrid.LatestDataGrid();
			this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
			this.latestDataGrid = new LormeVik.ContentPanels.Ringtone.DataGrid.LatestDataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.mainPictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.RingtoneContentDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// searchTextBox
			// 
			this.searchTextBox.Location = new System.Drawing.Point(172, 96);
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.Size = new System.Drawing.Size(328, 22);
			this.searchTextBox.TabIndex = 67;
			this.searchTextBox.Text = "";
			// 
			// searchCoolButton
			// 
			this.searchCoolButton.BorderImage = null;
			this.searchCoolButton.DisableImage = null;
			this.searchCoolButton.EnableBtn = true;
			this.searchCoolButton.Location = new System.Drawing.Point(512, 91);
			this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseDownImage")));
			this.searchCoolButton.MouseOverImage = null;
			this.searchCoolButton.Name = "searchCoolButton";
			this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.OriginalImage")));
			this.searchCoolButton.Size = new System.Drawing.Size(54, 34);
			this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.searchCoolButton.TabIndex = 66;
			// 
			// homeCoolButton
			// 
			this.homeCoolButton.BorderImage = null;
			this.homeCoolButton.DisableImage = null;
			this.homeCoolButton.EnableBtn = true;
			this.homeCoolButton.Location = new System.Drawing.Point(176, 480);
			this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
			this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
			this.homeCoolButton.Name = "homeCoolButton";
			this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
			this.homeCoolButton.Size = new System.Drawing.Size(71, 29);
			this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.homeCoolButton.TabIndex = 65;
			this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
			// 
			// nextPageCoolButton
			// 
			this.nextPageCoolButton.BorderImage = null;
			this.nextPageCoolButton.DisableImage = null;
			this.nextPageCoolButton.EnableBtn = true;
			this.nextPageCoolButton.Location = new System.Drawing.Point(408, 480);
			this.nextPageCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextPageCoolButton.MouseDownImage")));
			this.nextPageCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextPageCoolButton.MouseOverImage")));
			this.nextPageCoolButton.Name = "nextPageCoolButton";
			this.nextPageCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextPageCoolButton.OriginalImage")));
			this.nextPageCoolButton.Size = new System.Drawing.Size(85, 29);
			this.nextPageCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.nextPageCoolButton.TabIndex = 64;
			this.nextPageCoolButton.Visible = false;
			this.nextPageCoolButton.Click += new System.EventHandler(this.nextPageCoolButton_Click);
			// 
			// pageTextBox
			// 
			this.pageTextBox.Font = new System.Drawing.Font("PMingLiU", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.pageTextBox.Location = new System.Drawing.Point(600, 484);
			this.pageTextBox.Name = "pageTextBox";
			this.pageTextBox.Size = new System.Drawing.Size(24, 21);
			this.pageTextBox.TabIndex = 62;
			this.pageTextBox.Text = "";
			this.pageTextBox.Visible = false;
			// 
			// pageNoBGCoolButton
			// 
			this.pageNoBGCoolButton.BorderImage = null;
			this.pageNoBGCoolButton.DisableImage = null;
			this.pageNoBGCoolButton.EnableBtn = true;
			this.pageNoBGCoolButton.Location = new System.Drawing.Point(568, 480);
			this.pageNoBGCoolButton.MouseDownImage = null;
			this.pageNoBGCoolButton.MouseOverImage = null;
			this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
			this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
			this.pageNoBGCoolButton.Size = new System.Drawing.Size(88, 29);
			this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.pageNoBGCoolButton.TabIndex = 63;
			this.pageNoBGCoolButton.Visible = false;
			// 
			// FirstCoolButton
			// 
			this.FirstCoolButton.BorderImage = null;
			this.FirstCoolButton.DisableImage = null;
			this.FirstCoolButton.EnableBtn = true;
			this.FirstCoolButton.Location = new System.Drawing.Point(248, 480);
			this.FirstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseDownImage")));
			this.FirstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseOverImage")));
			this.FirstCoolButton.Name = "FirstCoolButton";
			this.FirstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.OriginalImage")));
			this.FirstCoolButton.Size = new System.Drawing.Size(71, 29);
			this.FirstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.FirstCoolButton.TabIndex = 61;
			this.FirstCoolButton.Visible = false;
			this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
			// 
			// lastCoolButton
			// 
			this.lastCoolButton.BorderImage = null;
			this.lastCoolButton.DisableImage = null;
			this.lastCoolButton.EnableBtn = true;
			this.lastCoolButton.Location = new System.Drawing.Point(496, 480);
			this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
			this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
			this.lastCoolButton.Name = "lastCoolButton";
			this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
			this.lastCoolButton.Size = new System.Drawing.Size(64, 29);
			this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.lastCoolButton.TabIndex = 60;
			this.lastCoolButton.Visible = false;
			this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
			// 
			// previousCoolButton
			// 
			this.previousCoolButton.BorderImage = null;
			this.previousCoolButton.DisableImage = null;
			this.previousCoolButton.EnableBtn = true;
			this.previousCoolButton.Location = new System.Drawing.Point(320, 480);
			this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
			this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
			this.previousCoolButton.Name = "previousCoolButton";
			this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
			this.previousCoolButton.Size = new System.Drawing.Size(85, 29);
			this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.previousCoolButton.TabIndex = 59;
			this.previousCoolButton.Visible = false;
			this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
			// 
			// coolButton7
			// 
			this.coolButton7.BorderImage = null;
			this.coolButton7.DisableImage = null;
			this.coolButton7.EnableBtn = true;
			this.coolButton7.Location = new System.Drawing.Point(592, 312);
			this.coolButton7.MouseDownImage = null;
			this.coolButton7.MouseOverImage = null;
			this.coolButton7.Name = "coolButton7";
			this.coolButton7.OriginalImage = null;
			this.coolButton7.Size = new System.Drawing.Size(130, 127);
			this.coolButton7.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton7.TabIndex = 42;
			this.coolButton7.Click += new System.EventHandler(this.coolButton7_Click);
			// 
			// coolButton3
			// 
			this.coolButton3.BorderImage = null;
			this.coolButton3.DisableImage = null;
			this.coolButton3.EnableBtn = true;
			this.coolButton3.Location = new System.Drawing.Point(592, 160);
			this.coolButton3.MouseDownImage = null;
			this.coolButton3.MouseOverImage = null;
			this.coolButton3.Name = "coolButton3";
			this.coolButton3.OriginalImage = null;
			this.coolButton3.Size = new System.Drawing.Size(130, 127);
			this.coolButton3.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton3.TabIndex = 41;
			this.coolButton3.Click += new System.EventHandler(this.coolButton3_Click);
			// 
			// coolButton6
			// 
			this.coolButton6.BorderImage = null;
			this.coolButton6.DisableImage = null;
			this.coolButton6.EnableBtn = true;
			this.coolButton6.Location = new System.Drawing.Point(456, 312);
			this.coolButton6.MouseDownImage = null;
			this.coolButton6.MouseOverImage = null;
			this.coolButton6.Name = "coolButton6";
			this.coolButton6.OriginalImage = null;
			this.coolButton6.Size = new System.Drawing.Size(130, 127);
			this.coolButton6.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton6.TabIndex = 38;
			this.coolButton6.Click += new System.EventHandler(this.coolButton6_Click);
			// 
			// coolButton5
			// 
			this.coolButton5.BorderImage = null;
			this.coolButton5.DisableImage = null;
			this.coolButton5.EnableBtn = true;
			this.coolButton5.Location = new System.Drawing.Point(320, 312);
			this.coolButton5.MouseDownImage = null;
			this.coolButton5.MouseOverImage = null;
			this.coolButton5.Name = "coolButton5";
			this.coolButton5.OriginalImage = null;
			this.coolButton5.Size = new System.Drawing.Size(130, 127);
			this.coolButton5.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton5.TabIndex = 37;
			this.coolButton5.Click += new System.EventHandler(this.coolButton5_Click);
			// 
			// coolButton4
			// 
			this.coolButton4.BorderImage = null;
			this.coolButton4.DisableImage = null;
			this.coolButton4.EnableBtn = true;
			this.coolButton4.Location = new System.Drawing.Point(184, 312);
			this.coolButton4.MouseDownImage = null;
			this.coolButton4.MouseOverImage = null;
			this.coolButton4.Name = "coolButton4";
			this.coolButton4.OriginalImage = null;
			this.coolButton4.Size = new System.Drawing.Size(130, 127);
			this.coolButton4.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton4.TabIndex = 36;
			this.coolButton4.Click += new System.EventHandler(this.coolButton4_Click);
			// 
			// coolButton2
			// 
			this.coolButton2.BorderImage = null;
			this.coolButton2.DisableImage = null;
			this.coolButton2.EnableBtn = true;
			this.coolButton2.Location = new System.Drawing.Point(456, 160);
			this.coolButton2.MouseDownImage = null;
			this.coolButton2.MouseOverImage = null;
			this.coolButton2.Name = "coolButton2";
			this.coolButton2.OriginalImage = null;
			this.coolButton2.Size = new System.Drawing.Size(130, 127);
			this.coolButton2.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton2.TabIndex = 35;
			this.coolButton2.Click += new System.EventHandler(this.coolButton2_Click);
			// 
			// coolButton1
			// 
			this.coolButton1.BorderImage = null;
			this.coolButton1.DisableImage = null;
			this.coolButton1.EnableBtn = true;
			this.coolButton1.Location = new System.Drawing.Point(320, 160);
			this.coolButton1.MouseDownImage = null;
			this.coolButton1.MouseOverImage = null;
			this.coolButton1.Name = "coolButton1";
			this.coolButton1.OriginalImage = null;
			this.coolButton1.Size = new System.Drawing.Size(130, 127);
			this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton1.TabIndex = 34;
			this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
			// 
			// coolButton0
			// 
			this.coolButton0.BorderImage = null;
			this.coolButton0.DisableImage = null;
			this.coolButton0.EnableBtn = true;
			this.coolButton0.Location = new System.Drawing.Point(184, 160);
			this.coolButton0.MouseDownImage = null;
			this.coolButton0.MouseOverImage = null;
			this.coolButton0.Name = "coolButton0";
			this.coolButton0.OriginalImage = null;
			this.coolButton0.Size = new System.Drawing.Size(130, 127);
			this.coolButton0.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.coolButton0.TabIndex = 33;
			this.coolButton0.Click += new System.EventHandler(this.coolButton0_Click);
			// 
			// RingtoneContentDataGrid
			// 
			this.RingtoneContentDataGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(227)), ((System.Byte)(228)));
			this.RingtoneContentDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(254)), ((System.Byte)(227)), ((System.Byte)(228)));
			this.RingtoneContentDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RingtoneContentDataGrid.CaptionVisible = false;
			this.RingtoneContentDataGrid.ColumnHeadersVisible = false;
			this.RingtoneContentDataGrid.DataMember = "";
			this.RingtoneContentDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.RingtoneContentDataGrid.Location = new System.Drawing.Point(176, 144);
			this.RingtoneContentDataGrid.Name = "RingtoneContentDataGrid";
			this.RingtoneContentDataGrid.RowHeadersVisible = false;
			this.RingtoneContentDataGrid.Size = new System.Drawing.Size(552, 304);
			this.RingtoneContentDataGrid.TabIndex = 60;
			this.RingtoneContentDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																												this.dataGridTableStyle3});
			this.RingtoneContentDataGrid.DoubleClick += new System.EventHandler(this.RingtoneContentDataGrid_DoubleClick);
			// 
			// dataGridTableStyle3
			// 
			this.dataGridTableStyle3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.dataGridTableStyle3.ColumnHeadersVisible = false;
			this.dataGridTableStyle3.DataGrid = this.RingtoneContentDataGrid;
			this.dataGridTableStyle3.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle3.MappingName = "RingtoneContentDataTable";
			this.dataGridTableStyle3.PreferredColumnWidth = 500;
			this.dataGridTableStyle3.RowHeadersVisible = false;
			this.dataGridTableStyle3.RowHeaderWidth = 500;
			// 
			// hotDataGrid
			// 
			this.hotDataGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.hotDataGrid.BackgroundColor = System.Drawing.Color.White;
			this.hotDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.hotDataGrid.CaptionVisible = false;
			this.hotDataGrid.ColumnHeadersVisible = false;
			this.hotDataGrid.DataMember = "";
			this.hotDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.hotDataGrid.Location = new System.Drawing.Point(8, 293);
			this.hotDataGrid.Name = "hotDataGrid";
			this.hotDataGrid.RowHeadersVisible = false;
			this.hotDataGrid.Size = new System.Drawing.Size(152, 169);
			this.hotDataGrid.TabIndex = 82;
			this.hotDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											 this.dataGridTableStyle2});
			this.hotDataGrid.DoubleClick += new System.EventHandler(this.hotDataGrid_DoubleClick);
			// 
			// dataGridTableStyle2
			// 
			this.dataGridTableStyle2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.dataGridTableStyle2.ColumnHeadersVisible = false;
			this.dataGridTableStyle2.DataGrid = this.hotDataGrid;
			this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle2.MappingName = "hotDataTable";
			this.dataGridTableStyle2.PreferredColumnWidth = 144;
			this.dataGridTableStyle2.RowHeadersVisible = false;
			this.dataGridTableStyle2.RowHeaderWidth = 144;
			// 
			// latestDataGrid
			// 
			this.latestDataGrid.AllowSorting = false;
			this.latestDataGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.latestDataGrid.BackgroundColor = System.Drawing.Color.White;
			this.latestDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.latestDataGrid.CaptionVisible = false;
			this.latestDataGrid.ColumnHeadersVisible = false;
			this.latestDataGrid.DataMember = "";
			this.latestDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.latestDataGrid.Location = new System.Drawing.Point(8, 96);
			this.latestDataGrid.Name = "latestDataGrid";
			this.latestDataGrid.RowHeadersVisible = false;
			this.latestDataGrid.Size = new System.Drawing.Size(152, 153);
			this.latestDataGrid.TabIndex = 81;
			this.latestDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																											   this.dataGridTableStyle1});
			this.latestDataGrid.DoubleClick += new System.EventHandler(this.latestDataGrid_DoubleClick);
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.White;
			this.dataGridTableStyle1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.dataGridTableStyle1.ColumnHeadersVisible = false;
			this.dataGridTableStyle1.DataGrid = this.latestDataGrid;
			this.dataGridTableStyle1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "latestDataTable";
			this.dataGridTableStyle1.PreferredColumnWidth = 144;
			this.dataGridTableStyle1.RowHeadersVisible = false;
			this.dataGridTableStyle1.RowHeaderWidth = 144;
			// 
			// mainPictureBox
			// 
			this.mainPictureBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(156)), ((System.Byte)(158)));
			this.mainPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("mainPictureBox.Image")));
			this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
			this.mainPictureBox.Name = "mainPictureBox";
			this.mainPictureBox.Size = new System.Drawing.Size(740, 528);
			this.mainPictureBox.TabIndex = 0;
			this.mainPictureBox.TabStop = false;
			// 
			// RingtoneContentPanel
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.searchTextBox);
			this.Controls.Add(this.searchCoolButton);
			this.Controls.Add(this.homeCoolButton);
			this.Controls.Add(this.nextPageCoolButton);
			this.Controls.Add(this.pageTextBox);
			this.Controls.Add(this.pageNoBGCoolButton);
			this.Controls.Add(this.FirstCoolButton);
			this.Controls.Add(this.lastCoolButton);
			this.Controls.Add(this.previousCoolButton);
			this.Controls.Add(this.coolButton7);
			this.Controls.Add(this.coolButton3);
			this.Controls.Add(this.coolButton6);
			this.Controls.Add(this.coolButton5);
			this.Controls.Add(this.coolButton4);
			this.Controls.Add(this.coolButton2);
			this.Controls.Add(this.coolButton1);
			this.Controls.Add(this.coolButton0);
			this.Controls.Add(this.RingtoneContentDataGrid);
			this.Controls.Add(this.hotDataGrid);
			this.Controls.Add(this.latestDataGrid);
			this.Controls.Add(this.mainPictureBox);
			this.Name = "RingtoneContentPanel";
			this.Size = new System.Drawing.Size(744, 552);
			this.VisibleChanged += new System.EventHandler(this.RingtoneContentPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.RingtoneContentPanel_Load);
			((System.ComponentModel.ISupportInitialize)(this.RingtoneContentDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Reads the latest and hot lists, fills the eight tile slots in order, then shows the
		/// top-level category tiles. Each list sits in its own try, so a missing or unreadable file
		/// leaves only that grid empty.
		/// </summary>
		private void RingtoneContentPanel_Load(object sender, System.EventArgs e)
		{
			//here load the latest ringtone from the latest.txt file
			// load latest group to grid widget
			try
			{
				// Any exception from here to the binding skips the rest of this block, so
				// latestDataGrid keeps whatever DataSource it had before.
				string strResult=Library.Common.readFile(Application.StartupPath+@"\content\ringtone\latest.txt");

				// Splits on '\n' only, so a line ending in "\r\n" keeps its '\r' in the text.
				ArrayList latestList = new ArrayList(strResult.Split('\n'));

				// Clearing the columns before adding one keeps a second load from adding a
				// duplicate column.
				latestDataTable.Columns.Clear();
				latestDataTable.Columns.Add(new DataColumn("latestRingtone", typeof(string)));

				// The default view is the one the grid binds to, so these flags stop the user from
				// adding, editing or deleting rows in the grid.
				latestDataTable.DefaultView.AllowNew = false;
				latestDataTable.DefaultView.AllowEdit = false;
				latestDataTable.DefaultView.AllowDelete = false;
				// Removes rows from an earlier load so the rows stay aligned with the new
				// latestArray built below.
				latestDataTable.Clear();

				latestArray = new ArrayList();

				// The file holds pairs of lines: a display name, then its item. For lines a, b,
				// c, d the rows are a, c and latestArray holds b, d.
				for (int i = 0; i < latestList.Count; i+=2)
				{
					// A final line without a partner is dropped. For "a\nb\n" the split gives a, b
					// and an empty string: one row a with b, and the empty string at i=2 is
					// skipped.
					if ((i+1)<latestList.Count)
					{
						latestDataTable.Rows.Add(new object[]{latestList[i+0]});
						latestArray.Add(latestList[i+1]);
					}
				}
				// Bound only after the rows are in place, so the grid shows the complete list.
				latestDataGrid.DataSource = latestDataTable;
			}
			catch
			{
			}

			// load the hot ringtone
			try
			{
				// Read and bound the same way as the latest list; a failure here leaves only
				// hotDataGrid empty.
				string strResult=Library.Common.readFile(Application.StartupPath+@"\content\ringtone\hot.txt");

				ArrayList latestList = new ArrayList(strResult.Split('\n'));

				hotDataTable.Columns.Clear();
				hotDataTable.Columns.Add(new DataColumn("hotRingtone", typeof(string)));

				hotDataTable.DefaultView.AllowNew = false;
				hotDataTable.DefaultView.AllowEdit = false;
				hotDataTable.DefaultView.AllowDelete = false;
				hotDataTable.Clear();

				// Entry i of hotArray belongs to row i of hotDataTable.
				hotArray = new ArrayList();

				// Same pairing as the latest list: row i shows line 2i and hotArray[i] holds
				// line 2i+1.
				for (int i = 0; i < latestList.Count; i+=2)
				{
					if ((i+1)<latestList.Count)
					{
						hotDataTable.Rows.Add(new object[]{latestList[i+0]});
						hotArray.Add(latestList[i+1]);
					}
				}
				// The grid picks up dataGridTableStyle2 because its MappingName matches this
				// table's name.
				hotDataGrid.DataSource = hotDataTable;
			}
			catch
			{
			}

			// The order must match the tile numbers: loadData fills buttonList[u] from dirnames,
			// and coolButtonN_Click opens dirnames[N].
			buttonList.Add(coolButton0);
			buttonList.Add(coolButton1);
			buttonList.Add(coolButton2);
			buttonList.Add(coolButton3);
			buttonList.Add(coolButton4);
			buttonList.Add(coolButton5);
			buttonList.Add(coolButton6);
			buttonList.Add(coolButton7);

			// All tiles are shown and the file grid hidden first; loadData then hides the slots
			// that have no folder.
			vis(true);
			currentDir = Application.StartupPath + "/content/ringtone";
			loadData();
			RingtoneContentDataGrid.Visible=false;
		}
		/// <summary>
		/// Rebuilds the tile page for currentDir. A subfolder is listed only when a sibling image
		/// named after it exists (folder + ".jpg", else folder + ".bmp"). dirnames and
		/// dirImageNames stay parallel by index.
		/// </summary>
		private void loadData()
		{
			// A failure here, such as a missing folder or an unreadable image, ends the rebuild
			// silently; slots already handled keep their new state and the rest keep the old one.
			try
			{
				dirnames.Clear();
				dirImageNames.Clear();
				// GetDirectories returns full paths, so adding an extension names a file beside
				// the folder: a folder ringtone\pop pairs with ringtone\pop.jpg.
				string[] directories = System.IO.Directory.GetDirectories(currentDir);

				for (int i=0 ; i<directories.Length ; i++)
				{
					// A folder with both images gets the .jpg, because the .bmp is checked only
					// when no .jpg exists.
					if (System.IO.File.Exists(directories[i] + ".jpg"))
					{
						dirnames.Add(directories[i]);
						dirImageNames.Add(directories[i] + ".jpg");
					}
					else if (System.IO.File.Exists(directories[i] + ".bmp"))
					{
						dirnames.Add(directories[i]);
						dirImageNames.Add(directories[i] + ".bmp");
					}
				}

				// Always starts at page one. Page p covers dirnames indices (p-1)*8 to p*8-1; page
				// 1 covers 0 to 7.
				pageNumber = 1;
				// The page box is hidden by the designer but still gets the page number.
				pageTextBox.Text = pageNumber.ToString();

				// u is the tile slot (0 to 7) and j is the folder index. With five listed folders,
				// slots 5 to 7 are hidden.
				int j=(pageNumber-1)*8, u=0;
				// Runs exactly eight times, so u stays in 0 to 7, the range of buttonList.
				while (j < pageNumber*8)
				{
					// This loop shows each tile that has a folder and hides the rest, so a tile
					// hidden on an earlier page is shown again when its slot has a folder.
					if (j < dirnames.Count)
					{
						((Library.CoolButton.CoolButton) buttonList[u]).Visible=true;
						((Library.CoolButton.CoolButton) buttonList[u]).OriginalImage=Image.FromFile(dirImageNames[j].ToString());
						
					}
					else
					{
						((Library.CoolButton.CoolButton) buttonList[u]).Visible=false;
					}
					j++;
					u++;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Lists the files in a folder that has no subfolders. Rows show only the part after the
		/// last backslash. filenames keeps the full paths in the same order, so a row number
		/// indexes it directly.
		/// </summary>
		private void refreshData(string dir)
		{
			// On failure the grid may be left unbound or part-filled, because the DataSource is
			// reassigned only at the end.
			try
			{
				// The grid is unbound while the table's columns and rows are rebuilt, then bound
				// again at the end.
				RingtoneContentDataGrid.DataSource = null;
				RingtoneContentDataTable.Columns.Clear();
				RingtoneContentDataTable.Columns.Add(new DataColumn("RingtoneCell", typeof(string)));

				RingtoneContentDataTable.DefaultView.AllowNew = false;
				RingtoneContentDataTable.DefaultView.AllowEdit = false;
				RingtoneContentDataTable.DefaultView.AllowDelete = false;
				RingtoneContentDataTable.Clear();

				// Only files are returned, not subfolders; their order fixes both the row order
				// and the order of filenames.
				filenames = System.IO.Directory.GetFiles(dir);

				for (int i = 0; i < filenames.Length; i++)
				{
					string strPath2 = filenames[i];
					// For a path ending in pop\a.mid the row shows a.mid; with no separator
					// LastIndexOf gives -1, so the whole string is kept.
					RingtoneContentDataTable.Rows.Add(new object[]{strPath2.Substring((strPath2.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1))});
				}
				RingtoneContentDataGrid.DataSource = RingtoneContentDataTable;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Tiles and the file grid are shown one at a time: true shows the tiles, false shows the
		/// grid.
		/// </summary>
		private void vis(bool b)
		{
			// The tile clicks and the home button set these same flags inline instead of calling
			// this method.
			coolButton0.Visible = b;
			coolButton1.Visible = b;
			coolButton2.Visible = b;
			coolButton3.Visible = b;
			coolButton4.Visible = b;
			coolButton5.Visible = b;
			coolButton6.Visible = b;
			coolButton7.Visible = b;
			RingtoneContentDataGrid.Visible = (!b);
		}

		private void RingtoneContentPanel_VisibleChanged(object sender, System.EventArgs e)
		{
				
		}

		private void FirstCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		private void previousCoolButton_Click(object sender, System.EventArgs e)
		{
				
		}

		private void lastCoolButton_Click(object sender, System.EventArgs e)
		{
				
		}
		private void latestDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
		}

		private void hotDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The current row number indexes filenames, so the grid rows must be in the same order as
		/// that array. diyDialog is never assigned in this class and must be set by the owner
		/// before a double-click.
		/// </summary>
		private void RingtoneContentDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// Rows and filenames come from the same refreshData call, so a row number below
			// filenames.Length picks the file shown in that row.
			if (RingtoneContentDataGrid.CurrentCell.RowNumber < filenames.Length)
				diyDialog.showDIYRingTonePanel(filenames[RingtoneContentDataGrid.CurrentCell.RowNumber]);
		}

		private void nextPageCoolButton_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// A tile opens dirnames[0]. If that folder has subfolders, it becomes currentDir and the
		/// tiles are rebuilt; otherwise the tiles are hidden and the folder's files are listed.
		/// </summary>
		private void coolButton0_Click(object sender, System.EventArgs e)
		{
			// Any subfolder counts here, even one with no image. If every subfolder lacks an
			// image, loadData then lists nothing and all eight tiles are hidden.
			if (System.IO.Directory.GetDirectories(dirnames[0].ToString()).Length > 0)
			{
				currentDir = dirnames[0].ToString();
				loadData();
			}
			else
			{
				// This has the same effect as vis(false), written out inline.
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				// The grid is already visible, so the new rows appear as soon as refreshData
				// rebinds the table.
				refreshData(dirnames[0].ToString());
			}
		}

		private void coolButton1_Click(object sender, System.EventArgs e)
		{
			// Works like coolButton0_Click with slot 1, so dirnames needs at least two entries.
			if (System.IO.Directory.GetDirectories(dirnames[1].ToString()).Length > 0)
			{
				currentDir = dirnames[1].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[1].ToString());
			}
		}

		private void coolButton2_Click(object sender, System.EventArgs e)
		{
			// Slot 2: dirnames[2] is the third folder listed by the last loadData.
			if (System.IO.Directory.GetDirectories(dirnames[2].ToString()).Length > 0)
			{
				currentDir = dirnames[2].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[2].ToString());
			}
		}

		private void coolButton3_Click(object sender, System.EventArgs e)
		{
			// Slot 3, the last tile of the first row of the layout.
			if (System.IO.Directory.GetDirectories(dirnames[3].ToString()).Length > 0)
			{
				currentDir = dirnames[3].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[3].ToString());
			}
		}

		private void coolButton4_Click(object sender, System.EventArgs e)
		{
			// Slot 4 begins the second row of tiles, at the same x position as slot 0.
			if (System.IO.Directory.GetDirectories(dirnames[4].ToString()).Length > 0)
			{
				currentDir = dirnames[4].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[4].ToString());
			}
		}

		private void coolButton5_Click(object sender, System.EventArgs e)
		{
			// Works like coolButton0_Click with slot 5.
			if (System.IO.Directory.GetDirectories(dirnames[5].ToString()).Length > 0)
			{
				currentDir = dirnames[5].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[5].ToString());
			}
		}

		private void coolButton6_Click(object sender, System.EventArgs e)
		{
			// Slot 6: dirnames[6] is the seventh folder listed by the last loadData.
			if (System.IO.Directory.GetDirectories(dirnames[6].ToString()).Length > 0)
			{
				currentDir = dirnames[6].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[6].ToString());
			}
		}

		private void coolButton7_Click(object sender, System.EventArgs e)
		{
			// Slot 7 is the last tile, so this needs all eight dirnames entries of the first page.
			if (System.IO.Directory.GetDirectories(dirnames[7].ToString()).Length > 0)
			{
				currentDir = dirnames[7].ToString();
				loadData();
			}
			else
			{
				coolButton0.Visible = false;
				coolButton1.Visible = false;
				coolButton2.Visible = false;
				coolButton3.Visible = false;
				coolButton4.Visible = false;
				coolButton5.Visible = false;
				coolButton6.Visible = false;
				coolButton7.Visible = false;
				RingtoneContentDataGrid.Visible = true;
				refreshData(dirnames[7].ToString());
			}
		}
							
		/// <summary>
		/// Goes back to the top folder; loadData shows its tiles and hides the slots that have no
		/// folder.
		/// </summary>
		private void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			// Hides the file grid before the tiles are rebuilt, so tiles and grid are never shown
			// together.
			RingtoneContentDataGrid.Visible=false;
			// The same path as in Load, so home rebuilds the same top-level tiles as the first
			// load.
			currentDir = Application.StartupPath + "/content/ringtone";
			coolButton0.Visible=true;
			coolButton1.Visible=true;
			coolButton2.Visible=true;
			coolButton3.Visible=true;
			coolButton4.Visible=true;
			coolButton5.Visible=true;
			coolButton6.Visible=true;
			coolButton7.Visible=true;
			// loadData hides the slots without a folder and resets pageNumber to 1.
			loadData();
		}
	}
}
