/*
 * Drives the main window through Ui helpers that invoke its private handlers by name, checking the
 * startup look, the saved position, the on-top toggle, the port dialog and the login checks.
 * Global statics and the Global.ini file outlive each window and test, so a value written by one
 * window is what the next one reads, and the order of steps inside each test matters.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.SetPortNumberForm;
using Xunit;

namespace LormeVik.Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowStartsBorderlessOnTheLoginPanel()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				Application.DoEvents();
				// Showing the window is enough to make it the one held in Global.mainform.
				Assert.Same(form, Global.mainform);
				Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
				Assert.Equal("CoOL!", form.Text);
				Assert.True(((Panel)Ui.Get(form, "loginPanel")).Visible);
				// A borderless window is given a Region, so its shape is not the plain rectangle.
				Assert.NotNull(form.Region);
			}
		}

		[Fact]
		public void WindowPositionIsRestoredAtTheNextStartWithinTheScreen()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Location = new Point(100, 120);
				// A left mouse-up on the window is what writes its position to the ini; the first
				// window is disposed before the second reads it back.
				Ui.Call(form, "MainForm_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			}
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				Assert.Equal(new Point(100, 120), form.Location);
			}
			// An X far off screen is clamped by restoreLocation to minus half the width, e.g. a
			// 300-wide form lands at -150, so half the window stays visible.
			Global.ini.IniWriteValue("Position", "MainFormX", "-5000");
			using (Form next = new Form())
			{
				MainForm.MainForm.restoreLocation(next, "MainFormX", "MainFormY");
				Assert.Equal(-next.Width / 2, next.Location.X);
			}
		}

		[Fact]
		public void TitleBarKeepsTheWindowOnTop()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				// Each click flips TopMost, so a second click returns it to false.
				Ui.Call(form, "topButton_Click", null, EventArgs.Empty);
				Assert.True(form.TopMost);
				Ui.Call(form, "topButton_Click", null, EventArgs.Empty);
				Assert.False(form.TopMost);
			}
		}

		/// <summary>
		/// Fills the dialog's port box and HTTP check box, then presses OK, which validates and
		/// saves.
		/// </summary>
		static void enterPort(Form dialog, string port, bool useHTTP)
		{
			((TextBox)Ui.Get(dialog, "textBoxPortNo")).Text = port;
			((CheckBox)Ui.Get(dialog, "checkBox1")).Checked = useHTTP;
			Ui.Call(dialog, "btnOK_Click", null, EventArgs.Empty);
		}

		[Fact]
		public void PortDialogOfTheLoginPanelSavesPortAndProxyAndFallsBackOutOfRange()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				// The first delegate opens the dialog, the second answers each dialog that
				// appears; the names of the dialogs seen are returned.
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "coolButtonSetPortNo_Click", null, EventArgs.Empty); },
					delegate(Form dialog) { enterPort(dialog, "8080", true); });
				Assert.Equal(new object[] { "SetPortNumberDialog" }, seen.ToArray());
				Assert.Equal("8080", Global.ini.IniReadValue("CoOL!", "port"));
				Assert.Equal("1", Global.ini.IniReadValue("CoOL!", "useHTTP"));
				Assert.Equal(8080, Global.port);
				// Raising Idle lets the main window enable itself again after the modal dialog.
				Application.RaiseIdle(EventArgs.Empty);
				Assert.True(form.Enabled);

				Ui.Dialogs(delegate { Ui.Call(form, "coolButtonSetPortNo_Click", null, EventArgs.Empty); },
					delegate(Form dialog) { enterPort(dialog, "99999", false); });
				Assert.Equal("80", Global.ini.IniReadValue("CoOL!", "port"));
				Assert.Equal("0", Global.ini.IniReadValue("CoOL!", "useHTTP"));
				Assert.False(Global.useHTTP);
			}
		}

		[Fact]
		public void LoginChecksTheNumberAndThePasswordBeforeTrying()
		{
			// Reset so a login left by an earlier test cannot skip the checks.
			Global.isLogin = false;
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				// Letters in the number are rejected before the password is looked at.
				form.mobileTextBox.Text = "12ab";
				form.passwordTextBox.Text = "secret1";
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "loginCoolButton_Click", null, EventArgs.Empty); });
				Assert.Equal(new object[] { "MobileNumberInCorrectDialogDialog" }, seen.ToArray());

				form.mobileTextBox.Text = "91234567";
				// Three characters is too short; the retry timer must stay off.
				form.passwordTextBox.Text = "abc";
				seen = Ui.Dialogs(delegate { Ui.Call(form, "loginCoolButton_Click", null, EventArgs.Empty); });
				Assert.Equal(new object[] { "PasswordTooShortDialog" }, seen.ToArray());
				Assert.False(form.loginRetryTimer.Enabled);

				form.passwordTextBox.Text = "secret1";
				// Valid input shows no dialog and starts the login attempt through the retry
				// timer, which is stopped so it cannot fire after the test.
				seen = Ui.Dialogs(delegate { Ui.Call(form, "loginCoolButton_Click", null, EventArgs.Empty); });
				Assert.Empty(seen);
				Assert.True(form.loginRetryTimer.Enabled);
				form.loginRetryTimer.Stop();
			}
		}
	}
}
