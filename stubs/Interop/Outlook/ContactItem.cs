// Stands in for a ContactItem of the Outlook COM interop: the fields the program reads, null when not given.
namespace Outlook
{
	public class ContactItem
	{
		public string MobileTelephoneNumber;
		public string HomeTelephoneNumber;
		public string Home2TelephoneNumber;
		public string BusinessTelephoneNumber;
		public string Business2TelephoneNumber;
		public string CompanyMainTelephoneNumber;
		public string OtherTelephoneNumber;
		public string AssistantTelephoneNumber;
		public string CallbackTelephoneNumber;
		public string FullName;
		public string NickName;
		public string CompanyName;
		public string AssistantName;
		public string ManagerName;
		public string Categories;
		public string Email1Address;
	}
}
