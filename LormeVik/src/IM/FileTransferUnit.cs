/*
 * A Windows Forms control that runs one file transfer and shows its progress. The constructor
 * takes mode 0 as an upload and any other mode as a download, shortens the source and file text
 * for display, and builds the child controls. It then starts the transfer on a new thread, or runs
 * a download directly when runByThread is false. The transfer methods call the CooLProtocol1
 * instance, while a timer reads its totalSentByte to update the bar, percentage, time left and
 * rate. The transfer methods, the timer and the cancel link all set transferComplete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Resources;
using LormeVik.Library;		
using Common = LormeVik.Library.Common;

namespace LormeVik.IM
{
	/// <summary>
	/// FileTransferUnit.
	/// </summary>
	public class FileTransferUnit : System.Windows.Forms.UserControl
	{
		#region Data Member
		private System.ComponentModel.IContainer components;
		private CooLProtocol1 ccp;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.LinkLabel labelOpen;
		private System.Windows.Forms.LinkLabel labelOpenFolder;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer progressTimer;
		private System.Windows.Forms.LinkLabel labelCancel;

		private System.IO.FileInfo fi;
		private String target;
		private String source;
		private String dest;
		public String filename;
		private String fileSizeKB;
		private uint fileSize;
		private Thread updownloadThread;
		private DateTime startTime = DateTime.UtcNow;
		private int mode = 0; // 0:upload, 1:download

		private bool runByThread = true;
		private double totalSecondRemain = 0;
		private UInt32 kbps = 0;
		public  bool transferComplete = false;
		#endregion

		/// <summary>
		/// For an upload the size comes from the local file and the fileSize argument is ignored.
		/// For a download the argument is used, and target is shown with "#" replaced by "::".
		/// </summary>
		public FileTransferUnit(String target, String filename, int fileSize, int mode, bool runByThread)
		{
			this.target = target;
			this.filename = filename;
			ccp = new CooLProtocol1();
			this.runByThread = runByThread;
			this.mode = mode;
			if (mode==0) {
				fi = new FileInfo(filename);
				this.fileSizeKB = Common.byteFormat((uint)fi.Length);
				this.fileSize = (uint)fi.Length;
				this.source = target;
			}
			else {
				this.fileSizeKB = Common.byteFormat((uint)fileSize);
				this.fileSize = (uint)fileSize;
				this.source = target.Replace("#", "::");

			}

			// show source > dest
			int destMax = 60;
			// Here filename is the parameter, so trimming it leaves the field this.filename whole
			// for the transfer and the open links. Example with destMax 60, a 20-character source
			// and a 100-character name: the name is cut to its last 30 characters, and cutMax is
			// 40, capped to 30. startPos is then 0, and dest becomes "..." plus those 30
			// characters.
			if (source.Length + filename.Length > destMax) {
				if (source.Length > destMax) 
					source = source.Substring(source.Length-(destMax/2), destMax/2);
				if (filename.Length > destMax) 
					filename = filename.Substring(filename.Length-(destMax/2), destMax/2);
				int cutMax = destMax - source.Length;
				if (cutMax>filename.Length) cutMax = filename.Length;
				int startPos = filename.Length - cutMax;
				dest = "..." + filename.Substring(startPos, cutMax);

			}
			else
				dest = filename;


			// This must come before the label assignments below, because it creates the labels. It
			// also enables progressTimer before the transfer starts.
			InitializeComponent();
			labelInfo.Text = filename + "      (" + fileSizeKB + ")";
			labelOpen.Text = Global.Title_OpenFile;
			labelCancel.Text = Global.Text_Cancel;
			labelOpenFolder.Text = Global.Title_OpenFolder;

			// hide play button until play complete
			labelOpen.Visible = false;

			// upload begin
			if (mode==0) {
				this.updownloadThread = new Thread(new ThreadStart(uploadThreadFunction));
				this.updownloadThread.Name = "uploadThread";
				this.updownloadThread.Start();
			}
			else {
				// download begin
				if (this.runByThread) {
					this.updownloadThread = new Thread(new ThreadStart(downloadThreadFunction));
					this.updownloadThread.Name = "downloadThread";
					this.updownloadThread.Start();
				}else {
					// The download runs on the constructor's own thread, so the constructor
					// returns only when the download ends.
					downloadThreadFunction();
				}
			}
		}

		#region Boiler plate
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager(typeof(FileTransferUnit));
			this.labelInfo = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.progressTimer = new System.Windows.Forms.Timer(this.components);
			this.labelOpen = new System.Windows.Forms.LinkLabel();
			this.labelOpenFolder = new System.Windows.Forms.LinkLabel();
			this.labelCancel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// labelInfo
			// 
			this.labelInfo.BackColor = System.Drawing.Color.Transparent;
			this.labelInfo.Location = new System.Drawing.Point(5, 5);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size(430, 30);
			this.labelInfo.TabIndex = 0;
			this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(5, 36);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(278, 20);
			this.progressBar1.Step = 1;
			this.progressBar1.TabIndex = 1;
			// 
			// progressTimer
			// 
			this.progressTimer.Enabled = true;
			this.progressTimer.Interval = 500;
			this.progressTimer.Tick += new System.EventHandler(this.progressTimer_Tick);
			// 
			// labelOpen
			// 
			this.labelOpen.BackColor = System.Drawing.Color.Transparent;
			this.labelOpen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelOpen.Enabled = false;
			this.labelOpen.LinkColor = System.Drawing.Color.Blue;
			this.labelOpen.Location = new System.Drawing.Point(369, 38);
			this.labelOpen.Name = "labelOpen";
			this.labelOpen.Size = new System.Drawing.Size(60, 16);
			this.labelOpen.TabIndex = 2;
			this.labelOpen.Click += new System.EventHandler(this.labelOpen_Click);
			// 
			// labelOpenFolder
			// 
			this.labelOpenFolder.ActiveLinkColor = System.Drawing.Color.Red;
			this.labelOpenFolder.BackColor = System.Drawing.Color.Transparent;
			this.labelOpenFolder.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelOpenFolder.LinkColor = System.Drawing.Color.Blue;
			this.labelOpenFolder.Location = new System.Drawing.Point(297, 38);
			this.labelOpenFolder.Name = "labelOpenFolder";
			this.labelOpenFolder.Size = new System.Drawing.Size(70, 16);
			this.labelOpenFolder.TabIndex = 3;
			this.labelOpenFolder.Click += new System.EventHandler(this.labelOpenFolder_Click);
			// 
			// labelCancel
			// 
			this.labelCancel.BackColor = System.Drawing.Color.Transparent;
			this.labelCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelCancel.Enabled = false;
			this.labelCancel.LinkColor = System.Drawing.Color.Blue;
			this.labelCancel.Location = new System.Drawing.Point(369, 38);
			this.labelCancel.Name = "labelCancel";
			this.labelCancel.Size = new System.Drawing.Size(60, 16);
			this.labelCancel.TabIndex = 4;
			this.labelCancel.Click += new System.EventHandler(this.labelCancel_Click);
			// 
			// FileTransferUnit
			// 
			this.BackColor = System.Drawing.Color.IndianRed;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.labelOpen);
			this.Controls.Add(this.labelOpenFolder);
			this.Controls.Add(this.labelCancel);
			this.Controls.Add(this.progressBar1);
			this.Name = "FileTransferUnit";
			this.Size = new System.Drawing.Size(430, 60);
			this.ResumeLayout(false);

		}
		#endregion

		private void uploadThreadFunction() {
			try {
				Common.onOwnThread(this, delegate { labelCancel.Enabled=true; }, true);
				String ret = ccp.uploadIMFile(target, filename);
				// The labels change on the unit's own thread.
				Common.onOwnThread(this, delegate {
					labelCancel.Enabled=false;
					// Success is written first and then overwritten when the result is neither
					// accepted code. transferComplete is set in both cases.
					labelCancel.Text=Global.Text_Success;
					transferComplete = true;
					if (ret!="M0001" && ret!="M0301") {
						progressTimer.Stop();
						labelCancel.Text=Global.Text_Error;
						labelInfo.Text = source + " > " + dest + "\n" + fileSizeKB + "  " + Global.Text_Error;
					}
				}, true);
			}
			catch (Exception ex) {
				if (Global.Debug>0) MessageBox.Show("uploadThreadFunction: " + ex.ToString());
			}

		}
		private void downloadThreadFunction() {
			try {
				// Run by a thread, the unit changes on its own thread; run by the constructor, at once.
				MethodInvoker start = delegate { labelCancel.Enabled=true; };
				if (runByThread) Common.onOwnThread(this, start, true); else start();
				String ret = ccp.downloadIMFile(target, filename, fileSize);
				transferComplete = true;

				// Any result other than this code counts as a failure and stops the progress
				// updates.
				if (ret!="M0001") {
					MethodInvoker fail = delegate {
						progressTimer.Stop();
						MessageBox.Show(Global.Text_Download + Global.Text_File + Global.Text_Fail + ": " + filename,
							Global.Text_CoOL , 
							MessageBoxButtons.OK ,
							MessageBoxIcon.Error);
					};
					if (runByThread) Common.onOwnThread(this, fail, false); else fail();
				}
			}
			catch (Exception ex) {
				// A download that throws is over too: FileTransfer.download waits for it.
				transferComplete = true;
				if (Global.Debug>0) MessageBox.Show("downloadThreadFunction: " + ex.ToString());
			}
		}

		private void progressTimer_Tick(object sender, EventArgs e)
		{
			try {
				// The first tick comes after 500 ms, and every later tick after 2 s.
				progressTimer.Interval = 2000;
				if (progressBar1.Value < progressBar1.Maximum) {
					// Percent is rounded up: 1500 of 4000 bytes gives 37.5, which becomes 38.
					progressBar1.Value = (int)(Math.Ceiling(ccp.totalSentByte * 100f / fileSize));
					TimeSpan remainTime;
					DateTime now = DateTime.UtcNow;
					remainTime = now.Subtract(this.startTime);
					// Bytes per second divided by 125 gives kilobits per second. For example,
					// 250000 bytes in 10 s is 25000 B/s, which is 200 Kbps.
					kbps =  (UInt32) (ccp.totalSentByte / remainTime.TotalSeconds / 125);
					if (progressBar1.Value > 1) {
						// Time left is elapsed × (100 − p) / p, so at 25% after 30 s it is 75 × 30
						// / 25 = 90 s. At 1% or less the earlier estimate is kept, which also
						// avoids dividing by zero.
						totalSecondRemain = Math.Round((100-progressBar1.Value) * remainTime.TotalSeconds / progressBar1.Value);
					}
					labelInfo.Text = source + " > " + dest + "\n" + fileSizeKB + 
									"   " + progressBar1.Value + "%  " + 
									TimeSpan.FromSeconds(totalSecondRemain) + "  " + 
									kbps + "Kbps";
				}else {
					// A full bar marks the transfer done. For downloads the open link replaces
					// cancel, which sits at the same position.
					progressTimer.Stop();
					transferComplete = true;
					labelInfo.Text = source + " > " + dest + "\n" + fileSizeKB + 
						"   " + Global.Text_Success + "  " + kbps + "Kbps";
					if (mode==1) {
						labelOpen.Visible=true;
						labelOpen.Enabled=true;
						labelCancel.Visible = false;
					}

				}
			}
			catch (Exception ex) {
				progressTimer.Stop();
				if (Global.Debug>0) MessageBox.Show("progressTimer_Tick: " + ex.ToString());
			}
		}


		private void labelOpen_Click(object sender, EventArgs e)
		{
			Common.ProgramRun(filename);		
		}


		private void labelCancel_Click(object sender, EventArgs e)
		{
			try {
				// The thread is aborted only in the Running state, so a thread in any other state
				// is left alone.
				if (this.updownloadThread.ThreadState==ThreadState.Running) 
					updownloadThread.Abort();
			}
			catch(Exception ex) {
				if (Global.Debug>0) MessageBox.Show("labelCancel_Click: " + ex.ToString());
			}

			labelCancel.Enabled=false;
			transferComplete = true;
			progressTimer.Stop();
			// A cancelled transfer shows the same error line as a failed upload.
			labelInfo.Text = source + " > " + dest + "\n" + fileSizeKB + "  " + Global.Text_Error;
		}

		private void labelOpenFolder_Click(object sender, EventArgs e)
		{
			// This opens the folder that holds the full path kept in the field.
			System.Diagnostics.Process.Start(Path.GetDirectoryName(filename));
		}
	}
}
