/*
 * Exercises the SMS composer, saved messages and send-file panel in DIYFormDialog against a
 * GatewayProcess, which appends each message it accepts to a per-account file under Data/sent.
 * logIn prepares each test by logging the number in, writing an address book of two contacts, and
 * deleting any saved-messages file for that number, so every test starts from the same state.
 * Sends are driven by calling the panels' click handlers inside Ui.Dialogs, which returns the type
 * names of the windows that opened, and the tests compare those names and the gateway's lines. The
 * file upload runs on a worker thread, so it uses Ui.WorkerDialogs.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.AddressBook.Dialog;
using LormeVik.DIYDialog;
using LormeVik.SMSMessage;
using LormeVik.SMSMessage.SMSSaveMessage;
using Xunit;

namespace LormeVik.Tests
{
	public class SmsTests
	{
		/// <summary>
		/// Registers, confirms and logs the number in, with a saved book of two contacts.
		/// </summary>
		static void logIn(GatewayProcess gateway, string mobile)
		{
			gateway.LogIn(mobile);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "user"));
			// The SortedList orders contacts by number, which sets the order in which picked
			// recipients are appended.
			AddrBookGlobal.addrBookDataList = new SortedList();
			AddrBookGlobal.addrBookDataList.Add("91230601", new AddrBookData("Family", "Ann", "91230601", "101", "2", "V3", 0, 0, 0, "", "Ann", "", ""));
			AddrBookGlobal.addrBookDataList.Add("91230602", new AddrBookData("Work", "Bob", "91230602", "101", "2", "V3", 0, 0, 0, "", "Bob", "", ""));
			new AddrBookDataManager().saveAddressBookFile(false);
			// Deleting the saved-messages file gives each test an empty list.
			File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "user"), mobile + "SMSSaveMessage.dat"));
		}

		static string[] sent(GatewayProcess gateway, string mobile)
		{
			string file = Path.Combine(Path.Combine(gateway.Data, "sent"), mobile + ".txt");
			// A missing file means nothing was sent and gives an empty array.
			return File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0];
		}

		static ArrayList send(SMSMessageBoxPanel panel)
		{
			return Ui.Dialogs(delegate { Ui.Call(panel, "btnSend_Click", null, EventArgs.Empty); });
		}

		/// <summary>
		/// Checks every contact of the book in the SELECTPEOPLE address book and confirms it.
		/// </summary>
		static void pickAll(Form dialog)
		{
			// Top-level nodes are groups; only the contact nodes under them are checked.
			foreach (TreeNode groupNode in ((TreeView)Ui.Get(dialog, "treeViewContact")).Nodes)
			{
				foreach (TreeNode contactNode in groupNode.Nodes)
					contactNode.Checked = true;
			}
			Ui.Call(dialog, "btnOK_Click", null, EventArgs.Empty);
			// Closes the book only if OK left it open, so the dialog loop ends.
			if (dialog.Visible)
				dialog.Close();
		}

		[Fact]
		public void SmsToTwoPickedAndOneTypedRecipientIsSentAndHeldByTheGateway()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				logIn(gateway, "91230600");
				using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
				{
					dialog.Show();
					SMSMessageBoxPanel panel = dialog.getSMSMessageBoxPanel();
					((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230603";
					ArrayList seen = Ui.Dialogs(delegate { Ui.Call(panel, "btnRecipient_Click", null, EventArgs.Empty); }, delegate(Form d) { pickAll(d); });
					Assert.Contains("AddrBookForm", seen.ToArray());
					// The typed number stays first and the picked ones follow in book order.
					Assert.Equal("91230603,91230601,91230602", ((TextBox)Ui.Get(panel, "txtBoxPeople")).Text);

					panel.setMessageText("Dinner at eight");
					seen = send(panel);
					Assert.Contains("SendSuccessDialog", seen.ToArray());
					string[] lines = sent(gateway, "91230600");
					Assert.Equal(1, lines.Length);
					// Each gateway line ends with a type code, the recipients and the text, joined
					// by '|'.
					Assert.EndsWith("|43|91230603,91230601,91230602|Dinner at eight", lines[0]);
				}
			}
		}

		[Fact]
		public void EmptyMessageAndBadNumberAreStoppedBeforeSending()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				logIn(gateway, "91230610");
				using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
				{
					dialog.Show();
					SMSMessageBoxPanel panel = dialog.getSMSMessageBoxPanel();
					((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230611";
					// Blank text is stopped with one dialog that is not SendSuccessDialog.
					panel.setMessageText("   ");
					ArrayList seen = send(panel);
					Assert.Equal(1, seen.Count);
					Assert.DoesNotContain("SendSuccessDialog", seen.ToArray());

					((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230611,12ab";
					panel.setMessageText("Hello");
					seen = send(panel);
					Assert.Equal(1, seen.Count);
					Assert.DoesNotContain("SendSuccessDialog", seen.ToArray());
					// Neither attempt reached the gateway.
					Assert.Equal(0, sent(gateway, "91230610").Length);
				}
				string reply = null;
				// Called directly, the protocol passes the malformed list on; the gateway answers
				// "E0011" and SendFailDialog appears.
				ArrayList failed = Ui.Dialogs(delegate { reply = new CooLProtocol1().uploadSMSMessage("123,", "Hello", false, null, false); });
				Assert.Equal("E0011", reply);
				Assert.Contains("SendFailDialog", failed.ToArray());
			}
		}

		[Fact]
		public void UnicodeMessageGoesAsUnicodeAndLongMessageAsLongSms()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				logIn(gateway, "91230620");
				using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
				{
					dialog.Show();
					SMSMessageBoxPanel panel = dialog.getSMSMessageBoxPanel();
					((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230621";
					panel.setMessageText("你好，今晚一起吃饭吗？");
					ArrayList seen = send(panel);
					Assert.Contains("SendSuccessDialog", seen.ToArray());

					// 204 characters, which the limit window counts as 2 messages.
					string longText = new string('a', 200) + " end";
					panel.setMessageText(longText);
					seen = Ui.Dialogs(delegate { Ui.Call(panel, "btnSend_Click", null, EventArgs.Empty); }, delegate(Form d)
					{
						if (d is LormeVik.SMSMessage.SMSLimitExceed.SMSLimitExceedForm)
						{
							Assert.Equal("2", ((Label)Ui.Get(d, "labelNumOfSMSMessage")).Text);
							// Confirming in the limit window lets the send go on.
							Ui.Call(d, "picBoxConfirmBtn_Click", null, EventArgs.Empty);
						}
						else
							d.Close();
					});
					Assert.Contains("SMSLimitExceedForm", seen.ToArray());
					Assert.Contains("SendSuccessDialog", seen.ToArray());

					string[] lines = sent(gateway, "91230620");
					Assert.Equal(2, lines.Length);
					Assert.EndsWith("|43|91230621|你好，今晚一起吃饭吗？", lines[0]);
					// The two sends are stored in order with different type codes: 43 for the
					// first, 41 for the long one.
					Assert.EndsWith("|41|91230621|" + longText, lines[1]);
				}
			}
		}

		[Fact]
		public void SavedMessageReopensFromTheSavedMessagesAndCanBeEdited()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				logIn(gateway, "91230630");
				using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
				{
					dialog.Show();
					SMSMessageBoxPanel panel = dialog.getSMSMessageBoxPanel();
					panel.setMessageText("First line\r\nsecond line");
					Ui.Dialogs(delegate { Ui.Call(panel, "btnSave_Click", null, EventArgs.Empty); });
					// Two saves give two saved rows; the line break in the first is kept.
					panel.setMessageText("Another");
					Ui.Dialogs(delegate { Ui.Call(panel, "btnSave_Click", null, EventArgs.Empty); });
					panel.setMessageText("");

					string second = null;
					ArrayList seen = Ui.Dialogs(delegate { Ui.Call(panel, "btnSavedMessages_Click", null, EventArgs.Empty); }, delegate(Form d)
					{
						try
						{
							DataGrid grid = (DataGrid)Ui.Get(d, "objSaveMessageDataGrid");
							// Column 1 of row 1 holds the second saved text.
							second = grid[1, 1].ToString();
							grid.CurrentCell = new DataGridCell(0, 0);
							// Double-clicking row 0 loads that message into the composer.
							Ui.Call(d, "objSaveMessageDataGrid_DoubleClick", null, EventArgs.Empty);
						}
						finally
						{
							// The double-click may already have closed the form, so Close runs
							// only if it is not disposed.
							if (!d.IsDisposed)
								d.Close();
						}
					});
					Assert.Contains("SMSSaveMessageForm", seen.ToArray());
					Assert.Equal("Another", second);
					Assert.Equal("First line\r\nsecond line", ((TextBox)Ui.Get(panel, "txtBoxMessage")).Text);
					// Loading a saved message leaves SaveNewMessage true.
					Assert.True(panel.SaveNewMessage);

					panel.EditMode = true;
					// With EditMode set and RowNo 2, saving replaces that entry instead of adding
					// one, so the file still decrypts to 4 items and the last one is the edited
					// text.
					panel.RowNo = 2;
					panel.setMessageText("Another, edited");
					Ui.Dialogs(delegate { Ui.Call(panel, "btnSave_Click", null, EventArgs.Empty); });
					ArrayList list = panel.decryptData(Path.Combine(Path.Combine(Application.StartupPath, "user"), "91230630SMSSaveMessage.dat"));
					Assert.Equal(4, list.Count);
					Assert.Equal("Another, edited", list[3]);
				}
			}
		}

		[Fact]
		public void DroppedTextFileOpensTheComposerWithItsText()
		{
			string file = Path.Combine(Path.GetTempPath(), "sms-drop-" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(file, "Text from a file", Encoding.ASCII);
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				logIn(gateway, "91230640");
				string text = null;
				// openDIY receives the dropped paths as one string[] argument and opens the
				// composer with the file's text.
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(form, "openDIY", new object[] { new string[] { file } }); }, delegate(Form d)
				{
					if (d is DIYFormDialog)
						text = ((TextBox)Ui.Get(((DIYFormDialog)d).getSMSMessageBoxPanel(), "txtBoxMessage")).Text;
					d.Close();
				});
				Assert.Contains("DIYFormDialog", seen.ToArray());
				Assert.Equal("Text from a file", text);
			}
			File.Delete(file);
		}
		[Fact]
		public void SendFileToTwoPhonesSucceedsAndAFileOverTheLimitIsRefused()
		{
			string file = Path.Combine(Path.GetTempPath(), "sms-send-" + Guid.NewGuid().ToString("N") + ".jpg");
			File.WriteAllBytes(file, new byte[2048]);
			string big = Path.Combine(Path.GetTempPath(), "sms-big-" + Guid.NewGuid().ToString("N") + ".jpg");
			// One byte over Global.MAX_UPLOAD_SIZE.
			File.WriteAllBytes(big, new byte[Global.MAX_UPLOAD_SIZE + 1]);
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm main = Ui.MainWindow())
			{
				main.Show();
				logIn(gateway, "91230650");
				using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.SendFile))
				{
					dialog.Show();
					// The oversized file brings up one window and leaves the file box empty.
					ArrayList seen = Ui.Dialogs(delegate { dialog.showSendFilePanel(big); });
					Assert.Equal(1, seen.Count);
					Control panel = ((Control)Ui.Get(dialog, "sendFilePanel"));
					Assert.Equal("", ((TextBox)Ui.Get(panel, "textBoxFile")).Text);

					dialog.showSendFilePanel(file);
					Assert.Equal(file, ((TextBox)Ui.Get(panel, "textBoxFile")).Text);
					((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230651,91230652";
					// The upload runs on its own thread; its result dialog opens on the main window's.
					seen = Ui.WorkerDialogs(delegate { Ui.Call(panel, "btnConfirmSend_Click", null, EventArgs.Empty); }, "uploadDIYImage");
					Assert.Equal(new object[] { "SendSuccessDialog" }, seen.ToArray());
					string[] lines = sent(gateway, "91230650");
					Assert.Equal(1, lines.Length);
					// The upload is stored with code 103 and both recipients.
					Assert.Contains("|103|91230651,91230652", lines[0]);
				}
			}
			File.Delete(file);
			File.Delete(big);
		}

		[Fact]
		public void FileDroppedAfterTheRecipientsIsSizedAndCanBeSent()
		{
			string file = Path.Combine(Path.GetTempPath(), "sms-dropped-" + Guid.NewGuid().ToString("N") + ".jpg");
			File.WriteAllBytes(file, new byte[2048]);
			using (MainForm.MainForm main = Ui.MainWindow())
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.SendFile))
			{
				main.Show();
				dialog.Show();
				Control panel = ((Control)Ui.Get(dialog, "sendFilePanel"));
				((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230661";
				DataObject data = new DataObject(DataFormats.FileDrop, new string[] { file });
				// The drop is passed in as a Copy with the file path in FileDrop format.
				Ui.Call(panel, "SendFilePanel_DragDrop", panel, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
				Assert.Equal(file, ((TextBox)Ui.Get(panel, "textBoxFile")).Text);
				// The size box shows byteFormat of the file's 2048 bytes.
				Assert.Equal(Library.Common.byteFormat(2048), ((TextBox)Ui.Get(panel, "textFileSize")).Text);
				// With recipients and a file both set, the send button is enabled; no gateway is
				// needed for this.
				Assert.True(((Library.CoolButton.CoolButton)Ui.Get(panel, "btnConfirmSend")).EnableBtn);
			}
			File.Delete(file);
		}
	}
}
