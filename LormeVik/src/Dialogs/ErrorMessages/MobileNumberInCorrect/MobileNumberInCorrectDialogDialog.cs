namespace LormeVik.Dialogs.ErrorMessages.MobileNumberInCorrect
{
	/// <summary>
	/// The mobile number is not correct.
	/// </summary>
	public class MobileNumberInCorrectDialogDialog : LormeVik.Dialogs.MessageDialog
	{
		public MobileNumberInCorrectDialogDialog() : base(Global.Text_MobileNumberInCorrect)
		{
		}
	}
}
