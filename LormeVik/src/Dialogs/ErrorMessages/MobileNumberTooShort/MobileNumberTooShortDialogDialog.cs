namespace LormeVik.Dialogs.ErrorMessages.MobileNumberTooShort
{
	/// <summary>
	/// The mobile number is too short.
	/// </summary>
	public class MobileNumberTooShortDialogDialog : LormeVik.Dialogs.MessageDialog
	{
		public MobileNumberTooShortDialogDialog() : base(Global.Text_MobileNumberTooShort)
		{
		}
	}
}
