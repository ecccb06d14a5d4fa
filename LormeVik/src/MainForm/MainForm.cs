/*
 * Builds and runs the main window of a borderless Windows Forms client: startup work such as the
 * splash thread, tooltips, embedded images and mouse handlers, plus window dragging, hover images,
 * volume steps, the topmost toggle, shutdown and an auto-update check kept in the INI file.
 * Banners come from coolProtocol into a local banners folder, and changeBanner then cycles through
 * them in a loop that runs until the form is disposed. That loop keeps its state in fields:
 * bannerIndex, bannerPriorityList and the bannerArrayList image cache. Global.isNewBannerProtocol,
 * set by DownloadBanners, picks between two list formats. Settings persist through Global.ini, and
 * each handler catches its own exceptions, showing them only when Global.Debug is above zero.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;
using LormeVik.Library;
using System.Runtime.InteropServices;
using System.Management;
using System.Diagnostics.CodeAnalysis;
using System.IO;


namespace LormeVik.MainForm
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts the splash logo on its own thread so it can run alongside the rest of the form
        /// setup, then sets tooltips from Global strings. The empty catch swallows any failure, so
        /// an exception partway through leaves the later tooltips unset without notice.
        /// </summary>
        private void initializeBeforeLoad()
        {
            try
            {
                startingLogo = new StartingLogo();
                StartingLogoThread = new Thread(new ThreadStart(startingLogo.start));
                StartingLogoThread.Name = "StartingLogoThread";
                StartingLogoThread.Priority = ThreadPriority.Highest;
                StartingLogoThread.Start();
                loadMP3Timer.Enabled = false;
                // The idle setting is multiplied by 1000, so a Global.idleIntervalCheck of 60
                // becomes an IdleTriggerTime of 60000.
                ralnoTraControl1.IdleTriggerTime = Global.idleIntervalCheck * 1000;

                //CoolTips declarations
                toolTip1.SetToolTip(this.closeButton, Global.ToolTips_closeCoolButton);
                toolTip1.SetToolTip(this.minButton, Global.ToolTips_minimize);
                toolTip1.SetToolTip(this.topButton, Global.ToolTips_top);
                toolTip1.SetToolTip(this.volumeDownPictureBox, Global.ToolTips_VolumeDown);
                toolTip1.SetToolTip(this.volumeUpPictureBox, Global.ToolTips_VolumeUp);
                aboutBoxCoolButton.ToolTips = Global.ToolTips_aboutBoxCoolButton;
                mp3CoolButton.ToolTips = Global.ToolTips_mp3CoolButton;
                IMCoolButton.ToolTips = Global.ToolTips_IMCoolButton;
                diyCoolButton.ToolTips = Global.ToolTips_diyCoolButton;
                addressBookCoolButton.ToolTips = Global.ToolTips_addressBookCoolButton;
                historyCoolButton.ToolTips = Global.ToolTips_historyCoolButton;
                closeCoolButton.ToolTips = Global.ToolTips_logout;
                homeCoolButton.ToolTips = Global.ToolTips_homeCoolButton;
                updateCoolButton.ToolTips = Global.ToolTips_updateCoolButton;
                coolButton1.ToolTips = Global.ToolTips_coolButton1;
                scheduleCoolButton.ToolTips = Global.ToolTips_schedule;

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Restores a saved window position for any form from the INI Position section under the
        /// two given keys. It is static, so other windows can share the same clamping rule.
        /// </summary>
        public static void restoreLocation(Form obj, string nameX, string nameY)
        {
            try
            {
                string sx = Global.ini.IniReadValue("Position", nameX);
                string sy = Global.ini.IniReadValue("Position", nameY);

                // A missing key reads as an empty string here, which leaves the form where it
                // already is; text that is not a number makes Int32.Parse throw into the catch
                // below.
                if (sx.Length < 1 || sy.Length < 1)
                    return;

                // The clamp keeps at least half the window inside the virtual screen width and
                // height. For a 400 pixel wide form on a 1920 wide virtual screen, a stored x of
                // 5000 becomes 1720 and an x of -1000 becomes -200.
                int x = Int32.Parse(sx);
                int y = Int32.Parse(sy);

                // boundry testing
                if (x > SystemInformation.VirtualScreen.Width - obj.Size.Width / 2)
                    x = SystemInformation.VirtualScreen.Width - obj.Size.Width / 2;
                else if (x < -obj.Size.Width / 2)
                    x = -obj.Size.Width / 2;
                if (y > SystemInformation.VirtualScreen.Height - obj.Size.Height / 2)
                    y = SystemInformation.VirtualScreen.Height - obj.Size.Height / 2;
                else if (y < -obj.Size.Height / 2)
                    y = -obj.Size.Height / 2;


                // The position is applied only after both axes are clamped.
                obj.Location = new Point(x, y);
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("restoreLocation: " + ex.ToString());
            }
        }

        /// <summary>
        /// Loads every embedded image and icon once, for the hover handlers, the volume control and
        /// the status icons to reuse. A missing resource stream throws, and the images after it
        /// stay unloaded.
        /// </summary>
        private void loadImages()
        {
            try
            {
                volumeUpImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volumeUpDown.volume up.jpg"));
                volumeUpMouseOverImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volumeUpDown.volume up light.jpg"));
                volumeDownImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volumeUpDown.volume down.jpg"));
                volumeDownMouseOverImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volumeUpDown.volume down light.jpg"));
                topButtonImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.titleBar.top1.bmp"));
                topMouseOverButtonImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.titleBar.top2.bmp"));
                minButtonImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.titleBar.min1.bmp"));
                minMouseOverButtonImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.titleBar.min2.bmp"));
                closeButtonImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.titleBar.close1.bmp"));
                closeMouseOverButtonImage = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.titleBar.close2.bmp"));

                // Fifteen images, indices 0 through 14, match the range of the volume field that
                // the volume click handlers step through.
                volumeImages[0] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume0.jpg"));
                volumeImages[1] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume1.jpg"));
                volumeImages[2] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume2.jpg"));
                volumeImages[3] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume3.jpg"));
                volumeImages[4] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume4.jpg"));
                volumeImages[5] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume5.jpg"));
                volumeImages[6] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume6.jpg"));
                volumeImages[7] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume7.jpg"));
                volumeImages[8] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume8.jpg"));
                volumeImages[9] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume9.jpg"));
                volumeImages[10] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume10.jpg"));
                volumeImages[11] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume11.jpg"));
                volumeImages[12] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume12.jpg"));
                volumeImages[13] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume13.jpg"));
                volumeImages[14] = Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.volume.volume14.jpg"));

                // The icon slots are indexed by status: 0 offline, 1 online, 2 away, 3 busy, 4
                // hidden, 5 meeting and 6 meal. They are filled here out of numeric order.
                iconArray[1] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.online.ico"));
                iconArray[0] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.offline.ico"));
                iconArray[2] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.away.ico"));
                iconArray[3] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.busy.ico"));
                iconArray[4] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.hidden.ico"));
                iconArray[5] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.meeting.ico"));
                iconArray[6] = new Icon(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.CoOLIcons.meal.ico"));
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("loadImages: " + ex.ToString());
            }
        }

        /// <summary>
        /// Wires the form-level mouse handlers that drag the borderless window, and the hover
        /// handlers that swap images. The topButton gets no hover handlers because its image shows
        /// the topmost state instead.
        /// </summary>
        private void loadEventHandlers()
        {
            try
            {
                // Global events handler
                this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseDown);
                // MouseUp must be wired along with MouseDown; without it mouseDown would stay true
                // and the window would follow the pointer after the button is released.
                this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseUp);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LoginForm_MouseMove);

                // mouse event handler
                this.minButton.MouseMove += new System.Windows.Forms.MouseEventHandler(Buttons_MouseMove);
                this.minButton.MouseLeave += new System.EventHandler(Buttons_MouseLeave);
                // Only minButton gets a MouseDown handler, and that handler is empty.
                this.minButton.MouseDown += new MouseEventHandler(Buttons_MouseDown);
                this.closeButton.MouseMove += new System.Windows.Forms.MouseEventHandler(Buttons_MouseMove);
                this.closeButton.MouseLeave += new System.EventHandler(Buttons_MouseLeave);
                this.volumeUpPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(Buttons_MouseMove);
                this.volumeUpPictureBox.MouseLeave += new System.EventHandler(Buttons_MouseLeave);
                this.volumeDownPictureBox.MouseLeave += new System.EventHandler(Buttons_MouseLeave);
                this.volumeDownPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(Buttons_MouseMove);

                this.notifyIcon1.Click += new EventHandler(notifyIcon1_Click);
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("loadEventHandlers: " + ex.ToString());
            }
        }

        /// <summary>
        /// On close, sends WM_SETICON with wParam 1 (ICON_BIG) and a zero icon handle to the
        /// top-level owner, which clears its large icon.
        /// </summary>
        private void MainForm_Closed(object sender, System.EventArgs e)
        {
            SendMessage(GetTopLevelOwner(this), WM_SETICON, 1, new IntPtr(0));
        }

        /// <summary>
        /// Checks for an upgrade at most once every three days, keeping its dates in the INI
        /// Updates section as yyyyMMdd strings. These strings compare in the same order as the
        /// dates, so CompareTo works as a date comparison.
        /// </summary>
        private void CheckAutoUpdateThread()
        {
            string lastCheckDate = Global.ini.IniReadValue("Updates", "AutoUpdateLastCheckDate");
            // On the first run, or when the stored value is not exactly eight characters, it only
            // records today's date and returns; no download happens until three days have passed.
            if (lastCheckDate == null || lastCheckDate.Length != 8)
            {
                Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", DateTime.Now.ToString("yyyyMMdd"));
                return;
            }
            string minCheckDate = DateTime.Now.AddDays(-3d).ToString("yyyyMMdd"); // hardcode: current date minus 3 days
            // Proceeds only when the last check is older than today minus three days. A check made
            // exactly three days ago compares equal and is skipped.
            if (lastCheckDate.CompareTo(minCheckDate) < 0)
            {
                SortedList upgradeInfo = LormeVik.Library.Common.extractUpgradeInfo(Global.ccp2.downloadUpgradeInfo());
                // When the download or parse gives null, nothing is written, so the check runs
                // again on the next call.
                if (upgradeInfo != null)
                {
                    string upgradeSkipped = Global.ini.IniReadValue("Updates", "UpgradeSkipped");
                    string lastAutoUpdateDate = Global.ini.IniReadValue("Updates", "LastAutoUpdateDate");
                    // Raises the stored last-update date to Global.neverUpdateBefore when it is
                    // older or missing; an empty string compares lower than any date, so it is
                    // raised too. This means the version date is always compared against at least
                    // that floor.
                    if (lastAutoUpdateDate.CompareTo(Global.neverUpdateBefore) < 0)
                    {
                        lastAutoUpdateDate = Global.neverUpdateBefore;
                        Global.ini.IniWriteValue("Updates", "LastAutoUpdateDate", Global.neverUpdateBefore);
                    }
                    // The check is skipped when the client is already at or past VersionDate, or
                    // when the upgrade is optional (MandatoryUpgrade "0") and the user skipped a
                    // version dated at or after this one. A mandatory upgrade ignores
                    // UpgradeSkipped.
                    if (lastAutoUpdateDate.CompareTo((string)upgradeInfo["VersionDate"]) >= 0
                        || ((string)upgradeInfo["MandatoryUpgrade"] == "0"
                            && upgradeSkipped.Length == 8
                            && upgradeSkipped.CompareTo((string)upgradeInfo["VersionDate"]) >= 0))
                    {
                        // The last-check date is written only on this skip path, so a shown dialog
                        // leaves it unchanged.
                        Global.ini.IniWriteValue("Updates", "AutoUpdateLastCheckDate", DateTime.Now.ToString("yyyyMMdd"));
                        return;
                    }
                    // The dialog is made and shown on the main window's thread: this Mono keeps one caret for the
                    // whole display, and text boxes of two threads would make and free it at once.
                    Common.onOwnThread(this, delegate
                    {
                        Dialogs.Upgrade.UpgradeForm vForm = new LormeVik.Dialogs.Upgrade.UpgradeForm(upgradeInfo);
                        vForm.ShowDialog();
                    }, true);
                }
            }
        }

        private void initRegistrationPanel()
        {
        }

        /// <summary>
        /// Fills the brand combo box from the global list, loading that list first when it is null
        /// or empty.
        /// </summary>
        private void loadMobileType()
        {
            try
            {
                if (Global.objMobileBrandNameList == null || Global.objMobileBrandNameList.Count <= 0)
                {
                    Global.loadGlobalMobileBrandNameList();
                }
                comboBoxBandName.Items.AddRange(Global.objMobileBrandNameList.ToArray());
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("loadMobileType: " + ex.ToString());
            }

        }

        /// <summary>
        /// Shows or hides the tray icon; other code calls this from outside the form.
        /// </summary>
        public void setNotifyIconVisible(bool boolVisible)
        {
            try
            {
                notifyIcon1.Visible = boolVisible;
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("setNotifyIconVisible: " + ex.ToString());
            }
        }

        /// <summary>
        /// Turns off the main feature buttons and, if it has been created, the home panel.
        /// homePanel1 can still be null when this runs before the home panel loads.
        /// </summary>
        public void disableFeatures()
        {
            try
            {
                homeCoolButton.EnableBtn = false;
                IMCoolButton.EnableBtn = false;
                diyCoolButton.EnableBtn = false;
                addressBookCoolButton.EnableBtn = false;
                historyCoolButton.EnableBtn = false;
                
                // The null check lets this run before loadHomePanel has created the panel.
                if (homePanel1 != null)
                    homePanel1.setEnable(false);
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("disableFeatures: " + ex.ToString());
            }
        }


        // Banner operation ***********************************************
        private void DownloadBanners()
        {
            string[] files = null;

            // The folder is created outside the try, so a failure here reaches the caller instead
            // of the catch below.
            if (!Directory.Exists(Application.StartupPath + "\\banners"))
                Directory.CreateDirectory(Application.StartupPath + "\\banners");

            try
            {
                // Run from new protocol
                ArrayList bannerList = coolProtocol.getBannerList();
                // A null or empty list from the server still ends in changeBanner, which then
                // plays whatever is already on disk.
                if (bannerList == null)
                {
                    changeBanner();
                    return;
                }

                // The list is copied into a string array so its first entry can be tested to find
                // the format.
                files = (string[])bannerList.ToArray(typeof(string));
                if (files.GetLength(0) < 1)
                {
                    changeBanner();
                    return;
                }

                // The old format alternates name and size, so the loop steps by two and reads only
                // the names. For example, a list of a.jpg, 1200, b.jpg, 900 requests a.jpg and
                // b.jpg.
                if (files[0].IndexOf("|") == -1) // In the old protocal - forming with file-name,file-size,file-name,file-size etc
                {
                    Global.isNewBannerProtocol = false;
                    for (int i = 0; i < files.Length; i = i + 2)
                    {
                        if (!File.Exists(Application.StartupPath + "\\banners\\" + files[i]))
                        {
                            coolProtocol.getBanner(files[i]);
                        }
                    }
                }
                else // In the new protocol - nn|ff|ll|hh|yyyy-mm-dd|yyyy-mm-dd|AAAA
                {
                    // The flag chosen here decides which branch changeBanner takes for the rest of
                    // its run.
                    Global.isNewBannerProtocol = true;
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Each full row is kept in bannerPriorityList because changeBanner parses
                        // its fields again on every pass.
                        bannerPriorityList.Add(files[i]); // Record the banner priority list

                        string[] row = files[i].Split('|');
                        // A file is requested only when it is not already in the banners folder
                        // and its name is longer than one character; rows with a one-character
                        // name are kept in the list but never requested.
                        if ((!File.Exists(Application.StartupPath + "\\banners\\" + row[0])) && row[0].Length > 1) // nn
                            coolProtocol.getBanner(row[0]);
                    }
                }
                // changeBanner loops until the form is disposed, so the thread that calls
                // DownloadBanners stays inside this call from then on.
                changeBanner();
            }
            catch (Exception ex)
            {
                changeBanner(); //To load the banner from the local disk, not from server
                if (Global.Debug > 0)
                    MessageBox.Show("DownloadBanners: " + ex.ToString());
            }
        }

        /// <summary>
        /// Resets bannerIndex and runs changeBanner on a background thread of lowest priority, so
        /// banner rotation does not hold up the calling thread.
        /// </summary>
        private void playBanner()
        {
            try
            {
                bannerIndex = 0;

                bannerThread = new Thread(new ThreadStart(changeBanner));
                bannerThread.Name = "Banner thread";
                bannerThread.Priority = System.Threading.ThreadPriority.Lowest;
                bannerThread.Start();
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("playBanner: " + ex.ToString());
            }
        }

        // Volume operation ***********************************************
        private void volumeUpPictureBox_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The volume stays within 0 to 14, the index range of volumeImages; at 14 a click
                // does nothing.
                if (volume < 14)
                {
                    volumePictureBox.Image = volumeImages[++volume];
                    // The 0 to 14 step is mapped onto a reversed 0 to 20 scale. Volume 14 gives 20
                    // - 20 = 0, volume 7 gives 20 - 10 = 10, and volume 0 gives 20.
                    int volumeValue = 20 - (int)((double)volume * 20 / 14); //0-20 for setVolumeFromScrollBar

                    if (melrerelMusicPlayerPanel1 != null)
                        melrerelMusicPlayerPanel1.setVolumeFromScrollBar(volumeValue);
                    // The new step is saved at once, so the volume carries over to the next run.
                    Global.ini.IniWriteValue("mp3player", "volume", volume.ToString());
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("volumeUpPictureBox_Click: " + ex.ToString());
            }
        }

        private void volumeDownPictureBox_Click(object sender, System.EventArgs e)
        {
            try
            {
                // At volume 0 the click does nothing, which keeps the pre-decrement from indexing
                // below volumeImages[0].
                if (volume > 0)
                {
                    volumePictureBox.Image = volumeImages[--volume];
                    // Same mapping as the up handler: volume 3 gives 20 - (int)(4.28...) = 16.
                    int volumeValue = 20 - (int)((double)volume * 20 / 14); //0-20 for setVolumeFromScrollBar

                    if (melrerelMusicPlayerPanel1 != null)
                        melrerelMusicPlayerPanel1.setVolumeFromScrollBar(volumeValue);
                    Global.ini.IniWriteValue("mp3player", "volume", volume.ToString());
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("volumeDownPictureBox_Click: " + ex.ToString());
            }
        }

        // Long in fomr operation ***********************************************
        private void LoginForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Records the pointer and form positions only for the left button; these are the
                // reference points for the first MouseMove of the drag.
                if (e.Button == MouseButtons.Left)
                {
                    mouseDown = true;
                    MouseCurrrnetPos = Control.MousePosition;
                    formPos = this.Location;
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("LoginForm_MouseDown: " + ex.ToString());
            }
        }

        /// <summary>
        /// Ends the drag; a right-button release leaves mouseDown unchanged.
        /// </summary>
        private void LoginForm_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                    mouseDown = false;
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("LoginForm_MouseUp: " + ex.ToString());
            }
        }

        /// <summary>
        /// Moves the form by how far the pointer moved since the last event. Starting with the
        /// pointer at (100,100) and the form at (50,50), a move to (110,105) places the form at
        /// (60,55).
        /// </summary>
        private void LoginForm_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (mouseDown)
                {
                    MouseNewPos = Control.MousePosition;
                    formNewPos.X = MouseNewPos.X - MouseCurrrnetPos.X + formPos.X;
                    formNewPos.Y = MouseNewPos.Y - MouseCurrrnetPos.Y + formPos.Y;

                    this.Location = formNewPos;
                    // Both reference points advance after each move, so the next event adds only
                    // the new change; without this the window would move too far.
                    formPos = formNewPos;
                    MouseCurrrnetPos = MouseNewPos;
                }

                // Runs on every mouse move over the form, whether or not a drag is in progress.
                Application_Active(); // Check application is active
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("LoginForm_MouseMove: " + ex.ToString());
            }
        }

        //Buttons Event ***************************************************
        private void Buttons_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (sender == minButton)
                {
                    minButton.Image = minMouseOverButtonImage;
                }
                else if (sender == closeButton)
                {
                    closeButton.Image = closeMouseOverButtonImage;
                }
                else if (sender == volumeUpPictureBox)
                {
                    volumeUpPictureBox.Image = volumeUpMouseOverImage;
                }
                else if (sender == volumeDownPictureBox)
                {
                    volumeDownPictureBox.Image = volumeDownMouseOverImage;
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("Buttons_MouseMove: " + ex.ToString());
            }
        }

        /// <summary>
        /// Restores the normal image for whichever of the four controls the pointer left.
        /// </summary>
        private void Buttons_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                if (sender == minButton)
                {
                    minButton.Image = minButtonImage;
                }
                else if (sender == closeButton)
                {
                    closeButton.Image = closeButtonImage;
                }
                else if (sender == volumeUpPictureBox)
                {
                    volumeUpPictureBox.Image = volumeUpImage;
                }
                else if (sender == volumeDownPictureBox)
                {
                    volumeDownPictureBox.Image = volumeDownImage;
                }
                
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("Buttons_MouseLeave: " + ex.ToString());
            }
        }

        private void Buttons_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Builds the window shape: a black bitmap the size of the form, with the embedded logo
        /// drawn on top. Red is passed as the color key to BitmapToRegion.Convert to make the
        /// form's Region, and the same bitmap becomes the background.
        /// </summary>
        private void setTransparentWindows()
        {
            try
            {
                // TransparencyKey is cleared, so the window's shape comes only from the Region set
                // below and not from color keying.
                this.TransparencyKey = Color.Empty;
                bm = new Bitmap(this.Width, this.Height);
                Graphics shake = Graphics.FromImage(bm);
                Rectangle rect = new Rectangle(0, 0, bm.Width, bm.Height);
                Brush bush = new SolidBrush(Color.Black);
                shake.FillRectangle(bush, rect);
                Logo = new Bitmap(Image.FromStream(GetType().Assembly.GetManifestResourceStream("LormeVik.CommonImages.MainForm.MainForm.png")));
                shake.DrawImage(Logo, 0, 0);
                // The Graphics is disposed before the bitmap is read into a region, so all drawing
                // is finished first.
                shake.Dispose();
                Color transparentColor = Color.Red;
                this.Region = BitmapToRegion.Convert(bm, transparentColor, TransparencyMode.ColorKeyTransparent);
                this.BackgroundImage = bm;
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("setTransparentWindows: " + ex.ToString());
            }
        }

        private void minButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Restores the normal image first, because the button gets no MouseLeave after the
                // window minimizes under the pointer.
                minButton.Image = minButtonImage;
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("minButton_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// On close, deletes the tempimage folder with everything in it, deletes the files directly
        /// inside temp (but not the folder), marks the user offline, removes the tray icon and ends
        /// the process with exit code 1.
        /// </summary>
        private void closeButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                //also clean folder when user Close
                if (Directory.Exists(Application.StartupPath + "\\tempimage"))
                    Directory.Delete(Application.StartupPath + "\\tempimage", true);

                // Also delete file in temp folder if it exists.
                DirectoryInfo dir = new DirectoryInfo(Application.StartupPath + "\\temp\\");
                // The loop under this if is its only statement, so files are removed only when the
                // temp folder exists.
                if (dir.Exists)
                foreach (FileInfo file in dir.GetFiles())
                {
                    File.Delete(file.FullName);
                }

                closeButton.Image = closeButtonImage;
                coolProtocol.offline(Global.mobileNo);
                // Disposing the NotifyIcon removes it from the tray before Environment.Exit stops
                // the process.
                notifyIcon1.Dispose();
                Environment.Exit(1);
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("closeButton_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// Toggles whether the window stays on top; topmostFlag tracks the state and the mouse-over
        /// image marks it as on.
        /// </summary>
        private void topButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (topmostFlag)
                {
                    topmostFlag = false;
                    this.TopMost = false;
                    topButton.Image = topButtonImage;
                }
                else
                {
                    topmostFlag = true;
                    this.TopMost = true;
                    topButton.Image = topMouseOverButtonImage;
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("topButton_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// Checks one parsed banner row and clamps some values in place through ref, so the caller
        /// uses the adjusted values. The banner file name, link and dates are not changed.
        /// </summary>
        private bool verifyBannerParameters(ref string bannerFile, ref int priority, ref int interval, ref string link, ref DateTime startDate, ref DateTime endDate, ref int location)
        {
            // A banner whose file is not yet in the local banners folder is rejected.
            if (!File.Exists(Application.StartupPath + "\\banners\\" + bannerFile))
                return false;

            // Priority can't be out of 20 and 100
            if (priority > 100) { priority = 100; }
            else if (priority < 20) { priority = 20; }

            // Interval can't be out of 7 and 3600
            if (interval < 7) { interval = 7; }
            else if (interval > 3600) { interval = 3600; }

            // End date later than start date
            if (DateTime.Compare(startDate, endDate) > 0)
                return false;

            // At least in one location
            if (location < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Puts a banner into the box on the window's own thread, which made the box and repaints it,
        /// not on the banner thread.
        /// </summary>
        private void showBanner(Image image)
        {
            Common.onOwnThread(bannerPictureBox, delegate { bannerPictureBox.Image = image; }, false);
        }

        /// <summary>
        /// Loops until the form is disposed, showing one banner per pass and advancing bannerIndex.
        /// It runs either on the playBanner thread or on the thread that called DownloadBanners.
        /// Any exception in either branch ends the loop for good.
        /// </summary>
        private void changeBanner()
        {
            string[] bannerFileList = new String[0];

            while (!this.IsDisposed)
            {
                if (Global.isNewBannerProtocol)
                {
                    try
                    {
                        // The modulo lets bannerIndex grow without bound while still cycling
                        // through the rows. An empty list makes it throw, which lands in the catch
                        // and ends the loop.
                        int i = bannerIndex % bannerPriorityList.Count;
                        string[] row = bannerPriorityList[i].ToString().Split('|');

                        // Rows without exactly seven pipe-separated fields are passed over without
                        // parsing; the index still advances at the bottom of the loop.
                        if (row.Length == 7)
                        {
                            string bannerFile = row[0]; //nn - file name
                            int priority = Int32.Parse(row[1]); //ff
                            int interval = Int32.Parse(row[2]); //ll
                            string link = row[3]; //hh
                            // The link is stored globally as soon as a row is parsed, before the
                            // checks below, so it can belong to a row that is then skipped.
                            Global.bannerLink = link;
                            // The start date is set to midnight and the end date to 23:59:59, so a
                            // banner shows through its whole end day. A row such as 2024-1-5
                            // splits on '-' into year, month and day.
                            DateTime startDate = new DateTime(Int32.Parse(row[4].Split('-')[0]), Int32.Parse(row[4].Split('-')[1]), Int32.Parse(row[4].Split('-')[2]), 0, 0, 0); //yyyy-mm-dd
                            DateTime endDate = new DateTime(Int32.Parse(row[5].Split('-')[0]), Int32.Parse(row[5].Split('-')[1]), Int32.Parse(row[5].Split('-')[2]), 23, 59, 59); //yyyy-mm-dd
                            int location = Int32.Parse(row[6]);
                            if (!verifyBannerParameters(ref bannerFile, ref priority, ref interval, ref link, ref startDate, ref endDate, ref location))
                            {
                                // A rejected row waits only 50 ms before the next, so a list of
                                // invalid rows does not spin at full speed.
                                Thread.Sleep(50);
                                bannerIndex++;
                                continue;
                            }

                            int clientLocation = Global.clientLocation;
                            //Show this banner when not logged in, otherwise use Location flag to decide
                            if (!Global.isLogin || ((location & clientLocation) > 0))
                            {
                                if (startDate <= DateTime.Now && DateTime.Now <= endDate)
                                {
                                    Random rand = new Random();
                                    // rand.Next(99) returns 0 to 98, so a priority of 100 always
                                    // shows and a clamped minimum of 20 shows for 20 of the 99
                                    // draws. When the draw fails, or the date is out of range, the
                                    // row is passed over with no sleep.
                                    if (priority > rand.Next(99))
                                    {
                                        if (Global.Debug > 1)
                                            Console.WriteLine(bannerFile);
                                        string path = Application.StartupPath + "/banners/" + bannerFile;
                                        if (File.Exists(path))
                                        {
                                            // Each image is loaded from disk once and cached under
                                            // its path, so later passes reuse it.
                                            if (!bannerArrayList.Contains(path))
                                                bannerArrayList.Add(path, Image.FromFile(path));
                                            int index = bannerArrayList.IndexOfKey(path);
                                            if (index >= 0)
                                                showBanner((Image)bannerArrayList.GetByIndex(index));
                                        }
                                        // The sleep runs even when the file is missing, so a
                                        // banner that won the draw always takes its interval.
                                        Thread.Sleep(interval * 1000);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Global.Debug > 0)
                            MessageBox.Show("changeBanner: " + ex.ToString());
                        break;
                    }
                    bannerIndex++;
                }
                else // Banner protocol is old
                {
                    string interval = "";
                    try
                    {
                        // The folder is listed again on every pass, so files added by
                        // DownloadBanners are picked up without a restart.
                        bannerFileList = Directory.GetFiles(Application.StartupPath + "\\banners");
                        string path = bannerFileList[bannerIndex];
                        if (File.Exists(path))
                        {
                            if (!bannerArrayList.Contains(path))
                                bannerArrayList.Add(path, Image.FromFile(path));
                            int index = bannerArrayList.IndexOfKey(path);
                            if (index >= 0)
                                showBanner((Image)bannerArrayList.GetByIndex(index));
                        }
                        // The interval is the text between the first underscore and the last dot
                        // of the full path; a file named ad_15.jpg in a folder without underscores
                        // gives "15" and a 15 second wait.
                        interval = bannerFileList[bannerIndex].Substring(bannerFileList[bannerIndex].IndexOf("_") + 1, bannerFileList[bannerIndex].LastIndexOf(".") - bannerFileList[bannerIndex].IndexOf("_") - 1);
                        if (bannerIndex < bannerFileList.Length - 1)
                            bannerIndex++;
                        else
                            bannerIndex = 0;
                        // An interval that is empty or longer than five characters falls back to
                        // Global.Delay_Banner. Text that is not a number throws into the catch,
                        // which also ends the loop.
                        if (interval.Length < 1 || interval.Length > 5)
                            Thread.Sleep(Global.Delay_Banner);
                        else
                            Thread.Sleep(Int32.Parse(interval) * 1000);
                    }
                    catch (Exception ex)
                    {
                        // Even on failure the index advances or wraps before the loop ends.
                        if (bannerIndex < bannerFileList.Length - 1)
                            bannerIndex++;
                        else
                            bannerIndex = 0;

                        Thread.Sleep(Global.Delay_Banner);

                        if (Global.Debug > 0)
                            MessageBox.Show("changeBanner2: second [" + interval + "]" + ex.ToString());
                        break;
                    }
                }
            }
        }

        //MP3 Panel operation *******************************************
        private void showSongPanel()
        {
            try
            {
                // Starts the current track only when nothing is playing or paused and
                // CurrentPlayNum points inside the playlist; a paused track is left paused.
                if (melrerelMusicPlayerPanel1.IsStoped() || (!melrerelMusicPlayerPanel1.IsPlaying() && !melrerelMusicPlayerPanel1.IsPaused()))
                {
                    if ((melrerelMusicPlayerPanel1.NumOfFile > 0) && (melrerelMusicPlayerPanel1.NumOfFile > melrerelMusicPlayerPanel1.CurrentPlayNum))
                    {
                        melrerelMusicPlayerPanel1.PlaySelectMusic(melrerelMusicPlayerPanel1.CurrentPlayNum);
                    }
                }
                melrerelMusicPlayerPanel1.Visible = true;
                // The Refresh repaints the form at once so the panel shows without waiting for the
                // next paint.
                this.Refresh();
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("showSongPanel: " + ex.ToString());
            }
        }

        // Home Menu operation *******************************************
        public void showHomeScreen()
        {
            try
            {
                // loadHomePanel runs first because the lines after it use homePanel1 without a
                // null check.
                loadHomePanel();
                loginPanel.Visible = false;
                // usersPanel and the music panel may not exist yet, so they are touched only when
                // not null.
                if (usersPanel != null)
                    usersPanel.SendToBack();
                if (melrerelMusicPlayerPanel1 != null)
                    melrerelMusicPlayerPanel1.Visible = false;
                homePanel1.Visible = true;
                // BringToFront puts the home panel above the other panels in the form's z-order.
                homePanel1.BringToFront();
                this.setTopMenuBarVisible(true);
                this.Refresh();
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("showHomeScreen: " + ex.ToString());
            }
        }
    }
}
