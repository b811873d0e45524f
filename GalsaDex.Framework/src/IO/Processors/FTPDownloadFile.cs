using System;
using System.Linq;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.Network.Ftp;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;

namespace GalsaDex.Framework.IO.Processors
{
    /// <summary>
    /// A workflow step that downloads one remote file to a local path. Inherited flags choose
    /// whether it runs before, during or after processing, or at several of these points.
    /// </summary>
    [Serializable]
    public class FTPDownloadFile : ProcessorWithPrePostSupport, IWorkFlowProcessor, IFtpFileConnector
    {
        /// <summary>
        /// The fields start as empty strings so the Length checks in IsValid and InternalApply work
        /// on a new instance that has not been configured.
        /// </summary>
        private string _saveAsPath = "";
        private string _remoteServer = "";
        private string _userName = "";
        private string _password = "";
        private string _remoteFilePath = "";
        /// <summary>
        /// Defaults match a plain FTP setup: passive mode on port 21.
        /// </summary>
        private FtpConnectionMode _mode = FtpConnectionMode.Passive;
        private int _port = 21;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FTPDownloadFile() : base()
        {
        }

        /// <summary>
        /// Assigns through the properties, so this gives the same state as setting each property
        /// after using the default constructor.
        /// </summary>
        public FTPDownloadFile(string saveAsPath, string remoteServer, string userName,
            string password, string remoteFilePath, FtpConnectionMode mode, int port) : base()
        {
            this.SaveAsPath = saveAsPath;
            this.RemoteServer = remoteServer;
            this.UserName = userName;
            this.Password = password;
            this.RemoteFilePath = remoteFilePath;
            this.ConnectionMode = mode;
            this.Port = port;
        }

        #region WorkFlowProcessor Members

