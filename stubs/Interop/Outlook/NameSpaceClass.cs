// Stands in for Outlook.NameSpaceClass of the Outlook COM interop: a message store with empty folders.
namespace Outlook
{
	public class NameSpaceClass
	{
		/// <summary>
		/// Nothing to log on to; the arguments are the profile, its password and MAPI's logon options.
		/// </summary>
		public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
		{
		}

		public void Logoff()
		{
		}

		public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
		{
			return new MAPIFolder();
		}
	}
}
