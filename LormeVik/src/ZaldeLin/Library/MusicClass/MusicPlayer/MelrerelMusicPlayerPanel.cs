/*
 * Plays music from a list of MusicInfo rows, walking their row numbers in an ordered or shuffled
 * sequence, and keeps m3u list files in a playlist folder. Buttons and track ends lead to
 * PlaySelectMusic, which rereads the tags, loads the file into the player for its type through
 * openMusicFile and starts it; timer1 then redraws the title, time and slider. A stop event while
 * AutoStop is set starts PlayToStopTimer, whose tick picks the next row or switches to another
 * list. P_CurrentPlayNum, P_CurrentPlaySeq and P_PlaySeqList are shared by adds, deletes, sorts
 * and list switches and must change together.
 */
using System;
using System.Collections;

using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Text;



using System.Windows.Forms;
using AxMediaPlayer;
using AxWMPLib;
using WMPLib;
using MediaPlayer;

using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeSlice;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeScreen;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.BitrateScreen;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer
{
	/// <summary>
	/// Music player panel. It holds the track list, its play order and the set of known m3u lists.
	/// It drives two ActiveX players: the legacy Media Player for wav and mid, and Windows Media
	/// Player for mp3 and wma.
	/// </summary>
	public class MelrerelMusicPlayerPanel : System.Windows.Forms.UserControl
	{

        /// <summary>
        /// Plays wav and mid files. openMusicFile loads it, and its PlayStateChange event feeds the
        /// end-of-track logic. It is hidden, so the panel's own buttons are the only way to drive
        /// it.
        /// </summary>
        private AxMediaPlayer.AxMediaPlayer objAxMediaPlayer;
        /// <summary>
        /// Used only to read the codec details and length of wma files.
        /// </summary>
        private AxMediaPlayer.AxMediaPlayer wmaMediaPlayer;

        /// <summary>
        /// Started by either PlayStateChange handler when a player reports a stop while AutoStop is
        /// set. Its tick stops it again before advancing, so each start gives one advance. No
        /// interval is set in InitializeComponent, so it runs at the Timer default.
        /// </summary>
        private System.Windows.Forms.Timer PlayToStopTimer;
        /// <summary>
        /// Multi-select dialog used by open_Click to pick music files and m3u lists together; its
        /// start folder comes from P_LastOpenDir when that folder still exists.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Started by playMusic and stopped by stopMusic, or by its own tick once playback has
        /// ended or stopped. Each tick rebuilds the scrolling title and refreshes the time display
        /// and the slider.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// List menu shown above the list button by list_Click. Its items open, save, create,
        /// delete and sort lists, turn auto search on or off, search all music and return to the
        /// home view.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem openlist;
        private System.Windows.Forms.MenuItem save;
        private System.Windows.Forms.MenuItem create;
        private System.Windows.Forms.MenuItem delete;
        private System.Windows.Forms.MenuItem sort;
        /// <summary>
        /// Public, like autoListOff below, so their check marks can be set from outside.
        /// getMP3AutoSearch and the two click handlers set one of them checked and the other
        /// unchecked on every change.
        /// </summary>
        public System.Windows.Forms.MenuItem autoListOn;
        public System.Windows.Forms.MenuItem autoListOff;
        private System.Windows.Forms.MenuItem autoList;
        private System.Windows.Forms.MenuItem searchAll;
        private System.Windows.Forms.MenuItem MenuHome;

        /// <summary>
        /// Label inside panel2 that shows the artist and title line built by timer1_Tick. Every
        /// stop path sets it to an empty string, so it is blank whenever nothing plays.
        /// </summary>
        private Label rollarea;

        /// <summary>
        /// Mirrors P_PlayList.Count and is updated by hand after each change.
        /// </summary>
        private int P_NumOfFile;
        private int P_RandomMode;						// P_RandomMode = 0, in order; P_RandomMode = 1, in random 
        private int P_RepeatMode;						// P_RepeatMode = 0, not repeat; P_RepeatMode = 1, repeat only one; P_RepeatMode = 2, repeat all. 
        /// <summary>
        /// Only ChangeTimeMode changes it in this class, flipping it between 0 and 1 and then
        /// repainting timeScreen1; init resets it to 0. It is also readable and writable through
        /// TimeMode.
        /// </summary>
        private int P_TimeMode;
        /// <summary>
        /// When true, a stop reported by a player advances to the next track; it is cleared around
        /// manual stops.
        /// </summary>
        private bool P_AutoStop;
        /// <summary>
        /// Number of nested skips past unmeasurable tracks in PlaySelectMusic.
        /// </summary>
        private int P_SkipDepth = 0;
        public ArrayList P_PlayList;
        /// <summary>
        /// Tag cache keyed by file path, shared by all lists.
        /// </summary>
        public SortedList MusicInfoSL;
        private MenuItem sortByArtist;
        private MenuItem sortByTitle;
        private MenuItem sortByTime;
        private MenuItem sortByName;

        /// <summary>
        /// Length above which the title scrolls, as measured by Tools.GetStringLength.
        /// </summary>
        private int P_RollAreaLengthLimit;

        /// <summary>
        /// Row of the current track in P_PlayList; -2 after a list reset or after the current track
        /// was removed.
        /// </summary>
        private int P_CurrentPlayNum;
        /// <summary>
        /// Name of the open list, normally the file name without ".m3u". Entries in
        /// P_AutoCreateList are matched by this name together with the path, and save_Click and
        /// saveCurrentSortedPlayList replace a name that is empty, default or starts with "TMP".
        /// close stores it in the config.
        /// </summary>
        public string P_CurrentPlayListName;
        /// <summary>
        /// Home folder of the open list, taken from the first "#" line that names an existing
        /// folder. PlaySelectMusic compares the playing track's folder with it to decide whether
        /// the open list is rebuilt from that folder.
        /// </summary>
        public string P_CurrentPlayListHome;
        /// <summary>
        /// Row object of the track that PlaySelectMusic loaded last. timer1_Tick builds the title
        /// from it, and ring_Click and play_Click fall back to its path. It stays null until the
        /// first track is selected.
        /// </summary>
        public MusicInfo P_CurrentMusicInfo;
        /// <summary>
        /// Play numbers in play order, ordered or shuffled. P_CurrentPlaySeq indexes it and is -1
        /// before the first track of a freshly reset list.
        /// </summary>
        private ArrayList P_PlaySeqList;
        /// <summary>
        /// Index into P_PlaySeqList of the current entry. HasNext, HasLast, GetNextPlayNum and
        /// GetLastPlayNum move or test it, and every list change, sort or shuffle toggle sets it
        /// again from the current row.
        /// </summary>
        private int P_CurrentPlaySeq;

        /// <summary>
        /// Counts timer1 ticks; it is reset only by init. The title moves one step whenever the
        /// count is a multiple of P_TickNumOfRoll.
        /// </summary>
        private int P_TimerTickCount;
        /// <summary>
        /// Start character of the scrolled title. timer1_Tick advances it by one on each scroll
        /// step and puts it back to 0 once it reaches the length of the current text.
        /// </summary>
        private int P_IndexOfRollStr;
        /// <summary>
        /// The title scrolls one character every this many timer1 ticks.
        /// </summary>
        private int P_TickNumOfRoll;

        /// <summary>
        /// Position slider under the list. It and the two screens get this panel through
        /// setMusicPlayerObj in init, and timer1_Tick and the stop paths ask them to refresh.
        /// </summary>
        TimeSliceBar timeSliceBar1;
        TimeScreen.TimeScreen timeScreen1;
        /// <summary>
        /// File name of the fallback list. Several places cut its last four characters to get the
        /// list name, so "default.m3u" gives "default".
        /// </summary>
        private string P_DefaultPlayListName;
        /// <summary>
        /// Name of the folder beside the program that init uses when the configured playlist folder
        /// is missing. It is static, so all panels share the value that the latest init wrote.
        /// </summary>
        private static string P_SearchResultListStorPath;
        /// <summary>
        /// Folder of the first file last opened or dropped. open_Click starts its dialog there when
        /// the folder still exists, and close writes it to the config when it is not empty.
        /// </summary>
        public string P_LastOpenDir;
        /// <summary>
        /// Path of the open list file. UpdatePlayList and saveCurrentSortedPlayList write the rows
        /// back to it, close stores it, and LoadAutoCreateList skips it so the open list is not
        /// added twice.
        /// </summary>
        public string P_LastPlayListPath;
        /// <summary>
        /// All known lists as PlayListInfo; P_CurrentListIndex selects the open one.
        /// </summary>
        public ArrayList P_AutoCreateList;
        /// <summary>
        /// Collects the PlayListInfo of each folder list that MusicAutoSearch writes under a new
        /// name. PlaySelectMusic and searchAround_Click clear it before searching and append its
        /// entries to P_AutoCreateList afterwards.
        /// </summary>
        private ArrayList P_SearchTempList;
        /// <summary>
        /// Position of the open list in P_AutoCreateList. UpdatePlayList, save_Click and
        /// saveCurrentSortedPlayList read the entry at this index, so it must follow every insert
        /// or removal in that list.
        /// </summary>
        public int P_CurrentListIndex;
        /// <summary>
        /// Subfolder of playlistLocation that is deleted on close.
        /// </summary>
        private string P_NewTempListPath;
        /// <summary>
        /// Dialog used by save_Click to choose the m3u file that the rows are written to.
        /// </summary>
        SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Asks for the name of a new list; create_Click makes a fresh dialog on every click and
        /// reads NewListName from it.
        /// </summary>
        private CreateListDialog createListDialog;
        private SearchDialog searchDialog;
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Plays mp3 and wma files. SetMusicInfo and openMusicFile also read track lengths through
        /// its newMedia call, so every type gets a MusicTime from this control.
        /// </summary>
        private AxWindowsMediaPlayer objAxWindowsMediaPlayer;
        private Panel panel1;
        BitrateScreen.BitrateScreen bitrateScreen1;
        private Panel panel2;
        private LormeVik.Library.CoolButton.CoolButton open;
        private LormeVik.Library.CoolButton.CoolButton repeatmode;
        private LormeVik.Library.CoolButton.CoolButton randommode;
        private LormeVik.Library.CoolButton.CoolButton play;
        private LormeVik.Library.CoolButton.CoolButton ring;
        private LormeVik.Library.CoolButton.CoolButton last;
        private LormeVik.Library.CoolButton.CoolButton list;
        private LormeVik.Library.CoolButton.CoolButton stop;
        private LormeVik.Library.CoolButton.CoolButton next;
        private LormeVik.Library.CoolButton.CoolButton pause;
        /// <summary>
        /// Folder that holds the list files. init reads it from the config and replaces it with a
        /// folder beside the program when it does not exist; MusicAutoSearch creates it if missing,
        /// and close removes its temp subfolder.
        /// </summary>
        private string playlistLocation;
        /// <summary>
        /// Track and list view. Most changes to P_PlayList or P_AutoCreateList are followed by a
        /// SetMediaPlayer(this) call on it, and its UpdateFile is called before the rows are
        /// replaced in most handlers.
        /// </summary>
        private PlayListBox.PlayListBox playListBox1;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        /// <summary>
        /// Chooses the player: wav and mid use objAxMediaPlayer, mp3 and wma use
        /// objAxWindowsMediaPlayer.
        /// </summary>
        public enum FileType
        {
            wav = 0,
            mid = 1,
            mp3 = 2,
            wma = 3,
        }

        /// <summary>
        /// One tip label shared by all the buttons. Each MouseMove handler sets its text, size and
        /// place, and each MouseLeave handler hides it again.
        /// </summary>
        private Label labelFootTip;
        /// <summary>
        /// Type of the file last given to openMusicFile. Every player call and the MusicFile,
        /// CurrentPosition, Duration and Volume getters branch on it. It starts as wav, the enum's
        /// zero value, and an extension other than the four known ones leaves it unchanged.
        /// </summary>
        private FileType filetype;
        /// <summary>
        /// Length of the mp3 or wma loaded in objAxWindowsMediaPlayer, cached by openMusicFile; 0
        /// when nothing is loaded.
        /// </summary>
        private double objAxWindowsMediaPlayerDuration = 0;
        /// <summary>
        /// Dialog used by openlist_Click to choose a single m3u list file.
        /// </summary>
        private OpenFileDialog openFileDialog2;

		/// <summary>
		/// The designer setup runs first because init needs playListBox1, the screens and the
		/// buttons to exist.
		/// </summary>
		public MelrerelMusicPlayerPanel()
		{
            try
            {
			//
			// Required for Windows Form Designer support
			//

			InitializeComponent();
			// Setup errors are swallowed and shown only when Global.Debug is above 0, which leaves
			// the panel partly set up.
			init();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("MelrerelMusicPlayerPanel: "+ue.ToString());
            }
		}
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            try
            {
                // close runs before the components are disposed because it reads this panel's
                // fields. Its errors are swallowed so that disposal always completes.
                this.close();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("Dispose: "+ue.ToString());
            }
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            ResourceManager resources = new ResourceManager(typeof(MelrerelMusicPlayerPanel));
            this.objAxMediaPlayer = new AxMediaPlayer.AxMediaPlayer();
            this.PlayToStopTimer = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.rollarea = new System.Windows.Forms.Label();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.openlist = new System.Windows.Forms.MenuItem();
            this.save = new System.Windows.Forms.MenuItem();
            this.create = new System.Windows.Forms.MenuItem();
            this.delete = new System.Windows.Forms.MenuItem();
            this.sort = new System.Windows.Forms.MenuItem();
            this.sortByArtist = new System.Windows.Forms.MenuItem();
            this.sortByTitle = new System.Windows.Forms.MenuItem();
            this.sortByTime = new System.Windows.Forms.MenuItem();
            this.sortByName = new System.Windows.Forms.MenuItem();
            this.autoList = new System.Windows.Forms.MenuItem();
            this.autoListOff = new System.Windows.Forms.MenuItem();
            this.autoListOn = new System.Windows.Forms.MenuItem();
            this.searchAll = new System.Windows.Forms.MenuItem();
            this.MenuHome = new System.Windows.Forms.MenuItem();
            this.timeSliceBar1 = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeSlice.TimeSliceBar();
            this.timeScreen1 = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeScreen.TimeScreen();
            this.wmaMediaPlayer = new AxMediaPlayer.AxMediaPlayer();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.bitrateScreen1 = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.BitrateScreen.BitrateScreen();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.open = new LormeVik.Library.CoolButton.CoolButton();
            this.repeatmode = new LormeVik.Library.CoolButton.CoolButton();
            this.randommode = new LormeVik.Library.CoolButton.CoolButton();
            this.play = new LormeVik.Library.CoolButton.CoolButton();
            this.ring = new LormeVik.Library.CoolButton.CoolButton();
            this.last = new LormeVik.Library.CoolButton.CoolButton();
            this.list = new LormeVik.Library.CoolButton.CoolButton();
            this.stop = new LormeVik.Library.CoolButton.CoolButton();
            this.next = new LormeVik.Library.CoolButton.CoolButton();
            this.pause = new LormeVik.Library.CoolButton.CoolButton();
            this.playListBox1 = new LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.PlayListBox.PlayListBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labelFootTip = new System.Windows.Forms.Label();
            this.objAxWindowsMediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            ((System.ComponentModel.ISupportInitialize)(this.objAxMediaPlayer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.wmaMediaPlayer)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.objAxWindowsMediaPlayer)).BeginInit();
            this.SuspendLayout();
            // 
            // objAxMediaPlayer
            // 
            this.objAxMediaPlayer.Location = new System.Drawing.Point(336, 360);
            this.objAxMediaPlayer.Name = "objAxMediaPlayer";
            this.objAxMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("objAxMediaPlayer.OcxState")));
            this.objAxMediaPlayer.Size = new System.Drawing.Size(286, 225);
            this.objAxMediaPlayer.TabIndex = 0;
            this.objAxMediaPlayer.Visible = false;
            this.objAxMediaPlayer.PlayStateChange += new AxMediaPlayer._MediaPlayerEvents_PlayStateChangeEventHandler(this.objAxMediaPlayer_PlayStateChange);
            // 
            // PlayToStopTimer
            // 
            this.PlayToStopTimer.Tick += new System.EventHandler(this.PlayToStopTimer_Tick);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // rollarea
            // 
            this.rollarea.Font = new System.Drawing.Font("SimSun", 7.5F);
            this.rollarea.ForeColor = System.Drawing.Color.White;
            this.rollarea.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rollarea.Location = new System.Drawing.Point(5, 2);
            this.rollarea.Name = "rollarea";
            this.rollarea.Size = new System.Drawing.Size(268, 9);
            this.rollarea.TabIndex = 15;
            this.rollarea.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.openlist,
            this.save,
            this.create,
            this.delete,
            this.sort,
            this.autoList,
            this.searchAll,
            this.MenuHome});
            // 
            // openlist
            // 
            this.openlist.Index = 0;
            this.openlist.Text = Global.Text_OpenPList;
            this.openlist.Click += new System.EventHandler(this.openlist_Click);
            // 
            // save
            // 
            this.save.Index = 1;
            this.save.Text = Global.Text_SavePList;
            this.save.Click += new System.EventHandler(this.save_Click);
            // 
            // create
            // 
            this.create.Index = 2;
            this.create.Text = Global.Text_CreatePList;
            this.create.Click += new System.EventHandler(this.create_Click);
            // 
            // delete
            // 
            this.delete.Index = 3;
            this.delete.Text = Global.Text_DeletePList;
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // sort
            // 
            this.sort.Index = 4;
            this.sort.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.sortByArtist,
            this.sortByTitle,
            this.sortByTime,
            this.sortByName});
            this.sort.Text = Global.Text_SortPList;
            // 
            // sortByArtist
            // 
            this.sortByArtist.Index = 0;
            this.sortByArtist.Text = Global.Text_SortbyArtiste;
            this.sortByArtist.Click += new System.EventHandler(this.sortByArtist_Click);
            // 
            // sortByTitle
            // 
            this.sortByTitle.Index = 1;
            this.sortByTitle.Text = Global.Text_SortbyTitle;
            this.sortByTitle.Click += new System.EventHandler(this.sortByTitle_Click);
            // 
            // sortByTime
            // 
            this.sortByTime.Index = 2;
            this.sortByTime.Text = Global.Text_SortbyTime;
            this.sortByTime.Click += new System.EventHandler(this.sortByTime_Click);
            // 
            // sortByName
            // 
            this.sortByName.Index = 3;
            this.sortByName.Text = Global.Text_SortbyName;
            this.sortByName.Click += new System.EventHandler(this.sortByName_Click);
            // 
            // autoList
            // 
            this.autoList.Index = 5;
            this.autoList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.autoListOn,
            this.autoListOff});
            this.autoList.Text = Global.Text_AutoGeneratePlayList;
            // 
            // autoListOff
            // 
            this.autoListOff.Text = Global.Text_Off;
            this.autoListOff.Click += new System.EventHandler(this.autoListOff_Click);
            // 
            // autoListOn
            // 
            this.autoListOn.Text = Global.Text_On;
            this.autoListOn.Click += new System.EventHandler(this.autoListOn_Click);
            // 
            // searchAll
            // 
            this.searchAll.Index = 6;
            this.searchAll.Text = Global.Text_SearchAllMusic;
            this.searchAll.Click += new System.EventHandler(this.searchAll_Click);
            // 
            // MenuHome
            // 
            this.MenuHome.Index = 7;
            this.MenuHome.Text = Global.ToolTips_homeCoolButton;
            this.MenuHome.Click += new System.EventHandler(this.MenuHome_Click);
            // 
            // timeSliceBar1
            // 
            this.timeSliceBar1.CurrentPosition = 0;
            this.timeSliceBar1.Duration = 0;
            this.timeSliceBar1.Enabled = false;
            this.timeSliceBar1.Location = new System.Drawing.Point(0, 396);
            this.timeSliceBar1.Name = "timeSliceBar1";
            this.timeSliceBar1.Orientation = LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.TimeSlice.TimeSliceBar.OrientationMode.HORIZONTAL;
            this.timeSliceBar1.Size = new System.Drawing.Size(283, 7);
            this.timeSliceBar1.TabIndex = 23;
            // 
            // timeScreen1
            // 
            this.timeScreen1.Location = new System.Drawing.Point(6, 12);
            this.timeScreen1.Name = "timeScreen1";
            this.timeScreen1.Size = new System.Drawing.Size(72, 14);
            this.timeScreen1.TabIndex = 27;
            // 
            // wmaMediaPlayer
            // 
            this.wmaMediaPlayer.Location = new System.Drawing.Point(336, 240);
            this.wmaMediaPlayer.Name = "wmaMediaPlayer";
            this.wmaMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("wmaMediaPlayer.OcxState")));
            this.wmaMediaPlayer.Size = new System.Drawing.Size(286, 225);
            this.wmaMediaPlayer.TabIndex = 29;
            // 
            // bitrateScreen1
            // 
            this.bitrateScreen1.Location = new System.Drawing.Point(84, 6);
            this.bitrateScreen1.Name = "bitrateScreen1";
            this.bitrateScreen1.Size = new System.Drawing.Size(42, 27);
            this.bitrateScreen1.TabIndex = 30;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.pictureBox2);
            this.panel1.Controls.Add(this.timeScreen1);
            this.panel1.Controls.Add(this.bitrateScreen1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(287, 36);
            this.panel1.TabIndex = 31;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox2.BackgroundImage")));
            this.pictureBox2.Location = new System.Drawing.Point(0, 11);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(19, 17);
            this.pictureBox2.TabIndex = 45;
            this.pictureBox2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.Controls.Add(this.rollarea);
            this.panel2.Location = new System.Drawing.Point(2, 37);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(280, 13);
            this.panel2.TabIndex = 32;
            // 
            // open
            // 
            this.open.BorderImage = null;
            this.open.DisableImage = ((System.Drawing.Image)(resources.GetObject("open.DisableImage")));
            this.open.EnableBtn = true;
            this.open.ForeColor = System.Drawing.SystemColors.Window;
            this.open.Location = new System.Drawing.Point(240, 404);
            this.open.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("open.MouseDownImage")));
            this.open.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("open.MouseOverImage")));
            this.open.Name = "open";
            this.open.OriginalImage = ((System.Drawing.Image)(resources.GetObject("open.OriginalImage")));
            this.open.Size = new System.Drawing.Size(21, 21);
            this.open.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.open.TabIndex = 40;
            this.open.ToolTips = "";
            this.open.Click += new System.EventHandler(this.open_Click);
            this.open.MouseMove += new System.Windows.Forms.MouseEventHandler(this.open_MouseMove);
            this.open.MouseLeave += new System.EventHandler(this.open_MouseLeave);
            // 
            // repeatmode
            // 
            this.repeatmode.BorderImage = null;
            this.repeatmode.DisableImage = ((System.Drawing.Image)(resources.GetObject("repeatmode.DisableImage")));
            this.repeatmode.EnableBtn = true;
            this.repeatmode.ForeColor = System.Drawing.SystemColors.Window;
            this.repeatmode.Location = new System.Drawing.Point(226, 423);
            this.repeatmode.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("repeatmode.MouseDownImage")));
            this.repeatmode.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("repeatmode.MouseOverImage")));
            this.repeatmode.Name = "repeatmode";
            this.repeatmode.OriginalImage = ((System.Drawing.Image)(resources.GetObject("repeatmode.OriginalImage")));
            this.repeatmode.Size = new System.Drawing.Size(21, 21);
            this.repeatmode.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.repeatmode.TabIndex = 41;
            this.repeatmode.ToolTips = "";
            this.repeatmode.Click += new System.EventHandler(this.repeatmode_Click);
            this.repeatmode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.repeatmode_MouseMove);
            this.repeatmode.MouseLeave += new System.EventHandler(this.repeatmode_MouseLeave);
            // 
            // randommode
            // 
            this.randommode.BorderImage = null;
            this.randommode.DisableImage = ((System.Drawing.Image)(resources.GetObject("randommode.DisableImage")));
            this.randommode.EnableBtn = true;
            this.randommode.ForeColor = System.Drawing.SystemColors.Window;
            this.randommode.Location = new System.Drawing.Point(261, 418);
            this.randommode.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("randommode.MouseDownImage")));
            this.randommode.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("randommode.MouseOverImage")));
            this.randommode.Name = "randommode";
            this.randommode.OriginalImage = ((System.Drawing.Image)(resources.GetObject("randommode.OriginalImage")));
            this.randommode.Size = new System.Drawing.Size(21, 21);
            this.randommode.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.randommode.TabIndex = 42;
            this.randommode.ToolTips = "";
            this.randommode.Click += new System.EventHandler(this.randommode_Click);
            this.randommode.MouseMove += new System.Windows.Forms.MouseEventHandler(this.randommode_MouseMove);
            this.randommode.MouseLeave += new System.EventHandler(this.randommode_MouseLeave);
            // 
            // play
            // 
            this.play.BorderImage = null;
            this.play.DisableImage = ((System.Drawing.Image)(resources.GetObject("play.DisableImage")));
            this.play.EnableBtn = true;
            this.play.ForeColor = System.Drawing.SystemColors.Window;
            this.play.Location = new System.Drawing.Point(183, 404);
            this.play.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("play.MouseDownImage")));
            this.play.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("play.MouseOverImage")));
            this.play.Name = "play";
            this.play.OriginalImage = ((System.Drawing.Image)(resources.GetObject("play.OriginalImage")));
            this.play.Size = new System.Drawing.Size(38, 38);
            this.play.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.play.TabIndex = 39;
            this.play.ToolTips = "";
            this.play.Click += new System.EventHandler(this.play_Click);
            this.play.MouseMove += new System.Windows.Forms.MouseEventHandler(this.play_MouseMove);
            this.play.MouseLeave += new System.EventHandler(this.play_MouseLeave);
            // 
            // ring
            // 
            this.ring.BorderImage = null;
            this.ring.DisableImage = ((System.Drawing.Image)(resources.GetObject("ring.DisableImage")));
            this.ring.EnableBtn = true;
            this.ring.ForeColor = System.Drawing.SystemColors.Window;
            this.ring.Location = new System.Drawing.Point(42, 405);
            this.ring.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("ring.MouseDownImage")));
            this.ring.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("ring.MouseOverImage")));
            this.ring.Name = "ring";
            this.ring.OriginalImage = ((System.Drawing.Image)(resources.GetObject("ring.OriginalImage")));
            this.ring.Size = new System.Drawing.Size(33, 33);
            this.ring.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.ring.TabIndex = 35;
            this.ring.ToolTips = "";
            this.ring.Click += new System.EventHandler(this.ring_Click);
            this.ring.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ring_MouseMove);
            this.ring.MouseLeave += new System.EventHandler(this.ring_MouseLeave);
            // 
            // last
            // 
            this.last.BorderImage = null;
            this.last.DisableImage = ((System.Drawing.Image)(resources.GetObject("last.DisableImage")));
            this.last.EnableBtn = true;
            this.last.ForeColor = System.Drawing.SystemColors.Window;
            this.last.Location = new System.Drawing.Point(79, 405);
            this.last.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("last.MouseDownImage")));
            this.last.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("last.MouseOverImage")));
            this.last.Name = "last";
            this.last.OriginalImage = ((System.Drawing.Image)(resources.GetObject("last.OriginalImage")));
            this.last.Size = new System.Drawing.Size(33, 33);
            this.last.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.last.TabIndex = 36;
            this.last.ToolTips = "";
            this.last.Click += new System.EventHandler(this.last_Click);
            this.last.MouseMove += new System.Windows.Forms.MouseEventHandler(this.last_MouseMove);
            this.last.MouseLeave += new System.EventHandler(this.last_MouseLeave);
            // 
            // list
            // 
            this.list.BorderImage = null;
            this.list.DisableImage = ((System.Drawing.Image)(resources.GetObject("list.DisableImage")));
            this.list.EnableBtn = true;
            this.list.ForeColor = System.Drawing.SystemColors.Window;
            this.list.Location = new System.Drawing.Point(3, 405);
            this.list.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("list.MouseDownImage")));
            this.list.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("list.MouseOverImage")));
            this.list.Name = "list";
            this.list.OriginalImage = ((System.Drawing.Image)(resources.GetObject("list.OriginalImage")));
            this.list.Size = new System.Drawing.Size(33, 33);
            this.list.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.list.TabIndex = 34;
            this.list.ToolTips = "";
            this.list.Click += new System.EventHandler(this.list_Click);
            this.list.MouseMove += new System.Windows.Forms.MouseEventHandler(this.list_MouseMove);
            this.list.MouseLeave += new System.EventHandler(this.list_MouseLeave);
            // 
            // stop
            // 
            this.stop.BorderImage = null;
            this.stop.DisableImage = ((System.Drawing.Image)(resources.GetObject("stop.DisableImage")));
            this.stop.EnableBtn = true;
            this.stop.ForeColor = System.Drawing.SystemColors.Window;
            this.stop.Location = new System.Drawing.Point(148, 406);
            this.stop.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("stop.MouseDownImage")));
            this.stop.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("stop.MouseOverImage")));
            this.stop.Name = "stop";
            this.stop.OriginalImage = ((System.Drawing.Image)(resources.GetObject("stop.OriginalImage")));
            this.stop.Size = new System.Drawing.Size(33, 33);
            this.stop.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.stop.TabIndex = 38;
            this.stop.ToolTips = "";
            this.stop.Click += new System.EventHandler(this.stop_Click);
            this.stop.MouseMove += new System.Windows.Forms.MouseEventHandler(this.stop_MouseMove);
            this.stop.MouseLeave += new System.EventHandler(this.stop_MouseLeave);
            // 
            // next
            // 
            this.next.BorderImage = null;
            this.next.DisableImage = ((System.Drawing.Image)(resources.GetObject("next.DisableImage")));
            this.next.EnableBtn = true;
            this.next.ForeColor = System.Drawing.SystemColors.Window;
            this.next.Location = new System.Drawing.Point(114, 406);
            this.next.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("next.MouseDownImage")));
            this.next.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("next.MouseOverImage")));
            this.next.Name = "next";
            this.next.OriginalImage = ((System.Drawing.Image)(resources.GetObject("next.OriginalImage")));
            this.next.Size = new System.Drawing.Size(33, 33);
            this.next.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.next.TabIndex = 37;
            this.next.ToolTips = "";
            this.next.Click += new System.EventHandler(this.next_Click);
            this.next.MouseMove += new System.Windows.Forms.MouseEventHandler(this.next_MouseMove);
            this.next.MouseLeave += new System.EventHandler(this.next_MouseLeave);
            // 
            // pause
            // 
            this.pause.BorderImage = null;
            this.pause.DisableImage = ((System.Drawing.Image)(resources.GetObject("pause.DisableImage")));
            this.pause.EnableBtn = true;
            this.pause.Location = new System.Drawing.Point(183, 404);
            this.pause.MouseDownImage = ((System.Drawing.Image)(resources.GetObject("pause.MouseDownImage")));
            this.pause.MouseOverImage = ((System.Drawing.Image)(resources.GetObject("pause.MouseOverImage")));
            this.pause.Name = "pause";
            this.pause.OriginalImage = ((System.Drawing.Image)(resources.GetObject("pause.OriginalImage")));
            this.pause.Size = new System.Drawing.Size(38, 38);
            this.pause.sizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.pause.TabIndex = 43;
            this.pause.ToolTips = "";
            this.pause.Click += new System.EventHandler(this.pause_Click);
            this.pause.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pause_MouseMove);
            this.pause.MouseLeave += new System.EventHandler(this.pause_MouseLeave);
            // 
            // playListBox1
            // 
            this.playListBox1.BackColor = System.Drawing.SystemColors.ControlText;
            this.playListBox1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.playListBox1.Location = new System.Drawing.Point(0, 48);
            this.playListBox1.Name = "playListBox1";
            this.playListBox1.Size = new System.Drawing.Size(286, 340);
            this.playListBox1.TabIndex = 28;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(26, 11);
            this.pictureBox1.TabIndex = 44;
            this.pictureBox1.TabStop = false;
            // 
            // labelFootTip
            // 
            this.labelFootTip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.labelFootTip.ForeColor = System.Drawing.Color.Black;
            this.labelFootTip.Location = new System.Drawing.Point(6, 432);
            this.labelFootTip.Name = "labelFootTip";
            this.labelFootTip.Size = new System.Drawing.Size(30, 18);
            this.labelFootTip.TabIndex = 46;
            this.labelFootTip.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelFootTip.Visible = false;
            // 
            // objAxWindowsMediaPlayer
            // 
            this.objAxWindowsMediaPlayer.Enabled = true;
            this.objAxWindowsMediaPlayer.Location = new System.Drawing.Point(40, 400);
            this.objAxWindowsMediaPlayer.Name = "objAxWindowsMediaPlayer";
            this.objAxWindowsMediaPlayer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("objAxWindowsMediaPlayer.OcxState")));
            this.objAxWindowsMediaPlayer.Size = new System.Drawing.Size(232, 45);
            this.objAxWindowsMediaPlayer.TabIndex = 47;
            this.objAxWindowsMediaPlayer.Visible = false;
            this.objAxWindowsMediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.objAxWindowsMediaPlayer_PlayStateChange);
            // 
            // MelrerelMusicPlayerPanel
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.objAxWindowsMediaPlayer);
            this.Controls.Add(this.labelFootTip);
            this.Controls.Add(this.randommode);
            this.Controls.Add(this.repeatmode);
            this.Controls.Add(this.open);
            this.Controls.Add(this.play);
            this.Controls.Add(this.stop);
            this.Controls.Add(this.next);
            this.Controls.Add(this.last);
            this.Controls.Add(this.ring);
            this.Controls.Add(this.list);
            this.Controls.Add(this.pause);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.wmaMediaPlayer);
            this.Controls.Add(this.playListBox1);
            this.Controls.Add(this.timeSliceBar1);
            this.Controls.Add(this.objAxMediaPlayer);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel1);
            this.ForeColor = System.Drawing.SystemColors.Window;
            this.Name = "MelrerelMusicPlayerPanel";
            this.Size = new System.Drawing.Size(287, 452);
            ((System.ComponentModel.ISupportInitialize)(this.objAxMediaPlayer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.wmaMediaPlayer)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.objAxWindowsMediaPlayer)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
        //
        //--------------------------------------------------------
        private void init(){
            // Resolves the playlist folder, restores the last list from the config, and builds
            // P_AutoCreateList with the open list at index 0. It then sets up the sequence and
            // buttons. ChangeDefaultPlayListPath reruns it, so every collection is recreated here.
            try {
                playlistLocation = Global.ini.IniReadValue("mp3player", "playlistLocation");

                // Fixed names: the fallback list file, the folder beside the program used when
                // playlistLocation is missing, and the temp subfolder that close deletes.
                // P_LastOpenDir starts empty and is filled from the config just below.
                P_DefaultPlayListName = "default.m3u";
                P_SearchResultListStorPath = "playlist";
                P_LastOpenDir = "";
                P_NewTempListPath = "temp";
			
                P_NumOfFile = 0;	
                P_RandomMode = 0;
                P_RepeatMode = 0;
                P_TimeMode = 0;
                P_PlayList = new ArrayList();
                MusicInfoSL = new SortedList();
                P_AutoStop = true;

                // Display length at which the title starts to scroll, measured by
                // Tools.GetStringLength rather than by character count.
                P_RollAreaLengthLimit = 50;

                P_PlaySeqList = new ArrayList();
                // Set to 0 here and again after the sequence is built. For an empty list it stays
                // 0, not the -1 that the list-switching handlers use.
                P_CurrentPlaySeq = 0;

                P_TimerTickCount = 0;
                P_IndexOfRollStr = 0;
                // With five ticks per step, the title moves one character on every fifth timer1
                // tick.
                P_TickNumOfRoll = 5;

                P_AutoCreateList = new ArrayList();
                P_SearchTempList = new ArrayList();
                P_CurrentListIndex = 0;

                // Falls back to the "playlist" folder beside the program. A configured path longer
                // than one character is reported only when Global.Debug is above 0.
                if ( ! System.IO.Directory.Exists( playlistLocation) ) {
                    string tmpCreateListDir = Tools.GetRunPath();
                    // "/" (Windows takes it too): the folder of a list must come back from
                    // GetDirectoryName as playlistLocation, or rewriting a list drops its folder line.
                    if(!tmpCreateListDir.EndsWith("\\")) {
                        tmpCreateListDir += "/" ;
                    }
                    tmpCreateListDir = tmpCreateListDir+P_SearchResultListStorPath;
                    tmpCreateListDir = tmpCreateListDir.Replace("\\\\", "\\");
                    if ( playlistLocation.Length > 1 && Global.Debug > 0 ) {
                        MessageBox.Show(Global.Text_playPlayList+playlistLocation+Global.Text_notExistCoOLWillUse+tmpCreateListDir+"]", Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // From here on playlistLocation is the fallback folder, and every list path
                    // built later, including default.m3u, starts with it.
                    playlistLocation = tmpCreateListDir;
                }

                // Read from the same mp3player section that close writes lastopendir to, so the
                // folder survives restarts; an empty value keeps the "" set above.
                string lastopendir = Tools.GetConfigInfo("mp3player", "lastopendir");
                if ( lastopendir != null && lastopendir.Length != 0 ) {
                    P_LastOpenDir = lastopendir;
                }

                bool canUseConfigPlayList = false;
                // Doubled backslashes are collapsed before the path is split, matching the form
                // close writes back.
                string lastplaylistpath = Tools.GetConfigInfo("mp3player", "lastplaylistpath").Replace("\\\\", "\\");
                if (   lastplaylistpath.Length > 0 ) {

                    // The folder is everything before the last backslash: "C:\lists\rock.m3u"
                    // gives "C:\lists". A stored path with no backslash makes Remove throw, and
                    // the outer catch then ends init with the collections created above.
                    int tmppos = lastplaylistpath.LastIndexOf("\\");
                    string tmpFolder = lastplaylistpath.Remove(tmppos, lastplaylistpath.Length-tmppos);
                    // A last list outside the playlist folder is dropped and the stored last-list
                    // settings are cleared. Assigning the folder itself makes the File.Exists test
                    // fail, so the default list is used.
                    if ( System.IO.Directory.Exists(playlistLocation) && playlistLocation != tmpFolder ) {
                        lastplaylistpath = playlistLocation;
                        Global.ini.IniWriteValue("mp3player", "lastplaylistpath", String.Empty);
                        Global.ini.IniWriteValue("mp3player", "lastplaylistname", String.Empty);
                        Global.ini.IniWriteValue("mp3player", "lastopendir", String.Empty);
                    }

                    // canUseConfigPlayList records that the stored list is used; it also decides
                    // below whether the stored list name is kept or "default" is used.
                    if ( System.IO.File.Exists(lastplaylistpath) ) {
                        canUseConfigPlayList = true;
                        P_LastPlayListPath = lastplaylistpath;
                    }else{
                        // Without a usable stored list, the open list is default.m3u inside
                        // playlistLocation, with any doubled separator collapsed.
                        P_LastPlayListPath = playlistLocation+"\\"+P_DefaultPlayListName;
                        P_LastPlayListPath = P_LastPlayListPath.Replace("\\\\", "\\");
                    }
                }else{
                    P_LastPlayListPath = playlistLocation+"\\"+P_DefaultPlayListName;
                    P_LastPlayListPath = P_LastPlayListPath.Replace("\\\\", "\\");
                }

                string lastplaylistname = Tools.GetConfigInfo("mp3player", "lastplaylistname");
                if ( lastplaylistname != null && lastplaylistname.Length != 0 ) {
                    if ( canUseConfigPlayList ) {
                        P_CurrentPlayListName = lastplaylistname;
                    }else{
                        // "default.m3u" without its four-character extension gives "default".
                        P_CurrentPlayListName = P_DefaultPlayListName.Substring(0, P_DefaultPlayListName.Length-4);
                    }
                }else{
                    P_CurrentPlayListName = P_DefaultPlayListName.Substring(0, P_DefaultPlayListName.Length-4);
                }

                // plif describes the open list. It is loaded and then placed first in
                // P_AutoCreateList, and its IsFolderList flag decides later whether rewrites keep
                // a folder line.
                PlayListInfo plif = new PlayListInfo();
                plif.PlayListName = P_CurrentPlayListName;
                plif.PlayListPath = P_LastPlayListPath;


                string runpath = Tools.GetRunPath() ;
                if(!runpath.EndsWith("\\"))
                    runpath += "\\" ;			
                string plistfolder = playlistLocation;
                plif.IsFolderList = false;
                try {
                    // Only a path containing a backslash is tested. GetDirectoryName of it must
                    // equal playlistLocation as an exact string for the list to count as a folder
                    // list.
                    if ( plif.PlayListPath.Length > 0 && plif.PlayListPath.LastIndexOf("\\") != -1 ) {
                        string defaultM3uFile = plistfolder + "\\" + P_DefaultPlayListName;
                        // Any list in the playlist folder other than default.m3u is a folder list,
                        // whose home folder is read from its "#" line. Otherwise default.m3u is
                        // created with just the header if it is missing.
                        if ( System.IO.Path.GetDirectoryName(plif.PlayListPath) == plistfolder &&  plif.PlayListPath != defaultM3uFile  ) {
                            plif.IsFolderList = true;
                            plif.PlayListFolder = readPlayListHomeFolder(plif.PlayListPath);
                            P_CurrentPlayListHome = plif.PlayListFolder;
                        }else{
                            if ( !System.IO.File.Exists(defaultM3uFile) ) {
                                SavePlayList(defaultM3uFile, "#EXTM3U\r\n");
                            }
                        }
                    }
                }catch(Exception ue){
                    if ( Global.Debug > 0 ) MessageBox.Show("init: "+ue.ToString());
                }

                // The open list goes into P_AutoCreateList first, matching P_CurrentListIndex 0.
                // LoadAutoCreateList skips its path so it is not listed twice.
                LoadPlayList(plif);

                P_AutoCreateList.Add(plif);
                LoadAutoCreateList();

                // The default list counts as present only when some entry's path equals this exact
                // spelling, so a differently written path adds a second entry.
                bool defaultListAlreadyExist = false;

                string defaultM3uFile2 = playlistLocation+"\\"+P_DefaultPlayListName;
                defaultM3uFile2 = defaultM3uFile2.Replace("\\\\", "\\");
                foreach ( PlayListInfo plif2 in P_AutoCreateList ) {
                    if ( defaultM3uFile2.Equals(plif2.PlayListPath) ) {
                        defaultListAlreadyExist = true;
                    }
                    if ( Global.Debug > 1 ) {
                        System.Diagnostics.Trace.WriteLine(plif2.PlayListName+"->"+plif2.PlayListPath);
                    }
                }

                // Makes sure default.m3u exists on disk and in P_AutoCreateList.
                if (  defaultListAlreadyExist == false ) {
                    if ( !System.IO.File.Exists(defaultM3uFile2) ) {
                        string empty_content = "#EXTM3U\r\n";
                        SavePlayList(defaultM3uFile2, empty_content);
                    }
                    PlayListInfo plif2 = new PlayListInfo();
                    plif2.PlayListName = P_DefaultPlayListName.Substring(0, P_DefaultPlayListName.Length-4);
                    plif2.PlayListPath = defaultM3uFile2;
                    P_AutoCreateList.Add(plif2);
                }

                // A list that loaded tracks starts at row 0 and sequence index 0; for an empty
                // list P_CurrentPlayNum keeps the value it had before init ran.
                if( P_PlayList.Count > 0 ) {
                    P_CurrentPlayNum = 0;
                    P_NumOfFile = P_PlayList.Count;
                    P_CurrentPlayNum = 0;
                    P_CurrentPlaySeq = 0;
                }

                // P_RandomMode is still 0 here, so this builds an ordered sequence;
                // loadShuffleState below rebuilds it once the stored shuffle setting is known.
                initPlaySeqList();

                if ( P_PlaySeqList.Count > 0 ) {
                    P_CurrentPlaySeq = 0;
                }

                // Child controls get this panel so they can read its state.
                playListBox1.SetMediaPlayer(this);

                timeScreen1.setMusicPlayerObj(this);
                timeSliceBar1.setMusicPlayerObj(this);
                bitrateScreen1.setMusicPlayerObj(this);

                // play, next, last, ring and list are shown. They are enabled only when the list
                // has tracks, and next and last also need HasNext and HasLast.
                play.Visible = true;
                next.Visible = true;
                last.Visible = true;
                ring.Visible = true;
                list.Visible = true;
                if( P_PlayList.Count > 0 ){
                    play.EnableBtn = true;
                    if ( HasNext() ) {
                        next.EnableBtn  =true;
                    }else{
                        next.EnableBtn = false;
                    }
                    if ( HasLast() ) {
                        last.EnableBtn  = true;
                    }else{
                        last.EnableBtn = false;
                    }
                    ring.EnableBtn  =true;
                }else{
                    play.EnableBtn = false;
                    next.EnableBtn  = false;
                    last.EnableBtn  = false;
                    ring.EnableBtn  = false;
                }
                // Pause starts hidden and disabled because nothing plays yet; pause and play sit
                // at the same spot, so only one is shown at a time.
                pause.Visible = false;
                pause.EnableBtn = false;
                stop.Visible = true;
                stop.EnableBtn = false;

                stop.Visible = true;
                stop.EnableBtn = true;

                // Runs last so that P_RandomMode, P_PlaySeqList and P_CurrentPlaySeq reflect the
                // stored shuffle setting before the list box reads this panel.
                loadShuffleState();

                // Besides the SetMediaPlayer call above, the list box also keeps this panel in a
                // public field of its own.
                playListBox1.objMelrerelMusicPlayer = this;
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("init2: "+ue.ToString());
            }
        }

        /// <summary>
        /// Lets other classes press stop: AutoStop is cleared and stays cleared until play_Click or
        /// PlaySelectMusic sets it again. Errors are shown only when Global.Debug is above 0.
        /// </summary>
        public void stopButtonClicked() {
            try {
                stop_Click(null, null);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("stopButtonClicked: "+ue.ToString());
            }
        }

        /// <summary>
        /// Shuffle is stored as "1"; any other value, including a missing one, means ordered play.
        /// </summary>
        private void loadShuffleState() {
            try {
                // Reads the same key that randommode_Click writes on every toggle, so the mode
                // survives restarts.
                string shuffleState = Tools.GetConfigInfo("mp3player", "Shuffle") ;
                if ( shuffleState == "1" ) {
                    P_RandomMode = 1;
                }else{
                    P_RandomMode = 0;
                }

                // Ordered play keeps the sequence index equal to the play number; a shuffled
                // sequence is read from index 0.
                if( P_RandomMode == 0 ) {
                    P_PlaySeqList.Clear() ;
                    Tools.GetPlaySeqList(P_CurrentPlayNum, P_PlayList.Count , ref P_PlaySeqList, false) ;
                    P_CurrentPlaySeq = P_CurrentPlayNum;
                }
                else {
                    P_PlaySeqList.Clear() ;
                    Tools.GetPlaySeqList(P_CurrentPlayNum, P_PlayList.Count , ref P_PlaySeqList, true) ;
                    P_CurrentPlaySeq = 0 ;
                }
                // The display is repainted after the mode is loaded, as randommode_Click and
                // repeatmode_Click do after each change.
                bitrateScreen1.RefreshBitrateScreen();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("loadShuffleState: "+ue.ToString());
            }
        }

        /// <summary>
        /// Saves the last folder and the list path and name to the config. Then it deletes the temp
        /// subfolder of playlistLocation with everything in it.
        /// </summary>
        private void close() {
            try {
                // An empty P_LastOpenDir is not written, so the folder stored by an earlier run
                // stays in the config.
                if ( P_LastOpenDir != null && P_LastOpenDir.Length != 0 ) {
                    Tools.SetConfigInfo("mp3player", "lastopendir", P_LastOpenDir);
                }

                // Path of the temp subfolder with a trailing separator: "C:\lists" gives
                // "C:\lists\temp\". When playlistLocation already ends in a backslash, the doubled
                // one is collapsed.
                string tmpCreateListDir = playlistLocation+"\\"+P_NewTempListPath+"\\";
                tmpCreateListDir = tmpCreateListDir.Replace("\\\\", "\\");
                // An empty list path stores the default list path instead, so the next init still
                // finds a path inside the playlist folder.
                if ( P_LastPlayListPath.Length > 0 ) {
                    Tools.SetConfigInfo("mp3player", "lastplaylistpath", P_LastPlayListPath.Replace("\\\\", "\\"));
                }else{
                    string defaultM3uFile2 = playlistLocation+"\\"+P_DefaultPlayListName;
                    defaultM3uFile2 = defaultM3uFile2.Replace("\\\\", "\\");
                    Tools.SetConfigInfo("mp3player", "lastplaylistpath", defaultM3uFile2);
                }
                if ( P_CurrentPlayListName != null && P_CurrentPlayListName.Length != 0 ) {
                    Tools.SetConfigInfo("mp3player", "lastplaylistname", P_CurrentPlayListName);
                }

                // Delete(true) removes the folder together with its files and subfolders; a
                // missing folder is skipped.
                System.IO.DirectoryInfo tmpCreateListDirDI = new System.IO.DirectoryInfo(tmpCreateListDir);
                if ( tmpCreateListDirDI.Exists ) {
                    tmpCreateListDirDI.Delete(true);
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("close: "+ue.ToString());
            }
        }

        /// <summary>
        /// Builds P_PlaySeqList from P_CurrentPlayNum and the track count, shuffled when
        /// P_RandomMode is 1. Callers set P_CurrentPlaySeq afterwards.
        /// </summary>
        private void initPlaySeqList() {
            try {
                if ( P_RandomMode == 0) {
                    Tools.GetPlaySeqList(P_CurrentPlayNum, P_PlayList.Count , ref P_PlaySeqList, false) ;
                }
                else {
                    Tools.GetPlaySeqList(P_CurrentPlayNum, P_PlayList.Count , ref P_PlaySeqList, true) ;
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("initPlaySeqList: "+ue.ToString());
            }
        }

        /// <summary>
        /// Builds m3u text: the "#EXTM3U" header, then one path per line, with CRLF endings.
        /// </summary>
        private string getPlayListContent() {
            // The header comes first even for an empty list, so zero rows give the text "#EXTM3U"
            // and one line break.
            string listContent = "#EXTM3U\r\n";
            try {
                string pmpath;
                foreach(MusicInfo mi in P_PlayList ) {
                    pmpath = mi.MusicPath;
                    // Each path is written as stored in MusicPath, one per line; no comment lines
                    // are added for titles or lengths.
                    listContent += pmpath+"\r\n";
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("getPlayListContent: "+ue.ToString());
            }
            return listContent;
        }

        /// <summary>
        /// Adds the folder as a "#" second line, which marks the file as a folder list: "#EXTM3U",
        /// "#d:\music", then the paths.
        /// </summary>
        private string getPlayListContent(string folderName) {
            string listContent = "#EXTM3U\r\n";
            try {
                // The folder is written as given, without checking it exists; readPlayList and
                // readPlayListHomeFolder accept the line only when the folder exists at read time.
                listContent += "#"+folderName+"\r\n";
                string pmpath;
                foreach(MusicInfo mi in P_PlayList ) {
                    pmpath = mi.MusicPath;
                    listContent += pmpath+"\r\n";
                }
            }catch{}
            return listContent;
        }

        /// <summary>
        /// Linear search; returns -1 when the number is not in the sequence.
        /// </summary>
        private int getPlaySeqByPlayNum(int num) {
            try {
                // Returns the index of the first match. A number no sequence holds, such as the -2
                // used after a reset, gives -1.
                for(int i=0; i<P_PlaySeqList.Count; i++) {
                    if((int)P_PlaySeqList[i]==num) {
                        return i;
                    }
                }
            }catch{}
            return -1;
        }

        /// <summary>
        /// "C:\lists\rock.m3u" gives "rock" and "a.b.m3u" gives "a.b"; a name without a dot is kept
        /// whole.
        /// </summary>
        private string getPlayListNameByPath(string listpath) {
            string nameStr = "";
            try {
                // LastIndexOfAny gives -1 for a bare name; adding 1 starts at 0, so the whole
                // string is kept before the extension is cut.
                nameStr = listpath.Substring(listpath.LastIndexOfAny(new char[]{'\\','/'})+1);
                if ( nameStr.IndexOf(".") >= 0 ) {
                    nameStr = nameStr.Substring(0, nameStr.LastIndexOf("."));
                }
            }catch{}
            return nameStr;
        }

        //
        //--------------------------------------------------------
        public int NumOfFile {
            // The setter overwrites the count without touching P_PlayList; the sort methods use it
            // to resync the count with P_PlayList.Count before their loops.
            get { return P_NumOfFile ; }
            set { P_NumOfFile = value ; }
        }
        public int CurrentPlayNum {
            // Setting it moves neither P_CurrentPlaySeq nor the loaded file. open_Click and the
            // other handlers set it to 0 right before PlaySelectMusic, which sets both from the
            // row.
            get { return P_CurrentPlayNum ; }
            set { P_CurrentPlayNum = value ; }
        }
        public int RandomMode {
            // Setting it here neither rebuilds P_PlaySeqList nor saves the setting, unlike
            // randommode_Click, which does both.
            get { return P_RandomMode ; }
            set { P_RandomMode = value ; }
        }
        public int RepeatMode {
            // The setter does not refresh the next and last buttons, unlike repeatmode_Click,
            // which recomputes them after each change.
            get { return P_RepeatMode ; }
            set { P_RepeatMode = value ; }
        }
        public int TimeMode {
            get { return P_TimeMode ; }
            set { P_TimeMode = value ; }
        }
        public bool AutoStop {
            get { return P_AutoStop ; }
            set { P_AutoStop = value ; }
        }
        public MusicInfo CurrentMusicInfo {
            // Read-only; it is null until PlaySelectMusic has run once.
            get { return P_CurrentMusicInfo ; }
        }

        /// <summary>
        /// Toggles P_TimeMode between 0 and 1 and repaints the time display.
        /// </summary>
        public void ChangeTimeMode() {
            try {
                if ( P_TimeMode == 0 ) {
                    P_TimeMode = 1;
                }else{
                    P_TimeMode = 0;
                }
                timeScreen1.RefreshTimeScreen();
            }catch{}
        }

        /// <summary>
        /// Returns the live list object rather than a copy, so changes made through it are changes
        /// to the panel's lists.
        /// </summary>
        public ArrayList GetAutoListInfo() {
            return P_AutoCreateList;
        }

        /// <summary>
        /// Read-only view of P_CurrentListIndex; the public field itself can still be written
        /// directly.
        /// </summary>
        public int CurrentPlayListIndex { 
            get { return P_CurrentListIndex; }
        }

        /// <summary>
        /// Ignores an object already in the list, so a cached MusicInfo is added only once.
        /// P_NumOfFile follows the count.
        /// </summary>
        public void AddFile(MusicInfo musicInfo) {
            try {
                if ( P_PlayList.Contains(musicInfo) ) {
                    return;
                }
                P_PlayList.Add(musicInfo);
                P_NumOfFile = P_PlayList.Count;
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("AddFile: "+ue.ToString());
            }
        }

        public void DelFile(int selectNum) {
            try {
                // selectNum must be a valid row. RemoveAt throws otherwise, and the catch then
                // leaves the count and sequence untouched.
                P_PlayList.RemoveAt(selectNum);
                // The count is decremented rather than reread, so it matches P_PlayList.Count only
                // if it did before the call.
                P_NumOfFile--;
                // Removing the playing track drops its slot from the sequence and shifts later
                // play numbers down. The index steps back so the next advance lands on the entry
                // that followed it. -2 marks that no track is current; GetLastPlayNum then returns
                // the entry at the index without stepping back.
                if ( selectNum == P_CurrentPlayNum ) {
                    P_PlaySeqList.RemoveAt(P_CurrentPlaySeq);
                    ArrayList tmp = new ArrayList();
                    for(int i=0; i<P_PlaySeqList.Count; i++) {
                        // Play numbers above the removed one drop by one to match the shorter
                        // P_PlayList. For example, sequence 0,1,3 left after removing 2 becomes
                        // 0,1,2.
                        if ( (int)P_PlaySeqList[i] < selectNum ) {
                            tmp.Add((int)(P_PlaySeqList[i]));
                        }else{
                            tmp.Add((int)(P_PlaySeqList[i])-1);
                        }
                    }
                    P_PlaySeqList = tmp;
                    P_CurrentPlaySeq--;
                    P_CurrentPlayNum = -2;
                }else if ( selectNum > P_CurrentPlayNum ) {
                    int seq = getPlaySeqByPlayNum(selectNum);
                    P_PlaySeqList.RemoveAt(seq);
                    ArrayList tmp = new ArrayList();
                    for(int i=0; i<P_PlaySeqList.Count; i++) {
                        if ( (int)P_PlaySeqList[i] < selectNum ) {
                            tmp.Add((int)(P_PlaySeqList[i]));
                        }else{
                            tmp.Add((int)(P_PlaySeqList[i])-1);
                        }
                    }
                    P_PlaySeqList = tmp;
                }else {
                    int seq = getPlaySeqByPlayNum(selectNum);
                    P_PlaySeqList.RemoveAt(seq);
                    ArrayList tmp = new ArrayList();
                    for(int i=0; i<P_PlaySeqList.Count; i++) {
                        if ( (int)P_PlaySeqList[i] < selectNum ) {
                            tmp.Add((int)(P_PlaySeqList[i]));
                        }else{
                            tmp.Add((int)(P_PlaySeqList[i])-1);
                        }
                    }
                    P_PlaySeqList = tmp;
                    P_CurrentPlaySeq--;
                    P_CurrentPlayNum--;
                }
                // Recomputed because the shorter list can change whether a next or previous track
                // exists.
                last.EnableBtn = HasLast();
                next.EnableBtn = HasNext();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("DelFile: "+ue.ToString());
            }
        }

        public bool IsClosed() {
            try {
                // Each state check ORs both players, since one of them is empty at any time. For
                // this check, closed means mpClosed on the legacy control while Windows Media
                // Player is neither playing nor paused, or media ended on Windows Media Player.
                if ( ( objAxMediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpClosed
                    && objAxWindowsMediaPlayer.playState != WMPPlayState.wmppsPlaying
                    && objAxWindowsMediaPlayer.playState != WMPPlayState.wmppsPaused )
                    || objAxWindowsMediaPlayer.playState == WMPPlayState.wmppsMediaEnded ) {
                    return true;
                }else{
                    return false;
                }
            }catch{return false;}
        }

        public bool IsPlaying() {
            try {
                if ( objAxMediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpPlaying ||
                    objAxWindowsMediaPlayer.playState == WMPPlayState.wmppsPlaying) {
                    return true;
                }else{
                    return false;
                }
            }catch{return false;}
        }

        public bool IsPaused() {
            try {
                if ( objAxMediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpPaused ||
                    objAxWindowsMediaPlayer.playState == WMPPlayState.wmppsPaused) {
                    return true;
                }else{
                    return false;
                }
            }catch{return false;}
        }

        public bool IsStoped() {
            try {
                // Unlike IsClosed, a stop reported by either control is enough to return true.
                if ( objAxMediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpStopped ||
                    objAxWindowsMediaPlayer.playState == WMPPlayState.wmppsStopped) {
                    return true;
                }else{
                    return false;
                }
            }catch{return false;}
        }

        /// <summary>
        /// Mirrors GetLastPlayNum. Index -1 marks a freshly reset list, where going back needs
        /// repeat. At index 0, going back needs repeat unless the current track was removed (-2);
        /// in that case entry 0 itself is returned.
        /// </summary>
        public bool HasLast() {
            try {
                if ( P_CurrentPlaySeq == -1 ) {
                    if ( P_PlaySeqList.Count > 0 ) {
                        if ( P_RepeatMode == 0 ) {
                            return false;
                        }else {
                            return true;
                        }
                    }else {
                        return false;
                    }
                }
                else if ( P_CurrentPlaySeq == 0 ) {
                    if ( P_CurrentPlayNum != -2 ) {
                        if ( P_RepeatMode == 0 ) {
                            return false;
                        }else {
                            return true;
                        }
                    }else {
                        return true;
                    }
                }else {return true;}
            }catch{return false;}
        }

        /// <summary>
        /// Index -1 marks a fresh list, so any entry counts as a next track. At the last index, a
        /// next track exists only with repeat on.
        /// </summary>
        public bool HasNext() {
            try {
                if ( P_CurrentPlaySeq == -1 ) {
                    if ( P_PlaySeqList.Count > 0 ) {
                        return true;
                    }else {
                        return false;
                    }
                }
                else if ( P_CurrentPlaySeq == P_PlayList.Count-1 ) {
                    if ( P_RepeatMode == 0 ) {
                        return false;
                    }else {
                        return true;
                    }
                }else {return true;}
            }catch{return false;}
        }

        /// <summary>
        /// True only while P_CurrentPlayNum holds -1. The reset value -2 does not count as
        /// finished.
        /// </summary>
        public bool HasFinished() {
            try {
                if ( P_CurrentPlayNum == -1 ) {
                    return true;
                }else{
                    return false;
                }
            }catch{return false;}
        }

        public void PlayNextMusic() {
            try {
                // GetNextPlayNum moves P_CurrentPlaySeq first. A -1 result is rejected by
                // PlaySelectMusic's range check, so at the end of a list without repeat nothing
                // plays.
                int num = GetNextPlayNum();
                PlaySelectMusic(num);
            }catch{}
        }

        public void PlayLastMusic() {
            try {
                // GetLastPlayNum may step P_CurrentPlaySeq back; PlaySelectMusic then sets it
                // again from the chosen row.
                int num = GetLastPlayNum();
                PlaySelectMusic(num);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("PlayLastMusic: "+ue.ToString());
            }
        }

        /// <summary>
        /// Plays the track at selectNum; numbers outside the list are ignored. Tags are re-read on
        /// every play, and the fresh MusicInfo replaces both the cache entry and the playlist slot.
        /// </summary>
        public void PlaySelectMusic(int selectNum) {
            try {
                if (  selectNum < 0 || selectNum >= P_PlayList.Count ) {
                    if ( Global.Debug > 0 ) MessageBox.Show("PlaySelectMusic: invalid selectNum: "+selectNum);
                    return;
                }
                // Saved before P_CurrentPlayNum changes; the zero-duration branch below compares
                // it with the new row to pick the skip direction.
                int lastnum = P_CurrentPlayNum;
                /*-----------------------------------------------------*/
                P_CurrentMusicInfo = (MusicInfo)(P_PlayList[selectNum]);
                // A new MusicInfo is filled from the file, so tags or a length changed since the
                // list was loaded are picked up on each play.
                MusicInfo mi2 = new MusicInfo();
                SetMusicInfo(P_CurrentMusicInfo.MusicPath, ref mi2);
                // MusicInfoSL is keyed by path, so later list loads reuse these fresh tags.
                MusicInfoSL[P_CurrentMusicInfo.MusicPath] = mi2;
                P_PlayList[selectNum] = mi2;
                P_CurrentMusicInfo = mi2;
                // Opening the track here makes the Duration test read this track.
                openMusicFile(P_CurrentMusicInfo.MusicPath);
                // Row and index are both set from the chosen row, so a jump from GetNextPlayNum
                // and a click on a list row end in the same state. A row missing from the sequence
                // gives index -1.
                P_CurrentPlayNum = selectNum;
                P_CurrentPlaySeq = getPlaySeqByPlayNum(selectNum);
                /*-----------------------------------------------------*/
                P_SearchTempList.Clear();
                // P_SearchTempList was cleared just before because the auto search below appends
                // the lists it writes to it. tmpFolder2 is the track's folder: "D:\music\a.mp3"
                // gives "D:\music".
                string pmpath = P_CurrentMusicInfo.MusicPath;
                string tmpFolder2 = System.IO.Path.GetDirectoryName(pmpath);
                bool keepExist = false;

                // An empty home is read from the open list file; it stays "" when that file has no
                // folder line, and then no track folder can match.
                if (P_CurrentPlayListHome == null || P_CurrentPlayListHome.Length < 1) {
                    P_CurrentPlayListHome = readPlayListHomeFolder(P_LastPlayListPath);
                }
                // Folders are compared regardless of case. A match means the track lives in the
                // open list's folder. That list is then rewritten keeping its entries, and
                // reloaded when files were added or went missing.
                if ( tmpFolder2.ToLower() == P_CurrentPlayListHome.ToLower() ) {
                    keepExist = true;
                }
                if ( MusicAutoSearch(tmpFolder2, keepExist) ) {
                    if ( keepExist ) {
                        // The rows are rebuilt from the rewritten file; LoadPlayList reuses the
                        // cached MusicInfo for every known path, including the one just refreshed.
                        P_PlayList.Clear();
                        LoadPlayList(P_LastPlayListPath);
                    }
                }

                // Set before the duration test so that a stop seen while skipping, or after
                // playMusic, counts as the end of a track.
                this.AutoStop = true;
                // Zero duration means the file could not be measured. Its time is shown as "0" and
                // playback moves on in the direction the user was going: backwards when the new
                // number is below the last one.
                if ( Duration == 0 ) {
                    // MusicTime is overwritten only when it already held text, and just this row
                    // of the list box is repainted.
                    if ( P_CurrentMusicInfo.MusicTime.Length > 0 ) {
                        P_CurrentMusicInfo.MusicTime = "0";
                    }
                    playListBox1.RefreshList(selectNum);
                    // Each skip calls PlaySelectMusic again through PlayNextMusic or
                    // PlayLastMusic, so P_SkipDepth caps the nesting at the list length. With
                    // three unmeasurable tracks, the fourth nested call returns at once.
                    if ( P_SkipDepth >= P_PlayList.Count ) {
                        return;
                    }
                    P_SkipDepth++;
                    if ( lastnum > P_CurrentPlayNum ) {
                        PlayLastMusic();
                    }else {
                        PlayNextMusic();
                    }
                    P_SkipDepth--;
                    return;
                }
                // Reopened so that the players hold this track when playback starts.
                openMusicFile(P_CurrentMusicInfo.MusicPath);
                this.playMusic();
                playListBox1.RefreshList();

                bitrateScreen1.RefreshBitrateScreen();

                // Playing state of the buttons: stop enabled, play hidden and pause shown in its
                // place.
                this.stop.EnableBtn = true;
                this.play.Visible = false;
                play.EnableBtn = false;
                pause.Visible = true;
                pause.EnableBtn = true;
                // Read first so Global.MP3AutoSearch holds the stored setting the first time a
                // track plays.
                getMP3AutoSearch();
                // With auto search on, each immediate subfolder of the track's folder gets its own
                // list. Only lists written under a new name are collected and appended to
                // P_AutoCreateList.
                if ( Global.MP3AutoSearch == 1)
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(System.IO.Path.GetDirectoryName(pmpath));
                    // GetDirectories lists only immediate subfolders. If listing throws, the outer
                    // catch ends the method after playback has already started.
                    System.IO.DirectoryInfo[] df = di.GetDirectories ();
                    foreach( System.IO.DirectoryInfo dft in df )
                    {
                        MusicAutoSearch(dft.FullName, false);
                    }
                    if ( P_SearchTempList.Count > 0 ) {
                        for(int i=0; i<P_SearchTempList.Count; i++){
                            PlayListInfo plif = (PlayListInfo)P_SearchTempList[i];
                            P_AutoCreateList.Add(plif);
                        }
                    }
                    // Called after the new lists are appended, as after other changes to
                    // P_AutoCreateList.
                    playListBox1.SetMediaPlayer(this);

                }

            }catch( Exception ep ){
                if ( Global.Debug > 0 ) MessageBox.Show("PlaySelectMusic: "+ep.ToString());
            }
        }
		
        /// <summary>
        /// Advances P_CurrentPlaySeq and returns the play number stored there. Returns -1 for an
        /// empty sequence, or at the end of the list when not repeating. Both repeat modes wrap
        /// from the last entry to entry 0; repeating a single track is handled by
        /// PlayToStopTimer_Tick.
        /// </summary>
        public int GetNextPlayNum() {
            try {
			
                // An empty sequence gives -1 at once, which PlayToStopTimer_Tick takes as the end
                // of the list.
                if ( this.P_PlaySeqList.Count < 1 ) {
                    return -1;
                }
        		
                if( this.P_RepeatMode == 0 ) {//not repeat
                    // The end test uses the playlist length, so the sequence is expected to hold
                    // one entry per track.
                    if( this.P_CurrentPlaySeq == this.P_PlayList.Count-1 ) {//last one
                        return -1;
                    }

                    // Ordered play of five tracks: at index 1 the index becomes 2 and the number
                    // stored there, 2, is returned.
                    this.P_CurrentPlaySeq ++ ;

                    // The clamp keeps the index inside the sequence when the sequence is shorter
                    // than the playlist.
                    if ( P_CurrentPlaySeq >= P_PlaySeqList.Count ) {
                        P_CurrentPlaySeq = P_PlaySeqList.Count - 1;
                    }

                    return (int)(P_PlaySeqList[P_CurrentPlaySeq]);

                }
                else {
                    // In both repeat modes the last index wraps: with five tracks, index 4 goes
                    // back to index 0.
                    if ( this.P_CurrentPlaySeq == this.P_PlayList.Count-1 ) {//last one

                        this.P_CurrentPlaySeq = 0 ;

                        return (int)(P_PlaySeqList[P_CurrentPlaySeq]) ;
                    }
                    else {
                        this.P_CurrentPlaySeq ++ ;

                        if ( P_CurrentPlaySeq >= P_PlaySeqList.Count ) {

                            P_CurrentPlaySeq = P_PlaySeqList.Count - 1;

                        }

                        return (int)(P_PlaySeqList[P_CurrentPlaySeq]) ;
                    }		
                }

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("GetNextPlayNum: "+ue.ToString());
                // An error also returns -1, which PlayToStopTimer_Tick treats like the end of the
                // list and so moves to another list.
                return -1 ;
            }
        }
	
        /// <summary>
        /// Steps back through the sequence and returns the play number there, or -1. When
        /// P_CurrentPlayNum is -2, the index already points before the removed track, so that entry
        /// is returned without stepping. With repeat on, stepping back from entry 0 wraps to the
        /// last entry.
        /// </summary>
        public int GetLastPlayNum() {
            try {
			
                if( this.P_PlaySeqList.Count != 0) {
                    if( this.P_RepeatMode == 0 ) {
                        if ( this.P_CurrentPlaySeq <= 0 ) {
                            if( this.P_CurrentPlayNum == -2 ) {
                                if( P_CurrentPlaySeq == 0 ) {
                                    return (int)(P_PlaySeqList[P_CurrentPlaySeq]);
                                }
                                else {
                                    return -1 ;
                                }
                            }
                            else {
                                return -1;
                            }
					
                        }
                        else {

                            if ( P_CurrentPlayNum != -2 ) {
                                // Stepping back from index 3 returns the number at index 2; in
                                // ordered play that is row 2.
                                this.P_CurrentPlaySeq -- ;
                                return (int)(P_PlaySeqList[P_CurrentPlaySeq]) ;
                            }
                            else {
                                return (int)(P_PlaySeqList[P_CurrentPlaySeq]);
                            }

                        }

                    }
                    else {//repeat all
				
                        if ( P_CurrentPlaySeq == 0 ) {
                            if ( P_CurrentPlayNum != -2 ) {
                                // The wrap target comes from the playlist length: with five
                                // tracks, stepping back from index 0 goes to index 4.
                                P_CurrentPlaySeq = P_PlayList.Count-1;
                                return (int)(P_PlaySeqList[P_CurrentPlaySeq]);
                            }
                            else {
                                return (int)(P_PlaySeqList[P_CurrentPlaySeq]);
                            }
                        }
                        else if ( P_CurrentPlaySeq == -1 && P_CurrentPlayNum == -2 ) {
                            P_CurrentPlaySeq = P_PlayList.Count-1 ;
                            return (int)(P_PlaySeqList[P_CurrentPlaySeq]);
                        }
                        else {
                            if ( P_CurrentPlayNum != -2 ) {
                                this.P_CurrentPlaySeq -- ;
                                return (int)(P_PlaySeqList[P_CurrentPlaySeq]) ;
                            }
                            else {
                                return (int)(P_PlaySeqList[P_CurrentPlaySeq]);
                            }
                        }

                    }
                }
                else {

                    return -1;

                }

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("GetLastPlayNum: "+ue.ToString());
                return -1;
            }
        }
        
        private bool IsFileInPlaylist(string filename) {
            try {
                // Paths compare without regard to case; an empty list gives false.
                for(int i=0; i<P_PlayList.Count; i++) {
                    MusicInfo tmi = (MusicInfo)P_PlayList[i];
                    if ( filename.ToLower() == tmi.MusicPath.ToLower() ) {
                        return true;
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("IsFileInPlaylist: "+ue.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends the entries of an m3u file to P_PlayList. A "#" line naming an existing folder
        /// sets P_CurrentPlayListHome. For a folder list only files that still exist are added;
        /// with no pli, or for a plain list, every entry is added.
        /// </summary>
        public void readPlayList(string playListPath, PlayListInfo pli) {
            try {
                if ( !System.IO.File.Exists(playListPath) ) {
                    return;
                }
                // Encoding.Default reads the list in the system's ANSI code page, so paths with
                // other characters must be stored in that encoding.
                System.IO.StreamReader sr = new System.IO.StreamReader(playListPath, System.Text.Encoding.Default);
                string line="";
                // Blank lines are skipped, and lines starting with "#" carry data rather than
                // tracks.
                while((line=sr.ReadLine())!=null){
                    if ( line.Length == 0 ) {
                        continue;
                    }
                    if ( line[0] == '#' ) {
                        // The line is trimmed before the "#" is cut, so "#D:\music  " gives
                        // "D:\music". A later folder line replaces an earlier one.
                        string otherInfo = line.Trim().Substring(1);
                        if ( System.IO.Directory.Exists(otherInfo) ) {
                            P_CurrentPlayListHome = otherInfo;
                        }
                    }else if ( pli == null ||
                        (pli.IsFolderList && System.IO.File.Exists(line)) || !pli.IsFolderList ) {
                        MusicInfo mi;
                        // MusicInfoSL caches tags by path so each file is read once; the cached
                        // object is reused.
                        if ( MusicInfoSL.Contains(line) ) {
                            mi = (MusicInfo)(MusicInfoSL[line]);
                        }else{
                            mi = new MusicInfo();
                            SetMusicInfo(line, ref mi);
                            MusicInfoSL.Add(line, mi);
                        }
                        AddFile(mi) ;
                    }
                }
                sr.Close();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("readPlayList: "+ue.ToString());
            }
        }

        /// <summary>
        /// Switches to list selectNum in P_AutoCreateList. State is reset to the fresh-list values
        /// (index -1, track -2) before reading. When the list has entries, track 0 becomes current
        /// but is not played.
        /// </summary>
        public void OpenSelectPlayList(int selectNum) {
            try {
                // An index at or past the end does nothing; a negative index throws when read and
                // the outer catch ends the call.
                if ( selectNum < P_AutoCreateList.Count ) {
                    PlayListInfo pli = (PlayListInfo)(P_AutoCreateList[selectNum]);
                    string tmpName = pli.PlayListName;
                    string tmpPath = pli.PlayListPath;
                    P_CurrentListIndex = selectNum;
                    // The home folder is read before the reset so PlaySelectMusic later compares
                    // track folders with the new list's folder.
                    P_CurrentPlayListHome = readPlayListHomeFolder(pli.PlayListPath);
                    try {
                        P_PlayList.Clear();
                        P_PlaySeqList.Clear();
                        P_NumOfFile = 0;
                        P_CurrentPlaySeq = -1;
                        P_CurrentPlayNum = -2;
                        // From here the new list's file is the one UpdatePlayList and the sort
                        // handlers write to.
                        P_LastPlayListPath = "";

                        P_LastPlayListPath = tmpPath;
                        P_CurrentPlayListName = tmpName;
                    }catch(Exception ue){
                        if ( Global.Debug > 0 && Global.Debug > 0) MessageBox.Show("OpenSelectPlayList: "+ue.ToString());
                    }
                    readPlayList(tmpPath, pli);
                    try {
                        getMP3AutoSearch();
                        // A folder list also takes in every music file now in its folder, and is
                        // saved when the folder has any.
                        if ( Global.MP3AutoSearch == 1 ) {
                            IntelligentLoadPlayList(pli);
                        }
                        P_NumOfFile = P_PlayList.Count;
                        playListBox1.SetMediaPlayer(this);
                    }catch(Exception ue){
                        if ( Global.Debug > 0 && Global.Debug > 0) MessageBox.Show("OpenSelectPlayList3: "+ue.ToString());
                    }

                    // Row 0 becomes current and the sequence is built around it; in shuffled mode
                    // getPlaySeqByPlayNum finds wherever 0 sits.
                    if( P_PlayList.Count > 0 ) {
                        P_CurrentPlayNum = 0;
                        initPlaySeqList();
                        P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
                    }

                    if( P_PlayList.Count > 0 ){
                        // The previous track may still be playing, so the button shown follows the
                        // player state.
                        if ( this.IsClosed() || this.IsStoped() ) {
                            play.Visible = true;
                            play.EnableBtn = true;
                            pause.Visible = false;
                            pause.EnableBtn = false;
                        }else{
                            play.Visible = false;
                            play.EnableBtn = false;
                            pause.Visible = true;
                            pause.EnableBtn = true;
                        }
                        ring.Visible = true;
                        ring.EnableBtn = true;
                        list.Visible = true;
                        list.EnableBtn = true;
                    }
                    last.EnableBtn = HasLast();
                    next.EnableBtn = HasNext();
                }

            }catch(Exception ue){
                if ( Global.Debug > 0 && Global.Debug > 0) MessageBox.Show("OpenSelectPlayList4: "+ue.ToString());
            }
        }

        /// <summary>
        /// Deletes the list file from disk and drops the entry from P_AutoCreateList. If it was the
        /// open list, the list at index 0 is loaded instead, so at least one entry must remain.
        /// </summary>
        public void DelSelectPlayList(int selectNum) {
            try {
                if ( P_AutoCreateList.Count > 0 && selectNum < P_AutoCreateList.Count ) {

                    PlayListInfo pli = (PlayListInfo)(P_AutoCreateList[selectNum]);
                    // The file is deleted before the entry is removed; if deleting throws, the
                    // empty catch leaves both the file and the entry in place.
                    if ( System.IO.File.Exists(pli.PlayListPath) ) {
                        System.IO.File.Delete(pli.PlayListPath);
                    }
                    P_AutoCreateList.RemoveAt(selectNum);
                    // The open list is recognised by its path alone, here and in the reset below.
                    if ( pli.PlayListPath == P_LastPlayListPath ) {
                        P_CurrentListIndex = 0;
                    }else if ( selectNum < P_CurrentListIndex ) {
                        P_CurrentListIndex--;
                    }
                    if ( pli.PlayListPath == P_LastPlayListPath ) {
                        playListBox1.UpdateFile() ;
                        P_PlayList.Clear();
                        P_PlaySeqList.Clear();
                        P_NumOfFile = 0;
                        P_CurrentPlaySeq = -1;
                        P_CurrentPlayNum = -2;
                        P_LastPlayListPath = "";
                        P_CurrentPlayListName = "";
                        // Entry 0 must remain after the removal; with none left the cast throws
                        // and the empty catch leaves no rows and no list path.
                        PlayListInfo pli2 = (PlayListInfo)(P_AutoCreateList[0]);
				
                        LoadPlayList(pli2);
                        P_CurrentPlayListName = pli2.PlayListName;
                        P_LastPlayListPath = pli2.PlayListPath;
				
                        if( P_PlayList.Count > 0 ) {
                            P_CurrentPlayNum = 0;
                            P_NumOfFile = P_PlayList.Count;
                        }

                        initPlaySeqList();

                        if ( P_PlaySeqList.Count > 0 ) {
                            P_CurrentPlaySeq = 0;
                        }
                        // The buttons switch to the stopped look only when a player reports
                        // stopped; otherwise the old track keeps playing with its buttons
                        // unchanged.
                        if( IsStoped() ) {
                            play.Visible = true;
                            if ( P_PlayList.Count > 0 ) {
                                play.EnableBtn = true;
                            }else{
                                play.EnableBtn = false;
                            }
                            pause.Visible = false;
                            pause.EnableBtn = false;
                            stop.Visible = true;
                            stop.EnableBtn = false;
                        }
                        next.Visible = true;
                        last.Visible = true;
                        ring.Visible = true;
                        list.Visible = true;
                        if( P_PlayList.Count > 0 ) {
                            if ( HasNext() ) {
                                next.EnableBtn = true;
                            }else{
                                next.EnableBtn = false;
                            }
                            if ( HasLast() ) {
                                last.EnableBtn = true;
                            }else{
                                last.EnableBtn = false;
                            }
                            ring.EnableBtn = true;
                        }else{
                            next.EnableBtn = false;
                            last.EnableBtn = false;
                            ring.EnableBtn = false;
                        }
                    }
                }
            }catch{}
        }

        /// <summary>
        /// scrollbarValue runs from 0 (loudest) to 20 (mute); values above 20 are ignored. The
        /// legacy control gets 100 units per step below 0: step 10 gives -1000, step 1 gives -1900,
        /// and mute gives -10000. Windows Media Player gets 5 per step, from 0 to 100.
        /// </summary>
        public void setVolumeFromScrollBar(int scrollbarValue) {
            if ( scrollbarValue > 20 ) {
                return;
            }
            try {
                int newValue = 20 - scrollbarValue;
                if( newValue == 0 ) {
                    objAxMediaPlayer.Volume = -10000;
                    objAxWindowsMediaPlayer.settings.volume = 0;
                }else{
                    objAxMediaPlayer.Volume = newValue*100 - 2000;
                    objAxWindowsMediaPlayer.settings.volume = newValue*5;
                }
            }catch{}
        }

        public void openMusicFile(string filepath) {
            try {

                // An empty path returns before anything is cleared, so the previous file stays
                // loaded.
                if ( filepath.Length < 1 ) {
                    return;
                }
                // Both players are emptied first so that only the one matching the new file type
                // holds media. IsPlaying and the other state checks look at both players.
                objAxWindowsMediaPlayerDuration = 0;
                objAxMediaPlayer.FileName = string.Empty;
                objAxWindowsMediaPlayer.URL = string.Empty;
                objAxWindowsMediaPlayer.newMedia(string.Empty);

                // GetExtension keeps the dot and is taken from the lowered path, so "A.MP3" gives
                // ".mp3"; ".midi" also maps to mid.
                string ft = System.IO.Path.GetExtension(filepath.ToLower());
                if ( ft == ".mp3" ) {
                    filetype = FileType.mp3;
                }else if ( ft == ".wav" ) {
                    filetype = FileType.wav;
                }else if ( ft == ".mid" || ft == ".midi" ) {
                    filetype = FileType.mid;
                }else if ( ft == ".wma" ) {
                    filetype = FileType.wma;
                }


		
                // wav and mid go to the legacy Media Player control, mp3 and wma to Windows Media
                // Player. AutoStart is off so that loading never starts playback.
                if( filetype == FileType.wav || filetype == FileType.mid ) {
                    objAxMediaPlayer.AutoStart = false;
                    objAxMediaPlayer.FileName = filepath;
                    int volume = 7;
                    string tmpVolume;
                    try {
                        // The stored volume is read on every load, so a volume set through
                        // setVolume lasts only until the next file is opened.
                        tmpVolume = Global.ini.IniReadValue("mp3player", "volume");
                        if ( tmpVolume.Length > 0 ) {
                            volume = int.Parse(tmpVolume);
                        }
                    }catch(Exception ue){
                        if ( Global.Debug > 0 ) MessageBox.Show("openMusicFile: "+ue.ToString());
                    }
                    // Maps a stored volume of 0..14 onto the 0..20 scroll scale using integer
                    // division. 7 gives 10, which sets -1000 and 50; 14 gives 0, the loudest; 0
                    // gives 20, mute. The value stays 7 when nothing is stored or it does not
                    // parse.
                    int tmpvalue = 20 - volume*20/14;
                    this.setVolumeFromScrollBar(tmpvalue);
                }else if ( filetype == FileType.mp3 || filetype == FileType.wma ) {
                    objAxWindowsMediaPlayer.settings.autoStart = false;
                    objAxWindowsMediaPlayer.URL = filepath;
                    // The mp3 or wma length is read here from a media object and cached. Duration
                    // returns this cached value instead of asking the control.
                    objAxWindowsMediaPlayerDuration = objAxWindowsMediaPlayer.newMedia(filepath).duration;
                    int volume = 7;
                    string tmpVolume;
                    try {
                        tmpVolume = Global.ini.IniReadValue("mp3player", "volume");
                        if ( tmpVolume.Length > 0 ) {
                            volume = int.Parse(tmpVolume);
                        }
                    }catch(Exception ue){
                        if ( Global.Debug > 2 ) MessageBox.Show("openMusicFile2: "+ue.ToString());
                    }
                    // Same volume mapping as for wav and mid.
                    int tmpvalue = 20 - volume*20/14;
                    this.setVolumeFromScrollBar(tmpvalue);
                }else{
                    objAxMediaPlayer.AutoStart = false;
                    objAxMediaPlayer.FileName = string.Empty;
                    objAxWindowsMediaPlayer.settings.autoStart = false;
                    objAxWindowsMediaPlayer.URL = string.Empty;
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("openMusicFile3: "+ue.ToString());
            }
        }
        public void OpenWmaFile(string filepath) {
            try {
                // AutoStart is cleared first so loading never starts playback; SetMusicInfo calls
                // this again with "" once the codec details are read.
                wmaMediaPlayer.AutoStart = false;
                wmaMediaPlayer.FileName = filepath;
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("OpenWmaFile: "+ue.ToString());
            }
        }
        //
        //--------------------------------------------------------

        public string MusicFile {
            // Reads the file from the control that serves the current type; empty for an unknown
            // type or on error.
            get{
                try {
                    if ( filetype == FileType.wav || filetype == FileType.mid ) {
                        return objAxMediaPlayer.FileName;
                    }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                        return objAxWindowsMediaPlayer.URL;
                    }else{
                        return string.Empty;
                    }
                }catch{return string.Empty;}
            }
        }

		
        /// <summary>
        /// Position in seconds from whichever control holds the media; 0 for an unknown type or on
        /// error.
        /// </summary>
        public double CurrentPosition {
            get{
                try {
                    if ( filetype == FileType.wav || filetype == FileType.mid ) {
                        return objAxMediaPlayer.CurrentPosition;
                    }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                        return objAxWindowsMediaPlayer.Ctlcontrols.currentPosition;
                    }else{
                        return 0;
                    }
                }catch{return 0;}
            }
        }

        /// <summary>
        /// wav and mid read the legacy control's Duration directly. PlaySelectMusic skips any track
        /// for which this returns 0, including after an error.
        /// </summary>
        public double Duration {
            get {
                try {
                    if ( filetype == FileType.wav || filetype == FileType.mid ) {
                        return objAxMediaPlayer.Duration;
                    }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                        return objAxWindowsMediaPlayerDuration;
                    }else{
                        return 0;
                    }
                }catch{return 0;}
            }
        }
		
        /// <summary>
        /// Returns the raw units of the active control, so the range differs by type; setVolume
        /// expects the same units.
        /// </summary>
        public int Volume {
            get {
                try {
                    if ( filetype == FileType.wav || filetype == FileType.mid ) {
                        return objAxMediaPlayer.Volume;
                    }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                        return objAxWindowsMediaPlayer.settings.volume;
                    }else{
                        return 0;
                    }
                }catch{return 0;}
            }
        }
		
        /// <summary>
        /// Also starts timer1, which drives the scrolling title and the end-of-playback check.
        /// </summary>
        public void playMusic() {
            try {
                // Only the control matching filetype is started, so openMusicFile must have loaded
                // the wanted file first.
                if( filetype == FileType.wav || filetype == FileType.mid ) {
                    objAxMediaPlayer.Play();
                    timer1.Start();
                }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                    objAxWindowsMediaPlayer.Ctlcontrols.play();
                    timer1.Start();
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("playMusic: "+ue.ToString());
            }
        }
		
        public void pauseMusic() {
            try {
                // timer1 keeps running while paused, so the time display and slider go on
                // refreshing.
                if( filetype == FileType.wav || filetype == FileType.mid ) {
                    objAxMediaPlayer.Pause();
                }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                    objAxWindowsMediaPlayer.Ctlcontrols.pause();
                }
            }catch{}
        }
		
        public void stopMusic() {
            try {
                // timer1 stops with the player, so the title and time stop updating until
                // playMusic runs again.
                if( filetype == FileType.wav || filetype == FileType.mid ) {
                    objAxMediaPlayer.Stop();
                    timer1.Stop();
                }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                    objAxWindowsMediaPlayer.Ctlcontrols.stop();
                    timer1.Stop();
                }
            }catch{}
        }
		
        /// <summary>
        /// Stops the MIDI file and lets go of it, so that it can be changed or deleted.
        /// </summary>
        public void releaseMidi() {
            try {
                if( filetype == FileType.mid ) {
                    stopMusic();
                    objAxMediaPlayer.FileName = string.Empty;
                }
            }catch{}
        }
		
        /// <summary>
        /// The position is in seconds for both controls; the stop paths pass 0 to rewind before
        /// stopping.
        /// </summary>
        public void setPosition(double position) {
            try {
                if( filetype == FileType.wav || filetype == FileType.mid ) {
                    objAxMediaPlayer.CurrentPosition = position;
                }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                    objAxWindowsMediaPlayer.Ctlcontrols.currentPosition = position;
                }
            }catch{}
        }
		
        public void setVolume(int volume) {
            try {
                // No conversion is made, so the value must already be in the active control's
                // units, such as a value read from Volume.
                if( filetype == FileType.wav || filetype == FileType.mid ) {
                    objAxMediaPlayer.Volume = volume;
                }else if ( filetype == FileType.mp3 || filetype == FileType.wma ){
                    objAxWindowsMediaPlayer.settings.volume = volume;
                }
            }catch{}
        }

        //
        //--------------------------------------------------------
        private void objAxMediaPlayer_PlayStateChange(object sender, AxMediaPlayer._MediaPlayerEvents_PlayStateChangeEvent e) {
            try {
                if ( Global.Debug > 2 )  {
                    System.Diagnostics.Trace.WriteLine("Play state changed!! now play state is : "+objAxMediaPlayer.PlayState);
                }
			
                // Next and last are recomputed on every state change of this control, since
                // repeat, shuffle or the list may have changed meanwhile.
                if( this.HasNext() ) {
                    this.next.EnableBtn  =true;
                }
                else {
                    this.next.EnableBtn = false;
                }
                if ( this.HasLast() ) {
                    this.last.EnableBtn  = true;
                }else {
                    this.last.EnableBtn  = false;
                }
                // A stop seen while AutoStop is set is the end of a track. Manual stops clear
                // AutoStop first so they do not trigger an advance. The advance runs from
                // PlayToStopTimer rather than inside this control event.
                if( this.objAxMediaPlayer.PlayState == MediaPlayer.MPPlayStateConstants.mpStopped 
                    && AutoStop) {

                    PlayToStopTimer.Start() ;

                }
            }catch{}
        }

        /// <summary>
        /// Handles a natural end of track. The timer is stopped first so it fires once per start.
        /// </summary>
        private void PlayToStopTimer_Tick(object sender, System.EventArgs e) {
            try {
                PlayToStopTimer.Stop() ;

                int num = 0;
                // Repeat-one replays the same number; modes 0 and 2 take the next number from the
                // sequence.
                if( P_RepeatMode == 1 ) {
                    num = P_CurrentPlayNum;
                }
                else {
                    num = GetNextPlayNum() ;
                }
                // -1 means the list is exhausted, so playback moves to another list and starts its
                // first track. Shuffle picks a random list other than the current one when more
                // than one exists. Otherwise lists are visited in order, wrapping to 0.
                if( num != -1 ) {
                    this.PlaySelectMusic(num) ;
                }
                else {
				
                    if( P_RandomMode == 1 ) {

                        // A new clock-seeded Random is made each time. The loop retries until the
                        // index differs from the current one, and with a single list it accepts
                        // index 0 at once.
                        Random rd = new Random() ;
                        int index ;
                        do {
                            index = rd.Next(P_AutoCreateList.Count);
						
                        }while ( index == P_CurrentListIndex && P_AutoCreateList.Count > 1 );
					
                        P_CurrentListIndex = index ;
                    }
                    else {
                        // Ordered lists: with three lists and the current at index 2, the index
                        // wraps to 0.
                        P_CurrentListIndex ++ ;
                        if( P_CurrentListIndex >= P_AutoCreateList.Count ) {
                            P_CurrentListIndex = 0 ;
                        }
                    }
				
                    // OpenSelectPlayList resets the state and makes row 0 current without playing
                    // it; the next call starts it.
                    this.OpenSelectPlayList(P_CurrentListIndex);
                    // If the new list is empty, PlaySelectMusic rejects 0 and playback stays
                    // stopped.
                    this.PlaySelectMusic(0);
                }

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("PlayToStopTimer_Tick: "+ue.ToString());
            }
        }
		
        private void SortByTime()//--------------------------------------------
        {
            ArrayList dattmp = new ArrayList() ;
            ArrayList oldtmp = new ArrayList();
            try {
                for(int i=0; i<this.P_PlayList.Count; i++) {
                    MusicInfo mi = (MusicInfo)this.P_PlayList[i];
                    string time = "";

                    // Left-pads the time to eight characters shaped like 00:00:00 so times compare
                    // position by position. For example, "3:45" becomes "00:03:45". Times of eight
                    // or more characters are used as they are.
                    switch(mi.MusicTime.Length) {
                        case 1:
                            time = "00:00:0";
                            break;
                        case 2:
                            time = "00:00:";
                            break;
                        case 3:
                            time = "00:00";
                            break;
                        case 4:
                            time = "00:0";
                            break;
                        case 5:
                            time = "00:";
                            break;
                        case 6:
                            time = "00";
                            break;
                        case 7:
                            time = "0";
                            break;
                        default:
                            time = "";
                            break;
                    }

                    // A time "3:45", artist "A" and title "T" give the key "00:03:45AT".
                    time += mi.MusicTime;
                    // Artist and title follow the time so that equal times order by them.
                    time += mi.MusicArtist;
                    time += mi.MusicTitle;
                    dattmp.Add(time);
                    oldtmp.Add(time);
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SortByTime: "+ue.ToString());
            }
            try {

                // ArrayList.Sort uses the default comparer, which compares strings by the current
                // culture.
                dattmp.Sort();
			
                // Maps each sorted position back to an original row. yeah records each claimed row
                // as "*j*", so equal keys take distinct rows in turn. The asterisks stop "*1*"
                // from matching inside "*11*". Example: keys b,a,b sort to a,b,b and give
                // arrintold 1,0,2.
                string yeah="";
                int intct = this.P_PlayList.Count;
                int[] arrintold = new int[intct];
                for(int i=0; i<this.P_PlayList.Count; i++) {
                    for(int j=0; j<this.P_PlayList.Count; j++) {
                        string shit =j+"";
                        shit +="*";
                        shit ="*"+shit;
                        if( (string)dattmp[i] == (string)oldtmp[j] && yeah.IndexOf(shit) == -1 ) {
                            arrintold[i] = j;
                            yeah +=shit;
                            break;
                        }
                    }
                }

                // The copy is taken before Clear because arrintold indexes the old order.
                ArrayList oldPlayList = new ArrayList(P_PlayList);

                this.P_PlayList.Clear();
                for(int i=0; i<intct; i++) {
                    MusicInfo oi = (MusicInfo)oldPlayList[arrintold[i]];
                    this.P_PlayList.Add(oi);
                }
                // Moves the current track number to its new row so the rebuilt sequence stays
                // anchored to it. A value of -2 matches no row and stays -2.
                for ( int i=0; i<intct; i++ ) {
                    if ( arrintold[i] == P_CurrentPlayNum ) {
                        P_CurrentPlayNum = i;
                        break;
                    }
                }
                // The sequence is rebuilt for the new order and the index found again from the
                // moved track; a track number of -2 gives index -1.
                initPlaySeqList();
                P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SortByTime2: "+ue.ToString());
            }
        }

        private void SortByFilename()//--------------------------------------------
        {
            try {
                ArrayList dattmp = new ArrayList();
                ArrayList oldtmp = new ArrayList();
                // NumOfFile is resynced first because the loops below use it as the row count.
                this.NumOfFile = this.P_PlayList.Count;
                for(int i=0; i<NumOfFile; i++) {
                    MusicInfo mi = (MusicInfo)this.P_PlayList[i];
                    // Keys are file names without extension, so "b.mp3" and "b.wma" compare equal
                    // and keep their original relative order.
                    dattmp.Add(mi.MusicFileName);
                    oldtmp.Add(mi.MusicFileName);
                }
                dattmp.Sort();
			
                // Same mapping as in SortByTime: each equal key takes the next unclaimed original
                // row.
                string yeah="";
                int[] arrintold = new int[NumOfFile];
                for(int i=0; i<NumOfFile; i++) {
                    for(int j=0; j<NumOfFile; j++) {
                        string shit =j+"";
                        shit +="*";
                        shit ="*"+shit;
                        if( (string)dattmp[i] == (string)oldtmp[j] && yeah.IndexOf(shit) == -1 ) {
                            arrintold[i] = j;
                            yeah +=shit;
                            break;
                        }
                    }
                }

                ArrayList oldPlayList = new ArrayList(P_PlayList);

                this.P_PlayList.Clear();
                for(int i=0; i<NumOfFile; i++) {
                    MusicInfo oi = (MusicInfo)oldPlayList[arrintold[i]];
                    this.P_PlayList.Add(oi);
                }
                for ( int i=0; i<NumOfFile; i++ ) {
                    if ( arrintold[i] == P_CurrentPlayNum ) {
                        P_CurrentPlayNum = i;
                        break;
                    }
                }
                // As in SortByTime, the sequence and index are rebuilt around the current track's
                // new row.
                initPlaySeqList();
                P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SortByFilename: "+ue.ToString());
            }
        }
        private void SortByArtist()//--------------------------------------------
        {
            try {
                ArrayList dattmp = new ArrayList();
                ArrayList oldtmp = new ArrayList();
                this.NumOfFile = this.P_PlayList.Count;
                for(int i=0; i<NumOfFile; i++) {
                    MusicInfo mi = (MusicInfo)this.P_PlayList[i];
                    // With artist "" and title "X" the key is "(" plus Global.Text_Unknown plus
                    // ")X"; a row with neither uses its file name.
                    if ( mi.MusicArtist.Length == 0 ) {
                        if ( mi.MusicTitle.Length != 0 ) {
                            dattmp.Add("("+Global.Text_Unknown+")"+mi.MusicTitle);
                            oldtmp.Add("("+Global.Text_Unknown+")"+mi.MusicTitle);
                        }else{
                            dattmp.Add(mi.MusicFileName);
                            oldtmp.Add(mi.MusicFileName);
                        }
                    }else{
                        // Artist comes first and title second, so one artist's songs group
                        // together and sort by title inside the group.
                        dattmp.Add(mi.MusicArtist+mi.MusicTitle);
                        oldtmp.Add(mi.MusicArtist+mi.MusicTitle);
                    }
                }
                dattmp.Sort();
			
                // Same mapping as in SortByTime: each equal key takes the next unclaimed original
                // row.
                string yeah="";
                int[] arrintold = new int[NumOfFile];
                for(int i=0; i<NumOfFile; i++) {
                    for(int j=0; j<NumOfFile; j++) {
                        string shit =j+"";
                        shit +="*";
                        shit ="*"+shit;
                        if( (string)dattmp[i] == (string)oldtmp[j] && yeah.IndexOf(shit) == -1 ) {
                            arrintold[i] = j;
                            yeah +=shit;
                            break;
                        }
                    }
                }

                ArrayList oldPlayList = new ArrayList(P_PlayList);

                this.P_PlayList.Clear();
                for(int i=0; i<NumOfFile; i++) {
                    MusicInfo oi = (MusicInfo)oldPlayList[arrintold[i]];
                    this.P_PlayList.Add(oi);
                }
                for ( int i=0; i<NumOfFile; i++ ) {
                    if ( arrintold[i] == P_CurrentPlayNum ) {
                        P_CurrentPlayNum = i;
                        break;
                    }
                }
                initPlaySeqList();
                P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SortByArtist: "+ue.ToString());
            }
        }
        private void SortByTitle()//--------------------------------------------
        {
            try {
                ArrayList dattmp = new ArrayList();
                ArrayList oldtmp = new ArrayList();
                this.NumOfFile = this.P_PlayList.Count;
                for(int i=0; i<NumOfFile; i++) {
                    MusicInfo mi = (MusicInfo)this.P_PlayList[i];
                    // Mirror of SortByArtist with title first: rows without a title use the
                    // unknown text and the artist, rows with neither use the file name.
                    if ( mi.MusicTitle.Length == 0 ) {
                        if ( mi.MusicArtist.Length != 0 ) {
                            dattmp.Add("("+Global.Text_Unknown+")"+mi.MusicArtist);
                            oldtmp.Add("("+Global.Text_Unknown+")"+mi.MusicArtist);
                        }else{
                            dattmp.Add(mi.MusicFileName);
                            oldtmp.Add(mi.MusicFileName);
                        }
                    }else{
                        dattmp.Add(mi.MusicTitle+mi.MusicArtist);
                        oldtmp.Add(mi.MusicTitle+mi.MusicArtist);
                    }
                }
                dattmp.Sort();
			
                // Same mapping as in SortByTime: each equal key takes the next unclaimed original
                // row.
                string yeah="";
                int[] arrintold = new int[NumOfFile];
                for(int i=0; i<NumOfFile; i++) {
                    for(int j=0; j<NumOfFile; j++) {
                        string shit =j+"";
                        shit +="*";
                        shit ="*"+shit;
                        if( (string)dattmp[i] == (string)oldtmp[j] && yeah.IndexOf(shit) == -1 ) {
                            arrintold[i] = j;
                            yeah +=shit;
                            break;
                        }
                    }
                }

                ArrayList oldPlayList = new ArrayList(P_PlayList);

                this.P_PlayList.Clear();
                for(int i=0; i<NumOfFile; i++) {
                    MusicInfo oi = (MusicInfo)oldPlayList[arrintold[i]];
                    this.P_PlayList.Add(oi);
                }
                for ( int i=0; i<NumOfFile; i++ ) {
                    if ( arrintold[i] == P_CurrentPlayNum ) {
                        P_CurrentPlayNum = i;
                        break;
                    }
                }
                // The sequence and index follow the current track to its new row, as in the other
                // sorts.
                initPlaySeqList();
                P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SortByTitle: "+ue.ToString());
            }
        }

        //
        //--------------------------------------------------
        //-------------------------------------------------
        private void open_Click(object sender, System.EventArgs e)
        {
            // Picked files are placed ahead of the previous playlist, which is appended after
            // them: with A,B open and C picked, the list becomes C,A,B. The result is saved to the
            // open list file and the first entry is played.
            try {
                openFileDialog1.Filter = Global.Text_Filter_All_AllMusic;
                // FileName is cleared so the dialog does not preselect the previous pick.
                openFileDialog1.FileName = "";
                openFileDialog1.Title = Global.Title_OpenMusicFile;
                openFileDialog1.Multiselect = true;
                if ( P_LastOpenDir != null && P_LastOpenDir.Length != 0 ) {
                    System.IO.DirectoryInfo lastOpenDirDI = new System.IO.DirectoryInfo(P_LastOpenDir);
                    // A remembered folder that no longer exists is ignored and the dialog uses its
                    // own default start folder.
                    if ( lastOpenDirDI.Exists ) {
                        openFileDialog1.InitialDirectory = P_LastOpenDir;
                    }
                }
                if( openFileDialog1.ShowDialog() == DialogResult.OK) {

                    string[] tmp = openFileDialog1.FileNames;
                    if ( tmp != null && tmp.Length > 0 ) {
                        // Remembered as the start folder for the next dialog, and saved on close.
                        string nnn = tmp[0];
                        // Cuts at the last separator: "D:\music\a.mp3" gives "D:\music".
                        nnn = nnn.Substring(0, nnn.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                        P_LastOpenDir = nnn;
                    }
			
                    try {
                        // The copy keeps the old rows, since Clear just below empties the list
                        // they came from.
                        System.Collections.ArrayList arlist = new ArrayList(P_PlayList);
                        playListBox1.UpdateFile();
                        P_PlayList.Clear();
                        // The sequence is emptied here and rebuilt by initPlaySeqList once the new
                        // rows are in.
                        P_PlaySeqList.Clear();
                        P_NumOfFile = 0;
                        // m3u files contribute their entries; other files are accepted only with
                        // these extensions. Fresh tags replace any cached entry for the same path.
                        foreach( string aAFile in tmp) {
                            string fileExt = System.IO.Path.GetExtension(aAFile).ToLower();
                            if ( fileExt == ".m3u" ) {
                                readPlayList(aAFile, null);
                            }else if ( fileExt == ".mp3" 
                                || fileExt == ".wav" 
                                || fileExt == ".mid" 
                                || fileExt == ".wma" ) {
                                MusicInfo mi = new MusicInfo();
                                SetMusicInfo(aAFile, ref mi);
                                AddFile(mi) ;
                                if ( MusicInfoSL.Contains(aAFile) ) {
                                    MusicInfoSL[aAFile] = mi;
                                }else{
                                    MusicInfoSL.Add(aAFile, mi);
                                }
                            }
                        }
                        P_NumOfFile = P_PlayList.Count;
                        foreach ( MusicInfo mii in arlist ) {
                            P_NumOfFile ++;
                            P_PlayList.Add(mii);
                        }

                        playListBox1.SetMediaPlayer(this);
                        // The combined rows are written into the open list file, which keeps its
                        // folder line when it is a folder list.
                        UpdatePlayList();
                    }catch(Exception ue){
                        if ( Global.Debug > 0 ) MessageBox.Show("open_Click: "+ue.ToString());
                    }

                    // PlaySelectMusic below finds row 0 in this sequence to set the index.
                    initPlaySeqList();

                    if( P_PlayList.Count > 0 ) {
                        this.CurrentPlayNum = 0;	
                        PlaySelectMusic(CurrentPlayNum);
                        // The button choice follows the player state after PlaySelectMusic, which
                        // may have skipped an unmeasurable track or failed to start.
                        if ( this.IsClosed() || this.IsStoped() ) {
                            play.Visible = true;
                            play.EnableBtn = true;
                            pause.Visible = false;
                            pause.EnableBtn = false;
                        }else{
                            play.Visible = false;
                            play.EnableBtn = false;
                            pause.Visible = true;
                            pause.EnableBtn = true;
                        }
                        ring.Visible = true;
                        ring.EnableBtn = true;
                        list.Visible = true;
                        list.EnableBtn = true;
                    }
                    if ( HasLast() ) {
                        last.EnableBtn = true;
                    }else{
                        last.EnableBtn = false;
                    }
                    if ( HasNext() ) {
                        next.EnableBtn = true;
                    }else{
                        next.EnableBtn = false;
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("open_Click2: "+ue.ToString());
            }
        }

        /// <summary>
        /// Cycles the mode 0, 1, 2, 0 and recomputes whether next and last can be pressed.
        /// </summary>
        private void repeatmode_Click(object sender, System.EventArgs e)
        {
            try {
                if ( P_RepeatMode == 0 ) {
                    P_RepeatMode = 1;
                }else if ( P_RepeatMode  == 1 ) {
                    P_RepeatMode = 2;
                }else if ( P_RepeatMode == 2 ) {
                    P_RepeatMode = 0;
                }
                // bitrateScreen1 is repainted after each mode change, as after each shuffle
                // change.
                bitrateScreen1.RefreshBitrateScreen();

                if ( HasLast() ) {
                    last.EnableBtn =true;
                }else{
                    last.EnableBtn =false;
                }
                if ( HasNext() ) {
                    next.EnableBtn =true;
                }else{
                    next.EnableBtn =false;
                }

            }catch{}
        }

        /// <summary>
        /// Toggles shuffle from the stored setting rather than from P_RandomMode, saves the new
        /// value, and rebuilds the sequence. Ordered play keeps the index equal to the play number;
        /// shuffled play restarts at index 0.
        /// </summary>
        private void randommode_Click(object sender, System.EventArgs e)
        {
            try {
                string shuffleState = Tools.GetConfigInfo("mp3player", "Shuffle");
                if ( shuffleState == "1" ) {
                    P_RandomMode = 0;
                    Tools.SetConfigInfo("mp3player", "Shuffle", "0");
                    P_PlaySeqList.Clear();
                    Tools.GetPlaySeqList(P_CurrentPlayNum, P_PlayList.Count , ref P_PlaySeqList, false);
                    P_CurrentPlaySeq = P_CurrentPlayNum;
                }else {
                    P_RandomMode = 1;
                    Tools.SetConfigInfo("mp3player", "Shuffle", "1");
                    P_PlaySeqList.Clear();
                    Tools.GetPlaySeqList(P_CurrentPlayNum, P_PlayList.Count , ref P_PlaySeqList, true);
                    P_CurrentPlaySeq = 0;
                }
                bitrateScreen1.RefreshBitrateScreen();

                last.EnableBtn = HasLast();
                next.EnableBtn = HasNext();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("randommode_Click: "+ue.ToString());
            }
        }

        /// <summary>
        /// Opens the ringtone editor for the selected row, or for the current track when no row is
        /// selected. Playback stops first, and the volume is kept so it can be restored after the
        /// file is reopened.
        /// </summary>
        private void ring_Click(object sender, System.EventArgs e)
        {
            try {
                string filepath = P_CurrentMusicInfo.MusicPath;

                int index = playListBox1.GetSelectIndex();

                if ( index >= 0 && index < P_PlayList.Count ) {
                    MusicInfo mi = (MusicInfo)P_PlayList[index];
                    if ( Global.Debug > 2 ) System.Diagnostics.Trace.WriteLine("当前选中："+mi.MusicPath);
                    filepath = mi.MusicPath;
                }else{
                    if ( Global.Debug > 2 ) System.Diagnostics.Trace.WriteLine("未选中任何歌曲");
                    filepath = P_CurrentMusicInfo.MusicPath;
                }

                // stop_Click clears AutoStop, so this stop raises no advance; AutoStop is set back
                // to true just after.
                this.stop_Click(null, null);
                int vol = this.Volume;
                openMusicFile(string.Empty);
                AutoStop = true;
                DIYDialog.DIYFormDialog diydialog = new DIYDialog.DIYFormDialog(Global.DIYDialogState.DIYRingTone);
                // The panel is prepared first; Global.boolCanShowRingTonePanel then decides
                // whether it is shown modally or disposed.
                diydialog.showDIYRingTonePanel(filepath);
                if ( Global.boolCanShowRingTonePanel ) {
                    // The main window is minimized while the modal editor is open and restored
                    // afterwards.
                    Global.mainform.WindowState = FormWindowState.Minimized;
                    diydialog.ShowDialog(this);
                    Global.mainform.WindowState = FormWindowState.Normal;
                    Global.mainform.Visible = true;
                    Global.mainform.notifyIcon1_Click(null,null);
                }else{
                    diydialog.Dispose();
                }

                // The file is reopened without playing, since AutoStart is off for both controls;
                // the stored volume applied there is then replaced by the one saved above.
                openMusicFile(filepath);
                setVolume(vol);

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("ring_Click: "+ue.ToString());
            }
        }

        private void list_Click(object sender, System.EventArgs e)
        {
            try {
                Point pt = list.Location;
                int xx = pt.X;
                // The menu opens 120 pixels above the list button.
                int yy = pt.Y-120;
                Point pt2 = new Point(xx, yy);
                // Deleting is offered only while more than one list exists, since
                // DelSelectPlayList falls back to entry 0.
                if ( P_AutoCreateList.Count <= 1 ) {
                    delete.Enabled = false;
                }else{
                    delete.Enabled = true;
                }

                // The menu is shown relative to this panel at the adjusted point.
                contextMenu1.Show(this, pt2);

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("list_Click: "+ue.ToString());
            }
        }

        private void pause_Click(object sender, System.EventArgs e)
        {							//暂停
            try {
                // Pause is ignored unless a player is playing; stop stays enabled so a paused
                // track can still be stopped.
                if( this.IsPlaying()) {
                    pauseMusic();
                    pause.Visible = false;
                    pause.EnableBtn = false;
                    play.Visible = true;
                    play.EnableBtn =true;
                    stop.EnableBtn = true;
                }
            }catch{}
        }

        /// <summary>
        /// When paused, playback resumes. When closed or stopped, the current track starts, or
        /// track 0 when none is current (-2 after a list reset).
        /// </summary>
        private void play_Click(object sender, System.EventArgs e)
        {									//播放
            try {

                if ( P_PlayList.Count > 0 ) {
                    AutoStop = true;
                    play.Visible = false;
                    play.EnableBtn = false;
                    pause.Visible = true;
                    pause.EnableBtn = true;
                    stop.EnableBtn = true;

                    // Resuming skips PlaySelectMusic, so the tags are not reread and the position
                    // is kept.
                    if ( this.IsPaused() ) {
                        playMusic();

                    }else if ( this.IsClosed()  ) {
                        if ( P_CurrentPlayNum < 0 ) {
                            P_CurrentPlayNum = 0 ;
                        }
                        this.PlaySelectMusic(CurrentPlayNum);
                    }else if ( this.IsStoped() ) {
                        if ( P_CurrentPlayNum < 0 ) {
                            P_CurrentPlayNum = 0 ;
                        }
                        this.PlaySelectMusic(CurrentPlayNum) ;
                    }

                }else {
                    // With no rows, only a track loaded earlier can play: a paused one resumes,
                    // and a stopped one is reopened from P_CurrentMusicInfo and started.
                    AutoStop = true;

                    play.Visible = false;
                    play.EnableBtn = false;
                    pause.Visible = true;
                    pause.EnableBtn = true;
                    stop.EnableBtn = true;
                    if ( P_CurrentMusicInfo == null ) {
                        System.Diagnostics.Trace.WriteLine("The play list is null") ;
                    }
                    if ( this.IsPaused() ) {
                        playMusic();
                    }
                    if ( IsStoped() ) {
                        if ( P_CurrentMusicInfo != null ) {
                            openMusicFile(P_CurrentMusicInfo.MusicPath) ;
                            playMusic();
                        }
                    }
                }
            }catch{}
        }

        /// <summary>
        /// Public stop. Unlike stop_Click, it sets AutoStop back to true afterwards.
        /// </summary>
        public void StopCurrentPlay() {
            try {
                // Does nothing unless a player is playing or paused, so AutoStop is untouched in
                // that case.
                if (  this.IsPlaying() || this.IsPaused() )
                {
                    AutoStop = false;

                    play.Visible = true;
                    play.EnableBtn = true;
                    pause.Visible = false;
                    pause.EnableBtn = false;
                    stop.EnableBtn = false;
                    rollarea.Text = "";
                    // The position is reset before the stop, so the time display and slider redraw
                    // at the start.
                    setPosition(0);
                    timeScreen1.RefreshTimeScreen() ;
                    timeSliceBar1.RefreshTimeSliceBar() ;
                    timeSliceBar1.Enabled = false;
                    stopMusic();
                    // Restored after the stop so the next track end advances normally.
                    AutoStop = true ;
                }
            }catch{}
        }

        private void stop_Click(object sender, System.EventArgs e)
        {						//停止
            try {

                if (  this.IsPlaying() || this.IsPaused() ) {
                    // Cleared so the stopped event from stopMusic is not taken for the end of a
                    // track. Unlike in StopCurrentPlay, it stays false until play_Click or
                    // PlaySelectMusic sets it again.
                    AutoStop = false;

                    play.Visible = true;
                    play.EnableBtn = true;
                    pause.Visible = false;
                    pause.EnableBtn = false;
                    stop.EnableBtn = false;
                    rollarea.Text = "";
                    setPosition(0);
                    timeScreen1.RefreshTimeScreen() ;
                    timeSliceBar1.RefreshTimeSliceBar() ;
                    timeSliceBar1.Enabled = false;
                    stopMusic();
                }
            }catch{}
        }
		
        private void next_Click(object sender, System.EventArgs e)
        {						//下一首
            try {
                // Goes through GetNextPlayNum, so at the end of a list without repeat nothing
                // happens.
                PlayNextMusic();
            }catch{}
        }

        private void last_Click(object sender, System.EventArgs e)
        {						//上一首
            try {
                // Steps back through the play order rather than the rows, so in shuffle it returns
                // to the previous entry of the sequence.
                PlayLastMusic();
            }catch{}
        }

        /// <summary>
        /// Runs while a track plays. It scrolls the title every P_TickNumOfRoll ticks and refreshes
        /// the time display and slider on every tick.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e) 
        {
            try {
                P_TimerTickCount ++;
                // P_CurrentMusicInfo must be set; a null value throws and the empty catch skips
                // this tick's refresh.
                MusicInfo mpmPlaying = P_CurrentMusicInfo;
                string musicInfoStr = "";
                // The label reads "Artist - Title", or whichever of the two exists, or the file
                // name when both are empty.
                if ( mpmPlaying.MusicArtist.Length > 0 || mpmPlaying.MusicTitle.Length > 0 ) {
                    musicInfoStr += mpmPlaying.MusicArtist;
                    if ( mpmPlaying.MusicArtist.Length > 0 && mpmPlaying.MusicTitle.Length > 0 ) {
                        musicInfoStr += (" - ");
                    }
                    musicInfoStr += mpmPlaying.MusicTitle;
                }else{
                    musicInfoStr += mpmPlaying.MusicFileName;
                }

                bool rollWord = false;
                // Text longer than P_RollAreaLengthLimit, as measured by Tools.GetStringLength,
                // gets a " *** " separator and scrolls. Shorter text is shown still.
                if ( Tools.GetStringLength(musicInfoStr) > P_RollAreaLengthLimit ) {
                    musicInfoStr += " *** ";
                    rollWord = true;
                }
                // The index wraps when the text has become shorter, for example after a track
                // change.
                if ( P_IndexOfRollStr >= musicInfoStr.Length ) {
                    P_IndexOfRollStr = 0;
                }

                // With P_TickNumOfRoll at 5 the text changes on ticks 5, 10, 15 and so on.
                if ( P_TimerTickCount % P_TickNumOfRoll == 0 ) {
                    string rollstr = "";
                    if ( rollWord ) {
                        // Rotates the text left by P_IndexOfRollStr characters, then cuts it to
                        // the limit. "ABCDE *** " at index 2 gives "CDE *** AB".
                        rollstr = musicInfoStr.Substring(P_IndexOfRollStr, musicInfoStr.Length-P_IndexOfRollStr)+musicInfoStr.Substring(0,P_IndexOfRollStr);
                        rollstr = Tools.GetSubstring(rollstr, P_RollAreaLengthLimit);
                    }else {
                        // Short text is shown whole; the index still advances but has no visible
                        // effect.
                        rollstr = musicInfoStr;
                    }
                    rollarea.Text = rollstr;
                    P_IndexOfRollStr ++;
                }

                // When playback has ended or stopped, the timer stops and the buttons return to
                // the play state.
                if ( HasFinished() || IsStoped() )
                {
                    // Each branch stops the timer, clears the title and shows play instead of
                    // pause.
                    if ( HasFinished() ) {
                        System.Diagnostics.Trace.WriteLine("Stop play") ;
                        timer1.Stop();
                        rollarea.Text = "";
                        stop.EnableBtn = false;
                        this.play.Visible = true;
                        play.EnableBtn = true;
                        pause.Visible = false;
                        pause.EnableBtn = false;
					
                    }else {
                        if ( this.AutoStop ) {
                            timer1.Stop() ;
                            rollarea.Text = "";
                            stop.EnableBtn = false;
                            this.play.Visible = true;
                            play.EnableBtn = true;
                            pause.Visible = false;
                            pause.EnableBtn = false;
						
                        }
                        else {
                            timer1.Stop() ;
                            rollarea.Text = "";
                            stop.EnableBtn = false;
                            this.play.Visible = true;
                            play.EnableBtn = true;
                            pause.Visible = false;
                            pause.EnableBtn = false;

                        }

                    }
                }
                // The slider and time are redrawn on every tick, including the one that stops the
                // timer.
                timeSliceBar1.RefreshTimeSliceBar() ;
                timeScreen1.RefreshTimeScreen() ;

            }catch{}
        }
		
        /// <summary>
        /// Formats the wmaMediaPlayer length as h:mm:ss, or m:ss below an hour: 3725 s gives
        /// "1:02:05" and 125 s gives "2:05". Below a minute no minute part is written, so 45 s
        /// gives "45".
        /// </summary>
        private void GetFileDuration(ref Mpeg MpegInfo)
        {
            try {
                double lTolSec = wmaMediaPlayer.Duration;
                // Whole hours from the seconds: 3725 / 3600 gives 1.
                int lHour = (int)(lTolSec / 3600);
                int lMinute;
                if( lHour == 0 ) {
                    lMinute = (int)(lTolSec / 60);
                    if( lMinute > 0 ) {
                        MpegInfo.Duration = lMinute.ToString();
                        MpegInfo.Duration = MpegInfo.Duration + ":";
                    }
                }
                else//---------------------------------------
                {
                    // Minutes left after the hours: 3725 / 60 is 62.08, minus 60 gives 2 after
                    // truncation.
                    lMinute = (int)(lTolSec / 60 - lHour * 60);
                    MpegInfo.Duration = lHour.ToString();
                    MpegInfo.Duration = MpegInfo.Duration + ":";
                    if( lMinute < 10 ) {
                        MpegInfo.Duration = MpegInfo.Duration + "0";
                    }
                    MpegInfo.Duration = MpegInfo.Duration + lMinute.ToString();
                    MpegInfo.Duration = MpegInfo.Duration + ":";
                }
                // The cast happens before the remainder, so 3725.9 gives 5.
                int lSec = (int)lTolSec % 60;
                if( lSec < 10 ) {
                    MpegInfo.Duration = MpegInfo.Duration + "0";
                }
                MpegInfo.Duration = MpegInfo.Duration + lSec.ToString();
            }catch{}
        }
		
        /// <summary>
        /// Parses the codec description of the loaded wma. Text before "(" is the codec name, text
        /// up to "kbps" is the bit rate, and text between the first comma and "Hz" is the
        /// frequency; "stereo" anywhere selects Stereo. "Codec (128 kbps, 44100 Hz, stereo)" gives
        /// "Codec", "128", "44100Hz" and "Stereo". A missing marker throws, and the catch leaves
        /// hasTag and FileSize unset.
        /// </summary>
        private void GetFileMpeg(ref Mpeg MpegInfo, long FileSize)
        {
            try {
                int numOfCodec = wmaMediaPlayer.CodecCount;
                if( numOfCodec != 0 ) {
                    string CodecInfo = wmaMediaPlayer.GetCodecDescription(numOfCodec);
                    int offset = CodecInfo.IndexOf("(");
                    // The substring ends one character before "(" and is trimmed, dropping the
                    // space before the bracket.
                    MpegInfo.CodeType = CodecInfo.Substring(0, offset - 1).Trim();
                    int end = CodecInfo.IndexOf("kbps", offset);
                    MpegInfo.BitRate = CodecInfo.Substring(offset + 1, end - offset -
                        1).Trim();
                    // The frequency search starts from the first comma in the whole string and
                    // runs to "Hz".
                    offset = CodecInfo.IndexOf(",");
                    end = CodecInfo.IndexOf("Hz");
                    MpegInfo.Frequency = CodecInfo.Substring(offset + 1, end -
                        offset - 1).Trim();
                    MpegInfo.Frequency = MpegInfo.Frequency + "Hz";
                    offset = CodecInfo.IndexOf("stereo");
                    if( offset > 0 ) {
                        MpegInfo.ChannelMode = "Stereo";
                    }
                    else {
                        MpegInfo.ChannelMode = "Mono";
                    }
                    // hasTag is set only after every field has parsed, so SetMusicInfo copies the
                    // fields only from a complete parse.
                    MpegInfo.hasTag = true;
                    GetFileDuration(ref MpegInfo);
                }
                MpegInfo.FileSize = FileSize.ToString() + " Bytes";
            }catch{}
        }

        /// <summary>
        /// Writes the Duration of the track now loaded into mi.MusicTime in the same h:mm:ss form
        /// as GetFileDuration.
        /// </summary>
        private void CompareDuration(MusicInfo mi)
        {
            try {
                string oldtime = mi.MusicTime;
                double lTolSec = this.Duration;
                int lHour = (int)(lTolSec / 3600);
                int lMinute;
                if(lHour == 0) {
                    lMinute = (int)(lTolSec / 60);
                    if(lMinute > 0) {
                        mi.MusicTime = lMinute.ToString();
                        mi.MusicTime = mi.MusicTime + ":";
                    }
                }
                else {
                    lMinute = (int)(lTolSec / 60 - lHour * 60);
                    mi.MusicTime = lHour.ToString();
                    mi.MusicTime = mi.MusicTime + ":";
                    if(lMinute < 10) {
                        mi.MusicTime = mi.MusicTime + "0";
                    }
                    mi.MusicTime = mi.MusicTime + lMinute.ToString();
                    mi.MusicTime = mi.MusicTime + ":";
                }
                int lSec = (int)lTolSec % 60;
                if(lSec < 10) {
                    mi.MusicTime = mi.MusicTime + "0";
                }
                mi.MusicTime = mi.MusicTime + lSec.ToString();
			
                mi.MusicTime.CompareTo(oldtime);
			
            }catch{}
        }

        /// <summary>
        /// Fills mi from tags, and its length from a media object, so the players keep the file
        /// they hold. For mp3, artist and title come from ID3v1 only; a file with only ID3v2 gets
        /// none here.
        /// </summary>
        private void SetMusicInfo(string filename, ref MusicInfo mi)
        {
            try {
                System.IO.FileInfo file = new System.IO.FileInfo(filename);
                // FileInfoReadWrite reads the tags; its has-flags are checked after each read.
                FileInfoReadWrite fileinfo = new FileInfoReadWrite(file.FullName);
                mi.MusicPath = file.FullName ;
                Mpeg Mpegs;
                Mpegs = new Mpeg();
                string extName = file.Extension;
                extName = extName.ToLower();
                // File name without its extension; for example, "Song.MP3" gives "Song".
                mi.MusicFileName = file.Name.Substring(0, file.Name.Length - extName.Length);
                switch(extName) {
                    case ".mp3":
                        sID3V1 tagV1;
                        sID3V2 tagV2;
                        tagV1 = new sID3V1();
                        tagV2 = new sID3V2();

                        fileinfo.ReadID3v1(ref tagV1);
                        fileinfo.ReadID3v2(ref tagV2);
                        fileinfo.ReadMp3Header(ref Mpegs);
                        if( fileinfo.hasID3v2 || fileinfo.hasID3v1 ) {

                            if( fileinfo.hasID3v1 ) {
                                mi.MusicArtist = tagV1.Artist;
                                mi.MusicTitle = tagV1.Title;
                                mi.MusicYear = tagV1.Year;
                                mi.MusicAlbum = tagV1.Album;
                                mi.MusicTrack = tagV1.Track;
                                mi.MusicGenre = tagV1.GenreID;
                                mi.HasTag = true;
                                mi.HasId3V1Tag = true;
                            }
                        }
                        else {
                            // Without tags the artist is cleared, while the title is left as it
                            // came in.
                            mi.MusicArtist = "";
                            mi.HasTag = false;
                        }
                        // The mp3 length is read through Windows Media Player and formatted by
                        // displayTime: 245 seconds gives "4:05".
                        mi.MusicTime = displayTime(objAxWindowsMediaPlayer.newMedia(mi.MusicPath).duration);
                        break;
                    case ".wma":
                        WmaInfo tagWma;
                        tagWma = new WmaInfo();
                        fileinfo.ReadWma(ref tagWma);
                        if( fileinfo.hasWma ) {
                            mi.MusicTitle = tagWma.Title;
                            mi.MusicArtist = tagWma.Artist;
                            mi.MusicAlbum = tagWma.Album;
                            mi.MusicGenre = tagWma.GenreID;
                            mi.MusicYear = tagWma.Year;
                            mi.MusicTrack = tagWma.Track;
                            mi.HasTag = true;
                        }
                        else {
                            mi.MusicArtist = "";
                            mi.HasTag = false;
                        }
                        // A wma without a title shows its file name instead.
                        if ( mi.MusicTitle.Length<=0 ) {
                            mi.MusicTitle = mi.MusicFileName;
                        }
                        // The legacy wmaMediaPlayer is used only to read codec details, and is
                        // emptied afterwards.
                        OpenWmaFile(file.FullName);
                        GetFileMpeg(ref Mpegs, file.Length);
                        OpenWmaFile("");
                        mi.MusicTime = displayTime(objAxWindowsMediaPlayer.newMedia(file.FullName).duration);
		
                        break;
                    case ".wav":
                    case ".mid":
                    case ".midi":
                        // wav and mid have no tags here; the file name serves as the title.
                        mi.MusicTitle = mi.MusicFileName;
                        mi.MusicTime = displayTime(objAxWindowsMediaPlayer.newMedia(mi.MusicPath).duration);
                        break;
                    // Other extensions keep the file name as title and get no MusicTime in this
                    // method.
                    default:
                        GetFileMpeg(ref Mpegs, file.Length);
                        mi.MusicArtist = "";
                        mi.MusicTitle = mi.MusicFileName;
                        break;
                }
			
                mi.MusicType = extName;
                // Codec fields are copied only when Mpegs.hasTag is set.
                if( Mpegs.hasTag ) {
                    mi.MusicBitRate = Mpegs.BitRate;
                    mi.MusicChannelMode = Mpegs.ChannelMode;
                    mi.MusicCodeType = Mpegs.CodeType;
                    // Converts an h:mm:ss duration to minutes:seconds. "1:02:03" gives minu "1",
                    // seco "02" and MusicTime "62:03". Shorter values keep the time from
                    // displayTime.
                    if( Mpegs.Duration.Length >= 7 ) {
					
                        string minu = Mpegs.Duration.Substring(0, Mpegs.Duration.Length - 6);
                        int min=Convert.ToInt16(minu)*60;
                        string seco = Mpegs.Duration.Substring(Mpegs.Duration.Length - 5, 2);
                        int tmpmint = Convert.ToInt16(seco);
                        tmpmint = min+tmpmint;
                        mi.MusicTime = tmpmint.ToString()+Mpegs.Duration.Substring(Mpegs.Duration.Length - 3, 3);
                    }
                    mi.MusicFileSize = Mpegs.FileSize;
                    mi.MusicFrequency = Mpegs.Frequency;
                    mi.HasMpegTag = true;


                }	
                // Title and artist longer than 32 characters are cut to their first 31, so a
                // 40-character title keeps 31.
                if ( mi.MusicTitle.Length > 32 ) {
                    mi.MusicTitle = mi.MusicTitle.Substring(0,31);
                }
                if ( mi.MusicArtist.Length > 32 ) {
                    mi.MusicArtist = mi.MusicArtist.Substring(0,31);
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SetMusicInfo: "+ue.ToString());
            }
        }

        /// <summary>
        /// Loads entries through PlayListManage. Known paths reuse cached tags; others are read and
        /// cached. An empty path means default.m3u.
        /// </summary>
        private void LoadPlayList(string filepath) {
            try {

                string locat = "";
                if( filepath==null || filepath.Length == 0 ) {
                    locat=playlistLocation+"\\"+P_DefaultPlayListName;
                }
                else {
                    locat = filepath;
                }
                // A doubled backslash from joining a folder that already ends in one becomes
                // single: "C:\lists\" plus "\default.m3u" gives "C:\lists\default.m3u".
                locat = locat.Replace("\\\\", "\\");
                PlayListManage dp = new PlayListManage();
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                // PlayListManage fills al with MusicInfo objects; only their MusicPath is used
                // here.
                dp.LoadPlayList(locat, ref al);
                try {
                    foreach ( MusicInfo ssss in al ) {
                        if ( MusicInfoSL.Contains(ssss.MusicPath) ) {
                            MusicInfo mi = (MusicInfo)MusicInfoSL[ssss.MusicPath];
                            AddFile(mi);
                        }else{
                            MusicInfo mi = new MusicInfo();
                            SetMusicInfo(ssss.MusicPath, ref mi);
                            MusicInfoSL.Add(ssss.MusicPath, mi);
                            AddFile(mi);
                        }
                    }
                }catch(Exception ue){
                    if ( Global.Debug > 0 ) MessageBox.Show("LoadPlayList: "+ue.ToString());
                }

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("LoadPlayList2: "+ue.ToString());
            }
        }

        /// <summary>
        /// Works like LoadPlayList(string). With auto search on, a folder list also takes in the
        /// files now in its folder.
        /// </summary>
        private void LoadPlayList(PlayListInfo pli) {
            try {

                string locat = "";
                if( pli.PlayListPath==null || pli.PlayListPath.Length == 0 ) {
                    locat = playlistLocation+"\\"+P_DefaultPlayListName;
                }
                else {
                    locat = pli.PlayListPath;
                }
                locat = locat.Replace("\\\\", "\\");
                PlayListManage dp = new PlayListManage();
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                dp.LoadPlayList(locat, ref al);
                foreach ( MusicInfo ssss in al ) {
                    if ( MusicInfoSL.Contains(ssss.MusicPath) ) {
                        MusicInfo mi = (MusicInfo)MusicInfoSL[ssss.MusicPath];
                        AddFile(mi);
                    }else{
                        MusicInfo mi = new MusicInfo();
                        SetMusicInfo(ssss.MusicPath, ref mi);
                        MusicInfoSL.Add(ssss.MusicPath, mi);
                        AddFile(mi);
                    }
                }

                // Auto search runs after the file's own entries, so folder files not yet listed
                // follow them.
                getMP3AutoSearch();
                if ( Global.MP3AutoSearch == 1 ) {
                    IntelligentLoadPlayList(pli);
                }

            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("LoadPlayList3: "+ue.ToString());
            }
        }

        /// <summary>
        /// An empty path means default.m3u in playlistLocation. Returns false if writing throws.
        /// </summary>
        private bool SavePlayList(string listpath, string listcontent) {
            try {
                string locat = "";
                if( listpath==null || listpath.Length == 0 ) {
                    locat = playlistLocation+"\\"+P_DefaultPlayListName;
                }
                else {
                    locat = listpath;
                }
                locat = locat.Replace("\\\\", "\\");

                PlayListManage dp = new PlayListManage();
                // The result of PlayListManage.SavePlayList is returned as is; every caller of
                // this method in the file ignores it.
                return dp.SavePlayList(locat, listcontent);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("SavePlayList: "+ue.ToString());
                return false;
            }
        }

        /// <summary>
        /// Adds every .m3u in playlistLocation except the open one as a folder list. A file without
        /// a folder line gets an empty home folder.
        /// </summary>
        private void LoadAutoCreateList() {
            try {
                string plistfolder = playlistLocation;
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(plistfolder);
                if ( !di.Exists ) {
                    return;
                }
                System.IO.FileInfo[] fis = di.GetFiles();
                foreach ( System.IO.FileInfo fi in fis ) {
                    // Only files directly in the folder are listed; subfolders such as temp are
                    // not searched.
                    string filename = fi.FullName.Trim();
                    if ( System.IO.Path.GetExtension(filename).ToLower() == ".m3u" 
                        && filename != P_LastPlayListPath
                        ) {
                        // Name from the file: "C:\lists\rock.m3u" gives "rock".
                        string listname = filename.Substring(filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
                        listname = listname.Substring(0, listname.LastIndexOf("."));
                        PlayListInfo plif = new PlayListInfo();
                        plif.PlayListName = listname;
                        plif.PlayListPath = filename;
                        plif.IsFolderList = true;
                        plif.PlayListFolder = readPlayListHomeFolder(plif.PlayListPath);
                        P_AutoCreateList.Add(plif);
						
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("LoadAutoCreateList: "+ue.ToString());
            }
        }

        /// <summary>
        /// Rewrites the open list file with the current entries; folder lists keep their folder
        /// line. Does nothing when no list path is set.
        /// </summary>
        public void UpdatePlayList() {
            try {
                if ( P_LastPlayListPath.Length < 1 ) {
                    return;
                }
                string listStr;
                // P_CurrentListIndex must point at the open list; an index past the end throws and
                // nothing is saved.
                PlayListInfo pli1 = (PlayListInfo)this.P_AutoCreateList[P_CurrentListIndex];
                if ( pli1.IsFolderList ) {
                    listStr = getPlayListContent(pli1.PlayListFolder);
                }else {
                    listStr = getPlayListContent();
                }
                SavePlayList(P_LastPlayListPath, listStr);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("UpdatePlayList: "+ue.ToString());
            }
        }

        /// <summary>
        /// Saves the entries under a chosen name. When saving into playlistLocation, the folder
        /// line is kept: from the open folder list, or else from the second line of the file being
        /// replaced.
        /// </summary>
        private void save_Click(object sender, System.EventArgs e)
        {
            try {
                saveFileDialog1.Filter = Global.Text_Filter_M3U;
                saveFileDialog1.Title = "Save File";
                if ( saveFileDialog1.ShowDialog() == DialogResult.OK) {
                    string oldListName = this.P_CurrentPlayListName;
                    string oldListPath = P_LastPlayListPath;
                    // The earlier name and path are kept to find the matching entry in
                    // P_AutoCreateList after saving.
                    string filename = saveFileDialog1.FileName;

                    // An unnamed, default or "TMP"-prefixed list takes its name from the chosen
                    // file: "C:\x\mix.m3u" gives "mix".
                    if ( this.P_CurrentPlayListName == null 
                        || this.P_CurrentPlayListName.Length == 0 
                        || this.P_CurrentPlayListName == P_DefaultPlayListName 
                        || this.P_CurrentPlayListName.IndexOf("TMP") == 0 ) {
                        string nnn = filename.Substring(filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar)+1);
                        // Length-4 drops the ".m3u" extension from the chosen name.
                        P_CurrentPlayListName = nnn.Substring(0, nnn.Length-4);
                    }

                    string listStr = "#EXTM3U\r\n";
                    // Folder of the chosen file: "C:\lists\mix.m3u" gives "C:\lists"; it must
                    // equal playlistLocation exactly for the folder line to be kept.
                    string tmpFileFolder = filename.Substring(0, filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    string tmpAutoCreateFolder = playlistLocation;
                    if ( tmpFileFolder == tmpAutoCreateFolder ) {
                        bool need2readTemp = true;
                        PlayListInfo nowpli = (PlayListInfo)P_AutoCreateList[P_CurrentListIndex];
                        if( nowpli.IsFolderList ) {
                            if ( nowpli.PlayListFolder == String.Empty ) {
                                need2readTemp = true;
                            }else{
                                listStr += "#"+nowpli.PlayListFolder+"\r\n";
                                need2readTemp = false;
                            }
                        }
                        if ( need2readTemp ) {
                            try {
                                // The replaced file's second line is copied whatever it holds; a
                                // file with a single line adds an empty line, and a missing file
                                // adds none.
                                if ( System.IO.File.Exists(filename) ) {
                                    string tmpline = String.Empty;
                                    using (System.IO.StreamReader sr=new System.IO.StreamReader(filename, System.Text.Encoding.Default)) {
                                        sr.ReadLine();
                                        tmpline += sr.ReadLine();
                                    }
                                    listStr += tmpline+"\r\n";
                                }
                            }catch(Exception ue){
                                if ( Global.Debug > 0 ) MessageBox.Show("save_Click: "+ue.ToString());
                            }
                        }
                    }
                    string pmpath;
                    foreach(MusicInfo mi in P_PlayList ) {
                        pmpath = mi.MusicPath;
                        listStr += pmpath+"\r\n";
                    }
                    PlayListManage dp = new PlayListManage();
                    bool issuccess = dp.SavePlayList(filename, listStr);
                    if ( issuccess ) {
                        PlayListInfo pli = (PlayListInfo)this.P_AutoCreateList[this.P_CurrentListIndex];
                        // Only a temp list moves to the new path; any other open list keeps its
                        // path.
                        if ( pli.IsTempList ) {
                            P_LastPlayListPath = filename;
                        }
                        ArrayList arl = new ArrayList();
                        foreach ( PlayListInfo plis in P_AutoCreateList ) {
                            // Both path and name must match; an entry for the same file under
                            // another name is left unchanged.
                            if ( plis.PlayListPath == oldListPath && plis.PlayListName == oldListName ) {
                                plis.PlayListPath = P_LastPlayListPath;
                                plis.PlayListName = P_CurrentPlayListName;
                            }
                            arl.Add(plis);
                        }
                        // Clear empties the old list object, so a reference obtained earlier from
                        // GetAutoListInfo sees no entries. P_AutoCreateList then points at the
                        // rebuilt copy.
                        P_AutoCreateList.Clear();
                        P_AutoCreateList = arl;
                        foreach ( PlayListInfo plis in P_AutoCreateList ) {
                            if ( Global.Debug > 1 ) {
                                System.Diagnostics.Trace.WriteLine(plis.PlayListName+"---->"+plis.PlayListPath);
                            }
                        }
                        playListBox1.SetMediaPlayer(this);
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("save_Click2: "+ue.ToString());
            }
        }

        /// <summary>
        /// Creates an empty list file in playlistLocation, stops playback, and makes the new list
        /// current with the fresh-list values. An existing file of that name is left alone; the
        /// warning shows only when Global.Debug is above 0.
        /// </summary>
        private void create_Click(object sender, System.EventArgs e) {
            try {
                createListDialog = new CreateListDialog();
                createListDialog.Location = new Point(0,0);
                DialogResult ret = createListDialog.ShowDialog();
                if ( ret != DialogResult.OK ) {
                    return;
                }
                string workdir = Tools.GetRunPath();
                if(!workdir.EndsWith("\\"))
                    workdir += "\\" ;
                // A blank or spaces-only name cancels; the untrimmed name is used for the file.
                if ( createListDialog.NewListName.Trim().Length < 1 ) {
                    return;
                }
                P_CurrentPlayListName = createListDialog.NewListName;
                // The file goes straight into playlistLocation: name "mix" gives "mix.m3u" in that
                // folder.
                string newcreateListPath = playlistLocation+"\\"+P_CurrentPlayListName+".m3u";
                if ( System.IO.File.Exists(newcreateListPath) ) {
                    if ( Global.Debug > 0 ) MessageBox.Show(Global.Text_PlayListExist, Global.Text_Warning);
                    return;
                }
                SavePlayList(newcreateListPath, "#EXTM3U\r\n");
                // Playback stops before the switch to the empty list, and play stays disabled
                // because there is nothing to play.
                this.StopCurrentPlay();
                play.EnableBtn = false;
                // Set to the index the new entry will take; it is set again after the add below.
                P_CurrentListIndex = P_AutoCreateList.Count;

                playListBox1.UpdateFile() ;
                P_PlayList.Clear();
                P_PlaySeqList.Clear();
                P_NumOfFile = 0;
                P_CurrentPlaySeq = -1;
                P_CurrentPlayNum = -2;
                PlayListInfo pli = new PlayListInfo();

                pli.IsFolderList = false;
                // Marked as a plain list even though its folder is set, so UpdatePlayList writes
                // it without a folder line.
                pli.PlayListFolder = playlistLocation;
                pli.PlayListName = P_CurrentPlayListName;
                pli.PlayListPath = newcreateListPath;

                P_LastPlayListPath = newcreateListPath;

                P_AutoCreateList.Add(pli);
                if ( Global.Debug > 1 ) {
                    foreach (PlayListInfo plies in P_AutoCreateList ) {
                        System.Diagnostics.Trace.WriteLine(plies.PlayListName+"--->"+plies.PlayListPath);
                    }
                }
                // Index of the entry just added.
                this.P_CurrentListIndex = P_AutoCreateList.Count-1;
                playListBox1.SetMediaPlayer(this) ;
                playListBox1.SetListMenu();

                last.EnableBtn = HasLast();
                next.EnableBtn = HasNext();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("create_Click2: "+ue.ToString());
            }
        }

        /// <summary>
        /// With no selection in the list box, the open list is found by its path and name.
        /// </summary>
        private void delete_Click(object sender, System.EventArgs e) {
            try {

                // A negative value means no list row is selected, and the open list is then
                // searched for.
                int listSelectIndex = playListBox1.GetSelectListIndex();
                int listIndex = -1;
                if ( listSelectIndex < 0 ) {
                    for(int i=0; i<P_AutoCreateList.Count; i++) {
                        PlayListInfo pli = (PlayListInfo)P_AutoCreateList[i];
                        if ( pli.PlayListPath == P_LastPlayListPath && pli.PlayListName == P_CurrentPlayListName ) {
                            listIndex = i;
                            break;
                        }
                    }
                }else{
                    listIndex = listSelectIndex;
                }
                // If nothing matched, listIndex stays -1 and the cast throws into the catch.
                PlayListInfo pli2 = (PlayListInfo)P_AutoCreateList[listIndex];
                DeleteList deletel = new DeleteList(pli2.PlayListPath);
                deletel.ShowDialog();
                // Only a Yes answer deletes; the result is read from the form after ShowDialog
                // returns.
                if ( deletel.DialogResult == DialogResult.Yes ) {
                    this.DelSelectPlayList(listIndex) ;	
                    playListBox1.SetMediaPlayer(this) ;
                    // The open list was deleted (no selection was used), so the first track of the
                    // list loaded in its place is played.
                    if ( listIndex != listSelectIndex && NumOfFile > 0 ) {
                        if( P_PlayList.Count > 0 ) {
                            P_CurrentPlayNum = 0;
                            initPlaySeqList();
                            P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
                            CurrentPlayNum = 0;
                            PlaySelectMusic(CurrentPlayNum);
                        }
                        if( P_PlayList.Count > 0 ) {
                            if ( this.IsClosed() || this.IsStoped() ) {
                                play.Visible = true;
                                play.EnableBtn = true;
                                pause.Visible = false;
                                pause.EnableBtn = false;
                            }else{
                                play.Visible = false;
                                play.EnableBtn = false;
                                pause.Visible = true;
                                pause.EnableBtn = true;
                            }
                            ring.Visible = true;
                            ring.EnableBtn = true;
                            list.Visible = true;
                            list.EnableBtn = true;
                        }
                        if ( HasLast() ) {
                            last.EnableBtn = true;
                        }else{
                            last.EnableBtn = false;
                        }
                        if ( HasNext() ) {
                            next.EnableBtn = true;
                        }else{
                            next.EnableBtn = false;
                        }
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("delete_Click: "+ue.ToString());
            }
        }

        private void openlist_Click(object sender, System.EventArgs e)
        {
            try {
                openFileDialog2.Filter = Global.Text_Filter_AllM3U;
                openFileDialog2.FileName = "";
                openFileDialog2.Title = Global.Title_OpenPlayList;

                if( openFileDialog2.ShowDialog() == DialogResult.OK) {
                    playListBox1.UpdateFile() ;
				
                    P_PlayList.Clear();
                    P_PlaySeqList.Clear();
                    P_NumOfFile = 0;
                    // The same fresh-list values that OpenSelectPlayList sets.
                    P_CurrentPlaySeq = -1;
                    P_CurrentPlayNum = -2;
                    P_LastPlayListPath = "";
                    try {
                        string aAFile = openFileDialog2.FileName;
                        P_LastPlayListPath = aAFile;
					
                        P_CurrentPlayListName = getPlayListNameByPath(aAFile);
                        PlayListInfo pli = new PlayListInfo();
                        pli.PlayListPath = P_LastPlayListPath;
                        pli.PlayListName = P_CurrentPlayListName;
						
                        bool pliExist = false;
                        // P_CurrentListIndex counts entries until one matches. With no match it
                        // ends at Count, which is the index of the entry added next.
                        P_CurrentListIndex = 0;
                        foreach ( PlayListInfo pli2 in P_AutoCreateList ) {
                            if ( pli2.PlayListPath == P_LastPlayListPath
                                && pli2.PlayListName == P_CurrentPlayListName ) {
                                pliExist = true;
                                break;
                            }                            
                            P_CurrentListIndex ++;
                        }
                        if ( !pliExist ) {
                            // A list opened this way is added as a plain list, so UpdatePlayList
                            // writes it without a folder line.
                            pli.IsFolderList = false;
                            P_AutoCreateList.Add(pli);
                        }

                        foreach( PlayListInfo pli2 in P_AutoCreateList ) {
                            if ( Global.Debug > 1 ) {
                                System.Diagnostics.Trace.WriteLine(pli2.PlayListName+"-->"+pli2.PlayListPath);
                            }
                        }
					
                        // Reading with null adds every entry, including ones whose files are
                        // missing.
                        readPlayList(aAFile, null);
                        P_NumOfFile = P_PlayList.Count;
                        playListBox1.SetMediaPlayer(this);
				
                    }catch(Exception ue){
                        if ( Global.Debug > 0 ) MessageBox.Show("openlist_Click: "+ue.ToString());
                    }

                    if( P_PlayList.Count > 0 ) {
                        P_CurrentPlayNum = 0;
                        initPlaySeqList();
                        P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
                        this.CurrentPlayNum = 0;	
                        PlaySelectMusic(CurrentPlayNum);
                    }
                    if ( P_PlayList.Count > 0 ) {
                        if ( this.IsClosed() || this.IsStoped() ) {
                            play.Visible = true;
                            play.EnableBtn = true;
                            pause.Visible = false;
                            pause.EnableBtn = false;
                        }else{
                            play.Visible = false;
                            play.EnableBtn = false;
                            pause.Visible = true;
                            pause.EnableBtn = true;
                        }
                        ring.Visible = true;
                        ring.EnableBtn = true;
                        list.Visible = true;
                        list.EnableBtn = true;
                    }
                    if ( HasLast() ) {
                        last.EnableBtn = true;
                    }else{
                        last.EnableBtn = false;
                    }
                    if ( HasNext() ) {
                        next.EnableBtn = true;
                    }else{
                        next.EnableBtn = false;
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("openlist_Click2: "+ue.ToString());
            }
        }

        private void sortByArtist_Click(object sender, System.EventArgs e) {
            try {
                // P_PlayList and the list box are sorted separately, then
                // saveCurrentSortedPlayList writes the new order to the open list file.
                SortByArtist();
                playListBox1.SortListByArtist() ;
                saveCurrentSortedPlayList();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("sortByArtist_Click: "+ue.ToString());
            }
        }

        private void sortByName_Click(object sender, System.EventArgs e) {
            try {
                // As with the other sorts, the rows and the list box are sorted apart and the open
                // list file is rewritten afterwards.
                SortByFilename();
                playListBox1.SortListByFilename() ;
                saveCurrentSortedPlayList();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("sortByName_Click: "+ue.ToString());
            }
        }

        private void sortByTitle_Click(object sender, System.EventArgs e) {
            try {
                // Sorts the rows, then the list box, then saves the open list in the new order.
                SortByTitle();
                playListBox1.SortListByTitle() ;
                saveCurrentSortedPlayList();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("sortByTitle_Click: "+ue.ToString());
            }
        }

        private void sortByTime_Click(object sender, System.EventArgs e) {
            try {
                // Sorts by padded time, then updates the list box and rewrites the open list file.
                SortByTime();
                playListBox1.SortListByTime() ;
                saveCurrentSortedPlayList();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("sortByTime_Click: "+ue.ToString());
            }
        }

        private void searchAround_Click(object sender, System.EventArgs e) {
            try {
                if ( P_CurrentMusicInfo != null ) {
                    string filename2 = P_CurrentMusicInfo.MusicPath;
                    string runpath = Tools.GetRunPath();
                    if(!runpath.EndsWith("\\"))
                        runpath += "\\" ;
                    // Folder of the current track; a track at a drive root such as "D:\a.mp3"
                    // gives "D:", which gets a backslash before subfolders are listed.
                    string folder = filename2.Substring(0, filename2.LastIndexOf("\\"));
                    P_SearchTempList.Clear();
                    this.MusicAutoSearch(folder, false);
                    if ( folder.Length <= 2 ) {
                        folder += "\\";
                    }
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(folder);


                    System.IO.DirectoryInfo[] df = di.GetDirectories ();
                    foreach( System.IO.DirectoryInfo dft in df )
                    {
                        System.Diagnostics.Trace.WriteLine("=> => "+dft.FullName);
                        this.MusicAutoSearch(dft.FullName, false);
                    }

                    if ( P_SearchTempList.Count > 0 ) {
                        for(int i=0; i<P_SearchTempList.Count; i++){
                            PlayListInfo plif = (PlayListInfo)P_SearchTempList[i];
                            P_AutoCreateList.Add(plif);
                        }
                        playListBox1.SetMediaPlayer(this);
                    }
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("searchAround_Click: "+ue.ToString());
            }
        }

        /// <summary>
        /// Reads the setting once; a negative Global.MP3AutoSearch means it has not been loaded
        /// yet. A missing value or "1" means on; any other value means off. The menu checks are
        /// kept in step.
        /// </summary>
        private void getMP3AutoSearch() {
            if ( Global.MP3AutoSearch < 0 ) {
                string tmpAutoListStr = Global.ini.IniReadValue("mp3player", "IntelligentLoad");
                if ( tmpAutoListStr == string.Empty ) {
                    Global.MP3AutoSearch = 1;
                    this.autoListOn.Checked = true;
                    this.autoListOff.Checked = false;
                }else if ( tmpAutoListStr == "1" ) {
                    Global.MP3AutoSearch = 1;
                    this.autoListOn.Checked = true;
                    this.autoListOff.Checked = false;
                }else{
                    Global.MP3AutoSearch = 0;
                    this.autoListOn.Checked = false;
                    this.autoListOff.Checked = true;
                }
            }
        }

        /// <summary>
        /// Takes effect at once and persists the choice.
        /// </summary>
        private void autoListOn_Click(object sender, System.EventArgs e) {
            Global.MP3AutoSearch = 1 ;
            this.autoListOn.Checked = true;
            this.autoListOff.Checked = false;
            Global.ini.IniWriteValue("mp3player", "IntelligentLoad", "1");
        }

        /// <summary>
        /// Off makes MusicAutoSearch return false without writing, and the callers skip
        /// IntelligentLoadPlayList; the choice is stored as "0".
        /// </summary>
        private void autoListOff_Click(object sender, System.EventArgs e) {
            Global.MP3AutoSearch = 0;
            this.autoListOn.Checked = false;
            this.autoListOff.Checked = true;
            Global.ini.IniWriteValue("mp3player", "IntelligentLoad", "0");
        }

        /// <summary>
        /// Writes a folder list for filePath into playlistLocation. Returns true when it found a
        /// change: a music file not yet listed or, with keepExisting, a listed file that no longer
        /// exists. Returns false without writing while auto search is off.
        /// </summary>
        public bool MusicAutoSearch(string filePath, bool keepExisting) {
            bool foundChange = false;
            try {
                getMP3AutoSearch();
                if ( Global.MP3AutoSearch == 0 ) {
                    return foundChange;
                }
                string tmpFilePath = filePath;
                // A drive such as "D:" gets a backslash so it names the root. The list is then
                // named after the drive letter, "D".
                if ( tmpFilePath.Length <= 2 ) {
                    tmpFilePath += "\\" ;
                }
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(tmpFilePath);
                string playlistName = "";
                // The name is the last path part: "D:\music\rock" gives "rock".
                if ( tmpFilePath.LastIndexOfAny(new char[]{'\\','/'}) != -1 ) {
                    playlistName = tmpFilePath.Substring(tmpFilePath.LastIndexOfAny(new char[]{'\\','/'})+1, tmpFilePath.Length-tmpFilePath.LastIndexOfAny(new char[]{'\\','/'})-1);
                }
                if ( playlistName.Length == 0 ) {
                    playlistName = tmpFilePath.Substring(0,1);
                }
                ArrayList arlist = new ArrayList();
                string listStr = "#EXTM3U\r\n";
                // The second line records the folder; readPlayListHomeFolder and
                // isPlayListFileExist rely on it.
                listStr += ("#"+di.FullName+"\r\n");
                // keepExisting starts from the current entries that still exist, so the rewritten
                // list keeps their order with new files after them.
                if ( keepExisting ) {
                    for( int index=0; index<P_PlayList.Count; index++) {
                        MusicInfo mi3 = (MusicInfo)P_PlayList[index];
                        if ( System.IO.File.Exists(mi3.MusicPath) ) {
                            arlist.Add(mi3.MusicPath);
                        }else {
                            foundChange = true;
                        }
                    }
                }
                // dirMusicFile returns full paths as the entries kept above are, so no file is
                // listed twice.
                ArrayList tmpMusicList = dirMusicFile(tmpFilePath);
                foreach(string str in tmpMusicList) {
                    if ( !arlist.Contains(str) ) {
                        arlist.Add(str);
                        foundChange = true;
                    }
                }
                // New files follow the kept ones, in the order GetFiles returned them.
                for( int i=0; i<arlist.Count; i++) {
                    listStr +=((string)arlist[i]+"\r\n");
                }
                if ( Global.Debug > 1 ) {
                    string shownList = listStr;
                    if ( shownList.Length > 600 ) {
                        shownList= shownList.Substring(0,600);
                    }
                    MessageBox.Show("MusicAutoSearch: after searching "+tmpFilePath+"\n"+shownList);
                }
                // playlistLocation is created if missing before the list file is written there.
                string playlistFileFolder = playlistLocation+"\\";
                System.IO.DirectoryInfo di2 = new System.IO.DirectoryInfo(playlistFileFolder);
                if ( !di2.Exists ) {
                    di2.Create();
                }
                string playListFileName = playlistFileFolder+playlistName+".m3u";
                playListFileName = playListFileName.Replace("\\\\", "\\");
                // samelist starts at 1 so the naming loop runs at least once; testi is the current
                // suffix number.
                int samelist=1;
                int testi=1;
                // Resolves name clashes. While a list of this name belongs to another folder (1),
                // a counter suffix replaces the previous one: "music", then "music(2)", then
                // "music(3)". The loop ends on 0 (a free name) or 2 (this folder's own list).
                while ( samelist == 1 ) {
                    samelist = isPlayListFileExist(playListFileName, tmpFilePath);
                    if ( samelist == 1 ) {
                        if ( testi > 1 ) {
                            int pos = playlistName.IndexOf("("+testi.ToString()+")");
                            if ( pos != -1 ) {
                                playlistName = playlistName.Substring(0, pos);
                            }
                        }
                        testi++;
                        playlistName = playlistName+"("+testi.ToString()+")";
                        playListFileName = playlistFileFolder+playlistName+".m3u";
                    }
                }
                if ( foundChange ) {
                    // A new name (0) is always written. This folder's existing list (2) is
                    // overwritten only with keepExisting. Only lists written under a new name are
                    // collected, since a list of state 2 already existed as a file.
                    if ( samelist == 0 || keepExisting ) {
                        PlayListManage dp = new PlayListManage();
                        dp.SavePlayList(playListFileName, listStr);
                        PlayListInfo plif = new PlayListInfo();
                        plif.IsFolderList = true;
                        plif.PlayListFolder = di.FullName;
                        plif.PlayListName = playlistName;
                        plif.PlayListPath = playListFileName;
                        if ( samelist < 2 ) {
                            P_SearchTempList.Add(plif);
                        }
                    }
                }
                // The list box menu is refreshed even when nothing was written.
                playListBox1.SetListMenu() ;

                return foundChange;
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("MusicAutoSearch2: "+ue.ToString());
                return foundChange;
            }
        }

        /// <summary>
        /// Returns the first "#" line that names an existing folder, or "" when the file is
        /// missing or has no such line.
        /// </summary>
        private string readPlayListHomeFolder(string playlistFile) {
            try {				
                if ( !System.IO.File.Exists(playlistFile) ) {
                    return "";
                }
                System.IO.StreamReader sr = new System.IO.StreamReader(playlistFile, System.Text.Encoding.Default);
                string line="";
                while((line=sr.ReadLine())!=null){
                    if ( line.Length > 0 && line[0] == '#' ) {
                        // The line is used untrimmed, unlike in readPlayList.
                        string otherInfo = line.Substring(1) ;
                        if ( System.IO.Directory.Exists(otherInfo) ) {
                            // The reader is closed before the folder is returned.
                            sr.Close();
                            return otherInfo;
                        }
                    }
                }
                sr.Close();
                return "";
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("readPlayListHomeFolder: "+ue.ToString());
                return "";
            }
        }

        //if playList file exist but not in query folder, return 1 
        //if play list file not exist, return 0
        //if exist and in query floder, return 2
        private int isPlayListFileExist(string listname, string filefrom) {
            try {
                if ( !System.IO.File.Exists(listname) ) {
                    return 0;
                }
                string readPlayLisFolder = readPlayListHomeFolder(listname);
                // Folders compare without regard to case; for a drive, filefrom includes the added
                // backslash.
                if ( readPlayLisFolder.ToLower() == filefrom.ToLower() ) {
                    return 2;						
                }else {
                    return 1;
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("isPlayListFileExist: "+ue.ToString());
                // An error counts as a free name (0), which ends the naming loop in
                // MusicAutoSearch.
                return 0;
            }
        }

        private void searchAll_Click(object sender, System.EventArgs e) {
            try {
                searchDialog = new SearchDialog();
                searchDialog.Location = new System.Drawing.Point(0, 0);
                searchDialog.SetMediaPlayer(this);
                // The dialog runs the search itself; this handler adds nothing to the lists.
                searchDialog.BeginSearch();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("searchAll_Click: "+ue.ToString());
            }
        }

        private void MenuHome_Click(object sender, System.EventArgs e) {
            try {
                // Delegates to the main window's home button handler.
                Global.mainform.homeCoolButton_Click(null,null);
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("MenuHome_Click: "+ue.ToString());
            }
        }
        /// <summary>
        /// Appends the given lists without checking for duplicates, then refreshes the list box.
        /// </summary>
        public void AddNewSearchList(ArrayList TempList) {
            try {
                if ( TempList.Count > 0 ) {
                    for(int i=0; i<TempList.Count; i++){
                        PlayListInfo plif = (PlayListInfo)TempList[i];
                        P_AutoCreateList.Add(plif);
                    }
                    playListBox1.SetMediaPlayer(this);
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("AddNewSearchList: "+ue.ToString());
            }

        }

        /// <summary>
        /// Rewrites the open list file in the current order. When the current name is empty,
        /// default or starts with "TMP", a name is derived from the path. A path lacking either a
        /// folder or an extension aborts the save.
        /// </summary>
        private void saveCurrentSortedPlayList() {
            try {
                string oldListName = this.P_CurrentPlayListName;
                string oldListPath = P_LastPlayListPath;
                string filename = P_LastPlayListPath;

                if ( this.P_CurrentPlayListName == null 
                    || this.P_CurrentPlayListName.Length == 0 
                    || this.P_CurrentPlayListName == P_DefaultPlayListName 
                    || this.P_CurrentPlayListName.IndexOf("TMP") == 0 ) {
                    int pos1, pos2;
                    pos1 = filename.LastIndexOf("\\");
                    pos2 = filename.LastIndexOf(".");
                    // "C:\p\x.m3u" gives "x"; the last separator must come after the first
                    // character.
                    if ( pos2 > pos1 && pos1 > 0 ) {
                        P_CurrentPlayListName = filename.Substring(pos1+1, pos2-pos1-1);
                    }else{
                        return;
                    }
                    if ( Global.Debug > 0 )  {
                        System.Windows.Forms.MessageBox.Show(P_CurrentPlayListName);
                    }
                }
                string listStr = "#EXTM3U\r\n";
                // GetDirectoryName of "C:\lists\x.m3u" gives "C:\lists", without a trailing
                // separator.
                string tmpFileFolder = System.IO.Path.GetDirectoryName(filename);
                string tmpAutoList = playlistLocation;
                // The trailing separator is removed so the comparison with GetDirectoryName can
                // match.
                if ( tmpAutoList.EndsWith("\\") ) {
                    tmpAutoList = tmpAutoList.Remove(tmpAutoList.Length-1, 1);
                }
                if ( tmpFileFolder == tmpAutoList ) {
                    bool need2readTemp = true;
                    PlayListInfo nowpli = null;
                    // The bounds check covers an index left past the end; with no entry, the
                    // file's second line is used instead.
                    if ( P_AutoCreateList.Count > P_CurrentListIndex ) {
                        nowpli = (PlayListInfo)P_AutoCreateList[P_CurrentListIndex];
                        if( nowpli.IsFolderList ) {
                            if ( nowpli.PlayListFolder == String.Empty ) {
                                need2readTemp = true;
                            }else{
                                listStr += "#"+nowpli.PlayListFolder+"\r\n";
                                need2readTemp = false;
                            }
                        }
                    }
                    if ( need2readTemp ) {
                        try {
                            if ( System.IO.File.Exists(filename) ) {
                                string tmpline="";
                                using (System.IO.StreamReader sr=new System.IO.StreamReader(filename, System.Text.Encoding.Default)) {
                                    sr.ReadLine();
                                    tmpline += sr.ReadLine();
                                }
                                // Unlike in save_Click, the copied second line is kept only when
                                // it starts with "#".
                                if ( tmpline.StartsWith("#") ) {
                                    listStr += tmpline+"\r\n";
                                }
                            }
                        }catch(Exception ue){
                            if ( Global.Debug > 0 ) MessageBox.Show("saveCurrentSortedPlayList: "+ue.ToString());
                        }
                    }
                }
                string pmpath;
                foreach(MusicInfo mi in P_PlayList ) {
                    pmpath = mi.MusicPath;
                    listStr += pmpath+"\r\n";
                }
                PlayListManage dp = new PlayListManage();
                bool issuccess = dp.SavePlayList(filename, listStr);
                if ( issuccess ) {
                    // The path is assigned its own value; the name may have changed above, and the
                    // loop below carries it into the matching entry.
                    P_LastPlayListPath = filename;
                    System.Collections.ArrayList arl = new ArrayList();
                    foreach ( PlayListInfo plis in P_AutoCreateList ) {
                        if ( plis.PlayListPath == oldListPath && plis.PlayListName == oldListName ) {
                            plis.PlayListPath = P_LastPlayListPath;
                            plis.PlayListName = P_CurrentPlayListName;
                        }
                        arl.Add(plis);
                    }
                    // As in save_Click, the old list object is emptied and replaced by the rebuilt
                    // copy.
                    P_AutoCreateList.Clear();
                    P_AutoCreateList = arl;
                    foreach ( PlayListInfo plis in P_AutoCreateList ) {
                        if ( Global.Debug > 1 ) {
                            System.Diagnostics.Trace.WriteLine(plis.PlayListName+"---->"+plis.PlayListPath);
                        }
                    }
                    playListBox1.SetMediaPlayer(this);
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("saveCurrentSortedPlayList2: "+ue.ToString());
            }
        }

        /// <summary>
        /// Works like open_Click, except that every dropped file that is not m3u is read as music,
        /// with no extension check.
        /// </summary>
        public void dragAndDrop(string[] inputFileName) {
            try {
                string[] tmp = inputFileName;
                if ( tmp != null && tmp.Length > 0 ) {
                    string nnn = tmp[0];
                    // As in open_Click, the folder of the first dropped path becomes
                    // P_LastOpenDir.
                    nnn = nnn.Substring(0, nnn.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    P_LastOpenDir = nnn;
                }
                try {
                    System.Collections.ArrayList arlist = new ArrayList(P_PlayList);
                    playListBox1.UpdateFile();
                    P_PlayList.Clear();
                    P_PlaySeqList.Clear();
                    P_NumOfFile = 0;
                    foreach( string aAFile in tmp) {
                        string fileExt = System.IO.Path.GetExtension(aAFile).ToLower();
                        if ( fileExt == ".m3u" ) {
                            readPlayList(aAFile, null);
                        }else {
                            MusicInfo mi = new MusicInfo();
                            SetMusicInfo(aAFile, ref mi);
                            AddFile(mi) ;
                            if ( MusicInfoSL.Contains(aAFile) ) {
                                MusicInfoSL[aAFile] = mi;
                            }else{
                                MusicInfoSL.Add(aAFile, mi);
                            }
                        }
                    }
                    P_NumOfFile = P_PlayList.Count;
                    for(int i=0; i<arlist.Count; i++) {
                        MusicInfo mii = (MusicInfo)arlist[i];

                        P_NumOfFile ++;
                        P_PlayList.Add(mii);
                    }
                    playListBox1.SetMediaPlayer(this);
                    UpdatePlayList();
                }catch(Exception ue){
                    if ( Global.Debug > 0 ) MessageBox.Show("dragAndDrop: "+ue.ToString());
                }
                initPlaySeqList();

                if( P_PlayList.Count > 0 ) {
                    this.CurrentPlayNum = 0;	
                    PlaySelectMusic(CurrentPlayNum);
                    if ( this.IsClosed() || this.IsStoped() ) {
                        play.Visible = true;
                        play.EnableBtn = true;
                        pause.Visible = false;
                        pause.EnableBtn = false;
                    }else{
                        play.Visible = false;
                        play.EnableBtn = false;
                        pause.Visible = true;
                        pause.EnableBtn = true;
                    }
                    ring.Visible = true;
                    ring.EnableBtn = true;
                    list.Visible = true;
                    list.EnableBtn = true;
                }
                if ( HasLast() ) {
                    last.EnableBtn = true;
                }else{
                    last.EnableBtn = false;
                }
                if ( HasNext() ) {
                    next.EnableBtn = true;
                }else{
                    next.EnableBtn = false;
                }
            }catch{}
        }

        /// <summary>
        /// Opens the given m3u as the current list and plays its first track. An existing entry
        /// with the same path and name is reused.
        /// </summary>
        public void rightClickM3UFile(string m3uFilename) {
            try {
                playListBox1.UpdateFile();

                P_PlayList.Clear();
                P_PlaySeqList.Clear();
                P_NumOfFile = 0;
                P_CurrentPlaySeq = -1;
                P_CurrentPlayNum = -2;
                P_LastPlayListPath = "";
                try {
                    string aAFile = m3uFilename;
                    P_LastPlayListPath = aAFile;
			
                    P_CurrentPlayListName = getPlayListNameByPath(aAFile);
                    PlayListInfo pli = new PlayListInfo();
                    pli.PlayListPath = P_LastPlayListPath;
                    pli.PlayListName = P_CurrentPlayListName;
					
                    bool pliExist = false;
                    // Same index search as in openlist_Click: without a match the index ends on
                    // the entry added next.
                    P_CurrentListIndex = 0;
                    foreach ( PlayListInfo pli2 in P_AutoCreateList ) {
                        if ( pli2.PlayListPath == P_LastPlayListPath
                            && pli2.PlayListName == P_CurrentPlayListName ) {
                            pliExist = true;
                            break;
                        }                            
                        P_CurrentListIndex ++;
                    }
                    if ( !pliExist ) {
                        pli.IsFolderList = false;
                        P_AutoCreateList.Add(pli);
                    }

                    foreach( PlayListInfo pli2 in P_AutoCreateList ) {
                        if ( Global.Debug > 1 ) {
                            System.Diagnostics.Trace.WriteLine(pli2.PlayListName+"-->"+pli2.PlayListPath);
                        }
                    }
				
                    // Read with null, so every entry is added whether or not its file exists, and
                    // a folder line sets P_CurrentPlayListHome.
                    readPlayList(aAFile, null);
                    P_NumOfFile = P_PlayList.Count;
                    playListBox1.SetMediaPlayer(this);
                }catch(Exception ue) {
                    // Errors are logged and traced rather than shown, unlike the other handlers.
                    LormeVik.Library.Common.log(ue.ToString());
                    System.Diagnostics.Trace.WriteLine(""+ue.Message);
                }

                if( P_PlayList.Count > 0 ) {
                    P_CurrentPlayNum = 0;
                    initPlaySeqList();
                    P_CurrentPlaySeq = getPlaySeqByPlayNum(P_CurrentPlayNum);
                    CurrentPlayNum = 0;	
                    PlaySelectMusic(CurrentPlayNum);
                }
                if ( P_PlayList.Count > 0 ) {
                    if ( this.IsClosed() || this.IsStoped() ) {
                        play.Visible = true;
                        play.EnableBtn = true;
                        pause.Visible = false;
                        pause.EnableBtn = false;
                    }else{
                        play.Visible = false;
                        play.EnableBtn = false;
                        pause.Visible = true;
                        pause.EnableBtn = true;
                    }
                    ring.Visible = true;
                    ring.EnableBtn = true;
                    list.Visible = true;
                    list.EnableBtn = true;
                }
                if ( HasLast() ) {
                    last.EnableBtn = true;
                }else{
                    last.EnableBtn = false;
                }
                if ( HasNext() ) {
                    next.EnableBtn = true;
                }else{
                    next.EnableBtn = false;
                }
            }catch{}
        }

        /// <summary>
        /// Shows the foot tip after a 500 ms pause on the UI thread. The Visible check stops
        /// further mouse moves from repeating it. The other buttons follow the same pattern with
        /// their own text and position.
        /// </summary>
        private void list_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    // Refresh repaints the panel before the pause, so a tip hidden a moment ago is
                    // cleared from the screen first.
                    this.Refresh();
                    labelFootTip.Text = Global.Text_PlayListControl;
                    labelFootTip.Size = new System.Drawing.Size(54,18);
                    labelFootTip.Location = new System.Drawing.Point(14, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void list_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void ring_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.Text_Edit;
                    labelFootTip.Size = new System.Drawing.Size(30,18);
                    labelFootTip.Location = new System.Drawing.Point(56, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void ring_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void last_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.Text_Previous;
                    labelFootTip.Size = new System.Drawing.Size(45,18);
                    labelFootTip.Location = new System.Drawing.Point(96, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void last_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void next_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.Text_next;
                    labelFootTip.Size = new System.Drawing.Size(45,18);
                    labelFootTip.Location = new System.Drawing.Point(128, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void next_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void stop_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    // Shown without the pause that the other tips use.
                    labelFootTip.Text = Global.Text_Stop;
                    labelFootTip.Size = new System.Drawing.Size(30,18);
                    labelFootTip.Location = new System.Drawing.Point(162, 434);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void stop_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }
        private void play_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.Text_Play;
                    labelFootTip.Size = new System.Drawing.Size(30,18);
                    labelFootTip.Location = new System.Drawing.Point(200, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void play_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void repeatmode_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    // This tip is larger, 100 by 35, and placed higher, at y 408, to fit a longer
                    // text.
                    labelFootTip.Text = Global.ToolTips_repeat;
                    labelFootTip.Size = new System.Drawing.Size(100,35);
                    labelFootTip.Location = new System.Drawing.Point(125, 408);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void repeatmode_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void randommode_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.ToolTips_random;
                    labelFootTip.Size = new System.Drawing.Size(55,18);
                    labelFootTip.Location = new System.Drawing.Point(230, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void randommode_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void open_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.Title_OpenMusicFile;
                    labelFootTip.Size = new System.Drawing.Size(60,18);
                    labelFootTip.Location = new System.Drawing.Point(224, 423);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void open_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();
            }catch{}
        }

        private void pause_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try {
                if( !labelFootTip.Visible )
                {
                    this.Refresh();
                    labelFootTip.Text = Global.Text_Pause;
                    labelFootTip.Size = new System.Drawing.Size(30,18);
                    // Same tip place as play's, since pause takes play's spot on the panel.
                    labelFootTip.Location = new System.Drawing.Point(200, 434);
                    System.Threading.Thread.Sleep(500);
                    labelFootTip.Visible = true;
                    labelFootTip.BringToFront();
                }
            }catch{}
        }

        private void pause_MouseLeave(object sender, System.EventArgs e)
        {
            try {
                labelFootTip.Visible = false;
                labelFootTip.Refresh();

            }catch{}
        }

        /// <summary>
        /// Gives whole minutes and seconds, with hours folded into minutes: 125.7 gives "2:05" and
        /// 3725 gives "62:05". Negative input counts as 0 and gives "0:00".
        /// </summary>
        private string displayTime(double time) 
        {
            string timestr2 = string.Empty;
            try {
                if ( time < 0 ) {
                    time = 0;
                }
                int minute = (int)time/60;
                int second = (int)time%60;
                timestr2 = minute.ToString();
                if ( second < 10 ) {
                    timestr2 = timestr2+":0"+second.ToString();
                }else{
                    timestr2 =timestr2+ ":"+second.ToString();
                }
            }catch{}
            // Only an error leaves the string empty, and "0:00" is returned then.
            if ( timestr2 == string.Empty ) {
                timestr2 = "0:00";
            }
            return timestr2;
        }
        private void objAxWindowsMediaPlayer_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e) {
            try {
                if ( Global.Debug > 2 )  {
                    System.Diagnostics.Trace.WriteLine("AxWindowsMediaPlayer state changed!! now play state is : "+objAxWindowsMediaPlayer.playState);
                }
			
                if( this.HasNext() ) {
                    this.next.EnableBtn  =true;
                }
                else {
                    this.next.EnableBtn = false;
                }
                if ( this.HasLast() ) {
                    this.last.EnableBtn  = true;
                }else {
                    this.last.EnableBtn  = false;
                }
                // Same rule as objAxMediaPlayer_PlayStateChange, for the player that serves mp3
                // and wma.
                if( this.objAxWindowsMediaPlayer.playState == WMPPlayState.wmppsStopped 
                    && AutoStop) {

                    PlayToStopTimer.Start() ;

                }
            }catch{}
        }

        /// <summary>
        /// Lists music files directly inside folder, without subfolders, as full paths.
        /// Extensions are compared as written, so only lowercase extensions match. A missing
        /// folder, or one whose attributes hit mask 6, gives an empty list.
        /// </summary>
        private System.Collections.ArrayList dirMusicFile(string folder) {
            System.Collections.ArrayList musicFiles = new System.Collections.ArrayList();
            try {
                if ( !System.IO.Directory.Exists(folder) ) {
                    return musicFiles;
                }
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(folder);
                if ( ((int)di.Attributes & 6) > 0 ) {
                    return musicFiles;
                }
                System.IO.FileInfo[] df = di.GetFiles();
                foreach( System.IO.FileInfo dft in df ) {
                    if( dft.Extension==".mp3" || dft.Extension == ".wma" || 
                        dft.Extension == ".wav" || dft.Extension==".mid" || 
                        dft.Extension == ".midi" ){
                        musicFiles.Add(dft.FullName);
                    }
                }
                return musicFiles;
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("dirMusicFile: "+ue.ToString());
                return musicFiles;
            }
        }

        /// <summary>
        /// Applies to folder lists only. Adds every music file now in the folder, then rewrites the
        /// open list file when the folder has any.
        /// </summary>
        public void IntelligentLoadPlayList(PlayListInfo pli) {
            try {
                if ( !pli.IsFolderList ) {
                    return;
                }
                // PlayListFolder comes from the list's folder line; an empty value fails the
                // Exists test, so nothing is added.
                ArrayList arlist = dirMusicFile(pli.PlayListFolder);
                foreach ( string aAFile in arlist ) {
                    if ( MusicInfoSL.Contains(aAFile) ) {
                        MusicInfo minfo = (MusicInfo)MusicInfoSL[aAFile];
                        this.AddFile(minfo);
                    }else {
                        MusicInfo minfo = new MusicInfo();
                        SetMusicInfo(aAFile, ref minfo);
                        AddFile(minfo) ;
                        MusicInfoSL.Add(aAFile, minfo);
                    }

                }
                if ( arlist.Count > 0 ) {
                    // The save rewrites the open list file, so pli should be the open list;
                    // OpenSelectPlayList and LoadPlayList(pli) call this right after loading it.
                    saveCurrentSortedPlayList();
                }
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("IntelligentLoadPlayList: "+ue.ToString());
            }
        }

        /// <summary>
        /// Resets the list box data and reruns init, which reads playlistLocation from the config
        /// again and rebuilds all lists.
        /// </summary>
        public void ChangeDefaultPlayListPath() {
            try {
                // The list box gets an empty list object before init rebuilds P_AutoCreateList.
                playListBox1.PArrayListInfo = new ArrayList();
                init();
            }catch(Exception ue){
                if ( Global.Debug > 0 ) MessageBox.Show("ChangeDefaultPlayListPath: "+ue.ToString());
            }
        }

        public string getPlayListLocation() {
            // Returns the resolved folder, which may be the fallback beside the program rather
            // than the configured value.
            return playlistLocation;
        }

        public void clickStopButton() {
            try {
                // Same effect as stopButtonClicked, with errors ignored silently.
                this.stop_Click(null, null);
            }catch{}
        }

        /// <summary>
        /// F1 opens the help link and is marked as handled. Only the two key-down message codes
        /// tested here are checked; every other key goes to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            try {		
                if(( msg.Msg == Global.WM_KEYDOWN || msg.Msg == Global.WM_SYSKEYDOWN )) {    
                    switch(keyData)    
                    {    
                        case System.Windows.Forms.Keys.F1:
                            popHelpLink();							
                            return true;
                    }
                }    
            }catch{}

            return base.ProcessCmdKey (ref msg, keyData);           

        }

        private void popHelpLink() {
            try {
                // Process.Start opens the configured help address with the system's handler;
                // errors are ignored.
                System.Diagnostics.Process.Start(Global.URL_HelpmenuMP3);
            }catch{}
        }
	}
}
