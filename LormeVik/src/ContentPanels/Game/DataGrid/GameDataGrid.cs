namespace LormeVik.ContentPanels.Game.DataGrid
{
	/// <summary>
	/// The latest and hot lists of the game page: one picture a row.
	/// </summary>
	public class GameDataGrid : LormeVik.ContentPanels.Wallpaper.DataGrid.WallpaperDataGrid
	{
	}
}
