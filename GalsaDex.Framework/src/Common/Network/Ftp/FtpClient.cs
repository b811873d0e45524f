/*
 * Wraps an EnterpriseDT FTPClient behind IFtpClient. Connect builds the underlying client,
 * connects and logs in with retries, and caches its arguments so Reconnect can drop the session
 * and rebuild it. Every other operation first checks for a live connection and throws FtpException
 * when there is none, and it wraps library errors in the same type. Uploads and downloads store a
 * direction and a byte total in shared fields before calling the library. The BytesTransferred
 * handler reads those fields to turn byte counts into percentage events for file upload, file
 * download or whole-folder upload. Folder upload and directory deletion recurse through local or
 * remote trees, moving the remote working directory as they go.
 */
using System;
using System.Text;
using System.IO;
using System.Net.Sockets;

using GalsaDex.Framework.IO;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Common.Delegates;

using EnterpriseDT.Net.Ftp;

namespace GalsaDex.Framework.Common.Network.Ftp
{
	public class FtpClient : IFtpClient
	{
		#region Private Variables
		/// <summary>
		/// Created by Connect and set to null only by Reconnect; every operation other than Connect
		/// needs it to be non-null and connected.
		/// </summary>
		private FTPClient _ftpClient = null;
		/// <summary>
		/// Defaults used by the shorter Connect overloads; each rebuild of the client overwrites
		/// them with the requested modes.
		/// </summary>
		private FtpConnectionMode _connectionMode = FtpConnectionMode.Passive;
		private FtpTransferMode _transferMode = FtpTransferMode.Binary;
		/// <summary>
		/// Read by the BytesTransferred handler to choose which percentage event to raise; each
		/// transfer method sets it before starting.
		/// </summary>
		private FtpTransferingDirection _currentTransferDirection = FtpTransferingDirection.UploadingFile;

		/// <summary>
		/// Byte total of the transfer in progress, used as the divisor for the per-file percentage.
		/// </summary>
		private long _currentTransferSize = 0;
		/// <summary>
		/// Default control port for the shorter Connect overloads; replaced by the port of the last
		/// rebuilt client.
		/// </summary>
		private int _port = 21;
		/// <summary>
		/// Progress counters for UploadFolder: files sent so far, and the deep count of files under
		/// the local folder.
		/// </summary>
		private int _folderFilesUploaded = 0;
		private int _folderTotalFiles = 0;
		/// <summary>
		/// Passed as given to the library's Timeout by the overloads that take no timeout argument.
		/// </summary>
		private int _timeout = 0;
		/// <summary>
		/// Extra attempts after the first, applied to both connect and login, so 0 gives one
		/// attempt and 2 gives three.
		/// </summary>
		private int _retries = 0;
		/// <summary>
		/// Seconds slept between attempts, multiplied by 1000 for Thread.Sleep; the default of 10
		/// waits 10000 ms.
		/// </summary>
		private int _retryWait = 10;

		// cache last connect details
		private string _lastConnectionServer;
		private int _lastConnectionPort;
		private string _lastConnectionUserName;
		private string _lastConnectionPassword;
		private FtpConnectionMode _lastConnectionConnectionMode;
		private FtpTransferMode _lastConnectionTransferMode;
		private int _lastConnectionTimeout;
		#endregion

		#region Public Methods
		/// <summary>
		/// Takes the port, modes and timeout from the default fields, which after a first connect
		/// hold that connection's port and modes.
		/// </summary>
		public void Connect(string server, string userName, string password)
		{
			Connect(server, _port, userName, password, _connectionMode, _transferMode, _timeout);
		}

		public void Connect(string server, string userName, string password, int timeout)
		{
			Connect(server, _port, userName, password, _connectionMode, _transferMode, timeout);
		}

		public void Connect(string server, int port, string userName, string password, FtpConnectionMode connectionMode, FtpTransferMode transferMode)
		{
			Connect(server, port, userName, password, connectionMode, transferMode, _timeout);
		}

