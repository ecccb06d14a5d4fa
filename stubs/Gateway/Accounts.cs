// Stand-in for the server's account store: one text file of key=value lines per account, <data>/accounts/<mobile>.txt.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Gateway
{
	/// <summary>
	/// Reads and writes account files. Callers hold Accounts.Sync around a read-change-write.
	/// </summary>
	public class Accounts
	{
		public static object Sync = new object();
		private static string[] order = new string[] { "password", "code", "disabled", "status", "online", "telco", "brand", "model" };

		/// <summary>
		/// A number that can name an account file: 1 to 21 digits.
		/// </summary>
		public static bool ValidNumber(string mobile)
		{
			if (mobile == null || mobile.Length < 1 || mobile.Length > 21)
				return false;
			for (int i = 0; i < mobile.Length; i++)
			{
				if (mobile[i] < '0' || mobile[i] > '9')
					return false;
			}
			return true;
		}

		public static string FileOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "accounts"), mobile + ".txt");
		}

		/// <summary>
		/// The account's values, or null when there is no such account.
		/// </summary>
		public static Hashtable Load(string mobile)
		{
			if (!ValidNumber(mobile) || !File.Exists(FileOf(mobile)))
				return null;
			Hashtable values = new Hashtable();
			foreach (string line in File.ReadAllLines(FileOf(mobile), Encoding.UTF8))
			{
				int pos = line.IndexOf('=');
				if (pos > 0)
					values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
			}
			return values;
		}

		public static void Save(string mobile, Hashtable values)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FileOf(mobile)));
			StringBuilder text = new StringBuilder();
			foreach (string key in order)
				text.Append(key + "=" + Value(values, key) + "\n");
			ArrayList others = new ArrayList(values.Keys);
			others.Sort();
			foreach (string key in others)
			{
				if (Array.IndexOf(order, key) < 0)
					text.Append(key + "=" + Value(values, key) + "\n");
			}
			// Written beside and renamed over the old file, so that a reader never finds it half written.
			File.WriteAllText(FileOf(mobile) + ".new", text.ToString(), new UTF8Encoding(false));
			if (File.Exists(FileOf(mobile)))
				File.Replace(FileOf(mobile) + ".new", FileOf(mobile), null);
			else
				File.Move(FileOf(mobile) + ".new", FileOf(mobile));
		}

		/// <summary>
		/// Whether the request's number is an account and its password is the account's.
		/// </summary>
		public static bool Authorized(Request request)
		{
			lock (Sync)
			{
				Hashtable account = Load(request.Mobile);
				return account != null && Value(account, "password") == request.Password;
			}
		}

		public static bool Exists(string mobile)
		{
			lock (Sync)
			{
				return Load(mobile) != null;
			}
		}

		/// <summary>
		/// The value of a key, "" when absent.
		/// </summary>
		public static string Value(Hashtable values, string key)
		{
			object value = values[key];
			return value == null ? "" : value.ToString();
		}
	}
}
