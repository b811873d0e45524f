/*
 * Shows a modal dialog for picking image files, either by browsing a folder tree or by running
 * paged desktop searches through _gds. Selecting a tree node or running a search fills the
 * ListView with supported files, each tagged with an ImageBrowserListItemTag, and then starts a
 * background thread that builds thumbnails one at a time. The UI thread and that worker share the
 * _drawThumbnails flag and the _thumbnails ImageList, and the worker reaches list items only
 * through Invoke. A short-lived restart thread waits for the previous worker to stop, then clears
 * old thumbnails and starts a new one. Callers set InitialPath, MultiSelect and ForceFileSelection
 * before showing the dialog, then read SelectedImagePaths or SelectedFolderPath afterwards.
 */
namespace GalsaDex.Framework.Controls.Forms
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Resources;
	using System.IO;
	using System.Threading;
	using GalsaDex.Framework.IO;
	using GalsaDex.Framework.Common.Network.HTTP;
	using GalsaDex.Framework.Imaging.IO;
	using GalsaDex.Framework.Imaging.Exif;
	using GalsaDex.Framework.Common.Searching;


	/// <summary>
	/// Summary description for ImageBrowserDialog.
	/// </summary>
	public class ImageBrowserDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView _folders;
		private System.Windows.Forms.Panel _infoPanel;
		private System.Windows.Forms.ImageList _icons;
		/// <summary>
		/// Used as both the large and the small image list of _imageList. Images are added and
		/// removed only on the UI thread, and generated thumbnails are appended after the status
		/// images at 96 by 96.
		/// </summary>
		private System.Windows.Forms.ImageList _thumbnails;
		private System.Windows.Forms.Button _ok;
		private System.Windows.Forms.StatusBar _statusBar;
		private System.Windows.Forms.MenuItem _viewMenu;
		private System.Windows.Forms.MenuItem _thumbnailsMenu;
		private System.Windows.Forms.MenuItem _detailsMenu;
		private System.Windows.Forms.MainMenu _mainMenu;
		private System.Windows.Forms.Button _cancel;
		private System.Windows.Forms.Panel _masterPanel;
		private System.Windows.Forms.Panel _contentPanel;
		private System.Windows.Forms.Panel _foldersAndInfoPanel;
		private System.Windows.Forms.MenuItem _imagesMenu;
		private System.Windows.Forms.MenuItem _selectAllMenu;
		private System.Windows.Forms.MenuItem _deselectAllMenu;
		private System.Windows.Forms.MenuItem _invertSelectionMenu;
		private System.Windows.Forms.MenuItem _foldersMenu;
		/// <summary>
		/// Holds the current worker started by RestartDrawingThread. It is null until the first
		/// file list is shown and is replaced by a new Thread on every refresh.
		/// </summary>
		private System.Threading.Thread _thumbnailDrawingThread = null;
		/// <summary>
		/// Cancellation flag shared across threads. The UI thread clears it when the list changes
		/// or the form closes, and only RestartDrawingThread sets it again, just before starting a
		/// new worker.
		/// </summary>
		private bool _drawThumbnails = true;
		/// <summary>
		/// Folder the tree walks to on Load. The constructor sets it to My Pictures, and an empty
		/// string makes Load select the Desktop root instead.
		/// </summary>
		private string _initialPath = "";
		/// <summary>
		/// Set by SelectFolder(TreeNode) and emptied when My Computer is selected, because that
		/// node has no path. Running a search leaves it unchanged.
		/// </summary>
		private string _selectedFolderPath = "";
		/// <summary>
		/// Chooses which SupportedFormats check PopulateFileList uses to filter files.
		/// </summary>
		private ImageBrowserDialog.ImageBrowsingMode _mode = ImageBrowserDialog.ImageBrowsingMode.Open;
		private SupportedFormats _supportedFormats = new SupportedFormats();
		private System.Windows.Forms.ColumnHeader _imageListNameHeader;
		private System.Windows.Forms.ColumnHeader _imageListSizeHeader;
		private System.Windows.Forms.ColumnHeader _imageListModifiedHeader;
		private System.Windows.Forms.ListView _imageList;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.MenuItem _newFolderMenu;
		private System.Windows.Forms.MenuItem _viewSelectedImageMenu;
		private System.Windows.Forms.MenuItem _imagesMenuSeparator;
		private System.Windows.Forms.ColumnHeader _imageListFolderHeader;
		/// <summary>
		/// When true, _ok_Click refuses to close the dialog until at least one image is selected.
		/// </summary>
		private bool _forceFileSelection = false;
		/// <summary>
		/// Kept so SelectFolder(string) can start its walk at My Computer without searching the
		/// tree for it. It is reassigned each time PopulateFolders rebuilds the tree.
		/// </summary>
		private System.Windows.Forms.TreeNode _myComputerNode = null;
		private System.Windows.Forms.Button _search;
		private System.Windows.Forms.TabControl _tabs;
		private System.Windows.Forms.TextBox _query;
		private System.Windows.Forms.LinkLabel _nextPage;
		private System.Windows.Forms.LinkLabel _previousPage;
		private System.Windows.Forms.Panel _searchControls;
		private System.Windows.Forms.Panel _folderAndSearchPanel;
		/// <summary>
		/// True while SelectFolder(string) walks the tree. PopulateFileList does nothing while it
		/// is set.
		/// </summary>
		private bool _selectingFolder = false;
		/// <summary>
		/// NextPage, PreviousPage and GotoPage take no query, so they continue from the last Search
		/// made through this same object.
		/// </summary>
		private GoogleDesktopSearch _gds = new GoogleDesktopSearch(20);
		private System.Windows.Forms.TabPage _browseTab;
		private System.Windows.Forms.TabPage _searchTab;
		private System.Windows.Forms.LinkLabel _gdsLink;
		private System.Windows.Forms.Label _page;
		private System.Windows.Forms.NumericUpDown _gotoPage;
		private System.Windows.Forms.Button _go;
		private GalsaDex.Framework.Controls.UserControls.ExifPropertyList _exifPropertyList;
		private System.Windows.Forms.Label _ofPages;
		private System.Windows.Forms.ComboBox _fileType;
		private System.Windows.Forms.GroupBox _results;
		private System.Windows.Forms.Label _gdsMessage;
		private System.Windows.Forms.Label _fileTypeLabel;
		private System.Windows.Forms.Label _searchForLabel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Open filters the list with IsSupportedForOpening, and Save filters it with
		/// IsSupportedForSaving.
		/// </summary>
		private enum ImageBrowsingMode
		{
			Open, Save
		}

		/// <summary>
		/// These values are indices into the _icons ImageList, so their order must match the images
		/// stored there.
		/// </summary>
		private enum FolderViewIcons
		{
			Desktop = 0, 
			MyComputer = 1, 
			HardDrive = 2, 
			CDDrive = 3, 
			FloppyDrive = 4, 
			MyDocuments = 5, 
			MyPictures = 6, 
			Folder = 7
		}

		/// <summary>
		/// These values are the first three images of _thumbnails, which ClearThumbnails never
		/// removes.
		/// </summary>
		private enum FileThumbnails
		{
			NeedsCreating = 0, Creating = 1, FailedToCreate = 2
		}

		/// <summary>
		/// Next, Previous and Goto page through the results of the last Search made on _gds. Only
		/// Goto uses a page number.
		/// </summary>
		private enum SearchType
		{
			Search, Next, Previous, Goto
		}

		public ImageBrowserDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//INIT SUPPORTED FORMATS
			foreach(SupportedFormat format in _supportedFormats.Formats)
			{
				// Each supported format becomes one combo box entry, and the search reads the
				// first extension of the chosen entry.
				_fileType.Items.Add(format);
			}
			//IF WE HAVE ITEMS THEN SELECT JPEG
			if(_fileType.Items.Count > 0)
				_fileType.SelectedItem = _supportedFormats.GetSupportedFormat(".jpg");

			//ENSURE THAT GDS IS INSTALLED
			if(_gds.IsInstalled)
			{
				// The same five controls are enabled here and disabled in the else branch. The
				// designer starts them disabled, so search can only be started from the UI when an
				// installation was found.
				_gdsMessage.Text = "This search is powered by Google Desktop Search. You have Google Desktop Search installed.";
				_searchForLabel.Enabled = true;
				_query.Enabled = true;
				_fileTypeLabel.Enabled = true;
				_fileType.Enabled = true;
				_search.Enabled = true;
			}
			else
			{
				_gdsMessage.Text = "This search is powered by Google Desktop Search. To enable searching you need to download it free from:";
				_searchForLabel.Enabled = false;
				_query.Enabled = false;
				_fileTypeLabel.Enabled = false;
				_fileType.Enabled = false;
				_search.Enabled = false;
			}

			// Assigned after InitializeComponent, so a caller that sets InitialPath after
			// construction replaces this default before Load runs.
			_initialPath = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
		}

		/// <summary>
		/// Read only in Load, so a change made after the dialog is shown has no effect.
		/// </summary>
		public string InitialPath
		{
			get{return _initialPath;}
			set{_initialPath = value;}
		}

		/// <summary>
		/// Empty until a folder node has been selected.
		/// </summary>
		public string SelectedFolderPath
		{
			get{return _selectedFolderPath;}
		}

		public string[] SelectedImagePaths
		{
			get
			{
				System.Collections.ArrayList imagePaths = new System.Collections.ArrayList();
				ImageBrowserListItemTag tag;
				foreach (ListViewItem item in _imageList.SelectedItems)
				{
					// Every item added by PopulateFileList carries an ImageBrowserListItemTag, so
					// this cast holds for every list item.
					tag = (ImageBrowserListItemTag)item.Tag;
					imagePaths.Add(tag.FullPath);
				}
				// Paths are returned in the list's selection order. The array is empty when
				// nothing is selected.
				return (string[])imagePaths.ToArray(typeof(System.String));
			}
		}

		/// <summary>
		/// Passed straight through to the ListView, so it can be set before the dialog is shown.
		/// </summary>
		public bool MultiSelect
		{
			get{return _imageList.MultiSelect;}
			set{_imageList.MultiSelect = value;}
		}

		public bool ForceFileSelection
		{
			get{return _forceFileSelection;}
			set{_forceFileSelection = value;}
		}

		/// <summary>
		/// Passes page 1, which only the Goto case reads.
		/// </summary>
		private void Search(SearchType searchType)
		{
			Search(searchType, 1);
		}

		/// <param name="searchType">Indicates which action should be performed by this search</param>
		/// <param name="gotoPage">Indicates which page the search should return</param>
		private void Search(SearchType searchType, int gotoPage)
		{
			// Checked again here, so a call made while search is unavailable only shows a message
			// and changes nothing else.
			if(_gds.IsInstalled)
			{
				// The search runs synchronously on the UI thread, so the dialog does not respond
				// until _gds returns.
				Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				_statusBar.Text = "Searching...";
				SearchResults results = null;
				switch(searchType)
				{
					case ImageBrowserDialog.SearchType.Search:
						// The cast relies on the constructor having preselected an item in the
						// combo box.
						SupportedFormat format = (SupportedFormat)_fileType.SelectedItem;
						// A new search uses only the first extension of the chosen format.
						results = _gds.Search(_query.Text, format.Extensions[0]);
						break;
					case ImageBrowserDialog.SearchType.Next:
						results = _gds.NextPage();
						break;
					case ImageBrowserDialog.SearchType.Previous:
						results = _gds.PreviousPage();
						break;
					case ImageBrowserDialog.SearchType.Goto:
						results = _gds.GotoPage(gotoPage);
						break;
				}
				
				Cursor.Current = Cursors.Default;
				// A null result means the search did not run, which is different from a search
				// that ran and returned zero results.
				if(results != null)
				{
					// For example, 45 records give the caption "45 results", and the status bar
					// repeats that caption.
					_results.Text = results.TotalRecords.ToString() + " results";
					_statusBar.Text = "Search complete - " + _results.Text;
					
					if(results.TotalRecords > 0)
					{
						_results.Enabled = true;
						// Minimum is set before Maximum and Value so that Value always lies inside
						// the range. With no results the range collapses to 1..1.
						_gotoPage.Minimum = 1;
						_gotoPage.Maximum = (decimal)results.TotalPages;
						_gotoPage.Value = (decimal)results.CurrentPage;
						_ofPages.Text = "of " + results.TotalPages.ToString();
					}
					else
					{
						_results.Enabled = false;
						_gotoPage.Minimum = 1;
						_gotoPage.Maximum = 1;
						_gotoPage.Value = 1;
						_ofPages.Text = "of 1";
					}

					//ENABLE FORWARD SEARCH
					if(results.CurrentPage < results.TotalPages)
						_nextPage.Enabled = true;
					else
						_nextPage.Enabled = false;
					//ENABLE PREVIOUS SEARCH
					if(results.CurrentPage > 1)
						_previousPage.Enabled = true;
					else
						_previousPage.Enabled = false;

					//POPULATE LIST WITH IMAGES
					PopulateFileList(results.Records);

					// The list is refreshed before this message appears, so the emptied list is
					// already showing behind it.
					if(results.TotalRecords == 0)
					{
						MessageBox.Show("Your search returned no matches.", "Image Search", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				else 
				{
					// A null result leaves the file list, the page controls and the results
					// caption as they were.
					_statusBar.Text = "Search failed";
					MessageBox.Show("Unable to perform search. Ensure that the Google Desktop Search is running before searching.", "Image Search", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			else
			{
				MessageBox.Show("Unable to perform search. Ensure that the Google Desktop Search is installed before searching.", "Image Search", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Handles a tree selection by resolving the node to a folder, loading its children on
		/// first visit and refreshing the file list. A node whose Tag is neither a SpecialFolder
		/// nor a string changes nothing except the cursor.
		/// </summary>
		private void SelectFolder(TreeNode node)
		{
			Cursor.Current = Cursors.WaitCursor;
			// The type of the Tag tells the node kinds apart: a SpecialFolder value marks a
			// virtual node, and a string marks a drive or directory path. Children are loaded
			// lazily, only when the node has none yet.
			if(node.Tag.GetType().Equals(typeof(System.Environment.SpecialFolder)))
			{
				//STATIC TYPE
				switch((System.Environment.SpecialFolder)node.Tag)
				{
					// The Desktop root already got its subfolders from PopulateFolders, so only
					// its file list is refreshed here.
					case Environment.SpecialFolder.DesktopDirectory:
						_selectedFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
						PopulateFileList(_selectedFolderPath);
						break;
					case Environment.SpecialFolder.MyComputer:
						_selectedFolderPath = "";
						// My Computer has no files of its own. Its drives are listed once and the
						// file list is emptied.
						if(node.Nodes.Count == 0)
						{
							PopulateMyComputer(node, true);
						}
						ClearFileList();
						break;
				}
			}
			else if (node.Tag.GetType().Equals(typeof(System.String)))
			{
				//DRIVE OR DIRECTORY TYPE
				if( node.Nodes.Count == 0)
				{
					// The node has no children at this point, so passing true to clear them
					// removes nothing.
					PopulateSubFolders(node.Tag.ToString(), node, true);
				}

				// Set even when the directory cannot be read. In that case PopulateFileList shows
				// an empty list.
				_selectedFolderPath = node.Tag.ToString();
				PopulateFileList(_selectedFolderPath);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// _selectingFolder stays true while the tree is walked, so that the AfterSelect events
		/// raised on the way do not reload the file list. It is cleared when the exact folder
		/// is found, or when the walk ends without finding it. Paths are lowered so the comparisons
		/// ignore case.
		/// </summary>
		private bool SelectFolder(string folderPath)
		{
			_selectingFolder = true;


			// Both reference paths go through the same SafePath and ToLower as the target, so the
			// prefix tests compare values treated alike.
			string desktopFolderPath = FileUtils.SafePath(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)).ToLower();
			string myDocumentsFolderPath = FileUtils.SafePath(Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToLower();
			
			folderPath = FileUtils.SafePath(folderPath).ToLower();//LOWERED FOR CASE INSENSITIVE COMPARISON

			// Desktop and My Documents paths live under the root node. Any other path is reached
			// through My Computer, which is selected first so that its drive nodes get loaded.
			bool isFound;
			if(folderPath.StartsWith(desktopFolderPath) || folderPath.StartsWith(myDocumentsFolderPath))
			{
				isFound = SelectFolder(folderPath, null);
			}
			else
			{
				// Setting SelectedNode raises AfterSelect, which lists the drives on first use.
				// That handler also calls ClearFileList, which _selectingFolder does not gate.
				_folders.SelectedNode = _myComputerNode;
				isFound = SelectFolder(folderPath, _myComputerNode);
			}
			// Cleared again here for the case where no exact match was found, so that later tree
			// clicks refresh the file list normally.
			_selectingFolder = false;
			return isFound;
		}

		/// <summary>
		/// Creates a folder under the selected node, adds a matching node and starts label editing,
		/// so the user can name it at once through _folders_AfterLabelEdit. Nothing happens when no
		/// node is selected.
		/// </summary>
		private void CreateNewFolder()
		{
			TreeNode node = _folders.SelectedNode;
			if(node != null)
			{
				string newFolderPath = "";
				//IF IS NOT A SPECIAL FOLDER (MY COMPUTER) THEN ADD A NEW DIRECTORY
				if(node.Tag.GetType().Equals(typeof(System.Environment.SpecialFolder)))
				{
					//STATIC TYPE
					switch((System.Environment.SpecialFolder)node.Tag)
					{
						case Environment.SpecialFolder.DesktopDirectory:
							newFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
							break;
						case Environment.SpecialFolder.MyComputer:
							//CANNOT CREATE A FOLDER UNDER MY COMPUTER
							break;
					}
				}
				else if (node.Tag.GetType().Equals(typeof(System.String)))
				{
					//DRIVE OR DIRECTORY TYPE
					newFolderPath = node.Tag.ToString();
				}

				// An empty path means My Computer or an unknown Tag type, and no folder is created
				// for either.
				if(newFolderPath.Length > 0)
				{
					int folderIcon = (int)FolderViewIcons.Folder;
					string newFolderName = "New Folder";
					string newFolderFullPath = System.IO.Path.Combine(newFolderPath, newFolderName);
					if(System.IO.Directory.Exists(newFolderFullPath))
					{
						// The wildcard matches any sibling whose name is "New Folder (" followed
						// by any text and a closing bracket.
						string[] newFolderCountPath = System.IO.Directory.GetDirectories(newFolderPath, newFolderName + " (*)");
						// Counts the existing "New Folder (n)" siblings and adds 2, because the
						// plain "New Folder" already takes the first slot. For example, with "New
						// Folder" and "New Folder (2)" present, 1 + 2 = 3 gives "New Folder (3)".
						int newFolderCount = newFolderCountPath.Length + 2;//2=(SAME NAME)+(ZERO BASED - 1)
						newFolderName = "New Folder (" + newFolderCount.ToString() + ")";
						newFolderFullPath = System.IO.Path.Combine(newFolderPath, newFolderName);
					}
					// Directory.CreateDirectory does not fail when the folder already exists.
					System.IO.Directory.CreateDirectory(newFolderFullPath);
					TreeNode newFolderTreeNode = new TreeNode(newFolderName, folderIcon, folderIcon);
					newFolderTreeNode.Tag = newFolderFullPath;
					// The node is added directly instead of reloading the parent, so the new
					// folder appears even if the parent was never expanded.
					node.Nodes.Add(newFolderTreeNode);
					// BeginEdit only works because the designer sets LabelEdit on the tree to
					// true.
					newFolderTreeNode.BeginEdit();
				}
			}
		}

		/// <summary>
		/// Returns true only on an exact match. When the target starts with a node's path, that
		/// node is selected, which loads its subfolders, and the search continues inside it.
		/// Otherwise the nodes already loaded below it are searched.
		/// </summary>
		private bool SelectFolder(string folderPath, TreeNode parentNode)
		{
			TreeNodeCollection children = null;
			bool isFound = false;

			if(parentNode != null)
			{
				children = parentNode.Nodes;
			}
			else
			{
				// A null parent starts the search at the root level, which holds only the Desktop
				// node.
				children = _folders.Nodes;
			}
			
			string currentFolderPath;
			foreach(TreeNode node in children)
			{
				// Special-folder nodes carry an enum rather than a path, so their ToString is the
				// enum name and does not match a real path.
				currentFolderPath = FileUtils.SafePath(node.Tag.ToString()).ToLower();
				// Normalising on every pass is repeated work, because a path that is already
				// lowered stays the same.
				folderPath = FileUtils.SafePath(folderPath).ToLower();
				if(folderPath.Equals(currentFolderPath))
				{
					isFound = true;
					_selectingFolder = false;
					// _selectingFolder is already false when this raises AfterSelect, so that
					// handler fills the file list for the final folder.
					_folders.SelectedNode = node;
					node.Expand();
					break;
				}
				else if(folderPath.StartsWith(currentFolderPath))
				{
					// Selecting a node whose path is a prefix of the target runs
					// SelectFolder(TreeNode) through AfterSelect. That loads the node's
					// subfolders, so the recursive call has children to search.
					_folders.SelectedNode = node;
					node.Expand();
					isFound = SelectFolder(folderPath , node);
					break;
				}
				else
				{
					// Nodes that do not match are still searched, which is how the walk reaches My
					// Documents and My Computer under the Desktop root. Only children that are
					// already loaded are visited.
					isFound = SelectFolder(folderPath , node);
					if(isFound)
						break;
				}
			}
			return isFound;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					// The container owns both ImageLists, because the designer created them with
					// it.
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Opens the viewer only when exactly one item is selected, and does nothing when none or
		/// several are. Search results can name files that have since moved, which is why the file
		/// is checked first.
		/// </summary>
		private void ViewSelectedImage()
		{
			if(_imageList.SelectedItems.Count == 1)
			{
				ImageBrowserListItemTag tag = (ImageBrowserListItemTag)_imageList.SelectedItems[0].Tag;
				if(File.Exists(tag.FullPath))
				{
					ImageViewerDialog viewer = new ImageViewerDialog(tag.FullPath);
					viewer.ShowDialog();
				}
				else
				{
					MessageBox.Show("Unable to view image because the file does not exist or has been moved.", "Image Viewer", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole tree: the Desktop root gets My Documents first, then My Computer,
		/// then the Desktop's own subfolders.
		/// </summary>
		private void PopulateFolders()
		{
			Cursor.Current = Cursors.WaitCursor;
			_statusBar.Text = "Getting folders...";
			_folders.Nodes.Clear();
			// Only the Desktop's subfolders are loaded up front. My Computer's drives wait until
			// it is first selected.
			TreeNode root = new TreeNode("Desktop", (int)FolderViewIcons.Desktop, (int)FolderViewIcons.Desktop);
			root.Tag = Environment.SpecialFolder.DesktopDirectory;
			_folders.Nodes.Add(root);
			TreeNode myDocsNode = new TreeNode("My Documents", (int)FolderViewIcons.MyDocuments, (int)FolderViewIcons.MyDocuments);
			// My Documents carries a string path rather than a SpecialFolder, so it behaves like
			// any directory node when it is selected, renamed or searched.
			myDocsNode.Tag = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			root.Nodes.Add(myDocsNode);
			_myComputerNode = new TreeNode("My Computer", (int)FolderViewIcons.MyComputer, (int)FolderViewIcons.MyComputer);
			_myComputerNode.Tag = Environment.SpecialFolder.MyComputer;
			root.Nodes.Add(_myComputerNode);
			// Passing false keeps the two nodes just added, because true would clear them.
			PopulateSubFolders(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), root, false);//ADD THE SUBFOLDERS OF THE DESKTOP FOLDER
			root.Expand();
			_statusBar.Text = "Ready";
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Adds one node per immediate subdirectory, tagged with its full path. A folder that
		/// cannot be read gets no children instead of raising an error.
		/// </summary>
		private void PopulateSubFolders(string folderPath, TreeNode parentNode, bool clearExistingSubFolders)
		{
			Cursor.Current = Cursors.WaitCursor;
			_statusBar.Text = "Getting folders...";
			if(clearExistingSubFolders)
			{
				parentNode.Nodes.Clear();
			}
			
			// Compared exactly with the My Pictures path (case-sensitive) only to choose that
			// folder's icon.
			string folderPathLower = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
			
			string[] paths;
			try
			{
				paths = Directory.GetDirectories(folderPath);
			}
			catch(IOException)
			{
				paths = new string[0];
			}
			catch(UnauthorizedAccessException)
			{
				paths = new string[0];
			}
			string path;
			DirectoryInfo directoryInfo;
			TreeNode node;
			int imageIndex;
			foreach(string subPath in paths)
			{
				// The full path returned by GetDirectories becomes the Tag that SelectFolder later
				// compares with its target.
				path = subPath;
				directoryInfo = new DirectoryInfo(path);
				imageIndex = (int)FolderViewIcons.Folder;
				if(path.Equals(folderPathLower))
				{
					imageIndex = (int)FolderViewIcons.MyPictures;
				}
				node = new TreeNode(directoryInfo.Name, imageIndex, imageIndex);
				node.Tag = path;
				parentNode.Nodes.Add(node);
			}

			_folders.Refresh();
			// DoEvents repaints the tree while work is still running. It can also run other queued
			// UI events before this method returns.
			System.Windows.Forms.Application.DoEvents();
			_statusBar.Text = "Ready";
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Adds one node per volume that VolumeUtils returns, and a null list leaves My Computer
		/// empty. Volume types not named in the switch keep the hard-drive icon set before it.
		/// </summary>
		private void PopulateMyComputer(TreeNode parentNode, bool clearExistingSubFolders)
		{
			Cursor.Current = Cursors.WaitCursor;
			_statusBar.Text = "Getting 'My Computer' details...";
			Volume[] volumes = VolumeUtils.GetVolumeList();
			if(volumes != null)
			{
				int iconIndex;
				TreeNode node;
				foreach(Volume volume in volumes)
				{
					iconIndex = (int)FolderViewIcons.HardDrive;
					switch(volume.Type)
					{
						case VolumeType.FixedLocal:
							iconIndex = (int)FolderViewIcons.HardDrive; 
							break; 
						case VolumeType.Removable:
							iconIndex = (int)FolderViewIcons.FloppyDrive; 
							break; 
						case VolumeType.CD:
							iconIndex = (int)FolderViewIcons.CDDrive; 
							break; 
						case VolumeType.Network: 
							iconIndex = (int)FolderViewIcons.HardDrive; 
							break; 
						case VolumeType.RAMDisk: 
							iconIndex = (int)FolderViewIcons.HardDrive; 
							break;
					}
					// Shown as "Label (C:)", with a Tag of "C:\" so the node behaves like any
					// directory node.
					node = new TreeNode(volume.Label + " (" + volume.Letter + ":" + ")", iconIndex, iconIndex);
					// For example, a volume with letter C gets the Tag "C:\".
					node.Tag = volume.Letter + ":\\";
					parentNode.Nodes.Add(node);
				}
			}
			_statusBar.Text = "Ready";
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Lists only the files directly inside folderPath, without subfolders. A folder that
		/// cannot be read gives an empty list, which still clears the view.
		/// </summary>
		private void PopulateFileList(string folderPath)
		{
			_statusBar.Text = "Getting file list...";
			String[] filePaths;
			try
			{
				filePaths = System.IO.Directory.GetFiles(folderPath);
			}
			catch(IOException)
			{
				filePaths = new string[0];
			}
			catch(UnauthorizedAccessException)
			{
				filePaths = new string[0];
			}
			PopulateFileList(filePaths);
		}

		private void PopulateFileList(string[] filePaths)
		{
			// Skipped while SelectFolder is walking the tree, so only the final folder fills the
			// list.
			if(!_selectingFolder)
			{
				Cursor.Current = Cursors.WaitCursor;
				_statusBar.Text = "Refreshing file list...";
				// The running drawing thread is told to stop before the items it reads are
				// cleared.
				_drawThumbnails = false;
				ClearFileList();
				_imageList.SuspendLayout();

				bool isSupported = false;
				foreach (string filePath in filePaths)
				{
					isSupported = false;
					if(_mode == ImageBrowsingMode.Open)
					{
						// Files are filtered by extension only. Their contents are not opened
						// here.
						isSupported = _supportedFormats.IsSupportedForOpening(Path.GetExtension(filePath));
					}
					else
					{
						isSupported = _supportedFormats.IsSupportedForSaving(Path.GetExtension(filePath));
					}

					if(isSupported)
					{
						try
						{
							// Every new item starts at NeedsCreating, which is the marker the
							// drawing thread looks for.
							ListViewItem item = _imageList.Items.Add(Path.GetFileName(filePath), (int)FileThumbnails.NeedsCreating);
							item.Tag = new ImageBrowserListItemTag(filePath);
							// Search results can name files that no longer exist. Such files are
							// still listed, with blank size and date and a note in the folder
							// column.
							if(System.IO.File.Exists(filePath))
							{
								//ADD FILE DETAILS
								System.IO.FileInfo info = new System.IO.FileInfo(filePath);
								// The three subitems fill the Size, Last Modified and In Folder
								// columns, in that order.
								item.SubItems.Add(FileUtils.MakeFileSizeText(info.Length, 2));
								item.SubItems.Add(info.LastWriteTime.ToShortDateString() + " " + info.LastWriteTime.ToShortTimeString());
								item.SubItems.Add(info.DirectoryName);
							}
							else
							{
								item.SubItems.Add("");
								item.SubItems.Add("");
								item.SubItems.Add("File does not exist or has been moved from '" + filePath + "'.");	
							}
						}
						catch(Exception)
						{
							//INVALID FILE CANNOT BE ADDED
						}
					}
				}
				_imageList.ResumeLayout(true);
				_imageList.Refresh();
				System.Windows.Forms.Application.DoEvents();
				_statusBar.Text = "Ready";
				Cursor.Current = Cursors.Default;

				//ENSURE PREVIOUS THUMBNAIL THREAD IS STOPPED
				Thread restartDrawingThread = new Thread(new ThreadStart(RestartDrawingThread));
				restartDrawingThread.Name = "Restart thumbnail drawing thread";
				restartDrawingThread.IsBackground = true;
				restartDrawingThread.Start();
			}
		}

		private void RestartDrawingThread()
		{
			// Runs on its own thread so the UI thread never waits here. It keeps clearing the flag
			// until the previous drawing thread has seen it and stopped, because two threads must
			// never add to _thumbnails at once.
			while(_thumbnailDrawingThread != null && _thumbnailDrawingThread.ThreadState != System.Threading.ThreadState.Stopped)//ALIVE
			{
				_drawThumbnails = false;
			}

			//START A NEW THREAD TO READ THE IMAGES
			_thumbnailDrawingThread = new Thread(new ThreadStart(ThumbnailDrawingThread));
			_thumbnailDrawingThread.Name = "Thumbnail drawing thread";
			_thumbnailDrawingThread.IsBackground = true;

			// Old thumbnails are cleared before the flag is set again and the new thread starts.
			// This keeps the new thread from adding images while the old ones are being removed.
			try
			{
				// Invoke runs ClearThumbnails on the UI thread and blocks until it finishes. It
				// throws once the form's handle is gone, as after closing, and the restart is then
				// dropped.
				Invoke(new MethodInvoker(ClearThumbnails));
			}
			catch(Exception)
			{
				return;
			}
			_drawThumbnails = true;
			_thumbnailDrawingThread.Start();
		}

		/// <summary>
		/// Items are cleared before the thumbnails, so no item is left holding an ImageIndex past
		/// the images that remain.
		/// </summary>
		private void ClearFileList()
		{
			_imageList.Items.Clear();
			_imageList.Refresh();
			System.Windows.Forms.Application.DoEvents();
			ClearThumbnails();
		}

		/// <summary>
		/// Walks from the end so that each removal does not shift indices still to be removed. With
		/// 10 images it removes indices 9 down to 3 and keeps 0, 1 and 2.
		/// </summary>
		private void ClearThumbnails()
		{
			//CLEAR IMAGE LIST WITHOUT CLEARING WARNING, UNABLE TO LOAD ETC, IMAGES
			for(int i=_thumbnails.Images.Count - 1; i>(int)FileThumbnails.FailedToCreate; i--)
			{
				_thumbnails.Images.RemoveAt(i);
			}
		}

		/// <summary>
		/// Returns a new square bitmap the size of the thumbnail ImageList, or null on any failure,
		/// and reports the source size through the ref parameters. The caller keeps the returned
		/// bitmap.
		/// </summary>
		private Bitmap MakeThumbnail(string filePath, ref int originalWidth, ref int originalHeight)
		{
			Bitmap thumbnail = null;
			Bitmap originalImage = null;
			Image tempImage = null;
			Graphics g = null;
			ImageReader reader = new ImageReader();
			
			try
			{
				// Any failure from here on returns null, which the caller shows as FailedToCreate.
				// In that case the original size may be left at 0.
				originalImage = reader.Read(filePath, true);
			
				originalWidth = originalImage.Width;
				originalHeight = originalImage.Height;
				
				int width, height;
				int imageWidth, imageHeight;
				float percentage = 0;
				// Find the max width or height and ensure it fits inside the thumbnail
				width = _thumbnails.ImageSize.Width;
				imageWidth = 0;
				imageHeight = 0;
				// Thumbnails are square, so the height equals the ImageList width (96 by 96 as
				// configured).
				height = width;//Because reduce by % is even
				// Images that already fit inside the square keep their own size and are only
				// centred, never enlarged.
				if(originalWidth <= width && originalHeight <= width)
				{
					imageWidth = originalWidth;
					imageHeight = originalHeight;
				}
				else if(originalWidth > originalHeight)
				{
					// Wider than tall: the width becomes 96 and the height scales by the same
					// ratio. For example, 400x300 gives 24 percent and a height of 72.
					imageWidth = width;
					percentage = ((float)width / (float)originalWidth) * 100;
					imageHeight = (int)(originalHeight / 100f * percentage);
				}
				else if(originalWidth < originalHeight)
				{
					// Taller than wide: for example, 200x800 gives 12 percent, so the result is 96
					// high and 24 wide.
					imageHeight = height;
					percentage = ((float)height / (float)originalHeight) * 100;
					imageWidth = (int)(originalWidth / 100f * percentage);
				}
				else
				{
					// A square image larger than the thumbnail fills the whole square.
					imageWidth = width;
					imageHeight = height;
				}
				//FORCE MINIMUM WIDTH AND HEIGHT
				if(imageWidth <= 0)
					imageWidth = 1;
				// Very thin images can round to zero. For example, 2000x10 gives 4.8 percent and a
				// height of 0.48, which truncates to 0 and is raised to 1.
				if(imageHeight <= 0)
					imageHeight = 1;

				tempImage = originalImage.GetThumbnailImage
					(imageWidth, imageHeight, null, IntPtr.Zero);
				// The canvas has no alpha channel and is filled white, so the area around a
				// centred image is opaque.
				thumbnail = new Bitmap(width, height, PixelFormat.Format32bppRgb);
				g = Graphics.FromImage(thumbnail);
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, width, height);
				// Centres the image on the white square. For example, a 96x48 image gets startX 0
				// and startY 24.
				int startX = (int)(width / 2f - imageWidth / 2f);
				int startY = (int)(height / 2f - imageHeight / 2f);
			
				g.DrawImage(tempImage, startX, startY, imageWidth, imageHeight);
				// The outline is drawn to width-1 and height-1 so the 1-pixel border stays inside
				// the bitmap.
				g.DrawRectangle(new Pen(Color.Silver, 1), 0, 0, width-1, height-1);
				ExifProperties.CopyImageProperties(originalImage, thumbnail);
			}
			catch
			{
				thumbnail = null;
			}
			finally
			{
				//ENSURE THAT THE ORIGINAL IMAGE IS DISPOSED OF
				if(originalImage != null)
				{
					originalImage.Dispose();
					originalImage = null;
				}
				if(tempImage != null)
				{
					tempImage.Dispose();
					tempImage = null;
				}
				if(g != null)
				{
					g.Dispose();
					g = null;
				}

				// Forces a collection after each image, so the memory of the full-size decoded
				// images is reclaimed between files.
				GC.Collect();
				GC.WaitForPendingFinalizers();

				if(reader != null)
					reader.Dispose();
				reader = null;
			}
			return thumbnail;
		}

		/// <summary>
		/// These delegate types carry the Invoke calls that the worker makes into the UI thread.
		/// </summary>
		private delegate ListViewItem[] ListItemsCallback();
		private delegate bool ListItemCallback(ListViewItem item);
		private delegate void ThumbnailCallback(ListViewItem item, Bitmap thumbnail, int originalWidth, int originalHeight);

		/// <summary>
		/// Copies the items into an array so the worker walks a fixed snapshot. Later changes to
		/// the list do not change the array.
		/// </summary>
		private ListViewItem[] GetListItems()
		{
			ListViewItem[] items = new ListViewItem[_imageList.Items.Count];
			_imageList.Items.CopyTo(items, 0);
			return items;
		}

		/// <summary>
		/// Claims an item for drawing only if drawing is not cancelled, the item is still in this
		/// list and it is still at NeedsCreating. Because it runs on the UI thread, the check and
		/// the change happen without interruption.
		/// </summary>
		private bool MarkCreating(ListViewItem item)
		{
			if(!_drawThumbnails || item.ListView != _imageList || item.ImageIndex != (int)FileThumbnails.NeedsCreating)
				return false;
			item.ImageIndex = (int)FileThumbnails.Creating;
			return true;
		}

		/// <summary>
		/// Undoes a claim after cancellation or an error, but only for items still in the list. It
		/// always returns true to fit the ListItemCallback signature.
		/// </summary>
		private bool MarkNeedsCreating(ListViewItem item)
		{
			if(item.ListView == _imageList)
				item.ImageIndex = (int)FileThumbnails.NeedsCreating;
			return true;
		}

		/// <summary>
		/// Stores the result in the tag even for items no longer shown, then sets the icon. A
		/// cancelled pass resets it to NeedsCreating so a later pass retries, a null thumbnail
		/// shows FailedToCreate, and a bitmap is added to the ImageList.
		/// </summary>
		private void SetThumbnail(ListViewItem item, Bitmap thumbnail, int originalWidth, int originalHeight)
		{
			ImageBrowserListItemTag tag = (ImageBrowserListItemTag)item.Tag;
			tag.Thumbnail = thumbnail;
			tag.OriginalWidth = originalWidth;
			tag.OriginalHeight = originalHeight;
			if(item.ListView != _imageList)
				return;
			if(!_drawThumbnails)
				item.ImageIndex = (int)FileThumbnails.NeedsCreating;
			else if(tag.Thumbnail != null)
			{
				// Images.Add returns the index of the new image, which becomes the
				// item's ImageIndex. Generated thumbnails therefore always sit after
				// the three status images.
				item.ImageIndex = _thumbnails.Images.Add(tag.Thumbnail, Color.Transparent);
			}
			else
				item.ImageIndex = (int)FileThumbnails.FailedToCreate;
		}

		/// <summary>
		/// Walks the snapshot once. For each item it claims the item on the UI thread, builds the
		/// thumbnail on this thread and hands it back through Invoke. _drawThumbnails is checked
		/// around each slow step, so a cancelled pass ends quickly.
		/// </summary>
		private void ThumbnailDrawingThread()
		{
			// The list and the thumbnails belong to the UI thread, so they are only read and
			// changed through Invoke.
			ListViewItem[] items;
			try
			{
				// If the form closes before the snapshot is taken, Invoke throws and the thread
				// ends without drawing.
				items = (ListViewItem[])Invoke(new ListItemsCallback(GetListItems));
			}
			catch(Exception)
			{
				return;
			}
			for(int i=0; i<items.Length; i++)
			{
				if(!_drawThumbnails)
					return;//CANCEL
				ListViewItem item = null;
				try
				{
					item = null;
					ListViewItem currentItem = items[i];
					//THIS MAY TIMEOUT IF THE FILE LIST CHANGES
					item = currentItem;
					ImageBrowserListItemTag tag = (ImageBrowserListItemTag)currentItem.Tag;
                   
					if(!_drawThumbnails)
						return;//CANCEL
					// The item is marked as Creating before the slow work starts, so it is
					// never picked up twice in the same pass.
					if((bool)Invoke(new ListItemCallback(MarkCreating), new object[]{currentItem}))
					{
						int originalWidth = 0;
						int originalHeight = 0;
						if(!_drawThumbnails)
						{
							Invoke(new ListItemCallback(MarkNeedsCreating), new object[]{item});
							return;//CANCEL
						}
						// The slow decoding and scaling run here, off the UI thread.
						Bitmap thumbnail = MakeThumbnail(tag.FullPath, ref originalWidth, ref originalHeight);
						Invoke(new ThumbnailCallback(SetThumbnail), new object[]{currentItem, thumbnail, originalWidth, originalHeight});
					
					}
				}
				catch(Exception)
				{
					// item is null only if the failure came before it was assigned, and then there
					// is no claim to undo.
					if(item != null)
					{
						try
						{
							Invoke(new ListItemCallback(MarkNeedsCreating), new object[]{item});//SO WE CHANGE BACK TO NEEDS CREATING
						}
						catch(Exception)
						{
							return;//FORM IS CLOSED
						}
					}
				}
				if(!_drawThumbnails)
					return;//CANCEL
				// Pauses between items so thumbnail generation does not swamp the UI thread.
				Thread.Sleep(250);
			}
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImageBrowserDialog));
			this._folders = new System.Windows.Forms.TreeView();
			this._icons = new System.Windows.Forms.ImageList(this.components);
			this._thumbnails = new System.Windows.Forms.ImageList(this.components);
			this._infoPanel = new System.Windows.Forms.Panel();
			this._exifPropertyList = new GalsaDex.Framework.Controls.UserControls.ExifPropertyList();
			this._ok = new System.Windows.Forms.Button();
			this._statusBar = new System.Windows.Forms.StatusBar();
			this._mainMenu = new System.Windows.Forms.MainMenu();
			this._foldersMenu = new System.Windows.Forms.MenuItem();
			this._newFolderMenu = new System.Windows.Forms.MenuItem();
			this._imagesMenu = new System.Windows.Forms.MenuItem();
			this._viewSelectedImageMenu = new System.Windows.Forms.MenuItem();
			this._imagesMenuSeparator = new System.Windows.Forms.MenuItem();
			this._selectAllMenu = new System.Windows.Forms.MenuItem();
			this._deselectAllMenu = new System.Windows.Forms.MenuItem();
			this._invertSelectionMenu = new System.Windows.Forms.MenuItem();
			this._viewMenu = new System.Windows.Forms.MenuItem();
			this._thumbnailsMenu = new System.Windows.Forms.MenuItem();
			this._detailsMenu = new System.Windows.Forms.MenuItem();
			this._cancel = new System.Windows.Forms.Button();
			this._masterPanel = new System.Windows.Forms.Panel();
			this._contentPanel = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this._imageList = new System.Windows.Forms.ListView();
			this._imageListNameHeader = new System.Windows.Forms.ColumnHeader();
			this._imageListSizeHeader = new System.Windows.Forms.ColumnHeader();
			this._imageListModifiedHeader = new System.Windows.Forms.ColumnHeader();
			this._imageListFolderHeader = new System.Windows.Forms.ColumnHeader();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this._foldersAndInfoPanel = new System.Windows.Forms.Panel();
			this._folderAndSearchPanel = new System.Windows.Forms.Panel();
			this._tabs = new System.Windows.Forms.TabControl();
			this._browseTab = new System.Windows.Forms.TabPage();
			this._searchTab = new System.Windows.Forms.TabPage();
			this._searchControls = new System.Windows.Forms.Panel();
			this._results = new System.Windows.Forms.GroupBox();
			this._nextPage = new System.Windows.Forms.LinkLabel();
			this._gotoPage = new System.Windows.Forms.NumericUpDown();
			this._previousPage = new System.Windows.Forms.LinkLabel();
			this._page = new System.Windows.Forms.Label();
			this._go = new System.Windows.Forms.Button();
			this._ofPages = new System.Windows.Forms.Label();
			this._fileTypeLabel = new System.Windows.Forms.Label();
			this._fileType = new System.Windows.Forms.ComboBox();
			this._gdsLink = new System.Windows.Forms.LinkLabel();
			this._gdsMessage = new System.Windows.Forms.Label();
			this._search = new System.Windows.Forms.Button();
			this._query = new System.Windows.Forms.TextBox();
			this._searchForLabel = new System.Windows.Forms.Label();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this._infoPanel.SuspendLayout();
			this._masterPanel.SuspendLayout();
			this._contentPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this._foldersAndInfoPanel.SuspendLayout();
			this._folderAndSearchPanel.SuspendLayout();
			this._tabs.SuspendLayout();
			this._browseTab.SuspendLayout();
			this._searchTab.SuspendLayout();
			this._searchControls.SuspendLayout();
			this._results.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._gotoPage)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _folders
			// 
			this._folders.BackColor = System.Drawing.Color.WhiteSmoke;
			this._folders.Dock = System.Windows.Forms.DockStyle.Fill;
			this._folders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._folders.HideSelection = false;
			this._folders.ImageList = this._icons;
			this._folders.ItemHeight = 18;
			this._folders.LabelEdit = true;
			this._folders.Location = new System.Drawing.Point(0, 0);
			this._folders.Name = "_folders";
			this._folders.Size = new System.Drawing.Size(264, 277);
			this._folders.TabIndex = 0;
			this._folders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._folders_AfterSelect);
			this._folders.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this._folders_AfterLabelEdit);
			this._folders.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this._folders_BeforeLabelEdit);
			// 
			// _icons
			// 
			this._icons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this._icons.ImageSize = new System.Drawing.Size(16, 16);
			this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
			this._icons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _thumbnails
			// 
			this._thumbnails.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this._thumbnails.ImageSize = new System.Drawing.Size(96, 96);
			this._thumbnails.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_thumbnails.ImageStream")));
			this._thumbnails.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _infoPanel
			// 
			this._infoPanel.BackColor = System.Drawing.SystemColors.Info;
			this._infoPanel.Controls.Add(this._exifPropertyList);
			this._infoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._infoPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._infoPanel.Location = new System.Drawing.Point(0, 0);
			this._infoPanel.Name = "_infoPanel";
			this._infoPanel.Size = new System.Drawing.Size(272, 272);
			this._infoPanel.TabIndex = 3;
			// 
			// _exifPropertyList
			// 
			this._exifPropertyList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._exifPropertyList.Location = new System.Drawing.Point(0, 0);
			this._exifPropertyList.Name = "_exifPropertyList";
			this._exifPropertyList.Size = new System.Drawing.Size(272, 272);
			this._exifPropertyList.TabIndex = 0;
			// 
			// _ok
			// 
			this._ok.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point(800, 592);
			this._ok.Name = "_ok";
			this._ok.TabIndex = 1;
			this._ok.Text = "OK";
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// _statusBar
			// 
			this._statusBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._statusBar.Location = new System.Drawing.Point(0, 624);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Size = new System.Drawing.Size(968, 22);
			this._statusBar.TabIndex = 7;
			this._statusBar.Text = "Ready";
			// 
			// _mainMenu
			// 
			this._mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._foldersMenu,
            this._imagesMenu,
            this._viewMenu});
			// 
			// _foldersMenu
			// 
			this._foldersMenu.Index = 0;
			this._foldersMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._newFolderMenu});
			this._foldersMenu.Text = "Folders";
			// 
			// _newFolderMenu
			// 
			this._newFolderMenu.Index = 0;
			this._newFolderMenu.OwnerDraw = true;
			this._newFolderMenu.Text = "New Folder";
			this._newFolderMenu.Click += new System.EventHandler(this._newFolderMenu_Click);
			// 
			// _imagesMenu
			// 
			this._imagesMenu.Index = 1;
			this._imagesMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._viewSelectedImageMenu,
            this._imagesMenuSeparator,
            this._selectAllMenu,
            this._deselectAllMenu,
            this._invertSelectionMenu});
			this._imagesMenu.Text = "Images";
			// 
			// _viewSelectedImageMenu
			// 
			this._viewSelectedImageMenu.Index = 0;
			this._viewSelectedImageMenu.OwnerDraw = true;
			this._viewSelectedImageMenu.Text = "View Selected Image...";
			this._viewSelectedImageMenu.Click += new System.EventHandler(this._viewSelectedImageMenu_Click);
			// 
			// _imagesMenuSeparator
			// 
			this._imagesMenuSeparator.Index = 1;
			this._imagesMenuSeparator.OwnerDraw = true;
			this._imagesMenuSeparator.Text = "-";
			// 
			// _selectAllMenu
			// 
			this._selectAllMenu.Index = 2;
			this._selectAllMenu.OwnerDraw = true;
			this._selectAllMenu.Text = "Select All";
			this._selectAllMenu.Click += new System.EventHandler(this._selectAllMenu_Click);
			// 
			// _deselectAllMenu
			// 
			this._deselectAllMenu.Index = 3;
			this._deselectAllMenu.OwnerDraw = true;
			this._deselectAllMenu.Text = "Deselect All";
			this._deselectAllMenu.Click += new System.EventHandler(this._deselectAllMenu_Click);
			// 
			// _invertSelectionMenu
			// 
			this._invertSelectionMenu.Index = 4;
			this._invertSelectionMenu.OwnerDraw = true;
			this._invertSelectionMenu.Text = "Invert Selection";
			this._invertSelectionMenu.Click += new System.EventHandler(this._invertSelectionMenu_Click);
			// 
			// _viewMenu
			// 
			this._viewMenu.Index = 2;
			this._viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._thumbnailsMenu,
            this._detailsMenu});
			this._viewMenu.Text = "View";
			// 
			// _thumbnailsMenu
			// 
			this._thumbnailsMenu.Checked = true;
			this._thumbnailsMenu.Index = 0;
			this._thumbnailsMenu.OwnerDraw = true;
			this._thumbnailsMenu.RadioCheck = true;
			this._thumbnailsMenu.Text = "Thumbnails";
			this._thumbnailsMenu.Click += new System.EventHandler(this._thumbnailsMenu_Click);
			// 
			// _detailsMenu
			// 
			this._detailsMenu.Index = 1;
			this._detailsMenu.OwnerDraw = true;
			this._detailsMenu.RadioCheck = true;
			this._detailsMenu.Text = "Details";
			this._detailsMenu.Click += new System.EventHandler(this._detailsMenu_Click);
			// 
			// _cancel
			// 
			this._cancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(880, 592);
			this._cancel.Name = "_cancel";
			this._cancel.TabIndex = 2;
			this._cancel.Text = "Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _masterPanel
			// 
			this._masterPanel.Controls.Add(this._contentPanel);
			this._masterPanel.Controls.Add(this._cancel);
			this._masterPanel.Controls.Add(this._ok);
			this._masterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._masterPanel.DockPadding.Bottom = 40;
			this._masterPanel.Location = new System.Drawing.Point(0, 0);
			this._masterPanel.Name = "_masterPanel";
			this._masterPanel.Size = new System.Drawing.Size(968, 624);
			this._masterPanel.TabIndex = 0;
			// 
			// _contentPanel
			// 
			this._contentPanel.Controls.Add(this.panel3);
			this._contentPanel.Controls.Add(this.splitter2);
			this._contentPanel.Controls.Add(this._foldersAndInfoPanel);
			this._contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._contentPanel.Location = new System.Drawing.Point(0, 0);
			this._contentPanel.Name = "_contentPanel";
			this._contentPanel.Size = new System.Drawing.Size(968, 584);
			this._contentPanel.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this._imageList);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(277, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(691, 584);
			this.panel3.TabIndex = 8;
			// 
			// _imageList
			// 
			this._imageList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._imageListNameHeader,
            this._imageListSizeHeader,
            this._imageListModifiedHeader,
            this._imageListFolderHeader});
			this._imageList.Dock = System.Windows.Forms.DockStyle.Fill;
			this._imageList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._imageList.FullRowSelect = true;
			this._imageList.GridLines = true;
			this._imageList.HideSelection = false;
			this._imageList.LargeImageList = this._thumbnails;
			this._imageList.Location = new System.Drawing.Point(0, 0);
			this._imageList.Name = "_imageList";
			this._imageList.Size = new System.Drawing.Size(691, 584);
			this._imageList.SmallImageList = this._thumbnails;
			this._imageList.TabIndex = 0;
			this._imageList.Resize += new System.EventHandler(this._imageList_Resize);
			this._imageList.DoubleClick += new System.EventHandler(this._imageList_DoubleClick);
			this._imageList.SelectedIndexChanged += new System.EventHandler(this._imageList_SelectedIndexChanged);
			// 
			// _imageListNameHeader
			// 
			this._imageListNameHeader.Text = "Name";
			this._imageListNameHeader.Width = 200;
			// 
			// _imageListSizeHeader
			// 
			this._imageListSizeHeader.Text = "Size";
			this._imageListSizeHeader.Width = 100;
			// 
			// _imageListModifiedHeader
			// 
			this._imageListModifiedHeader.Text = "Last Modified";
			this._imageListModifiedHeader.Width = 100;
			// 
			// _imageListFolderHeader
			// 
			this._imageListFolderHeader.Text = "In Folder";
			this._imageListFolderHeader.Width = 250;
			// 
			// splitter2
			// 
			this.splitter2.Location = new System.Drawing.Point(272, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(5, 584);
			this.splitter2.TabIndex = 0;
			this.splitter2.TabStop = false;
			// 
			// _foldersAndInfoPanel
			// 
			this._foldersAndInfoPanel.Controls.Add(this._folderAndSearchPanel);
			this._foldersAndInfoPanel.Controls.Add(this.splitter1);
			this._foldersAndInfoPanel.Controls.Add(this.panel1);
			this._foldersAndInfoPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._foldersAndInfoPanel.Location = new System.Drawing.Point(0, 0);
			this._foldersAndInfoPanel.Name = "_foldersAndInfoPanel";
			this._foldersAndInfoPanel.Size = new System.Drawing.Size(272, 584);
			this._foldersAndInfoPanel.TabIndex = 0;
			// 
			// _folderAndSearchPanel
			// 
			this._folderAndSearchPanel.Controls.Add(this._tabs);
			this._folderAndSearchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._folderAndSearchPanel.DockPadding.Top = 3;
			this._folderAndSearchPanel.Location = new System.Drawing.Point(0, 0);
			this._folderAndSearchPanel.Name = "_folderAndSearchPanel";
			this._folderAndSearchPanel.Size = new System.Drawing.Size(272, 307);
			this._folderAndSearchPanel.TabIndex = 0;
			// 
			// _tabs
			// 
			this._tabs.Controls.Add(this._browseTab);
			this._tabs.Controls.Add(this._searchTab);
			this._tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tabs.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._tabs.ImageList = this._icons;
			this._tabs.Location = new System.Drawing.Point(0, 3);
			this._tabs.Name = "_tabs";
			this._tabs.Padding = new System.Drawing.Point(6, 4);
			this._tabs.SelectedIndex = 0;
			this._tabs.Size = new System.Drawing.Size(272, 304);
			this._tabs.TabIndex = 1;
			this._tabs.SelectedIndexChanged += new System.EventHandler(this._tabs_SelectedIndexChanged);
			// 
			// _browseTab
			// 
			this._browseTab.Controls.Add(this._folders);
			this._browseTab.ImageIndex = 7;
			this._browseTab.Location = new System.Drawing.Point(4, 23);
			this._browseTab.Name = "_browseTab";
			this._browseTab.Size = new System.Drawing.Size(264, 277);
			this._browseTab.TabIndex = 0;
			this._browseTab.Text = "Browse";
			// 
			// _searchTab
			// 
			this._searchTab.Controls.Add(this._searchControls);
			this._searchTab.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._searchTab.ImageIndex = 8;
			this._searchTab.Location = new System.Drawing.Point(4, 23);
			this._searchTab.Name = "_searchTab";
			this._searchTab.Size = new System.Drawing.Size(264, 277);
			this._searchTab.TabIndex = 1;
			this._searchTab.Text = "Search";
			// 
			// _searchControls
			// 
			this._searchControls.BackColor = System.Drawing.Color.WhiteSmoke;
			this._searchControls.Controls.Add(this._results);
			this._searchControls.Controls.Add(this._fileTypeLabel);
			this._searchControls.Controls.Add(this._fileType);
			this._searchControls.Controls.Add(this._gdsLink);
			this._searchControls.Controls.Add(this._gdsMessage);
			this._searchControls.Controls.Add(this._search);
			this._searchControls.Controls.Add(this._query);
			this._searchControls.Controls.Add(this._searchForLabel);
			this._searchControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this._searchControls.Location = new System.Drawing.Point(0, 0);
			this._searchControls.Name = "_searchControls";
			this._searchControls.Size = new System.Drawing.Size(264, 277);
			this._searchControls.TabIndex = 9;
			// 
			// _results
			// 
			this._results.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._results.Controls.Add(this._nextPage);
			this._results.Controls.Add(this._gotoPage);
			this._results.Controls.Add(this._previousPage);
			this._results.Controls.Add(this._page);
			this._results.Controls.Add(this._go);
			this._results.Controls.Add(this._ofPages);
			this._results.Enabled = false;
			this._results.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._results.Location = new System.Drawing.Point(16, 96);
			this._results.Name = "_results";
			this._results.Size = new System.Drawing.Size(232, 80);
			this._results.TabIndex = 20;
			this._results.TabStop = false;
			this._results.Text = "0 Results";
			// 
			// _nextPage
			// 
			this._nextPage.Location = new System.Drawing.Point(152, 16);
			this._nextPage.Name = "_nextPage";
			this._nextPage.Size = new System.Drawing.Size(72, 23);
			this._nextPage.TabIndex = 7;
			this._nextPage.TabStop = true;
			this._nextPage.Text = "Next Page >";
			this._nextPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._nextPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._nextPage_LinkClicked);
			// 
			// _gotoPage
			// 
			this._gotoPage.Location = new System.Drawing.Point(40, 48);
			this._gotoPage.Maximum = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this._gotoPage.Minimum = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this._gotoPage.Name = "_gotoPage";
			this._gotoPage.Size = new System.Drawing.Size(48, 21);
			this._gotoPage.TabIndex = 16;
			this._gotoPage.Value = new System.Decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			// 
			// _previousPage
			// 
			this._previousPage.Location = new System.Drawing.Point(8, 16);
			this._previousPage.Name = "_previousPage";
			this._previousPage.Size = new System.Drawing.Size(88, 23);
			this._previousPage.TabIndex = 8;
			this._previousPage.TabStop = true;
			this._previousPage.Text = "< Previous Page";
			this._previousPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._previousPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._previousPage_LinkClicked);
			// 
			// _page
			// 
			this._page.Location = new System.Drawing.Point(8, 50);
			this._page.Name = "_page";
			this._page.Size = new System.Drawing.Size(32, 16);
			this._page.TabIndex = 14;
			this._page.Text = "Page";
			this._page.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _go
			// 
			this._go.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._go.Location = new System.Drawing.Point(136, 48);
			this._go.Name = "_go";
			this._go.Size = new System.Drawing.Size(80, 21);
			this._go.TabIndex = 15;
			this._go.Text = "Go to page";
			this._go.Click += new System.EventHandler(this._go_Click);
			// 
			// _ofPages
			// 
			this._ofPages.Location = new System.Drawing.Point(90, 50);
			this._ofPages.Name = "_ofPages";
			this._ofPages.Size = new System.Drawing.Size(40, 16);
			this._ofPages.TabIndex = 17;
			this._ofPages.Text = "of 1";
			this._ofPages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _fileTypeLabel
			// 
			this._fileTypeLabel.Enabled = false;
			this._fileTypeLabel.Location = new System.Drawing.Point(16, 40);
			this._fileTypeLabel.Name = "_fileTypeLabel";
			this._fileTypeLabel.Size = new System.Drawing.Size(64, 21);
			this._fileTypeLabel.TabIndex = 19;
			this._fileTypeLabel.Text = "File Type:";
			this._fileTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _fileType
			// 
			this._fileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._fileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._fileType.Enabled = false;
			this._fileType.Location = new System.Drawing.Point(80, 40);
			this._fileType.Name = "_fileType";
			this._fileType.Size = new System.Drawing.Size(168, 21);
			this._fileType.TabIndex = 18;
			// 
			// _gdsLink
			// 
			this._gdsLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._gdsLink.Location = new System.Drawing.Point(16, 248);
			this._gdsLink.Name = "_gdsLink";
			this._gdsLink.Size = new System.Drawing.Size(160, 16);
			this._gdsLink.TabIndex = 11;
			this._gdsLink.TabStop = true;
			this._gdsLink.Text = "http://desktop.google.com";
			this._gdsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._gdsLink_LinkClicked);
			// 
			// _gdsMessage
			// 
			this._gdsMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._gdsMessage.Location = new System.Drawing.Point(16, 208);
			this._gdsMessage.Name = "_gdsMessage";
			this._gdsMessage.Size = new System.Drawing.Size(240, 40);
			this._gdsMessage.TabIndex = 10;
			this._gdsMessage.Text = "This search is powered by Google Desktop Search. You can download it free from:";
			// 
			// _search
			// 
			this._search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._search.Enabled = false;
			this._search.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._search.Location = new System.Drawing.Point(192, 64);
			this._search.Name = "_search";
			this._search.Size = new System.Drawing.Size(56, 21);
			this._search.TabIndex = 3;
			this._search.Text = "Search";
			this._search.Click += new System.EventHandler(this._search_Click);
			// 
			// _query
			// 
			this._query.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._query.Enabled = false;
			this._query.Location = new System.Drawing.Point(80, 16);
			this._query.Name = "_query";
			this._query.Size = new System.Drawing.Size(168, 21);
			this._query.TabIndex = 4;
			this._query.Text = "";
			this._query.KeyDown += new System.Windows.Forms.KeyEventHandler(this._query_KeyDown);
			// 
			// _searchForLabel
			// 
			this._searchForLabel.Enabled = false;
			this._searchForLabel.Location = new System.Drawing.Point(16, 16);
			this._searchForLabel.Name = "_searchForLabel";
			this._searchForLabel.Size = new System.Drawing.Size(64, 21);
			this._searchForLabel.TabIndex = 5;
			this._searchForLabel.Text = "Search for:";
			this._searchForLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 307);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(272, 5);
			this.splitter1.TabIndex = 0;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this._infoPanel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 312);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 272);
			this.panel1.TabIndex = 0;
			// 
			// ImageBrowserDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(968, 646);
			this.Controls.Add(this._masterPanel);
			this.Controls.Add(this._statusBar);
			this.Menu = this._mainMenu;
			this.Name = "ImageBrowserDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Image Browser";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ImageBrowserDialog_Closing);
			this.Load += new System.EventHandler(this.ImageBrowserDialog_Load);
			this._infoPanel.ResumeLayout(false);
			this._masterPanel.ResumeLayout(false);
			this._contentPanel.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this._foldersAndInfoPanel.ResumeLayout(false);
			this._folderAndSearchPanel.ResumeLayout(false);
			this._tabs.ResumeLayout(false);
			this._browseTab.ResumeLayout(false);
			this._searchTab.ResumeLayout(false);
			this._searchControls.ResumeLayout(false);
			this._results.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._gotoPage)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Builds the tree, then walks to InitialPath. If no exact match is found, the last node
		/// selected on the way stays selected, but its files are not listed.
		/// </summary>
		private void ImageBrowserDialog_Load(object sender, System.EventArgs e)
		{
			PopulateFolders();
			if(_folders.Nodes.Count > 0)
			{
				if(_initialPath.Length > 0)
				{
					SelectFolder(_initialPath);
				}
				else
				{
					// Selecting the root raises AfterSelect, which lists the Desktop's files.
					_folders.SelectedNode = _folders.Nodes[0];
				}
			}
			_folders.Focus();
		}

		private void ImageBrowserDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The drawing thread is stopped first, because it adds to the thumbnail ImageList that
			// is disposed next.
			_drawThumbnails = false;//THUMBNAIL CACHE IS USED BY ANOTHER THREAD AND SO WE WANT TO CANCEL REDRAWS
			_thumbnails.Dispose();
		}

		private void _folders_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			SelectFolder(e.Node);
		}

		private void _imageList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This runs once for each change in the selection, so the text always shows the latest
			// count.
			_statusBar.Text = _imageList.SelectedItems.Count.ToString() + " images selected";
			if(_imageList.SelectedItems.Count == 1)
			{
				ImageBrowserListItemTag	tag = (ImageBrowserListItemTag)_imageList.SelectedItems[0].Tag;
				Size originalSize = Size.Empty;
				if(tag.Thumbnail != null)
				{
					originalSize = new Size(tag.OriginalWidth, tag.OriginalHeight);
				}
			}
		}

		private void _ok_Click(object sender, System.EventArgs e)
		{
			// With ForceFileSelection set, OK closes the dialog only when at least one image is
			// selected.
			if(_forceFileSelection)
			{
				if(_imageList.SelectedItems.Count > 0)
				{
					DialogResult = System.Windows.Forms.DialogResult.OK;
					Close();
				}
				else
				{
					MessageBox.Show("You must select an image before you can continue.", "Image Browser", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// The list selection is left in place, so SelectedImagePaths still reflects it after
		/// closing.
		/// </summary>
		private void _cancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// For example, a list 691 pixels wide gives 691 - 100 - 100 - 250 - 25 = 216 pixels for
		/// the Name column.
		/// </summary>
		private void _imageList_Resize(object sender, System.EventArgs e)
		{
			// The Name column takes whatever width is left after the other three columns, less a
			// 25 pixel margin. The width is left unchanged when nothing is left over.
			int newWidth = _imageList.Width - _imageList.Columns[1].Width - _imageList.Columns[2].Width - _imageList.Columns[3].Width - 25;
			if(newWidth > 0)
			{
				_imageList.Columns[0].Width = newWidth;
			}
		}

		private void _thumbnailsMenu_Click(object sender, System.EventArgs e)
		{
			// Both views draw from _thumbnails, which the designer assigns as both the large and
			// the small image list.
			_imageList.View = System.Windows.Forms.View.LargeIcon;
			_thumbnailsMenu.Checked = true;
			_detailsMenu.Checked = false;
		}

		private void _detailsMenu_Click(object sender, System.EventArgs e)
		{
			_imageList.View = System.Windows.Forms.View.Details;
			_thumbnailsMenu.Checked = false;
			_detailsMenu.Checked = true;
		}

		private void _selectAllMenu_Click(object sender, System.EventArgs e)
		{
			// Setting Selected on each item raises SelectedIndexChanged for each one, so the
			// status text ends with the final count.
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			foreach (ListViewItem item in _imageList.Items)
			{
				item.Selected = true;
			}
			_imageList.Focus();
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void _deselectAllMenu_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			foreach (ListViewItem item in _imageList.Items)
			{
				item.Selected = false;
			}
			_imageList.Focus();
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void _invertSelectionMenu_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			foreach (ListViewItem item in _imageList.Items)
			{
				item.Selected = !(item.Selected);
			}
			_imageList.Focus();
			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		private void _imageList_DoubleClick(object sender, System.EventArgs e)
		{
			ViewSelectedImage();
		}

		private void _viewSelectedImageMenu_Click(object sender, System.EventArgs e)
		{
			ViewSelectedImage();
		}

		private void _newFolderMenu_Click(object sender, System.EventArgs e)
		{
			CreateNewFolder();
		}

		private void _folders_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Drive and directory nodes carry a string Tag and may be edited.
			// _folders_AfterLabelEdit decides whether the new name is applied.
			TreeNode node = e.Node;
			//STATIC TYPE
			if(node.Tag.GetType().Equals(typeof(System.Environment.SpecialFolder)))
			{
				// Special folders such as Desktop and My Computer cannot be renamed.
				e.CancelEdit = true;
			}
			else if (node.Tag.GetType().Equals(typeof(System.String)))
			{
				//DRIVE OR DIRECTORY TYPE
			}
		}

		private void _folders_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			TreeNode node = e.Node;
			// e.Label is null when editing ends without a change to the text.
			if(node != null && !e.CancelEdit && e.Label != null && e.Label.Length > 0)
			{
				//Change Name of folder
				string originalFolderPath = node.Tag.ToString();
				DirectoryInfo info = new DirectoryInfo(originalFolderPath);
				if(info.Parent == null)
				{
					// A drive root has no parent folder to be renamed within.
					e.CancelEdit = true;
					return;
				}
				// A rename is done as a move within the same parent. The Tag then holds the new
				// path, which later selections use.
				string newFolderPath = Path.Combine(info.Parent.FullName, e.Label);
				//Move the folder basically to rename it
				FileUtils.MoveFolder(originalFolderPath, newFolderPath);
				//Change the tag information to the new folder path
				node.Tag = newFolderPath;
				//Reload the subfolders so that they carry the new path
				PopulateSubFolders(newFolderPath, node, true);
			}
			else
			{
				// An empty or cancelled label leaves the node text unchanged.
				e.CancelEdit = true;
			}
		}

		private void _search_Click(object sender, System.EventArgs e)
		{
			Search(SearchType.Search);
		}

		private void _nextPage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Search(SearchType.Next);
		}

		private void _previousPage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Search(SearchType.Previous);
		}

		private void _gdsLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			HTTPUtils.GoToUrl("http://desktop.google.com");
		}

		private void _go_Click(object sender, System.EventArgs e)
		{
			// The value lies within the range the last search set, from 1 to TotalPages.
			Search(SearchType.Goto, (int)_gotoPage.Value);
		}

		private void _tabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(_tabs.SelectedTab == _searchTab)
			{
				// Switching to the search tab reruns the last query, or empties the list when
				// there is no query or search is unavailable.
				if(_gds.IsInstalled && _query.Text.Length > 0)
					Search(SearchType.Search);
				else
					ClearFileList();
			}
			else
			{
				// Switching back to the browse tab reloads the files of the selected folder.
				SelectFolder(_folders.SelectedNode);
			}
		}

		private void _query_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only the Return key starts a search, and the key press is not marked handled.
			if(e.KeyCode == Keys.Return)
				Search(SearchType.Search);
		}
	}
}
