using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Dialogs.AuthenticationDialog
{
	public partial class AuthenticationDialog
	{
		/// <summary>
		/// Takes the background from the hidden picBoxBgImage and wires the drag handlers and Enter in the code box.
		/// </summary>
		private void AuthenticationFailDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				Logo = new Bitmap(picBoxBgImage.Image);
				Logo.MakeTransparent(Color.Red);

				this.MouseDown += new MouseEventHandler(this.AuthenticationFailDialog_MouseDown);
				this.MouseUp += new MouseEventHandler(this.AuthenticationFailDialog_MouseUp);
				this.MouseMove += new MouseEventHandler(this.AuthenticationFailDialog_MouseMove);
				this.authCodeTextBox.KeyPress += new KeyPressEventHandler(this.authCodeTextBox_KeyPress);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("AuthenticationFailDialog_Load: " + exp.ToString());
			}
		}
	}
}