        /// <summary>
        /// Gets the name of this operation
        /// </summary>
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null, 100)]
        [System.ComponentModel.Browsable(false)]
        public string Name
        {
            get { return "FTP Download File"; }
        }

        /// <summary>
        /// Gets the description of this operation
        /// </summary>
        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null, 101)]
        [System.ComponentModel.Browsable(false)]
        public string Description
        {
            get { return "Download a given file from an FTP server."; }
        }

        /// <summary>
        /// Gets the category path
        /// </summary>
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null, 102)]
        [System.ComponentModel.Browsable(false)]
        public string CategoryPath
        {
            get { return "FTP"; }
        }

        /// <summary>
        /// Gets or sets the path and file name of where to save the downloaded file
        /// </summary>
        [PropertyInfo("Save As Path", "The full path of where the downloaded file should be saved.", "Basic Settings", null, 0,
            typeof(FilePathHint))]
        public string SaveAsPath
        {
            get { return _saveAsPath; }
            set { _saveAsPath = value; }
        }

        /// <summary>
        /// Gets or sets the remote server, basically the URL of an ftp site
        /// </summary>
        [PropertyInfo("Remote Server", "The address of the ftp site to connect to.", "Basic Settings", null, 1)]
        public string RemoteServer
        {
            get { return _remoteServer; }
            set { _remoteServer = value; }
        }

        /// <summary>
        /// Gets or sets the user name to connect to the remote ftp site with
        /// </summary>
        [PropertyInfo("User Name", "The user name of the account to use to login as.", "Basic Settings", null, 2)]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Gets or sets the password to connect to the remote ftp site with
        /// </summary>
        [PropertyInfo("Password", "The password of the account to use to login as.", "Basic Settings", null, 3, true, false)]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Gets or sets the remote path of the file to download from the ftp server
        /// </summary>
        [PropertyInfo("Remote File Path", "The path of the file on the remote server to download.", "Basic Settings", null, 4,
            typeof(FTPRemotePathHint))]
        public string RemoteFilePath
        {
            get { return _remoteFilePath; }
            set { _remoteFilePath = value; }
        }

        /// <summary>
        /// Gets or sets the connection mode, this determines if the connection is
        /// 'Active' or 'Passive mode'
        /// </summary>
        [PropertyInfo("Mode", "Defines the file transfer mode, select either Passive or Active.", "Advanced Settings", null, 5)]
        public FtpConnectionMode ConnectionMode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Gets or sets the remote port to connect to. The default for the ftp protocol is port 21
        /// </summary>
        [PropertyInfo("Port", "The port to use when connecting to the remote server, the default is 21.", "Advanced Settings", null, 6)]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        #endregion

        #region IWorkFlowProcessor Members

        /// <summary>
        /// Downloads the file before processing starts, if enabled
        /// </summary>
        public void PreProcessing()
        {
            // Runs the download only when the inherited before-processing flag is set.
            if (_applyBeforeProcessing)
                InternalApply();
        }

        /// <summary>
        /// Downloads the file during processing, if enabled
        /// </summary>
        public override void Apply()
        {
            if (_applyEveryTime)
                InternalApply();
        }

        /// <summary>
        /// Downloads the file after processing has finished, if enabled
        /// </summary>
        public void PostProcessing()
        {
            if (_applyAfterProcessing)
                InternalApply();
        }

        private void InternalApply()
        {
            // Progress is reset to 0 because the download can run up to three times per batch:
            // before, during and after processing.
            PercentageChanged(0);
            // Tags are replaced into local copies on every run, so the stored settings keep their
            // tags and each run uses the current variable values.
            string finalPath = VariableUtils.ReplaceVariableTags(_saveAsPath, _variables);
            string server = VariableUtils.ReplaceVariableTags(this._remoteServer, this._variables);
            string remoteFilePath = VariableUtils.ReplaceVariableTags(this._remoteFilePath, this._variables);
            string userName = VariableUtils.ReplaceVariableTags(this._userName, this._variables);
            string password = VariableUtils.ReplaceVariableTags(this._password, this._variables);

            // Make sure we're dealing with proper URI forward slashes and not backward slashes
            remoteFilePath = remoteFilePath.Replace("\\", "/");
            // Backslashes become slashes first, so "dir\\file" turns into "dir//file" here and
            // then collapses to "dir/file".
            remoteFilePath = remoteFilePath.Replace("//", "/");
            
            // These checks run on the values after variable substitution, so a tag that expands to
            // an empty string is caught here even when IsValid passed on the raw settings. They
            // sit before the try block, so their exceptions are not wrapped again by the catch
            // below.
            if (finalPath.Length == 0) ThrowException(new ProcessingException("Unable to download the file because the save as path is empty.", this));
            if (server.Length == 0) ThrowException(new ProcessingException("Unable to download the file because the remote server is empty.", this));
            if (remoteFilePath.Length == 0) ThrowException(new ProcessingException("Unable to download the file because the remote file path is empty.", this));
            if (userName.Length == 0) ThrowException(new ProcessingException("Unable to download the file because the user name is empty.", this));
            if (password.Length == 0) ThrowException(new ProcessingException("Unable to download the file because the password is empty.", this));

            try
            {
                MessageChanged("Connecting to FTP server...");
                // A new client is created and connected on each run, so no connection is held
                // between runs.
                IFtpClient ftpClient = new FtpClient();
                // The transfer is always binary, so the file bytes are copied without line-ending
                // conversion.
                ftpClient.Connect(server, _port, userName, password, _mode, FtpTransferMode.Binary);
                // The handler is attached before DownloadFile, so the transfer's progress is
                // forwarded to this step as it runs.
                ftpClient.FileDownloadPercentProcessedChanged += new Interfaces.Common.Delegates.PercentProcessedChangedHandler(ftp_PercentProcessedChanged);
                MessageChanged("Downloading file...");
                ftpClient.DownloadFile(finalPath, remoteFilePath);
                ftpClient.Disconnect();
                MessageChanged("Downloaded file successfully");
            }
            catch (Exception ex)
            {
                // Any failure from connecting, downloading or disconnecting is wrapped with the
                // remote path and the original message, and the original exception is kept as the
                // inner one.
                ThrowException(new ProcessingException("Unable to download the file '" + remoteFilePath + "' for the following reason: " + ex.Message, this, ex));
            }
            PercentageChanged(100);
        }

		/// <summary>
        /// Cleanup...
        /// </summary>
		public void Dispose()
		{
		}

		/// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValid()
        {
            // These checks use the raw settings before any variable substitution. The only value
            // this method returns is true; invalid settings are reported through ThrowException
            // instead.
            if (_remoteServer.Length == 0) ThrowException(new InvalidOperationSettingsException("The remote server address cannot be left blank.", this));
            if (_remoteFilePath.Length == 0) ThrowException(new InvalidOperationSettingsException("The remote file path cannot be left blank.", this));
            if (_userName.Length == 0) ThrowException(new InvalidOperationSettingsException("The user name cannot be left blank.", this));
            if (_password.Length == 0) ThrowException(new InvalidOperationSettingsException("The password cannot be left blank.", this));
            if (_saveAsPath.Length == 0) ThrowException(new InvalidOperationSettingsException("The save as file path cannot be left blank.", this));

            return true;
        }

        /// <summary>
        /// Initialises this operation, nothing is required here
        /// </summary>
        public void Initialise()
        {
        }

        /// <summary>
        /// Adds variables specific to this object
        /// </summary>
        public void AddCustomVariables()
        {
            // do nothing
            if (_variables != null)
            {
                
            }
        }

        #endregion

        /// <summary>
        /// Passes the client's download percentage straight through as this step's progress.
        /// </summary>
        private void ftp_PercentProcessedChanged(object sender, IPercentProcessedChangedArgs e)
        {
            this.PercentageChanged(e.Percentage);
        }
    }
}
