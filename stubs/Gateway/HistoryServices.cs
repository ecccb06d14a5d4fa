// Stand-in for the server's send history (billing), service 105: the account's sends as the client's billing file
// holds them, built from the lines the send services keep in <data>/sent/<mobile>.txt (SmsServices: 41/43 with the
// text; UploadServices: 103 WAP push and 102 MMS with the files, their message in <data>/sent/<mobile>/<stamp>.message).
// One record per recipient, oldest first (the client turns the list round):
// "uid,time,type,charge,recipient,reserved1,reserved2,encodingType\n" + content, records joined by the bytes 23 1C 23.
using System;
using System.IO;
using System.Text;

namespace Gateway
{
	public class HistoryServices
	{
		// type: the status bit (every kept send was delivered) and the bit of its kind
		public const int DELIVERED = 0x01;
		public const int SMS = 0x20;
		public const int WAP = 0x40;
		public const int MMS = 0x80;

		// a fixed charge per recipient for each kind of send
		public const int SMS_CHARGE = 1;
		public const int WAP_CHARGE = 2;
		public const int MMS_CHARGE = 3;

		// encodingType of the content: SMS text as Latin-1 (1) or UTF-16LE (2); WAP push and MMS text is UTF-8 (0)
		public const int LATIN1 = 1;
		public const int UNICODE = 2;
		public const int UTF8 = 0;

		private static readonly byte[] SEPARATOR = new byte[] { 0x23, 0x1C, 0x23 };

		public static void Register()
		{
			Server.Add(105, new ServiceHandler(History));
		}

		/// <summary>
		/// 105: no data. The history as one binary packet (dataType 4, status 1; empty when nothing was sent);
		/// E0001 for a wrong password.
		/// </summary>
		private static void History(Connection connection, Request request)
		{
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			byte[] history = Build(request.Mobile);
			Server.Log("history of " + request.Mobile + ": " + history.Length + " bytes");
			connection.Reply(request, 1, 4, history);
		}

		private static byte[] Build(string mobile)
		{
			MemoryStream history = new MemoryStream();
			string sent = Path.Combine(Server.DataFolder, "sent");
			string file = Path.Combine(sent, mobile + ".txt");
			if (!File.Exists(file))
				return history.ToArray();

			int uid = 0;
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				// time|service|recipients|text or files; the text may itself hold '|'
				string[] fields = line.Split(new char[] { '|' }, 4);
				if (fields.Length < 4)
					continue;
				int kind;
				int charge;
				int encoding;
				byte[] content;
				if (fields[1] == "41" || fields[1] == "43")
				{
					string text = fields[3].Replace("\\n", "\n");
					kind = SMS;
					charge = SMS_CHARGE;
					if (Latin1(text))
					{
						encoding = LATIN1;
						content = Encoding.GetEncoding("iso-8859-1").GetBytes(text);
					}
					else
					{
						encoding = UNICODE;
						content = Encoding.Unicode.GetBytes(text);
					}
				}
				else if (fields[1] == "103" || fields[1] == "102")
				{
					kind = fields[1] == "103" ? WAP : MMS;
					charge = fields[1] == "103" ? WAP_CHARGE : MMS_CHARGE;
					encoding = UTF8;
					content = Encoding.UTF8.GetBytes(Message(sent, mobile, fields[3]));
				}
				else
					continue;

				foreach (string item in fields[2].Split(','))
				{
					string recipient = item.Trim();
					if (recipient.Length == 0)
						continue;
					uid++;
					if (history.Length > 0)
						history.Write(SEPARATOR, 0, SEPARATOR.Length);
					string header = string.Format("{0},{1},{2},{3},{4},0,0,{5}\n", uid, fields[0], DELIVERED | kind, charge, recipient, encoding);
					byte[] bytes = Encoding.ASCII.GetBytes(header);
					history.Write(bytes, 0, bytes.Length);
					history.Write(content, 0, content.Length);
				}
			}
			return history.ToArray();
		}

		private static bool Latin1(string text)
		{
			foreach (char c in text)
			{
				if (c > 0xFF)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The message an upload came with: <stamp>.message beside its first file, or "" when it had none.
		/// </summary>
		private static string Message(string sent, string mobile, string files)
		{
			string stamp = Path.GetFileNameWithoutExtension(files.Split(';')[0]);
			string file = Path.Combine(Path.Combine(sent, mobile), stamp + ".message");
			return File.Exists(file) ? File.ReadAllText(file, Encoding.UTF8) : "";
		}
	}
}
