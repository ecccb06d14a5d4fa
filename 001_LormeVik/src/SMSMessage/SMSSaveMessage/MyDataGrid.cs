using System;
using System.Windows.Forms;

namespace LormeVik.SMSMessage.SMSSaveMessage
{
	/// <summary>
	/// The saved-messages grid; its own scroll bars are shrunk to nothing and the form's CoolScrollBar follows
	/// the vertical one.
	/// </summary>
	public class MyDataGrid : System.Windows.Forms.DataGrid
	{
		public MyDataGrid()
		{
			try
			{
				this.VertScrollBar.Width = 0;
				this.VertScrollBar.Height = 0;
				this.HorizScrollBar.Width = 0;
				this.HorizScrollBar.Height = 0;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("MyDataGrid: " + exp.ToString());
			}
		}

		public System.Windows.Forms.ScrollBar getVerScrollBar()
		{
			return this.VertScrollBar;
		}
	}
}
