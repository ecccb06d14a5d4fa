// Stand-in for the server's upload services: 103 (a file sent to phones: the colour-SMS picture, a ring tone, any
// sent file) and 102 (MMS: a picture and a MIDI tune). Both are two-phase uploads: phase 1 names the recipients and
// gets the go-ahead "M0301", then the file comes as a new request in ACK mode. Each send is kept per account:
// the files under <data>/sent/<mobile>/<stamp>.<ext> and a line time|service|recipients|files in <data>/sent/<mobile>.txt
// (time as "yyyy-MM-dd HH:mm:ss", files as <mobile>/<stamp>.<ext> joined by ';').
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Gateway
{
	public class UploadServices
	{
		private static object sync = new object();

		public static void Register()
		{
			Server.Add(103, new ServiceHandler(DiyFile));
			Server.Add(102, new ServiceHandler(Mms));
		}

		private static string Folder(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "sent"), mobile);
		}

		private static string LogOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "sent"), mobile + ".txt");
		}

		/// <summary>
		/// The recipients of a destination field ("a,b,c"), or null when one of them is not a number.
		/// </summary>
		private static string Recipients(string destination)
		{
			ArrayList numbers = new ArrayList();
			foreach (string part in destination.Split(','))
			{
				string number = part.Trim();
				if (number.Length == 0)
					continue;
				if (!Accounts.ValidNumber(number))
					return null;
				numbers.Add(number);
			}
			if (numbers.Count == 0)
				return null;
			return string.Join(",", (string[])numbers.ToArray(typeof(string)));
		}

		/// <summary>
		/// The extension a file request names in its destination: letters and digits only, else "bin".
		/// </summary>
		private static string Extension(Request file)
		{
			string ext = file.Destination.Trim().ToLower();
			if (ext.Length == 0 || ext.Length > 8)
				return "bin";
			foreach (char c in ext)
			{
				if (!char.IsLetterOrDigit(c))
					return "bin";
			}
			return ext;
		}

		/// <summary>
		/// Phase 1: auth and recipients checked; "M0301" with status 0 when they are good.
		/// </summary>
		private static string Begin(Connection connection, Request request)
		{
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return null;
			}
			string recipients = Recipients(request.Destination);
			if (recipients == null)
			{
				connection.ReplyText(request, "E0011");
				return null;
			}
			connection.GoAhead(request);
			return recipients;
		}

		/// <summary>
		/// The next request on the connection: a file of the same service, read in ACK mode.
		/// </summary>
		private static Request ReadFile(Connection connection, Request request)
		{
			Request file = connection.ReadRequest(true);
			if (file == null)
				return null;
			if (file.Service != request.Service || file.Mobile != request.Mobile)
			{
				connection.ReplyText(file, "E0011");
				return null;
			}
			return file;
		}

		private static void Store(string mobile, string stamp, int service, string recipients, Request[] files, string message)
		{
			lock (sync)
			{
				Directory.CreateDirectory(Folder(mobile));
				string[] names = new string[files.Length];
				for (int i = 0; i < files.Length; i++)
				{
					string name = stamp + "." + Extension(files[i]);
					File.WriteAllBytes(Path.Combine(Folder(mobile), name), files[i].Data);
					names[i] = mobile + "/" + name;
				}
				if (message.Length > 0)
					File.WriteAllText(Path.Combine(Folder(mobile), stamp + ".message"), message, new UTF8Encoding(false));
				string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|" + service + "|" + recipients + "|" + string.Join(";", names) + "\n";
				File.AppendAllText(LogOf(mobile), line, new UTF8Encoding(false));
				Server.Log(string.Format("service {0}: {1} sent {2} to {3}", service, mobile, string.Join(";", names), recipients));
			}
		}

		private static string Now()
		{
			return DateTime.Now.ToString("yyyyMMddHHmmssfff");
		}

		/// <summary>
		/// 103: phase 1 dest = recipients, data = the WAP-push text (UTF-8); phase 2 dest = the file's extension,
		/// data = the file. "M0002" when stored.
		/// </summary>
		private static void DiyFile(Connection connection, Request request)
		{
			string recipients = Begin(connection, request);
			if (recipients == null)
				return;
			Request file = ReadFile(connection, request);
			if (file == null)
				return;
			if (file.Data.Length == 0)
			{
				connection.ReplyText(file, "E0018");
				return;
			}
			Store(request.Mobile, Now(), 103, recipients, new Request[] { file }, request.Text);
			connection.ReplyText(file, "M0002");
		}

		/// <summary>
		/// 102: phase 1 dest = recipients, data = the message; then the picture (jpg/gif), answered "M0301" with
		/// status 1, and the tune (mid), answered "M0002" when both are stored.
		/// </summary>
		private static void Mms(Connection connection, Request request)
		{
			string recipients = Begin(connection, request);
			if (recipients == null)
				return;
			Request image = ReadFile(connection, request);
			if (image == null)
				return;
			// An image of a whole number of ACK blocks was already answered with status 1 at its end.
			if (image.Data.Length == 0 || image.Data.Length % Connection.ACKBLOCK != 0)
				connection.Reply(image, 1, 1, Encoding.ASCII.GetBytes(Connection.GO_AHEAD));
			Request music = ReadFile(connection, request);
			if (music == null)
				return;
			string ext = Extension(image);
			if ((ext != "jpg" && ext != "gif") || Extension(music) != "mid" || image.Data.Length == 0 || music.Data.Length == 0)
			{
				connection.ReplyText(music, "E0018");
				return;
			}
			Store(request.Mobile, Now(), 102, recipients, new Request[] { image, music }, request.Text);
			connection.ReplyText(music, "M0002");
		}
	}
}
