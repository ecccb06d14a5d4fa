/*
 * Holds the state of a ringtone editing panel: a music player with volume, wave and timeline
 * drawing, start and stop cut points, bitrate buttons, a recipient box and a send button. The
 * constructor sets Global.boolCanShowRingTonePanel to true and builds the controls. It then makes
 * sure a temp folder under the startup path exists, calling deleteTempFiles only when the folder
 * was already there. Dispose disposes the designer container only when disposing is true, but
 * calls terminateAll on every call before handing off to the base class.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using LormeVik.Library.ChargeNotes;
using LormeVik.Library.MusicClass.MusicFile;
using LormeVik.Library;
using LormeVik.Waiting;

namespace LormeVik.RingTone {
    /// <summary>
    /// RingTone Main Panel
    /// </summary>
    public partial class RingTonePanel : UserControl {
        private AxMidifileLib.AxMidifile objAxMidifile;
        private LormeVik.RingTone.midiPanel midiPanel1;
        private LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.ScrollBar.ListScrollBar objVolumeScrollBar;
        private LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel objMusicPlayer;
        private LormeVik.Library.AutoCompleteTextBox txtBoxPeople;
        private System.Windows.Forms.TextBox txtBoxFile;
        private System.Windows.Forms.TextBox txtBoxDuration;
        private System.Windows.Forms.TextBox txtBoxTime;
        
        private System.Windows.Forms.PictureBox picBoxWave;
        private System.Windows.Forms.PictureBox picBoxTimeLine;
        private System.Windows.Forms.Label labelVolume;
        private System.Windows.Forms.TextBox txtBoxStartCut;
        private System.Windows.Forms.TextBox txtBoxStopCut;
        private System.Windows.Forms.Label labelMusicDuration;
        private System.Windows.Forms.Label labelFilePath;

        private LormeVik.Library.CoolButton.CoolButton btnPlayMusic;//播放
        private LormeVik.Library.CoolButton.CoolButton btnPauseMusic;//暂停
        private LormeVik.Library.CoolButton.CoolButton btnStopMusic;//停止
        private LormeVik.Library.CoolButton.CoolButton btnReplayMusic;//循环
        private LormeVik.Library.CoolButton.CoolButton btnOpenFile;
        private LormeVik.Library.CoolButton.CoolButton btnStartCut;//开始裁切
        private LormeVik.Library.CoolButton.CoolButton btnStopCut;//结束裁切
        private LormeVik.Library.CoolButton.CoolButton btnCutMusic;//裁切
        private LormeVik.Library.CoolButton.CoolButton btnDeleteMusic;
        private LormeVik.Library.CoolButton.CoolButton btnSaveMusic;
        private LormeVik.Library.CoolButton.CoolButton btnInitialStartPos;

        private LormeVik.Library.CoolButton.CoolButton btnStartCutShiftUp;
        private LormeVik.Library.CoolButton.CoolButton btnStartCutShiftDown;
        private LormeVik.Library.CoolButton.CoolButton btnStopCutShiftUp;
        private LormeVik.Library.CoolButton.CoolButton btnStopCutShiftDown;

        private LormeVik.Library.CoolButton.CoolButton btnRecipient;
        private LormeVik.Library.CoolButton.CoolButton btnConfirmSend;

        private System.Windows.Forms.Label WapPushMessageLabel;
        private System.Windows.Forms.TextBox txtWapPushMessage;
        private System.Windows.Forms.PictureBox wapPushMessagePictureBox;
        private System.Windows.Forms.TextBox txtBoxOriginalFile;

        private LormeVik.Library.ChargeNotes.ChargeNotes chargeNotes;

        // Contort for MP3 file
        private System.Windows.Forms.TextBox txtBoxMP3kbps;
        private LormeVik.Library.CoolButton.CoolButton btn128kbps;
        private LormeVik.Library.CoolButton.CoolButton btn64kbps;
        private LormeVik.Library.CoolButton.CoolButton btn32kbps;
        private System.Windows.Forms.TextBox txtBoxFileSize;

        private System.Windows.Forms.Timer timerCutMusic;

        private System.Windows.Forms.PictureBox picBoxControlBg;

        /// <summary>
        /// Designer container; Dispose disposes it only when it is not null and disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private bool sendingNow = false;
        /// <summary>
        /// Resolved once per panel to the user's Documents folder, when the field is initialised.
        /// </summary>
        private string defaultSoundPath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
        /// <summary>
        /// Built with a Windows backslash and a trailing separator, so a file name can be appended
        /// directly, as in StartupPath plus "\temp\" plus the name.
        /// </summary>
        private string ringtoneStoreMusicDir = Application.StartupPath + @"\temp\";
        
        private string pathSoundFile;
        private string saveFilePath;
        /// <summary>
        /// Copies the value of Global.File_SettingINI when the panel is created, so a later change
        /// to that global does not reach this field.
        /// </summary>
        private string settingINIPath = Global.File_SettingINI;

        private LormeVik.Waiting.WaitingForm objWaiting;
        /// <summary>
        /// Holds a Thread reference that is null until one is assigned.
        /// </summary>
        private Thread playMusicThread;

        private double musicCurrentLocation = 0.0;//当前播放位置
        private double musicStopLocation = 0.0;//暂停播放位置
        private double secondsPerPixel;
        private int intStartX = 0;
        private int intEndX = 0;
        private double doubleCurrentPos = 0.0;//当前走带位置
        private double doubleInitPos = 0.0;//起始走带位置
        private double doubleStopPos = 0.0;//结束走带位置
        private bool boolMusicHasEdited = false;
        private string originalFilePath = string.Empty;//用于保存原始音乐文件路径

        private Image imgNonReplayBtn;
        private Image imgReplayBtn;

        // ringtone media file pause/replay
        private bool boolIsPause = false;
        /// <summary>
        /// Both pause and replay start false, so a new panel neither resumes from a pause nor
        /// loops.
        /// </summary>
        private bool boolReplay = false;

        // draw wave curve timeline
        private bool boolDrawTimeLine = true;
        private bool boolHighLight = false;
        private bool boolDrawWaveCurve = false;
        private Bitmap timeLineImage;
        /// <summary>
        /// Null until a wave curve or highlight image is created.
        /// </summary>
        private Bitmap bitmapWaveCurve = null;
        private Bitmap bitmapHightLight = null;

        /// <summary>
        /// A value type, so copying an element out of midiTrack copies TrackNum and the flags. The
        /// ArrayList and note array inside are references, so both copies share the same note
        /// objects.
        /// </summary>
        private struct MidiTrack {
            public int TrackNum;
            public ArrayList MyLitleNotes;
            public bool IsRecordEnabled;
            public bool IsMuted;
            public System.Drawing.Color Color;
            public long longNoteNo;
            public PriData.MidiNote[] mMidiNote;
        }

        private MidiTrack[] midiTrack;

        // 扩展声音类
        private Library.MusicClass.MusicFile.WaveFile objWaveFile;
        // 压缩格式类
        private Library.MusicClass.MusicFile.MP3File objMP3File;
        private int intOffsetInSamples = 0;
        private double doubleSamplesPerPixel = 0.0;

        private Arbingersys.Audio.Aumplib.Aumpel.soundFormat inputFileFormat;
        private Arbingersys.Audio.Aumplib.Aumpel.soundFormat outputFileFormat;
        /// <summary>
        /// A single converter is created with each panel and kept for its lifetime.
        /// </summary>
        private Arbingersys.Audio.Aumplib.Aumpel audioConverter = new Arbingersys.Audio.Aumplib.Aumpel();

        private double unitTime = 0.0;

        public RingTonePanel() {
            // Set first, before InitializeComponent and the temp folder work run.
            Global.boolCanShowRingTonePanel = true;
            InitializeComponent();

            // 创建临时文件夹
            DirectoryInfo objDirectoryInfo = new DirectoryInfo(ringtoneStoreMusicDir);
            // Exists reflects the folder's state when the DirectoryInfo was created. The folder is
            // either created fresh or cleaned out, never both.
            if (!objDirectoryInfo.Exists) {
                objDirectoryInfo.Create();
            }
            else {
                // 删除残留的文件
                deleteTempFiles();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components is disposed only on an explicit dispose. On a call with disposing false
            // it is left alone.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // Runs whether disposing is true or false, so terminateAll is reached on both dispose
            // paths.
            terminateAll();
            // Called last, so the control is still intact while terminateAll runs.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The five operation flags start true, while the four cut-shift flags below start false.
        /// </summary>
        private bool boolStartPlayMusicThread = true;
        private bool boolStartOpenFileThread = true;
        private bool boolStartCutMusicThread = true;
        private bool boolStartDeleteMusicThread = true;
        private bool boolStartSaveMusicThread = true;
        private bool boolStartCutShiftUp = false;
        private bool boolStartCutShiftDown = false;
        private bool boolStopCutShiftUp = false;
        private bool boolStopCutShiftDown = false;

        // whether the user has changed the save path
        private bool boolChangeSavePath = false;
        // Whether the user has changed the sound path
        private bool boolChangeSoundPath = false;
        // Whether the user has saved the music file
        private bool boolSaveRingTone = false;
        /// <summary>
        /// Starts true, unlike the save and path-change flags above it, which start false.
        /// </summary>
        private bool boolCanDisposeRingTone = true;
    }
}
