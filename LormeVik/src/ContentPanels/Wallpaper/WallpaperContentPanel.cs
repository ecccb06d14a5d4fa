/*
 * Shows a wallpaper page with two lists of image files, read from the latest and hot intro
 * folders, and fourteen picture tiles that open one shared images panel. On Load, each folder's
 * file paths go into a one-column DataTable and the table is bound to its grid. The table's name
 * is reused as its column name and as the grid style's mapping name. Double-clicking a row takes
 * that row's file name and asks the dialog given to setDiyDialog to show the file of the same name
 * in the matching detail folder. A tile click writes a category string into the images panel's
 * state and raises the panel over the tiles. The panel is hidden again on Load and whenever this
 * control's visibility changes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using LormeVik.ContentPanels.Wallpaper.DataGrid;
using AxWMPLib;
using LormeVik.Library.CoolButton;
using LormeVik.DIYDialog;

namespace LormeVik.ContentPanels.Wallpaper
{
	/// <summary>
	/// Lists the latest and the hot wallpapers from the intro folders and shows category tiles that
	/// open the images panel.
	/// </summary>
	public class WallpaperContentPanel : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Starts at 768 by 520 and stretches with this control, while its children reach much
        /// further. The background is 735 by 798 and the lowest tiles end at 585 + 127 = 712, so
        /// AutoScroll is what makes the lower rows reachable.
        /// </summary>
        private System.Windows.Forms.Panel mainPanel;
        private WallpaperDataGrid latestDataGrid;
        private WallpaperDataGrid hotDataGrid;        
        private System.Windows.Forms.PictureBox WallpaperBGPictureBox;
        /// <summary>
        /// Sits over the tile area and stays hidden except after a tile click; the tile handlers
        /// pass it their category string through its state field.
        /// </summary>
        private ImagesPanel imagesPanel;
        /// <summary>
        /// Category tiles are 130 by 127 each. They sit in columns at x 184, 320, 456 and 592 (a
        /// 136 px step) and rows at y 153, 297, 441 and 585 (a 144 px step). The last row holds
        /// only two tiles, giving fourteen in all.
        /// </summary>
        private CoolButton manStarCoolButton;  
        private CoolButton viewCoolButton;
        private CoolButton bbCoolButton;
        private CoolButton animalCoolButton;
        private CoolButton cartonCoolButton;
        private CoolButton comCoolButton;
        private CoolButton girlStarCoolButton;  
        private CoolButton otherCoolButton;
        private CoolButton mysteryCoolButton;
        private CoolButton adultCoolButton;
        private CoolButton apoloCoolButton;
        private CoolButton chaseCoolButton;
        private CoolButton hiCoolButton;
        private CoolButton congraCoolButton;  
     
        private System.Windows.Forms.TextBox searchTextBox;        
        private CoolButton searchCoolButton;
     
        /// <summary>
        /// Public, and shared with imagesPanel by setDiyDialog; both grid double-click handlers
        /// open detail images through it.
        /// </summary>
        public DIYFormDialog diyDialog;


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the controls; the folders are read later in the Load handler, so a missing
		/// folder cannot make construction fail.
		/// </summary>
		public WallpaperContentPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Each table's name is reused as its only column name and as the grid style's mapping
        /// name, so renaming a table here renames all three together.
        /// </summary>
        DataTable latestDataTable = new DataTable("latestDataTable");
        DataTable hotDataTable = new DataTable("hotDataTable");

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// base.Dispose also disposes the child controls in Controls, so only the designer's
			// components container needs handling here.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}        

        /// <summary>
        /// imagesPanel is created by the constructor, so this can be called at any time after
        /// construction without meeting a null panel.
        /// </summary>
        public void setDiyDialog(DIYFormDialog diyDialog)
        {
            this.diyDialog = diyDialog;
            // The images panel opens wallpapers through the same dialog, so it must receive the
            // dialog too. Call this before the user can double-click or browse.
            this.imagesPanel.setDiyDialog(diyDialog);
        }

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WallpaperContentPanel));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.searchCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.otherCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.mysteryCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.adultCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.apoloCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.chaseCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hiCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.congraCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hotDataGrid = new LormeVik.ContentPanels.Wallpaper.DataGrid.WallpaperDataGrid();
            this.latestDataGrid = new LormeVik.ContentPanels.Wallpaper.DataGrid.WallpaperDataGrid();
            this.viewCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.bbCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.animalCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.cartonCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.comCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.girlStarCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.manStarCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.WallpaperBGPictureBox = new System.Windows.Forms.PictureBox();
            this.imagesPanel = new ImagesPanel();
            this.mainPanel.SuspendLayout();
            this.hotDataGrid.BeginInit();
            this.latestDataGrid.BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.mainPanel.AutoScroll = true;
            this.mainPanel.Controls.Add(this.searchCoolButton);
            this.mainPanel.Controls.Add(this.searchTextBox);
            this.mainPanel.Controls.Add(this.otherCoolButton);
            this.mainPanel.Controls.Add(this.mysteryCoolButton);
            this.mainPanel.Controls.Add(this.adultCoolButton);
            this.mainPanel.Controls.Add(this.apoloCoolButton);
            this.mainPanel.Controls.Add(this.chaseCoolButton);
            this.mainPanel.Controls.Add(this.hiCoolButton);
            this.mainPanel.Controls.Add(this.congraCoolButton);
            this.mainPanel.Controls.Add(this.hotDataGrid);
            this.mainPanel.Controls.Add(this.latestDataGrid);
            this.mainPanel.Controls.Add(this.viewCoolButton);
            this.mainPanel.Controls.Add(this.bbCoolButton);
            this.mainPanel.Controls.Add(this.animalCoolButton);
            this.mainPanel.Controls.Add(this.cartonCoolButton);            
            this.mainPanel.Controls.Add(this.comCoolButton);
            this.mainPanel.Controls.Add(this.girlStarCoolButton);
            this.mainPanel.Controls.Add(this.manStarCoolButton);
            this.mainPanel.Controls.Add(this.WallpaperBGPictureBox);
            this.mainPanel.Controls.Add(this.imagesPanel);
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(768, 520);
            this.mainPanel.TabIndex = 0;
            // 
            // searchCoolButton
            // 
            this.searchCoolButton.BorderImage = null;
            this.searchCoolButton.DisableImage = null;
            this.searchCoolButton.EnableBtn = true;
            this.searchCoolButton.Location = new System.Drawing.Point(496, 90);
            this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseDownImage")));
            this.searchCoolButton.MouseOverImage = null;
            this.searchCoolButton.Name = "searchCoolButton";
            this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.OriginalImage")));
            this.searchCoolButton.Size = new System.Drawing.Size(55, 36);
            this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.searchCoolButton.TabIndex = 15;            
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(172, 96);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(312, 22);
            this.searchTextBox.TabIndex = 16;
            this.searchTextBox.Text = "";
            // 
            // otherCoolButton
            // 
            this.otherCoolButton.BorderImage = null;
            this.otherCoolButton.DisableImage = null;
            this.otherCoolButton.EnableBtn = true;
            this.otherCoolButton.Location = new System.Drawing.Point(320, 585);
            this.otherCoolButton.MouseDownImage = null;
            this.otherCoolButton.MouseOverImage = null;
            this.otherCoolButton.Name = "otherCoolButton";
            this.otherCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("otherCoolButton.OriginalImage")));
            this.otherCoolButton.Size = new System.Drawing.Size(130, 127);
            this.otherCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.otherCoolButton.TabIndex = 18;
            this.otherCoolButton.Click += new System.EventHandler(this.otherCoolButton_Click);
            // 
            // mysteryCoolButton
            // 
            this.mysteryCoolButton.BorderImage = null;
            this.mysteryCoolButton.DisableImage = null;
            this.mysteryCoolButton.EnableBtn = true;
            this.mysteryCoolButton.Location = new System.Drawing.Point(184, 585);
            this.mysteryCoolButton.MouseDownImage = null;
            this.mysteryCoolButton.MouseOverImage = null;
            this.mysteryCoolButton.Name = "mysteryCoolButton";
            this.mysteryCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("mysteryCoolButton.OriginalImage")));
            this.mysteryCoolButton.Size = new System.Drawing.Size(130, 127);
            this.mysteryCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.mysteryCoolButton.TabIndex = 17;
            this.mysteryCoolButton.Click += new System.EventHandler(this.mysteryCoolButton_Click);
            // 
            // adultCoolButton
            // 
            this.adultCoolButton.BorderImage = null;
            this.adultCoolButton.DisableImage = null;
            this.adultCoolButton.EnableBtn = true;
            this.adultCoolButton.Location = new System.Drawing.Point(592, 441);
            this.adultCoolButton.MouseDownImage = null;
            this.adultCoolButton.MouseOverImage = null;
            this.adultCoolButton.Name = "adultCoolButton";
            this.adultCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("adultCoolButton.OriginalImage")));
            this.adultCoolButton.Size = new System.Drawing.Size(130, 127);
            this.adultCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adultCoolButton.TabIndex = 16;
            this.adultCoolButton.Click += new System.EventHandler(this.adultCoolButton_Click);
            // 
            // apoloCoolButton
            // 
            this.apoloCoolButton.BorderImage = null;
            this.apoloCoolButton.DisableImage = null;
            this.apoloCoolButton.EnableBtn = true;
            this.apoloCoolButton.Location = new System.Drawing.Point(456, 441);
            this.apoloCoolButton.MouseDownImage = null;
            this.apoloCoolButton.MouseOverImage = null;
            this.apoloCoolButton.Name = "apoloCoolButton";
            this.apoloCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("apoloCoolButton.OriginalImage")));
            this.apoloCoolButton.Size = new System.Drawing.Size(130, 127);
            this.apoloCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.apoloCoolButton.TabIndex = 15;
            this.apoloCoolButton.Click += new System.EventHandler(this.apoloCoolButton_Click);
            // 
            // chaseCoolButton
            // 
            this.chaseCoolButton.BorderImage = null;
            this.chaseCoolButton.DisableImage = null;
            this.chaseCoolButton.EnableBtn = true;
            this.chaseCoolButton.Location = new System.Drawing.Point(320, 441);
            this.chaseCoolButton.MouseDownImage = null;
            this.chaseCoolButton.MouseOverImage = null;
            this.chaseCoolButton.Name = "chaseCoolButton";
            this.chaseCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("chaseCoolButton.OriginalImage")));
            this.chaseCoolButton.Size = new System.Drawing.Size(130, 127);
            this.chaseCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.chaseCoolButton.TabIndex = 14;
            this.chaseCoolButton.Click += new System.EventHandler(this.chaseCoolButton_Click);
            // 
            // hiCoolButton
            // 
            this.hiCoolButton.BorderImage = null;
            this.hiCoolButton.DisableImage = null;
            this.hiCoolButton.EnableBtn = true;
            this.hiCoolButton.Location = new System.Drawing.Point(184, 441);
            this.hiCoolButton.MouseDownImage = null;
            this.hiCoolButton.MouseOverImage = null;
            this.hiCoolButton.Name = "hiCoolButton";
            this.hiCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("hiCoolButton.OriginalImage")));
            this.hiCoolButton.Size = new System.Drawing.Size(130, 127);
            this.hiCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.hiCoolButton.TabIndex = 13;
            this.hiCoolButton.Click += new System.EventHandler(this.hiCoolButton_Click);
            // 
            // congraCoolButton
            // 
            this.congraCoolButton.BorderImage = null;
            this.congraCoolButton.DisableImage = null;
            this.congraCoolButton.EnableBtn = true;
            this.congraCoolButton.Location = new System.Drawing.Point(592, 297);
            this.congraCoolButton.MouseDownImage = null;
            this.congraCoolButton.MouseOverImage = null;
            this.congraCoolButton.Name = "congraCoolButton";
            this.congraCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("congraCoolButton.OriginalImage")));
            this.congraCoolButton.Size = new System.Drawing.Size(130, 127);
            this.congraCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.congraCoolButton.TabIndex = 12;
            this.congraCoolButton.Click += new System.EventHandler(this.congraCoolButton_Click);
            // 
            // hotDataGrid
            // 
            this.hotDataGrid.BackColor = System.Drawing.Color.White;
            this.hotDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.hotDataGrid.CaptionVisible = false;
            this.hotDataGrid.ColumnHeadersVisible = false;
            this.hotDataGrid.DataMember = "";
            this.hotDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.hotDataGrid.Location = new System.Drawing.Point(8, 415);
            this.hotDataGrid.Name = "hotDataGrid";
            this.hotDataGrid.RowHeadersVisible = false;
            this.hotDataGrid.Size = new System.Drawing.Size(160, 316);
            this.hotDataGrid.TabIndex = 10;
            this.hotDataGrid.DoubleClick += new System.EventHandler(this.hotDataGrid_DoubleClick);
            // 
            // latestDataGrid
            // 
            this.latestDataGrid.BackColor = System.Drawing.Color.White;
            this.latestDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.latestDataGrid.CaptionVisible = false;
            this.latestDataGrid.ColumnHeadersVisible = false;
            this.latestDataGrid.DataMember = "";
            this.latestDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.latestDataGrid.Location = new System.Drawing.Point(8, 95);
            this.latestDataGrid.Name = "latestDataGrid";
            this.latestDataGrid.RowHeadersVisible = false;
            this.latestDataGrid.Size = new System.Drawing.Size(160, 281);
            this.latestDataGrid.TabIndex = 9;
            this.latestDataGrid.DoubleClick += new System.EventHandler(this.latestDataGrid_DoubleClick);
            // 
            // viewCoolButton
            // 
            this.viewCoolButton.BorderImage = null;
            this.viewCoolButton.DisableImage = null;
            this.viewCoolButton.EnableBtn = true;
            this.viewCoolButton.Location = new System.Drawing.Point(456, 297);
            this.viewCoolButton.MouseDownImage = null;
            this.viewCoolButton.MouseOverImage = null;
            this.viewCoolButton.Name = "viewCoolButton";
            this.viewCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("viewCoolButton.OriginalImage")));
            this.viewCoolButton.Size = new System.Drawing.Size(130, 127);
            this.viewCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.viewCoolButton.TabIndex = 8;
            this.viewCoolButton.Click += new System.EventHandler(this.viewCoolButton_Click);
            // 
            // bbCoolButton
            // 
            this.bbCoolButton.BorderImage = null;
            this.bbCoolButton.DisableImage = null;
            this.bbCoolButton.EnableBtn = true;
            this.bbCoolButton.Location = new System.Drawing.Point(320, 297);
            this.bbCoolButton.MouseDownImage = null;
            this.bbCoolButton.MouseOverImage = null;
            this.bbCoolButton.Name = "bbCoolButton";
            this.bbCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("bbCoolButton.OriginalImage")));
            this.bbCoolButton.Size = new System.Drawing.Size(130, 127);
            this.bbCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.bbCoolButton.TabIndex = 7;
            this.bbCoolButton.Click += new System.EventHandler(this.bbCoolButton_Click);
            // 
            // animalCoolButton
            // 
            this.animalCoolButton.BorderImage = null;
            this.animalCoolButton.DisableImage = null;
            this.animalCoolButton.EnableBtn = true;
            this.animalCoolButton.Location = new System.Drawing.Point(184, 297);
            this.animalCoolButton.MouseDownImage = null;
            this.animalCoolButton.MouseOverImage = null;
            this.animalCoolButton.Name = "animalCoolButton";
            this.animalCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("animalCoolButton.OriginalImage")));
            this.animalCoolButton.Size = new System.Drawing.Size(130, 127);
            this.animalCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.animalCoolButton.TabIndex = 6;
            this.animalCoolButton.Click += new System.EventHandler(this.animalCoolButton_Click);
            // 
            // cartonCoolButton
            // 
            this.cartonCoolButton.BorderImage = null;
            this.cartonCoolButton.DisableImage = null;
            this.cartonCoolButton.EnableBtn = true;
            this.cartonCoolButton.Location = new System.Drawing.Point(592, 153);
            this.cartonCoolButton.MouseDownImage = null;
            this.cartonCoolButton.MouseOverImage = null;
            this.cartonCoolButton.Name = "cartonCoolButton";
            this.cartonCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("cartonCoolButton.OriginalImage")));
            this.cartonCoolButton.Size = new System.Drawing.Size(130, 127);
            this.cartonCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.cartonCoolButton.TabIndex = 5;
            this.cartonCoolButton.Click += new System.EventHandler(this.cartonCoolButton_Click);
            // 
            // comCoolButton
            // 
            this.comCoolButton.BorderImage = null;
            this.comCoolButton.DisableImage = null;
            this.comCoolButton.EnableBtn = true;
            this.comCoolButton.Location = new System.Drawing.Point(456, 153);
            this.comCoolButton.MouseDownImage = null;
            this.comCoolButton.MouseOverImage = null;
            this.comCoolButton.Name = "comCoolButton";
            this.comCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("comCoolButton.OriginalImage")));
            this.comCoolButton.Size = new System.Drawing.Size(130, 127);
            this.comCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.comCoolButton.TabIndex = 4;
            this.comCoolButton.Click += new System.EventHandler(this.comCoolButton_Click);
            // 
            // girlStarCoolButton
            // 
            this.girlStarCoolButton.BorderImage = null;
            this.girlStarCoolButton.DisableImage = null;
            this.girlStarCoolButton.EnableBtn = true;
            this.girlStarCoolButton.Location = new System.Drawing.Point(320, 153);
            this.girlStarCoolButton.MouseDownImage = null;
            this.girlStarCoolButton.MouseOverImage = null;
            this.girlStarCoolButton.Name = "girlStarCoolButton";
            this.girlStarCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("girlStarCoolButton.OriginalImage")));
            this.girlStarCoolButton.Size = new System.Drawing.Size(130, 127);
            this.girlStarCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.girlStarCoolButton.TabIndex = 3;
            this.girlStarCoolButton.Click += new System.EventHandler(this.girlStarCoolButton_Click);
            // 
            // manStarCoolButton
            // 
            this.manStarCoolButton.BorderImage = null;
            this.manStarCoolButton.DisableImage = null;
            this.manStarCoolButton.EnableBtn = true;
            this.manStarCoolButton.Location = new System.Drawing.Point(184, 153);
            this.manStarCoolButton.MouseDownImage = null;
            this.manStarCoolButton.MouseOverImage = null;
            this.manStarCoolButton.Name = "manStarCoolButton";
            this.manStarCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("manStarCoolButton.OriginalImage")));
            this.manStarCoolButton.Size = new System.Drawing.Size(130, 127);
            this.manStarCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.manStarCoolButton.TabIndex = 2;
            this.manStarCoolButton.Click += new System.EventHandler(this.manStarCoolButton_Click);
            // 
            // WallpaperBGPictureBox
            // 
            this.WallpaperBGPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("WallpaperBGPictureBox.Image")));
            this.WallpaperBGPictureBox.Location = new System.Drawing.Point(0, 0);
            this.WallpaperBGPictureBox.Name = "WallpaperBGPictureBox";
            this.WallpaperBGPictureBox.Size = new System.Drawing.Size(735, 798);
            this.WallpaperBGPictureBox.TabIndex = 0;
            this.WallpaperBGPictureBox.TabStop = false;
            // 
            // imagesPanel
            // 
            this.imagesPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(250)), ((System.Byte)(217)), ((System.Byte)(164)));
            this.imagesPanel.Location = new System.Drawing.Point(176, 136);
            this.imagesPanel.Name = "imagesPanel";
            this.imagesPanel.Size = new System.Drawing.Size(548, 584);
            this.imagesPanel.TabIndex = 11;
            // 
            // WallpaperContentPanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.mainPanel);
            this.Name = "WallpaperContentPanel";
            this.Size = new System.Drawing.Size(768, 520);
            this.VisibleChanged += new System.EventHandler(this.WallpaperContentPanel_VisibleChanged);
            this.Load += new System.EventHandler(this.WallpaperContentPanel_Load);
            this.mainPanel.ResumeLayout(false);
            this.hotDataGrid.EndInit();
            this.latestDataGrid.EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void WallpaperBGPictureBox_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The two folders are read in separate try blocks, so a failure on the latest folder still
        /// lets the hot grid fill; the images panel is hidden last so the tiles show first.
        /// </summary>
        private void WallpaperContentPanel_Load(object sender, System.EventArgs e)
        {
            // If the folder is missing, GetFiles throws, the empty catch swallows it, and the grid
            // is left unbound and blank.
            try
            {
                //Init latestDataTable
                ArrayList latestContents = new ArrayList();
                // GetFiles returns full paths. Rows appear in whatever order it returns them,
                // because nothing here sorts them.
                latestContents.AddRange(Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "/content/Wallpaper/latest/intro"));

                // Adding a second column with the same name would throw, so any old column is
                // removed first when Load runs again.
                this.latestDataTable.Columns.Clear();
                // The single column is named after the table. createDataTableStyle uses that one
                // name as both the table and the column mapping name, so the two must stay equal.
                this.latestDataTable.Columns.Add(new DataColumn(this.latestDataTable.TableName, typeof(System.String)));
                // The grid works through the table's default view; turning off new, edit and
                // delete keeps the rows exactly the file list, with no blank add row.
                this.latestDataTable.DefaultView.AllowNew = false;
                this.latestDataTable.DefaultView.AllowEdit = false;
                this.latestDataTable.DefaultView.AllowDelete = false;

                // Rows are cleared before they are refilled, so a second Load does not duplicate
                // entries.
                this.latestDataTable.Clear();
                for (int i = 0; i < latestContents.Count; i++)
                {
                    // Each row holds one full file path as its only value; the double-click
                    // handlers read it back from column 0.
                    latestDataTable.Rows.Add(new object[] { latestContents[i] });
                }
                // The grid binds by table name, and the style created below must match that name
                // to take effect.
                this.latestDataGrid.DataSource = this.latestDataTable;
            }
            catch { }

            // Same steps as above for the hot folder; the two tables share no state.
            try
            {
                //Init hotDataTable
                ArrayList hotContents = new ArrayList();
                hotContents.AddRange(Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "/content/Wallpaper/hot/intro"));

                this.hotDataTable.Columns.Clear();
                this.hotDataTable.Columns.Add(new DataColumn(this.hotDataTable.TableName, typeof(System.String)));
                this.hotDataTable.DefaultView.AllowNew = false;
                this.hotDataTable.DefaultView.AllowEdit = false;
                this.hotDataTable.DefaultView.AllowDelete = false;

                this.hotDataTable.Clear();
                for (int n = 0; n < hotContents.Count; n++)
                {
                    this.hotDataTable.Rows.Add(new object[] { hotContents[n] });
                }

                this.hotDataGrid.DataSource = this.hotDataTable;


                // Both grids get their style here, after the hot table is bound. An exception
                // anywhere in this block skips the style for the latest grid as well.
                this.createDataTableStyle(latestDataGrid, latestDataTable.TableName);
                this.createDataTableStyle(hotDataGrid, hotDataTable.TableName);
            }
            catch { }

            //Init imagesPanel
            imagesPanel.Visible = false;
        }
        
        /// <summary>
        /// Builds a header-less, unsortable style with one centred column for a grid bound to a
        /// one-column table named tableName.
        /// </summary>
        public void createDataTableStyle(WallpaperDataGrid dataGrid, string tableName)
        {
            // The grid applies this style only while MappingName equals the bound table's name;
            // otherwise it falls back to its default look.
            DataGridTableStyle dataTableStyle = new DataGridTableStyle();
            dataTableStyle.MappingName = tableName;

            dataTableStyle.HeaderBackColor = Color.Black;
            dataTableStyle.AllowSorting = false;
            dataTableStyle.RowHeadersVisible = false;
            dataTableStyle.HeaderForeColor = Color.DarkSlateGray;
            // Each row is 53 px high. The 139 px cell sits inside a 160 px wide grid.
            dataTableStyle.PreferredRowHeight = 53;
            dataTableStyle.AlternatingBackColor = Color.White;
            dataTableStyle.BackColor = Color.White;
            // The text colour matches the back colour, and the selection colour is also white, so
            // rows look the same whether or not they are selected.
            dataTableStyle.ForeColor = Color.White;
            dataTableStyle.GridLineStyle = DataGridLineStyle.None;
            dataTableStyle.SelectionBackColor = Color.White;
            //TableColumnStyle

            WallpaperLatestDataCell dataCell = new WallpaperLatestDataCell();
            // Matches the column Load added, which is named after the table, so this one column
            // style binds to that one column.
            dataCell.MappingName = tableName;
            dataCell.HeaderText = "";
            dataCell.Width = 139;
            dataCell.Alignment = HorizontalAlignment.Center;
            dataTableStyle.GridColumnStyles.Add(dataCell);

            // Existing styles are cleared first, so calling this more than once leaves exactly one
            // style on the grid.
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataTableStyle);
        }

        /// <summary>
        /// Runs when the page is hidden as well as when it is shown, and both times the images
        /// panel ends up hidden.
        /// </summary>
        private void WallpaperContentPanel_VisibleChanged(object sender, System.EventArgs e)
        {
            // Showing the page again always returns to the category tiles rather than the last
            // opened picture browser.
            imagesPanel.Visible = false;
        }

        private void manStarCoolButton_Click(object sender, System.EventArgs e)
        {
            // Each tile handler differs only in the string written here; all of them then show and
            // raise the same panel.
            this.imagesPanel.state = "manStar";
            this.imagesPanel.Visible = true;
            // The images panel spans 176..724 by 136..720, which covers every category tile.
            // BringToFront keeps it above them in the z-order.
            this.imagesPanel.BringToFront();
        }

        private void girlStarCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "girlStar";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void comCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "com";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void cartonCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "carton";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void animalCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "animal";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void bbCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "bb";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void viewCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "view";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void congraCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "congra";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void hiCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "hi";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void chaseCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "chase";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void apoloCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "apolo";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void adultCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "adult";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void mysteryCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "mystery";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        /// <summary>
        /// A new category needs its own tile, a handler like these with a new string, and a Click
        /// wiring in InitializeComponent.
        /// </summary>
        private void otherCoolButton_Click(object sender, System.EventArgs e)
        {
            this.imagesPanel.state = "other";
            this.imagesPanel.Visible = true;
            this.imagesPanel.BringToFront();
        }

        private void latestDataGrid_DoubleClick(object sender, System.EventArgs e)
        {
            // The grid row number indexes the table rows directly. This holds only while the grid
            // shows rows in table order and adds no blank new row, which AllowSorting = false and
            // AllowNew = false ensure.
            if (this.latestDataGrid.CurrentCell.RowNumber >= this.latestDataTable.Rows.Count) return;
            // Column 0 is the table's only column and holds the full intro path added in Load.
            string path = this.latestDataTable.Rows[this.latestDataGrid.CurrentCell.RowNumber][0].ToString();
            // Substring keeps the leading backslash, so "...\latest\intro\a.jpg" becomes "\a.jpg"
            // and is appended directly to the detail folder. A detail file must therefore share
            // its intro file's name.
            path = path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar));
            // diyDialog is null until setDiyDialog has been called, so a double-click before that
            // throws. The lower-case folder name still resolves because Windows paths are
            // case-insensitive.
            diyDialog.showDIYWallpaperPanel(System.Windows.Forms.Application.StartupPath + "/content/Wallpaper/latest/detail" + path);
        }

        /// <summary>
        /// Mirrors latestDataGrid_DoubleClick, but reads the hot table and opens the file from the
        /// hot detail folder.
        /// </summary>
        private void hotDataGrid_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.hotDataGrid.CurrentCell.RowNumber >= this.hotDataTable.Rows.Count) return;
            string path = this.hotDataTable.Rows[this.hotDataGrid.CurrentCell.RowNumber][0].ToString();
            path = path.Substring(path.LastIndexOf(Path.DirectorySeparatorChar));
            diyDialog.showDIYWallpaperPanel(System.Windows.Forms.Application.StartupPath + "/content/Wallpaper/hot/detail" + path);
        }        
    }
}
