/*
 * Shows a small status panel for a music player, built from pre-rendered images: shuffle and
 * repeat state on the top row, a Kbps label with the current bitrate below it, then another label
 * and the stereo indicator. All images come from embedded PNG resources that the constructor loads
 * once. Four fields hold whichever image is currently selected, starting from 128, shuffle off,
 * stereo on and no repeat. A caller passes the player in with setMusicPlayerObj and then calls
 * RefreshBitrateScreen, which reads the track info, the repeat mode and the stored shuffle
 * setting, picks images and paints them straight onto the control. Every method swallows its own
 * exceptions, so a failure silently ends that step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.BitrateScreen
{
	public class BitrateScreen : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Source of track info and shuffle/repeat modes; it stays null until setMusicPlayerObj is
		/// called, and while it is null RefreshBitrateScreen only repaints the current images.
		/// </summary>
		private MelrerelMusicPlayerPanel objMusicPlayer;

		/// <summary>
		/// One image per supported bitrate value, each picked by an exact string match in
		/// RefreshBitrateScreen; the 128 image also serves as the fallback.
		/// </summary>
		private System.Drawing.Bitmap bitmap32;
		private System.Drawing.Bitmap bitmap40;
		private System.Drawing.Bitmap bitmap48;
		private System.Drawing.Bitmap bitmap56;
		private System.Drawing.Bitmap bitmap64;
		private System.Drawing.Bitmap bitmap80;
		private System.Drawing.Bitmap bitmap96;
		private System.Drawing.Bitmap bitmap112;
		private System.Drawing.Bitmap bitmap128;
		private System.Drawing.Bitmap bitmap160;
		private System.Drawing.Bitmap bitmap192;
		private System.Drawing.Bitmap bitmap224;
		private System.Drawing.Bitmap bitmap256;
		private System.Drawing.Bitmap bitmap320;
		/// <summary>
		/// Fixed label images: Kbps sits left of the bitrate image and AfterKbps sits on the row
		/// below it.
		/// </summary>
		private System.Drawing.Bitmap bitmapKbps;
		private System.Drawing.Bitmap bitmapAfterKbps;
		private System.Drawing.Bitmap bitmapBeforeKbps;
		private System.Drawing.Bitmap bitmapShuffleOn;
		private System.Drawing.Bitmap bitmapShuffleOff;
		private System.Drawing.Bitmap bitmapStereoOn;
		private System.Drawing.Bitmap bitmapStereoOff;
		private System.Drawing.Bitmap bitmapRepeatThis;
		private System.Drawing.Bitmap bitmapRepeatAll;
		private System.Drawing.Bitmap bitmapRepeatNull;

		/// <summary>
		/// Current selections. Each one refers to one of the loaded bitmaps above, so switching is
		/// only a reference assignment, and Draw/ReDraw read their sizes for layout.
		/// </summary>
		private System.Drawing.Bitmap bitrate;
		private System.Drawing.Bitmap shuffle;
		private System.Drawing.Bitmap stereo;
		private System.Drawing.Bitmap repeat;

		private System.ComponentModel.Container components = null;

		public BitrateScreen()
		{
			try
			{
				InitializeComponent();

				// loadImages must run before init, because init assigns the loaded bitmaps; if
				// either throws, the exception is swallowed and the control is still created.
				loadImages();
				init();
			}
			catch
			{
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			// 
			// BitrateScreen
			// 
			this.Name = "BitrateScreen";
			this.Size = new System.Drawing.Size(42, 28);
		}
		#endregion

		private void loadImages()
		{
			try
			{
				// Resources are read in order inside one try block, so a missing or unreadable
				// resource stops loading at that point and every bitmap after it stays null.
				bitmap32 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.32.png")));
				bitmap40 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.40.png")));
				bitmap48 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.48.png")));
				bitmap56 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.56.png")));
				bitmap64 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.64.png")));
				bitmap80 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.80.png")));
				bitmap96 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.96.png")));
				bitmap112 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.112.png")));
				bitmap128 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.128.png")));
				bitmap160 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.160.png")));
				bitmap192 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.192.png")));
				bitmap224 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.224.png")));
				bitmap256 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.256.png")));
				bitmap320 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.320.png")));
				bitmapKbps = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.Kbps.png")));
				bitmapAfterKbps = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.AfterKbps.png")));
				bitmapBeforeKbps = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.BeforeKbps.png")));
				bitmapShuffleOn = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.ShuffleOn.png")));
				bitmapShuffleOff = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.ShuffleOff.png")));
				bitmapStereoOn = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.StereoOn.png")));
				bitmapStereoOff = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.StereoOff.png")));
				bitmapRepeatThis = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.RepeatThis.png")));
				bitmapRepeatAll = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.RepeatAll.png")));
				bitmapRepeatNull = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.BitrateScreen.MusicPlayerBitrateScreenImages.RepeatNull.png")));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Must be called before RefreshBitrateScreen can show anything other than the defaults set
		/// in init.
		/// </summary>
		public void setMusicPlayerObj(MelrerelMusicPlayerPanel objMusicPlayer)
		{
			try
			{
				this.objMusicPlayer = objMusicPlayer;
			}
			catch
			{
			}
		}

		private void init()
		{
			try
			{
				// Defaults shown before the first refresh: 128 Kbps, shuffle off, stereo on, no
				// repeat.
				bitrate = bitmap128;
				shuffle = bitmapShuffleOff;
				stereo = bitmapStereoOn;
				repeat = bitmapRepeatNull;
			}
			catch
			{
			}
		}

		private void Draw()
		{
			try
			{
				// Lays out three rows from the top-left corner, using each image's own size. For
				// example, with a 10×7 shuffle image and an 8×9 Kbps image, repeat lands at
				// (10,0), Kbps at (0,7), the bitrate image at (8,7) and AfterKbps at (0, 7 +
				// bitrate height), with stereo under it.
				int X = 0;
				int Y = 0;

				DrawTimeImage(X, Y, shuffle);
				X = X + shuffle.Width;
				DrawTimeImage(X, Y, repeat);

				// Row heights come only from shuffle and bitrate, so a taller repeat or Kbps image
				// would overlap the next row.
				Y = Y + shuffle.Height;
				X = 0;

				DrawTimeImage(X, Y, bitmapKbps);
				X = X + bitmapKbps.Width;
				DrawTimeImage(X, Y, bitrate);

				X = 0;
				Y = Y + bitrate.Height;

				DrawTimeImage(X, Y, bitmapAfterKbps);
				Y = Y + bitmapAfterKbps.Height;
				DrawTimeImage(X, Y, stereo);
			}
			catch
			{
			}
		}

		private void ReDraw()
		{
			try
			{
				// Same layout as Draw; this is the path taken at run time from OnPaint and
				// RefreshBitrateScreen.
				int X = 0;
				int Y = 0;

				DrawTimeImage(X, Y, shuffle);
				X = X + shuffle.Width;
				DrawTimeImage(X, Y, repeat);

				Y = Y + shuffle.Height;
				X = 0;

				DrawTimeImage(X, Y, bitmapKbps);
				X = X + bitmapKbps.Width;
				DrawTimeImage(X, Y, bitrate);

				X = 0;
				Y = Y + bitrate.Height;

				DrawTimeImage(X, Y, bitmapAfterKbps);
				Y = Y + bitmapAfterKbps.Height;
				DrawTimeImage(X, Y, stereo);
			}
			catch
			{
			}
		}

		private void DrawTimeImage(int X, int Y, System.Drawing.Bitmap bitmap)
		{
			try
			{
				// Each image gets its own Graphics from CreateGraphics rather than from a
				// PaintEventArgs, so drawing also works outside a paint cycle, as
				// RefreshBitrateScreen needs; the image is drawn at its natural size.
				using (System.Drawing.Graphics painter = this.CreateGraphics())
				{
					painter.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

					painter.DrawImage(bitmap, Convert.ToInt32(X), Convert.ToInt32(Y));
				}
			}
			catch
			{
			}
		}


		protected override void OnResize(System.EventArgs e)
		{
			try
			{
				// At run time a resize draws nothing here; the image only comes back on the next
				// paint.
				if (this.DesignMode)
					Draw();
			}
			catch
			{
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				// base.OnPaint is not called, so handlers attached to this control's Paint event
				// do not run.
				if (this.DesignMode)
					Draw();
				else
					ReDraw();
			}
			catch
			{
			}
		}

		public	void RefreshBitrateScreen()
		{
			try
			{
				String bitrateString;
				String channelModeString;

				if (objMusicPlayer != null)
				{
					LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util.MusicInfo currentMusicInfo = objMusicPlayer.CurrentMusicInfo;

					if (currentMusicInfo != null)
					{
						bitrateString = currentMusicInfo.MusicBitRate;

						// The match is on the exact string, so a value such as "128 kbps", an
						// empty string or null falls to the default 128 image.
						switch(bitrateString)
						{
							case "320":
								bitrate = bitmap320;
								break;
							case "256":
								bitrate = bitmap256;
								break;
							case "224":
								bitrate = bitmap224;
								break;
							case "192":
								bitrate = bitmap192;
								break;
							case "160":
								bitrate = bitmap160;
								break;
							case "128":
								bitrate = bitmap128;
								break;
							case "112":
								bitrate = bitmap112;
								break;
							case "96":
								bitrate = bitmap96;
								break;
							case "80":
								bitrate = bitmap80;
								break;
							case "64":
								bitrate = bitmap64;
								break;
							case "56":
								bitrate = bitmap56;
								break;
							case "48":
								bitrate = bitmap48;
								break;
							case "40":
								bitrate = bitmap40;
								break;
							case "32":
								bitrate = bitmap32;
								break;
							default:
								bitrate = bitmap128;
								break;
						}

						channelModeString = currentMusicInfo.MusicChannelMode;

						// Case-sensitive exact comparison: only "Stereo" shows the on image, and
						// any other mode, including null, shows off.
						if (channelModeString =="Stereo")
							stereo = bitmapStereoOn;
						else
							stereo = bitmapStereoOff;
					}

					// This runs even without track info. A stored value of "1" sets the player's
					// RandomMode to 1 and any other value, including null, sets 0, so each refresh
					// writes the configuration into the player before the icon is chosen from it.
					string str = Tools.GetConfigInfo("mp3player", "Shuffle");
					if (str == "1")
					{
						objMusicPlayer.RandomMode = 1;
					}
					else
					{
						objMusicPlayer.RandomMode = 0;
					}
					switch (objMusicPlayer.RandomMode)
					{
						case 0:
							shuffle = bitmapShuffleOff;
							break;
						case 1:
							shuffle = bitmapShuffleOn;
							break;
					}

					// A RepeatMode other than 0, 1 or 2 leaves the previous repeat image in place.
					switch (objMusicPlayer.RepeatMode)
					{
						case 0:
							repeat = bitmapRepeatNull;
							break;
						case 1:
							repeat = bitmapRepeatThis;
							break;
						case 2:
							repeat = bitmapRepeatAll;
							break;
					}
				}

				// Paints immediately instead of invalidating, so the new images appear even when
				// no paint message follows.
				ReDraw();
			}
			catch
			{
			}
		}
	}
}
