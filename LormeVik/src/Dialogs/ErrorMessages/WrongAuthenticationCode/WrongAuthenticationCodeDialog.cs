namespace LormeVik.Dialogs.ErrorMessages.WrongAuthenticationCode
{
	/// <summary>
	/// The confirmation code is wrong, or (registration) the two passwords do not match.
	/// </summary>
	public class WrongAuthenticationCodeDialog : LormeVik.Dialogs.MessageDialog
	{
		/// <summary>
		/// The registration's two passwords do not match.
		/// </summary>
		public WrongAuthenticationCodeDialog() : base(Global.Text_PasswordNotMatch)
		{
		}

		/// <param name="type">1: the confirmation code is wrong; otherwise the passwords do not match.</param>
		public WrongAuthenticationCodeDialog(int type) : base(type == 1 ? Global.Text_WrongAuthenticationCode : Global.Text_PasswordNotMatch)
		{
		}
	}
}
