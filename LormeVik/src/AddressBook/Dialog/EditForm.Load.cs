using System;
using System.Windows.Forms;

namespace LormeVik.AddressBook.Dialog
{
	public partial class EditForm
	{
		/// <summary>
		/// Loads the pictures, wires the drag and button handlers, shapes the window and fills the
		/// group, brand and contact fields of the selected number.
		/// </summary>
		private void EditForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				loadImages();
				loadEventHandlers();
				setTransparentWindows();
				this.picBoxConfirmBtn.Image = imgConfirmBtn;
				this.picBoxCancelBtn.Image = imgCancelBtn;
				loadGroup();
				loadMobileType();
				loadTextFields();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("EditForm_Load: " + exp.ToString());
			}
		}
	}
}
