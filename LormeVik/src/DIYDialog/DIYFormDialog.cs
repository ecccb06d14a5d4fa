/*
 * Hosts the DIY editors in one fixed-size window: a row of seven buttons sits above a content area
 * that shows one page at a time. Each button leads to showPage, or to showVideoPanel for
 * animation. These create the page's panel on first use and hand it to showPanel. Panels stay in
 * contentPanel once added, so switching back keeps what was entered. The constructor opens the
 * requested page before handOver, which fills recipients and text into the panels showPage has
 * just created. Public show methods let callers open a page already loaded with a file.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LormeVik.SMSMessage;
using LormeVik.ColorSMS;
using LormeVik.SendFile;
using LormeVik.WallPaperForm;
using LormeVik.AnimationForm;
using LormeVik.RingTone;

namespace LormeVik.DIYDialog
{
	/// <summary>
	/// The DIY dialog: one page per Global.DIYDialogState (SMS, colour SMS, wallpaper, ring tone, animation,
	/// voice record, send file), switched by the row of buttons at the top.
	/// </summary>
	public class DIYFormDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button btnDIYSMS;
		private System.Windows.Forms.Button btnColorSMS;
		private System.Windows.Forms.Button btnDIYWallpaper;
		private System.Windows.Forms.Button btnDIYRingTone;
		private System.Windows.Forms.Button btnVideo;
		private System.Windows.Forms.Button btnVoiceRecord;
		private System.Windows.Forms.Button btnSendFile;
		private System.Windows.Forms.Panel contentPanel;
		private System.ComponentModel.Container components = null;

		private SMSMessageBoxPanel smsMessageBoxPanel;
		private ColorSMSPanel colorSMSPanel;
		private SendFilePanel sendFilePanel;
		private WallPaperPanel wallPaperPanel;
		private AnimationPanel animationPanel;
		private RingTonePanel ringTonePanel;
		/// <summary>The page of voice record, which has no panel.</summary>
		private System.Windows.Forms.Panel emptyPanel;
		/// <summary>
		/// Written only by showPage.
		/// </summary>
		private Global.DIYDialogState state;

		public DIYFormDialog(Global.DIYDialogState state)
		{
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			// Must run before handOver, because the colour SMS, ring-tone and send-file panels
			// exist only after showPage creates them, and handOver uses those fields directly.
			showPage(state);
			handOver(state);
		}

		/// <summary>
		/// The recipients the contact list, a chat history or the image viewer put in Global.IMSENDER go to the
		/// page's recipient box (once), and an invitation text in Global.Text_Buffer to the SMS text.
		/// </summary>
		private void handOver(Global.DIYDialogState state)
		{
			if (Global.IMSENDER != null && Global.IMSENDER.Length > 0)
			{
				if (state == Global.DIYDialogState.DIYSMS)
					getSMSMessageBoxPanel().setTxtBoxPeople(Global.IMSENDER);
				else if (state == Global.DIYDialogState.ColorSMS)
					colorSMSPanel.setTxtBoxPeople(Global.IMSENDER);
				else if (state == Global.DIYDialogState.DIYWallpaper)
					getWallPaperPanel().setTxtBoxPeople(Global.IMSENDER);
				else if (state == Global.DIYDialogState.DIYRingTone)
					ringTonePanel.setTxtBoxPeople(Global.IMSENDER);
				else if (state == Global.DIYDialogState.SendFile)
					sendFilePanel.setTxtBoxPeople(Global.IMSENDER);
				// Cleared after any non-empty value, even for a state with no recipient box such
				// as DIYVoiceRecord. A second handOver then finds nothing, and those recipients
				// are dropped.
				Global.IMSENDER = "";
			}
			// The buffer is copied here but not cleared.
			if (state == Global.DIYDialogState.DIYSMS && Global.Text_Buffer.Length > 0)
				getSMSMessageBoxPanel().setMessageText(Global.Text_Buffer);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.btnDIYSMS = new System.Windows.Forms.Button();
			this.btnColorSMS = new System.Windows.Forms.Button();
			this.btnDIYWallpaper = new System.Windows.Forms.Button();
			this.btnDIYRingTone = new System.Windows.Forms.Button();
			this.btnVideo = new System.Windows.Forms.Button();
			this.btnVoiceRecord = new System.Windows.Forms.Button();
			this.btnSendFile = new System.Windows.Forms.Button();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.btnDIYSMS);
			this.buttonPanel.Controls.Add(this.btnColorSMS);
			this.buttonPanel.Controls.Add(this.btnDIYWallpaper);
			this.buttonPanel.Controls.Add(this.btnDIYRingTone);
			this.buttonPanel.Controls.Add(this.btnVideo);
			this.buttonPanel.Controls.Add(this.btnVoiceRecord);
			this.buttonPanel.Controls.Add(this.btnSendFile);
			this.buttonPanel.Location = new System.Drawing.Point(0, 0);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(755, 36);
			// 
			// btnDIYSMS
			// 
			this.btnDIYSMS.Location = new System.Drawing.Point(4, 4);
			this.btnDIYSMS.Name = "btnDIYSMS";
			this.btnDIYSMS.Size = new System.Drawing.Size(102, 28);
			this.btnDIYSMS.Text = Global.Text_DIY_SMS;
			this.btnDIYSMS.Click += new System.EventHandler(this.picBoxDIYSMS_Click);
			// 
			// btnColorSMS
			// 
			this.btnColorSMS.Location = new System.Drawing.Point(110, 4);
			this.btnColorSMS.Name = "btnColorSMS";
			this.btnColorSMS.Size = new System.Drawing.Size(102, 28);
			this.btnColorSMS.Text = Global.Text_DIY_ColorSMS;
			this.btnColorSMS.Click += new System.EventHandler(this.picBoxColorSMS_Click);
			// 
			// btnDIYWallpaper
			// 
			this.btnDIYWallpaper.Location = new System.Drawing.Point(216, 4);
			this.btnDIYWallpaper.Name = "btnDIYWallpaper";
			this.btnDIYWallpaper.Size = new System.Drawing.Size(102, 28);
			this.btnDIYWallpaper.Text = Global.Text_DIY_Wallpaper;
			this.btnDIYWallpaper.Click += new System.EventHandler(this.picBoxDIYWallpaper_Click);
			// 
			// btnDIYRingTone
			// 
			this.btnDIYRingTone.Location = new System.Drawing.Point(322, 4);
			this.btnDIYRingTone.Name = "btnDIYRingTone";
			this.btnDIYRingTone.Size = new System.Drawing.Size(102, 28);
			this.btnDIYRingTone.Text = Global.Text_DIY_RingTone;
			this.btnDIYRingTone.Click += new System.EventHandler(this.picBoxDIYRingTone_Click);
			// 
			// btnVideo
			// 
			this.btnVideo.Location = new System.Drawing.Point(428, 4);
			this.btnVideo.Name = "btnVideo";
			this.btnVideo.Size = new System.Drawing.Size(102, 28);
			this.btnVideo.Text = Global.Text_DIY_Animation;
			this.btnVideo.Click += new System.EventHandler(this.picBoxVideo_Click);
			// 
			// btnVoiceRecord
			// 
			this.btnVoiceRecord.Location = new System.Drawing.Point(534, 4);
			this.btnVoiceRecord.Name = "btnVoiceRecord";
			this.btnVoiceRecord.Size = new System.Drawing.Size(102, 28);
			this.btnVoiceRecord.Text = Global.Text_DIY_VoiceRecord;
			this.btnVoiceRecord.Click += new System.EventHandler(this.picBoxVoiceRecord_Click);
			// 
			// btnSendFile
			// 
			this.btnSendFile.Location = new System.Drawing.Point(640, 4);
			this.btnSendFile.Name = "btnSendFile";
			this.btnSendFile.Size = new System.Drawing.Size(102, 28);
			this.btnSendFile.Text = Global.Text_DIY_SendFile;
			this.btnSendFile.Click += new System.EventHandler(this.picBoxSendFile_Click);
			// 
			// contentPanel
			// 
			this.contentPanel.Location = new System.Drawing.Point(0, 36);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(755, 485);
			// 
			// DIYFormDialog
			// 
			this.ClientSize = new System.Drawing.Size(755, 521);
			this.Controls.Add(this.contentPanel);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "DIYFormDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Global.Text_CoOL;
			this.Closed += new System.EventHandler(this.DIYFormDialog_Closed);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Pages
		/// <summary>
		/// Shows the page of the state, creating its panel the first time.
		/// </summary>
		private void showPage(Global.DIYDialogState state)
		{
			// If a panel constructor throws, it is caught here. With Global.Debug at 0 nothing is
			// shown, and the previous page stays visible although state has already changed.
			try
			{
				this.state = state;
				// Any state not matched below, DIYVoiceRecord included, falls through to the empty
				// page. The animation button bypasses this method through showVideoPanel.
				if (state == Global.DIYDialogState.DIYSMS)
					showPanel(getSMSMessageBoxPanel());
				else if (state == Global.DIYDialogState.ColorSMS)
				{
					if (colorSMSPanel == null)
						colorSMSPanel = new ColorSMSPanel();
					showPanel(colorSMSPanel);
				}
				else if (state == Global.DIYDialogState.DIYWallpaper)
					showPanel(getWallPaperPanel());
				else if (state == Global.DIYDialogState.DIYRingTone)
				{
					if (ringTonePanel == null)
						ringTonePanel = new RingTonePanel();
					showPanel(ringTonePanel);
				}
				else if (state == Global.DIYDialogState.SendFile)
				{
					if (sendFilePanel == null)
						sendFilePanel = new SendFilePanel();
					showPanel(sendFilePanel);
				}
				else
					showEmptyPage();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("showPage: " + exp.ToString());
			}
		}

		/// <summary>
		/// Puts the panel in the content area and hides the others.
		/// </summary>
		private void showPanel(Control page)
		{
			// Hides every other child, including a page added by showContentPage, so only the
			// requested page is visible.
			foreach (Control c in contentPanel.Controls)
			{
				if (c != page)
					c.Visible = false;
			}
			// Each panel is added once, and its Location is set only then, so later calls just
			// show it again.
			if (!contentPanel.Controls.Contains(page))
			{
				page.Location = new Point(0, 0);
				contentPanel.Controls.Add(page);
			}
			page.Visible = true;
			page.BringToFront();
		}

		/// <summary>
		/// The page of voice record, which has no panel: empty.
		/// </summary>
		private void showEmptyPage()
		{
			if (emptyPanel == null)
			{
				emptyPanel = new System.Windows.Forms.Panel();
				// Takes contentPanel's size at creation, so a later height change by
				// showContentPage does not resize it.
				emptyPanel.Size = contentPanel.Size;
			}
			showPanel(emptyPanel);
		}

		/// <summary>The SMS composer of this dialog.</summary>
		public SMSMessageBoxPanel getSMSMessageBoxPanel()
		{
			// Creation on first use is shared by showPage, handOver and showDIYSMSPanel, so all of
			// them reach the same composer.
			if (smsMessageBoxPanel == null)
				smsMessageBoxPanel = new SMSMessageBoxPanel();
			return smsMessageBoxPanel;
		}

		/// <summary>The SMS page with the text of a text file.</summary>
		public void showDIYSMSPanel(string fileName)
		{
			try
			{
				showPage(Global.DIYDialogState.DIYSMS);
				// A byte-order mark, if present, picks the encoding; otherwise the system's
				// default ANSI code page is used.
				StreamReader sr = new StreamReader(fileName, Encoding.Default, true);
				string text = sr.ReadToEnd();
				sr.Close();
				// If the file cannot be read, the SMS page stays shown with its earlier text.
				getSMSMessageBoxPanel().setMessageText(text);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("showDIYSMSPanel: " + exp.ToString());
			}
		}

		/// <summary>The wallpaper editor of this dialog.</summary>
		public WallPaperPanel getWallPaperPanel()
		{
			if (wallPaperPanel == null)
				wallPaperPanel = new WallPaperPanel();
			return wallPaperPanel;
		}

		/// <summary>The wallpaper page with the picture opened.</summary>
		public void showDIYWallpaperPanel(string fileName)
		{
			showPage(Global.DIYDialogState.DIYWallpaper);
			getWallPaperPanel().openFile(fileName);
		}

		/// <summary>The ring-tone page with the music file opened.</summary>
		public void showDIYRingTonePanel(string fileName)
		{
			showPage(Global.DIYDialogState.DIYRingTone);
			// Relies on showPage, just above, having created ringTonePanel.
			ringTonePanel.openFile(fileName);
		}

		/// <summary>The animation page.</summary>
		public void showVideoPanel()
		{
			// Not routed through showPage, so state keeps its previous value.
			if (animationPanel == null)
				animationPanel = new AnimationPanel();
			showPanel(animationPanel);
		}

		/// <summary>The animation page with the picture opened.</summary>
		public void showVideoPanel(string fileName)
		{
			showVideoPanel();
			animationPanel.openFile(fileName);
		}

		/// <summary>
		/// A content page of the home screen (735 x 660, scrolled where larger); the page's double-clicks open
		/// this dialog's editors.
		/// </summary>
		public void showContentPage(Control page)
		{
			// With scrolling on, pages taller than the enlarged area can still be reached.
			contentPanel.AutoScroll = true;
			contentPanel.Height = 660;
			// contentPanel now spans from 36 to 696, so the client height becomes 696 while the
			// width stays 755.
			this.ClientSize = new Size(this.ClientSize.Width, contentPanel.Bottom);
			showPanel(page);
		}

		/// <summary>The send-file page with the file chosen.</summary>
		public void showSendFilePanel(string fileName)
		{
			showPage(Global.DIYDialogState.SendFile);
			// The panel is null only if showPage failed to create it, and in that case the file is
			// not opened.
			if (sendFilePanel != null)
				sendFilePanel.openFile(fileName);
		}

		#endregion

		#region Event handlers
		public void picBoxDIYSMS_Click(object sender, System.EventArgs e)
		{
			showPage(Global.DIYDialogState.DIYSMS);
		}

		private void picBoxColorSMS_Click(object sender, System.EventArgs e)
		{
			showPage(Global.DIYDialogState.ColorSMS);
		}

		private void picBoxDIYWallpaper_Click(object sender, System.EventArgs e)
		{
			showPage(Global.DIYDialogState.DIYWallpaper);
		}

		private void picBoxDIYRingTone_Click(object sender, System.EventArgs e)
		{
			showPage(Global.DIYDialogState.DIYRingTone);
		}

		private void picBoxVideo_Click(object sender, System.EventArgs e)
		{
			showVideoPanel();
		}

		private void picBoxVoiceRecord_Click(object sender, System.EventArgs e)
		{
			showPage(Global.DIYDialogState.DIYVoiceRecord);
		}

		private void picBoxSendFile_Click(object sender, System.EventArgs e)
		{
			showPage(Global.DIYDialogState.SendFile);
		}

		private void DIYFormDialog_Closed(object sender, System.EventArgs e)
		{
			try
			{
				// Only the colour SMS panel is disposed here, and only if it was ever created.
				if (colorSMSPanel != null)
					colorSMSPanel.Dispose();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("DIYFormDialog_Closed: " + exp.ToString());
			}
		}
		#endregion
	}
}
