/*
 * Holds one billing-history entry as a mutable record: a raw type byte plus six strings for time,
 * service, recipient, status, content and charge. The constructor fills every field at once, and
 * each one is read and written through a plain get/set property with no checks or conversion.
 */
using System;
using System.Windows.Forms;
using LormeVik;
using LormeVik.Library;
using LormeVik.AddressBook;
using LormeVik.AddressBook.Data;

namespace LormeVik.BillingHistory.Data
{
	public class BillingData
	{
		/// <summary>
		/// Kept exactly as parsed from the record header. Its low bits give the transaction status
		/// and its high bits the message kind, but nothing here interprets them.
		/// </summary>
		byte type;
		string strTime;
		string strService;
		string strRecipient;
		string strStatus;
		string strContent;
		string strCharge;

		/// <summary>
		/// Arguments are stored in the order given, so a caller that swaps two strings gets no
		/// error, only wrong columns.
		/// </summary>
		public BillingData(byte type, string strTime, string strService, string strRecipient, string strStatus, string strContent, string strCharge)
		{
			this.type = type;
			this.strTime = strTime;
			this.strService = strService;
			this.strRecipient = strRecipient;
			this.strStatus = strStatus;
			this.strContent = strContent;
			this.strCharge = strCharge;
		}

		public byte Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}
		public string Time
		{
			get
			{
				return this.strTime;
			}
			set
			{
				this.strTime = value;
			}
		}
		public string Service
		{
			get
			{
				return this.strService;
			}
			set
			{
				this.strService = value;
			}
		}
		public string Recipient
		{
			get
			{
				return this.strRecipient;
			}
			set
			{
				this.strRecipient = value;
			}
		}
		public string Status
		{
			get
			{
				return this.strStatus;
			}
			set
			{
				this.strStatus = value;
			}
		}
		public string Content
		{
			get
			{
				return this.strContent;
			}
			set
			{
				this.strContent = value;
			}
		}
		public string Charge
		{
			get
			{
				return this.strCharge;
			}
			set
			{
				this.strCharge = value;
			}
		}
	}
}
