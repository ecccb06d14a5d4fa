// Stand-in for the server's account services: 32 registration, 33 confirmation code, 34 login, 44 offline,
// 99/100 settings, 101 password, 106 credit balance.
using System;
using System.Collections;

namespace Gateway
{
	public class AccountServices
	{
		private static Random random = new Random();

		public static void Register()
		{
			Server.Add(32, new ServiceHandler(Registration));
			Server.Add(33, new ServiceHandler(Confirm));
			Server.Add(34, new ServiceHandler(Login));
			Server.Add(44, new ServiceHandler(Offline));
			Server.Add(99, new ServiceHandler(GetSetting));
			Server.Add(100, new ServiceHandler(ChangeSetting));
			Server.Add(101, new ServiceHandler(ChangePassword));
			Server.Add(106, new ServiceHandler(CreditBalance));
		}

		/// <summary>
		/// 32: data "telco,brand,model". A new account waits for its confirmation code before the first login.
		/// </summary>
		private static void Registration(Connection connection, Request request)
		{
			string[] fields = request.Text.Split(',');
			if (!Accounts.ValidNumber(request.Mobile) || request.Password.Length < 1 || fields.Length != 3)
			{
				connection.ReplyText(request, "E0011");
				return;
			}

			string code;
			lock (Accounts.Sync)
			{
				if (Accounts.Load(request.Mobile) != null)
				{
					connection.ReplyText(request, "E0002");
					return;
				}
				lock (random)
					code = random.Next(1000000).ToString("000000");
				Hashtable account = new Hashtable();
				account["password"] = request.Password;
				account["code"] = code;
				account["disabled"] = "0";
				account["status"] = "0";
				account["online"] = "0";
				account["telco"] = fields[0];
				account["brand"] = fields[1];
				account["model"] = fields[2];
				Accounts.Save(request.Mobile, account);
			}
			Server.Log("confirmation code for " + request.Mobile + ": " + code);
			connection.ReplyText(request, "M0106");
		}

		/// <summary>
		/// 33: data = the confirmation code of the account named in the auth block.
		/// </summary>
		private static void Confirm(Connection connection, Request request)
		{
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(request.Mobile);
				string code = account == null ? "" : Accounts.Value(account, "code");
				if (account == null || Accounts.Value(account, "password") != request.Password
					|| code.Length == 0 || code != request.Text.Trim())
				{
					connection.ReplyText(request, "E0011");
					return;
				}
				account["code"] = "";
				account["online"] = "1";
				Accounts.Save(request.Mobile, account);
			}
			Server.Log("account " + request.Mobile + " confirmed");
			connection.ReplyText(request, "M0001");
		}

		/// <summary>
		/// 34: data = the presence digit the user starts with ("" for online).
		/// </summary>
		private static void Login(Connection connection, Request request)
		{
			string reply;
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(request.Mobile);
				string status = request.Text.Trim();
				if (status.Length != 1 || status[0] < '1' || status[0] > '8')
					status = "1";

				if (account == null || Accounts.Value(account, "password") != request.Password)
					reply = "E0001";
				else if (Accounts.Value(account, "disabled") == "1")
					reply = "E0013";
				else if (Accounts.Value(account, "code").Length > 0)
				{
					account["status"] = status;
					Accounts.Save(request.Mobile, account);
					reply = "M0007";
				}
				else
				{
					account["status"] = status;
					account["online"] = "1";
					Accounts.Save(request.Mobile, account);
					reply = "M0001";
				}
			}
			Server.Log("login " + request.Mobile + ": " + reply);
			connection.ReplyText(request, reply);
		}

		/// <summary>
		/// 44: the client logs out and reads no reply.
		/// </summary>
		private static void Offline(Connection connection, Request request)
		{
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(request.Mobile);
				if (account != null && Accounts.Value(account, "password") == request.Password)
				{
					account["online"] = "0";
					Accounts.Save(request.Mobile, account);
				}
			}
		}
	
		/// <summary>
		/// 99: "M0001," + the account's settings as the client last sent them ("idle,logout" in seconds).
		/// </summary>
		private static void GetSetting(Connection connection, Request request)
		{
			ReplyValue(connection, request, "M0001,", "setting", "600,0");
		}

		/// <summary>
		/// 106: "M0001" + the account's credit (the data file's credit=, 0.00 when unset).
		/// </summary>
		private static void CreditBalance(Connection connection, Request request)
		{
			ReplyValue(connection, request, "M0001", "credit", "0.00");
		}

		/// <summary>
		/// The code and an account value (its default when unset) to the account's own login; E0001 to others.
		/// </summary>
		private static void ReplyValue(Connection connection, Request request, string code, string key, string unset)
		{
			Hashtable account;
			lock (Accounts.Sync)
				account = Accounts.Load(request.Mobile);
			if (account == null || Accounts.Value(account, "password") != request.Password)
				connection.ReplyText(request, "E0001");
			else
				connection.ReplyText(request, code + (Accounts.Value(account, key).Length > 0 ? Accounts.Value(account, key) : unset));
		}

		/// <summary>
		/// 100: data = the settings; the client reads no reply.
		/// </summary>
		private static void ChangeSetting(Connection connection, Request request)
		{
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(request.Mobile);
				if (account != null && Accounts.Value(account, "password") == request.Password)
				{
					account["setting"] = request.Text.Trim();
					Accounts.Save(request.Mobile, account);
				}
			}
		}

		/// <summary>
		/// 101: data = the new password; the next login needs it.
		/// </summary>
		private static void ChangePassword(Connection connection, Request request)
		{
			string reply = "E0001";
			lock (Accounts.Sync)
			{
				Hashtable account = Accounts.Load(request.Mobile);
				if (account != null && Accounts.Value(account, "password") == request.Password && request.Text.Length > 0)
				{
					account["password"] = request.Text;
					Accounts.Save(request.Mobile, account);
					reply = "M0001";
				}
			}
			connection.ReplyText(request, reply);
		}
	}
}
