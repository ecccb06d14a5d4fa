// Stand-in for the upgrade FTP server: read-only files under <data>/ftp for LormeVik.Library.FTPFactory (FtpWebRequest).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Gateway
{
	/// <summary>
	/// One FTP session per connection: any user and password, passive data connections on 127.0.0.1, downloads only.
	/// </summary>
	public class FtpServer
	{
		/// <summary>
		/// Serves the files under one root folder over FTP. Start sets the static root that every
		/// session shares, so it must run before any session. A background thread accepts control
		/// connections and gives each one its own session and thread, which reads commands line by
		/// line. RETR needs a PASV first: it sends the whole file over one connection to that
		/// loopback listener, then closes the listener, so each later download needs a new PASV.
		/// </summary>
		private static string root;
		private Socket control;
		private StreamReader reader;
		private string current = "/";
		private TcpListener passive = null;

		public static void Start(string rootFolder, int port)
		{
			root = Path.GetFullPath(rootFolder);
			Directory.CreateDirectory(root);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread thread = new Thread(new ParameterizedThreadStart(Accept));
			thread.IsBackground = true;
			thread.Start(listener);
			Console.WriteLine("FTP listening on 127.0.0.1:" + port);
		}

		private static void Accept(object state)
		{
			TcpListener listener = (TcpListener)state;
			while (true)
			{
				FtpServer session = new FtpServer();
				session.control = listener.AcceptSocket();
				Thread thread = new Thread(new ThreadStart(session.Run));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private void Run()
		{
			try
			{
				control.ReceiveTimeout = 60000;
				reader = new StreamReader(new NetworkStream(control), Encoding.UTF8);
				Send("220 Gateway FTP ready");
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int space = line.IndexOf(' ');
					string command = (space < 0 ? line : line.Substring(0, space)).ToUpper();
					string argument = space < 0 ? "" : line.Substring(space + 1);
					Server.Log("ftp " + (command == "PASS" ? "PASS ***" : line));
					if (command == "QUIT")
					{
						Send("221 Bye");
						break;
					}
					Do(command, argument);
				}
			}
			catch (Exception exp)
			{
				Server.Log("ftp: " + exp.Message);
			}
			finally
			{
				if (passive != null)
					passive.Stop();
				control.Close();
			}
		}

		private void Do(string command, string argument)
		{
			if (command == "USER")
				Send("331 Password required");
			else if (command == "PASS")
				Send("230 Logged in");
			else if (command == "OPTS" || command == "TYPE" || command == "NOOP")
				Send("200 OK");
			else if (command == "SYST")
				Send("215 UNIX Type: L8");
			else if (command == "PWD")
				Send("257 \"" + current + "\" is the current directory");
			else if (command == "CWD")
			{
				string path = Resolve(argument);
				if (path != null && Directory.Exists(Local(path)))
				{
					current = path;
					Send("250 Directory changed to " + current);
				}
				else
					Send("550 No such directory");
			}
			else if (command == "PASV")
			{
				if (passive != null)
					passive.Stop();
				passive = new TcpListener(IPAddress.Loopback, 0);
				passive.Start();
				int port = ((IPEndPoint)passive.LocalEndpoint).Port;
				Send(string.Format("227 Entering Passive Mode (127,0,0,1,{0},{1})", port / 256, port % 256));
			}
			else if (command == "SIZE")
			{
				string path = Resolve(argument);
				if (path != null && File.Exists(Local(path)))
					Send("213 " + new FileInfo(Local(path)).Length);
				else
					Send("550 No such file");
			}
			else if (command == "RETR")
				Retrieve(argument);
			else
				Send("502 Command not implemented");
		}

		private void Retrieve(string argument)
		{
			string path = Resolve(argument);
			if (path == null || !File.Exists(Local(path)))
			{
				Send("550 No such file");
				return;
			}
			if (passive == null)
			{
				Send("425 Use PASV first");
				return;
			}
			Send("150 Opening BINARY mode data connection");
			Socket data = passive.AcceptSocket();
			passive.Stop();
			passive = null;
			try
			{
				byte[] bytes = File.ReadAllBytes(Local(path));
				int sent = 0;
				while (sent < bytes.Length)
					sent += data.Send(bytes, sent, bytes.Length - sent, SocketFlags.None);
				data.Shutdown(SocketShutdown.Send);
			}
			finally
			{
				data.Close();
			}
			Server.Log("ftp sent " + path);
			Send("226 Transfer complete");
		}

		/// <summary>
		/// The FTP path of a name given relative to the current directory or absolute; null if it leaves the root.
		/// </summary>
		private string Resolve(string name)
		{
			if (name.IndexOf('\\') >= 0)
				return null;
			string path = name.StartsWith("/") ? name : current + "/" + name;
			string result = "";
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0 || part == ".")
					continue;
				// A ".." part rejects the whole name instead of moving up a level, so a path can
				// never leave the root.
				if (part == "..")
					return null;
				result = result + "/" + part;
			}
			return result.Length == 0 ? "/" : result;
		}

		private static string Local(string path)
		{
			return Path.Combine(root, path.TrimStart('/'));
		}

		private void Send(string reply)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(reply + "\r\n");
			control.Send(bytes);
		}
	}
}
