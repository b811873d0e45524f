/*
 * Shows the image paths the host has chosen on an accordion page, where the user can confirm them,
 * preview one, back them up or start processing. The host assigns SelectedImageFiles, which
 * rebuilds the list and turns the buttons and the instruction labels on or off. A preview request
 * goes out through PreviewClicked with the selected row's IProcessingPath, and the host is
 * expected to answer by calling PreviewCompleted, which turns the buttons back on and shows the
 * result dialog. Backup copies every path into a folder the user picks without overwriting
 * anything, then stores that folder in LastFolderPath.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GalsaDex.Framework.Controls.Forms;
using GalsaDex.Framework.Controls.Events;
using GalsaDex.Framework.Interfaces.Imaging.ImageProcessing;

namespace GalsaDex.Framework.Controls.UserControls.AccordionPages
{
    public class ConfirmationPreviewPage : AccordionPage
    {
        #region Events

        public event PreviewClickedEventHandler PreviewClicked;
        /// <summary>
        /// The event is raised only when a handler is attached, and it passes the path wrapped in
        /// PreviewClickedEventArgs.
        /// </summary>
        protected void OnPreviewClicked(IProcessingPath path)
        {
            if (PreviewClicked != null)
            {
                PreviewClicked(this, new PreviewClickedEventArgs(path));
            }
        }

        public event EventHandler BackToPhotoSelectionClicked;
        protected void OnBackToPhotoSelectionClicked()
        {
            if (BackToPhotoSelectionClicked != null)
            {
                BackToPhotoSelectionClicked(this, new EventArgs());
            }
        }

        #endregion

        #region Private Declarations

        private Panel _controls;
        private Button _startProcessing;
        private Button _back;
        private Label _imagesInstructions;
        private ListView _imageList;
        private ColumnHeader _filenameHeader;
        private ColumnHeader _pathHeader;
        private Button _preview;
        private Button _backup;
        /// <summary>
        /// Holds the list object exactly as the host assigned it, and is also the source that
        /// BackupFiles walks. It stays null until SelectedImageFiles is set.
        /// </summary>
        private List<IProcessingPath> _paths = null;

        #endregion

        #region Construction

        /// <summary>
        /// Both constructors go through Constructor, so InitializeComponent runs before Title is
        /// assigned.
        /// </summary>
        public ConfirmationPreviewPage() : base()
        {
            Constructor("Confirmation and preview results...");
        }

        public ConfirmationPreviewPage(string title)
        {
            Constructor(title);
        }

        private void Constructor(string title)
        {
            InitializeComponent();

            Title = title;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Invokes the Start Processing process in the hosting class
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _startProcessing_Click(object sender, EventArgs e)
        {
            // The page icon is marked OK before the host is told to move on.
            ChangeIcon(PageIcon.OK);
            OnNextPageClicked();
        }

        private void _back_Click(object sender, EventArgs e)
        {
            OnBackPageClicked();
        }

        /// <summary>
        /// Preview is enabled only while a row is selected. MultiSelect is off, so at most one row
        /// can be selected.
        /// </summary>
        private void _imageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_imageList.SelectedItems.Count > 0)
            {
                _preview.Enabled = true;
            }
            else
            {
                _preview.Enabled = false;
            }
        }

        private void _preview_Click(object sender, EventArgs e)
        {
            if (_imageList.SelectedItems.Count > 0)
            {
                // Start Processing and Preview stay disabled until the host calls
                // PreviewCompleted, so no second preview or processing run can be started from
                // this page in the meantime.
                Cursor.Current = Cursors.WaitCursor;
                _startProcessing.Enabled = false;
                _preview.Enabled = false;

                // The Tag holds the IProcessingPath stored by RefreshFileList.
                IProcessingPath path = (IProcessingPath)_imageList.SelectedItems[0].Tag;
                OnPreviewClicked(path);
            }
        }

        private void _backup_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.Description = "Select a folder to copy images into as a backup";
            dialog.ShowNewFolderButton = true;
            dialog.SelectedPath = LastFolderPath;

            // LastFolderPath is updated and OnLastFolderPathChanged is raised whenever a folder is
            // confirmed, even if the backup then reports a failure, because BackupFiles catches
            // its own exceptions.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                BackupFiles(dialog.SelectedPath);
                LastFolderPath = dialog.SelectedPath;
                OnLastFolderPathChanged();
            }
        }

        private void _backToSelectImages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnBackToPhotoSelectionClicked();
        }

        private void BackupFiles(string backupFolder)
        {
            // The button stays off for the whole copy and is turned back on at the end in every
            // branch.
            _backup.Enabled = false;
            if (Directory.Exists(backupFolder))
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    string path;
                    // Items are copied one at a time. An exception from any copy stops the loop
                    // and shows the error message, and files already copied stay where they are. A
                    // null _paths also ends up in the error message.
                    foreach (IProcessingPath ipp in _paths)
                    {
                        // Check for which directory to use
                        if (ipp.ParentProcessingPath != null)
                        {
                            // Removes every occurrence of the parent's path text from the item's
                            // path and joins whatever is left onto backupFolder.
                            path = Path.Combine(backupFolder, ipp.Path.Replace(ipp.ParentProcessingPath.Path, ""));
                            BackupFile(ipp.Path, path);
                        }
                        else
                        {
                            // Backup the file into the root folder
                            BackupFile(ipp.Path, Path.Combine(backupFolder, Path.GetFileName(ipp.Path)));
                        }
                    }

                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("The image files have been backed-up successfully", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception err)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("The image files failed to backup because: " + err.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show(string.Format("The backup folder '{0}' does not exist.", backupFolder), Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            _backup.Enabled = true;
        }

        /// <summary>
        /// Copies without overwriting. Missing folders are created, and when the name is already
        /// taken the method calls itself with a " (n)" suffix until it finds a free name.
        /// </summary>
        private void BackupFile(string source, string destination)
        {
            // Check to see if there is an existing file
            if (!System.IO.File.Exists(destination))
            {
                if (!Directory.Exists(Path.GetDirectoryName(destination)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destination));
                }

                System.IO.File.Copy(source, destination);
            }
            else
            {
                // Just keep copying with a suffix
                string[] files = Directory.GetFiles(Path.GetDirectoryName(destination), Path.GetFileNameWithoutExtension(destination) + "*");
                // n is the number of files in the folder whose names start with the stem, so it is
                // not always 1. For example, with a.jpg and ab.jpg present, copying to a.jpg uses
                // the pattern "a*", counts 2 and retries as "a (2).jpg".
                BackupFile(source, Path.Combine(Path.GetDirectoryName(destination), Path.GetFileNameWithoutExtension(destination) + " (" + files.Length + ")" + Path.GetExtension(destination)));
            }
        }

        #endregion

        /// <summary>
        /// The host calls this once a preview finishes. It re-enables the buttons that
        /// _preview_Click turned off and reads the path of the selected row, so a row must still be
        /// selected or SelectedItems[0] throws. The dialog is modal, so the method returns only
        /// after the dialog is closed.
        /// </summary>
        public void PreviewCompleted(string previewFilePath, string originalFilePath, int errorCount, string errorMessages)
        {
            _startProcessing.Enabled = true;
            _preview.Enabled = true;
            string filePreviewed = ((IProcessingPath)_imageList.SelectedItems[0].Tag).Path;

            PreviewResultsDialog dialog = new PreviewResultsDialog(errorCount, errorMessages);
            dialog.PreviewPath = previewFilePath;
            dialog.OutputPath = originalFilePath;
            dialog.FilePreviewed = filePreviewed;
            Cursor.Current = Cursors.Default;
            dialog.ShowDialog();
        }

        #region Properties

        /// <summary>
        /// Setting this property rebuilds the list at once, and assigning null makes
        /// RefreshFileList throw when it iterates. Later changes to the same list are not shown
        /// until the property is set again.
        /// </summary>
        public List<IProcessingPath> SelectedImageFiles
        {
            get { return _paths; }
            set 
            { 
                _paths = value;
                RefreshFileList();
            }
        }

        private void RefreshFileList()
        {
            _imageList.Items.Clear();
            foreach (IProcessingPath ipp in _paths)
            {
                // Index 17 in _icons is picture.gif. The second column holds the full path.
                ListViewItem lvi = new ListViewItem(Path.GetFileName(ipp.Path), 17);
                lvi.SubItems.Add(ipp.Path);
                lvi.Tag = ipp;
                _imageList.Items.Add(lvi);
            }
            
            // Preview is reset to off here and is switched back on by
            // _imageList_SelectedIndexChanged once the selection of the first row is reported.
            _preview.Enabled = false;
            if(_imageList.Items.Count > 0)
            {
                _imageList.Items[0].Selected = true;
            }

            // With no paths, backup and processing are disabled and the no-images note replaces
            // the instructions. Both labels share the same location and size, so only one of them
            // is ever visible.
            if (_paths.Count == 0)
            {
                _backup.Enabled = false;
                _startProcessing.Enabled = false;
                _noImagesInstructions.Visible = true;
                _imagesInstructions.Visible = false;
            }
            else
            {
                _backup.Enabled = true;
                _startProcessing.Enabled = true;
                _noImagesInstructions.Visible = false;
                _imagesInstructions.Visible = true;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and uses the _icons image list without creating it. The image indexes
        /// used elsewhere (15 for Back, 5 for Start Processing, 17 for rows, 18 for Backup) refer
        /// to the key names set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmationPreviewPage));
            _controls = new System.Windows.Forms.Panel();
            this._backup = new System.Windows.Forms.Button();
            this._preview = new System.Windows.Forms.Button();
            this._imageList = new System.Windows.Forms.ListView();
            _filenameHeader = new System.Windows.Forms.ColumnHeader();
            _pathHeader = new System.Windows.Forms.ColumnHeader();
            _imagesInstructions = new System.Windows.Forms.Label();
            _back = new System.Windows.Forms.Button();
            _startProcessing = new System.Windows.Forms.Button();
            this._backToSelectImages = new System.Windows.Forms.LinkLabel();
            this._noImagesInstructions = new System.Windows.Forms.Label();
            _controls.SuspendLayout();
            SuspendLayout();
            
            // _icons
            // 
            this._icons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_icons.ImageStream")));
            this._icons.Images.SetKeyName(0, "exclamation.gif");
            this._icons.Images.SetKeyName(1, "critical.gif");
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
            this._icons.Images.SetKeyName(16, "StopIcon16x16.gif");
            this._icons.Images.SetKeyName(17, "picture.gif");
            this._icons.Images.SetKeyName(18, "backup.gif");
            this._icons.Images.SetKeyName(19, "eye.gif");
            // 
            // _controls
            // 
            this._controls.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._controls.Controls.Add(this._backToSelectImages);
            this._controls.Controls.Add(this._backup);
            this._controls.Controls.Add(this._preview);
            this._controls.Controls.Add(this._imageList);
            this._controls.Controls.Add(_imagesInstructions);
            this._controls.Controls.Add(_back);
            this._controls.Controls.Add(_startProcessing);
            this._controls.Controls.Add(this._noImagesInstructions);
            this._controls.Location = new System.Drawing.Point(0, 24);
            this._controls.Name = "_controls";
            this._controls.Size = new System.Drawing.Size(750, 349);
            this._controls.TabIndex = 2;
            // 
            // _backup
            // 
            this._backup.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._backup.ImageIndex = 18;
            this._backup.ImageList = this._icons;
            this._backup.Location = new System.Drawing.Point(104, 315);
            this._backup.Name = "_backup";
            this._backup.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._backup.Size = new System.Drawing.Size(120, 28);
            this._backup.TabIndex = 59;
            this._backup.Text = "Backup Files";
            this._backup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._backup.UseVisualStyleBackColor = true;
            this._backup.Click += new System.EventHandler(this._backup_Click);
            // 
            // _preview
            // 
            this._preview.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._preview.Enabled = false;
            this._preview.ImageKey = "eye.gif";
            this._preview.ImageList = this._icons;
            this._preview.Location = new System.Drawing.Point(8, 315);
            this._preview.Name = "_preview";
            this._preview.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this._preview.Size = new System.Drawing.Size(90, 28);
            this._preview.TabIndex = 57;
            this._preview.Text = "Preview";
            this._preview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._preview.UseVisualStyleBackColor = true;
            this._preview.Click += new System.EventHandler(this._preview_Click);
            // 
            // _imageList
            // 
            this._imageList.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this._imageList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { _filenameHeader, _pathHeader });
            this._imageList.FullRowSelect = true;
            this._imageList.HideSelection = false;
            this._imageList.Location = new System.Drawing.Point(8, 66);
            this._imageList.MultiSelect = false;
            this._imageList.Name = "_imageList";
            this._imageList.Size = new System.Drawing.Size(736, 245);
            this._imageList.SmallImageList = this._icons;
            this._imageList.TabIndex = 55;
            this._imageList.UseCompatibleStateImageBehavior = false;
            this._imageList.View = System.Windows.Forms.View.Details;
            this._imageList.SelectedIndexChanged += new System.EventHandler(this._imageList_SelectedIndexChanged);
            // 
            // _filenameHeader
            // 
            _filenameHeader.Text = "File Name";
            _filenameHeader.Width = 120;
            // 
            // _pathHeader
            // 
            _pathHeader.Text = "Path";
            _pathHeader.Width = 569;
            // 
            // _imagesInstructions
            // 
            _imagesInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            _imagesInstructions.BackColor = System.Drawing.SystemColors.Info;
            _imagesInstructions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _imagesInstructions.Location = new System.Drawing.Point(8, 8);
            _imagesInstructions.Name = "_imagesInstructions";
            _imagesInstructions.Padding = new System.Windows.Forms.Padding(5);
            _imagesInstructions.Size = new System.Drawing.Size(736, 53);
            _imagesInstructions.TabIndex = 54;
            _imagesInstructions.Text = resources.GetString("_imagesInstructions.Text");
            // 
            // _back
            // 
            _back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _back.Font = new System.Drawing.Font("Tahoma", 8.25F);
            _back.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            _back.ImageIndex = 15;
            _back.ImageList = this._icons;
            _back.Location = new System.Drawing.Point(500, 315);
            _back.Name = "_back";
            _back.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            _back.Size = new System.Drawing.Size(87, 28);
            _back.TabIndex = 53;
            _back.Text = "Back";
            _back.Click += new System.EventHandler(this._back_Click);
            // 
            // _startProcessing
            // 
            _startProcessing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _startProcessing.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _startProcessing.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            _startProcessing.ImageIndex = 5;
            _startProcessing.ImageList = this._icons;
            _startProcessing.Location = new System.Drawing.Point(593, 315);
            _startProcessing.Name = "_startProcessing";
            _startProcessing.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            _startProcessing.Size = new System.Drawing.Size(151, 28);
            _startProcessing.TabIndex = 51;
            _startProcessing.Text = "Start Processing";
            _startProcessing.Click += new System.EventHandler(this._startProcessing_Click);
            // 
            // _noImagesInstructions
            // 
            this._noImagesInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._noImagesInstructions.BackColor = System.Drawing.SystemColors.Info;
            this._noImagesInstructions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._noImagesInstructions.Location = new System.Drawing.Point(8, 8);
            this._noImagesInstructions.Name = "_noImagesInstructions";
            this._noImagesInstructions.Padding = new System.Windows.Forms.Padding(5);
            this._noImagesInstructions.Size = new System.Drawing.Size(736, 53);
            this._noImagesInstructions.TabIndex = 60;
            this._noImagesInstructions.Text = "There are no images to process based on your selection. Go back to the image selec" +
                "tion page and select images to process.";
            this._noImagesInstructions.Visible = false;
            // 
            // _backToSelectImages
            // 
            this._backToSelectImages.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this._backToSelectImages.AutoSize = true;
            this._backToSelectImages.Location = new System.Drawing.Point(332, 323);
            this._backToSelectImages.Name = "_backToSelectImages";
            this._backToSelectImages.Size = new System.Drawing.Size(162, 13);
            this._backToSelectImages.TabIndex = 61;
            this._backToSelectImages.TabStop = true;
            this._backToSelectImages.Text = "Go back and select photos again";
            this._backToSelectImages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._backToSelectImages_LinkClicked);
            // 
            // ConfirmationPreviewPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._controls);
            this.Name = "ConfirmationPreviewPage";
            this.Size = new System.Drawing.Size(750, 373);
            this.Controls.SetChildIndex(this._controls, 0);
            _controls.ResumeLayout(false);
            _controls.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel _backToSelectImages;
        private System.Windows.Forms.Label _noImagesInstructions;

        #endregion
    }
}
