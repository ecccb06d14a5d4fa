/*
 * A borderless, always-on-top box that shows one message with picture buttons; subclasses can add
 * a second button and give OK their own action. Load fills in the background and button pictures
 * and hooks hover and press handlers onto every label except the message. Buttons added with
 * addButton before Load therefore look and behave like OK. Enter runs okButton_Click, Escape
 * disposes the form, and pressing the left button on the form or the message lets the user drag
 * the window. A session-end message exits the process at once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.Dialogs
{
	/// <summary>
	/// Borderless message box shared by the small message dialogs: background picture, one text,
	/// an OK picture button, Enter/Escape to close, dragged with the mouse.
	/// </summary>
	public class MessageDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Drag state: ptMouseCurrentPos is the pointer's last screen position and ptFormPos the
		/// window's position. Both are set on a left press and moved along in MouseMove while
		/// boolMouseDown is true.
		/// </summary>
		private Point ptMouseCurrentPos;
		private Point ptFormPos;
		private bool boolMouseDown = false;
		private Bitmap bitmapBgPicture;
		/// <summary>
		/// The normal, hovered and pressed pictures of a picture button, shared by every label
		/// except messageLabel.
		/// </summary>
		private Image okImage;
		private Image okMouseOverImage;
		private Image okMouseDownImage;
		protected System.Windows.Forms.Label messageLabel;
		protected System.Windows.Forms.Label okButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MessageDialog(string message)
		{
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			// The text is set only here; subclasses reach the label through the protected
			// messageLabel field.
			this.messageLabel.Text = message;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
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
		/// BackColor and TransparencyKey are the same LightGray, so any part of the form painted in
		/// that colour is see-through. Load also makes the background picture's red pixels
		/// transparent, so only the picture's other pixels remain visible. KeyPreview lets the form
		/// receive Enter and Escape before any child control does. The message label gets the drag
		/// handlers too, so grabbing the text also moves the window.
		/// </summary>
		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.BackColor = System.Drawing.Color.Transparent;
			this.messageLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.messageLabel.ForeColor = System.Drawing.Color.Black;
			this.messageLabel.Location = new System.Drawing.Point(20, 22);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(220, 52);
			this.messageLabel.TabIndex = 0;
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.messageLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MessageDialog_MouseDown);
			this.messageLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MessageDialog_MouseUp);
			this.messageLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MessageDialog_MouseMove);
			// 
			// okButton
			// 
			this.okButton.BackColor = System.Drawing.Color.Transparent;
			this.okButton.Location = new System.Drawing.Point(91, 80);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(77, 47);
			this.okButton.TabIndex = 1;
			this.okButton.Text = Global.Text_OK;
			this.okButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// MessageDialog
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.BackColor = System.Drawing.Color.LightGray;
			this.ClientSize = new System.Drawing.Size(260, 140);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.messageLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.Name = "MessageDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Global.Text_CoOL;
			this.TopMost = true;
			this.TransparencyKey = System.Drawing.Color.LightGray;
			this.Load += new System.EventHandler(this.MessageDialog_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MessageDialog_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MessageDialog_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MessageDialog_MouseMove);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MessageDialog_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		private void MessageDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				// new Bitmap copies the resource image so that MakeTransparent, a Bitmap method,
				// can turn its pure red pixels transparent; those spots then show the LightGray
				// that TransparencyKey cuts away.
				bitmapBgPicture = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));
				bitmapBgPicture.MakeTransparent(Color.Red);
				this.BackgroundImage = bitmapBgPicture;
				okImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmBtn.png"));
				okMouseOverImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseOverBtn.png"));
				okMouseDownImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseDownBtn.png"));
				// Runs only once, on Load: a label added with addButton after this gets neither
				// the pictures nor the hover and press handlers.
				foreach (Control control in this.Controls)
				{
					// Every picture button of the dialog (OK and any a subclass adds) gets the button pictures.
					if (control is Label && control != messageLabel)
					{
						((Label)control).Image = okImage;
						control.MouseEnter += new EventHandler(this.Buttons_MouseEnter);
						control.MouseLeave += new EventHandler(this.Buttons_MouseLeave);
						control.MouseDown += new MouseEventHandler(this.Buttons_MouseDown);
						control.MouseUp += new MouseEventHandler(this.Buttons_MouseUp);
					}
				}
			}
			catch (Exception exp)
			{
				// Shown only when Global.Debug is above 0; otherwise the dialog opens with only
				// the pictures that loaded before the failure.
				if (Global.Debug > 0)
					MessageBox.Show("MessageDialog_Load: " + exp.ToString());
			}
		}

		/// <summary>
		/// Adds a second picture button beside OK (OK moves to the left half).
		/// </summary>
		protected Label addButton(string text, EventHandler click)
		{
			// Layout for two buttons: the new one sits at x 131 and OK moves from 91 to 51. Both
			// are 77 wide in the 260 px dialog, which leaves 51 px on the left, a 3 px gap between
			// them and 52 px on the right.
			Label button = new Label();
			button.BackColor = Color.Transparent;
			button.Location = new Point(131, 80);
			button.Size = new Size(77, 47);
			button.Text = text;
			button.TextAlign = ContentAlignment.MiddleCenter;
			// The caller's handler is attached as given; the dialog closes only if that handler
			// closes it.
			button.Click += click;
			this.okButton.Location = new Point(51, 80);
			this.Controls.Add(button);
			return button;
		}

		/// <summary>
		/// Hover shows okMouseOverImage and leaving restores okImage. Pressing shows
		/// okMouseDownImage, and release goes back to the hover picture because the pointer is
		/// still over the button.
		/// </summary>
		private void Buttons_MouseEnter(object sender, System.EventArgs e)
		{
			((Label)sender).Image = okMouseOverImage;
		}

		private void Buttons_MouseLeave(object sender, System.EventArgs e)
		{
			((Label)sender).Image = okImage;
		}

		private void Buttons_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			((Label)sender).Image = okMouseDownImage;
		}

		private void Buttons_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			((Label)sender).Image = okMouseOverImage;
		}

		/// <summary>
		/// Virtual so that subclasses can give OK their own action. The Enter key calls it with a
		/// null sender and null arguments, so overrides must not use them. The base action disposes
		/// the form, which closes the dialog.
		/// </summary>
		protected virtual void okButton_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

		private void MessageDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter is OK; Escape closes as well.
			if (e.KeyCode == Keys.Enter)
			{
				okButton_Click(null, null);
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Escape disposes the form directly and never reaches an override of
				// okButton_Click.
				this.Dispose();
			}
		}

		private void MessageDialog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				boolMouseDown = true;
				// Control.MousePosition is in screen coordinates, so the same handlers work
				// whether the form or the message label raised the event.
				ptMouseCurrentPos = Control.MousePosition;
				ptFormPos = this.Location;
			}
		}

		private void MessageDialog_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				boolMouseDown = false;
			}
		}

		private void MessageDialog_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (boolMouseDown)
			{
				Point ptMouseNewPos = Control.MousePosition;
				// Moves the window by the pointer's change since the last event. With the window
				// at (100, 100), a press at (500, 300) and a move to (510, 305), ptFormPos becomes
				// (110, 105). The new pointer position is then kept, so the next step is measured
				// from it.
				ptFormPos.X = ptMouseNewPos.X - ptMouseCurrentPos.X + ptFormPos.X;
				ptFormPos.Y = ptMouseNewPos.Y - ptMouseCurrentPos.Y + ptFormPos.Y;
				this.Location = ptFormPos;
				ptMouseCurrentPos = ptMouseNewPos;
			}
		}

		/// <summary>
		/// Runs for every window message; only the session-end message is acted on before the
		/// normal handling.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				// 0x11 is WM_QUERYENDSESSION: the program ends with the session.
				if (m.Msg == 0x11)
				{
					Environment.Exit(0);
				}
			}
			catch
			{
			}
			finally
			{
				// Placed in finally so that every message that does not end the process still
				// reaches the base handling; the empty catch keeps an exception in the test from
				// stopping it.
				base.WndProc(ref m);
			}
		}
	}
}
