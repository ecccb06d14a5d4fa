/*
 * Covers three IM dialogs: the friend request window, the find dialog over a chat box and the
 * emoticon picker. The request test registers each requester first, so the gateway knows the
 * account, then passes popIMWindow an invite message and presses the request window's buttons. The
 * outcome is read from the address book and from the gateway's per-account message file under im.
 * The other two tests build a bare form around the control and drive it directly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.IM;
using LormeVik.IM.Library;
using Xunit;

namespace LormeVik.Tests
{
	public class ImDialogTests
	{
		/// <summary>
		/// Logs the number in and writes an address book that holds only Ann to the user directory,
		/// so the requesters start out unknown.
		/// </summary>
		static void logIn(GatewayProcess gateway, string mobile)
		{
			gateway.LogIn(mobile);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "user"));
			AddrBookGlobal.addrBookDataList = new SortedList();
			AddrBookGlobal.addrBookDataList.Add("91230801", new AddrBookData("Family", "Ann", "91230801", "101", "2", "V3", 0, 0, 0, "", "Ann", "", ""));
			new AddrBookDataManager().saveAddressBookFile(false);
		}

		/// <summary>
		/// Returns the last visible request window in OpenForms order, or null when none is open.
		/// </summary>
		static IMRequest openRequest()
		{
			IMRequest request = null;
			foreach (Form f in Application.OpenForms)
			{
				if (f is IMRequest && f.Visible)
					request = (IMRequest)f;
			}
			return request;
		}

		[Fact]
		public void AcceptedFriendRequestAddsTheRequesterAndADeclinedOneSendsTheDeclinedNotice()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				Assert.Equal(0, new CooLProtocol1().registration("91230802", "secret", "101", "2", "V3"));
				logIn(gateway, "91230800");
				Global.imAdmin = new IMAdmin();
				// The invite message is InviteString followed by the nickname and the three fields
				// the address book entries carry.
				Global.imAdmin.popIMWindow("91230802", null, Global.InviteString + "Carl,101,2,V3", false);
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(openRequest(), "btnOK_Click", null, EventArgs.Empty); });
				// Accepting opens an EditForm, which the test only requires to appear.
				Assert.Contains("EditForm", seen.ToArray());
				AddrBookData friend = (AddrBookData)AddrBookGlobal.addrBookDataList["91230802"];
				Assert.Equal("Carl", friend.Nickname);
				// The new entry takes its nickname from the invite, and the approval goes to the
				// requester as a message holding ApprovedString.
				Assert.Equal(3, friend.CanViewOnline);
				Assert.Contains(Global.ApprovedString, File.ReadAllText(Path.Combine(Path.Combine(gateway.Data, "im"), "91230802.dat")));

				Assert.Equal(0, new CooLProtocol1().registration("91230803", "secret", "101", "2", "V3"));
				Global.imAdmin.popIMWindow("91230803", null, Global.InviteString + "Dan,101,2,V3", false);
				// Called outside Ui.Dialogs, so declining must open no modal dialog; it adds
				// nothing and sends DeclinedString.
				Ui.Call(openRequest(), "btnNo_Click", null, EventArgs.Empty);
				Assert.False(AddrBookGlobal.addrBookDataList.Contains("91230803"));
				Assert.Contains(Global.DeclinedString, File.ReadAllText(Path.Combine(Path.Combine(gateway.Data, "im"), "91230803.dat")));
			}
		}

		[Fact]
		public void FindNextSelectsEachMatchInTheChatText()
		{
			using (Form chat = new Form())
			{
				HtmlRichTextBox chatBox = new HtmlRichTextBox();
				chat.Controls.Add(chatBox);
				chat.Show();
				// "dinner" occurs at 0, written "Dinner", and at 22, so the search ignores case,
				// and the second click continues past the first selection.
				chatBox.Text = "Dinner at eight? Yes, dinner at eight.";
				Global.findReplaceDialog = new FindReplace();
				Global.findReplaceDialog.rtb = chatBox;
				Global.findReplaceDialog.findOnly = true;
				Global.findReplaceDialog.Show();
				((ComboBox)Ui.Get(Global.findReplaceDialog, "comboBoxFind")).Text = "dinner";
				Button find = (Button)Ui.Get(Global.findReplaceDialog, "btnFind");
				find.PerformClick();
				Assert.Equal(0, chatBox.SelectionStart);
				find.PerformClick();
				Assert.Equal(22, chatBox.SelectionStart);
				Assert.Equal("dinner", chatBox.SelectedText);
				Global.findReplaceDialog.Close();
				Assert.False(Global.findReplaceDialog.Visible);
				Assert.False(Global.findReplaceDialog.IsDisposed);
			}
		}

		[Fact]
		public void PickingTheFirstIconOfTheSecondRowGivesItsIndex()
		{
			// IMAdmin's imIcons and Global.IMEmotionIcon are checked below, so the shipped smiley
			// files are put in place first.
			Ui.Shipped("smiley");
			Global.mobileNo = "91230810";
			Global.imAdmin = new IMAdmin();
			using (Form chat = new Form())
			{
				IMEmotionPanel panel = new IMEmotionPanel();
				chat.Controls.Add(panel);
				chat.Show();
				// A point 5 pixels inside the first icon of the second row; its index being 8
				// means that each row holds eight icons.
				PictureBox icon = (PictureBox)panel.GetChildAtPoint(new Point(14 + 5, 14 + 31 + 5));
				// OnClick is protected, so it is invoked by reflection to click the PictureBox as
				// a user would.
				typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(icon, new object[] { EventArgs.Empty });
				Assert.Equal(8, Global.IMEmotionIconClickedIndex);
				Assert.Equal("Tongue", ((IMAdmin.SMILEYICON)Global.imAdmin.imIcons[8]).tooltips);
				Assert.Equal(Color.FromArgb(0xF0, 0xE6, 0xC8).ToArgb(), ((Bitmap)Global.IMEmotionIcon[8]).GetPixel(9, 9).ToArgb());
				Assert.Same(Global.IMEmotionIcon[8], icon.Image);
				// Picking an icon hides the panel.
				Assert.False(panel.Visible);
			}
		}
	}
}
