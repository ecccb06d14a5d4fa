/*
 * Exercises the wallpaper editor inside the DIY dialog by calling its private handlers and reading
 * pixels back from the panel's private bitmap. Small helpers show the dialog, simulate mouse
 * drags, count non-white pixels and compare colours with a tolerance. The tests cover the drawing
 * tools with undo and redo, the dropper, the selection and zoom, opening a dropped picture, the
 * filters and saving, and sending. Sending runs against a GatewayProcess, and the log it writes is
 * read back to see what was sent to whom. Files live in one shared temp folder.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LormeVik.AddressBook;
using LormeVik.DIYDialog;
using LormeVik.WallPaperForm;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The wallpaper editor, the DIY dialog's wallpaper page.
	/// </summary>
	public class WallPaperTests
	{
		/// <summary>
		/// One folder under the temp path is shared by every test; CreateDirectory does nothing if
		/// it already exists.
		/// </summary>
		static string folder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "wallpaper-tests");
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// The dialog is shown before the panel is fetched, and DoEvents runs the messages that
		/// Show queued before any handler is called.
		/// </summary>
		static WallPaperPanel show(DIYFormDialog dialog)
		{
			dialog.Show();
			WallPaperPanel panel = dialog.getWallPaperPanel();
			Application.DoEvents();
			return panel;
		}

		static Bitmap canvas(WallPaperPanel panel)
		{
			// Read afresh at each use, so a bitmap swapped in by an operation is the one
			// inspected.
			return (Bitmap)Ui.Get(panel, "bitmap");
		}

		static void click(object o, string handler)
		{
			Ui.Call(o, handler, null, EventArgs.Empty);
		}

		static void mouse(WallPaperPanel panel, string handler, int x, int y, MouseButtons button)
		{
			Ui.Call(panel, handler, null, new MouseEventArgs(button, 1, x, y, 0));
		}

		/// <summary>
		/// A drag is a down, a move to the midpoint, a move to the end and an up; 10,10 to 60,10
		/// passes through 35,10.
		/// </summary>
		static void drag(WallPaperPanel panel, int x1, int y1, int x2, int y2)
		{
			mouse(panel, "mainPictureBox_MouseDown", x1, y1, MouseButtons.Left);
			mouse(panel, "mainPictureBox_MouseMove", (x1 + x2) / 2, (y1 + y2) / 2, MouseButtons.Left);
			mouse(panel, "mainPictureBox_MouseMove", x2, y2, MouseButtons.Left);
			mouse(panel, "mainPictureBox_MouseUp", x2, y2, MouseButtons.Left);
		}

		/// <summary>
		/// Counts pixels whose ARGB is not opaque white; Right and Bottom are exclusive, so a 30 by
		/// 10 area yields at most 300.
		/// </summary>
		static int painted(Bitmap image, Rectangle area)
		{
			int count = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (image.GetPixel(x, y).ToArgb() != Color.White.ToArgb())
						count++;
			return count;
		}

		static bool near(Color expected, Color actual)
		{
			// Each channel must differ by under 40, which tolerates blur, rotation resampling and
			// JPEG loss.
			return Math.Abs(expected.R - actual.R) < 40 && Math.Abs(expected.G - actual.G) < 40 && Math.Abs(expected.B - actual.B) < 40;
		}

		static ArrayList send(WallPaperPanel panel, string label = null)
		{
			// The assertions show it returns the names of the dialogs seen, or, with a label name
			// given, the values that label shows.
			return Ui.WorkerDialogs(delegate { click(panel, "btnConfirmSend_Click"); }, "uploadDIYImage", label);
		}

		[Fact]
		public void ServiceMenuOpensTheEditorOnABlankCanvasAndTheToolsDraw()
		{
			Bitmap blank = null;
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				Ui.Dialogs(delegate { click(form, "menuItemWallpaper_Click"); }, delegate(Form d)
				{
					// Copied so the canvas can still be inspected after the dialog is closed.
					blank = new Bitmap(canvas(((DIYFormDialog)d).getWallPaperPanel()));
					d.Close();
				});
			}
			Assert.NotNull(blank);
			// A fresh editor starts with every pixel white.
			Assert.Equal(0, painted(blank, new Rectangle(0, 0, blank.Width, blank.Height)));

			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper))
			{
				WallPaperPanel panel = show(dialog);
				((Label)Ui.Get(panel, "colorLabel")).BackColor = Color.Red;

				click(panel, "lineToggleButton_Click");
				drag(panel, 10, 10, 60, 10);
				// 35,10 is the middle of the 10,10 to 60,10 line.
				Assert.Equal(Color.Red.ToArgb(), canvas(panel).GetPixel(35, 10).ToArgb());

				click(panel, "rectangleToggleButton_Click");
				drag(panel, 10, 30, 60, 60);
				// The rectangle 10,30 to 60,60 is filled: the 30 by 10 area inside it is all 300
				// pixels painted, and the strip from x 62 to 68 stays white.
				Assert.Equal(300, painted(canvas(panel), new Rectangle(20, 40, 30, 10)));
				Assert.Equal(0, painted(canvas(panel), new Rectangle(62, 30, 6, 30)));

				click(panel, "ellipseToggleButton_Click");
				drag(panel, 70, 30, 110, 70);
				// The ellipse in 70,30 to 110,70 centres on 90,50, so the 10 by 10 square there is
				// fully painted while the bounding corner stays white.
				Assert.Equal(100, painted(canvas(panel), new Rectangle(85, 45, 10, 10)));
				Assert.Equal(0, painted(canvas(panel), new Rectangle(70, 30, 4, 4)));

				click(panel, "brushToggleButton_Click");
				drag(panel, 10, 90, 60, 90);
				Assert.True(painted(canvas(panel), new Rectangle(10, 85, 50, 10)) > 50);

				// Text: typed into the tool's box, committed with Escape.
				click(panel, "typeToggleButton_Click");
				// With the text tool a click places the typing box; the KeyUp for Escape commits
				// the text onto the canvas.
				mouse(panel, "mainPictureBox_MouseDown", 10, 110, MouseButtons.Left);
				mouse(panel, "mainPictureBox_MouseUp", 10, 110, MouseButtons.Left);
				click(panel, "mainPictureBox_Click");
				TextBox typing = ((DrawText)Ui.Get(panel, "drawText")).textBox1;
				typing.Text = "Hello";
				Ui.Call(panel, "drawText_textBox1_KeyUp", typing, new KeyEventArgs(Keys.O));
				Ui.Call(panel, "drawText_textBox1_KeyUp", typing, new KeyEventArgs(Keys.Escape));
				Assert.True(painted(canvas(panel), new Rectangle(10, 110, 60, 20)) > 10);

				// Undo takes the text away, redo brings it back.
				click(panel, "undoCoolButton_Click");
				// Undo removes only the last step, the text, so that area is white again.
				Assert.Equal(0, painted(canvas(panel), new Rectangle(10, 110, 60, 20)));
				click(panel, "redoCoolButton_Click");
				Assert.True(painted(canvas(panel), new Rectangle(10, 110, 60, 20)) > 10);
			}
		}

		[Fact]
		public void DropperSelectionMoveAndZoom()
		{
			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper))
			{
				WallPaperPanel panel = show(dialog);
				Label colour = (Label)Ui.Get(panel, "colorLabel");
				colour.BackColor = Color.Blue;
				// The pen width is set through reflection on its Value property; the value must be
				// a decimal.
				Ui.Get(panel, "nudPenWidth").GetType().GetProperty("Value").SetValue(Ui.Get(panel, "nudPenWidth"), 5m, null);
				click(panel, "lineToggleButton_Click");
				drag(panel, 10, 20, 50, 20);

				colour.BackColor = Color.Black;
				click(panel, "dropperToggleButton_Click");
				// The dropper copies the colour under the cursor into colorLabel, replacing black
				// with the line's blue.
				mouse(panel, "mainPictureBox_MouseDown", 30, 20, MouseButtons.Left);
				Assert.Equal(Color.Blue.ToArgb(), colour.BackColor.ToArgb());

				// Select the line and move the selection 40 pixels down.
				click(panel, "selectionToggleButton_Click");
				// Selecting 5,10 to 55,30 lifts a 50 by 20 floating picture box holding the line.
				drag(panel, 5, 10, 55, 30);
				PictureBox floating = (PictureBox)Ui.Get(panel, "internalPictureBox");
				Assert.True(floating.Visible);
				Assert.Equal(new Size(50, 20), floating.Size);
				// Dragging the floating box from y 10 to y 50 moves it 40 down, so the line at y
				// 20 ends up at y 60.
				mouse(panel, "internalPictureBox_MouseDown", 10, 10, MouseButtons.Left);
				mouse(panel, "internalPictureBox_MouseMove", 10, 50, MouseButtons.Left);
				mouse(panel, "internalPictureBox_MouseUp", 10, 50, MouseButtons.Left);
				Assert.Equal(Color.Blue.ToArgb(), canvas(panel).GetPixel(30, 60).ToArgb());

				PictureBox shown = (PictureBox)Ui.Get(panel, "mainPictureBox");
				int width = shown.Width;
				// Each zoom button zooms once; on the canvas a left click zooms in, a right click out.
				click(panel, "zoomToggleButton_Click");
				// The zoom button doubles the width; a left click doubles it again, to four times.
				Assert.Equal(width * 2, shown.Width);
				mouse(panel, "mainPictureBox_MouseDown", 10, 10, MouseButtons.Left);
				Assert.Equal(width * 4, shown.Width);
				click(panel, "zoomOutToggleButton_Click");
				mouse(panel, "mainPictureBox_MouseDown", 10, 10, MouseButtons.Right);
				mouse(panel, "mainPictureBox_MouseDown", 10, 10, MouseButtons.Right);
				// Zoom out halves: 4w becomes 2w, then w and w/2 after the two right clicks.
				Assert.Equal(width / 2, shown.Width);
			}
		}

		[Fact]
		public void APictureDroppedOnTheMainWindowOpensInTheEditor()
		{
			// A plain green 60 by 80 picture, so any centre pixel proves it was loaded.
			string picture = Path.Combine(folder(), "dropped.png");
			using (Bitmap bmp = new Bitmap(60, 80))
			{
				using (Graphics g = Graphics.FromImage(bmp))
					g.Clear(Color.Green);
				bmp.Save(picture, ImageFormat.Png);
			}
			Color centre = Color.Empty;
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				// openDIY takes a string array of paths, the shape a file drop hands over.
				Ui.Dialogs(delegate { Ui.Call(form, "openDIY", new object[] { new string[] { picture } }); }, delegate(Form d)
				{
					Bitmap image = canvas(((DIYFormDialog)d).getWallPaperPanel());
					centre = image.GetPixel(image.Width / 2, image.Height / 2);
					d.Close();
				});
			}
			Assert.Equal(Color.Green.ToArgb(), centre.ToArgb());
		}

		[Fact]
		public void FiltersRotateBrightnessAndTemplateShowInTheSavedJpeg()
		{
			// Quadrants: red, lime / blue, white.
			string picture = Path.Combine(folder(), "quadrants.png");
			// A 176 by 220 picture split into four 88 by 110 quadrants.
			using (Bitmap bmp = new Bitmap(176, 220))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.FillRectangle(Brushes.Red, 0, 0, 88, 110);
					g.FillRectangle(Brushes.Lime, 88, 0, 88, 110);
					g.FillRectangle(Brushes.Blue, 0, 110, 88, 110);
					g.FillRectangle(Brushes.White, 88, 110, 88, 110);
				}
				bmp.Save(picture, ImageFormat.Png);
			}
			string saved = Path.Combine(folder(), "edited.jpg");
			File.Delete(saved);
			Ui.Shipped("template");

			using (DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper))
			{
				WallPaperPanel panel = show(dialog);
				// Loads the file onto the canvas; the top-left quadrant is red before any filter.
				dialog.showDIYWallpaperPanel(picture);
				Bitmap image = canvas(panel);
				int w = image.Width, h = image.Height;
				Assert.Equal(Color.Red.ToArgb(), image.GetPixel(w / 4, h / 4).ToArgb());

				// Mirror, flip, negative: white, blue / lime, red become black, yellow / magenta, cyan.
				click(panel, "hFlipcoolButton_Click");
				click(panel, "vflipCoolButton_Click");
				click(panel, "mirrorCoolButton_Click");
				image = canvas(panel);
				Assert.Equal(Color.Black.ToArgb(), image.GetPixel(w / 4, h / 4).ToArgb());
				Assert.Equal(Color.FromArgb(255, 255, 0).ToArgb(), image.GetPixel(3 * w / 4, h / 4).ToArgb());
				Assert.Equal(Color.FromArgb(255, 0, 255).ToArgb(), image.GetPixel(w / 4, 3 * h / 4).ToArgb());

				// Half a turn: cyan, magenta / yellow, black.
				Ui.Dialogs(delegate { click(panel, "rotateCoolButton_Click"); }, delegate(Form d)
				{
					((TextBox)Ui.Get(d, "txtRotate")).Text = "180";
					click(d, "ConfirmPictureBox_Click");
				});
				image = canvas(panel);
				Assert.True(near(Color.Cyan, image.GetPixel(w / 4, h / 4)));
				Assert.True(near(Color.Black, image.GetPixel(3 * w / 4, 3 * h / 4)));

				// Brighter by 60: black becomes grey.
				Ui.Dialogs(delegate { click(panel, "brightnessToggleButton_Click"); }, delegate(Form d)
				{
					((TrackBar)Ui.Get(d, "trackBarBrightness")).Value = 60;
					click(d, "btnOK_Click");
				});
				Color grey = canvas(panel).GetPixel(3 * w / 4, 3 * h / 4);
				Assert.True(grey.R > 40 && grey.R < 80 && grey.G == grey.R && grey.B == grey.R);

				// Blur mixes the colours where the quadrants meet; sharpen steepens the ramp it left.
				Color edge = canvas(panel).GetPixel(w / 2, h / 4);
				click(panel, "blurCoolButton_Click");
				Assert.NotEqual(edge.ToArgb(), canvas(panel).GetPixel(w / 2, h / 4).ToArgb());
				Color rampStart = canvas(panel).GetPixel(w / 2 - 2, h / 4);
				click(panel, "sharpenCoolButton_Click");
				Assert.NotEqual(rampStart.ToArgb(), canvas(panel).GetPixel(w / 2 - 2, h / 4).ToArgb());

				// A frame: its border covers the picture's edge, the middle stays.
				Color middle = canvas(panel).GetPixel(w / 4, h / 4);
				// The first template in the list is chosen.
				Ui.Dialogs(delegate { click(panel, "templateToggleButton_Click"); }, delegate(Form d)
				{
					ListBox list = (ListBox)Ui.Get(d, "listBoxTemplate");
					list.SelectedIndex = 0;
					click(d, "btnOK_Click");
				});
				// Row 1 is now covered by the frame's border, so it is no longer the cyan
				// underneath.
				Assert.NotEqual(canvas(panel).GetPixel(w / 4, 1).ToArgb(), Color.Cyan.ToArgb());
				Assert.True(near(middle, canvas(panel).GetPixel(w / 4, h / 4)));

				// The save file dialog is answered with the path; after saving, IsSaveWallPaper is
				// false.
				Ui.Dialogs(delegate { click(panel, "saveFileCoolButton_Click"); }, delegate(Form d) { Ui.AnswerFileDialog(d, saved); });
				Assert.False(panel.IsSaveWallPaper);
				using (Bitmap result = new Bitmap(saved))
				{
					// The JPEG keeps the canvas size; near allows for compression loss.
					Assert.Equal(new Size(w, h), result.Size);
					Assert.True(near(middle, result.GetPixel(w / 4, h / 4)));
					Assert.True(near(grey, result.GetPixel(3 * w / 4, 3 * h / 4)));
				}
			}
		}

		[Fact]
		public void SentAsWallpaperToTwoNumbersAndAsMmsWithATune()
		{
			// The gateway process stands in as the server, keeping a log per sending number under
			// its sent folder.
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm main = Ui.MainWindow())
			{
				// With a main window, as in the program, each box of a send opens on this thread.
				main.Show();
				gateway.LogIn("91230901");
				// An empty address book, so recipients come only from the text box.
				AddrBookGlobal.addrBookDataList = new SortedList();
				// The recipients as the contact list's MMS item hands them over.
				Global.IMSENDER = "91230902,91230903";
				DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYWallpaper);
				WallPaperPanel panel = show(dialog);
				click(panel, "lineToggleButton_Click");
				drag(panel, 10, 10, 60, 40);
				TextBox people = (TextBox)Ui.Get(panel, "txtBoxPeople");
				Assert.Equal("91230902,91230903", people.Text);
				Assert.Equal("", Global.IMSENDER);

				Assert.Equal(new object[] { "SendSuccessDialog" }, send(panel).ToArray());

				// With a tune: an 11-digit mainland number goes by MMS, the other by WAP push; each box counts one.
				string tune = Path.Combine(folder(), "tune.mid");
				File.WriteAllBytes(tune, Encoding.ASCII.GetBytes("MThd tune"));
				((TextBox)Ui.Get(panel, "txtBoxMidiFile")).Text = tune;
				people.Text = "13912345678,91230904";
				Assert.Equal(new object[] { "1", "1" }, send(panel, "labelNoOfRecipients").ToArray());

				string log = Path.Combine(Path.Combine(gateway.Data, "sent"), "91230901.txt");
				string[] lines = File.ReadAllLines(log, Encoding.UTF8);
				// One line per send: the wallpaper, then the mainland number, then the other
				// number; fields split by '|' give a code, the recipients and the file name.
				Assert.Equal(3, lines.Length);
				Assert.Equal(new string[] { "103", "91230902,91230903" }, new string[] { lines[0].Split('|')[1], lines[0].Split('|')[2] });
				string[] mms = lines[1].Split('|');
				Assert.Equal(new string[] { "102", "13912345678" }, new string[] { mms[1], mms[2] });
				Assert.EndsWith(".mid", mms[3]);
				Assert.Equal(new string[] { "103", "91230904" }, new string[] { lines[2].Split('|')[1], lines[2].Split('|')[2] });
				// The stored picture has the canvas size, so the whole canvas is what gets sent.
				using (Bitmap sent = new Bitmap(Path.Combine(Path.Combine(gateway.Data, "sent"), lines[0].Split('|')[3])))
					Assert.Equal(canvas(panel).Size, sent.Size);

				// Only China numbers: one MMS to both, and no WAP push to nobody after it.
				people.Text = "13912345678,13912345679";
				// Two mainland numbers go as one send counted as 2, adding a single log line, 3 to
				// 4.
				Assert.Equal(new object[] { "2" }, send(panel, "labelNoOfRecipients").ToArray());
				Assert.Equal(4, File.ReadAllLines(log, Encoding.UTF8).Length);

				// A tune that makes the MMS too large: the size message, nothing sent.
				File.WriteAllBytes(tune, new byte[Global.MAX_MMS_SIZE]);
				people.Text = "13912345678";
				Assert.Equal(new object[] { Global.Text_WALLPAPERPANEL_MMS_SIZE_TOO_LARGE }, send(panel).ToArray());
				Assert.Equal(4, File.ReadAllLines(log, Encoding.UTF8).Length);
				// The dialog is not in a using block, so it is disposed here while the gateway is
				// still running.
				dialog.Dispose();
			}
		}

		[Fact]
		public void MmsTakesAPictureAndTuneWithUpperCaseExtensions()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				gateway.LogIn("91230911");
				string jpg = Path.Combine(folder(), "PHOTO.JPG");
				string mid = Path.Combine(folder(), "TUNE.MID");
				// Upper-case extensions check that the file type is found regardless of case.
				File.WriteAllBytes(jpg, new byte[2000]);
				File.WriteAllBytes(mid, Encoding.ASCII.GetBytes("MThd tune"));
				string reply = null;
				Ui.Dialogs(delegate { reply = new CooLProtocol1().sendMMS("13912345678", "", jpg, mid); });
				Assert.Equal("M0002", reply);
			}
		}
	}
}
