/*
 * Lets the user edit a music file name: a constructor puts the current name in the text box and
 * disables Save, typing enables it again, and Save (the button or Enter) checks whether the
 * resulting file already exists in the given folder. The dialog does not close itself on Save. A
 * caller reads HasChanged and newTextFileName afterwards to decide whether to rename. Cancel
 * closes the form with DialogResult.Cancel.
 */
namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox
{
	using System;
	using System.Windows.Forms;
	using System.Resources;
	using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox;

	public class ModifyFileName : Form
	{				
		private System.Windows.Forms.Button Cancel;		
		private System.Windows.Forms.Button Save;
		private System.Windows.Forms.TextBox TextFileName;				        								
		/// <summary>
		/// Holds the trimmed name from the last Save attempt, without the folder and possibly
		/// without the extension. It is set even when that name is rejected as a duplicate.
		/// </summary>
		public string newTextFileName;		
		/// <summary>
		/// True only after a Save attempt whose target file did not exist; exposed through
		/// HasChanged.
		/// </summary>
		private bool hasChanged;
		private string musicPath;
		private string musicType;
		private System.ComponentModel.Container components = null;				
		public ModifyFileName()
		{			
			try
			{
				InitializeComponent();			
				
				this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

				TextFileName.Text = "";
				newTextFileName = "";
				hasChanged = false;
				// Must come after the Text assignment: changing Text raises TextChanged, which
				// enables Save, so this keeps Save disabled until the user actually edits the
				// name.
				Save.Enabled = false;													
			}
			catch(Exception e)
			{
				if(Global.Debug>0)
					MessageBox.Show("ModifyFileName: "+e.ToString());
			}
		}		
		
		public ModifyFileName(String FileName)
		{				
			try
			{
				InitializeComponent();												
				
				this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

				TextFileName.Text = FileName;
				newTextFileName = "";
				hasChanged = false;
				Save.Enabled = false;													
			}
			catch(Exception e)
			{
				if(Global.Debug>0)
					MessageBox.Show("ModifyFileName: "+e.ToString());
			}			
		}					

		public ModifyFileName(String FileName, String filePath, String musicType)
		{				
			try
			{
				InitializeComponent();												
				
				this.Icon = new System.Drawing.Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

				TextFileName.Text = FileName;
				newTextFileName = "";
				hasChanged = false;
				Save.Enabled = false;													
				musicPath=filePath;
				this.musicType=musicType;

			}
			catch(Exception e)
			{
				if(Global.Debug>0)
					MessageBox.Show("ModifyFileName: "+e.ToString());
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModifyFileName));
			this.Save = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.TextFileName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// Save
			// 
			this.Save.Enabled = false;
			this.Save.Location = new System.Drawing.Point(32, 76);
			this.Save.Name = "Save";
			this.Save.Size = new System.Drawing.Size(64, 28);
			this.Save.TabIndex = 0;
			this.Save.Text = Global.Text_Save;
			this.Save.Click += new System.EventHandler(this.Save_Click);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(200, 76);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(64, 28);
			this.Cancel.TabIndex = 1;
			this.Cancel.Text = Global.Text_Close;
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// TextFileName
			// 
			this.TextFileName.Location = new System.Drawing.Point(5, 35);
			this.TextFileName.MaxLength = 256;
			this.TextFileName.Name = "TextFileName";
			this.TextFileName.Size = new System.Drawing.Size(280, 22);
			this.TextFileName.TabIndex = 2;
			this.TextFileName.Text = "FileName";
			this.TextFileName.TextChanged += new System.EventHandler(this.TextFileName_TextChanged);
			// 
			// ModifyFileName
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(294, 125);
			this.Controls.Add(this.TextFileName);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.Save);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(300, 150);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 150);
			this.Name = "ModifyFileName";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Global.Text_CoOL+" "+Global.Text_EditMusicFname;
			this.ResumeLayout(false);

		}
		#endregion

		private void Save_Click(object sender, System.EventArgs e)
		{
			try
			{
				newTextFileName = TextFileName.Text.Trim();

				// Example: musicPath "C:/m", name "song" and musicType ".mp3" give
				// "C:/m/song.mp3". A name already ending in ".mp3" takes the branch below instead,
				// so the extension is not doubled.
				string newFileName=musicPath+"/"+ newTextFileName+musicType;

				if(newTextFileName.EndsWith(musicType))
				{
					newFileName=musicPath+"/"+ newTextFileName;
				}
							
				if(System.IO.File.Exists(newFileName))
				{					
					MessageBox.Show(Global.Text_FilenameDuplicated,Global.Text_CoOL,MessageBoxButtons.OK,MessageBoxIcon.Exclamation);					
					// A rejected name clears any earlier success, so HasChanged reflects only the
					// latest attempt.
					hasChanged = false;
				}
				else
				{
					hasChanged = true;
					// Save stays disabled until the text is edited again; later edits do not clear
					// hasChanged.
					Save.Enabled = false;
				}
				
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)
					MessageBox.Show("Save_Click: "+ex.ToString());
			}
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)
					MessageBox.Show("Cancel_Click: "+ex.ToString());
			}
		}

		private void TextFileName_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				Save.Enabled = true;
			}
			catch(Exception ex)
			{
				if(Global.Debug>0)
					MessageBox.Show("TextFileName_TextChanged: "+ex.ToString());
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			const int WM_KEYDOWN=0x100;
			const int WM_SYSKEYDOWN=0x104;
				
			if(msg.Msg==WM_KEYDOWN||msg.Msg==WM_SYSKEYDOWN)
			{
				switch(keyData)
				{
					case Keys.Enter:	
						// Enter runs the same duplicate check as clicking Save, and returning true
						// consumes the key.
						Save_Click(null,null);
						return true;					
				}
			}

			return base.ProcessCmdKey(ref msg,keyData);
		}


		public bool HasChanged
		{
			get
			{
				return hasChanged;
			}
		}
		protected override void WndProc(ref Message m)
		{
			const int WM_QUERYENDSESSION=0x11;

			try
			{				
				switch(m.Msg)
				{
                    case WM_QUERYENDSESSION:
						// When Windows asks to end the session, this terminates the whole process
						// with exit code 0 rather than closing only this dialog.
						System.Environment.Exit(0);
						break;
				}
			}
			catch(Exception e)
			{
				if(Global.Debug>0)
					System.Windows.Forms.MessageBox.Show("WndProc: "+e.ToString());
			}
			finally
			{
				base.WndProc (ref m);			
			}									
		}			
	}
}
