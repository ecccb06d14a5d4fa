namespace LormeVik.Dialogs.ErrorMessages.AccountDisable
{
	/// <summary>
	/// The account is disabled.
	/// </summary>
	public class AccountDisableDialog : LormeVik.Dialogs.MessageDialog
	{
		public AccountDisableDialog() : base(Global.Text_AccountDisable)
		{
		}
	}
}
