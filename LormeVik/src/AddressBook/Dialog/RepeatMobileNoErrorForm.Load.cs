using System;
using System.Windows.Forms;

namespace LormeVik.AddressBook.Dialog
{
	public partial class RepeatMobileNoErrorForm
	{
		/// <summary>
		/// Loads the background, wires the drag and Escape handlers and shapes the window.
		/// </summary>
		private void RepeatMobileNoErrorForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.KeyPreview = true;
				loadImages();
				loadEventHandlers();
				setTransparentWindows();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("RepeatMobileNoErrorForm_Load: " + exp.ToString());
			}
		}
	}
}
