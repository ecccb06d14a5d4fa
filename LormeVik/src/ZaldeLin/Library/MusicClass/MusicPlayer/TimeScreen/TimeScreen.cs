/*
 * Shows a playback time readout built from embedded PNG images. Loading fills five ten-entry digit
 * banks plus three single images. RefreshTimeScreen reads mode, duration and position from the
 * attached player panel and rebuilds an ordered image list, and the drawing methods paint that
 * list right-aligned onto the control. The panel must be attached through setMusicPlayerObj before
 * refreshes or clicks do anything; until then the list built in the constructor is what gets
 * painted. Nearly every method swallows its exceptions, so failures show up only as missing or
 * stale images.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;


namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeScreen
{
	/// <summary>
	/// TimeScreen 的摘要说明.
	/// </summary>
	public class TimeScreen : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Source of TimeMode, Duration and CurrentPosition, and receiver of clicks. It is null
		/// until setMusicPlayerObj is called, and RefreshTimeScreen and the mouse handler skip the
		/// player entirely while it is null.
		/// </summary>
		private MelrerelMusicPlayerPanel objMusicPlayer;
		private System.Drawing.Bitmap bitmap0;
		private System.Drawing.Bitmap bitmap1;
		private System.Drawing.Bitmap bitmap2;
		private System.Drawing.Bitmap bitmap3;
		private System.Drawing.Bitmap bitmap4;
		private System.Drawing.Bitmap bitmap5;
		private System.Drawing.Bitmap bitmap6;
		private System.Drawing.Bitmap bitmap7;
		private System.Drawing.Bitmap bitmap8;
		private System.Drawing.Bitmap bitmap9;
		/// <summary>
		/// Separator image placed between the minute digits and the second digits.
		/// </summary>
		private System.Drawing.Bitmap bitmapM;		
		/// <summary>
		/// Prefix image put first in the list when TimeMode is 1.
		/// </summary>
		private System.Drawing.Bitmap bitmapJ;
		/// <summary>
		/// Prefix image for any other mode. Its width also sets the spacing of every slot when
		/// drawing, so nothing is drawn if it failed to load.
		/// </summary>
		private System.Drawing.Bitmap bitmapK;

        /// <summary>
        /// Images for the current readout in left-to-right order. Draw and ReDraw walk it from the
        /// end, so the last entry lands at the right edge. RefreshTimeScreen clears and refills it.
        /// </summary>
        private System.Collections.ArrayList imageList = new System.Collections.ArrayList();

		private System.Drawing.Bitmap bitmap10;
		private System.Drawing.Bitmap bitmap11;
		private System.Drawing.Bitmap bitmap12;
		private System.Drawing.Bitmap bitmap13;
		private System.Drawing.Bitmap bitmap14;
		private System.Drawing.Bitmap bitmap15;
		private System.Drawing.Bitmap bitmap16;
		private System.Drawing.Bitmap bitmap17;
		private System.Drawing.Bitmap bitmap18;
		private System.Drawing.Bitmap bitmap19;
		
		private System.Drawing.Bitmap bitmap20;
		private System.Drawing.Bitmap bitmap21;
		private System.Drawing.Bitmap bitmap22;
		private System.Drawing.Bitmap bitmap23;
		private System.Drawing.Bitmap bitmap24;
		private System.Drawing.Bitmap bitmap25;
		private System.Drawing.Bitmap bitmap26;
		private System.Drawing.Bitmap bitmap27;
		private System.Drawing.Bitmap bitmap28;
		private System.Drawing.Bitmap bitmap29;
		
		private System.Drawing.Bitmap bitmap30;
		private System.Drawing.Bitmap bitmap31;
		private System.Drawing.Bitmap bitmap32;
		private System.Drawing.Bitmap bitmap33;
		private System.Drawing.Bitmap bitmap34;
		private System.Drawing.Bitmap bitmap35;
		private System.Drawing.Bitmap bitmap36;
		private System.Drawing.Bitmap bitmap37;
		private System.Drawing.Bitmap bitmap38;
		private System.Drawing.Bitmap bitmap39;
		
		private System.Drawing.Bitmap bitmap40;
		private System.Drawing.Bitmap bitmap41;
		private System.Drawing.Bitmap bitmap42;
		private System.Drawing.Bitmap bitmap43;
		private System.Drawing.Bitmap bitmap44;
		private System.Drawing.Bitmap bitmap45;
		private System.Drawing.Bitmap bitmap46;
		private System.Drawing.Bitmap bitmap47;
		private System.Drawing.Bitmap bitmap48;
		private System.Drawing.Bitmap bitmap49;


		/// <summary>
		/// Digit banks indexed by digit value 0-9, one bank per position: map for hundreds of
		/// minutes, map1 for tens of minutes, map2 for units of minutes, map3 for tens of seconds
		/// and map4 for units of seconds. Each position therefore has its own ten images.
		/// </summary>
		private System.Drawing.Bitmap[] map = new System.Drawing.Bitmap[10];
		private System.Drawing.Bitmap[] map1 = new System.Drawing.Bitmap[10];
		private System.Drawing.Bitmap[] map2 = new System.Drawing.Bitmap[10];
		private System.Drawing.Bitmap[] map3 = new System.Drawing.Bitmap[10];
		private System.Drawing.Bitmap[] map4 = new System.Drawing.Bitmap[10];
		private System.ComponentModel.Container components = null;

		public TimeScreen()
		{
			// Any failure here is swallowed so the control can still be created, possibly with a
			// partly filled or null-laden imageList.
			try
			{
				// 该调用是 Windows.Forms 窗体设计器所必需的。
				InitializeComponent();

				// The list built here holds the K prefix, the zero entry of each of the four
				// minute and second banks, and the separator. It is the same list
				// RefreshTimeScreen builds for elapsed mode at position 0. If loadImages stopped
				// early, some of these entries are null.
				loadImages();
				imageList.Add(bitmapK);
				imageList.Add(bitmap10);
				imageList.Add(bitmap20);
				imageList.Add(bitmapM);
				imageList.Add(bitmap30);				
				imageList.Add(bitmap40);
			}
			catch
			{}
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "TimeScreen";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TimeScreen_MouseUp);
		}		
		#endregion
		private void loadImages()
		{
			// Images load in order. The first missing resource or unreadable image throws, the
			// catch below swallows it, and every field and bank entry after that point stays null.
			try
			{				
				bitmap0 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.0.png")));
				bitmap1 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.1.png")));
				bitmap2 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.2.png")));
				bitmap3 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.3.png")));

				bitmap4 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.4.png")));
				bitmap5 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.5.png")));
				bitmap6 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.6.png")));
				bitmap7 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.7.png")));

				bitmap8 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.8.png")));
				bitmap9 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.9.png")));
				bitmapM = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.m.png")));				

				bitmapJ = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.j.png")));
				bitmapK = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.k.png")));

				// The map bank is filled only after all twelve images above have loaded, so an
				// earlier failure leaves the whole bank null.
				map[0] = this.bitmap0;
				map[1] = this.bitmap1;
				map[2] = this.bitmap2;
				map[3] = this.bitmap3;
				map[4] = this.bitmap4;
				map[5] = this.bitmap5;
				map[6] = this.bitmap6;
				map[7] = this.bitmap7;
				map[8] = this.bitmap8;
				map[9] = this.bitmap9;

				bitmap10 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.10.png")));
				bitmap11 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.11.png")));
				bitmap12 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.12.png")));
				bitmap13 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.13.png")));

				bitmap14 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.14.png")));
				bitmap15 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.15.png")));
				bitmap16 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.16.png")));
				bitmap17 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.17.png")));

				bitmap18 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.18.png")));
				bitmap19 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.19.png")));

				map1[0] = this.bitmap10;
				map1[1] = this.bitmap11;
				map1[2] = this.bitmap12;
				map1[3] = this.bitmap13;
				map1[4] = this.bitmap14;
				map1[5] = this.bitmap15;
				map1[6] = this.bitmap16;
				map1[7] = this.bitmap17;
				map1[8] = this.bitmap18;
				map1[9] = this.bitmap19;

				bitmap20 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.20.png")));
				bitmap21 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.21.png")));
				bitmap22 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.22.png")));
				bitmap23 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.23.png")));

				bitmap24 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.24.png")));
				bitmap25 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.25.png")));
				bitmap26 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.26.png")));
				bitmap27 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.27.png")));

				bitmap28 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.28.png")));
				bitmap29 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.29.png")));

				map2[0] = this.bitmap20;
				map2[1] = this.bitmap21;
				map2[2] = this.bitmap22;
				map2[3] = this.bitmap23;
				map2[4] = this.bitmap24;
				map2[5] = this.bitmap25;
				map2[6] = this.bitmap26;
				map2[7] = this.bitmap27;
				map2[8] = this.bitmap28;
				map2[9] = this.bitmap29;

				bitmap30 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.30.png")));
				bitmap31 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.31.png")));
				bitmap32 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.32.png")));
				bitmap33 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.33.png")));

				bitmap34 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.34.png")));
				bitmap35 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.35.png")));
				bitmap36 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.36.png")));
				bitmap37 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.37.png")));

				bitmap38 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.38.png")));
				bitmap39 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.39.png")));

				map3[0] = this.bitmap30;
				map3[1] = this.bitmap31;
				map3[2] = this.bitmap32;
				map3[3] = this.bitmap33;
				map3[4] = this.bitmap34;
				map3[5] = this.bitmap35;
				map3[6] = this.bitmap36;
				map3[7] = this.bitmap37;
				map3[8] = this.bitmap38;
				map3[9] = this.bitmap39;

				bitmap40 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.40.png")));
				bitmap41 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.41.png")));
				bitmap42 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.42.png")));
				bitmap43 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.43.png")));

				bitmap44 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.44.png")));
				bitmap45 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.45.png")));
				bitmap46 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.46.png")));
				bitmap47 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.47.png")));

				bitmap48 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.48.png")));
				bitmap49 = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeScreen.MusicPlayerTimeScreenImages.49.png")));

				map4[0] = this.bitmap40;
				map4[1] = this.bitmap41;
				map4[2] = this.bitmap42;
				map4[3] = this.bitmap43;
				map4[4] = this.bitmap44;
				map4[5] = this.bitmap45;
				map4[6] = this.bitmap46;
				map4[7] = this.bitmap47;
				map4[8] = this.bitmap48;
				map4[9] = this.bitmap49;
			}
			catch
			{} 
		}
		/// <summary>
		/// Must be called before RefreshTimeScreen or a click has any effect on the player.
		/// </summary>
		public void setMusicPlayerObj(MelrerelMusicPlayerPanel objMusicPlayer)
		{
			this.objMusicPlayer = objMusicPlayer;
		}
		/// <summary>
		/// Lays images out from the right edge leftward: the j-th image from the end goes at x =
		/// Width - j * bitmapK.Width, with j counting from 1. For example, with Width 100, K width
		/// 12 and six images, the last image is placed at 88 and the first at 28. Slots use K's
		/// width whatever each image's own width is, and nothing clears the control before drawing.
		/// </summary>
		private void Draw()
		{
			try
			{	
				int len = imageList.Count;
				int i = len - 1;
				int j = 1;

				while(i >= 0)
				{   Bitmap localbm = (Bitmap)imageList[i];					
					int x = this.Width - j * bitmapK.Width;
					int y = 0;

					DrawTimeImage(x,y,localbm);

					i--;
					j++;
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Same layout as Draw; this is the path used at run time by OnPaint and by
		/// RefreshTimeScreen.
		/// </summary>
		private void ReDraw()
		{
			try
			{	
				int len = imageList.Count;
				int i = len - 1;
				int j = 1;

				while(i >= 0)
				{   Bitmap localbm = (Bitmap)imageList[i];					
					int x = this.Width - j * bitmapK.Width;
					int y = 0;

					DrawTimeImage(x,y,localbm);

					i--;
					j++;
				}
			}
			catch
			{}
		}
		/// <summary>
		/// Each call opens its own Graphics from CreateGraphics and disposes it, so images go
		/// straight to the control's surface rather than through a paint event's Graphics. A null
		/// bitmap throws into the swallowing catch and draws nothing.
		/// </summary>
		private void DrawTimeImage(int X,int Y,Bitmap bitmap)
		{
			try
			{
				using (Graphics g = this.CreateGraphics())
				{
					g.SmoothingMode = SmoothingMode.HighQuality;
					g.DrawImage(bitmap,X,Y);
				}
			}
			catch
			{}
		} 
        /// <summary>
        /// Draws on resize only in design mode; at run time a resize draws nothing here.
        /// </summary>
        protected override void OnResize(EventArgs e)
		{
			try
			{
				if(this.DesignMode)
					Draw();
			}
			catch
			{}
		}

		/// <summary>
		/// Both branches produce the same layout. The PaintEventArgs Graphics is not used; drawing
		/// goes through DrawTimeImage instead.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				if(this.DesignMode)
					Draw();
				else
					ReDraw();
			}
			catch
			{}
		}

		/// <summary>
		/// A mouse release is handed to the player panel's ChangeTimeMode; the click itself does
		/// not change this control's image list.
		/// </summary>
		private void TimeScreen_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if(objMusicPlayer != null)
					objMusicPlayer.ChangeTimeMode();
			}
			catch
			{}
		}
		/// <summary>
		/// Call after the player's position or mode changes; it rebuilds imageList and draws it at
		/// once. With no player attached, the existing list is redrawn unchanged.
		/// </summary>
		public void RefreshTimeScreen()
		{
			try
			{
				if(objMusicPlayer != null)
				{
					imageList.Clear();
					int ptimeMode = objMusicPlayer.TimeMode;
					double pduration = objMusicPlayer.Duration;
					double pcurrentPosition = objMusicPlayer.CurrentPosition;
					double pm = 0;
					// Mode 1 shows duration minus position, and a position of -1 shows 0. Example:
					// duration 245.0 and position 200.4 give 44.6. Any other mode shows the
					// position itself.
					if(ptimeMode == 1)
					{
						if(pcurrentPosition == -1)
							pm = 0;
						else
							pm = pduration - pcurrentPosition;
						imageList.Add(bitmapJ);
					}
					else
					{
						pm = pcurrentPosition;
						imageList.Add(bitmapK);
					}
					// Clamps negative values, such as a position past the duration in mode 1, so
					// no digit index goes below zero.
					if(pm < 0)
						pm = 0;
					
					// The cast applies to pm before dividing, so fractions are dropped. For
					// example, 3725.8 becomes 3725, giving 62 minutes and 5 seconds. The variable
					// named phour holds minutes, and psecond stays within 0-59, which keeps
					// psecond / 10 within 0-5.
					int phour = (int)pm / 60;
					int psecond = (int)pm % 60;
					
					// A hundreds-of-minutes digit is added only from 100 minutes up, and it is
					// then removed from phour. Example: 7384 seconds is 123 minutes and 4 seconds,
					// which adds map[1] and leaves phour at 23. Indexing map stays within its ten
					// entries only below 1000 minutes. Beyond that, the exception reaches the
					// outer catch and ReDraw is skipped, leaving only the prefix in the list.
					if(phour/100 > 0)
					{
						imageList.Add(map[phour / 100]);							
						phour = phour - (phour / 100) * 100;
					}
					// A failure here is only traced. Entries added so far stay in the list, and
					// ReDraw still runs.
					try
					{
						// Continuing the 62-minute, 5-second example, this adds map1[6], map2[2],
						// bitmapM, map3[0] and map4[5].
						imageList.Add(map1[phour / 10]);
						imageList.Add(map2[phour % 10]);
						imageList.Add(bitmapM);
						imageList.Add(map3[psecond / 10]);
						imageList.Add(map4[psecond % 10]);
					}
					catch(Exception err)
					{
						System.Diagnostics.Trace.WriteLine(err.Message + " --> Second is :" + psecond + " Totaltime is :" + pm + " || mod is : " + psecond % 10);  
					}
				}
				// Runs even when no player is attached, repainting the current list.
				ReDraw();
			}
			catch
			{}
		}
	}
}
