namespace LormeVik.ContentPanels.SMS.DataGrid
{
	/// <summary>
	/// The latest, hot and category lists of the page: a grid with zero-sized scroll bars, scrolled by
	/// scrollToRow from the page's LatestScrollBar.
	/// </summary>
	public class LatestDataGrid : LormeVik.BillingHistory.DataGrid.BillingDataGrid
	{
	}
}
