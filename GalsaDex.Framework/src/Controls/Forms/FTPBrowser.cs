using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Common.Network.Ftp;
using GalsaDex.Framework.Controls.Exceptions;
using GalsaDex.Framework.Interfaces.Common;
using GalsaDex.Framework.IO;

namespace GalsaDex.Framework.Controls.Forms
{
	/// <summary>
	/// This is a simple FTP client form that enables the user to browse the folders on a FTP server.
	/// </summary>
	public class FTPBrowser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ImageList _icons;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _selectedPath;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.ListView _files;
		private System.Windows.Forms.ColumnHeader _nameHeader;
		private System.Windows.Forms.ColumnHeader _sizeHeader;
		private System.Windows.Forms.ColumnHeader _dateModifiedHeader;
		private System.Windows.Forms.TreeView _folders;
		private System.Windows.Forms.Label _pathLabel;
		private System.Windows.Forms.MenuStrip _menuStrip;
		private System.Windows.Forms.ToolStripMenuItem _foldersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _newFolderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _renameFolderToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _deleteFolderToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator _toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem _refreshToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _filesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _renameFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _deleteFileToolStripMenuItem;
		private System.Windows.Forms.StatusStrip _statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel _messageStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel _fileCountStatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel _totalFileSizeStatusLabel;
		private System.Windows.Forms.ContextMenuStrip _fileContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _renameFileContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _deleteFileContextToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip _folderContextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem _newFolderContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _renameFolderContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem _deleteFolderContextToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator _toolStripSeparator;
		private System.Windows.Forms.ToolStripMenuItem _refreshContextToolStripMenuItem;
		private System.Windows.Forms.SplitContainer _splitContainer;
		private System.Windows.Forms.Label _message;

		/// <summary>
		/// FTP client that handles connection communication.
		/// </summary>
		private IFtpClient _ftp = null;

		/// <summary>
		/// Constructs a new instance.
		/// </summary>
		/// <param name="remoteServer">ip or url of the remote FTP server.</param>
		/// <param name="userName">Name of the user to login with.</param>
		/// <param name="password">Password of the user.</param>
		/// <param name="port">Port to connect to.</param>
		/// <param name="connectionMode">mode to use when connecting to the ftp server.</param>
		/// <param name="defaultPath">default path that's navigated to after a successful connection to the FTP server.</param>
		public FTPBrowser (string remoteServer, string userName, string password, int port, FtpConnectionMode connectionMode, string defaultPath)
		{
			//Required for Windows Form Designer support
			InitializeComponent ();

			_files.ListViewItemSorter = new FtpFileListViewSorter ();

			string fullPath;
			IFtpFolder rootFolder;
			string name;
			TreeNode rootNode, childNode;
			try
			{
				// Show the wait icon.
				Cursor.Current = Cursors.WaitCursor;

				if (remoteServer.Length == 0)
				{
					throw new FTPBrowserException ("Can't login to the FTP server because the remote server address was not supplied.");
				}

				if (userName.Length == 0)
				{
					throw new FTPBrowserException ("Can't login to the FTP server because the user name was not supplied.");
				}

				// Make a connection to the FTP client passing in the user's login id and password.
				try
				{
					_ftp = new FtpClient ();
					_ftp.Connect (remoteServer, port, userName, password, connectionMode, FtpTransferMode.Binary);

					// Get the path to the default folder that we're connecting to.
					// This will be the root folder.
					fullPath = _ftp.GetCurrentWorkingDirectory ();

					// Guarantees the trailing slash that all child and file paths are built on;
					// without it "/pub" plus "docs" would give "/pubdocs".
					if (!fullPath.EndsWith ("/"))
					{
						fullPath += "/";
					}

					// Get the list folders and files on the root folder of the remote server.
					rootFolder = _ftp.GetDirectoryContents (fullPath);

					// Add a node for the root folder.
					name = fullPath.Trim (new char [] {'/'});
					// Trimming slashes from "/" leaves an empty string, so the root gets "/" as
					// its label. NavigateToFolder matches this label against the leading "/" it
					// inserts.
					if (name.Length == 0)
					{
						// Must be our root folder, so use a slash to indicate the root.
						name = "/";
					}
					// Image index 0 is the folder icon for both the normal and the selected state.
					rootNode = new TreeNode (name, 0, 0);

					// Create an FTP folder info and store it on the root node,
					// then add all the root node subfolders.
					rootNode.Tag = new FtpFolderInfo (fullPath, rootFolder, true);
					_folders.Nodes.Add (rootNode);

					// Add a node for each sub folder off the root directory.
					// Store the FtpFolder on each node.
					foreach (IFtpFolder folder in rootFolder.SubFolders)
					{
						childNode = new TreeNode (folder.Name, 0, 0);
						// Child paths are built by appending the name and a trailing slash, so
						// every folder path ends in "/". Example: "/pub/" plus "docs" gives
						// "/pub/docs/". RefreshFolder and RefreshFileList concatenate names
						// directly onto this value.
						childNode.Tag = new FtpFolderInfo (fullPath + folder.Name + "/", folder, false);
						rootNode.Nodes.Add (childNode);
					}

					// Add all the files that are off of the root folder.
					RefreshFileList ((FtpFolderInfo) rootNode.Tag);

					// Open up the root node.
					rootNode.Expand ();

					// Go to the default folder
					if (defaultPath.Length > 0 && defaultPath != "/")
					{
						// Only paths starting with "/" are followed; any other non-empty value
						// leaves the tree with no selected node.
						NavigateToFolder (defaultPath);
					}
					else
					{
						// Setting SelectedNode raises AfterSelect, which calls RefreshFolder; the
						// root is already loaded, so this only updates the path box and file list.
						_folders.SelectedNode = rootNode;
					}
				}
				catch (FtpConnectionFailedException ex)
				{
					throw new FTPBrowserException ("Can't connect to the FTP server. Please check your internet connection and FTP remote server address. " + ex.Message, ex);
				}
				catch (FtpLoginFailedException ex)
				{
					throw new FTPBrowserException ("Can't login to the FTP server. Please check your user name and password are correct.", ex);
				}
				catch (Exception ex)
				{
					// This catch also wraps the FTPBrowserException thrown by any earlier step
					// inside this try, so every other failure after connecting gets this message.
					throw new FTPBrowserException ("Can't read the file and folder list of the FTP server's root. Please check your internet connection and try again. Changing the FTP connection mode between Active and Passive may also enable data to be transfered.", ex);
				}

				// Back to the normal curson.
				Cursor.Current = Cursors.Default;
			}
			catch (Exception ex)
			{
				// Back to the normal curson.
				Cursor.Current = Cursors.Default;
				// Rethrowing with "throw ex" resets the stack trace; the cursor is reset before
				// the exception leaves the constructor.
				throw ex;
			}
		}

