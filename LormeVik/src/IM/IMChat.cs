/*
 * Holds one conversation window, which the constructor names from the address book. IMChatAppend
 * renders message blocks prepared by Global.imAdmin into the read-only chatBox. btnSend_Click
 * sends the HTML written in sendBox, then feeds the sent text back through Global.imAdmin and
 * IMChatAppend so it shows like any other message. The emotion picker, the find dialog and the
 * title alert work through shared Global fields. Closing the window passes its number to
 * Global.imAdmin.close.
 */
using System;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using LormeVik.IM.Library;
using LormeVik.AddressBook;
using LormeVik.Dialogs.SendFail;
using AddrBookData = LormeVik.AddressBook.Data.AddrBookData;

namespace LormeVik.IM
{
	/// <summary>
	/// The chat window with one contact: the conversation above, the message being written below.
	/// IMAdmin keeps one per number in imForms.
	/// </summary>
	public class IMChat : System.Windows.Forms.Form
	{
		public HtmlRichTextBox chatBox;
		public HtmlRichTextBox sendBox;
		public PictureBox picBoxIcon;
		public int onlineStatus = 3;
		/// <summary>Set when a message came in; the title shows it until the window is activated.</summary>
		public bool replySMSalert = false;
		/// <summary>Whether the messages of this chat are kept in the history file.</summary>
		public bool saveIMHistory = false;

		private string mobileNo;
		private Label labelName;
		private Button btnEmotion;
		private Button btnFind;
		private Button btnSend;
		private IMEmotionPanel emotionPanel;
		private System.ComponentModel.Container components = null;

