using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.IO;
using LormeVik;
using LormeVik.INI;
using RtfToImageDll;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.AddressBook.Dialog;
using LormeVik.Library;
using LormeVik.Library.CoolButton;
using LormeVik.Library.CoolToggleButton;
using LormeVik.Dialogs.ReLogin;
using LormeVik.Dialogs.SendFail;
using LormeVik.IM;
using LormeVik.SaveWarning;

namespace LormeVik.ColorSMS
{
	/// <summary>
	/// Summary description for ColorSMSPanel.
	/// </summary>
	public class ColorSMSPanel:System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each tick asks the editor to refresh its embedded objects; the tick handler stops the
		/// timer at the first exception so a failing update is not retried on every tick.
		/// </summary>
		private System.Windows.Forms.Timer imageTimer;

		/// <summary>
		/// Created from the panel in the constructor and used in btnFont_Click, only to measure the
		/// height of "M" in the chosen font.
		/// </summary>
		private System.Drawing.Graphics g;
		private IMEmotionPanel objIMEmotionPanel;
		private CoolButton btnConfirmSend;
		private System.Windows.Forms.Label WapPushMessageLabel;
		private System.Windows.Forms.TextBox txtWapPushMessage;
		private System.Windows.Forms.PictureBox wapPushMessagePictureBox;
		private CoolButton btnRecipient;
		private AutoCompleteTextBox txtBoxPeople;
		/// <summary>
		/// One loaded image per entry in SmileyIcons, in the same order; the array length comes
		/// from SmileyIconCount when loadSmileyIcon runs.
		/// </summary>
		public System.Drawing.Image[] SmileyIcon;
		/// <summary>
		/// Bitmap copies of SmileyIcon at the same indexes; SmileyIconSetTransparent replaces them
		/// with recoloured copies built from SmileyIcon, so the originals stay untouched.
		/// </summary>
		public System.Drawing.Bitmap[] SmileyIconBitmap;
		private FontDialog fontDialog1;
		/// <summary>
		/// The editor is created in ColorSMSPanel_Load rather than in InitializeComponent, so every
		/// method that reads it depends on Load having run first.
		/// </summary>
		private AdvRichTextBox contentRTB;
		/// <summary>
		/// Last size reported by the editor's ContentsResized event; its height decides how tall
		/// the rendered bitmap is in saveRTFtoBitmap.
		/// </summary>
		private Size contentSize;
		/// <summary>
		/// Set in Load and again before each send; the preview worker writes the GIF here and
		/// uploadFile reads the same path, so both must agree.
		/// </summary>
		private string finalImagePath;
		/// <summary>
		/// Palette-reduced render that is saved as the GIF and also shown in the preview picture
		/// box.
		/// </summary>
		private Bitmap quantized1;

		
		/// <summary>
		/// One entry per usable line of the smiley config; index equals the entry's position in
		/// SmileyIcons, because the counter only grows when an entry is actually added.
		/// </summary>
		public struct SMILEYICON
		{
			public int		index;
			public String	file;
			public String	tooltips;
			public String	shortcut;
			public String	uid;
		};

		/// <summary>
		/// Counts the entries added by readSmileyIconConfigure and sizes the arrays in
		/// loadSmileyIcon, so readSmileyIconConfigure must run before loadSmileyIcon.
		/// </summary>
		private int SmileyIconCount=0;
		public ArrayList SmileyIcons = new ArrayList();

		private CoolButton	btnNew;
		private CoolButton	btnSave;
		private CoolButton	btnCut;
		private CoolButton	btnCopy;
		private CoolButton	btnPaste;
		private CoolButton	btnInsertImage;
		private CoolToggleButton	btnAlignLeft;
		private CoolToggleButton	btnAlignCenter;
		private CoolToggleButton	btnAlignRight;
		private CoolButton	btnIcon;
		private CoolToggleButton	btnBold;
		private CoolToggleButton	btnItalic;
		private CoolToggleButton	btnUnderline;
		private CoolToggleButton	btnStrikeout;
		private CoolToggleButton	btnSubScript;
		private CoolToggleButton	btnSuperScript;
		private CoolToggleButton	btnBulletin;
		private CoolButton	btnFontColor;
		private CoolButton	btnBgColor;
		private CoolButton	btnFont;
		private ColorDialog colorDialog;
		private FontDialog fontDialog;
		/// <summary>
		/// Reused by checkFileSize on each measurement; uploadFile declares its own local of the
		/// same name instead.
		/// </summary>
		private FileInfo f1;
		/// <summary>
		/// Holds the full-size render first and is then replaced by the half-size copy, whose
		/// height sizes the preview picture box.
		/// </summary>
		private Bitmap previewImage;

		public ContextMenu rightClickMenu;
		public MenuItem rightClickCopy;
		public MenuItem rightClickPaste;
		public MenuItem rightClickCut;
		public MenuItem rightClickLine;
		public MenuItem rightClickBold;
		public MenuItem rightClickItalic;
		public MenuItem rightClickUnderline;
		public MenuItem rightClickStrike;
		public MenuItem rightClickSubScript;
		public MenuItem rightClickSuperScript;
		public MenuItem rightClickLine2;
		public MenuItem rightClickFont;
		public MenuItem rightClickFontColor;
		public MenuItem rightClickBgColor;


		/// <summary>
		/// Height of "M" in the last chosen font, compared with Global.COLORSMS_MIN_FONTHEIGHT to
		/// decide whether to warn about small text.
		/// </summary>
		private SizeF sizeofText=new System.Drawing.SizeF();
	
		/// <summary>
		/// True while btnConfirmSend_Click waits for the upload thread; enableConfirmSendBtn keeps
		/// the send button off while it is set.
		/// </summary>
		private bool sendingNow=false;
		/// <summary>
		/// True when there is nothing to lose; any text change clears it, and New, a finished save
		/// or a "NotSave" answer set it again.
		/// </summary>
		private bool boolCanDisposeColorSMS = true;
		/// <summary>
		/// Set by every editor text change to mark unsaved work; saveCurrentWorkandContinue reads
		/// it after a save to learn whether the save actually happened.
		/// </summary>
		private bool boolSaveColorSMS = false;
		private INIFile iniFile;
		/// <summary>
		/// Starting folder for the save dialog; read from the settings ini at Load and falls back
		/// to the startup path when reading fails.
		/// </summary>
		private string lastDir = string.Empty;
		private LormeVik.Library.CoolButton.CoolButton btnPreview;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Byte length of the last rendered GIF. It starts at 0, so the size test in
		/// enableConfirmSendBtn passes before the first render has been measured.
		/// </summary>
		private long fileSize= 0;

		// create the Octree quantizer to be used for reducing colors
		private OctreeQuantizer quantizer = new OctreeQuantizer(255, 8);
		
		// Used to flag changed text
		private bool isTextUpdated = false;

		// The thread object to update content
		private System.Threading.Thread threadUpdateContent;

		// this is to not keep poping large text warning message
		private bool isTextTooSmallWarningShown = false;

		// Preview panel
		private System.Windows.Forms.Panel previewPanel;
		/// <summary>
		/// Sits inside the scrolling previewPanel; its height is set to the half-size render on
		/// each refresh so long content can be scrolled.
		/// </summary>
		private System.Windows.Forms.PictureBox preview_PictureBox;
		/// <summary>
		/// Shows the GIF size rounded up to whole kilobytes, in red when it exceeds
		/// Global.MAX_MMS_SIZE.
		/// </summary>
		private System.Windows.Forms.Label lblFileSize;
		private System.Windows.Forms.Panel editorPanel;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Panel phoneBgPanel;

		/// <summary>
		/// Builds the designer controls, turns on buffered painting, loads the smiley icons and
		/// creates the measuring Graphics; most of the UI is built later in ColorSMSPanel_Load.
		/// </summary>
		public ColorSMSPanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// With these styles WinForms paints the whole control off-screen in one pass and
			// repaints it when it is resized.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			this.Update();
			
			// load the Smily icons
			readSmileyIconConfigure();
			// loadSmileyIcon sizes its arrays from SmileyIconCount, so it has to follow
			// readSmileyIconConfigure; when the config file is missing the count stays 0 and both
			// arrays are empty.
			loadSmileyIcon (Color.White);

