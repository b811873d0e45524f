/*
 * Creates a folder on an FTP server as one workflow step, with the server, credentials, folder
 * path, port and connection mode held as properties set by the constructor or the property grid.
 * PreProcessing, Apply and PostProcessing each pass to InternalApply only when their matching flag
 * is set. InternalApply substitutes workflow variables into the text settings, normalises the
 * path, checks for empty values, then connects, changes into the folder and disconnects. Progress
 * goes out through PercentageChanged and MessageChanged, and every failure is wrapped in a
 * ProcessingException handed to ThrowException.
 */
using System;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.UserInterfaceHints;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.IO.Processors
{
    [Serializable]
    public class FTPCreateFolder : ProcessorWithPrePostSupport, Interfaces.WorkFlowManagement.IWorkFlowProcessor, IFtpFolderConnector
    {
        private string _remoteServer = "";
        private string _userName = "";
        private string _password = "";
        private string _remoteFolderPath = "";
        /// <summary>
        /// Standard FTP control port, used unless a caller or the settings grid changes it.
        /// </summary>
        private int _port = 21;
        private FtpConnectionMode _mode = FtpConnectionMode.Passive;

		public FTPCreateFolder()
		{
		}

		/// <summary>
		/// Connection mode is not a parameter here and stays Passive unless ConnectionMode is set
		/// afterwards.
		/// </summary>
		public FTPCreateFolder(string remoteServer, string userName, string password, string remoteFolderPath, int port)
		{
			RemoteServer = remoteServer;
			UserName = userName;
			Password = password;
			RemoteFolderPath = remoteFolderPath;
            Port = port;
		}

        [Common.PropertyInfo.PropertyInfo("Name", "The name of this image procesing action.", "Standard", null, 100)]
        [System.ComponentModel.Browsable(false)]
        public string Name { get { return "FTP Create Folder"; } }

        [System.ComponentModel.Browsable(false)]
        [Common.PropertyInfo.PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null, 101)]
        public string Description { get { return "Creates a new folder on the ftp server. If any parent folders do not exist, an attempt will be made to create them first."; } }

        [Common.PropertyInfo.PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null, 102)]
        [System.ComponentModel.Browsable(false)]
        public string CategoryPath { get { return "FTP"; } }

		[Common.PropertyInfo.PropertyInfo("Remote Server", "The address of the ftp site to connect to.", "Basic Settings", null, 1)]
        public string RemoteServer
        {
            get { return _remoteServer;	}
			set { _remoteServer = value; }
        }

		[Common.PropertyInfo.PropertyInfo("User Name", "The user name of the account to use to login as.", "Basic Settings", null, 2)]
		public string UserName
        {
            get { return _userName;	}
			set { _userName = value; }
        }

		/// <summary>
		/// The two extra arguments after the order value are the only ones of their kind among
		/// these properties.
		/// </summary>
		[Common.PropertyInfo.PropertyInfo("Password", "The password of the account to use to login as.", "Basic Settings", null, 3, true, false)]
		public string Password 
		{
			get{ return _password;}
			set{ _password = value;}
		}

		/// <summary>
		/// The value may contain variable tags, which are replaced only at run time in
		/// InternalApply.
		/// </summary>
		[Common.PropertyInfo.PropertyInfo("Remote Folder Path", "The path of the folder on the remote server to create.", "Basic Settings", null, 4, typeof(FTPRemotePathHint))]
        public string RemoteFolderPath
        {
            get { return _remoteFolderPath;	}
            set { _remoteFolderPath = value; }
        }

		[Common.PropertyInfo.PropertyInfo("Mode", "Defines the connection mode, select either Passive or Active.", "Advanced Settings", null, 5)]
		public FtpConnectionMode ConnectionMode 
        {
            get { return _mode;	}
			set { _mode = value; }
        }

		[Common.PropertyInfo.PropertyInfo("Port", "The port to use when connecting to the remote server, the default is 21.", "Advanced Settings", null, 6)]
		public int Port 
        {
            get { return _port;	}
			set { _port = value; }
        }

        #region IWorkFlowProcessor Members

        /// <summary>
        /// Runs the folder creation once before the main processing, only when
        /// _applyBeforeProcessing is set.
        /// </summary>
        public void PreProcessing()
        {
            if (_applyBeforeProcessing)
            {
                InternalApply();
            }
        }

        /// <summary>
        /// Runs on every Apply call only when _applyEveryTime is set, so a processor set only for
        /// pre- or post-processing does nothing here.
        /// </summary>
        public override void Apply()
        {
            if (_applyEveryTime)
            {
                InternalApply();
            }
		}

		public void PostProcessing()
		{
			if (_applyAfterProcessing)
			{
				InternalApply();
			}
		}

		/// <summary>
		/// Shared by all three entry points, so each run opens and closes its own FTP connection.
		/// </summary>
		private void InternalApply()
		{
            PercentageChanged(0);
			
            // Only the four text settings go through variable substitution; the port and mode are
            // used as stored.
            string remoteServer = VariableUtils.ReplaceVariableTags(_remoteServer, _variables);
            string remoteFilePath = VariableUtils.ReplaceVariableTags(_remoteFolderPath, _variables);
            string userName = VariableUtils.ReplaceVariableTags(_userName, _variables);
            string password = VariableUtils.ReplaceVariableTags(_password, _variables);
            // Backslashes become forward slashes, then doubled slashes collapse: a path written
            // a\\b becomes a//b and then a/b.
            remoteFilePath = remoteFilePath.Replace(@"\", "/");
            remoteFilePath = remoteFilePath.Replace("//", "/");
            
			// These checks run on the substituted values, so a tag that expands to nothing is
			// caught here even though IsValid passed.
			if (remoteServer.Length == 0)
			{
                ThrowException(new ProcessingException("Unable to create the folder because the remote server is empty.", this));
            }
            if (remoteFilePath.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to create the folder because the remote file path is empty.", this));
            }
			if (userName.Length == 0)
			{
				ThrowException(new ProcessingException("Unable to create the folder because the user name is empty.", this));
			}
			if (password.Length == 0)
			{				
                ThrowException(new ProcessingException("Unable to create the folder because the password is empty.", this));
			}
            try
			{
                MessageChanged("Connecting to FTP server...");
			
				IFtpClient ftpClient = new Common.Network.Ftp.FtpClient();
				// Transfer mode is fixed to binary whatever the settings are.
				ftpClient.Connect(remoteServer, _port, userName, password, _mode, FtpTransferMode.Binary);
				
                MessageChanged("Creating remote folder...");
                // No separate create call is made; the folder is reached by changing the working
                // directory with the second argument set to true.
                ftpClient.ChangeWorkingDirectory(remoteFilePath, true);

				// Disconnect is reached only when both earlier calls succeed, since it sits inside
				// the try block.
				ftpClient.Disconnect();

                MessageChanged("Created remote folder successfully");
			}
			catch(Exception ex)
			{
				// The path in the message is the substituted and normalised one, not the raw
				// setting.
				ThrowException(new ProcessingException("Unable to create the folder '" + remoteFilePath + "' for the following reason: " + ex.Message, this, ex));
			}
            PercentageChanged(100);
		}

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Nothing to release, because the FTP client exists only inside InternalApply.
        /// </summary>
        public void Dispose()
        {
            
        }

        #endregion
        /// <summary>
        /// Checks the raw settings before any variable substitution, so a field holding only a tag
        /// passes here even if it later expands to empty.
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
            // The method never returns false.
            return true;
        }

        #region IWorkFlowProcessor Members


        public void Initialise()
        {
        }

        #endregion


        public void AddCustomVariables()
        {
            if (_variables != null)
            {
            }
        }
    }
}
