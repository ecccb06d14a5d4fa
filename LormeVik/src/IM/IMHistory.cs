/*
 * Shows the saved message history with one contact and lets the user search, copy, export, clear
 * it or reply by SMS. IMChatAppend reads this contact's raw block from Global.imAdmin.mesgSL,
 * mesgBlockToMesg turns its delimited records into HTML paragraphs, and the HtmlRichTextBox
 * renders them. The window paints its own frame in OnPaint from eight bitmaps filled by
 * loadImages, can be dragged with the left mouse button once loadEventHandlers has attached the
 * mouse handlers, and writes its size and position to the ini file under keys ending in
 * Global.mobileNo. Clearing rewrites the whole encrypted message file. Closing stores the
 * save-history choice in the address book data and unregisters the form from
 * openedIMHistoryDialog.
 */
#region using directives
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using LormeVik.Library;
using LormeVik.IM.Library;
using LormeVik.DIYDialog;
using LormeVik.Library.CoolButton;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
#endregion

namespace LormeVik.IM
{
	/// <summary>
	/// Summary description for IMHistory.
	/// </summary>
	public partial class IMHistory : System.Windows.Forms.Form
	{
		public struct MESSAGE
		{
			public string mobileNo;
			public string receiveTime;
			public string deliverTime;
			public string firstline;
			public string content;
		}

		#region Window UI variables
		/// <summary>
		/// Frame pieces filled by loadImages and drawn by OnPaint: corners at natural size, edges
		/// stretched between them. They stay null until loadImages runs, and OnPaint then fails
		/// inside its catch.
		/// </summary>
		Bitmap bitmapTopLeftBgPicture = null;           // top left backgroud picture
		Bitmap bitmapTopRightBgPicture = null;			// top right background picture
		Bitmap bitmapDownLeftBgPicture = null;			// down left backgroud picture
		Bitmap bitmapDownRightBgPicture = null;			// down right background picture
		Bitmap bitmapLeftBgPicture = null;				// left border background picture
		Bitmap bitmapRightBgPicture = null;				// right backgroup picture
		Bitmap bitmapTopBgPicture = null;				// top background picture
		Bitmap bitmapDownBgPicture = null;				// down background picture			
		/// <summary>
		/// Drag state: MouseDown records the cursor and form positions in screen coordinates,
		/// MouseMove moves the form by the cursor delta and advances both, and MouseUp ends the
		/// drag.
		/// </summary>
		Point ptMouseCurrentPos = new Point();			// mouse current position
		Point ptMouseNewPos = new Point();				// mouse new position
		Point ptFormPos = new Point();					// form current position
		Point ptFormNewPos = new Point();				// form new position
		bool boolMouseDown = false;						// indicate the mouse status
		#endregion