			// Graphics bound to this control for text measurement; it lives as long as the panel.
			g = this.CreateGraphics();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ColorSMSPanel));
			this.imageTimer = new System.Windows.Forms.Timer(this.components);
			this.btnConfirmSend = new LormeVik.Library.CoolButton.CoolButton();
			this.WapPushMessageLabel = new System.Windows.Forms.Label();
			this.txtWapPushMessage = new System.Windows.Forms.TextBox();
			this.wapPushMessagePictureBox = new System.Windows.Forms.PictureBox();
			this.btnRecipient = new LormeVik.Library.CoolButton.CoolButton();
			this.txtBoxPeople = new LormeVik.Library.AutoCompleteTextBox();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.preview_PictureBox = new System.Windows.Forms.PictureBox();
			this.lblFileSize = new System.Windows.Forms.Label();
			this.editorPanel = new System.Windows.Forms.Panel();
			this.btnPreview = new LormeVik.Library.CoolButton.CoolButton();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.phoneBgPanel = new System.Windows.Forms.Panel();
			this.previewPanel.SuspendLayout();
			this.editorPanel.SuspendLayout();
			this.phoneBgPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageTimer
			// 
			this.imageTimer.Tick += new System.EventHandler(this.imageTimer_Tick);
			// 
			// btnConfirmSend
			// 
			this.btnConfirmSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnConfirmSend.BackgroundColor = System.Drawing.Color.Empty;
			this.btnConfirmSend.BorderImage = null;
			this.btnConfirmSend.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.DisableImage")));
			this.btnConfirmSend.EnableBtn = true;
			this.btnConfirmSend.Engaged = false;
			this.btnConfirmSend.EngagedImage = null;
			this.btnConfirmSend.Location = new System.Drawing.Point(242, 320);
			this.btnConfirmSend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseDownImage")));
			this.btnConfirmSend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseOverImage")));
			this.btnConfirmSend.Name = "btnConfirmSend";
			this.btnConfirmSend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.OriginalImage")));
			this.btnConfirmSend.Size = new System.Drawing.Size(75, 41);
			this.btnConfirmSend.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.btnConfirmSend.TabIndex = 146;
			this.btnConfirmSend.ToolTips = "";
			this.btnConfirmSend.Click += new System.EventHandler(this.btnConfirmSend_Click);
			// 
			// WapPushMessageLabel
			// 
			this.WapPushMessageLabel.BackColor = System.Drawing.Color.Black;
			this.WapPushMessageLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.WapPushMessageLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.WapPushMessageLabel.Location = new System.Drawing.Point(532, 33);
			this.WapPushMessageLabel.Name = "WapPushMessageLabel";
			this.WapPushMessageLabel.Size = new System.Drawing.Size(213, 20);
			this.WapPushMessageLabel.TabIndex = 145;
			this.WapPushMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.WapPushMessageLabel.Visible = false;
			// 
			// txtWapPushMessage
			// 
			this.txtWapPushMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtWapPushMessage.BackColor = System.Drawing.Color.Gainsboro;
			this.txtWapPushMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWapPushMessage.ForeColor = System.Drawing.Color.Black;
			this.txtWapPushMessage.Location = new System.Drawing.Point(98, 32);
			this.txtWapPushMessage.MaxLength = 22;
			this.txtWapPushMessage.Name = "txtWapPushMessage";
			this.txtWapPushMessage.Size = new System.Drawing.Size(648, 22);
			this.txtWapPushMessage.TabIndex = 144;
			this.txtWapPushMessage.Text = "";
			this.txtWapPushMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWapPushMessage_KeyPress);
			this.txtWapPushMessage.MouseEnter += new System.EventHandler(this.txtWapPushMessage_MouseEnter);
			// 
			// wapPushMessagePictureBox
			// 
			this.wapPushMessagePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("wapPushMessagePictureBox.Image")));
			this.wapPushMessagePictureBox.Location = new System.Drawing.Point(10, 32);
			this.wapPushMessagePictureBox.Name = "wapPushMessagePictureBox";
			this.wapPushMessagePictureBox.Size = new System.Drawing.Size(79, 19);
			this.wapPushMessagePictureBox.TabIndex = 143;
			this.wapPushMessagePictureBox.TabStop = false;
			// 
			// btnRecipient
			// 
			this.btnRecipient.BackgroundColor = System.Drawing.Color.Empty;
			this.btnRecipient.BorderImage = null;
			this.btnRecipient.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRecipient.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.DisableImage")));
			this.btnRecipient.EnableBtn = true;
			this.btnRecipient.Engaged = false;
			this.btnRecipient.EngagedImage = null;
			this.btnRecipient.Location = new System.Drawing.Point(9, 8);
			this.btnRecipient.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseDownImage")));
			this.btnRecipient.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseOverImage")));
			this.btnRecipient.Name = "btnRecipient";
			this.btnRecipient.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.OriginalImage")));
			this.btnRecipient.Size = new System.Drawing.Size(81, 21);
			this.btnRecipient.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.btnRecipient.TabIndex = 142;
			this.btnRecipient.ToolTips = "";
			this.btnRecipient.Click += new System.EventHandler(this.btnRecipient_Click);
			// 
			// txtBoxPeople
			// 
			this.txtBoxPeople.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtBoxPeople.BackColor = System.Drawing.Color.Gainsboro;
			this.txtBoxPeople.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBoxPeople.ChoiceFile = "";
			this.txtBoxPeople.ContextMenu = null;
			this.txtBoxPeople.ForeColor = System.Drawing.Color.Black;
			this.txtBoxPeople.Location = new System.Drawing.Point(98, 8);
			this.txtBoxPeople.dictionary = LormeVik.AddressBook.AddrBookGlobal.mobileNoList;
			this.txtBoxPeople.delimiter = ",";
			this.txtBoxPeople.tabStop = false;
			this.txtBoxPeople.autoComplete = Global.AutoComplete;
			this.txtBoxPeople.Name = "txtBoxPeople";
			this.txtBoxPeople.Size = new System.Drawing.Size(648, 22);
			this.txtBoxPeople.TabIndex = 141;
			this.txtBoxPeople.Text = "";
			// 
			// previewPanel
			// 
			this.previewPanel.AutoScroll = true;
			this.previewPanel.Controls.Add(this.preview_PictureBox);
			this.previewPanel.Location = new System.Drawing.Point(44, 74);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(148, 121);
			this.previewPanel.TabIndex = 147;
			// 
			// preview_PictureBox
			// 
			this.preview_PictureBox.Location = new System.Drawing.Point(0, 0);
			this.preview_PictureBox.Name = "preview_PictureBox";
			this.preview_PictureBox.Size = new System.Drawing.Size(128, 128);
			this.preview_PictureBox.TabIndex = 0;
			this.preview_PictureBox.TabStop = false;
			// 
			// lblFileSize
			// 
			this.lblFileSize.ForeColor = System.Drawing.Color.White;
			this.lblFileSize.Location = new System.Drawing.Point(32, 335);
			this.lblFileSize.Name = "lblFileSize";
			this.lblFileSize.Size = new System.Drawing.Size(152, 24);
			this.lblFileSize.TabIndex = 148;
			this.lblFileSize.Text = "KB";
			// 
			// editorPanel
			// 
			this.editorPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editorPanel.BackgroundImage")));
			this.editorPanel.Controls.Add(this.btnPreview);
			this.editorPanel.Controls.Add(this.buttonPanel);
			this.editorPanel.Controls.Add(this.btnConfirmSend);
			this.editorPanel.Controls.Add(this.lblFileSize);
			this.editorPanel.Location = new System.Drawing.Point(58, 72);
			this.editorPanel.Name = "editorPanel";
			this.editorPanel.Size = new System.Drawing.Size(340, 374);
			this.editorPanel.TabIndex = 149;
			// 
			// btnPreview
			// 
			this.btnPreview.BackgroundColor = System.Drawing.Color.Empty;
			this.btnPreview.BorderImage = null;
			this.btnPreview.DisableImage = null;
			this.btnPreview.EnableBtn = true;
			this.btnPreview.Engaged = false;
			this.btnPreview.EngagedImage = null;
			this.btnPreview.Location = new System.Drawing.Point(177, 329);
			this.btnPreview.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnPreview.MouseDownImage")));
			this.btnPreview.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnPreview.MouseOverImage")));
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnPreview.OriginalImage")));
			this.btnPreview.Size = new System.Drawing.Size(68, 23);
			this.btnPreview.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.btnPreview.TabIndex = 152;
			this.btnPreview.ToolTips = "";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// buttonPanel
			// 
			this.buttonPanel.Location = new System.Drawing.Point(30, 24);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(280, 44);
			this.buttonPanel.TabIndex = 147;
			// 
			// phoneBgPanel
			// 
			this.phoneBgPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("phoneBgPanel.BackgroundImage")));
			this.phoneBgPanel.Controls.Add(this.previewPanel);
			this.phoneBgPanel.Location = new System.Drawing.Point(448, 58);
			this.phoneBgPanel.Name = "phoneBgPanel";
			this.phoneBgPanel.Size = new System.Drawing.Size(232, 400);
			this.phoneBgPanel.TabIndex = 150;
			// 
			// ColorSMSPanel
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.phoneBgPanel);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.WapPushMessageLabel);
			this.Controls.Add(this.txtWapPushMessage);
			this.Controls.Add(this.wapPushMessagePictureBox);
			this.Controls.Add(this.btnRecipient);
			this.Controls.Add(this.txtBoxPeople);
			this.Name = "ColorSMSPanel";
			this.Size = new System.Drawing.Size(755, 485);
			this.Load += new System.EventHandler(this.ColorSMSPanel_Load);
			this.previewPanel.ResumeLayout(false);
			this.editorPanel.ResumeLayout(false);
			this.phoneBgPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion


		/// <summary>
		/// Public so code outside the panel can read or reset whether the current work may be
		/// discarded; saveCurrentWorkandContinue uses it to decide whether to ask at all.
		/// </summary>
		public bool CanDisposeColorSMS
		{
			get 
			{
				return boolCanDisposeColorSMS; 
			}

			set
			{
				boolCanDisposeColorSMS = value; 
			}
		}

		/// <summary>
		/// Public view of the unsaved-work flag; after the Save branch of
		/// saveCurrentWorkandContinue it still reads true when the user backed out of the save
		/// dialog.
		/// </summary>
		public bool IsSaveColorSMS
		{
			get 
			{
				return boolSaveColorSMS; 
			}

			set
			{
				boolSaveColorSMS = value; 
			}
		}

		/// <summary>
		/// Besides the recipient tooltip, sets the label text, the length limit and the default
		/// text of the push-message box, all from Global.
		/// </summary>
		private void setToolTips()
		{
			btnRecipient.ToolTips = Global.ToolTips_addressBookCoolButton;
			WapPushMessageLabel.Text	= Global.Text_WapPushMessageLabel;
			txtWapPushMessage.MaxLength = Global.wapPushMessageMaxLen;
			txtWapPushMessage.Text = Global.Text_DefaultWAPMesgImage;
		}

		/// <summary>
		/// Appends the numbers to the recipient box, adding a comma only when the box already holds
		/// text: "111" plus "222,333" gives "111,222,333". The caret moves to the end so typing
		/// continues after the new entries.
		/// </summary>
		public void setTxtBoxPeople(string inputList)
		{
			try
			{
				// An empty input leaves the box unchanged, so no stray comma is added.
				if (inputList != string.Empty)
				{
					//add , if the list is not empty

					if (txtBoxPeople.Text != string.Empty)
						txtBoxPeople.Text += ",";

					txtBoxPeople.Text += inputList;
					txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;

				}
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("setTxtBoxPeople(string inputList) : " + e.ToString());
			}
		}


		/// <summary>
		/// Loads the last save folder into lastDir and keeps the INIFile in a field, because
		/// saveColorSMS writes the new folder back through the same object.
		/// </summary>
		private void readSettingINIFile()
		{
			// Read Setting.ini to get the last saving directory
			try
			{
				iniFile = new LormeVik.INI.INIFile(Global.File_SettingINI);
				string sTemp = iniFile.IniReadValue("LastSaveDir","ColorSMSSaveDir");
				lastDir = sTemp;
			}
			catch (Exception e)
			{
				// Any failure while opening or reading the ini falls back to the application
				// folder as the starting directory.
				lastDir = Application.StartupPath;
				if(Global.Debug > 0)MessageBox.Show("readSettingINIFile: " + e.ToString());
			}
		}
		/// <summary>
		/// Runs on the upload thread started by btnConfirmSend_Click. Every dialog and control
		/// change goes through onOwnThread so it happens on the panel's thread; it returns early on
		/// an empty list, a missing GIF or an oversized GIF.
		/// </summary>
		private void uploadFile()
		{
			try
			{
				// The false argument differs from the true used in btnConfirmSend_Click when the
				// same list is stored in the address book.
				string processedRecipientList = Global.returnRecipientList(txtBoxPeople.Text,false);

				// Drops numbers whose handset is not supported and warns about them; what remains
				// is comma-joined with no leading comma.
				processedRecipientList = checkRecipientMobileModelMMSSupport(processedRecipientList);
				
				// When every recipient was filtered out, the method ends here without a further
				// message beyond the rejection warning.
				if(processedRecipientList.Length < 1)return;

				if(processedRecipientList.Length < 1 || processedRecipientList == string.Empty)
				{
					// The boxes of this thread open on the panel's thread, which waits in Join meanwhile.
					Library.Common.onOwnThread(this, delegate
					{
						SendFailDialog SendFailDialog_objForm = new SendFailDialog();
						SendFailDialog_objForm.ShowDialog(this);
					}, false);
					return;
				}

				// The GIF is written by saveRTFtoBitmap; if that render failed there is no file to
				// send.
				if(!File.Exists(finalImagePath))
				{
					Library.Common.onOwnThread(this, delegate { MessageBox.Show(Global.Text_COLORSMS_IMAGE_NOT_FOUND, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information); }, false);
					return;
				}

				FileInfo f1 = new FileInfo(finalImagePath);
				// The size is checked again here because btnConfirmSend_Click re-rendered the GIF
				// after the send button was enabled against an earlier render.
				if(f1.Length > Global.MAX_MMS_SIZE)
				{
					Library.Common.onOwnThread(this, delegate { MessageBox.Show(Global.Text_SENDFILE_SIZE_TOO_LARGE, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information); }, false);
					return;
				}

				//count the number of recipient
				Global.intNoOfRecipientsHasSent = Library.Common.CountSubString(processedRecipientList, ',');

				CooLProtocol1 obj1 = new CooLProtocol1();
				// Blocks this worker thread while the file and the filtered list are uploaded; the
				// returned string is handed to errorHandler below.
				string strTmp = obj1.uploadDiyFile(finalImagePath, processedRecipientList, 0, txtWapPushMessage.Text);
				
				// A positive result from errorHandler with true counts as success and empties the
				// recipient box on the panel's thread.
				if (CooLProtocol1.errorHandler(strTmp, true) > 0)
				{
					// Successful send, clear the recipient list
					Library.Common.onOwnThread(this, delegate { txtBoxPeople.Text = ""; }, false);
				}
				else
				{
					// On failure errorHandler is called again with false, then the send button is
					// re-enabled so the user can retry.
					CooLProtocol1.errorHandler(strTmp, false);

					// unsuccessful, enable the send button
					Library.Common.onOwnThread(this, delegate { btnConfirmSend.EnableBtn = true; }, false);
				}  
				// The recipient counter is reset after either outcome so a later send starts from
				// 0.
				Global.intNoOfRecipientsHasSent = 0;
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("uploadFile: " + e.ToString());
				// Any exception during the upload also ends with the send-fail dialog, shown on
				// the panel's thread.
				Library.Common.onOwnThread(this, delegate
				{
					SendFailDialog SendFailDialog_objForm = new SendFailDialog();
					SendFailDialog_objForm.ShowDialog(this);
				}, false);
			}

		}

		/// <summary>
		/// Splits the list on commas and sorts each number into an accept or reject string, each
		/// built with a leading comma that is cut off at the end. For "111,222,333" with 222
		/// rejected, the accepted string becomes ",111,333" and then "111,333", and the warning
		/// shows "222" followed by Global.Text_WontSendJPG. An empty input splits into one empty
		/// entry, which is checked like any other.
		/// </summary>
		private string checkRecipientMobileModelMMSSupport(string inputRecipientList)
		{
			//get a list of recipient that support MMS
			ArrayList terminalSupportList = LormeVik.Library.Common.readSupportMobile(256);

			// Numbers are not trimmed, so spaces around commas stay part of each number passed to
			// checkRecipientSupport.
			string[] recipientList = inputRecipientList.Split( new Char[] {','} );
			string outputStr ="";
			string rejectStr ="";

			for(int i = 0; i < recipientList.Length;i++)
			{
				// The decision for each number comes from Library.Common.checkRecipientSupport
				// against the list read just above.
				if(LormeVik.Library.Common.checkRecipientSupport(recipientList[i],terminalSupportList)== true)
				{
					outputStr = outputStr + "," + recipientList[i];
				}
				else
				{
					rejectStr = rejectStr + "," + recipientList[i];
				}
			}

			//output warning message
			if(rejectStr.Length > 0)
			{
				//remove the starting ","
				//skip the first character
				Library.Common.onOwnThread(this, delegate { MessageBox.Show(rejectStr.Substring(1,rejectStr.Length-1) +  Global.Text_WontSendJPG, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Warning); }, false);
			}
			
			//remove the starting ","

			if(outputStr.Length > 0)
			{
				//skip the first character
				outputStr = outputStr.Substring(1,outputStr.Length-1);
			}

			// Returns an empty string when no number was accepted, which makes uploadFile stop.
			return outputStr;
		}

		/// <summary>
		/// Decides support for one number from the address book: a number that is not in the book
		/// is allowed, a contact whose brand is "-1" or whose type is "-" is allowed, and any other
		/// contact is allowed only when "brand,type" appears in inputMobileTypeList. An exception
		/// leaves the result false.
		/// </summary>
		private bool checkRecipientSupportMMS(string people, SortedList inputAddrBookDataList, ArrayList inputMobileTypeList)
		{
			// This function determines if a recipient's mobile model support MMS.
			bool isSupport = false;

			try
			{
				// The address book is a SortedList keyed by number, so the key lookup and
				// GetByIndex fetch the stored AddrBookData.
				if(inputAddrBookDataList.ContainsKey(people))
				{
					int j = inputAddrBookDataList.IndexOfKey(people);
					AddrBookData oAddrData = (AddrBookData) inputAddrBookDataList.GetByIndex(j);

					// The key has the same shape as the entries in inputMobileTypeList: brand "3"
					// and type "5" give "3,5".
					string mobileData = oAddrData.MobileBrand + "," + oAddrData.MobileType;

					if(oAddrData.MobileBrand == "-1" || oAddrData.MobileType == "-")
						isSupport = true;	// not have spec sheet, so send
					else if(inputMobileTypeList.Contains(mobileData))
						isSupport = true;
					else
						isSupport = false;

				}
				else
				{
					isSupport = true;	// not in the address book, so we allow to send
				}
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("checkRecipientSupportMMS: " + e.ToString());
			}

			return isSupport;
		}


		/// <summary>
		/// Enables sending only when no send is pending, at least one recipient is typed, the
		/// editor has text and the last measured GIF is within Global.MAX_MMS_SIZE. It runs when
		/// the recipient box changes and after each render on the worker path.
		/// </summary>
		public void enableConfirmSendBtn()
		{
			try
			{
				// All four tests must hold; a single failing test disables the button.
				if (!sendingNow && txtBoxPeople.Text != string.Empty && contentRTB.Text != "" && fileSize <= Global.MAX_MMS_SIZE)
				{
					// Enable send button if there is at least one recipient and 
					// there is content within the size limit
					btnConfirmSend.EnableBtn = true;
				}
				else
				{
					btnConfirmSend.EnableBtn = false;
				}
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("enableConfirmSendBtn: " + e.ToString());
			}
		}
		/// <summary>
		/// Mirrors the editor's selection state onto the toolbar toggles; it runs on every
		/// selection change so the buttons reflect the text under the caret.
		/// </summary>
		private void UpdateToolbar()
		{
			try
			{
				Font currentFont;

				// RichTextBox.SelectionFont is null when the selection spans more than one font,
				// so the control's base font is used for the bold, italic, underline and strikeout
				// states.
				if (contentRTB.SelectionFont != null)
					currentFont = contentRTB.SelectionFont;
				else
					currentFont = contentRTB.Font;

				btnBold.Selected = currentFont.Bold;
				btnItalic.Selected = currentFont.Italic;
				btnUnderline.Selected = currentFont.Underline;
				btnStrikeout.Selected = currentFont.Strikeout;
				btnAlignLeft.Selected = ( contentRTB.SelectionAlignment == HorizontalAlignment.Left );
				btnAlignCenter.Selected = ( contentRTB.SelectionAlignment == HorizontalAlignment.Center );
				btnAlignRight.Selected = ( contentRTB.SelectionAlignment == HorizontalAlignment.Right );
				btnBulletin.Selected = contentRTB.SelectionBullet;
                
				// Sub- and superscript state comes from AdvRichTextBox helpers, since RichTextBox
				// has no property for them.
				btnSubScript.Selected = contentRTB.IsSubScript();
				btnSuperScript.Selected = contentRTB.IsSuperScript();

			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("UpdateToolbar: " + e.ToString());
			}
		}

		/// <summary>
		/// Scales a bitmap by zoomRatio with bicubic filtering. The new size is truncated to whole
		/// pixels: 0.5 on 256 by 101 gives 128 by 50.
		/// </summary>
		private Bitmap changeMagnificationRatio(Bitmap sourceBitmap, float zoomRatio)
		{
			// The target is created before the try, so even when drawing fails the caller gets a
			// bitmap of the right size, left blank.
			Bitmap newBitmap = new Bitmap((int)(sourceBitmap.Width * zoomRatio), (int)(sourceBitmap.Height * zoomRatio));
			try
			{

				Graphics gTemp = Graphics.FromImage(newBitmap);
				gTemp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				gTemp.DrawImage(sourceBitmap
					, new System.Drawing.Rectangle(0, 0, newBitmap.Width, newBitmap.Height)
					, new System.Drawing.Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height)
					, System.Drawing.GraphicsUnit.Pixel);
				gTemp.Dispose();
				// Source and target rectangles cover both whole images, so the full source is
				// stretched onto the full target.
				return newBitmap;
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("changeMagnificationRatio: " + e.ToString());
			}

			return newBitmap;
	
		}

		/// <summary>
		/// Resizes by sampling each target pixel from the source. Bilinear mode blends the four
		/// neighbouring source pixels; the other mode takes the nearest pixel at or below the
		/// scaled position. It returns null when anything throws.
		/// </summary>
		public static System.Drawing.Bitmap ResizeBitmap(System.Drawing.Bitmap b, int nWidth, int nHeight, bool bBilinear)
		{
			try
			{
				// Works from a clone so that reassigning b to the new bitmap does not lose the
				// source pixels.
				System.Drawing.Bitmap copy = (System.Drawing.Bitmap) b.Clone();

				b = new System.Drawing.Bitmap(nWidth, nHeight, copy.PixelFormat);

				// Source pixels per target pixel: a 300-pixel source scaled to 256 gives 1.171875.
				double nXFactor = (double)copy.Width/(double)nWidth;
				double nYFactor = (double)copy.Height/(double)nHeight;

				// For x = 10 with factor 1.171875 the source position is 11.71875: floor 11, ceil
				// 12 and fraction 0.71875, so column 12 weighs 72% and column 11 weighs 28%.
				if(bBilinear)
				{
					double fraction_x, fraction_y, one_minus_x, one_minus_y;
					int ceil_x, ceil_y, floor_x, floor_y;
					Color c1 = new Color();
					Color c2 = new Color();
					Color c3 = new Color();
					Color c4 = new Color();
					byte red, green, blue;

					byte b1, b2;

					for (int x = 0; x < b.Width; ++x)
					{
						for (int y = 0; y < b.Height; ++y)
						{
							// Setup

							floor_x = (int) Math.Floor(x * nXFactor);
							floor_y = (int) Math.Floor(y * nYFactor);
							ceil_x = floor_x + 1;
							// At the last source column or row there is no neighbour beyond, so
							// the same pixel is used twice and the blend reduces to that pixel.
							if (ceil_x >= copy.Width) ceil_x = floor_x;
							ceil_y = floor_y + 1;
							if (ceil_y >= copy.Height) ceil_y = floor_y;
							fraction_x = x * nXFactor - floor_x;
							fraction_y = y * nYFactor - floor_y;
							one_minus_x = 1.0 - fraction_x;
							one_minus_y = 1.0 - fraction_y;

							c1 = copy.GetPixel(floor_x, floor_y);
							c2 = copy.GetPixel(ceil_x, floor_y);
							c3 = copy.GetPixel(floor_x, ceil_y);
							c4 = copy.GetPixel(ceil_x, ceil_y);

							// Blue

							b1 = (byte)(one_minus_x * c1.B + fraction_x * c2.B);

							// b1 blends the upper pair of pixels across x and b2 the lower pair;
							// the byte casts truncate, so 100.9 becomes 100.
							b2 = (byte)(one_minus_x * c3.B + fraction_x * c4.B);

							// The two row results are then blended across y; green and red repeat
							// the same steps.
							blue = (byte)(one_minus_y * b1 + fraction_y * b2);

							// Green

							b1 = (byte)(one_minus_x * c1.G + fraction_x * c2.G);

							b2 = (byte)(one_minus_x * c3.G + fraction_x * c4.G);

							green = (byte)(one_minus_y * b1 + fraction_y * b2);

							// Red

							b1 = (byte)(one_minus_x * c1.R + fraction_x * c2.R);

							b2 = (byte)(one_minus_x * c3.R + fraction_x * c4.R);

							red = (byte)(one_minus_y * b1 + fraction_y * b2);

							// Alpha is forced to 255, so transparency in the source is lost in the
							// resized copy.
							b.SetPixel(x, y, System.Drawing.Color.FromArgb(255, red, green, blue));
						}
					}
				}
				else
				{
					// Nearest-pixel mode: each target pixel copies the source pixel at the floored
					// scaled position.
					for(int x = 0; x < b.Width; ++x)
						for(int y = 0; y < b.Height; ++y)
							b.SetPixel(x, y, copy.GetPixel((int) Math.Floor(x * nXFactor), (int) Math.Floor(y * nYFactor)));
				}

				return b;
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("ResizeBitmap: " + e.ToString());
				return null;
			}
		}

		/// <summary>
		/// Renders the editor into a bitmap, halves it, reduces it to a palette with the shared
		/// quantizer, writes it to the given path as GIF and shows it in the preview. The worker,
		/// the send button and a GIF save all call it. When the editor has never reported a size,
		/// the zero-height bitmap throws, the exception is caught and nothing is written.
		/// </summary>
		private void saveRTFtoBitmap(string finalImagePath)
		{
			try
			{
				RtfToBitmap obj = new RtfToBitmap();

				// An odd height is rounded up to even so halving loses no row: 101 becomes 102 and
				// then 51.
				int tempHeight = contentSize.Height;

				if (tempHeight % 2 != 0)
					tempHeight++;

				// With the editor 280 pixels wide, this is 256 pixels, which becomes 128 after
				// halving and matches the 128-pixel preview box.
				previewImage = new System.Drawing.Bitmap(contentRTB.Width - 24, tempHeight);
				
				obj.RTFtoBitmap(ref contentRTB,ref previewImage);

				// The half-size copy replaces the full-size render; later steps use only this
				// copy.
				previewImage = changeMagnificationRatio(previewImage, 0.5F);

				// The quantized image is what is saved and shown, so the preview matches the file
				// being sent.
				quantized1 = quantizer.Quantize(previewImage);
				// Save overwrites the file at the path, which is how each render replaces the
				// previous temp.gif.
				quantized1.Save(finalImagePath, System.Drawing.Imaging.ImageFormat.Gif);

				// Show the result in the image so the user can see the preview in the editor
				preview_PictureBox.Height = previewImage.Height;
			
				// The preview shows the quantized bitmap, while its height above comes from
				// previewImage; both have the same size.
				preview_PictureBox.Image = quantized1;
				preview_PictureBox.Refresh();
				previewPanel.Refresh();

			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("saveRTFtoBitmap: " + e.ToString());
			}
			
			//Force Fresh Garbage Collection
			GC.Collect();

		}

		/// <summary>
		/// Reads the GIF's length into fileSize and writes it into the label in whole kilobytes. If
		/// the file is missing, FileInfo.Length throws, the exception is caught and fileSize keeps
		/// its previous value.
		/// </summary>
		private void checkFileSize()
		{
			try
			{
				f1 = new FileInfo(finalImagePath);

				// enableConfirmSendBtn reads this value next, so it has to be set before that
				// call.
				fileSize = f1.Length;

				if(fileSize > Global.MAX_MMS_SIZE)
				{
					lblFileSize.ForeColor = Color.Red;
					// Rounded up: 1500 bytes is 1.46 KB and shows as 2.
					lblFileSize.Text = string.Format(Global.Text_FileSizeKBTooLarge, Math.Ceiling(fileSize/1024.0));
				}
				else
				{
					lblFileSize.ForeColor = Color.White;
					lblFileSize.Text = string.Format(Global.Text_FileSizeKB, Math.Ceiling(fileSize/1024.0));

				}
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("checkFileSize: " + e.ToString());
			}


		}

		/// <summary>
		/// Worker loop started at the end of Load. Every half second it checks isTextUpdated and,
		/// if set, has the panel's thread render, measure and update the send button. An exception
		/// anywhere ends the loop, because the catch sits outside the while.
		/// </summary>
		private void copyContentToPreview()
		{
			try
			{
				// The worker ends once the panel is disposed (the DIY dialog disposes it when it closes).
				while (!this.IsDisposed)
				{
					if (isTextUpdated)
					{

						// The order matters. The GIF must be written before checkFileSize reads
						// its length, and fileSize must be current before enableConfirmSendBtn
						// compares it with Global.MAX_MMS_SIZE. They read the editor and paint the
						// preview, so they run on the panel's thread: on Mono two threads drawing at
						// once corrupt GDI+.
						Library.Common.onOwnThread(this, delegate
						{
							saveRTFtoBitmap(finalImagePath);

							checkFileSize();

							enableConfirmSendBtn();

							// The flag is cleared only after the render and the size check have both
							// run, on the panel's thread, so an edit made after them sets it again.
							isTextUpdated = false;
						}, true);

						//Force Fresh Garbage Collection
						GC.Collect();

					}

					// The polling interval: a change shows in the preview up to half a second
					// later, plus the time the render takes.
					Thread.Sleep (500);
				}

			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("copyContentToPreview: " + e.ToString());
			}

		}

		/// <summary>
		/// Asks for a file name and writes the work as GIF, RTF or plain text according to the
		/// extension typed. A name with none of these extensions writes nothing, yet still marks
		/// the work as saved and updates the folder.
		/// </summary>
		public void saveColorSMS()
		{
			try
			{
				SaveFileDialog saveDialog = new SaveFileDialog();
				System.IO.Stream myStream;

				saveDialog.Filter = Global.Text_Filter_TXT_GIF_RTF;
				saveDialog.FilterIndex = 3;
				saveDialog.RestoreDirectory = false;  
				// The wait cursor is set before the dialog and restored after it on the normal
				// path.
				Cursor.Current = Cursors.WaitCursor;
				saveDialog.InitialDirectory = lastDir;

				if(saveDialog.ShowDialog() == DialogResult.OK) 
				{
					// OpenFile creates or truncates the chosen file; the stream is closed at once
					// so the writers below can open the path themselves.
					if((myStream = saveDialog.OpenFile()) != null)
					{
						string strName = saveDialog.FileName;
						myStream.Close();

						// Save the file according to which extension the user had chosen
						if(strName.ToLower().EndsWith(".gif"))
						{
							// A GIF save goes through the same render as the preview, so it also
							// refreshes the preview; it writes to the chosen path and leaves
							// finalImagePath alone.
							saveRTFtoBitmap(strName);
						}
						else if(strName.ToLower().EndsWith(".rtf"))
							contentRTB.SaveFile(strName, RichTextBoxStreamType.RichText);
						else if(strName.ToLower().EndsWith(".txt"))
							contentRTB.SaveFile(strName, RichTextBoxStreamType.PlainText);

						// Marks the work as saved; saveCurrentWorkandContinue reads these flags
						// right after calling this method.
						boolCanDisposeColorSMS = true;
						boolSaveColorSMS = false;

						// lastDir receives the full file name, while the ini receives only its
						// folder.
						lastDir = saveDialog.FileName;
						// Uses the INIFile opened in readSettingINIFile.
						iniFile.IniWriteValue("LastSaveDir","ColorSMSSaveDir",Path.GetDirectoryName(lastDir));
					}
				}

				Cursor.Current = Cursors.Default;
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("saveColorSMS: " + e.ToString());
			}

		}

		/// <summary>
		/// Returns false when the caller should stop. It asks only when the work cannot be
		/// discarded and is marked unsaved. "NotSave" discards and returns true, and "Cancel"
		/// returns false. "Save" returns false when the save did not complete. For example, an edit
		/// followed by Cancel makes btnNew_Click return without clearing the editor.
		/// </summary>
		private bool saveCurrentWorkandContinue()
		{
			// This function allows the user to save the current work (ColorSMS) before creating a new one
			// or continue the operation by discarding the existing work.

			bool saveStatus = true;

			try
			{
				// When the work may already be discarded, nothing is asked and the result stays
				// true.
				if (!CanDisposeColorSMS)
				{
					// Check whether there is any unsaved image
					if (IsSaveColorSMS)
					{
						SaveWarningForm saveWarningDialog = new SaveWarningForm();

						saveWarningDialog.ShowDialog(this);

						// The dialog's answer is compared as text; any other value leaves the
						// result true.
						if (saveWarningDialog.WarningState == "Save")
						{
							saveColorSMS();

							CanDisposeColorSMS = false;

							// saveColorSMS clears IsSaveColorSMS only on a completed save, so a
							// still-true flag means the user backed out of the file dialog.
							if (IsSaveColorSMS)
								saveStatus = false;

						}
						else if (saveWarningDialog.WarningState == "NotSave")
						{
							IsSaveColorSMS = false;
							CanDisposeColorSMS = true;
						}
						else if(saveWarningDialog.WarningState == "Cancel")
						{
							CanDisposeColorSMS = false;
							saveStatus = false;
						}


					}
					else
					{
						// Cannot-discard with nothing to save: no question is asked and the caller
						// may go on.
						CanDisposeColorSMS = false;
					}
				}
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)MessageBox.Show("saveCurrentWorkandContinue: " + e.ToString());
			}

			// Exceptions are only reported in debug mode, and the result stays true, so the caller
			// proceeds.
			return saveStatus;
		}

		/// <summary>
		/// Builds most of the UI and then starts the worker. The editor, both toolbar rows, the
		/// dialogs and the context menu must exist before btnAlignLeft_Click and the worker use
		/// them, which is why the thread starts last.
		/// </summary>
		private void ColorSMSPanel_Load(object sender, System.EventArgs e)
		{
			
			// Fixed temp path under the application folder, shared by the preview worker and the
			// upload.
			finalImagePath = Application.StartupPath + "/temp.gif";
				

			// Setting all the events
			setToolTips();
			// The send button starts disabled; enableConfirmSendBtn turns it on once a recipient
			// and content are present.
			btnConfirmSend.EnableBtn = false;
			
			fontDialog1 = new FontDialog();

			// These handlers are attached here rather than in InitializeComponent, so recipient
			// changes are only tracked after Load.
			this.txtBoxPeople.TextChanged += new System.EventHandler(this.txtBoxPeople_TextChanged);
			this.txtBoxPeople.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxPeople_KeyPress);
			this.txtBoxPeople.Leave +=new EventHandler(txtBoxPeople_Leave);

			// ----------------------------------------COLOR SMS BUTTONS----------------------------------------------
			// Start declaration of button controls --

			btnNew = new CoolButton();
			btnNew.BackColor = System.Drawing.Color.Black;
			btnNew.Location = new System.Drawing.Point(0, 0);
			btnNew.Size = new System.Drawing.Size(27, 22);
			btnNew.Name = "btnNew";
			// Each button image is an embedded resource. A wrong resource name gives a null
			// stream, Image.FromStream then throws, and Load has no try block to catch it.
			btnNew.OriginalImage		    = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnNewNormal.png"));
			btnNew.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnNewOver.png"));
			btnNew.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnNewDown.png"));
			btnNew.Click					+= new EventHandler(btnNew_Click);
			btnNew.ToolTips					= Global.ToolTips_ColorSMSClearContent;
			buttonPanel.Controls.Add(btnNew);


			btnSave = new CoolButton();
			btnSave.BackColor = System.Drawing.Color.Black;
			// First-row buttons are placed left to right with a 1-pixel gap: x is 0, 28, 56, 84
			// and so on. Each position depends on the button before it, so the order of these
			// blocks matters.
			btnSave.Location = new System.Drawing.Point(btnNew.Location.X + btnNew.Width + 1, 0);
			btnSave.Size = new System.Drawing.Size(27, 22);
			btnSave.Name = "btnSave";
			btnSave.OriginalImage		    = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSaveNormal.png"));
			btnSave.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSaveOver.png"));
			btnSave.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSaveDown.png"));
			btnSave.Click					+= new EventHandler(btnSave_Click);
			btnSave.ToolTips				= Global.ToolTips_ColorSMSSaveContent;
			buttonPanel.Controls.Add(btnSave);

			btnCut = new CoolButton();
			btnCut.BackColor = System.Drawing.Color.Black;
			btnCut.Location = new System.Drawing.Point(btnSave.Location.X + btnSave.Width + 1, 0);
			btnCut.Size = new System.Drawing.Size(27, 22);
			btnCut.Name = "btnCut";
			btnCut.OriginalImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnCutNormal.png"));
			btnCut.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnCutOver.png"));
			btnCut.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnCutDown.png"));
			btnCut.Click					+= new EventHandler(btnCut_Click);
			btnCut.ToolTips					= Global.ToolTips_cut;
			buttonPanel.Controls.Add(btnCut);

			btnCopy = new CoolButton();
			btnCopy.BackColor = System.Drawing.Color.Black;
			btnCopy.Location = new System.Drawing.Point(btnCut.Location.X + btnCut.Width + 1, 0);
			btnCopy.Size = new System.Drawing.Size(27, 22);
			btnCopy.Name = "btnCopy";
			btnCopy.OriginalImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnCopyNormal.png"));
			btnCopy.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnCopyOver.png"));
			btnCopy.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnCopyDown.png"));
			btnCopy.Click					+= new EventHandler(btnCopy_Click);
			btnCopy.ToolTips				= Global.ToolTips_copy;
			buttonPanel.Controls.Add(btnCopy);

			btnPaste = new CoolButton();
			btnPaste.BackColor = System.Drawing.Color.Black;
			btnPaste.Location = new System.Drawing.Point(btnCopy.Location.X + btnCopy.Width + 1, 0);
			btnPaste.Size = new System.Drawing.Size(27, 22);
			btnPaste.Name = "btnCopy";
			btnPaste.OriginalImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnPasteNormal.png"));
			btnPaste.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnPasteOver.png"));
			btnPaste.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnPasteDown.png"));
			btnPaste.Click					+= new EventHandler(btnPaste_Click);
			btnPaste.ToolTips				= Global.ToolTips_paste;
			buttonPanel.Controls.Add(btnPaste);

			btnAlignLeft = new CoolToggleButton();
			btnAlignLeft.BackColor = System.Drawing.Color.Black;
			btnAlignLeft.Location = new System.Drawing.Point(btnPaste.Location.X + btnPaste.Width + 1, 0);
			btnAlignLeft.Size = new System.Drawing.Size(27, 22);
			btnAlignLeft.Name = "btnAlignLeft";
			btnAlignLeft.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignLeftNormal.png"));
			btnAlignLeft.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignLeftOver.png"));
			btnAlignLeft.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignLeftDown.png"));
			// The selected state of a toggle button reuses its pressed image.
			btnAlignLeft.SelectedImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignLeftDown.png"));
			btnAlignLeft.Selected			= false;
			btnAlignLeft.Click				+= new EventHandler(btnAlignLeft_Click);
			btnAlignLeft.ToolTips			= Global.ToolTips_leftAlign;
			buttonPanel.Controls.Add(btnAlignLeft);

			btnAlignCenter = new CoolToggleButton();
			btnAlignCenter.BackColor = System.Drawing.Color.Black;
			btnAlignCenter.Location = new System.Drawing.Point(btnAlignLeft.Location.X + btnAlignLeft.Width + 1, 0);
			btnAlignCenter.Size = new System.Drawing.Size(27, 22);
			btnAlignCenter.Name = "btnAlignCenter";
			btnAlignCenter.OriginalImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignCenterNormal.png"));
			btnAlignCenter.MouseOverImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignCenterOver.png"));
			btnAlignCenter.MouseDownImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignCenterDown.png"));
			btnAlignCenter.SelectedImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignCenterDown.png"));
			btnAlignCenter.Selected			= false;
			btnAlignCenter.Click			+= new EventHandler(btnAlignCenter_Click);
			btnAlignCenter.ToolTips			= Global.ToolTips_centreAlign;
			buttonPanel.Controls.Add(btnAlignCenter);

			btnAlignRight = new CoolToggleButton();
			btnAlignRight.BackColor = System.Drawing.Color.Black;
			btnAlignRight.Location = new System.Drawing.Point(btnAlignCenter.Location.X + btnAlignCenter.Width + 1, 0);
			btnAlignRight.Size = new System.Drawing.Size(27, 22);
			btnAlignRight.Name = "btnAlignRight";
			btnAlignRight.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignRightNormal.png"));
			btnAlignRight.MouseOverImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignRightOver.png"));
			btnAlignRight.MouseDownImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignRightDown.png"));
			btnAlignRight.SelectedImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnAlignRightDown.png"));
			btnAlignRight.Selected			= false;
			btnAlignRight.Click				+= new EventHandler(btnAlignRight_Click);
			btnAlignRight.ToolTips			= Global.ToolTips_rightAlign;
			buttonPanel.Controls.Add(btnAlignRight);

			btnBulletin = new CoolToggleButton();
			btnBulletin.BackColor = System.Drawing.Color.Black;
			btnBulletin.Location = new System.Drawing.Point(btnAlignRight.Location.X + btnAlignRight.Width + 1, 0);
			btnBulletin.Size = new System.Drawing.Size(27, 22);
			btnBulletin.Name = "btnBulletin";
			btnBulletin.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBulletinNormal.png"));
			btnBulletin.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBulletinOver.png"));
			btnBulletin.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBulletinDown.png"));
			btnBulletin.SelectedImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBulletinDown.png"));
			btnBulletin.Selected			= false;
			btnBulletin.ToolTips			= Global.ToolTips_ColorSMSBulletin;
			btnBulletin.Click				+= new EventHandler(btnBulletin_Click);
			buttonPanel.Controls.Add(btnBulletin);


