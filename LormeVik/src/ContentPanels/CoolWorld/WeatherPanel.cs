namespace LormeVik.ContentPanels.CoolWorld
{
	/// <summary>
	/// Weather section of the info hub; the hub creates it and lays it out, its tile shows nothing.
	/// </summary>
	public class WeatherPanel : System.Windows.Forms.UserControl
	{
	}
}
