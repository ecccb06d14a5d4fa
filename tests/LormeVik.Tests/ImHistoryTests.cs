/*
 * Tests for IMHistory that build an encrypted history file through IMAdmin.appendMesg, open the
 * window, and feed mouse events straight into its DataGrid. records decrypts the file and splits
 * it into its records, so deletes are checked against the file as well as against the grid and the
 * text box. The grid's column 1 holds a delete button per row. A row is removed only when the
 * press and the release both fall on that row's button.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.IM;
using LormeVik.Library;
using Xunit;

namespace LormeVik.Tests
{
	public class ImHistoryTests
	{
		const string Me = "91230701";
		const string Ann = "91230702";

		/// <summary>
		/// A fresh history file as chatting writes it: three messages with Ann (one in Chinese) and,
		/// between them, one from another contact.
		/// </summary>
		static void chatted()
		{
			// The number is set before IMAdmin is created, and its history file is deleted, so
			// each test starts with only the four messages below.
			Global.mobileNo = Me;
			Global.nickname = "";
			Global.imAdmin = new IMAdmin();
			System.IO.File.Delete(Global.imAdmin.mesgFile);
			AddrBookGlobal.addrBookDataList = new SortedList();
			AddrBookGlobal.addrBookDataList[Ann] = new AddrBookData("Friends", "Ann", Ann, "", "", "", 3, 0, 1, "", "Ann", "", "");
			AddrBookGlobal.boolHasModified = false;
			// The fourth argument is false only for this message, and the grid shows it as sent by
			// Me while the others are shown as from Ann.
			Global.imAdmin.appendMesg(Ann, "Hello Ann", null, false, false);
			Global.imAdmin.appendMesg(Ann, "你好，明天见", null, true, false);
			Global.imAdmin.appendMesg("91230703", "Not for Ann", null, true, false);
			Global.imAdmin.appendMesg(Ann, "See you", null, true, false);
		}

		/// <summary>
		/// The records of the history file, decrypted, one char per byte.
		/// </summary>
		static string[] records()
		{
			byte[] plain = Common.DecryptFileBytes(Global.imAdmin.mesgFile, Global.encryptionPassword);
			// iso-8859-1 turns each byte into one char, so records compare byte for byte whatever
			// encoding the Chinese text uses; empty pieces between delimiters are dropped.
			return Encoding.GetEncoding("iso-8859-1").GetString(plain).Split(new string[] { Global.DELIMITERSTRING }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// The centre of a row's delete button: the cell's padding (12, 5) and its 16x16 image.
		/// </summary>
		static Point deleteButton(System.Windows.Forms.DataGrid grid, int row)
		{
			// Worked out: 12 + 16 / 2 = 20 across and 5 + 16 / 2 = 13 down from the cell's corner.
			Rectangle cell = grid.GetCellBounds(row, 1);
			return new Point(cell.X + 20, cell.Y + 13);
		}

		static void mouse(System.Windows.Forms.DataGrid grid, string handler, Point at)
		{
			// OnMouseDown and OnMouseUp are protected members of Control, so they are called by
			// reflection to feed clicks with no real input; DoEvents lets the grid act on them.
			typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
			Application.DoEvents();
		}

		static IMHistory open(out System.Windows.Forms.DataGrid grid, out RichTextBox text)
		{
			// tall enough that the three messages need no scrolling (see Ui.MainWindow)
			Global.ini.IniWriteValue("IM", "IMHistoryWidth" + Me, "640");
			Global.ini.IniWriteValue("IM", "IMHistoryHeight" + Me, "600");
			IMHistory history = new IMHistory(Ann, "Ann");
			history.Show();
			Application.DoEvents();
			grid = (System.Windows.Forms.DataGrid)Ui.Get(history, "dataGridHistory");
			text = (RichTextBox)Ui.Get(history, "richTextBox1");
			return history;
		}

		[Fact]
		public void HistoryShowsTheContactsMessagesInOrderAndItsDeleteCellRemovesOne()
		{
			chatted();
			string[] before = records();
			System.Windows.Forms.DataGrid grid;
			RichTextBox text;
			IMHistory history = open(out grid, out text);
			try
			{
				int first = text.Text.IndexOf("Hello Ann");
				int second = text.Text.IndexOf("你好，明天见");
				int third = text.Text.IndexOf("See you");
				Assert.True(first >= 0 && first < second && second < third, text.Text);
				Assert.DoesNotContain("Not for Ann", text.Text);

				DataTable rows = (DataTable)grid.DataSource;
				Assert.Equal(3, rows.Rows.Count);
				Assert.StartsWith(Me + " (", (string)rows.Rows[0][0]);
				Assert.EndsWith("\nHello Ann", (string)rows.Rows[0][0]);
				Assert.StartsWith(Ann + " (", (string)rows.Rows[1][0]);
				Assert.EndsWith("\n你好，明天见", (string)rows.Rows[1][0]);
				Assert.EndsWith("\nSee you", (string)rows.Rows[2][0]);

				// Row 1 is the Chinese message, which is record 1 of the file; record 2, the other
				// contact's message, must stay.
				mouse(grid, "OnMouseDown", deleteButton(grid, 1));
				mouse(grid, "OnMouseUp", deleteButton(grid, 1));

				Assert.Equal(new string[] { before[0], before[2], before[3] }, records());
				rows = (DataTable)grid.DataSource;
				Assert.Equal(2, rows.Rows.Count);
				Assert.EndsWith("\nSee you", (string)rows.Rows[1][0]);
				Assert.DoesNotContain("你好", text.Text);
				Assert.Contains("See you", text.Text);
			}
			finally
			{
				history.Close();
			}
		}

		[Fact]
		public void ADeletePressedButReleasedOnAnotherRowOrOutsideTheRowsDeletesNothing()
		{
			chatted();
			string[] before = records();
			System.Windows.Forms.DataGrid grid;
			RichTextBox text;
			IMHistory history = open(out grid, out text);
			try
			{
				Rectangle message = grid.GetCellBounds(1, 0);
				mouse(grid, "OnMouseDown", deleteButton(grid, 0));
				// Pressed on row 0's button but released on row 1's message cell.
				mouse(grid, "OnMouseUp", new Point(message.X + 10, message.Y + 10));
				Assert.Equal(before, records());

				// Released outside every cell, the press leaves nothing for a later release on the button.
				Rectangle last = grid.GetCellBounds(2, 1);
				mouse(grid, "OnMouseDown", deleteButton(grid, 0));
				mouse(grid, "OnMouseUp", new Point(last.X + 10, last.Bottom + 40));
				// A release on the button with no press of its own.
				mouse(grid, "OnMouseUp", deleteButton(grid, 0));

				Assert.Equal(before, records());
				Assert.Equal(3, ((DataTable)grid.DataSource).Rows.Count);
			}
			finally
			{
				history.Close();
			}
		}
	}
}
