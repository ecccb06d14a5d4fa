using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The music player reached from the main window: an MP3 and then an m3u dropped on it, and its
	/// volume buttons, whose step is saved and read back by the next main window.
	/// </summary>
	public class MusicMainWindowTests
	{
		static void drop(MainForm.MainForm form, string file)
		{
			DataObject data = new DataObject(DataFormats.FileDrop, new string[] { file });
			Ui.Call(form, "MainForm_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
			DateTime end = DateTime.Now.AddSeconds(1);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		static string path(MelrerelMusicPlayerPanel panel, int i)
		{
			return ((MusicInfo)panel.P_PlayList[i]).MusicPath;
		}

		[Fact]
		public void DroppedMp3AndM3uAreListedAndVolumeButtonsSetThePlayerAndAreSaved()
		{
			string dir = Path.Combine(Path.GetTempPath(), "lormevik-mainmusic-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string oldLocation = Global.ini.IniReadValue("mp3player", "playlistLocation");
			string oldVolume = Global.ini.IniReadValue("mp3player", "volume");
			Global.ini.IniWriteValue("mp3player", "playlistLocation", dir);
			Global.ini.IniWriteValue("mp3player", "volume", "7");
			string mp3 = Path.Combine(dir, "harbour.mp3");
			string wav = Path.Combine(dir, "bell.wav");
			string list = Path.Combine(dir, "evening.m3u");
			MusicTagTests.silentMp3(mp3, 250);
			MusicPlayerTests.WriteWav(wav, 1.0);
			File.WriteAllText(list, "#EXTM3U\r\n" + wav + "\r\n");
			try
			{
				using (MainForm.MainForm form = Ui.MainWindow())
				{
					form.Show();
					Assert.Equal(7, (int)Ui.Get(form, "volume"));
					Ui.Call(form, "loadMP3Player");
					MelrerelMusicPlayerPanel panel = (MelrerelMusicPlayerPanel)Ui.Get(form, "melrerelMusicPlayerPanel1");

					drop(form, mp3);
					Assert.True(panel.Visible);
					Assert.Equal(1, panel.NumOfFile);
					Assert.Equal(mp3, path(panel, 0));
					Assert.Equal(mp3, panel.MusicFile);
					Assert.True(panel.IsPlaying());
					// Step 7 is 10 on the 0..20 scroll scale, so Windows Media Player gets 50.
					Assert.Equal(50, panel.Volume);

					Ui.Call(form, "volumeUpPictureBox_Click", null, EventArgs.Empty);
					Assert.Equal(55, panel.Volume);
					Assert.Equal("8", Global.ini.IniReadValue("mp3player", "volume"));
					Ui.Call(form, "volumeDownPictureBox_Click", null, EventArgs.Empty);
					Ui.Call(form, "volumeDownPictureBox_Click", null, EventArgs.Empty);
					Assert.Equal(40, panel.Volume);
					Assert.Equal("6", Global.ini.IniReadValue("mp3player", "volume"));

					// A dropped list goes in front of the tracks already listed.
					drop(form, list);
					Assert.Equal(2, panel.NumOfFile);
					Assert.Equal(wav, path(panel, 0));
					Assert.Equal(mp3, path(panel, 1));
					Assert.Equal(wav, panel.MusicFile);
					// The legacy control takes 100 units a step below 0: step 6 is 12, so -1200.
					Assert.Equal(-1200, panel.Volume);
				}
				using (MainForm.MainForm next = Ui.MainWindow())
				{
					Assert.Equal(6, (int)Ui.Get(next, "volume"));
				}
			}
			finally
			{
				Global.ini.IniWriteValue("mp3player", "playlistLocation", oldLocation);
				Global.ini.IniWriteValue("mp3player", "volume", oldVolume);
			}
		}
	}
}
