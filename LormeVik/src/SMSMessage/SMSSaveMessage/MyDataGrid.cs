namespace LormeVik.SMSMessage.SMSSaveMessage
{
	/// <summary>
	/// The saved-messages grid: the content pages' grid, whose own scroll bars are shrunk to nothing; the form's
	/// CoolScrollBar follows the vertical one and scrolls it.
	/// </summary>
	public class MyDataGrid : LormeVik.ContentPanels.SMS.DataGrid.LatestDataGrid
	{
	}
}
