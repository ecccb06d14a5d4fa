namespace LormeVik.MainForm
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;
	using LormeVik.Library;
	using LormeVik.Library.CoolButton;
	using LormeVik.Dialogs.ErrorMessages.CannotConnectToServer;
	using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;

	public partial class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		// title bar and window chrome
		private System.Windows.Forms.PictureBox closeButton;
		private System.Windows.Forms.PictureBox minButton;
		private System.Windows.Forms.PictureBox topButton;
		private System.Windows.Forms.PictureBox volumeUpPictureBox;
		private System.Windows.Forms.PictureBox volumeDownPictureBox;
		private System.Windows.Forms.PictureBox volumePictureBox;
		private System.Windows.Forms.PictureBox bannerPictureBox;
		private System.Windows.Forms.PictureBox picBoxTopMenu;
		private System.Windows.Forms.ToolTip toolTip1;
		public System.Windows.Forms.NotifyIcon notifyIcon1;

		// tool bar
		private CoolButton homeCoolButton;
		private CoolButton mp3CoolButton;
		private CoolButton IMCoolButton;
		private CoolButton diyCoolButton;
		private CoolButton addressBookCoolButton;
		private CoolButton historyCoolButton;
		private CoolButton scheduleCoolButton;
		private CoolButton aboutBoxCoolButton;
		private CoolButton updateCoolButton;
		private CoolButton closeCoolButton;

		// top menu bar
		private CoolButton btnBasic;
		private CoolButton btnService;
		private CoolButton btnSetting;
		private CoolButton btnHelp;
		private System.Windows.Forms.ContextMenu contextMenuBasic;
		private System.Windows.Forms.ContextMenu contextMenuService;
		private System.Windows.Forms.ContextMenu contextMenuSetting;
		private System.Windows.Forms.ContextMenu contextMenuHelp;
		private System.Windows.Forms.MenuItem menuItemIM;
		private System.Windows.Forms.MenuItem menuItemMusicPlayer;
		private System.Windows.Forms.MenuItem menuItemPhoneBook;
		private System.Windows.Forms.MenuItem menuItemBillingHistory;
		private System.Windows.Forms.MenuItem menuItemSchedule;
		private System.Windows.Forms.MenuItem menuItemImageViewer;
		private System.Windows.Forms.MenuItem menuItemLogout;
		private System.Windows.Forms.MenuItem menuItemClose;
		private System.Windows.Forms.MenuItem menuItemSMS;
		private System.Windows.Forms.MenuItem menuItemWallpaper;
		private System.Windows.Forms.MenuItem menuItemRingTone;
		private System.Windows.Forms.MenuItem menuItemColorSMS;
		private System.Windows.Forms.MenuItem menuItemVoice;
		private System.Windows.Forms.MenuItem menuItemSendFile;
		private System.Windows.Forms.MenuItem menuItemBasicSetting;
		private System.Windows.Forms.MenuItem menuItemMusicPlayerSetting;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.MenuItem menuItemCustomerService;
		private System.Windows.Forms.MenuItem menuItemUserManual;
		private System.Windows.Forms.MenuItem menuItemErrorReport;

		// login panel
		private System.Windows.Forms.Panel loginPanel;
		public System.Windows.Forms.TextBox mobileTextBox;
		public System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.CheckBox autoLoginCheckBox;
		public System.Windows.Forms.PictureBox autoLoginPictureBox;
		private System.Windows.Forms.PictureBox connectPictureBox;
		private System.Windows.Forms.PictureBox connectingPictureBox;
		private CoolButton loginCoolButton;
		private CoolButton regisCoolButton;
		private CoolButton directEnterCoolButton;
		private CoolButton forgetPasswordCoolButton;
		private CoolButton coolButtonSetPortNo;
		private CoolButton coolButton1;

		// registration panel, built by loadRegistrationPanel
		public System.Windows.Forms.Panel registrationPanel;
		private System.Windows.Forms.TextBox mobileNoTextBox;
		private System.Windows.Forms.TextBox regPasswordTextBox1;
		private System.Windows.Forms.TextBox regPasswordTextBox2;
		private System.Windows.Forms.ComboBox telcoComboBox;
		private System.Windows.Forms.ComboBox comboBoxBandName;
		private System.Windows.Forms.ComboBox comboBoxBandNo;
		private CoolButton registerCoolButton;
		private CoolButton backCoolButton;

		// content panels, created when first shown
		private LormeVik.HomePanel.HomePanel homePanel1;
		public LormeVik.UsersForm.UsersPanel usersPanel;
		public MelrerelMusicPlayerPanel melrerelMusicPlayerPanel1;

		// timers and components
		public System.Windows.Forms.Timer loginRetryTimer;
		private System.Windows.Forms.Timer checkIMConnectedTimer;
		private System.Windows.Forms.Timer hideMenuTimer;
		private System.Windows.Forms.Timer loadMP3Timer;
		private System.Windows.Forms.Timer animationTimer;
		private RalnoTra.RalnoTraControl ralnoTraControl1;
		private Hook.UserActivityHook actHook;

		private CooLProtocol1 coolProtocol = new CooLProtocol1();
		private StartingLogo startingLogo;
		private Thread StartingLogoThread;
		private int volume = 0;
		private Image[] volumeImages = new Image[15];
		public Icon[] iconArray = new Icon[7];
		private Image volumeUpImage;
		private Image volumeUpMouseOverImage;
		private Image volumeDownImage;
		private Image volumeDownMouseOverImage;
		private Image topButtonImage;
		private Image topMouseOverButtonImage;
		private Image minButtonImage;
		private Image minMouseOverButtonImage;
		private Image closeButtonImage;
		private Image closeMouseOverButtonImage;
		private Bitmap Logo;
		private Bitmap bm;
		private bool mouseDown = false;
		private Point MouseCurrrnetPos = new Point();
		private Point MouseNewPos = new Point();
		private Point formPos = new Point();
		private Point formNewPos = new Point();
		private bool topmostFlag = false;
		private int bannerIndex = 0;
		private ArrayList bannerPriorityList = new ArrayList();
		private SortedList bannerArrayList = new SortedList();
		private Thread bannerThread;
		private CannotConnectToServerDialog cannotConnectToServerDialog;
		private int loginMode = 0;
		private uint idleSecond = 0;
		private int myOnlineStatus = 0;
		private int mainMenuClicked = 0;
		private int mainMenuHover = 0;
		private int globalMouseX = 0;
		private int globalMouseY = 0;

		private const int WM_SETICON = 0x0080;

		[DllImport("USER32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

		[DllImport("USER32.dll")]
		private static extern IntPtr GetWindow(IntPtr hWnd, int uCmd);

		public MainForm()
		{
			Global.mainform = this;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

			initializeBeforeLoad();
			loadImages();
			loadEventHandlers();
			setTransparentWindows();
			initializeMenuText();
			setTopMenuBarVisible(false);
			changeNotifyIconState(Global.NotifyIconsState.offline);
			notifyIcon1.Visible = true;
			// A saved position replaces the centred start.
			Point centre = this.Location;
			restoreLocation(this, "MainFormX", "MainFormY");
			if (this.Location != centre)
				this.StartPosition = FormStartPosition.Manual;

			try
			{
				string strVolume = Global.ini.IniReadValue("mp3player", "volume");
				if (Global.IsIntegerNumber(strVolume) && int.Parse(strVolume) <= 14)
					volume = int.Parse(strVolume);
				volumePictureBox.Image = volumeImages[volume];
				minButton.Image = minButtonImage;
				topButton.Image = topButtonImage;
				closeButton.Image = closeButtonImage;
				volumeUpPictureBox.Image = volumeUpImage;
				volumeDownPictureBox.Image = volumeDownImage;

				// The saved sign-in fills the login boxes; showing the login panel then signs in.
				if (File.Exists(Global.File_AutoLogin))
				{
					using (StreamReader sr = new StreamReader(Global.File_AutoLogin))
					{
						mobileTextBox.Text = Common.Decrypt(sr.ReadLine(), Global.encryptionPasswordPrefix);
						passwordTextBox.Text = Common.Decrypt(sr.ReadLine(), Global.encryptionPasswordPrefix);
					}
					autoLoginCheckBox.Checked = true;
				}
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
					MessageBox.Show("MainForm: " + ex.ToString());
			}

			Thread thread = new Thread(new ThreadStart(DownloadBanners));
			thread.Name = "DownloadBanners";
			thread.IsBackground = true;
			thread.Start();
			thread = new Thread(new ThreadStart(CheckAutoUpdateThread));
			thread.Name = "CheckAutoUpdateThread";
			thread.IsBackground = true;
			thread.Start();
			loadMP3Timer.Start();
		}

		public MainForm(string fileName) : this()
		{
			this.openFileName = fileName;
			this.Load += new System.EventHandler(this.MainForm_Load);
		}

		private string openFileName;

		private void MainForm_Load(object sender, System.EventArgs e)
		{
			openDIYFromWndProc(openFileName);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
			this.closeButton = new System.Windows.Forms.PictureBox();
			this.minButton = new System.Windows.Forms.PictureBox();
			this.topButton = new System.Windows.Forms.PictureBox();
			this.volumeUpPictureBox = new System.Windows.Forms.PictureBox();
			this.volumeDownPictureBox = new System.Windows.Forms.PictureBox();
			this.volumePictureBox = new System.Windows.Forms.PictureBox();
			this.bannerPictureBox = new System.Windows.Forms.PictureBox();
			this.picBoxTopMenu = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.homeCoolButton = new CoolButton();
			this.mp3CoolButton = new CoolButton();
			this.IMCoolButton = new CoolButton();
			this.diyCoolButton = new CoolButton();
			this.addressBookCoolButton = new CoolButton();
			this.historyCoolButton = new CoolButton();
			this.scheduleCoolButton = new CoolButton();
			this.aboutBoxCoolButton = new CoolButton();
			this.updateCoolButton = new CoolButton();
			this.closeCoolButton = new CoolButton();
			this.btnBasic = new CoolButton();
			this.btnService = new CoolButton();
			this.btnSetting = new CoolButton();
			this.btnHelp = new CoolButton();
			this.contextMenuBasic = new System.Windows.Forms.ContextMenu();
			this.contextMenuService = new System.Windows.Forms.ContextMenu();
			this.contextMenuSetting = new System.Windows.Forms.ContextMenu();
			this.contextMenuHelp = new System.Windows.Forms.ContextMenu();
			this.menuItemIM = new System.Windows.Forms.MenuItem();
			this.menuItemMusicPlayer = new System.Windows.Forms.MenuItem();
			this.menuItemPhoneBook = new System.Windows.Forms.MenuItem();
			this.menuItemBillingHistory = new System.Windows.Forms.MenuItem();
			this.menuItemSchedule = new System.Windows.Forms.MenuItem();
			this.menuItemImageViewer = new System.Windows.Forms.MenuItem();
			this.menuItemLogout = new System.Windows.Forms.MenuItem();
			this.menuItemClose = new System.Windows.Forms.MenuItem();
			this.menuItemSMS = new System.Windows.Forms.MenuItem();
			this.menuItemWallpaper = new System.Windows.Forms.MenuItem();
			this.menuItemRingTone = new System.Windows.Forms.MenuItem();
			this.menuItemColorSMS = new System.Windows.Forms.MenuItem();
			this.menuItemVoice = new System.Windows.Forms.MenuItem();
			this.menuItemSendFile = new System.Windows.Forms.MenuItem();
			this.menuItemBasicSetting = new System.Windows.Forms.MenuItem();
			this.menuItemMusicPlayerSetting = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.menuItemCustomerService = new System.Windows.Forms.MenuItem();
			this.menuItemUserManual = new System.Windows.Forms.MenuItem();
			this.menuItemErrorReport = new System.Windows.Forms.MenuItem();
			this.loginPanel = new System.Windows.Forms.Panel();
			this.mobileTextBox = new System.Windows.Forms.TextBox();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.autoLoginCheckBox = new System.Windows.Forms.CheckBox();
			this.autoLoginPictureBox = new System.Windows.Forms.PictureBox();
			this.connectPictureBox = new System.Windows.Forms.PictureBox();
			this.connectingPictureBox = new System.Windows.Forms.PictureBox();
			this.loginCoolButton = new CoolButton();
			this.regisCoolButton = new CoolButton();
			this.directEnterCoolButton = new CoolButton();
			this.forgetPasswordCoolButton = new CoolButton();
			this.coolButtonSetPortNo = new CoolButton();
			this.coolButton1 = new CoolButton();
			this.loginRetryTimer = new System.Windows.Forms.Timer(this.components);
			this.checkIMConnectedTimer = new System.Windows.Forms.Timer(this.components);
			this.hideMenuTimer = new System.Windows.Forms.Timer(this.components);
			this.loadMP3Timer = new System.Windows.Forms.Timer(this.components);
			this.animationTimer = new System.Windows.Forms.Timer(this.components);
			this.ralnoTraControl1 = new RalnoTra.RalnoTraControl(this.components);
			this.actHook = new Hook.UserActivityHook();
			this.loginPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// title bar
			// 
			this.minButton.Location = new System.Drawing.Point(282, 8);
			this.minButton.Name = "minButton";
			this.minButton.Size = new System.Drawing.Size(20, 20);
			this.minButton.Click += new System.EventHandler(this.minButton_Click);
			this.topButton.Location = new System.Drawing.Point(304, 8);
			this.topButton.Name = "topButton";
			this.topButton.Size = new System.Drawing.Size(20, 20);
			this.topButton.Click += new System.EventHandler(this.topButton_Click);
			this.closeButton.Location = new System.Drawing.Point(326, 8);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(20, 20);
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// top menu bar
			// 
			this.picBoxTopMenu.Location = new System.Drawing.Point(60, 70);
			this.picBoxTopMenu.Name = "picBoxTopMenu";
			this.picBoxTopMenu.Size = new System.Drawing.Size(286, 24);
			this.setMenuButton(this.btnBasic, "btnBasic", 60, resources);
			this.btnBasic.Click += new System.EventHandler(this.btnBasic_Click);
			this.setMenuButton(this.btnService, "btnService", 124, resources);
			this.btnService.Click += new System.EventHandler(this.btnService_Click);
			this.setMenuButton(this.btnSetting, "btnSetting", 188, resources);
			this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
			this.setMenuButton(this.btnHelp, "btnHelp", 252, resources);
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.contextMenuBasic.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemIM, this.menuItemMusicPlayer, this.menuItemPhoneBook, this.menuItemBillingHistory,
				this.menuItemSchedule, this.menuItemImageViewer, this.menuItemLogout, this.menuItemClose});
			this.contextMenuService.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemSMS, this.menuItemWallpaper, this.menuItemRingTone, this.menuItemColorSMS,
				this.menuItemVoice, this.menuItemSendFile});
			this.contextMenuSetting.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemBasicSetting, this.menuItemMusicPlayerSetting});
			this.contextMenuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.menuItemAbout, this.menuItemCustomerService, this.menuItemUserManual, this.menuItemErrorReport});
			this.menuItemIM.Click += new System.EventHandler(this.menuItemIM_Click);
			this.menuItemMusicPlayer.Click += new System.EventHandler(this.menuItemMusicPlayer_Click);
			this.menuItemPhoneBook.Click += new System.EventHandler(this.menuItemPhoneBook_Click);
			this.menuItemBillingHistory.Click += new System.EventHandler(this.menuItemBillingHistory_Click);
			this.menuItemSchedule.Click += new System.EventHandler(this.menuItemSchedule_Click);
			this.menuItemImageViewer.Click += new System.EventHandler(this.menuItemImageViewer_Click);
			this.menuItemLogout.Click += new System.EventHandler(this.menuItemLogout_Click);
			this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
			this.menuItemSMS.Click += new System.EventHandler(this.menuItemSMS_Click);
			this.menuItemWallpaper.Click += new System.EventHandler(this.menuItemWallpaper_Click);
			this.menuItemRingTone.Click += new System.EventHandler(this.menuItemRingTone_Click);
			this.menuItemColorSMS.Click += new System.EventHandler(this.menuItemColorSMS_Click);
			this.menuItemVoice.Click += new System.EventHandler(this.menuItemVoice_Click);
			this.menuItemSendFile.Click += new System.EventHandler(this.menuItemSendFile_Click);
			this.menuItemBasicSetting.Click += new System.EventHandler(this.menuItemBasicSetting_Click);
			this.menuItemMusicPlayerSetting.Click += new System.EventHandler(this.menuItemMusicPlayerSetting_Click);
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			this.menuItemCustomerService.Click += new System.EventHandler(this.menuItemCustomerService_Click);
			this.menuItemUserManual.Click += new System.EventHandler(this.menuItemUserManual_Click);
			this.menuItemErrorReport.Click += new System.EventHandler(this.menuItemErrorReport_Click);
			// 
			// tool bar
			// 
			this.setToolButton(this.homeCoolButton, "homeCoolButton", 98, resources);
			this.homeCoolButton.Click += new System.EventHandler(this.homeCoolButton_Click);
			this.setToolButton(this.mp3CoolButton, "mp3CoolButton", 143, resources);
			this.mp3CoolButton.Click += new System.EventHandler(this.mp3CoolButton_Click);
			this.setToolButton(this.IMCoolButton, "IMCoolButton", 188, resources);
			this.IMCoolButton.Click += new System.EventHandler(this.IMCoolButton_Click);
			this.setToolButton(this.diyCoolButton, "diyCoolButton", 233, resources);
			this.diyCoolButton.Click += new System.EventHandler(this.diyCoolButton_Click);
			this.setToolButton(this.addressBookCoolButton, "addressBookCoolButton", 278, resources);
			this.addressBookCoolButton.Click += new System.EventHandler(this.addressBookCoolButton_Click);
			this.setToolButton(this.historyCoolButton, "historyCoolButton", 323, resources);
			this.historyCoolButton.Click += new System.EventHandler(this.historyCoolButton_Click);
			this.setToolButton(this.scheduleCoolButton, "scheduleCoolButton", 368, resources);
			this.scheduleCoolButton.Click += new System.EventHandler(this.scheduleCoolButton_Click);
			this.setToolButton(this.aboutBoxCoolButton, "aboutBoxCoolButton", 413, resources);
			this.aboutBoxCoolButton.Click += new System.EventHandler(this.aboutBoxCoolButton_Click);
			this.setToolButton(this.updateCoolButton, "updateCoolButton", 458, resources);
			this.updateCoolButton.Click += new System.EventHandler(this.updateCoolButton_Click);
			this.setToolButton(this.closeCoolButton, "closeCoolButton", 503, resources);
			this.closeCoolButton.Click += new System.EventHandler(this.closeCoolButton_Click);
			// 
			// bottom bar: banner and volume
			// 
			this.bannerPictureBox.Location = new System.Drawing.Point(12, 552);
			this.bannerPictureBox.Name = "bannerPictureBox";
			this.bannerPictureBox.Size = new System.Drawing.Size(220, 24);
			this.bannerPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.bannerPictureBox.Click += new System.EventHandler(this.bannerPictureBox_Click);
			this.volumeDownPictureBox.Location = new System.Drawing.Point(238, 556);
			this.volumeDownPictureBox.Name = "volumeDownPictureBox";
			this.volumeDownPictureBox.Size = new System.Drawing.Size(16, 16);
			this.volumeDownPictureBox.Click += new System.EventHandler(this.volumeDownPictureBox_Click);
			this.volumePictureBox.Location = new System.Drawing.Point(256, 556);
			this.volumePictureBox.Name = "volumePictureBox";
			this.volumePictureBox.Size = new System.Drawing.Size(72, 16);
			this.volumeUpPictureBox.Location = new System.Drawing.Point(330, 556);
			this.volumeUpPictureBox.Name = "volumeUpPictureBox";
			this.volumeUpPictureBox.Size = new System.Drawing.Size(16, 16);
			this.volumeUpPictureBox.Click += new System.EventHandler(this.volumeUpPictureBox_Click);
			// 
			// loginPanel
			// 
			this.loginPanel.BackColor = System.Drawing.Color.White;
			this.loginPanel.Controls.Add(this.mobileTextBox);
			this.loginPanel.Controls.Add(this.passwordTextBox);
			this.loginPanel.Controls.Add(this.autoLoginCheckBox);
			this.loginPanel.Controls.Add(this.autoLoginPictureBox);
			this.loginPanel.Controls.Add(this.loginCoolButton);
			this.loginPanel.Controls.Add(this.regisCoolButton);
			this.loginPanel.Controls.Add(this.directEnterCoolButton);
			this.loginPanel.Controls.Add(this.forgetPasswordCoolButton);
			this.loginPanel.Controls.Add(this.coolButtonSetPortNo);
			this.loginPanel.Controls.Add(this.coolButton1);
			this.loginPanel.Controls.Add(this.connectPictureBox);
			this.loginPanel.Controls.Add(this.connectingPictureBox);
			this.loginPanel.Location = new System.Drawing.Point(60, 98);
			this.loginPanel.Name = "loginPanel";
			this.loginPanel.Size = new System.Drawing.Size(286, 450);
			this.loginPanel.VisibleChanged += new System.EventHandler(this.loginPanel_VisibleChanged);
			this.mobileTextBox.Location = new System.Drawing.Point(43, 90);
			this.mobileTextBox.MaxLength = 11;
			this.mobileTextBox.Name = "mobileTextBox";
			this.mobileTextBox.Size = new System.Drawing.Size(200, 20);
			this.mobileTextBox.TabIndex = 0;
			this.mobileTextBox.Enter += new System.EventHandler(this.mobileTextBox_Enter);
			this.mobileTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.mobileTextBox_KeyPress);
			this.mobileTextBox.Leave += new System.EventHandler(this.mobileTextBox_Leave);
			this.passwordTextBox.Location = new System.Drawing.Point(43, 130);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(200, 20);
			this.passwordTextBox.TabIndex = 1;
			this.passwordTextBox.Enter += new System.EventHandler(this.passwordTextBox_Enter);
			this.passwordTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passwordTextBox_KeyPress);
			this.autoLoginCheckBox.Location = new System.Drawing.Point(43, 160);
			this.autoLoginCheckBox.Name = "autoLoginCheckBox";
			this.autoLoginCheckBox.Size = new System.Drawing.Size(16, 16);
			this.autoLoginCheckBox.TabIndex = 2;
			this.autoLoginPictureBox.Location = new System.Drawing.Point(62, 160);
			this.autoLoginPictureBox.Name = "autoLoginPictureBox";
			this.autoLoginPictureBox.Size = new System.Drawing.Size(100, 16);
			this.autoLoginPictureBox.Click += new System.EventHandler(this.autoLoginPictureBox_Click);
			this.setPanelButton(this.loginCoolButton, "loginCoolButton", 43, 200, resources);
			this.loginCoolButton.Click += new System.EventHandler(this.loginCoolButton_Click);
			this.setPanelButton(this.regisCoolButton, "regisCoolButton", 153, 200, resources);
			this.regisCoolButton.Click += new System.EventHandler(this.regisCoolButton_Click);
			this.setPanelButton(this.directEnterCoolButton, "directEnterCoolButton", 43, 250, resources);
			this.directEnterCoolButton.Click += new System.EventHandler(this.directEnterCoolButton_Click);
			this.setPanelButton(this.forgetPasswordCoolButton, "forgetPasswordCoolButton", 153, 250, resources);
			this.forgetPasswordCoolButton.Click += new System.EventHandler(this.forgetPasswordCoolButton_Click);
			this.setPanelButton(this.coolButtonSetPortNo, "coolButtonSetPortNo", 43, 300, resources);
			this.coolButtonSetPortNo.Click += new System.EventHandler(this.coolButtonSetPortNo_Click);
			this.setPanelButton(this.coolButton1, "coolButton1", 153, 300, resources);
			this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
			this.connectPictureBox.Location = new System.Drawing.Point(43, 360);
			this.connectPictureBox.Name = "connectPictureBox";
			this.connectPictureBox.Size = new System.Drawing.Size(100, 20);
			this.connectPictureBox.Visible = false;
			this.connectingPictureBox.Location = new System.Drawing.Point(153, 360);
			this.connectingPictureBox.Name = "connectingPictureBox";
			this.connectingPictureBox.Size = new System.Drawing.Size(90, 20);
			this.connectingPictureBox.Visible = false;
			// 
			// timers
			// 
			this.loginRetryTimer.Interval = Global.loginRetryStartTimerInterval;
			this.loginRetryTimer.Tick += new System.EventHandler(this.loginRetryTimer_Tick);
			this.checkIMConnectedTimer.Interval = 30000;
			this.checkIMConnectedTimer.Tick += new System.EventHandler(this.checkIMConnectedTimer_Tick);
			this.hideMenuTimer.Interval = 200;
			this.hideMenuTimer.Tick += new System.EventHandler(this.hideMenuTimer_Tick);
			this.loadMP3Timer.Interval = 3000;
			this.loadMP3Timer.Tick += new System.EventHandler(this.loadMP3Timer_Tick);
			this.animationTimer.Enabled = true;
			this.animationTimer.Interval = 200;
			this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
			this.ralnoTraControl1.Idle += new RalnoTra.IdleEventHandler(this.ralnoTraControl1_Idle);
			this.ralnoTraControl1.IdleStart += new RalnoTra.IdleStartEventHandler(this.ralnoTraControl1_IdleStart);
			this.actHook.OnMouseActivity += new System.Windows.Forms.MouseEventHandler(this.actHook_OnMouseActivity);
			// 
			// MainForm
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(368, 584);
			this.Controls.Add(this.loginPanel);
			this.Controls.Add(this.picBoxTopMenu);
			this.Controls.Add(this.btnBasic);
			this.Controls.Add(this.btnService);
			this.Controls.Add(this.btnSetting);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.homeCoolButton);
			this.Controls.Add(this.mp3CoolButton);
			this.Controls.Add(this.IMCoolButton);
			this.Controls.Add(this.diyCoolButton);
			this.Controls.Add(this.addressBookCoolButton);
			this.Controls.Add(this.historyCoolButton);
			this.Controls.Add(this.scheduleCoolButton);
			this.Controls.Add(this.aboutBoxCoolButton);
			this.Controls.Add(this.updateCoolButton);
			this.Controls.Add(this.closeCoolButton);
			this.Controls.Add(this.minButton);
			this.Controls.Add(this.topButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.bannerPictureBox);
			this.Controls.Add(this.volumeDownPictureBox);
			this.Controls.Add(this.volumePictureBox);
			this.Controls.Add(this.volumeUpPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
			this.Closed += new System.EventHandler(this.MainForm_Closed);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.MainForm_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.MainForm_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.MainForm_DragOver);
			this.DragLeave += new System.EventHandler(this.MainForm_DragLeave);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.UnhandledExceptions);
			AppDomain.CurrentDomain.DomainUnload += new EventHandler(this.DomainUnloadHandler);
			Application.Idle += new EventHandler(this.Application_Idle);
			this.loginPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void setToolButton(CoolButton button, string name, int top, System.Resources.ResourceManager resources)
		{
			this.setPanelButton(button, name, 10, top, resources);
			button.Size = new System.Drawing.Size(44, 40);
		}

		private void setMenuButton(CoolButton button, string name, int left, System.Resources.ResourceManager resources)
		{
			this.setPanelButton(button, name, left, 70, resources);
			button.Size = new System.Drawing.Size(62, 24);
		}

		private void setPanelButton(CoolButton button, string name, int left, int top, System.Resources.ResourceManager resources)
		{
			button.Name = name;
			button.Location = new System.Drawing.Point(left, top);
			button.Size = new System.Drawing.Size(90, 40);
			button.OriginalImage = ((System.Drawing.Image)(resources.GetObject("button.OriginalImage")));
			button.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("button.MouseOverImage")));
			button.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("button.MouseDownImage")));
			button.EnableBtn = true;
		}
		#endregion
	}
}
