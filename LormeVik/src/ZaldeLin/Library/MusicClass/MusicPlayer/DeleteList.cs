/*
 * Builds a fixed-size Yes/No dialog that asks whether to delete a playlist. The caller reads the
 * DialogResult that each button sets. The string overload puts the list name under the prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer
{
	public class DeleteList : Form
	{
		private Label NameLabel;

		private Button No;

		private Button Yes;

		private System.ComponentModel.Container components = null;

		public DeleteList()
		{
			try
			{
				this.InitializeComponent();
				// Replaces the icon set in InitializeComponent with the embedded resource; any
				// exception in this block is swallowed silently.
				base.Icon = new System.Drawing.Icon(base.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
				this.NameLabel.Text = Global.Text_DeletePlayList;
			}
			catch
			{
			}
		}

		public DeleteList(string listname)
		{
			try
			{
				this.InitializeComponent();
				base.Icon = new System.Drawing.Icon(base.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
				this.NameLabel.Text = Global.Text_DeletePlayListFromHDD + "\n\r" + listname;
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeleteList));
			this.NameLabel = new Label();
			this.No = new Button();
			this.Yes = new Button();
			base.SuspendLayout();
			this.NameLabel.Location = new System.Drawing.Point(10, 9);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(272, 65);
			this.NameLabel.TabIndex = 6;
			this.NameLabel.Text = "Text";
			this.NameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.No.DialogResult = System.Windows.Forms.DialogResult.No;
			this.No.Location = new System.Drawing.Point(200, 83);
			this.No.Name = "No";
			this.No.Size = new System.Drawing.Size(64, 28);
			this.No.TabIndex = 5;
			this.No.Text = "No";
			this.Yes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Yes.Location = new System.Drawing.Point(32, 83);
			this.Yes.Name = "Yes";
			this.Yes.Size = new System.Drawing.Size(64, 28);
			this.Yes.TabIndex = 4;
			this.Yes.Text = "Yes";
			base.AutoScale = false;
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			base.ClientSize = new System.Drawing.Size(294, 125);
			base.Controls.Add(this.NameLabel);
			base.Controls.Add(this.No);
			base.Controls.Add(this.Yes);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.MaximizeBox = false;
			base.MaximumSize = new System.Drawing.Size(300, 150);
			base.MinimizeBox = false;
			base.MinimumSize = new System.Drawing.Size(300, 150);
			base.Name = "DeleteList";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_DeletePList;
			base.ResumeLayout(false);
		}

		protected override void WndProc(ref Message m)
		{
			try
			{
				// Message 17 exits the whole process rather than just closing this dialog.
				if (m.Msg == 17)
				{
					Environment.Exit(0);
				}
			}
			catch (System.Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("WndProc: " + ex.ToString());
				}
			}
			finally
			{
				// Runs in finally, so default handling still happens for every message, even after
				// a caught exception.
				base.WndProc(ref m);
			}
		}
	}
}
