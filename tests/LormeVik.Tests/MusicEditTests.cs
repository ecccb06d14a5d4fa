using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The track list's menu: edit an MP3's title and artist, rename its file (a taken name is refused
	/// first), remove its entry; and the auto folder lists switched off and on.
	/// </summary>
	public class MusicEditTests
	{
		static void selectTrack(object box, int track)
		{
			int row = (int)Ui.Call(box, "GetRowOfTrack", track);
			int y = (row - (int)Ui.Get(box, "P_TopRow")) * 17 + 5;
			Ui.Call(box, "PlayListBox_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, y, 0));
			Assert.Equal(track, ((LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.PlayListBox)box).GetSelectIndex());
		}

		[Fact]
		public void TrackIsEditedRenamedAndRemovedFromTheListMenuAndAutoListsGoOffAndOn()
		{
			string root = Path.Combine(Path.GetTempPath(), "lormevik-edit-" + Guid.NewGuid().ToString("N"));
			string lists = Path.Combine(root, "lists");
			string music = Path.Combine(root, "Music");
			Directory.CreateDirectory(lists);
			Directory.CreateDirectory(music);
			string song = Path.Combine(music, "song.mp3");
			string other = Path.Combine(music, "other.mp3");
			string taken = Path.Combine(music, "taken.mp3");
			MusicTagTests.silentMp3(song, 100);
			MusicTagTests.silentMp3(other, 100);
			MusicTagTests.silentMp3(taken, 10);
			string list = Path.Combine(lists, "edit.m3u");
			File.WriteAllText(list, "#EXTM3U\r\n" + song + "\r\n" + other + "\r\n");

			string oldLocation = Global.ini.IniReadValue("mp3player", "playlistLocation");
			string oldAuto = Global.ini.IniReadValue("mp3player", "IntelligentLoad");
			int oldAutoSearch = Global.MP3AutoSearch;
			Global.ini.IniWriteValue("mp3player", "playlistLocation", lists);
			Form form = new Form();
			MelrerelMusicPlayerPanel panel = null;
			try
			{
				panel = new MelrerelMusicPlayerPanel();
				form.Controls.Add(panel);
				form.Show();

				// Auto folder lists off: the setting is saved and a music folder gets no list.
				Ui.Call(panel, "autoListOff_Click", null, EventArgs.Empty);
				Assert.Equal(0, Global.MP3AutoSearch);
				Assert.Equal("0", Global.ini.IniReadValue("mp3player", "IntelligentLoad"));
				Assert.True(panel.autoListOff.Checked);
				Assert.False(panel.autoListOn.Checked);
				Assert.False(panel.MusicAutoSearch(music, false));

				panel.rightClickM3UFile(list);
				Assert.Equal(2, panel.NumOfFile);
				Ui.Call(panel, "stop_Click", null, EventArgs.Empty);
				Assert.False(panel.IsPlaying());
				object box = Ui.Get(panel, "playListBox1");

				// Edit the title and artist; the ID3v1 tag is written and the row shows them.
				selectTrack(box, 0);
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(box, "menuEditInfo_Click", null, EventArgs.Empty); }, delegate(Form f)
				{
					((TextBox)Ui.Get(f, "boxTitle")).Text = "Harbour Lights";
					((TextBox)Ui.Get(f, "boxArtist")).Text = "Mira Holt";
					Ui.Call(f, "Save_Click", null, EventArgs.Empty);
					f.Close();
				});
				Assert.Equal(new string[] { "ModifyFileInfo" }, (string[])seen.ToArray(typeof(string)));
				sID3V1 tag = new sID3V1();
				new FileInfoReadWrite(song).ReadID3v1(ref tag);
				Assert.Equal("Harbour Lights", tag.Title);
				Assert.Equal("Mira Holt", tag.Artist);
				MusicInfo mi = (MusicInfo)panel.P_PlayList[0];
				Assert.Equal("Harbour Lights", mi.MusicTitle);
				int row = (int)Ui.Call(box, "GetRowOfTrack", 0);
				Assert.Equal("    1. Mira Holt - Harbour Lights", (string)Ui.Call(box, "GetRowText", ((ArrayList)Ui.Get(box, "P_ArrayListInfo"))[row]));

				// Rename: a name already in the folder is refused by the dialog, a free one is used.
				selectTrack(box, 0);
				bool refused = false;
				seen = Ui.Dialogs(delegate { Ui.Call(box, "menuEditName_Click", null, EventArgs.Empty); }, delegate(Form f)
				{
					if (!(f is LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.ModifyFileName))
					{
						f.Close();
						return;
					}
					LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.ModifyFileName mfn =
						(LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.ModifyFileName)f;
					((TextBox)Ui.Get(f, "TextFileName")).Text = "taken";
					Ui.Call(f, "Save_Click", null, EventArgs.Empty);
					refused = !mfn.HasChanged;
					((TextBox)Ui.Get(f, "TextFileName")).Text = "renamed";
					Ui.Call(f, "Save_Click", null, EventArgs.Empty);
					f.Close();
				});
				Assert.True(refused);
				Assert.Equal("ModifyFileName", (string)seen[0]);
				Assert.Equal(2, seen.Count);
				string renamed = Path.Combine(music, "renamed.mp3");
				Assert.False(File.Exists(song));
				Assert.True(File.Exists(renamed));
				Assert.True(File.Exists(taken));
				Assert.Equal(renamed, mi.MusicPath);
				Assert.Equal("renamed", mi.MusicFileName);
				Assert.Contains(renamed, File.ReadAllText(list));
				Assert.DoesNotContain(song, File.ReadAllText(list));

				// Remove the entry: the list loses it, the file stays.
				selectTrack(box, 0);
				seen = Ui.Dialogs(delegate { Ui.Call(box, "menuDelete_Click", null, EventArgs.Empty); }, delegate(Form f)
				{
					f.DialogResult = DialogResult.Yes;
				});
				Assert.Equal(new string[] { "DeleteFile" }, (string[])seen.ToArray(typeof(string)));
				Assert.Equal(1, panel.NumOfFile);
				Assert.Equal(other, ((MusicInfo)panel.P_PlayList[0]).MusicPath);
				Assert.DoesNotContain(renamed, File.ReadAllText(list));
				Assert.Contains(other, File.ReadAllText(list));
				Assert.True(File.Exists(renamed));

				// Auto folder lists on again: saved, and the music folder's files are found.
				Ui.Call(panel, "autoListOn_Click", null, EventArgs.Empty);
				Assert.Equal(1, Global.MP3AutoSearch);
				Assert.Equal("1", Global.ini.IniReadValue("mp3player", "IntelligentLoad"));
				Assert.True(panel.autoListOn.Checked);
				Assert.False(panel.autoListOff.Checked);
				Assert.True(panel.MusicAutoSearch(music, false));
				// The folder's list names the folder and its files as written, so it is found again as that
				// folder's own list, and no "Music(2)" is made.
				string auto = File.ReadAllText(Path.Combine(lists, "Music.m3u"));
				Assert.Contains("#" + music + "\r\n", auto);
				Assert.Contains(other + "\r\n", auto);
				panel.MusicAutoSearch(music, false);
				Assert.False(File.Exists(Path.Combine(lists, "Music(2).m3u")));
			}
			finally
			{
				form.Close();
				if (panel != null)
					panel.Dispose();
				form.Dispose();
				Global.ini.IniWriteValue("mp3player", "playlistLocation", oldLocation);
				Global.ini.IniWriteValue("mp3player", "IntelligentLoad", oldAuto);
				Global.MP3AutoSearch = oldAutoSearch;
				try { Directory.Delete(root, true); } catch { }
			}
		}
	}
}
