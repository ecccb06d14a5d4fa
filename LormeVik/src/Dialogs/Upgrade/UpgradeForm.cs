/*
 * Shows an upgrade notice built from the upgradeInfo list, lets the user upgrade, postpone or skip
 * it, and saves that choice to the INI file. Choosing Upgrade starts a background thread that
 * downloads the installer over FTP into the temp folder under the startup path. While the thread
 * writes that file, a one-second timer reads its size and updates the progress bar and label. When
 * the download ends, the thread runs the installer, takes the main form offline and ends the
 * process. When the upgrade is mandatory, only the Upgrade button is shown, and closing the window
 * must be confirmed or it restarts the upgrade.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using LormeVik.Library;
using LormeVik.INI;

namespace LormeVik.Dialogs.Upgrade
{
	/// <summary>
	/// Summary description for UpgradeForm.
	/// </summary>
	public class UpgradeForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Button buttonUpgrade;
		private System.Windows.Forms.Button buttonLater;
		private System.Windows.Forms.Button buttonNo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Keys read here: DescriptionLanguage1/2, UpgradeURLLanguage1/2, MandatoryUpgrade and
		/// VersionDate. Each value is cast to string.
		/// </summary>
		private SortedList upgradeInfo;
		/// <summary>
		/// Remote file size in bytes, set by the download thread and read by timer1_Tick as the
		/// denominator of the percentage.
		/// </summary>
		private long totalSize = 0;
		private string totalSizeStrKB = "";
		/// <summary>
		/// The local path is the remote file name appended to the temp folder, so both paths are
		/// set together in buttonUpgrade_Click.
		/// </summary>
		private string localPath = "";
		private string remotePath = "";
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Reset when Upgrade is clicked, so the time estimate measures only the download.
		/// </summary>
		private DateTime startTime = DateTime.Now;
		private LormeVik.Library.FTPFactory ff = new LormeVik.Library.FTPFactory();		

		public UpgradeForm(SortedList upgradeInfo)
		{
			//
			// Required for Windows Form Designer support
			//
			this.upgradeInfo = upgradeInfo;
			InitializeComponent();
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpgradeForm));
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.buttonUpgrade = new System.Windows.Forms.Button();
			this.buttonLater = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// richTextBox1
			// 
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.richTextBox1.Location = new System.Drawing.Point(3, 3);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.richTextBox1.Size = new System.Drawing.Size(498, 228);
			this.richTextBox1.TabIndex = 0;
			this.richTextBox1.Text = "";
			this.richTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
			// 
			// buttonUpgrade
			// 
			this.buttonUpgrade.Location = new System.Drawing.Point(107, 237);
			this.buttonUpgrade.Name = "buttonUpgrade";
			this.buttonUpgrade.Size = new System.Drawing.Size(90, 35);
			this.buttonUpgrade.TabIndex = 1;
			this.buttonUpgrade.Text = "Upgrade";
			this.buttonUpgrade.Click += new System.EventHandler(this.buttonUpgrade_Click);
			// 
			// buttonLater
			// 
			this.buttonLater.Location = new System.Drawing.Point(205, 237);
			this.buttonLater.Name = "buttonLater";
			this.buttonLater.Size = new System.Drawing.Size(90, 35);
			this.buttonLater.TabIndex = 2;
			this.buttonLater.Text = "Later";
			this.buttonLater.Click += new System.EventHandler(this.buttonLater_Click);
			// 
			// buttonNo
			// 
			this.buttonNo.Location = new System.Drawing.Point(306, 237);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(90, 35);
			this.buttonNo.TabIndex = 3;
			this.buttonNo.Text = "No";
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(4, 208);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(336, 23);
			this.progressBar1.Step = 1;
			this.progressBar1.TabIndex = 4;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(340, 208);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(162, 23);
			this.label1.TabIndex = 0;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// UpgradeForm
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(503, 275);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.buttonNo);
			this.Controls.Add(this.buttonLater);
			this.Controls.Add(this.buttonUpgrade);
			this.Controls.Add(this.richTextBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpgradeForm";
			this.Text = "CoOL! Upgrade Reminder";
			this.Load += new System.EventHandler(this.UpgradeForm_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.UpgradeForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void UpgradeForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Only location 1 or 2 picks a description; any other value leaves the box empty.
				if (Global.clientLocation == 1)
				{
					this.richTextBox1.Text = (string)this.upgradeInfo["DescriptionLanguage1"];
				}
				else if (Global.clientLocation == 2)
				{
					this.richTextBox1.Text = (string)this.upgradeInfo["DescriptionLanguage2"];
				}

				this.buttonNo.Text = Global.Text_UpgradeNo;
				this.buttonUpgrade.Text = Global.Text_UpgradeNow;
				this.buttonLater.Text = Global.Text_UpgradeLater;
				this.Text = Global.Text_UpgradeTitle;
				// A mandatory upgrade hides Later and No and moves Upgrade into Later's middle
				// slot.
				if ((string)this.upgradeInfo["MandatoryUpgrade"] == "1")
				{
					this.buttonLater.Visible = false;
					this.buttonNo.Visible = false;
					this.buttonUpgrade.Location = this.buttonLater.Location;
					this.Text = Global.Text_UpgradeTitleMandatory;
					this.Activate();
				}

				this.progressBar1.Visible = false;
				this.label1.Visible = false;
			}
			catch(Exception ex)
			{
				if (Global.Debug > 0)
				{
					MessageBox.Show("UpgradeForm_Load: " + ex.ToString());
				}
			}
		}

		private void buttonNo_Click(object sender, System.EventArgs e)
		{
			// Stores the offered VersionDate as skipped.
			Global.ini.IniWriteValue("Updates", "UpgradeSkipped", (string)this.upgradeInfo["VersionDate"]);
			this.Dispose();
		}

		private void buttonLater_Click(object sender, System.EventArgs e)
		{
			// Stores today's date as yyyyMMdd, the date of the last check.
			Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", DateTime.Now.ToString("yyyyMMdd"));
			this.Dispose();
		}

		private void buttonUpgrade_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (Global.clientLocation == 1)
				{
					this.remotePath = (string)this.upgradeInfo["UpgradeURLLanguage1"];
				}
				else if (Global.clientLocation == 2)
				{
					this.remotePath = (string)this.upgradeInfo["UpgradeURLLanguage2"];
				}
				// Deleting an old copy first makes the timer's size reading start from this
				// download.
				this.localPath = Application.StartupPath + "\\temp\\" + this.remotePath;
				if (File.Exists(this.localPath))
				{
					File.Delete(this.localPath);
				}
				richTextBox1.Size = new System.Drawing.Size(498, 200);
				progressBar1.Visible = true;
				label1.Visible = true;
				timer1.Start();
				startTime = DateTime.Now;
				// The download runs off the UI thread, so the form keeps painting and timer1 keeps
				// ticking.
				Thread downloadThread = new Thread(new ThreadStart(downloadThreadFunction));
			    downloadThread.Name = "downloadThread";
				downloadThread.Priority = ThreadPriority.Lowest;
	            downloadThread.Start();				
			}
			catch(Exception ex)
			{
				timer1.Stop();
				if (Global.Debug > 0)
				{
					MessageBox.Show("buttonUpgrade_Click: " + ex.ToString());
				}
			}
		}
		
		private void downloadThreadFunction()
		{
			try
			{
				// The form's buttons and boxes change on the form's own thread.
				Common.onOwnThread(this, delegate
				{
					buttonLater.Enabled = false;
					buttonNo.Enabled = false;
					buttonUpgrade.Enabled = false;
				}, true);

				if (Global.Debug > 0)
				{
					ff.debug = true;
				}
				ff.setRemoteHost(Global.ini.IniReadValue("CoOL!", "ftpServer"));
				ff.setRemoteUser(Global.ini.IniReadValue("CoOL!", "ftpUser"));				
				ff.setRemotePass(Global.ini.IniReadValue("CoOL!", "ftpPassword"));
				ff.login();
				if (ff.logined)
				{
					ff.chdir("upgrade");
					this.totalSize = ff.getFileSize(this.remotePath);
					// totalSize / 1024 is long division, so it truncates before Math.Round:
					// 5,000,000 bytes gives 4882.
					this.totalSizeStrKB = ((int)(Math.Round((double)(this.totalSize / 1024), 0))).ToString();
					ff.setBinaryMode(true);
					// The same binary file that timer1_Tick measures grows here.
					ff.download(this.remotePath, this.localPath);
					ff.close();
					ProcessStartInfo psi = new ProcessStartInfo(this.localPath);
					psi.WorkingDirectory = Application.StartupPath + "\\temp";
					Process.Start(psi);

					// Runs on the main form's thread and waits for it before Environment.Exit ends
					// every thread.
					Common.onOwnThread(Global.mainform, delegate { Global.mainform.offline(0, true); }, true);

					Environment.Exit(0);
				}
				else
				{
					Common.onOwnThread(this, delegate
					{
						MessageBox.Show("無法下載文件，請稍後再試。", Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}, true);
				}
			}
			catch(Exception ex)
			{
				Common.onOwnThread(this, delegate
				{
					// After a failure only Later is enabled again; Upgrade and No stay disabled.
					buttonLater.Enabled = true;
					if (Global.Debug > 0)
					{
						MessageBox.Show("downloadThreadFunction: " + ex.ToString());
					}
					else
					{
						MessageBox.Show("無法下載文件，請稍後再試。", Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}, true);
			}
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if (File.Exists(this.localPath))
				{
					FileInfo fi = new FileInfo(this.localPath);
					long localSize = fi.Length;
					// Ceiling rounds any partial percent up: 250,000 of 1,000,000 bytes gives 25.
					int downloadPercentage = (int)(System.Math.Ceiling(localSize * 100d / this.totalSize));
					int DownloadedSize = (int)(System.Math.Round(localSize / (double)1024));
					TimeSpan time_passed = DateTime.Now.Subtract(startTime);
					double estimateSpentTime = 0;
					if (downloadPercentage > 0)
					{
						// Remaining time scales elapsed time by the share left: 30 s at 25% gives
						// 75 × 30 / 25 = 90 s, shown as 00:01:30.
						estimateSpentTime = System.Math.Round(((100 - downloadPercentage) * time_passed.TotalSeconds / downloadPercentage));
					}
					this.label1.Text = DownloadedSize + "/" + totalSizeStrKB + "KB (" + downloadPercentage + "%) " + TimeSpan.FromSeconds(estimateSpentTime);
						

					// The bar only moves forward and stays below Maximum, which is 100 by default.
					if ((this.progressBar1.Value < this.progressBar1.Maximum) && (downloadPercentage < this.progressBar1.Maximum))
					{
						this.progressBar1.Value = Math.Max(downloadPercentage, this.progressBar1.Value);
					}
					if (this.progressBar1.Value >= this.progressBar1.Maximum) 
					{
						timer1.Stop();
					}
				}
			}
			catch(Exception ex)
			{
				timer1.Stop();
				if (Global.Debug > 0)
				{
					MessageBox.Show("timer1_Tick: " + ex.ToString());
				}
			}
		}

		private void UpgradeForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// For a mandatory upgrade, Yes stores a check date four days back before closing; No
			// cancels the close and starts the upgrade.
			if ((string)this.upgradeInfo["MandatoryUpgrade"] == "1")
			{
				DialogResult dr = MessageBox.Show(Global.Text_AutoUpdateMesg, Global.Text_CoOL, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dr == DialogResult.Yes) 
				{
					Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", DateTime.Now.AddDays(-4).ToString("yyyyMMdd"));
					this.Dispose();
				}
				else
				{
					e.Cancel = true;
					this.buttonUpgrade_Click(null, null);
				}
			}
			else
			{
				// Closing an optional notice acts like Later.
				this.buttonLater_Click(null, null);
			}
		}

		private void richTextBox1_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// The clicked link text is passed to Common.ProgramRun.
			LormeVik.Library.Common.ProgramRun(e.LinkText);
		}
	}
}
