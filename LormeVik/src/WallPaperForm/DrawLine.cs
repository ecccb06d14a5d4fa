/*
 * A line tool with three ways of drawing. Draw strokes a straight line with the object's colour
 * and pen width. PaintBrush outlines a pen-wide circle at each pixel step between the two points,
 * using the steps from GetLinePoints. DrawXOR draws a one-pixel dotted preview through raw GDI in
 * XOR mode, so drawing the same preview again restores the pixels under it.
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

    public class DrawLine : DrawObject
    {
        private PenStyles penStyle;
        /// <summary>
        /// GDI constants passed to GetStockObject, SetROP2 and CreatePen in DrawXOR.
        /// </summary>
        private int NULL_BRUSH = 5;
        private int R2_XORPEN = 7;
        private int BLACK_PEN = 0;

        public DrawLine()
        {
            base.StartX = 0;
            base.StartY = 0;
            base.EndX = 1;
            base.EndY = 1;
            // Dotted style for the XOR preview; the PenStyles values match the GDI PS_ codes that
            // CreatePen takes.
            this.penStyle = PenStyles.PS_DOT;
            // Runs before the cursor loads and sets colour and pen width from the shared defaults.
            base.Initialize();
            try {
                System.IO.Stream cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.Line.cur");
                base.Cursor = new Cursor(cursorStream);
            }
            catch(Exception e) {
                Common.log(e.ToString());
                MessageBox.Show(e.ToString());
            }
        }

        public override void Draw(Graphics g)
        {
            Pen pen = new Pen(base.Color, (float) base.PenWidth);
            g.DrawLine(pen, base.StartX, base.StartY, base.EndX, base.EndY);
            pen.Dispose();
        }

        /// <summary>
        /// Like Draw, but uses the given end points and width in place of the stored ones; the
        /// colour still comes from the object.
        /// </summary>
        public void Draw(Graphics g, int ptStartX, int ptStartY, int ptEndX, int ptEndY, int drawPenWidth)
        {
            Pen pen = new Pen(base.Color, (float) drawPenWidth);
            g.DrawLine(pen, ptStartX, ptStartY, ptEndX, ptEndY);
            pen.Dispose();
        }

        public void PaintBrush(Graphics g)
        {
            Pen pen = new Pen(base.Color, (float)base.PenWidth);
            DrawCircleOverLine(g, pen, new Point(base.StartX, base.StartY), new Point(base.EndX, base.EndY));
            pen.Dispose();
        }
        private static void DrawCircleOverLine(Graphics g, Pen pen, Point a, Point b)
        {
            // Example with pen width 5: the diameter is 5 and the offset 2, so the point (10,10)
            // gets the box (8,8,5,5). All circles go into one path and are outlined with the same
            // pen, not filled.
            Point[] pts = GetLinePoints(a, b);
            int penDiameter = (int)pen.Width;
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
        /// Steps along the longer axis one pixel at a time and adds a step on the shorter axis each
        /// time the accumulated error reaches the longer length; both end points are included.
        /// Example, (0,0) to (4,2): (0,0),(1,1),(2,1),(3,2),(4,2). Equal points fall into the
        /// diagonal branch and give a single point.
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
        /// Win32 GDI functions called on the raw device context in DrawXOR.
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
            // While the HDC is held, the Graphics must not be used until ReleaseHdc below.
            IntPtr hdc = grp.GetHdc();
            IntPtr pn = CreatePen(this.penStyle, 1, BLACK_PEN);
            // In XOR mode a second identical draw erases the first, so the preview can be removed
            // without a repaint.
            SetROP2(hdc, R2_XORPEN);
            IntPtr oldPen = SelectObject(hdc, pn);
            IntPtr hBrushOld = SelectObject(hdc, GetStockObject(NULL_BRUSH));
            MoveToEx(hdc, base.StartX, base.StartY, IntPtr.Zero);
            LineTo(hdc, base.EndX, base.EndY);
            // The original brush and pen are selected back before DeleteObject, because a GDI
            // object still selected into a DC should not be deleted.
            SelectObject(hdc, hBrushOld);
            SelectObject(hdc, oldPen);
            DeleteObject(pn);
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
