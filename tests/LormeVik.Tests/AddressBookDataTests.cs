/*
 * Checks that an address book survives two kinds of round trip. Contacts added to the global
 * sorted list through the data manager are exported to CSV, Excel and text files, then imported
 * into an emptied book. A registered login also syncs its book file with a gateway process, and
 * whichever copy is newer wins. The helpers share static state (Global.mobileNo,
 * AddrBookGlobal.addrBookDataList and mobileNoList), so emptyBook resets it before each fresh
 * manager. Message boxes raised by the code under test are captured through Ui.Dialogs, their
 * texts recorded and the boxes closed.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using Xunit;

namespace LormeVik.Tests
{
	public class AddressBookDataTests
	{
		/// <summary>
		/// The book's own files lie under the program's StartupPath (in a test run, the test host's folder).
		/// </summary>
		static string bookFile(string mobile)
		{
			// The folder is created first because the sync test deletes this path before anything
			// writes it, and File.Delete throws when the folder is missing.
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "user"));
			return Path.Combine(Path.Combine(Application.StartupPath, "user"), mobile);
		}

		static AddrBookDataManager emptyBook(string mobile)
		{
			Global.mobileNo = mobile;
			// The list is replaced rather than cleared, so any reference still held to the old
			// list keeps its old contents.
			AddrBookGlobal.addrBookDataList = new SortedList();
			AddrBookGlobal.mobileNoList.Clear();
			return new AddrBookDataManager();
		}

		static void add(AddrBookDataManager manager, string line)
		{
			manager.addItemToSList(ref AddrBookGlobal.addrBookDataList, line, false, false);
		}

		static AddrBookData contact(string mobile)
		{
			// Contacts are keyed by mobile number. A missing key gives null, which the cast passes
			// on, so the caller's member access throws.
			return (AddrBookData)AddrBookGlobal.addrBookDataList[mobile];
		}

		/// <summary>
		/// Runs the action and returns the texts of the message boxes it showed, closing each.
		/// </summary>
		static ArrayList messages(Action action)
		{
			ArrayList texts = new ArrayList();
			// Each box's msgbox_text is recorded before the box is closed, so the list keeps the
			// order the boxes appeared in.
			Ui.Dialogs(action, delegate(Form dialog)
			{
				texts.Add(Ui.Get(dialog, "msgbox_text"));
				dialog.Close();
			});
			return texts;
		}

		static void registered(GatewayProcess gateway, string mobile, string password)
		{
			// Registration must return 0, and auth must succeed with the code the gateway holds
			// for the account, before the environment is set and the login flag raised.
			Assert.Equal(0, new CooLProtocol1().registration(mobile, password, "101", "2", "V3"));
			Global.password = password;
			Assert.True(new CooLProtocol1().auth(mobile, gateway.Account(mobile, "code")));
			MainForm.MainForm.setEnvironment(mobile, password);
			Global.isLogin = true;
		}

		/// <summary>
		/// A login's address-book sync; the texts of the messages it showed ("Done." after an upload).
		/// </summary>
		static ArrayList sync(MainForm.MainForm form, string mobile)
		{
			return messages(delegate { form.synAddressBook(mobile); });
		}

		static string serverCopy(GatewayProcess gateway, string mobile)
		{
			// The gateway keeps each book as <mobile>.txt in an addressbooks folder under its data
			// folder.
			return File.ReadAllText(Path.Combine(Path.Combine(gateway.Data, "addressbooks"), mobile + ".txt"));
		}

		[Fact]
		public void ExportToCsvExcelAndTextThenImportIntoAnEmptiedBook()
		{
			AddrBookDataManager manager = emptyBook("91238801");
			add(manager, "Friends,Ann,91230011,101,2,E398,0,0,0,NULL,Ann,Ann@Example.com,Acme");
			add(manager, "Work,陳大文,61230012,102,1,N70,0,0,0,NULL,陳大文,NULL,NULL");
			Assert.Equal(2, AddrBookGlobal.addrBookDataList.Count);

			// A fresh folder per run keeps exports apart; the finally block removes it recursively
			// even when an assertion fails.
			string folder = Path.Combine(Path.GetTempPath(), "addrbook-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				manager.exportAddressBookToCSVFile(Path.Combine(folder, "book.csv"));
				manager.exportAddressBookToExcelFile(Path.Combine(folder, "book.xls"));
				manager.exportAddressBookToTXTFile(Path.Combine(folder, "book.txt"));

				manager = emptyBook("91238801");
				Assert.Equal(new object[] { Global.Text_FinishImportAddrBook },
					messages(delegate { manager.importCSVAddressBookFile(Path.Combine(folder, "book.csv")); }).ToArray());
				Assert.Equal(2, AddrBookGlobal.addrBookDataList.Count);
				Assert.Equal("Ann", contact("91230011").Nickname);
				Assert.Equal("Friends", contact("91230011").Group);
				Assert.Equal(Global.Telco_CSL, contact("91230011").Telco);
				Assert.Equal("Motorola", contact("91230011").MobileBrand);
				Assert.Equal("E398", contact("91230011").MobileType);
				Assert.Equal("Ann@Example.com", contact("91230011").Email);
				Assert.Equal("Acme", contact("91230011").Company);
				Assert.Equal("陳大文", contact("61230012").Nickname);
				Assert.Equal("Work", contact("61230012").Group);

				string[] others = new string[] { "book.xls", "book.txt" };
				foreach (string file in others)
				{
					manager = emptyBook("91238801");
					// For the Excel import only the contacts are checked, not the messages it
					// shows.
					if (file.EndsWith(".xls"))
						messages(delegate { manager.importExcelAddressBookFile(Path.Combine(folder, file)); });
					else
						Assert.Equal(new object[] { Global.Text_FinishImportAddrBook },
							messages(delegate { manager.importTXTAddressBookFile(Path.Combine(folder, file)); }).ToArray());
					Assert.Equal(2, AddrBookGlobal.addrBookDataList.Count);
					Assert.Equal("Ann", contact("91230011").Nickname);
					Assert.Equal("Friends", contact("91230011").Group);
					Assert.Equal("陳大文", contact("61230012").Nickname);
					Assert.Equal("Work", contact("61230012").Group);
				}

				// The mail-client host has no contacts: the import adds nothing and says it is done.
				Assert.Equal(new object[] { Global.Text_FinishImportAddrBook },
					messages(delegate { manager.importMicrosoftOutlookAddressBookFile(); }).ToArray());
				Assert.Equal(2, AddrBookGlobal.addrBookDataList.Count);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void BookComesBackFromTheGatewayAndTheNewerCopyWins()
		{
			string mobile = "91238802";
			string local = bookFile(mobile);
			File.Delete(local);
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				try
				{
					registered(gateway, mobile, "secret9");

					// First login with a local book and none on the gateway: the local copy goes up.
					AddrBookDataManager manager = emptyBook(mobile);
					AddrBookGlobal.addrBookOPTION = "";
					add(manager, "Friends,Ann,91230011,101,2,E398,0,0,0,NULL,Ann,NULL,NULL");
					add(manager, "Work,Bob,61230012,102,1,N70,0,0,0,NULL,Bob,NULL,NULL");
					manager.saveAddressBookFile(false);
					Assert.Equal(new object[] { Global.Text_Success }, sync(form, mobile).ToArray());
					Assert.Contains("Friends,Ann,91230011,101,2,E398", serverCopy(gateway, mobile));
					Assert.Contains("Work,Bob,61230012,102,1,N70", serverCopy(gateway, mobile));

					// Without the local file (another checkout) the book comes back from the gateway.
					byte[] firstCheckout = File.ReadAllBytes(local);
					File.Delete(local);
					emptyBook(mobile);
					// A download shows no message, while an upload shows Global.Text_Success.
					Assert.Empty(sync(form, mobile));
					Assert.True(File.Exists(local));
					Assert.Equal(2, AddrBookGlobal.addrBookDataList.Count);
					Assert.Equal("Bob", contact("61230012").Nickname);

					// That checkout adds a contact; its next login uploads the newer copy.
					Thread.Sleep(1100);
					// A new manager without emptyBook keeps the two downloaded contacts, so adding
					// Cat makes three.
					manager = new AddrBookDataManager();
					add(manager, "Friends,Cat,91230013,103,2,V3,0,0,0,NULL,Cat,NULL,NULL");
					manager.saveAddressBookFile(false);
					Assert.Equal(new object[] { Global.Text_Success }, sync(form, mobile).ToArray());
					Assert.Contains("Friends,Cat,91230013", serverCopy(gateway, mobile));

					// The first checkout's older copy is replaced by the gateway's at its next start.
					File.WriteAllBytes(local, firstCheckout);
					emptyBook(mobile);
					Assert.Empty(sync(form, mobile));
					// The restored local file held only two contacts, so a count of three proves
					// the gateway's copy replaced it.
					Assert.Equal(3, AddrBookGlobal.addrBookDataList.Count);
					Assert.Equal("Cat", contact("91230013").Nickname);

					// It removes a contact; its newer copy wins on the gateway.
					Thread.Sleep(1100);
					manager = new AddrBookDataManager();
					// The contact is removed straight from the global list and then saved, giving
					// a newer two-contact copy.
					AddrBookGlobal.addrBookDataList.Remove("61230012");
					manager.saveAddressBookFile(false);
					Assert.Equal(new object[] { Global.Text_Success }, sync(form, mobile).ToArray());
					Assert.DoesNotContain("Bob", serverCopy(gateway, mobile));
					Assert.Contains("Friends,Cat,91230013", serverCopy(gateway, mobile));
				}
				finally
				{
					// The login flag, the local book and its temp copy are cleared so later runs
					// start without them.
					Global.isLogin = false;
					File.Delete(local);
					File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "temp"), mobile));
				}
			}
		}
	}
}
