using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace LormeVik.Library
{
	/// <summary>
	/// Shared helpers: encryption of the user's data files, the upgrade information,
	/// starting other programs, logging and small formatting jobs.
	/// </summary>
	public class Common
	{
		/// <summary>
		/// Length of the random salt that starts every encrypted block.
		/// </summary>
		private const int saltLength = 8;

		/// <summary>
		/// Encrypts data with Rijndael; the key and IV come from the password and a random salt,
		/// which is written in front of the result.
		/// </summary>
		public static byte[] Encrypt(byte[] data, string password)
		{
			byte[] salt = new byte[saltLength];
			new RNGCryptoServiceProvider().GetBytes(salt);
			RijndaelManaged rijndael = createRijndael(password, salt);
			using(MemoryStream ms = new MemoryStream())
			{
				ms.Write(salt, 0, salt.Length);
				using(CryptoStream cs = new CryptoStream(ms, rijndael.CreateEncryptor(), CryptoStreamMode.Write))
				{
					cs.Write(data, 0, data.Length);
					cs.FlushFinalBlock();
					return ms.ToArray();
				}
			}
		}

		/// <summary>
		/// Reverses Encrypt(byte[], string).
		/// </summary>
		private static byte[] Decrypt(byte[] data, string password)
		{
			byte[] salt = new byte[saltLength];
			Array.Copy(data, 0, salt, 0, saltLength);
			RijndaelManaged rijndael = createRijndael(password, salt);
			using(MemoryStream ms = new MemoryStream())
			{
				using(CryptoStream cs = new CryptoStream(ms, rijndael.CreateDecryptor(), CryptoStreamMode.Write))
				{
					cs.Write(data, saltLength, data.Length - saltLength);
					cs.FlushFinalBlock();
					return ms.ToArray();
				}
			}
		}

		private static RijndaelManaged createRijndael(string password, byte[] salt)
		{
			Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes(password, salt, 1000);
			RijndaelManaged rijndael = new RijndaelManaged();
			rijndael.Key = keyBytes.GetBytes(32);
			rijndael.IV = keyBytes.GetBytes(16);
			return rijndael;
		}

		/// <summary>
		/// Encrypts a text into a base64 string (one line of the auto-login file).
		/// </summary>
		public static string Encrypt(string text, string password)
		{
			return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text), password));
		}

		/// <summary>
		/// Reverses Encrypt(string, string); "" when the text cannot be decrypted.
		/// </summary>
		public static string Decrypt(string text, string password)
		{
			try
			{
				return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(text), password));
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("Decrypt: " + exp.ToString());
				}
				return "";
			}
		}

		/// <summary>
		/// Encrypts a file in place.
		/// </summary>
		public static void EncryptFile(string fileName, string password)
		{
			try
			{
				byte[] data = File.ReadAllBytes(fileName);
				File.WriteAllBytes(fileName, Encrypt(data, password));
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("EncryptFile: " + exp.ToString());
				}
			}
		}

		/// <summary>
		/// Decrypts a file made by EncryptFile in place.
		/// </summary>
		public static void DecryptFile(string fileName, string password)
		{
			byte[] data = DecryptFileBytes(fileName, password);
			if(data != null)
			{
				File.WriteAllBytes(fileName, data);
			}
		}

		/// <summary>
		/// Returns the decrypted contents of a file made by EncryptFile; null when the file is
		/// missing, empty or cannot be decrypted.
		/// </summary>
		public static byte[] DecryptFileBytes(string fileName, string password)
		{
			try
			{
				if(!File.Exists(fileName))
				{
					return null;
				}
				byte[] data = File.ReadAllBytes(fileName);
				if(data.Length <= saltLength)
				{
					return null;
				}
				return Decrypt(data, password);
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("DecryptFileBytes: " + exp.ToString());
				}
				return null;
			}
		}

		/// <summary>
		/// The text encoding of a file: "utf16_le" or "utf16_be" (by the byte order mark), "utf_8" (a UTF-8 mark,
		/// or valid UTF-8 with characters beyond ASCII), "ascii" (only 7-bit bytes), "ansi" (other 8-bit text);
		/// "" when the file cannot be read.
		/// </summary>
		public static string detectFileEncoding(string fileName)
		{
			try
			{
				byte[] data = File.ReadAllBytes(fileName);
				if(data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
				{
					return "utf16_le";
				}
				if(data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
				{
					return "utf16_be";
				}
				if(data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
				{
					return "utf_8";
				}

				bool ascii = true;
				int i = 0;
				while(i < data.Length)
				{
					int follow = 0;
					if(data[i] >= 0xC2 && data[i] <= 0xDF)
					{
						follow = 1;
					}
					else if(data[i] >= 0xE0 && data[i] <= 0xEF)
					{
						follow = 2;
					}
					else if(data[i] >= 0xF0 && data[i] <= 0xF4)
					{
						follow = 3;
					}
					else if(data[i] >= 0x80)
					{
						return "ansi";
					}
					if(follow > 0)
					{
						ascii = false;
						if(i + follow >= data.Length)
						{
							return "ansi";
						}
						for(int k = 1; k <= follow; k++)
						{
							if(data[i + k] < 0x80 || data[i + k] > 0xBF)
							{
								return "ansi";
							}
						}
					}
					i += follow + 1;
				}
				return ascii ? "ascii" : "utf_8";
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("detectFileEncoding: " + exp.ToString());
				}
				return "";
			}
		}

		/// <summary>
		/// Reads the upgrade information sent by the server: one "Key=Value" line per item
		/// (VersionDate, MandatoryUpgrade, UpgradeURLLanguage1/2, DescriptionLanguage1/2); a
		/// line without a known key continues the value before it. Null when no version is given.
		/// </summary>
		public static SortedList extractUpgradeInfo(string info)
		{
			try
			{
				string[] keys = new string[] {"VersionDate", "MandatoryUpgrade", "UpgradeURLLanguage1", "UpgradeURLLanguage2", "DescriptionLanguage1", "DescriptionLanguage2"};
				SortedList upgradeInfo = new SortedList();
				string lastKey = null;
				string[] lines = info.Replace("\r", "").TrimEnd('\n').Split('\n');
				for(int i = 0; i < lines.Length; i++)
				{
					string key = null;
					int pos = lines[i].IndexOf('=');
					if(pos > 0 && Array.IndexOf(keys, lines[i].Substring(0, pos).Trim()) >= 0)
					{
						key = lines[i].Substring(0, pos).Trim();
					}
					if(key != null)
					{
						upgradeInfo[key] = lines[i].Substring(pos + 1).Trim();
						lastKey = key;
					}
					else if(lastKey != null)
					{
						upgradeInfo[lastKey] = (string)upgradeInfo[lastKey] + "\n" + lines[i];
					}
				}
				if(upgradeInfo["VersionDate"] == null || ((string)upgradeInfo["VersionDate"]).Length != 8)
				{
					return null;
				}
				if(upgradeInfo["MandatoryUpgrade"] == null)
				{
					upgradeInfo["MandatoryUpgrade"] = "0";
				}
				return upgradeInfo;
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("extractUpgradeInfo: " + exp.ToString());
				}
				return null;
			}
		}

		/// <summary>
		/// Opens a file received from mobileNo.
		/// </summary>
		public static void ProgramRun(string program, string mobileNo)
		{
			ProgramRun(program);
		}

		/// <summary>
		/// Starts a program, document or web link.
		/// </summary>
		public static void ProgramRun(string program)
		{
			try
			{
				Process.Start(program);
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("ProgramRun: " + exp.ToString());
				}
			}
		}

		/// <summary>
		/// Appends a line to error.log beside the program.
		/// </summary>
		public static void log(string text)
		{
			try
			{
				using(StreamWriter sw = new StreamWriter(Path.Combine(Application.StartupPath, "error.log"), true))
				{
					sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text);
				}
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("log: " + exp.ToString());
				}
			}
		}

		/// <summary>
		/// Number of times c occurs in text.
		/// </summary>
		public static int CountSubString(string text, char c)
		{
			int count = 0;
			if(text != null)
			{
				for(int i = 0; i < text.Length; i++)
				{
					if(text[i] == c)
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// byteFormat of a size written as text; text that is no number is returned as it is.
		/// </summary>
		public static string byteFormat(string bytes)
		{
			long n;
			return long.TryParse(bytes.Trim(), out n) ? byteFormat(n) : bytes;
		}

		/// <summary>
		/// The text split at every occurrence of the separator.
		/// </summary>
		public static string[] Explode(string text, string separator)
		{
			return text.Split(new string[] { separator }, StringSplitOptions.None);
		}

		/// <summary>
		/// A byte count as text in Bytes, KB or MB.
		/// </summary>
		public static string byteFormat(long bytes)
		{
			if(bytes < 1024)
			{
				return string.Format("{0} Bytes", bytes);
			}
			else if(bytes < 1024 * 1024)
			{
				return string.Format("{0:0.##} KB", bytes / 1024d);
			}
			return string.Format("{0:0.##} MB", bytes / (1024d * 1024d));
		}

		/// <summary>
		/// The next send time ("yyyy-MM-dd HH:mm:ss") of a schedule entry, counted from now, or
		/// from the last send time when fromLastSent is true; "" when none is left before the end
		/// date. repeatIdx is the repeat combo-box index (0 or over 29 once, 1 daily, 2 weekly, 3 every two
		/// weeks, 4 monthly, 5..29 every repeatIdx-3 days); a non-zero repeatDOW (1 Monday ... 64
		/// Sunday) limits the sending to those week days.
		/// </summary>
		public static string calNextSentTime(uint recordId, int repeatIdx, int repeatDOW, string startDate, string endDate, string lastSentTime, string hour, string minute, bool fromLastSent)
		{
			try
			{
				DateTime start = DateTime.ParseExact(startDate + " " + hour + ":" + minute, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);
				DateTime end = DateTime.ParseExact(endDate + " 23:59:59", "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				DateTime from = DateTime.Now;
				if(fromLastSent && lastSentTime != null && lastSentTime.Length > 0)
				{
					from = DateTime.Parse(lastSentTime).AddMinutes(1);
				}
				if(repeatIdx < 1 || repeatIdx > 29)
				{
					return start.ToString("yyyy-MM-dd HH:mm:ss");
				}

				int days = repeatIdx - 3;
				if(repeatIdx == 1)
				{
					days = 1;
				}
				else if(repeatIdx == 2)
				{
					days = 7;
				}
				else if(repeatIdx == 3)
				{
					days = 14;
				}
				int[] dayBits = new int[] {64, 1, 2, 4, 8, 16, 32};
				DateTime next = start;
				for(int k = 1; next <= end; k++)
				{
					if(next >= from && (repeatDOW == 0 || (repeatDOW & dayBits[(int)next.DayOfWeek]) != 0))
					{
						return next.ToString("yyyy-MM-dd HH:mm:ss");
					}
					if(repeatDOW != 0)
					{
						next = start.AddDays(k);
					}
					else if(repeatIdx == 4)
					{
						next = start.AddMonths(k);
					}
					else
					{
						next = start.AddDays(k * days);
					}
				}
			}
			catch(Exception exp)
			{
				if(Global.Debug > 0)
				{
					MessageBox.Show("calNextSentTime: " + exp.ToString());
				}
			}
			return "";
		}
	
		/// <summary>
		/// The models that can take content of a kind (getDataType bits, e.g. 256 pictures, 1 text), each as
		/// "BrandCode,ModelName" from the mobile-type list. The seventh column (Function), when present, is the
		/// model's bit mask; without it every listed model counts as able.
		/// </summary>
		public static ArrayList readSupportMobile(int flag)
		{
			ArrayList list = new ArrayList();
			try
			{
				if (!File.Exists(Global.File_MobileType))
					return list;
				string[] lines = File.ReadAllLines(Global.File_MobileType, Encoding.UTF8);
				for (int i = 1; i < lines.Length; i++)
				{
					string[] fields = lines[i].Split(',');
					if (fields.Length < 3)
						continue;
					if (fields.Length > 6 && fields[6].Trim().Length > 0 && (int.Parse(fields[6].Trim()) & flag) == 0)
						continue;
					list.Add(fields[2].Trim() + "," + fields[1].Trim());
				}
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("readSupportMobile: " + exp.ToString());
			}
			return list;
		}

		/// <summary>
		/// True when the number's phone can take the content: a number not in the address book, or whose
		/// brand or model is unknown ("-1" / "-"), is allowed; otherwise its "brand,model" must be listed.
		/// </summary>
		public static bool checkRecipientSupport(string mobileNo, ArrayList supportList)
		{
			try
			{
				string no = Global.removeAreaCode(mobileNo.Trim());
				SortedList book = LormeVik.AddressBook.AddrBookGlobal.addrBookDataList;
				if (!book.ContainsKey(no))
					return true;
				LormeVik.AddressBook.Data.AddrBookData data = (LormeVik.AddressBook.Data.AddrBookData)book[no];
				if (data.MobileBrand == "-1" || data.MobileType == "-" || data.MobileBrand == "" || data.MobileType == "")
					return true;
				return supportList.Contains(data.MobileBrand + "," + data.MobileType);
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0) MessageBox.Show("checkRecipientSupport: " + exp.ToString());
				return false;
			}
		}

		/// <summary>
		/// True when another program holds the file open so that it cannot be read.
		/// </summary>
		public static bool isFileOpened(string fileName)
		{
			try
			{
				using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
				}
				return false;
			}
			catch (IOException)
			{
				return true;
			}
		}
		/// <summary>
		/// A UTF-8 copy of a text file (read in its detected encoding) in the temp folder; its path.
		/// </summary>
		public static string convertTXTFileToUTF8(string fileName)
		{
			try
			{
				string encoding = detectFileEncoding(fileName);
				Encoding source;
				if (encoding == "utf16_le")
					source = Encoding.Unicode;
				else if (encoding == "utf16_be")
					source = Encoding.BigEndianUnicode;
				else if (encoding == "utf_8" || encoding == "ascii")
					source = Encoding.UTF8;
				else
					source = Encoding.Default;
				StreamReader sr = new StreamReader(fileName, source, true);
				string text = sr.ReadToEnd();
				sr.Close();
				string utf8File = Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName));
				StreamWriter sw = new StreamWriter(utf8File, false, new UTF8Encoding(true));
				sw.Write(text);
				sw.Close();
				return utf8File;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("convertTXTFileToUTF8: " + exp.ToString());
				return fileName;
			}
		}

		/// <summary>
		/// The whole text of a file (UTF-8, or as its byte order mark says); "" when it cannot be read.
		/// </summary>
		public static string readFile(string fileName)
		{
			return readFile(fileName, Encoding.UTF8);
		}

		/// <summary>
		/// The whole text of a file in the given encoding; "" when it cannot be read.
		/// </summary>
		public static string readFile(string fileName, Encoding encoding)
		{
			try
			{
				StreamReader sr = new StreamReader(fileName, encoding, true);
				string text = sr.ReadToEnd();
				sr.Close();
				return text;
			}
			catch (Exception exp)
			{
				if (Global.Debug > 0)
					MessageBox.Show("readFile: " + exp.ToString());
				return "";
			}
		}

		/// <summary>
		/// Runs a change of a control's children on the control's own thread, as Windows does for the workers
		/// that change them: on Mono a control changed from another thread is measured and drawn by both
		/// threads at once, which breaks GDI+. A control whose window is not made yet is changed once it is,
		/// on the thread that made it; a closed one is not changed. A caller whose control's thread may be waiting
		/// for it to end does not wait. The change is always posted: while the window is being made, Mono's
		/// InvokeRequired (and so its Invoke) takes every thread for the control's own.
		/// </summary>
		public static void onOwnThread(Control control, MethodInvoker change, bool wait)
		{
			while (!control.IsHandleCreated && !control.IsDisposed)
				System.Threading.Thread.Sleep(50);
			if (control.IsDisposed)
				return;
			IAsyncResult posted = control.BeginInvoke(change);
			if (wait)
				control.EndInvoke(posted);
		}
	}
}
