/*
 * Drives the ring tone editor page of the DIY dialog as a user would: it writes WAV, MP3 and MIDI
 * tunes whose content is known second by second, opens them in the panel, selects a span by
 * dragging across the wave picture, cuts or deletes that span and saves through the file dialog.
 * The saved files are read back and checked by their loudest sample in each second, their header
 * sizes or their note pitches. Sending is checked against a gateway process and its log of sent
 * files, and the music player's ring tone button is checked to hand its track to the editor.
 * Several tests write the same file names into one shared temporary folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LormeVik.DIYDialog;
using LormeVik.RingTone;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The ring tone editor, the DIY dialog's ring tone page.
	/// </summary>
	public class RingToneTests
	{
		static string folder()
		{
			// The folder name is fixed, so every test and every run reuses it, and files named
			// alike overwrite each other rather than piling up.
			string dir = Path.Combine(Path.GetTempPath(), "ringtone-tests");
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A 16-bit mono WAV whose second n is a square wave of amplitude 1000 * (n + 1).</summary>
		static void writeWav(string path, int seconds, int rate)
		{
			// Second n gets amplitude 1000 * (n + 1), so second 0 is 1000 and second 2 is 3000;
			// the peaks of a saved file then show which seconds survived a cut or a delete.
			MusicPlayerTests.WriteWav(path, seconds * rate, rate, 1000);
		}

		/// <summary>The largest sample in the middle half of each whole second of a 16-bit mono WAV.</summary>
		static int[] peaks(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			// The sample rate is read at offset 24, its place in the fmt chunk when that chunk
			// comes right after the 12-byte RIFF header.
			int rate = BitConverter.ToInt32(b, 24);
			int data = 12;
			// Chunks are walked from offset 12: each has a 4-byte id and a 4-byte size before its
			// body, so the next chunk starts 8 + size further on.
			while (Encoding.ASCII.GetString(b, data, 4) != "data")
				data += 8 + BitConverter.ToInt32(b, data + 4);
			// The smaller of the declared data size and the bytes actually present is used, so a
			// header that claims too much cannot read past the end; each sample is two bytes.
			int count = Math.Min(BitConverter.ToInt32(b, data + 4), b.Length - data - 8) / 2;
			// Only whole seconds count: 20000 samples at 8000 Hz give 2 peaks, and the half second
			// left over is dropped.
			int[] result = new int[count / rate];
			for (int i = 0; i < result.Length * rate; i++)
				if (i % rate >= rate / 4 && i % rate < rate * 3 / 4)
					result[i / rate] = Math.Max(result[i / rate], Math.Abs((int)BitConverter.ToInt16(b, data + 8 + i * 2)));
			return result;
		}

		/// <summary>Checks that a WAV's header describes it: the RIFF size is the file's length less 8 and the data chunk ends the file.</summary>
		static void headerFits(string path)
		{
			byte[] b = File.ReadAllBytes(path);
			// For a 16044-byte file the RIFF size must read 16036.
			Assert.Equal(b.Length - 8, BitConverter.ToInt32(b, 4));
			int data = 12;
			while (Encoding.ASCII.GetString(b, data, 4) != "data")
				data += 8 + BitConverter.ToInt32(b, data + 4);
			// The data size must equal every byte after the data chunk's 8-byte header, so nothing
			// follows the samples.
			Assert.Equal(b.Length - data - 8, BitConverter.ToInt32(b, data + 4));
		}

		static RingTonePanel open(DIYFormDialog dialog, string file)
		{
			dialog.Show();
			dialog.showDIYRingTonePanel(file);
			// Pending window messages are run once before the panel field is read.
			Application.DoEvents();
			return (RingTonePanel)Ui.Get(dialog, "ringTonePanel");
		}

		static string text(RingTonePanel panel, string box)
		{
			return ((TextBox)Ui.Get(panel, box)).Text;
		}

		/// <summary>Drags over the wave from one time to another (in seconds of a tune of the given length).</summary>
		static void select(RingTonePanel panel, double from, double to, double length)
		{
			PictureBox wave = (PictureBox)Ui.Get(panel, "picBoxWave");
			// Times map linearly onto the picture's width: on a 700-pixel picture, 2 s of a 6 s
			// tune is x = 233.
			int x1 = (int)Math.Round(wave.Width * from / length);
			int x2 = (int)Math.Round(wave.Width * to / length);
			// Down, move and up, in that order, make one drag from x1 to x2.
			Ui.Call(panel, "picBoxWave_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, x1, 10, 0));
			Ui.Call(panel, "picBoxWave_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 1, x2, 10, 0));
			Ui.Call(panel, "picBoxWave_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, x2, 10, 0));
		}

		static void saveAs(RingTonePanel panel, string path)
		{
			// Ui.Dialogs needs every dialog ended; the waiting form ends by itself, so only the
			// file dialog is answered.
			Ui.Dialogs(delegate { Ui.Call(panel, "btnSaveMusic_Click", null, EventArgs.Empty); }, delegate(Form d)
			{
				// The waiting form closes itself when the save ends.
				if (!(d is LormeVik.Waiting.WaitingForm))
					Ui.AnswerFileDialog(d, path);
			});
		}

		[Fact]
		public void WavOpensCutsAndSavesAsWavAndMp3()
		{
			string wav = Path.Combine(folder(), "steps.wav");
			writeWav(wav, 6, 8000);
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYRingTone);
			RingTonePanel panel = open(dialog, wav);
			Assert.Equal(wav, text(panel, "txtBoxFile"));
			Assert.Equal("0 : 06.00", text(panel, "txtBoxDuration"));
			// The last second swings 6000 of 32768 each way: its columns reach 18 px above and below the middle.
			System.Drawing.Bitmap wave = (System.Drawing.Bitmap)Ui.Get(panel, "bitmapWaveCurve");
			Assert.NotEqual(0, wave.GetPixel(650, wave.Height / 2 - 15).ToArgb());
			Assert.Equal(0, wave.GetPixel(650, wave.Height / 2 - 25).ToArgb());
			ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel player = (ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel)Ui.Get(panel, "objMusicPlayer");
			Assert.True(player.IsPlaying());
			Ui.Call(panel, "btnStopMusic_Click", null, EventArgs.Empty);
			Assert.False(player.IsPlaying());

			select(panel, 2, 4, 6);
			// Cutting keeps the selection: seconds 2 and 3 remain, amplitudes 3000 and 4000, about
			// two seconds.
			Ui.Call(panel, "btnCutMusic_Click", null, EventArgs.Empty);
			Assert.StartsWith("0 : 0", text(panel, "txtBoxDuration"));
			// Substring(4) skips the "0 : " prefix, so "0 : 02.00" parses as 2.00.
			Assert.InRange(double.Parse(text(panel, "txtBoxDuration").Substring(4)), 1.9, 2.1);

			string savedWav = Path.Combine(folder(), "cut.wav");
			string savedMp3 = Path.Combine(folder(), "cut.mp3");
			// Removing old output first means what is read back is this save's file.
			File.Delete(savedWav);
			File.Delete(savedMp3);
			saveAs(panel, savedWav);
			Assert.Equal(new int[] { 3000, 4000 }, peaks(savedWav));
			headerFits(savedWav);
			saveAs(panel, savedMp3);
			// The range lets the encoded file run somewhat longer than the two seconds of audio.
			Assert.InRange(seconds(savedMp3), 1.9, 2.4);
			dialog.Dispose();
		}

		static double seconds(string file)
		{
			using (TagLib.File f = TagLib.File.Create(file))
				return f.Properties.Duration.TotalSeconds;
		}

		/// <summary>An MP3 of the stepped WAV, 44.1 kHz at 128 kbps.</summary>
		static string mp3(string name, int length)
		{
			string wav = Path.Combine(folder(), name + ".wav");
			string mp3 = Path.Combine(folder(), name + ".mp3");
			writeWav(wav, length, 44100);
			// The lame encoder is started from the search path, and the test waits for it to exit
			// before the returned file is used.
			System.Diagnostics.Process lame = System.Diagnostics.Process.Start("lame", "--quiet -b 128 \"" + wav + "\" \"" + mp3 + "\"");
			lame.WaitForExit();
			return mp3;
		}

		static bool near(int expected, int actual)
		{
			// The tolerance is a quarter of the expected value, by integer division: for 4000 the
			// actual peak must lie between 3001 and 4999, room for lossy encoding.
			return Math.Abs(expected - actual) < expected / 4;
		}

		[Fact]
		public void Mp3OpensDeletesAPartAndSavesAsWav()
		{
			string file = mp3("steps", 7);
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYRingTone);
			RingTonePanel panel = open(dialog, file);
			Assert.NotNull(Ui.Get(panel, "bitmapWaveCurve"));
			Assert.StartsWith("0 : 07", text(panel, "txtBoxDuration"));

			// Deleting seconds 1 and 2 of seven leaves seconds 0, 3, 4, 5 and 6, with peaks 1000,
			// 4000, 5000, 6000 and 7000, about five seconds in all.
			select(panel, 1, 3, 7);
			Ui.Call(panel, "btnDeleteMusic_Click", null, EventArgs.Empty);
			Assert.InRange(double.Parse(text(panel, "txtBoxDuration").Substring(4)), 4.9, 5.1);

			string saved = Path.Combine(folder(), "deleted.wav");
			File.Delete(saved);
			saveAs(panel, saved);
			int[] p = peaks(saved);
			// Four or five whole seconds are accepted, and only the first four peaks are compared.
			Assert.InRange(p.Length, 4, 5);
			int[] expected = { 1000, 4000, 5000, 6000 };
			for (int i = 0; i < 4; i++)
				Assert.True(near(expected[i], p[i]), i + ": " + p[i]);
			dialog.Dispose();
		}

		[Fact]
		public void WavDeletesAPartAndSavesAsWav()
		{
			string wav = Path.Combine(folder(), "steps.wav");
			writeWav(wav, 6, 8000);
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYRingTone);
			RingTonePanel panel = open(dialog, wav);
			Ui.Call(panel, "btnStopMusic_Click", null, EventArgs.Empty);

			// Deleting seconds 3 and 4 leaves seconds 0, 1, 2 and 5, with peaks 1000, 2000, 3000
			// and 6000.
			select(panel, 3, 5, 6);
			Ui.Call(panel, "btnDeleteMusic_Click", null, EventArgs.Empty);
			Assert.InRange(double.Parse(text(panel, "txtBoxDuration").Substring(4)), 3.9, 4.1);

			string saved = Path.Combine(folder(), "deleted.wav");
			File.Delete(saved);
			saveAs(panel, saved);
			Assert.Equal(new int[] { 1000, 2000, 3000, 6000 }, peaks(saved));
			headerFits(saved);
			dialog.Dispose();
		}

		/// <summary>Pitches of the note-ons of a MIDI file, in order.</summary>
		static ArrayList notes(string file)
		{
			ArrayList result = new ArrayList();
			NAudio.Midi.MidiFile midi = new NAudio.Midi.MidiFile(file, false);
			for (int t = 0; t < midi.Tracks; t++)
				foreach (NAudio.Midi.MidiEvent e in midi.Events[t])
					if (e.CommandCode == NAudio.Midi.MidiCommandCode.NoteOn && ((NAudio.Midi.NoteOnEvent)e).Velocity > 0)
						result.Add(((NAudio.Midi.NoteOnEvent)e).NoteNumber);
			return result;
		}

		[Fact]
		public void MidiOpensCutsARangeAndSaves()
		{
			// 120 beats a minute, 480 ticks a beat: a note every half second (pitch 60 + n), 7 seconds in all.
			string file = Path.Combine(folder(), "notes.mid");
			NAudio.Midi.MidiEventCollection events = new NAudio.Midi.MidiEventCollection(1, 480);
			events.AddTrack();
			// 500000 microseconds a beat is 120 beats a minute, so note n starts at n * 480 ticks,
			// n * 0.5 s, and lasts 240 ticks, 0.25 s.
			events[0].Add(new NAudio.Midi.TempoEvent(500000, 0));
			for (int n = 0; n < 14; n++)
			{
				events[0].Add(new NAudio.Midi.NoteOnEvent(n * 480, 1, 60 + n, 100, 240));
				events[0].Add(new NAudio.Midi.NoteEvent(n * 480 + 240, 1, NAudio.Midi.MidiCommandCode.NoteOff, 60 + n, 0));
			}
			// 6720 ticks is 14 * 480, the seven seconds.
			events[0].Add(new NAudio.Midi.MetaEvent(NAudio.Midi.MetaEventType.EndTrack, 0, 6720));
			NAudio.Midi.MidiFile.Export(file, events);

			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYRingTone);
			RingTonePanel panel = open(dialog, file);
			Assert.StartsWith("0 : 07", text(panel, "txtBoxDuration"));
			// Notes starting at 1.5 s (pitch 63) and 2.0 s (pitch 64) fall inside 1.2 to 2.2 s;
			// pitch 62 starts at 1.0 s and still sounds at 1.2 s, but it is not kept.
			select(panel, 1.2, 2.2, 7);
			Ui.Call(panel, "btnCutMusic_Click", null, EventArgs.Empty);

			string saved = Path.Combine(folder(), "cut.mid");
			File.Delete(saved);
			saveAs(panel, saved);
			Assert.Equal(new int[] { 63, 64 }, notes(saved).ToArray(typeof(int)));
			dialog.Dispose();
		}
	
		[Fact]
		public void SentToTwoNumbersAt32KbpsAndATooLargeToneIsRefused()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm main = Ui.MainWindow())
			{
				main.Show();
				gateway.LogIn("91231001");
				LormeVik.AddressBook.AddrBookGlobal.addrBookDataList = new SortedList();
				// The panel takes its recipients from this setting, as the next assertion checks.
				Global.IMSENDER = "91231002,91231003";
				string wav = Path.Combine(folder(), "send.wav");
				writeWav(wav, 7, 44100);
				DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYRingTone);
				try
				{
					RingTonePanel panel = open(dialog, wav);
					Assert.Equal("91231002,91231003", text(panel, "txtBoxPeople"));
					Ui.Call(panel, "btn32kbps_Click", null, EventArgs.Empty);
					// The send is run and the test waits until the thread named uploadRingtone
					// ends; the success dialog must be the only one shown.
					Assert.Equal(new object[] { "SendSuccessDialog" }, Ui.WorkerDialogs(delegate { Ui.Call(panel, "btnConfirmSend_Click", null, EventArgs.Empty); }, "uploadRingtone").ToArray());

					string log = Path.Combine(Path.Combine(gateway.Data, "sent"), "91231001.txt");
					// The first log line for the logged-in number is split on '|': field 2 holds
					// the recipients and field 3 the name of the stored file in the sent folder.
					string[] line = File.ReadAllLines(log, Encoding.UTF8)[0].Split('|');
					Assert.Equal(new string[] { "103", "91231002,91231003" }, new string[] { line[1], line[2] });
					string sent = Path.Combine(Path.Combine(gateway.Data, "sent"), line[3]);
					Assert.EndsWith(".mp3", sent);
					using (TagLib.File f = TagLib.File.Create(sent))
						Assert.Equal(32, f.Properties.AudioBitrate);

					// 70 seconds at 128 kbps make more than the upload limit: the size message, nothing sent.
					writeWav(wav, 70, 44100);
					// Opening the same path again loads the longer tune; at 128 kbps its 70
					// seconds come to about 1.1 MB.
					dialog.showDIYRingTonePanel(wav);
					Ui.Call(panel, "btn128kbps_Click", null, EventArgs.Empty);
					((TextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91231002";
					Assert.Equal(new object[] { Global.Text_MaxUploadSize }, Ui.WorkerDialogs(delegate { Ui.Call(panel, "btnConfirmSend_Click", null, EventArgs.Empty); }, "uploadRingtone").ToArray());
					// The log still holds one line, so the refused send stored nothing.
					Assert.Single(File.ReadAllLines(log, Encoding.UTF8));
				}
				finally
				{
					dialog.Dispose();
				}
			}
		}

		[Fact]
		public void TheMusicPlayersRingToneButtonOpensTheEditorWithTheTrack()
		{
			string wav = Path.Combine(folder(), "track.wav");
			writeWav(wav, 3, 8000);
			string list = Path.Combine(folder(), "track.m3u");
			File.WriteAllText(list, "#EXTM3U\r\n" + wav + "\r\n");
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				Ui.Call(form, "loadMP3Player");
				ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel player = (ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel)Ui.Get(form, "melrerelMusicPlayerPanel1");
				player.rightClickM3UFile(list);
				string opened = null;
				// Every dialog the button opens is closed, but the editor's file box is read first
				// to see which track it was given.
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(player, "ring_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					if (d is DIYFormDialog)
					{
						opened = text((RingTonePanel)Ui.Get(d, "ringTonePanel"), "txtBoxFile");
					}
					d.Close();
				});
				Assert.True(seen.Contains("DIYFormDialog"));
				Assert.Equal(wav, opened);
			}
		}
	}
}
