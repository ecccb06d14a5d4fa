/*
 * Builds and sends the panel's wallpaper image, and handles its image selector, layout and mouse
 * input. findBestFitTemplate picks a template file by size, and addTemplateToBitmap draws the
 * chosen template over the current bitmap, optionally keying out one colour. The image selector
 * keeps its selection in two forms: display coordinates in imageSelectorSelectionRect and
 * source-bitmap coordinates in the imageSelectorSelectionRect* fields. Cropping reads the source
 * form and redraws the result into the main bitmap. uploadDIYImage saves that bitmap to a
 * temporary JPEG and splits the recipients between MMS and WAP push sends.
 */
#region NameSpeces...

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RalnoTra;
using LormeVik.INI;
using System.Globalization;
using System.Timers;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;
using LormeVik.Library;
using LormeVik.Library.CoolButton;
using LormeVik.Library.ChargeNotes;

#endregion

namespace LormeVik.WallPaperForm
{
	public partial class WallPaperPanel : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Scores every file name and returns the lowest-scoring one. The out colour is the one
		/// parsed from that winner's name. A name is parsed by its last '_' segment, cut at '.' and
		/// then at 'x': "wp_176x220.jpg" gives width 176 and height 220. An empty list returns ""
		/// with a null colour, and a name that does not parse throws from Int32.Parse.
		/// </summary>
		private string findBestFitTemplate(String templateID,ArrayList templatefilename,out string strTransparentColor)
		{
			string[] firststep =null; 
			Regex templateFileRule = new Regex(frmTemplate.templateFileFormatWithTransparentColor);
			strTransparentColor = null;
			String templateFileTransparentColor = null;
			
			int templatewidth,templateheight;
			double old_score = 0,new_score = 0;
			String bestFitStr = "";

			for (int i = 0; i < templatefilename.Count; i++)
			{
				char[] splitter;
				// For names matching the transparent-colour pattern, the last '_' segment holds
				// the colour and the one before it holds the size. So "wp_176x220_00FF00.gif"
				// gives colour "00FF00" and size "176x220".
				if (templateFileRule.IsMatch(templatefilename[i].ToString()))
				{
					String firststepStr = templatefilename[i].ToString();
					splitter = new char[] { '_' };
					firststep = firststepStr.Split(splitter);
					templateFileTransparentColor = firststep[firststep.Length-1].Substring(0,6);
					String secondStepStr = firststep[firststep.Length - 2];
					splitter = new char[] { '.' };
					firststep = secondStepStr.Split(splitter);
				}
				else
				{
					String firststepStr = templatefilename[i].ToString();
					splitter = new char[] { '_' };
					firststep = firststepStr.Split(splitter);
					String secondStepStr = firststep[firststep.Length - 1];
					splitter = new char[] { '.' };
					firststep = secondStepStr.Split(splitter);
					templateFileTransparentColor = null;
				}
				
				String thirdStepStr = firststep[0];
				splitter = new char[] { 'x' };
				firststep = thirdStepStr.Split(splitter);

				templatewidth = Int32.Parse(firststep[0]);
				templateheight = Int32.Parse(firststep[1]);

				Console.WriteLine(templatefilename[i].ToString()+" width:"+templatewidth.ToString()+" height:"+templateheight.ToString());

				// The first file sets the baseline score. A later file replaces it only on a
				// strictly lower score, so on a tie the earlier file is kept. Width and height
				// gaps are each weighted by 100: for a 176x220 image, a 128x160 template adds 4800
				// + 6000 to the aspect term.
				if (bestFitStr == "")
				{
					old_score = Math.Abs(coolImage.Width / coolImage.Height - templatewidth / templateheight) * 100 + Math.Abs(coolImage.Width - templatewidth) * 100 + Math.Abs(coolImage.Height - templateheight) * 100;
					bestFitStr = templatefilename[i].ToString();
					strTransparentColor = templateFileTransparentColor;
				}
				else
				{
					new_score = Math.Abs(coolImage.Width / coolImage.Height - templatewidth / templateheight) + Math.Abs(coolImage.Width - templatewidth) * 100 + Math.Abs(coolImage.Height - templateheight) * 100;
					
					if (new_score < old_score)
					{
						bestFitStr = templatefilename[i].ToString();
						old_score = new_score;
						strTransparentColor = templateFileTransparentColor;
					}
				}
			}
			return bestFitStr;
		}
        /// <summary>
        /// Stretches the template over the whole of a copy of the current bitmap, then swaps that
        /// copy in and marks the panel dirty.
        /// </summary>
        public void addTemplateToBitmap(Bitmap templateBitmap)
        {
            Bitmap newBitmap = new Bitmap(bitmap);
            Graphics g = Graphics.FromImage(newBitmap);
            Bitmap theTemplatebm = new Bitmap(templateBitmap);
            g.DrawImage(theTemplatebm, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, theTemplatebm.Width, theTemplatebm.Height), GraphicsUnit.Pixel);
            g.Dispose();
            bitmap = newBitmap;
            setDirty();
        }
        /// <summary>
        /// strTransparentColor is read as six hex digits RRGGBB. Template pixels of exactly that
        /// colour are made transparent before drawing, so the underlying picture shows through
        /// them.
        /// </summary>
        public void addTemplateToBitmap(Bitmap templateBitmap,String strTransparentColor)
        {
            Bitmap newBitmap = new Bitmap(bitmap);
            Graphics g = Graphics.FromImage(newBitmap);
            Bitmap theTemplatebm = new Bitmap(templateBitmap);
            theTemplatebm.MakeTransparent(Color.FromArgb(Int32.Parse(strTransparentColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber),Int32.Parse(strTransparentColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber),Int32.Parse(strTransparentColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber)));
            g.DrawImage(theTemplatebm, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, theTemplatebm.Width, theTemplatebm.Height), GraphicsUnit.Pixel);
            g.Dispose();
            bitmap = newBitmap;
            setDirty();
        }
            #region Image Selector...
        
		/// <summary>
		/// zoomRatio is a percentage, so at 150 a 200x100 source bitmap is redrawn as 300x150, and
		/// the picture box is resized to match.
		/// </summary>
		private void resizePhoto(float previousZoomRatio,float zoomRatio)
		{
			if (selectorbitmap != null)
			{
				Rectangle newRect = new Rectangle(0, 0, (int)(selectorbitmap.Width * zoomRatio / 100), (int)(selectorbitmap.Height * zoomRatio / 100));
				Rectangle oldRect = new Rectangle(0, 0, selectorbitmap.Width, selectorbitmap.Height);
				Bitmap newbitmap = new Bitmap((int)(selectorbitmap.Width * zoomRatio / 100), (int)(selectorbitmap.Height * zoomRatio / 100));
				Graphics g = Graphics.FromImage(newbitmap);
				g.DrawImage(selectorbitmap, newRect, oldRect, GraphicsUnit.Pixel);	
				g.Dispose();

				selectorPictureBox.Width = newbitmap.Width;
				selectorPictureBox.Height = newbitmap.Height;
				selectorPictureBox.Image = newbitmap;
				selectorPictureBox.Update();

				// update the seletion box position and size.
				if ((imageSelectorSelectionRectStartX + imageSelectorSelectionRectWidth) == selectorbitmap.Width)
				{
					imageSelectorSelectionRect.EndX = selectorPictureBox.Width;
					imageSelectorSelectionRect.StartX = selectorPictureBox.Width - (int)Math.Ceiling(imageSelectorSelectionRectWidth * zoomRatio / 100);
				}
				else
				{
					imageSelectorSelectionRect.StartX = (int)Math.Ceiling(imageSelectorSelectionRectStartX * zoomRatio / 100); ;
					imageSelectorSelectionRect.EndX = imageSelectorSelectionRect.StartX + (int)Math.Ceiling(imageSelectorSelectionRectWidth * zoomRatio / 100);
				}

				// Same edge pinning as above, applied to the vertical axis.
				if ((imageSelectorSelectionRectStartY + imageSelectorSelectionRectHeight) == selectorbitmap.Height)
				{
					imageSelectorSelectionRect.EndY = selectorPictureBox.Height;
					imageSelectorSelectionRect.StartY = selectorPictureBox.Height - (int)Math.Ceiling(imageSelectorSelectionRectHeight * zoomRatio / 100);
				}
				else
				{
					imageSelectorSelectionRect.StartY = (int)Math.Ceiling(imageSelectorSelectionRectStartY * zoomRatio / 100); ;
					imageSelectorSelectionRect.EndY = imageSelectorSelectionRect.StartY + (int)Math.Ceiling(imageSelectorSelectionRectHeight * zoomRatio / 100);
				}

				// update the size that can be selected.
				setMaxSelectionRectSizeInImageSelector();
				
				// update zoomratio label.
				lblImageSelectorZoomRatio.Text = zoomRatio.ToString() + "%";
			}
		}
		
		/// <summary>
		/// Copies the selected source rectangle, scaled, into a new bitmap of coolImage's size over
		/// a white fill. It does nothing while an animated GIF is loaded.
		/// </summary>
		private unsafe void selectImageFromImageSelector()
		{
			if (!isAnimatedGifLoaded && selectorPictureBox.Image != null)
			{
				//get the bitmap to main picturebox, create a new vimage in this adapter
				Rectangle newRect = new Rectangle(0, 0, coolImage.Width, coolImage.Height);
				Rectangle oldRect = new Rectangle(
					imageSelectorSelectionRectStartX, 
					imageSelectorSelectionRectStartY, 
					imageSelectorSelectionRectWidth, 
					imageSelectorSelectionRectHeight);

				Bitmap newbitmap = new Bitmap(coolImage.Width, coolImage.Height);

				Graphics g = Graphics.FromImage(newbitmap);
				Brush brush = new SolidBrush(Color.White);
				g.FillRectangle(brush, newRect);
				brush.Dispose();

				g.DrawImage(selectorbitmap, newRect, oldRect, GraphicsUnit.Pixel);
				g.Dispose();
				bitmap = newbitmap;
				// fixed pins the vimage field so its address stays valid for the native round
				// trip. The bitmap kept is the one read back from vimage, not the one drawn here.
				fixed (vicwin.imgdes* img = &vimage)
				{
					bitmapToVicimage(bitmap, img);
					bitmap = vicimagetoBitmap(img);
				}
				setDirty();
			}
		}

		/// <summary>
		/// Selects the whole image. Display coordinates take the zoomed picture-box size, while the
		/// stored source selection takes the unzoomed bitmap size. The crop is then applied at
		/// once.
		/// </summary>
		private void selectAllinImageSelector()
		{
			if (selectorPictureBox.Image != null)
			{
				imageSelectorSelectionRect.StartX = 0;
				imageSelectorSelectionRect.StartY = 0;
				imageSelectorSelectionRect.EndX = selectorPictureBox.Width;
				imageSelectorSelectionRect.EndY = selectorPictureBox.Height;
				selectorPictureBox.Refresh();
				updateStartPointInSelectionBox(0, 0);
				updateSelectionSizeInSelectionBox(selectorbitmap.Width, selectorbitmap.Height);
				updateSelectionBoxSizeInImageSelector(Math.Abs(imageSelectorSelectionRect.EndX - imageSelectorSelectionRect.StartX),
					Math.Abs(imageSelectorSelectionRect.EndY - imageSelectorSelectionRect.StartY));
				selectImageFromImageSelector();
			}
		}

        #endregion
		/// <summary>
		/// The send button is enabled only when no send is running, the recipients box is not
		/// empty, and there is either an edited picture or a loaded animated GIF. Any exception is
		/// ignored and leaves the button as it was.
		/// </summary>
		public void enableConfirmSendBtn()
		{
			try
			{
				if (!sendingNow && txtBoxPeople.Text != string.Empty && (isPictureEdited || isAnimatedGifLoaded))
				{
					btnConfirmSend.EnableBtn = true;
				}
				else
				{
					btnConfirmSend.EnableBtn = false;
				}
			}
			catch
			{
			}
           
		}

		/// <summary>
		/// Both mobile brand and number must be chosen before anything is saved or sent. Recipients
		/// whose models lack support are dropped, with a warning, before the image file is written.
		/// </summary>
		private unsafe void uploadDIYImage()
		{
			try
			{
				if (comboBoxMobileBrandName.Text == "" || comboBoxMobileBrandNo.Text == "")
				{
					// The boxes of this thread open on the panel's thread, which waits in Join meanwhile.
					Common.onOwnThread(this, delegate
					{
						Dialogs.ErrorMessages.SelectMobileModel.frmSelectMobileModel f = new LormeVik.Dialogs.ErrorMessages.SelectMobileModel.frmSelectMobileModel();
						f.ShowDialog(this);					
					}, false);
					return;
				}
				
				string filename = "result.jpg";
				bool isfileDiy = false;

				//check if the recipients' mobile models support MMS or not.
				String finalRecipientList = Global.returnRecipientList(txtBoxPeople.Text, false);
				finalRecipientList = checkRecipientMobileModelMMSSupport(finalRecipientList);
				if (finalRecipientList.Length < 1)
				{
					return;
				}

				// Non-GIF images are written to result.jpg beside the executable. An animated GIF
				// is sent from its own file instead.
				filename = Application.StartupPath + "/" + filename;
				if (!isAnimatedGifLoaded)
				{
					fixed (vicwin.imgdes* img = &vimage)
					{
						bitmap = new Bitmap(coolImage.TheBitmap, coolImage.Width, coolImage.Height);
						Graphics g = Graphics.FromImage(bitmap);
						g.DrawImage(coolImage.TheBitmap, new Rectangle(0, 0, coolImage.Width, coolImage.Height));
						bitmapToVicimage(bitmap, img);
						//return value 0 is ok else is error
						int result = vicwinex.saveimagefile(filename, img);
						// isfileDiy marks the file as created here. Only such a file is deleted on
						// the exit paths, never the user's GIF.
						isfileDiy = true;
						if (result != 0)
						{
							error_handler(result, filename);
						}
					}
				}
				else
				{
					filename = animatedGifFileName;
				}
				if (!File.Exists(filename))
				{
					Common.onOwnThread(this, delegate { MessageBox.Show("Fatal error. " + filename + " disappears!", Global.Text_Error); }, false);
					return;
				}
				if (finalRecipientList.Length < 1 || finalRecipientList == string.Empty)
				{
					Common.onOwnThread(this, delegate { new LormeVik.Dialogs.SendFail.SendFailDialog().ShowDialog(this); }, false);
				}
				else
				{
					string mmsRecipientList = "";
					string wapPushRecipientList = "";

					// With a MIDI file whose size plus the picture's stays under
					// Global.MAX_MMS_SIZE, numbers that isChinaMobilePhoneNo accepts go by MMS and
					// the rest by WAP push. Both lists start with a leading comma.
					if (txtBoxMidiFile.Text.Trim().Length > 0 && File.Exists(txtBoxMidiFile.Text))
					{
						FileInfo picFile = new FileInfo(filename);
						FileInfo midiFile = new FileInfo(txtBoxMidiFile.Text);
						if (((picFile.Length + midiFile.Length) < Global.MAX_MMS_SIZE))
						{
							String[] recepientList = finalRecipientList.Split(',');
							for (int i = 0; i < recepientList.Length; i++)
							{
								if (isChinaMobilePhoneNo(recepientList[i].ToString()))
								{
									mmsRecipientList = string.Format("{0},{1}", mmsRecipientList, recepientList[i].ToString());
								}
								else
								{
									wapPushRecipientList = string.Format("{0},{1}", wapPushRecipientList, recepientList[i].ToString());
								}
							}
						}
						else
						{
							Common.onOwnThread(this, delegate { MessageBox.Show(Global.Text_WALLPAPERPANEL_MMS_SIZE_TOO_LARGE,
								Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information); }, false);
							if (isfileDiy) System.IO.File.Delete(filename);
							return;
						}
					}
					else
					{
						// Without a usable MIDI file, every recipient goes by WAP push. A MIDI
						// path that is named but missing aborts the send.
						if (txtBoxMidiFile.Text.Trim().Length > 0 && !File.Exists(txtBoxMidiFile.Text.Trim()))
						{
							Common.onOwnThread(this, delegate { MessageBox.Show(Global.Text_WALLPAPERPANEL_MIDI_NOT_FOUND,
								Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information); }, false);
							return;
						}
						wapPushRecipientList = string.Format(",{0}", finalRecipientList);
					}

					if (mmsRecipientList.Length > 0)
					{
						// Counted before the leading comma is stripped, so ",a,b" counts 2.
						Global.intNoOfRecipientsHasSent = Common.CountSubString(mmsRecipientList,',');
						mmsRecipientList = mmsRecipientList.Substring(1, mmsRecipientList.Length - 1);
						String strResult =
						new CooLProtocol1().sendMMS(mmsRecipientList, txtWapPushMessage.Text, filename, txtBoxMidiFile.Text);

						// A positive result from errorHandler is treated as success. The
						// recipients box is then left holding only the WAP push remainder.
						if (CooLProtocol1.errorHandler(strResult, true) > 0)
						{
							// Copied into a local that is never reassigned, so the delegate sees
							// the list as it is here, before the Substring below changes
							// wapPushRecipientList.
							string wapPushRecipients = wapPushRecipientList;
							Common.onOwnThread(this, delegate { txtBoxPeople.Text = wapPushRecipients; }, false);
						}
						else
						{
							// On an MMS failure the error is reported, the button is re-enabled,
							// the temporary file is removed, and the WAP push part is not
							// attempted.
							CooLProtocol1.errorHandler(strResult, false);
							Common.onOwnThread(this, delegate { btnConfirmSend.EnableBtn = true; }, false);
							if (isfileDiy) System.IO.File.Delete(filename);
							return;
						}
						Global.intNoOfRecipientsHasSent = 0;
					}
					// A list of the leading comma alone names nobody (only China numbers went by MMS).
					if (wapPushRecipientList.Length > 1)
					{
						wapPushRecipientList = wapPushRecipientList.Substring(1, wapPushRecipientList.Length - 1);
						Global.intNoOfRecipientsHasSent = Common.CountSubString(wapPushRecipientList, ',');
						String strResult =
							new CooLProtocol1().uploadDiyFile(filename, wapPushRecipientList, 0, txtWapPushMessage.Text);

						// On success the recipients box is cleared. On failure the error is
						// reported and the button is re-enabled so the user can retry.
						if (CooLProtocol1.errorHandler(strResult, true) > 0)
						{
							Common.onOwnThread(this, delegate { txtBoxPeople.Text = ""; }, false);
						}
						else
						{
							CooLProtocol1.errorHandler(strResult, false);
							Common.onOwnThread(this, delegate { btnConfirmSend.EnableBtn = true; }, false);
						}
						Global.intNoOfRecipientsHasSent = 0;
					}
					if (isfileDiy) System.IO.File.Delete(filename);
				}
			}
			catch (Exception exc)
			{
				if (Global.Debug > 0)
					MessageBox.Show("uploadDIYImage: " + exc.ToString());
				Common.onOwnThread(this, delegate { new LormeVik.Dialogs.SendFail.SendFailDialog().ShowDialog(this); }, false);
			}

		}


		/// <summary>
		/// A 13-character number counts as China mobile, and so does an 11-character number not
		/// beginning with "852". So "85212345678" is false, and any other length is false.
		/// </summary>
		private bool isChinaMobilePhoneNo(string mobileNo)
		{
			if ((mobileNo.Length == 13) ||
				(mobileNo.Length == 11 &&
				!mobileNo.StartsWith("852")))
				return true;
			else
				return false;
		}

        /// <summary>
        /// Splits the comma list, warns once about all unsupported recipients, and returns the
        /// supported ones joined by commas without a leading comma. It returns "" when none are
        /// supported.
        /// </summary>
        private string checkRecipientMobileModelMMSSupport(String inputRecipientList)
        {
            //Read out the supported mobile model for this function file.
			ArrayList supportedMobileType = Common.readSupportMobile(256);

            //allPeopleFinalStr is for the valid recipients, wrongMobileTypeRecipientList is for the recipients whose mobile models lack the support.
            String[] recipientList = inputRecipientList.Split(',');
			String allPeopleFinalStr = "";
			String wrongMobileTypeRecipientList = "";

			for (int recipientIndex = 0; recipientIndex < recipientList.Length; recipientIndex++)
			{
				if (Common.checkRecipientSupport(recipientList[recipientIndex], supportedMobileType))
				{
					allPeopleFinalStr = allPeopleFinalStr + "," + recipientList[recipientIndex];
				}
				else
				{
					wrongMobileTypeRecipientList = wrongMobileTypeRecipientList + "," + recipientList[recipientIndex];
				}
			}
			if (wrongMobileTypeRecipientList.Length > 0)
			{
				Common.onOwnThread(this, delegate { MessageBox.Show(wrongMobileTypeRecipientList.Substring(1, wrongMobileTypeRecipientList.Length - 1) + Global.Text_WontSendJPG,
					Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Warning); }, false);
			}

			if (allPeopleFinalStr.Length > 0)
			{
				allPeopleFinalStr = allPeopleFinalStr.Substring(1, allPeopleFinalStr.Length - 1);
			}

			return allPeopleFinalStr;
        }

		/// <summary>
		/// Defaults to allowing the send. That covers a recipient absent from the address book, a
		/// brand of "-1", a type of "-", and any exception. Otherwise "brand,type" must appear in
		/// inputMobileTypeList.
		/// </summary>
		private bool checkRecipientSupportMMS(string people, SortedList inputAddrBookDataList, ArrayList inputMobileTypeList)
		{
			try
			{
				if (!inputAddrBookDataList.Contains(people)) return true;

				AddrBookData addrBookData1 = (AddrBookData)inputAddrBookDataList[people];
				string allowedMobileType = addrBookData1.MobileBrand + "," + addrBookData1.MobileType;
				if (addrBookData1.MobileBrand == "-1" || addrBookData1.MobileType == "-")
					return true;

				if (!inputMobileTypeList.Contains(allowedMobileType))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			catch (System.Exception exc)
			{
				if (Global.Debug > 0) MessageBox.Show("checkRecipientSupportMMS: " + exc.ToString());
				return true;
			}
		}
		/// <summary>
		/// Converts display coordinates to source pixels by dividing by the zoom fraction, so 150
		/// at 150% gives 100. Any exception leaves the stored start unchanged.
		/// </summary>
		private void updateStartPointInSelectionBox(int startX, int startY)
		{
			try
			{
				imageSelectorSelectionRectStartX = (int)(startX / (imageSelectorZoomRatio / 100));
				imageSelectorSelectionRectStartY = (int)(startY / (imageSelectorZoomRatio / 100));
			}
			catch
			{
			}
		}
		/// <summary>
		/// Stores the size as given, with no zoom conversion. Callers pass source-pixel sizes, as
		/// selectAllinImageSelector does with the bitmap's own dimensions.
		/// </summary>
		private void updateSelectionSizeInSelectionBox(int width, int height)
		{
			imageSelectorSelectionRectWidth = width;
			imageSelectorSelectionRectHeight = height;
		}
		/// <summary>
		/// Hiding the MIDI group gives the selector 290 pixels and shows the charge notes. Showing
		/// it shrinks the selector to 270 and lifts the buttons to make room.
		/// </summary>
		private void showMidiPanel(bool isShow)
		{
			if (!isShow)
			{
				selectorPictureBox.Height = 290;
				chargeNotes.Location = new Point(15,306);
				chargeNotes.Visible = true;
				
				ImageSelectorZoomIncoolButton.Location = new Point(10, 350);
				ImageSelectorZoomOutcoolButton.Location = new Point(60, 350);
				ImageSelectorSelectAllcoolButton.Location = new Point(250, 350);
				ImageSelectorCropcoolButton.Location = new Point(340, 350);
				this.imageSelectorPanel.Height = 290;
				this.groupBox1.Height = 380;
				this.groupBox2.Visible = false;
			}
			else
			{
				selectorPictureBox.Height = 270;
				chargeNotes.Location = new Point(15,306);
				chargeNotes.Visible = false;
				ImageSelectorZoomIncoolButton.Location = new Point(10, 290);
				ImageSelectorZoomOutcoolButton.Location = new Point(60, 290);
				ImageSelectorSelectAllcoolButton.Location = new Point(250, 290);
				ImageSelectorCropcoolButton.Location = new Point(340, 290);
				this.imageSelectorPanel.Height = 270;
				this.groupBox1.Height = 320;
				this.groupBox2.Visible = true;
			}
			// In either layout, Select All takes the crop button's place and the crop button is
			// hidden.
			ImageSelectorSelectAllcoolButton.Location = ImageSelectorCropcoolButton.Location;
			ImageSelectorCropcoolButton.Visible = false;
		}

		/// <summary>
		/// Focus is left alone while the type tool is active, so the text box opened for typing
		/// keeps it.
		/// </summary>
		private void mainPictureBox_Click(object sender, System.EventArgs e)
		{
			if (intActiveToolNo != ACTIVETYPETOOL)
				mainPictureBox.Focus();			
		}

		/// <summary>
		/// The label's back colour is the drawing colour that mainPictureBox_MouseDown gives the
		/// brush, ellipse, rectangle, line and text tools.
		/// </summary>
		private void colorLabel_Click(object sender, System.EventArgs e)
		{
			colorDialog1.ShowDialog(this);
			colorLabel.BackColor = colorDialog1.Color;
		}

		/// <summary>
		/// When the path came from a chosen file, the file's directory is stored as the last open
		/// folder. Otherwise the path is stored as it is. Write errors are ignored.
		/// </summary>
		private void writeSettingINIFile()
		{
			try
			{
				INIFile iniFile = new INIFile(Global.File_SettingINI);

				if (boolCanChangeFilePath)
				{
					iniFile.IniWriteValue("LastOpenDir", "DIYWallPaperOpenLastOpenDir", Path.GetDirectoryName(pathWallPaperFile));
				}
				else
				{
					iniFile.IniWriteValue("LastOpenDir", "DIYWallPaperOpenLastOpenDir", pathWallPaperFile);
				}
			}
			catch
			{
			}
		}

		private void WallPaperPanel_Disposed(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Only the first dropped file is considered, and it is checked by a case-insensitive
		/// extension suffix. Any error while opening it shows the same unsupported-format message.
		/// </summary>
		private void WallPaperPanel_DragDrop(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(DataFormats.FileDrop)) 
			{
				string[] fileList = (string[]) e.Data.GetData(DataFormats.FileDrop);
				try
				{
					if (fileList[0].ToLower().EndsWith("bmp") ||
						fileList[0].ToLower().EndsWith("jpg") ||
						fileList[0].ToLower().EndsWith("gif") ||
						fileList[0].ToLower().EndsWith("png") ||
						fileList[0].ToLower().EndsWith("jpeg") ||
						fileList[0].ToLower().EndsWith("jpe") ||
						fileList[0].ToLower().EndsWith("tif"))
					{
						boolCanChangeFilePath = true;
						pathWallPaperFile = fileList[0];
						openFile(pathWallPaperFile);						
					}
					else
					{
						MessageBox.Show(Global.Text_FormatNotSupported);
					}
				}
				catch
				{
					MessageBox.Show(Global.Text_FormatNotSupported);
				}
			}
		}

		/// <summary>
		/// Copy is offered for any drag, and the file type is checked only on drop.
		/// </summary>
		private void WallPaperPanel_DragEnter(object sender, DragEventArgs e)
		{
			// set the drag drop effect
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// ptStart comes from getActualCoordinate. Shape and text tools divide it by
		/// coolImage.ZoomRatio to get image coordinates. The brush and eraser stay in display
		/// coordinates and scale the pen width by the zoom instead.
		/// </summary>
		private void mainPictureBox_MouseDown(object sender, MouseEventArgs e)
		{
			ptStart = getActualCoordinate(e.X,e.Y);
			textBoxForMainPictureBox.Focus();
			switch (intActiveToolNo)
			{
				case ACTIVEZOOMTOOL:
				case ACTIVEZOOMOUTTOOL:
					if (e.Button == MouseButtons.Left)
						zoomIn();
					else if (e.Button == MouseButtons.Right)
						zoomOut();
					break;
				// A left click opens a 1x1 multiline text box at the click point and starts
				// timer_for_drawText. drawText_textBox1_LostFocus handles the box losing focus.
				case ACTIVETYPETOOL:
					if(e.Button == MouseButtons.Left)
					{
						blnmouseDown = true;
						drawText.theFont = new Font(coolImage.TheFont.FontFamily, coolImage.FontSize, coolImage.TheFontStyle);
						drawText.Color = colorLabel.BackColor; 
						drawText.StartX = (int)(ptStart.X / coolImage.ZoomRatio);
						drawText.StartY = (int)(ptStart.Y / coolImage.ZoomRatio);
												
						drawText.textBox1.Location = new Point(0, 256);
						drawText.textBox1.Left = (int)(ptStart.X / coolImage.ZoomRatio);
						drawText.textBox1.Top = (int)(ptStart.Y / coolImage.ZoomRatio);
						drawText.textBox1.Multiline = true;
						drawText.textBox1.Name = "textBox1";
						drawText.textBox1.Size = new System.Drawing.Size(1, 1);
						drawText.textBox1.Text = "";
						drawText.textBox1.Visible = true;
						this.Controls.Add(drawText.textBox1);
						drawText.textBox1.Focus();
						drawText.Text = "";
						drawText.LastX = drawText.StartX;
						drawText.LastY = drawText.StartY;
						drawText.textBox1.LostFocus += new EventHandler(drawText_textBox1_LostFocus);
						timer_for_drawText.Enabled = true;
						mainPictureBox.Refresh();
						
					}
					break;
				// Picks the colour under the cursor from a copy of the displayed image, offset by
				// the picture box's position.
				case ACTIVEDROPPERTOOL:
                    Color pixelColor = new Color();
					Bitmap tempBitmap = new Bitmap(mainPictureBox.Image);
					pixelColor = tempBitmap.GetPixel(e.X - mainPictureBox.Left, e.Y - mainPictureBox.Top);
					colorLabel.BackColor = pixelColor;
					break;
				case ACTIVEERASERTOOL:
				case ACTIVEBRUSHTOOL:
					// The brush paints in the foreground colour, and the eraser paints in the
					// background colour from backColorLabel.
					if (intActiveToolNo == ACTIVEBRUSHTOOL)
					{
						drawPaintBrush.Color = colorLabel.BackColor;
					}
					else
					{
						drawPaintBrush.Color = backColorLabel.BackColor;
					}
					drawPaintBrush.PenWidth = (int)(coolImage.PenWidth * coolImage.ZoomRatio);
					drawPaintBrush.StartX = ptStart.X;
					drawPaintBrush.StartY = ptStart.Y;
					drawPaintBrush.EndX = drawPaintBrush.StartX;
					drawPaintBrush.EndY = drawPaintBrush.StartY;
					blnmouseDown = true;
					// The first dab is painted at once onto a copy of the displayed image, so a
					// click without movement still leaves a mark.
					paintBrushBitmap = new Bitmap(mainPictureBox.Image);
					Graphics graphicObj = Graphics.FromImage(paintBrushBitmap);
					drawPaintBrush.PaintBrush(graphicObj);
					graphicObj.Dispose();
					mainPictureBox.Image = paintBrushBitmap;
					break;
				case ACTIVEELLIPSETOOL:
					drawEllipse.Color = colorLabel.BackColor;
					drawEllipse.StartX = (int)(ptStart.X / coolImage.ZoomRatio);
					drawEllipse.StartY = (int)(ptStart.Y / coolImage.ZoomRatio);
					drawEllipse.EndX = drawEllipse.StartX;
					drawEllipse.EndY = drawEllipse.StartY;
					blnmouseDown = true;
					break;
				case ACTIVERECTANGLETOOL:
					drawRect.Color = colorLabel.BackColor;
					drawRect.StartX = (int)(ptStart.X / coolImage.ZoomRatio);
					drawRect.StartY = (int)(ptStart.Y / coolImage.ZoomRatio);
					drawRect.EndX = drawRect.StartX;
					drawRect.EndY = drawRect.StartY;
					blnmouseDown = true;
					break;
				case ACTIVELINETOOL:
					drawLine.Color = colorLabel.BackColor;
					drawLine.PenWidth = coolImage.PenWidth;
					drawLine.StartX = (int)(ptStart.X / coolImage.ZoomRatio);
					drawLine.StartY = (int)(ptStart.Y / coolImage.ZoomRatio);
					drawLine.EndX = drawLine.StartX;
					drawLine.EndY = drawLine.StartY;
					blnmouseDown = true;
					break;
				// A left click clears any previous selection and restarts it at the raw mouse
				// position, replacing the converted ptStart. A right click cancels the selection
				// box.
				case ACTIVESELECTIONTOOL:
					if (e.Button == MouseButtons.Left)
					{
						blnhaveRect = false;
						this.Invalidate();
						hideInternalPictureBox();
						blnmouseDown = true;
						ptStart.X = e.X;
						ptStart.Y = e.Y;
						blnmouseMoving = false;
						internalPictureBox.Left = ptStart.X;
						internalPictureBox.Top = ptStart.Y;
						selectionRect.StartX = ptStart.X;
						selectionRect.StartY = ptStart.Y;
						selectionRect.EndX = selectionRect.StartX;
						selectionRect.EndY = selectionRect.StartY;
						break;
					}
					else if (e.Button == MouseButtons.Right)
					{
						this.cancelSelectionBox();
						break;
					}
					break;
			}
		}
	}
}
