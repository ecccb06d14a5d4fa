// Stands in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer and the WMPLib
// types it hands out), which needs Windows Media Player and an ActiveX host; Mono has neither. No sound is
// made: the play state follows play()/pause()/stop() and a clock that runs through the media's real
// length, and the end of the media raises PlayStateChange with the stopped state.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Interop.Players;

namespace AxWMPLib
{
	public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

	public class _WMPOCXEvents_PlayStateChangeEvent
	{
		public int newState;

		public _WMPOCXEvents_PlayStateChangeEvent(int newState)
		{
			this.newState = newState;
		}
	}

	/// <summary>
	/// A hidden player control: URL names the media, Ctlcontrols.play() starts it.
	/// </summary>
	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		private MediaClock clock;
		private WMPLib.WMPPlayState state = WMPLib.WMPPlayState.wmppsUndefined;
		private WMPLib.IWMPControls controls;
		private PlayerSettings playerSettings;
		private AxHost.State ocxState;

		public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

		public AxWindowsMediaPlayer()
		{
			clock = new MediaClock();
			clock.Ended += new EventHandler(clock_Ended);
			controls = new PlayerControls(this);
			playerSettings = new PlayerSettings();
		}

		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		/// <summary>
		/// The media to play. A new URL stops what was playing without an event; "" leaves the player
		/// undefined, a file leaves it ready (or playing, with settings.autoStart).
		/// </summary>
		public string URL
		{
			get { return clock.File; }
			set
			{
				clock.Load(value);
				if (clock.File.Length == 0)
				{
					state = WMPLib.WMPPlayState.wmppsUndefined;
					return;
				}
				state = WMPLib.WMPPlayState.wmppsReady;
				if (playerSettings.autoStart)
					controls.play();
			}
		}

		public WMPLib.IWMPControls Ctlcontrols
		{
			get { return controls; }
		}

		public WMPLib.IWMPSettings settings
		{
			get { return playerSettings; }
		}

		public WMPLib.WMPPlayState playState
		{
			get { return state; }
		}

		/// <summary>
		/// A media object for a file, its duration read from the file; "" gives an empty one.
		/// </summary>
		public WMPLib.IWMPMedia newMedia(string bstrURL)
		{
			Media m = new Media();
			if (bstrURL != null && bstrURL.Length > 0)
			{
				if (bstrURL == clock.File)
				{
					m.length = clock.Duration;
				}
				else
				{
					string codec = "";
					MediaClock.ReadFile(bstrURL, ref m.length, ref codec);
				}
			}
			return m;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private void clock_Ended(object sender, EventArgs e)
		{
			SetState(WMPLib.WMPPlayState.wmppsStopped);
		}

		private void SetState(WMPLib.WMPPlayState newState)
		{
			WMPLib.WMPPlayState old = state;
			state = newState;
			if (old != newState && PlayStateChange != null)
				PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent((int)newState));
		}

		private class PlayerControls : WMPLib.IWMPControls
		{
			private AxWindowsMediaPlayer player;

			public PlayerControls(AxWindowsMediaPlayer player)
			{
				this.player = player;
			}

			public void play()
			{
				if (player.clock.File.Length == 0)
					return;
				player.clock.Start();
				player.SetState(WMPLib.WMPPlayState.wmppsPlaying);
			}

			public void pause()
			{
				if (player.state != WMPLib.WMPPlayState.wmppsPlaying)
					return;
				player.clock.Halt();
				player.SetState(WMPLib.WMPPlayState.wmppsPaused);
			}

			public void stop()
			{
				if (player.state != WMPLib.WMPPlayState.wmppsPlaying && player.state != WMPLib.WMPPlayState.wmppsPaused)
					return;
				player.clock.Rewind();
				player.SetState(WMPLib.WMPPlayState.wmppsStopped);
			}

			public double currentPosition
			{
				get { return player.clock.Position; }
				set { player.clock.Position = value; }
			}
		}

		private class PlayerSettings : WMPLib.IWMPSettings
		{
			private bool start = true;
			private int vol = 50;

			public bool autoStart
			{
				get { return start; }
				set { start = value; }
			}

			public int volume
			{
				get { return vol; }
				set { vol = value; }
			}
		}

		private class Media : WMPLib.IWMPMedia
		{
			public double length = 0;

			public double duration
			{
				get { return length; }
			}
		}
	}
}

namespace WMPLib
{
	public interface IWMPControls
	{
		void play();
		void pause();
		void stop();
		double currentPosition { get; set; }
	}

	public interface IWMPSettings
	{
		bool autoStart { get; set; }
		/// <summary>
		/// 0 to 100.
		/// </summary>
		int volume { get; set; }
	}

	public interface IWMPMedia
	{
		double duration { get; }
	}

	public enum WMPPlayState
	{
		wmppsUndefined = 0,
		wmppsStopped = 1,
		wmppsPaused = 2,
		wmppsPlaying = 3,
		wmppsScanForward = 4,
		wmppsScanReverse = 5,
		wmppsBuffering = 6,
		wmppsWaiting = 7,
		wmppsMediaEnded = 8,
		wmppsTransitioning = 9,
		wmppsReady = 10,
		wmppsReconnecting = 11,
		wmppsLast = 12
	}
}
