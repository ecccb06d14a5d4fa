// Stand-in for the server's address-book services: 39 upload, 40 download. The book travels as plain UTF-8
// text; the server keeps each account's copy as it came, <data>/addressbooks/<mobile>.txt.
using System;
using System.Collections;
using System.IO;

namespace Gateway
{
	public class AddressBookServices
	{
		private static object sync = new object();

		public static void Register()
		{
			Server.Add(39, new ServiceHandler(Upload));
			Server.Add(40, new ServiceHandler(Download));
		}

		private static string FileOf(string mobile)
		{
			return Path.Combine(Path.Combine(Server.DataFolder, "addressbooks"), mobile + ".txt");
		}

		/// <summary>
		/// True when the auth block names an account and its password.
		/// </summary>

		/// <summary>
		/// 39: data (dataType 4) = the whole book; it replaces the account's copy. "M0001" when stored.
		/// </summary>
		private static void Upload(Connection connection, Request request)
		{
			if (!Accounts.Authorized(request))
			{
				connection.ReplyText(request, "E0001");
				return;
			}
			lock (sync)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FileOf(request.Mobile)));
				File.WriteAllBytes(FileOf(request.Mobile), request.Data);
			}
			Server.Log("address book of " + request.Mobile + " stored, " + request.Data.Length + " bytes");
			connection.ReplyText(request, "M0001");
		}

		/// <summary>
		/// 40: the account's copy as dataType 4. The client saves whatever comes as the book, so an account
		/// without a copy (or a wrong password) gets an empty payload, never a code.
		/// </summary>
		private static void Download(Connection connection, Request request)
		{
			byte[] book = new byte[0];
			if (Accounts.Authorized(request))
			{
				lock (sync)
				{
					if (File.Exists(FileOf(request.Mobile)))
						book = File.ReadAllBytes(FileOf(request.Mobile));
				}
			}
			connection.Reply(request, 1, 4, book);
		}
	}
}
