// Stands in for the Midifile ActiveX control (AxMidifileLib.AxMidifile, the aximp wrapper of the MIDI file
// reader/writer OCX) and hands on to NAudio.Midi. A plain hidden Control: Action 1 reads Filename into
// tracks of messages, TrackNumber and MessageNumber (both from 1) select a message and load its Time (delta
// ticks), Message (status byte), Data1 and Data2, SET_ADD stores those four back into it, SET_DELETE removes
// it, and SET_SAVE writes the tracks to Filename.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NAudio.Midi;
using MidifileLib;

namespace MidifileLib
{
	/// <summary>
	/// Action codes of the Midifile control.
	/// </summary>
	public enum MCI_SETA
	{
		SET_COMMIT = 2,
		SET_ADD = 7,
		SET_DELETE = 8,
		SET_SAVE = 11,
	}
}

namespace AxMidifileLib
{
	/// <summary>
	/// A MIDI file held as tracks of messages, read and written by Action codes.
	/// </summary>
	public class AxMidifile : Control, ISupportInitialize
	{
		/// <summary>
		/// Action code that reads Filename into the tracks.
		/// </summary>
		private const short ACTION_READ = 1;

		/// <summary>
		/// One message of a track: its delta time and its event.
		/// </summary>
		private class TrackMessage
		{
			public int time;
			public MidiEvent midiEvent;

			public TrackMessage(int time, MidiEvent midiEvent)
			{
				this.time = time;
				this.midiEvent = midiEvent;
			}
		}

		private AxHost.State ocxState;
		private string filename = "";
		private short action = 0;
		private ArrayList tracks = new ArrayList();
		private int fileFormat = 1;
		private int division = 480;
		private int tempo = 500000;
		private short trackNumber = 0;
		private int messageNumber = 0;
		private int time = 0;
		private short message = 0;
		private short data1 = 0;
		private short data2 = 0;

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		public string Filename
		{
			get { return filename; }
			set { filename = value; }
		}

		/// <summary>
		/// 1 reads Filename, SET_ADD stores Time/Message/Data1/Data2 into the selected message, SET_DELETE
		/// removes it (later messages move up one), SET_SAVE writes Filename. Edits take effect at once, so
		/// SET_COMMIT has nothing left to do.
		/// </summary>
		public short Action
		{
			get { return action; }
			set
			{
				action = value;
				switch (value)
				{
					case ACTION_READ:
						readFile();
						break;
					case (short)MCI_SETA.SET_ADD:
						storeMessage();
						break;
					case (short)MCI_SETA.SET_DELETE:
						currentTrack().RemoveAt(messageNumber - 1);
						loadMessage();
						break;
					case (short)MCI_SETA.SET_SAVE:
						saveFile();
						break;
				}
			}
		}

		/// <summary>
		/// 0 when the file counts ticks per quarter note, 1 when it counts SMPTE frames.
		/// </summary>
		public short TimeFormat
		{
			get { return (short)((division & 0x8000) == 0 ? 0 : 1); }
		}

		/// <summary>
		/// Microseconds per quarter note: the file's first tempo, 500000 when it sets none.
		/// </summary>
		public int Tempo
		{
			get { return tempo; }
		}

		public short TicksPerQuarterNote
		{
			get { return (short)(division & 0x7FFF); }
		}

		/// <summary>
		/// The header's frame byte, read unsigned and negated: 24 frames a second give -232, 25 give -231,
		/// 29.97 give -227 and 30 give -226.
		/// </summary>
		public short FrameRate
		{
			get { return (short)(-((division >> 8) & 0xFF)); }
		}

		public short TicksPerFrame
		{
			get { return (short)(division & 0xFF); }
		}

		public short NumberOfTracks
		{
			get { return (short)tracks.Count; }
		}

		public short TrackNumber
		{
			get { return trackNumber; }
			set
			{
				trackNumber = value;
				loadMessage();
			}
		}

