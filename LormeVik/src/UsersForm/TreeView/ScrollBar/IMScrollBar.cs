using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.UsersForm.TreeView.ScrollBar
{
	/// <summary>
	/// The vertical scroll bar drawn over the right edge of the IM contact tree. A 16 px arrow sits
	/// at each end, the track runs from 17 to Height - 17 and the thumb is 50 px; the parts are
	/// hit-tested through Info (1 thumb, 2 shaft above, 3 shaft below, 4 arrow down, 5 arrow up).
	/// Arrows and the wheel move Value by SmallChange, the shafts by LargeChange (repeating while
	/// held), dragging the thumb sets it directly; every change is passed to form1.scrolling as the
	/// row offset to show. With Maximum at or below Minimum there is no thumb and nothing moves.
	/// </summary>
	public class IMScrollBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The bar is laid out vertically whatever this holds.
		/// </summary>
		public enum OrientationMode
		{
			HORIZONTAL,
			VERTICAL
		}

		private const int ArrowHeight = 16;
		private const int ThumbHeight = 50;

		/// <summary>
		/// The tree that is scrolled; set by the tree after it creates the bar.
		/// </summary>
		public Tree form1;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer PageUp;
		private System.Windows.Forms.Timer PageDown;
		private ControlInfo[] Info;
		private bool ShaftMovingUp = false;
		private bool ShaftMovingDown = false;
		private bool ThumbMoving = false;
		private int CurrentMouseMove = 0;
		private int MeterY = 0;
		private int P_LargeChange = 10;
		private int P_Maximum = 100;
		private int P_Minimum = 0;
		private int P_SmallChange = 1;
		private int P_Value = 0;
		private IMScrollBar.OrientationMode P_Orientation = IMScrollBar.OrientationMode.VERTICAL;

		public IMScrollBar()
		{
			this.Info = new ControlInfo[6];
			for(int i=0; i<this.Info.Length; i++)
				this.Info[i] = new ControlInfo();
			this.Info[0].Name = "ALL";
			this.Info[1].Name = "Thumb";
			this.Info[2].Name = "Shaft Above";
			this.Info[3].Name = "Shaft Below";
			this.Info[4].Name = "Arrow Down";
			this.Info[5].Name = "Arrow Up";
			InitializeComponent();
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.placeParts();
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.PageUp = new System.Windows.Forms.Timer(this.components);
			this.PageDown = new System.Windows.Forms.Timer(this.components);
			// 
			// PageUp
			// 
			this.PageUp.Interval = 500;
			this.PageUp.Tick += new System.EventHandler(this.PageUp_Tick);
			// 
			// PageDown
			// 
			this.PageDown.Interval = 500;
			this.PageDown.Tick += new System.EventHandler(this.PageDown_Tick);
			// 
			// IMScrollBar
			// 
			this.Name = "IMScrollBar";
			this.Size = new System.Drawing.Size(16, 330);
		}
		#endregion

		public int LargeChange
		{
			get { return this.P_LargeChange; }
			set { this.P_LargeChange = value; }
		}
		public int Maximum
		{
			get { return this.P_Maximum; }
			set
			{
				this.P_Maximum = value;
				this.setValue(this.P_Value);
			}
		}
		public int Minimum
		{
			get { return this.P_Minimum; }
			set
			{
				this.P_Minimum = value;
				this.setValue(this.P_Value);
			}
		}
		public int SmallChange
		{
			get { return this.P_SmallChange; }
			set { this.P_SmallChange = value; }
		}
		/// <summary>
		/// Kept within Minimum..Maximum. Setting it moves the thumb but does not scroll the tree.
		/// </summary>
		public int Value
		{
			get { return this.P_Value; }
			set { this.setValue(value); }
		}
		public IMScrollBar.OrientationMode Orientation
		{
			get { return this.P_Orientation; }
			set { this.P_Orientation = value; }
		}

		/// <summary>
		/// The tree passes its wheel turns on: one SmallChange up or down per turn.
		/// </summary>
		public void mouseWheel(MouseEventArgs e)
		{
			try
			{
				if(e.Delta > 0)
					this.moveBy(-this.P_SmallChange);
				else
					this.moveBy(this.P_SmallChange);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("mouseWheel: " + exp.ToString());
			}
		}

		private bool canScroll()
		{
			return this.P_Maximum > this.P_Minimum;
		}

		private void setValue(int newValue)
		{
			if(newValue > this.P_Maximum)
				newValue = this.P_Maximum;
			if(newValue < this.P_Minimum)
				newValue = this.P_Minimum;
			this.P_Value = newValue;
			this.placeParts();
			this.Invalidate();
		}

		/// <summary>
		/// Moves Value by step and, when it changed, scrolls the tree to it.
		/// </summary>
		private void moveBy(int step)
		{
			if(!this.canScroll())
				return;
			int oldValue = this.P_Value;
			this.setValue(this.P_Value + step);
			if(this.P_Value != oldValue && this.form1 != null)
				this.form1.scrolling(this.P_Value);
		}

		private void setInfo(int index, int x, int y, int w, int h)
		{
			this.Info[index].X = x;
			this.Info[index].Y = y;
			this.Info[index].W = w;
			this.Info[index].H = h;
			this.Info[index].X2 = x + w;
			this.Info[index].Y2 = y + h;
		}

		private int trackLength()
		{
			return Math.Max(0, this.Height - 2 * (ArrowHeight + 1));
		}

		private int thumbHeight()
		{
			if(!this.canScroll())
				return 0;
			return Math.Min(ThumbHeight, this.trackLength());
		}

		/// <summary>
		/// Places the arrows, the thumb for the current Value and the two shafts around it.
		/// </summary>
		private void placeParts()
		{
			int top = ArrowHeight + 1;
			int thumbH = this.thumbHeight();
			int thumbY = top;
			if(this.canScroll())
				thumbY = top + (int)Math.Round((double)(this.P_Value - this.P_Minimum) * (this.trackLength() - thumbH) / (this.P_Maximum - this.P_Minimum));
			this.setInfo(5, 0, 0, this.Width, ArrowHeight);
			this.setInfo(4, 0, this.Height - ArrowHeight, this.Width, ArrowHeight);
			this.setInfo(1, 0, thumbY, this.Width, thumbH);
			this.setInfo(2, 0, top, this.Width, thumbY - top);
			this.setInfo(3, 0, thumbY + thumbH, this.Width, top + this.trackLength() - thumbY - thumbH);
		}

		/// <summary>
		/// The part under p: 1 thumb, 2 shaft above, 3 shaft below, 4 arrow down, 5 arrow up, 0
		/// none.
		/// </summary>
		private int CursorPOS(Point p)
		{
			for(int i=1; i<this.Info.Length; i++)
			{
				if(this.Info[i].H > 0 && p.X >= this.Info[i].X && p.X < this.Info[i].X2 
					&& p.Y >= this.Info[i].Y && p.Y < this.Info[i].Y2)
					return i;
			}
			return 0;
		}

		/// <summary>
		/// Follows the pointer while the thumb is dragged: the thumb moves as far as the pointer
		/// did since the press, and Value is read back from the thumb's place on the track.
		/// </summary>
		private void ThumbMover(int y)
		{
			int range = this.trackLength() - this.Info[1].H;
			if(range <= 0)
				return;
			int thumbY = y - this.MeterY - (ArrowHeight + 1);
			if(thumbY < 0)
				thumbY = 0;
			if(thumbY > range)
				thumbY = range;
			int newValue = this.P_Minimum + (int)Math.Round((double)thumbY * (this.P_Maximum - this.P_Minimum) / range);
			this.moveBy(newValue - this.P_Value);
		}

		private void stopPaging()
		{
			this.ShaftMovingUp = false;
			this.ShaftMovingDown = false;
			this.PageUp.Enabled = false;
			this.PageUp.Interval = 500;
			this.PageDown.Enabled = false;
			this.PageDown.Interval = 500;
		}

		/// <summary>
		/// The shaft above and the up arrow repeat here while held: the first tick comes after
		/// 500 ms, later ones every 50 ms.
		/// </summary>
		private void PageUp_Tick(object sender, System.EventArgs e)
		{
			if(this.ShaftMovingUp)
				this.moveBy(-this.P_LargeChange);
			else
				this.moveBy(-this.P_SmallChange);
			this.PageUp.Interval = 50;
		}
		private void PageDown_Tick(object sender, System.EventArgs e)
		{
			if(this.ShaftMovingDown)
				this.moveBy(this.P_LargeChange);
			else
				this.moveBy(this.P_SmallChange);
			this.PageDown.Interval = 50;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			try
			{
				base.OnMouseDown(e);
				if(e.Button != MouseButtons.Left || !this.canScroll())
					return;
				this.CurrentMouseMove = this.CursorPOS(new Point(e.X, e.Y));
				switch(this.CurrentMouseMove)
				{
					case 1:
						this.ThumbMoving = true;
						// The pointer's distance from the thumb's top is kept while dragging.
						this.MeterY = e.Y - this.Info[1].Y;
						break;
					case 2:
						this.ShaftMovingUp = true;
						this.moveBy(-this.P_LargeChange);
						this.PageUp.Enabled = true;
						break;
					case 3:
						this.ShaftMovingDown = true;
						this.moveBy(this.P_LargeChange);
						this.PageDown.Enabled = true;
						break;
					case 4:
						this.moveBy(this.P_SmallChange);
						this.PageDown.Enabled = true;
						break;
					case 5:
						this.moveBy(-this.P_SmallChange);
						this.PageUp.Enabled = true;
						break;
				}
				this.Invalidate();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("IMScrollBar.OnMouseDown: " + exp.ToString());
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			try
			{
				base.OnMouseMove(e);
				if(this.ThumbMoving)
					this.ThumbMover(e.Y);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("IMScrollBar.OnMouseMove: " + exp.ToString());
			}
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.ThumbMoving = false;
			this.CurrentMouseMove = 0;
			this.stopPaging();
			this.Invalidate();
		}
		protected override void OnMouseLeave(System.EventArgs e)
		{
			base.OnMouseLeave(e);
			if(this.ThumbMoving)
				return;
			this.CurrentMouseMove = 0;
			this.stopPaging();
			this.Invalidate();
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			this.mouseWheel(e);
		}
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			this.placeParts();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				Graphics g = e.Graphics;
				g.FillRectangle(SystemBrushes.ControlLight, this.ClientRectangle);
				ControlPaint.DrawScrollButton(g, new Rectangle(this.Info[5].X, this.Info[5].Y, this.Info[5].W, this.Info[5].H),
					ScrollButton.Up, this.CurrentMouseMove == 5 ? ButtonState.Pushed : ButtonState.Normal);
				ControlPaint.DrawScrollButton(g, new Rectangle(this.Info[4].X, this.Info[4].Y, this.Info[4].W, this.Info[4].H),
					ScrollButton.Down, this.CurrentMouseMove == 4 ? ButtonState.Pushed : ButtonState.Normal);
				if(this.Info[1].H > 0)
					ControlPaint.DrawButton(g, new Rectangle(this.Info[1].X, this.Info[1].Y, this.Info[1].W, this.Info[1].H),
						this.ThumbMoving ? ButtonState.Pushed : ButtonState.Normal);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("IMScrollBar.OnPaint: " + exp.ToString());
			}
		}
	}
}
