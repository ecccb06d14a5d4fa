/*
 * Selection rectangle for the wallpaper editor. StartX/StartY and EndX/EndY come from the
 * DrawObject base and may be stored in either order while the user drags. Most methods therefore
 * work on the min/max corners, and some rewrite Start to the top-left corner. Eight resize handles
 * are numbered clockwise from 1 at the top-left to 8 at the left midpoint. HitTest maps a point to
 * a handle number, to 0 inside the rectangle or to -1 outside it, and GetHandleCursor maps the
 * same numbers to cursors. UpdateTracker keeps a fixed aspect ratio while one of the corner
 * handles is dragged. NormalizeSelection clamps the rectangle to 0..MaxDrawWidth/MaxDrawHeight.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.WallPaperForm {

	public partial class DrawSelectionRect: DrawObject {

		/// <summary>
		/// Scratch point reused by Draw and DrawTracker to hold the top-left corner.
		/// </summary>
		private System.Drawing.Point ptTemp;
		private System.Windows.Forms.Cursor cursorForMoveDown;
		private System.Windows.Forms.Cursor cursorForMove;

		public DrawSelectionRect(int startX,int startY,int endX,int endY):this(){
			this.StartX=startX;
			this.StartY=startY;
			this.EndX=endX;
			this.EndY=endY;
		}

		/// <summary>
		/// Only this constructor sets the clamping limits that NormalizeSelection uses.
		/// </summary>
		public DrawSelectionRect(int startX, int startY, int endX, int endY, int maxWidth, int maxHeight)
			: this(startX, startY, endX, endY){

			this.MaxDrawWidth = maxWidth;
			this.MaxDrawHeight = maxHeight;
		}

		public System.Windows.Forms.Cursor CursorForMoveDown{
			get {
				return this.cursorForMoveDown;
			}
			set	{
				this.cursorForMoveDown=value;
			}
		}

		public System.Windows.Forms.Cursor CursorForMove{
			get {
				return this.cursorForMove;
			}
			set	{
				this.cursorForMove=value;
			}
		}
		
		/// <summary>
		/// Compares directly against Start and End, so it gives true only when Start is already the
		/// top-left corner; a reversed rectangle always gives false. All four edges count as
		/// inside.
		/// </summary>
		public bool isMouseInside(MouseEventArgs e)
		{	if (StartX<=e.X && 
					e.X<=EndX && StartY<=e.Y &&
					e.Y<=EndY) {
				return true;
			}
			else{
				return false;
			}
		}
		
		public override void Draw(System.Drawing.Graphics grp)
		{
			// Picks the smaller coordinate on each axis so that a rectangle dragged up or left
			// still draws with a positive width and height.
			if (StartX<EndX) { ptTemp.X = StartX; }
			else { ptTemp.X = EndX; }

			if (StartY<EndY) { ptTemp.Y = StartY; }
			else { ptTemp.Y = EndY; }

			grp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			ControlPaint.DrawFocusRectangle(grp,
				new Rectangle(ptTemp.X, ptTemp.Y,
				Math.Abs(EndX - StartX), Math.Abs(EndY - StartY))
				, Color.White, Color.Black);
		}
		
		/// <summary>
		/// Draws from Start at the given size, then moves End to match it. DrawXOR does the same
		/// with the two colours swapped.
		/// </summary>
		public void Draw(System.Drawing.Graphics grp, int width, int height)
		{
			ControlPaint.DrawFocusRectangle(grp,
				new Rectangle(StartX, StartY, width, height)
				, Color.Transparent, Color.Black);

			EndX = StartX + width;
			EndY = StartY + height;
		}

		/// <summary>
		/// Draws from the top-left corner at the given size, rewrites Start to that corner and End
		/// to Start plus size, and then draws the handles from the updated coordinates.
		/// </summary>
		public void DrawTracker(System.Drawing.Graphics grp, int width, int height)
		{
			if (StartX < EndX) { ptTemp.X = StartX; }
			else { ptTemp.X = EndX; }

			if (StartY < EndY) { ptTemp.Y = StartY; }
			else { ptTemp.Y = EndY; }

			Brush brush = new SolidBrush(Color.Black);

			ControlPaint.DrawFocusRectangle(grp,
				new Rectangle(ptTemp.X, ptTemp.Y, width, height)
				, Color.Transparent, Color.Black);

			this.StartX = ptTemp.X;
			this.StartY = ptTemp.Y;
			this.EndX = StartX + width;
			this.EndY = StartY + height;

			for (int i = 1; i <= HandleCount; i++)
			{
				grp.FillRectangle(brush, GetHandleRectangle(i));
			}
			brush.Dispose();
		}
		
		public void DrawTracker(System.Drawing.Graphics grp)
		{
			Point ptStart=new Point(0,0);
			Point ptEnd=new Point(0,0);

			
			// When the two coordinates are equal, End is pushed out by one pixel. This change to
			// the stored state remains after drawing.
			if (StartX<EndX) 
            {
				ptStart.X = StartX;
                ptEnd.X = EndX;
			}
            else if(StartX>EndX)
            { 
				ptStart.X = EndX;
                ptEnd.X = StartX;
            }
            else if (StartX == EndX)
            {
                //在拉框的时候会出现StartX==EndX
                //防止出现ControlPaint.DrawFocusRectangle参数出错 receive System.ArgumentException:can't construct rectangle
                ptStart.X = StartX;
                EndX = StartX + 1;
                ptEnd.X = EndX;
            }
            if (StartY<EndY) 
            {
				ptStart.Y = StartY;
                ptEnd.Y = EndY;
            }
            else if(StartY>EndY)
            {
				ptStart.Y = EndY;
                ptEnd.Y = StartY;
            }
            else if (StartY == EndY)
            {
                ptStart.Y = StartY;
                EndY = StartY + 1;
                ptEnd.Y = EndY;
            }
			ControlPaint.DrawFocusRectangle(grp,
				new Rectangle(ptStart.X, ptStart.Y
				, Math.Abs(EndX - StartX), Math.Abs(EndY - StartY))
				, Color.Transparent, Color.Black);

			Brush brush=new SolidBrush(Color.Black);
			for (int i = 1; i <= this.HandleCount; i++) {
				grp.FillRectangle(brush,GetHandleRectangle(i));
			}
			brush.Dispose();
		}

		/// <summary>
		/// Draws the same frame as DrawTracker(grp), including the one-pixel widening of a
		/// zero-size side.
		/// </summary>
		public void DrawTracker(System.Drawing.Graphics grp, float fixedRatio)
		{
			Point ptStart = new Point(0, 0);
			Point ptEnd = new Point(0, 0);


			if (StartX < EndX)
			{
				ptStart.X = StartX;
				ptEnd.X = EndX;
			}
			else if (StartX > EndX)
			{
				ptStart.X = EndX;
				ptEnd.X = StartX;
			}
			else if (StartX == EndX)
			{
				//在拉框的时候会出现StartX==EndX
				//防止出现ControlPaint.DrawFocusRectangle参数出错 receive System.ArgumentException:can't construct rectangle
                ptStart.X = StartX;
                EndX = StartX + 1;
                ptEnd.X = EndX;
			}
			if (StartY < EndY)
			{
				ptStart.Y = StartY;
				ptEnd.Y = EndY;
			}
			else if (StartY > EndY)
			{
				ptStart.Y = EndY;
				ptEnd.Y = StartY;
			}
			else if (StartY == EndY)
			{
				ptStart.Y = StartY;
				EndY = StartY + 1;
				ptEnd.Y = EndY;
			}
			ControlPaint.DrawFocusRectangle(grp,
				new Rectangle(ptStart.X, ptStart.Y
				, Math.Abs(EndX - StartX), Math.Abs(EndY - StartY))
				, Color.Transparent, Color.Black);

			Brush brush = new SolidBrush(Color.Black);

			// With a positive ratio, only the odd handles 1, 3, 5 and 7 (the corners) are drawn,
			// which matches the corners UpdateTracker handles.
			if (fixedRatio > 0)
			{
				for (int i = 1; i <= this.HandleCount; i += 2)
				{
					grp.FillRectangle(brush, GetHandleRectangle(i));
				}
			}
			else
			{
                for (int i = 1; i <= this.HandleCount; i++)
                {
                    grp.FillRectangle(brush, GetHandleRectangle(i));
                }
            }
			brush.Dispose();
		}

		/// <summary>
		/// Trims the dragged rectangle to aspectRatio (width over height) and keeps the corner
		/// opposite handleNumber fixed. For example, with Start (0,0), End (100,40) and ratio 1.5,
		/// the current ratio 2.5 is wider, so w becomes ceil(40*1.5)=60; with handle 5, EndX
		/// becomes 60. Handle numbers other than 1, 3, 5 and 7 change nothing.
		/// </summary>
		public void UpdateTracker(decimal aspectRatio, int handleNumber)
		{
			int w = this.EndX - this.StartX;
			int h = this.EndY - this.StartY;

			decimal rWidth;

			if (Math.Abs(w) > 0 && Math.Abs(h) > 0)
			{
				rWidth = (decimal)w / (decimal)h;
			}
			else
			{
				// A zero-width or zero-height rectangle takes the target ratio, so neither branch
				// below changes it.
				rWidth = aspectRatio;
			}

			if (Math.Abs(rWidth) > Math.Abs(aspectRatio))
			{
				w = (int)Math.Ceiling((double)((decimal)h * aspectRatio));
			}
			else if (Math.Abs(rWidth) < Math.Abs(aspectRatio))
			{
				h = (int)Math.Ceiling((double)((decimal)w / aspectRatio));
			}

			switch (handleNumber)
			{
				case 1:
					this.StartX = this.EndX - w;
					this.StartY = this.EndY - h;
					break;

				case 3:
					this.EndX = this.StartX + w;
					this.StartY = this.EndY - h;
					break;

				case 5:
					this.EndX = this.StartX + w;
					this.EndY = this.StartY + h;
					break;

				case 7:
          this.StartX = this.EndX - w;
          this.EndY = this.StartY + h;
          break;

				default:
					return;
			}
		}
		
		/// <summary>
		/// Each handle is a 7x7 square centred on its point, reaching 3 pixels to each side.
		/// </summary>
		public virtual System.Drawing.Rectangle GetHandleRectangle(int handleNumber)
		{
			Point point=GetHandle(handleNumber);
			return new Rectangle(point.X-3,point.Y-3,7,7);
		}
		
		/// <summary>
		/// Number 0 (inside the rectangle, as HitTest returns it) gives the move cursor; any number
		/// outside 0..8 gives the default cursor.
		/// </summary>
		public override System.Windows.Forms.Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber) {
				case 0:
					return cursorForMove;
				case 1:
					return Cursors.SizeNWSE;
				case 2:
					return Cursors.SizeNS;
				case 3:
					return Cursors.SizeNESW;
				case 4:
					return Cursors.SizeWE;
				case 5:
					return	Cursors.SizeNWSE;
				case 6:
					return Cursors.SizeNS;
				case 7:
					return Cursors.SizeNESW;
				case 8:
					return Cursors.SizeWE;
				default:
					return System.Windows.Forms.Cursors.Default;
			}
		}
		
		/// <summary>
		/// Swaps coordinates where needed so that Start becomes the top-left corner and End the
		/// bottom-right.
		/// </summary>
		public void ResetRectange()
		{
			Point ptStart = new Point(0, 0);
			Point ptEnd = new Point(0, 0);
			
			if (StartX<EndX) {
				ptStart.X =StartX;
				ptEnd.X = EndX;
			}
			else{
				ptStart.X = EndX;
				ptEnd.X =StartX;
			}
			
			if (StartY<EndY) {
				ptStart.Y =StartY;
				ptEnd.Y = EndY;
			}
			else{
				ptStart.Y = EndY;
				ptEnd.Y =StartY;
			}
			
			this.StartX = ptStart.X;
			this.StartY=ptStart.Y;
			this.EndX=ptEnd.X;
			this.EndY=ptEnd.Y;
		}

    public int HandleCount
    {
      get
      {
        return 8;
      }
    }

		/// <summary>
		/// Returns the point of a handle on the normalised rectangle. Midpoints use integer
		/// division: for a rectangle at (10,20) with size 50x30, handle 4 is at (60,35). A number
		/// outside 1..8 falls back to the top-left corner.
		/// </summary>
		public Point GetHandle(int handleNumber)
		{
            int x, y, xCenter, yCenter;
            Point ptStart = new Point(0, 0);
            Point ptEnd = new Point(0, 0);
            if (StartX < EndX)
            {
                ptStart.X = StartX;
                ptEnd.X = EndX;
            }
            else
            {
                ptStart.X = EndX;
                ptEnd.X = StartX;
            }
            if (StartY < EndY)
            {
                ptStart.Y = StartY;
                ptEnd.Y = EndY;
            }
            else
            {
                ptStart.Y = EndY;
                ptEnd.Y = StartY;
            }

            Rectangle rc = new Rectangle(ptStart.X, ptStart.Y
                   , Math.Abs(EndX - StartX), Math.Abs(EndY - StartY));

            xCenter = rc.X + rc.Width / 2;
            yCenter = rc.Y + rc.Height / 2;
            x = rc.X;
            y = rc.Y;

            switch (handleNumber)
            {
                case 1:
                    x = rc.X;
                    y = rc.Y;
                    break;
                case 2:
                    x = xCenter;
                    y = rc.Y;
                    break;
                case 3:
                    x = rc.Right;
                    y = rc.Y;
                    break;
                case 4:
                    x = rc.Right;
                    y = yCenter;
                    break;
                case 5:
                    x = rc.Right;
                    y = rc.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = rc.Bottom;
                    break;
                case 7:
                    x = rc.X;
                    y = rc.Bottom;
                    break;
                case 8:
                    x = rc.X;
                    y = yCenter;
                    break;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Normalises first, so that only StartX/StartY can be below zero and only EndX/EndY can
        /// pass the limits.
        /// </summary>
        public void NormalizeSelection()
        {
            ResetRectange();
            if (StartX < 0)
                StartX = 0;
            if (EndX > MaxDrawWidth)
                EndX = MaxDrawWidth;
            if (StartY < 0)
                StartY = 0;
            if (EndY > MaxDrawHeight)
                EndY = MaxDrawHeight;
        }

		// HitTest: return 0 - no handle hit
		//					  -1 - mouse down does not hit this object
		public int HitTest(Point point)
		{
			// Handles are tested before the body and in ascending order. A point on a handle
			// inside the rectangle therefore returns that handle, and where handles overlap on a
			// tiny rectangle, the lower number wins.
			for (int i = 1; i <= HandleCount; i++)
			{
				if (this.GetHandleRectangle(i).Contains(point))
				{
					return i;
				}
			}
			if (this.PointInObject(point))
				return 0;
			return -1;
		}

		// if point inside, hit test return 0
		protected bool PointInObject(Point point)
		{
			Point ptStart=new Point(0,0);
			Point ptEnd=new Point(0,0);
			if (StartX<EndX) {
				ptStart.X =StartX;
				ptEnd.X = EndX;
			}
			else{
				ptStart.X = EndX;
				ptEnd.X =StartX;
			}
			if (StartY<EndY) {
				ptStart.Y =StartY;
				ptEnd.Y = EndY;
			}
			else{
				ptStart.Y = EndY;
				ptEnd.Y =StartY;
			}
			// Rectangle.Contains excludes the right and bottom edges, unlike isMouseInside.
			Rectangle rc=new Rectangle(ptStart.X,ptStart.Y,ptEnd.X - ptStart.X,ptEnd.Y - ptStart.Y);
			return rc.Contains(point);
		}
		
		public void DrawXOR(System.Drawing.Graphics grp, int width, int height)
		{
			ControlPaint.DrawFocusRectangle(grp,
				new Rectangle(StartX, StartY, width, height)
                , Color.Black, Color.Transparent);

			this.EndX = StartX + width;
			this.EndY = StartY + height;
		}
  }
}