		/// <summary>
		/// Only the first call, or the first after Reconnect clears the client, builds the client
		/// and applies host, port, modes and timeout. A call made while the client is not connected
		/// rebuilds it the same way. Later calls while connected just cache the new details. The
		/// cached details are what Reconnect uses.
		/// </summary>
		public void Connect(string server, int port, string userName, string password, FtpConnectionMode connectionMode, FtpTransferMode transferMode, int timeout)
		{
			// cache last connection details
			_lastConnectionServer = server;
			_lastConnectionPort = port;
			_lastConnectionUserName = userName;
			_lastConnectionPassword = password;
			_lastConnectionConnectionMode = connectionMode;
			_lastConnectionTransferMode = transferMode;
			_lastConnectionTimeout = timeout;
			
			if (_ftpClient == null || !_ftpClient.IsConnected)
			{
				_port = port;
				// Each rebuild makes a new library instance, so the progress handler and every
				// setting below must be attached to it again.
				_ftpClient = new FTPClient();
				_ftpClient.BytesTransferred += new BytesTransferredHandler(_ftpClient_BytesTransferred);
				// Both are 1024 bytes, so bytes-transferred callbacks and the percentage events
				// built from them come in steps of about 1 KB.
				_ftpClient.TransferBufferSize = 1024;
				_ftpClient.TransferNotifyInterval = 1024;
				_ftpClient.RemoteHost = server;
				_ftpClient.ControlPort = port;
				// The shorter overloads pass the _timeout field here, which is 0 as initialised.
				_ftpClient.Timeout = timeout;

				_connectionMode = connectionMode;

				// We set the connectmode to either active (PORT) or passive(PASV). PASV mode establishes the data connections from the client machine. Useful for NAT/firewall environments.
				if (_connectionMode == FtpConnectionMode.Active)
				{
					_ftpClient.ConnectMode = FTPConnectMode.ACTIVE;
				}
				else
				{
					_ftpClient.ConnectMode = FTPConnectMode.PASV;
				}

				try
				{
					// The attempt count is Retries plus one. For example, Retries 2 allows up to
					// three Connect calls, and each failed attempt, the last included, raises
					// WaitingToRetry and sleeps RetryWait seconds.
					int retries = _retries + 1;
					System.Exception exception = null;

					for (int i = 0; i < retries; i++)
					{
						try
						{
							Console.WriteLine("FTP Connecting to server...");
							this._ftpClient.Connect();
							// Clearing the stored exception marks success, so nothing is rethrown
							// after the loop.
							exception = null;
							break;
						}
						catch (Exception ex)
						{
							exception = ex;

							if (ex is SocketException)
							{
								// A socket error code of 11001 leaves the loop at once, with no
								// wait, so no further attempts are made.
								if (((SocketException)ex).ErrorCode == 11001) // unable to resolve host
								{
									break;
								}
							}

							// wait until next retry
							OnWaitingToRetry();
							System.Threading.Thread.Sleep(_retryWait * 1000);
						}
					}

					// The last failure is rethrown here so the outer catch wraps it; any failure
					// in this block surfaces as FtpConnectionFailedException with the original as
					// its inner exception.
					if (exception != null) throw exception;
				}
				catch (Exception ex)
				{
					throw new FtpConnectionFailedException(string.Format("Unable to connect to the remote server because: {0}", ex.Message), ex);
				}

				try
				{
					// Login uses the same count and wait, but it retries on any error, rejected
					// credentials included.
					int retries = _retries + 1;
					System.Exception exception = null;

					for (int i = 0; i < retries; i++)
					{
						try
						{
							Console.WriteLine("FTP Logging into server...");
							this._ftpClient.Login(userName, password);
							exception = null;
							break;
						}
						catch (Exception ex)
						{
							exception = ex;

							// wait until next retry
							OnWaitingToRetry();
							System.Threading.Thread.Sleep(_retryWait * 1000);
						}
					}

					if (exception != null) throw exception;
				}
				catch (Exception ex)
				{
					// Wraps the last login error with it as the inner exception, so callers can
					// tell a login failure from a connection failure by the exception type.
					throw new FtpLoginFailedException(string.Format("Unable to login to the remote server because: {0}", ex.Message), ex);
				}

				// The transfer type is applied only after a successful login, so the TransferMode
				// property keeps its old value when login fails.
				_transferMode = transferMode;

				// We set the transfer type to either Binary or Ascii
				if (_transferMode == FtpTransferMode.Ascii)
				{
					_ftpClient.TransferType = FTPTransferType.ASCII;
				}
				else
				{
					_ftpClient.TransferType = FTPTransferType.BINARY;
				}
			}
		}

