using System;
using System.Drawing;
using System.Windows.Forms;

namespace LormeVik.RingTone
{
	public partial class RingTonePanel : System.Windows.Forms.UserControl
	{
		#region Component Designer generated code
		/// <summary>
		/// Builds the editor: file line, waveform with its volume bar and time line, transport and
		/// cut controls, the MP3 bit rate and size, charge notes, WAP text, recipients and send.
		/// Drag and drop and the recipient box's events are wired by loadEventHandlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RingTonePanel));
			this.midiPanel1 = new LormeVik.RingTone.midiPanel();
			this.objMusicPlayer = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel();
			this.objVolumeScrollBar = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.ScrollBar.ListScrollBar();
			this.txtBoxPeople = new LormeVik.Library.AutoCompleteTextBox();
			this.txtBoxFile = new System.Windows.Forms.TextBox();
			this.txtBoxStartCut = new System.Windows.Forms.TextBox();
			this.txtBoxStopCut = new System.Windows.Forms.TextBox();
			this.txtBoxTime = new System.Windows.Forms.TextBox();
			this.txtBoxDuration = new System.Windows.Forms.TextBox();
			this.txtBoxMP3kbps = new System.Windows.Forms.TextBox();
			this.txtBoxFileSize = new System.Windows.Forms.TextBox();
			this.txtBoxOriginalFile = new System.Windows.Forms.TextBox();
			this.txtWapPushMessage = new System.Windows.Forms.TextBox();
			this.picBoxWave = new System.Windows.Forms.PictureBox();
			this.picBoxTimeLine = new System.Windows.Forms.PictureBox();
			this.wapPushMessagePictureBox = new System.Windows.Forms.PictureBox();
			this.picBoxControlBg = new System.Windows.Forms.PictureBox();
			this.labelVolume = new System.Windows.Forms.Label();
			this.labelMusicDuration = new System.Windows.Forms.Label();
			this.labelFilePath = new System.Windows.Forms.Label();
			this.WapPushMessageLabel = new System.Windows.Forms.Label();
			this.btnOpenFile = new LormeVik.Library.CoolButton.CoolButton();
			this.btnPlayMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btnPauseMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStopMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btnReplayMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btnInitialStartPos = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStartCut = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStartCutShiftUp = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStartCutShiftDown = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStopCut = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStopCutShiftUp = new LormeVik.Library.CoolButton.CoolButton();
			this.btnStopCutShiftDown = new LormeVik.Library.CoolButton.CoolButton();
			this.btnCutMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btnDeleteMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btnSaveMusic = new LormeVik.Library.CoolButton.CoolButton();
			this.btn128kbps = new LormeVik.Library.CoolButton.CoolButton();
			this.btn64kbps = new LormeVik.Library.CoolButton.CoolButton();
			this.btn32kbps = new LormeVik.Library.CoolButton.CoolButton();
			this.btnRecipient = new LormeVik.Library.CoolButton.CoolButton();
			this.btnConfirmSend = new LormeVik.Library.CoolButton.CoolButton();
			this.chargeNotes = new LormeVik.Library.ChargeNotes.ChargeNotes(3);
			this.timerCutMusic = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// midiPanel1
			// 
			this.midiPanel1.Location = new System.Drawing.Point(0, 0);
			this.midiPanel1.Name = "midiPanel1";
			this.midiPanel1.Visible = false;
			// 
			// objMusicPlayer
			// 
			this.objMusicPlayer.Location = new System.Drawing.Point(0, 0);
			this.objMusicPlayer.Name = "objMusicPlayer";
			this.objMusicPlayer.Visible = false;
			// 
			// labelFilePath
			// 
			this.labelFilePath.Location = new System.Drawing.Point(6, 12);
			this.labelFilePath.Name = "labelFilePath";
			this.labelFilePath.Size = new System.Drawing.Size(40, 16);
			this.labelFilePath.Text = "File:";
			// 
			// txtBoxFile
			// 
			this.txtBoxFile.Location = new System.Drawing.Point(48, 9);
			this.txtBoxFile.Name = "txtBoxFile";
			this.txtBoxFile.ReadOnly = true;
			this.txtBoxFile.Size = new System.Drawing.Size(612, 21);
			this.txtBoxFile.TabStop = false;
			this.txtBoxFile.TextChanged += new System.EventHandler(this.txtBoxFile_TextChanged);
			// 
			// txtBoxStartCut
			// 
			this.txtBoxStartCut.Location = new System.Drawing.Point(190, 284);
			this.txtBoxStartCut.Name = "txtBoxStartCut";
			this.txtBoxStartCut.ReadOnly = true;
			this.txtBoxStartCut.Size = new System.Drawing.Size(68, 21);
			this.txtBoxStartCut.TabStop = false;
			this.txtBoxStartCut.TextChanged += new System.EventHandler(this.txtBoxStartCut_TextChanged);
			// 
			// txtBoxStopCut
			// 
			this.txtBoxStopCut.Location = new System.Drawing.Point(330, 284);
			this.txtBoxStopCut.Name = "txtBoxStopCut";
			this.txtBoxStopCut.ReadOnly = true;
			this.txtBoxStopCut.Size = new System.Drawing.Size(68, 21);
			this.txtBoxStopCut.TabStop = false;
			this.txtBoxStopCut.TextChanged += new System.EventHandler(this.txtBoxStopCut_TextChanged);
			// 
			// txtBoxTime
			// 
			this.txtBoxTime.Location = new System.Drawing.Point(440, 284);
			this.txtBoxTime.Name = "txtBoxTime";
			this.txtBoxTime.ReadOnly = true;
			this.txtBoxTime.Size = new System.Drawing.Size(68, 21);
			this.txtBoxTime.TabStop = false;
			// 
			// txtBoxDuration
			// 
			this.txtBoxDuration.Location = new System.Drawing.Point(536, 284);
			this.txtBoxDuration.Name = "txtBoxDuration";
			this.txtBoxDuration.ReadOnly = true;
			this.txtBoxDuration.Size = new System.Drawing.Size(68, 21);
			this.txtBoxDuration.TabStop = false;
			this.txtBoxDuration.TextChanged += new System.EventHandler(this.txtBoxDuration_TextChanged);
			// 
			// txtBoxMP3kbps
			// 
			this.txtBoxMP3kbps.Location = new System.Drawing.Point(48, 328);
			this.txtBoxMP3kbps.Name = "txtBoxMP3kbps";
			this.txtBoxMP3kbps.ReadOnly = true;
			this.txtBoxMP3kbps.Size = new System.Drawing.Size(46, 21);
			this.txtBoxMP3kbps.TabStop = false;
			// 
			// txtBoxFileSize
			// 
			this.txtBoxFileSize.Location = new System.Drawing.Point(236, 328);
			this.txtBoxFileSize.Name = "txtBoxFileSize";
			this.txtBoxFileSize.ReadOnly = true;
			this.txtBoxFileSize.Size = new System.Drawing.Size(150, 21);
			this.txtBoxFileSize.TabStop = false;
			// 
			// txtBoxOriginalFile
			// 
			this.txtBoxOriginalFile.Location = new System.Drawing.Point(48, 32);
			this.txtBoxOriginalFile.Name = "txtBoxOriginalFile";
			this.txtBoxOriginalFile.Visible = false;
			// 
			// picBoxWave
			// 
			this.picBoxWave.BackColor = System.Drawing.Color.Black;
			this.picBoxWave.Location = new System.Drawing.Point(8, 40);
			this.picBoxWave.Name = "picBoxWave";
			this.picBoxWave.Size = new System.Drawing.Size(700, 200);
			this.picBoxWave.Paint += new System.Windows.Forms.PaintEventHandler(this.picBoxWave_Paint);
			this.picBoxWave.Resize += new System.EventHandler(this.picBoxWave_Resize);
			this.picBoxWave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBoxWave_MouseDown);
			this.picBoxWave.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picBoxWave_MouseMove);
			this.picBoxWave.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picBoxWave_MouseUp);
			// 
			// objVolumeScrollBar
			// 
			this.objVolumeScrollBar.Location = new System.Drawing.Point(720, 55);
			this.objVolumeScrollBar.Name = "objVolumeScrollBar";
			this.objVolumeScrollBar.Size = new System.Drawing.Size(17, 185);
			// 
			// labelVolume
			// 
			this.labelVolume.Location = new System.Drawing.Point(712, 38);
			this.labelVolume.Name = "labelVolume";
			this.labelVolume.Size = new System.Drawing.Size(40, 16);
			this.labelVolume.Text = "Vol.";
			// 
			// picBoxTimeLine
			// 
			this.picBoxTimeLine.BackColor = System.Drawing.Color.Black;
			this.picBoxTimeLine.Location = new System.Drawing.Point(8, 244);
			this.picBoxTimeLine.Name = "picBoxTimeLine";
			this.picBoxTimeLine.Size = new System.Drawing.Size(700, 30);
			this.picBoxTimeLine.Paint += new System.Windows.Forms.PaintEventHandler(this.picBoxTimeLine_Paint);
			this.picBoxTimeLine.Resize += new System.EventHandler(this.picBoxTimeLine_Resize);
			// 
			// labelMusicDuration
			// 
			this.labelMusicDuration.Location = new System.Drawing.Point(512, 287);
			this.labelMusicDuration.Name = "labelMusicDuration";
			this.labelMusicDuration.Size = new System.Drawing.Size(22, 16);
			this.labelMusicDuration.Text = "/";
			// 
			// btnOpenFile
			// 
			this.btnOpenFile.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.OriginalImage")));
			this.btnOpenFile.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.MouseOverImage")));
			this.btnOpenFile.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.MouseDownImage")));
			this.btnOpenFile.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnOpenFile.DisableImage")));
			this.btnOpenFile.Location = new System.Drawing.Point(668, 6);
			this.btnOpenFile.Name = "btnOpenFile";
			this.btnOpenFile.Size = new System.Drawing.Size(80, 26);
			this.btnOpenFile.ToolTips = "Open";
			this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
			// 
			// btnPlayMusic
			// 
			this.btnPlayMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnPlayMusic.OriginalImage")));
			this.btnPlayMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnPlayMusic.MouseOverImage")));
			this.btnPlayMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnPlayMusic.MouseDownImage")));
			this.btnPlayMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnPlayMusic.DisableImage")));
			this.btnPlayMusic.Location = new System.Drawing.Point(8, 282);
			this.btnPlayMusic.Name = "btnPlayMusic";
			this.btnPlayMusic.Size = new System.Drawing.Size(26, 26);
			this.btnPlayMusic.ToolTips = "Play";
			this.btnPlayMusic.Click += new System.EventHandler(this.btnPlayMusic_Click);
			this.btnPlayMusic.EnabledChanged += new System.EventHandler(this.btnPlayMusic_EnabledChanged);
			// 
			// btnPauseMusic
			// 
			this.btnPauseMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnPauseMusic.OriginalImage")));
			this.btnPauseMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnPauseMusic.MouseOverImage")));
			this.btnPauseMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnPauseMusic.MouseDownImage")));
			this.btnPauseMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnPauseMusic.DisableImage")));
			this.btnPauseMusic.Location = new System.Drawing.Point(36, 282);
			this.btnPauseMusic.Name = "btnPauseMusic";
			this.btnPauseMusic.Size = new System.Drawing.Size(26, 26);
			this.btnPauseMusic.ToolTips = "Pause";
			this.btnPauseMusic.Click += new System.EventHandler(this.btnPauseMusic_Click);
			// 
			// btnStopMusic
			// 
			this.btnStopMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStopMusic.OriginalImage")));
			this.btnStopMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStopMusic.MouseOverImage")));
			this.btnStopMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStopMusic.MouseDownImage")));
			this.btnStopMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStopMusic.DisableImage")));
			this.btnStopMusic.Location = new System.Drawing.Point(64, 282);
			this.btnStopMusic.Name = "btnStopMusic";
			this.btnStopMusic.Size = new System.Drawing.Size(26, 26);
			this.btnStopMusic.ToolTips = "Stop";
			this.btnStopMusic.Click += new System.EventHandler(this.btnStopMusic_Click);
			// 
			// btnReplayMusic
			// 
			this.btnReplayMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnReplayMusic.OriginalImage")));
			this.btnReplayMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnReplayMusic.MouseOverImage")));
			this.btnReplayMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnReplayMusic.MouseDownImage")));
			this.btnReplayMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnReplayMusic.DisableImage")));
			this.btnReplayMusic.Location = new System.Drawing.Point(92, 282);
			this.btnReplayMusic.Name = "btnReplayMusic";
			this.btnReplayMusic.Size = new System.Drawing.Size(26, 26);
			this.btnReplayMusic.ToolTips = "Repeat the selection";
			this.btnReplayMusic.Click += new System.EventHandler(this.btnReplayMusic_Click);
			// 
			// btnInitialStartPos
			// 
			this.btnInitialStartPos.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnInitialStartPos.OriginalImage")));
			this.btnInitialStartPos.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnInitialStartPos.MouseOverImage")));
			this.btnInitialStartPos.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnInitialStartPos.MouseDownImage")));
			this.btnInitialStartPos.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnInitialStartPos.DisableImage")));
			this.btnInitialStartPos.Location = new System.Drawing.Point(120, 282);
			this.btnInitialStartPos.Name = "btnInitialStartPos";
			this.btnInitialStartPos.Size = new System.Drawing.Size(26, 26);
			this.btnInitialStartPos.ToolTips = "Back to the start";
			this.btnInitialStartPos.Click += new System.EventHandler(this.btnInitialStartPos_Click);
			// 
			// btnStartCut
			// 
			this.btnStartCut.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStartCut.OriginalImage")));
			this.btnStartCut.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStartCut.MouseOverImage")));
			this.btnStartCut.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStartCut.MouseDownImage")));
			this.btnStartCut.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStartCut.DisableImage")));
			this.btnStartCut.Location = new System.Drawing.Point(160, 282);
			this.btnStartCut.Name = "btnStartCut";
			this.btnStartCut.Size = new System.Drawing.Size(26, 26);
			this.btnStartCut.ToolTips = "Selection start";
			this.btnStartCut.Click += new System.EventHandler(this.btnStartCut_Click);
			// 
			// btnStartCutShiftUp
			// 
			this.btnStartCutShiftUp.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftUp.OriginalImage")));
			this.btnStartCutShiftUp.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftUp.MouseOverImage")));
			this.btnStartCutShiftUp.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftUp.MouseDownImage")));
			this.btnStartCutShiftUp.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftUp.DisableImage")));
			this.btnStartCutShiftUp.Location = new System.Drawing.Point(262, 282);
			this.btnStartCutShiftUp.Name = "btnStartCutShiftUp";
			this.btnStartCutShiftUp.Size = new System.Drawing.Size(26, 13);
			this.btnStartCutShiftUp.ToolTips = "Start earlier";
			this.btnStartCutShiftUp.Click += new System.EventHandler(this.btnStartCutShiftUp_Click);
			this.btnStartCutShiftUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStartCutShiftUp_MouseDown);
			this.btnStartCutShiftUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStartCutShiftUp_MouseUp);
			// 
			// btnStartCutShiftDown
			// 
			this.btnStartCutShiftDown.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftDown.OriginalImage")));
			this.btnStartCutShiftDown.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftDown.MouseOverImage")));
			this.btnStartCutShiftDown.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftDown.MouseDownImage")));
			this.btnStartCutShiftDown.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStartCutShiftDown.DisableImage")));
			this.btnStartCutShiftDown.Location = new System.Drawing.Point(262, 295);
			this.btnStartCutShiftDown.Name = "btnStartCutShiftDown";
			this.btnStartCutShiftDown.Size = new System.Drawing.Size(26, 13);
			this.btnStartCutShiftDown.ToolTips = "Start later";
			this.btnStartCutShiftDown.Click += new System.EventHandler(this.btnStartCutShiftDown_Click);
			this.btnStartCutShiftDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStartCutShiftDown_MouseDown);
			this.btnStartCutShiftDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStartCutShiftDown_MouseUp);
			// 
			// btnStopCut
			// 
			this.btnStopCut.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStopCut.OriginalImage")));
			this.btnStopCut.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStopCut.MouseOverImage")));
			this.btnStopCut.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStopCut.MouseDownImage")));
			this.btnStopCut.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStopCut.DisableImage")));
			this.btnStopCut.Location = new System.Drawing.Point(300, 282);
			this.btnStopCut.Name = "btnStopCut";
			this.btnStopCut.Size = new System.Drawing.Size(26, 26);
			this.btnStopCut.ToolTips = "Selection end";
			this.btnStopCut.Click += new System.EventHandler(this.btnStopCut_Click);
			// 
			// btnStopCutShiftUp
			// 
			this.btnStopCutShiftUp.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftUp.OriginalImage")));
			this.btnStopCutShiftUp.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftUp.MouseOverImage")));
			this.btnStopCutShiftUp.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftUp.MouseDownImage")));
			this.btnStopCutShiftUp.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftUp.DisableImage")));
			this.btnStopCutShiftUp.Location = new System.Drawing.Point(402, 282);
			this.btnStopCutShiftUp.Name = "btnStopCutShiftUp";
			this.btnStopCutShiftUp.Size = new System.Drawing.Size(26, 13);
			this.btnStopCutShiftUp.ToolTips = "End earlier";
			this.btnStopCutShiftUp.Click += new System.EventHandler(this.btnStopCutShiftUp_Click);
			this.btnStopCutShiftUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStopCutShiftUp_MouseDown);
			this.btnStopCutShiftUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStopCutShiftUp_MouseUp);
			// 
			// btnStopCutShiftDown
			// 
			this.btnStopCutShiftDown.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftDown.OriginalImage")));
			this.btnStopCutShiftDown.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftDown.MouseOverImage")));
			this.btnStopCutShiftDown.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftDown.MouseDownImage")));
			this.btnStopCutShiftDown.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnStopCutShiftDown.DisableImage")));
			this.btnStopCutShiftDown.Location = new System.Drawing.Point(402, 295);
			this.btnStopCutShiftDown.Name = "btnStopCutShiftDown";
			this.btnStopCutShiftDown.Size = new System.Drawing.Size(26, 13);
			this.btnStopCutShiftDown.ToolTips = "End later";
			this.btnStopCutShiftDown.Click += new System.EventHandler(this.btnStopCutShiftDown_Click);
			this.btnStopCutShiftDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStopCutShiftDown_MouseDown);
			this.btnStopCutShiftDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStopCutShiftDown_MouseUp);
			// 
			// btnCutMusic
			// 
			this.btnCutMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnCutMusic.OriginalImage")));
			this.btnCutMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnCutMusic.MouseOverImage")));
			this.btnCutMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnCutMusic.MouseDownImage")));
			this.btnCutMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnCutMusic.DisableImage")));
			this.btnCutMusic.Location = new System.Drawing.Point(612, 282);
			this.btnCutMusic.Name = "btnCutMusic";
			this.btnCutMusic.Size = new System.Drawing.Size(40, 26);
			this.btnCutMusic.ToolTips = "Keep the selection";
			this.btnCutMusic.Click += new System.EventHandler(this.btnCutMusic_Click);
			// 
			// btnDeleteMusic
			// 
			this.btnDeleteMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteMusic.OriginalImage")));
			this.btnDeleteMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteMusic.MouseOverImage")));
			this.btnDeleteMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteMusic.MouseDownImage")));
			this.btnDeleteMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnDeleteMusic.DisableImage")));
			this.btnDeleteMusic.Location = new System.Drawing.Point(656, 282);
			this.btnDeleteMusic.Name = "btnDeleteMusic";
			this.btnDeleteMusic.Size = new System.Drawing.Size(40, 26);
			this.btnDeleteMusic.ToolTips = "Delete the selection";
			this.btnDeleteMusic.Click += new System.EventHandler(this.btnDeleteMusic_Click);
			// 
			// btnSaveMusic
			// 
			this.btnSaveMusic.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnSaveMusic.OriginalImage")));
			this.btnSaveMusic.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnSaveMusic.MouseOverImage")));
			this.btnSaveMusic.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnSaveMusic.MouseDownImage")));
			this.btnSaveMusic.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnSaveMusic.DisableImage")));
			this.btnSaveMusic.Location = new System.Drawing.Point(700, 282);
			this.btnSaveMusic.Name = "btnSaveMusic";
			this.btnSaveMusic.Size = new System.Drawing.Size(40, 26);
			this.btnSaveMusic.ToolTips = "Save";
			this.btnSaveMusic.Click += new System.EventHandler(this.btnSaveMusic_Click);
			// 
			// btn128kbps
			// 
			this.btn128kbps.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btn128kbps.OriginalImage")));
			this.btn128kbps.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btn128kbps.MouseOverImage")));
			this.btn128kbps.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btn128kbps.MouseDownImage")));
			this.btn128kbps.DisableImage = ((System.Drawing.Image)(resources.GetObject("btn128kbps.DisableImage")));
			this.btn128kbps.Location = new System.Drawing.Point(100, 326);
			this.btn128kbps.Name = "btn128kbps";
			this.btn128kbps.Size = new System.Drawing.Size(40, 24);
			this.btn128kbps.ToolTips = "128 kbps";
			this.btn128kbps.Click += new System.EventHandler(this.btn128kbps_Click);
			// 
			// btn64kbps
			// 
			this.btn64kbps.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btn64kbps.OriginalImage")));
			this.btn64kbps.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btn64kbps.MouseOverImage")));
			this.btn64kbps.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btn64kbps.MouseDownImage")));
			this.btn64kbps.DisableImage = ((System.Drawing.Image)(resources.GetObject("btn64kbps.DisableImage")));
			this.btn64kbps.Location = new System.Drawing.Point(144, 326);
			this.btn64kbps.Name = "btn64kbps";
			this.btn64kbps.Size = new System.Drawing.Size(40, 24);
			this.btn64kbps.ToolTips = "64 kbps";
			this.btn64kbps.Click += new System.EventHandler(this.btn64kbps_Click);
			// 
			// btn32kbps
			// 
			this.btn32kbps.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btn32kbps.OriginalImage")));
			this.btn32kbps.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btn32kbps.MouseOverImage")));
			this.btn32kbps.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btn32kbps.MouseDownImage")));
			this.btn32kbps.DisableImage = ((System.Drawing.Image)(resources.GetObject("btn32kbps.DisableImage")));
			this.btn32kbps.Location = new System.Drawing.Point(188, 326);
			this.btn32kbps.Name = "btn32kbps";
			this.btn32kbps.Size = new System.Drawing.Size(40, 24);
			this.btn32kbps.ToolTips = "32 kbps";
			this.btn32kbps.Click += new System.EventHandler(this.btn32kbps_Click);
			// 
			// btnRecipient
			// 
			this.btnRecipient.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.OriginalImage")));
			this.btnRecipient.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseOverImage")));
			this.btnRecipient.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.MouseDownImage")));
			this.btnRecipient.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnRecipient.DisableImage")));
			this.btnRecipient.Location = new System.Drawing.Point(668, 414);
			this.btnRecipient.Name = "btnRecipient";
			this.btnRecipient.Size = new System.Drawing.Size(80, 26);
			this.btnRecipient.ToolTips = "Recipients";
			this.btnRecipient.Click += new System.EventHandler(this.btnRecipient_Click);
			// 
			// btnConfirmSend
			// 
			this.btnConfirmSend.OriginalImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.OriginalImage")));
			this.btnConfirmSend.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseOverImage")));
			this.btnConfirmSend.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.MouseDownImage")));
			this.btnConfirmSend.DisableImage = ((System.Drawing.Image)(resources.GetObject("btnConfirmSend.DisableImage")));
			this.btnConfirmSend.Location = new System.Drawing.Point(668, 450);
			this.btnConfirmSend.Name = "btnConfirmSend";
			this.btnConfirmSend.Size = new System.Drawing.Size(80, 26);
			this.btnConfirmSend.ToolTips = "Send";
			this.btnConfirmSend.Click += new System.EventHandler(this.btnConfirmSend_Click);
			// 
			// chargeNotes
			// 
			this.chargeNotes.Location = new System.Drawing.Point(8, 356);
			// 
			// WapPushMessageLabel
			// 
			this.WapPushMessageLabel.Location = new System.Drawing.Point(360, 330);
			this.WapPushMessageLabel.Name = "WapPushMessageLabel";
			this.WapPushMessageLabel.Size = new System.Drawing.Size(300, 20);
			this.WapPushMessageLabel.Text = Global.Text_WapPushMessageLabel;
			this.WapPushMessageLabel.Visible = false;
			// 
			// wapPushMessagePictureBox
			// 
			this.wapPushMessagePictureBox.Location = new System.Drawing.Point(360, 352);
			this.wapPushMessagePictureBox.Name = "wapPushMessagePictureBox";
			this.wapPushMessagePictureBox.Size = new System.Drawing.Size(20, 20);
			// 
			// txtWapPushMessage
			// 
			this.txtWapPushMessage.Location = new System.Drawing.Point(384, 352);
			this.txtWapPushMessage.MaxLength = Global.wapPushMessageMaxLen;
			this.txtWapPushMessage.Multiline = true;
			this.txtWapPushMessage.Name = "txtWapPushMessage";
			this.txtWapPushMessage.Size = new System.Drawing.Size(276, 54);
			this.txtWapPushMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWapPushMessage_KeyPress);
			this.txtWapPushMessage.MouseEnter += new System.EventHandler(this.txtWapPushMessage_MouseEnter);
			// 
			// txtBoxPeople
			// 
			this.txtBoxPeople.Location = new System.Drawing.Point(360, 416);
			this.txtBoxPeople.Name = "txtBoxPeople";
			this.txtBoxPeople.Size = new System.Drawing.Size(300, 21);
			// 
			// timerCutMusic
			// 
			this.timerCutMusic.Interval = 100;
			this.timerCutMusic.Tick += new System.EventHandler(this.timerCutMusic_Tick);
			// 
			// picBoxControlBg
			// 
			this.picBoxControlBg.Location = new System.Drawing.Point(0, 278);
			this.picBoxControlBg.Name = "picBoxControlBg";
			this.picBoxControlBg.Size = new System.Drawing.Size(755, 34);
			// 
			// RingTonePanel
			// 
			this.AllowDrop = true;
			this.Controls.Add(this.midiPanel1);
			this.Controls.Add(this.objMusicPlayer);
			this.Controls.Add(this.labelFilePath);
			this.Controls.Add(this.txtBoxFile);
			this.Controls.Add(this.txtBoxStartCut);
			this.Controls.Add(this.txtBoxStopCut);
			this.Controls.Add(this.txtBoxTime);
			this.Controls.Add(this.txtBoxDuration);
			this.Controls.Add(this.txtBoxMP3kbps);
			this.Controls.Add(this.txtBoxFileSize);
			this.Controls.Add(this.txtBoxOriginalFile);
			this.Controls.Add(this.picBoxWave);
			this.Controls.Add(this.objVolumeScrollBar);
			this.Controls.Add(this.labelVolume);
			this.Controls.Add(this.picBoxTimeLine);
			this.Controls.Add(this.labelMusicDuration);
			this.Controls.Add(this.btnOpenFile);
			this.Controls.Add(this.btnPlayMusic);
			this.Controls.Add(this.btnPauseMusic);
			this.Controls.Add(this.btnStopMusic);
			this.Controls.Add(this.btnReplayMusic);
			this.Controls.Add(this.btnInitialStartPos);
			this.Controls.Add(this.btnStartCut);
			this.Controls.Add(this.btnStartCutShiftUp);
			this.Controls.Add(this.btnStartCutShiftDown);
			this.Controls.Add(this.btnStopCut);
			this.Controls.Add(this.btnStopCutShiftUp);
			this.Controls.Add(this.btnStopCutShiftDown);
			this.Controls.Add(this.btnCutMusic);
			this.Controls.Add(this.btnDeleteMusic);
			this.Controls.Add(this.btnSaveMusic);
			this.Controls.Add(this.btn128kbps);
			this.Controls.Add(this.btn64kbps);
			this.Controls.Add(this.btn32kbps);
			this.Controls.Add(this.btnRecipient);
			this.Controls.Add(this.btnConfirmSend);
			this.Controls.Add(this.chargeNotes);
			this.Controls.Add(this.WapPushMessageLabel);
			this.Controls.Add(this.wapPushMessagePictureBox);
			this.Controls.Add(this.txtWapPushMessage);
			this.Controls.Add(this.txtBoxPeople);
			this.Controls.Add(this.picBoxControlBg);
			this.Name = "RingTonePanel";
			this.Size = new System.Drawing.Size(755, 485);
			this.Load += new System.EventHandler(this.RingTonePanel_Load);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
