/*
 * Fills an ellipse in the object's colour, inside the box given by either the inherited start and
 * end points or explicit coordinates, and loads its own tool cursor.
 */
namespace LormeVik.WallPaperForm
{
    using LormeVik.Library;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class DrawEllipse : DrawObject
    {
        private Brush brush;

        public DrawEllipse()
        {
            base.StartX = 0;
            base.StartY = 0;
            base.EndX = 1;
            base.EndY = 1;
            // Takes the shared default colour and pen width. A cursor that fails to load is logged
            // and shown in a message box, and construction still finishes with no Cursor set.
            base.Initialize();
            try {
                System.IO.Stream cursorStream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.WallPaperPanel.Ellipse.cur");
                base.Cursor = new Cursor(cursorStream);
            }
            catch(Exception e) {
                Common.log(e.ToString());
                MessageBox.Show(e.ToString());
            }
        }

        public override void Draw(Graphics g)
        {
            this.brush = new SolidBrush(base.Color);
            // Width and height are End minus Start, so the end point must lie right of and below
            // the start; no corners are swapped here.
            g.FillEllipse(this.brush, base.StartX, base.StartY, base.EndX - base.StartX, base.EndY - base.StartY);
            this.brush.Dispose();
        }

        public void Draw(Graphics g, int ptStartX, int ptStartY, int ptEndX, int ptEndY)
        {
            this.brush = new SolidBrush(base.Color);
            g.FillEllipse(this.brush, ptStartX, ptStartY, (int) (ptEndX - ptStartX), (int) (ptEndY - ptStartY));
            this.brush.Dispose();
        }
    }
}
