using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace LormeVik.Tests
{
	/// <summary>
	/// Runs the gateway stand-in on a free port over a fresh data folder and points the program at it.
	/// </summary>
	public class GatewayProcess : IDisposable
	{
		public readonly string Data = Path.Combine(Path.GetTempPath(), "gateway-" + Guid.NewGuid().ToString("N"));
		public readonly int Port = FreePort();
		public readonly int FtpPort;
		Process process;
		static Random random = new Random();

		public GatewayProcess()
		{
			do
				FtpPort = FreePort();
			while (FtpPort == Port);
			Start();
		}

		/// <summary>
		/// A free port below the range the system hands to outgoing connections (32768 on), so that none of
		/// the program's connections takes it before the gateway listens on it.
		/// </summary>
		static int FreePort()
		{
			while (true)
			{
				TcpListener listener = new TcpListener(IPAddress.Loopback, random.Next(20000, 32000));
				try
				{
					listener.Start();
				}
				catch (SocketException)
				{
					continue;
				}
				int port = ((IPEndPoint)listener.LocalEndpoint).Port;
				listener.Stop();
				return port;
			}
		}

		public void Start()
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gateway.exe");
			ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" {2} {3}", exe, Data, Port, FtpPort));
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			process = Process.Start(info);
			string line;
			while ((line = process.StandardOutput.ReadLine()) != null && !line.StartsWith("Gateway listening"))
			{
			}
			if (line == null)
				throw new Exception("The gateway ended before it listened on ports " + Port + " and " + FtpPort + ".");
			Process started = process;
			new System.Threading.Thread(delegate() { started.StandardOutput.ReadToEnd(); }).Start();
			Global.server = Global.server1 = Global.server2 = "127.0.0.1";
			Global.port = Port;
			Global.useHTTP = false;
			Global.ini.IniWriteValue("CoOL!", "ftpServer", "127.0.0.1:" + FtpPort);
		}

		public void Stop()
		{
			process.Kill();
			process.WaitForExit();
		}

		/// <summary>
		/// A value of an account's file, as the operator reads it.
		/// </summary>
		public string Account(string mobile, string key)
		{
			foreach (string line in File.ReadAllLines(Path.Combine(Path.Combine(Data, "accounts"), mobile + ".txt")))
			{
				if (line.StartsWith(key + "="))
					return line.Substring(key.Length + 1);
			}
			return null;
		}

		/// <summary>
		/// Registers and confirms the number with the password "secret", logs it in and makes it the program's account.
		/// </summary>
		public void LogIn(string mobile)
		{
			Assert.Equal(0, new CooLProtocol1().registration(mobile, "secret", "101", "2", "V3"));
			Global.password = "secret";
			Assert.True(new CooLProtocol1().auth(mobile, Account(mobile, "code")));
			Assert.Equal((int)CooLProtocol1.LoginConst.LOGINOK, new CooLProtocol1().login(mobile, "secret"));
			Global.mobileNo = mobile;
			Global.isLogin = true;
		}

		/// <summary>
		/// Stops the gateway; an account logged in through it is logged out with it, so that no later main window
		/// keeps talking to a server that is gone.
		/// </summary>
		public void Dispose()
		{
			Global.isLogin = false;
			Stop();
			Directory.Delete(Data, true);
		}
	}
}
