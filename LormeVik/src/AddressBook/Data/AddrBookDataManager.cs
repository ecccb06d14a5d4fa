/*
 * Loads, validates, saves, imports and exports the current user's contact list, which lives in
 * AddrBookGlobal.addrBookDataList as a SortedList keyed by mobile number. Loading goes through
 * checkAddressBookExist, which makes sure a local file exists, then decrypts it, skips a timestamp
 * line, keeps an option line, and passes every other comma-separated line to addItemToSList, which
 * normalizes the fields through inputCheckAddressBook. Saving reverses this: sortByGroup re-keys
 * the entries by group, nickname and number, addrBookDataListToString formats each line, and the
 * whole text is encrypted and written back, after which updateAddressBookFile uploads it when
 * boolHasModified is set. Imports from CSV, text, Excel and Outlook end in addItemToSList or
 * addStringArrayToList, and exports write the list to CSV, text or Excel. Each method catches its
 * own exceptions and shows them only when Global.Debug is above a threshold.
 */
namespace LormeVik.AddressBook.Data
{
    using LormeVik.Library;
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps only the telco and brand lookup lists itself; the contact entries, the option line and
    /// the modified flag are all shared through AddrBookGlobal.
    /// </summary>
    public class AddrBookDataManager
    {
        /// <summary>
        /// Filled by AddrBookGlobal.readTelcoList in the constructor; inputCheckAddressBook turns a
        /// telco code into a name with it, and addrBookDataListToString turns the name back into a
        /// code.
        /// </summary>
        public SortedList telcoList;
        /// <summary>
        /// Filled from the mobile type file in the constructor and used like telcoList, mapping
        /// between brand codes and names in both directions.
        /// </summary>
        public SortedList mobileBrandList;

        private CooLProtocol1 objCoolProtocol1;

        private string mobileTypeFilePath;
        private string addrBookFilePath;

        /// <summary>
        /// Copies the global paths and builds both lookup lists; if reading throws, the error is
        /// shown only when Global.Debug &gt; 0 and the lists may be left partly filled or, for
        /// mobileBrandList, unset.
        /// </summary>
        public AddrBookDataManager()
        {
            try
            {
                // Obtain Global Protocol Instance
                objCoolProtocol1 = AddrBookGlobal.objCoolProtocol1;

                mobileTypeFilePath = AddrBookGlobal.mobileTypeFilePath;
                // The user's mobile number is appended straight onto the base path with no
                // separator, so each user gets a separate address book file.
                addrBookFilePath = AddrBookGlobal.addrBookFilePath + Global.mobileNo;

                // Initial Telco List
                telcoList = new SortedList();
                AddrBookGlobal.readTelcoList(telcoList);

                // Initial Mobile Brand List
                mobileBrandList = new SortedList();
                AddrBookGlobal.readMobileBrandList(mobileBrandList, mobileTypeFilePath);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("AddrBookDataManager: " + exp.ToString());
            }
        }

        /// <summary>
        /// Makes sure the local address book file exists before loadAddressBookFile decrypts it. An
        /// existing file is left alone; otherwise the server copy is fetched into serverAddrBookDir
        /// and moved into place, and if that fetch returns false an empty file is created instead.
        /// </summary>
        private void checkAddressBookExist()
        {
            try
            {
                if (File.Exists(AddrBookGlobal.addrBookFilePath + Global.mobileNo))
                    return;

                // Check Server Address Book Folder Exist
                DirectoryInfo objDirInfo = new DirectoryInfo(AddrBookGlobal.serverAddrBookDir);

                // The download target lives in this folder, so the folder is created first.
                if (!objDirInfo.Exists)
                    objDirInfo.Create();

                // Ensure Protocol Instance
                if (Global.addrBookProtocol == null)
                    Global.addrBookProtocol = new CooLProtocol1();

                // Download Server Address Book File
                string downloadFileName = AddrBookGlobal.serverAddrBookDir + Global.mobileNo;
                bool downloaded = Global.addrBookProtocol.downloadAddressBook(downloadFileName);

                // File.Create returns an open stream, so it is closed at once to release the
                // handle before the file is read for decryption.
                if (downloaded)
                    File.Move(downloadFileName, AddrBookGlobal.addrBookFilePath + Global.mobileNo);
                else
                    File.Create(AddrBookGlobal.addrBookFilePath + Global.mobileNo).Close();
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("checkAddressBookExist: " + exp.ToString());
            }
        }

