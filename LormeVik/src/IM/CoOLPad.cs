using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using LormeVik.Dialogs.SendFail;

namespace LormeVik.IM
{
	/// <summary>
	/// CoOL!Pad: a note pad shared with one contact. Send puts the text on the server for the contact
	/// (service 11); the text the contact wrote is fetched (service 12) when the pad opens and when a
	/// notice from the contact made the window flash.
	/// CoOLPadManager keeps one per number.
	/// </summary>
	public class CoOLPad : System.Windows.Forms.Form
	{
		public PictureBox picBoxIcon;
		/// <summary>Flashes the title until the window is activated.</summary>
		public Timer flashWindowTimer;

		private string owner;
		private string title;
		/// <summary>The contact's text last shown, so the same text does not replace later edits.</summary>
		private string lastFriendText = "";
		private Label labelName;
		private TextBox padBox;
		private Button btnSend;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="owner">the contact's number</param>
		/// <param name="name">the contact's nickname</param>
		public CoOLPad(string owner, string name)
		{
			this.owner = owner;
			InitializeComponent();
			this.labelName.Text = (name != null && name.Length > 0) ? name + " (" + owner + ")" : owner;
			this.title = this.labelName.Text + " - " + Global.ToolTips_coolPad;
			this.Text = this.title;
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.picBoxIcon = new PictureBox();
			this.labelName = new Label();
			this.padBox = new TextBox();
			this.btnSend = new Button();
			this.flashWindowTimer = new Timer(this.components);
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
			// padBox
			//
			this.padBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.padBox.Location = new Point(8, 30);
			this.padBox.Multiline = true;
			this.padBox.AcceptsReturn = true;
			this.padBox.ScrollBars = ScrollBars.Vertical;
			this.padBox.Name = "padBox";
			this.padBox.Size = new Size(364, 312);
			//
			// btnSend
			//
			this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSend.Location = new Point(302, 348);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new Size(70, 24);
			this.btnSend.Text = Global.Text_Send;
			this.btnSend.Click += new EventHandler(this.btnSend_Click);
			//
			// flashWindowTimer
			//
			this.flashWindowTimer.Interval = 500;
			this.flashWindowTimer.Tick += new EventHandler(this.flashWindowTimer_Tick);
			//
			// CoOLPad
			//
			this.ClientSize = new Size(380, 380);
			this.MinimumSize = new Size(240, 200);
			this.Controls.Add(this.picBoxIcon);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.padBox);
			this.Controls.Add(this.btnSend);
			this.Icon = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			this.Name = "CoOLPad";
			this.Load += new EventHandler(this.CoOLPad_Load);
			this.Activated += new EventHandler(this.CoOLPad_Activated);
			this.Closed += new EventHandler(this.CoOLPad_Closed);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Adds the text at the end of the pad, on a line of its own.
		/// </summary>
		public void appendText(string text)
		{
			try
			{
				if (text == null || text.Length == 0)
					return;
				if (padBox.TextLength > 0 && !padBox.Text.EndsWith("\n"))
					padBox.AppendText("\r\n");
				padBox.AppendText(text);
				padBox.Select(padBox.TextLength, 0);
				padBox.ScrollToCaret();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("appendText: " + exp.ToString());
			}
		}

		/// <summary>
		/// Fetches the text the contact wrote to this account (service 12, ISO-8859-1) and shows it.
		/// </summary>
		public void loadFriendText()
		{
			try
			{
				CooLProtocol1 cp = new CooLProtocol1();
				if (cp.downloadCoOLPad(owner) && (cp.dataType & 4) > 0 && cp.dataSize > 0)
				{
					string text = Encoding.GetEncoding("iso-8859-1").GetString(cp.dataByte);
					if (text != lastFriendText)
					{
						// Each side sends its whole pad, so the contact's text, which holds this side's
						// earlier turns, takes the pad's place.
						lastFriendText = text;
						padBox.Clear();
						appendText(text);
					}
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("loadFriendText: " + exp.ToString());
			}
		}

		/// <summary>
		/// Puts the pad's text on the server for the contact (service 11).
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (padBox.Text.Trim().Length == 0)
					return;
				if (new CooLProtocol1().uploadCoOLPad(owner, padBox.Text) < 1)
					new SendFailDialog().ShowDialog(this);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("btnSend_Click: " + exp.ToString());
			}
		}

		private void CoOLPad_Load(object sender, System.EventArgs e)
		{
			loadFriendText();
		}

		/// <summary>
		/// Stops the flashing; the notice that started it brought new text from the contact.
		/// </summary>
		private void stopFlash()
		{
			flashWindowTimer.Stop();
			this.Text = this.title;
			loadFriendText();
		}

		private void flashWindowTimer_Tick(object sender, System.EventArgs e)
		{
			if (Form.ActiveForm == this)
				stopFlash();
			else
				this.Text = (this.Text == this.title) ? "* " + this.title : this.title;
		}

		private void CoOLPad_Activated(object sender, System.EventArgs e)
		{
			if (flashWindowTimer.Enabled)
				stopFlash();
		}

		private void CoOLPad_Closed(object sender, System.EventArgs e)
		{
			flashWindowTimer.Stop();
			if (Global.coOLPadManager != null)
				Global.coOLPadManager.close(owner);
		}
	}
}
