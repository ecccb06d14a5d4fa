namespace LormeVik.SMSMessage.SMSSaveMessage.SMSScrollBar
{
	/// <summary>
	/// The vertical bar beside the saved-messages grid: the content pages' scroll bar.
	/// </summary>
	public class CoolScrollBar : LormeVik.ContentPanels.SMS.DataGrid.LatestScrollBar
	{
	}
}
