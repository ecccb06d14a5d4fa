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
	/// The music player panel with the stand-in players: two WAV files, play, pause, stop, next, and the
	/// end of a track going on to the next.
	/// </summary>
	public class MusicPlayerTests
	{
		/// <summary>
		/// Writes a silent 8 kHz mono 16-bit WAV file of the given length.
		/// </summary>
		internal static void WriteWav(string path, double seconds)
		{
			WriteWav(path, (int)(8000 * seconds), 8000, 0);
		}

		/// <summary>
		/// A 16-bit mono WAV; second n is a square wave of amplitude step * (n + 1) (silence for step 0).
		/// </summary>
		internal static void WriteWav(string path, int samples, int rate, int step)
		{
			int data = samples * 2;
			BinaryWriter w = new BinaryWriter(File.Create(path));
			w.Write(Encoding.ASCII.GetBytes("RIFF"));
			w.Write(36 + data);
			w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16);
			w.Write((short)1);
			w.Write((short)1);
			w.Write(rate);
			w.Write(rate * 2);
			w.Write((short)2);
			w.Write((short)16);
			w.Write(Encoding.ASCII.GetBytes("data"));
			w.Write(data);
			for (int i = 0; i < samples; i++)
				w.Write((short)((i / 20 % 2 == 0 ? 1 : -1) * step * (i / rate + 1)));
			w.Close();
		}

		static void Pump(double seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		[Fact]
		public void TwoWavFilesPlayPauseStopNextAndGoOnAtTheEnd()
		{
			string dir = Path.Combine(Path.GetTempPath(), "musicplayer-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string first = Path.Combine(dir, "first.wav");
			string second = Path.Combine(dir, "second.wav");
			WriteWav(first, 1.0);
			WriteWav(second, 3.0);
			string list = Path.Combine(dir, "two.m3u");
			File.WriteAllText(list, "#EXTM3U\r\n" + first + "\r\n" + second + "\r\n");

			Form form = new Form();
			MelrerelMusicPlayerPanel panel = new MelrerelMusicPlayerPanel();
			form.Controls.Add(panel);
			form.Show();
			try
			{
				panel.rightClickM3UFile(list);
				Assert.Equal(2, panel.NumOfFile);
				Assert.Equal(0, panel.CurrentPlayNum);
				Assert.True(panel.IsPlaying());
				Assert.InRange(panel.Duration, 0.95, 1.05);

				Ui.Call(panel, "pause_Click", null, EventArgs.Empty);
				Assert.True(panel.IsPaused());
				Assert.False(panel.IsPlaying());
				Ui.Call(panel, "play_Click", null, EventArgs.Empty);
				Assert.True(panel.IsPlaying());

				Ui.Call(panel, "stop_Click", null, EventArgs.Empty);
				Assert.True(panel.IsStoped());
				Assert.False(panel.IsPlaying());
				Pump(1.5);
				Assert.Equal(0, panel.CurrentPlayNum);

				Ui.Call(panel, "next_Click", null, EventArgs.Empty);
				Assert.Equal(1, panel.CurrentPlayNum);
				Assert.True(panel.IsPlaying());
				Assert.InRange(panel.Duration, 2.95, 3.05);
				Pump(0.5);
				Assert.True(panel.CurrentPosition > 0.2);

				Ui.Call(panel, "last_Click", null, EventArgs.Empty);
				Assert.Equal(0, panel.CurrentPlayNum);
				Assert.True(panel.IsPlaying());
				Pump(2.0);
				Assert.Equal(1, panel.CurrentPlayNum);
				Assert.True(panel.IsPlaying());
				Assert.Equal(second, panel.MusicFile);
			}
			finally
			{
				form.Close();
				panel.Dispose();
				form.Dispose();
				// The player keeps the list it opened in the program's playlist folder, which every run shares.
				File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "playlist"), Path.GetFileName(dir) + ".m3u"));
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// A second list, with a blank line before its track, is read while a track plays: its track is
		/// added and measured, and the playing track goes on.
		/// </summary>
		[Fact]
		public void ListWithABlankLineIsReadWhileATrackPlays()
		{
			string dir = Path.Combine(Path.GetTempPath(), "musicplayer-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string first = Path.Combine(dir, "first.wav");
			string third = Path.Combine(dir, "third.wav");
			WriteWav(first, 3.0);
			WriteWav(third, 2.0);
			string list = Path.Combine(dir, "one.m3u");
			File.WriteAllText(list, "#EXTM3U\r\n" + first + "\r\n");
			string more = Path.Combine(dir, "more.m3u");
			File.WriteAllText(more, "#EXTM3U\r\n\r\n" + third + "\r\n");

			Form form = new Form();
			MelrerelMusicPlayerPanel panel = new MelrerelMusicPlayerPanel();
			form.Controls.Add(panel);
			form.Show();
			try
			{
				panel.rightClickM3UFile(list);
				Assert.True(panel.IsPlaying());
				panel.readPlayList(more, null);
				Assert.Equal(2, panel.P_PlayList.Count);
				Assert.Equal(third, ((MusicInfo)panel.P_PlayList[1]).MusicPath);
				Assert.Equal("0:02", ((MusicInfo)panel.P_PlayList[1]).MusicTime);
				Assert.True(panel.IsPlaying());
				Assert.Equal(first, panel.MusicFile);
			}
			finally
			{
				form.Close();
				panel.Dispose();
				form.Dispose();
				File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "playlist"), Path.GetFileName(dir) + ".m3u"));
				Directory.Delete(dir, true);
			}
		}
	}
}
