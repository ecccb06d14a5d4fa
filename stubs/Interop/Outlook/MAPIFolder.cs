// Stands in for a MAPIFolder of the Outlook COM interop: a folder without items.
namespace Outlook
{
	public class MAPIFolder
	{
		public Items Items
		{
			get { return new Items(); }
		}
	}
}
