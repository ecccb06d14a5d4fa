using System;
using System.IO;
using System.Net;

namespace LormeVik.Library
{
	/// <summary>
	/// FTP client for the upgrade download. Each of login, getFileSize and download makes its
	/// own request to the server; failures are thrown to the caller.
	/// </summary>
	public class FTPFactory
	{
		public bool debug = false;
		public bool logined = false;
		private string remoteHost = "";
		private string remoteUser = "anonymous";
		private string remotePass = "";
		private string remotePath = "";
		private bool binaryMode = true;

		public FTPFactory()
		{
		}

		public void setRemoteHost(string remoteHost)
		{
			this.remoteHost = remoteHost;
		}

		public void setRemoteUser(string remoteUser)
		{
			this.remoteUser = remoteUser;
		}

		public void setRemotePass(string remotePass)
		{
			this.remotePass = remotePass;
		}

		public void setBinaryMode(bool mode)
		{
			this.binaryMode = mode;
		}

		/// <summary>
		/// Logs in to the server and asks for the current directory.
		/// </summary>
		public void login()
		{
			this.logined = false;
			this.remotePath = "";
			this.request(WebRequestMethods.Ftp.PrintWorkingDirectory, "").Close();
			this.logined = true;
		}

		/// <summary>
		/// Changes to a directory below the current one; the later requests name files in it.
		/// </summary>
		public void chdir(string dirName)
		{
			this.remotePath = this.remotePath + dirName.Trim('/') + "/";
		}

		public long getFileSize(string fileName)
		{
			FtpWebResponse response = this.request(WebRequestMethods.Ftp.GetFileSize, fileName);
			long size = response.ContentLength;
			response.Close();
			return size;
		}

		/// <summary>
		/// Downloads a file of the current directory to a local file, written as it arrives.
		/// </summary>
		public void download(string remFileName, string locFileName)
		{
			FtpWebResponse response = this.request(WebRequestMethods.Ftp.DownloadFile, remFileName);
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(locFileName));
				using(Stream input = response.GetResponseStream())
				{
					using(FileStream output = new FileStream(locFileName, FileMode.Create, FileAccess.Write))
					{
						byte[] buffer = new byte[8192];
						int bytes;
						while((bytes = input.Read(buffer, 0, buffer.Length)) > 0)
						{
							output.Write(buffer, 0, bytes);
						}
					}
				}
			}
			finally
			{
				response.Close();
			}
		}

		public void close()
		{
			this.logined = false;
			this.remotePath = "";
		}

		private FtpWebResponse request(string method, string fileName)
		{
			FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + this.remoteHost + "/" + this.remotePath + fileName));
			ftp.Method = method;
			ftp.Credentials = new NetworkCredential(this.remoteUser, this.remotePass);
			ftp.UseBinary = this.binaryMode;
			ftp.KeepAlive = false;
			FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();
			if(this.debug)
			{
				Console.WriteLine(method + " " + ftp.RequestUri + ": " + response.StatusDescription);
			}
			return response;
		}
	}
}
