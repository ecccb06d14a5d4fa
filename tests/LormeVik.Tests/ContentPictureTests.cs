/*
 * Checks the wallpaper, animation and game pages of the home screen by colour. Each shipped
 * picture is one plain colour, so the centre pixel of an image identifies its file. A folder's
 * sorted centre colours can then be compared with what a grid draws or what a page's thumbnail
 * buttons hold, without depending on order. show calls Ui.Shipped("content") and loads a page into
 * a DIY dialog. doubleClick selects a grid row by file name and raises the grid's double-click
 * handler. edited reads the picture the wallpaper editor opened. Tests that add star thumbnails or
 * folders remove them in finally blocks, and each test disposes its dialog at the end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LormeVik.AnimationForm;
using LormeVik.ContentPanels.Animation;
using LormeVik.ContentPanels.Game;
using LormeVik.ContentPanels.Wallpaper;
using LormeVik.DIYDialog;
using LormeVik.Library.CoolButton;
using LormeVik.WallPaperForm;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// The picture pages of the home screen: wallpapers, animations and games, each shown in a DIY dialog as the
	/// home screen shows it. The shipped pictures are plain colours, one colour a file.
	/// </summary>
	public class ContentPictureTests
	{
		static void show(DIYFormDialog dialog, Control page)
		{
			Ui.Shipped("content");
			dialog.Show();
			dialog.showContentPage(page);
			Application.DoEvents();
		}

		static string content(string folder)
		{
			// Combines the startup path, "content" and the folder, which may itself hold '/'
			// separators such as "Wallpaper/latest/intro".
			return Path.Combine(Path.Combine(Application.StartupPath, "content"), folder);
		}

		static int middle(Image image)
		{
			// The centre pixel: for a 139 x 53 cell it is (69, 26). The image must be a Bitmap or
			// the cast throws.
			return ((Bitmap)image).GetPixel(image.Width / 2, image.Height / 2).ToArgb();
		}

		/// <summary>The colour of a picture file.</summary>
		static int colour(string file)
		{
			// The using block disposes the bitmap, which releases the file GDI+ holds open while
			// the bitmap lives.
			using (Bitmap b = new Bitmap(file))
				return middle(b);
		}

		/// <summary>The colours of the pictures in a folder, sorted.</summary>
		static ArrayList colours(string folder)
		{
			ArrayList list = new ArrayList();
			// Every file in the folder is opened as a picture, so a non-picture file there makes
			// the Bitmap constructor throw.
			foreach (string file in Directory.GetFiles(content(folder)))
				list.Add(colour(file));
			list.Sort();
			return list;
		}

		/// <summary>The colours a grid shows in its rows (139 x 53 each), as drawn on the screen, sorted.</summary>
		static ArrayList shown(System.Windows.Forms.DataGrid grid)
		{
			// The currency manager for the grid's source and member gives the number of rows bound
			// to it.
			CurrencyManager cm = (CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember];
			ArrayList list = new ArrayList();
			using (Bitmap b = new Bitmap(grid.Width, grid.Height))
			{
				// The whole grid is drawn into an off-screen bitmap. Each row's first cell must
				// then measure 139 x 53, and its centre pixel is sampled.
				grid.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
				for (int i = 0; i < cm.Count; i++)
				{
					Rectangle cell = grid.GetCellBounds(i, 0);
					Assert.Equal(new Size(139, 53), cell.Size);
					list.Add(b.GetPixel(cell.X + cell.Width / 2, cell.Y + cell.Height / 2).ToArgb());
				}
			}
			list.Sort();
			return list;
		}

		/// <summary>The colours of the visible thumbnails named coolButton0.., sorted.</summary>
		static ArrayList thumbnails(object panel, int count)
		{
			ArrayList list = new ArrayList();
			for (int i = 0; i < count; i++)
			{
				CoolButton b = (CoolButton)Ui.Get(panel, "coolButton" + i);
				// Hidden buttons are empty slots and are skipped, so the count can be lower than
				// count.
				if (b.Visible)
					list.Add(middle(b.OriginalImage));
			}
			list.Sort();
			return list;
		}

		static void click(object o, string handler)
		{
			Ui.Call(o, handler, null, EventArgs.Empty);
			Application.DoEvents();
		}

		/// <summary>Double-clicks the grid's row that holds the file.</summary>
		static void doubleClick(object page, string gridName, string file)
		{
			System.Windows.Forms.DataGrid grid = (System.Windows.Forms.DataGrid)Ui.Get(page, gridName);
			CurrencyManager cm = (CurrencyManager)grid.BindingContext[grid.DataSource, grid.DataMember];
			// Compares only the file name of the path in column 0. The last match becomes the
			// current cell; if none matches, the current cell is left as it was and the handler
			// acts on that row.
			for (int i = 0; i < cm.Count; i++)
				if (Path.GetFileName(grid[i, 0].ToString()) == file)
					grid.CurrentCell = new DataGridCell(i, 0);
			// The handler reads the grid's current cell, so the row has to be selected before this
			// call.
			click(page, gridName + "_DoubleClick");
		}

		/// <summary>The colour of the picture open in the wallpaper editor.</summary>
		static int edited(DIYFormDialog dialog)
		{
			WallPaperPanel editor = dialog.getWallPaperPanel();
			// The editor must be visible, and the colour is read from its private selectorbitmap
			// field rather than from a control.
			Assert.True(editor.Visible);
			return middle((Bitmap)Ui.Get(editor, "selectorbitmap"));
		}

		static string pageNumber(object panel)
		{
			return ((TextBox)Ui.Get(panel, "pageTextBox")).Text;
		}

		[Fact]
		public void WallpaperListsShowTheirPicturesAndOpenTheDetailInTheEditor()
		{
			WallpaperContentPanel page = new WallpaperContentPanel();
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			page.setDiyDialog(dialog);
			show(dialog, page);

			Assert.Equal(colours("Wallpaper/latest/intro"), shown((System.Windows.Forms.DataGrid)Ui.Get(page, "latestDataGrid")));
			Assert.Equal(colours("Wallpaper/hot/intro"), shown((System.Windows.Forms.DataGrid)Ui.Get(page, "hotDataGrid")));

			doubleClick(page, "latestDataGrid", "wlatest2.png");
			// The intro and detail folders use the same file name, so the double-click opened the
			// detail picture of the row clicked.
			Assert.Equal(colour(content("Wallpaper/latest/detail/wlatest2.png")), edited(dialog));
			Assert.False(page.Visible);

			// The editor replaced the page, so the page is shown again before its other grid is
			// used.
			dialog.showContentPage(page);
			doubleClick(page, "hotDataGrid", "whot1.png");
			Assert.Equal(colour(content("Wallpaper/hot/detail/whot1.png")), edited(dialog));
			dialog.Dispose();
		}

		[Fact]
		public void WallpaperCategoriesPageTwelveAtATimeAndStarsOpenTheirOwnPictures()
		{
			WallpaperContentPanel page = new WallpaperContentPanel();
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			page.setDiyDialog(dialog);
			show(dialog, page);
			ImagesPanel images = (ImagesPanel)Ui.Get(page, "imagesPanel");
			Assert.False(images.Visible);

			// 13 views: 12 on page 1, 1 on page 2.
			click(page, "viewCoolButton_Click");
			Assert.True(images.Visible);
			ArrayList all = colours("Wallpaper/view");
			ArrayList first = thumbnails(images, 12);
			Assert.Equal(12, first.Count);
			click(images, "nextCoolButton_Click");
			Assert.Equal("2", pageNumber(images));
			ArrayList second = thumbnails(images, 12);
			Assert.Equal(1, second.Count);
			first.AddRange(second);
			first.Sort();
			Assert.Equal(all, first);
			// Previous goes back to page 1, and last returns to page 2.
			click(images, "previousCoolButton_Click");
			click(images, "lastCoolButton_Click");
			Assert.Equal("2", pageNumber(images));
			// On page 2, the first button holds the 13th view.
			int picture = middle(((CoolButton)Ui.Get(images, "coolButton0")).OriginalImage);
			click(images, "coolButton0_Click");
			Assert.Equal(picture, edited(dialog));

			// A star: its thumbnail opens the star's own pictures, which open in the editor.
			dialog.showContentPage(page);
			click(images, "homeCoolButton_Click");
			click(page, "girlStarCoolButton_Click");
			Assert.Equal(colours("Wallpaper/girlStar"), thumbnails(images, 12));
			// The second thumbnail's file name, without extension, names the folder of that star's
			// pictures under girlStar.
			string star = Path.GetFileNameWithoutExtension((string)((ArrayList)Ui.Get(images, "realFilename"))[1]);
			click(images, "coolButton1_Click");
			LormeVik.ContentPanels.Wallpaper.StarPanel stars = (LormeVik.ContentPanels.Wallpaper.StarPanel)Ui.Get(images, "starPanel1");
			Assert.True(stars.Visible);
			Assert.Equal(colours("Wallpaper/girlStar/" + star), thumbnails(stars, 12));
			picture = middle(((CoolButton)Ui.Get(stars, "coolButton1")).OriginalImage);
			click(stars, "coolButton1_Click");
			Assert.Equal(picture, edited(dialog));
			dialog.Dispose();
		}

		[Fact]
		public void TheFourthStarOpensItsOwnPicturesToo()
		{
			// Two more stars beside the two shipped, each with its folder of pictures.
			string stars = content("Wallpaper/girlStar");
			// The stars path is only a string; the copies are made after Ui.Shipped has run.
			Ui.Shipped("content");
			for (int i = 3; i <= 4; i++)
			{
				// Stars 3 and 4 reuse the first star's thumbnail, and each gets a folder with one
				// copy of a picture of star 2; existing copies are overwritten.
				File.Copy(Path.Combine(stars, "girlStar01.png"), Path.Combine(stars, "girlStar0" + i + ".png"), true);
				Directory.CreateDirectory(Path.Combine(stars, "girlStar0" + i));
				File.Copy(Path.Combine(stars, "girlStar02/girlStar02-1.png"), Path.Combine(stars, "girlStar0" + i + "/girlStar0" + i + "-1.png"), true);
			}
			try
			{
				WallpaperContentPanel page = new WallpaperContentPanel();
				DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
				page.setDiyDialog(dialog);
				show(dialog, page);
				ImagesPanel images = (ImagesPanel)Ui.Get(page, "imagesPanel");
				click(page, "girlStarCoolButton_Click");
				Assert.Equal(4, thumbnails(images, 12).Count);
				// Index 3 is the fourth thumbnail, the last of the four stars.
				string star = Path.GetFileNameWithoutExtension((string)((ArrayList)Ui.Get(images, "realFilename"))[3]);
				click(images, "coolButton3_Click");
				LormeVik.ContentPanels.Wallpaper.StarPanel starPanel = (LormeVik.ContentPanels.Wallpaper.StarPanel)Ui.Get(images, "starPanel1");
				Assert.True(starPanel.Visible);
				Assert.Equal(colours("Wallpaper/girlStar/" + star), thumbnails(starPanel, 12));
				dialog.Dispose();
			}
			finally
			{
				for (int i = 3; i <= 4; i++)
				{
					File.Delete(Path.Combine(stars, "girlStar0" + i + ".png"));
					// The added folders are deleted with their contents, so the shipped star set
					// is left as before.
					Directory.Delete(Path.Combine(stars, "girlStar0" + i), true);
				}
			}
		}

		[Fact]
		public void AStarWithoutAFolderShowsNoPicturesAndAFileThatIsNoPictureHasNoButton()
		{
			// girlStar03 has no folder of pictures; girlStar02's folder holds a text file too.
			string stars = content("Wallpaper/girlStar");
			Ui.Shipped("content");
			File.Copy(Path.Combine(stars, "girlStar01.png"), Path.Combine(stars, "girlStar03.png"), true);
			File.WriteAllText(Path.Combine(stars, "girlStar02/notes.txt"), "no picture");
			try
			{
				WallpaperContentPanel page = new WallpaperContentPanel();
				DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
				page.setDiyDialog(dialog);
				show(dialog, page);
				ImagesPanel images = (ImagesPanel)Ui.Get(page, "imagesPanel");
				click(page, "girlStarCoolButton_Click");
				ArrayList names = new ArrayList();
				foreach (string file in (ArrayList)Ui.Get(images, "realFilename"))
					names.Add(Path.GetFileName(file));
				LormeVik.ContentPanels.Wallpaper.StarPanel starPanel = (LormeVik.ContentPanels.Wallpaper.StarPanel)Ui.Get(images, "starPanel1");

				// Button indexes follow realFilename, so the index of each star's file picks its
				// button without assuming an order.
				click(images, "coolButton" + names.IndexOf("girlStar02.png") + "_Click");
				ArrayList pictures = new ArrayList(new int[] { colour(Path.Combine(stars, "girlStar02/girlStar02-1.png")), colour(Path.Combine(stars, "girlStar02/girlStar02-2.png")) });
				pictures.Sort();
				// Only star 2's two pictures get buttons; notes.txt is not shown.
				Assert.Equal(pictures, thumbnails(starPanel, 12));
				// The first button shown opens its own picture.
				int first = 0;
				// The star panel's buttons are scanned until one is visible, since the shown
				// buttons need not start at coolButton0.
				while (!((CoolButton)Ui.Get(starPanel, "coolButton" + first)).Visible)
					first++;
				int picture = middle(((CoolButton)Ui.Get(starPanel, "coolButton" + first)).OriginalImage);
				click(starPanel, "coolButton" + first + "_Click");
				Assert.Equal(picture, edited(dialog));
				dialog.showContentPage(page);

				click(images, "homeCoolButton_Click");
				click(page, "girlStarCoolButton_Click");
				// girlStar03 has a thumbnail but no folder, so its star panel opens empty.
				click(images, "coolButton" + names.IndexOf("girlStar03.png") + "_Click");
				Assert.True(starPanel.Visible);
				Assert.Empty(thumbnails(starPanel, 12));
				click(starPanel, "nextCoolButton_Click");
				click(starPanel, "lastCoolButton_Click");
				// With no pictures, next and last keep the star panel on page 1.
				Assert.Equal("1", pageNumber(starPanel));
				dialog.Dispose();
			}
			finally
			{
				File.Delete(Path.Combine(stars, "girlStar03.png"));
				File.Delete(Path.Combine(stars, "girlStar02/notes.txt"));
			}
		}

		[Fact]
		public void AnimationPageShowsItsPicturesAndOpensTheAnimationEditor()
		{
			AnimationContentPanel page = new AnimationContentPanel();
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			page.setDiyDialog(dialog);
			show(dialog, page);

			Assert.Equal(colours("Animation/latest/intro"), shown((System.Windows.Forms.DataGrid)Ui.Get(page, "latestDataGrid")));
			Assert.Equal(colours("Animation/hot/intro"), shown((System.Windows.Forms.DataGrid)Ui.Get(page, "hotDataGrid")));
			doubleClick(page, "hotDataGrid", "ahot2.png");
			AnimationPanel editor = (AnimationPanel)Ui.Get(dialog, "animationPanel");
			Assert.True(editor.Visible);
			Assert.False(page.Visible);
			// The hot grid's detail picture opens in the animation editor's main picture box, and
			// the page is hidden.
			Assert.Equal(colour(content("Animation/hot/detail/ahot2.png")), middle(((PictureBox)Ui.Get(editor, "mainPictureBox")).Image));
			dialog.showContentPage(page);
			doubleClick(page, "latestDataGrid", "alatest1.png");
			Assert.Equal(colour(content("Animation/latest/detail/alatest1.png")), middle(((PictureBox)Ui.Get(editor, "mainPictureBox")).Image));

			// 17 views: 16 on page 1, 1 on page 2; a thumbnail opens the editor.
			dialog.showContentPage(page);
			// The editor is hidden by hand, so the Visible check later shows that the thumbnail
			// click opened it again.
			editor.Visible = false;
			AnimationImagesPanel images = (AnimationImagesPanel)Ui.Get(page, "imagesPanel");
			click(page, "viewCoolButton_Click");
			Assert.True(images.Visible);
			Assert.Equal(16, thumbnails(images, 16).Count);
			click(images, "lastCoolButton_Click");
			Assert.Equal("2", pageNumber(images));
			Assert.Equal(1, thumbnails(images, 16).Count);
			// On page 2, realFilename[0] is the file of the 17th view, the only thumbnail there.
			int view = colour((string)((ArrayList)Ui.Get(images, "realFilename"))[0]);
			click(images, "coolButton0_Click");
			Assert.True(editor.Visible);
			Assert.Equal(view, middle(((PictureBox)Ui.Get(editor, "mainPictureBox")).Image));

			// A star's thumbnail opens the star's own pictures; a star without a folder shows none.
			string manStar = content("Animation/manStar");
			// A copy of a manStar thumbnail named zzNoFolder.png has no folder of that name; it is
			// deleted in finally.
			File.Copy(Directory.GetFiles(manStar)[0], Path.Combine(manStar, "zzNoFolder.png"), true);
			try
			{
				dialog.showContentPage(page);
				click(page, "manStarCoolButton_Click");
				Assert.Equal(colours("Animation/manStar"), thumbnails(images, 16));
				ArrayList names = (ArrayList)Ui.Get(images, "realFilename");
				// The first thumbnail's file name, without extension, is the folder of that star's
				// pictures.
				string star = Path.GetFileNameWithoutExtension((string)names[0]);
				click(images, "coolButton0_Click");
				LormeVik.ContentPanels.Animation.StarPanel stars = (LormeVik.ContentPanels.Animation.StarPanel)Ui.Get(images, "starPanel1");
				Assert.True(stars.Visible);
				Assert.Equal(colours("Animation/manStar/" + star), thumbnails(stars, 16));
				click(stars, "homeCoolButton_Click");
				int noFolder = 0;
				// The index of zzNoFolder.png in realFilename gives the number of its button.
				while (!((string)names[noFolder]).EndsWith("zzNoFolder.png"))
					noFolder++;
				click(images, "coolButton" + noFolder + "_Click");
				Assert.True(stars.Visible);
				Assert.Empty(thumbnails(stars, 16));
			}
			finally
			{
				File.Delete(Path.Combine(manStar, "zzNoFolder.png"));
			}
			dialog.Dispose();
		}

		[Fact]
		public void GamePageShowsDetailsAndTheGamesOfACategory()
		{
			// Unlike the wallpaper and animation pages, the game page is never given the dialog,
			// and its detail opens in its own info panel.
			GameContentPanel page = new GameContentPanel();
			DIYFormDialog dialog = new DIYFormDialog(Global.DIYDialogState.DIYVoiceRecord);
			show(dialog, page);

			Assert.Equal(colours("game/latest/intro"), shown((System.Windows.Forms.DataGrid)Ui.Get(page, "latestDataGrid")));
			Assert.Equal(colours("game/hot/intro"), shown((System.Windows.Forms.DataGrid)Ui.Get(page, "hotDataGrid")));
			GameInfoPanel info = (GameInfoPanel)Ui.Get(page, "gameInfoPanel1");
			doubleClick(page, "latestDataGrid", "glatest1.png");
			Assert.True(info.Visible);
			// The info panel shows the detail picture of the row clicked.
			Assert.Equal(colour(content("game/latest/detail/glatest1.png")), middle(((PictureBox)Ui.Get(info, "mainPictureBox")).Image));
			doubleClick(page, "hotDataGrid", "ghot2.png");
			Assert.Equal(colour(content("game/hot/detail/ghot2.png")), middle(((PictureBox)Ui.Get(info, "mainPictureBox")).Image));
			// The info panel's home handler carries a _1 suffix, and calling it hides the panel.
			click(info, "homeCoolButton_Click_1");
			Assert.False(info.Visible);

			// 9 shooting games: 8 on page 1, 1 on page 2; a click shows the game's picture.
			GamesPanel games = (GamesPanel)Ui.Get(page, "gamesPanel");
			click(page, "shootingCoolButton_Click");
			Assert.True(games.Visible);
			ArrayList seen = thumbnails(games, 8);
			Assert.Equal(8, seen.Count);
			click(games, "nextCoolButton_Click");
			Assert.Equal("2", pageNumber(games));
			seen.AddRange(thumbnails(games, 8));
			seen.Sort();
			Assert.Equal(colours("game/shooting"), seen);
			// The shared button handler gets coolButton0 as its sender and opens that game's
			// picture in the games panel's own info panel.
			click(games, "coolButton_Click", Ui.Get(games, "coolButton0"));
			GameInfoPanel gameInfo = (GameInfoPanel)Ui.Get(games, "gameInfoPanel1");
			Assert.True(gameInfo.Visible);
			Assert.Equal(middle(((CoolButton)Ui.Get(games, "coolButton0")).OriginalImage), middle(((PictureBox)Ui.Get(gameInfo, "mainPictureBox")).Image));

			// Home, then another category: its games, on page 1.
			click(games, "homeCoolButton_Click");
			Assert.False(games.Visible);
			click(page, "cardCoolButton_Click");
			Assert.True(games.Visible);
			// After a new category opens, its info panel is hidden and paging starts again at page
			// 1.
			Assert.False(gameInfo.Visible);
			Assert.Equal("1", pageNumber(games));
			Assert.Equal(colours("game/card"), thumbnails(games, 8));
			click(games, "coolButton_Click", Ui.Get(games, "coolButton0"));
			Assert.True(gameInfo.Visible);
			// The handler is called on the confirm button, and it closes the info panel.
			click(Ui.Get(gameInfo, "confirmCoolButton"), "mainPictureBox_Click");
			Assert.False(gameInfo.Visible);
			dialog.Dispose();
		}

		/// <summary>
		/// Like click, but passes a sender for handlers shared by several buttons, which need it to
		/// tell them apart.
		/// </summary>
		static void click(object o, string handler, object sender)
		{
			Ui.Call(o, handler, sender, EventArgs.Empty);
			Application.DoEvents();
		}
	}
}
