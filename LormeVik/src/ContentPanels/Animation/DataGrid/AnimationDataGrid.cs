namespace LormeVik.ContentPanels.Animation.DataGrid
{
	/// <summary>
	/// The latest and hot lists of the animation page: one picture a row.
	/// </summary>
	public class AnimationDataGrid : LormeVik.ContentPanels.Wallpaper.DataGrid.WallpaperDataGrid
	{
	}
}
