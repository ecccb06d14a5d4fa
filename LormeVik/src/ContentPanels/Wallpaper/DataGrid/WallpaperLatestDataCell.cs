/*
 * Renders a read-only DataGrid column in which each cell shows the image whose file path is stored
 * in the row, stretched to the cell.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.ContentPanels.Wallpaper.DataGrid
{
	/// <summary>
	/// Draws the picture whose path is the cell's value across the cell (139 x 53); each file is read once.
	/// </summary>
	public class WallpaperLatestDataCell : DataGridColumnStyle
	{
		/// <summary>
		/// Maps a path string to a Bitmap copy of that file. Entries are only ever added, so a file
		/// changed on disk keeps showing the first version that was loaded.
		/// </summary>
		private Hashtable images = new Hashtable();

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			try
			{
				g.FillRectangle(backBrush, bounds);
				object value = this.GetColumnValueAtRow(source, rowNum);
				// A null or DBNull value leaves the cell filled with the background only.
				if (value == null || value == DBNull.Value)
					return;
				string path = value.ToString();
				Image image = (Image)images[path];
				// A failed load, such as a missing file, jumps to the catch before anything is
				// cached, so the next repaint tries the file again.
				if (image == null)
				{
					// A copy, so the file is not held open while the page shows it.
					using (Image file = Image.FromFile(path))
					{
						image = new Bitmap(file);
					}
					images[path] = image;
				}
				// The image is scaled to the bounds rectangle whatever its own size.
				g.DrawImage(image, bounds);
			}
			catch (Exception exp)
			{
				// Errors never reach the grid; they are shown only when Global.Debug is above
				// zero.
				if (Global.Debug > 0) MessageBox.Show("WallpaperLatestDataCell.Paint: " + exp.ToString());
			}
		}

		protected override void Abort(int rowNum)
		{
		}

		/// <summary>
		/// Edit and Abort are empty, so the column never changes the data and Commit always reports
		/// success.
		/// </summary>
		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			return true;
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
		}

		protected override int GetMinimumHeight()
		{
			return 53;
		}

		protected override int GetPreferredHeight(Graphics g, object value)
		{
			return 53;
		}

		protected override Size GetPreferredSize(Graphics g, object value)
		{
			return new Size(139, 53);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
		{
			// The shorter Paint overloads chain to the full one, which ends with no right
			// alignment, a white background and a black foreground.
			this.Paint(g, bounds, source, rowNum, false);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			this.Paint(g, bounds, source, rowNum, Brushes.White, Brushes.Black, alignToRight);
		}
	}
}
