/*
 * Exercises the settings dialog and the about box against a GatewayProcess, checking that choices
 * reach the shared ini file, the Global fields and the gateway account, and are read back when the
 * dialog opens again. Because the ini file and Global fields are shared across tests, keepingIni
 * saves the touched keys before a test and writes them back afterwards. The idle and logout
 * seconds are also reset by hand to their starting values, 600 and 0. The password test checks the
 * dialog's refusals before an accepted change, then checks which password the protocol's login
 * takes.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using LormeVik.Setting;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The settings dialog and the about box, against the gateway.
	/// </summary>
	public class SettingTests
	{
		/// <summary>
		/// Each entry is "section|key", split at the bar to read and write the ini.
		/// </summary>
		static string[] keys = { "CoOL!|Tray", "CoOL!|MainScreen", "mp3player|playlistLocation", "mp3player|IntelligentLoad" };

		/// <summary>Runs the test and puts the shared ini keys back as they were.</summary>
		static void keepingIni(Action test)
		{
			Hashtable saved = new Hashtable();
			foreach (string key in keys)
				saved[key] = Global.ini.IniReadValue(key.Split('|')[0], key.Split('|')[1]);
			try
			{
				test();
			}
			finally
			{
				foreach (string key in keys)
					Global.ini.IniWriteValue(key.Split('|')[0], key.Split('|')[1], (string)saved[key]);
				// Auto search is also reset, since the music test changes it.
				Global.MP3AutoSearch = -1;
			}
		}

		static object control(Form dialog, string name)
		{
			return Ui.Get(dialog, name);
		}

		[Fact]
		public void BasicSettingsAreKeptInTheIniAndOnTheGatewayAndReadBack()
		{
			keepingIni(delegate
			{
				using (GatewayProcess gateway = new GatewayProcess())
				{
					gateway.LogIn("91231301");
					using (SettingDialog dialog = new SettingDialog())
					{
						dialog.Show();
						// The dialog opens with 10 minutes idle, matching the 600 seconds the
						// tests restore.
						Assert.Equal(10m, ((NumericUpDown)control(dialog, "idleNumericUpDown")).Value);
						((CheckBox)control(dialog, "trayCheckBox")).Checked = true;
						((RadioButton)control(dialog, "imRadioButton")).Checked = true;
						((NumericUpDown)control(dialog, "idleNumericUpDown")).Value = 5;
						((NumericUpDown)control(dialog, "logoutNumericUpDown")).Value = 30;
						((Button)control(dialog, "okButton")).PerformClick();
					}
					// The tray box stores "1" and the IM radio button stores "2" as MainScreen.
					Assert.Equal("1", Global.ini.IniReadValue("CoOL!", "Tray"));
					Assert.Equal("2", Global.ini.IniReadValue("CoOL!", "MainScreen"));
					// The minutes become seconds: a logout of 30 gives 1800.
					Assert.Equal(1800u, Global.logoutSecond);
					Global.idleSecond = 600;
					Global.logoutSecond = 0;
					// The settings go out with no reply to wait for.
					for (int i = 0; i < 50 && gateway.Account("91231301", "setting") != "300,1800"; i++)
						System.Threading.Thread.Sleep(100);
					Assert.Equal("300,1800", gateway.Account("91231301", "setting"));

					// Without Show, building the dialog alone reads the stored values back into
					// the controls.
					using (SettingDialog dialog = new SettingDialog())
					{
						Assert.True(((CheckBox)control(dialog, "trayCheckBox")).Checked);
						Assert.True(((RadioButton)control(dialog, "imRadioButton")).Checked);
						Assert.Equal(5m, ((NumericUpDown)control(dialog, "idleNumericUpDown")).Value);
						Assert.Equal(30m, ((NumericUpDown)control(dialog, "logoutNumericUpDown")).Value);
					}
					// Reading back sets idleSecond to 300 again, so it is reset once more.
					Assert.Equal(300u, Global.idleSecond);
					Global.idleSecond = 600;
					Global.logoutSecond = 0;
				}
			});
		}

		[Fact]
		public void PasswordChangeNeedsTheSamePasswordTwiceAndFiveCharactersThenTheNextLoginNeedsIt()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91231302");
				using (SettingDialog dialog = new SettingDialog())
				{
					dialog.Show();
					TextBox first = (TextBox)control(dialog, "newPasswordTextBox");
					TextBox second = (TextBox)control(dialog, "confirmPasswordTextBox");
					Button change = (Button)control(dialog, "changePasswordButton");
					first.Text = "new12";
					second.Text = "new13";
					// Different entries show WrongAuthenticationCodeDialog and clear the confirm
					// box.
					Assert.Equal(new object[] { "WrongAuthenticationCodeDialog" }, Ui.Dialogs(delegate { change.PerformClick(); }).ToArray());
					Assert.Equal("", second.Text);
					first.Text = second.Text = "new1";
					// Four characters are refused with PasswordTooShortDialog, and the gateway
					// still holds "secret", the password the account was registered with.
					Assert.Equal(new object[] { "PasswordTooShortDialog" }, Ui.Dialogs(delegate { change.PerformClick(); }).ToArray());
					Assert.Equal("secret", gateway.Account("91231302", "password"));

					first.Text = second.Text = "new123";
					Ui.Dialogs(delegate { change.PerformClick(); });
					// The accepted change reaches both the gateway and Global.password.
					Assert.Equal("new123", gateway.Account("91231302", "password"));
					Assert.Equal("new123", Global.password);
				}
				// After the change only the new password logs in.
				Assert.NotEqual((int)CooLProtocol1.LoginConst.LOGINOK, new CooLProtocol1().login("91231302", "secret"));
				Assert.Equal((int)CooLProtocol1.LoginConst.LOGINOK, new CooLProtocol1().login("91231302", "new123"));
			}
		}

		[Fact]
		public void MusicSettingsFromTheMenuChangeThePlayersPlaylistFolderAndAutoSearch()
		{
			keepingIni(delegate
			{
				string folder = Path.Combine(Path.GetTempPath(), "setting-playlists");
				Directory.CreateDirectory(folder);
				using (GatewayProcess gateway = new GatewayProcess())
				using (MainForm.MainForm form = Ui.MainWindow())
				{
					gateway.LogIn("91231303");
					// Auto search is turned on before the player loads, so the test can see it
					// switched off.
					Global.ini.IniWriteValue("mp3player", "IntelligentLoad", "1");
					Ui.Call(form, "loadMP3Player");
					MelrerelMusicPlayerPanel player = form.melrerelMusicPlayerPanel1;
					bool musicPage = false;
					ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "menuItemMusicPlayerSetting_Click", null, EventArgs.Empty); }, delegate(Form dialog)
					{
						// Opened from the music menu item, the dialog shows its music page, not
						// the basic one.
						musicPage = ((Panel)control(dialog, "mp3Panel")).Visible && !((Panel)control(dialog, "basicPanel")).Visible;
						((TextBox)control(dialog, "playlistTextBox")).Text = folder;
						((CheckBox)control(dialog, "autoSearchCheckBox")).Checked = false;
						((Button)control(dialog, "okButton")).PerformClick();
					});
					Assert.Equal(new object[] { "SettingDialog" }, seen.ToArray());
					Assert.True(musicPage);
					Assert.Equal(folder, player.getPlayListLocation());
					Assert.Equal("0", Global.ini.IniReadValue("mp3player", "IntelligentLoad"));
					// Auto search now reports false and Global.MP3AutoSearch is 0; keepingIni puts
					// it back to -1.
					Assert.False(player.MusicAutoSearch(folder, false));
					Assert.Equal(0, Global.MP3AutoSearch);
				}
			});
		}

		[Fact]
		public void AboutBoxShowsTheProgramsNameAndVersion()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				string text = null;
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "menuItemAbout_Click", null, EventArgs.Empty); }, delegate(Form dialog)
				{
					text = ((Label)control(dialog, "nameLabel")).Text;
					dialog.Close();
				});
				Assert.Equal(new object[] { "AboutBoxDialog" }, seen.ToArray());
				// The label joins the program name and Application.ProductVersion with one space.
				Assert.Equal(Global.Text_CoOL + " " + Application.ProductVersion, text);
			}
		}
	}
}
