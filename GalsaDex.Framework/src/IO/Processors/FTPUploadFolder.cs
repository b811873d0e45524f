/*
 * Uploads a local folder to an FTP server as one step of a workflow. The settings are kept as raw
 * strings. When the step runs, InternalApply replaces the variable tags in them, tidies the remote
 * path and checks the values, then connects, moves to the remote folder and uploads. By default
 * only PostProcessing starts the upload, because the constructor turns on just the
 * after-processing flag. Apply and PreProcessing do nothing unless those base-class flags change.
 * Progress from the FTP client is forwarded through ftp_PercentProcessedChanged, between reports
 * of 0 and 100 percent.
 */
using System;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Common.Network.Ftp;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common.PropertyInfo;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Common.UserInterfaceHints;
using System.ComponentModel;
using System.IO;

namespace GalsaDex.Framework.IO.Processors
{
    [Serializable]
    public class FTPUploadFolder : ProcessorWithPrePostSupport, Interfaces.WorkFlowManagement.IWorkFlowProcessor, IFtpFolderConnector
    {

        public FTPUploadFolder()
        {
            _applyBeforeProcessing = false;
            _applyEveryTime = false;
            _applyAfterProcessing = true;
        }

        /// <summary>
        /// Browsable(false) hides these fixed descriptive properties from a property grid; they
        /// only return constant text.
        /// </summary>
        [Browsable(false)]
        [PropertyInfo("Name", "The name of this image procesing action.", "Standard", null, 100)]
        public string Name
        {
            get { return "FTP Upload Folder"; }
        }

        [PropertyInfo("Description", "A description of what this image procesing action will do.", "Standard", null, 101)]
        [Browsable(false)]
        public string Description
        {
            get { return "Uploads the content of a given folder up to a remote folder on an FTP server."; }
        }

        [Browsable(false)]
        [PropertyInfo("Category Path", "A suggested category of this image processing action.", "Standard", null, 102)]
        public string CategoryPath { get { return "FTP"; } }

        

        #region IFtpFolderConnector Members



        /// <summary>
        /// Settings default to empty strings rather than null, so the Length checks in IsValid and
        /// InternalApply work until a caller assigns null.
        /// </summary>
        private string _folderPath = "";
        [PropertyInfo("Folder To Upload", "The full path of the folder to upload.", "Basic Settings", null, 0, typeof(FolderPathHint))]
        public string FolderPath
        {
            get { return _folderPath; }
            set { _folderPath = value; }
        }

        #endregion

        #region IFtpConnector Members

        private string _remoteServer="";
        [PropertyInfo("Remote Server", "The address of the ftp site to connect to.", "Basic Settings", null, 1)]
        public string RemoteServer
        {
            get { return _remoteServer; }
            set { _remoteServer = value; }
        }

        private string _userName="";
        [PropertyInfo("User Name", "The user name of the account to use to login as.", "Basic Settings", null, 2)]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private string _password="";
        [PropertyInfo("Password", "The password of the account to use to login as.", "Basic Settings", null, 3, true, false)]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _remoteFolderPath="";
        [PropertyInfo("Remote Folder Path", "The path of the folder on the remote server.", "Basic Settings", null, 4, typeof(FTPRemotePathHint))]
        public string RemoteFolderPath
        {
            get { return _remoteFolderPath; }
            set { _remoteFolderPath = value; }
        }

        /// <summary>
        /// Passive mode and port 21, the standard FTP control port, are the defaults; these two
        /// settings are used as they are, without variable tag replacement.
        /// </summary>
        private FtpConnectionMode _mode = FtpConnectionMode.Passive;
        [PropertyInfo("Mode", "Defines the file transfer mode, select either Passive or Active.", "Advanced Settings", null, 5)]
        public FtpConnectionMode ConnectionMode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        private int _port = 21;
        [PropertyInfo("Port", "The port to use when connecting to the remote server, the default is 21.", "Advanced Settings", null, 6)]
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        #endregion

        #region IProcessor Members

        /// <summary>
        /// Each run of InternalApply is a full connect, upload and disconnect, so turning on more
        /// than one flag uploads the folder again for each call.
        /// </summary>
        public void PreProcessing()
        {
            if (_applyBeforeProcessing)
            {
                InternalApply();
            }
        }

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

        #endregion

