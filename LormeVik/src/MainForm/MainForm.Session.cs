namespace LormeVik.MainForm
{
	using System;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using LormeVik.Library.CoolButton;
	using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;

	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Creates the home screen the first time it is shown.
		/// </summary>
		private void loadHomePanel()
		{
			if (homePanel1 != null)
				return;
			homePanel1 = new LormeVik.HomePanel.HomePanel();
			homePanel1.Location = new Point(60, 98);
			homePanel1.Size = new Size(286, 450);
			homePanel1.Visible = false;
			this.Controls.Add(homePanel1);
		}

		/// <summary>
		/// Creates the music player; loadMP3Timer_Tick calls it from its own thread.
		/// </summary>
		private void loadMP3Player()
		{
			try
			{
				if (this.InvokeRequired)
				{
					this.Invoke(new MethodInvoker(this.loadMP3Player));
					return;
				}
				if (melrerelMusicPlayerPanel1 != null)
					return;
				melrerelMusicPlayerPanel1 = new MelrerelMusicPlayerPanel();
				melrerelMusicPlayerPanel1.Location = new Point(60, 98);
				melrerelMusicPlayerPanel1.Visible = false;
				melrerelMusicPlayerPanel1.VisibleChanged += new System.EventHandler(this.melrerelMusicPlayerPanel1_VisibleChanged);
				this.Controls.Add(melrerelMusicPlayerPanel1);
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("loadMP3Player: " + ex.ToString());
			}
		}

		/// <summary>
		/// Builds the registration panel the first time it is needed.
		/// </summary>
		private void loadRegistrationPanel()
		{
			if (registrationPanel != null)
				return;
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			registrationPanel = new Panel();
			mobileNoTextBox = new TextBox();
			regPasswordTextBox1 = new TextBox();
			regPasswordTextBox2 = new TextBox();
			telcoComboBox = new ComboBox();
			comboBoxBandName = new ComboBox();
			comboBoxBandNo = new ComboBox();
			registerCoolButton = new CoolButton();
			backCoolButton = new CoolButton();

			mobileNoTextBox.Location = new Point(43, 60);
			mobileNoTextBox.MaxLength = 11;
			mobileNoTextBox.Name = "mobileNoTextBox";
			mobileNoTextBox.Size = new Size(200, 20);
			mobileNoTextBox.Enter += new System.EventHandler(this.mobileNoTextBox_Enter);
			mobileNoTextBox.KeyPress += new KeyPressEventHandler(this.mobileNoTextBox_KeyPress);
			mobileNoTextBox.Leave += new System.EventHandler(this.mobileNoTextBox_Leave);
			regPasswordTextBox1.Location = new Point(43, 100);
			regPasswordTextBox1.Name = "regPasswordTextBox1";
			regPasswordTextBox1.PasswordChar = '*';
			regPasswordTextBox1.Size = new Size(200, 20);
			regPasswordTextBox1.Enter += new System.EventHandler(this.regPasswordTextBox1_Enter);
			regPasswordTextBox2.Location = new Point(43, 140);
			regPasswordTextBox2.Name = "regPasswordTextBox2";
			regPasswordTextBox2.PasswordChar = '*';
			regPasswordTextBox2.Size = new Size(200, 20);
			regPasswordTextBox2.Enter += new System.EventHandler(this.regPasswordTextBox2_Enter);
			telcoComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			telcoComboBox.Location = new Point(43, 180);
			telcoComboBox.Name = "telcoComboBox";
			telcoComboBox.Size = new Size(200, 21);
			telcoComboBox.Items.AddRange(new object[] {
				Global.Telco_CQChinaMobileUserOnly, Global.Telco_CSL, Global.Telco_Smartone, Global.Telco_3,
				Global.Telco_Sunday, Global.Telco_NWT, Global.Telco_Peoples});
			comboBoxBandName.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxBandName.Location = new Point(43, 220);
			comboBoxBandName.Name = "comboBoxBandName";
			comboBoxBandName.Size = new Size(200, 21);
			comboBoxBandName.SelectedIndexChanged += new System.EventHandler(this.comboBoxBandName_SelectedIndexChanged);
			comboBoxBandNo.DropDownStyle = ComboBoxStyle.DropDownList;
			comboBoxBandNo.Location = new Point(43, 260);
			comboBoxBandNo.Name = "comboBoxBandNo";
			comboBoxBandNo.Size = new Size(200, 21);
			this.setPanelButton(registerCoolButton, "registerCoolButton", 43, 310, resources);
			registerCoolButton.Click += new System.EventHandler(this.registerCoolButton_Click);
			this.setPanelButton(backCoolButton, "backCoolButton", 153, 310, resources);
			backCoolButton.Click += new System.EventHandler(this.backCoolButton_Click);

			registrationPanel.BackColor = Color.White;
			registrationPanel.Location = new Point(60, 98);
			registrationPanel.Name = "registrationPanel";
			registrationPanel.Size = new Size(286, 450);
			registrationPanel.Visible = false;
			registrationPanel.Controls.AddRange(new Control[] {
				mobileNoTextBox, regPasswordTextBox1, regPasswordTextBox2, telcoComboBox,
				comboBoxBandName, comboBoxBandNo, registerCoolButton, backCoolButton});
			registrationPanel.VisibleChanged += new System.EventHandler(this.registrationPanel_VisibleChanged);
			this.Controls.Add(registrationPanel);

			initRegistrationPanel();
			loadMobileType();
		}

		/// <summary>
		/// Sets the account and the server for the number: 13x and 15x numbers use server2.
		/// </summary>
		public static void setEnvironment(string mobile, string password)
		{
			Global.mobileNo = mobile;
			Global.password = password;
			if (mobile.StartsWith("13") || mobile.StartsWith("15"))
				Global.server = Global.server2;
			else
				Global.server = Global.server1;
		}

		/// <summary>
		/// Signs in: the IM panel, the IM connection, the address book, the tray icon and the home screen.
		/// </summary>
		private void afterSuccessfulLogin(string mobile, string password)
		{
			try
			{
				setEnvironment(mobile, password);
				Global.isLogin = true;
				if (usersPanel == null)
				{
					usersPanel = new LormeVik.UsersForm.UsersPanel();
					usersPanel.runBackground = true;
					usersPanel.Location = new Point(60, 98);
					usersPanel.Size = new Size(286, 450);
					usersPanel.Visible = false;
					usersPanel.VisibleChanged += new System.EventHandler(this.usersPanel_VisibleChanged);
					this.Controls.Add(usersPanel);
				}
				Global.UsersPanel = usersPanel;
				Global.imAdmin = new LormeVik.IM.IMAdmin();
				Global.coOLPadManager = new LormeVik.IM.CoOLPadManager();
				if (Global.findReplaceDialog == null)
					Global.findReplaceDialog = new LormeVik.IM.FindReplace();
				connectIM();
				synAddressBook(mobile);
				if (Global.imState == Global.NotifyIconsState.offline)
					Global.imState = Global.NotifyIconsState.online;
				usersPanel.initIMTreeView(true, true, true);
				changeNotifyIconState(Global.imState);
				homeCoolButton.EnableBtn = true;
				IMCoolButton.EnableBtn = true;
				diyCoolButton.EnableBtn = true;
				addressBookCoolButton.EnableBtn = true;
				historyCoolButton.EnableBtn = true;
				showHomeScreen();
				homePanel1.setEnable(true);
				// MainScreen "2" (the settings' contact list) shows the contact list instead.
				if (Global.ini.IniReadValue("CoOL!", "MainScreen") == "2")
					IMCoolButton_Click(null, null);
				checkIMConnectedTimer.Start();
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("afterSuccessfulLogin: " + ex.ToString());
			}
		}

		/// <summary>
		/// Opens the IM connection that checkIMConnectedTimer watches, and the IM thread.
		/// </summary>
		private void connectIM()
		{
			Global.IMPacketLoss = 0;
			Global.ccp = new CooLProtocol1();
			Global.ccp.connect(Global.RECEIVETIMEOUT);
			if (Global.IMThread != null)
				Global.IMThread.Abort();
			Global.IMThread = new Thread(new ThreadStart(IMThreadFunction));
			Global.IMThread.Name = "IMThread";
			Global.IMThread.IsBackground = true;
			Global.IMThread.Start();
		}

		private delegate void PresenceHandler(string list);
		private delegate void PopIMWindowHandler(string mobileNo, string datatype, string mesg, bool atTop);

		/// <summary>
		/// While logged in: the friends' presence (service 38) goes to the tree and the waiting messages
		/// (service 42, through IMAdmin) to their chat windows; a reply from the server clears IMPacketLoss.
		/// </summary>
		private void IMThreadFunction()
		{
			while (Global.isLogin)
			{
				try
				{
					string list = Global.ccp.getOnlineFriendList();
					if (list.StartsWith("M0001"))
					{
						Global.IMPacketLoss = 0;
						this.BeginInvoke(new PresenceHandler(showPresence), new object[] { list.Substring(5) });
						this.BeginInvoke(new PopIMWindowHandler(Global.imAdmin.popIMWindow), new object[] { null, null, null, false });
					}
				}
				catch (ThreadAbortException)
				{
					return;
				}
				catch (Exception ex)
				{
					if (Global.Debug > 0)
						MessageBox.Show("IMThreadFunction: " + ex.ToString());
				}
				Thread.Sleep(Global.IMPollInterval);
			}
		}

		/// <summary>
		/// Lines "number,state": a contact whose state changed gets the state's icon (state + 3), in the
		/// online colour unless offline; one coming online blinks.
		/// </summary>
		private void showPresence(string list)
		{
			if (usersPanel == null)
				return;
			bool changed = false;
			foreach (string line in list.Split('\n'))
			{
				string[] item = line.Split(',');
				if (item.Length < 2 || !Global.IsIntegerNumber(item[1]))
					continue;
				int imageIndex = int.Parse(item[1]) + 3;
				if (Global.friendImageIndex.Contains(item[0]) && (int)Global.friendImageIndex[item[0]] == imageIndex)
					continue;
				Color c = imageIndex == 3 ? usersPanel.tree.defaultColor : usersPanel.tree.onlineColor;
				usersPanel.tree.setStyle(item[0], c, imageIndex, imageIndex == 4);
				changed = true;
			}
			if (changed)
				usersPanel.tree.refreshGroupList();
		}

		/// <summary>
		/// Mono leaves the other forms disabled when a modal dialog ends by Dispose(), as this program's
		/// dialogs do. The topmost open modal dialog, or with none open every form, is enabled again.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			Form top = null;
			foreach (Form f in Application.OpenForms)
			{
				if (f.Modal && !f.InvokeRequired)
					top = f;
			}
			if (top != null)
			{
				top.Enabled = true;
				return;
			}
			foreach (Form f in Application.OpenForms)
			{
				if (!f.InvokeRequired)
					f.Enabled = true;
			}
		}

		/// <summary>
		/// Logs out; reason 0 before an upgrade, 1 when the server ends the session, 2 after the idle time.
		/// </summary>
		public void offline(int reason, bool showLoginPanel)
		{
			closeCoolButton_Click(null, null);
		}
	}
}
