/*
 * Borderless window that shows a resource image above a picture-box confirm button and closes by
 * disposing itself. The mouse handlers drag the form: the left press records the cursor and form
 * positions, each move while mouseDown is set shifts the form by the cursor's change, and the
 * release clears the flag. The BottomButtons handlers swap the confirm image among normal, hover
 * and pressed images. Receiving window message 17 exits the whole process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace LormeVik.Dialogs.SubscriptionSuccess
{
	public partial class SubscriptionSuccessDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Screen position of the cursor at the last drag step, the baseline for the next offset.
		/// </summary>
		private System.Drawing.Point MouseCurrrnetPos = new System.Drawing.Point();
		private System.Drawing.Point MouseNewPos = new System.Drawing.Point();
		/// <summary>
		/// Form location that goes with MouseCurrrnetPos; each drag step adds the cursor offset to
		/// it.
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
		/// Set by a left press and cleared by a left release; MouseMove acts only while it is true.
		/// </summary>
		private bool							mouseDown = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SubscriptionSuccessDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Runs after InitializeComponent, so this embedded icon wins over the designer's
            // resource icon.
            this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}
 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are disposed only when disposing is true; base.Dispose runs either
			// way.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SubscriptionSuccessDialog));
            this.ConfirmPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // ConfirmPictureBox
            // 
            this.ConfirmPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ConfirmPictureBox.Image")));
            this.ConfirmPictureBox.Location = new System.Drawing.Point(89, 75);
            this.ConfirmPictureBox.Name = "ConfirmPictureBox";
            this.ConfirmPictureBox.Size = new System.Drawing.Size(77, 47);
            this.ConfirmPictureBox.TabIndex = 1;
            this.ConfirmPictureBox.TabStop = false;
            this.ConfirmPictureBox.Click += new System.EventHandler(this.OKPictureBox_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(66, 42);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(128, 31);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // SubscriptionSuccessDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(260, 140);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ConfirmPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SubscriptionSuccessDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.SubscriptionSuccessDialog_Load);
            this.ResumeLayout(false);

		}
		#endregion

		#region 放置視窗重設界限事件及DRAG喇
		/// <summary>
		/// Only the left button starts a drag.
		/// </summary>
		private void SubscriptionSuccessDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = true;
				this.MouseCurrrnetPos = Cursor.Position;
				this.formPos = this.Location;
			}
		}

		private void SubscriptionSuccessDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = false;
			}
		}


		private void SubscriptionSuccessDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.mouseDown)
			{
				// Screen coordinates keep the offset steady while the form itself moves under the
				// cursor.
				MouseNewPos	= Cursor.Position;

				// Example: press at cursor (300,300) with the form at (20,40), then move to
				// (330,290), giving 330-300+20=50 and 290-300+40=30, so the form goes to (50,30).
				formNewPos.X =  MouseNewPos.X - MouseCurrrnetPos.X + formPos.X;
				formNewPos.Y =  MouseNewPos.Y - MouseCurrrnetPos.Y + formPos.Y;
				this.Location = formNewPos;
				// Moving both references forward means each step adds only the change since the
				// previous event.
				formPos			=	formNewPos;
				MouseCurrrnetPos	=	MouseNewPos;
			}
		}
		#endregion

		#region 畫圖
		/// <summary>
		/// Draws Logo at (0,0) and does not call the base implementation.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.DrawImage(this.Logo,0,0);
		}
		#endregion




		/// <summary>
		/// Disposing destroys the window, so this instance cannot be shown again.
		/// </summary>
		private void OKPictureBox_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}
		/// <summary>
		/// Shared by the bottom buttons; senders other than ConfirmPictureBox are ignored.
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
		/// Hides without disposing, so the form can be shown again.
		/// </summary>
		private void cancelPictureBox_Click(object sender, System.EventArgs e)
		{
			this.Visible	=	false;
		}

	
		private void SubscriptionSuccessDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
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
                // Message 17 exits with code 0; other messages reach the base handler through the
                // finally block.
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

	}
}
