/*
 * Uploads one local file by FTP into a folder on a remote server, as a step in a workflow. The
 * settings are kept as plain strings and numbers, shown as tagged properties for a settings
 * editor. At run time InternalApply expands variable tags in the settings, tidies the remote path
 * and checks that no value is empty. It then connects, changes to the remote folder, uploads the
 * file and disconnects. PreProcessing, Apply and PostProcessing each run that upload only when
 * their matching inherited flag is set, and FTP progress is passed on through PercentageChanged.
 */
using System;
using System.IO;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.Common.Network.Ftp;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.Imaging;

namespace GalsaDex.Framework.IO.Processors
{
	/// <summary>
	/// Uploads a file to a folder on an FTP server.
	/// </summary>
	[Serializable]
	public class FTPUploadFile : ProcessorWithPrePostSupport, IWorkFlowProcessor, IDisposable, IFtpFolderConnector
	{
		#region "- Variables -"
		/// <summary>
		/// The text settings start as empty strings rather than null, so the Length checks in
		/// IsValid and InternalApply work on a new instance.
		/// </summary>
		private string _filePath = "";
		private string _remoteServer = "";
		private string _userName = "";
		private string _password = "";
		private string _remoteFolderPath = "";
		/// <summary>
		/// Passive mode and port 21 are the defaults when nothing else is set.
		/// </summary>
		private FtpConnectionMode _mode = FtpConnectionMode.Passive;
		private int _port = 21;
		#endregion

		#region "- Constructors -"
		public FTPUploadFile() { }
		/// <summary>
		/// The constructor only stores values through the properties and checks nothing, so call
		/// IsValid before running.
		/// </summary>
		public FTPUploadFile(string filePath, string remoteServer, string userName, string password, string remoteFolderPath, FtpConnectionMode mode, int port)
		{
			FilePath = filePath;
			RemoteServer = remoteServer;
			UserName = userName;
			Password = password;
			RemoteFolderPath = remoteFolderPath;
			ConnectionMode = mode;
			Port = port;
		}
		#endregion
		#region -- Base implementation --
		/// <summary>
		/// Name, Description and CategoryPath return fixed text and are hidden from property grids
		/// by Browsable(false).
		/// </summary>
		[PropertyInfo("Name", 
			 "The name of this image procesing action.",
			 "Standard", null, 100)]
		[System.ComponentModel.Browsable(false)]
		public string Name
		{
			get
			{
				return "FTP Upload File";
			}
		}
		[PropertyInfo("Description", 
			 "A description of what this image procesing action will do.",
			 "Standard", null, 101)]
		[System.ComponentModel.Browsable(false)]
		public string Description
		{
			get
			{
				return "Uploads a given file to an FTP server.";
			}
		}
		[PropertyInfo("Category Path", 
			 "A suggested category of this image processing action.",
			 "Standard", null, 102)]
		[System.ComponentModel.Browsable(false)]
		public string CategoryPath
		{
			get
			{
				return "FTP";
			}
		}
		#endregion

		#region -- Properties --

		/// <summary>
		/// The values below are stored exactly as entered, tags included; tags are expanded only
		/// when InternalApply runs.
		/// </summary>
		[PropertyInfo("File To Upload", 
			 "The full path of the file to upload.",
			 "Basic Settings", null, 0, typeof(FilePathHint))]
		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		[PropertyInfo("Remote Server", 
			 "The address of the ftp site to connect to.",
			 "Basic Settings", null, 1)]
		public string RemoteServer
		{
			get { return _remoteServer; }
			set { _remoteServer = value; }
		}

		[PropertyInfo("User Name", 
			 "The user name of the account to use to login as.",
			 "Basic Settings", null, 2)]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		[PropertyInfo("Password", 
			 "The password of the account to use to login as.",
			 "Basic Settings", null, 3, true, false)]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		[PropertyInfo("Remote Folder Path",
			 "The path of the folder on the remote server.",
			 "Basic Settings", null, 4, typeof(FTPRemotePathHint))]
		public string RemoteFolderPath
		{
			get { return _remoteFolderPath; }
			set { _remoteFolderPath = value; }
		}

		[PropertyInfo("Mode",
			 "Defines the file transfer mode, select either Passive or Active.",
			 "Advanced Settings", null, 5)]
		public FtpConnectionMode ConnectionMode
		{
			get { return _mode; }
			set { _mode = value; }
		}
		[PropertyInfo("Port",
			 "The port to use when connecting to the remote server, the default is 21.",
			 "Advanced Settings", null, 6)]
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}

		#endregion

		#region "- void PreProcessing() -"
		public void PreProcessing()
		{
			// Runs the upload before processing only if the inherited _applyBeforeProcessing flag
			// is set.
			if (_applyBeforeProcessing)
				InternalApply();
		}
		#endregion

