namespace LormeVik.Dialogs.RegistrationFail
{
	/// <summary>
	/// The registration failed.
	/// </summary>
	public class RegistrationFailDialog : LormeVik.Dialogs.MessageDialog
	{
		public RegistrationFailDialog() : base(Global.Text_RegistrationFail)
		{
		}
	}
}
