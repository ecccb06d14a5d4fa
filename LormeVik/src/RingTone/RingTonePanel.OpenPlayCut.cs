/*
 * Loads a sound file into the ringtone panel, plays it with a background thread that moves the
 * cursor, and cuts a selected span into a new file that is then reopened. Opening and cutting
 * follow one pattern: a click handler creates objWaiting, starts a worker thread and shows the
 * form modally; the worker does the file work, hands control updates to the panel's thread through
 * Library.Common.onOwnThread, and in its finally waits until objWaiting is visible before hiding
 * it, which ends the modal wait. Playback runs updateTimeLine on playMusicThread, which pause
 * suspends, resume continues and stop terminates. Cut output is written into ringtoneStoreMusicDir
 * as TTTT with the source's extension and then replaces the loaded tune.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using LormeVik.Library.CoolButton;
using LormeVik.Library.MusicClass.MusicFile;
using LormeVik.SaveWarning;
using LormeVik.Waiting;

namespace LormeVik.RingTone
{
    //-------------------------------------------------------------
    // RingTonePanel -> DIY¼ëùÐ - ©Êc
    //-------------------------------------------------------------
    public partial class RingTonePanel : System.Windows.Forms.UserControl
    {
        //-------------------------------------------------------------
        // RingTonePanel -> Event : btnOpenFile_Click
        // ¼Ð¦É╩î║¬ä½
        //-------------------------------------------------------------
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            // Decides whether the current tune may be dropped, then lets the user choose a file
            // and opens it on a worker thread behind the waiting form. Like the other handlers
            // here, it writes any exception to the console and shows it in a message box only when
            // Global.Debug is above zero.
            try
            {
                // Set to true before anything else; the open worker sets it back to false when the
                // chosen file cannot be read.
                Global.boolCanShowRingTonePanel = true;
                
                // When the tune cannot be dropped yet and IsSaveRingTone is true, the user is
                // asked through SaveWarningForm; when IsSaveRingTone is false the tune may be
                // dropped without asking.
                if (!CanDisposeRingTone)
                {
                    if (IsSaveRingTone)
                    {
                        SaveWarningForm frmSaveRingToneWarning = new SaveWarningForm();
                        frmSaveRingToneWarning.ShowDialog(this);
                        // WarningState is compared with the exact strings "Save", "NotSave" and
                        // "Cancel". With "Cancel", or any other value, CanDisposeRingTone stays
                        // false and no file dialog is shown.
                        if (frmSaveRingToneWarning.WarningState == "Save")
                        {
                            // After saveRingTone the tune may be dropped only if IsSaveRingTone
                            // has become false; if it is still true, CanDisposeRingTone stays
                            // false and the open stops here.
                            saveRingTone();
                            CanDisposeRingTone = false;
                            if (!this.IsSaveRingTone)
                            {
                                CanDisposeRingTone = true;
                            }
                        }
                        else if (frmSaveRingToneWarning.WarningState == "NotSave")
                        {
                            CanDisposeRingTone = true;
                        }
                        else if (frmSaveRingToneWarning.WarningState == "Cancel")
                        {
                        }
                    }
                    else
                    {
                        CanDisposeRingTone = true;
                    }
                }

                if (CanDisposeRingTone)
                {
                    // With no earlier file, the dialog starts in defaultSoundPath; after an open,
                    // pathSoundFile holds the full path of the last accepted file and is passed as
                    // InitialDirectory.
                    if (pathSoundFile == string.Empty)
                    {
                        pathSoundFile = defaultSoundPath;
                    }

                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    openFileDialog.RestoreDirectory = true;
                    openFileDialog.AddExtension = true;
                    openFileDialog.CheckFileExists = true;
                    openFileDialog.CheckPathExists = true;
                    openFileDialog.InitialDirectory = pathSoundFile;
                    openFileDialog.Filter = Global.Text_Filter_All_MP3_MIDI_WAV;
                    openFileDialog.DefaultExt = "*.wav";

                    DialogResult userSelect = openFileDialog.ShowDialog();
                    if (userSelect == DialogResult.OK)
                    {
                        // The type is checked before the player touches the file, so an
                        // unsupported file only produces the warning and leaves the current tune
                        // and pathSoundFile as they were.
                        FileType musicFileType = checkMusicFileType(openFileDialog.FileName);

                        if (musicFileType == FileType.NoSupport)
                        {
                            //½uÑôô╣ó(¸½ (Â)
                            MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        // The file is opened in the player only to read Duration for the length
                        // check. Values below 1800 are accepted and anything from 1800 up is
                        // refused with Text_MusicTooLong. In both branches openMusicFile is then
                        // called with string.Empty, and the accepted file is opened again later by
                        // the worker.
                        objMusicPlayer.openMusicFile(openFileDialog.FileName);
                        if (objMusicPlayer.Duration < 1800)
                        {
                            objMusicPlayer.openMusicFile(string.Empty);

                            boolChangeSoundPath = true;
                            // pathSoundFile has to be set before the worker starts, because
                            // threadStartOpenFile reads the file to open from it. The folder, not
                            // the full path, is written to the ini file.
                            pathSoundFile = openFileDialog.FileName;
                            //eXÑôB¼ô¥╬ð┌éöè▄ó(ïbm
                            Global.ini.IniWriteValue("LastOpenDir", "DIYRingToneOpenLastOpenDir", Path.GetDirectoryName(pathSoundFile));

                            resetRingToneForm();

                            // objWaiting must exist before the thread starts, because the worker's
                            // finally block polls objWaiting.Visible. ShowDialog blocks this
                            // handler until the worker hides the form.
                            objWaiting = new WaitingForm();
                            Thread threadOpenFile = new Thread(threadStartOpenFile);
                            threadOpenFile.Name = "OpenMusicFile_Thread";
                            threadOpenFile.Start();
                            if (threadOpenFile.IsAlive)
                            {
                                objWaiting.ShowDialog(this);
                            }
                        }
                        else
                        {
                            objMusicPlayer.openMusicFile(string.Empty);
                            // boolChangeSoundPath is true only on the accepted path; a file that
                            // is too long or a cancelled dialog sets it to false.
                            boolChangeSoundPath = false;
                            MessageBox.Show(Global.Text_MusicTooLong, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        boolChangeSoundPath = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("31 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnOpenFile_Click(object sender, System.EventArgs e) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : threadStartOpenFile
        // §r¥v╚¯╝╬îÁ┼╬
        //-------------------------------------------------------------
        private void threadStartOpenFile()
        {
            // Runs on OpenMusicFile_Thread, and only while boolStartOpenFileThread is set. It
            // clears the old player state, temp files and play thread first, then reads the format
            // from a copy of pathSoundFile and opens the file on the panel's thread. An early
            // return still passes through the finally block, so the waiting form is always hidden.
            if (boolStartOpenFileThread)
            {
                Boolean isOpenFileOK = false;

                try
                {
                    // These calls run before the new file is read, so the old tune's play thread
                    // and player state do not overlap with the new one.
                    resetMusicPlayerObj();
                    deleteTempFiles();
                    terminatePlayMusicThread();
                    FileType musicFileType = checkMusicFileType(pathSoundFile);

                    if (musicFileType == FileType.NoSupport)
                    {
                        return;
                    }

                    // The old wave data is disposed and cleared so that readMusicFileFormat starts
                    // from nothing for the new file.
                    if (objWaveFile != null)
                    {
                        objWaveFile.Dispose();
                        objWaveFile = null;
                    }

                    // The directory and name are joined with no separator, so
                    // ringtoneStoreMusicDir has to end in one. For example, with pathSoundFile
                    // "D:\Music\song.mp3" the copy is ringtoneStoreMusicDir + "song_TempFile.mp3".
                    // The format is read from this copy, not from the user's file.
                    string tempfilepath = ringtoneStoreMusicDir + Path.GetFileNameWithoutExtension(pathSoundFile) + "_TempFile" + Path.GetExtension(pathSoundFile);
                    try
                    {
                        // A copy left over from an earlier run is removed first. A failure here is
                        // only logged, and the following File.Copy overwrites the file in any
                        // case.
                        if (File.Exists(tempfilepath))
                        {
                            File.Delete(tempfilepath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("32.0 = " + ex.ToString());
                    }

                    File.Copy(pathSoundFile, tempfilepath, true);
                    // When readMusicFileFormat returns false, the user sees the unsupported-format
                    // warning and Global.boolCanShowRingTonePanel is set to false.
                    Boolean boolReadMusicFileFormat = readMusicFileFormat(musicFileType, tempfilepath);
                    if (boolReadMusicFileFormat)
                    {
                        string strMusicFile = pathSoundFile;
                        //READ MP3 file
                        if (musicFileType == FileType.MP3)
                        {
                            // For MP3 input, objMP3File is created on first use. When it reports
                            // isVBR, the tune actually played is TEMP.mp3, which convertWAVToMP3
                            // builds from TTTT.wav in the store folder. Otherwise any TEMP.mp3
                            // left from earlier is deleted and the user's file is played directly.
                            if (objMP3File == null)
                            {
                                objMP3File = new MP3File();
                            }

                            if (objMP3File.isVBR())
                            {
                                strMusicFile = ringtoneStoreMusicDir + "TEMP.mp3";
                                convertWAVToMP3(ringtoneStoreMusicDir + "TTTT.wav", strMusicFile);
                            }
                            else
                            {
                                if (File.Exists(ringtoneStoreMusicDir + "TEMP.mp3"))
                                {
                                    File.Delete(ringtoneStoreMusicDir + "TEMP.mp3");
                                }
                            }
                        }
                        // 2012/06/22 : ñ▀¡▒╗┘│£ : ñU©þª═ªn│Èñ@¸ô¡ÿ¯ðè▐╗s
                        // Opened on the panel's own thread, as a cut tune is.
                        Library.Common.onOwnThread(this, delegate
                        {
                            // isOpenFileOK is set to true only at the end of this block, and the
                            // automatic start of playback after the finally block depends on it.
                            // The displayed original path is reset to the user's file with no edit
                            // mark, and both dispose and save flags are set to false for the fresh
                            // tune.
                            objMusicPlayer.openMusicFile(strMusicFile);
                            openNewMusicFileProcedure();


                            boolMusicHasEdited = false;
                            txtBoxOriginalFile.Text = pathSoundFile;
                            originalFilePath = txtBoxOriginalFile.Text;
                            boolCanDisposeRingTone = false;
                            boolSaveRingTone = false;
                            isOpenFileOK = true;
                        }, true);
                    }
                    else
                    {
                        MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Global.boolCanShowRingTonePanel = false;
                    }

                    // The temp copy is removed whether or not the format could be read. A failed
                    // delete is only logged.
                    try
                    {
                        if (File.Exists(tempfilepath))
                        {
                            File.Delete(tempfilepath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("32.1 = " + ex.ToString());
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure during the open gets the same handling as an unreadable
                    // format: the warning is shown and the panel flag is cleared.
                    MessageBox.Show(Global.Text_FormatNotSupported, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Global.boolCanShowRingTonePanel = false;
                    Console.WriteLine("32 =" + ex.ToString());
                    if (Global.Debug > 0)
                    {
                        MessageBox.Show("threadStartOpenFile() : " + ex.ToString());
                    }
                }
                finally
                {
                    //½L«Ó«ÌÑó│u¾þÑó«Ö▓s«Ü╗Ûûnªô░╩¿¸¸
                    while (!objWaiting.Visible)
                    {
                        Thread.Sleep(Global.WAITINGSLEEP);
                    }
                    // The loop above waits in Global.WAITINGSLEEP steps until the modal waiting
                    // form is actually visible, so that hiding it here ends the ShowDialog in
                    // btnOpenFile_Click instead of running before the form appears.
                    objWaiting.Visible = false;
                }

                //°î┼╬Ñ¤ñôÑ╗╦ü║ëÑô║¬Â½D¿ì║¬ä½─│èÉ¼îéûnàMÑòüZúI
                if (isOpenFileOK)
                {
                    // Playback of a newly opened tune starts by calling the Play handler directly
                    // from this worker thread, with null for both arguments. That handler returns
                    // at once if txtBoxFile does not name an existing file.
                    btnPlayMusic_Click(null, null);
                }

                // A collection is forced after every open attempt that passed the thread flag,
                // whether it succeeded or failed.
                GC.Collect();
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Event : btnPlayMusic_Click
        // ┬I¯╚┴╝╚í
        //-------------------------------------------------------------
        private void btnPlayMusic_Click(object sender, EventArgs e)
        {
            // Has two modes, chosen by boolIsPause. From stopped, it puts the cursor back at
            // doubleInitPos, seeks the player to musicCurrentLocation, plays, and starts a new
            // timeline thread. From paused, it resumes both the player and the suspended
            // playMusicThread. Nothing happens unless txtBoxFile names an existing file.
            try
            {
                if (!File.Exists(txtBoxFile.Text))
                {
                    return;
                }

                if (!boolIsPause)
                {
                    doubleCurrentPos = doubleInitPos;
                    picBoxWave.Refresh();
                    picBoxTimeLine.Refresh();
                    txtBoxTime.Text = displayTime(musicCurrentLocation);

                    objMusicPlayer.setPosition(musicCurrentLocation);
                    objMusicPlayer.playMusic();
                    // The flag must be true before the thread starts, because updateTimeLine loops
                    // only while it is set.
                    boolStartPlayMusicThread = true;
                    threadStartPlayMusic();
                }
                else
                {
                    boolIsPause = false;

                    objMusicPlayer.playMusic();
                    if (playMusicThread.IsAlive)
                    {
                        playMusicThread.Resume();
                    }
                }

                // While playing, Play is disabled and Pause and Stop are enabled. The cut-shift,
                // cut, delete and save buttons are all enabled.
                btnPlayMusic.EnableBtn = false;
                btnPauseMusic.EnableBtn = true;
                btnStopMusic.EnableBtn = true;

                btnStartCutShiftUp.EnableBtn = true;
                btnStartCutShiftDown.EnableBtn = true;
                btnStopCutShiftUp.EnableBtn = true;
                btnStopCutShiftDown.EnableBtn = true;

                btnCutMusic.EnableBtn = true;
                btnDeleteMusic.EnableBtn = true;
                btnSaveMusic.EnableBtn = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("33 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnPlayMusic_Click(object sender, System.EventArgs e) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : threadStartPlayMusic
        // º╝¡ØüZú░rúI×ÊÑôîÁ┼╬
        //-------------------------------------------------------------
        private void threadStartPlayMusic()
        {
            // Each call creates a new thread at the highest priority and stores it in
            // playMusicThread, which the pause, resume and stop code act on.
            try
            {
                playMusicThread = new Thread(updateTimeLine);
                playMusicThread.Priority = ThreadPriority.Highest;
                playMusicThread.Name = "PlayMusic_Thread";
                playMusicThread.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine("34 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("threadStartPlayMusic() : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : updateTimeLine
        // °ïùãÑ½Çö°rúI×Ö
        //-------------------------------------------------------------
        private void updateTimeLine()
        {
            // Polls the player every 100 ms until boolStartPlayMusicThread is cleared or the stop
            // point ends the loop. currentPosition moves forward by secondsPerPixel for each
            // redraw, so the view is redrawn at most once per pixel's worth of playback. For
            // example, with secondsPerPixel 0.05 and currentPosition 1.00, the next redraw happens
            // once the player passes 1.05.
            try
            {
                double currentPosition = objMusicPlayer.CurrentPosition;

                while (boolStartPlayMusicThread)
                {
                    // No DoEvents here: this thread owns no window, and on Mono it would take the display's
                    // events from the panel's thread (a scroll there then waits for its event for good).

                    if (objMusicPlayer.CurrentPosition > (currentPosition + secondsPerPixel))
                    {
                        currentPosition = currentPosition + secondsPerPixel;

                        // Sets the cursor pixel in proportion to the waveform's width. For
                        // example, 12 s into a 60 s tune on a 600-pixel box gives 120. The view is
                        // redrawn only while the cursor is left of doubleStopPos. The time text is
                        // built on this thread and only the control updates are passed to the
                        // panel's thread.
                        doubleCurrentPos = objMusicPlayer.CurrentPosition * picBoxWave.Width / objMusicPlayer.Duration;
                        if (doubleCurrentPos < doubleStopPos)
                        {
                            string time = displayTime(objMusicPlayer.CurrentPosition);
                            Library.Common.onOwnThread(this, delegate
                            {
                                txtBoxTime.Text = time;
                                picBoxWave.Refresh();
                                picBoxTimeLine.Refresh();
                            }, false);
                        }
                    }

                    // Both values are rounded to three decimals before they are compared with each
                    // other.
                    double dm = Math.Round(objMusicPlayer.CurrentPosition, 3);
                    double dm2 = Math.Round(musicStopLocation, 3);

                    // Without replay, reaching musicStopLocation stops the player, parks the
                    // cursor at doubleStopPos, enables Play again and disables Pause and Stop. The
                    // break then ends this thread.
                    if (!boolReplay)
                    {
                        if (dm >= dm2)
                        {
                            objMusicPlayer.stopMusic();
                            doubleCurrentPos = doubleStopPos;
                            Library.Common.onOwnThread(this, delegate
                            {
                                picBoxWave.Refresh();
                                picBoxTimeLine.Refresh();
                                txtBoxTime.Text = displayTime(musicStopLocation);

                                btnPlayMusic.EnableBtn = true;
                                btnPauseMusic.EnableBtn = false;
                                btnStopMusic.EnableBtn = false;
                            }, false);
                            break;
                        }
                    }
                    else
                    {
                        // With replay, a position of 0 after rounding, or one at or past the stop
                        // point, sends playback back to musicCurrentLocation and plays again.
                        // currentPosition is reset to that point so the redraw steps start over
                        // from the start of the loop.
                        if (dm == 0 || dm >= dm2)
                        {
                            objMusicPlayer.stopMusic();
                            doubleCurrentPos = doubleInitPos;
                            Library.Common.onOwnThread(this, delegate
                            {
                                picBoxWave.Refresh();
                                picBoxTimeLine.Refresh();
                                txtBoxTime.Text = displayTime(musicCurrentLocation);
                            }, false);

                            objMusicPlayer.setPosition(musicCurrentLocation);
                            objMusicPlayer.playMusic();

                            currentPosition = musicCurrentLocation;
                        }
                    }

                    // This 100 ms sleep sets the polling rate for the stop and loop checks, as
                    // well as the smallest gap between redraws.
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("35 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("updateTimeLine() : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Event : btnPauseMusic_Click
        // Ñ▓ð╚┴╝╚í
        //-------------------------------------------------------------
        private void btnPauseMusic_Click(object sender, EventArgs e)
        {
            // boolIsPause makes the next Play resume instead of restart. The timeline thread is
            // suspended, so the cursor stays where it is. While paused, cut and delete are
            // disabled but save stays enabled.
            try
            {
                if (!File.Exists(txtBoxFile.Text))
                {
                    return;
                }

                boolIsPause = true;

                objMusicPlayer.pauseMusic();
                if (playMusicThread.IsAlive)
                {
                    playMusicThread.Suspend();
                }

                btnPlayMusic.EnableBtn = true;
                btnPauseMusic.EnableBtn = false;
                btnStopMusic.EnableBtn = true;

                btnCutMusic.EnableBtn = false;
                btnDeleteMusic.EnableBtn = false;
                btnSaveMusic.EnableBtn = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("36 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnPauseMusic_Click(object sender, System.EventArgs e) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Event : btnStopMusic_Click
        // ïûÉô╚┴╝╚í
        //-------------------------------------------------------------
        private void btnStopMusic_Click(object sender, EventArgs e)
        {
            // The timeline thread is ended before the player stops, so it cannot redraw after this
            // point. The cursor goes to 0, not to doubleInitPos, and the time box shows the
            // player's position after the stop.
            try
            {
                if (!File.Exists(txtBoxFile.Text))
                {
                    return;
                }

                terminatePlayMusicThread();

                objMusicPlayer.stopMusic();
                txtBoxTime.Text = displayTime(objMusicPlayer.CurrentPosition);
                doubleCurrentPos = 0;
                picBoxWave.Refresh();
                picBoxTimeLine.Refresh();

                btnPlayMusic.EnableBtn = true;
                btnPauseMusic.EnableBtn = false;
                btnStopMusic.EnableBtn = false;

                btnStartCutShiftUp.EnableBtn = true;
                btnStartCutShiftDown.EnableBtn = true;
                btnStopCutShiftUp.EnableBtn = true;
                btnStopCutShiftDown.EnableBtn = true;

                btnCutMusic.EnableBtn = true;
                btnDeleteMusic.EnableBtn = true;
                btnSaveMusic.EnableBtn = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("37 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStopMusic_Click(object sender, System.EventArgs e) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Event : btnReplayMusic_Click
        // ½¼╔─╚┴╝╚í
        //-------------------------------------------------------------
        private void btnReplayMusic_Click(object sender, EventArgs e)
        {
            // Flips boolReplay, which updateTimeLine reads on every pass, so the change also
            // applies to playback already running. Turning replay on shows imgNonReplayBtn and
            // turning it off shows imgReplayBtn.
            try
            {
                if (boolReplay)
                {
                    boolReplay = false;
                    btnReplayMusic.setImage(imgReplayBtn);
                    btnReplayMusic.Refresh();
                }
                else
                {
                    boolReplay = true;
                    btnReplayMusic.setImage(imgNonReplayBtn);
                    btnReplayMusic.Refresh();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("38 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnReplayMusic_Click(object sender, System.EventArgs e) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : musicTimeLeft
        // ¿ÿ«└°ïùãäÅöëós
        //-------------------------------------------------------------
        private double musicTimeLeft()
        {
            // Returns the selection length in seconds, worked out from the start and stop text
            // boxes in "m : ss.ss" form. For example, "1 : 05.50" splits on ':' into "1 " and "
            // 05.50", which parse to 60 + 5.5 = 65.5; with a stop of "1 : 35.50" (95.5) the result
            // is 30. It returns 0 when intStartX equals intEndX, while paused, when any box is
            // empty, or when parsing throws.
            double result = 0;

            try
            {
                if (intStartX == intEndX)
                {
                    result = 0;
                }
                else
                {
                    if (!boolIsPause)
                    {
                        if (txtBoxDuration.Text != string.Empty && txtBoxStartCut.Text != string.Empty && txtBoxStopCut.Text != string.Empty)
                        {
                            string Part0 = txtBoxStartCut.Text.Trim();
                            string[] Part1 = Part0.Split(':');
                            double doubleTimeStartCut = int.Parse(Part1[0]) * 60 + double.Parse(Part1[1]);

                            Part0 = txtBoxStopCut.Text.Trim();
                            Part1 = Part0.Split(':');
                            double doubleTimeStopCut = int.Parse(Part1[0]) * 60 + double.Parse(Part1[1]);

                            result = doubleTimeStopCut - doubleTimeStartCut;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("39 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("musicTimeLeft() : " + ex.ToString());
                }
            }

            return result;
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Event : btnCutMusic_Click
        // ¿ÿ«└╚┴╝╚í
        //-------------------------------------------------------------
        private void btnCutMusic_Click(object sender, EventArgs e)
        {
            // Empty start or stop boxes end the click silently. A selection under one second
            // brings up Text_MP3MinCut. Because musicTimeLeft returns 0 while paused, a cut
            // attempted during a pause is refused with that same warning.
            try
            {
                if (txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
                {
                    return;
                }

                double timeLeft = musicTimeLeft();
                if (timeLeft < 1)
                {
                    MessageBox.Show(Global.Text_MP3MinCut, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Uses the same waiting pattern as the open: objWaiting is created before the
                // worker starts and is hidden by the worker's finally block.
                objWaiting = new WaitingForm();
                Thread threadCutMusic = new Thread(threadStartCutMusic);
                threadCutMusic.Name = "CutMusic_Thread";
                threadCutMusic.Start();
                if (threadCutMusic.IsAlive)
                {
                    objWaiting.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("40 =" + ex.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnCutMusic_Click(object sender, System.EventArgs e) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : threadStartCutMusic
        // ¿ÿ¡╦═ª╦ý╝╬îÁ┼╬
        //-------------------------------------------------------------
        private void threadStartCutMusic()
        {
            // Runs on CutMusic_Thread, and only while boolStartCutMusicThread is set. It stops
            // playback, cuts the file named in txtBoxFile into ringtoneStoreMusicDir as TTTT plus
            // the matching extension, and if that file exists, opens it as the new tune on the
            // panel's thread.
            if (boolStartCutMusicThread)
            {
                try
                {
                    terminatePlayMusicThread();
                    resetMusicPlayerObj();

                    FileType musicFileType = checkMusicFileType(txtBoxFile.Text);
                    if (musicFileType == FileType.NoSupport)
                    {
                        return;
                    }

                    string strTempFile = string.Empty;

                    switch (musicFileType)
                    {
                        case FileType.MP3:
                            strTempFile = "TTTT.mp3";
                            //============================
                            // Ä]¿╦ Tag ¬░╣D┐ÿ╝ë© ¡ÿ¯ðÑ╬¿╙ Windows Media Player ýaüt¥O³Òûô¿Ó
                            //============================
                            try
                            {
                                // The source is copied to two backups before any old TTTT.mp3 is
                                // deleted. This matters when the loaded file is itself TTTT.mp3
                                // from an earlier cut: the delete below would otherwise remove the
                                // input. readMP3File gets one copy and cutMP3File reads bytes from
                                // the other.
                                File.Copy(txtBoxFile.Text, ringtoneStoreMusicDir + "TTTT_Bak.mp3", true);
                                File.Copy(ringtoneStoreMusicDir + "TTTT_Bak.mp3", ringtoneStoreMusicDir + "TTTT_Bak0.mp3", true);

                                try
                                {
                                    // Failures while clearing the old TTTT.mp3 and TTTT.wav are
                                    // only logged, and the cut goes ahead anyway.
                                    if (File.Exists(ringtoneStoreMusicDir + "TTTT.mp3"))
                                    {
                                        TouchFile(ringtoneStoreMusicDir + "TTTT.mp3", ringtoneStoreMusicDir + "XXXX");
                                        File.Delete(ringtoneStoreMusicDir + "TTTT.mp3");
                                        File.Delete(ringtoneStoreMusicDir + "TTTT.wav");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine("Cut 3 = " + ex.ToString());
                                    if (Global.Debug > 0)
                                    {
                                        MessageBox.Show("threadStartCutMusic() | 0 : " + ex.ToString());
                                    }
                                }

                                readMP3File(ringtoneStoreMusicDir + "TTTT_Bak.mp3");
                                cutMP3File(ringtoneStoreMusicDir + "TTTT_Bak0.mp3", ringtoneStoreMusicDir + strTempFile);

                                // Both backups are removed after the cut. Any failure in this
                                // branch is logged and leads to the File.Exists check below.
                                if (File.Exists(ringtoneStoreMusicDir + "TTTT_Bak.mp3"))
                                {
                                    File.Delete(ringtoneStoreMusicDir + "TTTT_Bak.mp3");
                                }
                                if (File.Exists(ringtoneStoreMusicDir + "TTTT_Bak0.mp3"))
                                {
                                    File.Delete(ringtoneStoreMusicDir + "TTTT_Bak0.mp3");
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("41 =threadStartCutMusic ERROR, MP3 = " + ex.ToString());
                                if (Global.Debug > 0)
                                {
                                    MessageBox.Show("threadStartCutMusic() | 1 : " + ex.ToString());
                                }
                            }
                            break;

                        case FileType.WAV:
                            strTempFile = "TTTT.wav";
                            // WAV needs no backup: cutWaveFile writes from the samples already
                            // held in objWaveFile.
                            cutWaveFile(ringtoneStoreMusicDir + strTempFile);
                            break;

                        case FileType.MIDI:
                            strTempFile = "TTTT.mid";
                            try
                            {
                                // MIDI follows the MP3 pattern with a single backup. The backup is
                                // taken before the old TTTT.mid is deleted, so a source that is
                                // itself TTTT.mid is kept.
                                File.Copy(txtBoxFile.Text, ringtoneStoreMusicDir + "TTTT_Bak.mid", true);
                                if (File.Exists(ringtoneStoreMusicDir + "TTTT.mid"))
                                {
                                    File.Delete(ringtoneStoreMusicDir + "TTTT.mid");
                                }

                                readMidiFile(ringtoneStoreMusicDir + "TTTT_Bak.mid");
                                cutMidiFile(ringtoneStoreMusicDir + strTempFile);
                                if (File.Exists(ringtoneStoreMusicDir + "TTTT_Bak.mid"))
                                {
                                    File.Delete(ringtoneStoreMusicDir + "TTTT_Bak.mid");
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("42 =" + ex.ToString());
                                if (Global.Debug > 0)
                                {
                                    MessageBox.Show("threadStartCutMusic() | 2 : " + ex.ToString());
                                }
                            }
                            break;
                    }

                    // The cut tune is opened only if the output file exists. cutWaveFile and
                    // cutMP3File delete their output when they fail.
                    if (File.Exists(ringtoneStoreMusicDir + strTempFile))
                    {
                        // The cut tune is opened on the panel's own thread.
                        Library.Common.onOwnThread(this, delegate
                        {
                            setButtonsDisable();

                            // For example, strTempFile "TTTT.wav" gives ringtoneStoreMusicDir +
                            // "TTTT_TempFile.wav". The format is read from this copy while the
                            // player opens TTTT.wav itself, and the copy is deleted at the end.
                            string tempfilepath = ringtoneStoreMusicDir + Path.GetFileNameWithoutExtension(strTempFile) + "_TempFile" + Path.GetExtension(strTempFile);
                            try
                            {
                                if (File.Exists(tempfilepath))
                                {
                                    File.Delete(tempfilepath);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("43.0 = " + ex.ToString());
                            }

                            File.Copy(ringtoneStoreMusicDir + strTempFile, tempfilepath, true);
                            readMusicFileFormat(musicFileType, tempfilepath);

                            objMusicPlayer.openMusicFile(ringtoneStoreMusicDir + strTempFile);
                            // 2012/06/22 : ñ▀¡▒╗┘│£ : ñU©þª═ªn│Èñ@¸ô¡ÿ¯ðè▐╗s
                            openNewMusicFileProcedure();

                            // The first cut adds "*" to the displayed original path, turning
                            // "D:\Music\song.mp3" into "D:\Music\song.mp3*". Later cuts show the
                            // stored value again, so the mark never doubles.
                            if (!boolMusicHasEdited)
                            {
                                boolMusicHasEdited = true;
                                txtBoxOriginalFile.Text = originalFilePath + "*";
                                originalFilePath = txtBoxOriginalFile.Text;
                            }
                            else
                            {
                                txtBoxOriginalFile.Text = originalFilePath;
                            }

                            //2012/03/06 ¡ò§«¥Û««¡û : CR
                            boolCanDisposeRingTone = false;
                            // boolSaveRingTone becomes true here, whereas a fresh open sets it to
                            // false.
                            boolSaveRingTone = true;

                            try
                            {
                                if (File.Exists(tempfilepath))
                                {
                                    File.Delete(tempfilepath);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine("43.1 = " + ex.ToString());
                            }
                        }, true);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("43 =" + ex.ToString());
                    if (Global.Debug > 0)
                    {
                        MessageBox.Show("threadStartCutMusic() | 3 : " + ex.ToString());
                    }
                }
                finally
                {
                    //½L«Ó«ÌÑó│u¾þÑó«Ö▓s«Ü╗Ûûnªô░╩¿¸¸
                    while (!objWaiting.Visible)
                    {
                        Thread.Sleep(Global.WAITINGSLEEP);
                    }
                    // As in the open worker, the form is hidden only after it has become visible,
                    // which releases the ShowDialog in btnCutMusic_Click.
                    objWaiting.Visible = false;
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : cutWaveFile
        // ¿ÿ¡▓þÑÄöâÑô
        //-------------------------------------------------------------
        private void cutWaveFile(string strOutputFile)
        {
            // Writes a new WAV file made of the original header fields, a data chunk holding only
            // the selected samples, and any bytes that followed the data chunk in the source.
            try
            {
                if (strOutputFile == string.Empty)
                {
                    return;
                }

                if (txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
                {
                    return;
                }

                string Part0 = txtBoxStartCut.Text.Trim();
                string[] Part1 = Part0.Split(':');
                double doubleTimeStartCut = int.Parse(Part1[0]) * 60 + double.Parse(Part1[1]);

                Part0 = txtBoxStopCut.Text.Trim();
                Part1 = Part0.Split(':');
                double doubleTimeStopCut = int.Parse(Part1[0]) * 60 + double.Parse(Part1[1]);

                // Seconds are turned into sample indices as time × AverageBytesPerSec × 8 /
                // BitsPerSample. For 44.1 kHz stereo 16-bit audio, 176400 × 8 / 16 = 88200 per
                // second, so a start of 2.5 s gives index 220500.
                int intCutStart = (int)(doubleTimeStartCut * objWaveFile.Format.AverageBytesPerSec * 8 / objWaveFile.Format.BitsPerSample);
                int intCutEnd = (int)(doubleTimeStopCut * objWaveFile.Format.AverageBytesPerSec * 8 / objWaveFile.Format.BitsPerSample);

                // The exact texts for the very start and for the full duration replace the
                // computed indices with 0 and NumSamples, so a whole-file selection loses nothing
                // to truncation.
                if (txtBoxStartCut.Text == "0 : 00.00")
                {
                    intCutStart = 0;
                }
                if (txtBoxStopCut.Text == txtBoxDuration.Text)
                {
                    intCutEnd = objWaveFile.Data.NumSamples;
                }

                // When the end index is not past the start, no file is created at all.
                if (intCutEnd > intCutStart)
                {
                    using (FileStream FileStreamSave = new FileStream(strOutputFile, FileMode.Create))
                    {
                        // Two bytes for each sample the loop below copies.
                        int iDataSize = (intCutEnd - intCutStart) * 2;

                        // The header fields are copied from objWaveFile in on-disk order: the RIFF
                        // id, size and format, then the fmt id, size, tag, channels, sample rate,
                        // byte rate, block align and bit depth.
                        BinaryWriter BinaryWriterSave = new BinaryWriter(FileStreamSave);
                        BinaryWriterSave.Write(objWaveFile.Riff.RiffID);
                        // The RIFF size counts what follows it: "WAVE", the fmt and data chunks and
                        // the bytes after them.
                        BinaryWriterSave.Write(4 + 8 + objWaveFile.Format.FmtSize + 8 + iDataSize + objWaveFile.RemainData.Size);
                        BinaryWriterSave.Write(objWaveFile.Riff.RiffFormat);
                        BinaryWriterSave.Write(objWaveFile.Format.FmtID);
                        BinaryWriterSave.Write(objWaveFile.Format.FmtSize);
                        BinaryWriterSave.Write(objWaveFile.Format.FmtTag);
                        BinaryWriterSave.Write(objWaveFile.Format.Channels);
                        BinaryWriterSave.Write(objWaveFile.Format.SamplesPerSec);
                        BinaryWriterSave.Write(objWaveFile.Format.AverageBytesPerSec);
                        BinaryWriterSave.Write(objWaveFile.Format.BlockAlign);
                        BinaryWriterSave.Write(objWaveFile.Format.BitsPerSample);

                        // Any fmt bytes beyond the 16 written above are filled with zeros so the
                        // written length matches FmtSize; a FmtSize of 18, for example, adds two
                        // zero bytes. A FmtSize below 16 makes the array size negative, which
                        // throws and takes the cleanup path.
                        byte[] ExtraData = new byte[objWaveFile.Format.FmtSize - 16];
                        BinaryWriterSave.Write(ExtraData);

                        BinaryWriterSave.Write(objWaveFile.Data.DataID);
                        BinaryWriterSave.Write(iDataSize);

                        for (; intCutStart < intCutEnd; intCutStart++)
                        {
                            BinaryWriterSave.Write(objWaveFile.Data[intCutStart]);
                        }

                        // The bytes after the source's data chunk are appended unchanged, which
                        // matches the RemainData.Size term counted in the RIFF size.
                        for (int i = 0; i < objWaveFile.RemainData.Size; i++)
                        {
                            BinaryWriterSave.Write(objWaveFile.RemainData[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("44 =" + ex.ToString());
                // A cut that fails leaves no output, so the caller does not open a partial or
                // earlier file as the cut tune.
                File.Delete(strOutputFile);
                if (Global.Debug > 0)
                {
                    MessageBox.Show("cutWaveFile(string strOutputFile) : " + ex.ToString());
                }
            }
        }

        //-------------------------------------------------------------
        // RingTonePanel -> Function : cutMP3File
        // ¿ÿ¡┼èÉ╗╝ï
        //-------------------------------------------------------------
        private void cutMP3File(string strInputFile, string strOutputFile)
        {
            // Copies the bytes between two positions reported by objMP3File. Times are turned into
            // indices by dividing by 0.026 and truncating: 10 s gives 384 and 20 s gives 769. The
            // start text "0 : 00.00" uses index 1, and a stop equal to the duration text uses
            // objMP3File.Length - 1.
            FileStream fileStreamMP3 = null;

            try
            {
                if (strInputFile == string.Empty || strOutputFile == string.Empty)
                {
                    return;
                }

                if (txtBoxStartCut.Text == string.Empty || txtBoxStopCut.Text == string.Empty)
                {
                    return;
                }

                if (!File.Exists(strInputFile))
                {
                    return;
                }

                string Part0 = txtBoxStartCut.Text.Trim();
                string[] Part1 = Part0.Split(':');
                double doubleTimeStartCut = int.Parse(Part1[0]) * 60 + double.Parse(Part1[1]);

                Part0 = txtBoxStopCut.Text.Trim();
                Part1 = Part0.Split(':');
                double doubleTimeStopCut = int.Parse(Part1[0]) * 60 + double.Parse(Part1[1]);

                int intCutStart = (int)(doubleTimeStartCut / 0.026);
                int intCutEnd = (int)(doubleTimeStopCut / 0.026);

                if (txtBoxStartCut.Text == "0 : 00.00")
                {
                    intCutStart = 1;
                }
                if (txtBoxStopCut.Text == txtBoxDuration.Text)
                {
                    intCutEnd = objMP3File.Length - 1;
                }

                // The input stream comes from objMP3File, and the finally block closes it on every
                // exit, including the early returns above it.
                fileStreamMP3 = objMP3File.getMP3FileStream(strInputFile);

                long MP3EndPosition = objMP3File.Position(intCutEnd);

                // Nothing is written unless the end offset lies after the start offset.
                if (MP3EndPosition > objMP3File.Position(intCutStart))
                {
                    using (FileStream fileStreamSaveMP3 = new FileStream(strOutputFile, FileMode.Create))
                    {
                        fileStreamMP3.Position = objMP3File.Position(intCutStart);

                        // The test is <=, so the byte at MP3EndPosition is included. Bytes are
                        // copied one at a time from the start offset.
                        while (fileStreamMP3.Position <= MP3EndPosition)
                        {
                            fileStreamSaveMP3.WriteByte((byte)fileStreamMP3.ReadByte());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // File.Delete does not throw when the output was never created, so this cleanup
                // also runs after failures that happen before the output stream opens.
                Console.WriteLine("45 =cutMP3File = " + ex.ToString());
                // A cut that fails leaves no output, so the caller does not open a partial file
                // as the cut tune.
                File.Delete(strOutputFile);
                if (Global.Debug > 0)
                {
                    MessageBox.Show("cutMP3File(string strInputFile, string strOutputFile) : " + ex.ToString());
                }

            }
            finally
            {
                if (fileStreamMP3 != null)
                {
                    fileStreamMP3.Close();
                }
            }
        }
    }
}
