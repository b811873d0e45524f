/*
 * A wizard page where the user builds a list of image files and folders to process, by file
 * dialog, folder dialog or drag and drop, and removes entries with a button or key. Each accepted
 * path is stored in _paths and also as the Tag of one list view item, so removal can find the
 * matching entry from the selection. After each batch of changes, RefreshImageList redraws the
 * view and recounts the labels. GetCachedListOfAllFiles expands folder entries into the supported
 * files on disk at the time it is called. Next only raises the next-page event once at least one
 * entry exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalsaDex.Framework.Imaging.IO;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using GalsaDex.Framework.Common.Network.HTTP;
using GalsaDex.Framework.Controls.CustomOpenFileDialog;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.Controls;
using GalsaDex.Framework.Controls.CustomOpenFileDialog.OS;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;
using GalsaDex.Framework.Imaging.ImageProcessing;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
    public class SelectImagesPage : AccordionPage
    {
        /// <summary>
        /// Entries in the order they were added; AddPathToImageList adds each one together with a
        /// view item whose Tag points back at it.
        /// </summary>
        List<IProcessingPath> _paths = new List<IProcessingPath>();
        private Button _addImages;
        private Button _next;
        private Panel _controls;
        private Button _remove;
        private Button _addFolder;
        private CheckBox _recursive;
        private Label _imageCount;
        private Label _folderCount;
        private ImageListView _imageListView;
        private Label _selectedCount;
        private PictureBox _processSubFoldersHelp;
        private Button _back;
        private Panel _customHelp;
        private PictureBox pictureBox1;
        private LinkLabel _help;
        /// <summary>
        /// Decides which extensions are accepted when adding paths and expanding folders, and
        /// supplies the open dialog's filter.
        /// </summary>
        SupportedFormats _supportedFormats = new SupportedFormats();


        public SelectImagesPage()
        {
            InitializeComponent();
        }
        public SelectImagesPage(string title)
        {
            InitializeComponent();
            this.Title = title;
        }


        /// <summary>
        /// Returns the live list itself, so adding to it does not add view items or update the
        /// count labels.
        /// </summary>
        public List<IProcessingPath> Paths
        {
            get
            {
                return _paths;
            }
        }

        /// <summary>
        /// File entries are copied as they are, and each folder entry is replaced by the supported
        /// files found under it now. For example, one file plus a folder holding two supported
        /// images gives three entries. Folder depth follows the checkbox at call time, not each
        /// entry's Recursive property, and errors from Directory calls are not caught here.
        /// </summary>
        public List<IProcessingPath> GetCachedListOfAllFiles()
        {
            List<IProcessingPath> cache = new List<IProcessingPath>();
            foreach (IProcessingPath fp in _paths)
            {
                if (fp.IsFile == true)
                {
                    cache.Add(fp);
                }
                else
                {
                    CacheFilesForProcessingForFolder(cache, fp.Path, _recursive.Checked, fp);
                }
            }
            return cache;
        }

        /// <summary>
        /// Depth-first: a folder's own files come before those of its sub-folders. parentPath is
        /// passed down unchanged, so files at any depth point at the top-level folder entry the
        /// user added.
        /// </summary>
        private void CacheFilesForProcessingForFolder(List<IProcessingPath> cache, string folderPath, bool recursive, IProcessingPath parentPath)
        {
            string[] files = Directory.GetFiles(folderPath);
            foreach (string fileName in files)
            {
                // Path.GetExtension returns the extension with its leading dot, or an empty string
                // when there is none.
                if (_supportedFormats.IsSupportedForOpening(Path.GetExtension(fileName)) == true)
                {
                    IProcessingPath p = new ProcessingPath(fileName);
                    p.ParentProcessingPath = parentPath;
                    cache.Add(p);
                }
            }
            if (recursive == true)
            {
                string[] directories = Directory.GetDirectories(folderPath);
                foreach (string directoryPath in directories)
                {
                    CacheFilesForProcessingForFolder(cache, directoryPath, recursive, parentPath);
                }
            }

        }

        public bool EnableImageRendering
        {
            get
            {
                return _imageListView.EnableImageRendering;
            }
            set
            {
                _imageListView.EnableImageRendering = value;
            }
        }
        public bool ShowProcessSubFoldersHelpIcon
        {
            get
            {
                return _processSubFoldersHelp.Visible;
            }
            set
            {
                _processSubFoldersHelp.Visible = value;
            }
        }
        /// <summary>
        /// The URL is kept in the link's Tag and read back in _help_LinkClicked. The designer
        /// leaves the panel hidden until this is called.
        /// </summary>
        public void ShowCustomHelpLink(string text, string url)
        {
            _customHelp.Visible = true;
            _help.Text = text;
            _help.Tag = url;
        }

        /// <summary>
        /// Called after every add or remove batch so the view and the count labels match _paths.
        /// </summary>
        public void RefreshImageList()
        {
            _imageListView.RefreshList();
            UpdateControlsState();
        }
        /// <summary>
        /// Recounts from _paths rather than from the view. For example, two files and one folder
        /// give "2 Image(s)" and "1 Folder(s)", and an entry that is neither file nor folder counts
        /// in neither label.
        /// </summary>
        private void UpdateControlsState()
        {
            int imageCount = 0;
            int folderCount = 0;
            foreach (IProcessingPath fp in _paths)
            {
                if (fp.IsFile == true)
                {
                    imageCount += 1;
                }
                else if (fp.IsFolder == true)
                {
                    folderCount += 1;
                }
            }
            _remove.Enabled = (_imageListView.SelectedItems.Length > 0);
            _imageCount.Text = string.Format("{0} Image(s)", imageCount);
            _folderCount.Text = string.Format("{0} Folder(s)", folderCount);
            _selectedCount.Text = string.Format("{0} Selected", _imageListView.SelectedItems.Length);
        }
        private void RemoveSelectedImages()
        {
            foreach (ImageListViewItem item in _imageListView.SelectedItems)
            {
                // Removes the entry by the reference stored in the item's Tag, which keeps _paths
                // and the view in step.
                _paths.Remove((IProcessingPath)item.Tag);
                _imageListView.RemoveItem(item);
            }
            RefreshImageList();
        }

        private void SelectAllImages()
        {
            _imageListView.SelectAllItems();
        }

        #region Designer

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectImagesPage));
            this._addImages = new Button();
            this._next = new Button();
            this._controls = new Panel();
            this._customHelp = new Panel();
            this.pictureBox1 = new PictureBox();
            this._help = new LinkLabel();
            this._back = new Button();
            this._processSubFoldersHelp = new PictureBox();
            this._selectedCount = new Label();
            this._imageListView = new ImageListView();
            this._folderCount = new Label();
            this._imageCount = new Label();
            this._recursive = new CheckBox();
            this._addFolder = new Button();
            this._remove = new Button();
            this._controls.SuspendLayout();
            this._customHelp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._processSubFoldersHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // _icons
            // 
            this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
            this._icons.Images.SetKeyName(0, "");
            this._icons.Images.SetKeyName(1, "");
            this._icons.Images.SetKeyName(2, "information.gif");
            this._icons.Images.SetKeyName(3, "picture_add.gif");
            this._icons.Images.SetKeyName(4, "add.gif");
            this._icons.Images.SetKeyName(5, "arrow.gif");
            this._icons.Images.SetKeyName(6, "cog.gif");
            this._icons.Images.SetKeyName(7, "cross.gif");
            this._icons.Images.SetKeyName(8, "help.gif");
            this._icons.Images.SetKeyName(9, "mouse.gif");
            this._icons.Images.SetKeyName(10, "house.gif");
            this._icons.Images.SetKeyName(11, "Folder.gif");
            this._icons.Images.SetKeyName(12, "Folder_add2.gif");
            this._icons.Images.SetKeyName(13, "flag_finish.gif");
            this._icons.Images.SetKeyName(14, "save.gif");
            this._icons.Images.SetKeyName(15, "arrow_back.gif");
            // 
            // _addImages
            // 
            this._addImages.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._addImages.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._addImages.ImageIndex = 3;
            this._addImages.ImageList = this._icons;
            this._addImages.Location = new System.Drawing.Point(536, 8);
            this._addImages.Name = "_addImages";
            this._addImages.Padding = new Padding(10, 0, 0, 0);
            this._addImages.Size = new System.Drawing.Size(115, 28);
            this._addImages.TabIndex = 2;
            this._addImages.Text = "Add Images";
            this._addImages.Click += new System.EventHandler(this._addImages_Click);
            // 
            // _next
            // 
            this._next.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            this._next.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._next.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._next.ImageIndex = 5;
            this._next.ImageList = this._icons;
            this._next.Location = new System.Drawing.Point(564, 227);
            this._next.Name = "_next";
            this._next.Padding = new Padding(0, 0, 10, 0);
            this._next.Size = new System.Drawing.Size(87, 28);
            this._next.TabIndex = 3;
            this._next.Text = "Next";
            this._next.Click += new System.EventHandler(this._next_Click);
            // 
            // _controls
            // 
            this._controls.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
            this._controls.Controls.Add(this._customHelp);
            this._controls.Controls.Add(this._back);
            this._controls.Controls.Add(this._processSubFoldersHelp);
            this._controls.Controls.Add(this._selectedCount);
            this._controls.Controls.Add(this._imageListView);
            this._controls.Controls.Add(this._folderCount);
            this._controls.Controls.Add(this._imageCount);
            this._controls.Controls.Add(this._recursive);
            this._controls.Controls.Add(this._addFolder);
            this._controls.Controls.Add(this._remove);
            this._controls.Controls.Add(this._addImages);
            this._controls.Controls.Add(this._next);
            this._controls.Location = new System.Drawing.Point(0, 24);
            this._controls.Name = "_controls";
            this._controls.Size = new System.Drawing.Size(659, 262);
            this._controls.TabIndex = 4;
            // 
            // _customHelp
            // 
            this._customHelp.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._customHelp.Controls.Add(this.pictureBox1);
            this._customHelp.Controls.Add(this._help);
            this._customHelp.Location = new System.Drawing.Point(531, 185);
            this._customHelp.Name = "_customHelp";
            this._customHelp.Size = new System.Drawing.Size(123, 22);
            this._customHelp.TabIndex = 30;
            this._customHelp.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // _help
            // 
            this._help.AutoSize = true;
            this._help.Location = new System.Drawing.Point(23, 4);
            this._help.Name = "_help";
            this._help.Size = new System.Drawing.Size(95, 13);
            this._help.TabIndex = 6;
            this._help.TabStop = true;
            this._help.Text = "Help && information";
            this._help.LinkClicked += new LinkLabelLinkClickedEventHandler(this._help_LinkClicked);
            // 
            // _back
            // 
            this._back.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
            this._back.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this._back.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._back.ImageIndex = 15;
            this._back.ImageList = this._icons;
            this._back.Location = new System.Drawing.Point(471, 227);
            this._back.Name = "_back";
            this._back.Padding = new Padding(10, 0, 0, 0);
            this._back.Size = new System.Drawing.Size(87, 28);
            this._back.TabIndex = 29;
            this._back.Text = "Back";
            this._back.Click += new System.EventHandler(this._back_Click);
            // 
            // _processSubFoldersHelp
            // 
            this._processSubFoldersHelp.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this._processSubFoldersHelp.Cursor = Cursors.Hand;
            this._processSubFoldersHelp.Image = ((System.Drawing.Image)(resources.GetObject("_processSubFoldersHelp.Image")));
            this._processSubFoldersHelp.Location = new System.Drawing.Point(321, 232);
            this._processSubFoldersHelp.Name = "_processSubFoldersHelp";
            this._processSubFoldersHelp.Size = new System.Drawing.Size(16, 16);
            this._processSubFoldersHelp.SizeMode = PictureBoxSizeMode.AutoSize;
            this._processSubFoldersHelp.TabIndex = 28;
            this._processSubFoldersHelp.TabStop = false;
            this._processSubFoldersHelp.Click += new System.EventHandler(this._processSubFoldersHelp_Click);
            // 
            // _selectedCount
            // 
            this._selectedCount.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._selectedCount.AutoSize = true;
            this._selectedCount.Location = new System.Drawing.Point(534, 156);
            this._selectedCount.Name = "_selectedCount";
            this._selectedCount.Size = new System.Drawing.Size(57, 13);
            this._selectedCount.TabIndex = 10;
            this._selectedCount.Text = "0 Selected";
            // 
            // _imageListView
            // 
            this._imageListView.AllowDrop = true;
            this._imageListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this._imageListView.AutoScroll = true;
            this._imageListView.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this._imageListView.BackColor = System.Drawing.Color.White;
            this._imageListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._imageListView.EnableImageRendering = true;
            this._imageListView.Location = new System.Drawing.Point(8, 8);
            this._imageListView.Name = "_imageListView";
            this._imageListView.Size = new System.Drawing.Size(520, 213);
            this._imageListView.TabIndex = 9;
            this._imageListView.DoubleClick += new System.EventHandler(this._imageListView_DoubleClick);
            this._imageListView.SelectedItemsChanged += new System.EventHandler(this._imageListView_SelectedItemsChanged);
            this._imageListView.DragDrop += new DragEventHandler(this._imageListView_DragDrop);
            this._imageListView.DragEnter += new DragEventHandler(this._imageListView_DragEnter);
            this._imageListView.KeyDown += new KeyEventHandler(this._imageListView_KeyDown);
            // 
            // _folderCount
            // 
            this._folderCount.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._folderCount.AutoSize = true;
            this._folderCount.Location = new System.Drawing.Point(534, 134);
            this._folderCount.Name = "_folderCount";
            this._folderCount.Size = new System.Drawing.Size(51, 13);
            this._folderCount.TabIndex = 8;
            this._folderCount.Text = "0 Folders";
            // 
            // _imageCount
            // 
            this._imageCount.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._imageCount.AutoSize = true;
            this._imageCount.Location = new System.Drawing.Point(534, 116);
            this._imageCount.Name = "_imageCount";
            this._imageCount.Size = new System.Drawing.Size(51, 13);
            this._imageCount.TabIndex = 7;
            this._imageCount.Text = "0 Images";
            // 
            // _recursive
            // 
            this._recursive.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left));
            this._recursive.AutoSize = true;
            this._recursive.Checked = true;
            this._recursive.CheckState = CheckState.Checked;
            this._recursive.Location = new System.Drawing.Point(8, 232);
            this._recursive.Name = "_recursive";
            this._recursive.Size = new System.Drawing.Size(315, 17);
            this._recursive.TabIndex = 6;
            this._recursive.Text = "When adding a folder, include images that are in sub-folders";
            this._recursive.UseVisualStyleBackColor = true;
            this._recursive.CheckedChanged += new System.EventHandler(this._recursive_CheckedChanged);
            // 
            // _addFolder
            // 
            this._addFolder.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._addFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._addFolder.ImageIndex = 12;
            this._addFolder.ImageList = this._icons;
            this._addFolder.Location = new System.Drawing.Point(536, 42);
            this._addFolder.Name = "_addFolder";
            this._addFolder.Padding = new Padding(10, 0, 0, 0);
            this._addFolder.Size = new System.Drawing.Size(115, 28);
            this._addFolder.TabIndex = 5;
            this._addFolder.Text = "Add Folder";
            this._addFolder.Click += new System.EventHandler(this._addFolder_Click);
            // 
            // _remove
            // 
            this._remove.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this._remove.Enabled = false;
            this._remove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._remove.ImageIndex = 7;
            this._remove.ImageList = this._icons;
            this._remove.Location = new System.Drawing.Point(536, 76);
            this._remove.Name = "_remove";
            this._remove.Padding = new Padding(10, 0, 0, 0);
            this._remove.Size = new System.Drawing.Size(115, 28);
            this._remove.TabIndex = 4;
            this._remove.Text = "Remove";
            this._remove.Click += new System.EventHandler(this._remove_Click);
            // 
            // SelectImagesPage
            // 
            this.Controls.Add(this._controls);
            this.Name = "SelectImagesPage";
            this.Size = new System.Drawing.Size(659, 286);
            this.Title = "Step 1: Select Images";
            this.Controls.SetChildIndex(this._controls, 0);
            this._controls.ResumeLayout(false);
            this._controls.PerformLayout();
            this._customHelp.ResumeLayout(false);
            this._customHelp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._processSubFoldersHelp)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// The page icon is set to OK before the host is told to move on.
        /// </summary>
        private void _next_Click(object sender, EventArgs e)
        {
            if (_paths.Count > 0)
            {
                this.ChangeIcon(PageIcon.OK);
                OnNextPageClicked();
            }
            else
            {
                MessageBox.Show("You need to pick at least one photo or folder to process before you can continue.", this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void _back_Click(object sender, EventArgs e)
        {
            OnBackPageClicked();
        }
        /// <summary>
        /// Files are added one at a time, so a failure on one is written to the console and the
        /// rest still go in. LastFolderPath ends as the folder of the last chosen file, and its
        /// change event is raised once after the loop.
        /// </summary>
        private void _addImages_Click(object sender, EventArgs e)
        {
            FormOpenFileDialog dialog = new FormOpenFileDialog();
            dialog.StartLocation = AddonWindowLocation.Right;
            dialog.DefaultViewMode = FolderViewMode.Thumbnails;
            dialog.OpenDialog.InitialDirectory = this.LastFolderPath;
            dialog.OpenDialog.AddExtension = true;
            dialog.OpenDialog.Multiselect = true;
            dialog.OpenDialog.Filter = _supportedFormats.Filter();
            dialog.OpenDialog.CheckFileExists = true;
            dialog.OpenDialog.CheckPathExists = true;
            dialog.OpenDialog.Title = "Please select images";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                foreach (string fullPath in dialog.OpenDialog.FileNames)
                {
                    try
                    {
                        AddPathToImageList(fullPath);
                    }
                    catch (Exception exp)
                    {
                        Console.WriteLine(exp.Message);
                    }
                    LastFolderPath = System.IO.Path.GetDirectoryName(fullPath);
                }
                RefreshImageList();
                OnLastFolderPathChanged();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Folders are accepted without an extension check, while files need a supported extension;
        /// anything else is dropped silently. No duplicate check is made, so adding the same file
        /// twice gives two entries. A new entry takes the checkbox's current recursive setting.
        /// </summary>
        public void AddPathToImageList(string fullPath)
        {
            IProcessingPath p = new ProcessingPath(fullPath, _recursive.Checked);
            if (p.IsFolder == true || _supportedFormats.IsSupportedForOpening(Path.GetExtension(p.Path)) == true)
            {
                _paths.Add(p);
                ImageListViewItem item = _imageListView.AddItem(new ImageListViewItem(fullPath));
                item.Tag = p;
            }
        }
        /// <summary>
        /// The count labels are not changed here; they update on the next RefreshImageList.
        /// </summary>
        public void ClearImages()
        {
            _paths.Clear();
            _imageListView.RemoveAllItems();
        }
        /// <summary>
        /// Errors from adding are swallowed. LastFolderPath changes only if the add did not throw,
        /// but the refresh and the change event happen either way.
        /// </summary>
        private void _addFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Select a folder";
            dialog.ShowNewFolderButton = true;
            dialog.SelectedPath = LastFolderPath;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    AddPathToImageList(dialog.SelectedPath);
                    LastFolderPath = dialog.SelectedPath;
                }
                catch (Exception)
                {
                }
                RefreshImageList();
                OnLastFolderPathChanged();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Only the first selected item is opened, using its default program through Process.Start.
        /// A folder entry fails File.Exists, so it shows the "Unable to find file" message.
        /// </summary>
        private void _imageListView_DoubleClick(object sender, EventArgs e)
        {
            if (_imageListView.SelectedItems.Length > 0)
            {
                ImageListViewItem item = _imageListView.SelectedItems[0];
                IProcessingPath p = (IProcessingPath)item.Tag;
                if (File.Exists(p.Path) == true)
                {
                    try
                    {
                        Process.Start(p.Path);
                    }
                    catch (Exception exp)
                    {
                        MessageBox.Show(string.Format("Unable to open file '{0}' because:\r\n{1}", p.Path, exp.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Unable to find file '{0}'.", p.Path), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        /// <summary>
        /// Pushes the checkbox value into every existing entry, so entries added before the toggle
        /// follow the new setting.
        /// </summary>
        private void _recursive_CheckedChanged(object sender, EventArgs e)
        {
            foreach (IProcessingPath p in _paths)
            {
                p.Recursive = _recursive.Checked;
            }
        }
        /// <summary>
        /// Updates only the selection-dependent parts of UpdateControlsState, without recounting
        /// _paths.
        /// </summary>
        private void _imageListView_SelectedItemsChanged(object sender, EventArgs e)
        {
            _remove.Enabled = (_imageListView.SelectedItems.Length > 0);
            _selectedCount.Text = string.Format("{0} Selected", _imageListView.SelectedItems.Length);
        }
        private void _remove_Click(object sender, EventArgs e)
        {
            RemoveSelectedImages();
        }

        /// <summary>
        /// Delete and Backspace both remove the selection. Modifiers must equal Control exactly, so
        /// Ctrl+Shift+A does nothing.
        /// </summary>
        private void _imageListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                RemoveSelectedImages();
            }
            else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                SelectAllImages();
            }
        }
        /// <summary>
        /// Dropped paths are sorted into string order before being added. A dropped .txt file is
        /// read as a list of paths, one per line, and each line goes through AddPathToImageList;
        /// the text file itself is never added. Exceptions are not caught here, and LastFolderPath
        /// is not updated.
        /// </summary>
        private void _imageListView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] items = (string[])e.Data.GetData(DataFormats.FileDrop);
                ArrayList list = new ArrayList(items);
                list.Sort();
                foreach (string item in list)
                {
                    if (Path.GetExtension(item).ToLower() == ".txt")
                    {
                        StreamReader reader = new StreamReader(item);
                        string line = reader.ReadLine();
                        while (line != null)
                        {
                            AddPathToImageList(line);
                            line = reader.ReadLine();
                        }
                        reader.Close();
                    }
                    else
                    {
                        AddPathToImageList(item);
                    }
                }
                RefreshImageList();
            }
        }
        /// <summary>
        /// Only file drops are accepted, and they are shown as a copy.
        /// </summary>
        private void _imageListView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        /// <summary>
        /// The host receives the key "processSubFolders" to pick which help to show.
        /// </summary>
        private void _processSubFoldersHelp_Click(object sender, EventArgs e)
        {
            OnHelpPointClicked("processSubFolders");
        }
        private void _help_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the URL that ShowCustomHelpLink stored in the link's Tag.
            HTTPUtils.GoToUrl(((LinkLabel)sender).Tag.ToString());
        }
        #endregion
    }
}
