using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LormeVik.AnimationForm;
using LormeVik.DIYDialog;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The animation editor, the DIY dialog's animation page.
	/// </summary>
	public class AnimationTests
	{
		[Fact]
		public void OpenInvertFlipRotateAndSaveAPicture()
		{
			string dir = Path.Combine(Path.GetTempPath(), "animation-tests");
			Directory.CreateDirectory(dir);
			// Red on the top half, blue below.
			string picture = Path.Combine(dir, "frame.png");
			using (Bitmap bmp = new Bitmap(40, 30))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.FillRectangle(Brushes.Red, 0, 0, 40, 15);
					g.FillRectangle(Brushes.Blue, 0, 15, 40, 15);
				}
				bmp.Save(picture, ImageFormat.Png);
			}
			string saved = Path.Combine(dir, "saved.png");
			File.Delete(saved);

			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
			{
				dialog.Show();
				dialog.showVideoPanel();
				AnimationPanel panel = null;
				foreach (Control c in ((Control)Ui.Get(dialog, "contentPanel")).Controls)
					if (c is AnimationPanel && c.Visible)
						panel = (AnimationPanel)c;
				Assert.NotNull(panel);
				Application.DoEvents();

				Ui.Dialogs(delegate { Ui.Call(panel, "openPictureBox_Click", null, EventArgs.Empty); },
					delegate(Form d) { Ui.AnswerFileDialog(d, picture); });
				PictureBox shown = (PictureBox)Ui.Get(panel, "mainPictureBox");
				Assert.Equal(new Size(40, 30), shown.Image.Size);

				Ui.Call(panel, "negativePictureBox_Click", null, EventArgs.Empty);
				Ui.Call(panel, "flipPictureBox_Click", null, EventArgs.Empty);
				Ui.Dialogs(delegate { Ui.Call(panel, "rotatePictureBox_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					((TextBox)Ui.Get(d, "txtRotate")).Text = "90";
					Ui.Call(d, "ConfirmPictureBox_Click", null, EventArgs.Empty);
				});
				Assert.Equal(new Size(30, 40), shown.Image.Size);
				Assert.True(panel.IsSaveAnimation);

				Ui.Dialogs(delegate { Ui.Call(panel, "savePictureBox_Click", null, EventArgs.Empty); },
					delegate(Form d) { Ui.AnswerFileDialog(d, saved); });
				Assert.False(panel.IsSaveAnimation);
				using (Bitmap result = new Bitmap(saved))
				{
					Assert.Equal(new Size(30, 40), result.Size);
					// Inverted: red became cyan, blue yellow; flipped: yellow on top; turned a quarter
					// clockwise: the top half went to the right.
					Assert.Equal(Color.FromArgb(0, 255, 255).ToArgb(), result.GetPixel(5, 20).ToArgb());
					Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), result.GetPixel(25, 20).ToArgb());
				}
			}
		}
	}
}
