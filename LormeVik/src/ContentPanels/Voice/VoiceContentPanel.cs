/*
 * A Windows Forms user control that shows two side lists, "latest" and "hot", read from text files
 * under content\voice. It also shows a grid of nine category buttons and a paged list of entries
 * for the chosen category. On Load, latest.txt and hot.txt are parsed into DataTables bound to the
 * two narrow grids, and vis(true) then shows the category buttons. A category click runs loadData,
 * which gathers two-line records from every file whose name starts with that category's prefix
 * into the parallel lists data and voiceArray. refreshData then copies the current page's slice of
 * data into the table behind the main grid. The paging buttons only change pageNumber and call
 * refreshData again, so data, pageNumber and noOfRowPerPage are the state these handlers share.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Media;
using LormeVik.ContentPanels.Voice.DataGrid;
using LormeVik.DIYDialog;
using LormeVik.Library.CoolButton;


namespace LormeVik.ContentPanels.Voice
{
	/// <summary>
	/// A user control that switches between a category overview and an entry list in one area, with
	/// the latest and hot lists always beside it.
	/// </summary>
	public class VoiceContentPanel : System.Windows.Forms.UserControl
	{

        /// <summary>
        /// The wide grid for the chosen category's entries, showing one page at a time. Its table
        /// style maps to "voiceContentDataTable", the name given to voiceContentDataTable.
        /// </summary>
        LatestDataGrid voiceContentDataGrid;
        /// <summary>
        /// Holds the first line of each record for the chosen category, across all pages. It is
        /// replaced on each loadData call, and the paging handlers read its Count.
        /// </summary>
        private System.Collections.ArrayList data;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle3;
        public DIYFormDialog diyDialog;
        /// <summary>
        /// Holds the second line of each latest.txt pair, so index n matches row n of
        /// latestDataTable.
        /// </summary>
        private ArrayList latestArray;
        /// <summary>
        /// Holds the second line of each hot.txt pair, index-aligned with the rows of hotDataTable.
        /// </summary>
        private ArrayList hotArray;
        /// <summary>
        /// Holds the second line of each category record. Index n matches data[n], not row n of the
        /// grid, which holds only one page.
        /// </summary>
        private ArrayList voiceArray;
        private System.Windows.Forms.TextBox textBox1;
        private CoolButton coolButton1;
        private CoolButton homeCoolButton;
        private System.Windows.Forms.TextBox pageTextBox;
        private CoolButton pageNoBGCoolButton;
        private CoolButton FirstCoolButton;
        private CoolButton lastCoolButton;
        private CoolButton nextCoolButton;
        private CoolButton previousCoolButton;
        private CoolButton songCoolButton;
        private CoolButton apoloCoolButton;
        private CoolButton otherCoolButton;
        private CoolButton testCoolButton;
        private CoolButton adultCoolButton;
        private CoolButton jokeCoolButton;
        private CoolButton chaseCoolButton;
        private CoolButton hiCoolButton;
        private CoolButton conCoolButton;
        /// <summary>
        /// The names of these tables must match the MappingName of the grid table styles, or the
        /// grids fall back to default styling.
        /// </summary>
        private DataTable latestDataTable = new DataTable("latestDataTable");
        /// <summary>
        /// The narrow grid on the left, bound to hotDataTable once hot.txt loads.
        /// </summary>
        private LatestDataGrid hotDataGrid;
        /// <summary>
        /// The narrow grid on the left, bound to latestDataTable once latest.txt loads.
        /// </summary>
        private LatestDataGrid latestDataGrid;
        private DataTable hotDataTable = new DataTable("hotDataTable");
        private DataTable voiceContentDataTable = new DataTable("voiceContentDataTable");
        private PictureBox mainPictureBox;
        private DataGridTableStyle dataGridTableStyle1;
        private DataGridTableStyle dataGridTableStyle2;
        /// <summary>
        /// This is the page size used by refreshData and the paging buttons.
        /// </summary>
        private int noOfRowPerPage = 20;
        /// <summary>
        /// Pages are numbered from 1.
        /// </summary>
        private int pageNumber = 1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public VoiceContentPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VoiceContentPanel));
            this.voiceContentDataGrid = new LormeVik.ContentPanels.Voice.DataGrid.LatestDataGrid();
            this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
            this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.pageTextBox = new System.Windows.Forms.TextBox();
            this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.FirstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.songCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.apoloCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.otherCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.testCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.adultCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.jokeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.chaseCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hiCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.conCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hotDataGrid = new LormeVik.ContentPanels.Voice.DataGrid.LatestDataGrid();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.latestDataGrid = new LormeVik.ContentPanels.Voice.DataGrid.LatestDataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.voiceContentDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // voiceContentDataGrid
            // 
            this.voiceContentDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(250)))), ((int)(((byte)(214)))));
            this.voiceContentDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.voiceContentDataGrid.CaptionVisible = false;
            this.voiceContentDataGrid.ColumnHeadersVisible = false;
            this.voiceContentDataGrid.DataMember = "";
            this.voiceContentDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.voiceContentDataGrid.Location = new System.Drawing.Point(176, 136);
            this.voiceContentDataGrid.Name = "voiceContentDataGrid";
            this.voiceContentDataGrid.RowHeadersVisible = false;
            this.voiceContentDataGrid.Size = new System.Drawing.Size(548, 456);
            this.voiceContentDataGrid.TabIndex = 32;
            this.voiceContentDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle3});
            // 
            // dataGridTableStyle3
            // 
            this.dataGridTableStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridTableStyle3.ColumnHeadersVisible = false;
            this.dataGridTableStyle3.DataGrid = this.voiceContentDataGrid;
            this.dataGridTableStyle3.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle3.MappingName = "voiceContentDataTable";
            this.dataGridTableStyle3.PreferredColumnWidth = 500;
            this.dataGridTableStyle3.RowHeadersVisible = false;
            this.dataGridTableStyle3.RowHeaderWidth = 500;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(172, 96);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(312, 22);
            this.textBox1.TabIndex = 72;
            this.textBox1.Text = "";
            // 
            // coolButton1
            // 
            this.coolButton1.BorderImage = null;
            this.coolButton1.DisableImage = null;
            this.coolButton1.EnableBtn = true;
            this.coolButton1.Location = new System.Drawing.Point(496, 91);
            this.coolButton1.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.MouseDownImage")));
            this.coolButton1.MouseOverImage = null;
            this.coolButton1.Name = "coolButton1";
            this.coolButton1.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.OriginalImage")));
            this.coolButton1.Size = new System.Drawing.Size(57, 34);
            this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.coolButton1.TabIndex = 71;
            // 
            // homeCoolButton
            // 
            this.homeCoolButton.BorderImage = null;
            this.homeCoolButton.DisableImage = null;
            this.homeCoolButton.EnableBtn = true;
            this.homeCoolButton.Location = new System.Drawing.Point(184, 600);
            this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
            this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
            this.homeCoolButton.Name = "homeCoolButton";
            this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
            this.homeCoolButton.Size = new System.Drawing.Size(64, 30);
            this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.homeCoolButton.TabIndex = 70;
            this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
            // 
            // pageTextBox
            // 
            this.pageTextBox.Location = new System.Drawing.Point(605, 605);
            this.pageTextBox.Name = "pageTextBox";
            this.pageTextBox.Size = new System.Drawing.Size(25, 22);
            this.pageTextBox.TabIndex = 68;
            this.pageTextBox.Text = "";
            this.pageTextBox.WordWrap = false;
            // 
            // pageNoBGCoolButton
            // 
            this.pageNoBGCoolButton.BorderImage = null;
            this.pageNoBGCoolButton.DisableImage = null;
            this.pageNoBGCoolButton.EnableBtn = true;
            this.pageNoBGCoolButton.Location = new System.Drawing.Point(576, 603);
            this.pageNoBGCoolButton.MouseDownImage = null;
            this.pageNoBGCoolButton.MouseOverImage = null;
            this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
            this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
            this.pageNoBGCoolButton.Size = new System.Drawing.Size(80, 26);
            this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pageNoBGCoolButton.TabIndex = 69;
            // 
            // FirstCoolButton
            // 
            this.FirstCoolButton.BorderImage = null;
            this.FirstCoolButton.DisableImage = null;
            this.FirstCoolButton.EnableBtn = true;
            this.FirstCoolButton.Location = new System.Drawing.Point(256, 600);
            this.FirstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseDownImage")));
            this.FirstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseOverImage")));
            this.FirstCoolButton.Name = "FirstCoolButton";
            this.FirstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.OriginalImage")));
            this.FirstCoolButton.Size = new System.Drawing.Size(68, 30);
            this.FirstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.FirstCoolButton.TabIndex = 67;
            this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
            // 
            // lastCoolButton
            // 
            this.lastCoolButton.BorderImage = null;
            this.lastCoolButton.DisableImage = null;
            this.lastCoolButton.EnableBtn = true;
            this.lastCoolButton.Location = new System.Drawing.Point(504, 600);
            this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
            this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
            this.lastCoolButton.Name = "lastCoolButton";
            this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
            this.lastCoolButton.Size = new System.Drawing.Size(64, 30);
            this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lastCoolButton.TabIndex = 66;
            this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
            // 
            // nextCoolButton
            // 
            this.nextCoolButton.BorderImage = null;
            this.nextCoolButton.DisableImage = null;
            this.nextCoolButton.EnableBtn = true;
            this.nextCoolButton.Location = new System.Drawing.Point(416, 600);
            this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
            this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
            this.nextCoolButton.Name = "nextCoolButton";
            this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
            this.nextCoolButton.Size = new System.Drawing.Size(80, 30);
            this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.nextCoolButton.TabIndex = 65;
            this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
            // 
            // previousCoolButton
            // 
            this.previousCoolButton.BorderImage = null;
            this.previousCoolButton.DisableImage = null;
            this.previousCoolButton.EnableBtn = true;
            this.previousCoolButton.Location = new System.Drawing.Point(328, 600);
            this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
            this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
            this.previousCoolButton.Name = "previousCoolButton";
            this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
            this.previousCoolButton.Size = new System.Drawing.Size(80, 30);
            this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.previousCoolButton.TabIndex = 64;
            this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
            // 
            // songCoolButton
            // 
            this.songCoolButton.BorderImage = null;
            this.songCoolButton.DisableImage = null;
            this.songCoolButton.EnableBtn = true;
            this.songCoolButton.Location = new System.Drawing.Point(592, 304);
            this.songCoolButton.MouseDownImage = null;
            this.songCoolButton.MouseOverImage = null;
            this.songCoolButton.Name = "songCoolButton";
            this.songCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("songCoolButton.OriginalImage")));
            this.songCoolButton.Size = new System.Drawing.Size(130, 127);
            this.songCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.songCoolButton.TabIndex = 63;
            this.songCoolButton.Click += new System.EventHandler(this.songCoolButton_Click);
            // 
            // apoloCoolButton
            // 
            this.apoloCoolButton.BorderImage = null;
            this.apoloCoolButton.DisableImage = null;
            this.apoloCoolButton.EnableBtn = true;
            this.apoloCoolButton.Location = new System.Drawing.Point(592, 157);
            this.apoloCoolButton.MouseDownImage = null;
            this.apoloCoolButton.MouseOverImage = null;
            this.apoloCoolButton.Name = "apoloCoolButton";
            this.apoloCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("apoloCoolButton.OriginalImage")));
            this.apoloCoolButton.Size = new System.Drawing.Size(130, 127);
            this.apoloCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.apoloCoolButton.TabIndex = 62;
            this.apoloCoolButton.Click += new System.EventHandler(this.apoloCoolButton_Click);
            // 
            // otherCoolButton
            // 
            this.otherCoolButton.BorderImage = null;
            this.otherCoolButton.DisableImage = null;
            this.otherCoolButton.EnableBtn = true;
            this.otherCoolButton.Location = new System.Drawing.Point(184, 448);
            this.otherCoolButton.MouseDownImage = null;
            this.otherCoolButton.MouseOverImage = null;
            this.otherCoolButton.Name = "otherCoolButton";
            this.otherCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("otherCoolButton.OriginalImage")));
            this.otherCoolButton.Size = new System.Drawing.Size(130, 127);
            this.otherCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.otherCoolButton.TabIndex = 61;
            this.otherCoolButton.Click += new System.EventHandler(this.otherCoolButton_Click);
            // 
            // testCoolButton
            // 
            this.testCoolButton.BorderImage = null;
            this.testCoolButton.DisableImage = null;
            this.testCoolButton.EnableBtn = true;
            this.testCoolButton.Location = new System.Drawing.Point(456, 304);
            this.testCoolButton.MouseDownImage = null;
            this.testCoolButton.MouseOverImage = null;
            this.testCoolButton.Name = "testCoolButton";
            this.testCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("testCoolButton.OriginalImage")));
            this.testCoolButton.Size = new System.Drawing.Size(130, 127);
            this.testCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.testCoolButton.TabIndex = 60;
            this.testCoolButton.Click += new System.EventHandler(this.testCoolButton_Click);
            // 
            // adultCoolButton
            // 
            this.adultCoolButton.BorderImage = null;
            this.adultCoolButton.DisableImage = null;
            this.adultCoolButton.EnableBtn = true;
            this.adultCoolButton.Location = new System.Drawing.Point(320, 304);
            this.adultCoolButton.MouseDownImage = null;
            this.adultCoolButton.MouseOverImage = null;
            this.adultCoolButton.Name = "adultCoolButton";
            this.adultCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("adultCoolButton.OriginalImage")));
            this.adultCoolButton.Size = new System.Drawing.Size(130, 127);
            this.adultCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.adultCoolButton.TabIndex = 59;
            this.adultCoolButton.Click += new System.EventHandler(this.adultCoolButton_Click);
            // 
            // jokeCoolButton
            // 
            this.jokeCoolButton.BorderImage = null;
            this.jokeCoolButton.DisableImage = null;
            this.jokeCoolButton.EnableBtn = true;
            this.jokeCoolButton.Location = new System.Drawing.Point(184, 304);
            this.jokeCoolButton.MouseDownImage = null;
            this.jokeCoolButton.MouseOverImage = null;
            this.jokeCoolButton.Name = "jokeCoolButton";
            this.jokeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("jokeCoolButton.OriginalImage")));
            this.jokeCoolButton.Size = new System.Drawing.Size(130, 127);
            this.jokeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.jokeCoolButton.TabIndex = 58;
            this.jokeCoolButton.Click += new System.EventHandler(this.jokeCoolButton_Click);
            // 
            // chaseCoolButton
            // 
            this.chaseCoolButton.BorderImage = null;
            this.chaseCoolButton.DisableImage = null;
            this.chaseCoolButton.EnableBtn = true;
            this.chaseCoolButton.Location = new System.Drawing.Point(456, 157);
            this.chaseCoolButton.MouseDownImage = null;
            this.chaseCoolButton.MouseOverImage = null;
            this.chaseCoolButton.Name = "chaseCoolButton";
            this.chaseCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("chaseCoolButton.OriginalImage")));
            this.chaseCoolButton.Size = new System.Drawing.Size(130, 127);
            this.chaseCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.chaseCoolButton.TabIndex = 57;
            this.chaseCoolButton.Click += new System.EventHandler(this.chaseCoolButton_Click);
            // 
            // hiCoolButton
            // 
            this.hiCoolButton.BorderImage = null;
            this.hiCoolButton.DisableImage = null;
            this.hiCoolButton.EnableBtn = true;
            this.hiCoolButton.Location = new System.Drawing.Point(320, 157);
            this.hiCoolButton.MouseDownImage = null;
            this.hiCoolButton.MouseOverImage = null;
            this.hiCoolButton.Name = "hiCoolButton";
            this.hiCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("hiCoolButton.OriginalImage")));
            this.hiCoolButton.Size = new System.Drawing.Size(130, 127);
            this.hiCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.hiCoolButton.TabIndex = 56;
            this.hiCoolButton.Click += new System.EventHandler(this.hiCoolButton_Click);
            // 
            // conCoolButton
            // 
            this.conCoolButton.BorderImage = null;
            this.conCoolButton.DisableImage = null;
            this.conCoolButton.EnableBtn = true;
            this.conCoolButton.Location = new System.Drawing.Point(184, 157);
            this.conCoolButton.MouseDownImage = null;
            this.conCoolButton.MouseOverImage = null;
            this.conCoolButton.Name = "conCoolButton";
            this.conCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("conCoolButton.OriginalImage")));
            this.conCoolButton.Size = new System.Drawing.Size(130, 127);
            this.conCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.conCoolButton.TabIndex = 55;
            this.conCoolButton.Click += new System.EventHandler(this.conCoolButton_Click);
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
            this.hotDataGrid.TabIndex = 84;
            this.hotDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle2});
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridTableStyle2.ColumnHeadersVisible = false;
            this.dataGridTableStyle2.DataGrid = this.hotDataGrid;
            this.dataGridTableStyle2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle2.MappingName = "hotDataTable";
            this.dataGridTableStyle2.PreferredColumnWidth = 150;
            this.dataGridTableStyle2.RowHeadersVisible = false;
            this.dataGridTableStyle2.RowHeaderWidth = 150;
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
            this.latestDataGrid.Location = new System.Drawing.Point(8, 95);
            this.latestDataGrid.Name = "latestDataGrid";
            this.latestDataGrid.RowHeadersVisible = false;
            this.latestDataGrid.Size = new System.Drawing.Size(152, 224);
            this.latestDataGrid.TabIndex = 83;
            this.latestDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
            this.dataGridTableStyle1});
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridTableStyle1.ColumnHeadersVisible = false;
            this.dataGridTableStyle1.DataGrid = this.latestDataGrid;
            this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle1.MappingName = "latestDataTable";
            this.dataGridTableStyle1.PreferredColumnWidth = 150;
            this.dataGridTableStyle1.RowHeadersVisible = false;
            this.dataGridTableStyle1.RowHeaderWidth = 150;
            // 
            // mainPictureBox
            // 
            this.mainPictureBox.BackColor = System.Drawing.Color.Black;
            this.mainPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("mainPictureBox.Image")));
            this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
            this.mainPictureBox.Name = "mainPictureBox";
            this.mainPictureBox.Size = new System.Drawing.Size(735, 662);
            this.mainPictureBox.TabIndex = 52;
            this.mainPictureBox.TabStop = false;
            // 
            // VoiceContentPanel
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.coolButton1);
            this.Controls.Add(this.homeCoolButton);
            this.Controls.Add(this.pageTextBox);
            this.Controls.Add(this.pageNoBGCoolButton);
            this.Controls.Add(this.FirstCoolButton);
            this.Controls.Add(this.lastCoolButton);
            this.Controls.Add(this.nextCoolButton);
            this.Controls.Add(this.previousCoolButton);
            this.Controls.Add(this.songCoolButton);
            this.Controls.Add(this.apoloCoolButton);
            this.Controls.Add(this.otherCoolButton);
            this.Controls.Add(this.testCoolButton);
            this.Controls.Add(this.adultCoolButton);
            this.Controls.Add(this.jokeCoolButton);
            this.Controls.Add(this.chaseCoolButton);
            this.Controls.Add(this.hiCoolButton);
            this.Controls.Add(this.conCoolButton);
            this.Controls.Add(this.hotDataGrid);
            this.Controls.Add(this.latestDataGrid);
            this.Controls.Add(this.voiceContentDataGrid);
            this.Controls.Add(this.mainPictureBox);
            this.Name = "VoiceContentPanel";
            this.Size = new System.Drawing.Size(684, 469);
            this.VisibleChanged += new System.EventHandler(this.VoiceContentPanel_VisibleChanged);
            this.Load += new System.EventHandler(this.VoiceContentPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.voiceContentDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public void setTxtBoxPeople(string strPeopleList)
        {
        }

        private void VoiceContentPanel_Load(object sender, System.EventArgs e)
        {
            // Each list has its own try, so a missing or unreadable latest.txt leaves that grid
            // unchanged and still lets the hot list load.
            try
            {
                // These files are read from content\voice under the application folder, decoded as
                // Big5.
                string latestStr = LormeVik.Library.Common.readFile(Application.StartupPath + @"\content\voice\latest.txt", Encoding.GetEncoding("big5"));
                // The split is on '\n' only, so lines of a CRLF file keep their trailing '\r'.
                ArrayList latestArr = new ArrayList(latestStr.Split('\n'));
                // The column set is cleared and added again, so a second Load still leaves exactly
                // one string column.
                latestDataTable.Columns.Clear();
                latestDataTable.Columns.Add(new DataColumn("latestvoice", typeof(string)));
                // These DefaultView flags stop adding, editing and deleting through the bound
                // grid.
                latestDataTable.DefaultView.AllowNew = false;
                latestDataTable.DefaultView.AllowEdit = false;
                latestDataTable.DefaultView.AllowDelete = false;
                // Old rows are removed before refilling, so reloading does not append duplicates.
                latestDataTable.Clear();
                // The array is replaced only after the file read succeeded. A failed read keeps
                // whatever array was there before, which is null on the first load.
                latestArray = new ArrayList();
                // latest.txt holds pairs of lines: the even line is the text shown in the grid and
                // the following odd line is kept in latestArray at the same index. A trailing
                // unpaired line is dropped, so a 5-line file gives 2 rows.
                for (int i = 0; i < latestArr.Count; i += 2)
                {
                    if (i + 1 < latestArr.Count)
                    {
                        latestDataTable.Rows.Add(new object[] { latestArr[i] });
                        latestArray.Add(latestArr[i + 1]);
                    }
                }
                

                // Binding is the last step, so a failure in the steps above leaves the grid
                // without this table.
                latestDataGrid.DataSource = latestDataTable;
            }
            catch
            {
            }

            // hot.txt is read with the same pairing rule as latest.txt into its own table and
            // array. A failure here does not undo the latest list.
            try
            {
                string hotStr = LormeVik.Library.Common.readFile(Application.StartupPath + @"\content\voice\hot.txt", Encoding.GetEncoding("big5"));
                // As with latest.txt, a CRLF file leaves a trailing '\r' on each line.
                ArrayList hotArr = new ArrayList(hotStr.Split('\n'));
                hotDataTable.Columns.Clear();
                hotDataTable.Columns.Add(new DataColumn("hotvoice", typeof(string)));
                hotDataTable.DefaultView.AllowNew = false;
                hotDataTable.DefaultView.AllowEdit = false;
                hotDataTable.DefaultView.AllowDelete = false;
                hotDataTable.Clear();
                hotArray = new ArrayList();
                // The step of 2 and the bounds check drop a final unpaired line, as in the latest
                // loop.
                for (int i = 0; i < hotArr.Count; i += 2)
                {
                    if (i + 1 < hotArr.Count)
                    {
                        hotDataTable.Rows.Add(new object[] { hotArr[i] });
                        hotArray.Add(hotArr[i + 1]);
                    }
                }


                hotDataGrid.DataSource = hotDataTable;
            }
            catch
            {
            }
            // The panel opens on the category overview.
            vis(true);
        }

        private void conCoolButton_Click(object sender, System.EventArgs e)
        {
            // The list is filled before vis(false) shows it. Each index picks a file-name prefix
            // in loadData.
            loadData(0);
            vis(false);
        }

        /// <summary>
        /// Index 1 selects files named hi*. Each handler below passes a different index from 0 to
        /// 8, in the same load-then-show order.
        /// </summary>
        private void hiCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(1);
            vis(false);
        }

        private void chaseCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(2);
            vis(false);
        }

        private void apoloCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(3);
            vis(false);
        }

        private void jokeCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(4);
            vis(false);
        }

        private void adultCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(5);
            vis(false);
        }

        private void testCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(6);
            vis(false);
        }

        private void songCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(7);
            vis(false);
        }

        private void otherCoolButton_Click(object sender, System.EventArgs e)
        {
            loadData(8);
            vis(false);
        }

        /// <summary>
        /// Rebuilds the entry list for one category from every matching file, then shows its first
        /// page. x must be 0 to 8 to read any files.
        /// </summary>
        private void loadData(int x)
        {
            // The page is reset first because the previous category's page may lie beyond the new
            // list's length.
            pageNumber = 1;
            pageTextBox.Text = pageNumber.ToString();
            // An index outside 0 to 8 leaves the array empty, so the list shows no rows.
            string[] files = new string[] { };
            // Each case uses the same folder and differs only in the file-name prefix.
            switch (x)
            {
                case 0:
                    // GetFiles matches names beginning with the prefix in this folder. The order
                    // of the returned names is not guaranteed, so entries from several files merge
                    // in file system order.
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "con*");
                    // A missing folder makes GetFiles throw, and that exception is not caught
                    // here.
                    break;
                case 1:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "hi*");
                    break;
                case 2:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "chase*");
                    break;
                case 3:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "apolo*");
                    break;
                case 4:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "joke*");
                    break;
                case 5:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "adult*");
                    break;
                case 6:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "test*");
                    break;
                case 7:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "song*");
                    break;
                case 8:
                    files = System.IO.Directory.GetFiles(Application.StartupPath + @"\content\voice\", "other*");
                    break;
            }

            // data and voiceArray are rebuilt together, and a given index refers to the same entry
            // in both.
            data = new ArrayList();
            voiceArray = new ArrayList();
            // Files are read one after another, so entries from earlier files come first in data.
            foreach (string file in files)
            {
                // The using block closes each reader even when the loop below stops on an
                // exception.
                using (StreamReader sr = new StreamReader(file, Encoding.GetEncoding("big5")))
                {
                    try
                    {
                        // Category files use the same two-line records. With an odd line count the
                        // last ReadLine returns null, so voiceArray stays the same length as data.
                        // A read failure keeps the pairs already read from that file and moves on
                        // to the next file.
                        while (sr.Peek() >= 0)
                        {
                            string lineStr = sr.ReadLine();
                            string voiceStr = sr.ReadLine();
                            data.Add(lineStr);
                            voiceArray.Add(voiceStr);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // pageNumber was set to 1 above, so this shows entries 0 to 19.
            refreshData();
        }

        /// <summary>
        /// Rebuilds the main grid's table from data for the current pageNumber. data must be set
        /// first, which loadData does.
        /// </summary>
        private void refreshData()
        {
            // The column is rebuilt on every call, just like the side tables in Load, so the
            // schema stays one string column.
            voiceContentDataTable.Columns.Clear();
            voiceContentDataTable.Columns.Add(new DataColumn("voiceCell", typeof(string)));
            voiceContentDataTable.DefaultView.AllowNew = false;
            voiceContentDataTable.DefaultView.AllowEdit = false;
            voiceContentDataTable.DefaultView.AllowDelete = false;
            // Clearing the rows before refilling means the grid holds only the new page.
            voiceContentDataTable.Clear();
            // The loop scans every entry and keeps only the indexes inside the page window. Page 0
            // gives a window of -20 to -1, so no rows match.
            for (int y = 0; y < data.Count; y++)
            {
                // This keeps only the current page's window of rows. For example, page 2 with 20
                // rows per page keeps indexes 20 to 39.
                if (y >= (pageNumber - 1) * noOfRowPerPage && y < (pageNumber) * noOfRowPerPage)
                {
                    voiceContentDataTable.Rows.Add(new object[] { data[y] });
                }
            }
            // Setting DataSource again after the table is refilled makes the grid show the new
            // rows.
            voiceContentDataGrid.DataSource = voiceContentDataTable;
        }

        /// <summary>
        /// true shows the category overview and false shows the entry list with its paging
        /// controls. The two sets are always set to opposite visibility.
        /// </summary>
        private void vis(bool b)
        {
            conCoolButton.Visible = b;
            hiCoolButton.Visible = b;
            chaseCoolButton.Visible = b;
            apoloCoolButton.Visible = b;
            jokeCoolButton.Visible = b;
            adultCoolButton.Visible = b;
            testCoolButton.Visible = b;
            songCoolButton.Visible = b;
            otherCoolButton.Visible = b;
            // The list and its paging controls take the opposite value, so the two sets never show
            // together.
            voiceContentDataGrid.Visible = !b;
            homeCoolButton.Visible = !b;
            FirstCoolButton.Visible = !b;
            previousCoolButton.Visible = !b;
            nextCoolButton.Visible = !b;
            lastCoolButton.Visible = !b;
            pageTextBox.Visible = !b;
            pageNoBGCoolButton.Visible = !b;
        }

        /// <summary>
        /// Any show or hide of the panel returns it to the category overview.
        /// </summary>
        private void VoiceContentPanel_VisibleChanged(object sender, EventArgs e)
        {
            // This runs both when the panel is shown and when it is hidden.
            vis(true);
        }

        /// <summary>
        /// Goes back to the first page of the current category without reading the files again.
        /// </summary>
        private void FirstCoolButton_Click(object sender, System.EventArgs e)
        {
            pageNumber = 1;
            pageTextBox.Text = pageNumber.ToString();
            refreshData();
        }

        private void previousCoolButton_Click(object sender, System.EventArgs e)
        {
            // The guard keeps pageNumber at 1 or more when going back a page.
            if (pageNumber > 1)
            {
                pageNumber -= 1;
                pageTextBox.Text = pageNumber.ToString();
                refreshData();
            }
        }

        private void nextCoolButton_Click(object sender, System.EventArgs e)
        {
            // A page is added only while entries remain past the current page. With 45 entries,
            // page 2 moves on to page 3 (40 < 45), but page 3 stops (60 >= 45).
            if (pageNumber * noOfRowPerPage < data.Count)
            {
                // The text box mirrors pageNumber after each change, and refreshData then redraws
                // the list.
                pageNumber += 1;
                pageTextBox.Text = pageNumber.ToString();
                refreshData();
            }
        }

        private void lastCoolButton_Click(object sender, System.EventArgs e)
        {
            // The last page is the ceiling of count / 20, so 45 entries give page 3 and 40 entries
            // give page 2. With no entries this yields page 0, and refreshData then shows no rows.
            if (data.Count % noOfRowPerPage == 0)
            {
                // For 40 entries this gives 40 / 20 = 2, and for 0 entries it gives 0.
                pageNumber = (data.Count / noOfRowPerPage);
            }
            else
            {
                // For 45 entries this gives 45 / 20 = 2, plus 1, so page 3.
                pageNumber = (data.Count / noOfRowPerPage) + 1;
            }
            // The text box is updated before the redraw, in the same order as the other paging
            // handlers.
            pageTextBox.Text = pageNumber.ToString();
            refreshData();
        }

        /// <summary>
        /// Returns to the overview. data, voiceArray and pageNumber keep their values until the
        /// next category click runs loadData.
        /// </summary>
        private void homeCoolButton_Click(object sender, System.EventArgs e)
        {
            vis(true);
        }

    }

    
}
