/*
 * Shows a panel for browsing text messages. On Load it fills two side grids from latest.txt and
 * hot.txt and shows ten category buttons. A category click gathers every line of the files whose
 * names start with that category's prefix into data, and refreshData copies one 20-line page of it
 * into the central grid. The paging buttons only move pageNumber and call refreshData again. vis
 * swaps between the category buttons and the paged view with its paging buttons. Double-clicking a
 * row in any grid opens the SMS editor held in diyDialog and passes it that row's text.
 */
namespace LormeVik.ContentPanels.SMS
{
	/// <summary>
	/// Summary description for SMSContentPanel.
	/// </summary>
	public class SMSContentPanel : System.Windows.Forms.UserControl
	{
        private LormeVik.DIYDialog.DIYFormDialog objDIYDialog;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// All lines of the chosen category, across every page. It stays null until a category
        /// button is clicked.
        /// </summary>
        private System.Collections.ArrayList data;
        /// <summary>
        /// Shows the current page number. The code writes it after every page change but never
        /// reads it back, so typing a number here does not change the page.
        /// </summary>
        private System.Windows.Forms.TextBox pageTextBox;
        /// <summary>
        /// Background image drawn behind pageTextBox; it has no click handler.
        /// </summary>
        private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;

        /// <summary>
        /// The names of these three tables must match the MappingName of their grid table styles,
        /// or the grids fall back to default styling.
        /// </summary>
        private System.Data.DataTable latestDataTable = new System.Data.DataTable("latestDataTable");
        private System.Data.DataTable hotDataTable = new System.Data.DataTable("hotDataTable");
        private System.Data.DataTable smsContentDataTable = new System.Data.DataTable("smsContentDataTable");

        /// <summary>
        /// Each of these ten category buttons passes its own fixed index to loadData, and vis shows
        /// or hides all ten together.
        /// </summary>
        private LormeVik.Library.CoolButton.CoolButton testCoolButton;
        private LormeVik.Library.CoolButton.CoolButton chaseCoolButton;
        private LormeVik.Library.CoolButton.CoolButton otherCoolButton;
        private LormeVik.Library.CoolButton.CoolButton songCoolButton;
        private LormeVik.Library.CoolButton.CoolButton adultCoolButton;
        private LormeVik.Library.CoolButton.CoolButton jokeCoolButton;
        private LormeVik.Library.CoolButton.CoolButton apoloCoolButton;
        private LormeVik.Library.CoolButton.CoolButton hiCoolButton;
        private LormeVik.Library.CoolButton.CoolButton conCoolButton;
        private LormeVik.Library.CoolButton.CoolButton wallpaperCoolButton;
        private LormeVik.Library.CoolButton.CoolButton searchCoolButton;
        private LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid hotDataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle2;
        private LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid latestDataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        /// <summary>
        /// Paging buttons. Each may change pageNumber and then calls refreshData to show that page.
        /// </summary>
        private LormeVik.Library.CoolButton.CoolButton FirstCoolButton;
        private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
        private LormeVik.Library.CoolButton.CoolButton nextCoolButton;
        private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
        private System.Windows.Forms.TextBox textBox1;
        /// <summary>
        /// Background image covering the whole panel, which is larger than the 704 by 486 control;
        /// AutoScroll lets the rest be scrolled into view.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        private LormeVik.Library.CoolButton.CoolButton coolButton10;
        private LormeVik.Library.CoolButton.CoolButton coolButton11;
        private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
        /// <summary>
        /// Shows only the current page of data, through smsContentDataTable.
        /// </summary>
        private LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid smsContentDataGrid;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle3;
        /// <summary>
        /// Rows shown per page. pageNumber counts from 1.
        /// </summary>
        private int noOfRowPerPage = 20;
        /// <summary>
        /// Set to 1 by loadData and by First, and moved by Previous and Next only within 1 to the
        /// rounded-up page count. Last sets it to that page count.
        /// </summary>
        private int pageNumber = 1;

