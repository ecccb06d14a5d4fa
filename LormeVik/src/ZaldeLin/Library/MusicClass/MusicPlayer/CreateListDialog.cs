/*
 * A modal dialog asks for a new playlist name. OK and Cancel close it through their DialogResult
 * values, and Enter and Escape trigger them as the AcceptButton and CancelButton. The caller then
 * reads NewListName. The text box takes at most 128 characters. On a session-end query, the
 * process exits from within the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer
{
	/// <summary>
	/// Asks for the name of a new playlist. OK closes with DialogResult.OK; the name is then in
	/// NewListName, trimmed.
	/// </summary>
	public class CreateListDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.TextBox TextListName;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;

		public CreateListDialog()
		{
			// If setup or loading the embedded icon fails, the error is shown only when
			// Global.Debug is above zero, and the dialog is still created.
			try
			{
				InitializeComponent();

				this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
					MessageBox.Show("CreateListDialog: " + exp.ToString());
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.NameLabel = new System.Windows.Forms.Label();
			this.TextListName = new System.Windows.Forms.TextBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(9, 9);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(272, 20);
			this.NameLabel.TabIndex = 3;
			this.NameLabel.Text = Global.Text_NewPListName;
			// 
			// TextListName
			// 
			this.TextListName.Location = new System.Drawing.Point(9, 35);
			this.TextListName.MaxLength = 128;
			this.TextListName.Name = "TextListName";
			this.TextListName.Size = new System.Drawing.Size(272, 22);
			this.TextListName.TabIndex = 0;
			this.TextListName.Text = "";
			// 
			// OK
			// 
			this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK.Location = new System.Drawing.Point(32, 76);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(64, 28);
			this.OK.TabIndex = 1;
			this.OK.Text = Global.Text_OK;
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(200, 76);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(64, 28);
			this.Cancel.TabIndex = 2;
			this.Cancel.Text = Global.Text_Cancel;
			// 
			// CreateListDialog
			// 
			this.AcceptButton = this.OK;
			this.CancelButton = this.Cancel;
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(294, 118);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.TextListName);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateListDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_CreatePList;
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The typed name without surrounding spaces; "" when nothing was typed.
		/// </summary>
		public string NewListName
		{
			get
			{
				// An entry of only spaces also gives "", so a caller must check for empty as well
				// as for DialogResult.OK.
				return TextListName.Text.Trim();
			}
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
				// 0x0011 is WM_QUERYENDSESSION: the process exits when the session ends.
				if (m.Msg == 0x0011)
					System.Environment.Exit(0);
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
					MessageBox.Show("WndProc: " + exp.ToString());
			}
			finally
			{
				// The call sits in finally, so the default handling still gets the message even if
				// the check above throws.
				base.WndProc (ref m);
			}
		}
	}
}
