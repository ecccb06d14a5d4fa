using System;
using System.Windows.Forms;

namespace LormeVik.AddressBook.Dialog
{
	public partial class RemoveForm
	{
		/// <summary>
		/// Loads the background and the Yes / No pictures, wires the drag, button and key handlers
		/// and shapes the window.
		/// </summary>
		private void RemoveForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.KeyPreview = true;
				loadImages();
				loadEventHandlers();
				setTransparentWindows();
				this.picBoxConfirmBtn.Image = imgConfirmBtn;
				this.picBoxCancelBtn.Image = imgCancelBtn;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("RemoveForm_Load: " + exp.ToString());
			}
		}
	}
}
