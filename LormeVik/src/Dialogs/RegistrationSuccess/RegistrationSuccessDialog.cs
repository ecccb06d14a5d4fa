/*
 * Shows the registration-succeeded text in the shared message dialog and adds nothing of its own.
 */
namespace LormeVik.Dialogs.RegistrationSuccess
{
	/// <summary>
	/// The registration succeeded.
	/// </summary>
	public class RegistrationSuccessDialog : LormeVik.Dialogs.MessageDialog
	{
		public RegistrationSuccessDialog() : base(Global.Text_RegistrationSuccess)
		{
		}
	}
}