		#region "- override void Apply() -"
		public override void Apply()
		{
			// Runs the upload on every Apply call only if the inherited _applyEveryTime flag is
			// set.
			if (_applyEveryTime)
				InternalApply();
		}
		#endregion
		#region -- void PostProcessing() --
		public void PostProcessing()
		{
			// Runs the upload after processing only if the inherited _applyAfterProcessing flag is
			// set.
			if (_applyAfterProcessing)
				InternalApply();
		}
		#endregion

		#region -- void InternalApply() --
		private void InternalApply()
		{
			PercentageChanged(0);
			// Tags are expanded from _variables into locals on every run, so the stored fields
			// keep their tags and can give different values each run. The port and mode are used
			// as stored.
			string filePath = GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(_filePath, _variables);
			string remoteServer = GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(_remoteServer, _variables);
			string remoteFolderPath = GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(_remoteFolderPath, _variables);
			string userName = GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(_userName, _variables);
			string password = GalsaDex.Framework.WorkFlowManagement.VariableUtils.ReplaceVariableTags(_password, _variables);

			// Windows-style separators become FTP ones and doubled slashes are merged, for example
			// "in\\daily" becomes "in//daily" and then "in/daily".
			remoteFolderPath = remoteFolderPath.Replace("\\", "/");
			remoteFolderPath = remoteFolderPath.Replace("//", "/");

			#region -- Check preconditions --
			// These checks run after expansion, so a tag that expands to nothing is reported here
			// even though IsValid accepted the setting.
			if (filePath.Length == 0)
				ThrowException(new ProcessingException("Unable to upload the file because the path is empty.", this));

			if (remoteServer.Length == 0)
				ThrowException(new ProcessingException("Unable to upload the file because the remote server is empty.", this));

			if (remoteFolderPath.Length == 0)
				ThrowException(new ProcessingException("Unable to upload the file because the remote folder path is empty.", this));

			if (userName.Length == 0)
				ThrowException(new ProcessingException("Unable to upload the file because the user name is empty.", this));

			if (password.Length == 0)
				ThrowException(new ProcessingException("Unable to upload the file because the password is empty.", this));
			#endregion

			try
			{
				// The upload keeps the local file name, so "C:\out\a.jpg" is stored as "a.jpg" in
				// the remote folder.
				string remoteFileName = Path.GetFileName(filePath);

				MessageChanged("Connecting to FTP server...");

				IFtpClient client = new FtpClient();
				client.Connect(remoteServer, _port, userName, password, _mode, FtpTransferMode.Binary);
				// Upload progress from the client is passed on to the workflow through
				// ftp_PercentProcessedChanged.
				client.FileUploadPercentProcessedChanged += new Interfaces.Common.Delegates.PercentProcessedChangedHandler(ftp_PercentProcessedChanged);
				MessageChanged("Changing the remote folder...");

				#region "- Changing to remote directory -"
				try
				{
					// A folder-change failure gets its own message naming the folder path as the
					// cause, instead of the general upload message below.
					client.ChangeWorkingDirectory(remoteFolderPath, true);
				}
				catch (FtpException fe)
				{
					ThrowException(new ProcessingException("Unable to upload the file '" + filePath + "' beacuase the remote folder path was invalid.", this, fe));
				}
				#endregion

				MessageChanged("Uploading file...");
				client.UploadFile(filePath, remoteFileName);

				#region "- Cleaning up -"
				client.Disconnect();
				MessageChanged("Uploaded file successfully");
				#endregion
			}
			catch (Exception e)
			{
				// Any other failure is wrapped together with the original exception, and its
				// message is added to the text.
				ThrowException(new ProcessingException("Unable to upload the file '" +  filePath + "' for the following reason: " + e.Message, this, e));
			}
			// Progress is reported as 100 once the upload attempt ends.
			PercentageChanged(100);
		}
		#endregion

		#region -- void Dispose() --
		/// <summary>
		/// There is nothing to release, because the FTP client exists only inside InternalApply.
		/// </summary>
		public void Dispose() { }
		#endregion

		#region -- bool IsValid() --
		/// <summary>
		/// This checks the raw stored settings, not the expanded ones, so a field that holds only a
		/// tag passes here. It returns true once no check has reported an error.
		/// </summary>
		public bool IsValid()
		{
			if (_remoteServer.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The remote server address cannot be left blank.", this));

			if (_remoteFolderPath.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The remote folder path cannot be left blank.", this));

			if (_userName.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The user name cannot be left blank.", this));

			if (_password.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The password cannot be left blank.", this));

			if (_filePath.Length == 0)
				ThrowException(new InvalidOperationSettingsException("The file path cannot be left blank.", this));

			return true;
		}
		#endregion

		#region -- void Initialise() --
		public void Initialise() { }
		#endregion
		#region -- AddCustomVariables() --
		public void AddCustomVariables()
		{
			if (_variables != null)
			{
			}
		}
		#endregion

		#region "- ftp_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e) -"
		/// <summary>
		/// The client's percentage is passed on unchanged.
		/// </summary>
		private void ftp_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
		{
			PercentageChanged(e.Percentage);
		}
		#endregion
	}
}
