/*
 * Draws rectangles from the inherited start and end points in any drag direction. Draw fills,
 * DrawRectangle outlines with the pen width, and the overload fills from explicit coordinates and
 * also writes the rectangle to the console. Each method first puts the top-left corner into
 * ptTemp.
 */
namespace LormeVik.WallPaperForm
{
    using System;
    using System.Drawing;

    public class DrawRect : DrawObject
    {
        /// <summary>
        /// Top-left corner from the last call; a scratch value that every method overwrites.
        /// </summary>
        private Point ptTemp;
        private Brush brush;

        public override void Draw(Graphics g)
        {
            this.brush = new SolidBrush(base.Color);
            // The smaller coordinate becomes the corner and the absolute difference becomes the
            // size. Example: start (50,40) and end (10,60) give corner (10,40) and a 40×20
            // rectangle. Equal coordinates give a size of 0.
            if (base.StartX < base.EndX)
            {
                this.ptTemp.X = base.StartX;
            }
            else
            {
                this.ptTemp.X = base.EndX;
            }
            if (base.StartY < base.EndY)
            {
                this.ptTemp.Y = base.StartY;
            }
            else
            {
                this.ptTemp.Y = base.EndY;
            }
            g.FillRectangle(this.brush, new Rectangle(this.ptTemp.X, this.ptTemp.Y, Math.Abs(base.EndX - base.StartX), Math.Abs(base.EndY - base.StartY)));
            this.brush.Dispose();
        }

        public void DrawRectangle(Graphics g)
        {
            this.brush = new SolidBrush(base.Color);
            Pen pen = new Pen(base.Color, (float)base.PenWidth);
            if (base.StartX < base.EndX) {
                this.ptTemp.X = base.StartX;
            }
            else {
                this.ptTemp.X = base.EndX;
            }
            if (base.StartY < base.EndY) {
                this.ptTemp.Y = base.StartY;
            }
            else {
                this.ptTemp.Y = base.EndY;
            }
            // Outline only, drawn with PenWidth in the same colour as the fills.
            g.DrawRectangle(pen, new Rectangle(this.ptTemp.X, this.ptTemp.Y, Math.Abs(base.EndX - base.StartX), Math.Abs(base.EndY - base.StartY)));
            this.brush.Dispose();
            pen.Dispose();
        }

        public void Draw(Graphics g, int ptStartX, int ptStartY, int ptEndX, int ptEndY)
        {
            this.brush = new SolidBrush(base.Color);
            if (ptStartX < ptEndX)
            {
                this.ptTemp.X = ptStartX;
            }
            else
            {
                this.ptTemp.X = ptEndX;
            }
            if (ptStartY < ptEndY)
            {
                this.ptTemp.Y = ptStartY;
            }
            else
            {
                this.ptTemp.Y = ptEndY;
            }
            g.FillRectangle(this.brush, new Rectangle(this.ptTemp.X, this.ptTemp.Y, Math.Abs((int) (ptEndX - ptStartX)), Math.Abs((int) (ptEndY - ptStartY))));
            // Prints the corner and size as x,y,width,height.
            Console.WriteLine(this.ptTemp.X.ToString() + "," + this.ptTemp.Y.ToString() + "," + Math.Abs((int) (ptEndX - ptStartX)) + "," + Math.Abs((int) (ptEndY - ptStartY)));
            this.brush.Dispose();
        }
    }
}
