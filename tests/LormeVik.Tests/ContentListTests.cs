/*
 * Shows each list page of the home screen in a DIYFormDialog and checks its DataGrids row by row,
 * then drives the paging buttons, folder tiles and row double-clicks by handler name. rows reads a
 * grid through its CurrencyManager, so the count and the first-column texts are what the user
 * sees. doubleClick selects a row by its text before calling the page's handler. The tests check
 * that a double-click hides the page and fills the matching editor in the dialog, and that
 * showContentPage brings the page back for a second pick.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LormeVik.ContentPanels.MMS;
using LormeVik.ContentPanels.Ringtone;
using LormeVik.ContentPanels.SMS;
using LormeVik.ContentPanels.Voice;
using LormeVik.DIYDialog;
using LormeVik.Library.CoolButton;
using LormeVik.RingTone;
using LormeVik.SMSMessage;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The list pages of the home screen: SMS templates, MMS catalogue, voice greetings and ring tones,
	/// each shown in a DIY dialog as the home screen shows it.
	/// </summary>
	public class ContentListTests
	{
		static void show(DIYFormDialog dialog, Control page)
		{
			Ui.Shipped("content");
			dialog.Show();
			dialog.showContentPage(page);
			Application.DoEvents();
		}

		/// <summary>The texts of a grid's rows, as it shows them.</summary>
		static string[] rows(System.Windows.Forms.DataGrid grid)
		{
			// The count is the number of rows bound to the grid, and column 0 of each row holds
			// the shown text.
			CurrencyManager cm = (CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember];
			string[] result = new string[cm.Count];
			for (int i = 0; i < cm.Count; i++)
				result[i] = grid[i, 0].ToString();
			return result;
		}

		static System.Windows.Forms.DataGrid grid(object page, string name)
		{
			return (System.Windows.Forms.DataGrid)Ui.Get(page, name);
		}

		static void click(object page, string handler)
		{
			Ui.Call(page, handler, null, EventArgs.Empty);
		}

		/// <summary>Double-clicks the row of a grid that shows the text.</summary>
		static void doubleClick(object page, string gridName, string text)
		{
			System.Windows.Forms.DataGrid g = grid(page, gridName);
			// CurrentCell is set first so that the chosen row is the one the handler reads.
			g.CurrentCell = new DataGridCell(Array.IndexOf(rows(g), text), 0);
			click(page, gridName + "_DoubleClick");
			Application.DoEvents();
		}

		[Fact]
		public void SmsTemplatesPageThroughACategoryAndOpenInTheComposer()
		{
			SMSContentPanel page = new SMSContentPanel();
			// The dialog is set on the page before show, so a double-click can open the dialog's
			// composer.
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS);
			page.setDIYDialog(dialog);
			show(dialog, page);
			Assert.Equal(new string[] { "Happy birthday! Wishing you a wonderful year ahead.", "Good luck in your exams tomorrow!", "Merry Christmas and a happy new year!" }, rows(grid(page, "latestDataGrid")));
			Assert.Equal(new string[] { "Missing you already, see you soon.", "Have a great weekend!", "Thank you for everything." }, rows(grid(page, "hotDataGrid")));

			// 23 congratulations: 20 on page 1, 3 on page 2.
			click(page, "conCoolButton_Click");
			string[] list = rows(grid(page, "smsContentDataGrid"));
			Assert.Equal(20, list.Length);
			Assert.Equal("Congratulations 1: well done on your success!", list[0]);
			Assert.True(grid(page, "smsContentDataGrid").Visible);
			click(page, "nextCoolButton_Click");
			Assert.Equal(new string[] { "Congratulations 21: well done on your success!", "Congratulations 22: well done on your success!", "Congratulations 23: well done on your success!" }, rows(grid(page, "smsContentDataGrid")));
			Assert.Equal("2", ((TextBox)Ui.Get(page, "pageTextBox")).Text);
			// Previous goes back to page 1, and Last jumps to page 2, where only three rows
			// remain.
			click(page, "previousCoolButton_Click");
			Assert.Equal("Congratulations 1: well done on your success!", rows(grid(page, "smsContentDataGrid"))[0]);
			click(page, "lastCoolButton_Click");
			Assert.Equal("2", ((TextBox)Ui.Get(page, "pageTextBox")).Text);
			Assert.Equal(3, rows(grid(page, "smsContentDataGrid")).Length);

			// Entry 22 is on page 2, so double-clicking it there opens the composer with that
			// text.
			doubleClick(page, "smsContentDataGrid", "Congratulations 22: well done on your success!");
			SMSMessageBoxPanel composer = dialog.getSMSMessageBoxPanel();
			Assert.True(composer.Visible);
			Assert.False(page.Visible);
			Assert.Equal("Congratulations 22: well done on your success!", ((TextBox)Ui.Get(composer, "txtBoxMessage")).Text);

			// showContentPage puts the page back so the hot grid can be picked from. The same
			// composer then takes the new text.
			dialog.showContentPage(page);
			doubleClick(page, "hotDataGrid", "Have a great weekend!");
			Assert.Equal("Have a great weekend!", ((TextBox)Ui.Get(composer, "txtBoxMessage")).Text);
			dialog.Dispose();
		}

		/// <summary>The colours of the folder tiles shown, by their images' middle pixel: r(ed), g(reen), b(lue).</summary>
		static string tiles(RingtoneContentPanel page)
		{
			// Checks slots 0 to 7 and skips hidden tiles. Each tile's pixel at (60, 60) is classed
			// by the first channel above 150, and the letters are sorted so tile order does not
			// matter. For example, one blue tile and one red tile give "br".
			ArrayList colours = new ArrayList();
			for (int i = 0; i < 8; i++)
			{
				CoolButton tile = (CoolButton)Ui.Get(page, "coolButton" + i);
				if (!tile.Visible)
					continue;
				Color c = ((Bitmap)tile.OriginalImage).GetPixel(60, 60);
				colours.Add(c.R > 150 ? "r" : c.G > 150 ? "g" : c.B > 150 ? "b" : "?");
			}
			colours.Sort();
			return string.Join("", (string[])colours.ToArray(typeof(string)));
		}

		/// <summary>The tile that shows the folder.</summary>
		static string tileOf(RingtoneContentPanel page, string folder)
		{
			// dirnames holds one path per tile, in tile order, so the index of the matching folder
			// name gives the tile's handler. The result is null when no tile shows that folder.
			ArrayList dirnames = (ArrayList)Ui.Get(page, "dirnames");
			for (int i = 0; i < dirnames.Count; i++)
				if (Path.GetFileName(dirnames[i].ToString()) == folder)
					return "coolButton" + i + "_Click";
			return null;
		}

		[Fact]
		public void RingTonesFolderTilesListFilesAndOpenInTheEditor()
		{
			RingtoneContentPanel page = new RingtoneContentPanel();
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYRingTone);
			// The ring tone page takes its dialog through its diyDialog field rather than a
			// setter.
			page.diyDialog = dialog;
			show(dialog, page);
			// Two-line records: only the names show.
			Assert.Equal(new string[] { "Pop Tone", "Pop Tune" }, rows(grid(page, "latestDataGrid")));
			Assert.Equal(new string[] { "Piano", "Pop Tone" }, rows(grid(page, "hotDataGrid")));
			Assert.Equal("br", tiles(page));

			// classic holds a folder: its tile opens the folder's tiles, whose tile lists its file; Home goes back.
			click(page, tileOf(page, "classic"));
			Assert.Equal("g", tiles(page));
			click(page, tileOf(page, "piano"));
			Assert.Equal(new string[] { "piano.mid" }, rows(grid(page, "RingtoneContentDataGrid")));
			click(page, "homeCoolButton_Click");
			Assert.Equal("br", tiles(page));

			// The pop folder has no subfolders, so no tiles show and its files are listed instead.
			// The files are sorted because the grid's order is not checked.
			click(page, tileOf(page, "pop"));
			Assert.Equal("", tiles(page));
			string[] files = rows(grid(page, "RingtoneContentDataGrid"));
			Array.Sort(files);
			Assert.Equal(new string[] { "tone.wav", "tune.mid" }, files);

			// The editor's file box receives the full path under the startup folder.
			doubleClick(page, "RingtoneContentDataGrid", "tune.mid");
			Assert.Equal(Path.Combine(Application.StartupPath, "content/ringtone/pop/tune.mid"), ((TextBox)Ui.Get((RingTonePanel)Ui.Get(dialog, "ringTonePanel"), "txtBoxFile")).Text);
			dialog.showContentPage(page);
			// After returning to the page, a second double-click replaces the editor's file with
			// the wave file and fills its duration box.
			doubleClick(page, "RingtoneContentDataGrid", "tone.wav");
			RingTonePanel editor = (RingTonePanel)Ui.Get(dialog, "ringTonePanel");
			Assert.True(editor.Visible);
			Assert.False(page.Visible);
			Assert.Equal(Path.Combine(Application.StartupPath, "content/ringtone/pop/tone.wav"), ((TextBox)Ui.Get(editor, "txtBoxFile")).Text);
			Assert.Equal("0 : 01.00", ((TextBox)Ui.Get(editor, "txtBoxDuration")).Text);
			dialog.Dispose();
		}

		[Fact]
		public void MmsCatalogueListsItsBig5EntriesByCategory()
		{
			MMSContentPanel page = new MMSContentPanel();
			page.diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			show(page.diyDialog, page);
			// The expected rows are the catalogue's Chinese titles, compared as literal strings.
			Assert.Equal(new string[] { "萬里長城", "維多利亞港夜景" }, rows(grid(page, "latestDataGrid")));
			Assert.Equal(new string[] { "台北101煙火", "富士山日出" }, rows(grid(page, "hotDataGrid")));
			click(page, "hongkongCoolButton_Click");
			Assert.True(grid(page, "MMSContentDataGrid").Visible);
			Assert.Equal(new string[] { "維多利亞港夜景", "太平山頂" }, rows(grid(page, "MMSContentDataGrid")));
			page.diyDialog.Dispose();
		}

		[Fact]
		public void VoiceGreetingsListTheirBig5EntriesByCategory()
		{
			VoiceContentPanel page = new VoiceContentPanel();
			page.diyDialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			show(page.diyDialog, page);
			Assert.Equal(new string[] { "生日快樂歌", "新年祝福" }, rows(grid(page, "latestDataGrid")));
			Assert.Equal(new string[] { "早晨問候", "晚安" }, rows(grid(page, "hotDataGrid")));
			// The category button shows the category grid with that category's two greetings.
			click(page, "conCoolButton_Click");
			Assert.True(grid(page, "voiceContentDataGrid").Visible);
			Assert.Equal(new string[] { "恭喜發財", "恭喜升職" }, rows(grid(page, "voiceContentDataGrid")));
			page.diyDialog.Dispose();
		}
	}
}
