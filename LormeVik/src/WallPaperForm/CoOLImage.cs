/*
 * Holds the state of one image being edited: a bitmap with a width and height, drawing settings
 * such as colour depth, zoom, font and pen width, and phone and template details stored as plain
 * values. It derives from Entity, and replacing TheBitmap hands the previous bitmap to the
 * inherited AddHistory under the key "TheBitmap". ResetAllHistory calls the inherited undo and
 * redo resets and starts again with a blank bitmap. Apart from TheBitmap, every setter only stores
 * its value.
 */
namespace LormeVik.WallPaperForm
{
    using LormeVik.Library;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;

    [Serializable]
    public class CoOLImage : Entity
    {
        private int colorBit;
        private int width;
        private int height;
        private float zoomRatio;
        private float fontsize;
        private Font font;
        private FontStyle fontStyle;
        private int penWidth;
        private Bitmap theBitmap;
        private bool issupportMMS;
        private string mobileBrand;
        private string mobileModel;
        private string templateFile;
        private string templateTransparentColor;

        public CoOLImage(int intWidth, int intHeight, int intColorBit)
        {
            // Assigned through the field, not the property, so the starting bitmap is not passed
            // to AddHistory. Bitmap(width, height) uses the default 32bpp ARGB format; intColorBit
            // is only stored.
            this.theBitmap = new Bitmap(intWidth, intHeight);
            this.colorBit = intColorBit;
            this.width = intWidth;
            this.height = intHeight;
            this.zoomRatio = 1f;
            // The other settings keep their defaults: pen width 0, no font, no MMS support and
            // null strings.
            this.fontsize = 12f;
        }

        public void ResetAllHistory()
        {
            this.ResetRedoHistory();
            this.ResetUndoHistory();
            // A new blank bitmap of the current Width and Height, assigned to the field after both
            // resets so it is not added to the history.
            this.theBitmap = new Bitmap(this.width, this.height);
        }

        public string MobileBrand
        {
            get {
                return this.mobileBrand;
            }
            set {
                this.mobileBrand = value;
            }
        }

        public string MobileModel
        {
            get {
                return this.mobileModel;
            }
            set {
                this.mobileModel = value;
            }
        }

        public int ColorBit
        {
            get {
                return this.colorBit;
            }
            set {
                this.colorBit = value;
            }
        }

        public bool IsSupportMMS
        {
            get {
                return this.issupportMMS;
            }
            set {
                this.issupportMMS = value;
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

        public float FontSize
        {
            get {
                return this.fontsize;
            }
            set {
                this.fontsize = value;
            }
        }

        public FontStyle TheFontStyle
        {
            get {
                return this.fontStyle;
            }
            set {
                this.fontStyle = value;
            }
        }

        public Font TheFont
        {
            get {
                return this.font;
            }
            set {
                this.font = value;
            }
        }

        public float ZoomRatio
        {
            get {
                return this.zoomRatio;
            }
            set {
                this.zoomRatio = value;
            }
        }

        /// <summary>
        /// Changing Width or Height does not resize TheBitmap; the next ResetAllHistory creates the
        /// bitmap at the new size.
        /// </summary>
        public int Width
        {
            get {
                return this.width;
            }
            set {
                this.width = value;
            }
        }

        public int Height
        {
            get {
                return this.height;
            }
            set {
                this.height = value;
            }
        }

        public Bitmap TheBitmap
        {
            get {
                return this.theBitmap;
            }
            set {
                // The outgoing bitmap is recorded before the field changes, so assigning the same
                // bitmap again still adds an entry.
                base.AddHistory("TheBitmap", this.theBitmap);
                this.theBitmap = value;
            }
        }

        public string TemplateTransparentColor
        {
            get {
                return this.templateTransparentColor;
            }
            set {
                this.templateTransparentColor = value;
            }
        }

        public string TemplateFile
        {
            get {
                return this.templateFile;
            }
            set {
                this.templateFile = value;
            }
        }
    }
}
