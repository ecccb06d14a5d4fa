using System;
using System.Windows.Forms;

namespace LormeVik.SMSMessage.SMSSaveMessage
{
	public partial class SMSSaveMessageForm
	{
		/// <summary>
		/// Loads the pictures, wires the handlers, fills the grid from the store and syncs the scroll bar.
		/// setSMSMessageBoxPanelObj must have been called before the form is shown.
		/// </summary>
		private void SMSSaveMessageForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				loadImages();
				loadEventHandlers();
				objSaveMessageDataGrid.PreferredRowHeight = 24;
				objSaveMessageDataGrid.BackColor = System.Drawing.Color.Black;
				objSaveMessageDataGrid.ForeColor = System.Drawing.Color.White;
				setUpDataGrid();
				refreshScrollBar();
				setAllVisible();
				picBoxCloseBtn.Image = imgCloseBtn;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("SMSSaveMessageForm_Load: " + exp.ToString());
			}
		}
	}
}