		/// <summary>
		/// Data structure for storing information about each folder node that's added to the
		/// folder list.
		/// </summary>
		private class FtpFolderInfo
		{
			/// <summary>
			/// Field for fullPath property
			/// </summary>
			private string _fullPath = "";

			/// <summary>
			/// Field for folder property
			/// </summary>
			private IFtpFolder _folder = null;

			/// <summary>
			/// Field for contentLoaded property
			/// </summary>
			private bool _contentLoaded = false;

			/// <summary>
			/// Constructs a new instance.
			/// </summary>
			/// <param name="fullPath">path to the folder.</param>
			/// <param name="folder">contents fo the folder.</param>
			/// <param name="contentLoaded">indicates whether folder is already loaded.</param>
			public FtpFolderInfo (string fullPath, IFtpFolder folder, bool contentLoaded)
			{
				_fullPath = fullPath;
				_folder = folder;
				_contentLoaded = contentLoaded;
			}

			/// <summary>
			/// Gets/sets full path of the folder.
			/// </summary>
			public string FullPath
			{
				get { return _fullPath; }
				set { _fullPath = value; }
			}

			/// <summary>
			/// Gets/sets contents of the folder.
			/// </summary>
			public IFtpFolder Folder
			{
				get { return _folder; }
				set { _folder = value; }
			}

