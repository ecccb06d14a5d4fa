/*
 * A borderless dialog that collects a numeric rotation value and returns it to the caller through
 * the public fields val1 and dval1, together with DialogResult. Load reads the background and
 * button-state images from embedded resources, Paint draws the background, and the picture boxes
 * swap images on hover and press while acting as OK and Cancel. Mouse down, move and up on the
 * form share the point fields and drag flag to move the window. Confirming, by click or by Enter
 * in the text box, validates the text before closing; WndProc exits the process when the session
 * ends.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using LormeVik.WallPaperForm;
using System.Resources;
using System.Reflection;

namespace LormeVik.WallPaperForm
{
	/// <summary>
	/// Dialog for entering a rotation value.
	/// </summary>
    public partial class frmRotate : Form
    {
        /// <summary>
        /// Windows message sent when the user session is ending; WndProc acts on it.
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;

        // Local Variables
        private TextBox txtRotate;
        private PictureBox ConfirmPictureBox;
        private PictureBox picBoxCancel;
        /// <summary>
        /// Drag state in screen coordinates: the last mouse position and form location, both
        /// advanced after each move so every step applies only the new delta.
        /// </summary>
        private Point ptMouseCurrentPos = new Point();
        private Point ptMouseNewPos = new Point();
        private Point ptFormPos = new Point();
        private Point ptFormNewPos = new Point();
        /// <summary>
        /// Set only between a left button press on the form and the next mouse up.
        /// </summary>
        private bool boolMouseDown = false;
        /// <summary>
        /// Background bitmap created in Load and drawn by Paint; it is null until Load has run.
        /// </summary>
        private Bitmap Logo;
        /// <summary>
        /// Integer part of the accepted value; the cast truncates toward zero, so "12.7" gives 12
        /// and "-12.7" gives -12.
        /// </summary>
        public int val1 = 0;
        /// <summary>
        /// Seeded by the two-argument constructor and overwritten only on a successful confirm, so
        /// after Cancel it still holds the seed.
        /// </summary>
        public double dval1 = 0;

        /// <summary>
        /// Button-state images, assigned in Load and swapped in by the mouse handlers.
        /// </summary>
        private Image imgCancelBtn, imgCancelMouseOverBtn, imgCancelMouseDownBtn;
        private Image okImage;
        private Image okMouseDownImage;
        private Image okMouseOverImage;
        private PictureBox pictureBox1;
        private System.ComponentModel.Container components;

		// Local Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public frmRotate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="funcname">Function on form.</param>
        /// <param name="amt">Input value.</param>
        public frmRotate(String funcname, double amt)
            : this()
        {
            // amt only seeds dval1; the text box keeps its designer text "0".
            dval1 = amt;
        }

		#region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		#endregion Dispose

		#region Windows Form Designer generated code

        /// <summary>
        /// BackColor and TransparencyKey are both red, so any area the painted background leaves
        /// red is see-through and the dialog takes the shape of its image.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRotate));
            this.txtRotate = new System.Windows.Forms.TextBox();
            this.ConfirmPictureBox = new System.Windows.Forms.PictureBox();
            this.picBoxCancel = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // txtRotate
            // 
            this.txtRotate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRotate.Location = new System.Drawing.Point(80, 48);
            this.txtRotate.Name = "txtRotate";
            this.txtRotate.Size = new System.Drawing.Size(40, 22);
            this.txtRotate.TabIndex = 0;
            this.txtRotate.Text = "0";
            this.txtRotate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtRotate_KeyUp);
            // 
            // ConfirmPictureBox
            // 
            this.ConfirmPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ConfirmPictureBox.Image")));
            this.ConfirmPictureBox.Location = new System.Drawing.Point(136, 36);
            this.ConfirmPictureBox.Name = "ConfirmPictureBox";
            this.ConfirmPictureBox.Size = new System.Drawing.Size(77, 47);
            this.ConfirmPictureBox.TabIndex = 17;
            this.ConfirmPictureBox.TabStop = false;
            this.ConfirmPictureBox.Click += new System.EventHandler(this.ConfirmPictureBox_Click);
            this.ConfirmPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BottomButtons_MouseMove);
            this.ConfirmPictureBox.MouseLeave += new System.EventHandler(this.BottomButtons_MouseLeave);
            this.ConfirmPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BottomButtons_MouseDown);
            // 
            // picBoxCancel
            // 
            this.picBoxCancel.Image = ((System.Drawing.Image)(resources.GetObject("picBoxCancel.Image")));
            this.picBoxCancel.Location = new System.Drawing.Point(136, 76);
            this.picBoxCancel.Name = "picBoxCancel";
            this.picBoxCancel.Size = new System.Drawing.Size(77, 47);
            this.picBoxCancel.TabIndex = 16;
            this.picBoxCancel.TabStop = false;
            this.picBoxCancel.Click += new System.EventHandler(this.picBoxCancel_Click);
            this.picBoxCancel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoxCancel_MouseMove);
            this.picBoxCancel.MouseLeave += new System.EventHandler(this.picBoxCancel_MouseLeave);
            this.picBoxCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBoxCancel_MouseDown);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(40, 48);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 24);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // frmRotate
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.BackColor = System.Drawing.Color.Red;
            this.ClientSize = new System.Drawing.Size(260, 140);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ConfirmPictureBox);
            this.Controls.Add(this.picBoxCancel);
            this.Controls.Add(this.txtRotate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRotate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.Color.Red;
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmRotate_MouseDown);
            this.Load += new System.EventHandler(this.frmRotate_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmRotate_MouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRotate_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRotate_MouseMove);
            this.ResumeLayout(false);

        }
		#endregion

        // Form load event
        /// <summary>
        /// Form load event action. Load bitmaps and initialize variables.
        /// </summary>
        private void frmRotate_Load(object sender, EventArgs e)
        {
            // GetManifestResourceStream returns null when the name does not match an embedded
            // resource exactly.
            System.IO.Stream stream = this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png");
            System.Drawing.Image img1 = System.Drawing.Image.FromStream(stream);
            stream.Close();
            // The copy into a Bitmap lets MakeTransparent turn red pixels transparent, matching
            // the form's transparency key.
            Logo = new System.Drawing.Bitmap(img1);
            Logo.MakeTransparent(System.Drawing.Color.Red);
            imgCancelMouseOverBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.cancelMouseOverBtn.png"));
            imgCancelBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.cancelBtn.png"));
            imgCancelMouseDownBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.cancelMouseDownBtn.png"));
            okImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmBtn.png"));
            okMouseDownImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseDownBtn.png"));
            okMouseOverImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseOverBtn.png"));
        }

        #region Implementation
        // Paint event
        /// <summary>
        /// Paint the background.
        /// </summary>
        private void frmRotate_Paint(object sender, PaintEventArgs e)
        {
            // Drawn at native size from the top-left corner; uncovered client area keeps the red
            // back color and is therefore transparent.
            e.Graphics.DrawImage(Logo, 0, 0);
        }

        //form mouse down
        /// <summary>
        /// Actions for form mouseDown event.
        /// </summary>
        private void frmRotate_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only the left button starts a drag.
            if (e.Button == MouseButtons.Left)
            {
                boolMouseDown = true;
                // Screen coordinates are used because the form itself moves, so client coordinates
                // from e would shift under the cursor.
                ptMouseCurrentPos = Control.MousePosition;
                ptFormPos = this.Location;
            }
        }

        /// <summary>
        /// Actions for form mouseMove event.
        /// </summary>
        private void frmRotate_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (boolMouseDown)
            {
                ptMouseNewPos = Control.MousePosition;
                // Example: mouse pressed at (500,300) with the form at (100,100); moving to
                // (510,295) places the form at (110,95), then both reference points advance.
                ptFormNewPos.X = (ptMouseNewPos.X - ptMouseCurrentPos.X) + ptFormPos.X;
                ptFormNewPos.Y = (ptMouseNewPos.Y - ptMouseCurrentPos.Y) + ptFormPos.Y;
                this.Location = ptFormNewPos;
                ptFormPos = ptFormNewPos;
                ptMouseCurrentPos = ptMouseNewPos;
            }
        }

        /// <summary>
        /// Actions for form mouseUp event.
        /// </summary>
        private void frmRotate_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Any button release ends the drag.
            boolMouseDown = false;
        }

        #endregion Implementation

        // Cancel Button events
        /// <summary>
        /// Mouse enters cancel picturebox.
        /// Change image.
        /// </summary>
        private void picBoxCancel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Fires on every move, so moving while pressed replaces the pressed image with the
            // hover image.
            picBoxCancel.Image = imgCancelMouseOverBtn;
        }

        /// <summary>
        /// Mouse leaves the Cancel picture box.
        /// Restore Original picture.
        /// </summary>
        private void picBoxCancel_MouseLeave(object sender, System.EventArgs e)
        {
            picBoxCancel.Image = imgCancelBtn;
        }

        /// <summary>
        /// Change Image when mouseDown on cancel PictureBox.
        /// </summary>
        private void picBoxCancel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            picBoxCancel.Image = imgCancelMouseDownBtn;
        }

        /// <summary>
        /// Cancel PictureBox Click event.
        /// </summary>
        private void picBoxCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns Cancel to ShowDialog.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Mouse enters Confirm PictureBox.
        /// </summary>
        private void BottomButtons_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // These handlers are shared by design, so each checks that the sender is the confirm
            // box.
            if (sender == (object)ConfirmPictureBox)
            {
                ConfirmPictureBox.Image = okMouseOverImage;
            }
        }

        /// <summary>
        /// Mouse leaves Confirm PictureBox.
        /// </summary>
        private void BottomButtons_MouseLeave(object sender, EventArgs e)
        {
            if (sender == (object)ConfirmPictureBox)
            {
                ConfirmPictureBox.Image = okImage;
            }
        }

        /// <summary>
        /// Change Image when mouseDown on Confirm PictureBox.
        /// </summary>
        private void BottomButtons_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sender == (object)ConfirmPictureBox)
            {
                ConfirmPictureBox.Image = okMouseDownImage;
            }
        }

        /// <summary>
        /// Restore ok image.
        /// </summary>
        private void BottomButtons_MouseUp(object sender, EventArgs e)
        {
            // Reuses the leave handler to restore the normal confirm image.
            BottomButtons_MouseLeave(sender, e);
        }

        /// <summary>
        /// Click on OK button.
        /// Validate the textbox.
        /// </summary>
        private void ConfirmPictureBox_Click(object sender, EventArgs e)
        {
            // On rejection the text is reset to "0" and the dialog stays open for another try.
            if (Validation.IsNumber(txtRotate.Text.Trim()))
            {
                // Both fields are parsed from the same text; the integer one drops the fraction.
                val1 = (int)Convert.ToDouble(this.txtRotate.Text);
                dval1 = Convert.ToDouble(this.txtRotate.Text);
                DialogResult = DialogResult.OK;
            }
            else
            {
                txtRotate.Text = "0";
            }
        }

        /// <summary>
        /// Click on OK button when Enter is pressed in the textBox.
        /// </summary>
        private void txtRotate_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // ConfirmPictureBox_Click ignores its arguments, so null sender and args are
                // accepted.
                ConfirmPictureBox_Click(null, null);
            }
        }

        /// <summary>
        /// Overloading WndProc funcion, for WM_QUERYENDSESSION,
        /// exit the application.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    case WM_QUERYENDSESSION:
                        // Terminates the whole process with exit code 0, not just this dialog.
                        Environment.Exit(0);
                        break;
                }
            }
            catch { }
            finally
            {
                // Every message, including any whose handling threw and was swallowed above, still
                // reaches the base form processing.
                base.WndProc(ref m);
            }
        }
		
    }
}
