/*
 * Shows a page of category tiles, a search box and two lists, "latest" and "hot", built from the
 * file names in the intro folders under content/Animation. On Load each list's full paths fill a
 * one-column DataTable that is bound to its grid and given a custom cell style. Double-clicking a
 * row takes that file's name and asks the shared dialog to show the same-named file under the
 * matching detail folder. Each category tile writes a state string into the images panel and shows
 * it on top of the tiles. Any visibility change of this control hides that panel again.
 * setDiyDialog must run before a double-click or a category is used.
 */
namespace LormeVik.ContentPanels.Animation
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Data;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using LormeVik.ContentPanels.Animation.DataGrid;
	using LormeVik.DIYDialog;

	/// <summary>
	/// Summary description for AnimationContentPanel.
	/// </summary>
	public class AnimationContentPanel : System.Windows.Forms.UserControl
	{
		private LormeVik.Library.CoolButton.CoolButton searchCoolButton;
		private System.Windows.Forms.TextBox searchTextBox;

		/// <summary>
		/// Lists the files found in latest/intro. Its data comes from latestDataTable, which has
		/// one row per file.
		/// </summary>
		private LormeVik.ContentPanels.Animation.DataGrid.AnimationDataGrid latestDataGrid;
		/// <summary>
		/// Created empty when the control is constructed and filled only in Load. Its table name is
		/// also the name of its only column and of both style MappingNames.
		/// </summary>
		private System.Data.DataTable latestDataTable = new DataTable("latestDataTable");

		private System.Windows.Forms.PictureBox AnimationBGPictureBox;
		private LormeVik.ContentPanels.Animation.DataGrid.AnimationDataGrid hotDataGrid;
		/// <summary>
		/// Same layout as latestDataTable, but filled from hot/intro.
		/// </summary>
		private System.Data.DataTable hotDataTable = new DataTable("hotDataTable");

		/// <summary>
		/// Overlay browser placed at 176,138 with size 552x590, so when visible it covers every
		/// category tile.
		/// </summary>
		private AnimationImagesPanel imagesPanel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Category tiles are 130x127 and sit in columns at x 184, 320, 456 and 592 and rows at y
		/// 152, 296, 443 and 592. Each one opens imagesPanel with its own state string.
		/// </summary>
		private LormeVik.Library.CoolButton.CoolButton manStarCoolButton;
		private LormeVik.Library.CoolButton.CoolButton viewCoolButton;
		private LormeVik.Library.CoolButton.CoolButton bbCoolButton;
		private LormeVik.Library.CoolButton.CoolButton animalCoolButton;
		private LormeVik.Library.CoolButton.CoolButton cartonCoolButton;
		private LormeVik.Library.CoolButton.CoolButton comCoolButton;
		private LormeVik.Library.CoolButton.CoolButton girlStarCoolButton;
		private LormeVik.Library.CoolButton.CoolButton otherCoolButton;
		private LormeVik.Library.CoolButton.CoolButton mysteryCoolButton;
		private LormeVik.Library.CoolButton.CoolButton adultCoolButton;
		private LormeVik.Library.CoolButton.CoolButton apoloCoolButton;
		private LormeVik.Library.CoolButton.CoolButton chaseCoolButton;
		private LormeVik.Library.CoolButton.CoolButton hiCoolButton;
		private LormeVik.Library.CoolButton.CoolButton congraCoolButton;

		/// <summary>
		/// Null until setDiyDialog is called. The double-click handlers use it, and the category
		/// handlers copy it into imagesPanel.
		/// </summary>
		public DIYFormDialog diyDialog;

		/// <summary>
		/// The two DataTables already exist as field initialisers at this point, but they have no
		/// columns until Load runs.
		/// </summary>
		public AnimationContentPanel()
		{
			// Required designer support.
			InitializeComponent();
		}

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
		
		/// <summary>
		/// The dialog also goes to the images panel, which needs it before a category is opened.
		/// </summary>
		public void setDiyDialog(DIYFormDialog diyDialog)
		{
			this.diyDialog = diyDialog;
			this.imagesPanel.setDiyDialog(diyDialog);

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AnimationContentPanel));
            this.searchCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.otherCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.mysteryCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.adultCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.apoloCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.chaseCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hiCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.congraCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hotDataGrid = new LormeVik.ContentPanels.Animation.DataGrid.AnimationDataGrid();
            this.latestDataGrid = new LormeVik.ContentPanels.Animation.DataGrid.AnimationDataGrid();
            this.viewCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.bbCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.animalCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.cartonCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.comCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.girlStarCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.manStarCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.AnimationBGPictureBox = new System.Windows.Forms.PictureBox();
            this.imagesPanel = new LormeVik.ContentPanels.Animation.AnimationImagesPanel();
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // searchCoolButton
            // 
            this.searchCoolButton.BorderImage = null;
            this.searchCoolButton.DisableImage = null;
            this.searchCoolButton.EnableBtn = true;
            this.searchCoolButton.Location = new System.Drawing.Point(488, 90);
            this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseDownImage")));
            this.searchCoolButton.MouseOverImage = null;
            this.searchCoolButton.Name = "searchCoolButton";
            this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.OriginalImage")));
            this.searchCoolButton.Size = new System.Drawing.Size(59, 35);
            this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.searchCoolButton.TabIndex = 15;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(172, 98);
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
            this.otherCoolButton.Location = new System.Drawing.Point(320, 592);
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
            this.mysteryCoolButton.Location = new System.Drawing.Point(184, 592);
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
            this.adultCoolButton.Location = new System.Drawing.Point(592, 443);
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
            this.apoloCoolButton.Location = new System.Drawing.Point(456, 443);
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
            this.chaseCoolButton.Location = new System.Drawing.Point(320, 443);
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
            this.hiCoolButton.Location = new System.Drawing.Point(184, 443);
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
            this.congraCoolButton.Location = new System.Drawing.Point(592, 296);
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
            this.hotDataGrid.Location = new System.Drawing.Point(8, 416);
            this.hotDataGrid.Name = "hotDataGrid";
            this.hotDataGrid.RowHeadersVisible = false;
            this.hotDataGrid.Size = new System.Drawing.Size(160, 315);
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
            this.latestDataGrid.Location = new System.Drawing.Point(8, 96);
            this.latestDataGrid.Name = "latestDataGrid";
            this.latestDataGrid.RowHeadersVisible = false;
            this.latestDataGrid.Size = new System.Drawing.Size(160, 280);
            this.latestDataGrid.TabIndex = 9;
            this.latestDataGrid.DoubleClick += new System.EventHandler(this.latestDataGrid_DoubleClick);
            // 
            // viewCoolButton
            // 
            this.viewCoolButton.BorderImage = null;
            this.viewCoolButton.DisableImage = null;
            this.viewCoolButton.EnableBtn = true;
            this.viewCoolButton.Location = new System.Drawing.Point(456, 296);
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
            this.bbCoolButton.Location = new System.Drawing.Point(320, 296);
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
            this.animalCoolButton.Location = new System.Drawing.Point(184, 296);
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
            this.cartonCoolButton.Location = new System.Drawing.Point(592, 152);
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
            this.comCoolButton.Location = new System.Drawing.Point(456, 152);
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
            this.girlStarCoolButton.Location = new System.Drawing.Point(320, 152);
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
            this.manStarCoolButton.Location = new System.Drawing.Point(184, 152);
            this.manStarCoolButton.MouseDownImage = null;
            this.manStarCoolButton.MouseOverImage = null;
            this.manStarCoolButton.Name = "manStarCoolButton";
            this.manStarCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("manStarCoolButton.OriginalImage")));
            this.manStarCoolButton.Size = new System.Drawing.Size(130, 127);
            this.manStarCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.manStarCoolButton.TabIndex = 2;
            this.manStarCoolButton.Click += new System.EventHandler(this.manStarCoolButton_Click);
            // 
            // AnimationBGPictureBox
            // 
            this.AnimationBGPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("AnimationBGPictureBox.Image")));
            this.AnimationBGPictureBox.Location = new System.Drawing.Point(0, 0);
            this.AnimationBGPictureBox.Name = "AnimationBGPictureBox";
            this.AnimationBGPictureBox.Size = new System.Drawing.Size(735, 798);
            this.AnimationBGPictureBox.TabIndex = 0;
            this.AnimationBGPictureBox.TabStop = false;
            // 
            // imagesPanel
            // 
            this.imagesPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(252)), ((System.Byte)(221)), ((System.Byte)(221)));
            this.imagesPanel.Location = new System.Drawing.Point(176, 138);
            this.imagesPanel.Name = "imagesPanel";
            this.imagesPanel.Size = new System.Drawing.Size(552, 590);
            this.imagesPanel.TabIndex = 11;
            // 
            // AnimationContentPanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.imagesPanel);
            this.Controls.Add(this.searchCoolButton);
            this.Controls.Add(this.searchTextBox);
            this.Controls.Add(this.otherCoolButton);
            this.Controls.Add(this.mysteryCoolButton);
            this.Controls.Add(this.adultCoolButton);
            this.Controls.Add(this.apoloCoolButton);
            this.Controls.Add(this.chaseCoolButton);
            this.Controls.Add(this.hiCoolButton);
            this.Controls.Add(this.congraCoolButton);
            this.Controls.Add(this.hotDataGrid);
            this.Controls.Add(this.latestDataGrid);
            this.Controls.Add(this.viewCoolButton);
            this.Controls.Add(this.bbCoolButton);
            this.Controls.Add(this.animalCoolButton);
            this.Controls.Add(this.cartonCoolButton);
            this.Controls.Add(this.comCoolButton);
            this.Controls.Add(this.girlStarCoolButton);
            this.Controls.Add(this.manStarCoolButton);
            this.Controls.Add(this.AnimationBGPictureBox);
            this.Name = "AnimationContentPanel";
            this.Size = new System.Drawing.Size(744, 800);
            this.VisibleChanged += new System.EventHandler(this.AnimationContentPanel_VisibleChanged);
            this.Load += new System.EventHandler(this.AnimationContentPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void AnimationBGPictureBox_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Runs on the Load event, so each list shows the folder contents as they were then; files
		/// added later do not appear until another Load.
		/// </summary>
		private void AnimationContentPanel_Load(object sender, System.EventArgs e)
		{
			// Each list loads in its own try block, so a missing latest folder still lets the hot
			// list load. A failure leaves that grid unbound and empty.
			try
			{
				// GetFiles returns full paths and throws if the folder does not exist.
				ArrayList res = new ArrayList(Directory.GetFiles(Application.StartupPath + "/content/Animation/latest/intro"));
				// Columns and rows are cleared first, so a second Load does not duplicate the
				// column or the rows.
				latestDataTable.Columns.Clear();
				// The column is named after the table so that one name can serve as both the
				// table-style and column-style MappingName in createDataTableStyle.
				latestDataTable.Columns.Add(new DataColumn(latestDataTable.TableName, Type.GetType("System.String")));
				// The view is read-only, so the grid cannot add, edit or delete rows.
				latestDataTable.DefaultView.AllowNew = false;
				latestDataTable.DefaultView.AllowEdit = false;
				latestDataTable.DefaultView.AllowDelete = false;		
				latestDataTable.Clear();
				for(int i=0; i<res.Count; i++)
				{
					// Each row holds one full path, in whatever order GetFiles returned it; the
					// code does no sorting.
					latestDataTable.Rows.Add(new Object[]{res[i]});
				}
				// The grid is bound only after the rows are in place. The style is added later, in
				// the second try block.
				latestDataGrid.DataSource = latestDataTable;
			}
			catch
			{
			}
			try
			{
				// Same steps as the latest list, reading from hot/intro instead; an empty folder
				// gives an empty but bound and styled grid.
				ArrayList res = new ArrayList(Directory.GetFiles(Application.StartupPath + "/content/Animation/hot/intro"));
				hotDataTable.Columns.Clear();
				hotDataTable.Columns.Add(new DataColumn(hotDataTable.TableName, Type.GetType("System.String")));
				hotDataTable.DefaultView.AllowNew = false;
				hotDataTable.DefaultView.AllowEdit = false;
				hotDataTable.DefaultView.AllowDelete = false;		
				hotDataTable.Clear();
				for(int i=0; i<res.Count; i++)
				{
					hotDataTable.Rows.Add(new Object[]{res[i]});
				}
				hotDataGrid.DataSource = hotDataTable;
				
				// Both grids are styled here, so this runs only if the hot folder loads; an
				// exception above leaves both grids without a style.
				createDataTableStyle(latestDataGrid, latestDataTable.TableName);		
				createDataTableStyle(hotDataGrid, hotDataTable.TableName);		
			}
			catch
			{
			}
			// The browser starts hidden so that the category buttons show first.
			imagesPanel.Visible = false;
		}


		/// <summary>
		/// Builds a single-column style for a table whose only column has the same name as the
		/// table. MappingName must equal that name, or the grid ignores the style.
		/// </summary>
		public void createDataTableStyle(AnimationDataGrid dataGrid, String tableName)
		{
			// A new style object is built on each call, so the two grids never share one.
			DataGridTableStyle dataGridTableStyle = new DataGridTableStyle();
			dataGridTableStyle.MappingName = tableName;
			dataGridTableStyle.HeaderBackColor = Color.Black;
			dataGridTableStyle.AllowSorting = false;
			dataGridTableStyle.RowHeadersVisible = false;
			dataGridTableStyle.HeaderForeColor = Color.DarkSlateGray;
			// Rows are 53 px high and the 139 px cell fits inside the 160 px grid.
			dataGridTableStyle.PreferredRowHeight= 53;
			dataGridTableStyle.AlternatingBackColor= Color.White;
			dataGridTableStyle.BackColor= Color.White;
			// Fore, back, alternating and selection colours are all white, so selecting a row does
			// not change its colour.
			dataGridTableStyle.ForeColor=Color.White;
			dataGridTableStyle.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			dataGridTableStyle.SelectionBackColor = Color.White;

			// The same cell type is used for both grids, whatever its name suggests, and reads the
			// only column through MappingName.
			AnimationLatestDataCell latestCell = new AnimationLatestDataCell();
			latestCell.MappingName = tableName;
			latestCell.HeaderText = "";
			latestCell.Width = 139;
			latestCell.Alignment = HorizontalAlignment.Center;
			dataGridTableStyle.GridColumnStyles.Add(latestCell);
			
			// The collection rejects a second style with the same MappingName, so existing styles
			// are removed first. This lets the method run again on the same grid.
			dataGrid.TableStyles.Clear();
			dataGrid.TableStyles.Add(dataGridTableStyle);
		}

		private void AnimationContentPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// Any show or hide of this page closes the browser, so returning here lands on the
			// category buttons again.
			imagesPanel.Visible = false;
		}

		private void manStarCoolButton_Click(object sender, System.EventArgs e)
		{
			// Each category button sets the panel state, hands over the dialog, shows the panel
			// and raises it above the buttons it covers (176,138 to 728,728).
			this.imagesPanel.state = "manStar";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();
		}

		private void girlStarCoolButton_Click(object sender, System.EventArgs e)
		{
			// Same four steps as every category handler; only the state string differs, and that
			// string is the one thing imagesPanel receives to tell the categories apart.
			this.imagesPanel.state = "girlStar";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();
		}

		private void comCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "com";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();
		}

		private void cartonCoolButton_Click(object sender, System.EventArgs e)
		{
			// Here Visible is set before diyDialog, unlike most handlers; both are assigned before
			// the handler returns.
			this.imagesPanel.state = "carton";
			this.imagesPanel.Visible = true;
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.BringToFront();

		}

		private void animalCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "animal";
			this.imagesPanel.Visible = true;
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.BringToFront();

		}

		private void bbCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "bb";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();

		}

		private void viewCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "view";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();

		}
		/// <summary>
		/// 祝贺类
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void congraCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state="congra";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();

		}
		/// <summary>
		/// 日常问候
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hiCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "hi";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();

		}
		/// <summary>
		/// 追求
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chaseCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "chase";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();

		}
		/// <summary>
		/// 天鹅滑稽Lo
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void apoloCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "apolo";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();

		}
		/// <summary>
		/// 成人类
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void adultCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state = "adult";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();
		}
		/// <summary>
		/// 神秘
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mysteryCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state="mystery";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible= true;
			this.imagesPanel.BringToFront();
		}
		/// <summary>
		/// 其他
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void otherCoolButton_Click(object sender, System.EventArgs e)
		{
			this.imagesPanel.state="other";
			this.imagesPanel.diyDialog = diyDialog;
			this.imagesPanel.Visible = true;
			this.imagesPanel.BringToFront();		}

		private void latestDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// The grid row number is used directly as a table row index. Sorting is turned off in
			// the style, so the two stay aligned. With no rows there is nothing to open.
			if (latestDataGrid.CurrentCell.RowNumber >= latestDataTable.Rows.Count) return;
			// Column 0 is the table's only column and holds the full intro path stored during
			// Load.
			string strFile = latestDataTable.Rows[latestDataGrid.CurrentCell.RowNumber][0].ToString();
			// Keeps the last separator along with the name. For example, ...\latest/intro\clip.gif
			// becomes \clip.gif, which is then appended to .../latest/detail. The detail file must
			// therefore have the same name as its intro file.
			strFile = strFile.Substring(strFile.LastIndexOf(Path.DirectorySeparatorChar));
			// diyDialog must be set through setDiyDialog before any double-click, or this call
			// fails on null.
			diyDialog.showVideoPanel(Application.StartupPath + "/content/Animation/latest/detail" + strFile);
		}

		private void hotDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// Same row guard as the latest grid, so a double-click below the last row does
			// nothing.
			if (hotDataGrid.CurrentCell.RowNumber >= hotDataTable.Rows.Count) return;
			string strFile = hotDataTable.Rows[hotDataGrid.CurrentCell.RowNumber][0].ToString();
			strFile = strFile.Substring(strFile.LastIndexOf(Path.DirectorySeparatorChar));
			// Maps a file from hot/intro to the same-named file in hot/detail.
			diyDialog.showVideoPanel(Application.StartupPath + "/content/Animation/hot/detail" + strFile);

		}
	}
}
