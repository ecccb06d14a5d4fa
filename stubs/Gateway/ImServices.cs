// Stand-in for the server's IM services: 45 send an IM, 42 fetch waiting messages, 3 accept or decline a contact
// request, 2 presence, 38 online-friend list, 4 own IM info, 5 IM action, 6 member info. Messages wait per account
// in <data>/im/<mobile>.dat as the 42 payload: records `<sender>,<address>,<yyyy-MM-dd HH:mm:ss>,<dt>,<byteLen>\n`
// + content, each followed by the bytes 23 1C 23. The numbers an account appears offline to are the lines of
// <data>/im/<mobile>.offline.txt. Presence is the account file's status= while online=1, else 0; an optional
// nickname= in the account file is the nickname service 4 gives.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Gateway
{
	public class ImServices
	{
		public static readonly byte[] DELIMITER = new byte[] { 0x23, 0x1C, 0x23 };
		public const string DELIMITERSTRING = "#\x1C#";
		public const string DELIMITERSTRING2 = "#\x1E#";
		public const string ApprovedString = "#CoOL!Approved#";
		public const string DeclinedString = "#CoOL!Declined#";
		public const int HIDDEN = 4;
		private static object sync = new object();

		public static void Register()
		{
			Server.Add(2, new ServiceHandler(Status));
			Server.Add(3, new ServiceHandler(AcceptAdd));
			Server.Add(4, new ServiceHandler(PersonalInfo));
			Server.Add(5, new ServiceHandler(SendAction));
			Server.Add(6, new ServiceHandler(MemberInfo));
			Server.Add(38, new ServiceHandler(OnlineFriends));
			Server.Add(42, new ServiceHandler(Messages));
			Server.Add(45, new ServiceHandler(SendIM));
		}

		private static string QueueOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "im"), mobile + ".dat");
		}

		private static string OfflineToOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "im"), mobile + ".offline.txt");
		}

		/// <summary>
		/// Appends one record for the recipient: the header line, the content, the delimiter.
		/// </summary>
		internal static void Enqueue(string recipient, string sender, int dataType, byte[] content)
		{
			string header = string.Format("{0},{1},{2},{3},{4}\n", sender, "", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
				dataType, content.Length);
			MemoryStream record = new MemoryStream();
			byte[] head = Encoding.ASCII.GetBytes(header);
			record.Write(head, 0, head.Length);
			record.Write(content, 0, content.Length);
			record.Write(DELIMITER, 0, DELIMITER.Length);
			byte[] bytes = record.ToArray();
			lock (sync)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(QueueOf(recipient)));
				using (FileStream file = new FileStream(QueueOf(recipient), FileMode.Append, FileAccess.Write))
					file.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// The numbers an account appears offline to.
		/// </summary>
		private static ArrayList OfflineTo(string mobile)
		{
			ArrayList numbers = new ArrayList();
			lock (sync)
			{
				if (File.Exists(OfflineToOf(mobile)))
				{
					foreach (string line in File.ReadAllLines(OfflineToOf(mobile)))
					{
						if (line.Trim().Length > 0)
							numbers.Add(line.Trim());
					}
				}
			}
			return numbers;
		}

		/// <summary>
		/// 45: dest = recipient, data = the text (UTF-16LE). Queued for a registered recipient as dt 2, "M0001";
		/// "E0003" when the recipient has no account.
		/// </summary>
		private static void SendIM(Connection connection, Request request)
		{
			string recipient = request.Destination.Trim();
			string reply;
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (!Accounts.Exists(recipient))
				reply = "E0003";
			else
			{
				Enqueue(recipient, request.Mobile, 2, request.Data);
				reply = "M0001";
			}
			Server.Log("im from " + request.Mobile + " to " + recipient + ": " + reply);
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 42: all records waiting for the caller as dataType 4, then none wait; an empty payload when none do.
		/// </summary>
		private static void Messages(Connection connection, Request request)
		{
			byte[] waiting = new byte[0];
			if (Accounts.Authorized(request))
			{
				lock (sync)
				{
					if (File.Exists(QueueOf(request.Mobile)))
					{
						waiting = File.ReadAllBytes(QueueOf(request.Mobile));
						File.Delete(QueueOf(request.Mobile));
					}
				}
			}
			connection.Reply(request, 1, 4, waiting);
		}

		/// <summary>
		/// 3: dest = the requester, data "" accepts and "1" declines. The requester gets ApprovedString or
		/// DeclinedString from the caller (dt 1). "M0001".
		/// </summary>
		private static void AcceptAdd(Connection connection, Request request)
		{
			string requester = request.Destination.Trim();
			bool decline = request.Text.Trim() == "1";
			string reply;
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (!Accounts.Exists(requester))
				reply = "E0011";
			else
			{
				Enqueue(requester, request.Mobile, 1, Encoding.ASCII.GetBytes(decline ? DeclinedString : ApprovedString));
				reply = "M0001";
			}
			Server.Log((decline ? "decline " : "accept ") + requester + " by " + request.Mobile + ": " + reply);
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 2: data = the state. dest "" sets the caller's presence; dest = a number: 0 makes the caller appear
		/// offline to that number, any other state ends that. "M0001".
		/// </summary>
		private static void Status(Connection connection, Request request)
		{
			string target = request.Destination.Trim();
			string text = request.Text.Trim();
			int state = -1;
			if (text.Length > 0 && text.Length < 4 && Accounts.ValidNumber(text))
				state = int.Parse(text);

			string reply = "M0001";
			if (state < 0)
				reply = "E0011";
			else if (target.Length == 0)
			{
				lock (Accounts.Sync)
				{
					Hashtable account = Accounts.Load(request.Mobile);
					if (account == null || Accounts.Value(account, "password") != request.Password)
						reply = "E0001";
					else
					{
						account["status"] = state.ToString();
						Accounts.Save(request.Mobile, account);
					}
				}
			}
			else if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (!Accounts.ValidNumber(target))
				reply = "E0011";
			else
			{
				ArrayList numbers = OfflineTo(request.Mobile);
				numbers.Remove(target);
				if (state == 0)
					numbers.Add(target);
				lock (sync)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(OfflineToOf(request.Mobile)));
					File.WriteAllLines(OfflineToOf(request.Mobile), (string[])numbers.ToArray(typeof(string)));
				}
			}
			Server.Log(string.Format("status {0} of {1} for \"{2}\": {3}", text, request.Mobile, target, reply));
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// The state a viewer sees of an account: 0 when it is offline, hidden or appears offline to the viewer.
		/// </summary>
		private static int StateSeenBy(string mobile, string viewer)
		{
			string status;
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(mobile);
				if (account == null || Accounts.Value(account, "online") != "1")
					return 0;
				status = Accounts.Value(account, "status");
			}
			int state = Accounts.ValidNumber(status) && status.Length < 4 ? int.Parse(status) : 1;
			if (state == HIDDEN || OfflineTo(mobile).Contains(viewer))
				return 0;
			return state;
		}

		/// <summary>
		/// 38: "M0001", then `<number>,<state>\n` for each contact of the caller's stored address book that has an account.
		/// </summary>
		private static void OnlineFriends(Connection connection, Request request)
		{
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			string book = Path.Combine(Path.Combine(Server.DataFolder, "addressbooks"), request.Mobile + ".txt");
			string[] lines = File.Exists(book) ? File.ReadAllLines(book, Encoding.UTF8) : new string[0];
			ArrayList seen = new ArrayList();
			StringBuilder list = new StringBuilder("M0001");
			for (int i = 2; i < lines.Length; i++)
			{
				string[] fields = lines[i].Split(',');
				if (fields.Length < 3)
					continue;
				string number = fields[2].Trim();
				if (seen.Contains(number) || !Accounts.Exists(number))
					continue;
				seen.Add(number);
				list.Append(number + "," + StateSeenBy(number, request.Mobile) + "\n");
			}
			connection.ReplyText(request, list.ToString());
		}

		/// <summary>
		/// 4: dest = the account (the caller's own when empty): "M0001" + number + DELIMITERSTRING + nickname.
		/// </summary>
		private static void PersonalInfo(Connection connection, Request request)
		{
			string target = request.Destination.Trim();
			if (target.Length == 0)
				target = request.Mobile;
			string reply;
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else
			{
				lock (Accounts.Sync)
				{
					Hashtable account = Accounts.Load(target);
					reply = account == null ? "E0011" : "M0001" + target + DELIMITERSTRING + Accounts.Value(account, "nickname");
				}
			}
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 5: dest = recipient, data = the action. Queued as a system chunk (DELIMITERSTRING2 + action, dt 1). "M0001".
		/// </summary>
		private static void SendAction(Connection connection, Request request)
		{
			string recipient = request.Destination.Trim();
			string reply;
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (!Accounts.Exists(recipient))
				reply = "E0011";
			else
			{
				MemoryStream content = new MemoryStream();
				byte[] marker = Encoding.ASCII.GetBytes(DELIMITERSTRING2);
				content.Write(marker, 0, marker.Length);
				content.Write(request.Data, 0, request.Data.Length);
				Enqueue(recipient, request.Mobile, 1, content.ToArray());
				reply = "M0001";
			}
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 6: dest = a number, data = a CoOL ID (unused): "M0001" + number when it has an account, else "E0011".
		/// </summary>
		private static void MemberInfo(Connection connection, Request request)
		{
			string number = request.Destination.Trim();
			string reply;
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (!Accounts.Exists(number))
				reply = "E0011";
			else
				reply = "M0001" + number;
			connection.ReplyText(request, reply);
		}
	}
}
