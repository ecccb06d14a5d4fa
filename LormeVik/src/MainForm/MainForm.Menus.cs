/*
 * Runs the main window's top menu bar and the commands behind its context menus. The Setting and
 * Help buttons open their menu below the button and close it again on a second click. While a menu
 * is open, a global mouse hook records the cursor position and a timer checks it against the four
 * top buttons, sending Escape when the cursor reaches a different button. mainMenuClicked and
 * mainMenuHover share one numbering: 0 for none, then 1 to 4 for Basic, Service, Setting and Help.
 * Most menu items forward to toolbar handlers with null arguments or open the DIY dialog with a
 * chosen state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Management;
using System.IO;


using Hook;
using LormeVik.Library;
using LormeVik.Library.CoolButton;

namespace LormeVik.MainForm
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region topMenu
		private void btnSetting_Click(object sender, System.EventArgs e)
		{
			// A null sender skips the toggle, so a call from code always opens the menu. A second
			// real click while Setting (3) is open closes it instead.
			if (sender != null && this.mainMenuClicked == 3)
			{
				this.mainMenuClicked = 0;
				// Escape dismisses the context menu that is currently open. The hook is stopped
				// because nothing is left to track.
				SendKeys.Send("{ESC}");
				this.actHook.Stop();
			}
			else 
			{
				this.mainMenuClicked = 3;
				this.btnSetting.mainPictureBox.Image = this.btnSetting.MouseDownImage;
				// The hook feeds globalMouseX/Y and the timer reads them. Both must run while the
				// menu is open, or hideMenuTimer_Tick would compare a stale position.
				this.actHook.Start();
				this.hideMenuTimer.Start();
				// Shown at the button's left edge and bottom, so the menu drops straight down from
				// the button.
				contextMenuSetting.Show(this, new Point(btnSetting.Location.X, btnSetting.Bottom));
				popContextMenu();
			}
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			// Same toggle as btnSetting_Click, with 4 marking the Help menu.
			if (sender != null && this.mainMenuClicked == 4)
			{
				this.mainMenuClicked = 0;
				this.actHook.Stop();
				SendKeys.Send("{ESC}");
			}
			else
			{
				this.mainMenuClicked = 4;
				this.btnHelp.mainPictureBox.Image = this.btnHelp.MouseDownImage;
				this.actHook.Start();
				this.hideMenuTimer.Start();
				contextMenuHelp.Show(this, new Point(btnHelp.Location.X, btnHelp.Bottom));
				popContextMenu();
			}
		}
		#endregion
		#region context menu for file
		private void menuItemIM_Click(object sender, EventArgs e)
		{
			IMCoolButton_Click(null, null);
		}
		private void menuItemMusicPlayer_Click(object sender, EventArgs e)
		{
			this.mp3CoolButton_Click(null, null);
		}
		private void menuItemPhoneBook_Click(object sender, System.EventArgs e)
		{
			addressBookCoolButton_Click(null, null);
		}
		private void menuItemBillingHistory_Click(object sender, EventArgs e)
		{
			historyCoolButton_Click(null, null);
		}
		private void menuItemSchedule_Click(object sender, EventArgs e)
		{
			scheduleCoolButton_Click(null, null);
		}
		private void menuItemImageViewer_Click(object sender, EventArgs e)
		{
			try
			{
				LormeVik.ImageViewer.ImageViewer imageVewer = new LormeVik.ImageViewer.ImageViewer(string.Empty, string.Empty, false);
				// Setting TopMost and then clearing it after Show raises the new viewer above
				// other windows without keeping it pinned on top.
				imageVewer.TopMost = true;
				imageVewer.Show();
				imageVewer.TopMost = false;
			}
			catch 
			{
			}
		}
		private void menuItemLogout_Click(object sender, EventArgs e)
		{
			closeCoolButton_Click(null, null);
		}
		private void menuItemClose_Click(object sender, EventArgs e)
		{
			this.closeButton_Click(null, null);
		}
		private void menuItemSMS_Click(object sender, EventArgs e)
		{
			this.displayDIYDialog(Global.DIYDialogState.DIYSMS);
		}
		private void menuItemWallpaper_Click(object sender, EventArgs e)
		{
			this.displayDIYDialog(Global.DIYDialogState.DIYWallpaper);
		}
		private void menuItemRingTone_Click(object sender, EventArgs e)
		{
			this.displayDIYDialog(Global.DIYDialogState.DIYRingTone);
		}
		private void menuItemColorSMS_Click(object sender, EventArgs e)
		{
			this.displayDIYDialog(Global.DIYDialogState.ColorSMS);
		}
		private void menuItemVoice_Click(object sender, EventArgs e)
		{
			this.displayDIYDialog(Global.DIYDialogState.DIYVoiceRecord);
		}
		private void menuItemSendFile_Click(object sender, EventArgs e)
		{
			this.displayDIYDialog(Global.DIYDialogState.SendFile);
		}
		#endregion

		#region context menu for setting
		private void menuItemBasicSetting_Click(object sender, EventArgs e)
		{
			diyCoolButton_Click(null, null);
		}
		private void menuItemMusicPlayerSetting_Click(object sender, EventArgs e)
		{
			try
			{
				// A user who is not logged in gets the login panel and no dialog. A logged-in user
				// still needs coolProtocol.login() to succeed before the dialog opens.
				if (!Global.isLogin)
				{
					this.loginPanel.Visible = true;
				}
				else
				{
					if (this.coolProtocol.login())
					{
						LormeVik.Setting.SettingDialog settingDialog = new Setting.SettingDialog();
						// Invoking the dialog's toggle handler before ShowDialog makes it open on
						// its music player page.
						settingDialog.mp3CoolToggleButton_Click(null, null);
						settingDialog.ShowDialog(this);

						// The settings dialog may have changed Global.mobileNo. The field is
						// copied back only when it is non-empty, so an empty value leaves the text
						// box as it was.
						if (Global.mobileNo.Length > 0)
						{
							mobileTextBox.Text = Global.mobileNo;
						}
					}
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
				{
					// Errors are swallowed unless Global.Debug is above zero. Only then does a
					// message box show them.
					MessageBox.Show("diyCoolButton_Click: " + exp.ToString());
				}
			}
		}
		#endregion Setting
		#region context menu for help
		private void menuItemAbout_Click(object sender, EventArgs e)
		{
			AboutBox.AboutBoxDialog aboutBoxDialog = new LormeVik.AboutBox.AboutBoxDialog();
			aboutBoxDialog.ShowDialog(this);
		}
		private void menuItemCustomerService_Click(object sender, EventArgs e)
		{
			LormeVik.Library.Common.ProgramRun(Global.URL_accountFreezed);
		}
		private void menuItemUserManual_Click(object sender, EventArgs e)
		{
			LormeVik.Library.Common.ProgramRun(Global.URL_Helpmenu);
		}
		private void menuItemErrorReport_Click(object sender, EventArgs e)
		{
			LormeVik.Library.Common.ProgramRun(Global.URL_Bugreport);
		}
		#endregion help

		#region actHook
		/// <summary>
		/// To save each process info
		/// </summary>
		public class ProcessInfo
		{
			public string Name;
			public string CpuUsage;
			public int ID;
			public long OldCpuUsage; 
		}

		private delegate void delegateForDrop(string[] fileName);
		private delegate void delegateForWndProc(string fileName);

		/// <summary>
		/// e.X/e.Y come from the global hook and are screen coordinates, not form coordinates.
		/// </summary>
		private void actHook_OnMouseActivity(object sender, MouseEventArgs e)
		{
			this.globalMouseX = e.X;
			this.globalMouseY = e.Y;

			// Any button press, whether on a menu item or elsewhere, ends tracking and restores
			// the top button images.
			if (e.Button != MouseButtons.None)
			{
				this.actHook.Stop();
				this.hideMenuTimer.Stop();
				this.resetMainMenuImage();
			}
		}
	
		private void hideMenuTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				//locate the area
				Rectangle rectBasicMenu = new Rectangle(this.Left + btnBasic.Left, this.Top + btnBasic.Top, btnBasic.Width, btnBasic.Height);
				Rectangle rectServiceMenu = new Rectangle(this.Left + btnService.Left, this.Top + btnService.Top, btnService.Width, btnService.Height);
				Rectangle rectSettingMenu = new Rectangle(this.Left + btnSetting.Left, this.Top + btnSetting.Top, btnSetting.Width, btnSetting.Height);
				Rectangle rectHelpMenu = new Rectangle(this.Left + btnHelp.Left, this.Top + btnHelp.Top, btnHelp.Width, btnHelp.Height);
				Rectangle rectMouse = new Rectangle(this.globalMouseX, this.globalMouseY, 1, 1);

				//check
				this.mainMenuHover = 0;
				if (rectBasicMenu.IntersectsWith(rectMouse))
				{
					this.mainMenuHover = 1;
				}
				else if (rectServiceMenu.IntersectsWith(rectMouse))
				{
					this.mainMenuHover = 2;
				}
				else if (rectSettingMenu.IntersectsWith(rectMouse))
				{
					this.mainMenuHover = 3;
				}
				else if (rectHelpMenu.IntersectsWith(rectMouse))
				{
					this.mainMenuHover = 4;
				}

				// Example: Setting is open (clicked = 3) and the cursor moves onto Help (hover =
				// 4), so Escape closes the Setting menu. Hovering the open menu's own button (3)
				// or no button (0) sends nothing.
				if (this.mainMenuHover != this.mainMenuClicked && this.mainMenuHover != 0)
				{
					SendKeys.Send("{ESC}");
				}
			}
			catch (Exception exp)
			{
				// The timer is stopped on failure, so one exception does not repeat on every tick.
				this.hideMenuTimer.Stop();
				if (Global.Debug > 0)
				{
					MessageBox.Show("hideMenuTimer_Tick: " + exp.ToString());
				}
			}
		}

		#endregion

		#region Private functions
		/// <summary>
		/// display the select dialog box
		/// </summary>
		private void displayDIYDialog(Global.DIYDialogState state)
		{
			try
			{
				DIYDialog.DIYFormDialog diyDialog = new DIYDialog.DIYFormDialog(state);
				
				// The main window stays minimized while the modal DIY dialog is open. After the
				// dialog closes, it is restored, made visible and refreshed through the tray-icon
				// click handler.
				Global.mainform.WindowState = FormWindowState.Minimized;
				diyDialog.ShowDialog(this);
				Global.mainform.WindowState = FormWindowState.Normal;
				Global.mainform.Visible = true;
				Global.mainform.notifyIcon1_Click(null, null);
			}
			catch (Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("displayDIYDialog: " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// initialize the menu-item's text
		/// </summary>
		private void initializeMenuText()
		{
			try
			{
				//[context menu] File
				menuItemIM.Text = Global.ToolTips_IMCoolButton + "  (&1)";
				menuItemMusicPlayer.Text = Global.Text_MusicPlayer + "  (&2)";
				menuItemPhoneBook.Text = Global.Text_PhoneBook + "  (&P)";
				menuItemBillingHistory.Text = Global.ToolTips_historyCoolButton + "  (&B)";
				menuItemSchedule.Text = Global.Text_Schedule + "  (&S)";
				menuItemImageViewer.Text = Global.Text_ImageViewer + "  (&I)";
				menuItemLogout.Text = Global.ToolTips_logout + "  (&L)";
				// Close and User Manual get no access-key suffix.
				menuItemClose.Text = Global.Text_Close;
				
				//[conmtext menu] Service
				menuItemSMS.Text = Global.Text_SMS + "  (&S)";
				menuItemWallpaper.Text = Global.Text_Wallpaper + "  (&W)";
				menuItemRingTone.Text = Global.Text_RingTone + "  (&R)";
				menuItemColorSMS.Text = Global.Text_ColorSMS + "  (&C)";
				menuItemVoice.Text = Global.Text_Voice + "  (&V)";
				menuItemSendFile.Text = Global.Text_File + "  (&F)";

				//[context menu] Setting
				menuItemBasicSetting.Text = Global.Text_Basic + "  (&B)";
				menuItemMusicPlayerSetting.Text = Global.Text_MusicPlayer + "  (&M)";

				//[context menu] Help
				menuItemAbout.Text = Global.Text_About + "  (&A)";
				menuItemCustomerService.Text = Global.Text_CustomerService + "  (&C)";
				menuItemUserManual.Text = Global.Text_UserManual;
				menuItemErrorReport.Text = Global.Text_ErrorReport + "  (&R)";
			}
			catch { }
		}

		private void setTopMenuBarVisible(bool b)
		{
			// Visibility is set on the background picture box and all four buttons together, so
			// the bar never appears half shown.
			this.picBoxTopMenu.Visible = b;
			this.btnBasic.Visible = b;
			this.btnService.Visible = b;
			this.btnSetting.Visible = b;
			this.btnHelp.Visible = b;

			// BringToFront is called on the picture box first and then on each button. This leaves
			// the buttons stacked above the background image.
			this.picBoxTopMenu.BringToFront();
			this.btnBasic.BringToFront();
			this.btnService.BringToFront();
			this.btnSetting.BringToFront();
			this.btnHelp.BringToFront();
		}


		#endregion
	}
}
