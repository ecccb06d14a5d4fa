using System;
using System.Windows.Forms;

namespace LormeVik.Dialogs.ProgressBar
{
	/// <summary>
	/// Shows the upload progress (Global.progress, 0..100) while CooLProtocol1 sends a large block.
	/// start() runs on its own thread and shows the dialog there; end() may be called from the
	/// sending thread: the dialog's own timer sees it (or the progress reaching 100) and closes the
	/// dialog on its thread.
	/// Cancel sets Global.cancelSend, which stops the sending loop.
	/// </summary>
	public class ProgressBarDialog : LormeVik.Dialogs.MessageDialog
	{
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer progressTimer;
		private volatile bool ended = false;

		public ProgressBarDialog() : base(Global.Text_Uploading)
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressTimer = new System.Windows.Forms.Timer();
			this.messageLabel.Size = new System.Drawing.Size(220, 26);
			this.progressBar1.Location = new System.Drawing.Point(30, 50);
			this.progressBar1.Minimum = 0;
			this.progressBar1.Maximum = 100;
			this.progressBar1.Size = new System.Drawing.Size(200, 18);
			this.Controls.Add(this.progressBar1);
			this.okButton.Text = Global.Text_Cancel;
			this.progressTimer.Interval = 200;
			this.progressTimer.Tick += new EventHandler(this.progressTimer_Tick);
			Global.progress = 0;
		}

		/// <summary>
		/// Shows the dialog until end() is called or the user cancels (run on a thread).
		/// </summary>
		public void start()
		{
			try
			{
				if (ended)
					return;
				this.progressTimer.Start();
				this.ShowDialog();
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("ProgressBarDialog.start: " + exp.ToString());
			}
		}

		/// <summary>
		/// Closes the dialog (from any thread).
		/// </summary>
		public void end()
		{
			ended = true;
		}

		private void progressTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				int progress = Global.progress;
				if (ended || progress >= 100 || this.IsDisposed)
				{
					this.progressTimer.Stop();
					this.Dispose();
					return;
				}
				if (progress < 0)
					progress = 0;
				this.progressBar1.Value = progress;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("progressTimer_Tick: " + exp.ToString());
			}
		}

		protected override void okButton_Click(object sender, EventArgs e)
		{
			Global.cancelSend = true;
			end();
		}
	}
}
