/*
 * Loads the re-login background from the embedded resources into bitmapBgPicture, with pure red
 * made transparent, and then attaches the form's drag handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Dialogs.ReLogin
{
	public partial class ReLoginDialog
	{
		/// <summary>
		/// 載入背景圖及拖曳事件
		/// </summary>
		private void ReLoginDialog_Load(object sender, System.EventArgs e)
		{
			try
			{
				// The resource name must match the embedded file exactly; a wrong name gives a
				// null stream, Image.FromStream throws, and the handlers below are never attached.
				bitmapBgPicture = new Bitmap(Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.Dialogs.ReLoginBg.png")));
				bitmapBgPicture.MakeTransparent(Color.Red);

				this.MouseDown += new MouseEventHandler(this.ReLoginDialog_MouseDown);
				this.MouseUp += new MouseEventHandler(this.ReLoginDialog_MouseUp);
				this.MouseMove += new MouseEventHandler(this.ReLoginDialog_MouseMove);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("ReLoginDialog_Load: " + exp.ToString());
			}
		}
	}
}
