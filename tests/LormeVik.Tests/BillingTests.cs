/*
 * Covers the billing history. Sends made through CooLProtocol1 while logged in to a GatewayProcess
 * must show up in the history, which the main window guards with a password dialog. sendThree
 * makes three sends that bill four recipients. history answers every dialog the History button
 * opens and copies the billing grid's cells, while the last test reads the stored records directly
 * through BillingDataManager. AddrBookGlobal.addrBookDataList decides how recipients are named, so
 * the tests set it first.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.BillingHistory;
using LormeVik.BillingHistory.Data;
using LormeVik.BillingHistory.Dialog;
using LormeVik.Dialogs.PasswordRequest;
using Xunit;

namespace LormeVik.Tests
{
	public class BillingTests
	{
		/// <summary>
		/// Sends as the composers do: an SMS to two recipients, a Chinese SMS, then a wallpaper as a WAP push.
		/// </summary>
		static void sendThree()
		{
			// Each send runs inside Ui.Dialogs so any box it opens does not block the test; every
			// send must return the reply M0002.
			string reply = null;
			Ui.Dialogs(delegate { reply = new CooLProtocol1().uploadSMSMessage("91230801,91230802", "Dinner at eight", false, null, false); });
			Assert.Equal("M0002", reply);
			Ui.Dialogs(delegate { reply = new CooLProtocol1().uploadSMSMessage("91230803", "你好，今晚一起吃饭吗？", true, null, false); });
			Assert.Equal("M0002", reply);
			// A real 128×128 JPEG is written to a temp file for the upload and deleted right after
			// it.
			string jpg = Path.Combine(Path.GetTempPath(), "billing-" + Guid.NewGuid().ToString("N") + ".jpg");
			using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(128, 128))
				picture.Save(jpg, System.Drawing.Imaging.ImageFormat.Jpeg);
			Ui.Dialogs(delegate { reply = new CooLProtocol1().uploadDiyFile(jpg, "91230804,", 0, "My wallpaper"); });
			File.Delete(jpg);
			Assert.Equal("M0002", reply);
		}

		/// <summary>
		/// Clicks History on the main window; the password box gets the text and OK, then Cancel if it is still open.
		/// Returns the dialogs seen; the billing window's rows (as shown) go to rows.
		/// </summary>
		static ArrayList history(MainForm.MainForm form, string password, ArrayList messages, ArrayList rows)
		{
			// The password dialog gets one OK, then Cancel if it is still open, so a wrong
			// password cannot hold the test.
			return Ui.Dialogs(delegate { Ui.Call(form, "historyCoolButton_Click", null, EventArgs.Empty); }, delegate(Form d)
			{
				if (d is PasswordRequestDialog)
				{
					((TextBox)Ui.Get(d, "passwordTextBox")).Text = password;
					Ui.Call(d, "okButton_Click", null, EventArgs.Empty);
					if (!d.IsDisposed)
						Ui.Call(d, "cancelButton_Click", null, EventArgs.Empty);
				}
				else if (d is BillingForm)
				{
					// Only the first six columns are copied, and the cell text is read through the
					// grid, so rows hold what the window shows rather than the raw table values.
					System.Windows.Forms.DataGrid grid = (System.Windows.Forms.DataGrid)Ui.Get(d, "objBillingDataGrid");
					Assert.True(grid.Visible);
					DataTable table = (DataTable)grid.DataSource;
					for (int row = 0; row < table.Rows.Count; row++)
					{
						string[] cells = new string[6];
						for (int column = 0; column < 6; column++)
							cells[column] = grid[row, column].ToString();
						rows.Add(cells);
					}
					d.Close();
				}
				else
				{
					// Any other dialog is read as a message box: the text of its messageLabel is
					// collected.
					messages.Add(((Label)Ui.Get(d, "messageLabel")).Text);
					d.Close();
				}
			});
		}

		/// <summary>
		/// A wrong password shows Text_PasswordRequestWrong, clears boolCanOpenBillingDialog and
		/// opens no billing window. An empty password on the second try opens none either, and no
		/// rows are ever collected.
		/// </summary>
		[Fact]
		public void WrongPasswordShowsItsMessageAndNoBillingWindow()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				gateway.LogIn("91230800");
				sendThree();
				ArrayList messages = new ArrayList();
				ArrayList rows = new ArrayList();
				ArrayList seen = history(form, "secrets", messages, rows);
				Assert.Contains("PasswordRequestDialog", seen.ToArray());
				Assert.DoesNotContain("BillingForm", seen.ToArray());
				Assert.Equal(new object[] { Global.Text_PasswordRequestWrong }, messages.ToArray());
				Assert.False(Global.boolCanOpenBillingDialog);

				seen = history(form, "", messages, rows);
				Assert.DoesNotContain("BillingForm", seen.ToArray());
				Assert.Equal(0, rows.Count);
			}
		}

		/// <summary>
		/// The first SMS has two recipients, so three sends give four rows, newest first. The
		/// wallpaper push comes first with charge 2, then the Chinese SMS with charge 1 and its
		/// text intact, then the first send's second recipient before its first. The ordinal check
		/// on the time column confirms descending order, and the time starts with today's date.
		/// </summary>
		[Fact]
		public void RightPasswordListsTheSendsNewestFirstWithChineseReadable()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				gateway.LogIn("91230800");
				// An empty book, so recipients show as bare numbers rather than names.
				AddrBookGlobal.addrBookDataList = new SortedList();
				sendThree();
				ArrayList messages = new ArrayList();
				ArrayList rows = new ArrayList();
				ArrayList seen = history(form, "secret", messages, rows);
				Assert.Contains("BillingForm", seen.ToArray());
				Assert.Equal(0, messages.Count);

				// time, service, recipient, status, content, charge; one row per recipient
				Assert.Equal(4, rows.Count);
				string[] wap = (string[])rows[0];
				Assert.Equal(new string[] { "WAP", "91230804", Global.Text_Success, "My wallpaper", "2" }, new string[] { wap[1], wap[2], wap[3], wap[4], wap[5] });
				string[] chinese = (string[])rows[1];
				Assert.Equal(new string[] { Global.Text_SMS, "91230803", Global.Text_Success, "你好，今晚一起吃饭吗？", "1" }, new string[] { chinese[1], chinese[2], chinese[3], chinese[4], chinese[5] });
				Assert.Equal("91230802", ((string[])rows[2])[2]);
				Assert.Equal("91230801", ((string[])rows[3])[2]);
				Assert.Equal("Dinner at eight", ((string[])rows[3])[4]);
				for (int i = 1; i < rows.Count; i++)
					Assert.True(string.CompareOrdinal(((string[])rows[i - 1])[0], ((string[])rows[i])[0]) >= 0);
				Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), wap[0]);
			}
		}

		/// <summary>
		/// What the history holds for an MMS without text, a Latin-1 text over two lines and a contact of the book.
		/// </summary>
		[Fact]
		public void MmsWithoutTextShowsDiyAndTextsAndNamesComeBackAsSent()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91230810");
				AddrBookGlobal.addrBookDataList = new SortedList();
				AddrBookGlobal.addrBookDataList.Add("91230811", new AddrBookData("Friends", "Ann", "91230811", "101", "2", "V3", 0, 0, 0, "", "Ann", "", ""));
				string reply = null;
				Ui.Dialogs(delegate { reply = new CooLProtocol1().uploadSMSMessage("91230811", "Café at 8\nor 9", true, null, false); });
				Assert.Equal("M0002", reply);

				string folder = Path.Combine(Path.GetTempPath(), "billing-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				string jpg = Path.Combine(folder, "photo.jpg");
				string mid = Path.Combine(folder, "tune.mid");
				// The image and the tune are 2000 and 300 zero bytes, and the MMS is sent with
				// empty text.
				File.WriteAllBytes(jpg, new byte[2000]);
				File.WriteAllBytes(mid, new byte[300]);
				Ui.Dialogs(delegate { reply = new CooLProtocol1().sendMMS("91230812,", "", jpg, mid); });
				Directory.Delete(folder, true);
				Assert.Equal("M0002", reply);

				// Records are read back from the billing file rather than the window, newest
				// first. The MMS is entry 0, showing Text_DIY for its missing text, with charge 3.
				// The SMS keeps its accented text and line break and names its recipient from the
				// book as nickname plus number. Each record's stored Type code is checked as well.
				new BillingDataManager().loadBillingFile();
				Assert.Equal(2, BillingGlobal.billingDataList.Count);
				BillingData mms = (BillingData)BillingGlobal.billingDataList[0];
				Assert.Equal(new string[] { Global.Text_MMS, "91230812", Global.Text_DIY, "3" }, new string[] { mms.Service, mms.Recipient, mms.Content, mms.Charge });
				BillingData sms = (BillingData)BillingGlobal.billingDataList[1];
				Assert.Equal(new string[] { Global.Text_SMS, "Ann (91230811)", "Café at 8\nor 9", "1" }, new string[] { sms.Service, sms.Recipient, sms.Content, sms.Charge });
				Assert.Equal(0x21, sms.Type);
				Assert.Equal(0x81, mms.Type);
				// The book is emptied again so the named contact does not carry into later tests.
				AddrBookGlobal.addrBookDataList = new SortedList();
			}
		}
	}
}
