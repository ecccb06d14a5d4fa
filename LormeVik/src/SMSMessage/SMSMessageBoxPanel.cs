/*
 * Lets the user write an SMS, pick recipients, send it and keep an encrypted list of saved
 * messages. Each edit of the text updates a live character and message count through
 * numOfSMSMessage. Send checks every number, asks through SMSLimitExceedForm before a multi-part
 * send, uploads the message, and on success records the recipients in the address book. Saved
 * messages live in one file per mobile number as alternating date and text entries: decryptData
 * reads them and encryptData rewrites the whole list. The saved-messages form is given this panel
 * and drives editing through EditMode, RowNo and SaveNewMessage; saveMessage and Clear reset
 * these.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.Library;
using LormeVik.SMSMessage.SMSSaveMessage;
using LormeVik.SMSMessage.SMSLimitExceed;

namespace LormeVik.SMSMessage
{
	/// <summary>
	/// The SMS composer: recipients, message text, send, save and the saved messages.
	/// </summary>
	public class SMSMessageBoxPanel : System.Windows.Forms.UserControl
	{
		/// <summary>Characters of one SMS: 160 in ASCII, 70 in Unicode.</summary>
		public const int SMS_LENGTH_ASCII = 160;
		public const int SMS_LENGTH_UNICODE = 70;
		/// <summary>Characters of one part of a long SMS.</summary>
		public const int LONG_SMS_PART_ASCII = 153;
		public const int LONG_SMS_PART_UNICODE = 67;

		private System.Windows.Forms.Label labelPeople;
		private System.Windows.Forms.TextBox txtBoxPeople;
		private System.Windows.Forms.Button btnRecipient;
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.TextBox txtBoxMessage;
		private System.Windows.Forms.Label labelCount;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnSavedMessages;
		private System.Windows.Forms.Button btnClear;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Built once, when the panel is created, from the startup folder and Global.mobileNo, so
		/// each number has its own store under "user".
		/// </summary>
		private string strSaveSMSPath = Application.StartupPath + @"\user\" + Global.mobileNo + "SMSSaveMessage.dat";
		private bool boolSaveNewMessage = false;
		private bool boolEditMode = false;
		private int intRowNo = 0;

		public SMSMessageBoxPanel()
		{
			InitializeComponent();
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
		private void InitializeComponent()
		{
			this.labelPeople = new System.Windows.Forms.Label();
			this.txtBoxPeople = new System.Windows.Forms.TextBox();
			this.btnRecipient = new System.Windows.Forms.Button();
			this.labelMessage = new System.Windows.Forms.Label();
			this.txtBoxMessage = new System.Windows.Forms.TextBox();
			this.labelCount = new System.Windows.Forms.Label();
			this.btnSend = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnSavedMessages = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPeople
			// 
			this.labelPeople.Location = new System.Drawing.Point(16, 16);
			this.labelPeople.Name = "labelPeople";
			this.labelPeople.Size = new System.Drawing.Size(100, 20);
			this.labelPeople.Text = Global.Text_SMS_Recipients;
			// 
			// txtBoxPeople
			// 
			this.txtBoxPeople.Location = new System.Drawing.Point(120, 14);
			this.txtBoxPeople.Name = "txtBoxPeople";
			this.txtBoxPeople.Size = new System.Drawing.Size(480, 22);
			this.txtBoxPeople.TabIndex = 0;
			this.txtBoxPeople.Leave += new System.EventHandler(this.txtBoxPeople_Leave);
			// 
			// btnRecipient
			// 
			this.btnRecipient.Location = new System.Drawing.Point(610, 12);
			this.btnRecipient.Name = "btnRecipient";
			this.btnRecipient.Size = new System.Drawing.Size(120, 26);
			this.btnRecipient.TabIndex = 1;
			this.btnRecipient.Text = Global.ToolTips_addressBookCoolButton;
			this.btnRecipient.Click += new System.EventHandler(this.btnRecipient_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(16, 50);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(100, 20);
			this.labelMessage.Text = Global.Text_SMS_Message;
			// 
			// txtBoxMessage
			// 
			this.txtBoxMessage.Location = new System.Drawing.Point(120, 48);
			this.txtBoxMessage.Multiline = true;
			this.txtBoxMessage.Name = "txtBoxMessage";
			this.txtBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtBoxMessage.Size = new System.Drawing.Size(610, 330);
			this.txtBoxMessage.TabIndex = 2;
			this.txtBoxMessage.TextChanged += new System.EventHandler(this.txtBoxMessage_TextChanged);
			// 
			// labelCount
			// 
			this.labelCount.Location = new System.Drawing.Point(120, 384);
			this.labelCount.Name = "labelCount";
			this.labelCount.Size = new System.Drawing.Size(610, 20);
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(610, 420);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(120, 30);
			this.btnSend.TabIndex = 3;
			this.btnSend.Text = Global.Text_SMS_Send;
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(480, 420);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(120, 30);
			this.btnSave.TabIndex = 4;
			this.btnSave.Text = Global.Text_SMS_Save;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnSavedMessages
			// 
			this.btnSavedMessages.Location = new System.Drawing.Point(250, 420);
			this.btnSavedMessages.Name = "btnSavedMessages";
			this.btnSavedMessages.Size = new System.Drawing.Size(220, 30);
			this.btnSavedMessages.TabIndex = 5;
			this.btnSavedMessages.Text = Global.Text_SMS_SavedMessages;
			this.btnSavedMessages.Click += new System.EventHandler(this.btnSavedMessages_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(120, 420);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(120, 30);
			this.btnClear.TabIndex = 6;
			this.btnClear.Text = Global.Text_SMS_Clear;
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// SMSMessageBoxPanel
			// 
			this.Controls.Add(this.labelPeople);
			this.Controls.Add(this.txtBoxPeople);
			this.Controls.Add(this.btnRecipient);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.txtBoxMessage);
			this.Controls.Add(this.labelCount);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnSavedMessages);
			this.Controls.Add(this.btnClear);
			this.Name = "SMSMessageBoxPanel";
			this.Size = new System.Drawing.Size(755, 485);
			this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>True when the text came from the saved messages and is to be saved as a new one.</summary>
		public bool SaveNewMessage
		{
			get { return boolSaveNewMessage; }
			set { boolSaveNewMessage = value; }
		}

		/// <summary>True while a saved message (at RowNo) is being edited; Save overwrites it.</summary>
		public bool EditMode
		{
			get { return boolEditMode; }
			set { boolEditMode = value; }
		}

		/// <summary>The list index of the date entry of the saved message being edited.</summary>
		public int RowNo
		{
			get { return intRowNo; }
			set { intRowNo = value; }
		}
		#endregion

		#region Methods
		public void setMessageText(string text)
		{
			txtBoxMessage.Text = text;
			// Moves the caret to the end so typing continues after the loaded text.
			txtBoxMessage.SelectionStart = txtBoxMessage.Text.Length;
		}

		/// <summary>
		/// Appends with a comma separator only when the box already has text.
		/// </summary>
		public void setTxtBoxPeople(string inputList)
		{
			try
			{
				// A null or empty selection leaves the box untouched, so closing the address book
				// with nothing picked changes nothing.
				if (inputList != null && inputList != string.Empty)
				{
					if (txtBoxPeople.Text != string.Empty)
						txtBoxPeople.Text += ",";
					txtBoxPeople.Text += inputList;
					txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("setTxtBoxPeople: " + exp.ToString());
			}
		}

		/// <summary>
		/// True when the text has a character outside ASCII.
		/// </summary>
		public static bool isUnicodeText(string text)
		{
			// Text must be non-null; an empty string has no characters and counts as ASCII, and
			// one character such as 'é' (0xE9) makes the whole text Unicode.
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] > 0x7F)
					return true;
			}
			return false;
		}

		/// <summary>
		/// How many SMS the text takes: 1 up to 160 (ASCII) or 70 (Unicode) characters, else one per part.
		/// </summary>
		public static int numOfSMSMessage(string text)
		{
			bool isUnicode = isUnicodeText(text);
			int single = isUnicode ? SMS_LENGTH_UNICODE : SMS_LENGTH_ASCII;
			int part = isUnicode ? LONG_SMS_PART_UNICODE : LONG_SMS_PART_ASCII;
			if (text.Length <= single)
				return 1;
			// Ceiling division: 200 ASCII characters give (200 + 152) / 153 = 2, 307 give 3, and
			// 71 Unicode characters give (71 + 66) / 67 = 2.
			return (text.Length + part - 1) / part;
		}

		/// <summary>
		/// The saved messages: a flat list of (date, text) pairs, one entry a line; null when there is no store.
		/// </summary>
		public ArrayList decryptData(string path)
		{
			try
			{
				byte[] data = Common.DecryptFileBytes(path, Global.encryptionPassword);
				if (data == null)
					return null;
				ArrayList list = new ArrayList();
				string[] lines = Encoding.UTF8.GetString(data).Split(new string[] { "\r\n" }, StringSplitOptions.None);
				int count = lines.Length;
				// encryptData ends every entry with CRLF, so splitting "a\r\nb\r\n" gives "a", "b"
				// and a trailing empty string, which is dropped here.
				if (count > 0 && lines[count - 1].Length == 0)
					count--;
				for (int i = 0; i < count; i++)
					list.Add(lines[i]);
				return list;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("decryptData: " + exp.ToString());
				return null;
			}
		}

		/// <summary>
		/// As decryptData; boolMessageExist tells whether the store holds any message.
		/// </summary>
		public ArrayList decryptDataWithConnectionHandling(string path, out bool boolMessageExist)
		{
			ArrayList list = decryptData(path);
			// More than one entry is needed because a message takes a date entry and a text entry.
			boolMessageExist = list != null && list.Count > 1;
			return list;
		}

		/// <summary>
		/// Writes the (date, text) list encrypted to path.
		/// </summary>
		public void encryptData(string path, ArrayList list)
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				// Each entry goes on its own CRLF-terminated line, which is the format decryptData
				// splits on.
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < list.Count; i++)
				{
					sb.Append(list[i].ToString());
					sb.Append("\r\n");
				}
				byte[] data = Common.Encrypt(Encoding.UTF8.GetBytes(sb.ToString()), Global.encryptionPassword);
				FileStream fs = new FileStream(path, FileMode.Create);
				fs.Write(data, 0, data.Length);
				fs.Close();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("encryptData: " + exp.ToString());
			}
		}

		/// <summary>
		/// Line breaks are stored as the marker "#\x1C#" so that one text stays one entry.
		/// </summary>
		private string encodeLineBreak(string text)
		{
			string marker = Encoding.ASCII.GetString(Global.DELIMITER);
			// CRLF is replaced first so that it becomes one marker, not two; a raw line break left
			// in the text would split one message into extra entries on the next read.
			return text.Replace("\r\n", marker).Replace("\n", marker).Replace("\r", marker);
		}

		/// <summary>
		/// Saves the message: over the edited one in EditMode, else as a new one at the end.
		/// </summary>
		public void saveMessage()
		{
			try
			{
				if (txtBoxMessage.Text.Trim().Length == 0)
				{
					MessageBox.Show(Global.Text_SMS_EmptyMessage, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// The whole list is read, changed in memory and written back; a missing or
				// unreadable store starts a new list.
				ArrayList list = decryptData(strSaveSMSPath);
				if (list == null)
					list = new ArrayList();
				string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				string text = encodeLineBreak(txtBoxMessage.Text);
				// Editing overwrites the pair only while the text entry at RowNo + 1 exists: with
				// 4 entries, RowNo 2 replaces entries 2 and 3. An out-of-range row falls through
				// and appends a new pair instead.
				if (boolEditMode && intRowNo + 1 < list.Count)
				{
					list[intRowNo] = date;
					list[intRowNo + 1] = text;
				}
				else
				{
					list.Add(date);
					list.Add(text);
				}
				encryptData(strSaveSMSPath, list);
				// Both flags are cleared so that the next Save appends rather than overwrites
				// again.
				boolEditMode = false;
				boolSaveNewMessage = false;
				MessageBox.Show(Global.Text_SMS_Saved, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("saveMessage: " + exp.ToString());
			}
		}

		/// <summary>
		/// Checks the recipients and the text, asks before a long SMS, sends it (service 43, or 41 when long)
		/// and shows the result.
		/// </summary>
		public void sendMessage()
		{
			try
			{
				string text = txtBoxMessage.Text;
				if (text.Trim().Length == 0)
				{
					MessageBox.Show(Global.Text_SMS_EmptyMessage, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				// Commas and semicolons both separate numbers here; empty pieces such as a
				// trailing comma are skipped, and the first invalid number stops the send.
				string[] typed = txtBoxPeople.Text.Split(new char[] { ',', ';' });
				for (int i = 0; i < typed.Length; i++)
				{
					string no = typed[i].Trim();
					if (no.Length > 0 && !Global.verifyMobileNoInput(Global.removeAreaCode(no)))
					{
						MessageBox.Show(Global.Text_SMS_InvalidMobileNo + no, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}
				}
				string peopleList = Global.returnRecipientList(txtBoxPeople.Text, false);
				if (peopleList.Length < 1)
				{
					MessageBox.Show(Global.Text_SMS_NoRecipient, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				bool isUnicode = isUnicodeText(text);
				bool longSMS = false;
				// longSMS becomes true only when the message needs more than one part and the user
				// chooses to continue in the limit dialog.
				int num = numOfSMSMessage(text);
				if (num > 1)
				{
					SMSLimitExceedForm limitForm = new SMSLimitExceedForm();
					limitForm.NumOfWords = text.Length;
					limitForm.NumOfSMSMessage = num;
					limitForm.ShowDialog(this);
					if (!limitForm.Continue)
						return;
					longSMS = true;
				}

				// The count is set only around the upload and reset to 0 afterwards.
				Global.intNoOfRecipientsHasSent = Common.CountSubString(peopleList, ',');
				string R = new CooLProtocol1().uploadSMSMessage(peopleList, text, isUnicode, this, longSMS);
				// Recipients are added to the address book only when errorHandler reports a
				// positive result for the upload's reply.
				if (R != null && CooLProtocol1.errorHandler(R, false) > 0)
				{
					AddressBook.Dialog.AddrBookForm addrBookDialog = new AddressBook.Dialog.AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
					addrBookDialog.autoSaveRecipientNo(Global.returnRecipientList(txtBoxPeople.Text, true));
				}
				Global.intNoOfRecipientsHasSent = 0;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("sendMessage: " + exp.ToString());
			}
		}
		#endregion

		#region Event handlers
		private void btnRecipient_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The address book opens only after login() succeeds; the chosen numbers are then
				// appended to any already typed.
				if (new CooLProtocol1().login())
				{
					AddressBook.Dialog.AddrBookForm addressBookForm = new AddressBook.Dialog.AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
					addressBookForm.ShowDialog(this);
					setTxtBoxPeople(addressBookForm.getPeopleList());
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnRecipient_Click: " + exp.ToString());
			}
		}

		private void txtBoxPeople_Leave(object sender, EventArgs e)
		{
			// Normalises the box to comma-separated numbers without spaces when focus leaves it.
			txtBoxPeople.Text = txtBoxPeople.Text.Replace(";", ",").Replace(" ", "");
		}

		private void txtBoxMessage_TextChanged(object sender, EventArgs e)
		{
			// Text_SMS_Count takes the character count as {0} and the message count as {1}.
			labelCount.Text = string.Format(Global.Text_SMS_Count, txtBoxMessage.Text.Length, numOfSMSMessage(txtBoxMessage.Text));
		}

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			sendMessage();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			saveMessage();
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			// Only the message text is cleared; recipients stay, and the edit flags reset so the
			// next Save appends.
			txtBoxMessage.Text = string.Empty;
			boolEditMode = false;
			boolSaveNewMessage = false;
		}

		private void btnSavedMessages_Click(object sender, System.EventArgs e)
		{
			try
			{
				SMSSaveMessageForm saveMessageForm = new SMSSaveMessageForm();
				// The form is given this panel before it is shown modally, so it can load and edit
				// messages here.
				saveMessageForm.setSMSMessageBoxPanelObj(this);
				saveMessageForm.ShowDialog(this);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnSavedMessages_Click: " + exp.ToString());
			}
		}
		#endregion
	}
}
