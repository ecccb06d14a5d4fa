using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.Util;
using System.Management;

namespace LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer
{
    /// <summary>
    ///  <b>SearchDialog</b> - Provide a Dialog to Present the Scan Result.
    /// </summary>
    public class SearchDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Its Text changes to Global.Text_Close when the scan ends. Its DialogResult is OK.
        /// </summary>
        private Button Cancel;
        private MelrerelMusicPlayerPanel objMusicPlayer;
        /// <summary>
        /// Holds one PlayListInfo for each folder that got a new playlist. It is handed to the
        /// player on Cancel, and may hold only part of the results if the scan was stopped early.
        /// </summary>
        private ArrayList SearchTempList;
        private Label SearchFolder;

        /// <summary>
        /// Define the maximum number of stack Size
        /// </summary>
        private const int MAXSTACKSIZE = 1000;
        private const int WM_QUERYENDSESSION = 0x0011;
        private Thread searchThread;
        private bool searchBegin;
        /// <summary>
        /// Folder under the run path that receives playlists when the INI setting does not name an
        /// existing directory.
        /// </summary>
        private static string P_SearchResultListStorPath = "playlist";

        /// <summary>
        /// A Constructor of this class
        /// </summary>
        public SearchDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            try
            {
                // The icon line below has to come after this, or the icon set in
                // InitializeComponent replaces it.
                InitializeComponent();

                this.Icon = new Icon(this.GetType().Assembly.GetManifestResourceStream("LormeVik.App.ico"));

                // The thread is only created here. BeginSearch starts it, once per dialog
                // instance.
                searchThread = new Thread(new ThreadStart(ThreadSearch));
                searchThread.Name = "SearchMP3Thread";
                searchBegin = false;
                SearchTempList = new ArrayList();
            }
            catch (Exception exp)
            {
                // Errors are shown only when Global.Debug is above zero; otherwise they are
                // dropped silently.
                if (Global.Debug > 0)
                {
                    MessageBox.Show("SearchDialog: " + exp.ToString());
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Stops a scan still running when the form is disposed. Exceptions from Abort are
            // ignored.
            try
            {
                // Close a background thread
                if (searchBegin)
                {
                    searchThread.Abort();
                }
            }
            catch
            {
                // Ignore the exception.
            }

            // Release the Resource.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SearchDialog));
            this.Cancel = new System.Windows.Forms.Button();
            this.SearchFolder = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Cancel.Location = new System.Drawing.Point(168, 64);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(55, 29);
            this.Cancel.TabIndex = 0;
            this.Cancel.Text = Global.Text_Cancel;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // SearchFolder
            // 
            this.SearchFolder.Location = new System.Drawing.Point(2, 3);
            this.SearchFolder.Name = "SearchFolder";
            this.SearchFolder.Size = new System.Drawing.Size(382, 45);
            this.SearchFolder.TabIndex = 1;
            this.SearchFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SearchDialog
            // 
            this.AllowDrop = true;
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 15);
            this.ClientSize = new System.Drawing.Size(394, 98);
            this.Controls.Add(this.SearchFolder);
            this.Controls.Add(this.Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(400, 130);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 130);
            this.Name = "SearchDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Global.Text_Search;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Set the ZaldeLin object to the player dialog.
        /// </summary>
        /// <param name="objMusicPlayer">The ZaldeLin object.</param>
        public void SetMediaPlayer(MelrerelMusicPlayerPanel objMusicPlayer)
        {
            try
            {
                this.objMusicPlayer = objMusicPlayer;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("SetMediaPlayer: " + exp.ToString());
                }
            }
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (searchBegin)
                {
                    // The flag is cleared before Abort, so Dispose does not abort the thread a
                    // second time.
                    searchBegin = false;
                    searchThread.Abort();
                }

                if (objMusicPlayer != null)
                {
                    // Passes on whatever the scan has collected so far, even if it was cut short.
                    objMusicPlayer.AddNewSearchList(SearchTempList);
                }
                this.Close();
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("Cancel_Click: " + exp.ToString());
                }
            }
        }

        /// <summary>
        /// Start a new Thread to Retrieve all the MP3 Folder (It may spent a lot of time to do
        /// this job)
        /// </summary>
        public void BeginSearch()
        {
            try
            {
                // Non-modal. It returns at once while the thread keeps scanning. Shown first, so that the
                // thread finds the window that its texts go to.
                this.Show();
                if (!searchBegin)
                {
                    // searchBegin is set after Start, so it stays false if Start throws.
                    searchThread.Start();        // Start a thread to scan all the MP3 file.
                    searchBegin = true;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("BeginSearch: " + exp.ToString());
                }
            }
        }

        /// <summary>
        /// Create a playlist and save it into playlist controll information file
        /// </summary>
        /// <param name="filePath">Search Path.</param>
        /// <param name="pli">The PlayListInfo structure.</param>
        private static void SavePlayListByPath(string filePath, PlayListInfo pli)
        {
            try
            {
                int FoundFileNumber = 0;
                DirectoryInfo dirfrom = new DirectoryInfo(filePath);
                // Takes the last path segment as the list name, e.g. "c:\music\jazz" gives "jazz".
                string fileName = filePath.Substring(filePath.LastIndexOf(Path.DirectorySeparatorChar) + 1, filePath.Length - filePath.LastIndexOf(Path.DirectorySeparatorChar) - 1);

                if (fileName.Length == 0)
                {
                    // A drive root such as "c:\" has an empty last segment, so its drive letter
                    // "c" is used.
                    fileName = filePath.Substring(0, 1);
                }

                string content = "#EXTM3U" + "\r\n";
                // The second line records the folder as it is written. IsPlayListFileExist reads it
                // back to tell which folder an existing list belongs to.
                content = content + "#" + dirfrom.FullName + "\r\n";

                // On a listing error, the entries already gathered are kept and saving goes on
                // with a partial count.
                try
                {
                    // Entries are written in this extension order: mp3, wma, wav, mid, midi.
                    FileInfo[] mp3 = dirfrom.GetFiles("*.mp3");    // Search all MP3 file
                    foreach (FileInfo mp3Var in mp3)
                    {
                        content = content + mp3Var.FullName + "\r\n";        // add file entry to playlist file
                        FoundFileNumber++;
                    }

                    FileInfo[] wma = dirfrom.GetFiles("*.wma");    // Search all WMA file
                    foreach (FileInfo wmaVar in wma)
                    {
                        content = content + wmaVar.FullName + "\r\n";        // add file entry to playlist file
                        FoundFileNumber++;
                    }

                    FileInfo[] wav = dirfrom.GetFiles("*.wav");    // Search all WAV file
                    foreach (FileInfo wavVar in wav)
                    {
                        content = content + wavVar.FullName + "\r\n";        // add file entry to playlist file
                        FoundFileNumber++;
                    }

                    FileInfo[] mid = dirfrom.GetFiles("*.mid");    // Search all MIDI file
                    foreach (FileInfo midVar in mid)
                    {
                        content = content + midVar.FullName + "\r\n";        // add file entry to playlist file
                        FoundFileNumber++;
                    }

                    FileInfo[] midi = dirfrom.GetFiles("*.midi");    // Search all MIDI file
                    foreach (FileInfo midiVar in midi)
                    {
                        content = content + midiVar.FullName + "\r\n";        // add file entry to playlist file
                        FoundFileNumber++;
                    }
                }
                catch (Exception exp)
                {
                    if (Global.Debug > 0)
                    {
                        MessageBox.Show("SavePlayListByPath1: " + exp.ToString());
                    }
                }

                string runpath = Tools.GetRunPath();

                // Makes sure the run path ends in a backslash before the folder name is appended.
                if (!(runpath.EndsWith(@"\")))
                    runpath += @"\";

                INI.INIFile appINIFile = new INI.INIFile(Application.StartupPath + @"\user\setting.ini");

                string PlaylistLocationPath = appINIFile.IniReadValue("mp3player", "playlistLocation");

                string playlistContainer;
                // The configured location is used only if it already exists. Otherwise playlists
                // go under the run path.
                if (Directory.Exists(PlaylistLocationPath))
                {
                    playlistContainer = PlaylistLocationPath + @"\";
                }
                else
                {
                    playlistContainer = runpath + P_SearchResultListStorPath + @"\";
                }

                DirectoryInfo dirInfo = new DirectoryInfo(playlistContainer);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }

                string savefile = playlistContainer + fileName + ".m3u";
                // Check The File Exist with the same name and path in playlist file
                int fe = 1;
                // fe is the result of IsPlayListFileExist: 0 means no such file, 1 means the file
                // belongs to another folder, 2 means it belongs to this folder.
                int num = 1;

                while (fe == 1)
                {
                    // avoid the case like the net disk path of WS file server
                    if (filePath.Length <= 3)
                    {
                        filePath = filePath.Substring(0, 2);
                    }

                    fe = IsPlayListFileExist(savefile, filePath);
                    if (fe == 1)
                    {
                        // Strips the previous suffix before adding the next one. Example:
                        // "jazz.m3u" is taken by another folder, so "jazz(2)" is tried; if that is
                        // taken too, "(2)" is removed and "jazz(3)" follows.
                        if (num > 1)
                        {
                            int i = fileName.IndexOf("(" + num + ")");
                            if (i != -1)
                            {
                                fileName = fileName.Substring(0, i);
                            }
                        }

                        num++;
                        fileName = fileName + "(" + num + ")";
                        savefile = playlistContainer + fileName + ".m3u";
                    }
                }

                // With fe == 2 a list for this folder already exists. Nothing is written and pli
                // is left untouched, so the folder is not reported again.
                if (fe == 0)
                {
                    //In playlist file does not exist the same path of playlist file.
                    PlayListManage obj = new PlayListManage();
                    // The playlist file does not contain any music file, don't generate such kind of file.
                    if (FoundFileNumber > 0)
                    {
                        obj.SavePlayList(savefile, content);

                        // Set the information of ListInfo.
                        pli.IsFolderList = true;
                        pli.PlayListFolder = dirfrom.FullName;
                        pli.PlayListName = fileName;
                        pli.PlayListPath = savefile;
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("SavePlayListByPath2: " + exp.ToString());
                }
            }
        }

        /// <summary>
        /// Check whether a playlist file exists and whether it belongs to the searching path
        /// </summary>
        /// <param name="listname">The filename of playlist.</param>
        /// <param name="filefrom">The searching path.</param>
        private static int IsPlayListFileExist(string listname, string filefrom)
        {
            try
            {
                FileInfo sourceObj = new FileInfo(listname);
                if (sourceObj.Exists)
                {
                    // Open a file to read the content from the file.
                    System.Text.Encoding code = System.Text.Encoding.Default;
                    StreamReader objReader = new StreamReader(listname, code);

                    bool iscreate = true;
                    string sLine = "";
                    string folderpath = "";

                    // The loop condition consumes the "#EXTM3U" line and the body reads the second
                    // line. Only that second line is examined before the break.
                    while ((sLine = objReader.ReadLine()) != null)
                    {
                        sLine = objReader.ReadLine();
                        if (sLine != null && sLine.Length > 0 && sLine[0] == '#')
                        {
                            folderpath = sLine.Substring(1, sLine.Length - 1);
                        }
                        break;
                    }

                    // The folder comparison ignores case.
                    if (folderpath.ToLower() == filefrom.ToLower())
                    {
                        iscreate = false;
                    }

                    // Two short paths count as the same folder when their drive letters match,
                    // e.g. stored "c:\" and searched "c:".
                    if ((folderpath.Length <= 3) && (filefrom.Length <= 3)
                        && (folderpath.ToLower()[0] == filefrom.ToLower()[0]))
                    {
                        // Need to check the network path.
                        iscreate = false;
                    }

                    objReader.Close();

                    if (!iscreate)
                    {
                        return 2;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("IsPlayListFileExist: " + exp.ToString());
                    return 0;
                }
                return 0;
            }
        }

        /// <summary>
        /// Thread Procedure of this Thread
        /// </summary>
        private void ThreadSearch()
        {
            try
            {
                // The capacity is only a starting size. The real cap is the st.Count check when
                // pushing subfolders.
                Stack st = new Stack(MAXSTACKSIZE);

                string SystemRootPath = System.Environment.SystemDirectory;
                int pos = SystemRootPath.LastIndexOf(@"\");
                // Parent of the system directory, e.g. "c:\windows\system32" becomes "c:\windows",
                // so the whole Windows tree is skipped.
                // Mono has no system directory; there the process tree /proc is skipped instead.
                SystemRootPath = pos > 0 ? SystemRootPath.Substring(0, pos) : "/proc/";  // e.g. c:\windows

                string programFolderFilter = @"Program Files";
                string systemFolderFilter = @"System";

                // Search for the local hard discs
                try
                {
                    ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * From Win32_LogicalDisk ");
                    ManagementObjectCollection queryCollection = query.Get();

                    foreach (ManagementObject mo in queryCollection)
                    {
                        // In Win32_LogicalDisk, DriveType 3 is a local disk. Removable, network and
                        // optical drives are not scanned.
                        if (mo["DriveType"].ToString() == "3")
                        {
                            // A local disk drive (hardisk).
                            st.Push(mo["Name"].ToString() + @"\");
                        }
                    }
                }
                catch (Exception)
                {
                    // Without WMI (Mono) the fixed drives stand for the local hard discs.
                    foreach (DriveInfo drive in DriveInfo.GetDrives())
                    {
                        if (drive.DriveType == DriveType.Fixed)
                        {
                            st.Push(drive.Name);
                        }
                    }
                }

                // Check the current stack.
                while (st.Count > 0)
                {
                    // Pop the top of stack.
                    string search_dir = (string)st.Pop();
                    // A folder whose path contains "temporary" is skipped together with all its
                    // subfolders, because they are never pushed.
                    if (search_dir.ToLower().IndexOf("temporary") > 0)
                    {
                        // Search these temporary directory spent shorter time.
                        if (Global.Debug > 0)
                        {
                            MessageBox.Show("Skip: " + search_dir);
                        }
                        continue;
                    }

                    // The dialog's texts are set on its own thread: on Mono a label changed from this
                    // thread is drawn by both at once, which breaks the dialog and closes every window.
                    this.Invoke(new MethodInvoker(delegate { SearchFolder.Text = search_dir; }));

                    // find all the dirs in the current dirs and push it in stack
                    DirectoryInfo searchDirFrom = new DirectoryInfo(search_dir);

                    // Create a new list information
                    PlayListInfo pli = new PlayListInfo();

                    // Create a play list file.
                    SavePlayListByPath(search_dir, pli);

                    // Only folders that produced a new playlist are collected.
                    if (pli.IsFolderList)
                    {
                        SearchTempList.Add(pli);
                    }

                    DirectoryInfo[] dir_to_search = new DirectoryInfo[0];
                    try
                    {
                        dir_to_search = searchDirFrom.GetDirectories(); // Search all dir
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // A folder whose subfolders may not be listed is passed over, and the
                        // scan goes on with the rest.
                    }
                    foreach (DirectoryInfo dirInfo in dir_to_search)
                    {
                        // The system-root test ignores case. The "Program Files" and "System"
                        // tests are case-sensitive substring matches on the full path. Links and
                        // junctions are not followed, as they can lead back up the tree. Once the
                        // stack holds MAXSTACKSIZE entries, further subfolders are dropped.
                        if ((dirInfo.FullName.ToLower().IndexOf(SystemRootPath.ToLower()) == -1)
                            && (dirInfo.FullName.IndexOf(programFolderFilter) == -1)
                            && (dirInfo.FullName.IndexOf(systemFolderFilter) == -1)
                            && ((dirInfo.Attributes & FileAttributes.ReparsePoint) == 0)
                            && (st.Count < MAXSTACKSIZE))
                        {
                            st.Push(dirInfo.FullName);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any other exception ends the whole scan. A ThreadAbortException is re-raised after
                // this block, so the completion texts below are set only when the scan was not
                // aborted.
                if (Global.Debug > 0)
                {
                    MessageBox.Show("ThreadSearch: " + exp.ToString());
                }
            }

            this.Invoke(new MethodInvoker(delegate
            {
                SearchFolder.Text = Global.Text_SearchComplete;
                Cancel.Text = Global.Text_Close;
            }));
        }

        /// <summary>
        /// Wrap System Windows Message.
        /// </summary>
        /// <param name="m">Windows Message.</param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                // Ends the whole process when Windows asks to end the session. All other messages
                // go to base.WndProc in the finally block.
                if (m.Msg == WM_QUERYENDSESSION)
                {
                    // Force to close the process and release the resourece.
                    System.Environment.Exit(0);
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("WndProc: " + exp.ToString());
                }
            }
            finally
            {
                base.WndProc(ref m);
            }
        }
    }
}
