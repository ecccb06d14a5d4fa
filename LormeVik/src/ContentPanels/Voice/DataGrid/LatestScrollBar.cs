/*
 * Draws a custom vertical scroll bar from embedded bitmaps and keeps a numeric Value, which it
 * passes to a LatestDataGrid through scrollToRow after mouse and key input. Draw lays out six hit
 * regions in the Info array and paints them, and each Draw_* method repaints one region and writes
 * its bounds back into Info, so later hit tests and moves read the last drawn geometry. The mouse
 * and key handlers pick a region through CursorPOS and then call the Move_* methods or ThumbMover,
 * which clamp Value, reposition the thumb, repaint the shafts and raise Scroll. Two timers repeat
 * a move while a button or key is held, first after 500 ms and then every 50 ms until release. The
 * grid and the row counts must be supplied first, because most handlers act only when the total
 * row count is at least the displayed count, and they then call into the grid.
 */
namespace LormeVik.ContentPanels.Voice.DataGrid
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for ScrollBar.
	/// </summary>
	public class LatestScrollBar : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Receives scrollToRow(Value) after handled input. It is set through setDataGrid and must
        /// be set before any gated handler runs.
        /// </summary>
        private LatestDataGrid myDataGrid;
        /// <summary>
        /// Row counts set by setRowsDisplay and setTotalNumOfRow; most public and event methods act
        /// only when the total is at least the displayed count. Both start at 0, so the check
        /// passes (0 &gt;= 0) until either one is set.
        /// </summary>
        private int intRowsDisplay;
        private int intTotalNumOfRows;

        /// <summary>
        /// Thumb pieces: Draw_Thumb draws the top and bottom caps once and tiles the middle image,
        /// or its pressed variant, between them.
        /// </summary>
        private Bitmap bitmapTop;
        private Bitmap bitmapMiddle;
        private Bitmap bitmapMiddleMouseDown;
        private Bitmap bitmapBottom;
        private Bitmap bitmapArrowUp;
        private Bitmap bitmapArrowUpMouseDown;
        private Bitmap bitmapArrowDown;
        private Bitmap bitmapArrowDownMouseDown;
        /// <summary>
        /// Shaft images: drawShaftAboveImage and drawShaftBelowImage draw the up or down image and
        /// then the matching repeat image, clipped to the shaft region.
        /// </summary>
        private Bitmap bitmapUp;
        private Bitmap bitmapDown;
        private Bitmap bitmapUpRepeat;
        private Bitmap bitmapDownRepeat;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Interaction state shared by the handlers. The ShaftMoving flags tell the timer ticks
		/// whether to page by LargeChange or step by SmallChange, and CurrentMouseMove is the Info
		/// index that hover tracking last recorded. MouseDownNow suppresses hover redraws while a
		/// button is held, ThumbMoving routes mouse moves to ThumbMover, and MeterY is the last
		/// cursor Y used as the drag origin.
		/// </summary>
		private bool ShaftMovingUp = false;
		private bool ShaftMovingDown = false;
		private int CurrentMouseMove = 0;
		private bool MouseDownNow = false;
		private bool ThumbMoving = false;
		private int MeterY = 0;
		/// <summary>
		/// Scroll range and step sizes. The setters of these properties call Draw, which rebuilds
		/// the layout and resets Value to 0.
		/// </summary>
		private int P_LargeChange = 10;
		private int P_Maximum = 100;
		private int P_Minimum = 0;
		private int P_SmallChange = 1;
		private int P_Value = 0;
		private OrientationMode P_Orientation = OrientationMode.VERTICAL;

		/// <summary>
		/// Raised with no arguments after a move method or ThumbMover changes Value; subscribers
		/// read Value to learn the new position.
		/// </summary>
		public delegate void ScrollEventHandler();
		private ScrollEventHandler scrollHandlers;

		/// <summary>
		/// The custom add and remove keep subscribers in scrollHandlers, which the move methods
		/// check for null before invoking.
		/// </summary>
		public event ScrollEventHandler Scroll
		{
			add {scrollHandlers += value;}
			remove{scrollHandlers -= value;}
		}
		
		// define some constant

		public enum ControlEvents
		{
			/// <summary>
			/// The Draw_* methods handle only None, OnMouseDown and OnMouseMove; any other value
			/// leaves the region unpainted.
			/// </summary>
			None		 = 0,
			OnClick		 = 1,
			OnKeyDown	 = 2,
			OnKeyPress	 = 3,
			OnKeyUp		 = 4,
			OnMouseDown	 = 5,
			OnMouseEnter = 6,
			OnMouseHover = 7,
			OnMouseLeave = 8,
			OnMouseMove	 = 9,
			OnMouseUp	 = 10,
		}
		
		/// <summary>
		/// Repeat timers for held buttons and keys. Draw creates them with a 500 ms first delay,
		/// each tick shortens the interval to 50 ms, and the release handlers disable them and
		/// restore 500 ms.
		/// </summary>
		private System.Windows.Forms.Timer PageUp;
		private System.Windows.Forms.Timer PageDown;

	
		/// <summary>
		/// Hit and layout regions: 0 is a zero-sized placeholder at the origin, 1 the thumb, 2 the
		/// shaft above, 3 the shaft below, 4 the down arrow and 5 the up arrow. Only Draw creates
		/// this array, so ReDraw and the handlers need a prior Draw call.
		/// </summary>
		private ControlInfo[] Info;

		
		/// <summary>
		/// Loads every skin image from this assembly's embedded resources, so the names must match
		/// resources compiled into it. The layout and timers are built by Draw, not here.
		/// </summary>
		public  LatestScrollBar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			bitmapTop = new Bitmap(Image.FromStream((this.GetType().Assembly)
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.top.bmp")));
            bitmapMiddle = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middle.bmp")));
			bitmapMiddleMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middleMouseDown.bmp")));
			bitmapBottom = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.bottom.bmp")));
			bitmapArrowUp = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUp.bmp")));
			bitmapArrowUpMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUpMouseDown.bmp")));
            bitmapArrowDown = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDown.bmp")));
            bitmapArrowDownMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDownMouseDown.bmp")));
            bitmapUp = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up.bmp")));
            bitmapDown = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down.bmp")));
            bitmapUpRepeat = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up_repeat.png")));
            bitmapDownRepeat = new Bitmap(Image.FromStream(this.GetType().Assembly
                .GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down_repeat.png")));
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// LatestScrollBar
			// 
			this.Name = "CoolScrollBar";
            this.Size = new System.Drawing.Size(16, 330);
		}
		#endregion
        /// <summary>
        /// Sets Value and then takes one SmallChange step up with a repaint and Scroll, so the
        /// stored result is newValue minus SmallChange, clamped at 0. For example, scrollUp(5) with
        /// SmallChange 1 leaves Value at 4, while scrollUp(0) changes nothing and raises no event.
        /// </summary>
        public void scrollUp(int newValue)
        {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                this.Value = newValue;
                this.Move_ThumbUp();
            }
        }

        /// <summary>
        /// Mirror of scrollUp: Value becomes newValue plus SmallChange, capped at Maximum. For
        /// example, scrollDown(99) with Maximum 100 leaves 100 and draws the thumb at the bottom; a
        /// newValue at or above Maximum is stored as is, with no step and no repaint.
        /// </summary>
        public void scrollDown(int newValue)
        {
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                this.Value = newValue;
                this.Move_ThumbDown();
            }
        }

        public void setDataGrid(LatestDataGrid myDataGrid)
        {
            this.myDataGrid = myDataGrid;
        }

        public void setRowsDisplay(int intRowsDisplay)
        {
            this.intRowsDisplay = intRowsDisplay;
        }

        public void setTotalNumOfRow(int intTotalNumOfRows)
        {
            this.intTotalNumOfRows = intTotalNumOfRows;
        }

		public int LargeChange {
			set {
				this.P_LargeChange = value;
				Draw();
			}
			get {
				return P_LargeChange;
			}
		}

		public int Maximum {
			set {
				this.P_Maximum = value;
				Draw();
			}
			get {
				return this.P_Maximum;
			}
		}

		/// <summary>
		/// The move methods clamp the low end to the literal 0; only ThumbMover's snap to the top
		/// assigns this value.
		/// </summary>
		public int Minimum {
			set {
				this.P_Minimum = value;
				Draw();
			}
			get {
				return this.P_Minimum;
			}
		}

		public int SmallChange {
			set {
				this.P_SmallChange = value;
				Draw();
			}
			get {
				return this.P_SmallChange;
			}
		}

		// no draw but performance functionality of scrollBar
		public int Value {
			// Stores the position without repainting or raising Scroll, so the thumb only moves on
			// the next move method call.
			set {
				this.P_Value = value;
			}
			get {
				return this.P_Value;
			}
		}

		public enum OrientationMode 
		{
			HORIZONTAL			= 0,
			VERTICAL			= 1
		} 

		/// <summary>
		/// Stores the mode and runs a full Draw; the layout that Draw builds is vertical whichever
		/// mode is set.
		/// </summary>
		public OrientationMode Orientation {
			set {
				this.P_Orientation = value;
				Draw();
			}
			get {
				return this.P_Orientation;
			}
		}

		// Initial Draw
		private void Draw()
		{
			// Every rebuild starts from Value 0 with the thumb at the top, so setting a range
			// property discards the previous position.
			Value = 0;
			

			Info = new ControlInfo[6];
			Info[0] = new ControlInfo();
			Info[1] = new ControlInfo();
			Info[2] = new ControlInfo();
			Info[3] = new ControlInfo();
			Info[4] = new ControlInfo();
			Info[5] = new ControlInfo();

			// Each Draw call creates new timers and attaches Tick handlers to them. Both timers
			// start disabled with a 500 ms first delay.
			this.PageUp = new System.Windows.Forms.Timer();
			this.PageDown = new System.Windows.Forms.Timer();
			this.PageUp.Tick += new System.EventHandler(this.PageUp_Tick);
			this.PageDown.Tick += new System.EventHandler(this.PageDown_Tick);

			this.PageUp.Enabled = false;
			this.PageUp.Interval = 500;
			this.PageDown.Enabled = false;
			this.PageDown.Interval = 500;

			// all
			int _x = 0;
			int _y = 0;
			int _h = 0;
			int _w = 0;
			// Region 0 has X2 of 0, so CursorPOS can never match it, and index 0 therefore means
			// "no region".
			Info[0].X = _x;
			Info[0].Y = _y;
			Info[0].H = _h;
			Info[0].W = _w;
			Info[0].X2 = _x + _w;
			Info[0].Y2 = _y + _h;
			Info[0].Name = "ALL";

			// The thumb height is fixed at 50 pixels, whatever Maximum or the row counts are.
			int _thumb_h = this.Get_Thumb_Height();
			
			// draw Thumb(0,17,w,thumb_h)
			_x = 0;
			// 17 is the 16-pixel up arrow plus one pixel. The thumb starts directly below the
			// arrow, so on the default 16x330 control it spans y 17 to 67.
			_y = 17;
			_h = _thumb_h;
			_w = this.Width;
			Info[1].X = _x;
			Info[1].Y = _y;
			Info[1].H = _h;
			Info[1].W = _w;
			Info[1].X2 = _x + _w;
			Info[1].Y2 = _y + _h;
			Info[1].Name = "Thumb";
			this.Draw_Thumb(_x,_y,_w,_h,ControlEvents.None);
		
			// draw Shaft_Above(0,17,w,0)
			_x = 0;
			// The upper shaft starts with zero height because Value is 0 and the thumb is at the
			// top.
			_y = 17;
			_h = 0;
			_w = this.Width;
			Info[2].X = _x;
			Info[2].Y = _y;
			Info[2].H = _h;
			Info[2].W = _w;
			Info[2].X2 = _x + _w;
			Info[2].Y2 = _y + _h;
			Info[2].Name = "Shaft Above";
			this.Draw_Shaft_Above(_x,_y,_w,_h,ControlEvents.None);

			// draw Shaft_Below(0,17+thumb_h,w,this.Height-34-thumb_h)
			if (_thumb_h > 0) _thumb_h++;
			_x = 0;
			_y = 17 + _thumb_h;
			_h = this.Height - 16 - 16 - 2 - _thumb_h;
			_w = this.Width;
			Info[3].X = _x;
			Info[3].Y = _y;
			Info[3].H = _h;
			Info[3].W = _w;
			Info[3].X2 = _x + _w;
			Info[3].Y2 = _y + _h;
			Info[3].Name = "Shaft Below";
			this.Draw_Shaft_Below(_x,_y,_w,_h,ControlEvents.None);

			// draw Arrow_Down(0,this.Height-16-1,16,16)
			_x = 0;
			// The down arrow occupies the bottom of the control at y = Height - 17 (313 at 330
			// high), with a height of 16.
			_y = this.Height - 17;
			_h = 16;
			_w = this.Width;
			Info[4].X = _x;
			Info[4].Y = _y;
			Info[4].H = _h;
			Info[4].W = _w;
			Info[4].X2 = _x + _w;
			Info[4].Y2 = _y + _h;
			Info[4].Name = "Arrow Down";
			this.Draw_Arrow_Down(_x,_y,_w,_h,ControlEvents.None);

			// draw Arrow_Up(0,0,16,16)
			_x = 0;
			_y = 0;
			_h = 16;
			_w = this.Width;
			Info[5].X = _x;
			Info[5].Y = _y;
			Info[5].H = _h;
			Info[5].W = _w;
			Info[5].X2 = _x + _w;
			Info[5].Y2 = _y + _h;
			Info[5].Name = "Arrow Up";
			this.Draw_Arrow_Up(_x,_y,_w,_h,ControlEvents.None);
		}

		// ReDraw after parent on the reset
		private void ReDraw()
		{
			// Repaints from the geometry stored in Info without recomputing it, so runtime paints
			// keep the thumb where the last move left it. The reassignments only refresh X2 and
			// Y2.
			int _x = Info[1].X;
			int _y = Info[1].Y;
			int _h = Info[1].H;
			int _w = Info[1].W;
			Info[1].X = _x;
			Info[1].Y = _y;
			Info[1].H = _h;
			Info[1].W = _w;
			Info[1].X2 = _x + _w;
			Info[1].Y2 = _y + _h;
			Info[1].Name = "Thumb";
			this.Draw_Thumb(_x,_y,_w,_h,ControlEvents.None);
			
			// draw Shaft_Above
			_x = Info[2].X;
			_y = Info[2].Y;
			_h = Info[2].H;
			_w = Info[2].W;
			Info[2].X = _x;
			Info[2].Y = _y;
			Info[2].H = _h;
			Info[2].W = _w;
			Info[2].X2 = _x + _w;
			Info[2].Y2 = _y + _h;
			Info[2].Name = "Shaft Above";
			this.Draw_Shaft_Above(_x,_y,_w,_h,ControlEvents.None);

			// draw Shaft_Below
			_x = Info[3].X;
			_y = Info[3].Y;
			_h = Info[3].H;
			_w = Info[3].W;
			Info[3].X = _x;
			Info[3].Y = _y;
			Info[3].H = _h;
			Info[3].W = _w;
			Info[3].X2 = _x + _w;
			Info[3].Y2 = _y + _h;
			Info[3].Name = "Shaft Below";
			this.Draw_Shaft_Below(_x,_y,_w,_h,ControlEvents.None);

			// draw Arrow_Down
			_x = Info[4].X;
			_y = Info[4].Y;
			_h = Info[4].H;
			_w = Info[4].W;
			Info[4].X = _x;
			Info[4].Y = _y;
			Info[4].H = _h;
			Info[4].W = _w;
			Info[4].X2 = _x + _w;
			Info[4].Y2 = _y + _h;
			Info[4].Name = "Arrow Down";
			this.Draw_Arrow_Down(_x,_y,_w,_h,ControlEvents.None);

			// draw Arrow_Up
			_x = Info[5].X;
			_y = Info[5].Y;
			_h = Info[5].H;
			_w = Info[5].W;
			Info[5].X = _x;
			Info[5].Y = _y;
			Info[5].H = _h;
			Info[5].W = _w;
			Info[5].X2 = _x + _w;
			Info[5].Y2 = _y + _h;
			Info[5].Name = "Arrow Up";
			this.Draw_Arrow_Up(_x,_y,_w,_h,ControlEvents.None);
			
		}

		// Get the Thumb's size( height ), which is fixed
		private int Get_Thumb_Height()
		{
            return 50;
		}

		// draw_Arrow_Down
		public void Draw_Arrow_Down (int X , int Y , int W , int H , ControlEvents EventOf)
		{
			// Each Draw_* method paints directly through a Graphics from CreateGraphics and
			// disposes it at the end. The drawing is not retained by the control, which is why
			// OnPaint repeats it through ReDraw.
			Graphics GDI = this.CreateGraphics();
			GDI.SmoothingMode = SmoothingMode.HighQuality;
			switch (EventOf) 
			{
				case ControlEvents.None : 
				{
					
					Info[4].X = X;
					Info[4].Y = Y;
					Info[4].H = H;
					Info[4].W = W;
					Info[4].X2= X + W;
					Info[4].Y2 = Y + H;
					Info[4].Name = "Arrow Down";

					// The image is stretched to the region width and to H + 2 pixels high, and is
					// always drawn at x 0 whatever X is.
					GDI.DrawImage(bitmapArrowDown,0,Y,W,H+2);
					break;
				}
				case ControlEvents.OnMouseMove :  
				{
					
					Info[4].X = X;
					Info[4].Y = Y;
					Info[4].H = H;
					Info[4].W = W;
					Info[4].X2= X + W;
					Info[4].Y2 = Y + H;
					Info[4].Name = "Arrow Down";

					// Hover uses the same image as the idle state; only a press swaps in the
					// pressed image.
					GDI.DrawImage(bitmapArrowDown,0,Y,W,H+2);
					break;
				}
				case ControlEvents.OnMouseDown : 
				{
					
					Info[4].X = X;
					Info[4].Y = Y;
					Info[4].H = H;
					Info[4].W = W;
					Info[4].X2= X + W;
					Info[4].Y2 = Y + H;
					Info[4].Name = "Arrow Down";

					GDI.DrawImage(bitmapArrowDownMouseDown,0,Y,W,H+2);
					break;
				}
			}
			GDI.Dispose();
		}

		// draw_Arrow_Up
		public void Draw_Arrow_Up (int X , int Y , int W , int H , ControlEvents EventOf)
		{
			Graphics GDI = this.CreateGraphics();
			GDI.SmoothingMode = SmoothingMode.HighQuality;
			switch (EventOf) 
			{
				case ControlEvents.None : 
				{
					Info[5].X = X;
					Info[5].Y = Y;
					Info[5].H = H;
					Info[5].W = W;
					Info[5].X2= X + W;
					Info[5].Y2 = Y + H;
					Info[5].Name = "Arrow Up";

					GDI.DrawImage(bitmapArrowUp,0,Y,W,H+2);
					break;
				}
				case ControlEvents.OnMouseDown : 
				{
					Info[5].X = X;
					Info[5].Y = Y;
					Info[5].H = H;
					Info[5].W = W;
					Info[5].X2= X + W;
					Info[5].Y2 = Y + H;
					Info[5].Name = "Arrow Up";

					GDI.DrawImage(bitmapArrowUpMouseDown,0,Y,W,H+2);
					break;
				}
				case ControlEvents.OnMouseMove :  
				{
					Info[5].X = X;
					Info[5].Y = Y;
					Info[5].H = H;
					Info[5].W = W;
					Info[5].X2= X + W;
					Info[5].Y2 = Y + H;
					Info[5].Name = "Arrow Up";

					GDI.DrawImage(bitmapArrowUp,0,Y,W,H+2);
					break;
				}
			}
			GDI.Dispose();
		}
		
		// draw Thumb
		public void Draw_Thumb (int X , int Y , int W , int H , ControlEvents EventOf)
		{
			// A zero-height thumb is recorded in Info but not painted.
			if(H == 0)
			{
				Info[1].X = X;
				Info[1].Y = Y;
				Info[1].H = H;
				Info[1].W = W;
				Info[1].X2= X + W;
				Info[1].Y2 = Y + H;
				Info[1].Name = "Thumb";
				return;
			}
			
			Graphics GDI = this.CreateGraphics();
			GDI.SmoothingMode = SmoothingMode.HighQuality;

			switch (EventOf)
			{
				case ControlEvents.None : 
				{
					Info[1].X = X;
					Info[1].Y = Y;
					Info[1].H = H;
					Info[1].W = W;
					Info[1].X2= X + W;
					Info[1].Y2 = Y + H;
					Info[1].Name = "Thumb";

					// The top cap is drawn at Y, and middle tiles follow from just below it for as
					// long as a tile starts above the bottom cap. The bottom cap is drawn last, at
					// Y + H minus its height plus one, so it covers any tile that reaches into it.
					GDI.DrawImage(bitmapTop,0,Y);
					for (int i=Y+bitmapTop.Height;
						i<Y+H-bitmapBottom.Height;
						i+=bitmapMiddle.Height)
					{
						GDI.DrawImage(bitmapMiddle,0,i);
					}
					GDI.DrawImage(bitmapBottom,0,Y+H-bitmapBottom.Height+1);
					break;
				}
				case ControlEvents.OnMouseDown : 
				{
					Info[1].X = X;
					Info[1].Y = Y;
					Info[1].H = H;
					Info[1].W = W;
					Info[1].X2= X + W;
					Info[1].Y2 = Y + H;
					Info[1].Name = "Thumb";

					GDI.DrawImage(bitmapTop,0,Y);
					for (int i=Y+bitmapTop.Height;
						i<Y+H-bitmapBottom.Height;
						i+=bitmapMiddle.Height)
					{
						// The pressed state differs from the idle one only in the tiled middle
						// image.
						GDI.DrawImage(bitmapMiddleMouseDown,0,i);
					}
					GDI.DrawImage(bitmapBottom,0,Y+H-bitmapBottom.Height+1);
					break;
				}
				case ControlEvents.OnMouseMove : 
				{
					Info[1].X = X;
					Info[1].Y = Y;
					Info[1].H = H;
					Info[1].W = W;
					Info[1].X2= X + W;
					Info[1].Y2 = Y + H;
					Info[1].Name = "Thumb";

					GDI.DrawImage(bitmapTop,0,Y);
					for (int i=Y+bitmapTop.Height;
						i<Y+H-bitmapBottom.Height;
						i+=bitmapMiddle.Height)
					{
						GDI.DrawImage(bitmapMiddle,0,i);
					}
					GDI.DrawImage(bitmapBottom,0,Y+H-bitmapBottom.Height+1);
					break;
				}
			}
			GDI.Dispose();
		}

		// draw Shaft_Above
		public void Draw_Shaft_Above(int X , int Y ,int W , int H , ControlEvents EventOf)
		{
			Graphics GDI = this.CreateGraphics();
			GDI.SmoothingMode = SmoothingMode.HighQuality;
			switch (EventOf)
			{
				case ControlEvents.None : 
				{
                    // The shaft is painted before its bounds are stored; drawShaftAboveImage does
                    // not read Info, so this order does not affect the image.
                    drawShaftAboveImage(GDI, X, Y, W, H);
					
					Info[2].X = X;
					Info[2].Y = Y;
					Info[2].H = H;
					Info[2].W = W;
					Info[2].X2= X + W;
					Info[2].Y2 = Y + H;
					Info[2].Name = "Shaft Above";
					break;
				}
				case ControlEvents.OnMouseMove :  
				{
                    drawShaftAboveImage(GDI, X, Y, W, H);

					Info[2].X = X;
					Info[2].Y = Y;
					Info[2].H = H;
					Info[2].W = W;
					Info[2].X2= X + W;
					Info[2].Y2 = Y + H;
					Info[2].Name = "Shaft Above";
					break;
				}
				case ControlEvents.OnMouseDown : 
				{
                    drawShaftAboveImage(GDI, X, Y, W, H);
					
					Info[2].X = X;
					Info[2].Y = Y;
					Info[2].H = H;
					Info[2].W = W;
					Info[2].X2= X + W;
					Info[2].Y2 = Y + H;
					Info[2].Name = "Shaft Above";
					break;
				}
			}
			GDI.Dispose();
		}

		// Draw the Shaft_Below
		public void Draw_Shaft_Below(int X , int Y ,int W , int H , ControlEvents EventOf)
		{
			Graphics GDI = this.CreateGraphics();
			GDI.SmoothingMode = SmoothingMode.HighQuality;

			switch (EventOf)
			{
				case ControlEvents.None : 
				{
                    drawShaftBelowImage(GDI, X, Y, W, H);

					Info[3].X = X;
					Info[3].Y = Y;
					Info[3].H = H;
					Info[3].W = W;
					Info[3].X2= X + W;
					Info[3].Y2 = Y + H;
					Info[3].Name = "Shaft Below";
					break;
				}
				case ControlEvents.OnMouseMove : 
				{
                    drawShaftBelowImage(GDI, X, Y, W, H);

					Info[3].X = X;
					Info[3].Y = Y;
					Info[3].H = H;
					Info[3].W = W;
					Info[3].X2= X + W;
					Info[3].Y2 = Y + H;
					Info[3].Name = "Shaft Below";
					break;
				}
				case ControlEvents.OnMouseDown : 
				{
                    drawShaftBelowImage(GDI, X, Y, W, H);

					Info[3].X = X;
					Info[3].Y = Y;
					Info[3].H = H;
					Info[3].W = W;
					Info[3].X2= X + W;
					Info[3].Y2 = Y + H;
					Info[3].Name = "Shaft Below";
					break;
				}
			}
			GDI.Dispose();
		}

        private void drawShaftBelowImage(Graphics g, int X, int Y, int W, int H)
        {
            // The clip keeps the full-size repeat image from spilling past the region. The caller
            // disposes this Graphics right after, so the clip does not outlive the call.
            g.SetClip(new Rectangle(X, Y, W, H));
            // The down image is drawn unscaled at the region's top, and the repeat image is placed
            // bitmapDown.Height lower; the clip trims both to the region.
            g.DrawImageUnscaled(bitmapDown, 0, Y, W,
                 (H > bitmapDown.Height) ? bitmapDown.Height : H);
            g.DrawImage(bitmapDownRepeat, X, Y + bitmapDown.Height);
        }

        private void drawShaftAboveImage(Graphics g, int X, int Y, int W, int H)
        {
            g.SetClip(new Rectangle(X, Y, W, H));
            // The up image is placed at vertical position H minus its height, and the repeat image
            // is drawn after it at the region's top; the clip limits both to the region.
            g.DrawImageUnscaled(bitmapUp, 0, H - bitmapUp.Height, W, bitmapUp.Height);
            g.DrawImage(bitmapUpRepeat, X, Y);
        }

        /// <summary>
        /// Nearest-neighbour resize: each target pixel copies the source pixel at floor(x *
        /// srcWidth / nWidth), floor(y * srcHeight / nHeight). For example, going from 16 wide to
        /// 32 wide gives a factor of 0.5, so target x 5 reads source x 2. The method reads from a
        /// clone of the input and returns a new bitmap in the source pixel format.
        /// </summary>
        private Bitmap resizeBitmapPicture(Bitmap b, int nWidth, int nHeight)
		{
			Bitmap srcBitmap = (Bitmap)b.Clone();
			
			b=new Bitmap(nWidth ,nHeight, srcBitmap.PixelFormat);
			double xFactor = (double) srcBitmap.Width / nWidth;
			double yFactor = (double) srcBitmap.Height / nHeight;

			for (int x = 0; x < b.Width; x ++)
				for (int y = 0; y < b.Height; y ++)
					b.SetPixel( x, y, srcBitmap.GetPixel( (int) Math.Floor(x * xFactor), (int) Math.Floor(y * yFactor)));
			
			return b;
		}
		
		// Return the value that mouse current focus in; if no match , return 0
		private int CursorPOS()
		{
			// Scans the regions in index order and returns the first that contains the cursor,
			// using a half-open X range [X, X2) and a closed Y range [Y, Y2]. With the thumb at
			// the top, y 17 is both the thumb's first row and the empty upper shaft's only row,
			// and the thumb (index 1) wins.
			System.Drawing.Point myPOS = this.PointToClient(System.Windows.Forms.Cursor.Position);
			
			if (this.Info.Length == 0) return 0;
			
			for (int i=0;i<this.Info.Length;i++)
			{
				if (myPOS.X >= this.Info[i].X)
					if (myPOS.X < this.Info[i].X2)
						if (myPOS.Y >= this.Info[i].Y)
							if (myPOS.Y <= this.Info[i].Y2)
							return i;
			}
			return 0;
		}

		// Move the Shaft to the Down
		private void Move_ShaftDown()
		{
			// Pages down by LargeChange, capped at Maximum. When Value is already at or above
			// Maximum, it does nothing and raises no Scroll.
			int _thumb_y;
			if (P_Value < P_Maximum)
			{
				if (P_Value + P_LargeChange > P_Maximum) 
				{ P_Value = P_Maximum; }
				else
				{ P_Value = P_Value + P_LargeChange; }
				
				if (P_Value == P_Maximum)
				{
					// At Maximum the thumb sits just above the down arrow, for example at 313 - 50
					// - 1 = 262 on a 330-pixel control.
					_thumb_y = Info[4].Y - Info[1].H - 1;
					
					// Draw Thumb
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H, ControlEvents.OnMouseDown);
					
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y - 17,ControlEvents.None);

					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,this.Height-18-(Info[1].Y+Info[1].H),ControlEvents.OnMouseDown);
				}
				else
				{
					// Thumb Y maps Value proportionally onto the travel between 17 and the down
					// arrow. With Info[4].Y 313, a 50-pixel thumb and Maximum 100, Value 50 gives
					// round(0.5 * 246 + 17) = 140. Draw_Thumb runs first because the shaft heights
					// that follow read the updated Info[1].Y.
					_thumb_y = (int) Math.Round((double)P_Value/(double)P_Maximum * (Info[4].Y - Info[1].H - 17) + 17);
					// Draw Thumb
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.OnMouseDown);
					
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y - 17,ControlEvents.None);

					// Draw Shaft_Below
					this.Draw_Shaft_Below(0, _thumb_y + Info[1].H + 1,this.Width,this.Height-18-(Info[1].Y+Info[1].H),ControlEvents.OnMouseDown);
				}

				// Trigger
				if (this.scrollHandlers != null )this.scrollHandlers();

			}
		}

		// Move the Thumb to the Down
		private void Move_ThumbDown()
		{
			// Works like Move_ShaftDown but steps by SmallChange and draws idle images. This is
			// the step used by the down arrow, the Down and PageDown keys, downward wheel turns
			// and scrollDown.
			int _thumb_y;
			if (P_Value < P_Maximum)
			{
				if (P_Value + P_SmallChange > P_Maximum) 
				{ P_Value = P_Maximum; }
				else
				{ P_Value = P_Value + P_SmallChange; }
				
				if (P_Value == P_Maximum)
				{
					// Draw Thumb
					_thumb_y = Info[4].Y - Info[1].H - 1;
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H, ControlEvents.None);
						
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y - 17,ControlEvents.None);
						
					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,this.Height-18-(Info[1].Y+Info[1].H),ControlEvents.None);
				}
				else
				{
					// Draw Thumb

					_thumb_y = (int) Math.Round((double)P_Value/(double)P_Maximum * (Info[4].Y - Info[1].H - 17) + 17);
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.None);
						
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y - 17,ControlEvents.None);
						
					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,this.Height-18-(Info[1].Y+Info[1].H),ControlEvents.None);
				}
				// Trigger
				if (this.scrollHandlers != null) this.scrollHandlers();
			}
		}
		
		// Move the Shaft to the Up
		private void Move_ShaftUp()
		{
			// Pages up by LargeChange, clamping at 0; when Value is already 0 it does nothing. On
			// reaching 0 the thumb returns to y 17 and the upper shaft collapses to zero height.
			int _thumb_y;
			if (P_Value > 0)
			{
				
				if (P_Value - P_LargeChange < 0) 
				{ P_Value = 0; }
				else
				{ P_Value = P_Value - P_LargeChange; }
				
				// ThumbY
				if (P_Value == 0)
				{
					_thumb_y = 17;

					// Draw Thumb
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.OnMouseDown);
					
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,0,ControlEvents.OnMouseDown);
					
					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,(this.Height-18-(Info[1].Y+Info[1].H)),ControlEvents.None);
				}
				else
				{
					// Uses the same proportional formula as the downward moves, so steps up and
					// down to the same Value put the thumb at the same Y.
					_thumb_y = (int)Math.Round((double)P_Value/(double)P_Maximum * (Info[4].Y - Info[1].H - 17) + 17);
					// Draw Thumb
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.OnMouseDown);
					
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y - 17,ControlEvents.OnMouseDown);
					
					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,(this.Height-18-(Info[1].Y+Info[1].H)),ControlEvents.None);
				}

				if (scrollHandlers != null) scrollHandlers();
			}

		}

		// Move the Thumb to the Up
		private void Move_ThumbUp()
		{
			// A single SmallChange step up, used by the up arrow, the Up and PageUp keys, upward
			// wheel turns and scrollUp. For example, Value 1 with SmallChange 1 reaches 0 and
			// redraws the thumb at 17.
			int _thumb_y;
			if (P_Value > 0)
			{
				
				if (P_Value - P_SmallChange < 0) 
				{ P_Value = 0; }
				else
				{ P_Value = P_Value - P_SmallChange; }
				
				// ThumbY
				if (P_Value == 0)
				{
					_thumb_y = 17;

					// Draw Thumb
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.None);
					
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,0,ControlEvents.None);
					
					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,(this.Height-18-(Info[1].Y+Info[1].H)),ControlEvents.None);
				}
				else
				{
					_thumb_y = (int)Math.Round((double)P_Value/(double)P_Maximum * (Info[4].Y - Info[1].H - 17) + 17);
					// Draw Thumb
					this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.None);
					
					// Draw Shaft_Above
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y - 17,ControlEvents.None);
					
					// Draw Shaft_Below
					this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,(this.Height-18-(Info[1].Y+Info[1].H)),ControlEvents.None);
				}

				if (scrollHandlers != null) scrollHandlers();
			}

		}
		
		// Move the thumb
		private void ThumbMover()
		{
			int _thumb_y = 0;
			System.Drawing.Point myPOS = this.PointToClient(System.Windows.Forms.Cursor.Position);
			// The drag follows the cursor's movement since the last update: new Y = cursor Y +
			// current thumb Y - MeterY, so moving the mouse 10 pixels down shifts the thumb 10
			// pixels down.
			_thumb_y = myPOS.Y + Info[1].Y - MeterY;

			// Near the top, the thumb snaps to 17 and Value to Minimum. The repaint and Scroll
			// happen only if the thumb was not already there, and MeterY is left unchanged.
			if (_thumb_y <= 18) 
			{
				if (Info[1].Y != 17)
				{
					this.Draw_Thumb(0,17,this.Width,Info[1].H,ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0,0,this.Width,0,ControlEvents.None);
					this.Draw_Shaft_Below(0,Info[1].H+18,this.Width,this.Height-18-17-Info[1].H,ControlEvents.None);
					
					this.P_Value = this.Minimum;
					if (scrollHandlers != null) scrollHandlers();
				}
				return ;
			}
			
			// Near the bottom, the thumb snaps to Height - thumb height - 18 (262 on a 330-pixel
			// control) and Value to Maximum, again only on arrival.
			if (_thumb_y >= this.Height - this.Info[1].H - 19 )
			{
				if (Info[1].Y != this.Height - this.Info[1].H - 18 )
				{
					this.Draw_Thumb(Info[1].X,this.Height - this.Info[1].H - 18,Info[1].W,Info[1].H,ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y-17,ControlEvents.None);
					this.Draw_Shaft_Below(0,0,this.Width,0,ControlEvents.None);

					P_Value = P_Maximum;
					if (scrollHandlers != null) scrollHandlers();	
				}
				return ;
			}

			// Between the two snaps, the thumb is drawn first so that the upper shaft reads its
			// new Y.
			this.Draw_Thumb(Info[1].X,_thumb_y,Info[1].W,Info[1].H,ControlEvents.OnMouseDown);
			this.Draw_Shaft_Above(0,17,this.Width,Info[1].Y-17,ControlEvents.None);
			this.Draw_Shaft_Below(0,_thumb_y+Info[1].H+1,this.Width,this.Height-18-_thumb_y-Info[1].H,ControlEvents.None);
			

			// MeterY is updated only on this path, so the next delta is measured from this cursor
			// position.
			MeterY = myPOS.Y;

			// Value is derived back from the thumb position. Here _h = Height - 34 - thumb height,
			// which is 246 for a 330-pixel control and a 50-pixel thumb, so thumb Y 141 with
			// Maximum 100 gives round(100 / 246 * 123) = 50.
			int _h = this.Height - 16 - 16 - 2 - Info[1].H;
			P_Value = (int) Math.Round((double)P_Maximum/(double)_h*(Info[1].Y-17-1));
		
			if ( scrollHandlers != null ) scrollHandlers();
		}
		
		#region Control Events

		

		/// <summary>
		/// The layout is rebuilt on resize only in the designer; at runtime a resize leaves Info at
		/// the old geometry.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (this.DesignMode)
			{
				this.Draw();
			}
		}

		/// <summary>
		/// In the designer each paint rebuilds the layout; at runtime it repaints the stored
		/// regions, so the current thumb position survives.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (this.DesignMode)
			{
				this.Draw();
			}
			else
			{
				this.ReDraw();
			}

		}

		/// <summary>
		/// While the mouse is held on the upper shaft, each tick pages by LargeChange; otherwise
		/// (an arrow or key held) it steps by SmallChange. Ticks raise Scroll but do not call
		/// scrollToRow, so the grid gets the final Value on release.
		/// </summary>
		private void PageUp_Tick(object sender, System.EventArgs e)
		{
			if (this.ShaftMovingUp)
			{
				this.Move_ShaftUp();
			}
			else 
			{
				this.Move_ThumbUp();
			}
			this.PageUp.Interval = 50;
		}

		/// <summary>
		/// Downward counterpart of PageUp_Tick, with the same switch from a 500 ms first delay to
		/// 50 ms repeats.
		/// </summary>
		private void PageDown_Tick(object sender, System.EventArgs e)
		{
			if (this.ShaftMovingDown)
			{
				this.Move_ShaftDown();
			}
			else
			{
				this.Move_ThumbDown();
			}
			this.PageDown.Interval = 50;
		}

		
		
		/// <summary>
		/// The thumb starts a drag. A shaft pages once and starts its timer with its ShaftMoving
		/// flag set. An arrow steps once and starts its timer without the flag, so the ticks keep
		/// stepping by SmallChange. A press outside every region (index 0) only records the press.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e )
		{
            if (intTotalNumOfRows >= intRowsDisplay)
            {
			int NowPOS = this.CursorPOS();
			switch( NowPOS )
			{
				case 1 :
				{
					this.ThumbMoving = true;
					this.Draw_Thumb(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseDown);
					break;
				}
				case 2:
				{
					this.Draw_Shaft_Above(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseDown);
					
					this.Move_ShaftUp();
					this.ShaftMovingUp = true;
					this.PageUp.Enabled = true;
					break;
				}
				case 3:
				{
					this.Draw_Shaft_Below(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseDown);
					this.Move_ShaftDown();
					this.ShaftMovingDown = true;
					this.PageDown.Enabled = true;
					break;
				}
				case 4:
				{
					this.Draw_Arrow_Down(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseDown);
					this.Move_ThumbDown();
					PageDown.Enabled = true;
					break;
				}
				case 5:
				{
					this.Draw_Arrow_Up(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseDown);
					this.Move_ThumbUp();
					PageUp.Enabled = true;
					break;
				}
			}
			// MouseDownNow stops hover tracking, and MeterY becomes the drag origin for
			// ThumbMover; the grid is then moved to the current Value.
			this.MouseDownNow = true;
	
			this.MeterY = e.Y;
            myDataGrid.scrollToRow(this.P_Value);
            }
		}
		/// <summary>
		/// These empty overrides do not call the base methods, so the MouseEnter and MouseHover
		/// events are not raised to subscribers.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{

			
		}

		protected override void OnMouseHover(EventArgs e)
		{
			
		}

		protected override void OnMouseLeave(EventArgs e)
		{
            // Leaving the control acts like a release for the region last recorded by hover
            // tracking: it restores idle images and stops the matching timer, but leaves
            // MouseDownNow and ThumbMoving as they are.
            if (intTotalNumOfRows >= intRowsDisplay)
            {
			switch (this.CurrentMouseMove )
			{
				case 1 : 
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					break;
				}
				case 2:
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Above(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
					this.ShaftMovingUp = false;
					this.PageUp.Enabled = false;
					this.PageUp.Interval = 500;
					break;
				}
				case 3:
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Below(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);		
					this.ShaftMovingDown = false;
					this.PageDown.Enabled = false;
					this.PageDown.Interval = 500;
					break;
				}
				case 4 :
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Above(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
					this.Draw_Shaft_Below(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);
					this.Draw_Arrow_Down(Info[4].X,Info[4].Y,Info[4].W,Info[4].H,ControlEvents.None);
					this.PageDown.Enabled = false;
					this.PageDown.Interval = 500;
					break;
				}
				case 5 :
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Above(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
					this.Draw_Shaft_Below(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);
					this.Draw_Arrow_Up(Info[5].X,Info[5].Y,Info[5].W,Info[5].H,ControlEvents.None);
					this.PageUp.Enabled = false;
					this.PageUp.Interval = 500;
					break;
				}
			}
			// Resetting to 0 makes the next move into any region count as a change in OnMouseMove.
			this.CurrentMouseMove = 0;
            myDataGrid.scrollToRow(this.P_Value);
            }
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
            if (intTotalNumOfRows >= intRowsDisplay)
            {
			// During a drag, every move goes to ThumbMover and hover tracking is skipped.
			if (ThumbMoving) 
			{
				ThumbMover();
				return ;
			}
			
			// While a button is held outside a drag, the hover region is not updated, so OnMouseUp
			// later resets the region recorded before the press.
			if (MouseDownNow) return;

			int NowPOS = this.CursorPOS();
			// Only a change of region triggers repaints: the old region is returned to idle and
			// the new one is drawn in its hover state. The shafts have no hover drawing.
			if (CurrentMouseMove == NowPOS) return;

			switch (CurrentMouseMove)
			{
				case 1:
				{
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
					
					break;
				}
				case 4:
				{
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
					break;
				}
				case 5:
				{
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
					break;
				}
			}
			CurrentMouseMove = NowPOS;

			switch( NowPOS )
			{
				case 1 :
				{
					this.Draw_Thumb(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseMove);
					break;
				}
				case 4:
				{
					this.Draw_Arrow_Down(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseMove);
					break;
				}
				case 5:
				{
					this.Draw_Arrow_Up(Info[NowPOS].X,Info[NowPOS].Y,Info[NowPOS].W,Info[NowPOS].H,ControlEvents.OnMouseMove);
					break;
				}
			}
            myDataGrid.scrollToRow(this.P_Value);
            }
		}

		/// <summary>
		/// Ends any drag or press, restores the region last recorded by hover tracking, stops its
		/// timer and restores the 500 ms first delay, then sends the final Value to the grid.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
            if (intTotalNumOfRows >= intRowsDisplay)
            {
			this.MouseDownNow = false;
			this.ThumbMoving = false;
			switch (this.CurrentMouseMove )
			{
				case 1 : 
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					break;
				}
				case 2:
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Above(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
					this.ShaftMovingUp = false;
					this.PageUp.Enabled = false;
					this.PageUp.Interval = 500;
					break;
				}
				case 3:
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Below(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);		
					this.ShaftMovingDown = false;
					this.PageDown.Enabled = false;
					this.PageDown.Interval = 500;
					break;
				}
				case 4 :
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Above(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
					this.Draw_Shaft_Below(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);
					this.Draw_Arrow_Down(Info[4].X,Info[4].Y,Info[4].W,Info[4].H,ControlEvents.None);
					this.PageDown.Enabled = false;
					this.PageDown.Interval = 500;
					break;
				}
				case 5 :
				{
					this.Draw_Thumb(Info[1].X,Info[1].Y,Info[1].W,Info[1].H,ControlEvents.None);
					this.Draw_Shaft_Above(Info[2].X,Info[2].Y,Info[2].W,Info[2].H,ControlEvents.None);
					this.Draw_Shaft_Below(Info[3].X,Info[3].Y,Info[3].W,Info[3].H,ControlEvents.None);
					this.Draw_Arrow_Up(Info[5].X,Info[5].Y,Info[5].W,Info[5].H,ControlEvents.None);
					this.PageUp.Enabled = false;
					this.PageUp.Interval = 500;
					break;
				}
			}
			this.CurrentMouseMove = 0;
            myDataGrid.scrollToRow(this.P_Value);
            }
		}

		/// <summary>
		/// A key release stops the repeat started in ProcessDialogKey and repaints in the idle
		/// state. Up and PageUp share one path, as do Down and PageDown, and every key release,
		/// including unhandled keys, sends Value to the grid.
		/// </summary>
		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
		{
            if (intTotalNumOfRows >= intRowsDisplay)
            {
                switch (e.KeyData)
                {
                    case Keys.Up:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                        break;
                    case Keys.PageUp:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.None);
                        PageUp.Enabled = false;
                        PageUp.Interval = 500;
                        break;

                    case Keys.Down :
					
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
					break;
				
                    case Keys.PageDown:
                        Draw_Thumb(Info[1].X, Info[1].Y, Info[1].W, Info[1].H, ControlEvents.None);
                        Draw_Shaft_Above(Info[2].X, Info[2].Y, Info[2].W, Info[2].H, ControlEvents.None);
                        Draw_Shaft_Below(Info[3].X, Info[3].Y, Info[3].W, Info[3].H, ControlEvents.None);
                        Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.None);
                        PageDown.Enabled = false;
                        PageDown.Interval = 500;
                        break;
                    case Keys.Right:
                        break;

                }
			
                myDataGrid.scrollToRow(this.P_Value);
            }
		}


		/// <summary>
		/// Up and PageUp both step by SmallChange and start the PageUp timer, and Down and PageDown
		/// do the same downward, all without the row-count check. The Enabled test keeps repeated
		/// key presses from stepping again while the timer is already repeating. The method returns
		/// true for every key, so all dialog keys stop here, and returns false only if one of the
		/// calls throws.
		/// </summary>
		protected override bool  ProcessDialogKey (System.Windows.Forms.Keys keyData)
		{
			try
			{
                switch (keyData)
                {
                    case Keys.Up:
                        if (!PageUp.Enabled) 
				{
					
                            Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.OnMouseDown);
					Move_ThumbUp();
					PageUp.Enabled = true;
				}
                        break;
                    case Keys.PageUp:
                        if (!PageUp.Enabled) 
				{
					
                            Draw_Arrow_Up(Info[5].X, Info[5].Y, Info[5].W, Info[5].H, ControlEvents.OnMouseDown);
					Move_ThumbUp();
					PageUp.Enabled = true;
				}
                        break;

                    case Keys.Down :
					if (!PageDown.Enabled) 
				{
					
                            Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.OnMouseDown);
					Move_ThumbDown();
					PageDown.Enabled = true;
					}
					break;
				
                    case Keys.PageDown :
					if (!PageDown.Enabled) 
				{
						
                            Draw_Arrow_Down(Info[4].X, Info[4].Y, Info[4].W, Info[4].H, ControlEvents.OnMouseDown);
					Move_ThumbDown();
					PageDown.Enabled = true;
					}
					break;
                    case Keys.Right:
                        break;

                }

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Each wheel event moves one SmallChange step whatever the size of Delta. Unlike most
		/// other handlers, this one runs without the row-count check.
		/// </summary>
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Delta > 0)
			{
				
				this.Move_ThumbUp();
			}
			else
			{
				
				this.Move_ThumbDown();
			}
            myDataGrid.scrollToRow(this.P_Value);
		}
		#endregion
	}
}