		/// <summary>
		/// try to re-establish the connection.
		/// </summary>
		public void Reconnect()
		{
			// Does nothing unless a client exists. Dropping the
			// client forces Connect to rebuild it from the cached details.
			if (this._ftpClient != null)
			{
				Console.WriteLine("FTP Reconnecting...");
				Disconnect();
				_ftpClient = null;
				Connect(_lastConnectionServer, _lastConnectionPort, _lastConnectionUserName, _lastConnectionPassword, _lastConnectionConnectionMode, _lastConnectionTransferMode, _lastConnectionTimeout);
			}
		}

		/// <summary>
		/// Throws FtpException both when there is no live connection and when the PWD call itself
		/// fails.
		/// </summary>
		public string GetCurrentWorkingDirectory()
		{
			string ret = "";

			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					ret = this._ftpClient.Pwd();
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to get the current working directory because: {0}", ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to get the current working directory because the Connect() method has not been called."));
			}

			return ret;
		}

		public void ChangeWorkingDirectory(string remoteDirectory)
		{
			this.ChangeWorkingDirectory(remoteDirectory, false);
		}

		/// <summary>
		/// Tries a plain ChDir first; only when that fails with FTPException and
		/// createIfDoesNotExist is set does it walk and create the path. Exceptions of other types
		/// pass out unwrapped.
		/// </summary>
		public void ChangeWorkingDirectory(string remoteDirectory, bool createIfDoesNotExist)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					this._ftpClient.ChDir(remoteDirectory);
				}
				catch (FTPException ex)
				{
					// Builds the path one segment at a time from the current directory. "/a/b/"
					// becomes "", "a", "b", so a leading '/' starts at the root. A relative path
					// starts where the session already is. MkDir errors are ignored; a ChDir error
					// throws FtpException, leaving the session in the deepest folder it entered.
					if (createIfDoesNotExist)
					{
						// split the directory path into pieces so as to create the folder structure if nessecary
						if (remoteDirectory.EndsWith("/")) remoteDirectory = remoteDirectory.TrimEnd(new char[]{'/'});
						string[] folders = remoteDirectory.Split(new char[]{'/'});

						foreach (string folder in folders)
						{
							if (folder.Length == 0)
							{
								this._ftpClient.ChDir("/"); // the folder structure began with a '/'
							}
							else
							{
								try
								{
									this._ftpClient.MkDir(folder); // this will throw an exception if the folder already exists, but we catch and ignore it
								}
								catch (FTPException)
								{
								}

								try
								{
									this._ftpClient.ChDir(folder);
								}
								catch (FTPException ex2)
								{
									throw new FtpException(string.Format("Unable to change working directory because: {0}", ex2.Message), ex2);
								}
							}
						}
					}
					else
					{
						throw new FtpException(string.Format("Unable to change working directory because: {0}", ex.Message), ex);
					}
				}
			}
			else
			{
				throw new FtpException("Unable to change working directory because the Connect() method has not been called.");
			}
		}
		
		/// <summary>
		/// Checks the local file before the connection, so a missing file is reported even when not
		/// connected. The file length is stored before Put so the progress handler has a divisor.
		/// </summary>
		public void UploadFile(string localFilePath, string remoteFilePath)
		{
			if (File.Exists(localFilePath))
			{
				FileInfo localFile = new FileInfo(localFilePath);

				if (this._ftpClient != null && this._ftpClient.IsConnected)
				{
					try
					{
						this._currentTransferDirection = FtpTransferingDirection.UploadingFile;
						this._currentTransferSize = localFile.Length;
						this._ftpClient.Put(localFilePath, remoteFilePath); // upload the file
					}
					catch (Exception ex)
					{
						throw new FtpException(string.Format("Unable to upload file '{0}' to '{1}' because: {2}", localFilePath, remoteFilePath, ex.Message), ex);
					}
				}
				else
				{
					throw new FtpException(string.Format("Unable to upload file '{0}' to '{1}' because the Connect() method has not been called.", localFilePath, remoteFilePath));
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to upload file '{0}' to '{1}' because the local file does not exist.", localFilePath, remoteFilePath));
			}
		}

		/// <summary>
		/// Works like the path overload but sends the array; its length is the progress divisor.
		/// </summary>
		public void UploadFile(byte[] bytes, string remoteFilePath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					this._currentTransferDirection = FtpTransferingDirection.UploadingFile;
					this._currentTransferSize = bytes.Length;
					this._ftpClient.Put(bytes, remoteFilePath); // upload the file
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to upload to '{0}' because: {1}", remoteFilePath, ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to upload to '{0}' because the Connect() method has not been called.", remoteFilePath));
			}
		}

		/// <summary>
		/// Asks the server for the remote size before Get, one extra command, so the download
		/// percentage has a divisor; a failure of either call is wrapped as FtpException.
		/// </summary>
		public void DownloadFile(string localFilePath, string remoteFilePath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					this._currentTransferDirection = FtpTransferingDirection.DownloadingFile;
					this._currentTransferSize = this._ftpClient.Size(remoteFilePath);
					Console.WriteLine("FTP Downloading file...");
					this._ftpClient.Get(localFilePath, remoteFilePath); // download the file
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to download file '{0}' to '{1}' because: {2}", localFilePath, remoteFilePath, ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to download file '{0}' to '{1}' because the Connect() method has not been called.", localFilePath, remoteFilePath));
			}
		}

		/// <summary>
		/// Library errors are wrapped as FtpException with the remote path in the message.
		/// </summary>
		public void DeleteFile(string remoteFilePath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Deleting file...");
					this._ftpClient.Delete(remoteFilePath);
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to delete the remote file '{0}' because: {1}", remoteFilePath, ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to delete the remote file '{0}' because the Connect() method has not been called.", remoteFilePath));
			}
		}

		public void DeleteDirectory(string remoteDirectoryPath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Deleting folder...");
					this._ftpClient.RmDir(remoteDirectoryPath);
				}
				catch (FTPException ex)
				{
					if (ex.ReplyCode == 550)
					{
						// the directory is not empty, let's try deleting the contents first and then the directory
						try
						{
							// Lists one level, deletes each file, then calls DeleteDirectory on
							// each subfolder, which clears deeper levels through this same 550
							// path; only after that is RmDir tried again.
							IFtpFolder ftpFolder = this.GetDirectoryContents(remoteDirectoryPath);

							foreach (FtpFile ftpFile in ftpFolder.Files)
							{
								DeleteFile(ftpFile.FullPath);
							}

							foreach (FtpFolder subFtpFolder in ftpFolder.SubFolders)
							{
								DeleteDirectory(subFtpFolder.FullPath);
							}
						}
						catch (Exception ex2)
						{
							// Errors from nested deletions arrive already wrapped and are wrapped
							// once more, so messages nest one level per depth of the tree.
							throw new FtpException(string.Format("Unable to delete the content of directory '{0}' because: {1}", remoteDirectoryPath, ex2.Message), ex2);
						}

						try
						{
							this._ftpClient.RmDir(remoteDirectoryPath);
						}
						catch (Exception ex2)
						{
							throw new FtpException(string.Format("Unable to delete the directory '{0}' because: {1}", remoteDirectoryPath, ex2.Message), ex2);
						}
					}
					else
					{
						throw new FtpException(string.Format("Unable to delete the remote directory '{0}' because: {1}", remoteDirectoryPath, ex.Message), ex);
					}
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to delete the remote directory '{0}' because the Connect() method has not been called.", remoteDirectoryPath));
			}
		}

		/// <summary>
		/// Lists one level only. Subfolder entries get a name, a path and permissions, but nothing
		/// here fills their own Files or SubFolders.
		/// </summary>
		public IFtpFolder GetDirectoryContents(string remoteDirectoryPath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Getting folder contents...");
					FTPFile[] ftpFiles = this._ftpClient.DirDetails(remoteDirectoryPath);

					FtpFolder ret = new FtpFolder();

					foreach (FTPFile ftpFile in ftpFiles)
					{
						// SafePath adds the separator. For example, "/pub" and "a.txt" give
						// "/pub/a.txt", and "/pub/" gives the same.
						string fullPath = this.SafePath(remoteDirectoryPath) + ftpFile.Name;

						if (ftpFile.Dir)
						{
							// Skips the '.' and '..' entries so that callers which recurse on
							// SubFolders, such as DeleteDirectory, do not revisit the same or
							// parent folder.
							if (ftpFile.Name != "." && ftpFile.Name != "..")
							{
								FtpFolder ftpFolder = new FtpFolder();
								ftpFolder.Name = ftpFile.Name;
								ftpFolder.FullPath = fullPath;
								ftpFolder.Permissions = ftpFile.Permissions;
								ret.SubFolders.Add(ftpFolder);
							}
						}
						else
						{
							FtpFile ftpFileLocal = new FtpFile();
							ftpFileLocal.Name = ftpFile.Name;
							ftpFileLocal.FullPath = fullPath;
							ftpFileLocal.Permissions = ftpFile.Permissions;
							ftpFileLocal.Size = ftpFile.Size;
							ftpFileLocal.TimeStamp = ftpFile.LastModified;
							ret.Files.Add(ftpFileLocal);
						}
					}

					return ret;
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to disconnect from the remote server because: {0}", ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException("Unable to disconnect because the Connect() method has not been called.");
			}
		}

		public void CreateDirectory(string remoteDirectoryPath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Creating folder...");
					this._ftpClient.MkDir(remoteDirectoryPath);
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to create the remote directory '{0}' because: {1}", remoteDirectoryPath, ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to create the remote directory '{0}' because the Connect() method has not been called.", remoteDirectoryPath));
			}
		}

		/// <summary>
		/// Uploads into the current remote working directory, not into a named remote folder. It
		/// resets the counters, sets the direction the progress handler reads, and returns the
		/// files-sent counter. When the local folder does not exist it uploads nothing and throws
		/// nothing.
		/// </summary>
		public int UploadFolder(string localFolderPath)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				if (Directory.Exists(localFolderPath))
				{
					// The total comes from a deep count so that the folder percentage covers all
					// nested files.
					this._folderTotalFiles = FileUtils.DeepCountFilesInFolder(localFolderPath);
					this._folderFilesUploaded = 0;

					this._currentTransferDirection = FtpTransferingDirection.UploadingFolder;

					try
					{
						Console.WriteLine("FTP Uploading folder...");
						UploadFolderInternal(localFolderPath);
					}
					catch (Exception ex)
					{
						throw new FtpException(string.Format("Unable to upload the folder '{0}' because: {1}", localFolderPath, ex.Message), ex);
					}
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to upload the folder '{0}' because the Connect() method has not been called.", localFolderPath));
			}

			return this._folderFilesUploaded;
		}

		/// <summary>
		/// internal recursive method to handle uploading folder contents
		/// </summary>
		/// <param name="localPath"></param>
		private void UploadFolderInternal(string localPath)
		{
			if (Directory.Exists(localPath))
			{
				// Files of a folder are sent before its subfolders, each under its bare file name
				// in the current remote directory.
				string[] localFiles = Directory.GetFiles(localPath);

				foreach (string localFilePath in localFiles)
				{
					// The size is refreshed for each file so the folder percentage can add the
					// share of the file in progress.
					this._currentTransferSize = FileUtils.GetFileSizeInBytes(localFilePath);
					this._ftpClient.Put(localFilePath, Path.GetFileName(localFilePath));

					this._folderFilesUploaded++;
				}

				string[] subFolders = Directory.GetDirectories(localPath);

				foreach (string subFolderPath in subFolders)
				{
					DirectoryInfo subFolder = new DirectoryInfo(subFolderPath);
					string folderName = subFolder.Name;

					// Enters the matching remote folder, creating it if missing, recurses, then
					// steps back with '..' so the caller's directory is in place for the next
					// sibling; an exception inside the recursion skips the step back.
					this.ChangeWorkingDirectory(folderName, true);
					UploadFolderInternal(subFolderPath);
					this.ChangeWorkingDirectory("..");
				}
			}
		}

		public void RenameFile(string oldFileName, string newFileName)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Renaming file...");
					this._ftpClient.Rename(oldFileName, newFileName);
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to rename the remote file '{0}' to '{1}' because: {2}", oldFileName, newFileName, ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to rename the remote file '{0}' to '{1}' because the Connect() method has not been called.", oldFileName, newFileName));
			}
		}

		public void RenameDirectory(string oldDirectoryName, string newDirectoryName)
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Renaming folder...");
					this._ftpClient.Rename(oldDirectoryName, newDirectoryName);
				}
				catch (Exception ex)
				{
					throw new FtpException(string.Format("Unable to rename the remote directory '{0}' to '{1}' because: {2}", oldDirectoryName, newDirectoryName, ex.Message), ex);
				}
			}
			else
			{
				throw new FtpException(string.Format("Unable to rename the remote directory '{0}' to '{1}' because the Connect() method has not been called.", oldDirectoryName, newDirectoryName));
			}
		}

		/// <summary>
		/// Sends QUIT only on a live connection and ignores any error from it. The client object is
		/// kept, so later calls rely on their IsConnected checks.
		/// </summary>
		public void Disconnect()
		{
			if (this._ftpClient != null && this._ftpClient.IsConnected)
			{
				try
				{
					Console.WriteLine("FTP Disconnecting...");
					this._ftpClient.Quit();
				}
				catch (Exception)
				{
				}
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Ensures the path ends with a '/'.
		/// </summary>
		/// <param name="path">A path.</param>
		/// <returns>The path, always ending in a '/'.</returns>
		private string SafePath(string path)
		{
			// For example, "dir" becomes "dir/", and "dir/" is returned unchanged.
			if (!path.EndsWith("/")) path += "/";

			return path;
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// The console line and the event both happen only when a subscriber is attached.
		/// </summary>
		protected void OnFileUploadPercentProcessedChanged(int percent)
		{
			if (FileUploadPercentProcessedChanged != null)
			{
				Console.WriteLine("FTP File uploading percentage changed: {0}...", percent);
				FileUploadPercentProcessedChanged(this, new GalsaDex.Framework.Common.Events.PercentProcessedChangedArgs(percent));
			}
		}

		protected void OnFileDownloadPercentProcessedChanged(int percent)
		{
			if (FileDownloadPercentProcessedChanged != null)
			{
				Console.WriteLine("FTP File downloading percentage changed: {0}...", percent);
				FileDownloadPercentProcessedChanged(this, new GalsaDex.Framework.Common.Events.PercentProcessedChangedArgs(percent));
			}
		}

		protected void OnFolderUploadPercentProcessedChanged(int percent)
		{
			if (FolderUploadPercentProcessedChanged != null)
			{
				Console.WriteLine("FTP Folder uploading percentage changed: {0}...", percent);
				FolderUploadPercentProcessedChanged(this, new GalsaDex.Framework.Common.Events.PercentProcessedChangedArgs(percent));
			}
		}

		/// <summary>
		/// Called before each retry sleep; unlike the percentage raisers, it writes its console
		/// line even with no subscriber.
		/// </summary>
		protected void OnWaitingToRetry()
		{
			Console.WriteLine("FTP Waiting to retry...");
			
			if (WaitingToRetry != null)
			{
				WaitingToRetry(this, new System.EventArgs());
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// delegate to handle bytes transferred event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _ftpClient_BytesTransferred(object sender, BytesTransferredEventArgs e)
		{
			// Percent of the current file; for example, 512 of 2048 bytes gives 25.
			int percentage = (int)Math.Round(((double)e.ByteCount / (double)this._currentTransferSize) * 100d);

			if (this._currentTransferDirection == FtpTransferingDirection.UploadingFile)
			{
				OnFileUploadPercentProcessedChanged(percentage);
			}
			else if (this._currentTransferDirection == FtpTransferingDirection.DownloadingFile)
			{
				OnFileDownloadPercentProcessedChanged(percentage);
			}
			else if (this._currentTransferDirection == FtpTransferingDirection.UploadingFolder)
			{
				// Folder percent is files done over total, plus the current file's share of one
				// file. For example, 3 of 10 done with the current file at 50 gives 30 + 5 = 35;
				// the result is capped at 100.
				int percentage2 = (int)Math.Round((float)this._folderFilesUploaded / (float)this._folderTotalFiles * 100f);
				percentage2 += (int)Math.Round((float)percentage / (float)this._folderTotalFiles);
				if (percentage2 > 100) percentage2 = 100;
				OnFolderUploadPercentProcessedChanged(percentage2);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// These modes and the port reflect the last time Connect built a client, not the latest
		/// cached Connect arguments.
		/// </summary>
		public FtpConnectionMode ConnectionMode
		{
			get { return this._connectionMode; }
		}

		public FtpTransferMode TransferMode
		{
			get { return this._transferMode; }
		}

		public int Port
		{
			get { return this._port; }
		}

		/// <summary>
		/// Read when the connect and login loops start, so it applies to the next Connect that
		/// builds a client.
		/// </summary>
		public int Retries
		{
			set
			{
				this._retries = value;
			}
			get
			{
				return this._retries;
			}
		}

		/// <summary>
		/// Measured in seconds, not milliseconds.
		/// </summary>
		public int RetryWait
		{
			set
			{
				this._retryWait = value;
			}
			get
			{
				return this._retryWait;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Raised from the BytesTransferred handler, so subscribers run inside that library
		/// callback while the transfer call is under way.
		/// </summary>
		public event PercentProcessedChangedHandler FileUploadPercentProcessedChanged;
		public event PercentProcessedChangedHandler FileDownloadPercentProcessedChanged;
		public event PercentProcessedChangedHandler FolderUploadPercentProcessedChanged;
		public event EventHandler WaitingToRetry;
		#endregion
	}
}
