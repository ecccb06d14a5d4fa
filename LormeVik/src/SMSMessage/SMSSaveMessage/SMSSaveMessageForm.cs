/*
 * Shows a borderless, draggable window that lists the saved SMS messages for the current mobile
 * number. A grid shows each message with its date, and a box below shows the full text of the
 * selected message. setUpDataGrid builds a DataTable from the date/message pairs that the panel
 * object decrypts from the per-number file, styles both columns with custom cells, and binds it;
 * setSMSMessageBoxPanelObj must come first, and loadImages must run before the first paint.
 * Double-click and Edit hand a message back to the panel and close the form; Delete removes the
 * pair from the file and the row from the table.
 */
#region System Namespaces
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Data;
#endregion

namespace LormeVik.SMSMessage.SMSSaveMessage

{
	public partial class SMSSaveMessageForm : System.Windows.Forms.Form
	{
        #region variables 
		/// <summary>
		/// Native calls used only by txtBoxMessageContent_MouseWheel to move the text box's scroll
		/// thumb and scroll its lines.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int SetScrollPos(
		    IntPtr hWnd, int nBar, int nPos, bool bRedraw);
		[DllImport("user32.dll")]  
		private static extern int SendMessage(
			IntPtr hWnd, int wMsg, int wParam, int lParam);
		private const int EM_LINESCROLL = 0xB6;

		/// <summary>
		/// The saved-message file sits in the user folder and carries Global.mobileNo in its name,
		/// so each mobile number reads and writes its own file.
		/// </summary>
		private string strSMSMessageDir = Application.StartupPath + @"\user";
		private string strSaveSMSPath = Application.StartupPath + @"\user\" + Global.mobileNo + "SMSSaveMessage.dat";
		
		/// <summary>
		/// Drag state: the screen position of the mouse and of the form at the last step, updated
		/// on every move while the left button is held.
		/// </summary>
		private System.Drawing.Point ptMouseCurrentPos;
		private System.Drawing.Point ptMouseNewPos;
		private System.Drawing.Point ptFormPos;
		private System.Drawing.Point ptFormNewPos;
		
		/// <summary>
		/// Both column styles are kept so setHighLightBarPosition can hand them the selected rows
		/// for drawing the highlight.
		/// </summary>
		private DataGridSMSSaveMessageCell objDateCell;
		private DataGridSMSSaveMessageCell objSMSSaveMessageCell;
		private DataColumn objDate;
		private DataColumn objSMSSaveMessage;
		private SMSMessageBoxPanel objSMSMessageBoxPanel;

		private bool boolMouseDown = false;
		private System.Drawing.Bitmap bitmapBgPicture;
		private System.Drawing.Image imgCloseBtn;
		private System.Drawing.Image imgCloseMouseOverBtn;
		private System.Drawing.Image imgCloseMouseDownBtn;
		
		/// <summary>
		/// Count of rows loaded into the table; it bounds getSelectedRows and the scroll
		/// calculations and is decremented on delete.
		/// </summary>
		private int intNumOfRow = 0;
		/// <summary>
		/// Number of grid rows visible at once, used to derive the custom scroll bar's maximum and
		/// its bottom limit.
		/// </summary>
		private int intRowsDisplay = 6;
		
		private System.Windows.Forms.PictureBox picBoxSMSSaveMessageBg;
		private System.Windows.Forms.PictureBox picBoxCloseBtn;
		private System.Windows.Forms.PictureBox picBoxContentHeader;
		private System.Windows.Forms.PictureBox picBoxDateHeader;
		private System.Windows.Forms.PictureBox picBoxSMSHeader;
        private System.Windows.Forms.DataGridTableStyle objTableStyle;
		private System.Windows.Forms.Label labelContentHeader;
		private System.Windows.Forms.Label labelDateHeader;
		private System.Windows.Forms.Label labelSMSMessageHeader;
		private System.Windows.Forms.TextBox txtBoxMessageContent;
		private System.Windows.Forms.ContextMenu objContextMenu;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem deleteMenuItem;

		private DataTable objSaveMessageDataTable;
		private MyDataGrid objSaveMessageDataGrid;
		private LormeVik.SMSMessage.SMSSaveMessage.SMSScrollBar.CoolScrollBar objCoolScrollBar;
        
        private ArrayList objSelectedRowList = new ArrayList();

		private System.ComponentModel.Container components = null;
        #endregion
		
		public SMSSaveMessageForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent() ;

