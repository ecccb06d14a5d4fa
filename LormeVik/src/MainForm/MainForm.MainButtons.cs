/*
 * Handles the main window's buttons, its drag-and-drop and window messages, the program entry
 * point, the login retry timer, the IM connection watchdog and address-book sync. Most handlers
 * first check Global.isLogin and coolProtocol.login(), then swap which panel is visible or open a
 * modal dialog. Dropped files, command-line arguments and WM_COPYDATA strings all go through the
 * same routing by URL prefix or file extension: pictures open the wallpaper dialog, audio goes to
 * the music player panel, and text goes to the SMS dialog. Shared state lives in static Global
 * fields, such as login flags, the current mobile number, IM thread and socket objects, and a
 * debug level that decides whether caught exceptions are shown.
 */
namespace LormeVik.MainForm
{
	using System;
	using System.Media;
	using System.Runtime.InteropServices;
	using System.Drawing;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Data;
	using System.Resources;

	using System.Threading;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Management;
	using System.Drawing.Drawing2D;
	using LormeVik.AddressBook;
	using LormeVik.AddressBook.Data;
	using LormeVik.AddressBook.Dialog;
	using LormeVik.BillingHistory.Dialog;
	using LormeVik.Dialogs.AuthenticationDialog;
	using LormeVik.Dialogs.ErrorMessages.AccountDisable;
	using LormeVik.Dialogs.ErrorMessages.CannotConnectToServer;
	using LormeVik.Dialogs.ErrorMessages.MobileNumberInCorrect;
	using LormeVik.Dialogs.ErrorMessages.WrongPassword;
	using LormeVik.Dialogs.PasswordRequest;
	using LormeVik.Library;
	using LormeVik.AboutBox;
	using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
	using LormeVik.INI;
	using LormeVik.Setting;
	using LormeVik.DIYDialog;
	using LormeVik.UsersForm;


	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// When the window is minimised and the "Tray" setting in section "CoOL!" is "1", the form
		/// is hidden instead of left on the taskbar. Any other value keeps the normal minimised
		/// window.
		/// </summary>
		private void MainForm_Resize(object sender, System.EventArgs e)
		{
			try
			{
				if(FormWindowState.Minimized ==  this.WindowState)
				{
					new LormeVik.INI.INIFile(Global.File_SettingINI);
					if(Global.ini.IniReadValue("CoOL!", "Tray") == "1")
					{
						this.Visible = false;	
					}
				}	
			}
			catch(System.Exception ex)
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("MainForm_Resize: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Public so other code can return to the home screen. It hides the IM users panel if one
		/// exists, because showHomeScreen is not shown to hide it.
		/// </summary>
		public void homeCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.usersPanel != null)
				{
					this.usersPanel.Visible = false;
				}
				this.showHomeScreen();
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("homeCoolButton_Click: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// The music player panel is created on first use only. Later clicks reuse the same
		/// instance, so the playlist and playback state survive switching screens.
		/// </summary>
		private void mp3CoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(this.melrerelMusicPlayerPanel1 == null) 
				{
					this.loadMP3Player();	
				}

				if(this.registrationPanel != null)
				{
					this.registrationPanel.Visible = false;	
				}

				this.loginPanel.Visible = false;
				if(this.homePanel1 != null)
				{	
					this.homePanel1.Visible = false;
					// The top menu bar is hidden only when the home panel exists, so its
					// visibility is tied to leaving the home screen.
					this.setTopMenuBarVisible(false);
				}
				this.showSongPanel();
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("mp3CoolButton_Click: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Runs the MP3 button handler with null sender and args. The handler ignores both, so this
		/// is the same as a user click.
		/// </summary>
		public void showMP3Panel()
		{
			try
			{
				this.mp3CoolButton_Click(null, null);
			}
			catch(System.Exception ex)
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("showMP3Panel: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Logged-out users only get the login panel. coolProtocol.login() is checked again before
		/// the IM panel is shown, so a false result leaves the screen as it was.
		/// </summary>
		private void IMCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!Global.isLogin) 
				{
					this.loginPanel.Visible = true;
				}
				else if( this.coolProtocol.login() )
				{
					this.usersPanel.runBackground = false;
					// If the users panel is already showing, it is snapped back to its fixed
					// docked spot (60,98, 286×450) and raised, instead of being toggled off.
					if(this.usersPanel.Visible)
					{
						this.usersPanel.Location = new Point(60, 98);
						this.usersPanel.Size = new Size(286, 450);
						this.usersPanel.BringToFront();
					}
					else
					{
						this.usersPanel.Visible = true;
					}

					if(this.homePanel1 != null)
					{	
						this.homePanel1.Visible = false;		
					}

					if(this.melrerelMusicPlayerPanel1 != null)
					{	
						this.melrerelMusicPlayerPanel1.Visible = false;		
					}
				}
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("IMCoolButton_Click: " + ex.ToString());
				}
			}
		}

		private void diyCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
					if(!Global.isLogin) 
					{
						this.loginPanel.Visible = true;
					}
					else if( this.coolProtocol.login() )
					{
						SettingDialog dialogP2P = new SettingDialog();
						dialogP2P.ShowDialog(this);
						// The settings dialog may change Global.mobileNo, so the login text box is
						// refreshed from it after the dialog closes. An empty number leaves the
						// box as it was.
						if(Global.mobileNo.Length>0)
						{
							this.mobileTextBox.Text = Global.mobileNo;
						}
					}
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("diyCoolButton_Click: " + ex.ToString());
				}
			}
		}

		private void addressBookCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
					if(!Global.isLogin) 
					{
						this.loginPanel.Visible = true;
					}
					else if( this.coolProtocol.login() )
					{
							
						AddrBookForm dialogP2P = new AddrBookForm(Global.AddrBookState.NORMAL);
						
						dialogP2P.ShowDialog(this);
					
					}
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("addressBookCoolButton_Click: " + ex.ToString());
				}
			}
		}
		
		/// <summary>
		/// Static teardown of the IM session: it aborts the IM thread, destroys the users tree,
		/// then disconnects the socket. If the thread is null it returns at once and does none of
		/// these steps. An exception at any step skips the steps after it.
		/// </summary>
		public static void KillIMThread()
		{
			if(Global.IMThread == null)
			{
				return;
			}
			try
			{
				Global.IMThread.Abort();
				if(Global.Debug>1)
				{
					MessageBox.Show("KillIMThread excuted.");
				}
				Global.UsersPanel.tree.destory();
				// Disconnect is attempted only when both the connection object and its socket
				// exist, so a session that never connected is passed over.
				if(Global.ccp != null && Global.ccp.socket != null)
				{
					Global.ccp.disconnect();
				}
			}
			catch(System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("SuspendIMThread: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Logs out: it stops IM, disposes the file-transfer objects, closes IM and pad windows,
		/// drops the users panel, clears the login fields, tells the server the user is offline and
		/// resets the Global login state.
		/// </summary>
		private void closeCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				KillIMThread();	

				if(Global.fileTreeView != null)
				{
					Global.fileTreeView.Dispose();
					Global.fileTreeView = null;
				}

				if(Global.fileTransfer != null)
				{
					Global.fileTransfer.Dispose();
					Global.fileTransfer = null;
				}

				if(Global.imAdmin != null)
				{
					Global.imAdmin.closeAll();
				}
				if(Global.coOLPadManager != null)
				{
					Global.coOLPadManager.closeAll();
				}

				if(usersPanel != null)
				{
					usersPanel.Visible = false;
					usersPanel.Dispose();
					usersPanel = null;
				}
				

				this.mobileTextBox.Text = String.Empty;
				this.passwordTextBox.Text = String.Empty;
				this.connectPictureBox.Visible = false;
				this.connectingPictureBox.Visible = false;

				this.loginPanel.Visible = true;
				this.loginPanel.BringToFront();
					// offline must run before Global.mobileNo is set to null below, because it is
					// passed that number.
					this.coolProtocol.offline(Global.mobileNo);
														
				// When stored auto-login credentials exist, the checkbox is ticked so the user's
				// preference still shows, but the file is deleted. The next start then finds no
				// saved mobile number or password.
				if(File.Exists(Global.File_AutoLogin))
				{
					this.autoLoginCheckBox.Checked = true;
					File.Delete(Global.File_AutoLogin);
				}
				else
				{
					this.autoLoginCheckBox.Checked = false;
				}
				// These resets make later button handlers treat the user as logged out and show
				// the login panel.
				Global.isLogin = false;
				Global.mobileNo = null;
				Global.password = null;
				Global.IMSENDER = "";
					
				changeNotifyIconState(Global.NotifyIconsState.offline);
				this.Refresh();

			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("closeCoolButton_Click3: " + ex.ToString());
				}
			}		
		}

		private void aboutBoxCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				AboutBoxDialog dialogP2P = new AboutBoxDialog();
				
				dialogP2P.ShowDialog(this);
			}
			catch  (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("aboutBoxCoolButton_Click: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Only file drops are acted on. The file list is handed to openDIY through BeginInvoke, so
		/// the drop event returns before any modal dialog or player work starts.
		/// </summary>
		private void MainForm_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				if ( e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop) )
				{
					string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
					delegateForDrop myDelegate = new delegateForDrop(this.openDIY); 
					BeginInvoke( myDelegate, new Object[]{files});
				}
			}
			catch (System.Exception ex)
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("MainForm_DragDrop: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Only the first dropped file is used, and its type is chosen by its lowercased ending
		/// without the dot, so "Photo.JPG" matches "jpg". Files with no listed ending are ignored.
		/// </summary>
		private void openDIY(string[] files)
		{
			try
			{
					// Picture route: the home screen is shown behind the dialog, and the main
					// window is minimised while the modal wallpaper dialog is open. It is restored
					// when the dialog returns.
					if(files[0].ToLower().EndsWith("bmp") || files[0].ToLower().EndsWith("jpg") ||files[0].ToLower().EndsWith("jpe") || files[0].ToLower().EndsWith("jpeg") ||files[0].ToLower().EndsWith("tif") ||files[0].ToLower().EndsWith("gif") || files[0].ToLower().EndsWith("png"))
					{
						DIYFormDialog dialogP2P = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper);
						showHomeScreen();
						dialogP2P.showDIYWallpaperPanel(files[0]);
						this.loginPanel.Visible = false;
						this.Refresh();
						this.WindowState = FormWindowState.Minimized;
						dialogP2P.ShowDialog(this);
						this.WindowState = FormWindowState.Normal;
					}
					else if(files[0].ToLower().EndsWith("mp3") || files[0].ToLower().EndsWith("wma") || files[0].ToLower().EndsWith("mid") || files[0].ToLower().EndsWith("midi") || files[0].ToLower().EndsWith("wav") || files[0].ToLower().EndsWith("m3u"))
					{
						if(this.melrerelMusicPlayerPanel1 == null) 
						{
							this.loadMP3Player();	
						}

						// dragAndDrop receives the whole array, so every dropped file goes to the
						// player, even though only the first one chose this route.
						this.melrerelMusicPlayerPanel1.dragAndDrop(files);

						this.loginPanel.Visible = false;
						this.Refresh();

						this.showMP3Panel();
					}
					else if(files[0].ToLower().EndsWith("txt"))
					{
						// The text is decoded as GB2312, not as the system default. A file saved
						// in another encoding may come out garbled in the SMS box.
						StreamReader sr = new StreamReader(new FileStream(files[0], FileMode.Open), System.Text.Encoding.GetEncoding("GB2312"));
						string txtContent = sr.ReadToEnd();
						sr.Close();

						this.loginPanel.Visible = false;
						this.Refresh();

						showHomeScreen();

						DIYFormDialog dialogP2P = new DIYFormDialog(Global.DIYDialogState.DIYSMS);
						// The SMS panel is opened before its message box is filled, so
						// getSMSMessageBoxPanel has a panel to return.
						dialogP2P.picBoxDIYSMS_Click(null, null);
						dialogP2P.getSMSMessageBoxPanel().setMessageText(txtContent);
						this.WindowState = FormWindowState.Minimized;
						dialogP2P.ShowDialog(this);
						this.WindowState = FormWindowState.Normal;
					}
			}
			catch  (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("openDIY: " + ex.ToString());
				}
			}
		}

		private void MainForm_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			try
			{
				// Every drag over the form is accepted as a copy. Filtering by data type happens
				// only in the drop handler.
				e.Effect  =  DragDropEffects.Copy;
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("MainForm_DragEnter: " + ex.ToString());
				}
			}
		}
	

		private void MainForm_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}
		
		private void MainForm_DragLeave(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Only raises the Global.updateNow flag. No update work runs in this handler.
		/// </summary>
		private void updateCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				Global.updateNow = true;
			}
			catch(System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("updateCoolButton_Click: " + ex.ToString());
				}
			}
		}

	
		/// <summary>
		/// The billing form opens only if Global.boolCanOpenBillingDialog is true once the password
		/// request dialog has closed. Cancelling or failing that dialog leaves the billing history
		/// closed.
		/// </summary>
		private void historyCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
					if(!Global.isLogin) 
					{
						this.loginPanel.Visible = true;
					}
					else if( this.coolProtocol.login() )
					{
						PasswordRequestDialog dialogP2P = new PasswordRequestDialog();
						dialogP2P.ShowDialog(this);

						if(Global.boolCanOpenBillingDialog)
						{
							BillingForm dialogP2P2 = new BillingForm(Global.BillingFormState.NORMAL);
							dialogP2P2.ShowDialog(this);
						}
					}
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("historyCoolButton_Click: " + ex.ToString());
				}
			}
		}
		 
		/// <summary>
		/// WM_COPYDATA carries a command string, which is extracted here. Handling is deferred with
		/// BeginInvoke so the sending process is not held until the modal dialogs close.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				if(m.Msg == 0x004A) //WM_COPYDATA
				{
					String command = AppMessager.ProcessWM_COPYDATA(m);
					delegateForWndProc myDelegate = new delegateForWndProc(this.openDIYFromWndProc); 
					BeginInvoke( myDelegate, new Object[]{command});
				}
				else if(m.Msg == 0x0011) //WM_QUERYENDSESSION
				{
					// On WM_QUERYENDSESSION the process exits at once, so base.WndProc is never
					// reached for that message. Every other message, WM_COPYDATA included, goes on
					// to base.WndProc.
					System.Environment.Exit(0);
				}
				base.WndProc(ref m);
			}
			catch(System.Exception ex)
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("WndProc: " + ex.ToString());
				}
			}
		}
		
		/// <summary>
		/// Routes a command from another instance the same way Main routes its first argument. The
		/// wallpaper dialog is built up front even for the music routes, where it is never shown.
		/// </summary>
		private void openDIYFromWndProc(String command)
		{
			if(command != null)
			{
				DIYFormDialog dialogP2P = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper);
				String fileName = "";

				if(command.ToLower().StartsWith("http:"))
				{
					// If the download fails there is no fallback to the other branches, so nothing
					// is shown for that command.
					if(MainForm.downloadFile(command, ref fileName))
					{
						dialogP2P.showDIYWallpaperPanel(fileName);
						this.WindowState = FormWindowState.Minimized;
						dialogP2P.ShowDialog(this);
						this.WindowState = FormWindowState.Normal;
						this.Visible = true;
						// After a dialog route, the form is made visible and the tray-icon click
						// handler runs, so a window hidden to the tray comes back.
						notifyIcon1_Click(null, null);
						return;
					}
				}
				else if(command.ToLower().StartsWith("file:"))
				{
					dialogP2P.showDIYWallpaperPanel(command.Substring(8, command.Length-8).Replace("/","\\").Replace("%20"," "));
					this.WindowState = FormWindowState.Minimized;
					dialogP2P.ShowDialog(this);
					this.WindowState = FormWindowState.Normal;
					this.Visible = true;
					notifyIcon1_Click(null, null);
					return;
				}
				else if(command.ToLower().EndsWith("bmp") ||command.ToLower().EndsWith("gif") ||command.ToLower().EndsWith("jpeg") ||command.ToLower().EndsWith("jpg") ||command.ToLower().EndsWith("png") ||command.ToLower().EndsWith("jpe") ||command.ToLower().EndsWith("tif"))
				{
					dialogP2P.showDIYWallpaperPanel(command);
					this.WindowState = FormWindowState.Minimized;
					dialogP2P.ShowDialog(this);
					this.WindowState = FormWindowState.Normal;
					this.Visible = true;
					notifyIcon1_Click(null, null);
					return;
				}
				else if(command.ToLower().EndsWith("mp3") ||command.ToLower().EndsWith("mid") ||command.ToLower().EndsWith("midi") ||command.ToLower().EndsWith("wav") ||command.ToLower().EndsWith("wma"))						
				{
					string[] files = new string[1];
					files[0] = command;

					if(this.melrerelMusicPlayerPanel1 == null) 
					{
						this.loadMP3Player();	
					}

					this.melrerelMusicPlayerPanel1.dragAndDrop(files);

					this.showMP3Panel();
					return;
				}
				else if(command.ToLower().EndsWith("txt"))
				{
					// Unlike openDIY, the path itself is handed to the SMS panel here, not the
					// file's text.
					dialogP2P.showDIYSMSPanel(command);
					this.WindowState = FormWindowState.Minimized;
					dialogP2P.ShowDialog(this);
					this.WindowState = FormWindowState.Normal;
					this.Visible = true;
					notifyIcon1_Click(null, null);
				}
				else if(command.ToLower().EndsWith("m3u"))
				{
					if(this.melrerelMusicPlayerPanel1 == null) 
					{
						this.loadMP3Player();	
					}

					// Playlists take their own player method, not dragAndDrop. The drop route in
					// openDIY sends .m3u files through dragAndDrop instead.
					this.melrerelMusicPlayerPanel1.rightClickM3UFile(command);

					this.showMP3Panel();
					return;
				}
			}
		}

		private void autoLoginPictureBox_Click(object sender, System.EventArgs e)
		{
			this.autoLoginCheckBox.Checked = !this.autoLoginCheckBox.Checked;
		}

		/// <summary>
		/// Enters without logging in: Global login state is cleared and disableFeatures restricts
		/// the home screen. The two connect indicators are hidden after the refresh.
		/// </summary>
		private void directEnterCoolButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.loginPanel.Visible = false;
				Global.mobileNo = null;
				Global.isLogin = false;
				this.showHomeScreen();
				this.disableFeatures();
				this.Refresh();
				this.connectingPictureBox.Visible = false;
				this.connectPictureBox.Visible = false;
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("directEnterCoolButton_Click: " + ex.ToString());
				}
			}
		}

	
		
		[STAThread]
		static public int Main(string[] args)
		{
			string fileName = "";

			try
			{
				// Spaces, slashes and colons in the current date-time text are replaced by
				// underscores. The exact format follows the system culture.
				Global.RunningDate = System.DateTime.Now.ToString().Replace(" ","_").Replace("/","_").Replace(":","_");

				// Single instance: a second launch passes its first argument, or null, to the
				// running instance and exits with code 0, so it never reaches the return below.
				if(ProcessUtils.ThisProcessIsAlreadyRunning( Application.ProductName )) 
				{ 
				// This nested if is indented one level less than its block, but it still belongs
				// to the already-running branch.
				if(args.Length == 0)
				{
					ProcessUtils.SetFocusToPreviousInstance("CoOL!", null);
				}
				else
				{
					ProcessUtils.SetFocusToPreviousInstance("CoOL!",args[0]);
				}
					System.Environment.Exit(0);
				} 
				else 
				{ 
					if(args.Length == 0)
					{
						try
						{
							// Only this no-argument launch has its own try/catch. Exceptions from
							// the other launches reach the outer catch instead.
							Application.Run(new MainForm());
						}
						catch(System.Exception ex)
						{
							if(Global.Debug>0)
							{
								MessageBox.Show("Main: " + ex.ToString());
							}
						}
					}
					else if(args[0].ToLower().EndsWith("debug"))
					{
						Global.DebugMode = true;
						Application.Run(new MainForm());
					}
					else if(args[0].ToLower().StartsWith("http:"))
					{
						// A URL argument is downloaded first. If the download fails, no form is
						// run and Main returns.
						if(MainForm.downloadFile(args[0], ref fileName))
						{
							Application.Run(new MainForm(fileName));
						}
					}
					else if(args[0].ToLower().StartsWith("file:"))
					{
						Application.Run(new MainForm(args[0].Substring(8, args[0].Length-8).Replace("/","\\").Replace("%20"," ")));
					}
					else
					{
						Application.Run(new MainForm(args[0]));
					}
				}
             
				AppDomain currentDomain = AppDomain.CurrentDomain;
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					System.Windows.Forms.MessageBox.Show("Main2: " + ex.ToString());
				}
			}
			// 1 is returned whenever Main returns. The path that exits early ends the process with
			// code 0 first.
			return 1;
		}
		/// <summary>
		/// Shows the full text of the unhandled exception. Like the handler below, it takes effect
		/// only if it is subscribed to an AppDomain event.
		/// </summary>
		private void UnhandledExceptions(object sender, UnhandledExceptionEventArgs args)
		{
			Exception e = (Exception) args.ExceptionObject;
			MessageBox.Show(e.ToString());
		}
		
		protected void DomainUnloadHandler(Object sender, EventArgs e) 
		{
			MessageBox.Show("Program closing");
		}
		

		
		/// <summary>
		/// Downloads into StartupPath\tempimage, creating the folder if needed, and names the file
		/// after the URL's last '/' segment. For a URL ending in "/pics/a.jpg" the file is
		/// "&lt;startup&gt;\tempimage\a.jpg". Returns false on any exception, including a rejected
		/// name.
		/// </summary>
		public static bool downloadFile(String URL, ref String fileName)
		{
			bool result = true;
			using (WebClient Client = new WebClient ())
			{
				try
				{
					String[] tempPath = URL.Split('/');
					if (!System.IO.Directory.Exists(Application.StartupPath + @"\tempimage"))
					{
						System.IO.Directory.CreateDirectory(Application.StartupPath + @"\tempimage");
					}
					String baseDir = System.IO.Path.GetFullPath(Application.StartupPath + @"\tempimage");
					String name = System.IO.Path.GetFileName(tempPath[tempPath.Length-1]);
					// fileName is set before validation and download, so a caller can receive a
					// path even when the method returns false.
					fileName = Application.StartupPath + @"\tempimage\" + name;
					String fullName = System.IO.Path.GetFullPath(fileName);
					// An empty last segment, as with a URL ending in '/', is rejected. So is any
					// name whose full path would leave tempimage. The separator appended to
					// baseDir keeps a sibling folder such as "tempimage2" from passing the prefix
					// test.
					if (name.Length == 0 || !fullName.StartsWith(baseDir.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
					{
						throw new ArgumentException("Invalid file name in URL: " + URL);
					}
					Client.UseDefaultCredentials = false;
					Client.DownloadFile(URL, fileName);
				}
				catch (Exception ex)
				{
					if(Global.Debug>0)
					{
						System.Windows.Forms.MessageBox.Show("downloadFile: " + ex.ToString());
					}
					result = false;
				}
			}
			return result;
		}
		
		/// <summary>
		/// Each tick makes one login attempt with the text-box values. The timer keeps firing only
		/// while the result is UNABLETOCONNECTCOOLSERVER; every other result stops it.
		/// </summary>
		private void loginRetryTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// The interval is reset to the retry delay on each tick, so only the first tick
				// can follow whatever interval the timer started with.
				this.loginRetryTimer.Interval = Global.Delay_LoginRetry;
				if(Global.Debug>2)
				{
					MessageBox.Show("loginRetryTimer_Tick: now tries to login for " + this.mobileTextBox.Text + ", " + this.loginRetryTimer.ToString());
				}
				connectPictureBox.Visible = true;
				connectingPictureBox.Visible = true;

				// A mobile number that fails this check stops retries and puts focus back on the
				// number box, without contacting the server.
				if(!Global.verifyMobileNoInput(this.mobileTextBox.Text, 0)) 
				{
					this.stopLoginRetryTimer();

					MobileNumberInCorrectDialogDialog dialogP2P = new MobileNumberInCorrectDialogDialog();
					dialogP2P.ShowDialog(this);

					this.ActiveControl = this.mobileTextBox;
					return;
				}

				setEnvironment(mobileTextBox.Text, passwordTextBox.Text);

				int result = this.coolProtocol.login(mobileTextBox.Text, passwordTextBox.Text);

				if(result != (int)CooLProtocol1.LoginConst.UNABLETOCONNECTCOOLSERVER)
				{
					this.stopLoginRetryTimer();
				}

				// Any non-negative result closes the "cannot connect" box that an earlier tick may
				// have opened.
				if(result >= 0)
				{
					if(this.cannotConnectToServerDialog != null)
					{
						this.cannotConnectToServerDialog.Dispose();
					}
				}

				switch(result)
				{
					case (int)CooLProtocol1.LoginConst.POPSERVERLOSES:
						stopLoginRetryTimer();

						System.Windows.Forms.MessageBox.Show(Global.Text_E0023, Global.Text_CoOL, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						break;
					case (int)CooLProtocol1.LoginConst.LOGINOK:
						// With auto-login ticked, the encrypted mobile number and password are
						// written as two lines. Unticked, any stored file is deleted, so the file
						// only exists after a login with the box ticked.
						if(this.autoLoginCheckBox.Checked)
						{
							using(StreamWriter sw = new StreamWriter(Global.File_AutoLogin))
							{
								sw.WriteLine(Common.Encrypt(mobileTextBox.Text, Global.encryptionPasswordPrefix));
								sw.WriteLine(Common.Encrypt(passwordTextBox.Text, Global.encryptionPasswordPrefix));
								if(Global.Debug>1)
								{
									MessageBox.Show(Global.File_AutoLogin + " updated.");
								}
							}
						}
						else
						{
							File.Delete(Global.File_AutoLogin);
						}

						// loginMode 1 is what lets synAddressBook rebuild the IM tree after sync.
						this.loginMode = 1;

						// If Global.mobileNo holds a valid registered number after the login call,
						// it replaces the typed text before afterSuccessfulLogin receives it.
						if(Global.verifyRegisterMobileNoInput(Global.mobileNo))
						{
							mobileTextBox.Text = Global.mobileNo;
						}

						this.afterSuccessfulLogin(mobileTextBox.Text, passwordTextBox.Text);

						this.mobileTextBox.Text = "";
						this.passwordTextBox.Text = "";
						break;

					case (int)CooLProtocol1.LoginConst.WRONGPASSWORD:
						connectPictureBox.Visible = false;
						connectingPictureBox.Visible = false;

						WrongPasswordWithRegisterDialog registerRequestDialog = new WrongPasswordWithRegisterDialog();
						registerRequestDialog.ShowDialog(this);
						if(registerRequestDialog.isReg)
						{
							// The user can choose to register from the wrong-password dialog. The
							// password box is cleared either way.
							this.regisCoolButton_Click(null, null);
						}
						this.passwordTextBox.Text = String.Empty;

						break;
					// Global.loginTriedOnce makes the authentication dialog appear only on the
					// first ignored login. Later ticks with this result do nothing here.
					case (int)CooLProtocol1.LoginConst.LOGINIGNORE:
						if(Global.loginTriedOnce)
						{
							break;
						}
						Global.loginTriedOnce = true;

						Global.mobileNo = this.mobileTextBox.Text;
						// The credentials are stored in Global before the authentication dialog
						// opens, so the dialog has them for the number it was given.
						Global.password = this.passwordTextBox.Text;
						
						AuthenticationDialog authDialog = new AuthenticationDialog(Global.mobileNo);
						authDialog.ShowDialog(this);
						if(!authDialog.authSuccess)
						{
							break;
						}

						this.afterSuccessfulLogin(mobileTextBox.Text, passwordTextBox.Text);

						this.mobileTextBox.Text = "";
						this.passwordTextBox.Text = "";
						break;
					case (int)CooLProtocol1.LoginConst.UNABLETOCONNECTCOOLSERVER:
						if(Global.loginTriedOnce)
						{
							break;
						}
						Global.loginTriedOnce = true;
						// Only the first failure arms the retry timer and creates the dialog.
						// Later failures reach break, but the timer stays enabled because the stop
						// above is skipped for this result.
						this.loginRetryTimer.Enabled = true;

						this.cannotConnectToServerDialog = new CannotConnectToServerDialog();
						// Shown once this tick has returned: Mono fires no tick of a timer whose tick is still
						// running, and the later ticks retry and close the box on success.
						this.BeginInvoke(new MethodInvoker(delegate { this.cannotConnectToServerDialog.ShowDialog(this); }));

						break;
					case (int)CooLProtocol1.LoginConst.ACCOUNTDISABLE:
						stopLoginRetryTimer();

						AccountDisableDialog dialogP2P = new AccountDisableDialog();
						dialogP2P.ShowDialog(this);
						
						break;
					default:
						break;
				}
				this.ActiveControl = this.mobileTextBox;
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("loginRetryTimer_Tick: " + ex.ToString());
				}
			}
		}
		
		/// <summary>
		/// Watchdog for the IM socket. It does nothing while logged out or before a socket exists.
		/// </summary>
		private void checkIMConnectedTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(!Global.isLogin || Global.ccp == null || Global.ccp.socket == null)
				{
					return;
				}

				// IMPacketLoss goes up by one on every tick. Starting from 0, ticks give 1, then
				// 2, and the third tick sees 2 > 1 and reconnects, unless other code lowers the
				// counter between ticks. A closed socket triggers a reconnect straight away.
				if(!Global.ccp.socket.Connected || Global.IMPacketLoss > 1)
				{
					// The timer is stopped around the reconnect and started again after it, so the
					// next check comes one full interval later.
					checkIMConnectedTimer.Stop();
	
					Global.IMPacketLoss = 0;

					if(Global.Debug>0)
					{
						MessageBox.Show("IM packet lost and will be reconnected.");
					}
					
					// The old IM thread is aborted only if it is Running; a thread in any other
					// state is left as it is before connectIM.
					if(Global.IMThread.ThreadState == System.Threading.ThreadState.Running)
					{
						Global.IMThread.Abort();
					}
					
					connectIM();

					Global.imAdmin.popIMWindow(null, null, null, false);
					

					checkIMConnectedTimer.Start();
				}
				// This also runs right after a reconnect, so the counter goes from the reset 0 to
				// 1.
				Global.IMPacketLoss++;
			}
			catch (System.Exception ex) 
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("checkIMConnectedTimer_Tick: " + ex.ToString());
				}
			}
		}
		
		
		/// <summary>
		/// Two-way address-book sync by timestamp. The first line of each decrypted UTF-8 file is
		/// its last-change time; the newer copy wins, and a tie goes to the server copy.
		/// </summary>
		public void synAddressBook(String mobileNo)
		{
			try
			{
				String local = Application.StartupPath + "\\user\\" + mobileNo;
				String server = String.Empty;
				String strLocalTime;
				String strServerTime = null;
				// Year 1000 stands for "no timestamp", so a side that is missing or unreadable
				// always counts as older than the other.
				DateTime localTime = new System.DateTime(1000, 1, 1, 23, 59, 59);
				DateTime serverTime = new System.DateTime(1000, 1, 1, 23, 59, 59);
				strLocalTime = null;

				if(File.Exists(local))
				{
					try
					{
						byte[] array = Common.DecryptFileBytes(local, Global.encryptionPassword);
						if(array == null)
						{
							if(Global.Debug>0)
							{
								MessageBox.Show(local + " " + Global.Text_IsEmpty);
							}
						}
						else
						{
							StringReader sr = new StringReader(System.Text.Encoding.UTF8.GetString(array));
							strLocalTime = sr.ReadLine();
							sr.Close();
							if(strLocalTime != null)
							{
								try
								{
									// If this parse fails, strLocalTime is set back to null and
									// localTime keeps the year-1000 default.
									localTime = DateTime.Parse(strLocalTime);
								}
								catch(System.Exception ex2) 
								{
									strLocalTime = null;
									if(Global.Debug>0)
									{
										MessageBox.Show("synAddressBook2: " + "strLocalTime["+strLocalTime+"]" + "\n" + ex2.ToString());
									}
								}
							}
						}
					}
					catch(System.Exception ex3) 
					{
						if(Global.Debug>0)
						{
							MessageBox.Show("synAddressBook3: " + ex3.ToString());
						}
					}
				}
				{
					DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "\\temp");
					if(!di.Exists)
					{
						di.Create();
					}

					// The download is named after Global.mobileNo, not after the mobileNo
					// parameter that names the local file.
					server = Application.StartupPath + "\\temp\\" + Global.mobileNo;

					bool result = Global.ccp2.downloadAddressBook(server);

					if(result && File.Exists(server))
					{
						try
						{
							byte[] array2 = Common.DecryptFileBytes(server, Global.encryptionPassword);
							if(array2 != null)
							{
								StringReader sr = new StringReader(System.Text.Encoding.UTF8.GetString(array2));
								strServerTime = sr.ReadLine();
								sr.Close();
							}
							if(strServerTime != null)
							{
								try
								{
									serverTime = DateTime.Parse(strServerTime);
								}
								catch(System.Exception ex5) 
								{
									strServerTime = null;
									if(Global.Debug>0)
									{
										MessageBox.Show("synAddressBook5: " + "strServerTime["+strServerTime+"]" + "\n" + ex5.ToString());
									}
								}
							}


						}
						catch (System.Exception ex6)
						{
							if(Global.Debug>0)
							{
								MessageBox.Show("synAddressBook6: " + ex6.ToString());
							}
						}
					}

					// Nothing is synced unless at least one side produced a timestamp string.
					// Example: local missing, server timestamped, so localTime stays year 1000,
					// the server wins, and its file is moved over the local path.
					if(strLocalTime != null  || strServerTime != null ) 
					{
						if(localTime > serverTime)
						{
							// Only the local copy is newer: for example, a local timestamp with no
							// server file gives localTime greater than the year-1000 serverTime,
							// and the local book is uploaded.
							Global.ccp2.uploadAddressBook(mobileNo);
						}
						else if(localTime <= serverTime)
						{
							// The local file is deleted first, so the Move below can take its
							// name.
							File.Delete(local);
							File.Move(server, local);
						}
					}

					// The IM tree is rebuilt only after a normal login and when the "MainScreen"
					// setting is "2".
					if(this.loginMode == 1 && Global.ini.IniReadValue("CoOL!", "MainScreen") == "2")
					{
						Global.UsersPanel.initIMTreeView(true, true, true);
					}

					// The address book file is loaded into memory only when the in-memory list is
					// empty, so data loaded earlier is not loaded twice.
					if(AddrBookGlobal.addrBookDataList.Count < 1)
					{
						AddrBookDataManager myLocalAddrBookDataManager = new AddrBookDataManager();
						myLocalAddrBookDataManager.loadAddressBookFile();
					}
				}
			}
			catch(System.Exception ex7)
			{
				if(Global.Debug>0)
				{
					MessageBox.Show("synAddressBook7: " + ex7.ToString());
				}
			}
		}
	}
}
