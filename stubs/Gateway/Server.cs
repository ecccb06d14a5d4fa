// Stand-in for the gateway server that LormeVik.CooLProtocol1 talks to: connections, packets and the service registry.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Gateway
{
	/// <summary>
	/// Does one service: reads what it needs from the request, replies on the connection.
	/// </summary>
	public delegate void ServiceHandler(Connection connection, Request request);

	/// <summary>
	/// The program: listens on 127.0.0.1, one thread per connection, one request per connection.
	/// </summary>
	public class Server
	{
		public static string DataFolder;
		private static Hashtable handlers = new Hashtable();
		private static object logLock = new object();

		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.WriteLine("usage: mono Gateway.exe <data folder> <port> [<ftp port>]");
				return 1;
			}
			DataFolder = Path.GetFullPath(args[0]);
			Directory.CreateDirectory(DataFolder);
			int port = int.Parse(args[1]);

			AccountServices.Register();
			InfoServices.Register();
			AddressBookServices.Register();
			SmsServices.Register();
			UploadServices.Register();
			ImServices.Register();
			FileServices.Register();
			ScheduleServices.Register();
			HistoryServices.Register();

			if (args.Length > 2)
				FtpServer.Start(Path.Combine(DataFolder, "ftp"), int.Parse(args[2]));

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("Gateway listening on 127.0.0.1:" + port);
			while (true)
			{
				Socket socket = listener.AcceptSocket();
				Thread thread = new Thread(new ParameterizedThreadStart(Serve));
				thread.IsBackground = true;
				thread.Start(socket);
			}
		}

		/// <summary>
		/// Registers the handler of a service number.
		/// </summary>
		public static void Add(int service, ServiceHandler handler)
		{
			handlers[service] = handler;
		}

		public static void Log(string text)
		{
			lock (logLock)
			{
				Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
			}
		}

		private static void Serve(object state)
		{
			Connection connection = new Connection((Socket)state);
			try
			{
				Request request = connection.ReadRequest(false);
				if (request == null)
					return;

				Log(string.Format("service {0} from {1}{2}", request.Service, request.Mobile, request.Http ? " (HTTP)" : ""));
				ServiceHandler handler = (ServiceHandler)handlers[request.Service];
				if (handler == null)
				{
					Log("service " + request.Service + " unknown: E0011");
					connection.ReplyText(request, "E0011");
				}
				else
					handler(connection, request);
			}
			catch (Exception exp)
			{
				Log("connection: " + exp.Message);
			}
			finally
			{
				connection.Close();
			}
		}
	}

	/// <summary>
	/// One request packet as CooLProtocol1.pack() builds it.
	/// </summary>
	public class Request
	{
		public bool Http;
		public int Version;
		public string ClientId;
		public string Build;
		public uint Session;
		public int Service;
		public int DataType;
		public string Mobile;
		public string Password;
		public string Destination;
		public byte[] Data;

		/// <summary>
		/// The data as text, decoded by its dataType (1 and 9 ASCII, 2 UTF-16LE, 8 UTF-8; binary as UTF-8).
		/// </summary>
		public string Text
		{
			get
			{
				if (DataType == 1 || DataType == 9)
					return Encoding.ASCII.GetString(Data);
				if (DataType == 2)
					return Encoding.Unicode.GetString(Data);
				return Encoding.UTF8.GetString(Data);
			}
		}
	}

	/// <summary>
	/// One client connection: reads request packets (plain or HTTP form) and writes response packets.
	/// </summary>
	public class Connection
	{
		// The client's values (Global.ACKBLOCK, Global.MAX_UPLOAD_FILESIZE); the HTTP sizes are fixed by CooLProtocol1.
		public const int ACKBLOCK = 65536;
		public const int MAX_DATA = 100 * 1024 * 1024;
		public const int HTTP_REQUEST_PREAMBLE = 178;
		public const int HTTP_RESPONSE_HEADER = 150;
		public const string GO_AHEAD = "M0301";

		private Socket socket;
		public bool Http = false;

		public Connection(Socket socket)
		{
			this.socket = socket;
			this.socket.ReceiveTimeout = 60000;
			this.socket.SendTimeout = 60000;
		}

		/// <summary>
		/// Reads the next request packet. Null when the client closed the connection before sending one.
		/// In ACK mode the data is answered with "M0301" at each multiple of ACKBLOCK (status 1 at its end).
		/// </summary>
		public Request ReadRequest(bool ackMode)
		{
			byte[] first = new byte[4];
			int got = socket.Receive(first, 0, 4, SocketFlags.None);
			if (got < 1)
				return null;
			ReadExactly(first, got, 4 - got);

			byte[] header = new byte[31];
			if (Encoding.ASCII.GetString(first) == "POST")
			{
				// Text up to the blank line, the 31-byte header, then padding up to 178 bytes.
				Http = true;
				int length = 4;
				int matched = 0;
				byte[] one = new byte[1];
				string end = "\r\n\r\n";
				while (matched < 4)
				{
					ReadExactly(one, 0, 1);
					length++;
					if (one[0] == (byte)end[matched])
						matched++;
					else
						matched = one[0] == (byte)'\r' ? 1 : 0;
					if (length > 4096)
						throw new IOException("HTTP request header too long");
				}
				ReadExactly(header, 0, 31);
				int padding = HTTP_REQUEST_PREAMBLE - length - 31;
				if (padding > 0)
					ReadExactly(new byte[padding], 0, padding);
			}
			else
			{
				Http = false;
				Array.Copy(first, header, 4);
				ReadExactly(header, 4, 27);
			}

			Request request = new Request();
			request.Http = Http;
			request.Version = header[0];
			request.ClientId = Encoding.ASCII.GetString(header, 1, 8);
			request.Build = Encoding.ASCII.GetString(header, 9, 8);
			request.Session = BitConverter.ToUInt32(header, 17);
			int destinationSize = BitConverter.ToUInt16(header, 21);
			uint dataSize = BitConverter.ToUInt32(header, 23);
			request.Service = header[27];
			request.DataType = BitConverter.ToUInt16(header, 29);
			if (dataSize > MAX_DATA)
				throw new IOException("request data too large: " + dataSize);

			byte[] auth = new byte[32];
			ReadExactly(auth, 0, 32);
			request.Mobile = AsciiField(auth, 1, 21);
			request.Password = AsciiField(auth, 22, 10);

			byte[] destination = new byte[destinationSize];
			ReadExactly(destination, 0, destinationSize);
			request.Destination = Encoding.UTF8.GetString(destination);

			request.Data = new byte[dataSize];
			if (!ackMode)
				ReadExactly(request.Data, 0, (int)dataSize);
			else
			{
				int done = 0;
				while (done < dataSize)
				{
					int next = (done / ACKBLOCK + 1) * ACKBLOCK;
					if (next > dataSize)
						next = (int)dataSize;
					ReadExactly(request.Data, done, next - done);
					done = next;
					if (done % ACKBLOCK == 0)
						Reply(request, done == dataSize ? 1 : 0, 1, Encoding.ASCII.GetBytes(GO_AHEAD));
				}
			}
			return request;
		}

		/// <summary>
		/// Sends one response packet: the 15-byte header and the payload in one write,
		/// after a 150-byte HTTP response header when the request came in the HTTP form.
		/// </summary>
		public void Reply(Request request, int status, int dataType, byte[] payload)
		{
			MemoryStream packet = new MemoryStream();
			if (Http)
			{
				string head = "HTTP/1.1 200 OK\r\nContent-Type: application/octet-stream\r\nContent-Length: "
					+ (15 + payload.Length) + "\r\nConnection: close\r\n";
				string filler = "X-Filler: ";
				filler = filler + new string('x', HTTP_RESPONSE_HEADER - head.Length - filler.Length - 4) + "\r\n\r\n";
				byte[] http = Encoding.ASCII.GetBytes(head + filler);
				packet.Write(http, 0, http.Length);
			}
			byte[] header = new byte[15];
			header[0] = 2;
			BitConverter.GetBytes(request.Session).CopyTo(header, 1);
			BitConverter.GetBytes((uint)payload.Length).CopyTo(header, 7);
			header[11] = (byte)(request.Service & 0x7F);
			header[12] = (byte)status;
			header[13] = (byte)(dataType & 0xFF);
			header[14] = (byte)((dataType >> 8) & 0xFF);
			packet.Write(header, 0, 15);
			packet.Write(payload, 0, payload.Length);

			byte[] bytes = packet.ToArray();
			int sent = 0;
			while (sent < bytes.Length)
				sent += socket.Send(bytes, sent, bytes.Length - sent, SocketFlags.None);
		}

		/// <summary>
		/// A code or text as the final packet, ASCII (dataType 1).
		/// </summary>
		public void ReplyText(Request request, string text)
		{
			Reply(request, 1, 1, Encoding.ASCII.GetBytes(text));
		}

		/// <summary>
		/// "M0301" with status 0: the client sends its next request packet on this connection.
		/// </summary>
		public void GoAhead(Request request)
		{
			Reply(request, 0, 1, Encoding.ASCII.GetBytes(GO_AHEAD));
		}

		public void Close()
		{
			try
			{
				socket.Shutdown(SocketShutdown.Send);
				byte[] rest = new byte[4096];
				while (socket.Available > 0)
					socket.Receive(rest);
			}
			catch (Exception)
			{
			}
			socket.Close();
		}

		private void ReadExactly(byte[] buffer, int offset, int count)
		{
			while (count > 0)
			{
				int got = socket.Receive(buffer, offset, count, SocketFlags.None);
				if (got < 1)
					throw new EndOfStreamException("connection closed by the client");
				offset += got;
				count -= got;
			}
		}

		private static string AsciiField(byte[] bytes, int offset, int size)
		{
			int length = 0;
			while (length < size && bytes[offset + length] != 0)
				length++;
			return Encoding.ASCII.GetString(bytes, offset, length);
		}
	}
}
