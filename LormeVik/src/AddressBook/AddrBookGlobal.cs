/*
 * Holds process-wide address book state and the helpers that check and look up its field values.
 * Most string validators are null or empty-safe, parse numbers with int.Parse and turn any
 * exception into false or "", so callers never see a throw from them. The brand and telco helpers
 * fill caller-supplied SortedLists keyed by display name with string codes as values, and the get*
 * methods convert in both directions over those same lists. The last-used import and export
 * folders start at the startup directory and are loaded and saved through the INI file. After any
 * change to addrBookDataList, sync must run so that mobileNoList matches it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LormeVik.AddressBook.Data;
using System.Text.RegularExpressions;

namespace LormeVik.AddressBook
{
    /// <summary>
    /// All members are static, so every caller shares one copy of the lists, paths and flags below.
    /// </summary>
    public class AddrBookGlobal
    {
        #region define Const
        public const int FormMinWidth = 662;
        public const int FormMinHeight = 417;
        #endregion

        #region define public variable or instance

        /// <summary>
        /// Shared instance used by checkMobileTypeFileExist, while readMobileBrandList creates its
        /// own local instance for its download.
        /// </summary>
        public static CooLProtocol1 objCoolProtocol1 = new CooLProtocol1();
        
        /// <summary>
        /// readSettingINIFile replaces the two folders below only with stored paths that still
        /// exist, so each always names a folder that existed when it was set.
        /// </summary>
        public static string settingINIPath = Global.File_SettingINI;       
        public static string addrBookExportLastOpenDir = Application.StartupPath;
        public static string addrBookImportLastOpenDir = Application.StartupPath;
        
        public static string defaultMobileTypeFilePath = Application.StartupPath + "\\user\\MobileTypeOri.txt";       
        /// <summary>
        /// Read by readMobileTypeFile and checkMobileTypeFileExist, and the default target for
        /// readMobileBrandList callers.
        /// </summary>
        public static string mobileTypeFilePath = Global.File_MobileType;

        /// <summary>
        /// Keyed by mobile number string, and displayToolTips casts each value to AddrBookData; the
        /// keys are kept sorted by the list's comparer.
        /// </summary>
        public static SortedList addrBookDataList = new SortedList();
        /// <summary>
        /// Copy of addrBookDataList's keys in the same order, rebuilt only by sync.
        /// </summary>
        public static ArrayList mobileNoList = new ArrayList();

        /// <summary>
        /// Both folder paths end in a backslash, so a file name can be appended directly.
        /// </summary>
        public static string serverAddrBookDir = Application.StartupPath + "\\temp\\";
        public static string addrBookFilePath = Application.StartupPath + "\\user\\";
        public static string addrBookOPTION;
        public static string addrBookTime;

        public static bool boolHasModified = false;

        #endregion

        /// <summary>
        /// Accepts a group name only if it is non-empty, has at most 20 characters, and contains no
        /// comma or '('. For example, "Friends" passes, "Work,Home" fails, and a 21-character name
        /// fails.
        /// </summary>
        public static bool verifyGroupInput(string group)
        {
            try
            {
                bool bIsValid = true;

                // This early return also ensures that group.Length below is never read on null.
                if ((group == null) || (group == String.Empty))       //check null input
                {    
                    return false;
                }

                // Each later check is skipped once bIsValid is false, so the first failure decides
                // the result.
                if ((bIsValid == true) && (group.Length > 20))       //check input length <= 20
                {
                    bIsValid = false;
                }

                // The group is rejected when it holds a comma or an opening parenthesis.
                if ((bIsValid == true) &&                           //check input have delimiter "," & "("
                    (inputContainDelimiter(group, ",") ||
                    inputContainDelimiter(group, "(")))
                {
                    bIsValid = false;
                }

                return bIsValid;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns true when delim occurs anywhere in input. A null input throws inside the try and
        /// comes back as false, so null counts as containing no delimiter.
        /// </summary>
        public static bool inputContainDelimiter(string input, string delim)
        {
            try
            {
                bool retVal = true;

                if (input.IndexOf(delim) == -1)
                {
                    retVal = false;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Normalises a field instead of rejecting it: null or the exact text "NULL" after trimming
        /// gives "", and otherwise the text is trimmed, cut to maxLen, then cut before the first
        /// delimiter. For example, ("  Alice,Bob  ", 20, ",") trims to "Alice,Bob", stays at 9
        /// characters, and returns "Alice".
        /// </summary>
        public static string verifyString(string str, int maxLen, string delimiter)
        {           
        	try
        	{
        		if (str == null)
        		{
        			return "";
        		}
        		
        		str = str.Trim();
        		if (str == "NULL")
        		{
        			return "";
        		}
        		
        		// Truncation runs before the delimiter search, so a delimiter past maxLen is never
        		// seen. A negative maxLen makes Substring throw, which returns "".
        		if (str.Length > maxLen)
        		{
        			str = str.Substring(0,maxLen);
        		}
        		
        		int index = str.IndexOf(delimiter);
        		if (index >= 0)
        		{
        			str = str.Substring(0,index);
        		}
        		
        		return str;
        	}
        	catch (Exception ex)
        	{
        		// A popup appears only when Global.Debug is above zero; otherwise the error is
        		// silent.
        		if (Global.Debug>0){MessageBox.Show("verifyString: " + ex.ToString());}
        		return "";
        	}
        }

        /// <summary>
        /// An empty string returns true because the loop never runs, while null throws and returns
        /// false. Char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
        /// </summary>
        public static bool inputIsDigit(string input)
        {
            try
            {
                bool retVal = true;

                for (int i = 0; i < input.Length; i++)
                {
                    if (!Char.IsDigit(input[i]))
                    {
                        retVal = false;
                        break;
                    }
                }
                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Has no try block, so a key that is not a string makes the cast throw to the caller. The
        /// loop walks keys by index, so mobileNoList comes out in the sorted key order.
        /// </summary>
        public static void sync()
        {
            
            mobileNoList.Clear();
            for (int i = 0; i < addrBookDataList.Count; i++)
            {
                string mobileNo = (string)addrBookDataList.GetKey(i);
                mobileNoList.Add(mobileNo);         
            }
        }
        
        /// <summary>
        /// The accepted set is exactly the seven codes readTelcoList assigns: 1 and 101 to 106.
        /// </summary>
        public static bool matchTelcoCode(int telcoCode)
        {
            try
            {
                bool retVal = true;

                switch (telcoCode)
                {
                    case 1:
                    case 101:
                    case 102:
                    case 103:
                    case 104:
                    case 105:
                    case 106:
                        retVal = true;
                        break;
                    default:
                        retVal = false;
                        break;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Non-numeric or out-of-range text makes int.Parse throw, which is caught and gives false.
        /// For example, "103" passes, while "107" and "abc" fail.
        /// </summary>
        public static bool verifyTelcoInput(string telco)
        {
            try
            {
                bool retVal = true;
                
                if ((telco == null) || (telco == String.Empty))
                {
                    return false;
                }
                
                int telcoInt = int.Parse(telco);
                if (!matchTelcoCode(telcoInt))
                {
                    retVal = false;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Accepts 1 through 65535 inclusive, so 0 and negatives fail.
        /// </summary>
        public static bool matchMobileBrand(int brandcode)
        {
            try
            {
                bool retVal = true;

                if ((brandcode >= 1) && (brandcode <= 65535))
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }

                return retVal;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same parse-then-range pattern as verifyTelcoInput, delegating the range to
        /// matchMobileBrand.
        /// </summary>
        public static bool verifyMobileBrandInput(string mobileBrand)
        {
            try
            {
                bool retVal = true;

                if ((mobileBrand == null) || (mobileBrand == String.Empty))
                {
                    return false;
                }

                int brandInt = int.Parse(mobileBrand);
                if (!matchMobileBrand(brandInt))
                {
                    retVal = false;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same length rule as verifyGroupInput, but only a comma is rejected, so parentheses are
        /// allowed here.
        /// </summary>
        public static bool verifyMobileTypeInput(string mobileType)
        {
            try
            {
                bool retVal = true;

                if ((mobileType == null) || (mobileType == String.Empty))
                {
                    return false;
                }

                if ((retVal == true) && (mobileType.Length > 20))
                {
                    retVal = false;
                }

                //check input have delimiter ","
                if ((retVal == true) && inputContainDelimiter(mobileType, ","))
                {
                    retVal = false;
                }

                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Accepts 0 through 255 inclusive, the range of one byte, so "256" and "-1" fail.
        /// </summary>
        public static bool verifyViewOnlineInput(string canViewOnline)   
        {
            try
            {
                bool retVal = true;

                if ((canViewOnline == null) || (canViewOnline == String.Empty))
                {
                    return false;
                }

                int viewInt = int.Parse(canViewOnline);
                if (viewInt >= 0 && viewInt <= 255)   
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
                
                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Only values that parse to 0 or 1 pass, so "01" is accepted because it parses to 1.
        /// </summary>
        public static bool verifyShareFileInput(string canShareFile)
        {
            try
            {
                bool retVal = true;

                if ((canShareFile == null) || (canShareFile == String.Empty))
                {
                    return false;
                }

                int shareInt = int.Parse(canShareFile);
                if (shareInt == 0 || shareInt == 1)   
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
                
                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same 0-or-1 rule as verifyShareFileInput.
        /// </summary>
        public static bool verifySaveHistoryInput(string saveHistory)
        {
            try
            {
                bool retVal = true;

                if ((saveHistory == null) || (saveHistory == String.Empty))
                {
                    return false;
                }

                int saveInt = int.Parse(saveHistory);
                if (saveInt == 0 || saveInt == 1)      
                {
                    retVal = true;
                }
                else
                {
                    retVal = false;
                }
                
                return retVal;
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
                return false;
            }
        }

        public static string verifyEmailInput(string email)
        {
            try
            {
                if (email == null)
                {
                    return "";
                }
                if (email.Length < 1)
                {
                    return "";
                }
                if (email.Length > 50)
                {
                    return "";
                }
                
                // Letters match in either case. The last label must be two or three letters.
                Regex emailData = new Regex(@"^[_a-z0-9-]+(.[_a-z0-9-]+)*@[a-z0-9-]+(.[a-z0-9-]+)*(.[a-z]{2,3})$", RegexOptions.IgnoreCase);
                if (emailData.IsMatch(email))
                {
                    return email;
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                if (Global.Debug>0){MessageBox.Show("verifyEmailInput: " + ex.ToString());}
                return "";
            }
        }

        /// <summary>
        /// Fills mobileBrandList with brand name (column 0) mapped to brand code (column 2),
        /// skipping the header line. If the file is missing, one download is tried; if it is still
        /// missing, a message is shown and the list is left unchanged.
        /// </summary>
        public static void readMobileBrandList(SortedList mobileBrandList, string mobileTypeFilePath)
        {
            try
            {
                //  Read mobile type file 
                //  File_MobileType
                //  BrandName,ModelName,BrandCode

                if (!File.Exists(mobileTypeFilePath))
                {
                    CooLProtocol1 objCoolProtocol1 = new CooLProtocol1();
                    objCoolProtocol1.downloadMobileType();

                    if (!File.Exists(mobileTypeFilePath))
                    {
                        MessageBox.Show(Global.Text_CannotDownloadMobile, Global.Text_CoOL,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }                
                }

                string inString = string.Empty;
                using (StreamReader sr = new StreamReader(mobileTypeFilePath, Encoding.UTF8))
                {
                    // Discards the header line before the data rows.
                    sr.ReadLine();
	                while (sr.Peek() >= 0)
	                {
                        inString = sr.ReadLine();
                        
                        // A row with fewer than three fields makes tokenArr[2] throw, which ends
                        // the whole read but keeps the brands already added.
                        String [] tokenArr = inString.Split(new char[]{','});
	                    
	                    // Many model rows share one brand, and SortedList.Add throws on a
	                    // duplicate key, so only a brand's first row is stored.
	                    if (!mobileBrandList.Contains(tokenArr[0]))
	                    {   
	                    	mobileBrandList.Add(tokenArr[0], tokenArr[2]);
	                    }     
                   	}  
                }	
            }
            catch (Exception ex)
            {
                if (Global.Debug>0){MessageBox.Show("readMobileBrandList: " + ex.ToString());}
            }
            
        }
        
        /// <summary>
        /// Reverse lookup by value with a linear IndexOfValue, using string equality, so "5" does
        /// not match "05". "-1" maps to "-". An unknown code gives index -1, GetKey throws, and the
        /// result is also "-".
        /// </summary>
        public static string getMobileBrandName(SortedList mobileBrandList, string mobileBrandCode)
        {
        	try
        	{
        		string mobileBrandName = "-";
        		
        		if (mobileBrandCode != "-1")
        		{
				    int index = mobileBrandList.IndexOfValue(mobileBrandCode);
				    mobileBrandName = mobileBrandList.GetKey(index).ToString();
        		}
        		
        		
        		return mobileBrandName;
        	}
        	catch (Exception ex)
        	{
        		Library.Common.log(ex.ToString());
        		return "-";
        	}
        }

        /// <summary>
        /// A missing name makes the indexer return null, so ToString throws and "-1" comes back. A
        /// null name gives "-1" the same way.
        /// </summary>
        public static string getMobileBrandCode(SortedList mobileBrandList, string mobileBrandName)
        {
        	try
        	{
        		return mobileBrandList[mobileBrandName].ToString();
        	}
        	catch (Exception ex)
        	{
        		Library.Common.log(ex.ToString());
        		return "-1";
        	}
        }
        
        /// <summary>
        /// Maps each telco display name to its code as a string. If the list already holds these
        /// names, the first Add throws and the rest are skipped, with the error only logged.
        /// </summary>
        public static void readTelcoList(SortedList telcoList)
        {
        	try
        	{
        		telcoList.Add(Global.Telco_ChinaMobileCQ, "1");
				telcoList.Add(Global.Telco_CSL, "101");
				telcoList.Add(Global.Telco_Smartone, "102");
				telcoList.Add(Global.Telco_3, "103");
				telcoList.Add(Global.Telco_Sunday, "104");
				telcoList.Add(Global.Telco_NWT, "105");
				telcoList.Add(Global.Telco_Peoples, "106");
        	}
        	catch (Exception ex)
        	{
        		Library.Common.log(ex.ToString());
        	}
        }
        
        /// <summary>
        /// Unlike getMobileBrandName, "-1" is returned as "-1" here, while an unknown code still
        /// gives "-" through the caught GetKey(-1) exception.
        /// </summary>
        public static string getTelcoName(SortedList telcoList, string telcoCode)
        {
        	try
        	{
        		string telcoName = "-1";
        		
        		if (telcoCode != "-1")
        		{
				    int index = telcoList.IndexOfValue(telcoCode);
				    telcoName = telcoList.GetKey(index).ToString();
        		}
        		
        		return telcoName; 
        	}
        	catch (Exception ex)
        	{
        		Library.Common.log(ex.ToString());
        		return "-";
        	}
        }
        
        /// <summary>
        /// Same null-to-"-1" path as getMobileBrandCode.
        /// </summary>
        public static string getTelcoCode(SortedList telcoList, string telcoName)
        {
        	try
        	{
        		return telcoList[telcoName].ToString();
        	}
        	catch (Exception ex)
        	{
        		Library.Common.log(ex.ToString());
        		return "-1";
        	}
        }

        /// <summary>
        /// Downloads only when the file is absent and does not check that the download produced it.
        /// </summary>
        public static void checkMobileTypeFileExist()
        {
	        try
            {
                if (!File.Exists(mobileTypeFilePath))
                {
                    objCoolProtocol1.downloadMobileType();
                }
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
            }
        }

        /// <summary>
        /// Appends every line after the header as raw text, without splitting. It does not download
        /// a missing file; the open fails and is only logged, so callers may run
        /// checkMobileTypeFileExist first. Lines read before an error stay in the list.
        /// </summary>
        public static void readMobileTypeFile(ArrayList objMobileTypeList)
        {
        	string inString = string.Empty;
        	try
        	{
	            using (StreamReader sr = new StreamReader(mobileTypeFilePath))
	            {
	                sr.ReadLine();
	                while (sr.Peek() >= 0)
	                {
	                    objMobileTypeList.Add(sr.ReadLine());
	                }
	            }
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
            }
        }

        /// <summary>
        /// Reads both folders from the "LastOpenDir" section and adopts each one only if that
        /// directory exists. An exception on the import path also skips the export check.
        /// </summary>
        public static void readSettingINIFile()
        {
            try
            {
                INI.INIFile objIniFile = new LormeVik.INI.INIFile(settingINIPath);

                String tempAddrBookImportLastOpenDir = objIniFile.IniReadValue("LastOpenDir", "AddrBookImportLastOpenDir");
                String tempAddrBookExportLastOpenDir = objIniFile.IniReadValue("LastOpenDir", "AddrBookExportLastOpenDir");

                DirectoryInfo objDirInfo = new DirectoryInfo(tempAddrBookImportLastOpenDir);
                if (objDirInfo.Exists)
                {
                    addrBookImportLastOpenDir = tempAddrBookImportLastOpenDir;
                }

                objDirInfo = new DirectoryInfo(tempAddrBookExportLastOpenDir);
                if (objDirInfo.Exists)
                {
                    addrBookExportLastOpenDir = tempAddrBookExportLastOpenDir;
                }
                
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
            }
        }

        /// <summary>
        /// Counterpart of readSettingINIFile: writes the current folders back under the same
        /// section and keys.
        /// </summary>
        public static void writeSettingINIFile()
        {
            try
            {
                INI.INIFile objIniFile = new INI.INIFile(settingINIPath);
                
                objIniFile.IniWriteValue("LastOpenDir", "AddrBookImportLastOpenDir", addrBookImportLastOpenDir);
                objIniFile.IniWriteValue("LastOpenDir", "AddrBookExportLastOpenDir", addrBookExportLastOpenDir);    
            }
            catch (Exception ex)
            {
                Library.Common.log(ex.ToString());
            }
        }

        public static string displayToolTips(string mobileNo)
        {
            string displayString = mobileNo;
            try
            {
                // An unknown number yields null here, so reading Nickname throws and the method
                // returns the mobile number itself, as set above.
                AddrBookData objAddrBookData = (AddrBookData)addrBookDataList[mobileNo];

                displayString = objAddrBookData.Nickname;
                if (objAddrBookData.Email != String.Empty)
                {
                    displayString = displayString + "\n" + Global.Text_Email + " : " + objAddrBookData.Email;
                }
                if (objAddrBookData.Company != String.Empty)
                {
                    displayString = displayString + "\n" + Global.Text_Office + " : " + objAddrBookData.Company;
                }
            }
            catch
            {
            }
            return displayString;
        }

    }
}
