namespace LormeVik.ContentPanels.Wallpaper.DataGrid
{
	/// <summary>
	/// The latest and hot lists of the wallpaper page: one picture a row.
	/// </summary>
	public class WallpaperDataGrid : System.Windows.Forms.DataGrid
	{
		public WallpaperDataGrid()
		{
			// The rows are 53 high from the start: the page binds its table before it adds its style.
			this.PreferredRowHeight = 53;
		}
	}
}
