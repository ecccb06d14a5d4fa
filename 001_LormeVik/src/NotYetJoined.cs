// Declarations of the classes of areas that have not joined the build yet, with only the members
// that joined code calls. Each area's issue deletes its part here when it brings the real classes in.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Setting
{
	public class SettingDialog : Form
	{
		public void mp3CoolToggleButton_Click(object sender, EventArgs e) { }
	}
}

namespace LormeVik.AboutBox
{
	public class AboutBoxDialog : Form
	{
	}
}
