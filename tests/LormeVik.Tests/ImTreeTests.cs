/*
 * Tests that fill AddrBookGlobal.addrBookDataList, build the contact tree with
 * UsersPanel.initIMTreeView, and check its group nodes, their "(online / total)" counts and each
 * contact's image index. setStyle marks a contact online, and Global.friendImageIndex keeps that
 * across a rebuild. A second test marks two contacts online with blinking and waits for
 * BlinkingThread to end before disposing the panel.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.UsersForm;
using LormeVik.UsersForm.TreeView;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The IM contact list (UsersPanel and its Tree) built from the address book.
	/// </summary>
	public class ImTreeTests
	{
		/// <summary>
		/// The book is keyed by mobile number, so each number may be added only once.
		/// </summary>
		static void contact(string group, string nickname, string mobile)
		{
			AddrBookGlobal.addrBookDataList.Add(mobile, new AddrBookData(group, nickname, mobile, "101", "2", "V3", 3, 0, 1, "", nickname, "", ""));
		}

		[Fact]
		public void ContactListShowsTheBookByGroupWithTheOnlineContactMarkedOnline()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				Global.mobileNo = "91239900";
				Global.ini.IniWriteValue("IM", "viewMode", "1");
				Global.friendImageIndex.Clear();
				Global.friendImageIcon.Clear();
				AddrBookGlobal.addrBookDataList = new SortedList();
				contact("Work", "Bob", "91239903");
				contact("Family", "Cat", "91239902");
				contact("Family", "Ann", "91239901");

				UsersPanel panel = new UsersPanel();
				Global.UsersPanel = panel;
				panel.initIMTreeView(true, false, false);
				TreeNodeCollection groups = panel.tree.treeView1.Nodes;
				// Groups and contacts come out sorted by name: Family before Work and Ann before
				// Cat, though they were added in the other order.
				Assert.Equal(2, groups.Count);
				Assert.Equal("Family (0 / 2)", groups[0].Text);
				Assert.Equal("Ann", groups[0].Nodes[0].Text);
				Assert.Equal("Cat", groups[0].Nodes[1].Text);
				Assert.Equal("Work (0 / 1)", groups[1].Text);
				Assert.Equal("Bob", groups[1].Nodes[0].Text);
				// A contact starts at image index 3, and setStyle below moves Cat to 4.
				Assert.Equal(3, groups[0].Nodes[1].ImageIndex);

				panel.tree.setStyle("91239902", panel.tree.onlineColor, 4, false);
				Assert.Equal(4, groups[0].Nodes[1].ImageIndex);
				Assert.Equal(4, Global.friendImageIndex["91239902"]);

				// Saving the book redraws the list; Cat stays online.
				panel.initIMTreeView(true, false, false);
				groups = panel.tree.treeView1.Nodes;
				// Cat's index, kept in Global.friendImageIndex, makes the count 1 of 2 after the
				// rebuild.
				Assert.Equal("Family (1 / 2)", groups[0].Text);
				Assert.Equal(4, groups[0].Nodes[1].ImageIndex);
				Assert.Equal(3, groups[0].Nodes[0].ImageIndex);
				panel.Dispose();
				Global.UsersPanel = null;
			}
		}

		[Fact]
		public void TwoContactsComingOnlineTogetherEachBlink()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				Global.mobileNo = "91239910";
				Global.ini.IniWriteValue("IM", "viewMode", "1");
				Global.friendImageIndex.Clear();
				Global.friendImageIcon.Clear();
				AddrBookGlobal.addrBookDataList = new SortedList();
				contact("Family", "Ann", "91239911");
				contact("Family", "Cat", "91239912");

				UsersPanel panel = new UsersPanel();
				Global.UsersPanel = panel;
				panel.initIMTreeView(true, false, false);
				panel.CreateControl();
				TreeNodeCollection family = panel.tree.treeView1.Nodes[0].Nodes;
				// Both calls pass true, so both contacts are to blink at the same time.
				panel.tree.setStyle("91239911", panel.tree.onlineColor, 4, true);
				panel.tree.setStyle("91239912", panel.tree.onlineColor, 4, true);

				// A blink lasts 6 seconds; both have begun well before that.
				ArrayList blinking = (ArrayList)Ui.Get(panel.tree, "currentBlinking");
				DateTime until = DateTime.Now.AddSeconds(4);
				while (blinking.Count < 2 && DateTime.Now < until)
					System.Threading.Thread.Sleep(20);
				// Copied at once, so the check below does not depend on what the list holds after
				// the blinks end.
				ArrayList blinked = new ArrayList(blinking);
				until = DateTime.Now.AddSeconds(20);
				// Waits up to 20 seconds for the blinking thread to end, pumping messages, before
				// the panel is disposed.
				while (Ui.Running("BlinkingThread") && DateTime.Now < until)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}
				Assert.True(blinked.Contains(family[0]), "Ann does not blink");
				Assert.True(blinked.Contains(family[1]), "Cat does not blink");
				panel.Dispose();
				Global.UsersPanel = null;
			}
		}
	}
}
