// Stand-in for the server's information services: 35 banner list, 36 banner file, 48 mobile-type list, 49 upgrade info.
using System;
using System.IO;
using System.Text;

namespace Gateway
{
	public class InfoServices
	{
		/// <summary>
		/// First line of the banner list; the client drops it. When a client reads its cached list it keeps
		/// this line as a banner row: seven fields, a one-character name (never requested) and location 0
		/// make it a row the client passes over.
		/// </summary>
		private const string BannerHeader = "#|20|7||2000-01-01|2000-01-01|0";

		public static void Register()
		{
			Server.Add(35, new ServiceHandler(BannerList));
			Server.Add(36, new ServiceHandler(Banner));
			Server.Add(48, new ServiceHandler(MobileTypes));
			Server.Add(49, new ServiceHandler(UpgradeInfo));
		}

		/// <summary>
		/// 35: the header line, then the lines of banners.txt (name|priority|interval|link|yyyy-mm-dd|yyyy-mm-dd|location),
		/// as UTF-8 without a trailing line break (a list whose only line break is its last character is read as the old format).
		/// </summary>
		private static void BannerList(Connection connection, Request request)
		{
			StringBuilder list = new StringBuilder(BannerHeader);
			string file = Path.Combine(Server.DataFolder, "banners.txt");
			if (File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
				{
					if (line.Trim().Length > 0)
						list.Append("\n" + line.Trim());
				}
			}
			connection.Reply(request, 1, 8, Encoding.UTF8.GetBytes(list.ToString()));
		}

		/// <summary>
		/// 36: data = a banner file name; the bytes of banners/&lt;name&gt;. The client keeps only files of
		/// 1024 bytes or more, so a smaller banner never shows.
		/// </summary>
		private static void Banner(Connection connection, Request request)
		{
			string name = request.Text;
			string file = Path.Combine(Path.Combine(Server.DataFolder, "banners"), name);
			if (name.Length == 0 || name.IndexOf('/') >= 0 || name.IndexOf('\\') >= 0 || name.IndexOf("..") >= 0 || !File.Exists(file))
			{
				Server.Log("banner '" + name + "' not served");
				connection.ReplyText(request, "E0011");
				return;
			}
			connection.Reply(request, 1, 4, File.ReadAllBytes(file));
		}

		/// <summary>
		/// 48: MobileType.txt (UTF-8 CSV BrandName,ModelName,BrandCode with a header line); the client keeps it
		/// only when longer than its Global.MobileTypeSize (100). Empty when missing.
		/// </summary>
		private static void MobileTypes(Connection connection, Request request)
		{
			string file = Path.Combine(Server.DataFolder, "MobileType.txt");
			byte[] bytes = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
			connection.Reply(request, 1, 8, bytes);
		}

		/// <summary>
		/// 49: upgrade.txt as is (Key=Value lines for Common.extractUpgradeInfo); "M0001" (no upgrade) when missing or empty.
		/// </summary>
		private static void UpgradeInfo(Connection connection, Request request)
		{
			string file = Path.Combine(Server.DataFolder, "upgrade.txt");
			byte[] bytes = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
			if (bytes.Length == 0)
				connection.ReplyText(request, "M0001");
			else
				connection.Reply(request, 1, 8, bytes);
		}
	}
}
