/*
 * Runs main-window features against a GatewayProcess that serves files from its Data folder. The
 * features are rotating banners that are downloaded and painted, the upgrade offer answered with
 * Later, No and close, and the mobile type list fetched when its local file is gone. Each test
 * resets the ini keys and files it relies on. It also removes what later main windows would
 * otherwise pick up.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LormeVik.Tests
{
	public class InfoTests
	{
		/// <summary>
		/// Fills a 220 x 24 PNG with random pixels and saves it to the given path.
		/// </summary>
		static void banner(string file)
		{
			Random random = new Random();
			using (Bitmap bitmap = new Bitmap(220, 24))
			{
				for (int x = 0; x < bitmap.Width; x++)
					for (int y = 0; y < bitmap.Height; y++)
						bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
				bitmap.Save(file, ImageFormat.Png);
			}
		}

		[Fact]
		public void BannersOfTheGatewayAreFetchedAndShownInTurn()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				Directory.CreateDirectory(Path.Combine(gateway.Data, "banners"));
				banner(Path.Combine(gateway.Data, "banners/a1.png"));
				banner(Path.Combine(gateway.Data, "banners/a2.png"));
				// Each line is a pipe-separated banner entry. Its fourth field is the link the
				// window ends up holding in Global.bannerLink.
				File.WriteAllText(Path.Combine(gateway.Data, "banners.txt"),
					"a1.png|100|7|http://example.com/a1|2020-01-01|2099-12-31|1\na2.png|100|7|http://example.com/a2|2020-01-01|2099-12-31|1\n");
				// Deleting the local banner config makes the window fetch the list from the
				// gateway instead of reusing one left from before.
				File.Delete(Global.File_ConfBanner);

				using (MainForm.MainForm form = Ui.MainWindow())
				{
					PictureBox box = (PictureBox)Ui.Get(form, "bannerPictureBox");
					// Each banner is put into the box on the window's own thread (this one) and painted there.
					Thread self = Thread.CurrentThread;
					ArrayList painted = new ArrayList();
					ArrayList threads = ArrayList.Synchronized(new ArrayList());
					// Records the thread behind each invalidation. The list is synchronized
					// because a handler running off the window's thread is exactly what the
					// assertion below must catch.
					box.Invalidated += delegate
					{
						string thread = Thread.CurrentThread == self ? "window" : Thread.CurrentThread.Name;
						if (!threads.Contains(thread))
							threads.Add(thread);
					};
					// Collects each distinct image painted. The wait loop ends after two images
					// have been painted or after 20 seconds.
					box.Paint += delegate { if (box.Image != null && !painted.Contains(box.Image)) painted.Add(box.Image); };
					form.Show();
					for (DateTime until = DateTime.Now.AddSeconds(20); painted.Count < 2 && DateTime.Now < until; Thread.Sleep(50))
						Application.DoEvents();
					Assert.Equal(2, painted.Count);
					// Every invalidation must come from the test thread, which owns the window.
					Assert.Equal(new object[] { "window" }, threads.ToArray());
					// Banners are downloaded next to the application, which is why that folder is
					// deleted at the end.
					Assert.True(File.Exists(Path.Combine(Application.StartupPath, "banners/a1.png")));
					Assert.True(File.Exists(Path.Combine(Application.StartupPath, "banners/a2.png")));
					Assert.StartsWith("http://example.com/a", Global.bannerLink);
				}
			}
			// Left behind, the banners would rotate in every later test's main window.
			File.Delete(Global.File_ConfBanner);
			Directory.Delete(Path.Combine(Application.StartupPath, "banners"), true);
		}

		/// <summary>
		/// Checks on a thread of its own, as the main window starts it: the dialog opens on the window's thread.
		/// </summary>
		static ArrayList checkUpgrade(MainForm.MainForm form, Ui.Answer answer)
		{
			// Runs the private check on a background thread. The DoEvents loop below keeps this
			// thread pumping messages so an upgrade form marshalled to it can open and be
			// answered.
			Thread check = new Thread(delegate() { Ui.Call(form, "CheckAutoUpdateThread"); });
			check.IsBackground = true;
			return Ui.Dialogs(delegate
			{
				check.Start();
				// Waits up to 30 seconds for the check to finish. Blocking without DoEvents would
				// leave any dialog it opens unanswered.
				for (DateTime until = DateTime.Now.AddSeconds(30); check.IsAlive && DateTime.Now < until; Thread.Sleep(20))
					Application.DoEvents();
			}, answer);
		}

		[Fact]
		public void UpgradeOfferedLaterAndSkipped()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			using (MainForm.MainForm form = Ui.MainWindow())
			{
				form.Show();
				Thread.Sleep(1000);
				File.WriteAllText(Path.Combine(gateway.Data, "upgrade.txt"),
					"VersionDate=20991231\nMandatoryUpgrade=0\nUpgradeURLLanguage1=setup.exe\nDescriptionLanguage1=Faster login.\n");
				// A last check ten days back makes a check due. A completed check sets the key to
				// today's date.
				string old = DateTime.Now.AddDays(-10).ToString("yyyyMMdd");
				string today = DateTime.Now.ToString("yyyyMMdd");
				Global.ini.IniWriteValue("Updates", "UpgradeSkipped", "");

				Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", old);
				// Later closes the offer and records today as the last check date.
				ArrayList seen = checkUpgrade(form, delegate(Form dialog)
					{
						Assert.Equal("Faster login.", ((RichTextBox)Ui.Get(dialog, "richTextBox1")).Text);
						Ui.Call(dialog, "buttonLater_Click", null, EventArgs.Empty);
					});
				Assert.Equal(new object[] { "UpgradeForm" }, seen.ToArray());
				Assert.Equal(today, Global.ini.IniReadValue("Updates", "AutoUpdateLastCheckDate"));

				Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", old);
				// No stores the offered version in UpgradeSkipped.
				seen = checkUpgrade(form, delegate(Form dialog) { Ui.Call(dialog, "buttonNo_Click", null, EventArgs.Empty); });
				Assert.Equal(new object[] { "UpgradeForm" }, seen.ToArray());
				Assert.Equal("20991231", Global.ini.IniReadValue("Updates", "UpgradeSkipped"));

				Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", old);
				// With that version skipped, no dialog opens, but the last check date is still set
				// to today.
				Assert.Empty(checkUpgrade(form, delegate(Form dialog) { dialog.Close(); }));
				Assert.Equal(today, Global.ini.IniReadValue("Updates", "AutoUpdateLastCheckDate"));
			}
		}
	
		[Fact]
		public void MobileTypeListIsDownloadedWhenMissing()
		{
			using (GatewayProcess gateway = new GatewayProcess())
			{
				// The shipped list is kept in memory and written back in finally, since the test
				// deletes the file.
				string shipped = File.ReadAllText(Global.File_MobileType);
				File.WriteAllText(Path.Combine(gateway.Data, "MobileType.txt"), "BrandName,ModelName,BrandCode\nAlpha,Alpha One,7\nBeta,Beta First Edition,8\nBeta,Beta Second Edition,8\n");
				File.Delete(Global.File_MobileType);
				// Blank MobileType key, so no earlier download date counts as current.
				Global.ini.IniWriteValue("Updates", "MobileType", "");
				try
				{
					// No dialog may appear. Beta is listed once even though it has two models in
					// the file.
					Assert.Empty(Ui.Dialogs(delegate { Global.loadGlobalMobileBrandNameList(); }));
					Assert.Equal(new object[] { "Alpha", "Beta" }, Global.objMobileBrandNameList.ToArray());
					Assert.Equal(3, Global.objMobileTypeList.Count);
					Assert.Equal(Global.Today, Global.ini.IniReadValue("Updates", "MobileType"));
				}
				finally
				{
					File.WriteAllText(Global.File_MobileType, shipped);
					// Nulled so the list built from the test file does not stay in the static
					// field for later tests.
					Global.objMobileBrandNameList = null;
				}
			}
		}
	}
}
