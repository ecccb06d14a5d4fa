using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using LormeVik.AddressBook;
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
		static readonly string dir = Path.Combine(Path.GetTempPath(), "animation-tests");

		/// <summary>
		/// The animation page of a shown DIY dialog, with a picture opened: red on the top half, blue below.
		/// </summary>
		static AnimationPanel open(DIYFormDialog dialog)
		{
			Directory.CreateDirectory(dir);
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
			return panel;
		}

		static void save(AnimationPanel panel, string file)
		{
			File.Delete(file);
			Ui.Dialogs(delegate { Ui.Call(panel, "savePictureBox_Click", null, EventArgs.Empty); },
				delegate(Form d) { Ui.AnswerFileDialog(d, file); });
		}

		/// <summary>
		/// The colour the screen shows at a point of the picture box, once the window has painted.
		/// </summary>
		static int onScreen(PictureBox box, int x, int y)
		{
			for (int i = 0; i < 10; i++, System.Threading.Thread.Sleep(50))
				Application.DoEvents();
			using (Bitmap screen = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(screen))
					g.CopyFromScreen(box.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
				return screen.GetPixel(0, 0).ToArgb();
			}
		}

		[Fact]
		public void OpenInvertFlipRotateBlurAndSaveAPicture()
		{
			string saved = Path.Combine(dir, "saved.png");
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
			{
				AnimationPanel panel = open(dialog);
				PictureBox shown = (PictureBox)Ui.Get(panel, "mainPictureBox");
				Assert.Equal(new Size(40, 30), shown.Image.Size);

				// Each result shows on the screen (the picture box's top 4 rows lie above its panel).
				Ui.Call(panel, "negativePictureBox_Click", null, EventArgs.Empty);
				Assert.Equal(Color.Cyan.ToArgb(), onScreen(shown, 5, 8));
				Ui.Call(panel, "flipPictureBox_Click", null, EventArgs.Empty);
				Assert.Equal(Color.Yellow.ToArgb(), onScreen(shown, 5, 8));
				Ui.Dialogs(delegate { Ui.Call(panel, "rotatePictureBox_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					((TextBox)Ui.Get(d, "txtRotate")).Text = "90";
					Ui.Call(d, "ConfirmPictureBox_Click", null, EventArgs.Empty);
				});
				Ui.Call(panel, "blurPictureBox_Click", null, EventArgs.Empty);
				Assert.Equal(Color.Yellow.ToArgb(), onScreen(shown, 25, 20));
				Assert.Equal(new Size(30, 40), shown.Image.Size);
				Assert.True(panel.IsSaveAnimation);

				save(panel, saved);
				Assert.False(panel.IsSaveAnimation);
				using (Bitmap result = new Bitmap(saved))
				{
					Assert.Equal(new Size(30, 40), result.Size);
					// Inverted: red became cyan, blue yellow; flipped: yellow on top; turned a quarter
					// clockwise: the top half went to the right; blurred: the halves' insides stay.
					Assert.Equal(Color.FromArgb(0, 255, 255).ToArgb(), result.GetPixel(5, 20).ToArgb());
					Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), result.GetPixel(25, 20).ToArgb());
				}
			}
		}

		[Fact]
		public void SentToTwoNumbersAsSaved()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYSMS))
			{
				gateway.LogIn("91230911");
				AddrBookGlobal.addrBookDataList = new SortedList();
				AnimationPanel panel = open(dialog);
				Ui.Call(panel, "negativePictureBox_Click", null, EventArgs.Empty);
				string saved = Path.Combine(dir, "sent.jpg");
				save(panel, saved);

				// 123 is too short for a mobile number and is left out.
				TextBox people = (TextBox)Ui.Get(panel, "txtBoxPeople");
				people.Text = "91230912,123,91230913";
				string count = null;
				Ui.Dialogs(delegate { Ui.Call(panel, "btnConfirmSend_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					count = ((Label)Ui.Get(d, "labelNoOfRecipients")).Text;
					d.Close();
				});
				Assert.Equal("2", count);
				Assert.Equal("", people.Text);
				string[] sent = File.ReadAllLines(Path.Combine(gateway.Data, "sent", "91230911.txt"));
				Assert.Equal(1, sent.Length);
				Assert.Equal("103|91230912,91230913", sent[0].Split('|')[1] + "|" + sent[0].Split('|')[2]);
				Assert.Equal(File.ReadAllBytes(saved), File.ReadAllBytes(Path.Combine(gateway.Data, "sent", sent[0].Split('|')[3])));
			}
		}
	}
}