// Start of second line / column 1
			btnIcon = new CoolButton();
			btnIcon.BackColor = System.Drawing.Color.Black;
			// The second row starts below btnNew, at x 0 and y 22.
			btnIcon.Location = new System.Drawing.Point(btnNew.Location.X, btnNew.Height);
			btnIcon.Size = new System.Drawing.Size(27, 22);
			btnIcon.Name = "btnIcon";
			btnIcon.OriginalImage		    = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnIconNormal.png"));
			btnIcon.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnIconOver.png"));
			btnIcon.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnIconDown.png"));
			btnIcon.Click					+= new EventHandler(btnIcon_Click);
			btnIcon.ToolTips				= Global.ToolTips_emotion;

			btnBold = new CoolToggleButton();
			btnBold.BackColor = System.Drawing.Color.Black;
			// btnBold takes btnIcon's position; the rest of the second row then follows it in
			// 28-pixel steps.
			btnBold.Location = new System.Drawing.Point(btnIcon.Location.X, btnIcon.Location.Y);
			btnBold.Size = new System.Drawing.Size(27, 22);
			btnBold.Name = "btnBold";
			btnBold.OriginalImage		    = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBoldNormal.png"));
			btnBold.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBoldOver.png"));
			btnBold.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBoldDown.png"));
			btnBold.SelectedImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBoldDown.png"));
			btnBold.Selected				= false;
			btnBold.Click					+= new EventHandler(btnBold_Click);
			btnBold.ToolTips				= Global.ToolTips_bold;
			buttonPanel.Controls.Add(btnBold);

			btnItalic = new CoolToggleButton();
			btnItalic.BackColor = System.Drawing.Color.Black;
			btnItalic.Location = new System.Drawing.Point(btnBold.Location.X + btnBold.Width + 1, btnBold.Location.Y);
			btnItalic.Size = new System.Drawing.Size(27, 22);
			btnItalic.Name = "btnItalic";
			btnItalic.OriginalImage		    = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnItalicNormal.png"));
			btnItalic.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnItalicOver.png"));
			btnItalic.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnItalicDown.png"));
			btnItalic.SelectedImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnItalicDown.png"));
			btnItalic.Selected				= false;
			btnItalic.Click					+= new EventHandler(btnItalic_Click);
			btnItalic.ToolTips				= Global.ToolTips_italic;
			buttonPanel.Controls.Add(btnItalic);

			btnUnderline = new CoolToggleButton();
			btnUnderline.BackColor = System.Drawing.Color.Black;
			btnUnderline.Location = new System.Drawing.Point(btnItalic.Location.X + btnItalic.Width + 1, btnItalic.Location.Y);
			btnUnderline.Size = new System.Drawing.Size(27, 22);
			btnUnderline.Name = "btnUnderline";
			btnUnderline.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnUnderlineNormal.png"));
			btnUnderline.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnUnderlineOver.png"));
			btnUnderline.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnUnderlineDown.png"));
			btnUnderline.SelectedImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnUnderlineDown.png"));
			btnUnderline.Selected			= false;
			btnUnderline.Click				+= new EventHandler(btnUnderline_Click);
			btnUnderline.ToolTips			= Global.ToolTips_underline;
			buttonPanel.Controls.Add(btnUnderline);

			btnStrikeout = new CoolToggleButton();
			btnStrikeout.BackColor = System.Drawing.Color.Black;
			btnStrikeout.Location = new System.Drawing.Point(btnUnderline.Location.X + btnUnderline.Width + 1, btnUnderline.Location.Y);
			btnStrikeout.Size = new System.Drawing.Size(27, 22);
			btnStrikeout.Name = "btnUnderbtnStrikeoutLine";
			btnStrikeout.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnStrikeoutNormal.png"));
			btnStrikeout.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnStrikeoutOver.png"));
			btnStrikeout.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnStrikeoutDown.png"));
			btnStrikeout.SelectedImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnStrikeoutDown.png"));
			btnStrikeout.Selected			= false;
			btnStrikeout.Click				+= new EventHandler(btnStrikeout_Click);
			btnStrikeout.ToolTips			= Global.ToolTips_strikeout;
			buttonPanel.Controls.Add(btnStrikeout);

			btnSubScript = new CoolToggleButton();
			btnSubScript.BackColor = System.Drawing.Color.Black;
			btnSubScript.Location = new System.Drawing.Point(btnStrikeout.Location.X + btnStrikeout.Width + 1, btnStrikeout.Location.Y);
			btnSubScript.Size = new System.Drawing.Size(27, 22);
			btnSubScript.Name = "btnSubScript";
			btnSubScript.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSubScriptNormal.png"));
			btnSubScript.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSubScriptOver.png"));
			btnSubScript.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSubScriptDown.png"));
			btnSubScript.SelectedImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSubScriptDown.png"));
			btnSubScript.Selected			= false;
			btnSubScript.Click				+= new EventHandler(btnSubScript_Click);
			btnSubScript.ToolTips			= Global.ToolTips_subscript;
			buttonPanel.Controls.Add(btnSubScript);

			btnSuperScript = new CoolToggleButton();
			btnSuperScript.BackColor = System.Drawing.Color.Black;
			btnSuperScript.Location = new System.Drawing.Point(btnSubScript.Location.X + btnSubScript.Width + 1, btnSubScript.Location.Y);
			btnSuperScript.Size = new System.Drawing.Size(27, 22);
			btnSuperScript.Name = "btnSuperScript";
			btnSuperScript.OriginalImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSuperScriptNormal.png"));
			btnSuperScript.MouseOverImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSuperScriptOver.png"));
			btnSuperScript.MouseDownImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSuperScriptDown.png"));
			btnSuperScript.SelectedImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnSuperScriptDown.png"));
			btnSuperScript.Selected			= false;
			btnSuperScript.Click			+= new EventHandler(btnSuperScript_Click);
			btnSuperScript.ToolTips			= Global.ToolTips_superscript;
			buttonPanel.Controls.Add(btnSuperScript);

			btnFont = new CoolButton();
			btnFont.BackColor = System.Drawing.Color.Black;
			btnFont.Location = new System.Drawing.Point(btnSuperScript.Location.X + btnSuperScript.Width + 1, btnSuperScript.Location.Y);
			btnFont.Size = new System.Drawing.Size(27, 22);
			btnFont.Name = "btnFont";
			btnFont.OriginalImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnFontNormal.png"));
			btnFont.MouseOverImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnFontOver.png"));
			btnFont.MouseDownImage			= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnFontDown.png"));
			btnFont.ToolTips				= Global.ToolTips_font;
			btnFont.Click					+= new EventHandler(btnFont_Click);
			buttonPanel.Controls.Add(btnFont);

			btnFontColor = new CoolButton();
			btnFontColor.BackColor = System.Drawing.Color.Black;
			btnFontColor.Location = new System.Drawing.Point(btnFont.Location.X + btnFont.Width + 1, btnFont.Location.Y);
			btnFontColor.Size = new System.Drawing.Size(27, 22);
			btnFontColor.Name = "btnFontColor";
			btnFontColor.OriginalImage  = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnFontColorNormal.png"));
			btnFontColor.MouseOverImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnFontColorOver.png"));
			btnFontColor.MouseDownImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnFontColorDown.png"));
			btnFontColor.ToolTips			= Global.ToolTips_ColorSMSFontColor;
			btnFontColor.Click				+= new EventHandler(btnFontColor_Click);
			buttonPanel.Controls.Add(btnFontColor);

			btnBgColor = new CoolButton();
			btnBgColor.BackColor = System.Drawing.Color.Black;
			btnBgColor.Location = new System.Drawing.Point(btnFontColor.Location.X + btnFontColor.Width + 1, btnFontColor.Location.Y);
			btnBgColor.Size = new System.Drawing.Size(27, 22);
			btnBgColor.Name = "btnBgColor";
			btnBgColor.OriginalImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBgNormal.png"));
			btnBgColor.MouseOverImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBgOver.png"));
			btnBgColor.MouseDownImage	= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnBgDown.png"));
			btnBgColor.Click			+= new EventHandler(btnBgColor_Click);
			btnBgColor.ToolTips			= Global.ToolTips_ColorSMSBgColor;
			buttonPanel.Controls.Add(btnBgColor);

			btnInsertImage = new CoolButton();
			btnInsertImage.BackColor = System.Drawing.Color.Black;
			btnInsertImage.Location = new System.Drawing.Point(btnBgColor.Location.X + btnBgColor.Width + 1, btnBgColor.Location.Y);
			btnInsertImage.Size = new System.Drawing.Size(27, 22);
			btnInsertImage.Name = "btnInsertImage";
			btnInsertImage.OriginalImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnInsertImageNormal.png"));
			btnInsertImage.MouseOverImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnInsertImageOver.png"));
			btnInsertImage.MouseDownImage		= Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ColorSMS.btnInsertImageDown.png"));
			btnInsertImage.Click				+= new EventHandler(btnInsertImage_Click);
			btnInsertImage.ToolTips				= Global.ToolTips_insertImage;
			buttonPanel.Controls.Add(btnInsertImage);

			/////////////////////////////////////////////////////////////
			//// End of initialization

			colorDialog = new ColorDialog();
			fontDialog = new FontDialog();
			fontDialog.ShowColor = false;

			// The editor is created here and added to editorPanel, after the toolbar buttons whose
			// handlers it serves.
			contentRTB = new AdvRichTextBox();
			contentRTB.BackColor = System.Drawing.Color.White;
			contentRTB.Location	= new System.Drawing.Point(30, 70);
			contentRTB.Name = "CoOL!Pad";
			contentRTB.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
			// Its width feeds saveRTFtoBitmap: 280 minus 24 gives the 256-pixel render.
			contentRTB.Size = new System.Drawing.Size(280, 250);
			contentRTB.TabIndex = 6;
			contentRTB.Text = "";
			// KeyDown raises the render flag, ContentsResized records the render height,
			// SelectionChanged syncs the toolbar and TextChanged marks the work unsaved.
			contentRTB.KeyDown += new System.Windows.Forms.KeyEventHandler(contentRTB_KeyDown);
			contentRTB.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(contentRTB_ContentsResized);
			contentRTB.SelectionChanged += new System.EventHandler(contentRTB_SelectionChanged);
			contentRTB.TextChanged += new System.EventHandler(contentRTB_TextChanged);
			editorPanel.Controls.Add(contentRTB);

			// The preview background follows the editor's, so any area outside the rendered image
			// matches it.
			preview_PictureBox.BackColor					= contentRTB.BackColor;
			this.previewPanel.BackColor						= contentRTB.BackColor;
			// Size 20 is the default and is replaced below when the ini holds a saved font.
			contentRTB.Font = new Font(contentRTB.Font.FontFamily.Name,20);
			// Set the default font and color for the editor is not empty ("" is empty, so length must more than 1)
			String lastSelFontFamlilyName = Global.ini.IniReadValue("ColorSMS", "familyName");
			String lastSelFontSize = Global.ini.IniReadValue("ColorSMS", "emSize");
			String lastSelFontColor = Global.ini.IniReadValue("ColorSMS", "ForeColor");
			if (lastSelFontFamlilyName.Length > 0 && lastSelFontSize.Length > 0)
			{
				contentRTB.Font = new System.Drawing.Font(lastSelFontFamlilyName, (float)Convert.ToDouble(lastSelFontSize));
			}

			if (lastSelFontColor.Length > 0)
			{
				// The colour was stored as the integer from Color.ToArgb in btnFont_Click, so
				// FromArgb restores the same colour.
				contentRTB.ForeColor = System.Drawing.Color.FromArgb(int.Parse(lastSelFontColor));
			}
			#region Right Click Context menu items
			// A WinForms MenuItem whose text is "-" is drawn as a separator line.
			rightClickLine = new MenuItem("-");
			rightClickLine2 = new MenuItem("-");
			rightClickCopy = new MenuItem();
			rightClickPaste = new MenuItem();
			rightClickCut = new MenuItem();
			rightClickBold = new MenuItem();
			rightClickItalic = new MenuItem();
			rightClickUnderline = new MenuItem();
			rightClickStrike = new MenuItem();
			rightClickFont = new MenuItem();
			rightClickSubScript = new MenuItem();
			rightClickSuperScript = new MenuItem();
			rightClickFontColor = new MenuItem();
			rightClickBgColor = new MenuItem();

			// cut
			this.rightClickCut.Enabled = true;
			// These Index values follow the order of the array passed to AddRange below; the menu
			// shows the items in that array order.
			this.rightClickCut.Index = 0;
			this.rightClickCut.Text = Global.ToolTips_cut;
			this.rightClickCut.Click += new EventHandler(this.btnCut_Click);

			// copy
			this.rightClickCopy.Enabled = true;
			this.rightClickCopy.Index = 1;
			this.rightClickCopy.Text = Global.ToolTips_copy;
			this.rightClickCopy.Click += new EventHandler(this.btnCopy_Click);

			// paste
			this.rightClickPaste.Enabled = true;
			this.rightClickPaste.Index = 2;
			this.rightClickPaste.Text = Global.ToolTips_paste;
			this.rightClickPaste.Click += new EventHandler(this.btnPaste_Click);

			rightClickLine.Index = 3;
			rightClickLine.Enabled = false;

			// Bold
			this.rightClickBold.Enabled = true;
			this.rightClickBold.Index = 4;
			this.rightClickBold.Text = Global.ToolTips_bold;
			this.rightClickBold.Click += new EventHandler(this.btnBold_Click);

			// Italic
			this.rightClickItalic.Enabled = true;
			this.rightClickItalic.Index = 5;
			this.rightClickItalic.Text = Global.ToolTips_italic;
			this.rightClickItalic.Click += new EventHandler(this.btnItalic_Click);

			// Underline
			this.rightClickUnderline.Enabled = true;
			this.rightClickUnderline.Index = 6;
			this.rightClickUnderline.Text = Global.ToolTips_underline;
			this.rightClickUnderline.Click += new EventHandler(this.btnUnderline_Click);

			// Strikeout
			this.rightClickStrike.Enabled = true;
			this.rightClickStrike.Index = 7;
			this.rightClickStrike.Text = Global.ToolTips_strikeout;
			this.rightClickStrike.Click += new EventHandler(this.btnStrikeout_Click);

			// SubScript
			this.rightClickSubScript.Enabled = true;
			this.rightClickSubScript.Index = 8;
			this.rightClickSubScript.Text = Global.ToolTips_subscript;
			this.rightClickSubScript.Click += new EventHandler(this.btnSubScript_Click);

			// SuperScript
			this.rightClickSuperScript.Enabled = true;
			this.rightClickSuperScript.Index = 9;
			this.rightClickSuperScript.Text = Global.ToolTips_superscript;
			this.rightClickSuperScript.Click += new EventHandler(this.btnSuperScript_Click);

			rightClickLine2.Index = 10;
			rightClickLine2.Enabled = false;

			// Font
			this.rightClickFont.Enabled = true;
			this.rightClickFont.Index = 11;
			this.rightClickFont.Text = Global.ToolTips_font;
			this.rightClickFont.Click += new EventHandler(this.btnFont_Click);

			// Font Color
			this.rightClickFontColor.Enabled = true;
			this.rightClickFontColor.Index = 12;
			this.rightClickFontColor.Text = Global.ToolTips_ColorSMSFontColor;
			this.rightClickFontColor.Click += new EventHandler(this.btnFontColor_Click);

			// Background
			this.rightClickBgColor.Enabled = true;
			this.rightClickBgColor.Index = 13;
			this.rightClickBgColor.Text = Global.ToolTips_ColorSMSBgColor;
			this.rightClickBgColor.Click += new EventHandler(this.btnBgColor_Click);
			// The menu items call the toolbar handlers, so a bold from the menu flips btnBold's
			// state exactly as a click on the button does.
			MenuItem [] rightClickMenuItem = new MenuItem [] {this.rightClickCut,this.rightClickCopy,this.rightClickPaste,this.rightClickLine,this.rightClickBold,this.rightClickItalic,this.rightClickUnderline,this.rightClickStrike,this.rightClickSubScript,this.rightClickSuperScript,this.rightClickLine2,this.rightClickFont,this.rightClickFontColor,this.rightClickBgColor,};

			rightClickMenu = new ContextMenu();
			rightClickMenu.MenuItems.AddRange(rightClickMenuItem);
			// The menu is attached to the editor only, so right-clicking elsewhere on the panel
			// shows nothing.
			contentRTB.ContextMenu = rightClickMenu;
			#endregion

			// Sets the initial alignment and toolbar state. It also raises isTextUpdated, so the
			// worker renders once as soon as it starts.
			btnAlignLeft_Click(null, null);

			// Getting the last save SMS position
			readSettingINIFile();

			// Reset after setup so the panel starts with no unsaved work, whatever the setup above
			// changed.
			boolCanDisposeColorSMS = true;
			boolSaveColorSMS = false;

			// Start a thread to update the contents
			this.threadUpdateContent = new Thread(new ThreadStart(copyContentToPreview));
			// The render worker runs at the highest thread priority.
			this.threadUpdateContent.Priority = System.Threading.ThreadPriority.Highest;
			// Started last, when the editor and finalImagePath already exist for it to use.
			this.threadUpdateContent.Start();
		}

		/// <summary>
		/// On the first key press, shows the info label when Global.clientLocation is 1; "!Visible
		/// == true" just means the label is hidden. Nothing in this panel hides it again.
		/// </summary>
		private void txtWapPushMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{		
			if (Global.clientLocation == 1 && !WapPushMessageLabel.Visible == true)
			{
				WapPushMessageLabel.Visible = true;
			}
		}

		private void txtWapPushMessage_MouseEnter(object sender, System.EventArgs e)
		{		
			if (Global.clientLocation == 1 && !WapPushMessageLabel.Visible == true)
			{
				WapPushMessageLabel.Visible = true;
			}
		}

		/// <summary>
		/// Any recipient edit re-evaluates the send button.
		/// </summary>
		private void txtBoxPeople_TextChanged(object sender, System.EventArgs e)
		{

			enableConfirmSendBtn();

		}

		// Accept only lowercase letters, digits, commas and control keys
		private void txtBoxPeople_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				// Char.IsLower rejects capital letters; control characters such as Backspace pass
				// this test.
				if (!System.Char.IsLower(e.KeyChar) && !System.Char.IsDigit(e.KeyChar) && e.KeyChar != ',' && !System.Char.IsControl(e.KeyChar))
				{
					e.Handled = true;
				}
					else if(e.KeyChar == 13)
				{
					e.Handled = true;	
				}
			}
			catch(Exception err)
			{
				if(Global.Debug > 0)MessageBox.Show("txtBoxPeople_KeyPress: " + err.ToString());
			}
		}

		//Format list
		private void txtBoxPeople_Leave(object sender, System.EventArgs e)
		{
			// The list is passed through Global.filterRecipientList only when the box is left, and
			// only if the box is not empty.
			try
			{
				if(txtBoxPeople.Text != string.Empty)
				{
					txtBoxPeople.Text = Global.filterRecipientList(txtBoxPeople.Text);
					txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
				}
			}
			catch(Exception err)
			{
				if(Global.Debug > 0)MessageBox.Show("txtBoxPeople_Leave: " + err.ToString());
			}
		}

		/// <summary>
		/// Logs in first and opens the address book only when login returns true; the chosen
		/// numbers are appended to the recipient box.
		/// </summary>
		private void btnRecipient_Click(object sender, System.EventArgs e)
		{

			try
			{
				CooLProtocol1 oProtocol1Obj = new CooLProtocol1();

				// login runs on the UI thread, so the panel waits for it.
				if  (oProtocol1Obj.login ())
				{
					AddrBookForm addrBookForm = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE);

					addrBookForm.ShowDialog(this);

					// The picker's list is appended rather than replacing what was typed.
					setTxtBoxPeople(addrBookForm.getPeopleList());
				}
	
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("70 ="+ex);
				if(Global.Debug > 0)MessageBox.Show("btnRecipient_Click(object sender, System.EventArgs e) : " + ex.ToString());
			}
		}

		/// <summary>
		/// Renders a fresh GIF on the UI thread, asks for a new login if needed, then starts
		/// uploadFile on its own thread. It stores the recipients in the address book, disables the
		/// button and blocks in Join for at most Global.SendButtonRestoreTime. While it waits,
		/// uploadFile's dialogs are run on this thread through onOwnThread.
		/// </summary>
		private void btnConfirmSend_Click(object sender, System.EventArgs e)
		{

			try
			{
				finalImagePath = Application.StartupPath + "/temp.gif";
				// Rendering here, before the upload thread starts, makes the upload send what is
				// currently in the editor rather than the last preview.
				saveRTFtoBitmap(finalImagePath);
				
				// Send the image


				if(Global.isLogin == false)
				{
					ReLoginDialog ReLoginDialog_objForm = new ReLoginDialog();
					ReLoginDialog_objForm.ShowDialog(Global.mainform);
				}

				// Checked again because the re-login dialog may have changed Global.isLogin; when
				// login still fails, nothing is sent.
				if(Global.isLogin == true)
				{


					// The upload runs off the UI thread; everything it does to the UI goes through
					// onOwnThread.
					Thread uploadThread = new Thread (new ThreadStart(this.uploadFile));
			
					uploadThread.Name =    "uploadDIYColorSMS";		//id can't be duplicated but diyname can.
			

					uploadThread.Start();

					// Add recipientListTemp to the AddrBook before clearing it

					string sendMemberNoList = Global.returnRecipientList(txtBoxPeople.Text,true);  /* save both subs&non-subs */
					AddrBookForm addrBookObj = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
		
					// Numbers are saved to the address book at once, before the upload result is
					// known.
					addrBookObj.autoSaveRecipientNo(sendMemberNoList);
					
					// Set before Join so that a recipient change during the wait cannot re-enable
					// the button.
					sendingNow = true;
					btnConfirmSend.EnableBtn = false;

					// When the timeout expires first, the upload keeps running; the button stays
					// disabled until uploadFile re-enables it on failure or enableConfirmSendBtn
					// runs again.
					uploadThread.Join(Global.SendButtonRestoreTime);

					// Cleared after the wait, whether the upload finished or the timeout expired.
					sendingNow = false;
				}
			}
			catch (Exception exc)
			{
				if(Global.Debug > 0)MessageBox.Show("btnConfirmSend_Click: " + exc.ToString());
			}
		}

		private void contentRTB_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				// Keys sent while the IME is composing do not count as a text change
				if(e.KeyCode == System.Windows.Forms.Keys.ProcessKey)
					isTextUpdated = false;
				else
					isTextUpdated = true;
			}
			catch(Exception err)
			{
				if(Global.Debug > 0)MessageBox.Show("contentRTB_KeyDown: " + err.ToString());
			}
		}

		/// <summary>
		/// The rectangle is the size the content needs, not the visible area, so long content
		/// renders at full height.
		/// </summary>
		private void contentRTB_ContentsResized(object sender, System.Windows.Forms.ContentsResizedEventArgs e)
		{
			contentSize = e.NewRectangle.Size;
		}

		/// <summary>
		/// Any text change marks the work unsaved; the render flag is raised separately by KeyDown
		/// and by the buttons.
		/// </summary>
		private void contentRTB_TextChanged(object sender, System.EventArgs e)
		{
			try
			{

				boolCanDisposeColorSMS = false;
				boolSaveColorSMS = true;
			}
			catch(Exception err)
			{
				if(Global.Debug > 0)MessageBox.Show("contentRTB_TextChanged: " + err.ToString());
			}
		}

		/// <summary>
		/// Keeps the toggle buttons in step with the formatting at the caret.
		/// </summary>
		private void contentRTB_SelectionChanged(object sender, System.EventArgs e)
		{
			UpdateToolbar();
		}

		/// <summary>
		/// Picks an image file, scales it down to 256 pixels wide when it is wider and inserts it
		/// into the editor. The file is refused while another process has it open, and the folder
		/// is remembered in the ini.
		/// </summary>
		private void btnInsertImage_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog dlgLoad = new OpenFileDialog();
				
				dlgLoad.RestoreDirectory = true;
				dlgLoad.CheckFileExists = true;
				dlgLoad.CheckPathExists = true;
				dlgLoad.Multiselect = false; 
				dlgLoad.Filter = Global.Text_Filter_AllImage;

				// Get the folder name of the last opened file
				string sTemp = Global.ini.IniReadValue("ColorSMS","LastOpenedFolder");
				// A stored folder is used only when it is longer than one character.
				if(sTemp.Length > 1) dlgLoad.InitialDirectory = sTemp;

				// The folder is saved even when the file then turns out to be in use.
				if(dlgLoad.ShowDialog() == DialogResult.OK && dlgLoad.FileNames.Length > 0)
				{

					// Save the folder name of the last opened file
					Global.ini.IniWriteValue("ColorSMS", "LastOpenedFolder",Path.GetDirectoryName(dlgLoad.FileName));

					//Make sure the file is not being used before attempting to open it
					if(Library.Common.isFileOpened(dlgLoad.FileName))
					{
						MessageBox.Show(Global.Text_FileBeingUsed, Global.Text_CoOL);
					}
					else
					{
						// Image.FromFile keeps the file open while the image is alive.
						Image getImage = Image.FromFile(dlgLoad.FileName);


						// Resize the image if necessary
						Bitmap newImage = new Bitmap(getImage);

						// max width for r380 is 256
						if (getImage.Width > 256)
						{
							// A 512 by 300 image gives ratio 2.0, a height of 150, and is inserted
							// at 256 by 150.
							double croppedRatio = (double)getImage.Width /256;
							int croppedHeight = (int)Math.Round(getImage.Height / croppedRatio);

							// The bilinear path of ResizeBitmap is used; on failure that method
							// returns null.
							newImage = ResizeBitmap(newImage, 256, croppedHeight, true); 
						}
						
						// Inserting an image raises no KeyDown, so the next line raises the render
						// flag itself.
						contentRTB.InsertImage(newImage);
						isTextUpdated = true;

					}
				}
			}
			catch(Exception exc)
			{
				if(Global.Debug > 0)MessageBox.Show("btnInsertImage_Click: " + exc.ToString());
			}
		}

		/// <summary>
		/// Clears the editor after saveCurrentWorkandContinue has had the chance to save or cancel.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Allow saving ColorSMS before creating a new one
			try
			{
				// A false result means the user cancelled or a save did not complete, so the
				// content is kept.
				if (!saveCurrentWorkandContinue())
					return;

				// Then Create a new ColorSMS as requested by the user
				contentRTB.Text = "";

				// These come after clearing because setting Text fires TextChanged, which marks
				// the work unsaved again.
				boolCanDisposeColorSMS = true;
				boolSaveColorSMS = false;
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnNew_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// The Save button skips the unsaved-work check and goes straight to the file dialog.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Allow saving ColorSMS
			saveColorSMS();
		}

		/// <summary>
		/// Cuts only when text is selected; an empty selection does nothing.
		/// </summary>
		private void btnCut_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (contentRTB.SelectedText != "")
				{
					contentRTB.Cut();
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnCut_Click: " + ex.ToString());
			}
		}

		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Copies only a non-empty selection.
				if (contentRTB.SelectionLength > 0)
				{
					contentRTB.Copy();
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnCopy_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// Changes made from buttons and menus raise no KeyDown in the editor, so this handler and
		/// the formatting handlers set isTextUpdated themselves.
		/// </summary>
		private void btnPaste_Click(object sender, System.EventArgs e)
		{
			try
			{

				contentRTB.Paste();
				isTextUpdated = true;
				
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnPaste_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// Resets the clicked-icon index to -1 before showing the emotion panel, so the
		/// VisibleChanged handler inserts only an icon picked after this click.
		/// </summary>
		private void btnIcon_Click(object sender, System.EventArgs e)
		{
			try
			{
				// -1 is the "nothing picked" value tested in objIMEmotionPanel_VisibleChanged.
				Global.IMEmotionIconClickedIndex = -1;
				objIMEmotionPanel.Visible=true;
				objIMEmotionPanel.BringToFront();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnIcon_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// Toggles bold on the selection by flipping the button's state and applying the matching
		/// call. The context menu calls the same method, so the button's state decides the
		/// direction. Italic, underline, strikeout, subscript and superscript below follow the same
		/// pattern.
		/// </summary>
		private void btnBold_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The button's state is trusted rather than the text; UpdateToolbar keeps it in
				// step on every selection change.
				if (!btnBold.Selected)
				{
					btnBold.Selected = !btnBold.Selected;
					contentRTB.SetSelectionBoldOn();
				}
				else
				{
					btnBold.Selected = !btnBold.Selected;
					contentRTB.SetSelectionBoldOff();
				}
				// Formatting raises no KeyDown, so the render flag is raised here and the focus
				// goes back to the editor.
				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnBold_Click: " + ex.ToString());
			}
		}

		private void btnItalic_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnItalic.Selected)
				{
					btnItalic.Selected = !btnItalic.Selected;
					contentRTB.SetSelectionItalicOn();
				}
				else
				{
					btnItalic.Selected = !btnItalic.Selected;
					contentRTB.SetSelectionItalicOff();
				}
				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnItalic_Click: " + ex.ToString());
			}
		}

		private void btnUnderline_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnUnderline.Selected)
				{
					btnUnderline.Selected = !btnUnderline.Selected;
					contentRTB.SetSelectionUnderlineOn();
				}
				else
				{
					btnUnderline.Selected = !btnUnderline.Selected;
					contentRTB.SetSelectionUnderlineOff();
				}
				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnUnderline_Click: " + ex.ToString());
			}
		}

		private void btnStrikeout_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnStrikeout.Selected)
				{
					btnStrikeout.Selected = !btnStrikeout.Selected;
					contentRTB.SetSelectionStrikeOutOn();
				}
				else
				{
					btnStrikeout.Selected = !btnStrikeout.Selected;
					contentRTB.SetSelectionStrikeOutOff();
				}
				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnStrikeout_Click: " + ex.ToString());
			}
		}

		private void btnSubScript_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnSubScript.Selected)
				{
					btnSubScript.Selected = !btnSubScript.Selected;
					contentRTB.SetSubScript(true);
				}
				else
				{
					btnSubScript.Selected = !btnSubScript.Selected;
					contentRTB.SetSubScript(false);
				}
				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnSubScript_Click: " + ex.ToString());
			}
		}

		private void btnSuperScript_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!btnSuperScript.Selected)
				{
					btnSuperScript.Selected = !btnSuperScript.Selected;
					contentRTB.SetSuperScript(true);
				}
				else
				{
					btnSuperScript.Selected = !btnSuperScript.Selected;
					contentRTB.SetSuperScript(false);
				}
				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnSuperScript_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// The three alignment buttons act as one group: one is selected and the other two are
		/// cleared.
		/// </summary>
		private void btnAlignLeft_Click(object sender, System.EventArgs e)
		{
			btnAlignLeft.Selected = true;
			btnAlignCenter.Selected = false;
			btnAlignRight.Selected = false;
			contentRTB.SelectionAlignment = HorizontalAlignment.Left;
			// A new alignment changes the rendered image, so the preview is refreshed.
			isTextUpdated = true;
			contentRTB.Focus();
		}

		/// <summary>
		/// Refreshes the editor's embedded objects with Global.IMUsePictureBox and the fixed
		/// argument 20.
		/// </summary>
		private void imageTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				contentRTB.UpdateObjects(Global.IMUsePictureBox, 20);
			}
			catch (Exception exc)
			{
				// The timer is stopped before the message so no further tick runs while the box is
				// open.
				imageTimer.Stop();
				if(Global.Debug > 0)MessageBox.Show("imageTimer_Tick: " + exc.ToString());
			}
		}

		private void btnAlignCenter_Click(object sender, System.EventArgs e)
		{
			btnAlignLeft.Selected = false;
			btnAlignCenter.Selected = true;
			btnAlignRight.Selected = false;
			contentRTB.SelectionAlignment = HorizontalAlignment.Center;
			isTextUpdated = true;
			contentRTB.Focus();
		}

		private void btnAlignRight_Click(object sender, System.EventArgs e)
		{
			btnAlignLeft.Selected = false;
			btnAlignCenter.Selected = false;
			btnAlignRight.Selected = true;
			contentRTB.SelectionAlignment = HorizontalAlignment.Right;
			isTextUpdated = true;
			contentRTB.Focus();
		}

		/// <summary>
		/// Toggles bullets on the selected paragraphs, using the button's state as the current
		/// value.
		/// </summary>
		private void btnBulletin_Click(object sender, System.EventArgs e)
		{
			if (!btnBulletin.Selected)
			{
				btnBulletin.Selected = !btnBulletin.Selected;
				contentRTB.SelectionBullet = true;
			}
			else
			{
				btnBulletin.Selected = !btnBulletin.Selected;
				contentRTB.SelectionBullet = false;
			}
			contentRTB.Focus();
		}

		/// <summary>
		/// The colour dialog starts at the selection's colour and applies the choice only when the
		/// user confirms.
		/// </summary>
		private void btnFontColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				// One ColorDialog is shared with btnBgColor_Click, which sets its colour before
				// each use.
				colorDialog.Color = contentRTB.SelectionColor;

				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					contentRTB.SelectionColor = colorDialog.Color;
				}
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnFontColor_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// Changes the editor background and copies it to the preview box and panel, so the
		/// rendered GIF and the area around it match.
		/// </summary>
		private void btnBgColor_Click(object sender, System.EventArgs e)
		{
			try
			{
				colorDialog.Color = contentRTB.BackColor;

				if (colorDialog.ShowDialog() == DialogResult.OK)
				{
					contentRTB.BackColor = colorDialog.Color;
				}
				contentRTB.Focus();

				// The preview colours are copied even when the dialog was cancelled; they then
				// simply repeat the current colour.
				preview_PictureBox.BackColor 					= contentRTB.BackColor;
				this.previewPanel.BackColor						= contentRTB.BackColor;

				// A background change alters every pixel of the render, so a refresh is requested.
				isTextUpdated = true;
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnBgColor_Click: " + ex.ToString());
			}

		}

		/// <summary>
		/// Applies the chosen font. On an empty editor it becomes the default font and colour and
		/// is stored in the ini. With no selection, a temporary "x" carries the font to the caret.
		/// The "M" height check warns about small text once per panel.
		/// </summary>
		private void btnFont_Click(object sender, System.EventArgs e)
		{
			try
			{
				int cPos = contentRTB.SelectionStart;
				bool autoFont = false;

				// Colour picking is offered only while the editor is empty, the only case in which
				// the chosen colour is applied below.
				if(contentRTB.TextLength < 1)
					fontDialog.ShowColor = true;
				else
					fontDialog.ShowColor = false;

				// The dialog starts from the selection's font and colour, or from the editor's
				// when the selection mixes fonts.
				if(contentRTB.SelectionFont != null)
				{
					fontDialog.Font = contentRTB.SelectionFont;
					fontDialog.Color = contentRTB.SelectionColor;
				}
				else
				{
					fontDialog.Font = contentRTB.Font;
					fontDialog.Color = contentRTB.ForeColor;
				}

				// Nothing changes on Cancel, but the render flag below is still raised.
				if (fontDialog.ShowDialog() == DialogResult.OK)
				{
					// If no letters in box, save new font & color choice
					if(contentRTB.TextLength < 1)
					{
						// On an empty editor the base font and colour change, so new text starts
						// in them.
						contentRTB.Font = fontDialog.Font;
						contentRTB.ForeColor = fontDialog.Color;
						// The measurement is repeated below for every case; this one covers only
						// the empty-editor branch.
						sizeofText = g.MeasureString("M",fontDialog.Font);
						// force real time save current font selection for new message for retrieval later
						// Save colour
						Global.ini.IniWriteValue("ColorSMS", "ForeColor",fontDialog.Color.ToArgb().ToString());
						// Save font details
						Global.ini.IniWriteValue("ColorSMS", "familyName",fontDialog.Font.Name.ToString());
						Global.ini.IniWriteValue("ColorSMS", "emSize",fontDialog.Font.Size.ToString());
					}
					
					// If no letters typed, fill with temp to defaulted parameter will be remembered
					if(contentRTB.TextLength < 1 || (contentRTB.TextLength > 0 && contentRTB.SelectionLength < 1))
					{
						// Example: caret at 5 and no selection. An "x" is inserted at 5, selected
						// as (5, 1), given the font and then deleted, leaving the caret at 5 with
						// the new font for the next typed text.
						autoFont = true;
						contentRTB.Select(cPos, 0);
						// Appending to an empty selection inserts "x" at the caret.
						contentRTB.SelectedText += "x";
						contentRTB.Select(cPos, 1);
					}

					contentRTB.SelectionFont = fontDialog.Font;

					if(autoFont)
					{
						// Deleting the placeholder leaves the new font at the caret and no visible
						// character.
						contentRTB.SelectedText = "";
					}


					sizeofText = g.MeasureString("M",fontDialog.Font);
					
					// The warning is shown once in the panel's lifetime; after that, small fonts
					// are accepted silently.
					if (sizeofText.Height < Global.COLORSMS_MIN_FONTHEIGHT && !isTextTooSmallWarningShown)
					{
						MessageBox.Show(Global.Text_COLORSMS_FONT_TOO_SMALL, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
						isTextTooSmallWarningShown = true;
					}
				}

				isTextUpdated = true;
				contentRTB.Focus();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0)MessageBox.Show("btnFont_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// Creates the emotion panel hidden, below btnIcon, and hooks its visibility change, which
		/// is where a picked icon is inserted.
		/// </summary>
		private void initializeIMEmotionPanel()
		{
			objIMEmotionPanel				= new IMEmotionPanel();
			objIMEmotionPanel.Anchor		= AnchorStyles.Bottom | AnchorStyles.Left;
			// Placed at btnIcon's left edge, just under its bottom.
			objIMEmotionPanel.Location		= new Point(btnIcon.Location.X, btnIcon.Bottom);
			objIMEmotionPanel.Name			= "objIMEmotionPanel";
			objIMEmotionPanel.TabIndex		= 16;
			objIMEmotionPanel.Visible		= false;
			objIMEmotionPanel.VisibleChanged +=new EventHandler(objIMEmotionPanel_VisibleChanged);
			Controls.Add(objIMEmotionPanel);
		}
		/// <summary>
		/// Fires both when the emotion panel is shown and when it is hidden. It inserts only when
		/// Global.IMEmotionIconClickedIndex is no longer the -1 set in btnIcon_Click, then repaints
		/// the panel.
		/// </summary>
		private void objIMEmotionPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only insert the icon if the user had clicked on it
				if (Global.IMEmotionIconClickedIndex != -1)  
				{
					// The picked icon index is inserted at the caret as a picture through
					// Global.IMUsePictureBox.
					contentRTB.InsertImage(Global.IMEmotionIconClickedIndex, Global.IMUsePictureBox);
				}
				Refresh();
			}
			catch(Exception exc)
			{
				if(Global.Debug > 0)MessageBox.Show("objIMEmotionPanel_VisibleChanged(object sender, EventArgs e) : " + exc.ToString());
			}
		}

		// --------- Functions for icons

		public void readSmileyIconConfigure()
		{
			try
			{
				// The config file sits in a smiley folder under the application directory; when it
				// is missing the method returns and no icons are loaded.
				string smileyConfigFile = Application.StartupPath + @"\smiley\smiley.conf";
				if (!File.Exists(smileyConfigFile))
					return;

				// The count restarts at 0 and is raised only for icons actually added.
				SmileyIconCount = 0;

				// Opened read-only and shared for reading, so other readers of the file are not
				// blocked.
				FileStream configStream = new FileStream(smileyConfigFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				StreamReader configReader = new StreamReader(configStream);

				// Each line holds: file|tooltips|shortcut
				while (configReader.Peek() > -1)
				{
					string line = configReader.ReadLine();
					// Example line "a.gif|Smile|:)" gives file a.gif in the smiley folder, tooltip
					// "Smile" and shortcut ":)"; missing fields stay null.
					string[] fields = line.Split(new char[] {'|'});

					// Empty lines and lines with an empty first field are skipped.
					if (fields.Length >= 1 && fields[0].Length > 0)
					{
						// A bare file name is looked up in the smiley folder
						if (Path.GetDirectoryName(fields[0]).Length < 1)
							fields[0] = Application.StartupPath + @"\smiley\" + fields[0];

						// Entries whose file does not exist are skipped without taking an index,
						// so indexes stay continuous.
						if (File.Exists(fields[0]))
						{
							SMILEYICON icon = new SMILEYICON();
							// Post-increment: the first added icon gets index 0 and the count
							// becomes 1.
							icon.index = SmileyIconCount++;
							icon.file    = fields[0];
							if (fields.Length > 1)
								icon.tooltips = fields[1];
							if (fields.Length > 2)
								icon.shortcut = fields[2];
							// The uid joins Global.mobileNo, a dash and the file name without its
							// folder.
							icon.uid     = Global.mobileNo + "-" + Path.GetFileName(icon.file);
							SmileyIcons.Add(icon);
						}
					}
				}
				configReader.Close();

				// A file that yields no usable entries produces this message in every build, not
				// just in debug mode.
				if (SmileyIconCount < 1 || SmileyIcons.Count < 1)
					MessageBox.Show("Fatal error. Failed to load Smiley Icon!");
			}
			catch (Exception exc)
			{
				if(Global.Debug > 0)MessageBox.Show("readSmileyIcon: " + exc.ToString());
			}
			
		}

		/// <summary>
		/// Loads each configured image and keeps a Bitmap copy at the same index. When an image
		/// fails to load, the loop stops and the remaining slots stay null.
		/// </summary>
		public void loadSmileyIcon(Color bgColor)
		{
			try
			{
				// Both arrays are replaced, so images loaded earlier are no longer reachable from
				// them.
				SmileyIcon = new Image [SmileyIconCount];
				SmileyIconBitmap = new Bitmap [SmileyIconCount];
				for (int i=0;i<SmileyIconCount;i++)
				{
					SMILEYICON icon = (SMILEYICON)SmileyIcons[i];
					// The true argument makes Image.FromFile use the embedded colour management
					// data of the file.
					SmileyIcon[i] = Image.FromFile(icon.file,true);
					// define the bitmap icon img at initiation to use for speedy concat
					SmileyIconBitmap[i] = new Bitmap(SmileyIcon[i]);
				}
			}
			catch(Exception exc)
			{
				if(Global.Debug > 0)MessageBox.Show("loadSmileyIcon: " + exc.ToString());
			}
		}

		/// <summary>
		/// Rebuilds every icon bitmap from its original image, replacing each pixel equal to
		/// Global.ColorTransparent with bgColor. Starting from SmileyIcon means a second call with
		/// another colour works on clean originals.
		/// </summary>
		public void SmileyIconSetTransparent(Color previousColor, Color bgColor)
		{
			try
			{
				for (int i=0;i<SmileyIconCount;i++)
				{	
					// A fresh copy per call; the earlier copy in SmileyIconBitmap is simply
					// replaced.
					Bitmap newBitmap = new Bitmap(SmileyIcon[i]);
					for (int x=0;x<newBitmap.Width;x++)
					{
						for (int y=0;y<newBitmap.Height;y++)
						{
							// Color equality in System.Drawing compares the ARGB value and also
							// whether the colour is a named colour, so only an exact match of both
							// is replaced.
							if (newBitmap.GetPixel(x,y) == Global.ColorTransparent)
							{
								newBitmap.SetPixel(x,y,bgColor);
							}
						}
					}
					SmileyIconBitmap[i] = newBitmap;
				}
			}
			catch (Exception exc)
			{
				if(Global.Debug > 0)MessageBox.Show("SmileyIconSetTransparent: " + exc.ToString());
			}

		}

		/// <summary>
		/// Only raises the render flag; the worker loop does the render within its next half-second
		/// poll.
		/// </summary>
		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				isTextUpdated = true;
			}
			catch(Exception err)
			{
				if(Global.Debug > 0)MessageBox.Show("btnPreview_Click : " + err.ToString());
			}
		}

        /// <summary>
        /// Catches F1 before child controls see it and opens the help link; every other key goes to
        /// the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            bool isKeyCommand = false;
            try
            {
                // Only key-down messages, ordinary or system, are inspected.
                if (msg.Msg == Global.WM_KEYDOWN || msg.Msg == Global.WM_SYSKEYDOWN)
                {
                    switch (keyData)
                    {
                        case Keys.F1:
                            {
                                popHelpLink();
                                isKeyCommand = true;
                                break;
                            }

                    }
                }
            }
            catch { }
            // Returning true for F1 marks the key as handled, so it is not passed on.
            if (!isKeyCommand)
                return base.ProcessCmdKey(ref msg, keyData);
            return isKeyCommand;
        }
        /// <summary>
        /// Opens the ColorSMS help address through the shell's default handler; a failure to start
        /// it is ignored.
        /// </summary>
        private void popHelpLink()
        {
            try
            {
                // Process.Start with an address hands it to whatever program the system has
                // registered for it.
                System.Diagnostics.Process.Start(Global.URL_HelpmenuColorSMS);
            }
            catch { }
        }

    }	// End of class definition

}	// End of namespace definition
