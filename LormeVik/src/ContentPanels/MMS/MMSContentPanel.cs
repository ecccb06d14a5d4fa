/*
 * Shows two side lists read from latest.txt and hot.txt, plus a paged list of entries for one of
 * eight categories, all read as big5 text under the content\MMS folder. Load fills the side tables
 * and shows the category view. A category click runs loadData, which gathers names into data and
 * items into MMSArray. refreshData then copies the current page of names into the main grid. The
 * paging handlers change pageNumber and call refreshData again. They depend on data, which is null
 * until loadData has run once. vis switches between the category view and the list view.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;

using LormeVik.DIYDialog;
using LormeVik.Library.CoolButton;	

namespace LormeVik.ContentPanels.MMS
{
/// <summary>
/// Panel that switches between category buttons and a paged list of the chosen category's items.
/// Side grids hold the latest and popular items.
/// </summary>
public class MMSContentPanel : System.Windows.Forms.UserControl
{
	/// <summary>
	/// These table names must equal the MappingName of the table styles, or the styles will not
	/// apply to the grids.
	/// </summary>
	private DataTable latestDataTable = new DataTable ("latestDataTable");
	private DataTable hotDataTable = new DataTable ("hotDataTable");
    /// <summary>
    /// Holds only the rows of the current page, because refreshData rebuilds it on each call.
    /// </summary>
    private DataTable MMSContentDataTable = new DataTable ("MMSContentDataTable");

    /// <summary>
    /// Rows shown per page. The next, last and page-slice steps all depend on this value.
    /// </summary>
    private int noOfRowPerPage = 20;
    /// <summary>
    /// The current page, counted from 1. loadData and the first-page button reset it to 1. Every
    /// change is copied into pageTextBox, and no code in this class reads that text back.
    /// </summary>
    private int pageNumber = 1;
    /// <summary>
    /// Names of every entry in the chosen category, in file order. It is null until loadData runs,
    /// so refreshData and the paging handlers must not run before then.
    /// </summary>
    private System.Collections.ArrayList data;

    private LormeVik.Library.CoolButton.CoolButton pageNoBGCoolButton;
    private System.Windows.Forms.PictureBox mainPictureBox;
    private LormeVik.ContentPanels.MMS.DataGrid.LatestDataGrid hotDataGrid;
    private DataGridTableStyle dataGridTableStyle2;
    private LormeVik.ContentPanels.MMS.DataGrid.LatestDataGrid latestDataGrid;
    private DataGridTableStyle dataGridTableStyle1;
    private DataGridTableStyle dataGridTableStyle3;
    private LormeVik.Library.CoolButton.CoolButton otherCoolButton;
    private LormeVik.Library.CoolButton.CoolButton japaneseCoolButton;
    private CoolButton jokeCoolButton;
    private CoolButton holidayCoolButton;
    private CoolButton europeCoolButton;
    private CoolButton taiwanCoolButton;
    private CoolButton hongkongCoolButton;
    private CoolButton chinaCoolButton;
    private LormeVik.ContentPanels.MMS.DataGrid.LatestDataGrid MMSContentDataGrid;
    private TextBox pageTextBox;
    private LormeVik.Library.CoolButton.CoolButton FirstCoolButton;
    private LormeVik.Library.CoolButton.CoolButton lastCoolButton;
    private LormeVik.Library.CoolButton.CoolButton nextCoolButton;
    private LormeVik.Library.CoolButton.CoolButton previousCoolButton;
    public LormeVik.DIYDialog.DIYFormDialog diyDialog;
    /// <summary>
    /// One item per row of latestDataTable, at the same index.
    /// </summary>
    private ArrayList latestArray; 
    private ArrayList hotArray;
    /// <summary>
    /// Items that match data by index. Entry i has its name in data[i] and its item in MMSArray[i].
    /// </summary>
    private ArrayList MMSArray;
    private LormeVik.Library.CoolButton.CoolButton homeCoolButton;
    private TextBox textBox1;
    private LormeVik.Library.CoolButton.CoolButton searchCoolButton;
    /// <summary>
    /// Dispose releases this only when it is not null.
    /// </summary>
    private System.ComponentModel.Container components = null;

	public MMSContentPanel()
	{
        // The Load and VisibleChanged handlers are attached inside InitializeComponent, so data
        // loading starts only after this call.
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

    public void setTxtBoxPeople(string strPeopleList)
    {

    }


    /// <summary>
    /// Creates every child control and loads its images from the resources by key. It also wires
    /// the click, Load and VisibleChanged handlers and links each grid to its table style. The
    /// grids sit between BeginInit and EndInit so their settings are applied together.
    /// mainPictureBox is added to Controls last, which places it lowest in the z-order, so it stays
    /// behind the other controls as the background.
    /// </summary>
    private void InitializeComponent()
	{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LormeVik.ContentPanels.MMS.MMSContentPanel));
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.searchCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.homeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.pageTextBox = new System.Windows.Forms.TextBox();
            this.pageNoBGCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.FirstCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.lastCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.nextCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.previousCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.otherCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.japaneseCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.jokeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.holidayCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.europeCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.taiwanCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.hongkongCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.chinaCoolButton = new LormeVik.Library.CoolButton.CoolButton();
            this.MMSContentDataGrid = new LormeVik.ContentPanels.MMS.DataGrid.LatestDataGrid();
            this.dataGridTableStyle3 = new System.Windows.Forms.DataGridTableStyle();
            this.hotDataGrid = new LormeVik.ContentPanels.MMS.DataGrid.LatestDataGrid();
            this.dataGridTableStyle2 = new System.Windows.Forms.DataGridTableStyle();
            this.latestDataGrid = new LormeVik.ContentPanels.MMS.DataGrid.LatestDataGrid();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.MMSContentDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(172, 96);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(312, 22);
            this.textBox1.TabIndex = 51;
            this.textBox1.Text = "";
            // 
            // searchCoolButton
            // 
            this.searchCoolButton.BorderImage = null;
            this.searchCoolButton.DisableImage = null;
            this.searchCoolButton.EnableBtn = true;
            this.searchCoolButton.Location = new System.Drawing.Point(499, 92);
            this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.MouseDownImage")));
            this.searchCoolButton.MouseOverImage = null;
            this.searchCoolButton.Name = "searchCoolButton";
            this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("searchCoolButton.OriginalImage")));
            this.searchCoolButton.Size = new System.Drawing.Size(56, 34);
            this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.searchCoolButton.TabIndex = 50;
            // 
            // homeCoolButton
            // 
            this.homeCoolButton.BorderImage = null;
            this.homeCoolButton.DisableImage = null;
            this.homeCoolButton.EnableBtn = true;
            this.homeCoolButton.Location = new System.Drawing.Point(240, 488);
            this.homeCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseDownImage")));
            this.homeCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.MouseOverImage")));
            this.homeCoolButton.Name = "homeCoolButton";
            this.homeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("homeCoolButton.OriginalImage")));
            this.homeCoolButton.Size = new System.Drawing.Size(71, 30);
            this.homeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.homeCoolButton.TabIndex = 49;
            this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
            // 
            // pageTextBox
            // 
            this.pageTextBox.Location = new System.Drawing.Point(663, 493);
            this.pageTextBox.Name = "pageTextBox";
            this.pageTextBox.Size = new System.Drawing.Size(24, 22);
            this.pageTextBox.TabIndex = 47;
            this.pageTextBox.Text = "";
            this.pageTextBox.WordWrap = false;
            // 
            // pageNoBGCoolButton
            // 
            this.pageNoBGCoolButton.BorderImage = null;
            this.pageNoBGCoolButton.DisableImage = null;
            this.pageNoBGCoolButton.EnableBtn = true;
            this.pageNoBGCoolButton.Location = new System.Drawing.Point(632, 488);
            this.pageNoBGCoolButton.MouseDownImage = null;
            this.pageNoBGCoolButton.MouseOverImage = null;
            this.pageNoBGCoolButton.Name = "pageNoBGCoolButton";
            this.pageNoBGCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pageNoBGCoolButton.OriginalImage")));
            this.pageNoBGCoolButton.Size = new System.Drawing.Size(84, 30);
            this.pageNoBGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pageNoBGCoolButton.TabIndex = 48;
            // 
            // FirstCoolButton
            // 
            this.FirstCoolButton.BorderImage = null;
            this.FirstCoolButton.DisableImage = null;
            this.FirstCoolButton.EnableBtn = true;
            this.FirstCoolButton.Location = new System.Drawing.Point(312, 488);
            this.FirstCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseDownImage")));
            this.FirstCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.MouseOverImage")));
            this.FirstCoolButton.Name = "FirstCoolButton";
            this.FirstCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("FirstCoolButton.OriginalImage")));
            this.FirstCoolButton.Size = new System.Drawing.Size(71, 30);
            this.FirstCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.FirstCoolButton.TabIndex = 46;
            this.FirstCoolButton.Click += new System.EventHandler(this.FirstCoolButton_Click);
            // 
            // lastCoolButton
            // 
            this.lastCoolButton.BorderImage = null;
            this.lastCoolButton.DisableImage = null;
            this.lastCoolButton.EnableBtn = true;
            this.lastCoolButton.Location = new System.Drawing.Point(560, 488);
            this.lastCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseDownImage")));
            this.lastCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.MouseOverImage")));
            this.lastCoolButton.Name = "lastCoolButton";
            this.lastCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("lastCoolButton.OriginalImage")));
            this.lastCoolButton.Size = new System.Drawing.Size(66, 30);
            this.lastCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lastCoolButton.TabIndex = 45;
            this.lastCoolButton.Click += new System.EventHandler(this.lastCoolButton_Click);
            // 
            // nextCoolButton
            // 
            this.nextCoolButton.BorderImage = null;
            this.nextCoolButton.DisableImage = null;
            this.nextCoolButton.EnableBtn = true;
            this.nextCoolButton.Location = new System.Drawing.Point(472, 488);
            this.nextCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseDownImage")));
            this.nextCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.MouseOverImage")));
            this.nextCoolButton.Name = "nextCoolButton";
            this.nextCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("nextCoolButton.OriginalImage")));
            this.nextCoolButton.Size = new System.Drawing.Size(82, 30);
            this.nextCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.nextCoolButton.TabIndex = 44;
            this.nextCoolButton.Click += new System.EventHandler(this.nextCoolButton_Click);
            // 
            // previousCoolButton
            // 
            this.previousCoolButton.BorderImage = null;
            this.previousCoolButton.DisableImage = null;
            this.previousCoolButton.EnableBtn = true;
            this.previousCoolButton.Location = new System.Drawing.Point(384, 488);
            this.previousCoolButton.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseDownImage")));
            this.previousCoolButton.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.MouseOverImage")));
            this.previousCoolButton.Name = "previousCoolButton";
            this.previousCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("previousCoolButton.OriginalImage")));
            this.previousCoolButton.Size = new System.Drawing.Size(82, 30);
            this.previousCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.previousCoolButton.TabIndex = 43;
            this.previousCoolButton.Click += new System.EventHandler(this.previousCoolButton_Click);
            // 
            // otherCoolButton
            // 
            this.otherCoolButton.BorderImage = null;
            this.otherCoolButton.DisableImage = null;
            this.otherCoolButton.EnableBtn = true;
            this.otherCoolButton.Location = new System.Drawing.Point(592, 312);
            this.otherCoolButton.MouseDownImage = null;
            this.otherCoolButton.MouseOverImage = null;
            this.otherCoolButton.Name = "otherCoolButton";
            this.otherCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("otherCoolButton.OriginalImage")));
            this.otherCoolButton.Size = new System.Drawing.Size(130, 127);
            this.otherCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.otherCoolButton.TabIndex = 42;
            this.otherCoolButton.Click += new System.EventHandler(this.otherCoolButton_Click);
            // 
            // japaneseCoolButton
            // 
            this.japaneseCoolButton.BorderImage = null;
            this.japaneseCoolButton.DisableImage = null;
            this.japaneseCoolButton.EnableBtn = true;
            this.japaneseCoolButton.Location = new System.Drawing.Point(592, 158);
            this.japaneseCoolButton.MouseDownImage = null;
            this.japaneseCoolButton.MouseOverImage = null;
            this.japaneseCoolButton.Name = "japaneseCoolButton";
            this.japaneseCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("japaneseCoolButton.OriginalImage")));
            this.japaneseCoolButton.Size = new System.Drawing.Size(130, 127);
            this.japaneseCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.japaneseCoolButton.TabIndex = 41;
            this.japaneseCoolButton.Click += new System.EventHandler(this.japaneseCoolButton_Click);
            // 
            // jokeCoolButton
            // 
            this.jokeCoolButton.BorderImage = null;
            this.jokeCoolButton.DisableImage = null;
            this.jokeCoolButton.EnableBtn = true;
            this.jokeCoolButton.Location = new System.Drawing.Point(456, 312);
            this.jokeCoolButton.MouseDownImage = null;
            this.jokeCoolButton.MouseOverImage = null;
            this.jokeCoolButton.Name = "jokeCoolButton";
            this.jokeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("jokeCoolButton.OriginalImage")));
            this.jokeCoolButton.Size = new System.Drawing.Size(130, 127);
            this.jokeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.jokeCoolButton.TabIndex = 38;
            this.jokeCoolButton.Click += new System.EventHandler(this.jokeCoolButton_Click);
            // 
            // holidayCoolButton
            // 
            this.holidayCoolButton.BorderImage = null;
            this.holidayCoolButton.DisableImage = null;
            this.holidayCoolButton.EnableBtn = true;
            this.holidayCoolButton.Location = new System.Drawing.Point(320, 312);
            this.holidayCoolButton.MouseDownImage = null;
            this.holidayCoolButton.MouseOverImage = null;
            this.holidayCoolButton.Name = "holidayCoolButton";
            this.holidayCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("holidayCoolButton.OriginalImage")));
            this.holidayCoolButton.Size = new System.Drawing.Size(130, 127);
            this.holidayCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.holidayCoolButton.TabIndex = 37;
            this.holidayCoolButton.Click += new System.EventHandler(this.holidayCoolButton_Click);
            // 
            // europeCoolButton
            // 
            this.europeCoolButton.BorderImage = null;
            this.europeCoolButton.DisableImage = null;
            this.europeCoolButton.EnableBtn = true;
            this.europeCoolButton.Location = new System.Drawing.Point(184, 312);
            this.europeCoolButton.MouseDownImage = null;
            this.europeCoolButton.MouseOverImage = null;
            this.europeCoolButton.Name = "europeCoolButton";
            this.europeCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("europeCoolButton.OriginalImage")));
            this.europeCoolButton.Size = new System.Drawing.Size(130, 127);
            this.europeCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.europeCoolButton.TabIndex = 36;
            this.europeCoolButton.Click += new System.EventHandler(this.europeCoolButton_Click);
            // 
            // taiwanCoolButton
            // 
            this.taiwanCoolButton.BorderImage = null;
            this.taiwanCoolButton.DisableImage = null;
            this.taiwanCoolButton.EnableBtn = true;
            this.taiwanCoolButton.Location = new System.Drawing.Point(456, 158);
            this.taiwanCoolButton.MouseDownImage = null;
            this.taiwanCoolButton.MouseOverImage = null;
            this.taiwanCoolButton.Name = "taiwanCoolButton";
            this.taiwanCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("taiwanCoolButton.OriginalImage")));
            this.taiwanCoolButton.Size = new System.Drawing.Size(130, 127);
            this.taiwanCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.taiwanCoolButton.TabIndex = 35;
            this.taiwanCoolButton.Click += new System.EventHandler(this.taiwanCoolButton_Click);
            // 
            // hongkongCoolButton
            // 
            this.hongkongCoolButton.BorderImage = null;
            this.hongkongCoolButton.DisableImage = null;
            this.hongkongCoolButton.EnableBtn = true;
            this.hongkongCoolButton.Location = new System.Drawing.Point(320, 158);
            this.hongkongCoolButton.MouseDownImage = null;
            this.hongkongCoolButton.MouseOverImage = null;
            this.hongkongCoolButton.Name = "hongkongCoolButton";
            this.hongkongCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("hongkongCoolButton.OriginalImage")));
            this.hongkongCoolButton.Size = new System.Drawing.Size(130, 127);
            this.hongkongCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.hongkongCoolButton.TabIndex = 34;
            this.hongkongCoolButton.Click += new System.EventHandler(this.hongkongCoolButton_Click);
            // 
            // chinaCoolButton
            // 
            this.chinaCoolButton.BorderImage = null;
            this.chinaCoolButton.DisableImage = null;
            this.chinaCoolButton.EnableBtn = true;
            this.chinaCoolButton.Location = new System.Drawing.Point(184, 158);
            this.chinaCoolButton.MouseDownImage = null;
            this.chinaCoolButton.MouseOverImage = null;
            this.chinaCoolButton.Name = "chinaCoolButton";
            this.chinaCoolButton.OriginalImage = ((System.Drawing.Image)(resources.GetObject("chinaCoolButton.OriginalImage")));
            this.chinaCoolButton.Size = new System.Drawing.Size(130, 127);
            this.chinaCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.chinaCoolButton.TabIndex = 33;
            this.chinaCoolButton.Click += new System.EventHandler(this.chinaCoolButton_Click);
            // 
            // MMSContentDataGrid
            // 
            this.MMSContentDataGrid.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(147)), ((System.Byte)(197)));
            this.MMSContentDataGrid.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(227)), ((System.Byte)(254)));
            this.MMSContentDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MMSContentDataGrid.CaptionVisible = false;
            this.MMSContentDataGrid.ColumnHeadersVisible = false;
            this.MMSContentDataGrid.DataMember = "";
            this.MMSContentDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.MMSContentDataGrid.Location = new System.Drawing.Point(176, 136);
            this.MMSContentDataGrid.Name = "MMSContentDataGrid";
            this.MMSContentDataGrid.RowHeadersVisible = false;
            this.MMSContentDataGrid.Size = new System.Drawing.Size(544, 312);
            this.MMSContentDataGrid.TabIndex = 32;
            this.MMSContentDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
						this.dataGridTableStyle3});
            // 
            // dataGridTableStyle3
            // 
            this.dataGridTableStyle3.BackColor = System.Drawing.Color.Thistle;
            this.dataGridTableStyle3.ColumnHeadersVisible = false;
            this.dataGridTableStyle3.DataGrid = this.MMSContentDataGrid;
            this.dataGridTableStyle3.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
            this.dataGridTableStyle3.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridTableStyle3.MappingName = "MMSContentDataTable";
            this.dataGridTableStyle3.PreferredColumnWidth = 500;
            this.dataGridTableStyle3.RowHeadersVisible = false;
            this.dataGridTableStyle3.RowHeaderWidth = 500;
            // 
            // hotDataGrid
            // 
            this.hotDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.hotDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.hotDataGrid.CaptionVisible = false;
            this.hotDataGrid.ColumnHeadersVisible = false;
            this.hotDataGrid.DataMember = "";
            this.hotDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.hotDataGrid.Location = new System.Drawing.Point(8, 296);
            this.hotDataGrid.Name = "hotDataGrid";
            this.hotDataGrid.RowHeadersVisible = false;
            this.hotDataGrid.Size = new System.Drawing.Size(152, 166);
            this.hotDataGrid.TabIndex = 62;
            this.hotDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																	 this.dataGridTableStyle2});
            // 
            // dataGridTableStyle2
            // 
            this.dataGridTableStyle2.BackColor = System.Drawing.Color.Thistle;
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
            this.latestDataGrid.BackgroundColor = System.Drawing.Color.White;
            this.latestDataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.latestDataGrid.CaptionVisible = false;
            this.latestDataGrid.ColumnHeadersVisible = false;
            this.latestDataGrid.DataMember = "";
            this.latestDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.latestDataGrid.Location = new System.Drawing.Point(8, 96);
            this.latestDataGrid.Name = "latestDataGrid";
            this.latestDataGrid.RowHeadersVisible = false;
            this.latestDataGrid.Size = new System.Drawing.Size(152, 161);
            this.latestDataGrid.TabIndex = 61;
            this.latestDataGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																	 this.dataGridTableStyle1});
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.AlternatingBackColor = System.Drawing.Color.White;
            this.dataGridTableStyle1.BackColor = System.Drawing.Color.Thistle;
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
            this.mainPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.mainPictureBox.BackColor = System.Drawing.Color.Black;
            this.mainPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("mainPictureBox.Image")));
            this.mainPictureBox.Location = new System.Drawing.Point(0, 0);
            this.mainPictureBox.Name = "mainPictureBox";
            this.mainPictureBox.Size = new System.Drawing.Size(740, 528);
            this.mainPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mainPictureBox.TabIndex = 10;
            this.mainPictureBox.TabStop = false;
            // 
            // MMSContentPanel
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.searchCoolButton);
            this.Controls.Add(this.homeCoolButton);
            this.Controls.Add(this.pageTextBox);
            this.Controls.Add(this.pageNoBGCoolButton);
            this.Controls.Add(this.FirstCoolButton);
            this.Controls.Add(this.lastCoolButton);
            this.Controls.Add(this.nextCoolButton);
            this.Controls.Add(this.previousCoolButton);
            this.Controls.Add(this.otherCoolButton);
            this.Controls.Add(this.japaneseCoolButton);
            this.Controls.Add(this.jokeCoolButton);
            this.Controls.Add(this.holidayCoolButton);
            this.Controls.Add(this.europeCoolButton);
            this.Controls.Add(this.taiwanCoolButton);
            this.Controls.Add(this.hongkongCoolButton);
            this.Controls.Add(this.chinaCoolButton);
            this.Controls.Add(this.MMSContentDataGrid);
            this.Controls.Add(this.hotDataGrid);
            this.Controls.Add(this.latestDataGrid);
            this.Controls.Add(this.mainPictureBox);
            this.Name = "MMSContentPanel";
            this.Size = new System.Drawing.Size(752, 536);
            this.VisibleChanged += new System.EventHandler(this.MMSContentPanel_VisibleChanged);
            this.Load += new System.EventHandler(this.MMSContentPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MMSContentDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #region "user-defined function"
        /// <summary>
        /// Runs once when the panel loads. Each side file is read in its own try block, so a
        /// failure in one file does not stop the other. The method ends by showing the category
        /// view.
        /// </summary>
        private void MMSContentPanel_Load(object sender, EventArgs e)
        {
            //load latest data
            try
            {
                // Any read or parse failure is swallowed, and the latest grid keeps whatever it
                // held before.
                string latestFileString = LormeVik.Library.Common.readFile(Application.StartupPath + "\\content\\MMS\\latest.txt", Encoding.GetEncoding("big5"));
                // The split is on '\n' only, so a file with "\r\n" line ends keeps a trailing '\r'
                // on each line. An empty file splits into one empty string, which has no partner
                // line and adds no row.
                ArrayList latestArrayBuff = new ArrayList(latestFileString.Split("\n".ToCharArray()));

                // The column is rebuilt before rows are added, so a second load does not add a
                // duplicate column.
                latestDataTable.Columns.Clear();
                latestDataTable.Columns.Add(new DataColumn("latestMMS", typeof(string)));
                // These view flags stop the bound grid from adding, editing or deleting rows, and
                // so from showing a blank new-row line.
                latestDataTable.DefaultView.AllowNew = false;
                latestDataTable.DefaultView.AllowEdit = false;
                latestDataTable.DefaultView.AllowDelete = false;
                latestDataTable.Clear();
                latestArray = new ArrayList();

                // The file holds pairs of lines: a display name, then its item. Step by two, and
                // drop a trailing name that has no item line.
                for (int i = 0; i < latestArrayBuff.Count; i = i + 2)
                {
                    if ((i + 1) < latestArrayBuff.Count)
                    {
                        latestDataTable.Rows.Add(new object[] {latestArrayBuff[i]});
                        // latestArray index i matches row i of latestDataTable, so the two must be
                        // filled together.
                        latestArray.Add(latestArrayBuff[i+1]);
                    }
                }

                // The grid finds its style only because this table's name matches
                // dataGridTableStyle1's MappingName.
                latestDataGrid.DataSource = latestDataTable;

            }
            catch
            {
            }

            //load hot data
            try
            {
                // Uses the same name/item line pairs as latest.txt. On any failure the hot grid
                // keeps what it had before.
                string hotFileString = LormeVik.Library.Common.readFile(Application.StartupPath + "\\content\\MMS\\hot.txt", Encoding.GetEncoding("big5"));
                ArrayList hotArrayBuff = new ArrayList(hotFileString.Split("\n".ToCharArray()));

                hotDataTable.Columns.Clear();
                hotDataTable.Columns.Add(new DataColumn("hotMMS", typeof(string)));
                hotDataTable.DefaultView.AllowNew = false;
                hotDataTable.DefaultView.AllowEdit = false;
                hotDataTable.DefaultView.AllowDelete = false;
                hotDataTable.Clear();
                hotArray = new ArrayList();

                for (int i = 0; i < hotArrayBuff.Count; i = i + 2)
                {
                    if ((i + 1) < hotArrayBuff.Count)
                    {
                        hotDataTable.Rows.Add(new object[] {hotArrayBuff[i]});
                        // hotArray index i matches row i of hotDataTable.
                        hotArray.Add(hotArrayBuff[i+1]);
                    }
                }

                hotDataGrid.DataSource = hotDataTable;

            }
            catch
            {
            }

            // Runs even when both file reads failed, so the panel always opens on the category
            // buttons.
            vis(true);
        }

        /// <summary>
        /// Each category button passes its own case number to loadData, from 0 to 7. The list is
        /// filled before vis(false) shows it.
        /// </summary>
        private void chinaCoolButton_Click(object sender, EventArgs e)
        {
            loadData(0);
            vis(false);
        }

        private void hongkongCoolButton_Click(object sender, EventArgs e)
        {
            loadData(1);
            vis(false);
        }

        private void taiwanCoolButton_Click(object sender, EventArgs e)
        {
            loadData(2);
            vis(false);
        }

        private void japaneseCoolButton_Click(object sender, EventArgs e)
        {
            loadData(3);
            vis(false);
        }

        private void europeCoolButton_Click(object sender, EventArgs e)
        {
            loadData(4);
            vis(false);
        }

        private void holidayCoolButton_Click(object sender, EventArgs e)
        {
            loadData(5);
            vis(false);
        }

        private void jokeCoolButton_Click(object sender, EventArgs e)
        {
            loadData(6);
            vis(false);
        }

        private void otherCoolButton_Click(object sender, EventArgs e)
        {
            loadData(7);
            vis(false);
        }

        /// <summary>
        /// Reads every file whose name starts with the category's prefix into data and MMSArray,
        /// then shows page 1.
        /// </summary>
        private void loadData(int x)
        {
            try
            {
                // A new category always starts from page 1, so an old page number cannot point
                // past the new list.
                pageNumber = 1;
                pageTextBox.Text = pageNumber.ToString();
                // Starts empty, so a value of x with no case reads no files.
                string[] fileName = new string[0];
                // Values outside 0 to 7 leave the file list empty, which gives an empty grid.
                switch (x)
                {
                    case 0: //china
                        // The pattern matches on the start of the file name. A missing folder
                        // makes GetFiles throw, and the outer catch then leaves both lists empty.
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "china*");
                        break;
                    case 1: //hongkong
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "hongkong*");
                        break;
                    case 2: //taiwan
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "taiwan*");
                        break;
                    case 3: //japanese
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "japanese*");
                        break;
                    case 4: //europe
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "europe*");
                        break;
                    case 5: //holiday
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "holiday*");
                        break;
                    case 6: //joke
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "joke*");
                        break;
                    case 7: //other
                        fileName = Directory.GetFiles(Application.StartupPath + "\\content\\MMS\\", "other*");
                        break;
                }

                data = new ArrayList();
                MMSArray = new ArrayList();
                // Every file whose name starts with the category prefix is read, in the order
                // GetFiles returns them, and their entries are joined into one list.
                foreach (string f in fileName)
                {
                    // If opening any file throws, control leaves the loop for the outer catch.
                    // That catch replaces both lists, so entries already read from earlier files
                    // are lost as well.
                    using (StreamReader reader = new StreamReader(f, Encoding.GetEncoding("big5")))
                    {
                        // A failure while reading stops only this file. Entries already added from
                        // it stay in both lists.
                        try
                        {
                            // Each entry is two lines. If a file ends after a name, ReadLine
                            // returns null and a null item is stored for that name.
                            while (reader.Peek() >= 0)
							{
								// Peek returns -1 at end of file, so the loop stops before a pair
								// that would start past the end.
								string mmsName = reader.ReadLine();
								string mmsObject = reader.ReadLine();
                                
                                // data and MMSArray are filled in step, so one index refers to the
                                // same entry in both.
                                data.Add(mmsName);
                                MMSArray.Add(mmsObject);
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // pageNumber was set to 1 above, so this shows the first 20 entries.
                refreshData();
            }
            catch
            {
                data = new ArrayList();
                MMSArray = new ArrayList();
                // The grid is cleared so that no rows from the previous category remain after a
                // failure.
                refreshData();
            }
        }

        /// <summary>
        /// Scans all of data on each call, but adds only the rows that fall inside the current
        /// page. Needs data to be non-null.
        /// </summary>
        private void refreshData()
        {
            // The column is rebuilt on every refresh, so calling this more than once does not add
            // duplicate columns.
            MMSContentDataTable.Columns.Clear();
			MMSContentDataTable.Columns.Add (new DataColumn ("MMSCell", typeof (string)));
			MMSContentDataTable.DefaultView.AllowNew = false;
			MMSContentDataTable.DefaultView.AllowEdit = false;
			MMSContentDataTable.DefaultView.AllowDelete = false;
			MMSContentDataTable.Clear ();

			for (int i = 0; i < data.Count; i++) {
                // Keeps only the current page's slice. With 20 rows per page, page 2 shows indexes
                // 20 to 39, and the last page may hold fewer rows.
                if (i >= (pageNumber - 1) * noOfRowPerPage && i < (pageNumber) * noOfRowPerPage)
                {
                    MMSContentDataTable.Rows.Add(new object[] { data[i] });
                }
            }
            // Setting DataSource again makes the grid show the rebuilt table, and the grid style
            // applies through the table name.
            MMSContentDataGrid.DataSource = MMSContentDataTable;
        }

        /// <summary>
        /// Passing true shows the category buttons and hides the list and paging controls. Passing
        /// false does the reverse.
        /// </summary>
        private void vis(bool b)
        {
            chinaCoolButton.Visible = b;
            hongkongCoolButton.Visible = b;
            taiwanCoolButton.Visible = b;
            japaneseCoolButton.Visible = b;
            europeCoolButton.Visible = b;
            holidayCoolButton.Visible = b;
            jokeCoolButton.Visible = b;
            otherCoolButton.Visible = b;
            otherCoolButton.Visible = b;

            // The list grid and paging controls always take the opposite state of the category
            // buttons, so only one view is shown at a time.
            MMSContentDataGrid.Visible = !b;
            homeCoolButton.Visible = !b;
            FirstCoolButton.Visible = !b;
            previousCoolButton.Visible = !b;
            nextCoolButton.Visible = !b;
            lastCoolButton.Visible = !b;
            pageTextBox.Visible = !b;
            pageNoBGCoolButton.Visible = !b;

        }

        /// <summary>
        /// Any show or hide of the panel returns it to the category view.
        /// </summary>
        private void MMSContentPanel_VisibleChanged(object sender, EventArgs e)
        {
            // This runs when the panel becomes visible and also when it is hidden.
            vis(true);
        }


        #endregion

        /// <summary>
        /// data is set only by loadData. The paging buttons are visible only after a category
        /// button has run it.
        /// </summary>
        private void FirstCoolButton_Click(object sender, EventArgs e)
        {
            // Goes straight to page 1 without checking data.Count, so an empty category shows an
            // empty page 1.
            pageNumber = 1;
            pageTextBox.Text = pageNumber.ToString();
            refreshData();
        }

        private void previousCoolButton_Click(object sender, EventArgs e)
        {
            // The lower bound is page 1. Clicking on page 1 changes nothing and does not refresh.
            if (pageNumber > 1)
            {
                pageNumber--;
                pageTextBox.Text = pageNumber.ToString();
                refreshData();
            }
        }

        private void nextCoolButton_Click(object sender, EventArgs e)
        {
            // Advances only while items remain past the current page. With 45 items, page 3 covers
            // indexes 40 to 59, and 3 * 20 = 60 is not below 45, so the page stays at 3.
            if (pageNumber * noOfRowPerPage < data.Count)
            {
                pageNumber++;
                pageTextBox.Text = pageNumber.ToString();
                refreshData();
            }
        }

        private void lastCoolButton_Click(object sender, EventArgs e)
        {
            // Rounds up to whole pages. With 45 items this gives page 3, and with 40 items page 2.
            // With no items the page becomes 0, which shows an empty grid.
            if (data.Count % noOfRowPerPage == 0)
            {
                pageNumber = data.Count / noOfRowPerPage;
            }
            else
            {
                pageNumber = data.Count / noOfRowPerPage + 1;
            }
            // The text box and grid are updated even when the page number has not changed.
            pageTextBox.Text = pageNumber.ToString();
            refreshData();
        }

        private void homeCoolButton_Click(object sender, EventArgs e)
        {
            // Returns to the category buttons without clearing data or pageNumber. The next
            // category click resets both through loadData.
            vis(true);
        }

    }
}
