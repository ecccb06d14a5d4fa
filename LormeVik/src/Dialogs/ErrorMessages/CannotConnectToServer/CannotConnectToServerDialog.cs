namespace LormeVik.Dialogs.ErrorMessages.CannotConnectToServer
{
	/// <summary>
	/// The server cannot be reached.
	/// </summary>
	public class CannotConnectToServerDialog : LormeVik.Dialogs.MessageDialog
	{
		public CannotConnectToServerDialog() : base(Global.Text_CannotConnectToServer)
		{
		}
	}
}
