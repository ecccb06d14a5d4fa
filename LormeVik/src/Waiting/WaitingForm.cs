/*
 * Shows a borderless, centred 260×140 window holding two images, and LightGray pixels are
 * see-through because the back colour and TransparencyKey are both LightGray. Once
 * loadEventHandlers has subscribed the mouse handlers, the user can drag the window with the left
 * button, because MouseDown, MouseMove and MouseUp share the boolMouseDown flag and the saved
 * cursor and form positions. setTransparentWindows can replace the colour key with a window Region
 * built from a background bitmap, which loadImages must load first. Each helper and handler
 * swallows its own exceptions, and WndProc ends the process on message 0x11.
 */
namespace LormeVik.Waiting
{
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using LormeVik.Library;

    public partial class WaitingForm : Form
    {
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Screen position of the cursor at the last drag step; MouseDown sets it and each
        /// MouseMove moves it forward.
        /// </summary>
        private Point ptMouseCurrentPos;
        private Point ptMouseNewPos;
        /// <summary>
        /// Form location that matches ptMouseCurrentPos; each move delta is added to it.
        /// </summary>
        private Point ptFormPos;
        private Point ptFormNewPos;
        /// <summary>
        /// Background picture read by loadImages and drawn by setTransparentWindows; it stays null
        /// until loadImages succeeds.
        /// </summary>
        private Bitmap bitmapBgPicture;
        /// <summary>
        /// Composite bitmap built by setTransparentWindows; it is both the source of the Region and
        /// the BackgroundImage, so it must stay alive while the form shows it.
        /// </summary>
        private Bitmap bm;
        private PictureBox picBoxHopper;
        private PictureBox picBoxWaitingBg;
        private PictureBox picBoxPleaseWait;
        /// <summary>
        /// True only between a left-button MouseDown and the matching MouseUp; MouseMove moves the
        /// form only while it is set.
        /// </summary>
        private bool boolMouseDown = false;
        public WaitingForm()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so this icon from the embedded resource replaces the
            // one the designer code loaded through the ResourceManager.
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout; because BackColor and TransparencyKey are both LightGray, the bare
        /// client area is not drawn and only the two visible images remain.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(WaitingForm));
            this.picBoxWaitingBg = new PictureBox();
            this.picBoxHopper = new PictureBox();
            this.picBoxPleaseWait = new PictureBox();
            base.SuspendLayout();
            this.picBoxWaitingBg.Location = new Point(0, 0);
            this.picBoxWaitingBg.Name = "picBoxWaitingBg";
            this.picBoxWaitingBg.Size = new Size(260, 140);
            this.picBoxWaitingBg.TabIndex = 0;
            this.picBoxWaitingBg.TabStop = false;
            this.picBoxWaitingBg.Visible = false;
            this.picBoxHopper.Image = (Image) manager.GetObject("picBoxHopper.Image");
            this.picBoxHopper.Location = new Point(0x6d, 0x40);
            this.picBoxHopper.Name = "picBoxHopper";
            this.picBoxHopper.Size = new Size(50, 50);
            this.picBoxHopper.TabIndex = 1;
            this.picBoxHopper.TabStop = false;
            this.picBoxPleaseWait.Image = (Image) manager.GetObject("picBoxPleaseWait.Image");
            this.picBoxPleaseWait.Location = new Point(0x68, 0x27);
            this.picBoxPleaseWait.Name = "picBoxPleaseWait";
            this.picBoxPleaseWait.Size = new Size(60, 0x17);
            this.picBoxPleaseWait.TabIndex = 2;
            this.picBoxPleaseWait.TabStop = false;
            base.AutoScaleBaseSize = new Size(5, 15);
            this.AutoScale = false;
            this.BackColor = Color.LightGray;
            base.ClientSize = new Size(260, 140);
            base.Controls.Add(this.picBoxPleaseWait);
            base.Controls.Add(this.picBoxHopper);
            base.Controls.Add(this.picBoxWaitingBg);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "WaitingForm";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = Color.LightGray;
            base.Load += new EventHandler(this.WaitingForm_Load);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Any failure, such as a missing resource, is swallowed and leaves bitmapBgPicture null.
        /// </summary>
        private void loadImages()
        {
            try {
                this.bitmapBgPicture = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));
            }
            catch {
            }
        }

        private void loadEventHandlers()
        {
            try
            {
                this.MouseDown += new MouseEventHandler(this.WaitingForm_MouseDown);
                this.MouseUp += new MouseEventHandler(this.WaitingForm_MouseUp);
                this.MouseMove += new MouseEventHandler(this.WaitingForm_MouseMove);
                this.GotFocus += new EventHandler(this.WaitingForm_GotFocus);
            }
            catch {
            }
        }

        /// <summary>
        /// bitmapBgPicture must be loaded first; if it is null, DrawImage throws after
        /// TransparencyKey has already been cleared, and the empty catch leaves no Region and no
        /// background set.
        /// </summary>
        private void setTransparentWindows()
        {
            Color transparencyKey = Color.Empty;
            try
            {
                base.TransparencyKey = Color.Empty;
                this.bm = new Bitmap(base.Width, base.Height);
                Graphics graphics = Graphics.FromImage(this.bm);
                Rectangle rect = new Rectangle(0, 0, this.bm.Width, this.bm.Height);
                // The black fill sits under the picture, so any area the picture does not cover
                // becomes black rather than Red.
                Brush brush = new SolidBrush(Color.Black);
                graphics.FillRectangle(brush, rect);
                graphics.DrawImage(this.bitmapBgPicture, 0, 0);
                graphics.Dispose();
                transparencyKey = Color.Red;
                // Red is passed as the key colour with ColorKeyTransparent, and the returned
                // region becomes the form's Region, which clips the window to it.
                base.Region = BitmapToRegion.Convert(this.bm, transparencyKey, TransparencyMode.ColorKeyTransparent);
                this.BackgroundImage = this.bm;
            }
            catch {
            }
        }

        private void WaitingForm_MouseDown(object sender, MouseEventArgs e)
        {
            try {
                if (e.Button == MouseButtons.Left) {
                    this.boolMouseDown = true;
                    // Screen coordinates are used, not e.Location, because client coordinates
                    // shift while the form itself moves during the drag.
                    this.ptMouseCurrentPos = Control.MousePosition;
                    this.ptFormPos = base.Location;
                }
            }
            catch {
            }
        }

        private void WaitingForm_MouseUp(object sender, MouseEventArgs e)
        {
            try {
                if (e.Button == MouseButtons.Left) {
                    this.boolMouseDown = false;
                }
            }
            catch {
            }
        }

        private void WaitingForm_MouseMove(object sender, MouseEventArgs e)
        {
            try {
                if (this.boolMouseDown) {
                    this.ptMouseNewPos = Control.MousePosition;
                    // Example: pressed at (500,300) with the form at (100,100); moving the cursor
                    // to (510,295) puts the form at (110,95).
                    this.ptFormNewPos.X = (this.ptMouseNewPos.X - this.ptMouseCurrentPos.X) + this.ptFormPos.X;
                    this.ptFormNewPos.Y = (this.ptMouseNewPos.Y - this.ptMouseCurrentPos.Y) + this.ptFormPos.Y;
                    base.Location = this.ptFormNewPos;
                    // Rebasing on the new positions makes the next move relative to this one, so
                    // no delta is applied twice.
                    this.ptFormPos = this.ptFormNewPos;
                    this.ptMouseCurrentPos = this.ptMouseNewPos;
                }
            }
            catch {
            }
        }

        private void WaitingForm_GotFocus(object sender, EventArgs e)
        {
            try
            {
                // Repaints the hopper image each time the form gains focus.
                this.picBoxHopper.Refresh();
            }
            catch
            {
            }
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Message 0x11 ends the whole process at once with exit code 0, before
                // base.WndProc sees it; every other message passes through.
                if (m.Msg == 0x11)
                {
                    Environment.Exit(0);
                }
            }
            catch
            {
            }
            base.WndProc(ref m);
        }
    }
}