			/// <summary>
			/// Gets/sets whether folder's been loaded.
			/// </summary>
			public bool ContentLoaded
			{
				get { return _contentLoaded; }
				set { _contentLoaded = value; }
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
			{
				if (_ftp != null)
				{
					// Disconnect from the ftp client if we're connected.
					_ftp.Disconnect ();
				}
				if (components != null)
				{
					components.Dispose ();
				}
			}
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			this.components = new System.ComponentModel.Container ();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (FTPBrowser));
			this._icons = new System.Windows.Forms.ImageList (this.components);
			this._files = new System.Windows.Forms.ListView ();
			this._nameHeader = new System.Windows.Forms.ColumnHeader ();
			this._sizeHeader = new System.Windows.Forms.ColumnHeader ();
			this._dateModifiedHeader = new System.Windows.Forms.ColumnHeader ();
			this._fileContextMenuStrip = new System.Windows.Forms.ContextMenuStrip (this.components);
			this._renameFileContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._deleteFileContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._folders = new System.Windows.Forms.TreeView ();
			this._folderContextMenuStrip = new System.Windows.Forms.ContextMenuStrip (this.components);
			this._newFolderContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._renameFolderContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._deleteFolderContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._toolStripSeparator = new System.Windows.Forms.ToolStripSeparator ();
			this._refreshContextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._pathLabel = new System.Windows.Forms.Label ();
			this._selectedPath = new System.Windows.Forms.TextBox ();
			this._cancel = new System.Windows.Forms.Button ();
			this._ok = new System.Windows.Forms.Button ();
			this._menuStrip = new System.Windows.Forms.MenuStrip ();
			this._foldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._newFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._renameFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._deleteFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator ();
			this._refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._filesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._renameFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._deleteFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem ();
			this._statusStrip = new System.Windows.Forms.StatusStrip ();
			this._messageStatusLabel = new System.Windows.Forms.ToolStripStatusLabel ();
			this._fileCountStatusLabel = new System.Windows.Forms.ToolStripStatusLabel ();
			this._totalFileSizeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel ();
			this._splitContainer = new System.Windows.Forms.SplitContainer ();
			this._message = new System.Windows.Forms.Label ();
			this._fileContextMenuStrip.SuspendLayout ();
			this._folderContextMenuStrip.SuspendLayout ();
			this._menuStrip.SuspendLayout ();
			this._statusStrip.SuspendLayout ();
			this._splitContainer.Panel1.SuspendLayout ();
			this._splitContainer.Panel2.SuspendLayout ();
			this._splitContainer.SuspendLayout ();
			this.SuspendLayout ();
			// 
			// _icons
			// 
			this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject ("_icons.ImageStream")));
			this._icons.TransparentColor = System.Drawing.Color.Transparent;
			this._icons.Images.SetKeyName (0, "Folder.gif");
			this._icons.Images.SetKeyName (1, "");
			this._icons.Images.SetKeyName (2, "NewFolder.gif");
			this._icons.Images.SetKeyName (3, "");
			this._icons.Images.SetKeyName (4, "");
			// 
			// _files
			// 
			this._files.Columns.AddRange (new System.Windows.Forms.ColumnHeader [] {
				this._nameHeader,
				this._sizeHeader,
				this._dateModifiedHeader});
			this._files.ContextMenuStrip = this._fileContextMenuStrip;
			this._files.Dock = System.Windows.Forms.DockStyle.Fill;
			this._files.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._files.FullRowSelect = true;
			this._files.HideSelection = false;
			this._files.Location = new System.Drawing.Point (0, 0);
			this._files.MultiSelect = false;
			this._files.Name = "_files";
			this._files.Size = new System.Drawing.Size (383, 317);
			this._files.SmallImageList = this._icons;
			this._files.TabIndex = 11;
			this._files.UseCompatibleStateImageBehavior = false;
			this._files.View = System.Windows.Forms.View.Details;
			this._files.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler (this._files_ColumnClick);
			// 
			// _nameHeader
			// 
			this._nameHeader.Text = "Name";
			this._nameHeader.Width = 170;
			// 
			// _sizeHeader
			// 
			this._sizeHeader.Text = "Size";
			this._sizeHeader.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._sizeHeader.Width = 70;
			// 
			// _dateModifiedHeader
			// 
			this._dateModifiedHeader.Text = "Date Modified";
			this._dateModifiedHeader.Width = 120;
			// 
			// _fileContextMenuStrip
			// 
			this._fileContextMenuStrip.Items.AddRange (new System.Windows.Forms.ToolStripItem [] {
				this._renameFileContextToolStripMenuItem,
				this._deleteFileContextToolStripMenuItem});
			this._fileContextMenuStrip.Name = "_fileContextMenuStrip";
			this._fileContextMenuStrip.Size = new System.Drawing.Size (145, 48);
			this._fileContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler (this._fileContextMenuStrip_Opening);
			// 
			// _renameFileContextToolStripMenuItem
			// 
			this._renameFileContextToolStripMenuItem.Name = "_renameFileContextToolStripMenuItem";
			this._renameFileContextToolStripMenuItem.Size = new System.Drawing.Size (144, 22);
			this._renameFileContextToolStripMenuItem.Text = "Rename File...";
			this._renameFileContextToolStripMenuItem.Click += new System.EventHandler (this._renameFileContextToolStripMenuItem_Click);
			// 
			// _deleteFileContextToolStripMenuItem
			// 
			this._deleteFileContextToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_deleteFileContextToolStripMenuItem.Image")));
			this._deleteFileContextToolStripMenuItem.Name = "_deleteFileContextToolStripMenuItem";
			this._deleteFileContextToolStripMenuItem.Size = new System.Drawing.Size (144, 22);
			this._deleteFileContextToolStripMenuItem.Text = "Delete File";
			this._deleteFileContextToolStripMenuItem.Click += new System.EventHandler (this._deleteFileContextToolStripMenuItem_Click);
			// 
			// _folders
			// 
			this._folders.ContextMenuStrip = this._folderContextMenuStrip;
			this._folders.Dock = System.Windows.Forms.DockStyle.Fill;
			this._folders.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._folders.HideSelection = false;
			this._folders.ImageIndex = 0;
			this._folders.ImageList = this._icons;
			this._folders.Location = new System.Drawing.Point (0, 0);
			this._folders.Name = "_folders";
			this._folders.SelectedImageIndex = 0;
			this._folders.Size = new System.Drawing.Size (301, 317);
			this._folders.TabIndex = 10;
			this._folders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler (this._folders_AfterSelect);
			this._folders.MouseDown += new System.Windows.Forms.MouseEventHandler (this._folders_MouseDown);
			// 
			// _folderContextMenuStrip
			// 
			this._folderContextMenuStrip.Items.AddRange (new System.Windows.Forms.ToolStripItem [] {
				this._newFolderContextToolStripMenuItem,
				this._renameFolderContextToolStripMenuItem,
				this._deleteFolderContextToolStripMenuItem,
				this._toolStripSeparator,
				this._refreshContextToolStripMenuItem});
			this._folderContextMenuStrip.Name = "_folderContextMenuStrip";
			this._folderContextMenuStrip.Size = new System.Drawing.Size (159, 98);
			this._folderContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler (this._folderContextMenuStrip_Opening);
			// 
			// _newFolderContextToolStripMenuItem
			// 
			this._newFolderContextToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_newFolderContextToolStripMenuItem.Image")));
			this._newFolderContextToolStripMenuItem.Name = "_newFolderContextToolStripMenuItem";
			this._newFolderContextToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._newFolderContextToolStripMenuItem.Text = "New Folder...";
			this._newFolderContextToolStripMenuItem.Click += new System.EventHandler (this._newFolderContextToolStripMenuItem_Click);
			// 
			// _renameFolderContextToolStripMenuItem
			// 
			this._renameFolderContextToolStripMenuItem.Name = "_renameFolderContextToolStripMenuItem";
			this._renameFolderContextToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._renameFolderContextToolStripMenuItem.Text = "Rename Folder...";
			this._renameFolderContextToolStripMenuItem.Click += new System.EventHandler (this._renameFolderContextToolStripMenuItem_Click);
			// 
			// _deleteFolderContextToolStripMenuItem
			// 
			this._deleteFolderContextToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_deleteFolderContextToolStripMenuItem.Image")));
			this._deleteFolderContextToolStripMenuItem.Name = "_deleteFolderContextToolStripMenuItem";
			this._deleteFolderContextToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._deleteFolderContextToolStripMenuItem.Text = "Delete Folder";
			this._deleteFolderContextToolStripMenuItem.Click += new System.EventHandler (this._deleteFolderContextToolStripMenuItem_Click);
			// 
			// _toolStripSeparator
			// 
			this._toolStripSeparator.Name = "_toolStripSeparator";
			this._toolStripSeparator.Size = new System.Drawing.Size (155, 6);
			// 
			// _refreshContextToolStripMenuItem
			// 
			this._refreshContextToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_refreshContextToolStripMenuItem.Image")));
			this._refreshContextToolStripMenuItem.Name = "_refreshContextToolStripMenuItem";
			this._refreshContextToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._refreshContextToolStripMenuItem.Text = "Refresh";
			this._refreshContextToolStripMenuItem.Click += new System.EventHandler (this._refreshContextToolStripMenuItem_Click);
			// 
			// _pathLabel
			// 
			this._pathLabel.Location = new System.Drawing.Point (9, 65);
			this._pathLabel.Name = "_pathLabel";
			this._pathLabel.Size = new System.Drawing.Size (32, 20);
			this._pathLabel.TabIndex = 13;
			this._pathLabel.Text = "Path:";
			this._pathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _selectedPath
			// 
			this._selectedPath.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._selectedPath.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._selectedPath.Location = new System.Drawing.Point (41, 65);
			this._selectedPath.Name = "_selectedPath";
			this._selectedPath.ReadOnly = true;
			this._selectedPath.Size = new System.Drawing.Size (659, 21);
			this._selectedPath.TabIndex = 10;
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point (625, 421);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size (75, 23);
			this._cancel.TabIndex = 12;
			this._cancel.Text = "Cancel";
			this._cancel.Click += new System.EventHandler (this._cancel_Click);
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point (545, 421);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size (75, 23);
			this._ok.TabIndex = 11;
			this._ok.Text = "OK";
			this._ok.Click += new System.EventHandler (this._ok_Click);
			// 
			// _menuStrip
			// 
			this._menuStrip.Items.AddRange (new System.Windows.Forms.ToolStripItem [] {
				this._foldersToolStripMenuItem,
				this._filesToolStripMenuItem});
			this._menuStrip.Location = new System.Drawing.Point (0, 0);
			this._menuStrip.Name = "_menuStrip";
			this._menuStrip.Size = new System.Drawing.Size (712, 24);
			this._menuStrip.TabIndex = 9;
			this._menuStrip.Text = "menuStrip1";
			// 
			// _foldersToolStripMenuItem
			// 
			this._foldersToolStripMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem [] {
				this._newFolderToolStripMenuItem,
				this._renameFolderToolStripMenuItem,
				this._deleteFolderToolStripMenuItem,
				this._toolStripSeparator1,
				this._refreshToolStripMenuItem});
			this._foldersToolStripMenuItem.Name = "_foldersToolStripMenuItem";
			this._foldersToolStripMenuItem.Size = new System.Drawing.Size (54, 20);
			this._foldersToolStripMenuItem.Text = "Folders";
			this._foldersToolStripMenuItem.DropDownOpening += new System.EventHandler (this._foldersToolStripMenuItem_DropDownOpening);
			// 
			// _newFolderToolStripMenuItem
			// 
			this._newFolderToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_newFolderToolStripMenuItem.Image")));
			this._newFolderToolStripMenuItem.Name = "_newFolderToolStripMenuItem";
			this._newFolderToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._newFolderToolStripMenuItem.Text = "New Folder...";
			this._newFolderToolStripMenuItem.Click += new System.EventHandler (this._newFolderToolStripMenuItem_Click);
			// 
			// _renameFolderToolStripMenuItem
			// 
			this._renameFolderToolStripMenuItem.Name = "_renameFolderToolStripMenuItem";
			this._renameFolderToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._renameFolderToolStripMenuItem.Text = "Rename Folder...";
			this._renameFolderToolStripMenuItem.Click += new System.EventHandler (this._renameFolderToolStripMenuItem_Click);
			// 
			// _deleteFolderToolStripMenuItem
			// 
			this._deleteFolderToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_deleteFolderToolStripMenuItem.Image")));
			this._deleteFolderToolStripMenuItem.Name = "_deleteFolderToolStripMenuItem";
			this._deleteFolderToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._deleteFolderToolStripMenuItem.Text = "Delete Folder";
			this._deleteFolderToolStripMenuItem.Click += new System.EventHandler (this._deleteFolderToolStripMenuItem_Click);
			// 
			// _toolStripSeparator1
			// 
			this._toolStripSeparator1.Name = "_toolStripSeparator1";
			this._toolStripSeparator1.Size = new System.Drawing.Size (155, 6);
			// 
			// _refreshToolStripMenuItem
			// 
			this._refreshToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_refreshToolStripMenuItem.Image")));
			this._refreshToolStripMenuItem.Name = "_refreshToolStripMenuItem";
			this._refreshToolStripMenuItem.Size = new System.Drawing.Size (158, 22);
			this._refreshToolStripMenuItem.Text = "Refresh";
			this._refreshToolStripMenuItem.Click += new System.EventHandler (this._refreshToolStripMenuItem_Click);
			// 
			// _filesToolStripMenuItem
			// 
			this._filesToolStripMenuItem.DropDownItems.AddRange (new System.Windows.Forms.ToolStripItem [] {
				this._renameFileToolStripMenuItem,
				this._deleteFileToolStripMenuItem});
			this._filesToolStripMenuItem.Name = "_filesToolStripMenuItem";
			this._filesToolStripMenuItem.Size = new System.Drawing.Size (40, 20);
			this._filesToolStripMenuItem.Text = "Files";
			this._filesToolStripMenuItem.DropDownOpening += new System.EventHandler (this._filesToolStripMenuItem_DropDownOpening);
			// 
			// _renameFileToolStripMenuItem
			// 
			this._renameFileToolStripMenuItem.Name = "_renameFileToolStripMenuItem";
			this._renameFileToolStripMenuItem.Size = new System.Drawing.Size (144, 22);
			this._renameFileToolStripMenuItem.Text = "Rename File...";
			this._renameFileToolStripMenuItem.Click += new System.EventHandler (this._renameFileToolStripMenuItem_Click);
			// 
			// _deleteFileToolStripMenuItem
			// 
			this._deleteFileToolStripMenuItem.Image = ((System.Drawing.Image) (resources.GetObject ("_deleteFileToolStripMenuItem.Image")));
			this._deleteFileToolStripMenuItem.Name = "_deleteFileToolStripMenuItem";
			this._deleteFileToolStripMenuItem.Size = new System.Drawing.Size (144, 22);
			this._deleteFileToolStripMenuItem.Text = "Delete File";
			this._deleteFileToolStripMenuItem.Click += new System.EventHandler (this._deleteFileToolStripMenuItem_Click);
			// 
			// _statusStrip
			// 
			this._statusStrip.Items.AddRange (new System.Windows.Forms.ToolStripItem [] {
				this._messageStatusLabel,
				this._fileCountStatusLabel,
				this._totalFileSizeStatusLabel});
			this._statusStrip.Location = new System.Drawing.Point (0, 452);
			this._statusStrip.Name = "_statusStrip";
			this._statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this._statusStrip.Size = new System.Drawing.Size (712, 22);
			this._statusStrip.TabIndex = 10;
			// 
			// _messageStatusLabel
			// 
			this._messageStatusLabel.Name = "_messageStatusLabel";
			this._messageStatusLabel.Size = new System.Drawing.Size (560, 17);
			this._messageStatusLabel.Spring = true;
			this._messageStatusLabel.Text = "Ready";
			this._messageStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _fileCountStatusLabel
			// 
			this._fileCountStatusLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides) ((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this._fileCountStatusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this._fileCountStatusLabel.Name = "_fileCountStatusLabel";
			this._fileCountStatusLabel.Size = new System.Drawing.Size (41, 17);
			this._fileCountStatusLabel.Text = "0 Files";
			// 
			// _totalFileSizeStatusLabel
			// 
			this._totalFileSizeStatusLabel.Name = "_totalFileSizeStatusLabel";
			this._totalFileSizeStatusLabel.Size = new System.Drawing.Size (96, 17);
			this._totalFileSizeStatusLabel.Text = "Total Size: 0 Bytes";
			// 
			// _splitContainer
			// 
			this._splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this._splitContainer.Location = new System.Drawing.Point (12, 95);
			this._splitContainer.Name = "_splitContainer";
			// 
			// _splitContainer.Panel1
			// 
			this._splitContainer.Panel1.Controls.Add (this._folders);
			// 
			// _splitContainer.Panel2
			// 
			this._splitContainer.Panel2.Controls.Add (this._files);
			this._splitContainer.Size = new System.Drawing.Size (688, 317);
			this._splitContainer.SplitterDistance = 301;
			this._splitContainer.TabIndex = 14;
			// 
			// _message
			// 
			this._message.Font = new System.Drawing.Font ("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._message.Location = new System.Drawing.Point (12, 31);
			this._message.Name = "_message";
			this._message.Size = new System.Drawing.Size (688, 23);
			this._message.TabIndex = 15;
			this._message.Text = "Please select a folder then click OK to continue.";
			this._message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FTPBrowser
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size (5, 13);
			this.ClientSize = new System.Drawing.Size (712, 474);
			this.Controls.Add (this._message);
			this.Controls.Add (this._splitContainer);
			this.Controls.Add (this._statusStrip);
			this.Controls.Add (this._menuStrip);
			this.Controls.Add (this._cancel);
			this.Controls.Add (this._ok);
			this.Controls.Add (this._pathLabel);
			this.Controls.Add (this._selectedPath);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject ("$this.Icon")));
			this.Name = "FTPBrowser";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "FTP Remote Browser";
			this._fileContextMenuStrip.ResumeLayout (false);
			this._folderContextMenuStrip.ResumeLayout (false);
			this._menuStrip.ResumeLayout (false);
			this._menuStrip.PerformLayout ();
			this._statusStrip.ResumeLayout (false);
			this._statusStrip.PerformLayout ();
			this._splitContainer.Panel1.ResumeLayout (false);
			this._splitContainer.Panel2.ResumeLayout (false);
			this._splitContainer.ResumeLayout (false);
			this.ResumeLayout (false);
			this.PerformLayout ();
		}
		#endregion

		/// <summary>
		/// Navigates to a specific path.
		/// </summary>
		/// <param name="path">path to navigate to.</param>
		private void NavigateToFolder (string path)
		{
			// Replace any back slashes with forward slashes.
			path = path.Replace ("\\", "/");

			// A path under the folder the login landed in is walked from the root node.
			string rootPath = ((FtpFolderInfo) _folders.Nodes [0].Tag).FullPath;
			if ((path + "/").StartsWith (rootPath))
			{
				path = "/" + (path + "/").Substring (rootPath.Length);
			}

			if (path.StartsWith ("/"))
			{
				// Remove / from the start of the string.
				path = path.Trim (new char [] {'/'});

				// Split the path into a list and navigate to the first folder,
				// then continue navigating recursively until we get to last folder.
				ArrayList remainingFolders = new ArrayList (path.Split (new char [] {'/'}));
				// The root node's label is inserted first, so the walk starts by matching the
				// root. Example: "\pub\docs" becomes "/pub/docs", then the list [root label,
				// "pub", "docs"].
				remainingFolders.Insert (0, _folders.Nodes [0].Text);

				NavigateToFolder (remainingFolders, _folders.Nodes);
			}
		}

		/// <summary>
		/// Recursivly expands the tree node folder list remaining folders in order to reach
		/// the required destination.
		/// </summary>
		/// <param name="remainingFolders">list of folders in destination path that hasn't been located yet.</param>
		/// <param name="nodes">tree node collection containing the remaining folders.</param>
		private void NavigateToFolder (ArrayList remainingFolders, TreeNodeCollection nodes)
		{
			// Navigate down next folder in the list of remaining folder until we've navigated
			// to all the folders.
			if (remainingFolders.Count > 0)
			{
				// Stops silently at the first name that has no matching node, leaving the deepest
				// matched folder selected.
				string folderName = remainingFolders [0].ToString ();

				// Look for the correct folder in the node collection.
				foreach (TreeNode node in nodes)
				{
					// Matching ignores case, although the server may treat names that differ only
					// in case as different folders.
					if (node.Text.ToLower () == folderName.ToLower ())
					{
						// Found the required folder so make it it then expand it
						// to get its contents.
						_folders.SelectedNode = node;
						// The name is removed before recursing, so the shared list shrinks by one
						// at each level and the recursion ends when it is empty.
						remainingFolders.RemoveAt (0);
						// Loads the node's children from the server if needed, so the next level
						// of the path can be found in node.Nodes.
						RefreshFolder (node, null);

						// Look through this folders contents.
						NavigateToFolder (remainingFolders, node.Nodes);

						// Don't look through all the other nodes.
						break;
					}
				}
			}
		}

		/// <summary>
		/// Creates a new folder within the selected folder in the FTP server.
		/// </summary>
		private void CreateNewFolder ()
		{
			TreeNode node = _folders.SelectedNode;
			if (node != null)
			{
				FtpFolderInfo folderInfo = (FtpFolderInfo) node.Tag;

				FTPBrowserEntityNameForm form = new FTPBrowserEntityNameForm ();
				form.Title = "Create new folder";
				form.Message = "Please enter the name of the new folder below";
				form.EntityName = "New Folder";
				if (form.ShowDialog () == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					_messageStatusLabel.Text = "Creating folder...";

					// Change the working directory of the FTP server to the selected folders.
					_ftp.ChangeWorkingDirectory (folderInfo.FullPath);

					// Create the new folder off the selected root folder.
					_ftp.CreateDirectory (form.EntityName);

					// Update selected folder in browser.
					RefreshSelectedFolder (form.EntityName);

					_messageStatusLabel.Text = "Ready";
					Cursor.Current = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Deletes the currently selected folder.
		/// </summary>
		private void DeleteSelectedFolder ()
		{
			TreeNode node = _folders.SelectedNode;
			if (node != null)
			{
				// A node with no parent is the root; it has no parent path to change to, so rename
				// and delete are refused for it.
				if (node.Parent == null)
				{
					MessageBox.Show ("Can't delete the FTP root folder", "Delete Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					// Ask the user to confirm the deletion.
					if (MessageBox.Show ("Are you sure you want to delete the selected folder '" + node.Text + "'?", "Delete Folder", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						Cursor.Current = Cursors.WaitCursor;
						_messageStatusLabel.Text = "Deleting folder...";

						try
						{
							// Deletion and rename go through the parent's directory because the server
							// command takes the folder's own name, not its full path.
							FtpFolderInfo parentFolderInfo = (FtpFolderInfo) node.Parent.Tag;

							// Change the working directory of the FTP server to the parent
							// folder of the node we want to delete.
							_ftp.ChangeWorkingDirectory (parentFolderInfo.FullPath);

							_ftp.DeleteDirectory (node.Text);

							// The parent is selected before the refresh so that RefreshSelectedFolder
							// reloads the parent's listing and not the removed node.
							_folders.SelectedNode = node.Parent;

							// Update the list of folder and files on the parent node.
							RefreshSelectedFolder (null);
						}
						catch (Exception ex)
						{
							MessageBox.Show (ex.Message, "Delete Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						finally
						{
							_messageStatusLabel.Text = "Ready";
							Cursor.Current = Cursors.Default;
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames the selected folder.
		/// </summary>
		private void RenameSelectedFolder ()
		{
			TreeNode node = _folders.SelectedNode;
			if (node != null)
			{
				if (node.Parent == null)
				{
					MessageBox.Show ("Can't rename the FTP root folder", "Rename Folder", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					FtpFolderInfo folderInfo = (FtpFolderInfo) node.Tag;

					FTPBrowserEntityNameForm form = new FTPBrowserEntityNameForm ();
					form.Title = "Rename folder";
					form.Message = "Please enter the new name for the folder";
					form.EntityName = node.Text;
					if (form.ShowDialog () == DialogResult.OK)
					{
						Cursor.Current = Cursors.WaitCursor;
						_messageStatusLabel.Text = "Renaming folder...";

						try
						{
							FtpFolderInfo parentFolderInfo = (FtpFolderInfo) node.Parent.Tag;

							// Change the working directory of the FTP server to the parent
							// folder of the node we want to rename.
							_ftp.ChangeWorkingDirectory (parentFolderInfo.FullPath);

							// Rename the folder.
							_ftp.RenameDirectory (node.Text, form.EntityName);

							// After a rename the old node's path is stale; the parent is reloaded and
							// the renamed child is selected by its new name.
							_folders.SelectedNode = node.Parent;

							// Update the list of folder and files on the parent node.
							RefreshSelectedFolder (form.EntityName);
						}
						catch (Exception ex)
						{
							MessageBox.Show (ex.Message, "Rename Folder", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						finally
						{
							_messageStatusLabel.Text = "Ready";
							Cursor.Current = Cursors.Default;
						}
					}
				}
			}
		}

		/// <summary>
		/// Renames the selected file.
		/// </summary>
		private void RenameSelectedFile ()
		{
			if (_files.SelectedItems.Count > 0 && _folders.SelectedNode != null)
			{
				ListViewItem fileItem = _files.SelectedItems [0];
				FTPBrowserEntityNameForm form = new FTPBrowserEntityNameForm ();
				form.Title = "Rename file";
				form.Message = "Please enter the new name for the file";
				form.EntityName = fileItem.Text;
				if (form.ShowDialog () == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					_messageStatusLabel.Text = "Renaming file...";

					try
					{
						FtpFolderInfo folderInfo = (FtpFolderInfo) _folders.SelectedNode.Tag;

						// Change the working directory of the FTP server to the selected folder.
						_ftp.ChangeWorkingDirectory (folderInfo.FullPath);

						// Rename the file.
						_ftp.RenameFile (fileItem.Text, form.EntityName);

						// Update the list of folder and files.
						RefreshSelectedFolder (null);
					}
					catch (Exception ex)
					{
						MessageBox.Show (ex.Message, "Rename File", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						_messageStatusLabel.Text = "Ready";
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Deletes the selected file.
		/// </summary>
		private void DeleteSelectedFile ()
		{
			if (_files.SelectedItems.Count > 0 && _folders.SelectedNode != null)
			{
				ListViewItem fileItem = _files.SelectedItems [0];

				if (MessageBox.Show ("Are you sure you want to delete the selected file '" + fileItem.Text + "'?", "Delete File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Cursor.Current = Cursors.WaitCursor;
					_messageStatusLabel.Text = "Deleting file...";

					try
					{
						FtpFolderInfo folderInfo = (FtpFolderInfo) _folders.SelectedNode.Tag;

						// Change the working directory of the FTP server to the selected folders.
						_ftp.ChangeWorkingDirectory (folderInfo.FullPath);

						// Delete the file from the selected folder.
						_ftp.DeleteFile (fileItem.Text);

						// Update selected folder in browser.
						RefreshSelectedFolder (null);
					}
					catch (Exception ex)
					{
						MessageBox.Show (ex.Message, "Delete File", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						_messageStatusLabel.Text = "Ready";
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the file and folder list for the selected folder.
		/// </summary>
		/// <param name="selectFolderName">name of the folder to be auto selected. Pass in null to select the current folder.</param>
		private void RefreshSelectedFolder (string selectFolderName)
		{
			TreeNode node = _folders.SelectedNode;
			if (node != null)
			{
				FtpFolderInfo folderInfo = (FtpFolderInfo) node.Tag;
				// Clearing the flag forces RefreshFolder to query the server again instead of
				// reusing the cached listing.
				folderInfo.ContentLoaded = false;

				RefreshFolder (node, selectFolderName);
			}
		}

		/// <summary>
		/// Refreshes the folders and files list of the specified node.
		/// </summary>
		/// <param name="node">node to refresh.</param>
		/// <param name="selectFolderName">name of the folder to be auto selected. Pass in null to select the current folder.</param>
		private void RefreshFolder (TreeNode node, string selectFolderName)
		{
			if (node != null)
			{
				// Update from the FTP server the contents of the selected folder.
				Cursor.Current = Cursors.WaitCursor;
				_messageStatusLabel.Text = "Getting folder contents...";

				// Updating the tree folder for this folder node means that there's about 5
				// refreshes of the tree view when the folder content is loaded.
				// Below suspends the folder list tree layout until the refresh has
				// completed.
				_folders.SuspendLayout ();

				// Starts as the refreshed node; it becomes the matching child when
				// selectFolderName is found, so the file list shows the chosen folder.
				TreeNode selectedNode = node;

				FtpFolderInfo folderInfo = (FtpFolderInfo) node.Tag;

				// Show the selected folders path.
				_selectedPath.Text = folderInfo.FullPath;

				// Check if list folder and files has alerady been loaded.
				if (!folderInfo.ContentLoaded)
				{
					// Change the working directory of the FTP server to the newly selected folders.
					_ftp.ChangeWorkingDirectory (folderInfo.FullPath);

					// Get the list of files and folders within this folder.
					IFtpFolder folder = _ftp.GetDirectoryContents ("");

					// Store the FtpFolder on the selected node.
					folderInfo.Folder = folder;
					folderInfo.ContentLoaded = true;

					// Remove all nodes because they will be added again below.
					node.Nodes.Clear ();

					// Display all the sub folders.
					TreeNode childNode = null;
					// The foreach casts each subfolder to the concrete FtpFolder and throws if the
					// client returns another IFtpFolder type.
					foreach (FtpFolder folder2 in folder.SubFolders)
					{
						childNode = new TreeNode (folder2.Name, 0, 0);
						childNode.Tag = new FtpFolderInfo (folderInfo.FullPath + folder2.Name + "/", folder2, false);
						node.Nodes.Add (childNode);

						// Setting SelectedNode here raises AfterSelect, which runs RefreshFolder
						// again for the child, nested inside this call.
						if (selectFolderName == childNode.Text)
						{
							// Select chosen folder.
							_folders.SelectedNode = childNode;
							selectedNode = childNode;
						}
					}

					// Display all files in the selected tree node folder.
					RefreshFileList ((FtpFolderInfo) selectedNode.Tag);

					// Open the node so that the sub folders are visible.
					node.Expand ();
				}
				else
				{
					// Even if we're just reselecting the current folder and there's no need to
					// load all the folder/file content again, still display what the user may of
					// typed in to the folder name box.
					if (selectFolderName != null)
					{
						// Select chosen folder.
						foreach (TreeNode childNode in node.Nodes)
						{
							if (selectFolderName == childNode.Text)
							{
								_folders.SelectedNode = childNode;
								// The file list shows the chosen child's cached contents, which
								// may be null if that child was never loaded, so nothing is
								// redrawn.
								folderInfo = (FtpFolderInfo) childNode.Tag;
							}
						}
					}

					// Display all files in the selected tree node folder.
					RefreshFileList (folderInfo);
				}

				// Resume folder list tree layout.
				_folders.ResumeLayout (true);

				_messageStatusLabel.Text = "Ready";
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Refreshes the list of files that are displayed based on the FtpFolder object
		/// passed in via the folderInfo parameter.
		/// </summary>
		private void RefreshFileList (FtpFolderInfo folderInfo)
		{
			IFtpFolder selectedFolder = folderInfo.Folder;
			// A folder whose contents were never fetched has no Folder object; the list and status
			// labels then keep their previous values.
			if (selectedFolder != null)
			{
				// Remove all previous files from the list.
				_files.Items.Clear ();

				// Display the files in a list view.
				long totalFileSize = 0;
				ListViewItem fileItem = null;
				foreach (IFtpFile file in selectedFolder.Files)
				{
					// Image index 1 in the shared image list is used as the file icon.
					fileItem = new ListViewItem (file.Name, 1);
					// FullPath is written back onto the file object so SelectedFilePath can return
					// it later without knowing the folder. Example: folder "/pub/docs/" and file
					// "a.txt" give "/pub/docs/a.txt", which relies on folder paths always ending
					// in a slash.
					file.FullPath = folderInfo.FullPath + file.Name;

					fileItem.Tag = file;
					_files.Items.Add (fileItem);

					// Summarise data in the SubItems collection.
					fileItem.SubItems.Add (FileUtils.MakeFileSizeText (file.Size));
					fileItem.SubItems.Add (file.TimeStamp.ToString ());

					// Keep track of the total file size.
					totalFileSize += file.Size;
				}

				// Show number of files.
				string fileText = " Files";
				// Only a count of exactly one uses the singular word; zero reads "0 Files".
				if (selectedFolder.Files.Count == 1)
				{
					fileText = " File";
				}
				_fileCountStatusLabel.Text = selectedFolder.Files.Count.ToString () + fileText;

				// Display total file size.
				_totalFileSizeStatusLabel.Text = "Total Size: " + FileUtils.MakeFileSizeText (totalFileSize);
			}
		}

		/// <summary>
		/// Gets the full path of the folder that was selected.
		/// </summary>
		public string SelectedFolderPath
		{
			// The path box holds the last refreshed folder's path, even when OK is pressed with no
			// node selected.
			get { return _selectedPath.Text; }
		}

		/// <summary>
		/// Gets the full path of the file that was selected.
		/// </summary>
		public string SelectedFilePath
		{
			get
			{
				// An empty string, not null, means no file is selected.
				if (_files.SelectedItems.Count == 0)
				{
					return "";
				}
				else
				{
					// The Tag holds the IFtpFile stored by RefreshFileList; the cast to the
					// concrete FtpFile assumes every file the client returns is that type, and
					// FullPath is only set once the file has been listed.
					FtpFile file = (FtpFile) _files.SelectedItems [0].Tag;
					return file.FullPath;
				}
			}
		}

		/// <summary>
		/// Gets or sets the text that appears as the title of the form box.
		/// </summary>
		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		/// <summary>
		/// Gets or sets the message text that appears at the top of the display box.
		/// </summary>
		public string Message
		{
			get { return _message.Text; }
			set { _message.Text = value; }
		}

		/// <summary>
		/// Gets or sets flag that determines if user must select a folder before clicking the ok button.
		/// </summary>
		private bool _mustSelectFolder = true;
		public bool MustSelectFolder
		{
			get { return _mustSelectFolder; }
			set { _mustSelectFolder = value; }
		}

		/// <summary>
		/// Gets or sets flag that determines if the user must select a file before clicking the ok button.
		/// </summary>
		private bool _mustSelectFile = false;
		public bool MustSelectFile
		{
			get { return _mustSelectFile; }
			set { _mustSelectFile = value; }
		}

		/// <summary>
		/// Called when the user clicks on the folders menu.
		/// </summary>
		private void _foldersToolStripMenuItem_DropDownOpening (object sender, System.EventArgs e)
		{
			_newFolderToolStripMenuItem.Enabled = false;
			_renameFolderToolStripMenuItem.Enabled = false;
			_deleteFolderToolStripMenuItem.Enabled = false;
			_refreshToolStripMenuItem.Enabled = false;

			// All items depend only on a selection; the root restriction is enforced when the
			// action runs, not here.
			if (_folders.SelectedNode != null)
			{
				_newFolderToolStripMenuItem.Enabled = true;
				_renameFolderToolStripMenuItem.Enabled = true;
				_deleteFolderToolStripMenuItem.Enabled = true;
				_refreshToolStripMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// New folder menu item was selected.
		/// </summary>
		private void _newFolderToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			CreateNewFolder ();
		}

		/// <summary>
		/// Called when the user clicks on the rename folder menu item.
		/// </summary>
		private void _renameFolderToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			RenameSelectedFolder ();
		}

		/// <summary>
		/// Called when the user selects the delete folder menu item.
		/// </summary>
		private void _deleteFolderToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			DeleteSelectedFolder ();
		}

		/// <summary>
		/// Called when the user selects the refresh folder menu item.
		/// </summary>
		private void _refreshToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			RefreshSelectedFolder (null);
		}

		/// <summary>
		/// Called when the user clicks on the files menu.
		/// </summary>
		private void _filesToolStripMenuItem_DropDownOpening (object sender, System.EventArgs e)
		{
			_renameFileToolStripMenuItem.Enabled = false;
			_deleteFileToolStripMenuItem.Enabled = false;

			if (_files.SelectedItems.Count > 0)
			{
				_renameFileToolStripMenuItem.Enabled = true;
				_deleteFileToolStripMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// Called when the user clicks on the rename file menu item.
		/// </summary>
		private void _renameFileToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			RenameSelectedFile ();
		}

		/// <summary>
		/// Called when the user clicks on the delete file menu item.
		/// </summary>
		private void _deleteFileToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			DeleteSelectedFile ();
		}

		/// <summary>
		/// Called when the user clicks the cancel button.
		/// </summary>
		private void _cancel_Click (object sender, System.EventArgs e)
		{
			// Indicate that the user clicked cancel.
			DialogResult = DialogResult.Cancel;
			Close ();
		}

		/// <summary>
		/// Called when the user clicks the ok button.
		/// </summary>
		private void _ok_Click (object sender, System.EventArgs e)
		{
			// MustSelectFolder indicates that the user must select a folder before
			// they can click the OK button.
			if (_mustSelectFolder && _folders.SelectedNode == null)
			{
				MessageBox.Show ("You must select a folder before you can continue.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (_mustSelectFile && _files.SelectedItems.Count == 0)
			{
				MessageBox.Show ("You must select a file before you can continue.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				DialogResult = DialogResult.OK;
				Close ();
			}
		}

		/// <summary>
		/// Called after one of the folders has been selected. This enables the
		/// folders file and sub folders to be loaded.
		/// </summary>
		private void _folders_AfterSelect (object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Load the folder's contents.
			RefreshFolder (e.Node, null);
		}

		/// <summary>
		/// Selects the tree view when right clicked.
		/// </summary>
		private void _folders_MouseDown (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// At this point the selected node is still the last node the user selected,
				// but if you do a right click you might be clicking on another node so this
				// ensures we select the node under the mouse when they do a right click.
				_folders.SelectedNode = _folders.GetNodeAt (e.X, e.Y);
			}
		}

		/// <summary>
		/// Called when the user right clicks before a context menu appears.
		/// </summary>
		private void _fileContextMenuStrip_Opening (object sender, System.ComponentModel.CancelEventArgs e)
		{
			_renameFileContextToolStripMenuItem.Enabled = false;
			_deleteFileContextToolStripMenuItem.Enabled = false;

			if (_files.SelectedItems.Count > 0)
			{
				_renameFileContextToolStripMenuItem.Enabled = true;
				_deleteFileContextToolStripMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// Called when user wants to rename a file via the file context menu.
		/// </summary>
		private void _renameFileContextToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			RenameSelectedFile ();
		}

		/// <summary>
		/// Called when the user wants to delete a file via the file context menu.
		/// </summary>
		private void _deleteFileContextToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			DeleteSelectedFile ();
		}

		/// <summary>
		/// Called when the user right clicks before a context menu appears.
		/// </summary>
		private void _folderContextMenuStrip_Opening (object sender, System.ComponentModel.CancelEventArgs e)
		{
			_newFolderContextToolStripMenuItem.Enabled = false;
			_renameFolderContextToolStripMenuItem.Enabled = false;
			_deleteFolderContextToolStripMenuItem.Enabled = false;
			_refreshContextToolStripMenuItem.Enabled = false;

			if (_folders.SelectedNode != null)
			{
				_newFolderContextToolStripMenuItem.Enabled = true;
				_renameFolderContextToolStripMenuItem.Enabled = true;
				_deleteFolderContextToolStripMenuItem.Enabled = true;
				_refreshContextToolStripMenuItem.Enabled = true;
			}
		}

		/// <summary>
		/// Called when user wants to create a new folder via the context folder menu.
		/// </summary>
		private void _newFolderContextToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			CreateNewFolder ();
		}

		/// <summary>
		/// Called when user wants to rename a folder via the context folder menu.
		/// </summary>
		private void _renameFolderContextToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			RenameSelectedFolder ();
		}

		/// <summary>
		/// Called when user wants to delete a folder via the context folder menu.
		/// </summary>
		private void _deleteFolderContextToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			DeleteSelectedFolder ();
		}

		/// <summary>
		/// Called when user wants to refresh the folders and files list via the context folder menu.
		/// </summary>
		private void _refreshContextToolStripMenuItem_Click (object sender, System.EventArgs e)
		{
			RefreshSelectedFolder (null);
		}

		/// <summary>
		/// Called when the user clicks on the top of one of the column headers
		/// of files on the right hand side of the screen which enables the
		/// user to do different sorts of the file list.
		/// </summary>
		private void _files_ColumnClick (object sender, ColumnClickEventArgs e)
		{
			FtpFileListViewSorter sorter = (FtpFileListViewSorter) _files.ListViewItemSorter;

			// This checks if the user clicked the same column as the last time they clicked
			// on a column. This way we know if we need to toggle the sorting order.
			if (e.Column == sorter.SortColumn)
			{
				// Set the sort order to the opposite of how it's currently set.
				if (sorter.Order == SortOrder.Ascending)
				{
					sorter.Order = SortOrder.Descending;
				}
				else
				{
					sorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted;
				sorter.SortColumn = e.Column;

				// Set the sort order as ascending so user can see what that's like.
				sorter.Order = SortOrder.Ascending;
			}

			// Re sort the list view with the new numbers.
			_files.Sort ();
		}
	}
}
