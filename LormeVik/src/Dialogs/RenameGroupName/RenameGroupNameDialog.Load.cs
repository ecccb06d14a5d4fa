/*
 * Loads the shared small-dialog background into Logo with pure red made transparent, attaches the
 * drag handlers and then fills the dialog through loadGroup.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Dialogs.RenameGroupName
{
	public partial class RenameGroupNameDialog
	{
		/// <summary>
		/// 載入背景圖、拖曳事件及群組清單
		/// </summary>
		private void RenameGroupNameDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				Logo = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.ShareImages.SmallDialogBg.png")));
				Logo.MakeTransparent(Color.Red);

				this.MouseDown += new MouseEventHandler(this.RenameGroupNameDialog_MouseDown);
				this.MouseUp += new MouseEventHandler(this.RenameGroupNameDialog_MouseUp);
				this.MouseMove += new MouseEventHandler(this.RenameGroupNameDialog_MouseMove);

				// Runs last, so an exception in any earlier step also leaves loadGroup uncalled;
				// the exception is shown only when Global.Debug is above 0.
				loadGroup();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("RenameGroupNameDialog_Load: " + exp.ToString());
			}
		}
	}
}