        /// <summary>
        /// Turns raw string fields into an AddrBookData. It returns null only when the mobile
        /// number fails verifyMobileNoInput, when a non-empty coolid fails the same check, or when
        /// any exception is thrown. Every other field is repaired rather than rejected: a bad group
        /// becomes Global.Text_NotGrouped, a bad telco, brand or type becomes "-", and a rejected
        /// flag becomes 0.
        /// </summary>
        public AddrBookData inputCheckAddressBook(string strGroup, string strNickname, string strMobileNo,
                                                string strTelco, string strMobileBrand, string strMobileType,
                                                string strViewOnline, string strShareFile, string strSaveHistory,
                                                string strCoolid, string strOriginalNickname, string strEmail, string strCompany)
        {
            AddrBookData objAddrBook = null;

            try
            {
                if (!Global.verifyMobileNoInput(strMobileNo))
                    return null;
                // The coolid is optional: a null or empty value skips the check, but any other
                // value must pass the same rule as a mobile number.
                if (strCoolid != null && strCoolid.Length >= 1 &&
                    !Global.verifyMobileNoInput(strCoolid))
                    return null;

                // No space
                strNickname = AddrBookGlobal.verifyString(strNickname, 50, ",");
                strOriginalNickname = AddrBookGlobal.verifyString(strOriginalNickname, 50, ",");

                // Check Group
                if (!AddrBookGlobal.verifyGroupInput(strGroup))
                    strGroup = Global.Text_NotGrouped;

                // Check Telco
                if (!AddrBookGlobal.verifyTelcoInput(strTelco))
                    strTelco = "-";
                else
                    strTelco = AddrBookGlobal.getTelcoName(telcoList, strTelco);

                // Check Mobile Brand & Mobile Type
                if (!AddrBookGlobal.verifyMobileBrandInput(strMobileBrand) || 
                    !AddrBookGlobal.verifyMobileTypeInput(strMobileType))
                {
                    strMobileBrand = "-";
                    strMobileType = "-";
                }
                else
                {
                    strMobileBrand = AddrBookGlobal.getMobileBrandName(mobileBrandList, strMobileBrand);
                }

                // Check View Online
                int viewOnline;
                // int.Parse is reached only for values the verifier accepted; anything rejected
                // falls back to 0. The same pattern repeats for the share file and save history
                // flags.
                if (!AddrBookGlobal.verifyViewOnlineInput(strViewOnline))
                    viewOnline = 0;
                else
                    viewOnline = int.Parse(strViewOnline);

                // Check Share File
                int shareFile;
                if (!AddrBookGlobal.verifyShareFileInput(strShareFile))
                    shareFile = 0;
                else
                    shareFile = int.Parse(strShareFile);

                // Check Save History
                int saveHistory;
                if (!AddrBookGlobal.verifySaveHistoryInput(strSaveHistory))
                    saveHistory = 0;
                else
                    saveHistory = int.Parse(strSaveHistory);

                // Check Email
                strEmail = AddrBookGlobal.verifyEmailInput(strEmail);

                // Check Company
                strCompany = AddrBookGlobal.verifyString(strCompany, 60, ",");

                objAddrBook = new AddrBookData(
                                                strGroup, strNickname, strMobileNo, strTelco,
                                                strMobileBrand, strMobileType, viewOnline, shareFile,
                                                saveHistory, strCoolid, strOriginalNickname, strEmail,
                                                strCompany
                                                );
            }
            catch (Exception exp)
            {
                // Any exception leaves objAddrBook null, so callers cannot tell it apart from
                // rejected input and simply skip the entry.
                if (Global.Debug > 0)
                    MessageBox.Show("inputCheckAddressBook: " + exp.ToString());
            }

            return objAddrBook;
        }

