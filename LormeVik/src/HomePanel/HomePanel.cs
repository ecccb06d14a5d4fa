/*
 * Shows nine equal tiles in a three-by-three grid, one per content page, and opens the chosen page
 * in a modal dialog. Each click builds a new DIYFormDialog in the DIYVoiceRecord state and a new
 * page. Where the page takes a dialog, it is linked through a setter or a public field. Both then
 * go to showContentPage, which puts the page in the dialog, shows it over the owning form and
 * disposes it afterwards. setEnable switches every tile on or off together.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.DIYDialog;
using LormeVik.ContentPanels.SMS;
using LormeVik.ContentPanels.MMS;
using LormeVik.ContentPanels.Voice;
using LormeVik.ContentPanels.Ringtone;
using LormeVik.ContentPanels.Wallpaper;
using LormeVik.ContentPanels.Animation;
using LormeVik.ContentPanels.Game;
using LormeVik.ContentPanels.CoolPeople;
using LormeVik.ContentPanels.CoolWorld;

namespace LormeVik.HomePanel
{
	/// <summary>
	/// The home screen: a tile per content page. A tile opens its page in a DIY dialog, whose editors the page's
	/// double-clicks use. Before login the tiles are disabled.
	/// </summary>
	public class HomePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnSMS;
		private System.Windows.Forms.Button btnMMS;
		private System.Windows.Forms.Button btnVoice;
		private System.Windows.Forms.Button btnRingtone;
		private System.Windows.Forms.Button btnWallpaper;
		private System.Windows.Forms.Button btnAnimation;
		private System.Windows.Forms.Button btnGame;
		private System.Windows.Forms.Button btnCoolPeople;
		private System.Windows.Forms.Button btnCoolWorld;
		private System.ComponentModel.Container components = null;

		public HomePanel()
		{
			InitializeComponent();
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

		#region Component Designer generated code
		/// <summary>
		/// Tiles are 88 by 88 pixels on a 95-pixel pitch: columns at x 4, 99 and 194, rows at y 8,
		/// 103 and 198, so the grid spans 282 of the panel's 286-pixel width.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSMS = new System.Windows.Forms.Button();
			this.btnMMS = new System.Windows.Forms.Button();
			this.btnVoice = new System.Windows.Forms.Button();
			this.btnRingtone = new System.Windows.Forms.Button();
			this.btnWallpaper = new System.Windows.Forms.Button();
			this.btnAnimation = new System.Windows.Forms.Button();
			this.btnGame = new System.Windows.Forms.Button();
			this.btnCoolPeople = new System.Windows.Forms.Button();
			this.btnCoolWorld = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.btnSMS.Location = new System.Drawing.Point(4, 8);
			this.btnSMS.Name = "btnSMS";
			this.btnSMS.Size = new System.Drawing.Size(88, 88);
			this.btnSMS.Text = "SMS";
			this.btnSMS.Click += new System.EventHandler(this.btnSMS_Click);
			this.btnMMS.Location = new System.Drawing.Point(99, 8);
			this.btnMMS.Name = "btnMMS";
			this.btnMMS.Size = new System.Drawing.Size(88, 88);
			this.btnMMS.Text = "MMS";
			this.btnMMS.Click += new System.EventHandler(this.btnMMS_Click);
			this.btnVoice.Location = new System.Drawing.Point(194, 8);
			this.btnVoice.Name = "btnVoice";
			this.btnVoice.Size = new System.Drawing.Size(88, 88);
			this.btnVoice.Text = "Voice";
			this.btnVoice.Click += new System.EventHandler(this.btnVoice_Click);
			this.btnRingtone.Location = new System.Drawing.Point(4, 103);
			this.btnRingtone.Name = "btnRingtone";
			this.btnRingtone.Size = new System.Drawing.Size(88, 88);
			this.btnRingtone.Text = "Ring tones";
			this.btnRingtone.Click += new System.EventHandler(this.btnRingtone_Click);
			this.btnWallpaper.Location = new System.Drawing.Point(99, 103);
			this.btnWallpaper.Name = "btnWallpaper";
			this.btnWallpaper.Size = new System.Drawing.Size(88, 88);
			this.btnWallpaper.Text = "Wallpapers";
			this.btnWallpaper.Click += new System.EventHandler(this.btnWallpaper_Click);
			this.btnAnimation.Location = new System.Drawing.Point(194, 103);
			this.btnAnimation.Name = "btnAnimation";
			this.btnAnimation.Size = new System.Drawing.Size(88, 88);
			this.btnAnimation.Text = "Animations";
			this.btnAnimation.Click += new System.EventHandler(this.btnAnimation_Click);
			this.btnGame.Location = new System.Drawing.Point(4, 198);
			this.btnGame.Name = "btnGame";
			this.btnGame.Size = new System.Drawing.Size(88, 88);
			this.btnGame.Text = "Games";
			this.btnGame.Click += new System.EventHandler(this.btnGame_Click);
			this.btnCoolPeople.Location = new System.Drawing.Point(99, 198);
			this.btnCoolPeople.Name = "btnCoolPeople";
			this.btnCoolPeople.Size = new System.Drawing.Size(88, 88);
			this.btnCoolPeople.Text = "Cool People";
			this.btnCoolPeople.Click += new System.EventHandler(this.btnCoolPeople_Click);
			this.btnCoolWorld.Location = new System.Drawing.Point(194, 198);
			this.btnCoolWorld.Name = "btnCoolWorld";
			this.btnCoolWorld.Size = new System.Drawing.Size(88, 88);
			this.btnCoolWorld.Text = "Cool World";
			this.btnCoolWorld.Click += new System.EventHandler(this.btnCoolWorld_Click);
			this.Controls.Add(this.btnSMS);
			this.Controls.Add(this.btnMMS);
			this.Controls.Add(this.btnVoice);
			this.Controls.Add(this.btnRingtone);
			this.Controls.Add(this.btnWallpaper);
			this.Controls.Add(this.btnAnimation);
			this.Controls.Add(this.btnGame);
			this.Controls.Add(this.btnCoolPeople);
			this.Controls.Add(this.btnCoolWorld);
			this.Name = "HomePanel";
			this.Size = new System.Drawing.Size(286, 450);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The tiles work only when logged in.
		/// </summary>
		public void setEnable(bool enable)
		{
			// Walks every child control, which here are only the nine tiles; any other control
			// added to this panel would be switched along with them.
			foreach (Control c in this.Controls)
				c.Enabled = enable;
		}

		/// <summary>
		/// Shows the page in the DIY dialog (opened on its empty page) until the dialog is closed.
		/// </summary>
		private void showContentPage(DIYFormDialog diyDialog, Control page)
		{
			try
			{
				// The page must be placed before ShowDialog, which blocks until the user closes
				// the dialog; Dispose then frees the dialog, so every click has to build a new
				// one.
				diyDialog.showContentPage(page);
				diyDialog.ShowDialog(this.FindForm());
				diyDialog.Dispose();
			}
			catch (Exception exp)
			{
				// Any failure is swallowed here; the exception text is shown only when
				// Global.Debug is above zero.
				if (Global.Debug > 0) MessageBox.Show("showContentPage: " + exp.ToString());
			}
		}

		private void btnSMS_Click(object sender, System.EventArgs e)
		{
			// The page gets the dialog before it is shown, so its double-clicks can reach the
			// dialog's editors from the start.
			DIYFormDialog diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			SMSContentPanel page = new SMSContentPanel();
			page.setDIYDialog(diyDialog);
			showContentPage(diyDialog, page);
		}

		private void btnMMS_Click(object sender, System.EventArgs e)
		{
			MMSContentPanel page = new MMSContentPanel();
			// Here the dialog goes into the page's public field instead of a setter, and
			// showContentPage reads it back from that same field.
			page.diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			showContentPage(page.diyDialog, page);
		}

		private void btnVoice_Click(object sender, System.EventArgs e)
		{
			VoiceContentPanel page = new VoiceContentPanel();
			page.diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			showContentPage(page.diyDialog, page);
		}

		private void btnRingtone_Click(object sender, System.EventArgs e)
		{
			RingtoneContentPanel page = new RingtoneContentPanel();
			page.diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			showContentPage(page.diyDialog, page);
		}

		private void btnWallpaper_Click(object sender, System.EventArgs e)
		{
			DIYFormDialog diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			WallpaperContentPanel page = new WallpaperContentPanel();
			page.setDiyDialog(diyDialog);
			showContentPage(diyDialog, page);
		}

		private void btnAnimation_Click(object sender, System.EventArgs e)
		{
			DIYFormDialog diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			AnimationContentPanel page = new AnimationContentPanel();
			page.setDiyDialog(diyDialog);
			showContentPage(diyDialog, page);
		}

		private void btnGame_Click(object sender, System.EventArgs e)
		{
			// Game and CoolWorld pages get no reference to the dialog; only the dialog receives
			// the page.
			showContentPage(new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord), new GameContentPanel());
		}

		private void btnCoolPeople_Click(object sender, System.EventArgs e)
		{
			DIYFormDialog diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			CoolPeopleContentPanel page = new CoolPeopleContentPanel();
			page.setDIYDialog(diyDialog);
			showContentPage(diyDialog, page);
		}

		private void btnCoolWorld_Click(object sender, System.EventArgs e)
		{
			showContentPage(new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord), new CoolWorldContentPanel());
		}
	}
}

namespace LormeVik.HomePanel.HomePanelPicture
{
}
