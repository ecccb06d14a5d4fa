/*
 * Plays both sides of one shared pad inside a single process. actAs switches the static identity
 * and address book between two gateway accounts. One pad sends its text, and popIMWindow under the
 * other identity opens the friend's pad with that text. The reply then travels back the same way
 * and replaces the first pad's text.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.IM;
using LormeVik.UsersForm;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The CoOL!Pad shared between two accounts on the gateway.
	/// </summary>
	public class CoOLPadTests
	{
		/// <summary>
		/// Switching identity overwrites Global's number, password and login flag and replaces the
		/// book with one contact, the other account.
		/// </summary>
		static void actAs(string mobile, string contact, string nickname)
		{
			Global.mobileNo = mobile;
			Global.password = "secret";
			Global.isLogin = true;
			AddrBookGlobal.addrBookDataList = new SortedList();
			AddrBookGlobal.addrBookDataList.Add(contact, new AddrBookData("Friends", nickname, contact, "101", "2", "V3", 3, 0, 0, "", nickname, "", ""));
		}

		[Fact]
		public void PadWrittenAndSentOpensOnTheFriendsSideWithTheText()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				gateway.LogIn("91231201");
				gateway.LogIn("91231202");
				// A fresh UsersPanel is placed on the form before any pad is used.
				Ui.Set(form, "usersPanel", new UsersPanel());

				actAs("91231201", "91231202", "Ben");
				Global.coOLPadManager = new CoOLPadManager();
				CoOLPad pad = Global.coOLPadManager.getCoOLPadObject("91231202", "Ben");
				pad.Show();
				pad.Activate();
				((TextBox)Ui.Get(pad, "padBox")).Text = "Bring the café map\r\nand two tickets";
				Ui.Call(pad, "btnSend_Click", null, EventArgs.Empty);

				actAs("91231202", "91231201", "Ann");
				Global.imAdmin = new IMAdmin();
				Global.imAdmin.popIMWindow(null, null, null, false);
				// The incoming pad opens visible and flashing, and it is not registered among the
				// IM windows.
				CoOLPad friendPad = (CoOLPad)Global.coOLPadManager.CoOLPads["91231201"];
				Assert.NotNull(friendPad);
				Assert.True(friendPad.Visible);
				Assert.True(friendPad.flashWindowTimer.Enabled);
				Assert.Equal("Bring the café map\r\nand two tickets", ((TextBox)Ui.Get(friendPad, "padBox")).Text);
				Assert.False(Global.imAdmin.imForms.Contains("91231201"));

				// The reply reaches the first pad, still open and active.
				((TextBox)Ui.Get(friendPad, "padBox")).AppendText("\r\nSee you at 8");
				Ui.Call(friendPad, "btnSend_Click", null, EventArgs.Empty);
				actAs("91231201", "91231202", "Ben");
				// The first pad is made active again before its side's popIMWindow runs.
				pad.Activate();
				Global.imAdmin.popIMWindow(null, null, null, false);
				Assert.Equal("Bring the café map\r\nand two tickets\r\nSee you at 8", ((TextBox)Ui.Get(pad, "padBox")).Text);
				// Closing a pad removes it from the manager's CoOLPads.
				pad.Close();
				Assert.False(Global.coOLPadManager.CoOLPads.Contains("91231202"));
				friendPad.Close();
				Global.isLogin = false;
			}
		}
	}
}