		public SMSContentPanel()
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
				if (components != null) 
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SMSContentPanel));
            this.pageTextBox = new System.Windows.Forms.TextBox();
            this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.testCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.chaseCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.otherCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.songCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.adultCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.jokeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.apoloCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hiCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.conCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.wallpaperCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.searchCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hotDataGrid = new LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.latestDataGrid = new LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.FirstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.coolButton10 = new LormeVik.Library.CoolButton.CoolButton();
            this.coolButton11 = new LormeVik.Library.CoolButton.CoolButton();
            this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.smsContentDataGrid = new LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid();
            this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smsContentDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // pageTextBox
            // 
            this.pageTextBox.Location = new System.Drawing.Point(598, 612);
            this.pageTextBox.Name = "pageTextBox";
            this.pageTextBox.Size = new System.Drawing.Size(24, 22);
            this.pageTextBox.TabIndex = 13;
            this.pageTextBox.Text = "";
            // 
            // pageNoBGCoolButton
            // 
            this.pageNoBGCoolButton.BorderImage = null;
            this.pageNoBGCoolButton.DisableImage = null;
            this.pageNoBGCoolButton.EnableBtn = true;
            this.pageNoBGCoolButton.Location = new System.Drawing.Point(568, 607);
            this.pageNoBGCoolButton.MouseDownImage = null;
            this.pageNoBGCoolButton.MouseOverImage = null;
            this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
            this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
            this.pageNoBGCoolButton.Size = new System.Drawing.Size(88, 30);
            this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pageNoBGCoolButton.TabIndex = 32;
            // 
            // testCoolButton
            // 
            this.testCoolButton.BorderImage = null;
            this.testCoolButton.DisableImage = null;
            this.testCoolButton.EnableBtn = true;
            this.testCoolButton.Location = new System.Drawing.Point(592, 304);
            this.testCoolButton.MouseDownImage = null;
            this.testCoolButton.MouseOverImage = null;
            this.testCoolButton.Name = "testCoolButton";
            this.testCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("testCoolButton.OriginalImage")));
            this.testCoolButton.Size = new System.Drawing.Size(130, 127);
            this.testCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.testCoolButton.TabIndex = 31;
            this.testCoolButton.Click += new System.EventHandler(this.testCoolButton_Click);
            // 
            // chaseCoolButton
            // 
            this.chaseCoolButton.BorderImage = null;
            this.chaseCoolButton.DisableImage = null;
            this.chaseCoolButton.EnableBtn = true;
            this.chaseCoolButton.Location = new System.Drawing.Point(592, 144);
            this.chaseCoolButton.MouseDownImage = null;
            this.chaseCoolButton.MouseOverImage = null;
            this.chaseCoolButton.Name = "chaseCoolButton";
            this.chaseCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("chaseCoolButton.OriginalImage")));
            this.chaseCoolButton.Size = new System.Drawing.Size(130, 127);
            this.chaseCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.chaseCoolButton.TabIndex = 30;
            this.chaseCoolButton.Click += new System.EventHandler(this.chaseCoolButton_Click);
            // 
            // otherCoolButton
            // 
            this.otherCoolButton.BorderImage = null;
            this.otherCoolButton.DisableImage = null;
            this.otherCoolButton.EnableBtn = true;
            this.otherCoolButton.Location = new System.Drawing.Point(320, 456);
            this.otherCoolButton.MouseDownImage = null;
            this.otherCoolButton.MouseOverImage = null;
            this.otherCoolButton.Name = "otherCoolButton";
            this.otherCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("otherCoolButton.OriginalImage")));
            this.otherCoolButton.Size = new System.Drawing.Size(130, 127);
            this.otherCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.otherCoolButton.TabIndex = 28;
            this.otherCoolButton.Click += new System.EventHandler(this.otherCoolButton_Click);
            // 
            // songCoolButton
            // 
            this.songCoolButton.BorderImage = null;
            this.songCoolButton.DisableImage = null;
            this.songCoolButton.EnableBtn = true;
            this.songCoolButton.Location = new System.Drawing.Point(184, 456);
            this.songCoolButton.MouseDownImage = null;
            this.songCoolButton.MouseOverImage = null;
            this.songCoolButton.Name = "songCoolButton";
            this.songCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("songCoolButton.OriginalImage")));
            this.songCoolButton.Size = new System.Drawing.Size(130, 127);
            this.songCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.songCoolButton.TabIndex = 27;
            this.songCoolButton.Click += new System.EventHandler(this.songCoolButton_Click);
            // 
            // adultCoolButton
            // 
            this.adultCoolButton.BorderImage = null;
            this.adultCoolButton.DisableImage = null;
            this.adultCoolButton.EnableBtn = true;
            this.adultCoolButton.Location = new System.Drawing.Point(456, 304);
            this.adultCoolButton.MouseDownImage = null;
            this.adultCoolButton.MouseOverImage = null;
            this.adultCoolButton.Name = "adultCoolButton";
            this.adultCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("adultCoolButton.OriginalImage")));
            this.adultCoolButton.Size = new System.Drawing.Size(130, 127);
            this.adultCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adultCoolButton.TabIndex = 26;
            this.adultCoolButton.Click += new System.EventHandler(this.adultCoolButton_Click);
            // 
            // jokeCoolButton
            // 
            this.jokeCoolButton.BorderImage = null;
            this.jokeCoolButton.DisableImage = null;
            this.jokeCoolButton.EnableBtn = true;
            this.jokeCoolButton.Location = new System.Drawing.Point(320, 304);
            this.jokeCoolButton.MouseDownImage = null;
            this.jokeCoolButton.MouseOverImage = null;
            this.jokeCoolButton.Name = "jokeCoolButton";
            this.jokeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("jokeCoolButton.OriginalImage")));
            this.jokeCoolButton.Size = new System.Drawing.Size(130, 127);
            this.jokeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.jokeCoolButton.TabIndex = 25;
            this.jokeCoolButton.Click += new System.EventHandler(this.jokeCoolButton_Click);
            // 
            // apoloCoolButton
            // 
            this.apoloCoolButton.BorderImage = null;
            this.apoloCoolButton.DisableImage = null;
            this.apoloCoolButton.EnableBtn = true;
            this.apoloCoolButton.Location = new System.Drawing.Point(184, 304);
            this.apoloCoolButton.MouseDownImage = null;
            this.apoloCoolButton.MouseOverImage = null;
            this.apoloCoolButton.Name = "apoloCoolButton";
            this.apoloCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("apoloCoolButton.OriginalImage")));
            this.apoloCoolButton.Size = new System.Drawing.Size(130, 127);
            this.apoloCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.apoloCoolButton.TabIndex = 24;
            this.apoloCoolButton.Click += new System.EventHandler(this.apoloCoolButton_Click);
            // 
            // hiCoolButton
            // 
            this.hiCoolButton.BorderImage = null;
            this.hiCoolButton.DisableImage = null;
            this.hiCoolButton.EnableBtn = true;
            this.hiCoolButton.Location = new System.Drawing.Point(456, 144);
            this.hiCoolButton.MouseDownImage = null;
            this.hiCoolButton.MouseOverImage = null;
            this.hiCoolButton.Name = "hiCoolButton";
            this.hiCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("hiCoolButton.OriginalImage")));
            this.hiCoolButton.Size = new System.Drawing.Size(130, 127);
            this.hiCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.hiCoolButton.TabIndex = 23;
            this.hiCoolButton.Click += new System.EventHandler(this.hiCoolButton_Click);
            // 
            // conCoolButton
            // 
            this.conCoolButton.BorderImage = null;
            this.conCoolButton.DisableImage = null;
            this.conCoolButton.EnableBtn = true;
            this.conCoolButton.Location = new System.Drawing.Point(320, 144);
            this.conCoolButton.MouseDownImage = null;
            this.conCoolButton.MouseOverImage = null;
            this.conCoolButton.Name = "conCoolButton";
            this.conCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("conCoolButton.OriginalImage")));
            this.conCoolButton.Size = new System.Drawing.Size(130, 127);
            this.conCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.conCoolButton.TabIndex = 22;
            this.conCoolButton.Click += new System.EventHandler(this.conCoolButton_Click);
            // 
            // wallpaperCoolButton
            // 
            this.wallpaperCoolButton.BorderImage = null;
            this.wallpaperCoolButton.DisableImage = null;
            this.wallpaperCoolButton.EnableBtn = true;
            this.wallpaperCoolButton.Location = new System.Drawing.Point(184, 144);
            this.wallpaperCoolButton.MouseDownImage = null;
            this.wallpaperCoolButton.MouseOverImage = null;
            this.wallpaperCoolButton.Name = "wallpaperCoolButton";
            this.wallpaperCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("wallpaperCoolButton.OriginalImage")));
            this.wallpaperCoolButton.Size = new System.Drawing.Size(130, 127);
            this.wallpaperCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.wallpaperCoolButton.TabIndex = 21;
            this.wallpaperCoolButton.Click += new System.EventHandler(this.wallpaperCoolButton_Click);
            // 
            // searchCoolButton
            // 
            this.searchCoolButton.BorderImage = null;
            this.searchCoolButton.DisableImage = null;
            this.searchCoolButton.EnableBtn = true;
            this.searchCoolButton.Location = new System.Drawing.Point(509, 92);
            this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseDownImage")));
            this.searchCoolButton.MouseOverImage = null;
            this.searchCoolButton.Name = "searchCoolButton";
            this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.OriginalImage")));
            this.searchCoolButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.searchCoolButton.Size = new System.Drawing.Size(53, 35);
            this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.searchCoolButton.TabIndex = 17;
            // 
            // hotDataGrid
            // 
            this.hotDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.hotDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hotDataGrid.CaptionVisible = false;
            this.hotDataGrid.ColumnHeadersVisible = false;
            this.hotDataGrid.DataMember = "";
            this.hotDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.hotDataGrid.Location = new System.Drawing.Point(8, 362);
            this.hotDataGrid.Name = "hotDataGrid";
            this.hotDataGrid.RowHeadersVisible = false;
            this.hotDataGrid.Size = new System.Drawing.Size(152, 234);
            this.hotDataGrid.TabIndex = 18;
            this.hotDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle2});
            this.hotDataGrid.DoubleClick += new System.EventHandler(this.hotDataGrid_DoubleClick);
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(56)), ((System.Byte)(113)), ((System.Byte)(203)));
            this.dataGridTableStyle2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(146)), ((System.Byte)(181)), ((System.Byte)(237)));
            this.dataGridTableStyle2.ColumnHeadersVisible = false;
            this.dataGridTableStyle2.DataGrid = this.hotDataGrid;
            this.dataGridTableStyle2.ForeColor = System.Drawing.Color.Black;
            this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle2.MappingName = "hotDataTable";
            this.dataGridTableStyle2.PreferredColumnWidth = 144;
            this.dataGridTableStyle2.RowHeadersVisible = false;
            // 
            // latestDataGrid
            // 
            this.latestDataGrid.AllowSorting = false;
            this.latestDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.latestDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.latestDataGrid.CaptionVisible = false;
            this.latestDataGrid.ColumnHeadersVisible = false;
            this.latestDataGrid.DataMember = "";
            this.latestDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.latestDataGrid.Location = new System.Drawing.Point(8, 94);
            this.latestDataGrid.Name = "latestDataGrid";
            this.latestDataGrid.RowHeadersVisible = false;
            this.latestDataGrid.Size = new System.Drawing.Size(152, 216);
            this.latestDataGrid.TabIndex = 16;
            this.latestDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            this.latestDataGrid.DoubleClick += new System.EventHandler(this.latestDataGrid_DoubleClick);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(((System.Byte)(56)), ((System.Byte)(113)), ((System.Byte)(203)));
            this.dataGridTableStyle1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(146)), ((System.Byte)(181)), ((System.Byte)(237)));
            this.dataGridTableStyle1.ColumnHeadersVisible = false;
            this.dataGridTableStyle1.DataGrid = this.latestDataGrid;
            this.dataGridTableStyle1.ForeColor = System.Drawing.Color.Black;
            this.dataGridTableStyle1.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "latestDataTable";
            this.dataGridTableStyle1.PreferredColumnWidth = 144;
            this.dataGridTableStyle1.RowHeadersVisible = false;
            // 
            // FirstCoolButton
            // 
            this.FirstCoolButton.BorderImage = null;
            this.FirstCoolButton.DisableImage = null;
            this.FirstCoolButton.EnableBtn = true;
            this.FirstCoolButton.Location = new System.Drawing.Point(246, 607);
            this.FirstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseDownImage")));
            this.FirstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseOverImage")));
            this.FirstCoolButton.Name = "FirstCoolButton";
            this.FirstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.OriginalImage")));
            this.FirstCoolButton.Size = new System.Drawing.Size(72, 30);
            this.FirstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.FirstCoolButton.TabIndex = 12;
            this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
            // 
            // lastCoolButton
            // 
            this.lastCoolButton.BorderImage = null;
            this.lastCoolButton.DisableImage = null;
            this.lastCoolButton.EnableBtn = true;
            this.lastCoolButton.Location = new System.Drawing.Point(502, 607);
            this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
            this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
            this.lastCoolButton.Name = "lastCoolButton";
            this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
            this.lastCoolButton.Size = new System.Drawing.Size(71, 30);
            this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lastCoolButton.TabIndex = 11;
            this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
            // 
            // nextCoolButton
            // 
            this.nextCoolButton.BorderImage = null;
            this.nextCoolButton.DisableImage = null;
            this.nextCoolButton.EnableBtn = true;
            this.nextCoolButton.Location = new System.Drawing.Point(413, 607);
            this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
            this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
            this.nextCoolButton.Name = "nextCoolButton";
            this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
            this.nextCoolButton.Size = new System.Drawing.Size(82, 30);
            this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.nextCoolButton.TabIndex = 10;
            this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
            // 
            // previousCoolButton
            // 
            this.previousCoolButton.BorderImage = null;
            this.previousCoolButton.DisableImage = null;
            this.previousCoolButton.EnableBtn = true;
            this.previousCoolButton.Location = new System.Drawing.Point(320, 607);
            this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
            this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
            this.previousCoolButton.Name = "previousCoolButton";
            this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
            this.previousCoolButton.Size = new System.Drawing.Size(82, 30);
            this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.previousCoolButton.TabIndex = 9;
            this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
            this.textBox1.Location = new System.Drawing.Point(172, 96);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(332, 27);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(735, 661);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // coolButton10
            // 
            this.coolButton10.BorderImage = null;
            this.coolButton10.DisableImage = null;
            this.coolButton10.EnableBtn = true;
            this.coolButton10.Location = new System.Drawing.Point(344, 232);
            this.coolButton10.MouseDownImage = null;
            this.coolButton10.MouseOverImage = null;
            this.coolButton10.Name = "coolButton10";
            this.coolButton10.OriginalImage = null;
            this.coolButton10.Size = new System.Drawing.Size(120, 104);
            this.coolButton10.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton10.TabIndex = 28;
            // 
            // coolButton11
            // 
            this.coolButton11.BorderImage = null;
            this.coolButton11.DisableImage = null;
            this.coolButton11.EnableBtn = true;
            this.coolButton11.Location = new System.Drawing.Point(344, 280);
            this.coolButton11.MouseDownImage = null;
            this.coolButton11.MouseOverImage = null;
            this.coolButton11.Name = "coolButton11";
            this.coolButton11.OriginalImage = null;
            this.coolButton11.Size = new System.Drawing.Size(120, 104);
            this.coolButton11.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton11.TabIndex = 25;
            // 
            // homeCoolButton
            // 
            this.homeCoolButton.BorderImage = null;
            this.homeCoolButton.DisableImage = null;
            this.homeCoolButton.EnableBtn = true;
            this.homeCoolButton.Location = new System.Drawing.Point(176, 608);
            this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
            this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
            this.homeCoolButton.Name = "homeCoolButton";
            this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
            this.homeCoolButton.Size = new System.Drawing.Size(72, 30);
            this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.homeCoolButton.TabIndex = 33;
            this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
            // 
            // smsContentDataGrid
            // 
            this.smsContentDataGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(236)), ((System.Byte)(254)));
            this.smsContentDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(213)), ((System.Byte)(236)), ((System.Byte)(254)));
            this.smsContentDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.smsContentDataGrid.CaptionVisible = false;
            this.smsContentDataGrid.ColumnHeadersVisible = false;
            this.smsContentDataGrid.DataMember = "";
            this.smsContentDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.smsContentDataGrid.Location = new System.Drawing.Point(176, 136);
            this.smsContentDataGrid.Name = "smsContentDataGrid";
            this.smsContentDataGrid.RowHeadersVisible = false;
            this.smsContentDataGrid.Size = new System.Drawing.Size(551, 448);
            this.smsContentDataGrid.TabIndex = 34;
            this.smsContentDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle3});
            this.smsContentDataGrid.DoubleClick += new System.EventHandler(this.smsContentDataGrid_DoubleClick);
            // 
            // dataGridTableStyle3
            // 
            this.dataGridTableStyle3.AlternatingBackColor = System.Drawing.Color.AliceBlue;
            this.dataGridTableStyle3.BackColor = System.Drawing.Color.LightSkyBlue;
            this.dataGridTableStyle3.ColumnHeadersVisible = false;
            this.dataGridTableStyle3.DataGrid = this.smsContentDataGrid;
            this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle3.MappingName = "smsContentDataTable";
            this.dataGridTableStyle3.PreferredColumnWidth = 550;
            this.dataGridTableStyle3.RowHeadersVisible = false;
            this.dataGridTableStyle3.RowHeaderWidth = 550;
            // 
            // SMSContentPanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.latestDataGrid);
            this.Controls.Add(this.testCoolButton);
            this.Controls.Add(this.chaseCoolButton);
            this.Controls.Add(this.otherCoolButton);
            this.Controls.Add(this.songCoolButton);
            this.Controls.Add(this.adultCoolButton);
            this.Controls.Add(this.jokeCoolButton);
            this.Controls.Add(this.apoloCoolButton);
            this.Controls.Add(this.hiCoolButton);
            this.Controls.Add(this.conCoolButton);
            this.Controls.Add(this.wallpaperCoolButton);
            this.Controls.Add(this.homeCoolButton);
            this.Controls.Add(this.pageTextBox);
            this.Controls.Add(this.pageNoBGCoolButton);
            this.Controls.Add(this.searchCoolButton);
            this.Controls.Add(this.hotDataGrid);
            this.Controls.Add(this.FirstCoolButton);
            this.Controls.Add(this.lastCoolButton);
            this.Controls.Add(this.nextCoolButton);
            this.Controls.Add(this.previousCoolButton);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.coolButton10);
            this.Controls.Add(this.coolButton11);
            this.Controls.Add(this.smsContentDataGrid);
            this.Name = "SMSContentPanel";
            this.Size = new System.Drawing.Size(704, 486);
            this.VisibleChanged += new System.EventHandler(this.SMSContentPanel_VisibleChanged);
            this.Load += new System.EventHandler(this.SMSContentPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smsContentDataGrid)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Builds the two side lists with the same steps for each: read the whole file, split it
        /// into lines, reset the table's column and rows, lock the view against edits, add one row
        /// per line, then bind the grid.
        /// </summary>
        private void SMSContentPanel_Load(object sender, System.EventArgs e)
        {
            string content;
            System.Collections.ArrayList allRecord;
            System.Collections.ArrayList allData;
            int i;

            // readFile is a project helper. The path is built from the program's startup folder,
            // not from the current working directory.
            content = LormeVik.Library.Common.readFile(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\latest.txt");
            // Each line of the file becomes one row. A trailing newline adds one empty last row.
            allRecord = new System.Collections.ArrayList(content.Split('\n'));
            
            // Clearing the columns first lets Load run again without adding a duplicate
            // "latestSMS" column.
            latestDataTable.Columns.Clear();

            latestDataTable.Columns.Add(new System.Data.DataColumn("latestSMS", typeof(string)));

            // Turning these off on the default view stops the grid from offering a new-row line
            // and from letting the user change or delete rows.
            latestDataTable.DefaultView.AllowNew = false;
            latestDataTable.DefaultView.AllowEdit = false;
            latestDataTable.DefaultView.AllowDelete = false;
            // Clear removes rows left by an earlier Load, so the lines are not listed twice.
            latestDataTable.Clear();

            for (i = 0; i < allRecord.Count; i++)
            {
                latestDataTable.Rows.Add(new object[] { allRecord[i] });
            }
            this.latestDataGrid.DataSource = latestDataTable;

            // hot.txt goes through the same steps into hotDataTable, with its column named hotSMS.
            content = LormeVik.Library.Common.readFile(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\hot.txt");
            allData = new System.Collections.ArrayList(content.Split('\n'));
            
            hotDataTable.Columns.Clear();

            hotDataTable.Columns.Add(new System.Data.DataColumn("hotSMS", typeof(string)));

            hotDataTable.DefaultView.AllowNew = false;
            hotDataTable.DefaultView.AllowEdit = false;
            hotDataTable.DefaultView.AllowDelete = false;
            hotDataTable.Clear();
            
            for (i = 0; i < allData.Count; i++)
            {
                hotDataTable.Rows.Add(new object[] {allData[i]});
            }

            this.hotDataGrid.DataSource = hotDataTable; 
            // The panel opens on the category buttons, not the paged list.
            vis(true);           
        }

        private void confirmCoolButton_Click(object sender, System.EventArgs e)
        {
              
        }

        /// <summary>
        /// Stores the dialog in the public diyDialog field, which all three double-click handlers
        /// call.
        /// </summary>
        public void setDIYDialog(LormeVik.DIYDialog.DIYFormDialog objDIYDialog)
        {
            this.diyDialog = objDIYDialog;
        }

        /// <summary>
        /// True shows the category buttons; false shows the paged message list and its navigation
        /// buttons. The two sets are always opposite.
        /// </summary>
        private void vis(bool b)
        {
            wallpaperCoolButton.Visible = b;
            conCoolButton.Visible = b;
            hiCoolButton.Visible = b;
            chaseCoolButton.Visible = b;
            apoloCoolButton.Visible = b;
            jokeCoolButton.Visible = b;
            adultCoolButton.Visible = b;
            testCoolButton.Visible = b;
            songCoolButton.Visible = b;
            otherCoolButton.Visible = b;

            homeCoolButton.Visible = !b;
            smsContentDataGrid.Visible = !b;
            // This grid is added to Controls after pictureBox1, which covers the whole panel.
            // Without BringToFront it would stay behind the background image.
            smsContentDataGrid.BringToFront();
            FirstCoolButton.Visible = !b;
            previousCoolButton.Visible = !b;
            nextCoolButton.Visible = !b;
            lastCoolButton.Visible = !b;
            pageNoBGCoolButton.Visible = !b;
            pageTextBox.Visible = !b;
        }
        /// <summary>
        /// Index 0 picks files starting with picture. loadData runs before vis(false), so the grid
        /// already holds page 1 when it becomes visible.
        /// </summary>
        private void wallpaperCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(0);
            vis(false);
        }

        /// <summary>
        /// Index 1 picks files starting with con.
        /// </summary>
        private void conCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(1);
            vis(false);
        }

        private void hiCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(2);
            vis(false);
        }

        private void chaseCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(3);
            vis(false);
        }

        private void apoloCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(4);
            vis(false);
        }

        private void jokeCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(5);
            vis(false);
        }

        private void adultCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(6);
            vis(false);
        }

        /// <summary>
        /// Index 7 picks files starting with test.
        /// </summary>
        private void testCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(7);
            vis(false);
        }

        private void songCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(8);
            vis(false);
        }

        /// <summary>
        /// Index 9 is the last case in loadData's switch and picks files starting with other.
        /// </summary>
        private void otherCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(9);
            vis(false);
        }

        /// <summary>
        /// Replaces data with the chosen category's lines and shows page 1. The indexes 0 to 9 come
        /// from the category handlers.
        /// </summary>
        private void loadData(int x)
        {
            // If the directory lookup throws, the list comes up empty on page 1.
            try
            {
                // Every new category starts on page 1, and the page box shows that before any
                // files are read.
                pageNumber = 1;
                pageTextBox.Text = pageNumber.ToString();

                System.IO.StreamReader reader;
                string placeHolder;

                string[] fileNames = new string[0];
                // The button order (0 to 9) picks a file-name prefix. Any other value leaves
                // fileNames empty, so the list comes up empty.
                switch (x)
                {
                    case 0:
                        // GetFiles matches the prefix pattern only in the content\sms folder
                        // itself, not in its subfolders.
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "picture*");
                        break;
                    case 1:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "con*");
                        break;
                    case 2:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "hi*");
                        break;
                    case 3:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "chase*");
                        break;
                    case 4:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "apolo*");
                        break;
                    case 5:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "joke*");
                        break;
                    case 6:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "adult*");
                        break;
                    case 7:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "test*");
                        break;
                    case 8:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "song*");
                        break;
                    case 9:
                        fileNames = System.IO.Directory.GetFiles(System.Windows.Forms.Application.StartupPath + "\\content\\sms\\", "other*");
                        break;
                }

                // A new list replaces the previous category's lines instead of adding to them.
                data = new System.Collections.ArrayList();
                // All files matching the prefix are joined in the order GetFiles returns them, one
                // list entry per line.
                foreach (string fileName in fileNames)
                {
                    // A file that cannot be opened throws here, outside the inner try, so the
                    // exception reaches the outer catch.
                    reader = new System.IO.StreamReader(fileName);
                    // If a read fails partway, the lines read so far are kept and the next file is
                    // still read.
                    try
                    {
                        // Peek returns -1 at the end of the stream. ReadLine removes the line
                        // ending, so each entry holds only the text, and blank lines still become
                        // empty entries.
                        while (reader.Peek() >= 0)
                        {
                            placeHolder = reader.ReadLine();
                            data.Add(placeHolder);
                        }
                    }
                    catch
                    {

                    }
                    finally
                    {
                        if (reader != null)
                        {
                            reader.Close();
                        }
                    }
                }
                // pageNumber is already 1 at this point, so this shows the first 20 lines.
                refreshData();
            }
            catch
            {
                // Also reached when a file cannot be opened, so any lines already gathered from
                // earlier files are dropped and the list comes up empty.
                data = new System.Collections.ArrayList();
                refreshData();
            }
            
        }

        /// <summary>
        /// Copies the current page of data into smsContentDataTable and rebinds the grid. data must
        /// already be set, as loadData does before the paging buttons are shown.
        /// </summary>
        private void refreshData()
        {
            // The schema is rebuilt on every refresh; removing the old column first keeps a second
            // "smsCell" column from being added.
            this.smsContentDataGrid.DataSource = null;
            smsContentDataTable.Columns.Clear();
            smsContentDataTable.Columns.Add(new System.Data.DataColumn("smsCell", typeof(string)));
            smsContentDataTable.DefaultView.AllowNew = false;
            smsContentDataTable.DefaultView.AllowEdit = false;
            smsContentDataTable.DefaultView.AllowDelete = false;
            smsContentDataTable.Clear();
            
            // Only lines whose index falls in [(pageNumber - 1) * 20, pageNumber * 20) are copied,
            // so page 3 shows indices 40 to 59. A page past the end gives an empty table.
            for (int i = 0; i < data.Count; i++)
                if (i >= (pageNumber - 1) * noOfRowPerPage && i < pageNumber * noOfRowPerPage)
                    smsContentDataTable.Rows.Add(new object[] { data[i] });
            // Binding again after the rows are added shows the new page. The grid stays unbound
            // while its table's columns are being replaced.
            this.smsContentDataGrid.DataSource = smsContentDataTable;
        }

        private void previousCoolButton_Click(object sender, System.EventArgs e)
        {
            // Page 1 is the floor. On page 1 Previous does nothing, not even a refresh.
            if (pageNumber > 1)
            {
                pageNumber--;
                pageTextBox.Text = pageNumber.ToString();
                refreshData();
            }
        }

        private void nextCoolButton_Click(object sender, System.EventArgs e)
        {
            // The page count rounds up: 45 lines give (45 + 19) / 20 = 3, so Next stops on page 3.
            // With no lines the count is 0, and Next does nothing.
            if (pageNumber < ((data.Count + noOfRowPerPage - 1) / noOfRowPerPage))
            {
                pageNumber++;
                pageTextBox.Text = pageNumber.ToString();
                refreshData();
            }
        }

        /// <summary>
        /// Always refreshes, even when the panel is already on page 1.
        /// </summary>
        private void FirstCoolButton_Click(object sender, System.EventArgs e)
        {
            pageNumber = 1;
            pageTextBox.Text = pageNumber.ToString();
            refreshData();
        }

        private void lastCoolButton_Click(object sender, System.EventArgs e)
        {
            // Same rounded-up page count as the Next button: 40 lines give page 2, 41 give page 3.
            if (data.Count % noOfRowPerPage == 0)
            {
                // With no lines this gives page 0. refreshData then copies nothing, and the page
                // box shows 0.
                pageNumber = data.Count / noOfRowPerPage;
            }
            else {
                pageNumber = (data.Count / noOfRowPerPage) + 1;
            }
            pageTextBox.Text = pageNumber.ToString();
            refreshData();
        }

        private void SMSContentPanel_VisibleChanged(object sender, System.EventArgs e)
        {
        }

        private void latestDataGrid_DoubleClick(object sender, System.EventArgs e)
        {
            // These handlers use the public diyDialog field, not objDIYDialog from setDIYDialog,
            // so diyDialog must be assigned before any double-click. The SMS editor is opened
            // before its text is set.
            if (this.latestDataGrid.CurrentCell.RowNumber >= latestDataTable.Rows.Count) return;
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setMessageText(latestDataTable.Rows[this.latestDataGrid.CurrentCell.RowNumber][0].ToString());
        }

        private void hotDataGrid_DoubleClick(object sender, System.EventArgs e)
        {
            // Returns when the current row index is not below the table's row count, as happens
            // with an empty table.
            if (this.hotDataGrid.CurrentCell.RowNumber >= hotDataTable.Rows.Count) return;
            diyDialog.picBoxDIYSMS_Click(sender, e);
            diyDialog.getSMSMessageBoxPanel().setMessageText(hotDataTable.Rows[this.hotDataGrid.CurrentCell.RowNumber][0].ToString());
        }

        private void smsContentDataGrid_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.smsContentDataGrid.CurrentCell.RowNumber >= smsContentDataTable.Rows.Count) return;
            diyDialog.picBoxDIYSMS_Click(sender, e);
            // The row index comes from the current page's table, not from data, because the table
            // holds only that page's lines.
            diyDialog.getSMSMessageBoxPanel().setMessageText(smsContentDataTable.Rows[this.smsContentDataGrid.CurrentCell.RowNumber][0].ToString());
        }

        private void homeCoolButton_Click(object sender, System.EventArgs e)
        {
            // Goes back to the category buttons without clearing data or pageNumber.
            vis(true);
        }

        /// <summary>
        /// Public, so a caller may assign it directly instead of through setDIYDialog.
        /// </summary>
        public LormeVik.DIYDialog.DIYFormDialog diyDialog;
    }
}
