namespace LormeVik.Dialogs.ErrorMessages.Kickout
{
	/// <summary>
	/// The session ended because the account logged in elsewhere.
	/// </summary>
	public class KickoutDialog : LormeVik.Dialogs.MessageDialog
	{
		public KickoutDialog() : base(Global.Text_Kickout)
		{
		}
	}
}
