/*
 * Shows a borderless, centred notice whose shape comes from a background bitmap, with one button
 * that disposes the form. The form can be dragged with the left mouse button. MouseDown records
 * the mouse and form positions, MouseMove shifts the form by the mouse delta and resets both
 * baselines, and MouseUp ends the drag. A session-end message exits the whole process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


/* Import Package */
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;

using LormeVik.Library.CoolButton;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;

using LormeVik.Dialogs.ErrorMessages;
using LormeVik.INI;


namespace LormeVik.Dialogs.ContentNotExist
{
	/// <summary>
	/// Summary description for ContentNotExistDialog.
	/// </summary>
	public partial class ContentNotExistDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Screen position of the mouse at the last drag step. With ptFormPos it is the baseline
		/// for the next move.
		/// </summary>
		private System.Drawing.Point ptMouseCurrentPos;
        private System.Drawing.Point ptMouseNewPos;
        private System.Drawing.Point ptFormPos;
        private System.Drawing.Point ptFormNewPos;
        /// <summary>
        /// Painted at (0,0) by OnPaint. Because TransparencyKey is LightGray, any pixels in it that
        /// are exactly LightGray become see-through.
        /// </summary>
        private System.Drawing.Bitmap bitmapBgPicture;

        /// <summary>
        /// Windows sends this message when the user session is ending.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;

        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Set only while the left button is held after a press on the form. MouseMove drags the
        /// form only while it is true.
        /// </summary>
        private bool boolMouseDown = false;
        private CoolButton coolButton1;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The icon is set after InitializeComponent so it replaces the one set by the designer
		/// code.
		/// </summary>
		public ContentNotExistDialog()
		{
			InitializeComponent();
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not when called from
            // the finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// BackColor and TransparencyKey are both LightGray, so unpainted areas are see-through and
		/// the background bitmap gives the dialog its shape.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ContentNotExistDialog));
            this.coolButton1 = new LormeVik.Library.CoolButton.CoolButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // coolButton1
            // 
            this.coolButton1.BorderImage = null;
            this.coolButton1.DisableImage = null;
            this.coolButton1.EnableBtn = true;
            this.coolButton1.Location = new System.Drawing.Point(90, 72);
            this.coolButton1.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.MouseDownImage")));
            this.coolButton1.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.MouseOverImage")));
            this.coolButton1.Name = "coolButton1";
            this.coolButton1.OriginalImage = ((System.Drawing.Image)(resources.GetObject("coolButton1.OriginalImage")));
            this.coolButton1.Size = new System.Drawing.Size(77, 47);
            this.coolButton1.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.coolButton1.TabIndex = 2;
            this.coolButton1.ToolTips = "";
            this.coolButton1.Click += new System.EventHandler(this.coolButton1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(41, 47);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(174, 20);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // ContentNotExistDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(260, 140);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.coolButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ContentNotExistDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.Color.LightGray;
            this.Load += new System.EventHandler(this.ContentNotExistDialog_Load);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// bitmapBgPicture must be set before the first paint; DrawImage throws on a null image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) { e.Graphics.DrawImage(bitmapBgPicture, 0, 0); }

        /// <summary>
        /// A drag starts only on the left button, recording the mouse's screen position and the
        /// form's location.
        /// </summary>
        private void ContentNotExistDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                boolMouseDown = true;
                ptMouseCurrentPos = Control.MousePosition;
                ptFormPos = this.Location;
            }
        }

        /// <summary>
        /// Only a left-button release ends the drag.
        /// </summary>
        private void ContentNotExistDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                boolMouseDown = false;
            }
        }

        private void ContentNotExistDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (boolMouseDown == true)
            {
                ptMouseNewPos = Control.MousePosition;
                // Same delta drag as the other borderless dialogs, e.g. a mouse move of (+10,-5)
                // moves the form by (+10,-5). The baselines are then reset.
                ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
                ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
                this.Location = ptFormNewPos;
                ptFormPos = ptFormNewPos;
                ptMouseCurrentPos = ptMouseNewPos;
            }
        }

        private void coolButton1_Click(object sender, EventArgs e)
        {
            // Disposes the form rather than hiding it, so this instance cannot be shown again.
            this.Dispose();
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Ends the process when Windows asks to end the session. Other messages still
                // reach base.WndProc.
                if (m.Msg == WM_QUERYENDSESSION)
                {
                    System.Environment.Exit(0);
                }
            }
            catch { }
            finally
            {
                base.WndProc(ref m);
            }
        }
	}
}
