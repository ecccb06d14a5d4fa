/*
 * Drives the main window's account flows end to end against a running GatewayProcess: registration
 * from the panel, login with the confirmation code, auto-login across two window instances, a
 * disabled account, a stopped gateway, and login over HTTP. The tests reach private handlers and
 * controls through Ui.Call, Ui.Get and Ui.Set. Ui.Dialogs returns the type names of the dialogs a
 * handler opened and can hand each one to an answer callback. Login state lives in static Global
 * fields (isLogin, password, loginTriedOnce, useHTTP), so each test resets what it changes. What
 * reached the server is read back per account with gateway.Account.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LormeVik.Tests
{
	public class AccountTests
	{
		/// <summary>
		/// Opens the registration panel first, then writes the same password into both password
		/// boxes so they match. The first test later finds these telco and handset picks stored on
		/// the gateway as 101 and E398.
		/// </summary>
		static void fillRegistration(MainForm.MainForm form, string mobile, string password)
		{
			Ui.Call(form, "regisCoolButton_Click", null, EventArgs.Empty);
			((TextBox)Ui.Get(form, "mobileNoTextBox")).Text = mobile;
			((TextBox)Ui.Get(form, "regPasswordTextBox1")).Text = password;
			((TextBox)Ui.Get(form, "regPasswordTextBox2")).Text = password;
			((ComboBox)Ui.Get(form, "telcoComboBox")).SelectedItem = Global.Telco_CSL;
			((ComboBox)Ui.Get(form, "comboBoxBandName")).SelectedItem = "Motorola";
			((ComboBox)Ui.Get(form, "comboBoxBandNo")).SelectedItem = "E398";
		}

		/// <summary>
		/// Starts a login attempt by calling the retry timer's tick handler directly, after logIn
		/// has filled the boxes, and returns the names of the dialogs the tick opened; no answer
		/// callback is passed here.
		/// </summary>
		static ArrayList tick(MainForm.MainForm form)
		{
			return Ui.Dialogs(delegate { Ui.Call(form, "loginRetryTimer_Tick", null, EventArgs.Empty); });
		}

		/// <summary>
		/// Same tick, but every dialog shown is passed to answer, which decides how it is
		/// dismissed.
		/// </summary>
		static ArrayList tick(MainForm.MainForm form, Ui.Answer answer)
		{
			return Ui.Dialogs(delegate { Ui.Call(form, "loginRetryTimer_Tick", null, EventArgs.Empty); }, answer);
		}

		/// <summary>
		/// Registers straight through CooLProtocol1 and confirms with the code the gateway stored
		/// for the number, so the account needs no confirmation dialog at login. auth receives only
		/// the number and code, and the password is set globally just before it.
		/// </summary>
		static void registerConfirmed(GatewayProcess gateway, string mobile, string password)
		{
			Assert.Equal(0, new CooLProtocol1().registration(mobile, password, "101", "2", "V3"));
			Global.password = password;
			Assert.True(new CooLProtocol1().auth(mobile, gateway.Account(mobile, "code")));
		}

		/// <summary>
		/// Clearing Global.loginTriedOnce keeps a previous attempt's flag from carrying into the
		/// next tick.
		/// </summary>
		static void logIn(MainForm.MainForm form, string mobile, string password)
		{
			form.mobileTextBox.Text = mobile;
			form.passwordTextBox.Text = password;
			Global.loginTriedOnce = false;
		}

		/// <summary>
		/// The login test calls this twice on the same dialog, first with a wrong code and then
		/// with the right one.
		/// </summary>
		static void confirm(Form dialog, string code)
		{
			((TextBox)Ui.Get(dialog, "authCodeTextBox")).Text = code;
			Ui.Call(dialog, "BtnConfrm_Click", null, EventArgs.Empty);
		}

		/// <summary>
		/// The second registration of the same number with another password must show
		/// UserExistDialog and leave the gateway's stored password unchanged.
		/// </summary>
		[Fact]
		public void RegistrationFromThePanelThenTheSameNumberAgain()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				fillRegistration(form, "91230001", "secret1");
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "registerCoolButton_Click", null, EventArgs.Empty); });
				Assert.Contains("RegistrationSuccessDialog", seen.ToArray());
				Assert.Equal("secret1", gateway.Account("91230001", "password"));
				Assert.Equal("101", gateway.Account("91230001", "telco"));
				Assert.Equal("E398", gateway.Account("91230001", "model"));

				fillRegistration(form, "91230001", "other12");
				seen = Ui.Dialogs(delegate { Ui.Call(form, "registerCoolButton_Click", null, EventArgs.Empty); });
				Assert.Contains("UserExistDialog", seen.ToArray());
				Assert.Equal("secret1", gateway.Account("91230001", "password"));
			}
		}

		/// <summary>
		/// A confirmed code login sets isLogin and the close button clears it; a wrong password
		/// then leads to the registration panel instead of a session.
		/// </summary>
		[Fact]
		public void LoginAsksForTheConfirmationCodeOnceThenWrongPasswordOffersRegistration()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				Assert.Equal(0, new CooLProtocol1().registration("91230002", "secret2", "101", "2", "V3"));
				string code = gateway.Account("91230002", "code");
				logIn(form, "91230002", "secret2");
				ArrayList seen = tick(form, delegate(Form dialog)
				{
					if (dialog.GetType().Name != "AuthenticationDialog")
					{
						dialog.Close();
						return;
					}
					// The wrong code is chosen to differ from the real one (111111 if the gateway
					// happened to issue 000000), so WrongAuthenticationCodeDialog is seen exactly
					// once before the right code succeeds.
					confirm(dialog, "000000" == code ? "111111" : "000000");
					confirm(dialog, code);
				});
				Assert.Equal(new object[] { "AuthenticationDialog", "WrongAuthenticationCodeDialog" }, seen.ToArray());
				Assert.True(Global.isLogin);
				// The gateway empties the stored code once it has been used.
				Assert.Equal("", gateway.Account("91230002", "code"));
				Ui.Call(form, "closeCoolButton_Click", null, EventArgs.Empty);
				Assert.False(Global.isLogin);

				logIn(form, "91230002", "wrong99");
				// Setting isReg on the wrong-password dialog before closing it counts as choosing
				// to register, after which the main window must show the registration panel and
				// stay logged out.
				seen = tick(form, delegate(Form dialog) { Ui.Set(dialog, "isReg", true); dialog.Close(); });
				Assert.Equal(new object[] { "WrongPasswordWithRegisterDialog" }, seen.ToArray());
				Assert.False(Global.isLogin);
				Assert.True(((Panel)Ui.Get(form, "registrationPanel")).Visible);
			}
		}

		/// <summary>
		/// The first window turns auto-login on and logs in. Disposing it must leave the auto-login
		/// file, so a second window built afterwards fills in the number and starts its retry timer
		/// on Show, then logs in with no dialog.
		/// </summary>
		[Fact]
		public void AutoLoginSignsInAtTheNextStartAndLogoutForgetsIt()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				registerConfirmed(gateway, "91230003", "secret3");
				using (MainForm.MainForm form = Ui.MainWindow())
				{
					logIn(form, "91230003", "secret3");
					Ui.Call(form, "autoLoginPictureBox_Click", null, EventArgs.Empty);
					Assert.Empty(tick(form));
					Assert.True(Global.isLogin);
					Assert.Equal("1", gateway.Account("91230003", "online"));
				}
				Assert.True(File.Exists(Global.File_AutoLogin));
				// Cleared by hand so that only the second window's automatic login can set it
				// again.
				Global.isLogin = false;

				using (MainForm.MainForm form = Ui.MainWindow())
				{
					Assert.Equal("91230003", form.mobileTextBox.Text);
					form.Show();
					Assert.True(form.loginRetryTimer.Enabled);
					Assert.Empty(tick(form));
					Assert.True(Global.isLogin);

					// Logging out must delete the auto-login file and return to the login panel.
					// The gateway's online flag is then polled for at most five seconds (50 × 100
					// ms).
					Ui.Call(form, "closeCoolButton_Click", null, EventArgs.Empty);
					Assert.False(Global.isLogin);
					Assert.False(File.Exists(Global.File_AutoLogin));
					Assert.True(((Panel)Ui.Get(form, "loginPanel")).Visible);
					// The logout goes out with no reply to wait for.
					for (int i = 0; i < 50 && gateway.Account("91230003", "online") != "0"; i++)
						System.Threading.Thread.Sleep(100);
					Assert.Equal("0", gateway.Account("91230003", "online"));
				}
			}
		}

		/// <summary>
		/// The account file in the gateway's data folder is edited directly to set disabled=1, so
		/// the next tick shows AccountDisableDialog. The flag is restored before the
		/// stopped-gateway half.
		/// </summary>
		[Fact]
		public void DisabledAccountAndAStoppedGatewayThatComesBackWhileTheCannotConnectBoxIsOpen()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				registerConfirmed(gateway, "91230004", "secret4");
				string file = Path.Combine(Path.Combine(gateway.Data, "accounts"), "91230004.txt");
				File.WriteAllText(file, File.ReadAllText(file).Replace("disabled=0", "disabled=1"));
				logIn(form, "91230004", "secret4");
				Assert.Equal(new object[] { "AccountDisableDialog" }, tick(form).ToArray());
				File.WriteAllText(file, File.ReadAllText(file).Replace("disabled=1", "disabled=0"));

				// With the gateway stopped, the login button's attempt fails; the answer callback
				// below keeps the resulting box instead of closing it.
				gateway.Stop();
				logIn(form, "91230004", "secret4");
				form.Show();
				Form box = null;
				using (Timer back = new Timer())
				{
					// The box is left open; the gateway comes back after one more failed retry (every 5 seconds).
					back.Interval = 7000;
					back.Tick += delegate { back.Stop(); gateway.Start(); };
					ArrayList seen = Ui.Dialogs(delegate
					{
						Ui.Call(form, "loginCoolButton_Click", null, EventArgs.Empty);
						// The click handler returns while the box stays open. This loop pumps
						// Windows messages every 50 ms for at most 30 seconds, so both the retry
						// timer and back can fire, until Global.isLogin turns true.
						for (DateTime until = DateTime.Now.AddSeconds(30); !Global.isLogin && DateTime.Now < until; System.Threading.Thread.Sleep(50))
							Application.DoEvents();
					}, delegate(Form dialog) { box = dialog; back.Start(); });
					Assert.Equal(new object[] { "CannotConnectToServerDialog" }, seen.ToArray());
				}
				// A successful retry must dispose the box by itself and stop the retry timer.
				Assert.True(Global.isLogin);
				Assert.True(box.IsDisposed);
				Assert.False(form.loginRetryTimer.Enabled);
				Ui.Call(form, "closeCoolButton_Click", null, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Over HTTP the first login of an unconfirmed account returns LOGINIGNORE. After auth with
		/// the gateway's code, the same credentials give LOGINOK and a wrong password gives
		/// WRONGPASSWORD. useHTTP is static, so the finally block puts it back for later tests.
		/// </summary>
		[Fact]
		public void LoginOverHttp()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				new CooLProtocol1().registration("91230005", "secret5", "101", "2", "V3");
				Global.useHTTP = true;
				try
				{
					Assert.Equal((int)CooLProtocol1.LoginConst.LOGINIGNORE, new CooLProtocol1().login("91230005", "secret5"));
					Global.password = "secret5";
					Assert.True(new CooLProtocol1().auth("91230005", gateway.Account("91230005", "code")));
					Assert.Equal((int)CooLProtocol1.LoginConst.LOGINOK, new CooLProtocol1().login("91230005", "secret5"));
					Assert.Equal((int)CooLProtocol1.LoginConst.WRONGPASSWORD, new CooLProtocol1().login("91230005", "secret6"));
				}
				finally
				{
					Global.useHTTP = false;
				}
			}
		}
	}
}
