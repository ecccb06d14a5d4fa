/*
 * Tests that drive the file store window and the file transfer window against a gateway process
 * started for each test. Uploads go through FileTransfer, and waitForTransfers polls its state
 * until all work is done, recording and closing the message boxes the transfers show. The tests
 * then check what IMFileTreeView lists and carry out a download, a rename, a delete, a refused
 * upload over the quota, and a file dropped on a friend. gateway.LogIn comes before actAs.
 * Global.fileTransfer must be set before waitForTransfers is called, and closeWindows in each
 * finally disposes whichever of the two windows still exists.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.IM;
using LormeVik.UsersForm;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The file store window (IMFileTreeView with its rename form) and the file transfer window against the gateway.
	/// </summary>
	public class FileStoreTests
	{
		/// <summary>
		/// Sets only the globals the program reads as the logged-in account, with no call to the
		/// gateway, so one test can switch between two numbers the gateway already knows.
		/// </summary>
		static void actAs(string mobile)
		{
			Global.mobileNo = mobile;
			Global.password = "secret";
			Global.isLogin = true;
		}

		/// <summary>
		/// The GUID makes each folder unique, so tests and repeated runs never share files.
		/// </summary>
		static string folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "filestore-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// A seeded Random gives the same bytes for the same seed on every run, so a downloaded
		/// copy can be compared byte for byte with its source.
		/// </summary>
		static string file(string dir, string name, int size, int seed)
		{
			byte[] bytes = new byte[size];
			new Random(seed).NextBytes(bytes);
			string path = Path.Combine(dir, name);
			File.WriteAllBytes(path, bytes);
			return path;
		}

		/// <summary>
		/// Pumps messages until every transfer of the transfer window is done and its thread has ended; the
		/// message boxes the transfers show meanwhile (on the main window's thread when there is one, else on
		/// their own) are recorded and closed.
		/// </summary>
		static ArrayList waitForTransfers()
		{
			// texts takes each box text once; closed remembers boxes already recorded, because the
			// close is only posted and a box can still be visible on the next pass.
			ArrayList texts = new ArrayList();
			ArrayList closed = new ArrayList();
			// The window closes itself (and leaves Global.fileTransfer null) once all is done.
			FileTransfer transfers = Global.fileTransfer;
			// busy starts true so the loop runs at least once; it stays true when the minute runs
			// out, which makes the Assert below fail.
			bool busy = true;
			Ui.Dialogs(delegate
			{
				DateTime until = DateTime.Now.AddMinutes(1);
				while (busy && DateTime.Now < until)
				{
					foreach (Form f in Ui.OpenForms())
					{
						// InvokeRequired picks boxes owned by another thread (a transfer's own or
						// the main window's); boxes owned by this thread reach the second delegate
						// instead.
						if (f.InvokeRequired && f.GetType().Name == "MessageBoxForm" && f.Visible)
						{
							if (!closed.Contains(f))
							{
								closed.Add(f);
								texts.Add(Ui.Get(f, "msgbox_text"));
							}
							Form box = f;
							// BeginInvoke runs the close on the box's own thread; the Visible
							// check there skips a box an earlier post already closed.
							box.BeginInvoke(new MethodInvoker(delegate { if (box.Visible) box.Close(); }));
						}
					}
					// The counter alone can reach zero while a unit's thread still runs, for
					// example to show its final box, so each unit's thread is ORed in.
					busy = transfers.totalTransferring > 0;
					foreach (Control unit in ((Panel)Ui.Get(transfers, "panel1")).Controls)
						busy |= ((Thread)Ui.Get(unit, "updownloadThread")).IsAlive;
					// Lets this thread handle its own messages, including the transfer window's
					// updates and any box it owns.
					Application.DoEvents();
					Thread.Sleep(100);
				}
			}, delegate(Form box)
			{
				texts.Add(Ui.Get(box, "msgbox_text"));
				box.Close();
			});
			Assert.False(busy, "The transfers were not done within a minute.");
			return texts;
		}

		/// <summary>
		/// Looks only two levels deep, folder nodes and the files under them, and returns the first
		/// file with that text; null lets tests assert that a file is gone.
		/// </summary>
		static TreeNode node(IMFileTreeView view, string name)
		{
			foreach (TreeNode folderNode in ((TreeView)Ui.Get(view, "treeView")).Nodes)
				foreach (TreeNode fileNode in folderNode.Nodes)
					if (fileNode.Text == name)
						return fileNode;
			return null;
		}

		static void select(IMFileTreeView view, string name)
		{
			((TreeView)Ui.Get(view, "treeView")).SelectedNode = node(view, name);
		}

		/// <summary>
		/// Answers message boxes with Yes and other modal dialogs (the folder choice) with OK, recording the message texts.
		/// </summary>
		static ArrayList confirm(Action action, ArrayList texts)
		{
			// Returns what Ui.Dialogs returns, which the tests compare with the type names of the
			// dialogs seen.
			return Ui.Dialogs(action, delegate(Form d)
			{
				if (d.GetType().Name == "MessageBoxForm")
				{
					texts.Add(Ui.Get(d, "msgbox_text"));
					d.DialogResult = DialogResult.Yes;
				}
				else
					d.DialogResult = DialogResult.OK;
			});
		}

		/// <summary>
		/// Either global can be null, for example after the transfer window has closed itself, so
		/// each one is checked before Dispose.
		/// </summary>
		static void closeWindows()
		{
			if (Global.fileTreeView != null)
				Global.fileTreeView.Dispose();
			if (Global.fileTransfer != null)
				Global.fileTransfer.Dispose();
		}

		[Fact]
		public void StoreListsTwoUploadsDownloadsRenamesAndDeletes()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91232001");
				actAs("91232001");
				// With the book empty, the own number's folder node shows the bare number
				// "91232001", as asserted below.
				AddrBookGlobal.addrBookDataList = new SortedList();
				Global.ini.IniWriteValue("CoOL!", "AutoOpenAfterSend", "0");
				string dir = folder();
				string first = file(dir, "notes.txt", 5000, 1);
				string second = file(dir, "photo.bin", 12345, 2);
				try
				{
					Global.fileTransfer = new FileTransfer();
					Assert.True(Global.fileTransfer.upload(Global.mobileNo, first));
					Assert.True(Global.fileTransfer.upload(Global.mobileNo, second));
					// Each upload ends with one success box, so exactly two texts are expected.
					Assert.Equal(new object[] { Global.Text_Success, Global.Text_Success }, waitForTransfers().ToArray());

					Global.fileTreeView = new IMFileTreeView();
					IMFileTreeView view = Global.fileTreeView;
					view.Show();
					// fileList maps "<number>#<name>" to the size as a string.
					Assert.Equal("5000", view.fileList["91232001#notes.txt"]);
					Assert.Equal("12345", view.fileList["91232001#photo.bin"]);
					Assert.Equal("91232001", node(view, "notes.txt").Parent.Text);
					Assert.NotNull(node(view, "photo.bin"));
					// The title sums the sizes: 5000 + 12345 = 17345 bytes, / 1024 = 16.94 KB,
					// followed by the 10 MB quota.
					Assert.Equal(Global.Text_CoOLFileTreeView + " - 16.94 KB / 10 MB", view.Text);

					// Batch download of the selected file into the chosen folder.
					string saved = folder();
					// The folder dialog that confirm answers with OK picks this preset folder,
					// which is where the file is expected below.
					Global.ini.IniWriteValue("IM", "LastSavedFolder", saved);
					select(view, "photo.bin");
					ArrayList texts = new ArrayList();
					// Two dialogs come up, the overwrite question and the folder choice; the first
					// text recorded is the question.
					ArrayList seen = confirm(delegate { Ui.Call(view, "MenuDownloadOverwrite_Click", null, EventArgs.Empty); }, texts);
					Assert.Equal(Global.Text_ConfirmDownloadOverwrite, texts[0]);
					Assert.Equal(2, seen.Count);
					// A download shows no box, so the recorded list is empty.
					Assert.Empty(waitForTransfers());
					Assert.Equal(File.ReadAllBytes(second), File.ReadAllBytes(Path.Combine(saved, "photo.bin")));

					// Renaming to a name the store has fails with a message; then to a free name. The right-click
					// checks the file; the list shown after the rename has none checked.
					Rectangle bounds = node(view, "notes.txt").Bounds;
					// The handler is called directly with a point 2 pixels inside the node's
					// bounds, so it finds the node by position.
					Ui.Call(view, "treeView_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 2, bounds.Y + 2, 0));
					texts.Clear();
					// The first OK with a name already taken brings up a failure box while the
					// rename form stays open; the second OK with a free name completes the rename,
					// giving the order form, then box.
					seen = Ui.Dialogs(delegate { Ui.Call(view, "MenuRename_Click", null, EventArgs.Empty); }, delegate(Form d)
					{
						if (d is IMFileTreeViewRenameForm)
						{
							TextBox name = (TextBox)Ui.Get(d, "textBoxName");
							Assert.Equal("notes.txt", name.Text);
							name.Text = "photo.bin";
							Ui.Call(d, "btnOK_Click", null, EventArgs.Empty);
							name.Text = "minutes.txt";
							Ui.Call(d, "btnOK_Click", null, EventArgs.Empty);
						}
						else
						{
							texts.Add(Ui.Get(d, "msgbox_text"));
							d.Close();
						}
					});
					Assert.Equal(new object[] { "IMFileTreeViewRenameForm", "MessageBoxForm" }, seen.ToArray());
					// The failure text is Text_Rename + Text_Fail + " " + the old name.
					Assert.Equal(Global.Text_Rename + Global.Text_Fail + " notes.txt", texts[0]);
					Assert.Null(node(view, "notes.txt"));
					Assert.NotNull(node(view, "minutes.txt"));
					// The size moves to the new key unchanged.
					Assert.Equal("5000", view.fileList["91232001#minutes.txt"]);

					select(view, "photo.bin");
					texts.Clear();
					confirm(delegate { Ui.Call(view, "MenuDelete_Click", null, EventArgs.Empty); }, texts);
					// The question names the selected file after a newline.
					Assert.Equal(Global.Text_Delete + "\nphoto.bin?", texts[0]);
					Assert.Null(node(view, "photo.bin"));
					// Only minutes.txt is left: 5000 / 1024 = 4.88 KB; this title has no quota
					// part.
					Assert.Equal(Global.Text_CoOLFileTreeView + " - 4.88 KB", view.Text);
					// Sorting rebuilds the list, so photo.bin staying absent shows the delete
					// reached the data the list is built from, not only the node.
					Ui.Call(view, "submenuSort_Click", Ui.Get(view, "submenuSortSize"), EventArgs.Empty);
					Assert.Null(node(view, "photo.bin"));
					// Asks the gateway directly; each entry is key, tab, size, tab.
					string list = new CooLProtocol1().getIMFileList();
					Assert.Contains("91232001#minutes.txt\t5000\t", list);
					Assert.DoesNotContain("photo.bin", list);
				}
				finally
				{
					closeWindows();
				}
			}
		}

		/// <summary>
		/// 10 * 1024 * 1024 + 1 = 10485761 bytes is one byte over the 10 MB store, so the gateway
		/// refuses it, and its text is the only box.
		/// </summary>
		[Fact]
		public void AnUploadTheFullStoreRefusesIsShownAsAnError()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91232031");
				actAs("91232031");
				Global.ini.IniWriteValue("CoOL!", "AutoOpenAfterSend", "0");
				string dir = folder();
				try
				{
					Global.fileTransfer = new FileTransfer();
					FileTransfer transfers = Global.fileTransfer;
					Assert.True(transfers.upload(Global.mobileNo, file(dir, "big.bin", 10 * 1024 * 1024 + 1, 4)));
					ArrayList texts = waitForTransfers();
					Assert.Equal(new object[] { "Not enough space left in the CoOL! disk of 91232031" }, texts.ToArray());
					// The single unit is the first control of panel1; both its info label and its
					// cancel link end up showing the error text.
					Control unit = ((Panel)Ui.Get(transfers, "panel1")).Controls[0];
					Assert.EndsWith(Global.Text_Error, ((Label)Ui.Get(unit, "labelInfo")).Text);
					Assert.Equal(Global.Text_Error, ((LinkLabel)Ui.Get(unit, "labelCancel")).Text);
				}
				finally
				{
					closeWindows();
					Directory.Delete(dir, true);
				}
			}
		}

		[Fact]
		public void ABoxOfAnUploadThreadShowsOnTheMainWindowsThread()
		{
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				// errorHandler runs on a thread other than the main window's; the single
				// MessageBoxForm seen through Ui.Dialogs on this thread shows the box was moved to
				// that thread.
				Thread upload = new Thread(delegate() { CooLProtocol1.errorHandler("M0001", false); });
				ArrayList seen = Ui.Dialogs(delegate
				{
					upload.Start();
					// Pumps messages for up to 10 seconds so the box posted to this thread can
					// appear and be answered.
					for (DateTime until = DateTime.Now.AddSeconds(10); upload.IsAlive && DateTime.Now < until; Thread.Sleep(20))
						Application.DoEvents();
				});
				Assert.Equal(new object[] { "MessageBoxForm" }, seen.ToArray());
			}
		}

		[Fact]
		public void AnUploadWaitsForItsUnitsWindowBeforeChangingIt()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm main = Ui.MainWindow())
			using (Form form = new Form())
			{
				main.Show();
				gateway.LogIn("91232021");
				actAs("91232021");
				string dir = folder();
				try
				{
					// The unit starts its upload before any window holds it, as the transfer window makes it.
					FileTransferUnit unit = new FileTransferUnit("91232021", file(dir, "early.txt", 3000, 3), 0, 0, true);
					LinkLabel cancel = (LinkLabel)Ui.Get(unit, "labelCancel");
					// After a second with no window, the cancel link is still disabled, which
					// shows the upload thread has not yet changed the unit.
					Thread.Sleep(1000);
					Assert.False(cancel.Enabled);
					Thread upload = (Thread)Ui.Get(unit, "updownloadThread");
					ArrayList seen = Ui.Dialogs(delegate
					{
						// Once the unit sits in a shown form, the thread goes on, shows its
						// success box and ends; the loop waits up to 30 seconds for that.
						form.Controls.Add(unit);
						form.Show();
						for (DateTime until = DateTime.Now.AddSeconds(30); upload.IsAlive && DateTime.Now < until; Thread.Sleep(20))
							Application.DoEvents();
					});
					Assert.Equal(new object[] { "MessageBoxForm" }, seen.ToArray());
					Assert.Equal(Global.Text_Success, cancel.Text);
					// The gateway keeps uploads under Data/files/<number>/<number>#<name>.
					Assert.True(File.Exists(Path.Combine(Path.Combine(Path.Combine(gateway.Data, "files"), "91232021"), "91232021#early.txt")));
				}
				finally
				{
					Directory.Delete(dir, true);
				}
			}
		}

		[Fact]
		public void FileDroppedOnAFriendReachesItsChatAndStore()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				gateway.LogIn("91232011");
				gateway.LogIn("91232012");
				actAs("91232011");
				Global.ini.IniWriteValue("CoOL!", "AutoOpenAfterSend", "0");
				Global.ini.IniWriteValue("IM", "viewMode", "1");
				Global.friendImageIndex.Clear();
				Global.friendImageIcon.Clear();
				AddrBookGlobal.addrBookDataList = new SortedList();
				// Bob is the only contact, in the only group, so Nodes[0].Nodes[0] is his node.
				AddrBookGlobal.addrBookDataList.Add("91232012", new AddrBookData("Friends", "Bob", "91232012", "101", "2", "V3", 3, 0, 1, "", "Bob", "", ""));
				string dir = folder();
				string dropped = file(dir, "plan.doc", 9000, 3);
				UsersPanel panel = new UsersPanel();
				try
				{
					Global.UsersPanel = panel;
					panel.initIMTreeView(true, false, false);
					TreeNode bob = panel.tree.treeView1.Nodes[0].Nodes[0];
					Assert.Equal("Bob", bob.Text);
					ArrayList texts = new ArrayList();
					// The drop handler is called with Bob's node and the path; the confirmation
					// text names the file.
					confirm(delegate { Ui.Call(panel.tree, "uploadDroppedFile", bob, new string[] { dropped }); }, texts);
					Assert.Contains("plan.doc", (string)texts[0]);
					Assert.Equal(new object[] { Global.Text_Success }, waitForTransfers().ToArray());
					// The windows of the first account are disposed before the test switches to
					// Bob's number.
					closeWindows();

					actAs("91232012");
					AddrBookGlobal.addrBookDataList = new SortedList();
					AddrBookGlobal.addrBookDataList.Add("91232011", new AddrBookData("Friends", "Ann", "91232011", "101", "2", "V3", 3, 0, 1, "", "Ann", "", ""));
					Global.imAdmin = new IMAdmin();
					// Bob's local history is removed first, so the notice found below cannot come
					// from an earlier run.
					File.Delete(Global.imAdmin.mesgFile);
					Global.imAdmin.popIMWindow(null, null, null, false);
					IMChat chat = (IMChat)Global.imAdmin.imForms["91232011"];
					// 9000 / 1024 = 8.79 KB.
					Assert.Contains("plan.doc (8.79 KB)", chat.chatBox.Text);
					chat.Close();

					Global.fileTreeView = new IMFileTreeView();
					IMFileTreeView view = Global.fileTreeView;
					view.Show();
					// The sender's folder is named from Bob's book entry as "Ann (91232011)".
					Assert.Equal("Ann (91232011)", node(view, "plan.doc").Parent.Text);
					string saved = folder();
					Global.ini.IniWriteValue("IM", "LastSavedFolder", saved);
					select(view, "plan.doc");
					confirm(delegate { Ui.Call(view, "MenuDownloadOverwrite_Click", null, EventArgs.Empty); }, texts);
					Assert.Empty(waitForTransfers());
					Assert.Equal(File.ReadAllBytes(dropped), File.ReadAllBytes(Path.Combine(saved, "plan.doc")));
				}
				finally
				{
					closeWindows();
					panel.Dispose();
					Global.UsersPanel = null;
				}
			}
		}
	}
}
