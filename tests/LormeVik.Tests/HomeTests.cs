/*
 * Checks which screen the main window shows before and after a login, and what the home tiles do.
 * logIn registers a number, confirms it with the code the gateway holds for it, and then fires the
 * login retry timer's handler, so the login runs without any dialog. MainScreen is a shared ini
 * setting, so the test that changes it restores the old value.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LormeVik.ContentPanels.SMS;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The home screen of the main window and its tiles.
	/// </summary>
	public class HomeTests
	{
		/// <summary>Registers and confirms the number, then logs it in through the login panel.</summary>
		static void logIn(GatewayProcess gateway, MainForm.MainForm form, string mobile)
		{
			// registration returns 0 on success; the password is set globally first because auth
			// receives only the number and the code.
			Assert.Equal(0, new CooLProtocol1().registration(mobile, "secret1", "101", "2", "V3"));
			Global.password = "secret1";
			Assert.True(new CooLProtocol1().auth(mobile, gateway.Account(mobile, "code")));
			form.mobileTextBox.Text = mobile;
			form.passwordTextBox.Text = "secret1";
			// Cleared before the tick, and the login must raise no dialog at all.
			Global.loginTriedOnce = false;
			Assert.Empty(Ui.Dialogs(delegate { Ui.Call(form, "loginRetryTimer_Tick", null, EventArgs.Empty); }));
			Assert.True(Global.isLogin);
		}

		[Fact]
		public void HomeScreenShowsAfterLoginAndFromTheHomeButtonItsTilesOnlyWhenLoggedIn()
		{
			// With no address book of its own, the login fetches the server's instead of sending one.
			System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.Combine(Application.StartupPath, "user"), "91230901"));
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				// Entering without a login shows home with the SMS tile disabled.
				Ui.Call(form, "directEnterCoolButton_Click", null, EventArgs.Empty);
				HomePanel.HomePanel home = (HomePanel.HomePanel)Ui.Get(form, "homePanel1");
				Button sms = (Button)Ui.Get(home, "btnSMS");
				Assert.True(home.Visible);
				Assert.False(sms.Enabled);

				logIn(gateway, form, "91230901");
				Assert.True(home.Visible);
				Assert.True(sms.Enabled);

				home.Visible = false;
				form.homeCoolButton_Click(null, EventArgs.Empty);
				Assert.True(home.Visible);

				bool shown = false;
				// The SMS tile opens a modal DIYFormDialog; the handler records whether its
				// content panel holds a visible SMSContentPanel and then closes it.
				ArrayList seen = Ui.Dialogs(delegate { sms.PerformClick(); }, delegate(Form dialog)
				{
					foreach (Control page in ((Panel)Ui.Get(dialog, "contentPanel")).Controls)
						shown |= page is SMSContentPanel && page.Visible;
					dialog.Close();
				});
				Assert.Equal(new object[] { "DIYFormDialog" }, seen.ToArray());
				Assert.True(shown);
			}
		}

		[Fact]
		public void ContactListShowsAfterLoginWhenItIsTheMainScreen()
		{
			// Kept so the finally block puts the shared setting back whatever happens.
			string saved = Global.ini.IniReadValue("CoOL!", "MainScreen");
			Global.ini.IniWriteValue("CoOL!", "MainScreen", "2");
			try
			{
				using (GatewayProcess gateway = new GatewayProcess())
				using (MainForm.MainForm form = Ui.MainWindow())
				{
					form.Show();
					logIn(gateway, form, "91230902");
					// With MainScreen at "2", the login shows the contact list instead of home.
					Assert.True(((Control)Ui.Get(form, "usersPanel")).Visible);
					Assert.False(((Control)Ui.Get(form, "homePanel1")).Visible);
				}
			}
			finally
			{
				Global.ini.IniWriteValue("CoOL!", "MainScreen", saved);
			}
		}
	}
}
