// Stand-in for the server's scheduled SMS: 21 (list), 22 (add or change), 23 (delete), and the sender that sends a due
// schedule as an SMS at its next send time, kept in the send history as SmsServices keeps an SMS. Schedules are kept
// per account, one a line of <data>/schedules/<mobile>.txt:
// id|type|repeat|repeatDOW|starttime|lastsent|nextsent|endtime|receiver|url|message (\ and line breaks in the
// message written as \\, \n and \r; "0" for no last send, no next send or no end).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Gateway
{
	public class ScheduleServices
	{
		// The client's Global.DELIMITER.
		public const string DELIMITERSTRING = "#\x1C#";
		// The client skips records shorter than this and looks for the line break before the message from here on.
		public const int MIN_HEADER = 70;
		public const string NONE = "0";
		public const string TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
		public const int SEND_PERIOD = 5000;
		private static object sync = new object();
		private static Timer sender;

		/// <summary>
		/// One schedule; the fields as the client's Global.ScheduleEntry names them.
		/// </summary>
		public class Schedule
		{
			public uint id;
			public int type;
			public int repeat;
			public int repeatDOW;
			public string starttime;
			public string lastsent;
			public string nextsent;
			public string endtime;
			public string receiver;
			public string url;
			public string message;
		}

		public static void Register()
		{
			Server.Add(21, new ServiceHandler(List));
			Server.Add(22, new ServiceHandler(Edit));
			Server.Add(23, new ServiceHandler(Delete));
			sender = new Timer(new TimerCallback(SendDue), null, SEND_PERIOD, SEND_PERIOD);
		}

		public static string FileOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "schedules"), mobile + ".txt");
		}

		/// <summary>
		/// The account's schedules in id order. Callers hold sync.
		/// </summary>
		private static ArrayList Load(string mobile)
		{
			ArrayList list = new ArrayList();
			if (!File.Exists(FileOf(mobile)))
				return list;
			foreach (string line in File.ReadAllLines(FileOf(mobile), Encoding.UTF8))
			{
				string[] f = line.Split(new char[] { '|' }, 11);
				if (f.Length < 11)
					continue;
				Schedule s = new Schedule();
				s.id = uint.Parse(f[0]);
				s.type = int.Parse(f[1]);
				s.repeat = int.Parse(f[2]);
				s.repeatDOW = int.Parse(f[3]);
				s.starttime = f[4];
				s.lastsent = f[5];
				s.nextsent = f[6];
				s.endtime = f[7];
				s.receiver = f[8];
				s.url = f[9];
				s.message = Unescape(f[10]);
				list.Add(s);
			}
			return list;
		}

		private static void Save(string mobile, ArrayList list)
		{
			StringBuilder text = new StringBuilder();
			foreach (Schedule s in list)
				text.Append(Fields(s) + "|" + Escape(s.message) + "\n");
			Directory.CreateDirectory(Path.GetDirectoryName(FileOf(mobile)));
			File.WriteAllText(FileOf(mobile), text.ToString(), new UTF8Encoding(false));
		}

		private static string Fields(Schedule s)
		{
			return s.id + "|" + s.type + "|" + s.repeat + "|" + s.repeatDOW + "|" + s.starttime + "|" + s.lastsent + "|"
				+ s.nextsent + "|" + s.endtime + "|" + s.receiver + "|" + s.url;
		}

		private static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string text)
		{
			StringBuilder plain = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length)
				{
					i++;
					plain.Append(text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i]);
				}
				else
					plain.Append(text[i]);
			}
			return plain.ToString();
		}

		private static bool IsTime(string text)
		{
			DateTime time;
			return DateTime.TryParseExact(text, TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
		}

		private static DateTime Time(string text)
		{
			return DateTime.ParseExact(text, TIME_FORMAT, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 21: "M0001", then each schedule as id|type|repeat|repeatDOW|starttime|lastsent|nextsent|endtime|receiver|url,
		/// a line break and the message, the schedules separated by DELIMITERSTRING (UTF-8, dt 8). A header shorter than
		/// MIN_HEADER is filled up with spaces after the url.
		/// </summary>
		private static void List(Connection connection, Request request)
		{
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			StringBuilder reply = new StringBuilder("M0001");
			lock (sync)
			{
				ArrayList list = Load(request.Mobile);
				for (int i = 0; i < list.Count; i++)
				{
					Schedule s = (Schedule)list[i];
					if (i > 0)
						reply.Append(DELIMITERSTRING);
					reply.Append(Fields(s).PadRight(MIN_HEADER) + "\n" + s.message);
				}
				Server.Log("schedules of " + request.Mobile + ": " + list.Count);
			}
			connection.Reply(request, 1, 8, Encoding.UTF8.GetBytes(reply.ToString()));
		}

		/// <summary>
		/// 22: data (UTF-8) = id|type|repeat|repeatDOW|starttime|endtime|nextsent|receiver|url, a line break and the
		/// message. Id 0 adds a schedule under a new id, another id changes that schedule (its last send stays).
		/// "M0001"; E0001 for a wrong password; E0011 for an unknown id, a bad field, a bad recipient or no message.
		/// </summary>
		private static void Edit(Connection connection, Request request)
		{
			string reply = "E0011";
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else
			{
				string text = request.Text;
				int p = text.IndexOf('\n');
				string[] f = (p < 0 ? "" : text.Substring(0, p)).Split('|');
				uint id;
				int type, repeat, dow;
				if (f.Length == 9 && uint.TryParse(f[0], out id) && int.TryParse(f[1], out type) && int.TryParse(f[2], out repeat)
					&& int.TryParse(f[3], out dow) && IsTime(f[4]) && (f[5] == NONE || IsTime(f[5])) && IsTime(f[6])
					&& SmsServices.Recipients(f[7]) != null && text.Substring(p + 1).Trim().Length > 0)
				{
					lock (sync)
					{
						ArrayList list = Load(request.Mobile);
						Schedule s = null;
						uint last = 0;
						foreach (Schedule one in list)
						{
							if (one.id == id)
								s = one;
							last = Math.Max(last, one.id);
						}
						if (id == 0)
						{
							s = new Schedule();
							s.id = last + 1;
							s.lastsent = NONE;
							list.Add(s);
						}
						if (s != null)
						{
							s.type = type;
							s.repeat = repeat;
							s.repeatDOW = dow;
							s.starttime = f[4];
							s.endtime = f[5];
							s.nextsent = f[6];
							s.receiver = f[7].Trim();
							s.url = f[8].Trim().Length > 0 ? f[8].Trim() : NONE;
							s.message = text.Substring(p + 1);
							Save(request.Mobile, list);
							reply = "M0001";
							Server.Log(string.Format("schedule {0} of {1}: repeat {2}, days {3}, next {4}", s.id, request.Mobile, repeat, dow, s.nextsent));
						}
					}
				}
			}
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 23: data = the id. "M0001" when deleted, E0001 for a wrong password, E0011 when there is no such schedule.
		/// </summary>
		private static void Delete(Connection connection, Request request)
		{
			string reply = "E0011";
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else
			{
				lock (sync)
				{
					ArrayList list = Load(request.Mobile);
					foreach (Schedule s in list)
					{
						if (s.id.ToString() == request.Text.Trim())
						{
							list.Remove(s);
							Save(request.Mobile, list);
							reply = "M0001";
							break;
						}
					}
				}
			}
			Server.Log("delete schedule " + request.Text + " of " + request.Mobile + ": " + reply);
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// The first send time after the given time: from the start time on, every repeat days (30: every month), or
		/// on every day whose bit is in repeatDOW (1 Monday ... 64 Sunday) when that is not 0, up to the end of the
		/// end date. NONE for a one-time schedule or when the end is passed.
		/// </summary>
		public static string NextSendTime(Schedule s, DateTime after)
		{
			if (s.repeat == 0 || !IsTime(s.starttime) || !IsTime(s.endtime))
				return NONE;
			int[] dayBits = new int[] { 64, 1, 2, 4, 8, 16, 32 };
			DateTime start = Time(s.starttime);
			DateTime end = Time(s.endtime);
			DateTime next = start;
			for (int k = 1; next <= end; k++)
			{
				if (next > after && (s.repeatDOW == 0 || (s.repeatDOW & dayBits[(int)next.DayOfWeek]) != 0))
					return next.ToString(TIME_FORMAT);
				if (s.repeatDOW != 0)
					next = start.AddDays(k);
				else if (s.repeat == 30)
					next = start.AddMonths(k);
				else
					next = start.AddDays(k * s.repeat);
			}
			return NONE;
		}

		/// <summary>
		/// Sends every schedule whose next send time has come, as SmsServices sends an SMS (43, or 41 when the text
		/// is longer than one SMS), and sets its last and next send times; a schedule with no next send stays,
		/// stopped, with next send "0".
		/// </summary>
		private static void SendDue(object state)
		{
			try
			{
				string folder = Path.GetDirectoryName(FileOf("0"));
				if (!Directory.Exists(folder))
					return;
				lock (sync)
				{
					foreach (string file in Directory.GetFiles(folder, "*.txt"))
					{
						string mobile = Path.GetFileNameWithoutExtension(file);
						ArrayList list = Load(mobile);
						bool changed = false;
						foreach (Schedule s in list)
						{
							DateTime now = DateTime.Now;
							if (!IsTime(s.nextsent) || Time(s.nextsent) > now)
								continue;
							ArrayList recipients = SmsServices.Recipients(s.receiver);
							if (recipients != null && Accounts.Exists(mobile))
							{
								bool ascii = Encoding.UTF8.GetByteCount(s.message) == s.message.Length;
								int limit = ascii ? SmsServices.SHORT_SMS_ASCII : SmsServices.SHORT_SMS_UNICODE;
								SmsServices.Record(mobile, s.message.Length > limit ? 41 : 43, recipients, s.message);
								s.lastsent = now.ToString(TIME_FORMAT);
							}
							s.nextsent = NextSendTime(s, now);
							changed = true;
							Server.Log(string.Format("schedule {0} of {1} sent to {2}; next {3}", s.id, mobile, s.receiver, s.nextsent));
						}
						if (changed)
							Save(mobile, list);
					}
				}
			}
			catch (Exception exp)
			{
				Server.Log("schedules: " + exp.Message);
			}
		}
	}
}
