/*
 * Manages instant-message chat windows for one local account. It keeps one IMChat form per mobile
 * number in imForms, loads smiley icons from a pipe-separated config into the Global icon arrays,
 * and fetches the account's profile photos on a background thread. popIMWindow takes incoming
 * messages in two ways: one message for a known number, or a downloaded batch when the number is
 * null. A batch is stored in the shared bytes field and grouped by sender into mesgSL by
 * byteToMesgArray. Invitation and pad notifications are handled before any chat window opens.
 * History lives in an encrypted per-account file that appendMesg decrypts, appends to and
 * re-encrypts.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using LormeVik.IM;
using AddrBookData=LormeVik.AddressBook.Data.AddrBookData;
using LormeVik.IM.Library;
using LormeVik.AddressBook;
using LormeVik.Library;
using MusicPlayerPanel = LormeVik.ZaldeLin.Library.MusicClass.MusicPlayer.MelrerelMusicPlayerPanel;

namespace LormeVik.IM
{
	public class IMAdmin
	{
		/// <summary>
		/// One smiley entry from the config file: index is its slot in the Global icon arrays, and
		/// uid joins the local mobile number, a '-' and the image file name.
		/// </summary>
		public struct SMILEYICON
		{
		      public int	index;
		      public string	file;
		      public string	tooltips;
		      public string	shortcut;
		      public string	uid;
		}

	      /// <summary>
	      /// Open chat windows keyed by mobile number; SortedList keeps GetByIndex loops in key
	      /// order.
	      /// </summary>
	      public SortedList imForms;
	      public ArrayList imIcons;
	      public SortedList imStartChatTime;
	      /// <summary>
	      /// Sender number mapped to that sender's raw records joined by the delimiter;
	      /// byteToMesgArray clears and rebuilds it on every parse that gets at least 30 bytes.
	      /// </summary>
	      public SortedList mesgSL;
	      public SortedList openedIMHistoryDialog;
	      /// <summary>
	      /// Filled by loadPhoto on its own thread, so entries can still be null while the UI reads
	      /// them; photoNo counts the images loaded so far.
	      /// </summary>
	      public Image[] photos = new Image[Global.PhotoNo];
	      public int photoNo = 0;

	      /// <summary>
	      /// The window most recently targeted by popIMWindow.
	      /// </summary>
	      private IMChat thisIMForm;

	      public string mesgFile;
	      /// <summary>
	      /// Last batch from downloadMesg; popIMWindow's single-message path also overwrites it
	      /// with the record built by appendMesg, and newMesgSender reads whatever it holds.
	      /// </summary>
	      private byte[] bytes;

	      public Color IMChatBgColor;

	      /// <summary>
	      /// The order matters: the icon config must be read before loadIMEmotionIcon, because that
	      /// method sizes the Global arrays from Global.IMEmotionIconCount. An exception at any
	      /// step skips every later step, including the photo thread.
	      /// </summary>
	      public IMAdmin()
	      {
		    try {
			  imForms = new SortedList();
			  mesgSL = new SortedList();
			  imStartChatTime = new SortedList();
			  imIcons = new ArrayList();
			  openedIMHistoryDialog = new SortedList();

			  if (Global.musicPlayer == null) {
				Global.musicPlayer = new MusicPlayerPanel();
			  }

			  if (!Directory.Exists(Application.StartupPath+"\\message")) {
				Directory.CreateDirectory(Application.StartupPath+"\\message");
			  }
			  // One history file per local account, named after Global.mobileNo, in the message
			  // folder created just above.
			  mesgFile = Application.StartupPath+"\\message\\"+Global.mobileNo+".txt";

			  string colorSetting = Global.ini.IniReadValue("IM", "BgColor");
			  if (colorSetting.Length > 0) {
				// The setting holds the colour as one integer ARGB value. A non-numeric value
				// makes int.Parse throw, and the outer catch then skips icon loading and photo
				// fetching.
				IMChatBgColor = Color.FromArgb(int.Parse(colorSetting));
			  }
			  else {
				IMChatBgColor = Color.White;
			  }
			  readIMEmotionIconConfigure(null);
			  loadIMEmotionIcon(IMChatBgColor);

			  // The network fetches run off the calling thread, so the constructor returns before
			  // any photo exists.
			  Thread loadPhotoThread = new Thread(new ThreadStart(loadPhoto));
			  loadPhotoThread.Name = "loadPhotoThread";
			  loadPhotoThread.Priority = ThreadPriority.AboveNormal;
			  loadPhotoThread.Start();
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("IMAdmin: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Reads the account's personal info from the server and takes the text between offset 5
	      /// and the first delimiter as an integer. It zero-pads that number to ten digits and
	      /// builds a folder path from its first two 4-digit groups. Example: 123456789 becomes
	      /// "0123456789", and photo 1 is fetched from PhotoURL+"0123/4567/0123456789-1.jpg". If no
	      /// delimiter is found after offset 0, nothing is fetched.
	      /// </summary>
	      public void loadPhoto()
	      {
		    try {
			  CooLProtocol1 eng = new CooLProtocol1();
			  string info = eng.getIMPersonalInfo(Global.mobileNo);
			  int datalen = info.IndexOf(Global.DELIMITERSTRING);
			  int datasta = 5;
			  if (datalen > 0) {
				datalen -= datasta;
				int c = int.Parse(info.Substring(datasta, datalen));
				string mobileNo = String.Format("{0:0000000000}", c);

				// The first photo that fails to download ends the loop. Loaded photos are
				// therefore contiguous from index 0, and photoNo ends equal to their count.
				for (int i=0; i<Global.PhotoNo; i++) {
				    int photoIndex = i+1;
				    string photoUrl = Global.PhotoURL
					  +mobileNo.Substring(0, 4)+"/"
					  +mobileNo.Substring(4, 4)+"/"
					  +mobileNo+"-"+photoIndex.ToString()+".jpg";

				    WebRequest req = WebRequest.Create(photoUrl);
				    try {
					  photoNo++;
					  photos[i] = Image.FromStream(req.GetResponse().GetResponseStream());
					  // Animated images are stored as downloaded; other images go through
					  // ImageLib.FixedSize with Global.IMPhotoSize for both sides and white.
					  if (!ImageAnimator.CanAnimate(photos[i])) {
						photos[i] = ImageLib.FixedSize(photos[i], Global.IMPhotoSize, Global.IMPhotoSize, Color.White);
					  }
				    }
				    catch {
					  photoNo--;
					  photos[i] = null;
					  break;
				    }
				}
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("loadPhoto: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Each config line has the form "file|tooltip|shortcut", and only the file part is
	      /// required. A line whose image file does not exist is skipped and uses no index, so
	      /// indexes stay dense in the order of the lines that loaded. A null argument selects
	      /// smiley\smiley.conf under the startup folder.
	      /// </summary>
	      public void readIMEmotionIconConfigure(string configureFile)
	      {
		    try {
			  if (configureFile == null) {
				configureFile = Application.StartupPath+"\\smiley\\smiley.conf";
			  }

			  // A missing config returns here without resetting the icon count or showing the
			  // fatal message.
			  if (!File.Exists(configureFile)) {
				return;
			  }

			  Global.IMEmotionIconCount = 0;

			  FileStream fs = new FileStream(configureFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			  StreamReader sr = new StreamReader(fs);

			  while (sr.Peek() > -1) {
				string line = sr.ReadLine();
				string[] lineSplitted = line.Split('|');
				if (lineSplitted.Length >= 1) {
				    // A bare name has no directory part and is resolved under the startup folder's
				    // smiley directory: "smile.gif" becomes StartupPath/smiley/smile.gif. A path
				    // that already has a directory is kept as written.
				    if (Path.GetDirectoryName(lineSplitted[0]).Length < 1) {
						lineSplitted[0] = Application.StartupPath + "/smiley/"+lineSplitted[0];
				    }
				    if (File.Exists(lineSplitted[0])) {
						SMILEYICON theIcon = new SMILEYICON();
						theIcon.index = Global.IMEmotionIconCount++;
						theIcon.file = lineSplitted[0];
						if (lineSplitted.Length > 1) {
							theIcon.tooltips = lineSplitted[1];
						}
						if (lineSplitted.Length > 2) {
							theIcon.shortcut = lineSplitted[2];
						}
						theIcon.uid = Global.mobileNo+'-'+Path.GetFileName(theIcon.file);
						imIcons.Add(theIcon);
				    }
				}
			  }
			  sr.Close();

			  // Either count at zero means no line named an existing image.
			  if (Global.IMEmotionIconCount<1 || imIcons.Count<1) {
				MessageBox.Show("Fatal error. Failed to load Smiley Icon!");
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("readIMEmotionIcon: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Keeps each original Image so that animated icons can still be animated, plus a Bitmap
	      /// copy for drawing. It relies on the first IMEmotionIconCount entries of imIcons being
	      /// the icons read by readIMEmotionIconConfigure. Indexes of animated icons are added to
	      /// Global.IMEmotionIconIsAnimated. The bitmaps are then recoloured for the current
	      /// background.
	      /// </summary>
	      public void loadIMEmotionIcon(Color bgColor)
	      {
		    try {
			  Global.IMEmotionIcon = new Image[Global.IMEmotionIconCount];
			  Global.IMEmotionIconBitmap = new Bitmap[Global.IMEmotionIconCount];
			  for (int i=0; i<Global.IMEmotionIconCount; i++) {
				SMILEYICON theIcon = (SMILEYICON)imIcons[i];
				Global.IMEmotionIcon[i] = Image.FromFile(theIcon.file, true);
				Global.IMEmotionIconBitmap[i] = new Bitmap(Global.IMEmotionIcon[i]);
				if (ImageAnimator.CanAnimate(Global.IMEmotionIcon[i])) {
				    Global.IMEmotionIconIsAnimated.Add(i);
				}
			  }
			  IMEmotionIconSetTransparent(Global.ColorTransparent, bgColor);
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("loadIMEmotionIcon: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Builds a fresh Bitmap from the original image each time. A later call with a new
	      /// background therefore starts from the original key-colour pixels, not from the previous
	      /// background. Pixels equal to Global.ColorTransparent are painted bgColor one
	      /// GetPixel/SetPixel at a time, so the cost grows with total pixel count.
	      /// </summary>
	      public void IMEmotionIconSetTransparent(Color previousColor, Color bgColor)
	      {
		    try {
			  for (int i=0; i<Global.IMEmotionIconCount; i++) {
				Bitmap b = new Bitmap(Global.IMEmotionIcon[i]);
				for (int j=0; j<b.Width; j++) {
				    for (int k=0; k<b.Height; k++) {
						if (b.GetPixel(j, k).Equals(Global.ColorTransparent)) {
							b.SetPixel(j, k, bgColor);
						}
				    }
				}
				Global.IMEmotionIconBitmap[i] = b;
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("IMEmotionIconSetTransparent: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Windows are only hidden, not closed. After both registries are cleared, getIMFormObj
	      /// builds a new window for any number asked for again.
	      /// </summary>
	      public void closeAll()
	      {
		    try {
			  for (int i=0; i<imForms.Count; i++) {
				IMChat f = (IMChat)imForms.GetByIndex(i);
				f.Visible = false;
			  }
			  for (int i=0; i<openedIMHistoryDialog.Count; i++) {
				IMHistory f = (IMHistory)openedIMHistoryDialog.GetByIndex(i);
				f.Visible = false;
			  }
			  imForms.Clear();
			  openedIMHistoryDialog.Clear();
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("closeAll: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// For every open window, the content of both boxes is serialised to HTML, the box is
	      /// cleared, the empty HTML call repeats the setup that getIMFormObj does, and the content
	      /// is added back. The content is rendered again on the new colour. Smiley bitmaps are not
	      /// recoloured here.
	      /// </summary>
	      public void ChangeBgColor(Color bgColor)
	      {
		    try {
			  IMChatBgColor = bgColor;
			  for (int i=0; i<imForms.Count; i++) {
				IMChat f = (IMChat)imForms.GetByIndex(i);
				f.sendBox.BackColor = bgColor;
				f.chatBox.BackColor = bgColor;
				SortedList list = f.chatBox.GetObjects();
				string html = f.chatBox.GetHTML(list, true, true);
				f.chatBox.Clear();
				f.chatBox.AddHTML("", false);
				f.chatBox.AddHTML(html, false);
				list = f.sendBox.GetObjects();
				html = f.sendBox.GetHTML(list, true, true);
				f.sendBox.Clear();
				f.sendBox.AddHTML("", false);
				f.sendBox.AddHTML(html, true);
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("ChangeBgColor: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Returns the registered window for the number or builds one. A new window gets its icon
	      /// and status from the Global friend tables and is registered before history is loaded.
	      /// It is seeded with this number's past records, decrypted into memory while the file on
	      /// disk stays encrypted, followed by a separator line. With atTop false it opens
	      /// minimized. On an exception the method returns whatever was built so far, which may be
	      /// null.
	      /// </summary>
	      private IMChat getIMFormObj(string mobileNo, bool atTop)
	      {
		    IMChat theIMForm = null;
		    try {
			  if (mobileNo == null) {
				return null;
			  }

			  if (!imForms.Contains(mobileNo)) {
				theIMForm = new IMChat(mobileNo);
				if (Global.friendImageIcon.Contains(mobileNo)) {
				    theIMForm.picBoxIcon.Image = (Image)Global.friendImageIcon[mobileNo];
				}
				if (Global.friendImageIndex.Contains(mobileNo)) {
				    theIMForm.onlineStatus = (int)Global.friendImageIndex[mobileNo];
				}
				imForms.Add(mobileNo, theIMForm);
				theIMForm.chatBox.AddHTML("", false);
				theIMForm.sendBox.AddHTML("", false);

				if (File.Exists(mesgFile)) {
				      byte[] localBytes = LormeVik.Library.Common.DecryptFileBytes(mesgFile, Global.encryptionPassword);
				      // This call clears mesgSL and refills it with only this number's history;
				      // popIMWindow's batch loop copies mesgSL before calling here for that
				      // reason.
				      byteToMesgArray(localBytes, true, mobileNo);
				      theIMForm.IMChatAppend((string)mesgSL[mobileNo], true, true);
				      theIMForm.chatBox.AddHTML("\n<p align=\"left\">----------------------------------------------------</p>", false);
				}
				
				if (atTop) {
				    theIMForm.Show();
				    theIMForm.Activate();
				}
				else {
				    theIMForm.WindowState = FormWindowState.Minimized;
				    theIMForm.Show();
				}
				GC.Collect();
				theIMForm.sendBox.Focus();
				return theIMForm;
			  }
			  else {
				// An existing window is raised only when atTop is set; otherwise it is returned as
				// it is.
				IMChat f = (IMChat)imForms[mobileNo];
				if (atTop) {
				    if (f.WindowState == FormWindowState.Minimized)
					  f.WindowState = FormWindowState.Normal;
				    f.Activate();
				}
				return f;
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("getIMFormObj: "+e1.ToString());
			  }
			  return theIMForm;
		    }
	      }

	      /// <summary>
	      /// Only removes the window from the registry; the form itself is neither hidden nor
	      /// disposed.
	      /// </summary>
	      public void close(string mobileNo)
	      {
		    if (mobileNo == null) {
		          return;
		    }
		    if (imForms.Contains(mobileNo)) {
			  imForms.Remove(mobileNo);
		    }
	      }

	      /// <summary>
	      /// Returns true whenever requester is not null and the message contains the pad-upload
	      /// marker, even when popup is false, the friend is unknown or no pad window is returned.
	      /// filterSystemMessage relies on this to use the method as a pure test. With popup set,
	      /// the pad window is fetched or made through coOLPadManager, a new pad starts minimized,
	      /// and it flashes unless it is already the active form.
	      /// </summary>
	      public bool popCoOLPad(string requester, string mesg, bool popup)
	      {
		    try {
			  bool newCoOLPad = false;
			  if (requester != null && mesg != null && mesg.IndexOf(Global.UploadCoOLPadString) >= 0) {
				if (!popup) {
				      return true;
				}
				AddrBookData friendAddrBookData = (AddrBookData)AddrBookGlobal.addrBookDataList[requester];

				if (friendAddrBookData == null) {
				    if (Global.Debug > 0) {
						MessageBox.Show(requester+" sends you a CoOL!Pad notification but cannot find him in your phone book.");
				    }
				    return true;
				}

				if (!Global.coOLPadManager.CoOLPads.Contains(requester)) {
				      newCoOLPad = true;
				}
				CoOLPad f = Global.coOLPadManager.getCoOLPadObject(requester, friendAddrBookData.Nickname);

				if (f == null) {
				      return true;
				}
				// The friend's online status indexes the tree's icon list.
				f.picBoxIcon.Image = Global.mainform.usersPanel.tree.imageIcon[friendAddrBookData.intOnlineStatus];

				if (Form.ActiveForm != f) {
				    if (newCoOLPad) {
						  f.WindowState = FormWindowState.Minimized;
				    }
				    f.Show();
				    f.flashWindowTimer.Start();
				}
				return true;
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("popCoOLPad: "+e1.ToString());
			  }
			  return false;
		    }
		    return false;
	      }

	      /// <summary>
	      /// Sorts a message into invitation (IMRequest mode 1), approval (2) or decline (3) and
	      /// returns true on the first match; a dialog is shown only when popup is set. It returns
	      /// false for empty input, for no match, or on an exception.
	      /// </summary>
	      public bool requestAdd(string requester, string mesg, bool popup)
	      {
		    try {
			  if (requester == null || mesg == null || requester.Length<1 || mesg.Length<1) {
				return false;
			  }
			  //we can switch to UTF-16 since unicode-16 self contains such characters like InviteString and e.t.c.
			  byte[] unicodeBytes = Encoding.Unicode.GetBytes(mesg);
			  // Reads each UTF-16LE byte as one ASCII char, so "Hi" becomes "H\0i\0" and bytes
			  // above 127 become '?'. The approval and decline markers are also searched in this
			  // widened form.
			  string usaskiiUnicodeString = System.Text.Encoding.ASCII.GetString(unicodeBytes);
			  if (mesg.IndexOf(Global.InviteStringISO)>=0 || mesg.IndexOf(Global.InviteString)>=0) {
			        if (popup) {
				      IMRequest dialog = new IMRequest(requester, mesg, 1);
				      dialog.Show();
			        }
			        return true;
			  }
			  if (mesg.IndexOf(Global.ApprovedString)>=0 || usaskiiUnicodeString.IndexOf(Global.ApprovedString)>=0) {
			        if (popup) {
				      IMRequest dialog = new IMRequest(requester, mesg, 2);
					if (popup) {
						dialog.Show();
					}
			        }
			        return true;
			  }

			  if (mesg.IndexOf(Global.DeclinedString)>=0 || usaskiiUnicodeString.IndexOf(Global.DeclinedString)>=0) {
			        if (popup) {
				      IMRequest dialog = new IMRequest(requester, mesg, 3);
					if (popup) {
						dialog.Show();
					}
			        }
			        return true;
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("requestAdd: "+e1.ToString());
			  }
			  return false;
		    }
		    return false;
	      }

	      /// <summary>
	      /// Drops each delimiter-separated segment that requestAdd or popCoOLPad recognises,
	      /// calling both with popup false so no dialog opens, and joins what is left. Example with
	      /// delimiter D: "text1 D invite D text2" gives "text1 D text2". Input under 31 characters
	      /// is returned unchanged, and an empty result becomes "".
	      /// </summary>
	      public string filterSystemMessage(string src)
	      {
		    //replace certain system notification with blank string and return
		    try {
			  if (src == null || src.Length<31) {
				return src;
			  }
			  // Regex.Split treats DELIMITERSTRING as a regular-expression pattern.
			  string[] evalArray = Regex.Split(src, Global.DELIMITERSTRING);
			  string evalString = "";
			  foreach(string evalSingle in evalArray) {
				if (!requestAdd("dummy", evalSingle, false) && !popCoOLPad("dummy", evalSingle, false)) {
				      evalString += evalSingle+Global.DELIMITERSTRING;
				}
			  }
			  if (evalString.Length>Global.DELIMITERSTRING.Length) {
				return evalString.Substring(0, evalString.Length-Global.DELIMITERSTRING.Length);
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("filterSystemMessage: "+e1.ToString());
			  }
			  return "";
		    }
		    return "";
	      }
		  
	      /// <summary>
	      /// A null number downloads and processes a whole batch from the server. Otherwise the
	      /// single message for mobileNo is handled.
	      /// </summary>
	      public void popIMWindow(string mobileNo, string datatype, string mesg, bool atTop)
	      {
		    ArrayList senderList = null;
		    try {
			  if (mobileNo == null) {
				if (downloadMesg()>0) {
				      senderList = newMesgSender();

				      if (senderList != null) {
					    //we need to preprocess the data first to see if there is any invitation request to be approved
					    //or CoOL!Pad notification to be popuped
					    //since, in case we get only CoOL!Pad notification or invitation request, but there
					    //is already a chat session start from certain user, we need to deal with
					    //CoOL!Pad notification or invitation request manually instead of opening a IMChat
					    //session and deal with it
					    //the following line is the first pass to do this initial processing
					    byteToMesgArray(bytes, false, "");
					    // First pass over the batch: each sender's whole joined text is tested.
					    // Any invitation or pad notice raises its dialog here, even if a chat with
					    // that sender is already open.
					    foreach(string s in senderList) {
						  if (Global.verifyMobileNoInput(s)) {
							  if (Global.Debug > 1) {
								MessageBox.Show("popIMWindow: from "+s+"\n"+(string)mesgSL[s]);
							  }
							  
						      requestAdd(s, (string)mesgSL[s], true);
						      popCoOLPad(s, (string)mesgSL[s], true);
						  }
					    }
					    // A copy is needed because getIMFormObj rebuilds mesgSL with one number's
					    // history when it makes a new window, which would lose the remaining
					    // senders.
					    SortedList pollSL = (SortedList)mesgSL.Clone();
					    foreach(string s in senderList) {
						  if (Global.verifyMobileNoInput(s)) {
						        string evalString = filterSystemMessage((string)pollSL[s]);
						        // Only text longer than 30 characters after filtering opens a
						        // window, minimized, and that window is marked for a reply alert.
						        if (evalString!=null && evalString.Length>30) {
						        	thisIMForm = getIMFormObj(s, false);
						                thisIMForm.replySMSalert = true;
							        thisIMForm.IMChatAppend(evalString, false, false);
						        }
						        
						        AddrBookData x = (AddrBookData)AddrBookGlobal.addrBookDataList[s];
						        // Latin-1 maps chars 0 to 255 back to the same bytes, so the
						        // server's raw bytes are restored. Passing them with a null
						        // message makes appendMesg write them as they are.
						        if (x!=null && x.SaveHistory==1 && (evalString!=null)) {
						              byte[] temp = System.Text.Encoding.GetEncoding("iso-8859-1").GetBytes(evalString);
						              appendMesg(s, null, temp, true, false);
						        }
						  } //if verifyMobileNoInput(s)
					    }
				      } //if sendList != null
				      mesgSL.Clear();
				} //if downloadMesg()>0
			  }
			  else {
			        // Notifications are tested on the text as given and then in the widened byte
			        // form. A handled notification returns before any chat window opens.
			        mobileNo = Global.removeAreaCode(mobileNo);
				if (!Global.verifyMobileNoInput(mobileNo)) {
					return;
				}
				if (mesg != null) {
				      if (popCoOLPad(mobileNo, mesg, true)) {
					    return;
				      }

				      if (requestAdd(mobileNo, mesg, true)) {
					    return;
				      }

				      //we can switch to UTF-16 since unicode-16 self contains such characters like InviteString and e.t.c.
				      byte[] unicodeBytes = Encoding.Unicode.GetBytes(mesg);
				      string usaskiiUnicodeString = System.Text.Encoding.ASCII.GetString(unicodeBytes);

				      if (popCoOLPad(mobileNo, usaskiiUnicodeString, true)) {
					    return;
				      }

				      if (requestAdd(mobileNo, usaskiiUnicodeString, true)) {
					    return;
				      }
				}

			        thisIMForm = getIMFormObj(mobileNo, atTop);
				if (mesg != null) {
				      AddrBookData y = (AddrBookData)AddrBookGlobal.addrBookDataList[mobileNo];
				      if (y != null && y.SaveHistory == 1) {
					    // When history is not kept for this friend, convertOnly builds the
					    // timestamped record without writing it. Either way the record is parsed
					    // back for this number only, so mesgSL holds just this message.
					    bytes = appendMesg(mobileNo, mesg, null, true, false);
				      }
				      else {
					    bytes = appendMesg(mobileNo, mesg, null, true, true);
				      }
				      byteToMesgArray(bytes, true, mobileNo);
				      thisIMForm.replySMSalert = true;
				      thisIMForm.IMChatAppend((string)mesgSL[mobileNo], false, false);
				}
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("popIMWindow: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Only a window that is already open is updated; otherwise nothing happens.
	      /// </summary>
	      public void changeStatus(string mobileNo, int imgIdx, Image img)
	      {
		    try {
			  if (imForms.Contains(mobileNo)) {
				IMChat oneForm = (IMChat)imForms[mobileNo];
				oneForm.picBoxIcon.Image = img;
				oneForm.onlineStatus = imgIdx;
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("changeStatus: "+e1.ToString());
			  }
		    }
	      }

	      /// <summary>
	      /// Decodes the bytes as Latin-1, one char per byte, splits them into records and groups
	      /// the records by sender into mesgSL. The sender is the text before the first comma with
	      /// the area code removed. A non-empty m keeps only that sender. With ignoreSysMesg set,
	      /// records holding the ISO invite marker or DELIMITERSTRING2 are skipped unless they also
	      /// carry the file-upload marker.
	      /// </summary>
	      public void byteToMesgArray(byte[] b, bool ignoreSysMesg, string m)
	      {
		    try {
			  // Input under 30 bytes returns before mesgSL is cleared, so the previous contents
			  // stay.
			  if (b==null || b.Length<30) {
				return;
			  }
			  mesgSL.Clear();
			  string[] x = LormeVik.Library.Common.Explode(Encoding.GetEncoding("iso-8859-1").GetString(b), Global.DELIMITERSTRING);
			  foreach(string s in x) {
				if ((!ignoreSysMesg) || (s.IndexOf(Global.UploadFileString)>=0) || ((s.IndexOf(Global.InviteStringISO) < 0) && (s.IndexOf(Global.DELIMITERSTRING2) < 0))) {
				      int i = s.IndexOf(',');
				      // A record needs at least six characters before its first comma: "12345,..."
				      // is skipped, while "0123456789,,..." is kept.
				      if (i>=6) {
					    string evalString = s.Substring(0, i);
					    evalString = Global.removeAreaCode(evalString);
					    if (m.Length>0 && (evalString!=m)) {
						  continue;
					    }
					    if (mesgSL.Contains(evalString)) {
						  mesgSL[evalString] = (string)mesgSL[evalString]+Encoding.GetEncoding("iso-8859-1").GetString(Global.DELIMITER)+s;
					    }
					    else {
						  mesgSL.Add(evalString, s);
					    }
				      }
				}
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("byteToMesgArray: "+e1.ToString());
			  }
		    }
	      }
		  
	      /// <summary>
	      /// Builds the distinct senders of the downloaded batch in arrival order from each
	      /// record's first field. Empty or invalid entries stay in the list; popIMWindow filters
	      /// them with verifyMobileNoInput.
	      /// </summary>
	      private ArrayList newMesgSender()
	      {
	            ArrayList tempSenderList = new ArrayList();
		    try {
			  String[] senderArray = Regex.Split(Encoding.GetEncoding("iso-8859-1").GetString(bytes), Global.DELIMITERSTRING);
			  foreach(string s in senderArray) {
			        string[] eval = s.Split(',');
			        string evalString = Global.removeAreaCode(eval[0]);
				if (!tempSenderList.Contains(evalString)) {
					tempSenderList.Add(evalString);
				}
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("newMesgSender: "+e1.ToString());
			  }
		    }
		    return tempSenderList;
	      }

	      /// <summary>
	      /// Decrypts the history file in place, appends to it and encrypts it again. If the sender
	      /// or message is missing, or the message carries a system marker, the raw bytes are
	      /// written followed by the delimiter, except file-upload notices or when convertOnly is
	      /// set, and null is returned. Otherwise a record is built and returned whether or not it
	      /// is written.
	      /// </summary>
	      public byte[] appendMesg(string sender, string mesg, byte[] bytes, bool receiveMesg, bool convertOnly)
	      {
	            byte[] newBytes = null;
		    try {
			  //bytes will contains the message in this message box which will be stored to the end of local hsitory file
			  if (File.Exists(mesgFile)) {
				LormeVik.Library.Common.DecryptFile(mesgFile, Global.encryptionPassword);
			  }
			  using (BinaryWriter w = new BinaryWriter(new FileStream(mesgFile, FileMode.Append))) {

			  if (sender == null || mesg == null || mesg.IndexOf(Global.InviteString)>=0 || mesg.IndexOf(Global.ApprovedString)>=0 || mesg.IndexOf(Global.UploadFileString)>=0 || mesg.IndexOf(Global.UploadCoOLPadString)>=0) {
				//the sender info might be missing, we can write back to local file directly
				//bytes can be null's (from downloadMesg() function
				//also we don't need to store any invitation accept/decline notification to local hsitory file
				//we are safe to delete them for the sake of convenience
				if (mesg != null && mesg.IndexOf(Global.UploadFileString)>=0) {
				      //uploaded file notifications are not written to the local history file
				}
				else if (bytes != null && !convertOnly) {
				      w.Write(bytes);
				      w.Write(Global.DELIMITER);
				}
			  }
			  else {
				//the bytes (sent from server), doesn't have timestamp, we need to make this message complete
				int msgLength = mesg.Length*2;
				string tempString;
				if (receiveMesg) {
				      tempString = sender+",,"
						  +DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+",2,"
						  +msgLength.ToString()+"\n";
				}
				else {
				      tempString = sender+","
						  +Global.mobileNo+","
						  +DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+",2,"
						  +msgLength.ToString()+"\n";
				}
				byte[] temp1 = System.Text.Encoding.ASCII.GetBytes(tempString);
				byte[] temp2 = System.Text.Encoding.Unicode.GetBytes(mesg);

				if (!convertOnly) {
				      w.Write(temp1);
				      w.Write(temp2);
				      w.Write(Global.DELIMITER);
				}

				//we need to return this newly converted bytes stream
				newBytes = new byte[temp1.Length+temp2.Length+3];
				temp1.CopyTo(newBytes, 0);
				temp2.CopyTo(newBytes, temp1.Length);
				Global.DELIMITER.CopyTo(newBytes, temp1.Length+temp2.Length);
			  }
			  }
			  // Runs after the writer's using block has closed the stream, so the whole append is
			  // on disk before encryption.
			  LormeVik.Library.Common.EncryptFile(mesgFile, Global.encryptionPassword);
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("appendMesg: "+e1.ToString());
			  }
			  return newBytes;
		    }
		    return newBytes;
	      }

	      /// <summary>
	      /// Stores the server batch in bytes and returns 1 when it is non-empty; it returns 0 for
	      /// null, empty or a failed call.
	      /// </summary>
	      private int downloadMesg()
	      {
			try {
				bytes = Global.ccp2.getDualWayMessage();
				if (bytes == null || bytes.Length<1) {
					return 0;
				}
			}
			catch(Exception e1) {
				if (Global.Debug > 0) {
					MessageBox.Show("downloadMesg: "+e1.ToString());
				}
				return 0;
			}
			if (Global.Debug > 1) {
				string temp = Encoding.Unicode.GetString(bytes);
				MessageBox.Show("downloadMesg:\n"+temp);
			}
			return 1;
	      }

	      /// <summary>
	      /// Returns the history file's stored bytes without decrypting them, or null when the file
	      /// is missing or the read fails.
	      /// </summary>
	      public byte[] readMesgFile()
	      {
		    byte[] localBytes = null;
		    try {
			  if (!File.Exists(mesgFile)) {
				return localBytes;
			  }
			  using (BinaryReader reader=new BinaryReader(new FileStream(mesgFile, FileMode.Open), Encoding.GetEncoding("iso-8859-1"))) {
				localBytes = reader.ReadBytes((int)new FileInfo(mesgFile).Length);
			  }
		    }
		    catch(Exception e1) {
			  if (Global.Debug > 0) {
				MessageBox.Show("readMesgFile: "+e1.ToString());
			  }
		    }
		    return localBytes;
	      } 
	}
}
