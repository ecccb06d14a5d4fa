using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// "Search all music" from the playlist menu: the dialog walks this machine's local disks and makes a
	/// folder playlist for each of two music folders of mixed-case names in the home folder (a folder that
	/// other work does not crowd or empty while the walk runs).
	/// </summary>
	public class MusicSearchTests
	{
		static PlayListInfo listOf(ArrayList lists, string folder)
		{
			foreach (PlayListInfo pli in lists)
				if (pli.IsFolderList && pli.PlayListFolder == folder)
					return pli;
			return null;
		}

		[Fact]
		public void SearchAllFindsBothMusicFolders()
		{
			string id = Guid.NewGuid().ToString("N");
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "musicsearch-tests-" + id);
			// Named apart from the lists a run that was ended early left in the program's folder.
			string jazz = Path.Combine(dir, "Jazz " + id.Substring(0, 6));
			string rock = Path.Combine(dir, Path.Combine("More", "Rock Hits " + id.Substring(0, 6)));
			Directory.CreateDirectory(jazz);
			Directory.CreateDirectory(rock);
			string wav = Path.Combine(jazz, "Take Five.wav");
			string mp3 = Path.Combine(rock, "Song.mp3");
			MusicPlayerTests.WriteWav(wav, 0.1);
			File.WriteAllBytes(mp3, new byte[] { 0xFF, 0xFB, 0x90, 0x00 });

			ArrayList found = new ArrayList();
			try
			{
				MelrerelMusicPlayerPanel panel = new MelrerelMusicPlayerPanel();
				Ui.Call(panel, "searchAll_Click", null, EventArgs.Empty);
				Form dialog = (Form)Ui.Get(panel, "searchDialog");
				Thread search = (Thread)Ui.Get(dialog, "searchThread");
				// The dialog's loop runs meanwhile, as a user's does.
				DateTime until = DateTime.Now.AddMinutes(5);
				while (search.IsAlive && DateTime.Now < until)
					Application.DoEvents();
				Assert.False(search.IsAlive, "The search did not end within five minutes.");
				found.AddRange((ArrayList)Ui.Get(dialog, "SearchTempList"));
				Assert.Equal(Global.Text_SearchComplete, ((Label)Ui.Get(dialog, "SearchFolder")).Text);

				// Closing the dialog hands the new lists to the player.
				int before = panel.GetAutoListInfo().Count;
				Ui.Call(dialog, "Cancel_Click", null, EventArgs.Empty);
				Assert.Equal(before + found.Count, panel.GetAutoListInfo().Count);

				PlayListInfo jazzList = listOf(panel.GetAutoListInfo(), jazz);
				PlayListInfo rockList = listOf(panel.GetAutoListInfo(), rock);
				Assert.NotNull(jazzList);
				Assert.NotNull(rockList);
				Assert.Equal(Path.GetFileName(jazz), jazzList.PlayListName);
				Assert.Equal(Path.GetFileName(rock), rockList.PlayListName);
				Assert.Equal("#EXTM3U\r\n#" + jazz + "\r\n" + wav + "\r\n", File.ReadAllText(jazzList.PlayListPath));
				Assert.Equal("#EXTM3U\r\n#" + rock + "\r\n" + mp3 + "\r\n", File.ReadAllText(rockList.PlayListPath));

				ArrayList tracks = new ArrayList();
				new PlayListManage().LoadPlayList(rockList.PlayListPath, ref tracks);
				Assert.Single(tracks);
				Assert.Equal(mp3, ((MusicInfo)tracks[0]).MusicPath);
			}
			finally
			{
				// The lists the search wrote for every music folder on the disks.
				foreach (PlayListInfo pli in found)
					try { File.Delete(pli.PlayListPath); } catch { }
				try { Directory.Delete(dir, true); } catch { }
			}
		}
	}
}
