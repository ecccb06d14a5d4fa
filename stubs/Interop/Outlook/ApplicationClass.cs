// Stands in for Outlook.ApplicationClass of the Outlook COM interop (see Application.cs).
namespace Outlook
{
	public class ApplicationClass : Application
	{
	}
}
