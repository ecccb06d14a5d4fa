/*
 * Edits the user's settings on two pages that share one area and are switched by two toggle
 * buttons. The constructor shows the basic page, and then loadSetting fills both pages from the
 * ini and the server. Nothing is kept until okButton_Click writes the ini, sends the idle and
 * logout times, and tells the music player panel about a new folder. The password has its own
 * button and is sent at once, apart from OK and Cancel. Handlers swallow exceptions unless
 * Global.Debug is above 0.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.Library.CoolToggleButton;
using LormeVik.Dialogs.ErrorMessages.PasswordTooShort;
using LormeVik.Dialogs.ErrorMessages.WrongAuthenticationCode;

namespace LormeVik.Setting
{
	/// <summary>
	/// The settings: a basic page (tray and main screen in the ini, the idle and logout times on the server,
	/// the password) and a music player page (playlist folder, automatic folder lists).
	/// </summary>
	public class SettingDialog : System.Windows.Forms.Form
	{
		private CoolToggleButton basicCoolToggleButton;
		private CoolToggleButton mp3CoolToggleButton;
		private System.Windows.Forms.Panel basicPanel;
		private System.Windows.Forms.Label basicLabel;
		private System.Windows.Forms.CheckBox trayCheckBox;
		private System.Windows.Forms.Label mainScreenLabel;
		private System.Windows.Forms.RadioButton homeRadioButton;
		private System.Windows.Forms.RadioButton imRadioButton;
		private System.Windows.Forms.Label idleLabel;
		private System.Windows.Forms.NumericUpDown idleNumericUpDown;
		private System.Windows.Forms.Label logoutLabel;
		private System.Windows.Forms.NumericUpDown logoutNumericUpDown;
		private System.Windows.Forms.Label newPasswordLabel;
		private System.Windows.Forms.TextBox newPasswordTextBox;
		private System.Windows.Forms.Label confirmPasswordLabel;
		private System.Windows.Forms.TextBox confirmPasswordTextBox;
		private System.Windows.Forms.Button changePasswordButton;
		private System.Windows.Forms.Panel mp3Panel;
		private System.Windows.Forms.Label mp3Label;
		private System.Windows.Forms.Label playlistLabel;
		private System.Windows.Forms.TextBox playlistTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.CheckBox autoSearchCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components = null;

		public SettingDialog()
		{
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			// Both panels lie at the same place, so one must be hidden before the dialog shows; a
			// caller can switch to the music page afterwards.
			basicCoolToggleButton_Click(null, null);
			loadSetting();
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
			this.basicCoolToggleButton = new CoolToggleButton();
			this.mp3CoolToggleButton = new CoolToggleButton();
			this.basicPanel = new System.Windows.Forms.Panel();
			this.basicLabel = new System.Windows.Forms.Label();
			this.trayCheckBox = new System.Windows.Forms.CheckBox();
			this.mainScreenLabel = new System.Windows.Forms.Label();
			this.homeRadioButton = new System.Windows.Forms.RadioButton();
			this.imRadioButton = new System.Windows.Forms.RadioButton();
			this.idleLabel = new System.Windows.Forms.Label();
			this.idleNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.logoutLabel = new System.Windows.Forms.Label();
			this.logoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.newPasswordLabel = new System.Windows.Forms.Label();
			this.newPasswordTextBox = new System.Windows.Forms.TextBox();
			this.confirmPasswordLabel = new System.Windows.Forms.Label();
			this.confirmPasswordTextBox = new System.Windows.Forms.TextBox();
			this.changePasswordButton = new System.Windows.Forms.Button();
			this.mp3Panel = new System.Windows.Forms.Panel();
			this.mp3Label = new System.Windows.Forms.Label();
			this.playlistLabel = new System.Windows.Forms.Label();
			this.playlistTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.autoSearchCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.basicPanel.SuspendLayout();
			this.mp3Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// basicCoolToggleButton
			// 
			this.basicCoolToggleButton.Location = new System.Drawing.Point(8, 8);
			this.basicCoolToggleButton.Name = "basicCoolToggleButton";
			this.basicCoolToggleButton.Size = new System.Drawing.Size(100, 28);
			this.basicCoolToggleButton.OriginalImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Setting.toggle.png"));
			this.basicCoolToggleButton.SelectedImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Setting.toggleSelected.png"));
			this.basicCoolToggleButton.ToolTips = "Basic";
			this.basicCoolToggleButton.Click += new System.EventHandler(this.basicCoolToggleButton_Click);
			// 
			// mp3CoolToggleButton
			// 
			this.mp3CoolToggleButton.Location = new System.Drawing.Point(112, 8);
			this.mp3CoolToggleButton.Name = "mp3CoolToggleButton";
			this.mp3CoolToggleButton.Size = new System.Drawing.Size(100, 28);
			this.mp3CoolToggleButton.OriginalImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Setting.toggle.png"));
			this.mp3CoolToggleButton.SelectedImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Setting.toggleSelected.png"));
			this.mp3CoolToggleButton.ToolTips = "Music player";
			this.mp3CoolToggleButton.Click += new System.EventHandler(this.mp3CoolToggleButton_Click);
			// 
			// basicPanel
			// 
			this.basicPanel.Controls.Add(this.basicLabel);
			this.basicPanel.Controls.Add(this.trayCheckBox);
			this.basicPanel.Controls.Add(this.mainScreenLabel);
			this.basicPanel.Controls.Add(this.homeRadioButton);
			this.basicPanel.Controls.Add(this.imRadioButton);
			this.basicPanel.Controls.Add(this.idleLabel);
			this.basicPanel.Controls.Add(this.idleNumericUpDown);
			this.basicPanel.Controls.Add(this.logoutLabel);
			this.basicPanel.Controls.Add(this.logoutNumericUpDown);
			this.basicPanel.Controls.Add(this.newPasswordLabel);
			this.basicPanel.Controls.Add(this.newPasswordTextBox);
			this.basicPanel.Controls.Add(this.confirmPasswordLabel);
			this.basicPanel.Controls.Add(this.confirmPasswordTextBox);
			this.basicPanel.Controls.Add(this.changePasswordButton);
			this.basicPanel.Location = new System.Drawing.Point(8, 44);
			this.basicPanel.Name = "basicPanel";
			this.basicPanel.Size = new System.Drawing.Size(404, 240);
			this.basicLabel.Location = new System.Drawing.Point(8, 4);
			this.basicLabel.Size = new System.Drawing.Size(300, 20);
			this.basicLabel.Text = "Basic settings";
			this.trayCheckBox.Location = new System.Drawing.Point(8, 28);
			this.trayCheckBox.Name = "trayCheckBox";
			this.trayCheckBox.Size = new System.Drawing.Size(300, 22);
			this.trayCheckBox.Text = "Minimise to the tray";
			this.mainScreenLabel.Location = new System.Drawing.Point(8, 58);
			this.mainScreenLabel.Size = new System.Drawing.Size(150, 20);
			this.mainScreenLabel.Text = "Main screen after login:";
			this.homeRadioButton.Location = new System.Drawing.Point(160, 56);
			this.homeRadioButton.Name = "homeRadioButton";
			this.homeRadioButton.Size = new System.Drawing.Size(80, 22);
			this.homeRadioButton.Text = "Home";
			this.imRadioButton.Location = new System.Drawing.Point(244, 56);
			this.imRadioButton.Name = "imRadioButton";
			this.imRadioButton.Size = new System.Drawing.Size(120, 22);
			this.imRadioButton.Text = "Contact list";
			this.idleLabel.Location = new System.Drawing.Point(8, 90);
			this.idleLabel.Size = new System.Drawing.Size(250, 20);
			this.idleLabel.Text = "Idle after (minutes, 0 = never):";
			this.idleNumericUpDown.Location = new System.Drawing.Point(264, 88);
			this.idleNumericUpDown.Maximum = new decimal(1440);
			this.idleNumericUpDown.Name = "idleNumericUpDown";
			this.idleNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.logoutLabel.Location = new System.Drawing.Point(8, 118);
			this.logoutLabel.Size = new System.Drawing.Size(250, 20);
			this.logoutLabel.Text = "Log out after (minutes, 0 = never):";
			this.logoutNumericUpDown.Location = new System.Drawing.Point(264, 116);
			this.logoutNumericUpDown.Maximum = new decimal(1440);
			this.logoutNumericUpDown.Name = "logoutNumericUpDown";
			this.logoutNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.newPasswordLabel.Location = new System.Drawing.Point(8, 156);
			this.newPasswordLabel.Size = new System.Drawing.Size(150, 20);
			this.newPasswordLabel.Text = "New password:";
			this.newPasswordTextBox.Location = new System.Drawing.Point(160, 154);
			this.newPasswordTextBox.MaxLength = 10;
			this.newPasswordTextBox.Name = "newPasswordTextBox";
			this.newPasswordTextBox.PasswordChar = '*';
			this.newPasswordTextBox.Size = new System.Drawing.Size(120, 20);
			this.confirmPasswordLabel.Location = new System.Drawing.Point(8, 184);
			this.confirmPasswordLabel.Size = new System.Drawing.Size(150, 20);
			this.confirmPasswordLabel.Text = "Confirm password:";
			this.confirmPasswordTextBox.Location = new System.Drawing.Point(160, 182);
			this.confirmPasswordTextBox.MaxLength = 10;
			this.confirmPasswordTextBox.Name = "confirmPasswordTextBox";
			this.confirmPasswordTextBox.PasswordChar = '*';
			this.confirmPasswordTextBox.Size = new System.Drawing.Size(120, 20);
			this.changePasswordButton.Location = new System.Drawing.Point(288, 180);
			this.changePasswordButton.Name = "changePasswordButton";
			this.changePasswordButton.Size = new System.Drawing.Size(108, 24);
			this.changePasswordButton.Text = "Change password";
			this.changePasswordButton.Click += new System.EventHandler(this.changePasswordButton_Click);
			// 
			// mp3Panel
			// 
			this.mp3Panel.Controls.Add(this.mp3Label);
			this.mp3Panel.Controls.Add(this.playlistLabel);
			this.mp3Panel.Controls.Add(this.playlistTextBox);
			this.mp3Panel.Controls.Add(this.browseButton);
			this.mp3Panel.Controls.Add(this.autoSearchCheckBox);
			this.mp3Panel.Location = new System.Drawing.Point(8, 44);
			this.mp3Panel.Name = "mp3Panel";
			this.mp3Panel.Size = new System.Drawing.Size(404, 240);
			this.mp3Label.Location = new System.Drawing.Point(8, 4);
			this.mp3Label.Size = new System.Drawing.Size(300, 20);
			this.mp3Label.Text = "Music player settings";
			this.playlistLabel.Location = new System.Drawing.Point(8, 32);
			this.playlistLabel.Size = new System.Drawing.Size(300, 20);
			this.playlistLabel.Text = "Playlist folder:";
			this.playlistTextBox.Location = new System.Drawing.Point(8, 54);
			this.playlistTextBox.Name = "playlistTextBox";
			this.playlistTextBox.Size = new System.Drawing.Size(300, 20);
			this.browseButton.Location = new System.Drawing.Point(316, 52);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(80, 24);
			this.browseButton.Text = "Browse...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			this.autoSearchCheckBox.Location = new System.Drawing.Point(8, 88);
			this.autoSearchCheckBox.Name = "autoSearchCheckBox";
			this.autoSearchCheckBox.Size = new System.Drawing.Size(380, 22);
			this.autoSearchCheckBox.Text = "Make a playlist of each opened music folder";
			// 
			// okButton, cancelButton
			// 
			this.okButton.Location = new System.Drawing.Point(252, 292);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(76, 26);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(336, 292);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(76, 26);
			this.cancelButton.Text = "Cancel";
			// 
			// SettingDialog
			// 
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(420, 328);
			this.Controls.Add(this.basicCoolToggleButton);
			this.Controls.Add(this.mp3CoolToggleButton);
			this.Controls.Add(this.basicPanel);
			this.Controls.Add(this.mp3Panel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.ToolTips_diyCoolButton;
			this.basicPanel.ResumeLayout(false);
			this.mp3Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Tray and main screen from the ini, the idle and logout times from the server (99, "M0001,idle,logout"
		/// in seconds), the music player's playlist folder and automatic lists from the ini.
		/// </summary>
		private void loadSetting()
		{
			try
			{
				// Only "1" means the tray; any other value leaves the box unchecked.
				trayCheckBox.Checked = Global.ini.IniReadValue("CoOL!", "Tray") == "1";
				// Only "2" selects the contact list; every other value selects Home.
				imRadioButton.Checked = Global.ini.IniReadValue("CoOL!", "MainScreen") == "2";
				homeRadioButton.Checked = !imRadioButton.Checked;
				string[] setting = new CooLProtocol1().getSetting(Global.mobileNo);
				// A reply with fewer than three fields keeps the current Global times. A
				// non-numeric field throws, and the catch then skips the music player fields.
				if (setting != null && setting.Length > 2)
				{
					Global.idleSecond = uint.Parse(setting[1]);
					Global.logoutSecond = uint.Parse(setting[2]);
				}
				// Seconds become whole minutes, capped at the up-down's maximum of 1440 because a
				// higher Value throws: 150 seconds show as 2, and 100000 as 1440.
				idleNumericUpDown.Value = Math.Min(Global.idleSecond / 60, 1440);
				logoutNumericUpDown.Value = Math.Min(Global.logoutSecond / 60, 1440);
				playlistTextBox.Text = Global.ini.IniReadValue("mp3player", "playlistLocation");
				// Any value other than "0" checks the box.
				autoSearchCheckBox.Checked = Global.ini.IniReadValue("mp3player", "IntelligentLoad") != "0";
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("loadSetting: " + exp.ToString());
			}
		}

		private void basicCoolToggleButton_Click(object sender, System.EventArgs e)
		{
			// The two pages exclude each other, so the toggle states and the panel visibility
			// change together.
			basicCoolToggleButton.Selected = true;
			mp3CoolToggleButton.Selected = false;
			basicPanel.Visible = true;
			mp3Panel.Visible = false;
		}

		/// <summary>
		/// The music player page; MainForm calls it before showing the dialog from the music player menu.
		/// </summary>
		public void mp3CoolToggleButton_Click(object sender, System.EventArgs e)
		{
			basicCoolToggleButton.Selected = false;
			mp3CoolToggleButton.Selected = true;
			basicPanel.Visible = false;
			mp3Panel.Visible = true;
		}

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			// The current text is the starting folder, and Cancel leaves the text as it was.
			folderDialog.SelectedPath = playlistTextBox.Text;
			if (folderDialog.ShowDialog(this) == DialogResult.OK)
				playlistTextBox.Text = folderDialog.SelectedPath;
		}

		/// <summary>
		/// The new password needs the confirmation and at least 5 characters, as at registration (101).
		/// </summary>
		private void changePasswordButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (newPasswordTextBox.Text != confirmPasswordTextBox.Text)
				{
					// Only the confirmation is cleared, so the user retypes just that field.
					confirmPasswordTextBox.Text = "";
					new WrongAuthenticationCodeDialog().ShowDialog(this);
					return;
				}
				// With MaxLength 10, an accepted password has 5 to 10 characters.
				if (newPasswordTextBox.Text.Length < 5)
				{
					new PasswordTooShortDialog().ShowDialog(this);
					return;
				}
				if (new CooLProtocol1().changePassword(newPasswordTextBox.Text))
				{
					// Global.password and the fields change only when changePassword returns true;
					// otherwise the typed values stay.
					Global.password = newPasswordTextBox.Text;
					newPasswordTextBox.Text = "";
					confirmPasswordTextBox.Text = "";
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("changePasswordButton_Click: " + exp.ToString());
			}
		}

		/// <summary>
		/// Keeps the pages' values: the ini, the server's idle and logout times (100), and the music player, which
		/// reads its folder lists again when the folder changed and its automatic lists at their next use.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The ini is written before the server call, so a failure below leaves these
				// values saved while the dialog stays open.
				Global.ini.IniWriteValue("CoOL!", "Tray", trayCheckBox.Checked ? "1" : "0");
				Global.ini.IniWriteValue("CoOL!", "MainScreen", imRadioButton.Checked ? "2" : "1");
				// Minutes turn back into seconds: 2 minutes send 120, and 0 stays 0.
				Global.idleSecond = (uint)idleNumericUpDown.Value * 60;
				Global.logoutSecond = (uint)logoutNumericUpDown.Value * 60;
				// Sent as "idle,logout", for example "120,300".
				new CooLProtocol1().changeSetting(Global.idleSecond + "," + Global.logoutSecond);

				Global.ini.IniWriteValue("mp3player", "IntelligentLoad", autoSearchCheckBox.Checked ? "1" : "0");
				// Set on every OK, whether or not the check box changed.
				Global.MP3AutoSearch = -1;
				// The ini still holds the old folder at this point, so the comparison detects a
				// change before the write below.
				if (playlistTextBox.Text != Global.ini.IniReadValue("mp3player", "playlistLocation"))
				{
					Global.ini.IniWriteValue("mp3player", "playlistLocation", playlistTextBox.Text);
					// The panel may not exist yet, in which case only the ini changes.
					if (Global.mainform.melrerelMusicPlayerPanel1 != null)
						Global.mainform.melrerelMusicPlayerPanel1.ChangeDefaultPlayListPath();
				}
				// okButton has no DialogResult of its own, so this line is what closes the modal
				// dialog; an exception above leaves it open.
				this.DialogResult = DialogResult.OK;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("okButton_Click: " + exp.ToString());
			}
		}
	}
}
