/*
 * Builds the in-memory billing history from an encrypted file named after the user's mobile
 * number. loadBillingFile resets BillingGlobal.billingDataList and calls
 * Global.ccp2.downloadSMSSendHistory before it decrypts the file. It then splits the text into
 * records on a three-byte separator and turns each record whose header has eight comma fields into
 * a BillingData. Status comes from the type bits, message kind and decoded text from further bits,
 * and the recipient label from the address book. Each method catches its own exceptions and shows
 * them only when Global.Debug is above zero.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics;
using LormeVik;
using LormeVik.Library;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;

namespace LormeVik.BillingHistory.Data
{
	public class BillingDataManager
	{
		string billingFilePath;

		#region AddressBook class object.
		/// <summary>
		/// Holds the SortedList object that AddrBookGlobal.addrBookDataList points to when this
		/// manager is created. If that global is later assigned a new list, this field still points
		/// to the old one.
		/// </summary>
		System.Collections.SortedList addrBookDataList = AddressBook.AddrBookGlobal.addrBookDataList;
		#endregion

		public BillingDataManager()
		{
			try
			{
				// The mobile number is joined to the file name with no separator. If this throws,
				// billingFilePath stays null and the failure appears later, inside
				// loadBillingFile's catch.
				billingFilePath = Application.StartupPath + "\\user\\" + Global.mobileNo + "BillingHistory.dat";
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("BillingDataManager: " + error.ToString());
				}
			}
		}

		#region checkBillingFileExist
		private void checkBillingFileExist()
		{
			try
			{
				// Runs before the decrypt in loadBillingFile, so the file is read only after this
				// call returns. Its exceptions are swallowed here, so loading still goes ahead.
				Global.ccp2.downloadSMSSendHistory();
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("checkBillingFileExist: " + error.ToString());
				}
			}
		}
		#endregion

		#region removeLongSMSHeader
		/// <summary>
		/// Strips a 6-byte concatenated-SMS user data header (05 00 03, reference, total parts,
		/// part number) when the part number does not exceed the total. Example: 05 00 03 07 02 01
		/// 48 00 69 00 becomes 48 00 69 00. Any other input, including one of 6 bytes or fewer, is
		/// returned unchanged.
		/// </summary>
		private byte[] removeLongSMSHeader(byte[] input)
		{
			try
			{
				if( input.Length > 6 &&
					input[0] == 05 && 
					input[1] == 00 && 
					input[2] == 03 && 
					input[5] <= input[4]
					)
				{
					byte[] output = new byte[input.Length - 6];
					for( int i=6; i < input.Length; i++)
					{
						output[i - 6] = input[i];
					}
					return output;
				}
				else
				{
					return input;
				}
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("removeLongSMSHeader: " + error.ToString());
				}
			}
			return input;
		}
		#endregion

		#region loadBillingFile
		public void loadBillingFile()
		{
			try
			{
				BillingGlobal.billingDataList = new ArrayList();
				checkBillingFileExist();

				byte[] contents = Common.DecryptFileBytes(billingFilePath, Global.encryptionPassword);
				// ISO-8859-1 maps each byte to the char with the same code (0 to 255). That is why
				// the later (byte) casts on chars give back the original bytes unchanged.
				string strContents = Encoding.GetEncoding("iso-8859-1").GetString(contents);

				byte[] nextLineSign = new byte[3]{0x23,0x1c,0x23};
				string[] billingTables = Regex.Split(strContents, System.Text.ASCIIEncoding.ASCII.GetString(nextLineSign));
				foreach(string tmpTable in billingTables)
				{
					// The first line is the comma-separated header. All later lines are joined
					// back with '\n' into billingLines[1], so a message body that contains
					// newlines stays whole. Example: "h\nA\nB" gives billingLines[1] = "A\nB".
					string[] billingLines = tmpTable.Split('\n');
					if( billingLines.Length > 2 )
					{
						for( int i = 2 ; i < billingLines.Length ; i++)
						{
							billingLines[1] = billingLines[1] + "\n";
							billingLines[1] = billingLines[1] + billingLines[i];
						}
					}

					// Pieces whose header does not have exactly eight fields are skipped silently,
					// which includes empty pieces. A type field that Int32.Parse rejects throws to
					// the outer catch. That ends the whole load, leaving the list partly filled
					// and not reversed.
					string[] content = billingLines[0].Split(',');
					if( content.Length == 8 )
					{
						string strUId = content[0];
						string strTime = content[1];
						byte type = (byte)Int32.Parse(content[2]);
						string strCharge = content[3];
						string strPerson = content[4];
						string strReserved1 = content[5];
						string strReserved2 = content[6];
						string strEncodingType = content[7];

						// These stay empty when no matching bit is set. For example, a type with
						// no status bit gives an empty status, and an encoding other than "1" or
						// "2" gives empty SMS text.
						string strTextType = string.Empty;
						string strText = string.Empty;
						string status = string.Empty;

						//Transaction Status
						if( (type & 0x01) == 0x01)
						{
							// Status bits are tested lowest first and the first match wins.
							// Example: type 0x25 (0x20 | 0x04 | 0x01) is Success, not Fail. Only
							// the 0x04 and 0x08 branches replace the charge with "0".
							status = Global.Text_Success;
							//charge amount showing
						}
						else if( (type & 0x02) == 0x02)
						{
							status = Global.Text_Pending;
							//charge amount showing
						}
						else if( (type & 0x04) == 0x04)
						{
							status = Global.Text_Fail;
							strCharge = "0";
						}
						else if( (type & 0x08) == 0x08)
						{
							status = Global.Text_Fail;
							strCharge = "0";
						}
						else if( (type & 0x10) == 0x10)//WAP
						{
							status = Global.Text_Success;
							//charge amount showing
						}

						//Message Type
						if( (type & 0x20) == 0x20)//SMS
						{
							// 0x20 is tested before 0x40 and 0x80, so a type that also has those
							// bits set is still treated as SMS.
							strTextType = Global.Text_SMS;

							if( strEncodingType == "2")
							{
								// The body's chars are turned back into its raw bytes so the
								// header can be stripped and the text decoded as UTF-16
								// little-endian. Removing exactly 6 bytes keeps the two-byte
								// character alignment.
								byte[] tmpTest = new byte[billingLines[1].Length];
								for(int j = 0; j < billingLines[1].Length ; j ++ )
								{
									tmpTest[j] = (byte)billingLines[1][j];
								}
								tmpTest = removeLongSMSHeader(tmpTest);
								strText = Encoding.Unicode.GetString(tmpTest);
							}
							else if( strEncodingType == "1")
							{
								// With encoding "1", the ISO-8859-1 text is shown as it is,
								// without re-decoding.
								strText = billingLines[1];
							}
						}
						else if( (type & 0x40) == 0x40)//WAP
						{
							strTextType = "WAP";

							byte[] data = new byte[billingLines[1].Length];
							for(int j = 0; j < billingLines[1].Length ; j ++ )
							{
								data[j] = (byte)billingLines[1][j];
							}
							// The body bytes are decoded as UTF-8. If the result is empty,
							// Global.Text_DIY is shown instead.
							strText = Encoding.UTF8.GetString(data);

							if( strText == null || strText == string.Empty )
							{
								strText = Global.Text_DIY;
							}

						}
						else if( (type & 0x80) == 0x80)//MMS
						{
							strTextType = Global.Text_MMS;

							byte[] data = new byte[billingLines[1].Length];
							for(int j = 0; j < billingLines[1].Length ; j ++ )
							{
								data[j] = (byte)billingLines[1][j];
							}
							strText = Encoding.UTF8.GetString(data);
							if( strText == null || strText == string.Empty )
							{
								strText = Global.Text_DIY;
							}
						}

						// The label is "Name (number)" when the address book has a match, and the
						// bare number otherwise. Example: a nickname "Ann" for 0912 gives "Ann
						// (0912)".
						string strReceiverName = getReceiverName(strPerson);

						string temp = strReceiverName;
						if( temp != string.Empty )
						{
							temp += " (" + strPerson + ")";
						}
						else
						{
							temp = strPerson;
						}

						BillingData tmpBillingData = new BillingData(type, strTime, strTextType, temp, status, strText, strCharge);

						BillingGlobal.billingDataList.Add(tmpBillingData);
					}
				}
				
				//Show as descending order
				BillingGlobal.billingDataList.Reverse();
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("loadBillingFile: " + error.ToString());
				}
			}
		}
		#endregion

		#region checkIsEncodedText
		/// <summary>
		/// Returns true when the system default ANSI code page needs more bytes than there are
		/// chars, meaning at least one char is multibyte. Example: "abc" gives 3 bytes, so false. A
		/// null input throws inside the try and yields false.
		/// </summary>
		private bool checkIsEncodedText(string inputText)
		{
			try
			{
				bool outputFlag = false;
				
				byte[] data = Encoding.Default.GetBytes(inputText);
				if( data.Length > inputText.Length )
				{
					outputFlag = true;
				}
				else
				{
					outputFlag = false;
				}

				return outputFlag;
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("checkIsEncodedText: " + error.ToString());
				}

				return false;
			}
		}
		#endregion

		#region getReceiverName
		/// <summary>
		/// Looks up the nickname by the number with its area code removed by Global.removeAreaCode.
		/// The SortedList indexer returns null for a missing key, which leaves the result empty. A
		/// null key throws, which is caught, and the result is still "".
		/// </summary>
		private string getReceiverName(string inputPerson)
		{
			string reveiverName = "";

			try
			{
				string _phoneNo = Global.removeAreaCode(inputPerson);
				AddrBookData tempData = (AddrBookData) addrBookDataList[_phoneNo];

				if(tempData != null)
				{
					reveiverName = tempData.Nickname;
				}
			}
			catch(Exception error)
			{
				if( Global.Debug > 0 )
				{
					MessageBox.Show("getReceiverName: " + error.ToString());
				}
			}
			return reveiverName;
		}
		#endregion
	}
}
