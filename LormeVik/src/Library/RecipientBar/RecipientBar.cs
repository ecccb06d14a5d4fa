namespace LormeVik.Library.RecipientBar
{
	/// <summary>
	/// Bar for the recipients of a subscription, placed beside the Home button of a content page; the pages
	/// only lay it out (hidden).
	/// </summary>
	public class RecipientBar : System.Windows.Forms.UserControl
	{
	}
}
