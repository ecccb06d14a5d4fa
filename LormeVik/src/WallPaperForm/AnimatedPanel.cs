/*
 * Displays one image loaded from a file and, when the image has several frames, plays it through
 * ImageAnimator. Setting FileName reads the file, resizes the panel to the image's natural size
 * and invalidates it; the next OnPaint starts the animation and draws the current frame scaled by
 * ZoomRatio. Each frame change invalidates the panel, and the repaint advances the frame, so
 * painting and animation drive each other. currentlyAnimating keeps OnFrameChanged from being
 * subscribed or unsubscribed twice.
 */
namespace LormeVik.WallPaperForm
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;

    public class AnimatedPanel : UserControl
    {
        private Bitmap animatedImage;
        private System.ComponentModel.Container components = null;
        public string file;
        private bool currentlyAnimating = false;
        private float zoomRatio = 1f;

        public AnimatedPanel()
        {
            this.InitializeComponent();
            // Double buffering, with all painting done in WM_PAINT, keeps frame-by-frame repaints
            // from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            base.UpdateStyles();
            this.BackColor = Color.White;
        }

        public void AnimateImage()
        {
            // Animate and StopAnimate are paired through currentlyAnimating, so repeated OnPaint
            // calls register the handler only once.
            if (!this.currentlyAnimating) {
                ImageAnimator.Animate(this.animatedImage, new EventHandler(this.OnFrameChanged));
                this.currentlyAnimating = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            base.Name = "AnimatedPanel";
            base.Size = new Size(0xb0, 0xb8);
        }

        private void OnFrameChanged(object o, EventArgs e)
        {
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            this.AnimateImage();
            ImageAnimator.UpdateFrames();
            // FileName must be set before the first paint. Example: a 100×80 image at ZoomRatio
            // 1.5 fills a 150×120 rectangle drawn from the top-left corner.
            e.Graphics.DrawImage(this.animatedImage, new Rectangle(0, 0, (int) (this.animatedImage.Width * this.zoomRatio), (int) (this.animatedImage.Height * this.zoomRatio)), 0, 0, this.animatedImage.Width, this.animatedImage.Height, GraphicsUnit.Pixel);
        }

        public void StopAnimation()
        {
            if (this.currentlyAnimating) {
                ImageAnimator.StopAnimate(this.animatedImage, new EventHandler(this.OnFrameChanged));
                this.currentlyAnimating = false;
            }
        }

        public float ZoomRatio
        {
            get {
                return this.zoomRatio;
            }
            set {
                // Before an image is loaded only the ratio is stored; the panel keeps its size,
                // and FileName later resets it to the image's natural size, not the zoomed one.
                this.zoomRatio = value;
                if (this.animatedImage != null) {
                    base.Width = (int) (this.animatedImage.Width * this.zoomRatio);
                    base.Height = (int) (this.animatedImage.Height * this.zoomRatio);
                }
            }
        }

        public string FileName
        {
            get {
                return this.file;
            }
            set {
                if (value != null) {
                    if (this.currentlyAnimating) {
                        this.StopAnimation();
                        this.animatedImage.Dispose();
                        GC.Collect();
                    }
                    this.file = value;
                    // The whole file is copied into memory and the image is built from a
                    // MemoryStream, so the file is closed right after reading and the image does
                    // not depend on it.
                    FileStream stream = new FileStream(this.file, FileMode.Open, FileAccess.Read, FileShare.Read);
                    byte[] buffer = new byte[stream.Length];
                    stream.Read(buffer, 0, (int) stream.Length);
                    stream.Close();
                    this.animatedImage = (Bitmap) Image.FromStream(new MemoryStream(buffer));
                    base.Width = this.animatedImage.Width;
                    base.Height = this.animatedImage.Height;
                    this.currentlyAnimating = false;
                    base.Invalidate();
                }
            }
        }
    }
}