        private void InternalApply()
        {
            PercentageChanged(0);
            // Tags are resolved against _variables on every call, so the same settings can point
            // at different folders or servers as the variables change between runs.
            string folder = VariableUtils.ReplaceVariableTags(_folderPath,_variables);
            string remoteServer = VariableUtils.ReplaceVariableTags(_remoteServer,_variables);
            string remoteFolder = VariableUtils.ReplaceVariableTags(_remoteFolderPath,_variables);
            string userName = VariableUtils.ReplaceVariableTags(_userName,_variables);
            string password = VariableUtils.ReplaceVariableTags(_password,_variables);
            // Backslashes become forward slashes, then doubled slashes are collapsed in one pass:
            // \web\\img becomes /web//img and then /web/img, but a run of three slashes only
            // shrinks to two because Replace does not rescan its output.
            remoteFolder = remoteFolder.Replace(@"\", @"/");
            remoteFolder = remoteFolder.Replace(@"//", "/");
            //Validate
            if (folder.Length == 0)
            {
                // This check and the ones after it run on the resolved values, so a setting that
                // passed IsValid because it held a tag can still fail here if the tag resolves to
                // nothing.
                ThrowException(new ProcessingException("Unable to upload the folder because the path is empty.", this));
            }
            if (remoteServer.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to upload the folder because the remote server is empty.", this));
            }
            if (remoteFolder.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to upload the folder because the remote folder path is empty.", this));
            }
            if (userName.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to upload the folder because the user name is empty.", this));
            }
            if (password.Length == 0)
            {
                ThrowException(new ProcessingException("Unable to upload the folder because the password is empty.", this));
            }
            // Only here is the local folder's existence checked; IsValid does not look at the
            // disk.
            if (!Directory.Exists(folder))
            {
                ThrowException(new ProcessingException(string.Format("Unable to upload the folder because '{0}' does not exist.",folder), this));
            }
            DirectoryInfo dir = new DirectoryInfo(folder);
            // A trailing slash is ensured before the local folder's name is added, so the upload
            // lands in a remote subfolder of that name: RemoteFolderPath /web with local folder
            // C:\Data\Photos gives /web/Photos/.
            if (!remoteFolder.EndsWith("/"))
            {
                remoteFolder += "/";
            }

            remoteFolder = remoteFolder + dir.Name + "/";

            try
            {
                MessageChanged("Connecting to FTP server...");
                // A new client is created and connected on every run; the progress handler is
                // attached after Connect and before UploadFolder so that folder upload percentages
                // reach the workflow.
                IFtpClient client = new FtpClient();
                client.Connect(remoteServer, _port, userName, password, _mode, FtpTransferMode.Binary);
                client.FolderUploadPercentProcessedChanged += new Interfaces.Common.Delegates.PercentProcessedChangedHandler(ftp_PercentProcessedChanged);
                MessageChanged("Changing the remote folder...");
                try
                {
                    // An FtpException while changing directory is reported as an invalid remote
                    // path, apart from the general failure message below.
                    client.ChangeWorkingDirectory(remoteFolder, true);
                }
                catch (FtpException ex)
                {
                    ThrowException(new ProcessingException("Unable to upload the folder '" + folder + "' beacuase the remote folder path was invalid.", this, ex));
                }
                MessageChanged("Uploading folder...");
                client.UploadFolder(folder);
                // Disconnect is reached only when the upload succeeds; if UploadFolder throws,
                // control goes to the outer catch without calling it.
                client.Disconnect();
                MessageChanged("Uploaded folder successfully");
            }
            catch (Exception ex)
            {
                // Any exception from connecting, uploading or disconnecting is wrapped in a
                // ProcessingException whose message includes the original one.
                ThrowException(new ProcessingException("Unable to upload the folder '" + folder + "' for the following reason: " + ex.Message, this, ex));
            }
            PercentageChanged(100);
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion


        /// <summary>
        /// Checks the raw, unresolved settings for emptiness only, in the order server, remote
        /// folder, user name, password, local folder, and returns true after the checks; resolved
        /// values and folder existence are checked later by InternalApply.
        /// </summary>
        public bool IsValid()
        {
            if (_remoteServer.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The remote server address cannot be left blank.", this));
            }
            if(_remoteFolderPath.Length==0)
            {
                ThrowException(new InvalidOperationSettingsException("The remote folder path cannot be left blank.", this));
            }
            if (_userName.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The user name cannot be left blank.", this));
            }
            if (_password.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The password cannot be left blank.", this));
            }
            if (_folderPath.Length == 0)
            {
                ThrowException(new InvalidOperationSettingsException("The folder path cannot be left blank.", this));
            }
            return true;
        }

        public void Initialise()
        {

        }

        public void AddCustomVariables()
        {
            if (_variables!=null)
            {
                
            }
        }

        /// <summary>
        /// Passes the client's folder upload percentage unchanged to the processor's own progress
        /// reporting.
        /// </summary>
        void ftp_PercentProcessedChanged(object sender, Interfaces.Common.IPercentProcessedChangedArgs e)
        {
            PercentageChanged(e.Percentage);
        }
    }
}