		public int MessageCount
		{
			get
			{
				if (trackNumber < 1 || trackNumber > tracks.Count)
					return 0;
				return currentTrack().Count;
			}
		}

		public int MessageNumber
		{
			get { return messageNumber; }
			set
			{
				messageNumber = value;
				loadMessage();
			}
		}

		public int Time
		{
			get { return time; }
			set { time = value; }
		}

		public short Message
		{
			get { return message; }
			set { message = value; }
		}

		public short Data1
		{
			get { return data1; }
			set { data1 = value; }
		}

		public short Data2
		{
			get { return data2; }
			set { data2 = value; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private ArrayList currentTrack()
		{
			return (ArrayList)tracks[trackNumber - 1];
		}

		/// <summary>
		/// Loads the selected message into Time, Message, Data1 and Data2 (all 0 when nothing is selected).
		/// </summary>
		private void loadMessage()
		{
			time = 0;
			message = 0;
			data1 = 0;
			data2 = 0;
			if (trackNumber < 1 || trackNumber > tracks.Count)
				return;
			ArrayList track = currentTrack();
			if (messageNumber < 1 || messageNumber > track.Count)
				return;
			TrackMessage trackMessage = (TrackMessage)track[messageNumber - 1];
			int shortMessage = trackMessage.midiEvent.GetAsShortMessage();
			time = trackMessage.time;
			message = (short)(shortMessage & 0xFF);
			data1 = (short)((shortMessage >> 8) & 0xFF);
			data2 = (short)((shortMessage >> 16) & 0xFF);
		}

		/// <summary>
		/// A channel message is rebuilt from Message, Data1 and Data2; a meta or system exclusive message
		/// given its own status back keeps its data. Time always becomes the message's delta time.
		/// </summary>
		private void storeMessage()
		{
			TrackMessage trackMessage = (TrackMessage)currentTrack()[messageNumber - 1];
			int status = message & 0xFF;
			if (status < 0xF0 || status != (trackMessage.midiEvent.GetAsShortMessage() & 0xFF))
			{
				trackMessage.midiEvent = MidiEvent.FromRawMessage(status | ((data1 & 0xFF) << 8) | ((data2 & 0xFF) << 16));
			}
			trackMessage.time = time;
		}

		private void readFile()
		{
			MidiFile midiFile = new MidiFile(filename, false);
			ArrayList newTracks = new ArrayList();
			int newTempo = 0;
			for (int i = 0; i < midiFile.Tracks; i++)
			{
				ArrayList track = new ArrayList();
				foreach (MidiEvent midiEvent in midiFile.Events[i])
				{
					track.Add(new TrackMessage(midiEvent.DeltaTime, midiEvent));
					TempoEvent tempoEvent = midiEvent as TempoEvent;
					if (tempoEvent != null && newTempo == 0)
						newTempo = tempoEvent.MicrosecondsPerQuarterNote;
				}
				newTracks.Add(track);
			}
			tracks = newTracks;
			fileFormat = midiFile.FileFormat;
			division = midiFile.DeltaTicksPerQuarterNote;
			tempo = newTempo == 0 ? 500000 : newTempo;
			loadMessage();
		}

		/// <summary>
		/// Writes every track with one end-of-track marker after its last message.
		/// </summary>
		private void saveFile()
		{
			MidiEventCollection events = new MidiEventCollection(fileFormat, division);
			foreach (ArrayList track in tracks)
			{
				IList<MidiEvent> eventList = events.AddTrack();
				long absoluteTime = 0;
				foreach (TrackMessage trackMessage in track)
				{
					absoluteTime += trackMessage.time;
					if (MidiEvent.IsEndTrack(trackMessage.midiEvent))
						continue;
					trackMessage.midiEvent.AbsoluteTime = absoluteTime;
					eventList.Add(trackMessage.midiEvent);
				}
				eventList.Add(new MetaEvent(MetaEventType.EndTrack, 0, absoluteTime));
			}
			MidiFile.Export(filename, events);
		}
	}
}
