/*
 * Runs two or three accounts against one gateway: the account under test uses IMAdmin and its
 * windows, and the others are played by switching the static session with actAs and calling
 * CooLProtocol1 directly. Messages to an account are fetched when popIMWindow or getDualWayMessage
 * polls, and popIMWindow with all nulls opens one chat per sender. The history file is deleted
 * first, so older runs' messages stay out of the chat boxes. The presence test also drives the
 * main window's idle handling and checks the status the gateway stores.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.IM;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// Chat, presence and idle between two accounts on the gateway; the other account is driven by CooLProtocol1.
	/// </summary>
	public class ImTests
	{
		static void actAs(string mobile)
		{
			Global.mobileNo = mobile;
			Global.password = "secret";
			Global.isLogin = true;
		}

		/// <summary>
		/// Replaces the whole address book with one contact, always named Ann whatever the number.
		/// </summary>
		static void book(string contact)
		{
			AddrBookGlobal.addrBookDataList = new SortedList();
			AddrBookGlobal.addrBookDataList.Add(contact, new AddrBookData("Friends", "Ann", contact, "101", "2", "V3", 3, 0, 1, "", "Ann", "", ""));
		}

		[Fact]
		public void ChatMessageReachesTheOtherAccountAndItsReplyOpensTheChatReadable()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91231001");
				gateway.LogIn("91231002");
				actAs("91231001");
				book("91231002");
				Global.imAdmin = new IMAdmin();
				File.Delete(Global.imAdmin.mesgFile);
				Global.imAdmin.popIMWindow("91231002", null, null, true);
				IMChat chat = (IMChat)Global.imAdmin.imForms["91231002"];
				chat.sendBox.Text = "See you at 8";
				Ui.Call(chat, "btnSend_Click", null, EventArgs.Empty);
				Assert.Contains("See you at 8", chat.chatBox.Text);
				// Sending empties the input box and echoes the text into the chat.
				Assert.Equal("", chat.sendBox.Text);
				chat.Close();

				actAs("91231002");
				byte[] payload = new CooLProtocol1().getDualWayMessage();
				// The payload starts with the sender's number and a comma as single-byte text;
				// iso-8859-1 keeps one char per byte, so IndexOf('\n') is also the byte offset of
				// the body.
				string record = Encoding.GetEncoding("iso-8859-1").GetString(payload);
				Assert.StartsWith("91231001,", record);
				// The body is UTF-16: 24 bytes are 12 chars, exactly "See you at 8".
				Assert.Contains("See you at 8", Encoding.Unicode.GetString(payload, record.IndexOf('\n') + 1, 24));
				Assert.Contains("M0001", new CooLProtocol1().sendIM("91231001", "好的, 8點見"));

				actAs("91231001");
				// Closing the chat removed it from imForms, so the poll below must open a new one.
				Assert.False(Global.imAdmin.imForms.Contains("91231002"));
				Global.imAdmin.popIMWindow(null, null, null, false);
				chat = (IMChat)Global.imAdmin.imForms["91231002"];
				Assert.Contains("好的, 8點見", chat.chatBox.Text);
				// The new chat also shows the earlier outgoing line, read from the history file.
				Assert.Contains("See you at 8", chat.chatBox.Text);
				chat.Close();
			}
		}

		[Fact]
		public void MessagesOfTwoSendersInOnePollOpenBothChats()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91231021");
				gateway.LogIn("91231022");
				gateway.LogIn("91231023");
				actAs("91231022");
				Assert.Contains("M0001", new CooLProtocol1().sendIM("91231021", "Lunch at noon?"));
				actAs("91231023");
				Assert.Contains("M0001", new CooLProtocol1().sendIM("91231021", "Call me back"));

				// With a history file, opening the first sender's chat reads that history.
				actAs("91231021");
				book("91231022");
				AddrBookGlobal.addrBookDataList.Add("91231023", new AddrBookData("Friends", "Bob", "91231023", "101", "2", "V3", 3, 0, 1, "", "Bob", "", ""));
				Global.imAdmin = new IMAdmin();
				File.Delete(Global.imAdmin.mesgFile);
				// A history line from the first sender is written before the poll, and the poll
				// still opens both chats with the new messages.
				Global.imAdmin.appendMesg("91231022", "Earlier words", null, true, false);
				Global.imAdmin.popIMWindow(null, null, null, false);
				// Both messages arrive in one poll, and each sender gets a chat of its own.
				Assert.True(Global.imAdmin.imForms.Contains("91231023"));
				Assert.Contains("Lunch at noon?", ((IMChat)Global.imAdmin.imForms["91231022"]).chatBox.Text);
				Assert.Contains("Call me back", ((IMChat)Global.imAdmin.imForms["91231023"]).chatBox.Text);
				((IMChat)Global.imAdmin.imForms["91231023"]).Close();
				((IMChat)Global.imAdmin.imForms["91231022"]).Close();
			}
		}

		[Fact]
		public void BusyFriendIsShownBusyAndIdleTimeTurnsTheStateIdleUntilTheMouseMoves()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				gateway.LogIn("91231011");
				gateway.LogIn("91231012");
				actAs("91231012");
				// The friend turns busy before the user logs in, so the user's first presence
				// fetch already sees it.
				Assert.StartsWith("M0001", new CooLProtocol1().sendIMStatus((int)Global.NotifyIconsState.busy, ""));
				actAs("91231011");
				book("91231012");
				Ui.Shipped("user");
				new AddrBookDataManager().saveAddressBookFile(false);
				Global.friendImageIndex.Clear();
				Global.imState = Global.NotifyIconsState.offline;
				form.Show();
				// afterSuccessfulLogin is called directly with the number and password, skipping
				// the login panel, and Ui.Dialogs handles any dialog it opens.
				Ui.Dialogs(delegate { Ui.Call(form, "afterSuccessfulLogin", "91231011", "secret"); });
				DateTime until = DateTime.Now.AddSeconds(10);
				// Pumps for up to 10 s until presence has given the friend an icon index.
				while (!Global.friendImageIndex.Contains("91231012") && DateTime.Now < until)
					Application.DoEvents();
				Assert.Equal((int)Global.NotifyIconsState.busy + 3, Global.friendImageIndex["91231012"]);

				// Busy from the contact list's State menu, then idle; moving the mouse brings busy back.
				Ui.Call(form.usersPanel.tree, "MenuState_Click", Ui.Get(form.usersPanel.tree, "MenuStateBusy"), EventArgs.Empty);
				// The State menu sends the new state to the gateway, which stores it in the
				// account's status field.
				Assert.Equal("3", gateway.Account("91231011", "status"));
				Global.idleSecond = 60;
				// idleSecond is 60 and the event reports 61000 ms, one second past it, so the
				// handler switches to idle.
				Ui.Call(form, "ralnoTraControl1_Idle", form, new RalnoTra.IdleEventArgs(61000));
				Assert.Equal(Global.NotifyIconsState.idle, Global.imState);
				Assert.Equal("7", gateway.Account("91231011", "status"));
				// Activity restores the state from before idle, busy, both locally and on the
				// gateway.
				form.Application_Active();
				Assert.Equal(Global.NotifyIconsState.busy, Global.imState);
				Assert.Equal("3", gateway.Account("91231011", "status"));
				// The IM thread and the login flag are static and outlive the form, so they are
				// reset for the tests that follow.
				MainForm.MainForm.KillIMThread();
				Global.isLogin = false;
			}
		}
	}
}
