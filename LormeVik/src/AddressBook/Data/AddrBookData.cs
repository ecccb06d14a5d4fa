/*
 * Holds one contact's fields as plain strings and ints, all of them set at once by the
 * constructor. Most fields are read or changed through properties. strCoolid, strOrginialNickname
 * and intOnlineStatus are public fields with no property, and intOnlineStatus is never set by the
 * constructor.
 */
using System;

namespace LormeVik.AddressBook.Data
{
	/// <summary>
	/// One contact of the address book, in the order of the saved-file layout.
	/// </summary>
	public class AddrBookData
	{
		private string strGroup;
		private string strNickname;
		private string strMobileNo;
		private string strTelco;
		private string strMobileBrand;
		private string strMobileType;
		private int intCanViewOnline;
		private int intCanShareFile;
		private int intSaveHistory;
		private string strEmail;
		private string strCompany;
		public string strCoolid;
		/// <summary>
		/// AddForm passes the entered nickname both here and as Nickname, so the two start equal;
		/// only Nickname has a setter property.
		/// </summary>
		public string strOrginialNickname;
		/// <summary>
		/// Starts at 0 for every new record, since no constructor argument sets it.
		/// </summary>
		public int intOnlineStatus = 0;

		/// <summary>
		/// The argument order differs from the field order: coolid and originalNickname come before
		/// email and company. Callers must pass them in this order, because all four are strings
		/// and a swap would compile without error.
		/// </summary>
		public AddrBookData(string group, string nickname, string mobileNo, string telco,
			string mobileBrand, string mobileType, int canViewOnline, int canShareFile,
			int saveHistory, string coolid, string originalNickname, string email, string company)
		{
			// Every argument is stored as given, with no check for null or empty values.
			strGroup = group;
			strNickname = nickname;
			strMobileNo = mobileNo;
			strTelco = telco;
			strMobileBrand = mobileBrand;
			strMobileType = mobileType;
			intCanViewOnline = canViewOnline;
			intCanShareFile = canShareFile;
			intSaveHistory = saveHistory;
			strCoolid = coolid;
			strOrginialNickname = originalNickname;
			strEmail = email;
			strCompany = company;
		}

		public string Group { get { return strGroup; } set { strGroup = value; } }
		public string Nickname { get { return strNickname; } set { strNickname = value; } }
		public string MobileNo { get { return strMobileNo; } set { strMobileNo = value; } }
		public string Telco { get { return strTelco; } set { strTelco = value; } }
		public string MobileBrand { get { return strMobileBrand; } set { strMobileBrand = value; } }
		public string MobileType { get { return strMobileType; } set { strMobileType = value; } }
		/// <summary>Bit flags: 1 waiting for approval, 2 friend, 4 blacklisted.</summary>
		public int CanViewOnline { get { return intCanViewOnline; } set { intCanViewOnline = value; } }
		public int CanShareFile { get { return intCanShareFile; } set { intCanShareFile = value; } }
		public int SaveHistory { get { return intSaveHistory; } set { intSaveHistory = value; } }
		public string Email { get { return strEmail; } set { strEmail = value; } }
		public string Company { get { return strCompany; } set { strCompany = value; } }
	}
}
