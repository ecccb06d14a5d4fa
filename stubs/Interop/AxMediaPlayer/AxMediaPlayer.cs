// Stands in for the legacy Windows Media Player 6.4 ActiveX control (AxMediaPlayer.AxMediaPlayer, the
// aximp wrapper of msdxm.ocx), which needs Windows and an ActiveX host; Mono has neither. A plain hidden
// Control: no sound is made, the play state follows Play/Pause/Stop and a clock that runs through the
// file's real length, and the end of the file raises PlayStateChange with the stopped state.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Interop.Players;
using MediaPlayer;

namespace AxMediaPlayer
{
	public delegate void _MediaPlayerEvents_PlayStateChangeEventHandler(object sender, _MediaPlayerEvents_PlayStateChangeEvent e);

	public class _MediaPlayerEvents_PlayStateChangeEvent
	{
		public int oldState;
		public int newState;

		public _MediaPlayerEvents_PlayStateChangeEvent(int oldState, int newState)
		{
			this.oldState = oldState;
			this.newState = newState;
		}
	}

	/// <summary>
	/// A hidden player control: FileName loads a file ("" unloads), Play() starts it.
	/// </summary>
	public class AxMediaPlayer : Control, ISupportInitialize
	{
		private MediaClock clock;
		private MPPlayStateConstants state = MPPlayStateConstants.mpClosed;
		private bool autoStart = true;
		private int volume = 0;
		private AxHost.State ocxState;

		public event _MediaPlayerEvents_PlayStateChangeEventHandler PlayStateChange;

		public AxMediaPlayer()
		{
			clock = new MediaClock();
			clock.Ended += new EventHandler(clock_Ended);
		}

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		/// <summary>
		/// The loaded file. Loading stops what was playing without an event; "" leaves the player closed.
		/// </summary>
		public string FileName
		{
			get { return clock.File; }
			set
			{
				clock.Load(value);
				if (clock.File.Length == 0)
				{
					state = MPPlayStateConstants.mpClosed;
					return;
				}
				state = MPPlayStateConstants.mpStopped;
				if (autoStart)
					Play();
			}
		}

		public bool AutoStart
		{
			get { return autoStart; }
			set { autoStart = value; }
		}

		/// <summary>
		/// Hundredths of a decibel, -10000 (silent) to 0.
		/// </summary>
		public int Volume
		{
			get { return volume; }
			set { volume = value; }
		}

		public MPPlayStateConstants PlayState
		{
			get { return state; }
		}

		public double CurrentPosition
		{
			get { return clock.Position; }
			set { clock.Position = value; }
		}

		public double Duration
		{
			get { return clock.Duration; }
		}

		public int CodecCount
		{
			get { return clock.Codec.Length > 0 ? 1 : 0; }
		}

		public string GetCodecDescription(int codecNum)
		{
			return clock.Codec;
		}

		public void Play()
		{
			if (clock.File.Length == 0)
				return;
			clock.Start();
			SetState(MPPlayStateConstants.mpPlaying);
		}

		public void Pause()
		{
			if (state != MPPlayStateConstants.mpPlaying)
				return;
			clock.Halt();
			SetState(MPPlayStateConstants.mpPaused);
		}

		public void Stop()
		{
			if (state != MPPlayStateConstants.mpPlaying && state != MPPlayStateConstants.mpPaused)
				return;
			clock.Rewind();
			SetState(MPPlayStateConstants.mpStopped);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void clock_Ended(object sender, EventArgs e)
		{
			SetState(MPPlayStateConstants.mpStopped);
		}

		private void SetState(MPPlayStateConstants newState)
		{
			MPPlayStateConstants old = state;
			state = newState;
			if (old != newState && PlayStateChange != null)
				PlayStateChange(this, new _MediaPlayerEvents_PlayStateChangeEvent((int)old, (int)newState));
		}
	}
}
