/*
 * Draws a vertical scrollbar from embedded bitmaps straight onto the control surface and turns
 * mouse, wheel and key input into an integer Value, which a LatestDataGrid is then told to scroll
 * to. The six entries of Info hold the rectangles of the parts: 1 is the thumb, 2 the shaft above
 * it, 3 the shaft below, 4 the down arrow, 5 the up arrow, and 0 is an empty placeholder. Draw
 * lays them out, the Draw_* methods paint one part and record its rectangle, and CursorPOS
 * hit-tests the mouse against those rectangles. The Move_* methods and ThumbMover change Value,
 * repaint thumb and shafts and raise Scroll, while two timers repeat a held step. A property
 * setter must have run Draw, and setDataGrid must have been called, before input arrives.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using System.Threading;

namespace LormeVik.ContentPanels.SMS.DataGrid
{
	/// <summary>
	/// Default size from InitializeComponent is 16 x 330, the size used in the worked numbers in
	/// the comments below.
	/// </summary>
	public class LatestScrollBar: System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Picks the look a Draw_* method paints: None and OnMouseMove draw the normal bitmaps,
		/// OnMouseDown the pressed ones where one exists; any other member lands in the default
		/// branch, which returns without drawing or updating Info.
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
			OnMouseUp
		}
		/// <summary>
		/// Held in P_Orientation and changed through Orientation, whose setter reruns Draw.
		/// </summary>
		public enum OrientationMode
		{
			HORIZONTAL,
			VERTICAL
		}

		/// <summary>
		/// Grid that mouse, key-up and wheel handlers tell to scrollToRow(Value); it stays null
		/// until setDataGrid runs, so that call must come before any input.
		/// </summary>
		private LatestDataGrid myDataGrid;
		/// <summary>
		/// Mouse handlers, OnKeyUp, scrollUp and scrollDown act only while intTotalNumOfRows &gt;=
		/// intRowsDisplay; both start at 0, so input is handled until the setters make the total
		/// smaller than the displayed count.
		/// </summary>
		private int intRowsDisplay;
		private int intTotalNumOfRows;

		/// <summary>
		/// Parameterless, so handlers read Value to learn the new position.
		/// </summary>
		public delegate void ScrollEventHandler();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Thumb images: top and bottom caps with middle tiles repeated between them; the MouseDown
		/// middle tile replaces the normal one while the thumb is pressed.
		/// </summary>
		private System.Drawing.Bitmap bitmapTop;
		private System.Drawing.Bitmap bitmapMiddle;
		private System.Drawing.Bitmap bitmapMiddleMouseDown;
		private System.Drawing.Bitmap bitmapBottom;
		/// <summary>
		/// Arrow images, each stretched to the arrow band, with a pressed variant shown from press
		/// until release.
		/// </summary>
		private System.Drawing.Bitmap bitmapArrowUp;
		private System.Drawing.Bitmap bitmapArrowUpMouseDown;
		private System.Drawing.Bitmap bitmapArrowDown;
		private System.Drawing.Bitmap bitmapArrowDownMouseDown;
		/// <summary>
		/// Shaft images: each shaft pairs one fixed image with a repeat image, both clipped to the
		/// shaft rectangle by drawShaftAboveImage or drawShaftBelowImage.
		/// </summary>
		private System.Drawing.Bitmap bitmapUp;
		private System.Drawing.Bitmap bitmapDown;
		private System.Drawing.Bitmap bitmapUpRepeat;
		private System.Drawing.Bitmap bitmapDownRepeat;
		/// <summary>
		/// True while the mouse holds a shaft, so timer ticks take LargeChange steps; false for
		/// arrows and keys, whose ticks take SmallChange steps.
		/// </summary>
		private bool ShaftMovingUp = false;
		private bool ShaftMovingDown = false;
		/// <summary>
		/// Info index of the part last found under the mouse by OnMouseMove, 0 for none. Hover
		/// tracking pauses while a button is down, so at mouse-up or leave it names the pressed
		/// part and decides which timer to stop.
		/// </summary>
		private int CurrentMouseMove = 0;
		/// <summary>
		/// Set by OnMouseDown, cleared by OnMouseUp; while set, OnMouseMove skips hover tracking.
		/// </summary>
		private bool MouseDownNow = false;
		/// <summary>
		/// True from a press on the thumb until mouse-up; OnMouseMove then hands every move to
		/// ThumbMover.
		/// </summary>
		private bool ThumbMoving = false;
		/// <summary>
		/// Client Y of the mouse at the press or at the last mid-track drag step; ThumbMover moves
		/// the thumb by the distance from it.
		/// </summary>
		private int MeterY = 0;
		/// <summary>
		/// Backing values; setting any of these except Value through its property reruns Draw,
		/// which also resets Value to 0, so set Maximum and the steps before setting Value.
		/// </summary>
		private int P_LargeChange = 10;
		private int P_Maximum = 100;
		private int P_Minimum = 0;
		private int P_SmallChange = 1;
		/// <summary>
		/// Not clamped on set; the Move_* methods keep it between 0 and Maximum.
		/// </summary>
		private int P_Value = 0;
		private LatestScrollBar.OrientationMode P_Orientation = LatestScrollBar.OrientationMode.VERTICAL;
		/// <summary>
		/// Invoked directly by the Move_* methods and ThumbMover after each repaint, skipped when
		/// null.
		/// </summary>
		private LatestScrollBar.ScrollEventHandler scrollHandlers;
		/// <summary>
		/// Created in Draw, disabled, at 500 ms. A press on the up arrow, upper shaft or an
		/// Up/PageUp key enables it; each tick steps once and drops the interval to 50 ms, and
		/// release puts 500 ms back.
		/// </summary>
		private System.Windows.Forms.Timer PageUp;
		private System.Windows.Forms.Timer PageDown;
		/// <summary>
		/// Null until the first Draw fills six entries; ReDraw, CursorPOS and every input handler
		/// index into it.
		/// </summary>
		private ControlInfo[] Info;

		/// <summary>
		/// Loads the twelve part images from this assembly's manifest resources; Info and the
		/// timers are not made here, only in Draw.
		/// </summary>
		public LatestScrollBar ()
		{
			InitializeComponent();
			
			bitmapTop          = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.top.bmp")));
			bitmapMiddle       = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middle.bmp")));
			bitmapMiddleMouseDown =  new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middleMouseDown.bmp")));
			bitmapBottom       = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.bottom.bmp")));
			bitmapArrowUp      = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUp.bmp")));
			bitmapArrowUpMouseDown = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUpMouseDown.bmp")));
			bitmapArrowDown    = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDown.bmp")));
			bitmapArrowDownMouseDown = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDownMouseDown.bmp")));
			bitmapUp           = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up.bmp")));
			bitmapDown         = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down.bmp")));
			bitmapUpRepeat     = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up_repeat.png")));
			bitmapDownRepeat   = new System.Drawing.Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down_repeat.png")));
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the part bitmaps are not disposed by
			// this method.
			if( disposing )
			{
				if(components != null)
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
			this.Name = "CoolScrollBar";
			this.Size = new System.Drawing.Size(16, 330);
		}
		#endregion

		/// <summary>
		/// Sets Value to newValue and then takes one more SmallChange step up. With SmallChange 1,
		/// scrollUp(5) leaves Value at 4 with the thumb drawn there. With newValue 0 or less,
		/// Move_ThumbUp does nothing, so Value is stored but nothing is redrawn and Scroll is not
		/// raised.
		/// </summary>
		public void scrollUp(int newValue){
			if(intTotalNumOfRows >= intRowsDisplay) {
				this.Value = newValue;
				this.Move_ThumbUp();
			}
		}

		/// <summary>
		/// Mirror of scrollUp: with SmallChange 1 and Maximum 100, scrollDown(5) leaves Value at 6;
		/// a newValue at or above Maximum is stored without a redraw or Scroll.
		/// </summary>
		public void scrollDown(int newValue){
			if(intTotalNumOfRows >= intRowsDisplay) {
				// move down
				this.Value = newValue;
				this.Move_ThumbDown();
			}
		}

		public void setDataGrid(LatestDataGrid myDataGrid){
			this.myDataGrid = myDataGrid;
		}

		public void setRowsDisplay(int intRowsDisplay){
			this.intRowsDisplay = intRowsDisplay;
		}

		public void setTotalNumOfRow(int intTotalNumOfRows){
			this.intTotalNumOfRows = intTotalNumOfRows;
		}

		/// <summary>
		/// Raised after each step or drag step that changes Value; add and remove are marked
		/// Synchronized, so changes to the handler list are serialized on the instance.
		/// </summary>
		public event LatestScrollBar.ScrollEventHandler Scroll
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{ 
				scrollHandlers += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{ 
				scrollHandlers -= value;
			}
		}
		/// <summary>
		/// Step for a shaft press and for each repeat tick while a shaft is held.
		/// </summary>
		public int LargeChange 
		{
			get 
			{
				return this.P_LargeChange;
			}
			set 
			{
				this.P_LargeChange = value;
				this.Draw();
			}
		}
		/// <summary>
		/// Upper bound of Value and the divisor in the thumb-position formulas; setting it reruns
		/// Draw and so resets Value to 0.
		/// </summary>
		public int Maximum 
		{
			get 
			{
				return this.P_Maximum;
			}
			set 
			{
				this.P_Maximum = value;
				this.Draw();
			}
		}
		/// <summary>
		/// Read only by ThumbMover when a drag reaches the top; the step methods use 0 as their
		/// floor.
		/// </summary>
		public int Minimum 
		{
			get 
			{
				return this.P_Minimum;
			}
			set 
			{
				this.P_Minimum = value;
				this.Draw();
			}
		}
		/// <summary>
		/// Step for arrow presses, arrow and page keys, the wheel, scrollUp/scrollDown, and repeat
		/// ticks not driven by a shaft.
		/// </summary>
		public int SmallChange 
		{
			get 
			{
				return this.P_SmallChange;
			}
			set 
			{
				this.P_SmallChange = value;
				this.Draw();
			}
		}
		/// <summary>
		/// Stores without clamping, redrawing or raising Scroll; the thumb moves only through
		/// scrollUp/scrollDown, the Move_* paths or a drag.
		/// </summary>
		public int Value 
		{
			get 
			{
				return this.P_Value;
			}
			set 
			{
				this.P_Value = value;
			}
		}
		public LatestScrollBar.OrientationMode Orientation
		{
			get 
			{
				return this.P_Orientation;
			}
			set 
			{
				this.P_Orientation = value;
				this.Draw();
			}
		}
		/// <summary>
		/// Rebuilds the layout from scratch: Value back to 0, six fresh Info entries, a new timer
		/// pair wired to the Tick handlers, and every part painted at its start position. At 16 x
		/// 330 with thumb height 50: up arrow 0-16, thumb 17-67, empty upper shaft at 17, lower
		/// shaft from 68 with height 330 - 34 - 51 = 245, and down arrow at 313.
		/// </summary>
		private void Draw ()
		{
			this.Value = 0;
			this.Info = new ControlInfo[6];
			this.Info[0] = new ControlInfo();
			this.Info[1] = new ControlInfo();
			this.Info[2] = new ControlInfo();
			this.Info[3] = new ControlInfo();
			this.Info[4] = new ControlInfo();
			this.Info[5] = new ControlInfo();
			// Every Draw call creates and wires a new pair of timers and stores them in the
			// fields, both starting disabled at 500 ms.
			this.PageUp = new System.Windows.Forms.Timer();
			this.PageDown = new System.Windows.Forms.Timer();
			this.PageUp.Tick += new System.EventHandler(this.PageUp_Tick);
			this.PageDown.Tick += new System.EventHandler(this.PageDown_Tick);
			this.PageUp.Enabled = false;
			this.PageUp.Interval = 500;
			this.PageDown.Enabled = false;
			this.PageDown.Interval = 500;
			int Xcoord = 0;
			int Ycoord = 0;
			int H = 0;
			int W = 0;
			Xcoord = 0;
			Ycoord = 0;
			H = 0;
			W = 0;
			// Entry 0 is an empty rectangle at the origin; with X2 equal to X the hit test can
			// never match it, so 0 from CursorPOS always means nothing was hit.
			this.Info[0].X = Xcoord;
			this.Info[0].Y = Ycoord;
			this.Info[0].H = H;
			this.Info[0].W = W;
			this.Info[0].X2 = Xcoord + W;
			this.Info[0].Y2 = Ycoord + H;
			this.Info[0].Name = "ALL";
			// The thumb starts directly under the 16-pixel up arrow, at Y 17, matching Value 0.
			int Thumb_Height = this.Get_Thumb_Height();
			Xcoord = 0;
			Ycoord = 17;
			H = Thumb_Height;
			W = base.Width;
			this.Info[1].X = Xcoord;
			this.Info[1].Y = Ycoord;
			this.Info[1].H = H;
			this.Info[1].W = W;
			this.Info[1].X2 = Xcoord + W;
			this.Info[1].Y2 = Ycoord + H;
			this.Info[1].Name = "Thumb";
			this.Draw_Thumb(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = 0;
			Ycoord = 17;
			H = 0;
			W = base.Width;
			this.Info[2].X = Xcoord;
			this.Info[2].Y = Ycoord;
			this.Info[2].H = H;
			this.Info[2].W = W;
			this.Info[2].X2 = Xcoord + W;
			this.Info[2].Y2 = Ycoord + H;
			this.Info[2].Name = "Shaft Above";
			// Height 0 because the thumb starts at the top; the clip is then empty and nothing is
			// painted above the thumb.
			this.Draw_Shaft_Above(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			// Leaves a one-pixel gap between the thumb's bottom edge and the lower shaft; skipped
			// when there is no thumb.
			if (Thumb_Height > 0)
			{
				Thumb_Height++;
			}
			Xcoord = 0;
			Ycoord = 17 + Thumb_Height;
			// 34 covers the two 17-pixel arrow bands; what remains below the thumb and gap is the
			// lower shaft.
			H = base.Height - 34 - Thumb_Height;
			W = base.Width;
			this.Info[3].X = Xcoord;
			this.Info[3].Y = Ycoord;
			this.Info[3].H = H;
			this.Info[3].W = W;
			this.Info[3].X2 = Xcoord + W;
			this.Info[3].Y2 = Ycoord + H;
			this.Info[3].Name = "Shaft Below";
			this.Draw_Shaft_Below(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = 0;
			// Down arrow band: 17 from the bottom and 16 high, so its Y2 equals Height - 1.
			Ycoord = base.Height - 17;
			H = 16;
			W = base.Width;
			this.Info[4].X = Xcoord;
			this.Info[4].Y = Ycoord;
			this.Info[4].H = H;
			this.Info[4].W = W;
			this.Info[4].X2 = Xcoord + W;
			this.Info[4].Y2 = Ycoord + H;
			this.Info[4].Name = "Arrow Down";
			this.Draw_Arrow_Down(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = 0;
			Ycoord = 0;
			H = 16;
			W = base.Width;
			this.Info[5].X = Xcoord;
			this.Info[5].Y = Ycoord;
			this.Info[5].H = H;
			this.Info[5].W = W;
			this.Info[5].X2 = Xcoord + W;
			this.Info[5].Y2 = Ycoord + H;
			this.Info[5].Name = "Arrow Up";
			this.Draw_Arrow_Up(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
		}
		/// <summary>
		/// Repaints every part at the geometry already in Info without recomputing anything; the
		/// stores back into Info write the same values. Info must exist, so Draw has to have run
		/// before the first run-time paint.
		/// </summary>
		private void ReDraw ()
		{
			int Xcoord = 0;
			int Ycoord = 0;
			int H = 0;
			int W = 0;
			Xcoord = this.Info[1].X;
			Ycoord = this.Info[1].Y;
			H = this.Info[1].H;
			W = this.Info[1].W;
			this.Info[1].X = Xcoord;
			this.Info[1].Y = Ycoord;
			this.Info[1].H = H;
			this.Info[1].W = W;
			this.Info[1].X2 = Xcoord + W;
			this.Info[1].Y2 = Ycoord + H;
			this.Info[1].Name = "Thumb";
			this.Draw_Thumb(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = this.Info[2].X;
			Ycoord = this.Info[2].Y;
			H = this.Info[2].H;
			W = this.Info[2].W;
			this.Info[2].X = Xcoord;
			this.Info[2].Y = Ycoord;
			this.Info[2].H = H;
			this.Info[2].W = W;
			this.Info[2].X2 = Xcoord + W;
			this.Info[2].Y2 = Ycoord + H;
			this.Info[2].Name = "Shaft Above";
			this.Draw_Shaft_Above(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = this.Info[3].X;
			Ycoord = this.Info[3].Y;
			H = this.Info[3].H;
			W = this.Info[3].W;
			this.Info[3].X = Xcoord;
			this.Info[3].Y = Ycoord;
			this.Info[3].H = H;
			this.Info[3].W = W;
			this.Info[3].X2 = Xcoord + W;
			this.Info[3].Y2 = Ycoord + H;
			this.Info[3].Name = "Shaft Below";
			this.Draw_Shaft_Below(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = this.Info[4].X;
			Ycoord = this.Info[4].Y;
			H = this.Info[4].H;
			W = this.Info[4].W;
			this.Info[4].X = Xcoord;
			this.Info[4].Y = Ycoord;
			this.Info[4].H = H;
			this.Info[4].W = W;
			this.Info[4].X2 = Xcoord + W;
			this.Info[4].Y2 = Ycoord + H;
			this.Info[4].Name = "Arrow Down";
			this.Draw_Arrow_Down(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
			Xcoord = this.Info[5].X;
			Ycoord = this.Info[5].Y;
			H = this.Info[5].H;
			W = this.Info[5].W;
			this.Info[5].X = Xcoord;
			this.Info[5].Y = Ycoord;
			this.Info[5].H = H;
			this.Info[5].W = W;
			this.Info[5].X2 = Xcoord + W;
			this.Info[5].Y2 = Ycoord + H;
			this.Info[5].Name = "Arrow Up";
			this.Draw_Arrow_Up(Xcoord, Ycoord, W, H, LatestScrollBar.ControlEvents.None);
		}
		/// <summary>
		/// Fixed thumb length in pixels, independent of Maximum and the row counts.
		/// </summary>
		private int Get_Thumb_Height () 
		{
			return 50;
		}
		/// <summary>
		/// Paints with a Graphics from CreateGraphics, outside the paint cycle, and records the
		/// rectangle in Info[4]. The image is always placed at x 0 and stretched to W by H + 2;
		/// OnMouseMove looks the same as None.
		/// </summary>
		public void Draw_Arrow_Down(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (System.Drawing.Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			LatestScrollBar.ControlEvents eventType = EventOf;
			switch (eventType)
			{
					case LatestScrollBar.ControlEvents.None:
						this.Info[4].X = X;
						this.Info[4].Y = Y;
						this.Info[4].H = H;
						this.Info[4].W = W;
						this.Info[4].X2 = X + W;
						this.Info[4].Y2 = Y + H;
						this.Info[4].Name = "Arrow Down";
						graphics.DrawImage(this.bitmapArrowDown, 0, Y, W, H + 2);
						return;
					case LatestScrollBar.ControlEvents.OnMouseMove:
						this.Info[4].X = X;
						this.Info[4].Y = Y;
						this.Info[4].H = H;
						this.Info[4].W = W;
						this.Info[4].X2 = X + W;
						this.Info[4].Y2 = Y + H;
						this.Info[4].Name = "Arrow Down";
						graphics.DrawImage(this.bitmapArrowDown, 0, Y, W, H + 2);
						return;
					case LatestScrollBar.ControlEvents.OnMouseDown:
						this.Info[4].X = X;
						this.Info[4].Y = Y;
						this.Info[4].H = H;
						this.Info[4].W = W;
						this.Info[4].X2 = X + W;
						this.Info[4].Y2 = Y + H;
						this.Info[4].Name = "Arrow Down";
						graphics.DrawImage(this.bitmapArrowDownMouseDown, 0, Y, W, H + 2);
						return;
					default:
						return;
			}
			}
		}
		/// <summary>
		/// Up-arrow counterpart of Draw_Arrow_Down, recording into Info[5] and stretching the image
		/// the same way.
		/// </summary>
		public void Draw_Arrow_Up(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (System.Drawing.Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			LatestScrollBar.ControlEvents eventType = EventOf;
			switch (eventType)
			{
					case LatestScrollBar.ControlEvents.None:
						this.Info[5].X = X;
						this.Info[5].Y = Y;
						this.Info[5].H = H;
						this.Info[5].W = W;
						this.Info[5].X2 = X + W;
						this.Info[5].Y2 = Y + H;
						this.Info[5].Name = "Arrow Up";
						graphics.DrawImage(this.bitmapArrowUp, 0, Y, W, H + 2);
						return;
					case LatestScrollBar.ControlEvents.OnMouseDown:
						this.Info[5].X = X;
						this.Info[5].Y = Y;
						this.Info[5].H = H;
						this.Info[5].W = W;
						this.Info[5].X2 = X + W;
						this.Info[5].Y2 = Y + H;
						this.Info[5].Name = "Arrow Up";
						graphics.DrawImage(this.bitmapArrowUpMouseDown, 0, Y, W, H + 2);
						return;
					case LatestScrollBar.ControlEvents.OnMouseMove:
						this.Info[5].X = X;
						this.Info[5].Y = Y;
						this.Info[5].H = H;
						this.Info[5].W = W;
						this.Info[5].X2 = X + W;
						this.Info[5].Y2 = Y + H;
						this.Info[5].Name = "Arrow Up";
						graphics.DrawImage(this.bitmapArrowUp, 0, Y, W, H + 2);
						return;
					default:
						return;
			}
			}
		}
		/// <summary>
		/// Records the rectangle in Info[1] and paints top cap, middle tiles and bottom cap, always
		/// at x 0 whatever X is; with H 0 it only records. For Y 17 and H 50, tiles start at 17
		/// plus the top cap's height and continue while the next start is below 67 minus the bottom
		/// cap's height. The bottom cap goes at 68 minus its height and, drawn last, covers any
		/// tile that runs past its top.
		/// </summary>
		public void Draw_Thumb(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			if (H == 0)
			{
				this.Info[1].X = X;
				this.Info[1].Y = Y;
				this.Info[1].H = H;
				this.Info[1].W = W;
				this.Info[1].X2 = X + W;
				this.Info[1].Y2 = Y + H;
				this.Info[1].Name = "Thumb";
				return;
			}
			using (System.Drawing.Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			LatestScrollBar.ControlEvents eventType = EventOf;
			switch (eventType)
			{
					case LatestScrollBar.ControlEvents.None:
						this.Info[1].X = X;
						this.Info[1].Y = Y;
						this.Info[1].H = H;
						this.Info[1].W = W;
						this.Info[1].X2 = X + W;
						this.Info[1].Y2 = Y + H;
						this.Info[1].Name = "Thumb";
						graphics.DrawImage(this.bitmapTop, 0, Y);
						int i = Y + this.bitmapTop.Height;
						while (i < Y + H - this.bitmapBottom.Height)
						{
							graphics.DrawImage(this.bitmapMiddle, 0, i);
							i += this.bitmapMiddle.Height;
						}
						graphics.DrawImage(this.bitmapBottom, 0, Y + H - this.bitmapBottom.Height + 1);
						return;
					case LatestScrollBar.ControlEvents.OnMouseDown:
						this.Info[1].X = X;
						this.Info[1].Y = Y;
						this.Info[1].H = H;
						this.Info[1].W = W;
						this.Info[1].X2 = X + W;
						this.Info[1].Y2 = Y + H;
						this.Info[1].Name = "Thumb";
						graphics.DrawImage(this.bitmapTop, 0, Y);
						int j = Y + this.bitmapTop.Height;
						while (j < Y + H - this.bitmapBottom.Height)
						{
							graphics.DrawImage(this.bitmapMiddleMouseDown, 0, j);
							j += this.bitmapMiddle.Height;
						}
						graphics.DrawImage(this.bitmapBottom, 0, Y + H - this.bitmapBottom.Height + 1);
						return;
					case LatestScrollBar.ControlEvents.OnMouseMove:
						this.Info[1].X = X;
						this.Info[1].Y = Y;
						this.Info[1].H = H;
						this.Info[1].W = W;
						this.Info[1].X2 = X + W;
						this.Info[1].Y2 = Y + H;
						this.Info[1].Name = "Thumb";
						graphics.DrawImage(this.bitmapTop, 0, Y);
						int k = Y + this.bitmapTop.Height;
						while (k < Y + H - this.bitmapBottom.Height)
						{
							graphics.DrawImage(this.bitmapMiddle, 0, k);
							k += this.bitmapMiddle.Height;
						}
						graphics.DrawImage(this.bitmapBottom, 0, Y + H - this.bitmapBottom.Height + 1);
						return;
					default:
						return;
			}
			}
		}
		/// <summary>
		/// Paints first, then stores the rectangle in Info[2]. Callers pass the thumb's current Y
		/// minus 17 as the height, so when the thumb moves this must follow Draw_Thumb.
		/// </summary>
		public void Draw_Shaft_Above(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (System.Drawing.Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			LatestScrollBar.ControlEvents eventType = EventOf;
			switch (eventType)
			{
					case LatestScrollBar.ControlEvents.None:
						this.drawShaftAboveImage(graphics, X, Y, W, H);
						this.Info[2].X = X;
						this.Info[2].Y = Y;
						this.Info[2].H = H;
						this.Info[2].W = W;
						this.Info[2].X2 = X + W;
						this.Info[2].Y2 = Y + H;
						this.Info[2].Name = "Shaft Above";
						return;
					case LatestScrollBar.ControlEvents.OnMouseMove:
						this.drawShaftAboveImage(graphics, X, Y, W, H);
						this.Info[2].X = X;
						this.Info[2].Y = Y;
						this.Info[2].H = H;
						this.Info[2].W = W;
						this.Info[2].X2 = X + W;
						this.Info[2].Y2 = Y + H;
						this.Info[2].Name = "Shaft Above";
						return;
					case LatestScrollBar.ControlEvents.OnMouseDown:
						this.drawShaftAboveImage(graphics, X, Y, W, H);
						this.Info[2].X = X;
						this.Info[2].Y = Y;
						this.Info[2].H = H;
						this.Info[2].W = W;
						this.Info[2].X2 = X + W;
						this.Info[2].Y2 = Y + H;
						this.Info[2].Name = "Shaft Above";
						return;
					default:
						return;
			}
			}
		}
		/// <summary>
		/// Same pattern for Info[3]; callers derive Y and height from the thumb's new position, so
		/// the thumb is drawn first.
		/// </summary>
		public void Draw_Shaft_Below(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (System.Drawing.Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			LatestScrollBar.ControlEvents eventType = EventOf;
			switch (eventType)
			{
					case LatestScrollBar.ControlEvents.None:
						this.drawShaftBelowImage(graphics, X, Y, W, H);
						this.Info[3].X = X;
						this.Info[3].Y = Y;
						this.Info[3].H = H;
						this.Info[3].W = W;
						this.Info[3].X2 = X + W;
						this.Info[3].Y2 = Y + H;
						this.Info[3].Name = "Shaft Below";
						return;
					case LatestScrollBar.ControlEvents.OnMouseMove:
						this.drawShaftBelowImage(graphics, X, Y, W, H);
						this.Info[3].X = X;
						this.Info[3].Y = Y;
						this.Info[3].H = H;
						this.Info[3].W = W;
						this.Info[3].X2 = X + W;
						this.Info[3].Y2 = Y + H;
						this.Info[3].Name = "Shaft Below";
						return;
					case LatestScrollBar.ControlEvents.OnMouseDown:
						this.drawShaftBelowImage(graphics, X, Y, W, H);
						this.Info[3].X = X;
						this.Info[3].Y = Y;
						this.Info[3].H = H;
						this.Info[3].W = W;
						this.Info[3].X2 = X + W;
						this.Info[3].Y2 = Y + H;
						this.Info[3].Name = "Shaft Below";
						return;
					default:
						return;
			}
			}
		}
		/// <summary>
		/// The clip confines both images to the lower shaft rectangle; it belongs to this
		/// short-lived Graphics, so it does not outlast the call. bitmapDown goes at the top of the
		/// shaft and bitmapDownRepeat directly under it, and with H 0 the empty clip shows nothing.
		/// </summary>
		private void drawShaftBelowImage(System.Drawing.Graphics g, int X, int Y, int W, int H){
			g.Clip = new System.Drawing.Region(new System.Drawing.Rectangle(X,Y,W,H));
			g.DrawImageUnscaled(this.bitmapDown, 0, Y, W, H>this.bitmapDown.Height? this.bitmapDown.Height: H);
			g.DrawImage(this.bitmapDownRepeat, X, Y + this.bitmapDown.Height);
		}
		/// <summary>
		/// Clipped to the upper shaft. bitmapUp is placed at y = H - its height, and bitmapUpRepeat
		/// is drawn afterwards at the shaft's top, so it lies over bitmapUp wherever they overlap.
		/// </summary>
		private void drawShaftAboveImage(System.Drawing.Graphics g, int X, int Y, int W, int H){
			g.Clip = new System.Drawing.Region(new System.Drawing.Rectangle(X,Y,W,H));
			g.DrawImageUnscaled(this.bitmapUp, 0, H - this.bitmapUp.Height, W, this.bitmapUp.Height);
			g.DrawImage(this.bitmapUpRepeat, X, Y);
		}
		/// <summary>
		/// Nearest-neighbour scaling into a new nWidth x nHeight bitmap in the source's pixel
		/// format. Target pixel (x, y) copies source pixel (floor(x * srcW / nWidth), floor(y *
		/// srcH / nHeight)), so shrinking 16 wide to 8 gives a factor of 2 and x 3 reads source x
		/// 6. Reassigning b is local, so the caller's bitmap is not modified.
		/// </summary>
		private System.Drawing.Bitmap resizeBitmapPicture(System.Drawing.Bitmap b, int nWidth, int nHeight) {
		  System.Drawing.Bitmap cloneBitmap = (System.Drawing.Bitmap)b.Clone();
		  System.Drawing.Bitmap originalBitmap = b = new System.Drawing.Bitmap(nWidth, nHeight, cloneBitmap.PixelFormat);
		  double nXFactor = (double)cloneBitmap.Width/(double)nWidth;
		  double nYFactor = (double)cloneBitmap.Height/(double)nHeight;
		  for(int x = 0; x< originalBitmap.Width; x++) {
			for(int y=0; y<originalBitmap.Height; y++) {
			  originalBitmap.SetPixel(x,y,cloneBitmap.GetPixel((int)Math.Floor((double)(x*nXFactor)), (int)Math.Floor((double)(y*nYFactor))));
			}
		  }
		  return originalBitmap;
		}
		/// <summary>
		/// Returns the first Info index whose rectangle holds the mouse, scanning 0 to 5, or 0 for
		/// none. X2 is exclusive but Y2 inclusive, so a row shared by neighbours resolves to the
		/// lower index: at the default size y 313 is both the lower shaft's Y2 and the down arrow's
		/// Y, and 3 wins.
		/// </summary>
		private int CursorPOS ()
		{
			System.Drawing.Point p = new System.Drawing.Point();
			p = base.PointToClient(System.Windows.Forms.Control.MousePosition);
			if (this.Info.Length == 0)
			{
				return 0;
			}
			int result = 0;
			result = 0;
			while (result < this.Info.Length)
			{
				if (p.X >= this.Info[result].X && p.X < this.Info[result].X2 && p.Y >= this.Info[result].Y && p.Y <= this.Info[result].Y2)
				{
					return result;
				}
				result++;
			}
			return 0;
		}
		/// <summary>
		/// Adds LargeChange, capped at Maximum; when Value is already at or above Maximum it does
		/// nothing and raises no Scroll. The thumb is drawn first so the shaft sizes can be taken
		/// from its new Info[1].Y.
		/// </summary>
		private void Move_ShaftDown ()
		{
			if (!(this.Value >= this.Maximum))
			{
				if (this.Value + this.LargeChange > this.Maximum)
				{
					this.Value = this.Maximum;
				}
				else
				{
					this.Value += this.LargeChange;
				}
				int ThumbY;
				// At Maximum the thumb sits one pixel above the down arrow: 313 - 50 - 1 = 262 at
				// the default size, whereas the formula below would give 263 there.
				if (this.Value == this.Maximum)
				{
					ThumbY = this.Info[4].Y - this.Info[1].H - 1;
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.OnMouseDown);
				}
				else
				{
					// Maps Value linearly onto the thumb's travel from 17: Value 10 of 100 with
					// the down arrow at 313 gives 10 / 100 * (313 - 50 - 17) + 17 = 41.6, rounded
					// to 42. Math.Round sends exact halves to the even neighbour.
					ThumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					// The lower shaft starts one pixel below the thumb: with the thumb at 42 it
					// starts at 93 and is 330 - 18 - (42 + 50) = 220 high, ending at 313 where the
					// down arrow begins.
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.OnMouseDown);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}
		/// <summary>
		/// Same steps as Move_ShaftDown but by SmallChange and with the thumb painted in its normal
		/// state; used by the down arrow, Down/PageDown keys, the wheel, repeat ticks and
		/// scrollDown.
		/// </summary>
		private void Move_ThumbDown ()
		{
			if (!(this.Value >= this.Maximum))
			{
				if (this.Value + this.SmallChange > this.Maximum)
				{
					this.Value = this.Maximum;
				}
				else
				{
					this.Value += this.SmallChange;
				}
				int ThumbY;
				if (this.Value == this.Maximum)
				{
					ThumbY = this.Info[4].Y - this.Info[1].H - 1;
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				else
				{
					ThumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}
		/// <summary>
		/// Subtracts LargeChange with 0, not Minimum, as the floor; does nothing when Value is
		/// already 0 or below.
		/// </summary>
		private void Move_ShaftUp ()
		{
			if (!(this.Value <= 0))
			{
				if (this.Value - this.LargeChange < 0)
				{
					this.Value = 0;
				}
				else
				{
					this.Value -= this.LargeChange;
				}
				int ThumbY;
				if (this.Value == 0)
				{
					// At 0 the thumb goes back to Y 17 and the upper shaft shrinks to height 0, so
					// its empty clip paints nothing.
					ThumbY = 17;
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, 0, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				else
				{
					ThumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}			
		}
		/// <summary>
		/// SmallChange version of Move_ShaftUp, painted in the normal state; used by the up arrow,
		/// Up/PageUp keys, the wheel, repeat ticks and scrollUp.
		/// </summary>
		private void Move_ThumbUp ()
		{
			if (!(this.Value <= 0))
			{
				if (this.Value - this.SmallChange < 0)
				{
					this.Value = 0;
				}
				else
				{
					this.Value -= this.SmallChange;
				}
				int ThumbY;
				if (this.Value == 0)
				{
					ThumbY = 17;
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, 0, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				else
				{
					ThumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, ThumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, ThumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}			
		}
		/// <summary>
		/// Drags the thumb by the mouse's vertical distance from MeterY: thumb at 100, MeterY 120
		/// and mouse at 130 give a new top of 130 + 100 - 120 = 110. Near either end the thumb
		/// snaps to that end and Value becomes Minimum or Maximum; in between Value is derived from
		/// the new position.
		/// </summary>
		private void ThumbMover ()
		{
			Point p = new System.Drawing.Point();
			p = base.PointToClient(System.Windows.Forms.Control.MousePosition);
			int y = p.Y + this.Info[1].Y - this.MeterY;
			// Top snap; if the thumb is already at 17 it returns without drawing or Scroll. MeterY
			// is not updated in either snap branch.
			if (y <= 18)
			{
				if (this.Info[1].Y == 17)
				{
					return;
				}
				this.Draw_Thumb(0, 17, base.Width, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
				this.Draw_Shaft_Above(0, 0, base.Width, 0, LatestScrollBar.ControlEvents.None);
				// Lower shaft under a top-snapped thumb starts at 50 + 18 = 68 and is 330 - 35 -
				// 50 = 245 high at the default size.
				this.Draw_Shaft_Below(0, this.Info[1].H + 18, base.Width, base.Height - 18 - 17 - this.Info[1].H, LatestScrollBar.ControlEvents.None);
				this.Value = this.Minimum;
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
			else if (y >= base.Height - this.Info[1].H - 19)
			{
				// At the default size the bottom snap triggers at 330 - 50 - 19 = 261 and places
				// the thumb at 262, the same spot Move_ShaftDown uses at Maximum.
				if (this.Info[1].Y == base.Height - this.Info[1].H - 18)
				{
					return;
				}
				this.Draw_Thumb(this.Info[1].X, base.Height - this.Info[1].H - 18, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
				this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
				this.Draw_Shaft_Below(0, 0, base.Width, 0, LatestScrollBar.ControlEvents.None);
				this.Value = this.Maximum;
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
			else
			{
				// Free drag: the thumb top goes exactly to y, and MeterY then follows the mouse so
				// the next move is measured from here.
				this.Draw_Thumb(this.Info[1].X, y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
				this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
				this.Draw_Shaft_Below(0, y + this.Info[1].H + 1, base.Width, base.Height - 18 - y - this.Info[1].H, LatestScrollBar.ControlEvents.None);
				this.MeterY = p.Y;
				int trackHeight = base.Height - 34 - this.Info[1].H;
				// Scales the thumb offset over trackHeight: at the default size trackHeight is 330
				// - 34 - 50 = 246, so with Maximum 100 a thumb at Y 141 gives 100 / 246 * (141 -
				// 18) = 50.
				this.Value = (int)Math.Round((double)this.Maximum / (double)trackHeight * (double)(this.Info[1].Y - 17 - 1));
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}
		/// <summary>
		/// Rebuilds the layout only in the designer; at run time a size change leaves Info and the
		/// painted parts as they were until a property setter runs Draw.
		/// </summary>
		protected override void OnResize (System.EventArgs e)
		{
			if (base.DesignMode)
			{
				this.Draw();
			}
		}
		/// <summary>
		/// The Draw_* methods paint through CreateGraphics, not e.Graphics. At run time this only
		/// repaints from Info, so Info must already be filled.
		/// </summary>
		protected override void OnPaint (System.Windows.Forms.PaintEventArgs e)
		{
			if (base.DesignMode)
			{
				this.Draw();
				return;
			}
			this.ReDraw();
		}
		/// <summary>
		/// Repeats a held up step: a large one while the upper shaft is held, a small one
		/// otherwise. The first tick follows the 500 ms set at press, and switching to 50 ms makes
		/// the rest come faster until release restores 500.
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
		/// Down-side counterpart of PageUp_Tick, choosing the step by ShaftMovingDown. Ticks raise
		/// Scroll but do not call scrollToRow; the grid hears of the new Value at release.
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
		/// Hit-tests the press. Shaft and arrow presses take one immediate step and start that
		/// side's repeat timer, while a thumb press only enters drag mode. The grid is then
		/// scrolled to Value whatever was hit, even nothing.
		/// </summary>
		protected override void OnMouseDown (System.Windows.Forms.MouseEventArgs e)
		{
			if(this.intTotalNumOfRows >= this.intRowsDisplay) {
				int ControlSelected = this.CursorPOS();
				switch (ControlSelected)
				{
						case 1:
							this.ThumbMoving = true;
							this.Draw_Thumb(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
							break;
						case 2:
							// The flag is set after the first step so that PageUp_Tick keeps
							// taking large steps while the shaft is held.
							this.Draw_Shaft_Above(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
							this.Move_ShaftUp();
							this.ShaftMovingUp = true;
							this.PageUp.Enabled = true;
							break;
						case 3:
							this.Draw_Shaft_Below(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
							this.Move_ShaftDown();
							this.ShaftMovingDown = true;
							this.PageDown.Enabled = true;
							break;
						// An arrow press leaves ShaftMovingDown false, so its repeat ticks take
						// SmallChange steps.
						case 4:
							this.Draw_Arrow_Down(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
							this.Move_ThumbDown();
							this.PageDown.Enabled = true;
							break;
						case 5:
							this.Draw_Arrow_Up(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
							this.Move_ThumbUp();
							this.PageUp.Enabled = true;
							break;
						default:
							break;
				}
				this.MouseDownNow = true;
				// Drag reference for ThumbMover, set on every press and not only on the thumb.
				this.MeterY = e.Y;
				// scroll the data grid
				this.myDataGrid.scrollToRow(this.Value);
			}
		}
		protected override void OnMouseEnter (System.EventArgs e)
		{
		}
		protected override void OnMouseHover (System.EventArgs e)
		{
		}
		/// <summary>
		/// Treats leaving the control like a release of the part in CurrentMouseMove: repaints it
		/// in the normal state and stops its timer. MouseDownNow and ThumbMoving are not cleared
		/// here; only OnMouseUp clears them.
		/// </summary>
		protected override void OnMouseLeave (System.EventArgs e)
		{
			if(this.intTotalNumOfRows >= this.intRowsDisplay) {
				switch (this.CurrentMouseMove)
				{
						case 1:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							break;
						case 2:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.ShaftMovingUp = false;
							this.PageUp.Enabled = false;
							this.PageUp.Interval = 500;
							break;
						case 3:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.ShaftMovingDown = false;
							this.PageDown.Enabled = false;
							this.PageDown.Interval = 500;
							break;
						case 4:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.None);
							this.PageDown.Enabled = false;
							this.PageDown.Interval = 500;
							break;
						case 5:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.None);
							this.PageUp.Enabled = false;
							this.PageUp.Interval = 500;
							break;
				}
				this.CurrentMouseMove = 0;
				// scroll the data grid
				this.myDataGrid.scrollToRow(this.Value);
			}			
		}
		/// <summary>
		/// While dragging, every move goes to ThumbMover; while a button is otherwise down, nothing
		/// changes. With no button down it repaints the previously hovered part as normal and the
		/// newly hovered one in hover state, but only when the part under the mouse changes.
		/// </summary>
		protected override void OnMouseMove (System.Windows.Forms.MouseEventArgs e)
		{
			if(this.intTotalNumOfRows >= this.intRowsDisplay) {
				if (this.ThumbMoving)
				{
					this.ThumbMover();
					return;
				}
				if (this.MouseDownNow)
				{
					return;
				}
				int ControlSelected = this.CursorPOS();
				// Returns early while the mouse stays within the same part, so repaints happen
				// only on crossing from one part to another.
				if (ControlSelected == this.CurrentMouseMove)
				{
					return;
				}
				// Only the thumb and arrows are repainted; shafts have no hover look, though 2 and
				// 3 are still recorded in CurrentMouseMove.
				switch (this.CurrentMouseMove)
				{
						case 1:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							break;
						case 4:
							this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.None);
							break;
						case 5:
							this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.None);
							break;
				}
				this.CurrentMouseMove = ControlSelected;
				switch (ControlSelected)
				{
						case 1:
							this.Draw_Thumb(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseMove);
							break;
						case 4:
							this.Draw_Arrow_Down(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseMove);
							break;
						case 5:
							this.Draw_Arrow_Up(this.Info[ControlSelected].X, this.Info[ControlSelected].Y, this.Info[ControlSelected].W, this.Info[ControlSelected].H, LatestScrollBar.ControlEvents.OnMouseMove);
							break;
						default:
							break;
				}
				// scroll the data grid
				this.myDataGrid.scrollToRow(this.Value);
			}
		}
		/// <summary>
		/// Ends drag and press state and stops the timer of the pressed part, which
		/// CurrentMouseMove still names because hover tracking paused during the press. Apart from
		/// Scroll subscribers, a thumb drag reaches the grid only here, through scrollToRow.
		/// </summary>
		protected override void OnMouseUp (System.Windows.Forms.MouseEventArgs e)
		{
			if(this.intTotalNumOfRows >= this.intRowsDisplay) {			
				this.MouseDownNow = false;
				this.ThumbMoving = false;
				switch (this.CurrentMouseMove)
				{
						case 1:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							break;
						case 2:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.ShaftMovingUp = false;
							this.PageUp.Enabled = false;
							this.PageUp.Interval = 500;
							break;
						case 3:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.ShaftMovingDown = false;
							this.PageDown.Enabled = false;
							this.PageDown.Interval = 500;
							break;
						case 4:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.None);
							this.PageDown.Enabled = false;
							this.PageDown.Interval = 500;
							break;
						case 5:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.None);
							this.PageUp.Enabled = false;
							this.PageUp.Interval = 500;
							break;
				}
				this.CurrentMouseMove = 0;
				// scroll the data grid
				this.myDataGrid.scrollToRow(this.Value);
			}
		}
		/// <summary>
		/// Ends the repeat started in ProcessDialogKey: repaints thumb, shafts and the relevant
		/// arrow as normal and stops the matching timer, with PageUp and PageDown released exactly
		/// like Up and Down. The grid is scrolled to Value for any key.
		/// </summary>
		protected override void OnKeyUp (System.Windows.Forms.KeyEventArgs e)
		{
			if(this.intTotalNumOfRows >= this.intRowsDisplay) {			
				switch (e.KeyData)
				{
						case System.Windows.Forms.Keys.Up:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.None);
							this.PageUp.Enabled = false;
							this.PageUp.Interval = 500;
							break;
						case System.Windows.Forms.Keys.PageUp:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.None);
							this.PageUp.Enabled = false;
							this.PageUp.Interval = 500;
							break;
						case System.Windows.Forms.Keys.Down:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.None);
							this.PageDown.Enabled = false;
							this.PageDown.Interval = 500;
							break;
						case System.Windows.Forms.Keys.PageDown:
							this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
							this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.None);
							this.PageDown.Enabled = false;
							this.PageDown.Interval = 500;
							break;
						case System.Windows.Forms.Keys.Right:
							break;
				}
				// scroll the data grid
				this.myDataGrid.scrollToRow(this.Value);
			}
		}
		/// <summary>
		/// Up and PageUp both take a SmallChange step, as do Down and PageDown. The Enabled check
		/// turns further auto-repeat calls into no-ops once the timer runs, so the timer sets the
		/// repeat rate until OnKeyUp stops it. Right is swallowed without action, and no row-count
		/// check applies here.
		/// </summary>
		protected override bool ProcessDialogKey (System.Windows.Forms.Keys keyData)
		{
			bool FUNCTION_RESULT;
			try
			{
				System.Windows.Forms.Keys pressedKey = keyData;
				switch (pressedKey)
				{
						case System.Windows.Forms.Keys.Up:
							if (!this.PageUp.Enabled)
							{
								this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.OnMouseDown);
								this.Move_ThumbUp();
								this.PageUp.Enabled = true;
							}
							break;
				
						case System.Windows.Forms.Keys.PageUp:
							if (!this.PageUp.Enabled)
							{
								this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.OnMouseDown);
								this.Move_ThumbUp();
								this.PageUp.Enabled = true;
							}
							break;
						case System.Windows.Forms.Keys.Down:
							if (!this.PageDown.Enabled)
							{
								this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.OnMouseDown);
								this.Move_ThumbDown();
								this.PageDown.Enabled = true;
							}
							break;
						case System.Windows.Forms.Keys.PageDown:
							if (!this.PageDown.Enabled)
							{
								this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.OnMouseDown);
								this.Move_ThumbDown();
								this.PageDown.Enabled = true;
							}
							break;
						case System.Windows.Forms.Keys.Right:
							break;
						default:
							return base.ProcessDialogKey(keyData);
				}
				// The listed keys are reported as handled; any other key is passed on to the
				// parent's handling. An exception while drawing makes it report
				// the key as unhandled instead.
				FUNCTION_RESULT = true;
			}
			catch
			{
				FUNCTION_RESULT = false;
			}
			return FUNCTION_RESULT;
		}
		/// <summary>
		/// One SmallChange step per wheel event whatever the size of Delta, and a Delta of 0 counts
		/// as down. Not gated by the row counts.
		/// </summary>
		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e){
			if (e.Delta > 0) {
				this.Move_ThumbUp();
			} else {
				this.Move_ThumbDown();
			}
			this.myDataGrid.scrollToRow(this.Value);
		}
	}
} // end of namespace
