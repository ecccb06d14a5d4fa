namespace LormeVik.Dialogs.ErrorMessages.PasswordTooShort
{
	/// <summary>
	/// The password is too short.
	/// </summary>
	public class PasswordTooShortDialog : LormeVik.Dialogs.MessageDialog
	{
		public PasswordTooShortDialog() : base(Global.Text_PasswordTooShort)
		{
		}
	}
}
