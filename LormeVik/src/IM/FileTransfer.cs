/*
 * Hosts a window that stacks one transfer unit per upload or download and counts how many are
 * still running against Global.MaxSimultaneousFileTransfer. download and upload each build a unit,
 * key it by a running counter and place it in the scroll panel. A one-second timer then removes
 * finished units, opens downloaded files, and closes the window as the AutoOpen and AutoClose
 * boxes direct. Exit stays disabled while anything runs, and closing with transfers pending asks
 * first; both check boxes persist to the "CoOL!" section of Global.ini.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using LormeVik.Library;
using System.Resources;
using System.Threading;

namespace LormeVik.IM
{
	/// <summary>
	/// Summary description for FileTransfer.
	/// </summary>
	public class FileTransfer : System.Windows.Forms.Form
	{
		private const int WM_QUERYENDSESSION = 0x11;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Units are keyed by the value of totalTransferred when added, so keys never repeat and
		/// keep insertion order.
		/// </summary>
		private SortedList transferringUnit;
		/// <summary>
		/// Counts every unit ever added and never decreases; it sets both the key and the vertical
		/// slot of the next unit.
		/// </summary>
		private int totalTransferred=0;
		private Panel panel1;
		private String downloadedFile="";
		private Button btnExit;
		private CheckBox checkBoxAutoClose;
		private System.Windows.Forms.Timer completeTimer;
		public CheckBox checkBoxAutoOpen;
		/// <summary>
		/// Units still in progress: incremented on add and decremented by completeTimer_Tick when a
		/// unit reports complete.
		/// </summary>
		public int totalTransferring=0;
		/// <summary>
		/// When true, completed units are not opened and do not close the window.
		/// </summary>
		public bool byPassAutoOpenClose = false;


		public FileTransfer()
		{
			InitializeComponent();
			Icon= new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream(@"LormeVik.CommonImages.CoOLIcons.coolHD.ico"));  

			transferringUnit = new SortedList();
		}

		#region Download & Upload
		/// <summary>
		/// download from server
		/// </summary>
		public bool download(String serverFile, String localFile, int fileSize, bool runByThread) {
			try {
				this.Show();
				this.Activate();
				// Only download sets this; auto-open in completeTimer_Tick needs it longer than
				// three characters, so a window that only uploaded never auto-opens.
				downloadedFile = localFile;
				if (totalTransferring>=Global.MaxSimultaneousFileTransfer) {
					MessageBox.Show(Global.Text_MaxFileTransfer);
					return false;
				}

				// Mode 1 makes the unit download, and the unit starts its transfer inside its own
				// constructor.
				FileTransferUnit unit = new FileTransferUnit(serverFile, localFile, fileSize, 1, runByThread);
				totalTransferring++;
				btnExit.Enabled = false;
				transferringUnit.Add(totalTransferred, unit);
				// Units are 60 pixels tall, so the third unit added (counter 2) sits at y = 120;
				// slots of removed units are not reused.
				unit.Location = new Point(0, totalTransferred * 60);
				unit.Visible = true;
				panel1.Controls.Add(unit);
				totalTransferred++;
				// Without a thread, the unit's constructor has already run the download; this
				// waits for the flag and then runs the tick at once, so completion handling
				// finishes before returning.
				if (!runByThread) {
					while(!unit.transferComplete) {
						Thread.Sleep(1 * 1000);
					}
					this.completeTimer_Tick(null,null);
				}
				return true;
			}
			catch (Exception e) {
				if (Global.Debug>0) MessageBox.Show("upload: " + e.ToString());
				return false;
			}
		}


		/// <summary>
		/// upload to server
		/// </summary>
		public bool upload(String target, String file) {
			try {
				this.Show();
				this.Activate();
				if (totalTransferring>=Global.MaxSimultaneousFileTransfer) {
					MessageBox.Show(Global.Text_MaxFileTransfer);
					return false;
				}
				if (!File.Exists(file)) {
					MessageBox.Show("Cannot find file: " + file);
					return false;
				}

				// Size is passed as 0 because an upload unit reads the size from the file itself;
				// mode 0 always uses its own thread.
				FileTransferUnit unit = new FileTransferUnit(target, file, 0, 0, true);
				totalTransferring++;
				btnExit.Enabled = false;
				transferringUnit.Add(totalTransferred, unit);
				unit.Location = new Point(0, totalTransferred * 60);
				unit.Visible = true;
				panel1.Controls.Add(unit);
				totalTransferred++;
				return true;
			}
			catch (Exception e) {
				if (Global.Debug>0) MessageBox.Show("upload: " + e.ToString());
				return false;
			}
		}
		#endregion


		#region Boiler plate
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )	{
				// Clears the global reference, so the next transfer has to create a new window.
				Global.fileTransfer = null;
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ResourceManager resources = new ResourceManager(typeof(FileTransfer));
			this.completeTimer = new System.Windows.Forms.Timer(this.components);
			this.btnExit = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBoxAutoClose = new System.Windows.Forms.CheckBox();
			this.checkBoxAutoOpen = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// completeTimer
			// 
			this.completeTimer.Enabled = true;
			this.completeTimer.Interval = 1000;
			this.completeTimer.Tick += new System.EventHandler(this.completeTimer_Tick);
			// 
			// btnExit
			// 
			this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnExit.Location = new System.Drawing.Point(328, 256);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(96, 27);
			this.btnExit.TabIndex = 1;
			this.btnExit.Text = "Exit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.AutoScrollMinSize = new System.Drawing.Size(20, 20);
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Location = new System.Drawing.Point(6, 7);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(450, 243);
			this.panel1.TabIndex = 2;
			// 
			// checkBoxAutoClose
			// 
			this.checkBoxAutoClose.Location = new System.Drawing.Point(176, 256);
			this.checkBoxAutoClose.Name = "checkBoxAutoClose";
			this.checkBoxAutoClose.Size = new System.Drawing.Size(128, 24);
			this.checkBoxAutoClose.TabIndex = 3;
			this.checkBoxAutoClose.Text = "AutoClose";
			this.checkBoxAutoClose.CheckedChanged += new System.EventHandler(this.checkBoxAutoClose_CheckedChanged);
			// 
			// checkBoxAutoOpen
			// 
			this.checkBoxAutoOpen.Location = new System.Drawing.Point(8, 256);
			this.checkBoxAutoOpen.Name = "checkBoxAutoOpen";
			this.checkBoxAutoOpen.Size = new System.Drawing.Size(144, 24);
			this.checkBoxAutoOpen.TabIndex = 0;
			this.checkBoxAutoOpen.Text = "AutoOpen";
			this.checkBoxAutoOpen.CheckedChanged += new System.EventHandler(this.checkBoxAutoOpen_CheckedChanged);
			// 
			// FileTransfer
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(465, 288);
			this.Controls.Add(this.checkBoxAutoClose);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.checkBoxAutoOpen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FileTransfer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FileTransfer_Closing);
			this.Load += new System.EventHandler(this.FileTransfer_Load);
			this.ResumeLayout(false);

		}
		#endregion


		private void FileTransfer_Load(object sender, EventArgs e)
		{
			try {
				this.Text = Global.Text_FileTransfer;
				btnExit.Text = Global.ToolTips_closeCoolButton;
				checkBoxAutoClose.Text = Global.Text_AutoCloseAfterSend;
				checkBoxAutoOpen.Text = Global.Text_AutoOpenAfterSend;
				String agreeOpen = Global.ini.IniReadValue("CoOL!", "AutoCloseAfterSend");
				if (agreeOpen=="1") {
					checkBoxAutoClose.Checked = true;
				}

				// AutoClose is read first, but unless AutoOpen is stored as "1" it is cleared and
				// disabled; setting Checked raises the CheckedChanged handlers, so the cleared
				// value is written back as "0".
				agreeOpen = Global.ini.IniReadValue("CoOL!", "AutoOpenAfterSend");
				if (agreeOpen=="1") {
					checkBoxAutoOpen.Checked = true;
				}
				else {
					checkBoxAutoClose.Checked = false;
					checkBoxAutoClose.Enabled = false;
				}

			}
			catch(Exception err) {
				if (Global.Debug>0) MessageBox.Show("FileTransfer_Load: " + err.ToString());
			}
		}

		private void completeTimer_Tick(object sender, EventArgs e)
		{
			try {
				for (int i=0; i<transferringUnit.Count; i++) {
					FileTransferUnit ftu = (FileTransferUnit) transferringUnit.GetByIndex(i);
					if (ftu.transferComplete) {
						if (!byPassAutoOpenClose) {
							if (checkBoxAutoOpen.Checked && File.Exists(ftu.filename) && downloadedFile.Length>3)
								Common.ProgramRun(ftu.filename);	
						}
						// RemoveAt shifts the next unit into index i, and the loop then moves past
						// it until a later tick.
						transferringUnit.RemoveAt(i);
						totalTransferring--;
						if (totalTransferring!=0) {
							btnExit.Enabled = false;
						}
						else {
							btnExit.Enabled = true;
							if (!byPassAutoOpenClose) {
								if (checkBoxAutoClose.Checked)
									this.FileTransfer_Closing(null, null);
							}
						}
					}
				}
			}
			catch (Exception ex) {
				if (Global.Debug>0) MessageBox.Show("completeTimer_Tick: " + ex.ToString());
			}
		}

		/// <summary>
		/// Called by the form's Closing event, by Exit and by the timer, with e null in the last
		/// two cases. With nothing running, a null e disposes the form, while a real Closing event
		/// simply goes ahead. With transfers running, Yes disposes and No cancels a real close.
		/// </summary>
		public void FileTransfer_Closing(object sender, CancelEventArgs e)
		{
			try {
				if (totalTransferring>0) {
					DialogResult result = MessageBox.Show(Global.Text_TransferInProgress,						
						Global.Text_CoOL , 
						MessageBoxButtons.YesNo ,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2);
					if(result == DialogResult.Yes) {
						this.Dispose();
					}
					else if (result == DialogResult.No) {
						if (e!=null)
							e.Cancel = true;
						return;
					}
				}
				else {
					if (e==null) 
						this.Dispose();
				}
				return;
			}
			catch (Exception ex) {
				if (Global.Debug>0) MessageBox.Show("CoOLPad_Closing: " + ex.ToString());
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			FileTransfer_Closing(null, null);
		}

		private void checkBoxAutoClose_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAutoClose.Checked==true)
				Global.ini.IniWriteValue("CoOL!", "AutoCloseAfterSend", "1");
			else
				Global.ini.IniWriteValue("CoOL!", "AutoCloseAfterSend", "0");
		}

		private void checkBoxAutoOpen_CheckedChanged(object sender, EventArgs e)
		{
			// AutoClose is usable only while AutoOpen is on; turning AutoOpen off clears
			// AutoClose, and its own handler then writes "0".
			if (checkBoxAutoOpen.Checked==true) {
				Global.ini.IniWriteValue("CoOL!", "AutoOpenAfterSend", "1");
				checkBoxAutoClose.Enabled = true;	
			}
			else {
				Global.ini.IniWriteValue("CoOL!", "AutoOpenAfterSend", "0");
				checkBoxAutoClose.Checked = false;	
				checkBoxAutoClose.Enabled = false;
			}
		}


		protected override void WndProc(ref Message m) 
		{
			try {
				// WM_QUERYENDSESSION arrives when Windows asks to end the session; the process
				// exits at once, so no transfer prompt is shown.
				if (m.Msg==WM_QUERYENDSESSION) {
					Environment.Exit(0);
				}
			}
			catch(Exception e) {
				if (Global.Debug>0) MessageBox.Show("WndProc: " + e.ToString());
			}
			finally {
				base.WndProc (ref m);
			}
		}


	}
}