			// set form icon
			Icon = new Icon( GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

			// With UserPaint and AllPaintingInWmPaint the form draws itself in OnPaint, and
			// ResizeRedraw repaints all of it after a size change.
			SetStyle(ControlStyles.ResizeRedraw|ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint, true);
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}  

			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SMSSaveMessageForm));
			this.picBoxSMSSaveMessageBg = new System.Windows.Forms.PictureBox();
			this.picBoxCloseBtn = new System.Windows.Forms.PictureBox();
			this.objSaveMessageDataGrid = new MyDataGrid();
			this.picBoxContentHeader = new System.Windows.Forms.PictureBox();
			this.labelContentHeader = new System.Windows.Forms.Label();
			this.txtBoxMessageContent = new System.Windows.Forms.TextBox();
			this.picBoxDateHeader = new System.Windows.Forms.PictureBox();
			this.picBoxSMSHeader = new System.Windows.Forms.PictureBox();
			this.objCoolScrollBar = new LormeVik.SMSMessage.SMSSaveMessage.SMSScrollBar.CoolScrollBar();
			this.labelDateHeader = new System.Windows.Forms.Label();
			this.labelSMSMessageHeader = new System.Windows.Forms.Label();
			this.objContextMenu = new System.Windows.Forms.ContextMenu();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this.objSaveMessageDataGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// picBoxSMSSaveMessageBg
			// 
			this.picBoxSMSSaveMessageBg.Location = new System.Drawing.Point(0, 0);
			this.picBoxSMSSaveMessageBg.Name = "picBoxSMSSaveMessageBg";
			this.picBoxSMSSaveMessageBg.Size = new System.Drawing.Size(474, 357);
			this.picBoxSMSSaveMessageBg.TabIndex = 0;
			this.picBoxSMSSaveMessageBg.TabStop = false;
			this.picBoxSMSSaveMessageBg.Visible = false;
			// 
			// picBoxCloseBtn
			// 
			this.picBoxCloseBtn.Image = ((System.Drawing.Image)(resources.GetObject("picBoxCloseBtn.Image")));
			this.picBoxCloseBtn.Location = new System.Drawing.Point(456, 5);
			this.picBoxCloseBtn.Name = "picBoxCloseBtn";
			this.picBoxCloseBtn.Size = new System.Drawing.Size(15, 15);
			this.picBoxCloseBtn.TabIndex = 1;
			this.picBoxCloseBtn.TabStop = false;
			this.picBoxCloseBtn.Click += new System.EventHandler(this.picBoxCloseBtn_Click);
			// 
			// objSaveMessageDataGrid
			// 
			this.objSaveMessageDataGrid.AlternatingBackColor = System.Drawing.Color.Black;
			this.objSaveMessageDataGrid.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.objSaveMessageDataGrid.BackColor = System.Drawing.Color.Black;
			this.objSaveMessageDataGrid.BackgroundColor = System.Drawing.Color.Black;
			this.objSaveMessageDataGrid.CaptionVisible = false;
			this.objSaveMessageDataGrid.DataMember = "";
			this.objSaveMessageDataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.objSaveMessageDataGrid.Location = new System.Drawing.Point(26, 56);
			this.objSaveMessageDataGrid.Name = "objSaveMessageDataGrid";
			this.objSaveMessageDataGrid.ReadOnly = true;
			this.objSaveMessageDataGrid.Size = new System.Drawing.Size(408, 135);
			this.objSaveMessageDataGrid.TabIndex = 2;
			// 
			// picBoxContentHeader
			// 
			this.picBoxContentHeader.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.picBoxContentHeader.Image = ((System.Drawing.Image)(resources.GetObject("picBoxContentHeader.Image")));
			this.picBoxContentHeader.Location = new System.Drawing.Point(26, 197);
			this.picBoxContentHeader.Name = "picBoxContentHeader";
			this.picBoxContentHeader.Size = new System.Drawing.Size(422, 36);
			this.picBoxContentHeader.TabIndex = 12;
			this.picBoxContentHeader.TabStop = false;
			// 
			// labelContentHeader
			// 
			this.labelContentHeader.Image = ((System.Drawing.Image)(resources.GetObject("labelContentHeader.Image")));
			this.labelContentHeader.Location = new System.Drawing.Point(65, 200);
			this.labelContentHeader.Name = "labelContentHeader";
			this.labelContentHeader.Size = new System.Drawing.Size(43, 29);
			this.labelContentHeader.TabIndex = 13;
			// 
			// txtBoxMessageContent
			// 
			this.txtBoxMessageContent.BackColor = System.Drawing.Color.Black;
			this.txtBoxMessageContent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBoxMessageContent.ForeColor = System.Drawing.Color.White;
			this.txtBoxMessageContent.Location = new System.Drawing.Point(27, 234);
			this.txtBoxMessageContent.Multiline = true;
			this.txtBoxMessageContent.Name = "txtBoxMessageContent";
			this.txtBoxMessageContent.ReadOnly = true;
			this.txtBoxMessageContent.Size = new System.Drawing.Size(422, 64);
			this.txtBoxMessageContent.TabIndex = 14;
			this.txtBoxMessageContent.Text = "";
			// 
			// picBoxDateHeader
			// 
			this.picBoxDateHeader.Image = ((System.Drawing.Image)(resources.GetObject("picBoxDateHeader.Image")));
			this.picBoxDateHeader.Location = new System.Drawing.Point(25, 20);
			this.picBoxDateHeader.Name = "picBoxDateHeader";
			this.picBoxDateHeader.Size = new System.Drawing.Size(110, 33);
			this.picBoxDateHeader.TabIndex = 15;
			this.picBoxDateHeader.TabStop = false;
			// 
			// picBoxSMSHeader
			// 
			this.picBoxSMSHeader.Image = ((System.Drawing.Image)(resources.GetObject("picBoxSMSHeader.Image")));
			this.picBoxSMSHeader.Location = new System.Drawing.Point(136, 20);
			this.picBoxSMSHeader.Name = "picBoxSMSHeader";
			this.picBoxSMSHeader.Size = new System.Drawing.Size(315, 33);
			this.picBoxSMSHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picBoxSMSHeader.TabIndex = 16;
			this.picBoxSMSHeader.TabStop = false;
			// 
			// objCoolScrollBar
			// 
			this.objCoolScrollBar.LargeChange = 10;
			this.objCoolScrollBar.Location = new System.Drawing.Point(436, 56);
			this.objCoolScrollBar.Maximum = 100;
			this.objCoolScrollBar.Minimum = 0;
			this.objCoolScrollBar.Name = "objCoolScrollBar";
			this.objCoolScrollBar.Orientation = LormeVik.SMSMessage.SMSSaveMessage.SMSScrollBar.CoolScrollBar.OrientationMode.VERTICAL;
			this.objCoolScrollBar.Size = new System.Drawing.Size(12, 136);
			this.objCoolScrollBar.SmallChange = 1;
			this.objCoolScrollBar.TabIndex = 17;
			this.objCoolScrollBar.Value = 0;
			// 
			// labelDateHeader
			// 
			this.labelDateHeader.Image = ((System.Drawing.Image)(resources.GetObject("labelDateHeader.Image")));
			this.labelDateHeader.Location = new System.Drawing.Point(64, 20);
			this.labelDateHeader.Name = "labelDateHeader";
			this.labelDateHeader.Size = new System.Drawing.Size(37, 33);
			this.labelDateHeader.TabIndex = 18;
			// 
			// labelSMSMessageHeader
			// 
			this.labelSMSMessageHeader.Image = ((System.Drawing.Image)(resources.GetObject("labelSMSMessageHeader.Image")));
			this.labelSMSMessageHeader.Location = new System.Drawing.Point(259, 19);
			this.labelSMSMessageHeader.Name = "labelSMSMessageHeader";
			this.labelSMSMessageHeader.Size = new System.Drawing.Size(37, 32);
			this.labelSMSMessageHeader.TabIndex = 19;
			// 
			// objContextMenu
			// 
			this.objContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							this.editMenuItem,
																							this.deleteMenuItem});
			// 
			// editMenuItem
			// 
			this.editMenuItem.Index = 0;
			this.editMenuItem.Text = Global.Text_Edit;
			this.editMenuItem.Click += new System.EventHandler(this.editMenuItem_Click);
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Index = 1;
			this.deleteMenuItem.Text = Global.Text_Delete;
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// SMSSaveMessageForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(474, 357);
			this.Controls.Add(this.labelSMSMessageHeader);
			this.Controls.Add(this.labelDateHeader);
			this.Controls.Add(this.objCoolScrollBar);
			this.Controls.Add(this.txtBoxMessageContent);
			this.Controls.Add(this.picBoxSMSHeader);
			this.Controls.Add(this.picBoxDateHeader);
			this.Controls.Add(this.labelContentHeader);
			this.Controls.Add(this.picBoxContentHeader);
			this.Controls.Add(this.objSaveMessageDataGrid);
			this.Controls.Add(this.picBoxCloseBtn);
			this.Controls.Add(this.picBoxSMSSaveMessageBg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SMSSaveMessageForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Global.Text_CoOL;
			this.TransparencyKey = System.Drawing.Color.LightGray;
			this.Load += new System.EventHandler(this.SMSSaveMessageForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.objSaveMessageDataGrid)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Red pixels in the background become transparent, so the LightGray form colour shows
		/// through there; LightGray is also the TransparencyKey, so those areas become see-through
		/// and give the window its shape.
		/// </summary>
		private void loadImages() {
			bitmapBgPicture = new Bitmap(Image.FromStream( GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.SMSMessage.SMSHistoryImages.SMSHistoryBg.png") ));
			bitmapBgPicture.MakeTransparent(Color.Red);
			imgCloseMouseOverBtn = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.closeMouseOverBtn.bmp"));
			imgCloseBtn = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.closeBtn.bmp"));
			imgCloseMouseDownBtn = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.closeMouseDownBtn.bmp"));
		}

		/// <summary>
		/// Wires dragging, close-button image swaps, grid selection and scrolling, the context menu
		/// and text-box wheel scrolling.
		/// </summary>
		private void loadEventHandlers() {
			MouseDown += new MouseEventHandler(SMSSaveMessageForm_MouseDown);
			MouseUp += new MouseEventHandler(SMSSaveMessageForm_MouseUp);
			MouseMove += new MouseEventHandler(SMSSaveMessageForm_MouseMove);
			picBoxCloseBtn.MouseMove += new MouseEventHandler(this.picBoxCloseBtn_MouseMove);
			picBoxCloseBtn.MouseLeave += new EventHandler(this.picBoxCloseBtn_MouseLeave);
			picBoxCloseBtn.MouseDown += new MouseEventHandler(this.picBoxCloseBtn_MouseDown);
			objSaveMessageDataGrid.MouseUp += new MouseEventHandler(this.objSaveMessageDataGrid_MouseUp);
			objSaveMessageDataGrid.DoubleClick+=new EventHandler(this.objSaveMessageDataGrid_DoubleClick);
			objSaveMessageDataGrid.MouseWheel+=new MouseEventHandler(this.objSaveMessageDataGrid_MouseWheel);
			objSaveMessageDataGrid.KeyUp+=new KeyEventHandler(this.objSaveMessageDataGrid_KeyUp);
			objSaveMessageDataGrid.MouseDown+=new MouseEventHandler(this.objSaveMessageDataGrid_MouseDown);
			txtBoxMessageContent.MouseWheel+=new MouseEventHandler(this.txtBoxMessageContent_MouseWheel);
		}
		#region Method
		public void setAllInvisible()
		{
			picBoxSMSSaveMessageBg.Visible = false;
			picBoxCloseBtn.Visible = false;
			objSaveMessageDataGrid.Visible = false;
			picBoxContentHeader.Visible = false;
			labelContentHeader.Visible = false;
			txtBoxMessageContent.Visible = false;
			picBoxDateHeader.Visible = false;
			picBoxSMSHeader.Visible = false;
			objCoolScrollBar.Visible = false;
		}
		
		public void setAllVisible()
		{
			picBoxCloseBtn.Visible = true;
			picBoxContentHeader.Visible = true;
			labelContentHeader.Visible = true;
			txtBoxMessageContent.Visible = true;
			picBoxDateHeader.Visible = true;
			picBoxSMSHeader.Visible = true;
			objSaveMessageDataGrid.Visible = true;
			objCoolScrollBar.Visible = true;
		}
		
		/// <summary>
		/// Draws only the background bitmap and does not call the base method; bitmapBgPicture must
		/// already be loaded.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage( bitmapBgPicture, 0, 0);	
		}	
		
		private void SMSSaveMessageForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				boolMouseDown = true;
				ptMouseCurrentPos = Control.MousePosition;
				ptFormPos = Location;
			}
		}

		private void SMSSaveMessageForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				boolMouseDown = false;
			}
		}

		private void SMSSaveMessageForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(boolMouseDown) {
				ptMouseNewPos = Control.MousePosition;
				// Moves the form by the mouse's movement since the last event; for example, mouse
				// (100,100)→(110,95) with the form at (50,50) gives (60,45). The bases are then
				// reset so the next step is relative again.
				ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
				ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
				Location = ptFormNewPos;
				ptFormPos = ptFormNewPos;
				ptMouseCurrentPos = ptMouseNewPos;
			}
		}

		private void picBoxCloseBtn_Click(object sender, System.EventArgs e) {
			// Disposing the form closes it without any further handling of the list.
			Dispose();
		}

		private void picBoxCloseBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			picBoxCloseBtn.Image = imgCloseMouseOverBtn;
		}

		private void picBoxCloseBtn_MouseLeave(object sender, System.EventArgs e) {
			picBoxCloseBtn.Image = imgCloseBtn;
		}

		private void picBoxCloseBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			picBoxCloseBtn.Image = imgCloseMouseDownBtn;
		}
		
		public void setSMSMessageBoxPanelObj( SMSMessageBoxPanel objSMSMessageBoxPanel) {
			this.objSMSMessageBoxPanel = objSMSMessageBoxPanel;
		}
		
		/// <summary>
		/// Checks every loaded row index from 0 to intNumOfRow-1 and returns the selected ones in
		/// ascending order; with nothing selected the list is empty.
		/// </summary>
		public ArrayList getSelectedRows() {
			ArrayList rowList = new ArrayList();
			for (int i=0; i<intNumOfRow; i++) {
				if (objSaveMessageDataGrid.IsSelected(i)) 
					rowList.Add(i);
			}
			return rowList;
		}

		public void setHighLightBarPosition() {
			objSelectedRowList = getSelectedRows();
			if (objSelectedRowList.Count > 0) {
				// The custom cells get the selection so they can paint it; Refresh then repaints
				// the grid, and column 1 of the current row (the message) fills the text box.
				objDateCell.setSelectedRow(objSelectedRowList);
				objSMSSaveMessageCell.setSelectedRow(objSelectedRowList);
				objSaveMessageDataGrid.Refresh();
				txtBoxMessageContent.Text = objSaveMessageDataGrid[objSaveMessageDataGrid.CurrentRowIndex, 1].ToString();
			}
		}

		/// <summary>
		/// Builds year-MM-dd, then three spaces, then HH:mm, with each part after the year padded
		/// to two digits by correctTimeFormat.
		/// </summary>
		public string dateFormat(DateTime objDate) {
			String tempDate = string.Empty;
			tempDate = objDate.Year.ToString();
			tempDate += "-";
			tempDate += correctTimeFormat(objDate.Month);
			tempDate += "-";
			tempDate += correctTimeFormat(objDate.Day);
			tempDate += "   ";
			tempDate += correctTimeFormat(objDate.Hour);
			tempDate += ":";
			tempDate += correctTimeFormat(objDate.Minute);
			return tempDate;	
		}

		public string correctTimeFormat( int time) {
			string newTime = time.ToString();
			// Adds a leading zero below 10: 7 becomes "07", while 12 stays "12".
			if (time < 10) {
				newTime = "0" + time.ToString();
			}
			return newTime;
		}
		
		/// <summary>
		/// Order matters: a fresh table and style are created, the grid is unbound, then rows are
		/// filled and column styles added before rebinding. Any exception is swallowed, leaving the
		/// grid unbound.
		/// </summary>
		public void setUpDataGrid() {
			try {
				initDataGrid();
				objSaveMessageDataGrid.DataSource = null;
				createDataSet();
				createDataTableStyle();
				objSaveMessageDataGrid.DataSource = objSaveMessageDataTable;
			}
			catch {
			}
		}
		
		public void initDataGrid() {
			// creates a new DataTable instance:
			objSaveMessageDataTable = new DataTable("SMSSaveMessageTable" );

			// creates two DataColumn objects:
			objDate = new DataColumn("Date", typeof(System.String ));
			objSMSSaveMessage = new DataColumn("SMSSaveMessage", typeof(System.String ));

			// adds the two columns to the DataTableinstance:
			objSaveMessageDataTable.Columns.Add(objDate);
			objSaveMessageDataTable.Columns.Add(objSMSSaveMessage);

			// creates a TableStyle object and sets its MappingName
			// to the DataTable instance name:
			objTableStyle = new DataGridTableStyle();
			// The grid applies a table style only when MappingName matches the bound table's name.
			objTableStyle.MappingName = objSaveMessageDataTable.TableName;
			
			objSaveMessageDataGrid.BorderStyle = BorderStyle.None;
			objSaveMessageDataGrid.ColumnHeadersVisible = false;
			// Stops the grid from offering an empty new-row line.
			objSaveMessageDataTable.DefaultView.AllowNew = false;
		}

		public void createDataSet() {
			try {
				// The decrypted list alternates entries: index 2n is the date string and 2n+1 the
				// message text of row n.
				ArrayList decryptMsgList = objSMSMessageBoxPanel.decryptData(strSaveSMSPath);
				if (decryptMsgList == null) {
					return;
				}
				for (int i = 0; i < decryptMsgList.Count; i=i+2) {
					DataRow objDataRow = objSaveMessageDataTable.NewRow();
					// A parse failure jumps to the catch, which stops loading; rows added before
					// it stay in the table.
					string tempDate = dateFormat(DateTime.Parse(decryptMsgList[i].ToString()));
					string tempMessageContent = string.Empty;
					//Convert the line break marker in the messageContent back to "\r\n"
					byte[] tempByte = {0x23,0x1C,0x23};
					// The stored text holds a three-byte marker wherever a line break was; each
					// one is turned back into "\r\n".
					int index = decryptMsgList[i + 1].ToString().IndexOf(System.Text.Encoding.ASCII.GetString(tempByte));
					if(index!=-1)
					{
						string receiveMessageContent = decryptMsgList[i + 1].ToString().Replace(System.Text.Encoding.ASCII.GetString(tempByte), "\r\n");
						while(true)
						{
							// Replace swaps every occurrence, and the loop then repeats until
							// IndexOf finds none left.
							index = receiveMessageContent.IndexOf(System.Text.Encoding.ASCII.GetString(tempByte));
							if(index == -1)
							{
								break;
							}
							else
							{
								receiveMessageContent= receiveMessageContent.Replace( System.Text.Encoding.ASCII.GetString(tempByte), "\r\n");
							}
						}
						tempMessageContent = receiveMessageContent;
					}
					else
					{
						tempMessageContent = decryptMsgList[i + 1].ToString();
					}
						
					objDataRow["Date"] = tempDate;
					objDataRow["SMSSaveMessage"] = tempMessageContent;
					objSaveMessageDataTable.Rows.Add(objDataRow);
					intNumOfRow++;
				}
			}
			catch (Exception ex) {
				Console.WriteLine(ex.ToString());
			}
		}
		
		public void createDataTableStyle() {
			objDateCell = new DataGridSMSSaveMessageCell();
			objDateCell.MappingName = "Date";
			objDateCell.Alignment = HorizontalAlignment.Center;
			objDateCell.alignmentSetting = StringAlignment.Center;
			objDateCell.ReadOnly = true;
			// Widths 110 and 298 add up to the grid's 408-pixel width, so the two columns fill it
			// exactly.
			objDateCell.Width = 110;
			objTableStyle.GridColumnStyles.Add(objDateCell);
			
			objSMSSaveMessageCell = new DataGridSMSSaveMessageCell();
			objSMSSaveMessageCell.MappingName = "SMSSaveMessage";
			objSMSSaveMessageCell.ReadOnly = true;
			objSMSSaveMessageCell.Width = 298;
			objTableStyle.GridColumnStyles.Add(objSMSSaveMessageCell);
			
			objTableStyle.HeaderBackColor = Color.Blue;
			objTableStyle.AllowSorting = true;
			objTableStyle.RowHeadersVisible = false;
			objTableStyle.AlternatingBackColor = Color.Black;
			objTableStyle.BackColor = Color.Black;
			objTableStyle.ForeColor = Color.White;
			objTableStyle.GridLineColor = Color.Gray;
			objTableStyle.SelectionBackColor = Color.FromArgb(100,100,100);
			objSaveMessageDataGrid.TableStyles.Add(objTableStyle);
		}
		#endregion
		#region Method of eventHandler
		/// <summary>
		/// Selection changes with a left click, so the highlight and text box update on button
		/// release.
		/// </summary>
		private void objSaveMessageDataGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				setHighLightBarPosition();
			}
		}
		private void objSaveMessageDataGrid_DoubleClick(object sender, EventArgs e)
		{
			if (objSaveMessageDataTable == null || objSaveMessageDataTable.Rows.Count == 0) {
				return;
			}
			objSMSMessageBoxPanel.SaveNewMessage = true;
			// Hands the message text in column 1 of the current cell's row to the panel as a new
			// message, then closes this form.
			objSMSMessageBoxPanel.setMessageText(objSaveMessageDataGrid[objSaveMessageDataGrid.CurrentCell.RowNumber,1].ToString());
			Dispose();
		}
		
		private void objSaveMessageDataGrid_MouseWheel(object sender, MouseEventArgs e) {
			if (e.Delta > 0) {
				// At the top, the scroll bar first gets a call with Minimum+1 before it is synced
				// to the grid's own vertical scroll value.
				if (objCoolScrollBar.Value == 0) {
						objCoolScrollBar.scrollUp(objCoolScrollBar.Minimum + 1);
				}
				objCoolScrollBar.scrollUp(objSaveMessageDataGrid.getVerScrollBar().Value);
			}
			else {
				// The bottom position is intNumOfRow - intRowsDisplay; for example, 10 rows with 6
				// visible gives 4.
				if (objCoolScrollBar.Value == intNumOfRow - intRowsDisplay) {
					objCoolScrollBar.scrollDown(objCoolScrollBar.Maximum - 1);
				}
				objCoolScrollBar.scrollDown(objSaveMessageDataGrid.getVerScrollBar().Value);
			}
  		}
		
		private void objSaveMessageDataGrid_KeyUp(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Up) {
				// Arrow keys move the current row without selecting it, so the row is selected
				// here before the highlight is refreshed.
				objSaveMessageDataGrid.Select(objSaveMessageDataGrid.CurrentRowIndex);
				setHighLightBarPosition();
				if (objSaveMessageDataGrid.CurrentRowIndex == 0) {
					objCoolScrollBar.scrollUp(objCoolScrollBar.Minimum + 1);
					}
				objCoolScrollBar.scrollUp(objSaveMessageDataGrid.getVerScrollBar().Value);
			}
			else if (e.KeyCode == Keys.Down) {
				objSaveMessageDataGrid.Select(objSaveMessageDataGrid.CurrentRowIndex);
				setHighLightBarPosition();
				// At the last row the scroll bar gets a call with Maximum-1 before syncing to the
				// grid's value.
				if (objSaveMessageDataGrid.CurrentRowIndex == intNumOfRow - 1) {
					objCoolScrollBar.scrollDown(objCoolScrollBar.Maximum - 1);
				}
				objCoolScrollBar.scrollDown(objSaveMessageDataGrid.getVerScrollBar().Value);
			}
		}
		
		private void objSaveMessageDataGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The mouse position is relative to the grid, so the grid's location is added to
				// place the menu in this form's coordinates.
				objContextMenu.Show(this, new Point(e.X + objSaveMessageDataGrid.Location.X, e.Y + objSaveMessageDataGrid.Location.Y));
			}	
		}
		
		public void refreshScrollBar() {
			objCoolScrollBar.Height = objSaveMessageDataGrid.Height;
			// Reduces the maximum so the last position still shows a full page; a grid maximum of
			// 20 with 6 rows displayed gives 20 - 5 = 15.
			if (intRowsDisplay < objSaveMessageDataGrid.getVerScrollBar().Maximum) {
				objCoolScrollBar.Maximum = objSaveMessageDataGrid.getVerScrollBar().Maximum - (intRowsDisplay - 1);
			}
			else {
				objCoolScrollBar.Maximum = objSaveMessageDataGrid.getVerScrollBar().Maximum;
			}
			objCoolScrollBar.Minimum = objSaveMessageDataGrid.getVerScrollBar().Minimum;
			objCoolScrollBar.LargeChange = objSaveMessageDataGrid.getVerScrollBar().LargeChange;
			objCoolScrollBar.SmallChange = objSaveMessageDataGrid.getVerScrollBar().SmallChange;
			// The scroll bar gets the grid, the page size and the row count, and focus returns to
			// the grid so keys and the wheel reach it.
			objCoolScrollBar.setDataGrid(objSaveMessageDataGrid);
			objCoolScrollBar.setRowsDisplay(intRowsDisplay);
			objCoolScrollBar.setTotalNumOfRow(intNumOfRow);
			objSaveMessageDataGrid.Focus();
		}
		
		private void editMenuItem_Click(object sender, System.EventArgs e)
		{			
			try
			{
				ArrayList rowsList = getSelectedRows();
				if (rowsList == null) {
					return;
				}
				// Edits the last selected row; row n maps to list index 2n, which is checked
				// against the decrypted list before use.
				int rowNo = int.Parse(rowsList[rowsList.Count - 1].ToString());
				bool boolMessageExist = false;
				ArrayList decryptMsgList = objSMSMessageBoxPanel.decryptDataWithConnectionHandling(strSaveSMSPath,out boolMessageExist);
				if (decryptMsgList == null) {
					return;
				}
				if (rowNo*2 >= decryptMsgList.Count) {
					return;
				}
				// The panel receives the list index of the row's date entry and switches to edit
				// mode before the form closes.
				objSMSMessageBoxPanel.RowNo = rowNo * 2;
				objSMSMessageBoxPanel.EditMode = true;
				objSMSMessageBoxPanel.setMessageText( objSaveMessageDataGrid[rowNo,1].ToString());
				Dispose();
			}
			catch 
			{
			}
		}
		
		private void deleteMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				int rowNum = 0;
				ArrayList rowsList = getSelectedRows();
				if (rowsList == null) {
					return;
				}
				// Deletes only the first selected row; an empty selection throws, and the catch
				// below ignores it.
				rowNum = int.Parse(rowsList[0].ToString());
			
				// The file is updated first using list index 2n; the table row at index n is
				// removed afterwards, keeping the two in the same order.
				deleteRecordFromList(rowNum*2);
				deleteRowInDataGrid(rowNum);
				txtBoxMessageContent.Text = string.Empty;
                txtBoxMessageContent.Refresh();
                objSaveMessageDataGrid.Refresh();
			}
			catch
			{
			}
		}
		
		private void deleteRecordFromList(int rowNo)
		{
			try
			{
                ArrayList decryptMsgList = objSMSMessageBoxPanel.decryptData(strSaveSMSPath);
                if (decryptMsgList == null) {
					return;
				}
				if (rowNo >= decryptMsgList.Count) {
					return;
				}
				// Removing at the same index twice drops the date and then the message that moved
				// down into its place; for example, row 3 removes indices 6 and 7.
				decryptMsgList.RemoveAt(rowNo);
                decryptMsgList.RemoveAt(rowNo);
				// Writes the shortened list back to the same file.
				objSMSMessageBoxPanel.encryptData(strSaveSMSPath, decryptMsgList);
			}
			catch
			{
			}
		}
		
		private void deleteRowInDataGrid(int rowNum)
		{
			try
			{
			  // Committing first makes the row Unchanged, so Delete marks it Deleted and the
			  // second AcceptChanges removes it, keeping row indices in step with the list.
			  objSaveMessageDataTable.AcceptChanges();
              DataRowCollection mycoll = objSaveMessageDataTable.Rows;
              mycoll[rowNum].Delete();
              objSaveMessageDataTable.AcceptChanges(); 

				if (intNumOfRow > 0) 
				{
					intNumOfRow--;
				}
			}
			catch
			{
			}
		}
		
		private void txtBoxMessageContent_MouseWheel(object sender, MouseEventArgs e)
		{

			try
			{
				if (e.Delta > 0) {
					// The wheel direction picks -1 or +1; EM_LINESCROLL scrolls the text
					// vertically by that many lines and SetScrollPos moves the thumb to match.
					SetScrollPos (txtBoxMessageContent.Handle, 1, -1, true); 
					SendMessage (txtBoxMessageContent.Handle, EM_LINESCROLL, 0, -1); 
				}
				else {		
					SetScrollPos (txtBoxMessageContent.Handle, 1, 1, true); 
					SendMessage (txtBoxMessageContent.Handle, EM_LINESCROLL, 0, 1); 
				}
			}
			catch
			{
			}
			
		}
		#endregion

		/// <summary>
		/// Catch user's log off/ shut down event
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			try
			{
				const int WM_QUERYENDSESSION = 0x0011;
				// When the session is ending (log off or shutdown), the whole process exits at
				// once instead of waiting for normal form closing.
				if(m.Msg == WM_QUERYENDSESSION) 
				{
					Environment.Exit(0);
				}
			}
			catch(Exception ex) 
			{
				if(Global.Debug > 0) 
				{
					// Errors are shown only when Global.Debug is above zero; otherwise they are
					// ignored.
					MessageBox.Show("WndProc: " + ex.ToString());
				}
			}
			finally 
			{			
				// Running the base handler in finally still gives every other message default
				// processing, even after an exception.
				base.WndProc (ref m);
			}
		}

	}
}