        /// <summary>
        /// Parses one comma-separated line in the saved-file column order: group, nickname, mobile
        /// number, telco, brand, type, view online, share file, save history, coolid, original
        /// nickname, email, company. Trailing columns that are missing become null. keyByGroup
        /// selects the key format and secureMode replaces the view-online value; a key that is
        /// already present is left unchanged, so the first entry seen for a key wins.
        /// </summary>
        public void addItemToSList(ref SortedList sl, string line, Boolean keyByGroup, Boolean secureMode)
        {
            try
            {
                // Lines with fewer than five fields add nothing; for example
                // "Friends,Ann,91234567" splits into three parts and returns here, and so does an
                // empty line.
                string[] split = line.Split(new char[]{','});

                if (split.Length < 5)
                    return;

                string strGroup = split[0];
                string strNickname = split[1];
                string strMobileNo = split[2];
                string strTelco;
                if (split.Length > 3)
                    strTelco = split[3];
                else
                    strTelco = null;
                string strMobileBrand;
                if (split.Length > 4)
                    strMobileBrand = split[4];
                else
                    strMobileBrand = null;
                string strMobileType;
                if (split.Length > 5)
                    strMobileType = split[5];
                else
                    strMobileType = null;
                string strViewOnline;
                if (split.Length > 6)
                    strViewOnline = split[6];
                else
                    strViewOnline = null;
                string strShareFile;
                if (split.Length > 7)
                    strShareFile = split[7];
                else
                    strShareFile = null;
                string strSaveHistory;
                if (split.Length > 8)
                    strSaveHistory = split[8];
                else
                    strSaveHistory = null;
                string strCoolid;
                // A literal "NULL" in the coolid column means no coolid; addrBookDataListToString
                // writes that placeholder when saving with setNULL, and this reverses it.
                if (split.Length > 9 && split[9] != "NULL")
                    strCoolid = split[9];
                else
                    strCoolid = null;
                string strOriginalNickname;
                if (split.Length > 10)
                    strOriginalNickname = split[10];
                else
                    strOriginalNickname = null;
                string strEmail;
                if (split.Length > 11)
                    strEmail = split[11];
                else
                    strEmail = null;
                string strCompany;
                if (split.Length > 12)
                    strCompany = split[12];
                else
                    strCompany = null;

                // Remove area code
                strMobileNo = Global.removeAreaCode(strMobileNo);
                
                // Overwrite viewOnline in secure mode
                if (secureMode)
                {
                    // A SortedList indexer returns null for a missing key, which drives the
                    // branches below.
                    AddrBookData existedAddrBookData = (AddrBookData) sl[strMobileNo];

                    if (existedAddrBookData != null)
                        strViewOnline = existedAddrBookData.CanViewOnline.ToString();
                    else if (strMobileNo == Global.mobileNo)
                        strViewOnline = "3";
                    else
                        strViewOnline = "0";
                }

                AddrBookData objAddrBook = inputCheckAddressBook(strGroup, strNickname, strMobileNo, strTelco, 
                    strMobileBrand, strMobileType, strViewOnline, strShareFile, strSaveHistory, strCoolid,
                    strOriginalNickname, strEmail, strCompany);

                // The group key joins the fields with no separator; for group "Friends", nickname
                // "Ann" and number "91234567" it is "FriendsAnn91234567", so the SortedList orders
                // by group, then nickname.
                string key;
                if (keyByGroup)
                    key = strGroup + strNickname + strMobileNo;
                else
                    key = strMobileNo;

                // A duplicate key is skipped silently; an invalid line is reported only when
                // Global.Debug > 1.
                if (!sl.Contains(key)) 
                {
                    if (objAddrBook != null)
                    {
                        sl.Add(key, objAddrBook);
                        // AddrBookGlobal.mobileNoList is updated only for number-keyed lists such
                        // as the main address book, not for the temporary group-keyed list built
                        // by sortByGroup.
                        if (!keyByGroup)
                            AddrBookGlobal.mobileNoList.Add(key);
                    }
                    else
                    {
                        if (Global.Debug > 1)
                            MessageBox.Show("AddrBookDataManager.addItemToSList: invalid line: " + key);
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("addItemToSList: " + exp.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the in-memory address book from the encrypted local file. The shared list is
        /// replaced by an empty one first, so any failure later leaves an empty book rather than
        /// the old entries. The decrypted UTF-8 text has a timestamp on line one, the option string
        /// on line two and one contact per remaining line.
        /// </summary>
        public void loadAddressBookFile()
        {
            try
            {
                AddrBookGlobal.addrBookDataList = new SortedList();

                // Check Address Book Exist
                checkAddressBookExist();

                byte[] decryptedBytes = null;

                // The file is decrypted with Global.encryptionPassword, the same key
                // saveAddressBookFile encrypts with.
                decryptedBytes = LormeVik.Library.Common.DecryptFileBytes(AddrBookGlobal.addrBookFilePath + Global.mobileNo, 
                    Global.encryptionPassword);

                // When decryption returns null, nothing is read and the list stays empty.
                if (decryptedBytes != null)
                {
                    using (StringReader objStr = new StringReader(Encoding.UTF8.GetString(decryptedBytes)))
                    {

                        // Read Timestamp
                        objStr.ReadLine();

                        // Read Option
                        AddrBookGlobal.addrBookOPTION = objStr.ReadLine();

                        // Reading stops with a warning once the list holds
                        // Global.MAX_PHONE_BOOK_ENTRY entries; lines after that point are not
                        // read. Duplicate or invalid lines do not raise the count, so the limit
                        // counts only entries actually added.
                        while (objStr.Peek() >= 0)
                        {
                            // Check Phone List Limitation
                            if (AddrBookGlobal.addrBookDataList.Count >= Global.MAX_PHONE_BOOK_ENTRY)
                            {
                                MessageBox.Show(Global.Text_PhoneBookFull + Global.MAX_PHONE_BOOK_ENTRY,
                                                Global.Text_Error,
                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }

                            // Contact List no Nickname & Mobile No
                            string line = objStr.ReadLine();

                            // Add Item to sorted list
                            addItemToSList(ref AddrBookGlobal.addrBookDataList, line, false, false);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("loadAddressBookFile: " + exp.ToString());
            }
        }

        /// <summary>
        /// Formats one entry in the exact column order that addItemToSList reads, with telco and
        /// brand converted back to codes. With setNULL it writes into objData itself: an empty
        /// original nickname takes the nickname, and an empty coolid, email or company becomes
        /// "NULL". When saveAddressBookFile calls it, the objects come from the temporary list that
        /// sortByGroup builds through new AddrBookData instances, so entries in
        /// AddrBookGlobal.addrBookDataList are not changed. Any exception yields an empty string.
        /// </summary>
        private string addrBookDataListToString(AddrBookData objData, Boolean setNULL)
        {
            string strLine;

            try
            {
                if (setNULL)
                {
                    if (objData.strOrginialNickname == null || objData.strOrginialNickname.Length < 1)
                        objData.strOrginialNickname = objData.Nickname;
                    if (objData.strCoolid == null || objData.strCoolid.Length < 1)
                        objData.strCoolid = "NULL";
                    if (objData.Email == null || objData.Email.Length < 1)
                        objData.Email = "NULL";
                    if (objData.Company == null || objData.Company.Length < 1)
                        objData.Company = "NULL";
                }

                strLine = objData.Group + "," + objData.Nickname + "," + objData.MobileNo + "," +
                                            AddrBookGlobal.getTelcoCode(telcoList, objData.Telco) + "," +
                                            AddrBookGlobal.getMobileBrandCode(mobileBrandList, objData.MobileBrand) + "," +
                                            objData.MobileType + "," + objData.CanViewOnline.ToString() + "," +
                                            objData.CanShareFile.ToString() + "," + objData.SaveHistory.ToString() + "," +
                                            objData.strCoolid + "," + objData.strOrginialNickname + "," + objData.Email
                                            + "," + objData.Company;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("addrBookDataListToString: " + exp.ToString());

                strLine = "";
            }

            return strLine;
        }

        /// <summary>
        /// Builds a copy of AddrBookGlobal.addrBookDataList keyed by group, nickname and number,
        /// for writing the file in group order. Each entry is formatted as a line, the lines are
        /// sorted, and every line is parsed back through addItemToSList, so every entry is
        /// validated again and the telco and brand codes are mapped back to names. Returns null on
        /// any exception.
        /// </summary>
        public SortedList sortByGroup(SortedList noUse)
        {
            try
            {
                ArrayList arrLine = new ArrayList();
                SortedList tmpSL = new SortedList();
                SortedList originalSL = AddrBookGlobal.addrBookDataList;

                for (int i = 0; i < originalSL.Count; i++)
                {   
                    AddrBookData objData = (AddrBookData) originalSL.GetByIndex(i);
                    // setNULL is false here, so the entries of the main list are not rewritten
                    // during the round trip.
                    string line = addrBookDataListToString(objData, false);

                    arrLine.Add(line);
                }

                // The group is the first column, so an ordinal string sort orders the lines by
                // group and then by nickname before they are added.
                arrLine.Sort();

                foreach (string line in arrLine)
                {
                    // At Debug level 3 and above every line is shown, one message box each.
                    if (Global.Debug > 2)
                        MessageBox.Show("sortByGroup: " + line);
                    addItemToSList(ref tmpSL, line, true, false);
                }

                return tmpSL;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("sortByGroup: " + exp.ToString());

                return null;
            }
        }

        /// <summary>
        /// The parameterless form always rebuilds the contact tree after writing.
        /// </summary>
        public void saveAddressBookFile()
        {
            saveAddressBookFile(true);
        }

        /// <summary>
        /// Writes the whole address book to the encrypted local file, replacing its contents. The
        /// two header lines, a timestamp and AddrBookGlobal.addrBookOPTION, must come first because
        /// loadAddressBookFile skips the first line and reads the second as the option. Entries
        /// follow in group order with "NULL" placeholders, then the tree is optionally rebuilt and
        /// boolHasModified is set so updateAddressBookFile will upload the file.
        /// </summary>
        public void saveAddressBookFile(Boolean redrawIMTree)  
        {
            try
            {
                using (StringWriter objSW = new StringWriter())
                {
                    // Write Timestamp
                    objSW.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                    // Write Option
                    objSW.WriteLine(AddrBookGlobal.addrBookOPTION);

                    // Sort By Group
                    SortedList sortedSL = sortByGroup(AddrBookGlobal.addrBookDataList);

                    // If sortByGroup returned null, this throws, the catch below handles it, and
                    // the file is not opened, so the old file is kept.
                    foreach (AddrBookData objData in sortedSL.GetValueList())
                    {
                        string line = addrBookDataListToString(objData, true);
                        objSW.WriteLine(line);
                    }
                
                    // FileMode.Create truncates an existing file; all the text is built before
                    // this point, so a failure while formatting lines leaves the previous file in
                    // place.
                    using (BufferedStream objBS = new BufferedStream(
                        new FileStream(AddrBookGlobal.addrBookFilePath + Global.mobileNo, FileMode.Create)))
                    {
                        byte[] encryptedBytes = LormeVik.Library.Common.Encrypt(Encoding.UTF8.GetBytes(objSW.ToString()),
                            Global.encryptionPassword);
                        
                        objBS.Write(encryptedBytes, 0, encryptedBytes.Length);
                    }

                    // ReDraw Tree
                    if (redrawIMTree)
                    {
                        // The tree view is hidden while initIMTreeView rebuilds it and shown again
                        // afterwards.
                        Global.UsersPanel.tree.treeView1.Visible = false;
                        Global.UsersPanel.initIMTreeView(true, false, false);
                        Global.UsersPanel.tree.treeView1.Visible = true;
                    }
                    
                    // Set only after the write succeeds; updateAddressBookFile reads this flag to
                    // decide whether to upload.
                    AddrBookGlobal.boolHasModified = true;
                }
                
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("saveAddressBookFile: " + exp.ToString());
            }
        }

        /// <summary>
        /// Uploads the address book only when something was saved since the last upload. It writes
        /// the file without redrawing, uploads it under the user's number, waits one second, clears
        /// the flag, redraws the tree once and calls AddrBookGlobal.sync. The flag must be cleared
        /// after saveAddressBookFile, because that call sets it to true again; if the upload
        /// throws, the flag stays set and the next call tries again.
        /// </summary>
        public void updateAddressBookFile()
        {
            try
            {
                if (AddrBookGlobal.boolHasModified)
                {
                    saveAddressBookFile(false);

                    Global.addrBookProtocol.uploadAddressBook(Global.mobileNo);

                    // Sleep 1000ms
                    Thread.Sleep(1000);

                    AddrBookGlobal.boolHasModified = false;
                    Global.UsersPanel.tree.treeView1.Visible = false;
                    Global.UsersPanel.initIMTreeView(true, false, false);
                    Global.UsersPanel.tree.treeView1.Visible = true;

                    AddrBookGlobal.sync();
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("updateAddressBookFile: " + exp.ToString());
            }
        }

        /// <summary>
        /// Imports contacts from a file in the saved-file column format, keyed by number, in secure
        /// mode so view-online rights come from the existing list rather than from the file.
        /// Numbers already present are not overwritten. Reaching the entry limit still counts as
        /// finished; only an exception leaves done false, and the finally block shows the success
        /// or failure message either way.
        /// </summary>
        public void importCSVAddressBookFile(string inputFile)
        {
            Boolean done = false;

            try
            {               
                using (StreamReader objStr = new StreamReader(inputFile))
                {
                    while (objStr.Peek() >= 0)
                    {
                        // Check Phone List Limitation
                        if (AddrBookGlobal.addrBookDataList.Count >= Global.MAX_PHONE_BOOK_ENTRY)
                        {
                            MessageBox.Show(Global.Text_PhoneBookFull + Global.MAX_PHONE_BOOK_ENTRY,
                                            Global.Text_Error,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        // Contact List no Nickname & Mobile No
                        string line = objStr.ReadLine();

                        // Each line needs at least five comma-separated fields in the same order
                        // that addrBookDataListToString and exportAddressBookToCSVFile write.
                        addItemToSList(ref AddrBookGlobal.addrBookDataList, line, false, true);
                    }
                }

                done = true;

            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("importAddressBookFile: " + exp.ToString());
            }
            finally
            {
                if (done)
                    MessageBox.Show(Global.Text_FinishImportAddrBook, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(Global.Text_Fail, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);               
            }
        }

        /// <summary>
        /// Imports loosely formatted text where each line holds up to three useful fields (number,
        /// nickname, group) in any of the orders that addStringArrayToList recognizes. The file
        /// encoding is chosen from detectFileEncoding; an unknown result only shows a warning and
        /// the file is still read with Encoding.Default.
        /// </summary>
        public void importTXTAddressBookFile(string inputFile)
        {
            Boolean done = false;

            try
            {
                Encoding fileCoding = Encoding.Default;
                string typeCoding = LormeVik.Library.Common.detectFileEncoding(inputFile);

                // UTF-16 is mapped to UTF8 here, but StreamReader still follows a byte order mark,
                // so a UTF-16 file that has one is decoded as UTF-16.
                if (typeCoding == "utf16_le" || typeCoding == "utf_8")
                    fileCoding = Encoding.UTF8;
                else if (typeCoding == "ascii")
                    fileCoding = Encoding.Default;
                else
                    MessageBox.Show(Global.Text_UnknownEncoding, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                using (StreamReader objStr = new StreamReader(inputFile, fileCoding))
                {
                    // Reused for every line and never cleared; addStringArrayToList reads only the
                    // first rawSplitCount slots, so values left from a longer earlier line are
                    // ignored.
                    string[] strArrSplit = new string[3];

                    while (objStr.Peek() >= 0)
                    {
                        // Check Phone List Limitation
                        if (AddrBookGlobal.addrBookDataList.Count >= Global.MAX_PHONE_BOOK_ENTRY)
                        {
                            MessageBox.Show(Global.Text_PhoneBookFull + Global.MAX_PHONE_BOOK_ENTRY,
                                            Global.Text_Error,
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        string line = objStr.ReadLine();
                        string[] strRawSplit = line.Split(new char[]{','});

                        int rawSplitCount = 0;

                        // Empty fields are skipped and the first three non-empty ones are kept in
                        // order; for ",91234567,,Ann,Friends,Work" this gives "91234567", "Ann",
                        // "Friends" with a count of 3, and "Work" is dropped.
                        for (int i=0; i<strRawSplit.Length; i++)
                        {
                            if (strRawSplit[i] != null && strRawSplit[i] != String.Empty)
                            {
                                if (rawSplitCount >= 3)
                                    break;
           
                                strArrSplit[rawSplitCount] = strRawSplit[i];

                                rawSplitCount ++;
                            }
                        }

                        // A blank line or one made only of commas gives a count of 0 and is
                        // skipped without stopping the import.
                        if (rawSplitCount >= 1)
                        {
                            addStringArrayToList(strArrSplit, rawSplitCount, string.Empty, string.Empty);
                        }
                    }
                }
                
                done = true;
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("importAddressBookFile: " + exp.ToString());
            }
            finally
            {
                if (done)
                    MessageBox.Show(Global.Text_FinishImportAddrBook, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(Global.Text_Fail, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);               
            }
        }

        /// <summary>
        /// Imports columns A to C of each row of every worksheet, opening the workbook read-only.
        /// On each sheet, rows are read from the top until the first one whose A cell is empty, up
        /// to MAX_PHONE_BOOK_ENTRY rows; sheets are taken in order until indexing past the last one
        /// throws, and the empty catch ends the loop. A missing file returns before the inner try,
        /// so no message is shown at all.
        /// </summary>
        public void importExcelAddressBookFile(string inputFile)
        {
            Boolean done = false;

            try
            {
                Excel.ApplicationClass objApp = null;
                Excel.Workbook workBook = null;
                Excel.Worksheet workSheet = null;
                Excel.Range workRange = null;
    
                if (!File.Exists(inputFile))
                    return;

                try
                {
                    objApp = new Excel.ApplicationClass();
                    workBook = objApp.Workbooks.Open(inputFile, 0, true,5, "", "",
                        true, Excel.XlPlatform.xlWindows, "\t",false, false, 0, true,1, 0);

                    int WorkSheetCount = 1;
                    try
                    {
                        for (;;)
                        {
                            // Take this worksheet
                            workSheet = (Excel.Worksheet)workBook.Worksheets[WorkSheetCount];

                            // Take all items in a row by a loop
                            string[] rowCols = new string[3];

                            for (int rowNumber = 1; rowNumber <= Global.MAX_PHONE_BOOK_ENTRY; rowNumber++)
                            {
                                workRange = workSheet.get_Range("A" + rowNumber.ToString(), "C" + rowNumber.ToString());
                                // Value2 of a multi-cell range is a 1-based two-dimensional array,
                                // here one row by three columns, so GetValue(1, 1) is column A and
                                // Length is 3.
                                System.Array varRange = (System.Array) workRange.Cells.Value2;
                    
                                // break if no more rows
                                if(varRange.GetValue(1, 1) == null)
                                    break;
                    
                                // Check Phone List Limitation
                                if (AddrBookGlobal.addrBookDataList.Count >= Global.MAX_PHONE_BOOK_ENTRY)
                                {
                                    MessageBox.Show(Global.Text_PhoneBookFull + Global.MAX_PHONE_BOOK_ENTRY,
                                                        Global.Text_Error,
                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }

                                int rowCount = 0;

                                // Non-empty cells are packed to the left; with A = "Ann", B empty
                                // and C = "91234567" this gives "Ann", "91234567" with a count of
                                // 2, and addStringArrayToList then finds the number in the second
                                // slot.
                                for(int colNumber = 1; colNumber <= varRange.Length; colNumber++)
                                {
                                    if(varRange.GetValue(1, colNumber) != null)
                                    {
                                        if (rowCount >= 3)
                                            break;
                    
                                        // Filter rows and cols out
                                        rowCols[rowCount] = varRange.GetValue(1, colNumber).ToString();
                                        rowCount ++;
                                    }
                                }

                                if (rowCount < 1)
                                    break;

                                addStringArrayToList(rowCols, rowCount, string.Empty, string.Empty);
                            }

                            // The sheet index keeps increasing until Worksheets throws for an
                            // index past the last sheet, which the empty catch treats as the
                            // normal end.
                            WorkSheetCount++;
                        }
                    }
                    catch{}

                    // The workbook is closed and Excel quit before the COM references are
                    // released; done is set before the releases, so the import counts as finished
                    // even if releasing throws.
                    workBook.Close(null, null, null);

                    objApp.Workbooks.Close();
                    objApp.Quit();
                    done = true;

                    Marshal.ReleaseComObject(workRange);                   
                    Marshal.ReleaseComObject(workSheet);
                    Marshal.ReleaseComObject(workBook);
                    Marshal.ReleaseComObject(objApp);

                }
                catch(Exception exp)
                {
                    if(Global.Debug > 1)
                        MessageBox.Show("importExcelAddressBookFile : " + exp.ToString());
                }
                finally
                {
                    // Runs whether or not the import succeeded; the references are dropped and
                    // GC.Collect is called before the success or failure message appears.
                    workSheet = null;
                    workBook = null;
                    objApp = null;
                    GC.Collect();

                    if (done)
                        MessageBox.Show(Global.Text_FinishImportAddrBook, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(Global.Text_Fail, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("importExcelAddressBookFile : " + exp.ToString());
            }
        }

        /// <summary>
        /// Imports the default Outlook contacts folder through MAPI, one item at a time by 1-based
        /// index. For each contact it takes the first non-null phone among mobile, home, home 2,
        /// business, business 2, company main, other, assistant and callback; the first non-null
        /// name among full name, nickname, company, assistant and manager; and the categories
        /// string as the group. Any exception while reading an item ends the loop and reports
        /// failure, but contacts already added stay in the list.
        /// </summary>
        public void importMicrosoftOutlookAddressBookFile()
        {
            Boolean done = false;

            try
            {
                string[] phoneNickname = new string[3];

                Outlook.Application objApp = new Outlook.ApplicationClass();
                Outlook.NameSpaceClass objMapiNameSpace = (Outlook.NameSpaceClass)objApp.GetNamespace("mapi");

                objMapiNameSpace.Logon("", "", false, true);

                Outlook.MAPIFolder objFolder = objMapiNameSpace.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
                Outlook.Items objItems = objFolder.Items;
                Outlook.ContactItem objConItem;

                try
                {
                    for (int i = 1; i <= objItems.Count; i++)
                    {
                        objConItem = (Outlook.ContactItem)objItems.Item(i);

                        // The three slots are reset for every contact so values from the previous
                        // one never carry over.
                        int validItem;
                        for (validItem = 0; validItem < 3; validItem++)
                            phoneNickname[validItem] = string.Empty;

                        validItem = 0;

                        if (objConItem.MobileTelephoneNumber == null)
                        {
                            if (objConItem.HomeTelephoneNumber == null)
                            {
                                if (objConItem.Home2TelephoneNumber == null)
                                {
                                    if (objConItem.BusinessTelephoneNumber == null)
                                    {
                                        if (objConItem.Business2TelephoneNumber == null)
                                        {
                                            if (objConItem.CompanyMainTelephoneNumber == null)
                                            {
                                                if (objConItem.OtherTelephoneNumber == null)
                                                {
                                                    if (objConItem.AssistantTelephoneNumber == null)
                                                    {
                                                        if (objConItem.CallbackTelephoneNumber == null)
                                                            phoneNickname[0] = string.Empty;
                                                        else
                                                            phoneNickname[0] = objConItem.CallbackTelephoneNumber;
                                                    }
                                                    else
                                                    {
                                                        phoneNickname[0] = objConItem.AssistantTelephoneNumber;
                                                    }
                                                }
                                                else
                                                {
                                                    phoneNickname[0] = objConItem.OtherTelephoneNumber;        
                                                }
                                            }
                                            else
                                            {
                                                phoneNickname[0] = objConItem.CompanyMainTelephoneNumber;
                                            }
                                        }
                                        else
                                        {
                                            phoneNickname[0] = objConItem.Business2TelephoneNumber;
                                        }
                                    }
                                    else
                                    {
                                        phoneNickname[0] = objConItem.BusinessTelephoneNumber;
                                    }
                                }
                                else
                                {
                                    phoneNickname[0] = objConItem.Home2TelephoneNumber;
                                }
                            }
                            else
                            {
                                phoneNickname[0] = objConItem.HomeTelephoneNumber;
                            }
                        }
                        else
                        {
                            phoneNickname[0] = objConItem.MobileTelephoneNumber;
                        }

                        if (objConItem.FullName == null)
                        {
                            if (objConItem.NickName == null)
                            {
                                if (objConItem.CompanyName == null) 
                                {
                                    if (objConItem.AssistantName == null)
                                    {
                                        if (objConItem.ManagerName == null)
                                        {
                                            phoneNickname[1] = string.Empty;
                                        }
                                        else
                                        {
                                            phoneNickname[1] = objConItem.ManagerName;
                                        }
                                    }
                                    else
                                    {
                                        phoneNickname[1] = objConItem.AssistantName;
                                    }
                                }
                                else
                                {
                                    phoneNickname[1] = objConItem.CompanyName;
                                }
                            }
                            else
                            {
                                phoneNickname[1] = objConItem.NickName;
                            }
                        }
                        else
                        {
                            phoneNickname[1] = objConItem.FullName;
                        }

                        // Take the group name
                        if(objConItem.Categories == null)
                            phoneNickname[2] = string.Empty;
                        else
                            phoneNickname[2] = objConItem.Categories;

                        // filter
                        if (phoneNickname[0] != string.Empty)
                        {
                            if (phoneNickname[1] == string.Empty && phoneNickname[2] == string.Empty)
                            {
                                validItem = 1;
                            }
                            else if (phoneNickname[1] != string.Empty && phoneNickname[2] == string.Empty)
                            {
                                validItem = 2;
                            }
                            else if (phoneNickname[1] == string.Empty && phoneNickname[2] != string.Empty)
                            {
                                phoneNickname[1] = phoneNickname[0];
                                validItem = 3;
                            }
                            else if (phoneNickname[1] != string.Empty && phoneNickname[2] != string.Empty)
                            {
                                validItem = 3;
                            }
                        }
                        else
                        {
                            validItem = 0;
                        }

                        // Email and company go in as separate arguments, with null turned into an
                        // empty string, because the three-slot array carries only number, name and
                        // group.
                        if (validItem >= 1)
                        {
                            string csvCompany = objConItem.CompanyName;
                            if (objConItem.CompanyName == null)
                                csvCompany = string.Empty;

                            string csvEmail = objConItem.Email1Address;
                            if (objConItem.Email1Address == null)
                                csvEmail = string.Empty;

                            addStringArrayToList(phoneNickname, validItem, csvEmail, csvCompany);
                        }
                    }

                    done = true;
                }
                catch (Exception exp)
                {
                    if (Global.Debug > 1)
                        MessageBox.Show("importOutlookExpressAddressBookFile 1 : " + exp.ToString());
                }
                finally
                {
                    // Logoff runs in finally so the MAPI session is closed even when reading a
                    // contact fails.
                    objMapiNameSpace.Logoff();

                    objApp = null;
                    objMapiNameSpace = null;
                    objItems = null;
                    objConItem = null;

                    if (done)
                        MessageBox.Show(Global.Text_FinishImportAddrBook, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else
                        MessageBox.Show(Global.Text_Fail, Global.Text_CoOL, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("importOutlookExpressAddressBookFile: " + exp.ToString());
            }
        }

        /// <summary>
        /// Works out which of up to three fields is the mobile number with Global.IsIntegerNumber,
        /// trying slot 0, then 1, then 2, and adds the result to the main list keyed by number.
        /// With one field it must be the number, which also becomes the nickname. With two, the
        /// non-number is the nickname. With three, a number in slot 0 or 1 leaves the nickname and
        /// group in the other two slots in order, while a number in slot 2 means nickname then
        /// group. When no slot qualifies, or the count is below 1, the entry is dropped.
        /// </summary>
        private void addStringArrayToList(string[] arrSplit, int countItems, string email, string company)
        {
            try
            {
                string strNickname, strMobileNo, strGroup;

                if (countItems == 1)
                {
                        if (Global.IsIntegerNumber(arrSplit[0]))
                        {
                            strMobileNo = arrSplit[0];
                            strNickname = strMobileNo;
                            strGroup = Global.Text_NotGrouped;
                        }
                        else
                            return;
                }
                else if (countItems == 2)
                {
                    if (Global.IsIntegerNumber(arrSplit[0]))
                    {
                        strMobileNo = arrSplit[0];
                        strNickname = arrSplit[1];
                        strGroup = Global.Text_NotGrouped;
                    }
                    else if (Global.IsIntegerNumber(arrSplit[1]))
                    {
                        strNickname = arrSplit[0];
                        strMobileNo = arrSplit[1];
                        strGroup = Global.Text_NotGrouped;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (countItems >= 3)
                {
                    if (Global.IsIntegerNumber(arrSplit[0]))
                    {
                        strMobileNo = arrSplit[0];
                        strNickname = arrSplit[1];
                        strGroup = arrSplit[2];
                    }
                    else if (Global.IsIntegerNumber(arrSplit[1]))
                    {
                        strNickname = arrSplit[0];
                        strMobileNo = arrSplit[1];
                        strGroup = arrSplit[2];
                    }
                    else if (Global.IsIntegerNumber(arrSplit[2]))
                    {
                        strNickname = arrSplit[0];
                        strGroup = arrSplit[1];
                        strMobileNo = arrSplit[2];
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }

                string strTelco = null;
                string strMobileBrand = null;
                string strMobileType = null;
                string strViewOnline = null;
                string strShareFile = null;
                string strSaveHistory = null;
                string strCoolid = null;
                string strOriginalNickname = null;
                string strEmail = email;
                string strCompany = company;

                // The area code is removed only after IsIntegerNumber has checked the raw value.
                strMobileNo = Global.removeAreaCode(strMobileNo);

                AddrBookData objAddrBook = inputCheckAddressBook(strGroup, strNickname, strMobileNo, strTelco, 
                    strMobileBrand, strMobileType, strViewOnline, strShareFile, strSaveHistory, strCoolid,
                    strOriginalNickname, strEmail, strCompany);

                // An existing entry with the same number is kept and the new one is discarded.
                if (objAddrBook != null && !AddrBookGlobal.addrBookDataList.Contains(strMobileNo))
                    AddrBookGlobal.addrBookDataList.Add(strMobileNo, objAddrBook);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("addStringArrayToList: " + exp.ToString());
            }
        }

        /// <summary>
        /// Writes every entry in key order as UTF-16 text, replacing any existing file, in the
        /// saved-file column format with telco and brand as codes. setNULL is false, so empty
        /// fields stay empty instead of "NULL", and the file can be read back by
        /// importCSVAddressBookFile.
        /// </summary>
        public void exportAddressBookToCSVFile(string outputFilePath)
        {
            try
            {
                IList objDataList = AddrBookGlobal.addrBookDataList.GetValueList();

                using (StreamWriter objSW = new StreamWriter(outputFilePath, false, System.Text.Encoding.Unicode))
                {
                    foreach (AddrBookData objData in objDataList) 
                    {
                        objSW.WriteLine(addrBookDataListToString(objData, false));
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("exportAddressBookToCSVFile: " + exp.ToString());
            }

        }

        /// <summary>
        /// Writes number, nickname, group, telco, brand and type, using names rather than codes,
        /// followed by email and company only when they are not empty. When only company is present
        /// it lands in the seventh column, where email would otherwise be. importTXTAddressBookFile
        /// reads only the first three non-empty fields, so the extra columns are ignored on
        /// re-import.
        /// </summary>
        public void exportAddressBookToTXTFile(string outputFilePath)
        {
            try
            {
                IList objDataList = AddrBookGlobal.addrBookDataList.GetValueList();

                using (StreamWriter objSW = new StreamWriter(outputFilePath, false, System.Text.Encoding.Unicode))
                {
                    foreach (AddrBookData objData in objDataList) 
                    {
                        if (objData.Email != string.Empty && objData.Company != string.Empty)
                            objSW.WriteLine(objData.MobileNo + "," + objData.Nickname + "," + objData.Group
                                            + "," + objData.Telco + "," + 
                                            objData.MobileBrand + "," + objData.MobileType +
                                            "," + objData.Email + "," + objData.Company);
                        else if (objData.Email != string.Empty && objData.Company == string.Empty)
                            objSW.WriteLine(objData.MobileNo + "," + objData.Nickname + "," + objData.Group
                                + "," + objData.Telco + "," + 
                                objData.MobileBrand + "," + objData.MobileType + "," + objData.Email);
                        else if (objData.Email == string.Empty && objData.Company != string.Empty)
                            objSW.WriteLine(objData.MobileNo + "," + objData.Nickname + "," + objData.Group
                                + "," + objData.Telco + "," + 
                                objData.MobileBrand + "," + objData.MobileType + "," + objData.Company);
                        else
                            objSW.WriteLine(objData.MobileNo + "," + objData.Nickname + "," + objData.Group
                                + "," + objData.Telco + "," + 
                                objData.MobileBrand + "," + objData.MobileType);
                    }
                }
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("exportAddressBookToTXTFile: " + exp.ToString());
            }

        }

        /// <summary>
        /// Creates a new Excel workbook with one row per entry in key order and columns A to H
        /// holding number, nickname, group, telco, brand, type, email and company, then saves the
        /// active sheet to the given path, closes the workbook, quits Excel and releases the COM
        /// objects. importExcelAddressBookFile reads back only columns A to C.
        /// </summary>
        public void exportAddressBookToExcelFile(string outputFilePath)
        {
            Excel.ApplicationClass objApp = null;
            Excel.Worksheet workSheet = null;

            try
            {
                objApp = new Excel.ApplicationClass();
                objApp.Application.Workbooks.Add(true);
                int line = 0;

                IList objDataList = AddrBookGlobal.addrBookDataList.GetValueList();
              
                foreach (AddrBookData objData in objDataList) 
                {
                    line++;
                    objApp.Cells[line, 1] = objData.MobileNo;
                    objApp.Cells[line, 2] = objData.Nickname;
                    objApp.Cells[line, 3] = objData.Group;
                    objApp.Cells[line, 4] = objData.Telco;
                    objApp.Cells[line, 5] = objData.MobileBrand;
                    objApp.Cells[line, 6] = objData.MobileType;
                    objApp.Cells[line, 7] = objData.Email;
                    objApp.Cells[line, 8] = objData.Company;
                }

                workSheet = (Excel.Worksheet) objApp.ActiveSheet;

                // Missing.Value stands in for each optional SaveAs parameter so Excel uses its own
                // default for it.
                workSheet.SaveAs(outputFilePath, Missing.Value, Missing.Value, 
                                    Missing.Value, Missing.Value, Missing.Value, Missing.Value, 
                                    Missing.Value, Missing.Value, Missing.Value);
                // Close 
                objApp.Application.Workbooks.Close();

                // Quit
                objApp.Quit();

                // Release Excel instance
                Marshal.ReleaseComObject(workSheet);
                Marshal.ReleaseComObject(objApp);
            }
            catch (Exception exp)
            {
                if (Global.Debug > 0)
                    MessageBox.Show("exportAddressaBookToExcelFile: " + exp.ToString());
            }
            finally
            {
                // The references are cleared and GC.Collect runs even after an exception, though
                // Quit and the COM releases are skipped in that case.
                workSheet = null;
                objApp = null;
                GC.Collect();
            }
        }
    }

}
