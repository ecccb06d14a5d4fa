// Stands in for the OlDefaultFolders enumeration of the Outlook COM interop (only the folder the program asks for).
namespace Outlook
{
	public enum OlDefaultFolders
	{
		olFolderContacts = 10
	}
}
