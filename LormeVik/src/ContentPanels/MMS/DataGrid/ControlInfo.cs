namespace LormeVik.ContentPanels.MMS.DataGrid
{
	/// <summary>
	/// Holds one part's bounds for LatestScrollBar.
	/// </summary>
	public class ControlInfo : LormeVik.BillingHistory.ScrollBar.ControlInfo
	{
	}
}
