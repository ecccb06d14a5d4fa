// Stands in for the Windows Media Player ActiveX control (AxWMPLib.AxWindowsMediaPlayer and the WMPLib
// types it hands out), which needs Windows Media Player and an ActiveX host; Mono has neither. No sound is
// made: the player keeps the media URL it is given and the play state that play() puts it in.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxWMPLib
{
	/// <summary>
	/// A hidden player control: URL names the media, Ctlcontrols.play() starts it.
	/// </summary>
	public class AxWindowsMediaPlayer : Control, ISupportInitialize
	{
		private string url = "";
		private WMPLib.WMPPlayState state = WMPLib.WMPPlayState.wmppsUndefined;
		private WMPLib.IWMPControls controls;

		public AxWindowsMediaPlayer()
		{
			controls = new PlayerControls(this);
		}

		/// <summary>
		/// The media to play. A new URL stops what was playing.
		/// </summary>
		public string URL
		{
			get { return url; }
			set
			{
				url = value == null ? "" : value;
				state = WMPLib.WMPPlayState.wmppsStopped;
			}
		}

		public WMPLib.IWMPControls Ctlcontrols
		{
			get { return controls; }
		}

		public WMPLib.WMPPlayState playState
		{
			get { return state; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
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
				if (player.url.Length > 0)
					player.state = WMPLib.WMPPlayState.wmppsPlaying;
			}
		}
	}
}

namespace WMPLib
{
	public interface IWMPControls
	{
		void play();
	}

	public enum WMPPlayState
	{
		wmppsUndefined = 0,
		wmppsStopped = 1,
		wmppsPlaying = 3
	}
}
