namespace LormeVik.ContentPanels.Game.DataGrid
{
	/// <summary>
	/// Draws the picture whose path is the cell's value.
	/// </summary>
	public class GameLatestDataCell : LormeVik.ContentPanels.Wallpaper.DataGrid.WallpaperLatestDataCell
	{
	}
}
