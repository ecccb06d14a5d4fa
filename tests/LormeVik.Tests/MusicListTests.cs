/*
 * Exercises a music player panel's play lists in a temporary folder set as playlistLocation. A
 * list is created through the create dialog, filled with two tracks, saved as an M3U file,
 * reloaded with PlayListManage, sorted by title and deleted. The folder setting is restored and
 * the folder removed in finally.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using Xunit;

namespace LormeVik.Tests
{
	public class MusicListTests
	{
		/// <summary>
		/// Only the fields the list code reads are set, and the MP3 paths need not exist.
		/// </summary>
		static MusicInfo track(string path, string title)
		{
			MusicInfo mi = new MusicInfo();
			mi.MusicPath = path;
			mi.MusicFileName = Path.GetFileNameWithoutExtension(path);
			mi.MusicTitle = title;
			mi.MusicTime = "0:12";
			return mi;
		}

		/// <summary>
		/// Reads the list file afresh each time, so the returned paths show what is on disk, not
		/// what the panel holds.
		/// </summary>
		static ArrayList load(string list)
		{
			ArrayList al = new ArrayList();
			new PlayListManage().LoadPlayList(list, ref al);
			ArrayList paths = new ArrayList();
			foreach (MusicInfo mi in al)
				paths.Add(mi.MusicPath);
			return paths;
		}

		/// <summary>
		/// A list made with the create dialog, two tracks added and saved, read back, sorted by
		/// title (the list box follows and the file is rewritten), then deleted from the disk.
		/// </summary>
		[Fact]
		public void ListIsCreatedSavedLoadedSortedByTitleAndDeleted()
		{
			// A unique folder per run keeps lists from other runs out of the count.
			string dir = Path.Combine(Path.GetTempPath(), "lormevik-lists-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string oldLocation = Global.ini.IniReadValue("mp3player", "playlistLocation");
			Global.ini.IniWriteValue("mp3player", "playlistLocation", dir);
			try
			{
				MelrerelMusicPlayerPanel panel = new MelrerelMusicPlayerPanel();
				// Lists already known to the panel are counted so later counts are checked
				// relative to them.
				int before = panel.GetAutoListInfo().Count;

				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(panel, "create_Click", null, EventArgs.Empty); }, delegate(Form f)
				{
					// Every text box in the dialog gets the padded name. The stored name comes
					// back trimmed to "Road trip".
					foreach (Control c in f.Controls)
						if (c is TextBox)
							c.Text = "  Road trip ";
					f.DialogResult = DialogResult.OK;
				});
				Assert.Equal(new string[] { "CreateListDialog" }, (string[])seen.ToArray(typeof(string)));
				Assert.Equal(before + 1, panel.GetAutoListInfo().Count);
				// The new list is appended and becomes the current one.
				Assert.Equal(panel.GetAutoListInfo().Count - 1, panel.CurrentPlayListIndex);
				PlayListInfo pli = (PlayListInfo)panel.GetAutoListInfo()[panel.CurrentPlayListIndex];
				Assert.Equal("Road trip", pli.PlayListName);
				string list = pli.PlayListPath;
				Assert.True(File.Exists(list));
				Assert.Empty(load(list));

				string a = Path.Combine(dir, "a.mp3");
				string b = Path.Combine(dir, "b.mp3");
				panel.AddFile(track(a, "Zebra"));
				panel.AddFile(track(b, "Apple"));
				// Writes the current tracks to the list file in the order they were added, a then
				// b.
				panel.UpdatePlayList();
				Assert.Equal(new object[] { a, b }, load(list).ToArray());
				Assert.StartsWith("#EXTM3U\r\n", File.ReadAllText(list));

				LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.PlayListBox box =
					(LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.PlayListBox)Ui.Get(panel, "playListBox1");
				// After the refresh there is one row per list plus the two tracks of the open
				// list.
				box.RefreshList();
				// Each list is a row, and the open one is followed by its two tracks.
				Assert.Equal(panel.GetAutoListInfo().Count + 2, box.PArrayListInfo.Count);

				// Sorting by title puts Apple (b) before Zebra (a) and rewrites the file in that
				// order. The row count stays the same and nothing is left selected.
				Ui.Call(panel, "sortByTitle_Click", null, EventArgs.Empty);
				Assert.Equal("Apple", ((MusicInfo)panel.P_PlayList[0]).MusicTitle);
				Assert.Equal(new object[] { b, a }, load(list).ToArray());
				Assert.Equal(panel.GetAutoListInfo().Count + 2, box.PArrayListInfo.Count);
				Assert.Equal(-1, box.GetSelectIndex());

				int index = panel.GetAutoListInfo().IndexOf(pli);
				// Removes both the list file and the panel's entry, bringing the count back to its
				// starting value.
				panel.DelSelectPlayList(index);
				Assert.False(File.Exists(list));
				Assert.Equal(before, panel.GetAutoListInfo().Count);
				Assert.Equal(-1, panel.GetAutoListInfo().IndexOf(pli));
			}
			finally
			{
				Global.ini.IniWriteValue("mp3player", "playlistLocation", oldLocation);
				// Cleanup failures are swallowed so they cannot hide the test's own result.
				try { Directory.Delete(dir, true); } catch { }
			}
		}
	}
}
