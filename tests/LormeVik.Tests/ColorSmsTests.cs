/*
 * Checks the colour SMS panel end to end. Styled text typed into its rich text box is rendered by
 * the preview worker into temp.gif and sent through a gateway process. It also checks the New
 * button's save warning, that disposing the panel ends the worker, uploads of a large file and of
 * an MMS through CooLProtocol1, and the RTF-to-bitmap and octree quantizer helpers. Tests that
 * show a panel reset its worker in a finally block with stopPreview, so no worker thread outlives
 * its test. Private fields and handlers are read, set and called by name through Ui.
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
using LormeVik.ColorSMS;
using LormeVik.Library;
using Xunit;

namespace LormeVik.Tests
{
	public class ColorSmsTests
	{
		/// <summary>
		/// Logs the gateway in as the given mobile and creates the user folder under the startup
		/// path (CreateDirectory does nothing if it exists). It also replaces the global address
		/// book list with an empty one, so no entries from an earlier test remain.
		/// </summary>
		static void logIn(GatewayProcess gateway, string mobile)
		{
			gateway.LogIn(mobile);
			Directory.CreateDirectory(Path.Combine(Application.StartupPath, "user"));
			AddrBookGlobal.addrBookDataList = new SortedList();
		}

		/// <summary>
		/// "Big " in red at 28 pt, then "small" in blue at 12 pt, the way the toolbar leaves them.
		/// </summary>
		static AdvRichTextBox write(ColorSMSPanel panel)
		{
			AdvRichTextBox box = (AdvRichTextBox)Ui.Get(panel, "contentRTB");
			box.Text = "Big small";
			// Characters 0 to 3 are "Big " with its trailing space; the next selection, from 4 for
			// 5 characters, is "small".
			box.Select(0, 4);
			box.SelectionFont = new Font(box.Font.FontFamily, 28);
			box.SelectionColor = Color.Red;
			box.Select(4, 5);
			box.SelectionFont = new Font(box.Font.FontFamily, 12);
			box.SelectionColor = Color.Blue;
			box.Select(0, 4);
			// Bold goes only on the first run, over the 28 pt red text.
			box.SetSelectionBoldOn();
			// Leaves the caret after the ninth and last character with an empty selection, as
			// typing would.
			box.Select(9, 0);
			return box;
		}

		/// <summary>
		/// Scans row by row and stops at the first pixel the predicate accepts; an image with no
		/// pixels gives false.
		/// </summary>
		static bool has(Bitmap image, Predicate<Color> wanted)
		{
			for (int y = 0; y < image.Height; y++)
			{
				for (int x = 0; x < image.Width; x++)
				{
					if (wanted(image.GetPixel(x, y)))
						return true;
				}
			}
			return false;
		}

		static void stopPreview(ColorSMSPanel panel)
		{
			Thread preview = (Thread)Ui.Get(panel, "threadUpdateContent");
			// A panel whose worker field was never set has nothing to stop.
			if (preview == null)
				return;
			// Aborted only while it sleeps between renders: an abort inside GDI+ leaves its objects broken, and a
			// later finalizer or free ends the whole test run.
			for (DateTime until = DateTime.Now.AddSeconds(10); DateTime.Now < until
				&& ((bool)Ui.Get(panel, "isTextUpdated") || (preview.ThreadState & ThreadState.WaitSleepJoin) == 0); )
			{
				// The worker renders on the panel's thread, so that thread pumps while it waits.
				Application.DoEvents();
				Thread.Sleep(5);
			}
			// Runs even when the 10 seconds ran out, so the worker is ended either way.
			preview.Abort();
		}

		[Fact]
		public void ColouredSizedTextIsRenderedToAGifAndSentToARecipient()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm main = Ui.MainWindow())
			using (Form form = new Form())
			{
				main.Show();
				logIn(gateway, "91230701");
				ColorSMSPanel panel = new ColorSMSPanel();
				// The panel is hosted in a plain 800 x 600 form rather than the main window.
				form.ClientSize = new Size(800, 600);
				form.Controls.Add(panel);
				form.Show();
				Application.DoEvents();
				try
				{
					write(panel);
					((AutoCompleteTextBox)Ui.Get(panel, "txtBoxPeople")).Text = "91230702";

					// The preview worker renders what was typed and shows the picture's size.
					Ui.Set(panel, "isTextUpdated", true);
					Label size = (Label)Ui.Get(panel, "lblFileSize");
					DateTime until = DateTime.Now.AddSeconds(10);
					// Polls for up to 10 seconds until the label switches to the "Size:" text.
					while (!size.Text.StartsWith("Size:") && DateTime.Now < until)
					{
						Application.DoEvents();
						Thread.Sleep(50);
					}
					long length = new FileInfo(Path.Combine(Application.StartupPath, "temp.gif")).Length;
					// The label shows kilobytes rounded up: a 1,500 byte file gives 1500 / 1024 =
					// 1.46, shown as 2.
					Assert.Equal(string.Format(Global.Text_FileSizeKB, Math.Ceiling(length / 1024.0)), size.Text);
					Assert.NotNull(((PictureBox)Ui.Get(panel, "preview_PictureBox")).Image);

					// The upload runs on its own thread; its result dialog opens on the main window's.
					ArrayList seen = Ui.WorkerDialogs(delegate { Ui.Call(panel, "btnConfirmSend_Click", null, EventArgs.Empty); }, "uploadDIYColorSMS");
					// Only one dialog opened during the upload, and it was the success dialog.
					Assert.Equal(new object[] { "SendSuccessDialog" }, seen.ToArray());

					// The temp file outlives the send, and its bytes must match the copy the
					// gateway stored.
					string temp = Path.Combine(Application.StartupPath, "temp.gif");
					Assert.True(File.Exists(temp));

					string log = Path.Combine(Path.Combine(gateway.Data, "sent"), "91230701.txt");
					until = DateTime.Now.AddSeconds(10);
					// The gateway writes its log file on its own, so its appearance is polled for
					// up to 10 seconds.
					while (!File.Exists(log) && DateTime.Now < until)
						Thread.Sleep(100);
					string[] lines = File.ReadAllLines(log, Encoding.UTF8);
					Assert.Single(lines);
					// Fields are split on '|'. Index 1 is the message type, 103 here as in the
					// animation send. Index 2 holds the recipients and index 3 the stored file
					// name.
					string[] fields = lines[0].Split('|');
					Assert.Equal("103", fields[1]);
					Assert.Equal("91230702", fields[2]);
					Assert.EndsWith(".gif", fields[3]);

					string stored = Path.Combine(Path.Combine(gateway.Data, "sent"), fields[3]);
					Assert.Equal(File.ReadAllBytes(temp), File.ReadAllBytes(stored));
					using (Bitmap image = new Bitmap(stored))
					{
						// The rendered picture is 128 pixels wide. Its height must fit at least
						// one line of text, and its palette holds at most 256 entries, as a GIF's
						// does.
						Assert.Equal(128, image.Width);
						Assert.True(image.Height >= 14);
						Assert.True(image.Palette.Entries.Length <= 256);
						// Loose thresholds find the red and the blue runs after palette reduction,
						// which need not keep the exact colours.
						Assert.True(has(image, delegate(Color c) { return c.R > 180 && c.G < 90 && c.B < 90; }));
						Assert.True(has(image, delegate(Color c) { return c.B > 180 && c.R < 90 && c.G < 90; }));
					}
				}
				finally
				{
					stopPreview(panel);
				}
			}
		}

		[Fact]
		public void NewAsksToSaveFirstAndDontSaveClearsTheText()
		{
			using (Form form = new Form())
			{
				ColorSMSPanel panel = new ColorSMSPanel();
				form.ClientSize = new Size(800, 600);
				form.Controls.Add(panel);
				form.Show();
				Application.DoEvents();
				try
				{
					AdvRichTextBox box = write(panel);
					// Cancel on the warning keeps the text; the second round answers "don't save"
					// and the text is cleared.
					ArrayList seen = Ui.Dialogs(delegate { Ui.Call(panel, "btnNew_Click", null, EventArgs.Empty); },
						delegate(Form dialog) { Ui.Call(dialog, "btnCancel_Click", null, EventArgs.Empty); });
					// ToArray(typeof(string)) yields a string array so it compares element by
					// element with the expected one.
					Assert.Equal(new string[] { "SaveWarningForm" }, seen.ToArray(typeof(string)));
					Assert.Equal("Big small", box.Text);

					seen = Ui.Dialogs(delegate { Ui.Call(panel, "btnNew_Click", null, EventArgs.Empty); },
						delegate(Form dialog) { Ui.Call(dialog, "btnNotSave_Click", null, EventArgs.Empty); });
					Assert.Equal(new string[] { "SaveWarningForm" }, seen.ToArray(typeof(string)));
					Assert.Equal("", box.Text);
				}
				finally
				{
					stopPreview(panel);
				}
			}
		}

		[Fact]
		public void DisposingThePanelEndsItsPreviewWorker()
		{
			// The form is not in a using block because disposing it is the step under test;
			// disposing the form disposes the panel it holds.
			Form form = new Form();
			ColorSMSPanel panel = new ColorSMSPanel();
			form.Controls.Add(panel);
			form.Show();
			Thread preview = (Thread)Ui.Get(panel, "threadUpdateContent");
			try
			{
				// The first preview is rendered on the panel's thread, which pumps meanwhile.
				for (DateTime until = DateTime.Now.AddSeconds(10); (bool)Ui.Get(panel, "isTextUpdated") && DateTime.Now < until; )
				{
					Application.DoEvents();
					Thread.Sleep(5);
				}
				form.Dispose();
				// Join returns true only if the worker ended within 5 seconds.
				Assert.True(preview.Join(5000));
			}
			finally
			{
				// A worker still alive after a failure is aborted so it cannot outlast the test.
				if (preview.IsAlive)
					preview.Abort();
			}
		}

		[Fact]
		public void AFileOverOneAckBlockAndAnMmsAreStoredWithTheirRecipients()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				logIn(gateway, "91230711");
				string folder = Path.Combine(Path.GetTempPath(), "colorsms-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				try
				{
					// Global.ACKBLOCK plus 5,000 bytes makes the file longer than one block; the
					// fixed seed makes the content the same on every run.
					byte[] big = new byte[Global.ACKBLOCK + 5000];
					new Random(7).NextBytes(big);
					string gif = Path.Combine(folder, "picture.gif");
					File.WriteAllBytes(gif, big);
					string token = null;
					// Recipients are passed with a trailing comma, while the log holds them
					// without it.
					ArrayList seen = Ui.Dialogs(delegate { token = new CooLProtocol1().uploadDiyFile(gif, "91230712,91230713,", 0, "hello"); });
					Assert.Equal("M0002", token);
					Assert.Contains("SendSuccessDialog", seen.ToArray());

					byte[] midi = new byte[300];
					new Random(8).NextBytes(midi);
					string mid = Path.Combine(folder, "tune.mid");
					File.WriteAllBytes(mid, midi);
					byte[] picture = new byte[2000];
					new Random(9).NextBytes(picture);
					string jpg = Path.Combine(folder, "photo.jpg");
					File.WriteAllBytes(jpg, picture);
					seen = Ui.Dialogs(delegate { token = new CooLProtocol1().sendMMS("91230712,", "an MMS", jpg, mid); });
					Assert.Equal("M0002", token);

					string sent = Path.Combine(gateway.Data, "sent");
					string[] lines = File.ReadAllLines(Path.Combine(sent, "91230711.txt"), Encoding.UTF8);
					// Each send adds one line to the sender's log, in send order.
					Assert.Equal(2, lines.Length);
					string[] first = lines[0].Split('|');
					Assert.Equal("103", first[1]);
					Assert.Equal("91230712,91230713", first[2]);
					Assert.Equal(big, File.ReadAllBytes(Path.Combine(sent, first[3])));
					string[] second = lines[1].Split('|');
					// The MMS is logged as type 102, and its stored files are listed in field 3,
					// separated by ';', with the picture before the tune.
					Assert.Equal("102", second[1]);
					Assert.Equal("91230712", second[2]);
					string[] files = second[3].Split(';');
					Assert.Equal(picture, File.ReadAllBytes(Path.Combine(sent, files[0])));
					Assert.Equal(midi, File.ReadAllBytes(Path.Combine(sent, files[1])));
				}
				finally
				{
					// The scratch folder is removed with its contents even when an assertion
					// fails.
					Directory.Delete(folder, true);
				}
			}
		}

		[Fact]
		public void LargerTextMakesATallerPictureWithFewerThan256Colours()
		{
			RichTextBox box = new RichTextBox();
			box.Size = new Size(280, 250);
			box.BackColor = Color.White;
			box.Text = "one two three four five six seven";
			box.SelectAll();
			box.SelectionFont = new Font(box.Font.FontFamily, 10);
			box.SelectionColor = Color.Green;
			Bitmap small = new Bitmap(256, 10);
			// The box and the bitmap go in by ref; the bitmap starts 256 x 10 and is replaced by
			// one tall enough for the text.
			new RtfToImageDll.RtfToBitmap().RTFtoBitmap(ref box, ref small);

			box.SelectAll();
			box.SelectionFont = new Font(box.Font.FontFamily, 30);
			Bitmap large = new Bitmap(256, 10);
			new RtfToImageDll.RtfToBitmap().RTFtoBitmap(ref box, ref large);

			Assert.Equal(256, large.Width);
			// At 30 pt instead of 10 pt, the seven words wrap into more and taller lines, so the
			// picture grows by more than twice.
			Assert.True(large.Height > small.Height * 2);
			Assert.True(has(large, delegate(Color c) { return c.G > 90 && c.R < 60 && c.B < 60; }));

			AdvRichTextBox withPicture = new AdvRichTextBox();
			withPicture.Size = new Size(280, 250);
			withPicture.Text = "look: ";
			withPicture.Select(6, 0);
			Bitmap orange = new Bitmap(40, 30);
			using (Graphics g = Graphics.FromImage(orange))
				g.Clear(Color.Orange);
			// The 40 x 30 orange bitmap is inserted at the caret as one embedded object.
			withPicture.InsertImage(orange);
			Assert.Single(withPicture.GetObjects());
			Bitmap rendered = new Bitmap(256, 10);
			new RtfToImageDll.RtfToBitmap().RTFtoBitmap(ref withPicture, ref rendered);
			// The rendered height must at least fit the 30 pixel picture.
			Assert.True(rendered.Height >= 30);
			Assert.True(has(rendered, delegate(Color c) { return c.R > 240 && c.G > 150 && c.G < 180 && c.B < 30; }));

			// The quantized copy is an 8 bpp indexed bitmap, and it still keeps both the green of
			// the text and the white background.
			Bitmap reduced = new OctreeQuantizer(255, 8).Quantize(large);
			Assert.Equal(PixelFormat.Format8bppIndexed, reduced.PixelFormat);
			Assert.True(has(reduced, delegate(Color c) { return c.G > 90 && c.R < 60 && c.B < 60; }));
			Assert.True(has(reduced, delegate(Color c) { return c.R > 240 && c.G > 240 && c.B > 240; }));
		}
	}
}
