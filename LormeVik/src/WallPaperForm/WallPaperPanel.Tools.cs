/*
 * Helper methods for a wallpaper-editing user control: picking and playing a MIDI attachment,
 * labelling toolbar buttons, switching drawing tools, zooming, managing a rectangular selection,
 * committing typed text, adjusting brightness and contrast, restoring saved folders and phone
 * brand choices, and applying templates. Edits share one working image in the bitmap field. Each
 * edit replaces bitmap, then calls setDirty, which hands it to coolImage, repaints mainPictureBox
 * through copyBitMapToPictureBox and raises the save and send flags. Screen positions in
 * mainPictureBox and internalPictureBox are in zoomed pixels, so code that maps them back to
 * bitmap divides by coolImage.ZoomRatio or stretches the image to bitmap's size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;

namespace LormeVik.WallPaperForm
{
    /// <summary>
    /// DIY Wall Paper
    /// </summary>
    
    /// <summary>
    /// Summary description for WallPaperPanel.
    /// </summary>
    public partial class WallPaperPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Lets the user choose a .mid or .midi file, loads it into objMusicPlayer and remembers
        /// its folder in the INI file. Exceptions are swallowed and shown only when Global.Debug is
        /// above zero.
        /// </summary>
        private void openMidi() {
            // The notice is informational only; the file dialog still opens afterwards for every
            // client location.
            if (Global.clientLocation != 2) {
                System.Windows.Forms.MessageBox.Show(Global.Text_OnlyChinaMobileUserCanAcceptMMS, Global.Text_CoOL, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
            System.Windows.Forms.OpenFileDialog fd = new System.Windows.Forms.OpenFileDialog();
            fd.Filter = Global.Text_Filter_MIDI;
            // An empty remembered folder, such as when readSettingINIFile found no stored value,
            // falls back to the user's Pictures folder.
            if (this.lastMidiFolder == String.Empty) {
                this.lastMidiFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }
            fd.InitialDirectory = this.lastMidiFolder;
            fd.FilterIndex = 1;
            fd.RestoreDirectory = false;
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try {
                // Both conditions must hold: the user confirmed the dialog, and the chosen file
                // could be opened as a stream.
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK && fd.OpenFile() != null) {
                    // The extension test is case-insensitive because the name is lower-cased
                    // first, so "SONG.MID" passes.
                    if (fd.FileName.ToLower().EndsWith("mid") ||fd.FileName.ToLower().EndsWith("midi")) {
                        if (File.Exists(fd.FileName)) {
                            this.lastMidiFolder = fd.FileName;
                            this.txtBoxMidiFile.Text = fd.FileName;
                            // Any current playback is stopped before the new file is opened, so
                            // the play button returns to its play images and the old music is not
                            // left running.
                            this.stopPlayingMidi();
                            this.btnPlayMidi.Enabled = true;
                            this.objMusicPlayer.openMusicFile(this.txtBoxMidiFile.Text);
                            // isMidiPlaying is false at this point after stopPlayingMidi, so the
                            // button shows the play state for the newly loaded file.
                            changePlayButton(this.isMidiPlaying);
                            enableConfirmSendBtn();
                            // The directory is written under section "LastOpenDir" so
                            // readSettingINIFile can restore it as lastMidiFolder next time.
                            iniFile.IniWriteValue("LastOpenDir", "DIYWallPaperMidiOpenLastOpenDir", Path.GetDirectoryName(lastMidiFolder));
                        }else {
                            System.Windows.Forms.MessageBox.Show(Global.Text_WALLPAPERPANEL_MIDI_NOT_FOUND, Global.Text_CoOL,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }

                    }else {
                        System.Windows.Forms.MessageBox.Show(Global.Text_WALLPAPERPANEL_MIDI_NOT_SELECTED, Global.Text_CoOL,
                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }
            } catch (Exception ex) {
                if (Global.Debug > 0) {
                    System.Windows.Forms.MessageBox.Show("openMidi: " + ex.ToString());
                }
            }
            // The wait cursor is restored here, after the try block, so it is reset both on
            // success and after a swallowed exception.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        
        /// <summary>
        /// Removes the MIDI attachment: clears the file box, stops playback, releases the player's
        /// file and disables play until a new file is opened.
        /// </summary>
        private void clearMidiFile() {
            this.txtBoxMidiFile.Text = "";
            this.stopPlayingMidi();
            this.objMusicPlayer.releaseMidi();
            this.btnPlayMidi.Enabled = false;
            changePlayButton(this.isMidiPlaying);
        }
        
        /// <summary>
        /// 停止播放midi
        /// </summary>
        private void stopPlayingMidi() {
            // No-op when nothing is playing; otherwise stops the player and resets the button to
            // its play look.
            if (this.isMidiPlaying) {
                this.objMusicPlayer.stopMusic();
                this.isMidiPlaying = false;
                this.btnPlayMidi.OriginalImage = this.playNormalImage;
                this.btnPlayMidi.MouseOverImage = this.playOverImage;
                this.btnPlayMidi.MouseDownImage = this.playDownImage;
                // This call repeats the image assignments above and also sets the play tooltip,
                // since isMidiPlaying is now false.
                changePlayButton(this.isMidiPlaying);
            }
        }
        
        /// <summary>
        /// 切换播放按键状态
        /// </summary>
        /// <param name="isPlaying"></param>
        private void changePlayButton(bool isPlaying) {
            // false shows the play images and play tooltip; true shows the stop images with the
            // pause tooltip.
            if (!isPlaying) {
                this.btnPlayMidi.OriginalImage = playNormalImage;
                this.btnPlayMidi.MouseOverImage = playOverImage;
                this.btnPlayMidi.MouseDownImage = playDownImage;
                this.btnPlayMidi.ToolTips = Global.ToolTips_PlayMidi;
            }else {
                this.btnPlayMidi.OriginalImage = stopNormalImage;
                this.btnPlayMidi.MouseOverImage = stopOverImage;
                this.btnPlayMidi.MouseDownImage = stopDownImage;
                this.btnPlayMidi.ToolTips = Global.ToolTips_PauseMidi;
            }
        }

        /// <summary>
        /// Assigns tooltip text from Global to the colour labels and every toolbar button. It also
        /// sets the WAP push message's maximum length and default text, so calling it again
        /// overwrites whatever the user typed there.
        /// </summary>
        private void setToolTips() {
            this.toolTip1.SetToolTip(this.colorLabel, Global.ToolTips_color);
            this.toolTip1.SetToolTip(this.backColorLabel, Global.ToolTips_bgcolor);

            this.ImageSelectorZoomOutcoolButton.ToolTips = Global.ToolTips_Zoomout;
            this.ImageSelectorZoomIncoolButton.ToolTips = Global.ToolTips_Zoomin;
        
            this.selectionToggleButton.ToolTips = Global.ToolTips_select;
            // The zoom and zoom-out toggles reuse the same texts as the image selector's zoom-in
            // and zoom-out buttons.
            this.zoomToggleButton.ToolTips = Global.ToolTips_Zoomin;
            this.brightnessToggleButton.ToolTips = Global.ToolTips_brightness;
            this.zoomOutToggleButton.ToolTips = Global.ToolTips_Zoomout;
            this.templateToggleButton.ToolTips = Global.ToolTips_DefaultImage;
            this.toolTip1.SetToolTip(this.swapColorpictureBox, Global.ToolTips_colorSwap);
            this.sharpenCoolButton.ToolTips = Global.ToolTips_sharpen;
            this.blurCoolButton.ToolTips = Global.ToolTips_soften;
            this.rotateCoolButton.ToolTips = Global.ToolTips_rotate;
            this.mirrorCoolButton.ToolTips = Global.ToolTips_colorReverse;
            this.vflipCoolButton.ToolTips = Global.ToolTips_flipV;
            this.ellipseToggleButton.ToolTips = Global.ToolTips_circle;
            this.rectangleToggleButton.ToolTips = Global.ToolTips_rectangular;
            this.lineToggleButton.ToolTips = Global.ToolTips_straightLine;
            this.typeToggleButton.ToolTips = Global.ToolTips_text;
            this.brushToggleButton.ToolTips = Global.ToolTips_pencil;
            this.dropperToggleButton.ToolTips = Global.ToolTips_colorSelect;
            this.hFlipcoolButton.ToolTips = Global.ToolTips_flipH;
            this.bucketToggleButton.ToolTips = Global.ToolTips_fill;
            this.eraserToggleButton.ToolTips = Global.ToolTips_eraser;
            this.redoCoolButton.ToolTips = Global.ToolTips_redo;
            this.undoCoolButton.ToolTips = Global.ToolTips_undo;
            this.pasteCoolButton.ToolTips = Global.ToolTips_paste;
            this.copyCoolButton.ToolTips = Global.ToolTips_copy;
            this.cutCoolButton.ToolTips = Global.ToolTips_cut;
            this.saveFileCoolButton.ToolTips = Global.Text_Save;
            this.openFileCoolButton.ToolTips = Global.Title_OpenWallpaperFile;
            this.newFileCoolButton.ToolTips = Global.Text_NewFile;
            this.btnRecipient.ToolTips = Global.ToolTips_addressBookCoolButton;
            this.WapPushMessageLabel.Text = Global.Text_WapPushMessageLabel;
            this.txtWapPushMessage.MaxLength = Global.wapPushMessageMaxLen;
            this.txtWapPushMessage.Text = Global.Text_DefaultWAPMesgImage;
        }

        /// <summary>
        /// 把Bitmap拷贝至PictureBox中显示
        /// </summary>
        /// <param name="pb"></param>
        private void copyBitMapToPictureBox(System.Windows.Forms.PictureBox pb) {
            // Renders the whole working bitmap scaled to the box's current size. For example, a
            // 128x160 bitmap shown in a 256x320 box at 200% draws each source pixel as a 2x2
            // block.
            Bitmap _bitmap = new Bitmap(pb.Width, pb.Height);
            Graphics g = Graphics.FromImage(_bitmap);
            g.DrawImage(bitmap, new Rectangle(0, 0, pb.Width, pb.Height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
            g.Dispose();
            // The colour-depth conversion is applied to the scaled copy, so the display matches
            // the image's colour bit setting.
            this.convertImageColorBit(ref _bitmap);
            // The box gets its own copy of the image, which lets the temporary bitmap be disposed
            // on the next line.
            pb.Image = new Bitmap((System.Drawing.Image)_bitmap);
            _bitmap.Dispose();
            pb.Update();
        }

        /// <summary>
        /// 把传入的图像拷贝至PictureBox，用于图像切换功能
        /// </summary>
        /// <param name="image"></param>
        /// <param name="pb"></param>
        private void copyImageToPictureBox(Image image, System.Windows.Forms.PictureBox pb) {
            // Draws into the shared tempBitmapForMainPictureBox instead of a new bitmap. The box
            // keeps a reference to that buffer, so the next call overwrites what it shows.
            Graphics g = Graphics.FromImage(this.tempBitmapForMainPictureBox);
            // The source rectangle is taken from this.bitmap's size, not from image's, so image is
            // expected to have the same dimensions as the working bitmap.
            g.DrawImage(image, new Rectangle(0, 0, pb.Width, pb.Height), new Rectangle(0, 0, bitmap.Width, bitmap.Height), GraphicsUnit.Pixel);
            g.Dispose();
            pb.Image = this.tempBitmapForMainPictureBox;
            pb.Update();
            this.releaseMemory();
        }

        /// <summary>
        /// 把文字画在图片上
        /// </summary>
        private void drawTextToPicture() {
            // Commits the typed text. The mouse flag is cleared first so a pending drag is not
            // treated as still in progress.
            blnmouseDown = false;
            mainPictureBox.Invalidate();
            Bitmap _bitmap = copyBitmapFromHbitmap(bitmap);
            Graphics g = Graphics.FromImage(_bitmap);
            drawText.DrawToGraphics(g);
            g.Dispose();
            // The copy carrying the text becomes the working bitmap, then its colour depth is
            // converted before setDirty publishes it.
            bitmap = _bitmap;
            this.convertImageColorBit(ref bitmap);
            setDirty();
            // The text box is removed only after the text is drawn, since drawText reads its
            // content during DrawToGraphics.
            hiddenTypingTool();
        }

        /// <summary>
        /// GDI's DeleteObject, used to free a GDI bitmap handle; it returns false if the handle
        /// could not be deleted.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool deleteHBitmap(IntPtr hObject);

        /// <summary>
        /// 隐藏输入文字的textBox
        /// </summary>
        private void hiddenTypingTool() {
            // Detaching the LostFocus handler before removing the box stops the removal from
            // triggering that handler again.
            drawText.textBox1.Text = "";
            drawText.textBox1.LostFocus -= new System.EventHandler(this.drawText_textBox1_LostFocus);
            this.Controls.Remove(drawText.textBox1);
            timer_for_drawText.Enabled = false;
        }

        /// <summary>
        /// 取得字体
        /// </summary>
        private void getFontName() {
            // Builds the font button caption as family, size and style separated by spaces, for
            // example "Arial 12 Bold".
            btnChangeFont.Text = coolImage.TheFont.FontFamily.Name.ToString() + Convert.ToChar(32) + coolImage.FontSize + Convert.ToChar(32) + coolImage.TheFontStyle.ToString();
        }

        /// <summary>
        /// 把原图中框出的部分预显示
        /// </summary>
        private void previewImageInImageSelector() {
            // Skipped while an animated GIF is loaded or when the selector has no image.
            if ((!this.isAnimatedGifLoaded) && (selectorPictureBox.Image != null)) {
                // Any selection box on the canvas is dropped first because the canvas is about to
                // be replaced by the preview.
                this.cancelSelectionBox();
                Rectangle srcRect = new Rectangle(0, 0, coolImage.Width, coolImage.Height);
                Rectangle selectedRect = new Rectangle(imageSelectorSelectionRectStartX, imageSelectorSelectionRectStartY, imageSelectorSelectionRectWidth, imageSelectorSelectionRectHeight);
                this.createOrResizeTempBitmapForImageSelector();
                Graphics g = Graphics.FromImage(this.tempBitmapForImageSelector);
                System.Drawing.Brush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
                // The buffer is filled with white first, so areas the selected rectangle does not
                // cover show as white.
                g.FillRectangle(drawBrush, srcRect);
                drawBrush.Dispose();
                // The rectangle framed in the image selector is cut from selectorbitmap and
                // stretched to the full image size.
                g.DrawImage(selectorbitmap, srcRect, selectedRect, GraphicsUnit.Pixel);
                g.Dispose();

                this.copyImageToPictureBox(tempBitmapForImageSelector, mainPictureBox);
                g.Dispose();
                this.releaseMemory();
            }
        }

        /// <summary>
        /// Reuses the existing buffer unless it is missing or no longer matches coolImage's width
        /// and height, avoiding a new allocation on every preview.
        /// </summary>
        private void createOrResizeTempBitmapForImageSelector() {
            if ((this.tempBitmapForImageSelector == null) || (this.coolImage.Width != this.tempBitmapForImageSelector.Width) || (this.coolImage.Height != this.tempBitmapForImageSelector.Height)) {
                this.tempBitmapForImageSelector = new Bitmap(this.coolImage.Width, this.coolImage.Height);
            }
        }
        /// <summary>
        /// 取消所有选中图标的按扭状态
        /// </summary>
        private void unSelectAllToolBarToggleButton() {
            // Clears the eleven drawing-tool toggles; the template and brightness toggles are not
            // touched.
            selectionToggleButton.Selected = false;
            zoomToggleButton.Selected = false;
            zoomOutToggleButton.Selected = false;
            eraserToggleButton.Selected = false;
            dropperToggleButton.Selected = false;
            brushToggleButton.Selected = false;
            bucketToggleButton.Selected = false;
            typeToggleButton.Selected = false;
            lineToggleButton.Selected = false;
            rectangleToggleButton.Selected = false;
            ellipseToggleButton.Selected = false;
            
            // Leaving the text tool commits any text still being typed onto the picture.
            if(intActiveToolNo ==ACTIVETYPETOOL){
                drawTextToPicture();
            }
        }

        /// <summary>
        /// Activates a tool: clears all toggles, records the tool number, then sets the matching
        /// toggle and cursor.
        /// </summary>
        private void selectTools(int intToolsNo) {
            // This must run before intActiveToolNo changes, because it checks the previous tool to
            // decide whether to commit pending text.
            this.unSelectAllToolBarToggleButton();
            intActiveToolNo = intToolsNo;
            switch (intToolsNo) {
                case ACTIVESELECTIONTOOL:
                    mainPictureBox.Cursor = selectionRect.Cursor;
                    selectionToggleButton.Selected = true;
                    break;
                // With an animated GIF the zoom cursor goes on animatedPanel, because the GIF is
                // shown there rather than in mainPictureBox.
                case ACTIVEZOOMTOOL:
                    if (!this.isAnimatedGifLoaded) {
                        mainPictureBox.Cursor = drawTools.CursorForZoom;
                    } else {
                        this.animatedPanel.Cursor = drawTools.CursorForZoom;
                    }
                    zoomToggleButton.Selected = true;
                    break;
                case ACTIVEZOOMOUTTOOL:
                    if (!this.isAnimatedGifLoaded) {
                        mainPictureBox.Cursor = drawTools.CursorForZoom;
                    } else {
                        this.animatedPanel.Cursor = drawTools.CursorForZoom;
                    }
                    zoomOutToggleButton.Selected = true;
                    break;
                case ACTIVEDROPPERTOOL:
                    dropperToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawTools.CursorForDropper;
                    break;
                case ACTIVEBUCKETTOOL:
                    bucketToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawTools.CursorForBucket;
                    break;
                // Painting tools cancel the selection box first; the selection, zoom, dropper and
                // bucket tools keep it.
                case ACTIVEBRUSHTOOL:
                    this.cancelSelectionBox();
                    brushToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawPaintBrush.Cursor;
                    break;
                case ACTIVEERASERTOOL:
                    this.cancelSelectionBox();
                    eraserToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawPaintBrush.CursorForEraser;
                    break;
                case ACTIVEELLIPSETOOL:
                    this.cancelSelectionBox();
                    ellipseToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawEllipse.Cursor;
                    break;
                case ACTIVERECTANGLETOOL:
                    this.cancelSelectionBox();
                    rectangleToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawRect.Cursor;
                    break;
                case ACTIVETYPETOOL:
                    this.cancelSelectionBox();
                    typeToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawText.Cursor;
                    // A new Font is built from coolImage's current family, size and style on each
                    // activation, and the current foreground colour is used for the text.
                    drawText.theFont = new Font(coolImage.TheFont.FontFamily, coolImage.FontSize, coolImage.TheFontStyle);
                    drawText.Color = colorLabel.BackColor;
                    break;
                case ACTIVELINETOOL:
                    this.cancelSelectionBox();
                    lineToggleButton.Selected = true;
                    mainPictureBox.Cursor = drawLine.Cursor;
                    break;
                // An unknown tool number still becomes active, but with the default cursor and no
                // toggle selected.
                default:
                    mainPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                    break;
            }

        }

        /// <summary>
        /// Public entry that reuses the save button's handler, passing null sender and arguments.
        /// </summary>
        public void saveWallPaper() {
            saveFileCoolButton_Click(null, null);
        }

        /// <summary>
        /// Publishes an edit. Call it after bitmap has been replaced.
        /// </summary>
        private void setDirty() {
            this.mainPictureBox.Invalidate();

            this.coolImage.TheBitmap = bitmap;

            // The first edit after an undo discards the redo history, so redo cannot bring back a
            // state that the new edit has branched away from.
            if (isAfterUndo) {
                isAfterUndo = false;
                coolImage.ResetRedoHistory();
            }

            // Refreshes the screen image from the new bitmap at the current zoom.
            copyBitMapToPictureBox(mainPictureBox);

            // Flags the picture as edited and unsaved, then re-evaluates whether the send button
            // can be enabled.
            boolCanDisposeWallPaper = false;
            boolSaveWallPaper = true;
            isPictureEdited = true;
            enableConfirmSendBtn();

        }


        /// <summary>
        /// 读取用户最後使用的开启档案夹
        /// </summary>
        private void readSettingINIFile() {
            // Creates iniFile and restores the last wallpaper folder and MIDI folder from section
            // "LastOpenDir". Any exception sets both to the application's startup folder.
            try {
                this.iniFile = new INI.INIFile(Global.File_SettingINI);
                string lastPath = this.iniFile.IniReadValue("LastOpenDir", "DIYWallPaperOpenLastOpenDir");
                this.lastMidiFolder = this.iniFile.IniReadValue("LastOpenDir", "DIYWallPaperMidiOpenLastOpenDir");
                this.pathWallPaperFile = lastPath;
            }catch {
                this.pathWallPaperFile = System.Windows.Forms.Application.StartupPath;
                this.lastMidiFolder = System.Windows.Forms.Application.StartupPath;
            }
        }

        /// <summary>
        /// 找到收件人的机型与品牌
        /// </summary>
        /// <param name="inputMobileNo">输入的电话号码</param>
        /// <param name="brand">输出Brand</param>
        /// <param name="model">输出Type</param>
        /// <returns></returns>
        public bool getMobileBrandModel(string inputMobileNo, out string brand, out string model) {
            // Both outputs start empty, so every false return leaves brand and model as "".
            brand = "";
            model = "";
            try {
                // Returns false straight away when the user's own mobile number is not set.
                if (Global.mobileNo == null) {
                    return false;
                }
                // The address book is loaded only when the shared list is empty. The data manager
                // is created on first need and kept for later calls.
                if (LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Count<1) {
                    if (objDataManager == null) {
                        objDataManager = new AddressBook.Data.AddrBookDataManager();
                    }
                    objDataManager.loadAddressBookFile();
                }

                // The list is looked up by the phone number itself; a number not found in the
                // address book returns false instead of throwing.
                if (!LormeVik.AddressBook.AddrBookGlobal.addrBookDataList.Contains(inputMobileNo)) {
                    return false;
                }
                LormeVik.AddressBook.Data.AddrBookData objAddrBookData = (LormeVik.AddressBook.Data.AddrBookData)LormeVik.AddressBook.AddrBookGlobal.addrBookDataList[inputMobileNo];
                brand = objAddrBookData.MobileBrand;
                model = objAddrBookData.MobileType;
                return true;
            } catch (Exception ex) {
                if (Global.Debug > 0) {
                    System.Windows.Forms.MessageBox.Show("getMobileBrandModel: " + ex.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// 更新座标
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        private void updateCoordinate(int X, int Y) {
            lblCoordinate.Text = X.ToString() + "," + Y.ToString();
        }

        /// <summary>
        /// 根据当前放大倍数算出实际座标
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <returns></returns>
        private System.Drawing.Point getActualCoordinate(int dx, int dy) {
            // The returned point is the input unchanged. Only the status label is converted to
            // image pixels, for example dx 300 at ZoomRatio 2 shows 150.
            int _ax = dx;
            int _ay = dy;
            this.updateCoordinate((int)(dx / this.coolImage.ZoomRatio), (int)(dy / this.coolImage.ZoomRatio));
            return new System.Drawing.Point(_ax, _ay);
        }

        /// <summary>
        /// 更新图像尺寸
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void updateSize(int width, int height) {
            this.lblSize.Text = width.ToString() + "x" + height.ToString();
            this.lblSize.Update();
        }

        /// <summary>
        /// 更新显示倍数
        /// </summary>
        private void updateZoomRatio() {
            // Shows the ratio as a percentage, for example 1.5 becomes "150%" and 0.5 becomes
            // "50%".
            this.lblZoomRatio.Text = (this.coolImage.ZoomRatio * 100).ToString() + "%";
        }

        /// <summary>
        /// 改变图像，参数为1则原图大小，大于1则放大，小于1则缩小
        /// </summary>
        /// <param name="zoomRatio"></param>
        private void changeMagnificationRatio(float zoomRatio) {
            // Static images resize the picture box and rescale any selection. Animated GIFs only
            // pass the ratio on to animatedPanel.
            if (!this.isAnimatedGifLoaded) {
                // The old ratio is kept so the selection box position and size can be converted
                // from the old zoom to the new one.
                float offRatio = this.coolImage.ZoomRatio;
                this.coolImage.ZoomRatio = zoomRatio;
                updateZoomRatio();

                // The display size is the image size times the ratio, truncated to an integer; for
                // example 128 at 1.5 gives 192.
                mainPictureBox.Width = (int)(coolImage.Width * coolImage.ZoomRatio);
                mainPictureBox.Height = (int)(coolImage.Height * coolImage.ZoomRatio);
                // The main-box buffer must match the new size before copyBitMapToPictureBox and
                // copyImageToPictureBox draw at it.
                this.createOrResizeTempBitmapForMainPictureBox();
                
                this.internalPanel.Width = mainPictureBox.Width;
                this.internalPanel.Height = mainPictureBox.Height;
                copyBitMapToPictureBox(mainPictureBox);

                if (blnhaveRect) {
                    if (internalPictureBox.Width != 0 && internalPictureBox.Height != 0) {
                        // Divides by the old ratio and multiplies by the new one, for example Left
                        // 40 at 200% becomes 20 at 100%.
                        internalPictureBox.Left = (int)(internalPictureBox.Left / offRatio * coolImage.ZoomRatio);
                        internalPictureBox.Top = (int)(internalPictureBox.Top / offRatio * coolImage.ZoomRatio);
                        // Width and height round up, so a 101-pixel width going from 2 to 1 gives
                        // 50.5, which becomes 51. This keeps a thin selection from collapsing to
                        // zero.
                        internalPictureBox.Width = (int)Math.Ceiling((double)(internalPictureBox.Width / offRatio * coolImage.ZoomRatio));
                        internalPictureBox.Height = (int)Math.Ceiling((double)(internalPictureBox.Height / offRatio * coolImage.ZoomRatio));

                        // A selection cut from the canvas is rebuilt from the working bitmap at
                        // the new scale, while a pasted selection is rescaled from the clipboard
                        // bitmap.
                        if (!isPastedFromClipboard){
                            // Maps the box back to image pixels by dividing by the new ratio, to
                            // pick the source area in bitmap.
                            Rectangle _selectionRect = new Rectangle((int)(internalPictureBox.Left / this.coolImage.ZoomRatio), (int)(internalPictureBox.Top / this.coolImage.ZoomRatio), (int)(internalPictureBox.Width / this.coolImage.ZoomRatio), (int)(internalPictureBox.Height / this.coolImage.ZoomRatio));
                            Bitmap cutBitmap = new Bitmap(internalPictureBox.Width, internalPictureBox.Height);                         
                            Graphics graph = Graphics.FromImage(cutBitmap);
                            graph.DrawImage(bitmap, new Rectangle(0, 0, internalPictureBox.Width, internalPictureBox.Height), _selectionRect, GraphicsUnit.Pixel);
                            this.internalPictureBox.Image = cutBitmap;
                        }else{
                            Rectangle rect = new Rectangle(0, 0, this.clipboardBitmap.Width, this.clipboardBitmap.Height);
                            Bitmap clipBitmap = new Bitmap(internalPictureBox.Width, internalPictureBox.Height);
                            Graphics graph = Graphics.FromImage(clipBitmap);
                            graph.DrawImage(this.clipboardBitmap, new Rectangle(0, 0, internalPictureBox.Width, internalPictureBox.Height), rect, GraphicsUnit.Pixel);
                            this.internalPictureBox.Image = clipBitmap;
                        }
                    }
                    // The selection outline is redrawn over the rescaled content so it stays
                    // visible after zooming.
                    selectionRect.Draw(Graphics.FromHwnd(internalPictureBox.Handle));
                    internalPictureBox.Update();
                }
            }else {
                this.coolImage.ZoomRatio = zoomRatio;
                this.animatedPanel.ZoomRatio = zoomRatio;
                updateZoomRatio();
            }
        }

        /// <summary>
        /// Collapses the selection box to zero size at the origin and reports 0x0 in the size
        /// label.
        /// </summary>
        private void hideInternalPictureBox() {
            internalPictureBox.Left = 0;
            internalPictureBox.Top = 0;
            internalPictureBox.Width = 0;
            internalPictureBox.Height = 0;
            internalPictureBox.Visible = false;
            updateSelectionBoxSize(0, 0);
        }

        /// <summary>
        /// Selects the whole visible canvas. The coordinates are display pixels, so at 200% a
        /// 128x160 image gives a 256x320 selection.
        /// </summary>
        private void selectTheWholeCanvas()
        {
            blnhaveRect = true;
            blnmouseDown = false;

            //*****select all
            selectionRect.StartX = 0;
            // Start and end span the full picture box, so the Math.Abs sizes below equal its width
            // and height.
            selectionRect.StartY = 0;
            selectionRect.EndX = mainPictureBox.Width;
            selectionRect.EndY = mainPictureBox.Height;

            //*****change size of internal panel
            internalPictureBox.Left = 0;
            internalPictureBox.Top = 0;
            internalPictureBox.Width = Math.Abs(selectionRect.EndX - selectionRect.StartX);
            internalPictureBox.Height = Math.Abs(selectionRect.EndY - selectionRect.StartY);

            Rectangle SelectionRect = new Rectangle(internalPictureBox.Left, internalPictureBox.Top, internalPictureBox.Width, internalPictureBox.Height);

            //*****cut the picture on mainpicturebox to the internal picturebox
            if (internalPictureBox.Width != 0 && internalPictureBox.Height != 0) {
                Bitmap cutBitmap = new Bitmap(internalPictureBox.Width, internalPictureBox.Height);
                Graphics graph;
                graph = Graphics.FromImage(cutBitmap);
                // Copies from the displayed, zoomed image, not from bitmap, so the selection
                // content matches what is on screen.
                graph.DrawImage(mainPictureBox.Image, new Rectangle(0, 0, cutBitmap.Width, cutBitmap.Height), SelectionRect, GraphicsUnit.Pixel);
                graph.Dispose();
                internalPictureBox.Image = cutBitmap;

                updateSelectionBoxSize(internalPictureBox.Width, internalPictureBox.Height);
            }

            //*****show the internal picture on mainpicturebox
            internalPictureBox.Visible = true;
            mainPictureBox.Invalidate();
        }

        /// <summary>
        /// 删除已选择！的区域（非背景色）
        /// </summary>
        private void deleteSelection() {
            // Does nothing without an active selection. The selected area is painted with the
            // background colour, not made transparent.
            if (blnhaveRect) {
                Rectangle SelectionRect;
                Graphics graph;
                // Works on a copy of the displayed image, so the fill rectangle uses the box's
                // zoomed coordinates directly.
                Bitmap _bitmap = new Bitmap(this.mainPictureBox.Image);
                SelectionRect = new Rectangle(internalPictureBox.Left, internalPictureBox.Top, internalPictureBox.Width, internalPictureBox.Height);
                internalPictureBox.Visible = false;
                mainPictureBox.Invalidate();

                graph = Graphics.FromImage(_bitmap);
                // drawRect keeps the background colour and these coordinates after the call.
                drawRect.Color = backColorLabel.BackColor;
                drawRect.StartX = SelectionRect.Left;
                drawRect.StartY = SelectionRect.Top;
                drawRect.EndX = internalPictureBox.Right;
                drawRect.EndY = internalPictureBox.Bottom;
                drawRect.Draw(graph);
                graph.Dispose();

                Bitmap _sourBitmap = copyBitmapFromHbitmap(bitmap);
                graph = Graphics.FromImage(_sourBitmap);
                // Stretches the edited display copy back to the working bitmap's size, undoing the
                // zoom; for example 256x320 at 200% is drawn down to 128x160.
                graph.DrawImage(_bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, _bitmap.Width, _bitmap.Height), GraphicsUnit.Pixel);
                graph.Dispose();
                this.bitmap = _sourBitmap;
                this.convertImageColorBit(ref bitmap);

                setDirty();
                blnhaveRect = false;
            }
        }

        /// <summary>
        /// Preview only: the adjusted image is shown but bitmap and the undo state are unchanged.
        /// This applies only when coolImage.ColorBit is greater than 1.
        /// </summary>
        public void adjustBrightnessAndContrast(int brightnessDegrees, sbyte contrastDegress) {
            if (coolImage.ColorBit > 1) {
                // Brightness is applied first, and the contrast change then works on the
                // brightened result.
                this.copyImageToPictureBox(DrawTools.Contrast(DrawTools.Brighten(this.bitmap, brightnessDegrees), contrastDegress), mainPictureBox);
            }
        }

        /// <summary>
        /// Commits the same brighten-then-contrast result into bitmap and publishes it through
        /// setDirty, under the same ColorBit condition as the preview.
        /// </summary>
        public void applyBrightnessAndContrast(int brightnessDegrees, sbyte contrastDegress) {
            if (coolImage.ColorBit > 1) {
                this.bitmap = DrawTools.Contrast(DrawTools.Brighten(this.bitmap, brightnessDegrees), contrastDegress);
                setDirty();
            }
        }

        /// <summary>
        /// 交换前后背景色
        /// </summary>
        private void swapColor() {
            // Swaps the foreground and background colours; the labels' BackColor values are the
            // colours themselves.
            System.Drawing.Color tempcolor = colorLabel.BackColor;
            colorLabel.BackColor = backColorLabel.BackColor;
            backColorLabel.BackColor = tempcolor;
        }

        /// <summary>
        /// Removes any selection and restores the cursor for the active tool. The size label is
        /// reset to 0x0 even when there was no selection.
        /// </summary>
        private void cancelSelectionBox() {
            if (blnhaveRect) {
                blnhaveRect = false;
                mainPictureBox.Invalidate();

                hideInternalPictureBox();
                blnmouseDown = false;
                // Only the selection tool keeps its own cursor after cancelling; every other tool
                // falls back to the default cursor.
                if (intActiveToolNo ==ACTIVESELECTIONTOOL) {
                    mainPictureBox.Cursor = selectionRect.Cursor;
                }else {
                    mainPictureBox.Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
            this.lblSelectionBoxSize.Text = "0x0";
        }

        /// <summary>
        /// Loads the shared brand list lazily when it is missing or empty. Each call appends all
        /// entries to the combo box, so a second call adds them again.
        /// </summary>
        private void loadMobileType() {
            if (Global.objMobileBrandNameList == null || Global.objMobileBrandNameList.Count <= 0) {
                Global.loadGlobalMobileBrandNameList();
            }
            comboBoxMobileBrandName.Items.AddRange(Global.objMobileBrandNameList.ToArray());
        }

        /// <summary>
        /// Restores the last brand and model in the two combo boxes, then refreshes the dependent
        /// selection through updateMobileSelection.
        /// </summary>
        private void loadSetting() {

            //*****載入上次使用的機型與品牌
            try {
                //****load mobile type file
                string tempMobileBrand = Global.mobileBrand;
                using (StreamReader myIni = new StreamReader(Global.File_MobileType)) {
                    try {
                        // The first line of the brand file is skipped; each later line is
                        // comma-separated.
                        myIni.ReadLine();
                        while (myIni.Peek() >= 0) {
                            string line = myIni.ReadLine();
                            string[] splitLine = line.Split(',');
                            // When the third field equals the saved brand, the first field of that
                            // line replaces it for the combo lookup. A line with fewer than three
                            // fields throws, and the inner catch then stops the scan.
                            if (tempMobileBrand == splitLine[2]) {
                                tempMobileBrand = splitLine[0];
                                break;
                            }
                        }
                    } catch (Exception ex) {
                        if (Global.Debug > 0) {
                            System.Windows.Forms.MessageBox.Show("loadSetting: " + ex.ToString());
                        }
                    }
                }


                //**** load last used mobile_brand & mobile_type
                string tempMobileType = Global.mobileType;
                int z;
                // Selects the first entry whose text starts with the brand value; prefix matching
                // means a shorter value can match a longer entry.
                for (z = 0; z < comboBoxMobileBrandName.Items.Count; z++) {
                    if (comboBoxMobileBrandName.Items[z].ToString().StartsWith(tempMobileBrand)) {
                        comboBoxMobileBrandName.SelectedIndex = z;
                        break;
                    }
                }

                // The model combo is matched the same way, against its current items.
                for (int a = 0; a < comboBoxMobileBrandNo.Items.Count; a++) {
                    if (comboBoxMobileBrandNo.Items[a].ToString().StartsWith(tempMobileType)) {
                        comboBoxMobileBrandNo.SelectedIndex = a;
                        break;
                    }
                }

                updateMobileSelection();

            } catch (Exception ex) {
                if (Global.Debug > 0) {
                    System.Windows.Forms.MessageBox.Show("loadSetting2: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Applies a template image to the picture, choosing the best-fitting variant when one is
        /// available.
        /// </summary>
        public void addTemplateToBitmap(string filename) {
            ArrayList urlArray;
            string matchedFilename;
            string transparentColor = null;
            string tempString = filename.ToString();
            // Both backslash and forward slash are treated as path separators when taking the last
            // path segment.
            string[] fileSegment = tempString.Split(new char[] {'\\', '/'});
            // Removes the last four characters as the extension, for example "flower.jpg" becomes
            // "flower". A segment shorter than four characters makes Substring throw.
            string templateFileName = fileSegment[fileSegment.Length - 1].Substring(0, fileSegment[fileSegment.Length - 1].ToString().Length - 4);
            urlArray = frmTemplate.getTemplateImage(templateFileName);
            // With no matching template images, the given file is used as is and transparentColor
            // stays null.
            if (urlArray.Count > 0) {
                matchedFilename = this.findBestFitTemplate(templateFileName, urlArray,out transparentColor);
            }else {
                matchedFilename = filename;
            }
            coolImage.TemplateFile = matchedFilename;
            coolImage.TemplateTransparentColor = transparentColor;
            // The chosen file and transparency colour are recorded on coolImage. The overload with
            // the colour is used only when findBestFitTemplate supplied one.
            if (transparentColor==null) {
                this.addTemplateToBitmap(new Bitmap(matchedFilename));
            }else {
                this.addTemplateToBitmap(new Bitmap(matchedFilename), transparentColor);
            }
        }
    }
}
