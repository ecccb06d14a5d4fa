namespace LormeVik.ContentPanels.CoolWorld
{
	/// <summary>
	/// Sport section of the info hub: the same three subscription tiles and Home button as the
	/// amusement section.
	/// </summary>
	public class SportPanel : AmusementPanel
	{
	}
}
