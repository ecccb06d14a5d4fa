/*
 * Borderless, always-on-top window that shows a resource image and a picture-box confirm button,
 * and closes by disposing itself. Dragging is split across three handlers that share mouseDown and
 * the last cursor and form positions: the press records them, each move shifts the form by the
 * cursor's change, and the release stops it. The BottomButtons handlers swap the confirm button's
 * image between normal, hover and pressed states. Receiving window message 17 ends the whole
 * process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace LormeVik.Dialogs.SendFail
{
	public partial class SendFailDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cursor position in screen coordinates at the last drag step; the next move subtracts it
		/// from the new cursor position to get the offset.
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
		/// Set only between a left press and release; MouseMove moves the form only while it is
		/// true.
		/// </summary>
		private bool							mouseDown = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SendFailDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent, so this icon from the assembly's embedded resource
			// replaces the one the designer code set.
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}
 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit dispose; the base class is
			// disposed in both cases.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SendFailDialog));
            this.ConfirmPictureBox = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // ConfirmPictureBox
            // 
            this.ConfirmPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("ConfirmPictureBox.Image")));
            this.ConfirmPictureBox.Location = new System.Drawing.Point(146, 128);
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
            this.pictureBox1.Location = new System.Drawing.Point(35, 73);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(300, 50);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // SendFailDialog
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(368, 200);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ConfirmPictureBox);
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SendFailDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CoOL!";
            this.TransparencyKey = System.Drawing.SystemColors.Control;
            this.Load += new System.EventHandler(this.SendFailDialog_Load);
            this.TopMost = true;
            this.ResumeLayout(false);

		}
		#endregion

		#region 放置視窗重設界限事件及DRAG喇
		/// <summary>
		/// Only the left button starts a drag, and it records where the cursor and the form are at
		/// that moment.
		/// </summary>
		private void SendFailDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = true;
				this.MouseCurrrnetPos = Cursor.Position;
				this.formPos = this.Location;
			}
		}

		private void SendFailDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.mouseDown = false;
			}
		}


		/// <summary>
		/// Cursor.Position is used rather than e.Location, so the offset is in screen coordinates
		/// and does not change as the form moves under the cursor.
		/// </summary>
		private void SendFailDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.mouseDown)
			{
				MouseNewPos	= Cursor.Position;

				// Example: press at cursor (500,300) with the form at (100,100), then move to
				// (510,305), giving 510-500+100=110 and 305-300+100=105, so the form goes to
				// (110,105).
				formNewPos.X =  MouseNewPos.X - MouseCurrrnetPos.X + formPos.X;
				formNewPos.Y =  MouseNewPos.Y - MouseCurrrnetPos.Y + formPos.Y;
				this.Location = formNewPos;
				// Both reference points move forward, so the next step adds only the change since
				// this step.
				formPos			=	formNewPos;
				MouseCurrrnetPos	=	MouseNewPos;
			}
		}
		#endregion

		#region 畫圖
		/// <summary>
		/// Draws Logo at the client origin and does not call the base implementation.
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
		/// Handlers shared by the bottom buttons; any sender other than ConfirmPictureBox is
		/// ignored.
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
		/// Releasing the button restores the normal image, the same as leaving it.
		/// </summary>
		private void BottomButtons_MouseUp(object sender, System.EventArgs e)
		{
			BottomButtons_MouseLeave(sender, e);
		}

		/// <summary>
		/// Hides the form without disposing it, so it can be shown again.
		/// </summary>
		private void cancelPictureBox_Click(object sender, System.EventArgs e)
		{
			this.Visible	=	false;
		}

	
		private void SendFailDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Key value 13 disposes the form, the same way the confirm button does.
			if(e.KeyValue == 13)
			{
				this.Dispose();
			}
		}

        protected override void WndProc(ref Message m)
        {
            try
            {
                // Message 17 exits the process with code 0; other messages reach the base handler
                // through the finally block.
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
