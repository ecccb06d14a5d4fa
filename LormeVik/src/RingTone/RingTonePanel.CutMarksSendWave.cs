/*
 * Lets the user set the ringtone's cut range, pick recipients and a bitrate, send the result, and
 * draw the timeline and waveform. The cut start and stop are pixel positions in doubleInitPos and
 * doubleStopPos. They are mirrored into intStartX and intEndX for the highlight and turned into
 * seconds through secondsPerPixel. Holding a nudge button sets a direction flag and runs
 * timerCutMusic, whose tick moves the marks one pixel at a time; a click steps once. Sending
 * starts uploadRingtone on a worker thread, which in turn runs a waiting window on a third thread
 * and aborts it when conversion ends. Drawing goes into cached bitmaps that the Paint handlers
 * copy, so setting a bitmap to null or raising a draw flag is how a redraw is forced.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using LormeVik.AddressBook;
using LormeVik.Library;
using LormeVik.AddressBook.Dialog;
using System.Timers;
using Timer = System.Windows.Forms.Timer;

namespace LormeVik.RingTone
{
	public partial class RingTonePanel : System.Windows.Forms.UserControl
	{
        #region ======Cutting handles======
        /// <summary>
        /// Runs on each timer interval while a nudge button is held and moves whichever mark its
        /// direction flag names by one pixel. It then updates the matching time box and redraws the
        /// highlight.
        /// </summary>
        private void timerCutMusic_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (timerCutMusic.Enabled)
                {
                    // The start mark moves right only while it is left of the stop position and
                    // the highlight is not collapsed or inverted.
                    if (boolStartCutShiftUp && doubleInitPos < doubleStopPos && intStartX < intEndX)
                    {
                        doubleInitPos++;
                    }

                    // The start mark moves left until it reaches pixel 0.
                    if (boolStartCutShiftDown && doubleInitPos > 0)
                    {
                        doubleInitPos--;
                    }

                    // A stop position parked at the wave box's right edge is pulled back to the
                    // highlight's end. For example, with a width of 400, a doubleStopPos of 400
                    // and an intEndX of 350, it becomes 350 before any nudge applies.
                    if (doubleStopPos == picBoxWave.Width && doubleStopPos != intEndX)
                    {
                        doubleStopPos = intEndX;
                    }

                    // The stop mark can grow up to the wave box's width, which is the last valid
                    // pixel position.
                    if (boolStopCutShiftUp && doubleStopPos < picBoxWave.Width)
                    {
                        doubleStopPos++;
                    }

                    // The stop mark shrinks only while it is still right of the start position, so
                    // the range never inverts through this path.
                    if (boolStopCutShiftDown && doubleStopPos > doubleInitPos && intStartX < intEndX)
                    {
                        doubleStopPos--;
                    }

                    if (boolStartCutShiftUp || boolStartCutShiftDown)
                    {
                        // A collapsed or inverted highlight is first reopened by moving its end to
                        // the old start, so the new start cannot pass it.
                        if (intStartX >= intEndX)
                        {
                            intEndX = intStartX;
                        }
                        // The start pixel also becomes the play cursor and the playback start
                        // time. For example, a doubleInitPos of 120 with a secondsPerPixel of 0.25
                        // gives 30 seconds, which is shown through displayTime.
                        intStartX = (int)doubleInitPos;
                        doubleCurrentPos = doubleInitPos;
                        musicCurrentLocation = doubleInitPos * secondsPerPixel;
                        txtBoxStartCut.Text = displayTime(musicCurrentLocation);
                    }
                    
                    if (boolStopCutShiftUp || boolStopCutShiftDown)
                    {
                        // This mirrors the start-mark case: a crossed highlight is collapsed onto
                        // the end mark before the end takes the new stop pixel.
                        if (intStartX >= intEndX)
                        {
                            intStartX = intEndX;
                        }
                        intEndX = (int) doubleStopPos;
                        // The stop pixel becomes the stop time in seconds by the same
                        // pixels-times-secondsPerPixel rule that the start uses.
                        musicStopLocation = doubleStopPos * secondsPerPixel;
                        txtBoxStopCut.Text = displayTime(musicStopLocation);
                    }

                    // The flag is raised only for the synchronous Refresh, because
                    // drawHighLightBitmap draws marks only while it is set. Nulling the bitmap
                    // makes that method build a fresh one, so the previous highlight is erased
                    // rather than painted over.
                    boolHighLight = true;
                    bitmapHightLight = null;
                    this.picBoxWave.Refresh();
                    boolHighLight = false;
                }
            }
            catch (Exception ee)
            {

                // Every handler here logs the exception to the console and shows it in a message
                // box only when Global.Debug is above zero; the exception is otherwise swallowed.
                System.Console.WriteLine("61 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("timerCutMusic_Tick(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Starts the repeat timer and marks the start-cut as moving right; timerCutMusic_Tick does
        /// the actual stepping until MouseUp clears the flag.
        /// </summary>
        private void btnStartCutShiftUp_MouseDown(object sender, MouseEventArgs e)
        {
            timerCutMusic.Enabled = true;
            boolStartCutShiftUp = true;
        }

        /// <summary>
        /// Stops the repeat and playback and leaves only Play enabled, so the next play begins from
        /// the newly set mark. The three other nudge MouseUp handlers follow this same pattern.
        /// </summary>
        private void btnStartCutShiftUp_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                boolStartCutShiftUp = false;
                timerCutMusic.Enabled = false;
                this.terminatePlayMusicThread();
                this.objMusicPlayer.stopMusic();
                this.btnPlayMusic.EnableBtn =true;
                this.btnPauseMusic.EnableBtn = false;
                this.btnStopMusic.EnableBtn = false;
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("62 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStartCutShiftUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Steps the start position one pixel right, bounded by the stop position. Only
        /// doubleInitPos changes here; the text box and highlight are not refreshed by this
        /// handler.
        /// </summary>
        private void btnStartCutShiftUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.terminatePlayMusicThread();
                if (doubleInitPos < doubleStopPos)
                {
                    doubleInitPos++;
                }
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("63 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStartCutShiftUp_Click(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Starts the repeat timer and marks the start-cut as moving left.
        /// </summary>
        private void btnStartCutShiftDown_MouseDown(object sender, MouseEventArgs e)
        {
            timerCutMusic.Enabled = true;
            boolStartCutShiftDown = true;
        }

        private void btnStartCutShiftDown_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                boolStartCutShiftDown = false;
                timerCutMusic.Enabled = false;
                this.terminatePlayMusicThread();
                this.objMusicPlayer.stopMusic();
                this.btnPlayMusic.EnableBtn = true;
                this.btnPauseMusic.EnableBtn = false;
                this.btnStopMusic.EnableBtn = false;
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("64 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStartCutShiftDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Steps the start position one pixel left, stopping at 0.
        /// </summary>
        private void btnStartCutShiftDown_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.terminatePlayMusicThread();
                if (doubleInitPos > 0)
                {
                    doubleInitPos--;
                }
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("65 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStartCutShiftDown_Click(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Starts the repeat timer and marks the stop-cut as moving right.
        /// </summary>
        private void btnStopCutShiftUp_MouseDown(object sender, MouseEventArgs e)
        {
            timerCutMusic.Enabled = true;
            boolStopCutShiftUp = true;
        }

        private void btnStopCutShiftUp_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                boolStopCutShiftUp = false;
                timerCutMusic.Enabled = false;
                this.terminatePlayMusicThread();
                this.objMusicPlayer.stopMusic();
                this.btnPlayMusic.EnableBtn = true;
                this.btnPauseMusic.EnableBtn = false;
                this.btnStopMusic.EnableBtn = false;
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("66 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStopCutShiftUp_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Steps the stop position one pixel right, up to the wave box's width.
        /// </summary>
        private void btnStopCutShiftUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.terminatePlayMusicThread();

                if (doubleStopPos < picBoxWave.Width)
                {
                    doubleStopPos++;
                }
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("67 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStopCutShiftUp_Click(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Starts the repeat timer and marks the stop-cut as moving left.
        /// </summary>
        private void btnStopCutShiftDown_MouseDown(object sender, MouseEventArgs e)
        {
            timerCutMusic.Enabled = true;
            boolStopCutShiftDown = true;
        }

        private void btnStopCutShiftDown_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                boolStopCutShiftDown = false;
                timerCutMusic.Enabled = false;
                this.terminatePlayMusicThread();
                this.objMusicPlayer.stopMusic();
                this.btnPlayMusic.EnableBtn = true;
                this.btnPauseMusic.EnableBtn = false;
                this.btnStopMusic.EnableBtn = false;
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("68 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStopCutShiftDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Steps the stop position one pixel left, never below the start position.
        /// </summary>
        private void btnStopCutShiftDown_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.terminatePlayMusicThread();
                if (doubleStopPos > doubleInitPos)
                {
                    doubleStopPos--;
                }
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("69 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnStopCutShiftDown_Click(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }
        #endregion

        #region ======Recipient======
        private void btnRecipient_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The address book opens only if the protocol login succeeds; when it fails,
                // nothing happens and the recipient box keeps its text.
                CooLProtocol1 cp1 = new CooLProtocol1();
                if (cp1.login())
                {
                    // The dialog is modal, so getPeopleList is read only after the user closes it.
                    AddrBookForm f = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
                    f.ShowDialog(this);
                    this.setTxtBoxPeople(f.getPeopleList());
                }
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("70 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnRecipient_Click(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }
        #endregion

        #region ======128kbps 64kbps 32kbps======
        /// <summary>
        /// The three bitrate buttons act as a radio group: the chosen one is disabled and the other
        /// two are enabled. The text box holds the value that uploadRingtone later parses into
        /// Global.MP3kbps, and the shown file size is recomputed for it.
        /// </summary>
        private void btn128kbps_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.txtBoxMP3kbps.Text = "128";
                btn128kbps.EnableBtn = false;
                btn64kbps.EnableBtn = true;
                btn32kbps.EnableBtn = true;
                displayMusicFileSize(objMusicPlayer.MusicFile);
            }
            catch (Exception ee)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btn128kbps_Click(object sender, System.EventArgs e) :" + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Selects 64 kbps the same way as the 128 kbps button.
        /// </summary>
        private void btn64kbps_Click(object sender, System.EventArgs e)
        {
            try
            {
                txtBoxMP3kbps.Text = "64";
                btn64kbps.EnableBtn = false;
                btn32kbps.EnableBtn = true;
                btn128kbps.EnableBtn = true;
                displayMusicFileSize(objMusicPlayer.MusicFile);
            }
            catch (Exception ee)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btn64kbps_Click(object sender, System.EventArgs e) :" + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Selects 32 kbps the same way as the 128 kbps button.
        /// </summary>
        private void btn32kbps_Click(object sender, System.EventArgs e)
        {
            try
            {
                txtBoxMP3kbps.Text = "32";
                btn32kbps.EnableBtn = false;
                btn128kbps.EnableBtn = true;
                btn64kbps.EnableBtn = true;
                displayMusicFileSize(objMusicPlayer.MusicFile);
            }
            catch (Exception ee)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btn32kbps_Click(object sender, System.EventArgs e) :" + ee.ToString());
                }
            }
        }
        #endregion

        #region ======Send uploadDiyFile======
        private void btnConfirmSend_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Playback is stopped and the cursor returned to 0 before sending, so the worker
                // thread does not overlap with the player.
                terminatePlayMusicThread();
                objMusicPlayer.stopMusic();
                doubleCurrentPos = 0;
                picBoxTimeLine.Refresh();
                picBoxWave.Refresh();
                btnPlayMusic.EnableBtn = true;
                btnPauseMusic.EnableBtn = false;
                btnStopMusic.EnableBtn = false;

                // A relogin dialog is offered when logged out. Global.isLogin is checked again
                // afterwards, so closing the dialog without logging in skips the send.
                if (!Global.isLogin)
                {
                    new LormeVik.Dialogs.ReLogin.ReLoginDialog().ShowDialog(Global.mainform);
                }

                if (Global.isLogin)
                {
                    // The upload runs on its own thread so that conversion and network work happen
                    // off this handler.
                    Thread uRT = new Thread(new ThreadStart(uploadRingtone));
                    uRT.Name = "uploadRingtone";
                    uRT.Start();

                    #region auto save txtBoxPeople
                    // The recipient list is saved to the address book while the upload thread is
                    // already running.
                    String recipientNo = Global.returnRecipientList(txtBoxPeople.Text, true);
                    AddrBookForm f = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
                    f.autoSaveRecipientNo(recipientNo);
                    #endregion

                    // The send button stays disabled after the Join. The oversize, rejected and
                    // exception paths in uploadRingtone re-enable it; the other paths leave it
                    // disabled.
                    sendingNow = true;
                    this.btnConfirmSend.EnableBtn = false;
                    // Join with a timeout blocks this thread for at most
                    // Global.SendButtonRestoreTime. Work that the worker hands back through
                    // onOwnThread can run only after that.
                    uRT.Join(Global.SendButtonRestoreTime);
                    sendingNow = false;
                }
            }
            catch (Exception ee)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("btnConfirmSend_Click(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        #region ====== WaitingDialog ======
        private void WaitingDialogThread()
        {
            // Kept outside the try so the catch can dispose whatever form was shown.
            Waiting.WaitingForm waitingForm = null;
            try
            {
                // The sender ends this wait by aborting the thread. An abort waits while a finally block
                // runs, so the form is made and shown there until the abort is asked for: the abort then
                // ends the thread outside the window's and GDI+'s code, which it would leave broken.
                try
                {
                }
                finally
                {
                    waitingForm = new Waiting.WaitingForm();
                    waitingForm.Show();
                    // The loop ends as soon as Abort has been requested. DoEvents keeps the
                    // waiting form painted and responsive, since this thread has no message loop
                    // of its own.
                    while ((Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) == 0)
                    {
                        Application.DoEvents();
                        Thread.Sleep(Global.WAITINGSLEEP);
                    }
                }
            }
            catch (Exception e)
            {
                // The abort exception is raised here once the finally block ends. The form is
                // disposed, and the runtime raises the abort again when this catch finishes, which
                // ends the thread.
                if (waitingForm != null)
                {
                    waitingForm.Dispose();
                }
                if (Global.Debug > 1)
                {
                    MessageBox.Show("WaitingDialogThread: " + e.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread started by btnConfirmSend_Click. It filters recipients by
        /// handset support, converts the chosen file to the format to send, checks its size and
        /// uploads it, handing any dialog or control change back through onOwnThread.
        /// </summary>
        private void uploadRingtone()
        {
            Thread wdtThread = new Thread(new ThreadStart (WaitingDialogThread));
            wdtThread.Name = "uploadRingtone wdtThread";
            try
            {
                FileType fileType;
                String filePath;
                String recipient;

                #region 判斷手機型號
                // Recipients come from the text box as a comma-separated list. An empty list skips
                // the support check and ends the send further down.
                fileType = checkMusicFileType(txtBoxFile.Text);
                recipient = Global.returnRecipientList(txtBoxPeople.Text, false);
                ArrayList supportArrList = new ArrayList();
                ArrayList noSupportArrList = new ArrayList();
                if (recipient != String.Empty)
                {
                    ArrayList MobileSupportList = null;
                    // The support list is read with argument 1 for MP3 and WAV files and 256 for
                    // all other types.
                    if (fileType == FileType.MP3 || fileType == FileType.WAV)
                    {
                        MobileSupportList = LormeVik.Library.Common.readSupportMobile(1);
                    }
                    else
                    {
                        MobileSupportList = LormeVik.Library.Common.readSupportMobile(256);
                    }
                    // Each number goes into one of two lists, and only the supported numbers are
                    // kept for sending. For example, "A,B,C" with B unsupported leaves the
                    // recipient as "A,C" and B in the warning list.
                    foreach (String reci in recipient.Split(','))
                    {
                        if (LormeVik.Library.Common.checkRecipientSupport(reci, MobileSupportList))
                        {
                            supportArrList.Add(reci);
                        }
                        else
                        {
                            noSupportArrList.Add(reci);
                        }
                    }
                    recipient = String.Join(",", (String[])supportArrList.ToArray(typeof(String)));
                }
                #endregion

                #region 生成檔案與傳送檔案
                {
                    // Unsupported numbers are listed in a warning, but the send still continues
                    // for the rest.
                    if (noSupportArrList.Count > 0)
                    {
                        String[] strArr = (String[])noSupportArrList.ToArray(typeof(String));
                        // The boxes of this thread open on the panel's thread, which waits in Join meanwhile.
                        Library.Common.onOwnThread(this, delegate { MessageBox.Show(String.Join(",", strArr) + " " + Global.Text_WontSend, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Warning); }, false);
                    }

                    // With nobody left to send to, the method returns before the waiting thread
                    // starts, so the finally block finds it unstarted and leaves it alone.
                    if (recipient == String.Empty)
                    {
                        return;
                    }

                    // Only MP3, WAV and MIDI files can be sent; any other type gets the send-fail
                    // dialog.
                    if (fileType != FileType.MP3 && fileType != FileType.WAV && fileType != FileType.MIDI)
                    {
                        Library.Common.onOwnThread(this, delegate { new LormeVik.Dialogs.SendFail.SendFailDialog().ShowDialog(this); }, false);
                        return;
                    }

                    filePath = "";
                    // The waiting window appears only now, when the conversion is about to begin.
                    wdtThread.Start();
                    // A text that is not a number makes uint.Parse throw, which leads to the outer
                    // catch and the send-fail dialog. The finally block restores the value to 128
                    // in every case.
                    Global.MP3kbps = uint.Parse(txtBoxMP3kbps.Text);
                    if (fileType == FileType.MP3)
                    {
                        try
                        {
                            // Any earlier intermediate WAV is removed before the MP3 is decoded
                            // into it again.
                            if (File.Exists(ringtoneStoreMusicDir + "ZZZZ.wav"))
                            {
                                File.Delete(ringtoneStoreMusicDir + "ZZZZ.wav");
                            }
                            convertMP3ToWAV(txtBoxFile.Text, ringtoneStoreMusicDir + "ZZZZ.wav");
                            TouchFile(ringtoneStoreMusicDir + "ZZZZ.mp3", ringtoneStoreMusicDir + "XXXX");
                            TouchFile(ringtoneStoreMusicDir + "ZZZZ.wav", ringtoneStoreMusicDir + "ZZZZ");
                            convertWAVToMP3(ringtoneStoreMusicDir + "ZZZZ.wav", ringtoneStoreMusicDir + "ZZZZ.mp3");
                            // The re-encoded MP3 is used only when it exists and is not empty;
                            // otherwise the user's original file is sent.
                            if (File.Exists(ringtoneStoreMusicDir + "ZZZZ.mp3") && new FileInfo(ringtoneStoreMusicDir + "ZZZZ.mp3").Length > 0)
                            {
                                filePath = ringtoneStoreMusicDir + "ZZZZ.mp3";
                            }
                            else
                            {
                                filePath = txtBoxFile.Text;
                            }
                        }
                        catch (Exception e)
                        {
                            // If this conversion throws, filePath stays empty. new FileInfo then
                            // rejects the empty path, which sends control to the outer catch and
                            // its fail dialog.
                            if (Global.Debug > 0)
                            {
                                MessageBox.Show("uploadRingtone() | 0 : " + e.ToString());
                            }
                        }
                    }
                    else if (fileType == FileType.WAV)
                    {
                        // A WAV file is always encoded to an MP3 before it is sent.
                        convertWAVToMP3(txtBoxFile.Text, ringtoneStoreMusicDir + "TTTT.mp3");
                        filePath = ringtoneStoreMusicDir + "TTTT.mp3";
                    }
                    else if (fileType == FileType.MIDI)
                    {
                        // A MIDI file is sent unchanged.
                        filePath = txtBoxFile.Text;
                    }
                    // The waiting window is closed as soon as conversion ends, before the size
                    // check and the upload.
                    wdtThread.Abort();

                    FileInfo fileInfo = new FileInfo(filePath);
                    // An oversized file ends the send with a warning and re-enables the send
                    // button.
                    if (fileInfo.Length > (long)Global.MAX_UPLOAD_SIZE)
                    {
                        Library.Common.onOwnThread(this, delegate
                        {
                            btnConfirmSend.EnableBtn = true;
                            MessageBox.Show(Global.Text_MaxUploadSize, Global.Text_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }, false);
                        return;
                    }

                    // The recipient count is counted with CountSubString over the ',' character.
                    // It holds a value only during the upload and is set back to 0 right after.
                    Global.intNoOfRecipientsHasSent = LormeVik.Library.Common.CountSubString(recipient, ',');

                    String xmlStr = new CooLProtocol1().uploadDiyFile(filePath, recipient, 1, txtWapPushMessage.Text);
                    // A positive result from errorHandler with true clears the recipient box and
                    // leaves the send button disabled. Otherwise errorHandler runs again with
                    // false and the button is re-enabled.
                    if (CooLProtocol1.errorHandler(xmlStr, true) > 0)
                    {
                        Library.Common.onOwnThread(this, delegate { txtBoxPeople.Text = ""; }, false);
                    }
                    else
                    {
                        CooLProtocol1.errorHandler(xmlStr, false);
                        Library.Common.onOwnThread(this, delegate { btnConfirmSend.EnableBtn = true; }, false);
                    }
                    Global.intNoOfRecipientsHasSent = 0;
                }
                #endregion

            }
            catch (Exception e)
            {
                if (Global.Debug > 0)
                {
                    MessageBox.Show("uploadRingtone() | 1 : " + e.ToString());
                }
                // Any failure shows the send-fail dialog and re-enables the send button on the
                // panel's thread.
                Library.Common.onOwnThread(this, delegate
                {
                    new LormeVik.Dialogs.SendFail.SendFailDialog().ShowDialog(this);
                    btnConfirmSend.EnableBtn = true;
                }, false);
            }
            finally
            {
                // The bitrate goes back to 128 on every exit, including the early returns, and the
                // waiting thread is aborted if it still reports Running.
                Global.MP3kbps = 128;
                if (wdtThread.ThreadState == System.Threading.ThreadState.Running)
                {
                    wdtThread.Abort();
                }
            }
        }
        #endregion

        #region ======nvTimeLine.cs======
        /// <summary>
        /// Draws the time ruler, scaled to the wave box's width so that the ticks line up with the
        /// curve below. A duration of zero or less is treated as 300 seconds.
        /// </summary>
        private void drawTimeLine(Graphics g)
        {
            try
            {
                double totalsecond = objMusicPlayer.Duration;
                if (totalsecond <= 0)
                {
                    totalsecond = 300;
                }

                int minute = (int)totalsecond / 60;
                int second = (int)totalsecond % 60;
                int period;
                int LineMarkFreq;
                int smallMarkFreq;
                // A clip of a minute or more gets a tick every 10 seconds, a label every 6th tick
                // (each minute) and a longer mark every 3rd tick (each 30 seconds). For example,
                // 150 seconds on a width of 600 gives 4 pixels per second and 40 pixels per tick;
                // ticks 0 to 15 are drawn, with labels "1:00" and "2:00" at ticks 6 and 12.
                if (minute > 0)
                {
                    period = 10;
                    LineMarkFreq = 6;
                    smallMarkFreq = 3;
                }
                else
                {
                    if (second <= 10)//不足10秒
                    {
                        // A clip of 10 seconds or less is scaled by ten so that each tick is a
                        // tenth of a second. For example, 8 seconds on a width of 400 gives 80
                        // ticks 5 pixels apart, and tick 10 is labelled "0:01".
                        totalsecond = totalsecond * 10;
                    }
                    period = 1;
                    LineMarkFreq = 10;
                    smallMarkFreq = 5;
                }

                int y = picBoxTimeLine.Height / 5;
                System.Drawing.Font f = new Font("Microsoft Sans Serif", 8f, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                // Pixels per (possibly scaled) second; xPos is the spacing between ticks, which is
                // period times that.
                float x2Pos = (float)(picBoxWave.Width / totalsecond);
                float xPos = x2Pos * period;

                // The loop includes max, so the last tick falls at or just before the right edge.
                for (int i = 0, max = (int)(totalsecond / period);
                    i <= max;
                    ++i)
                {
                    float x = i * xPos;

                    if (i % LineMarkFreq == 0)
                    {
                        String str;
                        if (i == 0)
                        {
                            str = "0:0";
                        }
                        else if (minute > 0)
                        {
                            str = (i / LineMarkFreq).ToString() + ":00";
                        }
                        else if (second < 10)
                        {
                            str = "0:0" + (i / 10).ToString();
                        }
                        else if (second > 10)
                        {
                            str = "0:" + (i / 10).ToString() + "0";
                        }
                        else
                        {
                            // Exactly 10 seconds is also scaled by ten, so labels run from "0:01"
                            // to "0:09" and the tick-100 label is written as "0:10".
                            if (i / 10 != 10)
                                str = "0:0" + (i / 10).ToString();
                            else
                                str = "0:" + (i / 10).ToString();
                        }

                        // Labelled and mid ticks are 2 pixels longer than the others. The text
                        // starts 10 pixels left of the tick to sit roughly centred under it.
                        g.DrawLine(Pens.White, x, 0, x, y + 2);
                        g.DrawString(str, f, Brushes.White, x - 10, y + 3);

                    }
                    else if (i % smallMarkFreq == 0)
                    {
                        g.DrawLine(Pens.White, x, 0, x, y + 2);
                    }
                    else
                    {
                        g.DrawLine(Pens.White, x, 0, x, y);
                    }
                }
            }
            catch (Exception e1)
            {

                if (Global.Debug > 0)
                {
                    MessageBox.Show("drawTimeLine(Graphics g) : " + e1.ToString());
                }
            }
        }

        /// <summary>
        /// Creates the ruler bitmap on first use but draws into it only while boolDrawTimeLine is
        /// set. It then clears the flag, so later paints reuse the picture unchanged.
        /// </summary>
        private void drawTimeLineBitmap()
        {
            try
            {
                if (timeLineImage == null)
                {
                    timeLineImage = new Bitmap(picBoxTimeLine.Width, picBoxTimeLine.Height);
                }
                Graphics graphicsTimeLine = Graphics.FromImage(timeLineImage);
                if (boolDrawTimeLine)
                {
                    graphicsTimeLine.DrawLine(Pens.White, 0, 0, picBoxWave.Width, 0);
                    drawTimeLine(graphicsTimeLine);
                    boolDrawTimeLine = false;
                }
            }
            catch (System.Exception ee)
            {

                System.Console.WriteLine("72 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("drawTimeLineBitmap() : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Only the yellow cursor is drawn on every paint, so moving doubleCurrentPos needs a
        /// Refresh but no ruler redraw.
        /// </summary>
        private void picBoxTimeLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                this.drawTimeLineBitmap();
                e.Graphics.DrawImage(timeLineImage, 0, 0);
                e.Graphics.DrawLine(Pens.Yellow, (float)doubleCurrentPos, 0f, (float)doubleCurrentPos, (float)picBoxTimeLine.Height);
            }
            catch (System.Exception ee)
            {

                System.Console.WriteLine("73 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("picBoxTimeLine_Paint(object sender, System.Windows.Forms.PaintEventArgs e) : " + ee.ToString());
                }
            }
        }
        #endregion

        #region ======nvWaveCurveImage.cs======
        /// <summary>
        /// Write-only; it stores the number of wave samples that each pixel column represents,
        /// which both drawing methods read from doubleSamplesPerPixel.
        /// </summary>
        private double SamplesPerPixel
        {
            set
            {
                doubleSamplesPerPixel = value;
            }
        }

        // The main Draw method and associated overloads.
        private void Draw(Graphics grfx, Pen pen)
        {
            // A zero ratio means it must be worked out from the sample count over the visible
            // width. For example, 441000 samples over 441 pixels gives 1000 samples per pixel.
            // With no wave loaded, it stays zero.
            try
            {
                // Get the area to draw -- in case we're scrolling.
                RectangleF visBounds = grfx.VisibleClipBounds;

                // Set SamplesPerPixel.
                if (doubleSamplesPerPixel == 0)
                {
                    if(objWaveFile!=null)
                    {
                        SamplesPerPixel = objWaveFile.Data.NumSamples / visBounds.Width;
                    }
                    else
                    {
                        SamplesPerPixel = 0;
                    }
                }

                // Draw x-axis.
                grfx.DrawLine(pen, 0, visBounds.Height / 2, visBounds.Width, visBounds.Height / 2);

                // Flip x-axis and translate origin.
                grfx.TranslateTransform(0, visBounds.Height);
                // After the translate and this flip, y grows upward from the bottom edge, so
                // larger sample values are drawn higher.
                grfx.ScaleTransform(1, -1);

                // Loop through the entire data chunk painting each sample.
                // Should draw only what's visible but we're just testing.
                if (objWaveFile!=null && objWaveFile.Format.BitsPerSample == 16)
                {
                    // Only 16-bit data is drawn as a curve; any other bit depth shows just the
                    // centre axis.
                    Draw16Bit(grfx, pen, visBounds);
                }
            }
            catch (System.Exception ee)
            {

                System.Console.WriteLine("74 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("Draw(Graphics grfx, Pen pen ) : " + ee.ToString());
                }
            }
        }

        // Special case 16-bit mono data.
        // Breaks when samples/pixel == 1.
        private void Draw16Bit(Graphics grfx, Pen pen, RectangleF visBounds)
        {
            // For each pixel column, this finds the lowest and highest sample in that column's
            // slice and draws a vertical segment between them.
            try
            {
                // Initialize.
                int oldX = 0;
                // oldY starts at 0, which also marks "no previous point", so a flat first column
                // draws nothing.
                int oldY = 0;
                int newX = 0;

                // Loop through the visible pixels.
                int imageStart = intOffsetInSamples;
                int imageEnd = (int)(doubleSamplesPerPixel * visBounds.Width + intOffsetInSamples);
                // The end is clamped to the sample count so that a width wider than the data does
                // not run the outer loop past it.
                imageEnd = Math.Min(imageEnd, objWaveFile.Data.NumSamples);

                while (imageStart < imageEnd)
                {
                    // Get the max and min sample values.
                    short max = -32767;
                    short min = 32767;

                    // The loop runs the whole-number ceiling of the ratio. For example, a ratio of
                    // 2.5 reads 3 samples starting at imageStart.
                    for (int i = 0; i < doubleSamplesPerPixel; i++)
                    {
                        max = Math.Max(max, objWaveFile.Data[i + imageStart]);
                        min = Math.Min(min, objWaveFile.Data[i + imageStart]);
                    }

                    // Convert to pixel offsets and draw.
                    int sampleTop = (int)((min + 32768) * visBounds.Height / 65536);
                    int sampleBottom = (int)((max + 32768) * visBounds.Height / 65536);

                    // Drawing stops when there is effectively no sample per pixel.
                    if (doubleSamplesPerPixel > 0.0000000001)
                    {
                        // A slice whose minimum and maximum fall on the same row is joined to the
                        // previous point as a line rather than drawn as a zero-height segment.
                        if (sampleTop == sampleBottom)
                        {
                            if (oldY != 0)
                            {
                                grfx.DrawLine(pen, oldX, oldY, newX, sampleBottom);
                            }
                        }
                        else
                        {
                            grfx.DrawLine(pen, newX, sampleTop, newX, sampleBottom);
                        }
                    }
                    else
                    {
                        return;
                    }
                    // Finish up.
                    oldX = newX;
                    oldY = sampleBottom;
                    newX++;
                    // Each column's start is recomputed from its index rather than added up, so a
                    // fractional ratio does not drift. For example, 2.5 gives starts of 0, 2, 5, 7
                    // and 10 plus the offset.
                    imageStart = (int)(newX * doubleSamplesPerPixel) + intOffsetInSamples;
                }
            }
            catch (System.Exception ee)
            {

                System.Console.WriteLine("75 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("Draw16Bit( Graphics grfx, Pen pen, RectangleF visBounds ) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Creates the highlight bitmap when callers have nulled it, and draws into it only while
        /// boolHighLight is set. A bitmap left in place is reused as it is on later paints.
        /// </summary>
        private void drawHighLightBitmap()
        {
            try
            {
                if (bitmapHightLight == null)
                {
                    bitmapHightLight = new Bitmap(picBoxWave.Width, picBoxWave.Height);
                }
                Graphics g2 = Graphics.FromImage(bitmapHightLight);
                if (boolHighLight)
                {
                    // Both marks are drawn as white lines, with a translucent white fill (alpha
                    // 102 of 255) between them.
                    g2.DrawLine(Pens.White, intStartX, 0, intStartX, picBoxWave.Height);
                    if (intStartX <= intEndX)
                    {
                        // The rectangle always starts at the smaller mark. For example, a start of
                        // 300 and an end of 100 fill from 100 with a width of 200.
                        g2.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(102,255, 255, 255)), intStartX, 0, intEndX - intStartX, picBoxWave.Height);
                    }
                    else
                    {
                        g2.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(102,255, 255, 255)), intEndX, 0, intStartX - intEndX, picBoxWave.Height);
                    }
                    g2.DrawLine(Pens.White, intEndX, 0, intEndX, picBoxWave.Height);
                }
            }
            catch (System.Exception ee)
            {

                System.Console.WriteLine("76 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("drawHighLightBitmap() : " + ee.ToString());
                }
            }
        }

        #region Draw wave curve picture box

        /// <summary>
        /// Creates the wave bitmap when it is missing and redraws the curve only while
        /// boolDrawWaveCurve is set. It then clears the flag, so ordinary paints cost just a copy.
        /// </summary>
        private void drawWaveCurveBitmap()
        {
            try
            {
                if (bitmapWaveCurve == null)
                {
                    bitmapWaveCurve = new Bitmap(picBoxWave.Width, picBoxWave.Height);
                    // A new picture gets the loaded wave's curve, even when a paint that came
                    // before the reset has already used the flag.
                    boolDrawWaveCurve |= objWaveFile != null;
                }
                Graphics g = Graphics.FromImage(bitmapWaveCurve);
                // The green centre axis is drawn into the bitmap on every call, whether or not the
                // curve is redrawn.
                g.DrawLine(new Pen(System.Drawing.Color.FromArgb(50, 255, 50)), 0, picBoxWave.Height / 2, picBoxWave.Width, picBoxWave.Height / 2);
                if (boolDrawWaveCurve)
                {
                    // The ratio is set to zero so that Draw recomputes it for the current width
                    // rather than reusing one from an earlier size.
                    SamplesPerPixel = 0;
                    Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(50, 255, 50));
                    Draw(g, pen);
                    boolDrawWaveCurve = false;

                }
            }
            catch (System.Exception ee)
            {

                System.Console.WriteLine("77 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("drawWaveCurveBitmap() : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// The layers go in a fixed order: curve, then the translucent highlight over it, then the
        /// yellow play cursor on top.
        /// </summary>
        private void picBoxWave_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                this.drawWaveCurveBitmap();
                e.Graphics.DrawImage(bitmapWaveCurve, 0, 0);
                this.drawHighLightBitmap();
                e.Graphics.DrawImage(bitmapHightLight, 0, 0);
                e.Graphics.DrawLine(Pens.Yellow, (float)doubleCurrentPos, 0f, (float)doubleCurrentPos, (float)picBoxWave.Height);
            }
            catch (System.Exception ee)
            {
                System.Console.WriteLine("78 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("picBoxWave_Paint(object sender, System.Windows.Forms.PaintEventArgs e) : " + ee.ToString());
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Raising the flag makes the rebuilt wave picture include the curve at the new size. The
        /// volume bar is kept 15 pixels shorter than the wave box and its scroll bar is set up
        /// again.
        /// </summary>
        private void picBoxWave_Resize(object sender, System.EventArgs e)
        {
            try
            {
                boolDrawWaveCurve = true;
                resetWaveCurvePicture();
                objVolumeScrollBar.Height = picBoxWave.Height - 15;
                initScrollBar();
            }
            catch (Exception ee)
            {
                System.Console.WriteLine("79 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("picBoxWave_Resize(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// Rebuilds the ruler picture for the new size.
        /// </summary>
        private void picBoxTimeLine_Resize(object sender, System.EventArgs e)
        {
            try
            {
                resetTimeLinePicture();
            }
            catch (Exception ee)
            {

                System.Console.WriteLine("80 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("picBoxTimeLine_Resize(object sender, System.EventArgs e) : " + ee.ToString());
                }
            }
        }

        /// <summary>
        /// A press on the wave stops playback, enables the editing buttons and collapses both marks
        /// to the pressed x, so a new selection starts there. The highlight flag is left set, and
        /// the bitmap is nulled so that the refresh draws only the new mark.
        /// </summary>
        private void picBoxWave_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                this.terminatePlayMusicThread();
                this.objMusicPlayer.stopMusic();
                this.btnPlayMusic.EnableBtn = true;
                this.btnPauseMusic.EnableBtn = false;
                this.btnStopMusic.EnableBtn = false;
                this.btnStartCutShiftUp.EnableBtn = true;
                this.btnStartCutShiftDown.EnableBtn = true;
                this.btnStopCutShiftUp.EnableBtn = true;
                this.btnStopCutShiftDown.EnableBtn = true;
                this.btnCutMusic.EnableBtn = true;
                this.btnDeleteMusic.EnableBtn = true;
                this.btnSaveMusic.EnableBtn = true;

                intStartX = intEndX = e.X;

                boolHighLight = true;
                bitmapHightLight = null;
                this.picBoxWave.Refresh();
            }
            catch (System.Exception ee)
            {
                System.Console.WriteLine("81 =" + ee.ToString());
                if (Global.Debug > 0)
                {
                    MessageBox.Show("picBoxWave_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) : " + ee.ToString());
                }
            }
        }
    }
}
