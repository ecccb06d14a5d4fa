// Stand-in for the server's file store ("CoOL!盘") and CoOL!Pad services: 16 send a file to an account's store,
// 17 list the caller's store, 18 download, 19 delete, 20 rename; 11 upload a pad to a friend, 12 read the pad a
// friend wrote. An account's store holds the files others (or the account itself) sent to it, as
// <data>/files/<mobile>/<sender>#<name> (the list's time is the file's write time); it holds at most STORE_SIZE bytes.
// The pad a sender wrote to dest is <data>/pads/<dest>/<sender>.txt, the ISO-8859-1 bytes as uploaded. A file or pad
// sent to another account queues it an IM record from the sender (dt 1): `#CoOL!File#,<size>,<name>` (UTF-8) or
// `#CoOL!Pad#`.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Gateway
{
	public class FileServices
	{
		public const int STORE_SIZE = 10 * 1024 * 1024;
		public const string UploadFileString = "#CoOL!File#";
		public const string UploadCoOLPadString = "#CoOL!Pad#";
		private static object sync = new object();

		public static void Register()
		{
			Server.Add(11, new ServiceHandler(UploadPad));
			Server.Add(12, new ServiceHandler(DownloadPad));
			Server.Add(16, new ServiceHandler(UploadFile));
			Server.Add(17, new ServiceHandler(FileList));
			Server.Add(18, new ServiceHandler(DownloadFile));
			Server.Add(19, new ServiceHandler(DeleteFile));
			Server.Add(20, new ServiceHandler(RenameFile));
		}

		private static string StoreOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "files"), mobile);
		}

		private static string PadOf(string dest, string sender)
		{
			return Path.Combine(Path.Combine(Path.Combine(Server.DataFolder, "pads"), dest), sender + ".txt");
		}

		/// <summary>
		/// A name that can be a file of the store: not empty, no path separators, not "." or "..".
		/// </summary>
		private static bool ValidName(string name)
		{
			if (name.Length == 0 || name.Length > 200 || name == "." || name == "..")
				return false;
			return name.IndexOfAny(new char[] { '/', '\\', '\0', '\n', '\r', '\t' }) < 0;
		}

		/// <summary>
		/// A key `<sender>#<name>` with a sender number and a valid name, or null.
		/// </summary>
		private static string ValidKey(string key)
		{
			key = key.Trim();
			int pos = key.IndexOf('#');
			if (pos < 1 || !Accounts.ValidNumber(key.Substring(0, pos)) || !ValidName(key.Substring(pos + 1)))
				return null;
			return key;
		}

		/// <summary>
		/// The bytes the files of a store take, without the one of the given key.
		/// </summary>
		private static long Used(string mobile, string except)
		{
			long used = 0;
			if (Directory.Exists(StoreOf(mobile)))
			{
				foreach (string path in Directory.GetFiles(StoreOf(mobile)))
				{
					if (Path.GetFileName(path) != except)
						used += new FileInfo(path).Length;
				}
			}
			return used;
		}

		/// <summary>
		/// 16: phase 1 dest = the recipient, data = the file name (UTF-8; a client path is cut to its last part),
		/// "M0301" with status 0; phase 2 (sendBlock, no ACKs) dest = the extension, data = the file. Stored as the
		/// recipient's sender#name, replacing one of that key; "M0001", or "E9999..." when the store is full.
		/// </summary>
		private static void UploadFile(Connection connection, Request request)
		{
			string recipient = request.Destination.Trim();
			string name = request.Text.Trim();
			name = name.Substring(name.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			if (!Accounts.Exists(recipient) || !ValidName(name))
			{
				connection.ReplyText(request, "E0011");
				return;
			}
			connection.GoAhead(request);

			Request file = connection.ReadRequest(false);
			if (file == null)
				return;
			if (file.Service != request.Service || file.Mobile != request.Mobile)
			{
				connection.ReplyText(file, "E0011");
				return;
			}
			string key = request.Mobile + "#" + name;
			string reply = "M0001";
			lock (sync)
			{
				if (Used(recipient, key) + file.Data.Length > STORE_SIZE)
					reply = "E9999Not enough space left in the CoOL! disk of " + recipient;
				else
				{
					Directory.CreateDirectory(StoreOf(recipient));
					File.WriteAllBytes(Path.Combine(StoreOf(recipient), key), file.Data);
				}
			}
			if (reply == "M0001" && recipient != request.Mobile)
				ImServices.Enqueue(recipient, request.Mobile, 1,
					Encoding.UTF8.GetBytes(UploadFileString + "," + file.Data.Length + "," + name));
			Server.Log(string.Format("file {0} ({1} bytes) from {2} to {3}: {4}", name, file.Data.Length, request.Mobile, recipient, reply));
			connection.ReplyText(file, reply);
		}

		/// <summary>
		/// 17: "M0001" + STORE_SIZE + "\n", then `<sender>#<name>\t<size>\t<yyyy-MM-dd HH:mm:ss>\n` per file (UTF-8, dt 8).
		/// </summary>
		private static void FileList(Connection connection, Request request)
		{
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			StringBuilder list = new StringBuilder("M0001" + STORE_SIZE + "\n");
			lock (sync)
			{
				if (Directory.Exists(StoreOf(request.Mobile)))
				{
					string[] paths = Directory.GetFiles(StoreOf(request.Mobile));
					Array.Sort(paths, StringComparer.Ordinal);
					foreach (string path in paths)
					{
						FileInfo info = new FileInfo(path);
						if (ValidKey(info.Name) == null)
							continue;
						list.Append(info.Name + "\t" + info.Length + "\t" + info.LastWriteTime.ToString("yyyy-MM-dd HH:mm:ss") + "\n");
					}
				}
			}
			connection.Reply(request, 1, 8, Encoding.UTF8.GetBytes(list.ToString()));
		}

		/// <summary>
		/// 18: data = the key. The file's bytes (dt 4) for receiveBlock, which reads the 15-byte header directly, so
		/// no HTTP response header goes before it. An empty payload when there is no such file.
		/// </summary>
		private static void DownloadFile(Connection connection, Request request)
		{
			string key = ValidKey(request.Text);
			byte[] bytes = new byte[0];
			if (Accounts.Authorized(request) && key != null)
			{
				lock (sync)
				{
					string path = Path.Combine(StoreOf(request.Mobile), key);
					if (File.Exists(path))
						bytes = File.ReadAllBytes(path);
				}
			}
			Server.Log(string.Format("download {0} by {1}: {2} bytes", request.Text, request.Mobile, bytes.Length));
			connection.Http = false;
			connection.Reply(request, 1, 4, bytes);
		}

		/// <summary>
		/// 19: data = the key. "M0001" when deleted, "E0011" when there is no such file.
		/// </summary>
		private static void DeleteFile(Connection connection, Request request)
		{
			string key = ValidKey(request.Text);
			string reply = "E0011";
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (key != null)
			{
				lock (sync)
				{
					string path = Path.Combine(StoreOf(request.Mobile), key);
					if (File.Exists(path))
					{
						File.Delete(path);
						reply = "M0001";
					}
				}
			}
			Server.Log(string.Format("delete {0} by {1}: {2}", request.Text, request.Mobile, reply));
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 20: data = the key + "\n" + the new key, of the same sender. "M0001", or "E0011" when the file is missing
		/// or the new key exists.
		/// </summary>
		private static void RenameFile(Connection connection, Request request)
		{
			string[] keys = request.Text.Split('\n');
			string reply = "E0011";
			if (!Accounts.Authorized(request))
				reply = "E0001";
			else if (keys.Length == 2 && ValidKey(keys[0]) != null && ValidKey(keys[1]) != null)
			{
				string from = ValidKey(keys[0]);
				string to = ValidKey(keys[1]);
				if (from.Substring(0, from.IndexOf('#')) == to.Substring(0, to.IndexOf('#')))
				{
					lock (sync)
					{
						string fromPath = Path.Combine(StoreOf(request.Mobile), from);
						string toPath = Path.Combine(StoreOf(request.Mobile), to);
						if (File.Exists(fromPath) && !File.Exists(toPath))
						{
							File.Move(fromPath, toPath);
							reply = "M0001";
						}
					}
				}
			}
			Server.Log(string.Format("rename {0} by {1}: {2}", request.Text.Replace("\n", " -> "), request.Mobile, reply));
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 11: phase 1 dest = the friend, "M0301" with status 0; phase 2 (ACK mode, dt 4) dest = the friend, data =
		/// the pad text. It replaces the pad the caller wrote to the friend; "M0001".
		/// </summary>
		private static void UploadPad(Connection connection, Request request)
		{
			string dest = request.Destination.Trim();
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			if (!Accounts.Exists(dest))
			{
				connection.ReplyText(request, "E0011");
				return;
			}
			connection.GoAhead(request);

			Request pad = connection.ReadRequest(true);
			if (pad == null)
				return;
			if (pad.Service != request.Service || pad.Mobile != request.Mobile)
			{
				connection.ReplyText(pad, "E0011");
				return;
			}
			lock (sync)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(PadOf(dest, request.Mobile)));
				File.WriteAllBytes(PadOf(dest, request.Mobile), pad.Data);
			}
			if (dest != request.Mobile)
				ImServices.Enqueue(dest, request.Mobile, 1, Encoding.ASCII.GetBytes(UploadCoOLPadString));
			Server.Log(string.Format("pad from {0} to {1}: {2} bytes", request.Mobile, dest, pad.Data.Length));
			connection.ReplyText(pad, "M0001");
		}

		/// <summary>
		/// 12: dest = the friend. The pad that friend wrote to the caller (dt 4); an empty payload when there is none.
		/// </summary>
		private static void DownloadPad(Connection connection, Request request)
		{
			string friend = request.Destination.Trim();
			byte[] bytes = new byte[0];
			if (Accounts.Authorized(request) && Accounts.ValidNumber(friend))
			{
				lock (sync)
				{
					if (File.Exists(PadOf(request.Mobile, friend)))
						bytes = File.ReadAllBytes(PadOf(request.Mobile, friend));
				}
			}
			connection.Reply(request, 1, 4, bytes);
		}
	}
}
