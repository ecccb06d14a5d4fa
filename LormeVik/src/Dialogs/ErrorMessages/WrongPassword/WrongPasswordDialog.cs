namespace LormeVik.Dialogs.ErrorMessages.WrongPassword
{
	/// <summary>
	/// The password is wrong.
	/// </summary>
	public class WrongPasswordDialog : LormeVik.Dialogs.MessageDialog
	{
		public WrongPasswordDialog() : base(Global.Text_WrongPassword)
		{
		}
	}
}
