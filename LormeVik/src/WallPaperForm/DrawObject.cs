/*
 * Base class for the drawing tools. Each object holds a start point, an end point, a colour, a pen
 * width, size bounds and a cursor, and subclasses override Draw and DrawXOR, whose base versions
 * draw nothing. Subclass constructors call Initialize to copy the shared last-used colour and pen
 * width, which start as Black and 1.
 */
namespace LormeVik.WallPaperForm
{
    using System.Drawing;
    using System.Windows.Forms;

    public abstract class DrawObject
    {
        private int startX;
        private int startY;
        private int endX;
        private int endY;
        private Color color;
        private int penWidth;
        private int maxDrawWidth;
        private int maxDrawHeight;
        /// <summary>
        /// Shared by all instances and read by Initialize, so every object initialised through it
        /// starts with the same colour and width.
        /// </summary>
        private static Color lastUsedColor = Color.Black;
        private static int lastUsedPenWidth = 1;
        private Cursor cursor;

        protected DrawObject()
        {
        }

        public virtual void Draw(Graphics g)
        {
        }

        public virtual void DrawXOR(Graphics g)
        {
        }

        /// <summary>
        /// Returns the default cursor for any handle number unless a subclass overrides it.
        /// </summary>
        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            return Cursors.Default;
        }

        /// <summary>
        /// Overwrites colour and pen width, so it must run before either is set on purpose.
        /// </summary>
        protected void Initialize()
        {
            this.color = lastUsedColor;
            this.penWidth = lastUsedPenWidth;
        }

        public Cursor Cursor
        {
            get {
                return this.cursor;
            }
            set {
                this.cursor = value;
            }
        }

        public int StartX
        {
            get {
                return this.startX;
            }
            set {
                this.startX = value;
            }
        }

        public int StartY
        {
            get {
                return this.startY;
            }
            set {
                this.startY = value;
            }
        }

        public int EndX
        {
            get {
                return this.endX;
            }
            set {
                this.endX = value;
            }
        }

        public int EndY
        {
            get {
                return this.endY;
            }
            set {
                this.endY = value;
            }
        }

        /// <summary>
        /// MaxDrawWidth and MaxDrawHeight are only stored; nothing in this class checks the points
        /// against them.
        /// </summary>
        public int MaxDrawWidth
        {
            get {
                return this.maxDrawWidth;
            }
            set {
                this.maxDrawWidth = value;
            }
        }

        public int MaxDrawHeight
        {
            get {
                return this.maxDrawHeight;
            }
            set {
                this.maxDrawHeight = value;
            }
        }

        public Color Color
        {
            get {
                return this.color;
            }
            set {
                this.color = value;
            }
        }

        public int PenWidth
        {
            get {
                return this.penWidth;
            }
            set {
                this.penWidth = value;
            }
        }
    }
}