		public IMChat(string mobileNo)
		{
			this.mobileNo = mobileNo;
			InitializeComponent();
			// With no address-book entry or an empty nickname the title is the bare number;
			// otherwise it is the nickname followed by the number in parentheses. History is kept
			// only when SaveHistory is exactly 1.
			AddrBookData data = (AddrBookData)AddrBookGlobal.addrBookDataList[mobileNo];
			this.labelName.Text = (data != null && data.Nickname.Length > 0) ? data.Nickname + " (" + mobileNo + ")" : mobileNo;
			this.Text = this.labelName.Text;
			this.saveIMHistory = data != null && data.SaveHistory == 1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The emotion picker sits just above the button row, with its bottom at y 286. It is added
		/// to Controls first, so it lies over the chat box when shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.picBoxIcon = new PictureBox();
			this.labelName = new Label();
			this.chatBox = new HtmlRichTextBox();
			this.btnEmotion = new Button();
			this.btnFind = new Button();
			this.sendBox = new HtmlRichTextBox();
			this.btnSend = new Button();
			this.emotionPanel = new IMEmotionPanel();
			this.SuspendLayout();
			//
			// picBoxIcon
			//
			this.picBoxIcon.Location = new Point(8, 8);
			this.picBoxIcon.Name = "picBoxIcon";
			this.picBoxIcon.Size = new Size(16, 16);
			//
			// labelName
			//
			this.labelName.Location = new Point(30, 8);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(340, 16);
			//
			// chatBox
			//
			this.chatBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.chatBox.BackColor = Global.imAdmin != null ? Global.imAdmin.IMChatBgColor : Color.White;
			this.chatBox.Location = new Point(8, 30);
			this.chatBox.Name = "chatBox";
			this.chatBox.ReadOnly = true;
			this.chatBox.HideSelection = false;
			this.chatBox.Size = new Size(364, 250);
			//
			// btnEmotion
			//
			this.btnEmotion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnEmotion.Location = new Point(8, 286);
			this.btnEmotion.Name = "btnEmotion";
			this.btnEmotion.Size = new Size(70, 22);
			this.btnEmotion.Text = Global.Text_Emotion;
			this.btnEmotion.Click += new EventHandler(this.btnEmotion_Click);
			//
			// btnFind
			//
			this.btnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnFind.Location = new Point(82, 286);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new Size(70, 22);
			this.btnFind.Text = Global.Text_Find;
			this.btnFind.Click += new EventHandler(this.btnFind_Click);
			//
			// sendBox
			//
			this.sendBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.sendBox.BackColor = this.chatBox.BackColor;
			this.sendBox.Location = new Point(8, 312);
			this.sendBox.Name = "sendBox";
			this.sendBox.Size = new Size(296, 60);
			this.sendBox.KeyDown += new KeyEventHandler(this.sendBox_KeyDown);
			//
			// btnSend
			//
			this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSend.Location = new Point(310, 312);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new Size(62, 60);
			this.btnSend.Text = Global.Text_Send;
			this.btnSend.Click += new EventHandler(this.btnSend_Click);
			//
			// emotionPanel
			//
			this.emotionPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.emotionPanel.Location = new Point(8, 286 - this.emotionPanel.Height);
			this.emotionPanel.Name = "emotionPanel";
			this.emotionPanel.Visible = false;
			this.emotionPanel.VisibleChanged += new EventHandler(this.emotionPanel_VisibleChanged);
			//
			// IMChat
			//
			this.ClientSize = new Size(380, 380);
			this.MinimumSize = new Size(300, 300);
			this.Controls.Add(this.emotionPanel);
			this.Controls.Add(this.picBoxIcon);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.chatBox);
			this.Controls.Add(this.btnEmotion);
			this.Controls.Add(this.btnFind);
			this.Controls.Add(this.sendBox);
			this.Controls.Add(this.btnSend);
			this.Icon = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			this.Name = "IMChat";
			this.Activated += new EventHandler(this.IMChat_Activated);
			this.Closed += new EventHandler(this.IMChat_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Shows the records of a message block (IMAdmin.mesgSL) one paragraph each: the sender and time, then
		/// the text (UTF-16LE; a file notice is UTF-8 "x,size,name"; dt 1 as it is).
		/// </summary>
		public void IMChatAppend(string mesgBlock, bool history, bool staticImages)
		{
			try
			{
				if (mesgBlock == null)
					return;
				// ISO-8859-1 maps each char 0 to 255 to one byte, so GetBytes recovers the raw
				// bytes the block carries, and they can be decoded again as UTF-8 or UTF-16LE.
				Encoding iso = Encoding.GetEncoding("iso-8859-1");
				foreach (string record in Regex.Split(mesgBlock, Global.DELIMITERSTRING))
				{
					int newline = record.IndexOf("\n");
					// A record with no newline (-1) or a header shorter than 30 characters is
					// skipped, which also drops the empty piece a trailing delimiter leaves.
					if (newline < 30)
						continue;
					// Header fields used: [1] is the sender number, [2] the time shown and [3] the
					// dt flag; a header with fewer than four fields throws and ends the whole
					// block in the catch.
					string[] header = record.Substring(0, newline).Split(',');
					string content = record.Substring(newline + 1);
					if (content.IndexOf(Global.UploadFileString) >= 0)
					{
						// For a file notice the second field is the size, formatted by byteFormat,
						// and the third is the name, shown as a link.
						string[] fileInfo = Encoding.UTF8.GetString(iso.GetBytes(content)).Split(',');
						content = "<a href=file>" + Global.Text_File + ": " + fileInfo[2].Trim() + " (" + LormeVik.Library.Common.byteFormat(fileInfo[1]) + ") </a>";
					}
					else if (header[3] != "1")
					{
						content = Encoding.Unicode.GetString(iso.GetBytes(content));
					}
					string name = this.labelName.Text;
					// Own messages show the user's nickname or number. A contact's show the title
					// label, with the SMS text appended when the sender has 10 or more characters,
					// e.g. an 11-digit number.
					if (header[1] == Global.mobileNo)
						name = (Global.nickname != null && Global.nickname.Length > 0) ? Global.nickname : Global.mobileNo;
					else if (header[1].Length >= 10)
						name += " " + Global.Text_SMS;
					chatBox.AddHTML("<p align=\"left\">" + name + " (" + header[2] + ")\n" + content + "\n", staticImages);
				}
				// Moving the caret to the end before ScrollToCaret keeps the newest message in
				// view.
				chatBox.Select(chatBox.TextLength, 0);
				chatBox.ScrollToCaret();
				// The star prefix appears only for live messages while replySMSalert is set and
				// another window is active; IMChat_Activated removes it.
				if (!history && replySMSalert && Form.ActiveForm != this)
					this.Text = "* " + this.labelName.Text;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("IMChatAppend: " + exp.ToString());
			}
		}

		/// <summary>
		/// Sends the written message (service 45), then shows it and keeps it in the history when the
		/// contact's history is on.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				// GetHTML turns the text and inserted icons into the HTML that is sent; a message
				// of only whitespace is not sent.
				string mesg = sendBox.GetHTML(sendBox.GetObjects(), true, false);
				if (mesg.Trim().Length == 0)
					return;
				string result = new CooLProtocol1().sendIM(mobileNo, mesg);
				// Success means the reply contains M0001. On a null reply or any other reply the
				// failure dialog shows, and the text stays in sendBox for another try.
				if (result == null || result.IndexOf("M0001") < 0)
				{
					new SendFailDialog().ShowDialog(this);
					return;
				}
				// appendMesg builds the record bytes, byteToMesgArray puts the block into mesgSL
				// under this number, and IMChatAppend shows it. mesgSL is then cleared entirely so
				// no block is shown twice.
				byte[] bytes = Global.imAdmin.appendMesg(mobileNo, mesg, null, false, !saveIMHistory);
				Global.imAdmin.byteToMesgArray(bytes, true, mobileNo);
				IMChatAppend((string)Global.imAdmin.mesgSL[mobileNo], false, false);
				Global.imAdmin.mesgSL.Clear();
				sendBox.Clear();
				sendBox.UpdateObjects(Global.IMUsePictureBox, 20);
				sendBox.Focus();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnSend_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Enter sends; Shift+Enter starts a new line.
		/// </summary>
		private void sendBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter && !e.Shift)
			{
				e.Handled = true;
				btnSend_Click(null, null);
			}
		}

