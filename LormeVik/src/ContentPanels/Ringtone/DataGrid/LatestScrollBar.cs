/*
 * Draws and drives a custom vertical scroll bar built from six hit regions kept in Info: an empty
 * catch-all at index 0, the thumb at 1, the shaft above and below it at 2 and 3, and the down and
 * up arrows at 4 and 5. Draw builds that layout and the two repeat timers, so it must run, through
 * a property setter or a design-time paint, before ReDraw, the Move_* methods or the mouse and key
 * handlers touch Info. Input is mapped to a region by CursorPOS, a Move_* method or ThumbMover
 * changes Value and repositions the thumb, and the Scroll handlers are invoked. The mouse and
 * wheel handlers then ask the linked data grid to show the row at Value. Each part is painted onto
 * the control through CreateGraphics, and its rectangle is written back into Info so later hit
 * tests follow the new position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.ContentPanels.Ringtone.DataGrid
{
	/// <summary>
	/// Mouse input is acted on only while the total row count is at least the displayed row count.
	/// Both counts start at 0, so the check passes until they are set. The mouse and wheel handlers
	/// call scrollToRow on the grid, so setDataGrid must be called before input arrives.
	/// </summary>
	public class LatestScrollBar : UserControl
	{
		/// <summary>
		/// Stored through Orientation only; Draw lays the parts out top to bottom whatever this
		/// holds.
		/// </summary>
		public enum OrientationMode
		{
			HORIZONTAL
			,VERTICAL
		}

		/// <summary>
		/// Picks a look for the Draw_* methods. None and OnMouseMove draw the normal images, and
		/// OnMouseDown draws the pressed thumb middle and arrow images. Any other value makes them
		/// draw nothing and leave Info unchanged.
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
		/// Grid that the mouse and wheel handlers notify through scrollToRow(Value).
		/// </summary>
		private LatestDataGrid myDataGrid;

		/// <summary>
		/// Rows visible at once; with intTotalNumOfRows it forms the gate checked before mouse
		/// input, key-up, scrollUp and scrollDown do anything.
		/// </summary>
		private int intRowsDisplay;

		private int intTotalNumOfRows;

		/// <summary>
		/// Loads the twelve part images from embedded resources. Each name must match a manifest
		/// resource exactly, because a missing one gives a null stream and construction throws.
		/// Info and the timers are created later, by Draw.
		/// </summary>
		public LatestScrollBar()
		{
			this.InitializeComponent();
			this.bitmapTop = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.top.bmp")));
			this.bitmapMiddle = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middle.bmp")));
			this.bitmapMiddleMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.middleMouseDown.bmp")));
			this.bitmapBottom = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.bottom.bmp")));
			this.bitmapArrowUp = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUp.bmp")));
			this.bitmapArrowUpMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowUpMouseDown.bmp")));
			this.bitmapArrowDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDown.bmp")));
			this.bitmapArrowDownMouseDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.arrowDownMouseDown.bmp")));
			this.bitmapUp = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up.bmp")));
			this.bitmapDown = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down.bmp")));
			this.bitmapUpRepeat = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.up_repeat.png")));
			this.bitmapDownRepeat = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ScrollBar.AddressBookScrollBarImages.down_repeat.png")));
		}

		/// <summary>
		/// Disposes the designer container when one exists, then defers to the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// At this default 16 by 330 size, Draw puts the down arrow at y 313 and leaves a 246-pixel
		/// track for the 50-pixel thumb.
		/// </summary>
		private void InitializeComponent()
		{
			base.Name = "CoolScrollBar";
			base.Size = new Size(16, 330);
		}

		/// <summary>
		/// Sets Value directly, then takes one SmallChange step up, so Value ends one step above
		/// newValue. With SmallChange 1, scrollUp(5) leaves Value at 4 and the thumb drawn for 4.
		/// When newValue is 0 or less, the value is stored but the thumb is not redrawn, since
		/// Move_ThumbUp acts only above 0.
		/// </summary>
		public void scrollUp(int newValue)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
			{
				this.Value = newValue;
				this.Move_ThumbUp();
			}
		}

		/// <summary>
		/// Mirror of scrollUp. With SmallChange 1, scrollDown(5) leaves Value at 6. A newValue at
		/// or above Maximum is stored without redrawing the thumb.
		/// </summary>
		public void scrollDown(int newValue)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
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

		/// <summary>
		/// Total row count for the input gate; while it is below the displayed count, mouse clicks,
		/// drags, hover and key-up are ignored.
		/// </summary>
		public void setTotalNumOfRow(int intTotalNumOfRows)
		{
			this.intTotalNumOfRows = intTotalNumOfRows;
		}

		/// <summary>
		/// Handlers are combined and removed under a lock on the instance. They take no arguments,
		/// so subscribers read Value for the new position. They are invoked by the Move_* methods
		/// after a step and by ThumbMover during a drag.
		/// </summary>
		public event LatestScrollBar.ScrollEventHandler Scroll
		{
			add
			{
				lock (this)
				{
					this.scrollHandlers = (LatestScrollBar.ScrollEventHandler)Delegate.Combine(this.scrollHandlers, value);
				}
			}
			remove
			{
				lock (this)
				{
					this.scrollHandlers = (LatestScrollBar.ScrollEventHandler)Delegate.Remove(this.scrollHandlers, value);
				}
			}
		}

		/// <summary>
		/// Step used by shaft presses and their repeat. Its setter calls Draw, as do the setters of
		/// Maximum, Minimum, SmallChange and Orientation. Draw resets Value to 0 and puts the thumb
		/// back at the top.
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
		/// Downward steps clamp Value to this, and the thumb position is Value scaled against it.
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
		/// Read only by ThumbMover when a drag reaches the top; the stepping methods use 0 as their
		/// lower bound.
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
		/// Step for arrow presses, the arrow and page keys, the wheel, scrollUp and scrollDown.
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
		/// Stored with no clamping and no redraw; the thumb follows only when a Move_* method or a
		/// drag repositions it.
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
		/// Rebuilds everything. It zeroes Value, makes a new Info array and new timers with a 500
		/// ms first delay, then lays out and paints each part: the thumb at the top of the track,
		/// an empty shaft above it, the shaft below filling the rest, and the two arrows.
		/// </summary>
		private void Draw()
		{
			this.Value = 0;
			this.Info = new ControlInfo[6];
			this.Info[0] = new ControlInfo();
			this.Info[1] = new ControlInfo();
			this.Info[2] = new ControlInfo();
			this.Info[3] = new ControlInfo();
			this.Info[4] = new ControlInfo();
			this.Info[5] = new ControlInfo();
			this.PageUp = new Timer();
			this.PageDown = new Timer();
			this.PageUp.Tick += new EventHandler(this.PageUp_Tick);
			this.PageDown.Tick += new EventHandler(this.PageDown_Tick);
			this.PageUp.Enabled = false;
			this.PageUp.Interval = 500;
			this.PageDown.Enabled = false;
			this.PageDown.Interval = 500;
			// Index 0 is a zero-size rectangle at the origin. Because its X range is empty,
			// CursorPOS never matches it, so 0 stands for no part.
			int x = 0;
			int y = 0;
			int h = 0;
			int w = 0;
			this.Info[0].X = x;
			this.Info[0].Y = y;
			this.Info[0].H = h;
			this.Info[0].W = w;
			this.Info[0].X2 = x + w;
			this.Info[0].Y2 = y + h;
			this.Info[0].Name = "ALL";
			// The thumb starts just under the up arrow, at y 17, with the fixed height from
			// Get_Thumb_Height.
			int thumbHeight = this.Get_Thumb_Height();
			x = 0;
			y = 17;
			h = thumbHeight;
			w = base.Width;
			this.Info[1].X = x;
			this.Info[1].Y = y;
			this.Info[1].H = h;
			this.Info[1].W = w;
			this.Info[1].X2 = x + w;
			this.Info[1].Y2 = y + h;
			this.Info[1].Name = "Thumb";
			this.Draw_Thumb(x, y, w, h, LatestScrollBar.ControlEvents.None);
			// With the thumb at the top, the shaft above has zero height, but its rectangle is
			// still recorded.
			x = 0;
			y = 17;
			h = 0;
			w = base.Width;
			this.Info[2].X = x;
			this.Info[2].Y = y;
			this.Info[2].H = h;
			this.Info[2].W = w;
			this.Info[2].X2 = x + w;
			this.Info[2].Y2 = y + h;
			this.Info[2].Name = "Shaft Above";
			this.Draw_Shaft_Above(x, y, w, h, LatestScrollBar.ControlEvents.None);
			// The extra pixel leaves a one-pixel gap under the thumb. At height 330 the thumb
			// spans 17 to 67, and the shaft below starts at 68 with height 330 - 34 - 51 = 245,
			// ending at 313.
			if (thumbHeight > 0)
			{
				thumbHeight++;
			}
			x = 0;
			y = 17 + thumbHeight;
			h = base.Height - 34 - thumbHeight;
			w = base.Width;
			this.Info[3].X = x;
			this.Info[3].Y = y;
			this.Info[3].H = h;
			this.Info[3].W = w;
			this.Info[3].X2 = x + w;
			this.Info[3].Y2 = y + h;
			this.Info[3].Name = "Shaft Below";
			this.Draw_Shaft_Below(x, y, w, h, LatestScrollBar.ControlEvents.None);
			// The down arrow sits 17 pixels above the bottom, at y 313 at the default height, and
			// is 16 tall; the up arrow takes the same size at y 0.
			x = 0;
			y = base.Height - 17;
			h = 16;
			w = base.Width;
			this.Info[4].X = x;
			this.Info[4].Y = y;
			this.Info[4].H = h;
			this.Info[4].W = w;
			this.Info[4].X2 = x + w;
			this.Info[4].Y2 = y + h;
			this.Info[4].Name = "Arrow Down";
			this.Draw_Arrow_Down(x, y, w, h, LatestScrollBar.ControlEvents.None);
			x = 0;
			y = 0;
			h = 16;
			w = base.Width;
			this.Info[5].X = x;
			this.Info[5].Y = y;
			this.Info[5].H = h;
			this.Info[5].W = w;
			this.Info[5].X2 = x + w;
			this.Info[5].Y2 = y + h;
			this.Info[5].Name = "Arrow Up";
			this.Draw_Arrow_Up(x, y, w, h, LatestScrollBar.ControlEvents.None);
		}

		/// <summary>
		/// Repaints each part except index 0 at the rectangle already in Info, recomputing X2 and
		/// Y2. Value and the timers are left alone, and Info must already exist from Draw.
		/// </summary>
		private void ReDraw()
		{
			int x = this.Info[1].X;
			int y = this.Info[1].Y;
			int h = this.Info[1].H;
			int w = this.Info[1].W;
			this.Info[1].X = x;
			this.Info[1].Y = y;
			this.Info[1].H = h;
			this.Info[1].W = w;
			this.Info[1].X2 = x + w;
			this.Info[1].Y2 = y + h;
			this.Info[1].Name = "Thumb";
			this.Draw_Thumb(x, y, w, h, LatestScrollBar.ControlEvents.None);
			x = this.Info[2].X;
			y = this.Info[2].Y;
			h = this.Info[2].H;
			w = this.Info[2].W;
			this.Info[2].X = x;
			this.Info[2].Y = y;
			this.Info[2].H = h;
			this.Info[2].W = w;
			this.Info[2].X2 = x + w;
			this.Info[2].Y2 = y + h;
			this.Info[2].Name = "Shaft Above";
			this.Draw_Shaft_Above(x, y, w, h, LatestScrollBar.ControlEvents.None);
			x = this.Info[3].X;
			y = this.Info[3].Y;
			h = this.Info[3].H;
			w = this.Info[3].W;
			this.Info[3].X = x;
			this.Info[3].Y = y;
			this.Info[3].H = h;
			this.Info[3].W = w;
			this.Info[3].X2 = x + w;
			this.Info[3].Y2 = y + h;
			this.Info[3].Name = "Shaft Below";
			this.Draw_Shaft_Below(x, y, w, h, LatestScrollBar.ControlEvents.None);
			x = this.Info[4].X;
			y = this.Info[4].Y;
			h = this.Info[4].H;
			w = this.Info[4].W;
			this.Info[4].X = x;
			this.Info[4].Y = y;
			this.Info[4].H = h;
			this.Info[4].W = w;
			this.Info[4].X2 = x + w;
			this.Info[4].Y2 = y + h;
			this.Info[4].Name = "Arrow Down";
			this.Draw_Arrow_Down(x, y, w, h, LatestScrollBar.ControlEvents.None);
			x = this.Info[5].X;
			y = this.Info[5].Y;
			h = this.Info[5].H;
			w = this.Info[5].W;
			this.Info[5].X = x;
			this.Info[5].Y = y;
			this.Info[5].H = h;
			this.Info[5].W = w;
			this.Info[5].X2 = x + w;
			this.Info[5].Y2 = y + h;
			this.Info[5].Name = "Arrow Up";
			this.Draw_Arrow_Up(x, y, w, h, LatestScrollBar.ControlEvents.None);
		}

		/// <summary>
		/// The thumb is always 50 pixels tall, whatever the row counts or Maximum.
		/// </summary>
		private int Get_Thumb_Height()
		{
			return 50;
		}

		/// <summary>
		/// Records the rectangle in Info[4] and paints the arrow image at x 0, stretched to W by H
		/// + 2. OnMouseDown selects the pressed image.
		/// </summary>
		public void Draw_Arrow_Down(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			LatestScrollBar.ControlEvents controlEvents = EventOf;
			if (controlEvents == LatestScrollBar.ControlEvents.None)
			{
				this.Info[4].X = X;
				this.Info[4].Y = Y;
				this.Info[4].H = H;
				this.Info[4].W = W;
				this.Info[4].X2 = X + W;
				this.Info[4].Y2 = Y + H;
				this.Info[4].Name = "Arrow Down";
				graphics.DrawImage(this.bitmapArrowDown, 0, Y, W, H + 2);
				return;
			}
			if (controlEvents == LatestScrollBar.ControlEvents.OnMouseMove)
			{
				this.Info[4].X = X;
				this.Info[4].Y = Y;
				this.Info[4].H = H;
				this.Info[4].W = W;
				this.Info[4].X2 = X + W;
				this.Info[4].Y2 = Y + H;
				this.Info[4].Name = "Arrow Down";
				graphics.DrawImage(this.bitmapArrowDown, 0, Y, W, H + 2);
				return;
			}
			// Events other than None, OnMouseMove and OnMouseDown leave both the picture and
			// Info[4] unchanged.
			if (controlEvents != LatestScrollBar.ControlEvents.OnMouseDown)
			{
				return;
			}
			this.Info[4].X = X;
			this.Info[4].Y = Y;
			this.Info[4].H = H;
			this.Info[4].W = W;
			this.Info[4].X2 = X + W;
			this.Info[4].Y2 = Y + H;
			this.Info[4].Name = "Arrow Down";
			graphics.DrawImage(this.bitmapArrowDownMouseDown, 0, Y, W, H + 2);
			}
		}

		/// <summary>
		/// Same scheme as Draw_Arrow_Down, but for Info[5].
		/// </summary>
		public void Draw_Arrow_Up(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			LatestScrollBar.ControlEvents controlEvents = EventOf;
			if (controlEvents == LatestScrollBar.ControlEvents.None)
			{
				this.Info[5].X = X;
				this.Info[5].Y = Y;
				this.Info[5].H = H;
				this.Info[5].W = W;
				this.Info[5].X2 = X + W;
				this.Info[5].Y2 = Y + H;
				this.Info[5].Name = "Arrow Up";
				graphics.DrawImage(this.bitmapArrowUp, 0, Y, W, H + 2);
				return;
			}
			if (controlEvents == LatestScrollBar.ControlEvents.OnMouseDown)
			{
				this.Info[5].X = X;
				this.Info[5].Y = Y;
				this.Info[5].H = H;
				this.Info[5].W = W;
				this.Info[5].X2 = X + W;
				this.Info[5].Y2 = Y + H;
				this.Info[5].Name = "Arrow Up";
				graphics.DrawImage(this.bitmapArrowUpMouseDown, 0, Y, W, H + 2);
				return;
			}
			if (controlEvents != LatestScrollBar.ControlEvents.OnMouseMove)
			{
				return;
			}
			this.Info[5].X = X;
			this.Info[5].Y = Y;
			this.Info[5].H = H;
			this.Info[5].W = W;
			this.Info[5].X2 = X + W;
			this.Info[5].Y2 = Y + H;
			this.Info[5].Name = "Arrow Up";
			graphics.DrawImage(this.bitmapArrowUp, 0, Y, W, H + 2);
			}
		}

		/// <summary>
		/// Builds the thumb from three images: the top cap at Y, then middle tiles stacked from
		/// under the cap while each starts above Y + H minus the bottom cap height, then the bottom
		/// cap at Y + H minus its height plus one. If every image were 5 pixels tall, with Y 17 and
		/// H 50, the tiles would start at 22, 27 and so on up to 57, and the bottom cap at 63.
		/// </summary>
		public void Draw_Thumb(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			// A zero-height thumb only has its rectangle recorded; nothing is painted.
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
			using (Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			LatestScrollBar.ControlEvents controlEvents = EventOf;
			if (controlEvents == LatestScrollBar.ControlEvents.None)
			{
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
			}
			else if (controlEvents == LatestScrollBar.ControlEvents.OnMouseDown)
			{
				// The pressed look swaps in the pressed middle tile but still advances by the
				// normal tile's height.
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
			}
			else if (controlEvents == LatestScrollBar.ControlEvents.OnMouseMove)
			{
				// The hover look uses exactly the same images as None.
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
			}
			}
		}

		/// <summary>
		/// None, OnMouseMove and OnMouseDown all paint the same shaft images before recording
		/// Info[2]; any other event does nothing.
		/// </summary>
		public void Draw_Shaft_Above(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			LatestScrollBar.ControlEvents controlEvents = EventOf;
			if (controlEvents == LatestScrollBar.ControlEvents.None)
			{
				this.drawShaftAboveImage(graphics, X, Y, W, H);
				this.Info[2].X = X;
				this.Info[2].Y = Y;
				this.Info[2].H = H;
				this.Info[2].W = W;
				this.Info[2].X2 = X + W;
				this.Info[2].Y2 = Y + H;
				this.Info[2].Name = "Shaft Above";
				return;
			}
			if (controlEvents == LatestScrollBar.ControlEvents.OnMouseMove)
			{
				this.drawShaftAboveImage(graphics, X, Y, W, H);
				this.Info[2].X = X;
				this.Info[2].Y = Y;
				this.Info[2].H = H;
				this.Info[2].W = W;
				this.Info[2].X2 = X + W;
				this.Info[2].Y2 = Y + H;
				this.Info[2].Name = "Shaft Above";
				return;
			}
			if (controlEvents != LatestScrollBar.ControlEvents.OnMouseDown)
			{
				return;
			}
			this.drawShaftAboveImage(graphics, X, Y, W, H);
			this.Info[2].X = X;
			this.Info[2].Y = Y;
			this.Info[2].H = H;
			this.Info[2].W = W;
			this.Info[2].X2 = X + W;
			this.Info[2].Y2 = Y + H;
			this.Info[2].Name = "Shaft Above";
			}
		}

		/// <summary>
		/// Same scheme as Draw_Shaft_Above, recording Info[3].
		/// </summary>
		public void Draw_Shaft_Below(int X, int Y, int W, int H, LatestScrollBar.ControlEvents EventOf)
		{
			using (Graphics graphics = base.CreateGraphics())
			{
			graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			LatestScrollBar.ControlEvents controlEvents = EventOf;
			if (controlEvents == LatestScrollBar.ControlEvents.None)
			{
				this.drawShaftBelowImage(graphics, X, Y, W, H);
				this.Info[3].X = X;
				this.Info[3].Y = Y;
				this.Info[3].H = H;
				this.Info[3].W = W;
				this.Info[3].X2 = X + W;
				this.Info[3].Y2 = Y + H;
				this.Info[3].Name = "Shaft Below";
				return;
			}
			if (controlEvents == LatestScrollBar.ControlEvents.OnMouseMove)
			{
				this.drawShaftBelowImage(graphics, X, Y, W, H);
				this.Info[3].X = X;
				this.Info[3].Y = Y;
				this.Info[3].H = H;
				this.Info[3].W = W;
				this.Info[3].X2 = X + W;
				this.Info[3].Y2 = Y + H;
				this.Info[3].Name = "Shaft Below";
				return;
			}
			if (controlEvents != LatestScrollBar.ControlEvents.OnMouseDown)
			{
				return;
			}
			this.drawShaftBelowImage(graphics, X, Y, W, H);
			this.Info[3].X = X;
			this.Info[3].Y = Y;
			this.Info[3].H = H;
			this.Info[3].W = W;
			this.Info[3].X2 = X + W;
			this.Info[3].Y2 = Y + H;
			this.Info[3].Name = "Shaft Below";
			}
		}

		/// <summary>
		/// The clip confines both images to the shaft rectangle, so a zero-height shaft shows
		/// nothing. The clip lives on a Graphics disposed by the caller, so it does not carry over
		/// to other parts. The cap goes at the region's top edge, and the repeat image is drawn
		/// once just below the cap, cut off by the clip.
		/// </summary>
		private void drawShaftBelowImage(Graphics g, int X, int Y, int W, int H)
		{
			g.Clip = new Region(new Rectangle(X, Y, W, H));
			g.DrawImageUnscaled(this.bitmapDown, 0, Y, W, (H > this.bitmapDown.Height) ? this.bitmapDown.Height : H);
			g.DrawImage(this.bitmapDownRepeat, X, Y + this.bitmapDown.Height);
		}

		/// <summary>
		/// Clipped the same way as drawShaftBelowImage; the cap is placed at y H minus its own
		/// height, and the repeat image at the region's top-left.
		/// </summary>
		private void drawShaftAboveImage(Graphics g, int X, int Y, int W, int H)
		{
			g.Clip = new Region(new Rectangle(X, Y, W, H));
			g.DrawImageUnscaled(this.bitmapUp, 0, H - this.bitmapUp.Height, W, this.bitmapUp.Height);
			g.DrawImage(this.bitmapUpRepeat, X, Y);
		}

		/// <summary>
		/// Nearest-neighbour resize done pixel by pixel. Each target pixel copies the source pixel
		/// at its coordinates times the size ratio, rounded down. Resizing 16 by 8 to 32 by 16
		/// gives factors of 0.5, so target (5, 3) reads source (2, 1).
		/// </summary>
		private Bitmap resizeBitmapPicture(Bitmap b, int nWidth, int nHeight)
		{
			Bitmap bitmap = (Bitmap)b.Clone();
			b = new Bitmap(nWidth, nHeight, bitmap.PixelFormat);
			double xFactor = (double)bitmap.Width / (double)nWidth;
			double yFactor = (double)bitmap.Height / (double)nHeight;
			for (int i = 0; i < b.Width; i++)
			{
				for (int j = 0; j < b.Height; j++)
				{
					b.SetPixel(i, j, bitmap.GetPixel((int)Math.Floor((double)i * xFactor), (int)Math.Floor((double)j * yFactor)));
				}
			}
			return b;
		}

		/// <summary>
		/// Returns the first Info index whose rectangle holds the cursor, or 0 when none does. X is
		/// tested half-open and Y includes Y2. Because index 1 is tested before 2, a point at y 17
		/// with the thumb at the top hits the thumb, not the zero-height shaft above.
		/// </summary>
		private int CursorPOS()
		{
			Point point = base.PointToClient(System.Windows.Forms.Cursor.Position);
			// Guards against an empty array only; Info itself must already exist from Draw.
			if (this.Info.Length == 0)
			{
				return 0;
			}
			int result = 0;
			for (int i = 0; i < this.Info.Length; i++)
			{
				if (point.X >= this.Info[i].X && point.X < this.Info[i].X2 && point.Y >= this.Info[i].Y && point.Y <= this.Info[i].Y2)
				{
					return i;
				}
			}
			return result;
		}

		/// <summary>
		/// Takes one LargeChange step down, clamped to Maximum, then redraws the thumb and both
		/// shafts in the pressed state and invokes Scroll. Nothing happens when Value is already at
		/// or above Maximum.
		/// </summary>
		private void Move_ShaftDown()
		{
			if (this.Value < this.Maximum)
			{
				if (this.Value + this.LargeChange > this.Maximum)
				{
					this.Value = this.Maximum;
				}
				else
				{
					this.Value += this.LargeChange;
				}
				if (this.Value == this.Maximum)
				{
					// At Maximum the thumb is pinned one pixel above the down arrow: 313 - 50 - 1
					// = 262 at the default size, one pixel higher than the scaling formula's 263.
					int thumbY = this.Info[4].Y - this.Info[1].H - 1;
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.OnMouseDown);
				}
				else
				{
					// Scales Value over the track between y 17 and the down arrow. With Value 10,
					// Maximum 100 and the default size, 10 / 100 * (313 - 50 - 17) + 17 = 41.6,
					// which rounds to 42.
					int thumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					// Draw_Thumb has already stored the new Y in Info[1], so the shaft above runs
					// from 17 to the thumb top. The shaft below starts one pixel under the thumb
					// and ends 18 above the bottom. For a thumb at 42, that is y 93 with height
					// 330 - 18 - 92 = 220, ending at 313.
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.OnMouseDown);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}

		/// <summary>
		/// Same placement as Move_ShaftDown, but it steps by SmallChange and draws every part in
		/// its normal state.
		/// </summary>
		private void Move_ThumbDown()
		{
			if (this.Value < this.Maximum)
			{
				if (this.Value + this.SmallChange > this.Maximum)
				{
					this.Value = this.Maximum;
				}
				else
				{
					this.Value += this.SmallChange;
				}
				if (this.Value == this.Maximum)
				{
					int thumbY = this.Info[4].Y - this.Info[1].H - 1;
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				else
				{
					int thumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}

		/// <summary>
		/// Takes one LargeChange step up, clamped at 0. It draws the thumb and the shaft above
		/// pressed, the shaft below normal, and then invokes Scroll. Nothing happens when Value is
		/// 0 or less.
		/// </summary>
		private void Move_ShaftUp()
		{
			if (this.Value > 0)
			{
				if (this.Value - this.LargeChange < 0)
				{
					this.Value = 0;
				}
				else
				{
					this.Value -= this.LargeChange;
				}
				if (this.Value == 0)
				{
					// At 0 the thumb returns to y 17 and the shaft above gets zero height. The
					// shaft below then starts at 68; its height is computed from the thumb's
					// previous Y, since Info[1] is read after Draw_Thumb stores 17.
					int thumbY = 17;
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, 0, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				else
				{
					int thumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}

		/// <summary>
		/// Mirror of Move_ShaftUp, stepping by SmallChange and drawing everything in the normal
		/// state.
		/// </summary>
		private void Move_ThumbUp()
		{
			if (this.Value > 0)
			{
				if (this.Value - this.SmallChange < 0)
				{
					this.Value = 0;
				}
				else
				{
					this.Value -= this.SmallChange;
				}
				if (this.Value == 0)
				{
					int thumbY = 17;
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, 0, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				else
				{
					int thumbY = (int)Math.Round((double)this.Value / (double)this.Maximum * (double)(this.Info[4].Y - this.Info[1].H - 17) + 17.0);
					this.Draw_Thumb(this.Info[1].X, thumbY, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, thumbY + this.Info[1].H + 1, base.Width, base.Height - 18 - (this.Info[1].Y + this.Info[1].H), LatestScrollBar.ControlEvents.None);
				}
				if (this.scrollHandlers != null)
				{
					this.scrollHandlers();
				}
			}
		}

		/// <summary>
		/// Moves the thumb by how far the cursor has travelled since MeterY, the cursor Y last
		/// recorded here or in OnMouseDown. It snaps the thumb to either end of the track, or
		/// places it in between and derives Value from its position.
		/// </summary>
		private void ThumbMover()
		{
			Point point = base.PointToClient(System.Windows.Forms.Cursor.Position);
			// For example, a thumb at 42, MeterY 60 and a cursor now at 80 give y = 80 + 42 - 60 =
			// 62.
			int y = point.Y + this.Info[1].Y - this.MeterY;
			// At y 18 or less the thumb snaps to 17 and Value becomes Minimum. The redraw and the
			// Scroll call happen only if the thumb was not already there.
			if (y <= 18)
			{
				if (this.Info[1].Y != 17)
				{
					this.Draw_Thumb(0, 17, base.Width, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 0, base.Width, 0, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, this.Info[1].H + 18, base.Width, base.Height - 18 - 17 - this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Value = this.Minimum;
					if (this.scrollHandlers != null)
					{
						this.scrollHandlers();
					}
				}
				return;
			}
			// At the default size the bottom threshold is 330 - 50 - 19 = 261 and the snapped
			// position is 262, the same y that Move_ShaftDown uses at Maximum.
			if (y >= base.Height - this.Info[1].H - 19)
			{
				if (this.Info[1].Y != base.Height - this.Info[1].H - 18)
				{
					this.Draw_Thumb(this.Info[1].X, base.Height - this.Info[1].H - 18, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
					this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(0, 0, base.Width, 0, LatestScrollBar.ControlEvents.None);
					this.Value = this.Maximum;
					if (this.scrollHandlers != null)
					{
						this.scrollHandlers();
					}
				}
				return;
			}
			this.Draw_Thumb(this.Info[1].X, y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.OnMouseDown);
			this.Draw_Shaft_Above(0, 17, base.Width, this.Info[1].Y - 17, LatestScrollBar.ControlEvents.None);
			this.Draw_Shaft_Below(0, y + this.Info[1].H + 1, base.Width, base.Height - 18 - y - this.Info[1].H, LatestScrollBar.ControlEvents.None);
			// MeterY advances only in this branch, so after a snap the next move is still measured
			// from the last in-range cursor position.
			this.MeterY = point.Y;
			int trackHeight = base.Height - 34 - this.Info[1].H;
			// Value is Maximum over the track height, times the thumb Y minus 18. At the default
			// size the track is 246, so a thumb at 140 gives 100 / 246 * 122 = 49.6, which rounds
			// to 50.
			this.Value = (int)Math.Round((double)this.Maximum / (double)trackHeight * (double)(this.Info[1].Y - 17 - 1));
			if (this.scrollHandlers != null)
			{
				this.scrollHandlers();
			}
		}

		/// <summary>
		/// Only the designer re-lays out on resize. At run time the stored rectangles keep their
		/// positions after a size change.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			if (base.DesignMode)
			{
				this.Draw();
			}
		}

		/// <summary>
		/// In the designer a paint rebuilds the whole layout, which also zeroes Value. At run time
		/// it repaints from Info, so Draw must have run before the first paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (base.DesignMode)
			{
				this.Draw();
				return;
			}
			this.ReDraw();
		}

		/// <summary>
		/// Serves the up arrow, the shaft above and the up keys; ShaftMovingUp picks a LargeChange
		/// step over a SmallChange one. After the first tick the interval drops from 500 to 50 ms.
		/// Holding therefore gives a half-second pause and then fast repeats, until release or
		/// key-up restores 500.
		/// </summary>
		private void PageUp_Tick(object sender, EventArgs e)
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
		/// Downward counterpart of PageUp_Tick, with ShaftMovingDown choosing the LargeChange step.
		/// </summary>
		private void PageDown_Tick(object sender, EventArgs e)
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
		/// Hit-tests the press and starts the matching action. Arrows and shafts paint their
		/// pressed look, take one step at once and start their repeat timer. A press on the thumb
		/// starts a drag.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
			{
				int controlSelected = this.CursorPOS();
				if (controlSelected != 1)
				{
					if (controlSelected != 2)
					{
						if (controlSelected != 3)
						{
							if (controlSelected != 4)
							{
								if (controlSelected == 5)
								{
									this.Draw_Arrow_Up(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
									this.Move_ThumbUp();
									this.PageUp.Enabled = true;
								}
							}
							else
							{
								this.Draw_Arrow_Down(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
								this.Move_ThumbDown();
								this.PageDown.Enabled = true;
							}
						}
						else
						{
							this.Draw_Shaft_Below(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
							// One page step now; PageDown keeps stepping by LargeChange while
							// ShaftMovingDown stays set.
							this.Move_ShaftDown();
							this.ShaftMovingDown = true;
							this.PageDown.Enabled = true;
						}
					}
					else
					{
						this.Draw_Shaft_Above(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
						this.Move_ShaftUp();
						this.ShaftMovingUp = true;
						this.PageUp.Enabled = true;
					}
				}
				else
				{
					// The drag itself is done by ThumbMover from OnMouseMove, so Value does not
					// change until the cursor moves.
					this.ThumbMoving = true;
					this.Draw_Thumb(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseDown);
				}
				// Runs for any press inside the gate, even one on no part. MouseDownNow freezes
				// hover tracking until release, and MeterY anchors the drag at the press position.
				this.MouseDownNow = true;
				this.MeterY = e.Y;
				this.myDataGrid.scrollToRow(this.Value);
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
		}

		protected override void OnMouseHover(EventArgs e)
		{
		}

		/// <summary>
		/// Resets whatever part CurrentMouseMove names. It repaints that part in the normal state,
		/// clears the shaft flags, stops the matching timer and restores its 500 ms delay. It does
		/// not clear MouseDownNow or ThumbMoving; only OnMouseUp does.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
			{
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
				this.myDataGrid.scrollToRow(this.Value);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
			{
				// While a drag is active, every move goes to ThumbMover.
				if (this.ThumbMoving)
				{
					this.ThumbMover();
					return;
				}
				// Any other press freezes hover tracking. This keeps CurrentMouseMove on the part
				// last hovered before the press, which OnMouseUp and OnMouseLeave then reset.
				if (this.MouseDownNow)
				{
					return;
				}
				int controlSelected = this.CursorPOS();
				if (controlSelected == this.CurrentMouseMove)
				{
					return;
				}
				// Only the thumb and the arrows have the previous part repainted, since the shafts
				// have no hover look.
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
				this.CurrentMouseMove = controlSelected;
				if (controlSelected != 1)
				{
					if (controlSelected != 4)
					{
						if (controlSelected == 5)
						{
							this.Draw_Arrow_Up(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseMove);
						}
					}
					else
					{
						this.Draw_Arrow_Down(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseMove);
					}
				}
				else
				{
					this.Draw_Thumb(this.Info[controlSelected].X, this.Info[controlSelected].Y, this.Info[controlSelected].W, this.Info[controlSelected].H, LatestScrollBar.ControlEvents.OnMouseMove);
				}
				// The grid is told the current row each time the hovered part changes.
				this.myDataGrid.scrollToRow(this.Value);
			}
		}

		/// <summary>
		/// Ends any press or drag, resets the part recorded in CurrentMouseMove the same way
		/// OnMouseLeave does, and sends the final row to the grid.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
			{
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
				this.myDataGrid.scrollToRow(this.Value);
			}
		}

		/// <summary>
		/// Releasing Up or PageUp stops PageUp and restores its 500 ms delay; Down and PageDown do
		/// the same for PageDown. The parts are repainted in their normal state.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (this.intTotalNumOfRows >= this.intRowsDisplay)
			{
				switch (e.KeyData)
				{
				case Keys.Up:
				case Keys.PageUp:
					this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.None);
					this.PageUp.Enabled = false;
					this.PageUp.Interval = 500;
					break;
				case Keys.Down:
				case Keys.PageDown:
					this.Draw_Thumb(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Above(this.Info[2].X, this.Info[2].Y, this.Info[2].W, this.Info[2].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Shaft_Below(this.Info[3].X, this.Info[3].Y, this.Info[3].W, this.Info[3].H, LatestScrollBar.ControlEvents.None);
					this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.None);
					this.PageDown.Enabled = false;
					this.PageDown.Interval = 500;
					break;
				}
				this.myDataGrid.scrollToRow(this.Value);
			}
		}

		/// <summary>
		/// Up and PageUp draw the up arrow pressed, take one SmallChange step and start PageUp,
		/// which keeps stepping until OnKeyUp. Repeated key-downs while the timer runs add nothing.
		/// Down and PageDown work the same way downward. Any key that gets through without an
		/// exception returns true, so no dialog key reaches the base handling. The row-count gate
		/// is not checked here.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool result;
			try
			{
				switch (keyData)
				{
				case Keys.Up:
				case Keys.PageUp:
					if (!this.PageUp.Enabled)
					{
						this.Draw_Arrow_Up(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H, LatestScrollBar.ControlEvents.OnMouseDown);
						this.Move_ThumbUp();
						this.PageUp.Enabled = true;
					}
					break;
				case Keys.Down:
				case Keys.PageDown:
					if (!this.PageDown.Enabled)
					{
						this.Draw_Arrow_Down(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H, LatestScrollBar.ControlEvents.OnMouseDown);
						this.Move_ThumbDown();
						this.PageDown.Enabled = true;
					}
					break;
				}
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Takes one SmallChange step per wheel message, whatever the size of Delta; a Delta of 0
		/// counts as down. The row-count gate is not checked here.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (e.Delta > 0)
			{
				this.Move_ThumbUp();
			}
			else
			{
				this.Move_ThumbDown();
			}
			this.myDataGrid.scrollToRow(this.Value);
		}

		/// <summary>
		/// Parameterless; listeners read Value for the new position.
		/// </summary>
		public delegate void ScrollEventHandler();
		
		/// <summary>
		/// Set by a press on the shaft above so PageUp_Tick repeats LargeChange steps; cleared on
		/// release or leave.
		/// </summary>
		private bool ShaftMovingUp = false;

		private bool ShaftMovingDown = false;

		/// <summary>
		/// Info index of the part under the cursor as last seen by OnMouseMove, with 0 meaning
		/// none. Release and leave use it to decide what to reset.
		/// </summary>
		private int CurrentMouseMove = 0;

		/// <summary>
		/// True from OnMouseDown until OnMouseUp; while set, OnMouseMove skips hover tracking.
		/// </summary>
		private bool MouseDownNow = false;

		/// <summary>
		/// Set by a press on the thumb; while true, every mouse move is routed to ThumbMover.
		/// </summary>
		private bool ThumbMoving = false;

		/// <summary>
		/// Cursor Y used as the drag anchor; ThumbMover moves the thumb by the difference from it.
		/// </summary>
		private int MeterY = 0;
		
		/// <summary>
		/// Thumb images: top cap, middle tile, pressed middle tile and bottom cap.
		/// </summary>
		private Bitmap bitmapTop;

		private Bitmap bitmapMiddle;

		private Bitmap bitmapMiddleMouseDown;

		private Bitmap bitmapBottom;

		/// <summary>
		/// Arrow images in their normal and pressed forms.
		/// </summary>
		private Bitmap bitmapArrowUp;

		private Bitmap bitmapArrowUpMouseDown;

		private Bitmap bitmapArrowDown;

		private Bitmap bitmapArrowDownMouseDown;

		/// <summary>
		/// Shaft cap and repeat images, drawn under a clip by the two shaft image methods.
		/// </summary>
		private Bitmap bitmapUp;

		private Bitmap bitmapDown;

		private Bitmap bitmapUpRepeat;

		private Bitmap bitmapDownRepeat;

		/// <summary>
		/// Defaults of 10 for a page step, 100 as Maximum, 0 as Minimum and 1 for a small step
		/// apply until the setters run.
		/// </summary>
		private int P_LargeChange = 10;

		private int P_Maximum = 100;

		private int P_Minimum = 0;

		private int P_SmallChange = 1;

		private int P_Value = 0;

		private LatestScrollBar.OrientationMode P_Orientation = LatestScrollBar.OrientationMode.VERTICAL;

		/// <summary>
		/// Combined Scroll handlers; null while none are attached, which each caller checks before
		/// invoking.
		/// </summary>
		private LatestScrollBar.ScrollEventHandler scrollHandlers;

		/// <summary>
		/// New timers are made by each Draw call. Enabled marks a repeat in progress, and
		/// ProcessDialogKey tests it to ignore repeated key-downs.
		/// </summary>
		private Timer PageUp;

		private Timer PageDown;

		/// <summary>
		/// Hit regions by index: 0 empty, 1 thumb, 2 shaft above, 3 shaft below, 4 arrow down, 5
		/// arrow up. Null until Draw first runs.
		/// </summary>
		private ControlInfo[] Info;

		/// <summary>
		/// Designer container, disposed in Dispose when one exists.
		/// </summary>
		private System.ComponentModel.Container components = null;
	}
}
