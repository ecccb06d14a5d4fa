/*
 * Shows a borderless splash form and fades it out. On Load, the form paints an embedded logo onto
 * a black-filled bitmap the size of the form. BitmapToRegion.Convert turns runs of pixels from
 * that bitmap into the window Region, and the bitmap becomes the background. A timer then lowers
 * Opacity on each tick until the form disposes itself. Because start shows the form modally, its
 * caller waits until the fade finishes or end disposes the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.Library
{
	public class StartingLogo : System.Windows.Forms.Form
	{
		System.Windows.Forms.Timer disposeTimer;
		private System.ComponentModel.IContainer components;
		private float opacity = 1.0f;
		private int disposeTimerInterval = 200;
		/// <summary>
		/// Subtracted from opacity on each 200 ms tick, so the fade takes about 75 ticks, roughly
		/// 15 seconds.
		/// </summary>
		private float step = 0.013333334f;
		private Bitmap bm;
		private Bitmap Logo;
		public StartingLogo()
		{  
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Replaces the icon that InitializeComponent loaded from the resource file.
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartingLogo));
			this.disposeTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// disposeTimer
			// 
			this.disposeTimer.Interval = disposeTimerInterval;
			this.disposeTimer.Tick += new System.EventHandler(this.disposeTimer_Tick);
			// 
			// StartingLogo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Red;
			this.ClientSize = new System.Drawing.Size(500, 220);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "StartingLogo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.TransparencyKey = System.Drawing.SystemColors.ActiveCaption;
			this.Load += new System.EventHandler(this.StartingLogo_Load);
		}
		#endregion

		public void start()
		{
			try
			{
				this.ShowDialog();
			}
			catch (System.Exception ex)
			{
				if (Global.Debug > 0) 
				{
					MessageBox.Show( "start: " + ex.ToString());
				}
			}
		}
		public void end()
		{
			try
			{
				this.Visible= false;
				// Disposing the form also ends the modal ShowDialog loop, so start returns to its
				// caller.
				this.Dispose();
			}
			catch(System.Exception ex)
			{
				if (Global.Debug > 0) 
				{
					MessageBox.Show( "end: " + ex.ToString());
				}
			}
		}
		private void setTransparentWindows()
		{
			try
			{
				// Clears the key set in InitializeComponent, because the window's shape now comes
				// from Region instead.
				TransparencyKey = Color.Empty;
				
				bm = new Bitmap(Width, Height);

				Graphics gp = Graphics.FromImage(bm);

				Rectangle r = new Rectangle(0,0,bm.Width, bm.Height);
				Brush b = new SolidBrush(Color.Black);
				gp.FillRectangle(b, r);
				
				Logo = new Bitmap(System.Drawing.Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.cool-logo.gif")));
				
				gp.DrawImage(Logo, 0, 0);
				gp.Dispose();

				// In ColorKeyTransparent mode the region holds the pixels equal to black.
				Region = BitmapToRegion.Convert(bm, Color.Black, TransparencyMode.ColorKeyTransparent);
				BackgroundImage = bm;
			}
			catch(Exception e)
			{
				MessageBox.Show("setTransparentWindows: " +  e.ToString());
			}
		}

		private void StartingLogo_Load(object sender, System.EventArgs e)
		{
			setTransparentWindows();
			disposeTimer.Start();
		}

		private void disposeTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				opacity -= step ;
				Opacity = opacity;
				if (opacity <=0)
				{
					// Disposing the form also disposes the timer through components, so no further
					// ticks arrive.
					this.Dispose();
				}
			}
			catch (System.Exception ex)
			{
				disposeTimer.Stop();
				this.Visible = false;
				if (Global.Debug > 0) 
				{
					MessageBox.Show("disposeTimer_Tick: " + ex.ToString() );
				}
				this.Dispose();
			}
		}
		protected override void WndProc(ref Message m) 
		{
			try
			{
				switch (m.Msg)
				{
					// Ends the whole process with exit code 0 as soon as this message arrives.
					case 0x0011: // WM_QUERYENDSESSION
						Environment.Exit(0);
						break;
				}
			}
			catch (System.Exception ex)
			{
				if (Global.Debug > 0) 
				{
					MessageBox.Show("WndProc: " + ex.ToString() );
				}
			}
			finally
			{
				base.WndProc(ref m);
			}
		}

	}
		/// <summary>
		/// This class will convert a System.Drawing.Bitmap object into a GDI region.
		/// It traverses the Bitmap object, testing the transparency of each pixel.
		/// </summary>
		public class BitmapToRegion
		{
			/// <summary>
			/// Constructor, should never be called because this class has no instance data
			/// and exposes only static methods.
			/// </summary>
			private BitmapToRegion()
			{
			}

			/// <summary>
			/// Converts the bitmap object to a GDI region.
			/// </summary>
			/// <param name="bitmap">Bitmap to convert.</param>
			/// <param name="transparencyKey">Transparency key to use for conversion.</param>
			/// <returns>Region converted from Bitmap.</returns>
			public static unsafe Region Convert(Bitmap bitmap, Color transparencyKey, TransparencyMode mode)
			{
				if(bitmap == null)
					throw new ArgumentNullException("Bitmap", "Bitmap cannot be null!");

				// In ColorKeyOpaque mode the region collects the pixels that differ from the key.
				// In the other mode it collects the pixels that equal the key.
				bool exclude = (mode == TransparencyMode.ColorKeyOpaque);

				GraphicsUnit g = GraphicsUnit.Pixel;
				RectangleF boundsF = bitmap.GetBounds(ref g);
				Rectangle bounds = new Rectangle((int)boundsF.Left, (int)boundsF.Top, 
					(int)boundsF.Width, (int)boundsF.Height);
				GraphicsPath path = new GraphicsPath();

				uint transparencyKeyARGB;
				// Packs the key as 0xAARRGGBB, the value a Format32bppArgb pixel has when read as
				// a uint. Color.Black gives 0xFF000000.
				transparencyKeyARGB  = ((uint)transparencyKey.A) << 24;
				transparencyKeyARGB |= ((uint)transparencyKey.R) << 16;
				transparencyKeyARGB |= ((uint)transparencyKey.G) <<  8;
				transparencyKeyARGB |= ((uint)transparencyKey.B);

				// Reads the pixels as 32-bit ARGB whatever the source format is, so each pixel is
				// one uint. The bits stay locked until after the scan.
				BitmapData bitmapData = bitmap.LockBits(bounds, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);


				uint * pBits = (uint*)bitmapData.Scan0.ToPointer();

				int width = (int)boundsF.Width;
				int height = (int)boundsF.Height;

				for(int y=0; y<height; y++)
				{
					//scan through the line:
					byte* pp = (byte*)pBits;
					for(int x=0; x<width; x++, pBits++)
					{
						// Example: with exclude false, a matching pixel gives !(false ^ true),
						// which is true. With exclude true, the same pixel gives false.
						if(!(exclude ^ (*pBits == transparencyKeyARGB)))
						{
							int x0 = x;
							//found a match...set our horizontal bounds and then iterate until no match:
							for(; x<width && !(exclude ^ (*pBits == transparencyKeyARGB)); x++, pBits++);

							// The run covers x0 up to the first non-matching pixel. Matches at x 3
							// to 6 add the rectangle (3, y, 4, 1).
							path.AddRectangle(new Rectangle(x0, y, x-x0, 1));
						}
					}
					// The row pointer restarts from the saved row start plus Stride, because the
					// run loop has already advanced pBits by a varying amount.
					pBits = (uint*)(pp + bitmapData.Stride);
				}
				Region rgn = new Region(path);
				path.Dispose();

				bitmap.UnlockBits(bitmapData);

				return rgn;
			}
		}

		public enum TransparencyMode
		{
			ColorKeyTransparent,
			ColorKeyOpaque
		}
}
