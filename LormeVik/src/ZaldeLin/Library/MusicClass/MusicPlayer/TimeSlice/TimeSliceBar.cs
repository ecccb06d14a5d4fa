/*
 * A seek bar control for a music player, laid out along the x axis. It draws a fixed-width thumb
 * from three embedded bitmaps between two shaft regions, lets the user click a shaft to jump or
 * drag the thumb, and converts between pixel positions and a playback position from 0 to Duration.
 * The Info array of TimeSliceInfo rectangles is the shared layout state: index 1 is the thumb, 2
 * the shaft before it, 3 the shaft behind it, and 0 a zero-size entry that hit testing never
 * matches. Every Draw_ method paints its part directly and writes that part's rectangle back into
 * Info, so a move redraws the thumb, the shaft before and the shaft behind in that order. The
 * mouse handlers update CurrentPosition and push it to the linked player, while
 * RefreshTimeSliceBar pulls duration and position from the player and moves the thumb unless a
 * drag is in progress.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeSlice
{
	/// <summary>
	/// Summary description for TimeSliceBar.
	/// </summary>
	public class TimeSliceBar : System.Windows.Forms.UserControl
	{
		#region Time Slice Bar Events

		/// <summary>
		/// Optional link to the player. When it is null the bar still moves and updates
		/// CurrentPosition, but no position is sent anywhere and RefreshTimeSliceBar does nothing.
		/// </summary>
		private MelrerelMusicPlayerPanel  objMusicPlayer;

		/// <summary>
		/// Only None, OnMouseDown and OnMouseMove are handled by the Draw_ methods, and all three
		/// draw the same images. Any other value makes those methods paint nothing and leave Info
		/// unchanged, apart from Draw_Thumb's zero-width case.
		/// </summary>
		public enum ControlEvents
		{
			None,
			OnClick,
			OnKeyDown,
			OnKeyPress,
			OnKeyUp,
			OnMouseDown,
			OnMouseEnter,
			OnMouseHover,
			OnMouseLeave,
			OnMouseMove,
			OnMouseUp,
		}

		#endregion

		#region TimeSliceBar controls

		/// <summary>
		/// Thumb pieces: a left cap, a middle tile repeated across the thumb, and a right cap, each
		/// loaded from an embedded resource in loadImages.
		/// </summary>
		private Bitmap									bitmapThumbBefore;
		private Bitmap									bitmapThumbMiddle;
		private Bitmap									bitmapThumbBehind;

		/// <summary>
		/// Shaft images are each drawn once, unscaled and clipped to their shaft rectangle: one
		/// left of the thumb and one right of it.
		/// </summary>
		private Bitmap									bitmapShaftBefore;
		private Bitmap									bitmapShaftBehind;

		/// <summary>
		/// Shared layout, allocated only in Draw. CursorPOS returns indices into this array, and
		/// CurrentMouseMove stores them.
		/// </summary>
		private	TimeSliceInfo[]			Info;

		private OrientationMode							P_Orientation;

		#endregion
		#region Variable

		private System.ComponentModel.Container		components		= null;
		/// <summary>
		/// True from a mouse down on the thumb until mouse up. While it is set, mouse moves drag
		/// the thumb, OnMouseDown does not push the position, and RefreshTimeSliceBar neither
		/// overwrites the position nor moves the thumb.
		/// </summary>
		private bool								ThumbMoving		= false;
		/// <summary>
		/// Index into Info of the part pressed by the last mouse down, or 0. OnMouseUp and
		/// OnMouseLeave use it to redraw that part and then reset it to 0.
		/// </summary>
		private int									CurrentMouseMove= 0;
		/// <summary>
		/// Cursor x in client coordinates at the last drag step; ThumbMover adds the travel since
		/// this value to the thumb's left edge.
		/// </summary>
		private int									MeterX			= 0;

		#endregion
		#region Property Variable

		private double									P_CurrentPosition	= 0;        // 0- x, value between 0 and Duration
		private double									P_Duration			= 0;		// x- ..., value higher then 0

		#endregion
		#region Information

		/// <summary>
		/// Time slice bar constructor
		/// </summary>
		public TimeSliceBar()
		{
			try
			{
				//
				// Required for Windows.Forms Class Composition Designer support
				//
				InitializeComponent();

				loadImages();
				
				// The bar stays disabled until RefreshTimeSliceBar sees a player that is not
				// stopped.
				this.Enabled = false;
			}
			catch{}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		void loadImages()
		{
			try{

				// Each bitmap is built from an embedded resource stream. A failure at any step
				// stops the loading and is logged, so that bitmap and the ones after it stay null.
				bitmapThumbBefore = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeSlice.MusicPlayerSliceBarImages.thumbBefore.png")));
				bitmapThumbMiddle = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeSlice.MusicPlayerSliceBarImages.thumbMiddle.png")));
				bitmapThumbBehind = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeSlice.MusicPlayerSliceBarImages.thumbBehind.png")));

				bitmapShaftBefore = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeSlice.MusicPlayerSliceBarImages.shaftBefore.png")));
				bitmapShaftBehind = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.ZaldeLin.CommonImages.TimeSlice.MusicPlayerSliceBarImages.shaftBehind.png")));
								
			}
			catch(Exception error)
			{
				LormeVik.Library.Common.log ( error.ToString() ) ;
				Console.WriteLine ( error.ToString() );
			}

		}

		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Name = "TimeSliceBar";
            this.Size = new System.Drawing.Size(256, 7);
        }

		#endregion

		#region Music Player object for Automatic Timer refresh

		/// <summary>
		/// This function used to get the reference of the Music Player for Automatic Timer refresh if it is not null
		/// </summary>
		/// <param name="objMusicPlayer"></param>
		public void setMusicPlayerObj(MelrerelMusicPlayerPanel objMusicPlayer)
		{
			try
			{
				this.objMusicPlayer = objMusicPlayer;

				if(objMusicPlayer!=null)
				{
					// Linking a player immediately pushes the bar's current position to it;
					// passing null only clears the link.
					this.objMusicPlayer.setPosition(this.CurrentPosition);
				}

			}
			catch{}
		}

		#endregion

		#region Timer object Properties

		/// <summary>
		/// Sets or gets the Duration value for this TimeSliceBar
		/// </summary>
		public double Duration 
		{
			get{	return this.P_Duration;		}
			set{	this.P_Duration = value;	}
		}

		/// <summary>
		/// Set by the mouse handlers and by RefreshTimeSliceBar. Setting it does not by itself move
		/// the thumb; only Move_Thumb maps this value to a pixel position.
		/// </summary>
		public double CurrentPosition
		{
			get{	return this.P_CurrentPosition;		}
			set{	this.P_CurrentPosition = value;		}
		}

		/// <summary>
		///  TimeSliceBar orientation (H, V)
		/// </summary>
		public OrientationMode Orientation 
		{
			get {return P_Orientation;}
			set 
			{
				P_Orientation = value;
				// Changing the orientation rebuilds the whole layout through Draw, which also
				// allocates Info.
				this.Draw();
			}
		}

		public enum OrientationMode
		{
			HORIZONTAL,VERTICAL
		}

		#endregion
		#region Control drawing

		private void Draw()
		{
			try
			{			
				// A fresh array replaces any previous layout, so the thumb returns to the left end
				// whenever Draw runs.
				Info = new TimeSliceInfo[4];
				Info[0]  = new TimeSliceInfo();
				Info[1]  = new TimeSliceInfo();
				Info[2]  = new TimeSliceInfo();
				Info[3]  = new TimeSliceInfo();

				int x=0,y=0,h=0,w=0;

				// Index 0 gets X and X2 both 0, so CursorPOS's test X >= 0 and X < 0 can never
				// match it, and 0 doubles as the nothing-hit result.
				x=0; y=0; h=0; w=0;
	
				Info[0].X  = x;
				Info[0].Y  = y;
				Info[0].H  = h;
				Info[0].W  = w;

				Info[0].X2 = x + w;
				Info[0].Y2 = y + h;
				
				Info[0].Name = "ALL";
				//set details for thumb	
				int width = this.Get_Thumb_Width();
						
				x = 0;
				y = 0;
				// The thumb starts at the left edge, spanning the full control height and
				// Get_Thumb_Width pixels.
				h = this.Height;
				w = width;
				
				Info[1].X  = x;
				Info[1].Y  = y;
				Info[1].H  = h;
				Info[1].W  = w;

				Info[1].X2 = x + w;
				Info[1].Y2 = y + h;

				Info[1].Name = "Thumb";

				//draw a thumb
				Draw_Thumb( x,y,w,h, ControlEvents.None);
	
				//set details of shaft-before
				x = 0; 
				y = 0; 
				h = this.Height; 
				// The shaft before has zero width because nothing lies left of a thumb at X 0.
				w = 0;

				Info[2].X  = x;
				Info[2].Y  = y;
				Info[2].H  = h;
				Info[2].W  = w;

				Info[2].X2 = x + w;
				Info[2].Y2 = y + h;
				
				Info[2].Name = "Shaft Before";

				//draw shaft before
				Draw_Shaft_Before( x,y,w,h, ControlEvents.None);

				//set details of shaft-behind
				x = width;
				y = 0;
				h = this.Height;
				// The shaft behind starts at the thumb's right edge with the full control width
				// recorded as its width. The Move_ methods later store the remainder, Width minus
				// the thumb's right edge.
				w = this.Width;
				
				Info[3].X  = x;
				Info[3].Y  = y;
				Info[3].H  = h;
				Info[3].W  = w;

				Info[3].X2 = x + w;
				Info[3].Y2 = y + h;
				
				Info[2].Name = "Shaft Behind";

				//draw shaft behind
				Draw_Shaft_Behind( x,y,w,h, ControlEvents.None);
			}
			catch{}
		}

		// do the redraw of Image without any resizing for time slice bar
		private void ReDraw()
		{			
			// Repaints the three parts from the rectangles already in Info, so a runtime paint
			// keeps the thumb where the last move put it. If Info does not exist yet, the
			// exception is swallowed and nothing is drawn.
			try
			{			
				int x,y,h,w;

			#region Thumb
				//set resize details for thumb	
				x = this.Info[1].X;
				y = this.Info[1].Y;
				h = this.Info[1].H;
				w = this.Info[1].W;
				
				Info[1].X  = x;
				Info[1].Y  = y;
				Info[1].H  = h;
				Info[1].W  = w;

				Info[1].X2 = x + w;
				Info[1].Y2 = y + h;

				Info[1].Name = "Thumb";

				//draw a resize thumb
				Draw_Thumb( x,y,w,h,ControlEvents.None);
#endregion

			#region shaft_before
				//set resize details of shaft-before
				x = this.Info[2].X; 
				y = this.Info[2].Y; 
				h = this.Info[2].H; 
				w = this.Info[2].W;

				Info[2].X  = x;
				Info[2].Y  = y;
				Info[2].H  = h;
				Info[2].W  = w;

				Info[2].X2 = x + w;
				Info[2].Y2 = y + h;

				Info[2].Name = "Shaft Before";

				//draw resize shaft before
				Draw_Shaft_Before( x, y, w, h,ControlEvents.None);

			#endregion

			#region shaft_behind
				//set resize shaft-behind
				x = this.Info[3].X;
				y = this.Info[3].Y;
				h = this.Info[3].H;
				w = this.Info[3].W;
				
				Info[3].X  = x;
				Info[3].Y  = y;
				Info[3].H  = h;
				Info[3].W  = w;

				Info[3].X2 = x + w;
				Info[3].Y2 = y + h;

				Info[2].Name = "Shaft Behind";

				//draw resize shaft behind
				Draw_Shaft_Behind( x,y,w,h,ControlEvents.None);
#endregion
			}
			catch{}
		}

		/// <summary>
		/// Fixed at 40 pixels regardless of control size or orientation. The position math
		/// subtracts it to get the movable range, e.g. 256 - 40 = 216 pixels at the designer size.
		/// </summary>
		private int Get_Thumb_Width()
		{
			return 40;
		}

		#endregion

		#region Time slice control events

		/// <summary>
		/// Draws thumb
		/// </summary>
		/// <param name="X">X-Coordinate</param>
		/// <param name="Y">Y-Coordinate</param>
		/// <param name="W">Width</param>
		/// <param name="H">Height</param>
		/// <param name="EventOf">Event of</param>
		public void Draw_Thumb(int X, int Y, int W, int H,ControlEvents EventOf)
		{
			try
			{
				// A zero-width thumb is only recorded, not drawn.
				if(W==0)
				{
					Info[1].X  = X;
					Info[1].Y  = Y;
					Info[1].H  = H;
					Info[1].W  = W;

					Info[1].X2 = X + W;
					Info[1].Y2 = Y + H;

					Info[1].Name = "Thumb";

					return;
				}

				// Drawing goes straight onto a Graphics created for the control rather than
				// through a paint event, so it shows at once; the Graphics is disposed at the end
				// of the method.
				Graphics g1 = this.CreateGraphics();
				g1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				
				
				switch(EventOf)
				{
#region EventOf.None

				#region case ControlEvents.None:
				
					case ControlEvents.None:
					{
						Info[1].X  = X;
						Info[1].Y  = Y;
						Info[1].H  = H;
						Info[1].W  = W;

						Info[1].X2 = X + W;
						Info[1].Y2 = Y + H;

						Info[1].Name = "Thumb";

						// Y is ignored when painting: every piece is drawn at the top of the
						// control.
						g1.DrawImage(bitmapThumbBefore,X,0);		

						// The middle tile repeats from the end of the left cap while a tile still
						// starts at or before the right cap's position, and the right cap, drawn
						// last, covers any overrun. With 4-pixel pieces, X 0 and W 40, tiles land
						// at 4, 8 … 36 and the right cap at 36.
						int tempPos = X + bitmapThumbBefore.Width;
						while(tempPos <= (X+W)-bitmapThumbBehind.Width)
						{
							g1.DrawImage(bitmapThumbMiddle,tempPos,0);		
							tempPos += bitmapThumbMiddle.Width;
						}			

						g1.DrawImage(bitmapThumbBehind,(X+W)-bitmapThumbBehind.Width,0);		
						break;
					}
				#endregion
#endregion

#region EventOf.OnMouseDown

				#region case ControlEvents.OnMouseDown:

					case ControlEvents.OnMouseDown:
					{
						// Same drawing as the None case; the event value does not change the
						// appearance.
						Info[1].X  = X;
						Info[1].Y  = Y;
						Info[1].H  = H;
						Info[1].W  = W;

						Info[1].X2 = X + W;
						Info[1].Y2 = Y + H;

						Info[1].Name = "Thumb";

						g1.DrawImage(bitmapThumbBefore,X,0);		

						int tempPos = X + bitmapThumbBefore.Width;
						while(tempPos <= (X+W)-bitmapThumbBehind.Width)
						{
							g1.DrawImage(bitmapThumbMiddle,tempPos,0);		
							tempPos += bitmapThumbMiddle.Width;
						}			

						g1.DrawImage(bitmapThumbBehind,(X+W)-bitmapThumbBehind.Width,0);		
						break;
					}
				#endregion

#endregion

#region EventOf.OnMouseMove

				#region case ControlEvents.OnMouseMove:
					case ControlEvents.OnMouseMove:
					{
						Info[1].X  = X;
						Info[1].Y  = Y;
						Info[1].H  = H;
						Info[1].W  = W;

						Info[1].X2 = X + W;
						Info[1].Y2 = Y + H;

						Info[1].Name = "Thumb";

						g1.DrawImage(bitmapThumbBefore,X,0);		

						int tempPos = X + bitmapThumbBefore.Width;
						while(tempPos <= (X+W)-bitmapThumbBehind.Width)
						{
							g1.DrawImage(bitmapThumbMiddle,tempPos,0);		
							tempPos += bitmapThumbMiddle.Width;
						}			

						g1.DrawImage(bitmapThumbBehind,(X+W)-bitmapThumbBehind.Width,0);		
						break;
					}
				#endregion

#endregion

				}
				g1.Dispose();
			}
			catch{}
		}


		/// <summary>
		/// Draws Shaft-Before
		/// </summary>
		/// <param name="X">X-Coordinate</param>
		/// <param name="Y">Y-Coordinate</param>
		/// <param name="W">Width</param>
		/// <param name="H">Height</param>
		/// <param name="EventOf">Event of</param>
		public void Draw_Shaft_Before(int X, int Y, int W, int H, ControlEvents EventOf)
		{
			try
			{
				// A separate Graphics per call keeps the clip set by the image helper from
				// affecting other parts.
				Graphics g1 = this.CreateGraphics();
				g1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				
		
				switch(EventOf)
				{
#region EventOf.None
				#region case ControlEvents.None:
				
					case ControlEvents.None:
					{
						drawShaftBeforeImage(g1,X,Y,W,H);

						Info[2].X  = X;
						Info[2].Y  = Y;
						Info[2].H  = H;
						Info[2].W  = W;

						Info[2].X2 = X + W;
						Info[2].Y2 = Y + H;

						Info[2].Name = "Shaft Before";
						break;
					}

				#endregion
#endregion

#region EventOf.OnMouseMove
				#region case ControlEvents.OnMouseMove:
					case ControlEvents.OnMouseMove:
					{
						drawShaftBeforeImage(g1, X, Y, W, H);

						Info[2].X  = X;
						Info[2].Y  = Y;
						Info[2].H  = H;
						Info[2].W  = W;

						Info[2].X2 = X + W;
						Info[2].Y2 = Y + H;

						Info[2].Name = "Shaft Before";
						break;
					}

				#endregion
#endregion

#region EventOf.OnMouseDown
				#region case ControlEvents.OnMouseDown:
					case ControlEvents.OnMouseDown:
					{
						drawShaftBeforeImage(g1, X, Y, W, H);

						Info[2].X  = X;
						Info[2].Y  = Y;
						Info[2].H  = H;
						Info[2].W  = W;

						Info[2].X2 = X + W;
						Info[2].Y2 = Y + H;

						Info[2].Name = "Shaft Before";
						break;
					}
				#endregion
#endregion

				}
				g1.Dispose();
			}
			catch{}
		}
		
		/// <summary>
		/// Draws Shaft-Behind
		/// </summary>
		/// <param name="X">X-Coordinate</param>
		/// <param name="Y">Y-Coordinate</param>
		/// <param name="W">Width</param>
		/// <param name="H">Height</param>
		/// <param name="EventOf">Event of</param>
		public void Draw_Shaft_Behind(int X, int Y, int W, int H, ControlEvents EventOf)
		{
			try
			{
				Graphics g1 = this.CreateGraphics();
				g1.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				
				switch(EventOf)
				{
#region EventOf.None
					#region case ControlEvents.None:
				
					case ControlEvents.None:
					{
						drawShaftBehindImage(g1,X,Y,W,H);

						Info[3].X  = X;
						Info[3].Y  = Y;
						Info[3].H  = H;
						Info[3].W  = W;

						Info[3].X2 = X + W;
						Info[3].Y2 = Y + H;

						Info[3].Name = "Shaft Behind";
						break;
					}
					#endregion
#endregion

#region EventOf.OnMouseMove
					#region case ControlEvents.OnMouseMove:
					case ControlEvents.OnMouseMove:
					{
						drawShaftBehindImage(g1, X, Y, W, H);

						Info[3].X  = X;
						Info[3].Y  = Y;
						Info[3].H  = H;
						Info[3].W  = W;

						Info[3].X2 = X + W;
						Info[3].Y2 = Y + H;

						Info[3].Name = "Shaft Behind";
						break;
					}
					#endregion
#endregion

#region EventOf.OnMouseDown
					#region case ControlEvents.OnMouseDown:
					case ControlEvents.OnMouseDown:
					{
						drawShaftBehindImage(g1, X, Y, W, H);

						Info[3].X  = X;
						Info[3].Y  = Y;
						Info[3].H  = H;
						Info[3].W  = W;

						Info[3].X2 = X + W;
						Info[3].Y2 = Y + H;

						Info[3].Name = "Shaft Behind";
						break;
					}
					#endregion
#endregion
				}
				g1.Dispose();
			}
			catch{}
		}

		/// <summary>
		/// Draws the Shaft Before Image
		/// </summary>
		/// <param name="g"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="W"></param>
		/// <param name="H"></param>
		private void drawShaftBeforeImage(Graphics g,int X , int Y, int W, int H)
		{
			try
			{
				// The clip limits the single unscaled image to the shaft rectangle. A zero-width
				// rectangle draws nothing, and because the image is not tiled, a shaft wider than
				// the bitmap is covered only up to the bitmap's width.
				g.Clip = new Region(new Rectangle(X,Y,W,H));
				
				g.DrawImageUnscaled(bitmapShaftBefore,X, Y, ( W >bitmapShaftBefore.Width)?bitmapShaftBefore.Width:W, H);
			}
			catch{}
		}
		
		/// <summary>
		/// Draws the Shaft Behind Image
		/// </summary>
		/// <param name="g"></param>
		/// <param name="X"></param>
		/// <param name="Y"></param>
		/// <param name="W"></param>
		/// <param name="H"></param>
		private void drawShaftBehindImage(Graphics g,int X , int Y, int W, int H)
		{
			try
			{
				g.Clip = new Region(new Rectangle(X,Y,W,H));
				
				g.DrawImageUnscaled(bitmapShaftBehind,X, Y, ( W >bitmapShaftBehind.Width)?bitmapShaftBehind.Width:W, H);
			}
			catch{}
		}
#region cursorPos
		private int CursorPOS()
		{
			try
			{
				// Hit test in client coordinates against Info in index order, so the thumb (1)
				// wins over the shafts; X2 is exclusive and Y2 inclusive. With the thumb at
				// 108..148, a cursor at x 148 falls to the shaft behind (3), and a miss returns 0.
				Point CurPos = this.PointToClient(Cursor.Position);
				
				if(Info.Length == 0)
				{
					return 0;
				}
				else
				{
					int Index = 0;
		
					for(Index = 0; Index < Info.Length; Index++)
					{
						if((CurPos.X >= Info[Index].X) && (CurPos.X < Info[Index].X2) && (CurPos.Y >= Info[Index].Y) && (CurPos.Y <= Info[Index].Y2))
						{
							return Index;
						}
					}
				}
			}
			catch{}
			
			return 0;
		}
#endregion
 #region moveShaft Bahind, Before and Thumb
		
		private void Move_Shaft_Behind()
		{
			try
			{
				Point CurPos = this.PointToClient(Cursor.Position);

				// Centres the thumb on the cursor: with a 40-pixel thumb the offset is 20, so a
				// click at x 250 gives 230, and the right-end clamp moves it back to Width - 40,
				// e.g. 216 on a 256-pixel bar. The left end is not clamped here.
				int off_set = (int)Math.Round((double)Info[1].W / 2);
				
				int center_pos = (CurPos.X - off_set);
				
				if((center_pos+Info[1].W)>(this.Width))
				{
					center_pos = this.Width-Info[1].W;
				}
				
				// Draw_Thumb must run first: it writes the new left edge into Info[1].X, which the
				// position formula below reads.
				Draw_Thumb(center_pos,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
				
				Draw_Shaft_Before(0,Info[2].Y,center_pos,Info[2].H,ControlEvents.None);
				
				Draw_Shaft_Behind(center_pos+Info[1].W,Info[3].Y,this.Width - center_pos-Info[1].W,Info[3].H,ControlEvents.None);

				MeterX = CurPos.X;
				int range = this.Width - this.Info[1].W;
				
				// Pixel to time: Duration / (Width - thumb width) * left edge, rounded. With
				// Duration 180, a 216-pixel range and the thumb at 108 this gives 90; at the right
				// end, 216, it gives 180.
				this.CurrentPosition = Math.Round(Duration/range*Info[1].X);
			}
			catch{}
		}
		
		private void Move_Shaft_Before()
		{
			try
			{
				Point CurPos = this.PointToClient(Cursor.Position);

				int off_set = (int)Math.Round((double)Info[1].W / 2);
				
				// Same centring as Move_Shaft_Behind, but clamped at the left edge: a click at x 5
				// gives 5 - 20 = -15, which becomes 0 and so position 0.
				int center_pos = CurPos.X - off_set;
				
				if(center_pos <0)
				{
					center_pos = 0;
				}
				
				Draw_Thumb(center_pos,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
				
				Draw_Shaft_Before(0,Info[2].Y,center_pos,Info[2].H,ControlEvents.None);
				
				Draw_Shaft_Behind(center_pos+Info[1].W,Info[3].Y,this.Width - center_pos-Info[1].W,Info[3].H,ControlEvents.None);

				MeterX = CurPos.X;
				int range = this.Width - this.Info[1].W;
				
				this.CurrentPosition = Math.Round( Duration / range * this.Info[1].X);
			}
			catch{}
		}

		private void Move_Thumb()
		{
			try
			{
				// Time to pixel, the inverse of the mouse formula: position 90 of 180 on a
				// 216-pixel range gives X 108. The clamps keep the thumb inside the control when
				// the position is above Duration or negative.
				int X = (int)Math.Round( (double) (this.CurrentPosition / this.Duration) * (this.Width - this.Info[1].W));
				
				if( (X+this.Info[1].W) > (this.Width) )
				{
					X = this.Width - this.Info[1].W;
				}
				if(X <0)
				{
					X = 0;
				}
				
				Draw_Thumb(X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
				
				Draw_Shaft_Before(0,Info[2].Y,X,Info[2].H,ControlEvents.None);
				
				Draw_Shaft_Behind(X+Info[1].W,Info[3].Y,this.Width - X-Info[1].W,Info[3].H,ControlEvents.None);
			}
			catch{}
		}
		private void ThumbMover()
		{
			try
			{
				// New left edge = old left edge + cursor travel since MeterX. With the thumb at
				// 100, MeterX 120 and the cursor now at 130, the thumb goes to 110.
				Point CurPos = this.PointToClient(Cursor.Position);
				int MouseMove = CurPos.X + Info[1].X - MeterX;			

				// Near either end the thumb snaps to that end and the position is set exactly to 0
				// or Duration; the left snap is skipped when the thumb already sits at 0.
				if(MouseMove <= 1)
				{
					if(Info[1].X != 0)
					{
						Draw_Thumb( 0,Info[1].Y,Info[1].W,Info[1].H, ControlEvents.OnMouseDown);
						Draw_Shaft_Before(0, Info[2].Y, 0   ,Info[2].H,ControlEvents.None);
						Draw_Shaft_Behind(    Info[1].W, Info[3].Y, this.Width - Info[1].W, Info[3].H,ControlEvents.None);

						this.CurrentPosition = 0;
					}
				}
				else if(MouseMove >= this.Width - Info[1].W - 2)
				{
					if(Info[1].X !=  this.Width - Info[1].W -1)
					{
						Draw_Thumb( this.Width - Info[1].W,Info[1].Y,Info[1].W,Info[1].H, ControlEvents.OnMouseDown);
						Draw_Shaft_Before(0, Info[2].Y, this.Width - Info[1].W, Info[2].H,ControlEvents.None);
						Draw_Shaft_Behind(this.Width              , Info[3].Y, 0, Info[3].H,ControlEvents.None);

						this.CurrentPosition = this.Duration;
					}
				}
				else
				{
					Draw_Thumb(MouseMove,Info[1].Y,Info[1].W,Info[1].H, ControlEvents.OnMouseDown);
					Draw_Shaft_Before(0, Info[2].Y, MouseMove, Info[2].H,ControlEvents.None);
					Draw_Shaft_Behind(MouseMove + Info[1].W, Info[3].Y, this.Width - MouseMove - Info[1].W, Info[3].H,ControlEvents.None);

					// MeterX advances on a normal step, so the next move measures travel from
					// here.
					MeterX = CurPos.X;
					int range = this.Width - this.Info[1].W;
				
					this.CurrentPosition = Math.Round(Duration/range*Info[1].X);
				}
			}
			catch{}
		}
#endregion 
		#endregion
        #region "Control Resize And Refresh"
		/// <summary>
		/// The layout is rebuilt on resize only in the designer; at runtime the stored rectangles
		/// are kept and repainted.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
		
			try
			{
				if(this.DesignMode)
				{
					this.Draw();
				}
			}
			catch{}
		}

		/// <summary>
		/// In the designer each paint rebuilds the default layout; at runtime ReDraw repaints the
		/// last positions from Info.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				if(this.DesignMode)
				{
					this.Draw();
				}
				else
				{
					ReDraw();
				}
			}
			catch{}
		}
        protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				// The part under the cursor decides the action. The thumb starts a drag; a shaft
				// moves the thumb so it is centred on the cursor and updates CurrentPosition; a
				// miss changes nothing on screen.
				int CurPos = this.CursorPOS();
				switch(CurPos)
				{
					case 1:
					{
						this.ThumbMoving = true;
						Draw_Thumb(Info[CurPos].X,Info[CurPos].Y,Info[CurPos].W,Info[CurPos].H,ControlEvents.OnMouseDown);
						break;
					}
					case 2:
					{
						Draw_Shaft_Before(Info[CurPos].X,Info[CurPos].Y,Info[CurPos].W,Info[CurPos].H,ControlEvents.OnMouseDown);
						this.Move_Shaft_Before();
						break;
					}
					case 3:
					{
						Draw_Shaft_Behind(Info[CurPos].X,Info[CurPos].Y,Info[CurPos].W,Info[CurPos].H,ControlEvents.OnMouseDown);
						this.Move_Shaft_Behind();
						break;
					}
				}
				
				// Records the anchor for ThumbMover and which part was pressed, for OnMouseUp and
				// OnMouseLeave.
				MeterX = e.X;
				CurrentMouseMove = CurPos;
		
				// Shaft clicks send the new position right away; a thumb drag sends it on mouse up
				// instead.
				if((this.objMusicPlayer!=null) && (!this.ThumbMoving) /* we do thumb moving in OnMouseMove event*/)
				{
					this.objMusicPlayer.setPosition(this.CurrentPosition);
				}
				
			}
			catch{}
		}
		protected override void OnMouseEnter(EventArgs e)
		{
		}
		protected override void OnMouseHover(EventArgs e)
		{
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			try
			{
				// Restores the normal look of the pressed part. Clearing CurrentMouseMove
				// afterwards means a following mouse up sends no position to the player.
				switch(CurrentMouseMove)
				{
					case 1:
					{
						Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					
						break;
					}
					case 2:
					{
						Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
						Draw_Shaft_Before(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
						break;
					}
					case 3:
					{
						Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
						Draw_Shaft_Behind(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);
						break;
					}
				}
				
				this.CurrentMouseMove = 0;
			}
			catch{}
		}
        protected override void OnMouseMove(MouseEventArgs e)
		{
			try
			{
				// Moves outside a drag are ignored.
				if(ThumbMoving)
				{
					ThumbMover();
					return;
				}		
			}
			catch{}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			try
			{
				// Ends any drag before redrawing, so later RefreshTimeSliceBar calls move the
				// thumb again.
				this.ThumbMoving = false;
				
				
				switch(CurrentMouseMove)
				{
					case 1:
					{
						Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					
						break;
					}
					case 2:
					{
						Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
						Draw_Shaft_Before(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
						break;
					}
					case 3:
					{
						Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
						Draw_Shaft_Behind(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);
						break;
					}
				}
				// Only a drag that started on the thumb sends its final position here, since shaft
				// clicks already sent theirs in OnMouseDown.
				if((this.objMusicPlayer!=null) && (this.CurrentMouseMove==1))
				{
					this.objMusicPlayer.setPosition(this.CurrentPosition);
				}
				this.CurrentMouseMove = 0;
			}
			catch{}
		}

#endregion
		#region Time Slice Bar Refresh

		/// <summary>
		/// Pulls state from the linked player and does nothing when there is none. A stopped player
		/// disables the bar and zeroes its Duration and the player's position; otherwise the bar is
		/// enabled and takes the player's Duration.
		/// </summary>
		public void RefreshTimeSliceBar()
		{
			try
			{
				if(this.objMusicPlayer != null)
				{
					if(objMusicPlayer.IsStoped())
					{
						this.Enabled	= false;	
						this.objMusicPlayer.setPosition(0);
						this.Duration	= 0;
					}
					else
					{	
						this.Enabled = true;
						this.Duration = objMusicPlayer.Duration;
					}

					// While the user drags, the player's position is not copied, so playback
					// updates do not pull the thumb away from the cursor.
					if(!this.ThumbMoving)
					{
                        try
                        {
                            this.CurrentPosition = objMusicPlayer.CurrentPosition;
                            this.Move_Thumb();
                        }
                        catch { } 
					}
				}
			}
			catch{}
		}

		#endregion
    }



	#region "  Shaft Event  "
	/// <summary>
	/// Rectangle of one bar part with precomputed far edges X2 = X + W and Y2 = Y + H. Nothing
	/// keeps these in step automatically, so every writer in TimeSliceBar sets all of them
	/// together, and CursorPOS tests against X2 and Y2.
	/// </summary>
	public class TimeSliceInfo
	{
		#region Variable

		private int				P_X;
		private int				P_Y;
		private int				P_H;
		private int				P_W;
		private string			P_Name;
		private int				P_X2;
		private int				P_Y2;

		#endregion

		public TimeSliceInfo()
		{
			P_X					= 0;
			P_Y					= 0 ;
			P_H					= 0;
			P_W					= 0;
			P_Name				= "";
			P_X2				= 0;
			P_Y2				= 0;
		}

		#region Properties

		public int X
		{
			get {return P_X;}
			set {P_X = value;}
		}
		public int Y
		{
			get {return P_Y;}
			set {P_Y = value;}
		}
		public int H
		{
			get {return P_H;}
			set {P_H = value;}
		}
		public int W
		{
			get {return P_W;}
			set {P_W = value;}
		}
		public string Name
		{
			get {return P_Name;}
			set {P_Name = value;}
		}
		public int X2
		{
			get {return P_X2;}
			set {P_X2 = value;}
		}
		public int Y2
		{
			get {return P_Y2;}
			set {P_Y2 = value;}
		}

		#endregion
	}

	#endregion
}
