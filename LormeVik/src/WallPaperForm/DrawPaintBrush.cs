/*
 * A brush and eraser tool that loads a brush cursor and an eraser cursor. Draw strokes straight
 * segments, PaintBrush outlines pen-wide circles along a segment at the integer pixel steps from
 * GetLinePoints, and DrawXOR shows a dotted XOR preview. Its drawing code matches DrawLine's, but
 * Initialize runs after the cursors are loaded.
 */
namespace LormeVik.WallPaperForm
{
    using LormeVik.Library;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class DrawPaintBrush : DrawObject
    {
        private PenStyles penStyle;
        /// <summary>
        /// Cursor for erasing, loaded together with the brush cursor; it stays null if loading
        /// fails.
        /// </summary>
        private Cursor cursorForEraser;
        private int NULL_BRUSH = 5;
        private int R2_XORPEN = 7;
        private int BLACK_PEN = 0;

        public DrawPaintBrush()
        {
            base.StartX = 0;
            base.StartY = 0;
            base.EndX = 1;
            base.EndY = 1;
            this.penStyle = PenStyles.PS_DOT;
            try {
                System.IO.Stream cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.Brush.cur");
                base.Cursor = new Cursor(cursorStream);

                // Both cursors share one try block, so if the brush cursor fails, the eraser
                // cursor is not loaded either.
                cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.EraserToolCursor.cur");
                this.CursorForEraser = new Cursor(cursorStream);
            }
            catch(Exception e) {
                Common.log(e.ToString());
                MessageBox.Show(e.ToString());
            }
            // Runs after the try/catch, so colour and pen width come from the shared defaults even
            // when a cursor fails to load.
            base.Initialize();
        }

        public Cursor CursorForEraser
        {
            get {
                return this.cursorForEraser;
            }
            set {
                this.cursorForEraser = value;
            }
        }

        public override void Draw(Graphics g)
        {
            Pen pen = new Pen(base.Color, (float) base.PenWidth);
            // Strokes one straight segment between the stored points with the stored colour and
            // width.
            g.DrawLine(pen, base.StartX, base.StartY, base.EndX, base.EndY);
            pen.Dispose();
        }

        /// <summary>
        /// Uses the given points and width in place of the stored ones; the colour still comes from
        /// the object.
        /// </summary>
        public void Draw(Graphics g, int ptStartX, int ptStartY, int ptEndX, int ptEndY, int drawPenWidth)
        {
            Pen pen = new Pen(base.Color, (float) drawPenWidth);
            g.DrawLine(pen, ptStartX, ptStartY, ptEndX, ptEndY);
            pen.Dispose();
        }

        /// <summary>
        /// Draws a circle outline of PenWidth diameter at each pixel of the segment; all circles
        /// are added to one path and drawn in a single DrawPath call.
        /// </summary>
        public void PaintBrush(Graphics g)
        {
            Pen pen = new Pen(base.Color, (float)base.PenWidth);
            DrawCircleOverLine(g, pen, new Point(base.StartX, base.StartY), new Point(base.EndX, base.EndY));
            pen.Dispose();
        }
        private static void DrawCircleOverLine(Graphics g, Pen pen, Point a, Point b)
        {
            Point[] pts = GetLinePoints(a, b);
            int penDiameter = (int)pen.Width;

            // Half the width, truncated, centres each circle on its point: width 4 gives offset 2
            // and boxes from -2 to +2 around the point.
            int co_offset = (int)(pen.Width / 2.0f);

            Rectangle rect = new Rectangle(-co_offset, -co_offset, //centred
                            penDiameter, penDiameter);

            GraphicsPath path = new GraphicsPath();

            foreach (Point pt in pts)
            {
                Rectangle r = new Rectangle(
                                         new Point(rect.X + pt.X, rect.Y + pt.Y),
                                         rect.Size);

                path.AddEllipse(r);             
            }

            g.DrawPath(pen, path);
        }
        
        /// <summary>
        /// Steep example, (0,0) to (1,3): y is the longer axis and the error reaches 3 on the third
        /// step, giving (0,0),(0,1),(1,2),(1,3). The result always has one more point than the
        /// larger of the absolute x and y differences.
        /// </summary>
        public static Point[] GetLinePoints(Point first, Point second)
        {           
            ArrayList pixels = new ArrayList(); 
            int x1 = first.X;
            int y1 = first.Y;
            int x2 = second.X;
            int y2 = second.Y;
            int x = x2 - x1; 
            int y = y2 - y1;
            int ax = Math.Abs(x ) ; 
            int ay = Math.Abs ( y ) ; 
            int px = x1; 
            int py = y1;

            int dx = Math.Sign ( x ) ; 
            int dy = Math.Sign ( y ) ; 

            int d1 = 0; 
            int d2 = 0;

            if (ax > ay)
            {
                for ( int i = 0; i <= ax; i++ )
                {
                    d2 += ay; 
                    if (d2 >= ax) 
                    {
                        d2 -= ax; 
                        py += dy; 
                    }
                    pixels.Add(new Point(px, py)); 
                    px += dx;
                 }
            } 
            else if (ax == ay) 
            {
                for ( int i = 0; i <= ax; i++)
                {
                    pixels.Add(new Point(px, py));
                    px += dx;
                    py += dy;
                }
            }
            else
            {
                for (int i = 0; i <= ay; i++) 
                {
                    d1 += ax; 
                    if ( d1 >= ay ) 
                    {
                        d1 -= ay; 
                        px += dx; 
                    }
                   pixels.Add(new Point(px, py)); 
                    py += dy; 
                }
            }
           return (Point[])pixels.ToArray(typeof(Point));
        }

        /// <summary>
        /// Raw GDI calls used for the XOR preview.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern int SetROP2(IntPtr hdc, int enDrawMode);

        [DllImport("gdi32.dll")]
        private static extern IntPtr CreatePen(PenStyles enPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

        [DllImport("gdi32.dll")]
        private static extern void Rectangle(IntPtr hdc, int X1, int Y1, int X2, int Y2);

        [DllImport("gdi32.dll")]
        private static extern IntPtr GetStockObject(int brStyle);

        [DllImport("gdi32.dll")]
        private static extern bool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        private static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);


        public override void DrawXOR(Graphics grp)
        {
            grp.SmoothingMode = SmoothingMode.AntiAlias;
            Pen pen = new Pen(base.Color, (float) base.PenWidth);
            IntPtr hdc = grp.GetHdc();
            // The preview pen is one pixel wide and uses penStyle, whatever PenWidth is.
            IntPtr pn = CreatePen(this.penStyle, 1, BLACK_PEN);
            // With XOR, drawing the preview a second time at the same coordinates removes it.
            SetROP2(hdc, R2_XORPEN);
            IntPtr oldPen = SelectObject(hdc, pn);
            IntPtr hBrushOld = SelectObject(hdc, GetStockObject(NULL_BRUSH));
            MoveToEx(hdc, base.StartX, base.StartY, IntPtr.Zero);
            LineTo(hdc, base.EndX, base.EndY);
            SelectObject(hdc, hBrushOld);
            SelectObject(hdc, oldPen);
            DeleteObject(pn);
            // ReleaseHdc comes after the GDI objects are restored and deleted, and before the
            // Graphics is used again.
            grp.ReleaseHdc(hdc);
            pen.Dispose();
        }

        public enum PenStyles
        {
            PS_SOLID = 0,
            PS_DASH = 1,
            PS_DOT = 2,
            PS_DASHDOT = 3,
            PS_DASHDOTDOT = 4
        }
    }
}
