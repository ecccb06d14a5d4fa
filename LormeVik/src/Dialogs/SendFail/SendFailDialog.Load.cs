/*
 * Prepares the send-failure dialog on Load. It takes the background into Logo with pure red made
 * transparent and loads the normal, hovered and pressed confirm pictures. It then attaches the
 * form's drag and key handlers and the confirm box's mouse handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Dialogs.SendFail
{
	public partial class SendFailDialog
	{
		/// <summary>
		/// Loads the background and the OK button pictures and wires the drag, button and key handlers.
		/// </summary>
		private void SendFailDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.Logo = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Dialogs.SendFailBg.png")));
				this.Logo.MakeTransparent(Color.Red);
				// All three pictures are loaded before any handler is attached, so they are in
				// place by the first mouse event on the confirm box.
				okImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmBtn.png"));
				okMouseOverImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseOverBtn.png"));
				okMouseDownImage = Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.confirmMouseDownBtn.png"));
				// The confirm box starts with the normal picture.
				this.ConfirmPictureBox.Image = okImage;

				// These handlers sit after the picture loads in the same try, so a missing
				// resource leaves the dialog without dragging, without key handling and without
				// button feedback.
				this.MouseDown += new MouseEventHandler(this.SendFailDialog_MouseDown);
				this.MouseUp += new MouseEventHandler(this.SendFailDialog_MouseUp);
				this.MouseMove += new MouseEventHandler(this.SendFailDialog_MouseMove);
				// KeyDown is attached only here on Load, so key presses before Load reach no
				// handler of this dialog.
				this.KeyDown += new KeyEventHandler(this.SendFailDialog_KeyDown);
				this.ConfirmPictureBox.MouseMove += new MouseEventHandler(this.BottomButtons_MouseMove);
				this.ConfirmPictureBox.MouseLeave += new EventHandler(this.BottomButtons_MouseLeave);
				this.ConfirmPictureBox.MouseDown += new MouseEventHandler(this.BottomButtons_MouseDown);
				this.ConfirmPictureBox.MouseUp += new MouseEventHandler(this.BottomButtons_MouseUp);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("SendFailDialog_Load: " + exp.ToString());
			}
		}
	}
}
