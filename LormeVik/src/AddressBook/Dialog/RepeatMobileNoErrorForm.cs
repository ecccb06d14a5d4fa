/*
 * Shows a borderless error notice with an image message and a single confirm button; the button or
 * Escape closes it by disposing it. Window shaping and background dragging work the same way as in
 * the remove dialog. loadImages loads the background, setTransparentWindows builds the Region from
 * it and must come after, and loadEventHandlers wires the drag and key handlers. Every handler
 * here swallows exceptions without a message and without checking Global.Debug.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LormeVik.Library.CoolButton;
using LormeVik.Library;

namespace LormeVik.AddressBook.Dialog
{
	public partial class RepeatMobileNoErrorForm : System.Windows.Forms.Form
	{
		private Bitmap bitmapBgPicture;
		private Bitmap bm;
		private Point ptMouseCurrentPos;
	    private Point ptMouseNewPos;
     	private Point ptFormPos;
		private Point ptFormNewPos;
		/// <summary>
		/// Library button whose normal, hover and pressed images are set from the form resources in
		/// InitializeComponent.
		/// </summary>
		private CoolButton BtnConfirm;
        private System.Windows.Forms.PictureBox picBoxBgPicture;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.ComponentModel.Container components = null;
		private bool boolMouseDown = false;

		public RepeatMobileNoErrorForm()
		{
			InitializeComponent();
			this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RepeatMobileNoErrorForm));
			this.BtnConfirm = new LormeVik.Library.CoolButton.CoolButton();
			this.picBoxBgPicture = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// BtnConfirm
			// 
			this.BtnConfirm.BorderImage = null;
			this.BtnConfirm.DisableImage = null;
			this.BtnConfirm.EnableBtn = true;
			this.BtnConfirm.Location = new System.Drawing.Point(96, 79);
			this.BtnConfirm.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("BtnConfirm.MouseDownImage")));
			this.BtnConfirm.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("BtnConfirm.MouseOverImage")));
			this.BtnConfirm.Name = "BtnConfirm";
			this.BtnConfirm.OriginalImage = ((System.Drawing.Image)(resources.GetObject("BtnConfirm.OriginalImage")));
			this.BtnConfirm.Size = new System.Drawing.Size(77, 47);
			this.BtnConfirm.sizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.BtnConfirm.TabIndex = 0;
			this.BtnConfirm.ToolTips = "";
			this.BtnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
			// 
			// picBoxBgPicture
			// 
			this.picBoxBgPicture.Location = new System.Drawing.Point(0, 0);
			this.picBoxBgPicture.Name = "picBoxBgPicture";
			this.picBoxBgPicture.Size = new System.Drawing.Size(260, 140);
			this.picBoxBgPicture.TabIndex = 1;
			this.picBoxBgPicture.TabStop = false;
			this.picBoxBgPicture.Visible = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(18, 46);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(224, 33);
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			// 
			// RepeatMobileNoErrorForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(260, 140);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.BtnConfirm);
			this.Controls.Add(this.picBoxBgPicture);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RepeatMobileNoErrorForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "RepeatMobileNoErrorForm";
			this.Load += new System.EventHandler(this.RepeatMobileNoErrorForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void loadImages()
		{
			try
			{
				// Only the background is loaded. If this fails, bitmapBgPicture stays null and
				// setTransparentWindows fails without a message, leaving the window rectangular.
				bitmapBgPicture = new System.Drawing.Bitmap(Bitmap.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));

			}
			catch 
			{
			}
		}

		private void loadEventHandlers()
		{
			try 
			{
				this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RepeatMobileNoErrorForm_MouseDown);
				this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RepeatMobileNoErrorForm_MouseUp);
				this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RepeatMobileNoErrorForm_MouseMove);
				this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RepeatMobileNoErrorForm_KeyUp);
			}
			catch 
			{
			}
		}

		private void setTransparentWindows()
		{
			try 
			{
				// Clears the transparency key so that only the Region set below decides which
				// parts of the window show.
				this.TransparencyKey = Color.Empty;
				bm = new Bitmap(this.Width, this.Height);
				Graphics g = Graphics.FromImage(bm);
				Rectangle rect = new Rectangle(0 , 0 , bm.Width , bm.Height);
				Brush b = new SolidBrush(Color.Black);
				g.FillRectangle(b,rect);

				g.DrawImage(bitmapBgPicture,0,0);
				g.Dispose();
				Color cmode = Color.Red;
				// Red is passed to BitmapToRegion.Convert as the key colour; the black fill above
				// keeps areas the background does not cover from being that colour.
				this.Region = BitmapToRegion.Convert(bm, cmode, TransparencyMode.ColorKeyTransparent);

				this.BackgroundImage = bm;			
			}
			catch 
			{
			}
		}

		private void RepeatMobileNoErrorForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{
				if (e.Button == MouseButtons.Left) 
				{
					boolMouseDown = true;
					ptMouseCurrentPos = MousePosition;
					ptFormPos = this.Location;
				}
			}
			catch 
			{
			}
		}

		private void RepeatMobileNoErrorForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{
				if (e.Button == MouseButtons.Left) 
				{
					boolMouseDown = false;
				}
			}
			catch 
			{
			}
		}

		private void RepeatMobileNoErrorForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{
				if (boolMouseDown) 
				{
					ptMouseNewPos = MousePosition;		
					// Each move adds only the mouse movement since the last step to the form
					// position, then advances both baselines.
					ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
					ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
					this.Location = ptFormNewPos;					
					ptFormPos = ptFormNewPos;
					ptMouseCurrentPos = ptMouseNewPos;
				}
			}
			catch 
			{
			}
		}

		private void BtnConfirm_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void RepeatMobileNoErrorForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try 
			{
				if (e.KeyCode == Keys.Escape) 
				{
					this.Dispose();
				}
			}
			catch 
			{
			}
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
 				// Message 0x0011 ends the process with code 0; Environment.Exit bypasses the
 				// finally block, so the base handler never gets that message.
 				if (m.Msg == 0x0011)
				{
					Environment.Exit(0);
				}
			}
			catch
			{
			}
			finally 
			{
				base.WndProc(ref m);
			}	
		}
	}
}
