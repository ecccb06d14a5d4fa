namespace LormeVik.Dialogs.ErrorMessages.SelectMobileModel
{
	/// <summary>
	/// No mobile brand or model is selected.
	/// </summary>
	public class frmSelectMobileModel : LormeVik.Dialogs.MessageDialog
	{
		public frmSelectMobileModel() : base(Global.Text_SelectMobileModel)
		{
		}
	}
}