		private void btnEmotion_Click(object sender, System.EventArgs e)
		{
			// Clearing the index first means a later hide inserts only an icon picked during this
			// opening.
			Global.IMEmotionIconClickedIndex = -1;
			emotionPanel.Visible = !emotionPanel.Visible;
			emotionPanel.BringToFront();
		}

		/// <summary>
		/// The picker hides itself after a click; the icon clicked goes into the message.
		/// </summary>
		private void emotionPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// VisibleChanged fires on both show and hide; only a hide after a pick inserts, and
			// resetting the index makes the next hide insert nothing.
			if (!emotionPanel.Visible && Global.IMEmotionIconClickedIndex != -1)
			{
				sendBox.InsertImage(Global.IMEmotionIconClickedIndex, Global.IMUsePictureBox);
				Global.IMEmotionIconClickedIndex = -1;
			}
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The find dialog is one shared instance, pointed at this chat's box each time and
				// set to find without replace.
				Global.findReplaceDialog.rtb = this.chatBox;
				Global.findReplaceDialog.findOnly = true;
				Global.findReplaceDialog.TopMost = true;
				Global.findReplaceDialog.Show();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnFind_Click: " + exp.ToString());
			}
		}

		private void IMChat_Activated(object sender, System.EventArgs e)
		{
			replySMSalert = false;
			this.Text = this.labelName.Text;
		}

		private void IMChat_Closed(object sender, System.EventArgs e)
		{
			if (Global.imAdmin != null)
				Global.imAdmin.close(mobileNo);
		}
	}
}
