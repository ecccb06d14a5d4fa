/*
 * Holds what the whole program shares as statics. This covers file paths beside the executable,
 * settings read from the ini file when the type is first used, protocol limits and markers, and
 * references to live windows and connections. It also holds the user's session state, the UI texts
 * and a few helpers that check and clean mobile numbers. Static fields are initialised in the
 * order they are written, so ini must stay above server1, server2, port and useHTTP, which read
 * from it. server and PhotoURL take server1's value once, at that moment; a later change to
 * server1 changes neither.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LormeVik.INI;

namespace LormeVik
{
	/// <summary>
	/// Settings, state and texts shared by the whole program.
	/// </summary>
	public class Global
	{
		#region Types

		/// <summary>
		/// IM presence. The value is sent to the server and picks the tray icon.
		/// </summary>
		public enum NotifyIconsState
		{
			/// <summary>
			/// The numbers are written out, so each state keeps its value whatever order the
			/// members are listed in; a new state needs a new, unused number.
			/// </summary>
			offline = 0,
			online = 1,
			away = 2,
			busy = 3,
			hidden = 4,
			meeting = 5,
			meal = 6,
			idle = 7
		}

		/// <summary>
		/// The page DIYFormDialog opens on.
		/// </summary>
		public enum DIYDialogState
		{
			/// <summary>
			/// Members take the values 0 to 5 in the order listed. DIYFormDialog.showPage gives any
			/// value it does not test for, here DIYVoiceRecord, the empty page. A new member
			/// therefore shows that empty page until showPage handles it.
			/// </summary>
			DIYSMS,
			DIYWallpaper,
			DIYRingTone,
			ColorSMS,
			DIYVoiceRecord,
			SendFile
		}

		/// <summary>
		/// NORMAL manages the address book, SELECTPEOPLE picks recipients.
		/// </summary>
		public enum AddrBookState
		{
			NORMAL,
			SELECTPEOPLE
		}

		public enum BillingFormState
		{
			NORMAL
		}

		/// <summary>
		/// One scheduled SMS as the server lists it.
		/// </summary>
		public class ScheduleEntry
		{
			/// <summary>
			/// The time fields stay strings and id is unsigned; nothing in this type parses or
			/// checks them.
			/// </summary>
			public uint id;
			public int type;
			public int repeat;
			public int repeatDOW;
			public string starttime;
			public string lastsent;
			public string nextsent;
			public string endtime;
			public string receiver;
			public string url;
			public string message;
		}

		#endregion

		#region Files

		/// <summary>The folder of the program.</summary>
		private static string folder = Path.GetDirectoryName(typeof(Global).Assembly.Location);
		/// <summary>
		/// These files live in folder, the directory of the assembly that holds Global, so they are
		/// found beside the program whatever the current directory is.
		/// </summary>
		public static string File_SettingINI = Path.Combine(folder, "CoOL.ini");
		public static string File_AutoLogin = Path.Combine(folder, "AutoLogin.dat");
		public static string File_MobileType = Path.Combine(folder, Path.Combine("user", "MobileType.txt"));
		public static string File_MobileTypeOrg = Path.Combine(folder, Path.Combine("user", "MobileTypeOri.txt"));
		public static string File_ConfBanner = Path.Combine(folder, "banner.conf");

		#endregion

		#region Settings

		/// <summary>
		/// Built from File_SettingINI, which is initialised on an earlier line; every setting below
		/// that reads the file depends on this order.
		/// </summary>
		public static INIFile ini = new INIFile(File_SettingINI);

		/// <summary>
		/// Every catch block in these dialogs shows the exception in a message box only when Debug
		/// is above 0; at 0, failures pass without a message.
		/// </summary>
		public static int Debug = 0;
		public static bool DebugMode = false;
		/// <summary>1 = Hong Kong, otherwise China.</summary>
		public static int clientLocation = 1;
		/// <summary>
		/// readSetting turns an empty ini value into the default, so with an empty entry both
		/// servers are the loopback address 127.0.0.1.
		/// </summary>
		public static string server1 = readSetting("server1", "127.0.0.1");
		public static string server2 = readSetting("server2", "127.0.0.1");
		/// <summary>
		/// Starts as server1's value; assigning server1 later leaves server as it was.
		/// </summary>
		public static string server = server1;
		/// <summary>
		/// readPort accepts only 80 to 65535 and gives 80 otherwise.
		/// </summary>
		public static int port = readPort();
		/// <summary>
		/// Only the exact value 1 turns HTTP on; any other value, such as true, 01 or an empty
		/// string, leaves it off.
		/// </summary>
		public static bool useHTTP = ini.IniReadValue("CoOL!", "useHTTP") == "1";
		/// <summary>Seconds of no input before the idle control fires.</summary>
		public static int idleIntervalCheck = 60;
		/// <summary>Idle seconds before the presence turns idle (0 = never).</summary>
		public static uint idleSecond = 600;
		/// <summary>Idle seconds before the automatic logout (0 = never).</summary>
		public static uint logoutSecond = 0;

		#endregion

		#region Constants

		/// <summary>
		/// Written in the same yyyyMMdd form that Today returns, so the two can be compared as
		/// strings in date order.
		/// </summary>
		public const string neverUpdateBefore = "20080101";
		public const string encryptionPassword = "LormeVik user data";
		public const string encryptionPasswordPrefix = "LormeVik auto login";

		public const int loginRetryStartTimerInterval = 100;
		public const int Delay_LoginRetry = 5000;
		public const int Delay_Banner = 10000;

		public const int Timeout_Conn = 5000;
		public const int IMPollInterval = 3000;
		public const int SENDTIMETOUT = 30000;
		public const int RECEIVETIMEOUT = 30000;
		public const int BLOCKSIZE = 4096;
		public const int SENDBLOCKSIZE = 4096;
		/// <summary>
		/// Sixteen send blocks: 16 * 4096 = 65536. It is derived from SENDBLOCKSIZE and follows it
		/// if that changes.
		/// </summary>
		public const int ACKBLOCK = SENDBLOCKSIZE * 16;
		/// <summary>
		/// 10 * 1024 * 1024 = 10485760, and the upload limit below is 100 * 1024 * 1024 =
		/// 104857600; both fit easily in uint.
		/// </summary>
		public const uint MAX_DOWNLOAD_SIZE = 10 * 1024 * 1024;
		public const uint MAX_UPLOAD_FILESIZE = 100 * 1024 * 1024;
		/// <summary>
		/// 100 * 1024 = 102400; Text_MaxMMSSize ends open, ready for a size to be appended.
		/// </summary>
		public const int MAX_MMS_SIZE = 100 * 1024;
		public const int MobileTypeSize = 100;
		public const int MAX_PHONE_BOOK_ENTRY = 500;

		public static readonly byte[] DELIMITER = new byte[] { 0x23, 0x1C, 0x23 };
		public const string InviteString = "#CoOL!Invite#";
		/// <summary>InviteString as sendIM's UTF-16LE bytes read one char per byte.</summary>
		public static readonly string InviteStringISO = Encoding.GetEncoding("iso-8859-1").GetString(Encoding.Unicode.GetBytes(InviteString));
		public const string ApprovedString = "#CoOL!Approved#";
		public const string DeclinedString = "#CoOL!Declined#";
		public const string UploadFileString = "#CoOL!File#";
		public const string UploadCoOLPadString = "#CoOL!Pad#";
		/// <summary>
		/// In C#, \x reads up to four hex digits. The # after 1C is not a hex digit, so the string
		/// is three characters: #, U+001C and #. A hex digit placed right after \x1C would be
		/// swallowed into the escape; the same holds for \x1E below.
		/// </summary>
		public const string DELIMITERSTRING = "#\x1C#";
		public const string DELIMITERSTRING2 = "#\x1E#";

		/// <summary>
		/// Three lines of charge notes at the same x, 32 pixels apart.
		/// </summary>
		public static readonly Point Location_ChargeNotes1 = new Point(8, 8);
		public static readonly Point Location_ChargeNotes2 = new Point(8, 40);
		public static readonly Point Location_ChargeNotes3 = new Point(8, 72);

		#endregion

		#region State

		/// <summary>
		/// References to live objects, null until they are assigned. ccp2 and addrBookProtocol, by
		/// contrast, are created when the type is first used, while ccp starts null.
		/// </summary>
		public static LormeVik.MainForm.MainForm mainform;
		public static LormeVik.UsersForm.UsersPanel UsersPanel;
		public static LormeVik.IM.IMAdmin imAdmin;
		public static LormeVik.IM.CoOLPadManager coOLPadManager;
		public static LormeVik.IM.FileTransfer fileTransfer;
		public static LormeVik.IM.IMFileTreeView fileTreeView;
		public static CooLProtocol1 ccp;
		public static CooLProtocol1 ccp2 = new CooLProtocol1();
		public static CooLProtocol1 addrBookProtocol = new CooLProtocol1();
		public static Thread IMThread;
		public static int IMPacketLoss = 0;
		/// <summary>
		/// Starts empty rather than null, so Length checks work. DIYFormDialog.handOver gives a
		/// non-empty value to the page it opens and then sets it back to empty, so each value is
		/// handed over once.
		/// </summary>
		public static string IMSENDER = "";
		/// <summary>
		/// Untyped Hashtables: keys and values are object, so a wrong type shows only when a value
		/// is cast.
		/// </summary>
		public static Hashtable friendImageIndex = new Hashtable();
		public static Hashtable friendImageIcon = new Hashtable();

		/// <summary>
		/// Session values: mobileNo, password and clientID are null until set, while nickname
		/// starts empty.
		/// </summary>
		public static bool isLogin = false;
		public static string mobileNo;
		public static string password;
		public static string nickname = "";
		public static string clientID;
		public static NotifyIconsState imState = NotifyIconsState.offline;
		public static NotifyIconsState imStatePrevious = NotifyIconsState.offline;
		public static bool loginTriedOnce = false;
		public static bool showedReLoginDialog = false;
		public static bool boolCanOpenBillingDialog = false;
		public static bool updateNow = false;
		public static string RunningDate;
		public static bool cancelSend = false;
		public static int progress = 0;
		public static int intNoOfRecipientsHasSent = 0;
		public static string bannerLink = "";
		public static bool isNewBannerProtocol = true;
		public static ArrayList objMobileBrandNameList;
		public static ArrayList objMobileTypeList;

		/// <summary>Today as yyyyMMdd.</summary>
		public static string Today
		{
			// Uses local time. yyyyMMdd gives eight digits with month and day zero-padded, so
			// values compare as strings in date order. Each read builds a new string, so two reads
			// either side of midnight differ.
			get { return DateTime.Now.ToString("yyyyMMdd"); }
		}

		#endregion

		#region Web pages

		public const string URL_passwordHK = "http://www.cool.example/password.htm";
		public const string URL_Authcode = "http://www.cool.example/authcode.htm";
		public const string URL_accountFreezed = "http://www.cool.example/service.htm";
		public const string URL_Bugreport = "http://www.cool.example/bugreport.htm";
		public const string URL_BuycreditHK = "http://www.cool.example/buycredit_hk.htm";
		public const string URL_BuycreditCQ = "http://www.cool.example/buycredit_cq.htm";
		public const string URL_Helpmenu = "http://www.cool.example/help/index.htm";
		public const string URL_HelpmenuBasic = "http://www.cool.example/help/basic.htm";
		public const string URL_HelpmenuConfirmcode = "http://www.cool.example/help/confirmcode.htm";
		public const string URL_HelpmenuDemo = "http://www.cool.example/help/demo.htm";
		public const string URL_HelpmenuLogin = "http://www.cool.example/help/login.htm";
		public const string URL_HelpmenuReg = "http://www.cool.example/help/registration.htm";
		public const string URL_HelpPhonebook = "http://www.cool.example/help/phonebook.htm";

		#endregion

		#region Texts

		/// <summary>
		/// Window title of DIYFormDialog and MessageDialog.
		/// </summary>
		public const string Text_CoOL = "CoOL!";
		/// <summary>
		/// Text of MessageDialog's OK label.
		/// </summary>
		public const string Text_OK = "OK";
		public const string Text_Cancel = "Cancel";
		public const string Text_Close = "Exit";
		public const string Text_Reset = "Reset";
		public const string Text_Error = "Error";
		public const string Text_Warning = "Warning";
		public const string Text_Success = "Done.";
		public const string Text_Register = "Register";
		public const string Text_Help = "Help";
		public const string Text_Add = "Add";
		public const string Text_Edit = "Edit";
		public const string Text_Delete = "Remove";
		public const string Text_MoveToGroup = "Move to group";
		public const string Text_Rename = "Rename group";
		public const string Text_Import = "Import";
		public const string Text_Export = "Export";
		public const string Text_Group = "Group";
		public const string Text_Nickname = "Nickname";
		public const string Text_MobileNo = "Mobile no.";
		public const string Text_Telco = "Telco";
		public const string Text_Brand = "Brand";
		public const string Text_Model = "Model";
		public const string Text_Fail = "Failed.";
		/// <summary>
		/// Ends with a space, so that a number can be appended.
		/// </summary>
		public const string Text_PhoneBookFull = "The address book is full. The most contacts it holds is ";
		public const string Text_FinishImportAddrBook = "The contacts are imported.";
		public const string Text_NoChangeInRecord = "Nothing was changed.";
		public const string Text_UnknownEncoding = "The file's text encoding is not known.";
		public const string Text_SelectImportFileFormat = "Choose the format of the file to import";
		public const string Text_ImportEXCEL = "Excel (.xls)";
		public const string Text_ImportTXT = "Text (.txt)";
		public const string Text_ImportCSV = "CSV (.csv)";
		public const string Text_ImportMSOutlook = "Outlook contacts";
		public const string Text_About = "About";
		public const string Text_Basic = "Basic";
		public const string Text_ColorSMS = "Colour SMS";
		public const string Text_CustomerService = "Customer service";
		public const string Text_Email = "Email";
		public const string Text_ErrorReport = "Error report";
		public const string Text_File = "Send file";
		public const string Text_ImageViewer = "Image viewer";
		public const string Text_MusicPlayer = "Music player";
		public const string Text_Office = "Office";
		public const string Text_PhoneBook = "Address book";
		public const string Text_RingTone = "Ring tone";
		public const string Text_SMS = "SMS";
		public const string Text_Schedule = "Schedule";
		public const string Text_UserManual = "User manual";
		public const string Text_Voice = "Voice";
		public const string Text_Wallpaper = "Wallpaper";
		public const string Text_NotGrouped = "Not grouped";
		public const string Text_IsEmpty = "is empty.";
		/// <summary>
		/// Its range, 80 to 65535, is the one readPort accepts; change both together.
		/// </summary>
		public const string Text_Portout = "Port number (80 - 65535):";
		public const string Text_useHTTP = "Use HTTP proxy";
		public const string Text_InvaildCharacterInput = "The name holds a character that is not allowed.";
		public const string Text_IncorrectEndTime = "The end time must be later than the start time.";
		public const string Text_FormatNotSupported = "This format is not supported.";
		public const string Text_MaxMMSSize = "The MMS is too large. The largest size is ";
		public const string Text_NotAuthorizedSendFile = "You may not send this file.";
		public const string Text_CannotDownloadMobile = "The mobile type list cannot be downloaded.";
		public const string Text_CannotDownloadPhonebook = "The address book cannot be downloaded.";
		public const string Text_CannotDownloadSetting = "The settings cannot be downloaded.";
		public const string Text_AutoUpdateMesg = "Do you want to leave the upgrade for now?";
		public const string Text_UpgradeTitle = "A new version is ready.";
		public const string Text_UpgradeTitleMandatory = "This new version must be installed.";
		public const string Text_UpgradeNow = "Upgrade now";
		public const string Text_UpgradeLater = "Later";
		public const string Text_UpgradeNo = "No";
		public const string Text_E0012 = "The server refused the request (E0012).";
		public const string Text_E0014 = "The server refused the request (E0014).";
		/// <summary>
		/// Ends with a colon and a space, so that further text can be appended.
		/// </summary>
		public const string Text_E0016 = "The request failed: ";
		public const string Text_E0017 = "The server refused the request (E0017).";
		public const string Text_E0020 = "The server refused the request (E0020).";
		public const string Text_E0023 = "The mail server cannot be reached (E0023).";

		public const string Text_CannotConnectToServer = "Cannot connect to the server. Retrying...";
		public const string Text_MobileNumberInCorrect = "The mobile number is not correct.";
		public const string Text_MobileNumberTooShort = "The mobile number is too short.";
		/// <summary>
		/// This class states the 5-character minimum only as text; none of its checks enforce it.
		/// </summary>
		public const string Text_PasswordTooShort = "The password must have at least 5 characters.";
		public const string Text_PasswordNotMatch = "The two passwords do not match.";
		public const string Text_AccountDisable = "This account is disabled.";
		public const string Text_UserExist = "This mobile number is already registered.";
		public const string Text_Kickout = "You have logged in somewhere else, so this session has ended.";
		public const string Text_WrongAuthenticationCode = "The confirmation code is wrong.";
		public const string Text_WrongPassword = "The password is wrong.";
		public const string Text_WrongPasswordWithRegister = "The mobile number or the password is wrong. Register a new account?";
		public const string Text_RegistrationSuccess = "Registered. Your confirmation code comes to your mobile by SMS.";
		public const string Text_RegistrationFail = "The registration failed.";
		public const string Text_Uploading = "Uploading...";

		public const string ToolTips_homeCoolButton = "Home";
		public const string ToolTips_mp3CoolButton = "Music player";
		public const string ToolTips_IMCoolButton = "IM";
		public const string ToolTips_diyCoolButton = "Settings";
		public const string ToolTips_addressBookCoolButton = "Address book";
		public const string ToolTips_historyCoolButton = "Billing history";
		public const string ToolTips_closeCoolButton = "Log out";
		public const string ToolTips_logout = "Log out";
		public const string ToolTips_aboutBoxCoolButton = "About";
		public const string ToolTips_updateCoolButton = "Update";
		public const string ToolTips_coolButton1 = "Music player without login";
		public const string ToolTips_schedule = "Schedule";
		public const string ToolTips_minimize = "Minimise";
		public const string ToolTips_top = "Always on top";
		public const string ToolTips_VolumeUp = "Volume up";
		public const string ToolTips_VolumeDown = "Volume down";

		// SMS composer, DIY dialog, send file
		public const string Text_DIY_SMS = "SMS";
		/// <summary>
		/// This caption and the SMS one above it label DIYFormDialog's page buttons in its
		/// InitializeComponent.
		/// </summary>
		public const string Text_DIY_ColorSMS = "Colour SMS";
		public const string Text_DIY_Wallpaper = "Wallpaper";
		public const string Text_DIY_RingTone = "Ring tone";
		public const string Text_DIY_Animation = "Animation";
		public const string Text_DIY_VoiceRecord = "Voice";
		public const string Text_DIY_SendFile = "Send file";
		public const string Text_SMS_Recipients = "To:";
		public const string Text_SMS_Message = "Message:";
		public const string Text_SMS_Send = "Send";
		public const string Text_SMS_Save = "Save";
		public const string Text_SMS_SavedMessages = "Saved messages";
		public const string Text_SMS_Clear = "Clear";
		/// <summary>
		/// A String.Format pattern: {0} and {1} are filled, in that order, by the caller's
		/// arguments.
		/// </summary>
		public const string Text_SMS_Count = "{0} characters, {1} SMS";
		public const string Text_SMS_EmptyMessage = "Please write a message.";
		public const string Text_SMS_NoRecipient = "Please enter or pick at least one recipient.";
		/// <summary>
		/// Ends with a colon and a space, ready for the rejected number to be appended.
		/// </summary>
		public const string Text_SMS_InvalidMobileNo = "This is not a valid mobile number: ";
		public const string Text_SMS_Saved = "The message has been saved.";
		/// <summary>
		/// 1024 * 1024 = 1048576. Text_MaxUploadSize below states 1 MB in words, so keep the two in
		/// step. This limit is separate from MAX_UPLOAD_FILESIZE, which is 100 times larger.
		/// </summary>
		public const uint MAX_UPLOAD_SIZE = 1024 * 1024;
		public const string Text_MaxUploadSize = "The file is larger than 1 MB and cannot be sent.";
		public const string Text_SENDFILE_FILE_NOT_FOUND = "The file cannot be found.";
		/// <summary>
		/// File dialog filter format: description and pattern pairs separated by |, with several
		/// patterns in one pair separated by ;.
		/// </summary>
		public const string Text_Filter_All = "All files (*.*)|*.*";
		public const string ToolTips_SendFileButton = "Choose a file";
		public const string URL_HelpmenuFile = "http://www.cool.example/help/sendfile.htm";

		/// <summary>
		/// The numbers of a typed recipient list (separated by , or ;), each without its area code and
		/// followed by a comma ("a,b,c,"), without repeats. With includeAll false only valid mobile numbers
		/// (verifyMobileNoInput) are kept; with true every entry of digits is kept.
		/// </summary>
		public static string returnRecipientList(string text, bool includeAll)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			ArrayList seen = new ArrayList();
			// A null list gives an empty string; without this check Split would throw.
			if (text == null)
				return string.Empty;
			// Both separators split alike, and a trailing or doubled separator yields an empty
			// item, which the length check skips.
			string[] items = text.Split(new char[] { ',', ';' });
			for (int i = 0; i < items.Length; i++)
			{
				// Trimming comes first so that removeAreaCode sees the leading + or code: '
				// +85291234567' becomes '91234567'.
				string no = removeAreaCode(items[i].Trim());
				// Duplicates are compared after the code is removed, so '85291234567' and
				// '91234567' count as one number.
				if (no.Length == 0 || seen.Contains(no))
					continue;
				// With includeAll false, '123' is dropped because it is too short; with true, it
				// is kept because it is all digits. An entry with a space or dash inside, such as
				// '9123 4567', fails both tests; filterRecipientList removes such characters.
				if (includeAll ? IsIntegerNumber(no) : verifyMobileNoInput(no))
				{
					seen.Add(no);
					sb.Append(no);
					sb.Append(",");
				}
			}
			// Worked example with includeAll false: '+85291234567;91234567,123' gives '91234567,',
			// because the second item repeats the first and the third is too short. A non-empty
			// result always ends with a comma.
			return sb.ToString();
		}

		// colour SMS
		public const string Text_COLORSMS_FONT_TOO_SMALL = "This font is small; the text may be hard to read on the phone.";
		public const string Text_COLORSMS_IMAGE_NOT_FOUND = "The colour SMS image could not be made.";
		public const string Text_DefaultWAPMesgImage = "A picture for you";
		public const string Text_FileBeingUsed = "The file is being used by another program.";
		/// <summary>
		/// {0} is filled by String.Format with the size.
		/// </summary>
		public const string Text_FileSizeKB = "Size: {0} KB";
		public const string Text_FileSizeKBTooLarge = "Size: {0} KB (too large)";
		/// <summary>
		/// Two pairs, so FilterIndex 1 shows the image types and 2 shows all files; the index is
		/// 1-based.
		/// </summary>
		public const string Text_Filter_AllImage = "Image files (*.jpg;*.jpeg;*.gif;*.bmp;*.png)|*.jpg;*.jpeg;*.gif;*.bmp;*.png|All files (*.*)|*.*";
		/// <summary>
		/// FilterIndex 1 is GIF, 2 is RTF and 3 is text.
		/// </summary>
		public const string Text_Filter_TXT_GIF_RTF = "GIF image (*.gif)|*.gif|Rich text (*.rtf)|*.rtf|Text (*.txt)|*.txt";
		public const string Text_SENDFILE_SIZE_TOO_LARGE = "The file is too large to send.";
		public const string Text_WapPushMessageLabel = "Message:";
		/// <summary>
		/// Starts with a space, so it reads on from the text placed before it.
		/// </summary>
		public const string Text_WontSendJPG = " cannot receive pictures and will not be sent to.";
		public const string Text_SaveWarningMessage = "The content has changed. Save it first?";
		public const string Text_SaveWarningSave = "Save";
		public const string Text_SaveWarningNotSave = "Don't save";
		public const string Text_SaveWarningCancel = "Cancel";
		public const string ToolTips_ColorSMSBgColor = "Background colour";
		public const string ToolTips_ColorSMSBulletin = "Bullets";
		public const string ToolTips_ColorSMSClearContent = "New";
		public const string ToolTips_ColorSMSFontColor = "Font colour";
		public const string ToolTips_ColorSMSSaveContent = "Save";
		public const string ToolTips_bold = "Bold";
		public const string ToolTips_centreAlign = "Centre";
		public const string ToolTips_copy = "Copy";
		public const string ToolTips_cut = "Cut";
		public const string ToolTips_emotion = "Emoticons";
		public const string ToolTips_font = "Font";
		public const string ToolTips_insertImage = "Insert picture";
		public const string ToolTips_italic = "Italic";
		public const string ToolTips_leftAlign = "Align left";
		public const string ToolTips_paste = "Paste";
		public const string ToolTips_rightAlign = "Align right";
		public const string ToolTips_strikeout = "Strikeout";
		public const string ToolTips_subscript = "Subscript";
		public const string ToolTips_superscript = "Superscript";
		public const string ToolTips_underline = "Underline";
		public const string URL_HelpmenuColorSMS = "http://www.cool.example/help/colorsms.htm";
		public const int COLORSMS_MIN_FONTHEIGHT = 24;
		public const int wapPushMessageMaxLen = 60;
		public const int SendButtonRestoreTime = 5000;
		/// <summary>
		/// Windows message numbers for a key press and for a system key press, such as one made
		/// with Alt held.
		/// </summary>
		public const int WM_KEYDOWN = 0x100;
		public const int WM_SYSKEYDOWN = 0x104;
		public static bool AutoComplete = true;
		public static bool IMUsePictureBox = true;
		public static System.Drawing.Color ColorTransparent = System.Drawing.Color.FromArgb(255, 0, 255);
		public static System.Drawing.Image[] IMEmotionIcon;
		public static int IMEmotionIconCount = 0;
		public const int IMEmotionIconWidth = 19;
		public const int IMEmotionIconHeight = 19;
		/// <summary>
		/// -1 means that no emoticon index is set.
		/// </summary>
		public static int IMEmotionIconClickedIndex = -1;
		public static System.Drawing.Bitmap[] IMEmotionIconBitmap;
		/// <summary>
		/// Created when the type is first used, while IMEmotionIcon and IMEmotionIconBitmap stay
		/// null until they are assigned.
		/// </summary>
		public static ArrayList IMEmotionIconIsAnimated = new ArrayList();
		/// <summary>
		/// Single shared instances, null until they are assigned.
		/// </summary>
		public static LormeVik.IM.FindReplace findReplaceDialog;
		public static LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel musicPlayer;
		/// <summary>Where the IM photos are fetched from: the server's web site.</summary>
		public static string PhotoURL = "http://" + server1 + "/photo/";
		public const int PhotoNo = 3;
		public const int IMPhotoSize = 96;
		public const string Text_Emotion = "Smiley";
		public const string Text_Find = "Find";
		public const string Text_Send = "Send";


		public const string Telco_CQChinaMobileUserOnly = "China Mobile";
		public const string Telco_ChinaMobileCQ = "China Mobile";
		public const string Telco_CSL = "CSL";
		public const string Telco_Smartone = "SmarTone";
		public const string Telco_3 = "3";
		public const string Telco_Sunday = "Sunday";
		public const string Telco_NWT = "New World";
		public const string Telco_Peoples = "Peoples";

		#endregion

		#region Methods

		/// <summary>
		/// Reads from the one ini section that every setting here uses. Only an empty string is
		/// replaced by defaultValue; any other value, even one made only of spaces, is returned
		/// unchanged.
		/// </summary>
		private static string readSetting(string key, string defaultValue)
		{
			string value = ini.IniReadValue("CoOL!", key);
			return value == string.Empty ? defaultValue : value;
		}

		/// <summary>
		/// The stored port when it lies in 80..65535, else 80.
		/// </summary>
		private static int readPort()
		{
			string strPortNo = ini.IniReadValue("CoOL!", "port");
			// A length under 6 limits the value to five digits, at most 99999, so int.Parse cannot
			// overflow; the range test then rejects 65536 to 99999.
			if (IsIntegerNumber(strPortNo) && strPortNo.Length < 6)
			{
				int intPortNo = int.Parse(strPortNo);
				// Examples: '8080' gives 8080, while '70', '70000', '' and '-1' all give 80.
				if (intPortNo >= 80 && intPortNo <= 65535)
					return intPortNo;
			}
			return 80;
		}

		/// <summary>
		/// True for a non-empty string of digits.
		/// </summary>
		public static bool IsIntegerNumber(string text)
		{
			// null or empty is not a number, so callers get false rather than an exception.
			if (text == null || text.Length == 0)
				return false;
			for (int i = 0; i < text.Length; i++)
			{
				// char.IsDigit accepts any Unicode decimal digit, such as full-width ones, not
				// only 0 to 9.
				if (!char.IsDigit(text[i]))
					return false;
			}
			return true;
		}

		/// <summary>
		/// A mobile number: 8 to 11 digits.
		/// </summary>
		public static bool verifyMobileNoInput(string mobileNo)
		{
			// Type 0 is the mobile-number rule.
			return verifyMobileNoInput(mobileNo, 0);
		}

		/// <summary>
		/// A mobile number (type 0: 8 to 11 digits) or a CoOL id (any other type: digits).
		/// </summary>
		public static bool verifyMobileNoInput(string mobileNo, int type)
		{
			// Every type requires digits only, but only type 0 also checks the length. '91234567'
			// (8 digits) and '13812345678' (11) pass, while '1234567' (7) and '123456789012' (12)
			// fail. Any other type accepts any length, even a single digit.
			if (!IsIntegerNumber(mobileNo))
				return false;
			if (type == 0)
				return mobileNo.Length >= 8 && mobileNo.Length <= 11;
			return true;
		}

		/// <summary>
		/// A number that may register: 11 digits starting 13 or 15 (China), or 8 digits (Hong Kong).
		/// </summary>
		public static bool verifyRegisterMobileNoInput(string mobileNo)
		{
			if (!IsIntegerNumber(mobileNo))
				return false;
			// The prefix test runs first, so an 8-digit number starting with 13 or 15, such as
			// '13123456', fails instead of falling to the 8-digit rule.
			if (mobileNo.StartsWith("13") || mobileNo.StartsWith("15"))
				return mobileNo.Length == 11;
			return mobileNo.Length == 8;
		}

		/// <summary>
		/// Strips the country code from a number: +852/852 before 8 digits, +86/86 before 11 digits.
		/// </summary>
		public static string removeAreaCode(string mobileNo)
		{
			// mobileNo must not be null. A leading + is dropped even when no code follows it:
			// '+91234567' returns '91234567'.
			if (mobileNo.StartsWith("+"))
				mobileNo = mobileNo.Substring(1);
			// The length test keeps real local numbers: '85291234567' (11 digits) gives
			// '91234567', but '85212345' (8) is left whole.
			if (mobileNo.StartsWith("852") && mobileNo.Length == 11)
				return mobileNo.Substring(3);
			// '8613812345678' (13 digits) gives '13812345678'. Only one code is removed, and only
			// when the length fits; spaces or dashes change the length and leave the number as it
			// is.
			if (mobileNo.StartsWith("86") && mobileNo.Length == 13)
				return mobileNo.Substring(2);
			return mobileNo;
		}

		/// <summary>
		/// Keeps the digits and the separators , and ; of a number list.
		/// </summary>
		public static string filterRecipientList(string text)
		{
			// text must not be null. Everything except digits and separators is dropped, including
			// +, spaces and dashes: '+852 9123-4567; 6' gives '85291234567;6', which
			// removeAreaCode can then shorten.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (char.IsDigit(text[i]) || text[i] == ',' || text[i] == ';')
					sb.Append(text[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Fills objMobileBrandNameList and objMobileTypeList from File_MobileType.
		/// </summary>
		public static void loadGlobalMobileBrandNameList()
		{
			// A SortedList keeps its keys in order, so the brand names come out sorted.
			SortedList mobileBrandList = new SortedList();
			LormeVik.AddressBook.AddrBookGlobal.readMobileBrandList(mobileBrandList, File_MobileType);
			// new ArrayList copies the keys, so the list does not follow later changes to
			// mobileBrandList. Both lists are replaced by new objects on every call, so code still
			// holding an old ArrayList keeps the old contents.
			objMobileBrandNameList = new ArrayList(mobileBrandList.Keys);
			objMobileTypeList = new ArrayList();
			LormeVik.AddressBook.AddrBookGlobal.readMobileTypeFile(objMobileTypeList);
		}

		#endregion

		#region IM contact tree

		public static readonly Color Color_IM_Login = Color.FromArgb(0, 102, 204);
		public static readonly Color Color_IM_Logoff = Color.Gray;
		public static readonly Color Color_IM_nonMember = Color.DarkGray;
		/// <summary>The IM panel: the tree, its borders and the menu button fill it.</summary>
		public static readonly Size Size_TreeViewSize = new Size(286, 450);
		public static readonly Point Location_UsersPanel_Picture_Expand = new Point(8, 5);

		/// <summary>Own telco code, phone brand and model, sent with a friend request.</summary>
		public static string telco = "";
		public static string mobileBrand = "";
		public static string mobileType = "";
		/// <summary>Text the SMS composer starts with; empty when it starts blank.</summary>
		public static string Text_Buffer = "";

		public const string URL_EditIMPhoto = "http://www.cool.example/myprofile.htm";

		/// <summary>"Send message" for a contact online, offline, and not a CoOL! member.</summary>
		public static readonly string[] Text_MenuSendMesg = new string[] {
			"Send message", "Send offline message", "Invite by SMS"};
		public const string Text_MMS = "MMS";
		public const string Text_MenuSendFile = "Send file";
		public const string Text_CoOLFileTreeView = "CoOL! drive";
		public const string ToolTips_coolPad = "CoOL!Pad";
		public const string ToolTips_history = "History";
		public const string Text_More = "More";
		public const string Text_ImageEditandTransfer = "Edit and send an image";
		public const string Text_CaptureScreen = "Capture the screen";
		public const string Text_ViewProfile = "View profile";
		public const string Text_EditMyProfile = "Edit my profile";
		public const string Text_AddToFriend = "Add as friend";
		public const string Text_ReleaseBlackList = "Remove from blacklist";
		public const string Text_AddToBlackList = "Add to blacklist";
		public const string Text_NewFriend = "New friend";
		public const string Text_ExpandAll = "Expand all";
		public const string Text_CollapseAll = "Collapse all";
		public const string Text_Personal = "Single";
		public const string Text_State = "State";
		public const string Text_StateNormal = "Online";
		public const string Text_StateAway = "Away";
		public const string Text_StateBusy = "Busy";
		public const string Text_StateHide = "Appear offline";
		public const string Text_StateMeeting = "In a meeting";
		public const string Text_StateMeal = "Out to lunch";
		public const string Text_View = "View";
		public const string Text_ViewByGroup = "By group";
		public const string Text_ViewByOnline = "By online state";
		public const string Text_Online = "Online";
		public const string Text_Offline = "Offline";
		public const string Text_NonCoOLMember = "Not CoOL! members";
		public const string Text_Friend = "Friend";
		public const string Text_Stranger = "Stranger";
		public const string Text_WaitForApproval = "Waiting for approval";
		public const string Text_heIsNotAFriend = "This contact is not your friend yet. Send an SMS instead.";
		public const string Text_heIsNotACoOLMember = "This contact is not a CoOL! member. Send an SMS instead.";
		public const string Text_heIsOffline = "This contact is offline. Send an SMS instead?";
		public const string Text_TreeViewDoubleClickMessage = "A chat is with one contact. Choose only one contact.";
		public const string Text_InviteMesg = "Join me on CoOL! to chat for free.";
		/// <summary>
		/// Text_YesNo, Text_Upload and Text_To are pieces of one question joined with other text
		/// between them; their leading and trailing spaces are part of that joining.
		/// </summary>
		public const string Text_YesNo = "Do you want to ";
		public const string Text_Upload = "send";
		public const string Text_To = " to ";
		public const string Text_WaitApproval = "The request is sent. The contact becomes your friend after approving it.";
		public const string Text_FailSendRequest = "The request could not be sent. ";
		public const string Text_AskForAddingToBlackList = "Add this contact to the blacklist? The contact will not see you online.";
		public const string Text_ConfirmDelete = "Remove this contact from the address book?";
		public const string Text_ConfirmDeleteGroup = "Remove this group and all its contacts from the address book?";

		/// <summary>
		/// The comma list of the section's tree groups that were left open.
		/// </summary>
		public static string readLastSelectedGroup(string section)
		{
			// Every section uses the same key, LastSelectedGroup, so each caller's section keeps
			// its own list.
			return ini.IniReadValue(section, "LastSelectedGroup");
		}

		public static void writeLastSelectedGroup(string section, string groups)
		{
			// Writes through ini to the same key that readLastSelectedGroup reads.
			ini.IniWriteValue(section, "LastSelectedGroup", groups);
		}

		#endregion


		/// <summary>The requester's profile page, opened with ?m=requester&amp;u=own number.</summary>
		public const string URL_ViewProfile = "http://www.cool.example/profile.htm";

		public const string Text_AboutHim = "About this member";
		public const string Text_Reject = "Reject";
		public const string Text_Block = "Block this member";
		/// <summary>
		/// This and the two lines after it start with a space, so they follow the text placed
		/// before them.
		/// </summary>
		public const string Text_WantAddYou = " wants to add you as a friend.";
		public const string Text_ApproveYou = " accepted you as a friend.";
		public const string Text_DeclineYou = " declined to be your friend.";
		public const string Text_FailedToAcceptRequest = "The request could not be accepted.";
		public const string Text_BlackList = "Blacklist";

		public const string Text_FindContent = "Find what:";
		public const string Text_ReplaceWith = "Replace with:";
		public const string Text_CaseSensitive = "Match case";
		public const string Text_MatchWholeWord = "Whole word";
		public const string Text_ReplaceIt = "Replace";
		public const string Text_ReplaceAll = "Replace all";
		public const string Text_Option = "Options";
		public const string Text_FindDirection = "Direction";
		public const string Text_Up = "Up";
		public const string Text_Down = "Down";
		public const string Text_SearchComplete2 = "The search reached the end of the text.";


		public const string Text_IMHistory = "Message history";
		public const string Text_Reply = "Reply by ";
		public const string Text_Search = "Find";
		public const string Text_PleaseSelectContent = "Please select some text first.";
		public const string Text_AreYouSureClearContent = "Clear the whole message history with this contact?";
		/// <summary>
		/// Two pairs share *.txt, so only FilterIndex 1 or 2 tells plain text from Unicode text.
		/// </summary>
		public const string Text_Filter_TXT_UNICODE_HTML_WORD = "Text (*.txt)|*.txt|Unicode text (*.txt)|*.txt|Web page (*.html)|*.html|Word document (*.doc)|*.doc";
		public const string ToolTips_clearContent = "Clear the history";
		public const string ToolTips_save = "Save";

		/// <summary>
		/// Four at a time; Text_MaxFileTransfer below is the message for too many transfers at
		/// once.
		/// </summary>
		public const int MaxSimultaneousFileTransfer = 4;

		public const string Text_FileTransfer = "File transfer";
		public const string Text_AutoOpenAfterSend = "Open when done";
		public const string Text_AutoCloseAfterSend = "Close when done";
		public const string Text_TransferInProgress = "A transfer is still running. Stop it and close?";
		public const string Text_MaxFileTransfer = "Too many transfers at once. Please wait until one is done.";
		public const string Text_Download = "Download";
		public const string Text_DownloadOverwrite = "Batch download (replace existing files)";
		public const string Text_ConfirmDownloadOverwrite = "Files of the same name in the chosen folder will be replaced. Continue?";
		public const string Text_NoFileInServerORDownloadFailure = "There is no file on the CoOL! drive, or the list could not be read.";
		public const string Text_Refresh = "Refresh";
		public const string Text_SortbyName2 = "Sort by name";
		public const string Text_SortbyDate2 = "Sort by time";
		public const string Text_SortbySize2 = "Sort by size";
		public const string Text_Menu = "Help";
		public const string Text_Report = "Bug report";
		public const string Text_Forward = "Forward";
		public const string Title_OpenDirect = "Open";
		public const string Title_OpenFile = "Open";
		public const string Title_OpenFolder = "Folder";

		#region Image viewer texts

		public const string Text_CoOLDrive = "CoOL!Drive";
		public const string Text_CropNow = "Crop now";
		/// <summary>
		/// Starts with a new line, so it begins its own line when joined after other text.
		/// </summary>
		public const string Text_CutSquare = "\nCrop: ";
		public const string Text_Display = "Display";
		public const string Text_DisplayFull = "Fit to window";
		public const string Text_DisplayFullWhenLarge = "Fit when larger than the window";
		public const string Text_DisplayFullWhenSmall = "Fit when smaller than the window";
		public const string Text_DoYouWantToSaveLocalBeforeExit = "The picture has changed. Save it first?";
		public const string Text_Filesize = "Size";
		public const string Text_Screen = "Screen";
		public const string Text_SendFile = "Send file";
		public const string Text_SendTo = "Send to ";
		public const string Text_labelJPEGQuality = "JPEG";
		public const string Text_labelQuality = "Low   High";
		public const string Title_OpenWallpaperFile = "Open picture";
		public const string ToolTips_Zoomin = "Zoom in";
		public const string ToolTips_Zoomout = "Zoom out";
		public const string ToolTips_capture = "Capture the screen";
		public const string ToolTips_crop = "Crop";
		public const string ToolTips_pencil = "Brush";
		public const string ToolTips_redo = "Redo";
		public const string ToolTips_undo = "Undo";

		#endregion

		#region Music player

		/// <summary>
		/// Auto-generated folder lists: -1 until read from ini [mp3player] IntelligentLoad, then 1 on, 0 off.
		/// </summary>
		public static int MP3AutoSearch = -1;

		/// <summary>
		/// The ring-tone DIY panel may be shown (the music player's ring button sets it).
		/// </summary>
		public static bool boolCanShowRingTonePanel = false;

		#region Ring tone editor
		public const string URL_HelpmenuRingtone = "http://www.cool.example/help/ringtone.htm";
		/// <summary>Seconds in a minute, for the editor's "m : ss.ss" times.</summary>
		public const int MIN = 60;
		/// <summary>Milliseconds a worker sleeps while it waits for the waiting dialog to show.</summary>
		public const int WAITINGSLEEP = 50;
		/// <summary>Bit rate (kbps) an MP3 ring tone is encoded at before sending.</summary>
		public static uint MP3kbps = 64;
		/// <summary>
		/// Four pairs, so FilterIndex 1 picks all ring tones, 2 MP3, 3 MIDI and 4 WAV; the index is
		/// 1-based.
		/// </summary>
		public const string Text_Filter_All_MP3_MIDI_WAV = "Ring tones (*.mp3;*.mid;*.midi;*.wav)|*.mp3;*.mid;*.midi;*.wav|MP3 (*.mp3)|*.mp3|MIDI (*.mid;*.midi)|*.mid;*.midi|WAV (*.wav)|*.wav";
		/// <summary>
		/// The same two pairs as the next line in the other order, so the default first choice
		/// differs: MP3 here, WAV there.
		/// </summary>
		public const string Text_Filter_MP3_WAV = "MP3 (*.mp3)|*.mp3|WAV (*.wav)|*.wav";
		public const string Text_Filter_WAV_MP3 = "WAV (*.wav)|*.wav|MP3 (*.mp3)|*.mp3";
		/// <summary>
		/// 30 minutes is 1800 seconds, or 30 * MIN. MIN turns seconds into the editor's m : ss.ss
		/// form, so 125.5 seconds shows as 2 : 05.50.
		/// </summary>
		public const string Text_MusicTooLong = "The music is too long (30 minutes or more) to edit.";
		/// <summary>
		/// This class states the one-second minimums only in these texts; none of its methods check
		/// them.
		/// </summary>
		public const string Text_MP3MinCut = "Select at least 1 second to cut.";
		public const string Text_MP3MinDel = "Select at least 1 second to delete.";
		public const string Text_MP3MinDelLeft = "At least 1 second of music must be left after deleting.";
		public const string Text_WontSend = "cannot receive this ring tone and will not be sent to.";
		#endregion

		public const string URL_HelpmenuMP3 = "http://www.cool.example/help/mp3.htm";

		public const string ToolTips_random = "Shuffle";
		public const string ToolTips_repeat = "Repeat";
		public const string Title_OpenMusicFile = "Open music files";
		public const string Title_OpenPlayList = "Open playlist";

		public const string Text_Album = "Album";
		public const string Text_Artiste = "Artist";
		public const string Text_AutoGeneratePlayList = "Auto generate playlists";
		public const string Text_Bitrate = "Bit rate";
		public const string Text_Category = "Genre";
		public const string Text_Coding = "Codec";
		public const string Text_CreatePList = "Create playlist";
		public const string Text_DeleteFile = "Remove entry";
		public const string Text_DeletePEntry = "Remove this entry from the playlist?";
		public const string Text_DeletePList = "Delete playlist";
		public const string Text_DeletePlayList = "Delete this playlist?";
		public const string Text_DeletePlayListFromHDD = "The playlist file will be deleted from the disk.";
		public const string Text_EditMusicFname = "Rename music file";
		public const string Text_EditMusicInfo = "Edit music information";
		public const string Text_Filename = "File name";
		public const string Text_FilenameDuplicated = "A file with this name already exists.";
		public const string Text_Filter_AllM3U = "Playlists (*.m3u)|*.m3u|All files (*.*)|*.*";
		/// <summary>
		/// Six pairs; the first, all music, is the default choice.
		/// </summary>
		public const string Text_Filter_All_AllMusic = "All music (*.mp3;*.wav;*.mid;*.midi;*.wma;*.m3u)|*.mp3;*.wav;*.mid;*.midi;*.wma;*.m3u|MP3 (*.mp3)|*.mp3|WAV (*.wav)|*.wav|MIDI (*.mid;*.midi)|*.mid;*.midi|WMA (*.wma)|*.wma|Playlists (*.m3u)|*.m3u";
		public const string Text_Filter_M3U = "Playlists (*.m3u)|*.m3u";
		public const string Text_Format = "Format";
		public const string Text_Frequency = "Frequency";
		public const string Text_ID3V1 = "ID3v1";
		public const string Text_Length = "Length";
		public const string Text_next = "Next";
		/// <summary>
		/// This text and Text_playPlayList carry the brackets that enclose the folder names joined
		/// between them.
		/// </summary>
		public const string Text_notExistCoOLWillUse = "] does not exist. CoOL! will use [";
		public const string Text_Off = "Off";
		public const string Text_On = "On";
		public const string Text_OpenPList = "Open playlist";
		public const string Text_Pause = "Pause";
		public const string Text_Play = "Play";
		public const string Text_PlayListControl = "Playlists";
		public const string Text_PlayListExist = "A playlist with this name already exists.";
		public const string Text_playPlayList = "The playlist folder [";
		public const string Text_Previous = "Previous";
		public const string Text_Reread = "Reread";
		public const string Text_Save = "Save";
		public const string Text_SavePList = "Save playlist as";
		public const string Text_SearchAllMusic = "Search all music";
		public const string Text_SearchComplete = "Search complete";
		public const string Text_Songname = "Title";
		public const string Text_SortbyArtiste = "By artist";
		public const string Text_SortbyName = "By file name";
		public const string Text_SortbyTime = "By length";
		public const string Text_SortbyTitle = "By title";
		public const string Text_SortPList = "Sort playlist";
		public const string Text_SoundChannel = "Channels";
		public const string Text_Stop = "Stop";
		public const string Text_Track = "Track";
		public const string Text_Unknown = "Unknown";
		public const string Text_Year = "Year";

		#endregion

		/// <summary>
		/// Prompt of the music player's "create playlist" dialog.
		/// </summary>
		public const string Text_NewPListName = "Name of the new playlist:";

		/// <summary>
		/// ID3v1 genre names; the index is the genre byte of the tag (0-79 ID3v1, 80-147 Winamp).
		/// </summary>
		public static string[] MP3Genre = new string[] {
			"Blues", "Classic Rock", "Country", "Dance", "Disco", "Funk", "Grunge", "Hip-Hop",
			"Jazz", "Metal", "New Age", "Oldies", "Other", "Pop", "R&B", "Rap",
			"Reggae", "Rock", "Techno", "Industrial", "Alternative", "Ska", "Death Metal", "Pranks",
			"Soundtrack", "Euro-Techno", "Ambient", "Trip-Hop", "Vocal", "Jazz+Funk", "Fusion", "Trance",
			"Classical", "Instrumental", "Acid", "House", "Game", "Sound Clip", "Gospel", "Noise",
			"AlternRock", "Bass", "Soul", "Punk", "Space", "Meditative", "Instrumental Pop", "Instrumental Rock",
			"Ethnic", "Gothic", "Darkwave", "Techno-Industrial", "Electronic", "Pop-Folk", "Eurodance", "Dream",
			"Southern Rock", "Comedy", "Cult", "Gangsta", "Top 40", "Christian Rap", "Pop/Funk", "Jungle",
			"Native American", "Cabaret", "New Wave", "Psychadelic", "Rave", "Showtunes", "Trailer", "Lo-Fi",
			"Tribal", "Acid Punk", "Acid Jazz", "Polka", "Retro", "Musical", "Rock & Roll", "Hard Rock",
			"Folk", "Folk-Rock", "National Folk", "Swing", "Fast Fusion", "Bebob", "Latin", "Revival",
			"Celtic", "Bluegrass", "Avantgarde", "Gothic Rock", "Progressive Rock", "Psychedelic Rock", "Symphonic Rock", "Slow Rock",
			"Big Band", "Chorus", "Easy Listening", "Acoustic", "Humour", "Speech", "Chanson", "Opera",
			"Chamber Music", "Sonata", "Symphony", "Booty Bass", "Primus", "Porn Groove", "Satire", "Slow Jam",
			"Club", "Tango", "Samba", "Folklore", "Ballad", "Power Ballad", "Rhythmic Soul", "Freestyle",
			"Duet", "Punk Rock", "Drum Solo", "A capella", "Euro-House", "Dance Hall", "Goa", "Drum & Bass",
			"Club-House", "Hardcore", "Terror", "Indie", "BritPop", "Negerpunk", "Polsk Punk", "Beat",
			"Christian Gangsta Rap", "Heavy Metal", "Black Metal", "Crossover", "Contemporary Christian", "Christian Rock", "Merengue", "Salsa",
			"Thrash Metal", "Anime", "JPop", "Synthpop"
		};

		#region Wallpaper editor
		public const string URL_HelpmenuImage = "http://www.cool.example/help/wallpaper.htm";

		public const string Text_NewFile = "New";
		/// <summary>
		/// Six pairs, with FilterIndex 1 for bitmaps and 6 for all files.
		/// </summary>
		public const string Text_Filter_BMP_GIF_JPG_PNG_TIFF_IMAGE_All = "Bitmap (*.bmp)|*.bmp|GIF image (*.gif)|*.gif|JPEG image (*.jpg)|*.jpg|PNG image (*.png)|*.png|TIFF image (*.tif)|*.tif|All files (*.*)|*.*";
		public const string Text_Filter_MIDI = "MIDI files (*.mid;*.midi)|*.mid;*.midi";
		public const string Text_OnlyChinaMobileUserCanAcceptMMS = "Only China Mobile users can receive a picture with a ring tone by MMS; others get the picture only.";
		public const string Text_WALLPAPERPANEL_MIDI_NOT_FOUND = "The MIDI file cannot be found.";
		public const string Text_WALLPAPERPANEL_MIDI_NOT_SELECTED = "Please choose a MIDI file (*.mid, *.midi).";
		public const string Text_WALLPAPERPANEL_MMS_SIZE_TOO_LARGE = "The picture and the MIDI file together are too large for an MMS.";

		public const string ToolTips_select = "Select";
		public const string ToolTips_eraser = "Eraser";
		public const string ToolTips_colorSelect = "Pick a colour";
		public const string ToolTips_fill = "Fill";
		public const string ToolTips_text = "Text";
		public const string ToolTips_straightLine = "Line";
		public const string ToolTips_rectangular = "Rectangle";
		public const string ToolTips_circle = "Ellipse";
		public const string ToolTips_brightness = "Brightness and contrast";
		public const string ToolTips_DefaultImage = "Frames";
		public const string ToolTips_flipH = "Mirror";
		public const string ToolTips_flipV = "Flip";
		public const string ToolTips_colorReverse = "Negative";
		public const string ToolTips_rotate = "Rotate";
		public const string ToolTips_soften = "Soften";
		public const string ToolTips_sharpen = "Sharpen";
		public const string ToolTips_color = "Foreground colour";
		public const string ToolTips_bgcolor = "Background colour";
		public const string ToolTips_colorSwap = "Swap the colours";
		public const string ToolTips_PlayMidi = "Play the MIDI file";
		public const string ToolTips_PauseMidi = "Stop the MIDI file";
		public const string Text_DoesNotSupportColorWallPaper = "This mobile model does not support colour wallpapers.";
		public const string Text_SelectMobileModel = "Please select the mobile brand and model first.";
		public const string Title_Template = "Frames";
		public const string Text_TemplateList = "Frames:";
		public const string Text_TemplatePreview = "Preview:";
		public const string Text_NoTemplate = "No frames are installed.";
		public const string Title_AdjustBrightness = "Brightness and contrast";
		public const string Text_Brightness = "Brightness:";
		public const string Text_Contrast = "Contrast:";
		#endregion

		#region Billing history texts
		public const string Text_Pending = "Pending";
		public const string Text_DIY = "DIY";
		public const string Text_PasswordRequest = "Please enter your password again.";
		public const string Text_PasswordRequestWrong = "The password is wrong. The billing history stays closed.";
		public const string Text_BillingTime = "Time";
		public const string Text_BillingService = "Service";
		public const string Text_BillingRecipient = "Recipient";
		public const string Text_BillingStatus = "Status";
		public const string Text_BillingContent = "Content";
		public const string Text_BillingCharge = "Charge";
		#endregion

		#region Schedule
		/// <summary>
		/// Week day names; the scheduler shows them without their first two characters.
		/// </summary>
		public const string Text_Monday = "1 Mon";
		/// <summary>
		/// Every day name has the same two-character prefix, a digit and a space, so removing two
		/// characters leaves the bare name: '2 Tue' becomes 'Tue'.
		/// </summary>
		public const string Text_Tuesday = "2 Tue";
		public const string Text_Wednesday = "3 Wed";
		public const string Text_Thursday = "4 Thu";
		public const string Text_Friday = "5 Fri";
		public const string Text_Saturday = "6 Sat";
		public const string Text_Sunday = "7 Sun";

		/// <summary>
		/// The repeat choices of the scheduler, by repeat combo-box index: 0 once, 1 daily, 2 weekly,
		/// 3 every two weeks, 4 monthly, 5..32 every 2..29 days.
		/// </summary>
		public static string[] calendarString = new string[] {
			"Once", "Daily", "Weekly", "Every 2 weeks", "Monthly",
			"Every 2 days", "Every 3 days", "Every 4 days", "Every 5 days", "Every 6 days",
			"Every 7 days", "Every 8 days", "Every 9 days", "Every 10 days", "Every 11 days",
			"Every 12 days", "Every 13 days", "Every 14 days", "Every 15 days", "Every 16 days",
			"Every 17 days", "Every 18 days", "Every 19 days", "Every 20 days", "Every 21 days",
			"Every 22 days", "Every 23 days", "Every 24 days", "Every 25 days", "Every 26 days",
			"Every 27 days", "Every 28 days", "Every 29 days" };
		#endregion
	}
}
