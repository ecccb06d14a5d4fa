/*
 * Keeps one picture in the static vicwin descriptor vimage, shows it in mainPictureBox, and lets
 * the user create, open, edit, save and send it. New and Open turn a Bitmap into a GDI handle via
 * showNewImage, and updateglobal_vimage swaps that handle into vimage and redraws. Edits go
 * through menu_processInPlace, which writes back into vimage, or menu_processToNewImage, which
 * builds a new descriptor first. The two flags IsSaveAnimation and CanDisposeAnimation are set by
 * every action and read by the owner. The last open folder is read from setting.ini on Load and
 * written back when the control is disposed.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;

using LormeVik.INI;
using LormeVik.Library.CoolButton;


namespace LormeVik.AnimationForm
{
	/// <summary>
	/// Summary description for AnimationPanel.
	/// </summary>
	public partial class AnimationPanel : System.Windows.Forms.UserControl
	{              
        public AnimationPanel()
		{
			InitializeComponent();
			
		}
        
        private void colorLabel_Click(object sender, EventArgs e)
        {

        }
        private void newPictureBox_Click(object sender, EventArgs e)
        {
            // Resetting both flags after a blank canvas means there is nothing to save and the
            // panel may be discarded freely.
            newImage();
            boolCanDisposeAnimation = true;
            boolSaveAnimation = false;
        }
        /// <summary>
        /// A blank white picture of the canvas size becomes the image.
        /// </summary>
        private unsafe void newImage()
        {
            // Sized to the scrolling panel, not the picture box, so a new canvas fills the visible
            // area.
            Bitmap blank = new Bitmap(mainPicturePanel.Width, mainPicturePanel.Height);
            Graphics g = Graphics.FromImage(blank);
            g.Clear(Color.White);
            g.Dispose();
            showNewImage(blank);
        }

        /// <summary>
        /// Opens a picture from the last folder used and makes it the image.
        /// </summary>
        private void openPictureBox_Click(object sender, EventArgs e)
        {
            // The starting folder comes from setting.ini, read in readSettingINIFile during Load.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Filter = Global.Text_Filter_AllImage;
            openFileDialog1.InitialDirectory = pathAnimationFile;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                pathAnimationFile = openFileDialog1.FileName;
                // Tells writeSettingINIFile to store only the directory part of pathAnimationFile,
                // since it now holds a full file name.
                boolCanChangeFilePath = true;
                openFile(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Opens a picture file, picked with Open or handed on by a content page, and makes it the image.
        /// </summary>
        public void openFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                // Bitmap(string) keeps the file locked while it lives, so the picture is copied
                // and the original disposed at once, freeing the file.
                Bitmap picture = new Bitmap(filePath);
                showNewImage(new Bitmap(picture));
                picture.Dispose();
                // A newly opened picture is unchanged, so it needs no save, but it is marked as
                // not disposable.
                boolCanDisposeAnimation = false;
                boolSaveAnimation = false;
            }
        }

        private unsafe void showNewImage(Bitmap picture)
        {
            // Only hBitmap is set here; the descriptor is handed to updateglobal_vimage, which
            // copies it into vimage.
            vicwin.imgdes timage;
            timage.hBitmap = picture.GetHbitmap().ToInt64();
            // The GDI handle from GetHbitmap outlives the managed Bitmap, so the Bitmap is
            // released here and the handle lives on in the descriptor.
            picture.Dispose();
            updateglobal_vimage(&timage);
        }

        /// <summary>
        /// Operations that give an image of another size: 1 rotates by angle.
        /// </summary>
        private unsafe void menu_processToNewImage(int index)
        {
            int res = 0;
            vicwin.imgdes timage;
            // Starting at 0 leaves a known empty handle when index matches no case; then res stays
            // 0 and that empty descriptor is still passed to updateglobal_vimage.
            timage.hBitmap = 0;
            // vimage is a static struct field, so its address can only be taken inside fixed.
            fixed (vicwin.imgdes* pvimage = &vimage)
            {
                if (index == 1)
                    res = vicwin.rotate(angle, pvimage, &timage);
            }
            // On failure vimage is not touched and the error code is reported; on success the
            // rotated result replaces the old picture.
            if (res == 0)
                updateglobal_vimage(&timage);
            else
                error_handler(res, "");
        }

        private void negativePictureBox_Click(object sender, EventArgs e)
        {
            // Each button handler marks the picture as changed: it should be saved and must not be
            // discarded silently.
            menu_processInPlace(3);
            boolCanDisposeAnimation = false;
            boolSaveAnimation = true;
        }
        /// <summary>
        /// Every case passes vimage as both source and result, so the change is written in place
        /// and the size stays the same.
        /// </summary>
        private unsafe void menu_processInPlace(int index)
        {
            int res = 0;
            fixed (vicwin.imgdes* pvimage = &vimage)
            {
                switch (index)
                {
                // histogram equalization
                case 0:
                    res = vicwin.histoequalize(pvimage, pvimage); break;
                // intensity stretch
                case 1:
                    res = vicwin.expandcontrast(min, max, pvimage, pvimage);
                    break;
                // gamma brightness
                case 2:
                    res = vicwin.gammabrighten(gamma, pvimage, pvimage);
                    break;
                // invert
                case 3:
                    res = vicwin.negative(pvimage, pvimage);
                    break;
                // flip
                case 4:
                    res = vicwin.flipimage(pvimage, pvimage);
                    break;
                // sharpen
                case 5:
                    res = vicwin.sharpengentle(pvimage, pvimage);
                    break;
                // mirror
                case 6:
                    res = vicwin.mirrorimage(pvimage, pvimage);
                    break;
                // posterize
                case 7:
                    byte[] lut = new byte[256];
                    // With levels 5, 256/5 is 51, so i = 100 gives 100/51 = 1 and 1*255/5 = 51; i
                    // = 255 gives 5*255/5 = 255.
                    for (int i = 0; i < 256; ++i)
                        lut[i] = (byte) ((i/(256/levels))*255/(levels));
                    fixed (byte* plut = &lut[0])
                        res = vicwin.usetable(plut, plut, plut, pvimage, pvimage);
                    break;
                // speckle removal
                case 8:
                    res = vicwin.removenoise(pvimage, pvimage); break;
                // blur
                case 9:
                    res = vicwin.blur(pvimage, pvimage); break;
                // sharpen
                case 10:
                    res = vicwin.sharpen(pvimage, pvimage); break;
                case 11:
                    // addgrid gives no result code, so res is forced to 0 and the picture is
                    // always redrawn.
                    vicwinex.addgrid(gridsize, pvimage); res = 0;
                    break;
                // Exchange level
                case 12:
                    res = vicwin.exchangelevel(excmin, excmax, newval, pvimage,
                        pvimage); break;
                }
                // The picture box is refreshed only after a successful call; on error the message
                // box is shown and the display is left as it was.
                if (res == 0)
                {
                    vicimagetoPicturebox(pvimage, mainPictureBox);
                    mainPictureBox.Refresh();
                }
                else
                    error_handler(res, "");
            }
        }

        public unsafe void updateglobal_vimage(vicwin.imgdes *timage)
        {
            fixed (vicwin.imgdes* pvimage = &vimage)
            {
                // The old picture is released before the new descriptor is copied over it, so
                // vimage holds only one picture at a time.
                vicwin.freeimage(pvimage);
                vicwin.copyimgdes(timage, pvimage);
                // The display is built from the incoming descriptor, which at this point matches
                // vimage.
                vicimagetoPicturebox(timage, mainPictureBox);
                mainPictureBox.Refresh();
            }
        }

        public static unsafe void vicimagetoPicturebox(vicwin.imgdes *srcimg, PictureBox pb)
        {
            // hBitmap is kept as a 64-bit number in the descriptor and turned back into a handle
            // here.
            System.IntPtr hbitmap= new IntPtr (srcimg->hBitmap);
            pb.Image = System.Drawing.Image.FromHbitmap(hbitmap);
        }

        /// <summary>
        /// Set true after any edit and false after New, Open or a successful save.
        /// </summary>
        public bool IsSaveAnimation
        {
            set { boolSaveAnimation = value; }
            get { return boolSaveAnimation; }
        }
        /// <summary>
        /// True only after New; Open, edits and saves set it false.
        /// </summary>
        public bool CanDisposeAnimation
        {
            set { boolCanDisposeAnimation = value; }
            get { return boolCanDisposeAnimation; }
        }
        public void saveAnimation()
        {
            // The handler ignores its arguments, so passing null lets callers save without a
            // click.
            savePictureBox_Click(null, null);
        }
        private unsafe void savePictureBox_Click(object sender, EventArgs e)
        {
            Stream myStream;
            string filename="";
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
           
            saveFileDialog1.FilterIndex = 3;
            saveFileDialog1.RestoreDirectory = false;

            Cursor.Current = Cursors.WaitCursor;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {
                    filename = saveFileDialog1.FileName;
                  
                    myStream.Close();
                    int res;                    
                    fixed (vicwin.imgdes* pvimage = &vimage)
                    {
                        res = vicwinex.saveimagefile(filename, pvimage);
                        // Only a successful save clears the unsaved flag; on failure the flags
                        // stay as they were and the error is shown with the file name.
                        if (res == 0)
                        {
                            boolCanDisposeAnimation = false;
                            boolSaveAnimation = false;
                        }
                    }
                    if (res != 0)
                        error_handler(res, filename);
                }
            Cursor.Current = Cursors.Default;
        }
        private void flipPictureBox_Click(object sender, EventArgs e)
        {
            menu_processInPlace(4);
            boolCanDisposeAnimation = false;
            boolSaveAnimation = true;
        }
        private void rotatePictureBox_Click(object sender, EventArgs e)
        {
            // The dialog opens with the last angle, and its result is kept in the static angle, so
            // the next rotation starts from it.
            LormeVik.WallPaperForm.frmRotate myform = new LormeVik.WallPaperForm.frmRotate("rotate", angle);

            if (myform.ShowDialog(this) == DialogResult.OK)
            {
                angle = myform.dval1;
                menu_processToNewImage(1);
                boolCanDisposeAnimation = false;
                boolSaveAnimation = true;
            }
        }
        private void blurPictureBox_Click(object sender, EventArgs e)
        {
            menu_processInPlace(9);
            boolCanDisposeAnimation = false;
            boolSaveAnimation = true;
        }
        private void sharpenPictureBox_Click(object sender, EventArgs e)
        {
            menu_processInPlace(10);
            boolCanDisposeAnimation = false;
            boolSaveAnimation = true;
        }
        /// <summary>
        /// Each message starts with a flag character that is cut off before display: with "1" the
        /// file name is added, with "0" it is not. For -4 and "a.bmp" the text becomes "Cannot open
        /// " followed by a space and "a.bmp".
        /// </summary>
        private void error_handler(int errcode, String filname)
        {
            if (errcode != 0)
            {
                string errmes, fname;
                switch (errcode)
                {
                // Never reached, because errcode 0 is excluded by the check above.
                case 0: errmes = "0"; break;
                case -1: errmes = "0Value(s) out of range"; break;
                case -2: errmes = "0Error in receiving image"; break;
                case -3: errmes = "1Disk full, file not written: "; break;
                case -4: errmes = "1Cannot open "; break;
                case -5: errmes = "0Invalid Data"; break;
                case -6: errmes = "1Unreadable TIF format: "; break;
                case -8: errmes = "0Unsupported TIF bits per sample"; break;
                case -9: errmes = "0Unsupported compression scheme"; break;
                case -10: errmes = "1Cannot create "; break;
                case -11: errmes = "1Invalid filetype: "; break;
                case -12: errmes = "0DIB is compressed and can not be processed"; break;
                case -14: errmes = "0Insufficient memory"; break;
                case -16: errmes = "1Unreadable PCX format: "; break;
                case -17: errmes = "1Unreadable GIF format: "; break;
                case -18: errmes = "0Printer error"; break;
                case -19: errmes = "0Scanner error"; break;
                case -25: errmes = "1Unreadable Targa format: "; break;
                case -26: errmes = "0Image bits per pixel not supported by function"; break;
                case -27: errmes = "1Unreadable BMP format: "; break;
                case -33: errmes = "0No data from device"; break;
                case -34: errmes = "0Function timed out"; break;
                case -41: errmes = "0Print function is busy"; break;
                case -42: errmes = "0Invalid image buffer address"; break;
                case -51: errmes = "0TIF page not found"; break;
                case -44: errmes = "0Image is too complex to complete operation"; break;
                case -50: errmes = "0Function not available due to missing module"; break;
                case -45: errmes = "0Paper could not be unloaded from ADF"; break;
                case -46: errmes = "0ADF lid was opened"; break;
                case -47: errmes = "0ADF bin is empty"; break;
                case -48: errmes = "0ADF is not connected"; break; 
                case -49: errmes = "0ADF is connected but not ready"; break;
                default: errmes = "0Error encountered"; break;
                }
                fname = errmes.Substring(1,errmes.Length-1);
                if (!errmes.StartsWith("0"))
                    fname += " " + filname;
                MessageBox.Show(fname);
            }
        }

        private void picBoxRecipientBtn_Click(object sender, EventArgs e)
        {           
            LormeVik.AddressBook.Dialog.AddrBookForm addrBookList = new LormeVik.AddressBook.Dialog.AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
            addrBookList.ShowDialog(this);
            // The selected people are added without a comma between them and any text already in
            // the box.
            txtBoxPeople.Text += addrBookList.getPeopleList();
        }

        private void AnimationPanel_Load(object sender, EventArgs e)
        {
            // The phone number is copied from Global when the control loads, not when it is
            // constructed.
            mobileNo = Global.mobileNo;
            loadEventHandlers();
            enableConfirmSendBtn();
            // Disposing the control writes the last-open folder back to setting.ini.
            this.Disposed += new EventHandler(AnimationPanel_Disposed);
            readSettingINIFile();
        }

        private void readSettingINIFile()
        {
            try
            {
                INIFile iniRW = new INIFile(settingINIPath);
                pathAnimationFile = iniRW.IniReadValue("LastOpenDir", "DIYAnimationOpenLastOpenDir");
            }
            catch
            {
                // Any failure to read the INI file falls back to the C: root as the starting
                // folder.
                pathAnimationFile = "C:\\";
            }
        }     

        private void timeLinePictureBox_Paint(object sender, PaintEventArgs e)
        {
        }

        private void timeLinePictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            
        }

        private void writeSettingINIFile()
        {
            try
            {
                INIFile iniRW = new INIFile(settingINIPath);
                // True only after a file was picked in Open; otherwise the value read at Load, or
                // the fallback, is written back unchanged.
                if (boolCanChangeFilePath)
                {
                    iniRW.IniWriteValue("LastOpenDir", "DIYAnimationOpenLastOpenDir",
                    Path.GetDirectoryName(pathAnimationFile));
                }
                else
                {
                    iniRW.IniWriteValue("LastOpenDir", "DIYAnimationOpenLastOpenDir", pathAnimationFile);
                }
            }
            catch
            {

            }            
        }

        private void AnimationPanel_Disposed(object sender, EventArgs e)
        {
            writeSettingINIFile();
        }

        private void btnRecipient_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike picBoxRecipientBtn_Click, the selection goes through setTxtBoxPeople,
                // which adds a comma separator.
                LormeVik.AddressBook.Dialog.AddrBookForm addrBookForm =
                  new LormeVik.AddressBook.Dialog.AddrBookForm(Global.AddrBookState.SELECTPEOPLE);
                addrBookForm.ShowDialog(this);
                this.setTxtBoxPeople(addrBookForm.getPeopleList());
            }
            catch
			{
			}
        }

        public void setTxtBoxPeople(string inputList)
        {
            try
            {
                // An empty selection leaves the box as it is; otherwise "111" plus "222" becomes
                // "111,222".
                if (inputList != string.Empty)
                {
                    if (txtBoxPeople.Text != string.Empty)
                    {
                        txtBoxPeople.Text += ",";
                    }
                    txtBoxPeople.Text += inputList;
                    // Moves the caret to the end so typing carries on after the added numbers.
                    txtBoxPeople.SelectionStart = txtBoxPeople.Text.Length;
                }
            }
            catch
			{
			}
        }

        private void txtBoxPeople_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps the send button enabled only while the box has text.
                enableConfirmSendBtn();
            }
            catch
			{
			}
        }

        private void txtBoxPeople_KeyPress(object sender, KeyPressEventArgs e)
        {            
            try
            {
                // Only digits, commas and control keys get through; letters and spaces are
                // dropped.
                if (!Char.IsDigit(e.KeyChar) && e.KeyChar != ',' && !Char.IsControl(e.KeyChar))
                {   // Verify whether the key input is a digit 0~9
                    e.Handled = true;
                }
                else if (e.KeyChar == '\r')
                {   // cancel enter key. Because there is a button to confirm your input.
                    e.Handled = true;
                }
            }
            catch
			{
			}
        }

        public void enableConfirmSendBtn()
        {
            try
            {
                // Text counts even if it is only commas; the recipient list is checked later when
                // sending.
                if (txtBoxPeople.Text != string.Empty)
                {
                    this.btnConfirmSend.EnableBtn = true;
                }
                else
                {
                    this.btnConfirmSend.EnableBtn = false;
                }
            }
            catch
			{
			}
        }
        
        private void loadEventHandlers()
        {
            try
            {
                // TextChanged is also attached in InitializeComponent, so each text change calls
                // the handler twice.
                this.txtBoxPeople.TextChanged += new EventHandler(this.txtBoxPeople_TextChanged);
                // The digit filter is attached only here, so it takes effect after Load.
                this.txtBoxPeople.KeyPress += new KeyPressEventHandler(this.txtBoxPeople_KeyPress);
            }
            catch 
			{
			}
        }

        /// <summary>
        /// Saves the picture as result.jpg beside the program and sends it by WAP push to the
        /// recipients whose phone models take pictures; the file is deleted once sending ends.
        /// </summary>
        private unsafe void btnConfirmSend_Click(object sender, EventArgs e)
        {
            try
            {
                // Offers a new login if the user is logged out; the second check stops sending if
                // that login did not succeed.
                if (!Global.isLogin)
                {
                    Dialogs.ReLogin.ReLoginDialog rld = new Dialogs.ReLogin.ReLoginDialog();
                    rld.ShowDialog(Global.mainform);
                }
                if (!Global.isLogin)
                    return;
                String finalRecipientList = checkRecipientMobileModelMMSSupport(Global.returnRecipientList(txtBoxPeople.Text, false));
                // Sending stops with no message when no recipient has a supported phone model; the
                // warning about those left out was already shown.
                if (finalRecipientList.Length < 1)
                    return;
                // The picture is written to a fixed file beside the program, so the send works on
                // what is shown now, saved or not.
                string filename = Application.StartupPath + "/result.jpg";
                int result;
                fixed (vicwin.imgdes* pvimage = &vimage)
                    result = vicwinex.saveimagefile(filename, pvimage);
                // A failed save is reported, but the code goes on to the existence check, which
                // stops the send if no file was written.
                if (result != 0)
                    error_handler(result, filename);
                if (!File.Exists(filename))
                {
                    MessageBox.Show("Fatal error. " + filename + " disappears!", Global.Text_Error);
                    return;
                }
                // The recipient count is set in Global from CountSubString on the comma list while
                // the upload runs, and reset to 0 afterwards.
                Global.intNoOfRecipientsHasSent = Library.Common.CountSubString(finalRecipientList, ',');
                String strResult = new CooLProtocol1().uploadDiyFile(filename, finalRecipientList, 0, Global.Text_DefaultWAPMesgImage);
                // A positive result from the first errorHandler call clears the recipient box;
                // otherwise it is called again with false.
                if (CooLProtocol1.errorHandler(strResult, true) > 0)
                    txtBoxPeople.Text = "";
                else
                    CooLProtocol1.errorHandler(strResult, false);
                Global.intNoOfRecipientsHasSent = 0;
                // The temporary file is deleted whatever the upload result, so it does not stay on
                // disk.
                File.Delete(filename);
            }
            catch (Exception exp)
            {
                // Full exception details are shown only in debug mode; the user always sees the
                // send-failure dialog.
                if (Global.Debug > 0) MessageBox.Show("btnConfirmSend_Click: " + exp.ToString());
                new LormeVik.Dialogs.SendFail.SendFailDialog().ShowDialog(this);
            }
        }

        /// <summary>
        /// Returns the comma-joined recipients whose models take pictures, or "". Everyone left out
        /// is listed in one warning.
        /// </summary>
        private string checkRecipientMobileModelMMSSupport(String inputRecipientList)
        {
            // Supported phone models are loaded fresh for each check.
            ArrayList supportedMobileType = Library.Common.readSupportMobile(256);
            String[] recipientList = inputRecipientList.Split(',');
            String allPeopleFinalStr = "";
            String wrongMobileTypeRecipientList = "";
            for (int recipientIndex = 0; recipientIndex < recipientList.Length; recipientIndex++)
            {
                if (Library.Common.checkRecipientSupport(recipientList[recipientIndex], supportedMobileType))
                    allPeopleFinalStr = allPeopleFinalStr + "," + recipientList[recipientIndex];
                else
                    wrongMobileTypeRecipientList = wrongMobileTypeRecipientList + "," + recipientList[recipientIndex];
            }
            if (wrongMobileTypeRecipientList.Length > 0)
                MessageBox.Show(wrongMobileTypeRecipientList.Substring(1) + Global.Text_WontSendJPG,
                    Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            if (allPeopleFinalStr.Length > 0)
                allPeopleFinalStr = allPeopleFinalStr.Substring(1);
            return allPeopleFinalStr;
        }
    }
}
