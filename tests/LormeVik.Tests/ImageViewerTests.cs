/*
 * Drives the image viewer by calling its private handlers with Ui.Call and reading its fields with
 * Ui.Get, while Ui.Dialogs catches and answers each modal dialog a step opens. One test opens a
 * generated picture, zooms, crops with simulated mouse drags, resizes and saves it. Another opens
 * a text file and expects the unsupported-format message, and the last takes a screen capture from
 * the contact list and looks for a known window in it. freshSettings runs first in each test so
 * stored sizes, crop points or zoom cannot change the sizes asserted.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.ImageViewer;
using LormeVik.UsersForm;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The image viewer opened from the main menu and from the contact list's capture item.
	/// </summary>
	public class ImageViewerTests
	{
		/// <summary>
		/// One folder is shared and reused across runs, so files in it are overwritten or deleted
		/// before use.
		/// </summary>
		static string folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "imageviewer-tests");
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// No sizes remembered from an earlier run; pictures shown at their own size.
		/// </summary>
		static void freshSettings()
		{
			// Blanking each key means a size or crop point saved by an earlier run cannot seed
			// this one.
			Global.mobileNo = "91230801";
			foreach (string key in new string[] { "SizeW", "SizeH", "SizeWP", "SizeHP", "CropX", "CropY" })
				Global.ini.IniWriteValue("ImageViewer", key, "");
			Global.ini.IniWriteValue("ImageViewer", "ZoomMode", "0");
		}

		/// <summary>
		/// Collects the text of every message box the action raises, in the order they appear. Each
		/// box is closed so the action can go on.
		/// </summary>
		static ArrayList messages(Action action)
		{
			ArrayList texts = new ArrayList();
			Ui.Dialogs(action, delegate(Form dialog)
			{
				texts.Add(Ui.Get(dialog, "msgbox_text"));
				dialog.Close();
			});
			return texts;
		}

		/// <summary>
		/// The viewer opened last.
		/// </summary>
		static ImageViewer.ImageViewer openedViewer()
		{
			// Walks all of Application.OpenForms, so when several viewers are open the last one in
			// the collection is returned. Returns null when none is open or all are disposed.
			ImageViewer.ImageViewer viewer = null;
			foreach (Form f in Application.OpenForms)
				if (f is ImageViewer.ImageViewer && !f.IsDisposed)
					viewer = (ImageViewer.ImageViewer)f;
			return viewer;
		}

		static void mouse(ImageViewer.ImageViewer viewer, string handler, int x, int y)
		{
			// Calls the handler directly with a left-button event at (x, y) in picture box
			// coordinates, so no real mouse input is involved.
			Ui.Call(viewer, handler, null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		static Image shown(ImageViewer.ImageViewer viewer)
		{
			return ((PictureBox)Ui.Get(viewer, "pictureBox1")).Image;
		}

		[Fact]
		public void OpenZoomCropResizeAndSaveAPicture()
		{
			freshSettings();
			// Each pixel tells where it came from: red = x, green = y.
			string picture = Path.Combine(folder(), "photo.png");
			using (Bitmap bmp = new Bitmap(400, 300))
			{
				for (int x = 0; x < 400; x++)
					for (int y = 0; y < 300; y++)
						bmp.SetPixel(x, y, Color.FromArgb(x % 256, y % 256, 128));
				bmp.Save(picture, ImageFormat.Png);
			}
			string saved = Path.Combine(folder(), "cropped.png");
			File.Delete(saved);

			using (MainForm.MainForm form = Ui.MainWindow())
			{
				Ui.Call(form, "menuItemImageViewer_Click", null, EventArgs.Empty);
				ImageViewer.ImageViewer viewer = openedViewer();
				Assert.NotNull(viewer);
				Application.DoEvents();

				// Opening raises exactly one dialog, the file chooser, which is answered with the
				// picture path. The window title then becomes that path.
				Assert.Equal(new string[] { "DialogForm" }, (string[])Ui.Dialogs(delegate { Ui.Call(viewer, "btnOpenFile_Click", null, EventArgs.Empty); },
					delegate(Form d) { Ui.AnswerFileDialog(d, picture); }).ToArray(typeof(string)));
				Assert.Equal(new Size(400, 300), shown(viewer).Size);
				Assert.Equal(picture, viewer.Text);

				Ui.Call(viewer, "rightClickZoomIn_Click", null, EventArgs.Empty);
				// One zoom step scales by 1.25, turning 400 x 300 into 500 x 375. Zoom normal
				// returns to the file's own size.
				Assert.Equal(new Size(500, 375), shown(viewer).Size);
				Ui.Call(viewer, "rightClickZoomNormal_Click", null, EventArgs.Empty);
				Assert.Equal(new Size(400, 300), shown(viewer).Size);

				// Crop with no size given: a free selection over the top-left quarter, whose
				// bottom-right handle is dragged out to 250 x 200 and which is then moved by (30, 10).
				Ui.Dialogs(delegate { Ui.Call(viewer, "btnCrop_Click", null, EventArgs.Empty); },
					delegate(Form d) { Assert.IsType<SizeForm>(d); Ui.Call(d, "buttonOK_Click", null, EventArgs.Empty); });
				// Accepting the size dialog unchanged puts the viewer in crop mode, which the
				// mouse handlers below depend on.
				Assert.True((bool)Ui.Get(viewer, "cropMode"));
				// Each drag is move, down, move, up; the first move places the cursor over the
				// handle so the press grabs it.
				mouse(viewer, "pictureBox1_MouseMove", 100, 75);
				mouse(viewer, "pictureBox1_MouseDown", 100, 75);
				mouse(viewer, "pictureBox1_MouseMove", 250, 200);
				mouse(viewer, "pictureBox1_MouseUp", 250, 200);
				// The second drag starts inside the selection at (50, 50) and ends at (80, 60). It
				// moves the selection by (30, 10) and keeps its 250 x 200 size.
				mouse(viewer, "pictureBox1_MouseMove", 50, 50);
				mouse(viewer, "pictureBox1_MouseDown", 50, 50);
				mouse(viewer, "pictureBox1_MouseMove", 80, 60);
				mouse(viewer, "pictureBox1_MouseUp", 80, 60);
				Ui.Call(viewer, "rightClickCropNow_Click", null, EventArgs.Empty);
				Assert.False((bool)Ui.Get(viewer, "cropMode"));
				Assert.Equal(new Size(250, 200), shown(viewer).Size);
				// The crop's top-left pixel came from source (30, 10), which shows the moved
				// rectangle was cut, not the first one.
				Color corner = ((Bitmap)shown(viewer)).GetPixel(0, 0);
				Assert.Equal(30, corner.R);
				Assert.Equal(10, corner.G);

				// Resize to 125 x 100 typed into the size dialog.
				Ui.Dialogs(delegate { Ui.Call(viewer, "btnResize_Click", null, EventArgs.Empty); }, delegate(Form d)
				{
					((TextBox)Ui.Get(d, "textBoxWidth")).Text = "125";
					((TextBox)Ui.Get(d, "textBoxHeight")).Text = "100";
					Ui.Call(d, "buttonOK_Click", null, EventArgs.Empty);
				});
				// Resize takes the typed sizes as they are, turning 250 x 200 into 125 x 100. It
				// marks the picture changed until it is saved.
				Assert.Equal(new Size(125, 100), shown(viewer).Size);
				Assert.True((bool)Ui.Get(viewer, "dirtyBit"));

				Ui.Dialogs(delegate { Ui.Call(viewer, "btnSave_Click", null, EventArgs.Empty); },
					delegate(Form d) { Ui.AnswerFileDialog(d, saved); });
				// Saving clears dirtyBit. The file is read back to check the saved size, not only
				// the shown one.
				Assert.False((bool)Ui.Get(viewer, "dirtyBit"));
				using (Image result = Image.FromFile(saved))
					Assert.Equal(new Size(125, 100), result.Size);
				viewer.Dispose();
			}
		}

		[Fact]
		public void AFileThatIsNoPictureGivesTheFormatMessage()
		{
			freshSettings();
			string notes = Path.Combine(folder(), "notes.txt");
			File.WriteAllText(notes, "no picture here");

			// The file path given to the constructor is loaded when the viewer is shown, so the
			// message appears during Show and DoEvents inside messages().
			ImageViewer.ImageViewer viewer = new ImageViewer.ImageViewer("", notes, false);
			ArrayList texts = messages(delegate { viewer.Show(); Application.DoEvents(); });
			Assert.Equal(new string[] { Global.Text_FormatNotSupported }, (string[])texts.ToArray(typeof(string)));
			// A failed load leaves no image in the picture box.
			Assert.Null(shown(viewer));
			viewer.Dispose();
		}

		[Fact]
		public void CaptureTheScreenFromTheContactList()
		{
			freshSettings();
			using (MainForm.MainForm form = Ui.MainWindow())
			using (Form marker = new Form())
			{
				// A magenta window that the capture must show where it stands.
				marker.FormBorderStyle = FormBorderStyle.None;
				// The window is borderless at a fixed place, so (400, 375), the centre of the 200
				// x 150 window at (300, 300), must read magenta in the capture.
				marker.StartPosition = FormStartPosition.Manual;
				marker.BackColor = Color.Magenta;
				marker.Bounds = new Rectangle(300, 300, 200, 150);
				marker.Show();
				// Pumps messages for about half a second so the window is painted before the
				// screen is captured.
				for (int i = 0; i < 10; i++)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(50);
				}

				AddrBookGlobal.addrBookDataList = new SortedList();
				AddrBookGlobal.addrBookDataList.Add("91230802", new AddrBookData("Friends", "Ann", "91230802", "101", "2", "V3", 3, 0, 1, "", "Ann", "", ""));
				UsersPanel panel = new UsersPanel();
				Global.UsersPanel = panel;
				panel.initIMTreeView(true, false, false);
				// The capture item acts on the selected contact, Ann, whose number later appears
				// in the viewer title.
				panel.tree.treeView1.SelectedNode = panel.tree.treeView1.Nodes[0].Nodes[0];

				// Only the capture form is expected. Its capture button is pressed, and the result
				// opens in a non-modal viewer, not as a dialog.
				ArrayList seen = Ui.Dialogs(delegate { Ui.Call(panel.tree, "MenuCapture_Click", null, EventArgs.Empty); },
					delegate(Form d) { Ui.Call(d, "btnCapture_Click", null, EventArgs.Empty); });
				Assert.Equal(new string[] { "CaptureForm" }, (string[])seen.ToArray(typeof(string)));

				ImageViewer.ImageViewer viewer = openedViewer();
				Assert.NotNull(viewer);
				Assert.True(viewer.Visible);
				Assert.Equal("91230802 - " + Global.Text_Screen, viewer.Text);
				Bitmap screen = (Bitmap)shown(viewer);
				// The whole primary screen is captured, so the marker pixel sits at its screen
				// coordinates.
				Assert.Equal(Screen.PrimaryScreen.Bounds.Size, screen.Size);
				Assert.Equal(Color.Magenta.ToArgb(), screen.GetPixel(400, 375).ToArgb());

				viewer.Dispose();
				panel.Dispose();
				Global.UsersPanel = null;
			}
		}
	}
}
