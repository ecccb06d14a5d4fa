/*
 * The control is a game browser page. On Load it lists the files of the latest and hot intro
 * folders, one full path per row, in two DataTables bound to two grids that share a one-column
 * style. The seven category buttons set a state string on gamesPanel and raise it above the page.
 * Double-clicking a grid row reads that row's path back from the same table and opens
 * gameInfoPanel1 with the detail picture of the same file name. Each visibility change hides and
 * lowers both overlay panels.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using LormeVik.Library;
using LormeVik.Library.CoolButton;
using LormeVik.Library.RecipientBar;

namespace LormeVik.ContentPanels.Game
{
	/// <summary>
	/// Summary description for GameContentPanel.
	/// </summary>
	public class GameContentPanel : System.Windows.Forms.UserControl
	{
		#region Field
		/// <summary>
		/// The category buttons sit on a 136-pixel grid (133 wide plus a 3-pixel gap): x 184, 320,
		/// 456, 592 on the row at y 158, and x 184, 320, 456 on the row at y 312.
		/// </summary>
		private Library.CoolButton.CoolButton shootingCoolButton;
		private Library.CoolButton.CoolButton actionCoolButton;
		private Library.CoolButton.CoolButton IQCoolButton;
		private Library.CoolButton.CoolButton cardCoolButton;
		private Library.CoolButton.CoolButton RPGCoolButton;
		private Library.CoolButton.CoolButton adultCoolButton;
		private Library.CoolButton.CoolButton otherCoolButton;

		/// <summary>
		/// Each grid is bound to its own table below, and its double-click handler uses the grid's
		/// current row number as an index into that same table.
		/// </summary>
		private DataGrid.GameDataGrid latestDataGrid;
		private DataGrid.GameDataGrid hotDataGrid;
		/// <summary>
		/// 必需的設計器變數。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// gamesPanel is hidden at the end of Load and on every visibility change, and only a
		/// category button shows it again.
		/// </summary>
		private GamesPanel gamesPanel;
		/// <summary>
		/// The table name is also used as the name of the table's only column and as the style
		/// mapping name, so it is the one key that links table, column and grid style.
		/// </summary>
		private System.Data.DataTable latestDataTable = new DataTable("latestDataTable");
		private System.Data.DataTable hotDataTable = new DataTable("hotDataTable");
		private System.Windows.Forms.PictureBox gameBGPictureBox;
		/// <summary>
		/// gameInfoPanel1 lies inside the bounds of gamesPanel (176,139 against 173,136), so
		/// whichever of the two was raised last is the one on top.
		/// </summary>
		private GameInfoPanel gameInfoPanel1;
		private Library.CoolButton.CoolButton searchCoolButton;
		private System.Windows.Forms.TextBox searchTextBox;
		#endregion
		#region Constructor
		public GameContentPanel()
		{
			// 此為 Windows.Forms Class Designer 
			// 此為 .NET Framework 元件設計工具支援所必需的
			InitializeComponent();
		}
		#endregion
		#region Dispose
		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		#region InitializeComponent
		/// <summary> 
		/// 此為 Designer 支援所必需的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager bgResources = new System.Resources.ResourceManager(typeof(GameContentPanel));
			this.searchTextBox = new System.Windows.Forms.TextBox();
			this.searchCoolButton = new Library.CoolButton.CoolButton();
			this.otherCoolButton = new Library.CoolButton.CoolButton();
			this.adultCoolButton = new Library.CoolButton.CoolButton();
			this.RPGCoolButton = new Library.CoolButton.CoolButton();
			this.cardCoolButton = new Library.CoolButton.CoolButton();
			this.IQCoolButton = new Library.CoolButton.CoolButton();
			this.actionCoolButton = new Library.CoolButton.CoolButton();
			this.shootingCoolButton = new Library.CoolButton.CoolButton();
			this.gameBGPictureBox = new System.Windows.Forms.PictureBox();
			this.gamesPanel = new ContentPanels.Game.GamesPanel();
			this.gameInfoPanel1 = new ContentPanels.Game.GameInfoPanel();
			this.hotDataGrid = new DataGrid.GameDataGrid();
			this.latestDataGrid = new DataGrid.GameDataGrid();
			((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// searchTextBox
			// 
			this.searchTextBox.Location = new System.Drawing.Point(172, 96);
			this.searchTextBox.Name = "searchTextBox";
			this.searchTextBox.Size = new System.Drawing.Size(312, 22);
			this.searchTextBox.TabIndex = 14;
			this.searchTextBox.Text = "";
			// 
			// searchCoolButton
			// 
			this.searchCoolButton.BorderImage = null;
			this.searchCoolButton.DisableImage = null;
			this.searchCoolButton.EnableBtn = true;
			this.searchCoolButton.Location = new System.Drawing.Point(494, 90);
			this.searchCoolButton.MouseDownImage = ((System.Drawing.Image)(bgResources.GetObject("searchCoolButton.MouseDownImage")));
			this.searchCoolButton.MouseOverImage = null;
			this.searchCoolButton.Name = "searchCoolButton";
			this.searchCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("searchCoolButton.OriginalImage")));
			this.searchCoolButton.Size = new System.Drawing.Size(59, 33);
			this.searchCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.searchCoolButton.TabIndex = 13;
			// 
			// hotDataGrid
			// 
			this.hotDataGrid.BackColor = System.Drawing.Color.White;
			this.hotDataGrid.BackgroundColor = System.Drawing.Color.White;
			this.hotDataGrid.CaptionVisible = false;
			this.hotDataGrid.ColumnHeadersVisible = false;
			this.hotDataGrid.DataMember = "";
			this.hotDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.hotDataGrid.Location = new System.Drawing.Point(8, 305);
			this.hotDataGrid.Name = "hotDataGrid";
			this.hotDataGrid.RowHeadersVisible = false;
			this.hotDataGrid.Size = new System.Drawing.Size(160, 214);
			this.hotDataGrid.TabIndex = 10;
			this.hotDataGrid.DoubleClick += new System.EventHandler(this.hotDataGrid_DoubleClick);
			this.hotDataGrid.Click += new System.EventHandler(this.hotDataGrid_Click);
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
			this.latestDataGrid.Size = new System.Drawing.Size(160, 176);
			this.latestDataGrid.TabIndex = 9;
			this.latestDataGrid.DoubleClick += new System.EventHandler(this.latestDataGrid_DoubleClick);
			this.latestDataGrid.Click += new System.EventHandler(this.latestDataGrid_Click);
			// 
			// otherCoolButton
			// 
			this.otherCoolButton.BorderImage = null;
			this.otherCoolButton.DisableImage = null;
			this.otherCoolButton.EnableBtn = true;
			this.otherCoolButton.Location = new System.Drawing.Point(456, 312);
			this.otherCoolButton.MouseDownImage = null;
			this.otherCoolButton.MouseOverImage = null;
			this.otherCoolButton.Name = "otherCoolButton";
			this.otherCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("otherCoolButton.OriginalImage")));
			this.otherCoolButton.Size = new System.Drawing.Size(133, 131);
			this.otherCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.otherCoolButton.TabIndex = 8;
			this.otherCoolButton.Click += new System.EventHandler(this.otherCoolButton_Click);
			// 
			// adultCoolButton
			// 
			this.adultCoolButton.BorderImage = null;
			this.adultCoolButton.DisableImage = null;
			this.adultCoolButton.EnableBtn = true;
			this.adultCoolButton.Location = new System.Drawing.Point(320, 312);
			this.adultCoolButton.MouseDownImage = null;
			this.adultCoolButton.MouseOverImage = null;
			this.adultCoolButton.Name = "adultCoolButton";
			this.adultCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("adultCoolButton.OriginalImage")));
			this.adultCoolButton.Size = new System.Drawing.Size(133, 131);
			this.adultCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.adultCoolButton.TabIndex = 7;
			this.adultCoolButton.Click += new System.EventHandler(this.adultCoolButton_Click);
			// 
			// RPGCoolButton
			// 
			this.RPGCoolButton.BorderImage = null;
			this.RPGCoolButton.DisableImage = null;
			this.RPGCoolButton.EnableBtn = true;
			this.RPGCoolButton.Location = new System.Drawing.Point(184, 312);
			this.RPGCoolButton.MouseDownImage = null;
			this.RPGCoolButton.MouseOverImage = null;
			this.RPGCoolButton.Name = "RPGCoolButton";
			this.RPGCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("RPGCoolButton.OriginalImage")));
			this.RPGCoolButton.Size = new System.Drawing.Size(133, 131);
			this.RPGCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.RPGCoolButton.TabIndex = 6;
			this.RPGCoolButton.Click += new System.EventHandler(this.RPGCoolButton_Click);
			// 
			// cardCoolButton
			// 
			this.cardCoolButton.BorderImage = null;
			this.cardCoolButton.DisableImage = null;
			this.cardCoolButton.EnableBtn = true;
			this.cardCoolButton.Location = new System.Drawing.Point(592, 158);
			this.cardCoolButton.MouseDownImage = null;
			this.cardCoolButton.MouseOverImage = null;
			this.cardCoolButton.Name = "cardCoolButton";
			this.cardCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("cardCoolButton.OriginalImage")));
			this.cardCoolButton.Size = new System.Drawing.Size(133, 131);
			this.cardCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.cardCoolButton.TabIndex = 5;
			this.cardCoolButton.Click += new System.EventHandler(this.cardCoolButton_Click);
			// 
			// IQCoolButton
			// 
			this.IQCoolButton.BorderImage = null;
			this.IQCoolButton.DisableImage = null;
			this.IQCoolButton.EnableBtn = true;
			this.IQCoolButton.Location = new System.Drawing.Point(456, 158);
			this.IQCoolButton.MouseDownImage = null;
			this.IQCoolButton.MouseOverImage = null;
			this.IQCoolButton.Name = "IQCoolButton";
			this.IQCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("IQCoolButton.OriginalImage")));
			this.IQCoolButton.Size = new System.Drawing.Size(133, 131);
			this.IQCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.IQCoolButton.TabIndex = 4;
			this.IQCoolButton.Click += new System.EventHandler(this.IQCoolButton_Click);
			// 
			// actionCoolButton
			// 
			this.actionCoolButton.BorderImage = null;
			this.actionCoolButton.DisableImage = null;
			this.actionCoolButton.EnableBtn = true;
			this.actionCoolButton.Location = new System.Drawing.Point(320, 158);
			this.actionCoolButton.MouseDownImage = null;
			this.actionCoolButton.MouseOverImage = null;
			this.actionCoolButton.Name = "actionCoolButton";
			this.actionCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("actionCoolButton.OriginalImage")));
			this.actionCoolButton.Size = new System.Drawing.Size(133, 131);
			this.actionCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.actionCoolButton.TabIndex = 3;
			this.actionCoolButton.Click += new System.EventHandler(this.actionCoolButton_Click);
			// 
			// shootingCoolButton
			// 
			this.shootingCoolButton.BorderImage = null;
			this.shootingCoolButton.DisableImage = null;
			this.shootingCoolButton.EnableBtn = true;
			this.shootingCoolButton.Location = new System.Drawing.Point(184, 158);
			this.shootingCoolButton.MouseDownImage = null;
			this.shootingCoolButton.MouseOverImage = null;
			this.shootingCoolButton.Name = "shootingCoolButton";
			this.shootingCoolButton.OriginalImage = ((System.Drawing.Image)(bgResources.GetObject("shootingCoolButton.OriginalImage")));
			this.shootingCoolButton.Size = new System.Drawing.Size(133, 131);
			this.shootingCoolButton.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.shootingCoolButton.TabIndex = 2;
			this.shootingCoolButton.Click += new System.EventHandler(this.shootingCoolButton_Click);

			// 
			// gameBGPictureBox
			// 
			this.gameBGPictureBox.Image = ((System.Drawing.Image)(bgResources.GetObject("gameBGPictureBox.Image")));
			this.gameBGPictureBox.Location = new System.Drawing.Point(0, 0);
			this.gameBGPictureBox.Name = "gameBGPictureBox";
			this.gameBGPictureBox.Size = new System.Drawing.Size(735, 582);
			this.gameBGPictureBox.TabIndex = 0;
			this.gameBGPictureBox.TabStop = false;
			this.gameBGPictureBox.Click += new System.EventHandler(this.gameBGPictureBox_Click);
			// 
			// gamesPanel
			// 
			this.gamesPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(252)), ((System.Byte)(252)));
			this.gamesPanel.Location = new System.Drawing.Point(173, 136);
			this.gamesPanel.Name = "gamesPanel";
			this.gamesPanel.Size = new System.Drawing.Size(558, 416);
			this.gamesPanel.TabIndex = 11;
			// 
			// gameInfoPanel1
			// 
			this.gameInfoPanel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(153)), ((System.Byte)(215)), ((System.Byte)(214)));
			this.gameInfoPanel1.Location = new System.Drawing.Point(176, 139);
			this.gameInfoPanel1.Name = "gameInfoPanel1";
			this.gameInfoPanel1.Size = new System.Drawing.Size(544, 376);
			this.gameInfoPanel1.TabIndex = 12;
			this.gameInfoPanel1.Visible = false;
			// 
			// GameContentPanel
			// 
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.searchTextBox);
			this.Controls.Add(this.searchCoolButton);
			this.Controls.Add(this.hotDataGrid);
			this.Controls.Add(this.latestDataGrid);
			this.Controls.Add(this.otherCoolButton);
			this.Controls.Add(this.adultCoolButton);
			this.Controls.Add(this.RPGCoolButton);
			this.Controls.Add(this.cardCoolButton);
			this.Controls.Add(this.IQCoolButton);
			this.Controls.Add(this.actionCoolButton);
			this.Controls.Add(this.shootingCoolButton);
			this.Controls.Add(this.gameBGPictureBox);
			this.Controls.Add(this.gamesPanel);
			this.Controls.Add(this.gameInfoPanel1);
			this.Name = "GameContentPanel";
			this.Size = new System.Drawing.Size(701, 518);
			this.Load += new System.EventHandler(this.GameContentPanel_Load);
			this.VisibleChanged += new System.EventHandler(this.GameContentPanel_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.hotDataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.latestDataGrid)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region ----- Method -----

		private void confirmCoolButton_Click(object sender, System.EventArgs e)
		{
			
		}

		private void gameBGPictureBox_Click(object sender, System.EventArgs e)
		{
		
		}
		//在Load中，連結遊戲圖片與欲顯示資訊
		private void GameContentPanel_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Each file in the intro folder becomes one row holding its full path. A missing
				// folder throws, the catch swallows it, and the grid stays unbound.
				ArrayList aryList = new ArrayList(Directory.GetFiles(Application.StartupPath + "/content/game/latest/intro"));			

				// A second Add of a column with the same name would throw, so the column set is
				// emptied first and Load can run again.
				latestDataTable.Columns.Clear();
				// The one column is named after the table, because createDataTableStyle maps both
				// the table style and its column by that same name.
				latestDataTable.Columns.Add(new DataColumn(latestDataTable.TableName, typeof(string)));
				latestDataTable.DefaultView.AllowNew = false;//不允許加入新資料
				latestDataTable.DefaultView.AllowEdit = false;//不允許編輯內容
				latestDataTable.DefaultView.AllowDelete = false; //不允許刪除
				// Rows are cleared after the columns are rebuilt, so loading again lists each file
				// once rather than twice.
				latestDataTable.Clear();

				for (int i = 0; i < aryList.Count; i++)
				{
					// The path goes into column 0, which the double-click handlers read back to
					// build the detail file path.
					latestDataTable.Rows.Add(new object[] { (string) aryList[i]});
				}
				//設定資料來源
				latestDataGrid.DataSource = latestDataTable;
			}
			catch
			{
			}
			// The styles for both grids are applied at the end of this block, so if the hot folder
			// cannot be read neither grid gets its custom row style.
			try
			{
				ArrayList aryList = new ArrayList(Directory.GetFiles(Application.StartupPath + "/content/game/hot/intro"));		

				// Same steps as the latest block, applied to the hot intro folder.
				hotDataTable.Columns.Clear();
				hotDataTable.Columns.Add(new DataColumn(hotDataTable.TableName, typeof(string)));				
				hotDataTable.DefaultView.AllowNew = false;//不允許加入新資料
				hotDataTable.DefaultView.AllowEdit = false;//不允許編輯內容
				hotDataTable.DefaultView.AllowDelete = false; //不允許刪除
				hotDataTable.Clear();

				for (int i = 0; i < aryList.Count; i++)
				{
					hotDataTable.Rows.Add(new object[] { (string) aryList[i]});
				}
				//設定資料來源
				hotDataGrid.DataSource = hotDataTable;

				// The styles are keyed by table name, so they take effect on grids that were
				// already given their DataSource.
				createDataTableStyle(latestDataGrid, latestDataTable.TableName);
				createDataTableStyle(hotDataGrid, hotDataTable.TableName);
			}
			catch
			{
			}
			//初始化為不可顯示
			gamesPanel.Visible = false;
		}
		/// <summary>
		/// Builds a new single-column style for one grid, matched to its table by name. The cell is
		/// drawn by GameLatestDataCell for both grids.
		/// </summary>
		public void createDataTableStyle(DataGrid.GameDataGrid dataGrid, string tableName)
		{
			DataGridTableStyle dataTableStyle = new DataGridTableStyle();
			// DataGrid uses a table style only when MappingName equals the bound DataTable's
			// TableName.
			dataTableStyle.MappingName = tableName;
			dataTableStyle.HeaderBackColor = System.Drawing.Color.Black ;
			dataTableStyle.AllowSorting = false;
			dataTableStyle.RowHeadersVisible = false;
			dataTableStyle.HeaderForeColor = System.Drawing.Color.DarkSlateGray;
			// Rows are 53 pixels high and the column is 139 wide, which fits in the 160-pixel grid
			// width and leaves 21 pixels.
			dataTableStyle.PreferredRowHeight=53;
			dataTableStyle.AlternatingBackColor= System.Drawing.Color.White;
			dataTableStyle.BackColor = System.Drawing.Color.White;
			// With white text and a white selection colour on a white back colour, the default
			// text and selection highlight do not stand out.
			dataTableStyle.ForeColor = System.Drawing.Color.White ;
			dataTableStyle.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			dataTableStyle.SelectionBackColor = System.Drawing.Color.White;
			
			//設定表格樣式
			DataGrid.GameLatestDataCell latestDataCell = new DataGrid.GameLatestDataCell();
			// Matches the column name set in the load, which equals the table name.
			latestDataCell.MappingName=tableName;
			latestDataCell.HeaderText="";
			latestDataCell.Width=139;//一格的寬度
			latestDataCell.Alignment=System.Windows.Forms.HorizontalAlignment.Center;
			dataTableStyle.GridColumnStyles.Add(latestDataCell);
			//加入表格樣式
			dataGrid.TableStyles.Clear();		


			// TableStyles is emptied first, so a repeat call replaces the grid's style instead of
			// adding a second one with the same mapping name.
			dataGrid.TableStyles.Add(dataTableStyle);
		}
		//給定cool按鈕的事件
		private void shootingCoolButton_Click(object sender, System.EventArgs e)
		{
			// The seven category handlers differ only in this state string; keep the other three
			// steps the same when adding one.
			this.gamesPanel.state = "shooting";
			// gamesPanel is added to Controls after the background picture, so it starts below it
			// in z-order. Without BringToFront it would stay hidden even while Visible.
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}
		private void actionCoolButton_Click(object sender, System.EventArgs e)
		{
			this.gamesPanel.state = "action";
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}
		private void IQCoolButton_Click(object sender, System.EventArgs e)
		{
			this.gamesPanel.state = "IQ";
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}

		private void cardCoolButton_Click(object sender, System.EventArgs e)
		{
			this.gamesPanel.state = "card";
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}

		private void RPGCoolButton_Click(object sender, System.EventArgs e)
		{
			this.gamesPanel.state = "RPG";
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}

		private void adultCoolButton_Click(object sender, System.EventArgs e)
		{
			this.gamesPanel.state = "adult";
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}

		private void otherCoolButton_Click(object sender, System.EventArgs e)
		{
			this.gamesPanel.state = "other";
			this.gamesPanel.BringToFront();
			this.gamesPanel.hideGamInfoPanel();
			this.gamesPanel.Visible = true;
		}

		/// <summary>
		/// VisibleChanged fires on both show and hide, so the section always comes back with no
		/// game list or picture open.
		/// </summary>
		private void GameContentPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// Sending both panels back puts them behind the background picture as well as hiding
			// them.
			this.gamesPanel.SendToBack();
			this.gamesPanel.Visible = false;
			this.gameInfoPanel1.SendToBack();
			this.gameInfoPanel1.Visible = false;
		}

		private void latestDataGrid_Click(object sender, System.EventArgs e)
		{
			
		}

		private void hotDataGrid_Click(object sender, System.EventArgs e)
		{
			
		}

		private void latestDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			// A current row at or past the data row count has no file path behind it, so the
			// double-click does nothing.
			if (latestDataGrid.CurrentCell.RowNumber >= latestDataTable.Rows.Count)
				return;
			// Sorting is off in the table style and the view is unsorted, so grid row n is table
			// row n.
			string sourcePath =  latestDataTable.Rows[latestDataGrid.CurrentCell.RowNumber][0].ToString();
			// The leading backslash is kept: "...\latest\intro\a.jpg" gives "\a.jpg". So the
			// detail picture must have the same file name as its intro picture.
			string targetPath=sourcePath.Substring(sourcePath.LastIndexOf(Path.DirectorySeparatorChar));
			// setImage swallows a missing or unreadable file, and the panel is then shown with its
			// old or empty picture.
			this.gameInfoPanel1.setImage((Application.StartupPath + "/content/game/latest/detail") + targetPath);
			
			this.gameInfoPanel1.Visible = true;
			// Raising the panel puts it above gamesPanel when a category list is open.
			this.gameInfoPanel1.BringToFront();
		}

		private void hotDataGrid_DoubleClick(object sender, System.EventArgs e)
		{
			if (hotDataGrid.CurrentCell.RowNumber >= hotDataTable.Rows.Count)
				return;
			string sourcePath =  hotDataTable.Rows[hotDataGrid.CurrentCell.RowNumber][0].ToString();
			string targetPath=sourcePath.Substring(sourcePath.LastIndexOf(Path.DirectorySeparatorChar));
			// Same naming rule as the latest list, read from the hot detail folder.
			this.gameInfoPanel1.setImage((Application.StartupPath + "/content/game/hot/detail") + targetPath);
			
			this.gameInfoPanel1.Visible = true;
			this.gameInfoPanel1.BringToFront();
		}
		#endregion
	}


}
