// Stand-in for edtFTPnet (EnterpriseDT.Net.Ftp), which no registry serves. It holds only the
// members the framework's FtpClient calls and hands each to FluentFTP: Connect checks that the
// server answers, Login opens the FluentFTP session, and the remote commands, listings and
// transfers run on it. Replies that fail come back as FTPException with the server's reply code.
using System;
using System.IO;
using System.Net.Sockets;
using FluentFTP;
using FluentFTP.Exceptions;

namespace EnterpriseDT.Net.Ftp
{
	public enum FTPConnectMode
	{
		ACTIVE,
		PASV
	}

	public enum FTPTransferType
	{
		ASCII,
		BINARY
	}

	public class FTPException : Exception
	{
		private int _replyCode;

		public FTPException(string message, int replyCode) : base(message)
		{
			_replyCode = replyCode;
		}

		public int ReplyCode
		{
			get { return _replyCode; }
		}
	}

	public class BytesTransferredEventArgs : EventArgs
	{
		private long _byteCount;

		public BytesTransferredEventArgs(long byteCount)
		{
			_byteCount = byteCount;
		}

		/// <summary>
		/// The bytes of the current transfer moved so far.
		/// </summary>
		public long ByteCount
		{
			get { return _byteCount; }
		}
	}

	public delegate void BytesTransferredHandler(object sender, BytesTransferredEventArgs e);

	/// <summary>
	/// An entry of a remote directory listing.
	/// </summary>
	public class FTPFile
	{
		public string Name { get; internal set; }
		public string FullPath { get; internal set; }
		public bool Dir { get; internal set; }
		public long Size { get; internal set; }
		public DateTime LastModified { get; internal set; }
		public string Permissions { get; internal set; }
	}

	public class FTPClient
	{
		private FtpClient _session = null;
		private bool _reachable = false;

		public event BytesTransferredHandler BytesTransferred;

		public string RemoteHost { get; set; }
		public int ControlPort { get; set; } = 21;
		/// <summary>
		/// Milliseconds to wait for the server; with 0 FluentFTP keeps its own read and connect waits.
		/// </summary>
		public int Timeout { get; set; } = 120000;
		public FTPConnectMode ConnectMode { get; set; } = FTPConnectMode.PASV;
		public FTPTransferType TransferType { get; set; } = FTPTransferType.BINARY;
		public int TransferBufferSize { get; set; } = 4096;
		public int TransferNotifyInterval { get; set; } = 4096;

		public bool IsConnected
		{
			get { return _session != null ? _session.IsConnected : _reachable; }
		}

		/// <summary>
		/// Checks that the server takes a connection and greets with a 220 reply.
		/// </summary>
		public void Connect()
		{
			if (_session != null)
			{
				_session.Connect();
				return;
			}
			using (TcpClient tcp = new TcpClient())
			{
				if (!tcp.ConnectAsync(RemoteHost, ControlPort).Wait(Timeout > 0 ? Timeout : -1))
					throw new SocketException((int)SocketError.TimedOut);
				string greeting = new StreamReader(tcp.GetStream()).ReadLine() ?? "";
				if (!greeting.StartsWith("220"))
					throw new FTPException("The server did not greet: " + greeting, ParseCode(greeting));
			}
			_reachable = true;
		}

		public void Login(string user, string password)
		{
			FtpClient session = new FtpClient(RemoteHost, user, password, ControlPort);
			if (Timeout > 0)
				session.Config.ConnectTimeout = session.Config.ReadTimeout = Timeout;
			session.Config.DataConnectionType = ConnectMode == FTPConnectMode.ACTIVE ? FtpDataConnectionType.PORT : FtpDataConnectionType.PASV;
			session.Config.TransferChunkSize = TransferBufferSize;
			session.Config.DownloadDataType = session.Config.UploadDataType = TransferType == FTPTransferType.ASCII ? FtpDataType.ASCII : FtpDataType.Binary;
			Run(delegate { session.Connect(); return 0; });
			_session = session;
		}

		public void Quit()
		{
			if (_session != null)
			{
				_session.Disconnect();
				_session.Dispose();
				_session = null;
			}
			_reachable = false;
		}

		public string Pwd()
		{
			return Run(delegate { return _session.GetWorkingDirectory(); });
		}

		public void ChDir(string directory)
		{
			Command("CWD " + directory);
		}

		public void MkDir(string directory)
		{
			Command("MKD " + directory);
		}

		/// <summary>
		/// Removes an empty directory; a directory with content gives a 550 reply.
		/// </summary>
		public void RmDir(string directory)
		{
			Command("RMD " + directory);
		}

		public void Delete(string remoteFile)
		{
			Command("DELE " + remoteFile);
		}

		public void Rename(string from, string to)
		{
			Run(delegate { _session.Rename(from, to); return 0; });
		}

		public long Size(string remoteFile)
		{
			return Run(delegate { return _session.GetFileSize(remoteFile); });
		}

		public void Put(string localPath, string remoteFile)
		{
			Run(delegate { return _session.UploadFile(localPath, remoteFile, FtpRemoteExists.Overwrite, false, FtpVerify.None, Progress); });
		}

		public void Put(byte[] bytes, string remoteFile)
		{
			Run(delegate { return _session.UploadBytes(bytes, remoteFile, FtpRemoteExists.Overwrite, false, Progress); });
		}

		public void Get(string localPath, string remoteFile)
		{
			Run(delegate { return _session.DownloadFile(localPath, remoteFile, FtpLocalExists.Overwrite, FtpVerify.None, Progress); });
		}

		public FTPFile[] DirDetails(string directory)
		{
			FtpListItem[] items = Run(delegate { return _session.GetListing(directory); });
			FTPFile[] files = new FTPFile[items.Length];
			for (int i = 0; i < items.Length; i++)
			{
				files[i] = new FTPFile
				{
					Name = items[i].Name,
					FullPath = items[i].FullName,
					Dir = items[i].Type == FtpObjectType.Directory,
					Size = items[i].Size,
					LastModified = items[i].Modified,
					Permissions = items[i].RawPermissions
				};
			}
			return files;
		}

		private void Progress(FtpProgress progress)
		{
			if (BytesTransferred != null)
				BytesTransferred(this, new BytesTransferredEventArgs(progress.TransferredBytes));
		}

		private void Command(string command)
		{
			FtpReply reply = Run(delegate { return _session.Execute(command); });
			if (!reply.Success)
				throw new FTPException(reply.Message, ParseCode(reply.Code));
		}

		/// <summary>
		/// Runs a FluentFTP call, turning a refused command into FTPException with its reply code.
		/// </summary>
		private T Run<T>(Func<T> call)
		{
			if (_session == null && !_reachable)
				throw new FTPException("Not connected", 0);
			try
			{
				return call();
			}
			catch (FtpCommandException ex)
			{
				throw new FTPException(ex.Message, ParseCode(ex.CompletionCode));
			}
		}

		private static int ParseCode(string reply)
		{
			int code;
			return reply != null && reply.Length >= 3 && int.TryParse(reply.Substring(0, 3), out code) ? code : 0;
		}
	}
}
