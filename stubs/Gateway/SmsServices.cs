// Stand-in for the server's SMS services: 43 short SMS (dataType 1 ASCII, 2 Unicode), 41 long SMS (always
// Unicode). Each send is kept per account for the send history, one line of <data>/sent/<mobile>.txt:
// time|service|recipients|text (line breaks in the text written as \n).
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Gateway
{
	public class SmsServices
	{
		public const int SHORT_SMS_ASCII = 160;
		public const int SHORT_SMS_UNICODE = 70;
		public const int LONG_SMS_MAX = 1000;
		private static object sync = new object();

		public static void Register()
		{
			Server.Add(41, new ServiceHandler(Send));
			Server.Add(43, new ServiceHandler(Send));
		}

		public static string FileOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "sent"), mobile + ".txt");
		}

		/// <summary>
		/// The recipients of a comma-separated list, or null when one of them is not a mobile number (8 to 11
		/// digits) or there are none.
		/// </summary>
		public static ArrayList Recipients(string destination)
		{
			ArrayList list = new ArrayList();
			foreach (string item in (destination == null ? "" : destination).Split(','))
			{
				string no = item.Trim();
				if (no.Length == 0)
					continue;
				if (!Accounts.ValidNumber(no) || no.Length < 8 || no.Length > 11)
					return null;
				if (!list.Contains(no))
					list.Add(no);
			}
			return list.Count > 0 ? list : null;
		}

		/// <summary>
		/// 41/43: dest = recipients, data = the text. "M0002" when stored; E0001 for a wrong password, E0013 for a
		/// disabled account, E0011 for no text, a bad recipient, the wrong encoding or a text too long.
		/// </summary>
		private static void Send(Connection connection, Request request)
		{
			string reply;
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(request.Mobile);
				if (account == null || Accounts.Value(account, "password") != request.Password)
					reply = "E0001";
				else if (Accounts.Value(account, "disabled") == "1")
					reply = "E0013";
				else
					reply = null;
			}
			if (reply == null)
			{
				string text = request.Text;
				ArrayList recipients = Recipients(request.Destination);
				int limit;
				if (request.Service == 41)
					limit = request.DataType == 2 ? LONG_SMS_MAX : 0;
				else if (request.DataType == 1)
					limit = SHORT_SMS_ASCII;
				else if (request.DataType == 2)
					limit = SHORT_SMS_UNICODE;
				else
					limit = 0;

				if (text.Trim().Length == 0 || recipients == null || text.Length > limit)
					reply = "E0011";
				else
				{
					Record(request.Mobile, request.Service, recipients, text);
					reply = "M0002";
				}
			}
			Server.Log("sms " + request.Service + " from " + request.Mobile + " to " + request.Destination + ": " + reply);
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// Keeps one sent SMS in the account's send history.
		/// </summary>
		public static void Record(string mobile, int service, ArrayList recipients, string text)
		{
			string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|" + service + "|"
				+ string.Join(",", (string[])recipients.ToArray(typeof(string))) + "|"
				+ text.Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n") + "\n";
			lock (sync)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FileOf(mobile)));
				File.AppendAllText(FileOf(mobile), line, new UTF8Encoding(false));
			}
		}
	}
}
