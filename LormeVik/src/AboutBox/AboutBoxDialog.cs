/*
 * A fixed-size dialog that shows the program name and version. The constructor first builds the
 * label and the OK button in InitializeComponent, then loads the window icon from an embedded
 * resource and fills the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.AboutBox
{
	/// <summary>
	/// The program's name and version.
	/// </summary>
	public class AboutBoxDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Button okButton;
		private System.ComponentModel.Container components = null;

		public AboutBoxDialog()
		{
			InitializeComponent();
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			// This runs after InitializeComponent, because nameLabel does not exist before that
			// call.
			this.nameLabel.Text = Global.Text_CoOL + " " + Application.ProductVersion;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.nameLabel.Location = new System.Drawing.Point(16, 20);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(248, 24);
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(102, 60);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(76, 26);
			this.okButton.Text = "OK";
			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(280, 100);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBoxDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_About;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