		/// <summary>
		/// Key of this contact in mesgSL, imForms and openedIMHistoryDialog. Event handler
		/// parameters named sender hide this field, so handlers reach it through this.sender.
		/// </summary>
		private string				sender;
		/// <summary>
		/// imageTimer_Tick passes its Height, cut to an int, to UpdateObjects.
		/// </summary>
		private SizeF				sizeofText;
		/// <summary>
		/// IMChatAppend passes the negation of this flag as the second argument of AddHTML.
		/// </summary>
		private	bool				showAnimatedImage = false;
		/// <summary>
		/// Undecoded block for this contact as held in mesgSL. btnClear_Click empties it and
		/// btnSave_Click writes it back into mesgSL before the file is rewritten.
		/// </summary>
		private string				rawMessage;

		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.CheckBox checkBoxSaveHistory;
		private System.Windows.Forms.Timer imageTimer;
		private HtmlRichTextBox richTextBox1;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox1;
		private CoolButton closeBtn;
		private CoolButton minBtn;
		private CoolButton maxBtn;
		private PictureBox picBoxSaveHistory;
		private CoolButton btnSMS;
		private CoolButton btnFind;
		private CoolButton btnClear;
		private CoolButton btnCopy;
		private CoolButton btnExport;
		private System.Windows.Forms.DataGrid dataGridHistory;
		private LormeVik.AddressBook.Data.AddrBookData addrBookData;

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IMHistory));
			this.labelInfo = new System.Windows.Forms.Label();
			this.richTextBox1 = new LormeVik.IM.Library.HtmlRichTextBox();
			this.imageTimer = new System.Windows.Forms.Timer(this.components);
			this.checkBoxSaveHistory = new System.Windows.Forms.CheckBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.closeBtn = new CoolButton();
			this.minBtn = new CoolButton();
			this.maxBtn = new CoolButton();
			this.picBoxSaveHistory = new System.Windows.Forms.PictureBox();
			this.btnSMS = new CoolButton();
			this.btnFind = new CoolButton();
			this.btnClear = new CoolButton();
			this.btnCopy = new CoolButton();
			this.btnExport = new CoolButton();
			this.dataGridHistory = new System.Windows.Forms.DataGrid();
			((System.ComponentModel.ISupportInitialize)(this.dataGridHistory)).BeginInit();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelInfo.BackColor = System.Drawing.Color.White;
			this.labelInfo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelInfo.Location = new System.Drawing.Point(81, 29);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(186, 23);
			this.labelInfo.TabIndex = 0;
			// 
			// richTextBox1
			// 
			this.richTextBox1.AllowDrop = true;
			this.richTextBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(136)));
			this.richTextBox1.Location = new System.Drawing.Point(27, 86);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.Size = new System.Drawing.Size(585, 130);
			this.richTextBox1.TabIndex = 18;
			this.richTextBox1.TabStop = false;
			this.richTextBox1.Text = "";
			this.richTextBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextBox1_KeyDown);
			// 
			// imageTimer
			// 
			this.imageTimer.Tick += new System.EventHandler(this.imageTimer_Tick);
			// 
			// checkBoxSaveHistory
			// 
			this.checkBoxSaveHistory.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.checkBoxSaveHistory.Location = new System.Drawing.Point(535, 40);
			this.checkBoxSaveHistory.Name = "checkBoxSaveHistory";
			this.checkBoxSaveHistory.Size = new System.Drawing.Size(13, 13);
			this.checkBoxSaveHistory.TabIndex = 17;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(640, 370);
			this.pictureBox1.TabIndex = 19;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.closeBtn.BackgroundColor = System.Drawing.Color.Empty;
			this.closeBtn.BorderImage = null;
			this.closeBtn.DisableImage = null;
			this.closeBtn.EnableBtn = true;
			this.closeBtn.Engaged = false;
			this.closeBtn.EngagedImage = null;
			this.closeBtn.Location = new System.Drawing.Point(610, -1);
			this.closeBtn.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("closeBtn.MouseDownImage")));
			this.closeBtn.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("closeBtn.MouseOverImage")));
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.OriginalImage = ((System.Drawing.Image)(resources.GetObject("closeBtn.OriginalImage")));
			this.closeBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.closeBtn.Size = new System.Drawing.Size(31, 11);
			this.closeBtn.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.closeBtn.TabIndex = 62;
			this.closeBtn.ToolTips = "";
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// minBtn
			// 
			this.minBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.minBtn.BackgroundColor = System.Drawing.Color.Empty;
			this.minBtn.BorderImage = null;
			this.minBtn.DisableImage = null;
			this.minBtn.EnableBtn = true;
			this.minBtn.Engaged = false;
			this.minBtn.EngagedImage = null;
			this.minBtn.Location = new System.Drawing.Point(536, -1);
			this.minBtn.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("minBtn.MouseDownImage")));
			this.minBtn.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("minBtn.MouseOverImage")));
			this.minBtn.Name = "minBtn";
			this.minBtn.OriginalImage = ((System.Drawing.Image)(resources.GetObject("minBtn.OriginalImage")));
			this.minBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.minBtn.Size = new System.Drawing.Size(35, 12);
			this.minBtn.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.minBtn.TabIndex = 61;
			this.minBtn.ToolTips = "";
			this.minBtn.Click += new System.EventHandler(this.minBtn_Click);
			// 
			// maxBtn
			// 
			this.maxBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.maxBtn.BackgroundColor = System.Drawing.Color.Empty;
			this.maxBtn.BorderImage = null;
			this.maxBtn.DisableImage = null;
			this.maxBtn.EnableBtn = true;
			this.maxBtn.Engaged = false;
			this.maxBtn.EngagedImage = null;
			this.maxBtn.Location = new System.Drawing.Point(572, 0);
			this.maxBtn.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("maxBtn.MouseDownImage")));
			this.maxBtn.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("maxBtn.MouseOverImage")));
			this.maxBtn.Name = "maxBtn";
			this.maxBtn.OriginalImage = ((System.Drawing.Image)(resources.GetObject("maxBtn.OriginalImage")));
			this.maxBtn.Size = new System.Drawing.Size(31, 11);
			this.maxBtn.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.maxBtn.TabIndex = 60;
			this.maxBtn.ToolTips = "";
			this.maxBtn.Click += new System.EventHandler(this.maxBtn_Click);
			// 
			// picBoxSaveHistory
			// 
			this.picBoxSaveHistory.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.picBoxSaveHistory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picBoxSaveHistory.BackgroundImage")));
			this.picBoxSaveHistory.Location = new System.Drawing.Point(551, 39);
			this.picBoxSaveHistory.Name = "picBoxSaveHistory";
			this.picBoxSaveHistory.Size = new System.Drawing.Size(73, 15);
			this.picBoxSaveHistory.TabIndex = 63;
			this.picBoxSaveHistory.TabStop = false;
			// 
			// btnSMS
			// 
			this.btnSMS.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnSMS.BackgroundColor = System.Drawing.Color.Empty;
			this.btnSMS.BorderImage = null;
			this.btnSMS.DisableImage = null;
			this.btnSMS.EnableBtn = true;
			this.btnSMS.Engaged = false;
			this.btnSMS.EngagedImage = null;
			this.btnSMS.Location = new System.Drawing.Point(278, 22);
			this.btnSMS.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnSMS.MouseDownImage")));
			this.btnSMS.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnSMS.MouseOverImage")));
			this.btnSMS.Name = "btnSMS";
			this.btnSMS.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSMS.OriginalImage")));
			this.btnSMS.Size = new System.Drawing.Size(41, 39);
			this.btnSMS.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnSMS.TabIndex = 64;
			this.btnSMS.ToolTips = "";
			this.btnSMS.Click += new System.EventHandler(this.btnSMS_Click);
			// 
			// btnFind
			// 
			this.btnFind.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnFind.BackgroundColor = System.Drawing.Color.Empty;
			this.btnFind.BorderImage = null;
			this.btnFind.DisableImage = null;
			this.btnFind.EnableBtn = true;
			this.btnFind.Engaged = false;
			this.btnFind.EngagedImage = null;
			this.btnFind.Location = new System.Drawing.Point(328, 22);
			this.btnFind.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnFind.MouseDownImage")));
			this.btnFind.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnFind.MouseOverImage")));
			this.btnFind.Name = "btnFind";
			this.btnFind.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnFind.OriginalImage")));
			this.btnFind.Size = new System.Drawing.Size(41, 39);
			this.btnFind.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnFind.TabIndex = 65;
			this.btnFind.ToolTips = "";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// btnClear
			// 
			this.btnClear.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnClear.BackgroundColor = System.Drawing.Color.Empty;
			this.btnClear.BorderImage = null;
			this.btnClear.DisableImage = null;
			this.btnClear.EnableBtn = true;
			this.btnClear.Engaged = false;
			this.btnClear.EngagedImage = null;
			this.btnClear.Location = new System.Drawing.Point(378, 22);
			this.btnClear.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnClear.MouseDownImage")));
			this.btnClear.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnClear.MouseOverImage")));
			this.btnClear.Name = "btnClear";
			this.btnClear.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnClear.OriginalImage")));
			this.btnClear.Size = new System.Drawing.Size(41, 39);
			this.btnClear.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnClear.TabIndex = 66;
			this.btnClear.ToolTips = "";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnCopy.BackgroundColor = System.Drawing.Color.Empty;
			this.btnCopy.BorderImage = null;
			this.btnCopy.DisableImage = null;
			this.btnCopy.EnableBtn = true;
			this.btnCopy.Engaged = false;
			this.btnCopy.EngagedImage = null;
			this.btnCopy.Location = new System.Drawing.Point(431, 22);
			this.btnCopy.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnCopy.MouseDownImage")));
			this.btnCopy.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnCopy.MouseOverImage")));
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnCopy.OriginalImage")));
			this.btnCopy.Size = new System.Drawing.Size(41, 39);
			this.btnCopy.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnCopy.TabIndex = 67;
			this.btnCopy.ToolTips = "";
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// btnExport
			// 
			this.btnExport.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnExport.BackgroundColor = System.Drawing.Color.Empty;
			this.btnExport.BorderImage = null;
			this.btnExport.DisableImage = null;
			this.btnExport.EnableBtn = true;
			this.btnExport.Engaged = false;
			this.btnExport.EngagedImage = null;
			this.btnExport.Location = new System.Drawing.Point(482, 22);
			this.btnExport.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnExport.MouseDownImage")));
			this.btnExport.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnExport.MouseOverImage")));
			this.btnExport.Name = "btnExport";
			this.btnExport.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnExport.OriginalImage")));
			this.btnExport.Size = new System.Drawing.Size(41, 39);
			this.btnExport.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnExport.TabIndex = 68;
			this.btnExport.ToolTips = "";
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// dataGridHistory
			// 
			this.dataGridHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridHistory.BackColor = System.Drawing.Color.White;
			this.dataGridHistory.BackgroundColor = System.Drawing.Color.White;
			this.dataGridHistory.CaptionVisible = false;
			this.dataGridHistory.ForeColor = System.Drawing.Color.Black;
			this.dataGridHistory.Location = new System.Drawing.Point(27, 222);
			this.dataGridHistory.Name = "dataGridHistory";
			this.dataGridHistory.Size = new System.Drawing.Size(585, 124);
			this.dataGridHistory.TabIndex = 69;
			// 
			// IMHistory
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(640, 366);
			this.Controls.Add(this.dataGridHistory);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.btnClear);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.btnSMS);
			this.Controls.Add(this.picBoxSaveHistory);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.minBtn);
			this.Controls.Add(this.maxBtn);
			this.Controls.Add(this.checkBoxSaveHistory);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.richTextBox1);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IMHistory";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.IMHistory_Closing);
			this.Load += new System.EventHandler(this.IMHistory_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGridHistory)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Replaces nothing; it appends the converted history to the box. A null entry also passes
		/// the empty-string test, and mesgBlockToMesg then returns an empty string. Any exception
		/// is shown only when Global.Debug is above zero.
		/// </summary>
		public void IMChatAppend()
		{
			try
			{
				if((string)Global.imAdmin.mesgSL[sender] != String.Empty)
				{
					this.richTextBox1.AddHTML("", false);
					this.rawMessage = (string)Global.imAdmin.mesgSL[sender];
					string htmlText = mesgBlockToMesg(this.rawMessage);
					// The text is converted before the call, so a parse failure part-way still
					// adds the paragraphs built up to that record.
					this.richTextBox1.AddHTML(htmlText, !showAnimatedImage);
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("IMChatAppend: " + ex.ToString() );
				}
			}
		}

		/// <summary>
		/// Splits the block with the regular expression Global.DELIMITERSTRING and builds one
		/// left-aligned paragraph per record: a header line of comma-separated fields, then the
		/// body. Field 1 is the address, field 2 the time and field 3 the direction flag. Because
		/// tempString is returned after the catch, an exception returns the paragraphs finished
		/// before the failing record.
		/// </summary>
		public string mesgBlockToMesg(string mesgBlock)
		{
			string tempString = "";
			try
			{
				// Null blocks and blocks shorter than 31 characters give an empty result without
				// splitting.
				if(mesgBlock == null || mesgBlock.Length < 31)
				{
					return tempString;
				}
				string[] temp = Regex.Split(mesgBlock, Global.DELIMITERSTRING);
				foreach (String tmp in temp)
				{
					// A record is skipped when it has no newline (IndexOf returns -1) or when the
					// newline sits before index 31, so only headers of at least 31 characters are
					// shown.
					int newlinepos = tmp.IndexOf("\n");
					if(newlinepos < 31) 
					{
						continue;
					}
					// The header stops one character before the newline, so the character just
					// before it is dropped too. For example, with the newline at index 40 the
					// header is characters 0 to 38 and the body starts at 41.
					string firstLine = tmp.Substring(0,newlinepos-1);
					string content = tmp.Substring(newlinepos+1);
					// A header with fewer than four fields throws an index error here or just
					// below, which ends the loop for all remaining records.
					string[] firstlineArray = firstLine.Split(new char[]{','});
					Global.removeAreaCode(firstlineArray[0]);
					//address is either mobile number or user ID
					String mobileNumber = firstlineArray[1];
					String receiveTime = firstlineArray[2];
					// Only the exact string "1" marks an outgoing record. Outgoing bodies are kept
					// as stored, and only incoming bodies are re-decoded.
					bool isOutgoingMesg = firstlineArray[3] == "1";
					if (!isOutgoingMesg)
					{
						// A body containing Global.UploadFileString is treated as a file notice.
						// After decoding, comma field 2 gives the file name and field 1 the size
						// formatted by Common.byteFormat, and the body becomes a link line.
						if (content.IndexOf(Global.UploadFileString) >= 0)
						{
							// Incoming text is stored as one char per raw byte. ISO-8859-1 maps
							// bytes 0 to 255 to the same char codes, so this recovers the original
							// bytes before they are decoded as UTF-8 here or as UTF-16 little-endian
							// below.
							byte[] buf = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(content);
							content = System.Text.Encoding.UTF8.GetString(buf);
							string[] fileInfo = content.Split(new char[]{','});
							content = "<a href=file>" + Global.Text_File + ": " + 
								fileInfo[2].Trim() + " (" +
								Common.byteFormat(fileInfo[1]) +
								") </a>";
						}
						else
						{
							byte[] buf = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(content);
							content = System.Text.Encoding.Unicode.GetString(buf);
						}
					}
					string tmpName = "";
					// Records from the user's own number are labelled with the nickname, or with
					// the number when the nickname is empty. Other records use labelInfo.Text as
					// the name.
					if (mobileNumber == Global.mobileNo)
					{
						//me
						//timestamp
						if (Global.nickname.Length>0)
						{
							tmpName = Global.nickname + " (" + receiveTime + ")\n" + content;
						}
						else
						{
							tmpName = Global.mobileNo + " (" + receiveTime + ")\n" + content;
						}
					}
					else if (mobileNumber.Length < 10)
					{
						//UserID
						tmpName = labelInfo.Text + " (" + receiveTime + ")" + "\n" +content;
					}
					else
					{
						// Other addresses of 10 or more characters get the Global.Text_SMS tag
						// after the time.
						tmpName = labelInfo.Text + " (" + receiveTime + ") " + Global.Text_SMS + "\n" + content;
					}
					// Every paragraph ends with two newlines. The return drops the final pair, so
					// "A\n\nB\n\n" comes back as "A\n\nB".
					tempString = tempString + "<p align=\"left\">" + tmpName + "\n" + "\n";
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("loadIMFile: " + ex.ToString() );
				}
			}
			return tempString.Length < 2 ? tempString : tempString.Substring(0,tempString.Length - 2);
		}

		/// <summary>
		/// Border sizes are the outer size minus the client size. For example, a form 640 wide with
		/// a client area 632 wide gives 8, and a top-right corner 20 wide is drawn at x = 640 - 20
		/// - 8 = 612. Errors, such as null bitmaps, go to the console only.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				base.OnPaint(e);
				//get the width of the border for setting the right width and height of the form
				int formBorder_width = this.Size.Width - this.ClientSize.Width;
				int formBorder_height = this.Size.Height - this.ClientSize.Height;

				e.Graphics.DrawImage(this.bitmapTopLeftBgPicture, 0, 0);
				e.Graphics.DrawImage(this.bitmapTopRightBgPicture, 
					this.Width - this.bitmapTopRightBgPicture.Width - formBorder_width, 
					0);
				e.Graphics.DrawImage(this.bitmapDownLeftBgPicture, 
					0, 
					this.Height - this.bitmapDownLeftBgPicture.Height - formBorder_height);
				e.Graphics.DrawImage(this.bitmapDownRightBgPicture, 
					this.Width - this.bitmapDownRightBgPicture.Width - formBorder_width,
					this.Height - this.bitmapDownRightBgPicture.Height - formBorder_height);
				// The top edge runs from the end of the top-left corner to the start of the
				// top-right corner, at the top bitmap's own height.
				e.Graphics.DrawImage(this.bitmapTopBgPicture,                               //top background gif
					this.bitmapTopLeftBgPicture.Width,
					0,
					this.Width - this.bitmapTopLeftBgPicture.Width - this.bitmapTopRightBgPicture.Width - formBorder_width,
					this.bitmapTopBgPicture.Height);
				e.Graphics.DrawImage(this.bitmapLeftBgPicture,                              //left background gif
					0,
					this.bitmapTopLeftBgPicture.Height,
					this.bitmapLeftBgPicture.Width,
					this.Height - this.bitmapTopLeftBgPicture.Height - this.bitmapDownLeftBgPicture.Height - formBorder_height);
				e.Graphics.DrawImage(this.bitmapRightBgPicture,                             //right background gif
					this.Width - this.bitmapTopRightBgPicture.Width - formBorder_width,
					this.bitmapTopRightBgPicture.Height,
					this.bitmapRightBgPicture.Width,
					this.Height - this.bitmapTopRightBgPicture.Height - this.bitmapDownRightBgPicture.Height - formBorder_height);
				// The bottom edge's width is computed from the top corner widths, and its start
				// from the bottom-left corner's width.
				e.Graphics.DrawImage(this.bitmapDownBgPicture,                              //down background gif
					this.bitmapDownLeftBgPicture.Width,
					this.Height - this.bitmapDownLeftBgPicture.Height - formBorder_height,
					this.Width - this.bitmapTopLeftBgPicture.Width - this.bitmapTopRightBgPicture.Width - formBorder_width,
					this.bitmapDownBgPicture.Height);
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("OnPaint : " + ex.ToString());
			}
		}

		/// <summary>
		/// Each bitmap is copied from an embedded resource stream. A missing resource gives a null
		/// stream and an exception, which leaves that bitmap and every later one null and is logged
		/// to the console.
		/// </summary>
		private void loadImages()
		{
			try
			{
				bitmapTopLeftBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.topLeftBg.png")));
				bitmapTopRightBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.topRightBg.png")));
				bitmapDownLeftBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.downLeftBg.png")));
				bitmapDownRightBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.downRightBg.png")));
				bitmapTopBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.topBg.gif")));
				bitmapDownBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.downBg.gif")));
				bitmapRightBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.rightBg.gif")));
				bitmapLeftBgPicture = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.IM_History.leftBg.gif")));
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("loadImages() : " + ex.ToString());
			}
		}

		// event handlers
		private void loadEventHandlers()
		{
			try
			{
				// These handlers are not attached in InitializeComponent. Calling this method
				// twice attaches them twice, so each drag step and ini write would run twice.
				this.MouseDown += new MouseEventHandler(this.IMHistory_MouseDown);
				this.MouseUp += new MouseEventHandler(this.IMHistory_MouseUp);
				this.MouseMove += new MouseEventHandler(this.IMHistory_MouseMove);
				this.SizeChanged += new EventHandler(this.IMHistory_SizeChanged);
				this.LocationChanged += new EventHandler(this.IMHistory_LocationChanged);
				this.checkBoxSaveHistory.CheckedChanged += new EventHandler(this.checkBoxSaveHistory_CheckedChanged);
			}
			catch
			{
			}
		}

		private void IMHistory_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					boolMouseDown = true;
					// Control.MousePosition is in screen coordinates, unlike e.Location, so the
					// delta stays valid while the form itself moves.
					ptMouseCurrentPos = System.Windows.Forms.Control.MousePosition;
					ptFormPos = this.Location;
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("IMChat_MouseDown: " + ex.ToString());
				}
			}
		}

		private void IMHistory_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					boolMouseDown = false;
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("IMChat_MouseUp: " + ex.ToString());
				}
			}
		}

		private void IMHistory_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if (boolMouseDown)
				{
					ptMouseNewPos = System.Windows.Forms.Control.MousePosition;
					// Example: a press at cursor (100,100) with the form at (50,40), then a cursor
					// at (110,95), moves the form to (60,35). Both reference points then advance,
					// so the next move uses only the new delta.
					ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
					ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
					this.Location = ptFormNewPos;
					ptFormPos = ptFormNewPos;
					ptMouseCurrentPos = ptMouseNewPos;
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("IMChat_MouseMove: " + ex.ToString());
				}
			}
		}

		private void IMHistory_SizeChanged(object sender, System.EventArgs e)
		{
			try
			{
				string nameWidth = "IMHistoryWidth" + Global.mobileNo;
				string nameHeight = "IMHistoryHeight" + Global.mobileNo;
				// Sizes are not written while minimized, so restoreFormSize never reads back a
				// minimized size. Maximized sizes are written.
				if (this.WindowState != FormWindowState.Minimized)
				{
					Global.ini.IniWriteValue("IM", nameWidth, this.Size.Width.ToString());
					Global.ini.IniWriteValue("IM", nameHeight, this.Size.Height.ToString());
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("CoOLPad_SizeChanged: " + ex.ToString());
				}
			}
		}

		private void IMHistory_LocationChanged(object sender, System.EventArgs e)
		{
			try
			{
				string nameX = "IMHistoryX" + Global.mobileNo;
				string nameY = "IMHistoryY" + Global.mobileNo;
				// Runs on every location change, including each drag step, and has no window-state
				// check, unlike the size handler.
				Global.ini.IniWriteValue("IM", nameX, this.Location.X.ToString());
				Global.ini.IniWriteValue("IM", nameY, this.Location.Y.ToString());
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("CoOLPad_LocationChanged: " + ex.ToString());
				}
			}
		}

		private void minBtn_Click(object sender,System.EventArgs e)
		{
			try
			{
				this.WindowState = FormWindowState.Minimized;
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("minBtn_Click: " + ex.ToString());
				}
			}
		}

		private void maxBtn_Click(object sender,System.EventArgs e)
		{
			try
			{
				// Toggles only between Normal and Maximized. While minimized a click does nothing.
				if (this.WindowState == FormWindowState.Maximized)
				{
					this.WindowState = FormWindowState.Normal;
				}
				else if (this.WindowState == FormWindowState.Normal)
				{
					this.WindowState = FormWindowState.Maximized;
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("maxBtn_Click: " + ex.ToString());
				}
			}
		}

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Runs the closing logic directly before Dispose. The handler uses neither of its
				// arguments, so passing null is harmless.
				IMHistory_Closing(null, null);
				Dispose();
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("closeBtn_Click: " + ex.ToString());
				}
			}
		}
		/// <summary>
		/// 还原窗体的位置,load form's location on close state
		/// </summary>
		/// <param name="obj">the form</param>
		/// <param name="nameX">indicate the x position</param>
		/// <param name="nameY">indicate the y position</param>
		public void restoreLocation(Form obj, string nameX, string nameY)
		{
			try
			{
				// Section "IM" holds the saved values. If either value is empty the location is
				// left unchanged, and a non-numeric value makes Int32.Parse throw into the catch.
				string x = Global.ini.IniReadValue("IM", nameX);
				string y = Global.ini.IniReadValue("IM", nameY);
				if (x.Length < 1 || y.Length < 1)
				{
					return;
				}
				else
				{
					int x1 = Int32.Parse(x);
					int y1 = Int32.Parse(y);

					// Clamps so at least half the form stays inside the virtual screen. Example: a
					// form 640 wide, a screen 1920 wide and a saved x of 1800 give 1920 - 320 =
					// 1600.
					if (x1 > (SystemInformation.VirtualScreen.Width - obj.Size.Width/2))
					{
						x1 = SystemInformation.VirtualScreen.Width - obj.Size.Width/2;
					} 
					else if (x1 < -obj.Size.Width/2)   /////an indicator of supporting that can allow the form to be half hidden
					{
						x1 = -obj.Size.Width/2;
					}
					if (y1 > (SystemInformation.VirtualScreen.Height - obj.Size.Height/2))
					{
						y1 = SystemInformation.VirtualScreen.Height - obj.Size.Height/2;
					} 
					else if (y1 < -obj.Size.Height/2) /////an indicator of supporting that can allow the form to be half hidden
					{
						y1 = -obj.Size.Height/2;
					}
					// This final clamp lifts any negative value, including the half-hidden
					// -Width/2 set above, to 0, so a saved x of -500 ends at 0.
					if (x1 < 0)
					{
						x1 = 0;
					}
					if (y1 < 0)
					{
						y1 = 0;
					}
					obj.Location = new Point(x1, y1);
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("restoreLocation: " + ex.ToString());
				}
			}
		}
		/// <summary>
		/// restore the size of chat form
		/// </summary>
		/// <param name="nameWidth">key word of witdh of form in ini file</param> 
		/// <param name="nameHeight">key word of height of form in ini file</param> 
		public void restoreFormSize(string nameWidth, string nameHeight)
		{
			try
			{
				// Starts from MinimumSize so unparsable values fall back to it. If the width
				// parses and the height does not, the parsed width is kept with the minimum
				// height. Example: "700" and "abc" give (700, MinimumSize.Height) before clamping.
				int w = this.MinimumSize.Width;
				int h = this.MinimumSize.Height;
				string width = Global.ini.IniReadValue("IM", nameWidth);
				string height = Global.ini.IniReadValue("IM", nameHeight);
				try
				{
					w = Int32.Parse(width);
					h = Int32.Parse(height);
				}
				catch
				{
				}
				if (w < this.MinimumSize.Width)
				{
					w = this.MinimumSize.Width;
				}
				else if (w > this.MaximumSize.Width)
				{
					w = this.MaximumSize.Width;
				}
				if (h < this.MinimumSize.Height)
				{
					h = this.MinimumSize.Height;
				}
				else if (h > this.MaximumSize.Height)
				{
					h = this.MaximumSize.Height;
				}
				this.Size = new Size(w, h);
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("restoreFormSize: " + ex.ToString());
				}
			}
		}
		/// <summary>
		/// add ToolTips to the buttons
		/// </summary>
		private void addToolTips()
		{
			try
			{
				// Also sets the form caption. Any exception is ignored.
				Text = Global.Text_IMHistory;
				btnSMS.ToolTips		= Global.Text_Reply + Global.Text_SMS;
				btnFind.ToolTips	= Global.Text_Search;
				btnClear.ToolTips	= Global.ToolTips_clearContent;
				btnCopy.ToolTips	= Global.ToolTips_copy;
				btnExport.ToolTips	= Global.Text_Export; 
			}
			catch{}
		}

		private void imageTimer_Tick(object sender, EventArgs e)
		{
			// Redraws the embedded objects in the box on each tick, using the height from
			// sizeofText.
			this.richTextBox1.UpdateObjects(false, (int)sizeofText.Height);
		}

		private void richTextBox1_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				// Called on every key press in the box, before the shortcut check.
				Global.mainform.Application_Active();
				// Ctrl+C goes through btnCopy_Click so an empty selection shows the prompt.
				// Setting Handled stops the box's own copy from running as well.
				if (e.Control && e.KeyCode == Keys.C)
				{
					btnCopy_Click(null, null);
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("richTextBox1_KeyDown: " + ex.ToString());
				}

			}
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			// With no selection the user is asked to select text and nothing is copied.
			if (this.richTextBox1.SelectedText.Length < 1)
			{
				MessageBox.Show(Global.Text_PleaseSelectContent,
					Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			this.richTextBox1.Copy();
		}

		private void btnCut_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show(this.richTextBox1.SelectedText);
		}

		private void rightClickCoOLPad_Click(object sender, System.EventArgs e)
		{
			this.loadCoOLPad(this.richTextBox1.SelectedText);
		}
		/// <summary>
		/// load CoOLPad's content to the CoOLpad
		/// </summary>
		/// <param name="input">the input string</param>
		private void loadCoOLPad(string input)
		{
			// Gets the pad form for this contact and its display name from the shared manager.
			// Non-empty text is appended after the form is shown and activated.
			CoOLPad form = Global.coOLPadManager.getCoOLPadObject(this.sender, this.labelInfo.Text);
			form.Show();
			form.Activate();
			if (input.Length > 0)
			{
				form.appendText(input);
			}
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{//真的清除所有历史纪录？
			try
			{
				// Clearing is permanent. After a Yes, rawMessage must be emptied before
				// btnSave_Click, because that method writes rawMessage into mesgSL and then
				// rewrites the file.
				DialogResult dr = MessageBox.Show(Global.Text_AreYouSureClearContent,
					Global.Text_CoOL,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question);
				if (dr == DialogResult.Yes)
				{
					this.rawMessage = "";
					richTextBox1.Clear();
					btnSave_Click(null, null);
					richTextBox1.Focus();
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("btnClear_Click: " + ex.ToString());
				}
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The message file is decrypted in place, read and passed to byteToMesgArray, then
				// this contact's entry is replaced.
				Common.DecryptFile(Global.imAdmin.mesgFile, 
					Global.encryptionPassword);

				byte[] mesgByteArray = Global.imAdmin.readMesgFile();
				Global.imAdmin.byteToMesgArray(mesgByteArray, false, "");
				Global.imAdmin.mesgSL[this.sender] = this.rawMessage;
				// FileMode.Create truncates the file. Each entry is written as one byte per
				// character with ISO-8859-1, matching the storage described in mesgBlockToMesg,
				// and each entry is followed by Global.DELIMITER.
				using (BinaryWriter bw = new BinaryWriter(new FileStream(Global.imAdmin.mesgFile, FileMode.Create)))
				{
					for (int i = 0; i < Global.imAdmin.mesgSL.Count; i++)
					{
						byte[] b = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes( ((string)Global.imAdmin.mesgSL.GetByIndex(i)) );
						bw.Write(b);
						bw.Write(Global.DELIMITER);
					}
				}
				// The file is encrypted again only after every entry has been written, and the
				// success message follows.
				Common.EncryptFile(Global.imAdmin.mesgFile,
					Global.encryptionPassword);
				MessageBox.Show(Global.Text_Success + Global.ToolTips_save,
					Global.Text_CoOL);
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("btnSave_Click: " + ex.ToString());
				}
			}
		}

		private void btnSMS_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Global.IMSENDER is set before the modal SMS dialog opens, so it holds this
				// contact for the whole time the dialog runs.
				Global.IMSENDER = this.sender;
				DIYFormDialog dlg = new DIYFormDialog(Global.DIYDialogState.DIYSMS);
				dlg.ShowDialog(this);
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("btnSMS_Click: " + ex.ToString());
				}
			}
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The shared find dialog is pointed at this box in find-only mode, kept on top and
				// shown without blocking.
				Global.findReplaceDialog.rtb = this.richTextBox1;
				Global.findReplaceDialog.findOnly = true;
				Global.findReplaceDialog.TopMost = true;
				Global.findReplaceDialog.Show();
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("btnFind_Click: " + ex.ToString());
				}
			}
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.Filter = Global.Text_Filter_TXT_UNICODE_HTML_WORD;
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The format follows the extension, compared case-sensitively, so ".HTML"
					// falls to the plain-text branch. SaveFile with only a path writes RTF.
					string extension = Path.GetExtension(saveFileDialog.FileName);
					if (extension == ".doc")
					{
						this.richTextBox1.SaveFile(saveFileDialog.FileName);
					}
					else if (extension == ".html" || extension == ".htm")
					{
						// HTML export writes UTF-8 without a byte-order mark and puts a charset
						// meta header before the markup.
						SortedList objects = richTextBox1.GetObjects();
						string htmlstring = richTextBox1.GetHTML(objects, true, true);
						FileStream fs1 = new FileStream(saveFileDialog.FileName, FileMode.Create);
						StreamWriter writer1 = new StreamWriter(fs1, new System.Text.UTF8Encoding(false));
						writer1.Write("<head><meta http-equiv=Content-Type content=text/html; charset=utf-8></head>\n");
						writer1.Write(htmlstring);
						writer1.Close();
					}
					else
					{
						// FilterIndex counts from 1. The second filter entry saves Unicode plain
						// text, and any other entry saves ANSI plain text.
						if (saveFileDialog.FilterIndex == 2)
						{
							this.richTextBox1.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.UnicodePlainText);
						}
						else
						{
							this.richTextBox1.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.PlainText);
						}
					}
					MessageBox.Show(Global.Text_Success,
						Global.Text_CoOL);
				}
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("btnExport_Click: " + ex.ToString());
				}
			}
		}

		private void checkBoxSaveHistory_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets the global address-book modified flag, which IMHistory_Closing checks before
			// saving anything.
			LormeVik.AddressBook.AddrBookGlobal.boolHasModified = true;
		}

		private void IMHistory_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				// With nothing modified, or no address book record for this contact, the form is
				// only unregistered. The flag is global, so any address book change sends the form
				// down the saving path.
				if (!LormeVik.AddressBook.AddrBookGlobal.boolHasModified || this.addrBookData == null)
				{
					Global.imAdmin.openedIMHistoryDialog.Remove(this.sender);
					return;
				}
				if (this.checkBoxSaveHistory.Checked)
				{
					// The checkbox is stored as 1 or 0, then the whole address book file is
					// rewritten through a new manager.
					this.addrBookData.SaveHistory = 1;
				}
				else
				{
					this.addrBookData.SaveHistory = 0;
				}
				LormeVik.AddressBook.Data.AddrBookDataManager newAddrBookDataManager = new LormeVik.AddressBook.Data.AddrBookDataManager();
				newAddrBookDataManager.updateAddressBookFile();

				Global.imAdmin.openedIMHistoryDialog.Remove(this.sender);
				// If a chat form is open for this contact, it picks up the same save-history
				// choice. A missing entry casts to null and is skipped.
				IMChat imChatObj = (IMChat)Global.imAdmin.imForms[this.sender];
				if (imChatObj != null)
				{
					imChatObj.saveIMHistory = this.checkBoxSaveHistory.Checked;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("IMHistory_Closing: " + ex.ToString() );
				}
			}
		}

		protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
		{
			const int WM_KEYDOWN = 0x0100;
			const int WM_SYSKEYDOWN = 0x0104;

			// Only key-down messages are matched. Returning true consumes Ctrl+F, Ctrl+N and
			// Ctrl+E before the focused control sees them, and other keys pass on to the base
			// class.
			if(msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
			{
				switch(keyData)
				{
					case Keys.Control | Keys.F:   //find
						this.btnFind_Click(null,null);
						return true;
					case Keys.Control | Keys.N:   //clear history
						this.btnClear_Click(null,null);
						return true;
					case Keys.Control | Keys.E:   //export
						this.btnExport_Click(null,null);
						return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData );
		}

		protected override void WndProc(ref Message m)
		{ 
			try
			{
				const int WM_QUERYENDSESSION = 0x0011;
				switch (m.Msg)
				{
					case WM_QUERYENDSESSION:			//Windows Message 17: windows is closing
						// When Windows asks to end the session, the whole process exits at once,
						// so this form's closing save does not run.
						Environment.Exit(0);
						break;
				}
			} 
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("WndProc: " + ex.ToString() );
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}
	}
}
