/*
 * Borderless, always-on-top window that reports a charge, a mobile number and a recipient count in
 * labels over a resource image, and closes through a picture-box confirm button. The two
 * constructors differ only in whether the charge arrives as an int or as text. Dragging is shared
 * among three handlers through mouseDown and the last cursor and form positions: the press records
 * them, each move shifts the form by the cursor's change, and the release ends it. The
 * BottomButtons handlers swap the confirm image between normal, hover and pressed states. Window
 * message 17 ends the process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace LormeVik.Dialogs.SendSuccess
{
	public partial class SendSuccessDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cursor position in screen coordinates at the last drag step, used to find how far the
		/// cursor has moved since.
		/// </summary>
		private System.Drawing.Point MouseCurrrnetPos = new System.Drawing.Point();
		private System.Drawing.Point MouseNewPos = new System.Drawing.Point();
		/// <summary>
		/// Form location paired with MouseCurrrnetPos; each drag step adds the cursor offset to it.
		/// </summary>
		private System.Drawing.Point formPos  = new System.Drawing.Point();
		private System.Drawing.Point formNewPos = new System.Drawing.Point() ;
		private System.Drawing.Bitmap 					Logo;
		private System.Drawing.Image					okImage;
		private System.Drawing.Image					okMouseDownImage;
		private System.Drawing.Image					okMouseOverImage;
		private System.Windows.Forms.PictureBox ConfirmPictureBox;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// True only between a left press and release; it gates repositioning in MouseMove.
		/// </summary>
		private bool							mouseDown = false;
		private System.Windows.Forms.Label chargeLabel;
		private System.Windows.Forms.Label mobileNoLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelNoOfRecipients;

		/// <summary>
		/// The labels are filled after InitializeComponent because that is where they are created;
		/// the designer creates chargeLabel and mobileNoLabel hidden.
		/// </summary>
		public SendSuccessDialog(int charge, int noOfRecipient)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Replaces the designer-set icon with the assembly's embedded icon, so it has to come
            // after InitializeComponent.
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			chargeLabel.Text	=	charge.ToString();
			mobileNoLabel.Text	=	Global.mobileNo;
			setLabelNoOfRecipient(noOfRecipient);
		}

		public SendSuccessDialog(string charge, int noOfRecipient)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			// The text is shown exactly as given, with no formatting, unlike the int overload,
			// which converts with ToString.
			chargeLabel.Text	=	charge;
			mobileNoLabel.Text	=	Global.mobileNo;
			setLabelNoOfRecipient(noOfRecipient);
		}

		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose; the base class is always
			// disposed.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SendSuccessDialog));
            this.ConfirmPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.chargeLabel = new System.Windows.Forms.Label();
            this.mobileNoLabel = new System.Windows.Forms.Label();
            this.labelNoOfRecipients = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ConfirmPictureBox
            // 
            this.ConfirmPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ConfirmPictureBox.Image")));
            this.ConfirmPictureBox.Location = new System.Drawing.Point(91, 78);
            this.ConfirmPictureBox.Name = "ConfirmPictureBox";
            this.ConfirmPictureBox.Size = new System.Drawing.Size(77, 47);
            this.ConfirmPictureBox.TabIndex = 1;
            this.ConfirmPictureBox.TabStop = false;
            this.ConfirmPictureBox.Click += new System.EventHandler(this.OKPictureBox_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(36, 38);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(188, 40);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // chargeLabel
            // 
            this.chargeLabel.BackColor = System.Drawing.Color.Black;
            this.chargeLabel.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(136)));
            this.chargeLabel.ForeColor = System.Drawing.Color.White;
            this.chargeLabel.Location = new System.Drawing.Point(71, 61);
            this.chargeLabel.Name = "chargeLabel";
            this.chargeLabel.Size = new System.Drawing.Size(40, 16);
            this.chargeLabel.TabIndex = 3;
            this.chargeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chargeLabel.Visible = false;
            // 
            // mobileNoLabel
            // 
            this.mobileNoLabel.BackColor = System.Drawing.Color.Black;
            this.mobileNoLabel.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(136)));
            this.mobileNoLabel.ForeColor = System.Drawing.Color.White;
            this.mobileNoLabel.Location = new System.Drawing.Point(149, 43);
            this.mobileNoLabel.Name = "mobileNoLabel";
            this.mobileNoLabel.Size = new System.Drawing.Size(91, 16);
            this.mobileNoLabel.TabIndex = 4;
            this.mobileNoLabel.Visible = false;
            // 
            // labelNoOfRecipients
            // 
            this.labelNoOfRecipients.BackColor = System.Drawing.Color.Black;
            this.labelNoOfRecipients.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.labelNoOfRecipients.ForeColor = System.Drawing.Color.White;
            this.labelNoOfRecipients.Location = new System.Drawing.Point(132, 42);
            this.labelNoOfRecipients.Name = "labelNoOfRecipients";
            this.labelNoOfRecipients.Size = new System.Drawing.Size(40, 17);
            this.labelNoOfRecipients.TabIndex = 6;
            this.labelNoOfRecipients.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SendSuccessDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(260, 140);
            this.Controls.Add(this.labelNoOfRecipients);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.mobileNoLabel);
            this.Controls.Add(this.chargeLabel);
            this.Controls.Add(this.ConfirmPictureBox);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SendSuccessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.SendSuccessDialog_Load);
            this.ResumeLayout(false);

		}
		#endregion

		#region 放置視窗重設界限事件及DRAG喇
		/// <summary>
		/// A left press records the cursor's screen position and the form location as the drag's
		/// starting reference.
		/// </summary>
		private void SendSuccessDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = true;
				this.MouseCurrrnetPos = Cursor.Position;
				this.formPos = this.Location;
			}
		}

		private void SendSuccessDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = false;
			}
		}


		private void SendSuccessDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.mouseDown)
			{
				MouseNewPos	= Cursor.Position;

				// Example: cursor moves from (400,200) to (395,210) while the form is at (50,60),
				// giving 395-400+50=45 and 210-200+60=70, so the form goes to (45,70).
				formNewPos.X =  MouseNewPos.X - MouseCurrrnetPos.X + formPos.X;
				formNewPos.Y =  MouseNewPos.Y - MouseCurrrnetPos.Y + formPos.Y;
				this.Location = formNewPos;
				// Moving the references forward makes each step add only the change since the
				// previous step.
				formPos			=	formNewPos;
				MouseCurrrnetPos	=	MouseNewPos;
			}
		}
		#endregion

		#region 畫圖
		/// <summary>
		/// Draws Logo at the client origin without calling the base implementation.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(this.Logo,0,0);
		}
		#endregion

		/// <summary>
		/// Disposing destroys the window, so this instance cannot be reopened.
		/// </summary>
		private void OKPictureBox_Click(object sender, System.EventArgs e)
		{
            this.Dispose();
		}
		/// <summary>
		/// Shared by the bottom buttons; only ConfirmPictureBox changes image, and other senders do
		/// nothing.
		/// </summary>
		private void BottomButtons_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(sender.Equals(this.ConfirmPictureBox))
			{
				ConfirmPictureBox.Image	=	okMouseOverImage;
			}
		}

		private void BottomButtons_MouseLeave(object sender, System.EventArgs e)
		{
			if(sender.Equals(this.ConfirmPictureBox))
			{
				ConfirmPictureBox.Image	=	okImage;
			}
		}

		private void BottomButtons_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(sender.Equals(this.ConfirmPictureBox))
			{
				ConfirmPictureBox.Image	=	okMouseDownImage;
			}
		}

		/// <summary>
		/// Releasing the button restores the normal image through the leave handler.
		/// </summary>
		private void BottomButtons_MouseUp(object sender, System.EventArgs e)
		{
			BottomButtons_MouseLeave(sender, e);
		}

		/// <summary>
		/// Hides the form but keeps it alive, unlike the confirm path.
		/// </summary>
		private void cancelPictureBox_Click(object sender, System.EventArgs e)
		{
			this.Visible	=	false;
		}

	
		private void SendSuccessDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key value 13 disposes the form, like the confirm button.
			if(e.KeyValue == 13)
			{
				this.Dispose();
			}
		}

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Message 17 exits with code 0; every other message reaches the base handler
                // through finally.
                if (m.Msg == 17)
                {
                    System.Environment.Exit(0);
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

		/// <summary>
		/// Negative counts are shown as "0", so -3 displays "0" and 5 displays "5"; any exception
		/// while setting the text is swallowed and leaves the label unchanged.
		/// </summary>
		public void setLabelNoOfRecipient(int intNoOfRecipient)
		{
			try
			{
				if (intNoOfRecipient >= 0)
				{
					this.labelNoOfRecipients.Text	= intNoOfRecipient.ToString();
				}
				else
				{
					this.labelNoOfRecipients.Text = "0";
				}
			}
			catch {}
		}
	}
}
