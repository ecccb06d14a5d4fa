/*
 * A user control for choosing recipients and one file and then uploading that file to them on a
 * worker thread. Recipients come from typing, with autocomplete against the address book's mobile
 * number list, or from the address book dialog through setTxtBoxPeople. The file comes from the
 * browse dialog or from drag and drop, and both paths go through openFile. enableConfirmSendBtn
 * enables the send button only when recipients and a file are present and no send is in progress.
 * btnConfirmSend_Click stores uploadPath, runs uploadFile on a thread and waits for it with a
 * bounded Join, while uploadFile routes its dialogs and control updates through
 * Library.Common.onOwnThread.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using LormeVik.INI;

namespace LormeVik.SendFile
{
	public class SendFilePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label WapPushMessageLabel;
		private System.Windows.Forms.TextBox txtWapPushMessage;
		private System.Windows.Forms.PictureBox wapPushMessagePictureBox;
		private LormeVik.Library.CoolButton.CoolButton btnRecipient;
		private LormeVik.Library.CoolButton.CoolButton btnConfirmSend;
		private LormeVik.Library.AutoCompleteTextBox txtBoxPeople;
		private System.Windows.Forms.TextBox textBoxFile;
		private System.Windows.Forms.TextBox textFileSize;
		private LormeVik.Library.CoolButton.CoolButton btnBrowseFile;
	
		private System.Windows.Forms.PictureBox demoPictureBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private LormeVik.INI.INIFile iniFile;
		/// <summary>
		/// Starts true and is set to false by openFile on success and after every browse attempt.
		/// It is exposed through CanDisposeSendFile.
		/// </summary>
		private bool boolCanDisposeSendFile = true;

		public SendFilePanel()
		{
			InitializeComponent();
			this.DragEnter += new DragEventHandler(this.SendFilePanel_DragEnter);
			this.DragDrop += new DragEventHandler(this.SendFilePanel_DragDrop);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SendFilePanel));
			this.WapPushMessageLabel = new System.Windows.Forms.Label();
			this.txtWapPushMessage = new System.Windows.Forms.TextBox();
			this.wapPushMessagePictureBox = new System.Windows.Forms.PictureBox();
			this.btnRecipient = new LormeVik.Library.CoolButton.CoolButton();
			this.txtBoxPeople = new LormeVik.Library.AutoCompleteTextBox();
			this.btnConfirmSend = new LormeVik.Library.CoolButton.CoolButton();
			this.textBoxFile = new System.Windows.Forms.TextBox();
			this.textFileSize = new System.Windows.Forms.TextBox();
			this.btnBrowseFile = new LormeVik.Library.CoolButton.CoolButton();
			this.demoPictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// WapPushMessageLabel
			// 
			this.WapPushMessageLabel.BackColor = System.Drawing.Color.Black;
			this.WapPushMessageLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.WapPushMessageLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.WapPushMessageLabel.Location = new System.Drawing.Point(530, 41);
			this.WapPushMessageLabel.Name = "WapPushMessageLabel";
			this.WapPushMessageLabel.Size = new System.Drawing.Size(213, 20);
			this.WapPushMessageLabel.TabIndex = 139;
			this.WapPushMessageLabel.Text = Global.Text_WapPushMessageLabel;
			this.WapPushMessageLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.WapPushMessageLabel.Visible = false;
			// 
			// txtWapPushMessage
			// 
			this.txtWapPushMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtWapPushMessage.BackColor = System.Drawing.Color.Gainsboro;
			this.txtWapPushMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtWapPushMessage.ForeColor = System.Drawing.Color.Black;
			this.txtWapPushMessage.Location = new System.Drawing.Point(96, 40);
			this.txtWapPushMessage.MaxLength = 22;
			this.txtWapPushMessage.Name = "txtWapPushMessage";
			this.txtWapPushMessage.Size = new System.Drawing.Size(648, 22);
			this.txtWapPushMessage.TabIndex = 138;
			this.txtWapPushMessage.Text = Global.Text_DefaultWAPMesgImage;
			this.txtWapPushMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWapPushMessage_KeyPress);
			this.txtWapPushMessage.MouseEnter += new System.EventHandler(this.txtWapPushMessage_MouseEnter);
			// 
			// wapPushMessagePictureBox
			// 
			this.wapPushMessagePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("wapPushMessagePictureBox.Image")));
			this.wapPushMessagePictureBox.Location = new System.Drawing.Point(7, 40);
			this.wapPushMessagePictureBox.Name = "wapPushMessagePictureBox";
			this.wapPushMessagePictureBox.Size = new System.Drawing.Size(81, 21);
			this.wapPushMessagePictureBox.TabIndex = 137;
			this.wapPushMessagePictureBox.TabStop = false;
			// 
			// btnRecipient
			// 
			this.btnRecipient.BackgroundColor = System.Drawing.Color.Empty;
			this.btnRecipient.BorderImage = null;
			this.btnRecipient.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnRecipient.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.DisableImage")));
			this.btnRecipient.EnableBtn = true;
			this.btnRecipient.Location = new System.Drawing.Point(7, 16);
			this.btnRecipient.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseDownImage")));
			this.btnRecipient.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseOverImage")));
			this.btnRecipient.Name = "btnRecipient";
			this.btnRecipient.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.OriginalImage")));
			this.btnRecipient.Size = new System.Drawing.Size(81, 21);
			this.btnRecipient.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.btnRecipient.TabIndex = 136;
			this.btnRecipient.ToolTips = Global.ToolTips_addressBookCoolButton;
			this.btnRecipient.Click += new System.EventHandler(this.btnRecipient_Click);
			// 
			// txtBoxPeople
			// 
			this.txtBoxPeople.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtBoxPeople.BackColor = System.Drawing.Color.Gainsboro;
			this.txtBoxPeople.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtBoxPeople.ForeColor = System.Drawing.Color.Black;
			this.txtBoxPeople.Location = new System.Drawing.Point(96, 16);
			this.txtBoxPeople.Name = "txtBoxPeople";
			this.txtBoxPeople.Size = new System.Drawing.Size(648, 22);
			this.txtBoxPeople.TabIndex = 135;
			this.txtBoxPeople.Text = "";
			this.txtBoxPeople.TextChanged += new System.EventHandler(this.txtBoxPeople_TextChanged);
			this.txtBoxPeople.ContextMenu = null;
			this.txtBoxPeople.dictionary = AddressBook.AddrBookGlobal.mobileNoList;
			this.txtBoxPeople.delimiter = ",";
			this.txtBoxPeople.tabStop = false;
			this.txtBoxPeople.autoComplete = Global.AutoComplete;
			this.txtBoxPeople.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxPeople_KeyPress);
			this.txtBoxPeople.Leave += new EventHandler(txtBoxPeople_Leave);
			// 
			// btnConfirmSend
			// 
			this.btnConfirmSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnConfirmSend.BackgroundColor = System.Drawing.Color.Empty;
			this.btnConfirmSend.BorderImage = null;
			this.btnConfirmSend.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.DisableImage")));
			this.btnConfirmSend.EnableBtn = true;
			this.btnConfirmSend.Location = new System.Drawing.Point(664, 96);
			this.btnConfirmSend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseDownImage")));
			this.btnConfirmSend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseOverImage")));
			this.btnConfirmSend.Name = "btnConfirmSend";
			this.btnConfirmSend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.OriginalImage")));
			this.btnConfirmSend.Size = new System.Drawing.Size(75, 41);
			this.btnConfirmSend.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.btnConfirmSend.TabIndex = 140;
			this.btnConfirmSend.ToolTips = "";
			this.btnConfirmSend.Click += new System.EventHandler(this.btnConfirmSend_Click);
			// 
			// textBoxFile
			// 
			this.textBoxFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxFile.BackColor = System.Drawing.Color.Gainsboro;
			this.textBoxFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBoxFile.ForeColor = System.Drawing.Color.Black;
			this.textBoxFile.Location = new System.Drawing.Point(96, 64);
			this.textBoxFile.Name = "textBoxFile";
			this.textBoxFile.Size = new System.Drawing.Size(588, 22);
			this.textBoxFile.ReadOnly = true;
			this.textBoxFile.TabIndex = 141;
			this.textBoxFile.Text = "";
			// textFileSize
			this.textFileSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textFileSize.BackColor = System.Drawing.Color.Gainsboro;
			this.textFileSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textFileSize.ForeColor = System.Drawing.Color.Black;
			this.textFileSize.Location = new System.Drawing.Point(684, 64);
			this.textFileSize.Name = "textBoxFile";
			this.textFileSize.Size = new System.Drawing.Size(60, 22);
			this.textFileSize.ReadOnly = true;
			this.textFileSize.TabIndex = 143;
			this.textFileSize.Text = "";
			// 
			// btnBrowseFile
			// 
			this.btnBrowseFile.BackgroundColor = System.Drawing.Color.Empty;
			this.btnBrowseFile.BorderImage = null;
			this.btnBrowseFile.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnBrowseFile.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseFile.DisableImage")));
			this.btnBrowseFile.EnableBtn = true;
			this.btnBrowseFile.Location = new System.Drawing.Point(7, 64);
			this.btnBrowseFile.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseFile.MouseDownImage")));
			this.btnBrowseFile.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseFile.MouseOverImage")));
			this.btnBrowseFile.Name = "btnBrowseFile";
			this.btnBrowseFile.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnBrowseFile.OriginalImage")));
			this.btnBrowseFile.Size = new System.Drawing.Size(81, 31);
			this.btnBrowseFile.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
			this.btnBrowseFile.TabIndex = 142;
			this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
			// 
			// demoPictureBox
			// 
			this.demoPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("demoPictureBox.Image")));
			this.demoPictureBox.Location = new System.Drawing.Point(176, 184);
			this.demoPictureBox.Name = "demoPictureBox";
			this.demoPictureBox.Size = new System.Drawing.Size(410, 250);
			this.demoPictureBox.TabIndex = 143;
			this.demoPictureBox.TabStop = false;
			// 
			// SendFilePanel
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.demoPictureBox);
			this.Controls.Add(this.btnBrowseFile);
			this.Controls.Add(this.textBoxFile);
			this.Controls.Add(this.textFileSize);
			this.Controls.Add(this.btnConfirmSend);
			this.Controls.Add(this.WapPushMessageLabel);
			this.Controls.Add(this.txtWapPushMessage);
			this.Controls.Add(this.wapPushMessagePictureBox);
			this.Controls.Add(this.btnRecipient);
			this.Controls.Add(this.txtBoxPeople);
			this.Name = "SendFilePanel";
			this.Size = new System.Drawing.Size(755, 485);
			this.Load += new System.EventHandler(this.SendFilePanel_Load);
			this.ResumeLayout(false);
		}
		#endregion		

		public bool CanDisposeSendFile
		{
			get { return boolCanDisposeSendFile; }
			set { boolCanDisposeSendFile = value; }
		}

		/// <summary>
		/// Appends a comma-separated list to the recipient box and adds a separating comma only
		/// when the box already has text, so "a" plus "b,c" gives "a,b,c". An empty input leaves
		/// the box unchanged, and the caret is moved to the end.
		/// </summary>
		public void setTxtBoxPeople(string inputList)
		{
			try
			{
				if(inputList != string.Empty )
				{
					if( txtBoxPeople.Text != string.Empty)
					{
						txtBoxPeople.Text += ",";
					}
					txtBoxPeople.Text += inputList;	
					this.txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
				}				
			}
			catch(Exception e)
			{
				if(Global.Debug > 0) MessageBox.Show("setTxtBoxPeople(string inputList) : " + e.ToString());
			}
		}

		/// <summary>
		/// selectedFile and lastDir are set by the browse dialog and by drag and drop. sendingNow
		/// is true only while btnConfirmSend_Click waits in Join. uploadPath is written on the UI
		/// thread before the worker starts.
		/// </summary>
		private string selectedFile = string.Empty;
		private string lastDir = string.Empty;
		private bool sendingNow = false;
		private string uploadPath = string.Empty;

		/// <summary>
		/// Runs on the worker thread started by btnConfirmSend_Click. Recipients are normalized,
		/// then reduced to supported phone models, and it returns quietly if none remain. A missing
		/// file or a file over Global.MAX_UPLOAD_FILESIZE shows a message and stops. After the
		/// protocol upload, a positive errorHandler result clears the recipient box; otherwise
		/// errorHandler runs again with false and the send button is re-enabled.
		/// </summary>
		private void uploadFile()
		{
			try
			{
				String peopleList = Global.returnRecipientList(txtBoxPeople.Text, false);
				peopleList = checkRecipientMobileModelMMSSupport(peopleList);
				if (peopleList.Length<1)
				{ return;}

				if (peopleList.Length < 1 || peopleList == string.Empty)
				{
					// The boxes of this thread open on the panel's thread, which waits in Join meanwhile.
					Library.Common.onOwnThread(this, delegate
					{
						Dialogs.SendFail.SendFailDialog sendFailDialog = new Dialogs.SendFail.SendFailDialog();
						sendFailDialog.ShowDialog(this);
					}, false);
					return;
				}

				if (!File.Exists(uploadPath))
				{
					Library.Common.onOwnThread(this, delegate { MessageBox.Show(Global.Text_SENDFILE_FILE_NOT_FOUND, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information); }, false);
					return;
				}

				FileInfo fi = new FileInfo(uploadPath);
				if (fi.Length > Global.MAX_UPLOAD_FILESIZE)
				{
					Library.Common.onOwnThread(this, delegate { MessageBox.Show(Global.Text_SENDFILE_SIZE_TOO_LARGE, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information); }, false);
					return;
				}

				// Holds CountSubString's result for ',' only for the length of the upload and is
				// reset to 0 once the result has been handled.
				Global.intNoOfRecipientsHasSent =Library.Common.CountSubString(peopleList,',');

				string R =  new CooLProtocol1().uploadDiyFile(uploadPath,peopleList,0,txtWapPushMessage.Text);
				if(CooLProtocol1.errorHandler(R,true)>0)
				{
					Library.Common.onOwnThread(this, delegate { txtBoxPeople.Text = ""; }, false);
				}
				else
				{
					CooLProtocol1.errorHandler(R,false); //No Return
					Library.Common.onOwnThread(this, delegate { btnConfirmSend.EnableBtn = true; }, false);
				}

				Global.intNoOfRecipientsHasSent = 0; //Reset the variable
			}
			catch (Exception ex)
			{
				if(Global.Debug > 0) MessageBox.Show("uploadFile: " + ex.ToString());

				// Any exception in the steps above, including from the protocol call, ends in the
				// send-fail dialog.
				Library.Common.onOwnThread(this, delegate
				{
					Dialogs.SendFail.SendFailDialog sendFailDialog = new Dialogs.SendFail.SendFailDialog();
					sendFailDialog.ShowDialog(this);
				}, false);
			}
		}


		/// <summary>
		/// Splits the list on ',' and tests each entry against the list from
		/// readSupportMobile(256). Both result strings are built with a leading comma that is
		/// stripped later. For "a,b,c" with b unsupported, inGroup becomes ",a,c" and then "a,c",
		/// and the warning shows "b" followed by Global.Text_WontSendJPG. If no entry is supported,
		/// the result is an empty string.
		/// </summary>
		private string checkRecipientMobileModelMMSSupport(string inputRecipientList)
		{
			ArrayList supportMobile = Library.Common.readSupportMobile(256);

			string recipientList = inputRecipientList;

			string[] splitList = recipientList.Split(new Char[]{','});
			string inGroup = "";
			string notInGroup = "";

			for (int i=0; i<splitList.Length;++i )
			{			
				if ( Library.Common.checkRecipientSupport(splitList[i],supportMobile) )
				{
					inGroup += "," + splitList[i];
				}
				else
				{
					notInGroup += "," + splitList[i];
				}
			}

			if ( notInGroup.Length > 0 )
			{
				Library.Common.onOwnThread(this, delegate { MessageBox.Show(notInGroup.Substring(1, notInGroup.Length - 1) + Global.Text_WontSendJPG , Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }, false);
			}

			if ( inGroup.Length > 0 )
			{
				inGroup = inGroup.Substring(1, inGroup.Length - 1);
			}
			return inGroup;
		}

		/// <summary>
		/// Looks the number up in an address book list keyed by number. Numbers not in the list,
		/// and rows whose brand is "-1" or whose type is "-", pass. Other rows pass only if
		/// "brand,type" is in inputMobileTypeList, and any exception gives false.
		/// </summary>
		private bool checkRecipientSupportMMS(string people , SortedList inputAddrBookDataList, ArrayList inputMobileTypeList)
		{
			bool inputPeopleOK = false;
			try
			{
				if (inputAddrBookDataList.ContainsKey(people))
				{
					int position = inputAddrBookDataList.IndexOfKey(people);
					AddressBook.Data.AddrBookData row = (AddressBook.Data.AddrBookData) inputAddrBookDataList.GetByIndex(position);

					string testKey = row.MobileBrand + "," + row.MobileType;

					if (row.MobileBrand == "-1" || row.MobileType == "-")
						{inputPeopleOK = true;}					
					else if (inputMobileTypeList.Contains(testKey))
						{ inputPeopleOK = true;}
					else
						{ inputPeopleOK = false;}
				}
				else
				{ inputPeopleOK = true;}

			}
			catch
			{}


			return inputPeopleOK;
		}

		/// <summary>
		/// Called on recipient text changes, on load and after a file is opened. The button is
		/// enabled only with non-empty recipients, a non-empty file path and sendingNow false, and
		/// exceptions leave the button as it was.
		/// </summary>
		public void enableConfirmSendBtn()
		{
			try
			{
				if((txtBoxPeople.Text != String.Empty) && (txtBoxPeople.Text != string.Empty ) && ( !sendingNow) && (textBoxFile.Text != "")) 
					btnConfirmSend.EnableBtn = true;
				else
					btnConfirmSend.EnableBtn = false;
			}
			catch
			{

			}
		}

		/// <summary>
		/// Creates iniFile, which the drag and drop handler later uses for writing. lastDir falls
		/// back to the startup path only if creating or reading throws.
		/// </summary>
		private void readSettingINIFile()
		{
			try
			{
				iniFile = new INIFile(Global.File_SettingINI);
				lastDir = iniFile.IniReadValue("LastOpenDir","SendOpenLastOpenDir");
			}
			catch
			{
				lastDir = System.Windows.Forms.Application.StartupPath;
			}
		}


		/// <summary>
		/// The address book opens only after a successful login. Its selection is appended, not
		/// substituted, once the modal dialog closes.
		/// </summary>
		private void btnRecipient_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(new CooLProtocol1().login())
				{
					AddressBook.Dialog.AddrBookForm addressBookForm = new AddressBook.Dialog.AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
					addressBookForm.ShowDialog(this);

					setTxtBoxPeople(addressBookForm.getPeopleList());
				}
			}
			catch(Exception ex)
			{
				System.Console.WriteLine("70 =" + ex.ToString());
				if(Global.Debug > 0) MessageBox.Show("btnRecipient_Click(object sender, System.EventArgs e) : " + ex.ToString());			
			}
		}

		/// <summary>
		/// Typing and mouse entry both reveal the label only when Global.clientLocation is 1.
		/// Nothing in this control hides it again.
		/// </summary>
		private void txtWapPushMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(Global.clientLocation == 1 && WapPushMessageLabel.Visible == false)
				WapPushMessageLabel.Visible = true;	
		}

		private void txtWapPushMessage_MouseEnter(object sender, System.EventArgs e)
		{
			if(Global.clientLocation == 1 && WapPushMessageLabel.Visible == false)
				WapPushMessageLabel.Visible = true;	
		}

		/// <summary>
		/// The pick-time limit here is Global.MAX_UPLOAD_SIZE, and uploadFile checks again against
		/// Global.MAX_UPLOAD_FILESIZE. A file over the limit leaves the previously shown file and
		/// size in place.
		/// </summary>
		public void openFile(string filePath)
		{
			try
			{
				FileInfo fi = new FileInfo(filePath);
				UInt32 fileSize = (UInt32)fi.Length;
				if (fileSize > Global.MAX_UPLOAD_SIZE)
				{
					MessageBox.Show(Global.Text_MaxUploadSize, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					textBoxFile.Text = filePath;
					textFileSize.Text = Library.Common.byteFormat(fileSize);
					Cursor.Current = Cursors.Default;
					this.boolCanDisposeSendFile = false;

					enableConfirmSendBtn();
				}
			}
			catch (Exception e)
			{
				if(Global.Debug > 0) MessageBox.Show("openFile: " + e.ToString());
			}
		}

		/// <summary>
		/// The stream from OpenFile is opened and closed only as a check that the file opens. Any
		/// failure in the dialog or in that open shows the format-not-supported message. Only the
		/// chosen file's directory is written to the settings through Global.ini.
		/// </summary>
		private void btnBrowseFile_Click(object sender, System.EventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = Global.Text_Filter_All;
				if (selectedFile == string.Empty)
				{
					selectedFile = Environment.GetFolderPath (Environment.SpecialFolder.MyPictures);
				}
				openFileDialog.InitialDirectory = lastDir;
				openFileDialog.FilterIndex = 1 ;
				openFileDialog.RestoreDirectory = false;
				try
				{
					Cursor.Current = Cursors.WaitCursor;
				
					if(openFileDialog.ShowDialog() == DialogResult.OK)
					{
						Stream myStream;
						if((myStream = openFileDialog.OpenFile()) != null)
						{
							string aFile = openFileDialog.FileName;
							selectedFile = aFile;
							lastDir = openFileDialog.FileName;
							Global.ini.IniWriteValue("LastOpenDir", "SendOpenLastOpenDir",Path.GetDirectoryName(lastDir));
							myStream.Close();

							openFile(aFile);
						}
					}
				}
				catch
				{
					MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				Cursor.Current = Cursors.Default;
				// Runs whether a file was picked or the dialog was cancelled.
				this.boolCanDisposeSendFile = false;

				enableConfirmSendBtn();
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) MessageBox.Show("btnBrowseFile_Click: " + ex.ToString());
			}
		}

		/// <summary>
		/// A ReLogin dialog is shown if not logged in, and nothing is sent if login still fails.
		/// </summary>
		private void btnConfirmSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!Global.isLogin)
				{
					new Dialogs.ReLogin.ReLoginDialog().ShowDialog(Global.mainform);
				}

				if (Global.isLogin)
				{
					// uploadFile reads uploadPath on the worker thread, so the converted
					// UTF-8 path has to be stored there before Start. The original path is put back
					// in the box only after Join.
					string tempFile = textBoxFile.Text;
					if (Path.GetExtension(textBoxFile.Text) == ".txt")
							textBoxFile.Text = Library.Common.convertTXTFileToUTF8(textBoxFile.Text);
					uploadPath = textBoxFile.Text;
						
					Thread t = new Thread(new ThreadStart(uploadFile));
					t.Name = "uploadDIYImage";
					t.Start();

					// The recipients are saved to the address book on the UI thread while the
					// upload runs.
					String peopleList = Global.returnRecipientList(txtBoxPeople.Text, true);
					AddressBook.Dialog.AddrBookForm addrBookDialog = new AddressBook.Dialog.AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
					addrBookDialog.autoSaveRecipientNo(peopleList);

					sendingNow = true;
					btnConfirmSend.EnableBtn = false;
					// The UI thread blocks here for at most Global.SendButtonRestoreTime. The
					// button is not re-enabled here, so that happens in uploadFile on failure or
					// in enableConfirmSendBtn on the next recipient edit.
					t.Join(Global.SendButtonRestoreTime);
					sendingNow = false;

					textBoxFile.Text = tempFile;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) MessageBox.Show("btnConfirmSend_Click: " + ex.ToString());
			}
		}

		private void txtBoxPeople_TextChanged(object sender, System.EventArgs e)
		{
			enableConfirmSendBtn();
		}

		/// <summary>
		/// Only lowercase letters, digits, commas and control characters get through, so 'A' is
		/// dropped and '5' is kept. Enter is a control character, so the second branch catches it
		/// and swallows it too.
		/// </summary>
		private void txtBoxPeople_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			try
			{
				if(!Char.IsLower(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != ',' && !Char.IsControl(e.KeyChar))
				{
					e.Handled = true;
				}
				else if (e.KeyChar == (char)Keys.Enter)
				{
					e.Handled= true;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) MessageBox.Show("txtBoxPeople_KeyPress: " + ex.ToString());
			}
		}

		/// <summary>
		/// Normalizes the recipient list with Global.filterRecipientList when focus leaves a
		/// non-empty box.
		/// </summary>
		private void txtBoxPeople_Leave(object sender, EventArgs e)
		{
			try
			{
				if(txtBoxPeople.Text != string.Empty)
				{
					txtBoxPeople.Text = Global.filterRecipientList(txtBoxPeople.Text);
					this.txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
				}
			}
			catch(Exception ex)
			{
				if(Global.Debug > 0) MessageBox.Show("txtBoxPeople_Leave: " + ex.ToString());
			}
		}

		/// <summary>
		/// readSettingINIFile runs here, so iniFile and lastDir are set once the control has
		/// loaded.
		/// </summary>
		private void SendFilePanel_Load(object sender, System.EventArgs e)
		{
			this.btnBrowseFile.ToolTips = Global.ToolTips_SendFileButton;
			enableConfirmSendBtn();
			readSettingINIFile();
		}

		/// <summary>
		/// Any dragged data is shown as a copy. DragDrop then acts only on file drops.
		/// </summary>
		private void SendFilePanel_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		private void SendFilePanel_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Only the first dropped file is used, and a failure in saving the directory or
				// opening the file shows the format message.
				string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);    
				try
				{
					this.selectedFile = fileNames[0].ToString();
					this.lastDir = this.selectedFile;
					iniFile.IniWriteValue("LastOpenDir", "SendOpenLastOpenDir", Path.GetDirectoryName(lastDir));
					openFile(this.selectedFile);
				}
				catch
				{
					MessageBox.Show(Global.Text_FormatNotSupported);
				}
			}
		}

		/// <summary>
		/// On key-down or system-key-down messages, F1 opens help and is consumed. All other keys
		/// go to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
		{
			try
			{
				if(msg.Msg == 0x0100 || msg.Msg == 0x0104) 
				{
					switch(keyData) 
					{
						case Keys.F1:
							popHelpLink();
							return true;
					}
				}
			}
			catch {}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Errors from starting the help link are ignored.
		/// </summary>
		private void popHelpLink()
		{
			try
			{
				System.Diagnostics.Process.Start(Global.URL_HelpmenuFile);
			}
			catch {}
		}
	}
}
