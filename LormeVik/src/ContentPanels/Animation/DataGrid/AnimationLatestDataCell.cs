namespace LormeVik.ContentPanels.Animation.DataGrid
{
	/// <summary>
	/// Draws the picture whose path is the cell's value.
	/// </summary>
	public class AnimationLatestDataCell : LormeVik.ContentPanels.Wallpaper.DataGrid.WallpaperLatestDataCell
	{
	}
}
