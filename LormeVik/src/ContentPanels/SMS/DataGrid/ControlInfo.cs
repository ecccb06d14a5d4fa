namespace LormeVik.ContentPanels.SMS.DataGrid
{
	/// <summary>
	/// Holds one part's bounds for LatestScrollBar.
	/// </summary>
	public class ControlInfo : LormeVik.BillingHistory.ScrollBar.ControlInfo
	{
	}
}
