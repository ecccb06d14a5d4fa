/*
 * Asks whether to save before going on and keeps the choice in WarningState for the caller to read
 * after the dialog closes. Each button sets the state and closes the form; Enter presses Save and
 * Esc presses Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LormeVik.SaveWarning
{
	/// <summary>
	/// Asks whether unsaved work is saved first. WarningState tells the answer: "Save", "NotSave" or
	/// "Cancel" (also when the window is closed).
	/// </summary>
	public class SaveWarningForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnNotSave;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Starts as "Cancel", so closing the window without pressing a button reads as Cancel.
		/// </summary>
		private string warningState = "Cancel";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SaveWarningForm()
		{
			InitializeComponent();
			// The icon must be embedded under "LormeVik.App.ico"; without it the stream is null
			// and constructing the form fails.
			this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
		}

		public string WarningState
		{
			get { return warningState; }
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
			this.labelMessage = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnNotSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(16, 16);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(300, 40);
			this.labelMessage.TabIndex = 0;
			this.labelMessage.Text = Global.Text_SaveWarningMessage;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(16, 68);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(92, 26);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = Global.Text_SaveWarningSave;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnNotSave
			// 
			this.btnNotSave.Location = new System.Drawing.Point(120, 68);
			this.btnNotSave.Name = "btnNotSave";
			this.btnNotSave.Size = new System.Drawing.Size(92, 26);
			this.btnNotSave.TabIndex = 2;
			this.btnNotSave.Text = Global.Text_SaveWarningNotSave;
			this.btnNotSave.Click += new System.EventHandler(this.btnNotSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(224, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(92, 26);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = Global.Text_SaveWarningCancel;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SaveWarningForm
			// 
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(332, 108);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnNotSave);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveWarningForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_CoOL;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			warningState = "Save";
			// Close ends the ShowDialog call, so the caller reads WarningState only after one of
			// these handlers has run.
			this.Close();
		}

		private void btnNotSave_Click(object sender, System.EventArgs e)
		{
			warningState = "NotSave";
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			warningState = "Cancel";
			this.Close();
		}
	}
}
