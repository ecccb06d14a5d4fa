using System;

namespace LormeVik.Dialogs.ErrorMessages.WrongPassword
{
	/// <summary>
	/// Wrong mobile number or password at login; the user may choose to register instead.
	/// </summary>
	public class WrongPasswordWithRegisterDialog : LormeVik.Dialogs.MessageDialog
	{
		/// <summary>
		/// True when the user chose "Register".
		/// </summary>
		public bool isReg = false;

		public WrongPasswordWithRegisterDialog() : base(Global.Text_WrongPasswordWithRegister)
		{
			addButton(Global.Text_Register, new EventHandler(this.registerButton_Click));
		}

		private void registerButton_Click(object sender, EventArgs e)
		{
			isReg = true;
			this.Dispose();
		}
	}
}
