namespace LormeVik.Dialogs.ErrorMessages.UserExist
{
	/// <summary>
	/// The mobile number is already registered.
	/// </summary>
	public class UserExistDialog : LormeVik.Dialogs.MessageDialog
	{
		public UserExistDialog() : base(Global.Text_UserExist)
		{
		}
	}
}
