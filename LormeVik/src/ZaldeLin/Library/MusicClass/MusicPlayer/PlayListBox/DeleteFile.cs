/*
 * Modal yes/no dialog that shows a delete prompt followed by a file name. Because the Yes and No
 * buttons carry DialogResult values, ShowDialog returns Yes or No and closes the form without any
 * click handlers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LormeVik;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox
{
	public class DeleteFile : System.Windows.Forms.Form 
	{
		private System.Windows.Forms.Button No;
		private System.Windows.Forms.Button Yes;
		private System.Windows.Forms.Label NameLabel;
		private System.ComponentModel.Container components = null;

		public DeleteFile()
		{
			try
			{
				InitializeComponent();

				// Replaces the icon set in InitializeComponent with the application icon from the
				// manifest resources; errors are shown only when Global.Debug is above zero.
				this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
			}
			catch(Exception a)
			{
				if(Global.Debug > 0)
					MessageBox.Show("DeleteFile: " + a.ToString());
			}
		}

		public DeleteFile(string filename)
		{
			try
			{
				InitializeComponent();

				this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
				// The label shows the prompt, a colon and a blank line, then the file name.
				NameLabel.Text = Global.Text_DeletePEntry + ":\n\n" + filename;
			}
			catch(Exception a)
			{
				if(Global.Debug > 0)
					MessageBox.Show("DeleteFile2: " + a.ToString());
			}
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeleteFile));
			this.No = new System.Windows.Forms.Button();
			this.Yes = new System.Windows.Forms.Button();
			this.NameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// No
			// 
			this.No.DialogResult = System.Windows.Forms.DialogResult.No;
			this.No.Location = new System.Drawing.Point(198, 83);
			this.No.Name = "No";
			this.No.Size = new System.Drawing.Size(64, 28);
			this.No.TabIndex = 2;
			this.No.Text = "No";
			// 
			// Yes
			// 
			this.Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Yes.Location = new System.Drawing.Point(30, 83);
			this.Yes.Name = "Yes";
			this.Yes.Size = new System.Drawing.Size(64, 28);
			this.Yes.TabIndex = 1;
			this.Yes.Text = "Yes";
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(9, 7);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(272, 65);
			this.NameLabel.TabIndex = 3;
			this.NameLabel.Text = "Text";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// DeleteFile
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(294, 118);
			this.Controls.Add(this.NameLabel);
			this.Controls.Add(this.No);
			this.Controls.Add(this.Yes);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(300, 150);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 150);
			this.Name = "DeleteFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_DeleteFile;
			this.ResumeLayout(false);

		}
		#endregion

		protected override void WndProc(ref Message m)
		{
			try
			{
				// On message 0x0011 the whole process ends with exit code 0, not just this dialog;
				// other messages reach base.WndProc through the finally block.
				if (m.Msg == 0x0011)
					System.Environment.Exit(0);
			}
			catch(Exception e)
			{
				if(Global.Debug > 0)
					MessageBox.Show("WndProc: " + e.ToString());
			}
			finally
			{
				base.WndProc (ref m);
			}
		}
	}
}
