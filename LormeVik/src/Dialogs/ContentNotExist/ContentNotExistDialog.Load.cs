/*
 * Loads the shared small-dialog background from the embedded resources into bitmapBgPicture,
 * turning pure red pixels transparent, and then attaches the form's drag handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Dialogs.ContentNotExist
{
	public partial class ContentNotExistDialog
	{
		/// <summary>
		/// Loads the background picture and wires the drag handlers.
		/// </summary>
		private void ContentNotExistDialog_Load(object sender, System.EventArgs e)
		{
			// The picture is loaded first inside the same try, so a missing resource also skips
			// the handler wiring; the error is shown only when Global.Debug is above 0.
			try
			{
				bitmapBgPicture = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));
				bitmapBgPicture.MakeTransparent(Color.Red);

				this.MouseDown += new MouseEventHandler(this.ContentNotExistDialog_MouseDown);
				this.MouseUp += new MouseEventHandler(this.ContentNotExistDialog_MouseUp);
				this.MouseMove += new MouseEventHandler(this.ContentNotExistDialog_MouseMove);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("ContentNotExistDialog_Load: " + exp.ToString());
			}
		}
	}
}
