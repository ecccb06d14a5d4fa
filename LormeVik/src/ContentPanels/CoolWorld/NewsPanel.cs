namespace LormeVik.ContentPanels.CoolWorld
{
	/// <summary>
	/// News section of the info hub; the hub creates it and lays it out, its tile shows nothing.
	/// </summary>
	public class NewsPanel : System.Windows.Forms.UserControl
	{
	}
}
