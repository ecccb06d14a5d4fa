/*
 * Event handlers for the wallpaper editor panel. They cover new, open and save; cut, copy and
 * paste through a selection box; undo and redo; a blinking text caret; recipient entry and
 * sending; MIDI preview and volume; and F1 help. Editing works on the shared working `bitmap` and
 * on `coolImage`, which holds the zoom ratio and the undo history. `internalPictureBox` serves as
 * the on-screen selection, in zoomed coordinates, and `clipboardBitmap` holds the copied pixels,
 * gated by `blnhaveRect` and `blnIsClipboardActive`. The flags `boolCanDisposeWallPaper` and
 * `boolSaveWallPaper` are set by the file handlers and decide whether recipient edits auto-select
 * the phone brand and model.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;

using LormeVik.Library;
using LormeVik.Library.CoolButton;
using LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer;
using LormeVik.INI;
using LormeVik.AddressBook.Dialog;

namespace LormeVik.WallPaperForm
{
    public partial class WallPaperPanel : UserControl
    {

        #region Definitions
        /// <summary>
        /// Tool identifiers numbered from 0 (`none`) upward in declaration order, so the order of
        /// the members fixes their integer values.
        /// </summary>
        private enum graphicTools
        {
            none = 0, selection, zoom, zoomOut, eraser, dropper, brush, bucket, typing, line, rectangle, ellipse, horzontialFlip, verticalFlip
        }

        /// <summary>
        /// In-place image operations numbered from 0 in declaration order; inserting a member
        /// shifts the values of every member after it.
        /// </summary>
        private enum inplace_functions
        {
            equalize = 0, expandcontrast, gammabrighten, negative, flip, sharpengentle, mirror, poster, removenoise, blur, sharpen, addgrid, exchangelevels
        }

        /// <summary>
        /// These parameters are static, so a change made through any panel instance is seen by all
        /// instances.
        /// </summary>
        static int gridsize = 10;
        static int levels    = 5;

        static int min = 20;
        static int max = 240;
        static int magnification = 200;

        static int excmin = 0;
        static int excmax = 255;
        static int newval = 255;

        static double angle = 15;
        static double gamma = 0.8;
        #endregion

        #region Common Toolbar Button Events
        /// <summary>
        /// Clears any active selection before opening the modal template form, which is given this
        /// panel. The form is disposed once it closes, and `releaseMemory` runs afterwards.
        /// </summary>
        private void templateToggleButton_Click(object sender, EventArgs e)
        {
            cancelSelectionBox();
            frmTemplate t = new frmTemplate(this);
            t.ShowDialog();
            t.Dispose();
            releaseMemory();
        }

        private void newFileCoolButton_Click(object sender, System.EventArgs e)
        {
            // A false result from the save prompt aborts creating the new image, and the earlier
            // mobile setting is put back first.
            if (!saveCurrentWorkandContinue())
            {
                restorePreviousMobileSetting();
                return;
            }
            configureImageEditor(false);
            hideInternalPictureBox();
            newImage();

            // This flag combination (dispose true, save false) is the one
            // `txtBoxPeople_TextChanged` needs before it auto-selects the brand and model combos.
            boolCanDisposeWallPaper = true;
            boolSaveWallPaper = false;
        }

        private void openFileCoolButton_Click(object sender, EventArgs e)
        {
            Stream myStream;

            string fileName;
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Filter = Global.Text_Filter_AllImage;

            // Falls back to the user's My Pictures folder when no wallpaper path is remembered
            // yet.
            if (pathWallPaperFile == string.Empty)
                pathWallPaperFile = System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            openFileDialog1.InitialDirectory = pathWallPaperFile;

            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = false;

            // The wait cursor is set before the dialog opens, and it is reset after the try block
            // whatever the outcome.
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The stream only confirms that the chosen file can be opened. It is closed
                    // before `openFile` reads the file again by its path.
                    if ((myStream = openFileDialog1.OpenFile()) != null)
                    {
                        fileName = openFileDialog1.FileName;

                        boolCanChangeFilePath = true;
                        pathWallPaperFile = fileName;
                        // Persists the folder of the chosen file to the INI file so it can be
                        // reused as the starting folder.
                        iniFile.IniWriteValue("LastOpenDir",
                            "DIYWallPaperOpenLastOpenDir", Path.GetDirectoryName(pathWallPaperFile));

                        lastDir = openFileDialog1.FileName;

                        myStream.Close();

                        openFile(fileName);
                    }
                }
            }
            catch
            {
                // Any exception from the dialog, the INI write or `openFile` is reported as an
                // unsupported format.
                MessageBox.Show(Global.Text_FormatNotSupported);
            }

            System.Windows.Forms.Cursor.Current = Cursors.Default;
            // Cleared after every outcome, cancel included, which stops the recipient box from
            // auto-selecting brand and model.
            boolCanDisposeWallPaper = false;
        }

        private void saveFileCoolButton_Click(object sender, EventArgs e)
        {
            Stream myStream;
            string fileName;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = Global.Text_Filter_BMP_GIF_JPG_PNG_TIFF_IMAGE_All;
            // FilterIndex is 1-based, so this preselects the third entry of the filter string.
            saveFileDialog1.FilterIndex = 3;
            saveFileDialog1.RestoreDirectory = false;

            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // `OpenFile` creates or truncates the chosen file. That stream is closed right
                // away, and the native `saveimagefile` then writes the image by file name.
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {
                    fileName = saveFileDialog1.FileName;
                    myStream.Close();
                    unsafe
                    {
                        // Pins `vimage` so its address stays valid while the native conversion and
                        // save routines use the pointer; the pin ends with the block.
                        fixed (vicwin.imgdes* t = &vimage)
                        {
                            // Rebuilds the working `bitmap` at the `coolImage` size from the
                            // current `TheBitmap`, then converts it into the pinned image
                            // descriptor before saving.
                            bitmap = new Bitmap(coolImage.TheBitmap, coolImage.Width, coolImage.Height);
                            Graphics g = Graphics.FromImage(bitmap);
                            g.DrawImage(coolImage.TheBitmap, new Rectangle(0, 0, coolImage.Width, coolImage.Height));
                            bitmapToVicimage(bitmap, t);
                            int ret = vicwinex.saveimagefile(fileName, t);
                            // Both flags are cleared only when the save succeeds.
                            if (ret == 0)
                            {
                                boolCanDisposeWallPaper = false;
                                boolSaveWallPaper = false;
                            }
                            // Any nonzero native result goes to `error_handler` with the file
                            // name, and the dirty flags stay as they were.
                            if (ret != 0)
                                error_handler(ret, fileName);
                        }
                    }
                }
            }
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Toolbox Event Handlers
        private void cutCoolButton_Click(object sender, EventArgs e)
        {

            // Acts only while a selection box exists. `blnhaveRect` is cleared at the end, so a
            // second cut needs a new selection.
            if (blnhaveRect)
            {
                Rectangle recPic;
                Bitmap srcBmp = new Bitmap(bitmap);
                // Maps the selection box from zoomed screen pixels to image pixels. For example,
                // at ZoomRatio 2 a box with Left 40 and Width 100 becomes x 20 and width 50.
                recPic = new Rectangle((int)(internalPictureBox.Left / coolImage.ZoomRatio), (int)(internalPictureBox.Top / coolImage.ZoomRatio), (int)(internalPictureBox.Width / coolImage.ZoomRatio), (int)(internalPictureBox.Height / coolImage.ZoomRatio));

                // Truncation can turn a thin box into zero width or height; for example, a width
                // of 1 at ratio 2 gives 0. In that case the clone is skipped and the previous
                // `clipboardBitmap` stays.
                if ((int)(internalPictureBox.Width / coolImage.ZoomRatio) != 0 && (int)(internalPictureBox.Height / coolImage.ZoomRatio) != 0)
                    clipboardBitmap = srcBmp.Clone(recPic, srcBmp.PixelFormat);

                internalPictureBox.Visible = false;
                mainPictureBox.Invalidate();

                Graphics graphics = Graphics.FromImage(srcBmp);
                // Draws `drawRect` over the cut area in the background colour on the copy
                // `srcBmp`, leaving the live `bitmap` untouched until the swap below.
                drawRect.Color = backColorLabel.BackColor;
                drawRect.StartX = recPic.Left;
                drawRect.StartY = recPic.Top;
                drawRect.EndX = recPic.Left + recPic.Width;
                drawRect.EndY = recPic.Top + recPic.Height;
                drawRect.Draw(graphics);
                graphics.Dispose();

                // The edited copy is drawn onto a fresh bitmap made from `bitmap`, which then
                // replaces `bitmap`. Its colour depth is adjusted by `convertImageColorBit`, and
                // the image is marked dirty.
                Bitmap dstBmp = copyBitmapFromHbitmap(bitmap);
                graphics = Graphics.FromImage(dstBmp);
                graphics.DrawImage(srcBmp, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0,
                    0, srcBmp.Width, srcBmp.Height), GraphicsUnit.Pixel);

                graphics.Dispose();

                bitmap = dstBmp;
                convertImageColorBit(ref bitmap);

                setDirty();
                blnhaveRect = false;
                // Set even when the clone was skipped, so paste then uses whatever
                // `clipboardBitmap` held before.
                blnIsClipboardActive = true;
            }
        }

        private void copyCoolButton_Click(object sender, EventArgs e)
        {
            // Uses the same zoom-to-image mapping as cut but leaves the image unchanged. Unlike
            // cut, it leaves `blnhaveRect` set.
            if (blnhaveRect)
            {
                Rectangle recPic;
                Bitmap srcBmp = new Bitmap(bitmap);
                recPic = new Rectangle((int)(internalPictureBox.Left / coolImage.ZoomRatio), (int)(internalPictureBox.Top / coolImage.ZoomRatio), (int)(internalPictureBox.Width / coolImage.ZoomRatio), (int)(internalPictureBox.Height / coolImage.ZoomRatio));
                if ((int)(internalPictureBox.Width / coolImage.ZoomRatio) != 0 && (int)(internalPictureBox.Height / coolImage.ZoomRatio) != 0)
                    clipboardBitmap = srcBmp.Clone(recPic, srcBmp.PixelFormat);

                internalPictureBox.Visible = false;
                mainPictureBox.Invalidate();
                blnIsClipboardActive = true;
            }
        }

        private void pasteCoolButton_Click(object sender, EventArgs e)
        {
            // Shows the clipboard pixels as a floating selection box. The box size is the
            // clipboard size times the zoom; for example, a 50×30 clip at ratio 2 gives a 100×60
            // box.
            if (blnIsClipboardActive)
            {
                internalPictureBox.Visible = true;
                internalPictureBox.Width = (int)(clipboardBitmap.Width * coolImage.ZoomRatio);
                internalPictureBox.Height = (int)(clipboardBitmap.Height * coolImage.ZoomRatio);
                // Adjusts the stored clipboard bitmap in place through `ref`, before it is scaled
                // into the box image.
                convertImageColorBit(ref clipboardBitmap);
                Bitmap t;
                t = new Bitmap(internalPictureBox.Width, internalPictureBox.Height);
                Graphics g = Graphics.FromImage(t);
                g.DrawImage((Image)clipboardBitmap, new Rectangle(0, 0, internalPictureBox.Width, internalPictureBox.Height), new Rectangle(0, 0, clipboardBitmap.Width, clipboardBitmap.Height), GraphicsUnit.Pixel);
                internalPictureBox.Image = t;
                // Centres the box in the main picture box. With a width of 400 and a box of 100,
                // Left becomes (400 - 100) / 2 = 150.
                internalPictureBox.Left = (mainPictureBox.Width - internalPictureBox.Width) / 2;
                internalPictureBox.Top = (mainPictureBox.Height - internalPictureBox.Height) / 2;
                // Marks the pasted box as the current selection, so cut and copy can act on it.
                blnhaveRect = true;
                isPastedFromClipboard = true;
            }
        }

        private void undoCoolButton_Click(object sender, EventArgs e)
        {
            if (coolImage.CanUndo)
            {
                hideInternalPictureBox();
                coolImage.Undo();
                // After `coolImage` steps back, the working `bitmap` is rebuilt at the restored
                // size. It is filled white first so transparent areas of `TheBitmap` show as
                // white.
                bitmap = new Bitmap(coolImage.Width, coolImage.Height);
                Graphics g = Graphics.FromImage(bitmap);
                
                Brush b = new SolidBrush(Color.White);
                g.FillRectangle(b, 0, 0, coolImage.Width, coolImage.Height);
                b.Dispose();

                g.DrawImage(coolImage.TheBitmap, new Rectangle(0, 0, coolImage.Width, coolImage.Height), new Rectangle(0, 0, coolImage.TheBitmap.Width, coolImage.TheBitmap.Height), GraphicsUnit.Pixel);
                g.Dispose();
                // The picture box, the temp bitmap and the inner panel are resized to the restored
                // image size times the zoom. `Update` then forces an immediate repaint.
                mainPictureBox.Width = (int)(coolImage.Width * coolImage.ZoomRatio);
                mainPictureBox.Height = (int)(coolImage.Height * coolImage.ZoomRatio);
                createOrResizeTempBitmapForMainPictureBox();
                internalPanel.Width = mainPictureBox.Width;
                internalPanel.Height = mainPictureBox.Height;
                copyBitMapToPictureBox(mainPictureBox);
                mainPictureBox.Update();
                
                // Only undo sets this flag; redo leaves it as it is.
                isAfterUndo = true;
            }
        }

        private void redoCoolButton_Click(object sender, EventArgs e)
        {
            // Mirrors undo step for step: it rebuilds the white-backed `bitmap` from the redone
            // `coolImage` and resizes the views to match.
            if (coolImage.CanRedo)
            {
                hideInternalPictureBox();
                coolImage.Redo();
                bitmap = new Bitmap(coolImage.Width, coolImage.Height);
                Graphics g = Graphics.FromImage(bitmap);

                Brush b = new SolidBrush(Color.White);
                g.FillRectangle(b, 0, 0, coolImage.Width, coolImage.Height);
                b.Dispose();

                g.DrawImage(coolImage.TheBitmap, new Rectangle(0, 0, coolImage.Width, coolImage.Height), new Rectangle(0, 0, coolImage.TheBitmap.Width, coolImage.TheBitmap.Height), GraphicsUnit.Pixel);
                g.Dispose();
                mainPictureBox.Width = (int)(coolImage.Width * coolImage.ZoomRatio);
                mainPictureBox.Height = (int)(coolImage.Height * coolImage.ZoomRatio);
                createOrResizeTempBitmapForMainPictureBox();
                internalPanel.Width = mainPictureBox.Width;
                internalPanel.Height = mainPictureBox.Height;
                copyBitMapToPictureBox(mainPictureBox);
                mainPictureBox.Update();
            }
        }

        /// <summary>
        /// The temp bitmap is created when missing, or replaced when its size no longer matches the
        /// picture box; otherwise the existing one is reused.
        /// </summary>
        private void createOrResizeTempBitmapForMainPictureBox()
        {
            if (tempBitmapForMainPictureBox == null
                || mainPictureBox.Width != tempBitmapForMainPictureBox.Width || mainPictureBox.Height != tempBitmapForMainPictureBox.Height)
                tempBitmapForMainPictureBox = new Bitmap(mainPictureBox.Width, mainPictureBox.Height);
        }
        #endregion

        private void timer_for_drawText_Tick(object sender, EventArgs e)
        {
            // Alternates on each tick between drawing the caret and invalidating to erase it. The
            // caret is painted straight onto the window, so any repaint removes it.
            if (isToShowTextCursor)
            {
                Graphics g;
                g = Graphics.FromHwnd(mainPictureBox.Handle);
                // Draws a 1-pixel-wide caret at the last text position, as tall as the font size
                // plus 2, times the zoom. For example, 12 at ratio 2 gives 28.
                g.DrawRectangle(new Pen(new SolidBrush(Color.Black)), drawText.LastX, drawText.LastY,
                    1, (drawText.theFont.Size + 2) * (float)coolImage.ZoomRatio);
                g.Dispose();
                isToShowTextCursor = false;
            }
            else
            {
                mainPictureBox.Invalidate();
                isToShowTextCursor = true;
            }
        }

        #region Recipient Handling and Sending
        private void btnRecipient_Click(object sender, EventArgs e)
        {
            // Opens the address book only when `login` succeeds, and appends the chosen people to
            // the recipient box. Exceptions are shown only when `Global.Debug` is above 0;
            // otherwise they are swallowed.
            try
            {
                CooLProtocol1 cp1 = new CooLProtocol1();
                if (cp1.login())
                {
                    AddrBookForm abf = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
                    abf.ShowDialog(this);
                    setTxtBoxPeople(abf.getPeopleList());
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("btnRecipient_Click: " + ex.ToString());
            }
        }

        public void setTxtBoxPeople(String inputList)
        {
            try
            {
                bool blnGoPost = false;
                // An empty list is ignored. Otherwise it is appended after a comma, so "a" plus
                // "b,c" gives "a,b,c", and the caret moves to the end.
                if (inputList != string.Empty)
                {
                    if (txtBoxPeople.TextLength < 1)
                    {
                        blnGoPost = true;
                    }
                    if (txtBoxPeople.Text != string.Empty)
                        txtBoxPeople.Text += ",";
                    txtBoxPeople.Text += inputList;
                    txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
                    // The text-changed handler is called directly, with null arguments, only when
                    // the box was empty before this append.
                    if (blnGoPost == true)
                    {
                        txtBoxPeople_TextChanged(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("setTxtBoxPeople: " + ex.ToString());
            }
        }

        private void txtBoxPeople_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs on every change; the brand and model matching below runs only when a mobile
                // number is set and the flags show an unsaved new image.
                enableConfirmSendBtn();
                if (Global.mobileNo != null)
                {
                    if (boolCanDisposeWallPaper && !boolSaveWallPaper)
                    {
                        String strAllTxtBoxPeople = txtBoxPeople.Text;
                        String mobileBrandName = "";
                        String mobileBrandModel = "";
                        // Only the first recipient is used. For example, "abc,def" yields "abc",
                        // and `Split` always returns at least one element.
                        String[] tempArr = strAllTxtBoxPeople.Split(',');

                        if (!Global.verifyRegisterMobileNoInput(tempArr[0]))
                            return;

                        getMobileBrandModel(tempArr[0], out mobileBrandName, out mobileBrandModel);

                        // Returns when either lookup result is empty, which also keeps
                        // `StartsWith` from matching every item.
                        if (mobileBrandName.Length < 1 || mobileBrandModel.Length < 1)
                            return;

                        // Selects the first combo item whose text starts with the brand name; the
                        // model combo below is matched the same way.
                        for (int i = 0; i < comboBoxMobileBrandName.Items.Count; i++)
                        {

                            string s = (string)comboBoxMobileBrandName.Items[i];
                            System.Console.WriteLine(s);
                            if (comboBoxMobileBrandName.Items[i].ToString().StartsWith(mobileBrandName))
                            {
                                comboBoxMobileBrandName.SelectedIndex = i;
                                break;
                            }
                        }
                        for (int i = 0; i < comboBoxMobileBrandNo.Items.Count; i++)
                        {
                            System.Console.WriteLine(comboBoxMobileBrandNo.Items[i].ToString());
                            if (comboBoxMobileBrandNo.Items[i].ToString().StartsWith(mobileBrandModel))
                            {
                                comboBoxMobileBrandNo.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("txtBoxPeople_TextChanged: " + ex.ToString());
            }
        }

        private void txtBoxPeople_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Accepts only lowercase letters, digits, commas and control characters. Enter is
                // a control character, so it is suppressed separately.
                if (!Char.IsLower(e.KeyChar) && !Char.IsDigit(e.KeyChar) && e.KeyChar != ',' && !Char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
                else if (e.KeyChar == '\r')
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("txtBoxPeople_KeyPress: " + ex.ToString());
            }
        }

        private void btnConfirmSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Offers a re-login first, then checks `isLogin` again, since that dialog may not
                // end logged in.
                if (!Global.isLogin)
                {
                    Dialogs.ReLogin.ReLoginDialog rld = new Dialogs.ReLogin.ReLoginDialog();
                    rld.ShowDialog(Global.mainform);
                }
                if (Global.isLogin)
                {
                    // MIDI preview is stopped and released before the upload starts, and the play
                    // button is updated to match.
                    objMusicPlayer.stopMusic();
                    objMusicPlayer.releaseMidi();
                    isMidiPlaying = false;
                    changePlayButton(isMidiPlaying);

                    // `uploadDIYImage` runs on its own named thread. Meanwhile the recipients go
                    // through `returnRecipientList` and are auto-saved through an address book
                    // form that is never shown.
                    ThreadStart upload_ts = new ThreadStart(uploadDIYImage);
                    Thread upload_thread = new Thread(upload_ts);
                    upload_thread.Name = "uploadDIYImage";
                    upload_thread.Start();
                    String recipients = Global.returnRecipientList(txtBoxPeople.Text, true);
                    AddrBookForm abf = new AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
                    abf.autoSaveRecipientNo(recipients);
                    sendingNow = true;
                    btnConfirmSend.EnableBtn = false;

                    // Blocks the UI thread until the upload ends or `SendButtonRestoreTime`
                    // milliseconds pass. `sendingNow` is cleared either way, and the button is not
                    // re-enabled here.
                    upload_thread.Join(Global.SendButtonRestoreTime);

                    sendingNow = false;
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("btnConfirmSend_Click: " + ex.ToString());
            }
        }

        private void txtBoxPeople_Leave(object sender, EventArgs e)
        {
            try
            {
                // When focus leaves a non-empty box, the list is normalised by
                // `filterRecipientList` and the brand and model matching runs again.
                if (txtBoxPeople.Text != string.Empty)
                {
                    txtBoxPeople.Text = Global.filterRecipientList(txtBoxPeople.Text);
                    txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
                    txtBoxPeople_TextChanged(null, null);
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("txtBoxPeople_Leave: " + ex.ToString());
            }

        }

        private void txtWapPushMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // When `clientLocation` is 1, showing the WAP push label hides the width and height
            // selectors; the two are always toggled in opposite directions.
            if (Global.clientLocation == 1 && !WapPushMessageLabel.Visible)
            {
                WapPushMessageLabel.Visible = true;
                comboBoxWidthHeightVisible(false);
            }
        }

        private void txtWapPushMessage_MouseEnter(object sender, EventArgs e)
        {
            if (Global.clientLocation == 1 && !WapPushMessageLabel.Visible)
            {
                WapPushMessageLabel.Visible = true;
                comboBoxWidthHeightVisible(false);
            }
        }

        private void txtWapPushMessage_MouseLeave(object sender, EventArgs e)
        {
            // Hides the label and restores the selectors no matter what `clientLocation` is.
            if (WapPushMessageLabel.Visible)
            {
                WapPushMessageLabel.Visible = false;
                comboBoxWidthHeightVisible(true);
            }
        }

        #endregion

        private void btnBrowseMidi_Click(object sender, EventArgs e)
        {
            openMidi();
        }
        private void btnMidiHeader_Click(object sender, EventArgs e)
        {
            openMidi();
        }
        private void btnClearMidi_Click(object sender, EventArgs e)
        {
            clearMidiFile();
        }

        private void animatedPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // A left click zooms in and a right click zooms out; any other button does nothing.
            if (e.Button == MouseButtons.Left)
            {
                zoomIn();
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                zoomOut();
                return;
            }
        }

        private void btnPlayMidi_Click(object sender, EventArgs e)
        {
            // Toggles between playing and stopping. Play needs a text ending in "mid" or "midi",
            // in any case, and a file that exists at that path.
            if (!isMidiPlaying)
            {
                if (txtBoxMidiFile.Text.ToLower().EndsWith("mid") || txtBoxMidiFile.Text.ToLower().EndsWith("midi"))
                {
                    if (txtBoxMidiFile.Text != "" && File.Exists(txtBoxMidiFile.Text))
                    {
                        objMusicPlayer.openMusicFile(txtBoxMidiFile.Text);
                        objMusicPlayer.playMusic();

                        isMidiPlaying = true;
                        changePlayButton(isMidiPlaying);
                    }
                    else
                        MessageBox.Show(Global.Text_WALLPAPERPANEL_MIDI_NOT_FOUND, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show(Global.Text_WALLPAPERPANEL_MIDI_NOT_SELECTED, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                stopPlayingMidi();
                isMidiPlaying = false;
                changePlayButton(isMidiPlaying);
            }
        }

        private void btnVolumnDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (objMusicPlayer != null)
                {
                    // The decrement happens first. The player and the INI value are updated only
                    // while the new level stays above 0.
                    volume--;
                    if (volume > 0)
                    {
                        // Integer math maps levels 1 to 14 onto a value that falls as volume
                        // rises. For example, level 7 gives 20 - 140 / 14 = 10, level 14 gives 0
                        // and level 1 gives 19.
                        int tempVolume = 20 - volume * 20 / 14;
                        objMusicPlayer.setVolumeFromScrollBar(tempVolume);

                        Global.ini.IniWriteValue("CoOL!", "wallPaperMidiPreviewVolume", volume.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("btnVolumeDown_Click: " + ex.ToString());
            }
        }

        private void btnVolumnUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Capped at 14, where the mapped value reaches 0. The new level is persisted under
                // the "CoOL!" INI section.
                if (objMusicPlayer != null && volume < 14)
                {
                    volume++;
                    int tempVolume = 20 - volume * 20 / 14;
                    objMusicPlayer.setVolumeFromScrollBar(tempVolume);

                    Global.ini.IniWriteValue("CoOL!", "wallPaperMidiPreviewVolume", volume.ToString());
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("btnVolumnUp_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// Shows or hides the width and height combos together with their decorative picture boxes
        /// as one group.
        /// </summary>
        private void comboBoxWidthHeightVisible(bool v)
        {
            comboBoxWidth.Visible = v;
            comboBoxHeight.Visible = v;
            widthComboBoxStartpicturebox.Visible = v;
            widthComboBoxEndpicturebox.Visible = v;
            heightComboBoxStartpicturebox.Visible = v;
            heightComboBoxEndpicturebox.Visible = v;
            pictureBoxHeight.Visible = v;
            pictureBoxWidth.Visible = v;
        }

        #region helper methods
        /// <summary>
        /// Fires different event when press different key.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            bool r = false;

            try
            {

                if (msg.Msg == 0x100 || msg.Msg == 0x104) // WM_KEYDOWN, WM_SYSKEYDOWN
                {
                    switch (keyData)
                    {
                        // F1 opens the help link and marks the key as handled, so the base class
                        // never sees it.
                        case Keys.F1:
                            popHelpLink();
                            r = true;

                            break;
                        default:
                            break;
                    }

                }

            }
            catch
            {
                // do nothing
            }

            // Keys not handled here, and F1 when an exception occurred first, go on to the base
            // implementation.
            return r ? true : base.ProcessCmdKey(ref msg, keyData);
        }

        private void popHelpLink()
        {
            try
            {
                // Starting the process with the help URL hands it to the shell to open; any
                // failure is ignored.
                System.Diagnostics.Process.Start(Global.URL_HelpmenuImage);
            }
            catch
            {
            }
        }
        #endregion
    }
}
