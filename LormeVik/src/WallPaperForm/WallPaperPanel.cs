/*
 * Runs a phone wallpaper editor. It builds a blank white canvas sized and colored for the chosen
 * handset, and asks about unsaved work before replacing it. It loads a picture either as a still
 * image into a selector or as an animated GIF that plays with editing switched off. For still
 * images it fits a crop box with the canvas's aspect ratio inside the picture and snaps the
 * selector zoom to fixed steps. Filters copy the shared bitmap into the vimage descriptor, run a
 * vicwin routine on it in place and convert the result back. State is shared through coolImage,
 * bitmap, selectorbitmap, imageSelectorZoomRatio, imageSelectorSelectionRect and several flags
 * that these methods read and reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LormeVik.Library.CoolButton;
using System.IO;

namespace LormeVik.WallPaperForm
{
/// <summary>
/// Selects the filter in menu_processInPlace, which compares its int index against these members
/// cast to int, so each position is the code: histoequalize_func is 0 and exchange_func is 12, and
/// inserting or reordering members shifts every later code.
/// </summary>
enum wpfunction : int{
    histoequalize_func,
    expandcontrast_func,
    gammabrighten_func,
    negative_func,
    flipimage_func,
    sharpengentle_func,
    mirroimage_func,
    usetable_func,
    denoise_func,
    blur_func,
    sharpen3_func,
    gridimg_func,
    exchange_func
}

    public partial class WallPaperPanel : UserControl
    {
        /// <summary>
        /// Maps a requested bit depth onto coolImage and the color pickers. Depth 1 forces black on
        /// white and disables both color labels. Depth 8 is kept as is, and anything above 8, such
        /// as 16, is stored as 24. Any other value, such as 4 or 0, enables the pickers but leaves
        /// coolImage.ColorBit unchanged.
        /// </summary>
        private void configureColor(int colorBit)
        {
            if (colorBit == 1)
            {
                coolImage.ColorBit = colorBit;
                colorLabel.BackColor = System.Drawing.Color.Black;
                backColorLabel.BackColor = System.Drawing.Color.White;
                colorLabel.Enabled = false;
                backColorLabel.Enabled = false;
            }
            else
            {
                colorLabel.Enabled = true;
                backColorLabel.Enabled = true;
                if (colorBit == 8)
                {
                    coolImage.ColorBit = colorBit;
                }
                else if (colorBit > 8)
                {
                    coolImage.ColorBit = 24;
                }
            }
        }

        /// <summary>
        /// Applies the same mapping as configureColor without touching any state, so newImage can
        /// compare a requested depth with coolImage.ColorBit. 16 or 32 become 24, 1 and 8 stay, and
        /// any other value such as 4 comes back unchanged.
        /// </summary>
        private int getConvertedColorBit(int colorBit)
        {
            if (colorBit == 1)
            {
                colorBit = 1;
            }
            else if (colorBit == 8)
            {
                colorBit = 8;
            }
            else if (colorBit > 8)
            {
                colorBit = 24;
            }

            return colorBit;
        }

        /// <summary>
        /// Decides whether the current wallpaper may be replaced, returning false to stop the
        /// caller. Nothing is asked when CanDisposeWallPaper is already true or IsSaveWallPaper is
        /// false. Otherwise the save warning dialog runs modally and its WarningState string picks
        /// the branch. A WarningState that matches none of the three strings leaves the result
        /// true.
        /// </summary>
        private bool saveCurrentWorkandContinue()
        {
            bool canCreateNewObject = true;
            if (!CanDisposeWallPaper)
            {
                if (IsSaveWallPaper)
                {
                    LormeVik.SaveWarning.SaveWarningForm save_warning_form = new LormeVik.SaveWarning.SaveWarningForm();
                    save_warning_form.ShowDialog(this);

                    if (save_warning_form.WarningState == "Save")
                    {

                        // After saveWallPaper, IsSaveWallPaper is read again. If the save left it
                        // true, the caller is told not to go on.
                        this.saveWallPaper();

                        CanDisposeWallPaper = false;

                        if (IsSaveWallPaper)
                        {
                            canCreateNewObject = false;
                        }

                    }
                    else if (save_warning_form.WarningState == "NotSave")
                    {
                        // Choosing not to save clears IsSaveWallPaper and marks the wallpaper as
                        // disposable, so the caller goes on and a later call skips the prompt.
                        IsSaveWallPaper = false;
                        CanDisposeWallPaper = true;
                    }
                    else if (save_warning_form.WarningState == "Cancel")
                    {
                        // Cancel keeps the current work and returns false.
                        CanDisposeWallPaper = false;
                        canCreateNewObject = false;
                    }
                }
                else
                {
                    CanDisposeWallPaper = false;
                }
            }

            return canCreateNewObject;
        }

        /// <summary>
        /// Puts the brand and model combo boxes back on the items matching coolImage after a
        /// refusal to replace the canvas. Each loop selects the first item whose text starts with
        /// the stored value; if none matches, that box's selection is left as it was.
        /// isRestoringPreviousMobileSetting is true only while these selections are made.
        /// </summary>
        private void restorePreviousMobileSetting()
        {
            isRestoringPreviousMobileSetting = true;
            for (int i = 0; i < comboBoxMobileBrandName.Items.Count; i++)
            {
                if (comboBoxMobileBrandName.Items[i].ToString().StartsWith(coolImage.MobileBrand))
                {
                    comboBoxMobileBrandName.SelectedIndex = i;
                    break;
                }
            }

            for (int i = 0; i < comboBoxMobileBrandNo.Items.Count; i++)
            {
                if (comboBoxMobileBrandNo.Items[i].ToString().StartsWith(coolImage.MobileModel))
                {
                    comboBoxMobileBrandNo.SelectedIndex = i;
                    break;
                }
            }
            isRestoringPreviousMobileSetting = false;
        }

        /// <summary>
        /// Copies the selected brand and model item text into coolImage. Both combo boxes must have
        /// a selection, since an index of -1 would throw when indexing Items.
        /// </summary>
        private void updateMobileSelection()
        {
            coolImage.MobileBrand = comboBoxMobileBrandName.Items[comboBoxMobileBrandName.SelectedIndex].ToString();
            coolImage.MobileModel = comboBoxMobileBrandNo.Items[comboBoxMobileBrandNo.SelectedIndex].ToString();
        }

        /// <summary>
        /// Builds a new canvas for a handset. mobilePhoneFunction is tested only for bit 256, which
        /// sets IsSupportMMS even when newcolorBit is below 8. A width or height of 0 gives the 128
        /// by 128 default, and so does a handset without MMS support, after the error dialog. The
        /// unsaved-work check comes before any state changes, so a refusal can restore the combo
        /// boxes and leave the current canvas untouched.
        /// </summary>
        private void newImage(int newwidth, int newheight, int newcolorBit, int mobilePhoneFunction)
        {
            // Nothing is rebuilt when the size and converted depth already match and bit 256 is
            // set. For example, a request for 128, 128 and depth 16 against a 128 by 128, 24-bit
            // canvas returns here, because 16 converts to 24.
            if (coolImage.Width == newwidth && coolImage.Height == newheight && 
                coolImage.ColorBit == getConvertedColorBit(newcolorBit) && (mobilePhoneFunction & 256) > 0)
            {
                return;
            }

            // A refusal from the save prompt keeps the current canvas and reverts the handset
            // combo boxes to the values stored in coolImage.
            if (!saveCurrentWorkandContinue())
            {
                restorePreviousMobileSetting();
                return;
            }

            updateMobileSelection();

            // A depth of 8 or more, or bit 256, counts as MMS support. Only when neither holds
            // does the canvas fall back to the fixed size below.
            if (newcolorBit >= 8 || (mobilePhoneFunction & 256) > 0)
            {
                coolImage.IsSupportMMS = true;
            }
            else
            {
                coolImage.IsSupportMMS = false;
            }

            if (coolImage.IsSupportMMS)
            {

                if (newwidth != 0 && newheight != 0)
                {
                    coolImage.Width = newwidth;
                    coolImage.Height = newheight;
                }
                else
                {
                    coolImage.Width = 128;
                    coolImage.Height = 128;
                }
            }

            else
            {
                // The dialog is shown modally and kept TopMost while open. Afterwards the canvas
                // is forced to 128 by 128, whatever size was requested.
                LormeVik.Dialogs.ErrorMessages.DoNotSupportColorWallPaper.frmDoesNotSupportColorWallPaper frmDoesNotSupportColorWallPaperInstance = new LormeVik.Dialogs.ErrorMessages.DoNotSupportColorWallPaper.frmDoesNotSupportColorWallPaper();
                frmDoesNotSupportColorWallPaperInstance.TopMost = true;
                frmDoesNotSupportColorWallPaperInstance.ShowDialog();
                frmDoesNotSupportColorWallPaperInstance.TopMost = false;

                coolImage.Width = 128;
                coolImage.Height = 128;
            }

            // These overwrite the values set by updateMobileSelection with the combo boxes' Text.
            coolImage.MobileBrand = this.comboBoxMobileBrandName.Text;
            coolImage.MobileModel = this.comboBoxMobileBrandNo.Text;

            // The index is the size minus 64, so a 128-pixel width selects index 64; sizes of 63
            // or less leave the box unchanged. widthHeightComboBoxSetByProgram is true only while
            // code sets these indexes.
            widthHeightComboBoxSetByProgram = true;
            if (coolImage.Width > 63)
            {
                this.comboBoxWidth.SelectedIndex = coolImage.Width - 64;
            }
            if (coolImage.Height > 63)
            {
                this.comboBoxHeight.SelectedIndex = coolImage.Height - 64;
            }
            widthHeightComboBoxSetByProgram = false;

            configureColor(newcolorBit);
            newImage();
            // With a picture in the selector, the crop box is resized to the new canvas at the
            // selector's zoom, rounding up. A 128-pixel width at 66.7 percent gives 85.376 and so
            // 86 screen pixels. The box is normalized before its size, converted to image pixels,
            // is shown.
            if (isPictureLoadedInImageSelector)
            {
                imageSelectorSelectionRect.EndX = imageSelectorSelectionRect.StartX + (int)Math.Ceiling((Decimal)coolImage.Width * imageSelectorZoomRatio / (Decimal)100);
                imageSelectorSelectionRect.EndY = imageSelectorSelectionRect.StartY + (int)Math.Ceiling((Decimal)coolImage.Height * imageSelectorZoomRatio / (Decimal)100);
                imageSelectorSelectionRect.NormalizeSelection();
                this.updateSelectionBoxSizeInImageSelector(Math.Abs(imageSelectorSelectionRect.EndX - imageSelectorSelectionRect.StartX), Math.Abs(imageSelectorSelectionRect.EndY - imageSelectorSelectionRect.StartY));

                selectorPictureBox.Refresh();
            }
        }

        /// <summary>
        /// Resets the editor to an empty white canvas of coolImage's size. The zoom goes back to 1,
        /// the template is cleared, undo history is reset and a new bitmap is filled white. The
        /// picture box is sized from the zoom, which is 1 here, so it matches the canvas. The temp
        /// bitmap step runs after the picture box has its new size.
        /// </summary>
        private void newImage()
        {
            internalPanel.Width = coolImage.Width;
            internalPanel.Height = coolImage.Height;
            coolImage.ZoomRatio = 1F;
            coolImage.TemplateFile = null;
            coolImage.TemplateTransparentColor = null;
            updateZoomRatio();
            updateSize(coolImage.Width, coolImage.Height);
            bitmap = new Bitmap(coolImage.Width, coolImage.Height);
            coolImage.ResetAllHistory();
            // The brush and Graphics are disposed right after the fill so their GDI handles are
            // released.
            System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(System.Drawing.Color.White);
            graphics.FillRectangle(brush, 0, 0, coolImage.Width, coolImage.Height);
            brush.Dispose();
            graphics.Dispose();

            mainPictureBox.Width = (int)(coolImage.Width * coolImage.ZoomRatio);
            mainPictureBox.Height = (int)(coolImage.Height * coolImage.ZoomRatio);
            createOrResizeTempBitmapForMainPictureBox();

            this.copyBitMapToPictureBox(mainPictureBox);
            // The blank canvas counts as unedited until the next change.
            isPictureEdited = false;
            enableConfirmSendBtn();
        }

        /// <summary>
        /// Runs one filter on the current bitmap in place. The bitmap is copied into the vimage
        /// field, which fixed pins so its address stays valid for the native calls. Each routine
        /// gets that descriptor as both source and destination. On status 0 the bitmap is rebuilt
        /// from the descriptor's hBitmap and setDirty marks the change; any other status goes to
        /// error_handler with no file name. min, max, gamma, levels, gridsize, excmin, excmax and
        /// newval are fields read at call time.
        /// </summary>
        private unsafe void menu_processInPlace(int index)
        {
            int statuscode = 0;
            fixed (vicwin.imgdes* vim_vicimage = &vimage)
            {
                bitmapToVicimage(bitmap, vim_vicimage);

                // For a 1-bit canvas, menu_processToNewImage(2) runs first, before the filter
                // switch.
                if (coolImage.ColorBit == 1)
                {
                    menu_processToNewImage(2);
                }

                switch (index)
                {
                    case (int)wpfunction.histoequalize_func:
                        statuscode = vicwin.histoequalize(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.expandcontrast_func:
                        statuscode = vicwin.expandcontrast(min, max, vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.gammabrighten_func:
                        statuscode = vicwin.gammabrighten(gamma, vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.negative_func:
                        statuscode = vicwin.negative(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.flipimage_func:
                        statuscode = vicwin.flipimage(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.sharpengentle_func:
                        statuscode = vicwin.sharpengentle(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.mirroimage_func:
                        statuscode = vicwin.mirrorimage(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.usetable_func:
                        // Builds a posterize table shared by the red, green and blue channels.
                        // Each input falls into one of levels bands of width 256 / levels and maps
                        // to band * 255 / levels. With levels 4, inputs 0 to 63 give 0, 64 to 127
                        // give 63, 128 to 191 give 127 and 192 to 255 give 191. The integer
                        // division needs levels between 1 and 256.
                        int i;
                        byte[] table = new byte[256];
                        for (i = 0; i < 256; i++)
                        {
                            table[i] = (byte)(((i / (256 / levels)) * 255) / levels);
                        }
                        // The table is pinned so its address can be passed for all three channel
                        // arguments.
                        fixed (byte* tablePtr = &table[0])
                        {
                            statuscode = vicwin.usetable(tablePtr, tablePtr, tablePtr, vim_vicimage, vim_vicimage);
                        }
                        break;
                    case (int)wpfunction.denoise_func:
                        statuscode = vicwin.removenoise(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.blur_func:
                        statuscode = vicwin.blur(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.sharpen3_func:
                        statuscode = vicwin.sharpen(vim_vicimage, vim_vicimage);
                        break;
                    case (int)wpfunction.gridimg_func:
                        // addgrid returns no status, so the result is treated as success.
                        vicwinex.addgrid(gridsize, vim_vicimage);
                        statuscode = 0;
                        break;
                    case (int)wpfunction.exchange_func:
                        statuscode = vicwin.exchangelevel(excmin, excmax, newval, vim_vicimage, vim_vicimage);
                        break;
                }

                if (statuscode == 0)
                {
                    bitmap = vicimagetoBitmap(vim_vicimage);
                    setDirty();
                }
                else
                {
                    error_handler(statuscode, "");
                }
            }
        }

        /// <summary>
        /// Shows a message for a nonzero imaging status; 0 does nothing. Each text starts with a
        /// flag digit that is cut off before display. A 1 means the file name is appended after a
        /// space, and a 0 means the text stands alone. For -4, "1Cannot open " becomes "Cannot open
        /// " plus a space and filname. Unknown codes give "Error encountered".
        /// </summary>
        private void error_handler(int errcode, string filname)
        {
            if (errcode != 0)
            {
                string errmsg, finalerrmsg;
                switch (errcode)
                {
                    case 0:
                        errmsg = "0";
                        break;
                    case -1:
                        errmsg = "0Value(s) out of range";
                        break;
                    case -2:
                        errmsg = "0Error in receiving image";
                        break;
                    case -3:
                        errmsg = "1Disk full, file not written: ";
                        break;
                    case -4:
                        errmsg = "1Cannot open ";
                        break;
                    case -5:
                        errmsg = "0Invalid Data";
                        break;
                    case -6:
                        errmsg = "1Unreadable TIF format: ";
                        break;
                    case -8:
                        errmsg = "0Unsupported TIF bits per sample";
                        break;
                    case -9:
                        errmsg = "0Unsupported compression scheme";
                        break;
                    case -10:
                        errmsg = "1Cannot create ";
                        break;
                    case -11:
                        errmsg = "1Invalid filetype: ";
                        break;
                    case -12:
                        errmsg = "0DIB is compressed and can not be processed";
                        break;
                    case -14:
                        errmsg = "0Insufficient memory";
                        break;
                    case -16:
                        errmsg = "1Unreadable PCX format: ";
                        break;
                    case -17:
                        errmsg = "1Unreadable GIF format: ";
                        break;
                    case -18:
                        errmsg = "0Printer error";
                        break;
                    case -19:
                        errmsg = "0Scanner error";
                        break;
                    case -25:
                        errmsg = "1Unreadable Targa format: ";
                        break;
                    case -26:
                        errmsg = "0Image bits per pixel not supported by function";
                        break;
                    case -27:
                        errmsg = "1Unreadable BMP format: ";
                        break;
                    case -33:
                        errmsg = "0No data from device";
                        break;
                    case -34:
                        errmsg = "0Function timed out";
                        break;
                    case -41:
                        errmsg = "0Print function is busy";
                        break;
                    case -42:
                        errmsg = "0Invalid image buffer address";
                        break;
                    case -51:
                        errmsg = "0TIF page not found";
                        break;
                    case -44:
                        errmsg = "0Image is too complex to complete operation";
                        break;
                    case -50:
                        errmsg = "0Function not available due to missing module";
                        break;
                    case -45:
                        errmsg = "0Paper could not be unloaded from ADF";
                        break;
                    case -46:
                        errmsg = "0ADF lid was opened";
                        break;
                    case -47:
                        errmsg = "0ADF bin is empty";
                        break;
                    case -48:
                        errmsg = "0ADF is not connected";
                        break;
                    case -49:
                        errmsg = "0ADF is connected but not ready";
                        break;
                    default:
                        errmsg = "0Error encountered";
                        break;
                }

                finalerrmsg = errmsg.Substring(1, (errmsg.Length - 1));
                if (!errmsg.StartsWith("0"))
                    finalerrmsg += " " + filname;
                Library.Common.onOwnThread(this, delegate { MessageBox.Show(finalerrmsg); }, false);
            }
        }

        /// <summary>
        /// Wraps the descriptor's hBitmap handle in an IntPtr and sets a GDI+ image built from it
        /// as the picture box's image. The descriptor must hold a valid bitmap handle.
        /// </summary>
        public static unsafe void vicimagetoPicturebox(vicwin.imgdes* srcimg, PictureBox pb)
        {
            IntPtr hbmp = new IntPtr((*srcimg).hBitmap);
            pb.Image = System.Drawing.Image.FromHbitmap(hbmp);
        }

        /// <summary>
        /// Same conversion as vicimagetoPicturebox but returns the new Bitmap. menu_processInPlace
        /// uses it to replace bitmap after a filter.
        /// </summary>
        public static unsafe Bitmap vicimagetoBitmap(vicwin.imgdes* srcimg)
        {
            IntPtr hbmp = new IntPtr((*srcimg).hBitmap);
            return System.Drawing.Image.FromHbitmap(hbmp);
        }


        /// <summary>
        /// Replaces the held vimage descriptor with timage. The held one is released with freeimage
        /// first, then copyimgdes copies timage over it. fixed pins the field so both calls get a
        /// stable address.
        /// </summary>
        public unsafe void updateglobal_vimage(vicwin.imgdes* timage)
        {
            fixed (vicwin.imgdes* gimage = &vimage)
            {
                vicwin.freeimage(gimage);
                vicwin.copyimgdes(timage, gimage);
            }
        }

        /// <summary>
        /// Loads a picture into the editor; a missing file or empty path only clears
        /// isPictureLoadedInImageSelector. A still image becomes selectorbitmap and gets a crop box
        /// with the canvas's aspect ratio, starting at the origin. It also gets a zoom chosen to
        /// fit the selector panel. An animated GIF plays in animatedPanel instead, with editing
        /// switched off.
        /// </summary>
        public void openFile(string filePath)
        {
            if (File.Exists(filePath) && filePath != "")
            {
                // The flag is set before the image kind is known, so it is also true for animated
                // GIFs.
                isPictureLoadedInImageSelector = true;
                if (!isAnimatedGif(filePath))
                {
                    cancelSelectionBox();
                    configureImageEditor(false);
                    isAnimatedGifLoaded = false;
                    // The file is decoded into stillBitmap, copied into selectorbitmap, and the
                    // first Bitmap is disposed. This way GDI+ does not keep the file locked while
                    // selectorbitmap is in use; a forced collection follows.
                    Bitmap stillBitmap = new Bitmap(filePath, true);
                    selectorbitmap = new Bitmap(stillBitmap);
                    stillBitmap.Dispose();
                    stillBitmap = null;
                    releaseMemory();

                    updateImageSelectorImageSize(selectorbitmap.Width, selectorbitmap.Height);
                    imageSelectorZoomRatio = 100;
                    nudZoomRatio.Value = imageSelectorZoomRatio;
                    updateStartPointInSelectionBox(0, 0);
                    // If the whole canvas fits in the picture, the crop box is the canvas size.
                    // Otherwise the largest box with the canvas's width-to-height ratio is found
                    // by stepping down one pixel at a time.
                    if (coolImage.Width <= selectorbitmap.Width && coolImage.Height <= selectorbitmap.Height)
                    {
                        updateSelectionSizeInSelectionBox(coolImage.Width, coolImage.Height);
                        updateSelectionBoxSizeInImageSelector(coolImage.Width, coolImage.Height);
                    }
                    else
                    {
                        // Example: a 128 by 256 canvas (ratio 0.5) on a 100 by 180 portrait
                        // picture starts at width 100, height 200. It then steps down to width 90,
                        // height 180, which fits.
                        double ratio = (double)coolImage.Width / (double)coolImage.Height;
                        int widthFit, heightFit;
                        // For portrait and square pictures the width starts at the picture's width
                        // and shrinks until the height fits. For landscape pictures the height
                        // starts at the picture's height and shrinks until the width fits.
                        if (selectorbitmap.Width < selectorbitmap.Height)
                        {
                            widthFit = selectorbitmap.Width;
                            heightFit = (int)(widthFit / ratio);
                            while (heightFit > selectorbitmap.Height)
                            {
                                widthFit--;
                                heightFit = (int)(widthFit / ratio);
                            }
                        }
                        else if (selectorbitmap.Width > selectorbitmap.Height)
                        {
                            heightFit = selectorbitmap.Height;
                            widthFit = (int)(heightFit * ratio);
                            while (widthFit > selectorbitmap.Width)
                            {
                                heightFit--;
                                widthFit = (int)(heightFit * ratio);
                            }
                        }
                        else
                        {
                            widthFit = selectorbitmap.Width;
                            heightFit = (int)(widthFit / ratio);
                            while (heightFit > selectorbitmap.Height)
                            {
                                widthFit--;
                                heightFit = (int)(widthFit / ratio);
                            }
                        }
                        updateSelectionSizeInSelectionBox(widthFit, heightFit);
                        updateSelectionBoxSizeInImageSelector(widthFit, heightFit);
                    }
                    selectorPictureBox.Refresh();
                    // decrease the zoom ratio in imageSelector until the image fits the panel
                    imageSelectorZoomRatio = this.bestFitSelectorImageHeight(selectorbitmap.Height, imageSelectorPanel.Height, this.bestFitSelectorImageWidth(selectorbitmap.Width, imageSelectorPanel.Width, imageSelectorZoomRatio));
                    nudZoomRatio.Value = imageSelectorZoomRatio;
                    imageSelectorZoomRatio = convertZoomRatioInImageSelector(imageSelectorZoomRatio);
                    nudZoomRatio.Value = imageSelectorZoomRatio;
                    // resizePhoto gets 100 as the old ratio, matching the 100 set just after
                    // loading.
                    resizePhoto(100, (float)imageSelectorZoomRatio);

                    setMaxSelectionRectSizeInImageSelector();
                    // Zoom in is disabled at 100 and zoom out at 5, the two ends of the step list
                    // used by zoomInImageSelector and zoomOutImageSelector.
                    if (imageSelectorZoomRatio == 100)
                    {
                        ImageSelectorZoomIncoolButton.EnableBtn = false;
                        ImageSelectorZoomIncoolButton.Enabled = false;
                    }
                    else
                    {
                        ImageSelectorZoomIncoolButton.EnableBtn = true;
                        ImageSelectorZoomIncoolButton.Enabled = true;
                    }
                    if (imageSelectorZoomRatio == 5)
                    {
                        ImageSelectorZoomOutcoolButton.EnableBtn = false;
                        ImageSelectorZoomOutcoolButton.Enabled = false;
                    }
                    else
                    {
                        ImageSelectorZoomOutcoolButton.EnableBtn = true;
                        ImageSelectorZoomOutcoolButton.Enabled = true;
                    }
                    if (isPictureLoadedInImageSelector)
                    {
                        selectImageFromImageSelector();
                    }

                }
                else
                {
                    // For an animated GIF both zoom ratios return to 1 and the zoom tool is
                    // selected. By then configureImageEditor(true) has disabled the drawing tools.
                    configureImageEditor(true);
                    isAnimatedGifLoaded = true;
                    animatedGifFileName = filePath;
                    coolImage.ZoomRatio = 1F;
                    animatedPanel.ZoomRatio = 1F;
                    updateZoomRatio();
                    animatedPanel.FileName = filePath;
                    animatedPanel.AnimateImage();
                    selectTools(ACTIVEZOOMTOOL);
                    enableConfirmSendBtn();
                }
            }
            else
            {
                isPictureLoadedInImageSelector = false;
            }
        }

        /// <summary>
        /// Reports whether a file is a multi-frame GIF. Only paths ending in "gif", in any letter
        /// case, are opened; other extensions return false without touching the file. The whole
        /// file is read into a buffer and decoded from memory. The frame count along the first
        /// frame dimension decides, and more than one frame means animated.
        /// </summary>
        private bool isAnimatedGif(string file)
        {
            bool isAnimatedGif = false;

            if (!file.ToLower().EndsWith("gif"))
            {
                return isAnimatedGif;
            }

            System.IO.FileStream fstream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

            Byte[] buffer = new Byte[(int)fstream.Length];

            fstream.Read(buffer, 0, (int)fstream.Length);

            fstream.Close();

            System.Drawing.Image imgObject = System.Drawing.Image.FromStream(new System.IO.MemoryStream(buffer));

            System.Drawing.Imaging.FrameDimension dimension = new System.Drawing.Imaging.FrameDimension(imgObject.FrameDimensionsList[0]);

            int frameCount = imgObject.GetFrameCount(dimension);

            dimension = null;

            imgObject.Dispose();

            if (frameCount > 1)
            {
                isAnimatedGif = true;
            }

            return isAnimatedGif;
        }

        /// <summary>
        /// Switches the editor between still and animated mode. The two panels swap visibility, and
        /// every listed editing, clipboard, history and selector control is enabled only for still
        /// images. isAnimatedGifLoaded is set to match.
        /// </summary>
        private void configureImageEditor(bool isAnimatedGif)
        {
            internalPanel.Visible = !isAnimatedGif;
            animatedPanel.Visible = isAnimatedGif;
            ImageSelectorSelectAllcoolButton.Enabled = !isAnimatedGif;
            ImageSelectorCropcoolButton.Enabled = !isAnimatedGif;
            saveFileCoolButton.Enabled = !isAnimatedGif;
            cutCoolButton.Enabled = !isAnimatedGif;
            copyCoolButton.Enabled = !isAnimatedGif;
            pasteCoolButton.Enabled = !isAnimatedGif;
            undoCoolButton.Enabled = !isAnimatedGif;
            redoCoolButton.Enabled = !isAnimatedGif;
            selectionToggleButton.Enabled = !isAnimatedGif;
            dropperToggleButton.Enabled = !isAnimatedGif;
            brushToggleButton.Enabled = !isAnimatedGif;
            eraserToggleButton.Enabled = !isAnimatedGif;
            lineToggleButton.Enabled = !isAnimatedGif;
            bucketToggleButton.Enabled = !isAnimatedGif;
            typeToggleButton.Enabled = !isAnimatedGif;
            brightnessToggleButton.Enabled = !isAnimatedGif;
            rectangleToggleButton.Enabled = !isAnimatedGif;
            ellipseToggleButton.Enabled = !isAnimatedGif;
            hFlipcoolButton.Enabled = !isAnimatedGif;
            vflipCoolButton.Enabled = !isAnimatedGif;
            mirrorCoolButton.Enabled = !isAnimatedGif;
            rotateCoolButton.Enabled = !isAnimatedGif;
            blurCoolButton.Enabled = !isAnimatedGif;
            sharpenCoolButton.Enabled = !isAnimatedGif;
            templateToggleButton.Enabled = !isAnimatedGif;
            ImageSelectorZoomIncoolButton.Enabled = !isAnimatedGif;
            ImageSelectorZoomOutcoolButton.Enabled = !isAnimatedGif;
            isAnimatedGifLoaded = isAnimatedGif;
        }

        /// <summary>
        /// Snaps a selector zoom percent down to the nearest step of 5, 10, 25, 50, 66.7 or 100.
        /// For example, 35 becomes 25 and 70 becomes 66.7. Values below 5, and 100 or more, become
        /// 100.
        /// </summary>
        private decimal convertZoomRatioInImageSelector(decimal zoomRatio)
        {
            decimal convertedZoomRatio = zoomRatio;
            if (5 <= zoomRatio && zoomRatio < 10)
            {
                convertedZoomRatio = 5;
            }
            else if (10 <= zoomRatio && zoomRatio < 25)
            {
                convertedZoomRatio = 10;
            }
            else if (25 <= zoomRatio && zoomRatio < 50)
            {
                convertedZoomRatio = 25;
            }
            else if (50 <= zoomRatio && zoomRatio < 66.7M)
            {
                convertedZoomRatio = 50;
            }
            else if (66.7M <= zoomRatio && zoomRatio < 100)
            {
                convertedZoomRatio = 66.7M;
            }
            else
            {
                convertedZoomRatio = 100;
            }
            return convertedZoomRatio;
        }

        private void updateImageSelectorImageSize(int width, int height)
        {
            lblImageSelectorPictureSize.Text = width + "x" + height;
        }

        /// <summary>
        /// Lowers zoomratio by 5, recursively, while the picture width scaled by it exceeds the
        /// panel width and the ratio is above 10. With a 600-pixel picture, a 400-pixel panel and a
        /// start of 100, it returns 65 (390 pixels). Starting from a multiple of 5 that is at least
        /// 10, it never goes below 10.
        /// </summary>
        private decimal bestFitSelectorImageWidth(int selectorPictureBoxWidth, int imageSelectorPanelWidth, decimal zoomratio)
        {
            if ((int)((Decimal)selectorPictureBoxWidth * zoomratio / 100) > imageSelectorPanelWidth && zoomratio > 10)
            {
                zoomratio -= 5;
                return this.bestFitSelectorImageWidth(selectorPictureBoxWidth, imageSelectorPanelWidth, zoomratio);
            }

            return zoomratio;
        }

        /// <summary>
        /// Same search as bestFitSelectorImageWidth, but for height. openFile passes the width
        /// result in, so the final ratio fits both dimensions unless the floor of 10 is reached.
        /// </summary>
        private decimal bestFitSelectorImageHeight(int selectorPictureBoxHeight, int imageSelectorPanelHeight, decimal zoomratio)
        {
            if ((int)((Decimal)selectorPictureBoxHeight * zoomratio / 100) > imageSelectorPanelHeight && zoomratio > 10)
            {
                zoomratio -= 5;
                return this.bestFitSelectorImageHeight(selectorPictureBoxHeight, imageSelectorPanelHeight, zoomratio);
            }

            return zoomratio;
        }

        /// <summary>
        /// Limits the selection rectangle to the selector picture box's current size, then
        /// normalizes it and redraws. openFile calls it after the new zoom is applied.
        /// </summary>
        private void setMaxSelectionRectSizeInImageSelector()
        {
            imageSelectorSelectionRect.MaxDrawWidth = selectorPictureBox.Width;
            imageSelectorSelectionRect.MaxDrawHeight = selectorPictureBox.Height;
            imageSelectorSelectionRect.NormalizeSelection();
            selectorPictureBox.Refresh();
        }

        /// <summary>
        /// Moves the selector zoom up one step, leaving ratios above 95 alone. Adding 1 and then
        /// testing the thresholds from the top picks the next step: 5 goes to 10, 25 to 50 and 66.7
        /// to 100. Reaching 100 disables zoom in, and leaving 5 re-enables zoom out. resizePhoto
        /// gets the old and new ratios.
        /// </summary>
        private void zoomInImageSelector()
        {
            if (imageSelectorZoomRatio <= 95)
            {
                decimal oldZoomRatio = imageSelectorZoomRatio;
                imageSelectorZoomRatio = imageSelectorZoomRatio + 1;
                if (imageSelectorZoomRatio > 66.7M)
                {
                    imageSelectorZoomRatio = 100;
                    ImageSelectorZoomIncoolButton.Enabled = false;
                    ImageSelectorZoomIncoolButton.EnableBtn = false;
                }
                else if (imageSelectorZoomRatio > 50)
                {
                    imageSelectorZoomRatio = 66.7M;
                }
                else if (imageSelectorZoomRatio > 25)
                {
                    imageSelectorZoomRatio = 50;
                }
                else if (imageSelectorZoomRatio > 10)
                {
                    imageSelectorZoomRatio = 25;
                }
                else if (imageSelectorZoomRatio > 5)
                {
                    imageSelectorZoomRatio = 10;
                    ImageSelectorZoomOutcoolButton.Enabled = true;
                    ImageSelectorZoomOutcoolButton.EnableBtn = true;
                }

                resizePhoto((float)oldZoomRatio, (float)imageSelectorZoomRatio);
            }
        }

        /// <summary>
        /// Moves the selector zoom down one step, leaving ratios under 10 alone. Subtracting 1 and
        /// snapping to the highest step below gives 100 to 66.7, 66.7 to 50, 50 to 25 and 10 to 5.
        /// Leaving 100 re-enables zoom in, and reaching 5 disables zoom out.
        /// </summary>
        private void zoomOutImageSelector()
        {
            if (imageSelectorZoomRatio >= 10)
            {
                decimal oldZoomRatio = imageSelectorZoomRatio;
                imageSelectorZoomRatio = imageSelectorZoomRatio - 1;
                if (imageSelectorZoomRatio > 66.7M)
                {
                    imageSelectorZoomRatio = 66.7M;
                    ImageSelectorZoomIncoolButton.Enabled = true;
                    ImageSelectorZoomIncoolButton.EnableBtn = true;
                }
                else if (imageSelectorZoomRatio > 50)
                {
                    imageSelectorZoomRatio = 50;
                }
                else if (imageSelectorZoomRatio > 25)
                {
                    imageSelectorZoomRatio = 25;
                }
                else if (imageSelectorZoomRatio > 10)
                {
                    imageSelectorZoomRatio = 10;
                }
                else if (imageSelectorZoomRatio > 5)
                {
                    imageSelectorZoomRatio = 5;
                    ImageSelectorZoomOutcoolButton.Enabled = false;
                    ImageSelectorZoomOutcoolButton.EnableBtn = false;
                }

                resizePhoto((float)oldZoomRatio, (float)imageSelectorZoomRatio);
            }
        }

        /// <summary>
        /// Converts an on-screen selection size in the main picture box to canvas pixels for the
        /// size label, by dividing by coolImage.ZoomRatio. A size within one pixel of the zoomed
        /// canvas counts as full size. Example at zoom 2 on a 128-wide canvas (256 on screen): 100
        /// shows as 50, 255 as 127 and 256 as 128.
        /// </summary>
        private void updateSelectionBoxSize(int width, int height)
        {
            float selectorPictureBoxWidth = coolImage.Width * coolImage.ZoomRatio;
            float selectorPictureBoxHeight = coolImage.Height * coolImage.ZoomRatio;

            if ((width + 1) > selectorPictureBoxWidth)
            {
                width = coolImage.Width;
            }
            else
            {
                width = (int)(width / coolImage.ZoomRatio);
            }

            if ((height + 1) > selectorPictureBoxHeight)
            {
                height = coolImage.Height;
            }
            else
            {
                height = (int)(height / coolImage.ZoomRatio);
            }
            lblSelectionBoxSize.Text = width + "x" + height;
        }


        /// <summary>
        /// Same conversion for the image selector, where the zoom is a percent of selectorbitmap.
        /// At 25 percent on a 400-pixel-wide picture (100 on screen), 50 becomes 200 and 100
        /// becomes the full 400. The result goes to both the selection box and the label.
        /// </summary>
        private void updateSelectionBoxSizeInImageSelector(int width, int height)
        {
            decimal selectorPictureBoxWidth = (Decimal)selectorbitmap.Width * imageSelectorZoomRatio / (Decimal)100;
            decimal selectorPictureBoxHeight = (Decimal)selectorbitmap.Height * imageSelectorZoomRatio / (Decimal)100;

            if (((Decimal)width + 1) > selectorPictureBoxWidth)
            {
                width = selectorbitmap.Width;
            }
            else
            {
                width = (int)((Decimal)width / (imageSelectorZoomRatio / 100));
            }

            if (((Decimal)height + 1) > selectorPictureBoxHeight)
            {
                height = selectorbitmap.Height;
            }
            else
            {
                height = (int)((Decimal)height / (imageSelectorZoomRatio / 100));
            }

            updateSelectionSizeInSelectionBox(width, height);
            lblSelectionSizeInImageSelector.Text = width + "x" + height;
        }


        /// <summary>
        /// Steps the main editor zoom up through 25, 50, 100, 200 and 400 percent, reading the
        /// current ratio times 100 as an int. At 400 no case matches and only the cursor changes.
        /// The active tool is selected again afterwards.
        /// </summary>
        private void zoomIn()
        {
            if (!isAnimatedGifLoaded)
            {
                mainPictureBox.Cursor = drawTools.CursorForZoom;
            }
            else
            {
                animatedPanel.Cursor = drawTools.CursorForZoom;
            }
            switch (  (int)(coolImage.ZoomRatio * (float)100) )
            {
                case 25:
                    changeMagnificationRatio(0.5F);
                    break;
                case 50:
                    changeMagnificationRatio(1F);
                    break;
                case 100:
                    changeMagnificationRatio(2F);
                    break;
                case 200:
                    changeMagnificationRatio(4F);
                    break;
            }

            selectTools(intActiveToolNo);
        }

        /// <summary>
        /// Steps the main zoom down through the same list. At 25 percent no case matches and only
        /// the cursor changes.
        /// </summary>
        private void zoomOut()
        {
            if (!isAnimatedGifLoaded)
            {
                mainPictureBox.Cursor = drawTools.CursorForZoomOut;
            }
            else
            {
                animatedPanel.Cursor = drawTools.CursorForZoomOut;
            }
            switch ( (int)(coolImage.ZoomRatio * (float)100) )
            {
                case 400:
                    changeMagnificationRatio(2.0F);
                    break;
                case 200:
                    changeMagnificationRatio(1F);
                    break;
                case 100:
                    changeMagnificationRatio(0.5F);
                    break;
                case 50:
                    changeMagnificationRatio(0.25F);
                    break;
            }
            selectTools(intActiveToolNo);
        }

        /// <summary>
        /// Forces a full garbage collection. openFile calls it after the first decoded bitmap is
        /// disposed.
        /// </summary>
        private void releaseMemory()
        {
            GC.Collect();
        }

    }
}
