namespace LormeVik.Dialogs.ErrorMessages.DoNotSupportColorWallPaper
{
	/// <summary>
	/// The chosen mobile model does not support colour wallpapers.
	/// </summary>
	public class frmDoesNotSupportColorWallPaper : LormeVik.Dialogs.MessageDialog
	{
		public frmDoesNotSupportColorWallPaper() : base(Global.Text_DoesNotSupportColorWallPaper)
		{
		}
	}
}
