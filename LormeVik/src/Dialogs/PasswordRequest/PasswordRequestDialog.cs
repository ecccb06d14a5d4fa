using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.Dialogs.PasswordRequest
{
	/// <summary>
	/// Asks for the account's password again before the billing history opens. The right password
	/// sets Global.boolCanOpenBillingDialog; a wrong one shows its message and the box stays open;
	/// Cancel (or Escape) closes it with the flag false.
	/// </summary>
	public class PasswordRequestDialog : LormeVik.Dialogs.MessageDialog
	{
		private System.Windows.Forms.TextBox passwordTextBox;

		public PasswordRequestDialog() : base(Global.Text_PasswordRequest)
		{
			Global.boolCanOpenBillingDialog = false;

			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.messageLabel.Size = new System.Drawing.Size(220, 26);
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.BackColor = System.Drawing.Color.Black;
			this.passwordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.passwordTextBox.ForeColor = System.Drawing.Color.White;
			this.passwordTextBox.Location = new System.Drawing.Point(66, 52);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(127, 16);
			this.passwordTextBox.TabIndex = 0;
			this.Controls.Add(this.passwordTextBox);

			addButton(Global.Text_Cancel, new EventHandler(this.cancelButton_Click));
		}

		/// <summary>
		/// OK or Enter: compares the text with the password the login kept.
		/// </summary>
		protected override void okButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (Global.password != null && this.passwordTextBox.Text == Global.password)
				{
					Global.boolCanOpenBillingDialog = true;
					this.Dispose();
				}
				else
				{
					Global.boolCanOpenBillingDialog = false;
					new LormeVik.Dialogs.MessageDialog(Global.Text_PasswordRequestWrong).ShowDialog(this);
					this.passwordTextBox.Text = "";
					this.passwordTextBox.Focus();
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("PasswordRequestDialog.okButton_Click: " + exp.ToString());
			}
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Global.boolCanOpenBillingDialog = false;
			this.Dispose();
		}
	}
}
