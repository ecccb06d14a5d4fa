/*
 * Lets the user rename one file kept on the server under a contact's number. The form opens with
 * the current name, and OK sends the old and new names through CooLProtocol1.renameFile, then
 * refreshes the shared file tree on success.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.IM
{
	/// <summary>
	/// Asks for a new name of a server file and renames it in the same sender folder.
	/// </summary>
	public class IMFileTreeViewRenameForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private CooLProtocol1 ccp;
		private string mobileNo;
		private string fileName;

		public IMFileTreeViewRenameForm(string mobileNo, string fileName)
		{
			InitializeComponent();
			this.mobileNo = mobileNo;
			this.fileName = fileName;
			ccp = new CooLProtocol1();
			this.Text = Global.Text_Rename;
			this.labelName.Text = fileName;
			this.textBoxName.Text = fileName;
			this.btnOK.Text = Global.Text_OK;
			this.btnCancel.Text = Global.Text_Cancel;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.labelName = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 8);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(284, 20);
			this.labelName.TabIndex = 0;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(8, 32);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(284, 20);
			this.textBoxName.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 64);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(217, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// IMFileTreeViewRenameForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(300, 96);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IMFileTreeViewRenameForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try {
				string newName = textBoxName.Text.Trim();
				// An empty or unchanged name closes the form with no server call and without
				// setting DialogResult to OK.
				if (newName.Length < 1 || newName == fileName) {
					this.Close();
					return;
				}
				// Both names carry the same prefix, the number followed by a hash sign, so the
				// file stays under the same sender.
				string ret = ccp.renameFile(mobileNo + "#" + fileName, mobileNo + "#" + newName);
				// The length check keeps Substring(0, 5) in range. Only a reply starting with
				// M0001 counts as done; any other reply leaves the form open after the message.
				if (ret.Length > 4 && ret.Substring(0, 5) == "M0001") {
					if (Global.fileTreeView != null)
						Global.fileTreeView.submenuRefresh_Click(null, null);
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else {
					MessageBox.Show(Global.Text_Rename + Global.Text_Fail + " " + fileName, Global.Text_CoOL);
				}
			}
			catch (Exception exp) {
				if (Global.Debug > 0) MessageBox.Show("btnOK_Click: " + exp.ToString());
			}
		}
	}
}
