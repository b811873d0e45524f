/*
 * A wizard page that asks whether the gallery is saved to a local folder or uploaded by FTP, and
 * enables only the group of settings for the chosen option. The designer starts with the local
 * option and passive mode checked, and SetControlsState makes the groups match the radio buttons.
 * Callers read the choice and every field through the properties, and the captions are passed
 * through GlobalizationUtils.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Globalization;
using GalsaDex.Framework.Interfaces.Controls;

namespace GalsaDex.Applications.ImageGenius.Wizards.Pages
{
	/// <summary>
	/// A wizard page that asks where the gallery goes: a folder on this computer, or a folder on
	/// an FTP server with its login.
	/// </summary>
	public class EnterWebsiteGalleryLocationSettingsPage : System.Windows.Forms.UserControl, IWizardPage
	{
		private GlobalizationUtils _gu = new GlobalizationUtils();

		private System.Windows.Forms.RadioButton _localFolder;
		private System.Windows.Forms.RadioButton _remoteFolder;
		private System.Windows.Forms.GroupBox _localFolderGroup;
		private System.Windows.Forms.Label _localFolderPathLabel;
		private System.Windows.Forms.TextBox _localFolderPath;
		private System.Windows.Forms.Button _browseForAFolder;
		private System.Windows.Forms.GroupBox _remoteFolderGroup;
		private System.Windows.Forms.Label _ftpServerLabel;
		private System.Windows.Forms.TextBox _ftpServer;
		private System.Windows.Forms.Label _userNameLabel;
		private System.Windows.Forms.TextBox _userName;
		private System.Windows.Forms.Label _passwordLabel;
		private System.Windows.Forms.TextBox _password;
		private System.Windows.Forms.Label _remoteFolderPathLabel;
		private System.Windows.Forms.TextBox _remoteFolderPath;
		private System.Windows.Forms.CheckBox _passiveMode;

		private System.ComponentModel.Container components = null;

		public EnterWebsiteGalleryLocationSettingsPage()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			// This runs after InitializeComponent so that the FTP group starts disabled, matching
			// the local option that the designer checks.
			SetControlsState();
			UpdateInterfaceText();
		}

		#region Others

		public void UpdateInterfaceText()
		{
			_localFolder.Text = _gu.GetText("Save the gallery in a folder on this computer");
			_remoteFolder.Text = _gu.GetText("Upload the gallery to a website by FTP");
			_localFolderGroup.Text = _gu.GetText("Local Folder");
			_localFolderPathLabel.Text = _gu.GetText("Folder Path:");
			_remoteFolderGroup.Text = _gu.GetText("FTP Server");
			_ftpServerLabel.Text = _gu.GetText("Server:");
			_userNameLabel.Text = _gu.GetText("User Name:");
			_passwordLabel.Text = _gu.GetText("Password:");
			_remoteFolderPathLabel.Text = _gu.GetText("Folder Path:");
			_passiveMode.Text = _gu.GetText("Use passive mode");
		}

		public void UpdateFont(System.Drawing.Font font)
		{
			RefreshControlsFonts(this, font);
		}

		private void RefreshControlsFonts(Control control, Font font)
		{
			if(control.Font.Bold)
			{
				// Bold controls keep their weight in the new face and size, and the method
				// recurses into every child control.
				control.Font = new Font(font.Name, font.SizeInPoints, FontStyle.Bold);
			}
			else
			{
				control.Font = font;
			}

			foreach(Control ctrl in control.Controls)
			{
				RefreshControlsFonts(ctrl, font);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Only _localFolder is wired to this handler, but both radio buttons sit in the same
		/// parent and uncheck each other, so the handler runs on either choice.
		/// </summary>
		private void _localFolder_CheckedChanged(object sender, System.EventArgs e)
		{
			SetControlsState();
		}

		private void _browseForAFolder_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = "Select a folder";
			fbd.ShowNewFolderButton = true;
			// The dialog opens at the typed path, and cancelling leaves the text unchanged.
			fbd.SelectedPath = _localFolderPath.Text;

			if(fbd.ShowDialog() == DialogResult.OK)
			{
				_localFolderPath.Text = fbd.SelectedPath;
			}
		}

		private void SetControlsState()
		{
			// Disabling a GroupBox also disables every control inside it.
			_localFolderGroup.Enabled = _localFolder.Checked;
			_remoteFolderGroup.Enabled = _remoteFolder.Checked;
		}

		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._localFolder = new System.Windows.Forms.RadioButton();
			this._remoteFolder = new System.Windows.Forms.RadioButton();
			this._localFolderGroup = new System.Windows.Forms.GroupBox();
			this._localFolderPathLabel = new System.Windows.Forms.Label();
			this._localFolderPath = new System.Windows.Forms.TextBox();
			this._browseForAFolder = new System.Windows.Forms.Button();
			this._remoteFolderGroup = new System.Windows.Forms.GroupBox();
			this._ftpServerLabel = new System.Windows.Forms.Label();
			this._ftpServer = new System.Windows.Forms.TextBox();
			this._userNameLabel = new System.Windows.Forms.Label();
			this._userName = new System.Windows.Forms.TextBox();
			this._passwordLabel = new System.Windows.Forms.Label();
			this._password = new System.Windows.Forms.TextBox();
			this._remoteFolderPathLabel = new System.Windows.Forms.Label();
			this._remoteFolderPath = new System.Windows.Forms.TextBox();
			this._passiveMode = new System.Windows.Forms.CheckBox();
			this._localFolderGroup.SuspendLayout();
			this._remoteFolderGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// _localFolder
			// 
			this._localFolder.Checked = true;
			this._localFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._localFolder.Location = new System.Drawing.Point(16, 4);
			this._localFolder.Name = "_localFolder";
			this._localFolder.Size = new System.Drawing.Size(392, 20);
			this._localFolder.TabIndex = 0;
			this._localFolder.TabStop = true;
			this._localFolder.Text = "Save the gallery in a folder on this computer";
			this._localFolder.CheckedChanged += new System.EventHandler(this._localFolder_CheckedChanged);
			// 
			// _localFolderPathLabel
			// 
			this._localFolderPathLabel.Location = new System.Drawing.Point(8, 18);
			this._localFolderPathLabel.Name = "_localFolderPathLabel";
			this._localFolderPathLabel.Size = new System.Drawing.Size(96, 20);
			this._localFolderPathLabel.TabIndex = 2;
			this._localFolderPathLabel.Text = "Folder Path:";
			this._localFolderPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _localFolderPath
			// 
			this._localFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._localFolderPath.Location = new System.Drawing.Point(104, 18);
			this._localFolderPath.Name = "_localFolderPath";
			this._localFolderPath.Size = new System.Drawing.Size(384, 21);
			this._localFolderPath.TabIndex = 0;
			// 
			// _browseForAFolder
			// 
			this._browseForAFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._browseForAFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._browseForAFolder.Location = new System.Drawing.Point(496, 18);
			this._browseForAFolder.Name = "_browseForAFolder";
			this._browseForAFolder.Size = new System.Drawing.Size(24, 20);
			this._browseForAFolder.TabIndex = 1;
			this._browseForAFolder.Text = "...";
			this._browseForAFolder.Click += new System.EventHandler(this._browseForAFolder_Click);
			// 
			// _localFolderGroup
			// 
			this._localFolderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._localFolderGroup.Controls.Add(this._localFolderPathLabel);
			this._localFolderGroup.Controls.Add(this._localFolderPath);
			this._localFolderGroup.Controls.Add(this._browseForAFolder);
			this._localFolderGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._localFolderGroup.Location = new System.Drawing.Point(32, 24);
			this._localFolderGroup.Name = "_localFolderGroup";
			this._localFolderGroup.Size = new System.Drawing.Size(528, 48);
			this._localFolderGroup.TabIndex = 1;
			this._localFolderGroup.TabStop = false;
			this._localFolderGroup.Text = "Local Folder";
			// 
			// _remoteFolder
			// 
			this._remoteFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._remoteFolder.Location = new System.Drawing.Point(16, 76);
			this._remoteFolder.Name = "_remoteFolder";
			this._remoteFolder.Size = new System.Drawing.Size(392, 20);
			this._remoteFolder.TabIndex = 2;
			this._remoteFolder.Text = "Upload the gallery to a website by FTP";
			// 
			// _ftpServerLabel
			// 
			this._ftpServerLabel.Location = new System.Drawing.Point(8, 18);
			this._ftpServerLabel.Name = "_ftpServerLabel";
			this._ftpServerLabel.Size = new System.Drawing.Size(96, 20);
			this._ftpServerLabel.TabIndex = 6;
			this._ftpServerLabel.Text = "Server:";
			this._ftpServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _ftpServer
			// 
			this._ftpServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._ftpServer.Location = new System.Drawing.Point(104, 18);
			this._ftpServer.Name = "_ftpServer";
			this._ftpServer.Size = new System.Drawing.Size(416, 21);
			this._ftpServer.TabIndex = 0;
			// 
			// _userNameLabel
			// 
			this._userNameLabel.Location = new System.Drawing.Point(8, 42);
			this._userNameLabel.Name = "_userNameLabel";
			this._userNameLabel.Size = new System.Drawing.Size(96, 20);
			this._userNameLabel.TabIndex = 7;
			this._userNameLabel.Text = "User Name:";
			this._userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _userName
			// 
			this._userName.Location = new System.Drawing.Point(104, 42);
			this._userName.Name = "_userName";
			this._userName.Size = new System.Drawing.Size(152, 21);
			this._userName.TabIndex = 1;
			// 
			// _passwordLabel
			// 
			this._passwordLabel.Location = new System.Drawing.Point(264, 42);
			this._passwordLabel.Name = "_passwordLabel";
			this._passwordLabel.Size = new System.Drawing.Size(96, 20);
			this._passwordLabel.TabIndex = 8;
			this._passwordLabel.Text = "Password:";
			this._passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _password
			// 
			this._password.Location = new System.Drawing.Point(360, 42);
			this._password.Name = "_password";
			this._password.PasswordChar = '*';
			this._password.Size = new System.Drawing.Size(160, 21);
			this._password.TabIndex = 2;
			// 
			// _remoteFolderPathLabel
			// 
			this._remoteFolderPathLabel.Location = new System.Drawing.Point(8, 66);
			this._remoteFolderPathLabel.Name = "_remoteFolderPathLabel";
			this._remoteFolderPathLabel.Size = new System.Drawing.Size(96, 20);
			this._remoteFolderPathLabel.TabIndex = 9;
			this._remoteFolderPathLabel.Text = "Folder Path:";
			this._remoteFolderPathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _remoteFolderPath
			// 
			this._remoteFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._remoteFolderPath.Location = new System.Drawing.Point(104, 66);
			this._remoteFolderPath.Name = "_remoteFolderPath";
			this._remoteFolderPath.Size = new System.Drawing.Size(416, 21);
			this._remoteFolderPath.TabIndex = 3;
			// 
			// _passiveMode
			// 
			this._passiveMode.Checked = true;
			this._passiveMode.CheckState = System.Windows.Forms.CheckState.Checked;
			this._passiveMode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._passiveMode.Location = new System.Drawing.Point(104, 92);
			this._passiveMode.Name = "_passiveMode";
			this._passiveMode.Size = new System.Drawing.Size(344, 20);
			this._passiveMode.TabIndex = 4;
			this._passiveMode.Text = "Use passive mode";
			// 
			// _remoteFolderGroup
			// 
			this._remoteFolderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._remoteFolderGroup.Controls.Add(this._ftpServerLabel);
			this._remoteFolderGroup.Controls.Add(this._ftpServer);
			this._remoteFolderGroup.Controls.Add(this._userNameLabel);
			this._remoteFolderGroup.Controls.Add(this._userName);
			this._remoteFolderGroup.Controls.Add(this._passwordLabel);
			this._remoteFolderGroup.Controls.Add(this._password);
			this._remoteFolderGroup.Controls.Add(this._remoteFolderPathLabel);
			this._remoteFolderGroup.Controls.Add(this._remoteFolderPath);
			this._remoteFolderGroup.Controls.Add(this._passiveMode);
			this._remoteFolderGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._remoteFolderGroup.Location = new System.Drawing.Point(32, 96);
			this._remoteFolderGroup.Name = "_remoteFolderGroup";
			this._remoteFolderGroup.Size = new System.Drawing.Size(528, 120);
			this._remoteFolderGroup.TabIndex = 3;
			this._remoteFolderGroup.TabStop = false;
			this._remoteFolderGroup.Text = "FTP Server";
			// 
			// EnterWebsiteGalleryLocationSettingsPage
			// 
			this.Controls.Add(this._remoteFolderGroup);
			this.Controls.Add(this._remoteFolder);
			this.Controls.Add(this._localFolderGroup);
			this.Controls.Add(this._localFolder);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "EnterWebsiteGalleryLocationSettingsPage";
			this.Size = new System.Drawing.Size(576, 232);
			this._localFolderGroup.ResumeLayout(false);
			this._localFolderGroup.PerformLayout();
			this._remoteFolderGroup.ResumeLayout(false);
			this._remoteFolderGroup.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		public string Title
		{
			get { return _gu.GetText("Gallery Location"); }
		}

		public string Instructions
		{
			get { return _gu.GetText("Please choose where the website gallery should be created."); }
		}

		public UserControl PageControls
		{
			get { return this; }
		}

		/// <summary>
		/// False means the FTP option is chosen.
		/// </summary>
		public bool IsDestinationLocalFolder
		{
			get { return _localFolder.Checked; }
		}

		/// <summary>
		/// These values are returned whichever option is chosen, because a disabled group's boxes
		/// still hold their text. Callers check IsDestinationLocalFolder first.
		/// </summary>
		public string LocalFolderPath
		{
			get { return _localFolderPath.Text; }
		}

		public string FTPServer
		{
			get { return _ftpServer.Text; }
		}

		public string UserName
		{
			get { return _userName.Text; }
		}

		public string Password
		{
			get { return _password.Text; }
		}

		public string RemoteFolderPath
		{
			get { return _remoteFolderPath.Text; }
		}

		public bool PassiveMode
		{
			// This is checked by default in the designer.
			get { return _passiveMode.Checked; }
		}

		#endregion
	}
}
