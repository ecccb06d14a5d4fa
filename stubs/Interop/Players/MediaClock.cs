// Stands in for the playing engine behind the Windows Media Player ActiveX controls (AxMediaPlayer for
// msdxm.ocx, AxWMPLib for wmp.dll). A sound device can't be had here, so no sound is made: a clock runs
// through the track in real time, with the track's length read from the file (TagLibSharp for
// mp3/wma/wav, NAudio.Midi for mid), and tells its player when the end is reached.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace Interop.Players
{
	/// <summary>
	/// Position, length and run state of one loaded track.
	/// </summary>
	internal class MediaClock
	{
		private string file = "";
		private double duration = 0;
		private string codec = "";
		private double offset = 0;
		private DateTime started;
		private bool running = false;
		private Timer timer;

		/// <summary>
		/// Raised on the timer's thread when a running track reaches its end.
		/// </summary>
		public event EventHandler Ended;

		public MediaClock()
		{
			timer = new Timer();
			timer.Interval = 100;
			timer.Tick += new EventHandler(timer_Tick);
		}

		public string File
		{
			get { return file; }
		}

		/// <summary>
		/// Length in seconds; 0 when nothing is loaded or the file can't be read.
		/// </summary>
		public double Duration
		{
			get { return duration; }
		}

		/// <summary>
		/// "Name (128 kbps, 44100 Hz, stereo)", "" when the file can't be read.
		/// </summary>
		public string Codec
		{
			get { return codec; }
		}

		public bool Running
		{
			get { return running; }
		}

		/// <summary>
		/// Loads a track, halted at 0; "" unloads.
		/// </summary>
		public void Load(string path)
		{
			Rewind();
			file = path == null ? "" : path;
			duration = 0;
			codec = "";
			if (file.Length > 0)
				ReadFile(file, ref duration, ref codec);
		}

		public void Start()
		{
			if (running || file.Length == 0)
				return;
			started = DateTime.Now;
			running = true;
			timer.Start();
		}

		public void Halt()
		{
			offset = Position;
			running = false;
			timer.Stop();
		}

		public void Rewind()
		{
			running = false;
			timer.Stop();
			offset = 0;
		}

		/// <summary>
		/// Seconds from the start, kept within 0..Duration.
		/// </summary>
		public double Position
		{
			get
			{
				double p = offset;
				if (running)
					p += (DateTime.Now - started).TotalSeconds;
				if (p > duration)
					p = duration;
				return p;
			}
			set
			{
				double p = value;
				if (p < 0)
					p = 0;
				if (p > duration)
					p = duration;
				offset = p;
				started = DateTime.Now;
			}
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			if (running && offset + (DateTime.Now - started).TotalSeconds >= duration)
			{
				Rewind();
				if (Ended != null)
					Ended(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Reads length and codec of a media file; leaves them as they are when it can't.
		/// </summary>
		public static void ReadFile(string path, ref double seconds, ref string description)
		{
			try
			{
				string ext = Path.GetExtension(path).ToLower();
				if (ext == ".mid" || ext == ".midi")
				{
					seconds = MidiSeconds(path);
					description = "MIDI (0 kbps, 0 Hz, stereo)";
					return;
				}
				TagLib.File f = TagLib.File.Create(path);
				try
				{
					TagLib.Properties p = f.Properties;
					seconds = p.Duration.TotalSeconds;
					string name = "Audio";
					foreach (TagLib.ICodec c in p.Codecs)
					{
						if (c != null && c.Description != null && c.Description.Length > 0)
						{
							name = c.Description;
							break;
						}
					}
					description = string.Format("{0} ({1} kbps, {2} Hz, {3})", name, p.AudioBitrate, p.AudioSampleRate, p.AudioChannels > 1 ? "stereo" : "mono");
				}
				finally
				{
					f.Dispose();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Length of a standard MIDI file, following its tempo changes.
		/// </summary>
		private static double MidiSeconds(string path)
		{
			NAudio.Midi.MidiFile mf = new NAudio.Midi.MidiFile(path, false);
			int ppq = mf.DeltaTicksPerQuarterNote;
			if (ppq <= 0)
				return 0;
			SortedList tempos = new SortedList();
			long end = 0;
			for (int t = 0; t < mf.Tracks; t++)
			{
				foreach (NAudio.Midi.MidiEvent ev in mf.Events[t])
				{
					if (ev.AbsoluteTime > end)
						end = ev.AbsoluteTime;
					NAudio.Midi.TempoEvent te = ev as NAudio.Midi.TempoEvent;
					if (te != null)
						tempos[te.AbsoluteTime] = te.MicrosecondsPerQuarterNote;
				}
			}
			double seconds = 0;
			long at = 0;
			int mpqn = 500000;
			for (int i = 0; i < tempos.Count; i++)
			{
				long when = (long)tempos.GetKey(i);
				if (when > end)
					break;
				seconds += (double)(when - at) * mpqn / ppq / 1000000.0;
				at = when;
				mpqn = (int)tempos.GetByIndex(i);
			}
			seconds += (double)(end - at) * mpqn / ppq / 1000000.0;
			return seconds;
		}
	}
}
