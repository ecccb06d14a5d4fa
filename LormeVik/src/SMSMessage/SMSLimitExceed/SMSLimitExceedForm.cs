/*
 * Shows a borderless, partly see-through dialog with a confirm picture button, and reports through
 * Continue whether the user confirmed it. The window's shape comes from a bitmap drawn in OnPaint:
 * its red pixels are made transparent, the LightGray BackColor shows through them, and LightGray
 * is the TransparencyKey, so those areas show whatever is behind the window. Because there is no
 * title bar, the form is moved by its own mouse-down, move and up handlers, which share the saved
 * mouse and form positions. loadImages must run before the first paint. loadEventHandlers both
 * attaches the drag and hover handlers and loads the button images they swap in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.SMSMessage.SMSLimitExceed
{
	/// <summary>
	/// Summary description for SMSLimitExceedForm.
	/// </summary>
	public partial class SMSLimitExceedForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox picBoxLimitExceedBg;
		private System.Windows.Forms.PictureBox picBoxConfirmBtn;
		/// <summary>
		/// Stays false unless the confirm button is clicked, so closing the dialog any other way
		/// reads as not confirmed.
		/// </summary>
		private bool boolContinue;
		private int intNumOfWords;
		private int intNumOfSMSMessage;
		private System.Windows.Forms.Label labelNoOfWords;
		private System.Windows.Forms.Label labelNumOfSMSMessage;
		/// <summary>
		/// True only between a left-button press and release on the form; MouseMove drags the form
		/// only while it is set.
		/// </summary>
		private bool boolMouseDown = false;
		/// <summary>
		/// Screen coordinates of the mouse at the last press or move, used as the baseline for the
		/// next drag step.
		/// </summary>
		private System.Drawing.Point ptMouseCurrentPos;
		private System.Drawing.Point ptMouseNewPos;
		/// <summary>
		/// Form location matching ptMouseCurrentPos; the two are always updated together.
		/// </summary>
		private System.Drawing.Point ptFormPos;
		private System.Drawing.Point ptFormNewPos;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null until loadImages runs.
		/// </summary>
		private System.Drawing.Bitmap bitmapBgPicture;
		/// <summary>
		/// The three button images stay null until loadEventHandlers loads them.
		/// </summary>
		private System.Drawing.Image imgConfirmBtn;
		private System.Drawing.Image imgConfirmMouseOverBtn;
		private System.Drawing.Image imgConfirmMouseDownBtn;

		public SMSLimitExceedForm()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so this embedded icon replaces the one the designer
			// code set.
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}
		private System.Windows.Forms.PictureBox pictureBox1;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SMSLimitExceedForm));
			this.picBoxLimitExceedBg = new System.Windows.Forms.PictureBox();
			this.picBoxConfirmBtn = new System.Windows.Forms.PictureBox();
			this.labelNoOfWords = new System.Windows.Forms.Label();
			this.labelNumOfSMSMessage = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// picBoxLimitExceedBg
			// 
			this.picBoxLimitExceedBg.Image = ((System.Drawing.Image)(resources.GetObject("picBoxLimitExceedBg.Image")));
			this.picBoxLimitExceedBg.Location = new System.Drawing.Point(0, 0);
			this.picBoxLimitExceedBg.Name = "picBoxLimitExceedBg";
			this.picBoxLimitExceedBg.Size = new System.Drawing.Size(260, 140);
			this.picBoxLimitExceedBg.TabIndex = 0;
			this.picBoxLimitExceedBg.TabStop = false;
			this.picBoxLimitExceedBg.Visible = false;
			// 
			// picBoxConfirmBtn
			// 
			this.picBoxConfirmBtn.Image = ((System.Drawing.Image)(resources.GetObject("picBoxConfirmBtn.Image")));
			this.picBoxConfirmBtn.Location = new System.Drawing.Point(92, 77);
			this.picBoxConfirmBtn.Name = "picBoxConfirmBtn";
			this.picBoxConfirmBtn.Size = new System.Drawing.Size(77, 47);
			this.picBoxConfirmBtn.TabIndex = 1;
			this.picBoxConfirmBtn.TabStop = false;
			this.picBoxConfirmBtn.Click += new System.EventHandler(this.picBoxConfirmBtn_Click);
			// 
			// labelNoOfWords
			// 
			this.labelNoOfWords.BackColor = System.Drawing.Color.Black;
			this.labelNoOfWords.ForeColor = System.Drawing.Color.White;
			this.labelNoOfWords.Location = new System.Drawing.Point(146, 39);
			this.labelNoOfWords.Name = "labelNoOfWords";
			this.labelNoOfWords.Size = new System.Drawing.Size(23, 18);
			this.labelNoOfWords.TabIndex = 3;
			this.labelNoOfWords.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelNumOfSMSMessage
			// 
			this.labelNumOfSMSMessage.BackColor = System.Drawing.Color.Black;
			this.labelNumOfSMSMessage.ForeColor = System.Drawing.Color.White;
			this.labelNumOfSMSMessage.Location = new System.Drawing.Point(96, 57);
			this.labelNumOfSMSMessage.Name = "labelNumOfSMSMessage";
			this.labelNumOfSMSMessage.Size = new System.Drawing.Size(23, 18);
			this.labelNumOfSMSMessage.TabIndex = 4;
			this.labelNumOfSMSMessage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(42, 38);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(177, 38);
			this.pictureBox1.TabIndex = 5;
			this.pictureBox1.TabStop = false;
			// 
			// SMSLimitExceedForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(258, 137);
			this.Controls.Add(this.labelNumOfSMSMessage);
			this.Controls.Add(this.labelNoOfWords);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.picBoxConfirmBtn);
			this.Controls.Add(this.picBoxLimitExceedBg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SMSLimitExceedForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CoOL!";
			this.TransparencyKey = System.Drawing.Color.LightGray;
			this.Load += new System.EventHandler(this.SMSLimitExceedForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
		/*******************
		* Load picture onto the dialog box
		* 
		* Bitmap "bitmapBgPicture" is the picture of Dialog Box (tab,content,button)
		*/
		private void loadImages()
		{
			bitmapBgPicture = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));
			// Red pixels become transparent, so the LightGray BackColor shows there and the
			// TransparencyKey makes those spots see-through.
			bitmapBgPicture.MakeTransparent(Color.Red);
		}
		/*******************
		* Load EventHandlers
		*/
		private void loadEventHandlers()
		{
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SMSLimitExceedForm_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SMSLimitExceedForm_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SMSLimitExceedForm_MouseMove);
		

			picBoxConfirmBtn.MouseDown += new MouseEventHandler(this.picBoxConfirmBtn_MouseDown);
			// Each button image is loaded next to the handler that shows it.
			imgConfirmMouseDownBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseDownBtn.png"));

			picBoxConfirmBtn.MouseLeave += new System.EventHandler(this.picBoxConfirmBtn_MouseLeave);
			imgConfirmBtn=Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmBtn.png"));

			picBoxConfirmBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoxConfirmBtn_MouseMove);
			imgConfirmMouseOverBtn = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseOverBtn.png"));
		}
		/// <summary>
		/// Draws the background bitmap at the top-left corner; bitmapBgPicture has no null check,
		/// so loadImages must have run first.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			//Windows.Forms.PaintEventArgs : Graphics(Drawing2D)
			e.Graphics.DrawImage(bitmapBgPicture, 0, 0);
		}
		/// <summary>
		/// Get Result
		/// </summary>
		public bool Continue{
			get{
				return boolContinue;
			}
		}
		/// <summary>
		/// Set number of message SMS that users want to send
		/// </summary>
		public int NumOfSMSMessage
		{
			set{
				intNumOfSMSMessage = value;
			}

			get{
				return intNumOfSMSMessage;
			}
		}
		/// <summary>
		/// Set number of words that users want to send
		/// </summary>
		public int NumOfWords
		{
			set{
				intNumOfWords = value;
			}
			get{
				return intNumOfWords;
			}

		}
		/// <summary>
		/// Action that user press the left button of mouse
		/// </summary>
		private void SMSLimitExceedForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Only the left button starts a drag; other buttons leave the saved positions as they
			// are.
			if(e.Button == MouseButtons.Left)
			{
				boolMouseDown = true;
				// Screen coordinates are used because the form moves during the drag, which would
				// shift positions measured inside it.
				ptMouseCurrentPos = Control.MousePosition;
				this.ptFormPos = this.Location;
			}
		}

		/// <summary>
		/// Action that user release the left button of mouse
		/// </summary>
		private void SMSLimitExceedForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				boolMouseDown = false;
			}
		}

		/// <summary>
		/// Action that user move the mouse
		/// </summary>
		private void SMSLimitExceedForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(boolMouseDown)
			{
				this.ptMouseNewPos = Control.MousePosition;

				// Adds the mouse's movement to the saved form position. Example: form at (100,50),
				// press at (300,200), mouse now at (310,195) gives a new location of (110,45).
				this.ptFormNewPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + this.ptFormPos.X;
				this.ptFormNewPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + this.ptFormPos.Y;

				this.Location = this.ptFormNewPos;
				// Resets both baselines, so each move adds only the movement since the last event.
				this.ptFormPos = this.ptFormNewPos;		
				this.ptMouseCurrentPos = this.ptMouseNewPos;
			}
		}
		/// <summary>
		/// Action of the confirm button by user
		/// </summary>
		private void picBoxConfirmBtn_Click(object sender, System.EventArgs e)
		{
			boolContinue = true;
			// Dispose closes the form; Continue only reads a field, so the caller can still read
			// it afterwards.
			this.Dispose();
		}
		private void picBoxConfirmBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			picBoxConfirmBtn.Image = imgConfirmMouseDownBtn;
		}

		private void picBoxConfirmBtn_MouseLeave(object sender, System.EventArgs e)
		{
			picBoxConfirmBtn.Image = imgConfirmBtn;
		}

		private void picBoxConfirmBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Fires on every move over the button, so after a press a further move shows the hover
			// image again.
			picBoxConfirmBtn.Image = imgConfirmMouseOverBtn;
		}	
		protected override void WndProc(ref Message m)
		{
			try
			{
				// When the session is ending, the whole process exits at once with code 0; any
				// other message goes straight to the base handler.
				if ( m.Msg == Winapi.WM_QUERYENDSESSION )
				{
					Environment.Exit(0);
				}
			}
			catch
			{
			}
			finally
			{
				base.WndProc( ref m );
			}
		}

	}
}
