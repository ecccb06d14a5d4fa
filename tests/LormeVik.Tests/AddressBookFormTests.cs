/*
 * Drives AddrBookForm through its buttons and tree to add, edit, remove, rename, move and select
 * contacts, then reloads the saved file to check what was written. Each test starts from an empty
 * saved book under its own number. Tree nodes carry a group name or contact number in Tag, and
 * node looks tags up two levels deep. Ui.Dialogs callbacks fill and confirm the child forms, so
 * each test also sees which dialogs opened and in what order.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.AddressBook.Dialog;
using Xunit;

namespace LormeVik.Tests
{
	public class AddressBookFormTests
	{
		/// <summary>
		/// Starts an empty saved book for the number, so nothing is downloaded.
		/// </summary>
		static void newBook(string mobile)
		{
			// Setting the global owner before saving decides which file the empty book goes to.
			Global.mobileNo = mobile;
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "user"));
			AddrBookGlobal.addrBookDataList = new SortedList();
			new AddrBookDataManager().saveAddressBookFile(false);
		}

		/// <summary>
		/// Reloads the file into the same global list and returns it, so the result shows what the
		/// form saved, not only its in-memory state.
		/// </summary>
		static SortedList savedBook()
		{
			new AddrBookDataManager().loadAddressBookFile();
			return AddrBookGlobal.addrBookDataList;
		}

		/// <summary>
		/// Searches only groups and their direct children. It returns null when no tag matches, and
		/// the tests use that to check a node is gone.
		/// </summary>
		static TreeNode node(AddrBookForm form, string tag)
		{
			foreach (TreeNode groupNode in ((TreeView)Ui.Get(form, "treeViewContact")).Nodes)
			{
				if ((string)groupNode.Tag == tag)
					return groupNode;
				foreach (TreeNode contactNode in groupNode.Nodes)
				{
					if ((string)contactNode.Tag == tag)
						return contactNode;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not found sets SelectedNode to null, which leaves nothing selected.
		/// </summary>
		static void select(AddrBookForm form, string tag)
		{
			((TreeView)Ui.Get(form, "treeViewContact")).SelectedNode = node(form, tag);
		}

		/// <summary>
		/// Fills the add form and confirms; a notice that opens meanwhile is closed, and an add form
		/// still open after that is cancelled.
		/// </summary>
		static ArrayList add(AddrBookForm form, string group, string nickname, string mobile)
		{
			// Returns the names of the dialogs seen, in order, so callers can check whether a
			// notice appeared.
			return Ui.Dialogs(delegate { Ui.Call(form, "btnAdd_Click", null, EventArgs.Empty); }, delegate(Form d)
			{
				if (d is AddForm)
				{
					((ComboBox)Ui.Get(d, "comboBoxGroup")).Text = group;
					((TextBox)Ui.Get(d, "txtBoxNickname")).Text = nickname;
					((TextBox)Ui.Get(d, "txtBoxMobileNo")).Text = mobile;
					Ui.Call(d, "btnConfirm_Click", null, EventArgs.Empty);
					// The add form still being open after confirm is what tells a refused entry
					// from an accepted one.
					if (!d.IsDisposed)
						Ui.Call(d, "btnCancel_Click", null, EventArgs.Empty);
				}
				else if (d is RepeatMobileNoErrorForm)
					Ui.Call(d, "BtnConfirm_Click", null, EventArgs.Empty);
				else
					d.Close();
			});
		}

		/// <summary>
		/// Two groups give two root nodes, each labelled with its contact count, e.g. "Family (1)".
		/// The edit goes through EditForm and the removal through RemoveForm, so only the edited
		/// contact remains in the saved file.
		/// </summary>
		[Fact]
		public void AddTwoContactsInTwoGroupsEditOneRemoveOne()
		{
			newBook("91239001");
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.NORMAL))
			{
				form.Show();
				Assert.Contains("AddForm", add(form, "Family", "Ann", "91230101").ToArray());
				add(form, "Work", "Bob", "91230102");
				Assert.Equal(2, ((TreeView)Ui.Get(form, "treeViewContact")).Nodes.Count);
				Assert.Equal("Family (1)", node(form, "Family").Text);
				Assert.Equal("Ann (91230101)", node(form, "91230101").Text);

				select(form, "91230101");
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "btnEdit_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					((TextBox)Ui.Get(d, "txtBoxNickname")).Text = "Annie";
					Ui.Call(d, "picBoxConfirmBtn_Click", null, EventArgs.Empty);
				});
				Assert.Contains("EditForm", seen.ToArray());
				Assert.Equal("Annie (91230101)", node(form, "91230101").Text);

				select(form, "91230102");
				seen = Ui.Dialogs(delegate { Ui.Call(form, "btnRemove_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					Ui.Call(d, "picBoxConfirmBtn_Click", null, EventArgs.Empty);
				});
				Assert.Contains("RemoveForm", seen.ToArray());
				Assert.Null(node(form, "91230102"));
			}
			SortedList book = savedBook();
			Assert.Single(book);
			Assert.Equal("Annie", ((AddrBookData)book["91230101"]).Nickname);
			Assert.Equal("Family", ((AddrBookData)book["91230101"]).Group);
		}

		/// <summary>
		/// A repeated number shows RepeatMobileNoErrorForm and is not stored. The five-digit number
		/// opens two dialogs, the add form and another notice but not the repeat one, and is not
		/// stored either. The saved book keeps the first contact only.
		/// </summary>
		[Fact]
		public void DuplicateNumberShowsTheNoticeAndAWrongNumberIsRefused()
		{
			newBook("91239002");
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.NORMAL))
			{
				form.Show();
				add(form, "Family", "Ann", "91230201");
				ArrayList seen = add(form, "Work", "Other", "91230201");
				Assert.Contains("RepeatMobileNoErrorForm", seen.ToArray());
				seen = add(form, "Work", "Short", "12345");
				Assert.Equal(2, seen.Count);
				Assert.DoesNotContain("RepeatMobileNoErrorForm", seen.ToArray());
			}
			SortedList book = savedBook();
			Assert.Single(book);
			Assert.Equal("Ann", ((AddrBookData)book["91230201"]).Nickname);
		}

		/// <summary>
		/// A comma in the group name brings up a MessageBoxForm while EditForm stays open; the
		/// corrected group is then accepted and saved together with the new nickname.
		/// </summary>
		[Fact]
		public void AWrongCharacterInTheEditKeepsTheEditOpenForCorrection()
		{
			newBook("91239005");
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.NORMAL))
			{
				form.Show();
				add(form, "Family", "Ann", "91230501");
				select(form, "91230501");
				bool stillOpen = false;
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "btnEdit_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					if (!(d is EditForm))
					{
						d.Close();
						return;
					}
					((TextBox)Ui.Get(d, "txtBoxNickname")).Text = "Annie";
					((ComboBox)Ui.Get(d, "comboBoxGroup")).Text = "Family,Work";
					Ui.Call(d, "picBoxConfirmBtn_Click", null, EventArgs.Empty);
					// Captured before the retry, since a successful confirm disposes the form.
					stillOpen = !d.IsDisposed;
					if (stillOpen)
					{
						((ComboBox)Ui.Get(d, "comboBoxGroup")).Text = "Work";
						Ui.Call(d, "picBoxConfirmBtn_Click", null, EventArgs.Empty);
					}
				});
				Assert.Equal(new object[] { "EditForm", "MessageBoxForm" }, seen.ToArray());
				Assert.True(stillOpen);
			}
			AddrBookData saved = (AddrBookData)savedBook()["91230501"];
			Assert.Equal("Annie", saved.Nickname);
			Assert.Equal("Work", saved.Group);
		}

		/// <summary>
		/// Renaming the selected group node replaces its tag. Moving the other contact into Office
		/// empties Family, whose node then disappears, and Office counts two in both the tree and
		/// the saved file.
		/// </summary>
		[Fact]
		public void RenameAGroupAndMoveAContact()
		{
			newBook("91239003");
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.NORMAL))
			{
				form.Show();
				add(form, "Family", "Ann", "91230301");
				add(form, "Work", "Bob", "91230302");

				select(form, "Work");
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "btnRenameGroup_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					((ComboBox)Ui.Get(d, "comboBoxGroup")).Text = "Office";
					Ui.Call(d, "btnConfirm_Click", null, EventArgs.Empty);
				});
				Assert.Contains("RenameGroupNameDialog", seen.ToArray());
				Assert.NotNull(node(form, "Office"));
				Assert.Null(node(form, "Work"));

				select(form, "91230301");
				((ComboBox)Ui.Get(form, "comboBoxMoveGroup")).Text = "Office";
				Ui.Call(form, "btnMoveGroup_Click", null, EventArgs.Empty);
				Assert.Equal("Office (2)", node(form, "Office").Text);
				Assert.Null(node(form, "Family"));
			}
			SortedList book = savedBook();
			Assert.Equal("Office", ((AddrBookData)book["91230301"]).Group);
			Assert.Equal("Office", ((AddrBookData)book["91230302"]).Group);
		}

		/// <summary>
		/// The first form only fills the book. In SELECTPEOPLE state the tree shows checkboxes, and
		/// getPeopleList returns the checked numbers joined by commas. autoSaveRecipientNo is given
		/// three entries split by a comma and a semicolon. Only 91230499 is new and kept, under
		/// Text_NotGrouped, so the book grows from three to four and 123 is not added.
		/// </summary>
		[Fact]
		public void SelectPeopleReturnsTheTwoCheckedNumbersAndSentNumbersAreSaved()
		{
			newBook("91239004");
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.NORMAL))
			{
				form.Show();
				add(form, "Family", "Ann", "91230401");
				add(form, "Family", "Bob", "91230402");
				add(form, "Work", "Cy", "91230403");
			}
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE))
			{
				form.Show();
				Assert.True(((TreeView)Ui.Get(form, "treeViewContact")).CheckBoxes);
				node(form, "91230401").Checked = true;
				node(form, "91230403").Checked = true;
				Ui.Call(form, "btnOK_Click", null, EventArgs.Empty);
				Assert.Equal("91230401,91230403", form.getPeopleList());
			}
			using (AddrBookForm form = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE))
			{
				form.autoSaveRecipientNo("91230401,91230499;123");
			}
			SortedList book = savedBook();
			Assert.Equal(4, book.Count);
			Assert.Equal(Global.Text_NotGrouped, ((AddrBookData)book["91230499"]).Group);
		}
	}
}
