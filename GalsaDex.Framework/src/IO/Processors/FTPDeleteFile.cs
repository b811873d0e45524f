/*
 * A work-flow step that deletes one file on an FTP server. The connection settings are exposed as
 * properties through the PropertyInfo attribute, aliased as CP, whose numbers set their order. As
 * in the other processors, PreProcessing, Apply and PostProcessing each run InternalApply only
 * when their base-class flag is set. InternalApply resolves variable tags in the server, path,
 * user name and password, normalises the path separators and rejects empty values. It then
 * connects, deletes the file and disconnects through IFtpClient, wrapping any failure in
 * ProcessingException.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using CP = GalsaDex.Framework.Common.PropertyInfo.PropertyInfoAttribute;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using GalsaDex.Framework.WorkFlowManagement;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.Common;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;

namespace GalsaDex.Framework.IO.Processors
{
	[Serializable()]
	public class FTPDeleteFile : ProcessorWithPrePostSupport, IWorkFlowProcessor, IFtpFileConnector
	{
		private string _remoteServer					= "";
		private string _userName						= "";
		private string _password						= "";
		private string _remoteFilePath					= "";
		/// <summary>
		/// 21 is the standard FTP control port.
		/// </summary>
		private int _port								= 21;
		/// <summary>
		/// Passive mode is the default when nothing else is set.
		/// </summary>
		private FtpConnectionMode _mode					= FtpConnectionMode.Passive;

		public FTPDeleteFile()
		{
		}

		/// <summary>
		/// This constructor does not set ConnectionMode, so it stays Passive.
		/// </summary>
		public FTPDeleteFile(string remoteServer, string userName, string password, string remoteFilePath, int port)
		{
			this.RemoteServer				= remoteServer;
			this.UserName					= userName;
			this.Password					= password;
			this.RemoteFilePath				= remoteFilePath;
			this.Port						= port;
		}

		#region Properties
		/// <summary>
		/// Browsable(false) hides these fixed descriptive properties from a PropertyGrid.
		/// </summary>
		[CP("Name", "The name of this image procesing action.", "Standard", null, 100)]
		[Browsable(false)]
		public string Name
		{
			get{ return "FTP Delete File"; }
		}

		[CP("Description", "A description of what this image procesing action will do.", "Standard", null, 101)]
		[Browsable(false)]
		public string Description
		{
			get{ return "Deletes a file on an FTP server."; }
		}

		[CP("Category Path", "A suggested category of this image processing action.", "Standard", null, 102)]
		[Browsable(false)]
		public string CategoryPath
		{
			get { return "FTP"; }
		}

		[CP("Remote Server", "The address of the ftp site to connect to.", "Basic Settings", null, 1)]
		public string RemoteServer
		{
			get { return _remoteServer; }
			set { _remoteServer = value; }
		}

		[CP("User Name", "The user name of the account to use to login as.", "Basic Settings", null, 2)]
		public string UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		[CP("Password", "The password of the account to use to login as.", "Basic Settings", null, 3, true, false)]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		[CP("Remote File Path", "The path of the file on the remote server to delete.", "Basic Settings", null, 4, typeof(Common.UserInterfaceHints.FTPRemotePathHint))]
		public string RemoteFilePath
		{
			get { return _remoteFilePath; }
			set { _remoteFilePath = value; }
		}

		[CP("Mode", "Defines the connection mode, select either Passive or Active.", "Advanced Settings", null, 5)]
		public FtpConnectionMode ConnectionMode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		[CP("Port", "The port to use when connecting to the remote server, the default is 21.", "Advanced Settings", null, 6)]
		public int Port
		{
			get { return _port; }
			set { _port = value; }
		}
		#endregion

		#region IWorkFlowProcessor Members

		public void PreProcessing()
		{
			if (this._applyBeforeProcessing)
			{
				this.InternalApply();
			}
		}

		public override void Apply()
		{
			if (this._applyEveryTime)
			{
				this.InternalApply();
			}
		}

		public void PostProcessing()
		{
			if (this._applyAfterProcessing)
			{
				this.InternalApply();
			}
		}
		#endregion

		#region Operation Methods
		private void InternalApply()
		{
			this.PercentageChanged(0);

			// Only the string settings go through variable substitution; Port and ConnectionMode
			// are used as they are stored.
			string um_remoteServer		= VariableUtils.ReplaceVariableTags(this._remoteServer, this._variables);
			string um_remoteFilePath	= VariableUtils.ReplaceVariableTags(this._remoteFilePath, this._variables);
			string um_userName			= VariableUtils.ReplaceVariableTags(this._userName, this._variables);
			string um_password			= VariableUtils.ReplaceVariableTags(this._password, this._variables);

			// Backslashes become forward slashes, then one pass of Replace turns each
			// non-overlapping pair of slashes into one. For example, "in\a.txt" becomes "in/a.txt"
			// and "in//a.txt" becomes "in/a.txt", but "in///a.txt" only becomes "in//a.txt".
			um_remoteFilePath			= um_remoteFilePath.Replace("\\", "/");
			um_remoteFilePath			= um_remoteFilePath.Replace("//", "/");

			//Check that we have the required variables
			if(um_remoteServer.Length == 0)
			{
				// These checks use the resolved values, so a setting made only of tags that
				// resolve to nothing is caught here rather than in IsValid.
				this.ThrowException(new ProcessingException("Unable to delete the file because the remote server is empty.", this)); 
			}
			if(um_remoteFilePath.Length == 0)
			{
				this.ThrowException(new ProcessingException("Unable to delete the file because the remote file path is empty.", this)); 
			}
			if(um_userName.Length == 0)
			{
				this.ThrowException(new ProcessingException("Unable to delete the file because the user name is empty.", this)); 
			}
			if(um_password.Length == 0)
			{
				this.ThrowException(new ProcessingException("Unable to delete the file because the password is empty.", this)); 
			}

			try
			{
				this.MessageChanged("Connecting to FTP server...");

				IFtpClient ftp = new Common.Network.Ftp.FtpClient();
				// Binary transfer mode is passed even though the only command sent is a delete.
				ftp.Connect(
					um_remoteServer, 
					this._port, 
					um_userName, 
					um_password,
					this._mode, 
					FtpTransferMode.Binary);

				this.MessageChanged("Deleting remote file...");
				ftp.DeleteFile(um_remoteFilePath);

				ftp.Disconnect();
				
				this.MessageChanged("Deleted remote file successfully");
			}
			catch(Exception exc)
			{
				// The message shows the path after separator normalisation, which is the path
				// actually sent to the server.
				this.ThrowException(new ProcessingException("Unable to delete the file '" + um_remoteFilePath + "' for the following reason: " + exc.Message, this, exc)); 
			}

			this.PercentageChanged(100);
		}

		#endregion

		#region IOperation Members

		public void Dispose()
		{}

		/// <summary>
		/// This checks the stored settings before variable tags are resolved.
		/// </summary>
		public bool IsValid()
		{
			if(this._remoteServer.Length == 0)
			{
				this.ThrowException(new InvalidOperationSettingsException("The remote server address cannot be left blank.", this)); 
			}
			if(this._remoteFilePath.Length == 0)
			{
				this.ThrowException(new InvalidOperationSettingsException("The remote file path cannot be left blank.", this)); 
			}
			if(this._userName.Length == 0)
			{
				this.ThrowException(new InvalidOperationSettingsException("The user name cannot be left blank.", this)); 
			}
			if(this._password.Length == 0)
			{
				this.ThrowException(new InvalidOperationSettingsException("The password cannot be left blank.", this)); 
			}

			return true;
		}

		public void Initialise()
		{
		}

		/// <summary>
		/// No custom variables are added for this step.
		/// </summary>
		public void AddCustomVariables()
		{
			if(this._variables != null)
			{
			}
		}
		#endregion
	}
}
