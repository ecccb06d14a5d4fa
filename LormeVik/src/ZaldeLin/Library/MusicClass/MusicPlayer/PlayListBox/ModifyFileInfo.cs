/*
 * A fixed-size dialog shows one MusicInfo's format details and its editable tag fields (title,
 * artist, album, year, track, genre), and writes edited tag values back into that same object. The
 * MusicInfo constructor fills every box from the object and then disables Save. Edits re-enable
 * Save: any change in the text fields or genre, or a digit-only change in track or year.
 * Save_Click copies the trimmed box values into the object and sets the flag that HasChanged
 * exposes to the caller after the dialog closes, while ReRead_Click refills the boxes from the
 * object. For names ending in wav, wma, mid or midi, every box is made read-only and the genre
 * list is disabled.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox {
	public class ModifyFileInfo:Form {
		//檔案資訊類
		MusicInfo mi;
		//成員
		private System.Windows.Forms.Label labelName;
		//內部變數
		private string strFileName;
		private System.Windows.Forms.GroupBox groupLabel;
		private System.Windows.Forms.GroupBox groupFormat;
		private System.Windows.Forms.Label CodeType;
		private System.Windows.Forms.Label ChannelMode;
		private System.Windows.Forms.Label Frequency;
		private System.Windows.Forms.Label Bitrate;
		private System.Windows.Forms.Label Duration;
		private System.Windows.Forms.TextBox boxFileName;
		private System.Windows.Forms.TextBox boxCodeType;
		private System.Windows.Forms.TextBox boxChannelMode;
		private System.Windows.Forms.TextBox boxFrequency;
		private System.Windows.Forms.TextBox boxBitrate;
		private System.Windows.Forms.TextBox boxDuration;
		private System.Windows.Forms.TextBox boxFileSize;
		private System.Windows.Forms.Label FileSize;
		private System.Windows.Forms.Label SongName;
		private System.Windows.Forms.TextBox boxTitle;
		private System.Windows.Forms.Label Artist;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label Album;
		private System.Windows.Forms.Label Track;
		private System.Windows.Forms.TextBox boxTrack;
		private System.Windows.Forms.TextBox boxYear;
		private System.Windows.Forms.Label Year;
		private System.Windows.Forms.Button ReRead;
		private System.Windows.Forms.Button Save;
		private System.Windows.Forms.Button Exit;
		private System.Windows.Forms.TextBox boxArtist;
		private System.Windows.Forms.TextBox boxAlbum;
		private System.Windows.Forms.ComboBox boxGenre;

		/// <summary>
		/// Turns true after the first Save click whose assignments all succeed, and nothing here
		/// sets it back to false.
		/// </summary>
		private Boolean hasChanged;

		/// <summary>
		/// WinMM's PlaySound, with the sound name passed as raw bytes. It plays the beep when a
		/// digit-only box strips characters.
		/// </summary>
		[DllImport("WinMM.dll")] public static extern Boolean PlaySound(byte [] wfname, int fuSound);

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// strFileName is set to an empty string, so the extension test below cannot match and the
		/// boxes keep their designer settings.
		/// </summary>
		public ModifyFileInfo() {
            //手動加入視窗icon
            try {
                InitializeComponent();
				// This replaces the icon set inside InitializeComponent, so it must run after it.
				// Any exception here skips the rest of the constructor.
				Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
				hasChanged=false;
				strFileName="";
				boxFileName.Text=strFileName;
				if(strFileName.ToLower().EndsWith("wav")||
					strFileName.ToLower().EndsWith("wma")||
					strFileName.ToLower().EndsWith("mid")||strFileName.ToLower().EndsWith("midi")){
					boxBitrate.ReadOnly=true;
					boxChannelMode.ReadOnly=true;
					boxCodeType.ReadOnly=true;
					boxDuration.ReadOnly=true;
					boxFileSize.ReadOnly=true;
					boxFrequency.ReadOnly=true;
					boxFileName.ReadOnly=true;
					boxAlbum.ReadOnly=true;
					boxArtist.ReadOnly=true;
					boxTitle.ReadOnly=true;
					boxYear.ReadOnly=true;
					boxTrack.ReadOnly=true;
					boxGenre.Enabled=false;
				}
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("ModifyFileInfo: " + ex.ToString());
            }
        }

		public ModifyFileInfo(MusicInfo mi) {
			//手動加入視窗icon
            try {
                InitializeComponent();
				Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));
				this.mi=mi;
				boxBitrate.Text=this.mi.MusicBitRate;
				// The unit is added only to a non-empty value: "128" becomes "128 kbps", while ""
				// stays empty.
				if(this.mi.MusicBitRate.Length>0){
					boxBitrate.Text+=" kbps";
				}
				boxChannelMode.Text=this.mi.MusicChannelMode;
				boxCodeType.Text=this.mi.MusicCodeType;
				boxDuration.Text=this.mi.MusicTime;
				boxFileSize.Text=this.mi.MusicFileSize;
				boxFrequency.Text=this.mi.MusicFrequency;
				boxFileName.Text=this.mi.MusicFileName;
				boxAlbum.Text=this.mi.MusicAlbum;
				boxArtist.Text=this.mi.MusicArtist;
				boxTitle.Text=this.mi.MusicTitle;
				boxYear.Text=this.mi.MusicYear;
				// A track of 255 means no track. The number is also hidden when HasTag is false.
				if(this.mi.MusicTrack!=255 && this.mi.HasTag){
					boxTrack.Text=this.mi.MusicTrack.ToString();
				}
				else{
					boxTrack.Text="";
				}
				// Genre 255 leaves the combo unselected. Any other value is used as an index into
				// Global.MP3Genre, so a value past the list throws into the catch.
				if(this.mi.MusicGenre!=255){
					boxGenre.SelectedIndex=this.mi.MusicGenre;
				}
				// The assignments above fire TextChanged handlers that enable Save, so it is
				// turned off again only after all boxes are filled.
				Save.Enabled=false;
				string strPath=Path.GetDirectoryName(mi.MusicPath);
				// Removes the directory and one separator: for "C:\m\a.wav" the directory "C:\m"
				// has length 4, so 5 characters go and "a.wav" remains.
				string strFileName=mi.MusicPath.Remove(0,strPath.Length+1);
				if(strFileName.ToLower().EndsWith("wav")||
					strFileName.ToLower().EndsWith("wma")||
					strFileName.ToLower().EndsWith("mid")||
					strFileName.ToLower().EndsWith("midi")){
					boxBitrate.ReadOnly=true;
					boxChannelMode.ReadOnly=true;
					boxCodeType.ReadOnly=true;
					boxDuration.ReadOnly=true;
					boxFileSize.ReadOnly=true;
					boxFrequency.ReadOnly=true;
					boxFileName.ReadOnly=true;
					boxAlbum.ReadOnly=true;
					boxArtist.ReadOnly=true;
					boxTitle.ReadOnly=true;
					boxYear.ReadOnly=true;
					boxTrack.ReadOnly=true;
					boxGenre.Enabled=false;
				}
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("ModifyFileInfo2: " + ex.ToString());
            }
        }

		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// The MaxLength values (30 for title, artist and album, 4 for year, 2 for track) match the
		/// ID3v1 field widths. Visible captions come from Global text constants.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModifyFileInfo));
			this.boxFileName = new System.Windows.Forms.TextBox();
			this.labelName = new System.Windows.Forms.Label();
			this.groupLabel = new System.Windows.Forms.GroupBox();
			this.boxYear = new System.Windows.Forms.TextBox();
			this.Year = new System.Windows.Forms.Label();
			this.boxTrack = new System.Windows.Forms.TextBox();
			this.Track = new System.Windows.Forms.Label();
			this.boxAlbum = new System.Windows.Forms.TextBox();
			this.Album = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.boxArtist = new System.Windows.Forms.TextBox();
			this.Artist = new System.Windows.Forms.Label();
			this.boxTitle = new System.Windows.Forms.TextBox();
			this.SongName = new System.Windows.Forms.Label();
			this.boxGenre = new System.Windows.Forms.ComboBox();
			this.ReRead = new System.Windows.Forms.Button();
			this.Exit = new System.Windows.Forms.Button();
			this.Save = new System.Windows.Forms.Button();
			this.groupFormat = new System.Windows.Forms.GroupBox();
			this.boxFileSize = new System.Windows.Forms.TextBox();
			this.boxDuration = new System.Windows.Forms.TextBox();
			this.boxBitrate = new System.Windows.Forms.TextBox();
			this.boxFrequency = new System.Windows.Forms.TextBox();
			this.boxChannelMode = new System.Windows.Forms.TextBox();
			this.boxCodeType = new System.Windows.Forms.TextBox();
			this.FileSize = new System.Windows.Forms.Label();
			this.Duration = new System.Windows.Forms.Label();
			this.Bitrate = new System.Windows.Forms.Label();
			this.Frequency = new System.Windows.Forms.Label();
			this.ChannelMode = new System.Windows.Forms.Label();
			this.CodeType = new System.Windows.Forms.Label();
			this.groupLabel.SuspendLayout();
			this.groupFormat.SuspendLayout();
			this.SuspendLayout();
			// 
			// boxFileName
			// 
			this.boxFileName.Location = new System.Drawing.Point(72, 8);
			this.boxFileName.MaxLength = 256;
			this.boxFileName.Name = "boxFileName";
			this.boxFileName.ReadOnly = true;
			this.boxFileName.Size = new System.Drawing.Size(432, 22);
			this.boxFileName.TabIndex = 0;
			this.boxFileName.Text = Global.Text_Songname;
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(5, 8);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(67, 25);
			this.labelName.TabIndex = 2;
			this.labelName.Text = Global.Text_Filename+":";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupLabel
			// 
			this.groupLabel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.boxYear,
																					 this.Year,
																					 this.boxTrack,
																					 this.Track,
																					 this.boxAlbum,
																					 this.Album,
																					 this.label2,
																					 this.boxArtist,
																					 this.Artist,
																					 this.boxTitle,
																					 this.SongName,
																					 this.boxGenre});
			this.groupLabel.Location = new System.Drawing.Point(15, 34);
			this.groupLabel.Name = "groupLabel";
			this.groupLabel.Size = new System.Drawing.Size(300, 176);
			this.groupLabel.TabIndex = 3;
			this.groupLabel.TabStop = false;
			this.groupLabel.Text = Global.Text_ID3V1;
			// 
			// boxYear
			// 
			this.boxYear.Location = new System.Drawing.Point(224, 136);
			this.boxYear.MaxLength = 4;
			this.boxYear.Name = "boxYear";
			this.boxYear.Size = new System.Drawing.Size(64, 22);
			this.boxYear.TabIndex = 11;
			this.boxYear.Text = "";
			this.boxYear.TextChanged += new System.EventHandler(this.boxYear_TextChanged);
			// 
			// Year
			// 
			this.Year.Location = new System.Drawing.Point(184, 136);
			this.Year.Name = "Year";
			this.Year.Size = new System.Drawing.Size(32, 23);
			this.Year.TabIndex = 10;
			this.Year.Text = Global.Text_Year+":";
			this.Year.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// boxTrack
			// 
			this.boxTrack.Location = new System.Drawing.Point(248, 97);
			this.boxTrack.MaxLength = 2;
			this.boxTrack.Name = "boxTrack";
			this.boxTrack.Size = new System.Drawing.Size(40, 22);
			this.boxTrack.TabIndex = 9;
			this.boxTrack.Text = "";
			this.boxTrack.TextChanged += new System.EventHandler(this.boxTrack_TextChanged);
			// 
			// Track
			// 
			this.Track.Location = new System.Drawing.Point(216, 97);
			this.Track.Name = "Track";
			this.Track.Size = new System.Drawing.Size(32, 23);
			this.Track.TabIndex = 8;
			this.Track.Text = Global.Text_Track+":";
			this.Track.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// boxAlbum
			// 
			this.boxAlbum.Location = new System.Drawing.Point(48, 97);
			this.boxAlbum.MaxLength = 30;
			this.boxAlbum.Name = "boxAlbum";
			this.boxAlbum.Size = new System.Drawing.Size(152, 22);
			this.boxAlbum.TabIndex = 7;
			this.boxAlbum.Text = Global.Text_Album;
			this.boxAlbum.TextChanged += new System.EventHandler(this.boxAlbum_TextChanged);
			// 
			// Album
			// 
			this.Album.Location = new System.Drawing.Point(8, 97);
			this.Album.Name = "Album";
			this.Album.Size = new System.Drawing.Size(32, 23);
			this.Album.TabIndex = 6;
			this.Album.Text = Global.Text_Album+":";
			this.Album.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 136);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = Global.Text_Category+":";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// boxArtist
			// 
			this.boxArtist.Location = new System.Drawing.Point(48, 58);
			this.boxArtist.MaxLength = 30;
			this.boxArtist.Name = "boxArtist";
			this.boxArtist.Size = new System.Drawing.Size(240, 22);
			this.boxArtist.TabIndex = 3;
			this.boxArtist.Text = Global.Text_Artiste;
			this.boxArtist.TextChanged += new System.EventHandler(this.boxArtist_TextChanged);
			// 
			// Artist
			// 
			this.Artist.Location = new System.Drawing.Point(8, 58);
			this.Artist.Name = "Artist";
			this.Artist.Size = new System.Drawing.Size(32, 23);
			this.Artist.TabIndex = 2;
			this.Artist.Text = Global.Text_Artiste+":";
			this.Artist.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// boxTitle
			// 
			this.boxTitle.Location = new System.Drawing.Point(48, 18);
			this.boxTitle.MaxLength = 30;
			this.boxTitle.Name = "boxTitle";
			this.boxTitle.Size = new System.Drawing.Size(240, 22);
			this.boxTitle.TabIndex = 1;
			this.boxTitle.Text = "Title";
			this.boxTitle.TextChanged += new System.EventHandler(this.boxTitle_TextChanged);
			// 
			// SongName
			// 
			this.SongName.Location = new System.Drawing.Point(8, 18);
			this.SongName.Name = "SongName";
			this.SongName.Size = new System.Drawing.Size(32, 24);
			this.SongName.TabIndex = 0;
			this.SongName.Text = Global.Text_Songname+":";
			this.SongName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// boxGenre
			// 
			this.boxGenre.Items.AddRange(Global.MP3Genre);
			this.boxGenre.Location = new System.Drawing.Point(48, 136);
			this.boxGenre.Name = "boxGenre";
			this.boxGenre.Size = new System.Drawing.Size(136, 20);
			this.boxGenre.TabIndex = 8;
			this.boxGenre.TextChanged += new System.EventHandler(this.boxGenre_TextChanged);
			// 
			// ReRead
			// 
			this.ReRead.Location = new System.Drawing.Point(24, 224);
			this.ReRead.Name = "ReRead";
			this.ReRead.Size = new System.Drawing.Size(88, 27);
			this.ReRead.TabIndex = 4;
			this.ReRead.Text = Global.Text_Reread;
			this.ReRead.Click += new System.EventHandler(this.ReRead_Click);
			// 
			// Exit
			// 
			this.Exit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Exit.Location = new System.Drawing.Point(232, 224);
			this.Exit.Name = "Exit";
			this.Exit.Size = new System.Drawing.Size(75, 27);
			this.Exit.TabIndex = 5;
			this.Exit.Text = Global.Text_Close;
			this.Exit.Click += new System.EventHandler(this.Exit_Click);
			// 
			// Save
			// 
			this.Save.Enabled = false;
			this.Save.Location = new System.Drawing.Point(128, 224);
			this.Save.Name = "Save";
			this.Save.Size = new System.Drawing.Size(75, 27);
			this.Save.TabIndex = 6;
			this.Save.Text = Global.Text_Save;
			this.Save.Click += new System.EventHandler(this.Save_Click);
			// 
			// groupFormat
			// 
			this.groupFormat.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this.boxFileSize,
																					  this.boxDuration,
																					  this.boxBitrate,
																					  this.boxFrequency,
																					  this.boxChannelMode,
																					  this.boxCodeType,
																					  this.FileSize,
																					  this.Duration,
																					  this.Bitrate,
																					  this.Frequency,
																					  this.ChannelMode,
																					  this.CodeType});
			this.groupFormat.Location = new System.Drawing.Point(328, 34);
			this.groupFormat.Name = "groupFormat";
			this.groupFormat.Size = new System.Drawing.Size(185, 231);
			this.groupFormat.TabIndex = 7;
			this.groupFormat.TabStop = false;
			this.groupFormat.Text = Global.Text_Format;
			// 
			// boxFileSize
			// 
			this.boxFileSize.Location = new System.Drawing.Point(48, 194);
			this.boxFileSize.Name = "boxFileSize";
			this.boxFileSize.ReadOnly = true;
			this.boxFileSize.Size = new System.Drawing.Size(128, 22);
			this.boxFileSize.TabIndex = 11;
			this.boxFileSize.Text = "FileSize";
			// 
			// boxDuration
			// 
			this.boxDuration.Location = new System.Drawing.Point(48, 157);
			this.boxDuration.Name = "boxDuration";
			this.boxDuration.ReadOnly = true;
			this.boxDuration.Size = new System.Drawing.Size(128, 22);
			this.boxDuration.TabIndex = 10;
			this.boxDuration.Text = "Duration";
			// 
			// boxBitrate
			// 
			this.boxBitrate.Location = new System.Drawing.Point(48, 120);
			this.boxBitrate.Name = "boxBitrate";
			this.boxBitrate.ReadOnly = true;
			this.boxBitrate.Size = new System.Drawing.Size(128, 22);
			this.boxBitrate.TabIndex = 9;
			this.boxBitrate.Text = "Bitrate";
			// 
			// boxFrequency
			// 
			this.boxFrequency.Location = new System.Drawing.Point(48, 83);
			this.boxFrequency.Name = "boxFrequency";
			this.boxFrequency.ReadOnly = true;
			this.boxFrequency.Size = new System.Drawing.Size(128, 22);
			this.boxFrequency.TabIndex = 8;
			this.boxFrequency.Text = "Frequency";
			// 
			// boxChannelMode
			// 
			this.boxChannelMode.Location = new System.Drawing.Point(48, 55);
			this.boxChannelMode.Name = "boxChannelMode";
			this.boxChannelMode.ReadOnly = true;
			this.boxChannelMode.Size = new System.Drawing.Size(128, 22);
			this.boxChannelMode.TabIndex = 7;
			this.boxChannelMode.Text = "ChannelMode";
			// 
			// boxCodeType
			// 
			this.boxCodeType.Location = new System.Drawing.Point(48, 18);
			this.boxCodeType.Name = "boxCodeType";
			this.boxCodeType.ReadOnly = true;
			this.boxCodeType.Size = new System.Drawing.Size(128, 22);
			this.boxCodeType.TabIndex = 6;
			this.boxCodeType.Text = "CodeType";
			// 
			// FileSize
			// 
			this.FileSize.Location = new System.Drawing.Point(8, 194);
			this.FileSize.Name = "FileSize";
			this.FileSize.Size = new System.Drawing.Size(32, 23);
			this.FileSize.TabIndex = 5;
			this.FileSize.Text = Global.Text_Filesize+":";
			this.FileSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Duration
			// 
			this.Duration.Location = new System.Drawing.Point(8, 157);
			this.Duration.Name = "Duration";
			this.Duration.Size = new System.Drawing.Size(32, 23);
			this.Duration.TabIndex = 4;
			this.Duration.Text = Global.Text_Length+":";
			this.Duration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Bitrate
			// 
			this.Bitrate.Location = new System.Drawing.Point(8, 120);
			this.Bitrate.Name = "Bitrate";
			this.Bitrate.Size = new System.Drawing.Size(32, 23);
			this.Bitrate.TabIndex = 3;
			this.Bitrate.Text = Global.Text_Bitrate+":";
			this.Bitrate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// Frequency
			// 
			this.Frequency.Location = new System.Drawing.Point(8, 83);
			this.Frequency.Name = "Frequency";
			this.Frequency.Size = new System.Drawing.Size(32, 23);
			this.Frequency.TabIndex = 2;
			this.Frequency.Text = Global.Text_Frequency+":";
			this.Frequency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ChannelMode
			// 
			this.ChannelMode.Location = new System.Drawing.Point(8, 55);
			this.ChannelMode.Name = "ChannelMode";
			this.ChannelMode.Size = new System.Drawing.Size(32, 23);
			this.ChannelMode.TabIndex = 1;
			this.ChannelMode.Text = Global.Text_SoundChannel+":";
			this.ChannelMode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CodeType
			// 
			this.CodeType.Location = new System.Drawing.Point(8, 18);
			this.CodeType.Name = "CodeType";
			this.CodeType.Size = new System.Drawing.Size(32, 24);
			this.CodeType.TabIndex = 0;
			this.CodeType.Text = Global.Text_Coding+":";
			this.CodeType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ModifyFileInfo
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
			this.ClientSize = new System.Drawing.Size(524, 268);
			this.Controls.Add(this.groupFormat);
			this.Controls.Add(this.Save);
			this.Controls.Add(this.Exit);
			this.Controls.Add(this.ReRead);
			this.Controls.Add(this.groupLabel);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.boxFileName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(530, 300);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(530, 300);
			this.Name = "ModifyFileInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Global.Text_CoOL+" "+Global.Text_EditMusicInfo;
			this.groupLabel.ResumeLayout(false);
			this.groupFormat.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Keeps only the digits 0-9. num ends as the number of digits seen before the last
		/// non-digit, so the caret lands where that character stood. Example: "1a2" gives "12",
		/// caret at 1, and a beep. Leading or trailing spaces are dropped too, because the trimmed
		/// result is compared with the untrimmed length.
		/// </summary>
		private void boxTrack_TextChanged(object sender, System.EventArgs e) {
            //不許輸入除0~9之外的字元
            try {
                string strNew = "";
                int count = 0;
                int num = 0;
                char ch;
                for (int i = 0; i < boxTrack.Text.Trim().Length; i++) {
                    ch = boxTrack.Text.Trim()[i];
                    //數字
                    if ((ch >= '0') && (ch <= '9')) {
                        strNew = strNew + ch;
                        count++;
                    }
                    //文字
                    else {
                        num = count;
                    }
                }
                // Assigning Text re-enters this handler. On that pass the lengths match, so Save
                // gets enabled.
                if (boxTrack.Text.Length > strNew.Length) {
                    boxTrack.Text = strNew;
                    boxTrack.Select(num, 0);
                    byte[] bFilename = new byte[256];
                    // The 256-byte array is replaced by the encoded name. Flag 1 asks PlaySound
                    // for asynchronous playback, so typing is not blocked.
                    bFilename = System.Text.Encoding.ASCII.GetBytes("Windows XP Ding.wav");
                    PlaySound(bFilename, 1);
                } else {
                    //設定存檔按鈕為aktiv
                    Save.Enabled = true;
                }
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("boxTrack_TextChanged: " + ex.ToString());
            }
			return;
		}

		/// <summary>
		/// Same digit filter as boxTrack_TextChanged, applied to the four-character year box.
		/// </summary>
		private void boxYear_TextChanged(object sender, System.EventArgs e) {
            //不許輸入除0~9之外的字元
            try {
                string strNew = "";
                int count = 0;
                int num = 0;
                char ch;
                for (int i = 0; i < boxYear.Text.Trim().Length; i++) {
                    ch = boxYear.Text.Trim()[i];
                    //數字
                    if ((ch >= '0') && (ch <= '9')) {
                        strNew = strNew + ch;
                        count++;
                    }
                    //文字
                    else {
                        num = count;
                    }
                }
                if (boxYear.Text.Length > strNew.Length) {
                    boxYear.Text = strNew;
                    boxYear.Select(num, 0);
                    byte[] bFilename = new byte[256];
                    bFilename = System.Text.Encoding.ASCII.GetBytes("Windows XP Ding.wav");
                    PlaySound(bFilename, 1);
                } else {
                    //設定存檔按鈕為aktiv
                    Save.Enabled = true;
                }
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("boxYear_TextChanged: " + ex.ToString());
            }
			return;
		}

		/// <summary>
		/// If any step throws, the catch runs before Save is disabled and hasChanged is set, so
		/// both stay as they were.
		/// </summary>
		private void Save_Click(object sender, System.EventArgs e) {
			//把新的Tag值存回mi類中
            try {
                mi.MusicAlbum = boxAlbum.Text.Trim();
                mi.MusicArtist = boxArtist.Text.Trim();
                mi.MusicTitle = boxTitle.Text.Trim();
                mi.MusicYear = boxYear.Text.Trim();

                if (boxTrack.Text.Length > 0) {
                    // The box holds at most two digits, so the value is 0-99 and fits a byte. An
                    // empty box stores 255, which the constructor and ReRead show as blank.
                    mi.MusicTrack = Convert.ToByte(boxTrack.Text);
                } else {
                    mi.MusicTrack = 255;
                }

                // With no genre chosen this is -1 and is stored unchanged.
                mi.MusicGenre = boxGenre.SelectedIndex;
                //設定存檔按鈕為reaktiv
                Save.Enabled = false;
                //Tag資訊已經改變過
                hasChanged = true;
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("Save_Click: " + ex.ToString());
            }
		}

		/// <summary>
		/// Read by the caller after the dialog closes, to learn whether the MusicInfo's tag values
		/// were replaced.
		/// </summary>
		public Boolean HasChanged {
			get {
				return hasChanged;
			}
		}

		/// <summary>
		/// A genre of 255 leaves the current combo selection as it is, instead of clearing it.
		/// </summary>
		private void ReRead_Click(object sender, System.EventArgs e) {
			//把mi類中Tag重讀
            try {
                boxAlbum.Text = mi.MusicAlbum;
                boxArtist.Text = mi.MusicArtist;
                boxTitle.Text = mi.MusicTitle;
                boxYear.Text = mi.MusicYear;
                Save.Enabled = false;

                if (mi.MusicGenre != 255) {
                    boxGenre.SelectedIndex = mi.MusicGenre;
                }

                if (mi.MusicTrack != 255 && mi.HasTag) {
                    boxTrack.Text = mi.MusicTrack.ToString();
                } else {
                    boxTrack.Text = "";
                }
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("ReRead_Click: " + ex.ToString());
            }
		}

		/// <summary>
		/// Fires on every text change, including the assignments made by the constructor and
		/// ReRead.
		/// </summary>
		private void boxTitle_TextChanged(object sender, System.EventArgs e) {
            try {
                //設定存檔按鈕為aktiv
                Save.Enabled = true;
            } catch {
                ;
            }
		}

		private void boxArtist_TextChanged(object sender, System.EventArgs e) {
            try {
                //設定存檔按鈕為aktiv
                Save.Enabled = true;
            } catch {
                ;
            }
		}

		private void boxAlbum_TextChanged(object sender, System.EventArgs e) {
            try {
                //設定存檔按鈕為aktiv
                Save.Enabled = true;
            } catch {
                ;
            }
		}

		/// <summary>
		/// The combo uses the default editable style, so both typing and picking from the list
		/// raise this.
		/// </summary>
		private void boxGenre_TextChanged(object sender, System.EventArgs e) {
            try {
                //設定存檔按鈕為aktiv
                Save.Enabled = true;
            } catch {
                ;
            }
		}

		/// <summary>
		/// Exit also carries DialogResult.Cancel, so a modal caller gets Cancel whether or not Save
		/// was used.
		/// </summary>
		private void Exit_Click(object sender, System.EventArgs e) {
			//視窗關閉
            try {
                Close();
            } catch {
                ;
            }
		}

		//---< WndProc / Exit the application when the Windows session ends >---
		protected override void WndProc(ref Message m) {
            // WM_QUERYENDSESSION ends the whole process at once. Every other message reaches
            // base.WndProc through the finally block, even if the check throws.
            try {
                //WM_QUERYENDSESSION : 0x0011
                if ((m.Msg == 0x0011)) {
                    //closing.
                    Environment.Exit(0);
                }
            } catch (Exception ex) {
                if (Global.Debug > 0)
                    MessageBox.Show("WndProc: " + ex.ToString());
            } finally {
                base.WndProc(ref m);
            }
		}
	}
}
