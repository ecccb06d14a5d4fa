// Stands in for the Outlook COM interop (the mail-client host of the Office type library), which needs
// Outlook itself and MAPI. This host has no mail client: its contacts folder is always empty.
namespace Outlook
{
	/// <summary>
	/// The mail-client application.
	/// </summary>
	public class Application
	{
		/// <summary>
		/// The message store; "MAPI" is the only kind there is.
		/// </summary>
		public NameSpaceClass GetNamespace(string Type)
		{
			return new NameSpaceClass();
		}
	}
}
